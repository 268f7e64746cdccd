// The recorder compiles the downloader's cErrorLog and Win32Apis (namespace YouTubeDownloader)
// and its skin controls; cErrorLog reads Program.sApplicationProductWithoutSpace, which is this
// recorder's Program in this build.
global using YouTubeDownloader;
global using Program = FastScreenRecorder.Program;

using System;
using System.Drawing;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;

namespace FastScreenRecorder
{
    /// <summary>
    /// Start of the screen recorder and the state its forms share: the chosen area, the shortcut
    /// keys, the recording settings kept in the registry and the state of the running recording.
    /// </summary>
    internal static partial class Program
    {
        #region Application names
        /// <summary>Product name without spaces; names the data folder of the error log.</summary>
        public const string sApplicationProductWithoutSpace = "FastScreenRecorder";
        /// <summary>Caption of the forms and message boxes.</summary>
        public static string sAppTitle = "Fast Screen Recorder";
        /// <summary>Settings key under HKEY_CURRENT_USER\Software.</summary>
        public static string sRegistrySubLocation = @"ExampleVendor\FastScreenRecorder";
        /// <summary>Language of the captions; the forms widen controls for some of them.</summary>
        public static string sLanguageCode = "en";
        /// <summary>The error log every class writes to.</summary>
        public static cErrorLog oErrorLog = new cErrorLog();
        #endregion

        #region Registration
        /// <summary>
        /// The recorder has no registration step of its own: it runs as the unregistered version
        /// (watermark, two-minute recordings, no stop-after setting) and nothing here sets it.
        /// </summary>
        public static bool bRegistered = false;
        /// <summary>True when a registered copy has run past its period; then it is limited too.</summary>
        public static bool bExpired = false;
        #endregion

        #region Recording state
        /// <summary>A recording runs (from Record until frmFinish is closed).</summary>
        public static bool bRecordingStarted = false;
        /// <summary>Set while a start, stop, pause or resume is under way; hotkeys wait for them.</summary>
        public static bool bStartProcessRunning = false;
        public static bool bStopProcessRunning = false;
        public static bool bPauseProcessRunning = false;
        public static bool bResumeProcessRunning = false;
        /// <summary>Start of the running stretch (clock) and of the recording (stop-after limit).</summary>
        public static DateTime dtCurrentBaseTime = DateTime.MinValue;
        public static DateTime dtStopBaseTime = DateTime.MinValue;
        /// <summary>Seconds recorded in the stretches before the running one.</summary>
        public static double nPreviousElapsedTime = 0;
        /// <summary>Seconds already joined, for frmFinish's progress bar.</summary>
        public static double nPreviousSegmentsTime = 0;
        public static double nCurrentSegmentTime = 0;
        /// <summary>Folder of the stretches of the running recording, and the saved video.</summary>
        public static string sCurrentWorkingDirectory = string.Empty;
        public static string sCurrentVideoFileName = string.Empty;
        #endregion

        #region Area
        /// <summary>Full screen (with or without the taskbar) or the custom area below.</summary>
        public static bool bFullScreen = true;
        public static bool bWithoutTaskBar = false;
        /// <summary>The area shown in frmAreaSelection.</summary>
        public static int nSelectedResWidth = 800;
        public static int nSelectedResHeight = 600;
        public static int nOffSetX = 0;
        public static int nOffsetY = 0;
        /// <summary>The last custom area, restored when Custom is chosen again.</summary>
        public static int nCustomResWidth = 0;
        public static int nCustomResHeight = 0;
        public static int nCustomOffSetX = 0;
        public static int nCustomOffsetY = 0;
        /// <summary>The area the running recording captures, fixed when Record is pressed.</summary>
        public static int nToUseSelectedResWidth = 0;
        public static int nToUseSelectedResHeight = 0;
        public static int nToUseOffSetX = 0;
        public static int nToUseOffsetY = 0;
        #endregion

