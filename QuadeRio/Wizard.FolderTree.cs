/*
 * Builds the folder tree view from a mail account's folder list. FillFolderTree and the two
 * fallback methods gather each folder as text of the form name!count*. They hand that text to
 * AddFolderPath, which splits it on a separator and finds or creates one tree node per segment.
 * Node changes run on the tree view's thread through Invoke, and the callers then read the new
 * node from the shared addedNode field. Enumeration loops check blStopProcess before each folder,
 * and most failures are swallowed so that partial trees remain.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace QuadeRio
{
    public partial class Wizard : System.Windows.Forms.Form
    {
        /// <summary>
        /// Handles the first segment of folderPath under parentNode and recurses on the remainder
        /// with the matched or created node as the new parent, incrementing depth. Example with '/'
        /// as separator: "Inbox/Sub!5*" finds or adds "Inbox", then recurses on "Sub!5*" at depth
        /// 1, which has no separator and becomes the last node, carrying folderTag.
        /// </summary>
        private void AddFolderPath(string folderPath, ref TreeNode parentNode, ref int depth,
            string folderTag, string delimiter)
        {
            // Any exception abandons the rest of this path silently; nodes already placed stay in
            // the tree.
            try
            {
                string pathPart = string.Empty;
                bool carryOn = true;
                // The loop body runs at most once per call, because a non-empty remainder is
                // handed to the recursive call followed by return.
                while (carryOn == true)
                {
                    int index = -1;
                    // A non-empty delimiter wins; otherwise the separator is '\\' only when
                    // iSelectedSource is 40, else '/'.
                    if (delimiter != null && delimiter.Length > 0) index = folderPath.IndexOf(delimiter, 0);
                    else if (this.iSelectedSource == 40) index = folderPath.IndexOf('\\', 0);
                    else index = folderPath.IndexOf('/', 0);
                    if (index != -1)
                    {
                        carryOn = true;
                        pathPart = folderPath.Substring(0, index);
                    }
                    else
                    {
                        carryOn = false;
                        pathPart = folderPath;
                    }
                    // A segment equal to "localhost" (case-sensitive) ends processing of the whole
                    // remaining path.
                    if (pathPart == "localhost")
                        return;

                    string folderOrMailboxName = pathPart;
                    // Icon is picked by substring tests on the lower-cased, trimmed segment; the
                    // first matching branch wins and 6 is the default. For example, "Inbox!12*"
                    // contains "inbox" and gets 3, while a name also containing "törölt" skips the
                    // first two branches and gets 4.
                    int iconIndex = 6;
                    if ((folderOrMailboxName.ToLower().Trim().Contains("beledh") || folderOrMailboxName.ToLower().Trim().Contains("tobol") || folderOrMailboxName.ToLower().Trim().Contains("isanyag") || folderOrMailboxName.ToLower().Trim().Contains("inbox")) &&
                        !folderOrMailboxName.ToLower().Trim().Contains("törölt"))
                        iconIndex = 3;
                    else if (folderOrMailboxName.ToLower().Trim().Contains("piszkozat") &&
                        !folderOrMailboxName.ToLower().Trim().Contains("törölt"))
                        iconIndex = 2;
                    else if (folderOrMailboxName.ToLower().Trim().Contains("kuka") ||
                        folderOrMailboxName.ToLower().Trim().Contains("törölt"))
                        iconIndex = 4;
                    else if (folderOrMailboxName.ToLower().Trim().Contains("küld"))
                        iconIndex = 5;
                    else if (folderOrMailboxName.ToLower().Trim().Contains("napt"))
                        iconIndex = 8;
                    else if (folderOrMailboxName.ToLower().Trim().Contains("assign") || folderOrMailboxName.ToLower().Trim().Contains("feladat"))
                        iconIndex = 17;
                    else if (folderOrMailboxName.ToLower().Trim().Contains("névj"))
                        iconIndex = 13;
                    else if (folderOrMailboxName.ToLower().Trim().Contains("task"))
                        iconIndex = 18;

                    TreeNode newNode = null;
                    // Marker text depends on userName; only at depth 0 does a segment containing
                    // it reuse parentNode instead of creating a child.
                    string sameNameMarker = "SPECIAL_CASE_FOLDER_ANCESTOR_AND_CHILD_HAVE_SAME_NAME" + this.userName
                                    + "SPECIAL_CASE_EXECH_ONLINE_CONN_END_TAG";

                    bool sameAsParent = false;
                    if (depth == 0)
                    {
                        if (folderOrMailboxName.ToLower().Trim().Contains(sameNameMarker.ToLower()))
                        {
                            newNode = parentNode;
                            sameAsParent = true;
                        }
                    }

                    if (!sameAsParent)
                    {
                        bool foundExisting = false;

                        int childIndex = -1;
                        // Children are matched by the text before their last "!", compared without
                        // regard to case, so an incoming "Inbox!5*" matches an existing
                        // "INBOX!3*".
                        for (childIndex = 0; childIndex < parentNode.Nodes.Count; childIndex++)
                        {
                            string nodeText = parentNode.Nodes[childIndex].Text;
                            try
                            {
                                // Text without "!" makes LastIndexOf return -1, so Substring
                                // throws; the catch keeps the full text for comparison.
                                nodeText = nodeText.Substring(0, nodeText.LastIndexOf("!"));
                            }
                            catch { }

                            string segmentText = folderOrMailboxName;
                            try
                            {
                                segmentText = segmentText.Substring(0, segmentText.LastIndexOf("!"));
                            }
                            catch { }

                            if (nodeText.ToLower() == segmentText.ToLower())
                            {
                                // The stripped node text is compared with the unstripped segment,
                                // so a final segment with a "!count*" suffix triggers a rename to
                                // the new text. For example, "Inbox" against "Inbox!5*" differs
                                // and the count is refreshed, while an intermediate "Inbox"
                                // against "Inbox" does not.
                                if (string.Compare(nodeText, folderOrMailboxName, true) != 0)
                                {
                                    try
                                    {
                                        // A failed rename is ignored, and the existing node is
                                        // still treated as the match.
                                        this.folderTreeView.Invoke(new RenameTreeNode(RenameTreeNode1), parentNode.Nodes[childIndex], folderOrMailboxName, folderTag);
                                    }
                                    catch (Exception) { }
                                }
                                foundExisting = true;
                                break;
                            }
                        }

                        if (!foundExisting)
                        {
                            // Invoke is synchronous, so addedNode is read only after the call has
                            // finished on the tree view's thread.
                            this.folderTreeView.Invoke(new Add(Add1), parentNode, folderOrMailboxName, iconIndex, iconIndex);
                            newNode = this.addedNode;
                            // Only the last segment of the path receives folderTag; intermediate
                            // nodes created here keep a null Tag.
                            if (!carryOn)
                                newNode.Tag = folderTag;
                        }
                        else
                        {
                            // childIndex still points at the match because the loop broke out on
                            // it.
                            newNode = parentNode.Nodes[childIndex];
                            // An existing node keeps any earlier tag; a tag is added only when it
                            // has none and this is the last segment.
                            if (newNode.Tag == null && !carryOn)
                                newNode.Tag = folderTag;
                        }
                    }

                    if (carryOn)
                    {
                        // Drops the segment and one separator character, so "A/B" leaves "B".
                        pathPart = folderPath.Remove(0, index + 1);
                        // A trailing separator, as in "A/", leaves an empty remainder and ends the
                        // path at "A".
                        if (pathPart.Length > 0)
                        {
                            depth = depth + 1;
                            // depth is passed by ref, so the caller's counter also reflects the
                            // deepest level reached.
                            this.AddFolderPath(pathPart, ref newNode, ref depth, folderTag, delimiter);

                            return;
                        }
                        else
                            carryOn = false;
                    }
                }
            }
            catch { }

        }

        /// <summary>
        /// For the listed iSelectedSource values it walks Exchange folder collections recursively;
        /// for every other source it walks IMAP folders starting from parentFolder. Stopping via
        /// blStopProcess halts only the loop it is checked in.
        /// </summary>
        private void FillFolderTree(string parentFolder, TreeNode parentNode,
            Aspose.Email.Clients.Imap.ImapClient imapClient, Aspose.Email.Clients.Exchange.WebService.IEWSClient ewsClient,
            Aspose.Email.Clients.Exchange.ExchangeFolderInfoCollection exchangeFolders)
        {
            try
            {
                if (this.iSelectedSource == 5 || this.iSelectedSource == 6
                    || this.iSelectedSource == 41 || this.iSelectedSource == 74 || this.iSelectedSource == 75
                    || this.iSelectedSource == 90 || this.iSelectedSource == 92)
                {
                    // A null exchangeFolders throws here and is caught by the outer handler, so
                    // nothing is added.
                    foreach (Aspose.Email.Clients.Exchange.ExchangeFolderInfo info in exchangeFolders)
                    {
                        try
                        {
                            if (this.blStopProcess)
                            {
                                break;
                            }

                            int depth = 0;
                            // Exchange folders are added with an empty delimiter, so AddFolderPath
                            // falls back to the separator chosen from iSelectedSource. The folder
                            // Uri becomes the tag.
                            string itemText = info.DisplayName + "!" + info.TotalCount + "*";
                            this.AddFolderPath(itemText, ref parentNode, ref depth, info.Uri, "");

                            // Each subfolder list is fetched per folder; a failure here skips only
                            // this folder's descendants.
                            Aspose.Email.Clients.Exchange.ExchangeFolderInfoCollection subFolders = ewsClient.ListSubFolders(info);
                            // Subfolders are placed under whatever
                            // addedNode holds after the AddFolderPath call
                            // above.
                            this.FillFolderTree(string.Empty, this.addedNode, imapClient, ewsClient, subFolders);
                        }
                        catch (Exception) { }

                    }
                }
                else
                {
                    Aspose.Email.Clients.Imap.ImapFolderInfo folderInfo = null;
                    // Each listed folder name is split into segments under the same parentNode, so
                    // nesting comes from the name itself rather than from the parentNode passed to
                    // the recursive call.
                    foreach (Aspose.Email.Clients.Imap.ImapFolderInfo listedFolder in imapClient.ListFolders(parentFolder, true))
                    {
                        try
                        {
                            bool isRoot = (listedFolder.Name == "LOCALHOST");
                            if (this.blStopProcess)
                            {
                                break;
                            }

                            int depth = 0;
                            try
                            {
                                // If GetFolderInfo fails, the listed name is used with a count of
                                // 0.
                                folderInfo = imapClient.GetFolderInfo(listedFolder.Name);
                            }
                            catch { folderInfo = null; }
                            
                            string folderText = string.Empty;
                            if (folderInfo == null)
                                folderText = listedFolder.Name + "!" + 0 + "*";
                            else
                                folderText = (folderInfo.Name + "!" + folderInfo.TotalMessageCount + "*");

                            // The tag keeps the text before the replacement below, so it may still
                            // contain the removed substring.
                            string folderTag = folderText;
                            folderText = folderText.Replace(".EXMPL_SMPL", "");

                            this.AddFolderPath(folderText, ref parentNode, ref depth, folderTag, imapClient.Delimiter);
                            // Recurses with the listed folder name as the new parentFolder for
                            // ListFolders, keeping the same parentNode.
                            FillFolderTree(listedFolder.Name, parentNode, imapClient, ewsClient, null);
                        }
                        catch { }
                    }
                }

            }
            catch { }
        }

        /// <summary>
        /// POP3 fallback that adds only an INBOX node, with its message count, under a machine node
        /// and a user node.
        /// </summary>
        public void FillTreeUsingOtherMethodsUsingPOP3()
        {
            // Nothing happens unless fillTreeFallback is 1.
            if (this.fillTreeFallback == 1)
            {
                try
                {
                    MailBee.Pop3Mail.Pop3 pop3 = new MailBee.Pop3Mail.Pop3();

                    if (this.useProxyCheckBox.Checked)
                    {
                        pop3.Proxy.Name = this.proxyHost;
                        // A non-numeric proxyPort throws here, and the outer catch leaves the tree
                        // unchanged.
                        pop3.Proxy.Port = Convert.ToInt32(this.proxyPort);
                        pop3.Proxy.Protocol = MailBee.Proxy.ProxyProtocol.HttpConnect;
                    }

                    if (pop3.Connect(this.imapHost, this.serverPort))
                    {
                        if (pop3.Login(this.userName, this.password))
                        {

                            try
                            {
                                TreeNode computerNode = null;
                                // ContainsKey checks node names, so an existing machine-name node
                                // is reused and a new one is created otherwise.
                                if (!this.folderTreeView.Nodes.ContainsKey(System.Environment.MachineName))
                                {
                                    this.folderTreeView.Invoke(new Add(Add1), null, System.Environment.MachineName, 24, 24);
                                    computerNode = this.addedNode;
                                }
                                else
                                    computerNode = this.folderTreeView.Nodes[System.Environment.MachineName];

                                // A user node is added on every call, even if one with the same
                                // text already exists.
                                this.folderTreeView.Invoke(new Add(Add1), computerNode, this.userName, 0, 0);
                                computerNode = this.addedNode;
                                computerNode.Tag = this.userName;

                                computerNode = this.addedNode;
                                computerNode.Tag = this.userName;

                                try
                                {
                                    int depth = 0;
                                    int inboxCount = 0;
                                    try
                                    {
                                        // If reading the count fails, the inbox is still added
                                        // with a count of 0.
                                        inboxCount = pop3.InboxMessageCount;
                                    }
                                    catch { }

                                    // The text has no separator, so AddFolderPath creates or
                                    // updates a single node, as in "INBOX!7*".
                                    string folder = "INBOX" + "!" + inboxCount + "*";

                                    string folderTag = folder;
                                    folder = folder.Replace(".EXMPL_SMPL", "");

                                    this.AddFolderPath(folder, ref computerNode, ref depth, folderTag, "");
                                }
                                catch { }


                                // The connection is closed before the tree is expanded.
                                pop3.Disconnect();

                                // Expansion is skipped when skipFolderExpandCheckBox is checked.
                                if (!this.skipFolderExpandCheckBox.Checked)
                                    ExpandFolderTree();
                            }
                            catch { }
                        }
                        else
                            pop3.Disconnect();
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// IMAP fallback that lists all folders with another client and counts messages by
        /// selecting each folder, placing them under a machine node and a user node as the POP3
        /// variant does.
        /// </summary>
        public void FillTreeUsingOtherMethods()
        {
            // Nothing happens unless fillTreeFallback is 1.
            if (this.fillTreeFallback == 1)
            {
                try
                {
                    MailBee.ImapMail.Imap imap4 = new MailBee.ImapMail.Imap();

                    if (this.useProxyCheckBox.Checked)
                    {
                        imap4.Proxy.Name = this.proxyHost;
                        imap4.Proxy.Port = Convert.ToInt32(this.proxyPort);
                        imap4.Proxy.Protocol = MailBee.Proxy.ProxyProtocol.HttpConnect;
                    }

                    if (imap4.Connect(this.imapHost, this.serverPort))
                    {
                        if (imap4.Login(this.userName, this.password))
                        {

                            try
                            {
                                TreeNode computerNode = null;
                                if (!this.folderTreeView.Nodes.ContainsKey(System.Environment.MachineName))
                                {
                                    this.folderTreeView.Invoke(new Add(Add1), null, System.Environment.MachineName, 24, 24);
                                    computerNode = this.addedNode;
                                }
                                else
                                    computerNode = this.folderTreeView.Nodes[System.Environment.MachineName];

                                this.folderTreeView.Invoke(new Add(Add1), computerNode, this.userName, 0, 0);
                                computerNode = this.addedNode;
                                computerNode.Tag = this.userName;

                                computerNode = this.addedNode;
                                computerNode.Tag = this.userName;

                                // Each folder's own Delimiter is passed on, so the split follows
                                // the server's hierarchy separator.
                                MailBee.ImapMail.FolderCollection folderNames = imap4.DownloadFolders();
                                int count = folderNames.Count;
                                int placedCount = 0;
                                IEnumerator enumerator = folderNames.GetEnumerator();
                                while (enumerator.MoveNext())
                                {
                                    MailBee.ImapMail.Folder folder = (MailBee.ImapMail.Folder)enumerator.Current;
                                    try
                                    {
                                        bool isRoot = (folder.Name == "INBOX");
                                        if (this.blStopProcess)
                                        {
                                            break;
                                        }

                                        int depth = 0;
                                        int messageCount = 0;
                                        try
                                        {
                                            // If a folder cannot be selected, or selection throws,
                                            // its count stays 0 and the folder is still added.
                                            if (imap4.SelectFolder(folder.Name))
                                                messageCount = imap4.MessageCount;
                                        }
                                        catch (Exception) { }

                                        string folderText = folder.Name + "!" + messageCount + "*";

                                        string folderTag = folderText;
                                        folderText = folderText.Replace(".EXMPL_SMPL", "");

                                        // One failing folder is skipped by the catch below, and
                                        // the rest continue.
                                        this.AddFolderPath(folderText, ref computerNode, ref depth, folderTag, folder.Delimiter);
                                        placedCount++;
                                    }
                                    catch { }
                                }


                                try
                                {
                                    // A disconnect failure is ignored so that tree expansion still
                                    // runs.
                                    imap4.Disconnect();
                                }
                                catch { }

                                if (!this.skipFolderExpandCheckBox.Checked)
                                    ExpandFolderTree();
                            }
                            catch { }
                        }
                        else
                            imap4.Disconnect();
                    }
                }
                catch { }
            }
        }
    }
}
