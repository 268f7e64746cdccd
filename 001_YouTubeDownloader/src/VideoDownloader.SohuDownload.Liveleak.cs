/*
 * Resolves playable media URLs for two video hosts and passes them to the shared download routines
 * of the partial VideoDownloader class. DownloadFromSohu queries a JSON playback API, falling back
 * to a second endpoint, and collects one URL per segment; it then starts either a single or a
 * multipart download. StartDownloadLiveleak scrapes page markup and hands embedded YouTube links
 * to StartDownloadYoutube; otherwise it records a direct file URL in oTable and picks one by
 * quality. Both derive a title and thumbnail from meta tags, build a target name under m_Location,
 * set the shared m_ fields, call SaveDetail, raise DownloadStartedHandler and then begin transfer,
 * reporting failures through DownloadErrorHandler.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;

namespace YouTubeDownloader
{
    public partial class VideoDownloader
    {
        /// <summary>
        /// Looks up segment URLs for sVideoId through the host's JSON API, then starts the
        /// download; sSource is only searched as page markup for the title and thumbnail. Every
        /// listed segment must resolve: with three entries in "su" but only two URLs gathered, the
        /// counts differ and the error path runs instead.
        /// </summary>
        private void DownloadFromSohu(string sSource, string sVideoId)
        {
            try
            {
                string title = string.Empty;
                string fileName = string.Empty;
                // Keyed by segment position in the "su" array, so key 0 is always the first
                // segment whatever order the requests finish in.
                Dictionary<int, string> partUrls = new Dictionary<int, string>();
                string url = string.Format("https://my.tv.sohu.com/play/videonew.do?vid={0}", sVideoId);
                string source = GetStringFromUrlCallMultiple(url, "Mozilla/5.0 (Windows NT 6.1; rv:47.0) Gecko/20100101 Firefox/47.0", 2);
                // Number of entries in "su"; it stays 0 when the response lacks that array, which
                // makes the completeness check below fail.
                int partCount = 0;
                // This is a plain substring test on the raw text, so the JSON must contain
                // "status":1 with no spaces; anything else, including an empty reply, switches to
                // the second endpoint.
                if (!source.Contains("\"status\":1"))
                {
                    url = string.Format("https://hot.vrs.sohu.com/vrs_flash.action?vid={0}", sVideoId);
                    source = GetStringFromUrlCallMultiple(url, "Mozilla/5.0 (Windows NT 6.1; rv:47.0) Gecko/20100101 Firefox/47.0", 2);
                }
                if (!string.IsNullOrEmpty(source))
                {
                    // JSON objects come back as Hashtable and arrays as ArrayList, which the casts
                    // below rely on; a root of any other shape throws and lands in the catch
                    // block.
                    object decoded = cJson.JsonDecode(source);
                    if (decoded != null)
                    {
                        Hashtable info = (Hashtable)decoded;
                        string allot = string.Empty;
                        string fileParam = string.Empty;
                        // allot supplies the host for the per-segment request URLs; without it no
                        // segments are collected.
                        if (info.ContainsKey("allot") && info["allot"] != null)
                        {
                            allot = Convert.ToString(info["allot"]);
                            if (info.ContainsKey("coverImg") && info["coverImg"] != null)
                            {
                                // The API's cover image is only a default; an og:image tag in the
                                // page overrides it later.
                                m_ImagePath = Convert.ToString(info["coverImg"]);
                            }
                            if (info.ContainsKey("data") && info["data"] != null)
                            {
                                Hashtable data = (Hashtable)info["data"];
                                if (data.ContainsKey("su") && data["su"] != null)
                                {
                                    // Each entry of "su" is either an absolute URL or a value
                                    // passed as the new parameter of a per-segment request.
                                    ArrayList parts = (ArrayList)data["su"];
                                    partCount = parts.Count;
                                    for (int i = 0; i < parts.Count; i++)
                                    {
                                        object part = parts[i];
                                        // Null entries add no URL, leaving a gap that fails the
                                        // count check.
                                        if (part != null)
                                        {
                                            string partValue = Convert.ToString(part);
                                            // Built on every pass but only requested when
                                            // partValue is not already an absolute URL; allot
                                            // gives the host and partValue fills the new
                                            // parameter.
                                            string partInfoUrl = string.Format("https://{0}?prot=9&prod=flash&file={1}&new={2}&rb=1", allot, fileParam, partValue);
                                            // A value starting with http, in any case, is taken as
                                            // the segment's download URL without a further
                                            // request.
                                            if (!string.IsNullOrEmpty(partValue) && partValue.ToLower().StartsWith("http"))
                                            {
                                                partUrls.Add(i, partValue);
                                            }
                                            else
                                            {
                                                // Each relative segment costs one more API call; its
                                                // JSON reply must carry the direct URL under "url",
                                                // or the segment stays missing.
                                                string partResponse = GetStringFromUrlCallMultiple(partInfoUrl, "Mozilla/5.0 (Windows NT 6.1; rv:47.0) Gecko/20100101 Firefox/47.0", 2);
                                                if (string.IsNullOrEmpty(partResponse))
                                                {
                                                    // An empty reply stops the loop outright, so later
                                                    // segments are never fetched and the count check
                                                    // below rejects the video.
                                                    break;
                                                }
                                                object partDecoded = cJson.JsonDecode(partResponse);
                                                if (partDecoded != null)
                                                {
                                                    Hashtable partInfo = (Hashtable)partDecoded;
                                                    if (partInfo.ContainsKey("url") && partInfo["url"] != null)
                                                    {
                                                        string partUrl = Convert.ToString(partInfo["url"]);
                                                        // Dictionary.Add throws on a duplicate key, but i
                                                        // differs on every pass, so each segment is added at
                                                        // most once.
                                                        partUrls.Add(i, partUrl);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // Needs at least one URL and one per listed segment. Example: 4 entries with 4
                // resolved URLs passes; 4 entries with 3 URLs goes to the error branch even though
                // most parts are known.
                if (partUrls.Count > 0 && partCount == partUrls.Count)
                {
                    if (string.IsNullOrEmpty(title))
                    {
                        // Five patterns are tried in fixed order and the first match wins: meta
                        // name="title", meta property="title", the title element, then meta name
                        // and property "og:title". Matching ignores case and the capture stops at
                        // the first closing quote or tag.
                        string pattern = "<meta name=\"title\" content=\"(.*?)\"[ ]{0,}>";
                        Match match = Regex.Match(sSource, pattern, RegexOptions.IgnoreCase);
                        if (match == null || string.IsNullOrEmpty(match.Value))
                        {
                            match = Regex.Match(sSource, "<meta property=\"title\" content=\"(.*?)\"[ ]{0,}>", RegexOptions.IgnoreCase);
                        }
                        if (match == null || string.IsNullOrEmpty(match.Value))
                        {
                            match = Regex.Match(sSource, "<title>(.*?)</title>", RegexOptions.IgnoreCase);
                        }
                        if (match == null || string.IsNullOrEmpty(match.Value))
                        {
                            match = Regex.Match(sSource, "<meta name=\"og:title\" content=\"(.*?)\"[ ]{0,}>", RegexOptions.IgnoreCase);
                        }
                        if (match == null || string.IsNullOrEmpty(match.Value))
                        {
                            match = Regex.Match(sSource, "<meta property=\"og:title\" content=\"(.*?)\"[ ]{0,}>", RegexOptions.IgnoreCase);
                        }
                        // Group 1 holds the text between the quotes or tags.
                        if (match != null && !string.IsNullOrEmpty(match.Value) && match.Groups.Count > 1)
                        {
                            title = match.Groups[1].Value;
                            // The captured text is encoded with the system default code page and
                            // the bytes re-read as UTF-8, then passed through DecodedUrl; pipe
                            // characters are removed and outer whitespace trimmed.
                            byte[] bytes = Encoding.Default.GetBytes(title);
                            title = Encoding.UTF8.GetString(bytes);
                            title = DecodedUrl(title);
                            title = title.Replace("|", string.Empty);
                            title = title.Trim();
                        }
                    }
                    // Matches only when single spaces separate meta, the attribute and content;
                    // group 1 captures property or name, so the URL is group 2.
                    Match imageMatch = Regex.Match(sSource, "<meta\\ (property|name)=\"og:image\"\\ content=\"(.*?)\"", RegexOptions.IgnoreCase);
                    if (imageMatch != null && !string.IsNullOrEmpty(imageMatch.Value) && imageMatch.Groups.Count > 2)
                    {
                        m_ImagePath = imageMatch.Groups[2].ToString();
                    }
                    if (!string.IsNullOrEmpty(title))
                    {
                        // HTML entities are decoded before the title goes into m_VideoTitle, so
                        // the display title and the file name share the decoded text.
                        fileName = HttpUtility.HtmlDecode(title);
                        m_VideoTitle = (title = fileName);
                        string invalidChars = new string(Path.GetInvalidFileNameChars());
                        // Strips every character the platform forbids in file names. Example on
                        // Windows: "News: Day 1/2" becomes "News Day 12".
                        fileName = Regex.Replace(fileName, "[" + Regex.Escape(invalidChars) + "]", "");
                    }
                    // Segmented output is always named .mp4 with no quality suffix; with no title
                    // found the name is just ".mp4" in m_Location before GetUniqueFileName is
                    // applied.
                    fileName = Path.Combine(m_Location, fileName + ".mp4");
                    fileName = GetUniqueFileName(fileName);
                    m_DownloadUrl = "";
                    // When resuming with a stored target path, that path is kept so the partial
                    // file is continued; otherwise the new name becomes both the working and the
                    // saved file name.
                    if (!string.IsNullOrEmpty(m_DownloadFileName) & m_Resume)
                    {
                        m_FileName = m_DownloadFileName;
                    }
                    else
                    {
                        m_FileName = (m_DownloadFileName = fileName);
                    }
                    m_VideoTitle = title;
                    m_DownloadState = VideoDownloader.enumDownloadState.Downloading;
                    // With one segment the count check forces its key to be 0, so this lookup
                    // cannot miss; with several, m_DownloadUrl stays empty and the dictionary
                    // drives the download.
                    if (partUrls.Count == 1)
                    {
                        m_DownloadUrl = partUrls[0];
                    }
                    // State is saved before the start event and before any transfer, so listeners
                    // and a later resume see the chosen file name and the Downloading state.
                    SaveDetail();
                    DownloadStartedHandler(this, title, m_ImagePath);
                    // Multipart downloads return here so Start is not also called.
                    if (partUrls.Count > 1)
                    {
                        StartDownloadMultipartVideo(partUrls);
                        return;
                    }
                    Start();
                }
                else
                {
                    // Reached when neither endpoint gave a usable segment list or any segment
                    // failed to resolve.
                    m_DownloadState = VideoDownloader.enumDownloadState.ErrorOccured;
                    Exception error = new Exception(GetCultureSpecificResourceString("VideoDownload_ErrorOccured"));
                    DownloadErrorHandler(this, error);
                }
            }
            catch (Exception ex)
            {
                // Any exception, including a failed cast on an unexpected JSON shape, is logged
                // under the method name, then the error state is set, reported and saved.
                oErrorLog.Write("DownloadFromSohu", ex.Message);
                m_DownloadState = VideoDownloader.enumDownloadState.ErrorOccured;
                DownloadErrorHandler(this, ex);
                SaveDetail();
            }
        }

        /// <summary>
        /// Scrapes the page at m_Videourl for a playable file, trying in order an embedded YouTube
        /// player, a player "sources" list, the first file: entry anywhere, and a video/source tag.
        /// The URL found becomes a "large", 480 row in oTable and is then chosen by quality.
        /// </summary>
        private void StartDownloadLiveleak()
        {
            // Returns silently when ShouldContinue is false, without changing the download state.
            if (!ShouldContinue())
            {
                return;
            }
            string title = string.Empty;
            string fileName = string.Empty;
            try
            {
                // An empty page skips all parsing and goes straight to the error report at the
                // end.
                string pageSource = GetStringFromUrl(m_Videourl, string.Empty);
                if (!string.IsNullOrEmpty(pageSource))
                {
                    string videoUrl = string.Empty;
                    string videoExtension = string.Empty;
                    string mobileUrl = string.Empty;
                    string mobileExtension = string.Empty;
                    // Finds the first double-quoted string holding youtube.com after at least one
                    // non-space character, such as an iframe src.
                    string pattern = "\"([\\S]+youtube\\.com.*?)\"";
                    Match youtubeMatch = Regex.Match(pageSource, pattern, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Singleline);
                    if (youtubeMatch != null && !string.IsNullOrEmpty(youtubeMatch.Value) && youtubeMatch.Groups.Count > 1)
                    {
                        string youtubeUrl = youtubeMatch.Groups[1].Value;
                        if (!string.IsNullOrEmpty(youtubeUrl))
                        {
                            // Example: ".../embed/abc123?rel=0" yields "abc123", which becomes a
                            // watch URL handed to StartDownloadYoutube.
                            string embedPattern = "embed/(.*?)(\\?|$)";
                            string youtubeId = string.Empty;
                            Match embedMatch = Regex.Match(youtubeUrl, embedPattern, RegexOptions.IgnoreCase);
                            if (embedMatch != null && !string.IsNullOrEmpty(embedMatch.Value) && embedMatch.Groups.Count > 1)
                            {
                                youtubeId = embedMatch.Groups[1].Value;
                                string url = "https://www.youtube.com/watch?v=" + youtubeId;
                                StartDownloadYoutube(url);
                            }
                            // The method ends here whenever a non-empty YouTube link was found,
                            // even one without an embed/ part; then nothing is started and no
                            // error is raised.
                            return;
                        }
                    }
                    // Captures the bracketed list after "sources:"; the lazy match stops at the
                    // first ], so the list cannot hold nested brackets.
                    pattern = "sources:[ ]{0,}(\\[.*?\\])";
                    Match sourcesMatch = Regex.Match(pageSource, pattern, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Singleline);
                    if (sourcesMatch != null && !string.IsNullOrEmpty(sourcesMatch.Value) && sourcesMatch.Groups.Count > 1)
                    {
                        string sources = sourcesMatch.Groups[1].Value;
                        if (!string.IsNullOrEmpty(sources))
                        {
                            // Each {...} object is read on its own; the lazy match ends at the
                            // first }, so each entry must be a flat object.
                            pattern = "\\{(.*?)\\}";
                            foreach (object item in Regex.Matches(sources, pattern, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Singleline))
                            {
                                Match sourceMatch = (Match)item;
                                if (sourceMatch != null && !string.IsNullOrEmpty(sourceMatch.Value) && sourceMatch.Groups.Count > 1)
                                {
                                    string sourceText = sourceMatch.Groups[1].Value;
                                    string label = string.Empty;
                                    pattern = "label:[ ]{0,}\"(.*?)\"";
                                    Match fieldMatch = Regex.Match(sourceText, pattern, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Singleline);
                                    if (fieldMatch != null && !string.IsNullOrEmpty(fieldMatch.Value) && fieldMatch.Groups.Count > 1)
                                    {
                                        label = fieldMatch.Groups[1].Value;
                                        if (!string.IsNullOrEmpty(label))
                                        {
                                            label = label.ToLower();
                                        }
                                    }
                                    // Entries labeled "stream", in any case, are skipped; an entry
                                    // with no label is still considered.
                                    if (string.IsNullOrEmpty(label) || !(label == "stream"))
                                    {
                                        pattern = "file:[ ]{0,}\"(.*?)\"";
                                        fieldMatch = Regex.Match(sourceText, pattern, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Singleline);
                                        if (fieldMatch != null && !string.IsNullOrEmpty(fieldMatch.Value) && fieldMatch.Groups.Count > 1)
                                        {
                                            string fileUrl = fieldMatch.Groups[1].Value;
                                            if (!string.IsNullOrEmpty(fileUrl))
                                            {
                                                string fileUrlLower = fileUrl.ToLower();
                                                // RTMP URLs are never selected here; only other
                                                // schemes reach the slots below.
                                                if (!fileUrlLower.StartsWith("rtmp"))
                                                {
                                                    // Extension is guessed from the URL: "flv" if ".flv"
                                                    // appears anywhere in it, otherwise "mp4".
                                                    string sourceExtension = "mp4";
                                                    if (fileUrlLower.Contains(".flv"))
                                                    {
                                                        sourceExtension = "flv";
                                                    }
                                                    // Labels containing "mobile" fill a fallback slot,
                                                    // all others the main slot, and a later entry
                                                    // overwrites an earlier one of its kind. Example:
                                                    // [{file:"a.mp4",label:"HD"},{file:"b.flv",label:"Mobile"}]
                                                    // leaves videoUrl a.mp4 with mp4 and mobileUrl b.flv
                                                    // with flv.
                                                    if (label.Contains("mobile"))
                                                    {
                                                        mobileUrl = fileUrl;
                                                        mobileExtension = sourceExtension;
                                                    }
                                                    else
                                                    {
                                                        videoUrl = fileUrl;
                                                        videoExtension = sourceExtension;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // The mobile source is used only when no main source was found.
                    if (string.IsNullOrEmpty(videoUrl))
                    {
                        videoUrl = mobileUrl;
                        videoExtension = mobileExtension;
                    }
                    if (string.IsNullOrEmpty(videoUrl))
                    {
                        // Next fallback takes the first file: value anywhere on the page; unlike
                        // the list parsing, it does not skip rtmp URLs or "stream" entries.
                        pattern = "file:[ ]{0,}\"(.*?)\"";
                        Match fileMatch = Regex.Match(pageSource, pattern, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Singleline);
                        if (fileMatch != null && !string.IsNullOrEmpty(fileMatch.Value) && fileMatch.Groups.Count > 1)
                        {
                            videoUrl = fileMatch.Groups[1].Value;
                            if (!string.IsNullOrEmpty(videoUrl))
                            {
                                string fileExtension = "mp4";
                                if (videoUrl.ToLower().Contains(".flv"))
                                {
                                    fileExtension = "flv";
                                }
                                videoExtension = fileExtension;
                            }
                        }
                    }
                    if (string.IsNullOrEmpty(videoUrl))
                    {
                        // Last fallback: the src of the first source tag after a video tag, in
                        // either quote style; Singleline lets the match span line breaks between
                        // the tags.
                        pattern = "<video.*?<source.*?src=['|\"](.*?)['|\"]";
                        Match videoTagMatch = Regex.Match(pageSource, pattern, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Singleline);
                        if (videoTagMatch != null && !string.IsNullOrEmpty(videoTagMatch.Value) && videoTagMatch.Groups.Count > 1)
                        {
                            videoUrl = videoTagMatch.Groups[1].Value;
                            if (!string.IsNullOrEmpty(videoUrl))
                            {
                                string tagExtension = "mp4";
                                if (videoUrl.ToLower().Contains(".flv"))
                                {
                                    tagExtension = "flv";
                                }
                                videoExtension = tagExtension;
                            }
                        }
                    }
                    if (!string.IsNullOrEmpty(videoUrl))
                    {
                        // Row layout is URL, extension without dot, quality label, height; the
                        // selection below reads columns 0, 1 and 2 by position.
                        oTable.Rows.Add(new object[]
                        {
                            videoUrl,
                            videoExtension,
                            "large",
                            480
                        });
                    }
                    // The same five-pattern title search and clean-up as the segmented path, run
                    // here against the fetched page.
                    if (string.IsNullOrEmpty(title))
                    {
                        string titlePattern = "<meta name=\"title\" content=\"(.*?)\"[ ]{0,}>";
                        Match titleMatch = Regex.Match(pageSource, titlePattern, RegexOptions.IgnoreCase);
                        if (titleMatch == null || string.IsNullOrEmpty(titleMatch.Value))
                        {
                            titleMatch = Regex.Match(pageSource, "<meta property=\"title\" content=\"(.*?)\"[ ]{0,}>", RegexOptions.IgnoreCase);
                        }
                        if (titleMatch == null || string.IsNullOrEmpty(titleMatch.Value))
                        {
                            titleMatch = Regex.Match(pageSource, "<title>(.*?)</title>", RegexOptions.IgnoreCase);
                        }
                        if (titleMatch == null || string.IsNullOrEmpty(titleMatch.Value))
                        {
                            titleMatch = Regex.Match(pageSource, "<meta name=\"og:title\" content=\"(.*?)\"[ ]{0,}>", RegexOptions.IgnoreCase);
                        }
                        if (titleMatch == null || string.IsNullOrEmpty(titleMatch.Value))
                        {
                            titleMatch = Regex.Match(pageSource, "<meta property=\"og:title\" content=\"(.*?)\"[ ]{0,}>", RegexOptions.IgnoreCase);
                        }
                        if (titleMatch != null && !string.IsNullOrEmpty(titleMatch.Value) && titleMatch.Groups.Count > 1)
                        {
                            title = titleMatch.Groups[1].Value;
                            byte[] bytes = Encoding.Default.GetBytes(title);
                            title = Encoding.UTF8.GetString(bytes);
                            title = DecodedUrl(title);
                            title = title.Replace("|", string.Empty);
                            title = title.Trim();
                        }
                    }
                    // An og:image tag, if present, becomes the thumbnail passed to
                    // DownloadStartedHandler.
                    Match imageMatch = Regex.Match(pageSource, "<meta\\ (property|name)=\"og:image\"\\ content=\"(.*?)\"", RegexOptions.IgnoreCase);
                    if (imageMatch != null && !string.IsNullOrEmpty(imageMatch.Value) && imageMatch.Groups.Count > 2)
                    {
                        m_ImagePath = imageMatch.Groups[2].ToString();
                    }
                    if (!string.IsNullOrEmpty(title))
                    {
                        fileName = HttpUtility.HtmlDecode(title);
                        m_VideoTitle = (title = fileName);
                        string invalidChars = new string(Path.GetInvalidFileNameChars());
                        fileName = Regex.Replace(fileName, "[" + Regex.Escape(invalidChars) + "]", "");
                    }
                    if (oTable.Rows.Count > 0)
                    {
                        // Derived once from m_Quality by removing spaces, so "hd 720" becomes
                        // "hd720".
                        if (string.IsNullOrEmpty(m_QualityWithoutSpace))
                        {
                            m_QualityWithoutSpace = m_Quality;
                            m_QualityWithoutSpace = Regex.Replace(m_Quality, "[ ]", "");
                        }
                        string downloadUrl = string.Empty;
                        string downloadExtension = string.Empty;
                        if (oTable.Rows.Count > 0)
                        {
                            // With a single row, its URL, extension and quality are used directly
                            // whatever was requested, so the file name gets that row's label.
                            if (oTable.Rows.Count == 1)
                            {
                                downloadUrl = Convert.ToString(oTable.Rows[0].ItemArray[0]);
                                m_QualityWithoutSpace = Convert.ToString(oTable.Rows[0].ItemArray[2]);
                                downloadExtension = "." + Convert.ToString(oTable.Rows[0].ItemArray[1]);
                            }
                            else
                            {
                                string quality = m_QualityWithoutSpace.ToLower();
                                // Any of these requested qualities is looked up as "large"; others
                                // are looked up as given, and GetDownloadUrl fills
                                // downloadExtension by ref.
                                if (quality == "8k" || quality == "4k" || quality == "highres" || quality == "hd1080" || quality == "hd720" || quality == "large")
                                {
                                    downloadUrl = GetDownloadUrl(oTable, "large", ref downloadExtension);
                                }
                                else
                                {
                                    downloadUrl = GetDownloadUrl(oTable, m_QualityWithoutSpace, ref downloadExtension);
                                }
                            }
                        }
                        // When no URL matched and a QualityNotAvailable subscriber exists, the
                        // handler sees the table and may replace m_QualityWithoutSpace by ref;
                        // spaces are stripped again and the lookup retried once.
                        if (string.IsNullOrEmpty(downloadUrl) && QualityNotAvailable != null)
                        {
                            if (oTable != null && oTable.Rows.Count > 0)
                            {
                                QualityNotAvailableHandler(this, oTable, ref m_QualityWithoutSpace);
                                m_QualityWithoutSpace = Regex.Replace(m_QualityWithoutSpace, "[ ]", "");
                                downloadUrl = GetDownloadUrl(oTable, m_QualityWithoutSpace, ref downloadExtension);
                            }
                            else
                            {
                                m_DownloadState = VideoDownloader.enumDownloadState.ErrorOccured;
                                Exception error = new Exception(GetCultureSpecificResourceString("VideoDownload_ErrorOccured"));
                                DownloadErrorHandler(this, error);
                                return;
                            }
                        }
                        // Quality and extension are appended to the cleaned title. Example: title
                        // "Clip", quality "large", extension ".mp4" gives "Clip_large.mp4" under
                        // m_Location, then passed to GetUniqueFileName.
                        fileName = Path.Combine(m_Location, fileName + "_" + m_QualityWithoutSpace + downloadExtension);
                        fileName = GetUniqueFileName(fileName);
                        m_DownloadUrl = downloadUrl;
                        // Same resume rule as the segmented path: the stored file name is reused
                        // only when resuming.
                        if (!string.IsNullOrEmpty(m_DownloadFileName) & m_Resume)
                        {
                            m_FileName = m_DownloadFileName;
                        }
                        else
                        {
                            m_FileName = (m_DownloadFileName = fileName);
                        }
                        m_VideoTitle = title;
                        m_DownloadState = VideoDownloader.enumDownloadState.Downloading;
                        // Save, start event, then Start, in the same order as the segmented path.
                        SaveDetail();
                        DownloadStartedHandler(this, title, m_ImagePath);
                        Start();
                    }
                }
                // Also runs after a successful start, but then the page is non-empty and the table
                // has rows, so it fires only when the page was empty or no row was ever added.
                if (string.IsNullOrEmpty(pageSource) || oTable.Rows.Count == 0)
                {
                    m_DownloadState = VideoDownloader.enumDownloadState.ErrorOccured;
                    Exception error = new Exception(GetCultureSpecificResourceString("VideoDownload_ErrorOccured"));
                    DownloadErrorHandler(this, error);
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged under the method name, then the error state is set,
                // reported and saved.
                oErrorLog.Write("StartDownloadLiveleak", ex.Message);
                m_DownloadState = VideoDownloader.enumDownloadState.ErrorOccured;
                DownloadErrorHandler(this, ex);
                SaveDetail();
            }
        }
    }
}
