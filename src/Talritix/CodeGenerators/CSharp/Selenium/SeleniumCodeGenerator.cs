/*
 * Generates a complete C# Selenium test solution on disk and also returns the code of single pages
 * as strings. GenerateSolution first writes each template listed in SolutionFiles with its
 * placeholders filled. It then creates a folder for each CodeFolders and TestFolders value and
 * writes the .cfg file. Finally, for each repository page, it writes the page class, the model and
 * factory when the page's Model flag is set, and a test class, getting each one from the same
 * preview methods the interface exposes. Each preview looks its page up by name and appends lines
 * to a StringBuilder between OpenClass and CloseClass. The previews share the Inputs table, which
 * decides both which controls enter a model and how FillForm and the factory treat them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Talritix.CodeGenerators.CSharp.Selenium.Properties;
using Talritix.Configurations;
using Talritix.ObjectRepositories;

namespace Talritix.CodeGenerators.CSharp.Selenium
{
    /// <summary>
    /// Writes a Selenium test solution from the templates of Resources, with $Company$, $Project$,
    /// $ApplicationUrl$ and $BrowserType$ filled in, then the page-object code of each page of the
    /// repository. The previews return the same per-page code that GenerateSolution writes.
    /// </summary>
    internal class SeleniumCodeGenerator : ICodeGenerator
    {
        /// <summary>
        /// Paths here keep their placeholders and use "/"; GetSolutionPath fills the placeholders
        /// and turns "/" into the platform separator when a file is written.
        /// </summary>
        private const string ApiFolder = "$Company$.$Project$/";

        /// <summary>
        /// The test project sits beside the framework project under the solution folder, with the
        /// same placeholders and a ".Tests" suffix.
        /// </summary>
        private const string TestsFolder = "$Company$.$Project$.Tests/";

        /// <summary>
        /// Each template by its Resources name, and the file it becomes under the solution folder.
        /// </summary>
        private static readonly (string Template, string Path)[] SolutionFiles = new[]
        {
            (nameof(Resources.SolutionFile), "$Company$$Project$.slnx"),
            (nameof(Resources.ProjectFileApi), ApiFolder + "$Company$.$Project$.csproj"),
            (nameof(Resources.AssemblyInfo), ApiFolder + "Properties/AssemblyInfo.cs"),
            (nameof(Resources.ConfigurationJson), ApiFolder + "appsettings.json"),
            (nameof(Resources.ProjectFileApiTests), TestsFolder + "$Company$.$Project$.Tests.csproj"),
            (nameof(Resources.BaseTest), TestsFolder + "BaseTest.cs"),
            (nameof(Resources.BaseTestFixture), TestsFolder + "BaseTestFixture.cs"),
            (nameof(Resources.RegressionTest), TestsFolder + TestFolders.BusinessTests + "/RegressionTest.cs"),
            (nameof(Resources.Feature), TestsFolder + "Features/Login.feature"),
            (nameof(Resources.ReqnRollJson), TestsFolder + "reqnroll.json"),
        }
        .Concat(new[]
        {
            nameof(Resources.BasePage), nameof(Resources.WebControl), nameof(Resources.WebButton), nameof(Resources.WebCheckBox),
            nameof(Resources.WebComboBox), nameof(Resources.WebLink), nameof(Resources.WebListBox), nameof(Resources.WebRadioButton),
            nameof(Resources.WebTable), nameof(Resources.WebText), nameof(Resources.WebTextBox), nameof(Resources.WebConditions),
            nameof(Resources.WebElements), nameof(Resources.BrowserFactory), nameof(Resources.BrowserManager),
            nameof(Resources.Configuration), nameof(Resources.Logger), nameof(Resources.Randomizer), nameof(Resources.Asserts),
            nameof(Resources.BaseTable),
        }.Select(t => (t, ApiFolder + "Framework/" + t + ".cs")))
        .Concat(new[]
        {
            nameof(Resources.LoginSteps), nameof(Resources.BaseSteps), nameof(Resources.BaseHooks), nameof(Resources.BaseContext),
            nameof(Resources.ReqnRollExtensions),
        }.Select(t => (t, TestsFolder + "Steps/" + t + ".cs")))
        .ToArray();

        /// <summary>
        /// The input controls that a model holds, by ControlTypes name: the model's property type,
        /// the Web* property that FillForm sets, and the Randomizer call of the factory (none for
        /// the lists, whose options are known only on the page, so FillForm leaves a null alone).
        /// </summary>
        private static readonly Dictionary<string, (string ModelType, string Property, string Random)> Inputs = new Dictionary<string, (string, string, string)>
        {
            // Only these five type names count as model inputs, because ModelControls drops every
            // other control. A bool property is always assigned by FillForm, while a string one is
            // assigned only when it is not null.
            [nameof(ControlTypes.TextBox)] = ("string", "Value", "Randomizer.Text(8)"),
            [nameof(ControlTypes.CheckBox)] = ("bool", "Checked", "Randomizer.Bool()"),
            [nameof(ControlTypes.RadioButton)] = ("bool", "Checked", "Randomizer.Bool()"),
            [nameof(ControlTypes.ComboBox)] = ("string", "Value", null),
            [nameof(ControlTypes.ListBox)] = ("string", "Value", null),
        };

        /// <summary>
        /// Supplies Root, the placeholder values and the solution folder, and is read afresh on
        /// each call because nothing derived from it is cached.
        /// </summary>
        private readonly Configuration _configuration;

        /// <summary>
        /// The source of the pages, which GetPage searches by Name and GenerateSolution walks in
        /// order.
        /// </summary>
        private readonly ObjectRepository _objectRepository;

        /// <summary>
        /// Both references are stored without checks, so a null argument fails only when a method
        /// first reads it.
        /// </summary>
        internal SeleniumCodeGenerator(Configuration configuration, ObjectRepository objectRepository)
        {
            _configuration = configuration;
            _objectRepository = objectRepository;
        }

        /// <summary>
        /// The namespace root of the framework and the pages; the tests add ".Tests".
        /// </summary>
        private string Root => _configuration.Company + "." + _configuration.Project;

        /// <summary>
        /// Directory.CreateDirectory leaves existing folders alone, so creating the CodeFolders and
        /// TestFolders folders after the templates only adds the ones still empty, such as a Pages
        /// folder for a repository with no pages.
        /// </summary>
        public void GenerateSolution()
        {
            // Each template text comes from Resources by name under Resources.Culture and goes
            // through FillTemplate, and its path is filled the same way inside WriteSolutionFile.
            foreach ((string template, string path) in SolutionFiles)
            {
                CodeGeneratorUtilities.WriteSolutionFile(_configuration, path, CodeGeneratorUtilities.FillTemplate(Resources.ResourceManager.GetString(template, Resources.Culture), _configuration));
            }

            // Enum.GetValues yields each CodeFolders member, and the member's name becomes a
            // folder under the framework project.
            foreach (CodeFolders folder in Enum.GetValues(typeof(CodeFolders)))
            {
                Directory.CreateDirectory(CodeGeneratorUtilities.GetSolutionPath(_configuration, ApiFolder + folder));
            }

            foreach (TestFolders folder in Enum.GetValues(typeof(TestFolders)))
            {
                Directory.CreateDirectory(CodeGeneratorUtilities.GetSolutionPath(_configuration, TestsFolder + folder));
            }

            // Like the .slnx name, the .cfg name puts company and project together with no
            // separator; the file records the configuration and the repository as they are at this
            // moment.
            ConfigurationFile.Write(CodeGeneratorUtilities.GetSolutionPath(_configuration, "$Company$$Project$.cfg"), _configuration, _objectRepository);

            // Each page gives two or four files named after page.Name. For example, page "Login"
            // with Model on yields Pages/Login.cs, Models/LoginModel.cs,
            // Factories/LoginModelFactory.cs and UITests/LoginTests.cs. Because each file is built
            // through GetPage by name, two pages sharing a name both write the first page's code
            // to the same paths.
            foreach (ObjectRepositoryPage page in _objectRepository.Pages)
            {
                CodeGeneratorUtilities.WriteSolutionFile(_configuration, ApiFolder + CodeFolders.Pages + "/" + page.Name + ".cs", GeneratePagePreview(page.Name));

                // Skipped when Model is off, in which case the model and factory previews would
                // return null.
                if (page.Model)
                {
                    CodeGeneratorUtilities.WriteSolutionFile(_configuration, ApiFolder + CodeFolders.Models + "/" + page.Name + "Model.cs", GenerateModelPreview(page.Name));
                    CodeGeneratorUtilities.WriteSolutionFile(_configuration, TestsFolder + TestFolders.Factories + "/" + page.Name + "ModelFactory.cs", GenerateFactoryPreview(page.Name));
                }

                CodeGeneratorUtilities.WriteSolutionFile(_configuration, TestsFolder + TestFolders.UITests + "/" + page.Name + "Tests.cs", GenerateTestPreview(page.Name));
            }
        }

        /// <summary>
        /// The page class: a Web* property per control, a property per member, the synchronizers
        /// as IsLoaded, a Click method per control with a Target, and FillForm when Model is on.
        /// </summary>
        public string GeneratePagePreview(string pageName)
        {
            // GetPage throws when no page has this name, so a preview never returns code for an
            // unknown page.
            ObjectRepositoryPage page = GetPage(pageName);
            StringBuilder code = new StringBuilder();

            code.AppendLine("using OpenQA.Selenium;");
            code.AppendLine($"using {Root}.Framework;");
            // The Models namespace is imported only when FillForm, which takes the model as its
            // parameter, is emitted below.
            if (page.Model)
            {
                code.AppendLine($"using {Root}.Models;");
            }

            // A page with no Base derives from the framework's BasePage; otherwise it derives from
            // the class named by Base.
            OpenClass(code, Root + ".Pages", $"The page object of {page.Name}.", $"public class {page.Name} : {page.Base ?? "BasePage"}");
            code.AppendLine($"        public {page.Name}(IWebDriver driver) : base(driver)");
            code.AppendLine("        {");
            code.AppendLine("        }");

            foreach (ObjectRepositoryControl control in page.Controls)
            {
                string type = ControlClass(control.Type);
                code.AppendLine();
                // How is placed verbatim after "By." and Using is quoted through Literal. For
                // example, Name "Login", Type "TextBox", How "Id" and Using "login" give public
                // WebTextBox Login => new WebTextBox(Driver, By.Id("login")); and each access
                // builds a new wrapper.
                code.AppendLine($"        public {type} {control.Name} => new {type}(Driver, By.{control.How}({CodeGeneratorUtilities.Literal(control.Using)}));");
            }

            foreach (ObjectRepositoryMember member in page.Members)
            {
                code.AppendLine();
                // Each member is a property that builds a new object of the page class named by
                // member.Page over the same Driver on every access.
                code.AppendLine($"        public {member.Page} {member.Name} => new {member.Page}(Driver);");
            }

            // No IsLoaded override is written when the page has no synchronizers.
            if (page.Synchronizers.Count > 0)
            {
                code.AppendLine();
                code.AppendLine("        public override bool IsLoaded()");
                code.AppendLine("        {");
                // The conditions are joined with && on separate lines. For example, css "#main"
                // and UrlContains "/home" give return
                // WebConditions.ElementExists(By.CssSelector("#main"))(Driver), then a new line
                // with && WebConditions.UrlContains("/home")(Driver);.
                code.AppendLine("            return " + string.Join("\n                && ", page.Synchronizers.Select(Condition)) + ";");
                code.AppendLine("        }");
            }

            // Only controls with a non-empty Target get a Click method, which clicks the control
            // and returns a new object of the Target page over the same driver.
            foreach (ObjectRepositoryControl control in page.Controls.Where(t => !string.IsNullOrEmpty(t.Target)))
            {
                code.AppendLine();
                code.AppendLine($"        public {control.Target} Click{control.Name}()");
                code.AppendLine("        {");
                code.AppendLine($"            {control.Name}.Click();");
                code.AppendLine($"            return new {control.Target}(Driver);");
                code.AppendLine("        }");
            }

            if (page.Model)
            {
                code.AppendLine();
                code.AppendLine($"        public void FillForm({page.Name}Model model)");
                code.AppendLine("        {");
                // ModelControls gives the same controls in the same order as GenerateModelPreview,
                // so every model property is used here.
                foreach (ObjectRepositoryControl control in ModelControls(page))
                {
                    string assignment = $"{control.Name}.{Inputs[control.Type].Property} = model.{control.Name};";
                    // A bool is assigned unconditionally, for example CheckBox "Remember" gives
                    // Remember.Checked = model.Remember;. A string is wrapped in a null check, so
                    // TextBox "User" gives an if block around User.Value = model.User;, whose
                    // embedded "\n" line ends CloseClass keeps as they are.
                    code.AppendLine(Inputs[control.Type].ModelType == "bool" ? "            " + assignment : $"            if (model.{control.Name} != null)\n            {{\n                {assignment}\n            }}");
                }
                code.AppendLine("        }");
            }

            return CloseClass(code);
        }

        /// <summary>
        /// A test class with one test that opens the page at ApplicationUrl + Url and waits for it.
        /// </summary>
        public string GenerateTestPreview(string pageName)
        {
            ObjectRepositoryPage page = GetPage(pageName);
            StringBuilder code = new StringBuilder();

            code.AppendLine($"using {Root}.Pages;");
            code.AppendLine("using Xunit;");
            OpenClass(code, Root + ".Tests.UITests", $"Opens {page.Name} and waits for it to load.", $"public class {page.Name}Tests : BaseTest");
            code.AppendLine("        [Fact]");
            code.AppendLine($"        public void {page.Name}Opens()");
            code.AppendLine("        {");
            // A null Url becomes "" through Literal, so the generated test still compiles.
            code.AppendLine($"            Browser.Open<{page.Name}>({CodeGeneratorUtilities.Literal(page.Url)});");
            code.AppendLine("        }");
            return CloseClass(code);
        }

        /// <summary>
        /// The model of the page's input controls, or null when the page's Model is off.
        /// </summary>
        public string GenerateModelPreview(string pageName)
        {
            ObjectRepositoryPage page = GetPage(pageName);
            // Returns null rather than an empty class; GenerateSolution checks Model itself before
            // calling.
            if (!page.Model)
            {
                return null;
            }

            StringBuilder code = new StringBuilder();
            OpenClass(code, Root + ".Models", $"The values that {page.Name}.FillForm enters; a null text is left as it is.", $"public class {page.Name}Model");
            // Each property line ends in "\n" and the join adds another, so properties are
            // separated by a blank line, and a page with no input controls gives an empty class
            // body.
            code.Append(string.Join("\n", ModelControls(page).Select(t => $"        public {Inputs[t.Type].ModelType} {t.Name} {{ get; set; }}\n")));
            return CloseClass(code);
        }

        /// <summary>
        /// The factory of the page's model, filled with Randomizer values, or null when Model is off.
        /// </summary>
        public string GenerateFactoryPreview(string pageName)
        {
            ObjectRepositoryPage page = GetPage(pageName);
            if (!page.Model)
            {
                return null;
            }

            StringBuilder code = new StringBuilder();
            code.AppendLine($"using {Root}.Framework;");
            code.AppendLine($"using {Root}.Models;");
            OpenClass(code, Root + ".Tests.Factories", $"Creates a {page.Name}Model of random values; lists stay null, their options are known only on the page.", $"public static class {page.Name}ModelFactory");
            code.AppendLine($"        public static {page.Name}Model Create()");
            code.AppendLine("        {");
            code.AppendLine($"            return new {page.Name}Model");
            code.AppendLine("            {");
            // ComboBox and ListBox have no Random call and are skipped, so their properties stay
            // null and FillForm leaves those lists alone. TextBox "User" gives User =
            // Randomizer.Text(8), and the trailing comma is valid in a C# object initializer.
            foreach (ObjectRepositoryControl control in ModelControls(page).Where(t => Inputs[t.Type].Random != null))
            {
                code.AppendLine($"                {control.Name} = {Inputs[control.Type].Random},");
            }
            code.AppendLine("            };");
            code.AppendLine("        }");
            return CloseClass(code);
        }

        private ObjectRepositoryPage GetPage(string pageName)
        {
            // First throws InvalidOperationException when no page has the name, and with duplicate
            // names the earliest page is used.
            return _objectRepository.Pages.First(t => t.Name == pageName);
        }

        private static IEnumerable<ObjectRepositoryControl> ModelControls(ObjectRepositoryPage page)
        {
            // A control with a null Type is dropped before the lookup, because
            // Dictionary.ContainsKey throws on a null key.
            return page.Controls.Where(t => t.Type != null && Inputs.ContainsKey(t.Type));
        }

        /// <summary>
        /// Generic, Null and an unknown type give the plain WebControl.
        /// </summary>
        private static string ControlClass(string controlType)
        {
            // Enum.TryParse here is case-sensitive, so "TextBox" gives "WebTextBox", while
            // "textbox", "Generic" or a null type gives "WebControl".
            return Enum.TryParse(controlType, out ControlTypes type) && type != ControlTypes.Generic && type != ControlTypes.Null ? "Web" + type : "WebControl";
        }

        /// <summary>
        /// One synchronizer as a condition on the page; XObjectExists names a control of the page.
        /// </summary>
        private static string Condition(ObjectRepositorySynchronizer synchronizer)
        {
            switch (synchronizer.How)
            {
                // A css synchronizer checks that an element matching the selector exists.
                case nameof(SynchronizerTypes.css):
                    return $"WebConditions.ElementExists(By.CssSelector({CodeGeneratorUtilities.Literal(synchronizer.Using)}))(Driver)";
                case nameof(SynchronizerTypes.TitleContains):
                case nameof(SynchronizerTypes.UrlContains):
                    // The How name is itself the WebConditions method, so TitleContains with
                    // "Home" gives WebConditions.TitleContains("Home")(Driver).
                    return $"WebConditions.{synchronizer.How}({CodeGeneratorUtilities.Literal(synchronizer.Using)})(Driver)";
                default:
                    // Every other How value uses Using unquoted as the name of a control property
                    // of this page, so Using "Login" gives Login.Exists.
                    return synchronizer.Using + ".Exists";
            }
        }

        /// <summary>
        /// Starts with a blank line that separates any using lines from the namespace. The caller
        /// then writes the class body at an eight-space indent, and CloseClass closes both braces.
        /// </summary>
        private static void OpenClass(StringBuilder code, string nameSpace, string summary, string declaration)
        {
            code.AppendLine();
            code.AppendLine("namespace " + nameSpace);
            code.AppendLine("{");
            code.AppendLine("    /// <summary>");
            code.AppendLine("    /// " + summary);
            code.AppendLine("    /// </summary>");
            code.AppendLine("    " + declaration);
            code.AppendLine("    {");
        }

        /// <summary>
        /// Ends the class and gives the code with "\n" line ends throughout, as the lines joined above.
        /// </summary>
        private static string CloseClass(StringBuilder code)
        {
            // AppendLine ends lines with Environment.NewLine, which is "\r\n" on Windows, so the
            // Replace makes the output the same on every platform.
            return code.AppendLine("    }").AppendLine("}").ToString().Replace("\r\n", "\n");
        }
    }
}
