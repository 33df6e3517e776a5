// Back up the checked folders (StartProcess, Local route).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Aspose.Email.Storage.Pst;
using QuadeRio;
using Xunit;
using static WizardHost;

public class WizardBackupTests : IDisposable
{
    const string Alice = "alice@example.test";
    readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;

    public void Dispose()
    {
        Environment.SetEnvironmentVariable("QUADERIO_STANDIN", null);
        Directory.Delete(dir, true);
    }

    /// <summary>
    /// Signs in as alice and checks the folders named (below the account, '/' between levels).
    /// </summary>
    Wizard SignedIn(int sourceId, int port, params string[] folders)
    {
        Wizard wizard = Open();
        Assert.Equal("Signed in", SignIn.As(wizard, sourceId, "127.0.0.1", port, Alice, TestMail.Password));
        TreeNode account = Get<TreeView>(wizard, "folderTreeView").Nodes[0].Nodes[0];
        foreach (string folder in folders)
            folder.Split('/').Aggregate(account, (node, name) => node.Nodes.Cast<TreeNode>().First(n => n.Text.StartsWith(name + "!"))).Checked = true;
        Set(wizard, "strLogFolderPath", Path.Combine(dir, "log"));
        return wizard;
    }

    /// <summary>
    /// Starts the backup as the Start button does, into output, and waits for the job.
    /// </summary>
    static string Backup(Wizard wizard, string output, int type = 2)
    {
        Get<ComboBox>(wizard, "combboxType").SelectedIndex = type;
        Get<TextBox>(wizard, "txtApplicationPath").Text = output;
        Call(wizard, "StartProcess", null, EventArgs.Empty);
        Assert.True(PumpUntil(() => !Get<Thread>(wizard, "conversionThread").IsAlive));
        Pump();
        Assert.Equal("Start", Get<Button>(wizard, "btnStartSave").Text);
        return output;
    }

    static string[] Files(string folder)
    {
        return Directory.GetFiles(folder, "*", SearchOption.AllDirectories).Select(f => f.Substring(folder.Length + 1).Replace('\\', '/')).OrderBy(f => f, StringComparer.Ordinal).ToArray();
    }

