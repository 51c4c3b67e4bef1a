namespace Talritix.ObjectRepositories
{
    /// <summary>
    /// One wait condition of a page: How is a SynchronizerTypes name, Using its argument.
    /// </summary>
    public class ObjectRepositorySynchronizer
    {
        public string How { get; set; }

        public string Using { get; set; }

        public override int GetHashCode()
        {
            return (How + "|" + Using).GetHashCode();
        }
    }
}
