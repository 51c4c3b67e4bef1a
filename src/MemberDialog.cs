/*
 * Edits one ObjectRepositoryMember in a modal form. The constructor copies the member's Name into
 * a text box and lists the names of the repository's other pages in a drop-down list, selecting
 * the member's Page. OnOKClick checks both entries and only then writes the trimmed Name and the
 * chosen page name back into the member and closes with OK. Cancel closes and leaves the member
 * unchanged. InitializeComponent has to run before the constructor fills the controls, because it
 * creates them.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Talritix.CodeGenerators;
using Talritix.ObjectRepositories;

/// <summary>
/// This dialog edits one member of a page: a property Name that leads to another Page of the
/// repository. Name becomes a code identifier, so it must be a valid class name.
/// </summary>
internal class MemberDialog : DialogBase
{
    /// <summary>
    /// Only OnOKClick writes to it, and only after all checks pass.
    /// </summary>
    private ObjectRepositoryMember _objectRepositoryMember;

    private System.ComponentModel.IContainer components = null;
    private Button buttonOK;
    private Button buttonCancel;
    private Panel panelFooter;
    private GroupBox groupBoxProperties;
    private Panel panelContent;
    private Label labelName;
    private TextBox textBoxName;
    private Label labelPage;
    private ComboBox comboBoxPage;
    private TableLayoutPanel tableLayoutPanel;

    public MemberDialog(ObjectRepository objectRepository, ObjectRepositoryPage objectRepositoryPage, ObjectRepositoryMember objectRepositoryMember, bool topMost)
    {
        _objectRepositoryMember = objectRepositoryMember;

        InitializeComponent();

        TopMost = topMost;

        textBoxName.Text = objectRepositoryMember.Name;

        // The page being edited is left out by reference and by its stored name; a Page that is no
        // longer in the repository selects nothing, so OK asks for one.
        comboBoxPage.Items.AddRange(objectRepository.Pages.Where(t => t != objectRepositoryPage && t.Name != objectRepositoryPage.Name && !string.IsNullOrWhiteSpace(t.Name)).Select(t => t.Name).ToArray());
        // FindStringExact ignores case, so a stored Page that differs only in case is still
        // selected. On OK it is then saved with the list's spelling.
        comboBoxPage.SelectedIndex = comboBoxPage.FindStringExact(objectRepositoryMember.Page);
    }

    /// <summary>
    /// Checks run in order and only the first failure is shown; the member is changed only when all
    /// of them pass.
    /// </summary>
    private void OnOKClick(System.Object sender, EventArgs e)
    {
        string inputMessage = null;

        // Blank text is tested first and the trimmed text second. For example, "  Login " passes
        // as "Login", which is also the value that gets stored.
        if (string.IsNullOrWhiteSpace(textBoxName.Text))
        {
            inputMessage = "The property 'Name' must be defined...";
        }
        else if (!CodeGeneratorUtilities.IsValidClassName(textBoxName.Text.Trim()))
        {
            inputMessage = "The property 'Name' contains illegal characters...";
        }
        else if (comboBoxPage.SelectedIndex < 0)
        {
            inputMessage = "The property 'Page' must be defined...";
        }

        if (inputMessage is not null)
        {
            WarningMessage(inputMessage);

            return;
        }

        _objectRepositoryMember.Name = textBoxName.Text.Trim();
        // The list is drop-down only, so Text is the name of the selected page.
        _objectRepositoryMember.Page = comboBoxPage.Text;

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
        labelName = new Label();
        textBoxName = new TextBox();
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
        tableLayoutPanel.Controls.Add(labelName, 0, 0);
        tableLayoutPanel.Controls.Add(textBoxName, 1, 0);
        tableLayoutPanel.Controls.Add(labelPage, 0, 1);
        tableLayoutPanel.Controls.Add(comboBoxPage, 1, 1);
        tableLayoutPanel.Dock = DockStyle.Fill;
        tableLayoutPanel.GrowStyle = TableLayoutPanelGrowStyle.FixedSize;
        tableLayoutPanel.Name = "tableLayoutPanel";
        tableLayoutPanel.RowCount = 2;
        tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 33F));
        tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 33F));

        labelName.AutoSize = true;
        labelName.Margin = new Padding(3, 6, 3, 0);
        labelName.Name = "labelName";
        labelName.Text = "Name";

        textBoxName.Dock = DockStyle.Fill;
        textBoxName.Name = "textBoxName";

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

        ClientSize = new Size(582, 191);
        Controls.Add(panelContent);
        Controls.Add(panelFooter);
        Name = "MemberDlg";
        StartPosition = FormStartPosition.CenterParent;
        Text = "Talritix Member";
        panelFooter.ResumeLayout(false);
        groupBoxProperties.ResumeLayout(false);
        tableLayoutPanel.ResumeLayout(false);
        tableLayoutPanel.PerformLayout();
        panelContent.ResumeLayout(false);
        ResumeLayout(false);
    }
}