    // Read beside the job, which may be appending.
    string[] FolderLines()
    {
        using (StreamReader log = new StreamReader(new FileStream(Path.Combine(dir, "log", "Backuplog.csv"), FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
            return log.ReadToEnd().Split(new[] { Environment.NewLine }, StringSplitOptions.None).Where(line => line.Contains(",")).ToArray();
    }

    /// <summary>
    /// The stand-in PST's folders and items, unpacked.
    /// </summary>
    string Unpacked(string pst)
    {
        string folder = Path.Combine(dir, Guid.NewGuid().ToString());
        ZipFile.ExtractToDirectory(pst, folder);
        return folder;
    }

    [Fact]
    public void BackupWritesEachMessageOfTheCheckedFoldersAsEmlInTheFolderLayout()
    {
        TestMail.Reset(Alice, "Work|Plan|2026-01-05", "Work/Sub|Detail|2026-01-06", "Work/Sub|More|2026-01-07", "Other|Skip|2026-01-08");
        using (Wizard wizard = SignedIn(2, TestMail.ImapPort, "Work", "Work/Sub"))
        {
            string output = Backup(wizard, Path.Combine(dir, "out"));
            Assert.Equal(new[] { "Work/1.eml", "Work/Sub/1.eml", "Work/Sub/2.eml" }, Files(output));
            Assert.Contains("Subject: Detail", File.ReadAllText(Path.Combine(output, "Work", "Sub", "1.eml")));
            Assert.Equal(new[] { "Work,1,1", "Work\\Sub,2,2" }, FolderLines());
            Assert.True(Get<Button>(wizard, "btnBrowse").Enabled);
        }
    }

    [Fact]
    public void TheSubjectAndDateFiltersChooseTheMessagesWritten()
    {
        TestMail.Reset(Alice, "Work|Plan|2026-01-05", "Work|Detail|2026-01-06");
        using (Wizard wizard = SignedIn(2, TestMail.ImapPort, "Work"))
        {
            Get<CheckBox>(wizard, "subjectFilterCheckBox").Checked = true;
            Get<TextBox>(wizard, "subjectFilterTextBox").Text = "deta";
            string output = Backup(wizard, Path.Combine(dir, "subject"));
            Assert.Equal(new[] { "Work/1.eml" }, Files(output));
            Assert.Contains("Subject: Detail", File.ReadAllText(Path.Combine(output, "Work", "1.eml")));
            Get<TextBox>(wizard, "subjectFilterTextBox").Text = "";
            Assert.Empty(Files(Backup(wizard, Path.Combine(dir, "empty"))));
            Get<CheckBox>(wizard, "subjectFilterCheckBox").Checked = false;

            // An IMAP message's day is its internal date: the day it was filed, today.
            Get<CheckBox>(wizard, "dateFilterCheckBox").Checked = true;
            Get<DateTimePicker>(wizard, "startDateTimePicker").Value = DateTime.Today;
            Get<DateTimePicker>(wizard, "endDateTimePicker").Value = DateTime.Today.AddDays(1);
            Assert.Equal(2, Files(Backup(wizard, Path.Combine(dir, "from"))).Length);
            Get<DateTimePicker>(wizard, "startDateTimePicker").Value = DateTime.Today.AddDays(-1);
            Get<DateTimePicker>(wizard, "endDateTimePicker").Value = DateTime.Today;
            Assert.Empty(Files(Backup(wizard, Path.Combine(dir, "to"))));
        }
    }

    [Fact]
    public void PstOutputHoldsTheMessagesAndStartsANumberedPartPastTheChosenSize()
    {
        TestMail.Reset(Alice, "Work|Plan|2026-01-05", "Work/Sub|Detail|2026-01-06");
        using (Wizard wizard = SignedIn(2, TestMail.ImapPort, "Work", "Work/Sub"))
        {
            string output = Directory.CreateDirectory(Path.Combine(dir, "pst")).FullName;
            string leftOver = Path.Combine(output, Alice + "102741.pst");
            File.WriteAllText(leftOver, "");
            Get<CheckBox>(wizard, "chkOutputSaveAsTypePST").Checked = true;
            Backup(wizard, output);
            Assert.False(File.Exists(leftOver));
            string pst = Unpacked(Path.Combine(output, Alice + ".pst"));
            Assert.Equal(new[] { ".displayname", "Work/001.eml", "Work/Sub/001.eml" }, Files(pst));
            Assert.Contains("Subject: Detail", File.ReadAllText(Path.Combine(pst, "Work", "Sub", "001.eml")));

            string full = Path.Combine(output, "full.pst");
            using (FileStream file = File.Create(full))
                file.SetLength(2147483649);
            Set(wizard, "currentPstPath", full);
            Set(wizard, "pstBasePath", full);
            Set(wizard, "pstDisplayName", "Full");
            Set(wizard, "personalStorage", PersonalStorage.Create(Path.Combine(output, "open.pst"), FileFormatVersion.Unicode));
            object[] args = { null, "", "Work\\Sub", null };
            Call(wizard, "CheckPstSize", args);
            string part = Path.Combine(output, "full102741.pst");
            Assert.Equal(part, Get<string>(wizard, "currentPstPath"));
            Assert.NotNull(args[0]);

            // A next part that cannot be made leaves the writes going to the part before it.
            Set(wizard, "currentPstPath", full);
            Directory.CreateDirectory(Path.Combine(output, "full102742.pst"));
            Call(wizard, "CheckPstSize", args);
            ((FolderInfo)args[0]).AddSubFolder("Later");
            Get<PersonalStorage>(wizard, "personalStorage").Dispose();
            pst = Unpacked(part);
            Assert.True(Directory.Exists(Path.Combine(pst, "Work", "Sub", "Later")));
            Assert.Equal("Full102741", File.ReadAllText(Path.Combine(pst, ".displayname")));
        }
    }

    [Fact]
    public void ChilkatSignInShowsTheFoldersAndBacksThemUpOverTls()
    {
        TestMail.Reset(Alice, "Work|Plan|2026-01-05", "Work/Sub|Detail|2026-01-06", "Other|Skip|2026-01-08");
        using (Wizard wizard = SignedIn(19, TestMail.ImapsPort, "Work", "Work/Sub"))
        {
            string output = Backup(wizard, Path.Combine(dir, "out"));
            Assert.Equal(new[] { "Work/1.eml", "Work/Sub/1.eml" }, Files(output));
            Assert.Contains("Subject: Detail", File.ReadAllText(Path.Combine(output, "Work", "Sub", "1.eml")));
        }
    }

    [Fact]
    public void GmailApiSignInShowsTheLabelsAndBacksUpACheckedOne()
    {
        Environment.SetEnvironmentVariable("QUADERIO_STANDIN", dir);
        string work = Directory.CreateDirectory(Path.Combine(dir, "google", Alice, "Work", "Sub")).Parent.FullName;
        for (int i = 0; i < 101; i++)
            File.WriteAllText(Path.Combine(work, "w" + i + ".eml"), "Subject: Plan " + i + "\r\n\r\nbody\r\n");
        File.WriteAllText(Path.Combine(work, "Sub", "s1.eml"), "Subject: Detail\r\n\r\nbody\r\n");
        File.WriteAllText(Path.Combine(work, "Sub", "s2.eml"), "Subject: More\r\n\r\nbody\r\n");
        using (Wizard wizard = Open())
        {
            Set(wizard, "appDataPath", dir + Path.DirectorySeparatorChar);
            StoreGmailToken(Path.Combine(dir, "91669"), Alice);
            Get<ComboBox>(wizard, "cmbSourceList").SelectedIndex = 1;
            Get<CheckBox>(wizard, "useGmailApiCheckBox").Checked = true;
            Get<TextBox>(wizard, "adminEmailTextBox").Text = Alice;
            Assert.Equal("Signed in", SignIn.As(wizard, 1, "", 0, Alice, "-"));
            Assert.True(Get<bool>(wizard, "blGmailLogin"));
            Assert.Equal(Alice, Get<string>(wizard, "gmailMailboxId"));
            TreeNode label = Get<TreeView>(wizard, "folderTreeView").Nodes[0].Nodes[0].Nodes.Cast<TreeNode>().Single();
            Assert.Equal("Work!101*", label.Text);
            Assert.Equal("Sub!2*", label.Nodes.Cast<TreeNode>().Single().Text);
            label.Nodes[0].Checked = true;
            Set(wizard, "strLogFolderPath", Path.Combine(dir, "log"));
            string output = Backup(wizard, Path.Combine(dir, "out"));
            Assert.Equal(new[] { "Work/Sub/1.eml", "Work/Sub/2.eml" }, Files(output));
            Assert.Contains("Subject: Detail", File.ReadAllText(Path.Combine(output, "Work", "Sub", "1.eml")));
            Assert.Equal(new[] { "Work\\Sub,2,2" }, FolderLines());
        }
    }

    [Fact]
    public void ExchangeBackupWritesTheContactsAndCalendarRows()
    {
        Environment.SetEnvironmentVariable("QUADERIO_STANDIN", dir);
        string mailbox = Path.Combine(dir, "exchange", Alice);
        foreach (string folder in new[] { "Inbox", "Contacts", "Calendar" })
            Directory.CreateDirectory(Path.Combine(mailbox, folder));
        File.WriteAllText(Path.Combine(mailbox, "Inbox", "1.eml"), "Subject: Hello\r\n\r\nbody\r\n");
        File.WriteAllText(Path.Combine(mailbox, "Contacts", "jane.vcf"), "BEGIN:VCARD\r\nVERSION:3.0\r\nN:Doe;Jane;;;\r\nEMAIL:jane@example.test\r\nTEL;TYPE=WORK:123\r\nNOTE:Call \"Bob\"\r\nEND:VCARD\r\n");
        File.WriteAllText(Path.Combine(mailbox, "Calendar", "review.ics"), "BEGIN:VCALENDAR\r\nBEGIN:VEVENT\r\nSUMMARY:Review\r\nDTSTART:20260105T100000\r\nDTEND:20260105T110000\r\nLOCATION:Room 1\r\nEND:VEVENT\r\nEND:VCALENDAR\r\n");
        using (Wizard wizard = SignedIn(41, 443, "Inbox", "Contacts", "Calendar"))
        {
            string output = Backup(wizard, Path.Combine(dir, "out"), 16);
            Assert.Contains("Subject: Hello", File.ReadAllText(Path.Combine(output, "Exchange", "Inbox", "1.eml")));
            string contact = File.ReadAllText(Path.Combine(output, "Exchange", "Contacts.csv"));
            Assert.StartsWith("\"\",\"Jane\",\"\",\"Doe\",", contact);
            Assert.Contains("\"jane@example.test\"", contact);
            // Quoted fields stay closed: every quote pairs up, and the note's quotes are doubled.
            Assert.Equal(0, contact.Count(c => c == '"') % 2);
            Assert.EndsWith(",\"Call \"\"Bob\"\"\"," + Environment.NewLine, contact);
            Assert.StartsWith("\"Review\",", File.ReadAllText(Path.Combine(output, "Exchange", "Calendar.csv")));
            Assert.Equal(new[] { "Calendar,1,1", "Contacts,1,1", "Inbox,1,1" }, File.ReadAllLines(Directory.GetFiles(output, "*_ExchangeLog.csv").Single()));
        }
    }

    [Fact]
    public void AnsweringYesToTheStopQuestionStopsBeforeTheNextFolder()
    {
        TestMail.Reset(Alice, "Work|Plan|2026-01-05", "Other|Skip|2026-01-06");
        using (Wizard wizard = SignedIn(2, TestMail.ImapPort, "Work", "Other"))
        {
            string output = Path.Combine(dir, "out");
            Get<ComboBox>(wizard, "combboxType").SelectedIndex = 2;
            Get<TextBox>(wizard, "txtApplicationPath").Text = output;
            Call(wizard, "StartProcess", null, EventArgs.Empty);
            string[] folders = Get<List<string>>(wizard, "ListSelectedPath").Select(p => p.Split('\\').Last().Split('!')[0]).ToArray();
            // The job waits on the window for each of its updates: once it shows the first folder
            // nothing more is served, so it writes that folder and then waits before the next one.
            ToolStripStatusLabel status = Get<ToolStripStatusLabel>(wizard, "statusLabel");
            for (int i = 0; i < 4000 && status.Text != folders[0]; i++)
            {
                Application.DoEvents();
                Thread.Sleep(5);
            }
            Assert.True(SpinWait.SpinUntil(() => File.Exists(Path.Combine(dir, "log", "Backuplog.csv")) && FolderLines().Length == 1, 20000));
            using (MessageBoxes boxes = AnswerMessageBoxes(DialogResult.Yes))
            {
                Call(wizard, "StartProcess", null, EventArgs.Empty);
                Assert.Single(boxes.Texts);
            }
            Assert.True(PumpUntil(() => !Get<Thread>(wizard, "conversionThread").IsAlive));
            Assert.Equal(new[] { folders[0] + ",1,1" }, FolderLines());
            Assert.Equal(new[] { folders[0] + "/1.eml" }, Files(output));
            Pump();
            Assert.Equal("Start", Get<Button>(wizard, "btnStartSave").Text);
        }
    }
}
