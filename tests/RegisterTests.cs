using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using YouTubeDownloader;

namespace Tests
{
    /// <summary>
    /// Register and trial, and the updates and components frmDownload fetches, against the web stand-in (its licence
    /// service refuses every key). The message boxes the forms show are closed as they open. Run alone, as
    /// other classes set the same Program proxy settings.
    /// </summary>
    [CollectionDefinition("Register", DisableParallelization = true)]
    public class RegisterCollection
    {
    }

    [Collection("Register")]
    public class RegisterTests : IClassFixture<WebStandIn>
    {
        readonly WebStandIn oWeb;

        public RegisterTests(WebStandIn oWeb)
        {
            this.oWeb = oWeb;
            Program.bUseProxy = true;
            Program.sAddress = "127.0.0.1";
            Program.nPort = oWeb.nPort;
        }

        /// <summary>Closes every message box of this thread as it opens (a WinForms timer ticks in its modal loop).</summary>
        static System.Windows.Forms.Timer CloseMessageBoxes()
        {
            System.Windows.Forms.Timer oTimer = new System.Windows.Forms.Timer() { Interval = 200 };
            oTimer.Tick += delegate
            {
                foreach (Form oBox in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                    oBox.Close();
            };
            oTimer.Start();
            return oTimer;
        }

        /// <summary>Lets the transfers and the forms' callbacks run until bDone holds (at most 30 s).</summary>
        static void RunUntil(Func<bool> bDone)
        {
            DateTime oEnd = DateTime.Now.AddSeconds(30);
            while (!bDone() && DateTime.Now < oEnd)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        [Fact]
        public void KeyTheLicenceServiceRefusesIsNotSavedAndTheDialogStaysOpen()
        {
            using (System.Windows.Forms.Timer oCloser = CloseMessageBoxes())
            using (frmRegister oForm = new frmRegister())
            {
                oForm.Show();
                oForm.Controls.OfType<TextBox>().Single().Text = " ABCD-EFGH-IJKL ";
                ((Button)oForm.AcceptButton).PerformClick();
                Assert.False(Program.bRegistered);
                Assert.Equal(string.Empty, Program.LoadRegistrationKey());
                Assert.True(oForm.Visible);
            }
        }

        [Fact]
        public void FreeKeyOfferOverTellsTheCallerInsteadOfOpeningIt()
        {
            int nSaved = Program.nFreekey48hdate;
            try
            {
                Program.nFreekey48hdate = Program.GetCurrentDate() - 3;
                using (frmAvqOffer oForm = new frmAvqOffer())
                {
                    oForm.Show();
                    typeof(frmAvqOffer).GetMethod("btnGetKey_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(oForm, new object[] { null, EventArgs.Empty });
                    Assert.True(oForm.bKeyExpired);
                    Assert.False(oForm.Visible);
                }
            }
            finally
            {
                Program.nFreekey48hdate = nSaved;
            }
        }

        [Fact]
        public void UpdateTheServiceAnnouncesIsFetchedAndAMissingComponentEndsWithNoFile()
        {
            string sComponents = Path.Combine(oWeb.sDir, "components");
            Directory.CreateDirectory(sComponents);
            File.WriteAllText(Path.Combine(sComponents, "setup.exe"), "stand-in installer");
            string sLocation;
            DataRow oRow;
            Assert.True(Program.CheckForUpdate(out sLocation));
            Assert.True(Program.CheckUpdateVersion(out oRow));
            string sInstaller = Path.Combine(Path.GetTempPath(), Convert.ToString(oRow["FileName"]));
            File.Delete(sInstaller);
            try
            {
                // As frmMain.ShowMessageBox hands the update found over.
                using (System.Windows.Forms.Timer oCloser = CloseMessageBoxes())
                using (frmDownload oForm = new frmDownload() { CheckFFmpeg = false, bAutoUpdate = true, oUpdateItemRow = oRow })
                {
                    oForm.Show();
                    // The dialog closes once the transfer is complete, also when the installer can't be started.
                    RunUntil(() => !oForm.Visible);
                    Assert.False(oForm.Visible);
                }
                Assert.Equal("stand-in installer", File.ReadAllText(sInstaller));

                // As frmMain.CheckFFMpeg hands over a missing component; the service has none of that name.
                string sAbsent = Path.Combine(Application.StartupPath, Program.sHelper4ZipFileName);
                using (System.Windows.Forms.Timer oCloser = CloseMessageBoxes())
                using (frmDownload oForm = new frmDownload() { CheckFFmpeg = true, m_DownloadHelperFile4 = true })
                {
                    oForm.Show();
                    RunUntil(() => !oForm.Visible);
                    Assert.False(oForm.Visible);
                }
                Assert.False(File.Exists(sAbsent));
            }
            finally
            {
                File.Delete(sInstaller);
            }
        }
    }
}
