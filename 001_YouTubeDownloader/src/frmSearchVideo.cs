/*
 * Runs a video search inside a WinForms dialog: a query is URL-encoded into a results-page URL,
 * the page is downloaded by a BackgroundWorker, and the HTML is parsed in the hidden webBrowser1.
 * The parsed results are then rebuilt as a small HTML page written into webBrowser2. Search and
 * parse share two GUID-keyed dictionaries, oUrlDict for videos and oNavDict for pager links, which
 * are refilled on each parse. Script in the generated page calls back into the public methods
 * through window.external, which needs ObjectForScripting set to this form and the ComVisible
 * attribute. A caller must first call SearchVideo, which stores the frmMain used for downloads and
 * starts the search through timer1.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using YouTubeDownloader.Properties;
using System.Security.Permissions;
using System.Runtime.InteropServices;

namespace YouTubeDownloader
{
  [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
  [ComVisibleAttribute(true)]
  public partial class frmSearchVideo : Form
  {
    /// <summary>
    /// Win32 message, system-command and hit-test values as defined by the Windows API.
    /// </summary>
    const int WM_NCLBUTTONDOWN = 0xA1;
    const int WM_SYSCOMMAND = 0x0112;
    const int HTCAPTION = 0x0002;
    const int SC_MOVE = 0xF010;

    /// <summary>
    /// Set only by SearchVideo; the download handlers call StartDownload on it, so a click before
    /// SearchVideo throws and is logged.
    /// </summary>
    private frmMain ofrmMain;
    /// <summary>
    /// First-page URL of the current query; FetchPage("") appends a cache-busting time parameter to
    /// it.
    /// </summary>
    string sCurrentBaseUrl = string.Empty;
    cErrorLog oErrorLog = new cErrorLog();
    /// <summary>
    /// Videos from the last parse, keyed by a new GUID each, so the same video found twice gives
    /// two entries; WriteNewDocument turns each into one table row.
    /// </summary>
    Dictionary<string, VideoInfo> oUrlDict = new Dictionary<string, VideoInfo>();
    /// <summary>
    /// Pager links from the last parse, keyed the same way; an entry with an empty NavLinkText is
    /// shown as plain text.
    /// </summary>
    Dictionary<string, NavItem> oNavDict = new Dictionary<string, NavItem>();
    /// <summary>
    /// Lower-cased copy of the query; the request URL itself is built from the text with its
    /// original casing.
    /// </summary>
    public string sCurrentSearchText = string.Empty;
    public frmSearchVideo()
    {
      InitializeComponent();
      oErrorLog.ClassName = "frmSearchVideo";
      oErrorLog.DisableLogging = Program.DisableLogging;
      this.Icon = Properties.Resources.qualeNo;
      this.Text = Program.GetAssemblyTitle() + " - " + Properties.Resources.Search_SearchVideo;
      // Setting the flag here means the first timer1 tick after SearchVideo starts the search at
      // once.
      Program.sGoogleUrl = "https://www.youtube.com/results?search_query=";
      Program.bGoogleUrlFetched = true;
      // Both browsers need a loaded document, because ParseDocument and WriteDocument call
      // Document.OpenNew, and WriteDocument does nothing while Document is null.
      this.webBrowser1.Navigate("about:blank");
      this.webBrowser2.Navigate("about:blank");
      // Exposes this form's public methods to page script as window.external, which the generated
      // links use for play, download and paging.
      this.webBrowser2.ObjectForScripting = this;
      this.webBrowser3.Navigate("http://promo.example/video_list.html");
      this.lblProcessingText.Text = Properties.Resources.Search_PleaseWait;
    }

    /// <summary>
    /// Turns the text box into a first-page search URL and starts the fetch; for example "cats
    /// dogs" is encoded to "cats+dogs" and the base becomes the search URL plus
    /// "cats+dogs&amp;page=1".
    /// </summary>
    private void StartNewSearch()
    {
      try
      {
        this.sCurrentSearchText = this.textBox1.Text;
        var sText = this.sCurrentSearchText;
        if (!string.IsNullOrEmpty(this.sCurrentSearchText))
        {
          this.sCurrentSearchText = this.sCurrentSearchText.ToLower();
        }
        sText = System.Web.HttpUtility.UrlEncode(sText);
        this.sCurrentBaseUrl = string.Format("{0}" + sText + "&page=1", Program.sGoogleUrl);
        // An empty argument makes FetchPage use sCurrentBaseUrl instead of a pager link.
        this.FetchPage("");
      }
      catch (Exception ex)
      {
        oErrorLog.Write("StartNewSearch", ex.Message);
      }
    }

    /// <summary>
    /// Loads the downloaded page into a browser document so its DOM can be walked, then fills
    /// oUrlDict and oNavDict and writes either the results page or the not-found page. The result
    /// list is found by fixed nesting: ol.item-section, then li, then three levels of children,
    /// where a div whose class contains yt-lockup-content gives the title link and one containing
    /// yt-lockup-thumbnail gives image and duration.
    /// </summary>
    private void ParseDocument(string sPageSource, WebBrowser oWebBrowser)
    {
      var bFound = false;
      try
      {
        // Clearing first means a failed or empty parse never leaves links from the previous page
        // behind.
        this.oUrlDict.Clear();
        this.oNavDict.Clear();
        // OpenNew(true) replaces the hidden browser's current document with a fresh one, so each
        // parse starts from the downloaded source alone.
        var oNewDocument = oWebBrowser.Document.OpenNew(true);
        oNewDocument.Write(sPageSource);
        string sTitle = string.Empty;
        var oTitleCol = oNewDocument.GetElementsByTagName("title");
        if (oTitleCol != null && oTitleCol.Count > 0)
        {
          sTitle = oTitleCol[0].InnerText;
        }
        if (!string.IsNullOrEmpty(sTitle))
        {
          sTitle = sTitle.ToLower();
        }
        var sPageHtml = oNewDocument.Body.Parent.OuterHtml;
        var oOlCol = oNewDocument.GetElementsByTagName("ol");
        foreach (HtmlElement oOl in oOlCol)
        {
          var sClassName = oOl.GetAttribute("className");
          if (!string.IsNullOrEmpty(sClassName))
          {
            sClassName = sClassName.ToLower();
          }
          if (sClassName == "item-section")
          {
            var oChildren = oOl.Children;
            foreach (HtmlElement oLi in oChildren)
            {
              var sImageData = string.Empty;
              var sUrl = string.Empty;
              var sTitle2 = string.Empty;
              var sDuration = string.Empty;
              string sVideoId = string.Empty;
              foreach (HtmlElement oDiv in oLi.Children)
              {
                foreach (HtmlElement oDiv1 in oDiv.Children)
                {
                  foreach (HtmlElement oDiv2 in oDiv1.Children)
                  {
                    var sClassName1 = oDiv2.GetAttribute("className");
                    if (!string.IsNullOrEmpty(sClassName1))
                    {
                      sClassName1 = sClassName1.ToLower();
                    }
                    // Class checks use Contains because class attributes hold several
                    // space-separated names.
                    if (sClassName1.Contains("yt-lockup-content"))
                    {
                      foreach (HtmlElement oDiv3 in oDiv2.Children)
                      {
                        var sClassName2 = oDiv3.GetAttribute("className");
                        if (!string.IsNullOrEmpty(sClassName2))
                        {
                          sClassName2 = sClassName2.ToLower();
                        }
                        if (sClassName2.Contains("yt-lockup-title"))
                        {
                          // Searches all anchors under the content div, not just under the title
                          // div, and takes the one whose class contains yt-uix-tile-link.
                          foreach (HtmlElement oDiv4 in oDiv2.GetElementsByTagName("a"))
                          {
                            var sClassName3 = oDiv4.GetAttribute("className");
                            if (!string.IsNullOrEmpty(sClassName3))
                            {
                              sClassName3 = sClassName3.ToLower();
                            }
                            if (sClassName3.Contains("yt-uix-tile-link"))
                            {
                              var sTemp1 = oDiv4.GetAttribute("href");
                              // The lazy group with the $ anchor takes everything after the first
                              // "v=" up to the end of the href; Program.GetMatchedValue's result
                              // is used as the video id.
                              var sPattern = "v=(.*?)$";
                              var sTemp2 = Program.GetMatchedValue(sTemp1, sPattern);
                              // Rebuilds a canonical watch URL from the id instead of keeping the
                              // page's relative href.
                              sTemp1 = "http://www.youtube.com/watch?v=" + sTemp2;
                              if (!string.IsNullOrEmpty(sTemp1))
                              {
                                sUrl = sTemp1;
                                sVideoId = sTemp2;
                              }
                              sTitle2 = oDiv4.GetAttribute("title");
                            }
                          }
                        }
                      }
                    }
                    else if (sClassName1.Contains("yt-lockup-thumbnail"))
                    {
                      foreach (HtmlElement oDiv3 in oDiv2.Children)
                      {
                        if (oDiv3.TagName.ToLower() == "a")
                        {
                          foreach (HtmlElement oDiv4 in oDiv3.Children)
                          {
                            var sClassName3 = oDiv4.GetAttribute("className");
                            if (!string.IsNullOrEmpty(sClassName3))
                            {
                              sClassName3 = sClassName3.ToLower();
                            }
                            if (sClassName3.Contains("yt-thumb"))
                            {
                              foreach (HtmlElement oDiv5 in oDiv4.Children)
                              {
                                // Reads every img in the whole list item, so when there are
                                // several the last one's src ends up in sImageData.
                                var oImageCol = oLi.GetElementsByTagName("img");
                                foreach (HtmlElement item in oImageCol)
                                {
                                  var sTemp1 = item.GetAttribute("src");
                                  // A scheme-relative src written into a blank document comes back
                                  // prefixed with "about:"; swapping in "https:" makes it loadable
                                  // again.
                                  if (sTemp1.StartsWith("about:"))
                                  {
                                    sTemp1 = sTemp1.Replace("about:", "https:");
                                  }
                                  item.SetAttribute("src", sTemp1);
                                  var sTemp2 = item.GetAttribute("data-thumb");
                                  // When data-thumb is present it replaces src, and is normalised
                                  // the same way, whether it starts with "//" or with "about:".
                                  if (!string.IsNullOrEmpty(sTemp2))
                                  {
                                    if (sTemp2.StartsWith("//"))
                                    {
                                      sTemp2 = sTemp2.Replace("//", "https://");
                                    }
                                    else if (sTemp2.StartsWith("about:"))
                                    {
                                      sTemp2 = sTemp2.Replace("about:", "https:");
                                    }
                                    item.SetAttribute("src", sTemp2);
                                  }
                                  var sTemp3 = item.GetAttribute("src");
                                  sImageData = sTemp3;
                                }
                              }
                            }
                            else if (sClassName3.Contains("video-time"))
                            {
                              sDuration = oDiv4.InnerText;
                            }
                          }
                        }
                      }
                    }
                  }
                }
              }
              // A list item without a title link is skipped, so channel or playlist entries that
              // lack one produce no row.
              if (!string.IsNullOrEmpty(sUrl))
              {
                var oVideoInfo = new VideoInfo();
                var ID1 = Guid.NewGuid().ToString();
                oVideoInfo.Url = sUrl;
                oVideoInfo.Title = sTitle2;
                oVideoInfo.ImageData = sImageData;
                oVideoInfo.Duration = sDuration;
                oVideoInfo.VideoId = sVideoId;
                this.oUrlDict.Add(ID1, oVideoInfo);
                bFound = true;
              }
            }
          }
        }
        // Pager links are only read when at least one video was found; otherwise the not-found
        // page is shown and oNavDict stays empty.
        if (bFound)
        {
          var oResults = oNewDocument.GetElementById("results");
          if (oResults != null)
          {
            // The pager is looked for among the siblings of the element with id "results", by a
            // class containing yt-uix-pager.
            foreach (HtmlElement oPaging in oResults.Parent.Children)
            {
              var sClassName = oPaging.GetAttribute("className");
              if (!string.IsNullOrEmpty(sClassName))
              {
                sClassName = sClassName.ToLower();
              }
              if (sClassName.Contains("yt-uix-pager"))
              {
                foreach (HtmlElement oLi in oPaging.Children)
                {
                  if (oLi.TagName.ToLower() == "a")
                  {
                    var ID1 = Guid.NewGuid().ToString();
                    var sTemp1 = string.Empty;
                    var sTemp2 = oLi.GetAttribute("href");
                    // Relative pager hrefs also come back with "about:"; for example
                    // "about:/results?search_query=x&page=2" becomes an absolute https address on
                    // the same site.
                    if (sTemp2.StartsWith("about:"))
                    {
                      sTemp2 = sTemp2.Replace("about:", "https://www.youtube.com");
                    }
                    Uri oNavUri;
                    // Anything that is not an absolute http or https URL is dropped to empty, and
                    // WriteNewDocument then shows that item as text without a link.
                    if (!Uri.TryCreate(sTemp2, UriKind.Absolute, out oNavUri) || (oNavUri.Scheme != Uri.UriSchemeHttp && oNavUri.Scheme != Uri.UriSchemeHttps))
                    {
                      sTemp2 = string.Empty;
                    }
                    foreach (HtmlElement oDiv in oLi.Children)
                    {
                      var sClassName1 = oDiv.GetAttribute("className");
                      if (!string.IsNullOrEmpty(sClassName1))
                      {
                        sClassName1 = sClassName1.ToLower();
                      }
                      if (sClassName1.Contains("yt-uix-button-content"))
                      {
                        sTemp1 = oDiv.InnerText;
                        if (!string.IsNullOrEmpty(sTemp1))
                        {
                          // Labels are normalised, so any text starting with "next" becomes "Next"
                          // and any text ending in "previous" becomes "Previous"; page numbers
                          // pass through unchanged.
                          if (sTemp1.ToLower().StartsWith("next"))
                          {
                            sTemp1 = "Next";
                          }
                          else if (sTemp1.ToLower().EndsWith("previous"))
                          {
                            sTemp1 = "Previous";
                          }
                        }
                      }
                    }
                    var oNavItem = new NavItem();
                    oNavItem.NavItemText = sTemp1;
                    oNavItem.NavLinkText = sTemp2;
                    oNavItem.NavClassName = string.Empty;
                    this.oNavDict.Add(ID1, oNavItem);
                  }
                }
              }
            }
          }

          this.WriteNewDocument();
        }
        else
        {
          this.WriteNotfoundDocument();
        }
      }
      catch (Exception ex)
      {
        oErrorLog.Write("ParseDocument", ex.Message);
      }
    }

    /// <summary>
    /// Called from page script with a watch URL and the id of the clicked link; when frmMain
    /// accepts the download, that link's text becomes "Added".
    /// </summary>
    public void oNewElementClick(string sTemp, string sGuid)
    {
      try
      {
        if (this.ofrmMain.StartDownload(sTemp))
        {
          var oElement = this.webBrowser2.Document.GetElementById(sGuid);
          oElement.InnerHtml = "Added";
        }
      }
      catch (Exception ex)
      {
        oErrorLog.Write("oNewElementClick", ex.Message);
      }
    }

    /// <summary>
    /// Called from page script with a bare video id: the embed URL plays in wbPlayNow, and the
    /// watch URL is kept in btnDownload.Tag for btnDownload_Click.
    /// </summary>
    public void oNewElementPlayNowClick(string sTemp, string sGuid)
    {
      try
      {
        var sTemp1 = "http://www.youtube.com/embed/" + sTemp;
        this.wbPlayNow.Navigate(sTemp1);
        this.btnDownload.Tag = "http://www.youtube.com/watch?v=" + sTemp;
        this.pnlViewNow.Visible = true;
        // The view panel covers the whole client area, search box included, until Back or a
        // successful download hides it.
        this.pnlViewNow.BringToFront();
      }
      catch (Exception ex)
      {
        oErrorLog.Write("oNewElementPlayNowClick", ex.Message);
      }
    }

    /// <summary>
    /// Replaces webBrowser2's content with the given HTML by opening a new document and writing
    /// into it.
    /// </summary>
    private void WriteDocument(string sHtml)
    {
      try
      {
        if (this.webBrowser2.Document != null)
        {
          var oHtmldDoc = this.webBrowser2.Document.OpenNew(true);
          oHtmldDoc.Write(sHtml);
        }
      }
      catch (Exception ex)
      {
        oErrorLog.Write("WriteDocument", ex.Message);
      }
    }

    /// <summary>
    /// Shows a fixed "No Result found" page and returns the form to its idle state: hidden browser
    /// cleared, Search enabled, progress hidden.
    /// </summary>
    private void WriteNotfoundDocument()
    {
      try
      {
        var sHtml = string.Empty;
        sHtml = "<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd\">\r\n" +
                "                <html xmlns=\"http://www.w3.org/1999/xhtml\">\r\n" +
                "                <body><h3>No Result found</h3>";
        sHtml = sHtml + "</body>";
        sHtml = sHtml + "</html>";
        this.WriteDocument(sHtml);
        this.webBrowser1.Navigate("about:blank");
        this.btnSearch.Enabled = true;
        this.pnlProgress.Visible = false;
      }
      catch (Exception ex)
      {
        oErrorLog.Write("WriteNotfoundDocument", ex.Message);
      }
    }

    /// <summary>
    /// Builds the results page from oUrlDict and oNavDict: a table with one row per video, then a
    /// table of pager links if any. Each row gets a new GUID used as the element id, so
    /// oNewElementClick can find the clicked link again.
    /// </summary>
    private void WriteNewDocument() 
    {
      try
      {
        var sHtml = string.Empty;
        sHtml = "\r\n" +
"<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd\">\r\n" +
"<html xmlns=\"http://www.w3.org/1999/xhtml\">\r\n" +
"                <head>\r\n" +
"                <meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\" />\r\n" +
"                <title>Video Search Result</title>\r\n" +
"                <style>\r\n" +
"\r\n" +
"\r\n" +
"                body, html, h1, h2,h3 {\r\n" +
"                    font-family: arial,sans-serif;font-size: 14px;\r\n" +
"                    font-size: small;line-height: 1.2;\r\n" +
"                }\r\n" +
"                div,span,td,tr,thc,thb,thbb,thl,thlf,thlb,thlt\r\n" +
"                {\r\n" +
"                  margin:0px 0px 0px 0px;padding:0px 0px 0px 0px;border:none 0px;clear:both;overflow:hidden;\r\n" +
"                }\r\n" +
"                .thc {\r\n" +
"                    position: absolute;\r\n" +
"                }\r\n" +
"                .thb {\r\n" +
"                    background-color: #FFFFFF;\r\n" +
"                    float: left;\r\n" +
"                    margin-top: 4px;\r\n" +
"                    overflow: hidden;\r\n" +
"                    position: relative;\r\n" +
"                }\r\n" +
"                div.thbb {\r\n" +
"                    background-color: #000000;\r\n" +
"                }\r\n" +
"                .thlf {\r\n" +
"                    border: medium none;\r\n" +
"                    bottom: 0;\r\n" +
"                    font-weight: bold;\r\n" +
"                    left: 0;\r\n" +
"                    position: absolute;\r\n" +
"                    text-align: right;\r\n" +
"                    text-decoration: none;\r\n" +
"                }\r\n" +
"                .thl {\r\n" +
"                    bottom: 0;\r\n" +
"                    font-size: 11px;\r\n" +
"                    font-weight: bold;\r\n" +
"                    padding: 1px 3px;\r\n" +
"                    position: absolute;\r\n" +
"                    right: 0;\r\n" +
"                    text-align: right;\r\n" +
"                    text-decoration: none;\r\n" +
"                }\r\n" +
"                .thlb {\r\n" +
"                    background-color: #000000;\r\n" +
"                    opacity: 0.7;\r\n" +
"                }\r\n" +
"                .thlt {\r\n" +
"                    color: #FFFFFF;\r\n" +
"                }\r\n" +
"                </style>\r\n" +
"                </head>\r\n" +
"                <body>\r\n" +
"                <table>";
        foreach (var oVideoInfo in this.oUrlDict)
        {
          var oNewGuid = Guid.NewGuid();
          var sUniqueId = oNewGuid.ToString();
          // Text values are HTML-encoded for element content, and values placed inside onclick
          // strings go through EncodeScriptArgument.
          sHtml = sHtml + "<tr ><td style=\"vertical-align:text-top;\">\r\n" +
                    "                    <div style=\"height:87px;width:116px\" class=\"thbb thb th\">\r\n" +
                    "                    <span class=\"thc\"><img src=\"" + System.Web.HttpUtility.HtmlAttributeEncode(oVideoInfo.Value.ImageData) + "\" /></span>\r\n" +
                    "                    <span class=\"vdur thl thlb\">" + System.Web.HttpUtility.HtmlEncode(oVideoInfo.Value.Duration) + "</span>\r\n" +
                    "                    <span class=\"vdur thl thlt\">" + System.Web.HttpUtility.HtmlEncode(oVideoInfo.Value.Duration) + "</span></div>\r\n" +
                    "                    </td><td style=\"height:100px;\">&nbsp;</td>\r\n" +
                    "                      <td style=\"padding-top: 4px;\"><b>" + System.Web.HttpUtility.HtmlEncode(oVideoInfo.Value.Title) + "</b><p><span><a id=\"" + sUniqueId + "_view\" onclick=\"window.external.oNewElementPlayNowClick('" + EncodeScriptArgument(oVideoInfo.Value.VideoId) + "','" + sUniqueId + "_view');\" href=\"" + System.Web.HttpUtility.HtmlAttributeEncode(oVideoInfo.Value.Url) + "\">View Video</a></span>&nbsp;&nbsp;&nbsp;&nbsp;" + "<span><a id=\"" + sUniqueId + "\" onclick=\"window.external.oNewElementClick('" + EncodeScriptArgument(oVideoInfo.Value.Url) + "','" + sUniqueId + "');\" href=\"" + System.Web.HttpUtility.HtmlAttributeEncode(oVideoInfo.Value.Url) + "\">Download This Video</a></span></p></td></tr>";
        }
        sHtml = sHtml + "</table>";
        // Each pager link calls FetchPage with its absolute URL, which skips sCurrentBaseUrl and
        // fetches that page directly.
        if (this.oNavDict.Count > 0)
        {
          sHtml = sHtml + "\r\n<TABLE style=\"TEXT-ALIGN: left; MARGIN: 30px auto; BORDER-COLLAPSE: collapse\"><TBODY>\r\n<TR vAlign=top>";
          foreach (var oNavItem in this.oNavDict)
          {
            sHtml = sHtml + "<td>";
            if (!string.IsNullOrEmpty(oNavItem.Value.NavLinkText))
            {
              sHtml = sHtml + "<a onclick=\"window.external.FetchPage('" + EncodeScriptArgument(oNavItem.Value.NavLinkText) + "');\" href=\"" + System.Web.HttpUtility.HtmlAttributeEncode(oNavItem.Value.NavLinkText) + "\">" + System.Web.HttpUtility.HtmlEncode(oNavItem.Value.NavItemText) + "</a>";
            }
            else
            {
              sHtml = sHtml + System.Web.HttpUtility.HtmlEncode(oNavItem.Value.NavItemText);
            }
            sHtml = sHtml + "</td><td style=\"width:10px;display:block\"></td>";
          }
          sHtml = sHtml + "</TR></TBODY></table>";
        }
        sHtml = sHtml + "</body>";
        sHtml = sHtml + "</html>";
        this.WriteDocument(sHtml);
        // Clearing the hidden parse browser drops the parsed DOM once the visible page is written.
        this.webBrowser1.Navigate("about:blank");
        this.btnSearch.Enabled = true;
        this.pnlProgress.Visible = false;
      }
      catch (Exception ex)
      {
        oErrorLog.Write("WriteNewDocument", ex.Message);
      }
    }

    /// <summary>
    /// JavaScript-encodes first, then HTML-attribute-encodes, because the value sits in a
    /// JavaScript string literal inside an HTML attribute; the browser removes the attribute
    /// encoding before the script runs, leaving a valid literal.
    /// </summary>
    private static string EncodeScriptArgument(string sValue)
    {
      return System.Web.HttpUtility.HtmlAttributeEncode(System.Web.HttpUtility.JavaScriptStringEncode(sValue));
    }

    /// <summary>
    /// Cancels every navigation in webBrowser2 except to about:blank, so clicking a result link
    /// only runs its onclick callback and the hrefs are never followed.
    /// </summary>
    private void webBrowser2_Navigating(object sender, WebBrowserNavigatingEventArgs e)
    {
      try
      { 
        var sTemp = e.Url.AbsoluteUri;
        if (!string.IsNullOrEmpty(sTemp))
        {
          sTemp = sTemp.ToLower();
        }
        if (sTemp != "about:blank")
        {
          e.Cancel = true;
        }
      }
      catch (Exception ex)
      {
        oErrorLog.Write("webBrowser2_Navigating", ex.Message);
      }
    }

    /// <summary>
    /// Starts a background download of either the given absolute URL or, for an empty argument, the
    /// current base URL plus "&amp;time=" and the current tick count, so repeated fetches of the
    /// first page differ.
    /// </summary>
    public void FetchPage(string sTemp) 
    {
      try
      {
        var sUrl = string.Empty;
        if (!string.IsNullOrEmpty(sTemp))
        {
          sUrl = sTemp;
        }
        else
        {
          var sTemp2 = "time=" + DateTime.Now.Ticks;
          sUrl = this.sCurrentBaseUrl + "&" + sTemp2;
        }
        // RunWorkerAsync throws while the worker is still busy; the exception is logged and the
        // button and panel lines below are skipped.
        this.bgSearchVideo.RunWorkerAsync(sUrl);
        this.btnSearch.Enabled = false;
        this.ShowPnlProgress();
      }
      catch (Exception ex)
      {
        oErrorLog.Write("FetchPage", ex.Message);
      }
    }

    /// <summary>
    /// Entry point from frmMain: stores the form used for downloads, puts the query in the text box
    /// and lets timer1 start the search; an empty query only stores the form.
    /// </summary>
    public void SearchVideo(string sUrl, frmMain oTempfrmMain)
    {
      try
      {
        var sTemp = string.Empty;
        this.ofrmMain = oTempfrmMain;
        sTemp = sUrl;
        if (!string.IsNullOrEmpty(sTemp))
        {
          this.textBox1.Text = sTemp;
          this.timer1.Enabled = true;
        }
      }
      catch (Exception ex)
      {
        oErrorLog.Write("SearchVideo", ex.Message);
      }
    }
    
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Fires every 1000 ms while enabled; it disables itself before searching, so one SearchVideo
    /// call leads to one search.
    /// </summary>
    private void timer1_Tick(object sender, EventArgs e)
    {
      try
      {
        if (Program.bGoogleUrlFetched)
        {
          this.timer1.Enabled = false;
          this.StartNewSearch();
        }
      }
      catch (Exception ex)
      {
        oErrorLog.Write("timer1_Tick", ex.Message);
      }
    }

    private void btnSearch_Click(object sender, EventArgs e)
    {
      try
      {
        this.StartNewSearch();
      }
      catch (Exception ex)
      {
        oErrorLog.Write("btnSearch_Click", ex.Message);
      }
    }

    /// <summary>
    /// A user close only hides the dialog, keeping the form and its state for reuse; closes for
    /// other reasons go ahead normally.
    /// </summary>
    private void frmSearchVideo_FormClosing(object sender, FormClosingEventArgs e)
    {
      try
      {
        if (e.CloseReason == CloseReason.UserClosing)
        {
          e.Cancel = true;
          this.Visible = false;
        }
      }
      catch (Exception ex)
      {
        oErrorLog.Write("frmSearchVideo_FormClosing", ex.Message);
      }
    }

    /// <summary>
    /// One pager entry: the label shown and the absolute link, which is empty when the href was
    /// rejected.
    /// </summary>
    struct NavItem
    {
      public string NavItemText;
      public string NavLinkText;
      public string NavClassName;
    }

    /// <summary>
    /// One parsed result; WriteNewDocument uses Title, Url, Duration, ImageData and VideoId.
    /// </summary>
    struct VideoInfo
    {
      public string Title;
      public string Url;
      public string DateAuthor;
      public string Description;
      public string Duration;
      public string ImageData;
      public string VideoId;
    }

    /// <summary>
    /// The progress panel is shown from the start, covering the result area until the first fetch
    /// finishes.
    /// </summary>
    private void frmSearchVideo_Load(object sender, EventArgs e)
    {
      try
      {
        this.ShowPnlProgress();
      }
      catch (Exception ex)
      {
        oErrorLog.Write("frmSearchVideo_Load", ex.Message);
      }
    }

    /// <summary>
    /// Runs on the worker thread and only downloads; exceptions are caught and logged here, so a
    /// failed download reaches RunWorkerCompleted with a null Result.
    /// </summary>
    private void bgSearchVideo_DoWork(object sender, DoWorkEventArgs e)
    {
      try
      {
        var sTemp = string.Empty;
        if (e.Argument != null)
        {
          sTemp = Convert.ToString(e.Argument);
        }
        if (!string.IsNullOrEmpty(sTemp))
        {
          e.Result = Program.GetStringFromUrl((string)e.Argument, "");
        }
      }
      catch (Exception ex)
      {
        oErrorLog.Write("bgSearchVideo_DoWork", ex.Message);
      }
    }

    /// <summary>
    /// Runs back on the UI thread; an empty or null result only restores the idle state and leaves
    /// the previous results page in place.
    /// </summary>
    private void bgSearchVideo_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
      try
      {
        var sTemp = string.Empty;
        if (e.Result != null)
        {
          sTemp = Convert.ToString(e.Result);
        }
        if (!string.IsNullOrEmpty(sTemp))
        {
          this.ParseDocument(sTemp, this.webBrowser1);
        }
        else
        {
          this.btnSearch.Enabled = true;
          this.pnlProgress.Visible = false;
        }
      }
      catch (Exception ex)
      {
        oErrorLog.Write("bgSearchVideo_RunWorkerCompleted", ex.Message);
      }
    }

    private void pnlProgress_Resize(object sender, EventArgs e)
    {
      try
      {
        // Centres the progress box in the panel; for a 658 by 480 panel and a 641 by 100 box this
        // gives (8, 190) with integer division.
        var i = (this.pnlProgress.Width - this.pProgressContainer.Width) / 2;
        var j = (this.pnlProgress.Height - this.pProgressContainer.Height) / 2;
        this.pProgressContainer.Location = new Point(i, j);
        // Also centres webBrowser3 vertically beside webBrowser2; with heights 469 and 620, k is
        // -75 and is clamped to 0, so both tops line up.
        var k = (this.webBrowser2.Height - this.webBrowser3.Height) / 2;
        if (k < 0)
        {
          k = 0;
        }
        this.webBrowser3.Top = this.webBrowser2.Top + k;
      }
      catch (Exception ex)
      {
        oErrorLog.Write("pnlProgress_Resize", ex.Message);
      }
    }

    private void btnDownload_Click(object sender, EventArgs e)
    {
      try
      {
        // The watch URL stored by oNewElementPlayNowClick is read back from the button's Tag; the
        // panel closes only when frmMain accepts the download.
        if (this.ofrmMain.StartDownload(Convert.ToString(this.btnDownload.Tag))) 
        {
          this.HidePlayNowPanel();
        }
      }
      catch (Exception ex)
      {
        oErrorLog.Write("btnDownload_Click", ex.Message);
      }
    }

    /// <summary>
    /// Navigating wbPlayNow to a blank page stops the embedded player before the panel is hidden.
    /// </summary>
    private void HidePlayNowPanel() 
    {
      try
      {
        this.wbPlayNow.Navigate("about:blank");
        this.pnlViewNow.Visible = false;
      }
      catch (Exception ex)
      {
        oErrorLog.Write("ShowHidePlayNowPanel", ex.Message);
      }
    }

    private void btnBack_Click(object sender, EventArgs e)
    {
      try
      {
        this.HidePlayNowPanel();
      }
      catch (Exception ex)
      {
        oErrorLog.Write("btnBack_Click", ex.Message);
      }
    }

    /// <summary>
    /// BringToFront puts the panel above the results browsers, which are added to the form's
    /// controls first.
    /// </summary>
    private void ShowPnlProgress()
    {
      try
      {
        this.pnlProgress.Visible = true;
        this.pnlProgress.BringToFront();
      }
      catch (Exception ex)
      {
        oErrorLog.Write("ShowPnlProgress", ex.Message);
      }
    }

  }
}
