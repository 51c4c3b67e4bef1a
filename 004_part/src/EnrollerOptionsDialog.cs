using Talritix.Configurations;
using Talritix.ObjectRepositories;

internal class EnrollerOptionsDialog : DialogBase
{
    public EnrollerOptionsDialog(Configuration configuration, ObjectRepositoryPage objectRepositoryPage, bool add) { }
    public string ControlNameLocator { get; private set; }
    public string IncludeControlsLocator { get; private set; }
    public string ExcludeControlsLocator { get; private set; }
    public bool PrependControlsLocator { get; private set; }
    public bool MergeControls { get; private set; }
    public bool AppendSelector { get; private set; }
}
