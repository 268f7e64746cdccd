/*
 * Shows grey hint text in an empty text box by sending the native EM_SETCUEBANNER message to the
 * edit control. Setting WatermarkText sends it at once if the window handle exists; otherwise
 * OnHandleCreated sends it when the handle is created, which also covers handles that are
 * recreated later.
 */
using System;
using System.Windows.Forms;

namespace YouTubeDownloader
{
    public class TextboxWithWaterMark : TextBox
    {
        #region public member variables
        public string WatermarkText
        {
            get { return m_WatermarkText; }
            set
            { 
                m_WatermarkText = value;
                UpdateWaterMark();
            }
        }
        #endregion

        #region private member variables
        private string m_WatermarkText = string.Empty;
        private System.ComponentModel.IContainer components;
        #endregion

        #region P/Invoke code
        private const UInt32 ECM_FIRST = 0x1500;
        /// <summary>
        /// The cue-banner message number is defined as an offset from the edit-control message
        /// base.
        /// </summary>
        internal const UInt32 EM_SETCUEBANNER = ECM_FIRST + 1;

        /// <summary>
        /// Unicode marshaling is needed because the cue-banner message takes a wide-character
        /// string.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        private static extern IntPtr SendMessage(IntPtr hWnd, UInt32 Msg, IntPtr wParam, string lParam);
        #endregion

        #region Constructor
        public TextboxWithWaterMark()
        {
            InitializeComponent();
        }
        #endregion

        #region public functions

        #region Functions
        private void UpdateWaterMark()
        {
            try
            {
                // Without a handle there is nothing to send to; the text is applied later in
                // OnHandleCreated.
                if (this.IsHandleCreated)
                {
                    if (m_WatermarkText != null)
                    {
                        // A wParam of 1 keeps the hint visible while the box has focus, as long as
                        // it is empty.
                        SendMessage(this.Handle, EM_SETCUEBANNER,
                                    (IntPtr)1, m_WatermarkText);
                        
                    }
                    else
                    {
                        // Reached only for a null watermark; it sends wParam 0 with the null text.
                        SendMessage(this.Handle, EM_SETCUEBANNER,
                                    (IntPtr)0, m_WatermarkText);
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region Events
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            try
            {
                // Re-sends the stored text each time the handle is created, because text sent to
                // an earlier handle is lost with that handle.
                UpdateWaterMark();
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #endregion

        #region Component Designer generated code
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
        #endregion
    }
}
