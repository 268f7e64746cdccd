/*
 * Downloads a remote video by splitting it into byte ranges. Each range is fetched in parallel by
 * a DownloadWithThread worker into a part file in a temporary folder, and the parts are then
 * appended in order to the target file. When m_AdaptiveFmt is set, a separate audio stream goes
 * through the same process into m_AudioFileName, and the two files are then merged with ffmpeg.
 * Segment state lives in lstThreadStateInfo and is saved through SaveDetail so that a later run
 * can resume. bThreadForAudio marks that the list now describes audio segments. Results are
 * reported through DownloadErrorHandler, CancelledHandler or CompleteHandler, and every path that
 * does not return early ends in RetryDownload.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;

namespace YouTubeDownloader
{
    public partial class VideoDownloader
    {
        /// <summary>
        /// Entry point of the worker thread. objArguments must be a List&lt;object&gt; holding
        /// three items: the video URL at index 0, the target file path at index 1 (joined parts are
        /// appended to this file), and at index 2 the number of bytes already in that file, read
        /// with Convert.ToInt64. Work runs in two stages. The first stage probes sizes, checks
        /// space and downloads segments; its exceptions are caught by the first catch. The second
        /// stage decides the outcome, merges the files and writes subtitles; its exceptions are
        /// caught separately.
        /// </summary>
        private void DoWorkYoutubeWithThread(object objArguments)
        {
            // A new thread has its own culture settings, so the UI culture is set here from
            // Program.sLanguageCode before any user-facing text is built on this thread.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(Program.sLanguageCode);

            List<object> oArguments = (List<object>)objArguments;
            HttpWebRequest oVideoRequest = null;
            WebResponse oVideoResponse = null;
            Stream oOutputFileStream = null;
            // A fresh folder name is used only when no saved segment state exists. When resuming,
            // the folder is taken from the saved part paths below, so parts written by an earlier
            // run are found again.
            string sTempFolderName = Program.GetRandomFolderName() + sIndexRandom;
            //change the path to video download location
            string sSaveFolder = Path.Combine(m_Location, sTempFolderName);

            // On resume, the first entry is checked. If it is not completed, its part path gives
            // the folder. If it is completed, it is the placeholder added when the audio stage
            // begins, and that placeholder has no part path, so the first audio part in entry 1
            // gives the folder instead.
            if (lstThreadStateInfo != null && lstThreadStateInfo.Count > 0)
            {
                if (!lstThreadStateInfo[0].bCompleted)
                {
                    sSaveFolder = Path.GetDirectoryName(lstThreadStateInfo[0].sPartFilePath);
                }
                else
                {
                    sSaveFolder = Path.GetDirectoryName(lstThreadStateInfo[1].sPartFilePath);
                }
                // The folder can be missing on resume, for example after it was deleted when it
                // held no files, so it is created again before any part file is written into it.
                if (!Directory.Exists(sSaveFolder))
                {
                    Directory.CreateDirectory(sSaveFolder);
                }
            }
            else
            {
                if (!Directory.Exists(sSaveFolder))
                {
                    Directory.CreateDirectory(sSaveFolder);
                }
            }

            // The byte counters. nExistingFileLength is what the video target already holds.
            // nAudioExistingFileLength is what the audio target holds when resuming.
            // nAudioFileSize stays 0 unless the adaptive audio stream is probed, so the totals
            // below also work for a single-file download.
            long nTotalLength = 0;
            long nExistingFileLength = 0;
            long nAudioExistingFileLength = 0;
            long nAudioFileSize = 0;
            long nExistingBytes = 0;
            long nRequiredSpace = 0;

            // When CheckNotAvailable reports true, the worker cleans up and returns before any
            // request is made, and it does not call RetryDownload.
            if (CheckNotAvailable())
            {
                CleanUp();
                return;
            }

            // bErrorOccuredInner covers failures inside segment threads or while joining parts.
            // bErrorOccured covers any reported error. bExitIssued is set when a segment asked to
            // exit. bPrevDownloadErrorOccuredLoop is the value handed to RetryDownload at the end.
            bool bErrorOccured = false;
            bool bErrorOccuredInner = false;
            bool bExitIssued = false;
            bool bUsingAlternateDownloadUrl = false;
            bool bUsingAlternateAudioDownloadUrl = false;
            bool bPrevDownloadErrorOccuredLoop = false;

            try
            {
                // This first request to the video URL is used only to read ContentLength. The
                // response is closed without reading its body, and the real transfer is left to
                // the segment threads.
                oVideoRequest = (HttpWebRequest)WebRequest.Create(new Uri((string)oArguments[0]));
                // The cookie container held at class level is reused when present, so cookies
                // collected earlier go with this request. Otherwise an empty container is
                // attached.
                if (oCookieContainerClassLevel != null)
                {
                    oVideoRequest.CookieContainer = oCookieContainerClassLevel;
                }
                else
                {
                    oVideoRequest.CookieContainer = new CookieContainer();
                }
                // The listed sites all get the same user agent string. Any other site keeps the
                // HttpWebRequest default, which is no user agent header.
                if (m_VideoWebsite == enumWebsite.Youtube || m_VideoWebsite == enumWebsite.S56
                    || m_VideoWebsite == enumWebsite.Bliptv
                    || m_VideoWebsite == enumWebsite.EHow)
                {
                    oVideoRequest.UserAgent = "Mozilla/5.0";
                }
                else if (m_VideoWebsite == enumWebsite.Vimeo)
                {
                    oVideoRequest.UserAgent = "Mozilla/5.0";
                }

                // Setting Proxy to null makes the request bypass any system default proxy. When
                // m_UseProxy is set, the configured address and port are used instead.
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
                // With site login on, the login cookies replace the container attached above, so
                // this assignment has to come after that one.
                if (m_UseSiteLogin)
                {
                    oVideoRequest.CookieContainer = Program.oYoutube.Cookies;
                }

                Program.DoNotUnEscape(oVideoRequest.Address);

                try
                {
                    oVideoResponse = oVideoRequest.GetResponse();
                }
                catch (Exception ex)
                {
                    // A forbidden reply is recognised only by "403" appearing in the exception
                    // message. The request is rebuilt once against m_AlternateDownloadUrl, and
                    // only if that URL is non-empty. bUsingAlternateDownloadUrl then makes the
                    // segment threads use the alternate URL as well. Any other failure is rethrown
                    // to the first catch, which reports it.
                    if (!string.IsNullOrEmpty(ex.Message) && ex.Message.Contains("403"))
                    {
                        if (!string.IsNullOrEmpty(m_AlternateDownloadUrl))
                        {
                            bUsingAlternateDownloadUrl = true;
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
                    else
                    {
                        throw;
                    }
                }

                // HttpWebResponse reports -1 when no Content-Length header is sent. In that case
                // nExistingFileLength is never below it, and the video segment stage is skipped.
                long nVideoFilesize = oVideoResponse.ContentLength;
                nExistingFileLength = Convert.ToInt64(oArguments[2]);

                oVideoResponse.Close();
                oVideoResponse = null;
                oVideoRequest = null;

                // Adaptive formats keep audio at its own URL, so that URL is probed the same way
                // to learn the audio size before space is checked.
                if (m_AdaptiveFmt)
                {
                    WebResponse oAudioProbeResponse = null;
                    HttpWebRequest oAudioProbeRequest = (HttpWebRequest)WebRequest.Create(m_AudioDownloadUrl);
                    if (oCookieContainerClassLevel != null)
                    {
                        oAudioProbeRequest.CookieContainer = oCookieContainerClassLevel;
                    }
                    else
                    {
                        oAudioProbeRequest.CookieContainer = new CookieContainer();
                    }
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

                    // The audio file's current length counts as already downloaded only when
                    // resume is enabled and the file exists. Otherwise the audio is counted from
                    // zero.
                    if (m_Resume && File.Exists(m_AudioFileName))
                    {
                        FileInfo oInfo = new FileInfo(m_AudioFileName);
                        nAudioExistingFileLength = oInfo.Length;
                    }

                    oAudioProbeRequest.Credentials = CredentialCache.DefaultCredentials;
                    if (m_UseSiteLogin)
                    {
                        oAudioProbeRequest.CookieContainer = Program.oYoutube.Cookies;
                    }

                    Program.DoNotUnEscape(oAudioProbeRequest.Address);

                    try
                    {
                        oAudioProbeResponse = oAudioProbeRequest.GetResponse();
                    }
                    catch (Exception ex)
                    {
                        // On a forbidden reply, the audio probe switches to
                        // m_AlternateAudioDownloadUrl. bUsingAlternateAudioDownloadUrl makes the
                        // later audio segments use that URL too. Any other error is rethrown.
                        if (!string.IsNullOrEmpty(ex.Message) && ex.Message.Contains("403"))
                        {
                            bUsingAlternateAudioDownloadUrl = true;

                            oAudioProbeRequest = (HttpWebRequest)WebRequest.Create(m_AlternateAudioDownloadUrl);
                            if (oCookieContainerClassLevel != null)
                            {
                                oAudioProbeRequest.CookieContainer = oCookieContainerClassLevel;
                            }
                            else
                            {
                                oAudioProbeRequest.CookieContainer = new CookieContainer();
                            }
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

                            if (m_Resume && File.Exists(m_AudioFileName))
                            {
                                FileInfo oInfo = new FileInfo(m_AudioFileName);
                                nAudioExistingFileLength = oInfo.Length;
                            }

                            oAudioProbeRequest.Credentials = CredentialCache.DefaultCredentials;
                            if (m_UseSiteLogin)
                            {
                                oAudioProbeRequest.CookieContainer = Program.oYoutube.Cookies;
                            }

                            Program.DoNotUnEscape(oAudioProbeRequest.Address);

                            oAudioProbeResponse = oAudioProbeRequest.GetResponse();
                        }
                        else
                        {
                            throw;
                        }
                    }

                    nAudioFileSize = oAudioProbeResponse.ContentLength;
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

                // m_FileSize is the combined size of video and audio, and it is the value the
                // final completeness check compares m_ReceiveSize against.
                m_FileSize = nVideoFilesize + nAudioFileSize;

                nExistingBytes = nAudioExistingFileLength + nExistingFileLength;
                // Required space is the bytes still missing plus one more full file size. For
                // example, with m_FileSize of 100 MB and 30 MB already present, 70 MB plus 100 MB
                // gives 170 MB. This is checked against free space on the drive of m_Location.
                nRequiredSpace = m_FileSize - nExistingBytes;

                nRequiredSpace = nRequiredSpace + (1 * m_FileSize);

                DriveInfo oDriveInfo = new DriveInfo(Path.GetPathRoot(m_Location));
                long nAvailableFreeSpace = oDriveInfo.AvailableFreeSpace;

                bNotEnoghSpace = false;

                // When space is short, m_RetryCountForError is set to 10, the state becomes an
                // error, and the message shows the requirement in MB or GB. A value of 2560 MB
                // becomes "2.5 GB"; 800 MB stays "800 MB". The worker then returns without calling
                // RetryDownload.
                if (nAvailableFreeSpace < nRequiredSpace)
                {
                    m_RetryCountForError = 10;
                    m_DownloadState = enumDownloadState.ErrorOccured;
                    string sMessage = GetCultureSpecificResourceString("Main_NotEnoughSpace");
                    double nMB = Program.GetMBFromBytes(nRequiredSpace);
                    string sReq = string.Empty;
                    if (nMB > 1024)
                    {
                        nMB = nMB / 1024;
                        nMB = Math.Round(nMB, 2);
                        sReq = Convert.ToString(nMB) + " GB";
                    }
                    else
                    {
                        sReq = Convert.ToString(nMB) + " MB";
                    }
                    Exception oException = new Exception(string.Format(sMessage, sReq));
                    DownloadErrorHandler(this, oException);
                    SaveDetail();
                    CleanUp();
                    return;
                }

                // After the space check passes, the error retry counter is reset and the state
                // moves to Downloading before any segment starts.
                m_RetryCountForError = 0;
                m_DownloadState = enumDownloadState.Downloading;

                if (!bPrevSignatureDecoded)
                {
                    m_DonotDecodeSignature = 2;
                }

                // The Downloading state and the probe results are saved before segment work
                // begins.
                SaveDetail();

                // A first entry that is completed and has no part path is the audio placeholder
                // saved by an earlier run. That means the video was already finished, so the run
                // goes straight to the audio stage.
                if (!bThreadForAudio && lstThreadStateInfo != null && lstThreadStateInfo.Count > 0 && lstThreadStateInfo[0].bCompleted
                    && string.IsNullOrEmpty(lstThreadStateInfo[0].sPartFilePath))
                {
                    bThreadForAudio = true;
                }

                // Video segments are downloaded only while the target file is shorter than the
                // remote size and the audio stage has not been reached. Otherwise the else branch
                // seeds m_ReceiveSize with the existing length.
                if (nExistingFileLength < nVideoFilesize && !bThreadForAudio)
                {
                    bThreadForAudio = false;
                    // The remaining bytes are split evenly and truncated. For example, 1000 bytes
                    // remaining and 3 threads give 333 bytes per chunk.
                    nTotalLength = (long)(((nVideoFilesize - nExistingFileLength) / ((double)nThreadCount)));
                    long nChunkStart = nExistingFileLength;
                    List<Thread> lstThreads = new List<Thread>();
                    string sVideoUrl = (string)oArguments[0];
                    if (bUsingAlternateDownloadUrl)
                    {
                        sVideoUrl = m_AlternateDownloadUrl;
                    }
                    if (lstThreadStateInfo == null)
                    {
                        lstThreadStateInfo = new List<ThreadStateInfo>();

                        // Chunk layout for 1000 bytes, 0 existing and 3 threads. Chunk 0 runs from
                        // 0 to 333. Chunk 1 starts one past that and runs from 334 to 667. The
                        // last chunk always runs to the file size, here 668 to 1000. The
                        // second-to-last chunk is also stretched to the end when what would follow
                        // it is under a tenth of a chunk.
                        for (int i = 0; i < nThreadCount; i++)
                        {
                            long nStartPoint = nChunkStart;
                            if (i != 0)
                            {
                                nStartPoint += 1;
                            }
                            long nChunkSize = nTotalLength;
                            if (i == nThreadCount - 1)
                            {
                                nChunkSize = nVideoFilesize - nStartPoint;
                            }
                            if (i == nThreadCount - 2 && (nVideoFilesize - (nStartPoint + nChunkSize)) < (nTotalLength / 10.0))
                            {
                                nChunkSize = nVideoFilesize - nStartPoint;
                            }
                            long nEndPoint = nStartPoint + nChunkSize;
                            nChunkStart = nEndPoint;

                            // Video part files are named by their index alone ("0", "1", ...)
                            // inside the save folder. Audio parts use an "a" prefix, so the two
                            // sets of names never collide.
                            string sNumberFile = Path.Combine(sSaveFolder, i.ToString());

                            string sAlternateDownloadUrl = string.Empty;
                            if (lstTempdataforThread != null)
                            {
                                string sOrigDownloadUrl = lstTempdataforThread[i].sDownloadUrl;
                                if (bUsingAlternateDownloadUrl)
                                {
                                    sAlternateDownloadUrl = lstTempdataforThread[i].sAlternateDownloadUrl;
                                }
                            }

                            ThreadStateInfo oThreadStateInfo = new ThreadStateInfo();
                            oThreadStateInfo.sDownloadUrl = sVideoUrl;
                            oThreadStateInfo.sPartFilePath = sNumberFile;
                            oThreadStateInfo.nStartpoint = nStartPoint;
                            oThreadStateInfo.nEndpoint = nEndPoint;
                            // A user agent is picked by segment index, so lstUserAgents must have
                            // at least nThreadCount entries.
                            oThreadStateInfo.sUserAgent = lstUserAgents[i];

                            lstThreadStateInfo.Add(oThreadStateInfo);
                        }
                    }
                    else
                    {
                        // On resume, only unfinished entries are refreshed. Each gets the URL
                        // currently in use, a received size taken from its part file length on
                        // disk (0 if the file is gone), and cleared error and exit flags, so its
                        // worker continues from where that part stopped.
                        for (int i = 0; i < lstThreadStateInfo.Count; i++)
                        {
                            if (!lstThreadStateInfo[i].bCompleted)
                            {
                                ThreadStateInfo oThreadStateInfo = lstThreadStateInfo[i];
                                oThreadStateInfo.sDownloadUrl = sVideoUrl;
                                if (File.Exists(oThreadStateInfo.sPartFilePath))
                                {
                                    FileInfo oInfo = new FileInfo(oThreadStateInfo.sPartFilePath);
                                    oThreadStateInfo.nReceivedSize = oInfo.Length;
                                    oInfo = null;
                                }
                                else
                                {
                                    oThreadStateInfo.nReceivedSize = 0;
                                }
                                oThreadStateInfo.bErrorInner = false;
                                oThreadStateInfo.bExit = false;
                                oThreadStateInfo.sUserAgent = lstUserAgents[i];
                            }
                        }
                    }
                    SaveDetail();

                    // In this video stage, every entry gets a background thread, completed ones
                    // included. Background threads do not keep the process alive when it exits.
                    for (int i = 0; i < lstThreadStateInfo.Count; i++)
                    {
                        ThreadStateInfo oThreadStateInfo = lstThreadStateInfo[i];

                        Thread oWorkerThread = new Thread(new ParameterizedThreadStart(DownloadWithThread));
                        oWorkerThread.Name = "th_" + m_TempVideoId + i.ToString();
                        oWorkerThread.IsBackground = true;
                        oWorkerThread.Start(oThreadStateInfo);
                        lstThreads.Add(oWorkerThread);

                    }

                    // The worker blocks here until every segment thread has ended. Only then are
                    // the segment results read.
                    for (int i = 0; i < lstThreads.Count; i++)
                    {
                        if (lstThreads[i].IsAlive)
                        {
                            lstThreads[i].Join();
                        }
                    }

                    // The first entry showing bExit or bErrorInner decides the outcome. Within one
                    // entry, exit is checked before error.
                    for (int i = 0; i < lstThreadStateInfo.Count; i++)
                    {
                        ThreadStateInfo oThreadStateInfo = lstThreadStateInfo[i];
                        if (oThreadStateInfo.bExit)
                        {
                            bExitIssued = true;
                            break;
                        }
                        if (oThreadStateInfo.bErrorInner)
                        {
                            bErrorOccuredInner = true;
                            break;
                        }
                    }

                    // Parts are joined only when no exit, stop or segment error occurred. They are
                    // appended in list order to the target, which is opened in Append mode so
                    // bytes already there stay at the front. With FileShare.None, no other handle
                    // can open the file during the copy.
                    if (!bExitIssued && !m_Stop && !bErrorOccuredInner)
                    {
                        string sFilePath = (string)oArguments[1];
                        oOutputFileStream = new FileStream(sFilePath, FileMode.Append, FileAccess.Write, FileShare.None);
                        for (int i = 0; i < lstThreadStateInfo.Count; i++)
                        {
                            string sNumberFile = lstThreadStateInfo[i].sPartFilePath;

                            FileStream oPartFileStream = new FileStream(sNumberFile, FileMode.Open, FileAccess.Read);
                            BinaryReader oPartReader = new BinaryReader(oPartFileStream);
                            // Each part is copied in 1 MiB reads. BinaryReader.ReadBytes returns
                            // an empty array at end of stream, and that empty array ends the loop.
                            int nBufferSize = 1048576;
                            Byte[] arrChunk = oPartReader.ReadBytes(nBufferSize);
                            try
                            {
                                while (arrChunk.Length != 0)
                                {
                                    oOutputFileStream.Write(arrChunk, 0, arrChunk.Length);
                                    arrChunk = oPartReader.ReadBytes(nBufferSize);
                                }
                            }
                            catch (Exception ex)
                            {
                                string sErrorMessage = ex.Message;
                                if (!string.IsNullOrEmpty(sErrorMessage))
                                {
                                    sErrorMessage = sErrorMessage.ToLower();
                                    // A full disk is recognised by this English message text. Only
                                    // this case deletes the partial target file. Other copy errors
                                    // close the streams, stop the copy and are reported as a
                                    // segment error.
                                    if (sErrorMessage.Contains("there is not enough space on the disk"))
                                    {
                                        if (oPartReader != null)
                                        {
                                            oPartReader.Close();
                                        }
                                        if (oPartFileStream != null)
                                        {
                                            oPartFileStream.Close();
                                            oPartFileStream.Dispose();
                                        }
                                        oPartReader = null;
                                        oPartFileStream = null;
                                        if (oOutputFileStream != null)
                                        {
                                            oOutputFileStream.Close();
                                            oOutputFileStream.Dispose();
                                            oOutputFileStream = null;
                                        }

                                        m_RetryCountForError = 10;
                                        bNotEnoghSpace = true;
                                        bErrorOccuredInner = true;

                                        if (File.Exists(sFilePath))
                                        {
                                            try
                                            {
                                                File.Delete(sFilePath);
                                            }
                                            catch (Exception)
                                            {
                                            }
                                        }

                                        SaveDetail();
                                        break;
                                    }
                                }
                                bErrorOccuredInner = true;
                            }
                            if (oPartReader != null)
                            {
                                oPartReader.Close();
                            }
                            if (oPartFileStream != null)
                            {
                                oPartFileStream.Close();
                                oPartFileStream.Dispose();
                            }
                            oPartReader = null;
                            oPartFileStream = null;
                            // A copy error other than a full disk stops the copy after the part is closed.
                            if (bErrorOccuredInner)
                            {
                                break;
                            }
                        }
                        if (oOutputFileStream != null)
                        {
                            oOutputFileStream.Close();
                            oOutputFileStream.Dispose();
                            oOutputFileStream = null;
                        }
                    }

                    // The received byte count is kept here. If the audio stage starts, this count
                    // becomes the placeholder's nReceivedSize.
                    nExistingFileLength = m_ReceiveSize;
                    // When a segment asked to exit, the worker cleans up and returns without
                    // reporting an error and without calling RetryDownload.
                    if (bExitIssued)
                    {
                        CleanUp();
                        return;
                    }
                }
                else
                {
                    // When the video stage is skipped, the existing video length is taken as
                    // already received.
                    m_ReceiveSize = nExistingFileLength;
                }

                Application.DoEvents();

                // The audio stage runs only for adaptive formats, only while audio is still short,
                // and only when nothing stopped or failed the video stage.
                if (m_AdaptiveFmt && nAudioExistingFileLength < nAudioFileSize && !m_Stop && !bErrorOccuredInner)
                {
                    string sAudioUrl = m_AudioDownloadUrl;
                    // This request only touches the audio URL. Any failure is ignored so that
                    // segmentation still goes ahead with sAudioUrl.
                    try
                    {
                        if (bUsingAlternateAudioDownloadUrl)
                        {
                            sAudioUrl = m_AlternateAudioDownloadUrl;
                        }

                        WebResponse oAudioHResponse;
                        // Unlike the earlier probes, this request does not apply the site-login
                        // cookies.
                        HttpWebRequest oAudioHWebRequest = (HttpWebRequest)WebRequest.Create(sAudioUrl);
                        if (oCookieContainerClassLevel != null)
                        {
                            oAudioHWebRequest.CookieContainer = oCookieContainerClassLevel;
                        }
                        else
                        {
                            oAudioHWebRequest.CookieContainer = new CookieContainer();
                        }
                        oAudioHWebRequest.UserAgent = "Mozilla/5.0";

                        if (m_UseProxy)
                        {
                            WebProxy oProxy = new WebProxy(m_Address, m_Port);
                            oAudioHWebRequest.Proxy = oProxy;
                        }
                        else
                        {
                            oAudioHWebRequest.Proxy = null;
                        }

                        oAudioHWebRequest.Credentials = CredentialCache.DefaultCredentials;

                        Program.DoNotUnEscape(oAudioHWebRequest.Address);

                        oAudioHResponse = oAudioHWebRequest.GetResponse();
                        oAudioHResponse.Close();

                        oAudioHResponse = null;
                        oAudioHWebRequest = null;
                    }
                    catch (Exception)
                    {
                    }

                    List<Thread> lstThreads = new List<Thread>();

                    // Audio ranges are split with the same arithmetic as the video ranges,
                    // starting from the bytes already in the audio file.
                    nTotalLength = (long)(((nAudioFileSize - nAudioExistingFileLength) / ((double)nThreadCount)));
                    long nChunkStart = nAudioExistingFileLength;

                    string sMainFileUrl = sAudioUrl;
                    // When the audio stage is entered for the first time, the video part files are
                    // deleted. The list is then rebuilt: a completed placeholder carrying the
                    // video byte count and no part path comes first, followed by one entry per
                    // audio range. The resume checks earlier in this method recognise that
                    // placeholder.
                    if (!bThreadForAudio)
                    {
                        bThreadForAudio = true;

                        if (lstThreadStateInfo != null)
                        {
                            for (int i = 0; i < lstThreadStateInfo.Count; i++)
                            {
                                string sNumberFileTodelete = lstThreadStateInfo[i].sPartFilePath;
                                if (File.Exists(sNumberFileTodelete))
                                {
                                    try
                                    {
                                        File.Delete(sNumberFileTodelete);
                                    }
                                    catch (Exception)
                                    {
                                    }
                                }
                            }
                        }

                        if (lstThreadStateInfo == null)
                        {
                            lstThreadStateInfo = new List<ThreadStateInfo>();
                        }
                        lstThreadStateInfo.Clear();
                        ThreadStateInfo oThreadStateInfoTemp = new ThreadStateInfo();
                        oThreadStateInfoTemp.nReceivedSize = nExistingFileLength;
                        oThreadStateInfoTemp.bCompleted = true;
                        lstThreadStateInfo.Add(oThreadStateInfoTemp);

                        for (int i = 0; i < nThreadCount; i++)
                        {
                            long nStartPoint = nChunkStart;
                            if (i != 0)
                            {
                                nStartPoint += 1;
                            }
                            long nChunkSize = nTotalLength;
                            if (i == nThreadCount - 1)
                            {
                                nChunkSize = nAudioFileSize - nStartPoint;
                            }
                            if (i == nThreadCount - 2 && (nAudioFileSize - (nStartPoint + nChunkSize)) < (nTotalLength / 10.0))
                            {
                                nChunkSize = nAudioFileSize - nStartPoint;
                            }
                            long nEndPoint = nStartPoint + nChunkSize;
                            nChunkStart = nEndPoint;

                            // Audio parts are named "a0", "a1", and so on, in the same folder as
                            // the video parts.
                            string sNumberFile = Path.Combine(sSaveFolder, "a" + i.ToString());

                            ThreadStateInfo oThreadStateInfo = new ThreadStateInfo();
                            oThreadStateInfo.sDownloadUrl = sMainFileUrl;
                            oThreadStateInfo.sPartFilePath = sNumberFile;
                            oThreadStateInfo.nStartpoint = nStartPoint;
                            oThreadStateInfo.nEndpoint = nEndPoint;
                            oThreadStateInfo.sUserAgent = lstUserAgents[i];

                            lstThreadStateInfo.Add(oThreadStateInfo);
                        }
                    }
                    else
                    {
                        // When resuming the audio stage, unfinished entries are refreshed as in
                        // the video stage. Here, a missing part file leaves nReceivedSize as it
                        // was instead of resetting it to 0.
                        for (int i = 0; i < lstThreadStateInfo.Count; i++)
                        {
                            if (!lstThreadStateInfo[i].bCompleted)
                            {
                                ThreadStateInfo oThreadStateInfo = lstThreadStateInfo[i];
                                oThreadStateInfo.sDownloadUrl = sMainFileUrl;
                                if (File.Exists(oThreadStateInfo.sPartFilePath))
                                {
                                    FileInfo oInfo = new FileInfo(oThreadStateInfo.sPartFilePath);
                                    oThreadStateInfo.nReceivedSize = oInfo.Length;
                                    oInfo = null;
                                }
                                oThreadStateInfo.bErrorInner = false;
                                oThreadStateInfo.bExit = false;
                                oThreadStateInfo.sUserAgent = lstUserAgents[i];
                            }
                        }
                    }
                    SaveDetail();

                    // Only unfinished entries get a thread, so the completed placeholder never
                    // starts a download.
                    for (int i = 0; i < lstThreadStateInfo.Count; i++)
                    {
                        ThreadStateInfo oThreadStateInfo = lstThreadStateInfo[i];
                        if (!oThreadStateInfo.bCompleted)
                        {
                            Thread oWorkerThread = new Thread(new ParameterizedThreadStart(DownloadWithThread));
                            oWorkerThread.Name = "th" + i.ToString();
                            oWorkerThread.IsBackground = true;
                            oWorkerThread.Start(oThreadStateInfo);
                            lstThreads.Add(oWorkerThread);
                        }
                    }

                    for (int i = 0; i < lstThreads.Count; i++)
                    {
                        if (lstThreads[i].IsAlive)
                        {
                            lstThreads[i].Join();
                        }
                    }

                    for (int i = 0; i < lstThreadStateInfo.Count; i++)
                    {
                        ThreadStateInfo oThreadStateInfo = lstThreadStateInfo[i];
                        if (oThreadStateInfo.bExit)
                        {
                            bExitIssued = true;
                            break;
                        }
                        if (oThreadStateInfo.bErrorInner)
                        {
                            bErrorOccuredInner = true;
                            break;
                        }
                    }

                    // Audio parts are appended to m_AudioFileName in list order. The placeholder's
                    // empty part path makes the copy skip it.
                    if (!bExitIssued && !m_Stop && !bErrorOccuredInner)
                    {
                        oOutputFileStream = new FileStream(m_AudioFileName, FileMode.Append, FileAccess.Write, FileShare.None);

                        for (int i = 0; i < lstThreadStateInfo.Count; i++)
                        {
                            ThreadStateInfo oThreadStateInfo = lstThreadStateInfo[i];
                            string sNumberFile = oThreadStateInfo.sPartFilePath;
                            if (!string.IsNullOrEmpty(sNumberFile))
                            {
                                FileStream oPartFileStream = new FileStream(sNumberFile, FileMode.Open, FileAccess.Read);
                                BinaryReader oPartReader = new BinaryReader(oPartFileStream);
                                int nBufferSize = 1048576;
                                Byte[] arrChunk = oPartReader.ReadBytes(nBufferSize);
                                try
                                {
                                    while (arrChunk.Length != 0)
                                    {
                                        oOutputFileStream.Write(arrChunk, 0, arrChunk.Length);
                                        arrChunk = oPartReader.ReadBytes(nBufferSize);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    string sErrorMessage = ex.Message;
                                    if (!string.IsNullOrEmpty(sErrorMessage))
                                    {
                                        sErrorMessage = sErrorMessage.ToLower();
                                        if (sErrorMessage.Contains("there is not enough space on the disk"))
                                        {
                                            if (oPartReader != null)
                                            {
                                                oPartReader.Close();
                                            }
                                            if (oPartFileStream != null)
                                            {
                                                oPartFileStream.Close();
                                                oPartFileStream.Dispose();
                                            }
                                            oPartReader = null;
                                            oPartFileStream = null;
                                            if (oOutputFileStream != null)
                                            {
                                                oOutputFileStream.Close();
                                                oOutputFileStream.Dispose();
                                                oOutputFileStream = null;
                                            }

                                            m_RetryCountForError = 10;
                                            bNotEnoghSpace = true;
                                            bErrorOccuredInner = true;

                                            if (File.Exists(m_AudioFileName))
                                            {
                                                try
                                                {
                                                    File.Delete(m_AudioFileName);
                                                }
                                                catch (Exception)
                                                {
                                                }
                                            }

                                            SaveDetail();
                                            break;
                                        }
                                    }
                                    bErrorOccuredInner = true;
                                }
                                if (oPartReader != null)
                                {
                                    oPartReader.Close();
                                }
                                if (oPartFileStream != null)
                                {
                                    oPartFileStream.Close();
                                    oPartFileStream.Dispose();
                                }
                                oPartReader = null;
                                oPartFileStream = null;
                                // A copy error other than a full disk stops the copy after the part is closed.
                                if (bErrorOccuredInner)
                                {
                                    break;
                                }
                            }
                        }
                        if (oOutputFileStream != null)
                        {
                            oOutputFileStream.Close();
                            oOutputFileStream.Dispose();
                            oOutputFileStream = null;
                        }

                        nAudioExistingFileLength = 0;
                    }
                }
                else
                {
                    // When the audio stage did not run, the audio bytes already on disk are added
                    // to the received count. For a non-adaptive download this adds 0.
                    m_ReceiveSize += nAudioExistingFileLength;
                }
            }
            catch (Exception ex)
            {
                // A message containing "403" sets bPrevForbiddenError. The save folder is deleted
                // only when it holds no files at all, so part files kept from this or earlier runs
                // survive for a resume.
                if (!string.IsNullOrEmpty(ex.Message) && ex.Message.Contains("403"))
                {
                    bPrevForbiddenError = true;
                }

                if (Directory.Exists(sSaveFolder))
                {
                    try
                    {
                        bool bNoFile = false;
                        if (Directory.GetFiles(sSaveFolder, "*.*", SearchOption.AllDirectories).Length != 0)
                        {
                            bNoFile = false;
                        }
                        else
                        {
                            bNoFile = true;
                        }
                        if (bNoFile)
                        {
                            Directory.Delete(sSaveFolder);
                        }
                    }
                    catch (Exception)
                    {
                    }
                }

                oErrorLog.Write("DoWorkYoutubeWithThread", ex.Message);

                string sErrorMessage = ex.Message;
                if (!string.IsNullOrEmpty(sErrorMessage))
                {
                    sErrorMessage = sErrorMessage.ToLower();
                    // A full disk is detected by this English message text. It sets bNotEnoghSpace
                    // and raises m_RetryCountForError to 10, and only in this case is the state
                    // saved from this catch.
                    if (sErrorMessage.Contains("there is not enough space on the disk"))
                    {
                        m_RetryCountForError = 10;
                        bNotEnoghSpace = true;
                    }
                }

                m_DownloadState = enumDownloadState.ErrorOccured;
                DownloadErrorHandler(this, ex);

                bPrevDownloadErrorOccuredLoop = true;
                bErrorOccured = true;
                if (bNotEnoghSpace)
                {
                    SaveDetail();
                }
            }
            finally
            {
                // If an exception interrupted a copy while the output stream was still open, it is
                // closed here so the target file is not left locked.
                if (oOutputFileStream != null)
                {
                    oOutputFileStream.Close();
                    oOutputFileStream.Dispose();
                    oOutputFileStream = null;
                }
            }

            try
            {

                if (bExitIssued)
                {
                    CleanUp();
                    return;
                }
                // After a segment or copy failure, the report is a check-connection message. For a
                // full disk, the required space is worked out again with the same
                // remaining-plus-full-size formula and reported in MB or GB.
                if (bErrorOccuredInner)
                {
                    string sMessage = GetCultureSpecificResourceString("VideoDownload_CheckConnection");
                    if (bNotEnoghSpace)
                    {
                        m_RetryCountForError = 10;
                        nExistingBytes = nAudioExistingFileLength + nExistingFileLength;
                        nRequiredSpace = m_FileSize - nExistingBytes;

                        nRequiredSpace = nRequiredSpace + (1 * m_FileSize);

                        sMessage = GetCultureSpecificResourceString("Main_NotEnoughSpace");
                        double nMB = Program.GetMBFromBytes(nRequiredSpace);
                        string sReq = string.Empty;
                        if (nMB > 1024)
                        {
                            nMB = nMB / 1024;
                            nMB = Math.Round(nMB, 2);
                            sReq = Convert.ToString(nMB) + " GB";
                        }
                        else
                        {
                            sReq = Convert.ToString(nMB) + " MB";
                        }
                        sMessage = string.Format(sMessage, sReq);
                    }
                    Exception oException = new Exception(sMessage);
                    m_DownloadState = enumDownloadState.ErrorOccured;
                    DownloadErrorHandler(this, oException);
                    bPrevDownloadErrorOccuredLoop = true;
                    bErrorOccured = true;
                    if (bNotEnoghSpace)
                    {
                        SaveDetail();
                    }
                }

                // With no error, there are three outcomes. A stop is reported as Paused or
                // Stopped. A received count below m_FileSize is reported as a connection error.
                // Anything else is treated as a complete download and finished.
                if (!bErrorOccured)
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
                        CancelledHandler(this, new EventArgs());

                        SaveDetail();
                        CleanUp();
                    }
                    else if (m_ReceiveSize < m_FileSize)
                    {
                        Exception oException = new Exception(GetCultureSpecificResourceString("VideoDownload_CheckConnection"));
                        m_DownloadState = enumDownloadState.ErrorOccured;
                        bErrorFromDoWork = true;
                        DownloadErrorHandler(this, oException);
                        bPrevDownloadErrorOccuredLoop = true;
                        SaveDetail();
                        if (!bRetryCountLeft)
                        {
                            CleanUp();
                        }
                    }
                    else
                    {
                        // Before merging, the part files are deleted. Free space must then be at
                        // least m_FileSize, because ffmpeg writes a separate output file next to
                        // the video and audio files.
                        if (m_AdaptiveFmt)
                        {
                            //Combine the files
                            long nAvailableFreeSpace = 0;

                            if (lstThreadStateInfo != null)
                            {
                                for (int i = 0; i < lstThreadStateInfo.Count; i++)
                                {
                                    string sNumberFileTodelete = lstThreadStateInfo[i].sPartFilePath;
                                    if (File.Exists(sNumberFileTodelete))
                                    {
                                        try
                                        {
                                            File.Delete(sNumberFileTodelete);
                                        }
                                        catch (Exception)
                                        {
                                        }
                                    }
                                }
                            }

                            DriveInfo oDriveInformation = new DriveInfo(Path.GetPathRoot(m_Location));
                            nAvailableFreeSpace = oDriveInformation.AvailableFreeSpace;

                            bNotEnoghSpace = false;

                            if (nAvailableFreeSpace < m_FileSize)
                            {
                                m_RetryCountForError = 10;
                                m_DownloadState = enumDownloadState.ErrorOccured;
                                string sMessage = GetCultureSpecificResourceString("Main_NotEnoughSpace");
                                double nMB = Program.GetMBFromBytes(m_FileSize);
                                string sReq = string.Empty;
                                if (nMB > 1024)
                                {
                                    nMB = nMB / 1024;
                                    nMB = Math.Round(nMB, 2);
                                    sReq = Convert.ToString(nMB) + " GB";
                                }
                                else
                                {
                                    sReq = Convert.ToString(nMB) + " MB";
                                }
                                Exception oException = new Exception(string.Format(sMessage, sReq));
                                DownloadErrorHandler(this, oException);
                                SaveDetail();
                                CleanUp();
                                return;
                            }

                            string sFileNameToJoin = m_FileName;
                            string sCommand;

                            //we don't want that it should override the previous file
                            sFileNameToJoin = GetUniqueFileName(sFileNameToJoin);

                            // The ffmpeg arguments take the video and audio files as two inputs
                            // and copy both streams into the new file without re-encoding.
                            // "-strict experimental" lets ffmpeg use codecs it marks as
                            // experimental.
                            sCommand = string.Format("-i \"{0}\" -i \"{1}\" -c:v copy -c:a copy -strict experimental \"{2}\"", m_FileName, m_AudioFileName, sFileNameToJoin);
                            // bMergingCompleted is cleared before CombineFile and read after it.
                            // Only a true value is taken as a successful merge.
                            bMergingCompleted = false;

                            CombineFile(sCommand, Program.sFFMPEGPath);
                            Thread.Sleep(100);
                            Application.DoEvents();

                            // On success, the separate video and audio files are deleted, and the
                            // merged file takes the original video name.
                            if (bMergingCompleted)
                            {
                                File.Delete(m_FileName);
                                Application.DoEvents();
                                File.Delete(m_AudioFileName);
                                Application.DoEvents();
                                File.Move(sFileNameToJoin, m_FileName);
                            }
                            else
                            {
                                // If the first merge fails, its output is removed and the merge is
                                // tried again into an .mkv container beside the video, for example
                                // "clip.mp4" giving "clip.mkv". If that merge succeeds, m_FileName
                                // points to the .mkv file. If it fails too, the separate files are
                                // kept.
                                if (File.Exists(sFileNameToJoin))
                                {
                                    File.Delete(sFileNameToJoin);
                                }
                                string sNewFilename = Path.GetFileNameWithoutExtension(m_FileName) + ".mkv";
                                sFileNameToJoin = Path.Combine(Path.GetDirectoryName(m_FileName), sNewFilename);

                                //we don't want that it should override the previous file
                                sFileNameToJoin = GetUniqueFileName(sFileNameToJoin);

                                sCommand = string.Format("-i \"{0}\" -i \"{1}\" -c:v copy -c:a copy -strict experimental \"{2}\"", m_FileName, m_AudioFileName, sFileNameToJoin);
                                bMergingCompleted = false;

                                CombineFile(sCommand, Program.sFFMPEGPath);
                                Thread.Sleep(100);
                                Application.DoEvents();

                                if (bMergingCompleted)
                                {
                                    File.Delete(m_FileName);
                                    Application.DoEvents();
                                    File.Delete(m_AudioFileName);
                                    Application.DoEvents();

                                    m_FileName = sFileNameToJoin;
                                }
                            }
                        }

                        //generate srt subtitle file
                        if (oDictSubtitleWiseUrl != null && oDictSubtitleWiseUrl.Count > 0)
                        {
                            // Subtitle URLs are listed per language key. Each URL that returns
                            // non-empty text is parsed as XML, and an SRT file is built from the
                            // "body" element under a "timedtext" root. Element names are matched
                            // without regard to case.
                            foreach (KeyValuePair<string, string> kvp in oDictSubtitleWiseUrl)
                            {
                                string sLang = kvp.Key;
                                string sDownloadUrl = kvp.Value;
                                if (!string.IsNullOrEmpty(sDownloadUrl))
                                {
                                    string sData = GetStringFromUrl(sDownloadUrl, "Mozilla/5.0");
                                    if (!string.IsNullOrEmpty(sData))
                                    {
                                        XmlDocument oSubtitleXml = new XmlDocument();
                                        // With a null XmlResolver, the parser does not fetch
                                        // external entities or DTDs while loading the subtitle
                                        // text.
                                        oSubtitleXml.XmlResolver = null;
                                        oSubtitleXml.LoadXml(sData);
                                        foreach (XmlNode xmlsubMain in oSubtitleXml.ChildNodes)
                                        {
                                            string sNodeNameLower = xmlsubMain.Name;
                                            if (!string.IsNullOrEmpty(sNodeNameLower))
                                            {
                                                sNodeNameLower = sNodeNameLower.ToLower();
                                            }
                                            if (sNodeNameLower == "timedtext")
                                            {
                                                foreach (XmlNode xmlsubSub in xmlsubMain.ChildNodes)
                                                {
                                                    sNodeNameLower = xmlsubSub.Name;
                                                    if (!string.IsNullOrEmpty(sNodeNameLower))
                                                    {
                                                        sNodeNameLower = sNodeNameLower.ToLower();
                                                    }
                                                    if (sNodeNameLower == "body")
                                                    {
                                                        int nTextCounter = 0;
                                                        string sSrtContent = "";
                                                        long nPendingStart = -1;
                                                        long nPendingDuration = -1;
                                                        string sPendingText = string.Empty;
                                                        // Every child of the body other than "w" is a cue.
                                                        // Its "t" attribute is the start time and its "d"
                                                        // attribute the duration, both read as milliseconds.
                                                        // A value that is not a whole number makes
                                                        // Convert.ToInt64 throw, and the last catch reports
                                                        // that as a download error.
                                                        foreach (XmlNode xmlBody in xmlsubSub.ChildNodes)
                                                        {
                                                            string sLowerNode = xmlBody.Name;
                                                            if (!string.IsNullOrEmpty(sLowerNode))
                                                            {
                                                                sLowerNode = sLowerNode.ToLower();
                                                            }
                                                            if (sLowerNode != "w")
                                                            {
                                                                long nBeforeStart = -1;
                                                                long nBeforeDuration = -1;
                                                                string sBeforeText = string.Empty;
                                                                if (xmlBody.Attributes != null && xmlBody.Attributes.Count > 0)
                                                                {
                                                                    foreach (XmlAttribute xmlAttr in xmlBody.Attributes)
                                                                    {
                                                                        string sAttrName = xmlAttr.Name;
                                                                        if (!string.IsNullOrEmpty(sAttrName))
                                                                        {
                                                                            sAttrName = sAttrName.ToLower();
                                                                            if (sAttrName == "t")
                                                                            {
                                                                                string sWStart = xmlAttr.Value;
                                                                                if (!string.IsNullOrEmpty(sWStart))
                                                                                {
                                                                                    nBeforeStart = Convert.ToInt64(sWStart);
                                                                                }
                                                                            }
                                                                            else if (sAttrName == "d")
                                                                            {
                                                                                string sWDuration = xmlAttr.Value;
                                                                                if (!string.IsNullOrEmpty(sWDuration))
                                                                                {
                                                                                    nBeforeDuration = Convert.ToInt64(sWDuration);
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                                if (xmlBody.ChildNodes != null && xmlBody.ChildNodes.Count > 0)
                                                                {
                                                                    // The cue text is read from InnerText. It is
                                                                    // converted to bytes with Encoding.Default and those
                                                                    // bytes are decoded as UTF-8.
                                                                    sBeforeText = xmlBody.InnerText;
                                                                    byte[] bytes = Encoding.Default.GetBytes(sBeforeText);
                                                                    sBeforeText = Encoding.UTF8.GetString(bytes);
                                                                }

                                                                // A cue with text starts a new subtitle. A cue with
                                                                // no text that has "t" but no "d" acts as an end
                                                                // marker. Any other empty cue is skipped entirely.
                                                                bool bInNewLine = false;
                                                                bool bIsEmpty = false;
                                                                if (!string.IsNullOrEmpty(sBeforeText))
                                                                {
                                                                    bInNewLine = true;
                                                                }
                                                                else
                                                                {
                                                                    if (nBeforeDuration == -1 && nBeforeStart != -1)
                                                                    {
                                                                        bInNewLine = true;
                                                                        bIsEmpty = true;
                                                                    }
                                                                    else
                                                                    {
                                                                        continue;
                                                                    }
                                                                }

                                                                // A held cue is written only when the next cue
                                                                // arrives. If the next cue has text, the held cue
                                                                // ends at the new cue's start. If the next cue is an
                                                                // end marker, the held cue ends at its own start
                                                                // plus duration. For example, "Hi" at t=1000, d=2000
                                                                // followed by a cue at t=2500 gives 00:00:01,000 -->
                                                                // 00:00:02,500.
                                                                if (nPendingStart != -1 && bInNewLine)
                                                                {
                                                                    nTextCounter++;
                                                                    TimeSpan oStartTime = TimeSpan.FromMilliseconds(nPendingStart);
                                                                    TimeSpan oEndTime = oStartTime.Add(TimeSpan.FromMilliseconds(nPendingDuration));
                                                                    if (!string.IsNullOrEmpty(sSrtContent))
                                                                    {
                                                                        sSrtContent += Environment.NewLine;
                                                                    }
                                                                    if (!bIsEmpty)
                                                                    {
                                                                        oEndTime = TimeSpan.FromMilliseconds(nBeforeStart);
                                                                    }
                                                                    sSrtContent += nTextCounter.ToString() + Environment.NewLine;
                                                                    sSrtContent += string.Format("{0:d2}:{1:d2}:{2:d2},{3:d3}", oStartTime.Hours, oStartTime.Minutes, oStartTime.Seconds, oStartTime.Milliseconds) +
                                                                        " --> " + string.Format("{0:d2}:{1:d2}:{2:d2},{3:d3}", oEndTime.Hours, oEndTime.Minutes, oEndTime.Seconds, oEndTime.Milliseconds) + Environment.NewLine;
                                                                    sSrtContent += sPendingText + Environment.NewLine;

                                                                    nPendingStart = nBeforeStart;
                                                                    nPendingDuration = nBeforeDuration;
                                                                    sPendingText = sBeforeText;
                                                                }

                                                                // The first cue with text, or the first after an end
                                                                // marker, becomes the held cue instead of being
                                                                // written immediately.
                                                                if (nPendingStart == -1 && !string.IsNullOrEmpty(sBeforeText))
                                                                {
                                                                    nPendingStart = nBeforeStart;
                                                                    nPendingDuration = nBeforeDuration;
                                                                    sPendingText = sBeforeText;
                                                                }

                                                                // An end marker clears the held cue, so the next
                                                                // text cue starts fresh and nothing runs across the
                                                                // gap.
                                                                if (bIsEmpty)
                                                                {
                                                                    nPendingStart = -1;
                                                                    nPendingDuration = -1;
                                                                    sPendingText = string.Empty;
                                                                }
                                                            }
                                                        }
                                                        // The last held cue is written after the loop with
                                                        // start plus duration as its end. Continuing the
                                                        // example, "Yo" at t=2500, d=1000 becomes cue 2
                                                        // ending at 00:00:03,500.
                                                        if (!string.IsNullOrEmpty(sPendingText))
                                                        {
                                                            nTextCounter++;
                                                            TimeSpan oStartTime = TimeSpan.FromMilliseconds(nPendingStart);
                                                            TimeSpan oEndTime = oStartTime.Add(TimeSpan.FromMilliseconds(nPendingDuration));
                                                            if (!string.IsNullOrEmpty(sSrtContent))
                                                            {
                                                                sSrtContent += Environment.NewLine;
                                                            }
                                                            sSrtContent += nTextCounter.ToString() + Environment.NewLine;
                                                            sSrtContent += string.Format("{0:d2}:{1:d2}:{2:d2},{3:d3}", oStartTime.Hours, oStartTime.Minutes, oStartTime.Seconds, oStartTime.Milliseconds) +
                                                                " --> " + string.Format("{0:d2}:{1:d2}:{2:d2},{3:d3}", oEndTime.Hours, oEndTime.Minutes, oEndTime.Seconds, oEndTime.Milliseconds) + Environment.NewLine;
                                                            sSrtContent += sPendingText + Environment.NewLine;
                                                        }
                                                        if (!string.IsNullOrEmpty(sSrtContent))
                                                        {
                                                            // The subtitle file sits next to the video, named
                                                            // with the video's base name and the language key.
                                                            // For example, "clip.mkv" and "en" give
                                                            // "clip.en.srt". An existing file of that name is
                                                            // overwritten.
                                                            File.WriteAllText(Path.Combine(Path.GetDirectoryName(m_FileName), Path.GetFileNameWithoutExtension(m_FileName)) + "." + sLang + ".srt", sSrtContent);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // The temporary folder and anything left in it are removed recursively.
                        // Failures are ignored, since the download itself is already complete.
                        if (Directory.Exists(sSaveFolder))
                        {
                            try
                            {
                                Directory.Delete(sSaveFolder, true);
                            }
                            catch (Exception)
                            {
                            }
                        }
                        // The Completed state is set before CompleteHandler runs. The state is
                        // then saved and CleanUp releases the download.
                        m_DownloadState = enumDownloadState.Completed;
                        CompleteHandler(this, new EventArgs());
                        SaveDetail();
                        CleanUp();
                    }
                }
                else
                {
                    // On the error path, the state is saved. CleanUp runs only when the retry
                    // count has passed its maximum, or the format is not supported, and
                    // bRetryCountLeft is false.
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
                // This catch covers failures in the outcome stage, such as merging, file moves or
                // subtitle parsing. They are reported the same way as download errors, including
                // the "403" check.
                if (!string.IsNullOrEmpty(ex.Message) && ex.Message.Contains("403"))
                {
                    bPrevForbiddenError = true;
                }

                oErrorLog.Write("DoWorkYoutubeWithThread", ex.Message);
                m_DownloadState = enumDownloadState.ErrorOccured;
                bErrorFromDoWork = true;
                DownloadErrorHandler(this, ex);
                bPrevDownloadErrorOccuredLoop = true;
                bErrorOccured = true;
                if (!bRetryCountLeft)
                {
                    CleanUp();
                }
            }

            // Every path that did not return early reaches this call, passing whether an error was
            // reported during this run.
            RetryDownload(bPrevDownloadErrorOccuredLoop);
        }
    }
}
