using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace YouTubeDownloader;

public partial class VideoDownloader
{
	/// <summary>
	/// All parameters are by ref so the caller sees the unique final name and the built arguments.
	/// Errors are only logged, and the caller relies on bMergingCompleted to tell whether the merge
	/// finished.
	/// </summary>
	private void CombinePartsWithOldLive(ref string sTempPath, ref string sPartFileNameString, ref string sCombinedFileName, ref string sFinalFileName, ref string sParams)
	{
		try
		{
			// Appends the previously saved output as the last concat entry, after the new parts
			// already listed by the caller. Single quotes are escaped as '\'' so the path stays
			// one quoted token in the concat list.
			sPartFileNameString = sPartFileNameString + "file '" + sCombinedFileName.Replace("'", "'\\''") + "'" + Environment.NewLine;
			// The list file lives inside the temp folder, so deleting that folder also removes it.
			string text = Path.Combine(sTempPath, "partfilenames.txt");
			File.WriteAllText(text, sPartFileNameString);
			string text2 = sCombinedFileName;
			text2 = GetUniqueFileName(text2);
			sFinalFileName = text2;
			// -safe 0 lets the concat demuxer take absolute paths. -c copy joins without
			// re-encoding, and aac_adtstoasc rewrites ADTS AAC headers so the audio can be muxed
			// into the output container.
			sParams = string.Format("-f concat -safe 0 -i \"{0}\" -absf aac_adtstoasc -c copy \"{1}\"", new object[2] { text, text2 });
			CombineFile(sParams, Program.sFFMPEGPath);
			Application.DoEvents();
		}
		catch (Exception ex)
		{
			oErrorLog.Write("CombinePartsWithOldLive", ex.Message);
		}
	}

