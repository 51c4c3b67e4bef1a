/*
 * Declares internal enums that name a coding language, a flavour, and folder kinds for code and
 * tests.
 */
namespace Talritix.CodeGenerators.CSharp.Playwright
{
    /// <summary>
    /// CSharp is the only member, so it is also this enum's default value of zero.
    /// </summary>
    internal enum CodingLanguages
    {
        CSharp
    }

    internal enum CodingFlavours
    {
        Playwright
    }

    internal enum CodeFolders
    {
        Models,
        Pages
    }

    internal enum TestFolders
    {
        Factories,
        UITests,
        BusinessTests
    }
}
