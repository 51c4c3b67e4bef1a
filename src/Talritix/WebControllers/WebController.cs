using System;
using OpenQA.Selenium;
using OpenQA.Selenium.Chrome;
using OpenQA.Selenium.Edge;
using OpenQA.Selenium.Firefox;
using Talritix.Configurations;

namespace Talritix.WebControllers
{
    public enum BrowserTypes
    {
        Chrome,
        Edge,
        Firefox
    }

    /// <summary>
    /// The one browser of the program: the main window opens and quits it, the page dialog scans
    /// it, counts the elements of each locator and outlines the selected control's elements.
    /// </summary>
    public class WebController
    {
        private IWebDriver _webDriver;

        /// <summary>
        /// The previous inline outline is kept in a data attribute, so taking the highlight off
        /// gives the page back its own style.
        /// </summary>
        private const string HighlightScript = "arguments[0].forEach(function (e) { if (!('highlightOutline' in e.dataset)) e.dataset.highlightOutline = e.style.outline; e.style.outline = '3px solid red'; });";

        private const string UnHighlightScript = "arguments[0].forEach(function (e) { if ('highlightOutline' in e.dataset) { e.style.outline = e.dataset.highlightOutline; delete e.dataset.highlightOutline; } });";

        /// <summary>
        /// Opens the browser of configuration.Enroller.BrowserType at the application URL. The
        /// driver is taken from the DriverPath setting's folder (default: the program's folder),
        /// so Selenium Manager never has to download one; BrowserArguments (space separated) go to
        /// the browser, e.g. "--headless --no-sandbox".
        /// </summary>
        public void Initialize(Configuration configuration)
        {
            SettingsStore settingsStore = new SettingsStore();
            string driverPath = settingsStore.Get("DriverPath", AppDomain.CurrentDomain.BaseDirectory);
            string[] browserArguments = settingsStore.Get("BrowserArguments", "").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);

            switch ((BrowserTypes)Enum.Parse(typeof(BrowserTypes), configuration.Enroller.BrowserType, true))
            {
                case BrowserTypes.Edge:
                    EdgeOptions edgeOptions = new EdgeOptions();
                    edgeOptions.AddArguments(browserArguments);
                    _webDriver = new EdgeDriver(EdgeDriverService.CreateDefaultService(driverPath), edgeOptions);
                    break;

                case BrowserTypes.Firefox:
                    FirefoxOptions firefoxOptions = new FirefoxOptions();
                    firefoxOptions.AddArguments(browserArguments);
                    _webDriver = new FirefoxDriver(FirefoxDriverService.CreateDefaultService(driverPath), firefoxOptions);
                    break;

                default:
                    ChromeOptions chromeOptions = new ChromeOptions();
                    chromeOptions.AddArguments(browserArguments);
                    _webDriver = new ChromeDriver(ChromeDriverService.CreateDefaultService(driverPath), chromeOptions);
                    break;
            }

            _webDriver.Navigate().GoToUrl(configuration.ApplicationUrl);
        }

        public bool IsInitialized()
        {
            return _webDriver != null;
        }

        public IWebDriver GetDriver()
        {
            return _webDriver;
        }

        public void Quit()
        {
            if (_webDriver == null)
                return;

            _webDriver.Quit();
            _webDriver = null;
        }

        /// <summary>
        /// The elements are found by How and Using alone; an unknown How or an invalid locator
        /// throws, and the page dialog then leaves the Count cell empty.
        /// </summary>
        public int GetNumberOfElements(string type, string how, string using_)
        {
            return _webDriver.FindElements(LocatorFactory.CreateLocator(how, using_)).Count;
        }

        public void HighlightElements(string type, string how, string using_)
        {
            RunOnElements(HighlightScript, how, using_);
        }

        public void UnHighlightElements(string type, string how, string using_)
        {
            RunOnElements(UnHighlightScript, how, using_);
        }

        /// <summary>
        /// The page dialog calls the highlight from a list event without a catch, so a locator
        /// that finds nothing, cannot be built or is invalid outlines nothing instead of failing.
        /// </summary>
        private void RunOnElements(string script, string how, string using_)
        {
            try
            {
                ((IJavaScriptExecutor)_webDriver).ExecuteScript(script, _webDriver.FindElements(LocatorFactory.CreateLocator(how, using_)));
            }
            catch (Exception exception) when (exception is WebDriverException || exception is ArgumentException)
            {
            }
        }
    }
}