	/// <summary>
	/// Downloads one segment to sFileName. Returns true only when the body was read to the end
	/// without stop, pause or cancel. bExit is set when CheckNotAvailable reports the item gone,
	/// and the method then returns false. The first request only reads ContentLength and refreshes
	/// the cookie, and the body is taken from the second request.
	/// </summary>
	private bool DownloadVideoPart(string sDownloadUrl, string sFileName, ref bool bExit)
	{
		bool result = false;
		try
		{
			HttpWebRequest httpWebRequest = null;
			WebResponse webResponse = null;
			Stream stream = null;
			FileStream fileStream = null;
			long num = 0L;
			long num2 = 0L;
			try
			{
				httpWebRequest = (HttpWebRequest)WebRequest.Create(sDownloadUrl);
				httpWebRequest.UserAgent = "Mozilla/5.0";
				httpWebRequest.UserAgent = "Mozilla/5.0 Gecko/20100101 Firefox/76.0";
				if (m_UseProxy)
				{
					WebProxy webProxy = new WebProxy(m_Address, m_Port);
					httpWebRequest.Proxy = webProxy;
				}
				else
				{
					httpWebRequest.Proxy = null;
				}
				httpWebRequest.Credentials = CredentialCache.DefaultCredentials;
				if (bUseCookie && !string.IsNullOrEmpty(sCurrentCookie))
				{
					httpWebRequest.Headers.Add(HttpRequestHeader.Cookie, sCurrentCookie);
				}
				if (m_UseSiteLogin)
				{
					httpWebRequest.CookieContainer = Program.oYoutube.Cookies;
				}
				Program.DoNotUnEscape(httpWebRequest.Address);
				webResponse = httpWebRequest.GetResponse();
				long lPartialSize;
				// lPartialSize is the server's ContentLength and may be -1 when unknown. The
				// per-part percentage below divides by it, so an unknown length gives a negative
				// or meaningless value.
				long num3 = (lPartialSize = webResponse.ContentLength);
				// num is always 0 here, so lContentSize starts at 0, the segment is always written
				// from scratch, and the Create branch below is the one taken.
				long lContentSize = num;
				if (bUseCookie)
				{
					string text = webResponse.Headers[HttpResponseHeader.SetCookie];
					if (!string.IsNullOrEmpty(text))
					{
						sCurrentCookie = text;
					}
				}
				webResponse.Close();
				webResponse = null;
				httpWebRequest = null;
				httpWebRequest = (HttpWebRequest)WebRequest.Create(sDownloadUrl);
				httpWebRequest.UserAgent = "Mozilla/5.0";
				if (m_UseProxy)
				{
					WebProxy webProxy2 = new WebProxy(m_Address, m_Port);
					httpWebRequest.Proxy = webProxy2;
				}
				else
				{
					httpWebRequest.Proxy = null;
				}
				httpWebRequest.Credentials = CredentialCache.DefaultCredentials;
				if (bUseCookie && !string.IsNullOrEmpty(sCurrentCookie))
				{
					httpWebRequest.Headers.Add(HttpRequestHeader.Cookie, sCurrentCookie);
				}
				if (m_UseSiteLogin)
				{
					httpWebRequest.CookieContainer = Program.oYoutube.Cookies;
				}
				Program.DoNotUnEscape(httpWebRequest.Address);
				webResponse = httpWebRequest.GetResponse();
				if (bUseCookie)
				{
					string text2 = webResponse.Headers[HttpResponseHeader.SetCookie];
					if (!string.IsNullOrEmpty(text2))
					{
						sCurrentCookie = text2;
					}
				}
				m_RetryCountForError = 0;
				// For live or live-like downloads the body is read even when ContentLength is 0 or
				// -1. Otherwise a zero length skips the read entirely.
				if (lContentSize < num3 || m_IsLiveStream || bDownloadLikeLive)
				{
					stream = webResponse.GetResponseStream();
					if (num == 0L)
					{
						fileStream = new FileStream(sFileName, FileMode.Create, FileAccess.Write, FileShare.None);
					}
					else
					{
						fileStream = new FileStream(sFileName, FileMode.Append, FileAccess.Write, FileShare.None);
					}
					int count;
					byte[] buffer = new byte[10240];
					double num4 = 0.0;
					while ((count = stream.Read(buffer, 0, buffer.Length)) > 0)
					{
						fileStream.Write(buffer, 0, count);
						num2 = fileStream.Length;
						// This is the share of the current part, scaled to one part's slice of the
						// whole. For example, 500 of 1000 bytes with 10 parts gives 0.5*100/10 =
						// 5.
						double num5 = (double)fileStream.Length * 100.0 / (double)lPartialSize / (double)m_TotalParts;
						int num6 = Convert.ToInt32(num5);
						// Progress is raised only after it moves more than 0.1 percent, which
						// limits UI events. It is never raised for live streams, whose part count
						// keeps growing.
						if (num5 - num4 > 0.1 && !m_IsLiveStream)
						{
							num4 = num5;
							// Adds whole finished parts to the current part's share. With part 3
							// of 10 plus 5, progress is 30 + 5 = 35.
							m_Progress = Convert.ToInt32((double)m_CurrentPart * 1.0 / (double)m_TotalParts * 100.0) + num6;
							// For adaptive formats progress is capped at 99, so 100 is only shown
							// once the whole download completes.
							if (m_AdaptiveFmt && m_Progress > 99)
							{
								m_Progress = 99;
							}
							ProgressChangedHandler(this, new ProgressChangedEventArgs(m_Progress, m_ReceiveSize, m_ReceiveSize));
							if (CheckNotAvailable())
							{
								bExit = true;
								break;
							}
						}
						if (m_Cancel || m_Pause)
						{
							m_Stop = true;
						}
						if (m_Stop)
						{
							break;
						}
					}
					// After a stop the byte count from the partial read is still added to
					// m_ReceiveSize below.
					if (!m_Stop)
					{
						lContentSize = num2;
					}
					if (fileStream != null)
					{
						fileStream.Close();
						fileStream.Dispose();
						fileStream = null;
					}
					if (stream != null)
					{
						stream.Close();
						stream = null;
					}
					if (httpWebRequest != null)
					{
						httpWebRequest = null;
					}
					if (webResponse != null)
					{
						webResponse.Close();
						webResponse = null;
					}
				}
				else
				{
					num2 = lContentSize;
				}
				m_ReceiveSize += num2;
				m_FileSize = m_ReceiveSize;
				Application.DoEvents();
				if (bExit)
				{
					return false;
				}
				if (!m_Stop)
				{
					result = true;
				}
			}
			catch (Exception ex)
			{
				oErrorLog.Write("DownloadVideoPart", ex.Message);
				m_DownloadState = enumDownloadState.ErrorOccured;
				m_ErrorMessage = ex.Message;
				SaveDetail();
			}
			finally
			{
				if (fileStream != null)
				{
					fileStream.Close();
					fileStream.Dispose();
					fileStream = null;
				}
				if (stream != null)
				{
					stream.Close();
					stream = null;
				}
				if (httpWebRequest != null)
				{
					httpWebRequest = null;
				}
				if (webResponse != null)
				{
					webResponse.Close();
					webResponse = null;
				}
			}
		}
		catch (Exception ex2)
		{
			oErrorLog.Write("DownloadVideoPart", ex2.Message);
		}
		return result;
	}

