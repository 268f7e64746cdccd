using System;
using System.Windows.Forms;
namespace FastScreenRecorder
{
    public partial class frmMain : System.Windows.Forms.Form
    {
        private void btnSpeakerBtn_Click(object sender, EventArgs e)
        {
            try
            {
                Program.bRecordSpeaker = !Program.bRecordSpeaker;
                SetSpeakerState();
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("btnSpeakerBtn_Click", ex.Message, "frmMain");
            }
        }

        private void btnMicrophoneIcon_Click(object sender, EventArgs e)
        {
            try
            {
                Program.bRecordMic = !Program.bRecordMic;
                SetMicState();
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("btnMicrophoneIcon_Click", ex.Message, "frmMain");
            }
        }

        private void btnMicrophoneBtn_Click(object sender, EventArgs e)
        {
            try
            {
                Program.bRecordMic = !Program.bRecordMic;
                SetMicState();
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("btnMicrophoneBtn_Click", ex.Message, "frmMain");
            }
        }

        private void chkStop_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (!bLoadComplete) { return; }
                if (!Program.bRegistered)
                {
                    if (chkStop.Checked == true)
                    {
                        MessageBox.Show(Properties.Resources.Main_FeatureInRegistered, Program.sAppTitle);
                        chkStop.Checked = false;
                    }
                    return;
                }
                if (chkStop.Checked == true)
                {
                    Program.bStopRecordingAfter = true;
                    bTempStopAfter = true;
                }
                else
                {
                    Program.bStopRecordingAfter = false;
                    bTempStopAfter = false;
                }
                SetStopRecState();
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("chkStop_CheckedChanged", ex.Message, "frmMain");
            }
        }

        private void btnStopRecIcon_Click(object sender, EventArgs e)
        {
            try
            {
                if (!Program.bRegistered)
                {
                    if (Program.bStopRecordingAfter == false)
                    {
                        MessageBox.Show(Properties.Resources.Main_FeatureInRegistered, Program.sAppTitle);
                    }
                    return;
                }
                if (Program.bStopRecordingAfter == true)
                {
                    chkStop.Checked = false;
                }
                else
                {
                    chkStop.Checked = true;
                }
                SetStopRecState();
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("btnStopRecIcon_Click", ex.Message, "frmMain");
            }
        }

        private void btnRecordIcon_Click(object sender, EventArgs e)
        {
            try
            {
                StartRecording();
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("btnRecordIcon_Click", ex.Message, "frmMain");
            }
        }

        private void btnRecordBtn_Click(object sender, EventArgs e)
        {
            try
            {
                StartRecording();
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("btnRecordBtn_Click", ex.Message, "frmMain");
            }
        }

        public void UpdateCustomResolution(int nWidth, int nHeight, int nLeft, int nTop)
        {
            try
            {
                nTxtWidth.Value = nWidth;
                nTxtHeight.Value = nHeight;
                Program.nSelectedResWidth = nWidth;
                Program.nSelectedResHeight = nHeight;
                Program.nOffSetX = nLeft;
                Program.nOffsetY = nTop;

                Program.nCustomOffSetX = Program.nOffSetX;
                Program.nCustomOffsetY = Program.nOffsetY;
                Program.nCustomResWidth = Program.nSelectedResWidth;
                Program.nCustomResHeight = Program.nSelectedResHeight;

            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("UpdateCustomResolution", ex.Message, "frmMain");
            }

        }

        private void nTxtWidth_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                UpdateCustomArea();
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("nTxtWidth_ValueChanged", ex.Message, "frmMain");
            }
        }

        private void nTxtHeight_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                UpdateCustomArea();
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("nTxtHeight_ValueChanged", ex.Message, "frmMain");
            }
        }

        private void UpdateCustomArea()
        {
            try
            {
                //this will trigger when user change width or height nuericupdown
                //because we can't disable validation causing it unstable across these events
                //so we will used bSkipCustomArea here
                if (bSkipCustomArea == false)
                {
                    if (!Program.bFullScreen)
                    {
                        Program.nCustomResWidth = (int)nTxtWidth.Value;
                        Program.nCustomResHeight = (int)nTxtHeight.Value;
                    }
                    if (oAreaSelection != null)
                    {
                        oAreaSelection.ChangeResolution((int)nTxtWidth.Value
                            , (int)nTxtHeight.Value);
                    }
                }

            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("UpdateCustomArea", ex.Message, "frmMain");
            }
        }

        private void btnSpeakerOptions_Click(object sender, EventArgs e)
        {
            try
            {
                for (int i = 0; i < mnuSpeaker.Items.Count; i++)
                {
                    if (mnuSpeaker.Items[i].GetType().Name == "ToolStripMenuItem")
                    {
                        ToolStripMenuItem oMnu = (ToolStripMenuItem)mnuSpeaker.Items[i];
                        if (Program.sSelectedSpeakerDevice == Convert.ToString(oMnu.Tag))
                        {
                            oMnu.BackColor = System.Drawing.Color.BurlyWood;
                        }
                        else
                        {
                            oMnu.BackColor = System.Drawing.Color.White;
                        }
                    }
                }
                mnuSpeaker.Show(btnSpeakerOptions, new System.Drawing.Point(0, btnSpeakerOptions.Height + 2));

            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("btnSpeakerOptions_Click", ex.Message, "frmMain");
            }
        }

        private void btnMicOptions_Click(object sender, EventArgs e)
        {
            try
            {
                for (int i = 0; i < mnuMic.Items.Count; i++)
                {
                    if (mnuMic.Items[i].GetType().Name == "ToolStripMenuItem")
                    {
                        ToolStripMenuItem oMnu = (ToolStripMenuItem)mnuMic.Items[i];
                        if (Program.sSelectedMicDevice == Convert.ToString(oMnu.Tag))
                        {
                            oMnu.BackColor = System.Drawing.Color.BurlyWood;
                        }
                        else
                        {
                            oMnu.BackColor = System.Drawing.Color.White;
                        }
                    }
                }
                mnuMic.Show(btnMicOptions, new System.Drawing.Point(0, btnMicOptions.Height + 2));

            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("btnMicOptions_Click", ex.Message, "frmMain");
            }
        }

        private void nTxtWidth_Validated(object sender, EventArgs e)
        {
            try
            {
                CorrectWidth();
                if (oAreaSelection != null)
                {
                    oAreaSelection.ReCalculateLeftPos((int)nTxtWidth.Value);
                }

            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("nTxtWidth_Validated", ex.Message, "frmMain");
            }
        }

        private void CorrectWidth()
        {
            try
            {
                if (!Program.bFullScreen)
                {
                    Int32 newValue = Convert.ToInt32(nTxtWidth.Value);
                    if (newValue % 2 != 0)
                    {
                        newValue += 1;
                        if (newValue > Program.GetPrimaryBoundsWidth())
                        {
                            newValue = Program.GetPrimaryBoundsWidth();
                        }

                        if (newValue % 2 != 0)
                        {//if still odd, reduce 1 pixel
                            newValue -= 1;
                        }

                        nTxtWidth.Value = newValue;
                    }

                }

            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("CorrectWidth", ex.Message, "frmMain");
            }
        }

        private void nTxtHeight_Validated(object sender, EventArgs e)
        {
            try
            {
                CorrectHeight();
                if (oAreaSelection != null)
                {
                    oAreaSelection.ReCalculateTopPos((int)nTxtHeight.Value);
                }

            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("nTxtHeight_Validated", ex.Message, "frmMain");
            }
        }

        private void CorrectHeight()
        {
            try
            {
                if (!Program.bFullScreen)
                {
                    Int32 newValue = Convert.ToInt32(nTxtHeight.Value);
                    if (newValue % 2 != 0)
                    {
                        newValue += 1;
                        if (newValue > Program.GetPrimaryBoundsHeight())
                        {
                            newValue = Program.GetPrimaryBoundsHeight();
                        }

                        if (newValue % 2 != 0)
                        {//if still odd, reduce 1 pixel
                            newValue -= 1;
                        }

                        nTxtHeight.Value = newValue;
                    }

                }
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("CorrectHeight", ex.Message, "frmMain");
            }
        }

        private void mnuPresetResItems_Click(object sender, EventArgs e)
        {
            try
            {
                ToolStripMenuItem oMnu = (ToolStripMenuItem)sender;
                string sDimension = oMnu.Text;
                if (!string.IsNullOrEmpty(sDimension))
                {
                    string[] sSize = sDimension.Split(new string[] { "x" }, StringSplitOptions.None);
                    Int32 nNewWidth = Convert.ToInt32(sSize[0]);
                    Int32 nNewHeight = Convert.ToInt32(sSize[1]);

                    //change the radio button to custom
                    if (!rdCustom.Checked)
                    {
                        bSkipCustomArea = true;
                        rdCustom.Checked = true;
                        bSkipCustomArea = false;
                    }

                    //put the new resolution to other variables
                    Program.nSelectedResWidth = nNewWidth;
                    Program.nSelectedResHeight = nNewHeight;
                    Program.nOffSetX = (Program.GetPrimaryBoundsWidth() - nNewWidth) / 2;
                    Program.nOffsetY = (Program.GetPrimaryBoundsHeight() - nNewHeight) / 2;

                    Program.nCustomOffSetX = Program.nOffSetX;
                    Program.nCustomOffsetY = Program.nOffsetY;
                    Program.nCustomResWidth = Program.nSelectedResWidth;
                    Program.nCustomResHeight = Program.nSelectedResHeight;
                    //refresh the area selection if it visible
                    ShowAreaSelection();

                    bSkipCustomArea = true;
                    nTxtWidth.Value = nNewWidth;
                    nTxtHeight.Value = nNewHeight;
                    bSkipCustomArea = false;
                    if (oAreaSelection != null)
                    {
                        oAreaSelection.ChangeResolution(nNewWidth, nNewHeight, Program.nOffSetX, Program.nOffsetY);
                    }

                }



            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("mnuPresetResItems_Click", ex.Message, "frmMain");
            }
        }

        private void btnPresetResolution_Click(object sender, EventArgs e)
        {
            try
            {
                mnuSizes.Show(btnPresetResolution, new System.Drawing.Point(0, btnPresetResolution.Height + 2));

            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("btnPresetResolution_Click", ex.Message, "frmMain");
            }
        }

        private void btnSettings_Click(object sender, EventArgs e)
        {
            try
            {
                if (!bExpanded)
                {
                    bExpanded = true;
                    btnSettings.AdvancedImageSettings[0].ImageNormal = Properties.Resources.up_arrow_active;
                    btnSettings.AdvancedImageSettings[0].ImageTop = 6; //for alignments
                    this.Height = 322;
                    lblBottom.Top = 321;
                    lblLeft.Height = 322;
                    lblRight.Height = 322;
                    pnlOtherSettings.Visible = true;
                }
                else
                {
                    bExpanded = false;
                    btnSettings.AdvancedImageSettings[0].ImageNormal = Properties.Resources.drop_arrow;
                    btnSettings.AdvancedImageSettings[0].ImageTop = 4; //for alignments
                    this.Height = 162;
                    lblBottom.Top = 161;
                    lblLeft.Height = 162;
                    lblRight.Height = 162;
                    pnlOtherSettings.Visible = false;
                }
                btnSettings.Refresh();
                if (am != null)
                {
                    am(this);//triggering area selection sizes when applying new height and width
                }
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("btnSettings_Click", ex.Message, "frmMain");
            }
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(txtLocation.Text))
                {
                    folderBrowserDialog1.SelectedPath = txtLocation.Text;
                }
                else
                {
                    folderBrowserDialog1.SelectedPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal); ;
                }
                folderBrowserDialog1.ShowNewFolderButton = true;
                folderBrowserDialog1.Description = "Select Folder";
                DialogResult result = folderBrowserDialog1.ShowDialog(this);
                if (result == DialogResult.OK)
                {
                    txtLocation.Text = folderBrowserDialog1.SelectedPath;
                }
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("btnBrowse_Click", ex.Message, "frmMain");
            }
        }

        private void txtStartStop_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
               shortcutkeytextbox_keydown(txtStartStop, e, ref sTempStartStopShortcutDisplay, ref nTempStartStopShortcutModifier, ref nTempStartStopShortcutKey);
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("txtStartStop_KeyDown", ex.Message, "frmMain");
            }
        }

        private void txtPauseResume_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                shortcutkeytextbox_keydown(txtPauseResume, e, ref sTempPauseResumeShortcutDisplay, ref nTempPauseResumeShortcutModifier, ref nTempPauseResumeShortcutKey);
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("txtPauseResume_KeyDown", ex.Message, "frmMain");
            }
        }
    }
}
