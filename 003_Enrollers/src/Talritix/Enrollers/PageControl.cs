using System.Collections.Generic;
using OpenQA.Selenium;
using Talritix.ObjectRepositories;

namespace Talritix.Enrollers
{
    public class PageControl : ObjectRepositoryControl
    {
        internal void SetBasedOnEnrollerPatterns(IWebDriver webDriver, IWebElement webElement, bool isExhaustive, string containerXPath, List<EnrollerPattern> enrollerPatterns) { throw new System.NotImplementedException(); }

        internal bool IsValid() { throw new System.NotImplementedException(); }
    }
}
