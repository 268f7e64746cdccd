/*
 * Confirms an update, filling the heading, update message and version labels in the constructor
 * from Program.sProductFullName and Application.ProductVersion through format resources.
 */
using System;
using System.Windows.Forms;

namespace YouTubeDownloader
{
    public partial class frmUpdated : Form
    {
        public frmUpdated()
        {
            InitializeComponent();
            lblMainHeading.Text = Program.sProductFullName;
            lblUpdateText.Text = string.Format(YouTubeDownloader.Properties.Resources.Updated_Success, Program.sProductFullName);
            lblUpdateText2.Text = string.Format(YouTubeDownloader.Properties.Resources.Main_VersionString, Application.ProductVersion);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            try
            {
                Close();
            }
            catch (Exception ex)
            {
                // Unlike frmTrial, a failed close is logged rather than silently ignored.
                Program.oErrorLog.Write("btnClose_Click", ex.Message, "frmUpdated");
            }
        }
    }
}
