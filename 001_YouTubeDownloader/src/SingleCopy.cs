using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace YouTubeDownloader
{
    /// <summary>
    /// One running copy of a program: the running copy listens on a local port that it names in a
    /// file of the user's data folder; a later start sends it a window message and action there
    /// and ends. Both programs compile this file (Program is each program's own).
    /// </summary>
    internal static class SingleCopy
    {
        #region Single running copy

        private static TcpListener m_oListener = null;

        /// <summary>
        /// The file under the user's data folder where the running copy leaves the local port it
        /// listens on for later starts.
        /// </summary>
        private static string GetHandOverFile()
        {
            return Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), Program.sApplicationProductWithoutSpace), "running.port");
        }

        /// <summary>
        /// Sends the message and action to the running copy. Returns true only when a running copy
        /// took them; false when none answers (this start is then the running copy).
        /// </summary>
        internal static bool HandOverToRunningCopy(uint nMsg, uint nAction)
        {
            try
            {
                string sFile = GetHandOverFile();
                if (!File.Exists(sFile))
                {
                    return false;
                }
                int nListenPort = Convert.ToInt32(File.ReadAllText(sFile).Trim());
                using (TcpClient oClient = new TcpClient())
                {
                    if (!oClient.ConnectAsync(IPAddress.Loopback, nListenPort).Wait(3000))
                    {
                        return false;
                    }
                    oClient.ReceiveTimeout = 3000;
                    NetworkStream oStream = oClient.GetStream();
                    StreamWriter oWriter = new StreamWriter(oStream) { AutoFlush = true };
                    oWriter.WriteLine(nMsg + " " + nAction);
                    return new StreamReader(oStream).ReadLine() == "ok";
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Makes this copy the running one: listens on a local port, names it in the hand-over file
        /// and passes each message and action that later starts send to oReceiver.
        /// </summary>
        internal static void StartHandOverListener(Action<uint, uint> oReceiver)
        {
            try
            {
                m_oListener = new TcpListener(IPAddress.Loopback, 0);
                m_oListener.Start();
                string sFile = GetHandOverFile();
                Directory.CreateDirectory(Path.GetDirectoryName(sFile));
                File.WriteAllText(sFile, ((IPEndPoint)m_oListener.LocalEndpoint).Port.ToString());
                TcpListener oListener = m_oListener;
                Thread oThread = new Thread(() => ListenForHandOver(oListener, oReceiver)) { IsBackground = true };
                oThread.Start();
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("StartHandOverListener", ex.Message, "SingleCopy");
            }
        }

        /// <summary>
        /// Answers later starts: reads "message action", passes both on and confirms with "ok".
        /// </summary>
        private static void ListenForHandOver(TcpListener oListener, Action<uint, uint> oReceiver)
        {
            while (true)
            {
                try
                {
                    using (TcpClient oClient = oListener.AcceptTcpClient())
                    {
                        oClient.ReceiveTimeout = 3000;
                        NetworkStream oStream = oClient.GetStream();
                        string[] sParts = (new StreamReader(oStream).ReadLine() ?? string.Empty).Split(' ');
                        uint nMsg, nAction;
                        if (sParts.Length == 2 && uint.TryParse(sParts[0], out nMsg) && uint.TryParse(sParts[1], out nAction))
                        {
                            oReceiver(nMsg, nAction);
                            new StreamWriter(oStream) { AutoFlush = true }.WriteLine("ok");
                        }
                    }
                }
                catch (Exception ex)
                {
                    Program.oErrorLog.Write("ListenForHandOver", ex.Message, "SingleCopy");
                    if (!oListener.Server.IsBound)
                    {
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Delivers a handed-over message to the main window's WndProc on its own thread, as the
        /// window message would arrive on Windows.
        /// </summary>
        internal static void DeliverToWindow(Form oForm, uint nMsg, uint nAction)
        {
            try
            {
                if (oForm == null || !oForm.IsHandleCreated)
                {
                    return;
                }
                MethodInfo oWndProc = typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(Message).MakeByRefType() }, null);
                oForm.BeginInvoke((MethodInvoker)delegate
                {
                    Message oMessage = Message.Create(oForm.Handle, (int)nMsg, (IntPtr)nAction, IntPtr.Zero);
                    oWndProc.Invoke(oForm, new object[] { oMessage });
                });
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("DeliverToWindow", ex.Message, "SingleCopy");
            }
        }

        #endregion
    }
}
