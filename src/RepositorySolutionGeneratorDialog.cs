/*
 * Collects a company, project, application URL, output folder, coding language and flavour, checks
 * them, and passes them to a code generator that writes a test solution to disk. On load, the
 * last-used folder, language and flavour are restored from a settings store. On closing, the
 * current values are written back, whether or not anything was generated. Changing the language
 * refills the flavour list through the selection-change handler, so the language has to be
 * restored before the flavour. A successful run asks before replacing an existing target folder,
 * then generates the solution, records its .cfg path and closes with OK.
 */
using System;
using System.Drawing;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;

using Talritix.Configurations;
using Talritix.ObjectRepositories;
using Talritix.WebControllers;
using Talritix.CodeGenerators;

internal class RepositorySolutionGeneratorDialog : DialogBase
{
    /// <summary>
    /// Path of the generated configuration file. It is set only after GenerateSolution returns, so
    /// callers should read it only when the dialog result is OK.
    /// </summary>
    public string ConfigFilePath;

    private System.ComponentModel.IContainer components = null;
    private Button buttonOK;
    private Button buttonCancel;
    private Panel panelFooter;
    private GroupBox groupBoxProperties;
    private Panel panelContent;
    private Label labelApplicationUrl;
    private TextBox textBoxApplicationUrl;
    private Label labelProject;
    private TextBox textBoxProject;
    private Label labelCompany;
    private TextBox textBoxCompany;
    private Label labelSolutionPath;
    private TextBox textBoxSolutionPath;
    private ComboBox comboBoxCodingLanguage;
    private Label labelCodingLanguage;
    private Button buttonBrowseSolutionPath;
    private Label labelFlavour;
    private ComboBox comboBoxCodingFlavour;
    private TableLayoutPanel tableLayoutPanel;

    public RepositorySolutionGeneratorDialog()
    {
        InitializeComponent();
    }

