/*
 * DoWorkYoutube runs one download job on a worker thread. It first sends a plain request for each
 * stream to read its length, switching to the alternate URL when that request fails with a 403. It
 * then fetches the video, and for adaptive formats a separate audio file, in a series of ranged
 * chunks through DownloadFileWithRange, appending each chunk to a local file. It then sets the
 * final state (paused, stopped, error or completed), merges the adaptive parts with FFmpeg, and
 * hands the outcome to RetryDownload. Cancel, pause and progress flow through shared fields:
 * m_Stop, m_ReceiveSize, m_FileSize and m_Progress.
 */
using System;
using System.Net;
using System.IO;
using System.ComponentModel;
using System.Threading;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Globalization;

namespace YouTubeDownloader
{
    /// <summary>
    /// Downloads video from Youtube
    /// </summary>
    public partial class VideoDownloader
    {
        /// <summary>
        /// Do working in downloading process
        /// </summary>
        /// <param name="objParams"></param>
        private void DoWorkYoutube(object objArguments)
        {
            // The worker thread takes the program's chosen language, so resource strings looked up
            // here, such as the connection error message, match the rest of the interface.
            System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(Program.sLanguageCode);
            // objParams holds the source URL at index 0, the local video file path at index 1, and
            // the byte count already on disk at index 2, which is the resume point.
            List<object> objParams = (List<object>)objArguments;

            HttpWebRequest oVideoRequest = null;
            WebResponse oVideoResponse = null;
            Stream oVideoResponseStream = null;
            Stream oVideoFileStream = null;

            HttpWebRequest oAudioRequest = null;
            WebResponse oAudioResponse = null;
            Stream oAudioResponseStream = null;
            Stream oAudioFileStream = null;

            long nAudioContentLength = 0;
            long nAudioDownloaded = 0;

            // When the target is unavailable before any request is made, the method cleans up and
            // returns without calling RetryDownload.
            if (CheckNotAvailable())
            {
                CleanUp();
                return;
            }

            // bRangeError marks an availability failure between chunks, bChunkError a failed chunk
            // request, bError any error that skips completion, and bTotalError the flag passed to
            // RetryDownload.
            bool bRangeError = false;
            bool bTotalError = false;
            bool bError = false;
            bool bChunkError = false;

            // These record whether a 403 made the probe switch to the alternate URL, so the chunk
            // loops later download from that same URL.
            bool bFromAlternateUrl = false;
            bool bFromAlternateAudioUrl = false;
            

            // First phase: probe the lengths, download the chunks and merge nothing yet; any
            // exception here is reported once in the catch below.
            try
            {
                //Create request
                oVideoRequest = (HttpWebRequest)WebRequest.Create(new Uri((string)objParams[0]));

                // A class-level cookie container is reused if present; the site-login cookies
                // below replace either choice when m_UseSiteLogin is set.
                if (oCookieContainerClassLevel != null)
                {
                    oVideoRequest.CookieContainer = oCookieContainerClassLevel;
                }
                else
                {
                    oVideoRequest.CookieContainer = new CookieContainer();
                }
                if (m_VideoWebsite == enumWebsite.Youtube || m_VideoWebsite == enumWebsite.S56 || m_VideoWebsite == enumWebsite.Bliptv 
                    || m_VideoWebsite == enumWebsite.EHow)
                {
                    oVideoRequest.UserAgent = "Mozilla/5.0";
                }
                else if (m_VideoWebsite == enumWebsite.Vimeo)
                {
                    oVideoRequest.UserAgent = "Mozilla/5.0";
                }

                long nVideoContentLength;

                //Proxy
                if (m_UseProxy)
                {
                    WebProxy myProxy = new WebProxy(m_Address, m_Port);
                    oVideoRequest.Proxy = myProxy;
                }
                else
                {
                    // Setting Proxy to null makes the request connect directly and ignore the
                    // system default proxy.
                    oVideoRequest.Proxy = null;
                }

                //Get information

                oVideoRequest.Credentials = System.Net.CredentialCache.DefaultCredentials;

                if (m_UseSiteLogin)
                {
                    oVideoRequest.CookieContainer = Program.oYoutube.Cookies;
                }
                
                Program.DoNotUnEscape(oVideoRequest.Address);

                try
                {
                    // This request has no Range header and is only used to learn the content
                    // length; the response is closed right after.
                    oVideoResponse = oVideoRequest.GetResponse();
                }
                catch (System.Exception ex)
                {
                    // Only a failure whose message contains "403" is retried, once, against
                    // m_AlternateDownloadUrl; any other failure is rethrown to the outer catch. A
                    // 403 from the alternate URL also reaches the outer catch.
                    if (!string.IsNullOrEmpty(ex.Message) && ex.Message.Contains("403"))
                    {
                        bFromAlternateUrl = true;

                        //Create request
                        oVideoRequest = (HttpWebRequest)WebRequest.Create(new Uri(m_AlternateDownloadUrl));

                        if (oCookieContainerClassLevel != null)
                        {
                            oVideoRequest.CookieContainer = oCookieContainerClassLevel;
                        }
                        else
                        {
                            oVideoRequest.CookieContainer = new CookieContainer();
                        }
                        oVideoRequest.UserAgent = "Mozilla/5.0";

                        //Proxy
                        if (m_UseProxy)
                        {
                            WebProxy myProxy = new WebProxy(m_Address, m_Port);
                            oVideoRequest.Proxy = myProxy;
                        }
                        else
                        {
                            oVideoRequest.Proxy = null;
                        }

                        //Get information

                        oVideoRequest.Credentials = System.Net.CredentialCache.DefaultCredentials;

                        if (m_UseSiteLogin)
                        {
                            oVideoRequest.CookieContainer = Program.oYoutube.Cookies;
                        }

                        Program.DoNotUnEscape(oVideoRequest.Address);

                        oVideoResponse = oVideoRequest.GetResponse();
                    }
                    else
                    {
                        throw;
                    }
                }
                
                // A server that sends no length header yields -1 here, which then flows into
                // m_FileSize and the chunk limits.
                nVideoContentLength = oVideoResponse.ContentLength;

                // The resume offset comes from the caller (objParams[2]), not from the file on
                // disk.
                long nFileDownloaded = Convert.ToInt64(objParams[2]);

                // The probe response is closed without reading its body; all data comes from the
                // ranged requests made later.
                oVideoResponse.Close();
                oVideoResponse = null;
                oVideoRequest = null;

                // Adaptive formats keep audio at a separate URL, so its length is probed the same
                // way, with its own 403 fallback to m_AlternateAudioDownloadUrl.
                if (m_AdaptiveFmt)
                {
                    //Create request
                    WebResponse oAudioProbeResponse = null;
                    oAudioRequest = (HttpWebRequest)WebRequest.Create(m_AudioDownloadUrl);

                    if (oCookieContainerClassLevel != null)
                    {
                        oAudioRequest.CookieContainer = oCookieContainerClassLevel;
                    }
                    else
                    {
                        oAudioRequest.CookieContainer = new CookieContainer();
                    }
                    oAudioRequest.UserAgent = "Mozilla/5.0";

                    //Proxy
                    if (m_UseProxy)
                    {
                        WebProxy myProxy = new WebProxy(m_Address, m_Port);
                        oAudioRequest.Proxy = myProxy;
                    }
                    else
                    {
                        oAudioRequest.Proxy = null;
                    }

                    // Unlike the video, the audio resume point is the current size of the audio
                    // file on disk, and only when m_Resume is set. Otherwise it stays 0 and the
                    // file is recreated.
                    if (m_Resume)
                    {
                        if (File.Exists(m_AudioFileName))
                        {
                            FileInfo oInfo = new FileInfo(m_AudioFileName);
                            nAudioDownloaded = oInfo.Length;
                        }
                    }

                    //Get information

                    oAudioRequest.Credentials = System.Net.CredentialCache.DefaultCredentials;

                    if (m_UseSiteLogin)
                    {
                        oAudioRequest.CookieContainer = Program.oYoutube.Cookies;
                    }

                    Program.DoNotUnEscape(oAudioRequest.Address);

                    try
                    {
                        oAudioProbeResponse = oAudioRequest.GetResponse();
                    }
                    catch (System.Exception ex)
                    {
                        if (!string.IsNullOrEmpty(ex.Message) && ex.Message.Contains("403"))
                        {
                            // The alternate audio branch repeats the same setup, including reading
                            // the resume length, because the request object is rebuilt from
                            // scratch.
                            bFromAlternateAudioUrl = true;

                            //Create request
                            oAudioRequest = (HttpWebRequest)WebRequest.Create(m_AlternateAudioDownloadUrl);

                            if (oCookieContainerClassLevel != null)
                            {
                                oAudioRequest.CookieContainer = oCookieContainerClassLevel;
                            }
                            else
                            {
                                oAudioRequest.CookieContainer = new CookieContainer();
                            }
                            oAudioRequest.UserAgent = "Mozilla/5.0";

                            //Proxy
                            if (m_UseProxy)
                            {
                                WebProxy myProxy = new WebProxy(m_Address, m_Port);
                                oAudioRequest.Proxy = myProxy;
                            }
                            else
                            {
                                oAudioRequest.Proxy = null;
                            }

                            if (m_Resume)
                            {
                                if (File.Exists(m_AudioFileName))
                                {
                                    FileInfo oInfo = new FileInfo(m_AudioFileName);
                                    nAudioDownloaded = oInfo.Length;
                                }
                            }

                            //Get information

                            oAudioRequest.Credentials = System.Net.CredentialCache.DefaultCredentials;

                            if (m_UseSiteLogin)
                            {
                                oAudioRequest.CookieContainer = Program.oYoutube.Cookies;
                            }

                            Program.DoNotUnEscape(oAudioRequest.Address);

                            oAudioProbeResponse = oAudioRequest.GetResponse();
                        }
                        else
                        {
                            throw;
                        }
                    }

                    // The audio stream's total length; the audio loop uses it as its end limit.
                    nAudioContentLength = oAudioProbeResponse.ContentLength;

                    // The audio probe response is closed like the video probe; the audio chunks
                    // use fresh requests.
                    if (oAudioRequest != null)
                    {
                        oAudioRequest = null;
                    }
                    if (oAudioProbeResponse != null)
                    {
                        oAudioProbeResponse.Close();                        
                        oAudioProbeResponse = null;
                    }
                }

                // Progress covers both streams: with a 30,000,000-byte video and a 4,000,000-byte
                // audio file, m_FileSize is 34,000,000, and the video alone can reach at most
                // about 88 percent.
                m_FileSize = nVideoContentLength + nAudioContentLength;

                // The error retry counter is reset only once both probes have succeeded.
                m_RetryCountForError = 0;

                m_DownloadState = enumDownloadState.Downloading;
                
                if (!bPrevSignatureDecoded)
                {
                    m_DonotDecodeSignature = 2;
                }

                SaveDetail();

                // When the caller's offset already reaches the video length, the video phase is
                // skipped and the counter is simply set to that offset.
                if (nFileDownloaded < nVideoContentLength)
                {
                    long nRangeEnd = 0;
                    long nRangeStart = 0;
                    // Each chunk asks for 10076160 bytes plus a random extra of 1 to 409599, since
                    // Random.Next excludes its upper bound, so chunk sizes vary between requests.
                    Random oRandom = new Random(DateTime.Now.Millisecond);
                    long nRandom = 10076160 + oRandom.Next(1, 409600);
                    nRangeEnd = nRandom;

                    // When resuming, the first range starts at the caller's offset instead of byte
                    // 0.
                    if (nFileDownloaded > 0)
                    {
                        nRangeStart = Convert.ToInt64(objParams[2]);
                        nRangeEnd = nRangeStart + nRandom;
                    }

                    // The last chunk is clamped to the content length. The clamp applies only
                    // while the start is still inside the file, which is what later ends the loop.
                    if (nRangeStart < nVideoContentLength && nRangeEnd > nVideoContentLength)
                    {
                        nRangeEnd = nVideoContentLength;
                    }

                    //Create local file for writing (stream)
                    if (Convert.ToInt64(objParams[2]) == 0)
                    {
                        // An offset of 0 creates or truncates the file; any other offset appends,
                        // so the new bytes continue after the existing ones.
                        oVideoFileStream = new FileStream((string)objParams[1],
                            System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.None);
                    }
                    else
                    {
                        oVideoFileStream = new FileStream((string)objParams[1],
                            System.IO.FileMode.Append, System.IO.FileAccess.Write, System.IO.FileShare.None);
                    }

                    // An initial progress event reports the state before the first chunk. A zero
                    // m_FileSize makes this integer division throw, which lands in the outer
                    // catch.
                    m_Progress = Convert.ToInt32((m_ReceiveSize * 100) / m_FileSize);

                    ProgressChangedHandler(this, new ProgressChangedEventArgs(m_Progress,
                            m_FileSize, m_ReceiveSize));

                    // DoEvents pumps pending window messages so the interface can update while
                    // this method keeps going.
                    Application.DoEvents();

                    SaveDetail();

                    string sTempUrl = (string)objParams[0];

                    // Chunks come from the URL that answered the probe, so a 403 fallback carries
                    // over to every ranged request.
                    if (bFromAlternateUrl)
                    {
                        sTempUrl = m_AlternateDownloadUrl;
                    }

                    // HTTP ranges include their end byte. Trace with length 25,000,000 and a chunk
                    // of 10,200,000: bytes 0–10,200,000, then 10,200,001–20,400,001, then
                    // 20,400,002 up to an end clamped to 25,000,000. The file then holds
                    // 25,000,000 bytes, the next start is not below the length, the end stays past
                    // it, and the loop exits.
                    while (nRangeEnd <= nVideoContentLength)
                    {
                        // Progress passes 0 as the earlier total, so during the video phase
                        // m_ReceiveSize equals the video file's length.
                        DownloadFileWithRange(sTempUrl, oVideoRequest, Convert.ToInt64(objParams[2]), nVideoContentLength, nRangeStart, nRangeEnd, oVideoResponse, oVideoResponseStream, oVideoFileStream,
                        0, ref bChunkError);

                        // Cancel and pause are folded into m_Stop, which the final state logic
                        // reads to choose Paused or Stopped.
                        if (m_Cancel || m_Pause)
                        {
                            m_Stop = true;
                        }

                        if (m_Stop || bChunkError)
                        {
                            break;
                        }

                        // The next start is the actual file length rather than the requested end,
                        // so a chunk cut short by a stop or by a shorter server reply resumes
                        // exactly where the data ended.
                        nRangeStart = oVideoFileStream.Length;

                        nRandom = 10076160 + oRandom.Next(1, 409600);

                        nRangeEnd = nRangeStart + nRandom;

                        if (nRangeStart < nVideoContentLength && nRangeEnd > nVideoContentLength)
                        {
                            nRangeEnd = nVideoContentLength;
                        }

                        // A target that becomes unavailable between chunks ends the job through
                        // bRangeError, which cleans up and returns without retrying.
                        if (CheckNotAvailable())
                        {
                            bRangeError = true;
                            break;
                        }
                    }

                    // The bytes counted so far become the base added to the audio file length
                    // during the audio phase.
                    nFileDownloaded = m_ReceiveSize;

                    if (oVideoFileStream != null)
                    {
                        oVideoFileStream.Close();
                        oVideoFileStream.Dispose();
                        oVideoFileStream = null;
                    }

                    // This return still runs the finally block below, but skips the second phase
                    // and RetryDownload.
                    if (bRangeError)
                    {
                        CleanUp();
                        return;
                    }
                }
                else
                {
                    m_ReceiveSize = nFileDownloaded;
                }

                Application.DoEvents();

                // The audio phase runs only for adaptive formats with audio left to fetch, and
                // only if the video phase was neither stopped nor failed on a chunk.
                if (m_AdaptiveFmt && nAudioDownloaded < nAudioContentLength && !m_Stop && !bChunkError)
                {
                    string sTempUrl = m_AudioDownloadUrl;

                    if (bFromAlternateAudioUrl)
                    {
                        sTempUrl = m_AlternateAudioDownloadUrl;
                    }

                    // A plain GET is sent to the audio URL and its response closed unread before
                    // the ranged audio requests. Any failure here is ignored so the audio download
                    // still goes ahead.
                    try
                    {
                        HttpWebRequest oAudioWarmupRequest;

                        oAudioWarmupRequest = (HttpWebRequest)WebRequest.Create(sTempUrl);

                        if (oCookieContainerClassLevel != null)
                        {
                            oAudioWarmupRequest.CookieContainer = oCookieContainerClassLevel;
                        }
                        else
                        {
                            oAudioWarmupRequest.CookieContainer = new CookieContainer();
                        }
                        oAudioWarmupRequest.UserAgent = "Mozilla/5.0";

                        //Proxy
                        if (m_UseProxy)
                        {
                            WebProxy myProxy = new WebProxy(m_Address, m_Port);
                            oAudioWarmupRequest.Proxy = myProxy;
                        }
                        else
                        {
                            oAudioWarmupRequest.Proxy = null;
                        }

                        //Get information

                        oAudioWarmupRequest.Credentials = System.Net.CredentialCache.DefaultCredentials;

                        Program.DoNotUnEscape(oAudioWarmupRequest.Address);

                        WebResponse oAudioWarmupResponse;

                        oAudioWarmupResponse = oAudioWarmupRequest.GetResponse();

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
                    catch (System.Exception)
                    { 
                    }

                    // Chunk sizing, clamping and the loop exit follow the same rules as the video
                    // loop, measured against nAudioContentLength.
                    long nRangeEnd = 0;
                    long nRangeStart = 0;
                    Random oRandom = new Random(DateTime.Now.Millisecond);
                    long nRandom = 10076160 + oRandom.Next(1, 409600);
                    nRangeEnd = nRandom;

                    if (nAudioDownloaded > 0)
                    {
                        nRangeStart = nAudioDownloaded;
                        nRangeEnd = nRangeStart + nRandom;
                    }

                    if (nRangeStart < nAudioContentLength && nRangeEnd > nAudioContentLength)
                    {
                        nRangeEnd = nAudioContentLength;
                    }

                    // The audio file is created fresh when nothing was found to resume, and
                    // appended to otherwise.
                    if (nAudioDownloaded == 0)
                    {
                        //Create local file for writing (stream)
                        oAudioFileStream = new FileStream(m_AudioFileName,
                            System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.None);
                    }
                    else
                    {
                        //Create local file for writing (stream)
                        oAudioFileStream = new FileStream(m_AudioFileName,
                            System.IO.FileMode.Append, System.IO.FileAccess.Write, System.IO.FileShare.None);
                    }

                    // This works the same as the video loop, but bounded by the audio length held
                    // in nAudioContentLength.
                    while (nRangeEnd <= nAudioContentLength)
                    {
                        // Passing nFileDownloaded as the earlier total makes progress count the
                        // video bytes plus the audio file length.
                        DownloadFileWithRange(sTempUrl, oAudioRequest, nAudioDownloaded, nAudioContentLength, nRangeStart, nRangeEnd,
                            oAudioResponse, oAudioResponseStream, oAudioFileStream, nFileDownloaded,
                            ref bChunkError);

                        if (m_Cancel || m_Pause)
                        {
                            m_Stop = true;
                        }

                        if (m_Stop || bChunkError)
                        {
                            break;
                        }                        

                        nRangeStart = oAudioFileStream.Length;

                        nRandom = 10076160 + oRandom.Next(1, 409600);

                        nRangeEnd = nRangeStart + nRandom;

                        if (nRangeStart < nAudioContentLength && nRangeEnd > nAudioContentLength)
                        {
                            nRangeEnd = nAudioContentLength;
                        }

                        if (CheckNotAvailable())
                        {
                            bRangeError = true;
                            break;
                        }
                    }


                    // The audio file is closed here on the normal path; the finally block covers
                    // exceptions.
                    if (oAudioFileStream != null)
                    {
                        oAudioFileStream.Close();
                        oAudioFileStream.Dispose();
                        oAudioFileStream = null;
                    }
                }
                else
                {
                    // When the audio phase is skipped, whatever audio already sits on disk is
                    // still added to the received count. For non-adaptive jobs this adds 0.
                    m_ReceiveSize = m_ReceiveSize + nAudioDownloaded;
                }
            }
            catch (System.Exception ex)
            {
                // A 403 in the message sets bPrevForbiddenError, which stays set for code outside
                // this method.
                if (!string.IsNullOrEmpty(ex.Message) && ex.Message.Contains("403"))
                {
                    bPrevForbiddenError = true;
                }

                oErrorLog.Write("DoWorkYoutube", ex.Message);
                m_DownloadState = enumDownloadState.ErrorOccured;
                // bError routes the second phase to the error branch, and bTotalError tells
                // RetryDownload that the attempt failed.
                bErrorFromDoWork = true;
                DownloadErrorHandler(this, ex);
                bTotalError = true;
                bError = true;
            }
            finally
            {
                // The finally block closes the local files on every exit, including the early
                // return after a range error. The request and response variables are only cleared.
                if (oVideoFileStream != null)
                {
                    oVideoFileStream.Close();
                    oVideoFileStream.Dispose();
                    oVideoFileStream = null;
                }

                if (oVideoResponseStream != null)
                {
                    oVideoResponseStream = null;
                }

                if (oVideoRequest != null)
                {
                    oVideoRequest = null;
                }

                if (oVideoResponse != null)
                {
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
                    oAudioResponseStream = null;
                }

                if (oAudioRequest != null)
                {
                    oAudioRequest = null;
                }

                if (oAudioResponse != null)
                {
                    oAudioResponse = null;
                }
            }

            // Second phase: pick the final state from the flags and the byte counts, then merge.
            // Its own catch reports any failure here, such as a failing file move.
            try
            {
                
                // A range error recorded during the first phase ends the job here without a state
                // change or a retry.
                if (bRangeError)
                {
                    CleanUp();
                    return;                    
                }

                // A failed chunk request becomes a generic connection error for the user, since
                // DownloadFileWithRange only logs the real exception.
                if (bChunkError)
                {
                    Exception oException = new Exception(GetCultureSpecificResourceString("VideoDownload_CheckConnection"));
                    m_DownloadState = enumDownloadState.ErrorOccured;
                    bErrorFromDoWork = true;
                    DownloadErrorHandler(this, oException);

                    bTotalError = true;
                    bError = true;
                }

                if (!bError)
                {
                    // A stop requested by pause leaves the job Paused; any other stop, such as a
                    // cancel, leaves it Stopped. Neither is treated as an error.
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

                        CancelledHandler(this, new System.EventArgs());

                        SaveDetail();

                        CleanUp();
                    }
                    else
                    {
                        // Finishing the loops without a stop but with fewer bytes than expected is
                        // reported as a connection error. bError stays false, bTotalError is set
                        // for RetryDownload, and cleanup waits while retries remain.
                        if (m_ReceiveSize < m_FileSize)
                        {
                            Exception oException = new Exception(GetCultureSpecificResourceString("VideoDownload_CheckConnection"));
                            m_DownloadState = enumDownloadState.ErrorOccured;
                            bErrorFromDoWork = true;
                            DownloadErrorHandler(this, oException);

                            bTotalError = true;

                            SaveDetail();

                            if (!bRetryCountLeft)
                            {
                                CleanUp();
                            }
                        }
                        else
                        {
                            // An adaptive download leaves separate video and audio files that must
                            // be merged before the job counts as complete.
                            if (m_AdaptiveFmt)
                            {
                                string sTempMergeFile = m_FileName;

                                // The merge writes to a unique name because m_FileName still holds
                                // the video part being read.
                                sTempMergeFile = GetUniqueFileName(sTempMergeFile);

                                // FFmpeg copies both streams into the output as they are, without
                                // re-encoding; "-strict experimental" permits codecs FFmpeg marks
                                // as experimental.
                                string sCommands = string.Format("-i \"{0}\" -i \"{1}\" -c:v copy -c:a copy -strict experimental \"{2}\""
                                , m_FileName, m_AudioFileName, sTempMergeFile);

                                // The flag is cleared before each merge, so a true value
                                // afterwards can only come from this merge.
                                bMergingCompleted = false;

                                CombineFile(sCommands, Program.sFFMPEGPath);

                                // The short sleep and message pump give the merge result time to
                                // reach bMergingCompleted before it is read.
                                Thread.Sleep(100);
                                Application.DoEvents();

                                if (bMergingCompleted)
                                {
                                    // After a successful merge, both parts are deleted and the
                                    // merged file takes the original name, so callers still find
                                    // the result at m_FileName.
                                    File.Delete(m_FileName);
                                    Application.DoEvents();
                                    File.Delete(m_AudioFileName);
                                    Application.DoEvents();
                                    File.Move(sTempMergeFile, m_FileName);
                                }
                                else
                                {
                                    if (File.Exists(sTempMergeFile))
                                    {
                                        File.Delete(sTempMergeFile);
                                    }

                                    // If the merge into the original container fails, a second
                                    // attempt writes to a .mkv file with the same base name in the
                                    // same folder.
                                    string sFileName = Path.GetFileNameWithoutExtension(m_FileName) + ".mkv";

                                    sTempMergeFile = Path.Combine(Path.GetDirectoryName(m_FileName), sFileName);

                                    sTempMergeFile = GetUniqueFileName(sTempMergeFile);
                                    sCommands = string.Format("-i \"{0}\" -i \"{1}\" -c:v copy -c:a copy -strict experimental \"{2}\""
                                    , m_FileName, m_AudioFileName, sTempMergeFile);

                                    bMergingCompleted = false;

                                    CombineFile(sCommands, Program.sFFMPEGPath);

                                    Thread.Sleep(100);
                                    Application.DoEvents();

                                    if (bMergingCompleted)
                                    {
                                        File.Delete(m_FileName);
                                        Application.DoEvents();
                                        File.Delete(m_AudioFileName);
                                        Application.DoEvents();
                                        // Here m_FileName is switched to the .mkv path. If this
                                        // merge also fails, both parts stay on disk and the job is
                                        // still marked Completed.
                                        m_FileName = sTempMergeFile;
                                    }
                                }


                            }


                            m_DownloadState = enumDownloadState.Completed;

                            CompleteHandler(this, new System.EventArgs());

                            SaveDetail();

                            // CleanUp runs after CompleteHandler and SaveDetail, so handlers and
                            // the saved detail still see the job's fields.
                            CleanUp();
                        }
                    }
                }
                else
                {
                    // In the error branch, the detail is saved first. Cleanup happens only when
                    // the retry limit was exceeded or bNotSupported is set, and no retries are
                    // left.
                    SaveDetail();

                    //If specific error then stop retry, unless it is speed download speed error...
                    if (RetryCountForError > MaxRetryCountForError || bNotSupported)
                    {
                        if (!bRetryCountLeft)
                        {
                            CleanUp();
                        }
                    }                    
                }
            }
            catch (System.Exception ex)
            {
                // Failures in the state and merge phase are reported like first-phase failures and
                // also mark the attempt as failed for RetryDownload.
                if (!string.IsNullOrEmpty(ex.Message) && ex.Message.Contains("403"))
                {
                    bPrevForbiddenError = true;
                }


                oErrorLog.Write("DoWorkYoutube", ex.Message);
                m_DownloadState = enumDownloadState.ErrorOccured;
                bErrorFromDoWork = true;
                DownloadErrorHandler(this, ex);

                bTotalError = true;
                bError = true;

                if (!bRetryCountLeft)
                {
                    CleanUp();
                }
                
            }

            // Every path that does not return early ends here; bTotalError tells RetryDownload
            // whether this attempt failed.
            RetryDownload(bTotalError);
        }

