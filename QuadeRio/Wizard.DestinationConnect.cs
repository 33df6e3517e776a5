using System;
using System.ComponentModel;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using Aspose.Email.Clients.Exchange.WebService;


namespace QuadeRio
{
    public partial class Wizard : System.Windows.Forms.Form
    {

       
    	/// <summary>
    	/// Puts the wizard back into its idle state between runs and shows the fields the selected
    	/// source type needs. It may be called from any thread.
    	/// </summary>
    	private void Init_Threads()
		{
			try
			{
				if(this.progressBarInit.InvokeRequired == false)
				{

					this.pbar_init_threads = 0;
					this.list_threads.Clear();

					this.bgworker_init_threads = false;
					this.btnStopApplication.Visible = false;

					this.worker_running = false;
					this.grpLoader.Visible = false;

                    this.btnWizRun.Text = StringTable.Get(15698);
					this.btn_init_wiz.Enabled = true;

					this.progressBarInit.Visible = false;
                    this.lblInitStatusValue.Visible = false;
                    this.lblsep.Visible = false;
					this.async_error = false;

					this.bgworker_error_count = 0;

					this.bgworker_error = false;

					this.combboxType.Enabled = true;
					this.chkArchiveType.Enabled = true;
					this.chkOutputSaveAsTypePST.Enabled = true;

                    if (this.chbArchiveTypeSeparator.Checked && this.chbArchiveTypeSeparator.Visible) 
                        this.wizardTabControl.TabPages.Remove(this.tabPsettings);

					if(this.migratorType == 4 || 
						this.migratorType == 12 ||
						this.migratorType == 14 ||
						this.migratorType == 16 ||
						this.migratorType == 17 ||
						this.migratorType == 22 ||
						this.migratorType == 23 ||
						this.migratorType == 24 ||
						this.migratorType == 25 ||
						this.migratorType == 26 )
					{
						this.cbo_mtype.Visible = false;
						this.lbl_mtype.Visible = false;
						this.cbo_mtype.Enabled = false;
						this.lbl_mtype.Enabled = false;

						// The detect-mailbox checkbox only appears for types 14 and 16 once a
						// previous connection has set autoDetectExchange.
						if(this.migratorType == 14 ||
							this.migratorType == 16)
						{
							if(this.autoDetectExchange == true)
							{
                                this.chbdetectmailbox.Visible = true;

								if(this.migratorType == 16)
                                    this.chbdetectmailbox.Text = StringTable.Get(69686);
                                else
                                    this.chbdetectmailbox.Text = StringTable.Get(69729);
							}
						}
						else
						{
							if(this.migratorType == 24)
                                this.btnWizRun.Text = StringTable.Get(69772);
						}
					}
					else if(this.migratorType == 0 ||
						this.migratorType == 13)
					{
						this.cbo_mtype.Visible = false;
						this.lbl_mtype.Visible = false;
						this.cbo_mtype.Enabled = false;
						this.lbl_mtype.Enabled = false;
					}
					else 
					{
						this.cbo_mtype.Visible = true;
						this.lbl_mtype.Visible = true;
						this.cbo_mtype.Enabled = true;
						this.lbl_mtype.Enabled = true;
					}

					this.chkDetectMailboxes.Enabled = true;

					if(this.migratorType == 18 ||
						this.migratorType == 19 ||
                        this.migratorType == 20 ||
						this.migratorType == 21 ||
						this.migratorType == 27 ||
						this.migratorType == 28 ||
						this.migratorType == 29 ||
						this.migratorType == 31 ||
						this.migratorType == 32 ||
						this.migratorType == 33 ||
						this.migratorType == 34 ||
						this.migratorType == 30 ||
						this.migratorType == 36)
					{
                        // Drops any earlier EWS connection so the next run connects afresh. Client
                        // is nulled even if Dispose throws.
                        try
                        {
                            if (this.Client != null)
                                this.Client.Dispose();
                        }
						catch 
						{
						}

						this.Client = null;

                        this.homePagesubteeye = StringTable.Get(69785);

                        this.cbo_mtype.Visible = false;
						this.lbl_mtype.Visible = false;
						this.cbo_mtype.Enabled = false;
						this.lbl_mtype.Enabled = false;

						this.txtResumeVersionTOW.Visible = false;
						this.btnResumeVersionTOW.Visible = false;
						this.lblUsernameTOW.Visible = true;
						this.ExchangeUser.Visible = true;

                        // This only shows the password fields; it never hides them. Types 27 and
                        // 36, or the current-user option, leave them as they were.
                        if (this.migratorType != 27 && this.migratorType != 36 && !this.chkCurrentUserTOW.Checked)
						{
							this.lblPasswordTOW.Visible = true;
							this.ExchangePassword.Visible = true;
						}

						this.ExchangeUser.Enabled = true;
						this.ExchangePassword.Enabled = true;
						this.txtExchangeServerTOW.Enabled = true;
						this.txtTenantIdTOW.Enabled = true;
						this.txtDomainTOW.Enabled = true;
						this.txtCheckpointServerTOW.Enabled = true;

						if(this.migratorType == 28 || this.migratorType == 29)
						{
							this.lblExchangeServerTOW.Visible = true;
							this.txtExchangeServerTOW.Visible = true;
							this.lblTenantIdTOW.Visible = false;
							this.txtTenantIdTOW.Visible = false;
						}
						else if(this.migratorType == 30)
						{
							this.lblExchangeServerTOW.Visible = true;
							this.lblTenantIdTOW.Visible = true;
							this.txtExchangeServerTOW.Visible = true;
							this.txtTenantIdTOW.Visible = true;
							this.lblTenantInfoTOW.Visible = true;
						}
						else
						{
							this.lblExchangeServerTOW.Visible = false;
							this.lblTenantIdTOW.Visible = false;
							this.txtExchangeServerTOW.Visible = false;
							this.txtTenantIdTOW.Visible = false;
							this.lblTenantInfoTOW.Visible = false;
						}
					}

					// Runs after the type-specific block so it overrides the visibility set there.
					// With the separator option on, credentials and (for type 30) tenant fields
					// stay hidden.
					if(this.chbArchiveTypeSeparator.Checked && this.chbArchiveTypeSeparator.Visible)
					{
						this.ExchangeUser.Visible = false;
						this.ExchangePassword.Visible = false;
						this.lblUsernameTOW.Visible = false;
						this.lblPasswordTOW.Visible = false;

						if(this.migratorType == 30)
						{
							this.txtExchangeServerTOW.Visible = false;
							this.txtTenantIdTOW.Visible = false;
							this.lblExchangeServerTOW.Visible = false;
							this.lblTenantIdTOW.Visible = false;
							this.lblTenantInfoTOW.Visible = false;
						}
					}

					this.txtResumeVersionTOW.Enabled = true;
					this.btnResumeVersionTOW.Enabled = true;
					this.txtResumeVersionTOW.Text = string.Empty;

					this.chkArchiveType.Enabled = true;
					this.chkOutputSaveAsTypePST.Enabled = true;

					// Single-PST and custom size only apply when PST output is chosen.
					if(this.chkOutputSaveAsTypePST.Checked)
					{
						this.chkSinglePst.Enabled = true;
						this.chkCustomPstFileSize.Enabled = true;
					}
					else
					{
						this.chkSinglePst.Enabled = false;
						this.chkCustomPstFileSize.Enabled = false;
					}

					this.cbxFilterKeywords.Enabled = true;
					this.subjectFilterCheckBox.Enabled = true;
					this.chkSaveInbox.Enabled = true;
					this.chkSaveSentItems.Enabled = true;
					this.chkSaveDrafts.Enabled = true;
					this.chkSaveDeleted.Enabled = true;

					this.startDateTimePicker.Enabled = true;
					this.endDateTimePicker.Enabled = true;
					this.subjectFilterTextBox.Enabled = true;
					this.attachmentFilterTextBox.Enabled = true;
					this.recipientFilterTextBox.Enabled = true;
					this.txtMessageKeywords.Enabled = true;

					this.combboxType.Enabled = true;
					this.chkArchiveType.Enabled = true;

                    this.groupBox3.Enabled = true;

                    this.groupBox2.Enabled = true;
					this.btn_init_wiz.Enabled = true;
                    this.btnNext.Enabled = true;

				}
				else
				{
                    // Re-enters this method on the UI thread. Invoke blocks the calling worker
                    // until the reset has finished.
                    InitThreadsDelegate initThreadsDelegate = new InitThreadsDelegate(Init_Threads);
                    object[] objArray = new object[0] { };
                    this.Invoke(initThreadsDelegate, objArray);
                }
            }
			catch
			{
			}
		}
		private void Hide_loadingAnimation()
		{
			try
			{
				if(this.loaderItem.InvokeRequired == false)
				{
					this.btn_init_wiz.Enabled = true;
                    this.loaderItem.Visible = false;
					this.btnNext.Enabled = false;
                    this.grpOtherD.Visible = false;
					this.loading_active = false;
				}
				else
				{
                    HideLoadingAnimationDelegate hideLoadingAnimationDelegate = new HideLoadingAnimationDelegate(Hide_loadingAnimation);
                    object[] objArray = new object[0] { };
                    this.Invoke(hideLoadingAnimationDelegate, objArray);
                }
            }
			catch
			{
			}
		}

