using System;
using System.Threading;
using System.Windows.Forms;
using Aspose.Email.Clients;
using Aspose.Email.Clients.Exchange.WebService;
using Aspose.Email.Clients.Imap;

namespace QuadeRio
{
    /// <summary>
    /// Starts a sign-in from the login page, shows its state, and loads the signed-in account's
    /// folders into the tree.
    /// </summary>
    public partial class Wizard
    {
        private static readonly string[] LoginStatusTexts = { "Detecting...", "Sign-in failed", "Checking...", "Signed in" };

        private async void sourceLoginButton_Click(object sender, EventArgs e)
        {
            this.userName = this.sourceEmailTextBox.Text;
            this.password = this.sourcePasswordTextBox.Text;
            int.TryParse(this.serverPortTextBox.Text, out this.serverPort);
            if (this.useProxyCheckBox.Checked)
            {
                this.proxyHost = this.proxyHostTextBox.Text;
                this.proxyPort = this.proxyPortTextBox.Text;
            }
            this.blExchangeLogin = this.blImapLogin = this.blPop3Login = this.blGmailLogin = false;
            await this.VerifyLoginAsync();
        }

        /// <summary>
        /// -2 first auto-detect try, -1 failed, 0 checking, 1 signed in (starts the folder tree).
        /// </summary>
        private void SetLoginStatus(int status)
        {
            if (this.loginStatusLabel.InvokeRequired)
            {
                this.loginStatusLabel.BeginInvoke(new Action<int>(this.SetLoginStatus), status);
                return;
            }
            this.loginStatusLabel.Text = LoginStatusTexts[status + 2];
            this.sourceLoginButton.Enabled = status == 1 || status == -1;
            if (status == 1)
            {
                this.treeLoadThread = new Thread(this.LoadFolderTree);
                this.treeLoadThread.IsBackground = true;
                this.treeLoadThread.Start();
            }
        }

        /// <summary>
        /// The boxes show the account as the check left it (e.g. with its domain added).
        /// </summary>
        private void RefreshLoginControls()
        {
            this.sourceEmailTextBox.Text = this.userName;
        }

        private void SetUserCount(int count)
        {
            this.loginStatusLabel.Text = count < 0 ? string.Empty : count.ToString();
        }