	/// <summary>
	/// Same two-request flow as DownloadVideoPart, but with a Client-ID header added to both
	/// requests. Progress is reported here for live streams too, and there is no exit flag. A
	/// WebException stores the error response body in strSource and sets no error state.
	/// </summary>
	private bool DownloadVideoPartTwitch(string sDownloadUrl, string sFileName)
	{
		bool result = false;
		try
		{
			HttpWebRequest httpWebRequest = null;
			WebResponse webResponse = null;
			Stream stream = null;
			FileStream fileStream = null;
			long num = 0L;
			long num2 = 0L;
			try
			{
				httpWebRequest = (HttpWebRequest)WebRequest.Create(sDownloadUrl);
				httpWebRequest.UserAgent = "Mozilla/5.0 (Windows NT 6.1; rv:58.0) Gecko/20100101 Firefox/58.0";
				if (m_UseProxy)
				{
					WebProxy webProxy = new WebProxy(m_Address, m_Port);
					httpWebRequest.Proxy = webProxy;
				}
				else
				{
					httpWebRequest.Proxy = null;
				}
				httpWebRequest.Credentials = CredentialCache.DefaultCredentials;
				if (bUseCookie && !string.IsNullOrEmpty(sCurrentCookie))
				{
					httpWebRequest.Headers.Add(HttpRequestHeader.Cookie, sCurrentCookie);
				}
				if (m_UseSiteLogin)
				{
					httpWebRequest.CookieContainer = Program.oYoutube.Cookies;
				}
				Program.DoNotUnEscape(httpWebRequest.Address);
				httpWebRequest.Headers.Add("Client-ID", "YOUR_TWITCH_CLIENT_ID");
				webResponse = httpWebRequest.GetResponse();
				long lPartialSize;
				long num3 = (lPartialSize = webResponse.ContentLength);
				long lContentSize = num;
				if (bUseCookie)
				{
					string text = webResponse.Headers[HttpResponseHeader.SetCookie];
					if (!string.IsNullOrEmpty(text))
					{
						sCurrentCookie = text;
					}
				}
				webResponse.Close();
				webResponse = null;
				httpWebRequest = null;
				httpWebRequest = (HttpWebRequest)WebRequest.Create(sDownloadUrl);
				httpWebRequest.UserAgent = "Mozilla/5.0";
				if (m_UseProxy)
				{
					WebProxy webProxy2 = new WebProxy(m_Address, m_Port);
					httpWebRequest.Proxy = webProxy2;
				}
				else
				{
					httpWebRequest.Proxy = null;
				}
				httpWebRequest.Credentials = CredentialCache.DefaultCredentials;
				if (bUseCookie && !string.IsNullOrEmpty(sCurrentCookie))
				{
					httpWebRequest.Headers.Add(HttpRequestHeader.Cookie, sCurrentCookie);
				}
				if (m_UseSiteLogin)
				{
					httpWebRequest.CookieContainer = Program.oYoutube.Cookies;
				}
				Program.DoNotUnEscape(httpWebRequest.Address);
				httpWebRequest.Headers.Add("Client-ID", "YOUR_TWITCH_CLIENT_ID");
				webResponse = httpWebRequest.GetResponse();
				if (bUseCookie)
				{
					string text2 = webResponse.Headers[HttpResponseHeader.SetCookie];
					if (!string.IsNullOrEmpty(text2))
					{
						sCurrentCookie = text2;
					}
				}
				m_RetryCountForError = 0;
				if (lContentSize < num3 || m_IsLiveStream)
				{
					stream = webResponse.GetResponseStream();
					if (num == 0L)
					{
						fileStream = new FileStream(sFileName, FileMode.Create, FileAccess.Write, FileShare.None);
					}
					else
					{
						fileStream = new FileStream(sFileName, FileMode.Append, FileAccess.Write, FileShare.None);
					}
					int count;
					byte[] buffer = new byte[10240];
					double num4 = 0.0;
					while ((count = stream.Read(buffer, 0, buffer.Length)) > 0)
					{
						fileStream.Write(buffer, 0, count);
						num2 = fileStream.Length;
						double num5 = (double)fileStream.Length * 100.0 / (double)lPartialSize / (double)m_TotalParts;
						int num6 = Convert.ToInt32(num5);
						if (num5 - num4 > 0.1)
						{
							num4 = num5;
							m_Progress = Convert.ToInt32((double)m_CurrentPart * 1.0 / (double)m_TotalParts * 100.0) + num6;
							ProgressChangedHandler(this, new ProgressChangedEventArgs(m_Progress, m_ReceiveSize, m_ReceiveSize));
						}
						if (m_Cancel || m_Pause)
						{
							m_Stop = true;
						}
						if (m_Stop)
						{
							break;
						}
					}
					if (!m_Stop)
					{
						lContentSize = num2;
					}
					if (fileStream != null)
					{
						fileStream.Close();
						fileStream.Dispose();
						fileStream = null;
					}
					if (stream != null)
					{
						stream.Close();
						stream = null;
					}
					if (httpWebRequest != null)
					{
						httpWebRequest = null;
					}
					if (webResponse != null)
					{
						webResponse.Close();
						webResponse = null;
					}
				}
				else
				{
					num2 = lContentSize;
				}
				m_ReceiveSize += num2;
				m_FileSize = m_ReceiveSize;
				Application.DoEvents();
				if (!m_Stop)
				{
					result = true;
				}
			}
			catch (WebException ex)
			{
				// ex.Response is null for failures that get no HTTP reply, such as DNS or timeout
				// errors, and then this line throws. The outer catch only logs that throw.
				HttpWebResponse obj = (HttpWebResponse)ex.Response;
				strSource = new StreamReader(obj.GetResponseStream(), Encoding.Default).ReadToEnd();
			}
			catch (Exception ex2)
			{
				oErrorLog.Write("DownloadVideoPartTwitch", ex2.Message);
				m_DownloadState = enumDownloadState.ErrorOccured;
				m_ErrorMessage = ex2.Message;
				SaveDetail();
			}
			finally
			{
				if (fileStream != null)
				{
					fileStream.Close();
					fileStream.Dispose();
					fileStream = null;
				}
				if (stream != null)
				{
					stream.Close();
					stream = null;
				}
				if (httpWebRequest != null)
				{
					httpWebRequest = null;
				}
				if (webResponse != null)
				{
					webResponse.Close();
					webResponse = null;
				}
			}
		}
		catch (Exception ex3)
		{
			oErrorLog.Write("DownloadVideoPartTwitch", ex3.Message);
		}
		return result;
	}

