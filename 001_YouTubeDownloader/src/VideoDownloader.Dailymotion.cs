/*
 * Turns a Dailymotion page, or a page read by the Metacafe-named method, into media URLs and hands
 * them to the download machinery of the partial VideoDownloader class. Each method first fetches
 * the page HTML into the shared strSource field, through the configured proxy when one is set. It
 * then scrapes embedded JSON for a title, a thumbnail and stream URLs. Progressive streams become
 * rows of the shared oTable (URL, container, quality label, height); one row is picked by the
 * user's quality and passed to Start. For Dailymotion, an HLS stream is instead expanded into a
 * numbered segment list for StartDownloadMultipartVideo. Failures in either stage are logged, set
 * m_DownloadState to ErrorOccured and are reported through DownloadErrorHandler.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using System.Data;
namespace YouTubeDownloader
{
    public partial class VideoDownloader
    {
        /// <summary>
        /// Takes a Dailymotion watch URL or a dai.ly short link, fetches its embed page and reads
        /// stream data in one of two layouts. The first is an inline info object with one URL field
        /// per quality. The second is a context or config object that leads to a metadata document
        /// with a qualities map. The method ends in one of three outcomes: a single-file download
        /// through Start, a segmented HLS download through StartDownloadMultipartVideo, or an error
        /// report when neither oTable nor the segment list has entries.
        /// </summary>
        private void StartDownloadDailyMotion(string sVideoUrl)
        {

            // First-layout pattern: it captures from the brace after "info =" (one optional space
            // on each side) up to the earliest "}}", because the group is lazy. The pattern has no
            // Singleline option, so the dot stops at newlines and the whole object must sit on one
            // line.
            String strRgx = @"info[ ]{0,1}=[ ]{0,1}(\{.*?\}\})";


            string sOutput240 = string.Empty;
            string sOutput380 = string.Empty;
            string sOutput480 = string.Empty;
            string sOutput720 = string.Empty;
            string sOutputHD1080 = string.Empty;
            string sOutputFileName = string.Empty;
            // Maps segment index to absolute segment URL, filled from the HLS media playlist as
            // keys 0, 1, 2 and so on. Its count decides whether the segmented path runs when
            // oTable has no rows.
            Dictionary<int, string> dict3 = new Dictionary<int, string>();
            // After the HLS pass this holds the index of the last segment, which is the segment
            // count minus one.
            int nRowCount = 0;
            // Video id used to rebuild the canonical URL and the metadata URLs. It stays empty
            // when neither id pattern matches.
            string sId = string.Empty;
            try
            {

                HttpWebRequest httpWReq;
                HttpWebResponse httpWResp;
                // Lowercased copy used only for the host checks, so "DAI.LY" and "dai.ly" are
                // treated alike. sVideoUrl itself keeps its case for the request.
                string sVideoUrl_temp = sVideoUrl.ToLower();
                if (sVideoUrl_temp.Contains("dai.ly"))
                {
                    // For a short link, the id is the text after "dai.ly/" up to the first "/",
                    // "?" or the end of the string, so a path of x7abc?x=1 yields x7abc. The
                    // lowered copy is then replaced with the canonical watch address, so the embed
                    // check below sees a full Dailymotion URL.
                    Match m = Regex.Match(sVideoUrl, "dai\\.ly/(.*?)($|/|\\?)", RegexOptions.IgnoreCase);
                    if (m != null && !string.IsNullOrEmpty(m.Value) && m.Groups.Count > 1)
                    {
                        sId = m.Groups[1].ToString();
                        sVideoUrl_temp = "https://www.dailymotion.com/video/" + sId;
                    }
                }
                else
                {
                    // For a full URL, the id is everything after "video/" up to the first "?" or
                    // the end of the input, so any query string is dropped.
                    Match m = Regex.Match(sVideoUrl, "video/(.*?)(\\?|$)", RegexOptions.IgnoreCase);
                    if (m != null && !string.IsNullOrEmpty(m.Value) && m.Groups.Count > 1)
                    {
                        sId = m.Groups[1].ToString();
                    }
                }


                // Converts a watch URL to the embed form by inserting "/embed" after the host
                // name. The check reads the lowered copy, but Replace on sVideoUrl is
                // case-sensitive, so only a lowercase host name is rewritten.
                if (!sVideoUrl_temp.Contains("dailymotion.com/embed"))
                {
                    sVideoUrl = sVideoUrl.Replace("dailymotion.com", "dailymotion.com/embed");
                }

                httpWReq = (HttpWebRequest)WebRequest.Create(sVideoUrl);
                // The proxy is assigned on both branches. With m_UseProxy the configured host and
                // port are used; otherwise Proxy is set to null, so the request goes direct
                // instead of through a default system proxy.
                if (m_UseProxy)
                {
                    WebProxy myProxy = new WebProxy(m_Address, m_Port);
                    httpWReq.Proxy = myProxy;
                }
                else
                {
                    httpWReq.Proxy = null;
                }
                Program.DoNotUnEscape(httpWReq.Address);
                httpWReq.UserAgent = "Mozilla/5.0 (Windows NT 6.1; rv:58.0) Gecko/20100101 Firefox/58.0";
                httpWResp = (HttpWebResponse)httpWReq.GetResponse();
                // The whole page is read into the shared strSource field using the system default
                // encoding. The title re-decoding further down relies on this choice.
                strSource = new StreamReader(httpWResp.GetResponseStream(), Encoding.Default).ReadToEnd();
            }
            catch (Exception ex)
            {
                // A failed page fetch ends the attempt here. The error is logged, state becomes
                // ErrorOccured, listeners are told, and the state is persisted through SaveDetail
                // before returning, so the parsing stage never runs.
                oErrorLog.Write("StartDownloadDailyMotion|DownloadString", ex.Message);
                m_DownloadState = enumDownloadState.ErrorOccured;
                DownloadErrorHandler(this, ex);
                SaveDetail();
                return;
            }
            try
            {
                
                // Returns early when the shared m_DownloadState already marks a failure, before
                // any parsing starts.
                if (m_DownloadState == enumDownloadState.ErrorOccured)
                    return;
                string sVidoeTitle = string.Empty;
                // The title comes from the og:title meta tag, with the page's title element as the
                // fallback when that tag is absent.
                Match match = Regex.Match(strSource, "<meta property=\"og:title\" content=\"(.*?)\"[ ]{0,}[/]{0,1}>", RegexOptions.IgnoreCase);
                sOutputFileName = string.Empty;
                if (match == null || string.IsNullOrEmpty(match.Value))
                {
                    match = Regex.Match(strSource, "<title>(.*?)</title>", RegexOptions.IgnoreCase);
                }
                // Regex.Match never returns null, so this block always runs. If both patterns
                // failed, Groups[1] is empty and the title becomes an empty string.
                if (match != null)
                {
                    sOutputFileName = System.Web.HttpUtility.HtmlDecode(match.Groups[1].ToString());

                    // Round trip: the title is turned back into bytes with the same default
                    // encoding used to read the page, then re-read as UTF-8. A UTF-8 page that was
                    // read as a single-byte code page gets its accented characters back this way.
                    byte[] arrTitleBytes = System.Text.Encoding.Default.GetBytes(sOutputFileName);
                    sOutputFileName = System.Text.Encoding.UTF8.GetString(arrTitleBytes);

                    m_VideoTitle = sVidoeTitle = sOutputFileName;
                    // Every character reported by Path.GetInvalidFileNameChars is removed through
                    // one escaped character class. On Windows, a title such as a/b:c becomes abc.
                    // m_VideoTitle keeps the unstripped title for display.
                    var invalids = new string(System.IO.Path.GetInvalidFileNameChars());
                    sOutputFileName = Regex.Replace(sOutputFileName, "[" + Regex.Escape(invalids) + "]", "");
                }

              // Tries the first layout. If the pattern matches but its JSON does not decode, a
              // second pattern takes the rest of the line after "info =" instead of stopping at
              // "}}".
              match = Regex.Match(strSource, strRgx, RegexOptions.IgnoreCase);
                if (match != null && !string.IsNullOrEmpty(match.Value))
                {
                    string json = match.Groups[1].Value;
                    Object o1 = cJson.JsonDecode(json) ;
                    if (o1 == null)
                    {
                        // This capture runs up to a newline. Trim removes that newline, and a
                        // single trailing comma is cut, so a line like info = {...}, decodes as
                        // {...}.
                        strRgx = @"info[ ]{0,1}=[ ]{0,1}({.*?(\n))";
                        match = Regex.Match(strSource, strRgx, RegexOptions.IgnoreCase);
                        if (match != null && !string.IsNullOrEmpty(match.Value))
                        {
                            json = match.Groups[1].Value;
                            json = json.Trim();
                            if (json.EndsWith(","))
                            {
                                json = json.Substring(0, json.Length - 1);
                            }
                            o1 = cJson.JsonDecode(json);
                        }
                    }
                    Hashtable ht = (Hashtable)o1;
                    if (ht.ContainsKey("title") && string.IsNullOrEmpty(sVidoeTitle))
                    {
                        sOutputFileName = System.Web.HttpUtility.HtmlDecode(match.Groups[1].ToString());

                        m_VideoTitle = sVidoeTitle = sOutputFileName;
                        var invalids = new string(System.IO.Path.GetInvalidFileNameChars());
                        sOutputFileName = Regex.Replace(sOutputFileName, "[" + Regex.Escape(invalids) + "]", "");
                    }
                    // Each known stream field fills one quality slot. A missing or empty field
                    // leaves its slot empty, and that slot is skipped when rows are added below.
                    if (ht.ContainsKey("stream_h264_ld_url"))
                    {
                        sOutput240 = Convert.ToString(ht["stream_h264_ld_url"]);
                    }
                    if (ht.ContainsKey("stream_h264_sd_url"))
                    {
                        sOutput380 = Convert.ToString(ht["stream_h264_sd_url"]);
                    }

                    if (ht.ContainsKey("stream_h264_hq_url"))
                    {
                        sOutput480 = Convert.ToString(ht["stream_h264_hq_url"]);
                    }

                    if (ht.ContainsKey("stream_h264_hd1080_url"))
                    {
                        sOutputHD1080 = Convert.ToString(ht["stream_h264_hd1080_url"]);
                    }

                    if (ht.ContainsKey("stream_h264_hd_url"))
                    {
                        sOutput720 = Convert.ToString(ht["stream_h264_hd_url"]);
                    }

                    // Rows are added in descending height: hd1080, hd720, large (480), medium
                    // (360, from the sd field) and small (240). Each row holds URL, container,
                    // quality label and height, the shape that GetDownloadUrl later searches.
                    if (!string.IsNullOrEmpty(sOutputHD1080))
                    {
                        oTable.Rows.Add(sOutputHD1080, "mp4", "hd1080", 1080);
                    }
                    if (!string.IsNullOrEmpty(sOutput720))
                    {
                        oTable.Rows.Add(sOutput720, "mp4", "hd720", 720);
                    }
                    if (!string.IsNullOrEmpty(sOutput480))
                    {
                        oTable.Rows.Add(sOutput480, "mp4", "large", 480);
                    }
                    if (!string.IsNullOrEmpty(sOutput380))
                    {
                        oTable.Rows.Add(sOutput380, "mp4", "medium", 360);
                    }
                    if (!string.IsNullOrEmpty(sOutput240))
                    {
                        oTable.Rows.Add(sOutput240, "mp4", "small", 240);
                    }
                }
                else
                {
                    // Second layout, used when the page has no info object. Three patterns are
                    // tried in turn: an object starting with {"context and ending at the first
                    // "});", one ending at the first "};", and a "config =" assignment. None of
                    // them uses Singleline, so each must match within a single line.
                    strRgx = @"(\{""context.*?(\}\);))";
                    match = Regex.Match(strSource, strRgx, RegexOptions.IgnoreCase);
                    string strAdd = "";
                    if (match == null || string.IsNullOrEmpty(match.Value))
                    {
                        strRgx = @"(\{""context.*?};)";
                        match = Regex.Match(strSource, strRgx, RegexOptions.IgnoreCase);
                    }
                    if (match == null || string.IsNullOrEmpty(match.Value))
                    {
                        // The config pattern stops before the closing "};" and so drops one brace,
                        // which strAdd restores. For config = {"a":{"b":1}}; the lazy group is
                        // {"a":{"b":1} and appending } gives {"a":{"b":1}}.
                        strRgx = @"config[ ]{0,}=[ ]{0,}(.*?)};";
                        match = Regex.Match(strSource, strRgx, RegexOptions.IgnoreCase);
                        strAdd = "}";
                    }

                   
                    if (match != null && !string.IsNullOrEmpty(match.Value))
                    {
                        Object o1 = cJson.
                        JsonDecode(match.Groups[1].Value+ strAdd);

                        if (o1 != null)
                        {
                            // Metadata is looked for in three places, in order: a metadata object
                            // embedded in the page, a document fetched from the context's
                            // metadata_template_url, and the fixed player metadata address for
                            // sId. Each later source is tried only while ht1 is still null.
                            Hashtable ht = (Hashtable)o1;
                            Hashtable ht1 = null;
                            if (ht.ContainsKey("metadata"))
                            {
                                ht1 = (Hashtable)ht["metadata"];
                            }
                            else if (ht.ContainsKey("context") && ht["context"] != null)
                            {
                                string sTemplateUrl = string.Empty;
                               Hashtable htContext = (Hashtable)ht["context"] ;
                                if (htContext.ContainsKey("metadata_template_url")&&htContext["metadata_template_url"]!=null )
                                {
                                    sTemplateUrl=Convert.ToString(htContext["metadata_template_url"]);

                                    if (!string.IsNullOrEmpty(sTemplateUrl))
                                    {
                                        // Template placeholders are filled from the context
                                        // itself. The URL is split on "?" and "&". Index 0 is the
                                        // path and is skipped, and each later piece of the form
                                        // name=:key has :key replaced. With context lang = "en
                                        // US", name=:lang becomes name=en+US after URL encoding. A
                                        // null context value removes the placeholder and leaves
                                        // name=. A key the context lacks is left untouched.
                                        var templataUrlParts = sTemplateUrl.Split(new string[] { "?", "&" }, StringSplitOptions.None);
                                        if (templataUrlParts != null && templataUrlParts.Length > 0)
                                        {
                                            for (int i = 1; i < templataUrlParts.Length; i++)
                                            {
                                                var part = templataUrlParts[i].Split(new string[] { "=" }, StringSplitOptions.None);
                                                if (part != null && part.Length > 1 && part[1].StartsWith(":"))
                                                {
                                                    var placeHolder = part[1].Substring(1);
                                                    if (htContext.ContainsKey(placeHolder))
                                                    {
                                                        if (htContext[placeHolder] != null)
                                                        {
                                                            var partvalue = System.Web.HttpUtility.UrlEncode(Convert.ToString(htContext[placeHolder]));
                                                            // Replace works on the whole URL, so every
                                                            // occurrence of that placeholder text is
                                                            // substituted, not only the one in this piece.
                                                            sTemplateUrl = sTemplateUrl.Replace(part[1], partvalue);
                                                        }
                                                        else
                                                        {
                                                            sTemplateUrl = sTemplateUrl.Replace(part[1], string.Empty);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }

                                }
                                if (!string.IsNullOrEmpty(sTemplateUrl))
                                {
                                    // Any ":videoId" still present is filled with the id parsed
                                    // from the input URL. A failed fetch or an undecodable reply
                                    // leaves ht1 null for the next fallback.
                                    sTemplateUrl = sTemplateUrl.Replace(":videoId", sId);
                                    string sJson = GetStringFromUrl(sTemplateUrl, "Mozilla/5.0 (Windows NT 6.1; rv:58.0) Gecko/20100101 Firefox/58.0");
                                    if (!string.IsNullOrEmpty(sJson))
                                    {
                                        Object o2 = cJson.JsonDecode(sJson);
                                        if (o2 != null)
                                        {
                                            ht1 = (Hashtable)o2;
                                        }
                                    }
                                }
                               
                            }

                            if (ht1 == null)
                            {
                                // Last source: the player metadata address built from sId alone,
                                // fetched with the same user agent as the page request.
                                string sTemplateUrl = "https://www.dailymotion.com/player/metadata/video/" + sId;

                                string sJson = GetStringFromUrl(sTemplateUrl, "Mozilla/5.0 (Windows NT 6.1; rv:58.0) Gecko/20100101 Firefox/58.0");
                                if (!string.IsNullOrEmpty(sJson))
                                {
                                    Object o2 = cJson.JsonDecode(sJson);
                                    if (o2 != null)
                                    {
                                        ht1 = (Hashtable)o2;
                                    }
                                }
                            }
                            if (ht1 != null)
                            {
                                // sVidoeTitle is cleared first. As a result, whenever the metadata
                                // has a title key, that title replaces the one scraped from the
                                // page.
                                sVidoeTitle = string.Empty;
                                if (ht1.ContainsKey("title") && string.IsNullOrEmpty(sVidoeTitle))
                                {
                                    string sTitle = (string)ht1["title"];
                                    // The same default-to-UTF-8 round trip as for the page title,
                                    // applied here before HTML-decoding.
                                    byte[] arrTitleBytes = System.Text.Encoding.Default.GetBytes(sTitle);
                                    sTitle = System.Text.Encoding.UTF8.GetString(arrTitleBytes);

                                    sOutputFileName = System.Web.HttpUtility.HtmlDecode(sTitle);

                                    m_VideoTitle = sVidoeTitle = sOutputFileName;
                                    var invalids = new string(System.IO.Path.GetInvalidFileNameChars());
                                    sOutputFileName = Regex.Replace(sOutputFileName, "[" + Regex.Escape(invalids) + "]", "");
                                }

                                // poster_url is used when present. Otherwise the posters map is
                                // searched from the smallest size key, 60, up to 1080, and the
                                // first non-null entry is taken. If m_ImagePath is already
                                // non-empty, the posters search is skipped.
                                if (ht1.ContainsKey("poster_url") && ht1["poster_url"] != null)
                                {
                                    m_ImagePath = Convert.ToString(ht1["poster_url"]);
                                }
                                if (string.IsNullOrEmpty(m_ImagePath) && ht1.ContainsKey("posters") && ht1["posters"] != null)
                                {
                                    Hashtable htTemp = (Hashtable)ht1["posters"];
                                    if (htTemp.ContainsKey("60") && htTemp["60"] != null)
                                    {
                                        m_ImagePath = Convert.ToString(htTemp["60"]);
                                    }
                                    else
                                    if (htTemp.ContainsKey("120") && htTemp["120"] != null)
                                    {
                                        m_ImagePath = Convert.ToString(htTemp["120"]);
                                    }
                                    else
                                    if (htTemp.ContainsKey("180") && htTemp["180"] != null)
                                    {
                                        m_ImagePath = Convert.ToString(htTemp["180"]);
                                    }
                                    else
                                    if (htTemp.ContainsKey("240") && htTemp["240"] != null)
                                    {
                                        m_ImagePath = Convert.ToString(htTemp["240"]);
                                    }
                                    else
                                    if (htTemp.ContainsKey("360") && htTemp["360"] != null)
                                    {
                                        m_ImagePath = Convert.ToString(htTemp["360"]);
                                    }
                                    else
                                    if (htTemp.ContainsKey("480") && htTemp["480"] != null)
                                    {
                                        m_ImagePath = Convert.ToString(htTemp["480"]);
                                    }
                                    else
                                    if (htTemp.ContainsKey("720") && htTemp["720"] != null)
                                    {
                                        m_ImagePath = Convert.ToString(htTemp["720"]);
                                    }
                                    else
                                    if (htTemp.ContainsKey("1080") && htTemp["1080"] != null)
                                    {
                                        m_ImagePath = Convert.ToString(htTemp["1080"]);
                                    }
                                }
                                // Each entry of the qualities map pairs a key such as 240 or auto
                                // with a list of source objects. A numeric key becomes one oTable
                                // row, using the label and height from the switch and the last
                                // source in the list that has a url. The auto key instead supplies
                                // the HLS master playlist URL. Keys not in the switch leave q at 0
                                // and are skipped. Hashtable enumeration order is unspecified, so
                                // the row order follows the hash, not the height.
                                if (ht1.ContainsKey("qualities"))
                                {
                                    string strHls_url = string.Empty;

                                    foreach (DictionaryEntry de in (Hashtable)ht1["qualities"])
                                    {
                                        string key = (string)de.Key;
                                        int q = 0;
                                        string sQualityChange = string.Empty;
                                        bool bQualityChangeHls = false;
                                        switch (key)
                                        {
                                            case "240":
                                                q = 240;
                                                sQualityChange = "small";
                                                break;
                                            // The 380 key maps to the medium label with height
                                            // 380, while the info layout gives medium a height of
                                            // 360.
                                            case "380":
                                                q = 380;
                                                sQualityChange = "medium";
                                                break;
                                            case "480":
                                                q = 480;
                                                sQualityChange = "large";
                                                break;
                                            case "720":
                                                q = 720;
                                                sQualityChange = "hd720";
                                                break;
                                            case "1080":
                                                q = 1080;
                                                sQualityChange = "hd1080";
                                                break;
                                            case "auto":
                                                bQualityChangeHls = true;
                                                break;
                                        }
                                        // The non-short-circuit | evaluates both operands. With
                                        // these plain values the result is the same as with ||.
                                        if (q>0 | bQualityChangeHls)
                                        {
                                            string url = string.Empty;
                                            foreach (Hashtable htage in (ArrayList)de.Value)
                                            {
                                                if (htage.ContainsKey("url") && htage["url"] != null)
                                                {
                                                    if (bQualityChangeHls)
                                                    {
                                                        strHls_url = Convert.ToString(htage["url"]);
                                                    }
                                                    else
                                                    {
                                                        url = Convert.ToString(htage["url"]);
                                                    }
                                                }
                                            }
                                            if (!string.IsNullOrEmpty(url))
                                            {
                                                oTable.Rows.Add(url, "mp4", sQualityChange,q);

                                            }
                                        }
                                    }
                                    // HLS is processed whenever an auto source was found, even if
                                    // numeric rows were also added. The final choice below prefers
                                    // oTable whenever it has rows.
                                    if (!string.IsNullOrEmpty(strHls_url))
                                    {
                                        string sPlaylist = GetStringFromUrl(strHls_url, string.Empty);
                                        if (!string.IsNullOrEmpty(sPlaylist))
                                        {
                                            Dictionary<string, string> dictNew = new Dictionary<string, string>();
                                            // sMaxHeight tracks the largest variant height.
                                            // sMinHeight starts at 5000 and tracks the smallest.
                                            string sMaxHeight = "0";
                                            string sMinHeight = "5000";
                                            string sHeightQuality = "";
                                            // Master playlist pass: each comment line containing
                                            // resolution gives a height, and the next line is
                                            // taken as that variant's playlist URL. Lines are
                                            // matched in lowercase, but the URL is read from the
                                            // original lines array, so its case is kept.
                                            string[] lines = sPlaylist.Split(new string[] { "\n" }, StringSplitOptions.None);
                                            for (int i = 0; i < lines.Length; i++)
                                            {
                                                string line = lines[i];
                                                if (!string.IsNullOrEmpty(line))
                                                {
                                                    line = line.ToLower();
                                                    if (line.StartsWith("#") && line.Contains("resolution"))
                                                    {
                                                        // Group 2 holds the height. In
                                                        // resolution=1280x720,codecs=... the lazy group
                                                        // stops at the comma, giving 720; when the
                                                        // resolution ends the line, the $ alternative ends
                                                        // the group instead.
                                                        strRgx = @"resolution=(.*?)x(.*?)(\W|$)";
                                                        Match m = Regex.Match(line, strRgx, RegexOptions.IgnoreCase);
                                                        if (m != null && !string.IsNullOrEmpty(m.Value) && m.Groups.Count > 2)
                                                        {
                                                            string resHeight = m.Groups[2].Value;
                                                            i++;
                                                            string playlistUrl = lines[i];

                                                            int h = Convert.ToInt32(resHeight);
                                                            string sQ = string.Empty;

                                                            // Height bands map to labels: above 2160 is 8k,
                                                            // 1441–2160 is 4k, 1081–1440 highres, 721–1080
                                                            // hd1080, 541–720 hd720, 361–540 large, 241–360
                                                            // medium and 1–240 small. So 1080 gives hd1080, 720
                                                            // gives hd720 and 480 gives large. A height of 0
                                                            // gives an empty label.
                                                            if (h > 2160)
                                                                sQ = "8k";
                                                            else if (h > 1440)
                                                                sQ = "4k";
                                                            else if (h > 1080)
                                                                sQ = "highres";
                                                            else if (h > 720)
                                                                sQ = "hd1080";
                                                            else if (h > 540)
                                                                sQ = "hd720";
                                                            else if (h > 360)
                                                                sQ = "large";
                                                            else if (h > 240)
                                                                sQ = "medium";
                                                            else if (h > 0)
                                                                sQ = "small";
                                                            else
                                                                sQ = string.Empty;

                                                            // Only the first variant seen for each label is
                                                            // kept, so of two 720-high variants the one listed
                                                            // first wins.
                                                            if (!dictNew.ContainsKey(sQ))
                                                            {
                                                                dictNew.Add(sQ, playlistUrl);
                                                            }
                                                            // Tracks the tallest variant and stores its label in
                                                            // sHeightQuality, which is the fallback used below.
                                                            // Heights are stored as strings but compared as
                                                            // integers.
                                                            if (h > Convert.ToInt32(sMaxHeight))
                                                            {
                                                                sMaxHeight = resHeight;
                                                                sHeightQuality = sQ;
                                                            }
                                                            if (h < Convert.ToInt32(sMinHeight))
                                                            {
                                                                sMinHeight = resHeight;
                                                            }
                                                        }

                                                    }
                                                }
                                            }

                                            var newUrl = strHls_url.Substring(0, strHls_url.LastIndexOf("/"));
                                            string sQualityChange = string.Empty;
                                            // The requested quality has its spaces removed and is
                                            // lowercased to match the labels above, so HD 720
                                            // becomes hd720.
                                            if (string.IsNullOrEmpty(m_QualityWithoutSpace))
                                            {
                                                m_QualityWithoutSpace = m_Quality;
                                                m_QualityWithoutSpace = Regex.Replace(m_Quality, @"[ ]", "");
                                            }
                                            string sQ1 = m_QualityWithoutSpace.ToLower();
                                            // With a single distinct label, or when the request
                                            // equals sBestAvailable, the tallest variant's label
                                            // is used; otherwise the requested label is used.
                                            // Example: variants at 480 and 1080 give large and
                                            // hd1080. A request for hd720 is not in the map and is
                                            // not 8k, 4k or highres, so it falls back to the
                                            // tallest, hd1080. A request for 4k takes hd1080 when
                                            // that variant exists.
                                            if (dictNew.Count == 1 || sQ1 == sBestAvailable)
                                            {
                                                sQualityChange = sHeightQuality;
                                            }
                                            else
                                            {
                                                sQualityChange = sQ1;
                                            }
                                            string playlistUrlresult = string.Empty;
                                            if (dictNew.ContainsKey(sQualityChange))
                                            {
                                                playlistUrlresult = dictNew[sQualityChange];
                                            }

                                            if (string.IsNullOrEmpty(playlistUrlresult))
                                            {
                                                if (sQualityChange == "8k" || sQualityChange == "4k" || sQualityChange == "highres")
                                                {
                                                    if (dictNew.ContainsKey("hd1080"))
                                                    {
                                                        playlistUrlresult = dictNew["hd1080"];
                                                    }
                                                }
                                                if (string.IsNullOrEmpty(playlistUrlresult) && dictNew.ContainsKey(sHeightQuality))
                                                {
                                                    playlistUrlresult = dictNew[sHeightQuality];
                                                }
                                            }
                                            var playlistUrl2 = playlistUrlresult;

                                            // Relative segment URIs are resolved against the
                                            // directory of the chosen variant playlist, which is
                                            // the text before its last "/".
                                            newUrl = playlistUrlresult.Substring(0, playlistUrlresult.LastIndexOf("/"));


                                            // Media playlist pass: each #EXTINF line is followed
                                            // by its segment URI. The URI is read from the
                                            // unlowered lines2 array, so its case is kept.
                                            string playlist = GetStringFromUrl(playlistUrl2,string.Empty);
                                            string[] lines2 = playlist.Split(new string[] { "\n" }, StringSplitOptions.None);
                                            nRowCount = 0;
                                            for (int i = 0; i < lines2.Length; i++)
                                            {
                                                string line = lines2[i];
                                                if (!string.IsNullOrEmpty(line))
                                                {
                                                    line = line.ToLower();
                                                    if (line.StartsWith("#extinf"))
                                                    {


                                                        i++;
                                                        string playlistData = lines2[i];

                                                        string sBasepath = newUrl;
                                                        string sResurl = string.Empty;

                                                        // A URI starting with "/" is host-relative, so it is
                                                        // joined to https plus the host of the variant
                                                        // playlist. Any other URI is appended to the
                                                        // playlist's directory. With a directory of
                                                        // .../video/720 and a URI of seg-1.ts, the result is
                                                        // .../video/720/seg-1.ts.
                                                        if (playlistData.StartsWith("/"))
                                                        {

                                                            System.Uri u = new Uri(sBasepath);
                                                            sBasepath = "https://" + u.Host;
                                                            sResurl = sBasepath + playlistData;
                                                        }
                                                        else
                                                        {
                                                            sResurl = sBasepath + "/" + playlistData;
                                                        }


                                                        // Keys follow the order in which segments appear in
                                                        // the playlist, starting from 0.
                                                        dict3.Add(nRowCount, sResurl);
                                                        nRowCount = nRowCount + 1;

                                                    }

                                                }
                                            }
                                            // Leaves nRowCount at the last key used; with no
                                            // segments it is -1.
                                            nRowCount = nRowCount - 1;
                                        }
                                    }

                                }
                            }
                        }
                       
                    }
                }


                // Single-file path, taken whenever any progressive row exists. GetDownloadUrl
                // looks up the requested quality, with spaces removed, in oTable and returns the
                // file extension through strDownLoadType.
                if (oTable.Rows.Count > 0 )
                {
                    if (string.IsNullOrEmpty(m_QualityWithoutSpace))
                    {
                        m_QualityWithoutSpace = m_Quality;
                        m_QualityWithoutSpace = Regex.Replace(m_Quality, @"[ ]", "");
                    }

                    string strDownLoadUrl = string.Empty, strDownLoadType = string.Empty;
                    if (oTable.Rows.Count > 0)
                    {
                        var dq1 = m_QualityWithoutSpace.ToLower();

                        strDownLoadUrl = GetDownloadUrl(oTable, m_QualityWithoutSpace, ref strDownLoadType);
                    }

                    // When the requested quality has no row and QualityNotAvailable has a
                    // subscriber, the handler receives the table and may replace
                    // m_QualityWithoutSpace through the ref argument. Spaces are stripped again
                    // and the lookup is retried once with the new choice.
                    if (string.IsNullOrEmpty(strDownLoadUrl) && QualityNotAvailable != null)
                    {
                        if (oTable != null && oTable.Rows.Count > 0)
                        {
                            QualityNotAvailableHandler(this, oTable, ref m_QualityWithoutSpace);
                            m_QualityWithoutSpace = Regex.Replace(m_QualityWithoutSpace, @"[ ]", "");

                            strDownLoadUrl = GetDownloadUrl(oTable, m_QualityWithoutSpace, ref strDownLoadType);

                        }

                        else
                        {
                            m_DownloadState = enumDownloadState.ErrorOccured;
                            Exception exp = new Exception(this.GetCultureSpecificResourceString("VideoDownload_ErrorOccured"));
                            DownloadErrorHandler(this, exp);
                            return;
                        }

                    }

                    // The target path is m_Location plus the cleaned title, an underscore, the
                    // quality and the extension, for example Clip_hd720.mp4, passed through
                    // GetUniqueFileName. When resuming with a stored m_DownloadFileName, that
                    // stored name is kept instead, so the resume writes to the earlier file.
                    sOutputFileName = Path.Combine(m_Location, sOutputFileName + "_" + m_QualityWithoutSpace + strDownLoadType);
                    sOutputFileName = GetUniqueFileName(sOutputFileName);
                    m_DownloadUrl =strDownLoadUrl;
                    if (!string.IsNullOrEmpty(m_DownloadFileName) & m_Resume)
                    {
                        m_FileName = m_DownloadFileName;
                    }
                    else
                    {
                        m_FileName = m_DownloadFileName = sOutputFileName;
                    }
                    m_VideoTitle = sVidoeTitle;
                    // State is set to Downloading and persisted before DownloadStartedHandler and
                    // Start run, so listeners and the saved detail both see the download as
                    // active.
                    m_DownloadState = enumDownloadState.Downloading;
                    SaveDetail();
                    DownloadStartedHandler(this, sVidoeTitle, m_ImagePath);

                    Start();
                }
                else if(dict3.Count>0)
                {
                    // Segmented path, taken only when no progressive row exists but the media
                    // playlist yielded segments. The name is the title plus .mp4, with no quality
                    // suffix. m_DownloadUrl is cleared because dict3 carries the addresses.
                    sOutputFileName = Path.Combine(m_Location, sOutputFileName + ".mp4");
                    sOutputFileName = GetUniqueFileName(sOutputFileName);
                    m_DownloadUrl ="";
                    if (!string.IsNullOrEmpty(m_DownloadFileName) & m_Resume)
                    {
                        m_FileName = m_DownloadFileName;
                    }
                    else
                    {
                        m_FileName = m_DownloadFileName = sOutputFileName;
                    }
                    m_VideoTitle = sVidoeTitle;
                    m_DownloadState = enumDownloadState.Downloading;
                    SaveDetail();
                    DownloadStartedHandler(this, sVidoeTitle, m_ImagePath);

                    StartDownloadMultipartVideo(dict3);

                }
                else
                {
                    // Neither rows nor segments: a generic localized error is reported, without
                    // the SaveDetail call that the catch blocks make.
                    m_DownloadState = enumDownloadState.ErrorOccured;
                    Exception exp = new Exception(this.GetCultureSpecificResourceString("VideoDownload_ErrorOccured"));
                    DownloadErrorHandler(this, exp);
                }
            }
            catch (Exception ex)
            {
                // Failures after the page fetch are logged, and the download is marked as failed.
                oErrorLog.Write("StartDownloadDailyMotion", ex.Message);
                m_DownloadState = enumDownloadState.ErrorOccured;
                DownloadErrorHandler(this, ex);
                SaveDetail();
            }
        }

        /// <summary>
        /// Reads m_Videourl instead of taking a parameter. It scrapes a URL-encoded mediadata JSON
        /// value from the page and turns its MP4 and highDefinitionMP4 entries into large and hd720
        /// rows of oTable. It then picks a row and calls Start the same way the Dailymotion
        /// single-file path does.
        /// </summary>
        private void StartDownloadMetacafe_old()
        {

            // Singleline lets the dot cross newlines, from the non-IE conditional comment to
            // mediadata=. The capture ends at the first "&", which ends that parameter's value.
            string strRgx = @"<!--\[if !IE\]>.*?mediadata=(.*?)&";


            string sOutputFileName = string.Empty;
            try
            {
                

                HttpWebRequest httpWReq;
                HttpWebResponse httpWResp;

                // Same fetch as in the Dailymotion method, but with a short user agent; the proxy
                // rule is the same.
                httpWReq = (HttpWebRequest)WebRequest.Create(m_Videourl);
                httpWReq.UserAgent = "Mozilla/5.0";
                if (m_UseProxy)
                {
                    WebProxy myProxy = new WebProxy(m_Address, m_Port);
                    httpWReq.Proxy = myProxy;
                }
                else
                {
                    httpWReq.Proxy = null;
                }
                Program.DoNotUnEscape(httpWReq.Address);
                httpWResp = (HttpWebResponse)httpWReq.GetResponse();
                strSource = new StreamReader(httpWResp.GetResponseStream(), Encoding.Default).ReadToEnd();
            }
            catch (Exception ex)
            {
                oErrorLog.Write("StartDownloadMetacafe|DownloadString", ex.Message);
                m_DownloadState = enumDownloadState.ErrorOccured;
                DownloadErrorHandler(this, ex);
                SaveDetail();
                return;
            }
            try
            {
                
                if (m_DownloadState == enumDownloadState.ErrorOccured)
                    return;
                string sVidoeTitle = string.Empty;
                Match match = Regex.Match(strSource, strRgx, RegexOptions.IgnoreCase | RegexOptions.Singleline);
                if (match != null && !string.IsNullOrEmpty(match.Value) && match.Groups.Count > 1)
                {
                    string qlvt_relatedVideos = match.Groups[1].Value;

                   

                    string sResult = string.Empty;
                    if (!string.IsNullOrEmpty(qlvt_relatedVideos))
                    {
                        // The captured value is URL-decoded before JSON parsing. An empty capture
                        // skips parsing and leaves oTable unchanged.
                        sResult = System.Web.HttpUtility.UrlDecode(qlvt_relatedVideos);
                    }
                    if (!string.IsNullOrEmpty(sResult))
                    {
                        Hashtable objhash = (Hashtable)cJson.JsonDecode(sResult);
                        if (objhash != null)
                        {

                            // The title comes from the meta name="title" tag. When that tag is
                            // absent, Groups[1] is empty and the file name starts empty.
                            match = Regex.Match(strSource, "<meta name=\"title\" content=\"(.*?)\"[ ]{0,}(>|/>)", RegexOptions.IgnoreCase);

                            if (match != null)
                            {
                                sOutputFileName = System.Web.HttpUtility.HtmlDecode(match.Groups[1].ToString());
                                m_VideoTitle = sVidoeTitle = sOutputFileName;
                                string invalids = new string(System.IO.Path.GetInvalidFileNameChars());
                                sOutputFileName = Regex.Replace(sOutputFileName, "[" + Regex.Escape(invalids) + "]", "");
                            }

                            string sOutput480 = string.Empty;
                            string sOutput720 = string.Empty;
                            // Each format object supplies a mediaURL and an access value. The
                            // value is either a direct key field or the last entry of an access
                            // list that holds both key and value; in the list case, that entry's
                            // key becomes the query parameter name.
                            if (objhash.ContainsKey("MP4"))
                            {
                                Hashtable htMp4 = (Hashtable)objhash["MP4"];
                                string mediaURLValue = string.Empty;
                                string keyValue = string.Empty;
                                string keyValueName = string.Empty;
                                if (htMp4.ContainsKey("mediaURL"))
                                {
                                    mediaURLValue = Convert.ToString(htMp4["mediaURL"]);
                                }
                                if (htMp4.ContainsKey("key"))
                                {
                                    keyValue = Convert.ToString(htMp4["key"]);

                                }
                                else if (htMp4.ContainsKey("access"))
                                {
                                    ArrayList alMp4 = (ArrayList)htMp4["access"];
                                    if (alMp4.Count > 0)
                                    {
                                        foreach (object obj in alMp4)
                                        {
                                            if (obj != null)
                                            {
                                                Hashtable htmp5 = (Hashtable)obj;
                                                if (htmp5.ContainsKey("key") && htmp5.ContainsKey("value"))
                                                {
                                                    keyValue = Convert.ToString(htmp5["value"]);
                                                    keyValueName = Convert.ToString(htmp5["key"]);
                                                }
                                            }
                                        }
                                    }
                                }
                                if (!string.IsNullOrEmpty(mediaURLValue) && !string.IsNullOrEmpty(keyValue))
                                {
                                    // The format placeholders give mediaURL, then the parameter
                                    // name, then its value. With mediaURL M, key k and value v,
                                    // the result is M?k=v.
                                    sOutput480 = string.Format("{0}?{2}={1}", mediaURLValue, keyValue, keyValueName);
                                    
                                    oTable.Rows.Add(sOutput480, "mp4","large",480);
                                }
                            }
                            if (objhash.ContainsKey("highDefinitionMP4"))
                            {
                                Hashtable htHDMp4 = (Hashtable)objhash["highDefinitionMP4"];
                                string mediaURLValue = string.Empty;
                                string keyValue = string.Empty;
                                string keyValueName = string.Empty;
                                if (htHDMp4.ContainsKey("mediaURL"))
                                {
                                    mediaURLValue = Convert.ToString(htHDMp4["mediaURL"]);
                                }
                                if (htHDMp4.ContainsKey("key"))
                                {
                                    keyValue = Convert.ToString(htHDMp4["key"]);
                                }
                                else if (htHDMp4.ContainsKey("access"))
                                {
                                    ArrayList alHDMp4 = (ArrayList)htHDMp4["access"];
                                    if (alHDMp4.Count > 0)
                                    {
                                        foreach (object obj in alHDMp4)
                                        {
                                            if (obj != null)
                                            {
                                                Hashtable htHDmp5 = (Hashtable)obj;
                                                if (htHDmp5.ContainsKey("key") && htHDmp5.ContainsKey("value"))
                                                {
                                                    keyValue = Convert.ToString(htHDmp5["value"]);
                                                    keyValueName = Convert.ToString(htHDmp5["key"]);
                                                }
                                            }
                                        }
                                    }
                                }
                                if (!string.IsNullOrEmpty(mediaURLValue) && !string.IsNullOrEmpty(keyValue))
                                {
                                    sOutput720 = string.Format("{0}?{2}={1}", mediaURLValue, keyValue, keyValueName);
                                    oTable.Rows.Add(sOutput720, "mp4", "hd720",720);
                                }
                            }
                           
                            objhash.Clear();
                            objhash = null;
                        }
                    }
                }

               



                // When no row was added, nothing below runs: the method returns without a state
                // change or an error report.
                if (oTable.Rows.Count > 0)
                {
                    if (string.IsNullOrEmpty(m_QualityWithoutSpace))
                    {
                        m_QualityWithoutSpace = m_Quality;
                        m_QualityWithoutSpace = Regex.Replace(m_Quality, @"[ ]", "");
                    }

                    string strDownLoadUrl = string.Empty,strDownLoadType=string.Empty;
                    if (oTable.Rows.Count > 0)
                    {

                        // With one row, that row is used whatever quality was requested.
                        // m_QualityWithoutSpace is overwritten with the row's label so the file
                        // name matches it, and the extension is the row's type with a leading dot.
                        if (oTable.Rows.Count == 1)
                        {
                            strDownLoadUrl = Convert.ToString(oTable.Rows[0].ItemArray[0]);
                            m_QualityWithoutSpace = Convert.ToString(oTable.Rows[0].ItemArray[2]);
                            strDownLoadType = "."+ Convert.ToString(oTable.Rows[0].ItemArray[1]);
                        }
                        else
                        {
                            var dq1 = m_QualityWithoutSpace.ToLower();
                            // With both rows, high requests (highres, hd1080, hd720) ask for hd720
                            // and low requests (large, medium, small) ask for large, since only
                            // those two labels exist here. Any other value is looked up unchanged.
                            if (dq1 == "highres" || dq1 == "hd1080" || dq1 == "hd720")
                            {

                                strDownLoadUrl = GetDownloadUrl(oTable, "hd720", ref strDownLoadType);

                            }
                            else if (dq1 == "large" || dq1 == "medium" || dq1 == "small")
                            {

                                strDownLoadUrl = GetDownloadUrl(oTable, "large", ref strDownLoadType);
                            }
                            else
                            {
                                strDownLoadUrl = GetDownloadUrl(oTable, m_QualityWithoutSpace, ref strDownLoadType);
                            }
                        }
                    }

                    if (string.IsNullOrEmpty(strDownLoadUrl) && QualityNotAvailable != null)
                    {
                        if (oTable != null && oTable.Rows.Count > 0)
                        {
                            QualityNotAvailableHandler(this, oTable, ref m_QualityWithoutSpace);
                            m_QualityWithoutSpace = Regex.Replace(m_QualityWithoutSpace, @"[ ]", "");

                            strDownLoadUrl = GetDownloadUrl(oTable, m_QualityWithoutSpace, ref strDownLoadType);

                        }
                        else
                        {
                            m_DownloadState = enumDownloadState.ErrorOccured;
                            Exception exp = new Exception(this.GetCultureSpecificResourceString("VideoDownload_ErrorOccured"));
                            DownloadErrorHandler(this, exp);
                            return;
                        }
                    }
                   
                    // Naming, resume handling and start order match the Dailymotion single-file
                    // path.
                    sOutputFileName = Path.Combine(m_Location, sOutputFileName + "_" + m_QualityWithoutSpace + strDownLoadType);
                    sOutputFileName = GetUniqueFileName(sOutputFileName);
                    m_DownloadUrl = strDownLoadUrl;
                    if (!string.IsNullOrEmpty(m_DownloadFileName) & m_Resume)
                    {
                        m_FileName = m_DownloadFileName;
                    }
                    else
                    {
                        m_FileName = m_DownloadFileName = sOutputFileName;
                    }
                    m_VideoTitle = sVidoeTitle;
                    m_DownloadState = enumDownloadState.Downloading;
                    SaveDetail();
                    DownloadStartedHandler(this, sVidoeTitle, m_ImagePath);

                    Start();
                }
            }
            catch (Exception ex)
            {
                // Errors during parsing or start are logged under this method's tag, marked as
                // ErrorOccured, reported and persisted.
                oErrorLog.Write("StartDownloadMetacafe", ex.Message);
                m_DownloadState = enumDownloadState.ErrorOccured;
                DownloadErrorHandler(this, ex);
                SaveDetail();
            }
        }
    }
}
