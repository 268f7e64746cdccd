/*
 * Turns a Twitch or Ustream page URL into a numbered map of HLS segment URLs and hands that map to
 * the class's multipart downloaders. For Twitch, the page, an access-token JSON, the master
 * playlist and one variant playlist are each fetched through GetStringFromUrlTwitch, which also
 * overwrites the shared sCurrentCookie on every successful call. For Ustream, channel data
 * embedded in the page leads to the master playlist. Both flows pick a variant by height from
 * m_Quality, derive the output file name from the page title, set m_FileName, m_VideoTitle and
 * m_DownloadState, call SaveDetail and DownloadStartedHandler, and only then start the segment
 * download. Failures end in DownloadErrorHandler with m_DownloadState set to ErrorOccured.
 */
using System;
using System.Net;
using System.IO;
using System.Web;
using System.Collections;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using System.Net.Cache;
using System.Text;


namespace YouTubeDownloader
{
    public partial class VideoDownloader
    {
        /// <summary>
        /// Performs one GET and returns the body as text, or an empty string when the request fails
        /// for any reason. Callers test for an empty result instead of catching exceptions.
        /// </summary>
        private string GetStringFromUrlTwitch(string sTempVideoUrl)
        {
            string strResponse = string.Empty;
            try
            {
                HttpWebRequest objWebRequest = null;
                HttpWebResponse objWebResponse = null;
                // A malformed URL makes the Uri constructor throw here; the general catch below
                // logs it and the method returns the empty string.
                objWebRequest = (HttpWebRequest)HttpWebRequest.Create(new Uri(sTempVideoUrl));


                // With m_UseProxy set, every request goes through m_Address:m_Port. Otherwise
                // Proxy is set to null, so the default system proxy is bypassed and the connection
                // is direct.
                if (m_UseProxy)
                {                    
                    WebProxy objProxy = new WebProxy(m_Address, m_Port);
                    objWebRequest.Proxy = objProxy;
                }
                else
                    objWebRequest.Proxy = null;

                // The same browser-like User-Agent is sent on the page, token and playlist
                // requests alike.
                objWebRequest.UserAgent = "Mozilla/5.0 (Windows NT 6.1; rv:58.0) Gecko/20100101 Firefox/58.0";

                // The Client-ID header is added to every request this method makes, including
                // segment-playlist fetches, not just the API calls.
                objWebRequest.Headers.Add("Client-ID", "YOUR_TWITCH_CLIENT_ID");


                // GetResponse throws WebException for HTTP error statuses such as 404, so only
                // successful responses reach the reading code below.
                objWebResponse = (HttpWebResponse)objWebRequest.GetResponse();

                // The body is decoded with Encoding.Default. StartDownloadTwitchTv relies on this:
                // it re-encodes the page title with Encoding.Default and decodes those bytes as
                // UTF-8 to recover non-ASCII characters.
                strResponse = new StreamReader(objWebResponse.GetResponseStream(), Encoding.Default).ReadToEnd();

                // The cookie from the latest successful response replaces any earlier value, so
                // after a sequence of calls sCurrentCookie holds the cookie of the last one.
                sCurrentCookie = objWebResponse.GetResponseHeader("set-cookie"); 
            }
            catch (WebException objWebException)
            {
                // A WebException without a Response, such as a DNS or connection failure, is
                // swallowed silently, and the empty string is returned.
                if (objWebException.Response != null)
                {
                    HttpWebResponse objResponse = (HttpWebResponse)objWebException.Response;

                   
                    // The error body goes into the shared field strSource, not into strResponse,
                    // so the caller still receives an empty string for an HTTP error.
                    strSource = new StreamReader(objResponse.GetResponseStream(), Encoding.Default).ReadToEnd();
                }
            }
            catch (Exception ex)
            {
                // Failures other than WebException are logged under this method's name, and the
                // empty string is returned.
                oErrorLog.Write("GetStringFromUrlTwitch", ex.Message); 
            }

            // Empty on every failure path, so a blank result means either an empty body or a
            // failed request.
            return strResponse;
        }
        /// <summary>
        /// Resolves a Twitch URL to a live channel or a recorded video and reads the page title.
        /// Fetches an access token and the master playlist, picks one resolution playlist, collects
        /// its segment URLs by sequence number, and starts the matching downloader. Any exception
        /// is logged and reported through the error handler.
        /// </summary>
        private void StartDownloadTwitchTv() 
        {
            try
            {
                // The cookie is cleared before the first request, so nothing from an earlier
                // download carries over. bUseCookie is set for the download code that runs later.
                sCurrentCookie = string.Empty; 
                bUseCookie = true;

                // Live is the default. Only a non-empty id after "videos/" in the URL switches to
                // the recorded-video path.
                m_IsLiveStream = true;

                String s_PageTitle = string.Empty;
                String sFilePath = string.Empty;
                string sChannelId = string.Empty; 

                string sPattern;
                Match oMatch;

                sPattern = @"videos/(.*?)($|\?|/)";
                oMatch = Regex.Match(m_Videourl, sPattern, RegexOptions.IgnoreCase);
                if (oMatch != null && !String.IsNullOrEmpty(oMatch.Value))
                {
                    if (oMatch.Groups.Count > 1)
                    {
                        sChannelId = oMatch.Groups[1].Value;

                        // A URL ending in "videos/" with nothing after it matches with an empty
                        // id, so m_IsLiveStream stays true and the id stays empty.
                        if (!string.IsNullOrEmpty(sChannelId))
                        {
                            m_IsLiveStream = false;
                        }
                    }
                }
                else
                {
                    sPattern = @"twitch\.tv/(.*?)($|\?|/)";
                    oMatch = Regex.Match(m_Videourl, sPattern, RegexOptions.IgnoreCase);
                    if (oMatch != null && !String.IsNullOrEmpty(oMatch.Value)
                        && oMatch.Groups.Count > 1)
                    {
                        sChannelId = oMatch.Groups[1].Value;
                    }
                }

                string sUrl;
               

                sUrl = string.Empty; 
                
                // Maps a segment sequence number to its absolute URL. The keys must be unique,
                // because Dictionary.Add throws on a repeated number and the outer catch then
                // reports the whole download as failed.
                Dictionary<int, string> dicTsFiles = new Dictionary<int, string>();

                // After segment parsing, count holds the sequence number of the last segment
                // added, or -1 when a playlist has no segments. It is passed to the live
                // downloader.
                int count;
                count = 0;

                // The page itself is fetched only to read a title. The segment URLs come from the
                // API calls further down.
                string sApiBody = GetStringFromUrlTwitch(m_Videourl);

                // Live pages take the title from og:description and recorded videos from og:title.
                // Both patterns match the whole meta tag, so the content value is extracted in a
                // second step below.
                sPattern = @"<meta.*?property[ ]{0,1}=[ ]{0,1}('og:description'|""og:description"").*?>";
                if(!m_IsLiveStream)
                {
                    sPattern = @"<meta.*?property[ ]{0,1}=[ ]{0,1}('og:title'|""og:title"").*?>";
                }

                // The title lookups below run in a fixed order and stop at the first pattern that
                // yields a non-empty match. An empty page body matches none of them, and the URL
                // then becomes the title.
                oMatch = Regex.Match(sApiBody, sPattern, RegexOptions.IgnoreCase);
                if (oMatch == null || string.IsNullOrEmpty(oMatch.Value))
                {
                    oMatch = Regex.Match(sApiBody, @"<meta name=""title"" content=""(.*?)""[ ]{0,}/>", RegexOptions.IgnoreCase);
                }

                if (oMatch == null || string.IsNullOrEmpty(oMatch.Value))
                {
                    oMatch = Regex.Match(sApiBody, @"<meta property=""title"" content=""(.*?)""[ ]{0,}>", RegexOptions.IgnoreCase);
                }

                if (oMatch == null || string.IsNullOrEmpty(oMatch.Value))
                {
                    oMatch = Regex.Match(sApiBody, @"<title>(.*?)</title>", RegexOptions.IgnoreCase);
                }

                if (oMatch == null || string.IsNullOrEmpty(oMatch.Value))
                {
                    oMatch = Regex.Match(sApiBody, @"<meta name=""og:title"" content=""(.*?)""[ ]{0,}>", RegexOptions.IgnoreCase);
                }

                if (oMatch == null || string.IsNullOrEmpty(oMatch.Value))
                {
                    oMatch = Regex.Match(sApiBody, @"<meta property=""og:title"" content=""(.*?)""[ ]{0,}>", RegexOptions.IgnoreCase);
                }

                // tempString holds the whole matched tag. A second regex extracts just the content
                // attribute from it.
                if (oMatch != null && !String.IsNullOrEmpty(oMatch.Value))
                {
                    string tempString = oMatch.Value;

                    // Accepts single- or double-quoted values, with at most one space on each side
                    // of '='.
                    sPattern = @"content[ ]{0,1}=[ ]{0,1}('(.*?)'|""(.*?)"")";
                    oMatch = Regex.Match(tempString, sPattern, RegexOptions.IgnoreCase);
                    if (oMatch != null && !String.IsNullOrEmpty(oMatch.Value)
                        && oMatch.Groups.Count > 1)
                    {
                        // Group 1 includes the surrounding quotes. For content="My Stream", group
                        // 1 is "\"My Stream\"", and the next line strips the quotes.
                        s_PageTitle = oMatch.Groups[1].Value;

                        s_PageTitle = s_PageTitle.Trim(new char[] { '\'', '"' });
                        // The body was decoded with Encoding.Default. Turning the title back into
                        // those bytes and decoding them as UTF-8 recovers multibyte characters
                        // that the first decoding split apart.
                        byte[] encodings = Encoding.Default.GetBytes(s_PageTitle);
                        s_PageTitle = Encoding.UTF8.GetString(encodings);
                        // The title then passes through DecodedUrl. Pipe characters are removed
                        // and the result is trimmed before it becomes part of the file name.
                        s_PageTitle = DecodedUrl(s_PageTitle);
                        s_PageTitle = s_PageTitle.Replace("|",string.Empty);
                        s_PageTitle = s_PageTitle.Trim();
                    }
                }



                // Both branches follow the same steps: access token, master playlist, choice of a
                // variant by height, then the variant playlist's segments. They differ in the API
                // paths, in the query parameter names and in how segment URLs and keys are built.
                if (m_IsLiveStream)
                {

                    // sChannelId is inserted unescaped. When no channel was found in the URL it is
                    // empty, and the request is made anyway.
                    string apiUrl = string.Format("https://api.twitch.tv/api/channels/{0}/access_token?adblock=false&need_https=true&platform=web&player_type=site", sChannelId);

                    string strJson = GetStringFromUrlTwitch(apiUrl);

                    if(!string.IsNullOrEmpty(strJson))
                    {
                        // The decoded JSON is cast to Hashtable. A top-level array or other type
                        // makes the cast throw, and the outer catch reports the error.
                        Object oJson = cJson.JsonDecode(strJson);
                        if (oJson != null)
                        {
                            Hashtable oLevel1 = (Hashtable)oJson; 
                            if (oLevel1.ContainsKey("token") && oLevel1["token"]!=null)
                            {
                                string sToken = Convert.ToString(oLevel1["token"]);

                                if (oLevel1.ContainsKey("sig") && oLevel1["sig"]!=null)
                                {
                                    string sSig = Convert.ToString(oLevel1["sig"]);

                                    // The token is URL-encoded because it goes into the query
                                    // string. The sig value is inserted as received.
                                    string sEncodedToken = HttpUtility.UrlEncode(sToken);

                                    string sNormalParams = @"allow_source=true&allow_spectre=true&player_backend=html5&p=1865833&expgroup=&baking_bread=false";

                                    string sParams = string.Format("sig={0}&{1}", sSig, sNormalParams);
                                    // The live master playlist is requested from the usher host,
                                    // with the channel name as the file name, the token in "token"
                                    // and the signature in "sig".
                                    string sVideoApi = string.Format("https://usher.ttvnw.net/api/channel/hls/{0}.m3u8?token={1}&{2}", sChannelId, sEncodedToken, sParams);

                                    string sM3uResponse = GetStringFromUrlTwitch(sVideoApi);
                                    if(!string.IsNullOrEmpty(sM3uResponse))
                                    {
                                        // Keyed by the height part of each variant's RESOLUTION.
                                        // When two variants share a height, the later one in the
                                        // playlist replaces the earlier.
                                        Dictionary<string, string> dicOfPlaylistsResolutionWise = new Dictionary<string, string>();

                                        // Max and min are tracked as strings, seeded with "0" and
                                        // "5000". A variant of 5000 pixels or more never becomes
                                        // the minimum, and with no variants at all these seeds are
                                        // the keys looked up later, which throws
                                        // KeyNotFoundException.
                                        string sTempMaxRes = "0";
                                        string sTempMinRes = "5000";

                                        // Splitting only on "\n" leaves a trailing "\r" on each
                                        // line of a CRLF playlist. The variant URLs taken from
                                        // those lines keep that character.
                                        string[] arrM3u = sM3uResponse.Split(new string[] { "\n" }, StringSplitOptions.None);
                                        for(int xx=0;xx<arrM3u.Length;xx++)
                                        {
                                            string sLine = arrM3u[xx];
                                            if(!string.IsNullOrEmpty(sLine))
                                            {
                                                // Only the copy used for matching is lowercased. The
                                                // URL on the next line is read from arrM3u with its
                                                // case intact.
                                                sLine = sLine.ToLower();
                                                if(sLine.StartsWith("#") && sLine.Contains("resolution"))
                                                {
                                                    // On the lowercased line
                                                    // "#ext-x-stream-inf:bandwidth=1,resolution=1280x720,codecs=...",
                                                    // group 1 is "1280" and group 2 is "720". The lazy
                                                    // group 2 stops at the comma, which matches \W.
                                                    sPattern = @"resolution=(.*?)x(.*?)(\W|$)";
                                                    oMatch = Regex.Match(sLine, sPattern, RegexOptions.IgnoreCase);
                                                    if (oMatch != null && !String.IsNullOrEmpty(oMatch.Value)
                                                        && oMatch.Groups.Count > 2)
                                                    {
                                                        // Only the height is kept. 1920x1080 and 1440x1080
                                                        // both map to "1080".
                                                        string sResolution = oMatch.Groups[2].Value;

                                                        // The line after a variant's tag is taken as that
                                                        // variant's playlist URI, and the loop skips it. A
                                                        // tag on the last line makes the next read go out of
                                                        // range and throw.
                                                        xx++;

                                                        string sCurrnetPlaylistUrl = arrM3u[xx];
                                                        if (!dicOfPlaylistsResolutionWise.ContainsKey(sResolution))
                                                        {
                                                            dicOfPlaylistsResolutionWise.Add(sResolution, sCurrnetPlaylistUrl);                                                         
                                                        }
                                                        else
                                                        {
                                                            dicOfPlaylistsResolutionWise[sResolution] = sCurrnetPlaylistUrl;
                                                        }

                                                        // A height that is not a plain integer makes
                                                        // Convert.ToInt32 throw FormatException, which ends
                                                        // the whole download through the outer catch.
                                                        int iResolution = Convert.ToInt32(sResolution);
                                                        if(iResolution>Convert.ToInt32(sTempMaxRes))
                                                        {
                                                            sTempMaxRes = sResolution;
                                                        }
                                                        if (iResolution < Convert.ToInt32(sTempMinRes))
                                                        {
                                                            sTempMinRes = sResolution;
                                                        } 
                                                    }
                                                }
                                            }
                                        }

                                        string sTempUrl = sVideoApi.Substring(0,sVideoApi.LastIndexOf("/")); 

                                        string sFinalRes = string.Empty; 

                                        // The space-free quality string is computed once from
                                        // m_Quality and cached in m_QualityWithoutSpace. Later
                                        // calls reuse it as long as it is non-empty.
                                        if (string.IsNullOrEmpty(m_QualityWithoutSpace))
                                        {
                                            m_QualityWithoutSpace = m_Quality;
                                            m_QualityWithoutSpace = System.Text.RegularExpressions.Regex.Replace(m_Quality, @"[ ]", "");
                                        }

                                        // Quality names are compared in lowercase. With variants
                                        // 1080, 720 and 480, "hd720" picks 1080, "large" picks 480
                                        // because no 360 exists, and "small" picks 480.
                                        string sLowerQuality = m_QualityWithoutSpace.ToLower();

                                        // With a single variant, the maximum is taken whatever
                                        // quality was requested, since max and min name the same
                                        // entry.
                                        if(dicOfPlaylistsResolutionWise.Count==1 || sLowerQuality == sBestAvailable)
                                        {
                                            sFinalRes = sTempMaxRes;
                                        }
                                        else if(sLowerQuality=="8k" || sLowerQuality=="4k" || sLowerQuality == "highres"
                                            || sLowerQuality=="hd1080" || sLowerQuality=="hd720")
                                        {
                                            sFinalRes = sTempMaxRes; 
                                        }
                                        else if(sLowerQuality=="large")
                                        {
                                            // With exactly two variants, "large" maps to the
                                            // taller of the two.
                                            if(dicOfPlaylistsResolutionWise.Count == 2)
                                            {
                                                sFinalRes = sTempMaxRes;

                                            }
                                            else
                                            {
                                                // The 360 variant is preferred. Without one, the
                                                // shortest variant is used.
                                                sFinalRes = dicOfPlaylistsResolutionWise.ContainsKey("360") ? "360" : sTempMinRes; 
                                            }
                                        }
                                        else
                                        {
                                            // Any quality name not listed above, including an
                                            // empty one, gets the lowest height.
                                            sFinalRes = sTempMinRes;
                                        }

                                        // The indexer throws KeyNotFoundException when the chosen
                                        // height is absent. With an empty variant map, the seeds
                                        // "0" or "5000" are looked up here, and the outer catch
                                        // reports the error.
                                        string sFinalUrl = dicOfPlaylistsResolutionWise[sFinalRes];
                                        sUrl = sFinalUrl;

                                        sTempUrl = sFinalUrl.Substring(0, sFinalUrl.LastIndexOf("/"));
                                        // If this fetch fails it returns an empty string. The
                                        // split below then gives one empty line, no segments are
                                        // added, and the empty-map error path runs.
                                        string sTsResponse = GetStringFromUrlTwitch(sUrl);

                                        string[] arrTs = sTsResponse.Split(new string[] { "\n" }, StringSplitOptions.None);
                                        count = 0; 

                                        for (int yy = 0; yy < arrTs.Length; yy++)
                                        {
                                            string sLine = arrTs[yy];
                                            if (!string.IsNullOrEmpty(sLine))
                                            {
                                                sLine = sLine.ToLower();
                                                // Each "#EXTINF" tag is taken to be followed
                                                // directly by its segment URI. The loop consumes
                                                // that URI line and skips it.
                                                if (sLine.StartsWith("#extinf"))
                                                {
                                                    // A trailing "#EXTINF" with no following line makes
                                                    // arrTs[yy] go out of range. The exception ends the
                                                    // download through the outer catch.
                                                    yy++;

                                                    string sCurrnetTsUrl = arrTs[yy];

                                                    string sPlainTsUrl = sCurrnetTsUrl; 
                                                    string sFinalTsUrl = string.Empty;
                                                    if (!string.IsNullOrEmpty(sPlainTsUrl))
                                                    {
                                                        sPlainTsUrl = sPlainTsUrl.ToLower();
                                                        if(sPlainTsUrl.StartsWith("http"))
                                                        {
                                                            sFinalTsUrl = sCurrnetTsUrl;
                                                        }
                                                        else
                                                        {
                                                            sFinalTsUrl = sTempUrl + "/" + sCurrnetTsUrl;
                                                        }

                                                    }
                                                    // For "index-0000001234-AbCd.ts", group 1 is
                                                    // "0000001234", which Convert.ToInt32 turns into
                                                    // 1234.
                                                    sPattern = @"index-([0-9]{1,})";

                                                    // The same pattern is stored in the shared field
                                                    // sSequencePattern. Later code that uses
                                                    // bUseSequencePattern can then number newly listed
                                                    // live segments the same way.
                                                    sSequencePattern = @"index-([0-9]{1,})";

                                                    oMatch = Regex.Match(sCurrnetTsUrl, sPattern, RegexOptions.IgnoreCase);
                                                    if (oMatch != null && !String.IsNullOrEmpty(oMatch.Value)
                                                        && oMatch.Groups.Count > 1)
                                                    {
                                                        // When a URI carries an index number, that number
                                                        // becomes the key. Otherwise the running count, one
                                                        // past the previous key, is used.
                                                        count = Convert.ToInt32(oMatch.Groups[1].Value);
                                                    }
                                                      
                                                        
                                                    // The map key is the sequence number. For segments
                                                    // index-100, index-101 and index-102, the keys are
                                                    // 100, 101 and 102.
                                                    dicTsFiles.Add(count, sFinalTsUrl);

                                                    // Incrementing after each add keeps the fallback key
                                                    // for an unnumbered segment one above the previous
                                                    // one.
                                                    count++;
                                                }
                                            }
                                        }

                                        // Undoes the last increment, so count equals the last key
                                        // added, 102 in the example above.
                                        count--;
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // For recorded videos, the access token comes from the vods endpoint, keyed by
                    // the numeric video id taken from the URL.
                    string apiUrl = string.Format("https://api.twitch.tv/api/vods/{0}/access_token?adblock=false&need_https=true&platform=web&player_type=site", sChannelId);

                    string strJson = GetStringFromUrlTwitch(apiUrl);

                    if (!string.IsNullOrEmpty(strJson))
                    {
                        Object oJson = cJson.JsonDecode(strJson);
                        if (oJson != null)
                        {
                            Hashtable oLevel1 = (Hashtable)oJson;
                            if (oLevel1.ContainsKey("token") && oLevel1["token"] != null)
                            {
                                string sToken = Convert.ToString(oLevel1["token"]);

                                if (oLevel1.ContainsKey("sig") && oLevel1["sig"] != null)
                                {
                                    string sSig = Convert.ToString(oLevel1["sig"]);

                                    // As on the live path, only the token is URL-encoded; the
                                    // signature is inserted as received.
                                    string sEncodedToken = HttpUtility.UrlEncode(sToken);

                                    string sNormalParams = @"allow_source=true&allow_spectre=true&player_backend=html5&p=7392231&baking_bread=false";

                                    // The recorded-video playlist takes the signature as
                                    // "nauthsig" and the token as "nauth", instead of the live
                                    // path's "sig" and "token".
                                    string sParams = string.Format("nauthsig={0}&{1}", sSig, sNormalParams);

                                    string sVideoApi = string.Format("https://usher.ttvnw.net/vod/{0}.m3u8?nauth={1}&{2}", sChannelId, sEncodedToken, sParams);

                                    string sM3uResponse = GetStringFromUrlTwitch(sVideoApi);
                                    if (!string.IsNullOrEmpty(sM3uResponse))
                                    {
                                        Dictionary<string, string> dicOfPlaylistsResolutionWise = new Dictionary<string, string>();

                                        string sTempMaxRes = "0";
                                        string sTempMinRes = "5000";

                                        // The variant parsing below repeats the live branch step
                                        // for step. A change to one copy usually needs the same
                                        // change in the other two in this file.
                                        string[] arrM3u = sM3uResponse.Split(new string[] { "\n" }, StringSplitOptions.None);
                                        for (int xx = 0; xx < arrM3u.Length; xx++)
                                        {
                                            string sLine = arrM3u[xx];
                                            if (!string.IsNullOrEmpty(sLine))
                                            {
                                                sLine = sLine.ToLower();
                                                if (sLine.StartsWith("#") && sLine.Contains("resolution"))
                                                {
                                                    sPattern = @"resolution=(.*?)x(.*?)(\W|$)";
                                                    oMatch = Regex.Match(sLine, sPattern, RegexOptions.IgnoreCase);
                                                    if (oMatch != null && !String.IsNullOrEmpty(oMatch.Value)
                                                        && oMatch.Groups.Count > 2)
                                                    {
                                                        string sResolution = oMatch.Groups[2].Value;

                                                        // Skips past the variant URI line, exactly as on the
                                                        // live path. A resolution tag on the last line makes
                                                        // the next read go out of range.
                                                        xx++;

                                                        string sCurrnetPlaylistUrl = arrM3u[xx];
                                                        if (!dicOfPlaylistsResolutionWise.ContainsKey(sResolution))
                                                        {
                                                            dicOfPlaylistsResolutionWise.Add(sResolution, sCurrnetPlaylistUrl);
                                                        }
                                                        else
                                                        {
                                                            dicOfPlaylistsResolutionWise[sResolution] = sCurrnetPlaylistUrl;
                                                        }

                                                        int iResolution = Convert.ToInt32(sResolution);
                                                        if (iResolution > Convert.ToInt32(sTempMaxRes))
                                                        {
                                                            sTempMaxRes = sResolution;
                                                        }
                                                        if (iResolution < Convert.ToInt32(sTempMinRes))
                                                        {
                                                            sTempMinRes = sResolution;
                                                        }
                                                    }
                                                }
                                            }
                                        }

                                        string sTempUrl = sVideoApi.Substring(0, sVideoApi.LastIndexOf("/"));

                                        string sFinalRes = string.Empty;

                                        if (string.IsNullOrEmpty(m_QualityWithoutSpace))
                                        {
                                            m_QualityWithoutSpace = m_Quality;
                                            m_QualityWithoutSpace = System.Text.RegularExpressions.Regex.Replace(m_Quality, @"[ ]", "");
                                        }

                                        string sLowerQuality = m_QualityWithoutSpace.ToLower();

                                        // Quality selection is identical to the live branch,
                                        // including the 360-or-lowest rule for "large".
                                        if (dicOfPlaylistsResolutionWise.Count == 1 || sLowerQuality == sBestAvailable)
                                        {
                                            sFinalRes = sTempMaxRes;
                                        }
                                        else if (sLowerQuality == "8k" || sLowerQuality == "4k" || sLowerQuality == "highres"
                                            || sLowerQuality == "hd1080" || sLowerQuality == "hd720")
                                        {
                                            sFinalRes = sTempMaxRes;
                                        }
                                        else if (sLowerQuality == "large")
                                        {
                                            if (dicOfPlaylistsResolutionWise.Count == 2)
                                            {
                                                sFinalRes = sTempMaxRes;

                                            }
                                            else
                                            {
                                                sFinalRes = dicOfPlaylistsResolutionWise.ContainsKey("360") ? "360" : sTempMinRes;
                                            }
                                        }
                                        else
                                        {
                                            sFinalRes = sTempMinRes;
                                        }

                                        // A missing key throws here as well, and the outer catch
                                        // reports it.
                                        string sFinalUrl = dicOfPlaylistsResolutionWise[sFinalRes];
                                        sUrl = sFinalUrl;

                                        // Every segment URI in a recorded-video playlist is joined
                                        // to this directory, so absolute segment URLs are not
                                        // handled on this path.
                                        sTempUrl = sFinalUrl.Substring(0, sFinalUrl.LastIndexOf("/"));

                                        string sTsResponse = GetStringFromUrlTwitch(sUrl);

                                        string[] arrTs = sTsResponse.Split(new string[] { "\n" }, StringSplitOptions.None);
                                        count = 0;

                                        for (int yy = 0; yy < arrTs.Length; yy++)
                                        {
                                            string sLine = arrTs[yy];
                                            if (!string.IsNullOrEmpty(sLine))
                                            {
                                                sLine = sLine.ToLower();
                                                // No sequence pattern is read here. Segments are
                                                // numbered 0, 1, 2 … in playlist order.
                                                if (sLine.StartsWith("#extinf"))
                                                {
                                                    yy++;

                                                    string sCurrnetTsUrl = arrTs[yy];

                                                    string sFinalTsUrl = sTempUrl + "/" + sCurrnetTsUrl;

                                                    // The keys run from 0 without gaps, so they cannot
                                                    // repeat on this path.
                                                    dicTsFiles.Add(count, sFinalTsUrl);

                                                    count++;
                                                }
                                            }
                                        }

                                        // count ends as the number of segments minus one. It is
                                        // not used for recorded videos, which start through
                                        // StartDownloadMultipartVideo without it.
                                        count--;
                                    }
                                }
                            }
                        }
                    }
                }

                // An empty map covers every earlier early exit: a failed fetch, missing token or
                // sig, or a playlist without segments. Each of these ends in the localized error
                // below.
                if (dicTsFiles.Count > 0)
                {
                    // Without a page title, the whole video URL becomes the title and therefore
                    // the base of the file name.
                    if (string.IsNullOrEmpty(s_PageTitle))
                    {
                        s_PageTitle = m_Videourl;
                    }
                    if (!String.IsNullOrEmpty(s_PageTitle))
                    {
                        // HTML entities are decoded before invalid file-name characters are
                        // stripped, so an entity such as "&quot;" becomes '"' and is then removed.
                        sFilePath = System.Web.HttpUtility.HtmlDecode(s_PageTitle);

                        // The HTML-decoded text, before invalid characters are removed, becomes
                        // both the displayed title and the title passed to DownloadStartedHandler.
                        m_VideoTitle = s_PageTitle = sFilePath;

                        // All characters that are invalid in file names are joined into one
                        // string. Regex.Escape makes them safe to use inside a character class.
                        string strSep = new string(System.IO.Path.GetInvalidFileNameChars());

                        sFilePath = System.Text.RegularExpressions.Regex.Replace(sFilePath, "[" + System.Text.RegularExpressions.Regex.Escape(strSep) + "]", "");
                    }


                    // Always saved with an .mp4 extension in m_Location, whatever container the
                    // segments use.
                    sFilePath = System.IO.Path.Combine(m_Location, sFilePath + ".mp4");
                    // GetUniqueFileName receives the full path, so any change it makes applies to
                    // this exact location.
                    sFilePath = GetUniqueFileName(sFilePath);

                    // The download URL is cleared because the data comes from the segment map, not
                    // from a single file URL.
                    m_DownloadUrl = "";

                    // When resuming with a file name already on record, that name is kept so the
                    // existing partial file continues; otherwise the new unique path is used. The
                    // non-short-circuit & evaluates both operands, which has no side effects here.
                    if (!String.IsNullOrEmpty(m_DownloadFileName) & m_Resume)
                        m_FileName = m_DownloadFileName;
                    else
                        m_FileName = m_DownloadFileName = sFilePath;


                    // These fields are set before SaveDetail so that SaveDetail sees the final
                    // file name, title and state.
                    m_VideoTitle = s_PageTitle;
                    m_DownloadState = enumDownloadState.Downloading;

                    // SaveDetail runs before the start event and before any segment download
                    // begins.
                    SaveDetail();

                    // m_ImagePath is not set on the Twitch path. The handler receives whatever
                    // value the field already holds.
                    this.DownloadStartedHandler(this, s_PageTitle, m_ImagePath);
                    // Live channels go to the live multipart downloader with the variant playlist
                    // URL, the map and the last sequence number. Recorded videos use the plain
                    // multipart downloader with the map alone.
                    if (m_IsLiveStream)
                    {
                        // Both flags are set right before the live downloader is called. On this
                        // path, base-URL handling is on and sequence numbers are matched with the
                        // index pattern stored above.
                        bUseBaseUrl = true;
                        bUseSequencePattern = true;
                        StartDownloadMultipartVideoLiveTwitch(sUrl, dicTsFiles, count);
                    }
                    else
                    {
                        // Every segment URL in this map is already absolute, joined with the
                        // playlist directory during parsing.
                        StartDownloadMultipartVideo(dicTsFiles);
                    }

                    

                }
                else
                {
                    // This path raises no exception. It builds one from the localized resource
                    // string so that DownloadErrorHandler receives the same kind of argument as in
                    // the catch below.
                    m_DownloadState = enumDownloadState.ErrorOccured;
                    Exception ex = new Exception(GetCultureSpecificResourceString("VideoDownload_ErrorOccured"));
                    DownloadErrorHandler(this, ex);
                }
            }
            catch (Exception ex)
            {
                // Errors from both the live and the recorded-video path are logged under the label
                // "StartDownloadLiveStream", not under this method's name.
                oErrorLog.Write("StartDownloadLiveStream", ex.Message);
                m_DownloadState = enumDownloadState.ErrorOccured;
                DownloadErrorHandler(this, ex);
            }
        }

        /// <summary>
        /// Downloads a Ustream channel as a live stream. The title, thumbnail and HLS master URL
        /// are read from JSON embedded in the page, and the segment keys come from chunk numbers in
        /// the segment names.
        /// </summary>
        private void StartDownloadUstreamTv()
        {
            try
            {
                // The cookie is reset and cookie use enabled exactly as in the Twitch flow, before
                // the first request.
                sCurrentCookie = string.Empty;
                bUseCookie = true;
                string sPageTitle=string.Empty;
                string sFilePath=string.Empty;
                string sM3u8=string.Empty;


                // m_IsLiveStream is never cleared in this method, so the live branch at the end
                // always runs when segments were found.
                m_IsLiveStream = true; 

                string sPattern;
                Match oMatch;

                Dictionary<int, string> dicTsFiles=new Dictionary<int, string>();

                int count = 0;

                // The page is fetched through the general GetStringFromUrl with a minimal
                // User-Agent, not through the Twitch helper, so no Client-ID header is sent.
                string sApiBody = GetStringFromUrl(m_Videourl, "Mozilla/5.0");

                if(!string.IsNullOrEmpty(sApiBody))
                {
                    // The unescaped dots match any character. The lazy capture stops at the first
                    // "};", which drops the object's closing brace.
                    sPattern = @"ustream.vars.channelData=({.*?)};";
                    oMatch = Regex.Match(sApiBody, sPattern, RegexOptions.IgnoreCase);
                    if (oMatch != null && !String.IsNullOrEmpty(oMatch.Value)
                        && oMatch.Groups.Count > 1)
                    {
                        // The closing brace is added back. For
                        // "ustream.vars.channelData={"title":"X"};", the text decoded is
                        // {"title":"X"}.
                        Object oJson = cJson.JsonDecode(oMatch.Groups[1].Value + "}");
                        if (oJson != null)
                        {
                            // As in the Twitch flow, a top-level value that is not an object makes
                            // this cast throw, and the outer catch reports it.
                            Hashtable oLevel1 = (Hashtable)oJson;

                            if (oLevel1.ContainsKey("title") && oLevel1["title"] != null)
                            {
                                sPageTitle = Convert.ToString(oLevel1["title"]);
                                // The same round trip as for the Twitch title: the string is
                                // turned into Encoding.Default bytes and read back as UTF-8, then
                                // passed through DecodedUrl. Pipe characters are removed and the
                                // result is trimmed.
                                byte[] encodings = Encoding.Default.GetBytes(sPageTitle);
                                sPageTitle = Encoding.UTF8.GetString(encodings);
                                sPageTitle = DecodedUrl(sPageTitle);
                                sPageTitle = sPageTitle.Replace("|", string.Empty);
                                sPageTitle = sPageTitle.Trim();
                            }

                            // A "thumbnail" value that is present but not an object makes the cast
                            // below throw. Only its "live" entry is used, and it becomes
                            // m_ImagePath for the start event.
                            if (oLevel1.ContainsKey("thumbnail") && oLevel1["thumbnail"] != null)
                            {
                                Hashtable oHashthumbnail = (Hashtable)oLevel1["thumbnail"];
                                if(oHashthumbnail.ContainsKey("live") && oHashthumbnail["live"]!=null)
                                {
                                    m_ImagePath = Convert.ToString(oHashthumbnail["live"]);
                                }
                              
                            }

                            // Without "stream.hls", no segments are collected, and the empty-map
                            // error path below runs.
                            if(oLevel1.ContainsKey("stream") && oLevel1["stream"]!=null)
                            {
                                Hashtable oHashStream = (Hashtable)oLevel1["stream"];
                                if (oHashStream.ContainsKey("hls") && oHashStream["hls"] != null)
                                {
                                    string sHlsUrl = Convert.ToString(oHashStream["hls"]);
                                    // The master playlist is requested with an empty User-Agent
                                    // argument.
                                    string sResponse = GetStringFromUrl(sHlsUrl, string.Empty);
                                    if(!string.IsNullOrEmpty(sResponse))
                                    {
                                        Dictionary<string, string> dicOfPlaylistsResolutionWise = new Dictionary<string, string>();

                                        string sTempMaxRes = "0";
                                        string sTempMinRes = "5000";

                                        // Variant parsing matches the Twitch branches. Heights are
                                        // the keys, a later duplicate height wins, and the URI is
                                        // taken from the line that follows each resolution tag.
                                        string[] arrM3u = sResponse.Split(new string[] { "\n" }, StringSplitOptions.None);
                                        for (int xx = 0; xx < arrM3u.Length; xx++)
                                        {
                                            string sLine = arrM3u[xx];
                                            if (!string.IsNullOrEmpty(sLine))
                                            {
                                                sLine = sLine.ToLower();
                                                if (sLine.StartsWith("#") && sLine.Contains("resolution"))
                                                {
                                                    sPattern = @"resolution=(.*?)x(.*?)(\W|$)";
                                                    oMatch = Regex.Match(sLine, sPattern, RegexOptions.IgnoreCase);
                                                    if (oMatch != null && !String.IsNullOrEmpty(oMatch.Value)
                                                        && oMatch.Groups.Count > 2)
                                                    {
                                                        string sResolution = oMatch.Groups[2].Value;

                                                        // A resolution tag on the last line makes the next
                                                        // read go out of range, which ends the download
                                                        // through the outer catch.
                                                        xx++;

                                                        string sCurrnetPlaylistUrl = arrM3u[xx];
                                                        if (!dicOfPlaylistsResolutionWise.ContainsKey(sResolution))
                                                        {
                                                            dicOfPlaylistsResolutionWise.Add(sResolution, sCurrnetPlaylistUrl);
                                                        }
                                                        else
                                                        {
                                                            dicOfPlaylistsResolutionWise[sResolution] = sCurrnetPlaylistUrl;
                                                        }

                                                        int iResolution = Convert.ToInt32(sResolution);
                                                        if (iResolution > Convert.ToInt32(sTempMaxRes))
                                                        {
                                                            sTempMaxRes = sResolution;
                                                        }
                                                        if (iResolution < Convert.ToInt32(sTempMinRes))
                                                        {
                                                            sTempMinRes = sResolution;
                                                        }
                                                    }
                                                }
                                            }
                                        }

                                        string sTempUrl = sHlsUrl.Substring(0, sHlsUrl.LastIndexOf("/"));

                                        string sFinalRes = string.Empty;

                                        if (string.IsNullOrEmpty(m_QualityWithoutSpace))
                                        {
                                            m_QualityWithoutSpace = m_Quality;
                                            m_QualityWithoutSpace = System.Text.RegularExpressions.Regex.Replace(m_Quality, @"[ ]", "");
                                        }

                                        string sLowerQuality = m_QualityWithoutSpace.ToLower();

                                        // Quality names map as in the Twitch flow. The "large"
                                        // case with three or more variants differs: it asks for
                                        // "360" without falling back to the lowest height.
                                        if (dicOfPlaylistsResolutionWise.Count == 1 || sLowerQuality == sBestAvailable)
                                        {
                                            sFinalRes = sTempMaxRes;
                                        }
                                        else if (sLowerQuality == "8k" || sLowerQuality == "4k" || sLowerQuality == "highres"
                                            || sLowerQuality == "hd1080" || sLowerQuality == "hd720")
                                        {
                                            sFinalRes = sTempMaxRes;
                                        }
                                        else if (sLowerQuality == "large")
                                        {
                                            if (dicOfPlaylistsResolutionWise.Count == 2)
                                            {
                                                sFinalRes = sTempMaxRes;

                                            }
                                            else
                                            {
                                                sFinalRes = "360";
                                            }
                                        }
                                        else
                                        {
                                            sFinalRes = sTempMinRes;
                                        }

                                        // A chosen height that is not in the map makes this lookup
                                        // throw KeyNotFoundException, which the outer catch
                                        // reports.
                                        string sFinalUrl = dicOfPlaylistsResolutionWise[sFinalRes];
                                        sM3u8 = sFinalUrl;

                                        sTempUrl = sFinalUrl.Substring(0, sFinalUrl.LastIndexOf("/"));

                                        // If this fetch returns an empty string, the split below
                                        // yields one empty line, no segments are added, and the
                                        // error path runs.
                                        string sTsResponse = GetStringFromUrl(sM3u8, string.Empty);

                                        string[] arrTs = sTsResponse.Split(new string[] { "\n" }, StringSplitOptions.None);
                                        count = 0;

                                        // Unlike the Twitch loops, count is not incremented here.
                                        // Each key comes only from the chunk number in the segment
                                        // URI.
                                        for (int yy = 0; yy < arrTs.Length; yy++)
                                        {
                                            string sLine = arrTs[yy];
                                            if (!string.IsNullOrEmpty(sLine))
                                            {
                                                sLine = sLine.ToLower();
                                                if (sLine.StartsWith("#extinf"))
                                                {
                                                    yy++;

                                                    // Segment URIs are used exactly as listed. No base
                                                    // directory is prepended on this path.
                                                    string sCurrnetTsUrl = arrTs[yy];
                                                    string sFinalTsUrl = sCurrnetTsUrl;


                                                    // For "chunk_1234_abc.ts", group 1 is "1234", which
                                                    // becomes the key for that segment.
                                                    sPattern = @"chunk_([0-9]{1,})";

                                                    // The chunk pattern is stored in the shared field
                                                    // sSequencePattern, together with
                                                    // bUseSequencePattern set before the live download
                                                    // starts.
                                                    sSequencePattern = @"chunk_([0-9]{1,})";

                                                    // A URI without a chunk number leaves count at the
                                                    // previous key. The Add that follows then sees a
                                                    // duplicate key and throws.
                                                    oMatch = Regex.Match(sCurrnetTsUrl, sPattern, RegexOptions.IgnoreCase);
                                                    if (oMatch != null && !String.IsNullOrEmpty(oMatch.Value)
                                                        && oMatch.Groups.Count > 1)
                                                    {
                                                        count = Convert.ToInt32(oMatch.Groups[1].Value);
                                                    }

                                                    // Dictionary.Add throws ArgumentException on a
                                                    // repeated chunk number, and the outer catch then
                                                    // reports the whole download as failed.
                                                    dicTsFiles.Add(count, sFinalTsUrl);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // As in the Twitch flow, an empty map covers every earlier failure: no page, no
                // channel data, no HLS URL or no segments.
                if (dicTsFiles.Count > 0)
                {
                    if (string.IsNullOrEmpty(sPageTitle))
                    {
                        sPageTitle = m_Videourl;
                    }
                    if (!String.IsNullOrEmpty(sPageTitle))
                    {
                        sFilePath = System.Web.HttpUtility.HtmlDecode(sPageTitle);


                        m_VideoTitle = sPageTitle = sFilePath;

                        string strSep = new string(System.IO.Path.GetInvalidFileNameChars());

                        sFilePath = System.Text.RegularExpressions.Regex.Replace(sFilePath, "[" + System.Text.RegularExpressions.Regex.Escape(strSep) + "]", "");
                    }


                    sFilePath = System.IO.Path.Combine(m_Location, sFilePath + ".mp4");
                    sFilePath = GetUniqueFileName(sFilePath);

                    m_DownloadUrl = "";

                    // When resuming with a recorded file name, that name is kept. Otherwise the
                    // new unique path under m_Location is used.
                    if (!String.IsNullOrEmpty(m_DownloadFileName) & m_Resume)
                        m_FileName = m_DownloadFileName;
                    else
                        m_FileName = m_DownloadFileName = sFilePath;


                    m_VideoTitle = sPageTitle;
                    m_DownloadState = enumDownloadState.Downloading;

                    SaveDetail();

                    this.DownloadStartedHandler(this, sPageTitle, m_ImagePath);
                    // Always true here, so sM3u8 is the variant playlist URL and count is the last
                    // chunk number parsed.
                    if (m_IsLiveStream)
                    {
                        // Base-URL handling is turned off because Ustream segment URIs were used
                        // as listed. The chunk pattern stored above still identifies segment
                        // numbers.
                        bUseBaseUrl = false;
                        bUseSequencePattern = true;
                        StartDownloadMultipartVideoLive(sM3u8, dicTsFiles, count);
                    }
                }
                else
                {
                    // Reported with the same localized message as the Twitch flow, without any
                    // exception having been thrown.
                    m_DownloadState = enumDownloadState.ErrorOccured;
                    Exception ex = new Exception(GetCultureSpecificResourceString("VideoDownload_ErrorOccured"));
                    DownloadErrorHandler(this, ex);
                }
            }
            catch (Exception ex)
            {
                // Logged under this method's own name, then reported through the error handler
                // with the state set to ErrorOccured.
                oErrorLog.Write("StartDownloadUstreamTv", ex.Message); 
                m_DownloadState = enumDownloadState.ErrorOccured;
                DownloadErrorHandler(this, ex);
            }
        }

    }
}
