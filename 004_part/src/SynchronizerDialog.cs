using Talritix.Configurations;
using Talritix.ObjectRepositories;

internal class SynchronizerDialog : DialogBase
{
    public SynchronizerDialog(ObjectRepositoryPage objectRepositoryPage, ObjectRepositorySynchronizer objectRepositorySynchronizer, bool topMost) { }

}
