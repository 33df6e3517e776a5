using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Aspose.Email;
using Aspose.Email.Calendar;
using Aspose.Email.Clients.Exchange;
using Aspose.Email.Clients.Exchange.WebService;
using Aspose.Email.Clients.Imap;
using Aspose.Email.Clients.Pop3;
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Pst;
using Google.Apis.Gmail.v1;
using Google.Apis.Gmail.v1.Data;

namespace QuadeRio
{
    /// <summary>
    /// The Local route: the checked folders of the signed-in account are written under
    /// txtApplicationPath, in the tree's folder layout as .eml files, or into one PST.
    /// </summary>
    public partial class Wizard
    {
        /// <summary>
        /// The checked folders, depth first: each one's path in the tree (FullPath: computer,
        /// account, folders, "\" between them), and its Tag into selectedTags. The computer and
        /// account nodes above the folders are not folders.
        /// </summary>
        private List<string> GetSelectedNodes(TreeNodeCollection nodes, ref List<string> selectedTags)
        {
            List<string> paths = new List<string>();
            foreach (TreeNode node in nodes)
            {
                if (node.Checked && node.Level > 1 && node.Tag != null)
                {
                    paths.Add(node.FullPath);
                    selectedTags.Add(node.Tag.ToString());
                }
                paths.AddRange(this.GetSelectedNodes(node.Nodes, ref selectedTags));
            }
            return paths;
        }

        /// <summary>
        /// A tree text or tag without the "!count*" that the tree adds to a folder's name.
        /// </summary>
        private static string TreeFolderName(string text)
        {
            int index = text.LastIndexOf('!');
            return index < 0 ? text : text.Substring(0, index);
        }

        /// <summary>
        /// A checked folder's place in the backup: its path below the account, "\" between levels,
        /// e.g. "INBOX\Work".
        /// </summary>
        private static string LayoutPath(string nodePath)
        {
            return string.Join("\\", nodePath.Split('\\').Skip(2).Select(TreeFolderName));
        }

        private void LoadDetailedLog(string line)
        {
            Directory.CreateDirectory(this.strLogFolderPath);
            File.AppendAllText(this.strLogFolderPath + "\\Backuplog.csv", line + Environment.NewLine);
        }

        /// <summary>
        /// One folder's line of the run's log; types 14 and 16 also write it to the CSV log that
        /// StartProcess named for them.
        /// </summary>
        private void LogFolder(string line)
        {
            this.LoadDetailedLog(line);
            string csv = this.migratorType == 14 ? this.strLiveExchangeLogPath : this.migratorType == 16 ? this.strExchangeLogPath : string.Empty;
            if (csv.Length > 0 && !Directory.Exists(csv))
                File.AppendAllText(csv, line + Environment.NewLine);
        }

        /// <summary>
        /// The output PST of the signed-in account: txtApplicationPath\account.pst.
        /// </summary>
        private string PstOutputPath()
        {
            return this.txtApplicationPath.Text + "\\" + this.userName + ".pst";
        }

        /// <summary>
        /// Removes the numbered parts that an earlier run's CheckPstSize left beside the output PST
        /// (part -1, the only use: every part).
        /// </summary>
        private void delete_PST_File(int part)
        {
            string outputPath = this.PstOutputPath();
            string name = outputPath.Remove(outputPath.Length - 4) + StringTable.Get(10274);
            for (int number = 1; File.Exists(name + number + ".pst"); number++)
                File.Delete(name + number + ".pst");
        }

