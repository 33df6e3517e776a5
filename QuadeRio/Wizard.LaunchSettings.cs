/*
 * Reads wizard launch settings from a registry key under HKEY_CLASSES_ROOT, can run a helper
 * executable with values from that key, and then sets the scope flags, window caption and preview
 * controls from the result. LoadEMWizardRegistry drives this. It derives the key path by XOR-ing
 * the bytes of a selector string with 10, reads three values, and sets foldersOnly,
 * selectedFoldersOnly and subFoldersIncluded back to true whenever the helper fails. QuoteArgument
 * builds the helper's command line. MatchesExchangeFilter decides whether a task, appointment or
 * Exchange message passes the form's subject, sender, recipient and date filters. The remaining
 * handlers switch preview tabs, open a home URL and hide a pointer image across threads.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.Text.RegularExpressions;
using Aspose.Email.Clients;
using Aspose.Email.Clients.Exchange;

namespace QuadeRio
{
	public partial class Wizard : System.Windows.Forms.Form
	{
		/// <summary>
		/// Sets the three scope flags, the caption and several controls from the registry and the
		/// user kind. Every exception is swallowed and the method returns true on every path, so a
		/// caller cannot detect failure from the return value.
		/// </summary>
		private bool LoadEMWizardRegistry()
		{
			try
			{
				// All three flags start true. They become false only when the key holds a
				// non-empty value under GShell_WizPWDName, and they go back to true on any helper
				// failure.
				foldersOnly = true;		
				selectedFoldersOnly = true;
				subFoldersIncluded = true;
				string EMWizId = String.Empty;
				string EMWizEmailAddress = String.Empty;
				string combStr = String.Empty;
				
				// The string encoded into the key path is the email type for valid users and a
				// resource string otherwise.
				if (isValidUser)
				{
					combStr = emailType;
				}
				else
				{
					combStr = wizResourceProvider.GetString("GShell_PwdStr");
				}

				// Each UTF-8 byte is XOR-ed with 10 by GetBytes and the result is decoded back as
				// UTF-8. For example, byte 0x41 becomes 0x4B. The path is kept in the wizRegPath
				// field.
				byte[] szData = System.Text.Encoding.UTF8.GetBytes(combStr);
				byte[] szNewData = GetBytes(szData, 10);
				wizRegPath = System.Text.Encoding.UTF8.GetString(szNewData);
				
				try 
				{
					// OpenSubKey opens the key read-only and returns null when the key is missing;
					// in that case all three flags keep their true defaults.
					Microsoft.Win32.RegistryKey rk1 = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(wizRegPath);
					
					if (rk1 != null)
					{
						object oWizEmailAddrVal1;
						try
						{
							// Each value is read inside its own try, so one unreadable value does
							// not stop the others. An empty string is treated like a missing value
							// and leaves the field's earlier content in place.
							oWizEmailAddrVal1 = rk1.GetValue(wizResourceProvider.GetString("GShell_WizEmailName"));
							if (oWizEmailAddrVal1 != null)
								if (oWizEmailAddrVal1.ToString() != String.Empty)
									wizFolderPath = oWizEmailAddrVal1.ToString();
						}
						catch
						{
						}

						try
						{
							object oWizEmailIDVal = rk1.GetValue(wizResourceProvider.GetString("GShell_WizIdName"));
							if (oWizEmailIDVal != null)
								if (oWizEmailIDVal.ToString() != String.Empty)
									EMWizId = oWizEmailIDVal.ToString();
						}
						catch
						{
						}

						try
						{
							// The value under GShell_WizPWDName is kept in EMWizEmailAddress and
							// becomes the helper's second quoted argument.
							object oWizEmailPWDVal = rk1.GetValue(wizResourceProvider.GetString("GShell_WizPWDName"));
							if (oWizEmailPWDVal != null)
								if (oWizEmailPWDVal.ToString() != String.Empty)
									EMWizEmailAddress = oWizEmailPWDVal.ToString();
						}
						catch
						{
						}

												
						// The same value name is read again here. A non-empty value is what
						// switches to a non-default scope and allows the helper launch.
						object oWizEmailVal = rk1.GetValue(wizResourceProvider.GetString("GShell_WizPWDName"));
						if (oWizEmailVal != null)
							if (oWizEmailVal.ToString() != String.Empty)
							{
								// All flags drop to false first, and the folder value below raises
								// some of them back. A folder value that matches none of the three
								// resource strings leaves all three false, which the caption logic
								// treats as the all-folders case.
								foldersOnly = false;		
								selectedFoldersOnly = false;
								subFoldersIncluded = false;
                     
								oWizEmailVal = rk1.GetValue(wizResourceProvider.GetString("GShell_WizFolderName"));
								if (oWizEmailVal != null)
									if (oWizEmailVal.ToString() != String.Empty)
									{
										string oWizFolderVal = string.Empty;
										oWizFolderVal = oWizEmailVal.ToString();
                                   
										// Mapping: EmailFoldersOnly leaves both flags false;
										// SubFoldersIncluded gives selectedFoldersOnly true and
										// subFoldersIncluded false; MoreOptions sets both true.
										if (oWizFolderVal == wizResourceProvider.GetString("GShell_WizEmailFoldersOnly"))
											selectedFoldersOnly = false;
										else if (oWizFolderVal == wizResourceProvider.GetString("GShell_WizSubFoldersIncluded"))
											selectedFoldersOnly = true;
										else if (oWizFolderVal == wizResourceProvider.GetString("GShell_WizMoreOptions"))
										{
											selectedFoldersOnly = true;
											subFoldersIncluded = true;
										}

										if (isSubWizardEnabled)
										{
											try
											{
												// The helper path is wizFolderPath followed by two
												// resource strings, joined by plain concatenation
												// with no separator inserted.
												string appPath = wizFolderPath + wizResourceProvider.GetString("GShell_SubWizPath") + wizResourceProvider.GetString("GShell_AppExe");
												Process process = new Process();
												process.StartInfo.FileName = appPath;
												
												// New users get the id-key switch and other users
												// get the customer-number switch. Both pass the id
												// and the second value through QuoteArgument, so a
												// value containing spaces or quotes stays a single
												// argument.
												if (isNewUser)
												    process.StartInfo.Arguments = wizResourceProvider.GetString("GShell_WizIdKey") + " " + QuoteArgument(EMWizId) + " " + QuoteArgument(EMWizEmailAddress) + " " + wizResourceProvider.GetString("GShell_WizEmailFromRegKey");
												else
													process.StartInfo.Arguments = wizResourceProvider.GetString("GShell_WizCustNumKey") + " " + QuoteArgument(EMWizId) + " " + QuoteArgument(EMWizEmailAddress) + " " + wizResourceProvider.GetString("GShell_WizEmailFromRegKey");
												
												// WaitForExit blocks the calling thread until the
												// helper ends, and only then is the exit code read.
												bool bSuccess = process.Start();
												process.WaitForExit();
												int ExitCode = process.ExitCode;
												
												if (isNewUser)
												{
													// For new users, codes 0 and 6 count as success and
													// show the launch message. Any other code restores
													// the default flags, and codes 1 to 4 also show
													// their own no-access message. For example, code 3
													// resets the flags and shows GShell_WizNoAccess_3,
													// while code 5 resets them with no message.
													switch (ExitCode)
													{
														case 0:
														case 6:
														{
															DialogResult dlgRes = MessageBox.Show(this, wizResourceProvider.GetString("GShell_WizLaunchMessage"), messageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
															break;
														}
														default :
														{
															foldersOnly = true;		
															selectedFoldersOnly = true;
															subFoldersIncluded = true;
															if (ExitCode == 1)
															{
																DialogResult dlgRes = MessageBox.Show(this, wizResourceProvider.GetString("GShell_WizNoAccess_1"), messageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
															}
															else if (ExitCode == 2)
															{
																DialogResult dlgRes = MessageBox.Show(this, wizResourceProvider.GetString("GShell_WizNoAccess_2"), messageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
															}
															else if (ExitCode == 3)
															{
																DialogResult dlgRes = MessageBox.Show(this, wizResourceProvider.GetString("GShell_WizNoAccess_3"), messageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
															}
															else if (ExitCode == 4)
															{
																DialogResult dlgRes = MessageBox.Show(this, wizResourceProvider.GetString("GShell_WizNoAccess_4"), messageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
															}

															break;
														}
													}
												}
												else if (ExitCode != 0)
												{
													foldersOnly = true;		
													selectedFoldersOnly = true;
													subFoldersIncluded = true;
												}
											}
											catch
											{
												// A failure to start or wait on the helper, such as
												// an executable that cannot be found, restores the
												// defaults and asks the user to try again.
												foldersOnly = true;		
												selectedFoldersOnly = true;
												subFoldersIncluded = true;
												DialogResult dlgRes = MessageBox.Show(this, wizResourceProvider.GetString("GShell_WizLaunchMessageTryAgain"), messageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
											}
										}
									}
							}
						rk1.Close();
					}
				}
				catch (Exception)
				{	
				}

				// The caption and controls depend on the final flag values, so this block has to
				// run after the registry and helper step. For valid users the caption is built
				// from emailAddress; the GL_Preview case uses the advanced-preview strings and
				// appends a suffix to wizFolderPath.
				if (isValidUser)
				{
					if (emailAddress == wizResourceProvider.GetString("GL_Preview"))
					{
						if (foldersOnly)
						{
							messageBoxTitle = emailAddress;
							subTitle = emailAddress + wizResourceProvider.GetString("GShell_AdvPreview");
						}
						else
						{
							messageBoxTitle = emailAddress;
							if (selectedFoldersOnly && subFoldersIncluded)
								subTitle = emailAddress + wizResourceProvider.GetString("GShell_AdvPreviewIncSubFldr");
							else if (selectedFoldersOnly)
								subTitle = emailAddress + wizResourceProvider.GetString("GShell_AdvPreviewExSubFldr");
							else
								subTitle = emailAddress + wizResourceProvider.GetString("GShell_AdvPreviewAllFolders");

							// A non-default scope disables groupBox11 and the proposal preview
							// button.
							groupBox11.Enabled = false;
							preview_btn_ProposalPreview.Enabled = false;
						}

						wizFolderPath += wizResourceProvider.GetString("GShell_AdvPreviewFolderSuffix");
						displayFolder.Text = wizResourceProvider.GetString("GShell_AdvPreviewRowsLabel");
					}
					else
					{
						if (foldersOnly)
						{
							messageBoxTitle = emailAddress;
							// The pieces are joined directly. With previewRowsCount 25 the
							// subtitle is emailAddress, then the rows string, then 25, then the
							// per-folder string.
							subTitle = emailAddress + wizResourceProvider.GetString("GShell_PreviewRows") + previewRowsCount + wizResourceProvider.GetString("GShell_PreviewPerFldr");
						}
						else
						{
							messageBoxTitle = emailAddress;
							if (selectedFoldersOnly && subFoldersIncluded)
								subTitle = emailAddress + wizResourceProvider.GetString("GShell_PreviewRows") + previewRowsCount + wizResourceProvider.GetString("GShell_PreviewIncSubFldr");
							else if (selectedFoldersOnly)
								subTitle = emailAddress + wizResourceProvider.GetString("GShell_PreviewRows") + previewRowsCount + wizResourceProvider.GetString("GShell_PreviewExSubFldr");
							else
								subTitle = emailAddress + wizResourceProvider.GetString("GShell_PreviewRows") + previewRowsCount + wizResourceProvider.GetString("GShell_PreviewAllFolders");

							groupBox11.Enabled = false;
							preview_btn_ProposalPreview.Enabled = false;
						}

						displayFolder.Text = wizResourceProvider.GetString("GShell_PreviewRowsLabel") + previewRowsCount;
					}

					preview_lblEmailAddr.Text = emailAddress;

					// Attachment options are shown only when selectedFoldersOnly and
					// subFoldersIncluded are both true and the source is not 5, 6 or 92. Sources 0
					// and 1 still hide them while checkBoxNoAttachments is checked. For sources 5,
					// 6 and 92 the visibility is left unchanged.
					if (selectedFoldersOnly && subFoldersIncluded)
					{
						if (iSelectedSource != 5 && iSelectedSource != 6 && iSelectedSource != 92)
						{
							if ((iSelectedSource == 0 || iSelectedSource == 1) && checkBoxNoAttachments.Checked)
							{
								checkBoxAttachments.Visible = false;
								pnlAttachmentOptions.Visible = false;
							}
							else
							{
								checkBoxAttachments.Visible = true;
								pnlAttachmentOptions.Visible = true;
							}
						}
					}
					else
					{
						checkBoxAttachments.Visible = false;
						pnlAttachmentOptions.Visible = false;
					}

					// When emailType equals GL_OldSuffix3, four labels switch to alternate texts
					// and serverPort is set to 995.
					if (emailType == wizResourceProvider.GetString("GL_OldSuffix3"))
					{
						preview_lblRepRecipientToAddress.Text = wizResourceProvider.GetString("GShell_Label11Text_All");
						preview_lblRepRecipientAddress.Text = wizResourceProvider.GetString("GShell_Label10Text_All");
						preview_lblLoginID1.Text = wizResourceProvider.GetString("GShell_Label5Text_Gmail");
						preview_lblPassword1.Text = wizResourceProvider.GetString("GShell_Label6");
						serverPort = 995;
					}
				}
				else if (foldersOnly)
				{
					messageBoxTitle = wizResourceProvider.GetString("GL_AppName");
					subTitle = wizResourceProvider.GetString("GShell_LaunchTitle_1");
				}
				else
				{
					messageBoxTitle = wizResourceProvider.GetString("GL_AppName");
					if (selectedFoldersOnly && subFoldersIncluded)
						subTitle = wizResourceProvider.GetString("GShell_LaunchTitle2_1");
					else if (selectedFoldersOnly)
						subTitle = wizResourceProvider.GetString("GShell_LaunchTitle3_1");
					else
						subTitle = wizResourceProvider.GetString("GShell_LaunchTitle1_1");

					groupBox11.Enabled = false;
					preview_btn_ProposalPreview.Enabled = false;
				}

				// Every branch above assigns subTitle, so the caption always reflects the final
				// scope unless an exception cut the method short.
				this.Text =  subTitle;
			}
			catch
			{
			}

			return true;

		}

		/// <summary>
		/// Returns the value unchanged when it is null, empty, or contains no space, tab or double
		/// quote. Otherwise, each run of backslashes before a quote is doubled and the quote is
		/// escaped. Trailing backslashes are doubled so they cannot escape the closing quote, and
		/// the result is wrapped in quotes. Example: a b"c becomes "a b\"c", and a\ b\ becomes "a\
		/// b\\".
		/// </summary>
		private static string QuoteArgument(string value)
		{
			if (string.IsNullOrEmpty(value) || value.IndexOfAny(new char[] { ' ', '\t', '"' }) < 0)
				return value;
			string escaped = Regex.Replace(value, @"(\\*)""", @"$1$1\""");
			escaped = Regex.Replace(escaped, @"(\\+)$", @"$1$1");
			return "\"" + escaped + "\"";
		}

		/// <summary>
		/// Returns a new array of the same length with each byte XOR-ed with iValue, leaving the
		/// input unchanged. For iValue from 0 to 255 every result stays in byte range; other values
		/// can push a result outside it, and Convert.ToByte then throws.
		/// </summary>
		public byte[] GetBytes(byte[] szData, int iValue)
		{
            byte[] szNewData = new byte[szData.Length];
            for (int i = 0; i < szData.Length; i++)
                szNewData[i] = Convert.ToByte((szData[i] ^ iValue));
            return szNewData;		
		}

		/// <summary>
		/// Flips between two tabs. With attachments checked it moves from tab 2 to tab 1 and from
		/// any other tab to tab 2; otherwise it moves from tab 1 to tab 0 and from any other tab to
		/// tab 1.
		/// </summary>
		private void preview_btn_SortingOptions_Click(object sender, System.EventArgs e)
		{
			if (checkBoxAttachments.Checked)
			{
				if (tabCtrlPreview.SelectedTab == tabCtrlPreview.TabPages[2])
					tabCtrlPreview.SelectedTab = tabCtrlPreview.TabPages[1];
				else
					tabCtrlPreview.SelectedTab = tabCtrlPreview.TabPages[2];
			}
			else
			{
				if (tabCtrlPreview.SelectedTab == tabCtrlPreview.TabPages[1])
					tabCtrlPreview.SelectedTab = tabCtrlPreview.TabPages[0];
				else
					tabCtrlPreview.SelectedTab = tabCtrlPreview.TabPages[1];
			}
		}

		private void lblInfo_Click(object sender, System.EventArgs e)
		{
		}

		private void lblInfo_Click(object sender, System.Windows.Forms.MouseEventArgs e)
		{
		}

		/// <summary>
		/// Opens a URL through the shell for the first matching user kind, tested in this order:
		/// valid user (customActionUrl), then EM, CM, PF and TK, and otherwise the default home
		/// URL.
		/// </summary>
		private void lnkGoTo_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			if (isValidUser)
			{
				System.Diagnostics.Process.Start(customActionUrl);
			}
			else if (isEMUser)
			{
				System.Diagnostics.Process.Start(wizResourceProvider.GetString("GL_HomeUrl_1"));
			}
            else if (isCMUser)
            {
                System.Diagnostics.Process.Start(wizResourceProvider.GetString("GL_HomeUrl_2"));
            }
            else if (isPFUser)
            {
                System.Diagnostics.Process.Start(wizResourceProvider.GetString("GL_HomeUrl_3"));
            }
            else if (isTKUser)
            {
                System.Diagnostics.Process.Start(wizResourceProvider.GetString("GL_HomeUrl_4"));
            }
            else
            {
                System.Diagnostics.Process.Start(wizResourceProvider.GetString("GL_HomeUrl"));
            }
		}

		/// <summary>
		/// When called off the UI thread, it re-invokes itself through Invoke, which waits until
		/// the UI thread has run it. Any exception is ignored.
		/// </summary>
		private void HideImage()
		{
			try
			{
				if (!pnlPointer.InvokeRequired)
				{
					isImageOn = false;
					picturePointer.Visible = false;
				}
				else
				{
					HideImageDelegate UIDelegate = new HideImageDelegate(HideImage);
					Invoke(UIDelegate);
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Returns true when the item passes every checked filter. Only one item is tested, chosen
		/// in the order task, appointment, message. If all three are null, the result is false
		/// unless no filter box is checked. Each checked filter adds one to filterCount and each
		/// passing one adds one to matchCount, and the item passes only when the two counts are
		/// equal and non-zero.
		/// </summary>
		private bool MatchesExchangeFilter(Aspose.Email.Calendar.Task calTask, Aspose.Email.Calendar.Appointment calAppointment, ExchangeMessageInfo message)
		{
			#region Filters Section
			if (!subjectFilterCheckBox.Checked && !senderFilterCheckBox.Checked && !recipientFilterCheckBox.Checked &&
				!dateFilterCheckBox.Checked && !checkBoxTextMatchCC.Checked && !checkBoxTextMatchBody.Checked)
				return true;

			if (calTask != null)
			{
				// Tasks and appointments are tested only on subject and date. If neither of those
				// boxes is checked they pass, even while the sender, recipient, CC or body box is
				// checked.
				if (!subjectFilterCheckBox.Checked && !dateFilterCheckBox.Checked)
					return true;


				string taskSubject = calTask.Subject;
				DateTime taskFrom = calTask.StartDate;

				int filterCount = 0;
				int matchCount = 0;

				try
				{
					if (subjectFilterCheckBox.Checked)
					{
						filterCount = filterCount + 1;

						#region Replace Special Chars from folder name
						// Colons, slashes, quotes, tabs, line breaks and similar characters become
						// underscores before the search. So search text containing one of them
						// cannot match: searching "re:" never matches "Re: plan", because the
						// subject becomes "Re_ plan".
						if (taskSubject.Length > 0)
						{
							taskSubject.Trim();
							taskSubject = taskSubject.Replace(':', '_');
							taskSubject = taskSubject.Replace('*', '_');
							taskSubject = taskSubject.Replace('?', '_');
							taskSubject = taskSubject.Replace('>', '_');
							taskSubject = taskSubject.Replace('<', '_');
							taskSubject = taskSubject.Replace('|', '_');
							taskSubject = taskSubject.Replace('"', '_');
							taskSubject = taskSubject.Replace('\\', '_');
							taskSubject = taskSubject.Replace('/', '_');
							taskSubject = taskSubject.Replace('\t', '_');
							taskSubject = taskSubject.Replace('\n', '_');
							taskSubject = taskSubject.Replace('\r', '_');
						}
						#endregion
						
                        // The match is a case-insensitive substring test done with ToLower. An
                        // empty subject or empty search text still counts the filter but never
                        // matches it, so the item fails.
                        string searchText = subjectFilterTextBox.Text.ToString();
						if (taskSubject.Length > 0 && searchText.Length>0)
							if (taskSubject.ToLower().IndexOf(searchText.ToLower(),0)!=-1)
								matchCount = matchCount + 1;
					}
				}
				catch
				{
				}

				try
				{
					if (dateFilterCheckBox.Checked)
					{
						filterCount = filterCount + 1;
						DateTime fromDate = startDateTimePicker.Value;
						DateTime toDate = endDateTimePicker.Value;

						// The time of day is dropped and the range includes the from day but excludes
						// the to day. With fromDate set to 3 Mar 10:00 and toDate set to 5 Mar, items
						// on 3 Mar and 4 Mar pass but one on 5 Mar fails.
						DateTime fromDay = new DateTime(fromDate.Year,fromDate.Month,fromDate.Day);
						DateTime itemDay  = new DateTime(taskFrom.Year,taskFrom.Month,taskFrom.Day); 
                        
						if (DateTime.Compare(itemDay,fromDay) >= 0)
						{
							DateTime toDay = new DateTime(toDate.Year, toDate.Month,toDate.Day);

							if (DateTime.Compare(itemDay,toDay) < 0)
								matchCount = matchCount + 1;
						}
					}
				}
				catch
				{
				}
				// This is reached only after the check above, where at least one of the subject
				// or date boxes was checked.
				if (filterCount == 0)
					return true;

                // With subject and date both checked, an item matching only the subject gives
                // counts of 2 and 1, so it is rejected and falls through to return false.
                if (matchCount > 0 && filterCount == matchCount)
                {
                    return true;
                }
			}
			else if (calAppointment != null)
			{
				if (!subjectFilterCheckBox.Checked && !dateFilterCheckBox.Checked)
					return true;


				// Appointments use Summary as their subject; otherwise the rules are the same as
				// for tasks.
				string appointmentSubject = calAppointment.Summary;
				DateTime appointmentFrom = calAppointment.StartDate;

				int filterCount = 0;
				int matchCount = 0;

				try
				{
					if (subjectFilterCheckBox.Checked)
					{
						filterCount = filterCount + 1;

						#region Replace Special Chars from folder name
						if (appointmentSubject.Length > 0)
						{
							appointmentSubject.Trim();
							appointmentSubject = appointmentSubject.Replace(':', '_');
							appointmentSubject = appointmentSubject.Replace('*', '_');
							appointmentSubject = appointmentSubject.Replace('?', '_');
							appointmentSubject = appointmentSubject.Replace('>', '_');
							appointmentSubject = appointmentSubject.Replace('<', '_');
							appointmentSubject = appointmentSubject.Replace('|', '_');
							appointmentSubject = appointmentSubject.Replace('"', '_');
							appointmentSubject = appointmentSubject.Replace('\\', '_');
							appointmentSubject = appointmentSubject.Replace('/', '_');
							appointmentSubject = appointmentSubject.Replace('\t', '_');
							appointmentSubject = appointmentSubject.Replace('\n', '_');
							appointmentSubject = appointmentSubject.Replace('\r', '_');
						}
						#endregion
						
                        string searchText = subjectFilterTextBox.Text.ToString();
						if (appointmentSubject.Length > 0 && searchText.Length>0)
							if (appointmentSubject.ToLower().IndexOf(searchText.ToLower(),0)!=-1)
								matchCount = matchCount + 1;
					}
				}
				catch
				{
				}

				try
				{
					if (dateFilterCheckBox.Checked)
					{
						filterCount = filterCount + 1;
						DateTime fromDate = startDateTimePicker.Value;
						DateTime toDate = endDateTimePicker.Value;

						// Dates are compared by calendar day only, the same way as in the task
						// branch.
						DateTime fromDay = new DateTime(fromDate.Year,fromDate.Month,fromDate.Day);
						DateTime itemDay  = new DateTime(appointmentFrom.Year,appointmentFrom.Month,appointmentFrom.Day); 
                        
						if (DateTime.Compare(itemDay,fromDay) >= 0)
						{
							DateTime toDay = new DateTime(toDate.Year, toDate.Month,toDate.Day);

							if (DateTime.Compare(itemDay,toDay) < 0)
								matchCount = matchCount + 1;
						}
					}
				}
				catch
				{
				}

				if (filterCount == 0)
					return true;

                if (matchCount > 0 && filterCount == matchCount)
                {
					return true;
                }
			}

			else if (message != null)
			{
				// Message subject, senders, recipients and date are collected first, and each
				// filter below then reads them.
				string subject = message.Subject;
				string sender = string.Empty;

				try{
					// A comma follows each sender address, so senders a and b give "a,b,". If
					// reading the list throws part way, the addresses joined so far are kept.
					for(int i = 0; i < message.From.Count; sender = sender + ",", i++)
						sender = sender + message.From[i].ToString();
				}
				catch
				{
				}


				string recipients = string.Empty;

				try{
					// Only the To list is collected, so CC addresses are not part of the recipient
					// filter.
					for(int i = 0; i < message.To.Count; recipients = recipients + ",", i++)
						recipients = recipients + message.To[i].ToString();
				}
				catch
				{
				}

                // InternalDate is the date the date filter tests for messages.
                DateTime date = message.InternalDate;

				int filterCount = 0;
				int matchCount = 0;

				try
				{
					if (subjectFilterCheckBox.Checked)
					{
						filterCount = filterCount + 1;

						#region Replace Special Chars from folder name
						if (subject.Length > 0)
						{
							subject.Trim();
							subject = subject.Replace(':', '_');
							subject = subject.Replace('*', '_');
							subject = subject.Replace('?', '_');
							subject = subject.Replace('>', '_');
							subject = subject.Replace('<', '_');
							subject = subject.Replace('|', '_');
							subject = subject.Replace('"', '_');
							subject = subject.Replace('\\', '_');
							subject = subject.Replace('/', '_');
							subject = subject.Replace('\t', '_');
							subject = subject.Replace('\n', '_');
							subject = subject.Replace('\r', '_');
						}
						#endregion
						
                        string searchText = subjectFilterTextBox.Text.ToString();
						if (subject.Length > 0 && searchText.Length>0)
							if (subject.ToLower().IndexOf(searchText.ToLower(),0)!=-1)
								matchCount = matchCount + 1;
					}
				}
				catch
				{
				}

				try
				{
					if (senderFilterCheckBox.Checked)
					{
						filterCount = filterCount + 1;

						#region Replace Special Chars from folder name
						if (sender.Length > 0)
						{
							// Sender text goes through the same replacement as the subject, except
							// that carriage returns are kept.
							sender.Trim();
							sender = sender.Replace(':', '_');
							sender = sender.Replace('*', '_');
							sender = sender.Replace('?', '_');
							sender = sender.Replace('>', '_');
							sender = sender.Replace('<', '_');
							sender = sender.Replace('|', '_');
							sender = sender.Replace('"', '_');
							sender = sender.Replace('\\', '_');
							sender = sender.Replace('/', '_');
							sender = sender.Replace('\t', '_');
							sender = sender.Replace('\n', '_');
						}
						#endregion
						
                        string searchText = senderFilterTextBox.Text.ToString();
						if (sender.Length > 0 && searchText.Length>0)
							if (sender.ToLower().IndexOf(searchText.ToLower(),0)!=-1)
								matchCount = matchCount + 1;
					}
				}
				catch
				{
				}

				try
				{
					if (recipientFilterCheckBox.Checked)
					{
						filterCount = filterCount + 1;
						#region Replace Special Chars from folder name
						if (recipients.Length > 0)
						{
							// Recipient text is handled the same way as sender text, with carriage
							// returns kept.
							recipients.Trim();
							recipients = recipients.Replace(':', '_');
							recipients = recipients.Replace('*', '_');
							recipients = recipients.Replace('?', '_');
							recipients = recipients.Replace('>', '_');
							recipients = recipients.Replace('<', '_');
							recipients = recipients.Replace('|', '_');
							recipients = recipients.Replace('"', '_');
							recipients = recipients.Replace('\\', '_');
							recipients = recipients.Replace('/', '_');
							recipients = recipients.Replace('\t', '_');
							recipients = recipients.Replace('\n', '_');
						}
						#endregion
						
                        string searchText = recipientFilterTextBox.Text.ToString();
						if (recipients.Length > 0 && searchText.Length>0)
							if (recipients.ToLower().IndexOf(searchText.ToLower(),0)!=-1)
								matchCount = matchCount + 1;
					}
				}
				catch
				{
				}

				try
				{
					if (dateFilterCheckBox.Checked)
					{
						filterCount = filterCount + 1;
						DateTime fromDate = startDateTimePicker.Value;
						DateTime toDate = endDateTimePicker.Value;

						DateTime fromDay = new DateTime(fromDate.Year,fromDate.Month,fromDate.Day);
						DateTime messageDay  = new DateTime(date.Year,date.Month,date.Day); 
                        
						if (DateTime.Compare(messageDay,fromDay) >= 0)
						{
							DateTime toDay = new DateTime(toDate.Year, toDate.Month,toDate.Day);

							if (DateTime.Compare(messageDay,toDay) < 0)
								matchCount = matchCount + 1;
						}
					}
				}
				catch
				{
				}

				// This is reached with filterCount 0 when only the CC or body box is checked, so
				// such messages pass.
				if (filterCount == 0)
					return true;

                if (matchCount > 0 && filterCount == matchCount)
                {
    					return true;
                }
			}

			#endregion

			// Reached when an item failed a checked filter, or when no item was given while some
			// filter box was checked.
			return false;
		}
	}
}
