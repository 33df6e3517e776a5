// Migrate the checked folders to an Exchange server, Office 365 or Gmail.
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using QuadeRio;
using Xunit;
using static WizardHost;

public class WizardMigrateTests : IDisposable
{
    const string Alice = "alice@example.test", Bob = "bob@example.test", Carol = "carol@example.test";
    readonly string standIn = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
    int source = 2, sourcePort = TestMail.ImapPort;

    public WizardMigrateTests()
    {
        Environment.SetEnvironmentVariable("QUADERIO_STANDIN", standIn);
    }

    public void Dispose()
    {
        Environment.SetEnvironmentVariable("QUADERIO_STANDIN", null);
        Directory.Delete(standIn, true);
    }

    string Mailbox(string address)
    {
        string mailbox = Directory.CreateDirectory(Path.Combine(standIn, "exchange", address)).FullName;
        File.WriteAllText(Path.Combine(mailbox, ".password"), "pw");
        return mailbox;
    }

    static string[] Files(string folder)
    {
        return Directory.GetFiles(folder, "*.eml").Select(File.ReadAllText).ToArray();
    }

    /// <summary>
    /// Signs in to alice's dovecot account, checks the named folders and presses Start with the
    /// type chosen; returns on the destination page once the folders are prepared.
    /// </summary>
    void Prepare(Wizard wizard, int type, params string[] folders)
    {
        Set(wizard, "appDataPath", standIn);
        Set(wizard, "strLogFolderPath", standIn);
        Assert.Equal("Signed in", SignIn.As(wizard, source, "127.0.0.1", sourcePort, Alice, TestMail.Password));
        foreach (TreeNode node in Get<TreeView>(wizard, "folderTreeView").Nodes.Cast<TreeNode>().SelectMany(Flatten))
            node.Checked = folders.Contains(node.Text.Split('!')[0]);
        Get<ComboBox>(wizard, "combboxType").SelectedIndex = type;
        TabControl tabs = Get<TabControl>(wizard, "wizardTabControl");
        tabs.SelectedTab = Get<TabPage>(wizard, "optionsTabPage");
        Pump();
        Get<Button>(wizard, "btnStartSave").PerformClick();
        Assert.True(PumpUntil(() => !Get<BackgroundWorker>(wizard, "backgroupInsertSQL").IsBusy));
        Pump();
        tabs.SelectedTab = Get<TabPage>(wizard, "serverTabPage");
        Pump();
    }

    /// <summary>
    /// Types the destination account and presses run; returns when the migration has ended.
    /// </summary>
    static void Run(Wizard wizard, string user, string password = "pw")
    {
        Get<TextBox>(wizard, "ExchangeUser").Text = user;
        Get<TextBox>(wizard, "ExchangePassword").Text = password;
        Get<TextBox>(wizard, "txtExchangeServerTOW").Text = "127.0.0.1";
        Set(wizard, "thread_async", null);
        Get<Button>(wizard, "btnWizRun").PerformClick();
        Assert.True(PumpUntil(() => Get<Thread>(wizard, "thread_async")?.IsAlive != true && !Get<BackgroundWorker>(wizard, "bgWorkerOffice365").IsBusy));
        Pump();
    }

    static void Choose(Wizard wizard, string mailbox)
    {
        ContextMenuStrip menu = Get<ContextMenuStrip>(wizard, "mappingContextMenuStrip");
        menu.Show(Get<DataGridView>(wizard, "mappingDataGridView"), Point.Empty);
        menu.Items.Cast<ToolStripItem>().Single(i => i.Text == mailbox).PerformClick();
        menu.Close();
    }

    [Fact]
    public void ExchangeServerMigrationKeepsThePathsAndGoesToTheMappedMailbox()
    {
        TestMail.Reset(Alice, "Work|Plan|2026-01-05", "Work/Sub|Detail|2026-01-06", "Work/Sub|More|2026-01-07", "Other|Skipped|2026-01-08");
        string bob = Mailbox(Bob), carol = Mailbox(Carol);
        using (Wizard wizard = Open())
        using (MessageBoxes boxes = AnswerMessageBoxes())
        {
            Prepare(wizard, 28, "Work", "Sub");
            Run(wizard, Bob);
            Assert.Contains("Subject: Plan", Assert.Single(Files(Path.Combine(bob, "Work"))));
            Assert.Equal(2, Files(Path.Combine(bob, "Work", "Sub")).Length);
            Assert.False(Directory.Exists(Path.Combine(bob, "Other")));
            string log = File.ReadAllText(Path.Combine(standIn, "Backuplog.csv"));
            Assert.Contains("Work,1,1" + Environment.NewLine, log);
            Assert.Contains("Work/Sub,2,2" + Environment.NewLine, log);

            Get<CheckBox>(wizard, "chbdetectmailbox").Checked = true;
            Run(wizard, Bob);
            ContextMenuStrip menu = Get<ContextMenuStrip>(wizard, "mappingContextMenuStrip");
            Assert.Equal(new[] { Bob, Carol, "69802" }, menu.Items.Cast<ToolStripItem>().Select(i => i.Text));
            DataGridView grid = Get<DataGridView>(wizard, "mappingDataGridView");
            Assert.Equal(Alice, grid.Rows[0].Cells[0].Value);
            grid.CurrentCell = grid.Rows[0].Cells[1];
            Choose(wizard, Carol);
            Assert.Equal(Carol, grid.Rows[0].Cells[1].Value);
            Choose(wizard, "69802");
            Assert.Equal("", grid.Rows[0].Cells[1].Value);
            Choose(wizard, Carol);

            Run(wizard, Bob);
            Assert.Single(Files(Path.Combine(carol, "Work")));
            Assert.Equal(2, Files(Path.Combine(carol, "Work", "Sub")).Length);
            Assert.Single(Files(Path.Combine(bob, "Work")));
            Assert.Empty(boxes.Texts);
        }
    }

