using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Net;
using System.Threading;
using System.Globalization;
using System.Data.OleDb;
using System.Reflection;
using System.Text;

namespace YouTubeDownloader
{
    public partial class VideoDownloader
    {
        /// <summary>
        /// Worker-thread body for one download. Arguments holds the video URL at index 0, the
        /// target file path at index 1 and the resume offset in bytes at index 2.
        /// </summary>
        private void DoWork(object objArguments)
        {
            // Set per thread so that GetCultureSpecificResourceString returns messages in the
            // chosen language on this worker thread.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(Program.sLanguageCode);
            List<object> Arguments = (List<object>)objArguments;
            HttpWebRequest hwrq = null;
            WebResponse hwrs = null;
            Stream stm = null;
            Stream fs = null;
            HttpWebRequest hwrq1 = null;
            WebResponse hwrs1 = null;
            Stream stm1 = null;
            Stream fs1 = null;
            bool bIsError = false;
            long iRemoteSize1 = 0;
            long iFromSize1 = 0;

            // Exits before any network request if CheckNotAvailable reports true, releasing
            // resources through CleanUp.
            if (CheckNotAvailable())
            {
                CleanUp();
                return;
            }

            bool bIsErrorOccured = false;
            bool bUserRequested = false;
            try
            {
                hwrq = (HttpWebRequest)WebRequest.Create(new Uri(Convert.ToString(Arguments[0])));
                hwrq.CookieContainer = new CookieContainer();
                if (m_VideoWebsite == enumWebsite.Youtube || m_VideoWebsite == enumWebsite.S56 || m_VideoWebsite == enumWebsite.Bliptv || m_VideoWebsite == enumWebsite.EHow)
                {
                    hwrq.UserAgent = "Mozilla/5.0";
                }
                else if (m_VideoWebsite == enumWebsite.Vimeo)
                {
                    hwrq.UserAgent = "Mozilla/5.0";
                }
                else if (m_VideoWebsite == enumWebsite.DailyMotion)
                {
                    hwrq.Referer = m_Videourl;
                    hwrq.UserAgent = "Mozilla/5.0 (Windows NT 10.0; Win64; x64; rv:65.0) Gecko/20100101 Firefox/65.0";
                    hwrq.Accept = "text/html,application/xhtml+xml,application/xml;q=0.9,*/*;q=0.8";
                    hwrq.Headers.Add("Accept-Encoding: gzip, deflate, br");
                    hwrq.Headers.Add("Accept-Language: en-US,en;q=0.5");
                    hwrq.Headers.Add("Cache-Control: no-cache");
                    hwrq.Headers.Add("Upgrade-Insecure-Requests: 1");
                    hwrq.KeepAlive = true;
                }
                else if (m_VideoWebsite == enumWebsite.okru)
                {
                    hwrq.UserAgent = "Mozilla/5.0 Gecko/20100101 Firefox/81.0";
                }

                if (m_UseProxy)
                {
                    WebProxy wprxy = new WebProxy(m_Address, m_Port);
                    hwrq.Proxy = wprxy;
                }
                else
                {
                    // A null proxy makes the request go direct instead of through the system
                    // default proxy.
                    hwrq.Proxy = null;
                }

                hwrq.Credentials = CredentialCache.DefaultCredentials;
                if (m_UseSiteLogin)
                {
                    // With site login the shared session cookies replace the empty container, so
                    // the request carries the signed-in state.
                    hwrq.CookieContainer = Program.oYoutube.Cookies;
                }
                Program.DoNotUnEscape(hwrq.Address);
                // This first response is used only to read the video's ContentLength. It is closed
                // right away and the real download uses a new request.
                hwrs = hwrq.GetResponse();

                long iContentLength = hwrs.ContentLength;
                long iFromSize = Convert.ToInt64(Arguments[2]);
                hwrs.Close();
                hwrs = null;
                hwrq = null;
                if (m_AdaptiveFmt)
                {
                    // Probes the separate audio stream in the same way, only to learn its length.
                    HttpWebRequest hwrq2 = (HttpWebRequest)WebRequest.Create(m_AudioDownloadUrl);
                    hwrq2.CookieContainer = new CookieContainer();
                    hwrq2.UserAgent = "Mozilla/5.0";
                    if (m_UseProxy)
                    {
                        WebProxy wproxy = new WebProxy(m_Address, m_Port);
                        hwrq2.Proxy = wproxy;
                    }
                    else
                    {
                        hwrq2.Proxy = null;
                    }

                    // When resuming, the audio offset is the length of the partial audio file
                    // already on disk.
                    if (m_Resume && System.IO.File.Exists(m_AudioFileName))
                    {
                        FileInfo fi = new FileInfo(m_AudioFileName);
                        iFromSize1 = fi.Length;
                    }

                    hwrq2.Credentials = CredentialCache.DefaultCredentials;
                    if (m_UseSiteLogin)
                    {
                        hwrq2.CookieContainer = Program.oYoutube.Cookies;
                    }
                    Program.DoNotUnEscape(hwrq2.Address);
                    WebResponse hwrs2 = hwrq2.GetResponse();
                    iRemoteSize1 = hwrs2.ContentLength;
                    if (hwrq2 != null)
                    {
                        hwrq2 = null;
                    }
                    if (hwrs2 != null)
                    {
                        hwrs2.Close();
                        hwrs2 = null;
                    }
                }
                // The total covers both streams, so a single progress bar spans video then audio.
                // For example, 80,000,000 video bytes plus 5,000,000 audio bytes give 85,000,000.
                m_FileSize = iContentLength + iRemoteSize1;
                hwrq = (HttpWebRequest)WebRequest.Create(Convert.ToString(Arguments[0]));
                if (m_VideoWebsite == enumWebsite.Vimeo || m_VideoWebsite == enumWebsite.Youtube || m_VideoWebsite == enumWebsite.S56 || m_VideoWebsite == enumWebsite.Bliptv || m_VideoWebsite == enumWebsite.EHow)
                {
                    hwrq.UserAgent = "Mozilla/5.0";
                }
                hwrq.CookieContainer = new CookieContainer();
                if (m_VideoWebsite == enumWebsite.DailyMotion)
                {
                    hwrq.Referer = m_Videourl;
                    hwrq.UserAgent = "Mozilla/5.0 (Windows NT 10.0; Win64; x64; rv:65.0) Gecko/20100101 Firefox/65.0";
                    hwrq.Accept = "text/html, application/xhtml+xml, application/pdf, */*";
                    hwrq.Headers.Add("Accept-Encoding: gzip, deflate, br");
                    hwrq.Headers.Add("Accept-Language: en-US,en;q=0.9");
                    hwrq.Headers.Add("Cache-Control: no-cache");
                    hwrq.Headers.Add("Upgrade-Insecure-Requests: 1");
                    hwrq.KeepAlive = true;
                }
                else if (m_VideoWebsite == enumWebsite.okru)
                {
                    hwrq.UserAgent = "Mozilla/5.0 Gecko/20100101 Firefox/81.0";
                }
                

                if (m_UseProxy)
                {
                    WebProxy wproxy = new WebProxy(m_Address, m_Port);
                    hwrq.Proxy = wproxy;
                }
                else
                {
                    hwrq.Proxy = null;
                }

                // A Range header is sent only for a real partial resume. An offset of 0 or one at
                // or past the end downloads normally.
                if (iFromSize > 0 && iFromSize < iContentLength)
                {                  
                    // On HttpWebRequest, Range is a restricted header that Headers.Add rejects.
                    // The internal AddWithoutValidate method is called through reflection to set
                    // it as raw text.
                    MethodInfo methodInfo = typeof(WebHeaderCollection).GetMethod("AddWithoutValidate",
                    BindingFlags.Instance | BindingFlags.NonPublic);
                    string sKey = "Range";
                    string sValue = string.Empty;
                    if (m_VideoWebsite == enumWebsite.Sohu)
                    {
                        // For Sohu the range is closed at the content length, for example
                        // "bytes=1000-5000". Every other site gets the open form "bytes=1000-".
                        sValue = string.Format("bytes={0}-{1}", Convert.ToInt64(Arguments[2]), iContentLength);
                    }
                    else
                    {
                        sValue = string.Format("bytes={0}-{1}", Convert.ToInt64(Arguments[2]), string.Empty);
                    }
                    Object[] methodArgs = { sKey, sValue };
                    methodInfo.Invoke(hwrq.Headers, methodArgs);                   
                }
                hwrq.Credentials = CredentialCache.DefaultCredentials;
                if (m_UseSiteLogin)
                {
                    hwrq.CookieContainer = Program.oYoutube.Cookies;
                }
                Program.DoNotUnEscape(hwrq.Address);
                hwrs = hwrq.GetResponse();
                // A response with a known length resets the error retry counter.
                if (iContentLength >= 0)
                {
                    m_RetryCountForError = 0;
                }

                m_DownloadState = enumDownloadState.Downloading;
                
                if (!bPrevSignatureDecoded)
                {
                    m_DonotDecodeSignature = 2;
                }
                SaveDetail();

                // If the offset already reaches the content length, the video part is skipped and
                // only counted as received.
                if (iFromSize < iContentLength)
                {
                    stm = hwrs.GetResponseStream();
                    // An offset of 0 truncates any old file. Any other offset appends, so the
                    // bytes on disk must match the offset sent in the Range header.
                    if (Convert.ToInt64(Arguments[2]) == 0)
                    {
                        fs = new FileStream(Convert.ToString(Arguments[1]), FileMode.Create, FileAccess.Write, FileShare.None);
                    }
                    else
                    {
                        fs = new FileStream(Convert.ToString(Arguments[1]), FileMode.Append, FileAccess.Write, FileShare.None);
                    }
                    int bytesSize = 0;
                    Byte[] downBuffer = new Byte[16384];
                    double dLastPercent = 0;

                    // This is whole-percent integer division on longs. For example, 2,500,000
                    // bytes of 10,000,000 gives 25. A total of zero throws here, and the outer
                    // catch reports that as an error.
                    m_Progress = Convert.ToInt32(fs.Length * 100 / m_FileSize);
                    ProgressChangedHandler(this, new ProgressChangedEventArgs(m_Progress, m_FileSize, m_ReceiveSize));
                    Application.DoEvents();
                    SaveDetail();
                    while ((bytesSize = stm.Read(downBuffer, 0, downBuffer.Length)) > 0)
                    {
                        fs.Write(downBuffer, 0, bytesSize);
                        m_ReceiveSize = fs.Length;
                        double dPercent = fs.Length * 100d / m_FileSize;
                        int iPercent = Convert.ToInt32(fs.Length * 100 / m_FileSize);
                        // Progress is raised only after more than 0.1 percent of change, which
                        // limits event traffic. CheckNotAvailable is also polled only at those
                        // points.
                        if ((dPercent - dLastPercent) > 0.1)
                        {           
                            dLastPercent = dPercent;
                            m_Progress = iPercent;                           
                            ProgressChangedHandler(this, new ProgressChangedEventArgs(m_Progress, m_FileSize, m_ReceiveSize));
                            if (CheckNotAvailable())
                            {
                                bUserRequested = true;
                                break;
                            }
                        }
                        
                        // Pause and cancel both end the loop through m_Stop. The state chosen
                        // after the loop tells them apart by m_Pause.
                        if ((m_Cancel | m_Pause))
                        {
                            m_Stop = true;
                        }

                        if (m_Stop == true)
                        {
                            break;
                        }
                    }
                    // From here on, iFromSize holds the video bytes on disk. Audio progress is
                    // added on top of that value.
                    iFromSize = m_ReceiveSize;
                    if (fs != null)
                    {
                        fs.Close();
                        fs.Dispose();
                        fs = null;
                    }
                    if (stm != null)
                    {
                        stm.Close();
                        stm = null;
                    }
                    if (hwrs != null)
                    {
                        hwrs.Close();
                        hwrs = null;
                    }
                    if (hwrq != null)
                    {
                        hwrq = null;
                    }
                    // If CheckNotAvailable triggers, the method returns without the audio stage,
                    // retry or state change.
                    if (bUserRequested)
                    {
                        CleanUp();
                        return;
                    }
                }
                else
                {
                    m_ReceiveSize = iFromSize;
                }

                Application.DoEvents();
                // The audio stage runs only for adaptive formats, only when the audio is
                // incomplete, and only when no stop was requested.
                if (m_AdaptiveFmt && iFromSize1 < iRemoteSize1 & !m_Stop)
                {
                    try
                    {
                        // The response from this extra request is discarded. Any exception it
                        // throws is swallowed, so the real audio request below still runs.
                        HttpWebRequest hwrq3 = (HttpWebRequest)WebRequest.Create(m_AudioDownloadUrl);
                        hwrq3.CookieContainer = new CookieContainer();
                        hwrq3.UserAgent = "Mozilla/5.0";
                        if (m_UseProxy)
                        {
                            WebProxy wproxy = new WebProxy(m_Address, m_Port);
                            hwrq3.Proxy = wproxy;
                        }
                        else
                        {
                            hwrq3.Proxy = null;
                        }

                        hwrq3.Credentials = CredentialCache.DefaultCredentials;
                        Program.DoNotUnEscape(hwrq3.Address);
                        var hwrs3 = hwrq3.GetResponse();

                        if (hwrq3 != null)
                        {
                            hwrq3 = null;
                        }
                        if (hwrs3 != null)
                        {
                            hwrs3.Close();
                            hwrs3 = null;
                        }
                    }
                    catch (Exception ex)
                    {

                    }
                    hwrq1 = (HttpWebRequest)WebRequest.Create(m_AudioDownloadUrl);
                    hwrq1.CookieContainer = new CookieContainer();
                    hwrq1.UserAgent = "Mozilla/5.0";
                    if (m_UseProxy)
                    {
                        WebProxy wproxy = new WebProxy(m_Address, m_Port);
                        hwrq1.Proxy = wproxy;
                    }
                    else
                    {
                        hwrq1.Proxy = null;
                    }

                    // The audio resume works like the video resume but always uses the open-ended
                    // range.
                    if (iFromSize1 > 0 && iFromSize1 < iRemoteSize1)
                    {
                        MethodInfo methodInfo = typeof(WebHeaderCollection).GetMethod("AddWithoutValidate",
                                BindingFlags.Instance | BindingFlags.NonPublic);
                        string sKey = "Range";
                        string sValue = string.Format("bytes={0}-{1}", iFromSize1, string.Empty);
                        Object[] methodArgs = { sKey, sValue };
                        methodInfo.Invoke(hwrq1.Headers, methodArgs);
                    }

                    hwrq1.Credentials = CredentialCache.DefaultCredentials;
                    Program.DoNotUnEscape(hwrq1.Address);
                    hwrs1 = hwrq1.GetResponse();
                    stm1 = hwrs1.GetResponseStream();

                    // As with the video, an offset of 0 recreates the audio file and any other
                    // offset appends to it.
                    if (iFromSize1 == 0)
                    {
                        fs1 = new FileStream(m_AudioFileName, FileMode.Create, FileAccess.Write, FileShare.None);
                    }
                    else
                    {
                        fs1 = new FileStream(m_AudioFileName, FileMode.Append, FileAccess.Write, FileShare.None);
                    }
                    int bytesSize1 = 0;
                    Byte[] downBuffer1 = new Byte[2048];
                    {
                        m_DownloadState = enumDownloadState.Downloading;
                        while ((bytesSize1 = stm1.Read(downBuffer1, 0, downBuffer1.Length)) > 0)
                        {
                            fs1.Write(downBuffer1, 0, bytesSize1);
                            // Combined progress is the video bytes plus the audio bytes written so
                            // far, measured against m_FileSize.
                            m_ReceiveSize = iFromSize + fs1.Length;
                            m_Progress = Convert.ToInt32(m_ReceiveSize * 100L / m_FileSize);
                            ProgressChangedHandler(this, new ProgressChangedEventArgs(m_Progress, m_FileSize, m_ReceiveSize));
                            if ((m_Cancel | m_Pause))
                            {
                                m_Stop = true;
                            }

                            if (m_Stop == true)
                            {
                                break;
                            }

                            if (CheckNotAvailable())
                            {
                                bUserRequested = true;
                                break;
                            }
                        }
                    }
                }
                else
                {
                    // Audio that was already complete is counted so that m_ReceiveSize can equal
                    // m_FileSize.
                    m_ReceiveSize += iFromSize1;
                }
            }
            catch (Exception ex)
            {
                // A message containing "403" sets bPrevForbiddenError, which is left for the retry
                // logic to read.
                if (!string.IsNullOrEmpty(ex.Message) && ex.Message.Contains("403"))
                {
                    bPrevForbiddenError = true;
                }
                oErrorLog.Write("DoWork", ex.Message);
                m_DownloadState = enumDownloadState.ErrorOccured;
                bErrorFromDoWork = true;
                DownloadErrorHandler(this, ex);
                bIsError = true;
                bIsErrorOccured = true;
            }
            finally
            {
                // The file streams, the responses and their streams are closed here; the requests
                // are released by setting them to null.
                if (fs != null)
                {
                    fs.Close();
                    fs.Dispose();
                    fs = null;
                }
                if (stm != null)
                {
                    stm.Close();
                    stm = null;
                }
                if (hwrq != null)
                {
                    hwrq = null;
                }
                if (hwrs != null)
                {
                    hwrs.Close();
                    hwrs = null;
                }
                if (fs1 != null)
                {
                    fs1.Close();
                    fs1.Dispose();
                    fs1 = null;
                }
                if (stm1 != null)
                {
                    stm1.Close();
                    stm1 = null;
                }
                if (hwrq1 != null)
                {
                    hwrq1 = null;
                }
                if (hwrs1 != null)
                {
                    hwrs1.Close();
                    hwrs1 = null;
                }
            }
            try
            {
                // CleanUp has already run once inside the loop path, and this return also skips
                // RetryDownload.
                if (bUserRequested)
                {
                    CleanUp();
                    return;
                }
                if (!bIsErrorOccured)
                {
                    if (m_Stop)
                    {
                        // A stop with m_Pause set is saved as Paused. Cancel or a plain stop is
                        // saved as Stopped. Either one raises CancelledHandler.
                        if (m_Pause)
                        {
                            m_DownloadState = enumDownloadState.Paused;
                        }
                        else
                        {
                            m_DownloadState = enumDownloadState.Stopped;
                        }
                        
                        CancelledHandler(this, new EventArgs());
                        SaveDetail();
                        
                    }
                    else if (m_ReceiveSize != m_FileSize)
                    {
                        Exception ex = new Exception(GetCultureSpecificResourceString("VideoDownload_CheckConnection"));
                        m_DownloadState = enumDownloadState.ErrorOccured;
                        bErrorFromDoWork = true;
                        DownloadErrorHandler(this, ex);
                        SaveDetail();
                        bIsError = true;
                        // CleanUp runs here only when no retries remain. Otherwise the state is
                        // kept for RetryDownload.
                        if (!bRetryCountLeft)
                        {
                            CleanUp();
                        }
                    }
                    else
                    {
                        if (m_AdaptiveFmt)
                        {
                            // The streams are copied without re-encoding into a fresh unique path.
                            // This keeps the merge from overwriting m_FileName, which is still one
                            // of its inputs.
                            string sUniqueOutputPath=m_FileName;
                            sUniqueOutputPath=GetUniqueFileName(sUniqueOutputPath);
                            string sValue = string.Format("-i \"{0}\" -i \"{1}\" -c:v copy -c:a copy -strict experimental \"{2}\"", m_FileName, m_AudioFileName, sUniqueOutputPath);
                            bMergingCompleted = false;
                            CombineFile(sValue, Program.sFFMPEGPath);
                            Thread.Sleep(100);
                            Application.DoEvents();
                            // The source files are deleted and the merged file takes the video's
                            // name only when the merge reports success. Otherwise both separate
                            // files stay on disk, yet the download is still marked Completed.
                            if (bMergingCompleted)
                            {
                                System.IO.File.Delete(m_FileName);
                                Application.DoEvents();
                                System.IO.File.Delete(m_AudioFileName);
                                Application.DoEvents();
                                System.IO.File.Move(sUniqueOutputPath, m_FileName);
                            }
                        }
                        m_DownloadState = enumDownloadState.Completed;
                        CompleteHandler(this, new EventArgs());
                        SaveDetail();
                        CleanUp();
                    }
                }
                else
                {
                    // After an error the state is saved first. CleanUp runs only when the retry
                    // limit is passed or the item is not supported, and no retries remain.
                    SaveDetail();
                    if (RetryCountForError > MaxRetryCountForError || bNotSupported)
                    {
                        if (!bRetryCountLeft)
                        {
                            CleanUp();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors in the completion stage, such as the merge or the file moves, are
                // reported the same way as download errors.
                if (!string.IsNullOrEmpty(ex.Message) && ex.Message.Contains("403"))
                {
                    bPrevForbiddenError = true;
                }
                oErrorLog.Write("DoWork", ex.Message);
                m_DownloadState = enumDownloadState.ErrorOccured;
                bErrorFromDoWork = true;
                DownloadErrorHandler(this, ex);
                bIsError = true;
                bIsErrorOccured = true;
                if (!bRetryCountLeft)
                {
                    CleanUp();
                }
            }
            // Every path that does not return early ends here. The error flag lets RetryDownload
            // decide whether to try again.
            RetryDownload(bIsError);
        }
    }
}
