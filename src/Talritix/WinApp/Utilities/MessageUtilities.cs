using System;
using System.Windows.Forms;

namespace Talritix.WinApp.Utilities
{
    /// <summary>
    /// The program's message boxes, shown over the form that asks.
    /// </summary>
    internal static class MessageUtilities
    {
        private const string Caption = "Talritix";

        /// <summary>
        /// Shows the box; a test puts an answer in its place so that no box waits for a click.
        /// </summary>
        internal static Func<IWin32Window, string, string, MessageBoxButtons, MessageBoxIcon, DialogResult> MessageBoxShow = MessageBox.Show;

        internal static void ShowWarningMessage(this IWin32Window owner, string message)
        {
            MessageBoxShow(owner, message, Caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        internal static void ShowInfoMessage(this IWin32Window owner, string message)
        {
            MessageBoxShow(owner, message, Caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        internal static DialogResult ShowConfirmationMessage(this IWin32Window owner, string message)
        {
            return MessageBoxShow(owner, message, Caption, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
        }

        internal static DialogResult ShowQuestionMessage(this IWin32Window owner, string message)
        {
            return MessageBoxShow(owner, message, Caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        }
    }
}
