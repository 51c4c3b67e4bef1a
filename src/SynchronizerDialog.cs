/*
 * Edits one ObjectRepositorySynchronizer. How is chosen from a drop-down list of SynchronizerTypes
 * names, and Using is typed in or picked from the page's control names. The constructor fills both
 * fields from the synchronizer. OnOKClick checks them and only then writes them back and closes
 * with OK. Cancel leaves the synchronizer as it was.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Talritix.ObjectRepositories;

/// <summary>
/// This dialog edits one synchronizer of a page: How is a SynchronizerTypes name and Using its
/// value. Using offers the page's control names, because an XObjectExists synchronizer names a
/// control, and takes any other text as well.
/// </summary>
internal class SynchronizerDialog : DialogBase
{
    /// <summary>
    /// Only OnOKClick changes it, and only after both checks pass.
    /// </summary>
    private ObjectRepositorySynchronizer _objectRepositorySynchronizer;

    private System.ComponentModel.IContainer components = null;
    private Button buttonOK;
    private Button buttonCancel;
    private Panel panelFooter;
    private GroupBox groupBoxProperties;
    private Panel panelContent;
    private Label labelHow;
    private ComboBox comboBoxHow;
    private Label labelUsing;
    private ComboBox comboBoxUsing;
    private TableLayoutPanel tableLayoutPanel;

    public SynchronizerDialog(ObjectRepositoryPage objectRepositoryPage, ObjectRepositorySynchronizer objectRepositorySynchronizer, bool topMost)
    {
        _objectRepositorySynchronizer = objectRepositorySynchronizer;

        InitializeComponent();

        TopMost = topMost;

        // An unknown How selects nothing, so OK asks for one instead of keeping it.
        comboBoxHow.Items.AddRange(Enum.GetNames(typeof(SynchronizerTypes)));
        comboBoxHow.SelectedIndex = comboBoxHow.FindStringExact(objectRepositorySynchronizer.How);

        // Blank control names are dropped and repeated names are listed once. This box keeps
        // ComboBox's default editable style, so these names are only suggestions and free text is
        // accepted.
        comboBoxUsing.Items.AddRange(objectRepositoryPage.Controls.Select(t => t.Name).Where(t => !string.IsNullOrWhiteSpace(t)).Distinct().ToArray());

        // The caret goes to the start, so the box shows a value from its beginning.
        comboBoxUsing.Text = objectRepositorySynchronizer.Using;
        comboBoxUsing.Select(0, 0);
    }

    /// <summary>
    /// Checks run in order and only the first failure is shown; the synchronizer is changed only
    /// when all of them pass.
    /// </summary>
    private void OnOKClick(System.Object sender, EventArgs e)
    {
        string inputMessage = null;

        // How is checked first, so an empty form reports only the missing How.
        if (comboBoxHow.SelectedIndex < 0)
        {
            inputMessage = "The property 'How' must be defined...";
        }
        else if (string.IsNullOrWhiteSpace(comboBoxUsing.Text))
        {
            inputMessage = "The property 'Using' must be defined...";
        }

        if (inputMessage is not null)
        {
            WarningMessage(inputMessage);

            return;
        }

        // How is stored in the exact spelling of the enum name from the list. Using is trimmed, so
        // " SubmitButton " becomes "SubmitButton".
        _objectRepositorySynchronizer.How = comboBoxHow.Text;
        _objectRepositorySynchronizer.Using = comboBoxUsing.Text.Trim();

        DialogResult = DialogResult.OK;

        Close();
    }

    private void OnCancelClick(System.Object sender, EventArgs e)
    {
        // Cancel's DialogResult is Cancel, so closing here reports Cancel to the caller of
        // ShowDialog.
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
        labelHow = new Label();
        comboBoxHow = new ComboBox();
        labelUsing = new Label();
        comboBoxUsing = new ComboBox();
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
        tableLayoutPanel.Controls.Add(labelHow, 0, 0);
        tableLayoutPanel.Controls.Add(comboBoxHow, 1, 0);
        tableLayoutPanel.Controls.Add(labelUsing, 0, 1);
        tableLayoutPanel.Controls.Add(comboBoxUsing, 1, 1);
        tableLayoutPanel.Dock = DockStyle.Fill;
        tableLayoutPanel.GrowStyle = TableLayoutPanelGrowStyle.FixedSize;
        tableLayoutPanel.Name = "tableLayoutPanel";
        tableLayoutPanel.RowCount = 2;
        tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 33F));
        tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 33F));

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

        comboBoxUsing.Dock = DockStyle.Fill;
        comboBoxUsing.Name = "comboBoxUsing";

        panelContent.Controls.Add(groupBoxProperties);
        panelContent.Dock = DockStyle.Fill;
        panelContent.Name = "panelContent";
        panelContent.Padding = new Padding(12);

        ClientSize = new Size(782, 191);
        Controls.Add(panelContent);
        Controls.Add(panelFooter);
        Name = "SynchronizerDlg";
        StartPosition = FormStartPosition.CenterParent;
        Text = "Talritix Synchronizer";
        panelFooter.ResumeLayout(false);
        groupBoxProperties.ResumeLayout(false);
        tableLayoutPanel.ResumeLayout(false);
        tableLayoutPanel.PerformLayout();
        panelContent.ResumeLayout(false);
        ResumeLayout(false);
    }
}
