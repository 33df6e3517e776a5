using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Aspose.Email;
using Aspose.Email.Clients;
using Aspose.Email.Clients.Exchange;
using Aspose.Email.Clients.Exchange.WebService;
using Microsoft.Identity.Client;

namespace QuadeRio
{
    /// <summary>
    /// The server route: the checked folders are prepared, the destination is connected with
    /// btnWizRun, and the prepared folders are migrated from the source sign-in into an Exchange
    /// server, Office 365 or Gmail destination.
    /// </summary>
    public partial class Wizard
    {
        /// <summary>
        /// How long the Microsoft sign-in may wait for the user before it counts as failed.
        /// </summary>
        private static readonly TimeSpan DestinationSignInTime = TimeSpan.FromMinutes(5);

        private void backgroupInsertSQL_DoWork(object sender, DoWorkEventArgs e)
        {
            this.PrepareSelectedFolders();
        }

        private void backgroupInsertSQL_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.ShowProgressStatus(false, string.Empty);
            this.Init_Threads();
        }

        /// <summary>
        /// The checked folders (ListSelectedPath, ListSelectedTags) into folderListInfo: each
        /// one's path below the account with '/' between levels, and its tag.
        /// </summary>
        private void PrepareSelectedFolders()
        {
            this.folderListInfo.Clear();
            for (int i = 0; i < this.ListSelectedPath.Count; i++)
                this.folderListInfo.Add(new FolderInfoClass { Path = LayoutPath(this.ListSelectedPath[i]).Replace('\\', '/'), Tag = this.ListSelectedTags[i] });
        }

        /// <summary>
        /// Connects the destination: the Exchange server when its box is shown (types 28, 29,
        /// 30), Gmail for the types whose destination is Google (20, 33, 36), else Office 365.
        /// </summary>
        private void btnWizRun_Click(object sender, EventArgs e)
        {
            int type = this.migratorType;
            if (type == 28 || type == 29 || type == 30)
                this.ExchangeServerOption();
            else if (type == 20 || type == 33 || type == 36)
            {
                this.SetConnectionState(-1);
                this.thread_async = new Thread(this.Gmail_call_back);
                this.thread_async.Start();
            }
            else if (!this.bgWorkerOffice365.IsBusy)
            {
                this.SetConnectionState(-1);
                this.bgWorkerOffice365.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Microsoft sign-in for the destination account, then the EWS client on its token.
        /// </summary>
        private void Office365Option()
        {
            try
            {
                IPublicClientApplication application = PublicClientApplicationBuilder.Create(this.azureClientId)
                    .WithRedirectUri(StringTable.Get(87570))
                    .WithAuthority(AzureCloudInstance.AzurePublic, StringTable.Get(87609), true)
                    .Build();
                string[] scopes = { StringTable.Get(42465) };
                AuthenticationResult result;
                using (CancellationTokenSource signInTime = new CancellationTokenSource(DestinationSignInTime))
                    result = application.AcquireTokenInteractive(scopes).WithLoginHint(this.ExchangeUser.Text).ExecuteAsync(signInTime.Token).Result;
                this.destinationPublicClientApp = application;
                this.destinationNetworkCredential = new OAuthNetworkCredential(result.AccessToken);
                this.Server = StringTable.Get(83089);
                this.Client = EWSClient.GetEWSClient(this.Server, this.destinationNetworkCredential);
                this.Client.UseSlashAsFolderSeparator = true;
                this.mailboxInfonew = this.Client.GetMailboxInfo(this.ExchangeUser.Text);
            }
            catch
            {
                this.ShowDestinationFailure(70009);
                return;
            }
            this.Load_Office365_Connect();
        }

        private void ShowDestinationFailure(int textId)
        {
            this.Invoke(new MethodInvoker(() => MessageBox.Show(this, StringTable.Get(textId), this.messageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation)));
            this.Init_Threads();
        }

        /// <summary>
        /// Thread of Load_Exchange_Connect: into Client, in the mailbox the mapping names for the
        /// signed-in user when it names one.
        /// </summary>
        private void Exchange_Server_call_back()
        {
            try
            {
                string mailbox = this.MappedMailbox(string.Empty);
                if (mailbox.Length > 0)
                {
                    this.Client.ImpersonateUser(ItemChoice.SmtpAddress, mailbox);
                    this.mailboxInfonew = this.Client.GetMailboxInfo(mailbox);
                }
            }
            catch
            {
                this.ShowDestinationFailure(69355);
                return;
            }
            this.MigratePreparedFolders((folderPath, messages) => this.AppendToDestination(null, folderPath, messages));
        }

        /// <summary>
        /// Thread of Load_Office365_Connect: each folder where GetOffice365DestinationFolder puts
        /// it for the chosen destination row.
        /// </summary>
        private void Office365_Browser_call_back()
        {
            int outputIndex = this.DestinationRow();
            string mailbox = this.MappedMailbox(StringTable.Get(11349));
            this.MigratePreparedFolders((folderPath, messages) =>
            {
                ExchangeFolderInfo folder = null;
                this.GetOffice365DestinationFolder(outputIndex, mailbox, ref folder, folderPath, folderPath, folderPath, false, false);
                return this.AppendToDestination(folder, folderPath, messages);
            });
        }

        /// <summary>
        /// Job thread of type 12: the checked folders, each where GetFolderUriInformation puts it
        /// for the chosen destination row.
        /// </summary>
        private void Office365_To_Office365_Migrator()
        {
            this.PrepareSelectedFolders();
            int outputIndex = this.DestinationRow();
            string mailbox = this.MappedMailbox(StringTable.Get(11349));
            this.MigratePreparedFolders((folderPath, messages) =>
            {
                ExchangeFolderInfo folder = null;
                IEWSClient client = this.Client;
                ExchangeMailboxInfo info = this.mailboxInfonew;
                this.GetFolderUriInformation(outputIndex, mailbox, ref folder, folderPath, folderPath, folderPath, false, false, ref client, ref info);
                this.Client = client;
                this.mailboxInfonew = info;
                return this.AppendToDestination(folder, folderPath, messages);
            });
        }

        /// <summary>
        /// Google destination: signs in as the destination address, then imports each folder's
        /// messages under a label of the folder's path.
        /// </summary>
        private void Gmail_call_back()
        {
            try
            {
                string tokenFolder = this.appDataPath + StringTable.Get(91669);
                Directory.CreateDirectory(tokenFolder);
                string mailboxId = string.Empty;
                this.destinationGmailService = GmailApiAuthorizer.Authorize(this.gmailClientId, this.gmailClientSecret, this.gmailScopes, this.gmailApplicationName,
                    this.ExchangeUser.Text, this.appDataPath, this.gmailTokenKey, ref mailboxId, ref this.destinationGmailCredential, tokenFolder);
            }
            catch
            {
                this.ShowDestinationFailure(70009);
                return;
            }
            this.MigratePreparedFolders((folderPath, messages) =>
            {
                GmailImporter importer = new GmailImporter(this.destinationGmailService, this.destinationGmailService.Users.Messages.List("me"), folderPath);
                List<string> emails = messages.Select(EmlText).ToList();
                List<string> failed = importer.ImportMultipleEmailsAsync(emails, messages.Select(m => true).ToList()).Result;
                foreach (string email in failed)
                    this.LoadDetailedLog(folderPath + "," + messages[emails.IndexOf(email)].Subject);
                return failed.Count;
            });
        }

        private static string EmlText(MailMessage message)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                message.Save(stream, SaveOptions.DefaultEml);
                return System.Text.Encoding.UTF8.GetString(stream.ToArray());
            }
        }

