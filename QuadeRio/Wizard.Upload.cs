using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Aspose.Email;
using Aspose.Email.Clients.Exchange;
using Aspose.Email.Clients.Exchange.WebService;
using Aspose.Email.Clients.Imap;
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Pst;

namespace QuadeRio
{
    /// <summary>
    /// The Cloud route: the .msg files of local folders (type 13), or the messages of a PST
    /// (type 0), are appended to the signed-in account, each folder into the folder of the same
    /// path, made when missing.
    /// </summary>
    public partial class Wizard
    {
        private void btnBrowse_Click(object sender, EventArgs e)
        {
            if (this.folderBrowserDialog.ShowDialog(this) != DialogResult.OK)
                return;
            this.strSourceDirectory = this.folderBrowserDialog.SelectedPath;
            this.ListSourceDirectory(this.strSourceDirectory);
        }

        /// <summary>
        /// Lists again the folder of the last run (StartProcess keeps it in ReloadFolder).
        /// </summary>
        private void btnRefreshFolders_Click(object sender, EventArgs e)
        {
            if (Directory.Exists(this.ReloadFolder))
                this.ListSourceDirectory(this.ReloadFolder);
        }

        /// <summary>
        /// The local source in the tree, laid out as GetSelectedNodes reads it: the computer node,
        /// below it the chosen folder (as the account node of a sign-in), and below that its
        /// folders, "Name!count*" (count: its .msg files; Tag: its path), and for type 0 its PST
        /// files (Tag: the file's path).
        /// </summary>
        private void ListSourceDirectory(string directory)
        {
            this.ResetFolderTree();
            this.Add1(this.rootNode, Path.GetFileName(directory.TrimEnd('\\', '/')), 0, 0);
            this.addedNode.Tag = directory;
            this.AddSourceFolders(this.addedNode, directory);
            this.rootNode.ExpandAll();
        }

        private void AddSourceFolders(TreeNode parentNode, string directory)
        {
            foreach (string folder in Directory.GetDirectories(directory).OrderBy(name => name, StringComparer.Ordinal))
            {
                this.Add1(parentNode, Path.GetFileName(folder) + "!" + Directory.GetFiles(folder, "*.msg").Length + "*", 0, 0);
                TreeNode node = this.addedNode;
                node.Tag = folder;
                this.AddSourceFolders(node, folder);
            }
            if (this.migratorType == 0)
            {
                foreach (string file in Directory.GetFiles(directory, "*.pst").OrderBy(name => name, StringComparer.Ordinal))
                {
                    this.Add1(parentNode, Path.GetFileName(file), 0, 0);
                    this.addedNode.Tag = file;
                }
            }
        }

        /// <summary>
        /// Type 13: the .msg files of each checked folder, until blStopProcess.
        /// </summary>
        private void MSGFilesProxessThread()
        {
            this.UploadToAccount(openFolder =>
            {
                for (int i = 0; i < this.ListSelectedTags.Count && !this.blStopProcess; i++)
                {
                    string[] files = Directory.GetFiles(this.ListSelectedTags[i], "*.msg").OrderBy(name => name, StringComparer.Ordinal).ToArray();
                    this.UploadFolder(LayoutPath(this.ListSelectedPath[i]), files.Length, files.Select(file => MapiMessage.FromFile(file).ToMailMessage()), openFolder);
                    this.ShowOverallProgress(i + 1);
                }
            });
        }

        /// <summary>
        /// Type 0: each checked PST, folder by folder, until blStopProcess; a checked folder only
        /// holds PST files and is not read.
        /// </summary>
        private void MsgStoreProcess()
        {
            this.UploadToAccount(openFolder =>
            {
                for (int i = 0; i < this.ListSelectedTags.Count && !this.blStopProcess; i++)
                {
                    if (File.Exists(this.ListSelectedTags[i]))
                    {
                        using (PersonalStorage pst = PersonalStorage.FromFile(this.ListSelectedTags[i]))
                            this.UploadPstFolders(pst, pst.RootFolder, string.Empty, openFolder);
                    }
                    this.ShowOverallProgress(i + 1);
                }
            });
        }

        private void UploadPstFolders(PersonalStorage pst, FolderInfo parent, string parentPath, Func<string, Action<MailMessage>> openFolder)
        {
            foreach (FolderInfo folder in parent.GetSubFolders())
            {
                if (this.blStopProcess)
                    return;
                string folderPath = parentPath + folder.DisplayName;
                List<MessageInfo> contents = folder.GetContents();
                this.UploadFolder(folderPath, contents.Count, contents.Select(info => pst.ExtractMessage(info).ToMailMessage()), openFolder);
                this.UploadPstFolders(pst, folder, folderPath + "\\", openFolder);
            }
        }

        /// <summary>
        /// The run of both types: the signed-in account is opened (Exchange, else IMAP) and handed
        /// to upload as openFolder, which finds or makes the folder of a path ("\" between levels)
        /// and returns how to append to it; at the end the controls are unlocked as after a backup.
        /// </summary>
        private void UploadToAccount(Action<Func<string, Action<MailMessage>>> upload)
        {
            try
            {
                this.ShowOverallProgress(0);
                using (IEWSClient ews = this.blExchangeLogin ? this.OpenSourceEwsClient() : null)
                using (ImapClient imap = this.blExchangeLogin ? null : this.OpenSourceImapClient())
                {
                    ExchangeMailboxInfo mailbox = ews?.GetMailboxInfo();
                    if (ews != null)
                        ews.UseSlashAsFolderSeparator = true;
                    upload(folderPath => ews != null ? ExchangeFolder(ews, mailbox, folderPath) : ImapFolder(imap, folderPath));
                }
            }
            catch (Exception ex)
            {
                this.strStatusText = ex.Message;
            }
            finally
            {
                this.EndOnWindow(this.EndBackup);
            }
        }

        private static Action<MailMessage> ExchangeFolder(IEWSClient ews, ExchangeMailboxInfo mailbox, string folderPath)
        {
            string exchangePath = folderPath.Replace('\\', '/');
            if (!ews.FolderExists(mailbox.RootUri, exchangePath, out ExchangeFolderInfo folder))
                folder = ews.CreateFolder(mailbox.RootUri, exchangePath);
            return message => ews.AppendMessage(folder.Uri, message);
        }

        private static Action<MailMessage> ImapFolder(ImapClient imap, string folderPath)
        {
            string name = string.Empty;
            foreach (string part in folderPath.Split('\\'))
            {
                name = name.Length == 0 ? part : name + imap.Delimiter + part;
                if (!imap.ExistFolder(name))
                    imap.CreateFolder(name);
            }
            return message => imap.AppendMessage(name, message);
        }

        /// <summary>
        /// One folder, shown and logged as the backup does: its messages appended, then its line:
        /// path, messages listed, messages appended (and the error, if one ended the folder).
        /// </summary>
        private void UploadFolder(string folderPath, int listed, IEnumerable<MailMessage> messages, Func<string, Action<MailMessage>> openFolder)
        {
            this.strStatusText = folderPath;
            this.ShowProgressStatus(true, folderPath);
            this.toolUpdateStatus();
            int appended = 0;
            string error = string.Empty;
            try
            {
                Action<MailMessage> append = openFolder(folderPath);
                foreach (MailMessage message in messages)
                {
                    append(message);
                    appended++;
                }
            }
            catch (Exception ex)
            {
                error = "," + ex.Message;
            }
            this.LogFolder(folderPath + "," + listed + "," + appended + error);
        }
    }
}
