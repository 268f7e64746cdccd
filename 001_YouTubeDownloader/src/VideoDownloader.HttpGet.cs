/*
 * Performs HTTP GET requests for the downloader and turns each response into a string: the page
 * body, the response's content type, or its final address. Every method builds an HttpWebRequest
 * from the same shared settings: the proxy fields, an optional user agent, and cookies taken from
 * either a container or a raw header. Most methods make two requests. The first follows redirects
 * and records the final ResponseUri, and the second requests that address again. The content type
 * is then checked against lstDirectDownloadContentTypes, which sets bDirectDownload on a match.
 * Failures are logged to oErrorLog, and the method returns an empty string.
 */
using Microsoft.Win32.TaskScheduler;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using System.Windows.Forms;
using YouTubeDownloader;

namespace YouTubeDownloader
{
    public partial class VideoDownloader
    {
        /// <summary>
        /// Fetches sPath and stores the body in the sJsText field instead of returning it. It
        /// always makes two requests: the first only finds the final address after redirects, and
        /// the second reads the body there. No Timeout is set, so the HttpWebRequest default
        /// applies to both requests. Unlike the other readers in this class, it decodes the body as
        /// UTF-8.
        /// </summary>
        private void GetStringFromUrlForJS(string sPath, string sUserAgent)
        {
            HttpWebRequest objRequest = null;
            HttpWebResponse objResponse = null;
            try
            {
                objRequest = (HttpWebRequest)WebRequest.Create(sPath);

                // A new WebProxy is built for each request from m_Address and m_Port. Setting
                // Proxy to null in the else branch makes the request go out directly, with no
                // default system proxy.
                if (m_UseProxy)
                {
                    WebProxy objProxy = new WebProxy(m_Address, m_Port);
                    objRequest.Proxy = objProxy;
                }
                else
                {
                    objRequest.Proxy = null;
                }

                if (!string.IsNullOrEmpty(sUserAgent))
                {
                    objRequest.UserAgent = sUserAgent;
                }

                if (this.oCookieContainerClassLevel != null)
                {
                    objRequest.CookieContainer = this.oCookieContainerClassLevel;
                }

                // This assignment comes after the class-level container. When both apply, the
                // site-login cookies replace oCookieContainerClassLevel on this request.
                if (m_UseSiteLogin)
                {
                    objRequest.CookieContainer = Program.oYoutube.Cookies;
                }
                
                Program.DoNotUnEscape(objRequest.Address);

                // HttpWebRequest follows redirects by default, so ResponseUri is the address
                // reached after any redirects. Only that URI is kept from this response, and its
                // body is never read.
                objResponse = (HttpWebResponse)objRequest.GetResponse();

                Uri oUrl = objResponse.ResponseUri;

                // The first response is closed before the second request so that its connection is
                // released. Without this, the second GetResponse could wait for a free connection
                // to the same host.
                objResponse.Close();
                objResponse = null;

                objRequest = null;
                // A fresh HttpWebRequest carries none of the first request's settings. The proxy,
                // user agent and cookie setup below must therefore be repeated in the same order,
                // so that site-login cookies still win.
                objRequest = (HttpWebRequest)WebRequest.Create(oUrl);
                if (m_UseProxy)
                {
                    WebProxy objProxy = new WebProxy(m_Address, m_Port);
                    objRequest.Proxy = objProxy;
                }
                else
                {
                    objRequest.Proxy = null;
                }
                if (!string.IsNullOrEmpty(sUserAgent))
                {
                    objRequest.UserAgent = sUserAgent;
                }
                if (this.oCookieContainerClassLevel != null)
                {
                    objRequest.CookieContainer = this.oCookieContainerClassLevel;
                }
                if (m_UseSiteLogin)
                {
                    objRequest.CookieContainer = Program.oYoutube.Cookies;
                }

                Program.DoNotUnEscape(objRequest.Address);

                objResponse = (HttpWebResponse)objRequest.GetResponse();

                // This method does not create lstDirectDownloadContentTypes, so the list must
                // already exist here. The GetStringFromUrl overloads and
                // GetStringFromUrlAndReturnCookieFromErrorAlso create it on first use.
                if (objResponse != null && objResponse.ContentType != null)
                {
                    string sContentType = objResponse.ContentType;

                    if (!string.IsNullOrEmpty(sContentType))
                    {
                        // The check is an exact list match after lowering case. "Video/MP4"
                        // becomes "video/mp4" and matches, but "video/mp4; codecs=avc1" does not
                        // match and is treated as a page.
                        sContentType = sContentType.ToLower();
                    }

                    if (lstDirectDownloadContentTypes.Contains(sContentType))
                    {
                        // These methods only ever set bDirectDownload to true. Once raised, it
                        // stays raised for later calls unless other code clears it.
                        bDirectDownload = true;
                        sJsText = objResponse.ContentType;
                    }
                }

                // The body is decoded as UTF-8, so non-ASCII text in UTF-8 pages reads correctly.
                StreamReader objReader = new StreamReader(objResponse.GetResponseStream(), Encoding.UTF8);
                // ReadToEnd loads the whole body into memory as one string. This also happens when
                // the content type matched a media type above.
                sJsText = objReader.ReadToEnd();

                objReader.DiscardBufferedData();
                objReader.Close();
                objReader.Dispose();
                objReader = null;
            }
            catch (WebException objWebException)
            {
                // A WebException covers timeouts, connection failures and non-success status
                // codes. It is logged only: oErrorObj is left unchanged, and sJsText keeps
                // whatever value it had before the failure.
                oErrorLog.Write("GetStringFromUrlForJS 1", objWebException.Message);
            }
            catch (Exception oException)
            {
                oErrorLog.Write("GetStringFromUrlForJS", oException.Message);
                oErrorObj = oException;
            }
            finally
            {
                // This runs on success and on every exception, so the response of whichever
                // request got furthest is closed.
                if (objResponse != null)
                {
                    objResponse.Close();
                }
                objResponse = null;
                objRequest = null;
            }
        }


