using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using System.Windows.Forms;
using Jint;

namespace YouTubeDownloader
{
    public partial class VideoDownloader
    {
        #region YouTube Variables
        /// <summary>
        /// Player script path from the page (assets.js or PLAYER_JS_URL), site-relative ("/s/player/...")
        /// or absolute. A non-empty path makes the parsers decipher signatures through GetSign.
        /// </summary>
        private string sJsFilePath = string.Empty;
        /// <summary>Text of the player script, filled by GetStringFromUrlForJS.</summary>
        private string sJsText = string.Empty;
        private bool bInitDecodeCalled = false;
        /// <summary>Whether the last stream-map pass produced deciphered links.</summary>
        private bool bPrevSignatureDecoded = false;
        /// <summary>2 skips the decipher for one stream-map pass.</summary>
        private int m_DonotDecodeSignature = 0;
        /// <summary>HLS master list of a live (or HLS-only) video.</summary>
        private string sM3u8LivePath = string.Empty;
        /// <summary>Set when a video that is not live is downloaded through its HLS list.</summary>
        private bool bDownloadLikeLive = false;
        /// <summary>Live list refresh: part names are relative to the list's folder.</summary>
        private bool bUseBaseUrl = false;
        /// <summary>Part requests carry sCurrentCookie, renewed from each answer.</summary>
        private bool bUseCookie = false;
        /// <summary>Live list refresh: part numbers are read with sSequencePattern.</summary>
        private bool bUseSequencePattern = false;
        private string sSequencePattern = string.Empty;
        private string sCurrentCookie = string.Empty;
        /// <summary>-1 until a part download starts; kept for resume.</summary>
        private int m_CurrentPart = -1;
        private int m_CurrentSequence = -1;
        private int m_TotalParts = -1;
        /// <summary>Folder under m_Location holding the parts of a multipart download.</summary>
        private string m_TempFolderForLive = string.Empty;
        /// <summary>Suffix that keeps the temp folders of downloads started together apart.</summary>
        private string sIndexRandom = Guid.NewGuid().ToString("N").Substring(0, 6);
        /// <summary>Failed DASH manifest downloads; from 2 on the stream lists are used instead.</summary>
        public int nMpdDashFailedCount = 0;
        /// <summary>DASH segment lists by representation id: part number to part path.</summary>
        private Dictionary<string, Dictionary<int, string>> oDashmpdSegments = new Dictionary<string, Dictionary<int, string>>();
        private string sPostConfigData = string.Empty;
        /// <summary>Subtitle languages chosen in the settings, comma separated.</summary>
        private string sSelectedSubLang = string.Empty;
        /// <summary>Caption track address by language code, for the chosen languages.</summary>
        private Dictionary<string, string> oDictSubtitleWiseUrl = null;
        /// <summary>Runs the player script's decipher functions.</summary>
        private Jint.Engine oJsEngine = null;
        private string sSignFunctionName = string.Empty;
        private string sSignNFunctionName = string.Empty;
        /// <summary>Whether DownloadStarted was raised for the running helper download.</summary>
        private bool bHelperStartReported = false;
        private const string sYoutubeUserAgent = "Mozilla/5.0 (Windows NT 10.0; Win64; x64; rv:81.0) Gecko/20100101 Firefox/81.0";
        private const string sJsName = "[a-zA-Z0-9_$]+";
        #endregion

        #region StartDownloadYoutube
        /// <summary>Downloads the YouTube video at m_Videourl.</summary>
        private void StartDownloadYoutube()
        {
            StartDownloadYoutube(m_Videourl);
        }

