/*
 * Turns a video page link into a direct media URL and then starts the shared download machinery of
 * VideoDownloader. Each method fetches a JSON description of the video into the shared strSource
 * field and walks the decoded Hashtable/ArrayList tree. It maps each media height to a quality
 * label and appends rows to the shared oTable. Both methods then work out a title, pick one row by
 * the requested quality, build a unique file path, then save state, raise the started event and
 * call Start. The second method may instead hand off to StartDownloadYoutube, and every failure
 * ends in ErrorOccured plus DownloadErrorHandler.
 */
using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Web;
using System.Data;
using System.Text.RegularExpressions;
using System.Text;

namespace YouTubeDownloader
{
    public partial class VideoDownloader
    {
        /// <summary>
        /// Runs in two phases, each with its own catch: first the JSON is fetched into strSource,
        /// then it is parsed and the download is started. Rows found here are appended to the
        /// shared oTable, which this method does not clear, so earlier rows still count toward the
        /// row totals below.
        /// </summary>
        void StartDownloadBliptv()
        {
            // When ShouldContinue() is false the method leaves before any request, log entry or
            // state change.
            if (!ShouldContinue())
            {
                return;
            }
            string videoTitle = string.Empty;
            HttpWebRequest oHttpWebRequest = null;
            HttpWebResponse oHttpWebResponse = null;
            try
            {
                // The JSON variant is asked for by appending a query to the page URL, so "…/clip"
                // becomes "…/clip?skin=json&no_wrap=1".
                oHttpWebRequest = (HttpWebRequest)HttpWebRequest.Create(string.Format("{0}?skin=json&no_wrap=1", m_Videourl));
                oHttpWebRequest.UserAgent = "Mozilla/5.0";
                // Setting Proxy to null in the else branch sends the request directly, without
                // even the system default proxy; with m_UseProxy the host m_Address and port
                // m_Port are used.
                if (m_UseProxy)
                {
                    WebProxy oProxy = new WebProxy(m_Address, m_Port);
                    oHttpWebRequest.Proxy = oProxy;
                }
                else { oHttpWebRequest.Proxy = null; }

                // Called on the request's Address before GetResponse, so it acts on the URI before
                // anything is sent.
                Program.DoNotUnEscape(oHttpWebRequest.Address);

                // GetResponse throws on connection failures and on error status codes, and each of
                // those lands in the catch below.
                oHttpWebResponse = (HttpWebResponse)oHttpWebRequest.GetResponse();
                // The whole body is kept in the field strSource because both the JSON walk and the
                // meta-tag regexes further down read it from there.
                strSource = new StreamReader(oHttpWebResponse.GetResponseStream(), Encoding.Default).ReadToEnd();
            }
            catch (Exception exp)
            {
                // This log tag marks a failed fetch, while the tag in the final catch marks a
                // failure during parsing, so the log shows which phase broke.
                oErrorLog.Write(@"StartDownloadBliptv|DownloadString", exp.Message);

                m_DownloadState = enumDownloadState.ErrorOccured;

                DownloadErrorHandler(this, exp);

                // SaveDetail runs after the state is set so that the saved record shows
                // ErrorOccured.
                SaveDetail();

                return;
            }
            try
            {
                // If the state already reads ErrorOccured, for instance from an earlier failure
                // recorded on this instance, nothing is parsed and no event is raised.
                if (m_DownloadState == enumDownloadState.ErrorOccured) return;

                string title = string.Empty;
                if (!string.IsNullOrEmpty(strSource))
                {
                    // The result is cast straight to Hashtable, and nested values to Hashtable or
                    // ArrayList; a body of any other shape throws InvalidCastException, which the
                    // final catch reports.
                    var values = cJson.JsonDecode(strSource);
                    if (values != null)
                    {
                        Hashtable valueHashtable = (Hashtable)values;
                        if (valueHashtable.ContainsKey(@"Post") && valueHashtable[@"Post"] != null)
                        {
                            Hashtable PostHashtable = (Hashtable)valueHashtable[@"Post"];
                            if (PostHashtable.ContainsKey(@"title") && PostHashtable[@"title"] != null)
                            {
                                title = Convert.ToString(PostHashtable[@"title"]);
                            }

                            if (PostHashtable.ContainsKey(@"additionalMedia") && PostHashtable[@"additionalMedia"] != null)
                            {
                                // Every entry in additionalMedia is a candidate; an entry is kept
                                // only when it has a non-empty url and a height above zero.
                                ArrayList blipMedia = (ArrayList)PostHashtable[@"additionalMedia"];
                                for (int i = 0; i < blipMedia.Count; i++)
                                {
                                    Hashtable blipMediaHashtable = (Hashtable)blipMedia[i];
                                    string mediaUrl = string.Empty;
                                    string extension = string.Empty;
                                    int mediaHeight = 0;
                                    if (blipMediaHashtable.ContainsKey(@"url") && blipMediaHashtable[@"url"] != null)
                                    {
                                        mediaUrl = Convert.ToString(blipMediaHashtable[@"url"]);
                                    }
                                    if (blipMediaHashtable.ContainsKey(@"extension") && blipMediaHashtable[@"extension"] != null)
                                    {
                                        extension = Convert.ToString(blipMediaHashtable[@"extension"]);
                                    }
                                    if (blipMediaHashtable.ContainsKey(@"media_height") && blipMediaHashtable[@"media_height"] != null)
                                    {
                                        // Convert.ToInt32 throws on a height that is not numeric.
                                        // The outer catch then logs it and raises the error event.
                                        mediaHeight = Convert.ToInt32(blipMediaHashtable[@"media_height"]);
                                    }

                                    if (!string.IsNullOrEmpty(mediaUrl) && mediaHeight > 0)
                                    {
                                        if (mediaUrl.Contains(@"?"))
                                        {
                                            // The current year is appended as a showplayer
                                            // parameter, joined with & when the URL already has a
                                            // query and with ? otherwise, so "a.mp4" becomes
                                            // "a.mp4?showplayer=" followed by the year.
                                            mediaUrl = mediaUrl + @"&showplayer=" + DateTime.Now.Year.ToString();
                                        }
                                        else
                                        {
                                            mediaUrl = mediaUrl + @"?showplayer=" + DateTime.Now.Year.ToString();
                                        }

                                        string videoResolution = string.Empty;
                                        // Heights map to labels by strict lower bounds: 720 gives
                                        // hd720, 721 to 1080 give hd1080, 1081 to 1440 give
                                        // highres, and 2161 or more give 8k.
                                        if (mediaHeight > 2160)
                                        {
                                            videoResolution = @"8k";
                                        }
                                        else if (mediaHeight > 1440)
                                        {
                                            videoResolution = @"4k";
                                        }
                                        else if (mediaHeight > 1080)
                                        {
                                            videoResolution = @"highres";
                                        }
                                        else if (mediaHeight > 720)
                                        {
                                            videoResolution = @"hd1080";
                                        }
                                        else if (mediaHeight > 480)
                                        {
                                            videoResolution = @"hd720";
                                        }
                                        else if (mediaHeight > 360)
                                        {
                                            videoResolution = @"large";
                                        }
                                        else if (mediaHeight > 240)
                                        {
                                            videoResolution = @"medium";
                                        }
                                        else if (mediaHeight > 0)
                                        {
                                            videoResolution = @"small";
                                        }
                                        else
                                        {
                                            videoResolution = string.Empty;
                                        }
                                        // Only labels that are keys of oResolutionValue get a row,
                                        // so a label missing there drops that media entry
                                        // silently.
                                        if (oResolutionValue.ContainsKey(videoResolution))
                                        {
                                            // Each row holds the URL, the extension and the label;
                                            // the single-row branch below reads them back as
                                            // ItemArray[0], [1] and [2].
                                            AddToDownloadTable(oTable, mediaUrl, extension, videoResolution);
                                        }
                                    }
                                }

                            }

                            // The main media entry is handled after the additional ones and adds
                            // its row to the same table, so the same video can appear in several
                            // qualities.
                            if (PostHashtable.ContainsKey(@"media") && PostHashtable[@"media"] != null)
                            {
                                Hashtable mediaHashtable = (Hashtable)PostHashtable[@"media"];
                                string mediaUrl = string.Empty;
                                string mediauploadurl = string.Empty;
                                int mediaHeight = 0;
                                if (mediaHashtable.ContainsKey(@"url") && mediaHashtable[@"url"] != null)
                                {
                                    mediaUrl = Convert.ToString(mediaHashtable[@"url"]);
                                }
                                if (mediaHashtable.ContainsKey(@"mimeType") && mediaHashtable[@"mimeType"] != null)
                                {
                                    // The mimeType string is read here, and the extension is
                                    // derived from it further down.
                                    mediauploadurl = Convert.ToString(mediaHashtable[@"mimeType"]);
                                }
                                if (mediaHashtable.ContainsKey(@"height") && mediaHashtable[@"height"] != null)
                                {
                                    mediaHeight = Convert.ToInt32(mediaHashtable[@"height"]);
                                }

                                if (!string.IsNullOrEmpty(mediaUrl) && mediaHeight > 0)
                                {
                                    if (mediaUrl.Contains(@"?"))
                                    {
                                        mediaUrl = mediaUrl + @"&showplayer=" + DateTime.Now.Year.ToString();
                                    }
                                    else
                                    {
                                        mediaUrl = mediaUrl + @"?showplayer=" + DateTime.Now.Year.ToString();
                                    }

                                    // The pattern captures everything after "video/" to the end,
                                    // so a mimeType of "video/mp4" yields "mp4"; when there is no
                                    // such prefix nothing is captured.
                                    string extension = GetMatchedValue(mediauploadurl, @"video/(.*?)$");

                                    string mediauploaduse = string.Empty;
                                    // Same height-to-label ladder as for additionalMedia, so a
                                    // main entry 1080 pixels high is labelled hd1080.
                                    if (mediaHeight > 2160)
                                    {
                                        mediauploaduse = @"8k";
                                    }
                                    else if (mediaHeight > 1440)
                                    {
                                        mediauploaduse = @"4k";
                                    }
                                    else if (mediaHeight > 1080)
                                    {
                                        mediauploaduse = @"highres";
                                    }
                                    else if (mediaHeight > 720)
                                    {
                                        mediauploaduse = @"hd1080";
                                    }
                                    else if (mediaHeight > 480)
                                    {
                                        mediauploaduse = @"hd720";
                                    }
                                    else if (mediaHeight > 360)
                                    {
                                        mediauploaduse = @"large";
                                    }
                                    else if (mediaHeight > 240)
                                    {
                                        mediauploaduse = @"medium";
                                    }
                                    else if (mediaHeight > 0)
                                    {
                                        mediauploaduse = @"small";
                                    }
                                    else
                                    {
                                        mediauploaduse = string.Empty;
                                    }

                                    if (oResolutionValue.ContainsKey(mediauploaduse))
                                    {
                                        AddToDownloadTable(oTable, mediaUrl, extension, mediauploaduse);
                                    }
                                }
                            }
                        }
                    }
                }

                // Meta-tag fallbacks run only when the JSON gave no title; they search strSource
                // as plain text whatever it contains.
                if (string.IsNullOrEmpty(title))
                {
                    string pattern = "<meta name=\"title\" content=\"(.*?)\"[ ]{0,}>";
                    Match arrMatch = Regex.Match(strSource, pattern, RegexOptions.IgnoreCase);
                    // Regex.Match returns a match object even on failure, with an empty Value, so
                    // the Value check is what stands for success here.
                    if (arrMatch != null && !string.IsNullOrEmpty(arrMatch.Value) && arrMatch.Groups.Count > 1)
                    {
                        title = arrMatch.Groups[1].Value;
                        // The text is turned back into bytes with Encoding.Default and read again
                        // as UTF-8, undoing the Default decoding applied when the body was read.
                        byte[] arrTitleBytes = Encoding.Default.GetBytes(title);
                        title = Encoding.UTF8.GetString(arrTitleBytes);
                        title = DecodedUrl(title);
                        // Pipe characters are removed and the result is trimmed, after the text
                        // has passed through DecodedUrl.
                        title = title.Replace("|", string.Empty);
                        title = title.Trim();
                    }

                    if (string.IsNullOrEmpty(title))
                    {
                        // The og:title fallback applies the same cleanup except for the byte
                        // re-decoding step.
                        pattern = "<meta name=\"og:title\" content=\"(.*?)\"[ ]{0,}>";
                        arrMatch = Regex.Match(strSource, pattern, RegexOptions.IgnoreCase);
                        if (arrMatch != null && !string.IsNullOrEmpty(arrMatch.Value) && arrMatch.Groups.Count > 1)
                        {
                            title = arrMatch.Groups[1].Value;
                            title = DecodedUrl(title);
                            title = title.Replace("|", string.Empty);
                            title = title.Trim();
                        }
                    }
                }

                if (!string.IsNullOrEmpty(title))
                {
                    // HTML entities are decoded first, so "Tom &amp; Jerry" becomes "Tom & Jerry";
                    // m_VideoTitle keeps this readable form.
                    videoTitle = HttpUtility.HtmlDecode(title);
                    m_VideoTitle = title = videoTitle;
                    // Only the copy used for the file name loses characters that are invalid in
                    // file names; on Windows "A/B: C" becomes "AB C".
                    string regexSearch = new string(Path.GetInvalidFileNameChars());
                    videoTitle = Regex.Replace(videoTitle, "[" + Regex.Escape(regexSearch) + "]", "");
                }
                // When no row was collected, an error is reported in the else branch below.
                if (oTable.Rows.Count > 0)
                {
                    // The requested quality is computed from m_Quality only once, with spaces
                    // removed, so "hd 720" becomes "hd720"; a value set earlier is kept.
                    if (string.IsNullOrEmpty(m_QualityWithoutSpace))
                    {
                        m_QualityWithoutSpace = m_Quality;
                        m_QualityWithoutSpace = Regex.Replace(m_Quality, "[ ]", "");
                    }
                    string downloadUrl = string.Empty;
                    string extention = string.Empty;

                    if (oTable.Rows.Count > 0)
                    {
                        // With exactly one row that row wins whatever was asked, and
                        // m_QualityWithoutSpace takes the row's label so the file name shows the
                        // real quality.
                        if (oTable.Rows.Count == 1)
                        {
                            downloadUrl = Convert.ToString(oTable.Rows[0].ItemArray[0]);
                            m_QualityWithoutSpace = Convert.ToString(oTable.Rows[0].ItemArray[2]);
                            // The dot is added here because the stored extension has none, so
                            // "mp4" becomes ".mp4".
                            extention = "." + Convert.ToString(oTable.Rows[0].ItemArray[1]);
                        }
                        else
                        {
                            string downloadQuality = m_QualityWithoutSpace.ToLower();
                            // After lowercasing, a request for 8k, 4k, highres or hd1080 is looked
                            // up as hd1080; "4K", for example, fetches the hd1080 row.
                            if (downloadQuality == "8k" ||
                                downloadQuality == "4k" ||
                                downloadQuality == "highres" ||
                                downloadQuality == "hd1080")
                            {
                                downloadUrl = GetDownloadUrl(oTable, "hd1080", ref extention);
                            }
                            else
                            {
                                // GetDownloadUrl gets the quality to look for and fills extention
                                // through the ref parameter.
                                downloadUrl = GetDownloadUrl(oTable, m_QualityWithoutSpace, ref extention);
                            }
                        }
                    }

                    // Only when a listener is attached to QualityNotAvailable is the user asked to
                    // choose; without one the code goes on with the URL as it stands.
                    if (string.IsNullOrEmpty(downloadUrl) && QualityNotAvailable != null)
                    {
                        if (oTable != null && oTable.Rows.Count > 0)
                        {
                            // The handler receives the whole table and can replace
                            // m_QualityWithoutSpace through the ref parameter; spaces are stripped
                            // from its choice again.
                            QualityNotAvailableHandler(this, oTable, ref m_QualityWithoutSpace);
                            m_QualityWithoutSpace = Regex.Replace(m_QualityWithoutSpace, "[ ]", "");

                            string downloadQuality = m_QualityWithoutSpace.ToLower();
                            // In this second lookup only highres and hd1080 are mapped to hd1080;
                            // any other choice is looked up exactly as given.
                            if (downloadQuality == "highres" ||
                                downloadQuality == "hd1080")
                            {
                                downloadUrl = GetDownloadUrl(oTable, "hd1080", ref extention);
                            }
                            else
                            {
                                downloadUrl = GetDownloadUrl(oTable, m_QualityWithoutSpace, ref extention);
                            }
                        }
                        else
                        {
                            // This branch sets the error state and leaves without calling
                            // SaveDetail.
                            m_DownloadState = enumDownloadState.ErrorOccured;

                            Exception exp = new Exception(GetCultureSpecificResourceString("VideoDownload_ErrorOccured"));

                            DownloadErrorHandler(this, exp);

                            return;
                        }
                    }
                    // The path is built as location, title, underscore, quality, extension, so a
                    // title "Clip" at hd720 gives "Clip_hd720.mp4", which GetUniqueFileName then
                    // adjusts.
                    videoTitle = Path.Combine(m_Location, videoTitle + "_" + m_QualityWithoutSpace + extention);
                    videoTitle = GetUniqueFileName(videoTitle);
                    m_DownloadUrl = downloadUrl;

                    // With a stored file name and m_Resume both set, the earlier file name is
                    // reused so a resumed download writes to the same file; the single & evaluates
                    // both operands.
                    if (!string.IsNullOrEmpty(m_DownloadFileName) & m_Resume)
                    {
                        this.m_FileName = m_DownloadFileName;
                    }
                    else
                    {
                        // Otherwise the new unique path becomes both the working file name and the
                        // remembered download file name.
                        this.m_FileName = this.m_DownloadFileName = videoTitle;
                    }

                    m_VideoTitle = title;
                    // State is set to Downloading and saved before listeners hear of the start and
                    // before Start() runs, so both see the final URL, file name and state.
                    m_DownloadState = enumDownloadState.Downloading;
                    SaveDetail();
                    DownloadStartedHandler(this, title, m_ImagePath);
                    Start();
                }
                else
                {
                    // An empty table means no media passed the height and oResolutionValue checks,
                    // which is reported as a general error from the resource strings.
                    m_DownloadState = enumDownloadState.ErrorOccured;

                    Exception exp = new Exception(GetCultureSpecificResourceString("VideoDownload_ErrorOccured"));

                    DownloadErrorHandler(this, exp);
                }
            }
            catch (Exception exp)
            {
                // Any exception from parsing, casting, number conversion or the start sequence
                // ends here: it is logged, the state is set to ErrorOccured, and it is reported
                // and saved.
                oErrorLog.Write(@"StartDownloadBliptv", exp.Message);
                m_DownloadState = enumDownloadState.ErrorOccured;
                DownloadErrorHandler(this, exp);
                SaveDetail();
            }
        }

