/*
 * Resolves a video page into a direct media URL and starts the download, with one method for each
 * page layout. Each method first checks ShouldContinue and fetches the page into the shared
 * strSource field. It then tries a chain of regex extractions: embedded script objects add
 * candidate streams to the shared oTable, and when a YouTube reference is found instead, control
 * passes to StartDownloadYoutube and the method returns. Once oTable has rows, a title and preview
 * image are gathered, a quality is chosen through GetDownloadUrl or the QualityNotAvailable
 * handler, and a file path under m_Location is built. Then the state becomes Downloading,
 * SaveDetail and DownloadStartedHandler run, and Start is called. Fetch and parse failures are
 * caught in two separate try blocks, and each one logs the error, sets ErrorOccured, raises
 * DownloadErrorHandler and saves details.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;

namespace YouTubeDownloader
{
    public partial class VideoDownloader
    {
        /// <summary>
        /// Handles pages whose media is described in a clipvars script object. If that gives no
        /// rows, it tries YouTube iframes, then &lt;source&gt; tags, then an embedvars object, and
        /// finally picks a stream and starts the download. Candidates accumulate in oTable, and
        /// each later fallback runs only while oTable is still empty, so the first route that
        /// yields rows wins.
        /// </summary>
        private void StartDownloadBreak()
        {
            // Returns at once when ShouldContinue is false; no state, table or event is touched in
            // that case.
            if (!ShouldContinue())
            {
                return;
            }
            // desc ends up as the file-name base derived from the title. The title can come from
            // clipvars, from embedvars contentName (which overrides it) or from page meta tags,
            // which are read only when it is still empty.
            string desc = String.Empty;
            string title = String.Empty;
            try
            {
                // The page source is kept in the shared strSource field for every later pattern. A
                // failure here lands in the first catch, which marks the download as errored and
                // returns.
                strSource = GetStringFromUrl(m_Videourl, "Mozilla/5.0 (Windows NT 6.1; rv:59.0) Gecko/20100101 Firefox/59.0");
                // Captures the body between the braces of 'clipvars = {...};' lazily, up to the
                // first '};'. Singleline lets '.' cross newlines, so a multi-line object still
                // matches. For example, 'clipvars = {"title":"A"};' gives group 1 '"title":"A"'.
                String pattern = @"clipvars[ ]{0,}=[ ]{0,}\{(.*?)\};";
                Match match = Regex.Match(strSource, pattern, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Singleline);
                // Regex.Match returns an empty, unsuccessful Match rather than null, so the
                // empty-Value test is what actually detects a missing clipvars object.
                if (match != null && !String.IsNullOrEmpty(match.Value))
                {
                    if (match.Groups.Count > 1)
                    {
                        // First content form: a JSON array. The capture runs from the first '['
                        // after "content": up to the next ']', and the captured items are wrapped
                        // in brackets again before decoding.
                        String contentPattern = @"""content""[ ]{0,}:.*?\[(.*?)\]";
                        Match contentMatch = Regex.Match(match.Groups[1].Value, contentPattern, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Singleline);
                        if (contentMatch != null && !String.IsNullOrEmpty(contentMatch.Value))
                        {
                            if (contentMatch.Groups.Count > 1)
                            {
                                // Each decoded element is cast to Hashtable by the foreach. An
                                // element that is not an object makes the cast throw into the
                                // first catch. Every non-empty url is added as an mp4 row labelled
                                // large, whatever its real size.
                                object contentList = cJson.JsonDecode("[" + contentMatch.Groups[1].Value + "]");
                                if (contentList != null)
                                {
                                    foreach (Hashtable content in (ArrayList)contentList)
                                    {
                                        if (content.ContainsKey("url") && content["url"] != null)
                                        {
                                            string url = Convert.ToString(content["url"]);
                                            if (!String.IsNullOrEmpty(url))
                                            {
                                                AddToDownloadTable(oTable, url, "mp4", "large");
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Second content form: an object keyed by pixel height. The pattern
                            // ends at the first '}}', so the closing braces of the last inner
                            // object and of content are consumed and must be restored. For
                            // example, '"content":{"720":{"url":"u"}}' captures
                            // '"720":{"url":"u"', which is rewrapped as '{"720":{"url":"u"}}'.
                            String contentPattern2 = @"""content""[ ]{0,}:.*?\{(.*?)\}}";
                            Match contentMatch2 = Regex.Match(match.Groups[1].Value, contentPattern2, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Singleline);
                            if (contentMatch2 != null && !String.IsNullOrEmpty(contentMatch2.Value) && contentMatch2.Groups.Count > 1)
                            {
                                Hashtable ht = (Hashtable)cJson.JsonDecode("{" + contentMatch2.Groups[1].Value + "}}");
                                if (ht != null)
                                {
                                    // The keys are copied to an array before iterating. Each value
                                    // is cast to Hashtable, so a non-object value throws and ends
                                    // the attempt in the first catch.
                                    object[] arrKeys = new object[ht.Keys.Count];
                                    ht.Keys.CopyTo(arrKeys, 0);
                                    foreach (object o in arrKeys)
                                    {
                                        object objKey = o;
                                        object objValue = ht[o];
                                        string keyPixel = Convert.ToString(objKey);
                                        Hashtable valueObj = (Hashtable)objValue;
                                        if (valueObj.ContainsKey("url") && valueObj["url"] != null)
                                        {
                                            string url = Convert.ToString(valueObj["url"]);
                                            if (!String.IsNullOrEmpty(url) && !String.IsNullOrEmpty(keyPixel))
                                            {
                                                string resolutionInText = string.Empty;
                                                // The key must be an integer string. Convert.ToInt32
                                                // throws on anything else, such as '720p', and that
                                                // sends the whole method to the first catch.
                                                int resolutionValue = Convert.ToInt32(keyPixel);
                                                // Buckets the height with exclusive lower bounds.
                                                // For example, 2160 gives 4k, 1440 gives highres,
                                                // 1080 gives hd1080, 720 gives hd720, 480 gives
                                                // large, 360 gives medium and 240 gives small, while
                                                // zero or a negative value gives an empty label.
                                                if (resolutionValue > 2160)
                                                {
                                                    resolutionInText = "8k";
                                                }
                                                else if (resolutionValue > 1440)
                                                {
                                                    resolutionInText = "4k";
                                                }
                                                else if (resolutionValue > 1080)
                                                {
                                                    resolutionInText = "highres";
                                                }
                                                else if (resolutionValue > 720)
                                                {
                                                    resolutionInText = "hd1080";
                                                }
                                                else if (resolutionValue > 480)
                                                {
                                                    resolutionInText = "hd720";
                                                }
                                                else if (resolutionValue > 360)
                                                {
                                                    resolutionInText = "large";
                                                }
                                                else if (resolutionValue > 240)
                                                {
                                                    resolutionInText = "medium";
                                                }
                                                else if (resolutionValue > 0)
                                                {
                                                    resolutionInText = "small";
                                                }
                                                else
                                                {
                                                    resolutionInText = string.Empty;
                                                }
                                                AddToDownloadTable(oTable, url, "mp4", resolutionInText);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // Title and thumbnail are read from the same clipvars body whether or not any
                    // content entry was found. Each capture stops at the next double quote after
                    // the opening one.
                    String titlePattern = @"""title""[ ]{0,}:[ ]{0,}""(.*?)""";
                    Match titleMatch = Regex.Match(match.Groups[1].Value, titlePattern, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Singleline);
                    if (titleMatch != null && !String.IsNullOrEmpty(titleMatch.Value) && titleMatch.Groups.Count > 1)
                    {
                        title = titleMatch.Groups[1].Value;
                    }
                    String previewPattern = @"""defaultThumbnailUrl""[ ]{0,}:[ ]{0,}""(.*?)""";
                    Match previewMatch = Regex.Match(match.Groups[1].Value, previewPattern, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Singleline);
                    if (previewMatch != null && !String.IsNullOrEmpty(previewMatch.Value) && previewMatch.Groups.Count > 1)
                    {
                        // A thumbnail set here takes precedence, because the og:image lookup
                        // further down runs only while m_ImagePath is still empty.
                        m_ImagePath = previewMatch.Groups[1].Value;
                    }
                }
                // Fallback when clipvars gave no rows: each iframe is scanned for a YouTube host,
                // and the first such src is handed to StartDownloadYoutube before this method
                // returns. The iframe pattern has no Singleline option, so an iframe whose markup
                // spans several lines does not match.
                if (oTable.Rows.Count == 0)
                {
                    MatchCollection iFrameMatches = Regex.Matches(strSource, @"<iframe.*?</iframe>", RegexOptions.IgnoreCase);
                    if (iFrameMatches != null)
                    {
                        foreach (Match iFrameMatch in iFrameMatches)
                        {
                            if (iFrameMatch != null && !String.IsNullOrEmpty(iFrameMatch.Value))
                            {
                                string iFrameText = iFrameMatch.Value;
                                string iFrameTextForLower = iFrameText;
                                if (!String.IsNullOrEmpty(iFrameTextForLower))
                                {
                                    iFrameTextForLower = iFrameTextForLower.ToLower();
                                    // The host test uses the lowercased text so 'YouTube' or
                                    // 'YOUTU.BE' also match, while the src is read from the
                                    // original text so the URL keeps its casing.
                                    if (iFrameTextForLower.Contains("youtube") || iFrameTextForLower.Contains("youtu.be"))
                                    {
                                        Match iFrameMatch2 = Regex.Match(iFrameText, @"src=""(.*?)""", RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Singleline);
                                        if (iFrameMatch2 != null && !String.IsNullOrEmpty(iFrameMatch2.Value))
                                        {
                                            if (iFrameMatch2.Groups.Count > 1)
                                            {
                                                string urlYoutube = iFrameMatch2.Groups[1].Value;
                                                StartDownloadYoutube(urlYoutube);
                                                return;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // Second fallback: the src of the first <source> tag, trying a double-quoted
                // attribute and then a single-quoted one. Any such source, whether it is a YouTube
                // link or not, is passed to StartDownloadYoutube, and the method returns.
                if (oTable.Rows.Count == 0)
                {
                    String pattern2 = @"<source.*?src=""(.*?)""";
                    Match match2 = Regex.Match(strSource, pattern2, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Singleline);
                    if (match2 == null || String.IsNullOrEmpty(match2.Value))
                    {
                        pattern2 = @"<source.*?src='(.*?)'";
                        match2 = Regex.Match(strSource, pattern2, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Singleline);
                    }
                    if (match2 != null && !String.IsNullOrEmpty(match2.Value) && match2.Groups.Count > 1)
                    {
                        string scriptVideoSource = match2.Groups[1].Value;
                        StartDownloadYoutube(scriptVideoSource);
                        return;
                    }
                }
            }
            catch (Exception exp)
            {
                // Failures from fetching and from the clipvars, iframe and source parsing end
                // here. The error is logged under a DownloadString tag, the state is set to
                // ErrorOccured, listeners are notified and details are persisted before returning.
                oErrorLog.Write("StartDownloadBreak|DownloadString", exp.Message);
                m_DownloadState = enumDownloadState.ErrorOccured;
                DownloadErrorHandler(this, exp);
                SaveDetail();
                return;
            }
            try
            {
                // Stops when the download was already marked as errored before the second phase
                // begins.
                if (m_DownloadState == enumDownloadState.ErrorOccured)
                    return;
                if (oTable.Rows.Count == 0)
                {
                    // Third source: an embedvars assignment. When no '};' closes the object, the
                    // second pattern also accepts an object ended by '</script>', and its group 1
                    // then stops before that terminator.
                    String pattern3 = @"embedvars[ ]{0,}=[ ]{0,}({.*?};)";
                    Match oEmbedVarsMatch = Regex.Match(strSource, pattern3, RegexOptions.IgnoreCase | RegexOptions.Singleline);
                    if (oEmbedVarsMatch == null || String.IsNullOrEmpty(oEmbedVarsMatch.Value))
                    {
                        pattern3 = @"embedvars[ ]{0,}=[ ]{0,}({.*?)(};|</script>)";
                        oEmbedVarsMatch = Regex.Match(strSource, pattern3, RegexOptions.IgnoreCase | RegexOptions.Singleline);
                    }
                    if (oEmbedVarsMatch != null && !String.IsNullOrEmpty(oEmbedVarsMatch.Value))
                    {
                        if (oEmbedVarsMatch.Groups.Count > 1)
                        {
                            string sEmbedVarsJson = oEmbedVarsMatch.Groups[1].Value;
                            if (!String.IsNullOrEmpty(sEmbedVarsJson))
                            {
                                // URL escapes are decoded before JSON parsing. A null or
                                // non-object result makes the cast or the Count access throw into
                                // the second catch.
                                Hashtable ht = (Hashtable)cJson.JsonDecode(DecodedUrl(sEmbedVarsJson));
                                if (ht.Count > 0)
                                {
                                    string youtubeVideoId = String.Empty;
                                    // A non-empty youtubeId short-circuits everything else: a
                                    // watch URL is built from the id, handed to
                                    // StartDownloadYoutube, and this method returns.
                                    if (ht.ContainsKey("youtubeId") && ht["youtubeId"] != null)
                                    {
                                        youtubeVideoId = Convert.ToString(ht["youtubeId"]);
                                    }
                                    if (!String.IsNullOrEmpty(youtubeVideoId))
                                    {
                                        string urlYoutube = "https://www.youtube.com/watch?v=" + youtubeVideoId;
                                        StartDownloadYoutube(urlYoutube);
                                        return;
                                    }
                                    // contentName replaces any title found earlier. AuthToken is
                                    // appended later as the query part of every media URI, so each
                                    // row's URL is uri + '?' + token.
                                    string tokenKey = String.Empty;
                                    if (ht.ContainsKey("contentName"))
                                    {
                                        title = Convert.ToString(ht["contentName"]);
                                    }
                                    if (ht.ContainsKey("AuthToken"))
                                    {
                                        tokenKey = Convert.ToString(ht["AuthToken"]);
                                    }
                                    if (ht.ContainsKey("media") && ht["media"] != null)
                                    {
                                        // Each media entry needs a positive height and a non-empty
                                        // uri. The height is bucketed with the same thresholds as
                                        // the clipvars path, so a height of 1080 becomes hd1080
                                        // and 1081 becomes highres.
                                        foreach (Hashtable ht_media in (ArrayList)ht["media"])
                                        {
                                            int nHeight = 0;
                                            string sMediaUri = String.Empty;
                                            if (ht_media.ContainsKey("height") && ht_media["height"] != null)
                                            {
                                                nHeight = Convert.ToInt32(ht_media["height"]);
                                            }
                                            if (ht_media.ContainsKey("uri") && ht_media["uri"] != null)
                                            {
                                                sMediaUri = Convert.ToString(ht_media["uri"]);
                                            }
                                            if (!String.IsNullOrEmpty(sMediaUri) && nHeight > 0)
                                            {
                                                string resolutionInText = string.Empty;
                                                if (nHeight > 2160)
                                                {
                                                    resolutionInText = "8k";
                                                }
                                                else if (nHeight > 1440)
                                                {
                                                    resolutionInText = "4k";
                                                }
                                                else if (nHeight > 1080)
                                                {
                                                    resolutionInText = "highres";
                                                }
                                                else if (nHeight > 720)
                                                {
                                                    resolutionInText = "hd1080";
                                                }
                                                else if (nHeight > 480)
                                                {
                                                    resolutionInText = "hd720";
                                                }
                                                else if (nHeight > 360)
                                                {
                                                    resolutionInText = "large";
                                                }
                                                else if (nHeight > 240)
                                                {
                                                    resolutionInText = "medium";
                                                }
                                                else if (nHeight > 0)
                                                {
                                                    resolutionInText = "small";
                                                }
                                                else
                                                {
                                                    resolutionInText = string.Empty;
                                                }
                                                // Rows here are added directly instead of through
                                                // AddToDownloadTable, and only for labels that are
                                                // keys of oResolutionValue; the mapped value fills
                                                // the fourth column. For example, uri 'v.mp4' with
                                                // token 't' at height 720 gives the row 'v.mp4?t',
                                                // mp4, hd720.
                                                if (oResolutionValue.ContainsKey(resolutionInText))
                                                {
                                                    string extension = "mp4";
                                                    oTable.Rows.Add(sMediaUri + "?" + tokenKey, extension, resolutionInText, oResolutionValue[resolutionInText]);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // When no title has been found yet, tries in order meta name=title, <title>,
                // og:title as a name attribute and then og:title as a property attribute. The
                // first non-empty match wins.
                if (String.IsNullOrEmpty(title))
                {
                    String titlePattern = @"<meta name=""title"" content=""(.*?)""[ ]{0,}>";
                    Match titleMatch = Regex.Match(strSource, titlePattern, RegexOptions.IgnoreCase);
                    if (titleMatch == null || String.IsNullOrEmpty(titleMatch.Value))
                    {
                        titleMatch = Regex.Match(strSource, @"<title>(.*?)</title>", RegexOptions.IgnoreCase);
                    }
                    if (titleMatch == null || String.IsNullOrEmpty(titleMatch.Value))
                    {
                        titleMatch = Regex.Match(strSource, "<meta name=\"og:title\" content=\"(.*?)\"[ ]{0,}>", RegexOptions.IgnoreCase);
                    }
                    if (titleMatch == null || String.IsNullOrEmpty(titleMatch.Value))
                    {
                        titleMatch = Regex.Match(strSource, "<meta property=\"og:title\" content=\"(.*?)\"[ ]{0,}>", RegexOptions.IgnoreCase);
                    }
                    if (titleMatch != null && !String.IsNullOrEmpty(titleMatch.Value))
                    {
                        if (titleMatch.Groups.Count > 1)
                        {
                            title = titleMatch.Groups[1].Value;
                        }
                    }
                }
                // Reinterprets the title's default-code-page bytes as UTF-8, then URL-decodes it,
                // HTML-decodes it, removes '|' and trims it. HTML decoding runs a second time for
                // desc, so '&amp;amp;' ends up as '&'. m_VideoTitle and title keep this display
                // form.
                if (!String.IsNullOrEmpty(title))
                {
                    byte[] b = Encoding.Default.GetBytes(title);
                    title = Encoding.UTF8.GetString(b);
                    title = DecodedUrl(title);
                    title = HttpUtility.HtmlDecode(title);
                    title = title.Replace("|", String.Empty);
                    title = title.Trim();
                    desc = HttpUtility.HtmlDecode(title);
                    m_VideoTitle = title = desc;
                    // Builds a character class from every invalid file-name character, escaped so
                    // that characters like '\' are literal. On Windows, for example, 'A/B: C'
                    // becomes 'AB C' in desc.
                    string regexSearch = new string(Path.GetInvalidFileNameChars());
                    Regex r = new Regex(string.Format("[{0}]", Regex.Escape(regexSearch)));
                    desc = r.Replace(desc, "");
                }
                // Falls back to the og:image meta tag, in either its property or its name form.
                // Group 2 holds the image URL because group 1 captures the attribute name.
                if (String.IsNullOrEmpty(m_ImagePath))
                {
                    Match match2 = Regex.Match(strSource, @"<meta\ (property|name)=""og:image""\ content=""(.*?)""", RegexOptions.IgnoreCase);
                    if (match2 != null && !String.IsNullOrEmpty(match2.Value))
                    {
                        if (match2.Groups.Count > 2)
                        {
                            m_ImagePath = match2.Groups[2].ToString();
                        }
                    }
                }
                // With candidates present, a single row is used as-is and also replaces the
                // requested quality with that row's label and extension. Several rows go through
                // GetDownloadUrl with the requested quality, which also fills the extension
                // through ref.
                if (oTable.Rows.Count > 0)
                {
                    // When no quality has been set yet, it is taken from m_Quality with the spaces
                    // removed, so 'hd 720' becomes 'hd720'.
                    if (String.IsNullOrEmpty(m_QualityWithoutSpace))
                    {
                        m_QualityWithoutSpace = m_Quality;
                        m_QualityWithoutSpace = Regex.Replace(m_Quality, "[ ]", "");
                    }
                    string url = String.Empty;
                    string extention = String.Empty;
                    if (oTable != null && oTable.Rows.Count > 0)
                    {
                        if (oTable.Rows.Count == 1)
                        {
                            url = Convert.ToString(oTable.Rows[0].ItemArray[0]);
                            m_QualityWithoutSpace = Convert.ToString(oTable.Rows[0].ItemArray[2]);
                            extention = "." + Convert.ToString(oTable.Rows[0].ItemArray[1]);
                        }
                        else
                        {
                            m_QualityWithoutSpace.ToLower();
                            url = GetDownloadUrl(oTable, m_QualityWithoutSpace, ref extention);
                        }
                    }

                    // If no row matched and a QualityNotAvailable subscriber exists, the handler
                    // may rewrite m_QualityWithoutSpace through ref. The spaces are then stripped
                    // again and the lookup is retried once with the new value.
                    if (String.IsNullOrEmpty(url) && QualityNotAvailable != null)
                    {
                        if (oTable != null && oTable.Rows.Count > 0)
                        {
                            QualityNotAvailableHandler(this, oTable, ref this.m_QualityWithoutSpace);
                            m_QualityWithoutSpace = Regex.Replace(m_QualityWithoutSpace, "[ ]", "");
                            url = GetDownloadUrl(oTable, m_QualityWithoutSpace, ref extention);
                        }
                        else
                        {
                            m_DownloadState = enumDownloadState.ErrorOccured;
                            Exception exp = new Exception(GetCultureSpecificResourceString("VideoDownload_ErrorOccured"));
                            DownloadErrorHandler(this, exp);
                            return;
                        }
                    }

                    // The path is m_Location plus the title base, '_', the quality and the
                    // extension, then passed through GetUniqueFileName. For example, a single row
                    // 'Clip' at hd720 with '.mp4' gives 'Clip_hd720.mp4'.
                    desc = Path.Combine(m_Location, desc + "_" + m_QualityWithoutSpace + extention);
                    desc = GetUniqueFileName(desc);

                    m_DownloadUrl = url;
                    // When resuming with a saved file name, that name is kept. Otherwise the new
                    // path is stored in both fields. The '&' evaluates both operands but yields
                    // the same result as '&&' for these booleans.
                    if (!String.IsNullOrEmpty(m_DownloadFileName) & m_Resume)
                    {
                        m_FileName = m_DownloadFileName;
                    }
                    else
                    {
                        m_FileName = m_DownloadFileName = desc;
                    }
                    // State and details are saved before listeners hear about the start, and Start
                    // runs last, after m_DownloadUrl and m_FileName have been set.
                    m_VideoTitle = title;
                    m_DownloadState = enumDownloadState.Downloading;
                    SaveDetail();
                    DownloadStartedHandler(this, title, m_ImagePath);
                    Start();
                }
                else
                {
                    // No route produced a candidate, so a localized generic error is raised,
                    // without calling SaveDetail.
                    m_DownloadState = enumDownloadState.ErrorOccured;
                    Exception exp = new Exception(GetCultureSpecificResourceString("VideoDownload_ErrorOccured"));
                    DownloadErrorHandler(this, exp);
                }
            }
            catch (Exception exp)
            {
                // Errors here are logged, reported and saved.
                oErrorLog.Write("StartDownloadBreak", exp.Message);
                m_DownloadState = enumDownloadState.ErrorOccured;
                DownloadErrorHandler(this, exp);
                SaveDetail();
            }
        }

        /// <summary>
        /// Handles pages that carry flashvars objects and reads their source and sourcehd URLs into
        /// two flv rows. A page without flashvars is treated as a YouTube embed found through a
        /// videoid field. Unlike StartDownloadBreak, the page is fetched with HttpWebRequest
        /// directly so that the proxy settings apply.
        /// </summary>
        private void StartDownloadEHow()
        {
            if (!ShouldContinue())
            {
                return;
            }
            string smalUrl = String.Empty;
            string bigUrl = String.Empty;
            string desc = String.Empty;
            try
            {
                HttpWebRequest myHttp = null;
                HttpWebResponse myResponse = null;
                // The proxy is m_Address:m_Port when m_UseProxy is set. Otherwise Proxy is set to
                // null, so the request goes out with no proxy, not even the system default.
                myHttp = (HttpWebRequest)WebRequest.Create(m_Videourl);
                myHttp.UserAgent = "Mozilla/5.0 (Windows NT 6.1; rv:59.0) Gecko/20100101 Firefox/59.0";
                if (m_UseProxy)
                {
                    WebProxy proxyobj = new WebProxy(m_Address, m_Port);
                    myHttp.Proxy = proxyobj;
                }
                else
                {
                    myHttp.Proxy = null;
                }
                Program.DoNotUnEscape(myHttp.Address);
                myResponse = (HttpWebResponse)myHttp.GetResponse();
                // The response and the reader are both disposed after reading. The body is decoded
                // with Encoding.Default, and the title bytes are later reinterpreted as UTF-8 from
                // that encoding.
                using (myResponse)
                using (StreamReader reader = new StreamReader(myResponse.GetResponseStream(), Encoding.Default))
                {
                    strSource = reader.ReadToEnd();
                }
            }
            catch (Exception exp)
            {
                // Only request and read failures reach this catch; parse failures are handled by
                // the second try block.
                oErrorLog.Write("StartDownloadEHow|DownloadString", exp.Message);
                m_DownloadState = enumDownloadState.ErrorOccured;
                DownloadErrorHandler(this, exp);
                SaveDetail();
                return;
            }
            try
            {
                if (m_DownloadState == enumDownloadState.ErrorOccured)
                    return;
                string title = String.Empty;
                // Collects every 'flashvars = {...};' object. If there is none, the videoid value
                // is appended to a watch URL, even when it is empty, and control passes to
                // StartDownloadYoutube.
                string pattern2 = @"flashvars[ ]{0,}=[ ]{0,}({.*?});";
                MatchCollection matches2 = Regex.Matches(strSource, pattern2, RegexOptions.IgnoreCase | RegexOptions.Singleline);
                if (matches2 == null || matches2.Count == 0)
                {
                    pattern2 = @"videoid:[ ]{0,}""(.*?)""";
                    string youtubeVideoId = String.Empty;
                    Match match2 = Regex.Match(strSource, pattern2, RegexOptions.IgnoreCase);
                    if (match2 != null && !String.IsNullOrEmpty(match2.Value) && match2.Groups.Count > 1)
                    {
                        youtubeVideoId = match2.Groups[1].Value;
                    }
                    string urlYoutube = "https://www.youtube.com/watch?v=" + youtubeVideoId;
                    StartDownloadYoutube(urlYoutube);
                    return;
                }
                if (matches2 != null && matches2.Count > 0)
                {
                    // The flashvars objects are processed in order, so a later object's source or
                    // sourcehd replaces values from an earlier one whenever it is non-empty.
                    foreach (Match match2 in matches2)
                    {
                        if (match2 != null && !String.IsNullOrEmpty(match2.Value))
                        {
                            if (match2.Groups.Count > 1)
                            {
                                object objJson2 = cJson.JsonDecode(match2.Groups[1].Value);
                                if (objJson2 != null)
                                {
                                    Hashtable ht = (Hashtable)objJson2;
                                    if (ht.Count > 0)
                                    {
                                        // TITLE is preferred, and video_title is read only while
                                        // title is still empty. The value is then URL-decoded, so
                                        // 'My%20Clip' or 'My+Clip' becomes 'My Clip'.
                                        if (ht.ContainsKey("TITLE") && ht["TITLE"] != null)
                                        {
                                            title = Convert.ToString(ht["TITLE"]);
                                        }
                                        if (String.IsNullOrEmpty(title) && ht.ContainsKey("video_title") && ht["video_title"] != null)
                                        {
                                            title = Convert.ToString(ht["video_title"]);
                                        }

                                        if (!String.IsNullOrEmpty(title))
                                        {
                                            title = HttpUtility.UrlDecode(title);
                                        }
                                        string url = String.Empty;
                                        if (ht.ContainsKey("source") && ht["source"] != null)
                                        {
                                            url = Convert.ToString(ht["source"]);
                                        }
                                        if (!String.IsNullOrEmpty(url))
                                        {
                                            bigUrl = url;
                                            bigUrl = HttpUtility.UrlDecode(bigUrl);
                                        }

                                        // url still holds the source value when sourcehd is
                                        // missing, so in that case both smalUrl and bigUrl receive
                                        // the same source URL.
                                        if (ht.ContainsKey("sourcehd") && ht["sourcehd"] != null)
                                        {
                                            url = Convert.ToString(ht["sourcehd"]);
                                        }
                                        if (!String.IsNullOrEmpty(url))
                                        {
                                            smalUrl = url;
                                            smalUrl = HttpUtility.UrlDecode(smalUrl);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // The sourcehd URL is labelled hd720 and the source URL medium, both flv; these
                // are the only two labels this method produces.
                AddToDownloadTable(oTable, smalUrl, "flv", "hd720");
                AddToDownloadTable(oTable, bigUrl, "flv", "medium");
                // Same code-page reinterpretation as in StartDownloadBreak, but with a single HTML
                // decode and no '|' removal or trimming. desc keeps the display title minus
                // invalid file-name characters.
                if (!String.IsNullOrEmpty(title))
                {
                    byte[] b = Encoding.Default.GetBytes(title);
                    title = Encoding.UTF8.GetString(b);
                    desc = HttpUtility.HtmlDecode(title);
                    m_VideoTitle = title = desc;
                    string regexSearch = new string(Path.GetInvalidFileNameChars());
                    Regex r = new Regex(string.Format("[{0}]", Regex.Escape(regexSearch)));
                    desc = r.Replace(desc, "");
                }
                // og:image is looked up unconditionally here, replacing any earlier m_ImagePath
                // whenever the tag is present.
                Match match4 = Regex.Match(strSource, @"<meta\ (property|name)=""og:image""\ content=""(.*?)""", RegexOptions.IgnoreCase);
                if (match4 != null && !String.IsNullOrEmpty(match4.Value))
                {
                    if (match4.Groups.Count > 2)
                    {
                        m_ImagePath = match4.Groups[2].ToString();
                    }
                }
                if (oTable.Rows.Count > 0)
                {
                    if (String.IsNullOrEmpty(m_QualityWithoutSpace))
                    {
                        m_QualityWithoutSpace = m_Quality;
                        m_QualityWithoutSpace = Regex.Replace(m_Quality, "[ ]", "");
                    }
                    string url = String.Empty;
                    string extention = String.Empty;
                    if (oTable != null && oTable.Rows.Count > 0)
                    {
                        if (oTable.Rows.Count == 1)
                        {
                            url = Convert.ToString(oTable.Rows[0].ItemArray[0]);
                            m_QualityWithoutSpace = Convert.ToString(oTable.Rows[0].ItemArray[2]);
                            extention = "." + Convert.ToString(oTable.Rows[0].ItemArray[1]);
                        }
                        else
                        {
                            // Only hd720 and medium rows exist, so any requested quality from
                            // hd720 up, such as '4K' (which lowercases to '4k'), maps to hd720.
                            // large, medium and small map to medium, and any other value is looked
                            // up as given.
                            string tempQualityString = m_QualityWithoutSpace.ToLower();
                            if (tempQualityString == "8k" || tempQualityString == "4k" || tempQualityString == "highres" || tempQualityString == "hd1080" || tempQualityString == "hd720")
                            {
                                url = GetDownloadUrl(oTable, "hd720", ref extention);
                            }
                            else if (tempQualityString == "large" || tempQualityString == "medium" || tempQualityString == "small")
                            {
                                url = GetDownloadUrl(oTable, "medium", ref extention);
                            }
                            else
                            {
                                url = GetDownloadUrl(oTable, m_QualityWithoutSpace, ref extention);
                            }
                        }
                    }

                    // Same retry as in StartDownloadBreak: the QualityNotAvailable handler may
                    // choose a new quality through ref, and the lookup runs once more with spaces
                    // removed.
                    if (String.IsNullOrEmpty(url) && QualityNotAvailable != null)
                    {
                        if (oTable != null && oTable.Rows.Count > 0)
                        {
                            QualityNotAvailableHandler(this, oTable, ref this.m_QualityWithoutSpace);
                            m_QualityWithoutSpace = Regex.Replace(m_QualityWithoutSpace, "[ ]", "");
                            url = GetDownloadUrl(oTable, m_QualityWithoutSpace, ref extention);
                        }
                        else
                        {
                            m_DownloadState = enumDownloadState.ErrorOccured;
                            Exception exp = new Exception(GetCultureSpecificResourceString("VideoDownload_ErrorOccured"));
                            DownloadErrorHandler(this, exp);
                            return;
                        }
                    }

                    // Same naming, resume and start sequence as StartDownloadBreak. For example, a
                    // single row for title 'Tips' labelled medium with '.flv' gives
                    // 'Tips_medium.flv' under m_Location before GetUniqueFileName.
                    desc = Path.Combine(m_Location, desc + "_" + m_QualityWithoutSpace + extention);
                    desc = GetUniqueFileName(desc);

                    m_DownloadUrl = url;
                    if (!String.IsNullOrEmpty(m_DownloadFileName) & m_Resume)
                    {
                        m_FileName = m_DownloadFileName;
                    }
                    else
                    {
                        m_FileName = m_DownloadFileName = desc;
                    }
                    m_VideoTitle = title;
                    m_DownloadState = enumDownloadState.Downloading;
                    SaveDetail();
                    DownloadStartedHandler(this, title, m_ImagePath);
                    Start();
                }
                else
                {
                    // Neither the flashvars nor the fallback yielded a row, so a localized generic
                    // error is raised without saving details.
                    m_DownloadState = enumDownloadState.ErrorOccured;
                    Exception exp = new Exception(GetCultureSpecificResourceString("VideoDownload_ErrorOccured"));
                    DownloadErrorHandler(this, exp);
                }
            }
            catch (Exception exp)
            {
                // Errors here are logged, reported and saved.
                oErrorLog.Write("StartDownloadEHow", exp.Message);
                m_DownloadState = enumDownloadState.ErrorOccured;
                DownloadErrorHandler(this, exp);
                SaveDetail();
            }
        }
    }
}
