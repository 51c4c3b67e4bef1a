using System;
using System.Windows.Forms;

/// <summary>
/// Members of newer .NET that the program's code calls and .NET Framework 4.8 does not have.
/// </summary>
internal static class NetFrameworkExtensions
{
    /// <summary>
    /// The hint of an empty text box, kept as the control's accessible description.
    /// </summary>
    extension(TextBox textBox)
    {
        public string PlaceholderText
        {
            get => textBox.AccessibleDescription;
            set => textBox.AccessibleDescription = value;
        }
    }

    extension(FolderBrowserDialog folderBrowserDialog)
    {
        public string InitialDirectory
        {
            get => folderBrowserDialog.SelectedPath;
            set => folderBrowserDialog.SelectedPath = value;
        }
    }

    extension(string value)
    {
        public string[] Split(string separator, StringSplitOptions options) => value.Split(new[] { separator }, options);
    }
}
