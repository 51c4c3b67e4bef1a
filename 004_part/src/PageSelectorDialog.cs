using Talritix.Configurations;
using Talritix.ObjectRepositories;

internal class PageSelectorDialog : DialogBase
{
    public PageSelectorDialog(ObjectRepository objectRepository, bool topMost) { }
    public string PageName { get; private set; }
}
