using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Win32;

namespace YouTubeDownloader
{
    /// <summary>
    /// The settings Program keeps: save location, default quality, max active downloads (fixed at
    /// the trial's limit while unregistered), proxy, language, close to tray and auto update. OK
    /// stores them in Program and saves them (Program.SaveSettings; the language as the main
    /// window's language menu saves it).
    /// </summary>
    public class frmSettings : frmPlainScreen
    {
        #region Fields

        /// <summary>Quality names as Program.sQuality stores them.</summary>
        private static readonly string[] sQualities = { "Best Available", "8k", "4k", "Highres", "HD 1080", "HD 720", "Large", "Medium", "Small" };

        /// <summary>Language codes the language menu of the main window offers.</summary>
        private static readonly string[] sLanguageCodes = { "en", "da", "nl", "hi", "fi", "fr", "de", "it", "no", "pt", "es", "sv", "ru", "ja", "zh-CHS", "zh-CHT", "tr", "pl" };

        private TextBox txtLocation;
        private ComboBox cmbQuality;
        private ComboBox cmbMaxActive;
        private CheckBox chkUseProxy;
        private TextBox txtAddress;
        private NumericUpDown numPort;
        private ComboBox cmbLanguage;
        private CheckBox chkCloseToTray;
        private CheckBox chkAutoUpdate;

        #endregion

        #region Constructor

        /// <summary>Lays out the settings and fills them from Program.</summary>
        public frmSettings() : base("Settings", 470, 370)
        {
            try
            {
                txtLocation = AddField("Save videos to", new TextBox(), 14);
                // Narrowed by 40 px to make room for the 36 px browse button at Width - 48, with 4
                // px between them.
                txtLocation.Width -= 40;
                AddButton("...", ClientSize.Width - 48, 12, btnBrowse_Click).Width = 36;
                cmbQuality = AddField("Video quality", new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList }, 50);
                cmbMaxActive = AddField("Max active downloads", new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList }, 86);
                chkUseProxy = AddField("Proxy", new CheckBox { Text = "Use a proxy server" }, 122);
                txtAddress = AddField("Proxy address", new TextBox(), 158);
                numPort = AddField("Proxy port", new NumericUpDown { Maximum = 65535 }, 194);
                cmbLanguage = AddField("Language", new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList }, 230);
                chkCloseToTray = AddField("On close", new CheckBox { Text = "Keep running in the system tray" }, 266);
                chkAutoUpdate = AddField("Updates", new CheckBox { Text = "Check for updates automatically" }, 302);
                AcceptButton = AddButton("OK", ClientSize.Width - 244, 334, btnOK_Click);
                CancelButton = AddButton("Cancel", ClientSize.Width - 122, 334, delegate { Close(); });

                txtLocation.Text = Program.sLocation;
                cmbQuality.Items.AddRange(sQualities);
                // A stored quality not in the list gives -1, which is clamped to 0, "Best
                // Available".
                cmbQuality.SelectedIndex = Math.Max(0, Array.IndexOf(sQualities, Program.sQuality));
                cmbMaxActive.DisplayMember = "Value";
                cmbMaxActive.ValueMember = "Key";
                // DisplayMember and ValueMember are set before the data source so the items bind
                // with them. The Key is the stored count and the Value is the text shown.
                cmbMaxActive.DataSource = new BindingSource(Program.oMaxActiveValues, null);
                cmbMaxActive.SelectedValue = Program.nMaxActiveDownload;
                // While unregistered the box only shows the current limit. The OK handler also
                // skips it then, so the limit is never changed from here.
                cmbMaxActive.Enabled = Program.bRegistered;
                chkUseProxy.Checked = Program.bUseProxy;
                txtAddress.Text = Program.sAddress;
                // NumericUpDown throws when Value leaves its 0 to 65535 range, so a stored port
                // outside it is clamped.
                numPort.Value = Math.Max(0, Math.Min(65535, Program.nPort));
                cmbLanguage.Items.AddRange(sLanguageCodes);
                // An unknown stored language code falls back to index 0, "en".
                cmbLanguage.SelectedIndex = Math.Max(0, Array.IndexOf(sLanguageCodes, Program.sLanguageCode));
                chkCloseToTray.Checked = Program.bCloseToSystemTray;
                chkAutoUpdate.Checked = Program.bAutoUpdate;
            }
            catch (Exception ex)
            {
                oErrorLog.Write("frmSettings", ex.Message);
            }
        }

        #endregion

        #region Events

        /// <summary>Lets the user pick the save folder.</summary>
        private void btnBrowse_Click(object sender, EventArgs e)
        {
            try
            {
                using (FolderBrowserDialog oDialog = new FolderBrowserDialog())
                {
                    oDialog.SelectedPath = txtLocation.Text;
                    if (oDialog.ShowDialog(this) == DialogResult.OK)
                        txtLocation.Text = oDialog.SelectedPath;
                }
            }
            catch (Exception ex)
            {
                oErrorLog.Write("btnBrowse_Click", ex.Message);
            }
        }

        /// <summary>
        /// Stores the settings in Program and the registry and closes; a language change takes effect
        /// after a restart, as the main window's language menu says.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                // An empty or blank folder stops OK before any setting is changed.
                if (string.IsNullOrEmpty(txtLocation.Text.Trim()))
                {
                    MessageBox.Show("Please choose the folder to save videos to.", Program.sApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                // The new code is only written to the registry below. Program.sLanguageCode keeps
                // the running language, which is why the comparison here is the only place a
                // change is detected.
                string sLanguageCode = Convert.ToString(cmbLanguage.SelectedItem);
                bool bLanguageChanged = sLanguageCode != Program.sLanguageCode;

                Program.sLocation = txtLocation.Text.Trim();
                Program.sQuality = Convert.ToString(cmbQuality.SelectedItem);
                if (Program.bRegistered && cmbMaxActive.SelectedValue != null)
                    Program.nMaxActiveDownload = Convert.ToInt32(cmbMaxActive.SelectedValue);
                Program.bUseProxy = chkUseProxy.Checked;
                Program.sAddress = txtAddress.Text.Trim();
                // The port box has no decimals and is capped at 65535, so the conversion always
                // fits an int.
                Program.nPort = Convert.ToInt32(numPort.Value);
                Program.bCloseToSystemTray = chkCloseToTray.Checked;
                Program.bAutoUpdate = chkAutoUpdate.Checked;

                // The settings Program keeps are saved before the language value is written
                // separately.
                Program.SaveSettings();
                // CreateSubKey opens the key or creates it if absent, so the write also works on a
                // first run.
                using (RegistryKey oKey = Registry.CurrentUser.CreateSubKey(Program.sRegistryLocation))
                    oKey.SetValue("Language", sLanguageCode);
                if (bLanguageChanged)
                    MessageBox.Show("The new language takes effect the next time the program starts.", Program.sApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                Close();
            }
            catch (Exception ex)
            {
                oErrorLog.Write("btnOK_Click", ex.Message);
            }
        }

        #endregion
    }
}
