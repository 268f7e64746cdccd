using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace YouTubeDownloader
{
    /// <summary>
    /// Fetches from the vendor's service, one file after the other with cFileDownloader: the
    /// components the downloader needs (FFmpeg and the helper files, CheckFFmpeg) or a program update
    /// (an update row handed over, or one found by checking for updates).
    /// </summary>
    public class frmDownload : frmPlainScreen
    {
        #region Fields

        /// <summary>Where the vendor's component service keeps the component archives.</summary>
        private const string sComponentServiceUrl = "https://vendor.example/app/components/";

        /// <summary>True to fetch the components flagged below; false to update the program.</summary>
        public bool CheckFFmpeg;
        /// <summary>True when an update was already found and oUpdateItemRow describes it.</summary>
        public bool bAutoUpdate;
        /// <summary>The update found by Program.CheckUpdateVersion (its Url is fetched as FileName).</summary>
        public DataRow oUpdateItemRow;
        /// <summary>Which components to fetch: FFmpeg and helper files 1 to 4.</summary>
        public bool m_DownloadFFMpeg, m_DownloadHelperFile1, m_DownloadHelperFile2, m_DownloadHelperFile3, m_DownloadHelperFile4;

        /// <summary>Files still to fetch: URL and target path.</summary>
        private Queue<KeyValuePair<string, string>> oQueue = new Queue<KeyValuePair<string, string>>();
        /// <summary>Path of the update installer once it is fetched.</summary>
        private string sUpdateFile = string.Empty;
        private cFileDownloader oFileDownloader;
        private Label lblStatus;
        private ProgressBar pbProgress;

        #endregion

        #region Constructor

        /// <summary>Lays out the status line, the progress bar and Cancel.</summary>
        public frmDownload() : base("Download", 420, 120)
        {
            try
            {
                lblStatus = AddText("Connecting...", 12, 20);
                pbProgress = new ProgressBar();
                pbProgress.SetBounds(12, 40, ClientSize.Width - 24, 20);
                Controls.Add(pbProgress);
                CancelButton = AddButton("Cancel", ClientSize.Width - 122, 80, btnCancel_Click);
                Shown += frmDownload_Shown;
            }
            catch (Exception ex)
            {
                oErrorLog.Write("frmDownload", ex.Message);
            }
        }

        #endregion

        #region Events

        /// <summary>Queues what was asked for and starts, or checks for an update first.</summary>
        private void frmDownload_Shown(object sender, EventArgs e)
        {
            try
            {
                if (CheckFFmpeg)
                {
                    QueueComponent(m_DownloadFFMpeg, Program.sFFMPEGZipFileName);
                    QueueComponent(m_DownloadHelperFile1, Program.sHelperZipFileName);
                    QueueComponent(m_DownloadHelperFile2, Program.sVcredistZipFileName);
                    QueueComponent(m_DownloadHelperFile3, Program.sHelper3ZipFileName);
                    QueueComponent(m_DownloadHelperFile4, Program.sHelper4ZipFileName);
                    DownloadNext();
                }
                else if (bAutoUpdate && oUpdateItemRow != null)
                {
                    QueueUpdate(oUpdateItemRow);
                    DownloadNext();
                }
                else
                {
                    lblStatus.Text = "Checking for updates...";
                    Thread oThread = new Thread(CheckForUpdate);
                    oThread.IsBackground = true;
                    oThread.Start();
                }
            }
            catch (Exception ex)
            {
                oErrorLog.Write("frmDownload_Shown", ex.Message);
            }
        }

        /// <summary>Asks the vendor's update service (on a worker thread) and fetches an update it offers.</summary>
        private void CheckForUpdate()
        {
            try
            {
                string sLocation;
                DataRow oRow = null;
                bool bChecked = Program.CheckForUpdate(out sLocation);
                bool bUpdate = Program.CheckUpdateVersion(out oRow);
                BeginInvoke(new MethodInvoker(delegate
                {
                    if (!bUpdate || oRow == null)
                    {
                        MessageBox.Show(this, bChecked ? string.Format("You are using the latest version of {0}.", Program.sApplicationName)
                                                       : "The update service could not be reached. Please check your internet connection.",
                                        Program.sApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        Close();
                        return;
                    }
                    QueueUpdate(oRow);
                    DownloadNext();
                }));
            }
            catch (Exception ex)
            {
                oErrorLog.Write("CheckForUpdate", ex.Message);
            }
        }

        /// <summary>Stops the running transfer and closes.</summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                if (oFileDownloader != null)
                    oFileDownloader.Cancel = true;
                oQueue.Clear();
                Close();
            }
            catch (Exception ex)
            {
                oErrorLog.Write("btnCancel_Click", ex.Message);
            }
        }

        #endregion

        #region Transfers

        /// <summary>Queues a component archive into the program's folder when it is flagged.</summary>
        private void QueueComponent(bool bDownload, string sZipFileName)
        {
            if (bDownload && !string.IsNullOrEmpty(sZipFileName))
                oQueue.Enqueue(new KeyValuePair<string, string>(sComponentServiceUrl + sZipFileName, Path.Combine(Application.StartupPath, sZipFileName)));
        }

        /// <summary>Queues the installer of an update row into the temporary folder.</summary>
        private void QueueUpdate(DataRow oRow)
        {
            string sUrl = Convert.ToString(oRow["Url"]);
            sUpdateFile = Path.Combine(Path.GetTempPath(), Convert.ToString(oRow["FileName"]));
            oQueue.Enqueue(new KeyValuePair<string, string>(sUrl, sUpdateFile));
        }

        /// <summary>Starts the next queued file, or finishes when none is left.</summary>
        private void DownloadNext()
        {
            try
            {
                if (oQueue.Count == 0)
                {
                    Finish();
                    return;
                }
                KeyValuePair<string, string> oItem = oQueue.Dequeue();
                lblStatus.Text = "Downloading " + Path.GetFileName(oItem.Value) + "...";
                pbProgress.Value = 0;
                oFileDownloader = new cFileDownloader();
                oFileDownloader.DownloadUrl = oItem.Key;
                oFileDownloader.FileName = oItem.Value;
                oFileDownloader.UseProxy = Program.bUseProxy;
                oFileDownloader.Address = Program.sAddress;
                oFileDownloader.Port = Program.nPort;
                oFileDownloader.ProgressChanged += oFileDownloader_ProgressChanged;
                oFileDownloader.Complete += oFileDownloader_Complete;
                oFileDownloader.DownloadError += oFileDownloader_DownloadError;
                oFileDownloader.Start();
            }
            catch (Exception ex)
            {
                oErrorLog.Write("DownloadNext", ex.Message);
            }
        }

        /// <summary>Moves the progress bar.</summary>
        private void oFileDownloader_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            BeginInvoke(new MethodInvoker(delegate { pbProgress.Value = Math.Max(0, Math.Min(100, e.Progress)); }));
        }

        /// <summary>Goes on with the next file.</summary>
        private void oFileDownloader_Complete(object sender, EventArgs e)
        {
            BeginInvoke(new MethodInvoker(DownloadNext));
        }

        /// <summary>Reports the failed transfer and closes.</summary>
        private void oFileDownloader_DownloadError(object sender, Exception oEx)
        {
            BeginInvoke(new MethodInvoker(delegate
            {
                oErrorLog.Write("oFileDownloader_DownloadError", oEx.Message);
                MessageBox.Show(this, "The download failed: " + oEx.Message, Program.sApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                Close();
            }));
        }

        /// <summary>
        /// Runs a fetched update installer; fetched components are unpacked by the component check
        /// at the next start. Closes also when the installer can't be started (the failure is
        /// logged and the installer stays in the temporary folder).
        /// </summary>
        private void Finish()
        {
            try
            {
                pbProgress.Value = 100;
                if (!CheckFFmpeg && File.Exists(sUpdateFile))
                    Process.Start(sUpdateFile);
                else
                    MessageBox.Show(this, "The components have been downloaded. They are installed the next time the program starts.", Program.sApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                oErrorLog.Write("Finish", ex.Message);
            }
            Close();
        }

        #endregion
    }
}
