using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BrightIdeasSoftware;

namespace QuadeRio
{
    public partial class Wizard
    {
        private Label lblSourceTitle;
        private Label lblSourceDesc;
        private Label lblSelectSourceHint;
        private Label lblSelectedSource;
        private ObjectListView sourceFormatListView;
        private ComboBox cmbSourceList;
        private ComboBox cmbSelectedSourceType;
        private ComboBox combboxType;
        private Label lblTitleForm;
        private Label lblPictures;
        private Label lblExternalUrl;
        private Label lblClickLink;
        private Label lblExplore;
        private Label lblEnterLine;
        private PictureBox picNext;
        private CheckBox chkBrowse;
        private CheckBox buttonPrevious;
        private Label labelDestination;
        private Label label4;
        private Label labeAppo;
        private Label labeAppo1;
        private CheckBox cbAppo;
        private Label labeAppo2;
        private TextBox cbAppo2;
        private Label label11;
        private Label label30;
        private Label label32;
        private TextBox txtSkipMesgCount;
        private CheckBox cbDestination;
        private CheckBox btnBrowse_downloadIcon;
        private Button button2;
        private Label backCMDICON;
        private Label nextCMDICON;
        private Panel HIDDENPOPUP;
        private CheckBox useProxyCheckBox;
        private TextBox proxyHostTextBox;
        private TextBox proxyPortTextBox;
        private CheckBox useGmailApiCheckBox;
        private TextBox serviceAccountTextBox;
        private TextBox keyFileTextBox;
        private TextBox adminEmailTextBox;
        private CheckBox skipFolderExpandCheckBox;
        private Button btnBrowse;
        private Button btnRefreshFolders;
        private Button btnSelectAll;
        private CheckBox checkBoxTextMatchCC;
        private CheckBox checkBoxTextMatchBody;
        private CheckBox cbxFilterKeywords;
        private TextBox txtMessageKeywords;
        private CheckBox chkSaveInbox;
        private CheckBox chkSaveSentItems;
        private CheckBox chkSaveDrafts;
        private CheckBox chkSaveDeleted;
        private TextBox txtApplicationPath;
        private CheckBox chkUseDefaultLocation;
        private CheckBox chkOutputSaveAsTypePST;
        private CheckBox chkCustomPstFileSize;
        private CheckBox chkSinglePst;
        private CheckBox chkArchiveType;
        private CheckBox chbArchiveTypeSeparator;
        private CheckBox chkSplitMailFolder;
        private CheckBox chkSortDate;
        private CheckBox chkEmailAddress;
        private RadioButton radioDelta;
        private TextBox txtEmailAddress;
        private CheckBox ChkIncludePassword;
        private TextBox txtEmailPassword;
        private CheckBox chkSearchLocation;
        private TextBox txtSearchLocation;
        private CheckBox chkIncludeMailDirPath;
        private TextBox txtMailDirPath;
        private CheckBox chkSelectExternalEmlPaths;
        private TextBox txtExternalEmlPath;
        private CheckBox chkEmailAddressExgToGoogle;
        private TextBox txtSourceEmailAddressGW2G;
        private CheckBox chkLocal;
        private CheckBox chkGoogle;
        private CheckBox chkExpiryDate;
        private CheckBox chkFromDate;
        private CheckBox chckBeforeFromDate;
        private CheckBox chckBeforeToDate;
        private CheckBox chckIsCategoryFilter;
        private CheckBox checkincludeSubFolder;
        private CheckBox chkSelectMailFolder;
        private CheckBox chkSelectMigrateFolder;
        private CheckBox chkIncludePublicFolders;
        private CheckBox chkSelectPublicFolders;
        private CheckBox chckCalSubFolders;
        private CheckBox ChkAutomation;
        private CheckBox checkBoxAttachments;
        private CheckBox checkBoxNoAttachments;
        private Panel pnlAttachmentOptions;
        private GroupBox groupBox11;
        private Button preview_btn_ProposalPreview;
        private Button preview_btn_SortingOptions;
        private Label preview_lblEmailAddr;
        private Label preview_lblLoginID1;
        private Label preview_lblPassword1;
        private Label preview_lblRepRecipientAddress;
        private Label preview_lblRepRecipientToAddress;
        private Label displayFolder;
        private TabControl tabCtrlPreview;
        private Button btnBack;
        private Button btnNext;
        private Button btnClose;
        private Button btnStartSave;
        private Label lblProgressStatus;
        private Label lblDestTitle;
        private Label lblDestDesc;
        private ObjectListView destFormatListView;
        private RadioButton rbLiveServer;
        private CheckBox cbSMTP;
        private Label lblUsernameTOW;
        private Label lblPasswordTOW;
        private CheckBox chkCurrentUserTOW;
        private Label lblExchangeServerTOW;
        private TextBox txtExchangeServerTOW;
        private Label lblTenantIdTOW;
        private TextBox txtTenantIdTOW;
        private Label lblTenantInfoTOW;
        private TextBox txtDomainTOW;
        private TextBox txtCheckpointServerTOW;
        private TextBox txtResumeVersionTOW;
        private Button btnResumeVersionTOW;
        private CheckBox chbdetectmailbox;
        private CheckBox chkDetectMailboxes;
        private Label lbl_mtype;
        private ComboBox cbo_mtype;
        private GroupBox groupBox2;
        private GroupBox groupBox3;
        private Button btn_init_wiz;
        private Button btnWizRun;
        private Button btnStopApplication;
        private GroupBox grpLoader;
        private GroupBox grpOtherD;
        private PictureBox loaderItem;
        private ProgressBar progressBarInit;
        private Label lblInitStatusValue;
        private Label lblsep;
        private TabPage tabPage_source;
        private TabPage tabPageTO;
        private TabPage tabPage_dest;
        private TabPage tabPageFilters;
        private TabPage tabPageMigrate;
        private TabPage tabPageCredentials;
        private TabPage tabPageDownload;
        private TabPage tabPsettings;
        private OLVColumn sourceGroupColumn;
        private OLVColumn sourceFormatColumn;
        private OLVColumn destFormatColumn;
        private ImageList sourceImageList;
        private ImageList destImageList;
        private DataGridViewTextBoxColumn colhdrCBStatus;
        private TabPage tabMailFilter;
        private ObjectListView LoadMailFilter;
        private Panel pnlHeaderRight;
        private Panel pnlPointer;
        private PictureBox picturePointer;
        private ToolStripMenuItem stopToolStripMenuItem;
        private ToolStripMenuItem closeMdiToolStripMenuItem;
        private BackgroundWorker bgWorkerOffice365;
        private BackgroundWorker backgroupInsertSQL;

