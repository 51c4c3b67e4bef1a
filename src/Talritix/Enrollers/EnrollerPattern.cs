/*
 * Holds one matching template plus optional control details; its identity for hashing and equality
 * rests only on Description, Category, SearchHow, SearchUsing and TagName.
 */
using Talritix.ObjectRepositories;

namespace Talritix.Enrollers
{
    public class EnrollerPattern
    {
        public string Description { get; set; }

        public string Category { get; set; }

        public string SearchHow { get; set; }

        public string SearchUsing { get; set; }

        public string TagName { get; set; }

        public bool Active { get; set; }

        public string Name { get; set; }

        public string Type { get; set; }

        public string How { get; set; }

        public string Using { get; set; }

        public string Source { get; set; }

        public string Target { get; set; }

        public string Value { get; set; }

        public EnrollerPattern()
        {
            // New patterns start out active.
            Active = true;
        }

        public override int GetHashCode()
        {
            // Hashes the concatenation of the five fields, so a Description of "ab" with a
            // Category of "c" hashes the same as "a" with "bc"; Equals still tells them apart.
            return (Description + Category + SearchHow + SearchUsing + TagName).GetHashCode();
        }

        public override bool Equals(object obj)
        {
            return obj is EnrollerPattern other && Description == other.Description && Category == other.Category && SearchHow == other.SearchHow && SearchUsing == other.SearchUsing && TagName == other.TagName;
        }
    }
}