        /// <summary>
        /// Calls the two-request GetStringFromUrl up to nCount times and stops at the first
        /// non-empty result. GetStringFromUrl returns an empty string on failure, so an empty
        /// result is what triggers a retry. For example, with nCount = 3, an empty first result and
        /// "abc" on the second call, the method returns "abc" after two calls. If nCount is 0 or
        /// negative, no request is made and the result is empty.
        /// </summary>
        private string GetStringFromUrlCallMultiple(string sPath, string sUserAgent, int nCount)
        {
            string sResult = string.Empty;
            try
            {
                for (int i = 0; i < nCount; i++)
                {
                    sResult = this.GetStringFromUrl(sPath, sUserAgent, false);
                    if (!string.IsNullOrEmpty(sResult))
                    {
                        break;
                    }
                }
            }
            catch (Exception oException)
            {
                oErrorLog.Write("GetStringFromUrlCallMultiple", oException.Message);
            }
            return sResult;
        }

        /// <summary>
        /// This overload passes false for bNoSecondCall, so every call makes the redirect-resolving
        /// request followed by the real request.
        /// </summary>
        private string GetStringFromUrl(string sPath, string sUserAgent)
        {
            return this.GetStringFromUrl(sPath, sUserAgent, false);
        }
        
        /// <summary>
        /// Returns the body of sPath as a string. If the response content type is a known media
        /// type, it returns that content type instead and sets bDirectDownload. On any failure it
        /// returns an empty string. When bNoSecondCall is false, the final address after redirects
        /// is requested a second time, and that second response is the one examined.
        /// </summary>
        private string GetStringFromUrl(string sPath, string sUserAgent, bool bNoSecondCall)
        {
            string sResult = string.Empty;
            HttpWebRequest objRequest = null;
            HttpWebResponse objResponse = null;
            try
            {
                objRequest = (HttpWebRequest)WebRequest.Create(sPath);
                
                if (m_UseProxy)
                {
                    WebProxy objProxy = new WebProxy(m_Address, m_Port);
                    objRequest.Proxy = objProxy;
                }
                else
                {
                    objRequest.Proxy = null;
                }

                if (!string.IsNullOrEmpty(sUserAgent))
                {
                    objRequest.UserAgent = sUserAgent;
                }

                // Only the site-login cookies are used here; oCookieContainerClassLevel plays no
                // part in this overload. When m_UseSiteLogin is false, the request carries no
                // cookies.
                if (m_UseSiteLogin)
                {
                    objRequest.CookieContainer = Program.oYoutube.Cookies;
                }

                // Timeout is in milliseconds, so GetResponse waits at most 12 seconds. The
                // two-request path sets it on each request, so a slow server can take about 24
                // seconds before failing.
                objRequest.Timeout = 12000;

                Program.DoNotUnEscape(objRequest.Address);

                objResponse = (HttpWebResponse)objRequest.GetResponse();
                // With bNoSecondCall true, the first response is used directly. It has already
                // followed any redirects, so the body comes from the final address after one
                // request instead of two.
                if(!bNoSecondCall)
                {

                    Uri oUrl = objResponse.ResponseUri;

                    objResponse.Close();
                    objResponse = null;

                    objRequest = null;
                    objRequest = (HttpWebRequest)WebRequest.Create(oUrl);
                    if (m_UseProxy)
                    {
                        WebProxy objProxy = new WebProxy(m_Address, m_Port);
                        objRequest.Proxy = objProxy;
                    }
                    else
                    {
                        objRequest.Proxy = null;
                    }
                    if (!string.IsNullOrEmpty(sUserAgent))
                    {
                        objRequest.UserAgent = sUserAgent;
                    }
                    if (m_UseSiteLogin)
                    {
                        objRequest.CookieContainer = Program.oYoutube.Cookies;
                    }

                    Program.DoNotUnEscape(objRequest.Address);

                    objRequest.Timeout = 12000;

                    objResponse = (HttpWebResponse)objRequest.GetResponse();
                }

                if (objResponse != null && objResponse.ContentType != null)
                {
                    string sContentType = objResponse.ContentType;

                    if (!string.IsNullOrEmpty(sContentType))
                    {
                        sContentType = sContentType.ToLower();
                    }

                    // The list is built lazily on first use and is then shared with the methods
                    // that only read it, such as GetStringFromUrlForJS and
                    // GetStringFromUrlWithEncoding. Entries are lower-case so that they can match
                    // the lowered header.
                    if (lstDirectDownloadContentTypes == null)
                    {
                        lstDirectDownloadContentTypes = new List<string>();
                        lstDirectDownloadContentTypes.Add("video/mp4");
                        lstDirectDownloadContentTypes.Add("video/mov");
                        lstDirectDownloadContentTypes.Add("video/flv");
                        lstDirectDownloadContentTypes.Add("video/avi");
                        lstDirectDownloadContentTypes.Add("video/webm");
                        lstDirectDownloadContentTypes.Add("video/wmv");
                        lstDirectDownloadContentTypes.Add("video/3gp");
                        lstDirectDownloadContentTypes.Add("audio/mp3");
                        lstDirectDownloadContentTypes.Add("audio/wma");
                        lstDirectDownloadContentTypes.Add("audio/m4a");
                        lstDirectDownloadContentTypes.Add("audio/webm");
                    }

                    // On a match, the header is returned as the server sent it, in its original
                    // case, and the body is not read. Returning from inside try still runs
                    // finally, so the response is closed.
                    if (lstDirectDownloadContentTypes.Contains(sContentType))
                    {
                        bDirectDownload = true;
                        sResult = objResponse.ContentType;
                        return sResult;
                    }
                }

                // Encoding.Default depends on the runtime and the machine, so non-ASCII characters
                // may decode differently from the UTF-8 reader in GetStringFromUrlForJS.
                StreamReader objReader = new StreamReader(objResponse.GetResponseStream(), Encoding.Default);
                sResult = objReader.ReadToEnd();

                objReader.DiscardBufferedData();
                objReader.Close();
                objReader.Dispose();
                objReader = null;
            }
            catch (WebException objWebException)
            {
                // A non-success status code reaches this handler with Response attached. Its body
                // is read to the end and discarded. sResult stays empty, and oErrorObj is not set
                // for WebExceptions.
                oErrorLog.Write("GetStringFromUrl WebException:", objWebException.Message);

                if (objWebException.Response != null)
                {
                    StreamReader objReader = new StreamReader(objWebException.Response.GetResponseStream(), Encoding.Default);
                    objReader.ReadToEnd();
                    objReader.DiscardBufferedData();
                    objReader.Close();
                    objReader.Dispose();
                    objReader = null;

                }
            }
            catch (Exception oException)
            {
                // Only exceptions other than WebException are stored in oErrorObj. A caller that
                // checks oErrorObj therefore does not see network or HTTP status failures from
                // this method.
                oErrorLog.Write("GetStringFromUrl", oException.Message);
                oErrorObj = oException;
            }
            finally
            {
                if (objResponse != null)
                {
                    objResponse.Close();
                }
                objResponse = null;
                objRequest = null;
            }

            // The result is the body text, the media content type, or string.Empty when a request
            // failed.
            return sResult;
        }