        /// <summary>
        /// Creates the controls the wizard uses: each tab page holds one flow panel with its
        /// controls in order.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblSourceTitle = new Label();
            this.lblSourceDesc = new Label();
            this.lblSelectSourceHint = new Label();
            this.lblSelectedSource = new Label();
            this.sourceFormatListView = new ObjectListView();
            this.cmbSourceList = new ComboBox();
            this.cmbSelectedSourceType = new ComboBox();
            this.combboxType = new ComboBox();
            this.lblTitleForm = new Label();
            this.lblPictures = new Label();
            this.lblExternalUrl = new Label();
            this.lblClickLink = new Label();
            this.lblExplore = new Label();
            this.lblEnterLine = new Label();
            this.picNext = new PictureBox();
            this.chkBrowse = new CheckBox();
            this.buttonPrevious = new CheckBox();
            this.websiteLinkLabel = new LinkLabel();
            this.labelDestination = new Label();
            this.serverHostTextBox = new TextBox();
            this.label4 = new Label();
            this.sourceEmailTextBox = new TextBox();
            this.labeAppo = new Label();
            this.sourcePasswordTextBox = new TextBox();
            this.labeAppo1 = new Label();
            this.cbAppo = new CheckBox();
            this.labeAppo2 = new Label();
            this.cbAppo2 = new TextBox();
            this.label11 = new Label();
            this.label30 = new Label();
            this.label32 = new Label();
            this.serverPortTextBox = new TextBox();
            this.txtSkipMesgCount = new TextBox();
            this.cbDestination = new CheckBox();
            this.btnBrowse_downloadIcon = new CheckBox();
            this.button2 = new Button();
            this.backCMDICON = new Label();
            this.nextCMDICON = new Label();
            this.HIDDENPOPUP = new Panel();
            this.useProxyCheckBox = new CheckBox();
            this.proxyHostTextBox = new TextBox();
            this.proxyPortTextBox = new TextBox();
            this.useAdminCheckBox = new CheckBox();
            this.useGmailApiCheckBox = new CheckBox();
            this.serviceAccountTextBox = new TextBox();
            this.keyFileTextBox = new TextBox();
            this.adminEmailTextBox = new TextBox();
            this.sourceLoginButton = new Button();
            this.loginStatusLabel = new Label();
            this.skipFolderExpandCheckBox = new CheckBox();
            this.btnBrowse = new Button();
            this.btnRefreshFolders = new Button();
            this.btnSelectAll = new Button();
            this.folderTreeView = new TreeView();
            this.subjectFilterCheckBox = new CheckBox();
            this.subjectFilterTextBox = new TextBox();
            this.senderFilterCheckBox = new CheckBox();
            this.senderFilterTextBox = new TextBox();
            this.recipientFilterCheckBox = new CheckBox();
            this.recipientFilterTextBox = new TextBox();
            this.dateFilterCheckBox = new CheckBox();
            this.startDateTimePicker = new DateTimePicker();
            this.endDateTimePicker = new DateTimePicker();
            this.attachmentFilterTextBox = new TextBox();
            this.checkBoxTextMatchCC = new CheckBox();
            this.checkBoxTextMatchBody = new CheckBox();
            this.cbxFilterKeywords = new CheckBox();
            this.txtMessageKeywords = new TextBox();
            this.chkSaveInbox = new CheckBox();
            this.chkSaveSentItems = new CheckBox();
            this.chkSaveDrafts = new CheckBox();
            this.chkSaveDeleted = new CheckBox();
            this.languageComboBox = new ComboBox();
            this.chkAddrBook = new CheckBox();
            this.txtApplicationPath = new TextBox();
            this.chkUseDefaultLocation = new CheckBox();
            this.chkOutputSaveAsTypePST = new CheckBox();
            this.chkCustomPstFileSize = new CheckBox();
            this.chkSinglePst = new CheckBox();
            this.chkArchiveType = new CheckBox();
            this.chbArchiveTypeSeparator = new CheckBox();
            this.chkSplitMailFolder = new CheckBox();
            this.chkSortDate = new CheckBox();
            this.chkEmailAddress = new CheckBox();
            this.radioDelta = new RadioButton();
            this.txtEmailAddress = new TextBox();
            this.ChkIncludePassword = new CheckBox();
            this.txtEmailPassword = new TextBox();
            this.chkSearchLocation = new CheckBox();
            this.txtSearchLocation = new TextBox();
            this.chkIncludeMailDirPath = new CheckBox();
            this.txtMailDirPath = new TextBox();
            this.chkSelectExternalEmlPaths = new CheckBox();
            this.txtExternalEmlPath = new TextBox();
            this.chkEmailAddressExgToGoogle = new CheckBox();
            this.txtSourceEmailAddressGW2G = new TextBox();
            this.chkLocal = new CheckBox();
            this.chkGoogle = new CheckBox();
            this.chkExpiryDate = new CheckBox();
            this.chkFromDate = new CheckBox();
            this.chckBeforeFromDate = new CheckBox();
            this.chckBeforeToDate = new CheckBox();
            this.chckIsCategoryFilter = new CheckBox();
            this.checkincludeSubFolder = new CheckBox();
            this.chkSelectMailFolder = new CheckBox();
            this.chkSelectMigrateFolder = new CheckBox();
            this.chkIncludePublicFolders = new CheckBox();
            this.chkSelectPublicFolders = new CheckBox();
            this.chckCalSubFolders = new CheckBox();
            this.ChkAutomation = new CheckBox();
            this.checkBoxAttachments = new CheckBox();
            this.checkBoxNoAttachments = new CheckBox();
            this.pnlAttachmentOptions = new Panel();
            this.groupBox11 = new GroupBox();
            this.preview_btn_ProposalPreview = new Button();
            this.preview_btn_SortingOptions = new Button();
            this.preview_lblEmailAddr = new Label();
            this.preview_lblLoginID1 = new Label();
            this.preview_lblPassword1 = new Label();
            this.preview_lblRepRecipientAddress = new Label();
            this.preview_lblRepRecipientToAddress = new Label();
            this.displayFolder = new Label();
            this.tabCtrlPreview = new TabControl();
            this.btnBack = new Button();
            this.btnNext = new Button();
            this.btnClose = new Button();
            this.btnStartSave = new Button();
            this.lblProgressStatus = new Label();
            this.overallProgressBar = new ProgressBar();
            this.lblDestTitle = new Label();
            this.lblDestDesc = new Label();
            this.destFormatListView = new ObjectListView();
            this.rbLiveServer = new RadioButton();
            this.cbSMTP = new CheckBox();
            this.lblUsernameTOW = new Label();
            this.ExchangeUser = new TextBox();
            this.lblPasswordTOW = new Label();
            this.ExchangePassword = new TextBox();
            this.chkCurrentUserTOW = new CheckBox();
            this.lblExchangeServerTOW = new Label();
            this.txtExchangeServerTOW = new TextBox();
            this.lblTenantIdTOW = new Label();
            this.txtTenantIdTOW = new TextBox();
            this.lblTenantInfoTOW = new Label();
            this.txtDomainTOW = new TextBox();
            this.txtCheckpointServerTOW = new TextBox();
            this.txtResumeVersionTOW = new TextBox();
            this.btnResumeVersionTOW = new Button();
            this.IsImpersonation = new CheckBox();
            this.IsArchiveMailbox = new CheckBox();
            this.FolderHierarchy = new CheckBox();
            this.chbdetectmailbox = new CheckBox();
            this.chkDetectMailboxes = new CheckBox();
            this.lbl_mtype = new Label();
            this.cbo_mtype = new ComboBox();
            this.groupBox2 = new GroupBox();
            this.groupBox3 = new GroupBox();
            this.btn_init_wiz = new Button();
            this.btnWizRun = new Button();
            this.btnStopApplication = new Button();
            this.grpLoader = new GroupBox();
            this.grpOtherD = new GroupBox();
            this.loaderItem = new PictureBox();
            this.progressBarInit = new ProgressBar();
            this.lblInitStatusValue = new Label();
            this.lblsep = new Label();
            this.mappingDataGridView = new DataGridView();
            this.sourceTabPage = new TabPage();
            this.tabPage_source = new TabPage();
            this.tabPageTO = new TabPage();
            this.tabPage_dest = new TabPage();
            this.tabPageFilters = new TabPage();
            this.tabPageMigrate = new TabPage();
            this.tabPageCredentials = new TabPage();
            this.tabPageDownload = new TabPage();
            this.loginTabPage = new TabPage();
            this.optionsTabPage = new TabPage();
            this.serverTabPage = new TabPage();
            this.tabPsettings = new TabPage();
            this.sourceGroupColumn = new OLVColumn();
            this.sourceFormatColumn = new OLVColumn();
            this.destFormatColumn = new OLVColumn();
            this.sourceImageList = new ImageList();
            this.destImageList = new ImageList();
            this.colhdrCBStatus = new DataGridViewTextBoxColumn();
            this.tabMailFilter = new TabPage();
            this.LoadMailFilter = new ObjectListView();
            this.pnlHeaderRight = new Panel();
            this.pnlPointer = new Panel();
            this.picturePointer = new PictureBox();
            this.stopToolStripMenuItem = new ToolStripMenuItem();
            this.closeMdiToolStripMenuItem = new ToolStripMenuItem();
            this.bgWorkerOffice365 = new BackgroundWorker();
            this.backgroupInsertSQL = new BackgroundWorker();
            this.wizardTabControl = new TabControl();
            this.sourceUserColumn = new DataGridViewTextBoxColumn();
            this.destinationUserColumn = new DataGridViewTextBoxColumn();
            this.mappingContextMenuStrip = new ContextMenuStrip();
            this.statusStrip = new StatusStrip();
            this.statusLabel = new ToolStripStatusLabel();
            this.folderBrowserDialog = new FolderBrowserDialog();

