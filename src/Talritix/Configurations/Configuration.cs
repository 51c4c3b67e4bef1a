using System.IO;
using System.Xml.Serialization;
using Talritix.WebControllers;

namespace Talritix.Configurations
{
    /// <summary>
    /// The settings of one generated solution: who it is for, where it lives, which code generator
    /// writes it and how the enroller records pages.
    /// </summary>
    public class Configuration
    {
        public string Company { get; set; }

        public string Project { get; set; }

        public string ApplicationUrl { get; set; }

        public string SolutionPath { get; set; }

        public ConfigurationCodeGenerator CodeGenerator { get; set; } = new ConfigurationCodeGenerator();

        public ConfigurationEnroller Enroller { get; set; } = new ConfigurationEnroller();

        /// <summary>
        /// A deep copy, so options set on it leave this configuration alone.
        /// </summary>
        public Configuration Copy()
        {
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(Configuration));

            using (MemoryStream memoryStream = new MemoryStream())
            {
                xmlSerializer.Serialize(memoryStream, this);
                memoryStream.Position = 0;
                return (Configuration)xmlSerializer.Deserialize(memoryStream);
            }
        }
    }

    public class ConfigurationCodeGenerator
    {
        public string CodingLanguage { get; set; }

        public string CodingFlavour { get; set; }
    }

    /// <summary>
    /// Locators are XPaths joined by "|".
    /// </summary>
    public class ConfigurationEnroller
    {
        public string BrowserType { get; set; } = nameof(BrowserTypes.Chrome);

        public string NameLocator { get; set; } = PageRepository.DefaultNameSelector;

        public string IncludeControlsLocator { get; set; } = PageRepository.DefaultContainerSelector;

        public string ExcludeControlsLocator { get; set; }

        public bool PrependControlsLocator { get; set; }

        public bool MergeExistingControls { get; set; }

        public bool AppendNameSynchronizer { get; set; }
    }
}