        /// <summary>
        /// Same flow as the three-argument GetStringFromUrl, but the first request uses the
        /// caller's CookieContainer. HttpWebRequest adds cookies from that response into the
        /// container, so the caller's object collects them; the reference itself is never
        /// reassigned. The second request does not use oCookie. It sends site-login cookies only
        /// when m_UseSiteLogin is set, and otherwise sends none. No Timeout is set here, so the
        /// default applies.
        /// </summary>
        private string GetStringFromUrl(string sPath, string sUserAgent, bool bNoSecondCall, ref CookieContainer oCookie)
        {
            string sResult = string.Empty;
            HttpWebRequest objRequest = null;
            HttpWebResponse objResponse = null;
            try
            {
                objRequest = (HttpWebRequest)WebRequest.Create(sPath);

                if (m_UseProxy)
                {
                    WebProxy objProxy = new WebProxy(m_Address, m_Port);
                    objRequest.Proxy = objProxy;
                }
                else
                {
                    objRequest.Proxy = null;
                }

                if (!string.IsNullOrEmpty(sUserAgent))
                {
                    objRequest.UserAgent = sUserAgent;
                }

                // If oCookie is null, no container is attached, so the first request sends no
                // cookies and keeps none from the response.
                objRequest.CookieContainer = oCookie;
                // Following redirects is what makes ResponseUri below the final address, which the
                // second request then fetches directly.
                objRequest.AllowAutoRedirect = true;

                Program.DoNotUnEscape(objRequest.Address);

                objResponse = (HttpWebResponse)objRequest.GetResponse();
                if (!bNoSecondCall)
                {
                    Uri oUrl = objResponse.ResponseUri;

                    objResponse.Close();
                    objResponse = null;

                    objRequest = null;
                    objRequest = (HttpWebRequest)WebRequest.Create(oUrl);
                    if (m_UseProxy)
                    {
                        WebProxy objProxy = new WebProxy(m_Address, m_Port);
                        objRequest.Proxy = objProxy;
                    }
                    else
                    {
                        objRequest.Proxy = null;
                    }

                    if (!string.IsNullOrEmpty(sUserAgent))
                    {
                        objRequest.UserAgent = sUserAgent;
                    }
                    if (m_UseSiteLogin)
                    {
                        objRequest.CookieContainer = Program.oYoutube.Cookies;
                    }

                    Program.DoNotUnEscape(objRequest.Address);
                    
                    objResponse = (HttpWebResponse)objRequest.GetResponse();
                }

                if (objResponse != null && objResponse.ContentType != null)
                {
                    string sContentType = objResponse.ContentType;

                    if (!string.IsNullOrEmpty(sContentType))
                    {
                        sContentType = sContentType.ToLower();
                    }

                    // Same lazy creation of the shared media-type list as in the other overload.
                    // Whichever method runs first builds it.
                    if (lstDirectDownloadContentTypes == null)
                    {
                        lstDirectDownloadContentTypes = new List<string>();
                        lstDirectDownloadContentTypes.Add("video/mp4");
                        lstDirectDownloadContentTypes.Add("video/mov");
                        lstDirectDownloadContentTypes.Add("video/flv");
                        lstDirectDownloadContentTypes.Add("video/avi");
                        lstDirectDownloadContentTypes.Add("video/webm");
                        lstDirectDownloadContentTypes.Add("video/wmv");
                        lstDirectDownloadContentTypes.Add("video/3gp");
                        lstDirectDownloadContentTypes.Add("audio/mp3");
                        lstDirectDownloadContentTypes.Add("audio/wma");
                        lstDirectDownloadContentTypes.Add("audio/m4a");
                        lstDirectDownloadContentTypes.Add("audio/webm");
                    }

                    if (lstDirectDownloadContentTypes.Contains(sContentType))
                    {
                        bDirectDownload = true;
                        sResult = objResponse.ContentType;
                        return sResult;
                    }
                }

                // The body is decoded with Encoding.Default, as in the three-argument overload.
                StreamReader objReader = new StreamReader(objResponse.GetResponseStream(), Encoding.Default);
                sResult = objReader.ReadToEnd();

                objReader.DiscardBufferedData();
                objReader.Close();
                objReader.Dispose();
                objReader = null;
            }
            catch (WebException objWebException)
            {
                // As in the other overload, the error body is drained and discarded, the result
                // stays empty, and oErrorObj is not touched.
                oErrorLog.Write("GetStringFromUrl WebException:", objWebException.Message);

                if (objWebException.Response != null)
                {
                    StreamReader objReader = new StreamReader(objWebException.Response.GetResponseStream(), Encoding.Default);
                    objReader.ReadToEnd();
                    objReader.DiscardBufferedData();
                    objReader.Close();
                    objReader.Dispose();
                    objReader = null;

                }
            }
            catch (Exception oException)
            {
                oErrorLog.Write("GetStringFromUrl", oException.Message);
                oErrorObj = oException;
            }
            finally
            {
                if (objResponse != null)
                {
                    objResponse.Close();
                }
                objResponse = null;
                objRequest = null;
            }

            return sResult;
        }

