/*
 * Shows code strings in separate tabs of one window. A caller creates it, calls AddReport once per
 * report to add a tab holding a read-only, unwrapped monospace text box, and then shows it. OK
 * closes with DialogResult.OK, while Cancel only closes the window.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// This dialog shows generated code, one tab per report, read-only in a fixed-width font.
/// </summary>
internal class CodePreviewDialog : DialogBase
{
    private System.ComponentModel.IContainer components = null;
    private Button buttonOK;
    private Button buttonCancel;
    private Panel panelFooter;
    private Panel panelContent;
    private TabControl tabControlReports;

    public CodePreviewDialog(bool topMost)
    {
        InitializeComponent();

        // TopMost is set after InitializeComponent, so the caller's choice decides whether the
        // window stays above other windows.
        TopMost = topMost;
    }

    /// <summary>
    /// Adds a tab titled title that shows code. Every coding language is shown as plain text, so
    /// codingLanguage changes nothing here. Line ends become the platform's own, since a Windows
    /// text box breaks lines only at "\r\n".
    /// </summary>
    public void AddReport(string title, string codingLanguage, string code)
    {
        var textBoxCode = new TextBox();

        textBoxCode.Dock = DockStyle.Fill;
        textBoxCode.Font = new Font(FontFamily.GenericMonospace, 10F);
        textBoxCode.Multiline = true;
        textBoxCode.ReadOnly = true;
        textBoxCode.ScrollBars = ScrollBars.Both;
        textBoxCode.WordWrap = false;
        // CRLF is turned into LF first, so existing CRLF pairs are not doubled: on Windows
        // "a\r\nb" becomes "a\nb" and then "a\r\nb" again, whereas replacing "\n" alone would give
        // "a\r\r\nb"; a lone "\r" is left as it is.
        textBoxCode.Text = code.Replace("\r\n", "\n").Replace("\n", Environment.NewLine);

        var tabPage = new TabPage(title);

        tabPage.Controls.Add(textBoxCode);

        tabControlReports.TabPages.Add(tabPage);
    }

    private void OnOKClick(System.Object sender, EventArgs e)
    {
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
    /// The footer is added after the content panel, so it docks first and the Fill panel takes the
    /// remaining space; Cancel, added after OK, docks first to the right, which puts OK to its
    /// left.
    /// </summary>
    private void InitializeComponent()
    {
        buttonOK = new Button();
        buttonCancel = new Button();
        panelFooter = new Panel();
        tabControlReports = new TabControl();
        panelContent = new Panel();
        panelFooter.SuspendLayout();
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

        tabControlReports.Dock = DockStyle.Fill;
        tabControlReports.Name = "tabControlReports";

        panelContent.Controls.Add(tabControlReports);
        panelContent.Dock = DockStyle.Fill;
        panelContent.Name = "panelContent";
        panelContent.Padding = new Padding(12);

        ClientSize = new Size(982, 623);
        Controls.Add(panelContent);
        Controls.Add(panelFooter);
        Name = "CodePreviewDlg";
        StartPosition = FormStartPosition.CenterParent;
        Text = "Talritix Code Preview";
        panelFooter.ResumeLayout(false);
        panelContent.ResumeLayout(false);
        ResumeLayout(false);
    }
}
