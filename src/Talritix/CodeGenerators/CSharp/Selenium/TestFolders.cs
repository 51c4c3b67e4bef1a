/*
 * Defines an internal enumeration of three members, valued 0, 1 and 2 in declaration order.
 */
namespace Talritix.CodeGenerators.CSharp.Selenium
{
    enum TestFolders
    {
        Factories,
        UITests,
        BusinessTests
    }
}
