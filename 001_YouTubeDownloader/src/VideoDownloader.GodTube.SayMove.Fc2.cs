/*
 * Starts downloads for three kinds of pages that wrap or point at a video hosted elsewhere. Each
 * method fetches the page at m_Videourl and pulls a playable URL out of its HTML, or out of a
 * follow-up info request keyed by an MD5 of the video id. It then either hands the whole job to
 * another host's start method or adds rows of URL, extension and quality label to the shared
 * oTable, and m_QualityWithoutSpace chooses among those rows, with QualityNotAvailableHandler
 * consulted when no URL is found. The title and thumbnail come from meta tags, and the cleaned
 * title becomes a file name under m_Location. The download fields are set before SaveDetail,
 * DownloadStartedHandler and Start run in that order, and any exception is logged under the
 * method's name and reported as ErrorOccured.
 */
using System;
using System.Linq;
using System.Text;
using System.Net;
using System.IO;
using System.Text.RegularExpressions;
using System.Web;
using System.Windows.Forms;
using System.Data;
using System.Security.Cryptography;
using System.Linq.Expressions;

namespace YouTubeDownloader
{
    public partial class VideoDownloader
    {
        /// <summary>
        /// Fetches the site's home page and then the video page with one CookieContainer. A page
        /// with a videoid is handed to StartDownloadYoutube; otherwise each distinct setup file URL
        /// becomes an mp4/large row, and the first row of oTable is downloaded.
        /// </summary>
        private void StartDownloadGodTube()
        {
            // When ShouldContinue returns false this method returns before touching any field,
            // table row or handler.
            if (!ShouldContinue()) {
                return;
            }

            string videoTitle = string.Empty;

            string title = string.Empty;

            try {
                var cookieContainer = new CookieContainer();

                // Some sites (.eg. godtube) will not return the right response unless
                // request came from an actual site
                // So home page is being queried first to establish the cookie & referrer
                GetStringFromUrl("https://www.godtube.com", "Mozilla/5.0 (Windows NT 6.1; rv:58.0) Gecko/20100101 Firefox/58.0", false, ref cookieContainer);

                var response = GetStringFromUrl(m_Videourl, "Mozilla/5.0 (Windows NT 6.1; rv:58.0) Gecko/20100101 Firefox/58.0", false, ref cookieContainer);

                if (!string.IsNullOrEmpty(response)) {
                    // With Singleline the lazy group may cross line breaks and stops at the first
                    // closing quote, so videoid: 'abc123' gives abc123 in group 1. An unsuccessful
                    // Match has an empty Value, which is what the checks below test.
                    var pattern = "videoid:[ ]{0,}'(.*?)'";

                    Match match = Regex.Match(response, pattern, RegexOptions.IgnoreCase | RegexOptions.Multiline| RegexOptions.Singleline);

                    if (match != null && !string.IsNullOrEmpty(match.Value)) {
                        if (match.Groups.Count > 1) {
                            string youtubeVideoId = match.Groups[1].Value;

                            if (!string.IsNullOrEmpty(youtubeVideoId)) {
                                // The watch URL for the id is passed to StartDownloadYoutube, and
                                // the return skips this method's title, table and start steps
                                // entirely.
                                string youtubeUrl = "https://www.youtube.com/watch?v=" + youtubeVideoId;

                                StartDownloadYoutube(youtubeUrl);

                                return;
                            }
                        }
                    } else {
                        // Reached only when no videoid matched at all. A videoid match with an
                        // empty id falls through to title parsing without looking for setup file
                        // URLs, so no row is added for it.
                        pattern = "setup\\({file:[ ]{0,}'(.*?)'";

                        // Every setup({file: '...'} occurrence is collected, so a page with
                        // several players can add several rows.
                        foreach (Match m in Regex.Matches(response, pattern, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Singleline)) {
                            if (m != null && !string.IsNullOrEmpty(m.Value) && m.Groups.Count > 1) {
                                string url = m.Groups[1].Value;

                                // DataTable.Select takes a filter expression in which single
                                // quotes delimit the literal, so each quote in the URL is doubled:
                                // a'b becomes 'a''b'. A URL already present in oTable is not added
                                // a second time.
                                if (oTable.Select("DownloadUrl='" + url.Replace("'", "''") + "'").Length == 0) {
                                    AddToDownloadTable(oTable, url, "mp4", "large");
                                }
                            }
                        }
                    }

                    // Title sources are tried in a fixed order: the name=title meta tag, the
                    // property=title meta tag, the title element, then og:title given as name and
                    // then as property. The first non-empty match wins, and without Singleline the
                    // title element must sit on one line.
                    pattern = @"<meta name=""title"" content=""(.*?)""[ ]{0,}>";

                    match = Regex.Match(response, pattern, RegexOptions.IgnoreCase);
                    if (match == null || string.IsNullOrEmpty(match.Value)) {
                        match = Regex.Match(response, @"<meta property=""title"" content=""(.*?)""[ ]{0,}>", RegexOptions.IgnoreCase);
                    }
                    if (match == null || string.IsNullOrEmpty(match.Value)) {
                        match = Regex.Match(response, @"<title>(.*?)</title>", RegexOptions.IgnoreCase);
                    }

                    if (match == null || string.IsNullOrEmpty(match.Value)) {
                        match = Regex.Match(response, @"<meta name=""og:title"" content=""(.*?)""[ ]{0,}>", RegexOptions.IgnoreCase);
                    }

                    if (match == null || string.IsNullOrEmpty(match.Value)) {
                        match = Regex.Match(response, @"<meta property=""og:title"" content=""(.*?)""[ ]{0,}>", RegexOptions.IgnoreCase);
                    }

                    if (match != null && !string.IsNullOrEmpty(match.Value) && match.Groups.Count > 1) {
                        videoTitle = match.Groups[1].Value;

                        // Re-encoding with the default code page and decoding as UTF-8 repairs
                        // UTF-8 text that was read as single-byte text. Under Windows-1252, é
                        // arrives as Ã©, whose bytes C3 A9 decode back to é; where the default
                        // encoding is UTF-8, ordinary text comes back unchanged.
                        byte[] byteData = Encoding.Default.GetBytes(videoTitle);

                        videoTitle = Encoding.UTF8.GetString(byteData);

                        // Percent-escapes are undone before HTML entities, so a title holding
                        // "%26amp;" first becomes "&amp;" and then "&" when the entity pass runs
                        // below.
                        videoTitle = DecodedUrl(videoTitle);

                        videoTitle = HttpUtility.HtmlDecode(videoTitle);

                        // Pipe characters left after the first decode are removed from the title
                        // text itself, not only from the file name built later.
                        videoTitle = videoTitle.Replace("|", string.Empty);

                        videoTitle = videoTitle.Trim();
                    }

                    if (!string.IsNullOrEmpty(videoTitle)) {
                        // The title is HTML-decoded a second time here, so a double-encoded entity
                        // such as "&amp;amp;" ends up as "&".
                        title = HttpUtility.HtmlDecode(videoTitle);

                        m_VideoTitle = videoTitle = title;

                        // Every character the platform forbids in file names is escaped into one
                        // regex character class and removed. On Windows, A/B: C? becomes AB C.
                        // Only title, the file-name form, is stripped, while m_VideoTitle keeps
                        // the decoded text.
                        string invalidChar = new string(Path.GetInvalidFileNameChars());

                        title = Regex.Replace(title, "[" + Regex.Escape(invalidChar) + "]", "");
                    }

                    // Group 1 is the property|name alternation, so the image URL is in group 2;
                    // when no og:image tag matches, m_ImagePath keeps its previous value.
                    var matchImage = Regex.Match(response, "<meta\\ (property|name)=\"og:image\"\\ content=\"(.*?)\"", RegexOptions.IgnoreCase);
                    if (matchImage != null && !string.IsNullOrEmpty(matchImage.Value) && matchImage.Groups.Count > 2) {
                        m_ImagePath = matchImage.Groups[2].ToString();
                    }
                }

                // get the youtube download url from the table according to the requested quality
                if (oTable.Rows.Count > 0) {
                    // A missing quality is taken from m_Quality with spaces removed, so HD 720
                    // becomes HD720.
                    if (string.IsNullOrEmpty(m_QualityWithoutSpace)) {
                        m_QualityWithoutSpace = m_Quality;

                        m_QualityWithoutSpace = Regex.Replace(m_Quality, "[ ]", "");
                    }

                    string url = string.Empty;

                    string extension = string.Empty;

                    if (oTable.Rows.Count > 0) {
                        // The first row is always taken. ItemArray[0] is the URL, [1] the
                        // extension and [2] the quality label, so a row added above gives .mp4 and
                        // large, replacing whatever quality was requested.
                        url = Convert.ToString(oTable.Rows[0].ItemArray[0]);

                        m_QualityWithoutSpace = Convert.ToString(oTable.Rows[0].ItemArray[2]);

                        extension = "." + Convert.ToString(oTable.Rows[0].ItemArray[1]);
                    }

                    // ask the user for selecting the required youtube video quality
                    // since it is not available
                    if (string.IsNullOrEmpty(url) && QualityNotAvailable != null) {
                        if (oTable != null && oTable.Rows.Count > 0) {
                            QualityNotAvailableHandler(this, oTable, ref m_QualityWithoutSpace);

                            m_QualityWithoutSpace = Regex.Replace(m_QualityWithoutSpace, "[ ]", "");

                            url = GetDownloadUrl(oTable, m_QualityWithoutSpace, ref extension);
                        } else {
                            m_DownloadState = enumDownloadState.ErrorOccured;

                            Exception excpt = new Exception(GetCultureSpecificResourceString("VideoDownload_ErrorOccured"));

                            DownloadErrorHandler(this, excpt);

                            SaveDetail();

                            return;
                        }
                    }

                    // The path is m_Location joined with the cleaned title, an underscore, the
                    // quality label and the extension. Title Song, quality large and extension
                    // .mp4 give Song_large.mp4 in that folder, and GetUniqueFileName's result is
                    // what is kept.
                    title = Path.Combine(m_Location, title + "_" + m_QualityWithoutSpace + extension);

                    title = GetUniqueFileName(title);

                    m_DownloadUrl = url;

                    // When resuming with a stored file name, the earlier name is reused so the
                    // download goes back into it. Otherwise the new unique path becomes both
                    // m_FileName and m_DownloadFileName.
                    if (!string.IsNullOrEmpty(m_DownloadFileName) & m_Resume) {
                        m_FileName = m_DownloadFileName;
                    } else {
                        m_FileName = m_DownloadFileName = title;
                    }

                    m_VideoTitle = videoTitle;

                    // The state is set to Downloading before SaveDetail runs, and
                    // DownloadStartedHandler receives the title and image path before Start is
                    // called.
                    m_DownloadState = enumDownloadState.Downloading;

                    SaveDetail();

                    DownloadStartedHandler(this, videoTitle, m_ImagePath);

                    Start();
                } else {
                    // With no rows in oTable there is nothing to download, so the localized error
                    // message is raised through DownloadErrorHandler.
                    m_DownloadState = enumDownloadState.ErrorOccured;

                    Exception excpt = new Exception(GetCultureSpecificResourceString("VideoDownload_ErrorOccured"));

                    DownloadErrorHandler(this, excpt);
                }
            } catch (Exception excpt) {
                // Any exception from the requests, the regex work or the handlers is logged under
                // this method's name. The state becomes ErrorOccured, the error is reported, and
                // SaveDetail runs.
                oErrorLog.Write("StartDownloadGodTube", excpt.Message);

                m_DownloadState = enumDownloadState.ErrorOccured;
                DownloadErrorHandler(this, excpt);

                SaveDetail();
            }
        }

