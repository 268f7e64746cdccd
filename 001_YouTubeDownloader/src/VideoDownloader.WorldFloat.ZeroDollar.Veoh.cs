/*
 * Turns a page link from one of three sites into a download. Two of the paths read a YouTube video
 * id from the link or from the page's first iframe and pass a watch URL to StartDownloadYoutube.
 * The third path fetches the page, reads a JSON detail object and meta tags, and puts up to three
 * candidate URLs into oTable. It then picks one by m_QualityWithoutSpace, sets the file fields and
 * calls Start. Every path shares strSource, m_DownloadState and the error handlers, setting the
 * state to ErrorOccured before it reports a failure.
 */
using System;
using System.IO;
using System.Net;
using System.Runtime;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace YouTubeDownloader
{
    public partial class VideoDownloader
    {
        /// <summary>
        /// Fills the two ref strings from the "progressive" entry of a decoded data table, which
        /// may be a list of tables or a single table. In each table the key ending "_no_ratelimit"
        /// wins over the plain "hd_src" or "sd_src" key. In a list, a later item that has a key
        /// overwrites what an earlier item gave, so the last item with a URL decides. When no key
        /// is found, the ref values stay as the caller passed them.
        /// </summary>
        private void ParseFacebookVideoDataList(System.Collections.Hashtable oVideoDataHashTable, ref string sHighQualUrl, ref string sNormalUrl)
        {
            try
            {
                if (oVideoDataHashTable.ContainsKey("progressive") && oVideoDataHashTable["progressive"] != null)
                {
                    object oProgressive = oVideoDataHashTable["progressive"];
                    // A list is walked item by item. Any other value is cast to a single
                    // Hashtable, and a value of another type throws into the catch below.
                    if (oProgressive.GetType() == typeof(System.Collections.ArrayList))
                    {
                        // The foreach casts each element to Hashtable, so a non-table element
                        // throws into the catch. A null element passes the cast, which is why it
                        // is checked next.
                        foreach (System.Collections.Hashtable oArrayItem in (System.Collections.ArrayList)oVideoDataHashTable["progressive"])
                        {
                            if (oArrayItem != null)
                            {
                                if (oArrayItem.ContainsKey("hd_src_no_ratelimit") && oArrayItem["hd_src_no_ratelimit"] != null)
                                {
                                    sHighQualUrl = Convert.ToString(oArrayItem["hd_src_no_ratelimit"]);
                                }
                                else if (oArrayItem.ContainsKey("hd_src") && oArrayItem["hd_src"] != null)
                                {
                                    sHighQualUrl = Convert.ToString(oArrayItem["hd_src"]);
                                }

                                if (oArrayItem.ContainsKey("sd_src_no_ratelimit") && oArrayItem["sd_src_no_ratelimit"] != null)
                                {
                                    sNormalUrl = Convert.ToString(oArrayItem["sd_src_no_ratelimit"]);
                                }
                                else if (oArrayItem.ContainsKey("sd_src") && oArrayItem["sd_src"] != null)
                                {
                                    sNormalUrl = Convert.ToString(oArrayItem["sd_src"]);
                                }
                            }
                        }
                    }
                    else
                    {
                        System.Collections.Hashtable oArrayItem = (System.Collections.Hashtable)oProgressive;
                        if (oArrayItem != null)
                        {
                            if (oArrayItem.ContainsKey("hd_src_no_ratelimit") && oArrayItem["hd_src_no_ratelimit"] != null)
                            {
                                sHighQualUrl = Convert.ToString(oArrayItem["hd_src_no_ratelimit"]);
                            }
                            else if (oArrayItem.ContainsKey("hd_src") && oArrayItem["hd_src"] != null)
                            {
                                sHighQualUrl = Convert.ToString(oArrayItem["hd_src"]);
                            }

                            if (oArrayItem.ContainsKey("sd_src_no_ratelimit") && oArrayItem["sd_src_no_ratelimit"] != null)
                            {
                                sNormalUrl = Convert.ToString(oArrayItem["sd_src_no_ratelimit"]);
                            }
                            else if (oArrayItem.ContainsKey("sd_src") && oArrayItem["sd_src"] != null)
                            {
                                sNormalUrl = Convert.ToString(oArrayItem["sd_src"]);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception text goes only to the log. The user gets the generic localized
                // message, and SaveDetail is not called on this path.
                oErrorLog.Write("ParseFacebookVideoDataList", ex.Message);
                m_DownloadState = enumDownloadState.ErrorOccured;
                Exception oEx = new Exception(GetCultureSpecificResourceString("VideoDownload_ErrorOccured"));
                DownloadErrorHandler(this, oEx);
            }
        }

        /// <summary>
        /// Takes everything after "view/" up to the end of m_Videourl as a YouTube id and starts
        /// that download; for ".../view/abc123" the id is "abc123". The lazy group still runs to
        /// the end because the pattern is anchored with "$".
        /// </summary>
        private void StartDownloadWorldFloat()
        {
            // When ShouldContinue is false the method returns at once, with no error reported.
            if (!ShouldContinue())
            {
                return;
            }

            try
            {
                string sVideoID = string.Empty;
                string sVideoIdPattern = "view/(.*?)$";
                Match oIdMatch = Regex.Match(m_Videourl, sVideoIdPattern, RegexOptions.IgnoreCase);
                if (oIdMatch != null && !string.IsNullOrEmpty(oIdMatch.Value) && oIdMatch.Groups.Count > 1)
                {
                    sVideoID = oIdMatch.Groups[1].Value;
                }

                string sVideoUrlToDownload = @"https://www.youtube.com/watch?v=" + sVideoID;
                StartDownloadYoutube(sVideoUrlToDownload);
            }
            catch (Exception ex)
            {
                oErrorLog.Write("StartDownloadWorldFloat", ex.Message);
                m_DownloadState = enumDownloadState.ErrorOccured;
                DownloadErrorHandler(this, ex);
                SaveDetail();
            }
        }

        private void StartDownloadZeroDollar()
        {
            if (!ShouldContinue())
            {
                return;
            }

            // strSource is a field shared with the other site parsers, so it is cleared before
            // this page is read.
            strSource = string.Empty;
            HttpWebResponse oPageWebResponse = null;
            try
            {
                HttpWebRequest oPageWebRequest = null;
                oPageWebRequest = (HttpWebRequest)HttpWebRequest.Create(m_Videourl);
                oPageWebRequest.UserAgent = "Mozilla/5.0";
                if (m_UseProxy)
                {
                    WebProxy oWebProxy = new WebProxy(m_Address, m_Port);
                    oPageWebRequest.Proxy = oWebProxy;
                }
                else
                {
                    // A null Proxy sends the request directly and skips the system proxy setting.
                    oPageWebRequest.Proxy = null;
                }
                Program.DoNotUnEscape(oPageWebRequest.Address);
                oPageWebResponse = (HttpWebResponse)oPageWebRequest.GetResponse();
                StreamReader sr = new StreamReader(oPageWebResponse.GetResponseStream(), System.Text.Encoding.Default);
                strSource = sr.ReadToEnd();
            }
            catch (WebException oWebException)
            {
                // An HTTP error status still carries a response, and its body is read as the page
                // and parsed like any other. Only a failure with no response at all, such as a
                // connection that cannot be made, ends the download here.
                oPageWebResponse = (HttpWebResponse)oWebException.Response;
                if (oPageWebResponse == null)
                {
                    oErrorLog.Write("StartDownloadZeroDollar|DownloadString", oWebException.Message);
                    m_DownloadState = enumDownloadState.ErrorOccured;
                    DownloadErrorHandler(this, oWebException);
                    SaveDetail();
                    return;
                }
                StreamReader sr = new StreamReader(oPageWebResponse.GetResponseStream(), System.Text.Encoding.Default);
                strSource = sr.ReadToEnd();
            }
            catch (Exception ex)
            {
                oErrorLog.Write("StartDownloadZeroDollar|DownloadString", ex.Message);
                m_DownloadState = enumDownloadState.ErrorOccured;
                DownloadErrorHandler(this, ex);
                SaveDetail();
                return;
            }
            try
            {
                if (!string.IsNullOrEmpty(strSource))
                {
                    string sVideoID = string.Empty;
                    // Without Singleline, "." does not cross line breaks, so the opening tag and
                    // its closing "</iframe>" must sit on one line for the match to succeed.
                    string sIFramePattern = @"<iframe.*?src=""(.*?)"".*?></iframe>";
                    Match oIFrameMatch = Regex.Match(strSource, sIFramePattern, RegexOptions.IgnoreCase);
                    if (oIFrameMatch != null && !string.IsNullOrEmpty(oIFrameMatch.Value) && oIFrameMatch.Groups.Count > 1)
                    {
                        string sIFrameUrl = oIFrameMatch.Groups[1].Value;
                        if (!string.IsNullOrEmpty(sIFrameUrl))
                        {
                            // The group stops at the first "?" or at the end of the src, so query
                            // parameters never become part of the id.
                            string sVideoIdPattern = @"embed/(.*?)(\?|$)";
                            Match oIdMatch = Regex.Match(sIFrameUrl, sVideoIdPattern, RegexOptions.IgnoreCase);
                            if (oIdMatch != null && !string.IsNullOrEmpty(oIdMatch.Value) && oIdMatch.Groups.Count > 1)
                            {
                                sVideoID = oIdMatch.Groups[1].Value;
                            }
                        }
                    }

                    if (!string.IsNullOrEmpty(sVideoID))
                    {
                        string sVideoUrlToDownload = @"https://www.youtube.com/watch?v=" + sVideoID;
                        StartDownloadYoutube(sVideoUrlToDownload);
                    }
                    else
                    {
                        // A page without a usable iframe id reports the generic error without
                        // logging it or calling SaveDetail.
                        m_DownloadState = enumDownloadState.ErrorOccured;
                        Exception oEx = new Exception(GetCultureSpecificResourceString("VideoDownload_ErrorOccured"));
                        DownloadErrorHandler(this, oEx);
                    }
                }
                else
                {
                    m_DownloadState = enumDownloadState.ErrorOccured;
                    Exception oEx = new Exception(GetCultureSpecificResourceString("VideoDownload_ErrorOccured"));
                    DownloadErrorHandler(this, oEx);
                }
            }
            catch (Exception ex)
            {
                oErrorLog.Write("StartDownloadZeroDollar", ex.Message);
                m_DownloadState = enumDownloadState.ErrorOccured;
                DownloadErrorHandler(this, ex);
                SaveDetail();
            }
        }

        /// <summary>
        /// Uses the link the downloader was created with.
        /// </summary>
        private void StartDownloadVeoh()
        {
            StartDownloadVeoh(m_Videourl);
        }

        /// <summary>
        /// Downloads one Veoh-style page: fetch, parse the candidate URLs, title and image, choose
        /// a quality, then hand over to Start. Parse failures are reported through
        /// DownloadErrorHandler, and fetch failures also call SaveDetail.
        /// </summary>
        private void StartDownloadVeoh(string sVideoUrl)
        {
            if (!ShouldContinue())
            {
                return;
            }

            string sHighQualUrl = string.Empty;
            string sMedQualUrl = string.Empty;
            string sLowQualUrl = string.Empty;
            string sFileName = string.Empty;
            // A fresh container per call holds any cookies the server sets while answering this
            // page request.
            System.Net.CookieContainer objCookieContainer = new System.Net.CookieContainer();
            try
            {
                HttpWebRequest oPageWebRequest = null;
                HttpWebResponse oPageWebResponse = null;
                oPageWebRequest = (HttpWebRequest)HttpWebRequest.Create(sVideoUrl);
                oPageWebRequest.UserAgent = "Mozilla/5.0 (Windows NT 10.0; Win64; x64; rv:81.0) Gecko/20100101 Firefox/81.0";
                if (m_UseProxy)
                {
                    WebProxy oWebProxy = new WebProxy(m_Address, m_Port);
                    oPageWebRequest.Proxy = oWebProxy;
                }
                else
                {
                    oPageWebRequest.Proxy = null;
                }
                oPageWebRequest.CookieContainer = objCookieContainer;
                Program.DoNotUnEscape(oPageWebRequest.Address);
                oPageWebResponse = (HttpWebResponse)oPageWebRequest.GetResponse();
                StreamReader sr = new StreamReader(oPageWebResponse.GetResponseStream(), System.Text.Encoding.Default);
                strSource = sr.ReadToEnd();
            }
            catch (Exception ex)
            {
                oErrorLog.Write("StartDownloadVeoh|DownloadString", ex.Message);
                m_DownloadState = enumDownloadState.ErrorOccured;
                DownloadErrorHandler(this, ex);
                SaveDetail();
                return;
            }
            try
            {
                // A state already marked as failed stops processing here without a second report.
                if (m_DownloadState == enumDownloadState.ErrorOccured)
                {
                    return;
                }

                // The title starts empty, so the meta-tag lookup below always runs.
                string sVideoTitle = string.Empty;
                // Captures the object body between "'{" and "}';". Singleline lets it span line
                // breaks. For "__watch.videoDetailsJSON = '{"a":1}';" the group is "\"a\":1".
                string sDetailObjectPattern = @"__watch\.videoDetailsJSON[ ]{0,}=[ ]{0,}'{(.*?)}';";
                Match oDataRegexMatch = Regex.Match(strSource, sDetailObjectPattern, RegexOptions.IgnoreCase | RegexOptions.Singleline);
                if (oDataRegexMatch != null && !string.IsNullOrEmpty(oDataRegexMatch.Value) && oDataRegexMatch.Groups.Count > 1)
                {
                    string sJSONText = oDataRegexMatch.Groups[1].Value;
                    if (!string.IsNullOrEmpty(sJSONText))
                    {
                        // The pattern consumed the outer braces, so they are restored. The
                        // captured "\"a\":1" becomes "{\"a\":1}" before decoding.
                        sJSONText = "{" + sJSONText + "}";

                        // DecodedUrl is applied to the whole JSON text first. The result is cast
                        // to Hashtable, so a top-level value that is not an object makes the cast
                        // or the Count check throw, and the outer catch reports it.
                        System.Collections.Hashtable oDataHashtable = (System.Collections.Hashtable)cJson.JsonDecode(DecodedUrl(sJSONText));
                        if (oDataHashtable.Count > 0)
                        {
                            //Get Download URLs based on request
                            if (oDataHashtable.ContainsKey("fullPreviewHashHighPath") && oDataHashtable["fullPreviewHashHighPath"] != null)
                            {
                                sHighQualUrl = Convert.ToString(oDataHashtable["fullPreviewHashHighPath"]);
                            }

                            if (oDataHashtable.ContainsKey("previewUrl") && oDataHashtable["previewUrl"] != null)
                            {
                                sMedQualUrl = Convert.ToString(oDataHashtable["previewUrl"]);
                            }

                            if (oDataHashtable.ContainsKey("fullPreviewHashLowPath") && oDataHashtable["fullPreviewHashLowPath"] != null)
                            {
                                sLowQualUrl = Convert.ToString(oDataHashtable["fullPreviewHashLowPath"]);
                            }
                        }
                    }
                }

                if (string.IsNullOrEmpty(sVideoTitle))
                {
                    //Get Video Title
                    string sPattern = "<meta name=\"title\" content=\"(.*?)\"[ ]{0,}>";
                    Match matchData = Regex.Match(strSource, sPattern, RegexOptions.IgnoreCase);
                    if (matchData != null && !string.IsNullOrEmpty(matchData.Value) && matchData.Groups.Count > 1)
                    {
                        sVideoTitle = matchData.Groups[1].Value;
                        sVideoTitle = DecodedUrl(sVideoTitle);
                        sVideoTitle = sVideoTitle.Replace("|", string.Empty);
                        sVideoTitle = sVideoTitle.Trim();
                    }

                    if (string.IsNullOrEmpty(sVideoTitle))
                    {
                        sPattern = "<meta name=\"og:title\" content=\"(.*?)\"[ ]{0,}>";
                        matchData = Regex.Match(strSource, sPattern, RegexOptions.IgnoreCase);
                        if (matchData != null && !string.IsNullOrEmpty(matchData.Value) && matchData.Groups.Count > 1)
                        {
                            sVideoTitle = matchData.Groups[1].Value;
                            sVideoTitle = DecodedUrl(sVideoTitle);
                            sVideoTitle = sVideoTitle.Replace("|", string.Empty);
                            sVideoTitle = sVideoTitle.Trim();
                        }
                    }
                }

                //Get Image Path
                Match matchImageRegex = matchImageRegex = Regex.Match(strSource, "<meta\\ (property|name)=\"og:image\"\\ content=\"(.*?)\"", RegexOptions.IgnoreCase);
                if (matchImageRegex != null && !string.IsNullOrEmpty(matchImageRegex.Value) && matchImageRegex.Groups.Count > 2)
                {
                    m_ImagePath = matchImageRegex.Groups[2].ToString();
                }

                if (!string.IsNullOrEmpty(sVideoTitle))
                {
                    // The title's bytes in Encoding.Default, the encoding the page was read with,
                    // are decoded again as UTF-8. This way, a UTF-8 page read through a
                    // single-byte code page gets its multi-byte characters back. The result is
                    // then HTML-decoded and kept as m_VideoTitle.
                    byte[] aBytes = System.Text.Encoding.Default.GetBytes(sVideoTitle);
                    sVideoTitle = System.Text.Encoding.UTF8.GetString(aBytes);
                    sFileName = System.Web.HttpUtility.HtmlDecode(sVideoTitle);
                    m_VideoTitle = sVideoTitle = sFileName;
                    // Characters not allowed in file names are removed only from the file name;
                    // m_VideoTitle keeps them. For example, "a/b:c" becomes "abc".
                    string sInvalidChars = new string(System.IO.Path.GetInvalidFileNameChars());
                    sFileName = System.Text.RegularExpressions.Regex.Replace(sFileName, "[" + System.Text.RegularExpressions.Regex.Escape(sInvalidChars) + "]", "");
                }

                if (!string.IsNullOrEmpty(sHighQualUrl))
                {
                    // Each row holds the URL, the extension without a dot, the quality name and
                    // the height in pixels, in that column order, which the selection below reads
                    // by index.
                    oTable.Rows.Add(sHighQualUrl, "mp4", "large", 480);
                }

                if (!string.IsNullOrEmpty(sMedQualUrl))
                {
                    oTable.Rows.Add(sMedQualUrl, "mp4", "medium", 360);
                }

                if (!string.IsNullOrEmpty(sLowQualUrl))
                {
                    oTable.Rows.Add(sLowQualUrl, "mp4", "small", 240);
                }

                if (oTable.Rows.Count > 0)
                {
                    // When no quality was given in spaced-free form, it is derived from m_Quality
                    // with spaces removed; for example, "hd 720" becomes "hd720".
                    if (string.IsNullOrEmpty(m_QualityWithoutSpace))
                    {
                        m_QualityWithoutSpace = m_Quality;
                        m_QualityWithoutSpace = Regex.Replace(m_Quality, "[ ]", "");
                    }
                    string sDownloadUrl = string.Empty;
                    string sExtension = string.Empty;
                    if (oTable != null && oTable.Rows.Count > 0)
                    {
                        // With a single row, that row is taken whatever was requested.
                        // m_QualityWithoutSpace is overwritten with the row's quality name, so the
                        // file name shows what was really downloaded.
                        if (oTable.Rows.Count == 1)
                        {
                            sDownloadUrl = Convert.ToString(oTable.Rows[0].ItemArray[0]);
                            m_QualityWithoutSpace = Convert.ToString(oTable.Rows[0].ItemArray[2]);
                            sExtension = @"." + Convert.ToString(oTable.Rows[0].ItemArray[1]);
                        }
                        else
                        {
                            string sQuality = m_QualityWithoutSpace.ToLower();
                            // Every request from "8k" down to "large" maps to the "large" row, the
                            // highest this page offers. Any other value is looked up as given.
                            if (sQuality == "8k" || sQuality == "4k" || sQuality == "highres" || sQuality == "hd1080" || sQuality == "hd720" || sQuality == "large")
                            {
                                sDownloadUrl = GetDownloadUrl(oTable, "large", ref sExtension);
                            }
                            else
                            {
                                sDownloadUrl = GetDownloadUrl(oTable, m_QualityWithoutSpace, ref sExtension);
                            }
                        }
                    }

                    // When no row matches and a handler is subscribed, QualityNotAvailableHandler
                    // receives the table and may change the quality through the ref. Spaces are
                    // then removed and the lookup runs again.
                    if (string.IsNullOrEmpty(sDownloadUrl) && QualityNotAvailable != null)
                    {
                        if (oTable != null && oTable.Rows.Count > 0)
                        {
                            QualityNotAvailableHandler(this, oTable, ref m_QualityWithoutSpace);
                            m_QualityWithoutSpace = Regex.Replace(m_QualityWithoutSpace, "[ ]", "");
                            sDownloadUrl = GetDownloadUrl(oTable, m_QualityWithoutSpace, ref sExtension);
                        }
                        else
                        {
                            m_DownloadState = enumDownloadState.ErrorOccured;
                            Exception oEx = new Exception(GetCultureSpecificResourceString("VideoDownload_ErrorOccured"));
                            DownloadErrorHandler(this, oEx);
                            return;
                        }
                    }

                    // Still no URL, either because no handler is subscribed or because the new
                    // choice did not match, so the download fails with the generic message.
                    if (string.IsNullOrEmpty(sDownloadUrl))
                    {
                        m_DownloadState = enumDownloadState.ErrorOccured;
                        Exception oEx = new Exception(GetCultureSpecificResourceString("VideoDownload_ErrorOccured"));
                        DownloadErrorHandler(this, oEx);
                        return;
                    }

                    // Builds location, title, "_", quality and extension into one path. With one
                    // "small" row, "C:\Videos" and the title "My Clip" give "C:\Videos\My
                    // Clip_small.mp4". GetUniqueFileName then decides the final name.
                    sFileName = Path.Combine(m_Location, sFileName + "_" + m_QualityWithoutSpace + sExtension);
                    sFileName = GetUniqueFileName(sFileName);
                    m_DownloadUrl = sDownloadUrl;
                    // The non-short-circuit "&" evaluates both operands. When resuming with a
                    // saved file name, that file is kept so the download continues into it;
                    // otherwise the new name is stored in both fields.
                    if (!string.IsNullOrEmpty(m_DownloadFileName) & m_Resume)
                    {
                        m_FileName = m_DownloadFileName;
                    }
                    else
                    {
                        m_FileName = m_DownloadFileName = sFileName;
                    }
                    m_VideoTitle = sVideoTitle;
                    // The URL, file name, title and state are all set before SaveDetail stores
                    // them, before the started event is raised, and before Start begins the
                    // transfer.
                    m_DownloadState = enumDownloadState.Downloading;
                    SaveDetail();
                    DownloadStartedHandler(this, sVideoTitle, m_ImagePath);
                    Start();
                }
                else
                {
                    // No candidate URL was found on the page, so the download fails with the
                    // generic message.
                    m_DownloadState = enumDownloadState.ErrorOccured;
                    Exception oEx = new Exception(GetCultureSpecificResourceString("VideoDownload_ErrorOccured"));
                    DownloadErrorHandler(this, oEx);
                }
            }
            catch (Exception ex)
            {
                // Failures here are logged and reported as a download error.
                oErrorLog.Write("StartDownloadVeoh", ex.Message);
                // SaveDetail is not called here, unlike after a fetch failure.
                m_DownloadState = enumDownloadState.ErrorOccured;
                DownloadErrorHandler(this, ex);
            }
        }
    }
}
