/*
 * Saves and loads a configuration together with its object repository as one XML document through
 * XmlSerializer. Write wraps both in a new ConfigurationFile before serializing it, and Read
 * returns the whole wrapper, from which a caller takes both parts.
 */
using System.IO;
using System.Xml.Serialization;
using Talritix.ObjectRepositories;

namespace Talritix.Configurations
{
    /// <summary>
    /// The .cfg file of a solution, {Company}{Project}.cfg in its folder: the configuration and the
    /// recorded pages, as XML.
    /// </summary>
    public class ConfigurationFile
    {
        public Configuration Configuration { get; set; }

        public ObjectRepository ObjectRepository { get; set; }

        public static void Write(string path, Configuration configuration, ObjectRepository objectRepository)
        {
            ConfigurationFile configurationFile = new ConfigurationFile { Configuration = configuration, ObjectRepository = objectRepository };

            // StreamWriter creates the file or overwrites an existing one, and the using block
            // closes it even when serialization throws.
            using (StreamWriter streamWriter = new StreamWriter(path))
            {
                new XmlSerializer(typeof(ConfigurationFile)).Serialize(streamWriter, configurationFile);
            }
        }

        public static ConfigurationFile Read(string path)
        {
            // A missing file throws when the reader opens, and XML that does not fit the type
            // makes Deserialize throw InvalidOperationException.
            using (StreamReader streamReader = new StreamReader(path))
            {
                return (ConfigurationFile)new XmlSerializer(typeof(ConfigurationFile)).Deserialize(streamReader);
            }
        }
    }
}
