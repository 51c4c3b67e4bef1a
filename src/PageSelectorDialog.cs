/*
 * Lets the user pick one page name from the repository. The constructor lists every non-blank page
 * name with nothing selected. OnOKClick will not close until a page is chosen; it then stores the
 * choice in PageName and closes with OK. Cancel closes with Cancel, and PageName stays null.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Talritix.ObjectRepositories;

/// <summary>
/// This dialog picks one page of the repository by name, e.g. the Base page of the page being
/// edited.
/// </summary>
internal class PageSelectorDialog : DialogBase
{
    /// <summary>
    /// The name of the chosen page, set only when OK closes the dialog.
    /// </summary>
    public string PageName { get; private set; }

    private System.ComponentModel.IContainer components = null;
    private Button buttonOK;
    private Button buttonCancel;
    private Panel panelFooter;
    private GroupBox groupBoxProperties;
    private Panel panelContent;
    private Label labelPage;
    private ComboBox comboBoxPage;
    private TableLayoutPanel tableLayoutPanel;

    public PageSelectorDialog(ObjectRepository objectRepository, bool topMost)
    {
        InitializeComponent();

        TopMost = topMost;

        // Names are listed in repository order, and duplicates are not merged, unlike the Using
        // list of SynchronizerDialog.
        comboBoxPage.Items.AddRange(objectRepository.Pages.Select(t => t.Name).Where(t => !string.IsNullOrWhiteSpace(t)).ToArray());
    }

    private void OnOKClick(System.Object sender, EventArgs e)
    {
        if (comboBoxPage.SelectedIndex < 0)
        {
            WarningMessage("The property 'Page' must be defined...");

            return;
        }

        // The list is drop-down only, so Text is exactly the name that was picked.
        PageName = comboBoxPage.Text;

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

    private void InitializeComponent()
    {
        buttonOK = new Button();
        buttonCancel = new Button();
        panelFooter = new Panel();
        groupBoxProperties = new GroupBox();
        tableLayoutPanel = new TableLayoutPanel();
        labelPage = new Label();
        comboBoxPage = new ComboBox();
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
        tableLayoutPanel.Controls.Add(labelPage, 0, 0);
        tableLayoutPanel.Controls.Add(comboBoxPage, 1, 0);
        tableLayoutPanel.Dock = DockStyle.Fill;
        tableLayoutPanel.GrowStyle = TableLayoutPanelGrowStyle.FixedSize;
        tableLayoutPanel.Name = "tableLayoutPanel";
        tableLayoutPanel.RowCount = 1;
        tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 33F));

        labelPage.AutoSize = true;
        labelPage.Margin = new Padding(3, 6, 3, 0);
        labelPage.Name = "labelPage";
        labelPage.Text = "Page";

        comboBoxPage.Dock = DockStyle.Fill;
        comboBoxPage.DropDownStyle = ComboBoxStyle.DropDownList;
        comboBoxPage.Name = "comboBoxPage";

        panelContent.Controls.Add(groupBoxProperties);
        panelContent.Dock = DockStyle.Fill;
        panelContent.Name = "panelContent";
        panelContent.Padding = new Padding(12);

        ClientSize = new Size(582, 158);
        Controls.Add(panelContent);
        Controls.Add(panelFooter);
        Name = "PageSelectorDlg";
        StartPosition = FormStartPosition.CenterParent;
        Text = "Talritix Page Selector";
        panelFooter.ResumeLayout(false);
        groupBoxProperties.ResumeLayout(false);
        tableLayoutPanel.ResumeLayout(false);
        tableLayoutPanel.PerformLayout();
        panelContent.ResumeLayout(false);
        ResumeLayout(false);
    }
}
