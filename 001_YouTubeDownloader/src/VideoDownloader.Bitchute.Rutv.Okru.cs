/*
 * Finds a direct video file URL on three kinds of web pages and starts the download of that file.
 * Each method gets the page and puts candidate URLs into the shared oTable through
 * AddToDownloadTable. It then takes a title and thumbnail from the page markup, picks one row, and
 * builds a unique file path under m_Location. Last, it sets the state to Downloading, calls
 * SaveDetail, raises the started event and calls Start. The first two methods fetch with
 * HttpWebRequest using the proxy settings and keep the page in strSource; the third uses
 * GetStringFromUrl with a cookie container. When a page cannot be fetched, has no candidate URL or
 * fails to parse, the state becomes ErrorOccured and DownloadErrorHandler is raised.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Data;
using System.Collections;

namespace YouTubeDownloader
{
    public partial class VideoDownloader
    {
        /// <summary>
        /// Takes the first source URL inside the element that follows id="player" and stores it as
        /// an mp4 row labelled large. It then names and starts the download. This method adds at
        /// most one row, so the single-row branch below normally supplies the URL.
        /// </summary>
        private void StartDownloadBitchute()
        {
            // When ShouldContinue returns false, the method ends before any request is made and
            // does not set the download state itself.
            if (!ShouldContinue())
                return;

            HttpWebRequest request = null;
            HttpWebResponse response = null;
            try
            {
                request = (HttpWebRequest)WebRequest.Create(m_Videourl);
                // Proxy settings come from m_UseProxy, m_Address and m_Port. Setting Proxy to null
                // in the else branch makes the request connect directly instead of going through
                // the system default proxy.
                if (m_UseProxy)
                {
                    WebProxy proxy = new WebProxy(m_Address, m_Port);
                    request.Proxy = proxy;
                }
                else
                {
                    request.Proxy = null;
                }
                request.UserAgent = "Mozilla/5.0";
                Program.DoNotUnEscape(request.Address);
                response = (HttpWebResponse)request.GetResponse();
                // The whole page is kept in the strSource field, decoded with the system default
                // encoding. The title handling below relies on this same encoding to get back the
                // original bytes.
                strSource = new StreamReader(response.GetResponseStream(), System.Text.Encoding.Default).ReadToEnd();
            }
            catch (Exception ex)
            {
                // The log tag ending in DownloadString tells page fetch failures apart from later
                // parse failures, which are logged under the bare method name. The detail is saved
                // and the method returns, so no parsing runs on a missing page.
                oErrorLog.Write("StartDownloadBitchute|DownloadString", ex.Message);
                m_DownloadState = enumDownloadState.ErrorOccured;
                DownloadErrorHandler(this, ex);
                SaveDetail();
                return;
            }

            try
            {
                // If the state is already ErrorOccured at this point, the method stops without
                // raising a second error or saving again.
                if (m_DownloadState == enumDownloadState.ErrorOccured)
                    return;

                var title = string.Empty;
                var line = string.Empty;

                if (!string.IsNullOrEmpty(strSource))
                {
                    // Singleline lets the lazy group run across line breaks, so it captures
                    // everything from the player marker up to the first closing video tag. For
                    // id="player"><source src="a.mp4"></video> the group is "><source
                    // src="a.mp4">".
                    var regex = "id=\"player\"(.*?)</video>";
                    var videoMatch = System.Text.RegularExpressions.Regex.Match(strSource, regex, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Singleline);
                    System.Text.RegularExpressions.Match match;
                    // Regex.Match returns an unsuccessful match with an empty Value rather than
                    // null. So the empty-Value test is what stops a page without a player block,
                    // and Groups.Count is checked before group 1 is read.
                    if (videoMatch != null && !string.IsNullOrEmpty(videoMatch.Value) && videoMatch.Groups.Count > 1)
                    {
                        var data = videoMatch.Groups[1].Value;
                        // Only the first source tag's src is taken, so a player with several
                        // sources gives one candidate. In the example above the URL is a.mp4,
                        // stored with extension mp4 and quality large.
                        regex = "<source.*?src=\"(.*?)\"";
                        match = Regex.Match(data, regex, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Singleline);
                        if (match != null && !string.IsNullOrEmpty(match.Value) && match.Groups.Count > 1)
                        {
                            var _line = match.Groups[1].Value;
                            AddToDownloadTable(oTable, _line, "mp4", "large");
                        }
                    }
                }

                // Title lookup runs only when a candidate was found. With no rows the title stays
                // empty and the final else branch reports the error.
                if (oTable.Rows.Count > 0)
                {
                    // Fallback order is a meta name=title tag, then a plain title element, then a
                    // meta og:title tag. Each next pattern is tried only while the previous match
                    // has an empty Value, and [ ]{0,} allows spaces before the closing bracket.
                    var regex = "<meta name=\"title\" content=\"(.*?)\"[ ]{0,}>";
                    var match = System.Text.RegularExpressions.Regex.Match(strSource, regex, RegexOptions.IgnoreCase);
                    if (match == null || string.IsNullOrEmpty(match.Value))
                        match = System.Text.RegularExpressions.Regex.Match(strSource, "<title>(.*?)</title>", RegexOptions.IgnoreCase);
                    if (match == null || string.IsNullOrEmpty(match.Value))
                        match = System.Text.RegularExpressions.Regex.Match(strSource, "<meta name=\"og:title\" content=\"(.*?)\"[ ]{0,}>", RegexOptions.IgnoreCase);
                    if (match != null && !string.IsNullOrEmpty(match.Value) && match.Groups.Count > 1)
                    {
                        title = match.Groups[1].Value;
                        //Decode the HTML string
                        byte[] data = System.Text.Encoding.Default.GetBytes(title);
                        // The title was read with the default encoding. Turning it back into bytes
                        // with that encoding and reading them as UTF-8 joins multi-byte characters
                        // again when a UTF-8 page was read through a single-byte default code
                        // page.
                        title = System.Text.Encoding.UTF8.GetString(data);
                        // DecodedUrl runs before HtmlDecode, and the pipe is removed after both.
                        // So a pipe written as the entity &#124; is removed as well.
                        title = DecodedUrl(title);
                        title = HttpUtility.HtmlDecode(title);
                        title = title.Replace("|", string.Empty);
                        title = title.Trim();
                    }
                }
                if (!string.IsNullOrEmpty(title))
                {
                    // This second HtmlDecode also resolves double-encoded entities. For example,
                    // "&amp;amp;" becomes "&amp;" after the first pass and "&" here.
                    line = HttpUtility.HtmlDecode(title);
                    // m_VideoTitle keeps the decoded title with all its characters. line becomes
                    // the file name base once invalid characters are stripped below.
                    m_VideoTitle = title = line;
                    //Remove not allowed chars from the file name
                    // Get an array of invalid characters that may occur in file paths.
                    string regexSearch = new string(Path.GetInvalidFileNameChars());

                    // Escaping puts every character from GetInvalidFileNameChars into one
                    // character class, so each occurrence is deleted. For example "a/b" becomes
                    // "ab", because the slash is in that set on every platform.
                    Regex r = new Regex(string.Format("[{0}]", Regex.Escape(regexSearch)));
                    line = r.Replace(line, "");
                }
                // The alternation (property|name) is group 1, so the thumbnail URL is group 2;
                // this is why Groups.Count must be greater than 2. The escaped spaces require
                // exactly one space between meta, the attribute and content.
                var image = System.Text.RegularExpressions.Regex.Match(strSource, "<meta\\ (property|name)=\"og:image\"\\ content=\"(.*?)\"", RegexOptions.IgnoreCase);
                if (image != null && !string.IsNullOrEmpty(image.Value) && image.Groups.Count > 2)
                {
                    //Thumbnail URL received
                    m_ImagePath = image.Groups[2].ToString();
                }
                if (oTable.Rows.Count > 0)
                {
                    // m_QualityWithoutSpace is filled from m_Quality only while it is empty, and
                    // spaces are removed, so a requested "hd 720" becomes "hd720".
                    if (string.IsNullOrEmpty(m_QualityWithoutSpace))
                    {
                        m_QualityWithoutSpace = m_Quality;
                        m_QualityWithoutSpace = Regex.Replace(m_Quality, "[ ]", "");
                    }
                    string DownloadUrl = string.Empty;
                    string Extension = string.Empty;
                    if (oTable.Rows.Count > 0)
                    {
                        // With exactly one candidate, that row is used whatever quality was
                        // requested. Column 0 is the URL, column 1 the extension without a dot,
                        // and column 2 the quality label. That label replaces
                        // m_QualityWithoutSpace and so appears in the file name.
                        if (oTable.Rows.Count == 1)
                        {
                            DownloadUrl = Convert.ToString(oTable.Rows[0].ItemArray[0]);
                            m_QualityWithoutSpace = Convert.ToString(oTable.Rows[0].ItemArray[2]);
                            Extension = "." + Convert.ToString(oTable.Rows[0].ItemArray[1]);
                        }
                    }
                    //Check if the selected quality is available
                    if (string.IsNullOrEmpty(DownloadUrl) && this.QualityNotAvailable != null)
                    {
                        if (oTable != null && oTable.Rows.Count > 0)
                        {
                            // With more than one row no URL has been chosen yet, so
                            // QualityNotAvailableHandler asks the subscribers, who can change
                            // m_QualityWithoutSpace through the ref parameter. Spaces are stripped
                            // again, and GetDownloadUrl looks up that label and also fills
                            // Extension by ref.
                            QualityNotAvailableHandler(this, oTable, ref m_QualityWithoutSpace);
                            m_QualityWithoutSpace = Regex.Replace(m_QualityWithoutSpace, "[ ]", "");
                            DownloadUrl = GetDownloadUrl(oTable, m_QualityWithoutSpace, ref Extension);
                        }
                        else
                        {
                            m_DownloadState = enumDownloadState.ErrorOccured;
                            Exception ex = new Exception(GetCultureSpecificResourceString("VideoDownload_ErrorOccured"));
                            DownloadErrorHandler(this, ex);
                            return;
                        }
                    }

                    // The path is the location, then the sanitized title, an underscore, the
                    // quality label and the extension. With m_Location "Videos", title "My Clip",
                    // label "large" and extension ".mp4" this gives Videos/My Clip_large.mp4 with
                    // the platform separator. An empty title gives a name that starts with the
                    // underscore.
                    line = Path.Combine(m_Location, line + "_" + m_QualityWithoutSpace + Extension);
                    //Make sure that the file name is unique
                    line = GetUniqueFileName(line);
                    m_DownloadUrl = DownloadUrl;
                    // When resuming with a stored m_DownloadFileName, that name is kept so the
                    // download goes on into the same file, and the unique name built above is not
                    // used. Otherwise the new name is stored in both fields.
                    if (!string.IsNullOrEmpty(m_DownloadFileName) & m_Resume)
                        m_FileName = m_DownloadFileName;
                    else
                        m_FileName = m_DownloadFileName = line;
                    // This repeats the earlier assignment when a title was found; when none was
                    // found, m_VideoTitle becomes empty.
                    m_VideoTitle = title;

                    // The state is set to Downloading and saved before the started event and Start
                    // run, so the saved detail already shows a running download when the transfer
                    // begins.
                    m_DownloadState = enumDownloadState.Downloading;
                    SaveDetail();
                    this.DownloadStartedHandler(this, title, m_ImagePath);
                    Start();
                }
                else
                {
                    // No candidate URL was found in the page, so the download is reported as
                    // failed with a localized message.
                    m_DownloadState = enumDownloadState.ErrorOccured;
                    Exception ex = new Exception(GetCultureSpecificResourceString("VideoDownload_ErrorOccured"));
                    DownloadErrorHandler(this, ex);
                }
            }
            catch (Exception ex)
            {
                // Failures after the page was fetched are logged, and the download is marked as
                // failed.
                oErrorLog.Write("StartDownloadBitchute", ex.Message);
                m_DownloadState = enumDownloadState.ErrorOccured;
                DownloadErrorHandler(this, ex);
                SaveDetail();
            }
        }

        /// <summary>
        /// Reads candidate URLs from the JSON object assigned to window.__NUXT__ in the page,
        /// adding one mp4 row labelled large for each data entry that has a video url. It then
        /// names and starts the download in the same way as StartDownloadBitchute.
        /// </summary>
        private void StartDownloadRutv()
        {
            if (!ShouldContinue())
                return;

            var title = string.Empty;
            var line = string.Empty;

            HttpWebRequest request = null;
            HttpWebResponse response = null;
            try
            {
                request = (HttpWebRequest)WebRequest.Create(m_Videourl);
                if (m_UseProxy)
                {
                    WebProxy proxy = new WebProxy(m_Address, m_Port);
                    request.Proxy = proxy;
                }
                else
                {
                    request.Proxy = null;
                }
                request.UserAgent = "Mozilla/5.0";
                Program.DoNotUnEscape(request.Address);
                response = (HttpWebResponse)request.GetResponse();
                strSource = new StreamReader(response.GetResponseStream(), System.Text.Encoding.Default).ReadToEnd();
            }
            catch (Exception ex)
            {
                // Fetch failures are handled as in StartDownloadBitchute, under this method's own
                // log tag.
                oErrorLog.Write("StartDownloadRutv|DownloadString", ex.Message);
                m_DownloadState = enumDownloadState.ErrorOccured;
                DownloadErrorHandler(this, ex);
                SaveDetail();
                return;
            }

            try
            {
                if (m_DownloadState == enumDownloadState.ErrorOccured)
                    return;

                if (!string.IsNullOrEmpty(strSource))
                {
                    // The body after the assignment is captured lazily up to the first "};". The
                    // outer braces are therefore not in group 1 and are added back before
                    // decoding. For window.__NUXT__={"data":[]}; the group is "data":[], and the
                    // spaces around the equals sign are optional.
                    var regex = "window.__NUXT__[ ]{0,}=[ ]{0,}{(.*?)};";
                    var match = System.Text.RegularExpressions.Regex.Match(strSource, regex, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Singleline);
                    if (match != null && !string.IsNullOrEmpty(match.Value) && match.Groups.Count > 1)
                    {
                        var data = match.Groups[1].Value;
                        if (!string.IsNullOrEmpty(data))
                        {
                            // The casts below treat decoded objects as Hashtable and arrays as
                            // ArrayList. A value of another shape makes a cast throw, and the
                            // outer catch then logs and reports the error.
                            var jObject = cJson.JsonDecode("{" + data + "}");
                            if (jObject != null)
                            {
                                var jMain = (Hashtable)jObject;
                                if (jMain.ContainsKey("data") && jMain["data"] != null)
                                {
                                    var jData = (ArrayList)jMain["data"];
                                    // Each data entry with a non-null video.url adds one row, all
                                    // with extension mp4 and label large. For
                                    // {"data":[{"video":{"url":"u1"}},{}]} one row with u1 is
                                    // added. Two such entries would give two rows, which skips the
                                    // single-row branch and leaves the choice to the quality
                                    // prompt.
                                    for (var i = 0; i < jData.Count; i++)
                                    {
                                        var jVideo = (Hashtable)jData[i];
                                        if (jVideo.ContainsKey("video") && jVideo["video"] != null)
                                        {
                                            var jVideoInfo = (Hashtable)jVideo["video"];
                                            if (jVideoInfo.ContainsKey("url") && jVideoInfo["url"] != null)
                                            {
                                                var sUrl = Convert.ToString(jVideoInfo["url"]);
                                                AddToDownloadTable(oTable, sUrl, "mp4", "large");
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                if (oTable.Rows.Count > 0)
                {
                    var regex = "<meta name=\"title\" content=\"(.*?)\"[ ]{0,}>";
                    var match = System.Text.RegularExpressions.Regex.Match(strSource, regex, RegexOptions.IgnoreCase);
                    if (match == null || string.IsNullOrEmpty(match.Value))
                        match = System.Text.RegularExpressions.Regex.Match(strSource, "<title>(.*?)</title>", RegexOptions.IgnoreCase);
                    if (match == null || string.IsNullOrEmpty(match.Value))
                        match = System.Text.RegularExpressions.Regex.Match(strSource, "<title.*?>(.*?)</title>", RegexOptions.IgnoreCase);
                    if (match == null || string.IsNullOrEmpty(match.Value))
                        match = System.Text.RegularExpressions.Regex.Match(strSource, "<meta name=\"og:title\" content=\"(.*?)\"[ ]{0,}>", RegexOptions.IgnoreCase);
                    if (match != null && !string.IsNullOrEmpty(match.Value) && match.Groups.Count > 1)
                    {
                        title = match.Groups[1].Value;
                        //Decode the HTML string
                        byte[] data = System.Text.Encoding.Default.GetBytes(title);
                        title = System.Text.Encoding.UTF8.GetString(data);
                        title = DecodedUrl(title);
                        title = HttpUtility.HtmlDecode(title);
                        title = title.Replace("|", string.Empty);
                        title = title.Trim();
                    }
                }
                if (!string.IsNullOrEmpty(title))
                {
                    line = HttpUtility.HtmlDecode(title);
                    m_VideoTitle = title = line;
                    //Remove not allowed chars from the file name
                    // Get an array of invalid characters that may occur in file paths.
                    string regexSearch = new string(Path.GetInvalidFileNameChars());

                    Regex r = new Regex(string.Format("[{0}]", Regex.Escape(regexSearch)));
                    line = r.Replace(line, "");
                }

                var image = System.Text.RegularExpressions.Regex.Match(strSource, "<meta\\ (property|name)=\"og:image\"\\ content=\"(.*?)\"", RegexOptions.IgnoreCase);
                if (image != null && !string.IsNullOrEmpty(image.Value) && image.Groups.Count > 2)
                {
                    //Thumbnail URL received
                    m_ImagePath = image.Groups[2].ToString();
                }
                if (oTable.Rows.Count > 0)
                {
                    if (string.IsNullOrEmpty(m_QualityWithoutSpace))
                    {
                        m_QualityWithoutSpace = m_Quality;
                        m_QualityWithoutSpace = Regex.Replace(m_Quality, "[ ]", "");
                    }
                    string DownloadUrl = string.Empty;
                    string Extension = string.Empty;
                    if (oTable.Rows.Count > 0)
                    {
                        // As in StartDownloadBitchute, a single row sets the URL, extension and
                        // label. Several rows, all labelled large, leave DownloadUrl empty for the
                        // prompt below.
                        if (oTable.Rows.Count == 1)
                        {
                            DownloadUrl = Convert.ToString(oTable.Rows[0].ItemArray[0]);
                            m_QualityWithoutSpace = Convert.ToString(oTable.Rows[0].ItemArray[2]);
                            Extension = "." + Convert.ToString(oTable.Rows[0].ItemArray[1]);
                        }
                    }
                    //Check if the selected quality is available
                    if (string.IsNullOrEmpty(DownloadUrl) && this.QualityNotAvailable != null)
                    {
                        if (oTable != null && oTable.Rows.Count > 0)
                        {
                            QualityNotAvailableHandler(this, oTable, ref m_QualityWithoutSpace);
                            m_QualityWithoutSpace = Regex.Replace(m_QualityWithoutSpace, "[ ]", "");
                            DownloadUrl = GetDownloadUrl(oTable, m_QualityWithoutSpace, ref Extension);
                        }
                        else
                        {
                            m_DownloadState = enumDownloadState.ErrorOccured;
                            Exception ex = new Exception(GetCultureSpecificResourceString("VideoDownload_ErrorOccured"));
                            DownloadErrorHandler(this, ex);
                            return;
                        }
                    }

                    line = Path.Combine(m_Location, line + "_" + m_QualityWithoutSpace + Extension);
                    //Make sure that the file name is unique
                    line = GetUniqueFileName(line);
                    m_DownloadUrl = DownloadUrl;
                    if (!string.IsNullOrEmpty(m_DownloadFileName) & m_Resume)
                        m_FileName = m_DownloadFileName;
                    else
                        m_FileName = m_DownloadFileName = line;
                    m_VideoTitle = title;

                    m_DownloadState = enumDownloadState.Downloading;
                    SaveDetail();
                    this.DownloadStartedHandler(this, title, m_ImagePath);
                    Start();
                }
                else
                {
                    m_DownloadState = enumDownloadState.ErrorOccured;
                    Exception ex = new Exception(GetCultureSpecificResourceString("VideoDownload_ErrorOccured"));
                    DownloadErrorHandler(this, ex);
                }
            }
            catch (Exception ex)
            {
                // Parse and start failures after the fetch are logged under the bare method name,
                // and the detail is saved.
                oErrorLog.Write("StartDownloadRutv", ex.Message);
                m_DownloadState = enumDownloadState.ErrorOccured;
                DownloadErrorHandler(this, ex);
                SaveDetail();
            }
        }

        /// <summary>
        /// Collects several quality variants from a JSON options attribute and maps each variant
        /// name to the quality labels used elsewhere in this class. When several remain, it picks
        /// one from the requested quality before falling back to the prompt. Unlike the other two
        /// methods, it fetches through GetStringFromUrl with a cookie container and does not set
        /// strSource.
        /// </summary>
        private void StartDownloadOkru()
        {
            if (!ShouldContinue())
                return;

            var title = string.Empty;
            var line = string.Empty;

            try
            {
                var cookie = new CookieContainer();
                // Both requests send the same user agent and share one CookieContainer passed by
                // ref. The body returned for the site root is thrown away, and the page request
                // then runs with the same container.
                GetStringFromUrl("https://ok.ru/", "Mozilla/5.0 Gecko/20100101 Firefox/81.0", false, ref cookie);
                var responseBody = GetStringFromUrl(m_Videourl, "Mozilla/5.0 Gecko/20100101 Firefox/81.0", false, ref cookie);

                // An empty body skips candidate, title and thumbnail parsing. The table check
                // below then reports the error.
                if (!string.IsNullOrEmpty(responseBody))
                {
                    // Only the first data-options attribute in the page is used. The lazy group
                    // stops at the first literal double quote, so the raw attribute value must not
                    // contain one.
                    var regex = "data-options=\"(.*?)\"";
                    var dataMatch = System.Text.RegularExpressions.Regex.Match(responseBody, regex, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Singleline);
                    if (dataMatch != null && !string.IsNullOrEmpty(dataMatch.Value) && dataMatch.Groups.Count > 1)
                    {
                        var data = dataMatch.Groups[1].Value;
                        if (!string.IsNullOrEmpty(data))
                        {
                            // The attribute value is HTML-encoded, for example quotes as &quot;,
                            // so it must be decoded before JSON parsing.
                            data = HttpUtility.HtmlDecode(data);
                            var jObject = cJson.JsonDecode(data);
                            if (jObject != null)
                            {
                                var jMain = (Hashtable)jObject;
                                if (jMain.ContainsKey("flashvars") && jMain["flashvars"] != null)
                                {
                                    var jFlashVars = (Hashtable)jMain["flashvars"];
                                    if (jFlashVars.ContainsKey("metadata") && jFlashVars["metadata"] != null)
                                    {
                                        // metadata is a JSON document stored as a string inside
                                        // flashvars, so it is decoded a second time to reach the
                                        // videos array.
                                        var sMetaData = Convert.ToString(jFlashVars["metadata"]);
                                        if (!string.IsNullOrEmpty(sMetaData))
                                        {
                                            var jMetaData = (Hashtable)cJson.JsonDecode(sMetaData);
                                            if (jMetaData.ContainsKey("videos") && jMetaData["videos"] != null)
                                            {
                                                var jVideos = (ArrayList)jMetaData["videos"];
                                                for (var i = 0; i < jVideos.Count; i++)
                                                {
                                                    // Each videos entry is one variant with optional
                                                    // name, url and disallowed fields; a missing or null
                                                    // name or url leaves an empty string.
                                                    var jVideo = (Hashtable)jVideos[i];
                                                    var sUrl = string.Empty;
                                                    var sName = string.Empty;
                                                    var bDisallowed = false;
                                                    if (jVideo.ContainsKey("name") && jVideo["name"] != null)
                                                        sName = Convert.ToString(jVideo["name"]);
                                                    if (jVideo.ContainsKey("url") && jVideo["url"] != null)
                                                        sUrl = Convert.ToString(jVideo["url"]);
                                                    // Variants marked disallowed are skipped, and a
                                                    // missing or null flag counts as allowed.
                                                    if (jVideo.ContainsKey("disallowed") && jVideo["disallowed"] != null)
                                                        bDisallowed = Convert.ToBoolean(jVideo["disallowed"]);
                                                    if (!bDisallowed)
                                                    {
                                                        var sQuality = string.Empty;
                                                        // mobile and lowest map to small, low to medium, sd
                                                        // to large, hd to hd720 and full to hd1080. Any
                                                        // other name leaves the label empty, and the row is
                                                        // still added with that empty label.
                                                        if (sName == "mobile" || sName == "lowest")
                                                        {
                                                            sQuality = "small";
                                                        }
                                                        else if (sName == "low")
                                                        {
                                                            sQuality = "medium";
                                                        }
                                                        else if (sName == "sd")
                                                        {
                                                            sQuality = "large";
                                                        }
                                                        else if (sName == "hd")
                                                        {
                                                            sQuality = "hd720";
                                                        }
                                                        else if (sName == "full")
                                                        {
                                                            sQuality = "hd1080";
                                                        }
                                                        AddToDownloadTable(oTable, sUrl, "mp4", sQuality);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Title patterns are tried in this order: meta name=title, meta
                    // property=title, plain title element, meta name=og:title, then meta
                    // property=og:title. Each is tried only while the previous match is empty.
                    var regex_metaTitle = "<meta name=\"title\" content=\"(.*?)\"[ ]{0,}>";
                    var metaTitle = System.Text.RegularExpressions.Regex.Match(responseBody, regex_metaTitle, RegexOptions.IgnoreCase);
                    if (metaTitle == null || string.IsNullOrEmpty(metaTitle.Value))
                        metaTitle = System.Text.RegularExpressions.Regex.Match(responseBody, "<meta property=\"title\" content=\"(.*?)\"[ ]{0,}>", RegexOptions.IgnoreCase);
                    if (metaTitle == null || string.IsNullOrEmpty(metaTitle.Value))
                        metaTitle = System.Text.RegularExpressions.Regex.Match(responseBody, "<title>(.*?)</title>", RegexOptions.IgnoreCase);
                    if (metaTitle == null || string.IsNullOrEmpty(metaTitle.Value))
                        metaTitle = System.Text.RegularExpressions.Regex.Match(responseBody, "<meta name=\"og:title\" content=\"(.*?)\"[ ]{0,}>", RegexOptions.IgnoreCase);
                    if (metaTitle == null || string.IsNullOrEmpty(metaTitle.Value))
                        metaTitle = System.Text.RegularExpressions.Regex.Match(responseBody, "<meta property=\"og:title\" content=\"(.*?)\"[ ]{0,}>", RegexOptions.IgnoreCase);
                    if (metaTitle != null && !string.IsNullOrEmpty(metaTitle.Value) && metaTitle.Groups.Count > 1)
                    {
                        title = metaTitle.Groups[1].Value;
                        //Decode the HTML string
                        byte[] data = System.Text.Encoding.Default.GetBytes(title);
                        title = System.Text.Encoding.UTF8.GetString(data);
                        title = DecodedUrl(title);
                        title = HttpUtility.HtmlDecode(title);
                        title = title.Replace("|", string.Empty);
                        title = title.Trim();
                    }
                    if (!string.IsNullOrEmpty(title))
                    {
                        line = HttpUtility.HtmlDecode(title);
                        m_VideoTitle = title = line;
                        //Remove not allowed chars from the file name
                        // Get an array of invalid characters that may occur in file paths.
                        string regexSearch = new string(Path.GetInvalidFileNameChars());

                        Regex r = new Regex(string.Format("[{0}]", Regex.Escape(regexSearch)));
                        line = r.Replace(line, "");
                    }

                    //Thumbnail
                    var image = System.Text.RegularExpressions.Regex.Match(responseBody, "<meta\\ (property|name)=\"og:image\"\\ content=\"(.*?)\"", RegexOptions.IgnoreCase);
                    if (image != null && !string.IsNullOrEmpty(image.Value) && image.Groups.Count > 2)
                    {
                        //Thumbnail URL received
                        m_ImagePath = image.Groups[2].ToString();
                    }
                }
                if (oTable.Rows.Count > 0)
                {
                    if (string.IsNullOrEmpty(m_QualityWithoutSpace))
                    {
                        m_QualityWithoutSpace = m_Quality;
                        m_QualityWithoutSpace = Regex.Replace(m_Quality, "[ ]", "");
                    }
                    string DownloadUrl = string.Empty;
                    string Extension = string.Empty;
                    if (oTable.Rows.Count > 0)
                    {
                        if (oTable.Rows.Count == 1)
                        {
                            DownloadUrl = Convert.ToString(oTable.Rows[0].ItemArray[0]);
                            m_QualityWithoutSpace = Convert.ToString(oTable.Rows[0].ItemArray[2]);
                            Extension = "." + Convert.ToString(oTable.Rows[0].ItemArray[1]);
                        }
                        else
                        {
                            // With several rows the requested label picks the row, compared in
                            // lower case so HD720 matches hd720. 8k, 4k and highres all take the
                            // hd1080 row, since no higher label is produced above.
                            // m_QualityWithoutSpace is not changed here, so a 4k request served by
                            // the hd1080 row still names the file with _4k.
                            switch (m_QualityWithoutSpace.ToLower())
                            {
                                case "8k":
                                case "4k":
                                case "highres":
                                case "hd1080":
                                    DownloadUrl = GetDownloadUrl(oTable, "hd1080", ref Extension);
                                    break;
                                case "hd720":
                                    DownloadUrl = GetDownloadUrl(oTable, "hd720", ref Extension);
                                    break;
                                case "large":
                                    DownloadUrl = GetDownloadUrl(oTable, "large", ref Extension);
                                    break;
                                case "medium":
                                    DownloadUrl = GetDownloadUrl(oTable, "medium", ref Extension);
                                    break;
                                case "small":
                                    DownloadUrl = GetDownloadUrl(oTable, "small", ref Extension);
                                    break;
                                default:
                                    break;
                            }
                            // When the switch found nothing, this looks up the requested label
                            // exactly as stored. An empty result leads to the quality prompt below.
                            if (string.IsNullOrEmpty(DownloadUrl))
                                DownloadUrl = GetDownloadUrl(oTable, m_QualityWithoutSpace, ref Extension);
                        }
                    }
                    //Check if the selected quality is available
                    if (string.IsNullOrEmpty(DownloadUrl) && this.QualityNotAvailable != null)
                    {
                        if (oTable != null && oTable.Rows.Count > 0)
                        {
                            // The label chosen through the prompt replaces m_QualityWithoutSpace,
                            // so that label is the one used in the file name built next.
                            QualityNotAvailableHandler(this, oTable, ref m_QualityWithoutSpace);
                            m_QualityWithoutSpace = Regex.Replace(m_QualityWithoutSpace, "[ ]", "");
                            DownloadUrl = GetDownloadUrl(oTable, m_QualityWithoutSpace, ref Extension);
                        }
                        else
                        {
                            m_DownloadState = enumDownloadState.ErrorOccured;
                            Exception ex = new Exception(GetCultureSpecificResourceString("VideoDownload_ErrorOccured"));
                            DownloadErrorHandler(this, ex);
                            SaveDetail();
                            return;
                        }
                    }

                    line = Path.Combine(m_Location, line + "_" + m_QualityWithoutSpace + Extension);
                    //Make sure that the file name is unique
                    line = GetUniqueFileName(line);
                    m_DownloadUrl = DownloadUrl;
                    if (!string.IsNullOrEmpty(m_DownloadFileName) & m_Resume)
                        m_FileName = m_DownloadFileName;
                    else
                        m_FileName = m_DownloadFileName = line;
                    m_VideoTitle = title;

                    m_DownloadState = enumDownloadState.Downloading;
                    SaveDetail();
                    this.DownloadStartedHandler(this, title, m_ImagePath);
                    Start();
                }
                else
                {
                    m_DownloadState = enumDownloadState.ErrorOccured;
                    Exception ex = new Exception(GetCultureSpecificResourceString("VideoDownload_ErrorOccured"));
                    DownloadErrorHandler(this, ex);
                }
            }
            catch (Exception ex)
            {
                oErrorLog.Write("StartDownloadOkru", ex.Message);
                m_DownloadState = enumDownloadState.ErrorOccured;
                DownloadErrorHandler(this, ex);
                SaveDetail();
            }
        }
    }
}
