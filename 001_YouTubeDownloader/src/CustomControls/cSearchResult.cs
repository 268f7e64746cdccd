using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Text.RegularExpressions;
using System.Web;
using System.Windows.Forms;

namespace YouTubeDownloader.CustomControls
{
    /// <summary>
    /// The Search tab's panel: a search box, and the results of the video site's search page as
    /// cVideoInfo tiles whose Download button raises DownloadVideo. Full Window opens the same search
    /// in frmSearchVideo.
    /// </summary>
    public class cSearchResult : UserControl
    {
        #region Events and fields

        /// <summary>Handlers set bSuccess when the video was added to the downloads.</summary>
        public delegate void delDownloadVideo(object sender, string sVideoUrl, ref bool bSuccess);
        /// <summary>Raised by a result tile's Download button.</summary>
        public event delDownloadVideo DownloadVideo;

        /// <summary>The main window, which frmSearchVideo starts its downloads through.</summary>
        public frmMain ofrmMain;

        /// <summary>A result link of the search page: its tag (href with v=, title attribute) and text.</summary>
        private const string sResultPattern = "<a\\b([^>]*yt-uix-tile-link[^>]*)>(.*?)</a>";

        private cErrorLog oErrorLog = new cErrorLog();
        private TextboxWithWaterMark txtSearch;
        private Button btnSearch;
        private LinkLabel lnkFullWindow;
        private Label lblStatus;
        private FlowLayoutPanel flpResults;
        private BackgroundWorker bgSearch;

        #endregion

        #region Constructor

        /// <summary>Lays out the search bar and the results area.</summary>
        public cSearchResult()
        {
            oErrorLog.ClassName = "cSearchResult";
            oErrorLog.DisableLogging = Program.DisableLogging;

            Panel pTop = new Panel { Dock = DockStyle.Top, Height = 40 };
            txtSearch = new TextboxWithWaterMark { WatermarkText = "Search videos", Left = 10, Top = 9, Width = 360 };
            txtSearch.KeyDown += delegate (object sender, KeyEventArgs e) { if (e.KeyCode == Keys.Enter) SearchVideo(txtSearch.Text); };
            btnSearch = new Button { Text = "Search", Left = 378, Top = 7, Width = 90, Height = 26 };
            btnSearch.Click += delegate { SearchVideo(txtSearch.Text); };
            lnkFullWindow = new LinkLabel { Text = "Full window", Left = 480, Top = 12, AutoSize = true };
            lnkFullWindow.LinkClicked += lnkFullWindow_LinkClicked;
            lblStatus = new Label { Left = 580, Top = 12, Width = 180 };
            pTop.Controls.AddRange(new Control[] { txtSearch, btnSearch, lnkFullWindow, lblStatus });

            flpResults = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true };
            Controls.Add(flpResults);
            Controls.Add(pTop);

            bgSearch = new BackgroundWorker();
            bgSearch.DoWork += bgSearch_DoWork;
            bgSearch.RunWorkerCompleted += bgSearch_RunWorkerCompleted;
        }

        #endregion

        #region Search

        /// <summary>Searches the video site for sText (kept as Program.sLastSearch) and lists the results.</summary>
        public void SearchVideo(string sText)
        {
            try
            {
                if (string.IsNullOrEmpty(sText) || bgSearch.IsBusy)
                    return;
                Program.sLastSearch = txtSearch.Text = sText;
                lblStatus.Text = "Searching...";
                bgSearch.RunWorkerAsync(Program.sGoogleUrl + HttpUtility.UrlEncode(sText));
            }
            catch (Exception ex)
            {
                oErrorLog.Write("SearchVideo", ex.Message);
            }
        }

        /// <summary>Reads the search page on a worker thread.</summary>
        private void bgSearch_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                e.Result = Program.GetStringFromUrl((string)e.Argument, "Mozilla/5.0");
            }
            catch (Exception ex)
            {
                oErrorLog.Write("bgSearch_DoWork", ex.Message);
            }
        }

        /// <summary>Replaces the tiles with one cVideoInfo per video link of the page.</summary>
        private void bgSearch_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                flpResults.Controls.Clear();
                List<string> oIds = new List<string>();
                foreach (Match oMatch in Regex.Matches(Convert.ToString(e.Result), sResultPattern, RegexOptions.IgnoreCase | RegexOptions.Singleline))
                {
                    string sTag = oMatch.Groups[1].Value;
                    string sId = Regex.Match(sTag, "v=([\\w\\-]+)").Groups[1].Value;
                    if (string.IsNullOrEmpty(sId) || oIds.Contains(sId))
                        continue;
                    oIds.Add(sId);
                    string sTitle = Regex.Match(sTag, "title=\"([^\"]*)\"").Groups[1].Value;
                    if (string.IsNullOrEmpty(sTitle))
                        sTitle = Regex.Replace(oMatch.Groups[2].Value, "<.*?>", string.Empty);

                    cVideoInfo oTile = new cVideoInfo();
                    oTile.VideoId = sId;
                    oTile.VideoUrl = "https://www.youtube.com/watch?v=" + sId;
                    oTile.VideoTitle = HttpUtility.HtmlDecode(sTitle).Trim();
                    oTile.ImagePath = "https://i.ytimg.com/vi/" + sId + "/mqdefault.jpg";
                    oTile.DownloadVideo += oTile_DownloadVideo;
                    oTile.ViewVideo += oTile_ViewVideo;
                    flpResults.Controls.Add(oTile);
                }
                lblStatus.Text = oIds.Count == 0 ? "No videos found." : "Videos found: " + oIds.Count;
            }
            catch (Exception ex)
            {
                oErrorLog.Write("bgSearch_RunWorkerCompleted", ex.Message);
            }
        }

        #endregion

        #region Tile events

        /// <summary>Passes a tile's Download on to this panel's subscribers (the main window).</summary>
        private void oTile_DownloadVideo(object sender, string sVideoUrl, ref bool bSuccess)
        {
            try
            {
                if (DownloadVideo != null)
                    DownloadVideo(this, sVideoUrl, ref bSuccess);
            }
            catch (Exception ex)
            {
                oErrorLog.Write("oTile_DownloadVideo", ex.Message);
            }
        }

        /// <summary>Opens a tile's video page in the browser.</summary>
        private void oTile_ViewVideo(object sender, string sVideoId)
        {
            try
            {
                Process.Start("https://www.youtube.com/watch?v=" + sVideoId);
            }
            catch (Exception ex)
            {
                oErrorLog.Write("oTile_ViewVideo", ex.Message);
            }
        }

        /// <summary>Opens the search in its full window, frmSearchVideo.</summary>
        private void lnkFullWindow_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                frmSearchVideo oForm = new frmSearchVideo();
                oForm.Show();
                oForm.SearchVideo(txtSearch.Text, ofrmMain);
            }
            catch (Exception ex)
            {
                oErrorLog.Write("lnkFullWindow_LinkClicked", ex.Message);
            }
        }

        #endregion
    }
}
