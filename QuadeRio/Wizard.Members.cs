using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using Aspose.Email.Clients.Exchange;

namespace QuadeRio
{
    public delegate void Add(TreeNode parentNode, string text, int imageIndex, int selectedImageIndex);
    public delegate void RenameTreeNode(TreeNode node, string text, string tag);
    public delegate void HideImageDelegate();
    public delegate void InitThreadsDelegate();
    public delegate void HideLoadingAnimationDelegate();
    public delegate void LoadOffice365ConnectDelegate();
    public delegate void LoadExchangeConnectDelegate();

    /// <summary>
    /// Fields and small helpers that the form's partial files share.
    /// </summary>
    public partial class Wizard
    {
        private ResourceManager wizResourceProvider = new ResourceManager("QuadeRio.WizardResources", typeof(Wizard).Assembly);

        // Edition and launch switches: all off in this build.
        private bool isMigrationType;
        private bool bAdvancedMode;
        private bool isAlternateEdition;
        private bool isValidUser;
        private bool isNewUser;
        private bool isSubWizardEnabled;
        private bool isEMUser;
        private bool isCMUser;
        private bool isPFUser;
        private bool isTKUser;
        private bool isContactBackup;
        private bool isCalendarBackup;
        private bool isNotesBackup;
        private bool isTaskBackup;
        private bool isJournalBackup;
        private bool isDriveBackup;
        private bool isImageOn;
        private bool foldersOnly;
        private bool selectedFoldersOnly;
        private bool subFoldersIncluded;
        private string emailType = string.Empty;
        private string emailAddress = string.Empty;
        private string customActionUrl = string.Empty;
        private string wizFolderPath = string.Empty;
        private string wizRegPath = string.Empty;
        private string subTitle = string.Empty;
        private string messageBoxTitle = string.Empty;
        private int previewRowsCount;
        private int lastSelectedIndex;

        // Source selection and sign-in.
        private int iSelectedSource = -1;
        private int iMaximumMessages;
        private string sSourceHint = string.Empty;
        private string sSelectedDownloadFormat = string.Empty;
        private string MainPicsUSSTRING = string.Empty;
        private int loginCheckState;
        private int autoDetectAttempt;
        private string userName = string.Empty;
        private string password = string.Empty;
        private string userDomain = string.Empty;
        private int serverPort;
        private string imapHost = string.Empty;
        private string chilkatHost = string.Empty;
        private string mailDomain = string.Empty;
        private string emailSuffix = string.Empty;
        private string proxyHost = string.Empty;
        private string proxyPort = string.Empty;
        private string ewsUrl = string.Empty;
        private string azureClientId = string.Empty;
        private string gmailClientId = string.Empty;
        private string gmailClientSecret = string.Empty;
        private string[] gmailScopes = { "https://mail.google.com/" };
        private string gmailApplicationName = string.Empty;
        private string gmailTokenKey = string.Empty;
        private string gmailMailboxId = string.Empty;
        private List<string> gmailAccounts = new List<string>();
        private List<string> domainUserEmails = new List<string>();
        private List<string> domainUserNames = new List<string>();
        private ExchangeMailbox[] exchangeMailboxes;
        private string appDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "QuadeRio");
        private bool blPop3Login;

        // Folder tree.
        private TreeNode addedNode;
        private int fillTreeFallback;

        // Jobs.
        private int migratorType;
        private string CheckMigratorType = string.Empty;
        private int ListSelectedIMAPMigration = -1;
        private string ReloadFolder = string.Empty;
        private string DateTimeString = string.Empty;
        // Under appDataPath.
        private string strLogFolderPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "QuadeRio", "Log");
        private string strBackupRootPath = string.Empty;
        private string strLiveExchangeLogPath = string.Empty;
        private string strExchangeLogPath = string.Empty;
        private string strIceWarpPath = string.Empty;
        private string currentPstPath = string.Empty;
        private string pstBasePath = string.Empty;
        private string pstDisplayName = string.Empty;
        private int pstSizeLimitIndex;
        private int pstPartNumber;
        private int languageIndex;

        // Destination and migration.
        private List<Thread> list_threads = new List<Thread>();
        private Thread thread_async;
        private int pbar_init_threads;
        private bool bgworker_init_threads;
        private bool bgworker_error;
        private int bgworker_error_count;
        private bool worker_running;
        private bool async_error;
        private bool loading_active;
        private bool autoDetectExchange;
        private string homePagesubteeye = string.Empty;
        private ExchangeMailbox[] list_sharedmbox;

        private void Add1(TreeNode parentNode, string text, int imageIndex, int selectedImageIndex)
        {
            TreeNodeCollection nodes = parentNode == null ? this.folderTreeView.Nodes : parentNode.Nodes;
            this.addedNode = nodes.Add(text, text, imageIndex, selectedImageIndex);
        }

        private void RenameTreeNode1(TreeNode node, string text, string tag)
        {
            node.Text = text;
            node.Name = text;
            node.Tag = tag;
        }

        private void sourceFormatListView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // e.Column carries the chosen row's position in the list as shown.
            if (e.Column < 0 || e.Column >= this.sourceFormatListView.Items.Count)
                return;
            IList rows = (IList)this.sourceFormatListView.Objects;
            this.cmbSourceList.SelectedIndex = rows.IndexOf(this.sourceFormatListView.Items[e.Column].Tag);
        }

        private void combboxType_SelectedIndexChanged(object sender, EventArgs e)
        {
            migratorType = combboxType.SelectedIndex;
            CheckMigratorType = migratorType == 0 || migratorType == 13 ? "Cloud" : "Local";
            Init_Threads();
        }


        private void E_MailBackup_Office365_GmailProcess() { BackupSelectedFolders(); }
        private void ZimbraProcess() { BackupSelectedFolders(); }
        private void ICloudProcess() { BackupSelectedFolders(); }
        private void OutlookProcess() { BackupSelectedFolders(); }
        private void ZohoMailProcess() { BackupSelectedFolders(); }
        private void YahooMailProcess() { BackupSelectedFolders(); }
        private void WorkMailProcess() { BackupSelectedFolders(); }
        private void RediffMailProcess() { BackupSelectedFolders(); }
        private void Import_LiveExchange_Process() { BackupSelectedFolders(); }
        private void IceWarpProcess() { BackupSelectedFolders(); }
        private void ExchangeProcess() { BackupSelectedFolders(); }
        private void Godaddy_E_MailBackup_Office365_GmailProcess() { BackupSelectedFolders(); }
        private void DominoProcess() { BackupSelectedFolders(); }
        private void GroupwiseProcess() { BackupSelectedFolders(); }
        private void GroupwiseServerProcess() { BackupSelectedFolders(); }
        private void NotesProcess() { BackupSelectedFolders(); }
        private void GoogleVaultProcess() { BackupSelectedFolders(); }
        private void Notes_Calender_ProcessThread() { BackupSelectedFolders(); }
    }
}
