/*
 * Fetches, scans and merges media for a VideoDownloader. Each worker thread runs
 * DownloadWithThread over its own byte range. It fetches randomly sized chunks through
 * DownloadFileWithRangeAndThread and appends them to a part file. All threads write the shared
 * m_ReceiveSize and m_Progress and watch m_Cancel, m_Pause and m_Stop. StartDownloadUnknown either
 * hands a page to VideoDownloadHelper or scrapes it for file and YouTube links, and
 * StartDownloadTheVideo walks a site's version pages. Both fill a table, pick one row, name the
 * file and call Start. CombineFile runs FFmpeg and records its exit through oProcess_Exited.
 */
namespace YouTubeDownloader
{
    using Microsoft.Win32;
    using System;
    using System.Data;
    using System.Diagnostics;
    using System.Globalization;
    using System.IO;
    using System.Management;
    using System.Net;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Security.Cryptography;
    using System.Security.Cryptography.X509Certificates;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Threading;
    using System.Web;
    using System.Windows.Forms;


    public partial class VideoDownloader
    {
        /// <summary>
        /// Worker body for one range of the file, given a ThreadStateInfo holding the URL, part
        /// file path, start and end offsets, bytes already received and user agent. It fetches the
        /// range chunk by chunk and resumes after nReceivedSize bytes when the part file already
        /// has data. It stops on cancel, pause, error or when CheckNotAvailable reports true.
        /// Errors inside are only logged, so callers learn the outcome from bExit, bErrorInner and
        /// the nReceivedSize left on the state info.
        /// </summary>
        private void DownloadWithThread(object objArguments)
        {
            try
            {
                // Sets this worker's UI culture to the program language, so culture-specific
                // resource strings read on this thread match the rest of the program.
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(Program.sLanguageCode);
                ThreadStateInfo oThreadStateInfo = (ThreadStateInfo)objArguments;
                // These stay null here: they are passed by value, so
                // DownloadFileWithRangeAndThread creates its own request, response and stream on
                // each call without changing these variables.
                HttpWebRequest oRequest = null;
                WebResponse oResponse = null;
                Stream responseStream = null;
                Stream localFileStream = null;
                string sDownloadUrl = oThreadStateInfo.sDownloadUrl;
                string sPartFilePath = oThreadStateInfo.sPartFilePath;
                long nEndpoint = oThreadStateInfo.nEndpoint;
                long nRangeEnd = 0L;
                long nRangeStart = oThreadStateInfo.nStartpoint;
                long nStartpoint = oThreadStateInfo.nStartpoint;
                long nReceivedSize = oThreadStateInfo.nReceivedSize;
                bool bError = false;
                bool bExit = false;
                Random oRandom = new Random(DateTime.Now.Millisecond);
                // Random.Next(1, 409600) returns 1 to 409599, so each chunk asks for a span of
                // 10,076,161 to 10,485,759 bytes past its start.
                long nChunkSize = 10076160 + oRandom.Next(1, 409600);
                nRangeEnd = nRangeStart + nChunkSize;
                // Resume: with 3,000,000 bytes already in the part file and a range start of
                // 20,000,000, the first request starts at 23,000,000.
                if (nReceivedSize > 0L)
                {
                    nRangeStart = nStartpoint + Convert.ToInt64(oThreadStateInfo.nReceivedSize);
                    nRangeEnd = nRangeStart + nChunkSize;
                }
                // The end is clamped only while the start is still before nEndpoint; a start at or
                // past it leaves nRangeEnd above nEndpoint, so the loop below does not run.
                if (nRangeStart < nEndpoint && nRangeEnd > nEndpoint)
                {
                    nRangeEnd = nEndpoint;
                }
                // Append mode puts new bytes after what an earlier run wrote, which is what lines
                // the file's content up with the resume offset above; FileShare.None declines
                // other openers while this worker writes.
                localFileStream = new FileStream(sPartFilePath, FileMode.Append, FileAccess.Write, FileShare.None);
                // Integer percent over the whole file from every thread's bytes: 30,000,000 of
                // 120,000,000 gives 25. A zero m_FileSize throws here and the catch only logs it,
                // so the worker fetches nothing.
                this.m_Progress = Convert.ToInt32(this.m_ReceiveSize * 100L / this.m_FileSize);
                this.ProgressChangedHandler(this, new ProgressChangedEventArgs(this.m_Progress, this.m_FileSize, this.m_ReceiveSize));
                Application.DoEvents();
                this.SaveDetail();
                // Each pass fetches the inclusive range nRangeStart to nRangeEnd. The next start
                // comes from the part file's length, not the planned end, so a short or broken
                // response is picked up where it stopped. The loop ends once the start reaches
                // nEndpoint, since the end is then no longer clamped.
                while (nRangeEnd <= nEndpoint)
                {
                    this.DownloadFileWithRangeAndThread(sDownloadUrl, oRequest, nReceivedSize, nEndpoint, nRangeStart, nRangeEnd, oResponse, responseStream, localFileStream, 0L, ref bError, ref oThreadStateInfo);
                    // Cancel and pause both end in m_Stop, a flag every worker reads, so one
                    // request stops all threads after their current read.
                    if (this.m_Cancel | this.m_Pause)
                        this.m_Stop = true;
                    if (this.m_Stop || bError)
                        break;
                    // Example: start 0, a request for bytes 0 to 10,100,000 returns 10,100,001
                    // bytes, so the next request starts at 10,100,001 with a fresh random length.
                    nRangeStart = nStartpoint + localFileStream.Length;
                    nChunkSize = 10076160 + oRandom.Next(1, 409600);
                    nRangeEnd = nRangeStart + nChunkSize;
                    if (nRangeStart < nEndpoint && nRangeEnd > nEndpoint)
                        nRangeEnd = nEndpoint;
                    // CheckNotAvailable is tested between chunks as well as during reads; a true
                    // result marks the state info with bExit rather than bErrorInner.
                    if (this.CheckNotAvailable())
                    {
                        bExit = true;
                        break;
                    }
                }
                // The shared total is recomputed as the sum of every thread's nReceivedSize
                // instead of being added to, so it follows the part files rather than a running
                // count.
                this.m_ReceiveSize = 0L;
                for (int index = 0; index < this.lstThreadStateInfo.Count; ++index)
                    this.m_ReceiveSize = this.m_ReceiveSize + this.lstThreadStateInfo[index].nReceivedSize;
                // The flags are written only when true, leaving whatever value the state info
                // already had otherwise.
                if (bExit)
                    oThreadStateInfo.bExit = bExit;
                if (bError)
                    oThreadStateInfo.bErrorInner = bError;
                if (localFileStream != null)
                {
                    localFileStream.Close();
                    localFileStream.Dispose();
                    localFileStream = null;
                }
            }
            catch (Exception ex)
            {
                // A failure outside the per-chunk call, such as opening the part file or a zero
                // file size, is logged and leaves bExit and bErrorInner untouched.
                this.oErrorLog.Write("DownloadWithThread", ex.Message);
            }
        }

