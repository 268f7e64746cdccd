/*
 * Resolves a page URL into something downloadable for several site handlers, and parses DASH MPD
 * manifests into shared collections. StartDownloadFmoviespe scrapes a stream URL into oTable,
 * picks a row by quality, works out title, thumbnail and target file name, sets the download
 * fields, then calls SaveDetail, DownloadStartedHandler and Start in that order. The other
 * StartDownload handlers mostly build a YouTube watch URL or take an iframe src and hand it to
 * StartDownloadYoutube. The two manifest parsers clear and refill oDashmpdTable,
 * oDashmpdAudioTable and oDashmpdSegments, one entry per Representation. StartDownloadDashMpd
 * checks the pause, cancel and stop flags before it starts DoWorkDashMpd on a background thread.
 * Every catch logs through oErrorLog, and every catch except those in the manifest parsers also
 * sets m_DownloadState to ErrorOccured.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.IO;
using System.Xml;
using System.Data;
using System.Threading;

namespace YouTubeDownloader
{
    public partial class VideoDownloader
    {
        /// <summary>
        /// Scrapes the page at m_Videourl for a big-player div and follows its data-video URL. It
        /// takes the first file URL out of that page's player setup script and passes it to
        /// AddToDownloadTable. The rest of the method picks a row of oTable, derives title,
        /// thumbnail and file name, and starts the download.
        /// </summary>
        private void StartDownloadFmoviespe()
        {           
            // ShouldContinue is asked before anything is fetched; when it returns false the method
            // exits with no state change and no events.
            if (!ShouldContinue())
            {
                return;
            }
            string sVideoTitle = string.Empty;
            // The page goes into the strSource field, not a local, because the title and og:image
            // lookups further down search this same text. The call sits before the try, so an
            // exception thrown by the fetch itself is not handled by this method's catch.
            strSource = this.GetStringFromUrl(m_Videourl, "Mozilla/5.0");
            try
            {
                // Checked after the fetch, so an ErrorOccured state present at this point ends the
                // method before any parsing and without raising events.
                if (m_DownloadState == enumDownloadState.ErrorOccured)
                {
                    return;
                }

                string downloadUrl = string.Empty;
                string fileName = string.Empty;

                if (!string.IsNullOrEmpty(strSource))
                {
                    // Matches only the opening tag of a div whose class is exactly big-player. The
                    // [\W]*? allows spaces or other non-word characters between div and class.
                    // Singleline lets the tag span line breaks, and the lazy .*? stops at the
                    // first '>'.
                    string pattern = "<div[\\W]*?class=\"big-player\".*?>";
                    MatchCollection Mc = Regex.Matches(strSource, pattern, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Singleline);
                    if (Mc != null && Mc.Count>0)
                    {
                        foreach (Match M in Mc)
                        {
                            if (M != null && !string.IsNullOrEmpty(M.Value))
                            {
                                // Only the first non-empty div match is used: the break at the end
                                // of this block leaves the loop whether or not a data-video URL
                                // was found in it.
                                string sAnchor = M.Value;
                                if (!string.IsNullOrEmpty(sAnchor))
                                {
                                    // Group 1 is the attribute value up to the next double quote,
                                    // e.g. data-video="abc" gives abc, which MakeValidUrl then
                                    // receives.
                                    pattern = "data-video=\"(.*?)\"";
                                    Match urlMatch = Regex.Match(sAnchor, pattern, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Singleline);
                                    if (urlMatch != null && !string.IsNullOrEmpty(urlMatch.Value) && urlMatch.Groups.Count > 1)
                                    {
                                        string aUrl = urlMatch.Groups[1].Value;
                                        aUrl = MakeValidUrl(aUrl);
                                        // The player page is fetched with the same browser-like
                                        // user-agent string as the main page.
                                        string sResult = this.GetStringFromUrl(aUrl, "Mozilla/5.0");
                                        // Captures the object literal passed to
                                        // playerInstance.setup without its outer braces.
                                        // Singleline lets it span lines, and the lazy match ends
                                        // at the first '});'.
                                        pattern = "playerInstance.setup\\(\\{(.*?)}\\);";
                                        MatchCollection Mc1 = Regex.Matches(sResult, pattern, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Singleline);
                                        foreach (Match M1 in Mc1)
                                        {
                                            bool bBreak = false;
                                            if (M1 != null && !string.IsNullOrEmpty(M1.Value) && M1.Groups.Count > 1)
                                            {
                                                string sScript = M1.Groups[1].Value;
                                                if (!string.IsNullOrEmpty(sScript))
                                                {
                                                    // The setup text is split on commas with no JSON
                                                    // parsing, so the piece that contains sources must
                                                    // also hold the URL. That is the case when file is
                                                    // the first key of the first source object, as in
                                                    // sources:[{file:'a.mp4'.
                                                    foreach (string s in sScript.Split(new string[] { "," }, StringSplitOptions.None))
                                                    {
                                                        string sEl = s;
                                                        if (!string.IsNullOrEmpty(sEl))
                                                        {
                                                            // The lowercased copy is used only for the Contains
                                                            // test, so Sources or SOURCES also match.
                                                            sEl = sEl.ToLower();
                                                            if (sEl.Contains("sources"))
                                                            {
                                                                // Both removals start from s, the original piece,
                                                                // not from the lowercased copy, so the URL keeps its
                                                                // letter case; the patterns themselves ignore case.
                                                                sEl = Regex.Replace(s, "sources:\\[\\{", "", RegexOptions.IgnoreCase);
                                                                sEl = Regex.Replace(sEl, "file:", "", RegexOptions.IgnoreCase);
                                                                // Each Trim strips only its own character from both
                                                                // ends, so the order matters. Tracing "\r\n
                                                                // sources:[{file: 'a.mp4'": the replaces leave "\r\n
                                                                // 'a.mp4'", then the trims remove \r, then \n, then
                                                                // the spaces, then the quotes, leaving a.mp4.
                                                                sEl = sEl.Trim(new char[] { '\r' });
                                                                sEl = sEl.Trim(new char[] { '\n' });
                                                                sEl = sEl.Trim(new char[] { ' ' });
                                                                sEl = sEl.Trim(new char[] { '\'' });
                                                                sEl = sEl.Trim(new char[] { ' ' });
                                                                sEl = MakeValidUrl(sEl);
                                                                // The extension and quality given here are fixed
                                                                // values, not read from the page, so the quality
                                                                // lookup below must ask for hd1080 to find this row.
                                                                this.AddToDownloadTable(oTable, sEl, "mp4", "hd1080");
                                                                // bBreak carries the exit out of the setup-match
                                                                // loop as well, so only the first sources piece of
                                                                // the first setup block is used.
                                                                bBreak = true;
                                                                break;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            if (bBreak)
                                            {
                                                break;
                                            }
                                        }
                                    }
                                    // Reached after the first div with content whether or not a
                                    // URL was extracted, so any later big-player divs are never
                                    // looked at.
                                    break;
                                }
                            }
                        }
                    }
                }
                
                // The gate is the row count of the shared oTable field. With no row, the else
                // branch at the end reports the generic error.
                if (oTable.Rows.Count > 0)
                {
                    // A quality already stored in m_QualityWithoutSpace is kept. Otherwise it
                    // comes from m_Quality with spaces removed, e.g. "hd 720" becomes "hd720",
                    // with case unchanged.
                    if (string.IsNullOrEmpty(m_QualityWithoutSpace))
                    {
                        m_QualityWithoutSpace = m_Quality;
                        m_QualityWithoutSpace = Regex.Replace(m_Quality, "[ ]", "");
                    }
                    string sDownloadUrl = string.Empty;
                    string sFileExtension = string.Empty;
                    if (oTable.Rows.Count > 0)
                    {
                        // With exactly one row, its URL, extension and quality (columns 0, 1 and
                        // 2) are taken as they are. That row's quality then replaces the requested
                        // one, so it is what later appears in the file name.
                        if (oTable.Rows.Count == 1)
                        {
                            sDownloadUrl = Convert.ToString(oTable.Rows[0].ItemArray[0]);
                            m_QualityWithoutSpace = Convert.ToString(oTable.Rows[0].ItemArray[2]);
                            sFileExtension = "." + Convert.ToString(oTable.Rows[0].ItemArray[1]);
                        }
                        else
                        {
                            // Lowercased only for the comparison. 8k, 4k, highres and hd1080 all
                            // ask GetDownloadUrl for hd1080, e.g. "4K" becomes "4k" and maps to
                            // hd1080; any other quality is passed with its original case.
                            string sQuality = m_QualityWithoutSpace.ToLower();
                            if (sQuality == "8k" || sQuality == "4k" || sQuality == "highres" || sQuality == "hd1080")
                            {
                                sDownloadUrl = this.GetDownloadUrl(oTable, "hd1080", ref sFileExtension);
                            }
                            else
                            {
                                sDownloadUrl = this.GetDownloadUrl(oTable, m_QualityWithoutSpace, ref sFileExtension);
                            }
                        }
                    }

                    // Taken only when no URL was chosen and QualityNotAvailable has a subscriber.
                    // QualityNotAvailableHandler receives the table and the quality by ref, the
                    // returned quality is stripped of spaces, and GetDownloadUrl is tried again
                    // with it.
                    if (string.IsNullOrEmpty(sDownloadUrl) && this.QualityNotAvailable != null)
                    {
                        if (oTable != null && oTable.Rows.Count > 0)
                        {
                            this.QualityNotAvailableHandler(this, oTable, ref m_QualityWithoutSpace);
                            m_QualityWithoutSpace = Regex.Replace(m_QualityWithoutSpace, "[ ]", "");

                            sDownloadUrl = this.GetDownloadUrl(oTable, m_QualityWithoutSpace, ref sFileExtension);
                        }
                        else
                        {
                            m_DownloadState = enumDownloadState.ErrorOccured;

                            Exception oEx = new Exception(this.GetCultureSpecificResourceString("VideoDownload_ErrorOccured"));
                            DownloadErrorHandler(this, oEx);
                            return;
                        }
                    }

                    // The title is searched in the main page, not the player page. The order is
                    // meta name=title, meta property=title, the title element, then og:title as
                    // name and as property; each later pattern runs only when the earlier ones
                    // found nothing. None of them uses Singleline, so a value containing a line
                    // break does not match.
                    string pattern = "<meta name=\"title\" content=\"(.*?)\"[ ]{0,}>";
                    Match titleMatch = Regex.Match(strSource, pattern, RegexOptions.IgnoreCase);
                    if (titleMatch == null || string.IsNullOrEmpty(titleMatch.Value))
                    {
                        titleMatch = Regex.Match(strSource, "<meta property=\"title\" content=\"(.*?)\"[ ]{0,}>", RegexOptions.IgnoreCase);
                    }
                    if (titleMatch == null || string.IsNullOrEmpty(titleMatch.Value))
                    {
                        titleMatch = Regex.Match(strSource, "<title>(.*?)</title>", RegexOptions.IgnoreCase);
                    }
                    if (titleMatch == null || string.IsNullOrEmpty(titleMatch.Value))
                    {
                        titleMatch = Regex.Match(strSource, "<meta name=\"og:title\" content=\"(.*?)\"[ ]{0,}>", RegexOptions.IgnoreCase);
                    }
                    if (titleMatch == null || string.IsNullOrEmpty(titleMatch.Value))
                    {
                        titleMatch = Regex.Match(strSource, "<meta property=\"og:title\" content=\"(.*?)\"[ ]{0,}>", RegexOptions.IgnoreCase);
                    }
                    if (titleMatch != null && !string.IsNullOrEmpty(titleMatch.Value) && titleMatch.Groups.Count > 1)
                    {
                        sVideoTitle = titleMatch.Groups[1].Value;
                        // The title's characters are turned into bytes with the system default
                        // encoding and read back as UTF-8. The result then goes through DecodedUrl
                        // and HtmlDecode, so entities such as &amp; become &. After that, '|'
                        // characters are removed and both ends are trimmed.
                        byte[] b = System.Text.Encoding.Default.GetBytes(sVideoTitle);
                        sVideoTitle = System.Text.Encoding.UTF8.GetString(b);
                        sVideoTitle = this.DecodedUrl(sVideoTitle);
                        sVideoTitle = System.Web.HttpUtility.HtmlDecode(sVideoTitle);
                        sVideoTitle = sVideoTitle.Replace("|", string.Empty);
                        sVideoTitle = sVideoTitle.Trim();
                    }
                    // When every pattern failed, or the title cleaned down to nothing, the page
                    // URL stands in as the title. So the file-name block below runs unless
                    // m_Videourl is empty too.
                    if (string.IsNullOrEmpty(sVideoTitle))
                        sVideoTitle = this.m_Videourl;

                    if (!string.IsNullOrEmpty(sVideoTitle))
                    {
                        // The title is HTML-decoded once more and stored as m_VideoTitle. Only the
                        // file-name copy then loses every character in
                        // Path.GetInvalidFileNameChars, e.g. on Windows "A: B?" becomes "A B".
                        fileName = System.Web.HttpUtility.HtmlDecode(sVideoTitle);
                        m_VideoTitle = sVideoTitle = fileName;
                        // Regex.Escape makes characters such as '\', '|', '*' and '?' literal
                        // inside the character class built from the invalid-character set.
                        string strRegex = new string(System.IO.Path.GetInvalidFileNameChars());
                        fileName = Regex.Replace(fileName, "[" + Regex.Escape(strRegex) + "]", "");
                    }
                    
                    // Group 1 is the property|name alternation, so the image URL is group 2, which
                    // is why the check needs more than two groups.
                    Match imgMatch = imgMatch = Regex.Match(strSource, "<meta\\ (property|name)=\"og:image\"\\ content=\"(.*?)\"", RegexOptions.IgnoreCase); 
                    if (imgMatch != null && !string.IsNullOrEmpty(imgMatch.Value) &&
                        imgMatch.Groups.Count > 2)
                    {
                        // MakeValidUrl receives the raw content value. When the page has no
                        // og:image, m_ImagePath keeps whatever value it already had.
                        m_ImagePath = imgMatch.Groups[2].ToString();
                        m_ImagePath = MakeValidUrl(m_ImagePath);
                    }
                    // The target is m_Location joined with title, underscore, quality and
                    // extension, e.g. title "My clip" at hd1080 with .mp4 gives "My
                    // clip_hd1080.mp4". That path is passed to GetUniqueFileName, and its result
                    // is what gets used.
                    fileName = Path.Combine(m_Location, fileName + "_" + m_QualityWithoutSpace + sFileExtension);
                    fileName = GetUniqueFileName(fileName);

                    m_DownloadUrl = sDownloadUrl;
                    // When resuming with a stored m_DownloadFileName, the earlier name is kept as
                    // m_FileName. Otherwise the new name goes into both m_FileName and
                    // m_DownloadFileName.
                    if (!string.IsNullOrEmpty(m_DownloadFileName) & this.m_Resume)
                    {
                        m_FileName = m_DownloadFileName;
                    }
                    else
                    {
                        m_FileName = m_DownloadFileName = fileName;
                    }
                    m_VideoTitle = sVideoTitle;
                    // All download fields are set before the state becomes Downloading and
                    // SaveDetail is called. DownloadStartedHandler then gets the title and image
                    // URL, and Start runs last.
                    m_DownloadState = enumDownloadState.Downloading;
                    this.SaveDetail();
                    DownloadStartedHandler(this,sVideoTitle,m_ImagePath);
                    Start();
                }
                else
                {
                    // No row in oTable: the download is marked ErrorOccured, and
                    // DownloadErrorHandler gets an exception whose message is the
                    // VideoDownload_ErrorOccured resource string for the current culture.
                    m_DownloadState = enumDownloadState.ErrorOccured;

                    Exception oEx = new Exception(this.GetCultureSpecificResourceString("VideoDownload_ErrorOccured"));
                    DownloadErrorHandler(this, oEx);
                }
            }
            catch (Exception err)
            {
                // Errors here are logged, and the download is marked as failed.
                oErrorLog.Write("StartDownloadFmoviespe", err.Message);
                m_DownloadState = enumDownloadState.ErrorOccured;
                DownloadErrorHandler(this, err);
                SaveDetail();
            }
        }

        /// <summary>
        /// Looks in the page for a videos:'id' entry and, when one is found, downloads that id
        /// through StartDownloadYoutube as a YouTube watch URL. Without that entry, it passes the
        /// src of the first iframe to StartDownloadYoutube. Only when neither hand-off happens does
        /// it fall back to rows already in oTable, because nothing in this method adds rows.
        /// </summary>
        private void StartDownloadInspiretv()
        {
            if (!this.ShouldContinue())
            {
                return;
            }
            string sVideoTitle = string.Empty;
            string fileName = string.Empty;
            try
            {
                // A local strSource is used here, so the shared field is left as it was, and
                // GetStringFromUrl gets an empty user-agent string.
                string strSource = this.GetStringFromUrl(m_Videourl, string.Empty);
                if (!string.IsNullOrEmpty(strSource))
                {
                    // Group 1 is the text between single quotes after videos: and optional spaces,
                    // e.g. videos: 'abc123' gives abc123.
                    string pattern = "videos:[ ]{0,}'(.*?)'";
                    Match searchmatch = Regex.Match(strSource, pattern, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Singleline);
                    // When this pattern matches, the iframe search in the else branch is skipped
                    // even if the captured id turns out empty; that case goes straight on to the
                    // oTable check.
                    if (searchmatch != null && !string.IsNullOrEmpty(searchmatch.Value))
                    {
                        if (searchmatch.Groups.Count > 1)
                        {
                            string sVideoId = searchmatch.Groups[1].Value;
                            if (!string.IsNullOrEmpty(sVideoId))
                            {
                                // The method returns right after the hand-off, so none of the
                                // oTable handling below runs for this page.
                                string sYoutubeUrl = "https://www.youtube.com/watch?v=" + sVideoId;
                                this.StartDownloadYoutube(sYoutubeUrl);
                                return;
                            }
                        }
                    }
                    else
                    {
                        // Matches whole iframe elements across line breaks, each ending at its
                        // first closing tag.
                        pattern = "<iframe.*?</iframe>";
                        MatchCollection Mc = Regex.Matches(strSource, pattern, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Singleline);
                        if (Mc != null && Mc.Count > 0)
                        {
                            foreach (Match M in Mc)
                            {
                                if (M != null && !string.IsNullOrEmpty(M.Value))
                                {                                    
                                    string frameHtml = M.Value;
                                    string sIframe = frameHtml;
                                    if (!string.IsNullOrEmpty(sIframe))
                                    {
                                        sIframe = sIframe.ToLower();
                                    }
                                    // src is read from frameHtml, so the URL keeps its original
                                    // letter case.
                                    pattern = "src=\"(.*?)\"";
                                    Match urlMatch = Regex.Match(frameHtml, pattern, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Singleline);
                                    if (urlMatch != null && !string.IsNullOrEmpty(urlMatch.Value) && urlMatch.Groups.Count > 1)
                                    {
                                        string frameUrl = urlMatch.Groups[1].Value;
                                        // The iframe src is passed to StartDownloadYoutube as it
                                        // is, without MakeValidUrl.
                                        StartDownloadYoutube(frameUrl);
                                        return;
                                    }
                                    // Only the first non-empty iframe is examined; if it has no
                                    // src, the loop ends and the oTable check runs.
                                    break;
                                }
                            }
                        }
                    }
                }

                // Nothing earlier in this method adds rows, so this path works only with rows
                // already present in the shared oTable.
                if (oTable.Rows.Count > 0)
                {
                    if (string.IsNullOrEmpty(m_QualityWithoutSpace))
                    {
                        m_QualityWithoutSpace = m_Quality;
                        m_QualityWithoutSpace = Regex.Replace(m_Quality, "[ ]", "");
                    }
                    string sDownloadUrl = string.Empty;
                    string sFileExtension = string.Empty;
                    // The first row is taken without any quality matching, and its quality in
                    // column 2 replaces m_QualityWithoutSpace.
                    if (oTable.Rows.Count > 0)
                    {
                        sDownloadUrl = Convert.ToString(oTable.Rows[0].ItemArray[0]);
                        m_QualityWithoutSpace = Convert.ToString(oTable.Rows[0].ItemArray[2]);
                        sFileExtension = "." + Convert.ToString(oTable.Rows[0].ItemArray[1]);
                    }

                    if (string.IsNullOrEmpty(sDownloadUrl) && this.QualityNotAvailable != null)
                    {
                        if (oTable != null && oTable.Rows.Count > 0)
                        {
                            this.QualityNotAvailableHandler(this, oTable, ref m_QualityWithoutSpace);
                            m_QualityWithoutSpace = Regex.Replace(m_QualityWithoutSpace, "[ ]", "");

                            sDownloadUrl = this.GetDownloadUrl(oTable, m_QualityWithoutSpace, ref sFileExtension);
                        }
                        else
                        {
                            m_DownloadState = enumDownloadState.ErrorOccured;
                            
                            Exception oEx = new Exception(this.GetCultureSpecificResourceString("VideoDownload_ErrorOccured"));
                            DownloadErrorHandler(this, oEx);

                            this.SaveDetail();
                            return;
                        }
                    }
                    // fileName and sVideoTitle are never filled from the page in this method. With
                    // their initial empty values, the path is m_Location plus "_", quality and
                    // extension, e.g. "_hd720.mp4".
                    fileName = Path.Combine(m_Location, fileName + "_" + m_QualityWithoutSpace + sFileExtension);
                    fileName = GetUniqueFileName(fileName);

                    m_DownloadUrl = sDownloadUrl;
                    // Same resume rule as in StartDownloadFmoviespe: a stored m_DownloadFileName
                    // is reused when m_Resume is set.
                    if (!string.IsNullOrEmpty(m_DownloadFileName) & this.m_Resume)
                    {
                        m_FileName = m_DownloadFileName;
                    }
                    else
                    {
                        m_FileName = m_DownloadFileName = fileName;
                    }
                    m_VideoTitle = sVideoTitle;
                    m_DownloadState = enumDownloadState.Downloading;
                    this.SaveDetail();
                    DownloadStartedHandler(this, sVideoTitle, m_ImagePath);
                    Start();
                }
                else
                {
                    m_DownloadState = enumDownloadState.ErrorOccured;
                    
                    Exception oEx = new Exception(this.GetCultureSpecificResourceString("VideoDownload_ErrorOccured"));
                    DownloadErrorHandler(this, oEx);
                }
            }
            catch (Exception err)
            {
                // The log entry is tagged with the method name, so each site handler's failures
                // appear under its own name.
                oErrorLog.Write("StartDownloadInspiretv", err.Message);
                m_DownloadState = enumDownloadState.ErrorOccured;
                DownloadErrorHandler(this, err);
                this.SaveDetail();
            }
        }

        /// <summary>
        /// Takes the video id from the dataid query value of m_Videourl itself, without fetching
        /// any page, and hands a YouTube watch URL for it to StartDownloadYoutube. With no dataid
        /// value, it returns without changing m_DownloadState or raising any event.
        /// </summary>
        private void StartDownloadgardatec()
        {
            // Clears the shared strSource field; this handler reads only the URL and never fills
            // it.
            strSource = string.Empty;
            try
            {
                string sVideoId = string.Empty;
                // The lazy group stops at the first '&' or at the end, e.g. a query of
                // ?dataid=abc123&lang=en gives abc123. Multiline lets $ also match just before a
                // line break.
                Match m1 = Regex.Match(m_Videourl, "dataid=(.*?)(&|$)", RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Singleline);
                if (m1 != null && !string.IsNullOrEmpty(m1.Value) && m1.Groups.Count > 1)
                {
                    sVideoId = m1.Groups[1].Value;
                }

                if (!string.IsNullOrEmpty(sVideoId))
                {
                    string sYoutubeUrl = "https://www.youtube.com/watch?v=" + sVideoId;
                    this.StartDownloadYoutube(sYoutubeUrl);
                }
                
            }
            catch (Exception err)
            {
                oErrorLog.Write("StartDownloadgardatec", err.Message);
                m_DownloadState = enumDownloadState.ErrorOccured;
                DownloadErrorHandler(this, err);
                this.SaveDetail();
            }
        }

        /// <summary>
        /// Same behaviour as StartDownloadgardatec: it reads the dataid query value and hands off by
        /// id.
        /// </summary>
        private void StartDownloadfastytd()
        {
            strSource = string.Empty;
            try
            {
                string sVideoId = string.Empty;
                // Same dataid extraction as in StartDownloadgardatec, so the same abc123 example
                // holds here.
                Match m1 = Regex.Match(m_Videourl, "dataid=(.*?)(&|$)", RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Singleline);
                if (m1 != null && !string.IsNullOrEmpty(m1.Value) && m1.Groups.Count > 1)
                {
                    sVideoId = m1.Groups[1].Value;
                }

                if (!string.IsNullOrEmpty(sVideoId))
                {
                    string sYoutubeUrl = "https://www.youtube.com/watch?v=" + sVideoId;
                    this.StartDownloadYoutube(sYoutubeUrl);
                }

            }
            catch (Exception err)
            {
                oErrorLog.Write("StartDownloadfastytd", err.Message);
                m_DownloadState = enumDownloadState.ErrorOccured;
                DownloadErrorHandler(this, err);
                this.SaveDetail();
            }
        }

        /// <summary>
        /// Downloads a DASH MPD manifest and fills three shared collections. oDashmpdTable gets one
        /// row per video Representation: base URL, extension, quality name, the oResolutionValue
        /// entry for that quality, id and last segment position. oDashmpdAudioTable gets base URL,
        /// extension and sampling rate for every other Representation, and oDashmpdSegments maps a
        /// Representation id to its numbered segment URLs. The mime type comes from each
        /// AdaptationSet, and sets without one are skipped.
        /// </summary>
        private void DownloadFromDashMpdManifest(string sManifestUrl)
        {
            try
            {
                // All three collections are cleared first, so an empty response or a parse error
                // leaves them empty or partly filled rather than holding an earlier manifest.
                oDashmpdTable.Rows.Clear();
                oDashmpdAudioTable.Rows.Clear();
                oDashmpdSegments.Clear();
                // The manifest is requested with a full desktop-browser user-agent string rather
                // than the short one used for pages.
                string sResult = this.GetStringFromUrl(sManifestUrl, "Mozilla/5.0 (Windows NT 6.1; rv:59.0) Gecko/20100101 Firefox/59.0");
                XmlDocument oXml = new XmlDocument();
                if (string.IsNullOrEmpty(sResult))
                {
                    return;
                }
                // LoadXml throws on malformed XML, and the catch below only logs that.
                oXml.LoadXml(sResult);
                // Top-level children can include an XML declaration or comments; only an element
                // named MPD, in any letter case, is walked. XmlNode.Name includes any namespace
                // prefix, so a prefixed element is not matched here or at the deeper levels.
                foreach (XmlNode nodeMpd in oXml.ChildNodes)
                {
                    string sMpd = nodeMpd.Name;
                    if (!string.IsNullOrEmpty(sMpd))
                    {
                        sMpd = sMpd.ToLower();
                    }
                    if (sMpd == "mpd")
                    {
                        foreach (XmlNode nodePeriod in nodeMpd.ChildNodes)
                        {
                            string sPeriod = nodePeriod.Name;
                            if (!string.IsNullOrEmpty(sPeriod))
                            {
                                sPeriod = sPeriod.ToLower();
                            }
                            if (sPeriod == "period")
                            {
                                foreach (XmlNode nodeAdaptation in nodePeriod.ChildNodes)
                                {
                                    string sAdaptation = nodeAdaptation.Name;
                                    if (!string.IsNullOrEmpty(sAdaptation))
                                    {
                                        sAdaptation = sAdaptation.ToLower();
                                    }
                                    if (sAdaptation == "adaptationset")
                                    {
                                        // Attribute lookups use the exact attribute name, unlike
                                        // element names, which are lowercased before comparing.
                                        // The mimeType value itself is lowercased, so Video/MP4
                                        // still counts as video.
                                        XmlAttribute attrMimeType = nodeAdaptation.Attributes["mimeType"];
                                        string sMimeType = string.Empty;
                                        if (attrMimeType != null)
                                        {
                                            sMimeType = attrMimeType.Value;
                                            sMimeType = sMimeType.ToLower();
                                        }
                                        // An AdaptationSet without a mimeType attribute, or with
                                        // an empty one, is skipped with all its Representations.
                                        if (!string.IsNullOrEmpty(sMimeType))
                                        {
                                            {
                                                foreach (XmlNode nodeRepresentation in nodeAdaptation.ChildNodes)
                                                {
                                                    string sRepresentation = nodeRepresentation.Name;
                                                    if (!string.IsNullOrEmpty(sRepresentation))
                                                    {
                                                        sRepresentation = sRepresentation.ToLower();
                                                    }
                                                    if (sRepresentation == "representation")
                                                    {
                                                        XmlAttribute attrCodecs = nodeRepresentation.Attributes["codecs"];
                                                        XmlAttribute attrId = nodeRepresentation.Attributes["id"];
                                                        string sCodecs = string.Empty;
                                                        string sId = string.Empty;
                                                        if (attrCodecs != null)
                                                        {
                                                            sCodecs = attrCodecs.Value;
                                                        }
                                                        if (attrId != null)
                                                        {
                                                            sId = attrId.Value;
                                                        }
                                                        // Any mime type containing "video" takes this
                                                        // branch; every other non-empty type goes to the
                                                        // audio branch, including types that are neither.
                                                        if (sMimeType.Contains("video"))
                                                        {
                                                            // GetMatchedValue gets the pattern video/(.*?)$,
                                                            // whose group for video/mp4 is mp4.
                                                            string sExtension = this.GetMatchedValue(sMimeType, "video/(.*?)$");
                                                            XmlAttribute attrHeight = nodeRepresentation.Attributes["height"];
                                                            string sHeight = string.Empty;
                                                            if (attrHeight != null)
                                                            {
                                                                sHeight = attrHeight.Value;
                                                            }
                                                            string sQuality = string.Empty;
                                                            // Convert.ToInt32 of an empty string throws
                                                            // FormatException, so a video Representation without
                                                            // a height attribute ends the whole parse in the
                                                            // catch.
                                                            int nHeight = Convert.ToInt32(sHeight);
                                                            // Heights map to names by strict greater-than steps:
                                                            // 1080 gives hd1080, 721 gives hd1080, 720 gives
                                                            // hd720, 1440 gives highres, and 0 or less gives an
                                                            // empty name.
                                                            if (nHeight > 1080)
                                                            {
                                                                sQuality = "highres";  // "4096x2160";
                                                            }
                                                            else if (nHeight > 720)
                                                            {
                                                                sQuality = "hd1080"; // "1920x1080";
                                                            }
                                                            else if (nHeight > 480)
                                                            {
                                                                sQuality = "hd720"; // "1280x720";
                                                            }
                                                            else if (nHeight > 360)
                                                            {
                                                                sQuality = "large"; // "854x480";
                                                            }
                                                            else if (nHeight > 240)
                                                            {
                                                                sQuality = "medium"; // "640x360";
                                                            }
                                                            else if (nHeight > 0)
                                                            {
                                                                sQuality = "small"; // "426x240";
                                                            }
                                                            else
                                                            {
                                                                sQuality = string.Empty;
                                                            }
                                                            // nPosition ends up holding the last position
                                                            // assigned while reading the segment list and is
                                                            // stored in the row; it stays 0 when the
                                                            // Representation has no SegmentList.
                                                            string sBaseUrl = string.Empty;
                                                            int nPosition = 0;
                                                            foreach (XmlNode nodeBaseUrl in nodeRepresentation.ChildNodes)
                                                            {
                                                                string sBaseUrlName = nodeBaseUrl.Name;
                                                                if (!string.IsNullOrEmpty(sBaseUrlName))
                                                                {
                                                                    sBaseUrlName = sBaseUrlName.ToLower();
                                                                }
                                                                if (sBaseUrlName == "baseurl")
                                                                {
                                                                    // A BaseURL's first child is its text node; an empty
                                                                    // BaseURL element leaves sBaseUrl as it was, and a
                                                                    // later BaseURL overwrites an earlier one.
                                                                    if (nodeBaseUrl.ChildNodes.Count > 0)
                                                                    {
                                                                        sBaseUrl = nodeBaseUrl.ChildNodes[0].Value;
                                                                    }
                                                                }
                                                                else if (sBaseUrlName == "segmentlist")
                                                                {
                                                                    // Keys are segment positions; values are the media
                                                                    // URLs of SegmentURL elements and the sourceURL of
                                                                    // Initialization.
                                                                    Dictionary<int, string> oUrl = new Dictionary<int, string>();
                                                                    foreach (XmlNode nodeSegment in nodeBaseUrl.ChildNodes)
                                                                    {
                                                                        string sSegmentName = nodeSegment.Name;
                                                                        if (!string.IsNullOrEmpty(sSegmentName))
                                                                        {
                                                                            sSegmentName = sSegmentName.ToLower();
                                                                        }
                                                                        if (sSegmentName == "segmenturl" || sSegmentName == "initialization")
                                                                        {
                                                                            string sUrl = string.Empty;
                                                                            string sAttrName = "media";
                                                                            if (sSegmentName == "initialization")
                                                                            {
                                                                                sAttrName = "sourceURL";
                                                                            }
                                                                            XmlAttribute attrNode = nodeSegment.Attributes[sAttrName];
                                                                            if (attrNode != null)
                                                                            {
                                                                                sUrl = attrNode.Value;
                                                                            }
                                                                            if (!string.IsNullOrEmpty(sUrl))
                                                                            {
                                                                                // The position is the number after sq/ in the URL,
                                                                                // e.g. a URL containing sq/12/ gives 12. A URL
                                                                                // without it reuses the previous position, which
                                                                                // starts at 0, and a non-numeric value makes
                                                                                // Convert.ToInt32 throw.
                                                                                string pattern = "sq/(.*?)/";
                                                                                Match m = Regex.Match(sUrl, pattern, RegexOptions.IgnoreCase);
                                                                                if (m != null && !string.IsNullOrEmpty(m.Value) && m.Groups.Count > 1)
                                                                                {
                                                                                    nPosition = Convert.ToInt32(m.Groups[1].Value);
                                                                                }
                                                                                // A taken position is bumped by one only once. An
                                                                                // Initialization without sq/ gets 0, and a next URL
                                                                                // also without sq/ gets 1. If the bumped key is
                                                                                // taken as well, e.g. 0 and 1 exist and the next URL
                                                                                // has sq/0, Dictionary.Add throws and the catch ends
                                                                                // the parse.
                                                                                if (oUrl.ContainsKey(nPosition))
                                                                                {
                                                                                    nPosition++;
                                                                                }
                                                                                oUrl.Add(nPosition, sUrl);
                                                                            }
                                                                        }
                                                                    }
                                                                    // Segments are stored under the Representation id
                                                                    // only when at least one URL was found; a second
                                                                    // Representation with the same id makes Add throw.
                                                                    if (oUrl.Count > 0)
                                                                    {
                                                                        oDashmpdSegments.Add(sId, oUrl);
                                                                    }
                                                                }
                                                            }
                                                            // oResolutionValue is indexed with the quality name,
                                                            // which is the empty string when the height was 0 or
                                                            // less.
                                                            oDashmpdTable.Rows.Add(sBaseUrl, sExtension, sQuality, oResolutionValue[sQuality], sId,nPosition);
                                                        }
                                                        else
                                                        {
                                                            // GetMatchedValue gets the pattern audio/(.*?)$,
                                                            // whose group for audio/mp4 is mp4.
                                                            string sExtension = this.GetMatchedValue(sMimeType, "audio/(.*?)$");
                                                            XmlAttribute attrSamplingRate = nodeRepresentation.Attributes["audioSamplingRate"];
                                                            string sSamplingRate = string.Empty;
                                                            string sBaseUrl = string.Empty;
                                                            if (attrSamplingRate != null)
                                                            {
                                                                sSamplingRate = attrSamplingRate.Value;
                                                            }
                                                            // Only the first BaseURL child is read; the loop
                                                            // stops there.
                                                            foreach (XmlNode nodeBaseUrl in nodeRepresentation.ChildNodes)
                                                            {
                                                                string sBaseNodeName = nodeBaseUrl.Name;
                                                                if (!string.IsNullOrEmpty(sBaseNodeName))
                                                                {
                                                                    sBaseNodeName = sBaseNodeName.ToLower();
                                                                }
                                                                if (sBaseNodeName == "baseurl")
                                                                {
                                                                    if (nodeBaseUrl.ChildNodes.Count > 0)
                                                                    {
                                                                        sBaseUrl = nodeBaseUrl.ChildNodes[0].Value;
                                                                    }
                                                                    break;
                                                                }
                                                            }
                                                            // A missing audioSamplingRate leaves an empty
                                                            // string, and Convert.ToInt32 then throws, ending
                                                            // the parse in the catch.
                                                            oDashmpdAudioTable.Rows.Add(sBaseUrl, sExtension, Convert.ToInt32(sSamplingRate));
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
            catch (Exception err)
            {
                // Only logged: m_DownloadState is not changed and no error event is raised, so
                // callers see the collections as far as they were filled.
                oErrorLog.Write("DownloadFromDashMpdManifest:", err.Message);
            }
        }

        /// <summary>
        /// Same walk as DownloadFromDashMpdManifest for a different manifest layout. mimeType is
        /// read from each Representation instead of its AdaptationSet, and segment URLs come from a
        /// SegmentTemplate child instead of a SegmentList. A Representation without mimeType gets
        /// an empty type and is handled by the audio branch.
        /// </summary>
        private void DownloadFromDashMpdManifestfb(string sManifestUrl)
        {
            try
            {
                oDashmpdTable.Rows.Clear();
                oDashmpdAudioTable.Rows.Clear();
                oDashmpdSegments.Clear();
                string sResult = this.GetStringFromUrl(sManifestUrl, "Mozilla/5.0 (Windows NT 6.1; rv:59.0) Gecko/20100101 Firefox/59.0");
                XmlDocument oXml = new XmlDocument();
                if (string.IsNullOrEmpty(sResult))
                {
                    return;
                }
                oXml.LoadXml(sResult);
                foreach (XmlNode nodeMpd in oXml.ChildNodes)
                {
                    string sMpd = nodeMpd.Name;
                    if (!string.IsNullOrEmpty(sMpd))
                    {
                        sMpd = sMpd.ToLower();
                    }
                    if (sMpd == "mpd")
                    {
                        foreach (XmlNode nodePeriod in nodeMpd.ChildNodes)
                        {
                            string sPeriod = nodePeriod.Name;
                            if (!string.IsNullOrEmpty(sPeriod))
                            {
                                sPeriod = sPeriod.ToLower();
                            }
                            if (sPeriod == "period")
                            {
                                foreach (XmlNode nodeAdaptation in nodePeriod.ChildNodes)
                                {
                                    string sAdaptation = nodeAdaptation.Name;
                                    if (!string.IsNullOrEmpty(sAdaptation))
                                    {
                                        sAdaptation = sAdaptation.ToLower();
                                    }
                                    if (sAdaptation == "adaptationset")
                                    {
                                        foreach (XmlNode nodeRepresentation in nodeAdaptation.ChildNodes)
                                        {
                                            string sRepresentation = nodeRepresentation.Name;
                                            if (!string.IsNullOrEmpty(sRepresentation))
                                            {
                                                sRepresentation = sRepresentation.ToLower();
                                            }
                                            if (sRepresentation == "representation")
                                            {
                                                XmlAttribute attrCodecs = nodeRepresentation.Attributes["codecs"];
                                                XmlAttribute attrId = nodeRepresentation.Attributes["id"];

                                                XmlAttribute attrMimeType = nodeRepresentation.Attributes["mimeType"];
                                                
                                                string sMimeType = string.Empty;
                                                
                                                if (attrMimeType != null)
                                                {
                                                    sMimeType = attrMimeType.Value;
                                                    sMimeType = sMimeType.ToLower();
                                                }
                                                string sCodecs = string.Empty;
                                                string sId = string.Empty;

                                                if (attrCodecs != null)
                                                {
                                                    sCodecs = attrCodecs.Value;
                                                }
                                                if (attrId != null)
                                                {
                                                    sId = attrId.Value;
                                                }
                                                   
                                                // Every Representation under an AdaptationSet is
                                                // visited here, because the mime-type test moved
                                                // from the set to the Representation.
                                                if (sMimeType.Contains("video"))
                                                {
                                                    string sExtension = this.GetMatchedValue(sMimeType, "video/(.*?)$");
                                                    // Reads the height attribute and maps it with the
                                                    // same thresholds as the other parser, e.g. 480
                                                    // gives large and 360 gives medium.
                                                    XmlAttribute attrWidth = nodeRepresentation.Attributes["height"];
                                                    string sWidth = string.Empty;
                                                    if (attrWidth != null)
                                                    {
                                                        sWidth = attrWidth.Value;
                                                    }
                                                    string sQuality = string.Empty;
                                                    int nokata = Convert.ToInt32(sWidth);
                                                    if (nokata > 1080)
                                                    {
                                                        sQuality = "highres";  // "4096x2160";
                                                    }
                                                    else if (nokata > 720)
                                                    {
                                                        sQuality = "hd1080"; // "1920x1080";
                                                    }
                                                    else if (nokata > 480)
                                                    {
                                                        sQuality = "hd720"; // "1280x720";
                                                    }
                                                    else if (nokata > 360)
                                                    {
                                                        sQuality = "large"; // "854x480";
                                                    }
                                                    else if (nokata > 240)
                                                    {
                                                        sQuality = "medium"; // "640x360";
                                                    }
                                                    else if (nokata > 0)
                                                    {
                                                        sQuality = "small"; // "426x240";
                                                    }
                                                    else
                                                    {
                                                        sQuality = string.Empty;
                                                    }
                                                    // No BaseURL is read in this video branch, so the
                                                    // row's base URL stays empty and the URLs exist only
                                                    // in oDashmpdSegments under sId, if any were found.
                                                    string sBaseUrl = string.Empty;
                                                    int nPosition = 0;
                                                    foreach (XmlNode nodeBaseUrl in nodeRepresentation.ChildNodes)
                                                    {
                                                        string sBaseUrlName = nodeBaseUrl.Name;
                                                        if (!string.IsNullOrEmpty(sBaseUrlName))
                                                        {
                                                            sBaseUrlName = sBaseUrlName.ToLower();
                                                        }
                                                        // Only SegmentURL and Initialization children of the
                                                        // SegmentTemplate are collected, with the same sq/
                                                        // numbering and one-step duplicate bump as the
                                                        // SegmentList case.
                                                        if (sBaseUrlName == "segmenttemplate")
                                                        {
                                                            Dictionary<int, string> oUrl = new Dictionary<int, string>();
                                                            foreach (XmlNode nodeSegment in nodeBaseUrl.ChildNodes)
                                                            {
                                                                string sSegmentName = nodeSegment.Name;
                                                                if (!string.IsNullOrEmpty(sSegmentName))
                                                                {
                                                                    sSegmentName = sSegmentName.ToLower();
                                                                }
                                                                if (sSegmentName == "segmenturl" || sSegmentName == "initialization")
                                                                {
                                                                    string sUrl = string.Empty;
                                                                    string sAttrName = "media";
                                                                    if (sSegmentName == "initialization")
                                                                    {
                                                                        sAttrName = "sourceURL";
                                                                    }
                                                                    XmlAttribute attrNode = nodeSegment.Attributes[sAttrName];
                                                                    if (attrNode != null)
                                                                    {
                                                                        sUrl = attrNode.Value;
                                                                    }
                                                                    if (!string.IsNullOrEmpty(sUrl))
                                                                    {
                                                                        string pattern = "sq/(.*?)/";
                                                                        Match m = Regex.Match(sUrl, pattern, RegexOptions.IgnoreCase);
                                                                        if (m != null && !string.IsNullOrEmpty(m.Value) && m.Groups.Count > 1)
                                                                        {
                                                                            nPosition = Convert.ToInt32(m.Groups[1].Value);
                                                                        }
                                                                        if (oUrl.ContainsKey(nPosition))
                                                                        {
                                                                            nPosition++;
                                                                        }
                                                                        oUrl.Add(nPosition, sUrl);
                                                                    }
                                                                }
                                                            }
                                                            if (oUrl.Count > 0)
                                                            {
                                                                oDashmpdSegments.Add(sId, oUrl);
                                                            }
                                                        }
                                                    }
                                                    // The row has the same column order as the video
                                                    // rows added by DownloadFromDashMpdManifest.
                                                    oDashmpdTable.Rows.Add(sBaseUrl, sExtension, sQuality, oResolutionValue[sQuality], sId, nPosition);
                                                }
                                                else
                                                {
                                                    string sExtension = this.GetMatchedValue(sMimeType, "audio/(.*?)$");
                                                    XmlAttribute attrSamplingRate = nodeRepresentation.Attributes["audioSamplingRate"];
                                                    string sSamplingRate = string.Empty;
                                                    string sBaseUrl = string.Empty;
                                                    if (attrSamplingRate != null)
                                                    {
                                                        sSamplingRate = attrSamplingRate.Value;
                                                    }
                                                    foreach (XmlNode nodeBaseUrl in nodeRepresentation.ChildNodes)
                                                    {
                                                        string sBaseNodeName = nodeBaseUrl.Name;
                                                        if (!string.IsNullOrEmpty(sBaseNodeName))
                                                        {
                                                            sBaseNodeName = sBaseNodeName.ToLower();
                                                        }
                                                        if (sBaseNodeName == "baseurl")
                                                        {
                                                            if (nodeBaseUrl.ChildNodes.Count > 0)
                                                            {
                                                                sBaseUrl = nodeBaseUrl.ChildNodes[0].Value;
                                                            }
                                                            break;
                                                        }
                                                    }
                                                    // As in the other parser, a missing
                                                    // audioSamplingRate makes Convert.ToInt32 throw and
                                                    // ends the parse.
                                                    oDashmpdAudioTable.Rows.Add(sBaseUrl, sExtension, Convert.ToInt32(sSamplingRate));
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
            catch (Exception err)
            {
                // Logged under its own tag; the collections keep whatever was added before the
                // failure.
                oErrorLog.Write("DownloadFromDashMpdManifestfb:", err.Message);
            }
        }

        /// <summary>
        /// Checks the pause, cancel and stop flags and, if none is set, starts DoWorkDashMpd on a
        /// background thread with the playlist URL, the segment URL map and the last counter. It
        /// returns without waiting for that thread.
        /// </summary>
        private void StartDownloadDashMpd(string sPlaylistUrl, Dictionary<int, string> oUrlList, int nLastCounter)
        {
            try
            {

                // Pause or cancel also set m_Stop, so one branch handles all three. Pause gives
                // Paused; cancel or a plain stop gives Stopped. For example, m_Pause true with
                // m_Cancel true still ends as Paused.
                if (m_Cancel || m_Pause)
                {
                    m_Stop = true;
                }
                if (m_Stop)
                {
                    if (m_Pause)
                    {
                        m_DownloadState = enumDownloadState.Paused;
                    }
                    else
                    {
                        m_DownloadState = enumDownloadState.Stopped;
                    }
                    // CancelledHandler is raised for a pause as well as for a stop, and SaveDetail
                    // is called after the new state is set.
                    this.CancelledHandler(this, new EventArgs());
                    this.SaveDetail();
                }
                // By now m_Stop is set whenever pause or cancel was, so returning here on any of
                // the three means no worker thread starts.
                if (m_Pause || m_Cancel || m_Stop)
                {
                    return;
                }
                // The three values share one list because Thread.Start passes a single object.
                // DoWorkDashMpd receives this list in the order URL, map, counter.
                List<Object> arrParam = new List<Object>();
                arrParam.Add(sPlaylistUrl);
                arrParam.Add(oUrlList);
                arrParam.Add(nLastCounter);
                Thread oDashMpd = new Thread(DoWorkDashMpd);
                // A background thread does not keep the process running once the foreground
                // threads end.
                oDashMpd.IsBackground = true;
                oDashMpd.Start(arrParam);
            }
            catch (Exception err)
            {
                // A failure to create or start the thread is logged, the state becomes
                // ErrorOccured, DownloadErrorHandler gets the exception, and SaveDetail is called.
                oErrorLog.Write("StartDownloadDashMpd", err.Message);
                m_DownloadState = enumDownloadState.ErrorOccured;
                DownloadErrorHandler(this, err);
                SaveDetail();
            }
        }
    }
}
