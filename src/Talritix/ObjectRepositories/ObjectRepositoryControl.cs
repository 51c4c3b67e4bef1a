namespace Talritix.ObjectRepositories
{
    /// <summary>
    /// One control of a page: Type is a ControlTypes name, How a ControlHows name, Using the
    /// locator, Target the name of the page that a click on it opens.
    /// </summary>
    public class ObjectRepositoryControl
    {
        public string Name { get; set; }

        public string Type { get; set; }

        public string How { get; set; }

        public string Using { get; set; }

        public string Target { get; set; }

        public override int GetHashCode()
        {
            return (Name + "|" + Type + "|" + How + "|" + Using).GetHashCode();
        }
    }
}
