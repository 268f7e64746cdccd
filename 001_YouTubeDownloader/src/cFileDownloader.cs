using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Threading;

namespace YouTubeDownloader
{
    /// <summary>
    /// Downloads DownloadUrl to FileName on a background thread, optionally resuming. All events
    /// are raised on that worker thread, so UI handlers must marshal back themselves.
    /// </summary>
    public class cFileDownloader
    {
        
        private Int64 m_StartPoint;
        private bool m_Resume;

        private string m_FileName = string.Empty;
        private bool m_Cancel;
        private bool m_Pause;
        private bool m_UseProxy;
        private int m_Port;
        private string m_DownloadUrl = string.Empty;
        private string m_Address = string.Empty;
        public Int64 m_FileSize;
        private enumDownloadState m_DownloadState;
        private int m_Progress;
        private bool m_Stop;
        private bool m_HasSize;
        private Int64 m_ReceiveSize;

        public bool HasSize
        {
            get { return m_HasSize; }
            set { m_HasSize = value; }
        }
        #region "Delegate"
        public delegate void delDownloadError(object sender, Exception oEx);
        public delegate void delDownloadStarted(object sender, string sTitle, string sImagePath);
        #endregion
        #region "Events and Event"
        public event delDownloadStarted DownloadStarted;
        public event EventHandler Complete;
        public event EventHandler Cancelled;
        public event EventHandler<ProgressChangedEventArgs> ProgressChanged;
        public event delDownloadError DownloadError;
        #endregion
        #region "Properties"
        public string DownloadUrl
        {
            get { return m_DownloadUrl; }
            set { m_DownloadUrl = value; }
        }
        public string FileName
        {
            get { return m_FileName; }
            set { m_FileName = value; }
        }
        public int Progress
        {
            get { return m_Progress; }
            set { m_Progress = value; }
        }
        public bool UseProxy
        {
            get { return m_UseProxy; }
            set { m_UseProxy = value; }
        }
        public enumDownloadState DownloadState
        {
            get { return m_DownloadState; }
            set { m_DownloadState = value; } 
        }
        public string Address
        {
            get { return m_Address; }
            set { m_Address = value; }
        }
        public int Port
        {
            get { return m_Port; }
            set { m_Port = value; }
        }
        public bool Resume
        {
            get { return m_Resume; }
            set { m_Resume = value; }
        }
        public bool Cancel
        {
            get { return m_Cancel; }
            set { m_Cancel = value; }
        }
        public bool Pause
        {
            get { return m_Pause; }
            set { m_Pause = value; }
        }
        #endregion
        /// <summary>
        /// With Resume set and an existing file, the download continues from the file's current
        /// length. Otherwise it starts at byte 0 and the file is recreated.
        /// </summary>
        public void Start()
        {
            try
            {
                m_StartPoint = 0;
                m_Stop = false;
                if (m_Resume && File.Exists(m_FileName))
                {
                    FileInfo info = new FileInfo(m_FileName);
                    m_StartPoint = info.Length;
                    info = null;
                }
                Start(m_DownloadUrl, m_FileName, m_StartPoint);
            }
            catch (Exception)
            {
                
            }
          
        }
        private void Start(string url, string path, Int64 startPoint)
        {
            try
            {
                List<object> arguments = new List<object>();
                arguments.Add(url);
                arguments.Add(path);
                arguments.Add(startPoint);
                Thread t = new Thread(new ParameterizedThreadStart(DoWork));
                // A background thread does not keep the process alive when the application exits
                // mid-download.
                t.IsBackground = true;
                t.Start(arguments);
            }
            catch (Exception)
            {
                
            }
          
        }
        private void DoWork(object objArguments)
        {
            // These are process-wide settings and affect every request made in the process.
            ServicePointManager.Expect100Continue = false;
            ServicePointManager.DefaultConnectionLimit = 100;
            List<object> arguments = (List<object>)objArguments;
            HttpWebRequest webRequest = null;
            WebResponse webResponse=null;
            Stream stream_input = null;
            Stream stream_output=null;
            bool hasExeptionOccured = false;
            try
            {
                // The caller already knows the full size and the file on disk already holds
                // exactly that many bytes. No request is made, and the size check below reports
                // Completed.
                if (m_HasSize && m_FileSize == Convert.ToInt64(arguments[2]) && m_FileSize>0)
                {
                    m_ReceiveSize = Convert.ToInt64(arguments[2]);
                }
                else
                {
                    webRequest = (HttpWebRequest)WebRequest.Create(arguments[0].ToString());
                    if (m_UseProxy)
                    {
                        System.Net.WebProxy proxy = new System.Net.WebProxy(m_Address, m_Port);
                        webRequest.Proxy = proxy;
                    }
                    else
                    {
                        webRequest.Proxy = null;
                    }
                    if (Convert.ToInt64(arguments[2]) > 0)
                    {
                        // Range is a restricted header for HttpWebRequest. It is added through the
                        // non-public AddWithoutValidate so the collection's header check is
                        // skipped.
                        System.Reflection.MethodInfo methInfo = typeof(System.Net.WebHeaderCollection).GetMethod("AddWithoutValidate", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
                        string sPara1 = "Range";
                        // Open-ended range: a start of 5000 gives "bytes=5000-", meaning
                        // everything from that offset on.
                        string sPara2 = string.Format("bytes={0}-{1}", Convert.ToInt64(arguments[2]), string.Empty);
                        methInfo.Invoke(webRequest.Headers, new Object[] { sPara1, sPara2 });

                    }

                    webRequest.UserAgent = "Mozilla/5.0";
                    webRequest.Method = "GET";
                    webRequest.CachePolicy = new System.Net.Cache.RequestCachePolicy(System.Net.Cache.RequestCacheLevel.NoCacheNoStore);
                    // int.MaxValue effectively removes the request timeout, so a stalled server
                    // blocks this thread.
                    webRequest.Timeout = int.MaxValue;
                    webRequest.Credentials = CredentialCache.DefaultCredentials;
                    Program.DoNotUnEscape(webRequest.Address);
                    webResponse = webRequest.GetResponse();
                    // A ranged response's ContentLength covers only the remainder, so the start
                    // offset is added back. For example, 3000 remaining + 5000 on disk = 8000.
                    long lContentLenght = webResponse.ContentLength + Convert.ToInt64(arguments[2]);
                    // A size supplied by the caller takes precedence over the server's figure.
                    if (!m_HasSize)
                    {
                        m_FileSize = lContentLenght;
                    }
                    stream_input = webResponse.GetResponseStream();
                    // Offset 0 truncates any existing file. A non-zero offset appends so the new
                    // bytes follow those already on disk.
                    if (Convert.ToInt64(arguments[2]) == 0)
                    {
                        stream_output = new FileStream(arguments[1].ToString(), FileMode.Create, FileAccess.Write, FileShare.None);
                    }
                    else
                    {
                        stream_output = new FileStream(arguments[1].ToString(), FileMode.Append, FileAccess.Write, FileShare.None);
                    }
                    int bytesSize = 0;
                    byte[] downBuffer = new byte[2048];

                    m_DownloadState = enumDownloadState.Downloading;
                    while ((bytesSize = stream_input.Read(downBuffer, 0, downBuffer.Length)) > 0)
                    {
                        stream_output.Write(downBuffer, 0, bytesSize);
                        // The file length includes the resumed part, so the percentage is relative
                        // to the whole file: 4000 of 8000 bytes gives 50.
                        m_ReceiveSize = stream_output.Length;
                        int pc = Convert.ToInt32(((stream_output.Length * 100) / m_FileSize));
                        m_Progress = pc;
                        if (ProgressChanged != null)
                        {
                            ProgressChanged(this, new ProgressChangedEventArgs(m_Progress, m_FileSize, m_ReceiveSize));
                        }
                        // Cancel and Pause both stop after the current chunk is written. They are
                        // told apart only after the streams are closed.
                        if (m_Cancel | m_Pause)
                        {
                            m_Stop = true;
                        }
                        if (m_Stop)
                        {
                            break;
                        }
                    }

                }

            }
            catch (WebException ex)
            {
                bool bException = false;
                var resp = (HttpWebResponse)ex.Response;
                if(resp != null)
                {
                    var reader = new StreamReader(resp.GetResponseStream(), Encoding.Default);
                    var responseString = reader.ReadToEnd();
                    // A 416 response is not reported from here. It falls through to the state and
                    // size checks after cleanup.
                    if(resp.StatusCode == HttpStatusCode.RequestedRangeNotSatisfiable)
                    {
                        bException = true;
                    }
                }
                if (!bException)
                {
                    m_DownloadState = enumDownloadState.ErrorOccured;
                    if (DownloadError != null)
                    {
                        DownloadError(this, ex);
                    }
                    hasExeptionOccured = true;
                }              
            }
            catch (Exception oEx)
            {
                m_DownloadState = enumDownloadState.ErrorOccured;
                if (DownloadError != null)
                {
                    DownloadError(this, oEx);
                }
                hasExeptionOccured = true;
            }
            finally
            {
                if (webRequest != null)
                {
                    webRequest = null;
                }
                if (webResponse != null)
                {
                    webResponse.Close();
                    
                }
                if(stream_input!=null)
                {
                    stream_input.Close();
                }
                if(stream_output!=null)
                {
                    stream_output.Close();
                }
            }
            // Final state and events come only after the output stream is closed. It was opened
            // with FileShare.None, so handlers can open the file then.
            if (!hasExeptionOccured)
            {
                if (m_Stop)
                {
                    if (m_Pause)
                    {
                        m_DownloadState = enumDownloadState.Paused;
                    }
                    else
                    {
                        m_DownloadState = enumDownloadState.Stopped;
                    }
                    if (Cancelled != null)
                    {
                        Cancelled(this, new EventArgs());
                    }

                }
                else
                {
                    // A stream that ended before the expected size is reported through
                    // DownloadError with a bare Exception, not as Completed.
                    if (m_ReceiveSize != m_FileSize)
                    {
                        Exception oEx = new Exception();
                        m_DownloadState = enumDownloadState.ErrorOccured;
                        if (DownloadError != null)
                        {
                            DownloadError(this, oEx);
                        }
                    }
                    else
                    {
                        m_DownloadState = enumDownloadState.Completed;
                        if (Complete != null)
                        {
                            Complete(this, new EventArgs());
                        }
                    }
                }
            }
        }
    }

}