    [Fact]
    public void AChilkatSourceMigratesThroughItsTlsSession()
    {
        TestMail.Reset(Alice, "Work|Plan|2026-01-05");
        string bob = Mailbox(Bob);
        source = 19;
        sourcePort = TestMail.ImapsPort;
        using (Wizard wizard = Open())
        using (MessageBoxes boxes = AnswerMessageBoxes())
        {
            Prepare(wizard, 28, "Work");
            Run(wizard, Bob);
            Assert.Contains("Subject: Plan", Assert.Single(Files(Path.Combine(bob, "Work"))));
            Assert.Empty(boxes.Texts);
        }
    }

    [Fact]
    public void GmailDestinationImportsWithTheStoredToken()
    {
        TestMail.Reset(Alice, "Work|Plan|2026-01-05");
        using (Wizard wizard = Open())
        using (MessageBoxes boxes = AnswerMessageBoxes())
        {
            Prepare(wizard, 20, "Work");
            StoreGmailToken(standIn + "91669", Carol);
            Run(wizard, Carol);
            Assert.Contains("Subject: Plan", Assert.Single(Files(Path.Combine(standIn, "google", Carol, "Work"))));
            Assert.Empty(boxes.Texts);

            // An email that cannot be imported is named in the log by its subject.
            string label = Path.Combine(standIn, "google", Carol, "Work");
            Directory.Delete(label, true);
            File.WriteAllText(label, "");
            Run(wizard, Carol);
            Assert.Contains("Work,Plan" + Environment.NewLine, File.ReadAllText(Path.Combine(standIn, "Backuplog.csv")));
        }
    }

    [Fact]
    public void DestinationSignInFailuresShowAMessageAndReset()
    {
        Mailbox(Bob);
        using (Wizard wizard = Open())
        using (MessageBoxes boxes = AnswerMessageBoxes())
        {
            Get<TabControl>(wizard, "wizardTabControl").SelectedTab = Get<TabPage>(wizard, "serverTabPage");
            Get<ComboBox>(wizard, "combboxType").SelectedIndex = 28;
            Get<Button>(wizard, "btnWizRun").Text = "";
            Run(wizard, Bob, "wrong");
            Assert.Single(boxes.Texts);
            Assert.Null(Get<object>(wizard, "Client"));
            Assert.Equal("15698", Get<Button>(wizard, "btnWizRun").Text);

            Get<ComboBox>(wizard, "combboxType").SelectedIndex = 19;
            Get<Button>(wizard, "btnWizRun").Text = "";
            Run(wizard, Bob);
            Assert.True(PumpUntil(() => boxes.Texts.Count == 2));
            Assert.Null(Get<object>(wizard, "destinationPublicClientApp"));
            Assert.Equal("15698", Get<Button>(wizard, "btnWizRun").Text);

            // A server that fails its first request once the client is made starts no migration.
            File.WriteAllText(Path.Combine(Mailbox(Carol), "Inbox"), "");
            Get<ComboBox>(wizard, "combboxType").SelectedIndex = 28;
            Run(wizard, Carol);
            Assert.Equal(3, boxes.Texts.Count);
        }
    }

    [Fact]
    public void FolderNamesFollowTheChosenLanguage()
    {
        using (Wizard wizard = Open())
        {
            object[] name = { "38280" };
            Assert.Equal("", Call(wizard, "GetLocalizedFolderName", name));
            Get<ComboBox>(wizard, "languageComboBox").SelectedIndex = 0;
            Assert.Equal("38280", Call(wizard, "GetLocalizedFolderName", name));
            Assert.Equal("39289", name[0]);
            object[] names = { "39262", "39289", "39300", "39313", "39326", "238", "391" };
            Call(wizard, "Setfoldername", names);
            Assert.Equal(new object[] { "38245", "38280", "38301", "38324", "38343", "38374", "38387" }, names);
        }
    }
}
