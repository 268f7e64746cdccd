/*
 * Resolves direct video file links from a page address and starts the file transfer, with a
 * complete path for one video site and an older path for a second site. Both paths first read the
 * page (or a fallback document) into the shared strSource field. They then fill the shared oTable
 * with candidate rows of URL, extension, quality tag and height, and pick one row using
 * m_QualityWithoutSpace. Where no row matches and a QualityNotAvailable subscriber exists, that
 * subscriber may supply another quality. The chosen row sets m_DownloadUrl, m_FileName and
 * m_DownloadFileName, and the code stores state with SaveDetail, raises the started event and
 * calls Start().
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using System.Windows.Forms;
using YouTubeDownloader;

namespace YouTubeDownloader
{
    public partial class VideoDownloader
    {
        #region Change this file while updating build

        #region Vimeo
        /// <summary>
        /// Resolves the Vimeo stream list and starts the download. It fills oTable with rows of {
        /// url, extension, quality tag, height }, picks a row by m_QualityWithoutSpace, builds a
        /// unique file name under m_Location and calls Start(). Every failure sets ErrorOccured and
        /// raises the error event.
        /// </summary>
        void StartDownloadVimeo()
        {
            string strRegex = @"(http(s){0,1}.*?)(\?|$)";
            Match oMatch = Regex.Match(m_Videourl, strRegex, RegexOptions.IgnoreCase | RegexOptions.Multiline);

            // hd, sd and mobile hold the stream URLs read from the h264 section. sVideoId holds
            // the last path segment used to build the fallback config address.
            string sVideoId = string.Empty, hd = string.Empty, sd = string.Empty, mobile = string.Empty;
            // oHashTable stays null until a decoded JSON object with a "video" key is found. Each
            // of the three lookup passes below tests it, and so does the decode stage after the
            // first try block.
            Hashtable oHashTable = null;
            if (oMatch != null && !string.IsNullOrEmpty(oMatch.Value))
            {
                if (oMatch.Groups.Count > 1)
                {
                    try
                    {
                        HttpWebRequest VimeoRequest = null;
                        HttpWebResponse VimeoRespone = null;
                        VimeoRequest = (HttpWebRequest)WebRequest.Create(m_Videourl);
                        // With m_UseProxy the request goes through m_Address:m_Port. Otherwise
                        // Proxy is set to null, so no proxy at all is used, not even the system
                        // default.
                        if (m_UseProxy)
                        {
                            WebProxy myProxy = new WebProxy(m_Address, m_Port);
                            VimeoRequest.Proxy = myProxy;
                        }
                        else
                        {
                            VimeoRequest.Proxy = null;
                        }
                        Program.DoNotUnEscape(VimeoRequest.Address);

                        // A desktop browser user agent is sent so the site returns its full page
                        // markup.
                        VimeoRequest.UserAgent = "Mozilla/5.0 (Windows NT 6.1; rv:59.0) Gecko/20100101 Firefox/59.0";

                        try
                        {
                            VimeoRespone = (HttpWebResponse)VimeoRequest.GetResponse();
                            // The whole body is read as one string with Encoding.Default. The
                            // regex passes below search this text.
                            strSource = new StreamReader(VimeoRespone.GetResponseStream(), System.Text.Encoding.Default).ReadToEnd();
                        }
                        catch (Exception ex)
                        {
                            string strlink = oMatch.Groups[1].Value;
                            string[] temp = strlink.Split(new string[] { "/" }, StringSplitOptions.RemoveEmptyEntries);
                            string strid = temp[temp.Length - 1];
                            strlink = "https://vimeo.com/" + strid;
                            strSource = GetStringFromUrl(strlink, "Mozilla/5.0 (Windows NT 6.1; rv:59.0) Gecko/20100101 Firefox/59.0");
                        }

                        // First pass: this finds lazily matched object literals that start with {"
                        // and end with }};. The match stops at the first such ending, so a page
                        // can yield several candidates.
                        strRegex = "{\".*?}};";
                        MatchCollection colMatch = Regex.Matches(strSource, strRegex, RegexOptions.IgnoreCase | RegexOptions.Multiline);
                        if (colMatch != null && colMatch.Count > 0)
                        {
                            foreach (Match oVimeoMatch in colMatch)
                            {
                                if (oVimeoMatch != null && !string.IsNullOrEmpty(oVimeoMatch.Value))
                                {
                                    // Each candidate is decoded, and the first one that has a
                                    // "video" key is kept. Any other decoded object is dropped by
                                    // resetting oHashTable to null, so the later passes still run.
                                    Object ojson = cJson.JsonDecode(oVimeoMatch.Value);
                                    if (ojson != null)
                                    {
                                        oHashTable = (Hashtable)ojson;
                                        if (oHashTable.ContainsKey("video"))
                                        {
                                            break;
                                        }
                                        else
                                        {
                                            oHashTable = null;
                                        }
                                    }
                                }
                            }
                        }

                        if (oHashTable == null)
                        {
                            // Second pass: this looks for an assignment of the form "config =
                            // {...};". Group 1 is the body without its outer braces.
                            strRegex = @"config[ ]{0,}=[ ]{0,}{(.*?)};";
                            colMatch = Regex.Matches(strSource, strRegex, RegexOptions.IgnoreCase | RegexOptions.Multiline);
                            if (colMatch != null && colMatch.Count > 0)
                            {
                                foreach (Match oVimeoMatch in colMatch)
                                {
                                    if (oVimeoMatch != null && !string.IsNullOrEmpty(oVimeoMatch.Value) && oVimeoMatch.Groups.Count > 1)
                                    {
                                        string strValue = oVimeoMatch.Groups[1].Value;
                                        if (!string.IsNullOrEmpty(strValue))
                                        {
                                            // The braces removed by the regex are restored so the
                                            // text decodes as one JSON object.
                                            strValue = "{" + strValue + "}";
                                        }
                                        Object ojson = cJson.JsonDecode(strValue);
                                        if (ojson != null)
                                        {
                                            oHashTable = (Hashtable)ojson;
                                            if (oHashTable.ContainsKey("video"))
                                            {
                                                break;
                                            }
                                            else
                                            {
                                                oHashTable = null;
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        // Third pass: no inline config was found, so fetch a separate config
                        // document. Its body replaces strSource and is decoded after this try
                        // block. The last path segment of the URL is kept in sVideoId for the
                        // fallback config address.
                        if (oHashTable == null)
                        {
                            string[] temp = oMatch.Groups[1].Value.Split(new string[] { "/" }, StringSplitOptions.RemoveEmptyEntries);
                            sVideoId = temp[temp.Length - 1];
                            // The config address is first taken from a data-config-url HTML
                            // attribute. If that isn't present, it is taken from a "config_url"
                            // JSON property in the page.
                            strRegex = @"data-config-url=""(.*?)""";
                            Match oMatchPlayer = Regex.Match(strSource, strRegex, RegexOptions.IgnoreCase | RegexOptions.Multiline);
                            string strConfigUrl = string.Empty;
                            if (oMatchPlayer == null || string.IsNullOrEmpty(oMatchPlayer.Value))
                            {
                                strRegex = @"""config_url"":""(.*?)""";
                                oMatchPlayer = Regex.Match(strSource, strRegex, RegexOptions.IgnoreCase | RegexOptions.Multiline);
                            }
                            if (oMatchPlayer != null && !string.IsNullOrEmpty(oMatchPlayer.Value) && oMatchPlayer.Groups.Count > 1)
                            {
                                strConfigUrl = oMatchPlayer.Groups[1].Value;
                                if (!string.IsNullOrEmpty(strConfigUrl))
                                {
                                    strConfigUrl = HttpUtility.HtmlDecode(strConfigUrl);

                                    strConfigUrl = strConfigUrl.Replace(@"\", string.Empty);
                                }
                            }
                            if (string.IsNullOrEmpty(strConfigUrl))
                            {
                                // For review links, "/data" is inserted after "review" and the
                                // JSON returned there is read for clipData.configUrl. The index is
                                // found in a lowercase copy, but the substring is cut from the
                                // original address so Replace matches its casing. For example,
                                // ".../review/123/abc" becomes ".../review/data/123/abc".
                                string sVideoUrlLower = m_Videourl.ToLower();
                                if (sVideoUrlLower.Contains("review"))
                                {
                                    string sreview = m_Videourl.Substring(sVideoUrlLower.IndexOf("review"), 6);
                                    string strReviewUrl = m_Videourl.Replace(sreview, sreview + "/data");
                                    strSource = GetStringFromUrl(strReviewUrl, "Mozilla/5.0 (Windows NT 6.1; rv:59.0) Gecko/20100101 Firefox/59.0");
                                    if (!string.IsNullOrEmpty(strSource))
                                    {
                                        Object ojson = cJson.JsonDecode(strSource);
                                        if (ojson != null)
                                        {
                                            Hashtable oData = (Hashtable)ojson;
                                            if (oData.ContainsKey("clipData") && oData["clipData"] != null)
                                            {
                                                Hashtable oClipdata = (Hashtable)oData["clipData"];
                                                if (oClipdata.ContainsKey("configUrl") && oClipdata["configUrl"] != null)
                                                {
                                                    strConfigUrl = (string)oClipdata["configUrl"];
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            // This is the last resort when neither the page nor the review data
                            // gave a config address. The player config path is built from
                            // sVideoId.
                            if (string.IsNullOrEmpty(strConfigUrl))
                            {
                                strConfigUrl = "http://player.vimeo.com/config/" + sVideoId;
                            }

                            HttpWebRequest VimeoReq = null;
                            HttpWebResponse VimeoResponse = null;

                            VimeoReq = (HttpWebRequest)WebRequest.Create(strConfigUrl);
                            VimeoReq.UserAgent = "Mozilla/5.0";

                            if (m_UseProxy)
                            {
                                WebProxy myProxy = new WebProxy(m_Address, m_Port);
                                VimeoReq.Proxy = myProxy;
                            }
                            else
                            {
                                VimeoReq.Proxy = null;
                            }
                            Program.DoNotUnEscape(VimeoReq.Address);
                            // The config document body overwrites strSource, and the decode stage
                            // below parses it whole. A network failure here goes to the catch that
                            // follows.
                            VimeoResponse = (HttpWebResponse)VimeoReq.GetResponse();
                            strSource = new StreamReader(VimeoResponse.GetResponseStream(), System.Text.Encoding.Default).ReadToEnd();
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any fetch failure ends the method here. The message is logged, the state
                        // is set to ErrorOccured, the error event is raised, and SaveDetail stores
                        // that state before returning.
                        oErrorLog.Write("StartDownloadVimeo|DownloadString", ex.Message);
                        m_DownloadState = enumDownloadState.ErrorOccured;
                        DownloadErrorHandler(this, ex);
                        SaveDetail();
                        return;
                    }
                    try
                    {
                        // Nothing more is done if the state is already ErrorOccured when this
                        // stage begins.
                        if (m_DownloadState == enumDownloadState.ErrorOccured)
                        {
                            return;
                        }

                        string strTitle = string.Empty;
                        bool HighVideoQuality = false;
                        string strDownloadFileName = string.Empty;
                        if (oHashTable == null)
                        {
                            // This runs only after the third pass. oHashTable is then built from
                            // the separately fetched config document.
                            oHashTable = (Hashtable)cJson.JsonDecode(strSource);
                        }
                        if (oHashTable.ContainsKey("video"))
                        {
                            Hashtable objVideoHashValues = (Hashtable)oHashTable["video"];
                            if (objVideoHashValues != null)
                            {
                                if (objVideoHashValues.ContainsKey("title"))
                                {
                                    strDownloadFileName = Convert.ToString(objVideoHashValues["title"]);
                                    // The title was read through Encoding.Default. Turning it back
                                    // into those bytes and decoding them as UTF-8 reinterprets
                                    // multi-byte characters correctly.
                                    Byte[] byteData = System.Text.Encoding.Default.GetBytes(strDownloadFileName);
                                    strDownloadFileName = System.Text.Encoding.UTF8.GetString(byteData);

                                    m_VideoTitle = strTitle = strDownloadFileName;

                                    string invalid = new string(Path.GetInvalidFileNameChars());
                                    // Every character that Path.GetInvalidFileNameChars reports is
                                    // removed using an escaped character class. For example, "A/B:
                                    // C?" becomes "AB C". m_VideoTitle keeps the unstripped text.
                                    strDownloadFileName = Regex.Replace(strDownloadFileName, "[" + Regex.Escape(invalid) + "]", "");
                                }
                                if (objVideoHashValues.ContainsKey("hd"))
                                {
                                    // The "hd" flag may come as a number or as text, and an empty
                                    // value counts as 0. Only a parsed value of exactly 1 allows
                                    // the hd rows below.
                                    double HDCheck = 0;
                                    string strHDVal = Convert.ToString(objVideoHashValues["hd"]);
                                    if (string.IsNullOrEmpty(strHDVal))
                                    {
                                        strHDVal = "0";
                                    }
                                    try
                                    {
                                        HDCheck = Convert.ToDouble(strHDVal);
                                    }
                                    catch (Exception ex)
                                    {
                                        // If parsing fails under a culture whose decimal separator
                                        // isn't ".", the dot is swapped for that separator and
                                        // parsing is tried again. For example, "1.0" becomes "1,0"
                                        // under a comma culture.
                                        if (strHDVal.Contains(".") && System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.CurrencyDecimalSeparator != ".")
                                        {
                                            if (strHDVal.Contains(","))
                                            {
                                                strHDVal = strHDVal.Replace(strHDVal, "");
                                            }
                                            strHDVal = strHDVal.Replace(".", System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.CurrencyDecimalSeparator);
                                        }
                                        if (!string.IsNullOrEmpty(strHDVal))
                                        {
                                            HDCheck = Convert.ToDouble(strHDVal);
                                        }
                                    }
                                    if (HDCheck == 1)
                                    {
                                        HighVideoQuality = true;
                                    }
                                }
                            }
                        }
                        // The stream list sits under request.files. It is read either from an
                        // "h264" object with hd, sd and mobile entries, or, if h264 is absent,
                        // from a "progressive" array.
                        if (oHashTable.ContainsKey("request") && oHashTable["request"] != null)
                        {
                            Hashtable objRequestHashValues = (Hashtable)oHashTable["request"];
                            if (objRequestHashValues.ContainsKey("files") && objRequestHashValues["files"] != null)
                            {
                                Hashtable objFilesHashValues = (Hashtable)objRequestHashValues["files"];
                                if (objFilesHashValues.ContainsKey("h264") && objFilesHashValues["h264"] != null)
                                {
                                    Hashtable objh264HashValues = (Hashtable)objFilesHashValues["h264"];
                                    if (HighVideoQuality && objh264HashValues.ContainsKey("hd") && objh264HashValues["hd"] != null)
                                    {
                                        Hashtable objhdHashValues = (Hashtable)objh264HashValues["hd"];
                                        if (objhdHashValues.ContainsKey("url") && objhdHashValues["url"] != null)
                                        {
                                            hd = (string)objhdHashValues["url"];
                                        }

                                        // The single hd URL is added under both hd720 and hd1080.
                                        // A request for either tag, or for the higher tags mapped
                                        // to hd1080 below, then resolves to it.
                                        object[] objNewDataRow = new object[] { hd, "mp4", "hd720", 720 };
                                        oTable.Rows.Add(objNewDataRow);

                                        objNewDataRow = new object[] { hd, "mp4", "hd1080", 1080 };
                                        oTable.Rows.Add(objNewDataRow);
                                    }
                                    if (objh264HashValues.ContainsKey("sd") && objh264HashValues["sd"] != null)
                                    {
                                        Hashtable objsdHashValues = (Hashtable)objh264HashValues["sd"];
                                        if (objsdHashValues.ContainsKey("url") && objsdHashValues["url"] != null)
                                        {
                                            sd = (string)objsdHashValues["url"];
                                        }
                                        // The quality tags used here ("large" at 480 and "small"
                                        // at 270) are the same tags the selection step below
                                        // compares against.
                                        object[] objNewDataRow = new object[] { sd, "mp4", "large", 480 };
                                        oTable.Rows.Add(objNewDataRow);
                                    }
                                    if (objh264HashValues.ContainsKey("mobile") && objh264HashValues["mobile"] != null)
                                    {
                                        Hashtable objmobileHashValues = (Hashtable)objh264HashValues["mobile"];
                                        if (objmobileHashValues.ContainsKey("url") && objmobileHashValues["url"] != null)
                                        {
                                            mobile = (string)objmobileHashValues["url"];
                                        }
                                        object[] objNewDataRow = new object[] { mobile, "mp4", "small", 270 };
                                        oTable.Rows.Add(objNewDataRow);
                                    }
                                }
                                else if (objFilesHashValues.ContainsKey("progressive") && objFilesHashValues["progressive"] != null)
                                {
                                    // Each progressive entry is kept only if it has a positive
                                    // height and a non-empty URL. Its quality label maps 1080p to
                                    // hd1080, 720p to hd720, 540p to large and 360p to small. Any
                                    // other label is added with an empty quality tag.
                                    foreach (Hashtable objProgressive in (ArrayList)objFilesHashValues["progressive"])
                                    {
                                        int intheight = 0;
                                        string strPlayUrl = string.Empty;
                                        string strQualityTag = string.Empty;
                                        if (objProgressive.ContainsKey("height") && objProgressive["height"] != null)
                                        {
                                            intheight = Convert.ToInt32(objProgressive["height"]);
                                        }
                                        if (objProgressive.ContainsKey("url") && objProgressive["url"] != null)
                                        {
                                            strPlayUrl = Convert.ToString(objProgressive["url"]);
                                        }
                                        if (objProgressive.ContainsKey("quality") && objProgressive["quality"] != null)
                                        {
                                            strQualityTag = Convert.ToString(objProgressive["quality"]);
                                        }

                                        if (intheight > 0 && !string.IsNullOrEmpty(strPlayUrl))
                                        {
                                            string strQuality = string.Empty;
                                            if (strQualityTag == "1080p")
                                            {
                                                strQuality = "hd1080";
                                            }
                                            else if (strQualityTag == "720p")
                                            {
                                                strQuality = "hd720";
                                            }
                                            else if (strQualityTag == "540p")
                                            {
                                                strQuality = "large";
                                            }
                                            else if (strQualityTag == "360p")
                                            {
                                                strQuality = "small";
                                            }
                                            object[] objNewDataRow = new object[] { strPlayUrl, "mp4", strQuality, intheight };
                                            oTable.Rows.Add(objNewDataRow);
                                        }
                                    }
                                }
                            }
                        }
                        // The decoded config is cleared and released once its rows are in oTable.
                        oHashTable.Clear();
                        oHashTable = null;
                        if (oTable.Rows.Count > 0)
                        {
                            if (string.IsNullOrEmpty(m_QualityWithoutSpace))
                            {
                                // When no quality was chosen yet, m_Quality with its spaces
                                // removed becomes the request. For example, "HD 720" becomes
                                // "HD720", which is then lowered to "hd720" for comparison.
                                m_QualityWithoutSpace = m_Quality;
                                m_QualityWithoutSpace = Regex.Replace(m_Quality, "[ ]", "");
                            }

                            string downloadLink = string.Empty;
                            string extension = string.Empty;
                            if (oTable.Rows.Count > 0)
                            {
                                // With exactly one row, that row is used whatever quality was
                                // requested. m_QualityWithoutSpace is overwritten with the row's
                                // tag so the file name shows what is actually fetched.
                                if (oTable.Rows.Count == 1)
                                {
                                    downloadLink = Convert.ToString(oTable.Rows[0].ItemArray[0]);
                                    m_QualityWithoutSpace = Convert.ToString(oTable.Rows[0].ItemArray[2]);
                                    extension = "." + Convert.ToString(oTable.Rows[0].ItemArray[1]);
                                }
                                else
                                {
                                    // Requests are mapped onto the tags this code produces: 8k,
                                    // 4k, highres and hd1080 map to hd1080, and medium maps to
                                    // large. Any other value is passed to GetDownloadUrl as it
                                    // stands.
                                    string selectedQuality = m_QualityWithoutSpace.ToLower();
                                    if (selectedQuality == "8k" || selectedQuality == "4k" || selectedQuality == "highres" || selectedQuality == "hd1080")
                                    {
                                        downloadLink = GetDownloadUrl(oTable, "hd1080", ref extension);
                                    }
                                    else if (selectedQuality == "hd720")
                                    {
                                        downloadLink = GetDownloadUrl(oTable, "hd720", ref extension);
                                    }
                                    else if (selectedQuality == "large" || selectedQuality == "medium")
                                    {
                                        downloadLink = GetDownloadUrl(oTable, "large", ref extension);
                                    }
                                    else if (selectedQuality == "small")
                                    {
                                        downloadLink = GetDownloadUrl(oTable, "small", ref extension);
                                    }
                                    else
                                    {
                                        downloadLink = GetDownloadUrl(oTable, m_QualityWithoutSpace, ref extension);
                                    }
                                }
                            }

                            // If no row matched, the QualityNotAvailable subscriber gets oTable
                            // and may replace the requested quality through the ref argument.
                            // Spaces are then stripped and the lookup is repeated with the new
                            // value.
                            if (string.IsNullOrEmpty(downloadLink) && QualityNotAvailable != null)
                            {
                                if (oTable != null && oTable.Rows.Count > 0)
                                {
                                    QualityNotAvailableHandler(this, oTable, ref m_QualityWithoutSpace);
                                    m_QualityWithoutSpace = Regex.Replace(m_QualityWithoutSpace, "[ ]", "");
                                    downloadLink = GetDownloadUrl(oTable, m_QualityWithoutSpace, ref extension);
                                }
                                else
                                {
                                    m_DownloadState = enumDownloadState.ErrorOccured;
                                    Exception ex = new Exception(GetCultureSpecificResourceString("VideoDownload_ErrorOccured"));
                                    DownloadErrorHandler(this, ex);
                                    return;
                                }
                            }

                            // The target path is m_Location plus title, "_", quality tag and
                            // extension. For example, "My Clip" with hd720 gives "My
                            // Clip_hd720.mp4". That path is then passed through GetUniqueFileName.
                            strDownloadFileName = Path.Combine(m_Location, strDownloadFileName + "_" + m_QualityWithoutSpace + extension);
                            strDownloadFileName = GetUniqueFileName(strDownloadFileName);
                            m_DownloadUrl = downloadLink;

                            // When resuming with a stored m_DownloadFileName, that earlier name is
                            // kept so the transfer continues into the same file. Otherwise the new
                            // path becomes both m_FileName and m_DownloadFileName.
                            if (!string.IsNullOrEmpty(m_DownloadFileName) && m_Resume)
                            {
                                m_FileName = m_DownloadFileName;
                            }
                            else
                            {
                                m_FileName = m_DownloadFileName = strDownloadFileName;
                            }

                            m_VideoTitle = strTitle;
                            // The state is set to Downloading and stored by SaveDetail before the
                            // started event is raised and Start() is called.
                            m_DownloadState = enumDownloadState.Downloading;
                            SaveDetail();

                            DownloadStartedHandler(this, strTitle, m_ImagePath);
                            Start();
                        }
                        else
                        {
                            // If no stream rows were produced at all, the error state is set and
                            // the error event is raised with the localized generic message.
                            m_DownloadState = enumDownloadState.ErrorOccured;
                            Exception ex = new Exception(GetCultureSpecificResourceString("VideoDownload_ErrorOccured"));
                            DownloadErrorHandler(this, ex);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Failures while decoding or selecting are logged under this tag, the
                        // state becomes ErrorOccured and the error event is raised.
                        oErrorLog.Write("StartDownloadVimeo", ex.Message);
                        m_DownloadState = enumDownloadState.ErrorOccured;
                        DownloadErrorHandler(this, ex);
                    }
                }
                else
                {
                    m_DownloadState = enumDownloadState.ErrorOccured;
                    Exception ex = new Exception(GetCultureSpecificResourceString("VideoDownload_ErrorOccured"));
                    DownloadErrorHandler(this, ex);
                    return;
                }
            }
            else
            {
                // This branch is reached when the address contains no "http" part to match.
                m_DownloadState = enumDownloadState.ErrorOccured;
                Exception ex = new Exception(GetCultureSpecificResourceString("VideoDownload_ErrorOccured"));
                DownloadErrorHandler(this, ex);
                return;
            }
        }
        #endregion

        #region DailyMotion
        /// <summary>
        /// Older DailyMotion path. It fetches m_Videourl, reads the og:title meta tag for the
        /// title, and extracts a JSON "sequence" blob. From that blob it walks layerList, then
        /// sequenceList entries named "main", then layers named "video", and reads the
        /// ld/sd/hq/hd720/hd1080 URLs from the layer's param object. Those URLs become oTable rows,
        /// and selection and start then follow the same steps as the Vimeo path.
        /// </summary>
        void StartDownloadDailyMotion_old()
        {
            // This first matches a call-style form ("sequence", "..."). If that fails, the plain
            // property form "sequence": "..." below is tried. Group 1 holds the URL-encoded JSON.
            const string url_re = "\\(\"sequence\",[ :]{1,}\"(.*?)\"\\)";
            string ld = string.Empty, sd = string.Empty, hq = string.Empty, hd1080 = string.Empty, hd720 = string.Empty;
            string dm_title = string.Empty;


            try
            {
                HttpWebRequest DMReq = null;
                HttpWebResponse DMResp = null;
                DMReq = (HttpWebRequest)WebRequest.Create(m_Videourl);

                if (m_UseProxy)
                {
                    WebProxy myProxy = new WebProxy(m_Address, m_Port);
                    DMReq.Proxy = myProxy;
                }
                else
                {
                    DMReq.Proxy = null;
                }
                Program.DoNotUnEscape(DMReq.Address);
                DMResp = (HttpWebResponse)DMReq.GetResponse();
                // The page is read with Encoding.Default into strSource for the regex searches
                // below.
                strSource = new StreamReader(DMResp.GetResponseStream(), System.Text.Encoding.Default).ReadToEnd();
            }
            catch (Exception ex)
            {
                oErrorLog.Write("StartDownloadVimeo|DownloadString", ex.Message);
                m_DownloadState = enumDownloadState.ErrorOccured;
                DownloadErrorHandler(this, ex);
                SaveDetail();
                return;
            }
            try
            {
                if (m_DownloadState == enumDownloadState.ErrorOccured)
                {
                    return;
                }
                string strTitle = string.Empty;
                // The title comes from the og:title meta tag, with HTML entities decoded.
                // Characters that aren't allowed in file names are then stripped for use in the
                // file name, while m_VideoTitle keeps the full text.
                Match Matcher_DM = Regex.Match(strSource, @"<meta property=""og:title"" content=""(.*?)""[ ]{0,}[/]{0,1}>", RegexOptions.IgnoreCase);
                dm_title = string.Empty;
                if (Matcher_DM != null)
                {
                    dm_title = HttpUtility.HtmlDecode(Matcher_DM.Groups[1].ToString());
                    m_VideoTitle = strTitle = dm_title;
                    string invalid = new string(Path.GetInvalidFileNameChars());
                    dm_title = Regex.Replace(dm_title, "[" + Regex.Escape(invalid) + "]", "");
                }


                Matcher_DM = Regex.Match(strSource, url_re, RegexOptions.IgnoreCase);
                if (Matcher_DM == null || string.IsNullOrEmpty(Matcher_DM.Value))
                {
                    const string url_re1 = "\"sequence\"[ :]{1,}\"(.*?)\"";
                    Matcher_DM = Regex.Match(strSource, url_re1, RegexOptions.IgnoreCase);
                }
                if (Matcher_DM != null && !string.IsNullOrEmpty(Matcher_DM.Value))
                {
                    // The captured text is URL-unescaped and then decoded. The result is either an
                    // object holding a "sequence" array or the array itself, and both cases are
                    // handled below.
                    Object ojson = cJson.JsonDecode(Uri.UnescapeDataString(Matcher_DM.Groups[1].Value));
                    ArrayList objSequenceList = null;
                    if (ojson.GetType() == typeof(Hashtable))
                    {
                        objSequenceList = (ArrayList)((Hashtable)ojson)["sequence"];
                    }
                    else
                    {
                        objSequenceList = (ArrayList)ojson;
                    }
                    // Only the first sequence element is searched. Within it, the code uses the
                    // first entry of its layerList.
                    foreach (DictionaryEntry obj in (Hashtable)objSequenceList[0])
                    {
                        if (Convert.ToString(obj.Key) == "layerList")
                        {
                            Hashtable objLayerList = (Hashtable)((ArrayList)obj.Value)[0];
                            if (objLayerList.Contains("sequenceList"))
                            {
                                foreach (Hashtable objItem in (ArrayList)objLayerList["sequenceList"])
                                {
                                    if (objItem.ContainsKey("name") && Convert.ToString(objItem["name"]) == "main" && objItem.ContainsKey("layerList"))
                                    {
                                        foreach (Hashtable objParam in (ArrayList)objItem["layerList"])
                                        {
                                            if (objParam.ContainsKey("name") && Convert.ToString(objParam["name"]) == "video" && objParam.ContainsKey("param"))
                                            {
                                                Hashtable objVal = (Hashtable)objParam["param"];
                                                if (objVal.ContainsKey("ldURL"))
                                                {
                                                    ld = Convert.ToString(objVal["ldURL"]);
                                                }
                                                if (objVal.ContainsKey("sdURL"))
                                                {
                                                    sd = Convert.ToString(objVal["sdURL"]);
                                                }
                                                if (objVal.ContainsKey("hqURL"))
                                                {
                                                    hq = Convert.ToString(objVal["hqURL"]);
                                                }
                                                if (objVal.ContainsKey("hd1080URL"))
                                                {
                                                    hd1080 = Convert.ToString(objVal["hd1080URL"]);
                                                }
                                                if (objVal.ContainsKey("hd720URL"))
                                                {
                                                    hd720 = Convert.ToString(objVal["hd720URL"]);
                                                }
                                                // Rows are added from highest to lowest quality:
                                                // hd1080 1080, hd720 720, large 480, medium 360,
                                                // small 240. Any URL that was not found is skipped.
                                                if (!string.IsNullOrEmpty(hd1080))
                                                {
                                                    object[] objNewDataRow = new object[] { hd1080, "mp4", "hd1080", 1080 };
                                                    oTable.Rows.Add(objNewDataRow);
                                                }
                                                if (!string.IsNullOrEmpty(hd720))
                                                {
                                                    object[] objNewDataRow = new object[] { hd720, "mp4", "hd720", 720 };
                                                    oTable.Rows.Add(objNewDataRow);
                                                }
                                                if (!string.IsNullOrEmpty(hq))
                                                {
                                                    object[] objNewDataRow = new object[] { hq, "mp4", "large", 480 };
                                                    oTable.Rows.Add(objNewDataRow);
                                                }
                                                if (!string.IsNullOrEmpty(sd))
                                                {
                                                    object[] objNewDataRow = new object[] { sd, "mp4", "medium", 360 };
                                                    oTable.Rows.Add(objNewDataRow);
                                                }

                                                if (!string.IsNullOrEmpty(ld))
                                                {
                                                    object[] objNewDataRow = new object[] { ld, "mp4", "small", 240 };
                                                    oTable.Rows.Add(objNewDataRow);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                if (oTable.Rows.Count > 0)
                {
                    if (string.IsNullOrEmpty(m_QualityWithoutSpace))
                    {
                        m_QualityWithoutSpace = m_Quality;
                        m_QualityWithoutSpace = Regex.Replace(m_Quality, "[ ]", "");
                    }

                    string downloadLink = string.Empty;
                    string extension = string.Empty;
                    if (oTable.Rows.Count > 0)
                    {
                        // Unlike the Vimeo path, the requested tag goes to GetDownloadUrl without
                        // mapping aliases such as 4k or highres.
                        downloadLink = GetDownloadUrl(oTable, m_QualityWithoutSpace, ref extension);
                    }
                    if (string.IsNullOrEmpty(downloadLink) && QualityNotAvailable != null)
                    {
                        if (oTable != null && oTable.Rows.Count > 0)
                        {
                            QualityNotAvailableHandler(this, oTable, ref m_QualityWithoutSpace);
                            m_QualityWithoutSpace = Regex.Replace(m_QualityWithoutSpace, "[ ]", "");
                            downloadLink = GetDownloadUrl(oTable, m_QualityWithoutSpace, ref extension);
                        }
                        else
                        {
                            m_DownloadState = enumDownloadState.ErrorOccured;
                            Exception ex = new Exception(GetCultureSpecificResourceString("VideoDownload_ErrorOccured"));
                            DownloadErrorHandler(this, ex);
                            return;
                        }
                    }
                    // The file name is built as title_quality.ext under m_Location, in the same
                    // way as the Vimeo path. Resume reuses the stored name.
                    dm_title = Path.Combine(m_Location, dm_title + "_" + m_QualityWithoutSpace + extension);
                    dm_title = GetUniqueFileName(dm_title);
                    m_DownloadUrl = downloadLink;
                    if (!string.IsNullOrEmpty(m_DownloadFileName) && m_Resume)
                    {
                        m_FileName = m_DownloadFileName;
                    }
                    else
                    {
                        m_FileName = m_DownloadFileName = dm_title;
                    }
                    m_VideoTitle = strTitle;
                    m_DownloadState = enumDownloadState.Downloading;
                    SaveDetail();

                    DownloadStartedHandler(this, strTitle, m_ImagePath);
                    Start();
                }

            }
            catch (Exception ex)
            {
                // Errors in this stage are only written to the log. The state is not changed and
                // no error event is raised here.
                oErrorLog.Write("StartDownloadDailyMotion", ex.Message);
            }
        }

        void StartDownloadDailyMotion()
        {
            // This delegates to the overload that takes a URL, passing the current m_Videourl.
            StartDownloadDailyMotion(m_Videourl);
        }

        #endregion

        #endregion
    }
}
