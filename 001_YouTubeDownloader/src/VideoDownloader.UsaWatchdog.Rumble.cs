/*
 * Finds a Rumble video id on a web page, fetches Rumble's embed JSON for that id, and fills oTable
 * with one row per MP4 or WebM file URL. Each row is labelled with a quality name derived from the
 * frame height. It then picks one row, builds a unique local file name and starts the download.
 * StartDownloadusawatchdog finds the id in a `"video"` field or in a Rumble embed iframe, while
 * StartDownloadrumble reads it from an `"embedurl"` field; after that, both run the same steps.
 * Both write shared instance state (oTable, m_ImagePath, m_VideoTitle, m_QualityWithoutSpace,
 * m_DownloadUrl, m_FileName, m_DownloadFileName, m_DownloadState) before SaveDetail,
 * DownloadStartedHandler and Start run, in that order.
 */
using System;
using System.IO;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI.WebControls;
using System.Data.SqlClient;

namespace YouTubeDownloader
{
    public partial class VideoDownloader
    {
        /// <summary>
        /// Turns the page at m_Videourl into a Rumble video id, collects the embed's file URLs into
        /// oTable and starts the chosen download. The id comes from a `"video":"..."` field first,
        /// and iframes are scanned only when that pattern matches nothing. When no row is found, or
        /// when any exception is thrown, m_DownloadState ends at ErrorOccured and
        /// DownloadErrorHandler is raised.
        /// </summary>
        private void StartDownloadusawatchdog()
        {
            // Returns before any network request when ShouldContinue reports false, so neither
            // oTable nor the download state is touched.
            if (!ShouldContinue()) return;

            // These three start empty, and later steps test them with IsNullOrEmpty to decide
            // which fallback to try.
            string sVideoTitle = string.Empty;
            string sLocation = string.Empty;
            string sVideoId = string.Empty;

            try
            {
                // Fetches the page HTML with a fixed desktop Firefox user-agent string. A null or
                // empty result skips all parsing and goes straight to the row check after this
                // block.
                string htmlCode = this.GetStringFromUrl(m_Videourl, "Mozilla/5.0 (Windows NT 6.1; rv:59.0) Gecko/20100101 Firefox/59.0", true);
                if (!string.IsNullOrEmpty(htmlCode))
                {
                    // The lazy `.*?` stops at the first closing quote, so for `"video":"v1abc"`
                    // group 1 is `v1abc`. Singleline lets `.` cross line breaks, and the match
                    // ignores case.
                    string pattern = "\"video\":\"(.*?)\"";
                    Match oVideoMatch = Regex.Match(htmlCode, pattern, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Singleline);
                    // A match such as `"video":""` has a non-empty Value but an empty group. That
                    // leaves sVideoId empty and still skips the iframe search in the else branch.
                    if (oVideoMatch != null && !string.IsNullOrEmpty(oVideoMatch.Value))
                    {
                        if (oVideoMatch.Groups.Count > 1)
                            sVideoId = oVideoMatch.Groups[1].Value;
                    }
                    else
                    {
                        // Runs only when no `"video"` field was found. Singleline lets one iframe
                        // span several lines, and the lazy match ends at the first closing tag, so
                        // each match covers a single iframe.
                        pattern = "<iframe.*?</iframe>";
                        MatchCollection oIframeMatches = Regex.Matches(htmlCode, pattern, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Singleline);
                        if (oIframeMatches != null && oIframeMatches.Count > 0)
                        {
                            // Iframes are checked in page order, and the loop ends at the first
                            // one that yields an id.
                            foreach (Match oIframeMatch in oIframeMatches)
                            {
                                if (oIframeMatch != null && !string.IsNullOrEmpty(oIframeMatch.Value))
                                {   
                                    string iFrameText = oIframeMatch.Value;
                                    string lower = iFrameText;
                                    if (!string.IsNullOrEmpty(lower))
                                        lower = lower.ToLower();

                                    // Takes the first double-quoted src attribute inside this
                                    // iframe. Single-quoted or unquoted src values are not
                                    // matched.
                                    pattern = "src=\"(.*?)\"";
                                    Match oSrcMatch = Regex.Match(iFrameText, pattern, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Singleline);
                                    if (oSrcMatch != null && !string.IsNullOrEmpty(oSrcMatch.Value) && oSrcMatch.Groups.Count > 1)
                                    {
                                        string vUrl = oSrcMatch.Groups[1].Value;
                                        // The host test lowercases the URL first, so
                                        // `Rumble.com/Embed/` also qualifies.
                                        if (!string.IsNullOrEmpty(vUrl) && vUrl.ToLower().Contains("rumble.com/embed/"))
                                        {
                                            pattern = "embed/(.*?)[$|/|?]";
                                            Match match = Regex.Match(vUrl, pattern, RegexOptions.IgnoreCase);
                                            if (match != null && !string.IsNullOrEmpty(match.Value) && match.Groups.Count > 1)
                                            {
                                                sVideoId = match.Groups[1].Value;
                                                // Leaves the iframe loop at the first id found, so
                                                // later iframes are never examined.
                                                break;
                                            }

                                        }
                                    }
                                    if (!string.IsNullOrEmpty(sVideoId))
                                        break;
                                }
                            }
                        }
                    }

                    // Without an id, this block adds no rows, and the title and thumbnail can come
                    // only from the page's meta tags.
                    if (!string.IsNullOrEmpty(sVideoId))
                    {
                        // The id is appended to a fixed Rumble embed JSON address. The response is
                        // fetched with the same user-agent string as the page.
                        string downloadUrl = "https://rumble.com/embedJS/u3/?request=video&ver=2&v=" + sVideoId;
                        string sEmbedJson = GetStringFromUrl(downloadUrl, "Mozilla/5.0 (Windows NT 6.1; rv:59.0) Gecko/20100101 Firefox/59.0", true);
                        if (!string.IsNullOrEmpty(sEmbedJson))
                        {
                            // The decoded value is cast to Hashtable. Any decoded value that is
                            // not a Hashtable makes the cast throw, and the catch block reports
                            // that as a download error.
                            var oEmbedJson = cJson.JsonDecode(sEmbedJson);
                            if (oEmbedJson != null)
                            {
                                Hashtable htEmbed = (Hashtable)oEmbedJson;
                                // A missing or null title leaves sVideoTitle empty, which triggers
                                // the meta-tag fallback further down.
                                if (htEmbed.ContainsKey("title") && htEmbed["title"] != null)
                                {
                                    sVideoTitle = Convert.ToString(htEmbed["title"]);
                                    // Turns the title into bytes with the platform default
                                    // encoding and reads those bytes back as UTF-8. The text
                                    // changes only when the two encodings differ for its
                                    // characters.
                                    Byte[] infoBytes = System.Text.Encoding.Default.GetBytes(sVideoTitle);
                                    sVideoTitle = System.Text.Encoding.UTF8.GetString(infoBytes);

                                    sVideoTitle = this.DecodedUrl(sVideoTitle);
                                    // HtmlDecode turns entities such as `&amp;` into `&`. Removing
                                    // `|` keeps the spaces around it, so `A | B` becomes `A  B`
                                    // with two spaces, and Trim cleans only the ends.
                                    sVideoTitle = System.Web.HttpUtility.HtmlDecode(sVideoTitle);
                                    sVideoTitle = sVideoTitle.Replace("|", string.Empty);
                                    sVideoTitle = sVideoTitle.Trim();
                                }
                                // The "i" value becomes m_ImagePath. When it is absent, the
                                // og:image tag on the page is tried later.
                                if (htEmbed.ContainsKey("i") && htEmbed["i"] != null)
                                    this.m_ImagePath = Convert.ToString(htEmbed["i"]);

                                // Holds URLs already added from the "ua" lists, so a file that
                                // appears under both mp4 and webm, or again under "u", is not
                                // added twice.
                                List<string> uList = new List<string>();
                                
                                if (htEmbed.ContainsKey("ua") && htEmbed["ua"] != null)
                                {
                                    // Under "ua", each format maps to a table of variants with
                                    // arbitrary keys. Each variant holds a "url" and a "meta"
                                    // table whose "h" is the frame height.
                                    Hashtable htUa = (Hashtable)htEmbed["ua"];
                                    if (htUa.ContainsKey("mp4") && htUa["mp4"] != null)
                                    {
                                        Hashtable htFormatVariants = (Hashtable)htUa["mp4"];
                                        // Hashtable keys have no set order, so these variants go
                                        // into oTable in hash order rather than JSON order. Any
                                        // choice made by row position depends on that order.
                                        object[] keys = new object[htFormatVariants.Keys.Count];
                                        htFormatVariants.Keys.CopyTo(keys, 0);
                                        foreach (object key in keys)
                                        {
                                            Hashtable htVariant = (Hashtable)htFormatVariants[key];
                                            if (htVariant.ContainsKey("url") && htVariant["url"] != null)
                                            {
                                                string sFileUrl = Convert.ToString(htVariant["url"]);
                                                // A variant is skipped when its URL was already
                                                // added or when it has no meta table. A variant
                                                // whose meta has no "h" is skipped too, so a file
                                                // without a height never becomes a row.
                                                if (!uList.Contains(sFileUrl) && htVariant.ContainsKey("meta") && htVariant["meta"] != null)
                                                {
                                                    if (htVariant.ContainsKey("meta"))
                                                    {
                                                        Hashtable htMeta = (Hashtable)htVariant["meta"];
                                                        if (htMeta.ContainsKey("h") && htMeta["h"] != null)
                                                        {
                                                            // Convert.ToInt32 throws on a height that is not
                                                            // numeric, which aborts the whole method through the
                                                            // catch block. A fractional height is rounded.
                                                            int height = Convert.ToInt32(htMeta["h"]);
                                                            string sQuality = string.Empty;
                                                            // The thresholds are strict. A height of 1080 gives
                                                            // "hd1080" because it is above 720 but not above
                                                            // 1080; 720 gives "hd720", 721 gives "hd1080", 2161
                                                            // gives "8k", and 0 or a negative height gives an
                                                            // empty quality.
                                                            if (height > 2160)
                                                                sQuality = "8k";
                                                            else if (height > 1440)
                                                                sQuality = "4k";
                                                            else if (height > 1080)
                                                                sQuality = "highres";
                                                            else if (height > 720)
                                                                sQuality = "hd1080";
                                                            else if (height > 480)
                                                                sQuality = "hd720";
                                                            else if (height > 360)
                                                                sQuality = "large";
                                                            else if (height > 240)
                                                                sQuality = "medium";
                                                            else if (height > 0)
                                                                sQuality = "small";
                                                            else
                                                                sQuality = string.Empty;
                                                            // Arguments go in the order URL, extension, quality.
                                                            // The single-row path further down reads the row's
                                                            // columns 0, 1 and 2 in that same order.
                                                            this.AddToDownloadTable(this.oTable, sFileUrl, "mp4", sQuality);
                                                            // Recording the URL only after its row is added is
                                                            // what stops the webm pass and the "u" entries from
                                                            // adding the same file again.
                                                            uList.Add(sFileUrl);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    // Same walk as the mp4 list, but rows get the "webm"
                                    // extension. Any URL already taken from mp4 is skipped.
                                    if (htUa.ContainsKey("webm") && htUa["webm"] != null)
                                    {
                                        Hashtable htFormatVariants = (Hashtable)htUa["webm"];
                                        object[] keys = new object[htFormatVariants.Keys.Count];
                                        htFormatVariants.Keys.CopyTo(keys, 0);
                                        foreach (object key in keys)
                                        {
                                            // The cast assumes every variant is a JSON object. A
                                            // string or array here throws and ends in the catch
                                            // block.
                                            Hashtable htVariant = (Hashtable)htFormatVariants[key];
                                            if (htVariant.ContainsKey("url") && htVariant["url"] != null)
                                            {
                                                string sFileUrl = Convert.ToString(htVariant["url"]);
                                                if (!uList.Contains(sFileUrl) && htVariant.ContainsKey("meta") && htVariant["meta"] != null)
                                                {
                                                    if (htVariant.ContainsKey("meta"))
                                                    {
                                                        Hashtable htMeta = (Hashtable)htVariant["meta"];
                                                        if (htMeta.ContainsKey("h") && htMeta["h"] != null)
                                                        {
                                                            int height = Convert.ToInt32(htMeta["h"]);
                                                            string sQuality = string.Empty;
                                                            if (height > 2160)
                                                                sQuality = "8k";
                                                            else if (height > 1440)
                                                                sQuality = "4k";
                                                            else if (height > 1080)
                                                                sQuality = "highres";
                                                            else if (height > 720)
                                                                sQuality = "hd1080";
                                                            else if (height > 480)
                                                                sQuality = "hd720";
                                                            else if (height > 360)
                                                                sQuality = "large";
                                                            else if (height > 240)
                                                                sQuality = "medium";
                                                            else if (height > 0)
                                                                sQuality = "small";
                                                            else
                                                                sQuality = string.Empty;
                                                            // Gives webm rows the same quality labels as mp4
                                                            // rows, so two rows can share a quality and differ
                                                            // only in extension.
                                                            this.AddToDownloadTable(this.oTable, sFileUrl, "webm", sQuality);
                                                            uList.Add(sFileUrl);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }

                                // "u" holds at most one variant per format, stored directly with
                                // its url and meta rather than in a keyed list.
                                if (htEmbed.ContainsKey("u") && htEmbed["u"] != null)
                                {
                                    Hashtable htU = (Hashtable)htEmbed["u"];
                                    if (htU.ContainsKey("mp4") && htU["mp4"] != null)
                                    {
                                        Hashtable htVariant = (Hashtable)htU["mp4"];
                                        if (htVariant.ContainsKey("url") && htVariant["url"] != null)
                                        {
                                            string sFileUrl = Convert.ToString(htVariant["url"]);
                                            // This test sees only the "ua" URLs, because the "u"
                                            // blocks never add to uList. The "u" webm URL is
                                            // therefore checked against "ua" URLs only, not
                                            // against the "u" mp4 URL.
                                            if (!uList.Contains(sFileUrl) && htVariant.ContainsKey("meta") && htVariant["meta"] != null)
                                            {
                                                if (htVariant.ContainsKey("meta"))
                                                {
                                                    Hashtable htMeta = (Hashtable)htVariant["meta"];
                                                    if (htMeta.ContainsKey("h") && htMeta["h"] != null)
                                                    {
                                                        // Uses the same height-to-quality thresholds as the
                                                        // "ua" variants, so a 1080 pixel "u" file is also
                                                        // labelled "hd1080".
                                                        int height = Convert.ToInt32(htMeta["h"]);
                                                        string sQuality = string.Empty;
                                                        if (height > 2160)
                                                            sQuality = "8k";
                                                        else if (height > 1440)
                                                            sQuality = "4k";
                                                        else if (height > 1080)
                                                            sQuality = "highres";
                                                        else if (height > 720)
                                                            sQuality = "hd1080";
                                                        else if (height > 480)
                                                            sQuality = "hd720";
                                                        else if (height > 360)
                                                            sQuality = "large";
                                                        else if (height > 240)
                                                            sQuality = "medium";
                                                        else if (height > 0)
                                                            sQuality = "small";
                                                        else
                                                            sQuality = string.Empty;
                                                        this.AddToDownloadTable(this.oTable, sFileUrl, "mp4", sQuality);
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    if (htU.ContainsKey("webm") && htU["webm"] != null)
                                    {
                                        // The single "u" webm variant goes through the same checks
                                        // as the "u" mp4 one above.
                                        Hashtable htVariant = (Hashtable)htU["webm"];
                                        if (htVariant.ContainsKey("url") && htVariant["url"] != null)
                                        {
                                            string sFileUrl = Convert.ToString(htVariant["url"]);
                                            if (!uList.Contains(sFileUrl) && htVariant.ContainsKey("meta") && htVariant["meta"] != null)
                                            {
                                                if (htVariant.ContainsKey("meta"))
                                                {
                                                    Hashtable htMeta = (Hashtable)htVariant["meta"];
                                                    if (htMeta.ContainsKey("h") && htMeta["h"] != null)
                                                    {
                                                        int height = Convert.ToInt32(htMeta["h"]);
                                                        string sQuality = string.Empty;
                                                        if (height > 2160)
                                                            sQuality = "8k";
                                                        else if (height > 1440)
                                                            sQuality = "4k";
                                                        else if (height > 1080)
                                                            sQuality = "highres";
                                                        else if (height > 720)
                                                            sQuality = "hd1080";
                                                        else if (height > 480)
                                                            sQuality = "hd720";
                                                        else if (height > 360)
                                                            sQuality = "large";
                                                        else if (height > 240)
                                                            sQuality = "medium";
                                                        else if (height > 0)
                                                            sQuality = "small";
                                                        else
                                                            sQuality = string.Empty;
                                                        // A "u" webm row can share a quality label with a
                                                        // "ua" row whose URL differs.
                                                        this.AddToDownloadTable(this.oTable, sFileUrl, "webm", sQuality);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }

                               
                            }
                        }
                    }
                   
                    
                    
                    // Falls back to the page's meta tags when the JSON gave no title or no id was
                    // found. It tries name="title", then name="og:title", then
                    // property="og:title", keeping the first that matches.
                    if (string.IsNullOrEmpty(sVideoTitle))
                    {
                        // The content must be double-quoted and followed only by optional spaces
                        // and `>`. A tag with more attributes after content, or one closed with
                        // `/>`, does not match.
                        string pattern2 = "<meta name=\"title\" content=\"(.*?)\"[ ]{0,}>";
                        Match oTitleMatch = Regex.Match(htmlCode, pattern2, RegexOptions.IgnoreCase);
                        if (oTitleMatch == null || string.IsNullOrEmpty(oTitleMatch.Value))
                            oTitleMatch = Regex.Match(htmlCode, "<meta name=\"og:title\" content=\"(.*?)\"[ ]{0,}>", RegexOptions.IgnoreCase);
                        if (oTitleMatch == null || string.IsNullOrEmpty(oTitleMatch.Value))
                            oTitleMatch = Regex.Match(htmlCode, "<meta property=\"og:title\" content=\"(.*?)\"[ ]{0,}>", RegexOptions.IgnoreCase);


                        // A match with an empty content attribute still sets an empty title. The
                        // empty title then skips the file-name clean-up below.
                        if (oTitleMatch != null && !string.IsNullOrEmpty(oTitleMatch.Value) && oTitleMatch.Groups.Count > 1)
                        {
                            sVideoTitle = oTitleMatch.Groups[1].Value;
                            // Applies the same clean-up as the JSON title: byte re-reading,
                            // DecodedUrl, HtmlDecode, removing `|`, and trimming.
                            Byte[] infoBytes = System.Text.Encoding.Default.GetBytes(sVideoTitle);
                            sVideoTitle = System.Text.Encoding.UTF8.GetString(infoBytes);

                            sVideoTitle = this.DecodedUrl(sVideoTitle);
                            sVideoTitle = System.Web.HttpUtility.HtmlDecode(sVideoTitle);
                            sVideoTitle = sVideoTitle.Replace("|", string.Empty);
                            sVideoTitle = sVideoTitle.Trim();
                        }
                    }
                    
                    if (!string.IsNullOrEmpty(sVideoTitle))
                    {
                        // HtmlDecode runs a second time here, so text encoded twice, such as
                        // `&amp;amp;`, ends as `&`. The decoded value becomes both m_VideoTitle
                        // and the base of the file name.
                        sLocation = System.Web.HttpUtility.HtmlDecode(sVideoTitle);
                        this.m_VideoTitle = sVideoTitle = sLocation;
                        // Every character in Path.GetInvalidFileNameChars is escaped into one
                        // regex character class and deleted. On Windows, `a/b:c?` becomes `abc`. A
                        // title made only of such characters leaves sLocation empty.
                        string validFileName = new string(Path.GetInvalidFileNameChars());
                        sLocation = Regex.Replace(sLocation, "[" + Regex.Escape(validFileName) + "]", "");
                    }
                    // The og:image fallback needs `<meta`, one space, property or name equal to
                    // og:image, one space, then content. Group 2 holds the image URL because group
                    // 1 is the property-or-name alternative.
                    if (string.IsNullOrEmpty(this.m_ImagePath))
                    {
                        Match mat;
                        mat = mat = Regex.Match(htmlCode, @"<meta\ (property|name)=""og:image""\ content=""(.*?)""", RegexOptions.IgnoreCase);
                        if (mat != null && !string.IsNullOrEmpty(mat.Value) && mat.Groups.Count > 2)
                            this.m_ImagePath = mat.Groups[2].ToString();
                    }
                }
                // This check sits outside the htmlCode test, so an empty page still reaches it. It
                // then succeeds only if oTable already held rows.
                if (this.oTable.Rows.Count > 0)
                {
                    // When no spaceless quality has been set yet, one is derived from m_Quality by
                    // removing every space, so "hd 720" becomes "hd720".
                    if (string.IsNullOrEmpty(m_QualityWithoutSpace))
                    {
                        m_QualityWithoutSpace = m_Quality;
                        m_QualityWithoutSpace = System.Text.RegularExpressions.Regex.Replace(m_Quality, "[ ]", "");
                    }
                    string DownloadUrl = string.Empty;
                    string FileExtension = string.Empty;
                    if (this.oTable.Rows.Count > 0)

                    {
                        // With a single row, no choice is made. Its URL, quality and extension are
                        // used whatever quality was requested, and m_QualityWithoutSpace is
                        // overwritten with that row's label.
                        if (this.oTable.Rows.Count == 1)
                        {
                            DownloadUrl = Convert.ToString(this.oTable.Rows[0].ItemArray[0]);
                            m_QualityWithoutSpace = Convert.ToString(this.oTable.Rows[0].ItemArray[2]);
                            // The extension column holds "mp4" or "webm" without a dot, so the dot
                            // is added here to give ".mp4" or ".webm".
                            FileExtension = "." + Convert.ToString(this.oTable.Rows[0].ItemArray[1]);
                        }
                        else
                        {
                            m_QualityWithoutSpace.ToLower();
                            // With several rows, GetDownloadUrl selects by the requested quality
                            // and sets FileExtension through the ref argument.
                            DownloadUrl = this.GetDownloadUrl(this.oTable, m_QualityWithoutSpace, ref FileExtension);


                        }
                    }
                    // When no URL was chosen and a QualityNotAvailable subscriber exists, the
                    // handler receives the table and may change the quality through ref. Its
                    // answer has its spaces removed and is looked up again. Without a subscriber,
                    // the empty URL is carried on.
                    if (String.IsNullOrEmpty(DownloadUrl) && this.QualityNotAvailable != null)
                    {
                        if (this.oTable != null && this.oTable.Rows.Count > 0)
                        {
                            this.QualityNotAvailableHandler(this, this.oTable, ref this.m_QualityWithoutSpace);
                            this.m_QualityWithoutSpace = System.Text.RegularExpressions.Regex.Replace(this.m_QualityWithoutSpace, "[ ]", "");
                            DownloadUrl = this.GetDownloadUrl(this.oTable, this.m_QualityWithoutSpace, ref FileExtension);
                        }
                        else
                        {
                            this.m_DownloadState = enumDownloadState.ErrorOccured;
                            Exception VideoNotAvailable = new Exception(this.GetCultureSpecificResourceString("VideoDownload_ErrorOccured"));
                            this.DownloadErrorHandler(this, VideoNotAvailable);
                            return;
                        }
                    }
                    // The file name is the title, an underscore, the quality and the extension,
                    // placed under m_Location. Title "My Clip", quality "hd720" and extension
                    // ".mp4" give `My Clip_hd720.mp4` before GetUniqueFileName adjusts it.
                    sLocation = System.IO.Path.Combine(this.m_Location, sLocation + "_" + m_QualityWithoutSpace + FileExtension);
                    sLocation = this.GetUniqueFileName(sLocation);
                    this.m_DownloadUrl = this.MakeValidUrl(DownloadUrl);

                    // A resumed download with a stored name keeps that name. Otherwise the new
                    // unique path becomes both m_FileName and m_DownloadFileName. The `&`
                    // evaluates both sides, but neither side has any effect.
                    if (!string.IsNullOrEmpty(this.m_DownloadFileName) & this.m_Resume)
                        this.m_FileName = this.m_DownloadFileName;
                    else
                    {
                        this.m_FileName = this.m_DownloadFileName = sLocation;
                    }
                    // Reassigns the title, which was already set when the title was found. A page
                    // with no title leaves sVideoTitle empty here.
                    this.m_VideoTitle = sVideoTitle;
                    // Sets the state to Downloading, then calls SaveDetail once the URL, file name
                    // and state are all set. Only after that are listeners told of the start with
                    // the title and thumbnail, and Start is called.
                    this.m_DownloadState = enumDownloadState.Downloading;
                    this.SaveDetail();
                    this.DownloadStartedHandler(this, sVideoTitle, this.m_ImagePath);
                    this.Start();

                }
                else
                {
                    // With no rows, the error uses the localized "VideoDownload_ErrorOccured"
                    // resource text. SaveDetail is not called on this path, unlike in the catch
                    // block.
                    this.m_DownloadState = enumDownloadState.ErrorOccured;
                    Exception VideoNotAvailable = new Exception(this.GetCultureSpecificResourceString("VideoDownload_ErrorOccured"));
                    this.DownloadErrorHandler(this, VideoNotAvailable);
                }
            }
            catch (Exception ex)
            {
                // Logs only the exception message under the method name, sets the error state and
                // notifies listeners. It then calls SaveDetail with whatever fields were set
                // before the throw.
                this.oErrorLog.Write("StartDownloadusawatchdog", ex.Message);
                this.m_DownloadState = enumDownloadState.ErrorOccured;
                this.DownloadErrorHandler(this, ex);
                this.SaveDetail();
            }
        }
        

        /// <summary>
        /// Same flow as StartDownloadusawatchdog, except the page must carry an `"embedurl"` field.
        /// There is no iframe fallback: without that field, only the meta-tag title and og:image
        /// run, and oTable gets no new rows.
        /// </summary>
        private void StartDownloadrumble()
        {
            // Returns before any request when ShouldContinue is false.
            if (!ShouldContinue()) return;

            string sVideoTitle = string.Empty;
            string sLocation = string.Empty;

            try
            {
                // Fetches the page with the same fixed user-agent string. An empty result goes
                // straight to the row check.
                string htmlCode = this.GetStringFromUrl(m_Videourl, "Mozilla/5.0 (Windows NT 6.1; rv:59.0) Gecko/20100101 Firefox/59.0", true);
                if (!string.IsNullOrEmpty(htmlCode))
                {
                    // The match ignores case, so `"embedUrl"` in page JSON also matches. Group 1
                    // is the text up to the next double quote.
                    string pattern = "\"embedurl\":\"(.*?)\"";
                    Match oVideoMatch = Regex.Match(htmlCode, pattern, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Singleline);
                    if (oVideoMatch != null && !string.IsNullOrEmpty(oVideoMatch.Value) && oVideoMatch.Groups.Count > 1)
                    {
                        string url = oVideoMatch.Groups[1].Value;
                        if(!string.IsNullOrEmpty(url))
                        {
                            pattern = "embed/(.*?)[$|/|?]";
                            string sVideoId = string.Empty; 
                            Match match = Regex.Match(url, pattern, RegexOptions.IgnoreCase);
                            if (match != null && !string.IsNullOrEmpty(match.Value) && match.Groups.Count > 1)
                            {
                                sVideoId = match.Groups[1].Value;
                                // The id goes into the same embed JSON address used by
                                // StartDownloadusawatchdog.
                                string downloadUrl = "https://rumble.com/embedJS/u3/?request=video&ver=2&v=" + sVideoId;
                                string sEmbedJson = GetStringFromUrl(downloadUrl, "Mozilla/5.0 (Windows NT 6.1; rv:59.0) Gecko/20100101 Firefox/59.0", true);
                                if (!string.IsNullOrEmpty(sEmbedJson))
                                {
                                    var oEmbedJson = cJson.JsonDecode(sEmbedJson);
                                    if (oEmbedJson != null)
                                    {
                                        // A JSON value that is not an object makes this cast
                                        // throw, which the catch block reports as an error.
                                        Hashtable htEmbed = (Hashtable)oEmbedJson;
                                        if (htEmbed.ContainsKey("title") && htEmbed["title"] != null)
                                        {
                                            sVideoTitle = Convert.ToString(htEmbed["title"]);
                                            // Re-reads the title's default-encoding bytes as
                                            // UTF-8, then applies DecodedUrl, HtmlDecode, removal
                                            // of `|` and Trim, as in the other method.
                                            Byte[] infoBytes = System.Text.Encoding.Default.GetBytes(sVideoTitle);
                                            sVideoTitle = System.Text.Encoding.UTF8.GetString(infoBytes);

                                            sVideoTitle = this.DecodedUrl(sVideoTitle);
                                            sVideoTitle = System.Web.HttpUtility.HtmlDecode(sVideoTitle);
                                            sVideoTitle = sVideoTitle.Replace("|", string.Empty);
                                            sVideoTitle = sVideoTitle.Trim();
                                        }
                                        // The "i" field sets m_ImagePath; when it is missing,
                                        // og:image is tried after the title step.
                                        if (htEmbed.ContainsKey("i") && htEmbed["i"] != null)
                                            this.m_ImagePath = Convert.ToString(htEmbed["i"]);

                                        // Tracks URLs taken from the "ua" lists so that repeats
                                        // across formats and the "u" entries are skipped.
                                        List<string> uList = new List<string>();

                                        if (htEmbed.ContainsKey("ua") && htEmbed["ua"] != null)
                                        {
                                            Hashtable htUa = (Hashtable)htEmbed["ua"];
                                            if (htUa.ContainsKey("mp4") && htUa["mp4"] != null)
                                            {
                                                Hashtable htFormatVariants = (Hashtable)htUa["mp4"];
                                                // Hashtable key order is unspecified, so these rows
                                                // enter oTable in no set order.
                                                object[] keys = new object[htFormatVariants.Keys.Count];
                                                htFormatVariants.Keys.CopyTo(keys, 0);
                                                foreach (object key in keys)
                                                {
                                                    Hashtable htVariant = (Hashtable)htFormatVariants[key];
                                                    if (htVariant.ContainsKey("url") && htVariant["url"] != null)
                                                    {
                                                        string sFileUrl = Convert.ToString(htVariant["url"]);
                                                        if (!uList.Contains(sFileUrl) && htVariant.ContainsKey("meta") && htVariant["meta"] != null)
                                                        {
                                                            if (htVariant.ContainsKey("meta"))
                                                            {
                                                                Hashtable htMeta = (Hashtable)htVariant["meta"];
                                                                if (htMeta.ContainsKey("h") && htMeta["h"] != null)
                                                                {
                                                                    // A height that is not numeric throws and ends the
                                                                    // method in the catch block.
                                                                    int height = Convert.ToInt32(htMeta["h"]);
                                                                    string sQuality = string.Empty;
                                                                    // A height of 480 gives "large", 481 gives "hd720",
                                                                    // and 240 gives "small". Strict comparisons put each
                                                                    // exact boundary in the lower band.
                                                                    if (height > 2160)
                                                                        sQuality = "8k";
                                                                    else if (height > 1440)
                                                                        sQuality = "4k";
                                                                    else if (height > 1080)
                                                                        sQuality = "highres";
                                                                    else if (height > 720)
                                                                        sQuality = "hd1080";
                                                                    else if (height > 480)
                                                                        sQuality = "hd720";
                                                                    else if (height > 360)
                                                                        sQuality = "large";
                                                                    else if (height > 240)
                                                                        sQuality = "medium";
                                                                    else if (height > 0)
                                                                        sQuality = "small";
                                                                    else
                                                                        sQuality = string.Empty;
                                                                    // Adds the row as URL, extension, quality, matching
                                                                    // the column positions read when oTable has a single
                                                                    // row.
                                                                    this.AddToDownloadTable(this.oTable, sFileUrl, "mp4", sQuality);
                                                                    uList.Add(sFileUrl);
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }

                                            if (htUa.ContainsKey("webm") && htUa["webm"] != null)
                                            {
                                                Hashtable htFormatVariants = (Hashtable)htUa["webm"];
                                                object[] keys = new object[htFormatVariants.Keys.Count];
                                                htFormatVariants.Keys.CopyTo(keys, 0);
                                                foreach (object key in keys)
                                                {
                                                    Hashtable htVariant = (Hashtable)htFormatVariants[key];
                                                    if (htVariant.ContainsKey("url") && htVariant["url"] != null)
                                                    {
                                                        string sFileUrl = Convert.ToString(htVariant["url"]);
                                                        if (!uList.Contains(sFileUrl) && htVariant.ContainsKey("meta") && htVariant["meta"] != null)
                                                        {
                                                            if (htVariant.ContainsKey("meta"))
                                                            {
                                                                Hashtable htMeta = (Hashtable)htVariant["meta"];
                                                                if (htMeta.ContainsKey("h") && htMeta["h"] != null)
                                                                {
                                                                    int height = Convert.ToInt32(htMeta["h"]);
                                                                    string sQuality = string.Empty;
                                                                    if (height > 2160)
                                                                        sQuality = "8k";
                                                                    else if (height > 1440)
                                                                        sQuality = "4k";
                                                                    else if (height > 1080)
                                                                        sQuality = "highres";
                                                                    else if (height > 720)
                                                                        sQuality = "hd1080";
                                                                    else if (height > 480)
                                                                        sQuality = "hd720";
                                                                    else if (height > 360)
                                                                        sQuality = "large";
                                                                    else if (height > 240)
                                                                        sQuality = "medium";
                                                                    else if (height > 0)
                                                                        sQuality = "small";
                                                                    else
                                                                        sQuality = string.Empty;
                                                                    // Webm rows use the same labels, so an mp4 row and a
                                                                    // webm row can share a quality.
                                                                    this.AddToDownloadTable(this.oTable, sFileUrl, "webm", sQuality);
                                                                    uList.Add(sFileUrl);
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }

                                        // "u" entries hold one variant per format directly. Their
                                        // URLs are checked against uList but never added to it.
                                        if (htEmbed.ContainsKey("u") && htEmbed["u"] != null)
                                        {
                                            Hashtable htU = (Hashtable)htEmbed["u"];
                                            if (htU.ContainsKey("mp4") && htU["mp4"] != null)
                                            {
                                                Hashtable htVariant = (Hashtable)htU["mp4"];
                                                if (htVariant.ContainsKey("url") && htVariant["url"] != null)
                                                {
                                                    string sFileUrl = Convert.ToString(htVariant["url"]);
                                                    if (!uList.Contains(sFileUrl) && htVariant.ContainsKey("meta") && htVariant["meta"] != null)
                                                    {
                                                        if (htVariant.ContainsKey("meta"))
                                                        {
                                                            Hashtable htMeta = (Hashtable)htVariant["meta"];
                                                            if (htMeta.ContainsKey("h") && htMeta["h"] != null)
                                                            {
                                                                int height = Convert.ToInt32(htMeta["h"]);
                                                                string sQuality = string.Empty;
                                                                if (height > 2160)
                                                                    sQuality = "8k";
                                                                else if (height > 1440)
                                                                    sQuality = "4k";
                                                                else if (height > 1080)
                                                                    sQuality = "highres";
                                                                else if (height > 720)
                                                                    sQuality = "hd1080";
                                                                else if (height > 480)
                                                                    sQuality = "hd720";
                                                                else if (height > 360)
                                                                    sQuality = "large";
                                                                else if (height > 240)
                                                                    sQuality = "medium";
                                                                else if (height > 0)
                                                                    sQuality = "small";
                                                                else
                                                                    sQuality = string.Empty;
                                                                // Adds the "u" mp4 row only when no "ua" variant had
                                                                // the same URL.
                                                                this.AddToDownloadTable(this.oTable, sFileUrl, "mp4", sQuality);
                                                            }
                                                        }
                                                    }

                                                }
                                            }

                                            if (htU.ContainsKey("webm") && htU["webm"] != null)
                                            {
                                                Hashtable htVariant = (Hashtable)htU["webm"];
                                                if (htVariant.ContainsKey("url") && htVariant["url"] != null)
                                                {
                                                    string sFileUrl = Convert.ToString(htVariant["url"]);
                                                    if (!uList.Contains(sFileUrl) && htVariant.ContainsKey("meta") && htVariant["meta"] != null)
                                                    {
                                                        if (htVariant.ContainsKey("meta"))
                                                        {
                                                            Hashtable htMeta = (Hashtable)htVariant["meta"];
                                                            if (htMeta.ContainsKey("h") && htMeta["h"] != null)
                                                            {
                                                                int height = Convert.ToInt32(htMeta["h"]);
                                                                string sQuality = string.Empty;
                                                                if (height > 2160)
                                                                    sQuality = "8k";
                                                                else if (height > 1440)
                                                                    sQuality = "4k";
                                                                else if (height > 1080)
                                                                    sQuality = "highres";
                                                                else if (height > 720)
                                                                    sQuality = "hd1080";
                                                                else if (height > 480)
                                                                    sQuality = "hd720";
                                                                else if (height > 360)
                                                                    sQuality = "large";
                                                                else if (height > 240)
                                                                    sQuality = "medium";
                                                                else if (height > 0)
                                                                    sQuality = "small";
                                                                else
                                                                    sQuality = string.Empty;
                                                                // The "u" webm URL is compared only with "ua" URLs,
                                                                // not with the "u" mp4 URL.
                                                                this.AddToDownloadTable(this.oTable, sFileUrl, "webm", sQuality);
                                                            }
                                                        }
                                                    }

                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            match = null;
                        }
                    }
                   
                    
                    
                    // Used when the JSON gave no title, including when no embed URL or id was
                    // found. The three meta patterns are tried in the same order as in the other
                    // method.
                    if (string.IsNullOrEmpty(sVideoTitle))
                    {
                        string pattern2 = "<meta name=\"title\" content=\"(.*?)\"[ ]{0,}>";
                        Match oTitleMatch = Regex.Match(htmlCode, pattern2, RegexOptions.IgnoreCase);
                        if (oTitleMatch == null || string.IsNullOrEmpty(oTitleMatch.Value))
                            oTitleMatch = Regex.Match(htmlCode, "<meta name=\"og:title\" content=\"(.*?)\"[ ]{0,}>", RegexOptions.IgnoreCase);
                        if (oTitleMatch == null || string.IsNullOrEmpty(oTitleMatch.Value))
                            oTitleMatch = Regex.Match(htmlCode, "<meta property=\"og:title\" content=\"(.*?)\"[ ]{0,}>", RegexOptions.IgnoreCase);


                        if (oTitleMatch != null && !string.IsNullOrEmpty(oTitleMatch.Value) && oTitleMatch.Groups.Count > 1)
                        {
                            sVideoTitle = oTitleMatch.Groups[1].Value;
                            Byte[] infoBytes = System.Text.Encoding.Default.GetBytes(sVideoTitle);
                            sVideoTitle = System.Text.Encoding.UTF8.GetString(infoBytes);

                            sVideoTitle = this.DecodedUrl(sVideoTitle);
                            sVideoTitle = System.Web.HttpUtility.HtmlDecode(sVideoTitle);
                            sVideoTitle = sVideoTitle.Replace("|", string.Empty);
                            sVideoTitle = sVideoTitle.Trim();
                        }
                    }
                    
                    if (!string.IsNullOrEmpty(sVideoTitle))
                    {
                        // Decodes entities a second time, stores the result as m_VideoTitle, then
                        // strips the platform's invalid file-name characters to form the base file
                        // name.
                        sLocation = System.Web.HttpUtility.HtmlDecode(sVideoTitle);
                        this.m_VideoTitle = sVideoTitle = sLocation;
                        string validFileName = new string(Path.GetInvalidFileNameChars());
                        sLocation = Regex.Replace(sLocation, "[" + Regex.Escape(validFileName) + "]", "");
                    }
                    // Uses og:image only when the embed JSON gave no "i" value. Group 2 is the
                    // URL.
                    if (string.IsNullOrEmpty(this.m_ImagePath))
                    {
                        Match mat;
                        mat = mat = Regex.Match(htmlCode, @"<meta\ (property|name)=""og:image""\ content=""(.*?)""", RegexOptions.IgnoreCase);
                        if (mat != null && !string.IsNullOrEmpty(mat.Value) && mat.Groups.Count > 2)
                            this.m_ImagePath = mat.Groups[2].ToString();
                    }
                }
                // Rows may be missing here because the page, the embed URL, the id or the JSON was
                // absent. In that case the else branch reports the error.
                if (this.oTable.Rows.Count > 0)
                {
                    if (string.IsNullOrEmpty(m_QualityWithoutSpace))
                    {
                        m_QualityWithoutSpace = m_Quality;
                        m_QualityWithoutSpace = System.Text.RegularExpressions.Regex.Replace(m_Quality, "[ ]", "");
                    }
                    string DownloadUrl = string.Empty;
                    string FileExtension = string.Empty;
                    if (this.oTable.Rows.Count > 0)

                    {
                        // A single row is taken as is, and its own quality label replaces the
                        // requested one in the file name.
                        if (this.oTable.Rows.Count == 1)
                        {
                            DownloadUrl = Convert.ToString(this.oTable.Rows[0].ItemArray[0]);
                            m_QualityWithoutSpace = Convert.ToString(this.oTable.Rows[0].ItemArray[2]);
                            FileExtension = "." + Convert.ToString(this.oTable.Rows[0].ItemArray[1]);
                        }
                        else
                        {
                            m_QualityWithoutSpace.ToLower();
                            DownloadUrl = this.GetDownloadUrl(this.oTable, m_QualityWithoutSpace, ref FileExtension);


                        }
                    }
                    // Gives a QualityNotAvailable subscriber one chance to name another quality.
                    // Its answer has its spaces removed before the second lookup.
                    if (String.IsNullOrEmpty(DownloadUrl) && this.QualityNotAvailable != null)
                    {
                        if (this.oTable != null && this.oTable.Rows.Count > 0)
                        {
                            this.QualityNotAvailableHandler(this, this.oTable, ref this.m_QualityWithoutSpace);
                            this.m_QualityWithoutSpace = System.Text.RegularExpressions.Regex.Replace(this.m_QualityWithoutSpace, "[ ]", "");
                            DownloadUrl = this.GetDownloadUrl(this.oTable, this.m_QualityWithoutSpace, ref FileExtension);
                        }
                        else
                        {
                            this.m_DownloadState = enumDownloadState.ErrorOccured;
                            Exception VideoNotAvailable = new Exception(this.GetCultureSpecificResourceString("VideoDownload_ErrorOccured"));
                            this.DownloadErrorHandler(this, VideoNotAvailable);
                            return;
                        }
                    }
                    // Builds `<m_Location>/<title>_<quality><extension>`, and GetUniqueFileName
                    // may then adjust it.
                    sLocation = System.IO.Path.Combine(this.m_Location, sLocation + "_" + m_QualityWithoutSpace + FileExtension);
                    sLocation = this.GetUniqueFileName(sLocation);
                    this.m_DownloadUrl = this.MakeValidUrl(DownloadUrl);

                    // Keeps the stored file name only when resuming with one already set.
                    // Otherwise the new path is stored in both fields.
                    if (!string.IsNullOrEmpty(this.m_DownloadFileName) & this.m_Resume)
                        this.m_FileName = this.m_DownloadFileName;
                    else
                    {
                        this.m_FileName = this.m_DownloadFileName = sLocation;
                    }
                    this.m_VideoTitle = sVideoTitle;
                    // Sets the state before SaveDetail, so the saved details include Downloading
                    // along with the URL and file name. Listeners are notified, and Start is
                    // called last.
                    this.m_DownloadState = enumDownloadState.Downloading;
                    this.SaveDetail();
                    this.DownloadStartedHandler(this, sVideoTitle, this.m_ImagePath);
                    this.Start();

                }
                else
                {
                    this.m_DownloadState = enumDownloadState.ErrorOccured;
                    Exception VideoNotAvailable = new Exception(this.GetCultureSpecificResourceString("VideoDownload_ErrorOccured"));
                    this.DownloadErrorHandler(this, VideoNotAvailable);
                }
            }
            catch (Exception ex)
            {
                // Logs the message under this method's name, sets the error state, notifies
                // listeners and calls SaveDetail.
                this.oErrorLog.Write("StartDownloadrumble", ex.Message);
                this.m_DownloadState = enumDownloadState.ErrorOccured;
                this.DownloadErrorHandler(this, ex);
                this.SaveDetail();
            }
        }
        

    }
}