        /// <summary>
        /// Fetches one inclusive byte range and appends it to localStream, updating this thread's
        /// nReceivedSize and the shared progress after every read. nFileDownloaded and fileSize
        /// only decide whether a Range header is sent; nTotalFileDownloaded is added to the part
        /// file's length to give nReceivedSize. Failures set bError instead of throwing, and a full
        /// disk also sets bNotEnoghSpace.
        /// </summary>
        private void DownloadFileWithRangeAndThread(string sTempUrl, HttpWebRequest req, long nFileDownloaded, long fileSize, long nStartPoint, long nEndPoint, WebResponse res, Stream resStream, Stream localStream, long nTotalFileDownloaded, ref bool bError, ref ThreadStateInfo oThreadStateInfo)
        {
            try
            {
                req = (HttpWebRequest)WebRequest.Create(sTempUrl);
                // Each chunk starts with an empty cookie container, replaced below by the site
                // login's cookies when m_UseSiteLogin is set.
                req.CookieContainer = new CookieContainer();
                req.UserAgent = oThreadStateInfo.sUserAgent;

                // With the proxy off, Proxy is set to null so the request goes direct instead of
                // through the system default proxy.
                if (this.m_UseProxy)
                {
                    WebProxy oProxy = new WebProxy(this.m_Address, this.m_Port);
                    req.Proxy = oProxy;
                }
                else
                    req.Proxy = null;
                // With nFileDownloaded at or beyond fileSize no Range header is sent, and the
                // server answers with the whole resource.
                if (nFileDownloaded < fileSize)
                {
                    // HttpWebRequest treats Range as a restricted header and Headers.Add refuses
                    // it, so the non-public AddWithoutValidate is invoked through reflection to
                    // set the exact 64-bit byte range.
                    MethodInfo oAddWithoutValidate = typeof(WebHeaderCollection).GetMethod("AddWithoutValidate", BindingFlags.Instance | BindingFlags.NonPublic);
                    string sHeaderName = "Range";
                    // HTTP ranges include both ends: bytes=0-99 asks for 100 bytes.
                    string sRangeValue = string.Format("bytes={0}-{1}", nStartPoint, nEndPoint);
                    object[] arrMethodArgs = new object[2] { sHeaderName, sRangeValue };
                    oAddWithoutValidate.Invoke((object)req.Headers, arrMethodArgs);
                }
                req.Credentials = CredentialCache.DefaultCredentials;
                // These are the cookies a YouTube sign-in left on Program.oYoutube, so the chunk
                // is fetched within that session.
                if (this.m_UseSiteLogin)
                {
                    req.CookieContainer = Program.oYoutube.Cookies;
                }
                Program.DoNotUnEscape(req.Address);
                res = req.GetResponse();
                resStream = res.GetResponseStream();
                int nBytesRead = 0;
                // With 16 KB reads and a 50,000,000 byte file, each full read moves overall
                // progress by about 0.033 percent, so a report goes out about every fourth read.
                byte[] arrBuffer = new byte[16384];
                // The last reported value starts at zero on every call, so the first read of each
                // chunk reports as soon as overall progress is above 0.1 percent.
                double dLastProgress = 0.0;
                // Read returns 0 at the end of the response body, which ends the chunk normally.
                while ((nBytesRead = resStream.Read(arrBuffer, 0, arrBuffer.Length)) > 0)
                {
                    localStream.Write(arrBuffer, 0, nBytesRead);
                    // localStream was opened for append, so its Length is the whole part file, not
                    // just this chunk; nReceivedSize therefore holds the thread's total without
                    // summing reads.
                    oThreadStateInfo.nReceivedSize = nTotalFileDownloaded + localStream.Length;
                    this.m_ReceiveSize = 0L;
                    for (int index = 0; index < this.lstThreadStateInfo.Count; ++index)
                        this.m_ReceiveSize = this.m_ReceiveSize + this.lstThreadStateInfo[index].nReceivedSize;
                    // The double decides whether to report, and the integer from long division is
                    // what gets reported: 7,999,999 of 100,000,000 is 7.999999 but is reported as
                    // 7.
                    double dProgress = (double)this.m_ReceiveSize * 100.0 / (double)this.m_FileSize;
                    int nProgress = Convert.ToInt32(this.m_ReceiveSize * 100L / this.m_FileSize);
                    if (dProgress - dLastProgress > 0.1)
                    {
                        dLastProgress = dProgress;
                        this.m_Progress = nProgress;
                        // While m_AdaptiveFmt is set the reported value is held at 99 during the
                        // transfer.
                        if (this.m_AdaptiveFmt && this.m_Progress > 99)
                            this.m_Progress = 99;
                        this.ProgressChangedHandler(this, new ProgressChangedEventArgs(this.m_Progress, this.m_FileSize, this.m_ReceiveSize));
                        // Leaves the read loop without setting bError, so the caller's own
                        // CheckNotAvailable test then sets bExit.
                        if (this.CheckNotAvailable())
                            break;
                    }
                    if (this.m_Cancel | this.m_Pause)
                        this.m_Stop = true;
                    if (this.m_Stop)
                        break;
                }
                return;
            }
            catch (Exception ex)
            {
                this.oErrorLog.Write("DownloadFileWithRangeAndThread", ex.Message);
                // The disk-full case is recognised only by this text appearing in the lowercased
                // exception message.
                string sErrorMessage = ex.Message;
                if (!string.IsNullOrEmpty(sErrorMessage))
                {
                    sErrorMessage = sErrorMessage.ToLower();
                    if (sErrorMessage.Contains("there is not enough space on the disk"))
                        this.bNotEnoghSpace = true;
                }
                // bError makes DownloadWithThread leave its chunk loop and record bErrorInner;
                // bytes already appended stay in the part file.
                bError = true;
                return;
            }
            finally
            {
                // The response and its stream are closed here, then the local references are
                // cleared.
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
                    req = null;
            }
        }

