using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using Xunit;
using YouTubeDownloader;

namespace Tests
{
    /// <summary>
    /// The YouTube signature decipher (InitDecode with a player script served on this machine,
    /// then GetSign and GetSignN) and the helper's reading of yt-dlp's output.
    /// </summary>
    public class YoutubeTests
    {
        // A player script in the real one's shape: the signature function reorders through a
        // helper object; the n function is reached through a list and has a page-global guard.
        private const string sPlayerScript =
            "var Xy={ab:function(a,b){a.splice(0,b)},cd:function(a){a.reverse()},ef:function(a,b){var c=a[0];a[0]=a[b%a.length];a[b%a.length]=c}};" +
            "Qq=function(a){a=a.split(\"\");Xy.cd(a,1);Xy.ef(a,3);Xy.ab(a,2);return a.join(\"\")};" +
            "var Nl=[Nf];Nf=function(a){var b=a.split(\"\");if(typeof Zz===\"undefined\")return a;b.reverse();return b.join(\"\")+\"_n\"};" +
            "g.prototype.u=function(a,b){(b=a.get(\"n\"))&&(b=Nl[0](b),a.set(\"n\",b))};";

        /// <summary>Serves sScript once at a local address and returns that address.</summary>
        private static string ServeScript(string sScript)
        {
            // Port 0 lets the system choose a free port, which HttpListener then takes.
            TcpListener oPortFinder = new TcpListener(IPAddress.Loopback, 0);
            oPortFinder.Start();
            int nPort = ((IPEndPoint)oPortFinder.LocalEndpoint).Port;
            oPortFinder.Stop();
            HttpListener oListener = new HttpListener();
            oListener.Prefixes.Add("http://127.0.0.1:" + nPort + "/");
            oListener.Start();
            // A background thread, so a test that asks fewer than twice cannot keep the process
            // alive.
            new Thread(() =>
            {
                // GetStringFromUrlForJS asks twice: for the final address, then for the text.
                for (int i = 0; i < 2; i++)
                {
                    HttpListenerContext oContext = oListener.GetContext();
                    byte[] arrBody = Encoding.UTF8.GetBytes(sScript);
                    oContext.Response.ContentType = "text/javascript";
                    oContext.Response.ContentLength64 = arrBody.Length;
                    oContext.Response.OutputStream.Write(arrBody, 0, arrBody.Length);
                    oContext.Response.Close();
                }
                // After two answers the listener stops; each call serves one test only.
                oListener.Stop();
            }) { IsBackground = true }.Start();
            // HttpListener answers any path under the prefix, so the address can take a player
            // script's shape.
            return "http://127.0.0.1:" + nPort + "/s/player/0a1b2c3d/player_ias.vflset/en_US/base.js";
        }

