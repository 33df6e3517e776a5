/*
 * Resolves the Exchange folder that migrated items are written to, and rolls PST output over to a
 * new numbered file once the current one grows past a chosen size. The Exchange part rebuilds the
 * shared Client with a freshly refreshed OAuth token and picks the mailbox, which may be an
 * impersonated one. It then maps the source path onto a well-known folder, a contacts or calendar
 * subfolder, or a path under the root or another parent URI. The PST part measures the file at
 * currentPstPath and, on overflow, replaces the shared personalStorage and rebuilds the current
 * folder path inside it. Both methods return results through ref parameters and swallow
 * exceptions, so a failure leaves those refs as last assigned.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Identity.Client;
using Aspose.Email.Clients;
using Aspose.Email.Clients.Exchange;
using Aspose.Email.Clients.Exchange.WebService;
using Aspose.Email.Storage.Pst;

namespace QuadeRio
{
    /// <summary>
    /// Class for setting parameters for migration and backup tools
    /// </summary>
    public partial class Wizard : System.Windows.Forms.Form
    {
        /// <summary>
        /// Sets destinationFolder for one source folder. The Client field and mailboxInfonew are
        /// replaced on every call, and the branches below read both. The first branch that applies
        /// wins: the mapping branch, then contacts, then calendar, then a plain lookup of
        /// folderPath. Only the mapping branch and its root fallback create missing folders.
        /// </summary>
        private void GetOffice365DestinationFolder(int outputIndex, string impersonateMailbox, ref ExchangeFolderInfo destinationFolder, string folderPath, string sourceFolderPath, string subFolderPath, bool isCalendarMigration, bool isContactMigration)
        {
            try
            {
                try
                {
                    // The previous client is disposed before a new one is built. Any exception
                    // here, such as one from a null Client, is ignored so that setup continues.
                    this.Client.Dispose();
                }
                catch { }
                var scopes = new[] { "https://outlook.office.com/EWS.AccessAsUser.All" };
                // Blocking on Result makes this thread wait for the cached accounts. The first
                // account is then used for the silent token request.
                var accounts = destinationPublicClientApp.GetAccountsAsync().Result;
                // WithForceRefresh(true) asks for a new token rather than a cached one. If the
                // silent request throws, control goes to the outer catch and destinationFolder
                // keeps the value the caller passed in.
                var token = destinationPublicClientApp.AcquireTokenSilent(scopes, accounts.FirstOrDefault()).WithForceRefresh(true).ExecuteAsync().Result.AccessToken;
                this.destinationNetworkCredential = new OAuthNetworkCredential(token);
                if (null != this.destinationNetworkCredential)
                    this.Client = EWSClient.GetEWSClient(Server, this.destinationNetworkCredential);
                else
                    this.Client = EWSClient.GetEWSClient(Server, ExchangeUser.Text, ExchangePassword.Text);

                // With slash as the separator, folder paths given to FolderExists and CreateFolder
                // are split on '/'. That is why the mapping branch turns backslashes into slashes
                // first.
                this.Client.UseSlashAsFolderSeparator = true;
                // Starts from the signed-in mailbox. The block below replaces this only when
                // impersonation is selected and visible, and only for output indexes 11 and 23.
                mailboxInfonew = this.Client.GetMailboxInfo(ExchangeUser.Text);
                // All three conditions must hold before the mailbox is switched: the archive box
                // must be checked and visible, the index must be 11 or 23, and impersonateMailbox
                // must differ from table entry 11349.
                if (IsArchiveMailbox.Checked && IsArchiveMailbox.Visible)
                    if (outputIndex == 11 || outputIndex == 23)
                        if (impersonateMailbox != StringTable.Get(11349))
                        {
                            try
                            {
                                //impersonate
                                try
                                {
                                    // A failed impersonation is ignored, so GetMailboxInfo below
                                    // still asks for the requested address with the signed-in
                                    // user's rights. If that call also throws, mailboxInfonew
                                    // keeps the signed-in mailbox.
                                    this.Client.ImpersonateUser(ItemChoice.PrimarySmtpAddress, impersonateMailbox);
                                }
                                catch (Exception ext)
                                {
                                    //not has impersonate permission
                                }


                                mailboxInfonew = this.Client.GetMailboxInfo(impersonateMailbox);
                            }
                            catch { }
                        }


                #region for Primary mail
                // Only output indexes 11 and 23 map source paths onto the mailbox's well-known
                // folders. Other indexes use the lookups further down.
                if (this.IsImpersonation.Checked && (outputIndex == 11 || outputIndex == 23))
                {
                    // This branch needs IsImpersonation checked. That check is separate from the
                    // archive condition above, so the branch can run against either the signed-in
                    // mailbox or the switched one.
                    try
                    {
                        // From here on, both folderPath and sourceFolderPath hold the slash form.
                        // folderPath is a by-value parameter, so the caller never sees this
                        // change.
                        folderPath = sourceFolderPath.Replace("\\", "/");
                        sourceFolderPath = folderPath;
                        string deletedItemsName = StringTable.Get(39262);
                        string inboxName = StringTable.Get(39289);
                        string outboxName = StringTable.Get(39300);
                        string draftsName = StringTable.Get(39313);
                        string sentItemsName = StringTable.Get(39326);
                        string targetPath = folderPath;
                        string extraFolderName1 = StringTable.Get(238);
                        string extraFolderName2 = StringTable.Get(391);
                        // Setfoldername may overwrite these names by ref. Only the subfolder tests
                        // below read inboxName, deletedItemsName, draftsName and sentItemsName;
                        // the end-of-path tests read table entries directly, so renamed names
                        // never reach them.
                        if (chkAddrBook.Checked)
                            Setfoldername(ref deletedItemsName, ref inboxName, ref outboxName, ref draftsName, ref sentItemsName, ref extraFolderName1, ref extraFolderName2);
                        try
                        {
                            // The tests run in order and the first match wins. A path ending in a
                            // well-known folder name resolves to that folder itself, ahead of the
                            // subfolder tests that can create folders. targetPath is lowercased
                            // but the table entry is not, so a match needs an entry with no
                            // capitals.
                            if (targetPath.ToLower().EndsWith(StringTable.Get(1106)))
                                destinationFolder = this.Client.GetFolderInfo(this.mailboxInfonew.NotesUri);
                            else if (targetPath.ToLower().EndsWith(StringTable.Get(4385)))
                                destinationFolder = this.Client.GetFolderInfo(this.mailboxInfonew.TasksUri);
                            else if (targetPath.ToLower().EndsWith(StringTable.Get(39289)))
                                destinationFolder = this.Client.GetFolderInfo(this.mailboxInfonew.InboxUri);
                            else if (targetPath.ToLower().EndsWith(StringTable.Get(39262)) || targetPath.ToLower().EndsWith(StringTable.Get(60545)))
                                destinationFolder = this.Client.GetFolderInfo(this.mailboxInfonew.DeletedItemsUri);
                            else if (targetPath.ToLower().EndsWith(StringTable.Get(39313)))
                                destinationFolder = this.Client.GetFolderInfo(this.mailboxInfonew.DraftsUri);
                            else if (targetPath.ToLower().EndsWith(StringTable.Get(39326)) || targetPath.ToLower().EndsWith(StringTable.Get(39375)))
                                destinationFolder = this.Client.GetFolderInfo(this.mailboxInfonew.SentItemsUri);
                            else if (targetPath.ToLower().EndsWith(StringTable.Get(39300)))
                                destinationFolder = this.Client.GetFolderInfo(this.mailboxInfonew.OutboxUri);
                            else if (targetPath.ToLower().EndsWith(StringTable.Get(51210)))
                                destinationFolder = this.Client.GetFolderInfo(this.mailboxInfonew.JournalUri);
                            else if (sourceFolderPath.IndexOf(StringTable.Get(51244), StringComparison.OrdinalIgnoreCase) != -1)
                            {
                                // Subfolder mapping works in three steps. Every occurrence of the
                                // marker entry is removed, each separator entry 10209 is swapped
                                // for entry 31957, and the result is looked up under NotesUri. A
                                // null result counts as missing, and the whole remaining path is
                                // then created there. The branches below repeat these steps with a
                                // different parent URI.
                                sourceFolderPath = sourceFolderPath.Replace(StringTable.Get(51257), "");
                                subFolderPath = sourceFolderPath.Replace(StringTable.Get(10209), StringTable.Get(31957));

                                this.Client.FolderExists(this.mailboxInfonew.NotesUri, subFolderPath, out destinationFolder);
                                if (destinationFolder == null)
                                    destinationFolder = this.Client.CreateFolder(this.mailboxInfonew.NotesUri, subFolderPath);
                            }
                            else if (sourceFolderPath.IndexOf(StringTable.Get(51270), StringComparison.OrdinalIgnoreCase) != -1)
                            {
                                sourceFolderPath = sourceFolderPath.Replace(StringTable.Get(51283), "");
                                subFolderPath = sourceFolderPath.Replace(StringTable.Get(10209), StringTable.Get(31957));
                                this.Client.FolderExists(this.mailboxInfonew.TasksUri, subFolderPath, out destinationFolder);
                                if (destinationFolder == null)
                                    destinationFolder = this.Client.CreateFolder(this.mailboxInfonew.TasksUri, subFolderPath);
                            }
                            else if (sourceFolderPath.IndexOf(StringTable.Get(51296), StringComparison.OrdinalIgnoreCase) != -1 || sourceFolderPath.IndexOf(inboxName + StringTable.Get(10209), StringComparison.OrdinalIgnoreCase) != -1)
                            {
                                // The path is tested in two forms: the table marker, or inboxName
                                // followed by the separator entry. In the second form that prefix
                                // is deleted first, so only the deeper folders are created beneath
                                // the Inbox. Replace deletes every occurrence, not only the
                                // leading one.
                                if (sourceFolderPath.IndexOf(inboxName + StringTable.Get(10209), StringComparison.OrdinalIgnoreCase) != -1)
                                {
                                    sourceFolderPath = sourceFolderPath.Replace(inboxName + StringTable.Get(10209), "");
                                }
                                sourceFolderPath = sourceFolderPath.Replace(StringTable.Get(51309), "");
                                subFolderPath = sourceFolderPath.Replace(StringTable.Get(10209), StringTable.Get(31957));
                                this.Client.FolderExists(this.mailboxInfonew.InboxUri, subFolderPath, out destinationFolder);
                                if (destinationFolder == null)
                                    destinationFolder = this.Client.CreateFolder(this.mailboxInfonew.InboxUri, subFolderPath);
                            }
                            else if (sourceFolderPath.IndexOf(StringTable.Get(51322), StringComparison.OrdinalIgnoreCase) != -1 || sourceFolderPath.IndexOf(deletedItemsName + StringTable.Get(10209), StringComparison.OrdinalIgnoreCase) != -1)
                            {
                                // This uses the same two-form test as the Inbox branch, with
                                // deletedItemsName. A name changed by Setfoldername is matched
                                // here.
                                if (sourceFolderPath.IndexOf(deletedItemsName + StringTable.Get(10209), StringComparison.OrdinalIgnoreCase) != -1)
                                {
                                    sourceFolderPath = sourceFolderPath.Replace(deletedItemsName + StringTable.Get(10209), "");
                                }
                                sourceFolderPath = sourceFolderPath.Replace(StringTable.Get(51351), "");
                                subFolderPath = sourceFolderPath.Replace(StringTable.Get(10209), StringTable.Get(31957));
                                this.Client.FolderExists(this.mailboxInfonew.DeletedItemsUri, subFolderPath, out destinationFolder);
                                if (destinationFolder == null)
                                    destinationFolder = this.Client.CreateFolder(this.mailboxInfonew.DeletedItemsUri, subFolderPath);
                            }
                            else if (sourceFolderPath.IndexOf(StringTable.Get(51380), StringComparison.OrdinalIgnoreCase) != -1 || sourceFolderPath.IndexOf(draftsName + StringTable.Get(10209), StringComparison.OrdinalIgnoreCase) != -1)
                            {
                                // This uses the same two-form test, with draftsName and the Drafts
                                // folder as parent.
                                if (sourceFolderPath.IndexOf(draftsName + StringTable.Get(10209), StringComparison.OrdinalIgnoreCase) != -1)
                                {
                                    sourceFolderPath = sourceFolderPath.Replace(draftsName + StringTable.Get(10209), "");
                                }
                                sourceFolderPath = sourceFolderPath.Replace(StringTable.Get(51395), "");
                                subFolderPath = sourceFolderPath.Replace(StringTable.Get(10209), StringTable.Get(31957));
                                this.Client.FolderExists(this.mailboxInfonew.DraftsUri, subFolderPath, out destinationFolder);
                                if (destinationFolder == null)
                                    destinationFolder = this.Client.CreateFolder(this.mailboxInfonew.DraftsUri, subFolderPath);
                            }
                            else if (sourceFolderPath.IndexOf(StringTable.Get(51410), StringComparison.OrdinalIgnoreCase) != -1 || sourceFolderPath.IndexOf(StringTable.Get(51433), StringComparison.OrdinalIgnoreCase) != -1
                                || sourceFolderPath.IndexOf(sentItemsName + StringTable.Get(10209), StringComparison.OrdinalIgnoreCase) != -1)
                            {
                                // Sent items accept two table markers as well as sentItemsName
                                // followed by the separator entry. Only the sentItemsName prefix
                                // form is stripped before the marker entry 51444 is removed.
                                if (sourceFolderPath.IndexOf(sentItemsName + StringTable.Get(10209), StringComparison.OrdinalIgnoreCase) != -1)
                                {
                                    sourceFolderPath = sourceFolderPath.Replace(sentItemsName + StringTable.Get(10209), "");
                                }
                                sourceFolderPath = sourceFolderPath.Replace(StringTable.Get(51444), "");
                                subFolderPath = sourceFolderPath.Replace(StringTable.Get(10209), StringTable.Get(31957));
                                this.Client.FolderExists(this.mailboxInfonew.SentItemsUri, subFolderPath, out destinationFolder);
                                if (destinationFolder == null)
                                    destinationFolder = this.Client.CreateFolder(this.mailboxInfonew.SentItemsUri, subFolderPath);
                            }
                            else if (sourceFolderPath.IndexOf(StringTable.Get(51467), StringComparison.OrdinalIgnoreCase) != -1)
                            {
                                // Outbox subfolders match only their table marker; no renamed name
                                // is checked for them.
                                sourceFolderPath = sourceFolderPath.Replace(StringTable.Get(51482), "");
                                subFolderPath = sourceFolderPath.Replace(StringTable.Get(10209), StringTable.Get(31957));
                                this.Client.FolderExists(this.mailboxInfonew.OutboxUri, subFolderPath, out destinationFolder);
                                if (destinationFolder == null)
                                    destinationFolder = this.Client.CreateFolder(this.mailboxInfonew.OutboxUri, subFolderPath);
                            }
                            else if (sourceFolderPath.IndexOf(StringTable.Get(51497), StringComparison.OrdinalIgnoreCase) != -1)
                            {
                                // Journal subfolders likewise match only their table marker.
                                sourceFolderPath = sourceFolderPath.Replace(StringTable.Get(51514), "");
                                subFolderPath = sourceFolderPath.Replace(StringTable.Get(10209), StringTable.Get(31957));
                                this.Client.FolderExists(this.mailboxInfonew.JournalUri, subFolderPath, out destinationFolder);
                                if (destinationFolder == null)
                                    destinationFolder = this.Client.CreateFolder(this.mailboxInfonew.JournalUri, subFolderPath);
                            }
                            else
                            {
                                // Any path that matched nothing keeps its full converted form and
                                // is found or created under the mailbox root.
                                subFolderPath = sourceFolderPath.Replace(StringTable.Get(10209), StringTable.Get(31957));
                                try
                                {
                                    this.Client.FolderExists(this.mailboxInfonew.RootUri, subFolderPath, out destinationFolder);
                                    if (destinationFolder == null)
                                        destinationFolder = this.Client.CreateFolder(this.mailboxInfonew.RootUri, subFolderPath);
                                }
                                catch (Exception rootex)
                                {
                                    // If lookup or creation under the root throws, the folder
                                    // named by customFolderName_tmp under the root is
                                    // used instead.
                                    this.Client.FolderExists(this.mailboxInfonew.RootUri, customFolderName_tmp, out destinationFolder);
                                    if (destinationFolder == null)
                                        destinationFolder = this.Client.CreateFolder(this.mailboxInfonew.RootUri, customFolderName_tmp);
                                }

                            }
                        }
                        catch
                        { }

                    }
                    catch
                    {

                    }
                }
                #endregion

                else if (isContactMigration)
                {
                    // Contacts folders are only looked up, never created, and destinationFolder
                    // gets whatever FolderExists returns. The path is FolderPath, then separator
                    // entry 31957, then the converted source path. For example, FolderPath
                    // 'Migrated' and a single source folder 'Friends' give 'Migrated' + entry +
                    // 'Friends'.
                    subFolderPath = sourceFolderPath.Replace(StringTable.Get(10209), StringTable.Get(31957));
                    folderPath = FolderPath + StringTable.Get(31957) + subFolderPath;
                    // The slash separator is switched off only for this lookup and switched back
                    // afterwards, so later calls on the shared Client still split on '/'.
                    this.Client.UseSlashAsFolderSeparator = false;
                    Client.FolderExists(this.mailboxInfonew.ContactsUri, folderPath, out destinationFolder);
                    this.Client.UseSlashAsFolderSeparator = true;
                }
                else if (isCalendarMigration)
                {
                    subFolderPath = sourceFolderPath.Replace(StringTable.Get(10209), StringTable.Get(31957));
                    folderPath = FolderPath + StringTable.Get(31957) + subFolderPath;
                    // This is the same lookup-only path as the contacts branch, under CalendarUri
                    // instead.
                    this.Client.UseSlashAsFolderSeparator = false;
                    Client.FolderExists(this.mailboxInfonew.CalendarUri, folderPath, out destinationFolder);
                    this.Client.UseSlashAsFolderSeparator = true;
                }
                else
                {
                    // The parent is the mailbox root when FolderHierarchy is hidden or checked.
                    // Only when it is shown and unchecked is table entry 37253 used as the parent
                    // URI.
                    string parentFolderUri = string.Empty;
                    if (!FolderHierarchy.Visible)
                        parentFolderUri = this.mailboxInfonew.RootUri;
                    else if (FolderHierarchy.Checked)
                        parentFolderUri = this.mailboxInfonew.RootUri;
                    else
                        parentFolderUri = StringTable.Get(37253);

                    // folderPath here is the caller's value unchanged, because the slash
                    // conversion runs only in the mapping branch. Nothing is created if the folder
                    // is missing.
                    Client.FolderExists(parentFolderUri, folderPath, out destinationFolder);
                }
            }
            catch (Exception exdel)
            { }
        }

        /// <summary>
        /// Checks the current PST against the size limit picked by
        /// pstSizeLimitIndex. Once the file is over the limit, this starts a new
        /// numbered Unicode PST, rebuilds strCurrentFolder inside it, and returns the new folder
        /// through folderInfo_Write. Any exception is swallowed, so the caller keeps writing
        /// wherever the refs point.
        /// </summary>
        public void CheckPstSize(ref FolderInfo folderInfo_Write, string strTreePath, string strCurrentFolder, ref FolderInfo folderInfo_WriteBkp)
        {
            try
            {
                // The size is read from the file on disk at every call. If the file cannot be
                // read, FileInfo.Length throws and the outer catch ends the check with no split.
                long pstFileLength = new System.IO.FileInfo(currentPstPath).Length;
                // Limits are in binary gigabytes: 2147483648 is 2 x 1024^3, and indexes 1 to 5
                // give 5, 10, 20, 25 and 30 GiB. Any index outside 0 to 5 keeps the 2 GiB default.
                long pstLimit = 2147483648;
                if (pstSizeLimitIndex == 0)
                    pstLimit = 2147483648;
                else if (pstSizeLimitIndex == 1)
                    pstLimit = 5368709120;
                else if (pstSizeLimitIndex == 2)
                    pstLimit = 10737418240;
                else if (pstSizeLimitIndex == 3)
                    pstLimit = 21474836480;
                else if (pstSizeLimitIndex == 4)
                    pstLimit = 26843545600;
                else if (pstSizeLimitIndex == 5)
                    pstLimit = 32212254720;

                // The test is strictly greater than, so a file of exactly the limit is not split
                // yet.
                if (pstFileLength > pstLimit)
                {
                    blPstCreated = true;
                    // Each split raises pstPartNumber by one. The same number is used in both the
                    // new file name and the new display name.
                    pstPartNumber += 1;

                    // The name is built from pstBasePath, which this method
                    // never changes. Each split therefore adds one number to the same base instead
                    // of stacking numbers.
                    string newPstPath = pstBasePath;
                    // Four characters are dropped from the end, which assumes the base ends in a
                    // four-character extension such as '.pst'. Separator entry 10274, the part
                    // number and '.pst' are then appended. For pstBasePath 'mail.pst' and part 3,
                    // the new path is 'mail' + entry + '3.pst'.
                    newPstPath = newPstPath.Remove(newPstPath.Length - 4, 4);
                    newPstPath = newPstPath + StringTable.Get(10274) + pstPartNumber.ToString() + ".pst";
                    // currentPstPath now points at the new file, so the next call measures it
                    // instead of the full one.
                    currentPstPath = newPstPath;
                    // The old store is released only once the new one exists, so a failed Create
                    // leaves the writes going to the old store instead of a disposed one.
                    PersonalStorage newStorage = PersonalStorage.Create(newPstPath, FileFormatVersion.Unicode);
                    personalStorage.Dispose();
                    personalStorage = newStorage;

                    // The store's display name gets the same separator entry and part number as
                    // the file name.
                    string newDisplayName = pstDisplayName + StringTable.Get(10274) + pstPartNumber.ToString();
                    personalStorage.Store.ChangeDisplayName(newDisplayName);


                    // Both refs move to the new root. folderInfo_WriteBkp stays at that root while
                    // folderInfo_Write is walked down to the current folder below.
                    folderInfo_Write = personalStorage.RootFolder;
                    folderInfo_WriteBkp = folderInfo_Write;

                    try
                    {
                        // strCurrentFolder is rebuilt under the new root, split on backslashes,
                        // reusing any folder already present and adding missing ones.
                        // separatorIndex starts at 1 only so that the loop is entered. For
                        // example, 'Inbox\Projects\Alpha' gives 'Inbox' and 'Projects' in this
                        // branch and 'Alpha' in the else branch, which leaves folderInfo_Write at
                        // Alpha.
                        string remainingPath = strCurrentFolder;
                        int separatorIndex = 1;
                        while (separatorIndex != -1)
                        {
                            separatorIndex = remainingPath.IndexOf('\\');
                            if (separatorIndex != -1)
                            {
                                string segment = remainingPath.Substring(0, separatorIndex);
                                try
                                {
                                    // Each segment is cut at the last occurrence of table entry
                                    // 11341. When the entry does not occur, LastIndexOf returns
                                    // -1, Substring throws, and the catch keeps the segment whole.
                                    segment = segment.Substring(0, segment.LastIndexOf(StringTable.Get(11341)));
                                }
                                catch { }
                                FolderInfo existingFolder = folderInfo_Write.GetSubFolder(segment);
                                if (existingFolder == null)
                                { folderInfo_Write = folderInfo_Write.AddSubFolder(segment); }
                                else
                                { folderInfo_Write = existingFolder; }
                                // The segment and its backslash are removed, so the next pass sees
                                // only the rest of the path.
                                remainingPath = remainingPath.Remove(0, separatorIndex + 1);
                            }
                            else
                            {
                                try
                                {
                                    // The last segment gets the same cut, and the loop then ends
                                    // with break. If any step throws, folderInfo_Write stays at
                                    // the deepest folder reached and folderInfo_WriteBkp stays at
                                    // the root.
                                    remainingPath = remainingPath.Substring(0, remainingPath.LastIndexOf(StringTable.Get(11341)));
                                }
                                catch { }
                                FolderInfo existingFolder = folderInfo_Write.GetSubFolder(remainingPath);
                                if (existingFolder == null)
                                {
                                    folderInfo_Write = folderInfo_Write.AddSubFolder(remainingPath);
                                }
                                else { folderInfo_Write = existingFolder; }
                                break;
                            }
                        }
                    }
                    catch { }

                }

            }
            catch { }
        }

    }
}
