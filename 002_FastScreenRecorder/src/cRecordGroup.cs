using System.Collections.Generic;

namespace FastScreenRecorder
{
    /// <summary>
    /// One stretch of a recording, between a start or resume and the next pause or stop: its
    /// screen video and the audio recorded with it. frmMain.CreateVideoFile joins the stretches.
    /// </summary>
    public class cRecordGroup
    {
        /// <summary>The stretch's screen video (named by the ticks of its start).</summary>
        public string VideoFileName { get; set; } = string.Empty;
        /// <summary>The speaker audio pieces of the stretch, each named by the ticks of its start.</summary>
        public List<string> AudioFiles { get; set; } = new List<string>();
        /// <summary>The microphone audio of the stretch; empty when the microphone did not start.</summary>
        public string MicAudioFileName { get; set; } = string.Empty;
        /// <summary>The speaker was recorded in this stretch.</summary>
        public bool RecordSpeaker { get; set; }
        /// <summary>The microphone was recorded in this stretch.</summary>
        public bool RecordMic { get; set; }
    }
}
