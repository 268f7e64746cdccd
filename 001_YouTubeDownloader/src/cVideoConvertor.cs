/*
 * Converts a video file by running an external ffmpeg executable on a background thread.
 * ConvertVideo first runs ffmpeg with only an input, to read the duration and the first frame size
 * from its error stream. It then builds the output path and the argument string for the chosen
 * format and size, and runs ffmpeg again while polling a running flag and the Cancel property.
 * Progress parsed from the second run's time stamps, and the outcome taken from its exit code, are
 * reported through ProgressChanged, and ProcessExited fires when the polling loop ends. The path,
 * format, resolution and FFMpegPath properties must be set before StartVideoConversion is called.
 */
using System;
using System.Linq;

using System.Diagnostics;
using System.Text.RegularExpressions;
using System.IO;
using System.Threading;

namespace YouTubeDownloader
{
    public class cVideoConvertor
    {
        /// <summary>
        /// Frame size such as "320x240" read by the probe run; it is cleared before each probe so
        /// the first matching stream line wins.
        /// </summary>
        string sVideoResolution = string.Empty;
        /// <summary>
        /// Duration of the source in whole seconds, parsed from the probe output and used as the
        /// divisor for progress percentages.
        /// </summary>
        long m_VideoDuration = 0;
        /// <summary>
        /// Shared between the worker thread's wait loop and the Exited handlers, which clear it;
        /// the loop in ConvertVideo spins until it is false.
        /// </summary>
        bool bProcessRunning = false;
        string m_FFMpegPath = string.Empty;
        eConversonFormat m_SelectedConversionFormat = eConversonFormat.eMp4;
        string m_SelectedFileFullPath = string.Empty;
        string m_DestinationPath = string.Empty;
        string m_SelectedResolution = string.Empty;
        bool m_DoNotChangeResolution = false;
        bool m_DoNotChangeFormat = false;
        string m_UniqueID = string.Empty;
        string m_DestinationFileFullPath = string.Empty;
        eProgressState m_ProgressState = eProgressState.eConversionAwaiting;
        bool m_Cancel = false;
        string m_Status = string.Empty;

        /// <summary>
        /// Polled every 100 ms by ConvertVideo while the conversion runs; setting it kills ffmpeg
        /// and makes the exit handler report eStopped instead of eError.
        /// </summary>
        public bool Cancel
        {
            get { return m_Cancel; }
            set { m_Cancel = value; }
        }

        public string Status
        {
            get { return m_Status; }
            set { m_Status = value; }
        }

        public delegate void delProgressChanged(object sender, ProgressEventArgs oProgressEventArgs);
        public event delProgressChanged ProgressChanged;

        public delegate void delProcessExited(object sender);
        public event delProcessExited ProcessExited;

        /// <summary>
        /// Last computed percentage, kept between progress lines so that a line with zero elapsed
        /// time reports the previous value.
        /// </summary>
        int nPercentage = 0;
        /// <summary>
        /// Probe process that only reads the source's stream information.
        /// </summary>
        Process oProcessInfo = null;
        /// <summary>
        /// Conversion process; set to null after a cancel kill so that Kill runs only once.
        /// </summary>
        Process oProcess = null;

        public eProgressState ProgressState
        {
            get { return m_ProgressState; }
            set { m_ProgressState = value; }
        }

        public string UniqueID
        {
            get { return m_UniqueID; }
            set { m_UniqueID = value; }
        }

        public string SelectedResolution
        {
            get { return m_SelectedResolution; }
            set { m_SelectedResolution = value; }
        }

        public string DestinationPath
        {
            get { return m_DestinationPath; }
            set { m_DestinationPath = value; }
        }

        public string SelectedFileFullPath
        {
            get { return m_SelectedFileFullPath; }
            set { m_SelectedFileFullPath = value; }
        }

        public eConversonFormat SelectedConversionFormat
        {
            get { return m_SelectedConversionFormat; }
            set { m_SelectedConversionFormat = value; }
        }

        public bool DoNotChangeResolution
        {
            get { return m_DoNotChangeResolution; }
            set { m_DoNotChangeResolution = value; }
        }

        public bool DoNotChangeFormat
        {
            get { return m_DoNotChangeFormat; }
            set { m_DoNotChangeFormat = value; }
        }

