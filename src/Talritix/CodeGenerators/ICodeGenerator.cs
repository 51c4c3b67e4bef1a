namespace Talritix.CodeGenerators
{
    /// <summary>
    /// Writes a test solution and the code of its recorded pages; the previews return the code of
    /// one page, by name, as GenerateSolution writes it.
    /// </summary>
    public interface ICodeGenerator
    {
        void GenerateSolution();

        string GeneratePagePreview(string pageName);

        string GenerateTestPreview(string pageName);

        string GenerateModelPreview(string pageName);

        string GenerateFactoryPreview(string pageName);
    }
}