        private void ShowProgressStatus(bool visible, string text)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Action<bool, string>(this.ShowProgressStatus), visible, text);
                return;
            }
            this.lblProgressStatus.Visible = visible;
            this.lblProgressStatus.Text = text;
        }

        /// <summary>
        /// The run's progress: value of the checked folders done.
        /// </summary>
        private void ShowOverallProgress(int value)
        {
            this.Invoke(new MethodInvoker(() => this.overallProgressBar.Value = value));
        }

        /// <summary>
        /// Shows strStatusText in the status bar.
        /// </summary>
        private void toolUpdateStatus()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(this.toolUpdateStatus));
                return;
            }
            this.statusLabel.Text = this.strStatusText;
        }

        /// <summary>
        /// The job of every Local-route type. For each checked folder, until blStopProcess: its
        /// items through the protocol that the sign-in used; those the filters pass are written
        /// under txtApplicationPath in the tree's folder layout, as .eml files or into one PST
        /// (split by CheckPstSize when chkCustomPstFileSize is checked). An Exchange sign-in's
        /// contacts and calendar folders become one CSV each, its tasks .ics files. One log line a
        /// folder: path, items listed, items written (and the error, if one ended the folder).
        /// </summary>
        private void BackupSelectedFolders()
        {
            try
            {
                this.ShowOverallProgress(0);
                if (this.chkOutputSaveAsTypePST.Checked)
                {
                    this.pstBasePath = this.currentPstPath = this.PstOutputPath();
                    this.pstDisplayName = this.userName;
                    this.pstPartNumber = 0;
                    this.personalStorage = PersonalStorage.Create(this.currentPstPath, FileFormatVersion.Unicode);
                    this.personalStorage.Store.ChangeDisplayName(this.pstDisplayName);
                }
                this.ReadSourceAccount((ews, imap, pop3) =>
                {
                    ExchangeMailboxInfo mailbox = ews?.GetMailboxInfo();
                    for (int i = 0; i < this.ListSelectedPath.Count; i++)
                    {
                        string folderPath = LayoutPath(this.ListSelectedPath[i]);
                        this.strStatusText = folderPath;
                        this.ShowProgressStatus(true, folderPath);
                        this.toolUpdateStatus();
                        if (this.blStopProcess)
                            break;
                        int listed = 0;
                        int saved = 0;
                        string error = string.Empty;
                        try
                        {
                            if (this.personalStorage != null)
                            {
                                this.currentPstFolder = this.personalStorage.RootFolder;
                                foreach (string name in folderPath.Split('\\'))
                                    this.currentPstFolder = this.currentPstFolder.GetSubFolder(name) ?? this.currentPstFolder.AddSubFolder(name);
                            }
                            saved = this.BackupFolder(folderPath, this.ListSelectedTags[i], ews, mailbox, imap, pop3, ref listed);
                        }
                        catch (Exception ex)
                        {
                            error = "," + ex.Message;
                        }
                        this.LogFolder(folderPath + "," + listed + "," + saved + error);
                        this.ShowOverallProgress(i + 1);
                    }
                });
            }
            catch (Exception ex)
            {
                this.strStatusText = ex.Message;
            }
            finally
            {
                if (this.personalStorage != null)
                    this.personalStorage.Dispose();
                this.personalStorage = null;
                this.EndOnWindow(this.EndBackup);
            }
        }

        /// <summary>
        /// At a job's end, end runs on the window, unless the window was closed while the job ran.
        /// </summary>
        private void EndOnWindow(MethodInvoker end)
        {
            try
            {
                this.Invoke(end);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Opens the signed-in source account through the protocol of its sign-in and hands read
        /// the sessions (null where the sign-in used another; the Gmail and Chilkat sessions are
        /// the form's own).
        /// </summary>
        private void ReadSourceAccount(Action<IEWSClient, ImapClient, Pop3Client> read)
        {
            bool chilkat = this.blChilkatLogin;
            if (chilkat)
                this.OpenChilkatSession();
            try
            {
                using (IEWSClient ews = this.blExchangeLogin ? this.OpenSourceEwsClient() : null)
                using (ImapClient imap = this.blImapLogin && !chilkat ? this.OpenSourceImapClient() : null)
                using (Pop3Client pop3 = this.blPop3Login ? new Pop3Client(this.imapHost, this.serverPort, this.userName, this.password) : null)
                    read(ews, imap, pop3);
            }
            finally
            {
                if (chilkat)
                    this.imapClient.Disconnect();
            }
        }

        /// <summary>
        /// One checked folder, found by its tag; returns how many items were written and counts
        /// those listed into listed.
        /// </summary>
        private int BackupFolder(string folderPath, string tag, IEWSClient ews, ExchangeMailboxInfo mailbox, ImapClient imap, Pop3Client pop3, ref int listed)
        {
            int saved = 0;
            string output = this.txtApplicationPath.Text + "\\" + folderPath;
            if (ews != null && InFolder(tag, mailbox.ContactsUri))
            {
                MapiContact[] contacts = ews.ListContacts(tag);
                listed = contacts.Length;
                WriteCsv(output, contacts.Select(this.GetContactCsvRow));
                return contacts.Length;
            }
            if (ews != null && InFolder(tag, mailbox.CalendarUri))
            {
                List<string> rows = new List<string>();
                foreach (Appointment appointment in ews.ListAppointments(tag))
                {
                    listed++;
                    if (this.MatchesExchangeFilter(null, appointment, null))
                        rows.Add(this.GetCalendarCsvRow(new MapiCalendar { Subject = appointment.Summary, StartDate = appointment.StartDate, EndDate = appointment.EndDate, Location = appointment.Location }));
                }
                WriteCsv(output, rows);
                return rows.Count;
            }
            if (ews != null && InFolder(tag, mailbox.TasksUri))
            {
                foreach (Task task in ews.ListTasks(tag))
                {
                    listed++;
                    if (this.MatchesExchangeFilter(task, null, null))
                    {
                        Directory.CreateDirectory(output);
                        task.Save(output + "\\" + ++saved + ".ics");
                    }
                }
            }
            else
                this.ReadSourceFolder(tag, ews, imap, pop3, ref listed, message => this.SaveMessage(message, folderPath, ++saved));
            return saved;
        }

        /// <summary>
        /// The messages of the folder with the tag, through the session that the sign-in used;
        /// each one listed is counted into listed, and those the filters pass go to take.
        /// </summary>
        private void ReadSourceFolder(string tag, IEWSClient ews, ImapClient imap, Pop3Client pop3, ref int listed, Action<MailMessage> take)
        {
            if (ews != null)
            {
                foreach (ExchangeMessageInfo info in ews.ListMessages(tag))
                {
                    listed++;
                    if (this.MatchesExchangeFilter(null, null, info))
                        take(ews.FetchMessage(info.UniqueUri));
                }
            }
            else if (imap != null)
            {
                imap.SelectFolder(TreeFolderName(tag));
                foreach (ImapMessageInfo info in imap.ListMessages())
                {
                    listed++;
                    if (this.MatchesFilter(info, null))
                        take(imap.FetchMessage(info.SequenceNumber));
                }
            }
            else if (pop3 != null)
            {
                foreach (Pop3MessageInfo info in pop3.ListMessages())
                {
                    listed++;
                    if (this.MatchesPop3Filter(info, null))
                        take(pop3.FetchMessage(info.SequenceNumber));
                }
            }
            else if (this.blGmailLogin)
            {
                foreach (string id in this.GmailMessageIds(this.sourceGmailService, tag))
                {
                    listed++;
                    UsersResource.MessagesResource.GetRequest request = this.sourceGmailService.Users.Messages.Get("me", id);
                    request.Format = UsersResource.MessagesResource.GetRequest.FormatEnum.Raw;
                    string raw = request.Execute().Raw.Replace('-', '+').Replace('_', '/');
                    MailMessage message = MailMessage.Load(new MemoryStream(Convert.FromBase64String(raw.PadRight(raw.Length + (4 - raw.Length % 4) % 4, '='))));
                    if (this.MatchesFilter(message))
                        take(message);
                }
            }
            else if (this.blImapLogin)
            {
                if (!this.imapClient.SelectMailbox(TreeFolderName(tag)))
                    throw new IOException(TreeFolderName(tag));
                for (int number = 1, count = this.imapClient.NumMessages; number <= count; number++)
                {
                    listed++;
                    Chilkat.Email email = this.imapClient.FetchSingle(number, false);
                    if (email != null && this.MatchesFilter(email))
                        take(MailMessage.Load(new MemoryStream(email.GetMimeBinary())));
                }
            }
        }

        /// <summary>
        /// The ids of the signed-in Gmail account's messages under the label, page by page.
        /// </summary>
        private List<string> GmailMessageIds(GmailService service, string labelId)
        {
            List<string> ids = new List<string>();
            UsersResource.MessagesResource.ListRequest request = service.Users.Messages.List("me");
            request.LabelIds = labelId;
            do
            {
                ListMessagesResponse response = request.Execute();
                ids.AddRange((response.Messages ?? new List<Google.Apis.Gmail.v1.Data.Message>()).Select(message => message.Id));
                request.PageToken = response.NextPageToken;
            }
            while (request.PageToken != null);
            return ids;
        }

        /// <summary>
        /// Whether the folder uri is the well-known folder or below it.
        /// </summary>
        private static bool InFolder(string uri, string folderUri)
        {
            return uri == folderUri || uri.StartsWith(folderUri + "/");
        }

        private static void WriteCsv(string output, IEnumerable<string> rows)
        {
            Directory.CreateDirectory(output.Substring(0, output.LastIndexOf('\\')));
            File.WriteAllLines(output + ".csv", rows);
        }

        /// <summary>
        /// One message of the folder at folderPath: into the open PST's current folder, else as
        /// txtApplicationPath\folderPath\number.eml.
        /// </summary>
        private void SaveMessage(MailMessage message, string folderPath, int number)
        {
            if (this.personalStorage == null)
            {
                string output = this.txtApplicationPath.Text + "\\" + folderPath;
                Directory.CreateDirectory(output);
                using (FileStream file = File.Create(output + "\\" + number + ".eml"))
                    message.Save(file, SaveOptions.DefaultEml);
                return;
            }
            this.currentPstFolder.AddMessage(message);
            if (this.chkCustomPstFileSize.Checked)
            {
                FolderInfo root = null;
                this.CheckPstSize(ref this.currentPstFolder, folderPath, folderPath, ref root);
            }
        }

        /// <summary>
        /// At the end of a run: what StartProcess locked is unlocked, the button's caption is back,
        /// and a stop request ends with the run.
        /// </summary>
        private void EndBackup()
        {
            foreach (Control control in new Control[] { this.btnBack, this.btnBrowse, this.btnRefreshFolders, this.chkGoogle, this.chkEmailAddress, this.chkExpiryDate,
                this.chkFromDate, this.chckBeforeFromDate, this.chkIncludePublicFolders, this.ChkIncludePassword, this.radioDelta, this.chkSelectExternalEmlPaths,
                this.btnSelectAll, this.chkSearchLocation, this.chkSelectPublicFolders, this.chckCalSubFolders, this.txtEmailPassword, this.txtEmailAddress,
                this.txtExternalEmlPath, this.txtSearchLocation, this.chckBeforeToDate, this.chckIsCategoryFilter, this.checkincludeSubFolder,
                this.chkSelectMailFolder, this.chkSelectMigrateFolder })
                control.Enabled = true;
            this.btnStartSave.Text = "Start";
            this.ShowProgressStatus(false, string.Empty);
            this.toolUpdateStatus();
            this.blStopProcess = false;
        }
    }
}
