/*
 * Enrolls tests/pages/login.html in a headless browser and checks the controls, names, locators
 * and synchronizers that Enroller and PageControl produce under various options, then
 * WebController's outline and count calls. BrowserFixture opens the browser once, through
 * WebController.Initialize with settings written to a temporary file, and every test of
 * EnrollerTests shares it. Each test reloads the page first, and each enrollment uses a fresh
 * Configuration.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;
using OpenQA.Selenium;
using Talritix.Configurations;
using Talritix.Enrollers;
using Talritix.ObjectRepositories;
using Talritix.WebControllers;
using Xunit;

/// <summary>
/// One headless browser for the class, opened by the program's WebController on tests/pages/login.html.
/// </summary>
public class BrowserFixture : IDisposable
{
    public WebController WebController { get; } = new WebController();

    public string PageUrl { get; } = new Uri(Path.Combine(PagesFolder(), "login.html")).AbsoluteUri;

    public BrowserFixture()
    {
        // The settings go to a new temporary file, so the values set below are the ones that
        // Initialize reads.
        SettingsStore.FilePath = Path.GetTempFileName();
        // Takes the first PATH folder holding a file named chromedriver, with no extension, and
        // falls back to the program's folder.
        string driverFolder = Environment.GetEnvironmentVariable("PATH").Split(Path.PathSeparator).FirstOrDefault(t => File.Exists(Path.Combine(t, "chromedriver")));
        new SettingsStore().Set("DriverPath", driverFolder ?? AppDomain.CurrentDomain.BaseDirectory);
        new SettingsStore().Set("BrowserArguments", "--headless --no-sandbox --disable-gpu --disable-background-networking --disable-component-update --no-first-run --disable-sync");
        WebController.Initialize(new Configuration { ApplicationUrl = PageUrl });
    }

    /// <summary>
    /// CallerFilePath fills in this source file's path at compile time, so the pages folder is
    /// looked up beside the test sources.
    /// </summary>
    private static string PagesFolder([CallerFilePath] string path = "")
    {
        return Path.Combine(Path.GetDirectoryName(path), "pages");
    }

    public void Dispose()
    {
        // xUnit disposes the fixture after the class's last test, so the browser quits once.
        WebController.Quit();
    }
}

public class EnrollerTests : IClassFixture<BrowserFixture>
{
    private readonly BrowserFixture _browser;

    private readonly IWebDriver _driver;

    public EnrollerTests(BrowserFixture browser)
    {
        _browser = browser;
        _driver = browser.WebController.GetDriver();
        // Each test starts from a freshly loaded page, which undoes outlines and other changes
        // made by earlier tests.
        _driver.Navigate().GoToUrl(browser.PageUrl);
    }

    private ObjectRepositoryPage Enroll(ObjectRepositoryPage page, Action<ConfigurationEnroller> setOptions = null)
    {
        Configuration configuration = new Configuration();
        setOptions?.Invoke(configuration.Enroller);
        new Enroller(configuration, _driver).EnrollPage(page);
        return page;
    }

    private static string Describe(IEnumerable<ObjectRepositoryControl> controls)
    {
        // Writes one line per control, as Name Type How Using; Target is left out.
        return string.Join("\n", controls.Select(t => t.Name + " " + t.Type + " " + t.How + " " + t.Using));
    }

    [Fact]
    public void EnrollPageNamesThePageAndEnrollsEachKindOfControlWithAUniqueLocator()
    {
        ObjectRepositoryPage page = Enroll(new ObjectRepositoryPage { Name = "Old" });

        Assert.Equal("LoginPage", page.Name);
        Assert.Equal("Login", page.Title);
        Assert.EndsWith("/pages/login.html", page.Url);
        // Table cell links and hidden inputs are left out.
        Assert.Equal(string.Join("\n",
            "HomeLink Link XPath //a[text()='Home']",
            "UserNameTextBox TextBox Id user",
            "PasswordTextBox TextBox Id pass",
            "RememberMeCheckBox CheckBox Name remember",
            "LanguageComboBox ComboBox Id lang",
            "RolesListBox ListBox Name roles",
            "FastModeRadioButton RadioButton Name mode",
            "SignInButton Button XPath //button[text()='Sign in']",
            "ClearButton Button Id clear",
            "ForgotPasswordLink Link XPath //a[text()='Forgot password?']",
            "UserAnnEditTable Table Id users"), Describe(page.Controls));
        // Each stored locator is recounted through WebController, separately from the enroller's
        // own check, and must find exactly one element.
        Assert.All(page.Controls, t => Assert.Equal(1, _browser.WebController.GetNumberOfElements(t.Type, t.How, t.Using)));
        // The .cfg serializer refuses types it does not know, such as PageControl.
        new XmlSerializer(typeof(ObjectRepositoryPage)).Serialize(TextWriter.Null, page);
    }

    [Fact]
    public void ScopeIsLeftOutAndTheNameSynchronizerAddsACaption()
    {
        ObjectRepositoryPage page = Enroll(new ObjectRepositoryPage(), t =>
        {
            t.ExcludeControlsLocator = "//nav";
            t.NameLocator = "//title|//h1";
            t.AppendNameSynchronizer = true;
        });

        // With //title|//h1 the name joins the title Login and the heading Welcome back, then adds
        // Page.
        Assert.Equal("LoginWelcomeBackPage", page.Name);
        // The title gives a TitleContains synchronizer, and the heading gives a Caption control of
        // type Null, which the XObjectExists synchronizer names.
        Assert.Equal("TitleContains Login|XObjectExists Caption", string.Join("|", page.Synchronizers.Select(t => t.How + " " + t.Using)));
        Assert.Equal("Caption Null XPath //h1[contains(normalize-space(), 'Welcome back')]", Describe(page.Controls.Take(1)));
        Assert.DoesNotContain(page.Controls, t => t.Name == "HomeLink");
        // The 11 controls of a plain enrollment, less HomeLink inside //nav, plus Caption, again
        // make 11.
        Assert.Equal(11, page.Controls.Count);
    }

    [Fact]
    public void MergeKeepsEditedAndUnknownControlsFirstAndWithoutMergeTheyAreReplaced()
    {
        ObjectRepositoryPage page = Enroll(new ObjectRepositoryPage());
        // Controls[1] is UserNameTextBox; Broken has a How from which no locator can be built.
        page.RenameControl(page.Controls[1], "LoginBox");
        page.Controls.Insert(0, new ObjectRepositoryControl { Name = "Broken", Type = "Generic", How = "Bogus", Using = "x" });
        page.Synchronizers.Add(new ObjectRepositorySynchronizer { How = "UrlContains", Using = "login" });

        Enroll(page, t => t.MergeExistingControls = true);

        // Merging keeps the 12 existing controls first and adds none, because LoginBox still holds
        // the user field and Broken finds no element; the UrlContains synchronizer is the only one
        // kept.
        Assert.Equal("Broken HomeLink LoginBox PasswordTextBox", string.Join(" ", page.Controls.Take(4).Select(t => t.Name)));
        Assert.Equal(12, page.Controls.Count);
        Assert.Single(page.Synchronizers);

        // Without merging the edits are lost: the plain 11 controls come back and the synchronizer
        // is gone.
        Enroll(page);

        Assert.Equal("HomeLink UserNameTextBox", string.Join(" ", page.Controls.Take(2).Select(t => t.Name)));
        Assert.Equal(11, page.Controls.Count);
        Assert.Empty(page.Synchronizers);

        // A locator whose first element another existing control already holds still keeps its other elements out.
        page = Enroll(new ObjectRepositoryPage { Controls = { new ObjectRepositoryControl { Name = "Home", Type = "Link", How = "XPath", Using = "//nav/a" },
            new ObjectRepositoryControl { Name = "Links", Type = "Link", How = "XPath", Using = "//nav/a | //a[text()='Forgot password?']" } } }, t => t.MergeExistingControls = true);
        Assert.DoesNotContain(page.Controls, t => t.Name == "ForgotPasswordLink");
    }

    [Fact]
    public void PatternsAreTriedInOrderAndExhaustiveRetriesInsideTheContainer()
    {
        IWebElement homeLink = _driver.FindElement(By.XPath("//nav/a"));
        // In this list the first pattern does not select the link, the second is inactive, the
        // third is for other tags, the fourth has an unknown How and the fifth finds another link;
        // the last finds several links.
        List<EnrollerPattern> patterns = new List<EnrollerPattern>
        {
            new EnrollerPattern { SearchHow = "XPath", SearchUsing = "//$tagname[@title='$title']", TagName = "a" },
            new EnrollerPattern { SearchHow = "XPath", SearchUsing = "//nav/a", TagName = "a", Active = false },
            new EnrollerPattern { SearchHow = "XPath", SearchUsing = "//nav/a", TagName = "button, input" },
            new EnrollerPattern { SearchHow = "Bogus", SearchUsing = "$text", TagName = "a" },
            new EnrollerPattern { SearchHow = "XPath", SearchUsing = "//a[text()='Forgot password?']", TagName = "a" },
            new EnrollerPattern { SearchHow = "XPath", SearchUsing = "//$tagname[@href]", TagName = "a" },
        };

        PageControl control = new PageControl();
        // Without exhaustive search no pattern finds this link alone, so How and Using stay empty
        // and the control is invalid.
        control.SetBasedOnEnrollerPatterns(_driver, homeLink, false, "//nav", patterns);
        Assert.False(control.IsValid());

        // With exhaustive search, //a[@href] is retried as //nav//a[@href], which finds only this
        // link, so the last pattern wins; the name is the link text Home plus Link.
        control.SetBasedOnEnrollerPatterns(_driver, homeLink, true, "//nav", patterns);
        Assert.True(control.IsValid());
        Assert.Equal("HomeLink Link XPath //nav//a[@href]", Describe(new[] { control }));
        // Patterns with the same search fields are one pattern, whatever their output fields.
        Assert.Single(new HashSet<EnrollerPattern> { new EnrollerPattern { SearchUsing = "//a", Name = "A" }, new EnrollerPattern { SearchUsing = "//a", Name = "B" } });
    }

    [Fact]
    public void HighlightOutlinesTheElementsAndUnHighlightGivesBackTheirOutline()
    {
        WebController webController = _browser.WebController;
        Func<string> outlines = () => (string)((IJavaScriptExecutor)_driver).ExecuteScript("return document.getElementById('user').style.outline + '|' + document.getElementById('pass').style.outline;");

        webController.HighlightElements("TextBox", "XPath", "//input[@id='user' or @id='pass']");
        // The password field is outlined twice, but its own outline is saved only the first time.
        webController.HighlightElements("TextBox", "XPath", "//input[@id='pass']");
        Assert.Equal("red solid 3px|red solid 3px", outlines());

        webController.UnHighlightElements("TextBox", "XPath", "//input[@id='user' or @id='pass']");
        // The user field had no inline outline and gets none back, while the password field gets
        // back its blue dotted outline, not the red one.
        Assert.Equal("|blue dotted 1px", outlines());

        // A locator that cannot be built or is invalid outlines nothing, but its count throws.
        webController.HighlightElements("TextBox", "Bogus", "x");
        webController.HighlightElements("TextBox", "XPath", "//input[");
        // GetNumberOfElements has no catch, so the unknown How makes the call throw.
        Assert.Throws<ArgumentNullException>(() => webController.GetNumberOfElements("TextBox", "Bogus", "x"));
        // The count is the plain number of matches, with no check that it is one.
        Assert.Equal(3, webController.GetNumberOfElements("Link", "XPath", "//a"));
    }
}