        /// <summary>
        /// Same two-step fetch as GetStringFromUrl, except that the second request asks for and
        /// transparently decompresses gzip or deflate bodies. With bNoSecondCall true, only the
        /// first, uncompressed request is made, so compression never applies. No Timeout is set.
        /// </summary>
        private string GetStringFromUrlWithEncoding(string sPath, string sUserAgent, bool bNoSecondCall)
        {
            string sResult = string.Empty;
            HttpWebRequest objRequest = null;
            HttpWebResponse objResponse = null;
            try
            {
                objRequest = (HttpWebRequest)WebRequest.Create(sPath);

                if (m_UseProxy)
                {
                    WebProxy objProxy = new WebProxy(m_Address, m_Port);
                    objRequest.Proxy = objProxy;
                }
                else
                {
                    objRequest.Proxy = null;
                }

                if (!string.IsNullOrEmpty(sUserAgent))
                {
                    objRequest.UserAgent = sUserAgent;
                }

                if (m_UseSiteLogin)
                {
                    objRequest.CookieContainer = Program.oYoutube.Cookies;
                }

                Program.DoNotUnEscape(objRequest.Address);

                objResponse = (HttpWebResponse)objRequest.GetResponse();
                if (!bNoSecondCall)
                {
                    Uri oUrl = objResponse.ResponseUri;

                    objResponse.Close();
                    objResponse = null;

                    objRequest = null;
                    objRequest = (HttpWebRequest)WebRequest.Create(oUrl);
                    if (m_UseProxy)
                    {
                        WebProxy objProxy = new WebProxy(m_Address, m_Port);
                        objRequest.Proxy = objProxy;
                    }
                    else
                    {
                        objRequest.Proxy = null;
                    }

                    if (!string.IsNullOrEmpty(sUserAgent))
                    {
                        objRequest.UserAgent = sUserAgent;
                    }
                    if (m_UseSiteLogin)
                    {
                        objRequest.CookieContainer = Program.oYoutube.Cookies;
                    }

                    Program.DoNotUnEscape(objRequest.Address);

                    // The header advertises gzip and deflate, and both are decompressed
                    // automatically.
                    objRequest.Headers.Add(HttpRequestHeader.AcceptEncoding, "gzip,deflate");
                    objRequest.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;

                    objResponse = (HttpWebResponse)objRequest.GetResponse();
                }

                if (objResponse != null && objResponse.ContentType != null)
                {
                    string sContentType = objResponse.ContentType;

                    if (!string.IsNullOrEmpty(sContentType))
                    {
                        sContentType = sContentType.ToLower();
                    }

                    // This method does not create lstDirectDownloadContentTypes. If it has not
                    // been built yet, Contains throws a NullReferenceException. The general catch
                    // then logs it and stores it in oErrorObj, and an empty string is returned.
                    if (lstDirectDownloadContentTypes.Contains(sContentType))
                    {
                        bDirectDownload = true;
                        sResult = objResponse.ContentType;
                        return sResult;
                    }
                }

                // After AutomaticDecompression, the stream already holds decompressed bytes, which
                // are decoded with Encoding.Default.
                StreamReader objReader = new StreamReader(objResponse.GetResponseStream(), Encoding.Default);
                sResult = objReader.ReadToEnd();

                objReader.DiscardBufferedData();
                objReader.Close();
                objReader.Dispose();
                objReader = null;
            }
            catch (WebException objWebException)
            {
                // WebExceptions are only logged here. Unlike GetStringFromUrl, the error response
                // body is not read, and oErrorObj is left unchanged.
                oErrorLog.Write("GetStringFromUrlWithEncoding", objWebException.Message);
            }
            catch (Exception oException)
            {
                oErrorLog.Write("GetStringFromUrlWithEncoding", oException.Message);
                oErrorObj = oException;
            }
            finally
            {
                if (objResponse != null)
                {
                    objResponse.Close();
                }
                objResponse = null;
                objRequest = null;
            }

            return sResult;
        }