        #region Settings
        public static bool bRecordSpeaker = true;
        public static bool bRecordMic = false;
        public static string sSelectedSpeakerDevice = string.Empty;
        public static string sSelectedMicDevice = string.Empty;
        public static bool bRecordMouse = true;
        public static bool bShowCountdown = true;
        public static bool bStopRecordingAfter = false;
        public static double nStopRecordingAfterSeconds = 0;
        public static string sRecordingLocation = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
        /// <summary>Shortcut keys: display text, modifier flags (Alt 1, Ctrl 2, Shift 4) and key code.</summary>
        public static string sStartStopShortcutDisplay = "Alt+Ctrl+Shift+S";
        public static uint nStartStopShortcutModifier = 7;
        public static uint nStartStopShortcutKey = 83;
        public static string sPauseResumeShortcutDisplay = "Alt+Ctrl+Shift+A";
        public static uint nPauseResumeShortcutModifier = 7;
        public static uint nPauseResumeShortcutKey = 65;
        /// <summary>FFmpeg, which captures and joins; the "FFMPEGPath" setting can point elsewhere.</summary>
        public static string sFFMPEGPath = System.IO.Path.Combine(Application.StartupPath, "ffmpeg.exe");
        /// <summary>The preferred video player, looked up once by frmFinish.</summary>
        public static string sFvpPath = string.Empty;
        public static bool bFvpChecked = false;
        public static bool bFvpInstalled = false;
        #endregion

        #region Settings in the registry
        /// <summary>
        /// Reads the settings that frmMain.SaveSettings writes under Software\sRegistrySubLocation;
        /// a missing value keeps its default.
        /// </summary>
        public static void LoadSettings()
        {
            RegistryKey oKey = null;
            try
            {
                oKey = Registry.CurrentUser.OpenSubKey("Software\\" + sRegistrySubLocation, false);
                if (oKey == null)
                {
                    return;
                }
                bRecordSpeaker = Convert.ToBoolean(oKey.GetValue("RecordSpeaker", bRecordSpeaker));
                sSelectedSpeakerDevice = GetStringFromRegistry(oKey, "SelectedSpeakerDevice");
                bRecordMic = Convert.ToBoolean(oKey.GetValue("RecordMic", bRecordMic));
                sSelectedMicDevice = GetStringFromRegistry(oKey, "SelectedMicDevice");
                bFullScreen = Convert.ToBoolean(oKey.GetValue("FullScreen", bFullScreen));
                bWithoutTaskBar = Convert.ToBoolean(oKey.GetValue("WithoutTaskbar", bWithoutTaskBar));
                nSelectedResWidth = Convert.ToInt32(oKey.GetValue("SelectedResWidth", nSelectedResWidth));
                nSelectedResHeight = Convert.ToInt32(oKey.GetValue("SelectedResHeight", nSelectedResHeight));
                nOffSetX = Convert.ToInt32(oKey.GetValue("OffSetX", nOffSetX));
                nOffsetY = Convert.ToInt32(oKey.GetValue("OffsetY", nOffsetY));
                nCustomResWidth = Convert.ToInt32(oKey.GetValue("CustomResWidth", nCustomResWidth));
                nCustomResHeight = Convert.ToInt32(oKey.GetValue("CustomResHeight", nCustomResHeight));
                nCustomOffSetX = Convert.ToInt32(oKey.GetValue("CustomOffSetX", nCustomOffSetX));
                nCustomOffsetY = Convert.ToInt32(oKey.GetValue("CustomOffsetY", nCustomOffsetY));
                bShowCountdown = Convert.ToBoolean(oKey.GetValue("ShowCountDown", bShowCountdown));
                string sLocation = GetStringFromRegistry(oKey, "RecordingLocation");
                if (!string.IsNullOrEmpty(sLocation))
                {
                    sRecordingLocation = sLocation;
                }
                bRecordMouse = Convert.ToBoolean(oKey.GetValue("RecordMouse", bRecordMouse));
                bStopRecordingAfter = Convert.ToBoolean(oKey.GetValue("StopRecordingAfter", bStopRecordingAfter));
                nStopRecordingAfterSeconds = Convert.ToDouble(oKey.GetValue("StopRecordingAfterSeconds", nStopRecordingAfterSeconds));
                sStartStopShortcutDisplay = Convert.ToString(oKey.GetValue("StartStopShortcutDisplay", sStartStopShortcutDisplay));
                sPauseResumeShortcutDisplay = Convert.ToString(oKey.GetValue("PauseResumeShortcutDisplay", sPauseResumeShortcutDisplay));
                nStartStopShortcutModifier = Convert.ToUInt32(oKey.GetValue("StartStopShortcutModifier", nStartStopShortcutModifier));
                nPauseResumeShortcutModifier = Convert.ToUInt32(oKey.GetValue("PauseResumeShortcutModifier", nPauseResumeShortcutModifier));
                nStartStopShortcutKey = Convert.ToUInt32(oKey.GetValue("StartStopShortcutKey", nStartStopShortcutKey));
                nPauseResumeShortcutKey = Convert.ToUInt32(oKey.GetValue("PauseResumeShortcutKey", nPauseResumeShortcutKey));
                string sPath = GetStringFromRegistry(oKey, "FFMPEGPath");
                if (!string.IsNullOrEmpty(sPath))
                {
                    sFFMPEGPath = sPath;
                }
                // The captions follow the UI culture; a saved language selects it.
                string sLanguage = GetStringFromRegistry(oKey, "Language");
                if (!string.IsNullOrEmpty(sLanguage))
                {
                    sLanguageCode = sLanguage;
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo(sLanguage);
                }
            }
            catch (Exception ex)
            {
                oErrorLog.Write("LoadSettings", ex.Message, "Program");
            }
            finally
            {
                if (oKey != null)
                {
                    oKey.Close();
                }
            }
        }