        /// <summary>
        /// Downloads the YouTube video at sUrl (a watch, shorts, embed or youtu.be address). The watch
        /// page is fetched and checked for an unavailable or login-only video, the parsers fill the
        /// stream tables, and the chosen quality is started: a DASH manifest through
        /// StartDownloadDashMpd, any other stream through StartYoutube, which downloads video and
        /// audio and merges them. A live or HLS-only video is started by the parsers themselves
        /// through StartDownloadYoutubeLive.
        /// </summary>
        private void StartDownloadYoutube(string sUrl)
        {
            if (!ShouldContinue())
            {
                return;
            }
            try
            {
                string sVideoId = GetMatchedValue(sUrl, "(?:[?&]v=|youtu\\.be/|/embed/|/shorts/|/v/)([a-zA-Z0-9_-]{11})");
                string sWatchUrl = string.IsNullOrEmpty(sVideoId) ? sUrl : "https://www.youtube.com/watch?v=" + sVideoId;
                m_TempVideoId = sVideoId;
                // Each pass starts clean, so nothing an earlier pass found is mixed in.
                sJsFilePath = sM3u8LivePath = m_VideoTitle2 = string.Empty;
                bInitDecodeCalled = bDownloadLikeLive = m_IsLiveStream = false;
                sSelectedSubLang = Program.sSelectedSubLang;
                // Once the site login has succeeded (frmCredentials), the pages are read with its cookies.
                m_UseSiteLogin = Program.oYoutube.UserLoggedIn;
                oDictSubtitleWiseUrl = null;
                foreach (DataTable oStreamTable in new DataTable[] { oTable, oAudioTable, oAlternateTable, oAlternateAudioTable, oDashmpdTable, oDashmpdAudioTable })
                {
                    oStreamTable.Rows.Clear();
                }

                strSource = GetStringFromUrl(sWatchUrl, sYoutubeUserAgent);
                if (string.IsNullOrEmpty(strSource))
                {
                    ReportYoutubeError(new Exception(GetCultureSpecificResourceString("VideoDownload_ErrorOccured")));
                    return;
                }

                string sErrorMessage = string.Empty;
                bool bRequireLogin = false;
                if (checkforyoutubeerrormessage(strSource, ref sErrorMessage, ref bRequireLogin) && !(bRequireLogin && m_UseSiteLogin))
                {
                    m_ErrorMessage = sErrorMessage;
                    // A login-only video is offered to the listener, which asks for the account.
                    if (bRequireLogin && AuthenticationRequired != null)
                    {
                        AuthenticationRequired(this, enumWebsite.Youtube);
                        return;
                    }
                    // The reason will not change on a retry.
                    m_RetryCountForError = 10;
                    ReportYoutubeError(new Exception(string.IsNullOrEmpty(sErrorMessage) ? GetCultureSpecificResourceString("Main_UnKnownError") : sErrorMessage));
                    return;
                }

                string sPageTitle = GetMatchedValue(strSource, "<meta name=\"title\" content=\"(.*?)\"");
                if (string.IsNullOrEmpty(sPageTitle))
                {
                    sPageTitle = Regex.Replace(GetMatchedValue(strSource, "<title>(.*?)</title>"), " - YouTube$", string.Empty);
                }
                m_VideoTitle = HttpUtility.HtmlDecode(Encoding.UTF8.GetString(Encoding.Default.GetBytes(sPageTitle))).Trim();
                m_ImagePath = GetMatchedValue(strSource, "<meta (?:property|name)=\"og:image\" content=\"(.*?)\"");

                // The oldest pages carry the stream map in the player's flashvars; the others go
                // through the player config, the fallback parser and the player response.
                Match oFlashVars = Regex.Match(strSource, "flashvars=\".*?url_encoded_fmt_stream_map=.*?\"", RegexOptions.IgnoreCase);
                if (oFlashVars.Success)
                {
                    GetUrlFromYoutube1(oFlashVars.Value);
                }
                else
                {
                    GetUrlFromYoutube2(strSource);
                }
                if (m_IsLiveStream || bDownloadLikeLive)
                {
                    return;
                }

                bool bDash = oTable.Rows.Count == 0 && oDashmpdTable.Rows.Count > 0;
                DataTable oStreams = bDash ? oDashmpdTable : oTable;
                if (oStreams.Rows.Count == 0)
                {
                    // oErrorObj holds the page's reason when the player response gave one.
                    ReportYoutubeError(new Exception(GetCultureSpecificResourceString("VideoDownload_ErrorOccured")));
                    return;
                }

                if (string.IsNullOrEmpty(m_QualityWithoutSpace))
                {
                    m_QualityWithoutSpace = Regex.Replace(m_Quality, "[ ]", "");
                }
                string sExtension = string.Empty;
                string sTagId = string.Empty;
                int nLastCounter = 0;
                string sDownloadUrl = GetYoutubeDownloadUrl(bDash, ref sExtension, ref sTagId, ref nLastCounter);
                if (string.IsNullOrEmpty(sDownloadUrl) && QualityNotAvailable != null)
                {
                    QualityNotAvailableHandler(this, oStreams, ref m_QualityWithoutSpace);
                    m_QualityWithoutSpace = Regex.Replace(m_QualityWithoutSpace, "[ ]", "");
                    sDownloadUrl = GetYoutubeDownloadUrl(bDash, ref sExtension, ref sTagId, ref nLastCounter);
                }
                if (string.IsNullOrEmpty(sDownloadUrl))
                {
                    ReportYoutubeError(new Exception(GetCultureSpecificResourceString("VideoDownload_ErrorOccured")));
                    return;
                }

                string sTitle = SetYoutubeFileName(sVideoId, "_" + m_QualityWithoutSpace + sExtension);
                m_DownloadUrl = sDownloadUrl;
                if (m_AdaptiveFmt)
                {
                    m_AudioFileName = Path.Combine(Path.GetDirectoryName(m_FileName), Path.GetFileNameWithoutExtension(m_FileName) + "_audio" + sAudioFileType);
                }
                m_DownloadState = enumDownloadState.Downloading;
                SaveDetail();
                DownloadStartedHandler(this, sTitle, m_ImagePath);
                if (bDash && oDashmpdSegments.ContainsKey(sTagId))
                {
                    StartDownloadDashMpd(sDownloadUrl, oDashmpdSegments[sTagId], nLastCounter);
                }
                else
                {
                    StartYoutube();
                }
            }
            catch (Exception ex)
            {
                oErrorLog.Write("StartDownloadYoutube", ex.Message);
                ReportYoutubeError(ex);
            }
        }

        /// <summary>
        /// Picks the chosen quality from the DASH table or from oTable; for oTable also the
        /// alternate links (deciphered signature) from oAlternateTable.
        /// </summary>
        private string GetYoutubeDownloadUrl(bool bDash, ref string sExtension, ref string sTagId, ref int nLastCounter)
        {
            string sDownloadUrl = string.Empty;
            try
            {
                if (bDash)
                {
                    m_AdaptiveFmt = oDashmpdAudioTable.Rows.Count > 0;
                    return GetDashmpdDownloadUrl(oDashmpdTable, m_QualityWithoutSpace, ref sExtension, ref sTagId, ref nLastCounter);
                }
                sDownloadUrl = GetDownloadUrl(oTable, m_QualityWithoutSpace, ref sExtension);
                string sAlternateExtension = sExtension;
                m_AlternateDownloadUrl = GetAlternateDownloadUrl(oAlternateTable, m_QualityWithoutSpace, ref sAlternateExtension);
            }
            catch (Exception ex)
            {
                oErrorLog.Write("GetYoutubeDownloadUrl", ex.Message);
            }
            return sDownloadUrl;
        }

