/*
 * Turns a video page into one chosen stream and starts its download, for three page sources, with
 * helpers for history and unique file names. Each StartDownload method first reads a response into
 * the shared strSource field. It then parses candidate streams into the shared oTable through
 * AddToDownloadTable, as URL, extension and quality, and reads a title. A stream is picked from
 * oTable, with the QualityNotAvailable handler as a fallback, and the URL, file name and state are
 * stored before SaveDetail, DownloadStartedHandler and Start run in that order.
 * StartDownloadAdobeTvHelper instead gathers iframe links and offers them through
 * CheckForMoreFilesHandler.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.IO;
using System.Collections;
using Microsoft.Win32;
using System.Web;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Microsoft.Win32.TaskScheduler;
using System.Net;
using System.Net.NetworkInformation;
using System.ServiceProcess;
using System.Drawing;
using System.Data;
using System.Management;
using System.Linq.Expressions;

namespace YouTubeDownloader
{
    public partial class VideoDownloader
    {
        #region StartDownloadAdobeTv

        /// <summary>
        /// Loads the page at m_Videourl and collects streams from one of two embedded JSON shapes.
        /// It then reads a title and thumbnail, picks one stream and starts the download. Fetch
        /// failures and parse failures both end with state ErrorOccured, DownloadErrorHandler and
        /// SaveDetail. When no stream is found at all, the error is raised without SaveDetail.
        /// </summary>
        private void StartDownloadAdobeTv()
        {
            // Returns before any request is made when ShouldContinue is false; nothing is logged,
            // saved or raised in that case.
            if (!ShouldContinue())
                return;
            
            // Ends up holding the title with invalid file-name characters removed, and later the
            // full target path. With no title found it stays empty, so an empty title, quality
            // "hd720" and extension ".mp4" give the file name "_hd720.mp4".
            string newVideoTitle = string.Empty;
            HttpWebRequest req = null;
            HttpWebResponse resp = null;

            try
            {

                req = (HttpWebRequest)WebRequest.Create(m_Videourl);
                // The proxy is used only when m_UseProxy is set. Otherwise Proxy is set to null,
                // so the request is sent directly instead of through any default proxy configured
                // on the machine.
                if (m_UseProxy)
                {
                    WebProxy Proxy = new WebProxy(m_Address, m_Port);
                    req.Proxy = Proxy;
                }
                else
                {
                    req.Proxy = null;
                }
                Program.DoNotUnEscape(req.Address);
                resp = (HttpWebResponse)req.GetResponse();
                // The whole body is read as text with the system default encoding into the shared
                // strSource field, which every later parsing step in this method reads.
                strSource = new StreamReader(resp.GetResponseStream(), Encoding.Default).ReadToEnd();
            }
            catch (Exception ew)
            {
                // A failed fetch ends the method. The message is logged under a tag naming the
                // method and the step, the state becomes ErrorOccured, listeners are told and the
                // details are saved.
                oErrorLog.Write("StartDownloadAdobeTv|DownloadString", ew.Message);
                m_DownloadState = VideoDownloader.enumDownloadState.ErrorOccured;
                DownloadErrorHandler(this, ew);
                SaveDetail();
                return;
            }

            try
            {

                // Returns without reporting anything more if the state is already ErrorOccured
                // when parsing begins.
                if (m_DownloadState == VideoDownloader.enumDownloadState.ErrorOccured)
                    return;

                // Keeps the readable title for m_VideoTitle and DownloadStartedHandler, while
                // newVideoTitle gets the file-name form.
                string newVideoTitleLocal = string.Empty;

                #region Detail

                if (!string.IsNullOrEmpty(strSource))
                {
                    // The lazy capture takes everything between the "videos":[ opener and the
                    // first ']' after it, and Singleline lets it cross line breaks. The brackets
                    // are added back afterwards, so the text decodes as a JSON array of stream
                    // objects.
                    string jsonTmp = @"""videos"":\[(.*?)]";
                    Match jsonTmpMatch = Regex.Match(strSource, jsonTmp, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Singleline);
                    if (jsonTmpMatch != null && !string.IsNullOrEmpty(jsonTmpMatch.Value) && jsonTmpMatch.Groups.Count > 1)
                    {
                        // Only the captured inner text is kept. Even an empty capture becomes "[]"
                        // here, which still passes the emptiness check below and decodes as an
                        // empty list.
                        string jsonTmpSubstr = jsonTmpMatch.Groups[1].Value;
                        jsonTmpSubstr = "[" + jsonTmpSubstr + "]";
                        if (!string.IsNullOrEmpty(jsonTmpSubstr))
                        {
                            object json = cJson.JsonDecode(jsonTmpSubstr);
                            if (json != null)
                            {
                                // Each array element is cast to Hashtable. An element that is not
                                // an object throws, and the outer catch reports the error.
                                foreach (Hashtable hashTable in ((ArrayList)json))
                                {
                                    // Entries without a quality_level are skipped. The level is
                                    // lowercased, so "HD" and "hd" map alike.
                                    if (hashTable.ContainsKey("quality_level") && hashTable["quality_level"] != null)
                                    {
                                        string quality_level = Convert.ToString(hashTable["quality_level"]);
                                        if (!string.IsNullOrEmpty(quality_level))
                                            quality_level = quality_level.ToLower();
                                        string url = string.Empty;
                                        string quality = string.Empty;
                                        // An entry without a url leaves url empty, and that entry
                                        // is dropped below even when its level is known.
                                        if (hashTable.ContainsKey("url") && hashTable["url"] != null)
                                        {
                                            url = Convert.ToString(hashTable["url"]);
                                        }

                                        // Maps the page's levels to the quality names used in
                                        // oTable: hd to hd720, high to large, med to medium and
                                        // low to small. Any other level leaves quality empty, and
                                        // the entry is then dropped.
                                        if (quality_level == "hd")
                                        {
                                            quality = "hd720";
                                        }
                                        else if (quality_level == "high")
                                        {
                                            quality = "large";
                                        }
                                        else if (quality_level == "med")
                                        {
                                            quality = "medium";
                                        }
                                        else if (quality_level == "low")
                                        {
                                            quality = "small";
                                        }
                                        // A row is added only when it has both a URL and a mapped
                                        // quality. Every row from this format gets extension mp4.
                                        if (!string.IsNullOrEmpty(url) && !string.IsNullOrEmpty(quality))
                                            AddToDownloadTable(oTable, url, "mp4", quality);

                                    }
                                }
                            }
                        }
                    }
                }

                // The second page format is tried only when the first one added nothing. Because
                // oTable is a shared field, rows that were already present before this call also
                // cause it to be skipped.
                if (oTable.Rows.Count == 0)
                {
                        // Captures the object body after "bridge", with any number of spaces
                        // around '=', up to the first "};". The braces are added back afterwards
                        // for decoding. A "};" inside the object would end the capture early.
                        string jsonTmp1 = @"bridge[ ]{0,}=[ ]{0,}{(.*?)};";
                    Match jsonTmpMatch1 = Regex.Match(strSource, jsonTmp1, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Singleline);
                    if (jsonTmpMatch1 != null && !string.IsNullOrEmpty(jsonTmpMatch1.Value) && jsonTmpMatch1.Groups.Count > 1)
                    {
                        string jsonTmpSubstr = jsonTmpMatch1.Groups[1].Value;
                        if (!string.IsNullOrEmpty(jsonTmpSubstr))
                        {
                            jsonTmpSubstr = "{" + jsonTmpSubstr + "}";
                            object json = cJson.JsonDecode(jsonTmpSubstr);
                            if (json != null)
                            {
                                // The decoded value is cast to Hashtable, and sources to
                                // ArrayList. Any other JSON shape throws into the outer catch,
                                // which logs it and marks the download as failed.
                                Hashtable hashTable = (Hashtable)json;
                                if (hashTable.ContainsKey("sources") && hashTable["sources"] != null)
                                {
                                    ArrayList sources = (ArrayList)hashTable["sources"];
                                    for (int index = 0; index < sources.Count; index++)
                                    {

                                        // Each source may supply format, height and src. A missing
                                        // key leaves an empty string, or a height of 0.
                                        Hashtable hashTableChild = (Hashtable)sources[index];
                                        string Str_Height = string.Empty;
                                        int Int_Height = 0;
                                        string Str_Format = string.Empty;
                                        string Str_Src = string.Empty;
                                        string Str_Quality = string.Empty;

                                        if (hashTableChild.ContainsKey("format") && hashTableChild["format"] != null)
                                        {
                                            Str_Format = Convert.ToString(hashTableChild["format"]);
                                        }
                                        if (hashTableChild.ContainsKey("height") && hashTableChild["height"] != null)
                                        {
                                            Str_Height = Convert.ToString(hashTableChild["height"]);
                                            if (!string.IsNullOrEmpty(Str_Height))
                                            {
                                                // A height that is not an integer throws here. That
                                                // abandons the whole page with an error from the
                                                // catch below.
                                                Int_Height = Convert.ToInt32(Str_Height);
                                            }
                                        }
                                        if (hashTableChild.ContainsKey("src") && hashTableChild["src"] != null)
                                        {
                                            Str_Src = Convert.ToString(hashTableChild["src"]);
                                        }
                                        // Sources without src are skipped. All others are added,
                                        // even when no quality could be derived from the height.
                                        if (!string.IsNullOrEmpty(Str_Src))
                                        {
                                            // Each height bucket has an exclusive lower bound. For
                                            // example, 1080 gives hd1080 because it is above 720
                                            // but not above 1080. 720 gives hd720, 2160 gives 4k,
                                            // and 0 or a missing height gives an empty quality.
                                            // StartDownloadBambuser uses the same buckets.
                                            if (Int_Height > 2160)
                                            {
                                                Str_Quality = "8k";
                                            }
                                            else if (Int_Height > 1440)
                                            {
                                                Str_Quality = "4k";
                                            }
                                            else if (Int_Height > 1080)
                                            {
                                                Str_Quality = "highres";
                                            }
                                            else if (Int_Height > 720)
                                            {
                                                Str_Quality = "hd1080";
                                            }
                                            else if (Int_Height > 480)
                                            {
                                                Str_Quality = "hd720";
                                            }
                                            else if (Int_Height > 360)
                                            {
                                                Str_Quality = "large";
                                            }
                                            else if (Int_Height > 240)
                                            {
                                                Str_Quality = "medium";
                                            }
                                            else if (Int_Height > 0)
                                            {
                                                Str_Quality = "small";
                                            }
                                            else
                                            {
                                                Str_Quality = string.Empty;
                                            }

                                            // Only "mpeg4" is renamed. Any other format string
                                            // passes through unchanged and later becomes the file
                                            // extension.
                                            if (Str_Format == "mpeg4")
                                            {
                                                Str_Format = "mp4";
                                            }

                                            // Unlike the first format, this adds the row even when
                                            // Str_Quality is empty, for example for a source with
                                            // no height.
                                            AddToDownloadTable(oTable, Str_Src, Str_Format, Str_Quality);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }



                // A title is looked for only when some stream was found. Three patterns are tried
                // in order, and the first non-empty match wins: meta name="title", then the title
                // element, then meta name="og:title".
                if (oTable.Rows.Count > 0)
                {
                    string jsonTmp = @"<meta name=""title"" content=""(.*?)""[ ]{0,}>";
                    Match jsonTmpMatch = Regex.Match(strSource, jsonTmp, RegexOptions.IgnoreCase);
                    if (jsonTmpMatch == null || string.IsNullOrEmpty(jsonTmpMatch.Value))
                        jsonTmpMatch = Regex.Match(strSource, @"<title>(.*?)</title>", RegexOptions.IgnoreCase);
                    if (jsonTmpMatch == null || string.IsNullOrEmpty(jsonTmpMatch.Value))
                        jsonTmpMatch = Regex.Match(strSource, @"<meta name=""og:title"" content=""(.*?)""[ ]{0,}>", RegexOptions.IgnoreCase);
                    if (jsonTmpMatch != null && !string.IsNullOrEmpty(jsonTmpMatch.Value) && jsonTmpMatch.Groups.Count > 1)
                    {
                        newVideoTitleLocal = jsonTmpMatch.Groups[1].Value;
                        // strSource was decoded with the system default encoding. Turning the
                        // title back into bytes with that encoding and decoding those bytes as
                        // UTF-8 reads the title as UTF-8 text.
                        byte[] bytes = Encoding.Default.GetBytes(newVideoTitleLocal);
                        newVideoTitleLocal = Encoding.UTF8.GetString(bytes);
                        // URL decoding and HTML decoding run after the byte conversion, so escaped
                        // sequences are resolved on the UTF-8 form of the text.
                        newVideoTitleLocal = DecodedUrl(newVideoTitleLocal);
                        newVideoTitleLocal = HttpUtility.HtmlDecode(newVideoTitleLocal);
                        // Pipe characters are removed and the result is trimmed, so "Clip | Site "
                        // becomes "Clip  Site" with both inner spaces kept.
                        newVideoTitleLocal = newVideoTitleLocal.Replace("|", string.Empty);
                        newVideoTitleLocal = newVideoTitleLocal.Trim();
                    }
                }

                if (!string.IsNullOrEmpty(newVideoTitleLocal))
                {
                    // The title is HTML-decoded a second time here, so doubly escaped entities
                    // such as "&amp;amp;" end up as "&". It is then stored as the display title
                    // before the characters that are invalid in file names are removed.
                    newVideoTitle = HttpUtility.HtmlDecode(newVideoTitleLocal);
                    // The twice-decoded title becomes the display title here, before the invalid
                    // characters are stripped. That way GetUniqueFileName, which reads
                    // m_VideoTitle, sees the new title.
                    m_VideoTitle = newVideoTitleLocal = newVideoTitle;
                    // Every character from Path.GetInvalidFileNameChars is escaped into one
                    // character class and removed. On Windows, "A/B: C?" becomes "AB C".
                    string regexSearch = new string(Path.GetInvalidFileNameChars());
                    newVideoTitle = Regex.Replace(newVideoTitle, "[" + Regex.Escape(regexSearch) + "]", "");
                }

                //Image 
                Match match = Regex.Match(strSource, @"<meta\ (property|name)=""og:image""\ content=""(.*?)""", RegexOptions.IgnoreCase);
                // The pattern accepts either property= or name= as group 1, so the image URL is
                // group 2. With no match, m_ImagePath keeps whatever value it already had.
                if (match != null && !string.IsNullOrEmpty(match.Value) && match.Groups.Count > 2)
                {
                    m_ImagePath = match.Groups[2].ToString();
                    // A protocol-relative URL such as "//host/pic.jpg" gets "https:" prepended.
                    if (m_ImagePath.StartsWith("//"))
                    {
                        m_ImagePath = "https:" + m_ImagePath;
                    }
                }

                #endregion

                #region Download

                //NEW URL AND PROCESS STARTED

                if (oTable.Rows.Count > 0)
                {
                    // m_QualityWithoutSpace is derived from m_Quality only when it is empty, so an
                    // existing value is kept. Spaces are stripped, turning "hd 720" into "hd720".
                    if (string.IsNullOrEmpty(m_QualityWithoutSpace))
                    {
                        m_QualityWithoutSpace = m_Quality;
                        m_QualityWithoutSpace = Regex.Replace(m_Quality, @"[ ]", @"");
                    }

                    string downloadUrl = string.Empty;
                    string videoExtension = string.Empty;


                    if (oTable.Rows.Count > 0)
                    {
                        // With a single row, the requested quality is ignored. The URL, extension
                        // and quality are read by position 0, 1 and 2, the order in which
                        // AddToDownloadTable was given them. The row's quality then replaces
                        // m_QualityWithoutSpace, so it appears in the file name.
                        if (oTable.Rows.Count == 1)
                        {
                            downloadUrl = Convert.ToString(oTable.Rows[0].ItemArray[0]);
                            m_QualityWithoutSpace = Convert.ToString(oTable.Rows[0].ItemArray[2]);
                            videoExtension = "." + Convert.ToString(oTable.Rows[0].ItemArray[1]);
                        }
                        else
                        {
                            // With several rows, highres, hd1080 and hd720 are all looked up as
                            // "hd720", and any other choice is looked up as the lowercased value.
                            // videoExtension is passed by ref so that GetDownloadUrl can fill it
                            // in together with the URL.
                            string qualityLocal = m_QualityWithoutSpace.ToLower();
                            if (qualityLocal == "highres" || qualityLocal == "hd1080" || qualityLocal == "hd720")
                            {
                                downloadUrl = GetDownloadUrl(oTable, "hd720", ref videoExtension);
                            }
                            else
                            {
                                downloadUrl = GetDownloadUrl(oTable, qualityLocal, ref videoExtension);
                            }
                        }
                    }

                    // When no URL matches the chosen quality, listeners of QualityNotAvailable
                    // receive the table and may replace m_QualityWithoutSpace through the ref
                    // argument. Spaces are then stripped again and the lookup is repeated. Without
                    // listeners, downloadUrl stays empty and the steps below still run.
                    if (string.IsNullOrEmpty(downloadUrl) && QualityNotAvailable != null)
                    {
                        if (oTable != null && oTable.Rows.Count > 0)
                        {
                            QualityNotAvailableHandler(this, oTable, ref m_QualityWithoutSpace);
                            m_QualityWithoutSpace = Regex.Replace(m_QualityWithoutSpace, @"[ ]", @"");
                            downloadUrl = GetDownloadUrl(oTable, m_QualityWithoutSpace, ref videoExtension);
                        }
                        else
                        {
                            m_DownloadState = VideoDownloader.enumDownloadState.ErrorOccured;
                            Exception exception = new Exception(GetCultureSpecificResourceString("VideoDownload_ErrorOccured"));
                            DownloadErrorHandler(this, exception);
                            return;
                        }
                    }

                    // Builds the target path from m_Location, the title, "_", the quality and the
                    // extension. Title "My Clip", quality "hd720" and extension ".mp4" give "My
                    // Clip_hd720.mp4" inside m_Location. GetUniqueFileName may then change this
                    // name.
                    newVideoTitle = Path.Combine(m_Location, newVideoTitle + "_" + m_QualityWithoutSpace + videoExtension);
                    newVideoTitle = GetUniqueFileName(newVideoTitle);

                    m_DownloadUrl = downloadUrl;
                    // When resuming with a stored file name, that name is kept, so the transfer
                    // continues into the same file. Otherwise the new unique path becomes both
                    // m_FileName and m_DownloadFileName.
                    if (!string.IsNullOrEmpty(m_DownloadFileName) & m_Resume)
                    {
                        m_FileName = m_DownloadFileName;
                    }
                    else
                    {
                        m_FileName = m_DownloadFileName = newVideoTitle;
                    }
                    // Sets the display title again from newVideoTitleLocal. It is empty when no
                    // title was found, in which case m_VideoTitle is cleared.
                    m_VideoTitle = newVideoTitleLocal;
                    m_DownloadState = VideoDownloader.enumDownloadState.Downloading;
                    // State, URL and file name are all set before SaveDetail. The saved record and
                    // the DownloadStartedHandler listeners therefore already see the chosen stream
                    // before Start begins the transfer.
                    SaveDetail();
                    DownloadStartedHandler(this, newVideoTitleLocal, m_ImagePath);
                    Start(); // Downloader thread start
                }
                else
                {
                    // No stream candidates were found, so a localized generic error is raised.
                    // Unlike the catch blocks, SaveDetail is not called here.
                    m_DownloadState = VideoDownloader.enumDownloadState.ErrorOccured;
                    Exception exception = new Exception(GetCultureSpecificResourceString("VideoDownload_ErrorOccured"));
                    DownloadErrorHandler(this, exception);
                }

                #endregion
            }
            catch (Exception ex)
            {
                // Parsing errors are logged, and the download is marked as failed.
                oErrorLog.Write("StartDownloadAdobeTv", ex.Message);
                m_DownloadState = enumDownloadState.ErrorOccured;
                DownloadErrorHandler(this, ex);
                SaveDetail();
            }
        }


        #endregion

        #region StartDownloadAdobeTv (Helper Function)
        /// <summary>
        /// Fetches the page at m_Videourl and adds each iframe src as a row with fixed extension
        /// and quality values. When there is more than one row, it offers them through
        /// CheckForMoreFilesHandler. It never starts a download itself, and parse errors are only
        /// logged.
        /// </summary>
        private void StartDownloadAdobeTvHelper()
        {

            if (!ShouldContinue())
                return;

            string iframeUrl = string.Empty;
            string iframeUrlLocal = string.Empty;

            HttpWebRequest req = null;
            HttpWebResponse resp = null;

            try
            {
                req = (HttpWebRequest)WebRequest.Create(m_Videourl);
                if (m_UseProxy)
                {
                    WebProxy Proxy = new WebProxy(m_Address, m_Port);
                    req.Proxy = Proxy;
                }
                else
                {
                    req.Proxy = null;
                }
                Program.DoNotUnEscape(req.Address);
                resp = (HttpWebResponse)req.GetResponse();
                // The page text replaces strSource, just as in the other StartDownload methods.
                strSource = new StreamReader(resp.GetResponseStream(), Encoding.Default).ReadToEnd();
            }
            catch (Exception ew)
            {
                oErrorLog.Write("StartDownloadAdobeTvHelper|DownloadString", ew.Message);
                m_DownloadState = VideoDownloader.enumDownloadState.ErrorOccured;
                DownloadErrorHandler(this, ew);
                SaveDetail();
                return;
            }

            try
            {

                if (m_DownloadState == VideoDownloader.enumDownloadState.ErrorOccured)
                    return;

                if (!string.IsNullOrEmpty(strSource))
                {
                    // The lazy capture stops at the first closing quote. Only a src directly after
                    // "<iframe", with optional spaces, matches, so an iframe that has other
                    // attributes before src is not found.
                    string jsonTmp1 = @"<iframe[ ]{0,}src=""(.*?)""";
                    foreach (Match jsonTmpMatch1 in Regex.Matches(strSource, jsonTmp1, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Singleline))
                    {
                        if (jsonTmpMatch1 != null && !string.IsNullOrEmpty(jsonTmpMatch1.Value) && jsonTmpMatch1.Groups.Count > 1)
                        {
                            iframeUrlLocal = jsonTmpMatch1.Groups[1].Value;
                            if (!string.IsNullOrEmpty(iframeUrlLocal))
                            {

                                iframeUrl = iframeUrlLocal;

                                // A protocol-relative src such as "//host/embed/x" gets "https:"
                                // prepended.
                                if (iframeUrlLocal.StartsWith("//"))
                                {
                                    iframeUrl = "https:" + iframeUrlLocal;
                                }

                                // When the table is empty, a first row with URL "dummy" is added
                                // before the real one. So n iframes on an empty table give n + 1
                                // rows, and even a single iframe passes the more-than-one check
                                // below.
                                if (oTable.Rows.Count == 0)
                                {
                                    AddToDownloadTable(oTable, "dummy", "youtube", "large");
                                }

                                AddToDownloadTable(oTable, iframeUrl, "youtube", "large");
                            }
                        }
                    }
                }

                if (oTable.Rows.Count > 0)
                {
                    // The handler is raised only when CheckForMoreFiles has listeners and there
                    // are at least two rows. An empty string is passed as the third argument.
                    if (CheckForMoreFiles != null)
                    {
                        if (oTable.Rows.Count > 1)
                        {
                            CheckForMoreFilesHandler(this, oTable, string.Empty);
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // Errors are only logged. m_DownloadState and the saved details are left
                // unchanged, and no error event is raised.
                oErrorLog.Write("StartDownloadAdobeTvHelper", ex.Message);
            }
        }


        #endregion

        #region StartDownloadS56

        /// <summary>
        /// Takes a video ID from m_Videourl and requests a JSON description. The info.rfiles
        /// entries become flv rows. It then fetches the page itself for a title and starts the
        /// download. A JSON object without info hands the whole job to StartDownloadS56_2.
        /// </summary>
        private void StartDownloadS56()
        {
            if (!ShouldContinue())
                return;

            string newVideoTitle = string.Empty;
            HttpWebRequest req = null;
            HttpWebResponse resp = null;

            try
            {
                // The ID is the shortest text between "v_" or "vid-" and the next dot, so
                // ".../v_Ab12.html" gives "Ab12". With no match, videoId stays empty and the
                // request is still sent with an empty ID.
                string sIdPattern = "(v_|vid-)(.*?)\\.";
                string videoId = string.Empty;
                Match oIdMatch = Regex.Match(m_Videourl, sIdPattern, RegexOptions.IgnoreCase);
                if (oIdMatch != null && !string.IsNullOrEmpty(oIdMatch.Value) && oIdMatch.Groups.Count > 2)
                {
                    videoId = oIdMatch.Groups[2].Value;
                }
                req = (HttpWebRequest)WebRequest.Create(string.Format("http://vxml.56.com/json/{0}/?src=site", videoId));

                if (m_UseProxy)
                {
                    WebProxy Proxy = new WebProxy(m_Address, m_Port);
                    req.Proxy = Proxy;
                }
                else
                {
                    req.Proxy = null;
                }
                Program.DoNotUnEscape(req.Address);
                resp = (HttpWebResponse)req.GetResponse();
                strSource = new StreamReader(resp.GetResponseStream(), Encoding.Default).ReadToEnd();
            }
            catch (Exception ex)
            {
                oErrorLog.Write("StartDownloadS56|DownloadString", ex.Message);
                m_DownloadState = VideoDownloader.enumDownloadState.ErrorOccured;
                DownloadErrorHandler(this, ex);
                SaveDetail();
                return;
            }

            try
            {

                if (m_DownloadState == VideoDownloader.enumDownloadState.ErrorOccured)
                    return;

                string newVideoTitleLocal = string.Empty;

                #region Detail

                if (!string.IsNullOrEmpty(strSource))
                {
                    // The whole response is decoded and cast to Hashtable. A top-level array or
                    // any other type throws into the catch below.
                    var json = cJson.JsonDecode(strSource);
                    if (json != null)
                    {
                        Hashtable main = (Hashtable)json;
                        // The else belongs to the info check. A decoded object without a non-null
                        // info passes the job to StartDownloadS56_2 and returns, so nothing below
                        // runs. A null decode result skips both branches and falls through with no
                        // new rows.
                        if (main.ContainsKey("info") && main["info"] != null)
                        {
                            Hashtable main1 = (Hashtable)main["info"];
                            if (main1.ContainsKey("rfiles") && main1["rfiles"] != null)
                            {
                                // Each rfiles entry is cast to Hashtable. An entry that is not a
                                // JSON object throws into the catch below, which abandons the
                                // whole lookup.
                                foreach (Hashtable hashTable in ((ArrayList)main1["rfiles"]))
                                {
                                    string url = string.Empty;
                                    string quality_level = string.Empty;
                                    if (hashTable.ContainsKey("url") && hashTable["url"] != null)
                                    {
                                        url = Convert.ToString(hashTable["url"]);
                                    }
                                    if (hashTable.ContainsKey("type") && hashTable["type"] != null)
                                    {
                                        quality_level = Convert.ToString(hashTable["type"]);
                                    }
                                    string quality = string.Empty;
                                    if (!string.IsNullOrEmpty(quality_level))
                                        quality_level = quality_level.ToLower();

                                    // The lowercased type maps super to hd720, clear to large and
                                    // normal to medium. Other types are skipped, as are entries
                                    // without a URL, and every row gets extension flv.
                                    if (quality_level == "super")
                                    {
                                        quality = "hd720";
                                    }
                                    else if (quality_level == "clear")
                                    {
                                        quality = "large";
                                    }
                                    else if (quality_level == "normal")
                                    {
                                        quality = "medium";
                                    }
                                    if (!string.IsNullOrEmpty(url) && !string.IsNullOrEmpty(quality))
                                        AddToDownloadTable(oTable, url, "flv", quality);
                                }
                            }
                        }
                        else
                        {
                            StartDownloadS56_2();
                            return;
                        }
                    }
                }

                // The title comes from a second request to m_Videourl, made only when streams were
                // found, with the same proxy settings. A failure here goes to the outer catch and
                // is logged under "StartDownloadS56".
                if (oTable.Rows.Count > 0)
                {
                    req = (HttpWebRequest)WebRequest.Create(m_Videourl);
                    if (m_UseProxy)
                    {
                        WebProxy Proxy = new WebProxy(m_Address, m_Port);
                        req.Proxy = Proxy;
                    }
                    else
                    {
                        req.Proxy = null;
                    }
                    Program.DoNotUnEscape(req.Address);
                    resp = (HttpWebResponse)req.GetResponse();
                    strSource = new StreamReader(resp.GetResponseStream(), Encoding.Default).ReadToEnd();
                    string jsonTmp = @"<meta name=""title"" content=""(.*?)""[ ]{0,}>";
                    Match jsonTmpMatch = Regex.Match(strSource, jsonTmp, RegexOptions.IgnoreCase);
                    if (jsonTmpMatch == null || string.IsNullOrEmpty(jsonTmpMatch.Value))
                        jsonTmpMatch = Regex.Match(strSource, @"<title>(.*?)</title>", RegexOptions.IgnoreCase);
                    if (jsonTmpMatch == null || string.IsNullOrEmpty(jsonTmpMatch.Value))
                        jsonTmpMatch = Regex.Match(strSource, @"<meta name=""og:title"" content=""(.*?)""[ ]{0,}>", RegexOptions.IgnoreCase);
                    if (jsonTmpMatch != null && !string.IsNullOrEmpty(jsonTmpMatch.Value) && jsonTmpMatch.Groups.Count > 1)
                    {
                        // The raw capture is URL-decoded, HTML-decoded, stripped of pipe
                        // characters and trimmed here. The byte conversion comes afterwards,
                        // unlike in the other two methods.
                        newVideoTitleLocal = jsonTmpMatch.Groups[1].Value;
                        newVideoTitleLocal = DecodedUrl(newVideoTitleLocal);
                        newVideoTitleLocal = HttpUtility.HtmlDecode(newVideoTitleLocal);
                        newVideoTitleLocal = newVideoTitleLocal.Replace("|", string.Empty);
                        newVideoTitleLocal = newVideoTitleLocal.Trim();
                    }

                }

                if (!string.IsNullOrEmpty(newVideoTitleLocal))
                {

                    // Re-reads the title's default-encoding bytes as UTF-8. This runs even when
                    // the title did not come from the page, as long as it is not empty.
                    byte[] bytes = Encoding.Default.GetBytes(newVideoTitleLocal);
                    newVideoTitleLocal = Encoding.UTF8.GetString(bytes);

                    newVideoTitle = HttpUtility.HtmlDecode(newVideoTitleLocal);
                    m_VideoTitle = newVideoTitleLocal = newVideoTitle;
                    string regexSearch = new string(Path.GetInvalidFileNameChars());
                    newVideoTitle = Regex.Replace(newVideoTitle, "[" + Regex.Escape(regexSearch) + "]", "");
                }

                #endregion

                #region Download

                //NEW URL AND PROCESS STARTED

                if (oTable.Rows.Count > 0)
                {
                    if (string.IsNullOrEmpty(m_QualityWithoutSpace))
                    {
                        m_QualityWithoutSpace = m_Quality;
                        m_QualityWithoutSpace = Regex.Replace(m_Quality, @"[ ]", @"");
                    }

                    string downloadUrl = string.Empty;
                    string videoExtension = string.Empty;

                    if (oTable.Rows.Count > 0)
                    {
                        if (oTable.Rows.Count == 1)
                        {
                            downloadUrl = Convert.ToString(oTable.Rows[0].ItemArray[0]);
                            m_QualityWithoutSpace = Convert.ToString(oTable.Rows[0].ItemArray[2]);
                            videoExtension = "." + Convert.ToString(oTable.Rows[0].ItemArray[1]);
                        }
                        else
                        {
                            string qualityLocal = m_QualityWithoutSpace.ToLower();
                            // The multi-row choice maps 8k, 4k, highres, hd1080 and hd720 to
                            // hd720, large to large, and medium or small to medium. These are the
                            // three qualities this method adds. Any other value is looked up
                            // unchanged.
                            if (qualityLocal == "8k" || qualityLocal == "4k" || qualityLocal == "highres" || qualityLocal == "hd1080" || qualityLocal == "hd720")
                            {
                                downloadUrl = GetDownloadUrl(oTable, "hd720", ref videoExtension);
                            }
                            else if (qualityLocal == "large")
                            {
                                downloadUrl = GetDownloadUrl(oTable, "large", ref videoExtension);
                            }
                            else if (qualityLocal == "medium" || qualityLocal == "small")
                            {
                                downloadUrl = GetDownloadUrl(oTable, "medium", ref videoExtension);
                            }
                            else
                            {
                                downloadUrl = GetDownloadUrl(oTable, m_QualityWithoutSpace, ref videoExtension);
                            }
                        }
                    }

                    if (string.IsNullOrEmpty(downloadUrl) && QualityNotAvailable != null)
                    {
                        if (oTable != null && oTable.Rows.Count > 0)
                        {
                            QualityNotAvailableHandler(this, oTable, ref m_QualityWithoutSpace);
                            m_QualityWithoutSpace = Regex.Replace(m_QualityWithoutSpace, @"[ ]", @"");
                            downloadUrl = GetDownloadUrl(oTable, m_QualityWithoutSpace, ref videoExtension);
                        }
                        else
                        {
                            m_DownloadState = VideoDownloader.enumDownloadState.ErrorOccured;
                            Exception exception = new Exception(GetCultureSpecificResourceString("VideoDownload_ErrorOccured"));
                            DownloadErrorHandler(this, exception);
                            return;
                        }

                    }

                    newVideoTitle = Path.Combine(m_Location, newVideoTitle + "_" + m_QualityWithoutSpace + videoExtension);
                    newVideoTitle = GetUniqueFileName(newVideoTitle);

                    m_DownloadUrl = downloadUrl;
                    if (!string.IsNullOrEmpty(m_DownloadFileName) & m_Resume)
                    {
                        m_FileName = m_DownloadFileName;
                    }
                    else
                    {
                        m_FileName = m_DownloadFileName = newVideoTitle;
                    }
                    m_VideoTitle = newVideoTitleLocal;
                    m_DownloadState = VideoDownloader.enumDownloadState.Downloading;
                    SaveDetail();
                    // m_ImagePath is never set in this method, so listeners get whatever value the
                    // field already held.
                    DownloadStartedHandler(this, newVideoTitleLocal, m_ImagePath);
                    Start(); // Downloader thread start
                }
                else
                {
                    m_DownloadState = VideoDownloader.enumDownloadState.ErrorOccured;
                    Exception exception = new Exception(GetCultureSpecificResourceString("VideoDownload_ErrorOccured"));
                    DownloadErrorHandler(this, exception);
                }

                #endregion
            }
            catch (Exception ex)
            {
                oErrorLog.Write("StartDownloadS56", ex.Message);
                m_DownloadState = enumDownloadState.ErrorOccured;
                DownloadErrorHandler(this, ex);
                SaveDetail();
            }
        }


        #endregion

        #region StartDownloadBambuser

        /// <summary>
        /// Uses the last path segment of m_Videourl as the video ID and requests a JSON description
        /// with a fixed user agent. One stream is derived from result.url and result.size. It then
        /// fetches the page for a title and thumbnail and starts the download.
        /// </summary>
        private void StartDownloadBambuser()
        {
            if (!ShouldContinue())
                return;

            string newVideoTitle = string.Empty;
            HttpWebRequest req = null;
            HttpWebResponse resp = null;

            try
            {
                string videoId = string.Empty;
                // Splitting on "/" and taking the last piece turns ".../v/12345" into "12345". A
                // trailing slash gives an empty ID. Split always returns at least one element, so
                // the index is in range.
                string[] arr = m_Videourl.Split(new string[] { "/" }, StringSplitOptions.None);
                videoId = arr[arr.Length - 1];

                req = (HttpWebRequest)WebRequest.Create(string.Format("http://player-c.api.bambuser.com/getVideo.json?&api%5Fkey=YOUR_API_KEY&vid={0}", videoId));
                // The same fixed user agent is sent on both requests in this method.
                req.UserAgent = "Mozilla/5.0";
                if (m_UseProxy)
                {
                    WebProxy Proxy = new WebProxy(m_Address, m_Port);
                    req.Proxy = Proxy;
                }
                else
                {
                    req.Proxy = null;
                }
                Program.DoNotUnEscape(req.Address);
                resp = (HttpWebResponse)req.GetResponse();
                strSource = new StreamReader(resp.GetResponseStream(), Encoding.Default).ReadToEnd();
            }
            catch (Exception ew)
            {
                oErrorLog.Write("StartDownloadBambuser|DownloadString", ew.Message);
                m_DownloadState = VideoDownloader.enumDownloadState.ErrorOccured;
                DownloadErrorHandler(this, ew);
                SaveDetail();
                return;
            }

            try
            {
                if (m_DownloadState == VideoDownloader.enumDownloadState.ErrorOccured)
                    return;

                string newVideoTitleLocal = string.Empty;

                #region Detail

                if (!string.IsNullOrEmpty(strSource))
                {
                    // The response is passed through DecodedUrl before JSON decoding. The result
                    // is cast to Hashtable, and any other shape throws into the catch below.
                    var Json = cJson.JsonDecode(DecodedUrl(strSource));

                    if (Json != null)
                    {
                        Hashtable main = (Hashtable)Json;
                        // Only the single result object is read, so this method adds at most one
                        // row.
                        if (main.ContainsKey("result") && main["result"] != null)
                        {
                            Hashtable main1 = (Hashtable)main["result"];
                            string url = string.Empty;
                            string size = string.Empty;
                            string quality = string.Empty;
                            if (main1.ContainsKey("url") && main1["url"] != null)
                            {
                                url = Convert.ToString(main1["url"]);
                            }
                            if (main1.ContainsKey("size") && main1["size"] != null)
                            {
                                size = Convert.ToString(main1["size"]);
                            }

                            if (!string.IsNullOrEmpty(size))
                            {
                                // size is split on a lowercase "x", so "1280x720" gives height 720
                                // and quality hd720. Any other shape, such as an uppercase "X" or
                                // no separator, leaves quality empty and no row is added.
                                string[] arr_sizes = size.Split(new string[] { "x" }, StringSplitOptions.None);
                                if (arr_sizes.Length == 2)
                                {
                                    // A height that is not numeric throws here, and the catch
                                    // below reports it.
                                    int height = Convert.ToInt32(arr_sizes[1]);
                                    // These are the same buckets as in the second
                                    // StartDownloadAdobeTv format. A height of 0 or less leaves
                                    // quality empty, and the result is then dropped.
                                    if (height > 2160)
                                    {
                                        quality = "8k";
                                    }
                                    else if (height > 1440)
                                    {
                                        quality = "4k";
                                    }
                                    else if (height > 1080)
                                    {
                                        quality = "highres";
                                    }
                                    else if (height > 720)
                                    {
                                        quality = "hd1080";
                                    }
                                    else if (height > 480)
                                    {
                                        quality = "hd720";
                                    }
                                    else if (height > 360)
                                    {
                                        quality = "large";
                                    }
                                    else if (height > 240)
                                    {
                                        quality = "medium";
                                    }
                                    else if (height > 0)
                                    {
                                        quality = "small";
                                    }
                                    else
                                    {
                                        quality = string.Empty;
                                    }
                                }
                            }

                            if (!string.IsNullOrEmpty(url) && !string.IsNullOrEmpty(quality))
                                AddToDownloadTable(oTable, url, "flv", quality);
                        }
                    }
                }

                if (oTable.Rows.Count > 0)
                {
                    // A second request to the page itself, with the same user agent and proxy
                    // settings, is used only for the title and thumbnail.
                    req = (HttpWebRequest)WebRequest.Create(m_Videourl);
                    req.UserAgent = "Mozilla/5.0";
                    if (m_UseProxy)
                    {
                        WebProxy Proxy = new WebProxy(m_Address, m_Port);
                        req.Proxy = Proxy;
                    }
                    else
                    {
                        req.Proxy = null;
                    }
                    Program.DoNotUnEscape(req.Address);
                    resp = (HttpWebResponse)req.GetResponse();
                    strSource = new StreamReader(resp.GetResponseStream(), Encoding.Default).ReadToEnd();
                    string jsonTmp = @"<meta name=""title"" content=""(.*?)""[ ]{0,}>";
                    Match jsonTmpMatch = Regex.Match(strSource, jsonTmp, RegexOptions.IgnoreCase);
                    if (jsonTmpMatch == null || string.IsNullOrEmpty(jsonTmpMatch.Value))
                        jsonTmpMatch = Regex.Match(strSource, @"<title>(.*?)</title>", RegexOptions.IgnoreCase);
                    if (jsonTmpMatch == null || string.IsNullOrEmpty(jsonTmpMatch.Value))
                        jsonTmpMatch = Regex.Match(strSource, @"<meta name=""og:title"" content=""(.*?)""[ ]{0,}>", RegexOptions.IgnoreCase);
                    if (jsonTmpMatch != null && !string.IsNullOrEmpty(jsonTmpMatch.Value) && jsonTmpMatch.Groups.Count > 1)
                    {
                        newVideoTitleLocal = jsonTmpMatch.Groups[1].Value;
                        byte[] bytes = Encoding.Default.GetBytes(newVideoTitleLocal);
                        newVideoTitleLocal = Encoding.UTF8.GetString(bytes);
                        newVideoTitleLocal = DecodedUrl(newVideoTitleLocal);
                        newVideoTitleLocal = HttpUtility.HtmlDecode(newVideoTitleLocal);
                        newVideoTitleLocal = newVideoTitleLocal.Replace("|", string.Empty);
                        newVideoTitleLocal = newVideoTitleLocal.Trim();
                    }

                }

                if (!string.IsNullOrEmpty(newVideoTitleLocal))
                {
                    newVideoTitle = HttpUtility.HtmlDecode(newVideoTitleLocal);
                    m_VideoTitle = newVideoTitleLocal = newVideoTitle;
                    string regexSearch = new string(Path.GetInvalidFileNameChars());
                    newVideoTitle = Regex.Replace(newVideoTitle, "[" + Regex.Escape(regexSearch) + "]", "");
                }

                //Image 
                Match match = Regex.Match(strSource, @"<meta\ (property|name)=""og:image""\ content=""(.*?)""", RegexOptions.IgnoreCase);
                // Unlike StartDownloadAdobeTv, a protocol-relative image URL is kept as found.
                if (match != null && !string.IsNullOrEmpty(match.Value) && match.Groups.Count > 2)
                {
                    m_ImagePath = match.Groups[2].ToString();
                }

                #endregion

                #region Download

                //NEW URL AND PROCESS STARTED

                if (oTable.Rows.Count > 0)
                {
                    if (string.IsNullOrEmpty(m_QualityWithoutSpace))
                    {
                        m_QualityWithoutSpace = m_Quality;
                        m_QualityWithoutSpace = Regex.Replace(m_Quality, @"[ ]", @"");
                    }

                    string downloadUrl = string.Empty;
                    string videoExtension = string.Empty;

                    if (oTable.Rows.Count > 0)
                    {
                        // With only the row added here, the single-row branch takes it and uses
                        // its quality. The multi-row branch looks up m_QualityWithoutSpace
                        // unchanged, with no mapping between quality names.
                        if (oTable.Rows.Count == 1)
                        {
                            downloadUrl = Convert.ToString(oTable.Rows[0].ItemArray[0]);
                            m_QualityWithoutSpace = Convert.ToString(oTable.Rows[0].ItemArray[2]);
                            videoExtension = "." + Convert.ToString(oTable.Rows[0].ItemArray[1]);
                        }
                        else
                        {
                            string qualityLocal = m_QualityWithoutSpace.ToLower();
                            downloadUrl = GetDownloadUrl(oTable, m_QualityWithoutSpace, ref videoExtension);
                        }
                    }

                    if (string.IsNullOrEmpty(downloadUrl) && QualityNotAvailable != null)
                    {
                        if (oTable != null && oTable.Rows.Count > 0)
                        {
                            QualityNotAvailableHandler(this, oTable, ref m_QualityWithoutSpace);
                            m_QualityWithoutSpace = Regex.Replace(m_QualityWithoutSpace, @"[ ]", @"");
                            downloadUrl = GetDownloadUrl(oTable, m_QualityWithoutSpace, ref videoExtension);
                        }
                        else
                        {
                            m_DownloadState = VideoDownloader.enumDownloadState.ErrorOccured;
                            Exception exception = new Exception(GetCultureSpecificResourceString("VideoDownload_ErrorOccured"));
                            DownloadErrorHandler(this, exception);
                            return;
                        }
                    }

                    newVideoTitle = Path.Combine(m_Location, newVideoTitle + "_" + m_QualityWithoutSpace + videoExtension);
                    newVideoTitle = GetUniqueFileName(newVideoTitle);

                    m_DownloadUrl = downloadUrl;
                    if (!string.IsNullOrEmpty(m_DownloadFileName) & m_Resume)
                    {
                        m_FileName = m_DownloadFileName;
                    }
                    else
                    {
                        m_FileName = m_DownloadFileName = newVideoTitle;
                    }
                    m_VideoTitle = newVideoTitleLocal;
                    m_DownloadState = VideoDownloader.enumDownloadState.Downloading;
                    SaveDetail();
                    DownloadStartedHandler(this, newVideoTitleLocal, m_ImagePath);
                    Start(); // Downloader thread start
                }
                else
                {
                    m_DownloadState = VideoDownloader.enumDownloadState.ErrorOccured;
                    Exception exception = new Exception(GetCultureSpecificResourceString("VideoDownload_ErrorOccured"));
                    DownloadErrorHandler(this, exception);
                }

                #endregion
            }
            catch (Exception ex)
            {
                oErrorLog.Write("StartDownloadBambuser", ex.Message);
                m_DownloadState = enumDownloadState.ErrorOccured;
                DownloadErrorHandler(this, ex);
                SaveDetail();
            }
        }

        #endregion

        #region Remove

        /// <summary>
        /// Marks this download as history and saves the details; this method deletes nothing.
        /// </summary>
        public void Remove()
        {
            m_History = true;
            SaveDetail();
        }

        #endregion

        #region GetUniqueFileName

        /// <summary>
        /// Passes m_VideoTitle as the second argument, so that field should hold the current title
        /// first. The StartDownload methods assign a found title before calling this.
        /// </summary>
        private string GetUniqueFileName(string sFileName)
        {
            return Program.GetUniqueFileName(sFileName, m_VideoTitle);
        }

        #endregion

        #region GetUniqueFileName

        /// <summary>
        /// Same as the one-argument form, but the caller supplies the second argument instead of
        /// m_VideoTitle.
        /// </summary>
        private string GetUniqueFileName(string sFileName, string sOriginalFileName)
        {
            return Program.GetUniqueFileName(sFileName, sOriginalFileName);
        }

        #endregion
    }
}
