/*
 * Scraping entry points that turn a page URL into a started download for several sites, all
 * sharing the VideoDownloader state fields. StartDownloadLemonde and StartDownloadPhotoBucket
 * fetch or parse the page and fill oTable with rows of url, extension and quality. They then pick
 * a row by the requested quality (m_QualityWithoutSpace), build a unique target path under
 * m_Location and save details. Next they raise DownloadStartedHandler and call Start. Lemonde
 * pages may instead hand off to StartDownloadDailyMotion or StartDownloadYoutube, and the two
 * Sohu-style methods only locate a vid and pass the page to DownloadFromSohu. Every failure path
 * sets m_DownloadState to ErrorOccured and raises DownloadErrorHandler.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Web;

namespace YouTubeDownloader
{
    public partial class VideoDownloader
    {
        #region lemonde
        /// <summary>
        /// Gets the media id (Mid) either from the URL fragment or by scraping the page, then asks
        /// a JSON delivery endpoint for the sources and starts the chosen one; some pages end in a
        /// handoff to another site's downloader instead.
        /// </summary>
        private void StartDownloadLemonde()
        {
            // ShouldContinue gates the whole method; when it returns false nothing is fetched and
            // no state changes.
            if (!ShouldContinue())
            {
                return;
            }
            string VideoName = string.Empty;
            string Mid = string.Empty;

            // Captures the text after '#' up to the next '/' or the end, for example
            // "...article#abc123/x" gives Mid "abc123"; a URL without '#' leaves Mid empty and
            // triggers the page scrape below.
            string pattern = "\\#(.*?)(/|$)";

            Match m = Regex.Match(m_Videourl, pattern, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Singleline);
            if(m != null && !string.IsNullOrEmpty(m.Value) && m.Groups.Count > 1)
            {
                Mid = m.Groups[1].Value;
            }

            // The page is only downloaded when the fragment gave no id; with a fragment, strSource
            // is not refreshed by this method.
            if (string.IsNullOrEmpty(Mid))
            {
                HttpWebRequest oRequest = null;
                HttpWebResponse oResponse = null;
                try
                {
                    oRequest = (HttpWebRequest)WebRequest.Create(m_Videourl);
                    // With m_UseProxy the request goes through m_Address:m_Port; otherwise Proxy
                    // is set to null so no system proxy is used.
                    if (m_UseProxy)
                    {
                        WebProxy oProxy = new WebProxy(m_Address, m_Port);
                        oRequest.Proxy = oProxy;
                    }
                    else
                    {
                        oRequest.Proxy = null;
                    }
                    Program.DoNotUnEscape(oRequest.Address);
                    oResponse = (HttpWebResponse)oRequest.GetResponse();
                    // The page is read with the system default encoding into the strSource field,
                    // which is reused further down for the og:image search.
                    strSource = new StreamReader(oResponse.GetResponseStream(), Encoding.Default).ReadToEnd();
                    if (!string.IsNullOrEmpty(strSource))
                    {
                        // First source of the id: the object passed to
                        // myPlayer.loadInPlayer({...}); the inner id:'...' value becomes Mid.
                        pattern = "myPlayer.loadInPlayer\\({(.*?)(\\);)";
                        m = Regex.Match(strSource, pattern, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Singleline);
                        if (m != null && !string.IsNullOrEmpty(m.Value) && m.Groups.Count > 1)
                        {
                            string value = m.Groups[1].Value;
                            pattern = "id:[ ]{0,}'(.*?)'";
                            Match oIdMatch = Regex.Match(value, pattern, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Singleline);
                            if (oIdMatch != null && !string.IsNullOrEmpty(oIdMatch.Value) && oIdMatch.Groups.Count > 1)
                            {
                                Mid = oIdMatch.Groups[1].Value;
                            }
                        }

                        // The contentUrl and data-id fallbacks run only when the loadInPlayer call
                        // itself was not found; if it was found but held no id, Mid stays empty
                        // and the table ends up empty.
                        if (!(m != null && !string.IsNullOrEmpty(m.Value)))
                        {
                            // contentUrl is tried with double quotes first and then single quotes,
                            // because the regex for each quote style is separate.
                            pattern = "contentUrl\"[ ]{0,}:[ ]{0,}\"(.*?)\"";
                            m = Regex.Match(strSource, pattern, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Singleline);
                            if (!(m != null && !string.IsNullOrEmpty(m.Value)))
                            {
                                pattern = "contentUrl\"[ ]{0,}:[ ]{0,}'(.*?)'";
                                m = Regex.Match(strSource, pattern, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Singleline);
                            }

                            if (m != null && !string.IsNullOrEmpty(m.Value))
                            {
                                if (m.Groups.Count > 1)
                                {
                                    string s = m.Groups[1].Value;
                                    if (!string.IsNullOrEmpty(s))
                                    {
                                        // new Uri throws on a relative or malformed value; that
                                        // lands in the catch below, which logs and ends the
                                        // method.
                                        Uri myUri = new Uri(s);
                                        string host = myUri.Host;
                                        if (!string.IsNullOrEmpty(host))
                                        {
                                            host = host.ToLower();
                                            // An embedded player hosted elsewhere is downloaded by
                                            // that site's method and this method returns without
                                            // touching oTable.
                                            if (host.Contains("dailymotion"))
                                            {
                                                StartDownloadDailyMotion(s);
                                                return;
                                            }
                                            else if (host.Contains("youtube"))
                                            {
                                                StartDownloadYoutube(s);
                                                return;
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Last fallback: data-id and data-provider attributes, each tried
                                // with double then single quotes; only the providers "youtube" and
                                // "dailymotion" are handled, and the id is appended to that site's
                                // standard video URL.
                                pattern = "data-id[ ]{0,}=[ ]{0,}\"(.*?)\"";
                                m = Regex.Match(strSource, pattern, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Singleline);
                                if (!(m != null && !string.IsNullOrEmpty(m.Value)))
                                {
                                    pattern = "data-id[ ]{0,}=[ ]{0,}'(.*?)'";
                                    m = Regex.Match(strSource, pattern, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Singleline);
                                }

                                if (m != null && !string.IsNullOrEmpty(m.Value) && m.Groups.Count > 1)
                                {
                                    string id = m.Groups[1].Value;
                                    string provider = string.Empty;
                                    pattern = "data-provider[ ]{0,}=[ ]{0,}\"(.*?)\"";
                                    m = Regex.Match(strSource, pattern, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Singleline);
                                    if (!(m != null && !string.IsNullOrEmpty(m.Value)))
                                    {
                                        pattern = "data-provider[ ]{0,}=[ ]{0,}'(.*?)'";
                                        m = Regex.Match(strSource, pattern, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Singleline);
                                    }

                                    if (m != null && !string.IsNullOrEmpty(m.Value) && m.Groups.Count > 1)
                                    {
                                        provider = m.Groups[1].Value;
                                        if (!string.IsNullOrEmpty(provider))
                                        {
                                            provider = provider.ToLower();
                                            if (provider == "youtube")
                                            {
                                                StartDownloadYoutube("https://www.youtube.com/watch?v=" + id);
                                                return;
                                            }
                                            else if (provider == "dailymotion")
                                            {
                                                StartDownloadDailyMotion("https://www.dailymotion.com/video/" + id);
                                                return;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A failure during the page scrape is logged, marked ErrorOccured, reported
                    // and saved, and the method returns before the delivery step.
                    oErrorLog.Write("StartDownloadLemonde|DownloadString", ex.Message);
                    m_DownloadState = VideoDownloader.enumDownloadState.ErrorOccured;
                    this.DownloadErrorHandler(this, ex);
                    this.SaveDetail();
                    return;
                }
            }
            try
            {
                // Returns quietly when the download state already reads ErrorOccured, so no second
                // error event is raised.
                if (m_DownloadState == VideoDownloader.enumDownloadState.ErrorOccured)
                {
                    return;
                }
                string sTitle = string.Empty;
                if (!string.IsNullOrEmpty(Mid))
                {
                    // Asks the delivery endpoint for the video's JSON description; the response is
                    // expected to be an object holding "title" and "jwconf.playlist[].sources[]".
                    string jurl = string.Format("http://www.ultimedia.com/deliver/video?video={0}", Mid);
                    string jsource = this.GetStringFromUrl(jurl, "Mozilla/5.0");
                    if (!string.IsNullOrEmpty(jsource))
                    {
                        object oJson = cJson.JsonDecode(jsource);
                        if (oJson != null)
                        {
                            // The casts assume the JSON shapes (object, arrays of objects); a
                            // different shape throws InvalidCastException, which the outer catch
                            // turns into an error.
                            Hashtable htVideo = (Hashtable)oJson;
                            if (htVideo.ContainsKey("title") && htVideo["title"] != null)
                            {
                                sTitle = Convert.ToString(htVideo["title"]);
                            }

                            if (htVideo.ContainsKey("jwconf") && htVideo["jwconf"] != null)
                            {
                                Hashtable jwconf = (Hashtable)htVideo["jwconf"];
                                if (jwconf.ContainsKey("playlist") && jwconf["playlist"] != null)
                                {
                                    ArrayList playlist = (ArrayList)jwconf["playlist"];
                                    foreach (Hashtable playlistitem in playlist)
                                    {
                                        if (playlistitem.ContainsKey("sources") && playlistitem["sources"] != null)
                                        {
                                            ArrayList sources = (ArrayList)playlistitem["sources"];
                                            foreach (Hashtable source in sources)
                                            {
                                                if (source.ContainsKey("label") && source["label"] != null && source.ContainsKey("file") && source["file"] != null)
                                                {
                                                    string label = Convert.ToString(source["label"]);
                                                    string file = Convert.ToString(source["file"]);
                                                    // The label is read as "ext_height", for example
                                                    // "mp4_720" gives ext "mp4" and sHeight "720". A label
                                                    // without "_" makes arrLabelParts[1] throw, which ends the whole
                                                    // parse through the catch.
                                                    string[] arrLabelParts = label.Split(new string[] { "_" }, StringSplitOptions.None);
                                                    string sHeight = arrLabelParts[1];
                                                    string sQuality = string.Empty;
                                                    string ext = arrLabelParts[0];
                                                    // Only 720, 480 and 360 map to quality names;
                                                    // sources at any other height leave sQuality empty and are
                                                    // not added to the table.
                                                    if (sHeight == "720")
                                                    {
                                                        sQuality = "hd720";
                                                    }
                                                    else if (sHeight == "480")
                                                    {
                                                        sQuality = "medium";
                                                    }
                                                    else if (sHeight == "360")
                                                    {
                                                        sQuality = "small";
                                                    }

                                                    if (!string.IsNullOrEmpty(file) && !string.IsNullOrEmpty(sQuality))
                                                    {
                                                        // Each accepted source becomes a row of url,
                                                        // extension and quality; several sources at the same
                                                        // height produce several rows.
                                                        this.AddToDownloadTable(this.oTable, file, ext, sQuality);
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

                if (!string.IsNullOrEmpty(sTitle))
                {
                    // Re-encodes the title with the default code page and reads those bytes back
                    // as UTF-8, so a UTF-8 title whose bytes had been read as default-code-page
                    // characters gets its characters back.
                    byte[] bytes = Encoding.Default.GetBytes(sTitle);
                    sTitle = Encoding.UTF8.GetString(bytes);
                    VideoName = HttpUtility.HtmlDecode(sTitle);
                    m_VideoTitle = sTitle = VideoName;
                    // Builds a regex character class from all invalid file name characters
                    // (escaped) and removes them; for example "A/B: C" becomes "AB C" on Windows.
                    string regex = new string(Path.GetInvalidFileNameChars());
                    VideoName = Regex.Replace(VideoName, "[" + Regex.Escape(regex) + "]", "");
                }

                Match oImageMatch;
                Match m6;
                // Looks for an og:image meta tag with either property or name; group 2 is the
                // content value used as the thumbnail in m_ImagePath.
                oImageMatch = m6 = Regex.Match(strSource, "<meta\\ (property|name)=\"og:image\"\\ content=\"(.*?)\"", RegexOptions.IgnoreCase);
                if (oImageMatch != null && !string.IsNullOrEmpty(oImageMatch.Value) && oImageMatch.Groups.Count > 2)
                {
                    m_ImagePath = oImageMatch.Groups[2].ToString();
                }
                if (oTable.Rows.Count > 0)
                {
                    // m_QualityWithoutSpace is only derived from m_Quality when it is still empty;
                    // spaces are stripped, so "HD 720" becomes "HD720".
                    if(string.IsNullOrEmpty(m_QualityWithoutSpace))
                    {
                        m_QualityWithoutSpace = m_Quality;
                        m_QualityWithoutSpace = Regex.Replace(m_Quality, "[ ]", "");
                    }
                    string url = string.Empty;
                    string ext = string.Empty;

                    if (oTable.Rows.Count > 0)
                    {
                        // With exactly one row, that row is used whatever quality was requested,
                        // and m_QualityWithoutSpace is overwritten with the row's quality.
                        if (oTable.Rows.Count == 1)
                        {
                            url = Convert.ToString(oTable.Rows[0].ItemArray[0]);
                            m_QualityWithoutSpace = Convert.ToString(oTable.Rows[0].ItemArray[2]);
                            ext = "." + Convert.ToString(oTable.Rows[0].ItemArray[1]);
                        }
                        else
                        {
                            // Requested qualities are folded onto the three names this site
                            // offers: 8k, 4k, highres, hd1080 and hd720 all ask for "hd720", large
                            // and medium ask for "medium", anything else is looked up as given
                            // (lowercased).
                            string quality = m_QualityWithoutSpace.ToLower();
                            if (quality == "8k" || quality == "4k" || quality == "highres" || quality == "hd1080" || quality == "hd720")
                            {
                                url = this.GetDownloadUrl(oTable, "hd720", ref ext);
                            }
                            else if(quality == "large" || quality == "medium")
                            {
                                url = this.GetDownloadUrl(oTable, "medium", ref ext);
                            }
                            else
                            {
                                url = this.GetDownloadUrl(oTable, quality, ref ext);
                            }
                        }
                    }
                    // When no row matched and a QualityNotAvailable handler is attached, the
                    // handler may replace m_QualityWithoutSpace by ref from the table's offerings;
                    // the new value is stripped of spaces and looked up again.
                    if (string.IsNullOrEmpty(url) && QualityNotAvailable != null)
                    {
                        if (oTable != null && oTable.Rows.Count > 0)
                        {
                            QualityNotAvailableHandler(this, oTable, ref m_QualityWithoutSpace);
                            m_QualityWithoutSpace = Regex.Replace(m_QualityWithoutSpace, "[ ]", "");
                            url = this.GetDownloadUrl(oTable, m_QualityWithoutSpace, ref ext);
                        }
                        else
                        {
                            m_DownloadState = VideoDownloader.enumDownloadState.ErrorOccured;
                            Exception ex = new Exception(GetCultureSpecificResourceString("VideoDownload_ErrorOccured"));
                            this.DownloadErrorHandler(this, ex);
                            return;
                        }
                    }

                    // Target path is m_Location plus title, quality and extension, for example
                    // title "My Clip", quality "hd720", ext ".mp4" gives "My Clip_hd720.mp4";
                    // GetUniqueFileName then adjusts it if that name is taken.
                    VideoName = Path.Combine(m_Location, VideoName + "_" + m_QualityWithoutSpace + ext);
                    VideoName = GetUniqueFileName(VideoName);
                    m_DownloadUrl = url;

                    // When resuming with a stored m_DownloadFileName, that file is kept so the
                    // download continues into it; otherwise the new unique path becomes both
                    // m_FileName and m_DownloadFileName.
                    if (!string.IsNullOrEmpty(m_DownloadFileName) & m_Resume)
                    {
                        m_FileName = m_DownloadFileName;
                    }
                    else
                    {
                        m_FileName = m_DownloadFileName = VideoName;
                    }
                    m_VideoTitle = sTitle;
                    // The state is set to Downloading and saved before the started event is raised
                    // and Start begins the transfer.
                    m_DownloadState = VideoDownloader.enumDownloadState.Downloading;
                    this.SaveDetail();
                    this.DownloadStartedHandler(this, sTitle, m_ImagePath);
                    this.Start();
                }
                else
                {
                    // An empty table means no playable source was found; this is reported as an
                    // error without calling SaveDetail.
                    m_DownloadState = VideoDownloader.enumDownloadState.ErrorOccured;
                    Exception ex = new Exception(GetCultureSpecificResourceString("VideoDownload_ErrorOccured"));
                    this.DownloadErrorHandler(this, ex);
                }
            }
            catch (Exception ex)
            {
                // Errors here are logged, the state is set to ErrorOccured and the error handler
                // is raised.
                oErrorLog.Write("StartDownloadLemonde", ex.Message);
                m_DownloadState = VideoDownloader.enumDownloadState.ErrorOccured;
                this.DownloadErrorHandler(this, ex);
                this.SaveDetail();
            }
        }
        #endregion

        #region photobucket
        /// <summary>
        /// Scrapes the page's embedded media object for a single file URL, reads the title and
        /// thumbnail from the page's meta tags, then picks the row and starts the download in the
        /// same way as the Lemonde path.
        /// </summary>
        private void StartDownloadPhotoBucket()
        {
            if (!ShouldContinue())
            {
                return;
            }
            string VideoName = string.Empty;
            string FileName = string.Empty;

            try
            {
                string data = this.GetStringFromUrl(m_Videourl, string.Empty);
                if (!string.IsNullOrEmpty(data))
                {
                    // Captures the body of the object literal that follows "Pb.Data.Shared.MEDIA,"
                    // up to "});"; the braces are re-added below so JsonDecode receives a whole
                    // object.
                    string pattern = "Pb\\.Data\\.Shared\\.MEDIA,[ ]{0,}\\{(.*?)(}\\);)";
                    Match m = Regex.Match(data, pattern, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Singleline);
                    if (m != null && !string.IsNullOrEmpty(m.Value) && m.Groups.Count > 1)
                    {
                        string jString = m.Groups[1].Value;
                        jString = "{" + jString + "}";
                        string jStringDecoded = HttpUtility.HtmlDecode(jString);
                        object obj = cJson.JsonDecode(jString);
                        if (obj != null)
                        {
                            Hashtable resultTable = (Hashtable)obj;
                            if (resultTable.ContainsKey("linkcodes") && resultTable["linkcodes"] != null)
                            {
                                Hashtable linkcodes = (Hashtable)resultTable["linkcodes"];
                                if (linkcodes.ContainsKey("html") && linkcodes["html"] != null)
                                {
                                    string html = Convert.ToString(linkcodes["html"]);
                                    // The linkcodes.html value is HTML-decoded and then
                                    // URL-decoded so that its "file=" query parameter can be read
                                    // as a plain URL, ending at the next '&' or the end of the
                                    // string.
                                    string actualhtml = HttpUtility.UrlDecode(HttpUtility.HtmlDecode(html));
                                    pattern = "file=(.*?)(&|$)";
                                    Match m2 = Regex.Match(actualhtml, pattern, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Singleline);
                                    if (m2 != null && !string.IsNullOrEmpty(m2.Value) && m2.Groups.Count > 1)
                                    {
                                        string url = m2.Groups[1].Value;
                                        if (!string.IsNullOrEmpty(url))
                                        {
                                            // At most one row is added here, always labelled mp4
                                            // and "large" with the number 480 in the fourth
                                            // column.
                                            this.oTable.Rows.Add(url, "mp4", "large", 480);
                                        }
                                    }
                                }
                            }
                        }
                    }

                    if (string.IsNullOrEmpty(FileName))
                    {
                        // Title sources are tried in order: meta name="title", meta
                        // property="title", the <title> element, then og:title as name and as
                        // property; the first match wins.
                        pattern = "<meta name=\"title\" content=\"(.*?)\"[ ]{0,}>";
                        m = Regex.Match(data, pattern, RegexOptions.IgnoreCase);
                        if (m == null || string.IsNullOrEmpty(m.Value))
                        {
                            m = Regex.Match(data, "<meta property=\"title\" content=\"(.*?)\"[ ]{0,}>", RegexOptions.IgnoreCase);
                        }
                        if (m == null || string.IsNullOrEmpty(m.Value))
                        {
                            m = Regex.Match(data, "<title>(.*?)</title>", RegexOptions.IgnoreCase);
                        }
                        if (m == null || string.IsNullOrEmpty(m.Value))
                        {
                            m = Regex.Match(data, "<meta name=\"og:title\" content=\"(.*?)\"[ ]{0,}>", RegexOptions.IgnoreCase);
                        }
                        if (m == null || string.IsNullOrEmpty(m.Value))
                        {
                            m = Regex.Match(data, "<meta property=\"og:title\" content=\"(.*?)\"[ ]{0,}>", RegexOptions.IgnoreCase);
                        }
                        if (m != null && !string.IsNullOrEmpty(m.Value) && m.Groups.Count > 1)
                        {
                            FileName = m.Groups[1].Value;
                            // Same default-code-page to UTF-8 reinterpretation as for the Lemonde
                            // title, followed by DecodedUrl, removal of '|' and trimming.
                            byte[] bytes = Encoding.Default.GetBytes(FileName);
                            FileName = Encoding.UTF8.GetString(bytes);
                            FileName = DecodedUrl(FileName);
                            FileName = FileName.Replace("|", string.Empty);
                            FileName = FileName.Trim();
                        }
                    }
                    Match m2_;
                    // Thumbnail comes from the og:image meta tag, property or name form, group 2.
                    m2_ = m2_ = Regex.Match(data, "<meta\\ (property|name)=\"og:image\"\\ content=\"(.*?)\"", RegexOptions.IgnoreCase);
                    if (m2_ != null && !string.IsNullOrEmpty(m2_.Value) && m2_.Groups.Count > 2)
                    {
                        m_ImagePath = m2_.Groups[2].ToString();
                    }
                    // The title is HTML-decoded for m_VideoTitle and then stripped of invalid file
                    // name characters for the on-disk name.
                    if (!string.IsNullOrEmpty(FileName))
                    {
                        VideoName = HttpUtility.HtmlDecode(FileName);
                        m_VideoTitle = FileName = VideoName;
                        string regex = new string(Path.GetInvalidFileNameChars());
                        VideoName = Regex.Replace(VideoName, "[" + Regex.Escape(regex) + "]", "");
                    }
                }

                if (oTable.Rows.Count > 0)
                {
                    if (string.IsNullOrEmpty(m_QualityWithoutSpace))
                    {
                        m_QualityWithoutSpace = m_Quality;
                        m_QualityWithoutSpace = Regex.Replace(m_Quality, "[ ]", "");
                    }
                    string url = string.Empty;
                    string ext = string.Empty;

                    if (oTable.Rows.Count > 0)
                    {
                        // A single row is taken as is, and its quality ("large") becomes
                        // m_QualityWithoutSpace.
                        if (oTable.Rows.Count == 1)
                        {
                            url = Convert.ToString(oTable.Rows[0].ItemArray[0]);
                            m_QualityWithoutSpace = Convert.ToString(oTable.Rows[0].ItemArray[2]);
                            ext = "." + Convert.ToString(oTable.Rows[0].ItemArray[1]);
                        }
                        else
                        {
                            string quality = m_QualityWithoutSpace.ToLower();
                            // Any of the high qualities or "large" maps to "large"; other requests
                            // are looked up with m_QualityWithoutSpace unchanged, not lowercased.
                            if (quality == "8k" || quality == "4k" || quality == "highres" || quality == "hd1080" || quality == "hd720" || quality == "large")
                            {
                                url = this.GetDownloadUrl(oTable, "large", ref ext);
                            }
                            else
                            {
                                url = this.GetDownloadUrl(oTable, m_QualityWithoutSpace, ref ext);
                            }
                        }
                    }
                    // As in the Lemonde path, an attached QualityNotAvailable handler may choose
                    // another quality by ref before a second lookup.
                    if (string.IsNullOrEmpty(url) && QualityNotAvailable != null)
                    {
                        if (oTable != null && oTable.Rows.Count > 0)
                        {
                            QualityNotAvailableHandler(this, oTable, ref m_QualityWithoutSpace);
                            m_QualityWithoutSpace = Regex.Replace(m_QualityWithoutSpace, "[ ]", "");
                            url = this.GetDownloadUrl(oTable, m_QualityWithoutSpace, ref ext);
                        }
                        else
                        {
                            m_DownloadState = VideoDownloader.enumDownloadState.ErrorOccured;
                            Exception ex = new Exception(GetCultureSpecificResourceString("VideoDownload_ErrorOccured"));
                            this.DownloadErrorHandler(this, ex);
                            return;
                        }
                    }

                    // Builds "<title>_<quality><ext>" under m_Location and makes it unique, for
                    // example "Trip_large.mp4".
                    VideoName = Path.Combine(m_Location, VideoName + "_" + m_QualityWithoutSpace + ext);
                    VideoName = GetUniqueFileName(VideoName);
                    m_DownloadUrl = url;

                    // A resumed download keeps its stored file name; a new one uses the freshly
                    // built path.
                    if (!string.IsNullOrEmpty(m_DownloadFileName) & m_Resume)
                    {
                        m_FileName = m_DownloadFileName;
                    }
                    else
                    {
                        m_FileName = m_DownloadFileName = VideoName;
                    }
                    // The title is saved, the state becomes Downloading and is persisted, then the
                    // started event fires and Start runs.
                    m_VideoTitle = FileName;
                    m_DownloadState = VideoDownloader.enumDownloadState.Downloading;
                    this.SaveDetail();
                    this.DownloadStartedHandler(this, FileName, m_ImagePath);
                    this.Start();
                }
                else
                {
                    m_DownloadState = VideoDownloader.enumDownloadState.ErrorOccured;
                    Exception ex = new Exception(GetCultureSpecificResourceString("VideoDownload_ErrorOccured"));
                    this.DownloadErrorHandler(this, ex);
                }
            }
            catch (Exception ex)
            {
                oErrorLog.Write("StartDownloadPhotoBucket", ex.Message);
                m_DownloadState = VideoDownloader.enumDownloadState.ErrorOccured;
                this.DownloadErrorHandler(this, ex);
                this.SaveDetail();
            }
        }
        #endregion

        #region s56
        /// <summary>
        /// Finds the vid inside the page's sohuvideoinfo object and hands the page text and vid to
        /// DownloadFromSohu.
        /// </summary>
        private void StartDownloadS56_2()
        {
            try
            {
                bool cancel = false;
                string data = this.GetStringFromUrl(m_Videourl, string.Empty);
                if (!string.IsNullOrEmpty(data))
                {
                    string resvid = string.Empty;
                    // Captures the first {...} after "sohuvideoinfo ="; the non-greedy match stops
                    // at the first '}', so vid must appear before any nested closing brace.
                    string pattern = "sohuvideoinfo[ ]{0,}=[ ]{0,}(\\{.*?\\})";
                    Match m = Regex.Match(data, pattern, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Singleline);
                    if (m != null && !string.IsNullOrEmpty(m.Value) && m.Groups.Count > 1)
                    {
                        string value = m.Groups[1].Value;
                        // vid is tried with single quotes first and then with double quotes.
                        pattern = "vid:[ ]{0,}'(.*?)'";
                        Match m2 = Regex.Match(value, pattern, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Singleline);
                        if(!(m2 != null && !string.IsNullOrEmpty(m2.Value)))
                        {
                            pattern = "vid:[ ]{0,}\"(.*?)\"";
                            m2 = Regex.Match(value, pattern, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Singleline);
                        }
                        if (m2 != null && !string.IsNullOrEmpty(m2.Value) && m2.Groups.Count > 1)
                        {
                            resvid = m2.Groups[1].Value;
                            if (!string.IsNullOrEmpty(resvid))
                            {
                                // cancel marks that DownloadFromSohu took over, so the generic
                                // error below is skipped; errors inside DownloadFromSohu are left
                                // to it or the catch.
                                cancel = true;
                                this.DownloadFromSohu(data, resvid);
                            }
                        }
                    }
                }
                // Reached with cancel false when the page was empty or no non-empty vid was found;
                // this is reported as an error without SaveDetail.
                if(!cancel)
                {
                    m_DownloadState = VideoDownloader.enumDownloadState.ErrorOccured;
                    Exception ex = new Exception(GetCultureSpecificResourceString("VideoDownload_ErrorOccured"));
                    this.DownloadErrorHandler(this, ex);
                }
            }
            catch (Exception ex)
            {
                // A failure here is logged; as in StartDownloadSohu, the state is set to
                // ErrorOccured and the error event is raised.
                oErrorLog.Write("StartDownloadS56_2", ex.Message);
                m_DownloadState = VideoDownloader.enumDownloadState.ErrorOccured;
                this.DownloadErrorHandler(this, ex);
                this.SaveDetail();
            }
        }
        #endregion

        #region sohu
        /// <summary>
        /// Finds the video's vid in the page script and hands the page text and vid to
        /// DownloadFromSohu; ShouldContinue gates it as in the other entry points.
        /// </summary>
        private void StartDownloadSohu()
        {
            if (!ShouldContinue())
            {
                return;
            }
            try
            {
                bool cancel = false;
                string data = this.GetStringFromUrl(m_Videourl, string.Empty);
                if (!string.IsNullOrEmpty(data))
                {
                    string resvid = string.Empty;
                    // vid patterns are tried in order: "var vid=\"...\"", then ",vid" followed by
                    // ':' or '=' with a double-quoted value, then the same with a single-quoted
                    // value.
                    string pattern = "var\\ vid=[ ]{0,}\"(.*?)\"";
                    Match m = Regex.Match(data, pattern, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Singleline);
                    if (!(m != null && !string.IsNullOrEmpty(m.Value)))
                    {
                        pattern = ",vid[ ]{0,}[:=][ ]{0,}\"(.*?)\"";
                        m = Regex.Match(data, pattern, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Singleline);
                        if (!(m != null && !string.IsNullOrEmpty(m.Value)))
                        {
                            pattern = ",vid[ ]{0,}[:=][ ]{0,}'(.*?)'";
                            m = Regex.Match(data, pattern, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Singleline);
                        }
                    }
                    if (m != null && !string.IsNullOrEmpty(m.Value) && m.Groups.Count > 1)
                    {
                        resvid = m.Groups[1].Value;
                        if (!string.IsNullOrEmpty(resvid))
                        {
                            // Setting cancel before the call means an exception inside
                            // DownloadFromSohu still goes to the catch rather than the generic
                            // error.
                            cancel = true;
                            this.DownloadFromSohu(data, resvid);
                        }
                    }
                }
                // No vid was found or the page was empty, so a localized generic error is raised.
                if (!cancel)
                {
                    m_DownloadState = VideoDownloader.enumDownloadState.ErrorOccured;
                    Exception ex = new Exception(GetCultureSpecificResourceString("VideoDownload_ErrorOccured"));
                    this.DownloadErrorHandler(this, ex);
                }
            }
            catch (Exception ex)
            {
                oErrorLog.Write("StartDownloadSohu", ex.Message);
                m_DownloadState = VideoDownloader.enumDownloadState.ErrorOccured;
                this.DownloadErrorHandler(this, ex);
                this.SaveDetail();
            }
        }
        #endregion
    }
}
