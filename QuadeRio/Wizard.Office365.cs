/*
 * Signs the wizard back in to Exchange Web Services with a freshly refreshed OAuth token, then
 * works out the destination folder that migrated items go to. AuthenticateUser rebuilds the shared
 * Client and mailboxInfonew fields. GetFolderUriInformation repeats the same sign-in on a client
 * passed by reference. Depending on the output index and the checkboxes, it then maps a folder
 * name onto a default mailbox folder and finds or creates the folder under it, or it only looks a
 * folder up under Contacts, Calendar or a chosen parent. Both methods read Server and ExchangeUser
 * and share the token source and network credential with the rest of the class. Neither method
 * throws; a failed sign-in shows up as a null client.
 */
using System;
using Aspose.Email.Mapi;
using System.Data.SQLite;
using System.Net.NetworkInformation;
using System.IO.Compression;
using Microsoft.Win32;
using System.Linq;
using Aspose.Email;

namespace QuadeRio
{
    public partial class Wizard : System.Windows.Forms.Form
    {

        /// <summary>
        /// The live EWS client that AuthenticateUser replaces. It is null after a failed sign-in,
        /// so code that uses it must check for null first.
        /// </summary>
        public Aspose.Email.Clients.Exchange.WebService.IEWSClient Client { get; set; }
        /// <summary>
        /// Mailbox info for the ExchangeUser address, reloaded after each sign-in. Its folder URIs
        /// are the parents that folder lookups and creations start from.
        /// </summary>
        Aspose.Email.Clients.Exchange.ExchangeMailboxInfo mailboxInfonew;

        /// <summary>
        /// Parent path put in front of the folder path for lookups under Contacts or Calendar,
        /// joined to it with the StringTable 31957 separator.
        /// </summary>
        string FolderPath;
        /// <summary>
        /// ExchangeUser.Text is the address whose mailbox info is loaded after every sign-in.
        /// </summary>
        System.Windows.Forms.TextBox ExchangePassword, ExchangeUser;
        /// <summary>
        /// Archive handling needs its box to be both checked and visible, while impersonation only
        /// needs its box checked. FolderHierarchy chooses RootUri as the parent when it is hidden
        /// or checked. chkAddrBook turns on remapping of the default folder names.
        /// </summary>
        System.Windows.Forms.CheckBox IsImpersonation, IsArchiveMailbox, FolderHierarchy, chkAddrBook;
        /// <summary>
        /// EWS endpoint passed to every GetEWSClient call in both methods.
        /// </summary>
        string Server;
        /// <summary>
        /// Fallback folder name, created under RootUri when finding or creating the derived path
        /// there throws.
        /// </summary>
        string customFolderName_tmp;

        /// <summary>
        /// Swaps the current EWS client for a new one built on a freshly refreshed token, then
        /// reloads mailbox info for the user in ExchangeUser. If any step throws, Client is left
        /// null, so no caller goes on with a disposed or half-made client.
        /// </summary>
        private void AuthenticateUser()
        {
            try
            {
                //End EWS Client Impersonation
                try
                {
                    // The old client is disposed before it is replaced. The empty catch covers a
                    // Client that is still null on the first call or after an earlier failed
                    // sign-in.
                    this.Client.Dispose();
                }
                catch { }

                // Both methods ask for the same single scope, so they get tokens for the same
                // resource.
                string[] scopes = { StringTable.Get(42465) };

                // Blocks the calling thread until the cached accounts are read, and only the first
                // of them is used below. With no cached account, FirstOrDefault yields null and
                // the silent call is left to succeed or throw on its own; a throw ends in the
                // catch that nulls Client.
                var accounts = destinationPublicClientApp.GetAccountsAsync().Result;

                // WithForceRefresh makes MSAL skip any cached access token and fetch a new one, so
                // the client never starts with a token that is about to expire.
                var result = destinationPublicClientApp.AcquireTokenSilent(scopes, accounts.FirstOrDefault()).WithForceRefresh(true).ExecuteAsync().Result;

                //Update the credential and the EWS Client
                string token = result.AccessToken;
                // The shared credential field is overwritten, so any other code that reads it
                // afterwards sees the new token.
                destinationNetworkCredential = new Aspose.Email.Clients.OAuthNetworkCredential(token);
                if (destinationNetworkCredential != null)
                    this.Client = Aspose.Email.Clients.Exchange.WebService.EWSClient.GetEWSClient(this.Server, destinationNetworkCredential);
                else
                    this.Client = Aspose.Email.Clients.Exchange.WebService.EWSClient.GetEWSClient(this.Server, this.ExchangeUser.Text, this.ExchangePassword.Text);
                // With slash as the separator, a multi-level path handed to the folder calls is
                // split on slashes.
                this.Client.UseSlashAsFolderSeparator = true;
                // Loads the folder URIs of the typed-in mailbox into the shared field; the archive
                // and impersonation handling is left to GetFolderUriInformation.
                mailboxInfonew = this.Client.GetMailboxInfo(ExchangeUser.Text);
            }
            catch { this.Client = null; }
        }

