using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace YouTubeDownloader
{
    /// <summary>
    /// The vendor's message pop-up: lists the recommended links the caller read from the message
    /// service (oRecommendUrlList); each opens in the browser.
    /// </summary>
    public class frmMessage : frmPlainScreen
    {
        #region Fields

        /// <summary>The recommended links to show.</summary>
        public List<string> oRecommendUrlList;

        #endregion

        #region Constructors

        /// <summary>Lays out the pop-up's heading and Close.</summary>
        public frmMessage() : this("Message", "Recommended for you:")
        {
        }

        /// <summary>Lays out a link list screen with the given caption and heading.</summary>
        protected frmMessage(string sCaption, string sHeading) : base(sCaption, 340, 220)
        {
            AddText(sHeading, 12, 20);
            CancelButton = AddButton("Close", ClientSize.Width - 122, 182, delegate { Close(); });
            Load += frmMessage_Load;
        }

        #endregion

        #region Events

        /// <summary>Adds one link per recommended URL.</summary>
        private void frmMessage_Load(object sender, EventArgs e)
        {
            try
            {
                int nTop = 38;
                foreach (string sUrl in oRecommendUrlList ?? new List<string>())
                {
                    LinkLabel oLink = new LinkLabel();
                    oLink.Text = sUrl;
                    oLink.SetBounds(12, nTop, ClientSize.Width - 24, 20);
                    oLink.LinkClicked += delegate { OpenUrl(sUrl.StartsWith("http") ? sUrl : "https://" + sUrl); };
                    Controls.Add(oLink);
                    nTop += 22;
                    if (nTop > 160)
                        break;
                }
            }
            catch (Exception ex)
            {
                oErrorLog.Write("frmMessage_Load", ex.Message);
            }
        }

        #endregion
    }
}
