using System;
using System.Collections;
using System.Windows.Forms;

namespace QuadeRio
{
    public partial class Wizard : System.Windows.Forms.Form
    {
        /// <summary>
        /// Places one "Name!count*" path into the tree, one segment per call, reusing a child whose
        /// name before "!" matches case-insensitively. For "INBOX/Work!12*" with "/", "INBOX" is
        /// found or added under parentNode, then "Work!12*" is placed under it with depth 1 and
        /// gets folderTag. Any exception leaves the tree as built so far.
        /// </summary>
        private void AddFolderPath(string path, ref TreeNode parentNode, ref int depth,
            string folderTag, string delimiter)
        {
            try
            {
                string folderOrMailboxName1 = string.Empty;
                bool carryOn = true;
                while (carryOn == true)
                {
                    int index = -1;
                    // A non-empty delimiter wins; otherwise the separator is '\\' only when
                    // cadd3c7a3cd457ba1a77b4ff6159ab559 is 40, else '/'.
                    if (delimiter != null && delimiter.Length > 0) index = path.IndexOf(delimiter, 0);
                    else if (this.cadd3c7a3cd457ba1a77b4ff6159ab559 == 40) index = path.IndexOf('\\', 0);
                    else index = path.IndexOf('/', 0);
                    if (index != -1)
                    {
                        carryOn = true;
                        folderOrMailboxName1 = path.Substring(0, index);
                    }
                    else
                    {
                        carryOn = false;
                        folderOrMailboxName1 = path;
                    }
                    // A "localhost" segment abandons the whole remaining path, including deeper
                    // segments.
                    if (folderOrMailboxName1 == "localhost")
                        return;

                    string folderOrMailboxName = folderOrMailboxName1;
                    int iconIndex = 6;
                    // Matching uses the lowercased, trimmed segment including its "!count*"
                    // suffix, and the first branch that matches wins. "törölt" is excluded from
                    // the first two branches so such names fall through to icon 4, so reordering
                    // the branches changes icons.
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
                    string str = "SPECIAL_CASE_FOLDER_ANCESTOR_AND_CHILD_HAVE_SAME_NAME" + this.c001e2bc342c4569dc2b3383189a0f0f2
                                    + "SPECIAL_CASE_EXECH_ONLINE_CONN_END_TAG";

                    bool sameAsParent = false;
                    if (depth == 0)
                    {
                        // Only for the top segment: a segment containing this marker is not added
                        // as a child. Its remainder is placed directly under parentNode.
                        if (folderOrMailboxName.ToLower().Trim().Contains(str.ToLower()))
                        {
                            newNode = parentNode;
                            sameAsParent = true;
                        }
                    }

                    if (!sameAsParent)
                    {
                        bool changedColumn = false;

                        int insertPos = -1;
                        for (insertPos = 0; insertPos < parentNode.Nodes.Count; insertPos++)
                        {
                            string nodeText = parentNode.Nodes[insertPos].Text;
                            try
                            {
                                // LastIndexOf returns -1 when the text has no "!", so Substring
                                // throws and the empty catch keeps the whole text. "Work!12*"
                                // compares as "Work", and a plain "Work" compares as itself.
                                nodeText = nodeText.Substring(0, nodeText.LastIndexOf("!"));
                            }
                            catch { }

                            string nodeText1 = folderOrMailboxName;
                            try
                            {
                                nodeText1 = nodeText1.Substring(0, nodeText1.LastIndexOf("!"));
                            }
                            catch { }

                            if (nodeText.ToLower() == nodeText1.ToLower())
                            {
                                // The rename goes through Invoke on the tree control; a failed
                                // rename is ignored and the node is still reused.
                                if (string.Compare(nodeText, folderOrMailboxName, true) != 0)
                                {
                                    try
                                    {
                                        this.ce60b05829b28ddb15324ec8dc74b85b0.Invoke(new RenameTreeNode(RenameTreeNode1), parentNode.Nodes[insertPos], folderOrMailboxName, folderTag);
                                    }
                                    catch (Exception) { }
                                }
                                changedColumn = true;
                                break;
                            }
                        }

                        if (!changedColumn)
                        {
                            object obj = this.ce60b05829b28ddb15324ec8dc74b85b0.Invoke(new Add(Add1), parentNode, folderOrMailboxName, iconIndex, iconIndex);
                            newNode = this.c538a09816f9f79bb5be2f45944844c92;
                            // Only the last segment receives folderTag; nodes created for path
                            // prefixes stay untagged.
                            if (!carryOn)
                                newNode.Tag = folderTag;
                        }
                        else
                        {
                            newNode = parentNode.Nodes[insertPos];
                            // A tag already on a reused node is kept, so the first path that ends
                            // at a node decides its tag.
                            if (newNode.Tag == null && !carryOn)
                                newNode.Tag = folderTag;
                        }
                    }

                    if (carryOn)
                    {
                        // Remove drops the segment plus one delimiter character, so
                        // "INBOX/Work!12*" continues as "Work!12*". After the recursive call the
                        // method returns, so each call places exactly one segment. A path ending
                        // in the delimiter leaves an empty remainder and stops here.
                        folderOrMailboxName1 = path.Remove(0, index + 1);
                        if (folderOrMailboxName1.Length > 0)
                        {
                            depth = depth + 1;
                            this.AddFolderPath(folderOrMailboxName1, ref newNode, ref depth, folderTag, delimiter);

                            return;
                        }
                        else
                            carryOn = false;
                    }
                }
            }
            catch { }

        }