        /// <summary>
        /// Appends the messages to the folder, or, when it is null, to the folder of the same path
        /// below the mailbox root, found or made. Returns how many could not be appended.
        /// </summary>
        private int AppendToDestination(ExchangeFolderInfo folder, string folderPath, List<MailMessage> messages)
        {
            Action<MailMessage> append = folder == null ? ExchangeFolder(this.Client, this.mailboxInfonew, folderPath) : message => this.Client.AppendMessage(folder.Uri, message);
            int failed = 0;
            foreach (MailMessage message in messages)
            {
                try
                {
                    append(message);
                }
                catch
                {
                    failed++;
                }
            }
            return failed;
        }

        /// <summary>
        /// The migration that the destinations share: for each prepared folder, until
        /// blStopProcess, the source messages that the filters pass go to store(path, messages),
        /// which returns how many it could not store. One log line a folder, as a backup's: path,
        /// messages listed, messages stored (and the error, if one ended the folder).
        /// </summary>
        private void MigratePreparedFolders(Func<string, List<MailMessage>, int> store)
        {
            try
            {
                this.ReadSourceAccount((ews, imap, pop3) =>
                {
                    for (int i = 0; i < this.folderListInfo.Count && !this.blStopProcess; i++)
                    {
                        FolderInfoClass folder = this.folderListInfo[i];
                        int listed = 0;
                        int stored = 0;
                        string error = string.Empty;
                        try
                        {
                            List<MailMessage> messages = new List<MailMessage>();
                            this.ReadSourceFolder(folder.Tag, ews, imap, pop3, ref listed, messages.Add);
                            stored = messages.Count - store(folder.Path, messages);
                        }
                        catch (Exception ex)
                        {
                            error = "," + ex.Message;
                        }
                        this.LoadDetailedLog(folder.Path + "," + listed + "," + stored + error);
                        this.SetConnectionState(i + 1);
                    }
                });
            }
            catch (Exception ex)
            {
                this.strStatusText = ex.Message;
            }
            this.EndOnWindow(this.EndMigration);
        }

