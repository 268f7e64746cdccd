using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Microsoft.Win32.TaskScheduler;

namespace YouTubeDownloader
{
    /// <summary>
    /// The downloader's start, its settings (kept in the registry under HKCU\Software\ +
    /// sRegistrySubLocation), its licence state and the helpers every form calls.
    /// </summary>
    internal static class Program
    {
        #region Product names and addresses

        public const string sApplicationCompany = "Example Vendor";
        public const string sApplicationName = "Video Downloader";
        public const string sApplicationProduct = "Video Downloader";
        public const string sApplicationProductWithoutSpace = "VideoDownloader";
        public const string sProductFullName = "Video Downloader Pro";
        public const string sConverterProduct = "Video Converter";
        public const string sConverterTitle = "Video Converter";
        public const string sScheduleName = sApplicationProductWithoutSpace + "Schedule";
        public const string sUpdateScheduleName = sApplicationProductWithoutSpace + "Update";
        public const string sRegistrySubLocation = "ExampleVendor\\" + sApplicationProductWithoutSpace;
        public const string sRegistryLocation = "Software\\" + sRegistrySubLocation;
        /// <summary>Days a new install may be used unregistered.</summary>
        public const string sTrialDays = "7";

        public const string sAboutUrl = "https://vendor.example";
        public const string sHelpUrl = "https://vendor.example/help";
        public const string sContactPageUrl = "https://vendor.example/contact";
        public const string sPurchasePageUrl = "https://vendor.example/purchase";
        public const string sSupportedsitesUrl = "https://vendor.example/supported-sites";
        public const string sRecommendedSoftwareUrl = "https://vendor.example/recommended-software";
        public const string sMessageUrl = "https://vendor.example/app/message";
        /// <summary>Update list: an XML table of rows with Version, Url and FileName.</summary>
        public const string sUpdateUrl = "https://vendor.example/app/update.xml";
        /// <summary>Licence service: answers "valid" only for a key it issued to that machine.</summary>
        public const string sLicenseUrl = "https://vendor.example/app/license";
        /// <summary>The header pages; the forms append further query parameters with "&amp;".</summary>
        public static string sTopHeaderUrl = "https://vendor.example/app/topheader?app=" + sApplicationProductWithoutSpace;
        public static string sMiddleHeaderUrl = "https://vendor.example/app/middleheader?app=" + sApplicationProductWithoutSpace;
        public static string sGoogleUrl = "https://www.youtube.com/results?search_query=";

        #endregion

        #region Helper programs

        public const string sFFMPEGZipFileName = "ffmpeg.zip";
        public const string sHelperZipFileName = "helper.zip";
        public const string sVcredistZipFileName = "vcredist.zip";
        public const string sHelper3ZipFileName = "helper3.zip";
        public const string sHelper4ZipFileName = "helper4.zip";
        /// <summary>Size of the FFmpeg build the update service serves; another size is fetched again.</summary>
        public const long nBundledFFMPEGSize = 84783104;

        /// <summary>FFmpeg, the helper program and their companion files, checked in the program's folder.</summary>
        public static string sFFMPEGFileName = "ffmpeg.exe";
        public static string sHelperFileName = "helper.exe";
        public static string sVcredistFileName = "vcruntime140.dll";
        public static string sHelper3FileNameToCheck = "msvcp140.dll";
        public static string sHelper4FileNameToCheck = "python3.dll";
        public static string sFFMPEGPath = string.Empty;
        public static string sHelperPath = string.Empty;
        public static long m_RequiredFile1ExeSize = nBundledFFMPEGSize;
        /// <summary>Setting: an FFmpeg / helper program outside the program's folder (e.g. /usr/bin/ffmpeg, /usr/bin/yt-dlp).</summary>
        public static string sExternalFFMPEGPath = string.Empty;
        public static string sExternalHelperPath = string.Empty;

        #endregion

        #region Settings and state

        public static string sLocation = string.Empty;
        public static string sQuality = "Best Available";
        public static int nMaxActiveDownload = 0;
        public static bool bUseProxy = false;
        public static string sAddress = string.Empty;
        public static int nPort = 8080;
        public static bool bCloseToSystemTray = true;
        public static bool bAutoUpdate = true;
        public static bool ShowDownloadComplete = true;
        public static bool ShowPendingDownload = true;
        public static string sLanguageCode = "en";
        public static string sAudioLanguageCode = string.Empty;
        public static string sSelectedSubLang = string.Empty;
        public static int nHistoryCount = 0;
        public static string sLastSearch = string.Empty;
        public static string sUserEmail = string.Empty;