    private void OnLoad(System.Object sender, EventArgs e)
    {
        SettingsStore settingsManager = new SettingsStore();

        string solutionPath = settingsManager.Get("SolutionPath", @"C:\");

        string codingLanguage = settingsManager.Get("CodingLanguage", "CSharp");

        string codingFlavour = settingsManager.Get("CodingFlavour", "Selenium");


        textBoxSolutionPath.Text = solutionPath;

        // Setting SelectedIndex to 0 below needs at least one language in this list. That
        // assignment fires the selection-change handler, which fills the flavour combo.
        List<string> codeGeneratorCodingLanguages = CodeGeneratorLoaders.GetCodeGeneratorsCodingLanguages();
        comboBoxCodingLanguage.Items.Clear();
        foreach (string codeGeneratorCodingLanguage in codeGeneratorCodingLanguages)
        {
            comboBoxCodingLanguage.Items.Add(codeGeneratorCodingLanguage);
        }
        comboBoxCodingLanguage.SelectedIndex = 0;

        if (comboBoxCodingLanguage.SelectedText != codingLanguage)
        {
            // If the saved language is not offered, FindStringExact returns -1 and the first
            // language stays selected.
            int findIndex = comboBoxCodingLanguage.FindStringExact(codingLanguage);
            if (findIndex >= 0)
            {
                comboBoxCodingLanguage.SelectedIndex = findIndex;
            }
        }

        // This check runs after the language is settled, because each language change clears the
        // flavour list and selects its first entry.
        if (comboBoxCodingFlavour.SelectedText != codingFlavour)
        {
            int findIndex = comboBoxCodingFlavour.FindStringExact(codingFlavour);
            if (findIndex >= 0)
            {
                comboBoxCodingFlavour.SelectedIndex = findIndex;
            }
        }

        // Moves focus off the first text box when the dialog opens.
        panelContent.Select();
    }

    private void OnFormClosing(System.Object sender, FormClosingEventArgs e)
    {
        SettingsStore settingsManager = new SettingsStore();

        // This runs on every close, including Cancel, so unvalidated or empty entries are stored
        // as well.
        settingsManager.Set("SolutionPath", textBoxSolutionPath.Text);
        settingsManager.Set("CodingLanguage", comboBoxCodingLanguage.Text);
        settingsManager.Set("CodingFlavour", comboBoxCodingFlavour.Text);
    }

    private bool InputValidation()
    {
        string inputMessage = null;

        // The checks run top to bottom and stop at the first failure, so the user sees only one
        // warning at a time. Company and Project must pass IsValidClassName because they become
        // part of generated names.
        if (string.IsNullOrWhiteSpace(textBoxCompany.Text.Trim()))
        {
            inputMessage = "The property 'Company' must be defined...";
        }
        else if (!Talritix.CodeGenerators.CodeGeneratorUtilities.IsValidClassName(textBoxCompany.Text.Trim()))
        {
            inputMessage = "The property 'Company' contains illegal characters...";
        }

        else if (string.IsNullOrWhiteSpace(textBoxProject.Text.Trim()))
        {
            inputMessage = "The property 'Project' must be defined...";
        }
        else if (!Talritix.CodeGenerators.CodeGeneratorUtilities.IsValidClassName(textBoxProject.Text.Trim()))
        {
            inputMessage = "The property 'Project' contains illegal characters...";
        }

        else if (string.IsNullOrWhiteSpace(textBoxApplicationUrl.Text.Trim()))
        {
            inputMessage = "The property 'Application URL' must be defined...";
        }
        else if (!Talritix.CodeGenerators.CodeGeneratorUtilities.IsValidURI(textBoxApplicationUrl.Text.Trim()))
        {
            inputMessage = "The property 'Application URL' contains illegal characters...";
        }

        else if (string.IsNullOrWhiteSpace(textBoxSolutionPath.Text.Trim()))
        {
            inputMessage = "The property 'SolutionPath' must be defined...";
        }

        else if (string.IsNullOrWhiteSpace(comboBoxCodingLanguage.Text.Trim()))
        {
            inputMessage = "The property 'Coding Language' must be defined...";
        }

        else if (string.IsNullOrWhiteSpace(comboBoxCodingFlavour.Text.Trim()))
        {
            inputMessage = "The property 'Coding Flavour' must be defined...";
        }

        if (inputMessage is not null)
        {
            WarningMessage(inputMessage);

            return false;
        }

        return true;

    }

    private void OnGenerateSolutionClick(System.Object sender, EventArgs e)
    {
        // Resetting to None keeps the modal dialog open when validation fails or the user declines
        // to overwrite. Only the OK assignment at the end closes it.
        DialogResult = DialogResult.None;

        if (!InputValidation())
        {
            return;
        }

        Configuration configuration = new Configuration();


        configuration.Company = CodeGeneratorUtilities.PascalCase(textBoxCompany.Text);

        configuration.Project = CodeGeneratorUtilities.PascalCase(textBoxProject.Text);

        configuration.ApplicationUrl = textBoxApplicationUrl.Text.Trim();


        // The target folder is a lower-case subfolder of the chosen path. For example, if
        // PascalCase gives "Acme" and "Shop" and the path is C:\src, the result is
        // C:\src\acme-shop-tests.
        configuration.SolutionPath = Path.Combine(textBoxSolutionPath.Text.Trim(), configuration.Company.ToLower() + "-" + configuration.Project.ToLower() + "-tests");


        configuration.CodeGenerator.CodingLanguage = comboBoxCodingLanguage.Text.Trim();

        configuration.CodeGenerator.CodingFlavour = comboBoxCodingFlavour.Text.Trim();


        // The default browser's ProgId is matched by substring, testing Chrome, then Edge, then
        // Firefox. If nothing matches or no ProgId is found, BrowserType keeps the Configuration
        // default.
        var osBrowser = GetBrowser();
        if (osBrowser != null)
        {
            if (osBrowser.Contains(BrowserTypes.Chrome.ToString()))
            {
                configuration.Enroller.BrowserType = BrowserTypes.Chrome.ToString();
            }
            else if (osBrowser.Contains(BrowserTypes.Edge.ToString()))
            {
                configuration.Enroller.BrowserType = BrowserTypes.Edge.ToString();
            }
            else if (osBrowser.Contains(BrowserTypes.Firefox.ToString()))
            {
                configuration.Enroller.BrowserType = BrowserTypes.Firefox.ToString();
            }
        }

        if (Directory.Exists(configuration.SolutionPath))
        {
            if (QuestionMessage("The specified solution directory already exist!\nDo you want to overwrite existing solution files?") == DialogResult.No)
            {
                return;
            }

            // The existing folder and everything in it are removed recursively before generation,
            // so nothing from the previous solution remains.
            Directory.Delete(configuration.SolutionPath, true);
        }

        Cursor.Current = Cursors.WaitCursor;

        ICodeGenerator codeGenerator = CodeGeneratorLoaders.GetCodeGenerator(configuration, new ObjectRepository());
        codeGenerator.GenerateSolution();

        // With the example above, this gives C:\src\acme-shop-tests\AcmeShop.cfg.
        ConfigFilePath = $@"{configuration.SolutionPath}\{configuration.Company}{configuration.Project}.cfg";

        Cursor.Current = Cursors.Default;

        InfoMessage("The solution source code has been generated...\n" + configuration.SolutionPath);

        DialogResult = DialogResult.OK;
    }

    private void OnCancelClick(System.Object sender, EventArgs e)
    {
        // buttonCancel also has DialogResult.Cancel, so the dialog closes with Cancel and
        // OnFormClosing still saves the settings.
        Close();
    }

    private void OnBrowseSolutionPathClick(System.Object sender, EventArgs e)
    {
        using FolderBrowserDialog folderBrowser = new FolderBrowserDialog();
        // The folder picker starts in the folder currently in the text box.
        folderBrowser.InitialDirectory = textBoxSolutionPath.Text;

        if (folderBrowser.ShowDialog() is DialogResult.OK)
        {
            textBoxSolutionPath.Text = folderBrowser.SelectedPath.Trim();
        }
    }

    private string GetBrowser()
    {
        try
        {
            // Reads the current user's ProgId for http links. If the key is missing, OpenSubKey
            // returns null and the dereference throws. That exception, like any other, is
            // swallowed and the method returns null.
            string key = @"Software\Microsoft\Windows\Shell\Associations\UrlAssociations\http\UserChoice";

            using RegistryKey userChoiceKey = Registry.CurrentUser.OpenSubKey(key);
            string browser = (string)userChoiceKey.GetValue("ProgId");
            if (!string.IsNullOrWhiteSpace(browser))
            {
                return browser;
            }
        }
        catch { }
        return null;
    }

    private void OnComboBoxCodingLanguageSelectedIndexChanged(System.Object sender, EventArgs e)
    {
        // Rebuilds the flavour list for the selected language and selects its first entry. The
        // list must not be empty, or setting SelectedIndex to 0 throws.
        List<string> codeGeneratorCodingFlavours = CodeGeneratorLoaders.GetCodeGeneratorsCodingFlavours(comboBoxCodingLanguage.Text);
        comboBoxCodingFlavour.Items.Clear();
        foreach (string codeGeneratorCodingFlavour in codeGeneratorCodingFlavours)
        {
            comboBoxCodingFlavour.Items.Add(codeGeneratorCodingFlavour);
        }
        comboBoxCodingFlavour.SelectedIndex = 0;
    }

    /// <summary>
    /// Disposes the designer component container along with the form.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the layout. A six-row, three-column table holds the fields: a 150-pixel label column,
    /// a stretching input column and a 44-pixel column for the browse button. Every input spans the
    /// last two columns except the solution path, which leaves room for the button. The Load,
    /// FormClosing, click and selection-change handlers are wired here.
    /// </summary>
    private void InitializeComponent()
    {
        buttonOK = new Button();
        buttonCancel = new Button();
        panelFooter = new Panel();
        groupBoxProperties = new GroupBox();
        tableLayoutPanel = new TableLayoutPanel();
        labelCompany = new Label();
        comboBoxCodingFlavour = new ComboBox();
        labelProject = new Label();
        comboBoxCodingLanguage = new ComboBox();
        textBoxCompany = new TextBox();
        labelFlavour = new Label();
        textBoxProject = new TextBox();
        labelApplicationUrl = new Label();
        buttonBrowseSolutionPath = new Button();
        labelCodingLanguage = new Label();
        textBoxApplicationUrl = new TextBox();
        labelSolutionPath = new Label();
        textBoxSolutionPath = new TextBox();
        panelContent = new Panel();
        panelFooter.SuspendLayout();
        groupBoxProperties.SuspendLayout();
        tableLayoutPanel.SuspendLayout();
        panelContent.SuspendLayout();
        SuspendLayout();
        // 
        // buttonOK
        // 
        buttonOK.Dock = DockStyle.Right;
        buttonOK.Location = new Point(582, 0);
        buttonOK.Name = "buttonOK";
        buttonOK.Size = new Size(94, 29);
        buttonOK.TabIndex = 14;
        buttonOK.Text = "OK";
        buttonOK.UseVisualStyleBackColor = true;
        buttonOK.Click += OnGenerateSolutionClick;
        // 
        // buttonCancel
        // 
        buttonCancel.DialogResult = DialogResult.Cancel;
        buttonCancel.Dock = DockStyle.Right;
        buttonCancel.Location = new Point(676, 0);
        buttonCancel.Name = "buttonCancel";
        buttonCancel.Size = new Size(94, 29);
        buttonCancel.TabIndex = 15;
        buttonCancel.Text = "Cancel";
        buttonCancel.UseVisualStyleBackColor = true;
        buttonCancel.Click += OnCancelClick;
        // 
        // panelFooter
        // 
        panelFooter.Controls.Add(buttonOK);
        panelFooter.Controls.Add(buttonCancel);
        panelFooter.Dock = DockStyle.Bottom;
        panelFooter.Location = new Point(0, 282);
        panelFooter.Name = "panelFooter";
        panelFooter.Padding = new Padding(12, 0, 12, 12);
        panelFooter.Size = new Size(782, 41);
        panelFooter.TabIndex = 1;
        // 
        // groupBoxProperties
        // 
        groupBoxProperties.Controls.Add(tableLayoutPanel);
        groupBoxProperties.Dock = DockStyle.Fill;
        groupBoxProperties.Location = new Point(12, 12);
        groupBoxProperties.Name = "groupBoxProperties";
        groupBoxProperties.Padding = new Padding(32, 16, 32, 12);
        groupBoxProperties.Size = new Size(758, 258);
        groupBoxProperties.TabIndex = 0;
        groupBoxProperties.TabStop = false;
        groupBoxProperties.Text = "Properties";
        // 
        // tableLayoutPanel
        // 
        tableLayoutPanel.ColumnCount = 3;
        tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 150F));
        tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
        tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 44F));
        tableLayoutPanel.Controls.Add(labelCompany, 0, 0);
        tableLayoutPanel.Controls.Add(comboBoxCodingFlavour, 1, 5);
        tableLayoutPanel.Controls.Add(labelProject, 0, 1);
        tableLayoutPanel.Controls.Add(comboBoxCodingLanguage, 1, 4);
        tableLayoutPanel.Controls.Add(textBoxCompany, 1, 0);
        tableLayoutPanel.Controls.Add(labelFlavour, 0, 5);
        tableLayoutPanel.Controls.Add(textBoxProject, 1, 1);
        tableLayoutPanel.Controls.Add(labelApplicationUrl, 0, 2);
        tableLayoutPanel.Controls.Add(buttonBrowseSolutionPath, 2, 3);
        tableLayoutPanel.Controls.Add(labelCodingLanguage, 0, 4);
        tableLayoutPanel.Controls.Add(textBoxApplicationUrl, 1, 2);
        tableLayoutPanel.Controls.Add(labelSolutionPath, 0, 3);
        tableLayoutPanel.Controls.Add(textBoxSolutionPath, 1, 3);
        tableLayoutPanel.Dock = DockStyle.Fill;
        tableLayoutPanel.GrowStyle = TableLayoutPanelGrowStyle.FixedSize;
        tableLayoutPanel.Location = new Point(32, 36);
        tableLayoutPanel.Name = "tableLayoutPanel";
        tableLayoutPanel.RowCount = 6;
        tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 33F));
        tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 33F));
        tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 33F));
        tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 33F));
        tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 33F));
        tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 33F));
        tableLayoutPanel.Size = new Size(694, 210);
        tableLayoutPanel.TabIndex = 17;
        // 
        // labelCompany
        // 
        labelCompany.AutoSize = true;
        labelCompany.Location = new Point(3, 6);
        labelCompany.Margin = new Padding(3, 6, 3, 0);
        labelCompany.Name = "labelCompany";
        labelCompany.Size = new Size(72, 20);
        labelCompany.TabIndex = 3;
        labelCompany.Text = "Company";
        // 
        // comboBoxCodingFlavour
        // 
        tableLayoutPanel.SetColumnSpan(comboBoxCodingFlavour, 2);
        comboBoxCodingFlavour.Dock = DockStyle.Fill;
        comboBoxCodingFlavour.DropDownStyle = ComboBoxStyle.DropDownList;
        comboBoxCodingFlavour.FormattingEnabled = true;
        comboBoxCodingFlavour.Location = new Point(153, 168);
        comboBoxCodingFlavour.Name = "comboBoxCodingFlavour";
        comboBoxCodingFlavour.Size = new Size(538, 28);
        comboBoxCodingFlavour.TabIndex = 13;
        // 
        // labelProject
        // 
        labelProject.AutoSize = true;
        labelProject.Location = new Point(3, 39);
        labelProject.Margin = new Padding(3, 6, 3, 0);
        labelProject.Name = "labelProject";
        labelProject.Size = new Size(55, 20);
        labelProject.TabIndex = 5;
        labelProject.Text = "Project";
        // 
        // comboBoxCodingLanguage
        // 
        tableLayoutPanel.SetColumnSpan(comboBoxCodingLanguage, 2);
        comboBoxCodingLanguage.Dock = DockStyle.Fill;
        comboBoxCodingLanguage.DropDownStyle = ComboBoxStyle.DropDownList;
        comboBoxCodingLanguage.FormattingEnabled = true;
        comboBoxCodingLanguage.Location = new Point(153, 135);
        comboBoxCodingLanguage.Name = "comboBoxCodingLanguage";
        comboBoxCodingLanguage.Size = new Size(538, 28);
        comboBoxCodingLanguage.TabIndex = 12;
        comboBoxCodingLanguage.SelectedIndexChanged += OnComboBoxCodingLanguageSelectedIndexChanged;
        // 
        // textBoxCompany
        // 
        tableLayoutPanel.SetColumnSpan(textBoxCompany, 2);
        textBoxCompany.Dock = DockStyle.Fill;
        textBoxCompany.Location = new Point(153, 3);
        textBoxCompany.Name = "textBoxCompany";
        textBoxCompany.PlaceholderText = "Google";
        textBoxCompany.Size = new Size(538, 27);
        textBoxCompany.TabIndex = 4;
        // 
        // labelFlavour
        // 
        labelFlavour.AutoSize = true;
        labelFlavour.Location = new Point(3, 171);
        labelFlavour.Margin = new Padding(3, 6, 3, 0);
        labelFlavour.Name = "labelFlavour";
        labelFlavour.Size = new Size(109, 20);
        labelFlavour.TabIndex = 14;
        labelFlavour.Text = "Coding Flavour";
        // 
        // textBoxProject
        // 
        tableLayoutPanel.SetColumnSpan(textBoxProject, 2);
        textBoxProject.Dock = DockStyle.Fill;
        textBoxProject.Location = new Point(153, 36);
        textBoxProject.Name = "textBoxProject";
        textBoxProject.PlaceholderText = "Calender";
        textBoxProject.Size = new Size(538, 27);
        textBoxProject.TabIndex = 6;
        // 
        // labelApplicationUrl
        // 
        labelApplicationUrl.AutoSize = true;
        labelApplicationUrl.Location = new Point(3, 72);
        labelApplicationUrl.Margin = new Padding(3, 6, 3, 0);
        labelApplicationUrl.Name = "labelApplicationUrl";
        labelApplicationUrl.Size = new Size(116, 20);
        labelApplicationUrl.TabIndex = 7;
        labelApplicationUrl.Text = "Application URL";
        // 
        // buttonBrowseSolutionPath
        // 
        buttonBrowseSolutionPath.Dock = DockStyle.Fill;
        buttonBrowseSolutionPath.Location = new Point(653, 102);
        buttonBrowseSolutionPath.Name = "buttonBrowseSolutionPath";
        buttonBrowseSolutionPath.Size = new Size(38, 27);
        buttonBrowseSolutionPath.TabIndex = 11;
        buttonBrowseSolutionPath.Text = "...";
        buttonBrowseSolutionPath.UseVisualStyleBackColor = true;
        buttonBrowseSolutionPath.Click += OnBrowseSolutionPathClick;
        // 
        // labelCodingLanguage
        // 
        labelCodingLanguage.AutoSize = true;
        labelCodingLanguage.Location = new Point(3, 138);
        labelCodingLanguage.Margin = new Padding(3, 6, 3, 0);
        labelCodingLanguage.Name = "labelCodingLanguage";
        labelCodingLanguage.Size = new Size(126, 20);
        labelCodingLanguage.TabIndex = 9;
        labelCodingLanguage.Text = "Coding Language";
        // 
        // textBoxApplicationUrl
        // 
        tableLayoutPanel.SetColumnSpan(textBoxApplicationUrl, 2);
        textBoxApplicationUrl.Dock = DockStyle.Fill;
        textBoxApplicationUrl.Location = new Point(153, 69);
        textBoxApplicationUrl.Name = "textBoxApplicationUrl";
        textBoxApplicationUrl.PlaceholderText = "https://www.google.com/";
        textBoxApplicationUrl.Size = new Size(538, 27);
        textBoxApplicationUrl.TabIndex = 8;
        // 
        // labelSolutionPath
        // 
        labelSolutionPath.AutoSize = true;
        labelSolutionPath.Location = new Point(3, 105);
        labelSolutionPath.Margin = new Padding(3, 6, 3, 0);
        labelSolutionPath.Name = "labelSolutionPath";
        labelSolutionPath.Size = new Size(96, 20);
        labelSolutionPath.TabIndex = 9;
        labelSolutionPath.Text = "Solution Path";
        // 
        // textBoxSolutionPath
        // 
        textBoxSolutionPath.Dock = DockStyle.Fill;
        textBoxSolutionPath.Location = new Point(153, 102);
        textBoxSolutionPath.Name = "textBoxSolutionPath";
        textBoxSolutionPath.PlaceholderText = @"C:\Company\Source";
        textBoxSolutionPath.Size = new Size(494, 27);
        textBoxSolutionPath.TabIndex = 10;
        // 
        // panelContent
        // 
        panelContent.Controls.Add(groupBoxProperties);
        panelContent.Dock = DockStyle.Fill;
        panelContent.Location = new Point(0, 0);
        panelContent.Name = "panelContent";
        panelContent.Padding = new Padding(12);
        panelContent.Size = new Size(782, 282);
        panelContent.TabIndex = 0;
        // 
        // RepositorySolutionGeneratorDialog
        // 
        AutoScaleDimensions = new SizeF(8F, 20F);
        AutoScaleMode = AutoScaleMode.Font;
        ClientSize = new Size(782, 323);
        Controls.Add(panelContent);
        Controls.Add(panelFooter);
        Name = "RepositorySolutionGeneratorDlg";
        StartPosition = FormStartPosition.CenterParent;
        Text = "Talritix Solution";
        FormClosing += OnFormClosing;
        Load += OnLoad;
        panelFooter.ResumeLayout(false);
        groupBoxProperties.ResumeLayout(false);
        tableLayoutPanel.ResumeLayout(false);
        tableLayoutPanel.PerformLayout();
        panelContent.ResumeLayout(false);
        ResumeLayout(false);
    }
}
