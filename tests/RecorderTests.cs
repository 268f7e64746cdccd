extern alias rec;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using rec::FastScreenRecorder;
using Microsoft.Win32;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The screen recorder: frmMain joining the stretches of a recording (record groups) with
    /// FFmpeg, the shortcut settings and a second start's hand-over. Needs a display (xvfb-run)
    /// and Debian's ffmpeg.
    /// </summary>
    public class RecorderTests
    {
        private static object Call(object oTarget, string sMethod, params object[] oArgs)
        {
            MethodInfo oMethod = typeof(frmMain).GetMethod(sMethod, BindingFlags.Instance | BindingFlags.NonPublic);
            oMethod.Invoke(oTarget, oArgs);
            return oArgs;
        }

        private static string Run(string sFile, string sArgs)
        {
            ProcessStartInfo oInfo = new ProcessStartInfo(sFile, sArgs);
            oInfo.UseShellExecute = false;
            oInfo.RedirectStandardOutput = true;
            oInfo.RedirectStandardError = true;
            using (Process oProcess = Process.Start(oInfo))
            {
                string sOut = oProcess.StandardOutput.ReadToEnd();
                oProcess.StandardError.ReadToEnd();
                oProcess.WaitForExit();
                return sOut.Trim();
            }
        }

        /// <summary>A one-second stretch, named by ticks as RecordVideo names them.</summary>
        private static string MakeStretch(string sDir, long nTicks)
        {
            string sFile = Path.Combine(sDir, nTicks + ".mp4");
            Run("ffmpeg", "-v error -f lavfi -i testsrc=size=320x240:rate=25 -t 1 -c:v libx264 -pix_fmt yuv420p -y \"" + sFile + "\"");
            return sFile;
        }

        /// <summary>Joins the groups as Stop does; returns whether RecordingStopped was raised.</summary>
        private static bool Join(frmMain oForm, string sRoot, params cRecordGroup[] oGroups)
        {
            Program.sRecordingLocation = Path.Combine(sRoot, "out");
            Program.nToUseSelectedResWidth = 320;
            Program.nToUseSelectedResHeight = 240;
            List<cRecordGroup> lstGroups = (List<cRecordGroup>)typeof(frmMain).GetField("lstRecordGroup", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(oForm);
            lstGroups.Clear();
            lstGroups.AddRange(oGroups);
            bool bStopped = false;
            oForm.RecordingStopped += delegate (object sender) { bStopped = true; };
            Call(oForm, "CreateVideoFile");
            return bStopped;
        }

        private static string NewWorkingDirectory()
        {
            string sRoot = Path.Combine(Path.GetTempPath(), "RecorderTests_" + Guid.NewGuid().ToString("N"));
            Program.sCurrentWorkingDirectory = Path.Combine(sRoot, "work");
            Directory.CreateDirectory(Program.sCurrentWorkingDirectory);
            Program.sFFMPEGPath = "ffmpeg";
            return sRoot;
        }

        /// <summary>A 1.5-second sound in sDir, named by ticks as the recorder names its audio files.</summary>
        private static string MakeSound(string sDir, long nTicks)
        {
            Directory.CreateDirectory(sDir);
            string sFile = Path.Combine(sDir, nTicks + ".wav");
            Run("ffmpeg", "-v error -f lavfi -i sine=duration=1.5 -y \"" + sFile + "\"");
            return sFile;
        }

        [Fact]
        public void TwoStretchesAreJoinedIntoOneVideoInTheRecordingFolder()
        {
            string sRoot = NewWorkingDirectory();
            using (frmMain oForm = new frmMain())
            {
                long nTicks = DateTime.Now.Ticks;
                cRecordGroup oFirst = new cRecordGroup { VideoFileName = MakeStretch(Program.sCurrentWorkingDirectory, nTicks) };
                cRecordGroup oSecond = new cRecordGroup { VideoFileName = MakeStretch(Program.sCurrentWorkingDirectory, nTicks + 1) };

                Assert.True(Join(oForm, sRoot, oFirst, oSecond));

                Assert.StartsWith(Program.sRecordingLocation, Program.sCurrentVideoFileName);
                Assert.True(File.Exists(Program.sCurrentVideoFileName));
                Assert.False(Directory.Exists(Program.sCurrentWorkingDirectory));
                double nSeconds = double.Parse(Run("ffprobe", "-v error -show_entries format=duration -of csv=p=0 \"" + Program.sCurrentVideoFileName + "\""), CultureInfo.InvariantCulture);
                Assert.InRange(nSeconds, 1.8, 2.3);
                Assert.Equal("320,240", Run("ffprobe", "-v error -select_streams v -show_entries stream=width,height -of csv=p=0 \"" + Program.sCurrentVideoFileName + "\""));
            }
            Directory.Delete(sRoot, true);
        }

        /// <summary>
        /// A speaker piece and a mic file that both started 0.3 s before the video get the same FFmpeg offsets in the
        /// join: the lead cut with -ss, and from the second stretch on the same delay (that stretch's start).
        /// </summary>
        [Fact]
        public void MicThatStartedBeforeTheVideoGetsTheSpeakerPiecesOffsets()
        {
            string sRoot = NewWorkingDirectory();
            // FFmpeg through a wrapper that keeps the arguments of each call.
            Program.sFFMPEGPath = Path.Combine(sRoot, "ffmpeg");
            File.WriteAllText(Program.sFFMPEGPath, "#!/bin/sh\nprintf '%s\\n' \"$*\" >> \"$0.args\"\nexec ffmpeg \"$@\"\n");
            Run("chmod", "+x \"" + Program.sFFMPEGPath + "\"");
            using (frmMain oForm = new frmMain())
            {
                long nTicks = DateTime.Now.Ticks;
                List<cRecordGroup> lstGroups = new List<cRecordGroup>();
                for (int i = 0; i < 2; i++)
                {
                    cRecordGroup oGroup = new cRecordGroup { VideoFileName = MakeStretch(Program.sCurrentWorkingDirectory, nTicks + i), RecordSpeaker = true, RecordMic = true };
                    long nStart = new FileInfo(oGroup.VideoFileName).CreationTime.Ticks - 3000000;
                    oGroup.AudioFiles.Add(MakeSound(Path.Combine(Program.sCurrentWorkingDirectory, "speaker"), nStart));
                    oGroup.MicAudioFileName = MakeSound(Path.Combine(Program.sCurrentWorkingDirectory, "mic"), nStart);
                    lstGroups.Add(oGroup);
                }
                string sFFmpeg = Program.sFFMPEGPath;

                Assert.True(Join(oForm, sRoot, lstGroups.ToArray()));

                string sMix = Array.Find(File.ReadAllLines(sFFmpeg + ".args"), sLine => sLine.Contains("amix="));
                // Inputs 1 and 2 are the first stretch's speaker piece and mic, 3 and 4 the second's.
                System.Text.RegularExpressions.MatchCollection oFilters = System.Text.RegularExpressions.Regex.Matches(sMix, "\\[(\\d):a\\](adelay=\\d+\\|\\d+,)? volume");
                Assert.Equal(4, oFilters.Count);
                Assert.Equal(string.Empty, oFilters[0].Groups[2].Value);
                Assert.Equal(string.Empty, oFilters[1].Groups[2].Value);
                Assert.NotEqual(string.Empty, oFilters[2].Groups[2].Value);
                Assert.Equal(oFilters[2].Groups[2].Value, oFilters[3].Groups[2].Value);
                Assert.Equal(4, System.Text.RegularExpressions.Regex.Matches(sMix, " -ss 0[.,]3 -i").Count);
            }
            Directory.Delete(sRoot, true);
        }

        [Fact]
        public void ASpeakerPieceNotNamedByTicksLeavesNoVideo()
        {
            string sRoot = NewWorkingDirectory();
            using (frmMain oForm = new frmMain())
            {
                cRecordGroup oGroup = new cRecordGroup { VideoFileName = MakeStretch(Program.sCurrentWorkingDirectory, DateTime.Now.Ticks), RecordSpeaker = true };
                oGroup.AudioFiles.Add(Path.Combine(Program.sCurrentWorkingDirectory, "speaker.mp3"));

                Assert.False(Join(oForm, sRoot, oGroup));
                Assert.False(Directory.Exists(Program.sRecordingLocation) && Directory.GetFiles(Program.sRecordingLocation).Length > 0);
            }
            Directory.Delete(sRoot, true);
        }

        [Fact]
        public void SpeakerSoundIsWrittenAsCapturedThoughTheCaptureReusesItsBuffer()
        {
            string sRoot = NewWorkingDirectory();
            using (frmMain oForm = new frmMain())
            {
                // The window needs its handle for a capture thread's call to be queued to it.
                IntPtr hWindow = oForm.Handle;
                typeof(frmMain).GetField("captureDevice", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(oForm, new NAudio.Wave.WaveInEvent());
                List<string> lstFiles = new List<string>();
                typeof(frmMain).GetField("lstAudioFiles", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(oForm, lstFiles);
                byte[] arrBuffer = new byte[1600];
                for (int i = 0; i < arrBuffer.Length; i++)
                {
                    arrBuffer[i] = 7;
                }
                // The capture thread hands its buffer on and fills it again before the window gets to it.
                Thread oCapture = new Thread(() => Call(oForm, "OnDataAvailable", null, new NAudio.Wave.WaveInEventArgs(arrBuffer, arrBuffer.Length)));
                oCapture.Start();
                oCapture.Join();
                Array.Clear(arrBuffer, 0, arrBuffer.Length);
                Application.DoEvents();
                Call(oForm, "FinalizeWaveFile");

                byte[] arrFile = File.ReadAllBytes(Assert.Single(lstFiles));
                // The samples are the file's last bytes, after its WAV header.
                Assert.All(new ArraySegment<byte>(arrFile, arrFile.Length - 1600, 1600), b => Assert.Equal(7, b));
            }
            Directory.Delete(sRoot, true);
        }

        [Fact]
        public void AShortcutKeyPressGivesItsTextModifiersAndKey()
        {
            using (frmMain oForm = new frmMain())
            using (TextBox oBox = new TextBox())
            {
                object[] oArgs = { oBox, new KeyEventArgs(Keys.F9 | Keys.Control | Keys.Shift), "Ctrl+F7", 2u, 0x76u };
                Call(oForm, "shortcutkeytextbox_keydown", oArgs);
                Assert.Equal("Ctrl+Shift+F9", oBox.Text);
                Assert.Equal("Ctrl+Shift+F9", oArgs[2]);
                Assert.Equal(6u, oArgs[3]);
                Assert.Equal((uint)Keys.F9, oArgs[4]);

                // A modifier pressed on its own changes nothing.
                oArgs = new object[] { oBox, new KeyEventArgs(Keys.ShiftKey | Keys.Shift), "Ctrl+F7", 2u, 0x76u };
                Call(oForm, "shortcutkeytextbox_keydown", oArgs);
                Assert.Equal("Ctrl+F7", oArgs[2]);
                Assert.Equal(2u, oArgs[3]);
                Assert.Equal(0x76u, oArgs[4]);
            }
        }

        [Fact]
        public void SavedShortcutsAreThereAfterARestart()
        {
            string sLocation = Program.sRegistrySubLocation;
            Program.sRegistrySubLocation = @"ExampleVendor\FastScreenRecorderTests";
            try
            {
                using (frmMain oForm = new frmMain())
                {
                    Program.sStartStopShortcutDisplay = "Ctrl+Shift+F9";
                    Program.nStartStopShortcutModifier = 6;
                    Program.nStartStopShortcutKey = (uint)Keys.F9;
                    Call(oForm, "SaveSettings");
                }
                Program.sStartStopShortcutDisplay = "Alt+Ctrl+Shift+S";
                Program.nStartStopShortcutModifier = 7;
                Program.nStartStopShortcutKey = 83;

                Program.LoadSettings();

                Assert.Equal("Ctrl+Shift+F9", Program.sStartStopShortcutDisplay);
                Assert.Equal(6u, Program.nStartStopShortcutModifier);
                Assert.Equal((uint)Keys.F9, Program.nStartStopShortcutKey);
            }
            finally
            {
                Registry.CurrentUser.DeleteSubKeyTree(@"Software\" + Program.sRegistrySubLocation, false);
                Program.sRegistrySubLocation = sLocation;
            }
        }

        [Fact]
        public void AHandedOverShowMeBringsTheHiddenMainWindowBackUnlessRecording()
        {
            using (frmMain oForm = new frmMain())
            {
                oForm.Show();
                oForm.Hide();
                try
                {
                    Program.bRecordingStarted = true;
                    Assert.False(ShowMe(oForm));
                    Program.bRecordingStarted = false;
                    Assert.True(ShowMe(oForm));
                }
                finally
                {
                    Program.bRecordingStarted = false;
                }
            }
        }

        /// <summary>Hands msgShowMe (action 0) to the window as a second start does; returns whether it shows.</summary>
        private static bool ShowMe(frmMain oForm)
        {
            rec::YouTubeDownloader.SingleCopy.DeliverToWindow(oForm, rec::YouTubeDownloader.Win32Apis.msgShowMe, 0u);
            for (int i = 0; i < 10; i++)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return oForm.Visible;
        }
    }
}
