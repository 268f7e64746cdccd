/*
 * Finds a downloadable video stream on an IGN or videa.hu page and starts the download. Each entry
 * method fetches the page into the shared strSource field and extracts candidate stream URLs into
 * the shared oTable through AddToDownloadTable. It then picks one row by the requested quality,
 * builds a unique file name and starts the transfer. The calls run in a fixed order:
 * ShouldContinue, fetch, parse, select, SaveDetail, DownloadStartedHandler, then Start.
 * ParseIgnSource is the IGN helper that reads the JSON state embedded in a script block. On IGN
 * pages it is used when no data-settings attribute is found, and on the fallback iframe page.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Xml;
using Microsoft.Win32;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace YouTubeDownloader
{
	public partial class VideoDownloader 
	{
        /// <summary>
        /// Tries several IGN page layouts in turn, and each step runs only when the previous match
        /// came back empty: a data-settings attribute on the page, then an embed iframe whose page
        /// holds data-settings, then a data-videourl page, then the widgets embed endpoint, then
        /// ParseIgnSource. If oTable is still empty after that, it scans vplayer iframes on the
        /// original page.
        /// </summary>
        private void StartDownloadIGN()
        {
            // If this thread should not continue
            if (!ShouldContinue())
                return;

            // Receives the cleaned title and then the full target path. It stays empty if no title
            // can be found.
            string strVideoName = String.Empty;

            // strSource is a field, not a local, and the fallback branches below overwrite it with
            // each page they fetch.
            this.strSource = this.GetStringFromUrl(m_Videourl, "Mozilla/4.0");
            // Keeps the original page text so that the vplayer fallback can scan it again after
            // strSource has been replaced by embed or widget pages.
            string strSourceBackup = this.strSource;
            // Clone copies the column layout of oTable but none of its rows. This table only
            // collects vplayer iframe links, which are handed to CheckForMoreFiles later.
            DataTable oTableTmp = oTable.Clone();

            try
            {
                // Leaves the method without raising another error event if the state is already
                // ErrorOccured when parsing would begin.
                if (m_DownloadState == enumDownloadState.ErrorOccured)
                    return;

                string strDecodedTitle = string.Empty;
                // When the page text is empty, every extraction step is skipped and only the
                // vplayer scan runs, on the same empty text.
                if (!String.IsNullOrEmpty(strSource))
                {
                    //get video embed link
                    string strExpression = "data-settings=\"(.*?)\"";
                    // The lazy group stops at the first double quote, so it captures the attribute
                    // value exactly. Singleline lets the pattern span line breaks.
                    Match oMatch = Regex.Match(this.strSource, strExpression, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Singleline);
                    // Regex.Match returns a failed match with an empty Value rather than null, so
                    // the empty-Value test is what detects "not found". The next pattern targets
                    // an article hero iframe.
                    if (oMatch == null || string.IsNullOrEmpty(oMatch.Value))
                    {
                        strExpression = "class=\"articlehero\"(.*?)</iframe>";
                        oMatch = Regex.Match(this.strSource, strExpression, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Singleline);
                        if (oMatch == null || string.IsNullOrEmpty(oMatch.Value))
                        {
                            // A third layout, where the player iframe carries id="video-player",
                            // is tried only when the article hero pattern also failed.
                            strExpression = "id=\"video-player\"(.*?)</iframe>";
                            oMatch = Regex.Match(this.strSource, strExpression, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Singleline);
                        }
                        if (oMatch != null && !String.IsNullOrEmpty(oMatch.Value))
                        {
                            if (oMatch.Groups.Count > 1)
                            {
                                // Group 1 holds everything between the marker and the closing
                                // iframe tag, so the src attribute of that iframe can be searched
                                // inside it.
                                string strTmpEmbedLink = oMatch.Groups[1].Value;
                                if (!String.IsNullOrEmpty(strTmpEmbedLink))
                                {
                                    strExpression = "src=\"(.*?)\"";
                                    oMatch = Regex.Match(strTmpEmbedLink, strExpression, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Singleline);
                                    if (oMatch != null && !String.IsNullOrEmpty(oMatch.Value))
                                    {
                                        if (oMatch.Groups.Count > 1)
                                        {
                                            string strVal = oMatch.Groups[1].Value;
                                            // The embed page replaces strSource, and data-settings
                                            // is searched for there. If it is missing, oMatch
                                            // stays empty and the next fallback runs against this
                                            // embed page rather than the original.
                                            strVal = MakeValidUrl(strVal);
                                            this.strSource = this.GetStringFromUrl(strVal, "Mozilla/4.0");
                                            strExpression = "data-settings=\"(.*?)\"";
                                            oMatch = Regex.Match(this.strSource, strExpression, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Singleline);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // Reached when no earlier strategy produced a data-settings match. A
                    // data-videourl attribute points to another page that may carry data-settings.
                    if (oMatch == null || string.IsNullOrEmpty(oMatch.Value))
                    {
                        strExpression = "data-videourl=\"(.*?)\"";
                        oMatch = Regex.Match(this.strSource, strExpression, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Singleline);
                        if (oMatch != null && !String.IsNullOrEmpty(oMatch.Value))
                        {
                            if (oMatch.Groups.Count > 1)
                            {
                                string strVal = oMatch.Groups[1].Value;
                                strVal = MakeValidUrl(strVal);
                                this.strSource = this.GetStringFromUrl(strVal, "Mozilla/4.0");

                                strExpression = "data-settings=\"(.*?)\"";
                                oMatch = Regex.Match(this.strSource, strExpression, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Singleline);
                            }
                        }
                    }
                    // Last resort before ParseIgnSource: the page address is wrapped in the IGN
                    // widgets embed URL, whose response is searched for data-settings.
                    if (oMatch == null || string.IsNullOrEmpty(oMatch.Value))
                    {
                        // new Uri throws on a relative or malformed m_Videourl. The catch at the
                        // end of the method then logs it and raises the error event.
                        Uri oUri = new Uri(m_Videourl);
                        string strMediaDomain = oUri.Host;
                        bool bIsMediaUrl = false;
                        if (!String.IsNullOrEmpty(strMediaDomain))
                        {
                            strMediaDomain = strMediaDomain.ToLower();
                            // If the address is already on the widgets host, no wrapping is done.
                            // oMatch then stays empty, and control goes to ParseIgnSource on the
                            // current strSource.
                            if (strMediaDomain.Contains("widgets.ign.com"))
                                bIsMediaUrl = true;
                        }
                        if (!bIsMediaUrl)
                        {
                            // m_Videourl is inserted into the url query parameter exactly as
                            // given, without encoding.
                            string strVal = string.Format("http://widgets.ign.com/video/embed/content.html?autoplay=true&url={0}", m_Videourl);
                            this.strSource = this.GetStringFromUrl(strVal, "Mozilla/4.0");

                            strExpression = "data-settings=\"(.*?)\"";
                            oMatch = Regex.Match(this.strSource, strExpression, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Singleline);
                        }
                    }
                    // A successful data-settings match is decoded as JSON. Without one, the else
                    // branch hands whatever page strSource currently holds to ParseIgnSource.
                    if (oMatch != null && !string.IsNullOrEmpty(oMatch.Value))
                    {
                        if (oMatch.Groups.Count > 1)
                        {
                            // The attribute value is HTML-encoded inside the page (quotes written
                            // as entities), so it has to be HtmlDecoded before it can be parsed as
                            // JSON. cJson.JsonDecode is expected to return a Hashtable for a JSON
                            // object. A top-level array or other type would make the cast below
                            // throw, and the outer catch would log that and raise the error event.
                            object resultObject = cJson.JsonDecode(HttpUtility.HtmlDecode(oMatch.Groups[1].Value));
                            if (resultObject != null)
                            {
                                Hashtable hmProps = (Hashtable)resultObject;

                                // Only the video entry is type-checked. metadata, thumbnails and
                                // assets are cast without a check, so a different JSON shape
                                // throws and is handled by the outer catch.
                                if(hmProps.ContainsKey("video") && hmProps["video"] != null && hmProps["video"].GetType() == typeof(Hashtable))
                                {
                                    Hashtable hmVideo = (Hashtable)hmProps["video"];
                                    if (hmVideo.ContainsKey("metadata") && hmVideo["metadata"] != null)
                                    {
                                        Hashtable hmVideoDict = (Hashtable)hmVideo["metadata"];
                                        if (hmVideoDict.ContainsKey("title") && hmVideoDict["title"] != null)
                                        {
                                            strDecodedTitle = Convert.ToString(hmVideoDict["title"]);
                                            // The title's characters are encoded with the system
                                            // default encoding and those bytes are read back as
                                            // UTF-8, so mis-decoded multibyte characters can be
                                            // recovered.
                                            byte[] bytes = Encoding.Default.GetBytes(strDecodedTitle);
                                            strDecodedTitle = Encoding.UTF8.GetString(bytes);

                                            strDecodedTitle = this.DecodedUrl(strDecodedTitle);
                                            strDecodedTitle = HttpUtility.HtmlDecode(strDecodedTitle); //Also contains &#039; &quot;
                                            // Pipe characters are removed before trimming, so "
                                            // News | Trailer " becomes "News  Trailer" with both
                                            // spaces kept.
                                            strDecodedTitle = strDecodedTitle.Replace("|", string.Empty);
                                            strDecodedTitle = strDecodedTitle.Trim();
                                        }
                                    }
                                    if (hmVideo.ContainsKey("thumbnails") && hmVideo["thumbnails"] != null)
                                    {
                                        // Each thumbnail that has a url overwrites m_ImagePath, so
                                        // the last such entry in the array is the one used.
                                        foreach (Hashtable dict in (ArrayList)hmVideo["thumbnails"])
                                        {
                                            if (dict.ContainsKey("url") && dict["url"] != null)
                                            {
                                                string strUrl = Convert.ToString(dict["url"]);
                                                m_ImagePath = strUrl;
                                            }
                                        }
                                    }
                                    if (hmVideo.ContainsKey("assets") && hmVideo["assets"] != null)
                                    {
                                        // Each asset becomes a candidate row only when it has a
                                        // positive height and a non-empty url. The extension is
                                        // always mp4 here.
                                        foreach (Hashtable dict in (ArrayList)hmVideo["assets"])
                                        {
                                            string strResolution = string.Empty;
                                            string strExt = "mp4";
                                            string strDownloadUrl = string.Empty;
                                            if (dict.ContainsKey("height") && dict["height"] != null)
                                            {
                                                strResolution = Convert.ToString(dict["height"]);
                                            }
                                            if (dict.ContainsKey("url") && dict["url"] != null)
                                            {
                                                strDownloadUrl = Convert.ToString(dict["url"]);
                                            }
                                            Int32 nResolution = 0;
                                            if (!String.IsNullOrEmpty(strResolution))
                                                nResolution = Convert.ToInt32(strResolution);
                                            if (nResolution > 0 && !String.IsNullOrEmpty(strDownloadUrl))
                                            {
                                                string strQuality = string.Empty;
                                                // Heights map to labels by lower bounds. For
                                                // example, 360 gives small, 480 medium, 540 large,
                                                // 720 hd720, 1080 hd1080, 1440 highres, 2160 4k, and
                                                // anything above 2160 gives 8k.
                                                if (nResolution > 2160)
                                                    strQuality = "8k";
                                                else if (nResolution > 1440)
                                                    strQuality = "4k";
                                                else if (nResolution > 1080)
                                                    strQuality = "highres";
                                                else if (nResolution > 720)
                                                    strQuality = "hd1080";
                                                else if (nResolution > 540)
                                                    strQuality = "hd720";
                                                else if (nResolution > 480)
                                                    strQuality = "large";
                                                else if (nResolution > 360)
                                                    strQuality = "medium";
                                                else if (nResolution > 0)
                                                    strQuality = "small";
                                                else
                                                    strQuality = string.Empty;

                                                // Labels that are not keys of oResolutionValue are
                                                // dropped, so only recognised qualities reach the
                                                // table.
                                                if (oResolutionValue.ContainsKey(strQuality))
                                                {
                                                    // The argument order (url, extension, quality)
                                                    // matches the ItemArray indexes 0, 1 and 2 that are
                                                    // read back when one row is selected.
                                                    AddToDownloadTable(oTable, strDownloadUrl, strExt, strQuality);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        //get playlist
                        ParseIgnSource(this.strSource, ref strDecodedTitle);
                    }
                }

                // Runs when none of the strategies above produced a row. Every vplayer iframe on
                // the original page is collected, and the first one's page may supply the streams.
                if (oTable.Rows.Count == 0)
                {
                    // The original page text is restored because strSource may now hold an embed
                    // or widget page.
                    this.strSource = strSourceBackup;

                    string strExpression = "class=\"vplayer\"(.*?)</iframe>";
                    MatchCollection oColection = Regex.Matches(this.strSource, strExpression, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Singleline);
                    for (int count = 0; count < oColection.Count; count++)
                    {
                        Match oTmpMatch = oColection[count];
                        if (oTmpMatch.Groups.Count > 1)
                        {
                            string strTmpLink = oTmpMatch.Groups[1].Value;
                            if (!String.IsNullOrEmpty(strTmpLink))
                            {
                                strExpression = "src=\"(.*?)\"";
                                Match oMatch = Regex.Match(strTmpLink, strExpression, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Singleline);
                                if (oMatch != null && !String.IsNullOrEmpty(oMatch.Value))
                                {
                                    if (oMatch.Groups.Count > 1)
                                    {
                                        string link = oMatch.Groups[1].Value;
                                        link = MakeValidUrl(link);
                                        // These links are stored in oTableTmp with the extension
                                        // value "youtube" and quality "large". They are not stored
                                        // in oTable, so they are never chosen as the main
                                        // download.
                                        string strExt = "youtube";
                                        AddToDownloadTable(oTableTmp, link, strExt, "large");
                                        // The linked page is fetched and parsed only while
                                        // oTableTmp holds fewer than two rows. Later iframe links
                                        // are recorded but not fetched, and ParseIgnSource puts
                                        // any streams it finds into oTable.
                                        if (oTableTmp.Rows.Count < 2)
                                        {
                                            this.strSource = this.GetStringFromUrl(link, "Mozilla/4.0");
                                            ParseIgnSource(this.strSource, ref strDecodedTitle);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // Video url found            
                if (oTable.Rows.Count > 0)
                {
                    // The requested quality is used without spaces, so "hd 720" becomes "hd720".
                    // This is done only when m_QualityWithoutSpace has not already been set.
                    if (string.IsNullOrEmpty(m_QualityWithoutSpace))
                    {
                        m_QualityWithoutSpace = m_Quality;
                        m_QualityWithoutSpace = Regex.Replace(m_Quality, @"[ ]", "");
                    }
                    string strDownloadUrl = string.Empty;
                    string strFileExt = string.Empty;
                    //get content from play list
                    if (oTable.Rows.Count > 0)
                    {
                        // With exactly one row, that row is used whatever quality was requested.
                        // Its own quality label replaces the requested one, so the file name shows
                        // what is actually downloaded.
                        if (oTable.Rows.Count == 1)
                        {
                            strDownloadUrl = Convert.ToString(oTable.Rows[0].ItemArray[0]);
                            m_QualityWithoutSpace = Convert.ToString(oTable.Rows[0].ItemArray[2]);
                            strFileExt = "." + Convert.ToString(oTable.Rows[0].ItemArray[1]);
                        }
                        else
                        {
                            // Requests for 8k, 4k, highres or hd1080 all ask GetDownloadUrl for
                            // hd1080. For example, a request for "4k" against rows hd1080 and
                            // hd720 looks up hd1080.
                            string strTmpQuality = m_QualityWithoutSpace.ToLower();
                            if (strTmpQuality == "8k" || strTmpQuality == "4k" || strTmpQuality == "highres" || strTmpQuality == "hd1080")
                            {
                                strDownloadUrl = GetDownloadUrl(oTable, "hd1080", ref strFileExt);
                            }
                            else
                            {
                                strDownloadUrl = GetDownloadUrl(oTable, m_QualityWithoutSpace, ref strFileExt);
                            }
                        }
                    }

                    // When no row matched and a QualityNotAvailable subscriber exists, the handler
                    // can set a new quality through the ref parameter. Spaces are stripped from it
                    // and the lookup is retried once.
                    if (string.IsNullOrEmpty(strDownloadUrl) && QualityNotAvailable != null)
                    {
                        if (oTable != null && oTable.Rows.Count > 0)
                        {
                            QualityNotAvailableHandler(this, oTable, ref m_QualityWithoutSpace);
                            m_QualityWithoutSpace = Regex.Replace(m_QualityWithoutSpace, @"[ ]", "");
                            strDownloadUrl = GetDownloadUrl(oTable, m_QualityWithoutSpace, ref strFileExt);
                        }
                        else
                        {
                            m_DownloadState = enumDownloadState.ErrorOccured;

                            Exception e = new Exception(GetCultureSpecificResourceString("VideoDownload_ErrorOccured"));
                            DownloadErrorHandler(this, e);
                            return;
                        }
                    }
                    //check video
                    if (String.IsNullOrEmpty(strDecodedTitle))
                    {
                        // With no title found, the page address becomes the title, and invalid
                        // file name characters are removed from it below.
                        strDecodedTitle = m_Videourl;
                    }
                    if (!String.IsNullOrEmpty(strDecodedTitle))
                    {
                        strVideoName = HttpUtility.HtmlDecode(strDecodedTitle);
                        m_VideoTitle = strDecodedTitle = strVideoName;
                        // Every character that Path.GetInvalidFileNameChars reports is escaped
                        // into one character class and removed. For example, "Review: Part 1?"
                        // becomes "Review Part 1".
                        string strRegex = new string(Path.GetInvalidFileNameChars());
                        strVideoName = System.Text.RegularExpressions.Regex.Replace(strVideoName, "[" + System.Text.RegularExpressions.Regex.Escape(strRegex) + "]", "");
                    }
                    // The bare cleaned title is kept before the path and suffix are added, because
                    // CheckForMoreFiles receives this form.
                    string strOrgVideoName = strVideoName;
                    // For example, location C:\Videos, title "Review Part 1", quality hd720 and
                    // extension .mp4 give C:\Videos\Review Part 1_hd720.mp4 before
                    // GetUniqueFileName is applied.
                    strVideoName = Path.Combine(m_Location, strVideoName + "_" + m_QualityWithoutSpace + strFileExt);
                    strVideoName = this.GetUniqueFileName(strVideoName);
                    m_DownloadUrl = strDownloadUrl;
                    // When resuming with a stored file name, that earlier file is kept so the
                    // transfer continues into it. Otherwise the new unique name is stored in both
                    // fields.
                    if (!string.IsNullOrEmpty(m_DownloadFileName) & m_Resume)
                    {
                        m_FileName = m_DownloadFileName;
                    }
                    else
                    {
                        m_FileName = m_DownloadFileName = strVideoName;
                    }
                    m_VideoTitle = strDecodedTitle;
                    m_DownloadState = enumDownloadState.Downloading;
                    // Details are saved with the Downloading state before the started event is
                    // raised and Start is called.
                    SaveDetail();
                    DownloadStartedHandler(this, strDecodedTitle, m_ImagePath);                    
                    Start();
                    //check other files
                    if (CheckForMoreFiles != null && oTableTmp.Rows.Count > 1 && !m_Resume)
                    {
                        // Extra vplayer links are offered only when more than one was collected
                        // and this is not a resumed download.
                        CheckForMoreFilesHandler(this, oTableTmp, strOrgVideoName);
                    }
                }
                else
                {
                    // Raise event
                    m_DownloadState = enumDownloadState.ErrorOccured;

                    // No candidate row was found by any strategy, so the download ends in the
                    // error state.
                    Exception e = new Exception(GetCultureSpecificResourceString("VideoDownload_ErrorOccured"));
                    DownloadErrorHandler(this, e);
                }
            }
            catch (Exception oException)
            {
                // Any exception is logged, m_DownloadState is set to ErrorOccured and
                // DownloadErrorHandler is raised on this path.
                oErrorLog.Write("StartDownloadIGN", oException.Message);
                // Rows already added to oTable and any m_ImagePath set before the exception are
                // left as they are.
                m_DownloadState = enumDownloadState.ErrorOccured;
                DownloadErrorHandler(this, new Exception(GetCultureSpecificResourceString("VideoDownload_ErrorOccured")));
            }
        }

        /// <summary>
        /// Reads the JSON object that follows "props" inside a script block and walks every entry
        /// of props.apolloState. Asset entries become oTable rows, thumbnail entries set
        /// m_ImagePath, and metadata entries set the ref title. Any exception is logged and not
        /// rethrown, so the caller keeps whatever rows, image path or title were set before the
        /// failure.
        /// </summary>
        private void ParseIgnSource(string strSource, ref string sTitle)
        {
            try
            {
                // The group takes everything after the "props" key up to the first closing script
                // tag. The key and opening brace are added back before decoding, so the decoder
                // receives a text that starts as a JSON object.
                string strExpression = "{\"props\":(.*?)</script>";
                Match oMatch = Regex.Match(strSource, strExpression, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Singleline);
                if (oMatch != null && !String.IsNullOrEmpty(oMatch.Value))
                {
                    if (oMatch.Groups.Count > 1)
                    {
                        string strApolloState = oMatch.Groups[1].Value;
                        if (!String.IsNullOrEmpty(strApolloState))
                        {
                            object resultObject = cJson.JsonDecode("{\"props\":" + strApolloState);
                            if (resultObject != null)
                            {
                                Hashtable hmProps = (Hashtable)resultObject;
                                if (hmProps.ContainsKey("props") && hmProps["props"] != null)
                                {
                                    Hashtable hmVideo = (Hashtable)hmProps["props"];
                                    if (hmVideo.ContainsKey("apolloState") && hmVideo["apolloState"] != null)
                                    {
                                        Hashtable hmVideoDict = (Hashtable)hmVideo["apolloState"];
                                        // Each apolloState value is cast to Hashtable. A value
                                        // that is not a JSON object throws and ends the whole walk
                                        // through the catch below.
                                        foreach (var resolution in hmVideoDict.Keys)
                                        {
                                            string strResolution = Convert.ToString(resolution);
                                            if (hmVideoDict[strResolution] != null)
                                            {
                                                Hashtable hmResolutionList = (Hashtable)hmVideoDict[strResolution];
                                                if (hmResolutionList.ContainsKey("__typename") && hmResolutionList["__typename"] != null)
                                                {
                                                    string strTypename = Convert.ToString(hmResolutionList["__typename"]);
                                                    if (!string.IsNullOrEmpty(strTypename))
                                                    {
                                                        strTypename = strTypename.ToLower();
                                                        // __typename is compared in lower case, so
                                                        // "PlayerPropsAsset" and "playerpropsasset" are
                                                        // treated the same. Any other type name is ignored.
                                                        if (strTypename == "playerpropsasset")
                                                        {
                                                            string strResolutionTmp = string.Empty;
                                                            string strExt = "mp4";
                                                            string strDownloadUrl = string.Empty;
                                                            if (hmResolutionList.ContainsKey("height") && hmResolutionList["height"] != null)
                                                            {
                                                                strResolutionTmp = Convert.ToString(hmResolutionList["height"]);
                                                            }
                                                            if (hmResolutionList.ContainsKey("url") && hmResolutionList["url"] != null)
                                                            {
                                                                strDownloadUrl = Convert.ToString(hmResolutionList["url"]);
                                                            }
                                                            Int32 nResolution = 0;
                                                            if (!String.IsNullOrEmpty(strResolutionTmp))
                                                                nResolution = Convert.ToInt32(strResolutionTmp);
                                                            if (nResolution > 0 && !String.IsNullOrEmpty(strDownloadUrl))
                                                            {
                                                                string strQuality = string.Empty;
                                                                // The same height-to-label table as in
                                                                // StartDownloadIGN, so a 720-pixel asset becomes
                                                                // hd720 and a 1440-pixel one becomes highres.
                                                                if (nResolution > 2160)
                                                                    strQuality = "8k";
                                                                else if (nResolution > 1440)
                                                                    strQuality = "4k";
                                                                else if (nResolution > 1080)
                                                                    strQuality = "highres";
                                                                else if (nResolution > 720)
                                                                    strQuality = "hd1080";
                                                                else if (nResolution > 540)
                                                                    strQuality = "hd720";
                                                                else if (nResolution > 480)
                                                                    strQuality = "large";
                                                                else if (nResolution > 360)
                                                                    strQuality = "medium";
                                                                else if (nResolution > 0)
                                                                    strQuality = "small";
                                                                else
                                                                    strQuality = string.Empty;

                                                                if (oResolutionValue.ContainsKey(strQuality))
                                                                {
                                                                    // Rows go into the shared oTable, which lets the
                                                                    // calling method see them after this method returns.
                                                                    AddToDownloadTable(oTable, strDownloadUrl, strExt, strQuality);
                                                                }
                                                            }
                                                        }
                                                        else if (strTypename == "playerpropsthumbnail")
                                                        {
                                                            if (hmResolutionList.ContainsKey("url") && hmResolutionList["url"] != null)
                                                            {
                                                                string strUrl = Convert.ToString(hmResolutionList["url"]);
                                                                // Hashtable enumeration order is not defined, so
                                                                // when several thumbnail entries exist, the one that
                                                                // ends up in m_ImagePath is not fixed.
                                                                m_ImagePath = strUrl;
                                                            }
                                                        }
                                                        else if (strTypename == "playerpropsmetadata")
                                                        {
                                                            if (hmResolutionList.ContainsKey("title") && hmResolutionList["title"] != null)
                                                            {
                                                                // The title gets the same encoding round trip and
                                                                // cleanup as the data-settings title. It is written
                                                                // only when a metadata entry with a title exists.
                                                                sTitle = Convert.ToString(hmResolutionList["title"]);
                                                                byte[] bytes = Encoding.Default.GetBytes(sTitle);
                                                                sTitle = Encoding.UTF8.GetString(bytes);

                                                                sTitle = this.DecodedUrl(sTitle);
                                                                sTitle = HttpUtility.HtmlDecode(sTitle); //Also contains &#039; &quot;
                                                                sTitle = sTitle.Replace("|", string.Empty);
                                                                sTitle = sTitle.Trim();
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
                    }
                }
            }
            catch (Exception oException)
            {
                // Failures are only logged. The caller then goes on with the rows, image path and
                // title already produced.
                oErrorLog.Write("ParseIgnSource", oException.Message);
            }
        }
        /// <summary>
        /// Finds the videa player iframe and fetches the XML description it points to. Each video
        /// source with a URL and height becomes an oTable row, and the row is then chosen, named
        /// and started in the same way as for IGN.
        /// </summary>
        private void StartDownloadVideahu()
        {
            // If this thread should not continue
            if (!ShouldContinue())
                return;

            // Receives the cleaned title and then the full target path.
            string strVideoName = String.Empty;

            // Unlike the IGN path, the original page text is not kept, because no step here needs
            // to parse it again.
            this.strSource = this.GetStringFromUrl(m_Videourl, "Mozilla/4.0");

            try
            {
                // Leaves the method quietly when the state is already ErrorOccured.
                if (m_DownloadState == enumDownloadState.ErrorOccured)
                    return;

                string strVideoTitle = string.Empty;
                string strVideaXml = string.Empty;
                if (!String.IsNullOrEmpty(strSource))
                {
                    //get video embed link
                    string strExpression = "<iframe.*?</iframe>";
                    // Every iframe element is matched, but only the one with id
                    // videa_player_iframe is used, and the loop stops at that iframe even if its
                    // src cannot be read.
                    MatchCollection oMatchCollection = Regex.Matches(this.strSource, strExpression, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Singleline);
                    if (oMatchCollection != null && oMatchCollection.Count > 0)
                    {
                        foreach (Match iFrameMatch in oMatchCollection)
                        {
                            if (iFrameMatch != null && !String.IsNullOrEmpty(iFrameMatch.Value))
                            {
                                string iFrame = iFrameMatch.Value;
                                // A lowercased copy is used only for the case-insensitive id test,
                                // and the src value is taken from the original text.
                                string iFrameLower = iFrame;
                                if (!String.IsNullOrEmpty(iFrameLower))
                                {
                                    iFrameLower = iFrameLower.ToLower();
                                }
                                if (!String.IsNullOrEmpty(iFrame) && iFrameLower.Contains("id=\"videa_player_iframe\""))
                                {
                                    strExpression = "src=\"(.*?)\"";
                                    Match oMatch = Regex.Match(iFrame, strExpression, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Singleline);
                                    if (oMatch != null && !String.IsNullOrEmpty(oMatch.Value))
                                    {
                                        if (oMatch.Groups.Count > 1)
                                        {
                                            string xmlLink = oMatch.Groups[1].Value;
                                            // The iframe src is HTML-encoded, so its parameters
                                            // are separated by "&amp;" rather than "&". Only the
                                            // f= parameter is carried over to the XML endpoint. If
                                            // there is none, the iframe src itself is fetched.
                                            string[] split = xmlLink.Split(new string[] { "?", "&amp;" }, StringSplitOptions.None);
                                            foreach (string str in split)
                                            {
                                                string sTmp = str;
                                                // The whole token, including the parameter value, is
                                                // lowercased before it is copied into the XML
                                                // address.
                                                sTmp = sTmp.ToLower();
                                                if(sTmp.StartsWith("f="))
                                                {
                                                    xmlLink = "https://videa.hu/videaplayer_get_xml.php?" + sTmp;
                                                    break;
                                                }
                                            }

                                            xmlLink = MakeValidUrl(xmlLink);
                                            // The response is kept in strVideaXml. If it is empty,
                                            // XML parsing is skipped and the method reports an
                                            // error because no rows were added.
                                            strVideaXml = this.GetStringFromUrl(xmlLink, "Mozilla/4.0");
                                        }
                                    }
                                    break;
                                }
                            }
                        }
                    }
                    //parse xml
                    if (!String.IsNullOrEmpty(strVideaXml))
                    {
                        XmlDocument xmlDoc = new XmlDocument();
                        // With no resolver, DTDs or external entities referenced by the response
                        // are not fetched while loading.
                        xmlDoc.XmlResolver = null;
                        // LoadXml throws on malformed XML. The catch logs it and raises the error
                        // event.
                        xmlDoc.LoadXml(strVideaXml);
                        // Only top-level nodes are checked, so the videa_video element has to be
                        // the document root. Names are compared in lower case.
                        foreach (XmlNode node in xmlDoc.ChildNodes)
                        {
                            string sNodeName = node.Name;
                            if (!String.IsNullOrEmpty(sNodeName))
                            {
                                sNodeName = sNodeName.ToLower();
                            }
                            if (sNodeName == "videa_video")
                            {
                                foreach (XmlNode node2 in node.ChildNodes)
                                {
                                    string sNodeName2 = node2.Name;
                                    if (!String.IsNullOrEmpty(sNodeName2))
                                    {
                                        sNodeName2 = sNodeName2.ToLower();
                                    }

                                    // The video element supplies the title and the poster image.
                                    // The poster address is passed to MakeValidUrl together with
                                    // the page address.
                                    if (sNodeName2 == "video")
                                    {
                                        foreach (XmlNode node3 in node2.ChildNodes)
                                        {
                                            string sNodeName3 = node3.Name;
                                            if (!String.IsNullOrEmpty(sNodeName3))
                                            {
                                                sNodeName3 = sNodeName3.ToLower();
                                            }
                                            if (sNodeName3 == "title")
                                            {
                                                strVideoTitle = node3.InnerText;
                                            }
                                            else if(sNodeName3 == "poster_src")
                                            {
                                                m_ImagePath = node3.InnerText;
                                                if(!String.IsNullOrEmpty(m_ImagePath))
                                                {
                                                    m_ImagePath = this.MakeValidUrl(m_ImagePath, m_Videourl);
                                                }
                                            }
                                        }
                                    }
                                    else if (sNodeName2 == "video_sources")
                                    {
                                        // Each child of video_sources is one candidate stream. Its
                                        // inner text is the URL, and its height and mimetype
                                        // attributes decide the quality and extension.
                                        foreach (XmlNode node3 in node2.ChildNodes)
                                        {
                                            string downloadUrl = string.Empty;
                                            string ext = string.Empty;
                                            string resolution = string.Empty;
                                            Int32 res = 0;

                                            downloadUrl = node3.InnerText;
                                            // A source element without attributes has no height,
                                            // so it is skipped entirely.
                                            if (node3.Attributes != null && node3.Attributes.Count > 0)
                                            {
                                                foreach (XmlAttribute atr in node3.Attributes)
                                                {
                                                    string sAtrName = atr.Name;
                                                    if (!String.IsNullOrEmpty(sAtrName))
                                                    {
                                                        sAtrName = sAtrName.ToLower();
                                                        if (sAtrName == "height")
                                                        {
                                                            resolution = atr.Value;
                                                        }
                                                        else if (sAtrName == "mimetype")
                                                        {
                                                            ext = atr.Value;
                                                        }
                                                    }
                                                }
                                                if (!String.IsNullOrEmpty(downloadUrl) && !String.IsNullOrEmpty(resolution))
                                                {
                                                    // Any mimetype containing "flv" gives flv, and every
                                                    // other or missing mimetype gives mp4. For example,
                                                    // video/x-flv becomes flv and video/mp4 becomes mp4.
                                                    if(!String.IsNullOrEmpty(ext))
                                                    {
                                                        ext = ext.ToLower();
                                                        if(ext.Contains("flv"))
                                                        {
                                                            ext = "flv";
                                                        }
                                                        else
                                                        {
                                                            ext = "mp4";
                                                        }
                                                    }
                                                    else
                                                    {
                                                        ext = "mp4";
                                                    }

                                                    if (!String.IsNullOrEmpty(resolution))
                                                        res = Convert.ToInt32(resolution);
                                                    if (res > 0 && !String.IsNullOrEmpty(downloadUrl))
                                                    {
                                                        // The stream URL is passed to MakeValidUrl with the
                                                        // page address before it is stored.
                                                        downloadUrl = MakeValidUrl(downloadUrl, m_Videourl);
                                                        
                                                        string strTmpQuality = string.Empty;
                                                        // These bounds differ from the IGN table and stop at
                                                        // hd1080. For example, 240 gives small, 360 medium,
                                                        // 480 large, 720 hd720, and 1080 or more gives
                                                        // hd1080.
                                                        if (res > 720)
                                                            strTmpQuality = "hd1080";
                                                        else if (res > 480)
                                                            strTmpQuality = "hd720";
                                                        else if (res > 360)
                                                            strTmpQuality = "large";
                                                        else if (res > 240)
                                                            strTmpQuality = "medium";
                                                        else if (res > 0)
                                                            strTmpQuality = "small";
                                                        else
                                                            strTmpQuality = string.Empty;

                                                        // Only labels that are keys of oResolutionValue
                                                        // become rows.
                                                        if (oResolutionValue.ContainsKey(strTmpQuality))
                                                        {
                                                            AddToDownloadTable(oTable, downloadUrl, ext, strTmpQuality);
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
                }

                // Video url found            
                if (oTable.Rows.Count > 0)
                {
                    // The requested quality without spaces is set only when it has not been set
                    // already, as in StartDownloadIGN.
                    if (string.IsNullOrEmpty(m_QualityWithoutSpace))
                    {
                        m_QualityWithoutSpace = m_Quality;
                        m_QualityWithoutSpace = Regex.Replace(m_Quality, @"[ ]", "");
                    }
                    string strDownloadUrl = string.Empty;
                    string strFileExt = string.Empty;
                    //get content from play list
                    if (oTable.Rows.Count > 0)
                    {
                        // A single source is always used, and its own quality label and extension
                        // replace the requested ones.
                        if (oTable.Rows.Count == 1)
                        {
                            strDownloadUrl = Convert.ToString(oTable.Rows[0].ItemArray[0]);
                            m_QualityWithoutSpace = Convert.ToString(oTable.Rows[0].ItemArray[2]);
                            strFileExt = "." + Convert.ToString(oTable.Rows[0].ItemArray[1]);
                        }
                        else
                        {
                            // Any request above hd1080 is looked up as hd1080, which is the
                            // highest label this parser produces.
                            string strTmpQuality = m_QualityWithoutSpace.ToLower();
                            if (strTmpQuality == "8k" || strTmpQuality == "4k" || strTmpQuality == "highres" || strTmpQuality == "hd1080")
                            {
                                strDownloadUrl = GetDownloadUrl(oTable, "hd1080", ref strFileExt);
                            }
                            else
                            {
                                strDownloadUrl = GetDownloadUrl(oTable, m_QualityWithoutSpace, ref strFileExt);
                            }
                        }
                    }

                    // As on the IGN path, a QualityNotAvailable subscriber can choose another
                    // quality through the ref parameter, and the lookup is retried once.
                    if (string.IsNullOrEmpty(strDownloadUrl) && QualityNotAvailable != null)
                    {
                        if (oTable != null && oTable.Rows.Count > 0)
                        {
                            QualityNotAvailableHandler(this, oTable, ref m_QualityWithoutSpace);
                            m_QualityWithoutSpace = Regex.Replace(m_QualityWithoutSpace, @"[ ]", "");
                            strDownloadUrl = GetDownloadUrl(oTable, m_QualityWithoutSpace, ref strFileExt);
                        }
                        else
                        {
                            m_DownloadState = enumDownloadState.ErrorOccured;

                            Exception e = new Exception(GetCultureSpecificResourceString("VideoDownload_ErrorOccured"));
                            DownloadErrorHandler(this, e);
                            return;
                        }
                    }
                    //check video
                    if (String.IsNullOrEmpty(strVideoTitle))
                    {
                        // The page address stands in as the title when the XML gave none.
                        strVideoTitle = m_Videourl;
                    }
                    if (!String.IsNullOrEmpty(strVideoTitle))
                    {
                        strVideoName = HttpUtility.HtmlDecode(strVideoTitle);
                        m_VideoTitle = strVideoTitle = strVideoName;
                        string strRegex = new string(Path.GetInvalidFileNameChars());
                        // Characters that are not allowed in file names are removed, so "Clip:
                        // 1/2" becomes "Clip 12".
                        strVideoName = System.Text.RegularExpressions.Regex.Replace(strVideoName, "[" + System.Text.RegularExpressions.Regex.Escape(strRegex) + "]", "");
                    }
                    // The target is the download folder plus title, underscore, quality and
                    // extension, for example "Clip 12_hd720.mp4".
                    strVideoName = Path.Combine(m_Location, strVideoName + "_" + m_QualityWithoutSpace + strFileExt);
                    strVideoName = this.GetUniqueFileName(strVideoName);
                    m_DownloadUrl = strDownloadUrl;                    
                    // A resumed download with a stored file name keeps writing to that file
                    // instead of the new unique name.
                    if (!string.IsNullOrEmpty(m_DownloadFileName) & m_Resume)
                    {
                        m_FileName = m_DownloadFileName;
                    }
                    else
                    {                        
                        m_FileName = m_DownloadFileName = strVideoName;
                    }
                    m_VideoTitle = strVideoTitle;
                    m_DownloadState = enumDownloadState.Downloading;
                    // The Downloading state is saved before the started event is raised and the
                    // transfer begins.
                    SaveDetail();
                    DownloadStartedHandler(this, strVideoTitle, m_ImagePath);                    
                    // No extra-file check follows here, because this path never collects
                    // alternative links.
                    Start();                    
                }
                else
                {
                    // Raise event
                    m_DownloadState = enumDownloadState.ErrorOccured;

                    // No source produced a row, so the error state is set and the error event is
                    // raised.
                    Exception e = new Exception(GetCultureSpecificResourceString("VideoDownload_ErrorOccured"));
                    DownloadErrorHandler(this, e);
                }
            }
            catch (Exception oException)
            {
                // The exception is logged; the state is set to ErrorOccured and the error event
                // is raised.
                oErrorLog.Write("StartDownloadVideahu", oException.Message);
                // Rows already added to oTable before the exception are left as they are.
                m_DownloadState = enumDownloadState.ErrorOccured;
                DownloadErrorHandler(this, new Exception(GetCultureSpecificResourceString("VideoDownload_ErrorOccured")));
            }
        }
    }
}
