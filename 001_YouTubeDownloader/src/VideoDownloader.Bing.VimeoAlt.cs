/*
 * Turns a video page URL from two hosts into a direct media URL and starts the download through
 * the class's shared pipeline. The Bing path fetches m_Videourl and either hands the first
 * iframe's src to StartDownload, or scrapes the title, thumbnail and a videofiles array into
 * oTable rows. The Vimeo path fetches the page, finds a player config URL, downloads that JSON and
 * turns its h264 or progressive entries into oTable rows. Both paths then choose a row through
 * GetDownloadUrl and consult the QualityNotAvailable handler when nothing matches. They then build
 * a unique file name under m_Location, set m_DownloadUrl, m_FileName and the state, call
 * SaveDetail and then Start, while failures set ErrorOccured and raise DownloadErrorHandler.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using System.Windows.Forms;
using YouTubeDownloader;
namespace YouTubeDownloader
{
    public partial class VideoDownloader
    {
        #region Download Video Bing
        /// <summary>
        /// Runs in two stages: the first try only fetches the page into strSource, and the second
        /// parses it. A failure in either stage is logged, marks the download as ErrorOccured,
        /// notifies listeners and calls SaveDetail, so a failed item keeps a stored state.
        /// </summary>
        private void StartDownloadBing()
        {
            try
            {
                HttpWebRequest request = null;
                HttpWebResponse response = null;
                request = (HttpWebRequest)WebRequest.Create(m_Videourl);
                // With m_UseProxy set, the request goes through m_Address:m_Port. Otherwise Proxy
                // is set to null, which makes the request skip any default system proxy instead of
                // inheriting it.
                if (m_UseProxy)
                {
                    WebProxy myProxy = new WebProxy(m_Address, m_Port);
                    request.Proxy = myProxy;
                }
                else
                {
                    request.Proxy = null;
                }
                Program.DoNotUnEscape(request.Address);
                request.UserAgent = "Mozilla/5.0 Gecko/20100101 Firefox/124.0";
                response = (HttpWebResponse)request.GetResponse();
                // The whole body is read as one string in the system default encoding. The title
                // handling below depends on that choice when it re-decodes the text as UTF-8.
                strSource = new System.IO.StreamReader(response.GetResponseStream(), System.Text.Encoding.Default).ReadToEnd();
            }
            catch (Exception exDownloadError)
            {
                // The fetch failed, so there is nothing to parse. Returning here keeps the second
                // stage from running on a stale or empty strSource.
                oErrorLog.Write("StartDownloadBing|DownloadString", exDownloadError.Message);
                m_DownloadState = enumDownloadState.ErrorOccured;
                DownloadErrorHandler(this, exDownloadError);
                SaveDetail();
                return;
            }
            try
            {
                // Guards against a state already set to ErrorOccured, for example by a handler
                // that ran while the page was being fetched.
                if (m_DownloadState == enumDownloadState.ErrorOccured) return;
                string strvideotitle = string.Empty;
                string pattern = "<iframe.*?</iframe>";
                // Singleline lets one iframe span several lines, and the lazy .*? stops at the
                // first closing tag, so each iframe is matched on its own.
                MatchCollection iframeRegexs = Regex.Matches(strSource, pattern, RegexOptions.Singleline | RegexOptions.IgnoreCase | RegexOptions.Multiline);
                if ((iframeRegexs != null && iframeRegexs.Count > 0))
                {
                    // Only the first non-empty iframe is examined. If it has a src, the download
                    // is redirected to it; if it has none, the break on the same path ends the
                    // loop, and scraping continues on this page.
                    foreach (Match iframeRegex in iframeRegexs)
                    {
                        if (((iframeRegex != null)
                                    && !string.IsNullOrEmpty(iframeRegex.Value)))
                        {
                            string iframeValue = iframeRegex.Value;
                            string inStrIframe = iframeValue;
                            if (!string.IsNullOrEmpty(inStrIframe))
                            {
                                inStrIframe = inStrIframe.ToLower();
                            }
                            pattern = "src=\"(.*?)\"";
                            Match iframeSrc = Regex.Match(iframeValue, pattern, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Singleline);
                            if (((iframeSrc != null)
                                        && (!string.IsNullOrEmpty(iframeSrc.Value)
                                        && (iframeSrc.Groups.Count > 1))))
                            {
                                string iframeSrcValue = iframeSrc.Groups[1].Value;
                                // The src can be protocol-relative or otherwise partial, so
                                // MakeValidUrl is applied before the value replaces m_Videourl.
                                // StartDownload then dispatches again on the embedded player URL,
                                // and the return stops all further Bing parsing.
                                iframeSrcValue = MakeValidUrl(iframeSrcValue);
                                m_Videourl = iframeSrcValue;
                                StartDownload();
                                return;
                            }
                            break;
                        }
                    }
                }
                //Collecting Title
                Match regexTitle = Regex.Match(strSource, "<meta name=\"title\" content=\"(.*?)\"[ ]{0,}(>|/>)", RegexOptions.IgnoreCase);
                string title = string.Empty;
                if (((regexTitle != null)
                            && !string.IsNullOrEmpty(regexTitle.Value)))
                {
                    // HtmlDecode turns entities such as &amp; into characters. The page was read
                    // with Encoding.Default, so the title is converted back to those bytes and
                    // decoded again as UTF-8, which restores multi-byte characters that the first
                    // read split apart.
                    title = HttpUtility.HtmlDecode(regexTitle.Groups[1].ToString());
                    byte[] bytes = Encoding.Default.GetBytes(title);
                    title = Encoding.UTF8.GetString(bytes);
                    // Every character that Path.GetInvalidFileNameChars reports is escaped and
                    // placed in one character class, so each one is removed and the title can be
                    // used as a file name.
                    string invalidChars = Regex.Escape(new string(Path.GetInvalidFileNameChars()));
                    title = Regex.Replace(title, "[" + invalidChars + "]", "");
                    m_VideoTitle = strvideotitle = title;
                }
                //Collecting Thumbnail path
                regexTitle = Regex.Match(strSource, "<meta property=\"og:image\" content=\"(.*?)\"[ ]{0,}(>|/>)", RegexOptions.IgnoreCase);
                if (((regexTitle != null)
                            && !string.IsNullOrEmpty(regexTitle.Value)))
                {
                    this.m_ImagePath = regexTitle.Groups[1].ToString();
                }
                // Entities are decoded across the whole page first so the videofiles literal can
                // be matched as plain text. The pattern needs at least one space after the colon
                // and captures the bracketed array lazily, up to the first ].
                string strResponse = HttpUtility.HtmlDecode(strSource);
                pattern = "videofiles:[ ]{1,}(\\[.*?])";
                MatchCollection mc = Regex.Matches(strResponse, pattern, RegexOptions.IgnoreCase);
                string videofilesValue = string.Empty;
                string videofileValArray = string.Empty;
                // When the page holds several videofiles arrays, each match overwrites the
                // previous one, so the last non-empty capture is the one parsed.
                foreach (Match m in mc)
                {
                    if (((m != null)
                                && !string.IsNullOrEmpty(m.Value)))
                    {
                        videofilesValue = m.Value;
                        if (((m.Groups.Count > 1)
                                    && !string.IsNullOrEmpty(m.Groups[1].Value)))
                        {
                            videofileValArray = m.Groups[1].Value;
                        }
                    }
                }
                if (!string.IsNullOrEmpty(videofileValArray))
                {
                    // Every backslash-x escape followed by two hex digits in the array text is
                    // handed to MatchEvaluter for replacement before the individual objects are
                    // split out.
                    videofileValArray = Regex.Replace(videofileValArray, "\\\\x([0-9a-f][0-9a-f])", new MatchEvaluator(this.MatchEvaluter), RegexOptions.IgnoreCase);
                }
                if (!string.IsNullOrEmpty(videofileValArray))
                {
                    // Each object is matched from {formatCode: lazily to its first closing brace,
                    // so an entry is expected to hold no nested braces. IgnoreCase lets the
                    // lowercase sub-pattern below match formatCode.
                    pattern = "{formatCode:.*?}";
                    MatchCollection videofilesMC = Regex.Matches(videofileValArray, pattern, RegexOptions.IgnoreCase);
                    foreach (Match videofilesRegex in videofilesMC)
                    {
                        if (((videofilesRegex != null)
                                    && !string.IsNullOrEmpty(videofilesRegex.Value)))
                        {
                            string videofilesMatchValue = videofilesRegex.Value;
                            // The sub-pattern expects fields in the fixed order formatcode, url,
                            // width, height, bitrate, each followed by at least one space, with
                            // the url in single quotes. For example, {formatCode: 104, url:
                            // 'a/b.mp4', width: 640, height: 360, bitrate: 800} yields groups 104,
                            // a/b.mp4, 640, 360 and 800.
                            pattern = "{formatcode:[ ]{1,}(.*?),[ ]{1,}url:[ ]{1,}'(.*?)',[ ]{1,}width:[ ]{1,}(.*?),[ ]{1,}height:[ ]{1,}(.*?),[ ]{1,}bitrate:[ ]{1,}(.*?)\\}";
                            Match videofilesSubRegex = Regex.Match(videofilesMatchValue, pattern, RegexOptions.IgnoreCase);
                            if (((videofilesSubRegex != null)
                                        && !string.IsNullOrEmpty(videofilesSubRegex.Value)))
                            {
                                string formatcode = videofilesSubRegex.Groups[1].Value;
                                string videoUrl = videofilesSubRegex.Groups[2].Value;
                                // The URL is unescaped a second time on its own, in case the
                                // earlier pass over the whole array left \xNN sequences inside it.
                                videoUrl = Regex.Replace(videoUrl, "\\\\x([0-9a-f][0-9a-f])", new MatchEvaluator(this.MatchEvaluter), RegexOptions.IgnoreCase);
                                string width = videofilesSubRegex.Groups[3].Value;
                                string height = videofilesSubRegex.Groups[4].Value;
                                string bitrate = videofilesSubRegex.Groups[5].Value;
                                // The extension is taken from the URL text and its leading dot is
                                // removed, so b.mp4 gives "mp4" for the second column.
                                string strExtension = Path.GetExtension(videoUrl);
                                strExtension = strExtension.TrimStart('.');
                                // Only format codes that are keys of oResolutionValueBing become
                                // rows, and their mapped label fills the resolution column. A code
                                // that is not numeric makes Convert.ToInt32 throw, which the outer
                                // catch turns into a download error.
                                if (oResolutionValueBing.ContainsKey(Convert.ToInt32(formatcode)))
                                {
                                    oTable.Rows.Add(videoUrl, strExtension, oResolutionValueBing[Convert.ToInt32(formatcode)], Convert.ToInt32(formatcode));
                                }
                            }
                        }
                    }
                    // The requested quality is normalised only once by removing spaces, so "hd
                    // 720" becomes "hd720". A value that is already set, for example from an
                    // earlier attempt, is kept as it is.
                    if (string.IsNullOrEmpty(this.m_QualityWithoutSpace))
                    {
                        this.m_QualityWithoutSpace = this.m_Quality;
                        this.m_QualityWithoutSpace = Regex.Replace(this.m_Quality, "[ ]", "");
                    }
                    // Single quotes are doubled so the quality cannot end the DataTable filter
                    // literal early. For example, hd'720 becomes the filter
                    // VideoResolution='hd''720'.
                    DataRow[] resDataRow = oTable.Select("VideoResolution='" + (m_QualityWithoutSpace ?? string.Empty).Replace("'", "''") + "'");
                    {
                        string downloadUrl = string.Empty;
                        {
                            string downloadUrlExtension = string.Empty;
                            if (resDataRow != null)
                            {
                                downloadUrl = GetDownloadUrl(oTable, m_QualityWithoutSpace, ref downloadUrlExtension);
                            }
                            // If no URL was found for the requested quality, subscribers to
                            // QualityNotAvailable receive the table and the quality by ref, so
                            // they can choose another label. That label is stripped of spaces and
                            // looked up again.
                            if ((string.IsNullOrEmpty(downloadUrl)
                                        && (QualityNotAvailable != null)))
                            {
                                if (((this.oTable != null)
                                            && (this.oTable.Rows.Count > 0)))
                                {
                                    QualityNotAvailableHandler(this, this.oTable, ref this.m_QualityWithoutSpace);
                                    this.m_QualityWithoutSpace = Regex.Replace(this.m_QualityWithoutSpace, "[ ]", "");
                                    downloadUrl = GetDownloadUrl(oTable, m_QualityWithoutSpace, ref downloadUrlExtension);
                                }
                                else
                                {
                                    m_DownloadState = enumDownloadState.ErrorOccured;
                                    System.Exception ex = new System.Exception(GetCultureSpecificResourceString("VideoDownload_ErrorOccured"));
                                    DownloadErrorHandler(this, ex);
                                    return;
                                }
                            }
                            // The file name is the title, an underscore, the quality and the
                            // extension from GetDownloadUrl. For example, "My Clip" at hd720 with
                            // ".mp4" becomes "My Clip_hd720.mp4" inside m_Location, made unique by
                            // GetUniqueFileName.
                            title = title + "_" + m_QualityWithoutSpace + downloadUrlExtension;
                            title = GetUniqueFileName(Path.Combine(this.m_Location, title));
                            m_DownloadUrl = downloadUrl;
                            // When resuming with a stored m_DownloadFileName, that path is reused
                            // so the download continues into the same file. Otherwise the new
                            // unique name is stored in both fields.
                            if ((!string.IsNullOrEmpty(m_DownloadFileName) & m_Resume))
                            {
                                this.m_FileName = m_DownloadFileName;
                            }
                            else
                            {
                                m_FileName = m_DownloadFileName = title;
                            }
                            m_VideoTitle = strvideotitle;
                            // The state is set to Downloading and SaveDetail runs before listeners
                            // are told and Start is called, so the stored record already shows the
                            // active download when the transfer begins.
                            m_DownloadState = enumDownloadState.Downloading;
                            SaveDetail();
                            DownloadStartedHandler(this, strvideotitle, this.m_ImagePath);
                            Start();
                        }
                    }
                }
                else
                {
                    // Reached when no videofiles array was found on the page, which leaves nothing
                    // to choose from.
                    m_DownloadState = enumDownloadState.ErrorOccured;
                    System.Exception ex1 = new System.Exception(GetCultureSpecificResourceString("VideoDownload_ErrorOccured"));
                    DownloadErrorHandler(this, ex1);
                }
            }
            catch (Exception exDownloadStartDownloadBing)
            {
                oErrorLog.Write("StartDownloadBing", exDownloadStartDownloadBing.Message);
                m_DownloadState = enumDownloadState.ErrorOccured;
                DownloadErrorHandler(this, exDownloadStartDownloadBing);
                SaveDetail();
            }
        }
        #endregion
        #region Download Video Vimeo
        /// <summary>
        /// Follows the same two-stage pattern as the Bing path. The first try downloads the page
        /// and then the player config JSON into strSource, and the second try decodes that JSON
        /// into oTable rows and starts the download.
        /// </summary>
        private void StartDownloadVimeo_currentworking()
        {
            // Group 1 is the URL up to the first ? or the end of the line. For example, a URL
            // ending in /12345?t=1 gives a group without the query, and splitting it on slashes
            // with empties removed leaves 12345 as the last piece, which becomes videoId.
            string pattern = "(http(s){0,1}.*?)(\\?|$)";
            Match mPlayerUrl = Regex.Match(m_Videourl, pattern, RegexOptions.IgnoreCase | RegexOptions.Multiline);
            string videoId = string.Empty;
            string sHdUrl = string.Empty;
            string sMobileUrl = string.Empty;
            string sSdUrl = string.Empty;
            string sFileName = string.Empty;
            if (((mPlayerUrl != null)
                        && !string.IsNullOrEmpty(mPlayerUrl.Value)))
            {
                if (mPlayerUrl.Groups.Count > 1)
                {
                    try
                    {
                        HttpWebRequest request = null;
                        HttpWebResponse response = null;
                        request = (HttpWebRequest)WebRequest.Create(m_Videourl);
                        if (m_UseProxy)
                        {
                            WebProxy myProxy = new WebProxy(m_Address, m_Port);
                            request.Proxy = myProxy;
                        }
                        else
                        {
                            request.Proxy = null;
                        }
                        Program.DoNotUnEscape(request.Address);
                        request.UserAgent = "Mozilla/5.0 (Windows NT 6.1; rv:59.0) Gecko/20100101 Firefox/59.0";
                        response = (HttpWebResponse)request.GetResponse();
                        strSource = new System.IO.StreamReader(response.GetResponseStream(), System.Text.Encoding.Default).ReadToEnd();
                        pattern = "{\".*?}};";
                        Match mInitializerContainer = Regex.Match(strSource, pattern, RegexOptions.IgnoreCase | RegexOptions.Multiline);
                        if (((mInitializerContainer != null)
                                    && !string.IsNullOrEmpty(mInitializerContainer.Value)))
                        {
                            object oInitializerJson = cJson.JsonDecode(mInitializerContainer.Value);
                            if ((oInitializerJson != null))
                            {
                                Hashtable InitializerContainerValue = ((Hashtable)(oInitializerJson));
                            }
                        }
                        string[] arrUrlParts = mPlayerUrl.Groups[1].Value.Split(new string[] { "/" }, System.StringSplitOptions.RemoveEmptyEntries);
                        videoId = arrUrlParts[(arrUrlParts.Length - 1)];
                        // The config URL is looked for first in a data-config-url attribute, then
                        // in a "config_url" JSON key. If neither is found, it is built from
                        // videoId.
                        pattern = "data-config-url=\"(.*?)\"";
                        Match mDataConfigUrl = Regex.Match(strSource, pattern, RegexOptions.IgnoreCase | RegexOptions.Multiline);
                        string dataConfigUrl = string.Empty;
                        if (((mDataConfigUrl == null)
                                    || string.IsNullOrEmpty(mDataConfigUrl.Value)))
                        {
                            pattern = "\"config_url\":\"(.*?)\"";
                            mDataConfigUrl = Regex.Match(strSource, pattern, RegexOptions.IgnoreCase | RegexOptions.Multiline);
                        }
                        if (((mDataConfigUrl != null)
                                    && (!string.IsNullOrEmpty(mDataConfigUrl.Value)
                                    && (mDataConfigUrl.Groups.Count > 1))))
                        {
                            dataConfigUrl = mDataConfigUrl.Groups[1].Value;
                            if (!string.IsNullOrEmpty(dataConfigUrl))
                            {
                                dataConfigUrl = HttpUtility.HtmlDecode(dataConfigUrl);
                                dataConfigUrl = dataConfigUrl.Replace("\\", string.Empty);
                            }
                        }
                        if (string.IsNullOrEmpty(dataConfigUrl))
                        {
                            dataConfigUrl = "http://player.vimeo.com/config/" + videoId;
                        }
                        HttpWebRequest request1 = null;
                        HttpWebResponse response1 = null;
                        // This second request uses a shorter user agent but the same proxy rules.
                        // Its body replaces the page in strSource, so the parsing stage sees only
                        // the config JSON.
                        request1 = (HttpWebRequest)WebRequest.Create(dataConfigUrl);
                        request1.UserAgent = "Mozilla/5.0";
                        if (m_UseProxy)
                        {
                            WebProxy myProxy = new WebProxy(m_Address, m_Port);
                            request1.Proxy = myProxy;
                        }
                        else
                        {
                            request1.Proxy = null;
                        }
                        Program.DoNotUnEscape(request1.Address);
                        response1 = (HttpWebResponse)request1.GetResponse();
                        strSource = new System.IO.StreamReader(response1.GetResponseStream(), System.Text.Encoding.Default).ReadToEnd();
                    }
                    catch (Exception exDownloadStartDownloadVimeo)
                    {
                        oErrorLog.Write("StartDownloadVimeo|DownloadString", exDownloadStartDownloadVimeo.Message);
                        m_DownloadState = enumDownloadState.ErrorOccured;
                        DownloadErrorHandler(this, exDownloadStartDownloadVimeo);
                        SaveDetail();
                        return;
                    }
                    try
                    {
                        if (m_DownloadState == enumDownloadState.ErrorOccured) return;
                        string strvideotitle = string.Empty;
                        bool isHQ = false;
                        string downloadDetailsUrl = string.Empty;
                        string strJsonFeed = string.Empty;
                        // The config is read as nested Hashtables and ArrayLists. A null decode
                        // result or an unexpected type throws at the cast or at ContainsKey, and
                        // the catch at the end turns that into a download error.
                        Hashtable htConfig = ((Hashtable)(cJson.JsonDecode(strSource)));
                        if (htConfig.ContainsKey("video"))
                        {
                            Hashtable htVideo = ((Hashtable)(htConfig["video"]));
                            if ((htVideo != null))
                            {
                                if (htVideo.ContainsKey("title"))
                                {
                                    sFileName = Convert.ToString(htVideo["title"]);
                                    byte[] bytes = Encoding.Default.GetBytes(sFileName);
                                    sFileName = Encoding.UTF8.GetString(bytes);
                                    // The display title is stored before invalid file-name
                                    // characters are removed, so m_VideoTitle keeps them while
                                    // sFileName loses them.
                                    m_VideoTitle = strvideotitle = sFileName;
                                    string invalidChars = Regex.Escape(new string(Path.GetInvalidFileNameChars()));
                                    sFileName = Regex.Replace(sFileName, "[" + invalidChars + "]", "");
                                }
                                if (((htVideo.ContainsKey("hd"))
                                            && (htVideo["hd"] != null)))
                                {
                                    double isHQVideoAvailable = 0;
                                    // The hd flag is converted to text and then to a number, and a
                                    // missing or empty value counts as "0". Only a value equal to
                                    // 1, such as JSON 1 or "1", sets isHQ.
                                    string sHdFlag = Convert.ToString(htVideo["hd"]);
                                    if (string.IsNullOrEmpty(sHdFlag))
                                    {
                                        sHdFlag = "0";
                                    }
                                    try
                                    {
                                        isHQVideoAvailable = Convert.ToDouble(sHdFlag);
                                    }
                                    catch (Exception)
                                    {
                                        if ((sHdFlag.Contains(".") && (Thread.CurrentThread.CurrentCulture.NumberFormat.CurrencyDecimalSeparator != ".")))
                                        {
                                            if (sHdFlag.Contains(","))
                                            {
                                                sHdFlag = sHdFlag.Replace(sHdFlag, "");
                                            }
                                            sHdFlag = sHdFlag.Replace(".", Thread.CurrentThread.CurrentCulture.NumberFormat.CurrencyDecimalSeparator);
                                        }
                                        if ((!string.IsNullOrEmpty(sHdFlag)))
                                        {
                                            isHQVideoAvailable = Convert.ToDouble(sHdFlag);
                                        }
                                    }
                                    if ((isHQVideoAvailable == 1))
                                    {
                                        isHQ = true;
                                    }
                                }
                            }
                        }
                        if (((htConfig.ContainsKey("request"))
                                    && (htConfig["request"] != null)))
                        {
                            Hashtable htRequest = ((Hashtable)(htConfig["request"]));
                            if (((htRequest.ContainsKey("files"))
                                        && (htRequest["files"] != null)))
                            {
                                Hashtable htFiles = ((Hashtable)(htRequest["files"]));
                                // An h264 entry, when present, is used on its own, and the
                                // progressive list is read only when h264 is absent.
                                if (((htFiles.ContainsKey("h264"))
                                            && (htFiles["h264"] != null)))
                                {
                                    Hashtable htH264 = ((Hashtable)(htFiles["h264"]));
                                    // The hd entry counts only when the video's hd flag was 1.
                                    // Both the hd720 and hd1080 rows are added whenever that entry
                                    // exists, with the same sHdUrl, and sHdUrl stays empty if the
                                    // entry has no url.
                                    if ((isHQ
                                                && (htH264.ContainsKey("hd")
                                                && (htH264["hd"] != null))))
                                    {
                                        Hashtable htHd = ((Hashtable)(htH264["hd"]));
                                        if (((htHd.ContainsKey("url"))
                                                    && (htHd["url"] != null)))
                                        {
                                            sHdUrl = ((string)(htHd["url"]));
                                        }
                                        oTable.Rows.Add(sHdUrl, "mp4", "hd720", 720);
                                        oTable.Rows.Add(sHdUrl, "mp4", "hd1080", 1080);
                                    }
                                    // The sd and mobile entries become rows labelled "large" (480)
                                    // and "small" (270). The rows are added even when their url
                                    // key is missing, in which case they carry an empty string.
                                    if (((htH264.ContainsKey("sd"))
                                                && (htH264["sd"] != null)))
                                    {
                                        Hashtable htSd = ((Hashtable)(htH264["sd"]));
                                        if (((htSd.ContainsKey("url"))
                                                    && (htSd["url"] != null)))
                                        {
                                            sSdUrl = ((string)(htSd["url"]));
                                        }
                                        oTable.Rows.Add(sSdUrl, "mp4", "large", 480);
                                    }
                                    if (((htH264.ContainsKey("mobile"))
                                                && (htH264["mobile"] != null)))
                                    {
                                        Hashtable htMobile = ((Hashtable)(htH264["mobile"]));
                                        if (((htMobile.ContainsKey("url"))
                                                    && (htMobile["url"] != null)))
                                        {
                                            sMobileUrl = ((string)(htMobile["url"]));
                                        }
                                        oTable.Rows.Add(sMobileUrl, "mp4", "small", 270);
                                    }
                                }
                                else if (((htFiles.ContainsKey("progressive"))
                                            && (htFiles["progressive"] != null)))
                                {
                                    // Each element must be a Hashtable, or the foreach cast
                                    // throws. An entry is kept only when its height is positive
                                    // and its url is non-empty.
                                    ArrayList progressiveArrayList = ((ArrayList)(htFiles["progressive"]));
                                    foreach (Hashtable progressiveHash in progressiveArrayList)
                                    {
                                        int height = 0;
                                        string progressiveUrl = string.Empty;
                                        string qualityAttrib = string.Empty;
                                        if (((progressiveHash.ContainsKey("height"))
                                                    && (progressiveHash["height"] != null)))
                                        {
                                            height = Convert.ToInt32(progressiveHash["height"]);
                                        }
                                        if (((progressiveHash.ContainsKey("url"))
                                                    && (progressiveHash["url"] != null)))
                                        {
                                            progressiveUrl = Convert.ToString(progressiveHash["url"]);
                                        }
                                        if (((progressiveHash.ContainsKey("quality"))
                                                    && (progressiveHash["quality"] != null)))
                                        {
                                            qualityAttrib = Convert.ToString(progressiveHash["quality"]);
                                        }
                                        if (((height > 0)
                                                    && !string.IsNullOrEmpty(progressiveUrl)))
                                        {
                                            string qualityString = string.Empty;
                                            // Quality names are mapped to the labels that the
                                            // selection code uses: 1080p to hd1080, 720p to hd720,
                                            // 540p to large and 360p to small. Any other quality
                                            // still adds a row, with an empty label and its
                                            // height.
                                            if ((qualityAttrib == "1080p"))
                                            {
                                                qualityString = "hd1080";
                                            }
                                            else if ((qualityAttrib == "720p"))
                                            {
                                                qualityString = "hd720";
                                            }
                                            else if ((qualityAttrib == "540p"))
                                            {
                                                qualityString = "large";
                                            }
                                            else if ((qualityAttrib == "360p"))
                                            {
                                                qualityString = "small";
                                            }
                                            oTable.Rows.Add(progressiveUrl, "mp4", qualityString, height);
                                        }
                                    }
                                }
                            }
                        }
                        // The decoded config is released once its URLs have been copied into
                        // oTable, before the download starts.
                        htConfig.Clear();
                        htConfig = null;
                        if ((oTable.Rows.Count > 0))
                        {
                            if (string.IsNullOrEmpty(m_QualityWithoutSpace))
                            {
                                m_QualityWithoutSpace = m_Quality;
                                m_QualityWithoutSpace = Regex.Replace(m_Quality, "[ ]", "");
                            }
                            string downloadUrl = string.Empty;
                            string downloadUrlExtension = string.Empty;
                            if (oTable.Rows.Count > 0)
                            {
                                // With exactly one row there is nothing to choose, so it is taken
                                // whatever quality was asked for. Its label replaces
                                // m_QualityWithoutSpace and its extension gets a leading dot, for
                                // example ".mp4".
                                if ((oTable.Rows.Count == 1))
                                {
                                    downloadUrl = Convert.ToString(oTable.Rows[0].ItemArray[0]);
                                    this.m_QualityWithoutSpace = Convert.ToString(oTable.Rows[0].ItemArray[2]);
                                    downloadUrlExtension = "." + Convert.ToString(oTable.Rows[0].ItemArray[1]);
                                }
                                else
                                {
                                    // Requested names are folded onto the labels produced above:
                                    // highres maps to hd1080 and medium maps to large. Any other
                                    // name is passed to GetDownloadUrl unchanged.
                                    string strQualityText = m_QualityWithoutSpace.ToLower();
                                    if ((strQualityText == "highres")
                                                || (strQualityText == "hd1080"))
                                    {
                                        downloadUrl = GetDownloadUrl(oTable, "hd1080", ref downloadUrlExtension);
                                    }
                                    else if ((strQualityText == "hd720"))
                                    {
                                        downloadUrl = GetDownloadUrl(oTable, "hd720", ref downloadUrlExtension);
                                    }
                                    else if ((strQualityText == "large")
                                                || (strQualityText == "medium"))
                                    {
                                        downloadUrl = GetDownloadUrl(oTable, "large", ref downloadUrlExtension);
                                    }
                                    else if ((strQualityText == "small"))
                                    {
                                        downloadUrl = GetDownloadUrl(oTable, "small", ref downloadUrlExtension);
                                    }
                                    else
                                    {
                                        downloadUrl = GetDownloadUrl(oTable, m_QualityWithoutSpace, ref downloadUrlExtension);
                                    }
                                }
                            }
                            // As in the Bing path, a miss asks QualityNotAvailable subscribers to
                            // choose a quality by ref and retries once, and an empty table ends
                            // the download with an error.
                            if ((string.IsNullOrEmpty(downloadUrl)
                                        && (QualityNotAvailable != null)))
                            {
                                if (((this.oTable != null)
                                            && (this.oTable.Rows.Count > 0)))
                                {
                                    QualityNotAvailableHandler(this, this.oTable, ref m_QualityWithoutSpace);
                                    this.m_QualityWithoutSpace = Regex.Replace(this.m_QualityWithoutSpace, "[ ]", "");
                                    downloadUrl = GetDownloadUrl(oTable, m_QualityWithoutSpace, ref downloadUrlExtension);
                                }
                                else
                                {
                                    m_DownloadState = enumDownloadState.ErrorOccured;
                                    System.Exception ex = new System.Exception(GetCultureSpecificResourceString("VideoDownload_ErrorOccured"));
                                    DownloadErrorHandler(this, ex);
                                    return;
                                }
                            }
                            // The name is built as in the Bing path, for example "Title_hd720.mp4"
                            // under m_Location, and made unique. A resumed download keeps its
                            // stored m_DownloadFileName instead.
                            sFileName = sFileName + "_" + m_QualityWithoutSpace + downloadUrlExtension;
                            sFileName = Path.Combine(this.m_Location, sFileName);
                            sFileName = GetUniqueFileName(sFileName);
                            m_DownloadUrl = downloadUrl;
                            if ((!string.IsNullOrEmpty(m_DownloadFileName) & m_Resume))
                            {
                                this.m_FileName = m_DownloadFileName;
                            }
                            else
                            {
                                m_FileName = m_DownloadFileName = sFileName;
                            }
                            m_VideoTitle = strvideotitle;
                            m_DownloadState = enumDownloadState.Downloading;
                            SaveDetail();
                            DownloadStartedHandler(this, strvideotitle, this.m_ImagePath);
                            Start();
                        }
                        else
                        {
                            // No h264 or progressive entry produced a row, so the download fails
                            // with the localized error.
                            m_DownloadState = enumDownloadState.ErrorOccured;
                            System.Exception oException = new System.Exception(GetCultureSpecificResourceString("VideoDownload_ErrorOccured"));
                            DownloadErrorHandler(this, oException);
                        }
                    }
                    catch (Exception exDownloadStartDownloadVimeo)
                    {
                        oErrorLog.Write("StartDownloadVimeo", exDownloadStartDownloadVimeo.Message);
                        m_DownloadState = enumDownloadState.ErrorOccured;
                        DownloadErrorHandler(this, exDownloadStartDownloadVimeo);
                        SaveDetail();
                    }
                }
                else
                {
                    // The player URL match has no capture group to read the video id from, so the
                    // download cannot continue.
                    m_DownloadState = enumDownloadState.ErrorOccured;
                    System.Exception ex = new System.Exception(GetCultureSpecificResourceString("VideoDownload_ErrorOccured"));
                    DownloadErrorHandler(this, ex);
                    return;
                }
            }
            else
            {
                // m_Videourl does not contain an http or https address that the pattern can match,
                // so no request is made and the download fails right away.
                m_DownloadState = enumDownloadState.ErrorOccured;
                System.Exception oException = new System.Exception(GetCultureSpecificResourceString("VideoDownload_ErrorOccured"));
                DownloadErrorHandler(this, oException);
                return;
            }
        }
        #endregion
    }
}
