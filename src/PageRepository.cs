/*
 * Captures a snapshot of a browser page through Selenium: its title and path, a generated page
 * name, optional synchronizer entries (title, URL or element checks), and a list of controls found
 * inside configured container elements. Capture runs its steps in a fixed order. UpdateMetadata
 * fills in the metadata and default selectors that BuildPageName and BuildSynchronizers read.
 * BuildSynchronizers may add a Caption control before EnrollControls runs, which keeps that
 * element out of enrollment. Selector settings are XPath strings separated by '|'. Lookup failures
 * are swallowed per selector or per element, so one bad expression does not abort the whole
 * capture.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using OpenQA.Selenium;
using Talritix.CodeGenerators;
using Talritix.Configurations;
using Talritix.Enrollers;
using Talritix.ObjectRepositories;

#nullable disable

internal class PageRepository
{
    private string _pageName;

    private string _pageTitle;

    private string _pagePath;

    private string _pageIdentifier;

    /// <summary>
    /// A '|'-separated list in which "//title" and "//url" are pseudo-entries that are resolved
    /// without querying the page.
    /// </summary>
    private string _nameSelectors;

    /// <summary>
    /// '|'-separated XPaths of the elements whose descendants get enrolled; double quotes in it are
    /// rewritten to single quotes before use.
    /// </summary>
    private string _containerSelectors;

    /// <summary>
    /// XPath of a region whose links, buttons, inputs and selects are left out of enrollment.
    /// </summary>
    private string _scopeXPath;

    internal string PageName
    {
        get
        {
            return _pageName;
        }
        set
        {
            _pageName = value;
        }
    }

    internal string PageTitle
    {
        get
        {
            return _pageTitle;
        }
        set
        {
            _pageTitle = value;
        }
    }

    internal string PagePath
    {
        get
        {
            return _pagePath;
        }
        set
        {
            _pagePath = value;
        }
    }

    internal string PageIdentifier
    {
        get
        {
            return _pageIdentifier;
        }
        set
        {
            _pageIdentifier = value;
        }
    }

    internal bool IsInitialized { get; set; }

    internal string NameSelectors
    {
        get
        {
            return _nameSelectors;
        }
        set
        {
            _nameSelectors = value;
        }
    }

    internal string ContainerSelectors
    {
        get
        {
            return _containerSelectors;
        }
        set
        {
            _containerSelectors = value;
        }
    }

    internal string ScopeXPath
    {
        get
        {
            return _scopeXPath;
        }
        set
        {
            _scopeXPath = value;
        }
    }

    internal bool IsExhaustive { get; set; }

    internal bool EnableFiltering { get; set; }

    /// <summary>
    /// When this is false, BuildSynchronizers returns at once and no Caption control is added.
    /// </summary>
    internal bool EnableSynchronization { get; set; }

    internal List<ObjectRepositorySynchronizer> Synchronizers { get; private set; }

    internal List<PageControl> Controls { get; private set; }

    /// <summary>
    /// Starts empty, is filled through AddEnrollerPattern, and is handed to each new control during
    /// enrollment.
    /// </summary>
    internal List<EnrollerPattern> EnrollerPatterns { get; private set; }

    internal PageRepository()
    {
        IsInitialized = false;
        IsExhaustive = false;
        EnableFiltering = false;
        EnableSynchronization = false;

        Synchronizers = new List<ObjectRepositorySynchronizer>();
        Controls = new List<PageControl>();
        EnrollerPatterns = new List<EnrollerPattern>();
    }

    internal void Capture(IWebDriver webDriver)
    {
        UpdateMetadata(webDriver);
        BuildPageName(webDriver);
        BuildSynchronizers(webDriver);
        EnrollControls(webDriver);
    }

    internal void UpdateMetadata(IWebDriver webDriver)
    {
        if (string.IsNullOrWhiteSpace(PageName))
            PageName = null;

        PageTitle = webDriver.Title.Trim();
        PagePath = new Uri(webDriver.Url).LocalPath.Trim();

        if (string.IsNullOrWhiteSpace(NameSelectors))
            NameSelectors = DefaultNameSelector;

        if (string.IsNullOrWhiteSpace(ContainerSelectors))
            ContainerSelectors = DefaultContainerSelector;

        // Double quotes become single quotes, so [@id="main"] is stored as [@id='main'].
        if (!string.IsNullOrWhiteSpace(ContainerSelectors))
            ContainerSelectors = ContainerSelectors.Replace("\"", "'");

        if (!string.IsNullOrWhiteSpace(ScopeXPath))
            ScopeXPath = ScopeXPath.Replace("\"", "'");
    }

    internal void BuildPageName(IWebDriver webDriver)
    {
        List<string> pageCaptions = new List<string>();

        // NameSelectors must already be set, which UpdateMetadata ensures. Splitting on '|' also
        // breaks an XPath union into separate selectors.
        foreach (string pageDefaultCaptionXpath in NameSelectors.Trim().Split("|", StringSplitOptions.RemoveEmptyEntries).ToList())
        {
            string pageDefaultCaptionXpathNormalized = pageDefaultCaptionXpath.Trim();

            if (string.IsNullOrWhiteSpace(pageDefaultCaptionXpathNormalized))
                continue;

            if (pageDefaultCaptionXpathNormalized == "//title")
            {
                pageCaptions.Add(PageTitle);
                continue;
            }

            if (pageDefaultCaptionXpathNormalized == "//url")
            {
                pageCaptions.Add(PagePath);
                continue;
            }

            try
            {
                // Each selector contributes only its first matching element with non-blank text;
                // an invalid XPath throws, and the empty catch skips it.
                foreach (IWebElement webElement in webDriver.FindElements(By.XPath(pageDefaultCaptionXpathNormalized)))
                {
                    if (string.IsNullOrWhiteSpace(webElement.Text.Trim()))
                        continue;

                    pageCaptions.Add(webElement.Text.Trim());

                    break;
                }
            }
            catch { }
        }

        // With NameSelectors "//title|//h1", title "Shop" and a first h1 of "My Cart", the
        // captions join into "Shop My Cart Page" before PascalCase is applied; if no selector
        // yields any text, the title alone gives "Shop Page".
        string pageNameCustom = PageTitle;

        if (pageCaptions.Count > 0)
            pageNameCustom = string.Join(" ", pageCaptions);

        pageNameCustom = pageNameCustom + " Page";

        PageName = CodeGeneratorUtilities.PascalCase(pageNameCustom);
    }

    internal void BuildSynchronizers(IWebDriver webDriver)
    {
        if (!EnableSynchronization)
            return;

        // Walks the same selectors as BuildPageName, but emits a TitleContains or UrlContains
        // entry for each pseudo-entry and an element-based check for each real XPath.
        foreach (string pageDefaultCaptionXpath in NameSelectors.Trim().Split("|", StringSplitOptions.RemoveEmptyEntries).ToList())
        {
            string pageDefaultCaptionXpathNormalized = pageDefaultCaptionXpath.Trim();

            if (string.IsNullOrWhiteSpace(pageDefaultCaptionXpathNormalized))
                continue;

            if (pageDefaultCaptionXpathNormalized == "//title")
            {
                ObjectRepositorySynchronizer objectRepositorySynchronizer = new ObjectRepositorySynchronizer();
                objectRepositorySynchronizer.How = SynchronizerTypes.TitleContains.ToString();
                objectRepositorySynchronizer.Using = PageTitle;
                AddSynchronizer(objectRepositorySynchronizer);
                continue;
            }

            if (pageDefaultCaptionXpathNormalized == "//url")
            {
                ObjectRepositorySynchronizer objectRepositorySynchronizer = new ObjectRepositorySynchronizer();
                objectRepositorySynchronizer.How = SynchronizerTypes.UrlContains.ToString();
                objectRepositorySynchronizer.Using = PagePath;
                AddSynchronizer(objectRepositorySynchronizer);
                continue;
            }

            try
            {
                foreach (IWebElement webElement in webDriver.FindElements(By.XPath(pageDefaultCaptionXpathNormalized)))
                {
                    if (string.IsNullOrWhiteSpace(webElement.Text.Trim()))
                        continue;

                    string elementText = webElement.Text.Trim();

                    // The element's text is built into the selector itself, so "//h1" with the
                    // text "Orders" becomes //h1[contains(normalize-space(), 'Orders')]; the
                    // second query checks that the composed expression still finds an element.
                    string pageSynchronizerObjectXpath = pageDefaultCaptionXpathNormalized + "[contains(normalize-space(), '" + elementText + "')]";

                    if (webDriver.FindElements(By.XPath(pageSynchronizerObjectXpath)).Count <= 0)
                        continue;


                    // The caption is registered as a control named Caption with the Null type, and
                    // the XObjectExists synchronizer refers to it by that name rather than by
                    // XPath. Adding it here, before EnrollControls runs, also puts its element
                    // into the ignored set.
                    PageControl objectRepositoryControl = new PageControl();
                    objectRepositoryControl.Name = "Caption";
                    objectRepositoryControl.Type = ControlTypes.Null.ToString();
                    objectRepositoryControl.Using = pageSynchronizerObjectXpath;
                    objectRepositoryControl.How = ControlHows.XPath.ToString();
                    AddControl(objectRepositoryControl);

                    ObjectRepositorySynchronizer objectRepositorySynchronizer = new ObjectRepositorySynchronizer();
                    objectRepositorySynchronizer.How = SynchronizerTypes.XObjectExists.ToString();
                    objectRepositorySynchronizer.Using = objectRepositoryControl.Name;
                    AddSynchronizer(objectRepositorySynchronizer);

                    break;
                }
            }
            catch { }
        }
    }

    /// <summary>
    /// The paths are relative (.//), so the union is evaluated beneath each container element. A
    /// table counts only when its thead holds a th and its tbody holds a td.
    /// </summary>
    internal By GetFormControlLocator()
    {
        List<string> pageDefaultControlXpaths = new List<string>
        {
            ".//input",
            ".//textarea",
            ".//select",
            ".//button",
            ".//a",
            ".//table[thead[descendant::th] and tbody[descendant::td]]",
        };

        return By.XPath(string.Join(" | ", pageDefaultControlXpaths));
    }

    /// <summary>
    /// The paths are absolute and are evaluated against the whole document. They cover controls
    /// inside table header and body cells (body cells only when the table has a thead), hidden
    /// inputs, and links, buttons, inputs and selects under ScopeXPath. A textarea under ScopeXPath
    /// can still be enrolled.
    /// </summary>
    internal By GetIgnoredControlLocator()
    {
        List<string> pageDefaultIgnoredXpaths = new List<string>
        {
            "//table/thead/tr/td/a",
            "//table[thead]/tbody/tr/td/a",
            "//table/thead/tr/td/button",
            "//table[thead]/tbody/tr/td/button",
            "//table/thead/tr/td/input",
            "//table[thead]/tbody/tr/td/input",
            "//table/thead/tr/td/select",
            "//table[thead]/tbody/tr/td/select",
            "//table/thead/tr/th/a",
            "//table/thead/tr/th/button",
            "//table/thead/tr/th/input",
            "//table/thead/tr/th/select",
            "//input[@type='hidden']",
        };

        if (!string.IsNullOrWhiteSpace(ScopeXPath))
        {
            pageDefaultIgnoredXpaths.Add(ScopeXPath + "//a");
            pageDefaultIgnoredXpaths.Add(ScopeXPath + "//button");
            pageDefaultIgnoredXpaths.Add(ScopeXPath + "//input");
            pageDefaultIgnoredXpaths.Add(ScopeXPath + "//select");
        }

        return By.XPath(string.Join(" | ", pageDefaultIgnoredXpaths));
    }

    /// <summary>
    /// First builds a set of elements to skip, then walks each container and enrolls every
    /// remaining form element that SetBasedOnEnrollerPatterns turns into a valid control.
    /// </summary>
    internal void EnrollControls(IWebDriver webDriver)
    {
        By pageDefaultControlXpath = GetFormControlLocator();

        By pageDefaultIgnoredXpath = GetIgnoredControlLocator();

        // The dictionary serves only as a lookup set keyed by element.
        Dictionary<IWebElement, IWebElement> ignoredWebElements = webDriver.FindElements(pageDefaultIgnoredXpath).ToDictionary(t => t, t => t);
        
        foreach (PageControl objectRepositoryControl in Controls)
        {
            try
            {
                // Elements already matched by a known control's locator join the ignored set; a
                // locator that throws is skipped.
                By byExpression = LocatorFactory.CreateLocator(objectRepositoryControl.How, objectRepositoryControl.Using);

                foreach (IWebElement webElementFind in webDriver.FindElements(byExpression))
                {
                    // An element that is already present stays once, and the remaining elements of
                    // that locator are still ignored.
                    ignoredWebElements[webElementFind] = webElementFind;
                }
            }
            catch { continue; }
        }

        foreach (string pageMainContainerXpath in ContainerSelectors.Trim().Split("|", StringSplitOptions.RemoveEmptyEntries).ToList())
        { 
            try
            {
                // FindElement throws when the container is missing, and that container is then
                // skipped.
                IWebElement webElementBody = webDriver.FindElement(By.XPath(pageMainContainerXpath));

                foreach (IWebElement webElement in webElementBody.FindElements(pageDefaultControlXpath))
                {
                    try
                    {
                        if (ignoredWebElements.ContainsKey(webElement))
                            continue;

                        PageControl objectRepositoryControl = new PageControl();
                        // The container XPath is passed along with the element. A failure on one
                        // element is caught, so the rest of the container is still enrolled.
                        objectRepositoryControl.SetBasedOnEnrollerPatterns(webDriver, webElement, IsExhaustive, pageMainContainerXpath, EnrollerPatterns);

                        if (objectRepositoryControl.IsValid())
                            AddControl(objectRepositoryControl);
                    }
                    catch { }
                }
            }
            catch { continue; }
        }        
    }

    /// <summary>
    /// Duplicates are judged by GetHashCode alone, not by Equals: an item whose hash code matches
    /// one already in the list is dropped. Each check scans the whole list.
    /// </summary>
    internal void AddSynchronizer(ObjectRepositorySynchronizer objectSynchronizer)
    {
        if (!Synchronizers.Any(t => t.GetHashCode() == objectSynchronizer.GetHashCode()))
            Synchronizers.Add(objectSynchronizer);
    }

    internal void AddControl(PageControl objectControl)
    {
        if (!Controls.Any(t => t.GetHashCode() == objectControl.GetHashCode()))
            Controls.Add(objectControl);
    }

    /// <summary>
    /// A pattern hashes only Description, Category, SearchHow, SearchUsing and TagName, so patterns
    /// that differ only in Name or Value count as duplicates.
    /// </summary>
    internal void AddEnrollerPattern(EnrollerPattern enrollerPattern)
    {
        if (!EnrollerPatterns.Any(t => t.GetHashCode() == enrollerPattern.GetHashCode()))
            EnrollerPatterns.Add(enrollerPattern);
    }

    /// <summary>
    /// "//title" is a pseudo-selector recognised by BuildPageName and BuildSynchronizers rather
    /// than an XPath that gets queried. Both defaults are mutable static fields shared by every
    /// instance.
    /// </summary>
    internal static string DefaultNameSelector = "//title";

    internal static string DefaultContainerSelector = "//body";
}
