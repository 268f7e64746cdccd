// Stand-in for NAudio.Lame's LameMP3FileWriter (the NAudio.Lame package and its LAME encoder are
// not served here). It has the constructor the recorder calls and writes the audio it is given
// unencoded, in a WAV container; FFmpeg reads the file by its content, whatever its extension.
using NAudio.Wave;

namespace NAudio.Lame
{
    /// <summary>
    /// Writes the samples it is given to a file, as LameMP3FileWriter does, but as WAV instead of MP3.
    /// </summary>
    public class LameMP3FileWriter : WaveFileWriter
    {
        /// <summary>Creates the file; nBitRate (kbit/s for MP3) has no use for unencoded audio.</summary>
        public LameMP3FileWriter(string sOutFileName, WaveFormat oFormat, int nBitRate)
            : base(sOutFileName, oFormat)
        {
        }
    }
}
