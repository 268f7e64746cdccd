using System;
using System.Windows.Forms;

namespace FastScreenRecorder
{
    internal static partial class Program
    {
        #region Forms
        /// <summary>The main window; the other forms reach the recording through it.</summary>
        public static frmMain oMainForm = null;
        /// <summary>The window that saves the recording after Stop.</summary>
        public static frmFinish ofrmFinish = null;
        #endregion

        #region Main
        /// <summary>
        /// Starts the recorder. A second copy only asks the first to come forward (msgShowMe with
        /// action 0, see frmMain.WndProc) and ends.
        /// </summary>
        [STAThread]
        static void Main()
        {
            try
            {
                if (SingleCopy.HandOverToRunningCopy(Win32Apis.msgShowMe, 0u))
                {
                    return;
                }

                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                LoadSettings();
                oMainForm = new frmMain();
                SingleCopy.StartHandOverListener((nMsg, nAction) => SingleCopy.DeliverToWindow(oMainForm, nMsg, nAction));
                Application.Run(oMainForm);
            }
            catch (Exception ex)
            {
                oErrorLog.Write("Main", ex.Message, "Program");
            }
        }
        #endregion

        #region StopPreviousProcess
        /// <summary>
        /// Ends the FFmpeg process of the recording that is being saved, when the user closes
        /// frmFinish before the video is saved.
        /// </summary>
        public static void StopPreviousProcess()
        {
            try
            {
                if (oMainForm != null)
                {
                    System.Diagnostics.Process oProcess = oMainForm.oProcess;
                    if (oProcess != null && !oProcess.HasExited)
                    {
                        oProcess.Kill();
                    }
                }
            }
            catch (Exception ex)
            {
                oErrorLog.Write("StopPreviousProcess", ex.Message, "Program");
            }
        }
        #endregion
    }
}
