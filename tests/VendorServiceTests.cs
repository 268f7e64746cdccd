using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Xunit;
using YouTubeDownloader;

namespace Tests
{
    /// <summary>
    /// Starts the web stand-in (stubs/web/server.py) on a free port with an empty media folder, its
    /// authority (kept in its default state folder) added to Mono's trust store, and stops it at the end.
    /// </summary>
    public sealed class WebStandIn : IDisposable
    {
        public int nPort;
        Process oServer;
        public string sDir = Path.Combine(Path.GetTempPath(), "web-stand-in-" + Guid.NewGuid().ToString("N"));

        public WebStandIn()
        {
            string sRoot = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(sRoot, "stubs", "web", "server.py")))
            {
                sRoot = Path.GetDirectoryName(sRoot.TrimEnd(Path.DirectorySeparatorChar));
            }
            TcpListener oListener = new TcpListener(IPAddress.Loopback, 0);
            oListener.Start();
            nPort = ((IPEndPoint)oListener.LocalEndpoint).Port;
            oListener.Stop();
            Directory.CreateDirectory(sDir);
            ProcessStartInfo oInfo = new ProcessStartInfo("python3", string.Format("\"{0}\" --media \"{1}\" --port {2} --version 99.0.0.0 --install-ca",
                Path.Combine(sRoot, "stubs", "web", "server.py"), sDir, nPort));
            oInfo.UseShellExecute = false;
            oInfo.RedirectStandardOutput = true;
            oServer = Process.Start(oInfo);
            // The stand-in prints one line once it listens.
            oServer.StandardOutput.ReadLine();
        }

        public void Dispose()
        {
            oServer.Kill();
            oServer.WaitForExit();
            Directory.Delete(sDir, true);
        }
    }

    /// <summary>The downloader's update and licence checks, through its proxy setting, against the web stand-in.</summary>
    [Collection("web stand-in")]
    public class VendorServiceTests : IClassFixture<WebStandIn>
    {
        public VendorServiceTests(WebStandIn oWeb)
        {
            Program.bUseProxy = true;
            Program.sAddress = "127.0.0.1";
            Program.nPort = oWeb.nPort;
        }

        [Fact]
        public void UpdateCheckFindsTheNewerVersionTheServiceAnnounces()
        {
            string sLocation;
            Assert.True(Program.CheckForUpdate(out sLocation));
            Assert.Equal("https://vendor.example/app/files/setup.exe", sLocation);
            DataRow oRow;
            Assert.True(Program.CheckUpdateVersion(out oRow));
            Assert.Equal("setup.exe", Convert.ToString(oRow["FileName"]));
        }

        [Fact]
        public void KeyTheLicenceServiceRefusesLeavesItUnregistered()
        {
            Assert.Equal("invalid key", Program.GetStringFromUrl(Program.sLicenseUrl + "?key=ABCD-EFGH-IJKL", string.Empty));
            Assert.False(Program.VerifyRegistration("ABCD-EFGH-IJKL"));
        }
    }
}
