/*
 * Builds the built-in set of element-matching templates, each in Category "Standard", that a page
 * repository can be seeded with. Each entry pairs a locator strategy name with a search template
 * containing $-prefixed placeholders, plus a comma-separated list of the tag names it applies to.
 * Every call allocates a fresh list of new objects, so changing the result does not affect later
 * calls.
 */
using System.Collections.Generic;
using Talritix.Enrollers;
using Talritix.ObjectRepositories;

internal class DefaultEnrollerPatterns
{
    /// <summary>
    /// Returns 28 patterns in a fixed order: link and button text patterns first, then title and
    /// image patterns, id and name patterns for form fields and tables, input attribute
    /// combinations, table and heading patterns, and finally label-based patterns. SearchHow holds
    /// the ControlHows member name as a string, which is the same form LocatorFactory.CreateLocator
    /// compares against.
    /// </summary>
    internal static List<EnrollerPattern> GetStandardPatterns()
    {
        List<EnrollerPattern> enrollerPatterns = new List<EnrollerPattern>();

        // In a predicate, text()='$text' compares only the text nodes that are direct children of
        // the element, so a button whose label sits inside a nested span does not match.
        enrollerPatterns.Add(new EnrollerPattern()
        {
            Description = "Unique TagName with Text",
            Category = "Standard",
            SearchHow = ControlHows.XPath.ToString(),
            SearchUsing = "//$tagname[text()='$text']",
            TagName = "a, button"
        });

        // normalize-space() works on the element's full string value, including descendant text,
        // trimmed and with inner whitespace runs collapsed, so "  Save \n Draft " matches a $text
        // of "Save Draft".
        enrollerPatterns.Add(new EnrollerPattern()
        {
            Description = "Unique TagName with NormalizeSpace Text",
            Category = "Standard",
            SearchHow = ControlHows.XPath.ToString(),
            SearchUsing = "//$tagname[normalize-space()='$text']",
            TagName = "a, button"
        });

        // In contains(), text() is converted to the string of its first child text node only, so
        // text that comes after a nested element is not searched.
        enrollerPatterns.Add(new EnrollerPattern()
        {
            Description = "Unique TagName Contains Text",
            Category = "Standard",
            SearchHow = ControlHows.XPath.ToString(),
            SearchUsing = "//$tagname[contains(text(),'$text')]",
            TagName = "a, button"
        });

        // A substring match on the whole normalized text, which makes it the loosest of the four
        // text patterns.
        enrollerPatterns.Add(new EnrollerPattern()
        {
            Description = "Unique TagName Contains NormalizeSpace Text",
            Category = "Standard",
            SearchHow = ControlHows.XPath.ToString(),
            SearchUsing = "//$tagname[contains(normalize-space(),'$text')]",
            TagName = "a, button"
        });

        // These four variants repeat the four above but wrap the literal in double quotes, so a
        // $text containing an apostrophe, such as Don't, still forms a valid XPath string literal.
        enrollerPatterns.Add(new EnrollerPattern()
        {
            Description = "Unique TagName with Text with Single Quotes",
            Category = "Standard",
            SearchHow = ControlHows.XPath.ToString(),
            SearchUsing = "//$tagname[text()=\"$text\"]",
            TagName = "a, button"
        });

        enrollerPatterns.Add(new EnrollerPattern()
        {
            Description = "Unique TagName with NormalizeSpace Text with Single Quotes",
            Category = "Standard",
            SearchHow = ControlHows.XPath.ToString(),
            SearchUsing = "//$tagname[normalize-space()=\"$text\"]",
            TagName = "a, button"
        });

        enrollerPatterns.Add(new EnrollerPattern()
        {
            Description = "Unique TagName Contains Text with Single Quotes",
            Category = "Standard",
            SearchHow = ControlHows.XPath.ToString(),
            SearchUsing = "//$tagname[contains(text(),\"$text\")]",
            TagName = "a, button"
        });

        enrollerPatterns.Add(new EnrollerPattern()
        {
            Description = "Unique TagName Contains NormalizeSpace Text with Single Quotes",
            Category = "Standard",
            SearchHow = ControlHows.XPath.ToString(),
            SearchUsing = "//$tagname[contains(normalize-space(),\"$text\")]",
            TagName = "a, button"
        });

        // The title patterns fill $title; the two image variants match the link or button through
        // a direct img child rather than through its own attributes.
        enrollerPatterns.Add(new EnrollerPattern()
        {
            Description = "Unique TagName with Title Attribute",
            Category = "Standard",
            SearchHow = ControlHows.XPath.ToString(),
            SearchUsing = "//$tagname[@title='$title']",
            TagName = "a, button"
        });

        enrollerPatterns.Add(new EnrollerPattern()
        {
            Description = "Unique TagName with Image Title Attribute",
            Category = "Standard",
            SearchHow = ControlHows.XPath.ToString(),
            SearchUsing = "//$tagname[img[@title='$title']]",
            TagName = "a, button"
        });

        // This pattern matches the image's alt attribute, but the value still comes from the
        // $title placeholder.
        enrollerPatterns.Add(new EnrollerPattern()
        {
            Description = "Unique TagName with Image Alt Title Attribute",
            Category = "Standard",
            SearchHow = ControlHows.XPath.ToString(),
            SearchUsing = "//$tagname[img[@alt='$title']]",
            TagName = "a, button"
        });

        // The Id and Name strategies take the bare attribute value rather than an XPath, so
        // SearchUsing is only the placeholder.
        enrollerPatterns.Add(new EnrollerPattern()
        {
            Description = "Unique Id Attribute",
            Category = "Standard",
            SearchHow = ControlHows.Id.ToString(),
            SearchUsing = "$id",
            TagName = "input, textarea, select, table"
        });

        enrollerPatterns.Add(new EnrollerPattern()
        {
            Description = "Unique Name Attribute",
            Category = "Standard",
            SearchHow = ControlHows.Name.ToString(),
            SearchUsing = "$name",
            TagName = "input, textarea, select, table"
        });

        // XPath versions of the two patterns above, which also require the tag name to match.
        enrollerPatterns.Add(new EnrollerPattern()
        {
            Description = "Unique TagName with Id Attribute",
            Category = "Standard",
            SearchHow = ControlHows.XPath.ToString(),
            SearchUsing = "//$tagname[@id='$id']",
            TagName = "input, textarea, select, table"
        });

        enrollerPatterns.Add(new EnrollerPattern()
        {
            Description = "Unique TagName with Name Attribute",
            Category = "Standard",
            SearchHow = ControlHows.XPath.ToString(),
            SearchUsing = "//$tagname[@name='$name']",
            TagName = "input, textarea, select, table"
        });

        // The combined-attribute patterns apply only to input, where type, name and value can each
        // repeat; for two radio inputs that share name "size", adding @value='L' singles out one
        // of them.
        enrollerPatterns.Add(new EnrollerPattern()
        {
            Description = "Unique TagName with Type and Name Attributes",
            Category = "Standard",
            SearchHow = ControlHows.XPath.ToString(),
            SearchUsing = "//$tagname[@type='$type' and @name='$name']",
            TagName = "input"
        });

        enrollerPatterns.Add(new EnrollerPattern()
        {
            Description = "Unique TagName with Name Type and Value Attributes",
            Category = "Standard",
            SearchHow = ControlHows.XPath.ToString(),
            SearchUsing = "//$tagname[@name='$name' and @type='$type' and @value='$value']",
            TagName = "input"
        });

        enrollerPatterns.Add(new EnrollerPattern()
        {
            Description = "Unique TagName with Type and Value Attributes",
            Category = "Standard",
            SearchHow = ControlHows.XPath.ToString(),
            SearchUsing = "//$tagname[@type='$type' and @value='$value']",
            TagName = "input"
        });

        // "//$tagname" alone matches every table in the document, so the bare-tag pattern can only
        // be unique on a page with a single table.
        enrollerPatterns.Add(new EnrollerPattern()
        {
            Description = "Unique Table TagName with Role Attribute",
            Category = "Standard",
            SearchHow = ControlHows.XPath.ToString(),
            SearchUsing = "//$tagname[@role='$role']",
            TagName = "table"
        });

        enrollerPatterns.Add(new EnrollerPattern()
        {
            Description = "Unique Table TagName without Attributes",
            Category = "Standard",
            SearchHow = ControlHows.XPath.ToString(),
            SearchUsing = "//$tagname",
            TagName = "table"
        });

        // Only h1 is listed, and [text()] just requires at least one child text node, so no text
        // value is embedded in the expression.
        enrollerPatterns.Add(new EnrollerPattern()
        {
            Description = "Unique Heading TagName with Text",
            Category = "Standard",
            SearchHow = ControlHows.XPath.ToString(),
            SearchUsing = "//$tagname[text()]",
            TagName = "h1"
        });

        // The label patterns reach the field through its label; "/$tagname" selects a direct child
        // of the label, as when the field is nested inside it.
        enrollerPatterns.Add(new EnrollerPattern()
        {
            Description = "Unique Parent Label Text with Subsequent TagName",
            Category = "Standard",
            SearchHow = ControlHows.XPath.ToString(),
            SearchUsing = "//label[text()='$label']/$tagname",
            TagName = "input, textarea, select"
        });

        enrollerPatterns.Add(new EnrollerPattern()
        {
            Description = "Unique Parent Label NormalizeSpace Text with Subsequent TagName",
            Category = "Standard",
            SearchHow = ControlHows.XPath.ToString(),
            SearchUsing = "//label[normalize-space()='$label']/$tagname",
            TagName = "input, textarea, select"
        });

        // preceding-sibling:: matches every earlier sibling with that tag, not only the one
        // directly before the label.
        enrollerPatterns.Add(new EnrollerPattern()
        {
            Description = "Unique Parent Label with Preceding Sibling TagName",
            Category = "Standard",
            SearchHow = ControlHows.XPath.ToString(),
            SearchUsing = "//label[text()='$label']/preceding-sibling::$tagname",
            TagName = "input, textarea, select"
        });

        enrollerPatterns.Add(new EnrollerPattern()
        {
            Description = "Unique Parent NormalizeSpace Label with Preceding Sibling TagName",
            Category = "Standard",
            SearchHow = ControlHows.XPath.ToString(),
            SearchUsing = "//label[normalize-space()='$label']/preceding-sibling::$tagname",
            TagName = "input, textarea, select"
        });

        // following-sibling:: likewise matches every later sibling with that tag, not only the
        // next one.
        enrollerPatterns.Add(new EnrollerPattern()
        {
            Description = "Unique Parent Label with Following Sibling TagName",
            Category = "Standard",
            SearchHow = ControlHows.XPath.ToString(),
            SearchUsing = "//label[text()='$label']/following-sibling::$tagname",
            TagName = "input, textarea, select"
        });

        enrollerPatterns.Add(new EnrollerPattern()
        {
            Description = "Unique Parent NormalizeSpace Label with Following Sibling TagName",
            Category = "Standard",
            SearchHow = ControlHows.XPath.ToString(),
            SearchUsing = "//label[normalize-space()='$label']/following-sibling::$tagname",
            TagName = "input, textarea, select"
        });

        // The aria-label pattern also fills the $label placeholder, so one label value feeds both
        // this pattern and the label-element patterns.
        enrollerPatterns.Add(new EnrollerPattern()
        {
            Description = "Unique TagName with Aria Label Text",
            Category = "Standard",
            SearchHow = ControlHows.XPath.ToString(),
            SearchUsing = "//$tagname[@aria-label='$label']",
            TagName = "input, textarea, select"
        });

        return enrollerPatterns;
    }
}
