using System.Collections.Generic;

namespace Talritix.ObjectRepositories
{
    /// <summary>
    /// The recorded pages of one configuration, looked up by page name.
    /// </summary>
    public class ObjectRepository
    {
        public List<ObjectRepositoryPage> Pages { get; set; } = new List<ObjectRepositoryPage>();

        public bool IsPageAdded(string name)
        {
            return Pages.Exists(t => t.Name == name);
        }

        public void DeletePage(string name)
        {
            Pages.RemoveAll(t => t.Name == name);
        }

        public void AddPage(ObjectRepositoryPage page)
        {
            Pages.Add(page);
        }
    }
}
