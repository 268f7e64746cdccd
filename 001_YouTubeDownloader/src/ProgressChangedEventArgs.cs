/*
 * Carries one download progress report: a percentage-style integer plus the total and received
 * byte counts. The constructor stores the three values as given, and each property is a read-write
 * wrapper over its own backing field.
 */
using System;

namespace YouTubeDownloader
{
	public class ProgressChangedEventArgs : EventArgs
	{
		public ProgressChangedEventArgs(int progress, long FileSize, long ReceivedSize)
		{
			this.Progress = progress;
			this.FileSize = FileSize;
			this.ReceivedSize = ReceivedSize;
		}

		/// <summary>
		/// Nothing limits this value, so a number outside 0 to 100 passes through unchanged.
		/// </summary>
		public int Progress
		{
			get
			{
				return this.m_Progress;
			}
			set
			{
				this.m_Progress = value;
			}
		}

		public long FileSize
		{
			get
			{
				return this.m_FileSize;
			}
			set
			{
				this.m_FileSize = value;
			}
		}

		public long ReceivedSize
		{
			get
			{
				return this.m_ReceivedSize;
			}
			set
			{
				this.m_ReceivedSize = value;
			}
		}

		private int m_Progress;

		private long m_FileSize;

		private long m_ReceivedSize;
	}
}
