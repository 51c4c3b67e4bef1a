/*
 * Opens each dialog over a small repository built in code, sets its fields through the named child
 * controls, clicks OK and then checks the recorded warnings, the dialog result and the edited
 * object. The constructor replaces the program's message box with a recorder, so every warning
 * lands in _messages in the order shown and no box blocks a test.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Talritix.Configurations;
using Talritix.ObjectRepositories;
using Talritix.WinApp.Utilities;
using Xunit;

/// <summary>
/// Drives the dialogs that the page dialog opens through their own buttons: OK writes into the
/// object given and closes with OK; a failed check shows its warning (recorded here instead of a
/// message box) and changes nothing.
/// </summary>
public class DialogTests
{
    private readonly List<string> _messages = new List<string>();

    public DialogTests()
    {
        // xUnit builds a new instance for each test, so the list starts empty every time;
        // answering Yes lets any confirmation go ahead.
        MessageUtilities.MessageBoxShow = (owner, text, caption, buttons, icon) => { _messages.Add(text); return DialogResult.Yes; };
    }

    private static T Find<T>(Form dialog, string name) where T : Control
    {
        // The search goes through nested containers, and Single throws when a name is missing or
        // used twice, so a renamed control fails the test here.
        return (T)dialog.Controls.Find(name, true).Single();
    }

    private static void ClickOK(Form dialog)
    {
        // PerformClick clicks only a button that can be selected, which needs a visible form, so
        // each test that clicks shows its dialog first.
        Find<Button>(dialog, "buttonOK").PerformClick();
    }

    /// <summary>
    /// Pages Home (with a control Caption), Login and Search.
    /// </summary>
    private static ObjectRepository Repository()
    {
        // Home is Pages[0], and the dialogs list the pages in this order.
        var repository = new ObjectRepository();
        var home = new ObjectRepositoryPage { Name = "Home" };
        home.Controls.Add(new ObjectRepositoryControl { Name = "Caption" });
        repository.AddPage(home);
        repository.AddPage(new ObjectRepositoryPage { Name = "Login" });
        repository.AddPage(new ObjectRepositoryPage { Name = "Search" });
        return repository;
    }

    [Fact]
    public void SynchronizerDialogOffersControlNamesAndNeedsHowThenUsing()
    {
        var synchronizer = new ObjectRepositorySynchronizer { How = "Unknown" };
        // With true as the last argument the dialog is TopMost, and the Using list holds the
        // page's control names, here only Caption.
        var dialog = new SynchronizerDialog(Repository().Pages[0], synchronizer, true);
        dialog.Show();
        Assert.True(dialog.TopMost);
        var comboBoxUsing = Find<ComboBox>(dialog, "comboBoxUsing");
        Assert.Equal(new object[] { "Caption" }, comboBoxUsing.Items.Cast<object>());

        // Each click shows one warning, for the first field that fails: first How, since Unknown
        // is no synchronizer type, then Using, which is still empty; meanwhile the synchronizer
        // keeps Unknown.
        ClickOK(dialog);
        Find<ComboBox>(dialog, "comboBoxHow").SelectedItem = "XObjectExists";
        ClickOK(dialog);
        Assert.Equal(new[] { "The property 'How' must be defined...", "The property 'Using' must be defined..." }, _messages);
        Assert.Equal("Unknown", synchronizer.How);

        // The spaces around Caption are trimmed before the value is stored.
        comboBoxUsing.Text = " Caption ";
        ClickOK(dialog);
        Assert.Equal(DialogResult.OK, dialog.DialogResult);
        Assert.Equal("XObjectExists", synchronizer.How);
        Assert.Equal("Caption", synchronizer.Using);
    }

    [Fact]
    public void MemberDialogOffersOtherPagesAndNeedsAClassName()
    {
        var repository = Repository();
        var member = new ObjectRepositoryMember { Name = "Login Link", Page = "Login" };
        // With false the dialog is not TopMost, and the page list leaves out Home, the page being
        // edited.
        var dialog = new MemberDialog(repository, repository.Pages[0], member, false);
        dialog.Show();
        Assert.False(dialog.TopMost);
        Assert.Equal(new object[] { "Login", "Search" }, Find<ComboBox>(dialog, "comboBoxPage").Items.Cast<object>());

        // Login Link contains a space, so it is refused and the member keeps it.
        ClickOK(dialog);
        Assert.Equal(new[] { "The property 'Name' contains illegal characters..." }, _messages);
        Assert.Equal("Login Link", member.Name);

        Find<TextBox>(dialog, "textBoxName").Text = "SearchLink";
        Find<ComboBox>(dialog, "comboBoxPage").SelectedItem = "Search";
        ClickOK(dialog);
        Assert.Equal(DialogResult.OK, dialog.DialogResult);
        Assert.Equal("SearchLink", member.Name);
        Assert.Equal("Search", member.Page);
    }

    [Fact]
    public void ControlDialogRefusesAnEmptyNameAndStoresABlankTargetAsNull()
    {
        var control = new ObjectRepositoryControl { Name = string.Empty, Type = "Generic", How = "Id", Using = string.Empty, Target = "Login" };
        var dialog = new ControlDialog(new Configuration(), Repository(), control, false);
        dialog.Show();
        var comboBoxTarget = Find<ComboBox>(dialog, "comboBoxTarget");
        // The target list starts with an empty entry and, unlike the member dialog's list,
        // includes every page.
        Assert.Equal(new object[] { "", "Home", "Login", "Search" }, comboBoxTarget.Items.Cast<object>());
        Assert.Equal("Login", comboBoxTarget.Text);

        // The first click stops at the empty Name; after a name is set, the second click stops at
        // the empty Using, and the control is left unchanged.
        ClickOK(dialog);
        Find<TextBox>(dialog, "textBoxName").Text = "LoginButton";
        ClickOK(dialog);
        Assert.Equal(new[] { "The property 'Name' must be defined...", "The property 'Using' must be defined..." }, _messages);
        Assert.Equal(string.Empty, control.Name);

        Find<ComboBox>(dialog, "comboBoxType").SelectedItem = "Button";
        Find<ComboBox>(dialog, "comboBoxHow").SelectedItem = "CssSelector";
        Find<TextBox>(dialog, "textBoxUsing").Text = "#login ";
        // Index 0 is the empty entry, which is stored as a null Target; the trailing space of
        // #login is trimmed.
        comboBoxTarget.SelectedIndex = 0;
        ClickOK(dialog);
        Assert.Equal(DialogResult.OK, dialog.DialogResult);
        Assert.Equal(new[] { "LoginButton", "Button", "CssSelector", "#login", null }, new[] { control.Name, control.Type, control.How, control.Using, control.Target });
    }

    [Fact]
    public void PageSelectorDialogNeedsAChoiceAndGivesItsName()
    {
        var dialog = new PageSelectorDialog(Repository(), true);
        dialog.Show();

        // With no page chosen, the warning is shown and PageName stays null.
        ClickOK(dialog);
        Assert.Equal(new[] { "The property 'Page' must be defined..." }, _messages);
        Assert.Null(dialog.PageName);

        Find<ComboBox>(dialog, "comboBoxPage").SelectedItem = "Search";
        ClickOK(dialog);
        Assert.Equal(DialogResult.OK, dialog.DialogResult);
        Assert.Equal("Search", dialog.PageName);
    }

    /// <summary>
    /// Options start from the configuration, merging is on for a page that is not new, and OK
    /// hands the edited options back.
    /// </summary>
    [Fact]
    public void EnrollerOptionsDialogStartsFromTheConfigurationAndHandsBackTheOptions()
    {
        var configuration = new Configuration();
        configuration.Enroller.ExcludeControlsLocator = "//nav";
        configuration.Enroller.AppendNameSynchronizer = true;
        var page = new ObjectRepositoryPage();
        // This dialog for a new page is never shown; it is only used to read its merge default,
        // and the using block disposes it.
        using (var newPageDialog = new EnrollerOptionsDialog(configuration, page, true))
        {
            Assert.False(Find<CheckBox>(newPageDialog, "checkBoxMergeControls").Checked);
        }

        var dialog = new EnrollerOptionsDialog(configuration, page, false);
        dialog.Show();
        Find<TextBox>(dialog, "textBoxControlNameLocator").Text = "//title|//h1";
        Find<CheckBox>(dialog, "checkBoxPrependControlsLocator").Checked = true;
        ClickOK(dialog);
        Assert.Equal(DialogResult.OK, dialog.DialogResult);
        // The include locator, which this test never sets, comes back as //body, and
        // AppendSelector reflects AppendNameSynchronizer.
        Assert.Equal(new[] { "//title|//h1", "//body", "//nav" }, new[] { dialog.ControlNameLocator, dialog.IncludeControlsLocator, dialog.ExcludeControlsLocator });
        Assert.Equal(new[] { true, true, true }, new[] { dialog.PrependControlsLocator, dialog.MergeControls, dialog.AppendSelector });
    }

    [Fact]
    public void CodePreviewDialogShowsEachReportReadOnlyInAFixedWidthFont()
    {
        var dialog = new CodePreviewDialog(true);
        // Each report becomes a tab titled with its first argument, in the order added; the
        // newlines in the first text give it three lines.
        dialog.AddReport("HomePage", "CSharp", "class HomePage\n{\n}");
        dialog.AddReport("HomePageTests", "CSharp", "class HomePageTests {}");
        dialog.Show();

        var tabPages = Find<TabControl>(dialog, "tabControlReports").TabPages.Cast<TabPage>().ToList();
        Assert.Equal(new[] { "HomePage", "HomePageTests" }, tabPages.Select(t => t.Text));
        // The code box is the first control of its tab page.
        var textBoxCode = (TextBox)tabPages[0].Controls[0];
        Assert.True(textBoxCode.ReadOnly);
        Assert.Equal(FontFamily.GenericMonospace.Name, textBoxCode.Font.FontFamily.Name);
        Assert.Equal(new[] { "class HomePage", "{", "}" }, textBoxCode.Lines);
        dialog.Close();
    }
}
