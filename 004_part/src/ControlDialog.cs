using Talritix.Configurations;
using Talritix.ObjectRepositories;

internal class ControlDialog : DialogBase
{
    public ControlDialog(Configuration configuration, ObjectRepository objectRepository, ObjectRepositoryControl objectRepositoryControl, bool topMost) { }

}
