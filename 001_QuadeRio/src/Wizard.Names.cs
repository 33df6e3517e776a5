using System.Net;
using System.Threading;
using System.Windows.Forms;
using Aspose.Email.Clients.Exchange;
using Aspose.Email.Storage.Pst;
using Google.Apis.Auth.OAuth2;
using Google.Apis.Gmail.v1;
using Microsoft.Identity.Client;

namespace QuadeRio
{
    /// <summary>
    /// The fragments of this form name one thing in several ways; each other name points at the
    /// one declaration.
    /// </summary>
    public partial class Wizard
    {
        private int sourceType { get => iSelectedSource; set => iSelectedSource = value; }
        private int selectedSourceType { get => iSelectedSource; set => iSelectedSource = value; }
        private int cadd3c7a3cd457ba1a77b4ff6159ab559 { get => iSelectedSource; set => iSelectedSource = value; }
        private int selectedTypeIndex { get => RadioBtnMigratorType; set => RadioBtnMigratorType = value; }
        private bool bSpecialEdition { get => isMigrationType; set => isMigrationType = value; }
        private bool autoDetectEnabled { get => isMigrationType; set => isMigrationType = value; }
        private string sEditionName { get => gAppExe; set => gAppExe = value; }
        private string detectedProvider { get => gAppExe; set => gAppExe = value; }
        private string msgTitle { get => messageBoxTitle; set => messageBoxTitle = value; }
        private string FormWindowTitle { get => messageBoxTitle; set => messageBoxTitle = value; }
        private string path { get => messageBoxTitle; set => messageBoxTitle = value; }
        private bool stopRequested { get => blStopProcess; set => blStopProcess = value; }
        private bool IsExit { get => blStopProcess; set => blStopProcess = value; }
        private bool cc50321385043ff3ed3e99c3d7585ae86 { get => blStopProcess; set => blStopProcess = value; }
        private TreeView treeViewFolders => folderTreeView;
        private TreeView ce60b05829b28ddb15324ec8dc74b85b0 => folderTreeView;
        private Chilkat.Imap chilkatImap { get => imapClient; set => imapClient = value; }
        private string c8a11ab5934efe2f63a77b039739b2fa9 { get => userName; set => userName = value; }
        private string c001e2bc342c4569dc2b3383189a0f0f2 { get => userName; set => userName = value; }
        private string ca5f304d0bb31ae5348a53c046aa4dec4 { get => password; set => password = value; }
        private string c5ec20d8939d7cfd951627d8513e7ed48 { get => imapHost; set => imapHost = value; }
        private int c9516c9629ad3316e657e463fd963ce31 { get => serverPort; set => serverPort = value; }
        private string c07c51781dd6ad1f3eec33a50caef1f52 { get => proxyHost; set => proxyHost = value; }
        private string c672ff30d217b7219d6c8e9a7ffbb0393 { get => proxyPort; set => proxyPort = value; }
        private CheckBox cf9440e1b4cd0986a63126ebf14a09179 => useProxyCheckBox;
        private string strAppDataPath { get => appDataPath; set => appDataPath = value; }
        private Thread mailboxBackupProcessThread { get => conversionThread; set => conversionThread = value; }
        private TabControl tabControl1 => wizardTabControl;
        private TabControl tabMainControl => wizardTabControl;
        private TabControl tabBackup => wizardTabControl;
        private DataGridView dgvUserMapping => mappingDataGridView;
        private DataGridView dataGridView_mbox_users => mappingDataGridView;
        private ContextMenuStrip cont_users_mbox => mappingContextMenuStrip;
        private DataGridViewTextBoxColumn colhdrCBSrc => sourceUserColumn;
        private DataGridViewTextBoxColumn colhdrCBDest => destinationUserColumn;
        private TextBox textBox10 => serverHostTextBox;
        private TextBox serverTextBox => serverHostTextBox;
        private TextBox PasswordINSERT => sourcePasswordTextBox;
        private CheckBox adminModeCheckBox => useAdminCheckBox;
        private GmailService gmailService { get => sourceGmailService; set => sourceGmailService = value; }
        private ref UserCredential gmailCredential => ref sourceGmailCredential;
        private SACInitializeParameters serviceAccountParameters { get => sacInitializeParameters; set => sacInitializeParameters = value; }
        private IPublicClientApplication publicClientApp { get => sourcePublicClientApp; set => sourcePublicClientApp = value; }
        private NetworkCredential oauthCredential { get => sourceNetworkCredential; set => sourceNetworkCredential = value; }
        private IPublicClientApplication msUser { get => destinationPublicClientApp; set => destinationPublicClientApp = value; }
        private IPublicClientApplication c36fe60b94a4e271a35b4f758c5b00f7f { get => destinationPublicClientApp; set => destinationPublicClientApp = value; }
        private NetworkCredential poper { get => destinationNetworkCredential; set => destinationNetworkCredential = value; }
        private NetworkCredential c8ccae2c2b28058e98eb7bfa91d98f626 { get => destinationNetworkCredential; set => destinationNetworkCredential = value; }
        private ExchangeMailboxInfo mailboxInfo { get => mailboxInfonew; set => mailboxInfonew = value; }
        private ExchangeMailboxInfo c742e603cbd2d6f0f11805e676f64d5c6 { get => mailboxInfonew; set => mailboxInfonew = value; }
        private string cfb60cdecddacf4bad2a6dc4d8608d789 { get => Server; set => Server = value; }
        private TextBox txtUsernameTOW => ExchangeUser;
        private TextBox c301af0592884b83a6ce671c58422170b => ExchangeUser;
        private TextBox txtPasswordTOW => ExchangePassword;
        private TextBox cbd7b585df3e9ab9bc0c69c20b6734da3 => ExchangePassword;
        private CheckBox c1b004ad27ed45c1e986ec3de78920bf3 => IsArchiveMailbox;
        private CheckBox c8f8843afb840eb85752ae2579ae921f2 => IsImpersonation;
        private CheckBox cae94ba3fe447e3f2e7672951e864e530 => chkAddrBook;
        private CheckBox c40787864c50411ad4e41de91dce18c8d => FolderHierarchy;
        private string c0782f45a263fc8157164176cc7ce63d3 { get => FolderPath; set => FolderPath = value; }
        private string ca0293d84d155713af1db7dbd6da15025 { get => customFolderName_tmp; set => customFolderName_tmp = value; }
        private string ewsServiceUrl { get => ewsUrl; set => ewsUrl = value; }
        private PersonalStorage c9ad7f8c6486e079e3b9ad2a9021541ce { get => personalStorage; set => personalStorage = value; }
        private bool c57fbd5f7ab26a13d8d56d0ee978cbf53 { get => blPstCreated; set => blPstCreated = value; }
        private CheckBox checkBoxTextMatchSubject => subjectFilterCheckBox;
        private CheckBox c727c60353d8c48c589a526b16fe5563a => subjectFilterCheckBox;
        private CheckBox cbxFilterSubject => subjectFilterCheckBox;
        private TextBox txt_Select_Subject => subjectFilterTextBox;
        private TextBox cd44a8e29ba54d5b42a5707ca9cb62fe5 => subjectFilterTextBox;
        private TextBox txtMessageSubject => subjectFilterTextBox;
        private CheckBox checkBoxTextMatchFrom => senderFilterCheckBox;
        private CheckBox c4f8108bcedfc138622549493ce843ee1 => senderFilterCheckBox;
        private TextBox txt_Select_From => senderFilterTextBox;
        private TextBox cd8c52fa24a1b9f0df816c6f3abf4ca9a => senderFilterTextBox;
        private CheckBox checkBoxTextMatchTO => recipientFilterCheckBox;
        private CheckBox ca9c5af429953f807171966fda5ddd705 => recipientFilterCheckBox;
        private TextBox txt_Select_To => recipientFilterTextBox;
        private TextBox c4e74f6241ad5a20e4f2c27377ec8d062 => recipientFilterTextBox;
        private TextBox txtRecepientFilter => recipientFilterTextBox;
        private CheckBox chk_DateTimeSearch => dateFilterCheckBox;
        private CheckBox c4bb8e4bb770331dd77819353a9ca2110 => dateFilterCheckBox;
        private DateTimePicker dtpFrom => startDateTimePicker;
        private DateTimePicker c9ccee31b923e0eb73507ca719c5aebd7 => startDateTimePicker;
        private DateTimePicker dtFrom => startDateTimePicker;
        private DateTimePicker dtpTo => endDateTimePicker;
        private DateTimePicker c76e4a6e6c5da95f7c37d86fa20b3d451 => endDateTimePicker;
        private DateTimePicker dtTo => endDateTimePicker;
        private TextBox txtAttachmentFilter => attachmentFilterTextBox;
        private ProgressBar progBarFolder => overallProgressBar;

        private void PSTToOffice365(ref string deletedItemsName, ref string inboxName, ref string outboxName, ref string draftsName, ref string sentItemsName, ref string extraFolderName1, ref string extraFolderName2)
        {
            Setfoldername(ref deletedItemsName, ref inboxName, ref outboxName, ref draftsName, ref sentItemsName, ref extraFolderName1, ref extraFolderName2);
        }
    }
}