        /// <summary>
        /// Repeats the sign-in on the caller's client, then finds or creates the destination folder
        /// and returns it in _TargetFolder. The client, mailbox info and target folder are ref, so
        /// the caller sees the new objects. _LookupPath, _FolderName and _FolderPath are by value,
        /// so every rewrite of them stays local. On failure _Client comes back null, and
        /// _TargetFolder null or unchanged.
        /// </summary>
        private void GetFolderUriInformation(int _OutputIndex, string _ImpersonateMailbox, ref Aspose.Email.Clients.Exchange.ExchangeFolderInfo _TargetFolder, string _LookupPath, string _FolderName, string _FolderPath, bool _SaveInCalendar, bool _SaveInContact, ref Aspose.Email.Clients.Exchange.WebService.IEWSClient _Client, ref Aspose.Email.Clients.Exchange.ExchangeMailboxInfo _mailboxInfonew)
        {
            try
            {
                //End EWS Client Impersonation
                try
                {
                    // As in AuthenticateUser, disposal errors, including a null client, are
                    // ignored so that a new client is always attempted.
                    _Client.Dispose();
                }
                catch { }
                //Authenticate with credentials to client

                string[] scopes = { StringTable.Get(42465) };

                // Same blocking, first-account silent token flow as AuthenticateUser. A throw here
                // goes to the outer catch, which returns _Client as null.
                var accounts = destinationPublicClientApp.GetAccountsAsync().Result;

                var result = destinationPublicClientApp.AcquireTokenSilent(scopes, accounts.FirstOrDefault()).WithForceRefresh(true).ExecuteAsync().Result;

                //Update the credential and the EWS Client
                string token = result.AccessToken;
                destinationNetworkCredential = new Aspose.Email.Clients.OAuthNetworkCredential(token);
                if (destinationNetworkCredential != null)
                    _Client = Aspose.Email.Clients.Exchange.WebService.EWSClient.GetEWSClient(this.Server, destinationNetworkCredential);
                else
                    _Client = Aspose.Email.Clients.Exchange.WebService.EWSClient.GetEWSClient(this.Server, this.ExchangeUser.Text, this.ExchangePassword.Text);
                // Set again on every new client, because the Contacts and Calendar branches below
                // switch it off for the length of a single lookup.
                _Client.UseSlashAsFolderSeparator = true;

                // Starts from the signed-in user's own mailbox. The archive branch may then
                // replace this with the impersonated mailbox's info.
                _mailboxInfonew = _Client.GetMailboxInfo(this.ExchangeUser.Text);
                //If Archive Mailbox is selected set the Online Archive URI
                if (IsArchiveMailbox.Checked && IsArchiveMailbox.Visible)
                {
                    // Output indexes 11 and 23 are the only ones that get archive and
                    // impersonation handling; every other index falls through to the storage
                    // branch further down.
                    if (_OutputIndex == 11 || _OutputIndex == 23)//If Output is EWS or Online Archive Mailbox
                    {
                        // _ImpersonateMailbox is used both as the SMTP address to impersonate and
                        // as the mailbox to read.
                        if (_ImpersonateMailbox != StringTable.Get(11349))
                        {
                            try
                            {
                                //Mailbox Impersonation
                                try
                                {
                                    // A failed impersonation, or a failed mailbox info lookup
                                    // after it, ends the method as a failure rather than going on
                                    // in the signed-in user's own mailbox.
                                    _Client.ImpersonateUser(Aspose.Email.Clients.Exchange.WebService.ItemChoice.SmtpAddress, _ImpersonateMailbox);
                                }
                                catch (Exception ex)
                                {
                                    throw;
                                }
                                // Replacing the mailbox info makes every later folder URI point
                                // into the impersonated mailbox rather than the signed-in one.
                                _mailboxInfonew = _Client.GetMailboxInfo(_ImpersonateMailbox);
                            }
                            catch { throw; }
                        }
                    }
                }
                // This branch finds or creates the folder. Its empty catches swallow all errors,
                // so here _Client stays valid while _TargetFolder may be left as it was. The else
                // branch only looks folders up.
                if (IsImpersonation.Checked && (_OutputIndex == 11 || _OutputIndex == 23))//If Output is EWS or Online Archive Mailbox
                {
                    try
                    {
                        // _LookupPath and _FolderName both get the same separator-normalised name.
                        _LookupPath = _FolderName.Replace(StringTable.Get(31957), StringTable.Get(10209));
                        _FolderName = _LookupPath;

                        // Default folder names. They feed only the IndexOf tests, each with the
                        // 10209 separator appended, so a name counts as a match only when a
                        // subfolder follows it.
                        string deletedItemsName = StringTable.Get(39262);
                        string inboxName = StringTable.Get(39289);
                        string outboxName = StringTable.Get(39300);
                        string draftsName = StringTable.Get(39313);
                        string sentItemsName = StringTable.Get(39326);
                        string extraFolderName1 = StringTable.Get(238);
                        string extraFolderName2 = StringTable.Get(391);
                        // Setfoldername rewrites all seven names through ref, so an address-book
                        // run matches a different set of parent-folder names.
                        if (chkAddrBook.Checked)
                            Setfoldername(ref deletedItemsName, ref inboxName, ref outboxName, ref draftsName, ref sentItemsName, ref extraFolderName1, ref extraFolderName2);
                        try
                        {
                            string targetPath = _LookupPath;
                            // The first match wins. The EndsWith tests come first so that a
                            // default folder maps straight to its existing URI with nothing
                            // created. The IndexOf tests after them handle nested paths. The
                            // EndsWith tests use fixed keys, not the possibly remapped variables,
                            // and they lower-case with the invariant culture, while the IndexOf
                            // tests compare ordinal and ignore case.
                            if (targetPath.ToLowerInvariant().EndsWith(StringTable.Get(1106)))
                                _TargetFolder = _Client.GetFolderInfo(_mailboxInfonew.NotesUri);//Notes folder
                            else if (targetPath.ToLowerInvariant().EndsWith(StringTable.Get(4385)))
                                _TargetFolder = _Client.GetFolderInfo(_mailboxInfonew.TasksUri);//Tasks folder
                            else if (targetPath.ToLowerInvariant().EndsWith(StringTable.Get(39289)))
                                _TargetFolder = _Client.GetFolderInfo(_mailboxInfonew.InboxUri);//Inbox folder
                            else if (targetPath.ToLowerInvariant().EndsWith(StringTable.Get(39262)) || targetPath.ToLowerInvariant().EndsWith(StringTable.Get(60545)))
                                _TargetFolder = _Client.GetFolderInfo(_mailboxInfonew.DeletedItemsUri);//Deleted folder
                            else if (targetPath.ToLowerInvariant().EndsWith(StringTable.Get(39313)))
                                _TargetFolder = _Client.GetFolderInfo(_mailboxInfonew.DraftsUri);//Drafts folder
                            else if (targetPath.ToLowerInvariant().EndsWith(StringTable.Get(39326)) || targetPath.ToLowerInvariant().EndsWith(StringTable.Get(39375)))
                                _TargetFolder = _Client.GetFolderInfo(_mailboxInfonew.SentItemsUri); //Sent Items folder
                            else if (targetPath.ToLowerInvariant().EndsWith(StringTable.Get(39300)))
                                _TargetFolder = _Client.GetFolderInfo(_mailboxInfonew.OutboxUri); //OutBox folder
                            else if (targetPath.ToLowerInvariant().EndsWith(StringTable.Get(51210)))
                                _TargetFolder = _Client.GetFolderInfo(_mailboxInfonew.JournalUri); // journal folder
                            else if (_FolderName.IndexOf(StringTable.Get(51244), StringComparison.OrdinalIgnoreCase) != -1)
                            {
                                // Each default-folder branch below follows the same steps. It
                                // strips the folder's key, converts the 10209 separators back to
                                // the 31957 separator, looks the path up under that default
                                // folder's URI, and creates it there only when FolderExists
                                // returned null.
                                _FolderName = _FolderName.Replace(StringTable.Get(51257), "");
                                _FolderPath = _FolderName.Replace(StringTable.Get(10209), StringTable.Get(31957));

                                // FolderExists returns the match through the out argument, and
                                // null there is what triggers the creation.
                                _Client.FolderExists(_mailboxInfonew.NotesUri, _FolderPath, out _TargetFolder);
                                if (_TargetFolder == null)
                                    _TargetFolder = _Client.CreateFolder(_mailboxInfonew.NotesUri, _FolderPath);
                            }
                            else if (_FolderName.IndexOf(StringTable.Get(51270), StringComparison.OrdinalIgnoreCase) != -1)
                            {
                                _FolderName = _FolderName.Replace(StringTable.Get(51283), "");
                                _FolderPath = _FolderName.Replace(StringTable.Get(10209), StringTable.Get(31957));

                                _Client.FolderExists(_mailboxInfonew.TasksUri, _FolderPath, out _TargetFolder);
                                if (_TargetFolder == null)
                                    _TargetFolder = _Client.CreateFolder(_mailboxInfonew.TasksUri, _FolderPath);
                            }
                            else if (_FolderName.IndexOf(StringTable.Get(51296), StringComparison.OrdinalIgnoreCase) != -1 || _FolderName.IndexOf(inboxName + StringTable.Get(10209), StringComparison.OrdinalIgnoreCase) != -1)
                            {
                                if (_FolderName.IndexOf(inboxName + StringTable.Get(10209), StringComparison.OrdinalIgnoreCase) != -1)
                                    _FolderName = _FolderName.Replace(inboxName + StringTable.Get(10209), "");

                                _FolderName = _FolderName.Replace(StringTable.Get(51309), "");
                                _FolderPath = _FolderName.Replace(StringTable.Get(10209), StringTable.Get(31957));

                                _Client.FolderExists(_mailboxInfonew.InboxUri, _FolderPath, out _TargetFolder);
                                if (_TargetFolder == null)
                                    _TargetFolder = _Client.CreateFolder(_mailboxInfonew.InboxUri, _FolderPath);
                            }
                            else if (_FolderName.IndexOf(StringTable.Get(51322), StringComparison.OrdinalIgnoreCase) != -1 || _FolderName.IndexOf(deletedItemsName + StringTable.Get(10209), StringComparison.OrdinalIgnoreCase) != -1)
                            {
                                // Same I· stripping as for the inbox, using the deleted-items name
                                // and DeletedItemsUri.
                                if (_FolderName.IndexOf(deletedItemsName + StringTable.Get(10209), StringComparison.OrdinalIgnoreCase) != -1)
                                    _FolderName = _FolderName.Replace(deletedItemsName + StringTable.Get(10209), "");

                                _FolderName = _FolderName.Replace(StringTable.Get(51351), "");
                                _FolderPath = _FolderName.Replace(StringTable.Get(10209), StringTable.Get(31957));

                                _Client.FolderExists(_mailboxInfonew.DeletedItemsUri, _FolderPath, out _TargetFolder);
                                if (_TargetFolder == null)
                                    _TargetFolder = _Client.CreateFolder(_mailboxInfonew.DeletedItemsUri, _FolderPath);
                            }
                            else if (_FolderName.IndexOf(StringTable.Get(51380), StringComparison.OrdinalIgnoreCase) != -1 || _FolderName.IndexOf(draftsName + StringTable.Get(10209), StringComparison.OrdinalIgnoreCase) != -1)
                            {
                                // Same stripping using the drafts name, with the result placed
                                // under DraftsUri.
                                if (_FolderName.IndexOf(draftsName + StringTable.Get(10209), StringComparison.OrdinalIgnoreCase) != -1)
                                    _FolderName = _FolderName.Replace(draftsName + StringTable.Get(10209), "");

                                _FolderName = _FolderName.Replace(StringTable.Get(51395), "");
                                _FolderPath = _FolderName.Replace(StringTable.Get(10209), StringTable.Get(31957));

                                _Client.FolderExists(_mailboxInfonew.DraftsUri, _FolderPath, out _TargetFolder);
                                if (_TargetFolder == null)
                                    _TargetFolder = _Client.CreateFolder(_mailboxInfonew.DraftsUri, _FolderPath);
                            }
                            else if (_FolderName.IndexOf(StringTable.Get(51410), StringComparison.OrdinalIgnoreCase) != -1 || (_FolderName.IndexOf(StringTable.Get(51433), StringComparison.OrdinalIgnoreCase) != -1 || _FolderName.IndexOf(sentItemsName + StringTable.Get(10209), StringComparison.OrdinalIgnoreCase) != -1))
                            {
                                // Only the sentItemsName prefix and the 51444 key are stripped
                                // here. A path matched through 51433 keeps whatever text that key
                                // matched.
                                if (_FolderName.IndexOf(sentItemsName + StringTable.Get(10209), StringComparison.OrdinalIgnoreCase) != -1)
                                    _FolderName = _FolderName.Replace(sentItemsName + StringTable.Get(10209), "");

                                _FolderName = _FolderName.Replace(StringTable.Get(51444), "");
                                _FolderPath = _FolderName.Replace(StringTable.Get(10209), StringTable.Get(31957));

                                _Client.FolderExists(_mailboxInfonew.SentItemsUri, _FolderPath, out _TargetFolder);
                                if (_TargetFolder == null)
                                    _TargetFolder = _Client.CreateFolder(_mailboxInfonew.SentItemsUri, _FolderPath);
                            }
                            else if (_FolderName.IndexOf(StringTable.Get(51467), StringComparison.OrdinalIgnoreCase) != -1)
                            {
                                // Outbox and Journal match only on their fixed keys, because they
                                // have no remappable name variable.
                                _FolderName = _FolderName.Replace(StringTable.Get(51482), "");
                                _FolderPath = _FolderName.Replace(StringTable.Get(10209), StringTable.Get(31957));

                                _Client.FolderExists(_mailboxInfonew.OutboxUri, _FolderPath, out _TargetFolder);
                                if (_TargetFolder == null)
                                    _TargetFolder = _Client.CreateFolder(_mailboxInfonew.OutboxUri, _FolderPath);
                            }
                            else if (_FolderName.IndexOf(StringTable.Get(51497), StringComparison.OrdinalIgnoreCase) != -1)
                            {
                                // Journal subfolders are found or created under JournalUri.
                                _FolderName = _FolderName.Replace(StringTable.Get(51514), "");
                                _FolderPath = _FolderName.Replace(StringTable.Get(10209), StringTable.Get(31957));

                                _Client.FolderExists(_mailboxInfonew.JournalUri, _FolderPath, out _TargetFolder);
                                if (_TargetFolder == null)
                                    _TargetFolder = _Client.CreateFolder(_mailboxInfonew.JournalUri, _FolderPath);
                            }
                            else
                            {
                                // A name that matched no default folder becomes a path under the
                                // mailbox root, keeping its full hierarchy.
                                _FolderPath = _FolderName.Replace(StringTable.Get(10209), StringTable.Get(31957));
                                try
                                {
                                    _Client.FolderExists(_mailboxInfonew.RootUri, _FolderPath, out _TargetFolder);
                                    if (_TargetFolder == null)
                                        _TargetFolder = _Client.CreateFolder(_mailboxInfonew.RootUri, _FolderPath);
                                }
                                catch (Exception ex)
                                {
                                    // When the root lookup or creation throws, the
                                    // customFolderName_tmp field is used instead of the derived
                                    // path. If this throws as well, the surrounding empty catch
                                    // swallows it, and _TargetFolder keeps whatever the failed
                                    // calls left in it.
                                    _Client.FolderExists(_mailboxInfonew.RootUri, customFolderName_tmp, out _TargetFolder);
                                    if (_TargetFolder == null)
                                        _TargetFolder = _Client.CreateFolder(_mailboxInfonew.RootUri, customFolderName_tmp);
                                }
                            }
                        }
                        catch
                        {

                        }
                    }
                    catch { }
                }
                else
                {
                    //Storage Save Location and URI
                    if (_SaveInContact)
                    {
                        // The contact folder is looked up as FolderPath, the 31957 separator and
                        // the converted name, all taken relative to ContactsUri. Nothing is
                        // created, so a missing folder leaves _TargetFolder null.
                        _FolderPath = _FolderName.Replace(StringTable.Get(10209), StringTable.Get(31957));
                        _LookupPath = FolderPath + StringTable.Get(31957) + _FolderPath;
                        // The slash separator is off only for this one lookup and is switched back
                        // on right after. If the lookup throws, the outer catch nulls _Client, so
                        // a client left with the wrong setting is never returned.
                        _Client.UseSlashAsFolderSeparator = false;
                        _Client.FolderExists(_mailboxInfonew.ContactsUri, _LookupPath, out _TargetFolder);
                        _Client.UseSlashAsFolderSeparator = true;
                    }
                    else if (_SaveInCalendar)
                    {
                        // Same lookup as for contacts, but under CalendarUri, with the separator
                        // switched the same way.
                        _FolderPath = _FolderName.Replace(StringTable.Get(10209), StringTable.Get(31957));
                        _LookupPath = FolderPath + StringTable.Get(31957) + _FolderPath;
                        _Client.UseSlashAsFolderSeparator = false;
                        _Client.FolderExists(_mailboxInfonew.CalendarUri, _LookupPath, out _TargetFolder);
                        _Client.UseSlashAsFolderSeparator = true;
                    }
                    else
                    {
                        // The parent is RootUri when the hierarchy box is hidden or checked. Only
                        // a visible, unchecked box uses the fixed StringTable 37253 entry as the
                        // parent folder identifier.
                        string parentFolderUri = string.Empty;
                        if (!FolderHierarchy.Visible)
                            parentFolderUri = _mailboxInfonew.RootUri;
                        else if (FolderHierarchy.Checked)
                            parentFolderUri = _mailboxInfonew.RootUri;
                        else
                            parentFolderUri = StringTable.Get(37253);

                        // _LookupPath is used exactly as the caller passed it. As in the branches
                        // above, nothing is created here.
                        _Client.FolderExists(parentFolderUri, _LookupPath, out _TargetFolder);
                    }

                }
            }
            catch (Exception ex)
            {
                // Any failure that escapes the inner handlers, such as a token error, a failed
                // impersonation or a separator lookup that throws, comes back to the caller as a
                // null client.
                _Client = null;
            }
        }
    }
}
