/*
 * Collects the options for one page scan. The constructor fills three locator text boxes and three
 * check boxes from configuration.Enroller, and OK copies the trimmed texts and the check states
 * into the public properties. Callers should read those properties only after DialogResult.OK;
 * after Cancel they keep their defaults, which are null strings and false flags. The dialog only
 * reads the configuration and writes nothing back to it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Talritix.Configurations;
using Talritix.ObjectRepositories;

/// <summary>
/// This dialog sets the options of one page scan, starting from the configuration's enroller
/// settings. Locators are XPaths joined by "|", as the page recorder splits them; a blank name or
/// include locator makes the recorder use its default.
/// </summary>
internal class EnrollerOptionsDialog : DialogBase
{
    /// <summary>
    /// These properties are set only in OnOKClick; they can be read from outside but not written.
    /// </summary>
    public string ControlNameLocator { get; private set; }
    public string IncludeControlsLocator { get; private set; }
    public string ExcludeControlsLocator { get; private set; }
    public bool PrependControlsLocator { get; private set; }
    public bool MergeControls { get; private set; }
    public bool AppendSelector { get; private set; }

    private System.ComponentModel.IContainer components = null;
    private Button buttonOK;
    private Button buttonCancel;
    private Panel panelFooter;
    private GroupBox groupBoxProperties;
    private Panel panelContent;
    private Label labelControlNameLocator;
    private TextBox textBoxControlNameLocator;
    private Label labelIncludeControlsLocator;
    private TextBox textBoxIncludeControlsLocator;
    private Label labelExcludeControlsLocator;
    private TextBox textBoxExcludeControlsLocator;
    private CheckBox checkBoxPrependControlsLocator;
    private CheckBox checkBoxMergeControls;
    private CheckBox checkBoxAppendSelector;
    private TableLayoutPanel tableLayoutPanel;

    /// <summary>
    /// A page that is not new keeps its recorded controls by default: the scan merges them.
    /// </summary>
    public EnrollerOptionsDialog(Configuration configuration, ObjectRepositoryPage objectRepositoryPage, bool add)
    {
        InitializeComponent();

        // Scan is enabled only while a browser runs, when the page dialog is TopMost; this dialog
        // must stay above it.
        TopMost = true;

        textBoxControlNameLocator.Text = configuration.Enroller.NameLocator;
        textBoxIncludeControlsLocator.Text = configuration.Enroller.IncludeControlsLocator;
        textBoxExcludeControlsLocator.Text = configuration.Enroller.ExcludeControlsLocator;
        checkBoxPrependControlsLocator.Checked = configuration.Enroller.PrependControlsLocator;
        // For example, with MergeExistingControls false, an existing page (add false) starts
        // checked and a new page (add true) starts unchecked; with MergeExistingControls true,
        // both start checked.
        checkBoxMergeControls.Checked = configuration.Enroller.MergeExistingControls || !add;
        checkBoxAppendSelector.Checked = configuration.Enroller.AppendNameSynchronizer;
    }

    private void OnOKClick(System.Object sender, EventArgs e)
    {
        // Trimming turns whitespace-only input into "", which counts as the blank value described
        // above.
        ControlNameLocator = textBoxControlNameLocator.Text.Trim();
        IncludeControlsLocator = textBoxIncludeControlsLocator.Text.Trim();
        ExcludeControlsLocator = textBoxExcludeControlsLocator.Text.Trim();
        PrependControlsLocator = checkBoxPrependControlsLocator.Checked;
        MergeControls = checkBoxMergeControls.Checked;
        AppendSelector = checkBoxAppendSelector.Checked;

        DialogResult = DialogResult.OK;

        Close();
    }

    private void OnCancelClick(System.Object sender, EventArgs e)
    {
        Close();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// The three check boxes sit in column 1 with column 0 left empty, so they line up with the
    /// text boxes above them.
    /// </summary>
    private void InitializeComponent()
    {
        buttonOK = new Button();
        buttonCancel = new Button();
        panelFooter = new Panel();
        groupBoxProperties = new GroupBox();
        tableLayoutPanel = new TableLayoutPanel();
        labelControlNameLocator = new Label();
        textBoxControlNameLocator = new TextBox();
        labelIncludeControlsLocator = new Label();
        textBoxIncludeControlsLocator = new TextBox();
        labelExcludeControlsLocator = new Label();
        textBoxExcludeControlsLocator = new TextBox();
        checkBoxPrependControlsLocator = new CheckBox();
        checkBoxMergeControls = new CheckBox();
        checkBoxAppendSelector = new CheckBox();
        panelContent = new Panel();
        panelFooter.SuspendLayout();
        groupBoxProperties.SuspendLayout();
        tableLayoutPanel.SuspendLayout();
        panelContent.SuspendLayout();
        SuspendLayout();

        buttonOK.Dock = DockStyle.Right;
        buttonOK.Name = "buttonOK";
        buttonOK.Size = new Size(94, 29);
        buttonOK.Text = "OK";
        buttonOK.Click += OnOKClick;

        buttonCancel.DialogResult = DialogResult.Cancel;
        buttonCancel.Dock = DockStyle.Right;
        buttonCancel.Name = "buttonCancel";
        buttonCancel.Size = new Size(94, 29);
        buttonCancel.Text = "Cancel";
        buttonCancel.Click += OnCancelClick;

        panelFooter.Controls.Add(buttonOK);
        panelFooter.Controls.Add(buttonCancel);
        panelFooter.Dock = DockStyle.Bottom;
        panelFooter.Name = "panelFooter";
        panelFooter.Padding = new Padding(12, 0, 12, 12);
        panelFooter.Size = new Size(782, 41);

        groupBoxProperties.Controls.Add(tableLayoutPanel);
        groupBoxProperties.Dock = DockStyle.Fill;
        groupBoxProperties.Name = "groupBoxProperties";
        groupBoxProperties.Padding = new Padding(32, 16, 32, 12);
        groupBoxProperties.Text = "Properties";

        tableLayoutPanel.ColumnCount = 2;
        tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 150F));
        tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
        tableLayoutPanel.Controls.Add(labelControlNameLocator, 0, 0);
        tableLayoutPanel.Controls.Add(textBoxControlNameLocator, 1, 0);
        tableLayoutPanel.Controls.Add(labelIncludeControlsLocator, 0, 1);
        tableLayoutPanel.Controls.Add(textBoxIncludeControlsLocator, 1, 1);
        tableLayoutPanel.Controls.Add(labelExcludeControlsLocator, 0, 2);
        tableLayoutPanel.Controls.Add(textBoxExcludeControlsLocator, 1, 2);
        tableLayoutPanel.Controls.Add(checkBoxPrependControlsLocator, 1, 3);
        tableLayoutPanel.Controls.Add(checkBoxMergeControls, 1, 4);
        tableLayoutPanel.Controls.Add(checkBoxAppendSelector, 1, 5);
        tableLayoutPanel.Dock = DockStyle.Fill;
        tableLayoutPanel.GrowStyle = TableLayoutPanelGrowStyle.FixedSize;
        tableLayoutPanel.Name = "tableLayoutPanel";
        tableLayoutPanel.RowCount = 6;
        tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 33F));
        tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 33F));
        tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 33F));
        tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 33F));
        tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 33F));
        tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 33F));

        labelControlNameLocator.AutoSize = true;
        labelControlNameLocator.Margin = new Padding(3, 6, 3, 0);
        labelControlNameLocator.Name = "labelControlNameLocator";
        labelControlNameLocator.Text = "Name Locator";

        textBoxControlNameLocator.Dock = DockStyle.Fill;
        textBoxControlNameLocator.Name = "textBoxControlNameLocator";

        labelIncludeControlsLocator.AutoSize = true;
        labelIncludeControlsLocator.Margin = new Padding(3, 6, 3, 0);
        labelIncludeControlsLocator.Name = "labelIncludeControlsLocator";
        labelIncludeControlsLocator.Text = "Include Locator";

        textBoxIncludeControlsLocator.Dock = DockStyle.Fill;
        textBoxIncludeControlsLocator.Name = "textBoxIncludeControlsLocator";

        labelExcludeControlsLocator.AutoSize = true;
        labelExcludeControlsLocator.Margin = new Padding(3, 6, 3, 0);
        labelExcludeControlsLocator.Name = "labelExcludeControlsLocator";
        labelExcludeControlsLocator.Text = "Exclude Locator";

        textBoxExcludeControlsLocator.Dock = DockStyle.Fill;
        textBoxExcludeControlsLocator.Name = "textBoxExcludeControlsLocator";

        checkBoxPrependControlsLocator.AutoSize = true;
        checkBoxPrependControlsLocator.Name = "checkBoxPrependControlsLocator";
        checkBoxPrependControlsLocator.Text = "Prepend the include locator to the control locators";

        checkBoxMergeControls.AutoSize = true;
        checkBoxMergeControls.Name = "checkBoxMergeControls";
        checkBoxMergeControls.Text = "Merge with the controls already recorded on the page";

        checkBoxAppendSelector.AutoSize = true;
        checkBoxAppendSelector.Name = "checkBoxAppendSelector";
        checkBoxAppendSelector.Text = "Append a synchronizer for each name locator";

        panelContent.Controls.Add(groupBoxProperties);
        panelContent.Dock = DockStyle.Fill;
        panelContent.Name = "panelContent";
        panelContent.Padding = new Padding(12);

        ClientSize = new Size(782, 323);
        Controls.Add(panelContent);
        Controls.Add(panelFooter);
        Name = "EnrollerOptionsDlg";
        StartPosition = FormStartPosition.CenterParent;
        Text = "Talritix Scan Options";
        panelFooter.ResumeLayout(false);
        groupBoxProperties.ResumeLayout(false);
        tableLayoutPanel.ResumeLayout(false);
        tableLayoutPanel.PerformLayout();
        panelContent.ResumeLayout(false);
        ResumeLayout(false);
    }
}