		private void Load_Office365_Connect()
		{
			try
			{
				if(lblProgressStatus.InvokeRequired == false)
				{
					this.btnWizRun.Enabled = true;

					// Inputs are locked before the worker starts so credentials cannot change
					// mid-connection.
					this.thread_async = new Thread(new ThreadStart(Office365_Browser_call_back));
					if(this.thread_async != null)
					{
                        this.btnWizRun.Text = StringTable.Get(11609);
                        this.btnResumeVersionTOW.Enabled = false;
                        this.ExchangeUser.Enabled = false;
						this.ExchangePassword.Enabled = false;
					}

					thread_async.Start();
				}
				else
				{
					LoadOffice365ConnectDelegate loadOffice365ConnectDelegate = new LoadOffice365ConnectDelegate(Load_Office365_Connect);
					object[] objArray = new object[0] { };
					this.Invoke(loadOffice365ConnectDelegate, objArray);
				}
			}
			catch
			{
				// If the thread cannot be created or started, the screen is reset to idle.
				Init_Threads();
			}
		}

        public void ExchangeServerOption()
        {
            try
            {
                // Whitespace-only input counts as empty, but the untrimmed text is what is later
                // sent to the server.
                if (this.ExchangeUser.Text.Trim() == string.Empty ||
                    this.ExchangePassword.Text.Trim() == string.Empty ||
                    this.txtExchangeServerTOW.Text.Trim() == string.Empty)
                {
                    string text = StringTable.Get(69817);
                    System.Windows.Forms.MessageBox.Show(text, this.messageBoxTitle, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                    this.Init_Threads();
                    return;
                }

                try
                {
                    if (this.chbdetectmailbox.Checked && this.chbdetectmailbox.Visible)
                        this.SetMailboxDetectionState(0);
                    else
                        this.SetConnectionState(-1);

                    // Switches the whole process to TLS 1.2 unless it already defers to the OS
                    // default. This affects every later ServicePointManager connection, not just
                    // this client.
                    SecurityProtocolType protocol = ServicePointManager.SecurityProtocol;
                    try
                    {
                        if (protocol != SecurityProtocolType.SystemDefault)
                            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                    }
                    catch
                    {
                    }

                    string server = StringTable.Get(69955) + this.txtExchangeServerTOW.Text + StringTable.Get(69972);

                    // Splits the user name at the first separator only. For "A<sep>B", domain is
                    // "A" and user is "B"; this assumes a one-character separator because of
                    // separatorIndex + 1. Without a separator, domain stays empty.
                    int separatorIndex = this.ExchangeUser.Text.IndexOf(StringTable.Get(10209));
                    string exchangeUserName = string.Empty;
                    string domain = string.Empty;

                    if (separatorIndex != -1)
                    {
                        domain = this.ExchangeUser.Text.Substring(0, separatorIndex);
                        exchangeUserName = this.ExchangeUser.Text.Substring(separatorIndex + 1);
                    }
                    else
                        exchangeUserName = this.ExchangeUser.Text;

                    Client = EWSClient.GetEWSClient(server, exchangeUserName, this.ExchangePassword.Text, domain);
                    // Folder paths use "/" between levels.
                    Client.UseSlashAsFolderSeparator = true;
                    // First server round trip. Bad credentials or host surface here as an
                    // exception.
                    this.mailboxInfonew = Client.GetMailboxInfo();

                    if (Client == null)
                    {
                        string text = StringTable.Get(70009);
                        System.Windows.Forms.MessageBox.Show(text, this.messageBoxTitle, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                        this.Init_Threads();
                        return;
                    }

                    // In detection mode, a successful mailbox listing returns without starting the
                    // export. If GetMailboxes throws, the failure is reported below and the export
                    // does not start.
                    if (this.chbdetectmailbox.Checked && this.chbdetectmailbox.Visible)
                    {
                        try
                        {
                            this.list_sharedmbox = this.Client.GetMailboxes();
                            this.autoDetectExchange = true;

                            this.SetMailboxDetectionState(1);
                            return;
                        }
                        catch
                        {
                            throw;
                        }
                    }
                    else
                    {
                        // Cleared so the next Init_Threads does not show the detect checkbox for
                        // types 14 and 16.
                        this.autoDetectExchange = false;
                    }
                }
                catch (System.Exception)
                {
                    // Reports and resets whether or not a client was created, so a failed
                    // connection never reaches Load_Exchange_Connect.
                    string text = StringTable.Get(70009);
                    System.Windows.Forms.MessageBox.Show(text, this.messageBoxTitle, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                    this.Init_Threads();
                    return;
                }

                this.Load_Exchange_Connect();
            }
            catch (System.Exception)
            {
                string text = StringTable.Get(69355);
                System.Windows.Forms.MessageBox.Show(text, this.messageBoxTitle, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                this.Init_Threads();
            }
        }

		private void Load_Exchange_Connect()
		{
			try
			{
				if(lblProgressStatus.InvokeRequired == false)
				{
					this.btnWizRun.Enabled = true;

					// Same as the Office 365 path, but the server field is also locked.
					this.thread_async = new Thread(new ThreadStart(Exchange_Server_call_back));
					if(this.thread_async != null)
					{
                        this.btnWizRun.Text = StringTable.Get(11609);
                        this.btnResumeVersionTOW.Enabled = false;
                        this.ExchangeUser.Enabled = false;
						this.ExchangePassword.Enabled = false;
						this.txtExchangeServerTOW.Enabled = false;
					}

					thread_async.Start();
				}
				else
				{
					LoadExchangeConnectDelegate loadExchangeConnectDelegate = new LoadExchangeConnectDelegate(Load_Exchange_Connect);
					object[] objArray = new object[0] { };
					this.Invoke(loadExchangeConnectDelegate, objArray);
				}
			}
			catch
			{
				Init_Threads();
			}
		}

		private void bgWorkerOffice365_DoWork(object sender, DoWorkEventArgs e)
		{
			try
			{
				// Exceptions are swallowed so the worker always completes without an error result.
				Office365Option();
			}
			catch
			{
			}
		}

		private void item_Click(object sender, EventArgs e)
		{
			if (!(sender is ToolStripItem))
				return;

			ToolStripItem item = (ToolStripItem)sender;
            if (item.Text == StringTable.Get(69802))
            {
                // The menu entry matching this string clears the cell. Any other entry writes its
                // own caption. Tag must hold the int row index before the menu opens, or the cast
                // throws.
                mappingDataGridView.Rows[(int)mappingContextMenuStrip.Tag].Cells[1].Value = "";
            }
            else
            {
                mappingDataGridView.Rows[(int)mappingContextMenuStrip.Tag].Cells[1].Value = item.Text;
            }
		}
	}
}
