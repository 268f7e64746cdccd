using System;
using System.IO;
using NAudio.Wave;
using NAudio.Lame;

namespace FastScreenRecorder
{
    /// <summary>
    /// Records one microphone (a WaveIn device) into an MP3 file for one stretch of a recording.
    /// </summary>
    public class cInputAudio
    {
        #region Declarations
        /// <summary>Raised when the microphone has stopped and the file is closed.</summary>
        public delegate void delRecordingStopped(object sender);
        public event delRecordingStopped RecordingStopped;

        /// <summary>Set when the microphone could not be opened or started; no file is kept then.</summary>
        public bool bRecordingNotStarted = false;

        private WaveInEvent m_WaveIn = null;
        private LameMP3FileWriter m_Writer = null;
        private string m_FileName = string.Empty;
        #endregion

        #region Recording
        /// <summary>Chooses the file and the WaveIn device number to record from.</summary>
        public void PrepareForRecording(string sFileName, int nDeviceNumber)
        {
            try
            {
                m_FileName = sFileName;
                m_WaveIn = new WaveInEvent();
                m_WaveIn.DeviceNumber = nDeviceNumber;
                m_WaveIn.WaveFormat = new WaveFormat(44100, 1);
                m_WaveIn.DataAvailable += new EventHandler<WaveInEventArgs>(oWaveIn_DataAvailable);
                m_WaveIn.RecordingStopped += new EventHandler<StoppedEventArgs>(oWaveIn_RecordingStopped);
            }
            catch (Exception ex)
            {
                bRecordingNotStarted = true;
                Program.oErrorLog.Write("PrepareForRecording", ex.Message, "cInputAudio");
            }
        }

        /// <summary>Opens the file and starts the microphone; on failure sets bRecordingNotStarted.</summary>
        public void StartRecording()
        {
            try
            {
                m_Writer = new LameMP3FileWriter(m_FileName, m_WaveIn.WaveFormat, 128);
                m_WaveIn.StartRecording();
            }
            catch (Exception ex)
            {
                bRecordingNotStarted = true;
                Program.oErrorLog.Write("StartRecording", ex.Message, "cInputAudio");
                CloseFile();
                if (File.Exists(m_FileName))
                {
                    File.Delete(m_FileName);
                }
            }
        }

        /// <summary>Stops the microphone; the file is closed when it has stopped.</summary>
        public void StopRecording()
        {
            try
            {
                if (m_WaveIn != null && !bRecordingNotStarted)
                {
                    m_WaveIn.StopRecording();
                }
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("StopRecording", ex.Message, "cInputAudio");
            }
        }

        /// <summary>Writes each buffer the microphone delivers.</summary>
        private void oWaveIn_DataAvailable(object sender, WaveInEventArgs e)
        {
            try
            {
                if (m_Writer != null)
                {
                    m_Writer.Write(e.Buffer, 0, e.BytesRecorded);
                }
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("oWaveIn_DataAvailable", ex.Message, "cInputAudio");
            }
        }

        /// <summary>Closes the file and the device, then raises RecordingStopped.</summary>
        private void oWaveIn_RecordingStopped(object sender, StoppedEventArgs e)
        {
            try
            {
                CloseFile();
                m_WaveIn.Dispose();
                m_WaveIn = null;
                if (RecordingStopped != null)
                {
                    RecordingStopped(this);
                }
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("oWaveIn_RecordingStopped", ex.Message, "cInputAudio");
            }
        }

        /// <summary>Finishes and closes the audio file.</summary>
        private void CloseFile()
        {
            try
            {
                if (m_Writer != null)
                {
                    m_Writer.Dispose();
                    m_Writer = null;
                }
            }
            catch (Exception ex)
            {
                Program.oErrorLog.Write("CloseFile", ex.Message, "cInputAudio");
            }
        }
        #endregion
    }
}