        /// <summary>
        /// Fetches the body using a raw Cookie header instead of a CookieContainer, and returns the
        /// second response's Set-Cookie header through sResponseCookie. It always makes two
        /// requests. It does not check content type or use site login, so it always reads the body
        /// as text.
        /// </summary>
        private string GetStringFromUrlAndReturnCookie(string sPath, string sUserAgent, string sRequestCookie, ref string sResponseCookie)
        {
            string sResult = string.Empty;
            HttpWebRequest objRequest = null;
            HttpWebResponse objResponse = null;

            try
            {
                objRequest = (HttpWebRequest)WebRequest.Create(sPath);
                
                if (m_UseProxy)
                {
                    WebProxy objProxy = new WebProxy(m_Address, m_Port);
                    objRequest.Proxy = objProxy;
                }
                else
                {
                    objRequest.Proxy = null;
                }

                if (!string.IsNullOrEmpty(sUserAgent))
                {
                    objRequest.UserAgent = sUserAgent;
                }

                // The string is sent exactly as given, for example "a=1; b=2", and it is repeated
                // on the second request. Because no CookieContainer is attached, cookies set by
                // the first response are not carried to the second.
                if (!string.IsNullOrEmpty(sRequestCookie))
                {
                    objRequest.Headers.Add(HttpRequestHeader.Cookie, sRequestCookie);
                }
                Program.DoNotUnEscape(objRequest.Address);

                objResponse = (HttpWebResponse)objRequest.GetResponse();

                Uri oUrl = objResponse.ResponseUri;
                objResponse.Close();
                objResponse = null;

                objRequest = null;
                objRequest = (HttpWebRequest)WebRequest.Create(oUrl);

                if (m_UseProxy)
                {
                    WebProxy objProxy = new WebProxy(m_Address, m_Port);
                    objRequest.Proxy = objProxy;
                }
                else
                {
                    objRequest.Proxy = null;
                }

                if (!string.IsNullOrEmpty(sUserAgent))
                {
                    objRequest.UserAgent = sUserAgent;
                }

                if (!string.IsNullOrEmpty(sRequestCookie))
                {
                    objRequest.Headers.Add(HttpRequestHeader.Cookie, sRequestCookie);
                }

                Program.DoNotUnEscape(objRequest.Address);

                // This second response is the only one whose headers are read. Any Set-Cookie on
                // the first response, such as one sent with a redirect, is lost.
                objResponse = (HttpWebResponse)objRequest.GetResponse();

                StreamReader objReader = new StreamReader(objResponse.GetResponseStream(), Encoding.Default);
                
                sResult = objReader.ReadToEnd();

                // This returns an empty string when the response has no Set-Cookie header. It is
                // read after the body, so a failure while reading the body leaves sResponseCookie
                // unchanged.
                sResponseCookie = objResponse.GetResponseHeader("set-cookie");

                objReader.DiscardBufferedData();
                objReader.Close();
                objReader.Dispose();
                objReader = null;
            }
            catch (Exception oException)
            {
                // Every failure, including HTTP errors, ends here. It is logged without setting
                // oErrorObj, the result is empty, and sResponseCookie keeps the caller's value.
                oErrorLog.Write("GetStringFromUrlAndReturnCookie", oException.Message);
            }
            finally
            {
                if (objResponse != null)
                {
                    objResponse.Close();
                }
                objResponse = null;
                objRequest = null;
            }

            return sResult;
        }

