/*
 * Reads a video page, extracts its embedded player-response JSON and turns it into rows of stream
 * URLs in the DataTables carried by the thread argument. When decoding fails it is retried with
 * quote escaping, double HTML decoding and narrower regex captures. Live streams and HLS manifests
 * go to StartDownloadYoutubeLive and a DASH manifest to DownloadFromDashMpdManifest. Otherwise
 * each formats and adaptiveFormats entry becomes two URLs, one with the signature as received and
 * one with it transformed, written to the main and alternate tables. Title, subtitle URLs,
 * manifest and script paths, post config and playability errors are stored in instance fields.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Threading;

namespace YouTubeDownloader
{
    public partial class VideoDownloader
    {
        /// <summary>
        /// The object parameter matches the ParameterizedThreadStart signature. The argument must
        /// be a TempDataForThread or the first cast throws. Nothing is returned: results land in
        /// the argument's four tables (oTable, oAlternateTable, oAudioTable, oAlternateAudioTable)
        /// and in instance fields such as m_VideoTitle, sM3u8LivePath and oErrorObj.
        /// </summary>
        private void GetUrlfromYoutubeThread(object objArguments)
		{
			TempDataForThread arguments = (TempDataForThread)objArguments;
			string source = GetStringFromUrl(arguments.sUrl, arguments.sUserAgent);
			// An empty or failed page download ends the method here, leaving every table and field
			// untouched.
			if (string.IsNullOrEmpty(source)) return;
			Match match = null;
			if (match == null || string.IsNullOrEmpty(match.Value))
			{
				// The lazy capture starts after the first brace that follows
				// "ytInitialPlayerResponse", where any number of spaces may surround the equals
				// sign, and stops at the first "};" after it. Group 1 therefore holds the object
				// body without its outer braces, which are added back before each decode attempt
				// below.
				match = Regex.Match(strSource, @"ytInitialPlayerResponse[ ]{0,}=[ ]{0,}\{(.*?)\};", RegexOptions.IgnoreCase);
			}
			// The pattern has one capture group, so Groups.Count is above one whenever it matched.
			// Without a match the method does nothing more.
			if (match != null && !string.IsNullOrEmpty(match.Value) && match.Groups.Count > 1)
			{
				string sContentCheck = match.Groups[1].Value;
				// The captured body is wrapped in braces again before decoding. A null Hashtable
				// is treated as a failed parse and triggers the repair attempts that follow, each
				// one tried only if the previous one also produced null.
				Hashtable hasTable = (Hashtable)cJson.JsonDecode("{" + sContentCheck + "}");
				// Despite its name, this holds the quote-escaped copy of the captured text and is
				// used only by the first repair attempt.
				string sAlternateNormalSigURL = string.Empty;
				if (hasTable == null)
				{
					StringBuilder sb = new StringBuilder();
					// Inserts a backslash after every character with code 130 or above that is
					// directly followed by a double quote, so that quote is read as part of the
					// string. Example: for the text é" the 'é' (code 233) is appended, then a
					// backslash, then the quote on the next pass, giving é\".
					for (int i = 0; i < sContentCheck.Length; i++)
					{
						char chrCurr = sContentCheck[i];
						sb.Append(sContentCheck[i]);
						if (chrCurr >= (char)130 && sContentCheck.Length > (i + 1) && sContentCheck[i + 1] == '"')
						{
							sb.Append('\\');
						}
					}
					sAlternateNormalSigURL = sb.ToString();
					hasTable = (Hashtable)cJson.JsonDecode("{" + sAlternateNormalSigURL + "}");
				}
				if (hasTable == null)
				{
					// Decodes HTML entities twice so that doubly encoded text also becomes plain
					// JSON. For example, &amp;quot; becomes &quot; after the first pass and a
					// double-quote character after the second.
					string sAlternateDecoded = HttpUtility.HtmlDecode(sContentCheck);
					sAlternateDecoded = HttpUtility.HtmlDecode(sAlternateDecoded);

					hasTable = (Hashtable)cJson.JsonDecode("{" + sAlternateDecoded + "}");
				}
				if (hasTable == null)
				{
					// Searches the page for the streamingData object alone, lazily up to the first
					// "}]}", and wraps it in braces so the result still has a top-level
					// streamingData key. On this path videoDetails, captions and playabilityStatus
					// are not available, so the title and live checks below are skipped.
					match = Regex.Match(strSource, "\"streamingData\":{.*?}]}", RegexOptions.IgnoreCase);
					if (match != null && !string.IsNullOrEmpty(match.Value))
					{
						string sMatch = match.Value;
						hasTable = (Hashtable)cJson.JsonDecode("{" + sMatch + "}");
						if (hasTable == null)
						{
							string sFormats = string.Empty;
							string sAdaptiveFormats = string.Empty;

							// If even that capture fails to decode, the formats and
							// adaptiveFormats arrays are captured separately, each lazily up to
							// its first closing bracket.
							match = Regex.Match(strSource, "\"formats\":\\[.*?\\]", RegexOptions.IgnoreCase);
							if (match != null && !string.IsNullOrEmpty(match.Value))
							{
								sFormats = match.Value;
							}
							match = Regex.Match(strSource, "\"adaptiveFormats\":\\[.*?\\]", RegexOptions.IgnoreCase);
							if (match != null && !string.IsNullOrEmpty(match.Value))
							{
								sAdaptiveFormats = match.Value;
							}
							string sMixedFormats = string.Empty;
							// Joins whichever arrays were found and adds a comma only when formats
							// was non-empty. Example: formats [A] and adaptiveFormats [B] give
							// "formats":[A],"adaptiveFormats":[B], while adaptiveFormats alone
							// gives just that member with no leading comma.
							if (!string.IsNullOrEmpty(sFormats) || !string.IsNullOrEmpty(sAdaptiveFormats))
							{
								sMixedFormats += sFormats;
								if (!string.IsNullOrEmpty(sMixedFormats))
								{
									sMixedFormats += ",";
								}
								sMixedFormats += sAdaptiveFormats;
							}
							if (!string.IsNullOrEmpty(sMixedFormats))
							{
								// Wrapping the joined members as {"streamingData":{...}} gives the
								// same shape the normal path produces, so the code below reads
								// either one unchanged.
								sMixedFormats = "{\"streamingData\":{" + sMixedFormats + "}}";
								hasTable = (Hashtable)cJson.JsonDecode(sMixedFormats);
							}
						}
					}
				}
				// All further work needs a decoded table. If every attempt failed, the method ends
				// without setting any field.
				if (hasTable != null)
				{
					if (hasTable.ContainsKey("videoDetails") && hasTable["videoDetails"] != null)
					{
						// videoDetails supplies the title, the live flag and the video id. When
						// the whole block is absent, the title and live state from before this
						// call are kept.
						Hashtable hashVideoDetails = (Hashtable)hasTable["videoDetails"];
						string sVideoId = string.Empty;
						if (hashVideoDetails.ContainsKey("title") && hashVideoDetails["title"] != null)
						{
							string sTitle = (string)hashVideoDetails["title"];
							if (!string.IsNullOrEmpty(sTitle))
							{
								// The title's characters are turned into bytes with
								// Encoding.Default and read back as UTF-8, then passed through
								// DecodedUrl and HTML decoding. A title made only of ASCII
								// characters comes through this round trip unchanged.
								byte[] arrByte = Encoding.Default.GetBytes(sTitle);
								sTitle = Encoding.UTF8.GetString(arrByte);
								sTitle = DecodedUrl(sTitle);
								sTitle = HttpUtility.HtmlDecode(sTitle);
								// Pipes are removed and the result is trimmed. A title equal to
								// "youtube" in any letter case becomes an empty string, and
								// m_VideoTitle is assigned even then.
								sTitle = sTitle.Replace("|", string.Empty);
								sTitle = sTitle.Trim();
								if (sTitle.ToLower() == "youtube")
								{
									sTitle = string.Empty;
								}
							}
							m_VideoTitle = sTitle;
						}
						// The video id is read only when isLive is present, so sVideoId stays
						// empty for pages without that key. Without isLive, m_IsLiveStream keeps
						// its value from before this call.
						if (hashVideoDetails.ContainsKey("isLive") && hashVideoDetails["isLive"] != null)
						{
							m_IsLiveStream = Convert.ToBoolean(hashVideoDetails["isLive"]);
							if (hashVideoDetails.ContainsKey("videoId") && hashVideoDetails["videoId"] != null)
							{
								sVideoId = Convert.ToString(hashVideoDetails["videoId"]);
							}
						}
						// A live stream never reaches the format tables. The HLS manifest URL, if
						// any, goes into sM3u8LivePath, the streamingData table is emptied, and
						// control passes to StartDownloadYoutubeLive with the page text and video
						// id before returning.
						if (m_IsLiveStream)
						{
							if (hasTable.ContainsKey("streamingData") && hasTable["streamingData"] != null)
							{
								Hashtable hashStreamingData = (Hashtable)hasTable["streamingData"];
								if (hashStreamingData.ContainsKey("hlsManifestUrl") && hashStreamingData["hlsManifestUrl"] != null)
								{
									sM3u8LivePath = Convert.ToString(hashStreamingData["hlsManifestUrl"]);							
								}
								hashStreamingData.Clear();
								hashStreamingData = null;
							}
							StartDownloadYoutubeLive(strSource, sVideoId);								
							return;
						}
					}
					// Subtitle collection runs only when Program.bRegistered is set and a language
					// selection exists. The empty catch keeps a malformed caption block, such as
					// an element that is not a Hashtable, from stopping stream extraction.
					try
					{
						if (Program.bRegistered && !string.IsNullOrEmpty(sSelectedSubLang) && hasTable.ContainsKey("captions") && hasTable["captions"] != null)
						{
							// A trailing comma is appended, and the match below is a plain
							// substring test against this string. Example: a selection of "EN,fr"
							// becomes "en,fr,", so tracks with languageCode "en" or "FR" match and
							// "de" does not.
							string sSelectedSubtitles = sSelectedSubLang.ToLower() + ",";					
							// A new dictionary replaces any earlier one each time this block runs,
							// so only the current page's tracks are kept.
							oDictSubtitleWiseUrl = new Dictionary<string, string>();
							Hashtable hashCaptions = (Hashtable)hasTable["captions"];
							if (hashCaptions.ContainsKey("playerCaptionsTracklistRenderer") && hashCaptions["playerCaptionsTracklistRenderer"] != null)
							{
								Hashtable hashPlayerCaptionsTrackListRenderer = (Hashtable)hashCaptions["playerCaptionsTracklistRenderer"];
								if (hashPlayerCaptionsTrackListRenderer.ContainsKey("captionTracks") && hashPlayerCaptionsTrackListRenderer["captionTracks"] != null)
								{
									ArrayList arrCaptionTracks = (ArrayList)hashPlayerCaptionsTrackListRenderer["captionTracks"];
									for (int count = 0; count < arrCaptionTracks.Count; count++)
									{
										Hashtable hashCaptionTrack = (Hashtable)arrCaptionTracks[count];
										if (hashCaptionTrack.ContainsKey("languageCode") && hashCaptionTrack["languageCode"] != null)
										{
											string sLanguageCode = (string)hashCaptionTrack["languageCode"];
											if (!string.IsNullOrEmpty(sLanguageCode))
											{
												sLanguageCode = sLanguageCode.ToLower();
											}
											// The language code is lowercased before the test so
											// the match ignores case on both sides. The same
											// lowercased code becomes the dictionary key.
											if (sSelectedSubtitles.Contains(sLanguageCode))
											{
												if (hashCaptionTrack.ContainsKey("baseUrl") && hashCaptionTrack["baseUrl"] != null)
												{
													string sBaseUrl = (string)hashCaptionTrack["baseUrl"];
													// When several tracks share a language code, the
													// first track's baseUrl is kept and later ones are
													// ignored.
													if (!oDictSubtitleWiseUrl.ContainsKey(sLanguageCode))
													{
														oDictSubtitleWiseUrl.Add(sLanguageCode, sBaseUrl);
													}
												}
											}
										}
									}
								}
							}
						}
					}
					catch (Exception)
					{
					}
					// Walks playerConfig, then mediaCommonConfig, then
					// mediaUstreamerRequestConfig. sPostConfigData is written only when every
					// level exists; otherwise it keeps its previous value.
					if (hasTable.ContainsKey("playerConfig") && hasTable["playerConfig"] != null)
					{
						Hashtable hashPlayerConfig = (Hashtable)hasTable["playerConfig"];
						if (hashPlayerConfig.ContainsKey("mediaCommonConfig") && hashPlayerConfig["mediaCommonConfig"] != null)
						{
							Hashtable hashMediaCommonConfig = (Hashtable)hashPlayerConfig["mediaCommonConfig"];
							if (hashMediaCommonConfig.ContainsKey("mediaUstreamerRequestConfig") && hashMediaCommonConfig["mediaUstreamerRequestConfig"] != null)
							{
								Hashtable hashMediaUstreamerRequestConfig = (Hashtable)hashMediaCommonConfig["mediaUstreamerRequestConfig"];
								if (hashMediaUstreamerRequestConfig.ContainsKey("videoPlaybackUstreamerConfig") && hashMediaUstreamerRequestConfig["videoPlaybackUstreamerConfig"] != null)
								{
									sPostConfigData = Convert.ToString(hashMediaUstreamerRequestConfig["videoPlaybackUstreamerConfig"]);
								}
							}
						}
					}

					// streamingData is the only branch that produces rows. The playabilityStatus
					// error handling further down runs only when streamingData is missing.
					if (hasTable.ContainsKey("streamingData") && hasTable["streamingData"] != null)
					{
						Hashtable hashStreamingData = (Hashtable)hasTable["streamingData"];
						// sM3u8LivePath is reset to empty when no HLS manifest is present, so a
						// value left from an earlier page cannot send this page down the live
						// path.
						if (hashStreamingData.ContainsKey("hlsManifestUrl") && hashStreamingData["hlsManifestUrl"] != null)
						{
							sM3u8LivePath = Convert.ToString(hashStreamingData["hlsManifestUrl"]);
						}
						else
						{
							sM3u8LivePath = string.Empty;
						}
						// A page that is not marked live but still carries an HLS manifest is
						// downloaded the same way as a live one, and bDownloadLikeLive marks that
						// case. The video id is read again here because the earlier read depended
						// on isLive being present.
						if (!string.IsNullOrEmpty(sM3u8LivePath))
						{
							hashStreamingData.Clear();
							hashStreamingData = null;
							string sTempVideoId = string.Empty;
							if (hasTable.ContainsKey("videoDetails") && hasTable["videoDetails"] != null)
							{
								Hashtable hashVideoDetails = (Hashtable)hasTable["videoDetails"];
								if (hashVideoDetails.ContainsKey("videoId") && hashVideoDetails["videoId"] != null)
								{
									sTempVideoId = Convert.ToString(hashVideoDetails["videoId"]);
								}
							}
							bDownloadLikeLive = true;
							StartDownloadYoutubeLive(strSource, sTempVideoId);					
							return;
						}

						// With a DASH manifest, DownloadFromDashMpdManifest is tried first. When
						// nMpdDashFailedCount has reached 2, the rows in both DASH tables are
						// discarded. If either table still has rows, the method returns here and
						// skips the format loops and the Clear calls at the end.
						if (hashStreamingData.ContainsKey("dashManifestUrl") && hashStreamingData["dashManifestUrl"] != null)
						{
							string sDashManifestUrl = Convert.ToString(hashStreamingData["dashManifestUrl"]);							
							DownloadFromDashMpdManifest(sDashManifestUrl);
							if (nMpdDashFailedCount >= 2)
							{
								if (oDashmpdTable != null && oDashmpdTable.Rows.Count > 0)
								{
									oDashmpdTable.Rows.Clear();
								}
								if (oDashmpdAudioTable != null && oDashmpdAudioTable.Rows.Count > 0)
								{
									oDashmpdAudioTable.Rows.Clear();
								}
							}
							if (oDashmpdTable.Rows.Count > 0 || oDashmpdAudioTable.Rows.Count > 0)
							{
								return;
							}
						}
						// The player script path comes from assets.js when present; otherwise the
						// fallback below searches the raw page. sJsFilePath is an instance field,
						// so a value from an earlier call is kept and the fallback is skipped.
						if (hasTable.ContainsKey("assets") && hasTable["assets"] != null)
						{
							Hashtable hashAssets = (Hashtable)hasTable["assets"];
							if (hashAssets.ContainsKey("js") && hashAssets["js"] != null)
							{
								sJsFilePath = Convert.ToString(hashAssets["js"]);								
							}
							hashAssets = null;
						}
						if (string.IsNullOrEmpty(sJsFilePath))
						{
							//"PLAYER_JS_URL":"\\/s\\/player\\/ffb0ac3a\\/player_ias.vflset\\/en_US\\/base.js"
							string sJsMatchPattern = "\"PLAYER_JS_URL\":\"(.*?)\"";
							// The captured value is JSON-escaped text. Regex.Unescape turns each
							// backslash-escaped character back into the character itself, so \/
							// becomes /.
							Match matchJs = Regex.Match(strSource, sJsMatchPattern, RegexOptions.IgnoreCase);
							if (matchJs != null && !string.IsNullOrEmpty(matchJs.Value) && matchJs.Groups.Count > 1)
							{
								sJsFilePath = matchJs.Groups[1].Value;
								if (!string.IsNullOrEmpty(sJsFilePath))
								{
									sJsFilePath = Regex.Unescape(sJsFilePath);
								}
							}
						}
						// InitDecode runs with the script path only while bInitDecodeCalled is
						// false, and it runs before either loop below. In both loops, GetSign and
						// GetSignN are applied to cipher signatures only when sJsFilePath is
						// non-empty.
						if (!bInitDecodeCalled && !string.IsNullOrEmpty(sJsFilePath))
						{							
							InitDecode(sJsFilePath);
						}
						// Muxed formats: each entry yields at most one row in oTable and one in
						// oAlternateTable. An entry without "video" in its mimeType, or whose
						// height gives a label missing from oResolutionValue, produces nothing.
						if (hashStreamingData.ContainsKey("formats") && hashStreamingData["formats"] != null)
						{
							ArrayList arrFormat = (ArrayList)hashStreamingData["formats"];
							for (int count = 0; count < arrFormat.Count; count++)
							{
								Hashtable hashFormat = (Hashtable)arrFormat[count];
								string url = string.Empty;
								string sHeight = string.Empty;
								string sMimeType = string.Empty;
								string sResolution = string.Empty;
								string sItag = string.Empty;
								double nDurationInSec = 0;
								string sDuration = string.Empty;
								string sNormalSigUrl = string.Empty;
								int nHeight = 0;
								if (hashFormat.ContainsKey("url") && hashFormat["url"] != null)
								{
									url = Convert.ToString(hashFormat["url"]);
								}
								if (hashFormat.ContainsKey("height") && hashFormat["height"] != null)
								{
									sHeight = Convert.ToString(hashFormat["height"]);
								}
								if (hashFormat.ContainsKey("mimeType") && hashFormat["mimeType"] != null)
								{
									sMimeType = Convert.ToString(hashFormat["mimeType"]);
								}
								// A missing height leaves nHeight at 0, which maps to an empty
								// label and so to no row.
								if (!string.IsNullOrEmpty(sHeight))
								{
									nHeight = Convert.ToInt32(sHeight);
								}
								// Heights map to labels by strict lower bounds. For example, 1080
								// is not above 1080 and becomes "hd1080"; 1081 to 1440 become
								// "highres"; 1441 to 2160 become "4k"; only heights above 2160
								// become "8k". Likewise 720 gives "hd720" and 360 gives "medium".
								if (nHeight > 2160)
								{
									sResolution = "8k";
								}
								else if (nHeight > 1440)
								{
									sResolution = "4k";
								}
								else if (nHeight > 1080)
								{
									sResolution = "highres";
								}
								else if (nHeight > 720)
								{
									sResolution = "hd1080";
								}
								else if (nHeight > 480)
								{
									sResolution = "hd720";
								}
								else if (nHeight > 360)
								{
									sResolution = "large";
								}
								else if (nHeight > 240)
								{
									sResolution = "medium";
								}
								else if (nHeight > 0)
								{
									sResolution = "small";
								}
								else
								{
									sResolution = string.Empty;
								}
								string sTempStreamUrl = string.Empty;
								// Only an entry with no direct url but with a signatureCipher is
								// rebuilt. Duration and itag are read only in that case, and an
								// entry that has a url keeps it untouched.
								if (string.IsNullOrEmpty(url)
									&& hashFormat.ContainsKey("signatureCipher") && hashFormat["signatureCipher"] != null)
								{
									sTempStreamUrl = Convert.ToString(hashFormat["signatureCipher"]);

									if (hashFormat.ContainsKey("approxDurationMs") && hashFormat["approxDurationMs"] != null)
									{
										sDuration = Convert.ToString(hashFormat["approxDurationMs"]);
										if (!string.IsNullOrEmpty(sDuration))
										{
											string sTempDuration = sDuration;
											try
											{
												nDurationInSec = Convert.ToDouble(sTempDuration);
											}
											catch (Exception)
											{
												if (sTempDuration.Contains(".") && Thread.CurrentThread.CurrentCulture.NumberFormat.CurrencyDecimalSeparator != ".")
												{
													if (sTempDuration.Contains(","))
													{
														sTempDuration = sTempDuration.Replace(sTempDuration, "");
													}
													sTempDuration = sTempDuration.Replace(".", Thread.CurrentThread.CurrentCulture.NumberFormat.CurrencyDecimalSeparator);
												}
												if (!string.IsNullOrEmpty(sTempDuration))
												{
													nDurationInSec = Convert.ToDouble(sTempDuration);
												}
											}
											// A zero, negative or emptied duration skips the whole
											// entry with continue, so no row is added for it.
											if (nDurationInSec <= 0)
											{
												continue;
											}
											// Splits the milliseconds into whole seconds and a
											// three-digit fraction. Example: 212345 gives nSec_ms
											// 345, then 212000 / 1000 gives 212, so
											// "&dur=212.345". With padding, 212007 gives "212.007"
											// and 212045 gives "212.045".
											int nSec_ms = (int)(nDurationInSec % 1000);
											nDurationInSec -= nSec_ms;
											int nSec = (int)(nDurationInSec / 1000);

											string sZero = string.Empty;
											if (nSec_ms < 10)
											{
												sZero = "00";
											}
											else if (nSec_ms < 100)
											{
												sZero = "0";
											}
											sDuration = "&dur=" + nSec.ToString() + "." + sZero + nSec_ms.ToString();
										}
									}
									if (hashFormat.ContainsKey("itag") && hashFormat["itag"] != null)
									{
										sItag = Convert.ToString(hashFormat["itag"]);
									}
								}
								// The cipher is a query string, and splitting on both & and ?
								// separates its parameters. Keys are lowercased, and the first
								// occurrence of a key wins because later duplicates fail the
								// ContainsKey test.
								if (!string.IsNullOrEmpty(sTempStreamUrl))
								{
									Dictionary<string, string> dictUrl = new Dictionary<string, string>();
									foreach (string sPartUrl in sTempStreamUrl.Split(new string[] { "&", "?" }, StringSplitOptions.None))
									{
										if (!string.IsNullOrEmpty(sPartUrl))
										{
											// arrUrlParts always has two slots, so the Length test
											// below always passes. A part with no '=' leaves both
											// slots null and is then dropped by the empty-key
											// check.
											string[] arrUrlParts = new string[2];
											int nIndex = sPartUrl.IndexOf("=");
											if (nIndex != -1)
											{
												string sKey = sPartUrl.Substring(0, nIndex);
												string sValue = string.Empty;
												if (sPartUrl.Length > nIndex + 1)
												{
													sValue = sPartUrl.Substring(nIndex + 1);
												}
												arrUrlParts[0] = sKey;
												arrUrlParts[1] = sValue;
											}
											if (arrUrlParts.Length > 1)
											{
												string sKey = arrUrlParts[0];
												string sValue = arrUrlParts[1];
												if (!string.IsNullOrEmpty(sKey))
												{
													sKey = sKey.ToLower();
													if (sKey == "url" || sKey == "conn")
													{
														foreach (string sPart2ndUrl in HttpUtility.UrlDecode(sPartUrl).Split(new string[] { "&", "?" }, StringSplitOptions.None))
														{
															if (!string.IsNullOrEmpty(sPart2ndUrl))
															{
																string[] arrUrlParts2 = new string[2];
																int nNextIndex = sPart2ndUrl.IndexOf("=");
																if (nNextIndex != -1)
																{
																	string sKey1 = sPart2ndUrl.Substring(0, nNextIndex);
																	string sValue1 = string.Empty;
																	if (sPart2ndUrl.Length > nNextIndex + 1)
																	{
																		sValue1 = sPart2ndUrl.Substring(nNextIndex + 1);
																	}
																	arrUrlParts2[0] = sKey1;
																	arrUrlParts2[1] = sValue1;

																	string sKey2ndUrl = arrUrlParts2[0];
																	string sValue2ndUrl = arrUrlParts2[1];
																	if (!string.IsNullOrEmpty(sKey2ndUrl))
																	{
																		sKey2ndUrl = sKey2ndUrl.ToLower();
																	}
																	// Inner parameters follow the same first-wins rule,
																	// so a key that appeared earlier in the cipher keeps
																	// its earlier value.
																	if (!dictUrl.ContainsKey(sKey2ndUrl))
																	{
																		dictUrl.Add(sKey2ndUrl, sValue2ndUrl);
																	}
																}
															}
														}
													}
													else
													{
														if (!dictUrl.ContainsKey(sKey))
														{
															// Every other parameter is stored with its value
															// URL-decoded once.
															dictUrl.Add(sKey, HttpUtility.UrlDecode(sValue));
														}
													}
												}
											}
										}
									}

									List<string> arrAdditionalKeys = new List<string>();
									string sBaseUrl = string.Empty;
									// The base address comes from url, or else from conn with
									// "rtmpe" replaced by "http". With neither present the base
									// stays empty and no "?" is added.
									if (dictUrl.ContainsKey("url") && dictUrl["url"] != null && dictUrl["url"] != "")
									{
										sBaseUrl = dictUrl["url"];
									}
									if (string.IsNullOrEmpty(sBaseUrl))
									{
										if (dictUrl.ContainsKey("conn") && dictUrl["conn"] != null && dictUrl["conn"] != "")
										{
											sBaseUrl = dictUrl["conn"];
										}
										sBaseUrl = sBaseUrl.Replace("rtmpe", "http");
									}
									if (!string.IsNullOrEmpty(sBaseUrl))
									{
										// The "?" lets every parameter be appended as an
										// "&name=value" fragment; the resulting "?&" is repaired
										// after assembly.
										sBaseUrl += "?";
									}

									// Each known parameter below follows one pattern: it is taken
									// from dictUrl only when non-empty and turned into an
									// "&name=value" fragment, or else it stays empty and adds
									// nothing. The order of these blocks has no effect; only the
									// order of the final concatenation shapes the URL.
									string sTempAlgorithm = string.Empty;
									if (dictUrl.ContainsKey("algorithm") && dictUrl["algorithm"] != null && dictUrl["algorithm"] != "")
									{
										sTempAlgorithm = dictUrl["algorithm"];
									}
									if (!string.IsNullOrEmpty(sTempAlgorithm))
									{
										sTempAlgorithm = "&algorithm=" + sTempAlgorithm;
									}
									string sTempALR = string.Empty;
									if (dictUrl.ContainsKey("alr") && dictUrl["alr"] != null && dictUrl["alr"] != "")
									{
										sTempALR = dictUrl["alr"];
									}
									if (!string.IsNullOrEmpty(sTempALR))
									{
										sTempALR = "&alr=" + sTempALR;
									}
									string sTempBURST = string.Empty;
									if (dictUrl.ContainsKey("burst") && dictUrl["burst"] != null && dictUrl["burst"] != "")
									{
										sTempBURST = dictUrl["burst"];
									}
									if (!string.IsNullOrEmpty(sTempBURST))
									{
										sTempBURST = "&burst=" + sTempBURST;
									}

									string sTempCLEN = string.Empty;
									if (dictUrl.ContainsKey("clen") && dictUrl["clen"] != null && dictUrl["clen"] != "")
									{
										sTempCLEN = dictUrl["clen"];
									}
									if (!string.IsNullOrEmpty(sTempCLEN))
									{
										sTempCLEN = "&clen=" + sTempCLEN;
									}

									string sTempCPN = string.Empty;
									if (dictUrl.ContainsKey("cpn") && dictUrl["cpn"] != null && dictUrl["cpn"] != "")
									{
										sTempCPN = dictUrl["cpn"];
									}
									if (!string.IsNullOrEmpty(sTempCPN))
									{
										sTempCPN = "&cpn=" + sTempCPN;
									}

									string sTempExpire = string.Empty;
									if (dictUrl.ContainsKey("expire") && dictUrl["expire"] != null && dictUrl["expire"] != "")
									{
										sTempExpire = dictUrl["expire"];
									}
									if (!string.IsNullOrEmpty(sTempExpire))
									{
										sTempExpire = "&expire=" + sTempExpire;
									}

									string sTempFactor = string.Empty;
									if (dictUrl.ContainsKey("factor") && dictUrl["factor"] != null && dictUrl["factor"] != "")
									{
										sTempFactor = dictUrl["factor"];
									}
									if (!string.IsNullOrEmpty(sTempFactor))
									{
										sTempFactor = "&factor=" + sTempFactor;
									}

									string sTempFEXP = string.Empty;
									if (dictUrl.ContainsKey("fexp") && dictUrl["fexp"] != null && dictUrl["fexp"] != "")
									{
										sTempFEXP = dictUrl["fexp"];
									}
									if (!string.IsNullOrEmpty(sTempFEXP))
									{
										sTempFEXP = "&fexp=" + sTempFEXP;
									}

									string sTempGIR = string.Empty;
									if (dictUrl.ContainsKey("gir") && dictUrl["gir"] != null && dictUrl["gir"] != "")
									{
										sTempGIR = dictUrl["gir"];
									}
									if (!string.IsNullOrEmpty(sTempGIR))
									{
										sTempGIR = "&gir=" + sTempGIR;
									}

									string sTemGCR = string.Empty;
									if (dictUrl.ContainsKey("gcr") && dictUrl["gcr"] != null && dictUrl["gcr"] != "")
									{
										sTemGCR = dictUrl["gcr"];
									}
									if (!string.IsNullOrEmpty(sTemGCR))
									{
										sTemGCR = "&gcr=" + sTemGCR;
									}

									string sTempID = string.Empty;
									if (dictUrl.ContainsKey("id") && dictUrl["id"] != null && dictUrl["id"] != "")
									{
										sTempID = dictUrl["id"];
									}
									if (!string.IsNullOrEmpty(sTempID))
									{
										sTempID = "&id=" + sTempID;
									}

									string sTempIP = string.Empty;
									if (dictUrl.ContainsKey("ip") && dictUrl["ip"] != null && dictUrl["ip"] != "")
									{
										sTempIP = dictUrl["ip"];
									}
									if (!string.IsNullOrEmpty(sTempIP))
									{
										sTempIP = "&ip=" + sTempIP;
									}

									string sTempIPBITS = string.Empty;
									if (dictUrl.ContainsKey("ipbits") && dictUrl["ipbits"] != null && dictUrl["ipbits"] != "")
									{
										sTempIPBITS = dictUrl["ipbits"];
									}

									if (!string.IsNullOrEmpty(sTempIPBITS))
									{
										sTempIPBITS = "&ipbits=" + sTempIPBITS;
									}

									// sItag comes from the format entry's own itag field rather
									// than from the cipher.
									if (!string.IsNullOrEmpty(sItag))
									{
										sItag = "&itag=" + sItag;
									}

									string sTempKEEPALIVE = string.Empty;
									if (dictUrl.ContainsKey("keepalive") && dictUrl["keepalive"] != null && dictUrl["keepalive"] != "")
									{
										sTempKEEPALIVE = dictUrl["keepalive"];
									}
									if (!string.IsNullOrEmpty(sTempKEEPALIVE))
									{
										sTempKEEPALIVE = "&keepalive=" + sTempKEEPALIVE;
									}

									string sTempKEY = string.Empty;
									if (dictUrl.ContainsKey("key") && dictUrl["key"] != null && dictUrl["key"] != "")
									{
										sTempKEY = dictUrl["key"];
									}
									if (!string.IsNullOrEmpty(sTempKEY))
									{
										sTempKEY = "&key=" + sTempKEY;
									}

									string sTempLMT = string.Empty;
									if (dictUrl.ContainsKey("lmt") && dictUrl["lmt"] != null && dictUrl["lmt"] != "")
									{
										sTempLMT = dictUrl["lmt"];
									}
									if (!string.IsNullOrEmpty(sTempLMT))
									{
										sTempLMT = "&lmt=" + sTempLMT;
									}

									string sTempMS = string.Empty;
									if (dictUrl.ContainsKey("ms") && dictUrl["ms"] != null && dictUrl["ms"] != "")
									{
										sTempMS = dictUrl["ms"];
									}
									if (!string.IsNullOrEmpty(sTempMS))
									{
										sTempMS = "&ms=" + sTempMS;
									}

									string sTempMT = string.Empty;
									if (dictUrl.ContainsKey("mt") && dictUrl["mt"] != null && dictUrl["mt"] != "")
									{
										sTempMT = dictUrl["mt"];
									}
									if (!string.IsNullOrEmpty(sTempMT))
									{
										sTempMT = "&mt=" + sTempMT;
									}

									string sTempMV = string.Empty;
									if (dictUrl.ContainsKey("mv") && dictUrl["mv"] != null && dictUrl["mv"] != "")
									{
										sTempMV = dictUrl["mv"];
									}
									if (!string.IsNullOrEmpty(sTempMV))
									{
										sTempMV = "&mv=" + sTempMV;
									}

									string sTempRANGE = string.Empty;
									if (dictUrl.ContainsKey("range") && dictUrl["range"] != null && dictUrl["range"] != "")
									{
										sTempRANGE = dictUrl["range"];
									}
									if (!string.IsNullOrEmpty(sTempRANGE))
									{
										sTempRANGE = "&range=" + sTempRANGE;
									}

									string sTempRATEBYPASS = string.Empty;
									if (dictUrl.ContainsKey("ratebypass") && dictUrl["ratebypass"] != null && dictUrl["ratebypass"] != "")
									{
										sTempRATEBYPASS = dictUrl["ratebypass"];
									}
									if (!string.IsNullOrEmpty(sTempRATEBYPASS))
									{
										sTempRATEBYPASS = "&ratebypass=" + sTempRATEBYPASS;
									}

									// lsig is kept as a raw value for now. Its presence decides
									// whether the signature is sent as "sig" or "signature", and
									// it gets its own prefix only later.
									string sTempLSIG = string.Empty;
									if (dictUrl.ContainsKey("lsig") && dictUrl["lsig"] != null && dictUrl["lsig"] != "")
									{
										sTempLSIG = dictUrl["lsig"];
									}
									string sTempSIG = string.Empty;
									string sTempDecodeSIG = string.Empty;
									// The signature is taken from sig, then signature, then s, and
									// the first non-empty one wins.
									if (dictUrl.ContainsKey("sig") && dictUrl["sig"] != null && dictUrl["sig"] != "")
									{
										sTempSIG = dictUrl["sig"];
									}
									if (string.IsNullOrEmpty(sTempSIG))
									{
										if (dictUrl.ContainsKey("signature") && dictUrl["signature"] != null && dictUrl["signature"] != "")
										{
											sTempSIG = dictUrl["signature"];
										}
									}
									if (string.IsNullOrEmpty(sTempSIG))
									{
										if (dictUrl.ContainsKey("s") && dictUrl["s"] != null && dictUrl["s"] != "")
										{
											sTempSIG = dictUrl["s"];
										}
									}
									
									string sTempN = string.Empty;
									if (dictUrl.ContainsKey("n") && dictUrl["n"] != null && dictUrl["n"] != "")
									{
										sTempN = dictUrl["n"];
									}

									string sTempType = string.Empty;
									if (!string.IsNullOrEmpty(sTempType))
									{
										sTempType = sTempType.ToLower();
									}

									// Removes every occurrence of the literal text "%3D%3D", two
									// percent-encoded equals signs, before the signature is copied
									// and transformed.
									if (!string.IsNullOrEmpty(sTempSIG))
									{
										sTempSIG = sTempSIG.Replace("%3D%3D", "");
									}
									// sOriginalSig is kept so that an empty transform result can
									// fall back to the untransformed value.
									string sOriginalSig = sTempSIG;
									sTempDecodeSIG = sTempSIG;

									// With a known player script, GetSign transforms the signature
									// and GetSignN the n value. Without one, a fixed rearrangement
									// built from GetReversedString over set index ranges is chosen
									// by length, and a signature shorter than 84 characters passes
									// unchanged.
									if (!string.IsNullOrEmpty(sJsFilePath))
									{
										sTempDecodeSIG = GetSign(sTempDecodeSIG);
										sTempN = GetSignN(sTempN);
									}
									else
									{
										if (sTempDecodeSIG.Length == 84)
										{
											sTempDecodeSIG = GetReversedString(sTempDecodeSIG, 81, 66) + sTempDecodeSIG[sTempDecodeSIG.Length - 1]
											+ GetReversedString(sTempDecodeSIG, 64, 61) + sTempDecodeSIG[65]
											+ GetReversedString(sTempDecodeSIG, 59, 33) + sTempDecodeSIG[0]
											+ GetReversedString(sTempDecodeSIG, 31, 1);
										}
										else if (sTempDecodeSIG.Length > 83)
										{
											// Exactly 84 is caught by the branch above, so this
											// one sees only lengths of 85 or more. That keeps
											// index 83 and Substring(59, 24) within range.
											string sReverseSig = GetReversedString(sTempDecodeSIG, sTempDecodeSIG.Length - 1, 0);

											sTempDecodeSIG = sReverseSig[41].ToString()
											+ sReverseSig.Substring(3, 19)
											+ sReverseSig[28].ToString()
											+ sReverseSig.Substring(23, 5)
											+ sReverseSig[1].ToString()
											+ sReverseSig.Substring(29, 12)
											+ sReverseSig[2].ToString()
											+ sReverseSig.Substring(42, 16)
											+ sReverseSig[83].ToString()
											+ sReverseSig.Substring(59, 24);
										}
									}
									// An empty transform result falls back to the signature as
									// received, so sNormalSigUrl never loses its signature because
									// of a failed transform.
									if (string.IsNullOrEmpty(sTempDecodeSIG))
									{
										sTempDecodeSIG = sOriginalSig;
									}
									// Two fragments are built: sTempSIG keeps the received
									// signature for url, and sTempDecodeSIG holds the transformed
									// one for sNormalSigUrl. Both use the name "sig" when lsig is
									// present and "signature" otherwise.
									if (!string.IsNullOrEmpty(sTempSIG))
									{
										if (!string.IsNullOrEmpty(sTempLSIG))
										{
											sTempSIG = "&sig=" + sTempSIG;
										}
										else
										{
											sTempSIG = "&signature=" + sTempSIG;
										}
									}
									if (!string.IsNullOrEmpty(sTempDecodeSIG))
									{
										if (!string.IsNullOrEmpty(sTempLSIG))
										{
											sTempDecodeSIG = "&sig=" + sTempDecodeSIG;
										}
										else
										{
											sTempDecodeSIG = "&signature=" + sTempDecodeSIG;
										}
									}

									// This n value has already passed through GetSignN when a
									// script path exists, so url and sNormalSigUrl carry the same
									// n.
									if (!string.IsNullOrEmpty(sTempN))
									{
										sTempN = "&n=" + sTempN;
									}


									if (!string.IsNullOrEmpty(sTempLSIG))
									{
										sTempLSIG = "&lsig=" + sTempLSIG;
									}

									string sTempSOURCE = string.Empty;
									if (dictUrl.ContainsKey("source") && dictUrl["source"] != null && dictUrl["source"] != "")
									{
										sTempSOURCE = dictUrl["source"];
									}
									if (!string.IsNullOrEmpty(sTempSOURCE))
									{
										sTempSOURCE = "&source=" + sTempSOURCE;
									}

									string sSPARAMS = string.Empty;
									if (dictUrl.ContainsKey("sparams") && dictUrl["sparams"] != null && dictUrl["sparams"] != "")
									{
										sSPARAMS = dictUrl["sparams"];
									}
									// The raw sparams value is kept separately because the
									// prefixed copy goes into the URL, while the raw list drives
									// the extra-parameter step below.
									string sTempSPARAMS = sSPARAMS;
									if (!string.IsNullOrEmpty(sSPARAMS))
									{
										sSPARAMS = "&sparams=" + sSPARAMS;
									}

									string sLSPARAMS = string.Empty;
									if (dictUrl.ContainsKey("lsparams") && dictUrl["lsparams"] != null && dictUrl["lsparams"] != "")
									{
										sLSPARAMS = dictUrl["lsparams"];
									}
									string sTempLSPARAMS = sLSPARAMS;
									if (!string.IsNullOrEmpty(sLSPARAMS))
									{
										sLSPARAMS = "&lsparams=" + sLSPARAMS;
									}

									string sTempSVER = string.Empty;
									if (dictUrl.ContainsKey("sver") && dictUrl["sver"] != null && dictUrl["sver"] != "")
									{
										sTempSVER = dictUrl["sver"];
									}
									if (!string.IsNullOrEmpty(sTempSVER))
									{
										sTempSVER = "&sver=" + sTempSVER;
									}
									string sTempUPN = string.Empty;
									if (dictUrl.ContainsKey("upn") && dictUrl["upn"] != null && dictUrl["upn"] != "")
									{
										sTempUPN = dictUrl["upn"];
									}
									if (!string.IsNullOrEmpty(sTempUPN))
									{
										sTempUPN = "&upn=" + sTempUPN;
									}

									string sTempFR = string.Empty;
									if (dictUrl.ContainsKey("fr") && dictUrl["fr"] != null && dictUrl["fr"] != "")
									{
										sTempFR = dictUrl["fr"];
									}
									if (!string.IsNullOrEmpty(sTempFR))
									{
										sTempFR = "&fr=" + sTempFR;
									}
									// These names are the parameters already placed by the fixed
									// concatenation. dur is included because the duration fragment
									// comes from approxDurationMs, which keeps sparams from adding
									// a second copy.
									arrAdditionalKeys.Add("url");
									arrAdditionalKeys.Add("algorithm");
									arrAdditionalKeys.Add("alr");
									arrAdditionalKeys.Add("burst");
									arrAdditionalKeys.Add("clen");
									arrAdditionalKeys.Add("cpn");
									arrAdditionalKeys.Add("dur");
									arrAdditionalKeys.Add("expire");
									arrAdditionalKeys.Add("factor");
									arrAdditionalKeys.Add("fexp");
									arrAdditionalKeys.Add("gir");
									arrAdditionalKeys.Add("gcr");
									arrAdditionalKeys.Add("id");
									arrAdditionalKeys.Add("ip");
									arrAdditionalKeys.Add("ipbits");
									arrAdditionalKeys.Add("itag");
									arrAdditionalKeys.Add("keepalive");
									arrAdditionalKeys.Add("key");
									arrAdditionalKeys.Add("lmt");
									arrAdditionalKeys.Add("ms");
									arrAdditionalKeys.Add("mt");
									arrAdditionalKeys.Add("mv");
									arrAdditionalKeys.Add("range");
									arrAdditionalKeys.Add("ratebypass");
									arrAdditionalKeys.Add("sig");
									arrAdditionalKeys.Add("lsig");
									arrAdditionalKeys.Add("signature");
									arrAdditionalKeys.Add("s");
									arrAdditionalKeys.Add("source");
									arrAdditionalKeys.Add("sparams");
									arrAdditionalKeys.Add("lsparams");
									arrAdditionalKeys.Add("sver");
									arrAdditionalKeys.Add("upn");
									arrAdditionalKeys.Add("fr");
									arrAdditionalKeys.Add("n");

									List<string> arrAdditionalUrl = new List<string>();
									// init and index are never in the list, so both are always
									// processed. An absent one contributes an empty string, and
									// both are then added to the list so sparams and lsparams
									// cannot repeat them.
									foreach (string sTempKey in "init,index".Split(new string[] { "," }, StringSplitOptions.None))
									{
										if (!arrAdditionalKeys.Contains(sTempKey))
										{
											string sTempValue = string.Empty;
											if (dictUrl.ContainsKey(sTempKey) && dictUrl[sTempKey] != null && dictUrl[sTempKey] != "")
											{
												sTempValue = dictUrl[sTempKey];
											}
											if (!string.IsNullOrEmpty(sTempValue))
											{
												sTempValue = string.Format("&{0}=", sTempKey) + sTempValue;
											}
											arrAdditionalUrl.Add(sTempValue);
											arrAdditionalKeys.Add(sTempKey);
										}
									}
									// sparams holds a comma-separated list of parameter names.
									// After decoding and lowercasing, each listed name that is not
									// already handled is appended with its value from dictUrl.
									// Example: "expire,ei,ip,id,itag" appends only the ei
									// fragment, because the other four names are in the list.
									if (!string.IsNullOrEmpty(sTempSPARAMS))
									{
										sTempSPARAMS = HttpUtility.UrlDecode(sTempSPARAMS);
										sTempSPARAMS = sTempSPARAMS.ToLower();
										foreach (string sTempKey in sTempSPARAMS.Split(new string[] { "," }, StringSplitOptions.None))
										{
											if (!arrAdditionalKeys.Contains(sTempKey))
											{
												string sTempValue = string.Empty;
												if (dictUrl.ContainsKey(sTempKey) && dictUrl[sTempKey] != null && dictUrl[sTempKey] != "")
												{
													sTempValue = dictUrl[sTempKey];
												}
												if (!string.IsNullOrEmpty(sTempValue))
												{
													sTempValue = string.Format("&{0}=", sTempKey) + sTempValue;
												}
												arrAdditionalUrl.Add(sTempValue);
											}
										}
									}
									// lsparams is handled the same way. Its entries are checked
									// only against the fixed names plus init and index, because
									// neither list loop adds to arrAdditionalKeys.
									if (!string.IsNullOrEmpty(sTempLSPARAMS))
									{
										sTempLSPARAMS = HttpUtility.UrlDecode(sTempLSPARAMS);
										sTempLSPARAMS = sTempLSPARAMS.ToLower();
										foreach (string sTempKey in sTempLSPARAMS.Split(new string[] { "," }, StringSplitOptions.None))
										{
											if (!arrAdditionalKeys.Contains(sTempKey))
											{
												string sTempValue = string.Empty;
												if (dictUrl.ContainsKey(sTempKey) && dictUrl[sTempKey] != null && dictUrl[sTempKey] != "")
												{
													sTempValue = dictUrl[sTempKey];
												}
												if (!string.IsNullOrEmpty(sTempValue))
												{
													sTempValue = string.Format("&{0}=", sTempKey) + sTempValue;
												}
												arrAdditionalUrl.Add(sTempValue);
											}
										}
									}
									// The URL is built in two stages. The parameters up to gir and
									// the extras form a shared prefix. The rest is then appended
									// twice, once with the received signature and once with the
									// transformed one, so url and sNormalSigUrl differ only in
									// that fragment.
									url = sBaseUrl + sTempAlgorithm
									+ sTempALR
									+ sTempBURST
									+ sTempCLEN
									+ sTempCPN
									+ sDuration
									+ sTempExpire
									+ sTempFactor
									+ sTempFEXP
									+ sTempFR
									+ sTemGCR
									+ sTempGIR;
									if (arrAdditionalUrl.Count > 0)
									{
										foreach (string sAdditionalUrl in arrAdditionalUrl)
										{
											url += sAdditionalUrl;
										}
									}

									sNormalSigUrl = url; /*without sig & signature*/
									url = url
									+ sTempID
									+ sTempIP
									+ sTempIPBITS
									+ sItag
									+ sTempKEEPALIVE
									+ sTempKEY
									+ sTempLMT
									+ sTempMS
									+ sTempMT
									+ sTempMV
									+ sTempRANGE
									+ sTempRATEBYPASS
									+ sTempSIG
									+ sTempSOURCE
									+ sSPARAMS
									+ sLSPARAMS
									+ sTempSVER
									+ sTempUPN
									+ sTempLSIG
									+ sTempN;

									sNormalSigUrl = sNormalSigUrl
									+ sTempID
									+ sTempIP
									+ sTempIPBITS
									+ sItag
									+ sTempKEEPALIVE
									+ sTempKEY
									+ sTempLMT
									+ sTempMS
									+ sTempMT
									+ sTempMV
									+ sTempRANGE
									+ sTempRATEBYPASS
									+ sTempDecodeSIG
									+ sTempSOURCE
									+ sSPARAMS
									+ sLSPARAMS
									+ sTempSVER
									+ sTempUPN
									+ sTempLSIG
									+ sTempN;
									url = url.Replace("?&", "?");
									sNormalSigUrl = sNormalSigUrl.Replace("?&", "?");

									dictUrl.Clear();
									dictUrl = null;
									arrAdditionalUrl.Clear();
									arrAdditionalUrl = null;
									arrAdditionalKeys.Clear();
									arrAdditionalKeys = null;
								}

								if (!string.IsNullOrEmpty(sMimeType))
								{
									sMimeType = sMimeType.ToLower();
								}
								// Only video entries are used here; audio rows come solely from
								// adaptiveFormats.
								if (sMimeType.Contains("video"))
								{
									if (oResolutionValue.ContainsKey(sResolution))
									{
										// The pattern captures the subtype between "video/" and
										// the first ';', and that text is used as VideoType in the
										// filter and in the row.
										string sVideoType = GetMatchedValue(sMimeType, "video/(.*?);");
										bool bIsRowMatched = false;
										// Single quotes in the type are doubled because the filter
										// is a DataTable expression with quoted literals. When a
										// row with the same resolution and type exists and this
										// entry has a URL, the first such row in descending
										// VideoResolutionNumber order is removed, so the later
										// entry replaces it.
										var rows = arguments.oTable.Select("VideoResolution='" + sResolution + "' and VideoType='" + sVideoType.Replace("'", "''") + "'", "VideoResolutionNumber desc");
										if (rows != null && rows.Length > 0)
										{
											if (!string.IsNullOrEmpty(url))
											{
												arguments.oTable.Rows.Remove(rows[0]);
											}
										}
										rows = null;
										if (!bIsRowMatched)
										{
											if (!string.IsNullOrEmpty(url))
											{
												// The row holds the URL, type, resolution label,
												// oResolutionValue's number for that label, and 0 to
												// mark a muxed format; adaptive rows use 1. An entry
												// that kept its direct url never built
												// sNormalSigUrl, so its alternate row repeats the
												// same URL.
												arguments.oTable.Rows.Add(new object[] { url, sVideoType, sResolution, oResolutionValue[sResolution], 0 });
												if (string.IsNullOrEmpty(sNormalSigUrl))
												{
													sNormalSigUrl = url;
												}
												if (!string.IsNullOrEmpty(sNormalSigUrl))
												{
													arguments.oAlternateTable.Rows.Add(new object[] { sNormalSigUrl, sVideoType, sResolution, oResolutionValue[sResolution], 0 });
												}
											}
										}
									}
								}
							}
						}
						// Adaptive formats are separate video or audio streams. Each one needs an
						// init or index range and, when approxDurationMs is given, a positive
						// duration before it can produce a row.
						if (hashStreamingData.ContainsKey("adaptiveFormats") && hashStreamingData["adaptiveFormats"] != null)
						{
							ArrayList arrAdaptiveFormatsData = (ArrayList)hashStreamingData["adaptiveFormats"];
							foreach (Hashtable oAdaptiveFormatsData in arrAdaptiveFormatsData)
							{
								string sCipher = string.Empty;
								string sType = string.Empty;
								string sTempDuration = string.Empty;
								string sInitRange = string.Empty;
								string sIndexRange = string.Empty;
								string sHeight = string.Empty;
								string sBitrate = string.Empty;
								string sItag = string.Empty;
								string sMimeType = string.Empty;
								double nDuration = 0;
								string sOriginalUrl = string.Empty;
								string sNormalSigUrl = string.Empty;
								if (oAdaptiveFormatsData.ContainsKey("url") && oAdaptiveFormatsData["url"] != null)
								{
									sOriginalUrl = Convert.ToString(oAdaptiveFormatsData["url"]);
								}
								// sType is a lowercased copy of the mimeType, while sMimeType
								// keeps the original text and is lowercased later, before the
								// video or audio decision.
								if (oAdaptiveFormatsData.ContainsKey("mimeType") && oAdaptiveFormatsData["mimeType"] != null)
								{
									sType = Convert.ToString(oAdaptiveFormatsData["mimeType"]);
									if (!string.IsNullOrEmpty(sType))
									{
										sType = sType.ToLower();
									}
									sMimeType = Convert.ToString(oAdaptiveFormatsData["mimeType"]);
								}

								// Unlike the muxed loop, the duration here is read for every
								// entry, with or without a cipher. The same rule applies: zero or
								// less skips the entry, and 5007 milliseconds becomes
								// "&dur=5.007".
								if (oAdaptiveFormatsData.ContainsKey("approxDurationMs") && oAdaptiveFormatsData["approxDurationMs"] != null)
								{
									sTempDuration = Convert.ToString(oAdaptiveFormatsData["approxDurationMs"]);
									if (!string.IsNullOrEmpty(sTempDuration))
									{
										string sTemp = sTempDuration;
										try
										{
											nDuration = Convert.ToDouble(sTemp);
										}
										catch (Exception)
										{
											if (sTemp.Contains(".") && Thread.CurrentThread.CurrentCulture.NumberFormat.CurrencyDecimalSeparator != ".")
											{
												if (sTemp.Contains(","))
												{
													sTemp = sTemp.Replace(sTemp, "");
												}
												sTemp = sTemp.Replace(".", Thread.CurrentThread.CurrentCulture.NumberFormat.CurrencyDecimalSeparator);
											}
											if (!string.IsNullOrEmpty(sTemp))
											{
												nDuration = Convert.ToDouble(sTemp);
											}
										}
										if (nDuration <= 0)
										{
											continue;
										}
										int nSec_ms = (int)(nDuration % 1000);
										nDuration -= nSec_ms;
										int nSec = (int)(nDuration / 1000);

										string sZero = string.Empty;
										if (nSec_ms < 10)
										{
											sZero = "00";
										}
										else if (nSec_ms < 100)
										{
											sZero = "0";
										}

										sTempDuration = "&dur=" + nSec.ToString() + "." + sZero + nSec_ms.ToString();
									}
								}
								// Ranges become "start-end" text, and a missing bound defaults to
								// "0". Example: start 0 and end 740 give "0-740", while a range
								// object with neither bound gives "0-0".
								if (oAdaptiveFormatsData.ContainsKey("initRange") && oAdaptiveFormatsData["initRange"] != null)
								{
									Hashtable hashInitRange = (Hashtable)oAdaptiveFormatsData["initRange"];
									string sStart = "0";
									string sEnd = "0";
									if (hashInitRange.ContainsKey("start") && hashInitRange["start"] != null)
									{
										sStart = Convert.ToString(hashInitRange["start"]);
									}
									if (hashInitRange.ContainsKey("end") && hashInitRange["end"] != null)
									{
										sEnd = Convert.ToString(hashInitRange["end"]);
									}
									sInitRange = sStart + "-" + sEnd;
								}
								if (oAdaptiveFormatsData.ContainsKey("indexRange") && oAdaptiveFormatsData["indexRange"] != null)
								{
									Hashtable hashIndexRange = (Hashtable)oAdaptiveFormatsData["indexRange"];
									string sStart = "0";
									string sEnd = "0";
									if (hashIndexRange.ContainsKey("start") && hashIndexRange["start"] != null)
									{
										sStart = Convert.ToString(hashIndexRange["start"]);
									}
									if (hashIndexRange.ContainsKey("end") && hashIndexRange["end"] != null)
									{
										sEnd = Convert.ToString(hashIndexRange["end"]);
									}
									sIndexRange = sStart + "-" + sEnd;
								}
								if (oAdaptiveFormatsData.ContainsKey("height") && oAdaptiveFormatsData["height"] != null)
								{
									sHeight = Convert.ToString(oAdaptiveFormatsData["height"]);
								}
								if (oAdaptiveFormatsData.ContainsKey("bitrate") && oAdaptiveFormatsData["bitrate"] != null)
								{
									sBitrate = Convert.ToString(oAdaptiveFormatsData["bitrate"]);
								}
								if (oAdaptiveFormatsData.ContainsKey("itag") && oAdaptiveFormatsData["itag"] != null)
								{
									sItag = Convert.ToString(oAdaptiveFormatsData["itag"]);
								}
								// An entry passes when at least one range is present and not
								// "0-0". With no ranges at all, both strings are empty; that
								// passes the first test but fails the second. With both ranges at
								// "0-0", the first test fails.
								if (sIndexRange != "0-0" || sInitRange != "0-0")
								{
									if (!string.IsNullOrEmpty(sIndexRange) || !string.IsNullOrEmpty(sInitRange))
									{
										string sTempResolution = string.Empty;
										int nBitrate = 0;
										nBitrate = Convert.ToInt32(sBitrate);
										int nHeight = 0;
										if (!string.IsNullOrEmpty(sHeight))
										{
											nHeight = Convert.ToInt32(sHeight);
										}
										// cipher is preferred, and signatureCipher is read only
										// when cipher is missing or empty.
										if (oAdaptiveFormatsData.ContainsKey("cipher") && oAdaptiveFormatsData["cipher"] != null)
										{
											sCipher = Convert.ToString(oAdaptiveFormatsData["cipher"]);
										}
										if (string.IsNullOrEmpty(sCipher) && oAdaptiveFormatsData.ContainsKey("signatureCipher") && oAdaptiveFormatsData["signatureCipher"] != null)
										{
											sCipher = Convert.ToString(oAdaptiveFormatsData["signatureCipher"]);
										}
										// Uses the same thresholds as the muxed loop; for example,
										// a height of 1440 maps to "highres" and 2160 to "4k".
										if (nHeight > 2160)
										{
											sTempResolution = "8k";
										}
										else if (nHeight > 1440)
										{
											sTempResolution = "4k";
										}
										else if (nHeight > 1080)
										{
											sTempResolution = "highres";
										}
										else if (nHeight > 720)
										{
											sTempResolution = "hd1080";
										}
										else if (nHeight > 480)
										{
											sTempResolution = "hd720";
										}
										else if (nHeight > 360)
										{
											sTempResolution = "large";
										}
										else if (nHeight > 240)
										{
											sTempResolution = "medium";
										}
										else if (nHeight > 0)
										{
											sTempResolution = "small";
										}
										else
										{
											sTempResolution = string.Empty;
										}
										// The cipher is turned into a URL the same way as in the
										// muxed loop: the same parsing into dictUrl, the same
										// fixed parameter order and the same split into a
										// received-signature URL and a transformed-signature URL.
										if (!string.IsNullOrEmpty(sCipher))
										{
											Dictionary<string, string> dictUrl = new Dictionary<string, string>();
											foreach (string sPartUrl in sCipher.Split(new string[] { "&", "?" }, StringSplitOptions.None))
											{
												if (!string.IsNullOrEmpty(sPartUrl))
												{
													string[] arrUrlParts = new string[2];
													int nIndex = sPartUrl.IndexOf("=");
													if (nIndex != -1)
													{
														string sKey = sPartUrl.Substring(0, nIndex);
														string sValue = string.Empty;

														if (sPartUrl.Length > nIndex + 1)
														{
															sValue = sPartUrl.Substring(nIndex + 1);
														}
														arrUrlParts[0] = sKey;
														arrUrlParts[1] = sValue;
													}
													if (arrUrlParts.Length > 1)
													{
														string sKey = arrUrlParts[0];
														string sValue = arrUrlParts[1];
														if (!string.IsNullOrEmpty(sKey))
														{
															sKey = sKey.ToLower();
															if (sKey == "url" || sKey == "conn")
															{
																// As in the muxed loop, the decoded url part is
																// split again, so the embedded query parameters
																// become dictionary keys and the earliest value of
																// each key wins.
																foreach (string sPart2ndUrl in HttpUtility.UrlDecode(sPartUrl).Split(new string[] { "&", "?" }, StringSplitOptions.None))
																{
																	if (!string.IsNullOrEmpty(sPart2ndUrl))
																	{
																		string[] arrUrlParts2 = new string[2];
																		int nNextIndex = sPart2ndUrl.IndexOf("=");
																		if (nNextIndex != -1)
																		{
																			string sKey1 = sPart2ndUrl.Substring(0, nNextIndex);
																			string sValue1 = string.Empty;
																			if (sPart2ndUrl.Length > nNextIndex + 1)
																			{
																				sValue1 = sPart2ndUrl.Substring(nNextIndex + 1);
																			}
																			arrUrlParts2[0] = sKey1;
																			arrUrlParts2[1] = sValue1;

																			string sKey2ndUrl = arrUrlParts2[0];
																			string sValue2ndUrl = arrUrlParts2[1];
																			if (!string.IsNullOrEmpty(sKey2ndUrl))
																			{
																				sKey2ndUrl = sKey2ndUrl.ToLower();
																			}
																			if (!dictUrl.ContainsKey(sKey2ndUrl))
																			{
																				dictUrl.Add(sKey2ndUrl, sValue2ndUrl);
																			}
																		}
																	}
																}
															}
															else
															{
																if (!dictUrl.ContainsKey(sKey))
																{
																	dictUrl.Add(sKey, HttpUtility.UrlDecode(sValue));
																}
															}
														}
													}
												}
											}

											// These lists are rebuilt for every entry, so extras
											// found through one entry's sparams never carry over
											// to the next.
											List<string> arrAdditionalKeys = new List<string>();
											string sBaseUrl = string.Empty;
											if (dictUrl.ContainsKey("url") && dictUrl["url"] != null && dictUrl["url"] != "")
											{
												sBaseUrl = dictUrl["url"];
											}
											if (string.IsNullOrEmpty(sBaseUrl))
											{
												if (dictUrl.ContainsKey("conn") && dictUrl["conn"] != null && dictUrl["conn"] != "")
												{
													sBaseUrl = dictUrl["conn"];
												}
												// With neither url nor conn present, the base stays
												// empty and the finished URL begins directly with
												// the first parameter.
												sBaseUrl = sBaseUrl.Replace("rtmpe", "http");
											}
											if (!string.IsNullOrEmpty(sBaseUrl))
											{
												sBaseUrl += "?";
											}

											string sTempAlgorithm = string.Empty;
											if (dictUrl.ContainsKey("algorithm") && dictUrl["algorithm"] != null && dictUrl["algorithm"] != "")
											{
												sTempAlgorithm = dictUrl["algorithm"];
											}
											if (!string.IsNullOrEmpty(sTempAlgorithm))
											{
												sTempAlgorithm = "&algorithm=" + sTempAlgorithm;
											}
											string sTempALR = string.Empty;
											if (dictUrl.ContainsKey("alr") && dictUrl["alr"] != null && dictUrl["alr"] != "")
											{
												sTempALR = dictUrl["alr"];
											}
											if (!string.IsNullOrEmpty(sTempALR))
											{
												sTempALR = "&alr=" + sTempALR;
											}
											string sTempBURST = string.Empty;
											if (dictUrl.ContainsKey("burst") && dictUrl["burst"] != null && dictUrl["burst"] != "")
											{
												sTempBURST = dictUrl["burst"];
											}
											if (!string.IsNullOrEmpty(sTempBURST))
											{
												sTempBURST = "&burst=" + sTempBURST;
											}

											string sTempCLEN = string.Empty;
											if (dictUrl.ContainsKey("clen") && dictUrl["clen"] != null && dictUrl["clen"] != "")
											{
												sTempCLEN = dictUrl["clen"];
											}
											if (!string.IsNullOrEmpty(sTempCLEN))
											{
												sTempCLEN = "&clen=" + sTempCLEN;
											}

											string sTempCPN = string.Empty;
											if (dictUrl.ContainsKey("cpn") && dictUrl["cpn"] != null && dictUrl["cpn"] != "")
											{
												sTempCPN = dictUrl["cpn"];
											}
											if (!string.IsNullOrEmpty(sTempCPN))
											{
												sTempCPN = "&cpn=" + sTempCPN;
											}

											string sTempExpire = string.Empty;
											if (dictUrl.ContainsKey("expire") && dictUrl["expire"] != null && dictUrl["expire"] != "")
											{
												sTempExpire = dictUrl["expire"];
											}
											if (!string.IsNullOrEmpty(sTempExpire))
											{
												sTempExpire = "&expire=" + sTempExpire;
											}

											string sTempFactor = string.Empty;
											if (dictUrl.ContainsKey("factor") && dictUrl["factor"] != null && dictUrl["factor"] != "")
											{
												sTempFactor = dictUrl["factor"];
											}
											if (!string.IsNullOrEmpty(sTempFactor))
											{
												sTempFactor = "&factor=" + sTempFactor;
											}

											string sTempFEXP = string.Empty;
											if (dictUrl.ContainsKey("fexp") && dictUrl["fexp"] != null && dictUrl["fexp"] != "")
											{
												sTempFEXP = dictUrl["fexp"];
											}
											if (!string.IsNullOrEmpty(sTempFEXP))
											{
												sTempFEXP = "&fexp=" + sTempFEXP;
											}

											string sTempGIR = string.Empty;
											if (dictUrl.ContainsKey("gir") && dictUrl["gir"] != null && dictUrl["gir"] != "")
											{
												sTempGIR = dictUrl["gir"];
											}
											if (!string.IsNullOrEmpty(sTempGIR))
											{
												sTempGIR = "&gir=" + sTempGIR;
											}

											string sTemGCR = string.Empty;
											if (dictUrl.ContainsKey("gcr") && dictUrl["gcr"] != null && dictUrl["gcr"] != "")
											{
												sTemGCR = dictUrl["gcr"];
											}
											if (!string.IsNullOrEmpty(sTemGCR))
											{
												sTemGCR = "&gcr=" + sTemGCR;
											}

											string sTempID = string.Empty;
											if (dictUrl.ContainsKey("id") && dictUrl["id"] != null && dictUrl["id"] != "")
											{
												sTempID = dictUrl["id"];
											}
											if (!string.IsNullOrEmpty(sTempID))
											{
												sTempID = "&id=" + sTempID;
											}

											string sTempIP = string.Empty;
											if (dictUrl.ContainsKey("ip") && dictUrl["ip"] != null && dictUrl["ip"] != "")
											{
												sTempIP = dictUrl["ip"];
											}
											if (!string.IsNullOrEmpty(sTempIP))
											{
												sTempIP = "&ip=" + sTempIP;
											}

											string sTempIPBITS = string.Empty;
											if (dictUrl.ContainsKey("ipbits") && dictUrl["ipbits"] != null && dictUrl["ipbits"] != "")
											{
												sTempIPBITS = dictUrl["ipbits"];
											}

											if (!string.IsNullOrEmpty(sTempIPBITS))
											{
												sTempIPBITS = "&ipbits=" + sTempIPBITS;
											}

											// The itag prefix is added only inside this cipher
											// branch, so an entry that keeps its direct url never
											// uses sItag.
											if (!string.IsNullOrEmpty(sItag))
											{
												sItag = "&itag=" + sItag;
											}

											string sTempKEEPALIVE = string.Empty;
											if (dictUrl.ContainsKey("keepalive") && dictUrl["keepalive"] != null && dictUrl["keepalive"] != "")
											{
												sTempKEEPALIVE = dictUrl["keepalive"];
											}
											if (!string.IsNullOrEmpty(sTempKEEPALIVE))
											{
												sTempKEEPALIVE = "&keepalive=" + sTempKEEPALIVE;
											}

											string sTempKEY = string.Empty;
											if (dictUrl.ContainsKey("key") && dictUrl["key"] != null && dictUrl["key"] != "")
											{
												sTempKEY = dictUrl["key"];
											}
											if (!string.IsNullOrEmpty(sTempKEY))
											{
												sTempKEY = "&key=" + sTempKEY;
											}

											string sTempLMT = string.Empty;
											if (dictUrl.ContainsKey("lmt") && dictUrl["lmt"] != null && dictUrl["lmt"] != "")
											{
												sTempLMT = dictUrl["lmt"];
											}
											if (!string.IsNullOrEmpty(sTempLMT))
											{
												sTempLMT = "&lmt=" + sTempLMT;
											}

											string sTempMS = string.Empty;
											if (dictUrl.ContainsKey("ms") && dictUrl["ms"] != null && dictUrl["ms"] != "")
											{
												sTempMS = dictUrl["ms"];
											}
											if (!string.IsNullOrEmpty(sTempMS))
											{
												sTempMS = "&ms=" + sTempMS;
											}

											string sTempMT = string.Empty;
											if (dictUrl.ContainsKey("mt") && dictUrl["mt"] != null && dictUrl["mt"] != "")
											{
												sTempMT = dictUrl["mt"];
											}
											if (!string.IsNullOrEmpty(sTempMT))
											{
												sTempMT = "&mt=" + sTempMT;
											}

											string sTempMV = string.Empty;
											if (dictUrl.ContainsKey("mv") && dictUrl["mv"] != null && dictUrl["mv"] != "")
											{
												sTempMV = dictUrl["mv"];
											}
											if (!string.IsNullOrEmpty(sTempMV))
											{
												sTempMV = "&mv=" + sTempMV;
											}

											string sTempRANGE = string.Empty;
											if (dictUrl.ContainsKey("range") && dictUrl["range"] != null && dictUrl["range"] != "")
											{
												sTempRANGE = dictUrl["range"];
											}
											if (!string.IsNullOrEmpty(sTempRANGE))
											{
												sTempRANGE = "&range=" + sTempRANGE;
											}

											string sTempRATEBYPASS = string.Empty;
											if (dictUrl.ContainsKey("ratebypass") && dictUrl["ratebypass"] != null && dictUrl["ratebypass"] != "")
											{
												sTempRATEBYPASS = dictUrl["ratebypass"];
											}
											if (!string.IsNullOrEmpty(sTempRATEBYPASS))
											{
												sTempRATEBYPASS = "&ratebypass=" + sTempRATEBYPASS;
											}

											string sTempLSIG = string.Empty;
											if (dictUrl.ContainsKey("lsig") && dictUrl["lsig"] != null && dictUrl["lsig"] != "")
											{
												sTempLSIG = dictUrl["lsig"];
											}
											string sTempSIG = string.Empty;
											string sTempDecodeSIG = string.Empty;
											// The lookup order sig, then signature, then s matches
											// the muxed loop; the first non-empty value is the one
											// transformed below.
											if (dictUrl.ContainsKey("sig") && dictUrl["sig"] != null && dictUrl["sig"] != "")
											{
												sTempSIG = dictUrl["sig"];
											}
											if (string.IsNullOrEmpty(sTempSIG))
											{
												if (dictUrl.ContainsKey("signature") && dictUrl["signature"] != null && dictUrl["signature"] != "")
												{
													sTempSIG = dictUrl["signature"];
												}
											}
											if (string.IsNullOrEmpty(sTempSIG))
											{
												if (dictUrl.ContainsKey("s") && dictUrl["s"] != null && dictUrl["s"] != "")
												{
													sTempSIG = dictUrl["s"];
												}
											}
											
											string sTempN = string.Empty;
											if (dictUrl.ContainsKey("n") && dictUrl["n"] != null && dictUrl["n"] != "")
											{
												sTempN = dictUrl["n"];
											}

											if (!string.IsNullOrEmpty(sType))
											{
												sType = sType.ToLower();
											}

											if (!string.IsNullOrEmpty(sTempSIG))
											{
												sTempSIG = sTempSIG.Replace("%3D%3D", "");
											}
											string sOriginalSig = sTempSIG;
											sTempDecodeSIG = sTempSIG;

											// GetSign and GetSignN run only with a known script
											// path. Otherwise the same length-based rearrangement
											// is applied, and an n value stays unchanged.
											if (!string.IsNullOrEmpty(sJsFilePath))
											{
												sTempDecodeSIG = GetSign(sTempDecodeSIG);
												sTempN = GetSignN(sTempN);
											}
											else
											{
												if (sTempDecodeSIG.Length == 84)
												{
													sTempDecodeSIG = GetReversedString(sTempDecodeSIG, 81, 66) + sTempDecodeSIG[sTempDecodeSIG.Length - 1]
													+ GetReversedString(sTempDecodeSIG, 64, 61) + sTempDecodeSIG[65]
													+ GetReversedString(sTempDecodeSIG, 59, 33) + sTempDecodeSIG[0]
													+ GetReversedString(sTempDecodeSIG, 31, 1);
												}
												else if (sTempDecodeSIG.Length > 83)
												{
													string sReverseSig = GetReversedString(sTempDecodeSIG, sTempDecodeSIG.Length - 1, 0);

													sTempDecodeSIG = sReverseSig[41].ToString()
													+ sReverseSig.Substring(3, 19)
													+ sReverseSig[28].ToString()
													+ sReverseSig.Substring(23, 5)
													+ sReverseSig[1].ToString()
													+ sReverseSig.Substring(29, 12)
													+ sReverseSig[2].ToString()
													+ sReverseSig.Substring(42, 16)
													+ sReverseSig[83].ToString()
													+ sReverseSig.Substring(59, 24);
												}
											}
											if (string.IsNullOrEmpty(sTempDecodeSIG))
											{
												// An empty transform result falls back to the
												// received signature, so the alternate URL keeps
												// some signature.
												sTempDecodeSIG = sOriginalSig;
											}
											if (!string.IsNullOrEmpty(sTempSIG))
											{
												if (!string.IsNullOrEmpty(sTempLSIG))
												{
													sTempSIG = "&sig=" + sTempSIG;
												}
												else
												{
													sTempSIG = "&signature=" + sTempSIG;
												}
											}
											if (!string.IsNullOrEmpty(sTempDecodeSIG))
											{
												if (!string.IsNullOrEmpty(sTempLSIG))
												{
													sTempDecodeSIG = "&sig=" + sTempDecodeSIG;
												}
												else
												{
													sTempDecodeSIG = "&signature=" + sTempDecodeSIG;
												}
											}

											if (!string.IsNullOrEmpty(sTempN))
											{
												sTempN = "&n=" + sTempN;
											}


											if (!string.IsNullOrEmpty(sTempLSIG))
											{
												sTempLSIG = "&lsig=" + sTempLSIG;
											}

											string sTempSOURCE = string.Empty;
											if (dictUrl.ContainsKey("source") && dictUrl["source"] != null && dictUrl["source"] != "")
											{
												sTempSOURCE = dictUrl["source"];
											}
											if (!string.IsNullOrEmpty(sTempSOURCE))
											{
												sTempSOURCE = "&source=" + sTempSOURCE;
											}

											string sSPARAMS = string.Empty;
											if (dictUrl.ContainsKey("sparams") && dictUrl["sparams"] != null && dictUrl["sparams"] != "")
											{
												sSPARAMS = dictUrl["sparams"];
											}
											string sTempSPARAMS = sSPARAMS;
											if (!string.IsNullOrEmpty(sSPARAMS))
											{
												sSPARAMS = "&sparams=" + sSPARAMS;
											}

											string sLSPARAMS = string.Empty;
											if (dictUrl.ContainsKey("lsparams") && dictUrl["lsparams"] != null && dictUrl["lsparams"] != "")
											{
												sLSPARAMS = dictUrl["lsparams"];
											}
											string sTempLSPARAMS = sLSPARAMS;
											if (!string.IsNullOrEmpty(sLSPARAMS))
											{
												sLSPARAMS = "&lsparams=" + sLSPARAMS;
											}

											string sTempSVER = string.Empty;
											if (dictUrl.ContainsKey("sver") && dictUrl["sver"] != null && dictUrl["sver"] != "")
											{
												sTempSVER = dictUrl["sver"];
											}
											if (!string.IsNullOrEmpty(sTempSVER))
											{
												sTempSVER = "&sver=" + sTempSVER;
											}
											string sTempUPN = string.Empty;
											if (dictUrl.ContainsKey("upn") && dictUrl["upn"] != null && dictUrl["upn"] != "")
											{
												sTempUPN = dictUrl["upn"];
											}
											if (!string.IsNullOrEmpty(sTempUPN))
											{
												sTempUPN = "&upn=" + sTempUPN;
											}

											string sTempFR = string.Empty;
											if (dictUrl.ContainsKey("fr") && dictUrl["fr"] != null && dictUrl["fr"] != "")
											{
												sTempFR = dictUrl["fr"];
											}
											if (!string.IsNullOrEmpty(sTempFR))
											{
												sTempFR = "&fr=" + sTempFR;
											}
											// The fixed names match the muxed loop, so sparams and
											// lsparams can add only parameters outside this set.
											arrAdditionalKeys.Add("url");
											arrAdditionalKeys.Add("algorithm");
											arrAdditionalKeys.Add("alr");
											arrAdditionalKeys.Add("burst");
											arrAdditionalKeys.Add("clen");
											arrAdditionalKeys.Add("cpn");
											arrAdditionalKeys.Add("dur");
											arrAdditionalKeys.Add("expire");
											arrAdditionalKeys.Add("factor");
											arrAdditionalKeys.Add("fexp");
											arrAdditionalKeys.Add("gir");
											arrAdditionalKeys.Add("gcr");
											arrAdditionalKeys.Add("id");
											arrAdditionalKeys.Add("ip");
											arrAdditionalKeys.Add("ipbits");
											arrAdditionalKeys.Add("itag");
											arrAdditionalKeys.Add("keepalive");
											arrAdditionalKeys.Add("key");
											arrAdditionalKeys.Add("lmt");
											arrAdditionalKeys.Add("ms");
											arrAdditionalKeys.Add("mt");
											arrAdditionalKeys.Add("mv");
											arrAdditionalKeys.Add("range");
											arrAdditionalKeys.Add("ratebypass");
											arrAdditionalKeys.Add("sig");
											arrAdditionalKeys.Add("lsig");
											arrAdditionalKeys.Add("signature");
											arrAdditionalKeys.Add("s");
											arrAdditionalKeys.Add("source");
											arrAdditionalKeys.Add("sparams");
											arrAdditionalKeys.Add("lsparams");
											arrAdditionalKeys.Add("sver");
											arrAdditionalKeys.Add("upn");
											arrAdditionalKeys.Add("fr");
											arrAdditionalKeys.Add("n");

											List<string> arrAdditionalUrl = new List<string>();
											foreach (string sTempKey in "init,index".Split(new string[] { "," }, StringSplitOptions.None))
											{
												if (!arrAdditionalKeys.Contains(sTempKey))
												{
													string sTempValue = string.Empty;
													if (dictUrl.ContainsKey(sTempKey) && dictUrl[sTempKey] != null && dictUrl[sTempKey] != "")
													{
														sTempValue = dictUrl[sTempKey];
													}
													if (!string.IsNullOrEmpty(sTempValue))
													{
														sTempValue = string.Format("&{0}=", sTempKey) + sTempValue;
													}
													arrAdditionalUrl.Add(sTempValue);
													arrAdditionalKeys.Add(sTempKey);
												}
											}
											// Each listed name missing from the fixed set adds its
											// fragment, or an empty string when dictUrl has no
											// value for it.
											if (!string.IsNullOrEmpty(sTempSPARAMS))
											{
												sTempSPARAMS = HttpUtility.UrlDecode(sTempSPARAMS);
												sTempSPARAMS = sTempSPARAMS.ToLower();
												foreach (string sTempKey in sTempSPARAMS.Split(new string[] { "," }, StringSplitOptions.None))
												{
													if (!arrAdditionalKeys.Contains(sTempKey))
													{
														string sTempValue = string.Empty;
														if (dictUrl.ContainsKey(sTempKey) && dictUrl[sTempKey] != null && dictUrl[sTempKey] != "")
														{
															sTempValue = dictUrl[sTempKey];
														}
														if (!string.IsNullOrEmpty(sTempValue))
														{
															sTempValue = string.Format("&{0}=", sTempKey) + sTempValue;
														}
														arrAdditionalUrl.Add(sTempValue);
													}
												}
											}
											if (!string.IsNullOrEmpty(sTempLSPARAMS))
											{
												sTempLSPARAMS = HttpUtility.UrlDecode(sTempLSPARAMS);
												sTempLSPARAMS = sTempLSPARAMS.ToLower();
												foreach (string sTempKey in sTempLSPARAMS.Split(new string[] { "," }, StringSplitOptions.None))
												{
													if (!arrAdditionalKeys.Contains(sTempKey))
													{
														string sTempValue = string.Empty;
														if (dictUrl.ContainsKey(sTempKey) && dictUrl[sTempKey] != null && dictUrl[sTempKey] != "")
														{
															sTempValue = dictUrl[sTempKey];
														}
														if (!string.IsNullOrEmpty(sTempValue))
														{
															sTempValue = string.Format("&{0}=", sTempKey) + sTempValue;
														}
														arrAdditionalUrl.Add(sTempValue);
													}
												}
											}
											// sTempDuration already holds the "&dur=" fragment, or
											// an empty string when approxDurationMs was absent. It
											// sits in the shared prefix, so both URLs carry the
											// same duration.
											sOriginalUrl = sBaseUrl + sTempAlgorithm
											+ sTempALR
											+ sTempBURST
											+ sTempCLEN
											+ sTempCPN
											+ sTempDuration
											+ sTempExpire
											+ sTempFactor
											+ sTempFEXP
											+ sTempFR
											+ sTemGCR
											+ sTempGIR;
											if (arrAdditionalUrl.Count > 0)
											{
												foreach (string sAdditionalUrl in arrAdditionalUrl)
												{
													sOriginalUrl += sAdditionalUrl;
												}
											}

											sNormalSigUrl = sOriginalUrl; /*without sig & signature*/
											sOriginalUrl = sOriginalUrl
											+ sTempID
											+ sTempIP
											+ sTempIPBITS
											+ sItag
											+ sTempKEEPALIVE
											+ sTempKEY
											+ sTempLMT
											+ sTempMS
											+ sTempMT
											+ sTempMV
											+ sTempRANGE
											+ sTempRATEBYPASS
											+ sTempSIG
											+ sTempSOURCE
											+ sSPARAMS
											+ sLSPARAMS
											+ sTempSVER
											+ sTempUPN
											+ sTempLSIG
											+ sTempN;

											sNormalSigUrl = sNormalSigUrl
											+ sTempID
											+ sTempIP
											+ sTempIPBITS
											+ sItag
											+ sTempKEEPALIVE
											+ sTempKEY
											+ sTempLMT
											+ sTempMS
											+ sTempMT
											+ sTempMV
											+ sTempRANGE
											+ sTempRATEBYPASS
											+ sTempDecodeSIG
											+ sTempSOURCE
											+ sSPARAMS
											+ sLSPARAMS
											+ sTempSVER
											+ sTempUPN
											+ sTempLSIG
											+ sTempN;
											// Repairs the "?&" left after the base address in both
											// URLs, the same way as in the muxed loop.
											sOriginalUrl = sOriginalUrl.Replace("?&", "?");
											sNormalSigUrl = sNormalSigUrl.Replace("?&", "?");

											dictUrl.Clear();
											dictUrl = null;
											arrAdditionalUrl.Clear();
											arrAdditionalUrl = null;
											arrAdditionalKeys.Clear();
											arrAdditionalKeys = null;
										}
										else if (oAdaptiveFormatsData.ContainsKey("url") && oAdaptiveFormatsData["url"] != null)
										{
											sOriginalUrl = Convert.ToString(oAdaptiveFormatsData["url"]);

											if (!string.IsNullOrEmpty(sOriginalUrl))
											{
												// The lazy capture ends at the next '&' or at the
												// end of the URL. So "...&dur=212.345&lmt=9" gives
												// "212.345", and a URL ending in "dur=10" gives
												// "10".
												string sDur = GetMatchedValue(sOriginalUrl, "dur=(.*?)(&|$)");
												if (!string.IsNullOrEmpty(sDur))
												{
													double nDur = 0;
													try
													{
														nDur = Convert.ToDouble(sDur);
													}
													catch (Exception)
													{
														if (sDur.Contains(".") && Thread.CurrentThread.CurrentCulture.NumberFormat.CurrencyDecimalSeparator != ".")
														{
															if (sDur.Contains(","))
															{
																sDur = sDur.Replace(sDur, "");
															}
															sDur = sDur.Replace(".", Thread.CurrentThread.CurrentCulture.NumberFormat.CurrencyDecimalSeparator);
														}
														if (!string.IsNullOrEmpty(sDur))
														{
															nDur = Convert.ToDouble(sDur);
														}
													}
													if (nDur <= 0)
													{
														sOriginalUrl = string.Empty;
													}
												}
											}

											// The alternate URL is copied before the n handling
											// below, so for a direct URL it keeps the original n
											// value while sOriginalUrl may receive the transformed
											// one.
											sNormalSigUrl = sOriginalUrl;
										}
										if (!string.IsNullOrEmpty(sMimeType))
										{
											sMimeType = sMimeType.ToLower();
										}
										// The word boundaries make the pattern match only a
										// standalone n key: in "&xn=5" there is no boundary before
										// the n, so that parameter is not picked up.
										string sFNDataValue = GetMatchedValue(sOriginalUrl, "\\bn\\b=(.*?)(&|$)");
										string sNFlowData = GetSignN(sFNDataValue);
										// The replacement is skipped for a rebuilt cipher with a
										// known script, because its n was already transformed. It
										// is also skipped whenever GetSignN's result starts with
										// "enhanced_except_" in any case, so the URL keeps its
										// original n.
										if ((string.IsNullOrEmpty(sCipher) || string.IsNullOrEmpty(sJsFilePath)) && !sNFlowData.StartsWith("enhanced_except_", StringComparison.CurrentCultureIgnoreCase))
										{
											sOriginalUrl = sOriginalUrl.Replace("n=" + sFNDataValue, "n=" + sNFlowData);
										}

										// Video rows need a known resolution label and are
										// deduplicated against oTable as in the muxed loop, but
										// they are flagged 1. Every non-video entry with a URL
										// becomes an audio row instead.
										if (sMimeType.Contains("video"))
										{
											if (oResolutionValue.ContainsKey(sTempResolution))
											{
												string sVideoType = GetMatchedValue(sMimeType, "video/(.*?);");
												bool bIsRowMatched = false;
												// The filter is checked against oTable, which may
												// already hold muxed rows, so an adaptive entry with
												// the same label and type replaces the muxed one.
												var rows = arguments.oTable.Select("VideoResolution='" + sTempResolution + "' and VideoType='" + sVideoType.Replace("'", "''") + "'", "VideoResolutionNumber desc");
												if (rows != null && rows.Length > 0)
												{
													if (!string.IsNullOrEmpty(sOriginalUrl))
													{
														arguments.oTable.Rows.Remove(rows[0]);
													}
												}
												rows = null;
												if (!bIsRowMatched)
												{
													if (!string.IsNullOrEmpty(sOriginalUrl))
													{
														arguments.oTable.Rows.Add(new object[] { sOriginalUrl, sVideoType, sTempResolution, oResolutionValue[sTempResolution], 1 });
														arguments.oAlternateTable.Rows.Add(new object[] { sNormalSigUrl, sVideoType, sTempResolution, oResolutionValue[sTempResolution], 1 });
													}
												}
											}
										}
										else
										{
											if (!string.IsNullOrEmpty(sOriginalUrl))
											{
												// Audio rows carry the URL, the subtype after
												// "audio/", and the numeric bitrate, in both the
												// main and alternate audio tables. There is no
												// deduplication, so every qualifying audio entry
												// adds a row.
												string sType2 = GetMatchedValue(sMimeType, "audio/(.*?);");
												arguments.oAudioTable.Rows.Add(new object[] { sOriginalUrl, sType2, nBitrate });
												arguments.oAlternateAudioTable.Rows.Add(new object[] { sNormalSigUrl, sType2, nBitrate });
											}
										}
									}
								}
							}
						}
						// Runs only after both loops finish, because the HLS and DASH early
						// returns leave the method before this point.
						hashStreamingData.Clear();
						hashStreamingData = null;
					}
					else if (hasTable.ContainsKey("playabilityStatus") && hasTable["playabilityStatus"] != null)
					{
						Hashtable hashPlayabilityStatus = (Hashtable)hasTable["playabilityStatus"];
						if (hashPlayabilityStatus.ContainsKey("status") && hashPlayabilityStatus["status"] != null)
						{
							string sStatus = Convert.ToString(hashPlayabilityStatus["status"]);
							if (!string.IsNullOrEmpty(sStatus) && sStatus.ToLower() == "unplayable")
							{
								if (hashPlayabilityStatus.ContainsKey("reason") && hashPlayabilityStatus["reason"] != null)
								{
									string sReason = Convert.ToString(hashPlayabilityStatus["reason"]);
									if (!string.IsNullOrEmpty(sReason))
									{
										// For unplayable and error, oErrorObj is set only when the
										// reason is a non-empty top-level value.
										oErrorObj = new Exception(sReason);
									}
								}
							}
							else if (!string.IsNullOrEmpty(sStatus) && sStatus.ToLower() == "login_required")
							{
								if (hashPlayabilityStatus.ContainsKey("reason") && hashPlayabilityStatus["reason"] != null)
								{
									// The prefix is joined without a space, so a reason "X" gives
									// "Login required.X". Because the prefix is non-empty, the
									// check below always passes.
									string sReason = "Login required." + Convert.ToString(hashPlayabilityStatus["reason"]);
									if (!string.IsNullOrEmpty(sReason))
									{
										oErrorObj = new Exception(sReason);
									}
								}
								else if (hashPlayabilityStatus.ContainsKey("errorScreen") && hashPlayabilityStatus["errorScreen"] != null)
								{
									// Without a top-level reason, the text comes from errorScreen,
									// through playerErrorMessageRenderer, to reason.simpleText. If
									// simpleText is missing, the message is just "Login
									// required.".
									Hashtable hashErrorScreen = (Hashtable)hashPlayabilityStatus["errorScreen"];
									if (hashErrorScreen.ContainsKey("playerErrorMessageRenderer") && hashErrorScreen["playerErrorMessageRenderer"] != null)
									{
										Hashtable hashPlayerErrorMessageRenderer = (Hashtable)hashErrorScreen["playerErrorMessageRenderer"];
										if (hashPlayerErrorMessageRenderer.ContainsKey("reason") && hashPlayerErrorMessageRenderer["reason"] != null)
										{
											Hashtable hashReason = (Hashtable)hashPlayerErrorMessageRenderer["reason"];
											string sReasonSimpleText = string.Empty;
											if (hashReason.ContainsKey("simpleText") && hashReason["simpleText"] != null)
											{
												sReasonSimpleText = Convert.ToString(hashReason["simpleText"]);
											}
											string sReason = "Login required." + sReasonSimpleText;
											if (!string.IsNullOrEmpty(sReason))
											{
												oErrorObj = new Exception(sReason);
											}
										}
									}
								}
							}
							else if (!string.IsNullOrEmpty(sStatus) && sStatus.ToLower() == "error")
							{
								if (hashPlayabilityStatus.ContainsKey("reason") && hashPlayabilityStatus["reason"] != null)
								{
									string sReason = Convert.ToString(hashPlayabilityStatus["reason"]);
									if (!string.IsNullOrEmpty(sReason))
									{
										oErrorObj = new Exception(sReason);
									}
								}
							}
						}
					}
					// Reached on every decoded path except the live, HLS and DASH returns, which
					// leave the method before this point.
					hasTable.Clear();
					hasTable = null;
				}
			}
		}
    }
}
