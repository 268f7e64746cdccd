using System;
using System.Drawing;
using System.Windows.Forms;

namespace YouTubeDownloader
{
    /// <summary>
    /// The dimmed backdrop shown over the owner window while a modal dialog is open: a borderless,
    /// half-transparent dark form that covers its owner exactly.
    /// </summary>
    public class frmModalBackground : Form
    {
        #region Fields

        /// <summary>Error log of this form.</summary>
        private cErrorLog oErrorLog = new cErrorLog();

        #endregion

        #region Constructor

        /// <summary>Sets up the borderless, dark, half-transparent form.</summary>
        public frmModalBackground()
        {
            oErrorLog.ClassName = "frmModalBackground";
            oErrorLog.DisableLogging = Program.DisableLogging;
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.Manual;
            ShowInTaskbar = false;
            BackColor = Color.Black;
            Opacity = 0.5;
        }

        #endregion

        #region Events

        /// <summary>Covers the owner's bounds once the form is shown with an owner.</summary>
        protected override void OnLoad(EventArgs e)
        {
            try
            {
                if (Owner != null)
                    Bounds = Owner.Bounds;
            }
            catch (Exception ex)
            {
                oErrorLog.Write("OnLoad", ex.Message);
            }
            base.OnLoad(e);
        }

        #endregion
    }
}
