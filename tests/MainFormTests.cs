/*
 * Checks the main window and the settings store. One test writes a two-page configuration to a
 * temporary file, opens it in a MainForm and reads the page list back from its controls. The other
 * points the settings store at a fresh path and reads values back through new instances.
 */
using System.IO;
using System.Windows.Forms;
using Talritix.Configurations;
using Talritix.ObjectRepositories;
using Xunit;

// The tests share SettingsStore.FilePath and one display.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MainFormTests
{
    [Fact]
    public void MainFormOpensAConfigurationAndListsItsPages()
    {
        ObjectRepository objectRepository = new ObjectRepository();
        objectRepository.AddPage(ObjectRepositoryTests.CreatePage("LoginPage", null));
        objectRepository.AddPage(ObjectRepositoryTests.CreatePage("HomePage", "LoginPage"));
        string path = Path.GetTempFileName();
        ConfigurationFile.Write(path, new Configuration { Company = "Acme", Project = "Calendar" }, objectRepository);

        using (MainForm mainForm = new MainForm())
        {
            // Find with searchAllChildren true reaches nested controls. The add button is asserted
            // disabled before a configuration is opened and enabled after.
            Button buttonAdd = (Button)mainForm.Controls.Find("buttonAdd", true)[0];
            Assert.False(buttonAdd.Enabled);

            mainForm.OpenConfiguration(path);

            ListView listViewPages = (ListView)mainForm.Controls.Find("listViewPages", true)[0];
            // Rows follow the order the pages were added, and column 1 holds the page name.
            Assert.Equal(new[] { "LoginPage", "HomePage" }, new[] { listViewPages.Items[0].SubItems[1].Text, listViewPages.Items[1].SubItems[1].Text });
            // HomePage was built with LoginPage as its base, member page and control target, and
            // its row shows LoginPage in column 4.
            Assert.Equal("LoginPage", listViewPages.Items[1].SubItems[4].Text);
            Assert.True(buttonAdd.Enabled);
        }

        File.Delete(path);
    }

    [Fact]
    public void SettingsStoreKeepsAValueBetweenInstances()
    {
        string filePath = SettingsStore.FilePath;
        // A random folder under the temp path means the store starts with no file. The old path is
        // put back at the end.
        SettingsStore.FilePath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "settings.txt");

        new SettingsStore().Set("SolutionPath", "/tmp/a=b");

        // The value contains '=' and must come back whole. A key that was never set returns the
        // default passed to Get.
        Assert.Equal("/tmp/a=b", new SettingsStore().Get("SolutionPath", "none"));
        Assert.Equal("none", new SettingsStore().Get("CodingFlavour", "none"));
        SettingsStore.FilePath = filePath;
    }
}
