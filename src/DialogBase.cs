using System.Windows.Forms;
using Talritix.WinApp.Utilities;

/// <summary>
/// The base of the program's dialogs: its message boxes and the selection of a list row by value.
/// </summary>
internal class DialogBase : Form
{
    /// <summary>
    /// The dialogs are laid out in pixels for a 9 point font, which Mono measures smaller than
    /// the 8 by 20 they were drawn with; scaled down, their table rows would no longer fit, so
    /// they keep their pixel sizes with a 9 point font.
    /// </summary>
    public DialogBase()
    {
        Font = new System.Drawing.Font(Font.FontFamily, 9F);
    }

    /// <summary>
    /// Takes the place of the dialogs' AutoScaleMode.Font, so that nothing is scaled (see above).
    /// </summary>
    protected new AutoScaleMode AutoScaleMode { get; set; }

    protected void WarningMessage(string message)
    {
        this.ShowWarningMessage(message);
    }

    protected DialogResult QuestionMessage(string message)
    {
        return this.ShowQuestionMessage(message);
    }

    protected void InfoMessage(string message)
    {
        this.ShowInfoMessage(message);
    }

    /// <summary>
    /// Selects and shows the first row whose cell subItem holds value.
    /// </summary>
    protected void SelectItem(ListView listView, int subItem, string value)
    {
        foreach (ListViewItem listViewItem in listView.Items)
        {
            if (listViewItem.SubItems[subItem].Text == value)
            {
                listViewItem.Selected = true;
                listViewItem.EnsureVisible();
                return;
            }
        }
    }
}
