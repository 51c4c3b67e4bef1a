/*
 * Edits one repository control in place. The constructor copies its Name, Type, How, Using and
 * Target into the fields; the Type and How lists are filled from the ControlTypes and ControlHows
 * enum names, and the Target list from the names of the repository's pages. OK validates the
 * fields and, only if all of them pass, writes them back into the same ObjectRepositoryControl
 * object the caller passed, so the caller sees the change through its own reference. Cancel leaves
 * that object untouched.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Talritix.CodeGenerators;
using Talritix.Configurations;
using Talritix.ObjectRepositories;

/// <summary>
/// This dialog edits one control of a page: its Name (a code identifier), its Type, the locator
/// How and Using, and the Target page that acting on it leads to (blank for none).
/// </summary>
internal class ControlDialog : DialogBase
{
    /// <summary>
    /// The caller's object, written only in OnOKClick after validation passes.
    /// </summary>
    private ObjectRepositoryControl _objectRepositoryControl;

    private System.ComponentModel.IContainer components = null;
    private Button buttonOK;
    private Button buttonCancel;
    private Panel panelFooter;
    private GroupBox groupBoxProperties;
    private Panel panelContent;
    private Label labelName;
    private TextBox textBoxName;
    private Label labelType;
    private ComboBox comboBoxType;
    private Label labelHow;
    private ComboBox comboBoxHow;
    private Label labelUsing;
    private TextBox textBoxUsing;
    private Label labelTarget;
    private ComboBox comboBoxTarget;
    private TableLayoutPanel tableLayoutPanel;

    public ControlDialog(Configuration configuration, ObjectRepository objectRepository, ObjectRepositoryControl objectRepositoryControl, bool topMost)
    {
        _objectRepositoryControl = objectRepositoryControl;

        InitializeComponent();

        TopMost = topMost;

        textBoxName.Text = objectRepositoryControl.Name;

        // An unknown Type or How selects nothing, so OK asks for one instead of keeping it.
        comboBoxType.Items.AddRange(Enum.GetNames(typeof(ControlTypes)));
        // FindStringExact ignores case and returns -1 on a miss, so a stored "button" would select
        // an enum name spelled "Button", and OK would then store the enum's own spelling.
        comboBoxType.SelectedIndex = comboBoxType.FindStringExact(objectRepositoryControl.Type);

        comboBoxHow.Items.AddRange(Enum.GetNames(typeof(ControlHows)));
        comboBoxHow.SelectedIndex = comboBoxHow.FindStringExact(objectRepositoryControl.How);

        textBoxUsing.Text = objectRepositoryControl.Using;

        // The first entry is the blank target; a Target that is no longer a page shows as blank.
        comboBoxTarget.Items.Add(string.Empty);
        // Pages with a blank name are left out, so index 0 stays the only blank entry; OK relies
        // on this when it maps index 0 to null.
        comboBoxTarget.Items.AddRange(objectRepository.Pages.Select(t => t.Name).Where(t => !string.IsNullOrWhiteSpace(t)).ToArray());
        // A null Target is searched as the empty string, and any miss returns -1, which Math.Max
        // turns into 0, the blank entry.
        comboBoxTarget.SelectedIndex = Math.Max(0, comboBoxTarget.FindStringExact(objectRepositoryControl.Target ?? string.Empty));
    }

    /// <summary>
    /// Checks run in order and only the first failure is shown; the control is changed only when
    /// all of them pass. A blank Target is stored as null.
    /// </summary>
    private void OnOKClick(System.Object sender, EventArgs e)
    {
        // Null means that no check has failed so far.
        string inputMessage = null;

        if (string.IsNullOrWhiteSpace(textBoxName.Text))
        {
            inputMessage = "The property 'Name' must be defined...";
        }
        else if (!CodeGeneratorUtilities.IsValidClassName(textBoxName.Text.Trim()))
        {
            // The name is trimmed before the check, as it is when stored, so "  Login " is checked
            // and saved as "Login".
            inputMessage = "The property 'Name' contains illegal characters...";
        }
        else if (comboBoxType.SelectedIndex < 0)
        {
            // With DropDownList nothing can be typed in, so the index stays below zero only when
            // the stored value matched no entry and the user chose none.
            inputMessage = "The property 'Type' must be defined...";
        }
        else if (comboBoxHow.SelectedIndex < 0)
        {
            inputMessage = "The property 'How' must be defined...";
        }
        else if (string.IsNullOrWhiteSpace(textBoxUsing.Text))
        {
            inputMessage = "The property 'Using' must be defined...";
        }

        if (inputMessage is not null)
        {
            // The dialog stays open and the control is left unchanged, so the user can correct the
            // field and press OK again.
            WarningMessage(inputMessage);

            return;
        }

        _objectRepositoryControl.Name = textBoxName.Text.Trim();
        _objectRepositoryControl.Type = comboBoxType.Text;
        _objectRepositoryControl.How = comboBoxHow.Text;
        _objectRepositoryControl.Using = textBoxUsing.Text.Trim();
        // The test is on the index rather than on the text, since index 0 is the blank entry and
        // any later entry is a page name.
        _objectRepositoryControl.Target = comboBoxTarget.SelectedIndex > 0 ? comboBoxTarget.Text : null;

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
        labelType = new Label();
        comboBoxType = new ComboBox();
        labelHow = new Label();
        comboBoxHow = new ComboBox();
        labelUsing = new Label();
        textBoxUsing = new TextBox();
        labelTarget = new Label();
        comboBoxTarget = new ComboBox();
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
        tableLayoutPanel.Controls.Add(labelType, 0, 1);
        tableLayoutPanel.Controls.Add(comboBoxType, 1, 1);
        tableLayoutPanel.Controls.Add(labelHow, 0, 2);
        tableLayoutPanel.Controls.Add(comboBoxHow, 1, 2);
        tableLayoutPanel.Controls.Add(labelUsing, 0, 3);
        tableLayoutPanel.Controls.Add(textBoxUsing, 1, 3);
        tableLayoutPanel.Controls.Add(labelTarget, 0, 4);
        tableLayoutPanel.Controls.Add(comboBoxTarget, 1, 4);
        tableLayoutPanel.Dock = DockStyle.Fill;
        tableLayoutPanel.GrowStyle = TableLayoutPanelGrowStyle.FixedSize;
        tableLayoutPanel.Name = "tableLayoutPanel";
        tableLayoutPanel.RowCount = 5;
        tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 33F));
        tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 33F));
        tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 33F));
        tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 33F));
        tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 33F));

        labelName.AutoSize = true;
        labelName.Margin = new Padding(3, 6, 3, 0);
        labelName.Name = "labelName";
        labelName.Text = "Name";

        textBoxName.Dock = DockStyle.Fill;
        textBoxName.Name = "textBoxName";

        labelType.AutoSize = true;
        labelType.Margin = new Padding(3, 6, 3, 0);
        labelType.Name = "labelType";
        labelType.Text = "Type";

        comboBoxType.Dock = DockStyle.Fill;
        comboBoxType.DropDownStyle = ComboBoxStyle.DropDownList;
        comboBoxType.Name = "comboBoxType";

        labelHow.AutoSize = true;
        labelHow.Margin = new Padding(3, 6, 3, 0);
        labelHow.Name = "labelHow";
        labelHow.Text = "How";

        comboBoxHow.Dock = DockStyle.Fill;
        comboBoxHow.DropDownStyle = ComboBoxStyle.DropDownList;
        comboBoxHow.Name = "comboBoxHow";

        labelUsing.AutoSize = true;
        labelUsing.Margin = new Padding(3, 6, 3, 0);
        labelUsing.Name = "labelUsing";
        labelUsing.Text = "Using";

        textBoxUsing.Dock = DockStyle.Fill;
        textBoxUsing.Name = "textBoxUsing";

        labelTarget.AutoSize = true;
        labelTarget.Margin = new Padding(3, 6, 3, 0);
        labelTarget.Name = "labelTarget";
        labelTarget.Text = "Target";

        comboBoxTarget.Dock = DockStyle.Fill;
        comboBoxTarget.DropDownStyle = ComboBoxStyle.DropDownList;
        comboBoxTarget.Name = "comboBoxTarget";

        panelContent.Controls.Add(groupBoxProperties);
        panelContent.Dock = DockStyle.Fill;
        panelContent.Name = "panelContent";
        panelContent.Padding = new Padding(12);

        ClientSize = new Size(782, 290);
        Controls.Add(panelContent);
        Controls.Add(panelFooter);
        Name = "ControlDlg";
        StartPosition = FormStartPosition.CenterParent;
        Text = "Talritix Control";
        panelFooter.ResumeLayout(false);
        groupBoxProperties.ResumeLayout(false);
        tableLayoutPanel.ResumeLayout(false);
        tableLayoutPanel.PerformLayout();
        panelContent.ResumeLayout(false);
        ResumeLayout(false);
    }
}
