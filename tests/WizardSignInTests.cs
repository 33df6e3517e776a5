// Sign in to the source and load its folder tree.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using QuadeRio;
using Xunit;
using static WizardHost;

public class WizardSignInTests : IDisposable
{
    const string Alice = "alice@example.test";
    readonly string standIn = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;

    public WizardSignInTests()
    {
        Environment.SetEnvironmentVariable("QUADERIO_STANDIN", standIn);
    }

    public void Dispose()
    {
        Environment.SetEnvironmentVariable("QUADERIO_STANDIN", null);
        Directory.Delete(standIn, true);
    }

    static string[] TreeTexts(Wizard wizard)
    {
        return Get<TreeView>(wizard, "folderTreeView").Nodes.Cast<TreeNode>().SelectMany(Flatten).Select(n => n.FullPath).ToArray();
    }

    [Fact]
    public void ImapSignInFillsTheTreeWithNestedFolders()
    {
        TestMail.Reset(Alice, "Work|Plan|2026-01-05", "Work/Sub|Detail|2026-01-06", "Work/Sub|More|2026-01-07");
        using (Wizard wizard = Open())
        {
            Assert.Equal("Signed in", SignIn.As(wizard, 2, "127.0.0.1", TestMail.ImapPort, Alice, TestMail.Password));
            Assert.True(Get<bool>(wizard, "blImapLogin"));
            string account = Environment.MachineName + "\\" + Alice + "\\";
            string[] tree = TreeTexts(wizard);
            Assert.Contains(account + "39289!0*", tree);
            Assert.Contains(account + "Work!1*", tree);
            Assert.Contains(account + "Work!1*\\Sub!2*", tree);
        }
    }

    [Fact]
    public void AnImapFolderWhoseCountCannotBeReadKeepsItsOwnName()
    {
        // Gone is left only as the parent of Gone.Sub, so the server cannot report its count.
        TestMail.Reset(Alice, "Work|Plan|2026-01-05", "Gone/Sub|Detail|2026-01-06", "Zed|Later|2026-01-07");
        using (MailKit.Net.Imap.ImapClient client = new MailKit.Net.Imap.ImapClient())
        {
            client.Connect("127.0.0.1", TestMail.ImapPort, MailKit.Security.SecureSocketOptions.None);
            client.Authenticate(Alice, TestMail.Password);
            client.GetFolder("Gone").Delete();
            try
            {
                using (Wizard wizard = Open())
                {
                    Assert.Equal("Signed in", SignIn.As(wizard, 2, "127.0.0.1", TestMail.ImapPort, Alice, TestMail.Password));
                    string account = Environment.MachineName + "\\" + Alice + "\\";
                    string[] tree = TreeTexts(wizard);
                    Assert.Contains(account + "Gone!0*", tree);
                    Assert.Contains(account + "Work!1*", tree);
                    Assert.Contains(account + "Zed!1*", tree);
                }
            }
            finally
            {
                client.GetFolder("Gone.Sub").Delete();
            }
        }
    }

    [Fact]
    public void ImapSignInFailuresLoadNoTree()
    {
        using (Wizard wizard = Open())
        using (MessageBoxes boxes = AnswerMessageBoxes())
        {
            Assert.Equal("Sign-in failed", SignIn.As(wizard, 2, "127.0.0.1", TestMail.ImapPort, Alice, "wrong"));
            Assert.Empty(TreeTexts(wizard));

            Get<Label>(wizard, "loginStatusLabel").Text = "";
            Assert.Equal("", SignIn.As(wizard, 2, "127.0.0.1", TestMail.ImapPort, Alice, ""));
            Assert.Equal(2, boxes.Texts.Count);
            Assert.Empty(TreeTexts(wizard));
        }
    }