        /// <summary>
        /// DownloadFileWithRange fetches bytes nStartPoint to nEndPoint, inclusive, from sTempUrl
        /// with a new request, and appends them to localStream. nTotalFileDownloaded is added to
        /// the stream length to form m_ReceiveSize. A failure is only logged and reported through
        /// bError; the caller decides whether to stop.
        /// </summary>
        private void DownloadFileWithRange(string sTempUrl, HttpWebRequest req, long nFileDownloaded, long  fileSize, long nStartPoint, long nEndPoint, WebResponse res, Stream resStream, Stream localStream,
            long nTotalFileDownloaded, ref bool bError)
        {
            try
            {
                //Create request
                req = (HttpWebRequest)WebRequest.Create(sTempUrl);

                // Each chunk starts with a new, empty cookie container and does not use the
                // class-level one. Only the site-login cookies below replace it.
                req.CookieContainer = new CookieContainer();

                req.UserAgent = "Mozilla/5.0";//Bypass 403 Forbidden error for video downloading...Somehow it does not get same url in post/get

                //Proxy
                if (m_UseProxy)
                {
                    WebProxy myProxy = new WebProxy(m_Address, m_Port);
                    req.Proxy = myProxy;
                }
                else
                {
                    req.Proxy = null;
                }

                // The Range header is added only while the caller's offset is below the total
                // length; without it the server would send the whole resource.
                if (nFileDownloaded < fileSize)
                {
                    //Resume downloading
                    //http://www.chilkatsoft.com/p/p_507.asp
                    //http://msdn.microsoft.com/en-us/library/system.net.webheadercollection.item.aspx

                    MethodInfo oAddWithoutValidate = typeof(WebHeaderCollection).GetMethod("AddWithoutValidate",
                    BindingFlags.Instance | BindingFlags.NonPublic);

                    // HttpWebRequest rejects Range when it is set through the public Headers
                    // collection, so WebHeaderCollection's non-public AddWithoutValidate is called
                    // by reflection. For start 0 and end 10,200,000 the header reads
                    // "bytes=0-10200000".
                    oAddWithoutValidate.Invoke(req.Headers, new object[] { "Range", string.Format(("bytes={0}-{1}"), nStartPoint, nEndPoint) });
                }
                req.Credentials = System.Net.CredentialCache.DefaultCredentials;

                if (m_UseSiteLogin)
                {
                    req.CookieContainer = Program.oYoutube.Cookies;
                }

                Program.DoNotUnEscape(req.Address);

                // An HTTP error status throws here and is caught below, setting bError.
                res = req.GetResponse();

                resStream = res.GetResponseStream();

                //Progress
                int nBytesRead = 0;

                // The body is copied in reads of up to 16384 bytes, each written before the next
                // read.
                byte[] arrBuffer = new byte[16384];

                double dCalculated = 0;

                //Waiting for the next chunks
                while ((nBytesRead = resStream.Read(arrBuffer, 0, arrBuffer.Length)) > 0)
                {
                    localStream.Write(arrBuffer, 0, nBytesRead);

                    // Progress counts bytes actually on disk, since localStream.Length includes
                    // any earlier chunks appended to the same file.
                    m_ReceiveSize = nTotalFileDownloaded + localStream.Length;

                    // The fractional percentage controls how often events fire; the integer one is
                    // the value reported.
                    double dPercentage = (m_ReceiveSize * 100.0 / m_FileSize);

                    int nPercentage = Convert.ToInt32((m_ReceiveSize * 100) / m_FileSize);

                    // Events fire only after progress grows by more than 0.1 points. With
                    // m_FileSize 50,000,000 that is over 50,000 bytes, so roughly every fourth
                    // 16384-byte read.
                    if (dPercentage - dCalculated > 0.1)
                    {
                        dCalculated = dPercentage;

                        m_Progress = nPercentage;

                        // Adaptive jobs are capped at 99 percent because the merge step still
                        // follows the downloads.
                        if (m_AdaptiveFmt && m_Progress > 99)
                        {
                            m_Progress = 99;
                        }

                        //Percent changed event
                        ProgressChangedHandler(this, new ProgressChangedEventArgs(m_Progress,
                            m_FileSize, m_ReceiveSize));

                        // Availability is checked only when an event fires. A break here ends the
                        // chunk without an error flag, and the caller's own check then sets
                        // bRangeError.
                        if (CheckNotAvailable())
                        {
                            break;
                        }
                    }

                    // A cancel or pause sets m_Stop, which ends this chunk and, through the
                    // caller's check, the whole loop.
                    if (m_Cancel || m_Pause)
                    {
                        m_Stop = true;
                    }

                    //Stop if directory deleted or others, eg: m_Cancel
                    if (m_Stop)
                    {
                        break;
                    }
                } 

                return;
            }
            catch (System.Exception ex)
            {
                // Any failure, including a failed write to the local file, is logged and sets
                // bError; the caller turns it into a connection error.
                oErrorLog.Write("DownloadFileWithRange", ex.Message);
                bError = true;
                return;
            }
            finally
            {
                // The response stream and response are closed on every exit so each chunk's
                // connection is released before the next request.
                if (resStream != null)
                {
                    resStream.Close();
                    resStream = null;
                }
                if (res != null)
                {
                    res.Close();
                    res = null;
                }
                if (req != null)
                {
                    req = null;
                }
            }
        }
    }
}
