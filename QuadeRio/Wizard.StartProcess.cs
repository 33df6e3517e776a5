/*
 * Starts or stops a mailbox migration or backup run from the wizard's start button, choosing the
 * mode from the button's caption. In stop mode it pauses the worker thread, asks for confirmation
 * and sets blStopProcess, which the running work is left to act on. In start mode it validates the
 * option checkboxes against their text boxes and collects the checked folder-tree nodes into
 * srcMboxFiles, ListSelectedPath and ListSelectedTags. It then writes a header to the detailed log
 * and hands the run either to the backgroupInsertSQL background worker or to a new
 * conversionThread chosen by migratorType and CheckMigratorType. The caption, conversionThread,
 * blStopProcess and the path fields are shared with the worker methods, so the order of these
 * steps matters.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Data.SQLite;
using MailBee;
using MailBee.Mime;
using System.Security.Cryptography.X509Certificates;
using Google.Apis.Auth.OAuth2;
using Google.Apis.Services;
using Google.Apis.Gmail.v1;
using Google.Apis.Util.Store;
using Google.Apis.Admin.Directory.directory_v1;
using System.Data.OleDb;
using System.Threading;
using System.Diagnostics;

namespace QuadeRio
{
    public partial class Wizard : Form
    {
         /// <summary>
         /// Uses the event-handler signature, and the same button serves for both start and stop.
         /// Any run it launches goes on in the background after the handler returns.
         /// </summary>
         private void StartProcess(object sender, EventArgs e)
        {
            // The outer catch shows ex.ToString() for any failure in validation, directory
            // creation or thread setup, so the handler ends without rethrowing and without undoing
            // controls it has already disabled.
            try
            {
                // The caption is set to exactly "STOP Process" when a run starts, so a second
                // click while work is running lands here. The comparison is ordinal and
                // case-sensitive, so any change to that caption text must be made in every place
                // it is assigned.
                if (btnStartSave.Text == "STOP Process")
                {

                    // Pausing the worker while the modal question is open keeps it from advancing
                    // while the user decides. The null check is needed because the
                    // background-worker path changes the caption without creating a thread here.
                    if (conversionThread != null)
                        conversionThread.Suspend();
                    String message = "Do you want to stop process?";

                    DialogResult result = MessageBox.Show(message, messageBoxTitle, MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question);

                    // Answering No sets the flag back to false, so an earlier Yes that the worker
                    // has not yet acted on is cancelled by a later No.
                    if (result == DialogResult.Yes)
                    {
                        // Only this flag is set; the thread is not aborted here, so stopping
                        // depends entirely on blStopProcess.
                        blStopProcess = true;
                    }
                    else
                        blStopProcess = false;


                    // Resumes under the same null check as the Suspend above, so a paused thread
                    // is always released whatever the answer was.
                    if (conversionThread != null)
                        conversionThread.Resume();
                    // Returning here means a stop click never falls through into validation and
                    // cannot start a second run.
                    return;
                }

                // These checks run only when chkEmailAddress is checked. Each one pairs an option
                // checkbox with its text box and rejects only an empty Text, so a value made only
                // of spaces passes. Every failure shows a warning and returns before any state
                // changes.
                if (chkEmailAddress.Checked)
                {
                    // The address is required only when radioDelta is also selected; with
                    // radioDelta off an empty address is accepted.
                    if (radioDelta.Checked)
                        if (txtEmailAddress.Text.Length == 0)
                        {
                            String message = "Please enter valid email address for action.";

                            MessageBox.Show(message, messageBoxTitle, MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                            return;
                        }
                    // A password is required only when ChkIncludePassword is checked.
                    if (ChkIncludePassword.Checked)
                        if (txtEmailPassword.Text.Length == 0)
                        {
                            String message = "Please enter email account password.";

                            MessageBox.Show(message, messageBoxTitle, MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                            return;
                        }
                    // Requires a search location when chkSearchLocation is checked.
                    if (chkSearchLocation.Checked)
                        if (txtSearchLocation.Text.Length == 0)
                        {
                            String message = "Please Set NSF files for searching location.";

                            MessageBox.Show(message, messageBoxTitle, MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                            return;
                        }
                    // Requires an output path when chkIncludeMailDirPath is checked.
                    if (chkIncludeMailDirPath.Checked)
                        if (txtMailDirPath.Text.Length == 0)
                        {
                            String message = "Please Set EML selected with path to split for output directory.";

                            MessageBox.Show(message, messageBoxTitle, MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                            return;
                        }
                    // Requires an input path when chkSelectExternalEmlPaths is checked.
                    if (chkSelectExternalEmlPaths.Checked)
                        if (txtExternalEmlPath.Text.Length == 0)
                        {
                            String message = "Please Set EML selected with path to import in Live Exchange for Input directory.";

                            MessageBox.Show(message, messageBoxTitle, MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                            return;
                        }
                }
                // This check does not depend on chkEmailAddress and applies whenever
                // chkEmailAddressExgToGoogle is checked.
                if(chkEmailAddressExgToGoogle.Checked)
                    if (txtSourceEmailAddressGW2G.Text.Length == 0)
                    {
                        String message = "Please enter valid source email address for action.";

                        MessageBox.Show(message, messageBoxTitle, MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                        return;
                    }
                // The tag list is passed by ref, so GetSelectedNodes can fill or replace it.
                // Whatever it holds after the call is what ListSelectedTags receives.
                List<string> lstSelectedTags = new List<string>();
                List<string> selectedPaths = GetSelectedNodes(folderTreeView.Nodes, ref lstSelectedTags);
                // With nothing selected the run is refused. For migratorType 24 the wording asks
                // for a mailbox instead of a folder.
                if (selectedPaths.Count == 0)
                {
                    String message = "Please Select at least one Folder.";
                    if (migratorType == 24)
                        message = "Please select at least one mailbox.";

                    MessageBox.Show(message, messageBoxTitle, MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                    return;
                }
                // Clearing first stops paths from an earlier run in the same session from being
                // processed again.
                srcMboxFiles.Clear();
                ListSelectedTags = lstSelectedTags;
                ListSelectedPath = selectedPaths;
                for (int j = 0; j < selectedPaths.Count; j++)
                {
                    srcMboxFiles.Add(selectedPaths[j].ToString());
                }
                // ReloadFolder takes the current strSourceDirectory at start time.
                ReloadFolder = strSourceDirectory;
                // The overall bar counts one step per selected path; for example, three checked
                // folders give a Maximum of 3.
                overallProgressBar.Maximum = srcMboxFiles.Count;


                if (srcMboxFiles.Count == 0)
                {
                    String message = "Please Select at least one Folder.";

                    MessageBox.Show(message, messageBoxTitle, MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                    return;
                }

                // For migratorType 24 the user must answer Yes to the warning. No returns before
                // any file is deleted, any log is written or any worker starts.
                if (migratorType == 24)
                {

                    if (MessageBox.Show("Backup of Groupwise GWS account may not be 100% as Maibox-Size may creater or larger than 4GB. You may face 'Index of out of bound Error'. We recommednd you to use this tool through PRIRINIA VPN, if you are using LIVE Groupwise GWS server. Are you sure to proceed?", messageBoxTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                        return;
                }
                // delete_PST_File(-1) runs before each start for every type except 36.
                if (migratorType != 36)
                    delete_PST_File(-1);

                // The empty catch swallows any failure while writing the log header, so a logging
                // error never stops the run from starting.
                try
                {
                    // When Backuplog.csv already exists in strLogFolderPath, two extra blank
                    // entries go to LoadDetailedLog ahead of the blank line that precedes the
                    // header.
                    if (System.IO.File.Exists(strLogFolderPath + "\\Backuplog.csv"))
                    {
                        LoadDetailedLog("");
                        LoadDetailedLog("");
                    }
                    // The "ddMMyyyy" format gives a two-digit day, a two-digit month and a
                    // four-digit year with no separators. DateTimeString keeps this value, and the
                    // migratorType 15 branch uses it later to name its file and folder.
                    DateTime datetime = DateTime.Now;
                    string runDate = datetime.ToString("ddMMyyyy");

                    DateTimeString = runDate;
                    string startLine = "Start " + runDate;
                    LoadDetailedLog("");
                    LoadDetailedLog(startLine);
                    LoadDetailedLog("");

                    // Writes one "Table:" label for each migratorType from 0 through 36. Any value
                    // outside that range writes no label, and the header is still complete.
                    if (migratorType == 0)
                    {
                        LoadDetailedLog("Table:        msgStore");
                    }
                    else if (migratorType == 1)
                    {
                        LoadDetailedLog("Table:        Zimbra");
                    }
                    else if (migratorType == 2)
                    {
                        LoadDetailedLog("Table:        E-MailBackup");
                    }
                    else if (migratorType == 3)
                    {
                        LoadDetailedLog("Table:        Office365");
                    }
                    else if (migratorType == 4)
                    {
                        LoadDetailedLog("Table:        ICloud");
                    }
                    else if (migratorType == 5)
                    {
                        LoadDetailedLog("Table:        Outlook");
                    }
                    else if (migratorType == 6)
                    {
                        LoadDetailedLog("Table:        ZohoMail");
                    }
                    else if (migratorType == 7)
                    {
                        LoadDetailedLog("Table:        G-Suite");
                    }
                    else if (migratorType == 8)
                    {
                        LoadDetailedLog("Table:        Yahoo Mail");
                    }
                    else if (migratorType == 9)
                    {
                        LoadDetailedLog("Table:        Amazon WorkMail");
                    }
                    else if (migratorType == 10)
                    {
                        LoadDetailedLog("Table:        Rediffmail");
                    }
                    else if (migratorType == 11)
                    {
                        LoadDetailedLog("Table:        EML");
                    }
                    else if (migratorType == 12)
                    {
                        LoadDetailedLog("Table:        Office365 to Office365 Migrator");
                    }
                    else if (migratorType == 13)
                    {
                        LoadDetailedLog("Table:        MSG");
                    }
                    else if (migratorType == 14)
                    {
                        LoadDetailedLog("Table:        Local Export Support");
                    }
                    else if (migratorType == 15)
                    {
                        LoadDetailedLog("Table:        IceWarp");
                    }
                    else if (migratorType == 16)
                    {
                        LoadDetailedLog("Table:        Live Exchange");
                    }
                    else if (migratorType == 17)
                    {
                        LoadDetailedLog("Table:        GoDaddy Shared Hosting");
                    }
                    else if (migratorType == 18)
                    {
                        LoadDetailedLog("Table:        iMAP Transfer");
                    }
                    else if (migratorType == 19)
                    {
                        LoadDetailedLog("Table:        IceWarp to Office365");
                    }
                    else if (migratorType == 20)
                    {
                        LoadDetailedLog("Table:        IceWarp to G-Suite");
                    }
                    else if (migratorType == 21)
                    {
                        LoadDetailedLog("Table:        Hosted Exchange Server");
                    }
                    else if (migratorType == 22)
                    {
                        LoadDetailedLog("Table:        DOMINO (IBM NOTES)");
                    }
                    else if (migratorType == 23)
                    {
                        LoadDetailedLog("Table:        GROUP WISE");

                    }
                    else if (migratorType == 24)
                    {
                        LoadDetailedLog("Table:        Groupwise Server");

                    }
                    else if (migratorType == 25)
                    {
                        LoadDetailedLog("Table:        LOTUS NOTES");

                    }
                    else if (migratorType == 26)
                    {
                        LoadDetailedLog("Table:        GOOGLE VAULT");

                    }
                    else if (migratorType == 27)
                    {
                        LoadDetailedLog("Table:        Lotus Notes EMail Live Mgratr");

                    }
                    else if (migratorType == 28)
                    {
                        LoadDetailedLog("Table:        DOMINO PROFILE");

                    }
                    else if (migratorType == 29)
                    {
                        LoadDetailedLog("Table:        DOMINO CONTACTS");

                    }
                    else if (migratorType == 30)
                    {
                        LoadDetailedLog("Table:        Gmail");

                    }
                    else if (migratorType == 31)
                    {
                        LoadDetailedLog("Table:        Hosted Exchange Support");

                    }
                    else if (migratorType == 32)
                    {
                        LoadDetailedLog("Table:        Groupwise Server EMail Live Mgratr");

                    }
                    else if (migratorType == 33)
                    {
                        LoadDetailedLog("Table:        G-Suite to G-Suite");

                    }
                    else if (migratorType == 34)
                    {
                        LoadDetailedLog("Table:        G-Suite (CalDav Protocol)");

                    }
                    else if (migratorType == 35)
                    {
                        LoadDetailedLog("Table:        Lotus Notes Calendar");
                    }
                    else if (migratorType == 36)
                    {
                        LoadDetailedLog("Table:        Google Workspace");
                    }

                }
                catch
                {

                }
                // Split mode applies only when ListSelectedIMAPMigration is 0 or 1. The same
                // condition decides below whether output and log paths gain their subfolder and
                // time-stamped names.
                if (ListSelectedIMAPMigration == 0 || ListSelectedIMAPMigration == 1)
                {
                    if (chkSplitMailFolder.Checked)
                    {
                        // Removing the tab and then inserting it at index 2 leaves one copy of the
                        // mail-filter tab at a fixed position, whether or not it was already
                        // shown.
                        wizardTabControl.TabPages.Remove(tabMailFilter);
                        wizardTabControl.TabPages.Insert(2, tabMailFilter);
                        // The filter list is emptied and its Objects reset, so filters from a
                        // previous run are not shown again.
                        LoadMailFilter.ClearObjects();
                        LoadMailFilter.Objects = null;
                        // With ChkAutomation checked the filter tab is added but not brought to
                        // the front, so an unattended run does not jump to it.
                        if (!ChkAutomation.Checked)
                            wizardTabControl.SelectedIndex = 2;
                    }
                }


                // These thirteen migratorType values go through the backgroupInsertSQL
                // BackgroundWorker instead of a dedicated thread. They skip the path-existence
                // check and the Local/Cloud split below.
                if (migratorType == 18 || migratorType == 19 || migratorType == 20 || migratorType == 21 || migratorType == 27 || migratorType == 28 || migratorType == 29 || migratorType == 31 || migratorType == 32 || migratorType == 33 || migratorType == 34 || migratorType == 30 || migratorType == 36)
                {


                    string txtDate = string.Empty;
                    // Type 21 uses a dashed day-month-year format and the others use no
                    // separators. For these types txtApplicationPath.Text ends up holding this
                    // date string, not a folder path.
                    if (migratorType == 21)
                    {

                        DateTime mydate = DateTime.Now;
                        txtDate = mydate.ToString("dd-MM-yyyy");
                    }
                    else
                    {
                        DateTime mydate = DateTime.Now;
                        txtDate = mydate.ToString("ddMMyyyy");
                    }
                    txtApplicationPath.Text = txtDate;
                    // Type 36 keeps its caption and both menu items enabled, so for it the button
                    // stays in start mode and a later click is treated as a new start.
                    if (migratorType != 36)
                    {
                        btnStartSave.Text = "STOP Process";
                        stopToolStripMenuItem.Enabled = false;
                        closeMdiToolStripMenuItem.Enabled = false;
                    }
                    // These controls are disabled but are not enabled again here, so turning them
                    // back on is left to the code that ends the run.
                    btnClose.Enabled = false;

                    chkLocal.Enabled = false;
                    chkGoogle.Enabled = false;
                    chkEmailAddress.Enabled = false;
                    chkExpiryDate.Enabled = false;
                    chkFromDate.Enabled = false;
                    chckBeforeFromDate.Enabled = false;
                    chckBeforeToDate.Enabled = false;
                    chckIsCategoryFilter.Enabled = false;
                    checkincludeSubFolder.Enabled = false;
                    chkSelectMailFolder.Enabled = false;
                    chkSelectMigrateFolder.Enabled = false;
                    // Shows the busy status before the worker starts, so the message is visible
                    // while the selected folders are prepared.
                    ShowProgressStatus(true, "Preparing the selected folders, please wait...");
                    // RunWorkerAsync raises InvalidOperationException if the worker is still busy
                    // from an earlier start, and the outer catch then shows it.
                    backgroupInsertSQL.RunWorkerAsync();
                }
                else if (!(txtApplicationPath.Text.Trim() == string.Empty) || ((txtApplicationPath.Text.Trim() == string.Empty) && !chkUseDefaultLocation.Checked && (migratorType == 24)))
                {
                    // This branch runs when the path box is not blank, or when it is blank for
                    // migratorType 24 with chkUseDefaultLocation unchecked. A CheckMigratorType
                    // other than "Local" or "Cloud" starts nothing and shows no message.
                    if (CheckMigratorType == "Local")
                    {
                        // The output folder is created only when it is missing, the type is not
                        // 15, split mode is off and chkSortDate is unchecked. For type 24 it is
                        // created only when the default location is in use; for example, type 24
                        // with a blank path and that box unchecked creates no folder.
                        if (!Directory.Exists(txtApplicationPath.Text) && migratorType != 15)
                            if ((ListSelectedIMAPMigration != 0 && ListSelectedIMAPMigration != 1) || (!chkSplitMailFolder.Checked))
                                if (!chkSortDate.Checked)
                                    if (migratorType == 24)
                                    {
                                        if (chkUseDefaultLocation.Checked)
                                            Directory.CreateDirectory(txtApplicationPath.Text);
                                    }
                                    else
                                        Directory.CreateDirectory(txtApplicationPath.Text);


                        // Picks the worker method from migratorType, and several values share one
                        // method: 2, 3 and 11 share one, and 6 and 7 share another.
                        // conversionThread is a field and is not cleared before this chain runs.
                        if (migratorType == 2 || migratorType == 3)// E-MailBackUp Gmail and Office365
                            conversionThread = new Thread(E_MailBackup_Office365_GmailProcess);
                        else if (migratorType == 1)// Zimbra
                            conversionThread = new Thread(ZimbraProcess);
                        else if (migratorType == 4)// Icloud
                            conversionThread = new Thread(ICloudProcess);
                        else if (migratorType == 5)// Outlook
                            conversionThread = new Thread(OutlookProcess);
                        else if (migratorType == 6 || migratorType == 7)// Zoho Mail, G-Suite
                            conversionThread = new Thread(ZohoMailProcess);
                        else if (migratorType == 8)//  Yahoo Mail
                            conversionThread = new Thread(YahooMailProcess);
                        else if (migratorType == 9)// Amazon WorkMail
                            conversionThread = new Thread(WorkMailProcess);
                        else if (migratorType == 10)// Rediff
                            conversionThread = new Thread(RediffMailProcess);
                        else if (migratorType == 11)
                            conversionThread = new Thread(E_MailBackup_Office365_GmailProcess);
                        else if (migratorType == 12)//Office365 to Office365..
                            conversionThread = new Thread(Office365_To_Office365_Migrator);
                        else if (migratorType == 14)
                        {
                            // Outside split mode the log goes to a time-stamped CSV in the chosen
                            // root and the output moves into an "Import" subfolder. The time
                            // format uses hyphens instead of colons, which keeps it valid in a
                            // file name. strBackupRootPath keeps the unmodified root.
                            DateTime mydate = DateTime.Now;
                            string strTime = mydate.ToString("dd-MM-yyyy HH-mm-ss");
                            strBackupRootPath = txtApplicationPath.Text;
                            strLiveExchangeLogPath = txtApplicationPath.Text;
                            if ((ListSelectedIMAPMigration != 0 && ListSelectedIMAPMigration != 1) || (!chkSplitMailFolder.Checked))
                            {
                                strLiveExchangeLogPath = strLiveExchangeLogPath + "\\" + strTime + "_ImportLog.csv";
                                txtApplicationPath.Text = txtApplicationPath.Text + "\\Import";
                            }
                            // CreateDirectory builds every missing level of the path and does
                            // nothing if the folder already exists.
                            Directory.CreateDirectory(txtApplicationPath.Text);
                            conversionThread = new Thread(Import_LiveExchange_Process);
                        }
                        else if (migratorType == 15)
                        {
                            // Type 15 locks the browse and refresh buttons. Under appDataPath it
                            // creates an empty file named from DateTimeString and then a sibling
                            // directory with a "_Folder" suffix. Dispose closes the new file's
                            // handle right away. The directory replaces the user's path in
                            // txtApplicationPath.
                            btnBrowse.Enabled = false;
                            btnRefreshFolders.Enabled = false;
                            string strDate = DateTimeString;
                            strIceWarpPath = appDataPath + "\\" + "IceWarp_" + strDate;
                            System.IO.File.Create(strIceWarpPath).Dispose();
                            strIceWarpPath = appDataPath + "\\" + "IceWarp_" + strDate + "_Folder";
                            Directory.CreateDirectory(strIceWarpPath);
                            txtApplicationPath.Text = strIceWarpPath;
                            conversionThread = new Thread(IceWarpProcess);
                        }
                        else if (migratorType == 16)
                        {
                            // Type 16 repeats the type 14 layout, with a time-stamped log named
                            // for the exchange run kept in strExchangeLogPath and an "Exchange"
                            // output subfolder.
                            DateTime mydate = DateTime.Now;
                            string strTime = mydate.ToString("dd-MM-yyyy HH-mm-ss");
                            strBackupRootPath = txtApplicationPath.Text;
                            strExchangeLogPath = txtApplicationPath.Text;
                            if ((ListSelectedIMAPMigration != 0 && ListSelectedIMAPMigration != 1) || (!chkSplitMailFolder.Checked))
                            {
                                strExchangeLogPath = strExchangeLogPath + "\\" + strTime + "_ExchangeLog.csv";
                                txtApplicationPath.Text = txtApplicationPath.Text + "\\Exchange";
                            }
                            Directory.CreateDirectory(txtApplicationPath.Text);
                            conversionThread = new Thread(ExchangeProcess);
                        }
                        else if (migratorType == 17)
                            conversionThread = new Thread(Godaddy_E_MailBackup_Office365_GmailProcess);
                        else if (migratorType == 22)
                            conversionThread = new Thread(DominoProcess);
                        else if (migratorType == 23)
                            conversionThread = new Thread(GroupwiseProcess);
                        else if (migratorType == 24)
                            conversionThread = new Thread(GroupwiseServerProcess);
                        else if (migratorType == 25)
                            conversionThread = new Thread(NotesProcess);
                        else if (migratorType == 26)
                            conversionThread = new Thread(GoogleVaultProcess);
                        else if (migratorType == 35)
                            conversionThread = new Thread(Notes_Calender_ProcessThread);

                        // Locks the inputs the worker reads while it runs. Unlike the Cloud
                        // branch, this branch also disables btnBack.
                        if (conversionThread != null)
                        {
                            btnStartSave.Text = "STOP Process";
                            btnBack.Enabled = false;
                            btnBrowse.Enabled = false;
                            btnRefreshFolders.Enabled = false;
                            chkGoogle.Enabled = false;
                            chkEmailAddress.Enabled = false;
                            chkExpiryDate.Enabled = false;
                            chkFromDate.Enabled = false;
                            chckBeforeFromDate.Enabled = false;
                            chkIncludePublicFolders.Enabled = false;
                            ChkIncludePassword.Enabled = false;
                            radioDelta.Enabled = false;
                            chkSelectExternalEmlPaths.Enabled = false;
                            btnSelectAll.Enabled = false;
                            chkSearchLocation.Enabled = false;
                            chkSelectPublicFolders.Enabled = false;
                            chckCalSubFolders.Enabled = false;
                            txtEmailPassword.Enabled = false;
                            txtEmailAddress.Enabled = false;
                            txtExternalEmlPath.Enabled = false;
                            txtSearchLocation.Enabled = false;
                            chkGoogle.Enabled = false;
                            chckBeforeToDate.Enabled = false;
                            chckIsCategoryFilter.Enabled = false;
                            checkincludeSubFolder.Enabled = false;
                            chkSelectMailFolder.Enabled = false;
                            chkSelectMigrateFolder.Enabled = false;
                        }
                        // Start returns at once, so the handler finishes and the form stays
                        // responsive while the chosen method runs on the new thread.
                        conversionThread.Start();

                    }
                    else if (CheckMigratorType == "Cloud")
                    {
                        // Only migratorType 0 and 13 start a thread on the Cloud branch.
                        if (migratorType == 0)
                            conversionThread = new Thread(MsgStoreProcess);
                        else if (migratorType == 13)//Msg files to any email..
                            conversionThread = new Thread(MSGFilesProxessThread);
                        // Disables the same controls as the Local branch except btnBack, which
                        // stays enabled during a Cloud run.
                        if (conversionThread != null)
                        {
                            btnStartSave.Text = "STOP Process";
                            btnBrowse.Enabled = false;
                            btnRefreshFolders.Enabled = false;
                            chkGoogle.Enabled = false;
                            chkEmailAddress.Enabled = false;
                            chkExpiryDate.Enabled = false;
                            chkFromDate.Enabled = false;
                            chckBeforeFromDate.Enabled = false;
                            chkIncludePublicFolders.Enabled = false;
                            ChkIncludePassword.Enabled = false;
                            radioDelta.Enabled = false;
                            chkSelectExternalEmlPaths.Enabled = false;
                            btnSelectAll.Enabled = false;
                            chkSearchLocation.Enabled = false;
                            chkSelectPublicFolders.Enabled = false;
                            chckCalSubFolders.Enabled = false;
                            txtEmailPassword.Enabled = false;
                            txtEmailAddress.Enabled = false;
                            txtExternalEmlPath.Enabled = false;
                            txtSearchLocation.Enabled = false;
                            chkGoogle.Enabled = false;
                            chckBeforeToDate.Enabled = false;
                            chckIsCategoryFilter.Enabled = false;
                            checkincludeSubFolder.Enabled = false;
                            chkSelectMailFolder.Enabled = false;
                            chkSelectMigrateFolder.Enabled = false;
                        }
                        conversionThread.Start();
                    }
                }
                else
                {
                    // Reached when the path box is blank and the migratorType 24 exception does
                    // not apply. After the warning, toolUpdateStatus is called to refresh the
                    // status display.
                    String message = "Please Set default path for backup.";

                    MessageBox.Show(message, messageBoxTitle, MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                    toolUpdateStatus();
                }
            }
            catch (Exception ex)
            {
                // Shows the full exception text, including the stack trace, to the user.
                MessageBox.Show(ex.ToString());
            }
        }
    }
}