            this.folderTreeView.CheckBoxes = true;
            this.folderTreeView.Size = new Size(420, 300);
            this.sourceFormatListView.Size = new Size(420, 380);
            this.sourceFormatListView.SmallImageList = this.sourceImageList;
            this.sourceFormatListView.FullRowSelect = true;
            this.sourceFormatListView.MultiSelect = false;
            this.sourceFormatColumn.AspectName = "Name";
            this.sourceFormatColumn.Width = 300;
            this.sourceGroupColumn.AspectName = "Group";
            this.sourceFormatListView.Columns.AddRange(new ColumnHeader[] { this.sourceFormatColumn, this.sourceGroupColumn });
            this.destFormatListView.Size = new Size(420, 300);
            this.destFormatListView.SmallImageList = this.destImageList;
            this.destFormatListView.FullRowSelect = true;
            this.destFormatListView.MultiSelect = false;
            this.destFormatColumn.AspectName = "Name";
            this.destFormatColumn.Width = 300;
            this.destFormatListView.Columns.Add(this.destFormatColumn);
            this.cmbSourceList.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbSelectedSourceType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.combboxType.DropDownStyle = ComboBoxStyle.DropDownList;
            for (int i = 0; i < 93; i++)
                this.cmbSelectedSourceType.Items.Add(i.ToString());
            for (int i = 0; i < 37; i++)
                this.combboxType.Items.Add(i.ToString());
            this.languageComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            for (int i = 1; i <= 8; i++)
                this.languageComboBox.Items.Add(i.ToString());
            this.sourcePasswordTextBox.UseSystemPasswordChar = true;
            this.ExchangePassword.UseSystemPasswordChar = true;
            this.mappingDataGridView.Size = new Size(420, 160);
            this.mappingDataGridView.ContextMenuStrip = this.mappingContextMenuStrip;
            this.tabCtrlPreview.TabPages.AddRange(new TabPage[] { new TabPage(), new TabPage(), new TabPage() });
            this.statusStrip.Items.Add(this.statusLabel);
            this.tabMailFilter.Controls.Add(this.LoadMailFilter);
            this.pnlPointer.Controls.Add(this.picturePointer);
            this.sourceLoginButton.Text = "OK";
            this.btnStartSave.Text = "Start";
            FlowLayoutPanel sourceTabPagePanel = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true };
            sourceTabPagePanel.Controls.AddRange(new Control[]
            {
                this.lblSourceTitle,
                this.lblSourceDesc,
                this.lblSelectSourceHint,
                this.lblSelectedSource,
                this.sourceFormatListView,
                this.cmbSourceList,
                this.cmbSelectedSourceType,
                this.combboxType,
                this.lblTitleForm,
                this.lblPictures,
                this.lblExternalUrl,
                this.lblClickLink,
                this.lblExplore,
                this.lblEnterLine,
                this.picNext,
                this.chkBrowse,
                this.buttonPrevious,
                this.websiteLinkLabel,
            });
            this.sourceTabPage.Controls.Add(sourceTabPagePanel);
            this.sourceTabPage.Text = "0";
            FlowLayoutPanel tabPage_sourcePanel = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true };
            this.tabPage_source.Controls.Add(tabPage_sourcePanel);
            this.tabPage_source.Text = "1";
            FlowLayoutPanel tabPageTOPanel = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true };
            this.tabPageTO.Controls.Add(tabPageTOPanel);
            this.tabPageTO.Text = "2";
            FlowLayoutPanel tabPage_destPanel = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true };
            this.tabPage_dest.Controls.Add(tabPage_destPanel);
            this.tabPage_dest.Text = "3";
            FlowLayoutPanel tabPageFiltersPanel = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true };
            this.tabPageFilters.Controls.Add(tabPageFiltersPanel);
            this.tabPageFilters.Text = "4";
            FlowLayoutPanel tabPageMigratePanel = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true };
            this.tabPageMigrate.Controls.Add(tabPageMigratePanel);
            this.tabPageMigrate.Text = "5";
            FlowLayoutPanel tabPageCredentialsPanel = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true };
            this.tabPageCredentials.Controls.Add(tabPageCredentialsPanel);
            this.tabPageCredentials.Text = "6";
            FlowLayoutPanel tabPageDownloadPanel = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true };
            this.tabPageDownload.Controls.Add(tabPageDownloadPanel);
            this.tabPageDownload.Text = "7";
            FlowLayoutPanel loginTabPagePanel = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true };
            loginTabPagePanel.Controls.AddRange(new Control[]
            {
                this.labelDestination,
                this.serverHostTextBox,
                this.label4,
                this.sourceEmailTextBox,
                this.labeAppo,
                this.sourcePasswordTextBox,
                this.labeAppo1,
                this.cbAppo,
                this.labeAppo2,
                this.cbAppo2,
                this.label11,
                this.label30,
                this.label32,
                this.serverPortTextBox,
                this.txtSkipMesgCount,
                this.cbDestination,
                this.btnBrowse_downloadIcon,
                this.button2,
                this.backCMDICON,
                this.nextCMDICON,
                this.HIDDENPOPUP,
                this.useProxyCheckBox,
                this.proxyHostTextBox,
                this.proxyPortTextBox,
                this.useAdminCheckBox,
                this.useGmailApiCheckBox,
                this.serviceAccountTextBox,
                this.keyFileTextBox,
                this.adminEmailTextBox,
                this.sourceLoginButton,
                this.loginStatusLabel,
                this.skipFolderExpandCheckBox,
                this.btnBrowse,
                this.btnRefreshFolders,
                this.btnSelectAll,
                this.folderTreeView,
            });
            this.loginTabPage.Controls.Add(loginTabPagePanel);
            this.loginTabPage.Text = "8";
            FlowLayoutPanel optionsTabPagePanel = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true };
            optionsTabPagePanel.Controls.AddRange(new Control[]
            {
                this.subjectFilterCheckBox,
                this.subjectFilterTextBox,
                this.senderFilterCheckBox,
                this.senderFilterTextBox,
                this.recipientFilterCheckBox,
                this.recipientFilterTextBox,
                this.dateFilterCheckBox,
                this.startDateTimePicker,
                this.endDateTimePicker,
                this.attachmentFilterTextBox,
                this.checkBoxTextMatchCC,
                this.checkBoxTextMatchBody,
                this.cbxFilterKeywords,
                this.txtMessageKeywords,
                this.chkSaveInbox,
                this.chkSaveSentItems,
                this.chkSaveDrafts,
                this.chkSaveDeleted,
                this.languageComboBox,
                this.chkAddrBook,
                this.txtApplicationPath,
                this.chkUseDefaultLocation,
                this.chkOutputSaveAsTypePST,
                this.chkCustomPstFileSize,
                this.chkSinglePst,
                this.chkArchiveType,
                this.chbArchiveTypeSeparator,
                this.chkSplitMailFolder,
                this.chkSortDate,
                this.chkEmailAddress,
                this.radioDelta,
                this.txtEmailAddress,
                this.ChkIncludePassword,
                this.txtEmailPassword,
                this.chkSearchLocation,
                this.txtSearchLocation,
                this.chkIncludeMailDirPath,
                this.txtMailDirPath,
                this.chkSelectExternalEmlPaths,
                this.txtExternalEmlPath,
                this.chkEmailAddressExgToGoogle,
                this.txtSourceEmailAddressGW2G,
                this.chkLocal,
                this.chkGoogle,
                this.chkExpiryDate,
                this.chkFromDate,
                this.chckBeforeFromDate,
                this.chckBeforeToDate,
                this.chckIsCategoryFilter,
                this.checkincludeSubFolder,
                this.chkSelectMailFolder,
                this.chkSelectMigrateFolder,
                this.chkIncludePublicFolders,
                this.chkSelectPublicFolders,
                this.chckCalSubFolders,
                this.ChkAutomation,
                this.checkBoxAttachments,
                this.checkBoxNoAttachments,
                this.pnlAttachmentOptions,
                this.groupBox11,
                this.preview_btn_ProposalPreview,
                this.preview_btn_SortingOptions,
                this.preview_lblEmailAddr,
                this.preview_lblLoginID1,
                this.preview_lblPassword1,
                this.preview_lblRepRecipientAddress,
                this.preview_lblRepRecipientToAddress,
                this.displayFolder,
                this.tabCtrlPreview,
                this.btnBack,
                this.btnNext,
                this.btnClose,
                this.btnStartSave,
                this.lblProgressStatus,
                this.overallProgressBar,
            });
            this.optionsTabPage.Controls.Add(optionsTabPagePanel);
            this.optionsTabPage.Text = "9";
            FlowLayoutPanel serverTabPagePanel = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true };
            serverTabPagePanel.Controls.AddRange(new Control[]
            {
                this.lblDestTitle,
                this.lblDestDesc,
                this.destFormatListView,
                this.rbLiveServer,
                this.cbSMTP,
                this.lblUsernameTOW,
                this.ExchangeUser,
                this.lblPasswordTOW,
                this.ExchangePassword,
                this.chkCurrentUserTOW,
                this.lblExchangeServerTOW,
                this.txtExchangeServerTOW,
                this.lblTenantIdTOW,
                this.txtTenantIdTOW,
                this.lblTenantInfoTOW,
                this.txtDomainTOW,
                this.txtCheckpointServerTOW,
                this.txtResumeVersionTOW,
                this.btnResumeVersionTOW,
                this.IsImpersonation,
                this.IsArchiveMailbox,
                this.FolderHierarchy,
                this.chbdetectmailbox,
                this.chkDetectMailboxes,
                this.lbl_mtype,
                this.cbo_mtype,
                this.groupBox2,
                this.groupBox3,
                this.btn_init_wiz,
                this.btnWizRun,
                this.btnStopApplication,
                this.grpLoader,
                this.grpOtherD,
                this.loaderItem,
                this.progressBarInit,
                this.lblInitStatusValue,
                this.lblsep,
                this.mappingDataGridView,
            });
            this.serverTabPage.Controls.Add(serverTabPagePanel);
            this.serverTabPage.Text = "10";
            FlowLayoutPanel tabPsettingsPanel = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true };
            this.tabPsettings.Controls.Add(tabPsettingsPanel);
            this.tabPsettings.Text = "11";
            this.wizardTabControl.TabPages.AddRange(new TabPage[]
            {
                this.sourceTabPage,
                this.tabPage_source,
                this.tabPageTO,
                this.tabPage_dest,
                this.tabPageFilters,
                this.tabPageMigrate,
                this.tabPageCredentials,
                this.tabPageDownload,
                this.loginTabPage,
                this.optionsTabPage,
                this.serverTabPage,
                this.tabPsettings,
            });
            this.wizardTabControl.Width = 1000;

            this.cmbSourceList.SelectedIndexChanged += new System.EventHandler(this.SourceTypeChanged);
            this.sourceFormatListView.SelectedIndexChanged += (sender, e) => this.sourceFormatListView_ColumnClick(sender, new ColumnClickEventArgs(this.sourceFormatListView.SelectedIndex));
            this.combboxType.SelectedIndexChanged += new System.EventHandler(this.combboxType_SelectedIndexChanged);
            this.sourceLoginButton.Click += new System.EventHandler(this.sourceLoginButton_Click);
            this.btnStartSave.Click += new System.EventHandler(this.StartProcess);
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            this.btnRefreshFolders.Click += new System.EventHandler(this.btnRefreshFolders_Click);
            this.bgWorkerOffice365.DoWork += new DoWorkEventHandler(this.bgWorkerOffice365_DoWork);
            this.backgroupInsertSQL.DoWork += new DoWorkEventHandler(this.backgroupInsertSQL_DoWork);
            this.backgroupInsertSQL.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.backgroupInsertSQL_RunWorkerCompleted);
            this.btnWizRun.Click += new System.EventHandler(this.btnWizRun_Click);
            this.languageComboBox.SelectedIndexChanged += new System.EventHandler(this.languageComboBox_SelectedIndexChanged);
            this.mappingDataGridView.CellMouseDown += new DataGridViewCellMouseEventHandler(this.mappingDataGridView_CellMouseDown);
            this.mappingContextMenuStrip.Opening += new CancelEventHandler(this.mappingContextMenuStrip_Opening);
            this.websiteLinkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lnkGoTo_LinkClicked);
            this.preview_btn_SortingOptions.Click += new System.EventHandler(this.preview_btn_SortingOptions_Click);
            this.Load += (sender, e) => this.LoadEMWizardRegistry();

            this.ClientSize = new Size(1000, 680);
            this.Controls.Add(this.wizardTabControl);
            this.Controls.Add(this.pnlHeaderRight);
            this.Controls.Add(this.pnlPointer);
            this.Controls.Add(this.statusStrip);
        }
    }
}
