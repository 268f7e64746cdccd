/*
 * Tracks the state of one download segment: its byte range, bytes received, part file, request URL
 * and user agent. It also holds completion, exit and error flags, all as public fields with no
 * synchronization.
 */
namespace YouTubeDownloader
{
	public class ThreadStateInfo
	{
		public long nStartpoint = 0L;

		public long nEndpoint = 0L;

		public long nReceivedSize = 0L;

		public long nTotalSize = 0L;

		public string sPartFilePath = string.Empty;

		public bool bCompleted = false;

		public bool bExit = false;

		public bool bErrorInner = false;

		public string sDownloadUrl = string.Empty;

		public string sUserAgent = string.Empty;
	}
}