        private bool IsImapInputInvalid()
        {
            if (this.serverHostTextBox.Text.Trim().Length > 0 && this.userName.Trim().Length > 0 && this.password.Length > 0)
                return false;
            MessageBox.Show(this, "Please enter the server, the user name and the password.", this.messageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            return true;
        }

        private bool IsPopInputInvalid()
        {
            return this.IsImapInputInvalid();
        }

        /// <summary>
        /// Runs the check once more and returns when it has finished.
        /// </summary>
        private void RetryLogin()
        {
            SynchronizationContext context = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(null);
            try
            {
                this.VerifyLoginAsync().GetAwaiter().GetResult();
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(context);
            }
        }

        private IEWSClient OpenSourceEwsClient()
        {
            if (this.sourceNetworkCredential != null && (this.iSelectedSource == 5 || this.iSelectedSource == 92))
                return EWSClient.GetEWSClient(this.ewsUrl, this.sourceNetworkCredential);
            return EWSClient.GetEWSClient(this.ewsUrl, this.userName, this.password, this.userDomain);
        }

        private ImapClient OpenSourceImapClient()
        {
            ImapClient client = new ImapClient(this.imapHost, this.serverPort, this.userName, this.password);
            client.SecurityOptions = SecurityOptions.Auto;
            if (this.useProxyCheckBox.Checked)
                client.Proxy = new SocksProxy(this.proxyHost, Convert.ToInt32(this.proxyPort));
            return client;
        }

        /// <summary>
        /// A sign-in through the Chilkat session (sources 19 and 90), whose account is read on
        /// chilkatHost.
        /// </summary>
        private bool blChilkatLogin => this.blImapLogin && (this.iSelectedSource == 19 || this.iSelectedSource == 90);

        /// <summary>
        /// Connects and signs in the Chilkat session as the sign-in did: chilkatHost, serverPort,
        /// TLS.
        /// </summary>
        private bool OpenChilkatSession()
        {
            this.imapClient.Ssl = true;
            this.imapClient.Port = this.serverPort;
            return this.imapClient.Connect(this.chilkatHost) && this.imapClient.Login(this.userName, this.password);
        }

        /// <summary>
        /// The Chilkat session's folders under the account node, "Name!count*" nested on the
        /// account's delimiter, each tagged with its text as the IMAP folders are.
        /// </summary>
        private void FillChilkatFolderTree(TreeNode accountNode)
        {
            Chilkat.Mailboxes mailboxes = this.imapClient.ListMailboxes("", "*");
            for (int i = 0; mailboxes != null && i < mailboxes.Count && !this.blStopProcess; i++)
            {
                string name = mailboxes.GetName(i);
                string text = name + "!" + (this.imapClient.SelectMailbox(name) ? this.imapClient.NumMessages : 0) + "*";
                int depth = 0;
                this.AddFolderPath(text, ref accountNode, ref depth, text, this.imapClient.SeparatorChar);
            }
        }

        /// <summary>
        /// The Gmail account's labels under the account node, "Name!count*" nested on '/', each
        /// tagged with its label id.
        /// </summary>
        private void FillGmailFolderTree(TreeNode accountNode)
        {
            foreach (Google.Apis.Gmail.v1.Data.Label label in this.sourceGmailService.Users.Labels.List("me").Execute().Labels)
            {
                if (this.blStopProcess)
                    break;
                int depth = 0;
                this.AddFolderPath(label.Name + "!" + this.GmailMessageIds(this.sourceGmailService, label.Id).Count + "*", ref accountNode, ref depth, label.Id, "/");
            }
        }

        /// <summary>
        /// treeLoadThread: the account's folders under rootNode, through the protocol the sign-in
        /// used; the other methods when that adds no folder.
        /// </summary>
        private void LoadFolderTree()
        {
            try
            {
                this.folderTreeView.Invoke(new MethodInvoker(this.ResetFolderTree));
                this.folderTreeView.Invoke(new Add(this.Add1), this.rootNode, this.userName, 0, 0);
                TreeNode accountNode = this.addedNode;
                accountNode.Tag = this.userName;
                try
                {
                    if (this.blExchangeLogin)
                    {
                        using (IEWSClient client = this.OpenSourceEwsClient())
                            this.FillFolderTree(string.Empty, accountNode, null, client, client.ListSubFolders(client.GetMailboxInfo().RootUri));
                    }
                    else if (this.blChilkatLogin)
                    {
                        if (this.OpenChilkatSession())
                            this.FillChilkatFolderTree(accountNode);
                        this.imapClient.Disconnect();
                    }
                    else if (this.blGmailLogin)
                        this.FillGmailFolderTree(accountNode);
                    else if (this.blImapLogin)
                    {
                        using (ImapClient client = this.OpenSourceImapClient())
                            this.FillFolderTree(string.Empty, accountNode, client, null, null);
                    }
                }
                catch
                {
                }
                if (accountNode.Nodes.Count == 0 && (this.blImapLogin || this.blPop3Login))
                {
                    this.folderTreeView.Invoke(new MethodInvoker(accountNode.Remove));
                    this.fillTreeFallback = 1;
                    if (this.blPop3Login)
                        this.FillTreeUsingOtherMethodsUsingPOP3();
                    else
                        this.FillTreeUsingOtherMethods();
                }
                else
                    this.ExpandFolderTree();
            }
            catch
            {
            }
        }

        /// <summary>
        /// The tree holds only the computer node (rootNode), emptied.
        /// </summary>
        private void ResetFolderTree()
        {
            this.folderTreeView.Nodes.Clear();
            this.rootNode.Nodes.Clear();
            this.rootNode.Name = this.rootNode.Text;
            this.folderTreeView.Nodes.Add(this.rootNode);
        }

        private void ExpandFolderTree()
        {
            this.folderTreeView.Invoke(new MethodInvoker(this.rootNode.ExpandAll));
        }
    }
}