        /// <summary>
        /// Takes the title the parsers found (or the page's, or the video id), and names the file
        /// after it in m_Location with sSuffix; a resumed download keeps its file. Returns the title.
        /// </summary>
        private string SetYoutubeFileName(string sVideoId, string sSuffix)
        {
            string sTitle = !string.IsNullOrEmpty(m_VideoTitle2) ? m_VideoTitle2 : m_VideoTitle;
            if (string.IsNullOrEmpty(sTitle))
            {
                sTitle = string.IsNullOrEmpty(sVideoId) ? m_Videourl : sVideoId;
            }
            m_VideoTitle = sTitle;
            try
            {
                string sFileName = Regex.Replace(sTitle, "[" + Regex.Escape(new string(Path.GetInvalidFileNameChars())) + "]", "");
                sFileName = GetUniqueFileName(Path.Combine(m_Location, sFileName + sSuffix));
                if (!string.IsNullOrEmpty(m_DownloadFileName) & m_Resume)
                {
                    m_FileName = m_DownloadFileName;
                }
                else
                {
                    m_FileName = m_DownloadFileName = sFileName;
                }
            }
            catch (Exception ex)
            {
                oErrorLog.Write("SetYoutubeFileName", ex.Message);
            }
            return sTitle;
        }

        /// <summary>Puts the download in the error state and reports oEx.</summary>
        private void ReportYoutubeError(Exception oEx)
        {
            try
            {
                m_DownloadState = enumDownloadState.ErrorOccured;
                DownloadErrorHandler(this, oEx);
            }
            catch (Exception ex)
            {
                oErrorLog.Write("ReportYoutubeError", ex.Message);
            }
        }

        /// <summary>YouTube's quality name for a picture height, as the parsers use it.</summary>
        private static string GetYoutubeResolutionName(int nHeight)
        {
            int[] arrHeights = { 2160, 1440, 1080, 720, 480, 360, 240, 0 };
            string[] arrNames = { "8k", "4k", "highres", "hd1080", "hd720", "large", "medium", "small" };
            for (int i = 0; i < arrHeights.Length; i++)
            {
                if (nHeight > arrHeights[i])
                {
                    return arrNames[i];
                }
            }
            return string.Empty;
        }
        #endregion

        #region Player Argument Parsers
        /// <summary>
        /// Reads the adaptive_fmts list of the player arguments: each comma-separated entry is one
        /// video-only or audio-only stream in query form (url, s or sig, sp, type, size, bitrate).
        /// Video streams go to oTable, audio to oAudioTable, with the signature as given; the
        /// alternate tables get the same links with the signature and the n parameter deciphered.
        /// </summary>
        private void GetUrlFromYoutube3(Hashtable oArgsTable)
        {
            try
            {
                DecodeYTSig(oArgsTable);
                if (!bInitDecodeCalled && !string.IsNullOrEmpty(sJsFilePath))
                {
                    InitDecode(sJsFilePath);
                }
                m_AdaptiveFmt = true;
                foreach (string sEntry in Convert.ToString(oArgsTable["adaptive_fmts"]).Split(','))
                {
                    NameValueCollection oFormat = HttpUtility.ParseQueryString(sEntry);
                    string sUrl = oFormat["url"];
                    if (string.IsNullOrEmpty(sUrl))
                    {
                        continue;
                    }
                    string sSignature = oFormat["sig"] ?? oFormat["signature"] ?? oFormat["s"] ?? string.Empty;
                    string sDecodedSignature = sSignature;
                    if (!string.IsNullOrEmpty(oFormat["s"]) && !string.IsNullOrEmpty(sJsFilePath))
                    {
                        sDecodedSignature = GetSign(sSignature);
                        if (string.IsNullOrEmpty(sDecodedSignature))
                        {
                            sDecodedSignature = sSignature;
                        }
                    }
                    string sAlternateUrl = sUrl;
                    string sN = GetMatchedValue(sUrl, "[?&]n=(.*?)(&|$)");
                    if (!string.IsNullOrEmpty(sN))
                    {
                        sAlternateUrl = sAlternateUrl.Replace("n=" + sN, "n=" + GetSignN(sN));
                    }
                    if (!string.IsNullOrEmpty(sSignature))
                    {
                        string sSignatureKey = "&" + (oFormat["sp"] ?? "signature") + "=";
                        sUrl += sSignatureKey + sSignature;
                        sAlternateUrl += sSignatureKey + sDecodedSignature;
                    }
                    string sType = (oFormat["type"] ?? string.Empty).ToLower();
                    if (sType.StartsWith("video/"))
                    {
                        string sHeight = GetMatchedValue(oFormat["size"] ?? string.Empty, "x([0-9]+)");
                        string sResolution = GetYoutubeResolutionName(string.IsNullOrEmpty(sHeight) ? 0 : Convert.ToInt32(sHeight));
                        if (oResolutionValue.ContainsKey(sResolution))
                        {
                            string sVideoType = GetMatchedValue(sType, "video/(.*?)(;|$)");
                            oTable.Rows.Add(sUrl, sVideoType, sResolution, oResolutionValue[sResolution], 1);
                            oAlternateTable.Rows.Add(sAlternateUrl, sVideoType, sResolution, oResolutionValue[sResolution], 1);
                        }
                    }
                    else if (sType.StartsWith("audio/"))
                    {
                        int nBitrate = string.IsNullOrEmpty(oFormat["bitrate"]) ? 0 : Convert.ToInt32(oFormat["bitrate"]);
                        string sAudioType = GetMatchedValue(sType, "audio/(.*?)(;|$)");
                        oAudioTable.Rows.Add(sUrl, sAudioType, nBitrate);
                        oAlternateAudioTable.Rows.Add(sAlternateUrl, sAudioType, nBitrate);
                    }
                }
            }
            catch (Exception ex)
            {
                oErrorLog.Write("GetUrlFromYoutube3", ex.Message);
                m_DownloadState = enumDownloadState.ErrorOccured;
                DownloadErrorHandler(this, ex);
            }
        }

