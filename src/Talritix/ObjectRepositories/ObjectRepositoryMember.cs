namespace Talritix.ObjectRepositories
{
    /// <summary>
    /// A page held by another page, e.g. a menu: Name is the property name, Page the page's name.
    /// </summary>
    public class ObjectRepositoryMember
    {
        public string Name { get; set; }

        public string Page { get; set; }
    }
}