        /// <summary>
        /// Follows the same two-phase pattern as the method above, but it looks the video up
        /// through an API by id. It keeps only the matching result, can delegate to the YouTube
        /// path, and also reads a thumbnail into m_ImagePath.
        /// </summary>
        void StartDownloadBlinkx()
        {
            if (!ShouldContinue())
            {
                return;
            }
            string videoTitle = string.Empty;
            HttpWebRequest oHttpWebRequest = null;
            HttpWebResponse oHttpWebResponse = null;
            string VideoId = string.Empty;
            try
            {
                string pattern = "blinkx.com/.*?/(.*?)$";
                Match arrMatch = Regex.Match(m_Videourl, pattern, RegexOptions.IgnoreCase | RegexOptions.Singleline);
                if (arrMatch != null && !string.IsNullOrEmpty(arrMatch.Value) && arrMatch.Groups.Count > 1)
                {
                    VideoId = arrMatch.Groups[1].Value;
                }
                // When the pattern does not match, VideoId stays empty and the request is still
                // sent with an empty video parameter.
                oHttpWebRequest = (HttpWebRequest)HttpWebRequest.Create(string.Format("https://apib4.blinkx.com/api.php?action=play_video&video={0}&num_results=0", VideoId));
                oHttpWebRequest.UserAgent = "Mozilla/5.0";
                if (m_UseProxy)
                {
                    WebProxy oProxy = new WebProxy(m_Address, m_Port);
                    oHttpWebRequest.Proxy = oProxy;
                }
                else { oHttpWebRequest.Proxy = null; }

                Program.DoNotUnEscape(oHttpWebRequest.Address);

                oHttpWebResponse = (HttpWebResponse)oHttpWebRequest.GetResponse();
                // The response body goes into strSource, and it is read later both as JSON and by
                // the meta-tag regexes.
                strSource = new StreamReader(oHttpWebResponse.GetResponseStream(), Encoding.Default).ReadToEnd();
            }
            catch (Exception exp)
            {
                oErrorLog.Write(@"StartDownloadBlinkx|DownloadString", exp.Message);

                m_DownloadState = enumDownloadState.ErrorOccured;

                DownloadErrorHandler(this, exp);

                SaveDetail();

                return;
            }
            try
            {
                if (m_DownloadState == enumDownloadState.ErrorOccured) return;

                string title = string.Empty;
                if (!string.IsNullOrEmpty(strSource))
                {
                    var values = cJson.JsonDecode(strSource);
                    if (values != null)
                    {
                        Hashtable valueHashtable = (Hashtable)values;
                        if (valueHashtable.ContainsKey(@"api") && valueHashtable[@"api"] != null)
                        {
                            Hashtable apiHashtable = (Hashtable)valueHashtable[@"api"];
                            if (apiHashtable.ContainsKey(@"results") && apiHashtable[@"results"] != null)
                            {
                                // Each element of results is cast to Hashtable; an element of any
                                // other type throws, and the final catch reports it.
                                foreach (Hashtable results in (ArrayList)apiHashtable[@"results"])
                                {
                                    // Only the result whose _id equals VideoId, compared as exact
                                    // case-sensitive strings, is used; all others are skipped.
                                    if (!results.ContainsKey(@"_id") || results[@"_id"] == null ||
                                        Convert.ToString(results[@"_id"]) != VideoId)
                                    {
                                        continue;
                                    }

                                    string mediahost = string.Empty;
                                    if (results.ContainsKey(@"host") && results[@"host"] != null)
                                    {
                                        mediahost = Convert.ToString(results[@"host"]);
                                    }
                                    if (!string.IsNullOrEmpty(mediahost))
                                    {
                                        mediahost = mediahost.ToLower();
                                        // The host is compared case-insensitively, so "YouTube",
                                        // "youtube" or "YOUTUBE" all take this branch.
                                        if (mediahost == "YouTube".ToLower())
                                        {
                                            string hostUid = string.Empty;
                                            if (results.ContainsKey(@"host_uid") && results[@"host_uid"] != null)
                                            {
                                                hostUid = Convert.ToString(results[@"host_uid"]);
                                                if (!string.IsNullOrEmpty(hostUid))
                                                {
                                                    hostUid = hostUid.Trim();
                                                }
                                                if (!string.IsNullOrEmpty(hostUid))
                                                {
                                                    string yurl = "https://www.youtube.com/watch?v=" + hostUid;
                                                    StartDownloadYoutube(yurl);
                                                    return;
                                                }
                                            }
                                        }
                                    }

                                    // A YouTube result with a missing or blank host_uid falls
                                    // through to here and is handled like any other result.
                                    if (results.ContainsKey(@"title") && results[@"title"] != null)
                                    {
                                        title = Convert.ToString(results[@"title"]);
                                    }

                                    if (results.ContainsKey(@"media") && results[@"media"] != null)
                                    {
                                        foreach (Hashtable mediaHashTable in (ArrayList)results[@"media"])
                                        {
                                            string mediatype = string.Empty;
                                            if (mediaHashTable.ContainsKey(@"type") && mediaHashTable[@"type"] != null)
                                            {
                                                mediatype = Convert.ToString(mediaHashTable[@"type"]);
                                            }
                                            if (!string.IsNullOrEmpty(mediatype))
                                            {
                                                // The type is lowercased so "MP4" counts as mp4, and
                                                // this lowercased type is what becomes the file
                                                // extension in the table row.
                                                mediatype = mediatype.ToLower();
                                            }
                                            // Media of any type other than flv or mp4 are ignored.
                                            if (mediatype == "flv" || mediatype == "mp4")
                                            {
                                                string mediaUrl = string.Empty;
                                                int mediaHeight = 0;
                                                if (mediaHashTable.ContainsKey(@"link") && mediaHashTable[@"link"] != null)
                                                {
                                                    mediaUrl = Convert.ToString(mediaHashTable[@"link"]);
                                                }
                                                if (mediaHashTable.ContainsKey(@"h") && mediaHashTable[@"h"] != null)
                                                {
                                                    // The height comes from the key "h"; a missing or
                                                    // null value stays 0 and the entry is skipped below.
                                                    mediaHeight = Convert.ToInt32(mediaHashTable[@"h"]);
                                                }

                                                if (!string.IsNullOrEmpty(mediaUrl) && mediaHeight > 0)
                                                {
                                                    string videoResolution = string.Empty;
                                                    // This ladder tops out at hd1080, so a 2160-pixel
                                                    // source is still labelled hd1080, and 721 or more
                                                    // always gives hd1080.
                                                    if (mediaHeight > 720)
                                                    {
                                                        videoResolution = @"hd1080";
                                                    }
                                                    else if (mediaHeight > 480)
                                                    {
                                                        videoResolution = @"hd720";
                                                    }
                                                    else if (mediaHeight > 360)
                                                    {
                                                        videoResolution = @"large";
                                                    }
                                                    else if (mediaHeight > 240)
                                                    {
                                                        videoResolution = @"medium";
                                                    }
                                                    else if (mediaHeight > 0)
                                                    {
                                                        videoResolution = @"small";
                                                    }
                                                    else
                                                    {
                                                        videoResolution = string.Empty;
                                                    }
                                                    if (oResolutionValue.ContainsKey(videoResolution))
                                                    {
                                                        AddToDownloadTable(oTable, mediaUrl, mediatype, videoResolution);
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

                // Title fallbacks run exactly as in the method above, reading strSource when the
                // matched result had no title.
                if (string.IsNullOrEmpty(title))
                {
                    string pattern = "<meta name=\"title\" content=\"(.*?)\"[ ]{0,}>";
                    Match arrMatch = Regex.Match(strSource, pattern, RegexOptions.IgnoreCase);
                    if (arrMatch != null && !string.IsNullOrEmpty(arrMatch.Value) && arrMatch.Groups.Count > 1)
                    {
                        title = arrMatch.Groups[1].Value;
                        byte[] arrTitleBytes = Encoding.Default.GetBytes(title);
                        title = Encoding.UTF8.GetString(arrTitleBytes);
                        title = DecodedUrl(title);
                        title = title.Replace("|", string.Empty);
                        title = title.Trim();
                    }

                    if (string.IsNullOrEmpty(title))
                    {
                        pattern = "<meta name=\"og:title\" content=\"(.*?)\"[ ]{0,}>";
                        arrMatch = Regex.Match(strSource, pattern, RegexOptions.IgnoreCase);
                        if (arrMatch != null && !string.IsNullOrEmpty(arrMatch.Value) && arrMatch.Groups.Count > 1)
                        {
                            title = arrMatch.Groups[1].Value;
                            title = DecodedUrl(title);
                            title = title.Replace("|", string.Empty);
                            title = title.Trim();
                        }
                    }
                }

                if (!string.IsNullOrEmpty(title))
                {
                    videoTitle = HttpUtility.HtmlDecode(title);
                    m_VideoTitle = title = videoTitle;
                    string regexSearch = new string(Path.GetInvalidFileNameChars());
                    videoTitle = Regex.Replace(videoTitle, "[" + Regex.Escape(regexSearch) + "]", "");
                }

                {
                    // Matches og:image given with either property or name; group 1 holds that
                    // attribute name, so the URL comes from group 2.
                    Match arrMatch = Regex.Match(strSource, @"<meta\ (property|name)=""og:image""\ content=""(.*?)""", RegexOptions.IgnoreCase);
                    if (arrMatch != null && !string.IsNullOrEmpty(arrMatch.Value) && arrMatch.Groups.Count > 2)
                    {
                        // m_ImagePath is only replaced when a tag is found; otherwise its earlier
                        // value is passed on to DownloadStartedHandler.
                        m_ImagePath = arrMatch.Groups[2].ToString();
                    }
                }

                if (oTable.Rows.Count > 0)
                {
                    if (string.IsNullOrEmpty(m_QualityWithoutSpace))
                    {
                        m_QualityWithoutSpace = m_Quality;
                        m_QualityWithoutSpace = Regex.Replace(m_Quality, "[ ]", "");
                    }
                    string downloadUrl = string.Empty;
                    string extention = string.Empty;

                    if (oTable.Rows.Count > 0)
                    {
                        if (oTable.Rows.Count == 1)
                        {
                            downloadUrl = Convert.ToString(oTable.Rows[0].ItemArray[0]);
                            m_QualityWithoutSpace = Convert.ToString(oTable.Rows[0].ItemArray[2]);
                            extention = "." + Convert.ToString(oTable.Rows[0].ItemArray[1]);
                        }
                        else
                        {
                            string downloadQuality = m_QualityWithoutSpace.ToLower();
                            // Unlike the method above, only highres and hd1080 are turned into
                            // hd1080 here, so a request for 8k or 4k is looked up under its own
                            // name.
                            if (downloadQuality == "highres" ||
                                downloadQuality == "hd1080")
                            {
                                downloadUrl = GetDownloadUrl(oTable, "hd1080", ref extention);
                            }
                            else
                            {
                                downloadUrl = GetDownloadUrl(oTable, m_QualityWithoutSpace, ref extention);
                            }
                        }
                    }

                    if (string.IsNullOrEmpty(downloadUrl) && QualityNotAvailable != null)
                    {
                        if (oTable != null && oTable.Rows.Count > 0)
                        {
                            // After the user picks a quality, it is looked up as given with spaces
                            // removed, with no mapping to hd1080.
                            QualityNotAvailableHandler(this, oTable, ref m_QualityWithoutSpace);
                            m_QualityWithoutSpace = Regex.Replace(m_QualityWithoutSpace, "[ ]", "");
                            downloadUrl = GetDownloadUrl(oTable, m_QualityWithoutSpace, ref extention);
                        }
                        else
                        {
                            m_DownloadState = enumDownloadState.ErrorOccured;

                            Exception exp = new Exception(GetCultureSpecificResourceString("VideoDownload_ErrorOccured"));

                            DownloadErrorHandler(this, exp);

                            return;
                        }
                    }
                    // The path combines location, cleaned title, quality and extension, as in the
                    // method above, and is then made unique.
                    videoTitle = Path.Combine(m_Location, videoTitle + "_" + m_QualityWithoutSpace + extention);
                    videoTitle = GetUniqueFileName(videoTitle);
                    m_DownloadUrl = downloadUrl;

                    // Resume keeps the stored file name; the single & means both sides are
                    // evaluated.
                    if (!string.IsNullOrEmpty(m_DownloadFileName) & m_Resume)
                    {
                        this.m_FileName = m_DownloadFileName;
                    }
                    else
                    {
                        this.m_FileName = this.m_DownloadFileName = videoTitle;
                    }

                    // The order stays the same as above: state, SaveDetail, the started event,
                    // then Start().
                    m_VideoTitle = title;
                    m_DownloadState = enumDownloadState.Downloading;
                    SaveDetail();
                    DownloadStartedHandler(this, title, m_ImagePath);
                    Start();
                }
                else
                {
                    // No usable flv or mp4 row was found for the matching result, so a general
                    // error is raised.
                    m_DownloadState = enumDownloadState.ErrorOccured;

                    Exception exp = new Exception(GetCultureSpecificResourceString("VideoDownload_ErrorOccured"));

                    DownloadErrorHandler(this, exp);
                }
            }
            catch (Exception exp)
            {
                // The log tag separates parse-phase failures from fetch failures, which use the
                // "|DownloadString" tag.
                oErrorLog.Write(@"StartDownloadBlinkx", exp.Message);
                m_DownloadState = enumDownloadState.ErrorOccured;
                DownloadErrorHandler(this, exp);
                SaveDetail();
            }
        }
    }
}
