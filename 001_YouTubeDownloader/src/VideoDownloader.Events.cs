/*
 * Reads a brighteon page, turns its HLS playlist into a list of segment URLs and starts the
 * segmented download, then reports what happens through guarded event wrappers.
 * StartDownloadbrighteon fetches the page and reads the embedded props JSON for the title,
 * thumbnail and master playlist. It picks a variant by height from m_Quality, lists that variant's
 * segments, sets the file name and state, saves details and hands the segments to
 * StartDownloadMultipartVideo. The two POST helpers send a body through the optional proxy and the
 * shared cookie container, and return the response text or an empty string. The Handler methods
 * raise the class's events; all except the cancel and complete wrappers stay silent while paused,
 * cancelled or stopped. DownloadErrorHandler and RetryDownload share bRetryCountLeft and
 * oErrorObj, so the way an error is reported decides whether a later retry runs.
 */
using System;
using System.Text.RegularExpressions;
using System.Net;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Web;
using System.Web.Routing;
using System.Data;

namespace YouTubeDownloader
{
    public partial class VideoDownloader
    {
        /// <summary>
        /// Signature for the event raised once a download begins, carrying the display title and
        /// the thumbnail path or URL.
        /// </summary>
        public delegate void delDownloadStarted(object sender, String sTitle, String sImagePath);
        
        public delegate void delAuthenticationRequired(object sender, enumWebsite oWebsite);

        public delegate void delDownloadError(object sender, System.Exception oEx);

        /// <summary>
        /// Signature for the event that passes a table of further files along with the main file
        /// name.
        /// </summary>
        public delegate void delCheckForMoreFiles(object sender, DataTable oTable, String sMainFileName);
        /// <summary>
        /// The quality string is passed by ref, so a subscriber can replace the selected quality
        /// and the caller sees the new value after the event returns.
        /// </summary>
        public delegate void delQualityNotAvailable(object sender, DataTable oTable, ref string sSelectedQuality);

        public delegate void delUpdateStatus(object sender);

