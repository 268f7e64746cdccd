/*
 * Pulls data out of YouTube watch-page text with regular expressions. Two helpers return the first
 * capture group of a match, one of them URL-decoding the input first. checkforyoutubeerrormessage
 * scans the page text held in strSource: HTML age-gate and unavailable blocks, plus the embedded
 * ytInitialPlayerResponse JSON. From these it builds a readable error message and sets the login
 * and restriction flags, including the shared bRestricted field. GetUrlFromYoutube1 splits a
 * URL-encoded stream map into per-format URL, extension and quality, and appends a row to oTable
 * for each quality found in oResolutionValue. Exceptions are logged to oErrorLog rather than
 * thrown; only the stream parser also flags the download as failed.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Text.RegularExpressions;
using System.Web;
using System.Management;
namespace YouTubeDownloader
{
    public partial class VideoDownloader
    {
        /// <summary>
        /// Returns group 1 of the first case-insensitive match, or an empty string when nothing
        /// matches or the regex throws. For example, source "v=abc&amp;t=1" with pattern
        /// "v=(.*?)&amp;" gives "abc". Errors are logged and swallowed, so a bad pattern looks the
        /// same to the caller as a miss.
        /// </summary>
        private string GetMatchedValue(string sSource, string sPattern)
        {
            string strMatch = string.Empty;
            try
            {
                MatchCollection mc = Regex.Matches(sSource, sPattern, RegexOptions.IgnoreCase);
                // Only the first match is used; any later matches in the collection are ignored.
                if (mc != null && mc.Count > 0)
                {
                    Match m = (Match)mc[0];
                    // Groups.Count above one means the pattern defines a capture group; a pattern
                    // with no group returns empty even when it matches.
                    if (m != null && !string.IsNullOrEmpty(m.Value) && m.Groups.Count > 1)
                    {
                        strMatch = m.Groups[1].Value;
                    }
                }
            }
            catch (Exception ex)
            {
                oErrorLog.Write("GetMatchedValue", ex.Message);
            }
            return strMatch;
        }
        /// <summary>
        /// Works like GetMatchedValue, but the source is URL-decoded before matching, so "%3D" in
        /// the input is matched as "=". A null or empty source skips the decode and goes straight
        /// to the match.
        /// </summary>
        private string GetMatchedValueDecodestring(string sSource, string sPattern)
        {
            string strMatch = string.Empty;
            try
            {
                if (!string.IsNullOrEmpty(sSource))
                {
                    sSource = System.Web.HttpUtility.UrlDecode(sSource);
                }
                MatchCollection mc = Regex.Matches(sSource, sPattern, RegexOptions.IgnoreCase);
                if (mc != null && mc.Count > 0)
                {
                    Match m = (Match)mc[0];
                    if (m != null && !string.IsNullOrEmpty(m.Value) && m.Groups.Count > 1)
                    {
                        strMatch = m.Groups[1].Value;
                    }
                }
            }
            catch (Exception ex)
            {
                oErrorLog.Write("GetMatchedValueDecodestring", ex.Message);
            }
            return strMatch;
        }
        /// <summary>
        /// Reads the page text in the strSource field, not the sSource argument, and tries several
        /// page layouts in order until one yields a message. sErrorMessage is passed by ref, so a
        /// run-based message appends to whatever text the caller passed in. The method returns
        /// whether a message was recognised; sErrorMessage can be set even when it returns false.
        /// </summary>
        private bool checkforyoutubeerrormessage(string sSource, ref string sErrorMessage, ref bool bRequireLogin)
        {
            bool bMessageFound = false;
            try
            {
                // Age-gate layout: takes the first paragraph after the age-gate container.
                // Singleline lets ".*?" cross line breaks in the HTML.
                string pattern = "id=\"watch7-player-age-gate-content\".*?<p>(.*?)</p>";
                Match m = Regex.Match(strSource, pattern, RegexOptions.IgnoreCase | RegexOptions.Singleline);
                if (m != null && !string.IsNullOrEmpty(m.Value) && m.Groups.Count > 1)
                {
                    sErrorMessage = m.Groups[1].Value;
                    bMessageFound = true;
                    bRequireLogin = true;
                    bRestricted = true;
                }
                if(!bMessageFound)
                {
                    pattern = "window\\[\"ytInitialPlayerResponse\"\\]\\ =\\ (.*?)};";
                    m = Regex.Match(strSource, pattern, RegexOptions.IgnoreCase | RegexOptions.Singleline);
                    bool bAddleadingBrace = false;
                    if (m == null || string.IsNullOrEmpty(m.Value))
                    {
                        // In this fallback the opening "{" sits outside the capture group, so
                        // bAddleadingBrace restores it. For example, `ytInitialPlayerResponse =
                        // {"a":1};` captures `"a":1`, which becomes `"a":1}` and then `{"a":1}`.
                        pattern = "ytInitialPlayerResponse = {(.*?)};";
                        m = Regex.Match(strSource, pattern, RegexOptions.IgnoreCase | RegexOptions.Singleline);
                        bAddleadingBrace = true;
                    }
                    if (m != null && !string.IsNullOrEmpty(m.Value) && m.Groups.Count > 1)
                    {
                        string strPlayerResponse = m.Groups[1].Value;
                        strPlayerResponse = strPlayerResponse + "}";
                        if (bAddleadingBrace)
                        {
                            strPlayerResponse = "{" + strPlayerResponse;
                        }
                        // The casts below expect decoded JSON objects as Hashtable and arrays as
                        // ArrayList. A result of another shape throws, and the exception is caught
                        // at the end of the method.
                        Object oPlayerResponse = cJson.JsonDecode(strPlayerResponse);
                        if (oPlayerResponse != null)
                        {
                            Hashtable htPlayerResponse = (Hashtable)oPlayerResponse;
                            if (htPlayerResponse.ContainsKey("playabilityStatus") && htPlayerResponse["playabilityStatus"]!=null)
                            {
                                Hashtable htPlayabilityStatus = (Hashtable)htPlayerResponse["playabilityStatus"];
                                // An age-gate reason of 1 sets the flags but adds no text, so the
                                // method can return true with an empty sErrorMessage.
                                if (htPlayabilityStatus.ContainsKey("desktopLegacyAgeGateReason") && htPlayabilityStatus["desktopLegacyAgeGateReason"] != null && Convert.ToInt32(htPlayabilityStatus["desktopLegacyAgeGateReason"]) == 1)
                                {
                                    bMessageFound = true;
                                    bRequireLogin = true;
                                    bRestricted = true;
                                }
                                if (htPlayabilityStatus.ContainsKey("errorScreen") && htPlayabilityStatus["errorScreen"] != null)
                                {
                                    Hashtable htErrorScreen = (Hashtable)htPlayabilityStatus["errorScreen"];
                                    if (htErrorScreen.ContainsKey("playerErrorMessageRenderer") && htErrorScreen["playerErrorMessageRenderer"] != null)
                                    {
                                        Hashtable htplayerErrorMessageRenderer = (Hashtable)htErrorScreen["playerErrorMessageRenderer"];
                                        // subreason is checked before reason; reason is read only
                                        // when subreason is missing or null.
                                        if (htplayerErrorMessageRenderer.ContainsKey("subreason") && htplayerErrorMessageRenderer["subreason"] != null)
                                        {
                                            Hashtable htsubreason = (Hashtable)htplayerErrorMessageRenderer["subreason"];
                                            // A "runs" array is joined by appending each run's
                                            // text in order, while simpleText replaces the message
                                            // outright.
                                            if (htsubreason.ContainsKey("runs") && htsubreason["runs"] != null)
                                            {
                                                ArrayList alruns = (ArrayList)htsubreason["runs"];
                                                for (int irunsindex = 0; irunsindex < alruns.Count; irunsindex++)
                                                {
                                                    Hashtable htrunstext = (Hashtable)alruns[irunsindex];
                                                    if (htrunstext.ContainsKey("text") && htrunstext["text"] != null)
                                                    {
                                                        sErrorMessage = sErrorMessage + Convert.ToString(htrunstext["text"]);
                                                        bMessageFound = true;
                                                    }
                                                }
                                            }
                                            else if (htsubreason.ContainsKey("simpleText") && htsubreason["simpleText"] != null)
                                            {
                                                sErrorMessage = Convert.ToString(htsubreason["simpleText"]);
                                                bMessageFound = true;
                                            }
                                        }
                                        else if (htplayerErrorMessageRenderer.ContainsKey("reason") && htplayerErrorMessageRenderer["reason"] != null)
                                        {
                                            Hashtable htreason = (Hashtable)htplayerErrorMessageRenderer["reason"];
                                            if (htreason.ContainsKey("runs") && htreason["runs"] != null)
                                            {
                                                ArrayList alruns = (ArrayList)htreason["runs"];
                                                for (int irunsindex = 0; irunsindex < alruns.Count; irunsindex++)
                                                {
                                                    Hashtable htrunstext = (Hashtable)alruns[irunsindex];
                                                    if (htrunstext.ContainsKey("text") && htrunstext["text"] != null)
                                                    {
                                                        sErrorMessage = sErrorMessage + Convert.ToString(htrunstext["text"]);
                                                        bMessageFound = true;
                                                    }
                                                }
                                            }
                                            else if (htreason.ContainsKey("simpleText") && htreason["simpleText"] != null)
                                            {
                                                sErrorMessage = Convert.ToString(htreason["simpleText"]);
                                                bMessageFound = true;
                                            }
                                        }
                                    }
                                }

                            }
                        }
                    }
                }
                // HTML fallback for pages whose player response gave no message. It reads the
                // "unavailable-message" heading and its submessage block.
                if (!bMessageFound)
                {
                    pattern = "id=\"unavailable-message\".*?>(.*?)</h1>";
                    m = Regex.Match(strSource, pattern, RegexOptions.IgnoreCase | RegexOptions.Singleline);
                    if (m != null && !string.IsNullOrEmpty(m.Value))
                    {
                        if (m.Groups.Count > 1)
                        {
                            sErrorMessage = m.Groups[1].Value;
                            if (!string.IsNullOrEmpty(sErrorMessage))
                            {
                                sErrorMessage = sErrorMessage.Trim();
                            }
                            pattern = "id=\"unavailable-submessage\".*?>(.*?)</div>";
                            Match n = Regex.Match(strSource, pattern, RegexOptions.IgnoreCase | RegexOptions.Singleline);
                            if (n != null && !string.IsNullOrEmpty(n.Value) && n.Groups.Count > 1)
                            {
                                string strErrorSubMessage = n.Groups[1].Value;
                                if (!string.IsNullOrEmpty(strErrorSubMessage))
                                {
                                    strErrorSubMessage = strErrorSubMessage.Trim(new char[] { '\n', '\r', '\t', ' ' });
                                    if (!string.IsNullOrEmpty(strErrorSubMessage))
                                    {
                                        // The message counts as found only when the trimmed
                                        // submessage contains a period. Lowercasing it also makes
                                        // the "button" check below case-insensitive.
                                        if (strErrorSubMessage.Contains("."))
                                        {
                                            bMessageFound = true;
                                            strErrorSubMessage = strErrorSubMessage.ToLower();
                                        }
                                    }
                                }
                                if (strErrorSubMessage.Contains("button"))
                                {
                                    bRequireLogin = true;
                                }
                                // Any non-empty submessage means login is required, unless the
                                // main message mentions "removed". That case is treated as a
                                // deleted video, which a login would not fix.
                                if (!string.IsNullOrEmpty(strErrorSubMessage))
                                {
                                    bRequireLogin = true;
                                    if (!string.IsNullOrEmpty(sErrorMessage) && sErrorMessage.ToLower().Contains("removed"))
                                    {
                                        bRequireLogin = false;
                                    }
                                }
                            }
                            n = null;
                        }
                    }
                    else
                    {
                        // Older layout using the "player-unavailable" class. Here the submessage
                        // only decides bMessageFound and never touches bRequireLogin.
                        pattern = "class=\"player-unavailable\".*?>(.*?)</h1>";
                        m = Regex.Match(strSource, pattern, RegexOptions.IgnoreCase | RegexOptions.Singleline);
                        if (m != null && !string.IsNullOrEmpty(m.Value) && m.Groups.Count > 1)
                        {
                            sErrorMessage = m.Groups[1].Value;
                            if (!string.IsNullOrEmpty(sErrorMessage))
                            {
                                sErrorMessage = sErrorMessage.Trim();
                            }
                            pattern = "class=\"submessage\".*?>(.*?)</div>";
                            Match n = Regex.Match(strSource, pattern, RegexOptions.IgnoreCase | RegexOptions.Singleline);
                            if (n != null && !string.IsNullOrEmpty(n.Value) && n.Groups.Count > 1)
                            {
                                string strErrorSubMessage = n.Groups[1].Value;
                                if (!string.IsNullOrEmpty(strErrorSubMessage))
                                {
                                    strErrorSubMessage = strErrorSubMessage.Trim(new char[] { '\n', '\r', '\t', ' ' });
                                    if (!string.IsNullOrEmpty(strErrorSubMessage))
                                    {
                                        if (strErrorSubMessage.Contains("."))
                                        {
                                            bMessageFound = true;
                                            strErrorSubMessage = strErrorSubMessage.ToLower();
                                        }
                                    }
                                }
                            }
                            n = null;
                        }
                    }
                }

                m = null;
                if (!string.IsNullOrEmpty(sErrorMessage))
                {
                    sErrorMessage = Regex.Unescape(sErrorMessage);
                    sErrorMessage = HttpUtility.UrlDecode(sErrorMessage);
                    sErrorMessage = HttpUtility.HtmlDecode(sErrorMessage);
                }
            }
            catch (Exception ex)
            {
                oErrorLog.Write("GetMatchedValue", ex.Message);
            }
            return bMessageFound;
        }
        /// <summary>
        /// Parses an encoded flashvars string holding url_encoded_fmt_stream_map. Each entry's URL,
        /// container extension and quality are appended to oTable as a row. Entries without a
        /// usable quality, or whose quality is not a key of oResolutionValue, are silently dropped.
        /// </summary>
        private void GetUrlFromYoutube1(string strMatchDecoded)
        {
            try
            {
                // The map is URL-encoded inside already encoded flashvars, so it is decoded twice.
                // UrlDecode also turns "+" into a space.
                strMatchDecoded = HttpUtility.UrlDecode(strMatchDecoded);
                strMatchDecoded = HttpUtility.UrlDecode(strMatchDecoded);
                // Removes everything from flashvars=" up to the map's name, leaving only the map
                // entries.
                strMatchDecoded = Regex.Replace(strMatchDecoded, "flashvars=\".*?url_encoded_fmt_stream_map=", string.Empty);
                // Splitting on "url=" gives one piece per stream. For example,
                // "a,url=X&type=video/mp4;c" gives ["a,", "X&type=video/mp4;c"].
                string[] arrUrls = strMatchDecoded.Split(new string[] { "url=" }, StringSplitOptions.None);
                // The piece before the first "url=" is not a stream, so it is blanked and the
                // IsNullOrEmpty check skips it.
                arrUrls[0] = string.Empty;
                foreach (string str in arrUrls)
                {
                    if (!string.IsNullOrEmpty(str))
                    {
                        // "url=" is put back because the split removed it. Group 1 is the URL up
                        // to "&type=video/" and group 2 is the container up to ";" or "&". For
                        // example, "url=h?id=1&type=video/mp4;c" gives "h?id=1" and "mp4".
                        Match mtchUrl = Regex.Match("url=" + str, "url=(.*?)&type=video\\/(.*?)(;|&)", RegexOptions.IgnoreCase);
                        if (mtchUrl != null && !string.IsNullOrEmpty(mtchUrl.Value))
                        {
                            //match url
                            string strUrl = mtchUrl.Groups[1].Value;
                            //match quality
                            if (!strUrl.Contains("&quality="))
                            {
                                mtchUrl = Regex.Match("url=" + str, "url=(.*?&quality=(.*?))(&|,)", RegexOptions.IgnoreCase);
                                if (mtchUrl == null || string.IsNullOrEmpty(mtchUrl.Value))
                                {
                                    continue;
                                }
                                //match url

                                strUrl = mtchUrl.Groups[1].Value;
                                // Only a "sig=" parameter directly after "?" or "&" is renamed to
                                // "signature="; text such as "xsig=" is left alone.
                                strUrl = Regex.Replace(strUrl, "(?<=[?&])sig=", "signature=");
                                // Re-matches the entry so that Groups[2] holds the extension
                                // again. If this fails, Groups[2].Value is empty and the row gets
                                // an empty extension.
                                mtchUrl = Regex.Match("url=" + str, "url=(.*?)&type=video\\/(.*?)(;|&)(.*?)&quality=(.*?)(&|,)", RegexOptions.IgnoreCase);
                            }
                            else
                            {
                                strUrl = Regex.Replace(strUrl, "(?<=[?&])sig=", "signature=");
                            }
                            //match extension
                            string strExtension = mtchUrl.Groups[2].Value;
                            string strResolution = string.Empty;
                            //match quality
                            Match mtchQuality = null;
                            // Both branches above leave "&quality=" inside strUrl, so this reads
                            // the value up to the next "&", "," or the end.
                            mtchQuality = Regex.Match(strUrl, "&quality=(.*?)(&|,|$)", RegexOptions.IgnoreCase);
                            if (!string.IsNullOrEmpty(mtchQuality.Value))
                            {
                                if (mtchQuality != null)
                                {
                                    strResolution = mtchQuality.Groups[1].Value;
                                    if (strResolution.Contains("\\u0026"))
                                    {
                                        strResolution = strResolution.Replace("\\u0026", "&");
                                        Match mtchQualityAmp = Regex.Match(strResolution, "(.*?)(&|,|$)", RegexOptions.IgnoreCase);
                                        if (string.IsNullOrEmpty(mtchQualityAmp.Value))
                                        {
                                            continue;
                                        }
                                        if (mtchQualityAmp != null)
                                        {
                                            strResolution = mtchQualityAmp.Groups[1].Value;
                                        }
                                    }
                                }
                                if (!string.IsNullOrEmpty(strResolution))
                                {
                                    string strResolutionlower = strResolution.ToLower();
                                    // Maps hd4320, hd2160 and hd1440 to the keys 8k, 4k and
                                    // highres. Any other quality, such as "hd720", is looked up
                                    // unchanged.
                                    if (strResolutionlower == "hd4320")
                                    {
                                        strResolution = "8k";
                                    }
                                    else if (strResolutionlower == "hd2160")
                                    {
                                        strResolution = "4k";
                                    }
                                    else if (strResolutionlower == "hd1440")
                                    {
                                        strResolution = "highres";
                                    }
                                }
                                // The row's columns are URL, extension, quality key and that key's
                                // value from oResolutionValue.
                                if (oResolutionValue.ContainsKey(strResolution) && !string.IsNullOrEmpty(strUrl))
                                {
                                    oTable.Rows.Add(strUrl, strExtension, strResolution, oResolutionValue[strResolution]);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // On any failure the state becomes ErrorOccured and DownloadErrorHandler is raised
                // with this object as sender. Rows already added to oTable stay in it.
                oErrorLog.Write("GetUrlFromYoutube1", ex.Message);
                m_DownloadState = enumDownloadState.ErrorOccured;
                DownloadErrorHandler(this, ex);
            }
        }
    }
}
