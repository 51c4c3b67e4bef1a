using System.Windows.Forms;
using Talritix.WinApp.Utilities;

/// <summary>
/// The base of the program's dialogs: its message boxes and the selection of a list row by value.
/// </summary>
internal class DialogBase : Form
{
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
