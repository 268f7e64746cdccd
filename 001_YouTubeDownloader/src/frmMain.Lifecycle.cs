/*
 * Sets up and tears down the main download window and runs its background chores. On load it
 * styles the grid, tunes process-wide HTTP settings, fills the conversion, subtitle and resolution
 * choices, reads the saved schedule from the registry and, from the command-line arguments and
 * registration state, decides which one-shot timers to start. A repeating timer fetches the middle
 * header page on a worker thread; the completion handler builds a recommended-host list that the
 * embedded browser's Navigating handler uses to decide which clicked links open in the external
 * browser. WndProc takes window messages from other processes to show the window, exit, or start
 * scheduled downloads, and those downloads arm a timer that stops them at the saved end time. A
 * user close hides the window to the tray unless the tray menu's Exit started it.
 */
using System;
using System.Net;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.Text;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing.Drawing2D;
using System.IO;
using System.Drawing.Imaging;
using System.ServiceProcess;
using YouTubeDownloader.Properties;
using YouTubeDownloader.CustomControls;
using System.Web;
using Math = System.Math;
using System.Net.Cache;
using Microsoft.Win32;
using Microsoft.Win32.TaskScheduler;


namespace YouTubeDownloader
{
    public partial class frmMain : Form
    {

        /// <summary>
        /// Runs once when the form loads. The whole body is in one try, so any exception skips
        /// every remaining step, including the timer choices further down, and is only logged.
        /// </summary>
        private void frmMain_Load(object sender, EventArgs e)
        {
            try
            {
                SetDefaultVideoQuality();

                // The trial label always shows a fixed limit of 5. The registered label looks up
                // the current limit by using Program.nMaxActiveDownload as an index into
                // Program.oMaxActiveValues, so that index must be inside the array's bounds.
                lblMaxActiveDownloadLimitTrial.Text = string.Format("{0} : {1}", YouTubeDownloader.Properties.Resources.Settings_MaxActiveDownload, 5);
                lblMaxActiveDownloadLimit.Text = string.Format("{0} : {1}", YouTubeDownloader.Properties.Resources.Settings_MaxActiveDownload, Program.oMaxActiveValues[Program.nMaxActiveDownload]);

                this.gvDownloadList.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
                this.gvDownloadList.ColumnHeadersHeight = 25;
                // Both header and cell fonts are rebuilt at 12 pixels from their existing font
                // family, so only the size and weight change.
                this.gvDownloadList.ColumnHeadersDefaultCellStyle.Font = new Font(this.gvDownloadList.ColumnHeadersDefaultCellStyle.Font.FontFamily, 12, FontStyle.Bold, GraphicsUnit.Pixel);
                this.gvDownloadList.DefaultCellStyle.Font = new Font(this.gvDownloadList.DefaultCellStyle.Font.FontFamily, 12, FontStyle.Regular, GraphicsUnit.Pixel);
                // Cell borders are all turned off and then only the bottom one is turned back on,
                // which draws one separator line under each row.
                this.gvDownloadList.AdvancedCellBorderStyle.All = DataGridViewAdvancedCellBorderStyle.None;
                this.gvDownloadList.AdvancedCellBorderStyle.Bottom = DataGridViewAdvancedCellBorderStyle.Single;

                // news
                wbMiddleHeader.DocumentText = YouTubeDownloader.Properties.Resources.MiddleHeader;

                // will help in performance of webrequest
                ServicePointManager.DefaultConnectionLimit = 10000;
                // These ServicePointManager settings apply to every HTTP request in the process,
                // not just this form's, because they are static.
                ServicePointManager.Expect100Continue = false;
                ServicePointManager.UseNagleAlgorithm = false;
                ServicePointManager.CheckCertificateRevocationList = false;
                // The inner try lets the load go on with the default protocol set if the runtime
                // rejects any of these protocol flags.
                try
                {
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
                }
                catch (Exception)
                {
                }

                this.Text = Program.GetAssemblyTitle();
                showMeToolStripMenuItem.Text = string.Format(YouTubeDownloader.Properties.Resources.Main_ShowMe, Program.sApplicationName);
                this.notifyIcon1.Text = Program.GetAssemblyTitle();
                this.notifyIcon1.BalloonTipText = string.Format(YouTubeDownloader.Properties.Resources.Main_RunningInBackground, Program.sApplicationName);
                this.notifyIcon1.BalloonTipTitle = Program.sApplicationName;
                this.notifyIcon1.Icon = this.Icon;
                this.notifyIcon1.ContextMenuStrip = this.contextMenuStrip1;

                // ChangeWindowMessageFilter exists only from Windows Vista on, which is major
                // version 6, hence the check. Passing 1 adds msgShowMe to the allowed list, so a
                // process at a lower integrity level can still send the show-me message that
                // WndProc handles.
                if (Environment.OSVersion.Version.Major > 5)
                {
                    Win32Apis.ChangeWindowMessageFilter(Win32Apis.msgShowMe, 1u);
                }

                timer1.Enabled = true;
                
                // Turning Visible off and then on makes the shell remove the tray icon and add it
                // again. It then shows the icon, tooltip and context menu set just above.
                notifyIcon1.Visible = false;
                notifyIcon1.Visible = true;

                optSameAsOriginal.Checked = true;
                
                // The keys are the format codes and the values are display names. Key 9 is
                // inserted before key 8, which matters only to code that walks the dictionary in
                // order; lookups by key are unaffected.
                oConversionFormat = new Dictionary<int, string>();
                oConversionFormat.Add(0, YouTubeDownloader.Properties.Resources.Main_SameAsoriginal);
                oConversionFormat.Add(1, "iPhone , iPad , iPod");
                oConversionFormat.Add(2, "Android");
                oConversionFormat.Add(3, "3GP");
                oConversionFormat.Add(4, "PSP");
                oConversionFormat.Add(5, "AVI");
                oConversionFormat.Add(6, "MP3");
                oConversionFormat.Add(7, "MP4");
                oConversionFormat.Add(9, "MKV");
                oConversionFormat.Add(8, "MOV");
                oConversionFormat.Add(10, "WMV");

                // Every language pair from Program.oLanguageDict is added as a KeyValuePair. The
                // box shows the Value, and ", " separates several chosen entries.
                cmbSubtitle.oParentform = this;
                foreach (KeyValuePair<string,string> oItem in Program.oLanguageDict)
                {
                    cmbSubtitle.Items.Add(oItem);
                }
                cmbSubtitle.MaxDropDownItems = 50;
                cmbSubtitle.DisplayMember = "Value";
                cmbSubtitle.ValueSeparator = ", ";

                SetDefaultSubtitleLang();

                // The resolution list starts from the "same as original" format, and
                // SetResolutions selects its first entry.
                eConversonFormat oConvFormat = eConversonFormat.eSame;
                Dictionary<int, string> oResDict = GetAppRes(oConvFormat);
                SetResolutions(oResDict, oConvFormat);
                
                webBrowser1.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(webBrowser1_DocumentCompleted);

                LoadScheduleSettings();
                ShowHideEmptyVideoFrame();

                SetRegistrationState();
                SearchResultControl.ofrmMain = this;

                // Element 0 is the executable path, so the switches are read from positions 1 and
                // 2. The "/astart" switch marks a start that should stay minimized, and
                // "setupupdated" in the third position asks for the updated dialog.
                string[] sCmdLine = Environment.GetCommandLineArgs();
                if (sCmdLine.Length > 1 && sCmdLine[1] == "/astart")
                {
                    bAutostartminimized = true;
                }
                if (sCmdLine.Length > 2 && sCmdLine[2] == "setupupdated")
                {
                    bShowDialogUpdated = true;
                }

                // Unregistered copies get the registration prompt timer, but only when the
                // free-key timer is not already running and the app did not start minimized.
                if (Program.bRegistered == false)
                {
                    if (tmrFreeKey.Enabled == false && bAutostartminimized == false)
                    {
                        tmrRegister.Enabled = true;
                    }
                }
                else
                {
                    // Registered copies add "&gid=true" to both header URLs before any code here
                    // fetches them, so every later request carries it.
                    Program.sTopHeaderUrl = Program.sTopHeaderUrl + "&gid=true";
                    Program.sMiddleHeaderUrl = Program.sMiddleHeaderUrl + "&gid=true";

                    if (sCmdLine.Length > 1)
                    {
                        // The "Fastsch" and "Fastisch" arguments start the timers for the general
                        // and the individual scheduled download. The registration test inside
                        // repeats the outer one.
                        if (sCmdLine[1] == "Fastsch" && Program.bRegistered)
                        {
                            tmrStartDownload.Enabled = true;
                        }
                        else if (sCmdLine[1] == "Fastisch" && Program.bRegistered)
                        {
                            tmrIndividualDownload.Enabled = true;
                        }
                    }
                }
                // This test runs after tmrRegister may have been enabled above, so the ffmpeg
                // timer starts only when no registration, free-key or offer prompt is pending and
                // the window is not starting minimized.
                if (tmrRegister.Enabled == false && tmrFreeKey.Enabled == false && tmrOffer.Enabled == false && bAutostartminimized == false)
                {
                    tmrFfmpeg.Enabled = true;
                }
                // The updated dialog takes priority over minimized autostart. With autostart and
                // no offer pending, the form is minimized and tmrHide is enabled. When an offer is
                // pending, the window stays up and bFormShown is set instead.
                if (bShowDialogUpdated)
                {
                    tmrUpdated.Enabled = true;
                }
                else if (bAutostartminimized)
                {
                    if (!tmrOffer.Enabled)
                    {
                        this.WindowState = FormWindowState.Minimized;
                        tmrHide.Enabled = true;
                    }
                    else
                    {
                        this.bFormShown = true;
                    }
                }

                // tmrMessage starts only when EnableDisableAvqTimer did not arm the Avq timer, so
                // load starts at most one of these two prompts.
                EnableDisableAvqTimer();
                if (!bAvqTimerEnabled)
                {
                    tmrMessage.Enabled = true;
                }

                UpdateDownloadCount();
                this.timer2.Enabled = true;

                // The window is pushed to the foreground only when it is not about to be hidden by
                // tmrHide.
                if (!this.tmrHide.Enabled)
                {
                    this.Activate();
                    Program.SetForegroundWindow(this.Handle);
                    this.BringToFront();
                }
            }
            catch (Exception ex)
            {
                this.oErrorLog.Write("frmMain_Load", ex.Message);
            }
        }

