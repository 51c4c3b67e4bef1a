using Talritix.Configurations;
using Talritix.ObjectRepositories;

internal class MemberDialog : DialogBase
{
    public MemberDialog(ObjectRepository objectRepository, ObjectRepositoryPage objectRepositoryPage, ObjectRepositoryMember objectRepositoryMember, bool topMost) { }

}
