/*
 * Dialog that shows quality strings supplied by the caller and records the one picked. The caller
 * fills oAvailableQuality before the form loads. The Load handler copies that list into the combo
 * box and preselects its first entry, and the OK handler copies the selection into
 * sSelectedQuality and closes the form.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
namespace YouTubeDownloader
{
    public partial class frmQuality : Form
    {
        /// <summary>
        /// Read only in the Load handler, so it must be assigned before the form is shown; null or
        /// an empty list leaves the combo box empty.
        /// </summary>
        public List<String> oAvailableQuality;
        /// <summary>
        /// Stays empty unless OK succeeds with an item selected.
        /// </summary>
        public string sSelectedQuality = string.Empty;
        private cErrorLog oErrorLog = new cErrorLog();
        public frmQuality()
        {
            InitializeComponent();
            oErrorLog.ClassName = "frmQuality";
            oErrorLog.DisableLogging = Program.DisableLogging;
            this.Text = Properties.Resources.Quality_title;
            label1.Text = Properties.Resources.Quality_AvailableLabel;
            label3.Text = Properties.Resources.Quality_VideoQuality;
            btnOK.Text = Properties.Resources.Quality_ok;
            // For Hindi, the button and both labels get a fixed 15-pixel font that keeps each
            // control's family and style.
            if (Program.sLanguageCode == "hi")
            {
                btnOK.Font = new Font(btnOK.Font.FontFamily, (float)15, btnOK.Font.Style, GraphicsUnit.Pixel);
                label1.Font = new Font(label1.Font.FontFamily, (float)15, label1.Font.Style, GraphicsUnit.Pixel);
                label3.Font = new Font(label3.Font.FontFamily, (float)15, label3.Font.Style, GraphicsUnit.Pixel);
            }
        }
        private void frmQuality_Load(object sender, EventArgs e)
        {
            try
            {
                if (oAvailableQuality != null && oAvailableQuality.Count > 0)
                {
                    foreach (string quality in oAvailableQuality)
                    {
                        this.cmbQuality.Items.Add(quality);
                    }
                    this.cmbQuality.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                oErrorLog.Write("frmQuality_Load", ex.Message);
            }
        }
        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                // With nothing selected, SelectedItem is null and ToString throws. The catch logs
                // the error, the form stays open and sSelectedQuality keeps its previous value.
                this.sSelectedQuality = this.cmbQuality.SelectedItem.ToString();
                this.Close();
            }
            catch (Exception ex)
            {
                oErrorLog.Write("btnOK_Click", ex.Message);
            }
        }
    }
}
