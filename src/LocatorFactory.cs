/*
 * Turns a strategy name and an expression into a Selenium By locator, and strips Unicode
 * private-use characters (U+E000–U+F8FF) from text.
 */
using OpenQA.Selenium;
using System.Text.RegularExpressions;
using Talritix.ObjectRepositories;

internal static class LocatorFactory
{
    internal static By CreateLocator(string how, string expression)
    {
        if (how == ControlHows.Id.ToString())
            return By.Id(expression);

        if (how == ControlHows.Name.ToString())
            return By.Name(expression);

        if (how == ControlHows.ClassName.ToString())
            return By.ClassName(expression);

        if (how == ControlHows.CssSelector.ToString())
            return By.CssSelector(expression);

        if (how == ControlHows.XPath.ToString())
            return By.XPath(expression);

        // An unrecognised strategy name produces null instead of throwing an exception.
        return null;
    }

    internal static string StripPrivateUseCharacters(string value)
    {
        if (string.IsNullOrWhiteSpace(value))
            return value;

        string privateUseCharacters = @"[\uE000-\uF8FF]";

        value = Regex.Replace(value, privateUseCharacters, "").Trim();

        return value;
    }
}