        /// <summary>
        /// Fallback parser for a page whose player config no pattern of GetUrlFromYoutube2 matched:
        /// the player arguments it needs (video_id, adaptive_fmts, player_response) are read one by
        /// one as JSON strings from the page and handed to GetUrlFromYoutube3 or GetUrlFromYoutube4.
        /// </summary>
        private void GetUrlFromYoutube5(string strSource)
        {
            try
            {
                Hashtable oArgsTable = new Hashtable();
                foreach (string sKey in new string[] { "video_id", "adaptive_fmts", "player_response" })
                {
                    Match oMatch = Regex.Match(strSource, "\"" + sKey + "\"\\s*:\\s*\"((?:[^\"\\\\]|\\\\.)*)\"");
                    if (oMatch.Success)
                    {
                        oArgsTable[sKey] = Regex.Unescape(oMatch.Groups[1].Value);
                    }
                }
                if (oArgsTable.ContainsKey("adaptive_fmts"))
                {
                    GetUrlFromYoutube3(oArgsTable);
                }
                else if (oArgsTable.ContainsKey("player_response"))
                {
                    GetUrlFromYoutube4(oArgsTable);
                }
            }
            catch (Exception ex)
            {
                oErrorLog.Write("GetUrlFromYoutube5", ex.Message);
            }
        }
        #endregion

        #region Signature Decipher
        /// <summary>
        /// Makes the script engine that runs the player script's decipher functions (under Mono the
        /// browser control runs no script). An engine made earlier is kept.
        /// </summary>
        private void CreateWbInstance()
        {
            try
            {
                if (oJsEngine == null)
                {
                    oJsEngine = new Jint.Engine(oOptions => oOptions.TimeoutInterval(TimeSpan.FromSeconds(10)));
                }
            }
            catch (Exception ex)
            {
                oErrorLog.Write("CreateWbInstance", ex.Message);
            }
        }

        /// <summary>
        /// Fetches the player script at sPath into sJsText and loads its signature function (with
        /// the helper object it calls) and its n function into the engine. True when the signature
        /// function was loaded.
        /// </summary>
        internal bool InitDecode(string sPath)
        {
            try
            {
                bInitDecodeCalled = true;
                sSignFunctionName = sSignNFunctionName = sJsText = string.Empty;
                string sUrl = sPath.StartsWith("//") ? "https:" + sPath : (sPath.StartsWith("/") ? "https://www.youtube.com" + sPath : sPath);
                GetStringFromUrlForJS(sUrl, sYoutubeUserAgent);
                if (string.IsNullOrEmpty(sJsText))
                {
                    return false;
                }
                CreateWbInstance();
                lock (oJsEngine)
                {
                    // The signature function splits its argument, reorders it through calls on one
                    // helper object ("Xy.ab(a,3)") and joins it again.
                    string[] arrSignPatterns = {
                        "(?:^|[^a-zA-Z0-9_$.])(" + sJsName + ")\\s*=\\s*function\\(\\s*(" + sJsName + ")\\s*\\)\\s*\\{\\s*\\2\\s*=\\s*\\2\\.split\\(\\s*\"\"\\s*\\)",
                        "function\\s+(" + sJsName + ")\\s*\\(\\s*(" + sJsName + ")\\s*\\)\\s*\\{\\s*\\2\\s*=\\s*\\2\\.split\\(\\s*\"\"\\s*\\)",
                        "\\.sig\\|\\|(" + sJsName + ")\\(",
                        "[\"']signature[\"']\\s*,\\s*(" + sJsName + ")\\(" };
                    string sName = string.Empty;
                    foreach (string sPattern in arrSignPatterns)
                    {
                        Match oMatch = Regex.Match(sJsText, sPattern);
                        if (oMatch.Success)
                        {
                            sName = oMatch.Groups[1].Value;
                            break;
                        }
                    }
                    string sCode = GetJsFunction(sName);
                    if (!string.IsNullOrEmpty(sCode))
                    {
                        string sHelper = Regex.Match(sCode, "[;,{]\\s*(" + sJsName + ")(?:\\." + sJsName + "|\\[\"" + sJsName + "\"\\])\\(\\s*" + sJsName + "\\s*,").Groups[1].Value;
                        string sHelperCode = string.IsNullOrEmpty(sHelper) ? string.Empty : GetJsDefinition(sHelper, "\\{");
                        if (!string.IsNullOrEmpty(sHelperCode))
                        {
                            oJsEngine.Execute("var " + sHelper + "=" + sHelperCode + ";");
                        }
                        oJsEngine.Execute("var " + sName + "=" + sCode + ";");
                        sSignFunctionName = sName;
                    }
                    LoadSignNFunction();
                }
            }
            catch (Exception ex)
            {
                oErrorLog.Write("InitDecode", ex.Message);
            }
            return !string.IsNullOrEmpty(sSignFunctionName);
        }

        /// <summary>
        /// Loads the n function: the one the script calls on the "n" parameter of a stream address
        /// (directly, or as an entry of a list of functions). Its guard that returns early when a
        /// page global is undefined is dropped, since only the function itself is loaded.
        /// </summary>
        private void LoadSignNFunction()
        {
            try
            {
                Match oMatch = Regex.Match(sJsText, "(?:\\.get\\(\"n\"\\)\\)&&\\(b=|b=String\\.fromCharCode\\(110\\),c=a\\.get\\(b\\)\\)&&\\(c=)(" + sJsName + ")(?:\\[(\\d+)\\])?\\(" + sJsName + "\\)");
                if (!oMatch.Success)
                {
                    return;
                }
                string sName = oMatch.Groups[1].Value;
                if (oMatch.Groups[2].Success)
                {
                    string sList = Regex.Match(sJsText, "var\\s+" + Regex.Escape(sName) + "\\s*=\\s*\\[(.*?)\\]").Groups[1].Value;
                    sName = sList.Split(',')[Convert.ToInt32(oMatch.Groups[2].Value)].Trim();
                }
                string sCode = GetJsFunction(sName);
                if (!string.IsNullOrEmpty(sCode))
                {
                    sCode = Regex.Replace(sCode, ";\\s*if\\s*\\(\\s*typeof\\s+" + sJsName + "\\s*===?\\s*([\"'])undefined\\1\\s*\\)\\s*return\\s+" + sJsName + "\\s*;", ";");
                    oJsEngine.Execute("var " + sName + "=" + sCode + ";");
                    sSignNFunctionName = sName;
                }
            }
            catch (Exception ex)
            {
                oErrorLog.Write("LoadSignNFunction", ex.Message);
            }
        }