        /// <summary>
        /// Works like GetStringFromUrl, with a raw Cookie header and a 6-second timeout.
        /// sResponseCookie is written only on the error path, from the Set-Cookie header of a
        /// failed response. A successful call leaves the caller's value unchanged. When
        /// bNoSecondCall is true, a single request is made.
        /// </summary>
        private string GetStringFromUrlAndReturnCookieFromErrorAlso(string sPath, string sUserAgent, bool bNoSecondCall, string sRequestCookie, ref string sResponseCookie)
        {
            string sResult = string.Empty;
            HttpWebRequest objRequest = null;
            HttpWebResponse objResponse = null;

            try
            {
                objRequest = (HttpWebRequest)WebRequest.Create(sPath);

                if (m_UseProxy)
                {
                    WebProxy objProxy = new WebProxy(m_Address, m_Port);
                    objRequest.Proxy = objProxy;
                }
                else
                {
                    objRequest.Proxy = null;
                }

                if (!string.IsNullOrEmpty(sUserAgent))
                {
                    objRequest.UserAgent = sUserAgent;
                }

                if (!string.IsNullOrEmpty(sRequestCookie))
                {
                    objRequest.Headers.Add(HttpRequestHeader.Cookie, sRequestCookie);
                }

                // Redirects are followed. Timeout is 6000 milliseconds, so each GetResponse gives
                // up after 6 seconds.
                objRequest.AllowAutoRedirect = true;
                objRequest.Timeout = 6000;

                Program.DoNotUnEscape(objRequest.Address);

                objResponse = (HttpWebResponse)objRequest.GetResponse();

                if (!bNoSecondCall)
                {
                    Uri oUrl = objResponse.ResponseUri;
                    
                    objResponse.Close();
                    objResponse = null;

                    objRequest = null;
                    objRequest = (HttpWebRequest)WebRequest.Create(oUrl);

                    if (m_UseProxy)
                    {
                        WebProxy objProxy = new WebProxy(m_Address, m_Port);
                        objRequest.Proxy = objProxy;
                    }
                    else
                    {
                        objRequest.Proxy = null;
                    }

                    if (!string.IsNullOrEmpty(sUserAgent))
                    {
                        objRequest.UserAgent = sUserAgent;
                    }

                    if (!string.IsNullOrEmpty(sRequestCookie))
                    {
                        objRequest.Headers.Add(HttpRequestHeader.Cookie, sRequestCookie);
                    }
                    // Only the second request attaches the site-login container, in addition to
                    // the raw Cookie header. The first request relies on sRequestCookie alone.
                    if (m_UseSiteLogin)
                    {
                        objRequest.CookieContainer = Program.oYoutube.Cookies;
                    }

                    objRequest.Timeout = 6000;

                    Program.DoNotUnEscape(objRequest.Address);

                    objResponse = (HttpWebResponse)objRequest.GetResponse();
                }

                if (objResponse != null && objResponse.ContentType != null)
                {
                    string sContentType = objResponse.ContentType;

                    if (!string.IsNullOrEmpty(sContentType))
                    {
                        sContentType = sContentType.ToLower();
                    }

                    // Same lazy creation of the shared media-type list as in the GetStringFromUrl
                    // overloads.
                    if (lstDirectDownloadContentTypes == null)
                    {
                        lstDirectDownloadContentTypes = new List<string>();
                        lstDirectDownloadContentTypes.Add("video/mp4");
                        lstDirectDownloadContentTypes.Add("video/mov");
                        lstDirectDownloadContentTypes.Add("video/flv");
                        lstDirectDownloadContentTypes.Add("video/avi");
                        lstDirectDownloadContentTypes.Add("video/webm");
                        lstDirectDownloadContentTypes.Add("video/wmv");
                        lstDirectDownloadContentTypes.Add("video/3gp");
                        lstDirectDownloadContentTypes.Add("audio/mp3");
                        lstDirectDownloadContentTypes.Add("audio/wma");
                        lstDirectDownloadContentTypes.Add("audio/m4a");
                        lstDirectDownloadContentTypes.Add("audio/webm");
                    }

                    // On a match, the original-case content type is returned and bDirectDownload
                    // is raised. sResponseCookie is not written on this path.
                    if (lstDirectDownloadContentTypes.Contains(sContentType))
                    {
                        bDirectDownload = true;
                        sResult = objResponse.ContentType;
                        return sResult;
                    }
                }

                StreamReader objReader = new StreamReader(objResponse.GetResponseStream(), Encoding.Default);

                sResult = objReader.ReadToEnd();
                objReader.DiscardBufferedData();
                objReader.Close();
                objReader.Dispose();
                objReader = null;
            }
            catch (WebException objWebException)
            {
                oErrorLog.Write("GetStringFromUrlAndReturnCookieFromErrorAlso WebException:", objWebException.Message);

                // HttpWebRequest throws for non-success statuses and attaches the server's
                // response. Reading Set-Cookie from it lets a caller capture cookies the server
                // sends with an error page, such as a 403. The result string stays empty.
                if (objWebException.Response != null)
                {
                    StreamReader objReader = new StreamReader(objWebException.Response.GetResponseStream(), Encoding.Default);
                    objReader.ReadToEnd();

                    // This is null when the error response has no Set-Cookie header, so callers
                    // must allow for a null as well as their original value.
                    sResponseCookie = objWebException.Response.Headers[HttpResponseHeader.SetCookie];

                    objReader.DiscardBufferedData();
                    objReader.Close();
                    objReader.Dispose();
                    objReader = null;

                }
            }
            catch (Exception oException)
            {
                // Non-web failures are logged and stored in oErrorObj. sResponseCookie is not
                // touched.
                oErrorLog.Write("GetStringFromUrlAndReturnCookieFromErrorAlso", oException.Message);
                oErrorObj = oException;
            }
            finally
            {
                if (objResponse != null)
                {
                    objResponse.Close();
                }
                objResponse = null;
                objRequest = null;
            }
            return sResult;
        }

