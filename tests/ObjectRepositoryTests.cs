/*
 * Unit tests for the object repository model, the page repository, the code generator utilities
 * and the configuration file. CreatePage builds a page whose base, member page and control target
 * all name one other page, with one XObjectExists synchronizer naming its Caption control;
 * MainFormTests reuses it. The tests cover lookups that compare only some fields, dropping of
 * repeated values, control renames that reach synchronizers, deep copying of a configuration and a
 * write-then-read round trip of a configuration file.
 */
using System.IO;
using Talritix.CodeGenerators;
using Talritix.Configurations;
using Talritix.ObjectRepositories;
using Xunit;

public class ObjectRepositoryTests
{
    /// <summary>
    /// otherPage may be null. It is copied into Base, the member's Page and the control's Target,
    /// so tests can check references between pages.
    /// </summary>
    internal static ObjectRepositoryPage CreatePage(string name, string otherPage)
    {
        ObjectRepositoryPage page = new ObjectRepositoryPage { Name = name, Title = name + " title", Url = "/" + name, Base = otherPage, Model = true };
        // Using holds the name of the Caption control added below, which RenameControl later
        // updates.
        page.AddSynchronizer(new ObjectRepositorySynchronizer { How = "XObjectExists", Using = "Caption" });
        page.AddMember(new ObjectRepositoryMember { Name = "Menu", Page = otherPage });
        page.AddControl(new ObjectRepositoryControl { Name = "Caption", Type = "Null", How = "XPath", Using = "//h1", Target = otherPage });
        return page;
    }

    [Fact]
    public void PageLookupsMatchTheFieldsTheDialogFillsIn()
    {
        ObjectRepositoryPage page = CreatePage("LoginPage", "HomePage");
        page.AddSynchronizer(new ObjectRepositorySynchronizer { How = "TitleContains", Using = "Caption" });

        // IsSynchronizerAdded compares How, so a css synchronizer with the same Using is not
        // found.
        Assert.True(page.IsSynchronizerAdded(new ObjectRepositorySynchronizer { How = "XObjectExists", Using = "Caption" }));
        Assert.False(page.IsSynchronizerAdded(new ObjectRepositorySynchronizer { How = "css", Using = "Caption" }));
        // GetMember compares Page as well as Name, so OtherPage finds nothing.
        Assert.Same(page.Members[0], page.GetMember(new ObjectRepositoryMember { Name = "Menu", Page = "HomePage" }));
        Assert.Null(page.GetMember(new ObjectRepositoryMember { Name = "Menu", Page = "OtherPage" }));
        // The probe has no Target while the stored control's Target is HomePage, yet it is still
        // found, so GetControl ignores Target. A different Type finds nothing.
        Assert.Same(page.Controls[0], page.GetControl(new ObjectRepositoryControl { Name = "Caption", Type = "Null", How = "XPath", Using = "//h1" }));
        Assert.Null(page.GetControl(new ObjectRepositoryControl { Name = "Caption", Type = "Text", How = "XPath", Using = "//h1" }));

        // The probe has no Page, yet the member is removed, so DeleteMember matches without Page.
        page.DeleteMember(new ObjectRepositoryMember { Name = "Menu" });
        Assert.Empty(page.Members);

        // Before the swap, index 0 is the XObjectExists synchronizer from CreatePage and index 1
        // is the TitleContains one added above. The rename checks below use the swapped indices.
        page.SwapSynchronizers(0, 1);
        Assert.Equal("TitleContains", page.Synchronizers[0].How);

        // Only the XObjectExists synchronizer names the control; the title text stays.
        page.RenameControl(page.Controls[0], "Heading");
        Assert.Equal("Heading", page.Controls[0].Name);
        Assert.Equal("Heading", page.Synchronizers[1].Using);
        Assert.Equal("Caption", page.Synchronizers[0].Using);

        // The probe carries the new name, so it matches the control after the rename.
        page.DeleteControl(new ObjectRepositoryControl { Name = "Heading", Type = "Null", How = "XPath", Using = "//h1" });
        Assert.Empty(page.Controls);
    }

    [Fact]
    public void PageRepositoryDropsRepeatedValues()
    {
        // An exact repeat of a synchronizer or control is dropped, but a change to How alone makes
        // a new entry: three adds of each kind leave two.
        PageRepository pageRepository = new PageRepository();
        pageRepository.AddSynchronizer(new ObjectRepositorySynchronizer { How = "UrlContains", Using = "/login" });
        pageRepository.AddSynchronizer(new ObjectRepositorySynchronizer { How = "UrlContains", Using = "/login" });
        pageRepository.AddSynchronizer(new ObjectRepositorySynchronizer { How = "TitleContains", Using = "/login" });
        pageRepository.AddControl(new Talritix.Enrollers.PageControl { Name = "User", Type = "TextBox", How = "Id", Using = "user" });
        pageRepository.AddControl(new Talritix.Enrollers.PageControl { Name = "User", Type = "TextBox", How = "Id", Using = "user" });
        pageRepository.AddControl(new Talritix.Enrollers.PageControl { Name = "User", Type = "TextBox", How = "Name", Using = "user" });

        Assert.Equal(2, pageRepository.Synchronizers.Count);
        Assert.Equal(2, pageRepository.Controls.Count);
    }