	/// <summary>
	/// Recovers a live temp folder left by an earlier run. Numbered segment files are joined in
	/// numeric order, the old output is appended on resume, and the folder is deleted only when the
	/// merge completed.
	/// </summary>
	private void CheckFailedLiveDownloads()
	{
		string text = string.Empty;
		string text2 = string.Empty;
		try
		{
			if (string.IsNullOrEmpty(m_TempFolderForLive))
			{
				return;
			}
			text = m_TempFolderForLive;
			text2 = Path.Combine(m_Location, text);
			if (!Directory.Exists(text2))
			{
				return;
			}
			string text3 = string.Empty;
			string text4 = Path.Combine(text2, Path.GetFileName(m_FileName));
			List<long> list = new List<long>();
			List<string> list2 = new List<string>();
			// These names and the moved-in old output are not segments and must be kept out of the
			// numeric list.
			list2.Add("partfilenames.txt");
			list2.Add("filenames.txt");
			list2.Add("combined.mp4");
			if (File.Exists(text4))
			{
				text3 = text3 + "file '" + text4.Replace("'", "'\\''") + "'" + Environment.NewLine;
				string fileName = Path.GetFileName(m_FileName);
				if (!string.IsNullOrEmpty(fileName))
				{
					fileName = fileName.ToLower();
					list2.Add(fileName);
				}
			}
			string[] files = Directory.GetFiles(text2);
			foreach (string path in files)
			{
				string fileName2 = Path.GetFileName(path);
				string value = fileName2.ToLower();
				if (!list2.Contains(value))
				{
					// Every other file must be named by a plain integer, the sequence number. Any
					// stray file makes Convert.ToInt64 throw, and the whole recovery is then only
					// logged and skipped.
					long num = Convert.ToInt64(fileName2);
					list.Add(num);
				}
			}
			// Sorting numerically keeps the order right where a text sort would not: 10 comes
			// after 9, not before 2.
			list.Sort();
			if (list.Count > 0)
			{
				string sPartFileNameString = string.Empty;
				string sFinalFileName = string.Empty;
				for (int j = 0; j < list.Count; j++)
				{
					sPartFileNameString = sPartFileNameString + "file '" + Path.Combine(text2, Convert.ToString(list[j])).Replace("'", "'\\''") + "'" + Environment.NewLine;
				}
				string text5 = Path.Combine(text2, "combined.mp4");
				string sCombinedFileName = text5;
				if (!string.IsNullOrEmpty(sPartFileNameString))
				{
					CombinePartsLive(ref text2, ref sPartFileNameString, ref text5, ref sFinalFileName);
				}
				else
				{
					bMergingCompleted = true;
				}
				if (bMergingCompleted && m_Resume && !string.IsNullOrEmpty(text3))
				{
					bMergingCompleted = false;
					CombinePartsWithOldLive(ref text2, ref text3, ref text5, ref sCombinedFileName, ref sFinalFileName);
				}
				if (File.Exists(sCombinedFileName))
				{
					File.Move(sCombinedFileName, m_FileName);
				}
				// The name is made unique after the move, so the next download writes beside the
				// recovered file instead of over it.
				m_FileName = (m_DownloadFileName = GetUniqueFileName(m_FileName));
				if (bMergingCompleted && Directory.Exists(text2))
				{
					Directory.Delete(text2, recursive: true);
				}
			}
			else if (File.Exists(text4))
			{
				File.Move(text4, m_FileName);
				Directory.Delete(text2, recursive: true);
			}
		}
		catch (Exception ex)
		{
			oErrorLog.Write("CheckFailedLiveDownloads", ex.Message);
		}
	}