        public static string sAffiliateId = string.Empty;
        public static string sSubId = string.Empty;
        public static string sSetupSource = "setup";
        public static string sSetupCampaign = "setup";
        public static string sTempRegData = string.Empty;
        public static bool bDoNotShowMessage = false;

        /// <summary>Day numbers (GetCurrentDate) and counts of the install, checks and offers shown.</summary>
        public static int nInstalldate = 0;
        public static int nFreekey48hdate = 0;
        public static int nMessageCheckdate = 0;
        public static int m_LastUpdateCheckdate = 0;
        public static int m_LastOfferShownDate20191022 = 0;
        public static int m_LastOfferShownCount20191022 = 0;
        public static int m_LastComboOfferShownCount20191022 = 0;
        public static int m_LastWiseOfferShownDate20191022 = 0;
        public static int m_LastWiseOfferShownCount20191022 = 0;

        /// <summary>Licence state: a saved key the licence service confirmed; the trial is over.</summary>
        public static bool bRegistered = false;
        public static bool bExpired = false;
        /// <summary>This start came from a scheduled download ("Fastsch"/"Fastisch"): no update prompt.</summary>
        public static bool bStartupScheduleFound = false;
        public static bool bMessageOpened = false;
        public static bool bGoogleUrlFetched = false;
        public static bool DisableLogging = false;
        public static string sCurrentLocation = string.Empty;
        public static string sScheduleStatus = string.Empty;

        public static frmMain oFrmMain = null;
        public static cErrorLog oErrorLog = new cErrorLog() { ClassName = "Program" };
        public static cYtUtility oYoutube = new cYtUtility() { Cookies = new CookieContainer() };
        public static Dictionary<int, string> oScheduleTypeDict = new Dictionary<int, string>();

        /// <summary>Max active downloads: the saved number and its text; 0 is no limit.</summary>
        public static Dictionary<int, string> oMaxActiveValues = new Dictionary<int, string>()
        {
            { 0, "Unlimited" }, { 1, "1" }, { 2, "2" }, { 3, "3" }, { 4, "4" }, { 5, "5" }, { 10, "10" }, { 15, "15" }, { 20, "20" }
        };

        /// <summary>Subtitle languages offered: code and name.</summary>
        public static Dictionary<string, string> oLanguageDict = new Dictionary<string, string>()
        {
            { "ar", "Arabic" }, { "zh-Hans", "Chinese (Simplified)" }, { "zh-Hant", "Chinese (Traditional)" }, { "cs", "Czech" },
            { "da", "Danish" }, { "nl", "Dutch" }, { "en", "English" }, { "fi", "Finnish" }, { "fr", "French" }, { "de", "German" },
            { "el", "Greek" }, { "he", "Hebrew" }, { "hi", "Hindi" }, { "hu", "Hungarian" }, { "id", "Indonesian" }, { "it", "Italian" },
            { "ja", "Japanese" }, { "ko", "Korean" }, { "no", "Norwegian" }, { "pl", "Polish" }, { "pt", "Portuguese" },
            { "ro", "Romanian" }, { "ru", "Russian" }, { "es", "Spanish" }, { "sv", "Swedish" }, { "th", "Thai" }, { "tr", "Turkish" },
            { "uk", "Ukrainian" }, { "vi", "Vietnamese" }
        };

        private static readonly DateTime m_oBaseDate = new DateTime(2013, 7, 10);
        private static DataTable m_oUpdateTable = null;

        #endregion

        #region Main

        /// <summary>
        /// Starts the downloader: one running copy (a second start hands its action to the first and
        /// ends), settings, language, licence state, then the main window. "extract" unpacks the
        /// helper zips; "/uninstall" closes the running copy and shows frmBeforeUninstall.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            try
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                string[] sArgs = Environment.GetCommandLineArgs();
                LoadSettings();
                SetLanguage();

                if (sArgs.Length > 1 && sArgs[1] == "extract")
                {
                    ExtractHelperFiles();
                    return;
                }

                uint nMsg, nAction;
                GetHandOver(sArgs, out nMsg, out nAction);
                bool bUninstall = nAction == 2;
                if (nMsg == Win32Apis.msgShowMeindSchedule && sArgs.Length > 2)
                {
                    // frmMain.WndProc reads the schedule id from here and deletes it.
                    SaveSetting("currentscheduleid", sArgs[2]);
                }
                if (SingleCopy.HandOverToRunningCopy(nMsg, nAction) && !bUninstall)
                {
                    return;
                }

                CheckRegistration();
                if (bUninstall)
                {
                    if (!bRegistered)
                    {
                        Application.Run(new frmBeforeUninstall());
                    }
                    return;
                }