        /// <summary>
        /// Runs FFmpeg at sFFMPEGPath with the given argument string and blocks until it exits; the
        /// outcome is recorded by oProcess_Exited rather than returned. If the process cannot
        /// start, the error is only logged and neither bMergingCompleted nor m_DownloadState is
        /// changed here.
        /// </summary>
        private void CombineFile(string sParams, string sFFMPEGPath)
        {
            try
            {
                Application.DoEvents();
                ProcessStartInfo psiFFMPEG = new ProcessStartInfo(sFFMPEGPath);
                psiFFMPEG.Arguments = sParams;
                psiFFMPEG.CreateNoWindow = true;
                psiFFMPEG.ErrorDialog = false;
                psiFFMPEG.UseShellExecute = false;
                // EnableRaisingEvents must be true for Exited to be raised at all.
                Process oProcess = new Process() { StartInfo = psiFFMPEG, EnableRaisingEvents = true };
                oProcess.Exited += new EventHandler(oProcess_Exited);
                oProcess.Start();
                oProcess.WaitForExit();
                Application.DoEvents();
            }
            catch (Exception ex)
            {
                this.oErrorLog.Write("CombineFile", ex.Message);
            }
        }

        /// <summary>
        /// Exit code 0 marks the merge done; any other code puts the download in ErrorOccured.
        /// </summary>
        private void oProcess_Exited(object sender, EventArgs e)
        {
            try
            {
                if (((Process)sender).ExitCode == 0)
                    this.bMergingCompleted = true;
                else
                    this.m_DownloadState = VideoDownloader.enumDownloadState.ErrorOccured;
            }
            catch (Exception ex)
            {
                this.oErrorLog.Write("oProcess_Exited", ex.Message);
            }
        }

