using System;
using System.Windows.Forms;

namespace YouTubeDownloader
{
    /// <summary>
    /// Registration: the user enters a licence key, which is sent to the vendor's licence service;
    /// the program registers only when the service accepts it. Buy Now opens the purchase page.
    /// </summary>
    public class frmRegister : frmPlainScreen
    {
        #region Fields

        /// <summary>True when the key box is filled with a free key handed over by the caller (sTempRegKey).</summary>
        public bool bFreeKey;

        /// <summary>A key the caller hands over to be filled in (the free key of the offer).</summary>
        public string sTempRegKey = string.Empty;

        /// <summary>0 opens the plain dialog, 2 the one for an expired trial.</summary>
        private int nState;

        private TextBox txtKey;

        #endregion

        #region Constructors

        /// <summary>Opens the plain register dialog.</summary>
        public frmRegister() : this(0)
        {
        }

        /// <summary>Opens the register dialog in the given state (2: the trial has expired).</summary>
        public frmRegister(int nState) : base("Register", 460, 170)
        {
            try
            {
                this.nState = nState;
                AddText(nState == 2 ? "Your trial period has expired. Enter your licence key to keep using all features."
                                    : "Enter the licence key you received after your purchase.", 12, 40);
                txtKey = AddField("Licence key", new TextBox(), 62);
                AcceptButton = AddButton("Register", ClientSize.Width - 366, 126, btnRegister_Click);
                AddButton("Buy Now", ClientSize.Width - 244, 126, delegate { OpenUrl(GetPurchaseUrl("app_register")); });
                CancelButton = AddButton("Cancel", ClientSize.Width - 122, 126, delegate { Close(); });
                Load += frmRegister_Load;
            }
            catch (Exception ex)
            {
                oErrorLog.Write("frmRegister", ex.Message);
            }
        }

        #endregion

        #region Events

        /// <summary>Fills in the free key the caller handed over.</summary>
        private void frmRegister_Load(object sender, EventArgs e)
        {
            try
            {
                if (bFreeKey && !string.IsNullOrEmpty(sTempRegKey))
                    txtKey.Text = sTempRegKey;
            }
            catch (Exception ex)
            {
                oErrorLog.Write("frmRegister_Load", ex.Message);
            }
        }

        /// <summary>Has the licence service check the key (Program.VerifyRegistration); registers only on its positive answer.</summary>
        private void btnRegister_Click(object sender, EventArgs e)
        {
            try
            {
                string sKey = txtKey.Text.Trim();
                if (string.IsNullOrEmpty(sKey))
                {
                    MessageBox.Show("Please enter your licence key.", Program.sApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                Cursor = Cursors.WaitCursor;
                bool bValid = Program.VerifyRegistration(sKey);
                Cursor = Cursors.Default;
                if (!bValid)
                {
                    MessageBox.Show("The licence key could not be verified. Please check the key and your internet connection.", Program.sApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                Program.SaveRegistrationKey(sKey);
                Program.bRegistered = true;
                Program.bExpired = false;
                MessageBox.Show("Thank you for registering. All features are now available.", Program.sApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                Close();
            }
            catch (Exception ex)
            {
                Cursor = Cursors.Default;
                oErrorLog.Write("btnRegister_Click", ex.Message);
            }
        }

        #endregion
    }
}
