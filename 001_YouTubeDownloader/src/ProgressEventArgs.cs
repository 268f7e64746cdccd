/*
 * Carries one progress report from the converter to its listeners: a percentage, the state it
 * belongs to, and an error text that is empty unless one is given.
 */
using System;

namespace YouTubeDownloader
{
    public class ProgressEventArgs
    {
        private int m_Progress;
        private eProgressState m_ProgressState;
        private string m_ErrorText;

        public int Progress
        {
            get { return m_Progress; }
            set { m_Progress = value; }
        }
        public eProgressState ProgressState
        {
            get { return m_ProgressState; }
            set { m_ProgressState = value; }
        }
        public string ErrorText
        {
            get { return m_ErrorText; }
            set { m_ErrorText = value; }
        }

        /// <summary>
        /// The shorter form sets ErrorText to an empty string rather than null, so listeners can
        /// read it without a null check.
        /// </summary>
        public ProgressEventArgs(int nProgress, eProgressState oProgressState) : this(nProgress, oProgressState, string.Empty) { }
        public ProgressEventArgs(int nProgress, eProgressState oProgressState, string sErrorText) 
        {
            m_Progress = nProgress;
            m_ProgressState = oProgressState;
            m_ErrorText = sErrorText;
        }
    }
}
