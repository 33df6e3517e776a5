/*
 * Reconfigures the wizard's source-entry page whenever the chosen source changes, turning the
 * selected position of cmbSourceList into a source number and filling in the host text, hint and
 * download format for it. The handler first resets tabs, labels, checkboxes and text fields to
 * common defaults. When isMigrationType holds, it then compares gAppExe with StringTable texts to
 * turn a list position into a general source number. All other runs branch on iSelectedSource
 * through a long if-else chain, where nearly every branch returns once its values are set. After
 * the call, the fields iSelectedSource, sSourceHint, sSelectedDownloadFormat and iMaximumMessages
 * hold the result.
 */
using System;
using System.Windows.Forms;

namespace QuadeRio
{
    public partial class Wizard : Form
    {

        /// <summary>
        /// Event handler run on a source change; sender and e are never read. It returns nothing
        /// and works only through control properties and form fields. The branch taken depends on
        /// isMigrationType, gAppExe, bAdvancedMode and the list position read into iSelectedSource.
        /// Most branches return as soon as their values are set, so the order of the checks
        /// matters. The migration blocks must stay ahead of the general chain, or a list position
        /// such as 1 would be read as general source 1 instead of being remapped.
        /// </summary>
        void SourceTypeChanged(object sender, EventArgs e)
        {
            // The try covers only the tab, label and type-combo reset. An exception from any step
            // in it is discarded by the empty catch, and the steps left in the try are skipped,
            // but the handler still goes on at the picNext line. For example, setting a
            // SelectedIndex larger than the item count of cmbSelectedSourceType throws
            // ArgumentOutOfRangeException and ends up there.
            try
            {
                // lblExternalUrl, lblClickLink, lblExplore, lblTitleForm and lblPictures are
                // hidden on every change, and no branch in this handler shows them again.
                lblExternalUrl.Visible = false;
                lblClickLink.Visible = false;
                lblExplore.Visible = false;
                // lblExplore gets its text from key 22167 even though the line before hides it, so
                // the label already holds that text if it is shown again elsewhere.
                lblExplore.Text = StringTable.Get(22167);
                // The source, TO and destination pages are taken out of wizardTabControl on every
                // source change, and nothing in this handler adds them back, so the tab set after
                // the call lacks all three.
                wizardTabControl.TabPages.Remove(tabPage_source);
                wizardTabControl.TabPages.Remove(tabPageTO);
                wizardTabControl.TabPages.Remove(tabPage_dest);
                // cmbSelectedSourceType starts at position 0. The migration block below may move
                // it to 22, 23, 24 or 2, and when gAppExe matches none of its four keys it stays
                // at 0.
                cmbSelectedSourceType.SelectedIndex = 0;
                lblTitleForm.Visible = false;
                lblPictures.Visible = false;
                // Only migration runs choose a non-zero position. Worked case: if gAppExe equals
                // the text for key 10609 the combo ends at position 23, and for key 10677 it ends
                // at 2.
                if (isMigrationType)
                {
                    // An edition is recognised only when gAppExe equals the text StringTable
                    // returns for the key. A name held in any other form matches none of these
                    // checks.
                    if (gAppExe == StringTable.Get(10574))
                        cmbSelectedSourceType.SelectedIndex = 22;
                    else if (gAppExe == StringTable.Get(10609))
                        cmbSelectedSourceType.SelectedIndex = 23;
                    else if (gAppExe == StringTable.Get(10648))
                        cmbSelectedSourceType.SelectedIndex = 24;
                    else if (gAppExe == StringTable.Get(10677))
                        cmbSelectedSourceType.SelectedIndex = 2;
                }
            }
            catch { }
            // picNext is shown by default here. Sources 0, 1, 5, 6, 41, 75, 90 and 92 hide it
            // again later in the call.
            picNext.Visible = true;
            // chkBrowse and lblEnterLine follow a two-level rule. Outside migration mode both are
            // shown at this point; inside it they are shown only when bAdvancedMode is true.
            // Individual source branches may still hide them afterwards.
            if (isMigrationType)
            {
                if (bAdvancedMode)
                {
                    chkBrowse.Visible = true;
                    lblEnterLine.Visible = true;
                }
                else
                {
                    chkBrowse.Visible = false;
                    lblEnterLine.Visible = false;
                }
            }
            else
            {
                chkBrowse.Visible = true;
                lblEnterLine.Visible = true;
            }

            // From here down to the read of cmbSourceList, every control and field that a source
            // branch might change goes back to a common default, so each branch only sets what
            // differs. Without these resets, values from the previously chosen source would carry
            // over into the new one.
            buttonPrevious.Visible = true;
            // chkBrowse, buttonPrevious and cbDestination are unchecked and cbDestination is
            // hidden, giving every branch the same starting state. The advanced-mode blocks below
            // show cbDestination again where a source offers it.
            chkBrowse.Checked = false;
            buttonPrevious.Checked = false;
            cbDestination.Visible = false;

            cbDestination.Checked = false;
            // cbAppo starts hidden. It becomes visible again only through the advanced-mode rule,
            // when cbDestination is checked.
            cbAppo.Visible = false;
            // HIDDENPOPUP is enabled on every source change, and no branch in this handler
            // disables it.
            HIDDENPOPUP.Enabled = true;
            btnBrowse_downloadIcon.Visible = false;
            btnBrowse_downloadIcon.Checked = false;

            // cbAppo2 and label30, label32 and label11 start hidden. Sources 15, 16, 34, 41, 75,
            // 80, 81, 82, 90 and 91 show cbAppo2 again; none of the three labels is shown by any
            // branch.
            cbAppo2.Visible = false;
            // The password box is masked and emptied, so a password typed for one source does not
            // stay in the field when the user picks another.
            sourcePasswordTextBox.UseSystemPasswordChar = true;
            label30.Visible = false;
            label32.Visible = false;
            label11.Visible = false;
            sourcePasswordTextBox.Text = "";
            // Captions go back to the default keys 3286, 3143, 3170 and 19251. Branches such as 3,
            // 41, 82 and 91 replace some of them.
            backCMDICON.Text = StringTable.Get(3286);
            serverHostTextBox.Text = string.Empty;
            nextCMDICON.Text = StringTable.Get(3143);
            labeAppo.Text = StringTable.Get(3170);
            labeAppo1.Visible = false;
            // sSelectedDownloadFormat starts empty. Branches that have a format replace it, and
            // branches that set none leave it empty.
            sSelectedDownloadFormat = string.Empty;
            labelDestination.Text = StringTable.Get(19251);
            labeAppo2.Visible = false;
            labeAppo.Visible = true;
            // labeAppo and sourcePasswordTextBox start visible; sources 0, 1, 5 and 92 hide them.
            sourcePasswordTextBox.Visible = true;
            // MainPicsUSSTRING is cleared to null here and no branch sets it again, so it is null
            // after every call.
            MainPicsUSSTRING = null;
            // iMaximumMessages takes the number typed in txtSkipMesgCount, and the return value of
            // int.TryParse is ignored. TryParse writes 0 when the text is not a valid integer, so
            // "250" gives 250 while an empty box or "abc" gives 0. Sources 11, 83 and 84 later
            // overwrite the result with 143, and source 91 with 1143.
            int.TryParse(txtSkipMesgCount.Text, out iMaximumMessages);
            // iSelectedSource starts as the list position. SelectedIndex is -1 when nothing is
            // selected, and -1 matches no branch below, so only the defaults above apply. In the
            // migration blocks the position is remapped and the field keeps the general source
            // number, not the position.
            iSelectedSource = cmbSourceList.SelectedIndex;

            // Migration edition for key 10489: list positions 0, 1 and 2 become sources 76, 79 and
            // 77. Each sets the same empty host, hint and empty format as general branches 76, 79
            // and 77 further down. Worked case: position 1 gives iSelectedSource 79 and hint key
            // 70163.
            if (isMigrationType && gAppExe == StringTable.Get(10489))
            {
                if (iSelectedSource == 0)
                {
                    iSelectedSource = 76;
                    serverHostTextBox.Text = string.Empty;
                    sSourceHint = StringTable.Get(70144);
                    sSelectedDownloadFormat = string.Empty;
                    return;
                }
                else if (iSelectedSource == 1)
                {
                    iSelectedSource = 79;
                    serverHostTextBox.Text = string.Empty;
                    sSourceHint = StringTable.Get(70163);
                    sSelectedDownloadFormat = string.Empty;
                    return;
                }
                else if (iSelectedSource == 2)
                {
                    iSelectedSource = 77;
                    serverHostTextBox.Text = string.Empty;
                    sSourceHint = StringTable.Get(70174);
                    sSelectedDownloadFormat = string.Empty;
                    return;
                }
                // Positions outside 0 to 2, including -1, return here with only the defaults, so
                // this edition never reaches the general chain.
                return;
            }

            // Migration editions for keys 10330 and 10363 share one mapping: position 0 becomes
            // source 7, position 1 becomes source 5 and position 2 becomes source 41. Each mapped
            // branch copies the setup of the general branch with the same number rather than
            // jumping to it. A change to a general source therefore has to be copied here as well.
            if (isMigrationType && (gAppExe == StringTable.Get(10330) || gAppExe == StringTable.Get(10363)))
            {
                if (iSelectedSource == 0)
                {
                    // Source 7 sets only hint key 70199, as general branch 7 does; host and format
                    // keep their cleared defaults.
                    iSelectedSource = 7;
                    sSourceHint = StringTable.Get(70199);
                    return;
                }
                else if (iSelectedSource == 1)
                {
                    // Position 1 maps to source 5, which hides the entry controls lblEnterLine,
                    // picNext, chkBrowse and buttonPrevious, as general branch 5 does.
                    iSelectedSource = 5;
                    lblEnterLine.Visible = false;
                    picNext.Visible = false;
                    chkBrowse.Visible = false;
                    buttonPrevious.Visible = false;
                    if (iSelectedSource == 5 || iSelectedSource == 92)
                    {
                        // For source 5, the labeAppo caption and the password box are hidden,
                        // cbAppo gets key 19566 and the hint becomes key 50747.
                        labeAppo.Visible = false;
                        sourcePasswordTextBox.Visible = false;
                        cbAppo.Text = StringTable.Get(19566);
                        sSourceHint = StringTable.Get(50747);
                        // cbDestination is offered only in advanced mode, with caption key 19761,
                        // and cbAppo and labeAppo1 become visible only while cbDestination is
                        // checked. In normal mode cbDestination stays hidden.
                        if (bAdvancedMode)
                        {
                            cbDestination.Text = StringTable.Get(19761);
                            cbDestination.Visible = true;
                            if (cbDestination.Checked)
                            {
                                cbAppo.Visible = true;
                                labeAppo1.Visible = true;
                            }
                        }
                        else
                            cbDestination.Visible = false;
                    }
                    else
                    {
                        cbDestination.Visible = false;
                        sSourceHint = StringTable.Get(70214);
                    }
                    return;
                }
                else if (iSelectedSource == 2)
                {
                    // Position 2 maps to source 41 but differs from general branch 41 in two
                    // captions. nextCMDICON uses key 70381 and label4 uses key 70418, where the
                    // general branch uses 70532 and 70565. Host and format keep the cleared
                    // defaults.
                    iSelectedSource = 41;
                    lblEnterLine.Visible = false;
                    picNext.Visible = false;
                    chkBrowse.Visible = false;
                    buttonPrevious.Visible = false;
                    cbAppo.Text = StringTable.Get(70237);
                    cbAppo2.Visible = true;
                    cbAppo2.Text = string.Empty;
                    // button2 and backCMDICON are hidden for this source, while cbAppo2 is shown
                    // with empty text ready for new input.
                    button2.Visible = false;
                    backCMDICON.Visible = false;
                    nextCMDICON.Text = StringTable.Get(70381);
                    labeAppo.Text = StringTable.Get(3170);
                    label4.Text = StringTable.Get(70418);
                    sSourceHint = StringTable.Get(66480);

                    // The same advanced-mode rule for cbDestination as for source 5.
                    if (bAdvancedMode)
                    {
                        cbDestination.Text = StringTable.Get(19761);
                        cbDestination.Visible = true;
                        if (cbDestination.Checked)
                        {
                            cbAppo.Visible = true;
                            labeAppo1.Visible = true;
                        }
                    }
                    else
                        cbDestination.Visible = false;
                    return;
                }
                // Positions other than 0, 1 and 2 return here with only the defaults applied.
                return;
            }

            // Migration editions for keys 10452 and 10758: position 0 becomes source 9, position 1
            // becomes source 5 and position 2 becomes source 41. Positions 0 and 1 match general
            // branches 9 and 5 line for line.
            if (isMigrationType && (gAppExe == StringTable.Get(10452) || gAppExe == StringTable.Get(10758)))
            {
                if (iSelectedSource == 0)
                {
                    // Source 9 fills all three values: host key 70443, hint key 70484 and format
                    // key 70503, the same keys general branch 9 uses.
                    iSelectedSource = 9;
                    serverHostTextBox.Text = StringTable.Get(70443);
                    sSourceHint = StringTable.Get(70484);
                    sSelectedDownloadFormat = StringTable.Get(70503);
                    return;
                }
                else if (iSelectedSource == 1)
                {
                    // The same as position 1 of the previous edition block: source 5 with the
                    // entry controls hidden and the advanced-mode cbDestination rule.
                    iSelectedSource = 5;
                    lblEnterLine.Visible = false;
                    picNext.Visible = false;
                    chkBrowse.Visible = false;
                    buttonPrevious.Visible = false;
                    if (iSelectedSource == 5 || iSelectedSource == 92)
                    {
                        labeAppo.Visible = false;
                        sourcePasswordTextBox.Visible = false;
                        cbAppo.Text = StringTable.Get(19566);
                        sSourceHint = StringTable.Get(50747);
                        if (bAdvancedMode)
                        {
                            cbDestination.Text = StringTable.Get(19761);
                            cbDestination.Visible = true;
                            if (cbDestination.Checked)
                            {
                                cbAppo.Visible = true;
                                labeAppo1.Visible = true;
                            }
                        }
                        else
                            cbDestination.Visible = false;
                    }
                    else
                    {
                        cbDestination.Visible = false;
                        sSourceHint = StringTable.Get(70214);
                    }
                    return;
                }
                else if (iSelectedSource == 2)
                {
                    // Same setup as general source 41, except that serverHostTextBox is also filled (key
                    // 70592).
                    iSelectedSource = 41;
                    lblEnterLine.Visible = false;
                    picNext.Visible = false;
                    chkBrowse.Visible = false;
                    buttonPrevious.Visible = false;
                    cbAppo.Text = StringTable.Get(70237);
                    cbAppo2.Visible = true;
                    cbAppo2.Text = string.Empty;
                    button2.Visible = false;
                    backCMDICON.Visible = false;
                    // Here nextCMDICON and label4 use keys 70532 and 70565, matching general
                    // branch 41 rather than the keys 70381 and 70418 of the previous edition
                    // block.
                    nextCMDICON.Text = StringTable.Get(70532);
                    labeAppo.Text = StringTable.Get(3170);
                    label4.Text = StringTable.Get(70565);
                    serverHostTextBox.Text = StringTable.Get(70592);
                    sSourceHint = StringTable.Get(66480);

                    if (bAdvancedMode)
                    {
                        cbDestination.Text = StringTable.Get(19761);
                        cbDestination.Visible = true;
                        if (cbDestination.Checked)
                        {
                            cbAppo.Visible = true;
                            labeAppo1.Visible = true;
                        }
                    }
                    else
                        cbDestination.Visible = false;
                    return;
                }
                // Unmapped positions end here, as in the other edition blocks.
                return;
            }

            // Migration edition for key 10727: position 0 becomes source 41 and position 1 becomes
            // source 75, each a copy of the general branch with that number. Every other position
            // returns with the defaults.
            if (isMigrationType && gAppExe == StringTable.Get(10727))
            {
                if (iSelectedSource == 0)
                {
                    // Matches general branch 41, including caption keys 70532 and 70565.
                    iSelectedSource = 41;
                    lblEnterLine.Visible = false;
                    picNext.Visible = false;
                    chkBrowse.Visible = false;
                    buttonPrevious.Visible = false;
                    cbAppo.Text = StringTable.Get(70237);
                    cbAppo2.Visible = true;
                    cbAppo2.Text = string.Empty;
                    button2.Visible = false;
                    backCMDICON.Visible = false;
                    nextCMDICON.Text = StringTable.Get(70532);
                    labeAppo.Text = StringTable.Get(3170);
                    label4.Text = StringTable.Get(70565);
                    sSourceHint = StringTable.Get(66480);

                    if (bAdvancedMode)
                    {
                        cbDestination.Text = StringTable.Get(19761);
                        cbDestination.Visible = true;
                        if (cbDestination.Checked)
                        {
                            cbAppo.Visible = true;
                            labeAppo1.Visible = true;
                        }
                    }
                    else
                        cbDestination.Visible = false;
                    return;
                }
                else if (iSelectedSource == 1)
                {
                    // Source 75 has the same layout as source 41 and differs only in nextCMDICON,
                    // which keeps the default caption key 3143 instead of 70532.
                    iSelectedSource = 75;
                    lblEnterLine.Visible = false;
                    picNext.Visible = false;
                    chkBrowse.Visible = false;
                    buttonPrevious.Visible = false;
                    cbAppo.Text = StringTable.Get(70237);
                    cbAppo2.Visible = true;
                    cbAppo2.Text = string.Empty;
                    button2.Visible = false;
                    backCMDICON.Visible = false;
                    nextCMDICON.Text = StringTable.Get(3143);
                    labeAppo.Text = StringTable.Get(3170);
                    label4.Text = StringTable.Get(70565);
                    sSourceHint = StringTable.Get(66480);

                    if (bAdvancedMode)
                    {
                        cbDestination.Text = StringTable.Get(19761);
                        cbDestination.Visible = true;
                        if (cbDestination.Checked)
                        {
                            cbAppo.Visible = true;
                            labeAppo1.Visible = true;
                        }
                    }
                    else
                        cbDestination.Visible = false;
                    return;
                }
                return;
            }

            // General chain: iSelectedSource here is still the raw list position. Migration runs
            // whose gAppExe matched an edition key have already returned, so only non-migration
            // runs and migration runs with other gAppExe values arrive. Sources 0 and 1 share host
            // key 67518, hint key 47528 and format key 10431.
            if (iSelectedSource == 0 || iSelectedSource == 1)
            {
                serverHostTextBox.Text = StringTable.Get(67518);
                sSourceHint = StringTable.Get(47528);
                sSelectedDownloadFormat = StringTable.Get(10431);
                // For sources 0 and 1 the download icon is shown and checked.
                btnBrowse_downloadIcon.Visible = true;
                btnBrowse_downloadIcon.Checked = true;

                if (btnBrowse_downloadIcon.Checked)
                {
                    // With the download icon checked, buttonPrevious, chkBrowse, lblEnterLine,
                    // picNext, labeAppo, the password box and labeAppo2 are all hidden, and
                    // buttonPrevious is unchecked.
                    buttonPrevious.Visible = false;
                    chkBrowse.Visible = false;
                    buttonPrevious.Checked = false;
                    chkBrowse.Visible = false;
                    lblEnterLine.Visible = false;
                    picNext.Visible = false;
                    labeAppo.Visible = false;
                    sourcePasswordTextBox.Visible = false;
                    labeAppo2.Visible = false;
                }
                else
                {
                    labelDestination.Text = StringTable.Get(70631);
                    labeAppo2.Visible = true;
                    labeAppo2.Text = StringTable.Get(70738);
                    nextCMDICON.Text = StringTable.Get(3143);
                    labeAppo.Text = StringTable.Get(70928);
                }

                // The advanced-mode cbDestination rule, as for source 5.
                if (bAdvancedMode)
                {
                    cbDestination.Text = StringTable.Get(19761);
                    cbDestination.Visible = true;
                    if (cbDestination.Checked)
                    {
                        cbAppo.Visible = true;
                        labeAppo1.Visible = true;
                    }
                }
                else
                    cbDestination.Visible = false;
                return;
            }
            else if (iSelectedSource == 2)
            {
                // Source 2 sets only host, hint and format (keys 67600, 70953 and 69449) and keeps
                // every control at its default.
                serverHostTextBox.Text = StringTable.Get(67600);
                sSourceHint = StringTable.Get(70953);
                sSelectedDownloadFormat = StringTable.Get(69449);
                return;
            }
            else if (iSelectedSource == 3 || iSelectedSource == 4)
            {
                // Sources 3 and 4 share one setup. Besides host, hint and format, labelDestination
                // gets key 70993, labeAppo2 is shown with key 70738 and labeAppo gets key 70928.
                // Source 14 uses the same label pattern with its own labelDestination key 71454.
                serverHostTextBox.Text = StringTable.Get(67547);
                sSourceHint = StringTable.Get(70974);
                sSelectedDownloadFormat = StringTable.Get(69428);

                labelDestination.Text = StringTable.Get(70993);
                labeAppo2.Visible = true;
                labeAppo2.Text = StringTable.Get(70738);
                nextCMDICON.Text = StringTable.Get(3143);
                labeAppo.Text = StringTable.Get(70928);
                return;
            }
            else if (iSelectedSource == 5 || iSelectedSource == 6 || iSelectedSource == 92)
            {

                // Sources 5, 6 and 92 all hide the entry controls. Only 5 and 92 also hide
                // labeAppo and the password box and get cbAppo key 19566, hint 50747 and the
                // advanced-mode cbDestination rule. Source 6 instead keeps cbDestination hidden
                // and takes hint key 70214.
                if (iSelectedSource == 5 || iSelectedSource == 92)
                {
                    labeAppo.Visible = false;
                    sourcePasswordTextBox.Visible = false;
                }

                lblEnterLine.Visible = false;
                picNext.Visible = false;
                chkBrowse.Visible = false;
                buttonPrevious.Visible = false;
                if (iSelectedSource == 5 || iSelectedSource == 92)
                {
                    cbAppo.Text = StringTable.Get(19566);
                    sSourceHint = StringTable.Get(50747);
                    if (bAdvancedMode)
                    {
                        cbDestination.Text = StringTable.Get(19761);
                        cbDestination.Visible = true;
                        if (cbDestination.Checked)
                        {
                            cbAppo.Visible = true;
                            labeAppo1.Visible = true;
                        }
                    }
                    else
                        cbDestination.Visible = false;
                }

                else
                {
                    cbDestination.Visible = false;
                    sSourceHint = StringTable.Get(70214);
                }
                return;
            }
            else if (iSelectedSource == 7)
            {
                // Sources 7 and 8 only set a hint, so host and format stay empty from the reset.
                sSourceHint = StringTable.Get(70199);
                return;
            }
            else if (iSelectedSource == 8)
            {
                sSourceHint = StringTable.Get(71100);
                return;
            }
            else if (iSelectedSource == 9)
            {
                // From source 9 on, most branches follow one pattern: host text, hint and format
                // each from their own key, then return. Only branches that depart from it get
                // their own notes below.
                serverHostTextBox.Text = StringTable.Get(70443);
                sSourceHint = StringTable.Get(70484);
                sSelectedDownloadFormat = StringTable.Get(70503);
                return;
            }
            else if (iSelectedSource == 10)
            {
                serverHostTextBox.Text = StringTable.Get(71117);
                sSourceHint = StringTable.Get(71142);
                sSelectedDownloadFormat = StringTable.Get(71149);
                return;
            }
            else if (iSelectedSource == 11)
            {
                // Source 11 replaces the number parsed from txtSkipMesgCount with 143, so the
                // typed value has no effect for this source; sources 83 and 84 do the same.
                serverHostTextBox.Text = StringTable.Get(71166);
                sSourceHint = StringTable.Get(71203);
                sSelectedDownloadFormat = StringTable.Get(71222);
                iMaximumMessages = 143;
                return;
            }
            else if (iSelectedSource == 12)
            {
                serverHostTextBox.Text = StringTable.Get(71251);
                sSourceHint = StringTable.Get(71284);
                sSelectedDownloadFormat = StringTable.Get(71299);
                return;
            }

            else if (iSelectedSource == 13)
            {
                serverHostTextBox.Text = StringTable.Get(71324);
                sSourceHint = StringTable.Get(71363);
                sSelectedDownloadFormat = StringTable.Get(71370);
                return;
            }

            else if (iSelectedSource == 14)
            {
                serverHostTextBox.Text = StringTable.Get(71387);
                sSourceHint = StringTable.Get(71418);
                sSelectedDownloadFormat = StringTable.Get(71431);
                labelDestination.Text = StringTable.Get(71454);
                labeAppo2.Visible = true;
                labeAppo2.Text = StringTable.Get(70738);
                nextCMDICON.Text = StringTable.Get(3143);
                labeAppo.Text = StringTable.Get(70928);
                return;
            }
            else if (iSelectedSource == 15)
            {
                // Sources 15, 16, 80 and 81 use a layout with cbAppo2, button2 and backCMDICON
                // visible, label4 from key 3364, an empty format and an empty host. They differ
                // only in hint key.
                sSelectedDownloadFormat = string.Empty;
                cbAppo2.Visible = true;
                button2.Visible = true;
                backCMDICON.Visible = true;
                label4.Text = StringTable.Get(3364);
                cbAppo2.Text = string.Empty;
                sSourceHint = StringTable.Get(71563);
                return;
            }
            else if (iSelectedSource == 16)
            {
                sSelectedDownloadFormat = string.Empty;
                cbAppo2.Visible = true;
                button2.Visible = true;
                backCMDICON.Visible = true;
                label4.Text = StringTable.Get(3364);
                cbAppo2.Text = string.Empty;
                sSourceHint = StringTable.Get(18555);
                // Source 16 has one migration variant. When gAppExe equals the text for key 30442,
                // label4 and the hint are replaced with keys 30494 and 71578; otherwise they keep
                // keys 3364 and 18555.
                if (isMigrationType)
                    if (gAppExe == StringTable.Get(30442))
                    {
                        label4.Text = StringTable.Get(30494);
                        sSourceHint = StringTable.Get(71578);
                    }
                return;
            }

            else if (iSelectedSource == 17
                    || iSelectedSource == 28
                    || iSelectedSource == 29
                    || iSelectedSource == 30
                    || iSelectedSource == 31
                    || iSelectedSource == 32
                    )
            {
                // Sources 17 and 28 to 32 share host key 71607 and format key 71740, and only the
                // hint differs. Worked case: source 30 gives hint key 71683 together with the
                // shared host and format.
                serverHostTextBox.Text = StringTable.Get(71607);
                if (iSelectedSource == 17)
                    sSourceHint = StringTable.Get(71634);

                else if (iSelectedSource == 28)
                    sSourceHint = StringTable.Get(71651);

                else if (iSelectedSource == 29)
                    sSourceHint = StringTable.Get(71666);

                else if (iSelectedSource == 30)
                    sSourceHint = StringTable.Get(71683);

                else if (iSelectedSource == 31)
                    sSourceHint = StringTable.Get(71702);

                else if (iSelectedSource == 32)
                    sSourceHint = StringTable.Get(71719);
                sSelectedDownloadFormat = StringTable.Get(71740);
                return;
            }

            else if (iSelectedSource == 18)
            {
                serverHostTextBox.Text = StringTable.Get(71759);
                sSourceHint = StringTable.Get(71784);
                sSelectedDownloadFormat = StringTable.Get(71799);
                return;
            }

            else if (iSelectedSource == 19)
            {
                serverHostTextBox.Text = StringTable.Get(71816);
                sSourceHint = StringTable.Get(71849);
                sSelectedDownloadFormat = StringTable.Get(71862);
                cbDestination.Visible = false;
                return;
            }
            else if (iSelectedSource == 20)
            {
                serverHostTextBox.Text = StringTable.Get(71885);
                sSourceHint = StringTable.Get(71910);
                sSelectedDownloadFormat = StringTable.Get(71919);
                return;
            }
            else if (iSelectedSource == 21)
            {
                serverHostTextBox.Text = StringTable.Get(71936);
                sSourceHint = StringTable.Get(71959);
                sSelectedDownloadFormat = StringTable.Get(71972);
                return;
            }
            else if (iSelectedSource == 22)
            {
                serverHostTextBox.Text = StringTable.Get(71987);
                sSourceHint = StringTable.Get(72018);
                sSelectedDownloadFormat = StringTable.Get(72025);
                return;
            }
            else if (iSelectedSource == 23)
            {
                serverHostTextBox.Text = StringTable.Get(72048);
                sSourceHint = StringTable.Get(72077);
                sSelectedDownloadFormat = StringTable.Get(72088);
                return;
            }
            else if (iSelectedSource == 24)
            {
                serverHostTextBox.Text = StringTable.Get(72109);
                sSourceHint = StringTable.Get(72136);
                sSelectedDownloadFormat = StringTable.Get(72145);
                return;
            }
            else if (iSelectedSource == 25)
            {
                serverHostTextBox.Text = StringTable.Get(72164);
                sSourceHint = StringTable.Get(72203);
                sSelectedDownloadFormat = StringTable.Get(72224);
                return;
            }
            else if (iSelectedSource == 26)
            {
                serverHostTextBox.Text = StringTable.Get(72255);
                sSourceHint = StringTable.Get(72280);
                sSelectedDownloadFormat = StringTable.Get(72287);
                return;
            }
            else if (iSelectedSource == 27)
            {
                serverHostTextBox.Text = StringTable.Get(72304);
                sSourceHint = StringTable.Get(72329);
                sSelectedDownloadFormat = StringTable.Get(72336);
                return;
            }
            else if (iSelectedSource == 33
                || iSelectedSource == 34
                || iSelectedSource == 35
                || iSelectedSource == 36
                || iSelectedSource == 37)
            {
                // Sources 33 to 37 clear the text and format. Only 34 fills serverHostTextBox and also
                // shows cbAppo2.
                serverHostTextBox.Text = string.Empty;
                if (iSelectedSource == 33)
                    sSourceHint = StringTable.Get(72353);
                else if (iSelectedSource == 34)
                {
                    sSourceHint = StringTable.Get(72370);
                    serverHostTextBox.Text = StringTable.Get(72389);
                    cbAppo2.Visible = true;
                }
                else if (iSelectedSource == 35)
                    sSourceHint = StringTable.Get(72436);
                else if (iSelectedSource == 36)
                    sSourceHint = StringTable.Get(72455);
                else if (iSelectedSource == 37)
                    sSourceHint = StringTable.Get(72476);
                // Every source in this group ends with an empty format, whatever its host text.
                sSelectedDownloadFormat = string.Empty;
                return;
            }
            else if (iSelectedSource == 38)
            {
                serverHostTextBox.Text = StringTable.Get(72499);
                sSourceHint = StringTable.Get(72524);
                sSelectedDownloadFormat = StringTable.Get(72533);
                return;
            }
            else if (iSelectedSource == 39)
            {
                serverHostTextBox.Text = StringTable.Get(72546);
                sSourceHint = StringTable.Get(72573);
                sSelectedDownloadFormat = StringTable.Get(72590);
                return;
            }
            else if (iSelectedSource == 40)
            {
                // Source 40 sets a hint and clears the format but leaves serverHostTextBox at its
                // cleared default.
                sSourceHint = StringTable.Get(72609);
                sSelectedDownloadFormat = string.Empty;
                return;
            }
            else if (iSelectedSource == 41)
            {
                // Layout for source 41: the entry controls, button2 and backCMDICON are hidden and
                // cbAppo2 is shown empty. cbAppo, nextCMDICON, labeAppo and label4 get new
                // captions, and the hint is key 66480. The migration blocks above copy these
                // lines, and sources 75 and 90 are variants of them.
                lblEnterLine.Visible = false;
                picNext.Visible = false;
                chkBrowse.Visible = false;
                buttonPrevious.Visible = false;
                cbAppo.Text = StringTable.Get(70237);
                cbAppo2.Visible = true;
                cbAppo2.Text = string.Empty;
                button2.Visible = false;
                backCMDICON.Visible = false;
                nextCMDICON.Text = StringTable.Get(70532);
                labeAppo.Text = StringTable.Get(3170);
                label4.Text = StringTable.Get(70565);
                sSourceHint = StringTable.Get(66480);

                // The advanced-mode cbDestination rule again.
                if (bAdvancedMode)
                {
                    cbDestination.Text = StringTable.Get(19761);
                    cbDestination.Visible = true;
                    if (cbDestination.Checked)
                    {
                        cbAppo.Visible = true;
                        labeAppo1.Visible = true;
                    }
                }
                else
                    cbDestination.Visible = false;
                return;
            }


            else if (iSelectedSource == 42)
            {
                // Sources 42, 43 and 45 share download format 72641, and 42 and 43 also share
                // their hint. They differ in the text placed in serverHostTextBox.
                serverHostTextBox.Text = StringTable.Get(71324);
                sSourceHint = StringTable.Get(72626);
                sSelectedDownloadFormat = StringTable.Get(72641);
                return;
            }

            else if (iSelectedSource == 43)
            {
                // Source 43 uses host key 67547, shared with sources 3, 4 and 51.
                serverHostTextBox.Text = StringTable.Get(67547);
                sSourceHint = StringTable.Get(72626);
                sSelectedDownloadFormat = StringTable.Get(72641);
                return;
            }
            else if (iSelectedSource == 44)
            {
                // Source 44 reuses host key 71324 of sources 13 and 42 but has its own hint and
                // format.
                serverHostTextBox.Text = StringTable.Get(71324);
                sSourceHint = StringTable.Get(72666);
                sSelectedDownloadFormat = StringTable.Get(72673);
                return;
            }
            else if (iSelectedSource == 45)
            {
                serverHostTextBox.Text = StringTable.Get(72690);
                sSourceHint = StringTable.Get(72725);
                sSelectedDownloadFormat = StringTable.Get(72641);
                return;
            }
            else if (iSelectedSource == 46)
            {
                serverHostTextBox.Text = StringTable.Get(72734);
                sSourceHint = StringTable.Get(72759);
                sSelectedDownloadFormat = StringTable.Get(72768);
                return;
            }
            else if (iSelectedSource == 47)
            {
                serverHostTextBox.Text = StringTable.Get(72785);
                sSourceHint = StringTable.Get(72814);
                sSelectedDownloadFormat = StringTable.Get(72825);
                return;
            }
            else if (iSelectedSource == 48)
            {
                serverHostTextBox.Text = StringTable.Get(72846);
                sSourceHint = StringTable.Get(72871);
                sSelectedDownloadFormat = StringTable.Get(72878);
                return;
            }
            else if (iSelectedSource == 49)
            {
                serverHostTextBox.Text = StringTable.Get(72895);
                sSourceHint = StringTable.Get(72936);
                sSelectedDownloadFormat = StringTable.Get(72959);
                return;
            }
            else if (iSelectedSource == 50)
            {
                serverHostTextBox.Text = StringTable.Get(72992);
                sSourceHint = StringTable.Get(73029);
                sSelectedDownloadFormat = StringTable.Get(73044);
                return;
            }
            else if (iSelectedSource == 51)
            {
                serverHostTextBox.Text = StringTable.Get(67547);
                sSourceHint = StringTable.Get(73069);
                sSelectedDownloadFormat = StringTable.Get(73082);
                return;
            }
            else if (iSelectedSource == 52)
            {
                serverHostTextBox.Text = StringTable.Get(73105);
                sSourceHint = StringTable.Get(73144);
                sSelectedDownloadFormat = StringTable.Get(73165);
                return;
            }
            else if (iSelectedSource == 53)
            {
                serverHostTextBox.Text = StringTable.Get(73196);
                sSourceHint = StringTable.Get(73231);
                sSelectedDownloadFormat = StringTable.Get(73250);
                return;
            }
            else if (iSelectedSource == 54)
            {
                serverHostTextBox.Text = StringTable.Get(73277);
                sSourceHint = StringTable.Get(73306);
                sSelectedDownloadFormat = StringTable.Get(73313);
                return;
            }
            else if (iSelectedSource == 55)
            {
                serverHostTextBox.Text = StringTable.Get(73334);
                sSourceHint = StringTable.Get(73371);
                sSelectedDownloadFormat = StringTable.Get(73386);
                return;
            }
            else if (iSelectedSource == 56)
            {
                serverHostTextBox.Text = StringTable.Get(73415);
                sSourceHint = StringTable.Get(73444);
                sSelectedDownloadFormat = StringTable.Get(73463);
                return;
            }
            else if (iSelectedSource == 57)
            {
                serverHostTextBox.Text = StringTable.Get(73484);
                sSourceHint = StringTable.Get(73515);
                sSelectedDownloadFormat = StringTable.Get(73530);
                return;
            }
            else if (iSelectedSource == 58)
            {
                serverHostTextBox.Text = StringTable.Get(73553);
                sSourceHint = StringTable.Get(73590);
                sSelectedDownloadFormat = StringTable.Get(73611);
                return;
            }
            else if (iSelectedSource == 59)
            {
                serverHostTextBox.Text = StringTable.Get(73632);
                sSourceHint = StringTable.Get(73669);
                sSelectedDownloadFormat = StringTable.Get(73684);
                return;
            }
            else if (iSelectedSource == 60)
            {
                serverHostTextBox.Text = StringTable.Get(73701);
                sSourceHint = StringTable.Get(73734);
                sSelectedDownloadFormat = StringTable.Get(73753);
                return;
            }
            else if (iSelectedSource == 61)
            {
                serverHostTextBox.Text = StringTable.Get(73778);
                sSourceHint = StringTable.Get(73811);
                sSelectedDownloadFormat = StringTable.Get(73842);
                return;
            }
            else if (iSelectedSource == 62)
            {
                serverHostTextBox.Text = StringTable.Get(73865);
                sSourceHint = StringTable.Get(73910);
                sSelectedDownloadFormat = StringTable.Get(73935);
                return;
            }
            else if (iSelectedSource == 63)
            {
                serverHostTextBox.Text = StringTable.Get(73960);
                sSourceHint = StringTable.Get(73991);
                sSelectedDownloadFormat = StringTable.Get(74006);
                return;
            }
            else if (iSelectedSource == 64)
            {
                serverHostTextBox.Text = StringTable.Get(74029);
                sSourceHint = StringTable.Get(74060);
                sSelectedDownloadFormat = StringTable.Get(74075);
                return;
            }
            else if (iSelectedSource == 65)
            {
                serverHostTextBox.Text = StringTable.Get(74098);
                sSourceHint = StringTable.Get(74139);
                sSelectedDownloadFormat = StringTable.Get(74164);
                return;
            }
            else if (iSelectedSource == 66)
            {
                serverHostTextBox.Text = StringTable.Get(74197);
                sSourceHint = StringTable.Get(74228);
                sSelectedDownloadFormat = StringTable.Get(74251);
                return;
            }
            else if (iSelectedSource == 67)
            {
                serverHostTextBox.Text = StringTable.Get(74274);
                sSourceHint = StringTable.Get(74313);
                sSelectedDownloadFormat = StringTable.Get(74326);
                return;
            }
            else if (iSelectedSource == 68)
            {
                // Sources 67, 68 and 69 share the same serverHostTextBox text (74274) but have their own
                // hints and formats.
                serverHostTextBox.Text = StringTable.Get(74274);
                sSourceHint = StringTable.Get(74357);
                sSelectedDownloadFormat = StringTable.Get(74378);
                return;
            }
            else if (iSelectedSource == 69)
            {
                serverHostTextBox.Text = StringTable.Get(74274);
                sSourceHint = StringTable.Get(74401);
                sSelectedDownloadFormat = StringTable.Get(74432);
                return;
            }
            else if (iSelectedSource == 70)
            {
                serverHostTextBox.Text = StringTable.Get(74473);
                sSourceHint = StringTable.Get(74508);
                sSelectedDownloadFormat = StringTable.Get(74525);
                return;
            }
            else if (iSelectedSource == 71)
            {
                // Sources 71, 73, 76, 77, 79 and 89 set only a hint, and host and format are
                // explicitly made empty.
                serverHostTextBox.Text = string.Empty;
                sSourceHint = StringTable.Get(74552);
                sSelectedDownloadFormat = string.Empty;
                return;
            }
            else if (iSelectedSource == 72)
            {
                serverHostTextBox.Text = StringTable.Get(74567);
                sSourceHint = StringTable.Get(74590);
                sSelectedDownloadFormat = StringTable.Get(74603);
                return;
            }
            else if (iSelectedSource == 73)
            {
                serverHostTextBox.Text = string.Empty;
                sSourceHint = StringTable.Get(74618);
                sSelectedDownloadFormat = string.Empty;
                return;
            }

            else if (iSelectedSource == 74)
            {
                // Source 74 hides cbDestination and sets hint key 66679; host and format stay
                // empty from the reset.
                cbDestination.Visible = false;
                sSourceHint = StringTable.Get(66679);
                return;
            }

            else if (iSelectedSource == 75)
            {
                // The layout of source 41, with nextCMDICON kept at the default key 3143.
                lblEnterLine.Visible = false;
                picNext.Visible = false;
                chkBrowse.Visible = false;
                buttonPrevious.Visible = false;
                cbAppo.Text = StringTable.Get(70237);
                cbAppo2.Visible = true;
                cbAppo2.Text = string.Empty;
                button2.Visible = false;
                backCMDICON.Visible = false;
                nextCMDICON.Text = StringTable.Get(3143);
                labeAppo.Text = StringTable.Get(3170);
                label4.Text = StringTable.Get(70565);
                sSourceHint = StringTable.Get(66480);

                if (bAdvancedMode)
                {
                    cbDestination.Text = StringTable.Get(19761);
                    cbDestination.Visible = true;
                    if (cbDestination.Checked)
                    {
                        cbAppo.Visible = true;
                        labeAppo1.Visible = true;
                    }
                }
                else
                    cbDestination.Visible = false;

                return;
            }

            else if (iSelectedSource == 76)
            {
                // Sources 76, 77 and 79 are also the targets of the key 10489 migration block,
                // which copies these lines.
                serverHostTextBox.Text = string.Empty;
                sSourceHint = StringTable.Get(70144);
                sSelectedDownloadFormat = string.Empty;
                return;
            }
            else if (iSelectedSource == 77)
            {
                serverHostTextBox.Text = string.Empty;
                sSourceHint = StringTable.Get(70174);
                sSelectedDownloadFormat = string.Empty;
                return;
            }
            else if (iSelectedSource == 78)
            {
                serverHostTextBox.Text = StringTable.Get(74631);
                sSourceHint = StringTable.Get(74662);
                sSelectedDownloadFormat = StringTable.Get(74671);
                return;
            }
            else if (iSelectedSource == 79)
            {
                serverHostTextBox.Text = string.Empty;
                sSourceHint = StringTable.Get(70163);
                sSelectedDownloadFormat = string.Empty;
                return;
            }
            else if (iSelectedSource == 80)
            {
                sSelectedDownloadFormat = string.Empty;
                cbAppo2.Visible = true;
                button2.Visible = true;
                backCMDICON.Visible = true;
                label4.Text = StringTable.Get(3364);
                cbAppo2.Text = string.Empty;
                sSourceHint = StringTable.Get(74694);
                return;
            }
            else if (iSelectedSource == 81)
            {
                sSelectedDownloadFormat = string.Empty;
                cbAppo2.Visible = true;
                button2.Visible = true;
                backCMDICON.Visible = true;
                label4.Text = StringTable.Get(3364);
                cbAppo2.Text = string.Empty;
                sSourceHint = StringTable.Get(74713);
                return;
            }
            else if (iSelectedSource == 82)
            {
                // Source 82 follows the layout of sources 15 and 80 but also sets nextCMDICON to
                // key 74724 and label4 to key 74753.
                sSelectedDownloadFormat = string.Empty;
                cbAppo2.Visible = true;
                button2.Visible = true;
                backCMDICON.Visible = true;
                nextCMDICON.Text = StringTable.Get(74724);
                label4.Text = StringTable.Get(74753);
                cbAppo2.Text = string.Empty;
                sSourceHint = StringTable.Get(74778);
                return;
            }
            else if (iSelectedSource == 83)
            {
                // Sources 83 and 84 clear host and format and set iMaximumMessages to 143,
                // overriding the parsed text.
                serverHostTextBox.Text = string.Empty;
                sSourceHint = StringTable.Get(74789);
                sSelectedDownloadFormat = string.Empty;
                iMaximumMessages = 143;
                return;
            }
            else if (iSelectedSource == 84)
            {
                serverHostTextBox.Text = string.Empty;
                sSourceHint = StringTable.Get(74802);
                sSelectedDownloadFormat = string.Empty;
                iMaximumMessages = 143;
                return;
            }

            else if (iSelectedSource == 85)
            {
                serverHostTextBox.Text = StringTable.Get(74825);
                sSourceHint = StringTable.Get(74858);
                sSelectedDownloadFormat = StringTable.Get(74873);
                return;
            }

            else if (iSelectedSource == 86)
            {
                serverHostTextBox.Text = StringTable.Get(74898);
                sSourceHint = StringTable.Get(74935);
                sSelectedDownloadFormat = StringTable.Get(74946);
                return;
            }
            else if (iSelectedSource == 87)
            {
                serverHostTextBox.Text = StringTable.Get(74965);
                sSourceHint = StringTable.Get(74992);
                sSelectedDownloadFormat = StringTable.Get(75003);
                return;
            }
            else if (iSelectedSource == 88)
            {
                // Source 88 fills the host but leaves the format empty.
                serverHostTextBox.Text = StringTable.Get(75022);
                sSourceHint = StringTable.Get(75065);
                sSelectedDownloadFormat = string.Empty;
                return;
            }
            else if (iSelectedSource == 89)
            {
                serverHostTextBox.Text = string.Empty;
                sSourceHint = StringTable.Get(75084);
                sSelectedDownloadFormat = string.Empty;
                return;
            }
            else if (iSelectedSource == 90)
            {
                // Source 90 uses the source 41 layout with hint key 75119. It hides cbAppo,
                // labeAppo1 and cbDestination whatever bAdvancedMode is, so advanced mode offers
                // no destination checkbox for this source.
                lblEnterLine.Visible = false;
                picNext.Visible = false;
                chkBrowse.Visible = false;
                buttonPrevious.Visible = false;
                cbAppo.Text = StringTable.Get(70237);
                cbAppo2.Visible = true;
                cbAppo2.Text = string.Empty;
                button2.Visible = false;
                backCMDICON.Visible = false;
                nextCMDICON.Text = StringTable.Get(70532);
                labeAppo.Text = StringTable.Get(3170);
                label4.Text = StringTable.Get(70565);
                sSourceHint = StringTable.Get(75119);
                cbAppo.Visible = false;
                labeAppo1.Visible = false;
                cbDestination.Visible = false;
                return;
            }

            else if (iSelectedSource == 91)
            {
                // Source 91 is the last branch and has no return, since the handler ends after it
                // anyway. It combines host, hint and format with the cbAppo2, button2 and
                // backCMDICON layout, sets iMaximumMessages to 1143 and gives backCMDICON key
                // 75229. The hint is assigned twice, so sSourceHint is left with key 75238.
                serverHostTextBox.Text = StringTable.Get(75156);
                sSourceHint = StringTable.Get(75175);
                sSelectedDownloadFormat = StringTable.Get(75198);
                cbAppo2.Visible = true;
                button2.Visible = true;
                backCMDICON.Visible = true;
                iMaximumMessages = 1143;
                backCMDICON.Text = StringTable.Get(75229);
                label4.Text = StringTable.Get(3364);
                cbAppo2.Text = string.Empty;
                sSourceHint = StringTable.Get(75238);
                labelDestination.Text = StringTable.Get(75265);
                // labeAppo2 is shown with key 70738, as for sources 3, 4 and 14.
                labeAppo2.Visible = true;
                labeAppo2.Text = StringTable.Get(70738);
            }
        }
    }

}
