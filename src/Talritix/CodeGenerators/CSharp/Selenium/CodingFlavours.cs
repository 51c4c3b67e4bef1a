/*
 * Defines an internal enumeration with one member, Selenium, whose value is 0.
 */
namespace Talritix.CodeGenerators.CSharp.Selenium
{
    enum CodingFlavours
    {
        Selenium
    }
}
