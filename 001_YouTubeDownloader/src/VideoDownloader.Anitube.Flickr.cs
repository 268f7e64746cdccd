/*
 * Turns a video page URL into a running download for two kinds of site, and both methods follow
 * the same pattern. StartDownloadAnitube and StartDownloadFlickr each fetch the page into the
 * strSource field, collect candidate stream links into the shared oTable through
 * AddToDownloadTable, and derive a title and a thumbnail from the page. They then pick one row for
 * the requested quality. The chosen URL, file name and title go into m_DownloadUrl, m_FileName,
 * m_DownloadFileName and m_VideoTitle. After that the state becomes Downloading, SaveDetail
 * persists it, DownloadStartedHandler is raised and Start is called, in that order. A failure sets
 * ErrorOccured and is reported through DownloadErrorHandler, and some failure paths also call
 * SaveDetail.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using System.Net.Security;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Windows.Forms;
using System.Xml;

namespace YouTubeDownloader
{
    public partial class VideoDownloader
    {
        /// <summary>
        /// Resolves the page at m_Videourl into stream links, picks one for m_Quality and starts
        /// the download. Tries three sources in order: an XML config named by cnf='...', then a
        /// video_config object inside the first iframe, then direct &lt;video src&gt; links. Every
        /// failure ends in ErrorOccured via DownloadErrorHandler.
        /// </summary>
        private void StartDownloadAnitube()
        {
            // When ShouldContinue returns false, the method leaves before any request is made, and
            // nothing is reported here.
            if (!ShouldContinue())
                return;

            string downloadFileName = string.Empty;
            HttpWebRequest request = null;
            HttpWebResponse response = null;
            string source = string.Empty;

            try
            {
                // The page is requested with a plain browser user agent. When m_UseProxy is set,
                // the request goes through m_Address and m_Port. Otherwise Proxy is set to null,
                // so no system proxy is used.
                request = (HttpWebRequest)WebRequest.Create(m_Videourl);
                request.UserAgent = "Mozilla/5.0";
                if (m_UseProxy)
                {
                    WebProxy proxy = new WebProxy(m_Address, m_Port);
                    request.Proxy = proxy;
                }
                else
                    request.Proxy = null;

                Program.DoNotUnEscape(request.Address);
                response = (HttpWebResponse)request.GetResponse();
                // The body is decoded with the system ANSI code page and stored in the strSource
                // field, which every later pattern search reads. The title steps below depend on
                // this decoding when they re-read the text as UTF-8.
                strSource = new StreamReader(response.GetResponseStream(), Encoding.Default).ReadToEnd();
            }
            catch (Exception exError)
            {
                // The log key names both the method and the step, so a failed page fetch can be
                // told apart from a failure logged later under plain StartDownloadAnitube.
                oErrorLog.Write("StartDownloadAnitube|DownloadString", exError.Message);
                m_DownloadState = enumDownloadState.ErrorOccured;
                DownloadErrorHandler(this, exError);
                this.SaveDetail();
                return;
            }

            try
            {
                // Returns without reporting again when the state already reads ErrorOccured.
                if (m_DownloadState == enumDownloadState.ErrorOccured)
                    return;

                {
                    string downloadURl = string.Empty;
                    string title = string.Empty;
                    string configUrl = string.Empty;
                    // This is the first source. A cnf='...' value in the page gives the address of
                    // an XML config, and only the first match is used.
                    string pattern = "cnf='(.*?)'";

                    Match configMatch = Regex.Match(strSource, pattern, RegexOptions.Singleline | RegexOptions.IgnoreCase);
                    // Regex.Match returns an empty Match rather than null when nothing matches, so
                    // the Value check is the test that actually detects a miss.
                    if (configMatch != null && !string.IsNullOrEmpty(configMatch.Value) && configMatch.Groups.Count > 1)
                    {
                        configUrl = configMatch.Groups[1].Value;

                        // The config is requested with the same proxy choice as the page. A
                        // network or status failure here throws to the outer catch, and the later
                        // sources are then not tried.
                        request = (HttpWebRequest)WebRequest.Create(configUrl);

                        if (m_UseProxy)
                        {
                            WebProxy proxy = new WebProxy(m_Address, m_Port);
                            request.Proxy = proxy;
                        }
                        else
                            request.Proxy = null;

                        Program.DoNotUnEscape(request.Address);
                        response = (HttpWebResponse)request.GetResponse();
                        string sourceConfig = new StreamReader(response.GetResponseStream(), Encoding.Default).ReadToEnd();

                        System.Xml.XmlDocument xDocInfo = new System.Xml.XmlDocument();
                        // With XmlResolver set to null, LoadXml does not fetch any DTD or external
                        // entity that the config refers to. Malformed XML throws to the outer
                        // catch.
                        xDocInfo.XmlResolver = null;
                        xDocInfo.LoadXml(sourceConfig);
                        // Only top-level nodes named config, in any case, are read. Inside one,
                        // each file or html5 child overwrites downloadURl, so the last of them
                        // wins, and title keeps the text of the last title child.
                        foreach (System.Xml.XmlNode xNodeLevel in xDocInfo.ChildNodes)
                        {
                            string sLevelName = xNodeLevel.Name;
                            if (!string.IsNullOrEmpty(sLevelName))
                                sLevelName = sLevelName.ToLower();

                            if (sLevelName == "config")
                            {
                                foreach (System.Xml.XmlNode xNode in xNodeLevel.ChildNodes)
                                {
                                    string sName = xNode.Name;
                                    if (!string.IsNullOrEmpty(sName))
                                        sName = sName.ToLower();

                                    if (sName == "file" || sName == "html5")
                                    {
                                        downloadURl = xNode.InnerText;
                                    }
                                    else if (sName == "title")
                                    {
                                        title = xNode.InnerText;
                                    }
                                }

                                // Adds at most one row per config element, and that row is always
                                // tagged mp4 and large.
                                if (!string.IsNullOrEmpty(downloadURl))
                                    this.AddToDownloadTable(oTable, downloadURl, "mp4", "large");
                            }
                        }
                    }

                    // This is the second source, tried only when oTable still has no rows after
                    // the config step. It takes the src of the first iframe, looking first for a
                    // double-quoted value and then for a single-quoted one.
                    if (oTable.Rows.Count == 0)
                    {
                        pattern = "<iframe.*?src=\"(.*?)\"";
                        configMatch = Regex.Match(strSource, pattern, RegexOptions.Singleline | RegexOptions.IgnoreCase);
                        if (configMatch == null || string.IsNullOrEmpty(configMatch.Value))
                        {
                            pattern = "<iframe.*?src='(.*?)'";
                            configMatch = Regex.Match(strSource, pattern, RegexOptions.Singleline | RegexOptions.IgnoreCase);
                        }

                        // The else branch, which scans <video src> links, runs only when no iframe
                        // is found at all. An iframe that yields no streams does not fall through
                        // to it.
                        if (configMatch != null && !string.IsNullOrEmpty(configMatch.Value))
                        {
                            if (configMatch.Groups.Count > 1)
                            {
                                configUrl = configMatch.Groups[1].Value;
                                // The iframe page is fetched through GetStringFromUrl, and an
                                // empty result skips this source.
                                string content = this.GetStringFromUrl(configUrl, "Mozilla/5.0");
                                if (!string.IsNullOrEmpty(content))
                                {
                                    // The lazy group stops at the first } that ends a line or is
                                    // followed by ;, and the second group consumes that brace.
                                    // Example: video_config = {"streams":[{"play_url":"u"}]};
                                    // captures {"streams":[{"play_url":"u"}]. The closing } is
                                    // appended back below, which rebuilds a decodable object.
                                    pattern = "video_config[ ]{0,}=[ ]{0,}(.*?)(}$|};)";
                                    configMatch = Regex.Match(content, pattern, RegexOptions.Singleline | RegexOptions.IgnoreCase | RegexOptions.Multiline);
                                    if (configMatch != null && !string.IsNullOrEmpty(configMatch.Value)
                                        && configMatch.Groups.Count > 1)
                                    {
                                        string jsoncontent = configMatch.Groups[1].Value;
                                        if (!string.IsNullOrEmpty(jsoncontent))
                                            jsoncontent = jsoncontent + "}";

                                        object jsonResult = cJson.JsonDecode(jsoncontent);
                                        if (jsonResult != null)
                                        {
                                            // Assumes the decoded root is an object and each
                                            // stream is an object. Any other shape throws
                                            // InvalidCastException, which the outer catch reports
                                            // as an error.
                                            var jsonData = (Hashtable)jsonResult;
                                            // The streams member is expected to be an array. Each
                                            // entry may carry its link in play_url and a format in
                                            // format_id.
                                            if (jsonData.ContainsKey("streams") && jsonData["streams"] != null)
                                            {
                                                ArrayList streamsData = (ArrayList)jsonData["streams"];
                                                for (int i = 0; i < streamsData.Count; i++)
                                                {
                                                    Hashtable tagStreamData = (Hashtable)streamsData[i];
                                                    string videoLink = string.Empty;
                                                    int videoFormat = -1;
                                                    if (tagStreamData.ContainsKey("play_url") && tagStreamData["play_url"] != null)
                                                    {
                                                        videoLink = Convert.ToString(tagStreamData["play_url"]);
                                                    }

                                                    if (tagStreamData.ContainsKey("format_id") && tagStreamData["format_id"] != null)
                                                    {
                                                        string videoFormatStr = Convert.ToString(tagStreamData["format_id"]);
                                                        // format_id is turned into text and then parsed with
                                                        // Convert.ToInt32. Text that is not a number throws
                                                        // FormatException, and the outer catch reports it.
                                                        if (!string.IsNullOrEmpty(videoFormatStr))
                                                            videoFormat = Convert.ToInt32(videoFormatStr);
                                                    }

                                                    if (!string.IsNullOrEmpty(videoLink))
                                                    {
                                                        // Quality defaults to large. Format 18 gives small
                                                        // and 22 gives large, so any other format, and a
                                                        // missing one that stays at -1, is also stored as
                                                        // large.
                                                        string downloadQuality = "large";
                                                        if (videoFormat == 18)
                                                            downloadQuality = "small";
                                                        else if (videoFormat == 22)
                                                            downloadQuality = "large";

                                                        // Entries without a play_url are skipped, so a
                                                        // stream with only a format adds no row.
                                                        this.AddToDownloadTable(oTable, videoLink, "mp4", downloadQuality);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // This is the third source. Every <video src="..."> in the page is
                            // tried, and each one that passes the content-type check adds its own
                            // row.
                            pattern = "<video.*?src=\"(.*?)\"";
                            MatchCollection mcVideoSources = Regex.Matches(strSource, pattern, RegexOptions.Singleline | RegexOptions.IgnoreCase);
                            if (mcVideoSources != null)
                            {
                                for (int r = 0; r < mcVideoSources.Count; r++)
                                {
                                    Match mcVideoSrc = mcVideoSources[r];
                                    if (mcVideoSrc != null && !string.IsNullOrEmpty(mcVideoSrc.Value))
                                    {
                                        string dwUrl = mcVideoSrc.Groups[1].Value;
                                        CookieContainer cookieJar = new CookieContainer();
                                        string contentType = string.Empty;
                                        // Each src is requested with a desktop browser user agent
                                        // and the page as referer. The call returns the final
                                        // response address and fills contentType by ref.
                                        string respURL = this.GetStringFromUrlUsingRefererReturnResponseUri(dwUrl, "Mozilla/5.0 (Windows NT 6.1; rv:58.0) Gecko/20100101 Firefox/58.0", this.m_Videourl, ref contentType);

                                        // The accepted content types are built once into the
                                        // lstDirectDownloadContentTypes field, and every later
                                        // call and instance path that reaches here reuses that
                                        // list.
                                        if (lstDirectDownloadContentTypes == null)
                                        {
                                            lstDirectDownloadContentTypes = new List<string>();
                                            lstDirectDownloadContentTypes.Add("video/mp4");
                                            lstDirectDownloadContentTypes.Add("video/mov");
                                            lstDirectDownloadContentTypes.Add("video/flv");
                                            lstDirectDownloadContentTypes.Add("video/avi");
                                            lstDirectDownloadContentTypes.Add("video/webm");
                                            lstDirectDownloadContentTypes.Add("video/wmv");
                                            lstDirectDownloadContentTypes.Add("video/3gp");
                                            lstDirectDownloadContentTypes.Add("audio/mp3");
                                            lstDirectDownloadContentTypes.Add("audio/wma");
                                            lstDirectDownloadContentTypes.Add("audio/m4a");
                                            lstDirectDownloadContentTypes.Add("audio/webm");
                                        }

                                        // A link is kept only when it resolved to an address and
                                        // its content type equals one of the listed strings
                                        // exactly, since List.Contains compares with ordinal
                                        // case-sensitive equality.
                                        if (!string.IsNullOrEmpty(respURL)
                                            && !string.IsNullOrEmpty(contentType) && lstDirectDownloadContentTypes.Contains(contentType))
                                        {
                                            string fileExt = "mp4";
                                            // The extension is whatever follows the slash in the
                                            // content type. For example, video/webm gives webm and
                                            // audio/m4a gives m4a. If there is no slash, the
                                            // default mp4 stays.
                                            pattern = "/(.*?)$";
                                            configMatch = Regex.Match(contentType, pattern, RegexOptions.Singleline | RegexOptions.IgnoreCase | RegexOptions.Multiline);
                                            if (configMatch != null && !string.IsNullOrEmpty(configMatch.Value))
                                            {
                                                fileExt = configMatch.Groups[1].Value;
                                            }

                                            AddToDownloadTable(oTable, respURL, fileExt, "large");
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // The fallbacks run only when the XML config gave no title. They try the meta
                    // title tag first and then the <title> element. og:title is tried below only
                    // if the cleaned result is still empty.
                    if (string.IsNullOrEmpty(title))
                    {
                        pattern = "<meta name=\"title\" content=\"(.*?)\"[ ]{0,}>";
                        Match matchTitle = Regex.Match(strSource, pattern, RegexOptions.IgnoreCase);
                        if (matchTitle == null || string.IsNullOrEmpty(matchTitle.Value))
                        {
                            pattern = "<title>(.*?)</title>";
                            matchTitle = Regex.Match(strSource, pattern, RegexOptions.IgnoreCase);
                        }

                        if (matchTitle != null && !string.IsNullOrEmpty(matchTitle.Value) && matchTitle.Groups.Count > 1)
                        {
                            title = matchTitle.Groups[1].Value;
                            // The text was read with the ANSI code page, so its bytes are re-read
                            // as UTF-8. For example, on a system whose default code page is
                            // Windows-1252, é arrives as Ã©, and the round trip gives back é.
                            // After that comes DecodedUrl, pipes are removed and the result is
                            // trimmed.
                            Byte[] encodedBytes = Encoding.Default.GetBytes(title);
                            title = Encoding.UTF8.GetString(encodedBytes);
                            title = DecodedUrl(title);
                            title = title.Replace("|", string.Empty);
                            title = title.Trim();
                        }

                        if (string.IsNullOrEmpty(title))
                        {
                            // Runs only when the first two patterns gave nothing or the cleaned
                            // text came out empty, for example a title made only of | characters.
                            pattern = "<meta name=\"og:title\" content=\"(.*?)\"[ ]{0,}>";
                            matchTitle = Regex.Match(strSource, pattern, RegexOptions.IgnoreCase);
                            if (matchTitle != null && !string.IsNullOrEmpty(matchTitle.Value) && matchTitle.Groups.Count > 1)
                            {
                                title = matchTitle.Groups[1].Value;
                                Byte[] encodedBytes = Encoding.Default.GetBytes(title);
                                title = Encoding.UTF8.GetString(encodedBytes);
                                title = DecodedUrl(title);
                                title = title.Replace("|", string.Empty);
                                title = title.Trim();
                            }
                        }
                    }

                    if (!string.IsNullOrEmpty(title))
                    {
                        // HTML entities are decoded before invalid file-name characters are
                        // stripped. Otherwise a decoded entity such as &quot; could put a
                        // forbidden character back into the name.
                        downloadFileName = HttpUtility.HtmlDecode(title);
                        // m_VideoTitle keeps characters that are invalid in file names. Only
                        // downloadFileName is stripped of them.
                        title = downloadFileName;
                        m_VideoTitle = title;
                        string invalidFileChars = new string(Path.GetInvalidFileNameChars());

                        // Every invalid file-name character is removed and nothing replaces it.
                        // For example, Clip: Part 1? becomes Clip Part 1.
                        downloadFileName = Regex.Replace(downloadFileName, "[" + Regex.Escape(invalidFileChars) + "]", "");
                    }

                    // og:image may be declared with property= or name=. Group 1 holds that
                    // attribute name, so the image address is read from group 2 and stored in
                    // m_ImagePath for DownloadStartedHandler.
                    Match match = match = Regex.Match(strSource, "<meta\\ (property|name)=\"og:image\"\\ content=\"(.*?)\"", RegexOptions.IgnoreCase);
                    if (match != null && !string.IsNullOrEmpty(match.Value) && match.Groups.Count > 2)
                    {
                        m_ImagePath = match.Groups[2].ToString();
                    }

                    // When no source added a row, the else branch reports a generic localized
                    // error and does not call SaveDetail.
                    if (oTable.Rows.Count > 0)
                    {
                        // The requested quality is stored with its spaces removed, and this
                        // happens only if no value is set yet. For example, HD 1080 becomes
                        // HD1080.
                        if (string.IsNullOrEmpty(m_QualityWithoutSpace))
                        {
                            m_QualityWithoutSpace = m_Quality;
                            m_QualityWithoutSpace = Regex.Replace(m_Quality, "[ ]", "");
                        }

                        string downloadUrl = string.Empty;
                        string extn = string.Empty;
                        if (oTable.Rows.Count > 0)
                        {
                            // A single row is used whatever quality was requested. Its own quality
                            // label replaces m_QualityWithoutSpace, so the file name shows what is
                            // actually downloaded. The row's columns are read as URL, extension
                            // and quality, the same order in which they are passed to
                            // AddToDownloadTable.
                            if (oTable.Rows.Count == 1)
                            {
                                downloadUrl = Convert.ToString(oTable.Rows[0].ItemArray[0]);
                                m_QualityWithoutSpace = Convert.ToString(oTable.Rows[0].ItemArray[2]);
                                extn = "." + Convert.ToString(oTable.Rows[0].ItemArray[1]);
                            }
                            else
                            {
                                // The request is lowercased before the comparison. For example, 4K
                                // becomes 4k and is looked up as hd1080, while Large becomes large
                                // and is looked up as given. GetDownloadUrl also fills extn by
                                // ref.
                                string strqual = m_QualityWithoutSpace.ToLower();
                                if (strqual == "8k" || strqual == "4k" || strqual == "highres" || strqual == "hd1080")
                                {
                                    //download hd1080 if equal or higher qualitym has been requested
                                    downloadUrl = this.GetDownloadUrl(oTable, "hd1080", ref extn);
                                }
                                else
                                {
                                    downloadUrl = this.GetDownloadUrl(oTable, m_QualityWithoutSpace, ref extn);
                                }
                            }
                        }

                        // When GetDownloadUrl finds nothing and QualityNotAvailable has a
                        // subscriber, QualityNotAvailableHandler receives the table and may change
                        // m_QualityWithoutSpace by ref. The new value has its spaces removed and
                        // is looked up again.
                        if (string.IsNullOrEmpty(downloadUrl) && QualityNotAvailable != null)
                        {
                            if (oTable != null && oTable.Rows.Count > 0)
                            {
                                QualityNotAvailableHandler(this, oTable, ref m_QualityWithoutSpace);
                                m_QualityWithoutSpace = Regex.Replace(m_QualityWithoutSpace, "[ ]", "");
                                downloadUrl = this.GetDownloadUrl(oTable, m_QualityWithoutSpace, ref extn);
                            }
                            else
                            {
                                m_DownloadState = enumDownloadState.ErrorOccured;
                                Exception ex = new Exception(GetCultureSpecificResourceString("VideoDownload_ErrorOccured"));
                                this.DownloadErrorHandler(this, ex);
                                return;
                            }
                        }

                        // The file name is built as title, then _, then quality, then extension.
                        // For example, title My Clip, quality large and extension .mp4 in
                        // C:\Videos give C:\Videos\My Clip_large.mp4, which is then passed through
                        // GetUniqueFileName.
                        downloadFileName = System.IO.Path.Combine(this.m_Location, downloadFileName + "_" + m_QualityWithoutSpace + extn);
                        downloadFileName = this.GetUniqueFileName(downloadFileName);
                        m_DownloadUrl = downloadUrl;

                        // When resuming with a stored m_DownloadFileName, that stored name is
                        // reused for m_FileName and the name built above is dropped. Otherwise
                        // both fields take the new name.
                        if (!string.IsNullOrEmpty(this.m_DownloadFileName) & this.m_Resume)
                            this.m_FileName = this.m_DownloadFileName;
                        else
                            this.m_FileName = this.m_DownloadFileName = downloadFileName;

                        this.m_VideoTitle = title;

                        // The state and details are saved before DownloadStartedHandler and Start
                        // run, so the persisted record already holds the chosen URL and file name
                        // when the transfer begins.
                        m_DownloadState = enumDownloadState.Downloading;
                        this.SaveDetail();

                        this.DownloadStartedHandler(this, title, m_ImagePath);
                        Start();
                    }
                    else
                    {
                        m_DownloadState = enumDownloadState.ErrorOccured;
                        Exception ex = new Exception(GetCultureSpecificResourceString("VideoDownload_ErrorOccured"));
                        this.DownloadErrorHandler(this, ex);
                    }
                }
            }
            catch (Exception exError)
            {
                // Exceptions from parsing, the config or API requests, or the handlers end up
                // here. They are logged and reported as an error.
                oErrorLog.Write("StartDownloadAnitube", exError.Message);
                m_DownloadState = enumDownloadState.ErrorOccured;
                DownloadErrorHandler(this, exError);
                this.SaveDetail();
            }
        }

        /// <summary>
        /// Resolves a photo page into video streams in two ways. First, the page's init JSON
        /// supplies id and secret for an XML metadata request. If that adds no row, a REST
        /// stream-info call is built from keys scraped from the page. The title, thumbnail, quality
        /// choice and start follow the steps of StartDownloadAnitube, with this method's own
        /// quality mapping.
        /// </summary>
        private void StartDownloadFlickr()
        {
            if (!ShouldContinue())
                return;

            string source = string.Empty;
            Match match = null;
            string downloadURl = string.Empty;
            string downloadURl1080 = string.Empty;
            string downloadURl720 = string.Empty;
            string downloadFileName = string.Empty;
            HttpWebRequest request = null;
            HttpWebResponse response = null;

            try
            {
                request = (HttpWebRequest)WebRequest.Create(m_Videourl);
                request.UserAgent = "Mozilla/5.0";
                if (m_UseProxy)
                {
                    WebProxy proxy = new WebProxy(m_Address, m_Port);
                    request.Proxy = proxy;
                }
                else
                    request.Proxy = null;

                Program.DoNotUnEscape(request.Address);
                response = (HttpWebResponse)request.GetResponse();
                // As in StartDownloadAnitube, the page text is stored in strSource, decoded with
                // the ANSI code page.
                strSource = new StreamReader(response.GetResponseStream(), Encoding.Default).ReadToEnd();
            }
            catch (Exception exError)
            {
                oErrorLog.Write("StartDownloadFlickr|DownloadString", exError.Message);
                m_DownloadState = enumDownloadState.ErrorOccured;
                DownloadErrorHandler(this, exError);
                this.SaveDetail();
                return;
            }

            try
            {
                if (m_DownloadState == enumDownloadState.ErrorOccured)
                    return;

                string downloadTitle = string.Empty;

                // Takes the argument text of Y.photo.init(...), or of Y.ClientApp.init(...) when
                // the first is absent. The lazy group ends at the first ); after it.
                string pattern = "Y.photo.init\\((.*?)\\);";
                match = Regex.Match(strSource, pattern, RegexOptions.IgnoreCase | RegexOptions.Singleline);
                if (match == null || string.IsNullOrEmpty(match.Value))
                {
                    pattern = "Y.ClientApp.init\\((.*?)\\);";
                    match = Regex.Match(strSource, pattern, RegexOptions.IgnoreCase | RegexOptions.Singleline);
                }

                if (match != null && !string.IsNullOrEmpty(match.Value) && match.Groups.Count > 1)
                {
                    object jsonResult = cJson.JsonDecode(match.Groups[1].Value);
                    if (jsonResult != null)
                    {
                        // A root that is not an object throws InvalidCastException here. This is
                        // outside the inner try, so it ends in the outer catch and the REST
                        // fallback is skipped. id, secret and title are read as text when present.
                        var jsonData = (Hashtable)jsonResult;
                        string id = string.Empty;
                        string secret = string.Empty;
                        string baseURl = string.Empty;
                        bool hd_exists = false;
                        bool is_Video = false;

                        if (jsonData.ContainsKey("id") && jsonData["id"] != null)
                        {
                            id = Convert.ToString(jsonData["id"]);
                        }

                        if (jsonData.ContainsKey("secret") && jsonData["secret"] != null)
                        {
                            secret = Convert.ToString(jsonData["secret"]);
                        }

                        if (jsonData.ContainsKey("title") && jsonData["title"] != null)
                        {
                            downloadTitle = Convert.ToString(jsonData["title"]);
                        }

                        // Sent even when id or secret is empty. A failure here is logged, and the
                        // REST API fallback below is then tried.
                        try
                        {
                        request = (HttpWebRequest)WebRequest.Create(string.Format("http://www.flickr.com/apps/video/video_mtl_xml.gne?v=x&photo_id={0}&secret={1}", id, secret));
                        request.UserAgent = "Mozilla/5.0";
                        if (m_UseProxy)
                        {
                            WebProxy proxy = new WebProxy(m_Address, m_Port);
                            request.Proxy = proxy;
                        }
                        else
                            request.Proxy = null;
                        Program.DoNotUnEscape(request.Address);
                        response = (HttpWebResponse)request.GetResponse();
                        string sourceForDownloadLinks = new StreamReader(response.GetResponseStream(), Encoding.Default).ReadToEnd();

                        if (!string.IsNullOrEmpty(sourceForDownloadLinks))
                        {
                            System.Xml.XmlDocument xDocInfo = new System.Xml.XmlDocument();
                            xDocInfo.XmlResolver = null;
                            xDocInfo.LoadXml(sourceForDownloadLinks);
                            // Only element children of the document are examined. Under a root
                            // named mtl, in any case, each data element holds children that are
                            // told apart by their id attribute rather than by element name.
                            for (int i = 0; i < xDocInfo.ChildNodes.Count; i++)
                            {
                                if (xDocInfo.ChildNodes[i].GetType() == typeof(XmlElement))
                                {
                                    XmlElement topElement = (XmlElement)xDocInfo.ChildNodes[i];
                                    string topElementName = topElement.Name;
                                    if (!string.IsNullOrEmpty(topElementName))
                                        topElementName = topElementName.ToLower();

                                    if (topElementName == "mtl")
                                    {
                                        foreach (XmlElement xNode in topElement.ChildNodes)
                                        {
                                            string nodeName = xNode.Name;
                                            if (!string.IsNullOrEmpty(nodeName))
                                                nodeName = nodeName.ToLower();

                                            if (nodeName == "data")
                                            {
                                                foreach (XmlElement xInnerNode in xNode.ChildNodes)
                                                {
                                                    // Children without an id attribute are ignored. A
                                                    // child that is not an element, such as a text node,
                                                    // fails the XmlElement cast in the foreach and lands
                                                    // in the inner catch.
                                                    XmlAttribute attrId = xInnerNode.Attributes["id"];
                                                    if (attrId != null)
                                                    {
                                                        string innerNodeName = attrId.Value;
                                                        if (!string.IsNullOrEmpty(innerNodeName))
                                                            innerNodeName = innerNodeName.ToLower();

                                                        if (innerNodeName == "id")
                                                        {
                                                            baseURl = xInnerNode.InnerText;
                                                        }

                                                        if (innerNodeName == "hd_exists")
                                                        {
                                                            // Convert.ToBoolean accepts only true or false, in
                                                            // any case and with surrounding spaces. Any other
                                                            // text throws, and the inner catch logs it before
                                                            // the REST fallback is tried.
                                                            hd_exists = Convert.ToBoolean(xInnerNode.InnerText);
                                                        }

                                                        if (innerNodeName == "is_video")
                                                        {
                                                            is_Video = Convert.ToBoolean(xInnerNode.InnerText);
                                                        }
                                                    }
                                                }

                                                // This check runs once for each data element, after
                                                // all its children have been read.
                                                if (is_Video)
                                                {
                                                    if (!string.IsNullOrEmpty(baseURl))
                                                    {
                                                        // The playlist link combines the node id from the
                                                        // XML with the secret from the init JSON.
                                                        // GetFlickerDownloadUrl turns it into the stream
                                                        // address, which is added as mp4 and large.
                                                        string link = "http://www.flickr.com/video_playlist.gne?node_id={0}&secret={1}";
                                                        link = string.Format(link, baseURl, secret);

                                                        downloadURl = GetFlickerDownloadUrl(link);
                                                        AddToDownloadTable(oTable, downloadURl, "mp4", "large");

                                                        // When hd_exists is true, the same playlist link
                                                        // with a bitrate of 4000 appended gives a second
                                                        // stream, which is added as hd720.
                                                        if (hd_exists)
                                                        {
                                                            link = link + "&bitrate=4000";
                                                            downloadURl1080 = GetFlickerDownloadUrl(link);
                                                            AddToDownloadTable(oTable, downloadURl1080, "mp4", "hd720");
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    // A data element that says it is not a video ends
                                                    // the method with the Video_NotAVideoUrl error. This
                                                    // return also skips the REST fallback and the title
                                                    // steps.
                                                    Exception ex = new Exception(GetCultureSpecificResourceString("Video_NotAVideoUrl"));
                                                    m_DownloadState = enumDownloadState.ErrorOccured;
                                                    this.DownloadErrorHandler(this, ex);
                                                    this.SaveDetail();
                                                    return;
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                        }
                        }
                        catch (Exception exXml)
                        {
                            oErrorLog.Write("StartDownloadFlickr|VideoMtlXml", exXml.Message);
                        }
                    }
                }



                // This is the fallback, taken when the XML path added no row because it failed,
                // found no data, or never ran since no init JSON matched.
                if (oTable.Rows.Count == 0)
                {
                    string videoId = string.Empty;
                    string video_secret = string.Empty;
                    string site_key = string.Empty;
                    string req_id = string.Empty;

                    // site_key and the request id come from root.YUI_config assignments in the
                    // page. Each is looked for in double quotes first, and an empty result from
                    // GetMatchedValue triggers the single-quoted retry.
                    pattern = @"root.YUI_config.flickr.api.site_key[ ]{0,}=[ ]{0,}""(.*?)""";
                    site_key = GetMatchedValue(strSource, pattern);
                    if (string.IsNullOrEmpty(site_key))
                    {
                        pattern = @"root.YUI_config.flickr.api.site_key[ ]{0,}=[ ]{0,}'(.*?)'";
                        site_key = GetMatchedValue(strSource, pattern);
                    }

                    pattern = @"root.YUI_config.flickr.request.id[ ]{0,}=[ ]{0,}""(.*?)""";
                    req_id = GetMatchedValue(strSource, pattern);
                    if (string.IsNullOrEmpty(req_id))
                    {
                        pattern = @"root.YUI_config.flickr.request.id[ ]{0,}=[ ]{0,}'(.*?)'";
                        req_id = GetMatchedValue(strSource, pattern);
                    }

                    // The secret and photoid are taken from the first "secret":"..." and
                    // "photoid":"..." pairs anywhere in the page, whichever object they belong to.
                    pattern = @"secret"":""(.*?)""";
                    video_secret = GetMatchedValue(strSource, pattern);

                    pattern = @"photoid"":""(.*?)""";
                    videoId = GetMatchedValue(strSource, pattern);

                    // Requests flickr.video.getStreamInfo as plain JSON without a callback
                    // wrapper, using the scraped key and request id. Any of these values may be
                    // empty if its pattern did not match.
                    string apilink = @"https://api.flickr.com/services/rest?photo_id=" + videoId + "&secret=" + video_secret + "&viewerNSID=&method=flickr.video.getStreamInfo&csrf=&api_key=" + site_key + "&format=json&hermes=1&hermesClient=1&reqId=" + req_id + "&nojsoncallback=1";
                    string apiJson = GetStringFromUrl(apilink, "Mozilla/5.0");
                    if (!string.IsNullOrEmpty(apiJson))
                    {
                        object jsonResult = cJson.JsonDecode(apiJson);
                        if (jsonResult != null)
                        {
                            var jsonData = (Hashtable)jsonResult;
                            if (jsonData.ContainsKey("streams") && jsonData["streams"] != null)
                            {
                                // The expected shape is a streams object whose stream member is an
                                // array of objects, each carrying type and _content. Any other
                                // shape throws a cast error that the outer catch reports.
                                var data = (Hashtable)jsonData["streams"];
                                if (data.ContainsKey("stream") && data["stream"] != null)
                                {
                                    ArrayList streamsData = (ArrayList)data["stream"];
                                    for (int i = 0; i < streamsData.Count; i++)
                                    {
                                        Hashtable tagStreamData = (Hashtable)streamsData[i];

                                        string videoLink = string.Empty;
                                        string downloadQuality = string.Empty;
                                        if (tagStreamData.ContainsKey("type") && tagStreamData["type"] != null)
                                        {
                                            // A numeric type counts only when it equals 700, which
                                            // maps to large. A text type is lowercased and mapped:
                                            // for example, iPhone_Wifi becomes medium, 1080p
                                            // becomes hd1080 and appletv becomes hd720. Any other
                                            // type leaves downloadQuality empty, and that stream
                                            // is not added.
                                            if (tagStreamData["type"].GetType() != typeof(string))
                                            {
                                                if (Convert.ToInt32(tagStreamData["type"]) == 700)
                                                {
                                                    downloadQuality = "large";
                                                }
                                            }
                                            else
                                            {
                                                string videoType = Convert.ToString(tagStreamData["type"]);
                                                if (!string.IsNullOrEmpty(videoType))
                                                {
                                                    videoType = videoType.ToLower();
                                                    if (videoType == "appletv")
                                                        downloadQuality = "hd720";
                                                    else if (videoType == "iphone_wifi")
                                                        downloadQuality = "medium";
                                                    else if (videoType == "1080p")
                                                        downloadQuality = "hd1080";
                                                    else if (videoType == "720p")
                                                        downloadQuality = "hd720";
                                                    else if (videoType == "360p")
                                                        downloadQuality = "small";
                                                    else if (videoType == "480p")
                                                        downloadQuality = "medium";
                                                    else if (videoType == "540p")
                                                        downloadQuality = "large";
                                                }
                                            }
                                        }

                                        // _content holds the stream address. An entry that lacks
                                        // it is skipped even when its type is known.
                                        if (tagStreamData.ContainsKey("_content") && tagStreamData["_content"] != null)
                                        {
                                            videoLink = Convert.ToString(tagStreamData["_content"]);
                                        }

                                        if (!string.IsNullOrEmpty(downloadQuality) && !string.IsNullOrEmpty(videoLink))
                                            this.AddToDownloadTable(oTable, videoLink, "mp4", downloadQuality);
                                    }
                                }
                            }
                        }
                    }
                }

                // Unlike StartDownloadAnitube, this chain always runs. It tries the meta title,
                // then <title>, then og:title, and a page match replaces any title taken from the
                // init JSON.
                pattern = "<meta name=\"title\" content=\"(.*?)\"[ ]{0,}>";
                match = Regex.Match(strSource, pattern, RegexOptions.IgnoreCase);
                if (match == null || string.IsNullOrEmpty(match.Value))
                {
                    match = Regex.Match(strSource, "<title>(.*?)</title>", RegexOptions.IgnoreCase);
                }

                if (match == null || string.IsNullOrEmpty(match.Value))
                {
                    // Fetch title
                    match = Regex.Match(strSource, "<meta name=\"og:title\" content=\"(.*?)\"[ ]{0,}>", RegexOptions.IgnoreCase);
                }

                if (match != null && !string.IsNullOrEmpty(match.Value) && match.Groups.Count > 1)
                {
                    downloadTitle = match.Groups[1].Value;
                    // The page text gets the ANSI-to-UTF-8 round trip, then DecodedUrl and HTML
                    // decoding. Pipes are then removed and the result is trimmed. For example,
                    // Clip | Site becomes Clip  Site and trims to that.
                    Byte[] encodedBytes = Encoding.Default.GetBytes(downloadTitle);
                    downloadTitle = Encoding.UTF8.GetString(encodedBytes);
                    downloadTitle = DecodedUrl(downloadTitle);
                    downloadTitle = HttpUtility.HtmlDecode(downloadTitle);
                    downloadTitle = downloadTitle.Replace("|", string.Empty);
                    downloadTitle = downloadTitle.Trim();
                }

                if (!string.IsNullOrEmpty(downloadTitle))
                {
                    // This ANSI-to-UTF-8 round trip is applied only to a title taken from the init
                    // JSON, since a title found in the page was already converted above.
                    if (match == null || string.IsNullOrEmpty(match.Value) || match.Groups.Count < 2)
                    {
                        Byte[] encodedBytes = Encoding.Default.GetBytes(downloadTitle);
                        downloadTitle = Encoding.UTF8.GetString(encodedBytes);
                    }
                    // The title is HTML-decoded again. downloadTitle and m_VideoTitle keep the
                    // unstripped text, while downloadFileName has invalid file-name characters
                    // removed.
                    downloadFileName = HttpUtility.HtmlDecode(downloadTitle);
                    m_VideoTitle = downloadTitle = downloadFileName;
                    string invalidFileChars = new string(Path.GetInvalidFileNameChars());

                    downloadFileName = Regex.Replace(downloadFileName, "[" + Regex.Escape(invalidFileChars) + "]", "");
                }

                // The same og:image lookup as in StartDownloadAnitube: the image address comes
                // from group 2, after the property or name attribute in group 1.
                match = match = Regex.Match(strSource, "<meta\\ (property|name)=\"og:image\"\\ content=\"(.*?)\"", RegexOptions.IgnoreCase);
                if (match != null && !string.IsNullOrEmpty(match.Value) && match.Groups.Count > 2)
                {
                    m_ImagePath = match.Groups[2].ToString();
                }


                if (oTable.Rows.Count > 0)
                {
                    // Spaces are removed from the requested quality only when no value is set yet.
                    // For example, Large becomes Large, and it is lowercased further down.
                    if (string.IsNullOrEmpty(m_QualityWithoutSpace))
                    {
                        m_QualityWithoutSpace = m_Quality;
                        m_QualityWithoutSpace = Regex.Replace(m_Quality, "[ ]", "");
                    }

                    string downloadUrl = string.Empty;
                    string extn = string.Empty;
                    if (oTable.Rows.Count > 0)
                    {
                        // A single row is used whatever was requested, and its quality label and
                        // extension feed the file name.
                        if (oTable.Rows.Count == 1)
                        {
                            downloadUrl = Convert.ToString(oTable.Rows[0].ItemArray[0]);
                            m_QualityWithoutSpace = Convert.ToString(oTable.Rows[0].ItemArray[2]);
                            extn = "." + Convert.ToString(oTable.Rows[0].ItemArray[1]);
                        }
                        else
                        {
                            // hd720 and anything above it are looked up as hd720, and large,
                            // medium and small are all looked up as large. For example, Medium
                            // becomes medium, which looks up large. Other labels are looked up
                            // unchanged.
                            string strqual = m_QualityWithoutSpace.ToLower();
                            if (strqual == "8k" || strqual == "4k" || strqual == "highres" || strqual == "hd1080" || strqual == "hd720")
                            {
                                //download hd720 if equal or higher quality has been requested
                                downloadUrl = this.GetDownloadUrl(oTable, "hd720", ref extn);
                            }
                            else if ( strqual == "large" || strqual == "medium" || strqual == "small")
                            {
                                downloadUrl = this.GetDownloadUrl(oTable, "large", ref extn);
                            }
                            else
                            {
                                downloadUrl = this.GetDownloadUrl(oTable, m_QualityWithoutSpace, ref extn);
                            }
                        }
                    }

                    // When no row fits and QualityNotAvailable has a subscriber,
                    // QualityNotAvailableHandler may change the quality by ref. The new value has
                    // its spaces removed and is looked up once more.
                    if (string.IsNullOrEmpty(downloadUrl) && QualityNotAvailable != null)
                    {
                        if (oTable != null && oTable.Rows.Count > 0)
                        {
                            QualityNotAvailableHandler(this, oTable, ref m_QualityWithoutSpace);
                            m_QualityWithoutSpace = Regex.Replace(m_QualityWithoutSpace, "[ ]", "");
                            downloadUrl = this.GetDownloadUrl(oTable, m_QualityWithoutSpace, ref extn);
                        }
                        else
                        {
                            m_DownloadState = enumDownloadState.ErrorOccured;
                            Exception ex = new Exception(GetCultureSpecificResourceString("VideoDownload_ErrorOccured"));
                            this.DownloadErrorHandler(this, ex);
                            return;
                        }
                    }

                    // The path is built as location, then title, then _, then quality, then
                    // extension, and made unique through GetUniqueFileName. For example, with
                    // quality hd720 and extension .mp4 the name ends in _hd720.mp4.
                    downloadFileName = System.IO.Path.Combine(this.m_Location, downloadFileName + "_" + m_QualityWithoutSpace + extn);
                    downloadFileName = this.GetUniqueFileName(downloadFileName);
                    m_DownloadUrl = downloadUrl;

                    // A resumed download with a stored m_DownloadFileName keeps writing to that
                    // stored name. Otherwise the new path goes into both m_FileName and
                    // m_DownloadFileName.
                    if (!string.IsNullOrEmpty(this.m_DownloadFileName) & this.m_Resume)
                        this.m_FileName = this.m_DownloadFileName;
                    else
                        this.m_FileName = this.m_DownloadFileName = downloadFileName;
                    
                    this.m_VideoTitle = downloadTitle;

                    // The state and details are saved before DownloadStartedHandler and Start run,
                    // which matches the order used in StartDownloadAnitube.
                    m_DownloadState = enumDownloadState.Downloading;
                    this.SaveDetail();

                    this.DownloadStartedHandler(this, downloadTitle, m_ImagePath);
                    Start();
                }
                else
                {
                    m_DownloadState = enumDownloadState.ErrorOccured;
                    Exception ex = new Exception(GetCultureSpecificResourceString("VideoDownload_ErrorOccured"));
                    this.DownloadErrorHandler(this, ex);
                }

            }
            catch (Exception exError)
            {
                // Errors after the page fetch are logged, and the download is marked as failed.
                oErrorLog.Write("StartDownloadFlickr", exError.Message);
                m_DownloadState = enumDownloadState.ErrorOccured;
                DownloadErrorHandler(this, exError);
                SaveDetail();
            }
        }

    }

}
