/*
 * Tests the Playwright code generator end to end. CreateSolution builds a configuration and a
 * two-page repository, and CodeGeneratorLoaders picks the generator from the coding language and
 * flavour. GenerateSolution writes the solution. Every string resource of the generator's
 * Resources class is treated as a template: its $Company$, $Project$, $ApplicationUrl$ and
 * $BrowserType$ placeholders are filled in, and the result must match exactly one written file.
 * Page, model, factory and test previews must equal the written files, so the second test checks
 * per-page code through the previews alone, without writing anything.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Talritix.CodeGenerators;
using Talritix.CodeGenerators.CSharp.Playwright.Properties;
using Talritix.Configurations;
using Talritix.ObjectRepositories;
using Xunit;

public class PlaywrightCodeGeneratorTests
{
    /// <summary>
    /// LoginPage has Model on, each synchronizer and input controls; EditPage derives from
    /// it, holds it as a member and has a link whose Target is it.
    /// </summary>
    private static (Configuration, ObjectRepository) CreateSolution()
    {
        // SolutionPath is a random folder under the temp path, so each run writes to a fresh
        // location. The first test deletes it at the end.
        Configuration configuration = new Configuration { Company = "Acme", Project = "Calendar", ApplicationUrl = "http://localhost/app/", SolutionPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()) };
        configuration.CodeGenerator.CodingLanguage = "CSharp";
        configuration.CodeGenerator.CodingFlavour = "Playwright";
        configuration.Enroller.BrowserType = "Edge";

        ObjectRepositoryPage loginPage = new ObjectRepositoryPage { Name = "LoginPage", Title = "Login", Url = "/app/login", Model = true };
        loginPage.AddSynchronizer(new ObjectRepositorySynchronizer { How = "css", Using = "form" });
        // The title holds double quotes, so the generated string literal must escape them.
        loginPage.AddSynchronizer(new ObjectRepositorySynchronizer { How = "TitleContains", Using = "Log \"in\"" });
        loginPage.AddSynchronizer(new ObjectRepositorySynchronizer { How = "UrlContains", Using = "/login" });
        // XObjectExists names the Caption control by its Name, so the generated wait calls that
        // control instead of a locator.
        loginPage.AddSynchronizer(new ObjectRepositorySynchronizer { How = "XObjectExists", Using = "Caption" });
        loginPage.AddControl(new ObjectRepositoryControl { Name = "Caption", Type = "Null", How = "XPath", Using = "//h1" });
        loginPage.AddControl(new ObjectRepositoryControl { Name = "UserName", Type = "TextBox", How = "Id", Using = "user" });
        loginPage.AddControl(new ObjectRepositoryControl { Name = "Remember", Type = "CheckBox", How = "Name", Using = "remember" });
        loginPage.AddControl(new ObjectRepositoryControl { Name = "Country", Type = "ComboBox", How = "CssSelector", Using = "select" });
        loginPage.AddControl(new ObjectRepositoryControl { Name = "Submit", Type = "Button", How = "ClassName", Using = "submit" });

        // EditPage has Model off and a base, a member and a link target that all name LoginPage.
        // It therefore gets page and test files but no model or factory.
        ObjectRepositoryPage editPage = new ObjectRepositoryPage { Name = "EditPage", Base = "LoginPage" };
        editPage.AddMember(new ObjectRepositoryMember { Name = "Login", Page = "LoginPage" });
        editPage.AddControl(new ObjectRepositoryControl { Name = "Back", Type = "Link", How = "XPath", Using = "//a", Target = "LoginPage" });
        editPage.AddControl(new ObjectRepositoryControl { Name = "Panel", Type = "Generic", How = "Id", Using = "panel" });

        ObjectRepository objectRepository = new ObjectRepository();
        objectRepository.AddPage(loginPage);
        objectRepository.AddPage(editPage);
        return (configuration, objectRepository);
    }

    [Fact]
    public void GenerateSolutionWritesEveryTemplateOnceTheFoldersTheCfgAndThePreviews()
    {
        (Configuration configuration, ObjectRepository objectRepository) = CreateSolution();
        ICodeGenerator codeGenerator = CodeGeneratorLoaders.GetCodeGenerator(configuration, objectRepository);

        codeGenerator.GenerateSolution();

        string root = configuration.SolutionPath;
        // Every written file is read so that each filled template can be counted among them.
        string[] texts = Directory.GetFiles(root, "*", SearchOption.AllDirectories).Select(File.ReadAllText).ToArray();
        // The templates are the string-typed static non-public properties of Resources. The count
        // of 35 pins the set, so adding or removing a template shows up here.
        PropertyInfo[] templates = typeof(Resources).GetProperties(BindingFlags.Static | BindingFlags.NonPublic).Where(t => t.PropertyType == typeof(string)).ToArray();
        Assert.Equal(35, templates.Length);

        foreach (PropertyInfo template in templates)
        {
            // The four placeholders are filled with the CreateSolution values. A template found
            // twice or not at all fails with its property name.
            string text = ((string)template.GetValue(null)).Replace("$Company$", "Acme").Replace("$Project$", "Calendar").Replace("$ApplicationUrl$", "http://localhost/app/").Replace("$BrowserType$", "Edge");
            Assert.True(texts.Count(t => t == text) == 1, template.Name);
        }

        // No written file, page files included, may keep an unreplaced $Name$ placeholder.
        Assert.DoesNotContain(texts, t => Regex.IsMatch(t, @"\$[A-Za-z]+\$"));
        Assert.Contains("\"BrowserType\": \"Edge\"", File.ReadAllText(Path.Combine(root, "Acme.Calendar", "appsettings.json")));
        Assert.True(File.Exists(Path.Combine(root, "AcmeCalendar.slnx")));

        // The page files fill Pages and UITests; Models and Factories hold LoginPage's files only.
        Assert.True(Directory.Exists(Path.Combine(root, "Acme.Calendar.Tests", "BusinessTests")));
        Assert.Single(Directory.GetFiles(Path.Combine(root, "Acme.Calendar", "Models")));
        Assert.Single(Directory.GetFiles(Path.Combine(root, "Acme.Calendar.Tests", "Factories")));

        // The .cfg written beside the solution reads back with its pages in repository order.
        Assert.Equal(new[] { "LoginPage", "EditPage" }, ConfigurationFile.Read(Path.Combine(root, "AcmeCalendar.cfg")).ObjectRepository.Pages.Select(t => t.Name));

        // The previews give the text of the written files; a page with Model off has neither model nor factory.
        Func<string, string> read = path => File.ReadAllText(Path.Combine(root, path));
        Assert.Equal(read("Acme.Calendar/Pages/LoginPage.cs"), codeGenerator.GeneratePagePreview("LoginPage"));
        Assert.Equal(read("Acme.Calendar/Models/LoginPageModel.cs"), codeGenerator.GenerateModelPreview("LoginPage"));
        Assert.Equal(read("Acme.Calendar.Tests/Factories/LoginPageModelFactory.cs"), codeGenerator.GenerateFactoryPreview("LoginPage"));
        Assert.Equal(read("Acme.Calendar.Tests/UITests/EditPageTests.cs"), codeGenerator.GenerateTestPreview("EditPage"));
        Assert.Equal(read("Acme.Calendar/Pages/EditPage.cs"), codeGenerator.GeneratePagePreview("EditPage"));
        // For a page with Model off, the model and factory previews return null rather than empty
        // text.
        Assert.Null(codeGenerator.GenerateModelPreview("EditPage"));
        Assert.Null(codeGenerator.GenerateFactoryPreview("EditPage"));
        Directory.Delete(root, true);
    }

    [Fact]
    public void PageCodeFollowsBaseMembersSynchronizersTargetAndModel()
    {
        (Configuration configuration, ObjectRepository objectRepository) = CreateSolution();
        ICodeGenerator codeGenerator = CodeGeneratorLoaders.GetCodeGenerator(configuration, objectRepository);
        // The previews work from the configuration and repository alone, so this test writes no
        // files.
        string loginPage = codeGenerator.GeneratePagePreview("LoginPage");
        string editPage = codeGenerator.GeneratePagePreview("EditPage");

        Assert.Contains("namespace Acme.Calendar.Pages", loginPage);
        Assert.Contains("public class LoginPage : BasePage", loginPage);
        // Url is the page's stored Url as given, not joined with ApplicationUrl.
        Assert.Contains("public override string Url => \"/app/login\";", loginPage);
        Assert.Contains("public class EditPage : LoginPage", editPage);
        // The member becomes a property that builds a new LoginPage on the same Page object.
        Assert.Contains("public LoginPage Login => new LoginPage(Page);", editPage);

        // Generic and Null controls are plain WebControls; the others get their own Web* type.
        Assert.Contains("public WebControl Caption => new WebControl(Locators.Find(Page, \"XPath\", \"//h1\"));", loginPage);
        Assert.Contains("public WebTextBox UserName => new WebTextBox(Locators.Find(Page, \"Id\", \"user\"));", loginPage);
        Assert.Contains("public WebControl Panel => new WebControl(", editPage);
        Assert.Contains("public WebLink Back => new WebLink(", editPage);

        // The load wait comes first, then one wait per synchronizer in the order added: css,
        // title, url, then the named control. The title's quotes appear backslash-escaped.
        string[] waits = { "await WaitForLoadAsync();", "await WaitForCssAsync(\"form\");", "await WaitForTitleAsync(\"Log \\\"in\\\"\");", "await WaitForUrlAsync(\"/login\");", "await Caption.WaitAsync();" };
        // Only lines with these prefixes are compared, so other awaited calls do not disturb the
        // sequence.
        Assert.Equal(waits, loginPage.Split('\n').Select(t => t.Trim()).Where(t => t.StartsWith("await W") || t.StartsWith("await Caption")));

        // A control with a Target gets an async Click method that returns the target page type.
        Assert.Contains("public async Task<LoginPage> ClickBack()", editPage);

        // FillForm sets each input control from the model: a TextBox through FillAsync, a CheckBox
        // through SetCheckedAsync and a ComboBox through SelectAsync. A Button has no model field.
        Assert.Contains("public async Task FillForm(LoginPageModel model)", loginPage);
        Assert.Contains("await UserName.FillAsync(model.UserName);", loginPage);
        Assert.Contains("await Remember.SetCheckedAsync(model.Remember);", loginPage);
        Assert.Contains("await Country.SelectAsync(model.Country);", loginPage);
        Assert.DoesNotContain("model.Submit", loginPage);
        // EditPage derives from LoginPage but, with Model off, gets no FillForm of its own.
        Assert.DoesNotContain("FillForm", editPage);

        string model = codeGenerator.GenerateModelPreview("LoginPage");
        // TextBox and ComboBox map to string properties, CheckBox to bool, and the Button is left
        // out.
        Assert.Contains("public string UserName { get; set; }", model);
        Assert.Contains("public bool Remember { get; set; }", model);
        Assert.Contains("public string Country { get; set; }", model);
        Assert.DoesNotContain("Submit", model);

        string factory = codeGenerator.GenerateFactoryPreview("LoginPage");
        // Random text here is 10 characters long; the Selenium factory uses 8.
        Assert.Contains("UserName = Randomizer.Text(10),", factory);
        Assert.Contains("Remember = Randomizer.Boolean(),", factory);

        string test = codeGenerator.GenerateTestPreview("LoginPage");
        Assert.Contains("public class LoginPageTests : BaseTest", test);
        // The generated test opens the page and, when the page has a model, fills the form from
        // the factory's Create.
        Assert.Contains("await page.OpenAsync();", test);
        Assert.Contains("await page.FillForm(LoginPageModelFactory.Create());", test);
        Assert.DoesNotContain("FillForm", codeGenerator.GenerateTestPreview("EditPage"));
    }
}
