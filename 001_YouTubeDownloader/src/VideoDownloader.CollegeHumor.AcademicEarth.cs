/*
 * Two entry points turn the page URL in m_Videourl into a direct media file and start downloading
 * it, one entry point for each site. Each fetches text over HTTP into the shared strSource field,
 * honouring the proxy settings. It then fills oTable with rows of URL, file extension and quality
 * label through AddToDownloadTable. When the CollegeHumor data names a YouTube video instead, that
 * path passes a watch URL to StartDownloadYoutube and returns without using the table. Otherwise
 * both pick a row matching m_QualityWithoutSpace, asking QualityNotAvailable listeners for another
 * label when needed, then build a file name under m_Location, save state and call Start. An
 * exception or an empty table sets ErrorOccured and raises the error handler.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Windows.Forms;

namespace YouTubeDownloader
{
    public partial class VideoDownloader
    {
        /// <summary>
        /// Looks up the clip's JSON from the URL's path, following a "node" indirection if one is
        /// present. It either hands a YouTube ID on to StartDownloadYoutube or collects the webm
        /// and mp4 links as hd720 and medium rows. If that yields no rows, it scrapes the page
        /// itself for a YouTube ID or iframe.
        /// </summary>
        private void StartDownloadCollegeHumor()
        {
            // Nothing is fetched or changed when ShouldContinue says no, so a cancelled or stopped
            // item stays as it is.
            if (!ShouldContinue())
                return;

            // sTitle ends up as the file-name form of the title, while strTitle keeps the display
            // form.
            string sTitle = string.Empty;
            try
            {
                // The lazy group stops at the next slash, so a trailing slash is needed:
                // ".../video/6853117/funny-cat" gives groups "video" and "6853117", joined as
                // "video/6853117".
                string strPattern = "(embed|video)/(.*?)/";
                string strMatch = string.Empty;
                Match oRegexMatch = Regex.Match(m_Videourl, strPattern, RegexOptions.IgnoreCase);
                if ((oRegexMatch != null) && (!string.IsNullOrEmpty(oRegexMatch.Value)))
                {
                    if (oRegexMatch.Groups.Count > 2)
                    {
                        strMatch = oRegexMatch.Groups[1].Value + "/" + oRegexMatch.Groups[2].Value;
                    }
                }

                // Post URLs are tried only when the first pattern gave nothing. For example,
                // ".../post/7012345?ref=x" captures "7012345", because the group ends at a slash,
                // the end of the string, "?" or "&".
                if (string.IsNullOrEmpty(strMatch))
                {
                    strPattern = "post/(.*?)(/|$|\\?|&)";
                    oRegexMatch = Regex.Match(m_Videourl, strPattern, RegexOptions.IgnoreCase);
                    if ((oRegexMatch != null) && (!string.IsNullOrEmpty(oRegexMatch.Value)))
                    {
                        if (oRegexMatch.Groups.Count > 1)
                        {
                            strMatch = oRegexMatch.Groups[1].Value;
                        }
                    }
                }

                // With strMatch "video/6853117", this requests ".../moogaloop/video/6853117.json",
                // so the prefix word ("video" or "embed") becomes part of the path.
                string strUrl = string.Format("https://www.collegehumor.com/moogaloop/{0}.json", strMatch);

                HttpWebRequest oWebRequest = null;
                HttpWebResponse oWebResponse = null;
                oWebRequest = (HttpWebRequest)WebRequest.Create(strUrl);
                // A browser-like user agent is sent on this first request. The later fetches go
                // through GetStringFromUrl with a fuller Firefox string.
                oWebRequest.UserAgent = "Mozilla/5.0";

                // The configured proxy is used only when m_UseProxy is set.
                if (m_UseProxy == true)
                {
                    WebProxy oWebProxy = new WebProxy(m_Address, m_Port);
                    oWebRequest.Proxy = oWebProxy;
                }
                else
                {
                    // Setting Proxy to null makes HttpWebRequest connect directly and skip any
                    // system default proxy.
                    oWebRequest.Proxy = null;
                }

                Program.DoNotUnEscape(oWebRequest.Address);
                oWebResponse = (HttpWebResponse)oWebRequest.GetResponse();

                // The body is read with the system default code page, which is why titles are
                // re-decoded as UTF-8 further down. strSource is a field, and later steps both
                // read and overwrite it.
                strSource = new StreamReader(oWebResponse.GetResponseStream(), Encoding.Default).ReadToEnd();
            }
            catch (Exception e)
            {
                // The "|DownloadString" tag separates fetch failures from the parsing failures
                // logged by the second catch. This path also calls SaveDetail so the error state
                // is stored.
                oErrorLog.Write("StartDownloadCollegeHumor|DownloadString", e.Message);
                m_DownloadState = enumDownloadState.ErrorOccured;
                DownloadErrorHandler(this, e);
                SaveDetail();
                return;
            }

            try
            {

                // Stops here if the item is already in the error state, so a failed item is not
                // parsed or started.
                if (m_DownloadState == enumDownloadState.ErrorOccured)
                    return;

                string strTitle = string.Empty;
                
                if (!string.IsNullOrEmpty(strSource))
                {
                    Hashtable hashResult = new Hashtable();
                    // cJson yields Hashtable for JSON objects, as the casts below rely on. A null
                    // result skips every lookup and leaves oTable empty, which ends in the error
                    // branch further down.
                    object objResult = cJson.JsonDecode(strSource);

                    if (objResult != null)
                    {
                        hashResult = (Hashtable)objResult;


                        // Some responses carry a "node" whose "url" points at the real clip
                        // instead of a "video" block. Its ID is pulled with the same pattern as
                        // above and the JSON is fetched again. hashResult is replaced only when
                        // that second decode succeeds, so a failed refetch leaves the first result
                        // in place.
                        if (!hashResult.ContainsKey("video") && hashResult.ContainsKey("node") && hashResult["node"] != null)
                        {
                            Hashtable htNode = (Hashtable)hashResult["node"];

                            if (htNode.ContainsKey("url") && htNode["url"] != null)
                            {
                                string sNodeUrl = Convert.ToString(htNode["url"]);

                                string sIdPattern = "(embed|video)/(.*?)/";
                                string sVideoId = string.Empty;

                                Match oIdMatch = Regex.Match(sNodeUrl, sIdPattern, RegexOptions.IgnoreCase);
                                if ((oIdMatch != null) && (!string.IsNullOrEmpty(oIdMatch.Value)))
                                {
                                    if (oIdMatch.Groups.Count > 2)
                                    {
                                        sVideoId = oIdMatch.Groups[1].Value + "/" + oIdMatch.Groups[2].Value;
                                    }


                                    if (!string.IsNullOrEmpty(sVideoId))
                                    {
                                        string sJsonUrl = string.Format("https://www.collegehumor.com/moogaloop/{0}.json", sVideoId);

                                        // This overwrites strSource, so the og:image search below
                                        // runs on this second JSON text and not on the first one.
                                        strSource = GetStringFromUrl(sJsonUrl, "Mozilla/5.0 (Windows NT 6.1; rv:59.0) Gecko/20100101 Firefox/59.0");

                                        if (!string.IsNullOrEmpty(strSource))
                                        {
                                            objResult = cJson.JsonDecode(strSource);

                                            if (objResult != null)
                                            {
                                                hashResult = (Hashtable)objResult;
                                            }
                                        }
                                    }

                                }

                            }
                        }


                        // Every format lookup below checks both ContainsKey and null before
                        // casting, so a missing quality is simply skipped rather than throwing.
                        if (hashResult.ContainsKey("video") && hashResult["video"] != null)
                        {
                            Hashtable ht = (Hashtable)hashResult["video"];

                            string sYoutubeId = string.Empty;

                            if (ht.ContainsKey("youtubeId") && ht["youtubeId"] != null)
                            {
                                sYoutubeId = Convert.ToString(ht["youtubeId"]);
                            }

                            if (!string.IsNullOrEmpty(sYoutubeId))
                            {

                                // A YouTube ID takes priority over any local files: control passes
                                // to StartDownloadYoutube and this method returns with oTable
                                // untouched and no title or state set here.
                                string sYoutubeUrl = "https://www.youtube.com/watch?v=" + sYoutubeId;

                                StartDownloadYoutube(sYoutubeUrl);

                                return;

                            }

                            // The two sizes map onto fixed labels: high_quality becomes "hd720"
                            // and low_quality becomes "medium". These are the only labels this
                            // site adds, which is why the selection below reduces any choice to
                            // one of them. webm rows are added before mp4 rows.
                            if (ht.ContainsKey("webm") && ht["webm"] != null)
                            {
                                Hashtable htWebm = (Hashtable)ht["webm"];

                                if (htWebm.ContainsKey("high_quality") && htWebm["high_quality"] != null)
                                {
                                    string sFormatUrl = Convert.ToString(htWebm["high_quality"]);
                                    AddToDownloadTable(oTable, sFormatUrl, "webm", "hd720");
                                }

                                if (htWebm.ContainsKey("low_quality") && htWebm["low_quality"] != null)
                                {
                                    string sFormatUrl = Convert.ToString(htWebm["low_quality"]);
                                    AddToDownloadTable(oTable, sFormatUrl, "webm", "medium");
                                }
                            }

                            if (ht.ContainsKey("mp4") && ht["mp4"] != null)
                            {
                                Hashtable htMp4 = (Hashtable)ht["mp4"];

                                if (htMp4.ContainsKey("high_quality") && htMp4["high_quality"] != null)
                                {
                                    string sFormatUrl = Convert.ToString(htMp4["high_quality"]);
                                    AddToDownloadTable(oTable, sFormatUrl, "mp4", "hd720");
                                }

                                if (htMp4.ContainsKey("low_quality") && htMp4["low_quality"] != null)
                                {
                                    string sFormatUrl = Convert.ToString(htMp4["low_quality"]);
                                    AddToDownloadTable(oTable, sFormatUrl, "mp4", "medium");
                                }
                            }
                            // The title comes from the same "video" block. When there is no
                            // "video" block, strTitle stays empty and the file name starts with
                            // "_".
                            if (ht.ContainsKey("title") && ht["title"] != null)
                            {
                                strTitle = Convert.ToString(ht["title"]);
                            }
                        }



                        // With no rows from the JSON, the original page is fetched and searched
                        // for an embedded YouTube video instead.
                        if (oTable.Rows.Count == 0)
                        {
                            string videoUrl = m_Videourl;


                            videoUrl = videoUrl.ToLower();


                            if (!videoUrl.StartsWith("https"))
                            {
                                if (videoUrl.StartsWith("http"))
                                {
                                    videoUrl = "https" + m_Videourl.Substring(4);
                                }
                                else if (videoUrl.StartsWith("www"))
                                {
                                    videoUrl = "https://" + m_Videourl;
                                }
                            }
                            else
                            {
                                videoUrl = m_Videourl;
                            }


                            // This replaces strSource with the page HTML, so the og:image search
                            // later looks at this page.
                            strSource = GetStringFromUrl(videoUrl, "Mozilla/5.0 (Windows NT 6.1; rv:59.0) Gecko/20100101 Firefox/59.0");

                            if (!string.IsNullOrEmpty(strSource))
                            {


                                // Single-quoted values are tried first. For example, the text
                                // "videoId: 'aBc123'" matches case-insensitively and captures
                                // aBc123. The double-quoted form is tried only if that fails.
                                string pattern5 = "videoid:[ ]{0,}'(.*?)'";
                                Match RegexMatch3 = Regex.Match(strSource, pattern5, RegexOptions.IgnoreCase);

                                if (RegexMatch3 == null || string.IsNullOrEmpty(RegexMatch3.Value))
                                {
                                   pattern5 = "videoid:[ ]{0,}\"(.*?)\"";
                                    RegexMatch3 = Regex.Match(strSource, pattern5, RegexOptions.IgnoreCase);
                                }

                                // The captured ID is passed on as a watch URL and this method
                                // returns without building a table or title.
                                if ((RegexMatch3 != null) && (!string.IsNullOrEmpty(RegexMatch3.Value)) && (RegexMatch3.Groups.Count > 1))
                                {
                                    string var_yt = RegexMatch3.Groups[1].Value;

                                    string url_var = "https://www.youtube.com/watch?v=" + var_yt;

                                    StartDownloadYoutube(url_var);

                                    return;
                                }



                                // Iframe src attributes are scanned in page order. The first one
                                // whose lowercased value contains "youtube" or "youtu.be" is
                                // handed on unchanged, in its original case. If none matches,
                                // oTable stays empty and the error branch below runs.
                                pattern5 = "<iframe+.*?src=\"(.*?)\"";

                                foreach (Match match3 in Regex.Matches(strSource, pattern5, RegexOptions.Singleline | RegexOptions.Multiline | RegexOptions.IgnoreCase))
                                {
                                    if ((match3 != null) && (!string.IsNullOrEmpty(match3.Value)) && (match3.Groups.Count > 1))
                                    {
                                        string iframeMatch = match3.Groups[1].Value;
                                        if (!string.IsNullOrEmpty(iframeMatch))
                                        {
                                            string lowerIframeMatch = iframeMatch.ToLower();
                                            if (lowerIframeMatch.Contains("youtube") || lowerIframeMatch.Contains("youtu.be"))
                                            {
                                                StartDownloadYoutube(iframeMatch);
                                                return;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // The title is normalised in three steps: re-decoding, HTML entity decoding and
                // removal of file-name characters. The display form goes to m_VideoTitle before
                // the characters are stripped.
                if (!string.IsNullOrEmpty(strTitle))
                {
                    // This reverses the default-code-page read of UTF-8 text. For example, with
                    // Windows-1252 as default, "é" arrives as "Ã©", and GetBytes gives back C3 A9,
                    // which UTF-8 decodes as "é".
                    byte[] utf8Bytes = Encoding.Default.GetBytes(strTitle);
                    strTitle = Encoding.UTF8.GetString(utf8Bytes);

                    sTitle = HttpUtility.HtmlDecode(strTitle);
                    m_VideoTitle = strTitle = sTitle;

                    // Every character the platform forbids in file names is removed. On Windows,
                    // "Cats: Part 1?" becomes "Cats Part 1".
                    string sInvalidChars = new string(Path.GetInvalidFileNameChars());
                    sTitle = Regex.Replace(sTitle, "[" + Regex.Escape(sInvalidChars) + "]", "");
                }


                // Group 2 holds the image URL because group 1 captures either "property" or
                // "name". The search runs on whatever strSource holds last, which is JSON or page
                // HTML depending on the path taken.
                string pattern = "<meta\\ (property|name)=\"og:image\"\\ content=\"(.*?)\"";
                Match RegexMatch = Regex.Match(strSource, pattern, RegexOptions.IgnoreCase);
                if ((RegexMatch != null) && (!string.IsNullOrEmpty(RegexMatch.Value)))
                {
                    if (RegexMatch.Groups.Count > 2)
                    {
                        m_ImagePath = RegexMatch.Groups[2].ToString();
                    }
                }


                if (oTable.Rows.Count > 0)
                {
                    // m_QualityWithoutSpace is filled from m_Quality only when empty, so a value
                    // already set (for example on resume) is kept. Spaces are removed: "HD 720"
                    // becomes "HD720".
                    if (string.IsNullOrEmpty(m_QualityWithoutSpace))
                    {
                        m_QualityWithoutSpace = m_Quality;
                        m_QualityWithoutSpace = Regex.Replace(m_Quality, "[ ]", "");
                    }

                    string downloadUrl = string.Empty;
                    string fileExtn = string.Empty;
                    if (oTable.Rows.Count > 0)
                    {
                        // With a single row there is nothing to choose, so the row is taken
                        // whatever quality was asked for. The quality label is overwritten so the
                        // file name shows what is actually downloaded. Columns are read as 0 for
                        // the URL, 1 for the extension and 2 for the quality label, matching the
                        // AddToDownloadTable argument order.
                        if (oTable.Rows.Count == 1)
                        {
                            downloadUrl = Convert.ToString(oTable.Rows[0].ItemArray[0]);
                            m_QualityWithoutSpace = Convert.ToString(oTable.Rows[0].ItemArray[2]);
                            fileExtn = "." + Convert.ToString(oTable.Rows[0].ItemArray[1]);
                        }
                        else
                        {
                            // Requests are folded onto the two labels this site provides.
                            // "hd1080", "4k" and the other higher labels ask for the "hd720" row,
                            // and "large", "medium" and "small" ask for the "medium" row. Any
                            // other text is passed through as given.
                            string q = m_QualityWithoutSpace.ToLower();

                            if ((q == "8k") || (q == "4k") || (q == "highres") || (q == "hd1080") || (q == "hd720"))
                            {
                                downloadUrl = GetDownloadUrl(oTable, "hd720", ref fileExtn);
                            }
                            else if ((q == "large") || (q == "medium") || (q == "small"))
                            {
                                downloadUrl = GetDownloadUrl(oTable, "medium", ref fileExtn);
                            }
                            else
                            {
                                downloadUrl = GetDownloadUrl(oTable, m_QualityWithoutSpace, ref fileExtn);
                            }
                        }
                    }


                    // When no row matched and a QualityNotAvailable listener exists,
                    // QualityNotAvailableHandler receives the table and may change
                    // m_QualityWithoutSpace by reference. The new value has its spaces stripped
                    // and is looked up once more.
                    if (string.IsNullOrEmpty(downloadUrl) && QualityNotAvailable != null)
                    {
                        if ((oTable != null) && (oTable.Rows.Count > 0))
                        {
                            QualityNotAvailableHandler(this, oTable, ref m_QualityWithoutSpace);
                            m_QualityWithoutSpace = Regex.Replace(m_QualityWithoutSpace, "[ ]", "");
                            downloadUrl = GetDownloadUrl(oTable, m_QualityWithoutSpace, ref fileExtn);
                        }
                        else
                        {
                            m_DownloadState = enumDownloadState.ErrorOccured;
                            Exception downDetailError = new Exception(GetCultureSpecificResourceString("VideoDownload_ErrorOccured"));
                            DownloadErrorHandler(this, downDetailError);
                            return;
                        }
                    }


                    // The name is built as title, underscore, quality and extension. For example,
                    // "Cats Part 1" with hd720 and ".mp4" gives "Cats Part 1_hd720.mp4" inside
                    // m_Location, and the result then goes through GetUniqueFileName.
                    sTitle = Path.Combine(m_Location, sTitle + "_" + m_QualityWithoutSpace + fileExtn);
                    sTitle = GetUniqueFileName(sTitle);


                    m_DownloadUrl = downloadUrl;
                    // When resuming with a stored file name, that name is reused and the newly
                    // built one is ignored. Otherwise the new name is stored both as the current
                    // file and as the saved download name.
                    if (!string.IsNullOrEmpty(m_DownloadFileName) & m_Resume)
                    {
                        m_FileName = m_DownloadFileName;
                    }
                    else
                    {
                        m_FileName = m_DownloadFileName = sTitle;
                    }
                    // The URL, file name, title and Downloading state are all assigned before
                    // SaveDetail, the started event and Start run, and those three run in that
                    // order.
                    m_VideoTitle = strTitle;
                    m_DownloadState = enumDownloadState.Downloading;

                    SaveDetail();

                    DownloadStartedHandler(this, strTitle, m_ImagePath);

                    Start();
                }
                else
                {
                    // An empty table means neither the JSON nor the page gave a usable file or
                    // YouTube link, so a localised generic error is raised. SaveDetail is not
                    // called on this path.
                    m_DownloadState = enumDownloadState.ErrorOccured;
                    Exception downDetailError = new Exception(GetCultureSpecificResourceString("VideoDownload_ErrorOccured"));
                    DownloadErrorHandler(this, downDetailError);
                    return;
                }

            }
            catch (Exception ex)
            {
                // Failures after the download table is built are logged, the state is set to
                // error and the error handler is called.
                oErrorLog.Write("StartDownloadCollegeHumor", ex.Message);
                m_DownloadState = enumDownloadState.ErrorOccured;
                DownloadErrorHandler(this, ex);
                SaveDetail();
            }

        }

        /// <summary>
        /// Reads the lecture page and finds the Wistia.embed('...') media ID, then fetches that
        /// media's JSON. Each asset with a URL and a positive height becomes a row labelled by
        /// height, provided oResolutionValue has that label. The title and image are taken from the
        /// page's meta tags.
        /// </summary>
        private void StartDownloadAcademicearth()
        {
            if (!ShouldContinue())
                return;

            string sTitle = string.Empty;
            HttpWebRequest oWebRequest = null;
            HttpWebResponse oWebResponse = null;

            try
            {
                // The page URL is requested as given, with the same user agent and proxy rules as
                // the CollegeHumor path. Its HTML stays in strSource for the meta-tag searches
                // below.
                oWebRequest = (HttpWebRequest)WebRequest.Create(m_Videourl);
                oWebRequest.UserAgent = "Mozilla/5.0";

                if (m_UseProxy == true)
                {
                    WebProxy oWebProxy = new WebProxy(m_Address, m_Port);
                    oWebRequest.Proxy = oWebProxy;
                }
                else
                {
                    oWebRequest.Proxy = null;
                }

                Program.DoNotUnEscape(oWebRequest.Address);
                oWebResponse = (HttpWebResponse)oWebRequest.GetResponse();

                strSource = new StreamReader(oWebResponse.GetResponseStream(), Encoding.Default).ReadToEnd();
            }
            catch (Exception e)
            {
                oErrorLog.Write("StartDownloadAcademicearth|DownloadString", e.Message);
                m_DownloadState = enumDownloadState.ErrorOccured;
                DownloadErrorHandler(this, e);
                SaveDetail();
                return;
            }

            try
            {

                // An item already in the error state stops here before any parsing.
                if (m_DownloadState == enumDownloadState.ErrorOccured)
                    return;




                string strTitle = string.Empty;

                // The dot in this pattern is not escaped, so it matches any character between
                // "Wistia" and "embed". The lazy group takes the text up to the next single quote,
                // so "Wistia.embed('abc123xyz'" yields abc123xyz.
                string sWistiaPattern = "Wistia.embed\\('(.*?)'";



                Match oWistiaMatch = Regex.Match(strSource, sWistiaPattern, RegexOptions.IgnoreCase | RegexOptions.Singleline);
                string sWistiaId = string.Empty;

                if ((oWistiaMatch != null) && (!string.IsNullOrEmpty(oWistiaMatch.Value)) && (oWistiaMatch.Groups.Count > 1))
                {
                    sWistiaId = oWistiaMatch.Groups[1].Value;
                }

                if (!string.IsNullOrEmpty(sWistiaId))
                {
                    // Without a Wistia ID this whole block is skipped and the table stays empty,
                    // which ends in the error branch.
                    string url = string.Format("http://fast.wistia.com/embed/medias/{0}.json?callback=json1", sWistiaId);

                    oWebRequest = (HttpWebRequest)WebRequest.Create(url);
                    oWebRequest.UserAgent = "Mozilla/5.0";

                    if (m_UseProxy == true)
                    {
                        WebProxy oWebProxy = new WebProxy(m_Address, m_Port);
                        oWebRequest.Proxy = oWebProxy;
                    }
                    else
                    {
                        oWebRequest.Proxy = null;
                    }

                    Program.DoNotUnEscape(oWebRequest.Address);
                    oWebResponse = (HttpWebResponse)oWebRequest.GetResponse();

                    string html = new StreamReader(oWebResponse.GetResponseStream(), Encoding.Default).ReadToEnd();

                    if (!string.IsNullOrEmpty(html))
                    {
                        // The callback parameter makes the body arrive wrapped as json1({...}).
                        // Cutting from the first "{" to the last "}" leaves only the JSON object.
                        // For example, with "{" at index 6 and "}" at index 40, a length of 35 is
                        // taken from index 6.
                        int ind1 = html.IndexOf("{");
                        int ind2 = html.LastIndexOf("}");
                        html = html.Substring(ind1, ind2 - ind1+1);
                    }


                    Hashtable hashResult = new Hashtable();
                    object objResult = cJson.JsonDecode(html);

                    if (objResult != null)
                    {
                        hashResult = (Hashtable)objResult;

                        if (hashResult.ContainsKey("media") && hashResult["media"] != null)
                        {
                            Hashtable ht = (Hashtable)hashResult["media"];

                            if (ht.ContainsKey("name") && ht["name"] != null)
                            {
                                strTitle = Convert.ToString(ht["name"]);
                            }

                            if (ht.ContainsKey("assets") && ht["assets"] != null)
                            {
                                // "assets" is handled in two shapes. A Hashtable is walked by
                                // entry value, and anything else is cast to ArrayList and walked
                                // by index.
                                if (ht["assets"].GetType() == typeof(Hashtable))
                                {
                                    Hashtable htAssets = (Hashtable)ht["assets"];
                                    foreach (DictionaryEntry de in htAssets)
                                    {
                                        if (de.Value != null)
                                        {
                                            // Each asset needs both a URL and a height above zero.
                                            // A missing height stays 0, so the asset is skipped.
                                            Hashtable htAsset = (Hashtable)de.Value;
                                            string tmpUrl = string.Empty;
                                            string tmpExt = string.Empty;
                                            int tmpHeight = 0;
                                            if (htAsset.ContainsKey("url") && htAsset["url"] != null)
                                            {
                                                tmpUrl = Convert.ToString(htAsset["url"]);
                                            }
                                            if (htAsset.ContainsKey("ext") && htAsset["ext"] != null)
                                            {
                                                tmpExt = Convert.ToString(htAsset["ext"]);
                                            }
                                            if (htAsset.ContainsKey("height") && htAsset["height"] != null)
                                            {
                                                tmpHeight = Convert.ToInt32(htAsset["height"]);
                                            }

                                            if (!string.IsNullOrEmpty(tmpUrl) && (tmpHeight > 0))
                                            {
                                                string tmpType = string.Empty;
                                                // Height is bucketed by strict thresholds, so a
                                                // boundary value falls into the lower label. 1080
                                                // gives "hd1080", 720 gives "hd720", 2160 gives
                                                // "4k", and 2161 or more gives "8k".
                                                if (tmpHeight > 2160)
                                                {
                                                    tmpType = "8k";
                                                }
                                                else if (tmpHeight > 1440)
                                                {
                                                    tmpType = "4k";
                                                }
                                                else if (tmpHeight > 1080)
                                                {
                                                    tmpType = "highres";
                                                }
                                                else if (tmpHeight > 720)
                                                {
                                                    tmpType = "hd1080";
                                                }
                                                else if (tmpHeight > 480)
                                                {
                                                    tmpType = "hd720";
                                                }
                                                else if (tmpHeight > 360)
                                                {
                                                    tmpType = "large";
                                                }
                                                else if (tmpHeight > 240)
                                                {
                                                    tmpType = "medium";
                                                }
                                                else if (tmpHeight > 0)
                                                {
                                                    tmpType = "small";
                                                }
                                                else
                                                {
                                                    tmpType = string.Empty;
                                                }

                                                // Only labels present in oResolutionValue are added,
                                                // so an asset whose label is missing there is
                                                // dropped.
                                                if (oResolutionValue.ContainsKey(tmpType))
                                                {
                                                    AddToDownloadTable(oTable, tmpUrl, tmpExt, tmpType);
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // In list form the top bucket is "hd1080", so 1440 and 2160
                                    // both become "hd1080" here, unlike the map form above.
                                    ArrayList alAssets = (ArrayList)ht["assets"];
                                    for (int i = 0; i < alAssets.Count; i++)
                                    {
                                        Hashtable htAsset = (Hashtable)alAssets[i];
                                        string tmpUrl = string.Empty;
                                        string tmpExt = string.Empty;
                                        int tmpHeight = 0;
                                        if (htAsset.ContainsKey("url") && htAsset["url"] != null)
                                        {
                                            tmpUrl = Convert.ToString(htAsset["url"]);
                                        }
                                        if (htAsset.ContainsKey("ext") && htAsset["ext"] != null)
                                        {
                                            tmpExt = Convert.ToString(htAsset["ext"]);
                                        }
                                        if (htAsset.ContainsKey("height") && htAsset["height"] != null)
                                        {
                                            tmpHeight = Convert.ToInt32(htAsset["height"]);
                                        }

                                        if (!string.IsNullOrEmpty(tmpUrl) && (tmpHeight > 0))
                                        {
                                            string tmpType = string.Empty;
                                            // The same strict thresholds as above apply: 481 to
                                            // 720 gives "hd720", and 241 to 360 gives "medium".
                                            if (tmpHeight > 720)
                                            {
                                                tmpType = "hd1080";
                                            }
                                            else if (tmpHeight > 480)
                                            {
                                                tmpType = "hd720";
                                            }
                                            else if (tmpHeight > 360)
                                            {
                                                tmpType = "large";
                                            }
                                            else if (tmpHeight > 240)
                                            {
                                                tmpType = "medium";
                                            }
                                            else if (tmpHeight > 0)
                                            {
                                                tmpType = "small";
                                            }
                                            else
                                            {
                                                tmpType = string.Empty;
                                            }

                                            if (oResolutionValue.ContainsKey(tmpType))
                                            {
                                                AddToDownloadTable(oTable, tmpUrl, tmpExt, tmpType);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // The title meta tag is tried first. Its value is re-decoded from the default code
                // page as UTF-8, passed through DecodedUrl, stripped of "|" and trimmed.
                string pattern = "<meta name=\"title\" content=\"(.*?)\"[ ]{0,}>";

                Match RegexMatch = Regex.Match(strSource, pattern, RegexOptions.IgnoreCase);
                if ((RegexMatch != null) && (!string.IsNullOrEmpty(RegexMatch.Value)))
                {
                    if (RegexMatch.Groups.Count > 1)
                    {
                        strTitle = RegexMatch.Groups[1].Value;

                        byte[] utf8Bytes = Encoding.Default.GetBytes(strTitle);
                        strTitle = Encoding.UTF8.GetString(utf8Bytes);

                        strTitle = DecodedUrl(strTitle);
                        strTitle = strTitle.Replace("|", string.Empty);
                        strTitle = strTitle.Trim();
                    }
                }

                // og:title is read only when the title tag gave nothing. It gets DecodedUrl, "|"
                // removal and trimming, but no UTF-8 re-decode.
                if (string.IsNullOrEmpty(strTitle))
                {
                    pattern = "<meta name=\"og:title\" content=\"(.*?)\"[ ]{0,}>";

                    RegexMatch = Regex.Match(strSource, pattern, RegexOptions.IgnoreCase);
                    if ((RegexMatch != null) && (!string.IsNullOrEmpty(RegexMatch.Value)))
                    {
                        if (RegexMatch.Groups.Count > 1)
                        {
                            strTitle = RegexMatch.Groups[1].Value;

                            strTitle = DecodedUrl(strTitle);
                            strTitle = strTitle.Replace("|", string.Empty);
                            strTitle = strTitle.Trim();
                        }
                    }
                }


                // The image search runs on the lecture page HTML, since strSource is not replaced
                // on this path. Group 2 is the content value.
                pattern = "<meta\\ (property|name)=\"og:image\"\\ content=\"(.*?)\"";
                RegexMatch = Regex.Match(strSource, pattern, RegexOptions.IgnoreCase);
                if ((RegexMatch != null) && (!string.IsNullOrEmpty(RegexMatch.Value)))
                {
                    if (RegexMatch.Groups.Count > 2)
                    {
                        m_ImagePath = RegexMatch.Groups[2].ToString();
                    }
                }

                // An empty title skips this block, leaving sTitle empty, so the file name begins
                // with "_".
                if (!string.IsNullOrEmpty(strTitle))
                {
                    sTitle = HttpUtility.HtmlDecode(strTitle);
                    m_VideoTitle = strTitle = sTitle;

                    string sInvalidChars = new string(Path.GetInvalidFileNameChars());
                    sTitle = Regex.Replace(sTitle, "[" + Regex.Escape(sInvalidChars) + "]", "");
                }


                // Without any row, for example when there is no Wistia ID or no asset passed the
                // filters, the error branch at the end runs.
                if (oTable.Rows.Count > 0)
                {
                    if (string.IsNullOrEmpty(m_QualityWithoutSpace))
                    {
                        m_QualityWithoutSpace = m_Quality;
                        m_QualityWithoutSpace = Regex.Replace(m_Quality, "[ ]", "");
                    }

                    string downloadUrl = string.Empty;
                    string fileExtn = string.Empty;
                    if (oTable.Rows.Count > 0)
                    {
                        // A lone row is taken regardless of the request, and its label replaces
                        // the requested quality so the file name matches the download.
                        if (oTable.Rows.Count == 1)
                        {
                            downloadUrl = Convert.ToString(oTable.Rows[0].ItemArray[0]);
                            m_QualityWithoutSpace = Convert.ToString(oTable.Rows[0].ItemArray[2]);
                            fileExtn = "." + Convert.ToString(oTable.Rows[0].ItemArray[1]);
                        }
                        else
                        {


                            // Only "highres" and "hd1080" are remapped, both to "hd1080". Other
                            // labels such as "hd720" or "large" are looked up as given.
                            string q = m_QualityWithoutSpace.ToLower();
                            if ((q == "highres") || (q == "hd1080"))
                            {
                                downloadUrl = GetDownloadUrl(oTable, "hd1080", ref fileExtn);
                            }
                            else
                            {
                                downloadUrl = GetDownloadUrl(oTable, m_QualityWithoutSpace, ref fileExtn);
                            }
                        }
                    }

                    // A missing quality is offered to the QualityNotAvailable listeners only when
                    // one is attached. Their choice has its spaces removed and is looked up once
                    // more.
                    if (string.IsNullOrEmpty(downloadUrl) && QualityNotAvailable != null)
                    {
                        if ((oTable != null) && (oTable.Rows.Count > 0))
                        {
                            QualityNotAvailableHandler(this, oTable, ref m_QualityWithoutSpace);
                            m_QualityWithoutSpace = Regex.Replace(m_QualityWithoutSpace, "[ ]", "");
                            downloadUrl = GetDownloadUrl(oTable, m_QualityWithoutSpace, ref fileExtn);
                        }
                        else
                        {
                            m_DownloadState = enumDownloadState.ErrorOccured;
                            Exception downDetailError = new Exception(GetCultureSpecificResourceString("VideoDownload_ErrorOccured"));
                            DownloadErrorHandler(this, downDetailError);
                            return;
                        }
                    }





                    // With title "Intro to Physics", quality "hd720" and extension ".mp4", the
                    // path is m_Location\Intro to Physics_hd720.mp4 before GetUniqueFileName.
                    sTitle = Path.Combine(m_Location, sTitle + "_" + m_QualityWithoutSpace + fileExtn);
                    sTitle = GetUniqueFileName(sTitle);


                    m_DownloadUrl = downloadUrl;
                    // A resumed item keeps its earlier file name, and a fresh one records the new
                    // name in both fields. The order of the calls after this matches the
                    // CollegeHumor path.
                    if (!string.IsNullOrEmpty(m_DownloadFileName) & m_Resume)
                    {
                        m_FileName = m_DownloadFileName;
                    }
                    else
                    {
                        m_FileName = m_DownloadFileName = sTitle;
                    }
                    m_VideoTitle = strTitle;
                    m_DownloadState = enumDownloadState.Downloading;

                    SaveDetail();

                    DownloadStartedHandler(this, strTitle, m_ImagePath);

                    Start();
                }
                else
                {
                    // Reached when no row was collected. A localised generic error is raised
                    // without saving details.
                    m_DownloadState = enumDownloadState.ErrorOccured;
                    Exception downDetailError = new Exception(GetCultureSpecificResourceString("VideoDownload_ErrorOccured"));
                    DownloadErrorHandler(this, downDetailError);
                    return;
                }

            }
            catch (Exception e)
            {
                // Failures at this stage are logged, the state is set to error and the error
                // handler runs.
                oErrorLog.Write("StartDownloadAcademicearth", e.Message);
                m_DownloadState = enumDownloadState.ErrorOccured;
                DownloadErrorHandler(this, e);
                SaveDetail();
            }

        }
    }
}
