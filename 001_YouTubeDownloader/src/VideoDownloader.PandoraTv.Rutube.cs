/*
 * Adds two site-specific download starters to VideoDownloader, one for Pandora TV pages and one
 * for Rutube pages. Each one fetches the page into the shared strSource field and pulls values out
 * of it with regular expressions. It then builds either quality-tagged stream rows in the shared
 * oTable (through AddToDownloadTable) or a dictionary of segment URLs keyed by sequence number.
 * Next it derives a title and a file name, sets m_FileName, m_VideoTitle and m_DownloadState,
 * calls SaveDetail and raises the start event, and only then hands off to Start,
 * StartDownloadMultipartVideo or StartDownloadMultipartVideoLivePandora. On failure, state is set
 * to ErrorOccured before DownloadErrorHandler is raised.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Windows.Forms;
using System.Data;
using System.Linq;

namespace YouTubeDownloader
{
    public partial class VideoDownloader
    {
        /// <summary>
        /// Pandora TV entry point. It fetches the page, follows an embedded YouTube id if one is
        /// present, and otherwise collects one stream per resolution (VOD) or the segment list
        /// (live). Then it names the file and starts the download. Exceptions inside the try are
        /// logged, then reported through the error event with the state set to ErrorOccured.
        /// </summary>
        private void StartDownloadPandoraTv()
        {

            // Checked before any network work. When it fails, the method returns without touching
            // the download state or raising any event.
            if (!ShouldContinue())
            {
                return;
            }

            // Stays empty when the page yields no title. It is then built up in stages: first a
            // bare sanitized title, and later a full path in m_Location.
            string strSaveFileName = string.Empty;

            // This fetch sits outside the try block, so an exception thrown by GetStringFromUrl is
            // not handled by the catch at the end of this method.
            strSource = GetStringFromUrl(m_Videourl, "Mozilla/4.0");

            try
            {

                // Re-checked after the fetch, so an ErrorOccured state that already exists at this
                // point ends the method here without parsing, logging or raising another event.
                if (this.m_DownloadState == VideoDownloader.enumDownloadState.ErrorOccured)
                {
                    return;
                }

                string sVideoTitle = string.Empty;
                // Reused by both branches. In the VOD branch it holds the API endpoint for the
                // POSTs. In the live branch it ends up holding the media playlist URL, which is
                // what gets passed to the live downloader.
                string sRequestUrl = string.Empty;
                // Despite its name, this is never sent as POST data in this method. In the live
                // branch it becomes a fragment URL template with a {0} placeholder for the
                // sequence number.
                string sPostRequestData = string.Empty;
                // After the live playlist is parsed, this holds the sequence number of the last
                // segment listed, and it is passed on with the segment map.
                int nCurrentSequence = 0;
                // Keyed by segment sequence number; Dictionary.Add throws on a duplicate key,
                // which lands in the catch below and ends the download with an error.
                Dictionary<int, string> oMultipartUrl = new Dictionary<int, string>();

                if (!string.IsNullOrEmpty(strSource))
                {
                    // The value captured between the quotes is what each lookup below returns. The
                    // pattern in singleQuoteRegexPattern matches a double-quoted value, so vodType
                    // = "vod" yields vod. The pattern in doubleQuoteRegexPattern matches a
                    // single-quoted value. Every lookup tries the first pattern and falls back to
                    // the second only when the first result is empty.
                    string singleQuoteRegexPattern = "[ ]{0,}=[ ]{0,}\"(.*?)\"";
                    string doubleQuoteRegexPattern = "[ ]{0,}=[ ]{0,}'(.*?)'";

                    // Compared with "live" below. A missing vodType leaves this empty, which sends
                    // the page down the VOD branch.
                    string sVodType = GetMatchedValue(strSource, "vodType" + singleQuoteRegexPattern);
                    if (string.IsNullOrEmpty(sVodType))
                    {
                        sVodType = GetMatchedValue(strSource, "vodType" + doubleQuoteRegexPattern);
                    }

                    // The user, program, file, resolution-type, server and runtime values read
                    // here are copied as-is into every VOD API POST body.
                    string sUserId = GetMatchedValue(strSource, "strChUserId" + singleQuoteRegexPattern);
                    if (string.IsNullOrEmpty(sUserId))
                    {
                        sUserId = GetMatchedValue(strSource, "strChUserId" + doubleQuoteRegexPattern);
                    }

                    string sFid = GetMatchedValue(strSource, "strFid" + singleQuoteRegexPattern);
                    if (string.IsNullOrEmpty(sFid))
                    {
                        sFid = GetMatchedValue(strSource, "strFid" + doubleQuoteRegexPattern);
                    }

                    string sResolType = GetMatchedValue(strSource, "strResolType" + singleQuoteRegexPattern);
                    if (string.IsNullOrEmpty(sResolType))
                    {
                        sResolType = GetMatchedValue(strSource, "strResolType" + doubleQuoteRegexPattern);
                    }

                    string sVodSvr = GetMatchedValue(strSource, "nVodSvr" + singleQuoteRegexPattern);
                    if (string.IsNullOrEmpty(sVodSvr))
                    {
                        sVodSvr = GetMatchedValue(strSource, "nVodSvr" + doubleQuoteRegexPattern);
                    }

                    string sPrgId = GetMatchedValue(strSource, "nPrgId" + singleQuoteRegexPattern);
                    if (string.IsNullOrEmpty(sPrgId))
                    {
                        sPrgId = GetMatchedValue(strSource, "nPrgId" + doubleQuoteRegexPattern);
                    }

                    string sRuntime = GetMatchedValue(strSource, "runtime" + singleQuoteRegexPattern);
                    if (string.IsNullOrEmpty(sRuntime))
                    {
                        sRuntime = GetMatchedValue(strSource, "runtime" + doubleQuoteRegexPattern);
                    }

                    // The thumbnail is shared state: it is stored in m_ImagePath and later passed
                    // to DownloadStartedHandler.
                    string sThumbnail = GetMatchedValue(strSource, "strThumbnail" + singleQuoteRegexPattern);
                    if (string.IsNullOrEmpty(sThumbnail))
                    {
                        sThumbnail = GetMatchedValue(strSource, "strThumbnail" + doubleQuoteRegexPattern);
                    }

                    m_ImagePath = sThumbnail;

                    #region Embedded Content

                    // A non-empty realEmbedUrl is treated as a YouTube video id.
                    string sRealEmbedUrl = GetMatchedValue(strSource, "realEmbedUrl" + singleQuoteRegexPattern);
                    if (string.IsNullOrEmpty(sRealEmbedUrl))
                    {
                        sRealEmbedUrl = GetMatchedValue(strSource, "realEmbedUrl" + doubleQuoteRegexPattern);
                    }

                    // When an embed id exists, the whole download is handed to
                    // StartDownloadYoutube and this method returns at once. None of the Pandora
                    // title, file naming or error handling below runs in that case.
                    if (!string.IsNullOrEmpty(sRealEmbedUrl))
                    {
                        string sYoutubeScriptUrl = "https://www.youtube.com/watch?v=" + sRealEmbedUrl;
                        StartDownloadYoutube(sYoutubeScriptUrl);
                        return;
                    }

                    #endregion

                    // Each entry here becomes one POST to the VOD API, and the entry's text
                    // doubles as the numeric resolution label.
                    List<string> oResolutionArray = new List<string>();
                    // The dot is unescaped and the match ignores case, so nInfo.push(720) is
                    // matched and group 1 yields "720".
                    string regexPattern = "ninfo.push\\((.*?)\\)";

                    // Only the exact value "live" selects the segment branch. Any other value,
                    // including empty, is handled as VOD.
                    if (sVodType != "live")
                    {
                        MatchCollection oMatchCollection = Regex.Matches(strSource, regexPattern, RegexOptions.IgnoreCase | RegexOptions.Multiline);

                        if (oMatchCollection != null && oMatchCollection.Count > 0)
                        {
                            foreach (Match oMatch in oMatchCollection)
                            {
                                if (oMatch != null && !string.IsNullOrEmpty(oMatch.Value) && oMatch.Groups.Count > 1)
                                {
                                    string sValue = oMatch.Groups[1].Value;
                                    oResolutionArray.Add(sValue);
                                }
                            }
                        }
                        else
                        {
                            // Used only when no push calls were found. The lazy match stops at the
                            // first closing bracket, so nInfo = [360,480,720] yields
                            // "360,480,720", which the split below turns into three entries. The
                            // pieces are neither trimmed nor unquoted.
                            string sNInfoArray = GetMatchedValue(strSource, "nInfo[ ]{0,}=[ ]{0,}\\[(.*?)\\]");
                            if (!string.IsNullOrEmpty(sNInfoArray))
                            {
                                string[] oNInfoArray = sNInfoArray.Split(new string[] { "," }, StringSplitOptions.None);
                                if (oNInfoArray != null && oNInfoArray.Length > 0)
                                {
                                    for (int i = 0; i < oNInfoArray.Length; i++)
                                    {
                                        oResolutionArray.Add(oNInfoArray[i]);
                                    }
                                }
                            }
                        }

                        // Resolution labels are gathered the same way: first from push calls, then
                        // from an array literal. All of them are joined into one comma-separated
                        // value that is sent as resolArr in every POST.
                        regexPattern = "strResolArr.push\\((.*?)\\)";

                        MatchCollection oResArrayMatches = Regex.Matches(strSource, regexPattern, RegexOptions.IgnoreCase | RegexOptions.Multiline);

                        List<string> oResDataList = new List<string>();
                        string sResData = string.Empty;
                        if (oResArrayMatches != null && oResArrayMatches.Count > 0)
                        {
                            foreach (Match oMatch in oResArrayMatches)
                            {
                                if (oMatch != null && !string.IsNullOrEmpty(oMatch.Value) && oMatch.Groups.Count > 1)
                                {
                                    string sValue = oMatch.Groups[1].Value;
                                    oResDataList.Add(sValue);
                                }
                            }
                        }
                        else
                        {
                            string sResArray = GetMatchedValue(strSource, "strResolArr[ ]{0,}=[ ]{0,}\\[(.*?)\\]");
                            if (!string.IsNullOrEmpty(sResArray))
                            {
                                string[] oResArrayData = sResArray.Split(new string[] { "," }, StringSplitOptions.None);
                                if (oResArrayData != null && oResArrayData.Length > 0)
                                {
                                    for (int i = 0; i < oResArrayData.Length; i++)
                                    {
                                        // Double quotes are stripped only on this fallback path.
                                        // Values captured from push calls keep whatever quoting
                                        // they had in the page.
                                        oResDataList.Add(oResArrayData[i].Replace("\"", ""));
                                    }
                                }
                            }
                        }


                        // When neither form is present, sResData stays empty and the POSTs carry
                        // an empty resolArr field.
                        if (oResDataList.Count > 0)
                        {
                            sResData = String.Join(",", oResDataList.ToArray());
                        }

                        sRequestUrl = "http://www.pandora.tv/external/getExternalApi/getVodUrl/";

                        // Requests are sent one after another, one per resolution. An exception on
                        // any of them aborts the whole method, including the rows already added to
                        // oTable.
                        foreach (string sResValue in oResolutionArray)
                        {
                            // The values are concatenated exactly as scraped, with no URL
                            // encoding. The resolution being requested varies per loop pass; every
                            // other field is the same for all passes.
                            string sPostData = "userId=" + sUserId + "&prgId=" + sPrgId + "&fid=" + sFid + "&resolType=" + sResolType + "&resolArr=" + sResData + "&vodSvr=" + sVodSvr + "&resol=" + sResValue + "&runtime=" + sRuntime + "&tvbox=false&defResol=true";
                            HttpWebRequest oWebRequest = (HttpWebRequest)HttpWebRequest.Create(sRequestUrl);
                            oWebRequest.Method = "POST";

                            oWebRequest.ContentType = "application/x-www-form-urlencoded";

                            // ContentLength is the character count of the body, while the
                            // StreamWriter below writes UTF-8. The two agree only when every
                            // character of the body is ASCII.
                            oWebRequest.ContentLength = sPostData.Length;
                            oWebRequest.UserAgent = "Mozilla/4.0";

                            // The proxy comes from the shared m_UseProxy, m_Address and m_Port
                            // settings. Setting Proxy to null makes the request go direct,
                            // bypassing any system default proxy.
                            if (m_UseProxy)
                            {
                                WebProxy myproxy = new WebProxy(m_Address, m_Port);

                                oWebRequest.Proxy = myproxy;
                            }
                            else
                            {
                                oWebRequest.Proxy = null;
                            }

                            // The body must be written and the writer disposed before GetResponse
                            // is called. Disposing the writer closes the request stream, which
                            // completes the upload.
                            using (StreamWriter sw = new StreamWriter(oWebRequest.GetRequestStream()))
                            {
                                sw.Write(sPostData);
                            }


                            Program.DoNotUnEscape(oWebRequest.Address);
                            // HttpWebResponse.GetResponse throws a WebException for error status
                            // codes. That exception lands in the catch and ends the download with
                            // an error.
                            HttpWebResponse oResponse = (HttpWebResponse)oWebRequest.GetResponse();
                            var sourceStream = new StreamReader(oResponse.GetResponseStream());
                            // The whole JSON reply is read into memory before the response is
                            // closed.
                            string sourceString = sourceStream.ReadToEnd();
                            oResponse.Close();

                            if (!string.IsNullOrEmpty(sourceString))
                            {
                                object oResult = cJson.JsonDecode(sourceString);
                                if (oResult != null)
                                {
                                    // The decoded value is cast to Hashtable. A reply whose top
                                    // level is not a JSON object makes this cast throw, which ends
                                    // the method in the catch.
                                    Hashtable oData = (Hashtable)oResult;
                                    if (oData.ContainsKey("src") && oData["src"] != null)
                                    {
                                        // Only the src field of the reply is used; nothing else in
                                        // the reply affects the row.
                                        string sVideoUrl = Convert.ToString(oData["src"]);
                                        // The quality comes from the requested resolution value,
                                        // not from anything in the reply.
                                        string sVideoResolution = sResValue;
                                        // Every Pandora VOD row is tagged flv, whatever the URL
                                        // points to.
                                        string sVideoExtension = "flv";
                                        int Resolution = 0;

                                        if (!string.IsNullOrEmpty(sVideoResolution))
                                        {
                                            // Convert.ToInt32 accepts surrounding whitespace but
                                            // throws on quotes or letters. For example, "720"
                                            // parses, but a quoted "\"720\"" throws into the catch
                                            // and stops the whole download.
                                            Resolution = Convert.ToInt32(sVideoResolution);
                                        }

                                        if (Resolution > 0 && !string.IsNullOrEmpty(sVideoUrl))
                                        {
                                            // Each threshold is an inclusive upper bound for the
                                            // label below it. For example, 1080 is not above 1080
                                            // but is above 720, so it is labelled hd1080. 720
                                            // becomes hd720, 480 becomes large, 360 becomes medium
                                            // and 240 becomes small.
                                            string sHashCode = string.Empty;
                                            if (Resolution > 2160)
                                            {
                                                sHashCode = "8k";
                                            }
                                            else if (Resolution > 1440)
                                            {
                                                sHashCode = "4k";
                                            }
                                            else if (Resolution > 1080)
                                            {
                                                sHashCode = "highres";
                                            }
                                            else if (Resolution > 720)
                                            {
                                                sHashCode = "hd1080";
                                            }
                                            else if (Resolution > 480)
                                            {
                                                sHashCode = "hd720";
                                            }
                                            else if (Resolution > 360)
                                            {
                                                sHashCode = "large";
                                            }
                                            else if (Resolution > 240)
                                            {
                                                sHashCode = "medium";
                                            }
                                            else if (Resolution > 0)
                                            {
                                                sHashCode = "small";
                                            }
                                            else
                                            {
                                                sHashCode = string.Empty;
                                            }

                                            // A row is added only if its label is a key of the
                                            // shared oResolutionValue collection. Streams with any
                                            // other label are silently dropped.
                                            if (oResolutionValue.ContainsKey(sHashCode))
                                            {
                                                AddToDownloadTable(oTable, sVideoUrl, sVideoExtension, sHashCode);
                                            }
                                        }

                                    }
                                }
                            }

                        }
                    }
                    else
                    {
                        // This shared flag is one of the two conditions for taking the segment
                        // download path further down.
                        m_IsLiveStream = true;

                        // liveUrl is expected to point at an HLS master playlist. If it is
                        // missing, no segments are collected and the method falls through to the
                        // oTable path.
                        string sLiveUrl = GetMatchedValue(strSource, "liveUrl" + singleQuoteRegexPattern);
                        if (string.IsNullOrEmpty(sLiveUrl))
                        {
                            sLiveUrl = GetMatchedValue(strSource, "liveUrl" + doubleQuoteRegexPattern);
                        }

                        if (!string.IsNullOrEmpty(sLiveUrl))
                        {
                            string sReferer = m_Videourl;
                            // The page URL is sent as Referer when fetching the master playlist.
                            string sLiveUrlContent = GetStringFromUrlUsingReferer(sLiveUrl, "Mozilla/4.0", sReferer);

                            if (!string.IsNullOrEmpty(sLiveUrlContent))
                            {

                                // The playlist is split on "\n" only.
                                string[] oArrLiveUrlContents = sLiveUrlContent.Split(new string[] { "\n" }, StringSplitOptions.None);

                                string sSubListUrl = string.Empty;

                                for (int k = 0; k < oArrLiveUrlContents.Length; k++)
                                {
                                    string sLiveUrlContentLine = oArrLiveUrlContents[k];
                                    if (!string.IsNullOrEmpty(sLiveUrlContentLine))
                                    {
                                        sLiveUrlContentLine = sLiveUrlContentLine.ToLower();
                                        // The lowercased copy is used only for this test; the URL
                                        // itself is read from the original line, so its case is
                                        // kept. Each EXT-X-STREAM-INF tag advances k past the URI
                                        // line that follows it. Because every hit overwrites
                                        // sSubListUrl, the last variant in the playlist is the one
                                        // used.
                                        if (sLiveUrlContentLine.StartsWith("#") && sLiveUrlContentLine.Contains("ext-x-stream-inf"))
                                        {
                                            k++;
                                            if (k < oArrLiveUrlContents.Length)
                                            {
                                                sSubListUrl = oArrLiveUrlContents[k];
                                            }
                                        }
                                    }
                                }

                                if (!string.IsNullOrEmpty(sSubListUrl))
                                {
                                    string sFinalUrl = sLiveUrl.Substring(0, sLiveUrl.LastIndexOf("/")) + "/" + sSubListUrl;
                                    sRequestUrl = sFinalUrl;

                                    // The media playlist is fetched with a fixed player URL as
                                    // Referer, unlike the master playlist, which used the page
                                    // URL.
                                    string sLiveUrlSubContent = GetStringFromUrlUsingReferer(sFinalUrl, "Mozilla/4.0", "http://imgcdn.pandora.tv/nx_pandora/player/flash/pandoraLive_hls.swf");

                                    if (!string.IsNullOrEmpty(sLiveUrlSubContent))
                                    {
                                        string[] oArrLiveUrlSubContents = sLiveUrlSubContent.Split(new string[] { "\n" }, StringSplitOptions.None);

                                        // Reset so that a segment without a media_N number is
                                        // keyed 0 when it comes first.
                                        nCurrentSequence = 0;
                                        for (int k = 0; k < oArrLiveUrlSubContents.Length; k++)
                                        {
                                            string sLiveUrlSubContentLine = oArrLiveUrlSubContents[k];
                                            if (!string.IsNullOrEmpty(sLiveUrlSubContentLine))
                                            {
                                                sLiveUrlSubContentLine = sLiveUrlSubContentLine.ToLower();
                                                // After an EXTINF tag, the next line is taken as the
                                                // segment URI, and k is advanced so that line is not
                                                // examined again.
                                                if (sLiveUrlSubContentLine.StartsWith("#extinf"))
                                                {
                                                    k++;
                                                    string sSequenceValue = oArrLiveUrlSubContents[k];
                                                    string sFragmentUrl = sSequenceValue;

                                                    // The number after "media_" becomes the dictionary
                                                    // key; for example, media_15.ts gives 15. If a
                                                    // segment has no such number, it reuses the previous
                                                    // segment's key.
                                                    string SequenceRegexPattern = "media_([0-9]{1,})";
                                                    sSequencePattern = "media_([0-9]{1,})";
                                                    Match oSequenceMatch = Regex.Match(sSequenceValue, SequenceRegexPattern, RegexOptions.IgnoreCase);

                                                    if (oSequenceMatch != null && !string.IsNullOrEmpty(oSequenceMatch.Value) && oSequenceMatch.Groups.Count > 1)
                                                    {
                                                        nCurrentSequence = Convert.ToInt32(oSequenceMatch.Groups[1].Value);
                                                    }

                                                    oMultipartUrl.Add(nCurrentSequence, sFragmentUrl);

                                                    // Only the first segment sets the template. With a
                                                    // sequence of 15, a fragment media_15.ts becomes
                                                    // media_{0}.ts, which is a format string that can be
                                                    // filled with any later sequence number.
                                                    if (string.IsNullOrEmpty(sPostRequestData) && !string.IsNullOrEmpty(sFragmentUrl))
                                                    {
                                                        sPostRequestData = sFragmentUrl.Replace("media_" + nCurrentSequence.ToString(), "media_{0}");
                                                    }

                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // The title patterns are tried in order: name="title", property="title", the
                    // <title> element, name og:title, then property og:title. The first pattern
                    // that matches wins. The two title patterns allow only spaces between the
                    // content attribute and the tag end.
                    string TitleRegexPattern = "<meta name=\"title\" content=\"(.*?)\"[ ]{0,}/>";
                    Match oMatchTitle = Regex.Match(strSource, TitleRegexPattern, RegexOptions.IgnoreCase);

                    if (oMatchTitle == null || string.IsNullOrEmpty(oMatchTitle.Value))
                    {
                        TitleRegexPattern = "<meta property=\"title\" content=\"(.*?)\"[ ]{0,}>";
                        oMatchTitle = Regex.Match(strSource, TitleRegexPattern, RegexOptions.IgnoreCase);
                    }

                    if (oMatchTitle == null || string.IsNullOrEmpty(oMatchTitle.Value))
                    {
                        TitleRegexPattern = "<title>(.*?)</title>";
                        oMatchTitle = Regex.Match(strSource, TitleRegexPattern, RegexOptions.IgnoreCase);
                    }

                    if (oMatchTitle == null || string.IsNullOrEmpty(oMatchTitle.Value))
                    {
                        TitleRegexPattern = "<meta name=\"og:title\" content=\"(.*?)\"[ ]{0,}>";
                        oMatchTitle = Regex.Match(strSource, TitleRegexPattern, RegexOptions.IgnoreCase);
                    }

                    if (oMatchTitle == null || string.IsNullOrEmpty(oMatchTitle.Value))
                    {
                        TitleRegexPattern = "<meta property=\"og:title\" content=\"(.*?)\"[ ]{0,}>";
                        oMatchTitle = Regex.Match(strSource, TitleRegexPattern, RegexOptions.IgnoreCase);
                    }

                    // Group 1 holds the text inside the quotes or the title element.
                    if (oMatchTitle != null && !string.IsNullOrEmpty(oMatchTitle.Value) && oMatchTitle.Groups.Count > 1)
                    {
                        sVideoTitle = oMatchTitle.Groups[1].Value;
                        // The captured text is turned into bytes with the system default encoding,
                        // and those bytes are read back as UTF-8. Pure ASCII text passes through
                        // this unchanged.
                        byte[] ptextBytes = Encoding.Default.GetBytes(sVideoTitle);
                        sVideoTitle = Encoding.UTF8.GetString(ptextBytes);

                        sVideoTitle = DecodedUrl(sVideoTitle);
                        sVideoTitle = HttpUtility.HtmlDecode(sVideoTitle);
                        // Pipe characters are removed from the display title itself, not just from
                        // the file name.
                        sVideoTitle = sVideoTitle.Replace("|", string.Empty);
                        sVideoTitle = sVideoTitle.Trim();
                    }

                    if (string.IsNullOrEmpty(sVideoTitle))
                    {
                        sVideoTitle = m_Videourl;
                    }

                    if (!string.IsNullOrEmpty(sVideoTitle))
                    {
                        strSaveFileName = HttpUtility.HtmlDecode(sVideoTitle);
                        m_VideoTitle = sVideoTitle = strSaveFileName;

                        string invalidFileChars = new string(Path.GetInvalidFileNameChars());
                        // Every character that is invalid in a file name goes into a single
                        // character class. Regex.Escape stops characters such as the backslash
                        // from being read as regex syntax. Only strSaveFileName is cleaned;
                        // m_VideoTitle keeps those characters.
                        strSaveFileName = Regex.Replace(strSaveFileName, "[" + Regex.Escape(invalidFileChars) + "]", "");
                    }


                }


                // Both conditions are needed here. A live page that yielded no segments falls
                // through to the oTable path, which normally reports an error when no rows were
                // added.
                if (m_IsLiveStream && oMultipartUrl.Count > 0)
                {
                    // Live recordings are always named title.mp4, with no quality suffix. The name
                    // is then passed through GetUniqueFileName.
                    strSaveFileName = Path.Combine(m_Location, strSaveFileName + ".mp4");
                    strSaveFileName = GetUniqueFileName(strSaveFileName);

                    // The download URL is cleared because the segment map, not a single URL, is
                    // the source in this mode.
                    m_DownloadUrl = "";

                    // The non-short-circuit & still evaluates both sides. Only when resuming with
                    // a stored name is that earlier name kept, so the freshly built name is
                    // discarded and the resumed download keeps its original file.
                    if (!string.IsNullOrEmpty(m_DownloadFileName) & this.m_Resume)
                    {
                        this.m_FileName = m_DownloadFileName;
                    }
                    else
                    {
                        this.m_FileName = m_DownloadFileName = strSaveFileName;
                    }

                    this.m_VideoTitle = sVideoTitle;

                    // The state, file name and title are all set before SaveDetail and
                    // DownloadStartedHandler, and those two calls come before the transfer starts.
                    m_DownloadState = VideoDownloader.enumDownloadState.Downloading;

                    SaveDetail();

                    this.DownloadStartedHandler(this, sVideoTitle, m_ImagePath);


                    // The transfer receives the media playlist URL, the segment map, the last
                    // sequence number seen and the media_{0} template.
                    StartDownloadMultipartVideoLivePandora(sRequestUrl, oMultipartUrl, nCurrentSequence, sPostRequestData);
                }
                else
                {
                    if (oTable.Rows.Count > 0)
                    {
                        // The requested quality is cached with its spaces removed, so "hd 720"
                        // becomes hd720. It is computed only once per downloader.
                        if (string.IsNullOrEmpty(m_QualityWithoutSpace))
                        {
                            m_QualityWithoutSpace = m_Quality;
                            m_QualityWithoutSpace = Regex.Replace(m_Quality, "[ ]", "");

                        }
                        string sVideoUrl = string.Empty;
                        string sVideoExtension = string.Empty;

                        if (oTable.Rows.Count > 0)
                        {
                            // With exactly one row, that row is used whatever quality was asked
                            // for, and the quality label is replaced by the row's own label. The
                            // columns are read as 0 for the URL, 1 for the extension and 2 for the
                            // label. The extension gets a leading dot here.
                            if (oTable.Rows.Count == 1)
                            {
                                sVideoUrl = Convert.ToString(oTable.Rows[0].ItemArray[0]);
                                m_QualityWithoutSpace = Convert.ToString(oTable.Rows[0].ItemArray[2]);
                                sVideoExtension = "." + Convert.ToString(oTable.Rows[0].ItemArray[1]);
                            }
                            else
                            {
                                m_QualityWithoutSpace.ToLower();
                                // GetDownloadUrl looks up the row for the requested quality and
                                // fills sVideoExtension through ref.
                                sVideoUrl = GetDownloadUrl(oTable, m_QualityWithoutSpace, ref sVideoExtension);
                            }
                        }

                        // Without a matching URL, and only when QualityNotAvailable has
                        // subscribers, the handler is shown the table. It can write a new quality
                        // back through ref; spaces are stripped from that choice and the lookup is
                        // run again.
                        if (string.IsNullOrEmpty(sVideoUrl) && QualityNotAvailable != null)
                        {
                            if (oTable != null && oTable.Rows.Count > 0)
                            {
                                QualityNotAvailableHandler(this, oTable, ref m_QualityWithoutSpace);
                                m_QualityWithoutSpace = Regex.Replace(m_QualityWithoutSpace, "[ ]", "");

                                sVideoUrl = GetDownloadUrl(oTable, m_QualityWithoutSpace, ref sVideoExtension);
                            }
                            else
                            {
                                this.m_DownloadState = VideoDownloader.enumDownloadState.ErrorOccured;
                                Exception ex = new Exception(GetCultureSpecificResourceString("VideoDownload_ErrorOccured"));
                                DownloadErrorHandler(this, ex);
                                return;
                            }


                        }

                        // This repeats the earlier fallback, so a page whose title was never found
                        // still gets the URL as its title here.
                        if (string.IsNullOrEmpty(sVideoTitle))
                        {
                            sVideoTitle = m_Videourl;
                        }

                        if (!string.IsNullOrEmpty(sVideoTitle))
                        {
                            // Repeats the naming above; the title is HTML-decoded a second time,
                            // so a literal "&amp;" in a title ends up as "&".
                            strSaveFileName = HttpUtility.HtmlDecode(sVideoTitle);
                            m_VideoTitle = sVideoTitle = strSaveFileName;

                            string invalidFileChars = new string(Path.GetInvalidFileNameChars());
                            strSaveFileName = Regex.Replace(strSaveFileName, "[" + Regex.Escape(invalidFileChars) + "]", "");
                        }

                        // The full path is location, title, underscore, quality, then extension.
                        // For example, a title of My clip, quality hd720 and extension .flv give
                        // My clip_hd720.flv inside m_Location.
                        strSaveFileName = Path.Combine(m_Location, strSaveFileName + "_" + m_QualityWithoutSpace + sVideoExtension);
                        strSaveFileName = GetUniqueFileName(strSaveFileName);

                        // The single URL is stored for Start, unlike the live path, which clears
                        // this field.
                        m_DownloadUrl = sVideoUrl;

                        if (!string.IsNullOrEmpty(m_DownloadFileName) & this.m_Resume)
                        {
                            this.m_FileName = m_DownloadFileName;
                        }
                        else
                        {
                            this.m_FileName = m_DownloadFileName = strSaveFileName;
                        }

                        this.m_VideoTitle = sVideoTitle;

                        m_DownloadState = VideoDownloader.enumDownloadState.Downloading;

                        SaveDetail();

                        this.DownloadStartedHandler(this, sVideoTitle, m_ImagePath);

                        // Start is called last, after the state, file name, title, saved details
                        // and start event are all in place.
                        Start();

                    }
                    else
                    {
                        // This branch is reached when no stream passed the label filter, so no row
                        // was added. It is reported with the same generic resource message as the
                        // other failures.
                        this.m_DownloadState = VideoDownloader.enumDownloadState.ErrorOccured;
                        Exception ex = new Exception(GetCultureSpecificResourceString("VideoDownload_ErrorOccured"));
                        DownloadErrorHandler(this, ex);
                    }
                }

            }
            catch (Exception e)
            {
                // The log entry records only the exception message, under this method's name.
                // After that the state is set to ErrorOccured, and then listeners get the original
                // exception.
                oErrorLog.Write("StartDownloadPandoraTv", e.Message);
                this.m_DownloadState = VideoDownloader.enumDownloadState.ErrorOccured;
                DownloadErrorHandler(this, e);

            }

        }

        /// <summary>
        /// Rutube entry point. It resolves the video id from og:video, reads the play-options API,
        /// picks an HLS variant by quality, and downloads its .ts segments in parallel parts.
        /// Exceptions inside the try are logged and reported through the error event.
        /// </summary>
        private void StartDownloadRutube()
        {

            // Same gate as the Pandora starter: when it fails, the method returns without changing
            // any state.
            if (!ShouldContinue())
            {
                return;
            }

            string strSaveFileName = string.Empty;

            // Short links are rewritten to the ordinary video path, so rutube.ru/shorts/abc/
            // becomes rutube.ru/video/abc/. The change persists in m_Videourl, which also serves
            // as the title fallback.
            if (m_Videourl.Contains("rutube.ru/shorts/"))
            {
                m_Videourl = m_Videourl.Replace("rutube.ru/shorts/", "rutube.ru/video/");
            }

            // This fetch happens outside the try block, so an exception it throws is not handled
            // by the catch below.
            strSource = GetStringFromUrl(m_Videourl, "Mozilla/4.0");

            try
            {

                if (this.m_DownloadState == VideoDownloader.enumDownloadState.ErrorOccured)
                {
                    return;
                }

                string sVideoTitle = string.Empty;
                string sRequestUrl = string.Empty;
                string sVideoLinkId = string.Empty;
                int nCurrentSequence = 0;
                // Keyed by segment number. Dictionary.Add throws when a key repeats, which sends
                // the method to the catch.
                Dictionary<int, string> oMultipartUrl = new Dictionary<int, string>();

                if (!string.IsNullOrEmpty(strSource))
                {
                    #region Image

                    // The first pattern allows only spaces between the meta tag's attributes. The
                    // second, tried when the first finds nothing, allows any other attributes in
                    // between as long as they stay inside the tag.
                    string sRegexPattern = "<meta[ ]{1,}property=\"og:video\"[ ]{1,}content=\"(.*?)\"";

                    string sSrcWithImageLink = GetMatchedValue(strSource, sRegexPattern);

                    if (string.IsNullOrEmpty(sSrcWithImageLink))
                    {
                        sRegexPattern = "<meta[^<>]{1,}property=\"og:video\"[^<>]{1,}content=\"(.*?)\"";
                        sSrcWithImageLink = GetMatchedValue(strSource, sRegexPattern);
                    }

                    if (!string.IsNullOrEmpty(sSrcWithImageLink))
                    {
                        if (sSrcWithImageLink.EndsWith("/"))
                        {
                            sSrcWithImageLink = sSrcWithImageLink.Substring(0, sSrcWithImageLink.Length - 1);
                        }

                        string[] oSrcWithImageLinkContents = sSrcWithImageLink.Split(new string[] { "/" }, StringSplitOptions.None);
                        sVideoLinkId = oSrcWithImageLinkContents[oSrcWithImageLinkContents.Length - 1];
                    }


                    // With no og:video tag, the id stays empty and the request goes to
                    // .../options//?format=json.
                    string requestUrl = string.Format("https://rutube.ru/api/play/options/{0}/?format=json", sVideoLinkId);
                    string sResult = GetStringFromUrl(requestUrl, "Mozilla/4.0");

                    if (!string.IsNullOrEmpty(sResult))
                    {
                        sResult = sResult.Replace("\\ud83e", "");
                        sResult = sResult.Replace("\\u2019", "");
                        sResult = sResult.Replace("\\ud83d", "");
                        sResult = sResult.Replace("\\ude02", "");
                        sResult = sResult.Replace("\\udd7a", "");

                        sResult = sResult.Replace("\\u0633", "");
                        sResult = sResult.Replace("\\u06cc", "");
                        sResult = sResult.Replace("\\u0630", "");
                        sResult = sResult.Replace("\\u06af", "");
                        sResult = sResult.Replace("\\u0648", "");
                        sResult = sResult.Replace("\\u062c", "");
                        sResult = sResult.Replace("\\u0631", "");
                        sResult = sResult.Replace("\\u062e", "");
                        sResult = sResult.Replace("\\u0646", "");
                        sResult = sResult.Replace("\\u062f", "");
                        sResult = sResult.Replace("\\u0627", "");
                        sResult = sResult.Replace("\\ud", "");

                        object oResult = cJson.JsonDecode(sResult);
                        if (oResult != null)
                        {
                            Hashtable oData = (Hashtable)oResult;
                            // The thumbnail URL from the API, when present, is stored for the
                            // start event.
                            if (oData.ContainsKey("thumbnail_url") && oData["thumbnail_url"] != null)
                            {
                                m_ImagePath = Convert.ToString(oData["thumbnail_url"]);
                            }
                            if (oData.ContainsKey("video_balancer") && oData["video_balancer"] != null)
                            {
                                // The cast assumes video_balancer is a JSON object; any other type
                                // throws into the catch.
                                Hashtable oVideoData = (Hashtable)oData["video_balancer"];
                                if (oVideoData.ContainsKey("m3u8") && oVideoData["m3u8"] != null)
                                {
                                    string sM3u8Url = Convert.ToString(oVideoData["m3u8"]);
                                    string sM3u8UrlContent = GetStringFromUrl(sM3u8Url, "Mozilla/4.0");

                                    if (!string.IsNullOrEmpty(sM3u8UrlContent))
                                    {
                                        // The playlist is split on Environment.NewLine first. When
                                        // that produces a single piece, as with a "\n"-only
                                        // playlist on Windows, it is split again on "\n".
                                        string newlineChar = Environment.NewLine;
                                        string[] oM3u8Contents = sM3u8UrlContent.Split(new string[] { newlineChar }, StringSplitOptions.None);

                                        if (oM3u8Contents.Length == 1)
                                        {
                                            oM3u8Contents = sM3u8UrlContent.Split(new string[] { "\n" }, StringSplitOptions.None);
                                        }

                                        for (int i = 0; i < oM3u8Contents.Length; i++)
                                        {
                                            // Only absolute variant URIs are considered. Tag lines
                                            // start with '#', so they never pass this test.
                                            if (oM3u8Contents[i].StartsWith("http"))
                                            {
                                                String strVideoStreamLink = oM3u8Contents[i];

                                                // The value of the i query parameter is captured up
                                                // to its first underscore. For example,
                                                // ?i=1280x720_1500 yields 1280x720, and the split
                                                // below makes the text after the first x, here 720,
                                                // the height.
                                                string vpnRegexPattern = "(\\?|&)i=(.*?)_";

                                                string vpnValue = string.Empty;
                                                Match oVPNMatch = Regex.Match(strVideoStreamLink, vpnRegexPattern, RegexOptions.IgnoreCase);
                                                if (oVPNMatch != null && !string.IsNullOrEmpty(oVPNMatch.Value) && oVPNMatch.Groups.Count > 2)
                                                {
                                                    vpnValue = oVPNMatch.Groups[2].Value;
                                                }

                                                if (!string.IsNullOrEmpty(vpnValue))
                                                {
                                                    string[] oVpnValueAsArray = vpnValue.Split(new string[] { "x" }, StringSplitOptions.None);

                                                    string sVideoResolution = string.Empty;

                                                    // A value without an x leaves the resolution empty,
                                                    // so that variant is skipped.
                                                    if (oVpnValueAsArray.Length > 1)
                                                    {
                                                        sVideoResolution = oVpnValueAsArray[1];
                                                    }

                                                    string sStreamExtension = "mp4";
                                                    int Resolution = 0;

                                                    if (!string.IsNullOrEmpty(sVideoResolution))
                                                    {
                                                        // Text after the x that is not numeric throws here
                                                        // and aborts the whole download.
                                                        Resolution = Convert.ToInt32(sVideoResolution);
                                                    }

                                                    if (Resolution > 0 && !string.IsNullOrEmpty(strVideoStreamLink))
                                                    {
                                                        // These bands differ from Pandora's. 720 is labelled
                                                        // hd720, 576 is also hd720 because it is above 540,
                                                        // 480 is large, and 360 is medium. Labels missing
                                                        // from oResolutionValue are not added.
                                                        string sHashCode = string.Empty;
                                                        if (Resolution > 2160)
                                                        {
                                                            sHashCode = "8k";
                                                        }
                                                        else if (Resolution > 1440)
                                                        {
                                                            sHashCode = "4k";
                                                        }
                                                        else if (Resolution > 1080)
                                                        {
                                                            sHashCode = "highres";
                                                        }
                                                        else if (Resolution > 720)
                                                        {
                                                            sHashCode = "hd1080";
                                                        }
                                                        else if (Resolution > 540)
                                                        {
                                                            sHashCode = "hd720";
                                                        }
                                                        else if (Resolution > 400)
                                                        {
                                                            sHashCode = "large";
                                                        }
                                                        else if (Resolution > 300)
                                                        {
                                                            sHashCode = "medium";
                                                        }
                                                        else if (Resolution > 0)
                                                        {
                                                            sHashCode = "small";
                                                        }
                                                        else
                                                        {
                                                            sHashCode = string.Empty;
                                                        }


                                                        if (oResolutionValue.ContainsKey(sHashCode))
                                                        {
                                                            // Every variant row is tagged mp4, but the URL
                                                            // stored is the variant's own playlist, which is
                                                            // read again below to collect the segments.
                                                            AddToDownloadTable(oTable, strVideoStreamLink, sStreamExtension, sHashCode);
                                                        }
                                                    }
                                                }


                                            }
                                        }

                                        if (string.IsNullOrEmpty(m_QualityWithoutSpace))
                                        {
                                            m_QualityWithoutSpace = m_Quality;
                                            m_QualityWithoutSpace = Regex.Replace(m_Quality, "[ ]", "");
                                        }

                                        // The quote-doubling keeps a quality value containing an
                                        // apostrophe from breaking the filter expression.
                                        // DataTable.Select returns an empty array rather than
                                        // null, so the block below runs whether or not a row
                                        // matched.
                                        DataRow[] selectedRows = oTable.Select("VideoResolution='" + (m_QualityWithoutSpace ?? string.Empty).Replace("'", "''") + "'");

                                        string sVideoUrl = string.Empty;
                                        string sVideoExtension = string.Empty;

                                        if (selectedRows != null)
                                        {

                                            // With exactly one row, that row's playlist is used
                                            // whatever quality was requested. Unlike the Pandora
                                            // path, neither the quality label nor the extension is
                                            // taken from the row.
                                            if (oTable != null && oTable.Rows.Count == 1)
                                            {
                                                sVideoUrl = oTable.Rows[0].ItemArray[0].ToString();
                                            }
                                            else
                                            {
                                                sVideoUrl = GetDownloadUrl(oTable, m_QualityWithoutSpace, ref sVideoExtension);
                                            }

                                        }

                                        // As in the Pandora starter, QualityNotAvailable
                                        // subscribers can choose another quality through ref, and
                                        // the lookup is then repeated.
                                        if (string.IsNullOrEmpty(sVideoUrl) && QualityNotAvailable != null)
                                        {
                                            if (oTable != null && oTable.Rows.Count > 0)
                                            {
                                                QualityNotAvailableHandler(this, oTable, ref m_QualityWithoutSpace);
                                                m_QualityWithoutSpace = Regex.Replace(m_QualityWithoutSpace, "[ ]", "");

                                                sVideoUrl = GetDownloadUrl(oTable, m_QualityWithoutSpace, ref sVideoExtension);
                                            }
                                            else
                                            {
                                                this.m_DownloadState = VideoDownloader.enumDownloadState.ErrorOccured;
                                                Exception ex = new Exception(GetCultureSpecificResourceString("VideoDownload_ErrorOccured"));
                                                DownloadErrorHandler(this, ex);
                                                return;
                                            }


                                        }

                                        // The variant playlist's directory becomes the base for
                                        // relative segment names. An empty sVideoUrl makes
                                        // LastIndexOf return -1, so Substring throws and the catch
                                        // reports the error.
                                        sRequestUrl = sVideoUrl.Substring(0, sVideoUrl.LastIndexOf("/"));

                                        // This fetch uses a browser-style user agent, unlike the
                                        // other requests, which send Mozilla/4.0.
                                        string sVideoLinkContent = GetStringFromUrl(sVideoUrl, "Mozilla/5.0 (Windows NT 5.1; rv:26.0) Gecko/20100101 Firefox/26.0");

                                        // The same newline fallback as for the master playlist is
                                        // applied to the variant playlist.
                                        string[] oVideoStreamLinkContents = sVideoLinkContent.Split(new string[] { newlineChar }, StringSplitOptions.None);
                                        if (oVideoStreamLinkContents.Length == 1)
                                        {
                                            oVideoStreamLinkContents = sVideoLinkContent.Split(new string[] { "\n" }, StringSplitOptions.None);
                                        }

                                        nCurrentSequence = 0;
                                        for (int i = 0; i < oVideoStreamLinkContents.Length; i++)
                                        {
                                            string sContentLine = oVideoStreamLinkContents[i];
                                            if (!string.IsNullOrEmpty(sContentLine))
                                            {
                                                sContentLine = sContentLine.ToLower();
                                                if (sContentLine.Contains(".ts"))
                                                {
                                                    string sFragmentUrl = oVideoStreamLinkContents[i];
                                                    string sFinalUrl = sRequestUrl + "/" + sFragmentUrl;

                                                    // The lazy capture takes the text between "num" and
                                                    // the next dot, so num12.ts gives 12. When there is
                                                    // no match, segment-([\d]+) is tried instead, so
                                                    // segment-7-v1.ts gives 7.
                                                    string SequenceRegexPattern = "num(.*?)\\.";

                                                    Match oSequenceMatch = Regex.Match(sFragmentUrl, SequenceRegexPattern, RegexOptions.IgnoreCase);

                                                    if (oSequenceMatch == null || string.IsNullOrEmpty(oSequenceMatch.Value))
                                                    {
                                                        SequenceRegexPattern = "segment-([\\d]{1,})";
                                                        oSequenceMatch = Regex.Match(sFragmentUrl, SequenceRegexPattern, RegexOptions.IgnoreCase);
                                                    }

                                                    // If neither pattern matches, the previous segment's
                                                    // number is reused as the key, and the Add below
                                                    // then throws on the duplicate. Captured text that
                                                    // is not numeric also throws, in Convert.ToInt32.
                                                    if (oSequenceMatch != null && !string.IsNullOrEmpty(oSequenceMatch.Value) && oSequenceMatch.Groups.Count > 1)
                                                    {
                                                        nCurrentSequence = Convert.ToInt32(oSequenceMatch.Groups[1].Value);
                                                    }

                                                    oMultipartUrl.Add(nCurrentSequence, sFinalUrl);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    #endregion

                    // These title patterns allow other attributes between the name or property and
                    // content attributes. The order is: name title, property title, name og:title,
                    // property og:title, the <title> element, and finally a shorttitle meta tag.
                    string TitleRegexPattern = "<meta[^<>]{1,}name=\"title\"[^<>]{1,}content=\"(.*?)\"";
                    Match oMatchTitle = Regex.Match(strSource, TitleRegexPattern, RegexOptions.IgnoreCase);

                    if (oMatchTitle == null || string.IsNullOrEmpty(oMatchTitle.Value))
                    {
                        TitleRegexPattern = "<meta[^<>]{1,}property=\"title\"[^<>]{1,}content=\"(.*?)\"";
                        oMatchTitle = Regex.Match(strSource, TitleRegexPattern, RegexOptions.IgnoreCase);
                    }

                    if (oMatchTitle == null || string.IsNullOrEmpty(oMatchTitle.Value))
                    {
                        TitleRegexPattern = "<meta[^<>]{1,}name=\"og:title\"[^<>]{1,}content=\"(.*?)\"";
                        oMatchTitle = Regex.Match(strSource, TitleRegexPattern, RegexOptions.IgnoreCase);
                    }

                    if (oMatchTitle == null || string.IsNullOrEmpty(oMatchTitle.Value))
                    {
                        TitleRegexPattern = "<meta[^<>]{1,}property=\"og:title\"[^<>]{1,}content=\"(.*?)\"";
                        oMatchTitle = Regex.Match(strSource, TitleRegexPattern, RegexOptions.IgnoreCase);
                    }

                    if (oMatchTitle == null || string.IsNullOrEmpty(oMatchTitle.Value))
                    {
                        TitleRegexPattern = "<title>(.*?)</title>";
                        oMatchTitle = Regex.Match(strSource, TitleRegexPattern, RegexOptions.IgnoreCase);
                    }

                    if (oMatchTitle == null || string.IsNullOrEmpty(oMatchTitle.Value))
                    {
                        TitleRegexPattern = "<meta[^<>]{1,}name=\"shorttitle\"[^<>]{1,}content=\"(.*?)\"";
                        oMatchTitle = Regex.Match(strSource, TitleRegexPattern, RegexOptions.IgnoreCase);
                    }

                    if (oMatchTitle != null && !string.IsNullOrEmpty(oMatchTitle.Value) && oMatchTitle.Groups.Count > 1)
                    {
                        sVideoTitle = oMatchTitle.Groups[1].Value;
                        // Same cleanup as the Pandora title: the default-encoding bytes are read
                        // as UTF-8, then URL-decoded, HTML-decoded, stripped of pipes and trimmed.
                        byte[] ptextBytes = Encoding.Default.GetBytes(sVideoTitle);
                        sVideoTitle = Encoding.UTF8.GetString(ptextBytes);

                        sVideoTitle = DecodedUrl(sVideoTitle);
                        sVideoTitle = HttpUtility.HtmlDecode(sVideoTitle);
                        sVideoTitle = sVideoTitle.Replace("|", string.Empty);
                        sVideoTitle = sVideoTitle.Trim();
                    }

                    // When no title was found, the possibly rewritten page URL becomes the title,
                    // and its invalid file-name characters are removed below.
                    if (string.IsNullOrEmpty(sVideoTitle))
                    {
                        sVideoTitle = m_Videourl;
                    }

                    if (!string.IsNullOrEmpty(sVideoTitle))
                    {
                        strSaveFileName = HttpUtility.HtmlDecode(sVideoTitle);
                        m_VideoTitle = sVideoTitle = strSaveFileName;

                        string invalidFileChars = new string(Path.GetInvalidFileNameChars());
                        strSaveFileName = Regex.Replace(strSaveFileName, "[" + Regex.Escape(invalidFileChars) + "]", "");
                    }


                }


                // Unlike Pandora, there is no live flag here: any collected segments lead to a
                // multipart download, and the file is always named title.mp4 inside m_Location.
                if (oMultipartUrl.Count > 0)
                {
                    strSaveFileName = Path.Combine(m_Location, strSaveFileName + ".mp4");
                    strSaveFileName = GetUniqueFileName(strSaveFileName);

                    m_DownloadUrl = "";

                    // A resumed download with a stored file name keeps that name, and the newly
                    // built unique name is discarded.
                    if (!string.IsNullOrEmpty(m_DownloadFileName) & this.m_Resume)
                    {
                        this.m_FileName = m_DownloadFileName;
                    }
                    else
                    {
                        this.m_FileName = m_DownloadFileName = strSaveFileName;
                    }

                    this.m_VideoTitle = sVideoTitle;

                    // The state and names are set before SaveDetail and the start event, and the
                    // transfer begins only after both.
                    m_DownloadState = VideoDownloader.enumDownloadState.Downloading;
                    SaveDetail();

                    this.DownloadStartedHandler(this, sVideoTitle, m_ImagePath);

                    // Only the segment map is passed on; the playlist URL and sequence counter are
                    // not used further here.
                    StartDownloadMultipartVideo(oMultipartUrl);
                }
                else
                {
                    // This is reached when the playlist produced no .ts lines, or when the API or
                    // og:video lookups failed without throwing.
                    this.m_DownloadState = VideoDownloader.enumDownloadState.ErrorOccured;
                    Exception ex = new Exception(GetCultureSpecificResourceString("VideoDownload_ErrorOccured"));
                    DownloadErrorHandler(this, ex);
                }

            }
            catch (Exception e)
            {
                // Every exception in the try block, including parse, cast and network failures,
                // ends up here. It is logged, the state is set to ErrorOccured, and then the
                // exception itself is passed to DownloadErrorHandler.
                oErrorLog.Write("StartDownloadRutube", e.Message);
                this.m_DownloadState = VideoDownloader.enumDownloadState.ErrorOccured;
                DownloadErrorHandler(this, e);

            }

        }
    }
}
