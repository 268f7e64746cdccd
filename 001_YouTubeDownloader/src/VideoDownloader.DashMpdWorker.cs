/*
 * Downloads a video served as numbered segments by appending each one to a single output file. For
 * adaptive formats it then fetches the separate audio track in byte ranges and joins the two files
 * with an external tool. It also resolves a video-page link into a direct download URL.
 * DoWorkDashMpd takes a base URL, a segment map and the last index. As it goes it updates
 * m_CurrentSequence, m_ReceiveSize and m_DownloadState and calls SaveDetail, so a paused or
 * stopped run can resume from the saved segment and the file lengths on disk. Progress,
 * completion, cancellation and errors are reported through the handler callbacks.
 * StartDownloaddtube reads the site's JSON metadata and then either hands a new URL to
 * StartDownload or StartDownloadYoutube, or fills oTable with candidate URLs, picks one by
 * quality, builds the file name and calls Start.
 */
using Microsoft.Win32.TaskScheduler;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Management;
using System.Net;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.ServiceProcess;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows;
using System.Windows.Forms;
using Web = System.Web.HttpUtility;
using System.Linq;

namespace YouTubeDownloader
{
    public partial class VideoDownloader
    {
        /// <summary>
        /// Every path ends with RetryDownload(bErrorReported) except two early returns: an item
        /// unavailable at the start, and bExitIssued set during the audio phase. bErrorReported
        /// records whether DownloadErrorHandler already ran in this call.
        /// </summary>
        private void DoWorkDashMpd(object objArguments)
        {
            // -1 marks an unset counter. Both counters are set to 0 before any work so that later
            // reads see a number.
            if (m_CurrentPart == -1)
			{
				m_CurrentPart = 0;
			}
			if (m_TotalParts == -1)
			{
				m_TotalParts = 0;
			}
			// Expects lstArguments[0] to be the base URL string, lstArguments[1] a Dictionary<int,string> of
			// segment index to relative path, and lstArguments[2] the last segment index as an int.
			List<object> lstArguments = (List<object>)objArguments;
			string sBaseUrl = (string)lstArguments[0];
			string sTempFolderPath = string.Empty;
			bool bErrorOccured = false;
			Stream oVideoFileStream = null;
			HttpWebRequest oRangeRequest = null;
			WebResponse oRangeResponse = null;
			Stream oRangeResponseStream = null;
			Stream oAudioFileStream = null;
			bool bChunkError = false;
			bool bExitIssued = false;
			bool bErrorReported = false;
			long nAudioContentLength = 0L;
			long nAudioExistingLength = 0L;
			// This check runs before any folder or file is created by this call. If the item is
			// unavailable, CleanUp runs and the method returns.
			if (CheckNotAvailable())
			{
				this.CleanUp();
                return;
			}
			try
			{
				// The temp folder name is kept in m_TempFolderForLive, so a resumed run reuses the
				// same folder under m_Location instead of drawing a new random name.
				if (string.IsNullOrEmpty(m_TempFolderForLive))
				{
					m_TempFolderForLive = Program.GetRandomFolderName() + sIndexRandom;
				}
				sTempFolderPath = Path.Combine(m_Location, m_TempFolderForLive);
				if (!Directory.Exists(sTempFolderPath))
				{
					Directory.CreateDirectory(sTempFolderPath);
				}
				Dictionary<int, string> dicSegments = (Dictionary<int, string>)lstArguments[1];
				Dictionary<int, string> dicPendingSegments = new Dictionary<int, string>();
				int nLastSegmentIndex = (int)lstArguments[2];
				int nStartSegmentIndex = 0;
				// m_CurrentSequence holds the segment reached by an earlier run. If that index is
				// still in the map, the run resumes there. If it is not, GetUniqueFileName gives a
				// fresh name that is stored in both m_FileName and m_DownloadFileName.
				if (m_CurrentSequence != -1)
				{
					if (dicSegments.ContainsKey(m_CurrentSequence))
					{
						nStartSegmentIndex = m_CurrentSequence;
					}
					else
					{
						this.m_FileName = (this.m_DownloadFileName = this.GetUniqueFileName(this.m_FileName));
					}
				}
				// Keeps only the segments from the start index through nLastSegmentIndex. Gaps in the numbering
				// are skipped, not treated as errors.
				for (int i = nStartSegmentIndex; i <= nLastSegmentIndex; i++)
				{
					if (dicSegments.ContainsKey(i))
					{
						dicPendingSegments.Add(i, dicSegments[i]);
					}
				}
				// The total counts every segment in the map, not only the pending ones, so a
				// resumed run's progress starts at its resume point. Example: 40 segments resumed
				// at index 20 show 50% on the first step.
				m_TotalParts = dicSegments.Count;
				bool bAppending = false;
				// With resume on and an existing output file, its length becomes m_ReceiveSize and
				// new segments are appended. Otherwise the file is created or truncated and both
				// size counters restart at zero.
				if (m_Resume && File.Exists(m_FileName))
				{
					FileInfo oFileInfo = new FileInfo(m_FileName);
					m_ReceiveSize = oFileInfo.Length;
					oFileInfo = null;
					oVideoFileStream = new FileStream(this.m_FileName, FileMode.Append, System.IO.FileAccess.Write, System.IO.FileShare.None);
					bAppending = true;
				}
				if (!bAppending)
				{
					this.m_ReceiveSize = 0L;
					this.m_FileSize = 0L;
					oVideoFileStream = new FileStream(this.m_FileName, FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.None);
				}

                // The Downloading state is persisted before any network work starts.
                m_DownloadState = VideoDownloader.enumDownloadState.Downloading;

                SaveDetail();

                // m_TotalParts gains one for the audio track, which keeps the segment loop's
                // progress below the full total.
                if (m_AdaptiveFmt)
				{
					m_TotalParts++;
					WebResponse oAudioProbeResponse = null;
					HttpWebRequest oAudioProbeRequest = (HttpWebRequest)WebRequest.Create(this.m_AudioDownloadUrl);
					oAudioProbeRequest.CookieContainer = new CookieContainer();
					oAudioProbeRequest.UserAgent = "Mozilla/5.0";
					oAudioProbeRequest.UserAgent = "Mozilla/5.0 (Windows NT 10.0; Win64; x64; rv:76.0) Gecko/20100101 Firefox/76.0";
					// Setting Proxy to null when no proxy is configured makes HttpWebRequest
					// connect directly rather than through the system default proxy.
					if (m_UseProxy)
					{
						WebProxy oProxy = new WebProxy(m_Address, m_Port);
						oAudioProbeRequest.Proxy = oProxy;
					}
					else
					{
						oAudioProbeRequest.Proxy = null;
					}
					// nAudioExistingLength is how many audio bytes are already on disk. The range loop later
					// resumes from this offset.
					if (m_Resume && File.Exists(m_AudioFileName))
					{
						FileInfo oAudioFileInfo = new FileInfo(this.m_AudioFileName);
						nAudioExistingLength = oAudioFileInfo.Length;
					}
					oAudioProbeRequest.Credentials = CredentialCache.DefaultCredentials;
					// With site login on, the shared cookie container from Program.oYoutube
					// replaces the empty one created above, so the probe carries those cookies.
					if (m_UseSiteLogin)
					{
						oAudioProbeRequest.CookieContainer = Program.oYoutube.Cookies;
					}
					Program.DoNotUnEscape(oAudioProbeRequest.Address);
					// This request only reads the audio length into nAudioContentLength. If it fails, nAudioContentLength stays 0,
					// and a run that was not stopped is marked as an error before the audio phase.
					try
					{
						oAudioProbeResponse = oAudioProbeRequest.GetResponse();
						nAudioContentLength = oAudioProbeResponse.ContentLength;
					}
					catch (Exception)
					{
					}
					// The probe response is closed as soon as its length is read, which releases
					// the connection before the segment downloads start.
					if (oAudioProbeRequest != null)
					{
						oAudioProbeRequest = null;
					}
					if (oAudioProbeResponse != null)
					{
						oAudioProbeResponse.Close();
						oAudioProbeResponse = null;
					}
				}

                // nReceivedSize is a snapshot of m_ReceiveSize passed to progress events. It is
                // refreshed on each segment and again after the loop.
                long nReceivedSize = 0L;

                this.bMergingCompleted = false;

                // The first 0% event reports the bytes already on disk from a resumed file.
                // Application.DoEvents lets the window message queue run before the long loop.
                ProgressChangedHandler(this, new ProgressChangedEventArgs(0, m_ReceiveSize, m_ReceiveSize));
                Application.DoEvents();

                SaveDetail();
                // Iterates over every index in the range, including gaps. An index absent from
                // dicPendingSegments only updates progress and the saved position.
                for (int j = nStartSegmentIndex; j <= nLastSegmentIndex; j++)
				{
					try
					{
						// m_CurrentSequence is written before the stop check, so a pause or cancel
						// saves the index of a segment that has not yet been fetched as the resume
						// point.
						m_CurrentPart = j;
						m_CurrentSequence = j;
                        nReceivedSize = m_ReceiveSize;
						// Example: j = 20 with m_TotalParts = 41 gives 20 / 41 * 100 = 48.78,
						// which Convert.ToInt32 rounds to 49. In adaptive mode the value is capped
						// at 99, and only the completion path reports 100.
						m_Progress = Convert.ToInt32((double)j * 1.0 / (double)m_TotalParts * 100.0);
                        if (m_AdaptiveFmt && m_Progress > 99)
						{
							m_Progress = 99;
						}
                        ProgressChangedHandler(this, new ProgressChangedEventArgs(m_Progress, nReceivedSize, nReceivedSize));

                        Application.DoEvents();
						// Pause and cancel both become m_Stop, the one flag the loops test. The
						// loop breaks before segment j is fetched.
						if (this.m_Cancel | this.m_Pause)
						{
							m_Stop = true;
						}
						if (m_Stop)
						{
							break;
						}
						if (dicPendingSegments.ContainsKey(j))
						{
							// The segment URL is the base URL plus the map's relative path. Each
							// segment is saved in the temp folder under its index as the file
							// name; for example, index 7 goes to a file named 7.
							string sSegmentUrl = sBaseUrl + dicPendingSegments[j];
							string sSegmentFilePath = Path.Combine(sTempFolderPath, j.ToString());
							bool bPartDownloaded = DownloadVideoPart(sSegmentUrl, sSegmentFilePath, ref bExitIssued);
							// A failed first attempt is followed by up to three more, so a segment
							// gets at most four tries. A success or a stop during these retries
							// resets the state to Downloading, clears m_ErrorMessage and saves.
							if (!bPartDownloaded && !m_Stop)
							{
								for (int k = 0; k < 3; k++)
								{
									bPartDownloaded = DownloadVideoPart(sSegmentUrl, sSegmentFilePath, ref bExitIssued);
									if (bPartDownloaded || m_Stop)
									{
                                        m_DownloadState = VideoDownloader.enumDownloadState.Downloading;
                                        m_ErrorMessage = string.Empty;
                                        SaveDetail();
                                        break;
									}
								}
							}
							// A segment that still failed ends the loop. It counts as an error
							// only when no stop was requested, so a pause during a fetch is not
							// treated as a failure.
							if (!bPartDownloaded)
							{
                                if (!m_Stop)
                                {
                                    bErrorOccured = true;
                                }
								break;
							}
							// The whole segment file is read into memory and appended to the
							// output stream. Because segments are written in index order, the
							// output is their concatenation.
							byte[] bytes = File.ReadAllBytes(sSegmentFilePath);
							oVideoFileStream.Write(bytes, 0, bytes.Length);
                            SaveDetail();
                        }
					}
					catch (Exception ex)
					{
						// An exception while handling one segment marks the run as failed, reports
						// it through DownloadErrorHandler and ends the loop, so later segments are
						// not tried.
						m_DownloadState = VideoDownloader.enumDownloadState.ErrorOccured;
						bErrorFromDoWork = true;
						DownloadErrorHandler(this, ex);
						bErrorReported = true;
						bErrorOccured = true;
                        SaveDetail();
                        break;
					}
				}
                nReceivedSize = m_ReceiveSize;
                // The video stream is closed here, before the audio phase and the merge. Because
                // it was opened with FileShare.None, the merge tool could not read the file while
                // it stayed open.
                if (oVideoFileStream != null)
				{
					oVideoFileStream.Close();
					oVideoFileStream.Dispose();
					oVideoFileStream = null;
				}
                // A cancel resets m_CurrentSequence to -1, so a later run starts from segment 0
                // and keeps the current file name instead of resuming.
                if (m_Cancel)
                {
                    m_CurrentSequence = -1;
                }
                SaveDetail();
                // In adaptive mode, an audio length still zero after the probe leaves nothing to
                // fetch, so the run is failed unless it was stopped.
                if (m_AdaptiveFmt && nAudioContentLength == 0 && !m_Stop)
                {
                    bErrorOccured = true;
                }
                // Audio is fetched only in adaptive mode, when fewer bytes are on disk than the
                // reported length, and only if the video phase neither stopped nor failed.
                if (m_AdaptiveFmt && nAudioExistingLength < nAudioContentLength && !m_Stop && !bErrorOccured)
				{
					string sAudioUrl = m_AudioDownloadUrl;
					try
					{
						// This request to the audio URL is opened and closed and its result is not
						// used. Any exception is swallowed, so this request cannot end the audio
						// phase.
						HttpWebRequest oAudioWarmupRequest = (HttpWebRequest)WebRequest.Create(sAudioUrl);
						oAudioWarmupRequest.CookieContainer = new CookieContainer();
						oAudioWarmupRequest.UserAgent = "Mozilla/5.0";
						if (m_UseProxy)
						{
							WebProxy oProxy = new WebProxy(m_Address, m_Port);
							oAudioWarmupRequest.Proxy = oProxy;
						}
						else
						{
							oAudioWarmupRequest.Proxy = null;
						}
						oAudioWarmupRequest.Credentials = CredentialCache.DefaultCredentials;
						Program.DoNotUnEscape(oAudioWarmupRequest.Address);
						WebResponse oAudioWarmupResponse = oAudioWarmupRequest.GetResponse();
						oAudioWarmupResponse.Close();
						oAudioWarmupRequest = null;
						oAudioWarmupResponse = null;
					}
					catch (Exception)
					{
					}
					long nRangeEnd = 0L;
					long nRangeStart = 0L;
					Random oRandom = new Random(DateTime.Now.Millisecond);
					// Each range is about 10 MB plus a random extra of up to 400 KB. Example: from
					// offset 0 with an extra of 100000, the first range ends at 10176160. The end
					// is clamped to the total length nAudioContentLength.
					long nChunkSize = 10076160L + oRandom.Next(1, 409600);
					nRangeEnd = nChunkSize;
					// On resume the first range starts at the existing file length. Example: with
					// 5000000 bytes on disk and a chunk of 10100000, the first range is 5000000 to
					// 15100000, clamped to nAudioContentLength if that is smaller.
					if (nAudioExistingLength > 0L)
					{
						nRangeStart = nAudioExistingLength;
						nRangeEnd = nRangeStart + nChunkSize;
					}
					if (nRangeStart < nAudioContentLength)
					{
						if (nRangeEnd > nAudioContentLength)
						{
							nRangeEnd = nAudioContentLength;
						}
					}
					
					// Appending when bytes already exist keeps the offset in oAudioFileStream.Length equal
					// to the next range start.
					if (nAudioExistingLength == 0L)
					{
						oAudioFileStream = new FileStream(this.m_AudioFileName, FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.None);
					}
					else
					{
						oAudioFileStream = new FileStream(this.m_AudioFileName, FileMode.Append, System.IO.FileAccess.Write, System.IO.FileShare.None);
					}
					// The end is clamped to nAudioContentLength, so the last range ends exactly at nAudioContentLength. The next
					// range then starts at nAudioContentLength, which keeps the condition true. The loop leaves
					// only through the stop flag, the bChunkError connection failure, or unavailability.
					while (nRangeEnd <= nAudioContentLength)
					{
						// bChunkError is the only value passed by ref, and it is how a failed
						// range is reported back to this loop.
						DownloadFileWithRange(sAudioUrl, oRangeRequest, nAudioExistingLength, nAudioContentLength, nRangeStart, nRangeEnd, oRangeResponse, oRangeResponseStream, oAudioFileStream, nReceivedSize, ref bChunkError);
						if (this.m_Cancel | this.m_Pause)
						{
							m_Stop = true;
						}
						if (m_Stop || bChunkError)
						{
							break;
						}
						// The next start is read from the audio file's current length rather than
						// from nRangeEnd, so the offset follows what has actually been written.
						nRangeStart = oAudioFileStream.Length;
						nChunkSize = 10076160L + oRandom.Next(1, 409600);
						nRangeEnd = nRangeStart + nChunkSize;
						if (nRangeStart < nAudioContentLength)
						{
							if (nRangeEnd > nAudioContentLength)
							{
								nRangeEnd = nAudioContentLength;
							}
						}
						// An item that became unavailable sets bExitIssued. After the audio stream
						// is closed, this makes the method run CleanUp and return without the
						// completion, error or retry steps.
						if (CheckNotAvailable())
						{
							bExitIssued = true;
							break;
						}
					}

                    if (oAudioFileStream != null)
                    {
                        oAudioFileStream.Close();
                        oAudioFileStream.Dispose();
                        oAudioFileStream = null;
                    }
                }
				else
				{
					// When the audio phase is skipped, the bytes of an audio file already on disk
					// are added to the received total. nAudioExistingLength is zero unless
					// adaptive mode found an existing audio file while resuming.
					m_ReceiveSize += nAudioExistingLength;
				}
                if (m_Cancel)
                {
                    m_CurrentSequence = -1;
                }

                SaveDetail();

                // This return happens inside the try block. The finally block still closes the
                // streams, but the RetryDownload call after it is not reached.
                if (bExitIssued)
				{
					CleanUp();
                    return;
				}
				// bChunkError from the range download is reported as a connection error and follows the
				// error path.
				if (bChunkError)
				{
					Exception oException = new Exception(GetCultureSpecificResourceString("VideoDownload_CheckConnection"));
					m_DownloadState = VideoDownloader.enumDownloadState.ErrorOccured;
					bErrorFromDoWork = true;
					DownloadErrorHandler(this, oException);
					bErrorReported = true;
					bErrorOccured = true;
				}
				// With no error, a stop becomes Paused or Stopped depending on m_Pause and raises
				// CancelledHandler. Otherwise the download is merged if adaptive and marked
				// Completed.
				if (!bErrorOccured)
				{
					if (m_Stop)
					{
						if (this.m_Pause)
						{
							m_DownloadState = VideoDownloader.enumDownloadState.Paused;
						}
						else
						{
							m_DownloadState = VideoDownloader.enumDownloadState.Stopped;
						}
						CancelledHandler(this, new EventArgs());

						SaveDetail();
                    }
					else
					{
                        if (m_AdaptiveFmt)
						{
							// The merged output gets a separate name, derived from m_FileName
							// through GetUniqueFileName, because the video input still sits at
							// m_FileName. The arguments ask for the video and audio streams to be
							// copied without re-encoding.
							string sMergedFileName = m_FileName;
							sMergedFileName = GetUniqueFileName(sMergedFileName);
							string sCommand = string.Format("-i \"{0}\" -i \"{1}\" -c:v copy -c:a copy -strict experimental \"{2}\"", m_FileName, m_AudioFileName, sMergedFileName);
                            this.bMergingCompleted = false;

                            CombineFile(sCommand, Program.sFFMPEGPath);

                            // bMergingCompleted is reset before CombineFile and read about 100 ms
                            // after it returns. When it is true, both inputs are deleted and the
                            // merged file is moved onto the original video name.
                            Thread.Sleep(100);
                            Application.DoEvents();
                            if (this.bMergingCompleted)
                            {
                                File.Delete(m_FileName);
                                Application.DoEvents();

                                File.Delete(m_AudioFileName);
                                Application.DoEvents();
                                File.Move(sMergedFileName, m_FileName);

                                // The segment folder is deleted here only after a merge that
                                // succeeded.
                                if (Directory.Exists(sTempFolderPath))
                                {
                                    Directory.Delete(sTempFolderPath, true);
                                }
                            }
                            else
                            {
                                // When the first merge did not complete, its partial output is
                                // removed and the merge is tried once more into a .mkv container.
                                // Example: C:\v\clip.mp4 leads to C:\v\clip.mkv before
                                // GetUniqueFileName is applied.
                                if (File.Exists(sMergedFileName))
                                {
                                    File.Delete(sMergedFileName);
                                }

                                string newFileName = Path.GetFileNameWithoutExtension(m_FileName) + ".mkv";
                                sMergedFileName = Path.Combine(Path.GetDirectoryName(m_FileName), newFileName);
                                sMergedFileName = GetUniqueFileName(sMergedFileName);
                                sCommand = string.Format("-i \"{0}\" -i \"{1}\" -c:v copy -c:a copy -strict experimental \"{2}\"", m_FileName, m_AudioFileName, sMergedFileName);
                           
                                this.bMergingCompleted = false;

                                CombineFile(sCommand, Program.sFFMPEGPath);

                                Thread.Sleep(100);
                                Application.DoEvents();
                                

                                if (this.bMergingCompleted)
                                {
                                    File.Delete(m_FileName);
                                    Application.DoEvents();

                                    File.Delete(m_AudioFileName);
                                    Application.DoEvents();

                                    // After the fallback merge, m_FileName points to the .mkv
                                    // file, so the completion event and the saved detail refer to
                                    // it. If this merge also does not complete, the separate video
                                    // and audio files stay in place.
                                    m_FileName = sMergedFileName;
                                    if (Directory.Exists(sTempFolderPath))
                                    {
                                        Directory.Delete(sTempFolderPath, true);
                                    }
                                }
                            }
                           
                        }
						// The final event reports 100% with the received byte count. The state
						// then becomes Completed and CompleteHandler runs before the state is
						// saved.
						nReceivedSize = m_ReceiveSize;

                        ProgressChangedHandler(this, new ProgressChangedEventArgs(100, nReceivedSize, nReceivedSize));

                        m_DownloadState = VideoDownloader.enumDownloadState.Completed;
						CompleteHandler(this, new EventArgs());

                        SaveDetail();
                    }
					// CleanUp runs after both a completed run and a stopped run.
					CleanUp();
				}
				else
				{
					// Failure path. The exception that is reported comes from oErrorObj first,
					// then from m_ErrorMessage, and last from a generic resource string.
					this.nMpdDashFailedCount++;
					m_DownloadState = VideoDownloader.enumDownloadState.ErrorOccured;
					Exception oException = null;
					if (oErrorObj != null)
					{
						oException = oErrorObj;
					}
					else if (!string.IsNullOrEmpty(this.m_ErrorMessage))
					{
						oException = new Exception(this.m_ErrorMessage);
					}
					else
					{
						oException = new Exception(GetCultureSpecificResourceString("Main_UnKnownError"));
					}
					bErrorFromDoWork = true;
					DownloadErrorHandler(this, oException);
					bErrorReported = true;
					// CleanUp runs only when the retry count is past its maximum or the item is
					// not supported, and bRetryCountLeft is also false. Otherwise CleanUp is not
					// called here.
					if (this.RetryCountForError > this.MaxRetryCountForError || this.bNotSupported)
					{
						if (!this.bRetryCountLeft)
						{
							CleanUp();
						}
					}
				}


			}
			catch (Exception ex)
			{
				// Exceptions outside the segment loop, such as folder or file errors, are logged
				// under the method name and reported. The same retry limits decide whether CleanUp
				// runs.
				this.oErrorLog.Write("DoWorkDashMpd", ex.Message);
				m_DownloadState = VideoDownloader.enumDownloadState.ErrorOccured;
				bErrorFromDoWork = true;
				DownloadErrorHandler(this, ex);
				bErrorReported = true;
				if (RetryCountForError > MaxRetryCountForError || bNotSupported)
				{
					if (!bRetryCountLeft)
					{
						CleanUp();
					}
				}
			}
			finally
			{
				// Closes any file stream still open after an exception or an early return, which
				// releases the FileShare.None lock on the output files.
				if (oVideoFileStream != null)
				{
					oVideoFileStream.Close();
					oVideoFileStream.Dispose();
					oVideoFileStream = null;
				}
				if (oAudioFileStream != null)
				{
					oAudioFileStream.Close();
					oAudioFileStream.Dispose();
					oAudioFileStream = null;
				}
				if (oRangeResponseStream != null)
				{
					oRangeResponseStream = null;
				}
				if (oRangeRequest != null)
				{
					oRangeRequest = null;
				}
				if (oRangeResponse != null)
				{
					oRangeResponse = null;
				}
			}
			// Reached after success, stop or failure. bErrorReported passes on whether an error
			// was already raised during this call.
			RetryDownload(bErrorReported);
        }