    [Fact]
    public void ExchangeSignInChecksThePasswordAndShowsTheMailboxFolders()
    {
        string mailbox = Directory.CreateDirectory(Path.Combine(standIn, "exchange", Alice, "Inbox", "Projects")).Parent.Parent.FullName;
        File.WriteAllText(Path.Combine(mailbox, ".password"), "pw");
        File.WriteAllText(Path.Combine(mailbox, "Inbox", "1.eml"), "Subject: one\r\n\r\nbody\r\n");
        using (Wizard wizard = Open())
        using (AnswerMessageBoxes())
        {
            Assert.Equal("Sign-in failed", SignIn.As(wizard, 41, "ews.example.test", 443, Alice, "bad"));
            Assert.Equal("Signed in", SignIn.As(wizard, 41, "ews.example.test", 443, Alice, "pw"));
            string[] tree = TreeTexts(wizard);
            string account = Environment.MachineName + "\\" + Alice + "\\";
            Assert.Contains(account + "Inbox!1*", tree);
            Assert.Contains(account + "Inbox!1*\\Projects!0*", tree);
        }
    }

    [Fact]
    public void ChilkatSignInUsesTheTlsPort()
    {
        using (Wizard wizard = Open())
        using (AnswerMessageBoxes())
        {
            Assert.Equal("Signed in", SignIn.As(wizard, 19, "127.0.0.1", TestMail.ImapsPort, Alice, TestMail.Password));
            Assert.Equal("127.0.0.1", Get<string>(wizard, "chilkatHost"));
            Assert.Equal("Sign-in failed", SignIn.As(wizard, 19, "127.0.0.1", TestMail.ImapsPort, Alice, "wrong"));
        }
    }

    [Fact]
    public void PopSignInFillsTheTreeWithTheInboxByTheOtherMethod()
    {
        TestMail.Reset(Alice, "|Hello|2026-02-01", "|Again|2026-02-02");
        using (Wizard wizard = Open())
        {
            Set(wizard, "isMigrationType", true);
            Set(wizard, "gAppExe", "30442");
            Assert.Equal("Signed in", SignIn.As(wizard, 2, "127.0.0.1", TestMail.Pop3Port, Alice, TestMail.Password));
            Assert.True(Get<bool>(wizard, "blPop3Login"));
            Assert.Equal(1, Get<int>(wizard, "fillTreeFallback"));
            Assert.Contains(Environment.MachineName + "\\" + Alice + "\\INBOX!2*", TreeTexts(wizard));
        }
    }

    [Fact]
    public void GoogleAdminSignInListsTheDomainUsersAcrossPages()
    {
        for (int i = 0; i < 501; i++)
            Directory.CreateDirectory(Path.Combine(standIn, "google", "user" + i + "@example.test"));
        string keyFile = Path.Combine(standIn, "key.json");
        string pem = Path.Combine(standIn, "key.pem");
        Process.Start("openssl", "genpkey -quiet -algorithm RSA -pkeyopt rsa_keygen_bits:2048 -out " + pem).WaitForExit();
        File.WriteAllText(keyFile, "{\"type\":\"service_account\",\"client_email\":\"backup@example.test\",\"client_id\":\"1\",\"private_key\":\""
            + File.ReadAllText(pem).Replace("\n", "\\n") + "\"}");
        using (Wizard wizard = Open())
        {
            Get<ComboBox>(wizard, "cmbSourceList").SelectedIndex = 0;
            Get<CheckBox>(wizard, "useAdminCheckBox").Checked = true;
            Get<TextBox>(wizard, "serviceAccountTextBox").Text = "backup@example.test";
            Get<TextBox>(wizard, "keyFileTextBox").Text = keyFile;
            Get<TextBox>(wizard, "adminEmailTextBox").Text = "admin@example.test";
            Assert.Equal("Signed in", SignIn.As(wizard, 0, "", 0, "admin@example.test", "-"));
            Assert.Equal(501, Get<System.Collections.Generic.List<string>>(wizard, "domainUserEmails").Distinct().Count());
        }
    }

    [Fact]
    public void MicrosoftSignInFailsWithoutItsServer()
    {
        using (Wizard wizard = Open())
        using (MessageBoxes boxes = AnswerMessageBoxes())
        {
            Assert.Equal("Sign-in failed", SignIn.As(wizard, 5, "", 0, Alice, ""));
            Assert.Single(boxes.Texts);
        }
    }
}