        /// <summary>
        /// Reads one page and gathers four lowercased snippets that may name the host the video
        /// came from. When a data-videoid is present, the host named in any snippet decides the
        /// next step, checked in the order youtube, dailymotion, veoh, video.fc2. The first three
        /// hand off to their own start methods and return; the FC2 info request and a readonly
        /// input box instead add rows that go through quality selection and Start.
        /// </summary>
        private void StartDownloadSayMove()
        {
            if (!ShouldContinue()) {
                return;
            }

            string videoTitle = string.Empty;

            string title = string.Empty;

            try {

                string cookie = string.Empty;

                // Only the page text is used; the cookie filled in through ref is not read again
                // in this method.
                string result = GetStringFromUrlAndReturnCookie(m_Videourl, string.Empty, string.Empty, ref cookie);

                if (!string.IsNullOrEmpty(result)) {
                    string source = string.Empty;

                    string videoUrlHtml = string.Empty;

                    string flashvarsParam = string.Empty;

                    string flashvarsAssignment = string.Empty;

                    // With Multiline, $ matches at a line end, so the lazy group stops at the end
                    // of the line holding video source:. Video Source: YouTube yields " youtube"
                    // after lowering, leading space included.
                    var pattern = "video\\ source:(.*?$)";

                    var match = Regex.Match(result, pattern, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Singleline);

                    if (match != null && !string.IsNullOrEmpty(match.Value) && match.Groups.Count > 1) {
                        source = match.Groups[1].Value;

                        if (!string.IsNullOrEmpty(source)) {
                            source = source.ToLower();
                        }
                    }

                    // The whole origin_link paragraph, tags included, is kept; Singleline lets it
                    // span lines up to the first </p>.
                    pattern = "<p\\ id=\"origin_link\">.*?(</p>)";

                    match = Regex.Match(result, pattern, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Singleline);
                    if (match != null && !string.IsNullOrEmpty(match.Value)) {
                        videoUrlHtml = match.Value;

                        if (!string.IsNullOrEmpty(videoUrlHtml)) {
                            videoUrlHtml = videoUrlHtml.ToLower();
                        }
                    }

                    // This pattern and the next each keep text from their start to the end of that
                    // line. Lowercasing them lets the host checks below use lowercase names only.
                    pattern = "<param\\ name=\"FlashVars\".*?$";

                    match = Regex.Match(result, pattern, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Singleline);
                    if (match != null && !string.IsNullOrEmpty(match.Value)) {
                        flashvarsParam = match.Value;

                        if (!string.IsNullOrEmpty(flashvarsParam)) {
                            flashvarsParam = flashvarsParam.ToLower();
                        }
                    }

                    pattern = "flashvars=.*?$";

                    match = Regex.Match(result, pattern, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Singleline);
                    if (match != null && !string.IsNullOrEmpty(match.Value)) {
                        flashvarsAssignment = match.Value;

                        if (!string.IsNullOrEmpty(flashvarsAssignment)) {
                            flashvarsAssignment = flashvarsAssignment.ToLower();
                        }
                    }

                    // Without a data-videoid no host check runs, and only the readonly input below
                    // can add a row.
                    pattern = @"data-videoid='(.*?)'";

                    match = Regex.Match(result, pattern, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Singleline);

                    if (match != null && !string.IsNullOrEmpty(match.Value) && match.Groups.Count > 1) {
                        var videoId = match.Groups[1].Value;

                        if (!string.IsNullOrEmpty(videoId)) {
                            var getLinkUrl = string.Empty;

                            // call respective video host download
                            if (source.Contains("youtube") || videoUrlHtml.Contains("youtube") || flashvarsParam.Contains("youtube") || flashvarsAssignment.Contains("youtube")) {
                                getLinkUrl = "https://www.youtube.com/watch?v=" + videoId;

                                StartDownloadYoutube(getLinkUrl);

                                return;
                            }

                            if (source.Contains("dailymotion") || videoUrlHtml.Contains("dailymotion") || flashvarsParam.Contains("dailymotion") || flashvarsAssignment.Contains("dailymotion")) {
                                getLinkUrl = "http://www.dailymotion.com/video/" + videoId;

                                StartDownloadDailyMotion(getLinkUrl);

                                return;
                            }

                            if (source.Contains("veoh") || videoUrlHtml.Contains("veoh") || flashvarsParam.Contains("veoh") || flashvarsAssignment.Contains("veoh")) {
                                getLinkUrl = "http://www.veoh.com/watch/" + videoId;

                                StartDownloadVeoh(getLinkUrl);

                                return;
                            }

                            if (source.Contains("video.fc2") || videoUrlHtml.Contains("video.fc2") || flashvarsParam.Contains("video.fc2") || flashvarsAssignment.Contains("video.fc2")) {
                                // The mimi parameter is the MD5 of the id with a fixed suffix
                                // appended. The format string puts that hash, argument {1}, into
                                // mimi and the id, argument {0}, into upid.
                                string mid = Program.CalculateMd5(videoId + "_FC2_SALT_PLACEHOLDER");

                                string urlFc2 = string.Format("http://video.fc2.com/ginfo.php?mimi={1}&upid={0}", videoId, mid);

                                // Response: filepath=xxx&mid=xxx
                                string responseFc2 = GetStringFromUrl(urlFc2, string.Empty, true);

                                if (!string.IsNullOrEmpty(responseFc2)) {
                                    string filepath = string.Empty;

                                    string midResult = string.Empty;

                                    // The body is split on & and each item on =, so an &amp;
                                    // separator leaves the key amp;mid, which is accepted as well.
                                    // For filepath=P&amp;mid=M the keys are filepath and amp;mid,
                                    // and each value is the text between an item's first and
                                    // second =.
                                    foreach (string item in responseFc2.Split(new string[] { "&" }, StringSplitOptions.None)) {
                                        string[] parts = item.Split(new string[] { "=" }, StringSplitOptions.None);

                                        if (parts.Length > 1 && !string.IsNullOrEmpty(parts[0])) {
                                            if (parts[0] == "filepath") {
                                                filepath = parts[1];
                                            } else if (parts[0] == "mid" || parts[0] == "amp;mid") {
                                                midResult = parts[1];
                                            } 
                                        }
                                    }

                                    // Both values must be non-empty. The row then gets URL
                                    // P?mid=M, extension mp4, quality large and a fourth value of
                                    // 480.
                                    if (!string.IsNullOrEmpty(filepath) && !string.IsNullOrEmpty(midResult)) {
                                        var finalUrl = string.Format("{0}?mid={1}", filepath, midResult);

                                        oTable.Rows.Add(finalUrl, "mp4", "large", 480);
                                    }
                                }
                            }
                        }
                    }

                    // download url in the input
                    pattern = "<input\\ readonly=\"readonly\"\\ value=\"(.*?)\"";

                    // A readonly input's value is added as another row whether or not the host
                    // checks added one, so with an FC2 row as well the table holds two rows and
                    // the multi-row branch below decides.
                    match = Regex.Match(result, pattern, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Singleline);
                    if (match != null && !string.IsNullOrEmpty(match.Value)) {
                        var getLinkUrl = string.Empty;

                        if (match.Groups.Count > 1) {
                            getLinkUrl = match.Groups[1].Value;
                        }

                        if (!string.IsNullOrEmpty(getLinkUrl)) {
                            oTable.Rows.Add(getLinkUrl, "mp4", "large", 480);
                        }
                    }

                    // Uses the same title sources in the same order as StartDownloadGodTube, but
                    // HTML entities are decoded only once, at the HtmlDecode further down, so
                    // &amp;amp; ends as &amp; here.
                    if (string.IsNullOrEmpty(videoTitle)) {
                        pattern = @"<meta name=""title"" content=""(.*?)""[ ]{0,}>";

                        match = Regex.Match(result, pattern, RegexOptions.IgnoreCase);
                        if (match == null || string.IsNullOrEmpty(match.Value)) {
                            match = Regex.Match(result, @"<meta property=""title"" content=""(.*?)""[ ]{0,}>", RegexOptions.IgnoreCase);
                        }
                        if (match == null || string.IsNullOrEmpty(match.Value)) {
                            match = Regex.Match(result, @"<title>(.*?)</title>", RegexOptions.IgnoreCase);
                        }

                        if (match == null || string.IsNullOrEmpty(match.Value)) {
                            match = Regex.Match(result, @"<meta name=""og:title"" content=""(.*?)""[ ]{0,}>", RegexOptions.IgnoreCase);
                        }

                        if (match == null || string.IsNullOrEmpty(match.Value)) {
                            match = Regex.Match(result, @"<meta property=""og:title"" content=""(.*?)""[ ]{0,}>", RegexOptions.IgnoreCase);
                        }

                        if (match != null && !string.IsNullOrEmpty(match.Value) && match.Groups.Count > 1) {
                            videoTitle = match.Groups[1].Value;

                            byte[] byteData = Encoding.Default.GetBytes(videoTitle);

                            videoTitle = Encoding.UTF8.GetString(byteData);

                            videoTitle = DecodedUrl(videoTitle);

                            videoTitle = videoTitle.Replace("|", string.Empty);

                            videoTitle = videoTitle.Trim();
                        }
                    }

                    // Group 2 holds the image URL; without an og:image tag m_ImagePath keeps its
                    // previous value.
                    var matchImage = Regex.Match(result, "<meta\\ (property|name)=\"og:image\"\\ content=\"(.*?)\"", RegexOptions.IgnoreCase);
                    if (matchImage != null && !string.IsNullOrEmpty(matchImage.Value) && matchImage.Groups.Count > 2) {
                        m_ImagePath = matchImage.Groups[2].ToString();
                    }

                    if (!string.IsNullOrEmpty(videoTitle)) {
                        title = HttpUtility.HtmlDecode(videoTitle);

                        m_VideoTitle = videoTitle = title;

                        string invalidChar = new string(Path.GetInvalidFileNameChars());

                        // Only title, the file-name form, loses characters that are invalid in
                        // file names; videoTitle and m_VideoTitle keep them.
                        title = Regex.Replace(title, "[" + Regex.Escape(invalidChar) + "]", "");
                    }
                }

                // get the youtube download url from the table according to the requested quality
                if (oTable.Rows.Count > 0) {
                    // A missing quality is taken from m_Quality with spaces removed.
                    if (string.IsNullOrEmpty(m_QualityWithoutSpace)) {
                        m_QualityWithoutSpace = m_Quality;

                        m_QualityWithoutSpace = Regex.Replace(m_Quality, "[ ]", "");
                    }

                    string url = string.Empty;

                    string extension = string.Empty;

                    if (oTable.Rows.Count > 0) {
                        // A single row is used as it is, whatever quality was requested. With
                        // several rows, a request for 8k, 4k, highres, hd1080, hd720 or large
                        // (case ignored) asks GetDownloadUrl for large, the label every row added
                        // in this method carries. Any other request is looked up by its own label.
                        if (oTable.Rows.Count == 1) {
                            url = Convert.ToString(oTable.Rows[0].ItemArray[0]);

                            m_QualityWithoutSpace = Convert.ToString(oTable.Rows[0].ItemArray[2]);

                            extension = "." + Convert.ToString(oTable.Rows[0].ItemArray[1]);
                        } else {
                            // get download the highest available quality since user will know which one it is after the html is parsed
                            string checkQuality = m_QualityWithoutSpace.ToLower();

                            if (checkQuality == "8k" || checkQuality == "4k" || checkQuality == "highres" || checkQuality == "hd1080" || checkQuality == "hd720" || checkQuality == "large") {
                                url = GetDownloadUrl(oTable, "large", ref extension);
                            } else {
                                url = GetDownloadUrl(oTable, m_QualityWithoutSpace, ref extension);
                            }
                        }
                    }

                    // ask the user for selecting the required youtube video quality
                    // since it is not available
                    if (string.IsNullOrEmpty(url) && QualityNotAvailable != null) {
                        if (oTable != null && oTable.Rows.Count > 0) {
                            // The handler can change the label through ref; spaces are removed
                            // before the second lookup, which also fills extension.
                            QualityNotAvailableHandler(this, oTable, ref m_QualityWithoutSpace);

                            m_QualityWithoutSpace = Regex.Replace(m_QualityWithoutSpace, "[ ]", "");

                            url = GetDownloadUrl(oTable, m_QualityWithoutSpace, ref extension);
                        } else {
                            m_DownloadState = enumDownloadState.ErrorOccured;

                            Exception excpt = new Exception(GetCultureSpecificResourceString("VideoDownload_ErrorOccured"));

                            DownloadErrorHandler(this, excpt);

                            return;
                        }
                    }

                    // Builds location, title, underscore, quality and extension, then takes the
                    // unique name GetUniqueFileName returns.
                    title = Path.Combine(m_Location, title + "_" + m_QualityWithoutSpace + extension);

                    title = GetUniqueFileName(title);

                    m_DownloadUrl = url;

                    // On resume with a stored file name, that name is kept; otherwise the new
                    // unique path is stored in both fields.
                    if (!string.IsNullOrEmpty(m_DownloadFileName) & m_Resume) {
                        m_FileName = m_DownloadFileName;
                    } else {
                        m_FileName = m_DownloadFileName = title;
                    }

                    m_VideoTitle = videoTitle;

                    // The state becomes Downloading before SaveDetail, and the started handler
                    // runs before Start.
                    m_DownloadState = enumDownloadState.Downloading;

                    SaveDetail();

                    DownloadStartedHandler(this, videoTitle, m_ImagePath);

                    Start();
                } else {
                    // An empty oTable is reported as the localized download error.
                    m_DownloadState = enumDownloadState.ErrorOccured;

                    Exception excpt = new Exception(GetCultureSpecificResourceString("VideoDownload_ErrorOccured"));

                    DownloadErrorHandler(this, excpt);
                }
            } catch (Exception excpt) {
                // Exceptions are logged under this method's name, turned into ErrorOccured,
                // reported, and followed by SaveDetail.
                oErrorLog.Write("StartDownloadSayMove", excpt.Message);

                m_DownloadState = enumDownloadState.ErrorOccured;
                DownloadErrorHandler(this, excpt);

                SaveDetail();
            }
        }