        /// <summary>
        /// Handles a page with no dedicated handler. Unless m_tryUnknown is set, the page goes
        /// straight to VideoDownloadHelper, whose events report the rest. With it set, a YouTube
        /// page is an error at once. Any other page is fetched and searched for media file links
        /// and embedded YouTube players, and the first row found is downloaded, through
        /// StartDownloadYoutube for a YouTube link or Start for a file.
        /// </summary>
        private void StartDownloadUnknown()
        {
            if (!this.ShouldContinue())
                return;
            if (this.CheckNotAvailable())
                return;
            if (!this.m_tryUnknown)
            {
                // Marks the download as run by the helper; DownloadVideo returns at once and may
                // already have raised eError through ProgressChanged if the process failed to
                // start.
                this.m_HelperDownloading = true;
                string sLocation = this.m_Location;
                // The helper accepts a trailing backslash and turns backslashes into the platform
                // separator before combining, so C:\Videos and C:\Videos\ lead to the same folder.
                if (!sLocation.EndsWith("\\"))
                    sLocation = sLocation + "\\";
                this.oVideoDownloadHelper.DownloadLocation = sLocation;
                this.oVideoDownloadHelper.VideoWebsite = this.VideoWebsite;
                this.oVideoDownloadHelper.DownloadVideo(this.m_Videourl, Program.sHelperPath);
            }
            else
            {
                // With m_tryUnknown set, a YouTube page is not scraped: it fails with the stored
                // oErrorObj when there is one, otherwise the localized unknown-error text, and
                // progress goes back to 0.
                if (this.m_VideoWebsite == VideoDownloader.enumWebsite.Youtube)
                {
                    this.m_DownloadState = VideoDownloader.enumDownloadState.ErrorOccured;
                    Exception oError = null;
                    if (this.oErrorObj != null)
                        oError = this.oErrorObj;
                    else
                        oError = new Exception(this.GetCultureSpecificResourceString("Main_UnKnownError"));
                    this.m_Progress = 0;
                    this.DownloadErrorHandler(this, oError);
                    this.SaveDetail();
                    return;
                }
                string sTitle = string.Empty;
                string sFileName = string.Empty;
                // Clone copies oTable's columns but no rows, so links found here are kept apart
                // from oTable.
                DataTable dataTableClone = this.oTable.Clone();
                try
                {
                    CookieContainer oCookieContainer = null;
                    oCookieContainer = new CookieContainer();
                    this.oCookieContainerClassLevel = oCookieContainer;
                    string sPageContent = GetStringFromUrl(this.m_Videourl, "Mozilla/5.0 (Windows NT 6.1; rv:58.0) Gecko/20100101 Firefox/58.0");
                    // In direct mode the fetched text is read as a media type split on '/':
                    // audio/mpeg gives mp3, video/webm gives webm, and anything else, including an
                    // empty result, keeps mp4.
                    if (this.bDirectDownload)
                    {
                        string sFormat = "mp4";
                        if (!string.IsNullOrEmpty(sPageContent))
                        {
                            string[] contentTypeParts = sPageContent.Split(new string[1] { "/" }, StringSplitOptions.None);
                            if (contentTypeParts.Length != 0 && contentTypeParts[0].Contains("audio"))
                                sFormat = "mp3";
                            else if (contentTypeParts.Length == 2)
                                sFormat = contentTypeParts[1];
                        }
                        AddToDownloadTable(dataTableClone, this.m_Videourl, sFormat, "large");
                        sTitle = this.m_Videourl;
                        if (!string.IsNullOrEmpty(sTitle))
                        {
                            sFileName = HttpUtility.HtmlDecode(sTitle);
                            this.m_VideoTitle = sTitle = sFileName;
                            string invalidChars = new string(Path.GetInvalidFileNameChars());
                            sFileName = Regex.Replace(sFileName, "[" + Regex.Escape(invalidChars) + "]", "");
                        }
                    }
                    else if (!string.IsNullOrEmpty(sPageContent))
                    {
                        string sPattern = null;
                        MatchCollection oMatchCollection = null;
                        // The pattern runs only on pages whose text has one of the seven
                        // extensions in lower case.
                        if (sPageContent.Contains(".mp4") || sPageContent.Contains(".avi") || (sPageContent.Contains(".flv") || sPageContent.Contains(".webm")) || (sPageContent.Contains(".wmv") || sPageContent.Contains(".mp3") || sPageContent.Contains(".3gp")))
                        {
                            // Each match is a run of non-space text holding an extension, up to
                            // the next whitespace; group 2 is that run, for example
                            // href="/media/clip.mp4"> from an anchor tag.
                            sPattern = "([\\s]{0,})(\\S*?(\\.mp4|\\.avi|\\.flv|\\.webm|\\.wmv|\\.mp3|\\.3gp).*?\\s)";
                            oMatchCollection = Regex.Matches(sPageContent, sPattern, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Singleline);
                            for (int i = 0; i < oMatchCollection.Count; ++i)
                            {
                                Match match = oMatchCollection[i];
                                if (match != null && !string.IsNullOrEmpty(match.Value) && match.Groups.Count > 1)
                                {
                                    // Both double- and single-quoted pieces of the run are tried,
                                    // since a link may be quoted either way.
                                    string sPath = match.Groups[2].Value;
                                    sPattern = "\"(.*?)\"";
                                    this.GetUrlFromMatchedCollection(sPath, sPattern, dataTableClone);
                                    sPattern = "'(.*?)'";
                                    this.GetUrlFromMatchedCollection(sPath, sPattern, dataTableClone);
                                }
                            }
                        }
                        // YouTube links are taken in double quotes, single quotes, or unquoted up
                        // to a space; only one of the three groups is filled per match, and the
                        // lookups below try them in that order.
                        sPattern = "\"([\\S]+youtube\\.com.*?)\"|'([\\S]+youtube\\.com.*?)'|([\\S]+youtube\\.com.*?)[ ]";
                        oMatchCollection = Regex.Matches(sPageContent, sPattern, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Singleline);
                        foreach (Match oLinkMatch in oMatchCollection)
                        {
                            if (oLinkMatch != null && !string.IsNullOrEmpty(oLinkMatch.Value) && oLinkMatch.Groups.Count > 1)
                            {
                                string sLink = oLinkMatch.Groups[1].Value;
                                if (string.IsNullOrEmpty(sLink) && oLinkMatch.Groups.Count > 2)
                                {
                                    sLink = oLinkMatch.Groups[2].Value;
                                    if (oLinkMatch.Groups.Count > 3 && string.IsNullOrEmpty(sLink))
                                        sLink = oLinkMatch.Groups[3].Value;
                                }
                                if (!string.IsNullOrEmpty(sLink))
                                {
                                    // The ID is the text after embed/ or v/ up to a question mark
                                    // or the end: .../embed/abc123?rel=0 gives abc123, which
                                    // becomes a watch URL with format youtube.
                                    string pattern1 = "(embed/|v/)(.*?)(\\?|$)";
                                    string sVideoId = string.Empty;
                                    Match match = Regex.Match(sLink, pattern1, RegexOptions.IgnoreCase);
                                    if (match != null && !string.IsNullOrEmpty(match.Value) && match.Groups.Count > 2)
                                    {
                                        sVideoId = match.Groups[2].Value;
                                        // Removing every character of the class must leave
                                        // nothing, so IDs holding other characters are skipped.
                                        if (string.IsNullOrEmpty(Regex.Replace(sVideoId, "[a-zA-z0-9_-]", "")))
                                        {
                                            string sYoutubeUrl = "https://www.youtube.com/watch?v=" + sVideoId;
                                            AddToDownloadTable(dataTableClone, sYoutubeUrl, "youtube", "large");
                                        }
                                    }
                                }
                            }
                        }
                        // A title is looked for only when something was found; five patterns are
                        // tried in order: meta name title, meta property title, the title tag,
                        // then both og:title forms.
                        if (dataTableClone.Rows.Count > 0)
                        {
                            string pattern = "<meta name=\"title\" content=\"(.*?)\"[ ]{0,}>";
                            Match titleMatch = Regex.Match(sPageContent, pattern, RegexOptions.IgnoreCase);
                            if (titleMatch == null || string.IsNullOrEmpty(titleMatch.Value))
                                titleMatch = Regex.Match(sPageContent, "<meta property=\"title\" content=\"(.*?)\"[ ]{0,}>", RegexOptions.IgnoreCase);
                            if (titleMatch == null || string.IsNullOrEmpty(titleMatch.Value))
                                titleMatch = Regex.Match(sPageContent, "<title>(.*?)</title>", RegexOptions.IgnoreCase);
                            if (titleMatch == null || string.IsNullOrEmpty(titleMatch.Value))
                                titleMatch = Regex.Match(sPageContent, "<meta name=\"og:title\" content=\"(.*?)\"[ ]{0,}>", RegexOptions.IgnoreCase);
                            if (titleMatch == null || string.IsNullOrEmpty(titleMatch.Value))
                                titleMatch = Regex.Match(sPageContent, "<meta property=\"og:title\" content=\"(.*?)\"[ ]{0,}>", RegexOptions.IgnoreCase);
                            if (titleMatch != null && !string.IsNullOrEmpty(titleMatch.Value) && titleMatch.Groups.Count > 1)
                            {
                                sTitle = titleMatch.Groups[1].Value;
                                // The title's bytes in the system default encoding are read again
                                // as UTF-8, then DecodedUrl and HTML decoding run, '|' is removed
                                // and the ends trimmed: "Cats &amp; Dogs | Clips" ends as "Cats &
                                // Dogs  Clips".
                                byte[] bytes = Encoding.Default.GetBytes(sTitle);
                                sTitle = Encoding.UTF8.GetString(bytes);
                                sTitle = this.DecodedUrl(sTitle);
                                sTitle = HttpUtility.HtmlDecode(sTitle);
                                sTitle = sTitle.Replace("|", string.Empty);
                                sTitle = sTitle.Trim();
                            }
                            // A page with links but no usable title is named after its URL.
                            if (string.IsNullOrEmpty(sTitle))
                                sTitle = this.m_Videourl;
                            if (!string.IsNullOrEmpty(sTitle))
                            {
                                sFileName = HttpUtility.HtmlDecode(sTitle);
                                this.m_VideoTitle = sTitle = sFileName;
                                string invalidChars = new string(Path.GetInvalidFileNameChars());
                                sFileName = Regex.Replace(sFileName, "[" + Regex.Escape(invalidChars) + "]", "");
                            }
                        }
                    }
                    if (dataTableClone.Rows.Count > 0)
                    {
                        string sDownloadLink = string.Empty;
                        string sFormat = string.Empty;
                        string sListTitle = sFileName;
                        // Only the first row is started; its columns are read as link, format and
                        // quality, the order AddToDownloadTable is given them.
                        sDownloadLink = Convert.ToString(dataTableClone.Rows[0].ItemArray[0]);
                        sFormat = "." + Convert.ToString(dataTableClone.Rows[0].ItemArray[1]);
                        // A row from the YouTube scan is handed to StartDownloadYoutube with the
                        // watch URL instead of being fetched here.
                        if (sFormat == ".youtube")
                        {
                            this.StartDownloadYoutube(sDownloadLink);
                        }
                        else
                        {
                            this.m_QualityWithoutSpace = Convert.ToString(dataTableClone.Rows[0].ItemArray[2]);
                            // Example: title Clip, quality large and format .mp4 give
                            // Clip_large.mp4 inside m_Location, before GetUniqueFileName is
                            // applied.
                            sFileName = Path.Combine(this.m_Location, sFileName + "_" + this.m_QualityWithoutSpace + sFormat);
                            sFileName = this.GetUniqueFileName(sFileName);
                            this.m_DownloadUrl = sDownloadLink;
                            // On resume with a stored m_DownloadFileName that name is reused;
                            // otherwise both names take the new path.
                            if (!string.IsNullOrEmpty(this.m_DownloadFileName) & this.m_Resume)
                                this.m_FileName = this.m_DownloadFileName;
                            else
                                this.m_FileName = this.m_DownloadFileName = sFileName;
                            this.m_VideoTitle = sTitle;
                            // The state is saved as Downloading, and DownloadStartedHandler gets
                            // the title and image path before Start begins the transfer.
                            this.m_DownloadState = VideoDownloader.enumDownloadState.Downloading;
                            this.SaveDetail();
                            this.DownloadStartedHandler(this, sTitle, this.m_ImagePath);
                            this.Start();
                        }
                        // Other rows are offered through CheckForMoreFiles only when it has a
                        // subscriber, more than one row was found and this is not a resume;
                        // sListTitle is the cleaned file name, not the display title.
                        if (this.CheckForMoreFiles != null && dataTableClone.Rows.Count > 1 && !this.m_Resume)
                            this.CheckForMoreFilesHandler(this, dataTableClone, sListTitle);
                    }
                    else
                    {
                        // Nothing found: the stored oErrorObj is reported if set, otherwise the
                        // localized not-supported text, and the error state is saved.
                        this.m_DownloadState = VideoDownloader.enumDownloadState.ErrorOccured;
                        Exception oError = null;
                        if (this.oErrorObj != null)
                            oError = this.oErrorObj;
                        else
                            oError = new Exception(this.GetCultureSpecificResourceString("VideoDownload_NotSupported"));
                        this.DownloadErrorHandler(this, oError);
                        this.SaveDetail();
                    }
                }
                catch (Exception ex)
                {
                    this.oErrorLog.Write("StartDownloadUnknown", ex.Message);
                    this.m_DownloadState = VideoDownloader.enumDownloadState.ErrorOccured;
                    this.DownloadErrorHandler(this, ex);
                    this.SaveDetail();
                }
            }
        }

