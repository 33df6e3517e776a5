/*
 * Holds the per-window state of the Wizard form: flags, counters and connection objects for the
 * mail sources and destinations it works with (Gmail, Microsoft identity, IMAP, Exchange Web
 * Services, PST, MBOX, SQLite and Domino), plus the WinForms controls of its tabbed pages. Every
 * value here is an instance field, so each Wizard window has its own copy, and field initializers
 * run when the form is constructed, before any constructor body. Fields without an initializer
 * start at the CLR defaults: false for bool, 0 for int and null for references. Public fields can
 * be read and written by any class that holds a reference to the form.
 */
namespace QuadeRio
{
    using Aspose.Email;
    using Aspose.Email.Clients.Exchange;
    using Aspose.Email.Clients.Exchange.WebService;
    using Aspose.Email.Mapi;
    using Aspose.Email.PersonalInfo;
    using Aspose.Email.Storage.Mbox;
    using Aspose.Email.Storage.Pst;
    using BrightIdeasSoftware;
    using Google.Apis.Auth.OAuth2;
    using Google.Apis.Gmail.v1;
    using Microsoft.Identity.Client;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data.SQLite;
    using System.IO;
    using System.Net;
    using System.Threading;
    using System.Windows.Forms;

    public partial class Wizard : Form
    {
        /// <summary>
        /// Starts false; blCancelRequested and blPaused further down are separate bools, so setting
        /// one of them leaves the others unchanged.
        /// </summary>
        private bool blStopProcess = false;
        /// <summary>
        /// The hex literal 0x20c is 524 in decimal; this is an ordinary int field rather than a
        /// const, so it can be changed at run time.
        /// </summary>
        private int iExpandedHeight = 0x20c;
        /// <summary>
        /// There is one login flag for each account kind (Gmail, Office 365, IMAP, Exchange) and
        /// one for file sources, each starting false; they are independent bools, so nothing in
        /// these declarations keeps more than one from being true at the same time.
        /// </summary>
        private bool blGmailLogin = false;
        private bool blOffice365Login = false;
        private bool blImapLogin = false;
        private bool blExchangeLogin = false;
        private bool blFileSource = false;
        /// <summary>
        /// Starts false, the same value it would have without the initializer.
        /// </summary>
        private bool blConversionStarted = false;
        private int iMessageCount = 0;
        /// <summary>
        /// Holds 3 but is separate from the MaxLoginAttempts constant declared further down, which
        /// also holds 3; changing this field does not change that constant.
        /// </summary>
        private int iMaxRetries = 3;
        /// <summary>
        /// Source and destination Gmail each get their own GmailService and UserCredential, so the
        /// two accounts are authorised independently; the services are set to null explicitly and
        /// the credentials, having no initializer, are null as well.
        /// </summary>
        private GmailService sourceGmailService = null;
        private UserCredential sourceGmailCredential;
        private GmailService destinationGmailService = null;
        private UserCredential destinationGmailCredential;
        /// <summary>
        /// 0x2ee is 750 in decimal.
        /// </summary>
        private int iFormWidth = 0x2ee;
        /// <summary>
        /// Starts null with blDatabaseOpen false; SQLiteConnection implements IDisposable, so
        /// assigning a new connection here without disposing the previous one leaves the earlier
        /// connection open.
        /// </summary>
        private SQLiteConnection sqliteConnection = null;
        private bool blDatabaseOpen = false;
        /// <summary>
        /// Source and destination each get their own MSAL public client application, so their
        /// in-memory token caches stay separate; only the source one has an explicit null
        /// initializer, while the destination one is null by default.
        /// </summary>
        private IPublicClientApplication sourcePublicClientApp = null;
        private IPublicClientApplication destinationPublicClientApp;
        /// <summary>
        /// Username and password credentials for each side, kept beside the OAuth objects above;
        /// both start null, and blModernAuth starts false.
        /// </summary>
        private NetworkCredential sourceNetworkCredential;
        private NetworkCredential destinationNetworkCredential;
        private bool blModernAuth = false;
        private SACInitializeParameters sacInitializeParameters;
        /// <summary>
        /// Three flags for contacts, calendars and tasks, each starting false and changing
        /// independently of the others.
        /// </summary>
        private bool blContactsLoaded = false;
        private bool blCalendarsLoaded = false;
        private bool blTasksLoaded = false;
        /// <summary>
        /// The source and destination contact arrays have no initializer, so they are null rather
        /// than empty until assigned; any loop over them before that point would throw.
        /// </summary>
        private Contact[] sourceContacts;
        private Contact[] destinationContacts;
        /// <summary>
        /// Created by its field initializer, so one Chilkat IMAP instance exists for each Wizard
        /// from construction onwards, unlike the Gmail, MSAL and EWS clients, which start null.
        /// </summary>
        private Chilkat.Imap imapClient = new Chilkat.Imap();
        private string[] selectedFiles;
        /// <summary>
        /// Starts as a one-element array rather than null or an empty array, so its Length is 1
        /// before any other extensions are assigned.
        /// </summary>
        private string[] fileExtensions = new string[] { "" };
        private string[] folderList;
        /// <summary>
        /// The MBOX writer starts null, and blMboxOpen starts false alongside it.
        /// </summary>
        private MboxrdStorageWriter mboxWriter;
        private bool blMboxOpen = false;
        /// <summary>
        /// Public, so other classes holding the form can read or set it; it starts false.
        /// </summary>
        public bool blSuccessAuth = false;
        /// <summary>
        /// conversionThread, loadingThread and treeLoadThread hold Thread objects, and
        /// blThreadRunning starts false; any such thread that touches WinForms controls has to go
        /// through Invoke or BeginInvoke, because a control may only be used on the thread that
        /// created it.
        /// </summary>
        private Thread conversionThread;
        private bool blThreadRunning = false;
        private TreeNode rootNode;
        /// <summary>
        /// Starts at 20 and is a mutable int, so the batch size can be changed at run time.
        /// </summary>
        private int iBatchSize = 20;
        private bool blCancelRequested = false;
        private int iFolderCount = 0;
        /// <summary>
        /// currentPstFolder and blIsPstFile have no initializer, so they start null and false.
        /// </summary>
        private FolderInfo currentPstFolder;
        private bool blIsPstFile;
        private string strDestinationPath;
        private string strFileName;
        private string strFolderName;
        private string strLogFilePath;
        /// <summary>
        /// Three heights written as hex literals: 0x162 is 354, 0x1ca is 458 and 0x233 is 563 in
        /// decimal, so they rise in that order from small through medium to large.
        /// </summary>
        private int iPanelHeightSmall = 0x162;
        private int iPanelHeightMedium = 0x1ca;
        private int iPanelHeightLarge = 0x233;
        /// <summary>
        /// Two widths written in plain decimal: 250 for the wide column and 150 for the narrow one.
        /// </summary>
        private int iColumnWidthWide = 250;
        private int iColumnWidthNarrow = 150;
        /// <summary>
        /// The PST storage object starts null and blPstCreated starts false.
        /// </summary>
        private PersonalStorage personalStorage;
        private bool blPstCreated = false;
        /// <summary>
        /// Public and starting false, so other classes can read or set it directly.
        /// </summary>
        public bool blNsfURL = false;
        /// <summary>
        /// One Domino session and three database handles for the source, destination and names
        /// databases; all four start null, as do the server, password and file path strings that
        /// follow.
        /// </summary>
        private Domino.NotesSession notesSession;
        private Domino.NotesDatabase notesSourceDatabase;
        private Domino.NotesDatabase notesDestinationDatabase;
        private Domino.NotesDatabase notesNamesDatabase;
        private string strNotesServer;
        private string strNotesPassword;
        private string strNotesFilePath;
        /// <summary>
        /// The EWS client, mailbox info and folder info all start null until they are assigned.
        /// </summary>
        private IEWSClient ewsClient;
        private ExchangeMailboxInfo exchangeMailboxInfo;
        private ExchangeFolderInfo exchangeFolderInfo;
        /// <summary>
        /// Both lists are public and created empty at construction, so callers can Add to them
        /// without a null check; because the fields are not readonly, another class can still
        /// replace either list.
        /// </summary>
        public List<string> ListSelectedPath = new List<string>();
        public List<string> ListSelectedTags = new List<string>();
        /// <summary>
        /// iCurrentItem and iTotalItems both start at 0, so any division by iTotalItems has to
        /// guard against zero.
        /// </summary>
        private int iCurrentItem = 0;
        private int iTotalItems = 0;
        /// <summary>
        /// Public with no initializer, so it is null until assigned.
        /// </summary>
        public string strSourceDirectory;
        private bool blPaused = false;
        private Thread loadingThread;
        /// <summary>
        /// Starts as an empty string rather than null, unlike the other string fields here, so
        /// calling string methods on it before it is first set does not throw.
        /// </summary>
        private string strStatusText = "";
        private Thread treeLoadThread;
        private TreeNode selectedNode;
        private bool blTreeLoaded = false;
        /// <summary>
        /// blSelectAll starts false; iSelectedCount and blFilterApplied have no initializer and
        /// start at 0 and false.
        /// </summary>
        private bool blSelectAll = false;
        private int iSelectedCount;
        private bool blFilterApplied;
        private TreeNode calendarNode;
        /// <summary>
        /// Public and starting at 0, so other classes can read or reset the calendar total
        /// directly.
        /// </summary>
        public int iTotalCalendars = 0;
        /// <summary>
        /// No initializer, so it starts false, the same as the explicitly initialised flags around
        /// it.
        /// </summary>
        private bool blIncludeSubfolders;
        /// <summary>
        /// blSkipExisting and blSaveLog both start false.
        /// </summary>
        private bool blSkipExisting = false;
        private bool blSaveLog = false;
        private MapiMessage currentMapiMessage;
        private string strCurrentSubject;
        private int iCurrentIndex;
        private MailMessage currentMailMessage;
        /// <summary>
        /// Disposing an IContainer disposes every component that has been added to it.
        /// </summary>
        private IContainer components;
        private MenuStrip mainMenuStrip;
        private ToolStripMenuItem fileToolStripMenuItem;
        private FileSystemWatcher fileSystemWatcher;
        private ToolStrip mainToolStrip;
        private ToolStripButton openToolStripButton;
        private ToolStripButton exportToolStripButton;
        private ToolStripButton closeToolStripButton;
        private ImageList treeImageList;
        private ImageList toolbarImageList;
        private ContextMenuStrip treeContextMenuStrip;
        private ToolStripMenuItem expandToolStripMenuItem;
        private ToolStripMenuItem collapseToolStripMenuItem;
        private ToolStripMenuItem selectAllToolStripMenuItem;
        private ToolStripMenuItem deselectAllToolStripMenuItem;
        private ContextMenuStrip listContextMenuStrip;
        private ToolStripMenuItem saveItemToolStripMenuItem;
        private SaveFileDialog saveFileDialog;
        private NotifyIcon notifyIcon;
        private ContextMenuStrip notifyContextMenuStrip;
        private ToolStripMenuItem showToolStripMenuItem;
        private ToolStripMenuItem hideToolStripMenuItem;
        private ToolStripMenuItem exitToolStripMenuItem;
        private SplitContainer mainSplitContainer;
        private TreeView folderTreeView;
        private StatusStrip statusStrip;
        private ToolStripStatusLabel statusLabel;
        private ToolStripStatusLabel itemCountStatusLabel;
        private LinkLabel websiteLinkLabel;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripSeparator toolStripSeparator2;
        private ImageList folderImageList;
        private ImageList listImageList;
        private ImageList stepImageList;
        private ToolStripSeparator toolStripSeparator3;
        private FolderBrowserDialog folderBrowserDialog;
        private ToolStripMenuItem helpToolStripMenuItem;
        private ToolStripMenuItem aboutToolStripMenuItem;
        private ToolStripMenuItem userGuideToolStripMenuItem;
        private PictureBox logoPictureBox;
        private ToolStripButton helpToolStripButton;
        /// <summary>
        /// A BackgroundWorker runs DoWork on a thread-pool thread, where controls must not be
        /// touched, and raises ProgressChanged and RunWorkerCompleted on the synchronization
        /// context it was started from; the same holds for exportBackgroundWorker and
        /// scanBackgroundWorker below.
        /// </summary>
        private BackgroundWorker loadBackgroundWorker;
        private OpenFileDialog openFileDialog;
        private ImageList fileTypeImageList;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader3;
        private ColumnHeader columnHeader4;
        private ColumnHeader columnHeader5;
        private ColumnHeader columnHeader6;
        private ColumnHeader columnHeader7;
        private ColumnHeader columnHeader8;
        private ColumnHeader columnHeader9;
        private ColumnHeader columnHeader10;
        private ColumnHeader columnHeader11;
        private ColumnHeader columnHeader12;
        private TabControl wizardTabControl;
        private TabPage sourceTabPage;
        private ListView sourceListView;
        private BackgroundWorker exportBackgroundWorker;
        private FolderBrowserDialog destinationFolderBrowserDialog;
        private OpenFileDialog sourceOpenFileDialog;
        private SaveFileDialog reportSaveFileDialog;
        private BackgroundWorker scanBackgroundWorker;
        private Label supportLabel;
        private LinkLabel supportLinkLabel;
        private Label emailLabel;
        private LinkLabel emailLinkLabel;
        private Label websiteLabel;
        private LinkLabel websiteUrlLinkLabel;
        private Label titleLabel;
        private Label subtitleLabel;
        private Label descriptionLabel;
        private ToolStripMenuItem settingsToolStripMenuItem;
        private ObjectListView sourceObjectListView;
        private HeaderFormatStyle headerFormatStyle;
        private OLVColumn sourceNameColumn;
        private OLVColumn sourcePathColumn;
        private TabPage loginTabPage;
        private Label loginTitleLabel;
        private Label loginDescriptionLabel;
        private GroupBox sourceLoginGroupBox;
        private TextBox sourcePasswordTextBox;
        private Label sourcePasswordLabel;
        private TextBox sourceEmailTextBox;
        private Label sourceEmailLabel;
        private GroupBox destinationLoginGroupBox;
        private Label destinationPasswordLabel;
        private TextBox destinationPasswordTextBox;
        private Label destinationEmailLabel;
        private TextBox destinationEmailTextBox;
        private Label sourceNoteLabel;
        private Label destinationNoteLabel;
        private Button sourceLoginButton;
        private Label loginStatusLabel;
        private Button destinationLoginButton;
        private TabPage serverTabPage;
        private Label serverPortLabel;
        private TextBox serverPortTextBox;
        private Label serverHostLabel;
        private TextBox serverHostTextBox;
        private Label serverTitleLabel;
        private Label serverUserLabel;
        private TextBox serverUserTextBox;
        private Label serverPasswordLabel;
        private TextBox serverPasswordTextBox;
        private Button serverConnectButton;
        private Label serverDescriptionLabel;
        private Label serverSecurityLabel;
        private Label serverTypeLabel;
        private ComboBox serverSecurityComboBox;
        private ComboBox serverTypeComboBox;
        private TextBox serverDomainTextBox;
        private Label serverDomainLabel;
        private GroupBox progressGroupBox;
        private ProgressBar overallProgressBar;
        private Label progressStatusLabel;
        private Label progressFolderLabel;
        private Label progressItemLabel;
        private PictureBox progressPictureBox;
        private Label progressTitleLabel;
        private Label progressCountLabel;
        private Button stopButton;
        private Label elapsedTimeLabel;
        private ObjectListView folderObjectListView;
        private OLVColumn folderNameColumn;
        private OLVColumn folderCountColumn;
        private ImageList folderListImageList;
        private GroupBox scanGroupBox;
        private Button scanCancelButton;
        private Label scanStatusLabel;
        private ProgressBar scanProgressBar;
        private ImageList statusImageList;
        private CheckBox mailsCheckBox;
        private CheckBox contactsCheckBox;
        private Label itemTypesLabel;
        private CheckBox calendarsCheckBox;
        private CheckBox tasksCheckBox;
        private Label selectFoldersLabel;
        private Label selectFoldersDescriptionLabel;
        private TabPage mappingTabPage;
        private DataGridViewTextBoxColumn sourceUserColumn;
        private DataGridViewTextBoxColumn destinationUserColumn;
        private DataGridViewButtonColumn removeMappingColumn;
        private ContextMenuStrip mappingContextMenuStrip;
        private Panel mappingPanel;
        private GroupBox mappingGroupBox;
        private DataGridView mappingDataGridView;
        private Panel mappingButtonPanel;
        private Button importMappingButton;
        private Button addMappingButton;
        private ComboBox mappingTypeComboBox;
        private CheckBox autoMapCheckBox;
        private Label mappingTypeLabel;
        private CheckBox useAdminCheckBox;
        private TabPage fileTabPage;
        private Label fileTitleLabel;
        private Label filePathLabel;
        private TextBox filePathTextBox;
        private Button browseFileButton;
        private CheckBox selectFolderCheckBox;
        private ListView fileListView;
        private ColumnHeader fileNameColumnHeader;
        private ColumnHeader fileSizeColumnHeader;
        private Button addFileButton;
        private Button removeFileButton;
        private OpenFileDialog addFileOpenFileDialog;
        private CheckBox recursiveCheckBox;
        private TabPage notesTabPage;
        private Button notesConnectButton;
        private Button notesBrowseButton;
        private GroupBox notesGroupBox;
        private Label notesPasswordLabel;
        private TextBox notesPasswordTextBox;
        private Label notesFileLabel;
        private TextBox notesFileTextBox;
        private Label notesTitleLabel;
        private Label notesDescriptionLabel;
        private PictureBox notesPictureBox;
        private TabPage optionsTabPage;
        private Panel optionsPanel;
        private Label dateRangeLabel;
        private CheckBox dateFilterCheckBox;
        private Label dateToLabel;
        private TextBox subjectFilterTextBox;
        private CheckBox subjectFilterCheckBox;
        private TextBox senderFilterTextBox;
        private DateTimePicker startDateTimePicker;
        private TextBox recipientFilterTextBox;
        private DateTimePicker endDateTimePicker;
        private CheckBox senderFilterCheckBox;
        private CheckBox recipientFilterCheckBox;
        private CheckBox skipDuplicatesCheckBox;
        private Label filtersLabel;
        private CheckBox excludeDeletedCheckBox;
        private CheckBox excludeJunkCheckBox;
        private CheckBox excludeSentCheckBox;
        private CheckBox excludeDraftsCheckBox;
        private CheckBox excludeOutboxCheckBox;
        private GroupBox splitGroupBox;
        private Label splitSizeLabel;
        private TextBox splitSizeTextBox;
        private Label fileNamingLabel;
        private TextBox fileNamingTextBox;
        private Label optionsTitleLabel;
        private Label optionsDescriptionLabel;
        private CheckBox attachmentsCheckBox;
        private CheckBox separateAttachmentsCheckBox;
        private CheckBox preserveStructureCheckBox;
        private CheckBox splitFileCheckBox;
        private CheckBox unreadOnlyCheckBox;
        private CheckBox migrateToFolderCheckBox;
        private CheckBox customFolderCheckBox;
        private CheckBox headerCheckBox;
        private CheckBox footerCheckBox;
        private TextBox headerTextBox;
        private CheckBox watermarkCheckBox;
        private TextBox watermarkTextBox;
        private CheckBox pageSizeCheckBox;
        private Label headerLabel;
        private Label watermarkLabel;
        private Label customFolderLabel;
        private TextBox customFolderTextBox;
        private CheckBox folderFilterCheckBox;
        private Label folderFilterLabel;
        private Button folderFilterBrowseButton;
        private TextBox folderFilterTextBox;
        private CheckBox incrementalCheckBox;
        private CheckBox languageCheckBox;
        private ComboBox languageComboBox;
        private CheckBox signatureCheckBox;
        private TextBox signatureTextBox;
        private CheckBox passwordProtectCheckBox;
        private Label passwordProtectLabel;
        private CheckBox attachmentFilterCheckBox;
        private TextBox attachmentFilterTextBox;
        private Button attachmentFilterButton;
        private Label attachmentFilterLabel;
        private OpenFileDialog signatureOpenFileDialog;
        private GroupBox exportProgressGroupBox;
        private Button exportCancelButton;
        private Label exportStatusLabel;
        private ProgressBar exportProgressBar;
        private TabPage reportTabPage;
        private Panel reportPanel;
        private ObjectListView reportObjectListView;
        private OLVColumn reportFolderColumn;
        private OLVColumn reportTotalColumn;
        private OLVColumn reportSuccessColumn;
        private OLVColumn reportFailedColumn;
        private OLVColumn reportSkippedColumn;
        private OLVColumn reportStatusColumn;
        /// <summary>
        /// A NumericUpDown allows values from 0 to 100 unless its Minimum and Maximum are set to
        /// other values.
        /// </summary>
        private NumericUpDown threadCountNumericUpDown;
        private CheckBox multiThreadCheckBox;
        private OLVColumn reportPathColumn;
        private Panel navigationPanel;
        private Button nextButton;
        private Button backButton;
        private ToolStripMenuItem logToolStripMenuItem;
        private CheckBox saveLogCheckBox;
        private Label threadCountLabel;
        private CheckBox shutdownCheckBox;
        private LinkLabel helpLinkLabel;
        /// <summary>
        /// As a const, this is fixed at compile time and cannot be changed at run time, unlike
        /// iMaxRetries, which holds the same value 3.
        /// </summary>
        private const int MaxLoginAttempts = 3;
        private LinkLabel privacyLinkLabel;
        private Button downloadReportButton;
        private CheckBox openFolderCheckBox;
        private CheckBox keepReadStatusCheckBox;
        private ToolStripMenuItem checkUpdateToolStripMenuItem;
    }
}