        /// <summary>
        /// Takes the id from the content/ segment of m_Videourl rather than from the page and asks
        /// the info service for a file path and mid, adding one mp4/large row. The fetched page
        /// supplies only the title and the image.
        /// </summary>
        private void StartDownloadVideofc2()
        {
            if (!ShouldContinue()) {
                return;
            }

            string videoTitle = string.Empty;

            string title = string.Empty;

            try {
                string cookie = string.Empty;

                // An empty page response skips id parsing as well, so no row is added, and unless
                // oTable already holds rows the error branch runs.
                string result = GetStringFromUrlAndReturnCookie(m_Videourl, string.Empty, string.Empty, ref cookie);

                if (!string.IsNullOrEmpty(result)) {
                    string source = string.Empty;

                    // content/ID
                    var pattern = "content/(.*?)(/|\\?|$)";

                    // The id runs from content/ to the next /, ? or line end, so
                    // content/ABC123?x=1 gives ABC123.
                    var match = Regex.Match(m_Videourl, pattern, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Singleline);

                    if (match != null && !string.IsNullOrEmpty(match.Value) && match.Groups.Count > 1) {
                        source = match.Groups[1].Value;
                    }

                    if (!string.IsNullOrEmpty(source)) {
                        // The trimmed id is the text that is both hashed and sent as upid.
                        source = source.Trim();

                        // The mimi value is the MD5 of the id with a fixed suffix appended, and
                        // the format string places it in mimi and the id in upid.
                        string mid = Program.CalculateMd5(source + "_FC2_SALT_PLACEHOLDER");

                        string urlFc2 = string.Format("http://video.fc2.com/ginfo.php?mimi={1}&upid={0}", source, mid);

                        // Response: filepath=xxx&mid=xxx
                        string responseFc2 = GetStringFromUrl(urlFc2, string.Empty, true);

                        if (!string.IsNullOrEmpty(responseFc2)) {
                            string filepath = string.Empty;

                            string midResult = string.Empty;

                            // Items are split on & and then on =, and the amp;mid key covers an
                            // &amp; separator; each value is the text between an item's first and
                            // second =.
                            foreach (string item in responseFc2.Split(new string[] { "&" }, StringSplitOptions.None)) {
                                string[] parts = item.Split(new string[] { "=" }, StringSplitOptions.None);

                                if (parts.Length > 1 && !string.IsNullOrEmpty(parts[0])) {
                                    if (parts[0] == "filepath") {
                                        filepath = parts[1];
                                    } else if (parts[0] == "mid" || parts[0] == "amp;mid") {
                                        midResult = parts[1];
                                    } 
                                }
                            }

                            // A row is added only when both filepath and mid were found, giving
                            // URL P?mid=M with mp4, large and 480.
                            if (!string.IsNullOrEmpty(filepath) && !string.IsNullOrEmpty(midResult)) {
                                var finalUrl = string.Format("{0}?mid={1}", filepath, midResult);

                                oTable.Rows.Add(finalUrl, "mp4", "large", 480);
                            }
                        }
                    }

                    // Same title sources and order as in StartDownloadSayMove, with a single HTML
                    // decode further down.
                    if (string.IsNullOrEmpty(videoTitle)) {
                        pattern = @"<meta name=""title"" content=""(.*?)""[ ]{0,}>";

                        match = Regex.Match(result, pattern, RegexOptions.IgnoreCase);
                        if (match == null || string.IsNullOrEmpty(match.Value)) {
                            match = Regex.Match(result, @"<meta property=""title"" content=""(.*?)""[ ]{0,}>", RegexOptions.IgnoreCase);
                        }
                        if (match == null || string.IsNullOrEmpty(match.Value)) {
                            match = Regex.Match(result, @"<title>(.*?)</title>", RegexOptions.IgnoreCase);
                        }

                        if (match == null || string.IsNullOrEmpty(match.Value)) {
                            match = Regex.Match(result, @"<meta name=""og:title"" content=""(.*?)""[ ]{0,}>", RegexOptions.IgnoreCase);
                        }

                        if (match == null || string.IsNullOrEmpty(match.Value)) {
                            match = Regex.Match(result, @"<meta property=""og:title"" content=""(.*?)""[ ]{0,}>", RegexOptions.IgnoreCase);
                        }

                        if (match != null && !string.IsNullOrEmpty(match.Value) && match.Groups.Count > 1) {
                            videoTitle = match.Groups[1].Value;

                            byte[] byteData = Encoding.Default.GetBytes(videoTitle);

                            videoTitle = Encoding.UTF8.GetString(byteData);

                            videoTitle = DecodedUrl(videoTitle);

                            videoTitle = videoTitle.Replace("|", string.Empty);

                            videoTitle = videoTitle.Trim();
                        }
                    }

                    // The image URL is group 2; without an og:image tag m_ImagePath is left as it
                    // was.
                    var matchImage = Regex.Match(result, "<meta\\ (property|name)=\"og:image\"\\ content=\"(.*?)\"", RegexOptions.IgnoreCase);
                    if (matchImage != null && !string.IsNullOrEmpty(matchImage.Value) && matchImage.Groups.Count > 2) {
                        m_ImagePath = matchImage.Groups[2].ToString();
                    }

                    if (!string.IsNullOrEmpty(videoTitle)) {
                        title = HttpUtility.HtmlDecode(videoTitle);

                        m_VideoTitle = videoTitle = title;

                        string invalidChar = new string(Path.GetInvalidFileNameChars());

                        // Strips characters that are invalid in file names from title only;
                        // m_VideoTitle keeps the decoded text.
                        title = Regex.Replace(title, "[" + Regex.Escape(invalidChar) + "]", "");
                    }
                }

                // get the youtube download url from the table according to the requested quality
                if (oTable.Rows.Count > 0) {
                    if (string.IsNullOrEmpty(m_QualityWithoutSpace)) {
                        m_QualityWithoutSpace = m_Quality;

                        m_QualityWithoutSpace = Regex.Replace(m_Quality, "[ ]", "");
                    }

                    string url = string.Empty;

                    string extension = string.Empty;

                    if (oTable.Rows.Count > 0) {
                        // One row is used directly. With several rows, any high-quality request
                        // maps to large, and other labels are looked up as given.
                        if (oTable.Rows.Count == 1) {
                            url = Convert.ToString(oTable.Rows[0].ItemArray[0]);

                            m_QualityWithoutSpace = Convert.ToString(oTable.Rows[0].ItemArray[2]);

                            extension = "." + Convert.ToString(oTable.Rows[0].ItemArray[1]);
                        } else {
                            // get download the highest available quality since user will know which one it is after the html is parsed
                            string checkQuality = m_QualityWithoutSpace.ToLower();

                            if (checkQuality == "8k" || checkQuality == "4k" || checkQuality == "highres" || checkQuality == "hd1080" || checkQuality == "hd720" || checkQuality == "large") {
                                url = GetDownloadUrl(oTable, "large", ref extension);
                            } else {
                                url = GetDownloadUrl(oTable, m_QualityWithoutSpace, ref extension);
                            }
                        }
                    }

                    // ask the user for selecting the required youtube video quality
                    // since it is not available
                    if (string.IsNullOrEmpty(url) && QualityNotAvailable != null) {
                        if (oTable != null && oTable.Rows.Count > 0) {
                            // The user's choice comes back through ref, loses its spaces, and is
                            // then looked up by GetDownloadUrl.
                            QualityNotAvailableHandler(this, oTable, ref m_QualityWithoutSpace);

                            m_QualityWithoutSpace = Regex.Replace(m_QualityWithoutSpace, "[ ]", "");

                            url = GetDownloadUrl(oTable, m_QualityWithoutSpace, ref extension);
                        } else {
                            m_DownloadState = enumDownloadState.ErrorOccured;

                            Exception excpt = new Exception(GetCultureSpecificResourceString("VideoDownload_ErrorOccured"));

                            DownloadErrorHandler(this, excpt);

                            return;
                        }
                    }

                    // The unique path built from location, title, quality and extension becomes
                    // the file name unless a resume reuses the stored one.
                    title = Path.Combine(m_Location, title + "_" + m_QualityWithoutSpace + extension);

                    title = GetUniqueFileName(title);

                    m_DownloadUrl = url;

                    if (!string.IsNullOrEmpty(m_DownloadFileName) & m_Resume) {
                        m_FileName = m_DownloadFileName;
                    } else {
                        m_FileName = m_DownloadFileName = title;
                    }

                    m_VideoTitle = videoTitle;

                    // Downloading is set and saved before the started handler runs and Start
                    // begins the transfer.
                    m_DownloadState = enumDownloadState.Downloading;

                    SaveDetail();

                    DownloadStartedHandler(this, videoTitle, m_ImagePath);

                    Start();
                } else {
                    // No rows means no URL was produced, so the localized error is reported.
                    m_DownloadState = enumDownloadState.ErrorOccured;

                    Exception excpt = new Exception(GetCultureSpecificResourceString("VideoDownload_ErrorOccured"));

                    DownloadErrorHandler(this, excpt);
                }
            } catch (Exception excpt) {
                // Exceptions are logged under this method's name, set ErrorOccured, are reported,
                // and are followed by SaveDetail.
                oErrorLog.Write("StartDownloadVideofc2", excpt.Message);

                m_DownloadState = enumDownloadState.ErrorOccured;
                DownloadErrorHandler(this, excpt);

                SaveDetail();
            }
        }
    }
}