        /// <summary>
        /// Downloads a video from a brighteon.com page.
        /// Reads the title, thumbnail and HLS playlist from the page data, picks the quality and downloads the segments.
        /// </summary>
        private void StartDownloadbrighteon()
        {
            // Returns at once with no state change and no event when ShouldContinue reports false.
            if (!ShouldContinue())
            {
                return;
            }
            string sVideoTitle = string.Empty;
            string DownloadFileName = string.Empty;
            string sDownloadUrl = string.Empty;
            string sDecoded = string.Empty;
            // Segment URLs keyed by their 0-based order in the media playlist.
            // StartDownloadMultipartVideo receives them in this form.
            Dictionary<int, string> m_segmentURL = new Dictionary<int, string>();
            int iTotalSegment = 0;

            try
            {
                                
                string sReturn = GetStringFromUrl(m_Videourl, string.Empty);
                if (!string.IsNullOrEmpty(sReturn))
                {
                    // Captures the embedded JSON object that starts with {"props" and runs to the
                    // first "}" that is directly followed by "<". Singleline lets the match cross
                    // line breaks inside the script block.
                    string sRegex = ">({\"props\".*?})<";
                    Match m = Regex.Match(sReturn, sRegex, RegexOptions.Singleline | RegexOptions.IgnoreCase | RegexOptions.Multiline);

                    if (m != null && !(string.IsNullOrEmpty(m.Value)) && m.Groups.Count > 1)
                    {
                        String sJson = m.Groups[1].Value;
                        if (!string.IsNullOrEmpty(sJson))
                        {
                            // Any node that is not the expected Hashtable or ArrayList makes the
                            // casts below throw, and the outer catch turns that into the generic
                            // error event.
                            Object objJson = cJson.JsonDecode(sJson);
                            if (objJson != null)
                            {
                                Hashtable htJson = (Hashtable)objJson;
                                if (htJson.ContainsKey("props") && htJson["props"] != null)
                                {
                                    Hashtable objprops = (Hashtable)htJson["props"];
                                    if (objprops.ContainsKey("pageProps") && objprops["pageProps"] != null)
                                    {
                                        Hashtable objpageProps = (Hashtable)objprops["pageProps"];
                                        if (objpageProps.ContainsKey("video") && objpageProps["video"] != null)
                                        {
                                            Hashtable objvideo = (Hashtable)objpageProps["video"];
                                            if (objvideo.ContainsKey("name") && objvideo["name"] != null)
                                            {
                                                sVideoTitle = Convert.ToString(objvideo["name"]);
                                                // Turns the title into bytes in the system default
                                                // code page and reads those bytes back as UTF-8.
                                                // Each step after this removes URL escapes, HTML
                                                // entities and pipe characters, in that order.
                                                byte[] bytes = Encoding.Default.GetBytes(sVideoTitle);
                                                sVideoTitle = Encoding.UTF8.GetString(bytes);
                                                sVideoTitle = DecodedUrl(sVideoTitle);
                                                sVideoTitle = HttpUtility.HtmlDecode(sVideoTitle);
                                                sVideoTitle = sVideoTitle.Replace("|", "");
                                                sVideoTitle = sVideoTitle.Trim();
                                            }
                                            if (objvideo.ContainsKey("thumbnail") && objvideo["thumbnail"] != null)
                                            {
                                                // Stored in the shared field, so
                                                // DownloadStartedHandler below receives this
                                                // thumbnail.
                                                m_ImagePath = Convert.ToString(objvideo["thumbnail"]);
                                            }
                                            if (objvideo.ContainsKey("source") && objvideo["source"] != null)
                                            {
                                                ArrayList arrsource = (ArrayList)objvideo["source"];

                                                // Each source whose type is exactly the HLS MIME
                                                // type overwrites sDecoded, so when several match,
                                                // the last one in the array is used.
                                                for (int i = 0; i < arrsource.Count; i++)
                                                {
                                                    string sSrc = string.Empty;
                                                    string sType = string.Empty;
                                                    Hashtable htSource = (Hashtable)arrsource[i];
                                                    if (htSource.ContainsKey("src") && htSource["src"] != null)
                                                    {
                                                        sSrc = Convert.ToString(htSource["src"]);
                                                    }
                                                    if (htSource.ContainsKey("type") && htSource["type"] != null)
                                                    {
                                                        sType = Convert.ToString(htSource["type"]);
                                                    }
                                                    if (sType == "application/x-mpegURL")
                                                    {
                                                        sDecoded = sSrc;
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
                // sDecoded holds the master playlist URL. Nothing is fetched when the page gave no
                // HLS source.
                if (string.IsNullOrEmpty(sDownloadUrl) && !string.IsNullOrEmpty(sDecoded))
                {
                    string m_sm3u8url = sDecoded;
                    string m_sreturn = GetStringFromUrl(m_sm3u8url, string.Empty);
                    if (!string.IsNullOrEmpty(m_sreturn))
                    {
                        Dictionary<string, string> m_dictQuality = new Dictionary<string, string>();
                        string m_shightestres = "0";
                        string m_slowestres = "5000";
                        // Splits the playlist on "\n" only. Each line is lowercased before
                        // matching, but the URI read on the next line keeps its case.
                        String[] m_sarysegment = m_sreturn.Split(new string[] { "\n" }, StringSplitOptions.None);
                        for (int i = 0; i < m_sarysegment.Length; i++)
                        {
                            string m_sstr = m_sarysegment[i];
                            if (!string.IsNullOrEmpty(m_sstr))
                            {
                                m_sstr = m_sstr.ToLower();
                                if (m_sstr.StartsWith("#") && m_sstr.Contains("resolution"))
                                {
                                    // Group 2 is the height. For
                                    // "#ext-x-stream-inf:bandwidth=800000,resolution=640x360",
                                    // group 1 is "640" and group 2 is "360", so the variant is
                                    // stored under the key "360".
                                    string m_sregex = "resolution=(.*?)x(.*?)(\\W|$)";
                                    Match m = Regex.Match(m_sstr, m_sregex, RegexOptions.IgnoreCase);
                                    if (m != null && !(string.IsNullOrEmpty(m.Value)) && m.Groups.Count > 2)
                                    {
                                        string m_sresolution = m.Groups[2].Value;
                                        // The index is moved past the tag so the URI line is read
                                        // and not scanned again. If the tag is the last line,
                                        // indexing fails and the outer catch reports it.
                                        i++;
                                        string m_surl = m_sarysegment[i];
                                        // Variants are keyed by height alone. A second variant
                                        // with the same height makes Add throw, and a height that
                                        // is not numeric makes Convert.ToInt32 throw. Either case
                                        // ends in the outer catch.
                                        m_dictQuality.Add(m_sresolution, m_surl);
                                        // Tracks the tallest and the shortest height. They start
                                        // at "0" and "5000", so any real height replaces them on
                                        // the first variant.
                                        if (Convert.ToInt32(m_sresolution) > Convert.ToInt32(m_shightestres))
                                        {
                                            m_shightestres = m_sresolution;
                                        }
                                        if (Convert.ToInt32(m_sresolution) < Convert.ToInt32(m_slowestres))
                                        {
                                            m_slowestres = m_sresolution;
                                        }
                                    }
                                }
                            }
                        }
                        // Variant and segment URIs are treated as relative to the master
                        // playlist's folder. For "a/b/master.m3u8" the base is "a/b", so variant
                        // "720.m3u8" becomes "a/b/720.m3u8".
                        string m_sbaseurl = m_sm3u8url.Substring(0, m_sm3u8url.LastIndexOf("/"));
                        string m_sneeddownloadres = string.Empty;
                        // Computed once and kept in the field: spaces are removed from m_Quality,
                        // so "HD 720" becomes "HD720", which is then compared in lowercase.
                        if (string.IsNullOrEmpty(m_QualityWithoutSpace))
                        {
                            m_QualityWithoutSpace = m_Quality;
                            m_QualityWithoutSpace = System.Text.RegularExpressions.Regex.Replace(m_Quality, "[ ]", "");
                        }
                        string m_sqaulity = m_QualityWithoutSpace.ToLower();
                        // A playlist with a single variant always yields that variant, whatever
                        // quality was asked for.
                        if (m_dictQuality.Count == 1 || m_sqaulity == sBestAvailable)
                        {
                            m_sneeddownloadres = m_shightestres;
                        }
                        else if (m_sqaulity == "8k" || m_sqaulity == "4k" || m_sqaulity == "highres" || m_sqaulity == "hd1080" || m_sqaulity == "hd720")
                        {
                            m_sneeddownloadres = m_shightestres;
                        }
                        else if (m_sqaulity == "large")
                        {
                            // With two variants, "large" maps to the higher one. With more, it
                            // takes the variant that is exactly 360 high, or the lowest one.
                            if (m_dictQuality.Count == 2)
                            {
                                m_sneeddownloadres = m_shightestres;
                            }
                            else
                            {
                                m_sneeddownloadres = m_dictQuality.ContainsKey("360") ? "360" : m_slowestres;
                            }
                        }
                        else
                        {
                            // Any other quality string, empty included, falls back to the shortest
                            // variant.
                            m_sneeddownloadres = m_slowestres;
                        }
                        // With no variants parsed, the key is still "0" or "5000", so this lookup
                        // throws and the outer catch reports the error.
                        string msurl = m_dictQuality[m_sneeddownloadres];
                        string mstreamurl = m_sbaseurl + "/" + msurl;
                        string[] msplittedsegment = GetStringFromUrl(mstreamurl, string.Empty).Split(new string[] { "\n" }, StringSplitOptions.None);
                        iTotalSegment = 0;
                        for (int i = 0; i < msplittedsegment.Length; i++)
                        {
                            string mstr = msplittedsegment[i];
                            if (!string.IsNullOrEmpty(mstr))
                            {
                                mstr = mstr.ToLower();
                                // For each #EXTINF tag, the line two below it is taken as the
                                // segment URI, not the line directly below. A tag too close to the
                                // end of the list makes the index run past the array, and the
                                // catch handles it.
                                if (mstr.StartsWith("#extinf"))
                                {
                                    i++;
                                    i++;
                                    string msegment = msplittedsegment[i];
                                    string msegmenturl = m_sbaseurl + "/" + msegment;
                                    m_segmentURL.Add(iTotalSegment, msegmenturl);
                                    iTotalSegment++;
                                }
                            }
                        }
                        // Afterwards iTotalSegment holds the last key instead of the count. Three
                        // segments leave it at 2.
                        iTotalSegment--;
                    }
                }

                if (m_segmentURL.Count > 0 || !string.IsNullOrEmpty(sDownloadUrl))
                {
                    // With no title found, the page URL itself is used as the title and then
                    // cleaned like a title.
                    if (string.IsNullOrEmpty(sVideoTitle))
                    {
                        sVideoTitle = m_Videourl;
                    }
                    if (!string.IsNullOrEmpty(sVideoTitle))
                    {
                        // Decode the url 
                        DownloadFileName = HttpUtility.HtmlDecode(sVideoTitle);
                        m_VideoTitle = sVideoTitle = DownloadFileName;

                        // Get a safe title to download the video
                        string invalid = new string(Path.GetInvalidFileNameChars());
                        // Removes every character the platform forbids in file names. On Windows,
                        // "News: Part 1" becomes "News Part 1". The unsanitised title is what is
                        // shown to the user.
                        DownloadFileName = Regex.Replace(DownloadFileName, "[" + Regex.Escape(invalid) + "]", "");
                    }
                    // The file always gets an .mp4 extension inside m_Location before
                    // GetUniqueFileName is applied.
                    DownloadFileName = Path.Combine(m_Location, DownloadFileName + ".mp4");
                    DownloadFileName = GetUniqueFileName(DownloadFileName);

                    if (!string.IsNullOrEmpty(sDownloadUrl))
                    {
                        m_DownloadUrl = sDownloadUrl;
                    }
                    else
                    {
                        m_DownloadUrl = "";
                    }

                    // When resuming with a file name already saved, that name is kept so the
                    // download continues into the same file. Otherwise the new name is stored in
                    // both fields.
                    if (!string.IsNullOrEmpty(m_DownloadFileName) & m_Resume)
                    {
                        m_FileName = m_DownloadFileName;
                    }
                    else
                    {
                        m_FileName = m_DownloadFileName = DownloadFileName;
                    }
                    m_VideoTitle = sVideoTitle;
                    // The order matters: the state is set and saved before the started event
                    // fires, and only then are the segments downloaded.
                    m_DownloadState = enumDownloadState.Downloading;
                    SaveDetail();
                    DownloadStartedHandler(this, sVideoTitle, m_ImagePath);
                    StartDownloadMultipartVideo(m_segmentURL);
                }
                else
                {
                    // Reached when the page yielded no segments. It reports the generic localized
                    // error, which DownloadErrorHandler may swap for a stored oErrorObj.
                    m_DownloadState = enumDownloadState.ErrorOccured;

                    System.Exception ex = new System.Exception(GetCultureSpecificResourceString("VideoDownload_ErrorOccured"));
                    DownloadErrorHandler(this, ex);
                }
            }
            catch (System.Exception ex)
            {
                // Exceptions here are logged, then the error state is set and the error event is
                // raised.
                oErrorLog.Write("StartDownloadbrighteon", ex.Message);
                m_DownloadState = enumDownloadState.ErrorOccured;
                System.Exception oEx = new System.Exception(GetCultureSpecificResourceString("VideoDownload_ErrorOccured"));
                DownloadErrorHandler(this, oEx);
            }
        }
        /// <summary>
        /// Sends sBody as a POST and returns the response body. It returns an empty string on any
        /// failure or when the response has no content type.
        /// </summary>
        private string PostStringToUrl(string sPath, string sBody, string sUserAgent, string sContentType)
        {
            string sReturn = string.Empty;
            HttpWebRequest oReq = null;
            HttpWebResponse oResp = null;
            try
            {
                // Create throws for a malformed URL. The general catch logs that and keeps it in
                // oErrorObj.
                oReq = (HttpWebRequest)HttpWebRequest.Create(sPath);
                oReq.Method = "POST";

                if (m_UseProxy)
                {
                    // Uses the configured proxy host and port. Setting Proxy to null otherwise
                    // bypasses any system proxy.
                    WebProxy proxy = new WebProxy(this.m_Address, this.m_Port);
                    oReq.Proxy = proxy;
                }
                else
                {
                    oReq.Proxy = null;
                }

                // Set User Agent
                if (!string.IsNullOrEmpty(sUserAgent))
                {
                    oReq.UserAgent = sUserAgent;
                }

                // Set Cookies
                if (this.oCookieContainerClassLevel != null)
                {
                    // Sharing the class-level container keeps cookies set by earlier requests and
                    // stores the new ones.
                    oReq.CookieContainer = this.oCookieContainerClassLevel;
                }

                oReq.AllowAutoRedirect = true;

                Program.DoNotUnEscape(oReq.Address);
                oReq.ContentType = sContentType;
                // StreamWriter on a stream writes UTF-8 without a byte order mark, so this byte
                // count matches the bytes written. A different encoding here would break the
                // declared length.
                oReq.ContentLength = Encoding.UTF8.GetByteCount(sBody);

                using (StreamWriter streamWriter = new StreamWriter(oReq.GetRequestStream()))
                {
                    streamWriter.Write(sBody);
                }

                oResp = (HttpWebResponse)oReq.GetResponse();
                if (oResp != null)
                {
                    if (oResp.ContentType != null)
                    {
                        // The response text is decoded with the system default code page, not with
                        // the charset the server sends.
                        StreamReader sr = new StreamReader(oResp.GetResponseStream(), System.Text.Encoding.Default);

                        sReturn = sr.ReadToEnd();

                        sr.DiscardBufferedData();
                        sr.Close();
                        sr.Dispose();
                    }
                }
            }
            catch (WebException webex)
            {
                // A failed HTTP status lands here. Its error body is read and thrown away, and
                // oErrorObj is not set, so DownloadErrorHandler cannot show this exception later.
                oErrorLog.Write("PostStringToUrl WebException:", webex.Message);
                if (webex.Response != null)
                {
                    StreamReader readerError = new StreamReader(webex.Response.GetResponseStream(), System.Text.Encoding.Default);
                    readerError.ReadToEnd();
                    readerError.DiscardBufferedData();
                    readerError.Close();
                    readerError.Dispose();
                }
            }
            catch (System.Exception oEx)
            {
                oErrorLog.Write("PostStringToUrl", oEx.Message);
                // Kept so that DownloadErrorHandler can report this exception in place of the
                // generic error message.
                this.oErrorObj = oEx;
            }
            finally
            {
                // Close everything.
                if (oResp != null)
                {
                    oResp.Close();
                }
                oResp = null;
                oReq = null;
            }
            return sReturn;
        }

        /// <summary>
        /// Posts the body like PostStringToUrl and also sends the X-Goog-Visitor-Id header.
        /// </summary>
        private string PostStringToUrlWithHeader(string sPath, string sBody, string sUserAgent, string sContentType, string sXGoogVisitor)
        {
            string sReturn = string.Empty;
            HttpWebRequest oReq = null;
            HttpWebResponse oResp = null;
            try
            {
                oReq = (HttpWebRequest)HttpWebRequest.Create(sPath);
                oReq.Method = "POST";

                if (m_UseProxy)
                {
                    WebProxy proxy = new WebProxy(this.m_Address, this.m_Port);
                    oReq.Proxy = proxy;
                }
                else
                {
                    oReq.Proxy = null;
                }

                // Set User Agent
                if (!string.IsNullOrEmpty(sUserAgent))
                {
                    oReq.UserAgent = sUserAgent;
                }

                // Set Cookies
                if (this.oCookieContainerClassLevel != null)
                {
                    oReq.CookieContainer = this.oCookieContainerClassLevel;
                }

                oReq.AllowAutoRedirect = true;

                Program.DoNotUnEscape(oReq.Address);
                oReq.ContentType = sContentType;
                oReq.ContentLength = Encoding.UTF8.GetByteCount(sBody);
                // Headers.Add throws if sXGoogVisitor holds characters not allowed in a header
                // value. The general catch then logs it and stores it in oErrorObj.
                oReq.Headers.Add("X-Goog-Visitor-Id", sXGoogVisitor);

                using (StreamWriter streamWriter = new StreamWriter(oReq.GetRequestStream()))
                {
                    streamWriter.Write(sBody);
                }

                oResp = (HttpWebResponse)oReq.GetResponse();
                if (oResp != null)
                {
                    if (oResp.ContentType != null)
                    {
                        StreamReader sr = new StreamReader(oResp.GetResponseStream(), System.Text.Encoding.Default);

                        sReturn = sr.ReadToEnd();

                        sr.DiscardBufferedData();
                        sr.Close();
                        sr.Dispose();
                    }
                }
            }
            catch (WebException webex)
            {
                oErrorLog.Write("PostStringToUrl WebException:", webex.Message);
                if (webex.Response != null)
                {
                    StreamReader readerError = new StreamReader(webex.Response.GetResponseStream(), System.Text.Encoding.Default);
                    readerError.ReadToEnd();
                    readerError.DiscardBufferedData();
                    readerError.Close();
                    readerError.Dispose();
                }
            }
            catch (System.Exception oEx)
            {
                oErrorLog.Write("PostStringToUrl", oEx.Message);
                this.oErrorObj = oEx;
            }
            finally
            {
                // Close everything.
                if (oResp != null)
                {
                    oResp.Close();
                }
                oResp = null;
                oReq = null;
            }
            return sReturn;
        }

        private delegate void delSetHtml();
        /// <summary>
        /// Signature for a callback that maps one string to another.
        /// </summary>
        private delegate string delGetSign(string sSig);

        /// <summary>
        /// Identifies the source site. The authentication-required event uses it to tell
        /// subscribers which site needs credentials.
        /// </summary>
        public enum enumWebsite
        {
            UnKnown,
            Youtube,
            Bing,
            Vimeo,
            DailyMotion,
            Metacafe,
            Facebook,
            Worldfloat,
            Veoh,
            Break,
            CollegeHumor,
            EHow,
            Imdb,
            Academicearth,
            Bliptv,
            Anitube,
            Blinkx,
            Yahoo,
            Flickr,
            Zerodollarmovies,
            Bambuser,
            S56,
            AdobeTv,
            DailyHaha,
            GameKings,
            FunnyOrDie,
            TheVideo,
            GodTube,
            SayMoveOrg,
            LemondeFr,
            Videofc2,
            PhotoBucket,
            Sohu,
            Liveleak,
            Littlethings,
            CyroSe,
            Youku,
            LiveStream,
            TwitchTV,
            BoxTV,
            IGN,
            PandoraTV,
            Rutube,
            videahu,
            fmoviespe,
            inspiretv,
            gardatec,
            dtube,
            bitchute,
            rutv,
            okru,
            rumble,
            usawatchdog,
            fastytd,
            brighteon
        }
        public enum enumScheduleType
        {
            None,
            Once,
            Daily,
            Weekly
        }
        /// <summary>
        /// Download lifecycle. This file sets Downloading and ErrorOccured, and
        /// ProgressChangedHandler stops reporting progress once the state is Completed or
        /// ErrorOccured.
        /// </summary>
        public enum enumDownloadState
        {
            NotStarted,
            Downloading,
            Paused,
            Stopped,
            Completed,
            ErrorOccured,
            Pending,
            ConvertVideo,
            ConversionError,
            ConversionStopped,
            Scheduled,
        }
        
        #region TempData
        /// <summary>
        /// Holds the URLs, user agent and tables together in one object. The string fields start
        /// empty and the tables stay null until assigned.
        /// </summary>
        public class TempDataForThread
        {
            public DataTable oTable;
            public String sUrl = string.Empty;
            public String sUserAgent = string.Empty;
            public String sDownloadUrl = string.Empty;
            public string sAlternateDownloadUrl = string.Empty;

            public DataTable oAudioTable;
            public DataTable oAlternateTable;
            public DataTable oAlternateAudioTable;
        }
        #endregion

        /// <summary>
        /// Retries only when the error handler was called and bRetryCountLeft is still true.
        /// DownloadErrorHandler clears that flag whenever a DownloadError subscriber exists, so
        /// such a report stops this retry.
        /// </summary>
        private void RetryDownload(bool bErrorHandlerCalled)
        {
            try
            {
                if (bErrorHandlerCalled && bRetryCountLeft)
                {
                    // A page URL means the whole video flow runs again. Without one, the direct
                    // file download is restarted instead.
                    if (!string.IsNullOrEmpty(this.Videourl))
                    {
                        DownloadVideo();
                    }
                    else
                    {
                        StartFileDownload();
                    }
                }
            }
            catch (System.Exception ex)
            {
                oErrorLog.Write("RetryDownload", ex.Message);
            }
        }

        /// <summary>
        /// Reports m_ErrorMessage as a download error after setting the retry counter to 10 and the
        /// state to ErrorOccured.
        /// </summary>
        public void AuthenticationFailed()
        {
            try
            {
                m_RetryCountForError = 10;
                System.Exception ex = new System.Exception(m_ErrorMessage);
                m_DownloadState = enumDownloadState.ErrorOccured;
                DownloadErrorHandler(this, ex);
            }
            catch (System.Exception ex)
            {
                oErrorLog.Write("AuthenticationFailed", ex.Message);
            }
        }

        #region Events
        public void DownloadStartedHandler(Object sender, String sTitle, String sImagePath)
        {
            try
            {
                // No started event is raised once the download is paused, cancelled or stopped,
                // even if this is called afterwards.
                if (m_Pause || m_Cancel || m_Stop)
                {
                    return;
                }
                if (DownloadStarted != null)
                {
                    // A subscriber that throws does not stop the download. The exception is only
                    // logged.
                    DownloadStarted(sender, sTitle, sImagePath);
                }
            }
            catch (System.Exception ex)
            {
                oErrorLog.Write("DownloadStartedHandler", ex.Message);
            }

        }

        public void QualityNotAvailableHandler(Object sender, DataTable oTable, ref string sSelectedQuality)
        {
            try
            {
                if (m_Pause || m_Cancel || m_Stop)
                {
                    return;
                }
                if (QualityNotAvailable != null)
                {
                    // Whatever the subscriber writes to sSelectedQuality flows back to this
                    // method's caller through the ref parameter.
                    QualityNotAvailable(sender, oTable, ref sSelectedQuality);
                }
            }
            catch (System.Exception ex)
            {
                oErrorLog.Write("QualityNotAvailableHandler", ex.Message);
            }
        }

        public void DownloadErrorHandler(Object sender, Exception oEx)
        {
            try
            {
                // On pause, cancel or stop, the stored exception is cleared and nothing is saved
                // or raised, so a later error does not pick up this stale one.
                if (m_Pause || m_Cancel || m_Stop)
                {
                    oErrorObj = null;
                    return;
                }
                if (DownloadError != null)
                {
                    // The generic message is a placeholder. When a real exception was stored
                    // earlier, for example by PostStringToUrl, that exception is reported in its
                    // place.
                    if (oEx.Message == GetCultureSpecificResourceString("VideoDownload_ErrorOccured") && oErrorObj != null)
                    {
                        oEx = oErrorObj;
                    }
                    // The type must be exactly WebException. Any web error whose message lacks
                    // "403" is replaced with the localized search error, so only 403 failures keep
                    // their own text. The swap runs after the placeholder swap, so a stored web
                    // error is also replaced.
                    if (oEx.GetType() == typeof(WebException) && !oEx.Message.Contains("403"))
                    {
                        oEx = new System.Exception(GetCultureSpecificResourceString("SearchVideo_Error"));
                    }
                    // Records that the site is not supported, so other code can tell this failure
                    // apart from an ordinary error.
                    if (oEx.Message == GetCultureSpecificResourceString("VideoDownload_NotSupported"))
                    {
                        bNotSupported = true;
                    }
                    // Raising the error ends the retries: RetryDownload does nothing while
                    // bRetryCountLeft is false.
                    bRetryCountLeft = false;
                    DownloadError(sender, oEx);
                    bErrorFromDoWork = false;
                }
                // Details are saved whether or not anyone subscribes, and oErrorObj is cleared so
                // it is used for one report only.
                SaveDetail();
                oErrorObj = null;
            }
            catch (System.Exception ex)
            {
                oErrorLog.Write("DownloadErrorHandler", ex.Message);
            }

        }

        public void CheckForMoreFilesHandler(Object sender, DataTable oTable, String sMainFileName)
        {
            try
            {
                // As with the other wrappers, nothing is raised once the download is paused,
                // cancelled or stopped.
                if (m_Pause || m_Cancel || m_Stop)
                {
                    return;
                }
                if (CheckForMoreFiles != null)
                {
                    CheckForMoreFiles(sender, oTable, sMainFileName);
                }
            }
            catch (System.Exception ex)
            {
                oErrorLog.Write("CheckForMoreFilesHandler", ex.Message);
            }
        }

        /// <summary>
        /// Not gated on pause, cancel or stop, so the cancelled notification still goes out after
        /// the download is stopped.
        /// </summary>
        public void CancelledHandler(Object sender, System.EventArgs e)
        {
            try
            {
                if (Cancelled != null)
                {
                    Cancelled(sender, e);
                }
            }
            catch (System.Exception ex)
            {
                oErrorLog.Write("CancelledHandler", ex.Message);
            }
        }

        /// <summary>
        /// Like the cancel wrapper, this one fires whatever the pause, cancel or stop flags say.
        /// </summary>
        public void CompleteHandler(Object sender, System.EventArgs e)
        {
            try
            {
                if (Complete != null)
                {
                    Complete(sender, e);
                }
            }
            catch (System.Exception ex)
            {
                oErrorLog.Write("CompleteHandler", ex.Message);
            }
        }

        public void ProgressChangedHandler(Object sender, ProgressChangedEventArgs e)
        {
            try
            {
                if (m_Pause || m_Cancel || m_Stop)
                {
                    return;
                }
                if (ProgressChanged != null)
                {
                    // Progress is dropped once the download has completed or failed, so a late
                    // progress report cannot follow the final state.
                    if (m_DownloadState != enumDownloadState.Completed && m_DownloadState != enumDownloadState.ErrorOccured)
                    {
                        ProgressChanged(sender, e);
                    }
                }
            }
            catch (System.Exception ex)
            {
                oErrorLog.Write("ProgressChangedHandler", ex.Message);
            }
        }

        public void UpdateStatusHandler(Object sender)
        {
            try
            {
                if (m_Pause || m_Cancel || m_Stop)
                {
                    return;
                }
                if (UpdateStatus != null)
                {
                    // Always passes this instance as the sender, whatever sender was supplied.
                    UpdateStatus(this);
                }
            }
            catch (System.Exception ex)
            {
                oErrorLog.Write("UpdateStatusHandler", ex.Message);
            }
        }
        #endregion

        #region Resource Methods
        /// <summary>
        /// Looks the id up in the instance's culture and returns an empty string if the lookup
        /// throws. A missing key makes ResourceManager.GetString return null, so callers can get
        /// null as well.
        /// </summary>
        public string GetCultureSpecificResourceString(String sResourceId)
        {
            String sValue = string.Empty;
            try
            {
                sValue = YouTubeDownloader.Properties.Resources.ResourceManager.GetString(sResourceId, this.oCultureInfo);
            }
            catch (System.Exception)
            {
            }
            return sValue;
        }
        #endregion
    }
}