        /// <summary>
        /// Resolves a page link into a direct media URL. It either hands off a new URL to
        /// StartDownload or StartDownloadYoutube, or fills oTable with rows of URL, extension and
        /// quality label and starts from one of them.
        /// </summary>
        private void StartDownloaddtube()
        {
            // ShouldContinue gates the whole method. When it returns false, nothing is fetched and
            // no state is changed.
            if(!ShouldContinue())
            {
                return;
            }

            string sTitle = string.Empty;

            string sFileName = string.Empty;

            try
            {
                // Captures the text after /v/ up to a question mark or the end of the line.
                // Example: a link ending in /v/alice/xyz1?t=5 gives alice/xyz1.
                string pattern = "/v/(.*?)($|\\?)";
                string sMid = string.Empty;

                
                Match oMatch = Regex.Match(m_Videourl, pattern, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Singleline);

                if (oMatch != null && !string.IsNullOrEmpty(oMatch.Value) && oMatch.Groups.Count > 1)
                {
                    sMid = oMatch.Groups[1].Value;

                    // The captured path is appended to the content endpoint, and the JSON reply is
                    // decoded into nested Hashtables. The metadata sits under the json key.
                    string sLink = "https://avalon.d.tube/content/" + sMid;

                    string sInfo = GetStringFromUrl(sLink, "Mozilla/5.0 (Windows NT 6.1; rv:58.0) Gecko/20100101 Firefox/58.0");

                    if(!string.IsNullOrEmpty(sInfo))
                    {
                        object objInfo = cJson.JsonDecode(sInfo);

                        if(objInfo != null)
                        {
                            Hashtable hshInfo = (Hashtable)(objInfo);

                            if(hshInfo.ContainsKey("json") && hshInfo["json"] != null)
                            {
                                Hashtable hshJson = (Hashtable)hshInfo["json"];

                                string sUrl = string.Empty;

                                string sProviderName = string.Empty;

                                // url, providerName, title and thumbnailUrl are each read only
                                // when present and not null. providerName is lower-cased so the
                                // later comparison with ipfs ignores case.
                                if (hshJson.ContainsKey("url") && hshJson["url"] != null)
                                {
                                    sUrl = Convert.ToString(hshJson["url"]);
                                }

                                if (hshJson.ContainsKey("providerName") && hshJson["providerName"] != null)
                                {
                                    sProviderName = Convert.ToString(hshJson["providerName"]);
                                    if(!string.IsNullOrEmpty(sProviderName))
                                    {
                                        sProviderName = sProviderName.ToLower();
                                    }
                                }


                                if (hshJson.ContainsKey("title") && hshJson["title"] != null)
                                {
                                    sTitle = Convert.ToString(hshJson["title"]);
                                }

                                if (hshJson.ContainsKey("thumbnailUrl") && hshJson["thumbnailUrl"] != null)
                                {
                                    m_ImagePath = Convert.ToString(hshJson["thumbnailUrl"]);
                                }


                                

                                // When the provider is anything but ipfs, or missing, and a url is
                                // present, that url is treated as a direct link. m_Videourl is
                                // replaced and StartDownload takes over, so nothing below runs.
                                if (string.IsNullOrEmpty(sProviderName) || (!string.IsNullOrEmpty(sProviderName) && sProviderName != "ipfs"))
                                {
                                    if (!string.IsNullOrEmpty(sUrl))
                                    {
                                        m_Videourl = sUrl;
                                        StartDownload();
                                        return;
                                    }
                                }
                                
                                // Under an ipfs object, the 240 hash becomes a small row and the
                                // 480 hash a large row. The plain videohash is added only while
                                // the table is still empty.
                                if (hshJson.ContainsKey("ipfs") && hshJson["ipfs"] != null)
                                {
                                    Hashtable hshIPFS = (Hashtable)hshJson["ipfs"];

                                    
                                    if (hshIPFS.ContainsKey("video240hash") && hshIPFS["video240hash"] != null)
                                    {
                                        string v240 = Convert.ToString(hshIPFS["video240hash"]);

                                        string v240Url = "https://video.dtube.top/ipfs/" + v240;

                                        
                                        AddToDownloadTable(oTable, v240Url, "mp4", "small");
                                    }

                                    if (hshIPFS.ContainsKey("video480hash") && hshIPFS["video480hash"] != null)
                                    {
                                        string v480 = Convert.ToString(hshIPFS["video480hash"]);

                                        string v480Url = "https://video.dtube.top/ipfs/" + v480;

                                        
                                        AddToDownloadTable(oTable, v480Url, "mp4", "large");
                                    }


                                    if(oTable.Rows.Count == 0 && hshIPFS.ContainsKey("videohash") && hshIPFS["videohash"] != null)
                                    {
                                        string vhash = Convert.ToString(hshIPFS["videohash"]);
                                        string vUrl = "https://video.dtube.top/ipfs/" + vhash;
                                        AddToDownloadTable(oTable, vUrl, "mp4", "large");
                                    }


                                }
                                else if(hshJson.ContainsKey("files") && hshJson["files"] != null)
                                {
                                    // Without an ipfs object, the files object is checked. An ipfs
                                    // entry with a source and a gateway is used first; otherwise a
                                    // youtube entry hands the job to StartDownloadYoutube. btfs
                                    // rows are added only while the table is still empty.
                                    var hshFiles = (Hashtable)hshJson["files"];

                                    if (hshFiles.ContainsKey("ipfs") && hshFiles["ipfs"] != null)
                                    {
                                        var hshIPFS = (Hashtable)hshFiles["ipfs"];
                                        if(hshIPFS.ContainsKey("vid") && hshIPFS["vid"] != null)
                                        {
                                            var hshVid = (Hashtable)hshIPFS["vid"];

                                            string file = string.Empty;
                                            string gw = string.Empty;

                                            if(hshVid.ContainsKey("src") && hshVid["src"] != null)
                                            {
                                                file = Convert.ToString(hshVid["src"]);
                                            }

                                            if (hshIPFS.ContainsKey("gw") && hshIPFS["gw"] != null)
                                            {
                                                gw = Convert.ToString(hshIPFS["gw"]);
                                            }

                                            if(!string.IsNullOrEmpty(file) && !string.IsNullOrEmpty(gw))
                                            {
                                                string vUrl = gw;
                                                if(!vUrl.EndsWith("/"))
                                                {
                                                    vUrl += "/";
                                                }

                                                vUrl = vUrl + "ipfs/" + file;

                                                AddToDownloadTable(oTable, vUrl, "mp4", "large");
                                            }
                                        }
                                    }
                                    else if(hshFiles.ContainsKey("youtube") && hshFiles["youtube"] != null)
                                    {
                                        // The value is taken as a video id and turned into a watch
                                        // URL. StartDownloadYoutube handles it and this method
                                        // returns.
                                        string videoId = Convert.ToString(hshFiles["youtube"]);
                                        string sLinkYoutube = "https://www.youtube.com/watch?v=" + videoId;
                                        StartDownloadYoutube(sLinkYoutube);
                                        return;
                                    }

                                    if (oTable.Rows.Count == 0 && hshFiles.ContainsKey("btfs") && hshFiles["btfs"] != null)
                                    {
                                        var htsBTFS = (Hashtable)hshFiles["btfs"];
                                        if (htsBTFS.ContainsKey("vid") && htsBTFS["vid"] != null)
                                        {
                                            var htsVid = (Hashtable)htsBTFS["vid"];

                                            string vedioId = string.Empty;
                                            string v240 = string.Empty;

                                            // The btfs src becomes a large row and the 240 entry a
                                            // small row, both on the player host.
                                            if (htsVid.ContainsKey("src") && htsVid["src"] != null)
                                            {
                                                vedioId = Convert.ToString(htsVid["src"]);
                                                string vUrl = "https://player.d.tube/btfs/" + vedioId;

                                                AddToDownloadTable(oTable, vUrl, "mp4", "large");
                                            }

                                            if (htsVid.ContainsKey("240") && htsVid["240"] != null)
                                            {
                                                v240 = Convert.ToString(htsVid["240"]);
                                                string vUrl = "https://player.d.tube/btfs/" + v240;

                                                AddToDownloadTable(oTable, vUrl, "mp4", "small");
                                            }

                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // An empty table at this point means no source was found, and the else branch
                // reports an error.
                if(oTable.Rows.Count > 0)
                {
                    // When the JSON gave no title, strSource is searched with five patterns in
                    // turn: meta name title, meta property title, the title element, then og:title
                    // by name and by property.
                    if(string.IsNullOrEmpty(sTitle))
                    {
                        string sTitlePattern = "<meta name=\"title\" content=\"(.*?)\"[ ]{0,}>";

                        Match oMatchTitle = Regex.Match(strSource, sTitlePattern, RegexOptions.IgnoreCase);

                        if(oMatchTitle == null || string.IsNullOrEmpty(oMatchTitle.Value))
                        {
                            oMatchTitle = Regex.Match(strSource, "<meta property=\"title\" content=\"(.*?)\"[ ]{0,}>", RegexOptions.IgnoreCase);
                        }

                        if(oMatchTitle == null || string.IsNullOrEmpty(oMatchTitle.Value))
                        {
                            oMatchTitle = Regex.Match(strSource, "<title>(.*?)</title>", RegexOptions.IgnoreCase);
                        }

                        if (oMatchTitle == null || string.IsNullOrEmpty(oMatchTitle.Value))
                        {
                            oMatchTitle = Regex.Match(strSource, "<meta name=\"og:title\" content=\"(.*?)\"[ ]{0,}>", RegexOptions.IgnoreCase);
                        }

                        if (oMatchTitle == null || string.IsNullOrEmpty(oMatchTitle.Value))
                        {
                            oMatchTitle = Regex.Match(strSource, "<meta property=\"og:title\" content=\"(.*?)\"[ ]{0,}>", RegexOptions.IgnoreCase);
                        }

                        if (oMatchTitle != null && !string.IsNullOrEmpty(oMatchTitle.Value) && oMatchTitle.Groups.Count > 1)
                        {
                            sTitle = oMatchTitle.Groups[1].Value;
                            // Getting the bytes with Encoding.Default and decoding them as UTF-8
                            // restores text whose UTF-8 bytes had been read in the system code
                            // page. Pipes are then removed and the ends trimmed.
                            byte[] arrTitleBytes = Encoding.Default.GetBytes(sTitle);
                            sTitle = Encoding.UTF8.GetString(arrTitleBytes);
                            sTitle = DecodedUrl(sTitle);
                            sTitle = sTitle.Replace("|", string.Empty);
                            sTitle = sTitle.Trim();
                        }
                    }

                    if(!string.IsNullOrEmpty(sTitle))
                    {
                        // HTML entities are decoded for the title shown to the user. Every
                        // character that Path.GetInvalidFileNameChars lists is removed for the
                        // file name; for example, a/b:c becomes abc on Windows.
                        sFileName = Web.HtmlDecode(sTitle);
                        m_VideoTitle = (sTitle = sFileName);

                        string invalidChars = new string(Path.GetInvalidFileNameChars());
                        sFileName = Regex.Replace(sFileName, "[" + Regex.Escape(invalidChars) + "]", "");
                    }


                    // The requested quality is used without spaces; for example, hd 720 becomes
                    // hd720.
                    if (string.IsNullOrEmpty(m_QualityWithoutSpace))
                    {
                        m_QualityWithoutSpace = m_Quality;

                        m_QualityWithoutSpace = Regex.Replace(m_Quality, "[ ]", "");
                    }

                    string strUrl = string.Empty;
                    string vExt = string.Empty;

                    if (oTable.Rows.Count > 0)
                    {
                        // A single row is used whatever quality was asked for. Column 0 is the
                        // URL, column 1 the extension and column 2 the quality label, which
                        // replaces m_QualityWithoutSpace.
                        if (oTable.Rows.Count == 1)
                        {
                            strUrl = Convert.ToString(oTable.Rows[0].ItemArray[0]);
                            m_QualityWithoutSpace = Convert.ToString(oTable.Rows[0].ItemArray[2]);
                            vExt = "." + Convert.ToString(oTable.Rows[0].ItemArray[1]);
                        }
                        else
                        {
                            string sQuality = m_QualityWithoutSpace.ToLower();

                            // With several rows, each high-quality name maps to large, because
                            // rows added in this method are labeled only small or large. Other
                            // names, such as small, are looked up as given.
                            if (sQuality == "8k" || sQuality == "4k" || sQuality == "highres" || sQuality == "hd1080" || sQuality == "hd720" || sQuality == "large")
                            {
                                strUrl = GetDownloadUrl(oTable, "large", ref vExt);
                            }
                            else
                            {
                                strUrl = GetDownloadUrl(oTable, m_QualityWithoutSpace, ref vExt);
                            }
                        }
                    }

                    // When no row matched and a QualityNotAvailable handler is attached, that
                    // handler may change m_QualityWithoutSpace through ref. Its choice is stripped
                    // of spaces and looked up again.
                    if (string.IsNullOrEmpty(strUrl) && QualityNotAvailable != null)
                    {
                        if (oTable != null && oTable.Rows.Count > 0)
                        {
                            QualityNotAvailableHandler(this, oTable, ref m_QualityWithoutSpace);
                            m_QualityWithoutSpace = Regex.Replace(m_QualityWithoutSpace, "[ ]", "");
                            strUrl = GetDownloadUrl(oTable, m_QualityWithoutSpace, ref vExt);
                        }
                        else
                        {
                            m_DownloadState = VideoDownloader.enumDownloadState.ErrorOccured;
                            Exception ex = new Exception(GetCultureSpecificResourceString("VideoDownload_ErrorOccured"));
                            DownloadErrorHandler(this, ex);
                            return;
                        }
                    }

                    // The file name joins the cleaned title, the quality label and the extension.
                    // Example: title My clip, quality large and extension .mp4 give My
                    // clip_large.mp4 under m_Location, and then GetUniqueFileName is applied.
                    sFileName = Path.Combine(m_Location, sFileName + "_" + m_QualityWithoutSpace + vExt);
                    sFileName = GetUniqueFileName(sFileName);

                    m_DownloadUrl = strUrl;

                    // On resume with a stored m_DownloadFileName, that earlier name is kept so the
                    // partial file is continued. Otherwise the new name is stored in both fields.
                    if(!string.IsNullOrEmpty(m_DownloadFileName) & m_Resume)
                    {
                        m_FileName = m_DownloadFileName;
                    }
                    else
                    {
                        m_FileName = (m_DownloadFileName = sFileName);
                    }

                    m_VideoTitle = sTitle;

                    m_DownloadState = VideoDownloader.enumDownloadState.Downloading;

                    // The detail is saved before DownloadStartedHandler and Start, so the record
                    // already holds the URL, file name and title when downloading begins.
                    SaveDetail();
                    DownloadStartedHandler(this, sTitle, m_ImagePath);
                    Start();
                }
                else
                {
                    // No candidate row was found, so the state becomes ErrorOccured and a generic
                    // error is raised.
                    m_DownloadState = VideoDownloader.enumDownloadState.ErrorOccured;
                    Exception ex = new Exception(GetCultureSpecificResourceString("VideoDownload_ErrorOccured"));
                    this.DownloadErrorHandler(this, ex);
                }
            }
            catch (Exception ex)
            {
                // Any exception is logged, reported and saved as an error. This includes an
                // invalid cast when part of the JSON is not the Hashtable the code expects.
                this.oErrorLog.Write("StartDownloaddtube", ex.Message);
                m_DownloadState = VideoDownloader.enumDownloadState.ErrorOccured;
                this.DownloadErrorHandler(this, ex);

                SaveDetail();
            }
        }
    }
}
