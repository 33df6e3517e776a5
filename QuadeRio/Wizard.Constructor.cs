/*
 * Builds the wizard form's starting state from string-table values, a registry-held base folder
 * and the current build flags. The constructor first derives a registry key name from the product
 * name and reads the install folder from it. It then loads source and destination icons from that
 * folder into two image lists, fills the source and destination format lists and the source combo
 * box, and sets header texts from whichever backup flag is set. Finally it removes four tab pages,
 * places the layout and disables later tabs according to the live-server and SMTP check boxes.
 * Every load step swallows its own errors, so missing files or registry entries leave parts empty
 * instead of stopping the form.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Aspose.Email.Mapi;
using BrightIdeasSoftware;

namespace QuadeRio
{
    public partial class Wizard : System.Windows.Forms.Form
    {
        private bool isFirstTime = true;
        private string gLVersion = string.Empty;
        /// <summary>
        /// These lookups run as field initializers, before the constructor body, so gAppExe and
        /// gBuildType already hold their string-table values when the constructor branches on them.
        /// </summary>
        private string gDVersion = StringTable.Get(82983);
        private string gAppExe = StringTable.Get(82990);
        private string gBuildType = StringTable.Get(4512);
        private string gBuiltOnDate = StringTable.Get(83019);
        private string gBackupSignature = StringTable.Get(83054);
        private string gEditionTag = StringTable.Get(5975);
        private int gUploadDeselectedFolder = 1;
        private string browserPath = string.Empty;
        private string webdriverVer = string.Empty;
        private string driverType = string.Empty;
        private string driverFolder = string.Empty;
        private string browserProfile = string.Empty;
        private string browserVersion = string.Empty;
        private int algorithm = 3;
        private string srcFolderTempPath = string.Empty;
        private string dstFolderTempPath = string.Empty;
        private List<string> subFolderList = new List<string>();
        private List<string> newSubFolderList = new List<string>();
        private string parentFolderName = string.Empty;
        private string parentFolderPath = string.Empty;
        private List<string> parentSubFolderList = new List<string>();
        private List<string> newSubFolderListONED = new List<string>();
        private string parentFolderNameONED = string.Empty;
        private List<string> parentSubFolderListONED = new List<string>();
        private List<string> subFolderListGmail = new List<string>();
        private List<string> contactIdentifiers = new List<string>();
        private List<string> calendarIdentifiers = new List<string>();
        private List<string> contactPairs = new List<string>();
        private List<string> calendarPairs = new List<string>();
        private List<string> contactPairsONED = new List<string>();
        private string parentFolderNameExch = string.Empty;
        private string parentFolderPathExch = string.Empty;
        /// <summary>
        /// Starts at -1, which is outside any valid list index.
        /// </summary>
        private int selectedFolderIndex = -1;
        private List<string> selectedMailFolders = new List<string>();
        private string convertParam = string.Empty;
        private string convertDestPath = string.Empty;
        private string imapAuthMethod = string.Empty;
        private string imapHostServer = string.Empty;
        private int imapInSecurePort = 993;
        /// <summary>
        /// Both tokens start out as the same string-table entry 83089.
        /// </summary>
        private string imapAccessToken = StringTable.Get(83089);
        private string imapRefreshToken = StringTable.Get(83089);
        private string minFromdateStr = string.Empty;
        private string imapClientId = string.Empty;
        private string imapClientSec = string.Empty;
        private string imapTenantId = string.Empty;
        private string imapUserEmail = string.Empty;
        private int exportImapPort = 993;
        private string outlookConvertFileType = string.Empty;
        private string outlookDestEmailAddress = string.Empty;
        private string MainBaseDirectory = string.Empty;
        private string outlookHostName = string.Empty;
        private string convertLogFilePath = string.Empty;
        private string exportHostServer = string.Empty;
        private List<FolderInfoClass> folderListInfo = new List<FolderInfoClass>();
        private List<MapiTask> taskCollection = new List<MapiTask>();
        private string mboxFilePath = string.Empty;
        public System.Collections.ArrayList srcMboxFiles = new System.Collections.ArrayList();
        private string zimbraAdminEmail = string.Empty;
        private string zimbraAdminPass = string.Empty;
        private string adminLoginURL = string.Empty;
        private string srcFoldAdimiEmail = string.Empty;
        private string srcFoldAdminPass = string.Empty;
        private string adminAPISer = string.Empty;
        private string cloudDeskFilePath = string.Empty;
        private bool enableParallelThreads = true;
        private bool chkFrmCrashCond = true;
        private string cliArgsCmdsFilePath = string.Empty;
        private string mailBoxFileWrittenSize = string.Empty;
        private string appRegistryKey = string.Empty;
        private string createLogFilePath = string.Empty;
        private int threadCount = 1;
        private string cliArgsScheduleConfig = string.Empty;
        private string selectedExportImportList = string.Empty;
        private List<string> cliExportModesForMbox = new List<string>();
        private int cliArgsActionThread = -1;
        private List<string> selectedUserList = new List<string>();
        private List<int> selectedRowIndexes = new List<int>();
        private List<MapiAttachment> mapiAttachments = new List<MapiAttachment>();
        private List<SourceUser> sourceUsers = new List<SourceUser>();
        /// <summary>
        /// Holds three slots, all null until threads are assigned to them.
        /// </summary>
        private Thread[] workerThreads = new Thread[3];
        private List<int> completedIndexes = new List<int>();
        private List<int> failedIndexes = new List<int>();

        public Wizard()
        {
            // One shared state object backs the image getters of both format columns; its
            // imageIndex is reset to -1 before each list is built.
            ImageGetterState imageState = new ImageGetterState();
            string productName = string.Empty;
            if (isMigrationType)
                productName = this.gAppExe;
            else
                productName = StringTable.Get(29267);
            // The registry key name is computed rather than stored: the product name's UTF-8 bytes
            // are passed with 10 to GetBytes, and the result is decoded back as UTF-8.
            byte[] productNameBytes = Encoding.UTF8.GetBytes(productName);
            byte[] registryKeyBytes = GetBytes(productNameBytes, 10);
            this.appRegistryKey = Encoding.UTF8.GetString(registryKeyBytes);
            try
            {
                // OpenSubKey with one argument opens the key read-only and returns null when it is
                // missing; in that case MainBaseDirectory stays empty.
                RegistryKey registryKey = Registry.ClassesRoot.OpenSubKey(this.appRegistryKey);
                if (registryKey != null)
                {
                    try
                    {
                        // A null or empty value leaves MainBaseDirectory unchanged, so a blank
                        // registry entry cannot wipe out an earlier value.
                        object baseDirectoryValue = registryKey.GetValue(StringTable.Get(29296));
                        if (baseDirectoryValue != null)
                            if (baseDirectoryValue.ToString() != "")
                                this.MainBaseDirectory = baseDirectoryValue.ToString();
                    }
                    catch
                    {
                    }
                    // Sits outside the inner try, so the key is still closed when reading the
                    // value throws.
                    registryKey.Close();
                }
            }
            catch
            {
            }
            if (isMigrationType)
            {
                // This suffix must be added before the image paths below are built, because every
                // icon path starts with MainBaseDirectory.
                if (this.gBuildType == StringTable.Get(29973))
                    this.MainBaseDirectory += StringTable.Get(30234);
            }
            // The image lists, list views, labels and tab pages used below are touched only after
            // this call.
            this.InitializeComponent();

            try
            {
                List<string> sourceImageFiles = new List<string>();
                // These four branches use the same conditions, in the same order, as the source
                // format branches further down, so each icon list matches the format list built
                // for the same gAppExe.
                if (isMigrationType && this.gAppExe == StringTable.Get(10489))
                {
                    sourceImageFiles.Add(StringTable.Get(83184));
                    sourceImageFiles.Add(StringTable.Get(83211));
                    sourceImageFiles.Add(StringTable.Get(83230));
                }
                else if (isMigrationType && (this.gAppExe == StringTable.Get(10330) || this.gAppExe == StringTable.Get(10363)))
                {
                    sourceImageFiles.Add(StringTable.Get(83263));
                    sourceImageFiles.Add(StringTable.Get(83286));
                    sourceImageFiles.Add(StringTable.Get(83315));
                }
                else if ((isMigrationType && this.gAppExe == StringTable.Get(10452)) || this.gAppExe == StringTable.Get(10758))
                {
                    sourceImageFiles.Add(StringTable.Get(83352));
                    sourceImageFiles.Add(StringTable.Get(83286));
                    sourceImageFiles.Add(StringTable.Get(83315));
                }
                else if (isMigrationType && this.gAppExe == StringTable.Get(10727))
                {
                    sourceImageFiles.Add(StringTable.Get(83315));
                    sourceImageFiles.Add(StringTable.Get(83315));
                }
                else
                {
                    // The order of ids sets each icon's position in the image list. A repeated id
                    // loads the same file again and gives it a second index.
                    int[] imageIds =
                    {
                        83379, 83398, 83421, 83450, 83469, 83286, 83494, 83263, 83517, 83352,
                        83542, 83561, 83582, 83603, 83618, 83639, 83662, 83683, 83708, 83731,
                        83752, 83769, 83790, 83805, 83824, 83841, 83870, 83907, 83922, 83937,
                        83954, 83975, 83992, 84013, 84038, 84065, 84092, 84121, 84152, 84169,
                        84186, 83315, 84211, 84211, 84234, 84261, 84278, 84295, 84314, 84329,
                        84360, 84383, 84404, 84433, 84460, 84475, 84498, 84527, 84542, 83582,
                        83582, 84563, 84588, 84613, 84636, 84659, 84680, 84703, 84732, 84732,
                        84763, 84788, 84823, 84844, 83494, 83315, 83184, 83230, 84865, 83211,
                        83662, 83662, 84882, 84897, 84918, 84945, 83561, 83561, 83561, 83561,
                        83561, 83561, 83286
                    };
                    foreach (int imageId in imageIds)
                        sourceImageFiles.Add(StringTable.Get(imageId));
                }
                try
                {
                    this.sourceImageList.TransparentColor = Color.Transparent;
                    int index = 0;
                    // Each file is loaded in its own try, so a missing or unreadable image is
                    // skipped. Nothing is added for that file, and every later image moves down
                    // one index.
                    while (index < sourceImageFiles.Count)
                    {
                        try
                        {
                            // The path is a plain concatenation of base folder, folder string and
                            // file name, so any separators must come from those strings. With an
                            // empty MainBaseDirectory, Image.FromFile resolves the path against
                            // the current working directory.
                            Image image = Image.FromFile(this.MainBaseDirectory + StringTable.Get(84968) + sourceImageFiles[index]);
                            this.sourceImageList.Images.Add(image);
                        }
                        catch
                        {
                        }
                        ++index;
                    }
                }
                catch
                {
                }
            }
            catch
            {
            }

            try
            {
                List<string> destImageFiles = new List<string>();
                // Unlike the source icons, the destination icon list is the same for every build.
                int[] destImageIds =
                {
                    84989, 85004, 85019, 85019, 85034, 85051, 85066, 85083, 85098, 85113,
                    85128, 85143, 85186, 85201, 84844, 85232, 85263, 85278, 83379, 83494,
                    83450, 83421, 85019, 85329, 85329, 85019, 85019, 83286, 83315, 83315,
                    83662, 83398, 84186, 83517, 84788, 85378, 83286
                };
                foreach (int imageId in destImageIds)
                    destImageFiles.Add(StringTable.Get(imageId));
                try
                {
                    this.destImageList.TransparentColor = Color.Transparent;
                    int index = 0;
                    while (index < destImageFiles.Count)
                    {
                        try
                        {
                            Image image = Image.FromFile(this.MainBaseDirectory + StringTable.Get(85401) + destImageFiles[index]);
                            this.destImageList.Images.Add(image);
                        }
                        catch
                        {
                        }
                        ++index;
                    }
                }
                catch
                {
                }
            }
            catch
            {
            }

            // The three columns are added in code, in this order: source user, destination user,
            // then status.
            this.mappingDataGridView.Columns.AddRange(new DataGridViewColumn[]
            {
                this.sourceUserColumn,
                this.destinationUserColumn,
                this.colhdrCBStatus
            });
            // After these four removals, the TabPages indexes used at the end of the constructor
            // count only the remaining pages.
            this.wizardTabControl.TabPages.Remove(this.tabPageFilters);
            this.wizardTabControl.TabPages.Remove(this.tabPageMigrate);
            this.wizardTabControl.TabPages.Remove(this.tabPageCredentials);
            this.wizardTabControl.TabPages.Remove(this.tabPageDownload);

            // The first flag that is true picks the text, so if several backup flags were set, the
            // one tested earlier wins.
            if (isContactBackup)
                this.lblSourceTitle.Text = StringTable.Get(6064);
            else if (isCalendarBackup)
                this.lblSourceTitle.Text = StringTable.Get(6139);
            else if (isNotesBackup)
                this.lblSourceTitle.Text = StringTable.Get(4759);
            else if (isTaskBackup)
                this.lblSourceTitle.Text = StringTable.Get(6222);
            else if (isJournalBackup)
                this.lblSourceTitle.Text = StringTable.Get(6315);
            else if (isDriveBackup)
                this.lblSourceTitle.Text = StringTable.Get(6408);
            else
                this.lblSourceTitle.Text = StringTable.Get(6503);

            // For every case the source and destination descriptions below use the same ids, so
            // both labels show the same text.
            if (isContactBackup)
                this.lblSourceDesc.Text = StringTable.Get(6939);
            else if (isCalendarBackup)
                this.lblSourceDesc.Text = StringTable.Get(6990);
            else if (isNotesBackup)
                this.lblSourceDesc.Text = StringTable.Get(7047);
            else if (isTaskBackup)
                this.lblSourceDesc.Text = StringTable.Get(7106);
            else if (isJournalBackup)
                this.lblSourceDesc.Text = StringTable.Get(7165);
            else if (isDriveBackup)
                this.lblSourceDesc.Text = StringTable.Get(7218);
            else
                this.lblSourceDesc.Text = StringTable.Get(5477);

            if (isContactBackup)
                this.lblDestTitle.Text = StringTable.Get(6598);
            else if (isCalendarBackup)
                this.lblDestTitle.Text = StringTable.Get(6641);
            else if (isNotesBackup)
                this.lblDestTitle.Text = StringTable.Get(6690);
            else if (isTaskBackup)
                this.lblDestTitle.Text = StringTable.Get(6741);
            else if (isJournalBackup)
                this.lblDestTitle.Text = StringTable.Get(6792);
            else if (isDriveBackup)
                this.lblDestTitle.Text = StringTable.Get(6835);
            else
                this.lblDestTitle.Text = StringTable.Get(6880);

            if (isContactBackup)
                this.lblDestDesc.Text = StringTable.Get(6939);
            else if (isCalendarBackup)
                this.lblDestDesc.Text = StringTable.Get(6990);
            else if (isNotesBackup)
                this.lblDestDesc.Text = StringTable.Get(7047);
            else if (isTaskBackup)
                this.lblDestDesc.Text = StringTable.Get(7106);
            else if (isJournalBackup)
                this.lblDestDesc.Text = StringTable.Get(7165);
            else if (isDriveBackup)
                this.lblDestDesc.Text = StringTable.Get(7218);
            else
                this.lblDestDesc.Text = StringTable.Get(5477);

            // Reset before the source list is built so that the shared image state starts fresh.
            imageState.imageIndex = -1;
            List<FormatItem> sourceFormats = new List<FormatItem>();
            int[] sourceFormatIds;
            if (isMigrationType && this.gAppExe == StringTable.Get(10489))
            {
                sourceFormatIds = new int[] { 85422, 85486, 85513 };
            }
            else if (isMigrationType && (this.gAppExe == StringTable.Get(10330) || this.gAppExe == StringTable.Get(10363)))
            {
                sourceFormatIds = new int[] { 85554, 85581, 85618 };
            }
            else if ((isMigrationType && this.gAppExe == StringTable.Get(10452)) || this.gAppExe == StringTable.Get(10758))
            {
                sourceFormatIds = new int[] { 85665, 85696, 85737 };
            }
            else if (isMigrationType && this.gAppExe == StringTable.Get(10727))
            {
                sourceFormatIds = new int[] { 85788, 85819 };
            }
            else
            {
                sourceFormatIds = new int[]
                {
                    47528, 85864, 70953, 85897, 85918, 85969, 70214, 70199, 85990, 70484,
                    86021, 86028, 71284, 86047, 71418, 86054, 86081, 71634, 71784, 71849,
                    71910, 71959, 72018, 86104, 72136, 72203, 72280, 72329, 71651, 71666,
                    71683, 71702, 71719, 72353, 72370, 72436, 72455, 72476, 86115, 86132,
                    86151, 85788, 86170, 86219, 72666, 72725, 86272, 86291, 86312, 72936,
                    86329, 73069, 73144, 73231, 86354, 86371, 86396, 86417, 86434, 86457,
                    86474, 86495, 86528, 73991, 74060, 86555, 86582, 86607, 86648, 86671,
                    74508, 86704, 74590, 86731, 66679, 85819, 85422, 85513, 86756, 85486,
                    86781, 86796, 86859, 74789, 74802, 74858, 74935, 74992, 75065, 75084,
                    86896, 75175, 85581
                };
            }
            // Every source format gets the same second argument, string 85457, so all source rows
            // share one value in that field.
            foreach (int formatId in sourceFormatIds)
                sourceFormats.Add(new FormatItem(StringTable.Get(formatId), StringTable.Get(85457)));

            // Icons for the source column are supplied on demand by the shared state object, not
            // stored in the rows.
            this.sourceFormatColumn.ImageGetter = new ImageGetterDelegate(imageState.GetSourceImage);
            List<FormatItem> sourceFormatRows = new List<FormatItem>();
            // The list view and the combo box get new FormatItem objects built from each entry,
            // not the entries in sourceFormats.
            foreach (FormatItem item in sourceFormats)
                sourceFormatRows.Add(new FormatItem(item));
            this.sourceFormatListView.View = System.Windows.Forms.View.Details;
            this.sourceFormatListView.SetObjects(sourceFormatRows);
            // The combo box is filled in the unsorted build order, before the Sort call below, so
            // its order can differ from the sorted list view.
            foreach (FormatItem item in sourceFormatRows)
                this.cmbSourceList.Items.Add(item.Name);
            // Sorting and grouping are skipped for the six gAppExe values that have short, fixed
            // source lists. Every other build, and every build where isMigrationType is false, is
            // sorted and grouped by column 1 in ascending order.
            if (!isMigrationType
                || (this.gAppExe != StringTable.Get(10452)
                    && this.gAppExe != StringTable.Get(10330)
                    && this.gAppExe != StringTable.Get(10363)
                    && this.gAppExe != StringTable.Get(10489)
                    && this.gAppExe != StringTable.Get(10727)
                    && this.gAppExe != StringTable.Get(10758)))
            {
                this.sourceFormatListView.Sort();
                this.sourceFormatListView.BuildGroups(this.sourceFormatListView.GetColumn(1), System.Windows.Forms.SortOrder.Ascending);
            }
            // Runs only when isMigrationType is true and gAppExe matches none of these thirteen
            // entries; the list view is then hidden and a single selected-source label is shown
            // instead.
            if (isMigrationType
                && this.gAppExe != StringTable.Get(10452)
                && this.gAppExe != StringTable.Get(10330)
                && this.gAppExe != StringTable.Get(10363)
                && this.gAppExe != StringTable.Get(10489)
                && this.gAppExe != StringTable.Get(10522)
                && this.gAppExe != StringTable.Get(10547)
                && this.gAppExe != StringTable.Get(10574)
                && this.gAppExe != StringTable.Get(10609)
                && this.gAppExe != StringTable.Get(10648)
                && this.gAppExe != StringTable.Get(10677)
                && this.gAppExe != StringTable.Get(10706)
                && this.gAppExe != StringTable.Get(10727)
                && this.gAppExe != StringTable.Get(10758))
            {
                this.sourceFormatListView.Visible = false;
                this.lblSelectSourceHint.Visible = false;
                this.lblSelectedSource.Visible = true;
                // The list view is given lastSelectedIndex as its selection, and a column click
                // with that same number is raised through the handler, so the page starts as if
                // the user had already chosen.
                this.sourceFormatListView.SelectedIndex = this.lastSelectedIndex;
                ColumnClickEventArgs columnClickArgs = new ColumnClickEventArgs(this.lastSelectedIndex);
                this.sourceFormatListView_ColumnClick(this.sourceFormatListView, columnClickArgs);
            }

            // Reset again so the destination image getter does not start from the state left by
            // the source list.
            imageState.imageIndex = -1;
            List<FormatItem> destFormats = new List<FormatItem>();
            // The destination list is the same for every build; most rows share group string 7273.
            int[] destFormatIds =
            {
                22973, 86933, 86940, 86947, 86956, 86965, 86972, 86981, 86988, 86995,
                87002, 87009, 87044, 87051, 74618, 87074, 87097, 87104, 47528, 70214,
                87111, 70953, 87122, 87165, 87216, 87265, 87308, 85969, 85788, 85819
            };
            foreach (int formatId in destFormatIds)
                destFormats.Add(new FormatItem(StringTable.Get(formatId), StringTable.Get(7273)));
            // This single row gets a different second value, string 51748, and sits between the
            // main list and the tail list.
            destFormats.Add(new FormatItem(StringTable.Get(86081), StringTable.Get(51748)));
            int[] destFormatTailIds = { 85864, 86151, 87353, 74552, 87384, 85581 };
            foreach (int formatId in destFormatTailIds)
                destFormats.Add(new FormatItem(StringTable.Get(formatId), StringTable.Get(7273)));

            // Destination icons come from the same shared state object through its destination
            // getter.
            this.destFormatColumn.ImageGetter = new ImageGetterDelegate(imageState.GetDestImage);
            List<FormatItem> destFormatRows = new List<FormatItem>();
            foreach (FormatItem item in destFormats)
                destFormatRows.Add(new FormatItem(item));
            this.destFormatListView.View = System.Windows.Forms.View.Details;
            // The destination rows are neither sorted nor grouped here, so they show in build
            // order.
            this.destFormatListView.SetObjects(destFormatRows);

            // Fixed layout: the tab control starts 110 pixels down with a height of 535, and the
            // right header panel starts at x 1200.
            this.wizardTabControl.Location = new Point(0, 110);
            this.wizardTabControl.Height = 535;
            this.pnlHeaderRight.Location = new Point(1200, 24);
            // The root tree node is labelled with the local machine name and uses image index 0
            // both unselected and selected.
            this.rootNode = new TreeNode(Environment.MachineName, 0, 0);
            // The indexes refer to pages left after the four removals above. With the live-server
            // option checked, pages 2 and 3 are disabled; otherwise pages 1 and 2.
            if (this.rbLiveServer.Checked)
            {
                this.wizardTabControl.TabPages[2].Enabled = false;
                this.wizardTabControl.TabPages[3].Enabled = false;
            }
            else
            {
                this.wizardTabControl.TabPages[1].Enabled = false;
                this.wizardTabControl.TabPages[2].Enabled = false;
            }
            // The SMTP choice adds to the disabled pages and never re-enables any. For example,
            // with both options checked, pages 2, 3 and 4 end up disabled; with SMTP checked but
            // not live server, pages 1, 2 and 3 are disabled.
            if (this.cbSMTP.Checked)
            {
                if (this.rbLiveServer.Checked)
                {
                    this.wizardTabControl.TabPages[3].Enabled = false;
                    this.wizardTabControl.TabPages[4].Enabled = false;
                }
                else
                {
                    this.wizardTabControl.TabPages[2].Enabled = false;
                    this.wizardTabControl.TabPages[3].Enabled = false;
                }
            }
        }
    }
}