        /// <summary>
        /// Set by ConvertVideo to the final output path, including any replacement unique path,
        /// just before the conversion process starts.
        /// </summary>
        public string DestinationFileFullPath
        {
            get { return m_DestinationFileFullPath; }
            set { m_DestinationFileFullPath = value; }
        }

        /// <summary>
        /// Executable path used for both the probe run and the conversion run.
        /// </summary>
        public string FFMpegPath
        {
            get { return m_FFMpegPath; }
            set { m_FFMpegPath = value; }
        }

        /// <summary>
        /// Runs ConvertVideo on a background thread, so this returns at once and does not keep the
        /// application alive; results arrive only through the events.
        /// </summary>
        public void StartVideoConversion()
        {
            try
            {
                Thread thrConvert = new Thread(ConvertVideo);
                thrConvert.IsBackground = true;
                thrConvert.Start();
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("StartVideoConversion", ex.Message, "cVideoConvertor");
            }
        }

        private void ConvertVideo()
        {
            try
            {
                // In the argument templates {0} is the source path, {1} the output path and {2}
                // the optional -s size option filled in below.
                string sArguments = string.Empty;
                // Output path template; {0} later becomes the destination folder joined with the
                // source file name, and each format case appends its extension.
                string sFilePath = "{0}";
                if (!m_DoNotChangeFormat)
                {
                    switch (m_SelectedConversionFormat)
                    {
                        case eConversonFormat.eIphone:
                            sFilePath += ".mp4";
                            sArguments = " -i \"{0}\" -map 0 -c:s mov_text {2} -b 1000k -ab 64k -ar 22050 -r 30 -strict experimental -y \"{1}\"";
                            break;
                        case eConversonFormat.eAndroid:
                            sFilePath += ".mp4";
                            sArguments = " -i \"{0}\" -map 0 -c:s mov_text {2} -r 25 -b 500k -ar 22050 -ab 64k -strict experimental -y \"{1}\"";
                            break;
                        case eConversonFormat.e3gp:
                            sFilePath += ".3gp";
                            sArguments = " -i \"{0}\" -map 0 -c:s mov_text {2} -vcodec mpeg4 -ac 1 -ar 8000 -r 25 -strict experimental -y \"{1}\"";
                            break;
                        case eConversonFormat.ePSP:
                            sFilePath += ".mp4";
                            sArguments = " -i \"{0}\" -map 0 -c:s mov_text {2} -b 512000 -ar 24000 -ab 64000 -f psp -r 29 -strict experimental -y \"{1}\"";
                            break;
                        case eConversonFormat.eAVI:
                            sFilePath += ".avi";
                            sArguments = " -i \"{0}\" -map 0 -c:s mov_text {2} -f avi -q 1 -strict experimental -vcodec h264 -acodec aac -y \"{1}\"";
                            break;
                        case eConversonFormat.eMP3:
                            sFilePath += ".mp3";
                            // -vn drops the video, and this template has no {2}, so any size
                            // option is ignored for audio output.
                            sArguments = " -i \"{0}\" -vn -ar 48000 -ab 256k -strict experimental -y \"{1}\"";
                            break;
                        case eConversonFormat.eMp4:
                            sFilePath += ".mp4";
                            sArguments = " -i \"{0}\" -map 0 -c:s mov_text {2} -strict experimental -movflags +faststart -y \"{1}\"";
                            break;
                        case eConversonFormat.eMkv:
                            sFilePath += ".mkv";
                            sArguments = " -i \"{0}\" -map 0 -c:s mov_text {2} -strict experimental -y \"{1}\"";
                            break;
                        case eConversonFormat.eMov:
                            sFilePath += ".mov";
                            sArguments = " -i \"{0}\" -map 0 -c:s mov_text {2} -strict experimental -y \"{1}\"";
                            break;
                        case eConversonFormat.eWmv:
                            sFilePath += ".wmv";
                            sArguments = " -i \"{0}\" -q:v 0 -map 0 -c:s mov_text -vcodec wmv2 {2} -strict experimental -y \"{1}\"";
                            break;
                    }
                }
                else
                {
                    // Keeping the format clears the template so that the source extension is used
                    // below, while the video is still re-encoded with libx264.
                    sFilePath = string.Empty;
                    sArguments = " -i \"{0}\" {2} -vcodec libx264 -strict experimental -y \"{1}\"";
                }
                bool bEmpty = string.IsNullOrEmpty(sFilePath);
                string sFullPath = m_SelectedFileFullPath;
                // Example: source in\clip.flv, destination out and eMkv give out\clip.mkv; with
                // DoNotChangeFormat the extension comes from the source, giving out\clip.flv.
                string sDestinationPath = Path.Combine(m_DestinationPath, Path.GetFileNameWithoutExtension(sFullPath));
                if (bEmpty)
                {
                    sFilePath = "{0}" + Path.GetExtension(sFullPath);
                }
                string sFinalPath = string.Format(sFilePath, sDestinationPath);
                // An existing file is not overwritten by default; the path is replaced with what
                // Program.GetUniqueFileName returns.
                if (File.Exists(sFinalPath))
                {
                    sFinalPath = Program.GetUniqueFileName(sFinalPath);
                }
                string sFormattedResolution = string.Empty;
                // Running ffmpeg with only an input makes it print the source's stream details to
                // its error stream without producing any output.
                string sVideoInformationParams = string.Format(" -i \"{0}\"", sFullPath);
                bProcessRunning = true;
                sVideoResolution = string.Empty;
                GetInformation(sVideoInformationParams);
                // WaitForExit also waits for the asynchronous error-stream reading to finish, so
                // sVideoResolution and m_VideoDuration are filled before use. If the probe never
                // started, the call throws, and the empty catch lets conversion continue with no
                // size or duration.
                if (oProcessInfo != null)
                {
                    try
                    {
                        oProcessInfo.WaitForExit();
                    }
                    catch (Exception) { }
                }
                sFormattedResolution = m_SelectedResolution;
                // Keeping the resolution reuses the probed size; if the probe found none, this
                // stays empty and no -s option is passed.
                if (m_DoNotChangeResolution)
                {
                    sFormattedResolution = sVideoResolution;
                }
                cResizeResolution oResizer = new cResizeResolution(sVideoResolution);
                // Splits on a lowercase x, which matches the lowercased probe text; anything but
                // exactly two parts skips resizing and is passed on unchanged. Non-numeric parts
                // make Convert.ToInt32 throw, which ends ConvertVideo in the outer catch without
                // starting ffmpeg or raising ProcessExited.
                string[] arrSize = sFormattedResolution.Split(new string[] { "x" }, StringSplitOptions.None);
                if (arrSize.Length == 2)
                {
                    oResizer.DesiredVideoWidth = Convert.ToInt32(arrSize[0]);
                    oResizer.DesiredVideoHeight = Convert.ToInt32(arrSize[1]);
                    // cResizeResolution receives the source size and the desired size, and its
                    // result becomes the value passed after -s.
                    sFormattedResolution = oResizer.GetProportionateRes();
                }
                if (!string.IsNullOrEmpty(sFormattedResolution))
                {
                    sFormattedResolution = "-s " + sFormattedResolution;
                }
                string sFullParams = string.Format(sArguments, m_SelectedFileFullPath, sFinalPath, sFormattedResolution);
                // Set again because the probe's Exited handler has already cleared it.
                bProcessRunning = true;
                DestinationFileFullPath = sFinalPath;
                StartVideoConversion(sFullParams);
                // Ends when oProcess_Exited clears the flag, or at once if StartVideoConversion
                // failed to start the process.
                while (bProcessRunning)
                {
                    Thread.Sleep(100);
                    if (oProcess != null && m_Cancel)
                    {
                        // Killing makes ffmpeg exit with a non-zero code, so oProcess_Exited
                        // reports eStopped because Cancel is set.
                        oProcess.Kill();
                        oProcess = null;
                    }
                }
                // Raised on the worker thread whenever the wait loop finishes, whatever the
                // outcome of the conversion.
                if (ProcessExited != null)
                {
                    ProcessExited(this);
                }
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("ConvertVideo", ex.Message, "cVideoConvertor");
            }
        }

