using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace YouTubeDownloader
{
    /// <summary>
    /// Runs the helper program (Program.sHelperPath, a yt-dlp build) for a page that has no
    /// handler of its own. The helper's output lines are turned into ProgressChanged reports:
    /// eProgress with the percentage while it downloads, eCompleted with the saved file in
    /// FileName once it exits cleanly, eStopped after StopDownload, eError with the helper's last
    /// error line otherwise.
    /// </summary>
    public class VideoDownloadHelper
    {
        #region Variables
        private string m_DownloadLocation = string.Empty;
        private VideoDownloader.enumWebsite m_VideoWebsite = VideoDownloader.enumWebsite.UnKnown;
        private string m_UserId = string.Empty;
        private string m_UserPass = string.Empty;
        private bool m_UseAuthentication = false;
        private string m_FileName = string.Empty;
        private long m_FileSize = 0;
        private int m_Progress = 0;
        /// <summary>The last "ERROR:" line the helper printed; it becomes the eError text.</summary>
        private string m_ErrorText = string.Empty;
        private Process oHelperProcess = null;
        /// <summary>Set by StopDownload, so the helper's exit is reported as eStopped.</summary>
        private bool m_Stopped = false;

        public delegate void delProgressChanged(object sender, ProgressEventArgs oProgressEventArgs);
        public event delProgressChanged ProgressChanged;
        #endregion

        #region Properties
        /// <summary>Folder the helper saves into; a trailing backslash is allowed.</summary>
        public string DownloadLocation
        {
            get { return m_DownloadLocation; }
            set { m_DownloadLocation = value; }
        }

        public VideoDownloader.enumWebsite VideoWebsite
        {
            get { return m_VideoWebsite; }
            set { m_VideoWebsite = value; }
        }

        public string UserId
        {
            get { return m_UserId; }
            set { m_UserId = value; }
        }

        public string UserPass
        {
            get { return m_UserPass; }
            set { m_UserPass = value; }
        }

        /// <summary>When set, UserId and UserPass are handed to the helper as its login.</summary>
        public bool UseAuthentication
        {
            get { return m_UseAuthentication; }
            set { m_UseAuthentication = value; }
        }

        /// <summary>Full path of the file the helper wrote, known from its output.</summary>
        public string FileName
        {
            get { return m_FileName; }
        }

        /// <summary>Size in bytes the helper announced for the current download.</summary>
        public long FileSize
        {
            get { return m_FileSize; }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Starts the helper on sUrl without waiting for it; progress, completion and failure
        /// arrive through ProgressChanged.
        /// </summary>
        public void DownloadVideo(string sUrl, string sHelperPath)
        {
            try
            {
                m_FileName = m_ErrorText = string.Empty;
                m_FileSize = 0;
                m_Stopped = false;
                m_Progress = 0;
                string sLocation = m_DownloadLocation.Replace('\\', Path.DirectorySeparatorChar);
                string sArguments = string.Format("--newline --no-playlist -o \"{0}\"", Path.Combine(sLocation, "%(title)s.%(ext)s"));
                if (!string.IsNullOrEmpty(Program.sFFMPEGPath) && File.Exists(Program.sFFMPEGPath))
                {
                    sArguments += string.Format(" --ffmpeg-location \"{0}\"", Program.sFFMPEGPath);
                }
                oHelperProcess = CreateHelperProcess(sHelperPath, sArguments + GetCommonArguments(m_UseAuthentication) + " \"" + sUrl + "\"");
                oHelperProcess.OutputDataReceived += oHelperProcess_DataReceived;
                oHelperProcess.ErrorDataReceived += oHelperProcess_DataReceived;
                oHelperProcess.Exited += oHelperProcess_Exited;
                oHelperProcess.Start();
                oHelperProcess.BeginOutputReadLine();
                oHelperProcess.BeginErrorReadLine();
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("DownloadVideo", ex.Message, "VideoDownloadHelper");
                RaiseProgressChanged(new ProgressEventArgs(m_Progress, eProgressState.eError, ex.Message));
            }
        }

        /// <summary>
        /// Ends the running helper download (pause, cancel, or the unregistered version's limit);
        /// its exit is then reported as eStopped.
        /// </summary>
        public void StopDownload()
        {
            try
            {
                m_Stopped = true;
                if (oHelperProcess != null && !oHelperProcess.HasExited)
                {
                    oHelperProcess.Kill();
                }
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("StopDownload", ex.Message, "VideoDownloadHelper");
            }
        }

        /// <summary>
        /// Checks the login for sUrl. A YouTube page signs in on the site with the account that
        /// frmCredentials put on Program.oYoutube (cYtUtility.Login, whose cookies the download
        /// then uses); for another site the helper reads sUrl with UserId and UserPass,
        /// downloading nothing. True when the login was accepted.
        /// </summary>
        public bool TryLogin(string sUrl, string sHelperPath)
        {
            bool bLoggedIn = false;
            try
            {
                if (Regex.IsMatch(sUrl, "^https?://([^/]+\\.)?(youtube\\.com|youtu\\.be)/", RegexOptions.IgnoreCase))
                {
                    return Program.oYoutube.Login();
                }
                Process oLoginProcess = CreateHelperProcess(sHelperPath, "--simulate --no-playlist" + GetCommonArguments(true) + " \"" + sUrl + "\"");
                oLoginProcess.Start();
                oLoginProcess.StandardOutput.ReadToEnd();
                oLoginProcess.StandardError.ReadToEnd();
                oLoginProcess.WaitForExit();
                bLoggedIn = oLoginProcess.ExitCode == 0;
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("TryLogin", ex.Message, "VideoDownloadHelper");
            }
            return bLoggedIn;
        }
        #endregion

        #region Helper Output
        /// <summary>
        /// Reads one line of the helper's output. A "[download]  42.0% of ~ 10.50MiB ..." line
        /// reports 42 and the size; "Destination:", "Merging formats into" and "has already been
        /// downloaded" lines name the file; an "ERROR:" line is kept for the failure report.
        /// </summary>
        internal void ProcessOutputLine(string sLine)
        {
            try
            {
                if (string.IsNullOrEmpty(sLine))
                {
                    return;
                }
                if (sLine.StartsWith("ERROR:"))
                {
                    m_ErrorText = sLine.Substring(6).Trim();
                    return;
                }
                Match oFileMatch = Regex.Match(sLine, "^\\[(?:download|Merger|ExtractAudio)\\] (?:Destination: (.+)|Merging formats into \"(.+)\"|(.+) has already been downloaded)$");
                if (oFileMatch.Success)
                {
                    m_FileName = oFileMatch.Groups[1].Value + oFileMatch.Groups[2].Value + oFileMatch.Groups[3].Value;
                    if (oFileMatch.Groups[3].Success)
                    {
                        m_Progress = 100;
                        RaiseProgressChanged(new ProgressEventArgs(m_Progress, eProgressState.eProgress));
                    }
                    return;
                }
                Match oProgressMatch = Regex.Match(sLine, "^\\[download\\]\\s+([0-9.]+)% of\\s+~?\\s*([0-9.]+)([KMGT]?i?B)");
                if (oProgressMatch.Success)
                {
                    double nPercent = Convert.ToDouble(oProgressMatch.Groups[1].Value, CultureInfo.InvariantCulture);
                    m_FileSize = GetBytes(Convert.ToDouble(oProgressMatch.Groups[2].Value, CultureInfo.InvariantCulture), oProgressMatch.Groups[3].Value);
                    m_Progress = (int)nPercent;
                    RaiseProgressChanged(new ProgressEventArgs(m_Progress, eProgressState.eProgress));
                }
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("ProcessOutputLine", ex.Message, "VideoDownloadHelper");
            }
        }

        /// <summary>
        /// Reports the end of a download: eStopped after StopDownload, eCompleted on exit code 0,
        /// eError with the last error line (or the exit code) otherwise.
        /// </summary>
        internal void ProcessExit(int nExitCode)
        {
            try
            {
                if (m_Stopped)
                {
                    RaiseProgressChanged(new ProgressEventArgs(m_Progress, eProgressState.eStopped));
                }
                else if (nExitCode == 0)
                {
                    RaiseProgressChanged(new ProgressEventArgs(100, eProgressState.eCompleted));
                }
                else
                {
                    string sError = string.IsNullOrEmpty(m_ErrorText) ? "Helper exit code " + nExitCode : m_ErrorText;
                    RaiseProgressChanged(new ProgressEventArgs(m_Progress, eProgressState.eError, sError));
                }
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("ProcessExit", ex.Message, "VideoDownloadHelper");
            }
        }

        private void oHelperProcess_DataReceived(object sender, DataReceivedEventArgs e)
        {
            ProcessOutputLine(e.Data);
        }

        private void oHelperProcess_Exited(object sender, EventArgs e)
        {
            try
            {
                Process oProcess = (Process)sender;
                // The output handlers may still hold lines; waiting once more drains them first.
                oProcess.WaitForExit();
                ProcessExit(oProcess.ExitCode);
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("oHelperProcess_Exited", ex.Message, "VideoDownloadHelper");
            }
        }
        #endregion

        #region Support Methods
        /// <summary>Builds a hidden helper process with redirected output.</summary>
        private Process CreateHelperProcess(string sHelperPath, string sArguments)
        {
            ProcessStartInfo oStartInfo = new ProcessStartInfo(sHelperPath, sArguments);
            oStartInfo.CreateNoWindow = true;
            oStartInfo.ErrorDialog = false;
            oStartInfo.UseShellExecute = false;
            oStartInfo.RedirectStandardOutput = true;
            oStartInfo.RedirectStandardError = true;
            oStartInfo.StandardOutputEncoding = Encoding.UTF8;
            oStartInfo.StandardErrorEncoding = Encoding.UTF8;
            return new Process() { StartInfo = oStartInfo, EnableRaisingEvents = true };
        }

        /// <summary>The program's proxy setting and, when bWithLogin, the login, as helper options.</summary>
        private string GetCommonArguments(bool bWithLogin)
        {
            string sArguments = string.Empty;
            if (Program.bUseProxy)
            {
                sArguments += string.Format(" --proxy \"http://{0}:{1}\"", Program.sAddress, Program.nPort);
            }
            if (bWithLogin && !string.IsNullOrEmpty(m_UserId))
            {
                sArguments += string.Format(" --username \"{0}\" --password \"{1}\"", m_UserId.Replace("\"", "\\\""), m_UserPass.Replace("\"", "\\\""));
            }
            return sArguments;
        }

        /// <summary>Turns a size with its unit ("10.5", "MiB") into bytes.</summary>
        private static long GetBytes(double nSize, string sUnit)
        {
            int nPower = "BKMGT".IndexOf(sUnit.Substring(0, 1).ToUpper());
            double nBase = sUnit.Contains("i") ? 1024 : 1000;
            return (long)(nSize * Math.Pow(nBase, Math.Max(nPower, 0)));
        }

        private void RaiseProgressChanged(ProgressEventArgs oProgressEventArgs)
        {
            if (ProgressChanged != null)
            {
                ProgressChanged(this, oProgressEventArgs);
            }
        }
        #endregion
    }
}