                SingleCopy.StartHandOverListener((nHandedMsg, nHandedAction) => SingleCopy.DeliverToWindow(oFrmMain, nHandedMsg, nHandedAction));
                AppDomain.CurrentDomain.ProcessExit += (sender, e) => SaveSettings();
                bStartupScheduleFound = nMsg != Win32Apis.msgShowMe;
                bExpired = IsTrialExpired(nInstalldate, GetCurrentDate(), Convert.ToInt32(sTrialDays));

                // The trial-over screen shows once a day, before the main window, while unregistered.
                if (bExpired && !bRegistered && m_LastOfferShownDate20191022 != GetCurrentDate())
                {
                    using (frmTrial oTrial = new frmTrial())
                    {
                        oTrial.ShowDialog();
                    }
                }

                frmMain oForm = new frmMain();
                oFrmMain = oForm;
                Application.Run(oForm);
            }
            catch (Exception ex)
            {
                oErrorLog.Write("Main", ex.Message);
            }
        }

        /// <summary>
        /// Sets the UI culture of this and later threads from the language setting.
        /// </summary>
        private static void SetLanguage()
        {
            try
            {
                CultureInfo oCulture = new CultureInfo(sLanguageCode);
                Thread.CurrentThread.CurrentUICulture = oCulture;
                CultureInfo.DefaultThreadCurrentUICulture = oCulture;
            }
            catch (Exception ex)
            {
                oErrorLog.Write("SetLanguage", ex.Message);
            }
        }

        /// <summary>
        /// Unpacks the helper zips (left in the program's folder or the data folder by frmDownload)
        /// into the program's folder and deletes them; frmMain.CheckFFMpeg starts this with "extract".
        /// </summary>
        private static void ExtractHelperFiles()
        {
            string sDataDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), sApplicationProductWithoutSpace);
            foreach (string sZip in new[] { sFFMPEGZipFileName, sHelperZipFileName, sVcredistZipFileName, sHelper3ZipFileName, sHelper4ZipFileName })
            {
                try
                {
                    string sZipPath = Path.Combine(Application.StartupPath, sZip);
                    if (!File.Exists(sZipPath))
                    {
                        sZipPath = Path.Combine(sDataDir, sZip);
                    }
                    if (File.Exists(sZipPath))
                    {
                        using (ZipArchive oZip = ZipFile.OpenRead(sZipPath))
                        {
                            foreach (ZipArchiveEntry oEntry in oZip.Entries)
                            {
                                if (!string.IsNullOrEmpty(oEntry.Name))
                                {
                                    oEntry.ExtractToFile(Path.Combine(Application.StartupPath, oEntry.Name), true);
                                }
                            }
                        }
                        File.Delete(sZipPath);
                    }
                }
                catch (Exception ex)
                {
                    oErrorLog.Write("ExtractHelperFiles", ex.Message);
                }
            }
        }

        #endregion

        #region Single running copy

        /// <summary>
        /// The window message and action code that a start with these command-line arguments
        /// (args[0] is the program) hands to the running copy, as frmMain.WndProc handles them:
        /// msgShowMe with 1 (show and paste, a plain start), 0 (show, "/astart") or 2 (close,
        /// "/uninstall"); msgShowMeSchedule for "Fastsch"; msgShowMeindSchedule for "Fastisch".
        /// </summary>
        internal static void GetHandOver(string[] sArgs, out uint nMsg, out uint nAction)
        {
            nMsg = Win32Apis.msgShowMe;
            nAction = 1;
            string sFirst = sArgs.Length > 1 ? sArgs[1] : string.Empty;
            if (sFirst == "Fastsch")
            {
                nMsg = Win32Apis.msgShowMeSchedule;
                nAction = 0;
            }
            else if (sFirst == "Fastisch")
            {
                nMsg = Win32Apis.msgShowMeindSchedule;
                nAction = 0;
            }
            else if (sFirst == "/astart")
            {
                nAction = 0;
            }
            else if (sFirst == "/uninstall")
            {
                nAction = 2;
            }
        }

        #endregion

        #region Settings

        /// <summary>
        /// Reads a value of the program's registry key, or oDefault when it is missing or unreadable.
        /// </summary>
        private static T ReadValue<T>(RegistryKey oKey, string sName, T oDefault)
        {
            try
            {
                object oValue = oKey == null ? null : oKey.GetValue(sName);
                return oValue == null ? oDefault : (T)Convert.ChangeType(oValue, typeof(T), CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                return oDefault;
            }
        }

        /// <summary>
        /// Loads every setting from HKCU\Software\ + sRegistrySubLocation (the value names the forms
        /// write too), records the install day on the first start and sets the helper paths.
        /// </summary>
        internal static void LoadSettings()
        {
            RegistryKey oKey = null;
            try
            {
                oKey = Registry.CurrentUser.OpenSubKey(sRegistryLocation);
                sLocation = ReadValue(oKey, "Location", GetDefaultLocation());
                sQuality = ReadValue(oKey, "Quality", "Best Available");
                nMaxActiveDownload = ReadValue(oKey, "MaxActiveDownload", 0);
                if (!oMaxActiveValues.ContainsKey(nMaxActiveDownload))
                {
                    nMaxActiveDownload = 0;
                }
                bUseProxy = ReadValue(oKey, "UseProxy", false);
                sAddress = ReadValue(oKey, "ProxyAddress", string.Empty);
                nPort = ReadValue(oKey, "ProxyPort", 8080);
                bCloseToSystemTray = ReadValue(oKey, "CloseToSystemTray", true);
                bAutoUpdate = ReadValue(oKey, "AutoUpdate", true);
                ShowDownloadComplete = ReadValue(oKey, "ShowDownloadComplete", true);
                ShowPendingDownload = ReadValue(oKey, "ShowPendingDownload", true);
                sLanguageCode = ReadValue(oKey, "Language", "en");
                sAudioLanguageCode = ReadValue(oKey, "AudioLanguage", string.Empty);
                sSelectedSubLang = ReadValue(oKey, "SubtitleLanguage", string.Empty);
                nHistoryCount = ReadValue(oKey, "HistoryCount", 0);
                sLastSearch = ReadValue(oKey, "LastSearch", string.Empty);
                sUserEmail = ReadValue(oKey, "UserEmail", string.Empty);
                sExternalFFMPEGPath = ReadValue(oKey, "FFmpegPath", string.Empty);
                sExternalHelperPath = ReadValue(oKey, "HelperPath", string.Empty);

                sAffiliateId = ReadValue(oKey, "AffiliateId", string.Empty);
                sSubId = ReadValue(oKey, "SubId", string.Empty);
                sSetupSource = ReadValue(oKey, "SetupSource", "setup");
                sSetupCampaign = ReadValue(oKey, "SetupCampaign", "setup");
                sTempRegData = ReadValue(oKey, "TempRegData", string.Empty);
                bDoNotShowMessage = ReadValue(oKey, "DoNotShowMessage", false);

                nInstalldate = ReadValue(oKey, "Installdate", 0);
                nFreekey48hdate = ReadValue(oKey, "Freekey48hdate", 0);
                nMessageCheckdate = ReadValue(oKey, "MessageCheckdate", 0);
                m_LastUpdateCheckdate = ReadValue(oKey, "LastUpdateCheckdate", 0);
                m_LastOfferShownDate20191022 = ReadValue(oKey, "LastOfferShownDate20191022", 0);
                m_LastOfferShownCount20191022 = ReadValue(oKey, "LastOfferShownCount20191022", 0);
                m_LastComboOfferShownCount20191022 = ReadValue(oKey, "LastComboOfferShownCount20191022", 0);
                m_LastWiseOfferShownDate20191022 = ReadValue(oKey, "LastWiseOfferShownDate20191022", 0);
                m_LastWiseOfferShownCount20191022 = ReadValue(oKey, "LastWiseOfferShownCount20191022", 0);
                if (nInstalldate == 0)
                {
                    nInstalldate = GetCurrentDate();
                    SaveSetting("Installdate", nInstalldate);
                }
                SetHelperPaths();
            }
            catch (Exception ex)
            {
                oErrorLog.Write("LoadSettings", ex.Message);
            }
            finally
            {
                if (oKey != null)
                {
                    oKey.Close();
                }
            }
        }

        /// <summary>
        /// Saves the settings the program changes (download, proxy, window, language of audio and
        /// subtitles, history count, last search, e-mail, helper programs); the forms write the UI
        /// language and the offer dates themselves. Returns false when writing fails.
        /// </summary>
        internal static bool SaveSettings()
        {
            RegistryKey oKey = null;
            try
            {
                oKey = Registry.CurrentUser.CreateSubKey(sRegistryLocation);
                oKey.SetValue("Location", sLocation ?? string.Empty);
                oKey.SetValue("Quality", sQuality ?? string.Empty);
                oKey.SetValue("MaxActiveDownload", nMaxActiveDownload);
                oKey.SetValue("UseProxy", bUseProxy);
                oKey.SetValue("ProxyAddress", sAddress ?? string.Empty);
                oKey.SetValue("ProxyPort", nPort);
                oKey.SetValue("CloseToSystemTray", bCloseToSystemTray);
                oKey.SetValue("AutoUpdate", bAutoUpdate);
                oKey.SetValue("ShowDownloadComplete", ShowDownloadComplete);
                oKey.SetValue("ShowPendingDownload", ShowPendingDownload);
                oKey.SetValue("AudioLanguage", sAudioLanguageCode ?? string.Empty);
                oKey.SetValue("SubtitleLanguage", sSelectedSubLang ?? string.Empty);
                oKey.SetValue("HistoryCount", nHistoryCount);
                oKey.SetValue("LastSearch", sLastSearch ?? string.Empty);
                oKey.SetValue("UserEmail", sUserEmail ?? string.Empty);
                oKey.SetValue("FFmpegPath", sExternalFFMPEGPath ?? string.Empty);
                oKey.SetValue("HelperPath", sExternalHelperPath ?? string.Empty);
                SetHelperPaths();
                return true;
            }
            catch (Exception ex)
            {
                oErrorLog.Write("SaveSettings", ex.Message);
                return false;
            }
            finally
            {
                if (oKey != null)
                {
                    oKey.Close();
                }
            }
        }

        /// <summary>
        /// Writes one value of the program's registry key.
        /// </summary>
        internal static void SaveSetting(string sName, object oValue)
        {
            try
            {
                using (RegistryKey oKey = Registry.CurrentUser.CreateSubKey(sRegistryLocation))
                {
                    oKey.SetValue(sName, oValue);
                }
            }
            catch (Exception ex)
            {
                oErrorLog.Write("SaveSetting", ex.Message);
            }
        }

        /// <summary>
        /// The user's videos folder (documents when there is none), the default download location.
        /// </summary>
        private static string GetDefaultLocation()
        {
            string sFolder = Environment.GetFolderPath(Environment.SpecialFolder.MyVideos);
            return string.IsNullOrEmpty(sFolder) ? Environment.GetFolderPath(Environment.SpecialFolder.Personal) : sFolder;
        }

        /// <summary>
        /// Points sFFMPEGPath/sHelperPath at the program's folder, or at the FFmpeg and helper program
        /// the settings name; for those, the files CheckFFMpeg looks for are the programs themselves.
        /// </summary>
        private static void SetHelperPaths()
        {
            try
            {
                if (!string.IsNullOrEmpty(sExternalFFMPEGPath))
                {
                    sFFMPEGFileName = sExternalFFMPEGPath;
                    m_RequiredFile1ExeSize = File.Exists(sExternalFFMPEGPath) ? new FileInfo(sExternalFFMPEGPath).Length : nBundledFFMPEGSize;
                }
                if (!string.IsNullOrEmpty(sExternalHelperPath))
                {
                    sHelperFileName = sVcredistFileName = sHelper3FileNameToCheck = sHelper4FileNameToCheck = sExternalHelperPath;
                }
                sFFMPEGPath = Path.Combine(Application.StartupPath, sFFMPEGFileName);
                sHelperPath = Path.Combine(Application.StartupPath, sHelperFileName);
            }
            catch (Exception ex)
            {
                oErrorLog.Write("SetHelperPaths", ex.Message);
            }
        }

        #endregion

        #region Licence state

        /// <summary>
        /// True when the trial is over: nTrialDays or more days since the install day, or a current
        /// day before it.
        /// </summary>
        internal static bool IsTrialExpired(int nInstallDate, int nToday, int nTrialDays)
        {
            int nDaysUsed = nToday - nInstallDate;
            return nDaysUsed < 0 || nDaysUsed >= nTrialDays;
        }

        /// <summary>
        /// The machine id the licence is bound to: the first hard disk's serial number (cHardDisk),
        /// empty when none can be read.
        /// </summary>
        internal static string GetMachineId()
        {
            try
            {
                List<HardDiskDetails> oDisks = cHardDisk.GetHardDiskDetails();
                return oDisks.Count > 0 ? oDisks[0].SerialNumber : string.Empty;
            }
            catch (Exception ex)
            {
                oErrorLog.Write("GetMachineId", ex.Message);
                return string.Empty;
            }
        }

        /// <summary>
        /// The cipher that keeps the saved key in the registry, keyed to this machine.
        /// </summary>
        private static cEncryptDecrypt GetKeyCipher()
        {
            using (MD5 oMd5 = MD5.Create())
            {
                return new cEncryptDecrypt() { EncKey = oMd5.ComputeHash(Encoding.UTF8.GetBytes(sApplicationProductWithoutSpace + "|" + GetMachineId())) };
            }
        }

        /// <summary>
        /// Saves a licence key (in its encrypted form) for the start-up check; frmRegister calls it
        /// once the licence service has confirmed the key.
        /// </summary>
        internal static bool SaveRegistrationKey(string sKey)
        {
            try
            {
                SaveSetting("RegKey", GetKeyCipher().Encrypt(sKey));
                return true;
            }
            catch (Exception ex)
            {
                oErrorLog.Write("SaveRegistrationKey", ex.Message);
                return false;
            }
        }

        /// <summary>
        /// The saved licence key, or empty when none is saved or it does not decrypt on this machine.
        /// </summary>
        internal static string LoadRegistrationKey()
        {
            try
            {
                using (RegistryKey oKey = Registry.CurrentUser.OpenSubKey(sRegistryLocation))
                {
                    string sStored = ReadValue(oKey, "RegKey", string.Empty);
                    return string.IsNullOrEmpty(sStored) ? string.Empty : GetKeyCipher().Decrypt(sStored);
                }
            }
            catch (Exception ex)
            {
                oErrorLog.Write("LoadRegistrationKey", ex.Message);
                return string.Empty;
            }
        }

        /// <summary>
        /// Asks the licence service about a key for this machine. True only when the service answers
        /// "valid"; no answer or any other answer leaves the program unregistered.
        /// </summary>
        internal static bool VerifyRegistration(string sKey)
        {
            try
            {
                if (string.IsNullOrEmpty(sKey))
                {
                    return false;
                }
                string sUrl = sLicenseUrl + "?product=" + sApplicationProductWithoutSpace + "&key=" + Uri.EscapeDataString(sKey)
                    + "&mid=" + Uri.EscapeDataString(GetMachineId()) + "&version=" + Uri.EscapeDataString(Application.ProductVersion);
                return GetStringFromUrl(sUrl, string.Empty).Trim() == "valid";
            }
            catch (Exception ex)
            {
                oErrorLog.Write("VerifyRegistration", ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Sets bRegistered from the saved key as the licence service confirms it.
        /// </summary>
        internal static void CheckRegistration()
        {
            bRegistered = VerifyRegistration(LoadRegistrationKey());
        }

        #endregion

        #region Updates and messages

        /// <summary>
        /// Fetches the update list (sUpdateUrl) for CheckUpdateVersion and records the check day.
        /// sLocation gets the newest entry's download address. Returns false when nothing came.
        /// </summary>
        public static bool CheckForUpdate(out string sLocation)
        {
            sLocation = string.Empty;
            try
            {
                m_LastUpdateCheckdate = GetCurrentDate();
                SaveSetting("LastUpdateCheckdate", m_LastUpdateCheckdate);
                string sXml = GetStringFromUrl(sUpdateUrl + "?version=" + Application.ProductVersion, string.Empty);
                if (string.IsNullOrEmpty(sXml))
                {
                    return false;
                }
                DataSet oData = new DataSet();
                oData.ReadXml(new StringReader(sXml));
                m_oUpdateTable = oData.Tables.Count > 0 ? oData.Tables[0] : null;
                DataRow oRow;
                if (CheckUpdateVersion(out oRow))
                {
                    sLocation = Convert.ToString(oRow["Url"]);
                }
                return m_oUpdateTable != null;
            }
            catch (Exception ex)
            {
                oErrorLog.Write("CheckForUpdate", ex.Message);
                return false;
            }
        }

        /// <summary>
        /// True when the fetched update list holds a version newer than this program; oUpdateRow is
        /// the newest such row (Version, Url, FileName) for frmDownload.
        /// </summary>
        public static bool CheckUpdateVersion(out DataRow oUpdateRow)
        {
            oUpdateRow = null;
            try
            {
                if (m_oUpdateTable == null || !m_oUpdateTable.Columns.Contains("Version"))
                {
                    return false;
                }
                Version oNewest = new Version(Application.ProductVersion);
                foreach (DataRow oRow in m_oUpdateTable.Rows)
                {
                    Version oVersion;
                    if (Version.TryParse(Convert.ToString(oRow["Version"]), out oVersion) && oVersion > oNewest)
                    {
                        oNewest = oVersion;
                        oUpdateRow = oRow;
                    }
                }
            }
            catch (Exception ex)
            {
                oErrorLog.Write("CheckUpdateVersion", ex.Message);
            }
            return oUpdateRow != null;
        }

        /// <summary>
        /// With auto update on, registers (once) the task that starts the program minimized at logon,
        /// where it checks for updates; with it off, removes that task. Hosts without the Task
        /// Scheduler service only log.
        /// </summary>
        public static void CreateUpdateSchedule()
        {
            try
            {
                using (TaskService oService = new TaskService())
                {
                    Task oTask = oService.GetTask(sUpdateScheduleName);
                    if (!bAutoUpdate && oTask != null)
                    {
                        oService.RootFolder.DeleteTask(sUpdateScheduleName);
                    }
                    else if (bAutoUpdate && oTask == null)
                    {
                        TaskDefinition oDefinition = oService.NewTask();
                        oDefinition.RegistrationInfo.Author = sApplicationProduct;
                        oDefinition.Triggers.Add(new LogonTrigger());
                        oDefinition.Actions.Add(new ExecAction(Application.ExecutablePath, "/astart", Application.StartupPath));
                        oService.RootFolder.RegisterTaskDefinition(sUpdateScheduleName, oDefinition);
                    }
                }
            }
            catch (Exception ex)
            {
                oErrorLog.Write("CreateUpdateSchedule", ex.Message);
            }
        }

        /// <summary>
        /// Records today as the day of the message check (checks stay four days apart, see
        /// frmMain.tmrMessage_Tick) and lets the check go ahead.
        /// </summary>
        public static bool CheckForMessage()
        {
            try
            {
                nMessageCheckdate = GetCurrentDate();
                SaveSetting("MessageCheckdate", nMessageCheckdate);
                return true;
            }
            catch (Exception ex)
            {
                oErrorLog.Write("CheckForMessage", ex.Message);
                return false;
            }
        }

        #endregion

        #region Web helpers

        /// <summary>
        /// A request for sUrl through the proxy setting (none when it is off).
        /// </summary>
        private static HttpWebRequest CreateRequest(string sUrl, string sUserAgent)
        {
            HttpWebRequest oRequest = (HttpWebRequest)WebRequest.Create(sUrl);
            oRequest.Proxy = bUseProxy ? new WebProxy(sAddress, nPort) : null;
            oRequest.Timeout = 30000;
            if (!string.IsNullOrEmpty(sUserAgent))
            {
                oRequest.UserAgent = sUserAgent;
            }
            DoNotUnEscape(oRequest.Address);
            return oRequest;
        }

        /// <summary>
        /// The text at sUrl, fetched through the proxy setting with the given user agent (none when
        /// empty); empty on failure.
        /// </summary>
        public static string GetStringFromUrl(string sUrl, string sUserAgent)
        {
            try
            {
                using (WebResponse oResponse = CreateRequest(sUrl, sUserAgent).GetResponse())
                using (StreamReader oReader = new StreamReader(oResponse.GetResponseStream(), Encoding.UTF8))
                {
                    return oReader.ReadToEnd();
                }
            }
            catch (Exception ex)
            {
                oErrorLog.Write("GetStringFromUrl", ex.Message);
                return string.Empty;
            }
        }

        /// <summary>
        /// The image at sUrl, fetched through the proxy setting; null on failure.
        /// </summary>
        public static Image GetImageFromUrl(string sUrl)
        {
            try
            {
                using (WebResponse oResponse = CreateRequest(sUrl, string.Empty).GetResponse())
                using (Stream oStream = oResponse.GetResponseStream())
                {
                    MemoryStream oBuffer = new MemoryStream();
                    oStream.CopyTo(oBuffer);
                    oBuffer.Position = 0;
                    return Image.FromStream(oBuffer);
                }
            }
            catch (Exception ex)
            {
                oErrorLog.Write("GetImageFromUrl", ex.Message);
                return null;
            }
        }

        /// <summary>
        /// The first group of sPattern's first match in sText; empty when it does not match.
        /// </summary>
        public static string GetMatchedValue(string sText, string sPattern)
        {
            try
            {
                Match oMatch = Regex.Match(sText ?? string.Empty, sPattern, RegexOptions.IgnoreCase);
                return oMatch.Success && oMatch.Groups.Count > 1 ? oMatch.Groups[1].Value : string.Empty;
            }
            catch (Exception ex)
            {
                oErrorLog.Write("GetMatchedValue", ex.Message);
                return string.Empty;
            }
        }

        /// <summary>
        /// Keeps escaped characters (e.g. %2F) of the request address as they are, instead of the
        /// framework unescaping them in the path and query it sends. Runtimes without that flag
        /// field (Mono) already send them unchanged.
        /// </summary>
        public static void DoNotUnEscape(Uri oUri)
        {
            try
            {
                string sPathAndQuery = oUri.PathAndQuery;
                FieldInfo oFlags = typeof(Uri).GetField("m_Flags", BindingFlags.Instance | BindingFlags.NonPublic);
                if (oFlags != null && oFlags.FieldType == typeof(ulong))
                {
                    // PathNotCanonical | QueryNotCanonical
                    oFlags.SetValue(oUri, (ulong)oFlags.GetValue(oUri) & ~0x30UL);
                }
            }
            catch (Exception ex)
            {
                oErrorLog.Write("DoNotUnEscape", ex.Message);
            }
        }

        #endregion

        #region File and value helpers

        /// <summary>
        /// sFileName when no file or folder has that name, else the first free "name (n).ext".
        /// A name with nothing before its extension takes sOriginalFileName (the video title).
        /// </summary>
        public static string GetUniqueFileName(string sFileName, string sOriginalFileName = "")
        {
            try
            {
                string sFolder = Path.GetDirectoryName(sFileName) ?? string.Empty;
                string sName = Path.GetFileNameWithoutExtension(sFileName);
                string sExtension = Path.GetExtension(sFileName);
                if (string.IsNullOrEmpty(sName) && !string.IsNullOrEmpty(sOriginalFileName))
                {
                    sName = string.Join("_", sOriginalFileName.Split(Path.GetInvalidFileNameChars()));
                    sFileName = Path.Combine(sFolder, sName + sExtension);
                }
                string sUnique = sFileName;
                for (int nCount = 1; File.Exists(sUnique) || Directory.Exists(sUnique); nCount++)
                {
                    sUnique = Path.Combine(sFolder, string.Format("{0} ({1}){2}", sName, nCount, sExtension));
                }
                return sUnique;
            }
            catch (Exception ex)
            {
                oErrorLog.Write("GetUniqueFileName", ex.Message);
                return sFileName;
            }
        }

        /// <summary>
        /// A random name for a temporary folder of parts.
        /// </summary>
        public static string GetRandomFolderName()
        {
            return Path.GetFileNameWithoutExtension(Path.GetRandomFileName());
        }

        /// <summary>
        /// Bytes as megabytes, rounded to two decimals.
        /// </summary>
        public static double GetMBFromBytes(long nBytes)
        {
            return Math.Round(nBytes / 1048576.0, 2);
        }

        /// <summary>
        /// Today as a day number counted from 10 July 2013, the base the forms use for dates.
        /// </summary>
        public static int GetCurrentDate()
        {
            return Convert.ToInt32(DateTime.Now.Date.Subtract(m_oBaseDate).TotalDays);
        }

        /// <summary>
        /// The assembly's title, or the application name when it has none.
        /// </summary>
        public static string GetAssemblyTitle()
        {
            object[] oAttributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyTitleAttribute), false);
            string sTitle = oAttributes.Length > 0 ? ((AssemblyTitleAttribute)oAttributes[0]).Title : string.Empty;
            return string.IsNullOrEmpty(sTitle) ? sApplicationName : sTitle;
        }

        /// <summary>
        /// The MD5 hash of the text's UTF-8 bytes, as lower-case hex.
        /// </summary>
        public static string CalculateMd5(string sText)
        {
            using (MD5 oMd5 = MD5.Create())
            {
                byte[] oHash = oMd5.ComputeHash(Encoding.UTF8.GetBytes(sText));
                return BitConverter.ToString(oHash).Replace("-", string.Empty).ToLowerInvariant();
            }
        }

        #endregion

        #region Window helpers

        /// <summary>
        /// Moves a borderless form with the mouse while the left button stays down after e.
        /// </summary>
        public static void DragForm(Form oForm, MouseEventArgs e)
        {
            try
            {
                if (e.Button != MouseButtons.Left)
                {
                    return;
                }
                Point oStart = Cursor.Position;
                Point oFormStart = oForm.Location;
                while (Control.MouseButtons == MouseButtons.Left)
                {
                    Point oNow = Cursor.Position;
                    oForm.Location = new Point(oFormStart.X + oNow.X - oStart.X, oFormStart.Y + oNow.Y - oStart.Y);
                    Application.DoEvents();
                    Thread.Sleep(10);
                }
            }
            catch (Exception ex)
            {
                oErrorLog.Write("DragForm", ex.Message);
            }
        }

        /// <summary>
        /// Brings the program's form with this handle to the front.
        /// </summary>
        public static void SetForegroundWindow(IntPtr hWnd)
        {
            try
            {
                Form oForm = Control.FromHandle(hWnd) as Form;
                if (oForm != null)
                {
                    oForm.Activate();
                }
            }
            catch (Exception ex)
            {
                oErrorLog.Write("SetForegroundWindow", ex.Message);
            }
        }

        /// <summary>
        /// The id of the process whose window is in front: this process when one of its forms is
        /// active, else 0 (another program's).
        /// </summary>
        public static uint GetForegroundProcessId()
        {
            return Form.ActiveForm != null ? (uint)Process.GetCurrentProcess().Id : 0u;
        }

        /// <summary>
        /// Opens a (quoted) video file in the system's player.
        /// </summary>
        public static void PlayVideo(string sFileName)
        {
            try
            {
                Process.Start(new ProcessStartInfo(sFileName.Trim('"')) { UseShellExecute = true });
            }
            catch (Exception ex)
            {
                oErrorLog.Write("PlayVideo", ex.Message);
            }
        }

        #endregion
    }
}