        /// <summary>
        /// Starts the probe without waiting for it; its redirected error lines go to
        /// ProcessInformationData, and its Exited handler clears bProcessRunning. Asynchronous
        /// reading can only begin after Start, which is why BeginErrorReadLine comes last.
        /// </summary>
        private void GetInformation(string sParams)
        {
            try
            {
                ProcessStartInfo oProcessStartInfo = new ProcessStartInfo(m_FFMpegPath);
                oProcessStartInfo.Arguments = sParams;
                oProcessStartInfo.CreateNoWindow = true;
                oProcessStartInfo.ErrorDialog = false;
                oProcessStartInfo.RedirectStandardError = true;
                oProcessStartInfo.UseShellExecute = false;
                oProcessInfo = new Process();
                oProcessInfo.StartInfo = oProcessStartInfo;
                oProcessInfo.EnableRaisingEvents = true;
                oProcessInfo.ErrorDataReceived += new DataReceivedEventHandler(oProcessInfo_ErrorDataReceived);
                oProcessInfo.Exited += new EventHandler(oProcessInfo_Exited);
                oProcessInfo.Start();
                oProcessInfo.BeginErrorReadLine();
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("GetInformation", ex.Message, "cVideoConvertor");
            }
        }

        void oProcessInfo_Exited(object sender, EventArgs e)
        {
            bProcessRunning = false;
        }

