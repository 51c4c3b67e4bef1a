/*
 * Holds one recorded page's settings and its three ordered lists (synchronizers, members and
 * controls), with add, lookup, delete and swap calls for each list. A lookup returns the first
 * stored item whose matched fields equal those of the item given, so an equal copy built by a
 * dialog finds the stored instance. Deleting and swapping change the stored lists in place, and
 * renaming a control also updates every XObjectExists synchronizer that names it.
 */
using System.Collections.Generic;

namespace Talritix.ObjectRepositories
{
    /// <summary>
    /// One recorded page. Lookups match on the fields that the page dialog fills in for that call:
    /// synchronizers on How and Using, members on Name and Page, controls on Name, Type, How and
    /// Using.
    /// </summary>
    public class ObjectRepositoryPage
    {
        public string Name { get; set; }

        public string Title { get; set; }

        public string Url { get; set; }

        public string Base { get; set; }

        public bool Model { get; set; }

        /// <summary>
        /// The lists start empty so that a new page can be filled at once, and the setters let the
        /// enroller replace a whole list.
        /// </summary>
        public List<ObjectRepositorySynchronizer> Synchronizers { get; set; } = new List<ObjectRepositorySynchronizer>();

        public List<ObjectRepositoryMember> Members { get; set; } = new List<ObjectRepositoryMember>();

        public List<ObjectRepositoryControl> Controls { get; set; } = new List<ObjectRepositoryControl>();

        public bool IsSynchronizerAdded(ObjectRepositorySynchronizer synchronizer)
        {
            return GetSynchronizer(synchronizer) != null;
        }

        /// <summary>
        /// Appends without a duplicate check; IsSynchronizerAdded is the check for that.
        /// </summary>
        public void AddSynchronizer(ObjectRepositorySynchronizer synchronizer)
        {
            Synchronizers.Add(synchronizer);
        }

        public ObjectRepositorySynchronizer GetSynchronizer(ObjectRepositorySynchronizer synchronizer)
        {
            return Synchronizers.Find(t => t.How == synchronizer.How && t.Using == synchronizer.Using);
        }

        public void DeleteSynchronizer(ObjectRepositorySynchronizer synchronizer)
        {
            // Remove compares by reference, since Equals is not overridden, so the very instance
            // that Find returned is removed; when nothing matches, Find gives null and, unless the
            // list holds a null, nothing is removed.
            Synchronizers.Remove(GetSynchronizer(synchronizer));
        }

        public void SwapSynchronizers(int index1, int index2)
        {
            Swap(Synchronizers, index1, index2);
        }

        public bool IsMemberAdded(ObjectRepositoryMember member)
        {
            return GetMember(member) != null;
        }

        public void AddMember(ObjectRepositoryMember member)
        {
            Members.Add(member);
        }

        public ObjectRepositoryMember GetMember(ObjectRepositoryMember member)
        {
            return Members.Find(t => t.Name == member.Name && t.Page == member.Page);
        }

        /// <summary>
        /// The dialog fills in only Name for a delete.
        /// </summary>
        public void DeleteMember(ObjectRepositoryMember member)
        {
            // Only the first member with that name is removed, whatever its page.
            Members.Remove(Members.Find(t => t.Name == member.Name));
        }

        public void SwapMembers(int index1, int index2)
        {
            Swap(Members, index1, index2);
        }

        public bool IsControlAdded(ObjectRepositoryControl control)
        {
            return GetControl(control) != null;
        }

        public void AddControl(ObjectRepositoryControl control)
        {
            Controls.Add(control);
        }

        public ObjectRepositoryControl GetControl(ObjectRepositoryControl control)
        {
            return Controls.Find(t => t.Name == control.Name && t.Type == control.Type && t.How == control.How && t.Using == control.Using);
        }

        public void DeleteControl(ObjectRepositoryControl control)
        {
            Controls.Remove(GetControl(control));
        }

        public void SwapControls(int index1, int index2)
        {
            Swap(Controls, index1, index2);
        }

        /// <summary>
        /// XObjectExists synchronizers name their control, so they follow the new name.
        /// </summary>
        public void RenameControl(ObjectRepositoryControl control, string newName)
        {
            // The synchronizers are updated before control.Name changes, because the match needs
            // the old name; for example, renaming Caption to Title turns XObjectExists Caption
            // into XObjectExists Title.
            foreach (ObjectRepositorySynchronizer synchronizer in Synchronizers)
            {
                if (synchronizer.How == SynchronizerTypes.XObjectExists.ToString() && synchronizer.Using == control.Name)
                    synchronizer.Using = newName;
            }

            control.Name = newName;
        }

        /// <summary>
        /// An index outside the list throws ArgumentOutOfRangeException; two equal indices leave
        /// the list as it is.
        /// </summary>
        private static void Swap<T>(List<T> items, int index1, int index2)
        {
            (items[index1], items[index2]) = (items[index2], items[index1]);
        }
    }
}
