/*
 * Shows a borderless login dialog that fills its texts from resources and checks the entered name
 * and password before a video download. On Load, the labels and button get localized texts, and
 * larger fonts when the language code is "hi". Login trims both fields and rejects either one if
 * it is empty. It then tests the pair with a new VideoDownloadHelper against the video URL of the
 * VideoDownloader set on the form. On success it copies the credentials to Program.oYoutube and to
 * that downloader's own helper, then closes. Every handler logs its exceptions to
 * Program.oErrorLog instead of letting them escape.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Resources;

namespace YouTubeDownloader
{
    public partial class frmCredentials: Form
    {
        /// <summary>
        /// Must be set before Login is clicked, because btnSave_Click reads its Videourl and
        /// oVideoDownloadHelper. If it is null, the exception is caught and logged and the dialog
        /// stays open.
        /// </summary>
        public VideoDownloader VideoDownloaderobj { get { return m_VideoDownloaderobj; } set { m_VideoDownloaderobj = value; } }
        private VideoDownloader m_VideoDownloaderobj;
        

        public frmCredentials()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Replaces the designer's placeholder texts with resource strings, passing "Youtube" as
        /// the format argument. If a step throws, the rest is skipped, the error is logged and the
        /// form shows the texts set up to that point.
        /// </summary>
        private void frmCredentials_Load(object sender, EventArgs e)
        {
            try
            {
                this.Text = Program.GetAssemblyTitle();                
                lblMainHeading.Text = String.Format(Properties.Resources.Credential_heading, "Youtube");
                lblSubheading.Text =String.Format(Properties.Resources.Credential_subheading, "Youtube");
                lblUsername.Text = Properties.Resources.Credential_Username;
                lblPassword.Text =  Properties.Resources.Credential_Password;
                btnSave.Text = Properties.Resources.Credential_login;
                // The empty label3 has no width; Mono's X11 driver leaves such a window on top and
                // stacks the header picture right under it, over btnClose, which then gets no
                // click. At the back of the z-order it leaves the others in their order.
                label3.SendToBack();
                this.BringToFront();
                // Keeps each font's family and style but sets its size to 15 px. For example,
                // btnSave grows from 14 to 15 px and lblMainHeading shrinks from 16 px bold to 15
                // px bold.
                if (Program.sLanguageCode == "hi")
                {
                    btnSave.Font = new System.Drawing.Font(btnSave.Font.FontFamily, 15F, btnSave.Font.Style, System.Drawing.GraphicsUnit.Pixel);
                    label3.Font = new System.Drawing.Font(label3.Font.FontFamily, 15F, label3.Font.Style, System.Drawing.GraphicsUnit.Pixel);
                    lblMainHeading.Font = new System.Drawing.Font(lblMainHeading.Font.FontFamily, 15F, lblMainHeading.Font.Style, System.Drawing.GraphicsUnit.Pixel);
                    lblPassword.Font = new System.Drawing.Font(lblPassword.Font.FontFamily, 15F, lblPassword.Font.Style, System.Drawing.GraphicsUnit.Pixel);
                    lblSubheading.Font = new System.Drawing.Font(lblSubheading.Font.FontFamily, 15F, lblSubheading.Font.Style, System.Drawing.GraphicsUnit.Pixel);
                    lblUsername.Font = new System.Drawing.Font(lblUsername.Font.FontFamily, 15F, lblUsername.Font.Style, System.Drawing.GraphicsUnit.Pixel);
                    lblMainHeading.Text = String.Format(Properties.Resources.Credential_heading, "Youtube");
                    lblSubheading.Text = String.Format(Properties.Resources.Credential_subheading, "Youtube");

                }
                
            }
            catch (Exception oException)
            {
                Program.oErrorLog.Write("frmCredentials_Load", oException.Message, "frmCredentials");
            }

        }

      
        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // Both values start empty, so a blank box stays empty. Only spaces are trimmed, so
                // "  bob  " becomes "bob" while tabs stay, and a password made only of spaces ends
                // up empty and is rejected below.
                string sUserId = string.Empty, sPassword = string.Empty;
                if (!string.IsNullOrEmpty(txtUser.Text))
                {
                    sUserId = txtUser.Text;
                    sUserId = sUserId.Trim(new char[] { ' ' });
                }
                if (!string.IsNullOrEmpty(txtpassword.Text))
                {
                    sPassword = txtpassword.Text;
                    sPassword = sPassword.Trim(new char[] { ' ' });
                }
                // The user name is checked first, so when both fields are empty only its message
                // shows. Each failed check returns with the dialog still open.
                if (string.IsNullOrEmpty(sUserId))
                {
                    MessageBox.Show(Properties.Resources.Credential_Userempty, Program.sApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                if (string.IsNullOrEmpty(sPassword))
                {
                    MessageBox.Show(Properties.Resources.Credential_passwordempty, Program.sApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                // The wait cursor covers the blocking TryLogin call, and the finally block
                // restores it even if that call throws.
                Cursor.Current = Cursors.WaitCursor;
                // These are stored before the check, so they stay on Program.oYoutube even when
                // TryLogin returns false.
                Program.oYoutube.Username = sUserId;
                Program.oYoutube.Password = sPassword;
                // A separate helper runs the login test. The downloader's own helper is updated
                // only after a successful test.
                VideoDownloadHelper oVideoDownloadHelper = new VideoDownloadHelper();
                oVideoDownloadHelper.DownloadLocation = Program.sLocation;
                oVideoDownloadHelper.UserId = sUserId;
                oVideoDownloadHelper.UserPass = sPassword;
                bool bValidCredentials = oVideoDownloadHelper.TryLogin(VideoDownloaderobj.Videourl, Program.sHelperPath);
                Cursor.Current = Cursors.Default;
                if (bValidCredentials == false)
                {
                    MessageBox.Show(Properties.Resources.Credential_invalid, Program.sApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                Program.oYoutube.HelperAuthenticated = true;

                // When the downloader has no helper yet, only Program.oYoutube keeps the
                // credentials.
                if (this.VideoDownloaderobj.oVideoDownloadHelper != null)
                {
                    this.VideoDownloaderobj.oVideoDownloadHelper.UserId = sUserId;
                    this.VideoDownloaderobj.oVideoDownloadHelper.UserPass = sPassword;
                    this.VideoDownloaderobj.oVideoDownloadHelper.UseAuthentication = true;
                }

                // Only a successful login closes the dialog, so after a failure the user can try
                // again.
                this.Close();
            }
            catch (Exception oException)
            {
                Program.oErrorLog.Write("btnSave_Click", oException.Message, "frmCredentials");
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Wired to btnClose. It closes the dialog without changing any stored credentials.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                this.Close();
            }
            catch (Exception oException)
            {
                Program.oErrorLog.Write("btnCancel_Click", oException.Message, "frmCredentials");
            }
        }
    } 
}