        /// <summary>
        /// The source of the script's function sName ("sName=function(a){...}" or "function
        /// sName(a){...}") as a function expression; empty when it is not found.
        /// </summary>
        private string GetJsFunction(string sName)
        {
            string sCode = string.Empty;
            try
            {
                if (string.IsNullOrEmpty(sName))
                {
                    return sCode;
                }
                sCode = GetJsDefinition(sName, "function\\s*\\([^)]*\\)\\s*\\{");
                if (string.IsNullOrEmpty(sCode))
                {
                    Match oMatch = Regex.Match(sJsText, "function\\s+" + Regex.Escape(sName) + "\\s*(\\([^)]*\\))\\s*\\{");
                    if (oMatch.Success)
                    {
                        sCode = "function" + oMatch.Groups[1].Value + GetJsBlock(oMatch.Index + oMatch.Length - 1);
                    }
                }
            }
            catch (Exception ex)
            {
                oErrorLog.Write("GetJsFunction", ex.Message);
            }
            return sCode;
        }

        /// <summary>
        /// The value assigned to sName in the script when it starts with sStartPattern (ending in
        /// an opening brace), up to its matching closing brace; empty when not found.
        /// </summary>
        private string GetJsDefinition(string sName, string sStartPattern)
        {
            string sCode = string.Empty;
            try
            {
                Match oMatch = Regex.Match(sJsText, "(?:^|[^a-zA-Z0-9_$.])" + Regex.Escape(sName) + "\\s*=\\s*(" + sStartPattern + ")");
                if (oMatch.Success)
                {
                    int nBrace = oMatch.Index + oMatch.Length - 1;
                    string sBlock = GetJsBlock(nBrace);
                    if (!string.IsNullOrEmpty(sBlock))
                    {
                        sCode = sJsText.Substring(oMatch.Groups[1].Index, nBrace - oMatch.Groups[1].Index) + sBlock;
                    }
                }
            }
            catch (Exception ex)
            {
                oErrorLog.Write("GetJsDefinition", ex.Message);
            }
            return sCode;
        }

