/*
 * Runs one download on a worker thread. It first probes the video URL, and also the separate audio
 * URL when m_AdaptiveFmt is set, to learn their lengths. It then requests the data again, with a
 * Range header when resuming, and appends it to the files on disk while raising progress events.
 * Cancel, pause and the CheckNotAvailable test are polled inside the copy loops and can end them
 * early. After the streams are closed, the recorded state leads to one of four outcomes: paused or
 * stopped, an error for a short transfer, or completion, which for adaptive downloads first merges
 * the video and audio files with an external tool. Shared fields such as m_FileSize,
 * m_ReceiveSize, m_Progress and m_DownloadState carry the outcome to SaveDetail, the event
 * handlers and the final RetryDownload call.
 */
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
        /// Worker-thread body for one download. lstArguments holds the video URL at index 0, the
        /// target file path at index 1 and the resume offset in bytes at index 2.
        /// </summary>
        private void DoWork(object objArguments)
        {
            // Sets this worker thread's UI culture to Program.sLanguageCode, so localized strings
            // looked up here, such as the connection error message below, follow the program
            // language rather than the thread default.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(Program.sLanguageCode);
            List<object> lstArguments = (List<object>)objArguments;
            HttpWebRequest oVideoRequest = null;
            WebResponse oVideoResponse = null;
            Stream oVideoResponseStream = null;
            Stream oVideoFileStream = null;
            HttpWebRequest oAudioRequest = null;
            WebResponse oAudioResponse = null;
            Stream oAudioResponseStream = null;
            Stream oAudioFileStream = null;
            // bIsError is passed to RetryDownload at the end and is also set when the transfer
            // ends short. bIsErrorOccured, declared below, is set only in the catch blocks and
            // selects the error branch of the post-processing.
            bool bIsError = false;
            // Both stay 0 unless m_AdaptiveFmt is set, so for other downloads the total size and
            // the received size reduce to the video alone.
            long nAudioContentLength = 0;
            long nAudioFromSize = 0;

            // Checked before any request is made; returning here skips the transfer and the final
            // RetryDownload call.
            if (CheckNotAvailable())
            {
                CleanUp();
                return;
            }

            bool bIsErrorOccured = false;
            // Set when CheckNotAvailable turns true inside a copy loop. It makes the method call
            // CleanUp and return without saving state or calling RetryDownload.
            bool bExitIssued = false;
            try
            {
                // This first request to the video URL is only a probe. Its ContentLength gives the
                // full size before any Range header is added, and the response is closed unread
                // below.
                oVideoRequest = (HttpWebRequest)WebRequest.Create(new Uri(Convert.ToString(lstArguments[0])));
                oVideoRequest.CookieContainer = new CookieContainer();
                // Sites not named in these branches get no UserAgent header. The DailyMotion
                // branch also sends m_Videourl as Referer, along with browser-like Accept headers.
                if (m_VideoWebsite == enumWebsite.Youtube || m_VideoWebsite == enumWebsite.S56 || m_VideoWebsite == enumWebsite.Bliptv || m_VideoWebsite == enumWebsite.EHow)
                {
                    oVideoRequest.UserAgent = "Mozilla/5.0";
                }
                else if (m_VideoWebsite == enumWebsite.Vimeo)
                {
                    oVideoRequest.UserAgent = "Mozilla/5.0";
                }
                else if (m_VideoWebsite == enumWebsite.DailyMotion)
                {
                    oVideoRequest.Referer = m_Videourl;
                    oVideoRequest.UserAgent = "Mozilla/5.0 (Windows NT 10.0; Win64; x64; rv:65.0) Gecko/20100101 Firefox/65.0";
                    oVideoRequest.Accept = "text/html,application/xhtml+xml,application/xml;q=0.9,*/*;q=0.8";
                    oVideoRequest.Headers.Add("Accept-Encoding: gzip, deflate, br");
                    oVideoRequest.Headers.Add("Accept-Language: en-US,en;q=0.5");
                    oVideoRequest.Headers.Add("Cache-Control: no-cache");
                    oVideoRequest.Headers.Add("Upgrade-Insecure-Requests: 1");
                    oVideoRequest.KeepAlive = true;
                }
                else if (m_VideoWebsite == enumWebsite.okru)
                {
                    oVideoRequest.UserAgent = "Mozilla/5.0 Gecko/20100101 Firefox/81.0";
                }

                // With m_UseProxy the request goes through m_Address:m_Port. Otherwise Proxy is
                // set to null, so no system proxy is picked up.
                if (m_UseProxy)
                {
                    WebProxy oProxy = new WebProxy(m_Address, m_Port);
                    oVideoRequest.Proxy = oProxy;
                }
                else
                {
                    oVideoRequest.Proxy = null;
                }

                oVideoRequest.Credentials = CredentialCache.DefaultCredentials;
                // With site login on, the fresh CookieContainer is replaced by the shared
                // Program.oYoutube.Cookies, so the login cookies travel with the request.
                if (m_UseSiteLogin)
                {
                    oVideoRequest.CookieContainer = Program.oYoutube.Cookies;
                }
                Program.DoNotUnEscape(oVideoRequest.Address);
                oVideoResponse = oVideoRequest.GetResponse();

                // ContentLength is -1 when the server sends no length, and that value then feeds
                // m_FileSize and the comparisons below.
                long iContentLength = oVideoResponse.ContentLength;
                // The resume offset comes from the caller. The body is read only when the offset
                // is below iContentLength, and a Range header is added only when the offset is
                // also above 0.
                long nVideoFromSize = Convert.ToInt64(lstArguments[2]);
                // Only the length is needed, so the response is closed without reading its body
                // and the request is dropped; a new request is built below.
                oVideoResponse.Close();
                oVideoResponse = null;
                oVideoRequest = null;
                // Adaptive downloads keep the audio in a separate URL and file. This probe reads
                // the audio length. When m_Resume is set and the audio file exists, the file's
                // current length becomes the audio resume offset.
                if (m_AdaptiveFmt)
                {
                    HttpWebRequest oAudioProbeRequest = (HttpWebRequest)WebRequest.Create(m_AudioDownloadUrl);
                    oAudioProbeRequest.CookieContainer = new CookieContainer();
                    oAudioProbeRequest.UserAgent = "Mozilla/5.0";
                    if (m_UseProxy)
                    {
                        WebProxy oProxy = new WebProxy(m_Address, m_Port);
                        oAudioProbeRequest.Proxy = oProxy;
                    }
                    else
                    {
                        oAudioProbeRequest.Proxy = null;
                    }

                    if (m_Resume && System.IO.File.Exists(m_AudioFileName))
                    {
                        FileInfo oAudioFileInfo = new FileInfo(m_AudioFileName);
                        nAudioFromSize = oAudioFileInfo.Length;
                    }

                    oAudioProbeRequest.Credentials = CredentialCache.DefaultCredentials;
                    if (m_UseSiteLogin)
                    {
                        oAudioProbeRequest.CookieContainer = Program.oYoutube.Cookies;
                    }
                    Program.DoNotUnEscape(oAudioProbeRequest.Address);
                    WebResponse oAudioProbeResponse = oAudioProbeRequest.GetResponse();
                    nAudioContentLength = oAudioProbeResponse.ContentLength;
                    if (oAudioProbeRequest != null)
                    {
                        oAudioProbeRequest = null;
                    }
                    if (oAudioProbeResponse != null)
                    {
                        oAudioProbeResponse.Close();
                        oAudioProbeResponse = null;
                    }
                }
                // The total size is video plus audio, for example 8,000,000 + 2,000,000 =
                // 10,000,000. All progress percentages and the final completeness check are
                // measured against this sum.
                m_FileSize = iContentLength + nAudioContentLength;
                // This second request to the same URL is the one whose body is downloaded. It
                // repeats the probe's per-site headers, proxy and credentials.
                oVideoRequest = (HttpWebRequest)WebRequest.Create(Convert.ToString(lstArguments[0]));
                if (m_VideoWebsite == enumWebsite.Vimeo || m_VideoWebsite == enumWebsite.Youtube || m_VideoWebsite == enumWebsite.S56 || m_VideoWebsite == enumWebsite.Bliptv || m_VideoWebsite == enumWebsite.EHow)
                {
                    oVideoRequest.UserAgent = "Mozilla/5.0";
                }
                oVideoRequest.CookieContainer = new CookieContainer();
                if (m_VideoWebsite == enumWebsite.DailyMotion)
                {
                    oVideoRequest.Referer = m_Videourl;
                    oVideoRequest.UserAgent = "Mozilla/5.0 (Windows NT 10.0; Win64; x64; rv:65.0) Gecko/20100101 Firefox/65.0";
                    oVideoRequest.Accept = "text/html, application/xhtml+xml, application/pdf, */*";
                    oVideoRequest.Headers.Add("Accept-Encoding: gzip, deflate, br");
                    oVideoRequest.Headers.Add("Accept-Language: en-US,en;q=0.9");
                    oVideoRequest.Headers.Add("Cache-Control: no-cache");
                    oVideoRequest.Headers.Add("Upgrade-Insecure-Requests: 1");
                    oVideoRequest.KeepAlive = true;
                }
                else if (m_VideoWebsite == enumWebsite.okru)
                {
                    oVideoRequest.UserAgent = "Mozilla/5.0 Gecko/20100101 Firefox/81.0";
                }
                

                if (m_UseProxy)
                {
                    WebProxy oProxy = new WebProxy(m_Address, m_Port);
                    oVideoRequest.Proxy = oProxy;
                }
                else
                {
                    oVideoRequest.Proxy = null;
                }

                // Range is a restricted header in WebHeaderCollection, so Headers.Add rejects it.
                // The non-public AddWithoutValidate method is therefore called by reflection to
                // set it directly. Resuming from byte 1048576 sends "bytes=1048576-", meaning from
                // that byte to the end.
                if (nVideoFromSize > 0 && nVideoFromSize < iContentLength)
                {                  
                    MethodInfo methodInfo = typeof(WebHeaderCollection).GetMethod("AddWithoutValidate",
                    BindingFlags.Instance | BindingFlags.NonPublic);
                    string sKey = "Range";
                    string sValue = string.Empty;
                    // Sohu requests name an explicit end, iContentLength, instead of leaving the
                    // range open.
                    if (m_VideoWebsite == enumWebsite.Sohu)
                    {
                        sValue = string.Format("bytes={0}-{1}", Convert.ToInt64(lstArguments[2]), iContentLength);
                    }
                    else
                    {
                        sValue = string.Format("bytes={0}-{1}", Convert.ToInt64(lstArguments[2]), string.Empty);
                    }
                    Object[] methodArgs = { sKey, sValue };
                    methodInfo.Invoke(oVideoRequest.Headers, methodArgs);                   
                }
                oVideoRequest.Credentials = CredentialCache.DefaultCredentials;
                if (m_UseSiteLogin)
                {
                    oVideoRequest.CookieContainer = Program.oYoutube.Cookies;
                }
                Program.DoNotUnEscape(oVideoRequest.Address);
                oVideoResponse = oVideoRequest.GetResponse();
                // m_RetryCountForError is reset to 0 only when the probe reported a length.
                if (iContentLength >= 0)
                {
                    m_RetryCountForError = 0;
                }

                m_DownloadState = enumDownloadState.Downloading;
                
                // m_DonotDecodeSignature is set to 2 only when bPrevSignatureDecoded is false, and
                // this happens before the SaveDetail call.
                if (!bPrevSignatureDecoded)
                {
                    m_DonotDecodeSignature = 2;
                }
                SaveDetail();

                // When the offset already covers the whole video, the body is not read, and the
                // else branch simply sets m_ReceiveSize to the offset.
                if (nVideoFromSize < iContentLength)
                {
                    oVideoResponseStream = oVideoResponse.GetResponseStream();
                    // Offset 0 means a new file, and FileMode.Create truncates any old one; any
                    // other offset appends to the existing file. FileShare.None keeps the file
                    // locked until it is closed below.
                    if (Convert.ToInt64(lstArguments[2]) == 0)
                    {
                        oVideoFileStream = new FileStream(Convert.ToString(lstArguments[1]), FileMode.Create, FileAccess.Write, FileShare.None);
                    }
                    else
                    {
                        oVideoFileStream = new FileStream(Convert.ToString(lstArguments[1]), FileMode.Append, FileAccess.Write, FileShare.None);
                    }
                    int nBytesRead = 0;
                    Byte[] arrBuffer = new Byte[16384];
                    double dLastPercent = 0;

                    // Initial progress counts the bytes already on disk. For example, an appended
                    // file of 2,500,000 bytes with m_FileSize 10,000,000 gives 25. The long math
                    // is integer division, so 2,599,999 bytes still gives 25. A zero m_FileSize
                    // throws here and goes to the catch.
                    m_Progress = Convert.ToInt32(oVideoFileStream.Length * 100 / m_FileSize);
                    ProgressChangedHandler(this, new ProgressChangedEventArgs(m_Progress, m_FileSize, m_ReceiveSize));
                    Application.DoEvents();
                    SaveDetail();
                    // Reads in 16 KB chunks until the stream ends (Read returns 0) or a stop or
                    // exit breaks out.
                    while ((nBytesRead = oVideoResponseStream.Read(arrBuffer, 0, arrBuffer.Length)) > 0)
                    {
                        oVideoFileStream.Write(arrBuffer, 0, nBytesRead);
                        // m_ReceiveSize is the file length, so it includes resumed bytes and not
                        // just the bytes from this response.
                        m_ReceiveSize = oVideoFileStream.Length;
                        double dPercent = oVideoFileStream.Length * 100d / m_FileSize;
                        int iPercent = Convert.ToInt32(oVideoFileStream.Length * 100 / m_FileSize);
                        // Progress events and the CheckNotAvailable test run only after the
                        // percentage has grown by more than 0.1 point since the last event. For a
                        // 50,000,000-byte total that is 50,000 bytes, so roughly every fourth
                        // 16,384-byte read.
                        if ((dPercent - dLastPercent) > 0.1)
                        {           
                            dLastPercent = dPercent;
                            m_Progress = iPercent;                           
                            ProgressChangedHandler(this, new ProgressChangedEventArgs(m_Progress, m_FileSize, m_ReceiveSize));
                            if (CheckNotAvailable())
                            {
                                bExitIssued = true;
                                break;
                            }
                        }
                        
                        // Cancel and pause are checked on every chunk and both turn into m_Stop.
                        // m_Pause is read again afterwards to tell Paused from Stopped.
                        if ((m_Cancel | m_Pause))
                        {
                            m_Stop = true;
                        }

                        if (m_Stop == true)
                        {
                            break;
                        }
                    }
                    // From here on, nVideoFromSize holds the video bytes on disk. Audio progress is
                    // added on top of that value.
                    nVideoFromSize = m_ReceiveSize;
                    // The video objects are closed before the audio stage so the locked video file
                    // is released. If CheckNotAvailable fired, the return below still passes
                    // through the finally block and never reaches the audio stage.
                    if (oVideoFileStream != null)
                    {
                        oVideoFileStream.Close();
                        oVideoFileStream.Dispose();
                        oVideoFileStream = null;
                    }
                    if (oVideoResponseStream != null)
                    {
                        oVideoResponseStream.Close();
                        oVideoResponseStream = null;
                    }
                    if (oVideoResponse != null)
                    {
                        oVideoResponse.Close();
                        oVideoResponse = null;
                    }
                    if (oVideoRequest != null)
                    {
                        oVideoRequest = null;
                    }
                    if (bExitIssued)
                    {
                        CleanUp();
                        return;
                    }
                }
                else
                {
                    // The video is already complete and nothing was read, so the received size
                    // starts at the offset. The audio stage or the else branch after it adds the
                    // audio part.
                    m_ReceiveSize = nVideoFromSize;
                }

                Application.DoEvents();
                // The audio stage runs only for adaptive downloads whose audio file is not yet
                // complete and when no stop was requested. Otherwise the else branch adds the
                // audio bytes already on disk to m_ReceiveSize.
                if (m_AdaptiveFmt && nAudioFromSize < nAudioContentLength & !m_Stop)
                {
                    // A preliminary GET to the audio URL is opened and closed without being read.
                    // Any failure in it is swallowed, and the real audio request still goes ahead.
                    // Neither this request nor the audio request below uses the site login
                    // cookies.
                    try
                    {
                        HttpWebRequest oAudioWarmupRequest = (HttpWebRequest)WebRequest.Create(m_AudioDownloadUrl);
                        oAudioWarmupRequest.CookieContainer = new CookieContainer();
                        oAudioWarmupRequest.UserAgent = "Mozilla/5.0";
                        if (m_UseProxy)
                        {
                            WebProxy oProxy = new WebProxy(m_Address, m_Port);
                            oAudioWarmupRequest.Proxy = oProxy;
                        }
                        else
                        {
                            oAudioWarmupRequest.Proxy = null;
                        }

                        oAudioWarmupRequest.Credentials = CredentialCache.DefaultCredentials;
                        Program.DoNotUnEscape(oAudioWarmupRequest.Address);
                        var oAudioWarmupResponse = oAudioWarmupRequest.GetResponse();

                        if (oAudioWarmupRequest != null)
                        {
                            oAudioWarmupRequest = null;
                        }
                        if (oAudioWarmupResponse != null)
                        {
                            oAudioWarmupResponse.Close();
                            oAudioWarmupResponse = null;
                        }
                    }
                    catch (Exception ex)
                    {

                    }
                    oAudioRequest = (HttpWebRequest)WebRequest.Create(m_AudioDownloadUrl);
                    oAudioRequest.CookieContainer = new CookieContainer();
                    oAudioRequest.UserAgent = "Mozilla/5.0";
                    if (m_UseProxy)
                    {
                        WebProxy oProxy = new WebProxy(m_Address, m_Port);
                        oAudioRequest.Proxy = oProxy;
                    }
                    else
                    {
                        oAudioRequest.Proxy = null;
                    }

                    // The same reflection route as for the video sets an open-ended Range from the
                    // audio bytes already on disk, for example "bytes=300000-" for a 300,000-byte
                    // partial file.
                    if (nAudioFromSize > 0 && nAudioFromSize < nAudioContentLength)
                    {
                        MethodInfo methodInfo = typeof(WebHeaderCollection).GetMethod("AddWithoutValidate",
                                BindingFlags.Instance | BindingFlags.NonPublic);
                        string sKey = "Range";
                        string sValue = string.Format("bytes={0}-{1}", nAudioFromSize, string.Empty);
                        Object[] methodArgs = { sKey, sValue };
                        methodInfo.Invoke(oAudioRequest.Headers, methodArgs);
                    }

                    oAudioRequest.Credentials = CredentialCache.DefaultCredentials;
                    Program.DoNotUnEscape(oAudioRequest.Address);
                    oAudioResponse = oAudioRequest.GetResponse();
                    oAudioResponseStream = oAudioResponse.GetResponseStream();

                    // nAudioFromSize 0 means a fresh audio file; otherwise the partial file is
                    // appended to.
                    if (nAudioFromSize == 0)
                    {
                        oAudioFileStream = new FileStream(m_AudioFileName, FileMode.Create, FileAccess.Write, FileShare.None);
                    }
                    else
                    {
                        oAudioFileStream = new FileStream(m_AudioFileName, FileMode.Append, FileAccess.Write, FileShare.None);
                    }
                    int nAudioBytesRead = 0;
                    // The audio loop uses 2 KB reads and raises a progress event on every chunk,
                    // with no 0.1 point threshold.
                    Byte[] arrAudioBuffer = new Byte[2048];
                    {
                        m_DownloadState = enumDownloadState.Downloading;
                        while ((nAudioBytesRead = oAudioResponseStream.Read(arrAudioBuffer, 0, arrAudioBuffer.Length)) > 0)
                        {
                            oAudioFileStream.Write(arrAudioBuffer, 0, nAudioBytesRead);
                            // The received size is the video bytes on disk plus the audio file
                            // length. With 8,000,000 video bytes and 500,000 audio bytes of a
                            // 10,000,000 total, m_Progress becomes 85.
                            m_ReceiveSize = nVideoFromSize + oAudioFileStream.Length;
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

                            // Stop is tested before CheckNotAvailable, so a chunk that triggers
                            // both ends as a stop and leaves bExitIssued false.
                            if (CheckNotAvailable())
                            {
                                bExitIssued = true;
                                break;
                            }
                        }
                    }
                }
                else
                {
                    // Reached when the audio stage is skipped. For non-adaptive downloads
                    // nAudioFromSize is 0, so nothing changes.
                    m_ReceiveSize += nAudioFromSize;
                }
            }
            catch (Exception ex)
            {
                // Any failure in the probes, the requests or the copy loops lands here. A message
                // containing "403" sets bPrevForbiddenError. The error is then logged, the state
                // becomes ErrorOccured and DownloadErrorHandler is raised.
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
                if (oVideoFileStream != null)
                {
                    oVideoFileStream.Close();
                    oVideoFileStream.Dispose();
                    oVideoFileStream = null;
                }
                if (oVideoResponseStream != null)
                {
                    oVideoResponseStream.Close();
                    oVideoResponseStream = null;
                }
                if (oVideoRequest != null)
                {
                    oVideoRequest = null;
                }
                if (oVideoResponse != null)
                {
                    oVideoResponse.Close();
                    oVideoResponse = null;
                }
                if (oAudioFileStream != null)
                {
                    oAudioFileStream.Close();
                    oAudioFileStream.Dispose();
                    oAudioFileStream = null;
                }
                if (oAudioResponseStream != null)
                {
                    oAudioResponseStream.Close();
                    oAudioResponseStream = null;
                }
                if (oAudioRequest != null)
                {
                    oAudioRequest = null;
                }
                if (oAudioResponse != null)
                {
                    oAudioResponse.Close();
                    oAudioResponse = null;
                }
            }
            // Post-processing has its own try, so a failure in the merge, the file moves or the
            // handlers is reported like a download error instead of escaping the thread.
            try
            {
                // An exit triggered by CheckNotAvailable in the audio loop ends here with CleanUp,
                // without saving state or retrying.
                if (bExitIssued)
                {
                    CleanUp();
                    return;
                }
                if (!bIsErrorOccured)
                {
                    // A requested stop is not an error. The state becomes Paused or Stopped
                    // depending on m_Pause, CancelledHandler is raised and the partial progress is
                    // saved.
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
                        
                        CancelledHandler(this, new EventArgs());
                        SaveDetail();
                        
                    }
                    else if (m_ReceiveSize != m_FileSize)
                    {
                        // The stream ended before the full size arrived, for example at 9,990,000
                        // of 10,000,000 bytes. This is reported as a connection error with a
                        // localized message, and CleanUp runs only when bRetryCountLeft is false.
                        Exception ex = new Exception(GetCultureSpecificResourceString("VideoDownload_CheckConnection"));
                        m_DownloadState = enumDownloadState.ErrorOccured;
                        bErrorFromDoWork = true;
                        DownloadErrorHandler(this, ex);
                        SaveDetail();
                        bIsError = true;
                        if (!bRetryCountLeft)
                        {
                            CleanUp();
                        }
                    }
                    else
                    {
                        // The merge writes to the path returned by GetUniqueFileName and copies
                        // both streams without re-encoding.
                        if (m_AdaptiveFmt)
                        {
                            string sUniqueOutputPath=m_FileName;
                            sUniqueOutputPath=GetUniqueFileName(sUniqueOutputPath);
                            string sValue = string.Format("-i \"{0}\" -i \"{1}\" -c:v copy -c:a copy -strict experimental \"{2}\"", m_FileName, m_AudioFileName, sUniqueOutputPath);
                            // bMergingCompleted is cleared before CombineFile and read after a 100
                            // ms pause. Only if it is then true are both inputs deleted and the
                            // merged file moved to m_FileName.
                            bMergingCompleted = false;
                            CombineFile(sValue, Program.sFFMPEGPath);
                            Thread.Sleep(100);
                            Application.DoEvents();
                            if (bMergingCompleted)
                            {
                                System.IO.File.Delete(m_FileName);
                                Application.DoEvents();
                                System.IO.File.Delete(m_AudioFileName);
                                Application.DoEvents();
                                System.IO.File.Move(sUniqueOutputPath, m_FileName);
                            }
                        }
                        // Completion is signalled and saved, then CleanUp runs.
                        m_DownloadState = enumDownloadState.Completed;
                        CompleteHandler(this, new EventArgs());
                        SaveDetail();
                        CleanUp();
                    }
                }
                else
                {
                    // After a caught error the detail is saved. CleanUp runs only when the retries
                    // are past MaxRetryCountForError or bNotSupported is set, and bRetryCountLeft
                    // is false.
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
                // Same handling as the first catch, with CleanUp added when bRetryCountLeft is
                // false.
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
            // Reached on every path that did not return early. bIsError tells RetryDownload
            // whether this pass ended in an error.
            RetryDownload(bIsError);
        }
    }
}
