namespace Talritix.ObjectRepositories
{
    /// <summary>
    /// The locator strategies; LocatorFactory maps each name to a Selenium By.
    /// </summary>
    public enum ControlHows
    {
        Id,
        Name,
        ClassName,
        CssSelector,
        XPath
    }

    /// <summary>
    /// One type per Web* template of the code generators; Generic is the plain WebControl and Null
    /// marks a control that only serves a synchronizer.
    /// </summary>
    public enum ControlTypes
    {
        Generic,
        Button,
        CheckBox,
        ComboBox,
        Link,
        ListBox,
        RadioButton,
        Table,
        Text,
        TextBox,
        Null
    }

    public enum SynchronizerTypes
    {
        css,
        TitleContains,
        UrlContains,
        XObjectExists
    }

    /// <summary>
    /// The names of the page dialog's tabs.
    /// </summary>
    public enum ObjectTypes
    {
        Synchronizers,
        Members,
        Controls
    }
}