        private void FillFolderTree(string parentFolder, TreeNode parentNode,
            Aspose.Email.Clients.Imap.ImapClient imapClient, Aspose.Email.Clients.Exchange.WebService.IEWSClient ewsClient,
            Aspose.Email.Clients.Exchange.ExchangeFolderInfoCollection exchangeFolders)
        {
            try
            {
                if (this.cadd3c7a3cd457ba1a77b4ff6159ab559 == 5 || this.cadd3c7a3cd457ba1a77b4ff6159ab559 == 6
                    || this.cadd3c7a3cd457ba1a77b4ff6159ab559 == 41 || this.cadd3c7a3cd457ba1a77b4ff6159ab559 == 74 || this.cadd3c7a3cd457ba1a77b4ff6159ab559 == 75
                    || this.cadd3c7a3cd457ba1a77b4ff6159ab559 == 90 || this.cadd3c7a3cd457ba1a77b4ff6159ab559 == 92)
                {
                    foreach (Aspose.Email.Clients.Exchange.ExchangeFolderInfo info in exchangeFolders)
                    {
                        try
                        {
                            // The stop flag is checked before each folder; breaking keeps the
                            // nodes already added.
                            if (this.cc50321385043ff3ed3e99c3d7585ae86)
                            {
                                break;
                            }

                            int iconIndex = 0;
                            string itemText = info.DisplayName + "!" + info.TotalCount + "*";
                            // With an empty delimiter and these mode values AddFolderPath splits
                            // on '/', so a display name containing '/' becomes nested nodes. The
                            // folder Uri becomes the leaf's Tag.
                            this.AddFolderPath(itemText, ref parentNode, ref iconIndex, info.Uri, "");

                            Aspose.Email.Clients.Exchange.ExchangeFolderInfoCollection subFolders = ewsClient.ListSubFolders(info);
                            // Subfolders are placed under whatever
                            // c538a09816f9f79bb5be2f45944844c92 holds after the AddFolderPath call
                            // above.
                            this.FillFolderTree(string.Empty, this.c538a09816f9f79bb5be2f45944844c92, imapClient, ewsClient, subFolders);
                        }
                        catch (Exception) { }

                    }
                }
                else
                {
                    Aspose.Email.Clients.Imap.ImapFolderInfo fi1 = null;
                    foreach (Aspose.Email.Clients.Imap.ImapFolderInfo info2 in imapClient.ListFolders(parentFolder, true))
                    {
                        Aspose.Email.Clients.Imap.ImapFolderInfo info1 = info2;
                        try
                        {
                            bool isRoot = (info1.Name == "LOCALHOST");
                            if (this.cc50321385043ff3ed3e99c3d7585ae86)
                            {
                                break;
                            }

                            int iconIndex = 0;
                            try
                            {
                                fi1 = imapClient.GetFolderInfo(info1.Name);
                            }
                            catch { fi1 = null; }
                            
                            string folderInfo = string.Empty;
                            if (fi1 == null)
                                folderInfo = info1.Name + "!" + 0 + "*";
                            else
                                folderInfo = (fi1.Name + "!" + fi1.TotalMessageCount + "*");

                            // The Tag keeps the text before ".EXMPL_SMPL" is removed, while the
                            // node text has it removed.
                            string delim = folderInfo;
                            folderInfo = folderInfo.Replace(".EXMPL_SMPL", "");

                            this.AddFolderPath(folderInfo, ref parentNode, ref iconIndex, delim, imapClient.Delimiter);
                            // Recursing keeps the same root node; AddFolderPath rebuilds nesting
                            // from the full folder name, so child folders land under their parents
                            // by name.
                            FillFolderTree(info1.Name, parentNode, imapClient, ewsClient, null);
                        }
                        catch { }
                    }
                }

            }
            catch { }
        }

