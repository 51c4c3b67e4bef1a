using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;
using OpenQA.Selenium;
using Talritix.CodeGenerators;
using Talritix.ObjectRepositories;

namespace Talritix.Enrollers
{
    /// <summary>
    /// A control as the recorder builds it from one page element: the first enroller pattern that
    /// locates exactly that element gives How and Using, the element gives Type and Name.
    /// </summary>
    public class PageControl : ObjectRepositoryControl
    {
        /// <summary>
        /// Reads in one call the attribute values the placeholders need. The label is a parent
        /// label or one whose for is the id (both are in the element's labels), else aria-label;
        /// only the label's own text nodes count, so a select's options stay out of it.
        /// </summary>
        private const string ValuesScript =
            "var e = arguments[0], a = function (n) { return e.getAttribute(n) || ''; }, i = e.querySelector('img');" +
            "var l = e.parentElement && e.parentElement.tagName == 'LABEL' ? e.parentElement : (e.labels && e.labels[0]);" +
            "return { id: a('id'), name: a('name'), type: a('type'), value: a('value'), role: a('role'), multiple: e.hasAttribute('multiple') ? 'multiple' : ''," +
            " title: a('title') || (i ? i.getAttribute('title') || i.getAttribute('alt') || '' : '')," +
            " label: l ? Array.from(l.childNodes).filter(function (n) { return n.nodeType == 3; }).map(function (n) { return n.data; }).join(' ').replace(/\\s+/g, ' ').trim() : a('aria-label') };";

        /// <summary>
        /// Tries the active patterns for the element's tag in list order. A pattern whose
        /// placeholders need a blank value is skipped; with isExhaustive an XPath that finds none
        /// or several elements is tried again inside containerXPath.
        /// </summary>
        internal void SetBasedOnEnrollerPatterns(IWebDriver webDriver, IWebElement webElement, bool isExhaustive, string containerXPath, List<EnrollerPattern> enrollerPatterns)
        {
            string tagName = webElement.TagName.ToLowerInvariant();

            Dictionary<string, string> values = ((Dictionary<string, object>)((IJavaScriptExecutor)webDriver).ExecuteScript(ValuesScript, webElement))
                .ToDictionary(t => t.Key, t => t.Value as string ?? "");

            values["tagname"] = tagName;
            values["text"] = LocatorFactory.StripPrivateUseCharacters(webElement.Text) ?? "";

            foreach (EnrollerPattern enrollerPattern in enrollerPatterns.Where(t => t.Active && (t.TagName ?? "").Split(',').Any(n => n.Trim() == tagName)))
            {
                bool isBlank = false;

                string searchUsing = Regex.Replace(enrollerPattern.SearchUsing ?? "", @"\$(tagname|text|title|id|name|type|value|role|label)", match =>
                {
                    isBlank |= string.IsNullOrWhiteSpace(values[match.Groups[1].Value]);
                    return values[match.Groups[1].Value];
                });

                if (isBlank)
                    continue;

                int count = CountElements(webDriver, webElement, enrollerPattern.SearchHow, searchUsing);

                if (count != 1 && isExhaustive && enrollerPattern.SearchHow == ControlHows.XPath.ToString())
                {
                    searchUsing = containerXPath + searchUsing;
                    count = CountElements(webDriver, webElement, enrollerPattern.SearchHow, searchUsing);
                }

                if (count != 1)
                    continue;

                How = enrollerPattern.SearchHow;
                Using = searchUsing;
                break;
            }

            Type = GetControlType(tagName, values["type"].ToLowerInvariant(), values["multiple"]).ToString();

            string caption = new[] { values["label"], values["text"], values["title"], values["name"], values["id"] }.FirstOrDefault(t => !string.IsNullOrWhiteSpace(t));

            Name = CodeGeneratorUtilities.PascalCase(caption) + Type;
        }

        /// <summary>
        /// Returns the number of elements the locator finds, or 0 when the one it finds is another
        /// element or the locator cannot be built (unknown How, invalid XPath).
        /// </summary>
        private static int CountElements(IWebDriver webDriver, IWebElement webElement, string how, string searchUsing)
        {
            By locator = LocatorFactory.CreateLocator(how, searchUsing);

            if (locator == null)
                return 0;

            try
            {
                ReadOnlyCollection<IWebElement> webElements = webDriver.FindElements(locator);

                return webElements.Count == 1 && !webElements[0].Equals(webElement) ? 0 : webElements.Count;
            }
            catch (WebDriverException)
            {
                return 0;
            }
        }

        private static ControlTypes GetControlType(string tagName, string type, string multiple)
        {
            switch (tagName)
            {
                case "a":
                    return ControlTypes.Link;
                case "button":
                    return ControlTypes.Button;
                case "select":
                    return multiple == "" ? ControlTypes.ComboBox : ControlTypes.ListBox;
                case "table":
                    return ControlTypes.Table;
                case "h1":
                    return ControlTypes.Text;
                case "textarea":
                    return ControlTypes.TextBox;
                case "input":
                    if (type == "button" || type == "submit" || type == "reset")
                        return ControlTypes.Button;
                    if (type == "checkbox")
                        return ControlTypes.CheckBox;
                    if (type == "radio")
                        return ControlTypes.RadioButton;
                    return ControlTypes.TextBox;
                default:
                    return ControlTypes.Generic;
            }
        }

        /// <summary>
        /// A control is kept only when its name can be a class member name and a locator was
        /// found.
        /// </summary>
        internal bool IsValid()
        {
            return CodeGeneratorUtilities.IsValidClassName(Name) && !string.IsNullOrWhiteSpace(How) && !string.IsNullOrWhiteSpace(Using);
        }
    }
}
