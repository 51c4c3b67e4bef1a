/*
 * Turns the configuration and the object repository into a C# Playwright test solution.
 * GenerateSolution fills each template with the configuration and writes it, creates the
 * CodeFolders and TestFolders folders, writes the .cfg file, and then writes the text built by
 * PageCode, TestCode, ModelCode and FactoryCode for each page. The Generate*Preview methods return
 * that same text for one page found by name. Each builder uses a fresh CodeWriter, which keeps no
 * state but its text, so callers pass the indentation levels themselves. ModelType decides which
 * controls count as inputs, which keeps the model, the factory and FillForm in step.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Talritix.CodeGenerators.CSharp.Playwright.Properties;
using Talritix.Configurations;
using Talritix.ObjectRepositories;

namespace Talritix.CodeGenerators.CSharp.Playwright
{
    /// <summary>
    /// Writes a Playwright test solution from the part's templates and the page objects, models,
    /// model factories and UI tests of the repository's pages.
    /// </summary>
    internal class PlaywrightCodeGenerator : ICodeGenerator
    {
        /// <summary>
        /// This is the framework project's folder, relative to the solution folder. Its
        /// placeholders are passed as they stand, together with _configuration, to
        /// WriteSolutionFile and GetSolutionPath, as are those of every path built from it.
        /// </summary>
        private const string ApiFolder = "$Company$.$Project$";

        /// <summary>
        /// This is the test project's folder. Code written here uses namespaces that start with
        /// Root followed by ".Tests".
        /// </summary>
        private const string TestsFolder = "$Company$.$Project$.Tests";

        private readonly Configuration _configuration;

        private readonly ObjectRepository _objectRepository;

        internal PlaywrightCodeGenerator(Configuration configuration, ObjectRepository objectRepository)
        {
            _configuration = configuration;
            _objectRepository = objectRepository;
        }

        /// <summary>
        /// The namespace root of the framework and the pages; the tests add ".Tests".
        /// </summary>
        private string Root => _configuration.Company + "." + _configuration.Project;

        /// <summary>
        /// Every template and the file it becomes, relative to the solution folder.
        /// </summary>
        private static List<(string Path, string Template)> Templates()
        {
            // The fixed files come first, and the framework classes are appended after them under
            // ApiFolder/Framework. GenerateSolution writes them in this list order.
            List<(string Path, string Template)> templates = new List<(string Path, string Template)>
            {
                ("$Company$$Project$.slnx", Resources.SolutionFile),
                (ApiFolder + "/$Company$.$Project$.csproj", Resources.ProjectFileApi),
                (ApiFolder + "/Properties/AssemblyInfo.cs", Resources.AssemblyInfo),
                (ApiFolder + "/appsettings.json", Resources.ConfigurationJson),
                (TestsFolder + "/$Company$.$Project$.Tests.csproj", Resources.ProjectFileApiTests),
                (TestsFolder + "/BaseTest.cs", Resources.BaseTest),
                (TestsFolder + "/BaseTestFixture.cs", Resources.BaseTestFixture),
                (TestsFolder + "/RegressionTest.cs", Resources.RegressionTest),
                (TestsFolder + "/Features/Login.feature", Resources.Feature),
                (TestsFolder + "/Steps/LoginSteps.cs", Resources.LoginSteps),
                (TestsFolder + "/Steps/BaseSteps.cs", Resources.BaseSteps),
                (TestsFolder + "/BaseHooks.cs", Resources.BaseHooks),
                (TestsFolder + "/BaseContext.cs", Resources.BaseContext),
                (TestsFolder + "/ReqnRollExtensions.cs", Resources.ReqnRollExtensions),
                (TestsFolder + "/reqnroll.json", Resources.ReqnRollJson),
            };

            (string Name, string Template)[] frameworkClasses =
            {
                (nameof(Resources.BasePage), Resources.BasePage),
                (nameof(Resources.WebControl), Resources.WebControl),
                (nameof(Resources.WebButton), Resources.WebButton),
                (nameof(Resources.WebCheckBox), Resources.WebCheckBox),
                (nameof(Resources.WebComboBox), Resources.WebComboBox),
                (nameof(Resources.WebLink), Resources.WebLink),
                (nameof(Resources.WebListBox), Resources.WebListBox),
                (nameof(Resources.WebRadioButton), Resources.WebRadioButton),
                (nameof(Resources.WebTable), Resources.WebTable),
                (nameof(Resources.WebText), Resources.WebText),
                (nameof(Resources.WebTextBox), Resources.WebTextBox),
                (nameof(Resources.BrowserFactory), Resources.BrowserFactory),
                (nameof(Resources.BrowserManager), Resources.BrowserManager),
                (nameof(Resources.Configuration), Resources.Configuration),
                (nameof(Resources.Logger), Resources.Logger),
                (nameof(Resources.Randomizer), Resources.Randomizer),
                (nameof(Resources.Asserts), Resources.Asserts),
                (nameof(Resources.BaseTable), Resources.BaseTable),
                (nameof(Resources.CodeGeneration), Resources.CodeGeneration),
                (nameof(Resources.Locators), Resources.Locators),
            };

            // Each framework class gets a file named after its resource. For example,
            // Resources.WebButton becomes "$Company$.$Project$/Framework/WebButton.cs".
            templates.AddRange(frameworkClasses.Select(t => (ApiFolder + "/Framework/" + t.Name + ".cs", t.Template)));
            return templates;
        }

        /// <summary>
        /// Writes the templates, the folders of CodeFolders and TestFolders, the .cfg file and the
        /// code of every page, in the files that the previews describe.
        /// </summary>
        public void GenerateSolution()
        {
            // Each template's text goes through FillTemplate with the configuration before
            // WriteSolutionFile receives it; the path is passed on unchanged.
            foreach ((string path, string template) in Templates())
            {
                CodeGeneratorUtilities.WriteSolutionFile(_configuration, path, CodeGeneratorUtilities.FillTemplate(template, _configuration));
            }

            // Creates one folder per CodeFolders value under the framework project and one per
            // TestFolders value under the test project, so adding an enum value adds a folder. The
            // per-page files below go into the Pages, Models, UITests and Factories folders.
            foreach (CodeFolders folder in Enum.GetValues(typeof(CodeFolders)))
            {
                Directory.CreateDirectory(CodeGeneratorUtilities.GetSolutionPath(_configuration, ApiFolder + "/" + folder));
            }

            foreach (TestFolders folder in Enum.GetValues(typeof(TestFolders)))
            {
                Directory.CreateDirectory(CodeGeneratorUtilities.GetSolutionPath(_configuration, TestsFolder + "/" + folder));
            }

            // ConfigurationFile.Write receives both the configuration and the whole repository,
            // and its file sits beside the solution file.
            ConfigurationFile.Write(CodeGeneratorUtilities.GetSolutionPath(_configuration, "$Company$$Project$.cfg"), _configuration, _objectRepository);

            // Every page always gets a page class and a UI test; a model and a factory are added
            // only when Model is on. For a page named Login this gives Pages/Login.cs,
            // UITests/LoginTests.cs, Models/LoginModel.cs and Factories/LoginModelFactory.cs.
            foreach (ObjectRepositoryPage page in _objectRepository.Pages)
            {
                CodeGeneratorUtilities.WriteSolutionFile(_configuration, $"{ApiFolder}/{CodeFolders.Pages}/{page.Name}.cs", PageCode(page));
                CodeGeneratorUtilities.WriteSolutionFile(_configuration, $"{TestsFolder}/{TestFolders.UITests}/{page.Name}Tests.cs", TestCode(page));

                if (page.Model)
                {
                    CodeGeneratorUtilities.WriteSolutionFile(_configuration, $"{ApiFolder}/{CodeFolders.Models}/{page.Name}Model.cs", ModelCode(page));
                    CodeGeneratorUtilities.WriteSolutionFile(_configuration, $"{TestsFolder}/{TestFolders.Factories}/{page.Name}ModelFactory.cs", FactoryCode(page));
                }
            }
        }

        /// <summary>
        /// Each preview returns the same text that GenerateSolution writes for the named page.
        /// </summary>
        public string GeneratePagePreview(string pageName)
        {
            return PageCode(GetPage(pageName));
        }

        public string GenerateTestPreview(string pageName)
        {
            return TestCode(GetPage(pageName));
        }

        public string GenerateModelPreview(string pageName)
        {
            ObjectRepositoryPage page = GetPage(pageName);
            // A page without Model has no model or factory file, so these previews return null
            // instead of text.
            return page.Model ? ModelCode(page) : null;
        }

        public string GenerateFactoryPreview(string pageName)
        {
            ObjectRepositoryPage page = GetPage(pageName);
            return page.Model ? FactoryCode(page) : null;
        }

        private ObjectRepositoryPage GetPage(string pageName)
        {
            // List.Find returns the first page whose name matches exactly, including case, or null
            // when no page matches.
            return _objectRepository.Pages.Find(t => t.Name == pageName);
        }

        /// <summary>
        /// The page class: its Url, a Web* property per control, a property per member, the wait
        /// made of its synchronizers, a Click method per control with a Target and, with Model on,
        /// FillForm.
        /// </summary>
        private string PageCode(ObjectRepositoryPage page)
        {
            CodeWriter code = new CodeWriter();
            code.Line("using Microsoft.Playwright;");
            code.Line($"using {Root}.Framework;");

            if (page.Model)
            {
                // Only FillForm's parameter type needs the Models namespace, so this using is
                // added only with Model.
                code.Line($"using {Root}.Models;");
            }

            // Base falls back to BasePage, and the summary uses Title or else Name. With Company
            // North and Project Shop, the namespace is North.Shop.Pages.
            code.OpenClass($"{Root}.Pages", $"The page object of {page.Title ?? page.Name}.", $"public class {page.Name} : {page.Base ?? "BasePage"}");
            code.Line($"public {page.Name}(IPage page) : base(page)", 2);
            code.Line("{", 2);
            code.Line("}", 2);

            // Only a null Url skips the override; an empty string still gets one.
            if (page.Url != null)
            {
                code.Line();
                code.Line($"public override string Url => {CodeGeneratorUtilities.Literal(page.Url)};", 2);
            }

            foreach (ObjectRepositoryControl control in page.Controls)
            {
                // Each control becomes a property that builds a new Web* wrapper on every read,
                // found through Locators.Find with Page and with How and Using written as C#
                // string literals.
                string webType = WebType(control);
                code.Line();
                code.Line($"public {webType} {control.Name} => new {webType}(Locators.Find(Page, {CodeGeneratorUtilities.Literal(control.How)}, {CodeGeneratorUtilities.Literal(control.Using)}));", 2);
            }

            foreach (ObjectRepositoryMember member in page.Members)
            {
                code.Line();
                // A member property returns a new instance of its target page class on the same
                // Page, so member.Page must name a generated page class. MemberDialog only offers
                // names of the repository's pages.
                code.Line($"public {member.Page} {member.Name} => new {member.Page}(Page);", 2);
            }

            code.Line();
            // WaitAsync always waits for the load first and then for each synchronizer in list
            // order, so the order of the synchronizers on the page is the order of the waits.
            code.OpenMethod("Waits until the page is loaded and its synchronizers hold.", "public override async Task WaitAsync()");
            code.Line("await WaitForLoadAsync();", 3);

            foreach (ObjectRepositorySynchronizer synchronizer in page.Synchronizers)
            {
                code.Line(WaitCode(synchronizer), 3);
            }

            code.Line("}", 2);

            // Only controls with a non-empty Target get a Click method, which returns the Target
            // page after its WaitAsync. For example, a control Submit with Target Home gives
            // Task<Home> ClickSubmit().
            foreach (ObjectRepositoryControl control in page.Controls.Where(t => !string.IsNullOrEmpty(t.Target)))
            {
                code.Line();
                code.OpenMethod($"Clicks {control.Name} and waits for {control.Target}.", $"public async Task<{control.Target}> Click{control.Name}()");
                code.Line($"await {control.Name}.ClickAsync();", 3);
                code.Line($"{control.Target} targetPage = new {control.Target}(Page);", 3);
                code.Line("await targetPage.WaitAsync();", 3);
                code.Line("return targetPage;", 3);
                code.Line("}", 2);
            }

            if (page.Model)
            {
                code.Line();
                code.OpenMethod("Sets the input controls from the model.", $"public async Task FillForm({page.Name}Model model)");

                foreach (ObjectRepositoryControl control in InputControls(page))
                {
                    // TextBox uses FillAsync, and CheckBox and RadioButton, which ModelType maps
                    // to bool, use SetCheckedAsync. Every other input type falls through to
                    // SelectAsync, so this line must change whenever ModelType changes.
                    string action = control.Type == nameof(ControlTypes.TextBox) ? "FillAsync" : ModelType(control) == "bool" ? "SetCheckedAsync" : "SelectAsync";
                    code.Line($"await {control.Name}.{action}(model.{control.Name});", 3);
                }

                code.Line("}", 2);
            }

            return code.CloseClass();
        }

        private static string WaitCode(ObjectRepositorySynchronizer synchronizer)
        {
            // Enum.Parse is case-sensitive and throws for a How that is not a SynchronizerTypes
            // name, so a single such synchronizer makes the whole page's code fail.
            switch ((SynchronizerTypes)Enum.Parse(typeof(SynchronizerTypes), synchronizer.How))
            {
                case SynchronizerTypes.css:
                    return $"await WaitForCssAsync({CodeGeneratorUtilities.Literal(synchronizer.Using)});";
                case SynchronizerTypes.TitleContains:
                    return $"await WaitForTitleAsync({CodeGeneratorUtilities.Literal(synchronizer.Using)});";
                case SynchronizerTypes.UrlContains:
                    return $"await WaitForUrlAsync({CodeGeneratorUtilities.Literal(synchronizer.Using)});";
                // Every other kind inserts Using as code rather than as a literal. For example,
                // Using SubmitButton gives "await SubmitButton.WaitAsync();", so Using has to name
                // a property of the page.
                default:
                    return $"await {synchronizer.Using}.WaitAsync();";
            }
        }

        /// <summary>
        /// The model: a property per input control (text for boxes and lists, bool for check boxes
        /// and radio buttons).
        /// </summary>
        private string ModelCode(ObjectRepositoryPage page)
        {
            CodeWriter code = new CodeWriter();
            code.OpenClass($"{Root}.Models", $"The values of the input controls of {page.Name}, for its FillForm; a null text leaves its control as it is.", $"public class {page.Name}Model");
            // The list is built once so that its first control can be compared by reference in the
            // blank-line rule below.
            List<ObjectRepositoryControl> inputControls = InputControls(page).ToList();
            foreach (ObjectRepositoryControl control in inputControls)
            {
                // A blank line goes between properties but not before the first one.
                if (control != inputControls[0])
                {
                    code.Line();
                }

                code.Line($"public {ModelType(control)} {control.Name} {{ get; set; }}", 2);
            }

            return code.CloseClass();
        }

        /// <summary>
        /// The factory: random text and bool values; lists stay null, as only the page knows their
        /// options.
        /// </summary>
        private string FactoryCode(ObjectRepositoryPage page)
        {
            CodeWriter code = new CodeWriter();
            code.Line($"using {Root}.Framework;");
            code.Line($"using {Root}.Models;");
            code.OpenClass($"{Root}.Tests.Factories", $"Makes {page.Name}Model instances filled with random values.", $"public static class {page.Name}ModelFactory");
            code.Line($"public static {page.Name}Model Create()", 2);
            code.Line("{", 2);
            code.Line($"return new {page.Name}Model", 3);
            code.Line("{", 3);

            // Each initializer entry ends with a comma, which C# also allows after the last entry.
            // Combo and list boxes get no entry here.
            foreach (ObjectRepositoryControl control in InputControls(page))
            {
                if (control.Type == nameof(ControlTypes.TextBox))
                {
                    code.Line($"{control.Name} = Randomizer.Text(10),", 4);
                }
                else if (ModelType(control) == "bool")
                {
                    code.Line($"{control.Name} = Randomizer.Boolean(),", 4);
                }
            }

            code.Line("};", 3);
            code.Line("}", 2);
            return code.CloseClass();
        }

        /// <summary>
        /// The UI test: opens the page and waits for it; with Model on, also fills its form.
        /// </summary>
        private string TestCode(ObjectRepositoryPage page)
        {
            CodeWriter code = new CodeWriter();
            code.Line($"using {Root}.Pages;");

            if (page.Model)
            {
                code.Line($"using {Root}.Tests.Factories;");
            }

            code.Line("using Xunit;");
            code.OpenClass($"{Root}.Tests.UITests", $"Opens {page.Name} at its address and waits for it.", $"public class {page.Name}Tests : BaseTest");
            code.Line($"public {page.Name}Tests(BaseTestFixture fixture) : base(fixture)", 2);
            code.Line("{", 2);
            code.Line("}", 2);
            // Every test class gets an Open test, such as OpenLogin for Login. The FillForm test,
            // and the Factories using that it needs, are added only when Model is on.
            TestMethod(code, page, "Open" + page.Name, null);

            if (page.Model)
            {
                TestMethod(code, page, "FillForm", $"await page.FillForm({page.Name}ModelFactory.Create());");
            }

            return code.CloseClass();
        }

        /// <summary>
        /// Writes one xUnit [Fact] that creates the page on the test's Page, opens it and then runs
        /// lastLine. When lastLine is null, the test only opens the page.
        /// </summary>
        private static void TestMethod(CodeWriter code, ObjectRepositoryPage page, string name, string lastLine)
        {
            code.Line();
            code.Line("[Fact]", 2);
            code.Line($"public async Task {name}()", 2);
            code.Line("{", 2);
            code.Line($"{page.Name} page = new {page.Name}(Page);", 3);
            code.Line("await page.OpenAsync();", 3);

            if (lastLine != null)
            {
                code.Line(lastLine, 3);
            }

            code.Line("}", 2);
        }

        private static IEnumerable<ObjectRepositoryControl> InputControls(ObjectRepositoryPage page)
        {
            // Input controls are exactly the ones ModelType gives a type to, so the model's
            // properties and FillForm's lines cover the same controls in page order.
            return page.Controls.Where(t => ModelType(t) != null);
        }

        /// <summary>
        /// The model property type of an input control, or null for any other control.
        /// </summary>
        private static string ModelType(ObjectRepositoryControl control)
        {
            // Type is compared with the ControlTypes names as a case-sensitive string. "TextBox"
            // gives string, but "textbox" gives null, so that control is not an input.
            switch (control.Type)
            {
                case nameof(ControlTypes.CheckBox):
                case nameof(ControlTypes.RadioButton):
                    return "bool";
                case nameof(ControlTypes.TextBox):
                case nameof(ControlTypes.ComboBox):
                case nameof(ControlTypes.ListBox):
                    return "string";
                default:
                    return null;
            }
        }

        /// <summary>
        /// Generic and Null controls are plain WebControls; the others have their own Web* class.
        /// </summary>
        private static string WebType(ObjectRepositoryControl control)
        {
            // For example, Type Button gives WebButton. The type name is used as it stands, so
            // every other Type value needs a matching Web* class among the framework templates.
            return control.Type == nameof(ControlTypes.Generic) || control.Type == nameof(ControlTypes.Null) ? "WebControl" : "Web" + control.Type;
        }

        /// <summary>
        /// Builds one file of the form: usings, a namespace and one class with a summary.
        /// </summary>
        private class CodeWriter
        {
            /// <summary>
            /// One writer builds one file. OpenClass must come before the member lines and
            /// CloseClass last, because CloseClass closes only the class and the namespace.
            /// </summary>
            private readonly StringBuilder _text = new StringBuilder();

            internal void Line(string line = "", int indent = 0)
            {
                // Indent counts levels of four spaces, and an empty line gets no spaces at all.
                // Line("x", 2) writes eight spaces followed by x, and Line() writes a bare line
                // break.
                _text.AppendLine(line.Length > 0 ? new string(' ', indent * 4) + line : "");
            }

            internal void OpenClass(string nameSpace, string summary, string declaration)
            {
                // The blank line separates the usings from the namespace. With no usings, as in
                // ModelCode, the file starts at the namespace line.
                if (_text.Length > 0)
                {
                    Line();
                }

                Line("namespace " + nameSpace);
                Line("{");
                Summary(summary, 1);
                Line(declaration, 1);
                Line("{", 1);
            }

            /// <summary>
            /// The caller must close the body with Line("}", 2), because neither this method nor
            /// CloseClass writes that brace.
            /// </summary>
            internal void OpenMethod(string summary, string declaration)
            {
                Summary(summary, 2);
                Line(declaration, 2);
                Line("{", 2);
            }

            internal string CloseClass()
            {
                Line("}", 1);
                Line("}");
                return _text.ToString();
            }

            private void Summary(string summary, int indent)
            {
                Line("/// <summary>", indent);
                Line("/// " + summary, indent);
                Line("/// </summary>", indent);
            }
        }
    }
}