        public void FillTreeUsingOtherMethodsUsingPOP3()
        {
            // Nothing happens unless c20047bf3e01351e7fa17ef83322493db is 1.
            if (this.c20047bf3e01351e7fa17ef83322493db == 1)
            {
                try
                {
                    MailBee.Pop3Mail.Pop3 pop3Imap = new MailBee.Pop3Mail.Pop3();

                    if (this.cf9440e1b4cd0986a63126ebf14a09179.Checked)
                    {
                        pop3Imap.Proxy.Name = this.c07c51781dd6ad1f3eec33a50caef1f52;
                        // Convert.ToInt32 throws on a non-numeric port; the outer catch then ends
                        // the method with nothing added.
                        pop3Imap.Proxy.Port = Convert.ToInt32(this.c672ff30d217b7219d6c8e9a7ffbb0393);
                        pop3Imap.Proxy.Protocol = MailBee.Proxy.ProxyProtocol.HttpConnect;
                    }

                    // A failed Connect or Login leaves the tree untouched.
                    if (pop3Imap.Connect(this.c5ec20d8939d7cfd951627d8513e7ed48, this.c9516c9629ad3316e657e463fd963ce31))
                    {
                        if (pop3Imap.Login(this.c8a11ab5934efe2f63a77b039739b2fa9, this.ca5f304d0bb31ae5348a53c046aa4dec4))
                        {

                            try
                            {
                                TreeNode computerNode = null;
                                if (!this.ce60b05829b28ddb15324ec8dc74b85b0.Nodes.ContainsKey(System.Environment.MachineName))
                                {
                                    object obj = this.ce60b05829b28ddb15324ec8dc74b85b0.Invoke(new Add(Add1), null, System.Environment.MachineName, 24, 24);
                                    computerNode = this.c538a09816f9f79bb5be2f45944844c92;
                                }
                                else
                                    computerNode = this.ce60b05829b28ddb15324ec8dc74b85b0.Nodes[System.Environment.MachineName];

                                // The account node is added on every call, while the computer node
                                // is reused by its key.
                                object obj2 = this.ce60b05829b28ddb15324ec8dc74b85b0.Invoke(new Add(Add1), computerNode, this.c001e2bc342c4569dc2b3383189a0f0f2, 0, 0);
                                computerNode = this.c538a09816f9f79bb5be2f45944844c92;
                                computerNode.Tag = this.c001e2bc342c4569dc2b3383189a0f0f2;

                                string folderDelimiter1 = "SPECIAL_CASE_FOLDER_ANCESTOR_AND_CHILD_HAVE_SAME_NAME" + this.c001e2bc342c4569dc2b3383189a0f0f2 + "SPECIAL_CASE_EXECH_ONLINE_CONN_END_TAG";
                                computerNode = this.c538a09816f9f79bb5be2f45944844c92;
                                computerNode.Tag = this.c001e2bc342c4569dc2b3383189a0f0f2;

                                try
                                {
                                    int iconIndex = 0;
                                    int inbox = 0;
                                    try
                                    {
                                        // The count stays 0 if the server query throws.
                                        inbox = pop3Imap.InboxMessageCount;
                                    }
                                    catch { }

                                    // POP3 offers only the inbox, so the account gets one
                                    // "INBOX!n*" node. With no '/' or '\\' in it, AddFolderPath
                                    // adds a single node with icon 3.
                                    string folder = "INBOX" + "!" + inbox + "*";

                                    string delim = folder;
                                    folder = folder.Replace(".EXMPL_SMPL", "");

                                    this.AddFolderPath(folder, ref computerNode, ref iconIndex, delim, "");
                                }
                                catch { }


                                // Disconnect is reached only when the tree steps above did not
                                // throw.
                                bool success = pop3Imap.Disconnect();

                                if (!this.cb8cb6e07f9bddafd24dbafc65a54e653.Checked)
                                    treeView1_NodeDoubleClicked();
                            }
                            catch { }
                        }
                        else
                            pop3Imap.Disconnect();
                    }
                }
                catch { }
            }
        }