        /// <summary>
        /// Lines are lowercased, so both patterns see lowercase text. Example: "duration:
        /// 00:01:28.36, start" captures 00:01:28.36; the fraction after the dot is dropped, and
        /// 0*3600 + 1*60 + 28 gives 88 seconds.
        /// </summary>
        private void ProcessInformationData(string sData)
        {
            try
            {
                if (!string.IsNullOrEmpty(sData))
                {
                    sData = sData.ToLower();
                    if (sData.Contains("duration:"))
                    {
                        // match:          duration: 00:01:28.36, start
                        string sRegExpression = @"duration:[ ]{0,}(.*?),";
                        Match oMatch = Regex.Match(sData, sRegExpression, RegexOptions.IgnoreCase);
                        if (oMatch != null && !string.IsNullOrEmpty(oMatch.Value) && oMatch.Groups.Count > 1)
                        {
                            string[] arrDurations = oMatch.Groups[1].Value.Split(new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
                            if (arrDurations.Length > 0)
                            {
                                string[] arrTimes = arrDurations[0].Split(new string[] { ":" }, StringSplitOptions.RemoveEmptyEntries);
                                m_VideoDuration = (Convert.ToInt32(arrTimes[0]) * 3600) + (Convert.ToInt32(arrTimes[1]) * 60) + (Convert.ToInt32(arrTimes[2]));
                            }
                        }
                    }
                    else if (sData.Contains("stream #") && string.IsNullOrEmpty(sVideoResolution))
                    {
                        //match:      Stream #0:0: Video: mpeg4 (Simple Profile) (RH90 / 0x30394852), yuv420p, 320x240 [SAR 1:1 DAR 4:3], 176 kb/s, 29.23 fps, 29.26 tbr,
                        string sRegExpression = @",[ ]{0,}(\d{2,4}X\d{2,4})";
                        // Stream lines are checked only until a size is found. The size must
                        // follow a comma, so ", 320x240 [SAR" yields 320x240, and audio stream
                        // lines without a size leave it empty for a later line.
                        Match oMatch = Regex.Match(sData, sRegExpression, RegexOptions.IgnoreCase);
                        if (oMatch != null && !string.IsNullOrEmpty(oMatch.Value) && oMatch.Groups.Count > 1)
                        {
                            sVideoResolution = oMatch.Groups[1].Value;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("ProcessInformationData", ex.Message, "cVideoConvertor");
            }
        }

        /// <summary>
        /// e.Data is null when the stream closes, which ProcessInformationData skips.
        /// </summary>
        void oProcessInfo_ErrorDataReceived(object sender, DataReceivedEventArgs e)
        {
            try
            {
                string sData = e.Data;
                ProcessInformationData(sData);
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("oProcessInfo_ErrorDataReceived", ex.Message, "cVideoConvertor");
            }
        }

        /// <summary>
        /// Same setup as the probe, but for the real conversion; its error lines drive progress and
        /// its exit decides the final state. If starting fails, the state becomes eError and the
        /// running flag is cleared so the wait loop ends, but no ProgressChanged is raised.
        /// </summary>
        private void StartVideoConversion(string sParams)
        {
            try
            {
                ProcessStartInfo oProcessStartInfo = new ProcessStartInfo(m_FFMpegPath);
                oProcessStartInfo.Arguments = sParams;
                oProcessStartInfo.CreateNoWindow = true;
                oProcessStartInfo.ErrorDialog = false;
                oProcessStartInfo.RedirectStandardError = true;
                oProcessStartInfo.UseShellExecute = false;
                oProcess = new Process();
                oProcess.StartInfo = oProcessStartInfo;
                oProcess.EnableRaisingEvents = true;
                oProcess.ErrorDataReceived += new DataReceivedEventHandler(oProcess_ErrorDataReceived);
                oProcess.Exited += new EventHandler(oProcess_Exited);
                oProcess.Start();
                oProcess.BeginErrorReadLine();
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("CovertVideo", ex.Message, "cVideoConvertor");
                oProcess = null;
                m_ProgressState = eProgressState.eError;
                bProcessRunning = false;
            }
        }

        /// <summary>
        /// Runs on a process event thread, not the worker thread, when ffmpeg exits; clearing the
        /// flag lets ConvertVideo's loop finish. Exit code 0 forces 100 percent and eCompleted; any
        /// other code gives eStopped when Cancel was set and eError otherwise, with a resource text
        /// as ErrorText.
        /// </summary>
        void oProcess_Exited(object sender, EventArgs e)
        {
            try
            {
                bProcessRunning = false;
                Process p = (Process)sender;
                string sError = string.Empty;
                if (p.ExitCode == 0)
                {
                    nPercentage = 100;
                    m_ProgressState = eProgressState.eCompleted;
                }
                else
                {
                    if (m_Cancel)
                    {
                        m_ProgressState = eProgressState.eStopped;
                        sError = Properties.Resources.Conversion_Abort;
                    }
                    else
                    {
                        m_ProgressState = eProgressState.eError;
                        sError = Properties.Resources.VideoDownload_ErrorOccured;
                    }
                }

                if (ProgressChanged != null)
                {
                    ProgressEventArgs oProgressEventArgs = null;
                    oProgressEventArgs = new ProgressEventArgs(nPercentage, m_ProgressState, sError);
                    ProgressChanged(this, oProgressEventArgs);
                }
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("oProcess_Exited", ex.Message, "cVideoConvertor");
            }
        }

        /// <summary>
        /// Lines arriving after completion are ignored, so a late line cannot override eCompleted.
        /// Example: "time=00:01:43.26 " gives 103 seconds, which is 50 percent of a 206-second
        /// source. The pattern needs a space after the time value.
        /// </summary>
        void oProcess_ErrorDataReceived(object sender, DataReceivedEventArgs e)
        {
            try
            {
                if (m_ProgressState != eProgressState.eCompleted)
                {
                    string sData = e.Data;
                    if (!string.IsNullOrEmpty(sData))
                    {
                        sData = sData.ToLower();
                        // frame= 1314 fps=2003 q=69.9 Lsize=   24661kB time=00:01:43.26 bitrate=1956.5kbits/s

                        if (sData.Contains("time="))
                        {
                            // match:   time=00:01:43.26 
                            string sRegExpression = @"time=[ ]{0,}(.*?)[ ]";
                            Match oMatch = Regex.Match(sData, sRegExpression, RegexOptions.IgnoreCase);
                            if (oMatch != null && !string.IsNullOrEmpty(oMatch.Value) && oMatch.Groups.Count > 1)
                            {
                                string[] arrDurations = oMatch.Groups[1].Value.Split(new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
                                if (arrDurations.Length > 0)
                                {
                                    string[] arrTimes = arrDurations[0].Split(new string[] { ":" }, StringSplitOptions.RemoveEmptyEntries);
                                    int nCurrentTimeInSeconds = (Convert.ToInt32(arrTimes[0]) * 3600) + (Convert.ToInt32(arrTimes[1]) * 60) + (Convert.ToInt32(arrTimes[2]));
                                    // A zero time keeps the previous percentage. If no duration
                                    // was parsed, the division gives infinity, Convert.ToInt32
                                    // throws, and the catch logs it, so no event is raised for
                                    // that line.
                                    if (nCurrentTimeInSeconds > 0)
                                    {
                                        nPercentage = Convert.ToInt32((Convert.ToDouble(nCurrentTimeInSeconds) / m_VideoDuration) * 100);
                                    }
                                    m_ProgressState = eProgressState.eProgress;
                                    if (ProgressChanged != null)
                                    {
                                        ProgressEventArgs oProgressEventArgs = new ProgressEventArgs(nPercentage, m_ProgressState);
                                        ProgressChanged(this, oProgressEventArgs);
                                    }
                                }
                            }
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("oProcess_ErrorDataReceived", ex.Message, "cVideoConvertor");
            }
        }
    }
}
