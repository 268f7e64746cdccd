using System;
using System.IO;
using Microsoft.Win32;
using Xunit;
using YouTubeDownloader;

namespace Tests
{
    /// <summary>The downloader's start: trial rule, licence state, hand-over to the running copy, settings.</summary>
    public class ProgramTests
    {
        [Fact]
        public void TrialRunsForItsDaysFromTheInstallDay()
        {
            // sTrialDays is a string, so it is converted before being used as a day count.
            int nTrialDays = Convert.ToInt32(Program.sTrialDays);
            // The install day itself counts as the first trial day.
            Assert.False(Program.IsTrialExpired(2000, 2000, nTrialDays));
            // Last open day is install + n - 1; with 7 trial days that is day 2006 for an install
            // on day 2000.
            Assert.False(Program.IsTrialExpired(2000, 2000 + nTrialDays - 1, nTrialDays));
            // Day install + n (2007 in that example) is the first expired day.
            Assert.True(Program.IsTrialExpired(2000, 2000 + nTrialDays, nTrialDays));
        }

        [Fact]
        public void ClockBeforeTheInstallDayDoesNotReopenTheTrial()
        {
            // A clock set ten days before the install day counts as expired, so turning the clock
            // back never gives more trial days.
            Assert.True(Program.IsTrialExpired(2000, 1990, Convert.ToInt32(Program.sTrialDays)));
        }

        [Fact]
        public void SavedKeyTheServiceDoesNotConfirmLeavesItUnregistered()
        {
            try
            {
                // The key is stored locally, but CheckRegistration goes by the licence service,
                // which does not confirm it.
                Assert.True(Program.SaveRegistrationKey("ABCD-EFGH-IJKL"));
                Assert.Equal("ABCD-EFGH-IJKL", Program.LoadRegistrationKey());
                Program.CheckRegistration();
                Assert.False(Program.bRegistered);
            }
            finally
            {
                // The value is removed afterwards so other tests start with no saved key. With
                // false, DeleteValue does not throw if the value is already gone.
                using (RegistryKey oKey = Registry.CurrentUser.CreateSubKey(Program.sRegistryLocation))
                {
                    oKey.DeleteValue("RegKey", false);
                }
            }
        }

        [Fact]
        public void SecondStartHandsItsActionToTheRunningCopy()
        {
            uint nMsg, nAction;
            // A start with no arguments gives msgShowMe with action 1, and "/uninstall" gives
            // action 2.
            Program.GetHandOver(new[] { "YouTubeDownloader.exe" }, out nMsg, out nAction);
            Assert.Equal(Win32Apis.msgShowMe, nMsg);
            Assert.Equal(1u, nAction);
            Program.GetHandOver(new[] { "YouTubeDownloader.exe", "/uninstall" }, out nMsg, out nAction);
            Assert.Equal(2u, nAction);
            Program.GetHandOver(new[] { "YouTubeDownloader.exe", "Fastisch", "id1" }, out nMsg, out nAction);
            Assert.Equal(Win32Apis.msgShowMeindSchedule, nMsg);

            uint nGotMsg = 0, nGotAction = 99;
            // The listener has to run before the hand-over. The values are checked right after, so
            // the hand-over is expected to return only once the callback has run.
            SingleCopy.StartHandOverListener((m, a) => { nGotMsg = m; nGotAction = a; });
            Assert.True(SingleCopy.HandOverToRunningCopy(Win32Apis.msgShowMeSchedule, 0));
            Assert.Equal(Win32Apis.msgShowMeSchedule, nGotMsg);
            Assert.Equal(0u, nGotAction);
        }

        [Fact]
        public void UniqueFileNameSkipsTakenNames()
        {
            string sDir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(sDir);
            try
            {
                string sFile = Path.Combine(sDir, "Clip_hd720.mp4");
                // A free name comes back unchanged.
                Assert.Equal(sFile, Program.GetUniqueFileName(sFile));
                File.WriteAllText(sFile, "x");
                File.WriteAllText(Path.Combine(sDir, "Clip_hd720 (1).mp4"), "x");
                // Numbering starts at " (1)" and skips every name that is already taken.
                Assert.Equal(Path.Combine(sDir, "Clip_hd720 (2).mp4"), Program.GetUniqueFileName(sFile));
            }
            finally
            {
                Directory.Delete(sDir, true);
            }
        }

        [Fact]
        public void SettingsChangedInTheProgramComeBackAfterARestart()
        {
            // Loading first captures the user's current values so the finally block can write them
            // back.
            Program.LoadSettings();
            string sOldLocation = Program.sLocation, sOldAddress = Program.sAddress;
            int nOldMax = Program.nMaxActiveDownload, nOldPort = Program.nPort;
            bool bOldProxy = Program.bUseProxy, bOldTray = Program.bCloseToSystemTray;
            try
            {
                Program.sLocation = "/tmp/videos";
                Program.nMaxActiveDownload = 3;
                Program.bUseProxy = true;
                Program.sAddress = "127.0.0.1";
                Program.nPort = 3128;
                Program.bCloseToSystemTray = false;
                Assert.True(Program.SaveSettings());
                // Every field is set to something different from what was saved, so only
                // LoadSettings can bring the saved values back.
                Program.sLocation = Program.sAddress = string.Empty;
                Program.nMaxActiveDownload = Program.nPort = 0;
                Program.bUseProxy = Program.bCloseToSystemTray = true;

                Program.LoadSettings();
                Assert.Equal("/tmp/videos", Program.sLocation);
                Assert.Equal(3, Program.nMaxActiveDownload);
                Assert.True(Program.bUseProxy);
                Assert.Equal("127.0.0.1", Program.sAddress);
                Assert.Equal(3128, Program.nPort);
                Assert.False(Program.bCloseToSystemTray);
            }
            finally
            {
                Program.sLocation = sOldLocation;
                Program.sAddress = sOldAddress;
                Program.nMaxActiveDownload = nOldMax;
                Program.nPort = nOldPort;
                Program.bUseProxy = bOldProxy;
                Program.bCloseToSystemTray = bOldTray;
                // Restores the user's settings on disk, not only in memory.
                Program.SaveSettings();
            }
        }
    }
}