        /// <summary>
        /// Arms tmrAvq15 only for unregistered copies whose message has not already been opened,
        /// and only within a day window. Any exception leaves the timer unarmed without being
        /// logged.
        /// </summary>
        private void EnableDisableAvqTimer()
        {
            try
            {
                if (!Program.bRegistered && !Program.bMessageOpened)
                {
                    // The lower-cased setup source is worked out but not used by the test below.
                    string sSetupSource = Program.sSetupSource;
                    if (!string.IsNullOrEmpty(sSetupSource))
                    {
                        sSetupSource = sSetupSource.ToLower();
                    }

                    // The day count is whole days from a fixed base date to today. Both values are
                    // date-only, so TotalDays is an integer before the conversion.
                    DateTime oBaseDate = new DateTime(2013, 7, 10);
                    DateTime oToDate = DateTime.Now.Date;
                    TimeSpan oDateDiff = oToDate.Subtract(oBaseDate);
                    int nDays = Convert.ToInt32(oDateDiff.TotalDays);

                    // The window ends two days after Program.nFreekey48hdate, counted on the same
                    // day scale. For example, with a value of 100 the timer is armed on days 0 to
                    // 102 and never after that.
                    if (nDays <= (Program.nFreekey48hdate + 2))
                    {
                        bAvqTimerEnabled = true;
                        // The timer runs on a thread-pool thread. Its first tick is one minute
                        // after arming, and it then ticks every minute until the callback disposes
                        // it.
                        tmrAvq15 = new System.Threading.Timer(new TimerCallback(tmrAvq15_Tick), null, 60000, 60000);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Counts timer ticks and fires once. Starting from a count of 0, ticks 1 to 13 raise it to
        /// 13, and the 14th tick, about fourteen minutes after arming, disposes the timer and
        /// resets the count.
        /// </summary>
        private void tmrAvq15_Tick(object state)
        {
            try
            {
                if (nAvqTickCount >= 13)
                {
                    tmrAvq15.Dispose();
                    nAvqTickCount = 0;

                    // The nag is shown only when this process does not own the foreground window
                    // or the main form is minimized. If the user is looking at the app, the timer
                    // is still disposed and nothing is shown.
                    uint nHandle = Program.GetForegroundProcessId();
                    if (Process.GetCurrentProcess().Id != nHandle || Program.oFrmMain.WindowState == FormWindowState.Minimized)
                    {
                        // The nag form is created and shown on its own background thread, not on
                        // the UI thread, so it never waits for the main form's message loop.
                        Thread oThread = new Thread(new ThreadStart(ShowAvqNag));
                        oThread.IsBackground = true;
                        oThread.Start();
                    }
                }
                else
                {
                    nAvqTickCount++;
                }
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("tmrAvq15_Tick", ex.Message, "frmMain");
            }
        }

        private void ShowAvqNag()
        {
            try
            {
                frmAvqNag oFrm = new frmAvqNag();
                oFrm.ShowAnimated();
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("ShowAvqNag", ex.Message, "frmMain");
            }
        }

        /// <summary>
        /// Shows the grid's row count. The font drops to 9 pixels once there are more than 99 rows,
        /// so three or more digits fit the label. It then refreshes whether the empty-list frame is
        /// shown.
        /// </summary>
        private void UpdateDownloadCount()
        {
            try
            {
                lblDownloadCount.Text = Convert.ToString(gvDownloadList.RowCount);
                if (gvDownloadList.RowCount > 99)
                {
                    lblDownloadCount.Font = new Font(lblDownloadCount.Font.FontFamily.Name, 9, lblDownloadCount.Font.Style, GraphicsUnit.Pixel);
                }
                else
                {
                    lblDownloadCount.Font = new Font(lblDownloadCount.Font.FontFamily.Name, 12, lblDownloadCount.Font.Style, GraphicsUnit.Pixel);
                }
                ShowHideEmptyVideoFrame();
            }
            catch (Exception ex)
            {
                oErrorLog.Write("UpdateDownloadCount", ex.Message);
            }
        }

        /// <summary>
        /// Binds the combo to the dictionary through a BindingSource, so each item is a
        /// KeyValuePair. Key is the value member and Value is the display member. An empty
        /// dictionary makes the selection of index 0 throw, and the catch logs it. The format
        /// argument is not read.
        /// </summary>
        private void SetResolutions(Dictionary<int, string> oFormatResolution, eConversonFormat oConvFormat)
        {
            try
            {
                cmbConvFormatRes.DataSource = new BindingSource(oFormatResolution, null);
                cmbConvFormatRes.ValueMember = "key";
                cmbConvFormatRes.DisplayMember = "value";
                cmbConvFormatRes.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                oErrorLog.Write("SetResolutions", ex.Message);
            }

        }

        /// <summary>
        /// Runs GetLocation on a background thread so the network request does not block the
        /// caller.
        /// </summary>
        private void StartGetLocation()
        {
            try
            {
                Thread oThread = new Thread(new ThreadStart(GetLocation));
                oThread.IsBackground = true;
                oThread.Start();
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("StartGetLocation", ex.Message, "frmMain");
            }
        }

        /// <summary>
        /// Works out a location code and appends it to the middle header URL as "&amp;cn=". It
        /// first tries the host of the final response URL from a fixed HTTPS home page, then the
        /// page's language tag, and finally the time zone name.
        /// </summary>
        private void GetLocation()
        {
            try
            {
                string sLocation = string.Empty;
                try
                {
                    Uri target = new Uri("https://www.google.com");
                    HttpWebRequest request = null;
                    request = (HttpWebRequest)WebRequest.Create(target);
                    // Without a configured proxy the request sets Proxy to null, so any system
                    // default proxy is bypassed.
                    if (Program.bUseProxy)
                    {
                        WebProxy proxy = new WebProxy(Program.sAddress, Program.nPort);
                        request.Proxy = proxy;
                    }
                    else
                    {
                        request.Proxy = null;
                    }

                    Program.DoNotUnEscape(request.Address);
                    HttpWebResponse response = (HttpWebResponse)request.GetResponse();

                    string sResponse = new StreamReader(response.GetResponseStream(), Encoding.Default).ReadToEnd();
                    string sReqUri = response.ResponseUri.Host;
                    if (!string.IsNullOrEmpty(sReqUri))
                    {
                        sReqUri = sReqUri.ToLower();
                    }
                    if (!string.IsNullOrEmpty(sReqUri))
                    {                    
                        // The code is the last three characters of the host with a leading dot
                        // removed. For example, a host ending ".co.in" gives ".in", then "in". A
                        // host ending ".com" gives "com", which is kept as it is.
                        if (sReqUri.Length > 3)
                        {
                            sLocation = sReqUri.Substring(sReqUri.Length - 3);
                            if (sLocation.StartsWith("."))
                            {
                                sLocation = sLocation.Substring(1);
                            }
                            if (!string.IsNullOrEmpty(sLocation))
                            {
                                sLocation = sLocation.ToLower();
                            }
                            // When the host did not give "in", the lower-cased page body is
                            // searched for an "en-in" lang attribute. Only that case sets
                            // Program.sCurrentLocation. Any failure in this block, including a
                            // network error, is swallowed and falls through to the time zone
                            // check.
                            if (string.IsNullOrEmpty(sLocation) || sLocation != "in")
                            {
                                if (!string.IsNullOrEmpty(sResponse))
                                {
                                    sResponse = sResponse.ToLower();
                                    if (sResponse.Contains("lang=\"en-in\""))
                                    {
                                        sLocation = "in";
                                        Program.sCurrentLocation = "in";
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }

                // The time zone fallback always produces a value, either "in" when the standard
                // zone name contains "india" or "other". The URL therefore always gets a non-empty
                // cn parameter. The Contains call runs even when the name is empty, which is
                // harmless because it is only lower-cased when non-empty.
                if (string.IsNullOrEmpty(sLocation))
                {
                    string sStandardName = TimeZone.CurrentTimeZone.StandardName;
                    if (!string.IsNullOrEmpty(sStandardName))
                    {
                        sStandardName = sStandardName.ToLower();
                    }
                    if (sStandardName.Contains("india"))
                    {
                        Program.sCurrentLocation = "in";
                        sLocation = "in";
                    }
                    else
                    {
                        sLocation = "other";
                    }
                }
                Program.sMiddleHeaderUrl = Program.sMiddleHeaderUrl + "&cn=" + sLocation;
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("GetLocation", ex.Message, "frmMain");
            }
        }

        /// <summary>
        /// Reads the schedule from HKCU\Software\&lt;sRegistrySubLocation&gt;\Schedule and turns it
        /// into a status line shown in lblScheduleStatus. Without the key, or for schedule type 0
        /// or an unknown type, the default status text is shown.
        /// </summary>
        public bool LoadScheduleSettings()
        {
            bool bRetVal = false;
            Program.sScheduleStatus = YouTubeDownloader.Properties.Resources.Main_lblScheduleStatusText;

            RegistryKey oSoftwarePath = Registry.CurrentUser.OpenSubKey("Software");
            RegistryKey oKeyValue = null;
            int nScheduleType = 0;
            // -1 marks a start date or time that is missing. The stored values are DateTime tick
            // counts, so new DateTime(long) turns them back into dates. A missing value stays at
            // DateTime.MinValue.
            long nStartDate = -1;
            long nStartTime = -1;
            int nDaysOfWeek = 0;

            try
            {
                if (oSoftwarePath != null)
                {
                    oKeyValue = oSoftwarePath.OpenSubKey(string.Format("{0}\\Schedule", Program.sRegistrySubLocation));
                    if (oKeyValue != null)
                    {
                        object oValue = oKeyValue.GetValue("ScheduleType");
                        if (oValue != null)
                        {
                            nScheduleType = Convert.ToInt32(oValue);
                        }
                        oValue = oKeyValue.GetValue("DaysOfWeek");
                        if (oValue != null)
                        {
                            nDaysOfWeek = Convert.ToInt32(oValue);
                        }

                        DateTime oStartDate = DateTime.MinValue;
                        DateTime oStartTime = DateTime.MinValue;
                        oValue = oKeyValue.GetValue("StartDate");
                        if (oValue != null)
                        {
                            nStartDate = Convert.ToInt64(oValue);
                        }
                        if (nStartDate != -1)
                        {
                            oStartDate = new DateTime(nStartDate);
                        }

                        oValue = oKeyValue.GetValue("StartTime");
                        if (oValue != null)
                        {
                            nStartTime = Convert.ToInt64(oValue);
                        }
                        if (nStartTime != -1)
                        {
                            oStartTime = new DateTime(nStartTime);
                        }

                        // EndTime is read and converted, but the value is not kept here.
                        // StartDownloadFromSchedule reads it again.
                        oValue = oKeyValue.GetValue("EndTime");
                        if (oValue != null)
                        {
                            Convert.ToInt64(oValue);
                        }

                        Program.sScheduleStatus = YouTubeDownloader.Properties.Resources.Main_lblScheduleStatusText;
                        // The next start is built from the date part of StartDate and the time
                        // part of StartTime.
                        DateTime oActualStartDate = new DateTime(oStartDate.Year, oStartDate.Month, oStartDate.Day, oStartTime.Hour, oStartTime.Minute, oStartTime.Second);
                        switch (nScheduleType)
                        {
                            // Type 1 is a one-time run. It is shown only while that moment is
                            // still in the future; otherwise the default status text from above
                            // stays.
                            case 1:
                                if (DateTime.Now <= oActualStartDate)
                                {
                                    Program.sScheduleStatus = oActualStartDate.ToString("dd/MM/yyyy hh:mm:ss tttt");
                                }
                                break;
                            // Type 2 repeats daily. Once the stored start has passed, it moves to
                            // today at the stored time, or to tomorrow if that time has also
                            // passed today. For example, with a start of 09:00 and the clock at
                            // 10:30, it shows tomorrow at 09:00.
                            case 2:
                                if (DateTime.Now > oActualStartDate)
                                {
                                    oActualStartDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, oStartTime.Hour, oStartTime.Minute, oStartTime.Second);
                                    if (DateTime.Now.TimeOfDay > oActualStartDate.TimeOfDay)
                                    {
                                        oActualStartDate = oActualStartDate.AddDays(1);
                                    }
                                }
                                Program.sScheduleStatus = oActualStartDate.ToString("dd/MM/yyyy hh:mm:ss tttt");
                                break;
                            // Type 3 first gets the next daily time the same way, then moves
                            // forward to the first day whose bit is set in DaysOfWeek.
                            case 3:
                                if (DateTime.Now > oActualStartDate)
                                {
                                    oActualStartDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, oStartTime.Hour, oStartTime.Minute, oStartTime.Second);
                                    if (DateTime.Now.TimeOfDay > oActualStartDate.TimeOfDay)
                                    {
                                        oActualStartDate = oActualStartDate.AddDays(1);
                                    }
                                }

                                // DaysOfWeek is a bit mask: Sunday 0x1, Monday 0x2, Tuesday 0x4,
                                // Wednesday 0x8, Thursday 0x10, Friday 0x20, Saturday 0x40. 0x7F
                                // means every day, so the search is skipped. For example, a mask
                                // of 0x22 (Monday and Friday) and a Wednesday candidate check
                                // Wednesday, then Thursday, and stop at Friday.
                                if (nDaysOfWeek != 0x7F)
                                {
                                    for (int nAdd = 0; nAdd < 7; nAdd++)
                                    {
                                        DateTime oDateCheck = oActualStartDate.AddDays(nAdd);
                                        int nDayFlag = -1;
                                        switch (oDateCheck.DayOfWeek)
                                        {
                                            case DayOfWeek.Friday:
                                                nDayFlag = 0x20;
                                                break;
                                            case DayOfWeek.Monday:
                                                nDayFlag = 0x2;
                                                break;
                                            case DayOfWeek.Saturday:
                                                nDayFlag = 0x40;
                                                break;
                                            case DayOfWeek.Sunday:
                                                nDayFlag = 0x1;
                                                break;
                                            case DayOfWeek.Thursday:
                                                nDayFlag = 0x10;
                                                break;
                                            case DayOfWeek.Tuesday:
                                                nDayFlag = 0x4;
                                                break;
                                            case DayOfWeek.Wednesday:
                                                nDayFlag = 0x8;
                                                break;
                                        }

                                        // When no bit in the mask matches any of the seven days,
                                        // the loop ends without a match and the candidate date is
                                        // left as it was.
                                        if ((nDaysOfWeek & nDayFlag) == nDayFlag)
                                        {
                                            oActualStartDate = oDateCheck;
                                            break;
                                        }
                                    }
                                }
                                Program.sScheduleStatus = oActualStartDate.ToString("dd/MM/yyyy hh:mm:ss tttt");
                                break;
                            case 0: //give the default message
                            default:
                                Program.sScheduleStatus = YouTubeDownloader.Properties.Resources.Main_lblScheduleStatusText;
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                oErrorLog.Write("LoadScheduleSettings", ex.Message);
            }
            finally
            {
                // Both registry keys are closed here on every path, including after an exception.
                // The label is set after this block, so it gets either a computed time or the
                // default text.
                if (oKeyValue != null)
                {
                    oKeyValue.Close();
                    oKeyValue = null;
                }
                if (oSoftwarePath != null)
                {
                    oSoftwarePath.Close();
                    oSoftwarePath = null;
                }
            }
            this.lblScheduleStatus.Text = Program.sScheduleStatus;
            return bRetVal;
        }

        private void webBrowser1_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
        }

        /// <summary>
        /// Starts an asynchronous download of the middle header URL, bypassing the cache, with a
        /// fixed user agent. Its result goes to wbTempMiddle_DownloadStringCompleted. The starting
        /// thread has no UI synchronization context, so the completion event arrives on a pool
        /// thread.
        /// </summary>
        private void DoWork()
        {
            try
            {
                WebClient oRequest = new WebClient();

                RequestCachePolicy requestPolicy = new RequestCachePolicy(RequestCacheLevel.Reload);
                oRequest.CachePolicy = requestPolicy;

                if (Program.bUseProxy)
                {
                    WebProxy proxy = new WebProxy(Program.sAddress, Program.nPort);
                    oRequest.Proxy = proxy;
                }
                oRequest.Headers[HttpRequestHeader.UserAgent] = "Mozilla/5.0";
                oRequest.UseDefaultCredentials = true;
                oRequest.Encoding = Encoding.Default;

                oRequest.DownloadStringCompleted += new DownloadStringCompletedEventHandler(wbTempMiddle_DownloadStringCompleted);
                oRequest.DownloadStringAsync(new Uri(Program.sMiddleHeaderUrl));
            }
            catch (Exception ex)
            {
                oErrorLog.Write("DoWork", ex.Message);
            }
        }

        private delegate void delSetTempText(string sText);

        /// <summary>
        /// The text argument is not displayed; the call makes the header browser load
        /// Program.sMiddleHeaderUrl itself. Calls from other threads are sent to the UI thread
        /// through Invoke because WebBrowser may only be used there.
        /// </summary>
        private void SetTempText(string sText)
        {
            try
            {
                if (this.wbMiddleHeader.InvokeRequired)
                {
                    wbMiddleHeader.Invoke(new delSetTempText(SetTempText), new object[] { sText });
                }
                else
                {
                    wbMiddleHeader.Navigate(Program.sMiddleHeaderUrl);
                }
            }
            catch (Exception ex)
            {
                oErrorLog.Write("SetTempText", ex.Message);
            }
        }

        /// <summary>
        /// Appends each clipboard line that is a full http or https URL and not already a line in
        /// the box, one URL per line.
        /// </summary>
        private void PasteUrlInTextBox()
        {
            try
            {
                string sRegExForUrl = @"(^http[s]{0,1}\://[a-zA-Z0-9\-\.]+\.[a-zA-Z]{2,}(/\S*)?$)";
                string[] sClipBoardData = Clipboard.GetText().Trim().Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string sData in sClipBoardData)
                {
                    string sNewData = sData.Trim();
                    // The box's lines are re-read for each clipboard line, so a URL that appears
                    // twice on the clipboard is added only once.
                    List<string> sTextBoxData = new List<string>(this.txtVideoUrl.Text.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries));
                    if (!string.IsNullOrEmpty(sNewData) && !sTextBoxData.Contains(sNewData))
                    {
                        Match oMatch = Regex.Match(sNewData, sRegExForUrl, RegexOptions.IgnoreCase);
                        if (oMatch != null && !string.IsNullOrEmpty(oMatch.Value))
                        {
                            string sNewValidUrl = oMatch.Groups[1].Value;
                            if (sNewValidUrl == sNewData)
                            {
                                // A newline is inserted only when the box already has text that
                                // does not end in one. An empty box gets no leading blank line.
                                if (!this.txtVideoUrl.Text.EndsWith(Environment.NewLine) & !string.IsNullOrEmpty(this.txtVideoUrl.Text))
                                {
                                    this.txtVideoUrl.Text += Environment.NewLine;
                                }
                                this.txtVideoUrl.Text += sNewValidUrl;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                oErrorLog.Write("PasteUrlInTextBox", ex.Message);
            }
        }

        private void btnPasteUrl_Click(object sender, EventArgs e)
        {
            try
            {
                PasteUrlInTextBox();
            }
            catch (Exception ex)
            {
                oErrorLog.Write("btnPasteUrl_Click", ex.Message);
            }
        }

        /// <summary>
        /// bNavigatingMiddle stops a second fetch from starting while one is still in flight; the
        /// completion handler clears it. The timer keeps firing until a fetch succeeds.
        /// </summary>
        private void timer2_Tick(object sender, EventArgs e)
        {
            try
            {
                if (!this.bNavigatingMiddle)
                {
                    bNavigatingMiddle = true;

                    Thread oThread = new Thread(new ThreadStart(DoWork));
                    oThread.IsBackground = true;
                    oThread.Start();
                }
            }
            catch (Exception ex)
            {
                oErrorLog.Write("timer2_Tick", ex.Message);
            }
        }

        private void wbTempMiddle_DownloadStringCompleted(object sender, DownloadStringCompletedEventArgs e)
        {
            try
            {
                // The busy flag is cleared first, so a failed or cancelled fetch lets the next
                // timer2 tick try again. Only a successful fetch turns timer2 off.
                this.bNavigatingMiddle = false;
                if (e.Error == null && !e.Cancelled)
                {
                    timer2.Enabled = false;
                    string sResult = e.Result;
                    // The recommended-host list is rebuilt from scratch on each successful fetch,
                    // even when the page no longer has the hidden recommendedurls div.
                    oRecommendUrlList.Clear();
                    string sPattern = @"<div id=""recommendedurls"" style=""display:none"">(.*?)recommendedurls";

                    Match oMatch = Regex.Match(sResult, sPattern, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Singleline);
                    if (oMatch != null && !string.IsNullOrEmpty(oMatch.Value) && oMatch.Groups.Count > 1)
                    {
                        string sListOfUrls = oMatch.Groups[1].Value;
                        if (!string.IsNullOrEmpty(sListOfUrls))
                        {
                            // Each line between the div and the closing marker must be longer than
                            // 12 characters. The first 5 and last 6 characters are cut off; for
                            // example, a 20-character line keeps characters 5 to 13, which is 9
                            // characters.
                            string[] sReccomendedUrl = sListOfUrls.Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
                            foreach (string sUrl in sReccomendedUrl)
                            {
                                if (!string.IsNullOrEmpty(sUrl) && sUrl.Length > 12)
                                {
                                    string sNewUrl = sUrl.Substring(5, sUrl.Length - 11);
                                    oRecommendUrlList.Add(sNewUrl);
                                }
                            }
                        }
                    }
                    SetTempText(sResult);
                }
            }
            catch (Exception ex)
            {
                oErrorLog.Write("wbTempMiddle_DownloadStringCompleted", ex.Message);
            }
        }

        /// <summary>
        /// Lets the header page itself and about:blank load in place and cancels every other
        /// navigation. A cancelled link opens in the external default browser only if its host
        /// contains one of the recommended entries; otherwise the click does nothing.
        /// </summary>
        private void wbMiddleHeader_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {
            try
            {
                string sUrl = e.Url.AbsoluteUri;
                if (!string.IsNullOrEmpty(sUrl))
                {
                    sUrl = sUrl.ToLower();
                    // This comparison uses the original AbsoluteUri, not the lower-cased copy, so
                    // the match with the header URL is case-sensitive.
                    if (e.Url.AbsoluteUri == Program.sMiddleHeaderUrl)
                    {
                        return;
                    }
                    if (sUrl == "about:blank")
                    {
                        return;
                    }
                    e.Cancel = true;

                    string sHost = e.Url.Host;
                    if (!string.IsNullOrEmpty(sHost))
                    {
                        sHost = sHost.ToLower();
                    }
                    foreach (string sUrlToCheck in oRecommendUrlList)
                    {
                        if (!string.IsNullOrEmpty(sUrlToCheck))
                        {
                            string sDomainUrl = sUrlToCheck.ToLower();
                            if (sHost.Contains(sDomainUrl))
                            {
                                Process.Start(e.Url.AbsoluteUri);
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                oErrorLog.Write("wbMiddleHeader_Navigating", ex.Message);
            }
        }

        private void txtVideoUrl_MouseEnter(object sender, EventArgs e)
        {
            try
            {
                if (chkAutoPasteUrl.Checked)
                {
                    PasteUrlInTextBox();
                }
            }
            catch (Exception ex)
            {
                oErrorLog.Write("txtVideoUrl_MouseEnter", ex.Message);
            }
        }

        /// <summary>
        /// Restores the window from the tray or taskbar and brings it to the front. It may be
        /// called from any thread, since it re-invokes itself on the UI thread.
        /// </summary>
        public void ShowMe()
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new MethodInvoker(ShowMe));
                }
                else
                {
                    this.Visible = true;
                    this.WindowState = FormWindowState.Normal;
                    Program.SetForegroundWindow(this.Handle);
                }
            }
            catch (Exception ex)
            {
                oErrorLog.Write("ShowMe", ex.Message);
            }
        }

        /// <summary>
        /// Does the same as ShowMe, under its own name in the error log.
        /// </summary>
        public void ShowMeAvqOffer()
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new MethodInvoker(ShowMeAvqOffer));
                }
                else
                {
                    this.Visible = true;
                    this.WindowState = FormWindowState.Normal;
                    Program.SetForegroundWindow(this.Handle);
                }
            }
            catch (Exception ex)
            {
                oErrorLog.Write("ShowMeAvqOffer", ex.Message);
            }
        }

        /// <summary>
        /// Carries out the action code from the show-me message. Codes 0 and 1 both just call
        /// ShowMe, 2 ends the process at once without the closing checks, and any other code is
        /// ignored.
        /// </summary>
        private void TakeAction(int nAction)
        {
            try
            {
                switch (nAction)
                {
                    case 0: //only show the window
                    case 1: //show the window and paste from clipboard
                        ShowMe();
                        break;
                    case 2://close the app
                        Environment.Exit(0);
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                oErrorLog.Write("TakeAction", ex.Message);
            }
        }

        /// <summary>
        /// The custom messages are handled first and base.WndProc still runs for every message,
        /// these included.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == Win32Apis.msgShowMe)
            {
                int nAction = 0;
                // A zero WParam means action 0, which only shows the window.
                if (m.WParam != IntPtr.Zero)
                {
                    nAction = (int)m.WParam;
                }

                TakeAction(nAction);
            }
            else if (m.Msg == Win32Apis.msgShowMeSchedule)
            {
                StartDownloadFromSchedule();
            }
            else if (m.Msg == Win32Apis.msgShowMeindSchedule)
            {
                // The individual schedule id is passed through the registry. It is read and then
                // deleted, so each message uses it once. A later message with no stored id gets an
                // empty string, which matches no schedule.
                string sScheduleId = string.Empty;
                RegistryKey oSoftwarePath = Registry.CurrentUser.OpenSubKey("Software", true);

                RegistryKey oKeyValue = null;
                // CreateSubKey opens the application's key, or creates it if it does not exist
                // yet, with write access so the value can be deleted.
                oKeyValue = oSoftwarePath.CreateSubKey(Program.sRegistrySubLocation);
                if (oKeyValue != null)
                {
                    object oValue = oKeyValue.GetValue("currentscheduleid");
                    if (oValue != null)
                    {
                        sScheduleId = Convert.ToString(oValue);
                    }
                    oKeyValue.DeleteValue("currentscheduleid", false);
                    oKeyValue.Close();
                    oKeyValue = null;
                }

                oSoftwarePath.Close();

                StartIndividualDownloadFromSchedule(sScheduleId);
            }

            base.WndProc(ref m);
        }

        /// <summary>
        /// Starts every pending download for the general schedule. If a quick request to a fixed
        /// HTTPS page fails, it tells the user to check the connection and starts nothing.
        /// </summary>
        private void StartDownloadFromSchedule()
        {
            tabDownloadList.Checked = true;
            RegistryKey oSoftwarePath = Registry.CurrentUser.OpenSubKey("Software");

            RegistryKey oKeyValue = null;
            try
            {
                WebClient oTestNetworkRequest = new WebClient();
                if (Program.bUseProxy)
                {
                    WebProxy oProxy = new WebProxy(Program.sAddress, Program.nPort);
                    oTestNetworkRequest.Proxy = oProxy;
                }
                try
                {
                    oTestNetworkRequest.DownloadString("https://www.google.com/");
                }
                catch (Exception)
                {
                    MessageBox.Show(YouTubeDownloader.Properties.Resources.Main_CheckInternetConnection, Program.sApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                foreach (VideoDownloader oDownloader in oDownloadDict.Values)
                {
                    // Completed, stopped and still-scheduled items are skipped. Paused or failed
                    // items are resumed, and the rest start fresh with pause cleared.
                    if (oDownloader.DownloadState != VideoDownloader.enumDownloadState.Completed && oDownloader.DownloadState != VideoDownloader.enumDownloadState.Stopped && oDownloader.DownloadState != VideoDownloader.enumDownloadState.Scheduled)
                    {
                        if (oDownloader.DownloadState == VideoDownloader.enumDownloadState.Paused || oDownloader.DownloadState == VideoDownloader.enumDownloadState.ErrorOccured)
                        {
                            oDownloader.Resume = true;
                        }
                        else
                        {
                            oDownloader.Resume = false;
                            oDownloader.Pause = false;
                        }
                        oDownloader.IsScheduledDownload = false;
                        oDownloader.DownloadState = VideoDownloader.enumDownloadState.Downloading;
                        // DoEvents runs between downloads so the UI stays responsive while the
                        // loop runs on the UI thread.
                        Application.DoEvents();
                        oDownloader.DownloadVideo();
                    }
                }

                oKeyValue = oSoftwarePath.OpenSubKey(string.Format("{0}\\Schedule", Program.sRegistrySubLocation));
                if (oKeyValue != null)
                {
                    long nEndTime = -1;
                    object oValue = oKeyValue.GetValue("EndTime");
                    if (oValue != null)
                    {
                        nEndTime = Convert.ToInt64(oValue);
                    }
                    if (nEndTime != -1)
                    {
                        DateTime oEndDate = new DateTime(nEndTime);
                        // Only the time of day of EndTime is used, and a negative gap wraps to the
                        // next day. For example, an end of 02:00 when it is now 23:00 gives -21
                        // hours, then 3 hours.
                        TimeSpan oTimeDiff = oEndDate.TimeOfDay - DateTime.Now.TimeOfDay;
                        if (oTimeDiff < TimeSpan.Zero)
                        {
                            oTimeDiff = oTimeDiff.Add(TimeSpan.FromDays(1));
                        }
                        // The one-shot timer calls StopDownload once after that delay. Assigning
                        // tmrStopTimer replaces the reference to any earlier stop timer.
                        this.tmrStopTimer = new System.Threading.Timer(new TimerCallback(StopDownload), null, (long)(oTimeDiff.TotalMilliseconds), Timeout.Infinite);
                    }
                    oKeyValue.Close();
                    oSoftwarePath.Close();
                }
            }
            catch (Exception ex)
            {
                oErrorLog.Write("StartDownloadFromSchedule", ex.Message);
            }
            finally
            {
                if (oKeyValue != null)
                {
                    oKeyValue.Close();
                    oKeyValue = null;
                }
                if (oSoftwarePath != null)
                {
                    oSoftwarePath.Close();
                    oSoftwarePath = null;
                }
            }
        }

        /// <summary>
        /// Starts the downloads that belong to one schedule id, with the same resume rules as the
        /// general schedule but with no connection check. An unknown id does nothing.
        /// </summary>
        private void StartIndividualDownloadFromSchedule(string sScheduleId)
        {
            tabDownloadList.Checked = true;
            try
            {
                if (oScheduleWiseDownloads.ContainsKey(sScheduleId))
                {
                    DateTime oEndTime = DateTime.MinValue;
                    foreach (VideoDownloader oDownloadItems in oScheduleWiseDownloads[sScheduleId])
                    {
                        if (oDownloadItems.DownloadState == VideoDownloader.enumDownloadState.Paused || oDownloadItems.DownloadState == VideoDownloader.enumDownloadState.ErrorOccured)
                        {
                            oDownloadItems.Resume = true;
                        }
                        else
                        {
                            oDownloadItems.Resume = false;
                            oDownloadItems.Pause = false;
                        }
                        // The stop time comes from the last item in the list, so every item in one
                        // schedule is stopped by a single timer.
                        oEndTime = oDownloadItems.ScheduleEndtime;
                        oDownloadItems.IsScheduledDownload = false;
                        oDownloadItems.DownloadState = VideoDownloader.enumDownloadState.Downloading;
                        Application.DoEvents();
                        oDownloadItems.DownloadVideo();
                    }
                    if (oEndTime != DateTime.MinValue)
                    {
                        TimeSpan oTimeDiff = oEndTime.TimeOfDay - DateTime.Now.TimeOfDay;
                        if (oTimeDiff < TimeSpan.Zero)
                        {
                            oTimeDiff = oTimeDiff.Add(TimeSpan.FromDays(1));
                        }
                        this.tmrStopTimer = new System.Threading.Timer(new TimerCallback(StopDownload), null, (long)(oTimeDiff.TotalMilliseconds), Timeout.Infinite);
                    }
                }
            }
            catch (Exception ex)
            {
                oErrorLog.Write("StartIndividualDownloadFromSchedule", ex.Message);
            }
        }

        private void showMeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowMe();
        }

        /// <summary>
        /// The flag tells FormClosing that this close is meant to really quit. If CheckAndClose
        /// returns false, the flag is cleared so a later click on the window's close box hides the
        /// window again.
        /// </summary>
        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            bCloseFromContextMenu = true;
            if (CheckAndClose(null))
            {
                Environment.Exit(0);
            }
            else
            {
                bCloseFromContextMenu = false;
            }
        }

        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // Task Manager and Windows shutdown closes go through uncancelled. Disposing the
                // tray icon stops it from staying in the notification area after the process ends.
                if (e.CloseReason != CloseReason.TaskManagerClosing && e.CloseReason != CloseReason.WindowsShutDown)
                {
                    // Any other close not started from the tray menu is cancelled and only hides
                    // the window, so the app keeps running in the tray.
                    if (bCloseFromContextMenu == false)
                    {
                        e.Cancel = true;
                        this.Visible = false;
                        return;
                    }
                    CheckAndClose(e);
                }
                else
                {
                    notifyIcon1.Dispose();
                }
            }
            catch (Exception ex)
            {
                oErrorLog.Write("frmMain_FormClosing", ex.Message);
            }

        }
    }
}