        /// <summary>
        /// At the end of a migration: unlocked as after a backup, with what StartProcess locks
        /// only for the server route, and the destination fields back (Init_Threads).
        /// </summary>
        private void EndMigration()
        {
            this.EndBackup();
            this.btnClose.Enabled = true;
            this.chkLocal.Enabled = true;
            this.stopToolStripMenuItem.Enabled = true;
            this.closeMdiToolStripMenuItem.Enabled = true;
            this.Init_Threads();
        }

        /// <summary>
        /// The destination mailbox that the mapping names for the signed-in user, or unmapped.
        /// </summary>
        private string MappedMailbox(string unmapped)
        {
            return (string)this.mappingDataGridView.Invoke(new Func<string>(() =>
            {
                foreach (DataGridViewRow row in this.mappingDataGridView.Rows)
                {
                    if (!row.IsNewRow && Convert.ToString(row.Cells[0].Value) == this.userName)
                        return Convert.ToString(row.Cells[1].Value);
                }
                return unmapped;
            }));
        }

        private int DestinationRow()
        {
            return (int)this.destFormatListView.Invoke(new Func<int>(() => this.destFormatListView.SelectedIndex));
        }

        /// <summary>
        /// -1: connecting to the destination; n: n of the prepared folders migrated.
        /// </summary>
        private void SetConnectionState(int state)
        {
            if (this.progressBarInit.InvokeRequired)
            {
                this.progressBarInit.BeginInvoke(new Action<int>(this.SetConnectionState), state);
                return;
            }
            this.ShowDestinationProgress(state < 0 ? "Connecting..." : state + " / " + this.folderListInfo.Count);
            this.progressBarInit.Maximum = Math.Max(this.folderListInfo.Count, 1);
            this.progressBarInit.Value = Math.Min(Math.Max(state, 0), this.progressBarInit.Maximum);
        }

        /// <summary>
        /// 0: listing the destination's mailboxes; 1: listed: list_sharedmbox fills the mapping
        /// menu and the source users fill the mapping rows.
        /// </summary>
        private void SetMailboxDetectionState(int state)
        {
            if (this.progressBarInit.InvokeRequired)
            {
                this.progressBarInit.BeginInvoke(new Action<int>(this.SetMailboxDetectionState), state);
                return;
            }
            if (state == 0)
            {
                this.ShowDestinationProgress("Detecting mailboxes...");
                return;
            }
            this.mappingContextMenuStrip.Items.Clear();
            foreach (ExchangeMailbox mailbox in this.list_sharedmbox)
                this.mappingContextMenuStrip.Items.Add(mailbox.EmailAddress, null, this.item_Click);
            this.mappingContextMenuStrip.Items.Add(StringTable.Get(69802), null, this.item_Click);
            this.mappingDataGridView.Rows.Clear();
            foreach (string user in this.domainUserEmails.Count > 0 ? this.domainUserEmails : new List<string> { this.userName })
                this.mappingDataGridView.Rows.Add(user, string.Empty, string.Empty);
            // The next run migrates with this mapping instead of detecting again.
            this.chbdetectmailbox.Checked = false;
            this.Init_Threads();
        }

        private void ShowDestinationProgress(string text)
        {
            this.grpLoader.Visible = true;
            this.progressBarInit.Visible = true;
            this.lblInitStatusValue.Visible = true;
            this.lblInitStatusValue.Text = text;
        }

        private void mappingDataGridView_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right && e.RowIndex >= 0 && e.ColumnIndex >= 0)
                this.mappingDataGridView.CurrentCell = this.mappingDataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex];
        }

        /// <summary>
        /// The menu is for the current row: item_Click reads it from the menu's Tag.
        /// </summary>
        private void mappingContextMenuStrip_Opening(object sender, CancelEventArgs e)
        {
            DataGridViewCell cell = this.mappingDataGridView.CurrentCell;
            e.Cancel = cell == null || cell.OwningRow.IsNewRow;
            if (!e.Cancel)
                this.mappingContextMenuStrip.Tag = cell.RowIndex;
        }

        private void languageComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.languageIndex = this.languageComboBox.SelectedIndex + 1;
        }

        /// <summary>
        /// Each well-known folder name becomes its name in the chosen language (languageIndex);
        /// a name it has none for stays.
        /// </summary>
        private void Setfoldername(ref string deletedItemsName, ref string inboxName, ref string outboxName, ref string draftsName, ref string sentItemsName, ref string extraFolderName1, ref string extraFolderName2)
        {
            deletedItemsName = this.LocalizedOrSame(deletedItemsName);
            inboxName = this.LocalizedOrSame(inboxName);
            outboxName = this.LocalizedOrSame(outboxName);
            draftsName = this.LocalizedOrSame(draftsName);
            sentItemsName = this.LocalizedOrSame(sentItemsName);
            extraFolderName1 = this.LocalizedOrSame(extraFolderName1);
            extraFolderName2 = this.LocalizedOrSame(extraFolderName2);
        }

        private string LocalizedOrSame(string folderName)
        {
            string name = folderName;
            string localized = this.GetLocalizedFolderName(ref name);
            return localized.Length > 0 ? localized : folderName;
        }
    }
}
