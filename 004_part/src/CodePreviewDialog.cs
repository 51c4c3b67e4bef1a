using Talritix.Configurations;
using Talritix.ObjectRepositories;

internal class CodePreviewDialog : DialogBase
{
    public CodePreviewDialog(bool topMost) { }
    public void AddReport(string title, string codingLanguage, string code) { }
}