        /// <summary>
        /// Checks each quoted piece of sPath for a media link and adds new ones to oTable. A piece
        /// must hold an extension; it is made absolute against m_Videourl, unescaped, and must then
        /// have an extension followed by a quote, slash, question mark or the end. Duplicate URLs
        /// are skipped, and the format is the first extension found, without its dot. An exception,
        /// such as a page URL Uri cannot parse, is logged and ends the remaining pieces.
        /// </summary>
        private void GetUrlFromMatchedCollection(string sPath, string sPattern, DataTable oTable)
        {
            try
            {
                foreach (Match match in Regex.Matches(sPath, sPattern, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Singleline))
                {
                    if (match != null && !string.IsNullOrEmpty(match.Value) && match.Groups.Count > 1)
                    {
                        sPattern = "((\\.mp4)|(\\.avi)|(\\.flv)|(\\.webm)|(\\.wmv)|(\\.mp3)|(\\.3gp))";
                        string sCandidate = match.Groups[1].Value;
                        Match extensionMatch = Regex.Match(sCandidate, sPattern, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Singleline);
                        if (extensionMatch != null && !string.IsNullOrEmpty(extensionMatch.Value) && extensionMatch.Groups.Count > 1)
                        {
                            string sUrl = sCandidate;
                            string sCheck = sUrl;
                            if (!string.IsNullOrEmpty(sCheck))
                            {
                                string sLower = sCheck.ToLower();
                                Uri oPageUri = new Uri(this.m_Videourl);
                                // Relative links are resolved against the page URL. A leading //
                                // gets the page's scheme, a leading / gets the scheme, host and port,
                                // and anything else is joined to the page's folder.
                                if (!sLower.StartsWith("http") && !sLower.StartsWith("https"))
                                {
                                    if (sLower.StartsWith("//"))
                                        sUrl = oPageUri.Scheme + ":" + sUrl;
                                    else if (sLower.StartsWith("/"))
                                        sUrl = oPageUri.Scheme + "://" + oPageUri.Authority + sUrl;
                                    else if (this.m_Videourl.EndsWith("/"))
                                        sUrl = Path.Combine(this.m_Videourl, sUrl);
                                    else
                                        sUrl = this.m_Videourl.Substring(0, this.m_Videourl.LastIndexOf("/") + 1) + sUrl;
                                }
                                sUrl = Uri.UnescapeDataString(sUrl).Replace("\\/", "/");
                                sCheck = sUrl;
                                // This second test rejects an extension that only continues into a
                                // longer word, such as .mp4x, while a.mp4?t=1 and a.mp4/ still
                                // pass.
                                sPattern = "((\\.mp4)|(\\.avi)|(\\.flv)|(\\.webm)|(\\.wmv)|(\\.mp3)|(\\.3gp))(\"|'|/|\\?|$)";
                                Match urlMatch = Regex.Match(sUrl, sPattern, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Singleline);
                                if (urlMatch != null && !string.IsNullOrEmpty(urlMatch.Value))
                                {
                                    string sFormat = extensionMatch.Groups[1].Value;
                                    // Single quotes are doubled because DataTable.Select reads the
                                    // text as a filter expression with a quoted literal.
                                    if (oTable.Select("DownloadUrl='" + sUrl.Replace("'", "''") + "'").Length == 0)
                                    {
                                        if (sFormat.StartsWith("."))
                                            sFormat = sFormat.Substring(1);
                                        AddToDownloadTable(oTable, sUrl, sFormat, "large");
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                this.oErrorLog.Write("GetUrlFromMatchedCollection", ex.Message);
            }
        }

        /// <summary>
        /// Builds the table of links for a page whose versions are listed at a getversions address
        /// built from the video ID. Each download_video(...) call found there names a download
        /// page, and the first video link on each page is added with a quality from the version
        /// key. The page's title and og:image give the file name and thumbnail, and one row is then
        /// chosen by the requested quality and started.
        /// </summary>
        private void StartDownloadTheVideo()
        {
            if (!this.ShouldContinue())
                return;
            string sTitle = string.Empty;
            string sFileName = string.Empty;
            try
            {
                string sPageContent = GetStringFromUrl(this.m_Videourl, string.Empty);
                if (!string.IsNullOrEmpty(sPageContent))
                {
                    // The ID is the first run of word characters after the host name in the page
                    // URL: .../abc123/clip-name gives abc123.
                    string sIdPattern = "thevideo\\.me/\\b([\\w ]+)\\b";
                    Match match = Regex.Match(this.m_Videourl, sIdPattern, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Singleline);
                    if (match != null && !string.IsNullOrEmpty(match.Value) && match.Groups.Count > 1)
                    {
                        string sVideoId = match.Groups[1].Value;
                        string sVersionsUrl = string.Format("http://thevideo.me/download/getversions/{0}", sVideoId);
                        string sVersionsContent = GetStringFromUrl(sVersionsUrl, "Mozilla/5.0 (Windows NT 5.1; rv:26.0) Gecko/20100101 Firefox/26.0");
                        string sVersionPattern = "download_video\\((.*?)\\)";
                        foreach (Match versionMatch in Regex.Matches(sVersionsContent, sVersionPattern, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Singleline))
                        {
                            if (versionMatch != null && !string.IsNullOrEmpty(versionMatch.Value) && versionMatch.Groups.Count > 1)
                            {
                                string sVersionArgs = versionMatch.Groups[1].Value;
                                if (!string.IsNullOrEmpty(sVersionArgs))
                                {
                                    // The call's arguments are split on commas and stripped of
                                    // spaces and quotes; at least three are needed, used in order
                                    // as the three path parts of the download page.
                                    string[] arrVersionArgs = sVersionArgs.Split(new string[1] { "," }, StringSplitOptions.None);
                                    if (arrVersionArgs.Length > 2)
                                    {
                                        string sVersionData = arrVersionArgs[0].Trim(' ', '\'', '"');
                                        string sVersionKey = arrVersionArgs[1].Trim(' ', '\'', '"');
                                        string sHash = arrVersionArgs[2].Trim(' ', '\'', '"');
                                        string sDownloadPageUrl = string.Format("http://thevideo.me/download/{0}/{1}/{2}", sVersionData, sVersionKey, sHash);
                                        string sDownloadContent = GetStringFromUrl(sDownloadPageUrl, "Mozilla/5.0 (Windows NT 5.1; rv:26.0) Gecko/20100101 Firefox/26.0");
                                        string sQuality = "large";
                                        // Key h maps to hd720, l to medium, and any other key to
                                        // large.
                                        if (sVersionKey == "h")
                                            sQuality = "hd720";
                                        else if (sVersionKey == "l")
                                            sQuality = "medium";
                                        // The first href whose value holds one of these video
                                        // extensions is taken, up to the next whitespace.
                                        string sLinkPattern = "href=\"\\b([\\S ]+(\\.mp4|\\.avi|\\.flv|\\.webm|\\.wmv).*?)\\s";
                                        Match linkMatch = Regex.Match(sDownloadContent, sLinkPattern, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Singleline);
                                        if (linkMatch != null && !string.IsNullOrEmpty(linkMatch.Value) && linkMatch.Groups.Count > 1)
                                        {
                                            string sDownloadLink = linkMatch.Groups[1].Value;
                                            AddToDownloadTable(this.oTable, sDownloadLink, "mp4", sQuality);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    string sTitlePattern = "<meta name=\"title\" content=\"(.*?)\"[ ]{0,}>";
                    Match titleMatch = Regex.Match(sPageContent, sTitlePattern, RegexOptions.IgnoreCase);
                    if (titleMatch == null || string.IsNullOrEmpty(titleMatch.Value))
                        titleMatch = Regex.Match(sPageContent, "<meta property=\"title\" content=\"(.*?)\"[ ]{0,}>", RegexOptions.IgnoreCase);
                    if (titleMatch == null || string.IsNullOrEmpty(titleMatch.Value))
                        titleMatch = Regex.Match(sPageContent, "<title>(.*?)</title>", RegexOptions.IgnoreCase);
                    if (titleMatch == null || string.IsNullOrEmpty(titleMatch.Value))
                        titleMatch = Regex.Match(sPageContent, "<meta name=\"og:title\" content=\"(.*?)\"[ ]{0,}>", RegexOptions.IgnoreCase);
                    if (titleMatch == null || string.IsNullOrEmpty(titleMatch.Value))
                        titleMatch = Regex.Match(sPageContent, "<meta property=\"og:title\" content=\"(.*?)\"[ ]{0,}>", RegexOptions.IgnoreCase);
                    if (titleMatch != null && !string.IsNullOrEmpty(titleMatch.Value) && titleMatch.Groups.Count > 1)
                    {
                        sTitle = titleMatch.Groups[1].Value;
                        byte[] bytes = Encoding.Default.GetBytes(sTitle);
                        sTitle = Encoding.UTF8.GetString(bytes);
                        sTitle = this.DecodedUrl(sTitle);
                        sTitle = HttpUtility.HtmlDecode(sTitle);
                        sTitle = sTitle.Replace("|", string.Empty);
                        sTitle = sTitle.Trim();
                    }
                    if (!string.IsNullOrEmpty(sTitle))
                    {
                        sFileName = HttpUtility.HtmlDecode(sTitle);
                        this.m_VideoTitle = sTitle = sFileName;
                        string invalidChars = new string(Path.GetInvalidFileNameChars());
                        sFileName = Regex.Replace(sFileName, "[" + Regex.Escape(invalidChars) + "]", "");
                    }
                    // og:image under either name or property becomes m_ImagePath, later passed to
                    // DownloadStartedHandler.
                    Match imageMatch = Regex.Match(sPageContent, "<meta\\ (property|name)=\"og:image\"\\ content=\"(.*?)\"", RegexOptions.IgnoreCase);
                    if (imageMatch != null && !string.IsNullOrEmpty(imageMatch.Value) && imageMatch.Groups.Count > 2)
                        this.m_ImagePath = imageMatch.Groups[2].ToString();
                }
                if (this.oTable.Rows.Count > 0)
                {
                    // The requested quality loses its spaces only when no cleaned value is stored
                    // yet, e.g. hd 720 becomes hd720.
                    if (string.IsNullOrEmpty(this.m_QualityWithoutSpace))
                    {
                        this.m_QualityWithoutSpace = this.m_Quality;
                        this.m_QualityWithoutSpace = Regex.Replace(this.m_Quality, "[ ]", "");
                    }
                    string sDownloadLink = string.Empty;
                    string sFormat = string.Empty;
                    if (this.oTable.Rows.Count > 0)
                    {
                        // A single row is used as it is, whatever quality was asked for, and its
                        // own quality goes into the file name.
                        if (this.oTable.Rows.Count == 1)
                        {
                            sDownloadLink = Convert.ToString(this.oTable.Rows[0].ItemArray[0]);
                            this.m_QualityWithoutSpace = Convert.ToString(this.oTable.Rows[0].ItemArray[2]);
                            sFormat = "." + Convert.ToString(this.oTable.Rows[0].ItemArray[1]);
                        }
                        else
                        {
                            string sQualityLower = this.m_QualityWithoutSpace.ToLower();
                            // Requested qualities are mapped onto the three that version keys
                            // produce: 8k, 4k, highres, hd1080 and hd720 ask for hd720, large for
                            // large, medium and small for medium, and anything else is looked up
                            // unchanged.
                            if (sQualityLower == "8k" || sQualityLower == "4k" || (sQualityLower == "highres" || sQualityLower == "hd1080" || sQualityLower == "hd720"))
                                sDownloadLink = this.GetDownloadUrl(this.oTable, "hd720", ref sFormat);
                            else if (sQualityLower == "large")
                                sDownloadLink = this.GetDownloadUrl(this.oTable, "large", ref sFormat);
                            else if (sQualityLower == "medium" || sQualityLower == "small")
                                sDownloadLink = this.GetDownloadUrl(this.oTable, "medium", ref sFormat);
                            else
                                sDownloadLink = this.GetDownloadUrl(this.oTable, this.m_QualityWithoutSpace, ref sFormat);
                        }
                    }
                    // When the mapped quality has no row, a QualityNotAvailable subscriber picks
                    // another through the ref argument, which is cleaned of spaces and looked up
                    // again.
                    if (string.IsNullOrEmpty(sDownloadLink) && this.QualityNotAvailable != null)
                    {
                        if (this.oTable != null && this.oTable.Rows.Count > 0)
                        {
                            this.QualityNotAvailableHandler(this, this.oTable, ref this.m_QualityWithoutSpace);
                            this.m_QualityWithoutSpace = Regex.Replace(this.m_QualityWithoutSpace, "[ ]", "");
                            sDownloadLink = this.GetDownloadUrl(this.oTable, this.m_QualityWithoutSpace, ref sFormat);
                        }
                        else
                        {
                            this.m_DownloadState = VideoDownloader.enumDownloadState.ErrorOccured;
                            Exception oError = new Exception(this.GetCultureSpecificResourceString("VideoDownload_ErrorOccured"));
                            this.DownloadErrorHandler(this, oError);
                            this.SaveDetail();
                            return;
                        }
                    }
                    // Same naming as for unknown pages: title, underscore, quality, then the
                    // sFormat found above, inside m_Location.
                    sFileName = Path.Combine(this.m_Location, sFileName + "_" + this.m_QualityWithoutSpace + sFormat);
                    sFileName = this.GetUniqueFileName(sFileName);
                    this.m_DownloadUrl = sDownloadLink;
                    if (!string.IsNullOrEmpty(this.m_DownloadFileName) & this.m_Resume)
                        this.m_FileName = this.m_DownloadFileName;
                    else
                        this.m_FileName = this.m_DownloadFileName = sFileName;
                    this.m_VideoTitle = sTitle;
                    this.m_DownloadState = VideoDownloader.enumDownloadState.Downloading;
                    this.SaveDetail();
                    this.DownloadStartedHandler(this, sTitle, this.m_ImagePath);
                    this.Start();
                }
                else
                {
                    // An empty table ends in ErrorOccured with the localized error text; this
                    // branch does not call SaveDetail.
                    this.m_DownloadState = VideoDownloader.enumDownloadState.ErrorOccured;
                    Exception oError = new Exception(this.GetCultureSpecificResourceString("VideoDownload_ErrorOccured"));
                    this.DownloadErrorHandler(this, oError);
                }
            }
            catch (Exception ex)
            {
                // Any exception is logged, the state set to ErrorOccured, the exception itself
                // reported through DownloadErrorHandler, and the state saved.
                this.oErrorLog.Write("StartDownloadTheVideo", ex.Message);
                this.m_DownloadState = VideoDownloader.enumDownloadState.ErrorOccured;
                this.DownloadErrorHandler(this, ex);
                this.SaveDetail();
            }
        }
    }
}