        /// <summary>Returns a registry value as text, or an empty string when it is missing.</summary>
        public static string GetStringFromRegistry(RegistryKey oKey, string sValueName)
        {
            try
            {
                return Convert.ToString(oKey.GetValue(sValueName, string.Empty));
            }
            catch (Exception ex)
            {
                oErrorLog.Write("GetStringFromRegistry", ex.Message, "Program");
            }
            return string.Empty;
        }
        #endregion

        #region Screen
        /// <summary>Width of the primary screen in pixels.</summary>
        public static int GetPrimaryBoundsWidth()
        {
            return Screen.PrimaryScreen.Bounds.Width;
        }

        /// <summary>Height of the primary screen in pixels.</summary>
        public static int GetPrimaryBoundsHeight()
        {
            return Screen.PrimaryScreen.Bounds.Height;
        }

        /// <summary>Width of the primary screen without the taskbar.</summary>
        public static int GetPrimaryWorkingAreaWidth()
        {
            return Screen.PrimaryScreen.WorkingArea.Width;
        }

        /// <summary>Height of the primary screen without the taskbar.</summary>
        public static int GetPrimaryWorkingAreaHeight()
        {
            return Screen.PrimaryScreen.WorkingArea.Height;
        }
        #endregion

        #region Windows
        private const int WM_NCLBUTTONDOWN = 0xA1;
        private const int HT_CAPTION = 0x2;
        private static readonly IntPtr HWND_TOPMOST = new IntPtr(-1);
        private const uint SWP_NOSIZE = 0x0001;
        private const uint SWP_NOMOVE = 0x0002;

        [DllImport("user32.dll")]
        private static extern bool ReleaseCapture();

        [DllImport("user32.dll")]
        private static extern int SendMessage(IntPtr hWnd, int nMsg, int wParam, int lParam);

        [DllImport("user32.dll")]
        private static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int X, int Y, int cx, int cy, uint uFlags);

        /// <summary>Brings a window to the front and gives it the keyboard.</summary>
        [DllImport("user32.dll")]
        public static extern bool SetForegroundWindow(IntPtr hWnd);

        /// <summary>Keeps a window above all windows that are not topmost.</summary>
        public static void ShowWindowsTopMost(IntPtr hWnd)
        {
            try
            {
                SetWindowPos(hWnd, HWND_TOPMOST, 0, 0, 0, 0, SWP_NOMOVE | SWP_NOSIZE);
            }
            catch (Exception ex)
            {
                oErrorLog.Write("ShowWindowsTopMost", ex.Message, "Program");
            }
        }

        /// <summary>Moves a borderless form with the mouse, as a drag of its title bar would.</summary>
        public static void DragForm(Form oForm, MouseEventArgs e)
        {
            try
            {
                if (e.Button == MouseButtons.Left)
                {
                    ReleaseCapture();
                    SendMessage(oForm.Handle, WM_NCLBUTTONDOWN, HT_CAPTION, 0);
                }
            }
            catch (Exception ex)
            {
                oErrorLog.Write("DragForm", ex.Message, "Program");
            }
        }
        #endregion
    }
}
