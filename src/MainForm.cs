/*
 * Holds the state the other dialogs share: the open Configuration and ObjectRepository, which are
 * both null until OpenConfiguration runs, and the one WebController, which is created with the
 * form and passed to every page dialog. Opening a .cfg file, either directly or after the solution
 * dialog, replaces both and refreshes the list and the buttons. Add and Edit run
 * RepositoryPageDialog against the repository, then rebuild the list and reselect the page by
 * name. Generate hands the configuration and repository to a code generator, and closing the form
 * quits the browser if it is running.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Talritix.CodeGenerators;
using Talritix.Configurations;
using Talritix.ObjectRepositories;
using Talritix.WebControllers;
using Talritix.WinApp.Utilities;

/// <summary>
/// The main window: it holds the open configuration, its object repository and the one browser
/// controller, lists the repository's pages and starts the dialogs that create, record and
/// generate them.
/// </summary>
internal class MainForm : DialogBase
{
    /// <summary>
    /// Null until a configuration is opened; UpdateButtons uses it to decide which buttons are
    /// enabled.
    /// </summary>
    private Configuration _configuration;
    private ObjectRepository _objectRepository;
    /// <summary>
    /// The same instance is started and quit again and again; IsInitialized tells whether a browser
    /// is currently running.
    /// </summary>
    private WebController _webController = new WebController();

    private Panel panelContent;
    private GroupBox groupBoxPages;
    private ListView listViewPages;
    private Panel panelFooter;
    private Button buttonSolution;
    private Button buttonOpen;
    private Button buttonBrowser;
    private Button buttonAdd;
    private Button buttonEdit;
    private Button buttonGenerate;

    public MainForm()
    {
        InitializeComponent();
        // No configuration exists yet, so only Solution and Open are enabled.
        UpdateButtons();
    }

    /// <summary>
    /// Reads a .cfg file and shows its pages; the buttons that work on a configuration are enabled
    /// from then on.
    /// </summary>
    internal void OpenConfiguration(string configFilePath)
    {
        // If Read throws, the exception leaves this method before any field changes, so the
        // configuration that was open before stays in place.
        ConfigurationFile configurationFile = ConfigurationFile.Read(configFilePath);

        _configuration = configurationFile.Configuration;
        _objectRepository = configurationFile.ObjectRepository;

        Text = "Talritix - " + configFilePath;

        UpdateListView();
        UpdateButtons();
    }

    private void UpdateButtons()
    {
        buttonBrowser.Enabled = _configuration != null;
        buttonAdd.Enabled = _configuration != null;
        buttonEdit.Enabled = _configuration != null;
        buttonGenerate.Enabled = _configuration != null;
    }

    private void UpdateListView()
    {
        listViewPages.Items.Clear();

        // The Id column shows a 1-based position that is not stored anywhere and is renumbered on
        // every rebuild.
        int index = 1;

        foreach (ObjectRepositoryPage objectRepositoryPage in _objectRepository.Pages)
        {
            ListViewItem listViewItem = new ListViewItem(index.ToString());
            listViewItem.SubItems.Add(objectRepositoryPage.Name);
            listViewItem.SubItems.Add(objectRepositoryPage.Title);
            listViewItem.SubItems.Add(objectRepositoryPage.Url);
            listViewItem.SubItems.Add(objectRepositoryPage.Base);
            // The Tag holds the repository's own page object; OnEditClick reads it back, so edits
            // act on that same instance.
            listViewItem.Tag = objectRepositoryPage;
            listViewPages.Items.Add(listViewItem);

            index++;
        }
    }

    private void OnSolutionClick(object sender, EventArgs e)
    {
        using RepositorySolutionGeneratorDialog repositorySolutionGeneratorDialog = new RepositorySolutionGeneratorDialog();

        // ConfigFilePath is read only after OK; after Cancel the current configuration is kept.
        if (repositorySolutionGeneratorDialog.ShowDialog(this) == DialogResult.OK)
        {
            OpenConfiguration(repositorySolutionGeneratorDialog.ConfigFilePath);
        }
    }

    private void OnOpenClick(object sender, EventArgs e)
    {
        using OpenFileDialog openFileDialog = new OpenFileDialog();
        openFileDialog.Filter = "Talritix configuration (*.cfg)|*.cfg";

        if (openFileDialog.ShowDialog(this) == DialogResult.OK)
        {
            OpenConfiguration(openFileDialog.FileName);
        }
    }

    /// <summary>
    /// Opens the browser of the configuration at its application URL, or quits it when it runs.
    /// </summary>
    private void OnBrowserClick(object sender, EventArgs e)
    {
        if (_webController.IsInitialized())
        {
            _webController.Quit();
            return;
        }

        try
        {
            Cursor.Current = Cursors.WaitCursor;
            // The finally block restores the cursor whether Initialize succeeds or throws.
            _webController.Initialize(_configuration);
        }
        catch (Exception exception)
        {
            WarningMessage("The browser could not be started...\n" + exception.Message);
        }
        finally
        {
            Cursor.Current = Cursors.Default;
        }
    }

    /// <summary>
    /// The page dialog leaves the same-name check out when adding, so it is made here; a page that
    /// the dialog's preview already put in the repository is not added twice.
    /// </summary>
    private void OnAddClick(object sender, EventArgs e)
    {
        // A new, empty page object, which the dialog fills in.
        ObjectRepositoryPage objectRepositoryPage = new ObjectRepositoryPage();

        using RepositoryPageDialog repositoryPageDialog = new RepositoryPageDialog(_configuration, _objectRepository, objectRepositoryPage, true, _webController);

        if (repositoryPageDialog.ShowDialog(this) != DialogResult.OK)
            return;

        if (!_objectRepository.Pages.Contains(objectRepositoryPage))
        {
            // For example, if a page named "Login" already exists and the user confirms, the old
            // page is deleted and the new one added; if the user declines, the method returns
            // before the list is refreshed and the new page is discarded.
            if (_objectRepository.IsPageAdded(objectRepositoryPage.Name))
            {
                if (this.ShowConfirmationMessage("The repository object already exist...\nDo you want to overwrite existing object?") != DialogResult.Yes)
                    return;

                _objectRepository.DeletePage(objectRepositoryPage.Name);
            }

            _objectRepository.AddPage(objectRepositoryPage);
        }

        UpdateListView();
        // Sub-item 1 is the Name column.
        SelectItem(listViewPages, 1, objectRepositoryPage.Name);
    }

    /// <summary>
    /// On OK the dialog deletes the page stored under the typed name, which is the edited page
    /// itself when its name is kept, so the edited page is put back.
    /// </summary>
    private void OnEditClick(object sender, EventArgs e)
    {
        // A double-click on the list also lands here, and it does nothing when no row is selected.
        if (listViewPages.SelectedItems.Count == 0)
            return;

        ObjectRepositoryPage objectRepositoryPage = (ObjectRepositoryPage)listViewPages.SelectedItems[0].Tag;

        using RepositoryPageDialog repositoryPageDialog = new RepositoryPageDialog(_configuration, _objectRepository, objectRepositoryPage, false, _webController);

        if (repositoryPageDialog.ShowDialog(this) == DialogResult.OK && !_objectRepository.Pages.Contains(objectRepositoryPage))
        {
            _objectRepository.AddPage(objectRepositoryPage);
        }

        // The list is rebuilt whatever the dialog returned.
        UpdateListView();
        SelectItem(listViewPages, 1, objectRepositoryPage.Name);
    }

    private void OnGenerateClick(object sender, EventArgs e)
    {
        Cursor.Current = Cursors.WaitCursor;

        CodeGeneratorLoaders.GetCodeGenerator(_configuration, _objectRepository).GenerateSolution();

        Cursor.Current = Cursors.Default;

        InfoMessage("The solution source code has been generated...\n" + _configuration.SolutionPath);
    }

    private void OnFormClosing(object sender, FormClosingEventArgs e)
    {
        // The browser is quit so that it does not outlive the window.
        if (_webController.IsInitialized())
        {
            _webController.Quit();
        }
    }

    private Button CreateButton(string name, string text, EventHandler onClick)
    {
        Button button = new Button();
        button.Name = name;
        button.Dock = DockStyle.Left;
        button.Size = new Size(110, 29);
        button.Text = text;
        button.UseVisualStyleBackColor = true;
        button.Click += onClick;
        return button;
    }

    /// <summary>
    /// AutoScaleMode here binds to the property that DialogBase hides, so Font is only stored and
    /// nothing is scaled.
    /// </summary>
    private void InitializeComponent()
    {
        panelContent = new Panel();
        groupBoxPages = new GroupBox();
        listViewPages = new ListView();
        panelFooter = new Panel();
        buttonSolution = CreateButton("buttonSolution", "Solution...", OnSolutionClick);
        buttonOpen = CreateButton("buttonOpen", "Open...", OnOpenClick);
        buttonBrowser = CreateButton("buttonBrowser", "Browser", OnBrowserClick);
        buttonAdd = CreateButton("buttonAdd", "Add...", OnAddClick);
        buttonEdit = CreateButton("buttonEdit", "Edit...", OnEditClick);
        buttonGenerate = CreateButton("buttonGenerate", "Generate", OnGenerateClick);
        panelContent.SuspendLayout();
        groupBoxPages.SuspendLayout();
        panelFooter.SuspendLayout();
        SuspendLayout();
        // 
        // listViewPages
        // 
        listViewPages.Dock = DockStyle.Fill;
        listViewPages.FullRowSelect = true;
        listViewPages.HideSelection = false;
        listViewPages.MultiSelect = false;
        listViewPages.Name = "listViewPages";
        listViewPages.View = View.Details;
        listViewPages.Columns.Add("Id", 40);
        listViewPages.Columns.Add("Name", 200);
        listViewPages.Columns.Add("Title", 200);
        listViewPages.Columns.Add("URL", 150);
        listViewPages.Columns.Add("Base", 130);
        listViewPages.DoubleClick += OnEditClick;
        // 
        // groupBoxPages
        // 
        groupBoxPages.Controls.Add(listViewPages);
        groupBoxPages.Dock = DockStyle.Fill;
        groupBoxPages.Name = "groupBoxPages";
        groupBoxPages.Padding = new Padding(12);
        groupBoxPages.Text = "Pages";
        // 
        // panelContent
        // 
        panelContent.Controls.Add(groupBoxPages);
        panelContent.Dock = DockStyle.Fill;
        panelContent.Name = "panelContent";
        panelContent.Padding = new Padding(12);
        // 
        // panelFooter: the buttons dock left in reverse order of adding
        // 
        panelFooter.Controls.Add(buttonGenerate);
        panelFooter.Controls.Add(buttonEdit);
        panelFooter.Controls.Add(buttonAdd);
        panelFooter.Controls.Add(buttonBrowser);
        panelFooter.Controls.Add(buttonOpen);
        panelFooter.Controls.Add(buttonSolution);
        panelFooter.Dock = DockStyle.Bottom;
        panelFooter.Name = "panelFooter";
        panelFooter.Padding = new Padding(12, 0, 12, 12);
        panelFooter.Size = new Size(782, 41);
        // 
        // MainForm
        // 
        AutoScaleDimensions = new SizeF(8F, 20F);
        AutoScaleMode = AutoScaleMode.Font;
        ClientSize = new Size(782, 453);
        Controls.Add(panelContent);
        Controls.Add(panelFooter);
        Name = "MainForm";
        StartPosition = FormStartPosition.CenterScreen;
        Text = "Talritix";
        FormClosing += OnFormClosing;
        panelFooter.ResumeLayout(false);
        groupBoxPages.ResumeLayout(false);
        panelContent.ResumeLayout(false);
        ResumeLayout(false);
    }
}
