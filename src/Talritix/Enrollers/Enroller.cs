using System.Linq;
using OpenQA.Selenium;
using Talritix.Configurations;
using Talritix.ObjectRepositories;

namespace Talritix.Enrollers
{
    /// <summary>
    /// Records the page open in the browser into a repository page, with the enroller options of
    /// the configuration.
    /// </summary>
    public class Enroller
    {
        private readonly Configuration _configuration;

        private readonly IWebDriver _webDriver;

        public Enroller(Configuration configuration, IWebDriver webDriver)
        {
            _configuration = configuration;
            _webDriver = webDriver;
        }

        /// <summary>
        /// With MergeExistingControls the page's synchronizers and controls go into the
        /// PageRepository first, so they stay first and their elements are not enrolled again;
        /// without it they are replaced. The page gets plain ObjectRepositoryControl copies, since
        /// the .cfg serializer does not know PageControl.
        /// </summary>
        public void EnrollPage(ObjectRepositoryPage objectRepositoryPage)
        {
            ConfigurationEnroller options = _configuration.Enroller;

            PageRepository pageRepository = new PageRepository();
            pageRepository.NameSelectors = options.NameLocator;
            pageRepository.ContainerSelectors = options.IncludeControlsLocator;
            pageRepository.ScopeXPath = options.ExcludeControlsLocator;
            pageRepository.IsExhaustive = options.PrependControlsLocator;
            pageRepository.EnableSynchronization = options.AppendNameSynchronizer;

            foreach (EnrollerPattern enrollerPattern in DefaultEnrollerPatterns.GetStandardPatterns())
                pageRepository.AddEnrollerPattern(enrollerPattern);

            if (options.MergeExistingControls)
            {
                foreach (ObjectRepositorySynchronizer objectRepositorySynchronizer in objectRepositoryPage.Synchronizers)
                    pageRepository.AddSynchronizer(objectRepositorySynchronizer);

                foreach (ObjectRepositoryControl objectRepositoryControl in objectRepositoryPage.Controls)
                    pageRepository.AddControl(new PageControl { Name = objectRepositoryControl.Name, Type = objectRepositoryControl.Type, How = objectRepositoryControl.How, Using = objectRepositoryControl.Using, Target = objectRepositoryControl.Target });
            }

            pageRepository.Capture(_webDriver);

            objectRepositoryPage.Name = pageRepository.PageName;
            objectRepositoryPage.Title = pageRepository.PageTitle;
            objectRepositoryPage.Url = pageRepository.PagePath;
            objectRepositoryPage.Synchronizers = pageRepository.Synchronizers.ToList();
            objectRepositoryPage.Controls = pageRepository.Controls.Select(t => new ObjectRepositoryControl { Name = t.Name, Type = t.Type, How = t.How, Using = t.Using, Target = t.Target }).ToList();
        }
    }
}
