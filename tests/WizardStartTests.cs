// The wizard: start, launch settings, choose a source.
using System.Collections;
using System.Resources;
using System.Text;
using System.Windows.Forms;
using BrightIdeasSoftware;
using Microsoft.Win32;
using QuadeRio;
using Xunit;
using static WizardHost;

public class WizardStartTests
{
    [Fact]
    public void TheWindowListsTheSourcesInTheirGroupsAndTheDestinations()
    {
        using (Wizard wizard = Open())
        {
            ObjectListView sources = Get<ObjectListView>(wizard, "sourceFormatListView");
            Assert.Equal(93, sources.Items.Count);
            Assert.Single(sources.Groups);
            ListViewGroup group = sources.Groups[0];
            Assert.Equal("85457", group.Header);
            Assert.Equal(93, group.Items.Count);
            Assert.Equal(37, Get<ObjectListView>(wizard, "destFormatListView").Items.Count);
        }
    }

    [Fact]
    public void LaunchSettingsFromTheRegistrySetTheTitleAndScope()
    {
        ResourceManager resources = new ResourceManager("QuadeRio.WizardResources", typeof(Wizard).Assembly);
        byte[] name = Encoding.UTF8.GetBytes(resources.GetString("GShell_PwdStr"));
        for (int i = 0; i < name.Length; i++)
            name[i] ^= 10;
        string subKey = Encoding.UTF8.GetString(name);
        Registry.ClassesRoot.DeleteSubKeyTree(subKey, false);
        using (Wizard wizard = Open())
        {
            Assert.Equal(resources.GetString("GShell_LaunchTitle_1"), wizard.Text);
            Assert.True(Get<bool>(wizard, "foldersOnly"));
        }

        using (RegistryKey key = Registry.ClassesRoot.CreateSubKey(subKey))
        {
            key.SetValue(resources.GetString("GShell_WizPWDName"), "alice@example.test");
            key.SetValue(resources.GetString("GShell_WizFolderName"), resources.GetString("GShell_WizSubFoldersIncluded"));
        }
        try
        {
            using (Wizard wizard = Open())
            {
                Assert.Equal(resources.GetString("GShell_LaunchTitle3_1"), wizard.Text);
                Assert.False(Get<bool>(wizard, "foldersOnly"));
                Assert.True(Get<bool>(wizard, "selectedFoldersOnly"));
                Assert.False(Get<bool>(wizard, "subFoldersIncluded"));
            }
        }
        finally
        {
            Registry.ClassesRoot.DeleteSubKeyTree(subKey, false);
        }
    }

    [Fact]
    public void ChoosingASourceRowSetsUpThePageForThatSource()
    {
        using (Wizard wizard = Open())
        {
            Get<TabControl>(wizard, "wizardTabControl").SelectedTab = Get<TabPage>(wizard, "loginTabPage");
            TextBox password = Get<TextBox>(wizard, "sourcePasswordTextBox");
            TextBox cbAppo2 = Get<TextBox>(wizard, "cbAppo2");

            ChooseSource(wizard, 5);
            Assert.Equal(5, Get<int>(wizard, "iSelectedSource"));
            Assert.False(password.Visible);

            ChooseSource(wizard, 41);
            Assert.True(cbAppo2.Visible);
            Assert.True(password.Visible);

            password.Text = "typed";
            Get<ComboBox>(wizard, "cmbSourceList").SelectedIndex = -1;
            Assert.Equal(-1, Get<int>(wizard, "iSelectedSource"));
            Assert.False(cbAppo2.Visible);
            Assert.Equal("", password.Text);

            // A standard build keeps the general sources even under a special edition's name.
            Set(wizard, "gAppExe", "10758");
            ChooseSource(wizard, 0);
            Assert.Equal(0, Get<int>(wizard, "iSelectedSource"));
        }
    }

    static void ChooseSource(Wizard wizard, int sourceId)
    {
        ObjectListView sources = Get<ObjectListView>(wizard, "sourceFormatListView");
        object row = ((IList)sources.Objects)[sourceId];
        foreach (ListViewItem item in sources.Items)
            item.Selected = item.Tag == row;
        Pump();
    }
}