    [Fact]
    public void RepositoryAddsFindsAndDeletesPagesByName()
    {
        ObjectRepository objectRepository = new ObjectRepository();
        objectRepository.AddPage(CreatePage("LoginPage", null));
        objectRepository.AddPage(CreatePage("HomePage", null));

        // DeletePage takes just the name and leaves the other page in place.
        objectRepository.DeletePage("LoginPage");

        Assert.False(objectRepository.IsPageAdded("LoginPage"));
        Assert.True(objectRepository.IsPageAdded("HomePage"));
    }

    [Fact]
    public void UtilitiesCheckNamesAndAddresses()
    {
        // PascalCase capitalises each word and drops spaces and the hyphen, so "Sign in - Button"
        // becomes SignInButton.
        Assert.Equal("LoginPage", CodeGeneratorUtilities.PascalCase("login page"));
        Assert.Equal("SignInButton", CodeGeneratorUtilities.PascalCase("Sign in - Button"));
        // A class name may start with an underscore and contain digits. It may not be empty, start
        // with a digit or contain a space.
        Assert.True(CodeGeneratorUtilities.IsValidClassName("_x1"));
        Assert.False(CodeGeneratorUtilities.IsValidClassName(""));
        Assert.False(CodeGeneratorUtilities.IsValidClassName("1Page"));
        Assert.False(CodeGeneratorUtilities.IsValidClassName("My Page"));
        // An https address passes, while an ftp address and one with no scheme fail.
        Assert.True(CodeGeneratorUtilities.IsValidURI("https://example.com/app"));
        Assert.False(CodeGeneratorUtilities.IsValidURI("ftp://example.com/"));
        Assert.False(CodeGeneratorUtilities.IsValidURI("example.com"));
    }

    [Fact]
    public void ConfigurationCopyIsDeep()
    {
        // A default Configuration has Chrome as browser type, the PageRepository default selectors
        // and a null coding flavour. Changing the copy's Enroller and CodeGenerator must leave
        // these unchanged, which shows the copy does not share those nested objects.
        Configuration configuration = new Configuration();
        Configuration copy = configuration.Copy();

        copy.Enroller.NameLocator = "//h1";
        copy.CodeGenerator.CodingFlavour = "Playwright";

        Assert.Equal("Chrome", configuration.Enroller.BrowserType);
        Assert.Equal(PageRepository.DefaultNameSelector, configuration.Enroller.NameLocator);
        Assert.Equal(PageRepository.DefaultContainerSelector, configuration.Enroller.IncludeControlsLocator);
        Assert.Null(configuration.CodeGenerator.CodingFlavour);
    }

    [Fact]
    public void ConfigurationFileReadsBackWhatWasWritten()
    {
        Configuration configuration = new Configuration { Company = "Acme", Project = "Calendar", ApplicationUrl = "http://localhost/" };
        configuration.Enroller.MergeExistingControls = true;
        ObjectRepository objectRepository = new ObjectRepository();
        // The two pages name each other as base, member page and target, and Pages[1] is checked
        // field by field after reading back.
        objectRepository.AddPage(CreatePage("LoginPage", "HomePage"));
        objectRepository.AddPage(CreatePage("HomePage", "LoginPage"));
        string path = Path.GetTempFileName();

        ConfigurationFile.Write(path, configuration, objectRepository);
        ConfigurationFile configurationFile = ConfigurationFile.Read(path);

        Assert.Equal("Calendar", configurationFile.Configuration.Project);
        Assert.True(configurationFile.Configuration.Enroller.MergeExistingControls);
        Assert.Equal(2, configurationFile.ObjectRepository.Pages.Count);
        ObjectRepositoryPage page = configurationFile.ObjectRepository.Pages[1];
        Assert.Equal(("HomePage", "HomePage title", "/HomePage", "LoginPage", true), (page.Name, page.Title, page.Url, page.Base, page.Model));
        // The originals serve as probes for the lookup methods on the read page. GetControl
        // ignores Target, so Target is asserted on the control it returns.
        Assert.True(page.IsSynchronizerAdded(objectRepository.Pages[1].Synchronizers[0]));
        Assert.True(page.IsMemberAdded(objectRepository.Pages[1].Members[0]));
        Assert.Equal("LoginPage", page.GetControl(objectRepository.Pages[1].Controls[0]).Target);
        File.Delete(path);
    }
}