        public void FillTreeUsingOtherMethods()
        {
            // Nothing happens unless c20047bf3e01351e7fa17ef83322493db is 1.
            if (this.c20047bf3e01351e7fa17ef83322493db == 1)
            {
                try
                {
                    MailBee.ImapMail.Imap imap4 = new MailBee.ImapMail.Imap();

                    if (this.cf9440e1b4cd0986a63126ebf14a09179.Checked)
                    {
                        imap4.Proxy.Name = this.c07c51781dd6ad1f3eec33a50caef1f52;
                        imap4.Proxy.Port = Convert.ToInt32(this.c672ff30d217b7219d6c8e9a7ffbb0393);
                        imap4.Proxy.Protocol = MailBee.Proxy.ProxyProtocol.HttpConnect;
                    }

                    if (imap4.Connect(this.c5ec20d8939d7cfd951627d8513e7ed48, this.c9516c9629ad3316e657e463fd963ce31))
                    {
                        if (imap4.Login(this.c8a11ab5934efe2f63a77b039739b2fa9, this.ca5f304d0bb31ae5348a53c046aa4dec4))
                        {

                            try
                            {
                                TreeNode computerNode = null;
                                if (!this.ce60b05829b28ddb15324ec8dc74b85b0.Nodes.ContainsKey(System.Environment.MachineName))
                                {
                                    object obj = this.ce60b05829b28ddb15324ec8dc74b85b0.Invoke(new Add(Add1), null, System.Environment.MachineName, 24, 24);
                                    computerNode = this.c538a09816f9f79bb5be2f45944844c92;
                                }
                                else
                                    computerNode = this.ce60b05829b28ddb15324ec8dc74b85b0.Nodes[System.Environment.MachineName];

                                object obj2 = this.ce60b05829b28ddb15324ec8dc74b85b0.Invoke(new Add(Add1), computerNode, this.c001e2bc342c4569dc2b3383189a0f0f2, 0, 0);
                                computerNode = this.c538a09816f9f79bb5be2f45944844c92;
                                computerNode.Tag = this.c001e2bc342c4569dc2b3383189a0f0f2;

                                string folderDelimiter1 = "SPECIAL_CASE_FOLDER_ANCESTOR_AND_CHILD_HAVE_SAME_NAME" + this.c001e2bc342c4569dc2b3383189a0f0f2 + "SPECIAL_CASE_EXECH_ONLINE_CONN_END_TAG";
                                computerNode = this.c538a09816f9f79bb5be2f45944844c92;
                                computerNode.Tag = this.c001e2bc342c4569dc2b3383189a0f0f2;

                                // DownloadFolders gives full folder names, each placed from the
                                // account node. Nesting comes from splitting on folder.Delimiter,
                                // not from recursion.
                                MailBee.ImapMail.FolderCollection folderNames = imap4.DownloadFolders();
                                int count = folderNames.Count;
                                int num2 = 0;
                                IEnumerator enumerator4 = folderNames.GetEnumerator();
                                while (enumerator4.MoveNext())
                                {
                                    MailBee.ImapMail.Folder folder = (MailBee.ImapMail.Folder)enumerator4.Current;
                                    try
                                    {
                                        bool isRoot = (folder.Name == "INBOX");
                                        // Breaking on the stop flag skips the remaining folders
                                        // but still disconnects below.
                                        if (this.cc50321385043ff3ed3e99c3d7585ae86)
                                        {
                                            break;
                                        }

                                        int iconIndex = 0;
                                        int messageCount = 0;
                                        try
                                        {
                                            // Each folder is selected to read its count; the count
                                            // stays 0 when selection fails or throws.
                                            if (imap4.SelectFolder(folder.Name))
                                                messageCount = imap4.MessageCount;
                                        }
                                        catch (Exception) { }

                                        string folderInfo = folder.Name + "!" + messageCount + "*";

                                        string delim = folderInfo;
                                        folderInfo = folderInfo.Replace(".EXMPL_SMPL", "");

                                        this.AddFolderPath(folderInfo, ref computerNode, ref iconIndex, delim, folder.Delimiter);
                                        num2++;
                                    }
                                    catch { }
                                }


                                try
                                {
                                    bool success = false;
                                    success = imap4.Disconnect();
                                }
                                catch { }

                                if (!this.cb8cb6e07f9bddafd24dbafc65a54e653.Checked)
                                    treeView1_NodeDoubleClicked();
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