        private static VideoDownloader NewDownloader()
        {
            VideoDownloader oDownloader = new VideoDownloader(true);
            // A watch-page fetch builds this list before the player script is read.
            FieldInfo oField = typeof(VideoDownloader).GetField("lstDirectDownloadContentTypes", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            // Set only when the constructor left it null, keeping any list already built.
            if (oField.GetValue(oDownloader) == null)
            {
                oField.SetValue(oDownloader, new List<string>());
            }
            return oDownloader;
        }

        [Fact]
        public void PlayerScriptDeciphersSignatureAndN()
        {
            VideoDownloader oDownloader = NewDownloader();
            Assert.True(oDownloader.InitDecode(ServeScript(sPlayerScript)));
            // "abcdefgh": reversed, first and fourth swapped, first two dropped.
            Assert.Equal("fhdcba", oDownloader.GetSign("abcdefgh"));
            // Zz is undefined in the script, so the guard would return "xyz"; "zyx_n" shows
            // GetSignN runs the n function past its page-global guard.
            Assert.Equal("zyx_n", oDownloader.GetSignN("xyz"));
        }

        [Fact]
        public void ScriptWithoutNFunctionLeavesNAsGiven()
        {
            VideoDownloader oDownloader = NewDownloader();
            // The script is cut before the n function; InitDecode must still succeed.
            string sScript = sPlayerScript.Substring(0, sPlayerScript.IndexOf("var Nl"));
            Assert.True(oDownloader.InitDecode(ServeScript(sScript)));
            Assert.Equal("xyz", oDownloader.GetSignN("xyz"));
        }

        [Fact]
        public void HelperOutputGivesProgressFileAndCompletion()
        {
            VideoDownloadHelper oHelper = new VideoDownloadHelper();
            List<ProgressEventArgs> lstReports = new List<ProgressEventArgs>();
            oHelper.ProgressChanged += (sender, e) => lstReports.Add(e);
            // A line of another kind gives no report, so only the progress line and the exit
            // report below.
            oHelper.ProcessOutputLine("[generic] clip: Downloading webpage");
            oHelper.ProcessOutputLine("[download] Destination: /tmp/videos/Clip.mp4");
            oHelper.ProcessOutputLine("[download]  42.5% of ~  10.00MiB at    1.00MiB/s ETA 00:05");
            oHelper.ProcessExit(0);
            Assert.Equal(2, lstReports.Count);
            // 42.5 % is reported as 42, the fraction dropped.
            Assert.Equal(42, lstReports[0].Progress);
            Assert.Equal(eProgressState.eProgress, lstReports[0].ProgressState);
            // ~10.00MiB is taken as 10 × 1048576 = 10485760 bytes.
            Assert.Equal(10485760, oHelper.FileSize);
            Assert.Equal("/tmp/videos/Clip.mp4", oHelper.FileName);
            Assert.Equal(eProgressState.eCompleted, lstReports[1].ProgressState);
        }

        [Fact]
        public void HelperFailureReportsItsErrorLine()
        {
            VideoDownloadHelper oHelper = new VideoDownloadHelper();
            ProgressEventArgs oLast = null;
            oHelper.ProgressChanged += (sender, e) => oLast = e;
            oHelper.ProcessOutputLine("ERROR: [generic] Unsupported URL: http://site.example/page");
            oHelper.ProcessExit(1);
            Assert.Equal(eProgressState.eError, oLast.ProgressState);
            // The ErrorText drops the "ERROR: " prefix.
            Assert.Equal("[generic] Unsupported URL: http://site.example/page", oLast.ErrorText);
        }

        [Fact]
        public void StoppedHelperReportsStopNotFailure()
        {
            VideoDownloadHelper oHelper = new VideoDownloadHelper();
            ProgressEventArgs oLast = null;
            oHelper.ProgressChanged += (sender, e) => oLast = e;
            oHelper.StopDownload();
            // After StopDownload a non-zero exit code is a stop, not an error.
            oHelper.ProcessExit(137);
            Assert.Equal(eProgressState.eStopped, oLast.ProgressState);
        }

        /// <summary>
        /// An unregistered copy keeps only half of what the helper fetched, whether the limit stopped the helper
        /// (a 60 % report) or the helper finished before any report reached the limit; the row gets the register
        /// message.
        /// </summary>
        [Fact]
        public void UnregisteredCopyKeepsHalfOfTheHelpersFile()
        {
            bool bRegistered = Program.bRegistered;
            string sFile = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "helper-trial.mp4");
            try
            {
                Program.bRegistered = false;
                // One case with a 60 % report past the limit, one with no report at all.
                foreach (string[] arrReports in new[] { new[] { "[download]  60.0% of 1000B at 1.00MiB/s" }, new string[0] })
                {
                    // Rewritten each round: 1000 bytes, of which half, 500, must remain.
                    System.IO.File.WriteAllBytes(sFile, new byte[1000]);
                    VideoDownloader oVD = new VideoDownloader(true);
                    string sError = null;
                    oVD.DownloadError += (sender, ex) => sError = ex.Message;
                    oVD.oVideoDownloadHelper.ProcessOutputLine("[download] Destination: " + sFile);
                    foreach (string sLine in arrReports)
                        oVD.oVideoDownloadHelper.ProcessOutputLine(sLine);
                    oVD.oVideoDownloadHelper.ProcessExit(0);
                    Assert.Equal(500, new System.IO.FileInfo(sFile).Length);
                    // Compared through the same lookup, so the check holds in any program
                    // language.
                    Assert.Equal(oVD.GetCultureSpecificResourceString("Main_StatusCompleteDownloadRegister"), sError);
                    Assert.NotEqual(VideoDownloader.enumDownloadState.Completed, oVD.DownloadState);
                }
            }
            finally
            {
                Program.bRegistered = bRegistered;
                System.IO.File.Delete(sFile);
            }
        }
    }
}
