using OpenQA.Selenium;
using Talritix.Configurations;
using Talritix.ObjectRepositories;

namespace Talritix.Enrollers
{
    public class Enroller
    {
        public Enroller(Configuration configuration, IWebDriver webDriver) { }

        public void EnrollPage(ObjectRepositoryPage objectRepositoryPage) { throw new System.NotImplementedException(); }
    }
}
