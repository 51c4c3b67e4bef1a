using OpenQA.Selenium;
using Talritix.Configurations;

namespace Talritix.WebControllers
{
    public enum BrowserTypes
    {
        Chrome,
        Edge,
        Firefox
    }

    public class WebController
    {
        private IWebDriver _webDriver;

        public void Initialize(Configuration configuration) { throw new System.NotImplementedException(); }

        public bool IsInitialized() { return _webDriver != null; }

        public IWebDriver GetDriver() { return _webDriver; }

        public void Quit() { }

        public int GetNumberOfElements(string type, string how, string using_) { throw new System.NotImplementedException(); }

        public void HighlightElements(string type, string how, string using_) { }

        public void UnHighlightElements(string type, string how, string using_) { }
    }
}