        /// <summary>
        /// Fetches sPath with a Referer header in a single request and returns the body decoded
        /// with Encoding.Default. There is no redirect re-request, content-type check, cookie
        /// handling or explicit timeout. On any exception, the error is logged, stored in
        /// oErrorObj, and an empty string is returned.
        /// </summary>
        private string GetStringFromUrlUsingReferer(string sPath, string sUserAgent, string sReferer)
        {
            string sResult = string.Empty;
            HttpWebRequest objRequest = null;
            HttpWebResponse objResponse = null;
            try
            {
                objRequest = (HttpWebRequest)WebRequest.Create(sPath);

                if (m_UseProxy)
                {
                    WebProxy objProxy = new WebProxy(m_Address, m_Port);
                    objRequest.Proxy = objProxy;
                }
                else
                {
                    objRequest.Proxy = null;
                }

                if (!string.IsNullOrEmpty(sUserAgent))
                {
                    objRequest.UserAgent = sUserAgent;
                }

                // The Referer is assigned unconditionally, whether or not sReferer is empty.
                objRequest.Referer = sReferer;

                Program.DoNotUnEscape(objRequest.Address);

                objResponse = (HttpWebResponse)objRequest.GetResponse();
                objResponse = (HttpWebResponse)objRequest.GetResponse();

                StreamReader objReader = new StreamReader(objResponse.GetResponseStream(), Encoding.Default);
                sResult = objReader.ReadToEnd();

                objReader.DiscardBufferedData();
                objReader.Close();
                objReader.Dispose();
                objReader = null;
            }
            catch (Exception oException)
            {
                // Errors are logged under the tag "GetStringFromUrl", the same tag the
                // GetStringFromUrl overloads use, so log entries from both share a name.
                oErrorLog.Write("GetStringFromUrl", oException.Message);
                oErrorObj = oException;
            }
            finally
            {
                if (objResponse != null)
                {
                    objResponse.Close();
                }
                objResponse = null;
                objRequest = null;
            }
            return sResult;
        }

