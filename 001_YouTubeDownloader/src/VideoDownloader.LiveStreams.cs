/*
 * Records a live HLS stream segment by segment into a temporary folder, then joins the segments
 * into the output file with ffmpeg's concat demuxer. DoWorkMultipartVideoLive drives the work: it
 * first calls CheckFailedLiveDownloads to merge any folder left by an earlier run, then downloads
 * pending segments one at a time through DownloadVideoPart, rereads the playlist for newer
 * sequence numbers, and repeats until stopped, paused or failed. Each segment file is named by its
 * sequence number, which is what lets CheckFailedLiveDownloads sort and rejoin a leftover folder.
 * When resuming, the earlier output is moved into the temp folder and CombinePartsWithOldLive
 * places it ahead of the newly combined segments. Progress, errors and completion go out through
 * the shared handlers, and state is persisted with SaveDetail.
 */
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
	/// Appends the combined file to a concat list that already holds the earlier output, so the old
	/// recording comes first and the new segments follow it in the result.
	/// </summary>
	private void CombinePartsWithOldLive(ref string sTempPath, ref string sPartFileNameString, ref string sCombinedFileName, ref string sFinalFileName, ref string sParams)
	{
		try
		{
			// Single quotes are escaped for the concat list format: a path containing O'Brien is
			// written as 'O'\''Brien', which closes the quote, adds an escaped quote and reopens
			// it.
			sPartFileNameString = sPartFileNameString + "file '" + sCombinedFileName.Replace("'", "'\\''") + "'" + Environment.NewLine;
			string sListFile = Path.Combine(sTempPath, "partfilenames.txt");
			File.WriteAllText(sListFile, sPartFileNameString);
			string sOutputFileName = sCombinedFileName;
			// The output name comes from GetUniqueFileName for the combined file's path and is
			// handed back through sFinalFileName, so the caller moves whatever was actually
			// written.
			sOutputFileName = GetUniqueFileName(sOutputFileName);
			sFinalFileName = sOutputFileName;
			// -safe 0 lets the list hold absolute paths, -c copy joins the streams without
			// re-encoding, and the aac_adtstoasc filter converts ADTS AAC audio from the segments
			// so it fits the MP4 container.
			sParams = string.Format("-f concat -safe 0 -i \"{0}\" -absf aac_adtstoasc -c copy \"{1}\"", sListFile, sOutputFileName);
			CombineFile(sParams, Program.sFFMPEGPath);
			Application.DoEvents();
		}
		catch (Exception ex)
		{
			// Failures are only logged; the caller's later File.Exists check on the returned name
			// decides whether anything is moved.
			oErrorLog.Write("CombinePartsWithOldLive", ex.Message);
		}
	}

	/// <summary>
	/// Returns true only when the segment was read to its end without a stop. It returns false on
	/// cancel or pause, on any error, and when CheckNotAvailable fires; in that last case bExit is
	/// also set.
	/// </summary>
	private bool DownloadVideoPart(string sDownloadUrl, string sFileName, ref bool bExit)
	{
		bool bResult = false;
		try
		{
			HttpWebRequest oRequest = null;
			WebResponse oResponse = null;
			Stream oResponseStream = null;
			FileStream oFileStream = null;
			long nStartOffset = 0L;
			long nBytesWritten = 0L;
			try
			{
				oRequest = (HttpWebRequest)WebRequest.Create(sDownloadUrl);
				oRequest.UserAgent = "Mozilla/5.0";
				// Only this second UserAgent assignment takes effect for the first request.
				oRequest.UserAgent = "Mozilla/5.0 Gecko/20100101 Firefox/76.0";
				if (m_UseProxy)
				{
					WebProxy oProxy = new WebProxy(m_Address, m_Port);
					oRequest.Proxy = oProxy;
				}
				else
				{
					oRequest.Proxy = null;
				}
				oRequest.Credentials = CredentialCache.DefaultCredentials;
				if (bUseCookie && !string.IsNullOrEmpty(sCurrentCookie))
				{
					oRequest.Headers.Add(HttpRequestHeader.Cookie, sCurrentCookie);
				}
				if (m_UseSiteLogin)
				{
					oRequest.CookieContainer = Program.oYoutube.Cookies;
				}
				Program.DoNotUnEscape(oRequest.Address);
				// This first response is used only for its Content-Length and Set-Cookie header.
				// It is closed, and the body is read from a second request that carries any cookie
				// captured here.
				oResponse = oRequest.GetResponse();
				long lPartialSize;
				// ContentLength is -1 when the server sends no length. The test below then fails,
				// since 0 < -1 is false, so nothing is read unless a live flag is set.
				long nContentLength = (lPartialSize = oResponse.ContentLength);
				// nStartOffset is always 0 here, so lContentSize starts at 0, the segment is always written
				// from scratch, and the Create branch below is the one taken.
				long lContentSize = nStartOffset;
				if (bUseCookie)
				{
					string sSetCookie = oResponse.Headers[HttpResponseHeader.SetCookie];
					if (!string.IsNullOrEmpty(sSetCookie))
					{
						sCurrentCookie = sSetCookie;
					}
				}
				oResponse.Close();
				oResponse = null;
				oRequest = null;
				oRequest = (HttpWebRequest)WebRequest.Create(sDownloadUrl);
				oRequest.UserAgent = "Mozilla/5.0";
				if (m_UseProxy)
				{
					WebProxy oProxy = new WebProxy(m_Address, m_Port);
					oRequest.Proxy = oProxy;
				}
				else
				{
					oRequest.Proxy = null;
				}
				oRequest.Credentials = CredentialCache.DefaultCredentials;
				if (bUseCookie && !string.IsNullOrEmpty(sCurrentCookie))
				{
					oRequest.Headers.Add(HttpRequestHeader.Cookie, sCurrentCookie);
				}
				if (m_UseSiteLogin)
				{
					oRequest.CookieContainer = Program.oYoutube.Cookies;
				}
				Program.DoNotUnEscape(oRequest.Address);
				oResponse = oRequest.GetResponse();
				if (bUseCookie)
				{
					string sSetCookie = oResponse.Headers[HttpResponseHeader.SetCookie];
					if (!string.IsNullOrEmpty(sSetCookie))
					{
						sCurrentCookie = sSetCookie;
					}
				}
				// A successful second response clears the error retry counter.
				m_RetryCountForError = 0;
				// When this is false, the else branch records zero bytes and the method still
				// returns true.
				if (lContentSize < nContentLength || m_IsLiveStream || bDownloadLikeLive)
				{
					oResponseStream = oResponse.GetResponseStream();
					if (nStartOffset == 0L)
					{
						oFileStream = new FileStream(sFileName, FileMode.Create, FileAccess.Write, FileShare.None);
					}
					else
					{
						oFileStream = new FileStream(sFileName, FileMode.Append, FileAccess.Write, FileShare.None);
					}
					int nBytesRead;
					// The segment is copied in 10 KB reads.
					byte[] arrBuffer = new byte[10240];
					double dLastReportedPercent = 0.0;
					while ((nBytesRead = oResponseStream.Read(arrBuffer, 0, arrBuffer.Length)) > 0)
					{
						oFileStream.Write(arrBuffer, 0, nBytesRead);
						nBytesWritten = oFileStream.Length;
						// Worked example: 1 MB of a 2 MB segment with m_TotalParts 10 gives 50 /
						// 10 = 5, which is this part's share of the whole download.
						double dPartPercent = (double)oFileStream.Length * 100.0 / (double)lPartialSize / (double)m_TotalParts;
						int nPartPercent = Convert.ToInt32(dPartPercent);
						// The event fires only once the share has grown by more than 0.1 since the
						// last report. Live streams never report from here.
						if (dPartPercent - dLastReportedPercent > 0.1 && !m_IsLiveStream)
						{
							dLastReportedPercent = dPartPercent;
							// With m_CurrentPart 3 of 10 and a part share of 5, the result is 30 +
							// 5 = 35.
							m_Progress = Convert.ToInt32((double)m_CurrentPart * 1.0 / (double)m_TotalParts * 100.0) + nPartPercent;
							// Adaptive formats are held at 99 because later work still follows
							// this download.
							if (m_AdaptiveFmt && m_Progress > 99)
							{
								m_Progress = 99;
							}
							// m_ReceiveSize still excludes this segment's bytes; they are added
							// only after the loop.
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
					// After a stop, lContentSize keeps its starting value, but m_ReceiveSize below
					// still gains the partial bytes.
					if (!m_Stop)
					{
						lContentSize = nBytesWritten;
					}
					// The streams are closed here and again in finally. Setting each to null keeps
					// finally from closing it a second time.
					if (oFileStream != null)
					{
						oFileStream.Close();
						oFileStream.Dispose();
						oFileStream = null;
					}
					if (oResponseStream != null)
					{
						oResponseStream.Close();
						oResponseStream = null;
					}
					if (oRequest != null)
					{
						oRequest = null;
					}
					if (oResponse != null)
					{
						oResponse.Close();
						oResponse = null;
					}
				}
				else
				{
					nBytesWritten = lContentSize;
				}
				// The running total grows on every path that reaches this point, including a stop
				// partway through the segment.
				m_ReceiveSize += nBytesWritten;
				m_FileSize = m_ReceiveSize;
				Application.DoEvents();
				if (bExit)
				{
					// The finally block still runs and closes anything left open.
					return false;
				}
				if (!m_Stop)
				{
					bResult = true;
				}
			}
			catch (Exception ex)
			{
				// The error is recorded on the download itself and persisted, so the caller sees
				// false and the saved state shows the failure.
				oErrorLog.Write("DownloadVideoPart", ex.Message);
				m_DownloadState = enumDownloadState.ErrorOccured;
				m_ErrorMessage = ex.Message;
				SaveDetail();
			}
			finally
			{
				if (oFileStream != null)
				{
					oFileStream.Close();
					oFileStream.Dispose();
					oFileStream = null;
				}
				if (oResponseStream != null)
				{
					oResponseStream.Close();
					oResponseStream = null;
				}
				if (oRequest != null)
				{
					oRequest = null;
				}
				if (oResponse != null)
				{
					oResponse.Close();
					oResponse = null;
				}
			}
		}
		catch (Exception ex)
		{
			// This outer catch only logs; bResult stays false.
			oErrorLog.Write("DownloadVideoPart", ex.Message);
		}
		return bResult;
	}

	/// <summary>
	/// Same two-request flow as DownloadVideoPart, but both requests carry a Client-ID header and
	/// it has no bExit signal. It has no bDownloadLikeLive case, no availability check and no 99
	/// cap, and it reports progress even for live streams.
	/// </summary>
	private bool DownloadVideoPartTwitch(string sDownloadUrl, string sFileName)
	{
		bool bResult = false;
		try
		{
			HttpWebRequest oRequest = null;
			WebResponse oResponse = null;
			Stream oResponseStream = null;
			FileStream oFileStream = null;
			long nStartOffset = 0L;
			long nBytesWritten = 0L;
			try
			{
				oRequest = (HttpWebRequest)WebRequest.Create(sDownloadUrl);
				oRequest.UserAgent = "Mozilla/5.0 (Windows NT 6.1; rv:58.0) Gecko/20100101 Firefox/58.0";
				if (m_UseProxy)
				{
					WebProxy oProxy = new WebProxy(m_Address, m_Port);
					oRequest.Proxy = oProxy;
				}
				else
				{
					oRequest.Proxy = null;
				}
				oRequest.Credentials = CredentialCache.DefaultCredentials;
				if (bUseCookie && !string.IsNullOrEmpty(sCurrentCookie))
				{
					oRequest.Headers.Add(HttpRequestHeader.Cookie, sCurrentCookie);
				}
				if (m_UseSiteLogin)
				{
					oRequest.CookieContainer = Program.oYoutube.Cookies;
				}
				Program.DoNotUnEscape(oRequest.Address);
				oRequest.Headers.Add("Client-ID", "YOUR_TWITCH_CLIENT_ID");
				oResponse = oRequest.GetResponse();
				long lPartialSize;
				long nContentLength = (lPartialSize = oResponse.ContentLength);
				long lContentSize = nStartOffset;
				if (bUseCookie)
				{
					string sSetCookie = oResponse.Headers[HttpResponseHeader.SetCookie];
					if (!string.IsNullOrEmpty(sSetCookie))
					{
						sCurrentCookie = sSetCookie;
					}
				}
				oResponse.Close();
				oResponse = null;
				oRequest = null;
				oRequest = (HttpWebRequest)WebRequest.Create(sDownloadUrl);
				oRequest.UserAgent = "Mozilla/5.0";
				if (m_UseProxy)
				{
					WebProxy oProxy = new WebProxy(m_Address, m_Port);
					oRequest.Proxy = oProxy;
				}
				else
				{
					oRequest.Proxy = null;
				}
				oRequest.Credentials = CredentialCache.DefaultCredentials;
				if (bUseCookie && !string.IsNullOrEmpty(sCurrentCookie))
				{
					oRequest.Headers.Add(HttpRequestHeader.Cookie, sCurrentCookie);
				}
				if (m_UseSiteLogin)
				{
					oRequest.CookieContainer = Program.oYoutube.Cookies;
				}
				Program.DoNotUnEscape(oRequest.Address);
				oRequest.Headers.Add("Client-ID", "YOUR_TWITCH_CLIENT_ID");
				oResponse = oRequest.GetResponse();
				if (bUseCookie)
				{
					string sSetCookie = oResponse.Headers[HttpResponseHeader.SetCookie];
					if (!string.IsNullOrEmpty(sSetCookie))
					{
						sCurrentCookie = sSetCookie;
					}
				}
				m_RetryCountForError = 0;
				// Unlike DownloadVideoPart, bDownloadLikeLive is not consulted here.
				if (lContentSize < nContentLength || m_IsLiveStream)
				{
					oResponseStream = oResponse.GetResponseStream();
					if (nStartOffset == 0L)
					{
						oFileStream = new FileStream(sFileName, FileMode.Create, FileAccess.Write, FileShare.None);
					}
					else
					{
						oFileStream = new FileStream(sFileName, FileMode.Append, FileAccess.Write, FileShare.None);
					}
					int nBytesRead;
					byte[] arrBuffer = new byte[10240];
					double dLastReportedPercent = 0.0;
					while ((nBytesRead = oResponseStream.Read(arrBuffer, 0, arrBuffer.Length)) > 0)
					{
						oFileStream.Write(arrBuffer, 0, nBytesRead);
						nBytesWritten = oFileStream.Length;
						double dPartPercent = (double)oFileStream.Length * 100.0 / (double)lPartialSize / (double)m_TotalParts;
						int nPartPercent = Convert.ToInt32(dPartPercent);
						if (dPartPercent - dLastReportedPercent > 0.1)
						{
							dLastReportedPercent = dPartPercent;
							m_Progress = Convert.ToInt32((double)m_CurrentPart * 1.0 / (double)m_TotalParts * 100.0) + nPartPercent;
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
						lContentSize = nBytesWritten;
					}
					if (oFileStream != null)
					{
						oFileStream.Close();
						oFileStream.Dispose();
						oFileStream = null;
					}
					if (oResponseStream != null)
					{
						oResponseStream.Close();
						oResponseStream = null;
					}
					if (oRequest != null)
					{
						oRequest = null;
					}
					if (oResponse != null)
					{
						oResponse.Close();
						oResponse = null;
					}
				}
				else
				{
					nBytesWritten = lContentSize;
				}
				m_ReceiveSize += nBytesWritten;
				m_FileSize = m_ReceiveSize;
				Application.DoEvents();
				if (!m_Stop)
				{
					bResult = true;
				}
			}
			catch (WebException ex)
			{
				// An HTTP error body is stored in strSource. No error state is set or saved on
				// this path, and the method returns false.
				HttpWebResponse oErrorResponse = (HttpWebResponse)ex.Response;
				strSource = new StreamReader(oErrorResponse.GetResponseStream(), Encoding.Default).ReadToEnd();
			}
			catch (Exception ex)
			{
				oErrorLog.Write("DownloadVideoPartTwitch", ex.Message);
				m_DownloadState = enumDownloadState.ErrorOccured;
				m_ErrorMessage = ex.Message;
				SaveDetail();
			}
			finally
			{
				if (oFileStream != null)
				{
					oFileStream.Close();
					oFileStream.Dispose();
					oFileStream = null;
				}
				if (oResponseStream != null)
				{
					oResponseStream.Close();
					oResponseStream = null;
				}
				if (oRequest != null)
				{
					oRequest = null;
				}
				if (oResponse != null)
				{
					oResponse.Close();
					oResponse = null;
				}
			}
		}
		catch (Exception ex)
		{
			oErrorLog.Write("DownloadVideoPartTwitch", ex.Message);
		}
		return bResult;
	}

	/// <summary>
	/// Finishes a live download whose temp folder was left behind, found through
	/// m_TempFolderForLive. It joins the numbered segment files, puts any earlier output ahead of
	/// them when resuming, and moves the result to m_FileName.
	/// </summary>
	private void CheckFailedLiveDownloads()
	{
		string sTempFolderName = string.Empty;
		string sTempFolderPath = string.Empty;
		try
		{
			// Without a folder name from an earlier run there is nothing to recover.
			if (string.IsNullOrEmpty(m_TempFolderForLive))
			{
				return;
			}
			sTempFolderName = m_TempFolderForLive;
			sTempFolderPath = Path.Combine(m_Location, sTempFolderName);
			if (!Directory.Exists(sTempFolderPath))
			{
				return;
			}
			string sOldPartFileNameString = string.Empty;
			// Path the earlier output takes when a resume moves it into the temp folder.
			string sOldOutputInTemp = Path.Combine(sTempFolderPath, Path.GetFileName(m_FileName));
			List<long> lstSequenceNumbers = new List<long>();
			// Names in this list are lower case and are compared with lowered file names, so only
			// segment files remain.
			List<string> lstSkipNames = new List<string>();
			lstSkipNames.Add("partfilenames.txt");
			lstSkipNames.Add("filenames.txt");
			lstSkipNames.Add("combined.mp4");
			if (File.Exists(sOldOutputInTemp))
			{
				sOldPartFileNameString = sOldPartFileNameString + "file '" + sOldOutputInTemp.Replace("'", "'\\''") + "'" + Environment.NewLine;
				string fileName = Path.GetFileName(m_FileName);
				if (!string.IsNullOrEmpty(fileName))
				{
					fileName = fileName.ToLower();
					// The earlier output is queued first in the old list and kept out of the
					// segment scan.
					lstSkipNames.Add(fileName);
				}
			}
			string[] arrFiles = Directory.GetFiles(sTempFolderPath);
			foreach (string sFilePath in arrFiles)
			{
				string sSegmentFileName = Path.GetFileName(sFilePath);
				string sSegmentFileNameLower = sSegmentFileName.ToLower();
				if (!lstSkipNames.Contains(sSegmentFileNameLower))
				{
					// Every remaining file name must parse as a long. Any other name throws, and
					// the catch below logs it with nothing merged or deleted.
					long nSequence = Convert.ToInt64(sSegmentFileName);
					lstSequenceNumbers.Add(nSequence);
				}
			}
			// The sort is numeric, so 9, 10, 100 keep that order, unlike a string sort, which
			// would give 10, 100, 9.
			lstSequenceNumbers.Sort();
			if (lstSequenceNumbers.Count > 0)
			{
				string sPartFileNameString = string.Empty;
				string sFinalFileName = string.Empty;
				for (int j = 0; j < lstSequenceNumbers.Count; j++)
				{
					sPartFileNameString = sPartFileNameString + "file '" + Path.Combine(sTempFolderPath, Convert.ToString(lstSequenceNumbers[j])).Replace("'", "'\\''") + "'" + Environment.NewLine;
				}
				string sCombinedTempFile = Path.Combine(sTempFolderPath, "combined.mp4");
				string sCombinedFileName = sCombinedTempFile;
				if (!string.IsNullOrEmpty(sPartFileNameString))
				{
					// The recovered segments are merged first; the resume step below depends on
					// bMergingCompleted after this call.
					CombinePartsLive(ref sTempFolderPath, ref sPartFileNameString, ref sCombinedTempFile, ref sFinalFileName);
				}
				else
				{
					bMergingCompleted = true;
				}
				// When resuming with earlier output present, that output and the freshly combined
				// file are joined into one more file.
				if (bMergingCompleted && m_Resume && !string.IsNullOrEmpty(sOldPartFileNameString))
				{
					bMergingCompleted = false;
					CombinePartsWithOldLive(ref sTempFolderPath, ref sOldPartFileNameString, ref sCombinedTempFile, ref sCombinedFileName, ref sFinalFileName);
				}
				// sCombinedFileName holds the name written by CombinePartsWithOldLive when that
				// step ran; otherwise it is combined.mp4 in the temp folder.
				if (File.Exists(sCombinedFileName))
				{
					File.Move(sCombinedFileName, m_FileName);
				}
				// The recovered file keeps the current name, and m_FileName and m_DownloadFileName
				// are reassigned from GetUniqueFileName.
				m_FileName = (m_DownloadFileName = GetUniqueFileName(m_FileName));
				// The folder is removed only after a completed merge, so segments survive a failed
				// merge.
				if (bMergingCompleted && Directory.Exists(sTempFolderPath))
				{
					Directory.Delete(sTempFolderPath, recursive: true);
				}
			}
			else if (File.Exists(sOldOutputInTemp))
			{
				// No segments but an earlier output was parked here: it is moved back to its place
				// and the folder is removed.
				File.Move(sOldOutputInTemp, m_FileName);
				Directory.Delete(sTempFolderPath, recursive: true);
			}
		}
		catch (Exception ex)
		{
			oErrorLog.Write("CheckFailedLiveDownloads", ex.Message);
		}
	}

	/// <summary>
	/// Arguments are a list of the playlist URL, a dictionary from sequence number to segment URL,
	/// and the last sequence number in that playlist.
	/// </summary>
	private void DoWorkMultipartVideoLive(object objArguments)
	{
		// -1 means unset; these counters start from 0.
		if (m_CurrentPart == -1)
		{
			m_CurrentPart = 0;
		}
		if (m_TotalParts == -1)
		{
			m_TotalParts = 0;
		}
		List<object> lstArguments = (List<object>)objArguments;
		string sPlaylistUrl = (string)lstArguments[0];
		string sTempFolderPath = string.Empty;
		bool bErrorReported = false;
		bool bFailed = false;
		try
		{
			// Must run before m_TempFolderForLive is overwritten below, since it reads the folder
			// name from the earlier run.
			CheckFailedLiveDownloads();
			string randomFolderName = Program.GetRandomFolderName();
			randomFolderName += sIndexRandom;
			m_TempFolderForLive = randomFolderName;
			sTempFolderPath = Path.Combine(m_Location, randomFolderName);
			if (!Directory.Exists(sTempFolderPath))
			{
				Directory.CreateDirectory(sTempFolderPath);
			}
			Dictionary<int, string> dicSegments = (Dictionary<int, string>)lstArguments[1];
			Dictionary<int, string> dicPendingSegments = new Dictionary<int, string>();
			int nLastSequence = (int)lstArguments[2];
			// Starts up to six segments before the newest: with a last sequence of 120, sequences
			// 114 through 120 are taken if the playlist lists them.
			int nStartSequence = nLastSequence - 6;
			if (m_CurrentSequence != -1)
			{
				// A resume continues from the saved sequence while the playlist still lists it.
				// Otherwise recording starts again under a name from GetUniqueFileName.
				if (dicSegments.ContainsKey(m_CurrentSequence))
				{
					nStartSequence = m_CurrentSequence;
				}
				else
				{
					m_FileName = (m_DownloadFileName = GetUniqueFileName(m_FileName));
				}
			}
			for (int i = nStartSequence; i <= nLastSequence; i++)
			{
				if (dicSegments.ContainsKey(i))
				{
					dicPendingSegments.Add(i, dicSegments[i]);
				}
			}
			string sPartFileNameString = string.Empty;
			string sOldPartFileNameString = string.Empty;
			string sCombinedTempFile = Path.Combine(sTempFolderPath, "combined.mp4");
			string sParams = string.Empty;
			// m_TotalParts counts only this first batch and is not updated as new segments arrive.
			m_TotalParts = dicPendingSegments.Count;
			if (m_Resume)
			{
				if (File.Exists(m_FileName))
				{
					FileInfo oFileInfo = new FileInfo(m_FileName);
					m_ReceiveSize = oFileInfo.Length;
					oFileInfo = null;
					string sOldOutputInTemp = Path.Combine(sTempFolderPath, Path.GetFileName(m_FileName));
					// The earlier output is parked in the temp folder so it can be joined ahead of
					// the new segments; m_ReceiveSize starts from its length.
					File.Move(m_FileName, sOldOutputInTemp);
					sOldPartFileNameString = sOldPartFileNameString + "file '" + sOldOutputInTemp.Replace("'", "'\\''") + "'" + Environment.NewLine;
				}
			}
			else
			{
				m_ReceiveSize = 0L;
				m_FileSize = 0L;
			}
			m_DownloadState = enumDownloadState.Downloading;
			SaveDetail();
			long nReceivedSize = 0L;
			bMergingCompleted = false;
			string sCombinedFileName = sCombinedTempFile;
			// Without registration, recording stops with an error after 12 segments.
			int nUnregisteredSegmentLimit = 12;
			int nSegmentsDownloaded = 0;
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
				for (int i = nStartSequence; i <= nLastSequence; i++)
				{
					try
					{
						// m_CurrentPart holds a sequence number here, not a batch index.
						// DownloadVideoPart skips progress math for live streams, so this has no
						// effect on the percentage.
						m_CurrentPart = i;
						m_CurrentSequence = i;
						nReceivedSize = m_ReceiveSize;
						m_Progress = 0;
						ProgressChangedHandler(this, new ProgressChangedEventArgs(m_Progress, nReceivedSize, nReceivedSize));
						Application.DoEvents();
						if (m_Cancel || m_Pause)
						{
							m_Stop = true;
						}
						if (m_Stop)
						{
							break;
						}
						if (dicPendingSegments.ContainsKey(i))
						{
							string sSegmentUrl = dicPendingSegments[i];
							// The segment file is named by its sequence number, which is the form
							// CheckFailedLiveDownloads parses.
							string sSegmentFilePath = Path.Combine(sTempFolderPath, i.ToString());
							bool bExit = false;
							// A false result caused by pause or cancel is not a failure. Any other
							// false result, including bExit, ends the batch as failed.
							if (!DownloadVideoPart(sSegmentUrl, sSegmentFilePath, ref bExit))
							{
								if (!m_Stop)
								{
									bFailed = true;
								}
								break;
							}
							sPartFileNameString = sPartFileNameString + "file '" + sSegmentFilePath.Replace("'", "'\\''") + "'" + Environment.NewLine;
							nSegmentsDownloaded++;
							// Progress is saved whenever the sequence number is a multiple of 20,
							// not every 20 downloads.
							if (m_CurrentSequence % 20 == 0)
							{
								SaveDetail();
							}
						}
						if (nSegmentsDownloaded >= nUnregisteredSegmentLimit && !Program.bRegistered)
						{
							m_RetryCountForError = 10;
							m_ErrorMessage = GetCultureSpecificResourceString("Main_StatusCompleteDownloadRegister");
							m_DownloadState = enumDownloadState.ErrorOccured;
							bFailed = true;
							break;
						}
					}
					catch (Exception ex)
					{
						// The error is reported here, and bFailed makes the code after the loop
						// report it again.
						m_DownloadState = enumDownloadState.ErrorOccured;
						bErrorFromDoWork = true;
						DownloadErrorHandler(this, ex);
						bErrorReported = true;
						bFailed = true;
						SaveDetail();
						break;
					}
				}
				if (m_Cancel || m_Pause)
				{
					m_Stop = true;
				}
				// A stop or failure ends recording. The segments gathered so far are still merged
				// below.
				if (m_Stop || bFailed)
				{
					break;
				}
				dicPendingSegments.Clear();
				// The next pass covers only sequences newer than the last one seen. If the
				// playlist adds none, the for loop has nothing to fetch and the playlist is
				// requested again right away.
				nStartSequence = nLastSequence + 1;
				// An empty or failed playlist read ends recording as a failure.
				string sPlaylistContent = GetStringFromUrl(sPlaylistUrl, "Mozilla/5.0 (Windows NT 5.1; rv:26.0) Gecko/20100101 Firefox/26.0");
				if (string.IsNullOrEmpty(sPlaylistContent))
				{
					bFailed = true;
					break;
				}
				// Relative segment URIs are joined to everything before the playlist URL's last
				// slash when bUseBaseUrl is set.
				string sBaseUrl = sPlaylistUrl.Substring(0, sPlaylistUrl.LastIndexOf("/"));
				string[] arrPlaylistLines = sPlaylistContent.Split(new string[1] { "\n" }, StringSplitOptions.None);
				int nSequence = 0;
				for (int j = 0; j < arrPlaylistLines.Length; j++)
				{
					if (m_Cancel || m_Pause)
					{
						m_Stop = true;
					}
					if (m_Stop)
					{
						break;
					}
					string sLineLower = arrPlaylistLines[j];
					if (string.IsNullOrEmpty(sLineLower))
					{
						continue;
					}
					// Only the lowered copy is used for the tag test. sSegmentUri is read from the
					// array, so segment URLs keep their case.
					sLineLower = sLineLower.ToLower();
					if (sLineLower.StartsWith("#extinf"))
					{
						// The URI line follows #EXTINF. A trailing #EXTINF with nothing after it
						// makes arrPlaylistLines[j] throw, which lands in the outer catch.
						j++;
						string sSegmentUri = arrPlaylistLines[j];
						string sNewSegmentUrl = sSegmentUri;
						if (bUseBaseUrl)
						{
							sNewSegmentUrl = sBaseUrl + "/" + sSegmentUri;
						}
						// The sequence number is taken from the segment URI by, in turn, the sq/N/
						// pattern or a configured pattern, then segmentN, then a media-…_N.ts path
						// part, and otherwise by counting from the previous entry.
						string sPattern = "sq/(.*?)/";
						if (bUseSequencePattern)
						{
							sPattern = sSequencePattern;
						}
						Match oMatch = Regex.Match(sSegmentUri, sPattern, RegexOptions.IgnoreCase);
						if (oMatch == null || string.IsNullOrEmpty(oMatch.Value))
						{
							sPattern = "segment([0-9]{1,})";
							oMatch = Regex.Match(sSegmentUri, sPattern, RegexOptions.IgnoreCase);
						}
						if (oMatch != null && !string.IsNullOrEmpty(oMatch.Value))
						{
							if (oMatch.Groups.Count > 1)
							{
								// A captured group that is not numeric throws here. That exception
								// skips the merge, because it lands in the outer catch.
								nSequence = Convert.ToInt32(oMatch.Groups[1].Value);
							}
						}
						else
						{
							bool bSequenceFound = false;
							if (!string.IsNullOrEmpty(sSegmentUri))
							{
								string[] arrUriParts = sSegmentUri.Split(new string[1] { "/" }, StringSplitOptions.None);
								foreach (string sUriPart in arrUriParts)
								{
									string sUriPartLower = sUriPart;
									if (string.IsNullOrEmpty(sUriPartLower))
									{
										continue;
									}
									sUriPartLower = sUriPartLower.ToLower();
									if (sUriPartLower.Contains(".ts"))
									{
										sPattern = "media-.*?_(.*?)\\.ts";
										oMatch = Regex.Match(sUriPart, sPattern, RegexOptions.IgnoreCase);
										if (oMatch != null && !string.IsNullOrEmpty(oMatch.Value) && oMatch.Groups.Count > 1)
										{
											nSequence = Convert.ToInt32(oMatch.Groups[1].Value);
											bSequenceFound = true;
										}
									}
								}
							}
							if (!bSequenceFound)
							{
								// nSequence restarts at 0 on each playlist read, so counting
								// continues only from the entry before.
								nSequence++;
							}
						}
						// Example: with nLastSequence 105 and entries 104, 105 and 106, only 106
						// is queued and nLastSequence becomes 106.
						if (nSequence > nLastSequence)
						{
							dicPendingSegments.Add(nSequence, sNewSegmentUrl);
							nLastSequence = nSequence;
						}
					}
				}
			}
			// Merging runs after a stop and after a failure alike, so segments already downloaded
			// still reach the output.
			if (!string.IsNullOrEmpty(sPartFileNameString))
			{
				CombinePartsLive(ref sTempFolderPath, ref sPartFileNameString, ref sCombinedTempFile, ref sParams);
			}
			else
			{
				if (!string.IsNullOrEmpty(sOldPartFileNameString))
				{
					// Nothing new was recorded, so the parked earlier output is moved straight
					// back and the resume join below is skipped.
					File.Move(Path.Combine(sTempFolderPath, Path.GetFileName(m_FileName)), m_FileName);
					sOldPartFileNameString = string.Empty;
				}
				bMergingCompleted = true;
			}
			if (bMergingCompleted && m_Resume && !string.IsNullOrEmpty(sOldPartFileNameString))
			{
				bMergingCompleted = false;
				CombinePartsWithOldLive(ref sTempFolderPath, ref sOldPartFileNameString, ref sCombinedTempFile, ref sCombinedFileName, ref sParams);
			}
			// The combined result replaces m_FileName. The earlier output was already moved away
			// when resuming.
			if (File.Exists(sCombinedFileName))
			{
				File.Move(sCombinedFileName, m_FileName);
			}
			// The temp folder is kept when the merge did not finish, which leaves it for
			// CheckFailedLiveDownloads.
			if (bMergingCompleted && Directory.Exists(sTempFolderPath))
			{
				Directory.Delete(sTempFolderPath, recursive: true);
			}
			if (!bFailed)
			{
				if (m_Stop)
				{
					// A stop becomes Paused when m_Pause is set and Stopped otherwise.
					m_DownloadState = ((!m_Pause) ? enumDownloadState.Stopped : enumDownloadState.Paused);
					CancelledHandler(this, new EventArgs());
					SaveDetail();
				}
				else
				{
					nReceivedSize = m_ReceiveSize;
					ProgressChangedHandler(this, new ProgressChangedEventArgs(100, nReceivedSize, nReceivedSize));
					m_DownloadState = enumDownloadState.Completed;
					CompleteHandler(this, new EventArgs());
					SaveDetail();
				}
				CleanUp();
			}
			else
			{
				m_DownloadState = enumDownloadState.ErrorOccured;
				Exception oException = null;
				// The reported exception is oErrorObj if set, else one built from m_ErrorMessage,
				// else a generic localized message.
				oException = ((oErrorObj != null) ? oErrorObj : ((!string.IsNullOrEmpty(m_ErrorMessage)) ? new Exception(m_ErrorMessage) : new Exception(GetCultureSpecificResourceString("Main_UnKnownError"))));
				bErrorFromDoWork = true;
				DownloadErrorHandler(this, oException);
				bErrorReported = true;
				// Cleanup happens only once retries are used up or the source is unsupported, and
				// no retry remains.
				if ((RetryCountForError > MaxRetryCountForError || bNotSupported) && !bRetryCountLeft)
				{
					CleanUp();
				}
			}
		}
		catch (Exception ex)
		{
			// An exception here skips the merge. The segments stay in the folder that
			// m_TempFolderForLive names, and CheckFailedLiveDownloads picks them up when this
			// method next runs.
			oErrorLog.Write("DoWorkMultipartVideoLive", ex.Message);
			m_DownloadState = enumDownloadState.ErrorOccured;
			bErrorFromDoWork = true;
			DownloadErrorHandler(this, ex);
			bErrorReported = true;
			if ((RetryCountForError > MaxRetryCountForError || bNotSupported) && !bRetryCountLeft)
			{
				CleanUp();
			}
		}
		// Always called last, with bErrorReported telling it whether an error was reported.
		RetryDownload(bErrorReported);
	}
}
