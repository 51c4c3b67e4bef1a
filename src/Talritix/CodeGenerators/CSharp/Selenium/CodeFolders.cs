/*
 * Defines an internal enumeration whose two members, Models and Pages, take the values 0 and 1.
 */
namespace Talritix.CodeGenerators.CSharp.Selenium
{
    enum CodeFolders
    {
        Models,
        Pages
    }
}
