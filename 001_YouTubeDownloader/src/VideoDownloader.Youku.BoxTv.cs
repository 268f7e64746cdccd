/*
 * Turns two kinds of video page into numbered lists of HLS segment URLs, and records a live stream
 * straight to disk, as part of VideoDownloader. StartDownloadYouku takes a video id from the page
 * URL, reads stream data as JSON, picks one playlist by the requested quality, splits it into
 * segments and works out a title and file name. StartDownloadBoxTv does the same from page markup,
 * a player service and a master playlist, or passes a found video id to StartDownloadYoutube. Both
 * finish by setting the state to Downloading, saving details, raising the start event and passing
 * the segments to StartDownloadMultipartVideo. DoWorkContinuousVideoLive copies one response into
 * a file, checking the cancel and pause flags after each chunk, then settles the outcome and calls
 * RetryDownload. The fields hold per-download state that these methods and the handlers read and
 * update.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Management;
using System.Net;
using System.Net.NetworkInformation;
using System.Security.AccessControl;
using System.Security.Principal;
using System.ServiceProcess;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using System.Web.Configuration;
using System.Windows.Forms;
using Microsoft.Win32;
using Microsoft.Win32.TaskScheduler;
using YouTubeDownloader;

namespace YouTubeDownloader
{
    public partial class VideoDownloader
    {
        /// <summary>
        /// Current stage of the download. The methods here set it to Downloading, Paused, Stopped,
        /// Completed or ErrorOccured, and most changes are followed by SaveDetail so the stored
        /// record matches it.
        /// </summary>
        private enumDownloadState m_DownloadState;

        /// <summary>
        /// When true, DoWorkContinuousVideoLive appends to an existing file instead of recreating
        /// it. Both start methods also keep the stored m_DownloadFileName rather than a freshly
        /// generated name.
        /// </summary>
        private bool m_Resume;

        /// <summary>
        /// Checked together with m_Pause before and during the live copy. Either flag turns into
        /// m_Stop; a cancel without a pause ends in Stopped rather than Paused.
        /// </summary>
        private bool m_Cancel;

        /// <summary>
        /// When set, a stop ends in the Paused state. The partly written file stays on disk, so a
        /// later resume can append to it.
        /// </summary>
        private bool m_Pause;

        /// <summary>
        /// Chooses between a WebProxy built from m_Address and m_Port and no proxy at all. Setting
        /// Proxy to null skips the system default proxy as well.
        /// </summary>
        private bool m_UseProxy;

        private int m_Port;

        /// <summary>
        /// Length of the file already on disk when a live recording resumes. Zero makes the
        /// FileStream use Create; any larger value uses Append.
        /// </summary>
        private long m_StartPoint;

        /// <summary>
        /// Set from m_Cancel or m_Pause. It is read to break out of the copy loop and to choose the
        /// cancelled path afterwards.
        /// </summary>
        private bool m_Stop;

        /// <summary>
        /// Passed unchanged into each progress event of the live copy; nothing in these methods
        /// updates it.
        /// </summary>
        private int m_Progress;

        /// <summary>
        /// During the live copy this is set after each chunk to the bytes written so far, the same
        /// value as m_ReceiveSize, because a live stream has no known total.
        /// </summary>
        private long m_FileSize;

        /// <summary>
        /// Set when an exception message contains "403" during the live copy, so a later attempt
        /// can tell that a forbidden response occurred.
        /// </summary>
        private bool bPrevForbiddenError;

        /// <summary>
        /// Upper bound compared with RetryCountForError after a failed live copy. Cleanup is
        /// considered only past this bound, or when bNotSupported is set.
        /// </summary>
        public int MaxRetryCountForError { get; set; }

        public int RetryCountForError { get; set; }

        /// <summary>
        /// Private counter, reset to zero as soon as the live request returns a response.
        /// </summary>
        private int m_RetryCountForError;

        /// <summary>
        /// Cleared at the start of each live attempt.
        /// </summary>
        private bool m_IsErrorReported;

        /// <summary>
        /// When true, a failed live copy goes on to the cleanup check whatever the retry count is.
        /// </summary>
        private bool bNotSupported;

        /// <summary>
        /// Read after errors: while it is true, CleanUp is skipped so that a retry can reuse the
        /// download's state.
        /// </summary>
        public bool bRetryCountLeft;

        /// <summary>
        /// Set to true by every error path in DoWorkContinuousVideoLive.
        /// </summary>
        public bool bErrorFromDoWork;

        /// <summary>
        /// Bytes written so far, taken from the output file's length after each chunk, so a resumed
        /// file also counts its earlier bytes.
        /// </summary>
        private long m_ReceiveSize;

        /// <summary>
        /// The page URL the download began from. StartDownloadYouku takes the video id from it,
        /// StartDownloadBoxTv may append a play marker to it, and both use it as a referer or as a
        /// fallback title.
        /// </summary>
        private string m_Videourl;

        /// <summary>
        /// Requested quality label. The first time a stream is chosen, its spaces are removed and
        /// the result is stored in m_QualityWithoutSpace.
        /// </summary>
        private string m_Quality;

        /// <summary>
        /// Space-free form of m_Quality, compared in lower case with keys such as "hd720" or
        /// "large". It is filled only while empty, so a value set beforehand wins.
        /// </summary>
        public string m_QualityWithoutSpace;

        /// <summary>
        /// Folder that Path.Combine puts the generated file name into.
        /// </summary>
        private string m_Location;

        /// <summary>
        /// Proxy host used together with m_Port when m_UseProxy is set.
        /// </summary>
        private string m_Address;

        public string Address { get; set; }

        /// <summary>
        /// Error log. Each catch block here writes a context tag and the exception message to it.
        /// </summary>
        private cErrorLog oErrorLog;

        /// <summary>
        /// Full path of the output file. It is kept across resumes so that a resumed download
        /// writes into the same file.
        /// </summary>
        private string m_DownloadFileName;

        /// <summary>
        /// Cleared to an empty string before a segmented download starts.
        /// </summary>
        private string m_DownloadUrl;

        /// <summary>
        /// Path the segmented download writes to. A resume copies it from m_DownloadFileName;
        /// otherwise both are set to the new unique name.
        /// </summary>
        private string m_FileName;

        /// <summary>
        /// Title shown to the user. It is HTML-decoded but may still hold characters that are
        /// invalid in file names.
        /// </summary>
        private string m_VideoTitle;

        /// <summary>
        /// Thumbnail URL passed to the start event. It comes from an og:image meta tag or from the
        /// player service's image field.
        /// </summary>
        private string m_ImagePath;

        /// <summary>
        /// Quality label meaning the highest available stream. When the requested quality equals
        /// it, bestKey is chosen.
        /// </summary>
        private string sBestAvailable;

        /// <summary>
        /// Reused buffer. It first holds the JSON text from the stream endpoint, which is later
        /// replaced by the HTML of the video page.
        /// </summary>
        private string strSource;

        /// <summary>
        /// Handles a page URL that carries an "id_" token. It fetches stream data as JSON, chooses
        /// one playlist by quality, turns it into numbered segment URLs, derives a title and file
        /// name and starts a segmented download. A failure at any stage ends in ErrorOccured and a
        /// call to the error handler.
        /// </summary>
        private void StartDownloadYouku()
        {
            // ShouldContinue gates the whole method; when it returns false nothing is requested
            // and the state is left as it was.
            if (!this.ShouldContinue())
            {
                return;
            }
            string fileName = string.Empty;
            HttpWebRequest oRequest = null;
            HttpWebResponse oResponse = null;
            // Maps the zero-based position of each playlist entry to its URL. That position is the
            // only ordering information handed to StartDownloadMultipartVideo.
            Dictionary<int, string> segments = new Dictionary<int, string>();
            try
            {
                // Lazy match from "id_" to the first dot after it: for a URL ending in
                // id_abc123.html the id is abc123. Without a match videoId stays empty and the
                // request is still sent.
                string pattern = "id_(.*?)\\.";
                string videoId = string.Empty;
                Match match = Regex.Match(this.m_Videourl, pattern, RegexOptions.IgnoreCase);
                if (match != null && !string.IsNullOrEmpty(match.Value) && match.Groups.Count > 1)
                {
                    videoId = match.Groups[1].Value;
                }
                // Random 24-character value sent as utid with the stream request.
                string utid = this.GenerateRandomString(24);
                // The query carries the extracted video id and the random utid.
                oRequest = (HttpWebRequest)WebRequest.Create(string.Format("https://ups.youku.com/ups/get.json?vid={0}&ccode=0401&client_ip=192.168.1.1&utid={1}&client_ts=1520706977017", videoId, utid));
                if (this.m_UseProxy)
                {
                    WebProxy oProxy = new WebProxy(this.m_Address, this.m_Port);
                    oRequest.Proxy = oProxy;
                }
                else
                {
                    oRequest.Proxy = null;
                }
                Program.DoNotUnEscape(oRequest.Address);
                oResponse = (HttpWebResponse)oRequest.GetResponse();
                // The body is decoded with the system default encoding, which is why the title
                // below is re-read as UTF-8.
                this.strSource = new StreamReader(oResponse.GetResponseStream(), Encoding.Default).ReadToEnd();
            }
            catch (Exception ex)
            {
                // Any failure while requesting or reading lands here. The error is logged,
                // reported and saved, and the method returns before parsing.
                this.oErrorLog.Write("StartDownloadYouku|DownloadString", ex.Message);
                this.m_DownloadState = enumDownloadState.ErrorOccured;
                this.DownloadErrorHandler(this, ex);
                this.SaveDetail();
                return;
            }
            try
            {
                // Parsing is skipped whenever the state already reads ErrorOccured.
                if (this.m_DownloadState == enumDownloadState.ErrorOccured)
                {
                    return;
                }
                string title = string.Empty;
                if (!string.IsNullOrEmpty(this.strSource))
                {
                    // The casts below expect objects to decode to Hashtable and arrays to
                    // ArrayList. Any other shape makes a cast throw into the catch at the end.
                    object decoded = cJson.JsonDecode(this.strSource);
                    if (decoded != null)
                    {
                        Hashtable root = (Hashtable)decoded;
                        if (root.ContainsKey("data") && root["data"] != null)
                        {
                            Hashtable data = (Hashtable)root["data"];
                            if (data.ContainsKey("stream") && data["stream"] != null)
                            {
                                Dictionary<string, string> streamUrls = new Dictionary<string, string>();
                                // maxHeight starts at 0 and minHeight at 5000. The first stream
                                // with a positive height therefore becomes best, and any height
                                // under 5000 can become worst.
                                int maxHeight = 0;
                                int minHeight = 5000;
                                string bestKey = "0";
                                string worstKey = "5000";
                                // Only entries that have an m3u8_url are kept; the others are
                                // skipped.
                                foreach (Hashtable htStream in (ArrayList)data["stream"])
                                {
                                    if (htStream.ContainsKey("m3u8_url") && htStream["m3u8_url"] != null)
                                    {
                                        // A missing height counts as 0, which maps to the empty
                                        // key below.
                                        int height = 0;
                                        if (htStream.ContainsKey("height") && htStream["height"] != null)
                                        {
                                            height = Convert.ToInt32(htStream["height"]);
                                        }
                                        string qualityKey = string.Empty;
                                        // Height to key, traced: 2160 gives "4k" (over 1440 but
                                        // not over 2160), 1080 gives "hd1080", 720 gives "hd720",
                                        // 480 gives "large", 360 gives "medium" and 240 gives
                                        // "small".
                                        if (height > 2160)
                                        {
                                            qualityKey = "8k";
                                        }
                                        else if (height > 1440)
                                        {
                                            qualityKey = "4k";
                                        }
                                        else if (height > 1080)
                                        {
                                            qualityKey = "highres";
                                        }
                                        else if (height > 720)
                                        {
                                            qualityKey = "hd1080";
                                        }
                                        else if (height > 540)
                                        {
                                            qualityKey = "hd720";
                                        }
                                        else if (height > 360)
                                        {
                                            qualityKey = "large";
                                        }
                                        else if (height > 240)
                                        {
                                            qualityKey = "medium";
                                        }
                                        else if (height > 0)
                                        {
                                            qualityKey = "small";
                                        }
                                        else
                                        {
                                            qualityKey = string.Empty;
                                        }
                                        string streamUrl = Convert.ToString(htStream["m3u8_url"]);
                                        if (!string.IsNullOrEmpty(streamUrl) && !streamUrl.ToLower().StartsWith("https"))
                                        {
                                            streamUrl = "https" + streamUrl.Substring(4);
                                        }
                                        // Streams that map to the same key overwrite each other,
                                        // so the last one listed holds that key's URL.
                                        streamUrls[qualityKey] = streamUrl;
                                        // The comparisons are strict, so the first stream of the
                                        // greatest height sets bestKey. A later stream of equal
                                        // height can still replace the URL stored under that key.
                                        if (height > maxHeight)
                                        {
                                            bestKey = qualityKey;
                                            maxHeight = height;
                                        }
                                        if (height < minHeight)
                                        {
                                            worstKey = qualityKey;
                                            minHeight = height;
                                        }
                                    }
                                }
                                string selectedKey = string.Empty;
                                if (string.IsNullOrEmpty(this.m_QualityWithoutSpace))
                                {
                                    // Filled only once. "HD 720" becomes "HD720" here and "hd720"
                                    // after ToLower below.
                                    this.m_QualityWithoutSpace = this.m_Quality;
                                    this.m_QualityWithoutSpace = Regex.Replace(this.m_Quality, "[ ]", "");
                                }
                                // Example: streams of 360, 720 and 1080 lines give keys "medium",
                                // "hd720" and "hd1080", with bestKey "hd1080" and worstKey
                                // "medium". An HD label picks "hd1080", "large" falls back to
                                // "hd1080", and "small" picks "medium".
                                string quality = this.m_QualityWithoutSpace.ToLower();
                                // With a single stream, or with the best-available label, bestKey
                                // is used whatever else was asked for.
                                if (streamUrls.Count == 1 || quality == this.sBestAvailable)
                                {
                                    selectedKey = bestKey;
                                }
                                else if (quality == "8k" || quality == "4k" || quality == "highres" || quality == "hd1080" || quality == "hd720")
                                {
                                    selectedKey = bestKey;
                                }
                                else if (quality == "large")
                                {
                                    // With exactly two streams, "large" resolves to the better
                                    // one. Otherwise it uses a stream whose height fell in the
                                    // 361 to 540 range under the "large" key, or the best one.
                                    if (streamUrls.Count == 2)
                                    {
                                        selectedKey = bestKey;
                                    }
                                    else
                                    {
                                        selectedKey = streamUrls.ContainsKey("large") ? "large" : bestKey;
                                    }
                                }
                                else
                                {
                                    // Labels below "large", and any label not listed above, take
                                    // the lowest stream.
                                    selectedKey = worstKey;
                                }
                                // The chosen playlist is fetched with the page URL as referer. If
                                // no stream had a positive height, bestKey is still "0", which is
                                // not a key, so this lookup throws into the catch below.
                                string playlist = this.GetStringFromUrlUsingReferer(streamUrls[selectedKey], "Mozilla/5.0 Gecko/20100101 Firefox/81.0", this.m_Videourl);
                                // Split on "\n" only, keeping empty entries; the loop skips those
                                // entries.
                                string[] lines = playlist.Split(new string[]
                                {
                                    "\n"
                                }, StringSplitOptions.None);
                                int segmentIndex = 0;
                                for (int i = 0; i < lines.Length; i++)
                                {
                                    string line = lines[i];
                                    if (!string.IsNullOrEmpty(line))
                                    {
                                        // Only the copy used for the tag test is lowercased. The
                                        // URL is read again from lines[i], so it keeps its
                                        // original case.
                                        line = line.ToLower();
                                        if (line.StartsWith("#extinf"))
                                        {
                                            // Each #EXTINF tag is followed by its segment URI. The
                                            // index steps past that line to read it, so the loop
                                            // does not test it as a tag.
                                            i++;
                                            string segmentUrl = lines[i];
                                            if (!string.IsNullOrEmpty(segmentUrl) && !segmentUrl.ToLower().StartsWith("https"))
                                            {
                                                segmentUrl = "https" + segmentUrl.Substring(4);
                                            }
                                            // Keys run 0, 1, 2 and so on in playlist order.
                                            segments.Add(segmentIndex, segmentUrl);
                                            segmentIndex++;
                                        }
                                    }
                                }
                            }
                            // The JSON video title is taken first; a title found in the page below
                            // replaces it.
                            if (data.ContainsKey("video") && data["video"] != null)
                            {
                                Hashtable video = (Hashtable)data["video"];
                                if (video.ContainsKey("title") && video["title"] != null)
                                {
                                    title = Convert.ToString(video["title"]);
                                    // Re-reads the title's default-encoding bytes as UTF-8 to undo
                                    // the Encoding.Default decode of the response. It then decodes
                                    // URL and HTML escapes and drops "|" characters.
                                    byte[] bytes = Encoding.Default.GetBytes(title);
                                    title = Encoding.UTF8.GetString(bytes);
                                    title = this.DecodedUrl(title);
                                    title = HttpUtility.HtmlDecode(title);
                                    title = title.Replace("|", string.Empty);
                                    title = title.Trim();
                                }
                            }
                        }
                    }
                }
                // With no segments nothing is downloaded, and a localised generic error is
                // reported instead.
                if (segments.Count > 0)
                {
                    // The page HTML now replaces the JSON in strSource and is used for both the
                    // title and thumbnail lookups.
                    this.strSource = this.GetStringFromUrl(this.m_Videourl, "Mozilla/5.0 Gecko/20100101 Firefox/81.0");
                    // Five title sources are tried in turn: a name="title" meta tag, a
                    // property="title" meta tag, the title element, name="og:title" and
                    // property="og:title". The first non-empty match wins.
                    string pattern = "<meta name=\"title\" content=\"(.*?)\"[ ]{0,}/>";
                    Match match = Regex.Match(this.strSource, pattern, RegexOptions.IgnoreCase);
                    if (match == null || string.IsNullOrEmpty(match.Value))
                    {
                        match = Regex.Match(this.strSource, "<meta property=\"title\" content=\"(.*?)\"[ ]{0,}>", RegexOptions.IgnoreCase);
                    }
                    if (match == null || string.IsNullOrEmpty(match.Value))
                    {
                        match = Regex.Match(this.strSource, "<title>(.*?)</title>", RegexOptions.IgnoreCase);
                    }
                    if (match == null || string.IsNullOrEmpty(match.Value))
                    {
                        match = Regex.Match(this.strSource, "<meta name=\"og:title\" content=\"(.*?)\"[ ]{0,}>", RegexOptions.IgnoreCase);
                    }
                    if (match == null || string.IsNullOrEmpty(match.Value))
                    {
                        match = Regex.Match(this.strSource, "<meta property=\"og:title\" content=\"(.*?)\"[ ]{0,}>", RegexOptions.IgnoreCase);
                    }
                    if (match != null && !string.IsNullOrEmpty(match.Value) && match.Groups.Count > 1)
                    {
                        title = match.Groups[1].Value;
                        byte[] titleBytes = Encoding.Default.GetBytes(title);
                        title = Encoding.UTF8.GetString(titleBytes);
                        title = this.DecodedUrl(title);
                        title = HttpUtility.HtmlDecode(title);
                        title = title.Replace("|", string.Empty);
                        title = title.Trim();
                    }
                    // The page URL is used as the title when nothing was found, so the name is not
                    // empty before sanitising.
                    if (string.IsNullOrEmpty(title))
                    {
                        title = this.m_Videourl;
                    }
                    if (!string.IsNullOrEmpty(title))
                    {
                        fileName = HttpUtility.HtmlDecode(title);
                        this.m_VideoTitle = title = fileName;
                        // Every character that is invalid in a file name is escaped into a single
                        // character class and removed, so "a/b:c" becomes "abc".
                        string invalidChars = new string(Path.GetInvalidFileNameChars());
                        fileName = Regex.Replace(fileName, "[" + Regex.Escape(invalidChars) + "]", "");
                    }
                    match = Regex.Match(this.strSource, "<meta\\ (property|name)=\"og:image\"\\ content=\"(.*?)\"", RegexOptions.IgnoreCase);
                    if (match != null && !string.IsNullOrEmpty(match.Value) && match.Groups.Count > 2)
                    {
                        this.m_ImagePath = match.Groups[2].ToString();
                    }
                    // ".mp4" is appended, then the path is passed through GetUniqueFileName.
                    fileName = Path.Combine(this.m_Location, fileName + ".mp4");
                    fileName = this.GetUniqueFileName(fileName);
                    this.m_DownloadUrl = "";
                    // Uses the non-short-circuit &, so both sides are evaluated. On a resume with
                    // a stored name, writing continues to that name instead of the new unique one.
                    if (!string.IsNullOrEmpty(this.m_DownloadFileName) & this.m_Resume)
                    {
                        this.m_FileName = this.m_DownloadFileName;
                    }
                    else
                    {
                        this.m_FileName = this.m_DownloadFileName = fileName;
                    }
                    this.m_VideoTitle = title;
                    // Order: the state becomes Downloading, SaveDetail stores it, the start event
                    // receives the title and thumbnail, and only then are the segments handed to
                    // StartDownloadMultipartVideo.
                    this.m_DownloadState = enumDownloadState.Downloading;
                    this.SaveDetail();
                    this.DownloadStartedHandler(this, title, this.m_ImagePath);
                    this.StartDownloadMultipartVideo(segments);
                }
                else
                {
                    // No segments were parsed: the state becomes ErrorOccured and a localised
                    // generic error is reported.
                    this.m_DownloadState = enumDownloadState.ErrorOccured;
                    Exception e = new Exception(this.GetCultureSpecificResourceString("VideoDownload_ErrorOccured"));
                    this.DownloadErrorHandler(this, e);
                }
            }
            catch (Exception ex)
            {
                // Parsing errors, failed casts and failed playlist fetches are logged, reported
                // and saved here.
                this.oErrorLog.Write("StartDownloadYouku", ex.Message);
                this.m_DownloadState = enumDownloadState.ErrorOccured;
                this.DownloadErrorHandler(this, ex);
                this.SaveDetail();
            }
        }

        /// <summary>
        /// Records a live stream by copying one HTTP response into sFileName until the server
        /// closes it or the user stops it. It then settles on completed, stopped or paused, or
        /// error, and passes the retry decision to RetryDownload.
        /// </summary>
        private void DoWorkContinuousVideoLive(string sLiveUrl, string sFileName)
        {
            // Becomes true on any error below and is passed to RetryDownload at the end.
            bool retry = false;
            this.UpdateStatusHandler(this);
            this.m_IsErrorReported = false;
            this.m_StartPoint = 0L;
            // m_StartPoint records the length of an existing file when resuming, and the file is
            // then opened below for appending, so the part recorded before the pause is kept.
            if (this.m_Resume && File.Exists(sFileName))
            {
                FileInfo oFileInfo = new FileInfo(sFileName);
                this.m_StartPoint = oFileInfo.Length;
                oFileInfo = null;
            }
            // A cancel or pause requested before the request is made stops the attempt without any
            // network access.
            if (this.m_Cancel || this.m_Pause)
            {
                this.m_Stop = true;
            }
            if (this.m_Stop)
            {
                if (this.m_Pause)
                {
                    this.m_DownloadState = enumDownloadState.Paused;
                }
                else
                {
                    this.m_DownloadState = enumDownloadState.Stopped;
                }
                this.CancelledHandler(this, new EventArgs());
                this.SaveDetail();
            }
            // Only the else branch reaches the network and RetryDownload; the early-stop path ends
            // after CleanUp.
            if (this.m_Pause || this.m_Cancel || this.m_Stop)
            {
                this.CleanUp();
            }
            else
            {
                // Sets this thread's UI culture from Program.sLanguageCode, so culture-dependent
                // lookups later on this thread use the program's language.
                Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(Program.sLanguageCode);
                HttpWebRequest oRequest = null;
                HttpWebResponse oResponse = null;
                Stream responseStream = null;
                Stream oFileStream = null;
                // Records that the copy threw, which selects the error branch after the finally
                // block.
                bool failed = false;
                try
                {
                    oRequest = (HttpWebRequest)WebRequest.Create(new Uri(sLiveUrl));
                    if (this.m_UseProxy)
                    {
                        WebProxy oProxy = new WebProxy(this.m_Address, this.m_Port);
                        oRequest.Proxy = oProxy;
                    }
                    else
                    {
                        oRequest.Proxy = null;
                    }
                    // The default credentials are attached in case the server or proxy asks for
                    // authentication.
                    oRequest.Credentials = CredentialCache.DefaultCredentials;
                    Program.DoNotUnEscape(oRequest.Address);
                    oResponse = (HttpWebResponse)oRequest.GetResponse();
                    // A response resets the private error counter and moves the state to
                    // Downloading before any bytes are written.
                    this.m_RetryCountForError = 0;
                    this.m_DownloadState = enumDownloadState.Downloading;
                    this.SaveDetail();
                    responseStream = oResponse.GetResponseStream();
                    // Create makes or truncates the file when m_StartPoint is 0; Append keeps the
                    // bytes of a paused recording. FileShare.None blocks other opens of the file
                    // during the copy.
                    oFileStream = new FileStream(sFileName, this.m_StartPoint == 0L ? FileMode.Create : FileMode.Append, FileAccess.Write, FileShare.None);
                    int bytesRead = 0;
                    // Reads chunks of up to 10240 bytes; Read returning 0 means the server closed
                    // the stream.
                    byte[] buffer = new byte[10240];
                    while ((bytesRead = responseStream.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        oFileStream.Write(buffer, 0, bytesRead);
                        // The received size and the total are both taken from the file length, so
                        // the progress event reports a growing size with no separate total.
                        m_ReceiveSize = oFileStream.Length;
                        m_FileSize = m_ReceiveSize;
                        this.ProgressChangedHandler(this, new ProgressChangedEventArgs(this.m_Progress, this.m_FileSize, this.m_ReceiveSize));
                        // Cancel and pause are checked after every chunk, so a stop takes effect
                        // within one read.
                        if (this.m_Cancel || this.m_Pause)
                        {
                            this.m_Stop = true;
                        }
                        if (this.m_Stop)
                        {
                            break;
                        }
                    }
                    // On the normal path the file and the response are closed here, before the
                    // outcome is decided below.
                    if (oFileStream != null)
                    {
                        oFileStream.Close();
                        oFileStream.Dispose();
                        oFileStream = null;
                    }
                    if (responseStream != null)
                    {
                        responseStream.Close();
                        responseStream = null;
                    }
                    if (oResponse != null)
                    {
                        oResponse.Close();
                        oResponse = null;
                    }
                    if (oRequest != null)
                    {
                        oRequest = null;
                    }
                    // Application.DoEvents lets the UI message queue run once the copy has
                    // finished.
                    Application.DoEvents();
                }
                catch (Exception ex)
                {
                    // A message containing "403" marks a forbidden response for later attempts.
                    if (!string.IsNullOrEmpty(ex.Message) && ex.Message.Contains("403"))
                    {
                        bPrevForbiddenError = true;
                    }
                    oErrorLog.Write("DoWorkContinuousVideoLive", ex.Message);
                    m_DownloadState = enumDownloadState.ErrorOccured;
                    bErrorFromDoWork = true;
                    DownloadErrorHandler(this, ex);
                    retry = true;
                    failed = true;
                }
                finally
                {
                    // The finally block repeats the cleanup so the file handle is released when
                    // the copy throws. After a normal run oFileStream is already null and nothing
                    // happens.
                    if (oFileStream != null)
                    {
                        oFileStream.Close();
                        oFileStream.Dispose();
                        oFileStream = null;
                    }
                    if (responseStream != null)
                    {
                        responseStream.Close();
                        responseStream = null;
                    }
                    if (oRequest != null)
                    {
                        oRequest = null;
                    }
                    if (oResponse != null)
                    {
                        oResponse.Close();
                        oResponse = null;
                    }
                }
                try
                {
                    // Outcome of a copy that did not throw: a user stop, a size mismatch or
                    // completion.
                    if (!failed)
                    {
                        if (this.m_Stop)
                        {
                            if (this.m_Pause)
                            {
                                this.m_DownloadState = enumDownloadState.Paused;
                            }
                            else
                            {
                                this.m_DownloadState = enumDownloadState.Stopped;
                            }
                            this.CancelledHandler(this, new EventArgs());
                            this.SaveDetail();
                            this.CleanUp();
                        }
                        else if (this.m_ReceiveSize != this.m_FileSize)
                        {
                            // If the received size and the total differ, the copy is treated as a
                            // broken connection: an error is reported and a retry requested.
                            Exception e = new Exception(this.GetCultureSpecificResourceString("VideoDownload_CheckConnection"));
                            this.m_DownloadState = enumDownloadState.ErrorOccured;
                            this.bErrorFromDoWork = true;
                            this.DownloadErrorHandler(this, e);
                            retry = true;
                            this.SaveDetail();
                            if (!this.bRetryCountLeft)
                            {
                                this.CleanUp();
                            }
                        }
                        else
                        {
                            // Reaching the end of the stream without a stop counts as a completed
                            // recording.
                            this.m_DownloadState = enumDownloadState.Completed;
                            this.CompleteHandler(this, new EventArgs());
                            this.SaveDetail();
                            this.CleanUp();
                        }
                    }
                    else
                    {
                        // After a copy that threw, the state is saved first. Cleanup follows only
                        // when retries are used up or the stream is unsupported, and then only
                        // when bRetryCountLeft is false.
                        this.SaveDetail();
                        if (this.RetryCountForError > this.MaxRetryCountForError || this.bNotSupported)
                        {
                            if (!this.bRetryCountLeft)
                            {
                                this.CleanUp();
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Errors raised while handling the outcome are treated the same way as copy
                    // errors.
                    if (!string.IsNullOrEmpty(ex.Message) && ex.Message.Contains("403"))
                    {
                        bPrevForbiddenError = true;
                    }
                    oErrorLog.Write("DoWorkContinuousVideoLive", ex.Message);
                    m_DownloadState = enumDownloadState.ErrorOccured;
                    bErrorFromDoWork = true;
                    DownloadErrorHandler(this, ex);
                    retry = true;
                    failed = true;
                    // As on the other error paths, CleanUp is held back while retries are left.
                    if (!this.bRetryCountLeft)
                    {
                        this.CleanUp();
                    }
                }
                // Reached after every outcome of an attempt that got past the early-stop check,
                // completion included. retry is true only after an error.
                RetryDownload(retry);
            }
        }

        /// <summary>
        /// Handles a page that embeds either a YouTube id, which is handed to StartDownloadYoutube,
        /// or a clip key. The key is resolved through a player service to a master playlist, one
        /// variant of it and that variant's segment list. Errors are logged and reported with the
        /// state set to ErrorOccured.
        /// </summary>
        private void StartDownloadBoxTv()
        {
            try
            {
                string title = string.Empty;
                string fileName = string.Empty;
                string youtubeId = string.Empty;
                string lowerUrl = m_Videourl;
                string sShowId = string.Empty;
                // A null m_Videourl leaves lowerUrl null, and the Contains call below throws into
                // the catch.
                if (!string.IsNullOrEmpty(lowerUrl))
                {
                    lowerUrl = lowerUrl.ToLower();
                }
                // Adds a play marker unless "play" already appears anywhere in the URL:
                // "/show?id=1" becomes "/show?id=1&play" and "/show" becomes "/show?play".
                if (!lowerUrl.Contains("play"))
                {
                    if (lowerUrl.Contains("?"))
                    {
                        m_Videourl += "&play";
                    }
                    else
                    {
                        m_Videourl += "?play";
                    }
                }
                string pageSource = GetStringFromUrl(m_Videourl, "Mozilla/5.0");
                // The ytmedia value is looked for in single quotes first, then in double quotes.
                string pattern = "'ytmedia'[ ]{0,}:[ ]{0,}'(.*?)'";
                Match match = Regex.Match(pageSource, pattern, RegexOptions.IgnoreCase);
                if (match == null || string.IsNullOrEmpty(match.Value))
                {
                    pattern = "\"ytmedia\"[ ]{0,}:[ ]{0,}\"(.*?)\"";
                    match = Regex.Match(pageSource, pattern, RegexOptions.IgnoreCase);
                }
                // A non-empty id hands the whole job over and returns. An empty id falls through
                // with no show key and ends in the no-segments error.
                if (match != null && !string.IsNullOrEmpty(match.Value))
                {
                    if (match.Groups.Count > 1)
                    {
                        youtubeId = match.Groups[1].Value;
                        if (!string.IsNullOrEmpty(youtubeId))
                        {
                            string sYoutubeUrl = "https://www.youtube.com/watch?v=" + youtubeId;
                            StartDownloadYoutube(sYoutubeUrl);
                            return;
                        }
                    }
                }
                else
                {
                    // Without ytmedia, the key comes from a {"clipId"…} fragment by a lazy match
                    // on its key":"…" value.
                    pattern = "{\"clipId\"(.*?)}";
                    Match clipMatch = Regex.Match(pageSource, pattern, RegexOptions.IgnoreCase);
                    if (clipMatch != null && !string.IsNullOrEmpty(clipMatch.Value) && clipMatch.Groups.Count > 1)
                    {
                        string clipJson = clipMatch.Groups[1].Value;
                        pattern = "key\":\"(.*?)\"";
                        Match keyMatch = Regex.Match(clipJson, pattern, RegexOptions.IgnoreCase);
                        if (keyMatch != null && !string.IsNullOrEmpty(keyMatch.Value) && keyMatch.Groups.Count > 1)
                        {
                            sShowId = keyMatch.Groups[1].Value;
                        }
                    }
                    // Fallback: the value attribute of a hidden input with id hidShowClipId, or
                    // else hidMovieClipId.
                    if (string.IsNullOrEmpty(sShowId))
                    {
                        pattern = "<input.*?id=\"hidShowClipId\".*?>";
                        Match inputMatch = Regex.Match(pageSource, pattern, RegexOptions.IgnoreCase);
                        if (inputMatch == null || string.IsNullOrEmpty(inputMatch.Value))
                        {
                            pattern = "<input.*?id=\"hidMovieClipId\".*?>";
                            inputMatch = Regex.Match(pageSource, pattern, RegexOptions.IgnoreCase);
                        }
                        if (inputMatch != null && !string.IsNullOrEmpty(inputMatch.Value))
                        {
                            string inputTag = inputMatch.Value;
                            pattern = "value=\"(.*?)\"";
                            Match valueMatch = Regex.Match(inputTag, pattern, RegexOptions.IgnoreCase);
                            if (valueMatch != null && !string.IsNullOrEmpty(valueMatch.Value) && valueMatch.Groups.Count > 1)
                            {
                                sShowId = valueMatch.Groups[1].Value;
                            }
                        }
                    }
                }
                string playlistUrl = string.Empty;
                Dictionary<int, string> segments = new Dictionary<int, string>();
                int segmentIndex = 0;
                // Everything below needs the show key; without it, segments stays empty.
                if (!string.IsNullOrEmpty(sShowId))
                {
                    pattern = "<title>(.*?)</title>";
                    Match titleMatch = Regex.Match(pageSource, pattern, RegexOptions.IgnoreCase);
                    // The title element's text is the first choice; an og:title meta tag found
                    // next replaces it.
                    if (titleMatch != null && !string.IsNullOrEmpty(titleMatch.Value) && titleMatch != null && !string.IsNullOrEmpty(titleMatch.Value) && titleMatch.Groups.Count > 1)
                    {
                        title = titleMatch.Groups[1].Value;
                    }
                    pattern = "<meta.*?property[ ]{0,1}=[ ]{0,1}('og:title'|\"og:title\").*?>";
                    titleMatch = Regex.Match(pageSource, pattern, RegexOptions.IgnoreCase);
                    if (titleMatch != null && !string.IsNullOrEmpty(titleMatch.Value))
                    {
                        string metaTag = titleMatch.Value;
                        // Group 1 includes the surrounding quote marks, so content='X' yields 'X'
                        // with its quotes; the Trim below removes them.
                        pattern = "content[ ]{0,1}=[ ]{0,1}('(.*?)'|\"(.*?)\")";
                        titleMatch = Regex.Match(metaTag, pattern, RegexOptions.IgnoreCase);
                        if (titleMatch != null && !string.IsNullOrEmpty(titleMatch.Value) && titleMatch.Groups.Count > 1)
                        {
                            title = titleMatch.Groups[1].Value;
                        }
                    }
                    if (!string.IsNullOrEmpty(title))
                    {
                        title = title.Trim(new char[]
                        {
                            '\'',
                            '"'
                        });
                        // The same byte round trip as in StartDownloadYouku: default-encoding
                        // bytes are read as UTF-8, then URL-decoded and stripped of "|".
                        byte[] bytes = Encoding.Default.GetBytes(title);
                        title = Encoding.UTF8.GetString(bytes);
                        title = DecodedUrl(title);
                        title = title.Replace("|", string.Empty);
                        title = title.Trim();
                    }
                    // The player service is queried with the show key and an empty second
                    // argument; an empty reply is requested once more.
                    string serviceUrl = string.Format("http://www.boxtv.com/services/playerhls?sk={0}", sShowId);
                    string sReferer = string.Empty;
                    string json = GetStringFromUrl(serviceUrl, sReferer);
                    if (string.IsNullOrEmpty(json))
                    {
                        json = GetStringFromUrl(serviceUrl, sReferer);
                    }
                    if (!string.IsNullOrEmpty(json))
                    {
                        object decoded = cJson.JsonDecode(json);
                        if (decoded != null)
                        {
                            Hashtable root = (Hashtable)decoded;
                            // The reply must contain video_conf.hls_auto, the master playlist URL.
                            // An image field, if present, becomes the thumbnail.
                            if (root.ContainsKey("video_conf") && root["video_conf"] != null)
                            {
                                Hashtable videoConf = (Hashtable)root["video_conf"];
                                if (videoConf.ContainsKey("hls_auto") && videoConf["hls_auto"] != null)
                                {
                                    if (videoConf.ContainsKey("image") && videoConf["image"] != null)
                                    {
                                        m_ImagePath = Convert.ToString(videoConf["image"]);
                                    }
                                    string masterUrl = Convert.ToString(videoConf["hls_auto"]);
                                    // Both playlist levels are fetched with
                                    // GetStringFromUrlTwitch.
                                    string masterPlaylist = GetStringFromUrlTwitch(masterUrl);
                                    if (!string.IsNullOrEmpty(masterPlaylist))
                                    {
                                        Dictionary<string, string> variants = new Dictionary<string, string>();
                                        string bestKey = "0";
                                        string worstKey = "5000";
                                        string[] lines = masterPlaylist.Split(new string[]
                                        {
                                            "\n"
                                        }, StringSplitOptions.None);
                                        for (int i = 0; i < lines.Length; i++)
                                        {
                                            string line = lines[i];
                                            if (!string.IsNullOrEmpty(line))
                                            {
                                                line = line.ToLower();
                                                // Variant tags are found by "resolution" in the
                                                // lowercased line. For
                                                // "#ext-x-stream-inf:bandwidth=800000,resolution=854x480"
                                                // the pattern yields height "480", and the next line
                                                // is that variant's URL.
                                                if (line.StartsWith("#") && line.Contains("resolution"))
                                                {
                                                    pattern = "resolution=(.*?)x(.*?)(\\W|$)";
                                                    Match resolutionMatch = Regex.Match(line, pattern, RegexOptions.IgnoreCase);
                                                    if (resolutionMatch != null && !string.IsNullOrEmpty(resolutionMatch.Value) && resolutionMatch.Groups.Count > 2)
                                                    {
                                                        string height = resolutionMatch.Groups[2].Value;
                                                        i++;
                                                        string variantUrl = lines[i];
                                                        // A repeated height keeps the later URL.
                                                        if (!variants.ContainsKey(height))
                                                        {
                                                            variants.Add(height, variantUrl);
                                                        }
                                                        else
                                                        {
                                                            variants[height] = variantUrl;
                                                        }
                                                        // The height must be numeric, or Convert.ToInt32
                                                        // throws into the outer catch. bestKey and
                                                        // worstKey start at "0" and "5000" so the first
                                                        // variant replaces both.
                                                        int heightValue = Convert.ToInt32(height);
                                                        if (heightValue > Convert.ToInt32(bestKey))
                                                        {
                                                            bestKey = height;
                                                        }
                                                        if (heightValue < Convert.ToInt32(worstKey))
                                                        {
                                                            worstKey = height;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        string selectedKey = string.Empty;
                                        if (string.IsNullOrEmpty(m_QualityWithoutSpace))
                                        {
                                            m_QualityWithoutSpace = m_Quality;
                                            m_QualityWithoutSpace = Regex.Replace(m_Quality, "[ ]", "");
                                        }
                                        string quality = m_QualityWithoutSpace.ToLower();
                                        // The same selection rules as StartDownloadYouku, but the
                                        // keys are raw heights. With 360, 480 and 720, bestKey is
                                        // "720" and worstKey "360", and "large" picks "480".
                                        if (variants.Count == 1 || quality == sBestAvailable)
                                        {
                                            selectedKey = bestKey;
                                        }
                                        else if (quality == "8k" || quality == "4k" || quality == "highres" || quality == "hd1080" || quality == "hd720")
                                        {
                                            selectedKey = bestKey;
                                        }
                                        else if (quality == "large")
                                        {
                                            if (variants.Count == 2)
                                            {
                                                selectedKey = bestKey;
                                            }
                                            else
                                            {
                                                // "large" picks the 480-line variant by its literal
                                                // height key when there are three or more variants,
                                                // or the best variant when none has that height.
                                                selectedKey = variants.ContainsKey("480") ? "480" : bestKey;
                                            }
                                        }
                                        else
                                        {
                                            // Any other label takes the lowest variant.
                                            selectedKey = worstKey;
                                        }
                                        // The variant URL, like the segment URLs below, is used
                                        // exactly as written in the playlist, with no scheme
                                        // rewrite.
                                        playlistUrl = variants[selectedKey];
                                        string mediaPlaylist = GetStringFromUrlTwitch(playlistUrl);
                                        lines = mediaPlaylist.Split(new string[]
                                        {
                                            "\n"
                                        }, StringSplitOptions.None);
                                        segmentIndex = 0;
                                        for (int j = 0; j < lines.Length; j++)
                                        {
                                            string segmentLine = lines[j];
                                            if (!string.IsNullOrEmpty(segmentLine))
                                            {
                                                segmentLine = segmentLine.ToLower();
                                                if (segmentLine.StartsWith("#extinf"))
                                                {
                                                    // The same #EXTINF pairing as in StartDownloadYouku:
                                                    // the next line is the segment URL, numbered from 0.
                                                    j++;
                                                    string segmentUrl = lines[j];
                                                    segments.Add(segmentIndex, segmentUrl);
                                                    segmentIndex++;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // From here the steps match the end of StartDownloadYouku: fallback title,
                // sanitised unique .mp4 name, resume handling, then state, save, start event and
                // the multipart download.
                if (segments.Count > 0)
                {
                    if (string.IsNullOrEmpty(title))
                    {
                        title = m_Videourl;
                    }
                    if (!string.IsNullOrEmpty(title))
                    {
                        fileName = HttpUtility.HtmlDecode(title);
                        m_VideoTitle = title = fileName;
                        string invalidChars = new string(Path.GetInvalidFileNameChars());
                        fileName = Regex.Replace(fileName, "[" + Regex.Escape(invalidChars) + "]", "");
                    }
                    fileName = Path.Combine(m_Location, fileName + ".mp4");
                    fileName = GetUniqueFileName(fileName);
                    m_DownloadUrl = "";
                    if (!string.IsNullOrEmpty(m_DownloadFileName) & m_Resume)
                    {
                        m_FileName = m_DownloadFileName;
                    }
                    else
                    {
                        m_FileName = m_DownloadFileName = fileName;
                    }
                    m_VideoTitle = title;
                    m_DownloadState = enumDownloadState.Downloading;
                    SaveDetail();
                    DownloadStartedHandler(this, title, m_ImagePath);
                    StartDownloadMultipartVideo(segments);
                }
                else
                {
                    m_DownloadState = enumDownloadState.ErrorOccured;
                    Exception e = new Exception(GetCultureSpecificResourceString("VideoDownload_ErrorOccured"));
                    DownloadErrorHandler(this, e);
                }
            }
            catch (Exception ex)
            {
                // Logged under StartDownloadBoxTv. This catch covers failed fetches, a non-numeric
                // height, unexpected JSON shapes and a missing playlist key.
                oErrorLog.Write("StartDownloadBoxTv", ex.Message);
                m_DownloadState = enumDownloadState.ErrorOccured;
                DownloadErrorHandler(this, ex);
            }
        }
    }
}