        /// <summary>
        /// The block of sJsText from the brace at nStart to its matching brace, skipping braces
        /// inside string literals; empty when it does not close.
        /// </summary>
        private string GetJsBlock(int nStart)
        {
            int nDepth = 0;
            char cQuote = '\0';
            for (int i = nStart; i < sJsText.Length; i++)
            {
                char c = sJsText[i];
                if (cQuote != '\0')
                {
                    if (c == '\\')
                    {
                        i++;
                    }
                    else if (c == cQuote)
                    {
                        cQuote = '\0';
                    }
                }
                else if (c == '"' || c == '\'' || c == '`')
                {
                    cQuote = c;
                }
                else if (c == '{')
                {
                    nDepth++;
                }
                else if (c == '}' && --nDepth == 0)
                {
                    return sJsText.Substring(nStart, i - nStart + 1);
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Deciphers a stream's scrambled signature with the player script's function. Empty when
        /// no function is loaded or it fails, so the caller keeps the signature as given.
        /// </summary>
        internal string GetSign(string sSignature)
        {
            string sDecoded = string.Empty;
            try
            {
                if (!string.IsNullOrEmpty(sSignature) && !string.IsNullOrEmpty(sSignFunctionName))
                {
                    lock (oJsEngine)
                    {
                        sDecoded = oJsEngine.Invoke(sSignFunctionName, sSignature).ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                oErrorLog.Write("GetSign", ex.Message);
            }
            return sDecoded;
        }

        /// <summary>
        /// Transforms a stream's n parameter with the player script's n function; without one, or
        /// when it fails, sN comes back unchanged. A result starting "enhanced_except_" is the
        /// function's own failure report, which the callers leave out.
        /// </summary>
        internal string GetSignN(string sN)
        {
            string sResult = sN;
            try
            {
                if (!string.IsNullOrEmpty(sN) && !string.IsNullOrEmpty(sSignNFunctionName))
                {
                    lock (oJsEngine)
                    {
                        sResult = oJsEngine.Invoke(sSignNFunctionName, sN).ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                oErrorLog.Write("GetSignN", ex.Message);
            }
            return sResult;
        }

        /// <summary>
        /// Makes sure the decipher is loaded for the player arguments oArgsTable: without a player
        /// script path, the video's embed page (video_id) is read for it. True when the signature
        /// function is loaded.
        /// </summary>
        private bool DecodeYTSig(Hashtable oArgsTable)
        {
            try
            {
                if (string.IsNullOrEmpty(sJsFilePath) && oArgsTable.ContainsKey("video_id"))
                {
                    string sEmbedPage = GetStringFromUrl("https://www.youtube.com/embed/" + Convert.ToString(oArgsTable["video_id"]), sYoutubeUserAgent);
                    string sPath = GetMatchedValue(sEmbedPage, "\"jsUrl\":\"(.*?)\"");
                    if (string.IsNullOrEmpty(sPath))
                    {
                        sPath = GetMatchedValue(sEmbedPage, "\"PLAYER_JS_URL\":\"(.*?)\"");
                    }
                    if (!string.IsNullOrEmpty(sPath))
                    {
                        sJsFilePath = Regex.Unescape(sPath);
                    }
                }
                if (!bInitDecodeCalled && !string.IsNullOrEmpty(sJsFilePath))
                {
                    return InitDecode(sJsFilePath);
                }
            }
            catch (Exception ex)
            {
                oErrorLog.Write("DecodeYTSig", ex.Message);
            }
            return !string.IsNullOrEmpty(sSignFunctionName);
        }
        #endregion

        #region Multipart and Live
        /// <summary>
        /// Downloads a live or HLS-only YouTube video from sM3u8LivePath: the chosen quality's media
        /// list of the master list (else the highest), its parts numbered by their "sq/N/" (else
        /// counted from the list's media sequence). A live video is recorded as it grows; any other
        /// is downloaded part by part and joined.
        /// </summary>
        private void StartDownloadYoutubeLive(string strSource, string sVideoId)
        {
            try
            {
                string sPlaylist = string.IsNullOrEmpty(sM3u8LivePath) ? string.Empty : GetStringFromUrl(sM3u8LivePath, sYoutubeUserAgent);
                string sWanted = Regex.Replace(string.IsNullOrEmpty(m_QualityWithoutSpace) ? m_Quality : m_QualityWithoutSpace, "[ ]", "").ToLower();
                string sMediaUrl = sM3u8LivePath;
                string sChosenUrl = string.Empty;
                int nBestHeight = -1;
                string[] arrLines = sPlaylist.Split('\n');
                for (int i = 0; i + 1 < arrLines.Length; i++)
                {
                    if (arrLines[i].StartsWith("#EXT-X-STREAM-INF"))
                    {
                        string sHeight = GetMatchedValue(arrLines[i], "RESOLUTION=[0-9]+x([0-9]+)");
                        int nHeight = string.IsNullOrEmpty(sHeight) ? 0 : Convert.ToInt32(sHeight);
                        string sListUrl = new Uri(new Uri(sM3u8LivePath), arrLines[i + 1].Trim()).AbsoluteUri;
                        if (nHeight > nBestHeight)
                        {
                            nBestHeight = nHeight;
                            sMediaUrl = sListUrl;
                        }
                        if (GetYoutubeResolutionName(nHeight) == sWanted)
                        {
                            sChosenUrl = sListUrl;
                        }
                    }
                }
                if (!string.IsNullOrEmpty(sChosenUrl))
                {
                    sMediaUrl = sChosenUrl;
                }
                string sMediaList = nBestHeight < 0 ? sPlaylist : GetStringFromUrl(sMediaUrl, sYoutubeUserAgent);

                Dictionary<int, string> oParts = new Dictionary<int, string>();
                string sFirst = GetMatchedValue(sMediaList, "#EXT-X-MEDIA-SEQUENCE:([0-9]+)");
                int nSequence = string.IsNullOrEmpty(sFirst) ? 0 : Convert.ToInt32(sFirst);
                arrLines = sMediaList.Split('\n');
                for (int i = 0; i + 1 < arrLines.Length; i++)
                {
                    if (arrLines[i].StartsWith("#EXTINF"))
                    {
                        string sPartUrl = new Uri(new Uri(sMediaUrl), arrLines[i + 1].Trim()).AbsoluteUri;
                        string sSq = GetMatchedValue(sPartUrl, "sq/([0-9]+)/");
                        nSequence = string.IsNullOrEmpty(sSq) ? nSequence : Convert.ToInt32(sSq);
                        oParts[nSequence++] = sPartUrl;
                    }
                }
                if (oParts.Count == 0)
                {
                    ReportYoutubeError(new Exception(GetCultureSpecificResourceString("VideoDownload_ErrorOccured")));
                    return;
                }

                string sTitle = SetYoutubeFileName(sVideoId, ".mp4");
                m_DownloadUrl = string.Empty;
                m_DownloadState = enumDownloadState.Downloading;
                SaveDetail();
                DownloadStartedHandler(this, sTitle, m_ImagePath);
                if (m_IsLiveStream)
                {
                    // The refreshed list names its parts by full address and numbers them in "sq/N/".
                    bUseBaseUrl = false;
                    bUseSequencePattern = false;
                    StartDownloadMultipartVideoLive(sMediaUrl, oParts, nSequence - 1);
                }
                else
                {
                    StartDownloadMultipartVideo(oParts);
                }
            }
            catch (Exception ex)
            {
                oErrorLog.Write("StartDownloadYoutubeLive", ex.Message);
                ReportYoutubeError(ex);
            }
        }

        /// <summary>
        /// Downloads the parts of oUrlList (part number to address) one after another on a
        /// background thread and joins them in number order into m_FileName.
        /// </summary>
        private void StartDownloadMultipartVideo(Dictionary<int, string> oUrlList)
        {
            StartPartsWorker(DoWorkMultipartVideo, new List<object> { oUrlList });
        }

        /// <summary>
        /// Records a live stream whose media list is sPlaylistUrl: the parts of oUrlList up to
        /// nLastSequence first, then each part the refreshed list adds (DoWorkMultipartVideoLive).
        /// </summary>
        private void StartDownloadMultipartVideoLive(string sPlaylistUrl, Dictionary<int, string> oUrlList, int nLastSequence)
        {
            StartPartsWorker(DoWorkMultipartVideoLive, new List<object> { sPlaylistUrl, oUrlList, nLastSequence });
        }

        /// <summary>
        /// Records a Twitch live stream; its list is refreshed like any live list, with the part
        /// names and numbers read as the Twitch handler set (bUseBaseUrl, sSequencePattern).
        /// </summary>
        private void StartDownloadMultipartVideoLiveTwitch(string sPlaylistUrl, Dictionary<int, string> oUrlList, int nLastSequence)
        {
            StartDownloadMultipartVideoLive(sPlaylistUrl, oUrlList, nLastSequence);
        }

        /// <summary>
        /// Records a Pandora live stream. Its first parts are names relative to the list
        /// sRequestUrl, rebuilt from the name template sPostRequestData ("media_{0}.ts") and the
        /// part number; later parts come from the refreshed list, named and numbered the same way.
        /// </summary>
        private void StartDownloadMultipartVideoLivePandora(string sRequestUrl, Dictionary<int, string> oUrlList, int nCurrentSequence, string sPostRequestData)
        {
            try
            {
                string sBaseUrl = sRequestUrl.Substring(0, sRequestUrl.LastIndexOf("/"));
                Dictionary<int, string> oPartUrls = new Dictionary<int, string>();
                foreach (KeyValuePair<int, string> oPart in oUrlList)
                {
                    oPartUrls.Add(oPart.Key, sBaseUrl + "/" + (string.IsNullOrEmpty(sPostRequestData) ? oPart.Value : string.Format(sPostRequestData, oPart.Key)));
                }
                bUseBaseUrl = true;
                bUseSequencePattern = true;
                StartDownloadMultipartVideoLive(sRequestUrl, oPartUrls, nCurrentSequence);
            }
            catch (Exception ex)
            {
                oErrorLog.Write("StartDownloadMultipartVideoLivePandora", ex.Message);
                m_DownloadState = enumDownloadState.ErrorOccured;
                DownloadErrorHandler(this, ex);
                SaveDetail();
            }
        }

        /// <summary>
        /// Runs oWorker on a background thread with arrParam, unless the download was paused,
        /// cancelled or stopped meanwhile, which is recorded and reported instead.
        /// </summary>
        private void StartPartsWorker(ParameterizedThreadStart oWorker, List<object> arrParam)
        {
            try
            {
                if (m_Cancel || m_Pause)
                {
                    m_Stop = true;
                }
                if (m_Stop)
                {
                    m_DownloadState = m_Pause ? enumDownloadState.Paused : enumDownloadState.Stopped;
                    CancelledHandler(this, new EventArgs());
                    SaveDetail();
                    return;
                }
                Thread oThread = new Thread(oWorker);
                oThread.IsBackground = true;
                oThread.Start(arrParam);
            }
            catch (Exception ex)
            {
                oErrorLog.Write("StartPartsWorker", ex.Message);
            }
        }

        /// <summary>
        /// Worker of StartDownloadMultipartVideo. Parts are saved in m_TempFolderForLive by number;
        /// a resumed download starts again at m_CurrentPart. When all are there they are joined
        /// into m_FileName and the folder is removed.
        /// </summary>
        private void DoWorkMultipartVideo(object objArguments)
        {
            bool bErrorReported = false;
            try
            {
                Dictionary<int, string> oUrlList = (Dictionary<int, string>)((List<object>)objArguments)[0];
                if (string.IsNullOrEmpty(m_TempFolderForLive))
                {
                    m_TempFolderForLive = Program.GetRandomFolderName() + sIndexRandom;
                }
                string sTempPath = Path.Combine(m_Location, m_TempFolderForLive);
                if (!Directory.Exists(sTempPath))
                {
                    Directory.CreateDirectory(sTempPath);
                }
                List<int> lstKeys = new List<int>(oUrlList.Keys);
                lstKeys.Sort();
                m_TotalParts = lstKeys.Count;
                int nFirstPart = (m_Resume && m_CurrentPart > 0) ? m_CurrentPart : 0;
                m_ReceiveSize = m_FileSize = 0;
                m_DownloadState = enumDownloadState.Downloading;
                SaveDetail();
                string sPartFileNameString = string.Empty;
                bool bFailed = false;
                bool bExit = false;
                for (int i = 0; i < lstKeys.Count; i++)
                {
                    string sPartFile = Path.Combine(sTempPath, lstKeys[i].ToString());
                    sPartFileNameString += "file '" + sPartFile.Replace("'", "'\\''") + "'" + Environment.NewLine;
                    if (i < nFirstPart)
                    {
                        m_ReceiveSize += File.Exists(sPartFile) ? new FileInfo(sPartFile).Length : 0;
                        continue;
                    }
                    if (m_Cancel || m_Pause)
                    {
                        m_Stop = true;
                    }
                    if (m_Stop)
                    {
                        break;
                    }
                    m_CurrentPart = i;
                    if (!DownloadVideoPart(oUrlList[lstKeys[i]], sPartFile, ref bExit))
                    {
                        bFailed = !m_Stop && !bExit;
                        break;
                    }
                    if (i % 20 == 0)
                    {
                        SaveDetail();
                    }
                }
                if (bExit)
                {
                    CleanUp();
                    return;
                }
                if (!m_Stop && !bFailed)
                {
                    string sCombinedFileName = Path.Combine(sTempPath, "combined" + Path.GetExtension(m_FileName));
                    string sParams = string.Empty;
                    CombinePartsLive(ref sTempPath, ref sPartFileNameString, ref sCombinedFileName, ref sParams);
                    bFailed = !bMergingCompleted || !File.Exists(sCombinedFileName);
                    if (!bFailed)
                    {
                        File.Move(sCombinedFileName, m_FileName);
                        Directory.Delete(sTempPath, true);
                        m_TempFolderForLive = string.Empty;
                        m_CurrentPart = -1;
                        ProgressChangedHandler(this, new ProgressChangedEventArgs(100, m_ReceiveSize, m_ReceiveSize));
                        m_DownloadState = enumDownloadState.Completed;
                        CompleteHandler(this, new EventArgs());
                        SaveDetail();
                        CleanUp();
                    }
                }
                else if (m_Stop)
                {
                    m_DownloadState = m_Pause ? enumDownloadState.Paused : enumDownloadState.Stopped;
                    CancelledHandler(this, new EventArgs());
                    SaveDetail();
                }
                if (bFailed)
                {
                    m_DownloadState = enumDownloadState.ErrorOccured;
                    Exception oEx = oErrorObj ?? new Exception(!string.IsNullOrEmpty(m_ErrorMessage) ? m_ErrorMessage : GetCultureSpecificResourceString("Main_UnKnownError"));
                    bErrorFromDoWork = true;
                    DownloadErrorHandler(this, oEx);
                    bErrorReported = true;
                }
            }
            catch (Exception ex)
            {
                oErrorLog.Write("DoWorkMultipartVideo", ex.Message);
                m_DownloadState = enumDownloadState.ErrorOccured;
                bErrorFromDoWork = true;
                DownloadErrorHandler(this, ex);
                bErrorReported = true;
            }
            if (bErrorReported && (RetryCountForError > MaxRetryCountForError || bNotSupported) && !bRetryCountLeft)
            {
                CleanUp();
            }
            RetryDownload(bErrorReported);
        }

        /// <summary>
        /// Joins the parts listed in sPartFileNameString (FFmpeg concat lines "file '...'") into
        /// sCombinedFileName without re-encoding; the list is written to partfilenames.txt in
        /// sTempPath and sParams gets the FFmpeg arguments. bMergingCompleted tells the outcome.
        /// </summary>
        private void CombinePartsLive(ref string sTempPath, ref string sPartFileNameString, ref string sCombinedFileName, ref string sParams)
        {
            try
            {
                string sListFile = Path.Combine(sTempPath, "partfilenames.txt");
                File.WriteAllText(sListFile, sPartFileNameString);
                // aac_adtstoasc turns the ADTS AAC audio of transport-stream parts into the form
                // an MP4 holds.
                sParams = string.Format("-f concat -safe 0 -i \"{0}\" -bsf:a aac_adtstoasc -c copy \"{1}\"", sListFile, sCombinedFileName);
                bMergingCompleted = false;
                CombineFile(sParams, Program.sFFMPEGPath);
                Application.DoEvents();
            }
            catch (Exception ex)
            {
                oErrorLog.Write("CombinePartsLive", ex.Message);
            }
        }
        #endregion

        #region Helper Reports
        /// <summary>
        /// Turns the helper's reports into this download's events: the first progress report
        /// also into DownloadStarted, completion into Complete with the helper's file, a stop into
        /// Cancelled, and a failure into the second try of StartDownloadUnknown, which reads the
        /// page itself. Like the other transfers, each progress report checks the stop flags and
        /// the unregistered version's limit (CheckNotAvailable), and stops the helper on them; past
        /// that limit, or when the helper finished first, its file is cut to the limit's share.
        /// </summary>
        private void oVideoDownloadHelper_ProgressChanged(object sender, ProgressEventArgs e)
        {
            try
            {
                VideoDownloadHelper oHelper = (VideoDownloadHelper)sender;
                if (!string.IsNullOrEmpty(oHelper.FileName))
                {
                    m_FileName = m_DownloadFileName = oHelper.FileName;
                    m_VideoTitle = Path.GetFileNameWithoutExtension(oHelper.FileName);
                }
                if (e.ProgressState == eProgressState.eProgress)
                {
                    // Lines the helper printed before it was stopped by an error change nothing.
                    if (m_DownloadState == enumDownloadState.ErrorOccured)
                    {
                        return;
                    }
                    if (!bHelperStartReported)
                    {
                        bHelperStartReported = true;
                        m_DownloadState = enumDownloadState.Downloading;
                        SaveDetail();
                        DownloadStartedHandler(this, m_VideoTitle, m_ImagePath);
                    }
                    m_FileSize = oHelper.FileSize;
                    m_Progress = e.Progress;
                    m_ReceiveSize = m_FileSize * e.Progress / 100;
                    ProgressChangedHandler(this, new ProgressChangedEventArgs(m_Progress, m_FileSize, m_ReceiveSize));
                    if (m_Cancel || m_Pause)
                    {
                        m_Stop = true;
                    }
                    if (m_Stop || CheckNotAvailable())
                    {
                        oHelper.StopDownload();
                    }
                    return;
                }
                m_HelperDownloading = bHelperStartReported = false;
                if (e.ProgressState == eProgressState.eCompleted)
                {
                    m_Progress = 100;
                    // The helper finished before a progress report reached the unregistered version's limit.
                    if (CheckNotAvailable())
                    {
                        CutHelperFile(oHelper);
                        return;
                    }
                    ProgressChangedHandler(this, new ProgressChangedEventArgs(m_Progress, m_FileSize, m_FileSize));
                    m_DownloadState = enumDownloadState.Completed;
                    CompleteHandler(this, new EventArgs());
                    SaveDetail();
                    CleanUp();
                }
                else if (e.ProgressState == eProgressState.eStopped)
                {
                    // After the unregistered version's limit the error is already reported.
                    if (m_DownloadState != enumDownloadState.ErrorOccured)
                    {
                        m_DownloadState = m_Pause ? enumDownloadState.Paused : enumDownloadState.Stopped;
                        CancelledHandler(this, new EventArgs());
                        SaveDetail();
                    }
                    else if (m_NotAvailableInUnregisteredVersion)
                    {
                        CutHelperFile(oHelper);
                    }
                }
                else if (e.ProgressState == eProgressState.eError)
                {
                    m_ErrorMessage = e.ErrorText;
                    oErrorObj = new Exception(e.ErrorText);
                    m_tryUnknown = true;
                    StartDownloadUnknown();
                }
            }
            catch (Exception ex)
            {
                oErrorLog.Write("oVideoDownloadHelper_ProgressChanged", ex.Message);
            }
        }

        /// <summary>
        /// An unregistered copy keeps no more than nTrialProgressLimit percent of a file the helper
        /// fetched: the helper's file, finished or still its .part, is cut to that share of its size.
        /// </summary>
        private void CutHelperFile(VideoDownloadHelper oHelper)
        {
            try
            {
                if (string.IsNullOrEmpty(oHelper.FileName))
                {
                    return;
                }
                foreach (string sFile in new string[] { oHelper.FileName, oHelper.FileName + ".part" })
                {
                    if (!File.Exists(sFile))
                    {
                        continue;
                    }
                    using (FileStream oStream = new FileStream(sFile, FileMode.Open, FileAccess.Write))
                    {
                        long nKeep = Math.Max(oStream.Length, oHelper.FileSize) * nTrialProgressLimit / 100;
                        oStream.SetLength(Math.Min(oStream.Length, nKeep));
                    }
                }
            }
            catch (Exception ex)
            {
                oErrorLog.Write("CutHelperFile", ex.Message);
            }
        }
        #endregion
    }
}
