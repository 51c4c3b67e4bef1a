/*
 * Tests the Selenium code generator. The loaders must list CSharp with its Selenium flavour and
 * return a SeleniumCodeGenerator for that configuration. GenerateSolution must write every filled
 * template once, the page files and the .cfg, and each preview must equal the matching written
 * file. CreateConfiguration and CreateRepository give fixed inputs: LoginPage has every control
 * type and every synchronizer kind, and HomePage derives from it with a member and a control
 * targeting it. The code-text test builds the generator directly and checks only the previews.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Talritix.CodeGenerators;
using Talritix.CodeGenerators.CSharp.Selenium;
using Talritix.CodeGenerators.CSharp.Selenium.Properties;
using Talritix.Configurations;
using Talritix.ObjectRepositories;
using Xunit;

public class SeleniumCodeGeneratorTests
{
    private static Configuration CreateConfiguration(string solutionPath)
    {
        Configuration configuration = new Configuration { Company = "Acme", Project = "Calendar", ApplicationUrl = "https://calendar.acme.test/app", SolutionPath = solutionPath };
        configuration.CodeGenerator.CodingLanguage = "CSharp";
        configuration.CodeGenerator.CodingFlavour = "Selenium";
        // Firefox must reach the written settings text together with the application address.
        configuration.Enroller.BrowserType = "Firefox";
        return configuration;
    }

    /// <summary>
    /// LoginPage with Model on, one control of each type and each synchronizer; HomePage on LoginPage
    /// with a member and a control whose Target is LoginPage.
    /// </summary>
    private static ObjectRepository CreateRepository()
    {
        ObjectRepositoryPage loginPage = new ObjectRepositoryPage { Name = "LoginPage", Url = "/login", Model = true };
        // Each type gives a control named "My" plus the type, found by Id with the lower-case
        // type, e.g. ComboBox gives MyComboBox with Id "combobox".
        foreach (string type in new[] { "Generic", "Button", "CheckBox", "ComboBox", "Link", "ListBox", "RadioButton", "Table", "Text", "TextBox", "Null" })
        {
            loginPage.AddControl(new ObjectRepositoryControl { Name = "My" + type, Type = type, How = "Id", Using = type.ToLower() });
        }
        // Index 9 is TextBox in the list above. It is switched to an XPath with quotes to check
        // escaping in the generated code.
        loginPage.Controls[9].How = "XPath";
        loginPage.Controls[9].Using = "//input[@name=\"user\"]";
        loginPage.AddSynchronizer(new ObjectRepositorySynchronizer { How = "css", Using = "#main" });
        loginPage.AddSynchronizer(new ObjectRepositorySynchronizer { How = "TitleContains", Using = "Log in" });
        loginPage.AddSynchronizer(new ObjectRepositorySynchronizer { How = "UrlContains", Using = "/login" });
        // XObjectExists names MyButton, which the generated check reads as MyButton.Exists.
        loginPage.AddSynchronizer(new ObjectRepositorySynchronizer { How = "XObjectExists", Using = "MyButton" });

        ObjectRepositoryPage homePage = new ObjectRepositoryPage { Name = "HomePage", Url = "/home", Base = "LoginPage" };
        // The Target makes the generated Click method for this button return a LoginPage.
        homePage.AddControl(new ObjectRepositoryControl { Name = "Logout", Type = "Button", How = "CssSelector", Using = "a.logout", Target = "LoginPage" });
        homePage.AddMember(new ObjectRepositoryMember { Name = "Login", Page = "LoginPage" });

        ObjectRepository objectRepository = new ObjectRepository();
        objectRepository.AddPage(loginPage);
        objectRepository.AddPage(homePage);
        return objectRepository;
    }

    [Fact]
    public void LoadersListTheSeleniumFlavourAndChooseItsGenerator()
    {
        Assert.Contains("CSharp", CodeGeneratorLoaders.GetCodeGeneratorsCodingLanguages());
        Assert.Contains("Selenium", CodeGeneratorLoaders.GetCodeGeneratorsCodingFlavours("CSharp"));
        // A language with no generators gives an empty flavour list.
        Assert.Empty(CodeGeneratorLoaders.GetCodeGeneratorsCodingFlavours("Java"));
        Assert.IsType<SeleniumCodeGenerator>(CodeGeneratorLoaders.GetCodeGenerator(CreateConfiguration("unused"), new ObjectRepository()));
    }

    [Fact]
    public void GenerateSolutionWritesEveryTemplateOnceThePagesAndTheConfigurationFile()
    {
        string solutionPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        ICodeGenerator codeGenerator = CodeGeneratorLoaders.GetCodeGenerator(CreateConfiguration(solutionPath), CreateRepository());

        codeGenerator.GenerateSolution();

        string[] paths = Directory.GetFiles(solutionPath, "*", SearchOption.AllDirectories);
        string[] texts = paths.Select(File.ReadAllText).ToArray();
        // The templates are the string-typed static non-public properties of Resources. The count
        // of 35 pins their number.
        string[] templates = typeof(Resources).GetProperties(BindingFlags.Static | BindingFlags.NonPublic).Where(t => t.PropertyType == typeof(string)).Select(t => (string)t.GetValue(null)).ToArray();
        Assert.Equal(35, templates.Length);
        foreach (string template in templates)
        {
            string text = template.Replace("$Company$", "Acme").Replace("$Project$", "Calendar").Replace("$ApplicationUrl$", "https://calendar.acme.test/app").Replace("$BrowserType$", "Firefox");
            // Assert.Single(texts, text) requires exactly one written file equal to the filled
            // template.
            Assert.Single(texts, text);
        }
        Assert.DoesNotContain(texts, t => Regex.IsMatch(t, @"\$[A-Za-z]+\$"));
        // One file must carry both the browser type setting and the application address.
        Assert.Contains(texts, t => t.Contains("\"BrowserType\": \"Firefox\"") && t.Contains("https://calendar.acme.test/app"));

        foreach (string folder in new[] { "Acme.Calendar/Models", "Acme.Calendar/Pages", "Acme.Calendar.Tests/Factories", "Acme.Calendar.Tests/UITests", "Acme.Calendar.Tests/BusinessTests" })
        {
            Assert.True(Directory.Exists(Path.Combine(solutionPath, folder)), folder);
        }
        Assert.True(File.Exists(Path.Combine(solutionPath, "AcmeCalendar.slnx")));

        // The written page code is the previews' text; HomePage has Model off, so no model or factory.
        string Read(string path) => File.ReadAllText(Path.Combine(solutionPath, path));
        Assert.Equal(codeGenerator.GeneratePagePreview("LoginPage"), Read("Acme.Calendar/Pages/LoginPage.cs"));
        Assert.Equal(codeGenerator.GenerateModelPreview("LoginPage"), Read("Acme.Calendar/Models/LoginPageModel.cs"));
        Assert.Equal(codeGenerator.GenerateFactoryPreview("LoginPage"), Read("Acme.Calendar.Tests/Factories/LoginPageModelFactory.cs"));
        Assert.Equal(codeGenerator.GenerateTestPreview("LoginPage"), Read("Acme.Calendar.Tests/UITests/LoginPageTests.cs"));
        Assert.Equal(codeGenerator.GeneratePagePreview("HomePage"), Read("Acme.Calendar/Pages/HomePage.cs"));
        Assert.Equal(codeGenerator.GenerateTestPreview("HomePage"), Read("Acme.Calendar.Tests/UITests/HomePageTests.cs"));
        Assert.False(File.Exists(Path.Combine(solutionPath, "Acme.Calendar/Models/HomePageModel.cs")));
        Assert.False(File.Exists(Path.Combine(solutionPath, "Acme.Calendar.Tests/Factories/HomePageModelFactory.cs")));
        // The 35 templates, plus 1 for the .cfg, plus 4 files for LoginPage (page, model, factory,
        // test) and 2 for HomePage (page, test), give 42.
        Assert.Equal(35 + 1 + 4 + 2, paths.Length);

        ConfigurationFile configurationFile = ConfigurationFile.Read(Path.Combine(solutionPath, "AcmeCalendar.cfg"));
        Assert.Equal(new[] { "LoginPage", "HomePage" }, configurationFile.ObjectRepository.Pages.Select(t => t.Name));
        // The .cfg stores the configuration as well as the pages, so the flavour reads back too.
        Assert.Equal("Selenium", configurationFile.Configuration.CodeGenerator.CodingFlavour);

        Directory.Delete(solutionPath, true);
    }

    [Fact]
    public void PageCodeFollowsBaseMembersSynchronizersTargetAndModel()
    {
        // The generator is built directly instead of through the loaders, and only previews are
        // asked of it.
        ICodeGenerator codeGenerator = new SeleniumCodeGenerator(CreateConfiguration("unused"), CreateRepository());

        string loginPage = codeGenerator.GeneratePagePreview("LoginPage");
        Assert.Contains("namespace Acme.Calendar.Pages", loginPage);
        Assert.Contains("using Acme.Calendar.Models;", loginPage);
        Assert.Contains("public class LoginPage : BasePage", loginPage);
        // Generic and Null both become a plain WebControl. The other types get their own Web*
        // class, e.g. ListBox gives WebListBox.
        Assert.Contains("public WebControl MyGeneric => new WebControl(Driver, By.Id(\"generic\"));", loginPage);
        Assert.Contains("public WebControl MyNull => new WebControl(Driver, By.Id(\"null\"));", loginPage);
        // The XPath's quotes are backslash-escaped inside the generated string literal.
        Assert.Contains("public WebTextBox MyTextBox => new WebTextBox(Driver, By.XPath(\"//input[@name=\\\"user\\\"]\"));", loginPage);
        Assert.Contains("public WebListBox MyListBox => new WebListBox(Driver, By.Id(\"listbox\"));", loginPage);
        // The four synchronizers are joined with && in the order added. css becomes ElementExists
        // with a CssSelector, title and url use WebConditions, and XObjectExists reads the named
        // control's Exists.
        Assert.Contains("return WebConditions.ElementExists(By.CssSelector(\"#main\"))(Driver)\n                && WebConditions.TitleContains(\"Log in\")(Driver)\n                && WebConditions.UrlContains(\"/login\")(Driver)\n                && MyButton.Exists;", loginPage);
        Assert.Contains("public void FillForm(LoginPageModel model)", loginPage);
        Assert.Contains("            MyCheckBox.Checked = model.MyCheckBox;", loginPage);
        // A CheckBox is assigned straight from its bool model field, while a TextBox is set only
        // when the model value is not null.
        Assert.Contains("if (model.MyTextBox != null)\n            {\n                MyTextBox.Value = model.MyTextBox;", loginPage);
        // A Link has no model field and no Target here, so the page code never refers to it
        // through a member.
        Assert.DoesNotContain("MyLink.", loginPage);

        string homePage = codeGenerator.GeneratePagePreview("HomePage");
        Assert.Contains("public class HomePage : LoginPage", homePage);
        Assert.Contains("public LoginPage Login => new LoginPage(Driver);", homePage);
        // The Click method returns a new page of the Target type built on the same Driver.
        Assert.Contains("public LoginPage ClickLogout()\n        {\n            Logout.Click();\n            return new LoginPage(Driver);", homePage);
        // HomePage has no synchronizers, so it gets no IsLoaded. It has Model off, so it gets no
        // FillForm and no Models using.
        Assert.DoesNotContain("IsLoaded", homePage);
        Assert.DoesNotContain("FillForm", homePage);
        Assert.DoesNotContain("Models", homePage);

        // The model holds the input controls only; the factory leaves the lists null.
        string model = codeGenerator.GenerateModelPreview("LoginPage");
        // The regex pulls "type name" from each public property in order. CheckBox and RadioButton
        // give bool, while ComboBox, ListBox and TextBox give string.
        Assert.Equal(new[] { "bool MyCheckBox", "string MyComboBox", "string MyListBox", "bool MyRadioButton", "string MyTextBox" }, Regex.Matches(model, @"public (\w+ \w+) \{").Cast<Match>().Select(t => t.Groups[1].Value));
        string factory = codeGenerator.GenerateFactoryPreview("LoginPage");
        Assert.Contains("namespace Acme.Calendar.Tests.Factories", factory);
        // Text is 8 random characters here, against 10 in the Playwright factory, and bools use
        // Randomizer.Bool.
        Assert.Contains("MyTextBox = Randomizer.Text(8),", factory);
        Assert.Contains("MyRadioButton = Randomizer.Bool(),", factory);
        Assert.DoesNotContain("MyComboBox", factory);
        // With Model off, both previews return null.
        Assert.Null(codeGenerator.GenerateModelPreview("HomePage"));
        Assert.Null(codeGenerator.GenerateFactoryPreview("HomePage"));

        Assert.Contains("public class HomePageTests : BaseTest", codeGenerator.GenerateTestPreview("HomePage"));
        // The generated test opens the page through Browser.Open with the page's own Url.
        Assert.Contains("Browser.Open<HomePage>(\"/home\");", codeGenerator.GenerateTestPreview("HomePage"));
    }
}
