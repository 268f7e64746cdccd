using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Net;
using System.Windows.Forms;

namespace YouTubeDownloader
{
    /// <summary>
    /// Sends the addresses of failed downloads (UrlListToSubmit, id to URL) or, with ShowSubmit, only
    /// the user's feedback to the vendor's report service. SubmitSuccess and SubmittedIds tell the
    /// caller what was sent.
    /// </summary>
    public class frmReportError : frmPlainScreen
    {
        #region Fields

        /// <summary>The vendor's report service.</summary>
        private const string sReportServiceUrl = "https://vendor.example/app/report";

        /// <summary>True to send feedback only (no list of failed URLs).</summary>
        public bool ShowSubmit;
        /// <summary>Failed downloads to report: downloader id to video URL.</summary>
        public Dictionary<string, string> UrlListToSubmit;
        /// <summary>True once the report service has accepted the report.</summary>
        public bool SubmitSuccess;
        /// <summary>Ids of the downloads whose URLs were sent.</summary>
        public List<string> SubmittedIds = new List<string>();

        private Label lblIntro;
        private CheckedListBox lstUrls;
        private TextBox txtEmail;
        private TextBox txtComments;

        #endregion

        #region Constructor

        /// <summary>Lays out the URL list, e-mail and comments, Submit and Cancel.</summary>
        public frmReportError() : base("Report a problem", 480, 330)
        {
            try
            {
                lblIntro = AddText("These downloads failed. Send their addresses to support:", 12, 20);
                lstUrls = new CheckedListBox();
                lstUrls.CheckOnClick = true;
                lstUrls.SetBounds(12, 34, ClientSize.Width - 24, 110);
                Controls.Add(lstUrls);
                txtEmail = AddField("Your e-mail (optional)", new TextBox(), 156);
                AddText("Comments", 188, 18);
                txtComments = new TextBox();
                txtComments.Multiline = true;
                txtComments.SetBounds(12, 208, ClientSize.Width - 24, 76);
                Controls.Add(txtComments);
                AddButton("Submit", ClientSize.Width - 244, 294, btnSubmit_Click);
                CancelButton = AddButton("Cancel", ClientSize.Width - 122, 294, delegate { Close(); });
                Load += frmReportError_Load;
            }
            catch (Exception ex)
            {
                oErrorLog.Write("frmReportError", ex.Message);
            }
        }

        #endregion

        #region Events

        /// <summary>Lists the failed URLs, all checked; feedback-only hides the list.</summary>
        private void frmReportError_Load(object sender, EventArgs e)
        {
            try
            {
                if (ShowSubmit || UrlListToSubmit == null)
                {
                    Text = "Submit feedback";
                    lblIntro.Text = "Tell us what you think or what went wrong:";
                    lstUrls.Visible = false;
                    return;
                }
                foreach (KeyValuePair<string, string> oItem in UrlListToSubmit)
                    lstUrls.Items.Add(new KeyValuePair<string, string>(oItem.Key, oItem.Value), true);
                lstUrls.DisplayMember = "Value";
            }
            catch (Exception ex)
            {
                oErrorLog.Write("frmReportError_Load", ex.Message);
            }
        }

        /// <summary>Posts the report; on the service's acceptance records what was sent and closes.</summary>
        private void btnSubmit_Click(object sender, EventArgs e)
        {
            try
            {
                List<string> oIds = new List<string>();
                List<string> oUrls = new List<string>();
                foreach (KeyValuePair<string, string> oItem in lstUrls.CheckedItems)
                {
                    oIds.Add(oItem.Key);
                    oUrls.Add(oItem.Value);
                }
                if (oUrls.Count == 0 && txtComments.Text.Trim().Length == 0)
                {
                    MessageBox.Show("Please choose a download to report or write a comment.", Program.sApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                using (WebClient oClient = new WebClient())
                {
                    if (Program.bUseProxy)
                        oClient.Proxy = new WebProxy(Program.sAddress, Program.nPort);
                    NameValueCollection oValues = new NameValueCollection();
                    oValues.Add("product", Program.sApplicationProductWithoutSpace);
                    oValues.Add("version", Application.ProductVersion);
                    oValues.Add("email", txtEmail.Text.Trim());
                    oValues.Add("comments", txtComments.Text.Trim());
                    oValues.Add("urls", string.Join("\n", oUrls.ToArray()));
                    oClient.UploadValues(sReportServiceUrl, oValues);
                }
                SubmitSuccess = true;
                SubmittedIds = oIds;
                MessageBox.Show("Thank you. Your report has been sent.", Program.sApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                Close();
            }
            catch (Exception ex)
            {
                oErrorLog.Write("btnSubmit_Click", ex.Message);
                MessageBox.Show("The report could not be sent. Please check your internet connection.", Program.sApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        #endregion
    }
}