	/// <summary>
	/// Records a live stream by polling its media playlist. It starts about six sequences behind
	/// the newest one, or at the saved sequence on resume, and loops until stop, error or an empty
	/// playlist fetch. Then it merges the parts and reports the final state.
	/// </summary>
	private void DoWorkMultipartVideoLive(object objArguments)
	{
		if (m_CurrentPart == -1)
		{
			m_CurrentPart = 0;
		}
		if (m_TotalParts == -1)
		{
			m_TotalParts = 0;
		}
		List<object> list = (List<object>)objArguments;
		string sDownloadMainUrl2 = (string)list[0];
		string text2 = string.Empty;
		bool flag = false;
		bool flag2 = false;
		try
		{
			// This must run before m_TempFolderForLive is replaced, or the earlier run's folder
			// can no longer be found.
			CheckFailedLiveDownloads();
			string randomFolderName = Program.GetRandomFolderName();
			randomFolderName += sIndexRandom;
			m_TempFolderForLive = randomFolderName;
			text2 = Path.Combine(m_Location, randomFolderName);
			if (!Directory.Exists(text2))
			{
				Directory.CreateDirectory(text2);
			}
			Dictionary<int, string> dictionary = (Dictionary<int, string>)list[1];
			Dictionary<int, string> dictionary2 = new Dictionary<int, string>();
			int num = (int)list[2];
			// Starts six sequences back from the newest, so recent segments still listed in the
			// playlist are captured.
			int num2 = num - 6;
			if (m_CurrentSequence != -1)
			{
				// When the saved sequence is no longer listed, the gap cannot be filled, so output
				// goes to a new unique file instead of continuing the old one.
				if (dictionary.ContainsKey(m_CurrentSequence))
				{
					num2 = m_CurrentSequence;
				}
				else
				{
					m_FileName = (m_DownloadFileName = GetUniqueFileName(m_FileName));
				}
			}
			for (int i = num2; i <= num; i++)
			{
				if (dictionary.ContainsKey(i))
				{
					dictionary2.Add(i, dictionary[i]);
				}
			}
			string text3 = string.Empty;
			string text4 = string.Empty;
			string text5 = Path.Combine(text2, "combined.mp4");
			string text6 = string.Empty;
			m_TotalParts = dictionary2.Count;
			if (m_Resume)
			{
				if (File.Exists(m_FileName))
				{
					FileInfo fileInfo = new FileInfo(m_FileName);
					m_ReceiveSize = fileInfo.Length;
					fileInfo = null;
					string text7 = Path.Combine(text2, Path.GetFileName(m_FileName));
					// The earlier output is moved into the temp folder and later appended through
					// CombinePartsWithOldLive.
					File.Move(m_FileName, text7);
					text4 = text4 + "file '" + text7.Replace("'", "'\\''") + "'" + Environment.NewLine;
				}
			}
			else
			{
				m_ReceiveSize = 0L;
				m_FileSize = 0L;
			}
			m_DownloadState = enumDownloadState.Downloading;
			SaveDetail();
			long num3 = 0L;
			bMergingCompleted = false;
			string sCombinedFileName = text5;
			// Unregistered use is limited to 12 segments per run.
			int num4 = 12;
			int num5 = 0;
			ProgressChangedHandler(this, new ProgressChangedEventArgs(0, m_ReceiveSize, m_ReceiveSize));
			Application.DoEvents();
			SaveDetail();
			while (true)
			{
				if (m_Cancel || m_Pause)
				{
					m_Stop = true;
				}
				if (m_Stop)
				{
					break;
				}
				for (int i = num2; i <= num; i++)
				{
					try
					{
						m_CurrentPart = i;
						m_CurrentSequence = i;
						num3 = m_ReceiveSize;
						m_Progress = 0;
						ProgressChangedHandler(this, new ProgressChangedEventArgs(m_Progress, num3, num3));
						Application.DoEvents();
						if (m_Cancel || m_Pause)
						{
							m_Stop = true;
						}
						if (m_Stop)
						{
							break;
						}
						if (dictionary2.ContainsKey(i))
						{
							string text8 = dictionary2[i];
							string text9 = Path.Combine(text2, i.ToString());
							bool bExit = false;
							if (!DownloadVideoPart(text8, text9, ref bExit))
							{
								if (!m_Stop)
								{
									flag2 = true;
								}
								break;
							}
							text3 = text3 + "file '" + text9.Replace("'", "'\\''") + "'" + Environment.NewLine;
							num5++;
							// Saves state every 20 sequences so a crash can resume near the
							// current point.
							if (m_CurrentSequence % 20 == 0)
							{
								SaveDetail();
							}
						}
						if (num5 >= num4 && !Program.bRegistered)
						{
							m_RetryCountForError = 10;
							m_ErrorMessage = GetCultureSpecificResourceString("Main_StatusCompleteDownloadRegister");
							m_DownloadState = enumDownloadState.ErrorOccured;
							flag2 = true;
							break;
						}
					}
					catch (Exception ex)
					{
						m_DownloadState = enumDownloadState.ErrorOccured;
						bErrorFromDoWork = true;
						DownloadErrorHandler(this, ex);
						flag = true;
						flag2 = true;
						SaveDetail();
						break;
					}
				}
				if (m_Cancel || m_Pause)
				{
					m_Stop = true;
				}
				if (m_Stop || flag2)
				{
					break;
				}
				dictionary2.Clear();
				// After a pass, only sequences newer than the highest seen are accepted.
				num2 = num + 1;
				string stringFromUrl = GetStringFromUrl(sDownloadMainUrl2, "Mozilla/5.0 (Windows NT 5.1; rv:26.0) Gecko/20100101 Firefox/26.0");
				if (string.IsNullOrEmpty(stringFromUrl))
				{
					flag2 = true;
					break;
				}
				string text10 = sDownloadMainUrl2.Substring(0, sDownloadMainUrl2.LastIndexOf("/"));
				string[] array = stringFromUrl.Split(new string[1] { "\n" }, StringSplitOptions.None);
				int num6 = 0;
				for (int j = 0; j < array.Length; j++)
				{
					if (m_Cancel || m_Pause)
					{
						m_Stop = true;
					}
					if (m_Stop)
					{
						break;
					}
					string text11 = array[j];
					if (string.IsNullOrEmpty(text11))
					{
						continue;
					}
					// Only the lowered copy is used for the tag test. text12 is read from the
					// array, so segment URLs keep their case.
					text11 = text11.ToLower();
					if (text11.StartsWith("#extinf"))
					{
						// The URI line follows #EXTINF. A trailing #EXTINF with nothing after it
						// makes array[j] throw, which lands in the outer catch.
						j++;
						string text12 = array[j];
						string text13 = text12;
						if (bUseBaseUrl)
						{
							text13 = text10 + "/" + text12;
						}
						string pattern = "sq/(.*?)/";
						if (bUseSequencePattern)
						{
							pattern = sSequencePattern;
						}
						// The sequence number is taken from the URL: first the "sq/N/" or
						// configured pattern, then "segmentN", then "media-..._N.ts". If none
						// match, the last number is incremented.
						Match match = Regex.Match(text12, pattern, RegexOptions.IgnoreCase);
						if (match == null || string.IsNullOrEmpty(match.Value))
						{
							pattern = "segment([0-9]{1,})";
							match = Regex.Match(text12, pattern, RegexOptions.IgnoreCase);
						}
						if (match != null && !string.IsNullOrEmpty(match.Value))
						{
							if (match.Groups.Count > 1)
							{
								num6 = Convert.ToInt32(match.Groups[1].Value);
							}
						}
						else
						{
							bool flag3 = false;
							if (!string.IsNullOrEmpty(text12))
							{
								string[] array2 = text12.Split(new string[1] { "/" }, StringSplitOptions.None);
								foreach (string text14 in array2)
								{
									string text15 = text14;
									if (string.IsNullOrEmpty(text15))
									{
										continue;
									}
									text15 = text15.ToLower();
									if (text15.Contains(".ts"))
									{
										pattern = "media-.*?_(.*?)\\.ts";
										match = Regex.Match(text14, pattern, RegexOptions.IgnoreCase);
										if (match != null && !string.IsNullOrEmpty(match.Value) && match.Groups.Count > 1)
										{
											num6 = Convert.ToInt32(match.Groups[1].Value);
											flag3 = true;
										}
									}
								}
							}
							if (!flag3)
							{
								num6++;
							}
						}
						// Only strictly newer sequences are added, which avoids duplicates across
						// polls.
						if (num6 > num)
						{
							dictionary2.Add(num6, text13);
							num = num6;
						}
					}
				}
			}
			if (!string.IsNullOrEmpty(text3))
			{
				CombinePartsLive(ref text2, ref text3, ref text5, ref text6);
			}
			else
			{
				if (!string.IsNullOrEmpty(text4))
				{
					File.Move(Path.Combine(text2, Path.GetFileName(m_FileName)), m_FileName);
					text4 = string.Empty;
				}
				bMergingCompleted = true;
			}
			if (bMergingCompleted && m_Resume && !string.IsNullOrEmpty(text4))
			{
				bMergingCompleted = false;
				CombinePartsWithOldLive(ref text2, ref text4, ref text5, ref sCombinedFileName, ref text6);
			}
			// A missing combined file, for example after a failed merge, leaves m_FileName
			// untouched.
			if (File.Exists(sCombinedFileName))
			{
				File.Move(sCombinedFileName, m_FileName);
			}
			// Keeping the folder after a failed merge leaves the parts for
			// CheckFailedLiveDownloads to recover.
			if (bMergingCompleted && Directory.Exists(text2))
			{
				Directory.Delete(text2, recursive: true);
			}
			if (!flag2)
			{
				if (m_Stop)
				{
					m_DownloadState = ((!m_Pause) ? enumDownloadState.Stopped : enumDownloadState.Paused);
					CancelledHandler(this, new EventArgs());
					SaveDetail();
				}
				else
				{
					num3 = m_ReceiveSize;
					ProgressChangedHandler(this, new ProgressChangedEventArgs(100, num3, num3));
					m_DownloadState = enumDownloadState.Completed;
					CompleteHandler(this, new EventArgs());
					SaveDetail();
				}
				CleanUp();
			}
			else
			{
				m_DownloadState = enumDownloadState.ErrorOccured;
				Exception ex2 = null;
				ex2 = ((oErrorObj != null) ? oErrorObj : ((!string.IsNullOrEmpty(m_ErrorMessage)) ? new Exception(m_ErrorMessage) : new Exception(GetCultureSpecificResourceString("Main_UnKnownError"))));
				bErrorFromDoWork = true;
				DownloadErrorHandler(this, ex2);
				flag = true;
				if ((RetryCountForError > MaxRetryCountForError || bNotSupported) && !bRetryCountLeft)
				{
					CleanUp();
				}
			}
		}
		catch (Exception ex3)
		{
			oErrorLog.Write("DoWorkMultipartVideoLive", ex3.Message);
			m_DownloadState = enumDownloadState.ErrorOccured;
			bErrorFromDoWork = true;
			DownloadErrorHandler(this, ex3);
			flag = true;
			if ((RetryCountForError > MaxRetryCountForError || bNotSupported) && !bRetryCountLeft)
			{
				CleanUp();
			}
		}
		// Always called last, with flag telling it whether an error was reported.
		RetryDownload(flag);
	}
}
