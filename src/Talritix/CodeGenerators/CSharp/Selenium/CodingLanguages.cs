/*
 * Defines an internal enumeration with one member, CSharp, whose value is 0.
 */
namespace Talritix.CodeGenerators.CSharp.Selenium
{
    enum CodingLanguages
    {
        CSharp
    }
}