        /// <summary>
        /// Resolves where sPath ends up and returns that final address as text, not the body.
        /// Redirects are followed by default, so the result is the ResponseUri after them. The
        /// lower-cased content type comes back through sContentType. A single request is made, with
        /// the same proxy, user agent and Referer setup as GetStringFromUrlUsingReferer.
        /// </summary>
        private string GetStringFromUrlUsingRefererReturnResponseUri(string sPath, string sUserAgent, string sReferer, ref string sContentType)
        {
            string sResult = string.Empty;
            HttpWebRequest objRequest = null;
            HttpWebResponse objResponse = null;
            try
            {
                objRequest = (HttpWebRequest)WebRequest.Create(sPath);

                if (m_UseProxy)
                {
                    WebProxy objProxy = new WebProxy(m_Address, m_Port);
                    objRequest.Proxy = objProxy;
                }
                else
                {
                    objRequest.Proxy = null;
                }

                if (!string.IsNullOrEmpty(sUserAgent))
                {
                    objRequest.UserAgent = sUserAgent;
                }

                objRequest.Referer = sReferer;

                Program.DoNotUnEscape(objRequest.Address);

                objResponse = (HttpWebResponse)objRequest.GetResponse();

                // A reader is opened on the stream but nothing is read from it. Only the URI and
                // the headers are used, and closing it ends the body stream.
                StreamReader objReader = new StreamReader(objResponse.GetResponseStream(), Encoding.Default);
                sResult = objResponse.ResponseUri.ToString();
                // sContentType is overwritten only when a response arrives. When the response has
                // no Content-Type header, the value is empty, so no lowering happens.
                sContentType = objResponse.ContentType;

                if (!string.IsNullOrEmpty(sContentType))
                {
                    sContentType = sContentType.ToLower();
                }

                objReader.DiscardBufferedData();
                objReader.Close();
                objReader.Dispose();
                objReader = null;
            }
            catch (Exception)
            {
            }
            finally
            {
                if (objResponse != null)
                {
                    objResponse.Close();
                }
                objResponse = null;
                objRequest = null;
            }
            // Every exception is swallowed without logging. In that case the result is empty, and
            // sContentType keeps the caller's original value if the failure came before it was
            // assigned.
            return sResult;
        }
    }
}
