// Upload .msg files and a PST to the signed-in account (StartProcess, Cloud route).
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using MailKit;
using MailKit.Net.Imap;
using MailKit.Security;
using QuadeRio;
using Xunit;
using static WizardHost;

public class WizardUploadTests : IDisposable
{
    const string Alice = "alice@example.test", Bob = "bob@example.test";
    readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;

    public void Dispose()
    {
        Directory.Delete(dir, true);
    }

    static void WriteMsg(string folder, string subject)
    {
        Directory.CreateDirectory(folder);
        using (var email = new MsgKit.Email(new MsgKit.Sender("sender@example.test", "Sender"), subject))
        {
            email.Recipients.AddTo(Alice, "Alice");
            email.BodyText = subject + " body";
            email.SentOn = new DateTime(2026, 1, 5, 10, 0, 0, DateTimeKind.Utc);
            email.Save(Path.Combine(folder, subject + ".msg"));
        }
    }

    /// <summary>
    /// Lists source as the Browse button does, checks the named nodes (below the chosen folder,
    /// '/' between levels), starts the type and waits for the job.
    /// </summary>
    void Upload(Wizard wizard, int type, string source, params string[] nodes)
    {
        Get<ComboBox>(wizard, "combboxType").SelectedIndex = type;
        Set(wizard, "strSourceDirectory", source);
        Call(wizard, "ListSourceDirectory", source);
        TreeNode top = Get<TreeView>(wizard, "folderTreeView").Nodes[0].Nodes[0];
        foreach (string node in nodes)
            node.Split('/').Aggregate(top, (parent, name) => parent.Nodes.Cast<TreeNode>().First(n => n.Text.Split('!')[0] == name)).Checked = true;
        Get<TextBox>(wizard, "txtApplicationPath").Text = dir;
        Set(wizard, "strLogFolderPath", Path.Combine(dir, "log"));
        Call(wizard, "StartProcess", null, EventArgs.Empty);
        Assert.True(PumpUntil(() => !Get<Thread>(wizard, "conversionThread").IsAlive));
        Pump();
        Assert.Equal("Start", Get<Button>(wizard, "btnStartSave").Text);
    }

    /// <summary>
    /// "subject from" of each message in the account's folder ('/' between levels).
    /// </summary>
    static string[] Messages(string user, string path)
    {
        using (var client = new ImapClient())
        {
            client.Connect("127.0.0.1", TestMail.ImapPort, SecureSocketOptions.None);
            client.Authenticate(user, TestMail.Password);
            IMailFolder folder = path.Split('/').Aggregate(client.GetFolder(client.PersonalNamespaces[0]), (parent, name) => parent.GetSubfolder(name));
            folder.Open(FolderAccess.ReadOnly);
            return folder.Count == 0 ? new string[0] : folder.Fetch(0, -1, MessageSummaryItems.Envelope).Select(m => m.Envelope.Subject + " " + m.Envelope.From.Mailboxes.First().Address).ToArray();
        }
    }

    string[] FolderLines()
    {
        return File.ReadAllLines(Path.Combine(dir, "log", "Backuplog.csv")).Where(line => line.Contains(",")).ToArray();
    }

    [Fact]
    public void MsgFilesOfTheCheckedFoldersLandInTheFoldersOfTheSameName()
    {
        TestMail.Reset(Alice);
        string source = Path.Combine(dir, "msg");
        WriteMsg(Path.Combine(source, "Work"), "Plan");
        WriteMsg(Path.Combine(source, "Work"), "Review");
        WriteMsg(Path.Combine(source, "Work", "Sub"), "Detail");
        WriteMsg(Path.Combine(source, "Other"), "Skip");
        using (Wizard wizard = Open())
        {
            Assert.Equal("Signed in", SignIn.As(wizard, 2, "127.0.0.1", TestMail.ImapPort, Alice, TestMail.Password));
            Upload(wizard, 13, source, "Work", "Work/Sub");
            Assert.Equal(new[] { "Plan sender@example.test", "Review sender@example.test" }, Messages(Alice, "Work"));
            Assert.Equal(new[] { "Detail sender@example.test" }, Messages(Alice, "Work/Sub"));
            Assert.Throws<FolderNotFoundException>(() => Messages(Alice, "Other"));
            Assert.Equal(new[] { "Work,2,2", "Work\\Sub,1,1" }, FolderLines());
            Assert.True(Get<Button>(wizard, "btnBrowse").Enabled);
        }
    }

    [Fact]
    public void APstWrittenByABackupIsUploadedIntoAnotherAccount()
    {
        TestMail.Reset(Alice, "Work|Plan|2026-01-05", "Work/Sub|Detail|2026-01-06", "Work/Sub|More|2026-01-07");
        TestMail.Reset(Bob, "Work|Old|2026-01-01");
        string output = Path.Combine(dir, "pst");
        using (Wizard wizard = Open())
        {
            Assert.Equal("Signed in", SignIn.As(wizard, 2, "127.0.0.1", TestMail.ImapPort, Alice, TestMail.Password));
            TreeNode account = Get<TreeView>(wizard, "folderTreeView").Nodes[0].Nodes[0];
            foreach (string folder in new[] { "Work", "Work/Sub" })
                folder.Split('/').Aggregate(account, (node, name) => node.Nodes.Cast<TreeNode>().First(n => n.Text.StartsWith(name + "!"))).Checked = true;
            Get<CheckBox>(wizard, "chkOutputSaveAsTypePST").Checked = true;
            Set(wizard, "strLogFolderPath", Path.Combine(dir, "backup"));
            Get<ComboBox>(wizard, "combboxType").SelectedIndex = 2;
            Get<TextBox>(wizard, "txtApplicationPath").Text = output;
            Call(wizard, "StartProcess", null, EventArgs.Empty);
            Assert.True(PumpUntil(() => !Get<Thread>(wizard, "conversionThread").IsAlive));
            Pump();

            Assert.Equal("Signed in", SignIn.As(wizard, 2, "127.0.0.1", TestMail.ImapPort, Bob, TestMail.Password));
            Upload(wizard, 0, output, Alice + ".pst");
            Assert.Equal(new[] { "Old sender@example.test", "Plan sender@example.test" }, Messages(Bob, "Work"));
            Assert.Equal(new[] { "Detail sender@example.test", "More sender@example.test" }, Messages(Bob, "Work/Sub"));
            Assert.Equal(new[] { "Work,1,1", "Work\\Sub,2,2" }, FolderLines());
        }
    }
}
