/*
 * Turns a page URL from either of two sites into a direct video file or a list of HLS fragments,
 * then starts the download. StartDownloadLittlethings fetches the page and follows its player
 * playlist, in XML or JSON form, to MP4 rows in the shared oTable or to an m3u8 URL. It then picks
 * a quality, derives the title and file name, and hands off to Start or to
 * StartDownloadMultipartVideo. StartDownloadCyroSe walks nested iframes to an embed page and pulls
 * one "download" URL and a byte size from it. StartdownloadfromCyroSe then starts a background
 * thread running DoWorkCyroSe, which streams the file, resumes with a Range header when it can,
 * and reports progress. The methods share instance fields such as m_FileName, m_DownloadUrl,
 * m_FileSize and m_DownloadState, plus the pause, cancel and stop flags.
 */
using System;
using System.Web;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Threading;
using System.IO;
using System.Xml;
using System.Collections;
using System.Reflection;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using System.ServiceProcess;
using Microsoft.Win32.TaskScheduler;
using System.ComponentModel;
using System.Data;
using Task = System.Threading.Tasks.Task;
using System.Runtime.CompilerServices;

namespace YouTubeDownloader
{
    public partial class VideoDownloader
    {
        #region "Littlethings"
        /// <summary>
        /// Resolves a Littlethings page on the calling thread. Failing input in the playlist
        /// parsing lands in the catch at the end, where it is logged and reported through
        /// DownloadErrorHandler. This includes a missing attribute, a JSON value of the wrong type,
        /// a non-numeric height or a repeated HLS height.
        /// </summary>
        private void StartDownloadLittlethings()
        {
            // When ShouldContinue returns false, the method returns before any network call or
            // state change.
            if (!ShouldContinue())
            {
                return;
            }
            string sTitle = string.Empty;
            string sFileName = string.Empty;
            string sMp4URl = string.Empty;
            string sm3u8url = string.Empty;
            // dFragments maps a zero-based fragment index to its absolute URL. nMaxFragmentNumber
            // ends as the highest index, which is one less than the count.
            Dictionary<int, string> dFragments = new Dictionary<int, string>();
            int nMaxFragmentNumber = 0;
            try
            {
                // The page HTML is fetched once and reused for the playlist search, the title and
                // the thumbnail. An empty result leaves both sources empty, so the error branch at
                // the end reports failure.
                string sLittlethingssourcecode = this.GetStringFromUrl(this.m_Videourl, string.Empty);
                if (!string.IsNullOrEmpty(sLittlethingssourcecode))
                {
                    // Captures the single-quoted value after "playlist:" in the page script, with
                    // any number of spaces before the quote. Singleline lets the lazy group cross
                    // line breaks, and only the first match is used. For example, playlist:
                    // '//h/feed' gives group 1 "//h/feed".
                    string pattern = "playlist:[ ]{0,}'(.*?)'";
                    Match oMatch = Regex.Match(sLittlethingssourcecode, pattern, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Singleline);
                    if ((oMatch != null) && (!string.IsNullOrEmpty(oMatch.Value)) && (oMatch.Groups.Count > 1))
                    {
                        string sXmlPath = oMatch.Groups[1].Value;
                        if (!string.IsNullOrEmpty(sXmlPath))
                        {
                            if (sXmlPath.StartsWith("//"))
                            {
                                sXmlPath = "https:" + sXmlPath;
                            }
                            string sXmlData = GetStringFromUrl(sXmlPath, string.Empty);
                            if (!string.IsNullOrEmpty(sXmlData))
                            {
                                // The playlist body is tried as XML first. If parsing fails,
                                // bError is set and the same text is decoded as JSON in the else
                                // branch instead.
                                XmlDocument xmlDoc = new XmlDocument();
                                bool bError = false;
                                try
                                {
                                    xmlDoc.LoadXml(sXmlData);
                                }
                                catch (Exception)
                                {
                                    bError = true;
                                }
                                if (!bError)
                                {
                                    // Each jwplayer:source element's file attribute is classified
                                    // by substring, and the m3u8 test comes first. A URL
                                    // containing both "m3u8" and "mp4" therefore counts as HLS.
                                    // Later elements overwrite earlier ones, so the last match of
                                    // each kind wins. These URLs go straight into the locals, not
                                    // into oTable. An element without a file attribute makes
                                    // GetNamedItem return null, and reading Value then throws.
                                    XmlNodeList oNodelist = xmlDoc.GetElementsByTagName("jwplayer:source");
                                    if (oNodelist != null)
                                    {
                                        foreach (XmlNode oXmlNode in oNodelist)
                                        {
                                            string sURl = oXmlNode.Attributes.GetNamedItem("file").Value;
                                            if (!string.IsNullOrEmpty(sURl))
                                            {
                                                if (sURl.ToLower().Contains("m3u8"))
                                                {
                                                    sm3u8url = sURl;
                                                }
                                                else if (sURl.ToLower().Contains("mp4"))
                                                {
                                                    sMp4URl = sURl;
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // The JSON is expected to decode to nested Hashtable and
                                    // ArrayList values shaped like { playlist: [ { sources: [ {
                                    // file, type, height } ] } ] }. Any other shape makes one of
                                    // the casts throw, which ends in the outer catch.
                                    object oJsonObject = cJson.JsonDecode(sXmlData);
                                    if (oJsonObject != null)
                                    {
                                        Hashtable hJsonObj = (Hashtable)oJsonObject;
                                        if ((hJsonObj.ContainsKey("playlist")) && (hJsonObj["playlist"] != null))
                                        {
                                            ArrayList oPlaylist = (ArrayList)hJsonObj["playlist"];
                                            for (int i = 0; i < oPlaylist.Count; i++)
                                            {
                                                Hashtable hPlaylistItem = (Hashtable)oPlaylist[i];
                                                if ((hPlaylistItem.ContainsKey("sources")) && (hPlaylistItem["sources"] != null))
                                                {
                                                    ArrayList oSources = (ArrayList)hPlaylistItem["sources"];
                                                    for (int j = 0; j < oSources.Count; j++)
                                                    {
                                                        Hashtable hSources = (Hashtable)oSources[j];
                                                        string sFileUrl = string.Empty;
                                                        string sHeight = string.Empty;
                                                        string sQualityLabel = string.Empty;
                                                        string sType = string.Empty;
                                                        if ((hSources.ContainsKey("file")) && (hSources["file"] != null))
                                                        {
                                                            sFileUrl = Convert.ToString(hSources["file"]);
                                                        }
                                                        if ((hSources.ContainsKey("type")) && (hSources["type"] != null))
                                                        {
                                                            sType = Convert.ToString(hSources["type"]);
                                                        }
                                                        if ((hSources.ContainsKey("height")) && (hSources["height"] != null))
                                                        {
                                                            sHeight = Convert.ToString(hSources["height"]);
                                                        }
                                                        // Only two source types are used. An HLS type
                                                        // overwrites sm3u8url, so the last one wins. A
                                                        // video/mp4 type adds one row to oTable. Sources of
                                                        // any other type are ignored.
                                                        if (sType == "application/vnd.apple.mpegurl")
                                                        {
                                                            sm3u8url = sFileUrl;
                                                        }
                                                        else if (sType == "video/mp4")
                                                        {
                                                            // A missing height leaves sHeight empty, and
                                                            // Convert.ToInt32 then throws FormatException. The
                                                            // ladder maps a height to the first label whose
                                                            // lower bound it exceeds. For example, 720 is not
                                                            // above 720 but is above 480, giving "hd720"; 1080
                                                            // gives "hd1080", 2160 gives "4k", and 0 gives an
                                                            // empty label.
                                                            int nHeight = Convert.ToInt32(sHeight);
                                                            if (nHeight > 2160)
                                                            {
                                                                sQualityLabel = "8k";
                                                            }
                                                            else if (nHeight > 1440)
                                                            {
                                                                sQualityLabel = "4k";
                                                            }
                                                            else if (nHeight > 1080)
                                                            {
                                                                sQualityLabel = "highres";
                                                            }
                                                            else if (nHeight > 720)
                                                            {
                                                                sQualityLabel = "hd1080";
                                                            }
                                                            else if (nHeight > 480)
                                                            {
                                                                sQualityLabel = "hd720";
                                                            }
                                                            else if (nHeight > 360)
                                                            {
                                                                sQualityLabel = "large";
                                                            }
                                                            else if (nHeight > 240)
                                                            {
                                                                sQualityLabel = "medium";
                                                            }
                                                            else if (nHeight > 0)
                                                            {
                                                                sQualityLabel = "small";
                                                            }
                                                            else
                                                            {
                                                                sQualityLabel = string.Empty;
                                                            }
                                                            // Rows are read back later by position: ItemArray[0]
                                                            // is the URL, [1] is the extension without a dot,
                                                            // and [2] is the quality label.
                                                            AddToDownloadTable(oTable, sFileUrl, "mp4", sQualityLabel);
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
                    // Quality matching runs only when oTable has rows. The URL picked here
                    // replaces any sMp4URl found by the XML branch.
                    if (oTable.Rows.Count > 0)
                    {
                        // The requested quality is derived lazily from m_Quality with its spaces
                        // removed, so "hd 720" becomes "hd720". Once set, the value is reused on
                        // later calls.
                        if (String.IsNullOrEmpty(m_QualityWithoutSpace))
                        {
                            m_QualityWithoutSpace = m_Quality;
                            m_QualityWithoutSpace = Regex.Replace(m_Quality, "[ ]", "");
                        }
                        string ext = string.Empty;
                        if (oTable.Rows.Count > 0)
                        {
                            // With one row, that row is taken whatever was requested, and its
                            // label becomes the current quality.
                            if (oTable.Rows.Count == 1)
                            {
                                sMp4URl = Convert.ToString(oTable.Rows[0].ItemArray[0]);
                                m_QualityWithoutSpace = Convert.ToString(oTable.Rows[0].ItemArray[2]);
                                ext = "." + Convert.ToString(oTable.Rows[0].ItemArray[1]);
                            }
                            else
                            {
                                string sQltyWithoutSpace = m_QualityWithoutSpace.ToLower();
                                // A request for "8k", "4k", "highres" or "hd1080" is looked up as
                                // "hd1080". Any other request is looked up by its own label.
                                // GetDownloadUrl also fills ext by ref.
                                if (sQltyWithoutSpace == "8k" || sQltyWithoutSpace == "4k" || sQltyWithoutSpace == "highres" || sQltyWithoutSpace == "hd1080")
                                {
                                    sMp4URl = GetDownloadUrl(oTable, "hd1080", ref ext);
                                }
                                else
                                {
                                    sMp4URl = GetDownloadUrl(oTable, m_QualityWithoutSpace, ref ext);
                                }
                            }
                        }

                        // If no row matched and something subscribes to QualityNotAvailable, the
                        // handler sees the table and may replace the quality by ref. The new value
                        // has its spaces removed and is looked up once more. If that also fails,
                        // control falls through to the HLS path when an m3u8 URL is known.
                        if (string.IsNullOrEmpty(sMp4URl) && (QualityNotAvailable != null) && (oTable != null) && (oTable.Rows.Count > 0))
                        {
                            QualityNotAvailableHandler(this, oTable, ref m_QualityWithoutSpace);
                            m_QualityWithoutSpace = Regex.Replace(m_QualityWithoutSpace, "[ ]", "");
                            sMp4URl = GetDownloadUrl(oTable, m_QualityWithoutSpace, ref ext);
                        }

                    }
                    // The HLS path runs only when no direct MP4 URL was resolved. It parses the
                    // master playlist into one variant URL per height.
                    if (string.IsNullOrEmpty(sMp4URl) && (!string.IsNullOrEmpty(sm3u8url)))
                    {
                        string sm3u8source = sm3u8url;
                        string sm3u8Values = GetStringFromUrl(sm3u8source, string.Empty);
                        if (!string.IsNullOrEmpty(sm3u8Values))
                        {
                            Dictionary<string, string> dResolutions = new Dictionary<string, string>();
                            // The starting values act as sentinels so the first parsed height
                            // replaces both extremes. A height of 5000 or more never lowers
                            // sResLow.
                            string sResHigh = "0";
                            string sResLow = "5000";
                            // The playlist is split on "\n" only, and each line is lowercased just
                            // for matching. The URL lines are read from the original array, so
                            // they keep their case.
                            string[] splitsm3u8Values = sm3u8Values.Split(new string[] { "\n" }, StringSplitOptions.None);
                            for (int i = 0; i < splitsm3u8Values.Length; i++)
                            {
                                string sValue = splitsm3u8Values[i];
                                if (!string.IsNullOrEmpty(sValue))
                                {
                                    sValue = sValue.ToLower();
                                    if (sValue.StartsWith("#") && sValue.Contains("resolution"))
                                    {
                                        // On a line such as
                                        // "#ext-x-stream-inf:bandwidth=800000,resolution=640x360",
                                        // group 1 is "640" and group 2 is "360". The lazy height
                                        // group stops at the first non-word character or at the
                                        // end of the line, and the height becomes the dictionary
                                        // key.
                                        pattern = "resolution=(.*?)x(.*?)(\\W|$)";
                                        Match oM = Regex.Match(sValue, pattern, RegexOptions.IgnoreCase);
                                        if ((oM != null) && (!string.IsNullOrEmpty(oM.Value)) && (oM.Groups.Count > 2))
                                        {
                                            string sRes = oM.Groups[2].Value;
                                            // The variant URI is taken from the line right after
                                            // its tag. Advancing i keeps that line from being
                                            // scanned as a tag. A tag on the last line makes the
                                            // index run past the array and throw.
                                            i++;
                                            string sURL = splitsm3u8Values[i];
                                            // Dictionary.Add throws on a height seen before, for
                                            // example two 720 variants at different bitrates. That
                                            // exception ends in the outer catch.
                                            dResolutions.Add(sRes, sURL);
                                            int nres = Convert.ToInt32(sRes);
                                            if (nres > Convert.ToInt32(sResHigh))
                                            {
                                                sResHigh = sRes;
                                            }
                                            if (nres < Convert.ToInt32(sResLow))
                                            {
                                                sResLow = sRes;
                                            }
                                        }
                                    }
                                }
                            }
                            string sIndex = sm3u8source.Substring(0, sm3u8source.LastIndexOf("/"));
                            string sPlayIndex = string.Empty;
                            // The same lazy despacing as above, needed here when the table branch
                            // did not run.
                            if (String.IsNullOrEmpty(m_QualityWithoutSpace))
                            {
                                m_QualityWithoutSpace = m_Quality;
                                m_QualityWithoutSpace = Regex.Replace(m_Quality, "[ ]", "");
                            }
                            string m_QualityWithoutSpaceandLower = m_QualityWithoutSpace.ToLower();
                            // Any high quality, "best available" or a single variant takes the
                            // tallest stream. "large" takes the taller of two variants, or the
                            // "360" variant when there are more, else the shortest. Every other
                            // request takes the shortest.
                            if ((dResolutions.Count == 1) || (m_QualityWithoutSpaceandLower == this.sBestAvailable))
                            {
                                // The comparison uses the lowercased request, so it matches only
                                // when sBestAvailable is itself lowercase.
                                sPlayIndex = sResHigh;
                            }
                            else if ((m_QualityWithoutSpaceandLower == "8k") || (m_QualityWithoutSpaceandLower == "4k") || (m_QualityWithoutSpaceandLower == "highres") || (m_QualityWithoutSpaceandLower == "hd1080") || (m_QualityWithoutSpaceandLower == "hd720"))
                            {
                                sPlayIndex = sResHigh;
                            }
                            else if (m_QualityWithoutSpaceandLower == "large")
                            {
                                if (dResolutions.Count == 2)
                                {
                                    sPlayIndex = sResHigh;
                                }
                                else
                                {
                                    // With three or more variants and no "360" key, "large" falls
                                    // back to the shortest. For example, heights 240, 480 and 720
                                    // give 240.
                                    sPlayIndex = dResolutions.ContainsKey("360") ? "360" : sResLow;
                                }
                            }
                            else
                            {
                                sPlayIndex = sResLow;
                            }
                            string sPlayUrl = new Uri(new Uri(sm3u8source), dResolutions[sPlayIndex]).AbsoluteUri;
                            string sm3u8DownloadUrl = sPlayUrl;
                            sIndex = sPlayUrl.Substring(0, sPlayUrl.LastIndexOf("/"));
                            string[] splitsm3u8UrlValues = GetStringFromUrl(sm3u8DownloadUrl, string.Empty).Split(new string[] { "\n" }, StringSplitOptions.None);
                            nMaxFragmentNumber = 0;
                            for (int i = 0; i < splitsm3u8UrlValues.Length; i++)
                            {
                                string sValue = splitsm3u8UrlValues[i];
                                if (!string.IsNullOrEmpty(sValue))
                                {
                                    sValue = sValue.ToLower();
                                    // Each #EXTINF tag is followed by its segment URI. Consecutive
                                    // indices from 0 keep the playlist order that
                                    // StartDownloadMultipartVideo receives.
                                    if (sValue.StartsWith("#extinf"))
                                    {
                                        i++;
                                        string sur = splitsm3u8UrlValues[i];
                                        string sFragmentSource = sIndex + "/" + sur;
                                        dFragments.Add(nMaxFragmentNumber, sFragmentSource);
                                        nMaxFragmentNumber++;
                                    }
                                }
                            }
                            // Turns the fragment count into the highest index. With no #EXTINF
                            // lines it becomes -1 and dFragments stays empty.
                            nMaxFragmentNumber--;
                        }
                    }
                }
                // Title, file name and state are worked out only when a direct URL or at least one
                // fragment was found. Otherwise the else branch reports an error.
                if (dFragments.Count > 0 || !string.IsNullOrEmpty(sMp4URl))
                {
                    #region "Find Title"
                    // The title is searched in a fixed order: meta name "title", meta property
                    // "title", the title element, meta name "og:title", then meta property
                    // "og:title". The first non-empty match wins. The meta patterns need double
                    // quotes and the content attribute directly after the name, and without
                    // Singleline a title element cannot span lines.
                    string pattern = "<meta name=\"title\" content=\"(.*?)\"[ ]{0,}>";
                    Match oMatch = Regex.Match(sLittlethingssourcecode, pattern, RegexOptions.IgnoreCase);
                    if ((oMatch == null) || (string.IsNullOrEmpty(oMatch.Value)))
                    {
                        oMatch = Regex.Match(sLittlethingssourcecode, "<meta property=\"title\" content=\"(.*?)\"[ ]{0,}>", RegexOptions.IgnoreCase);
                    }
                    if ((oMatch == null) || (string.IsNullOrEmpty(oMatch.Value)))
                    {
                        oMatch = Regex.Match(sLittlethingssourcecode, "<title>(.*?)</title>", RegexOptions.IgnoreCase);
                    }
                    if ((oMatch == null) || (string.IsNullOrEmpty(oMatch.Value)))
                    {
                        oMatch = Regex.Match(sLittlethingssourcecode, "<meta name=\"og:title\" content=\"(.*?)\"[ ]{0,}>", RegexOptions.IgnoreCase);
                    }
                    if ((oMatch == null) || (string.IsNullOrEmpty(oMatch.Value)))
                    {
                        oMatch = Regex.Match(sLittlethingssourcecode, "<meta property=\"og:title\" content=\"(.*?)\"[ ]{0,}>", RegexOptions.IgnoreCase);
                    }
                    if ((oMatch != null) && (!string.IsNullOrEmpty(oMatch.Value)) && (oMatch.Groups.Count > 1))
                    {
                        sTitle = oMatch.Groups[1].Value;
                        // The title's bytes under the system default encoding are re-read as
                        // UTF-8. The result is then URL-decoded through DecodedUrl, HTML-decoded,
                        // stripped of "|" and trimmed. For example, "Cats &amp; Dogs | Site"
                        // becomes "Cats & Dogs  Site".
                        byte[] bytes = Encoding.Default.GetBytes(sTitle);
                        sTitle = Encoding.UTF8.GetString(bytes);
                        sTitle = DecodedUrl(sTitle);
                        sTitle = HttpUtility.HtmlDecode(sTitle);
                        sTitle = sTitle.Replace("|", string.Empty);
                        sTitle = sTitle.Trim();
                    }
                    if (string.IsNullOrEmpty(sTitle))
                    {
                        sTitle = m_Videourl;
                    }
                    if (!string.IsNullOrEmpty(sTitle))
                    {
                        // The title is stored in m_VideoTitle before sanitizing, so the shown
                        // title keeps characters that the file name drops.
                        sFileName = HttpUtility.HtmlDecode(sTitle);
                        m_VideoTitle = sTitle = sFileName;
                        string invalidCharacters = new string(Path.GetInvalidFileNameChars());
                        sFileName = Regex.Replace(sFileName, "[" + Regex.Escape(invalidCharacters) + "]", "");
                    }
                    // Group 2 holds the image URL because group 1 captures "property" or "name".
                    // The pattern needs exactly one space between the attributes. Without a match,
                    // m_ImagePath keeps whatever value it already held.
                    oMatch = oMatch = Regex.Match(sLittlethingssourcecode, "<meta\\ (property|name)=\"og:image\"\\ content=\"(.*?)\"", RegexOptions.IgnoreCase);
                    if ((oMatch != null) && (!string.IsNullOrEmpty(oMatch.Value)) && (oMatch.Groups.Count > 2))
                    {
                        m_ImagePath = oMatch.Groups[2].ToString();
                    }
                    // The extension is always ".mp4", including for the HLS fragment path. The
                    // combined path is then passed through GetUniqueFileName.
                    sFileName = Path.Combine(m_Location, sFileName + ".mp4");
                    sFileName = GetUniqueFileName(sFileName);
                    #endregion
                    // For HLS, m_DownloadUrl is cleared because the fragments are handed over
                    // directly below.
                    if (!string.IsNullOrEmpty(sMp4URl))
                    {
                        m_DownloadUrl = sMp4URl;
                    }
                    else
                    {
                        m_DownloadUrl = "";
                    }

                    // When resuming with a stored name, the earlier file name is kept so the
                    // transfer continues into the same file. Otherwise the new path is stored in
                    // both name fields.
                    if (!string.IsNullOrEmpty(m_DownloadFileName) & m_Resume)
                    {
                        m_FileName = m_DownloadFileName;
                    }
                    else
                    {
                        m_FileName = m_DownloadFileName = sFileName;
                    }
                    m_VideoTitle = sTitle;
                    // The Downloading state is persisted through SaveDetail and announced before
                    // the transfer starts. Start reads m_DownloadUrl and m_FileName from the
                    // fields set above.
                    m_DownloadState = enumDownloadState.Downloading;
                    SaveDetail();
                    DownloadStartedHandler(this, sTitle, m_ImagePath);
                    if (!string.IsNullOrEmpty(sMp4URl))
                    {
                        Start();
                    }
                    else
                    {
                        StartDownloadMultipartVideo(dFragments);
                    }
                }
                else
                {
                    // Reached when neither a direct URL nor a fragment list was found, including
                    // when the page fetch returned nothing.
                    m_DownloadState = enumDownloadState.ErrorOccured;
                    DownloadErrorHandler(this, new Exception(this.GetCultureSpecificResourceString("VideoDownload_ErrorOccured")));
                }

            }
            catch (Exception ex)
            {
                // Errors here are logged, then the state is set and the error event raised.
                oErrorLog.Write("StartDownloadLittlethings", ex.Message);
                m_DownloadState = enumDownloadState.ErrorOccured;
                DownloadErrorHandler(this, ex);
                SaveDetail();
            }
        }

        #endregion

        #region "CyroSe"
        /// <summary>
        /// Resolves a CyroSe page into a single downloadable file. oTable.Clone copies only the
        /// columns, so oTable1 starts empty and holds only this page's candidate. The first row of
        /// oTable1 is the one downloaded.
        /// </summary>
        private void StartDownloadCyroSe()
        {
            if (!ShouldContinue())
            {
                return;
            }
            string sTitle = string.Empty;
            string sFileName = string.Empty;
            DataTable oTable1 = oTable.Clone();
            try
            {
                string sCyroSesourcecode = this.GetStringFromUrl(this.m_Videourl, string.Empty);
                if (!string.IsNullOrEmpty(sCyroSesourcecode))
                {
                    // The "+" in the pattern applies only to the letter before it, and the lazy
                    // ".*?" runs up to the first src attribute. The match value therefore spans
                    // from "<iframe" to the closing quote of src. An id="wpm" attribute is seen by
                    // the Contains check only when it appears before src, and the check ignores
                    // case because the value is lowercased.
                    string pattern = "<iframe+.*?src=\"(.*?)\"";
                    foreach (Match oMatch in Regex.Matches(sCyroSesourcecode, pattern, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Singleline))
                    {
                        if ((oMatch != null) && (!string.IsNullOrEmpty(oMatch.Value)) && (oMatch.Value.ToLower().Contains("id=\"wpm\"")) && (oMatch.Groups.Count > 1))
                        {
                            string sEmbeddedPlayerPath = oMatch.Groups[1].Value;
                            if (!string.IsNullOrEmpty(sEmbeddedPlayerPath))
                            {
                                Uri videouri = new Uri(m_Videourl);
                                if (sEmbeddedPlayerPath.StartsWith("/"))
                                {
                                    sEmbeddedPlayerPath = videouri.Scheme + "://" + videouri.Host + sEmbeddedPlayerPath;
                                }
                                string sEmbeddedPlayerSourceCode = this.GetStringFromUrl(sEmbeddedPlayerPath, string.Empty);
                                if (!string.IsNullOrEmpty(sEmbeddedPlayerSourceCode))
                                {
                                    // The same iframe pattern is reused on the player page. Here
                                    // only the first iframe counts, with no id check.
                                    Match oMatch1 = Regex.Match(sEmbeddedPlayerSourceCode, pattern, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Singleline);
                                    if ((oMatch1 != null) && (!string.IsNullOrEmpty(oMatch1.Value)) && (oMatch1.Groups.Count > 1))
                                    {
                                        string sInnerEmbeddedPlayerPath = oMatch1.Groups[1].Value;
                                        if (!string.IsNullOrEmpty(sInnerEmbeddedPlayerPath))
                                        {
                                            if (sInnerEmbeddedPlayerPath.StartsWith("/"))
                                            {
                                                // The inner path is completed with the host of the
                                                // original page URL, not the host of the player
                                                // page.
                                                sInnerEmbeddedPlayerPath = videouri.Scheme + "://" + videouri.Host + sInnerEmbeddedPlayerPath;
                                            }
                                            // The inner player page is fetched, and its first
                                            // iframe src becomes the embed page path.
                                            Match oM = Regex.Match(GetStringFromUrl(sInnerEmbeddedPlayerPath, string.Empty), pattern, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Singleline);
                                            if ((oM != null) && (!string.IsNullOrEmpty(oM.Value)) && (oM.Groups.Count > 1))
                                            {
                                                string sVideoEmbedCodePath = oM.Groups[1].Value;
                                                if (!string.IsNullOrEmpty(sVideoEmbedCodePath))
                                                {
                                                    // A path ending in "preview" or "preview/" has each
                                                    // "preview" replaced by "view". For example,
                                                    // ".../abc/preview" becomes ".../abc/view".
                                                    if (sVideoEmbedCodePath.EndsWith("preview") | sVideoEmbedCodePath.EndsWith("preview/"))
                                                    {
                                                        sVideoEmbedCodePath = sVideoEmbedCodePath.Replace("preview", "view");
                                                    }
                                                    string sCyroSevideoEmbedCodesourcecode = GetStringFromUrl(sVideoEmbedCodePath, string.Empty);
                                                    // Reads the first bracket group after
                                                    // "length_seconds" and splits it on double quotes;
                                                    // element 1 is the first quoted token. For example,
                                                    // ["123456","x"] splits into "", "123456", ",", "x",
                                                    // "" and gives m_FileSize 123456. DoWorkCyroSe
                                                    // treats that number as the total byte count, and a
                                                    // non-numeric token throws FormatException.
                                                    string sLength_secondsPattern = "length_seconds.*?\\[(.*?)]";
                                                    Match oMatch3 = Regex.Match(sCyroSevideoEmbedCodesourcecode, sLength_secondsPattern, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Singleline);
                                                    if ((oMatch3 != null) && (!string.IsNullOrEmpty(oMatch3.Value)) && (oMatch3.Groups.Count > 1))
                                                    {
                                                        string[] sLength_seconds = oMatch3.Groups[1].Value.Split(new string[] { "\"" }, StringSplitOptions.None);
                                                        if (sLength_seconds.Length > 2)
                                                        {
                                                            string sfileSize = sLength_seconds[1];
                                                            if (!string.IsNullOrEmpty(sfileSize))
                                                            {
                                                                m_FileSize = Convert.ToInt64(sfileSize);
                                                            }
                                                        }
                                                    }

                                                    // Every bracket group containing "download" is split
                                                    // on commas, and its first piece containing
                                                    // "download" is kept. The break leaves only the
                                                    // inner loop, so a later qualifying group overwrites
                                                    // an earlier one and the last one wins.
                                                    string sPattern = "\\[(.*?)\\]";
                                                    MatchCollection oMatches = Regex.Matches(sCyroSevideoEmbedCodesourcecode, sPattern, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Singleline);
                                                    string sFileUrl = string.Empty;
                                                    foreach (Match oM1 in oMatches)
                                                    {
                                                        if (!string.IsNullOrEmpty(oM1.Value) && (oM1.Groups.Count > 1))
                                                        {
                                                            string sVideoFileValues = oM1.Groups[1].Value;
                                                            if (sVideoFileValues.Contains("download"))
                                                            {
                                                                string[] sVideoFileValuesSplit = sVideoFileValues.Split(new string[] { "," }, StringSplitOptions.None);
                                                                foreach (string sVideoFileValue in sVideoFileValuesSplit)
                                                                {
                                                                    if (sVideoFileValue.Contains("download"))
                                                                    {
                                                                        sFileUrl = sVideoFileValue;
                                                                        break;
                                                                    }
                                                                }

                                                            }
                                                        }
                                                    }
                                                    if (!string.IsNullOrEmpty(sFileUrl))
                                                    {
                                                        string m_FileUrl = sFileUrl.Substring(1, sFileUrl.Length - 2);
                                                        m_FileUrl = Regex.Unescape(m_FileUrl);
                                                        AddToDownloadTable(oTable1, m_FileUrl, "mp4", "large");
                                                    }

                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // The title is searched only when a row was found, using the same five-pattern
                    // order and clean-up as the Littlethings path.
                    if (oTable1.Rows.Count > 0)
                    {
                        #region "Find Title"
                        pattern = "<meta name=\"title\" content=\"(.*?)\"[ ]{0,}>";
                        Match oMatch = Regex.Match(sCyroSesourcecode, pattern, RegexOptions.IgnoreCase);
                        if ((oMatch == null) || (string.IsNullOrEmpty(oMatch.Value)))
                        {
                            oMatch = Regex.Match(sCyroSesourcecode, "<meta property=\"title\" content=\"(.*?)\"[ ]{0,}>", RegexOptions.IgnoreCase);
                        }
                        if ((oMatch == null) || (string.IsNullOrEmpty(oMatch.Value)))
                        {
                            oMatch = Regex.Match(sCyroSesourcecode, "<title>(.*?)</title>", RegexOptions.IgnoreCase);
                        }
                        if ((oMatch == null) || (string.IsNullOrEmpty(oMatch.Value)))
                        {
                            oMatch = Regex.Match(sCyroSesourcecode, "<meta name=\"og:title\" content=\"(.*?)\"[ ]{0,}>", RegexOptions.IgnoreCase);
                        }
                        if ((oMatch == null) || (string.IsNullOrEmpty(oMatch.Value)))
                        {
                            oMatch = Regex.Match(sCyroSesourcecode, "<meta property=\"og:title\" content=\"(.*?)\"[ ]{0,}>", RegexOptions.IgnoreCase);
                        }
                        if ((oMatch != null) && (!string.IsNullOrEmpty(oMatch.Value)) && (oMatch.Groups.Count > 1))
                        {
                            sTitle = oMatch.Groups[1].Value;
                            byte[] bytes = Encoding.Default.GetBytes(sTitle);
                            sTitle = Encoding.UTF8.GetString(bytes);
                            sTitle = DecodedUrl(sTitle);
                            sTitle = HttpUtility.HtmlDecode(sTitle);
                            sTitle = sTitle.Replace("|", string.Empty);
                            sTitle = sTitle.Trim();
                        }
                        if (string.IsNullOrEmpty(sTitle))
                        {
                            sTitle = m_Videourl;
                        }
                        if (!string.IsNullOrEmpty(sTitle))
                        {
                            sFileName = HttpUtility.HtmlDecode(sTitle);
                            m_VideoTitle = sTitle = sFileName;
                            string invalidCharacters = new string(Path.GetInvalidFileNameChars());
                            sFileName = Regex.Replace(sFileName, "[" + Regex.Escape(invalidCharacters) + "]", "");
                        }
                        #endregion
                    }

                }
                // The single row supplies the URL, extension and quality. The file name takes the
                // form title_quality.ext, for example "Clip_large.mp4", before GetUniqueFileName
                // is applied.
                if (oTable1.Rows.Count > 0)
                {
                    string sMp4URl = string.Empty;
                    string ext = string.Empty;
                    sMp4URl = Convert.ToString(oTable1.Rows[0].ItemArray[0]);
                    ext = "." + Convert.ToString(oTable1.Rows[0].ItemArray[1]);
                    m_QualityWithoutSpace = Convert.ToString(oTable1.Rows[0].ItemArray[2]);
                    sFileName = System.IO.Path.Combine(m_Location, sFileName + "_" + m_QualityWithoutSpace + ext);
                    sFileName = GetUniqueFileName(sFileName);


                    // m_DownloadUrl holds the resolved file URL. DoWorkCyroSe fetches that URL as
                    // a page and follows its "confirm" link to the bytes.
                    m_DownloadUrl = sMp4URl;

                    if (!string.IsNullOrEmpty(m_DownloadFileName) & m_Resume)
                    {
                        m_FileName = m_DownloadFileName;
                    }
                    else
                    {
                        m_FileName = m_DownloadFileName = sFileName;
                    }
                    m_VideoTitle = sTitle;
                    m_DownloadState = enumDownloadState.Downloading;
                    SaveDetail();
                    DownloadStartedHandler(this, sTitle, m_ImagePath);
                    StartdownloadfromCyroSe();
                }
                else
                {
                    m_DownloadState = enumDownloadState.ErrorOccured;
                    Exception oEx = null;
                    // oErrorObj, when already set, is reported in place of the generic
                    // unknown-error message.
                    if (oErrorObj != null)
                    {
                        oEx = oErrorObj;
                    }
                    else
                    {
                        oEx = new Exception(this.GetCultureSpecificResourceString("Main_UnKnownError"));
                    }
                    DownloadErrorHandler(this, oEx);
                    SaveDetail();
                }

            }
            catch (Exception ex)
            {
                oErrorLog.Write("StartDownloadCyroSe", ex.Message);
                m_DownloadState = enumDownloadState.ErrorOccured;
                DownloadErrorHandler(this, ex);
                SaveDetail();
            }
        }
        /// <summary>
        /// Prepares and starts the CyroSe transfer. The resume point is the existing file's length
        /// when m_Resume is set. A pause or cancel request turns into a stop, and otherwise a
        /// background worker thread is started. Exceptions here are only logged, with no state
        /// change or error event.
        /// </summary>
        private void StartdownloadfromCyroSe()
        {
            try
            {
                UpdateStatusHandler(this);
                m_IsErrorReported = false;
                // Resets the start point so a run that is not resuming starts from zero.
                // FileMode.Create then truncates any old file.
                m_StartPoint = 0;
                if (this.m_Resume && File.Exists(this.m_FileName))
                {

                    FileInfo oFileInfo = new FileInfo(this.m_FileName);
                    this.m_StartPoint = oFileInfo.Length;
                    oFileInfo = null;
                }
                string sUrl = m_DownloadUrl;
                string sFileName = m_FileName;
                long nStartPoint = m_StartPoint;
                // A pause or cancel set before the thread starts is recorded as a stop. m_Pause
                // then decides between the Paused and Stopped states, and no thread is started.
                if (this.m_Cancel | this.m_Pause)
                {
                    this.m_Stop = true;
                }
                if (this.m_Stop)
                {
                    if (this.m_Pause)
                    {
                        this.m_DownloadState = enumDownloadState.Paused;
                    }
                    else
                    {
                        this.m_DownloadState = enumDownloadState.Stopped;
                    }
                    this.CancelledHandler(this, new EventArgs());
                    SaveDetail();
                }
                if (!this.m_Pause && !this.m_Cancel && !this.m_Stop)
                {
                    // DoWorkCyroSe reads this list by position: 0 is the URL, 1 is the file path
                    // and 2 is the start point. The order has to stay as it is.
                    List<object> oList = new List<object>();
                    oList.Add(sUrl);
                    oList.Add(sFileName);
                    oList.Add(nStartPoint);
                    Thread oThread = new Thread(new ParameterizedThreadStart(this.DoWorkCyroSe));
                    // As a background thread, the worker does not keep the process alive when the
                    // application exits.
                    oThread.IsBackground = true;
                    oThread.Start(oList);
                }
            }
            catch (Exception ex)
            {
                oErrorLog.Write("StartdownloadfromCyroSe()", ex.Message);
            }
        }

        /// <summary>
        /// Runs on the worker thread. It finds the confirm link, requests the file with cookies and
        /// an optional Range header, and appends to the local file while reporting progress. It
        /// then decides between paused or stopped, completed, error and retry.
        /// </summary>
        private void DoWorkCyroSe(object objArguments)
        {
            // An unavailable download is cleaned up before any request is made, and RetryDownload
            // is not reached.
            if (CheckNotAvailable())
            {
                CleanUp();
                return;
            }
            // Sets this thread's UI culture from Program.sLanguageCode so that culture-dependent
            // resource lookups on the thread follow it.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(Program.sLanguageCode);

            List<object> lstArguments = (List<object>)objArguments;

            HttpWebRequest csWebRequest = null;
            WebResponse csWebResponse = null;

            Stream oResponseStream = null;
            Stream oFileStream = null;
            bool bRetryDownload = false;
            bool bError = false;
            bool bNotAvailable = false;
            try
            {
                string url = (string)lstArguments[0];
                string cookieVal = string.Empty;
                // The file URL is fetched as a page with a browser user agent. Its cookies come
                // back in cookieVal and are sent later with the download request.
                string sCyroSesourcecode = this.GetStringFromUrlAndReturnCookie(url, "Mozilla/5.0", string.Empty, ref cookieVal);
                string sDownloadpagePath = string.Empty;
                // Every href containing "confirm" overwrites the previous one, so the last such
                // link in the page is used.
                foreach (System.Text.RegularExpressions.Match oMatch in System.Text.RegularExpressions.Regex.Matches(sCyroSesourcecode, "href=\"(.*?)\"", System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Multiline | System.Text.RegularExpressions.RegexOptions.Singleline))
                {
                    if ((!string.IsNullOrEmpty(oMatch.Value)) && (oMatch.Groups.Count > 1))
                    {
                        string sHref = oMatch.Groups[1].Value;
                        if (sHref.Contains("confirm"))
                        {
                            sDownloadpagePath = sHref;
                        }
                    }
                }
                if (!string.IsNullOrEmpty(sDownloadpagePath))
                {
                    Uri videouri = new Uri(url);
                    // Only a root-relative path is made absolute and HTML-decoded, so "&amp;"
                    // becomes "&".
                    if (sDownloadpagePath.StartsWith("/"))
                    {
                        sDownloadpagePath = videouri.Scheme + "://" + videouri.Host + sDownloadpagePath;
                        sDownloadpagePath = HttpUtility.HtmlDecode(sDownloadpagePath);
                    }
                }

                // The total comes from m_FileSize, parsed in StartDownloadCyroSe, not from the
                // response. Progress and the completion check both measure against it. With no
                // confirm link, sDownloadpagePath stays empty and WebRequest.Create throws, which
                // leads to the error and retry path.
                long contentLength = 0;
                long startPoint = Convert.ToInt64(lstArguments[2]);
                contentLength = m_FileSize;
                csWebRequest = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(sDownloadpagePath);
                // Setting Proxy to null sends the request directly, without the system default
                // proxy.
                if (m_UseProxy)
                {
                    WebProxy oProxy = new WebProxy(m_Address, m_Port);
                    csWebRequest.Proxy = oProxy;
                }
                else
                {
                    csWebRequest.Proxy = null;
                }
                // A Range header is added only for a partial file smaller than the expected size.
                // For example, 4,000,000 of 10,000,000 bytes gives the open-ended
                // "bytes=4000000-". Range is a restricted header that Headers.Add rejects, so the
                // non-public AddWithoutValidate is invoked through reflection.
                if ((startPoint > 0) && (startPoint < contentLength))
                {
                    MethodInfo methodCSWebRequest = typeof(WebHeaderCollection).GetMethod("AddWithoutValidate", BindingFlags.Instance | BindingFlags.NonPublic);
                    string sAddHeader = "Range";
                    string sAddValue = string.Format("bytes={0}-{1}", Convert.ToInt64(lstArguments[2]), string.Empty);
                    methodCSWebRequest.Invoke(csWebRequest.Headers, new object[] { sAddHeader, sAddValue });
                }
                csWebRequest.Credentials = System.Net.CredentialCache.DefaultCredentials;
                csWebRequest.Headers.Add(HttpRequestHeader.Cookie, cookieVal);

                Program.DoNotUnEscape(csWebRequest.Address);
                csWebResponse = csWebRequest.GetResponse();

                // A response that arrives resets the error retry counter before any bytes are
                // read.
                m_RetryCountForError = 0;
                m_DownloadState = enumDownloadState.Downloading;
                if (!this.bPrevSignatureDecoded)
                {
                    m_DonotDecodeSignature = 2;
                }
                SaveDetail();
                // When the start point is already at or past the expected size, nothing is read
                // and the outcome check below compares the sizes.
                if (startPoint < contentLength)
                {
                    oResponseStream = csWebResponse.GetResponseStream();
                    // A start point of zero creates or truncates the file. Otherwise the bytes are
                    // appended to the existing file, matching the Range request.
                    if (Convert.ToInt64(lstArguments[2]) == 0)
                    {
                        oFileStream = new FileStream((string)lstArguments[1], FileMode.Create, FileAccess.Write, FileShare.None);
                    }
                    else
                    {
                        oFileStream = new FileStream((string)lstArguments[1], FileMode.Append, FileAccess.Write, FileShare.None);
                    }
                    int nBytesRead = 0;
                    byte[] arrBuffer = new byte[10240];
                    Double dLastPercent = 0;
                    m_ReceiveSize = oFileStream.Length;
                    // Initial progress uses the existing length with integer division, so
                    // 4,000,000 of 10,000,000 gives 40. An m_FileSize of zero throws
                    // DivideByZeroException, which leads to the error path.
                    m_Progress = Convert.ToInt32((oFileStream.Length * 100) / m_FileSize);

                    ProgressChangedHandler(this, new ProgressChangedEventArgs(this.m_Progress, this.m_FileSize, this.m_ReceiveSize));
                    Application.DoEvents();
                    SaveDetail();

                    // Reads in 10,240-byte chunks until the stream ends. Each chunk is written
                    // before the progress and stop checks run.
                    while ((nBytesRead = oResponseStream.Read(arrBuffer, 0, arrBuffer.Length)) > 0)
                    {
                        oFileStream.Write(arrBuffer, 0, nBytesRead);
                        m_ReceiveSize = oFileStream.Length;

                        Double dPercent = ((oFileStream.Length * 100d) / m_FileSize);
                        int iPercent = Convert.ToInt32((oFileStream.Length * 100) / m_FileSize);
                        // Progress is raised only when the percentage has grown by more than 0.1
                        // points since the last report. With 10,000,000 bytes, one full
                        // 10,240-byte read adds 0.1024 points, so each full read reports.
                        if ((dPercent - dLastPercent) > 0.1)
                        {
                            dLastPercent = dPercent;
                            m_Progress = iPercent;
                            ProgressChangedHandler(this, new ProgressChangedEventArgs(this.m_Progress, this.m_FileSize, this.m_ReceiveSize));
                        }
                        // Pause, cancel and availability are checked once per chunk. A request
                        // therefore takes effect after the current chunk has been written.
                        if (this.m_Cancel | this.m_Pause)
                        {
                            this.m_Stop = true;
                        }
                        if (this.m_Stop)
                        {
                            break;
                        }
                        if (CheckNotAvailable())
                        {
                            bNotAvailable = true;
                            break;
                        }
                    }
                    startPoint = m_ReceiveSize;
                    // Streams are closed here on the normal path, and the finally block repeats
                    // this for the exception path. Setting each one to null keeps finally from
                    // closing it twice.
                    if (oFileStream != null)
                    {
                        oFileStream.Close();
                        oFileStream.Dispose();
                        oFileStream = null;
                    }
                    if (oResponseStream != null)
                    {                        
                        oResponseStream.Close();
                        oResponseStream = null;
                    }
                    if (csWebResponse != null)
                    {                        
                        csWebResponse.Close();
                        csWebResponse = null;
                    }
                    if (csWebRequest != null)
                    {                        
                        csWebRequest = null;
                    }
                }
                Application.DoEvents();
            }
            catch (Exception ex)
            {
                // A message containing "403" sets bPrevForbiddenError. The error is reported and a
                // retry is flagged for RetryDownload at the end.
                if ((!string.IsNullOrEmpty(ex.Message)) && (ex.Message.Contains("403")))
                {
                    bPrevForbiddenError = true;
                }
                oErrorLog.Write("DoWorkCyroSe", ex.Message);
                m_DownloadState = enumDownloadState.ErrorOccured;
                this.bErrorFromDoWork = true;
                this.DownloadErrorHandler(this, ex);
                bRetryDownload = true;
                bError = true;
            }
            finally
            {
                if (csWebRequest != null)
                {                    
                    csWebRequest = null;
                }
                if (csWebResponse != null)
                {                    
                    csWebResponse.Close();
                    csWebResponse = null;
                }
                if (oResponseStream != null)
                {
                    oResponseStream.Close();
                    oResponseStream = null;
                }
                if (oFileStream != null)
                {
                    oFileStream.Close();
                    oFileStream.Dispose();
                    oFileStream = null;
                }
            }
            try
            {
                // An unavailable download is cleaned up and the method returns, skipping
                // RetryDownload.
                if (bNotAvailable)
                {
                    CleanUp();
                    return;
                }
                if (!bError)
                {
                    // A stop ends as Paused or Stopped depending on m_Pause. It is persisted and
                    // followed by CleanUp.
                    if (this.m_Stop)
                    {
                        if (this.m_Pause)
                        {
                            this.m_DownloadState = enumDownloadState.Paused;
                        }
                        else
                        {
                            this.m_DownloadState = enumDownloadState.Stopped;
                        }
                        this.CancelledHandler(this, new EventArgs());
                        SaveDetail();
                        CleanUp();
                    }
                    else if (m_ReceiveSize != m_FileSize)
                    {
                        // A byte count that differs from m_FileSize counts as a connection error
                        // and flags a retry. For example, a stream that ends at 9,500,000 of
                        // 10,000,000 bytes lands here. CleanUp runs only when bRetryCountLeft is
                        // false.
                        Exception oException = new Exception(this.GetCultureSpecificResourceString("VideoDownload_CheckConnection"));
                        m_DownloadState = enumDownloadState.ErrorOccured;
                        this.bErrorFromDoWork = true;
                        this.DownloadErrorHandler(this, oException);
                        bRetryDownload = true;
                        SaveDetail();
                        if (!this.bRetryCountLeft)
                        {
                            CleanUp();
                        }
                    }
                    else
                    {
                        // Only an exact byte match with m_FileSize marks the download Completed.
                        this.m_DownloadState = enumDownloadState.Completed;
                        this.CompleteHandler(this, new EventArgs());
                        SaveDetail();
                        CleanUp();
                    }
                }
                else
                {
                    // The error was already reported in the catch, so this branch only persists
                    // it. Cleanup happens once the retry count exceeds MaxRetryCountForError or
                    // bNotSupported is set, and then only when bRetryCountLeft is false.
                    SaveDetail();
                    if ((RetryCountForError > MaxRetryCountForError) || bNotSupported)
                    {
                        if (!this.bRetryCountLeft)
                        {
                            CleanUp();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if ((!string.IsNullOrEmpty(ex.Message)) && (ex.Message.Contains("403")))
                {
                    bPrevForbiddenError = true;
                }
                oErrorLog.Write("DoWorkCyroSe", ex.Message);
                m_DownloadState = enumDownloadState.ErrorOccured;
                this.bErrorFromDoWork = true;
                this.DownloadErrorHandler(this, ex);
                bRetryDownload = true;
                bError = true;
                if (!this.bRetryCountLeft)
                {
                    CleanUp();
                }
            }
            // Reached after every outcome except the not-available returns. The flag is true after
            // any exception or size mismatch, and RetryDownload acts on it.
            RetryDownload(bRetryDownload);
        }
        #endregion

        /// <summary>
        /// Builds a string of nLength letters, each picked from the 52-character sChars by an index
        /// from 0 to 51. A length of zero or less returns an empty string. The generator is seeded
        /// with the current millisecond, so two calls in the same millisecond return the same
        /// string.
        /// </summary>
        private string GenerateRandomString(int nLength)
        {
            string sVal = string.Empty;
            try
            {
                Random oRan = new Random(DateTime.Now.Millisecond);
                string sChars = "abcdefghigklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ";
                for (int iChar = 0; iChar < nLength; iChar++)
                {
                    int nIndex = oRan.Next(52);
                    sVal = sVal + sChars[nIndex].ToString();
                }
            }
            catch (Exception ex)
            {
                oErrorLog.Write("GenerateRandomString", ex.Message);
            }
            return sVal;
        }
    }
}
