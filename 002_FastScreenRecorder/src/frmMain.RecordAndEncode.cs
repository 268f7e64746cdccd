/*
 * Drives ffmpeg as a child process to capture the screen and to turn the recorded pieces into one
 * MP4, and records speaker output to MP3 files through NAudio and LAME. ResumeRecording starts mic
 * capture and a background thread that launches the gdigrab capture; speaker capture starts only
 * when that ffmpeg writes its first stderr line. CreateVideoFile later joins the segment videos in
 * lstRecordGroup and probes each one's length. It then builds one filter graph that places every
 * audio file on the joined timeline by the tick count in its name, adds an optional watermark, and
 * moves the result to the recording folder. Every ffmpeg run is stored in the shared oProcess
 * field, and the flags bGetDuration and bGetTimeForProgress tell oProcess_ErrorDataReceived which
 * stderr lines to parse.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using NAudio.Wave;
using System.Threading;
using NAudio.CoreAudioApi;
using FastScreenRecorder.Properties;
using NAudio.Lame;

namespace FastScreenRecorder
{
    public partial class frmMain : Form
    {
        #region CreateVideoFile

        /// <summary>
        /// Runs ffmpeg in a fixed order and waits for each run: a stream-copy join when there are
        /// two or more segments, one probe per segment to read its duration, then one final encode
        /// that mixes audio and scales the picture. Each wait relies on oProcess still holding the
        /// process CombineFile just started. Any exception jumps to the catch, which only logs it.
        /// This includes an audio name that is not a tick count, or an empty lstRecordGroup, where
        /// File.Move gets an empty source path. In that case the working directory and
        /// lstRecordGroup are left as they were.
        /// </summary>
        private void CreateVideoFile()
        {
            try
            {
                string sFileNames = string.Empty;
                string sVideoFileNameMerged = string.Empty;
                string sAudioMicFileNameMerged = string.Empty;
                string sSpeakerWavFileNameMerged = string.Empty;

                string sMergedFileName = string.Empty;

                // Progress counters start from zero, because the final encode reports its own
                // time= values into nCurrentSegmentTime.
                Program.nPreviousSegmentsTime = 0;
                Program.nCurrentSegmentTime = 0;

                DateTime oDtTempCurrentTime = DateTime.Now;

                string sWatermarkFilePath = string.Empty;
                // Without registration, the embedded watermark image is written into the working
                // directory so the final encode can take it as one more -i input.
                if (!Program.bRegistered)
                {
                    sWatermarkFilePath = Path.Combine(Program.sCurrentWorkingDirectory, "watermark.png");
                    Resources.landavel_logo_watermark_50.Save(sWatermarkFilePath);
                }
                
                // Builds the concat demuxer list with one line per segment, such as file '<video
                // path>'. sMergedFileName ends up as the last segment's video, which is the input
                // used as is when there is only one segment.
                for (int i = 0; i < lstRecordGroup.Count; i++)
                {
                    cRecordGroup oRecordGroup = lstRecordGroup[i];

                    if (!string.IsNullOrEmpty(sFileNames))
                    {
                        sFileNames += Environment.NewLine;
                    }
                    sFileNames += "file '" + oRecordGroup.VideoFileName + "'";

                    sMergedFileName = oRecordGroup.VideoFileName;
                }

                // With two or more segments, the joined file gets a fresh tick-based name in the
                // working directory. -safe 0 lets the list hold absolute paths, and -c copy joins
                // the segments without re-encoding them.
                if (lstRecordGroup.Count > 1)
                {
                    oDt = DateTime.Now;
                    sVideoFileNameMerged = Path.Combine(Program.sCurrentWorkingDirectory, "ScreenVideo_" + oDt.Ticks + ".mp4");

                    // A thread count of zero lets ffmpeg pick its own.
                    int nThreadCountToUse = 0;

                    string sFileNameList = Path.Combine(Program.sCurrentWorkingDirectory, "filenames");

                    File.WriteAllText(sFileNameList, sFileNames);

                    string sTempParam = string.Empty;

                    sTempParam = " -hide_banner -f concat -safe 0 -i \"" + sFileNameList
                        + "\" -c copy -pix_fmt yuv420p -threads " + nThreadCountToUse + " -maxrate 80000k -bufsize 80000k \""
                        + sVideoFileNameMerged + "\"";

                    CombineFile(sTempParam, Program.sFFMPEGPath, Program.sCurrentWorkingDirectory);
                    // The join must finish before the final encode reads its output. A failed wait
                    // is swallowed and the method goes on.
                    if (oProcess != null)
                    {
                        try
                        {
                            oProcess.WaitForExit();
                        }
                        catch (Exception oEx)
                        {

                        }
                    }

                    sMergedFileName = sVideoFileNameMerged;
                }
                
                // bCombineVideoAndAudio picks one of the two final commands.
                // sAudioFilesParamForLavFi collects the audio -i inputs in order, so the k-th one
                // added is ffmpeg input k, with the video at input 0. sAMixParam holds one chain
                // per input, from [k:a] to [ak], and sAudioFilesMergedListForAMix lists those
                // labels for amix.
                bool bCombineVideoAndAudio = false;
                
                string sAudioFilesParam = string.Empty;
                string sAudioFilesParamForLavFi = string.Empty;
                string sAMixParam = string.Empty;
                string sAudioFilesMergedListForAMix = string.Empty;
                int nAudioChannelCount = 0;

                // Summed duration in milliseconds of the segments already handled, which is where
                // the current segment starts on the joined timeline.
                double nTotalTimeForVideo = 0;

                int nAudioChannelCountForWatermark = 0;

                // Each pass first places one segment's audio, then probes that segment. Its length
                // is added to nTotalTimeForVideo before the next segment's audio is placed.
                for (int i = 0; i < lstRecordGroup.Count; i++)
                {
                    bGetTimeForProgress = false;

                    cRecordGroup oRecordGroup = lstRecordGroup[i];
                    
                    DateTime oDtVideoCreationTime = DateTime.MinValue;
                    // Every audio offset in this segment is measured from the file system creation
                    // time of the segment's video file, compared with the tick count in each audio
                    // file's name.
                    FileInfo oFileInfo = new FileInfo(oRecordGroup.VideoFileName);
                    oDtVideoCreationTime = oFileInfo.CreationTime;
                    oFileInfo = null;

                    if (oRecordGroup.RecordSpeaker)
                    {
                        nAudioChannelCountForWatermark = nAudioChannelCount;

                        // A segment can hold several speaker MP3 files, one per stretch of
                        // non-empty buffers in OnDataAvailable, and each is placed by the tick
                        // count in its name.
                        for (int j = 0; j < oRecordGroup.AudioFiles.Count; j++)
                        {
                            bCombineVideoAndAudio = true;

                            string sAudioFileName = oRecordGroup.AudioFiles[j];

                            string sFileNameWithoutExtension = Path.GetFileNameWithoutExtension(sAudioFileName);

                            // The name without its extension must be a DateTime tick count.
                            // Otherwise Convert.ToInt64 throws and the whole method ends in the
                            // catch.
                            DateTime oDtNow = new DateTime(Convert.ToInt64(sFileNameWithoutExtension));

                            TimeSpan oTS = oDtNow.Subtract(oDtVideoCreationTime);

                            string sTempStrDeelay = string.Empty;
                            string sTempStrSS = string.Empty;

                            long nTotalMillSeconds = Convert.ToInt64(oTS.TotalMilliseconds);
                            double nTotalTime = oTS.TotalSeconds;

                            // Audio that began after the video file was created is delayed, and
                            // audio that began before it is trimmed. Trace for a second segment
                            // after a 12.5 s first one, so nTotalTimeForVideo is 12500. A file
                            // starting 300 ms after the video gives adelay=12800|12800, one value
                            // per stereo channel. A file starting 400 ms before gives -ss 0.4 and
                            // adelay=12500|12500.
                            if (nTotalMillSeconds > 0)
                            {
                                if (nTotalTimeForVideo > 0)
                                {
                                    nTotalMillSeconds = nTotalMillSeconds + Convert.ToInt64(nTotalTimeForVideo);
                                }
                                sTempStrDeelay = "adelay=" + nTotalMillSeconds + "|" + nTotalMillSeconds + ",";

                                // For a later file in the same segment, the silent input's length
                                // is the gap between this file's start and the previous file's
                                // start, not the offset from the video.
                                if (j > 0)
                                {
                                    string sPreviousFileName = oRecordGroup.AudioFiles[j - 1];
                                    string sPreviousFileNameWithoutExtension = Path.GetFileNameWithoutExtension(sPreviousFileName);

                                    DateTime oDtNowPrev = new DateTime(Convert.ToInt64(sPreviousFileNameWithoutExtension));

                                    TimeSpan oTSPrev = oDtNow.Subtract(oDtNowPrev);
                                    
                                    nTotalTime = oTSPrev.TotalSeconds;
                                }


                                // This branch adds two inputs: first a silent stereo 48 kHz
                                // anullsrc mixed with no delay, then, after the if, the file
                                // itself. The counter therefore goes up once here and once below,
                                // which keeps each [k:a] label in step with the input order.
                                nAudioChannelCount++;
                                nAudioChannelCountForWatermark++;

                                sAMixParam += "[" + nAudioChannelCount + ":a] volume=1.0[a" + nAudioChannelCount + "];";
                                sAudioFilesMergedListForAMix += "[a" + nAudioChannelCount + "]";

                                // sTempStrSS is still empty in this branch, so only -t goes in
                                // front of -f lavfi. That -t bounds the silent input, which would
                                // otherwise have no end, to nTotalTime seconds.
                                sAudioFilesParamForLavFi += sTempStrSS + " -t " + GetFormattedTimestringFromDoubleForFFMpeg(nTotalTime) + " -f lavfi -i " + "anullsrc=channel_layout=stereo:sample_rate=48000";

                            }
                            else
                            {
                                // A negative offset means the audio started first, so its lead is
                                // skipped with -ss. For example, -1500 ms gives -ss 1.5. In the
                                // first segment no adelay is added at all.
                                nTotalMillSeconds = nTotalMillSeconds * -1;
                                sTempStrSS = " -ss " + ((double)nTotalMillSeconds / 1000);

                                if (nTotalTimeForVideo > 0)
                                {
                                    nTotalMillSeconds = 0;

                                    nTotalMillSeconds = nTotalMillSeconds + Convert.ToInt64(nTotalTimeForVideo);
                                    sTempStrDeelay = "adelay=" + nTotalMillSeconds + "|" + nTotalMillSeconds + ",";
                                }
                            }
                            // The audio file itself. Its -ss, if any, is written before its -i so
                            // it applies to this input only.
                            nAudioChannelCount++;
                            nAudioChannelCountForWatermark++;

                            sAMixParam += "[" + nAudioChannelCount + ":a]" + sTempStrDeelay + " volume=1.0[a" + nAudioChannelCount + "];";
                            sAudioFilesMergedListForAMix += "[a" + nAudioChannelCount + "]";

                            sAudioFilesParamForLavFi += sTempStrSS + " -i \"" + sAudioFileName + "\"";
                        }
                    }

                    // A segment has at most one mic file. It is placed by the same offset rules as
                    // the speaker files but gets no silent companion input.
                    if (oRecordGroup.RecordMic)
                    {
                        if (!string.IsNullOrEmpty(oRecordGroup.MicAudioFileName)  && File.Exists(oRecordGroup.MicAudioFileName) && File.Exists(oRecordGroup.MicAudioFileName))
                        {
                            bCombineVideoAndAudio = true;

                            string sAudioFileName = oRecordGroup.MicAudioFileName;
                            string sFileNameWithoutExtension = Path.GetFileNameWithoutExtension(sAudioFileName);
                            DateTime oDtNow = new DateTime(Convert.ToInt64(sFileNameWithoutExtension));
                            
                            TimeSpan oTS = oDtNow.Subtract(oDtVideoCreationTime);
                            
                            // The counter advances before the chain is built, so this file's [k:a]
                            // label matches its position as the next -i.
                            nAudioChannelCount = nAudioChannelCount + 1;

                            string sTempStrDeelay = string.Empty;
                            string sTempStrSS = string.Empty;

                            long nTotalMillSeconds;
                            nTotalMillSeconds = Convert.ToInt64(oTS.TotalMilliseconds);
                            
                            if (nTotalMillSeconds > 0)
                            {
                                sTempStrDeelay = "adelay=" + nTotalMillSeconds + "|" + nTotalMillSeconds + ",";
                            }
                            else
                            {
                                nTotalMillSeconds = nTotalMillSeconds * -1;
                                sTempStrSS = " -ss " + ((double)nTotalMillSeconds / 1000);
                            }

                            // From the second segment on, the mic is delayed by the segment's
                            // start plus its own offset when it started after the video. When it
                            // started first, its lead is cut with -ss above and, as for the speaker
                            // pieces, only the segment's start delays it.
                            if (nTotalTimeForVideo > 0)
                            {
                                if (!string.IsNullOrEmpty(sTempStrSS))
                                {
                                    nTotalMillSeconds = 0;
                                }

                                nTotalMillSeconds += Convert.ToInt64(nTotalTimeForVideo);
                                sTempStrDeelay = "adelay=" + nTotalMillSeconds + "|" + nTotalMillSeconds + ",";
                            }

                            sAMixParam += "[" + nAudioChannelCount + ":a]" + sTempStrDeelay + " volume=1.0[a" + nAudioChannelCount + "];";
                            sAudioFilesMergedListForAMix += "[a" + nAudioChannelCount + "]";

                            sAudioFilesParamForLavFi += sTempStrSS + " -i \"" + sAudioFileName + "\"";
                        }
                    }

                    // Probe run: ffmpeg given only -i prints the input's details, including the
                    // Duration line, to stderr and exits. bGetDuration makes
                    // oProcess_ErrorDataReceived parse that line into m_VideoDuration.
                    bGetDuration = true;
                    // Reset first, so that a probe whose Duration line is never parsed adds zero
                    // rather than the previous segment's length.
                    m_VideoDuration = TimeSpan.Zero;

                    CombineFile(" -hide_banner -i \"" + oRecordGroup.VideoFileName + "\"", Program.sFFMPEGPath, Program.sCurrentWorkingDirectory);
                    if (oProcess != null)
                    {
                        try
                        {
                            // One wait at a time with oProcess_Exited's: two at once make one of them
                            // return before the Duration line was read.
                            lock (oProcess)
                            {
                                oProcess.WaitForExit();
                            }
                        }
                        catch (Exception oEx)
                        {
                            
                        }
                    }

                    bGetDuration = false;

                    // Kept in milliseconds. For example, a 12.35 s segment adds 12350 to every
                    // delay in the following segments.
                    nTotalTimeForVideo = nTotalTimeForVideo + m_VideoDuration.TotalMilliseconds;
                }

                // Audio inputs take indexes 1 to nAudioChannelCount, so the watermark, when
                // present, gets the next index.
                int nTotalInputFiles = nAudioChannelCount;

                string sTempStrWatermark = string.Empty;
                string sTempStrWatermark_Overlay = string.Empty;
                string sTempStrVideoMapping = string.Empty;

                sTempStrVideoMapping = "\"[v]\"";

                // In the audio branch the watermark -i follows every audio input, so its index is
                // nAudioChannelCount + 1. In the silent branch it comes before anullsrc and
                // nothing was counted, so it is index 1, which the same arithmetic gives. The
                // overlay sets the image 15 pixels in from the right and bottom edges and outputs
                // [ov1], which the -map then picks.
                if (!Program.bRegistered)
                {
                    sTempStrWatermark = " -i \"" + sWatermarkFilePath + "\"";
                    nTotalInputFiles++;

                    sTempStrWatermark_Overlay = "[v][" + nTotalInputFiles + ":v] overlay=(W-w-15):(H-h-15)[ov1];";
                    sTempStrVideoMapping = "\"[ov1]\"";
                    nTotalInputFiles++;
                }
                
                // The final encode sends [0:v] through a one-input concat and format=yuv420p to
                // make [v]. Every audio chain feeds amix, whose input count includes the silent
                // inputs. -s scales the output to the selected size, and -t cuts it at the summed
                // segment length in seconds; for example, 25500 ms gives -t 25.5.
                if (bCombineVideoAndAudio)
                {
                    oDt = DateTime.Now;
                    string sTempFilePath = string.Empty;
                    sTempFilePath = Path.Combine(Program.sCurrentWorkingDirectory, "ScreenVideo_" + oDt.Ticks + ".mp4");

                    string sTempStrCombineVideoAndAudio = string.Empty;
                    sTempStrCombineVideoAndAudio = " -hide_banner -i \"" + sMergedFileName + "\""
                        + sAudioFilesParamForLavFi + sTempStrWatermark + " -filter_complex \"[0:v]null[v1]; [v1] concat=n=1:v=1:a=0,format=yuv420p[v];" + sTempStrWatermark_Overlay + sAMixParam + sAudioFilesMergedListForAMix + "amix=inputs=" + nAudioChannelCount + "[a]\" -map " + sTempStrVideoMapping + " -map \"[a]\" -s \"" + Program.nToUseSelectedResWidth + "x" + Program.nToUseSelectedResHeight + "\" -threads 0 -rtbufsize 150M -maxrate 150M -bufsize 150M -preset veryfast -t " + GetFormattedTimestringFromDoubleForFFMpeg(nTotalTimeForVideo / 1000) + " \"" + sTempFilePath + "\"";
                    
                    // Progress lines are parsed only while this final encode runs.
                    bGetTimeForProgress = true;

                    CombineFile(sTempStrCombineVideoAndAudio, Program.sFFMPEGPath, Program.sCurrentWorkingDirectory);
                    if (oProcess != null)
                    {
                        try
                        {
                            oProcess.WaitForExit();
                        }
                        catch (Exception oEx)
                        {
                            
                        }
                    }

                    bGetTimeForProgress = false;

                    sMergedFileName = sTempFilePath;
                }
                else
                {
                    // No audio was placed, so one anullsrc input with no end of its own stands in
                    // and the output still has an audio stream. amix=inputs=1 has no labelled
                    // input, so ffmpeg feeds it that unused stream, and -t ends the run at the
                    // video's length.
                    oDt = DateTime.Now;
                    string sTempFilePath = string.Empty;
                    sTempFilePath = Path.Combine(Program.sCurrentWorkingDirectory, "ScreenVideo_" + oDt.Ticks + ".mp4");

                    string sTempStrCombineVideoAndAudio = string.Empty;
                    sTempStrCombineVideoAndAudio = " -hide_banner -i \"" + sMergedFileName + "\""
                        + sTempStrWatermark + " -f lavfi -i " + "anullsrc=channel_layout=stereo:sample_rate=48000 -filter_complex \"[0:v]null[v1]; [v1] concat=n=1:v=1:a=0,format=yuv420p[v];" + sTempStrWatermark_Overlay + sAMixParam + sAudioFilesMergedListForAMix + "amix=inputs=1[a]\" -map " + sTempStrVideoMapping + " -map \"[a]\" -s \"" + Program.nToUseSelectedResWidth + "x" + Program.nToUseSelectedResHeight + "\" -threads 0 -rtbufsize 150M -maxrate 150M -bufsize 150M -preset veryfast -t " + GetFormattedTimestringFromDoubleForFFMpeg(nTotalTimeForVideo / 1000) + " \"" + sTempFilePath + "\"";

                    bGetTimeForProgress = true;

                    CombineFile(sTempStrCombineVideoAndAudio, Program.sFFMPEGPath, Program.sCurrentWorkingDirectory);
                    if (oProcess != null)
                    {
                        try
                        {
                            oProcess.WaitForExit();
                        }
                        catch (Exception oEx)
                        {
                            
                        }
                    }

                    bGetTimeForProgress = false;

                    sMergedFileName = sTempFilePath;
                }

                DateTime oDateTime = DateTime.Now;
                if (!Directory.Exists(Program.sRecordingLocation))
                {
                    Directory.CreateDirectory(Program.sRecordingLocation);
                }

                Program.sCurrentVideoFileName = string.Empty;
                // Month and day are not zero-padded, unlike the hour, minute and second parts.
                Program.sCurrentVideoFileName = Path.Combine(Program.sRecordingLocation, "ScreenVideo_" + oDateTime.Year + oDateTime.Month + oDateTime.Day + "_" + oDateTime.Hour.ToString("00") + oDateTime.Minute.ToString("00") + oDateTime.Second.ToString("00") + ".mp4");
                // The move must come before the working directory is deleted below. That delete is
                // recursive and removes the segment videos, the audio files, the concat list and
                // the watermark.
                File.Move(sMergedFileName, Program.sCurrentVideoFileName);
                
                if (Directory.Exists(Program.sCurrentWorkingDirectory))
                {
                    Directory.Delete(Program.sCurrentWorkingDirectory, true);
                }

                // Clearing the speaker capture device makes ResumeRecording create a new one next
                // time.
                if (captureDevice != null)
                {
                    captureDevice.Dispose();
                    captureDevice = null;
                }

                lstRecordGroup.Clear();
                
                if (ai != null)
                {
                    ai(this);
                }
            }
            catch (Exception oEx)
            {
                Program.oErrorLog.Write("CreateVideoFile", oEx.Message, "frmMain");
            }
        }
        #endregion CreateVideoFile
        
        #region GetFormattedTimestringFromDoubleForFFMpeg
        
        /// <summary>
        /// Formats a seconds value as an ffmpeg duration: the integer part, a dot, then the last
        /// run of digits in the fraction's ToString text. For 12.5, the fraction text is 0.5, its
        /// digit runs are 0 and 5, and the result is 12.5. For 12, the text is 0 with a single run,
        /// so the default 0 is kept and the result is 12.0. Only digit runs are read, so a comma
        /// decimal separator in the current culture still produces a dot. An exception leaves the
        /// result empty.
        /// </summary>
        public static string GetFormattedTimestringFromDoubleForFFMpeg(double nPassedTimeValue)
        {
            string sFinalString = string.Empty;

            try
            {
                long nTemp = (long)nPassedTimeValue;

                double nTempdb = nPassedTimeValue - nTemp;
                
                string sStrTemp = nTempdb.ToString();
                
                string sPattern = @"([\d]{1,})";
                
                string sFractionSeconds = "0";

                MatchCollection moMatches = Regex.Matches(sStrTemp, sPattern, RegexOptions.Singleline);

                // Two or more runs mean the text had a leading zero and fraction digits, and the
                // last run holds the fraction digits.
                if (moMatches != null && moMatches.Count > 1)
                {
                    Match moMatchCaptionList = moMatches[moMatches.Count - 1];

                    if (moMatchCaptionList != null && !string.IsNullOrEmpty(moMatchCaptionList.Value) && moMatchCaptionList.Groups.Count > 1 && !string.IsNullOrEmpty(moMatchCaptionList.Groups[1].Value))
                    {
                        sFractionSeconds = moMatchCaptionList.Groups[1].Value;
                    }
                }
                sFinalString = nTemp.ToString() + "." + sFractionSeconds;
            }
            catch (Exception oEx)
            {
                
            }

            return sFinalString;
        }
        
        #endregion GetFormattedTimestringFromDoubleForFFMpeg

        #region FinalizeWaveFile
        
        /// <summary>
        /// Disposing the LAME writer finishes the current MP3 file. Setting writer to null makes
        /// OnDataAvailable open a new file, with a new name, on the next non-empty buffer.
        /// </summary>
        private void FinalizeWaveFile()
        {
            try
            {
                if (writer != null)
                {
                    writer.Dispose();
                }

                writer = null;
            }
            catch (Exception oEx)
            {
                Program.oErrorLog.Write("FinalizeWaveFile", oEx.Message, "frmMain");
            }
        }

        #endregion FinalizeWaveFile

        #region OnDataAvailable

        /// <summary>
        /// NAudio raises this on a capture thread, so the call is marshalled to the UI thread with a
        /// copy of the buffer, which the capture reuses. writer and the file list are then only
        /// touched there.
        /// </summary>
        private void OnDataAvailable(object sender, WaveInEventArgs e)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.BeginInvoke(new EventHandler<WaveInEventArgs>(OnDataAvailable), new object[] { sender, new WaveInEventArgs((byte[])e.Buffer.Clone(), e.BytesRecorded) });
                }
                else
                {
                    // A non-empty buffer opens a writer if none is open and then appends to it,
                    // while the first empty buffer after data closes the file. Each stretch of
                    // captured sound therefore becomes its own MP3 in the working directory,
                    // listed in lstAudioFiles.
                    if (e.BytesRecorded > 0)
                    {
                        if (writer == null)
                        {
                            outputFilename = GetFileName();
                            string sPath = Path.Combine(Program.sCurrentWorkingDirectory, outputFilename);

                            // The MP3 is encoded at 128 kbps from the capture device's own wave
                            // format. The path is added only when the file is opened, so each file
                            // appears in the list once.
                            writer = new LameMP3FileWriter(sPath, captureDevice.WaveFormat, 128);

                            lstAudioFiles.Add(sPath);
                        }
                        writer.Write(e.Buffer, 0, e.BytesRecorded);

                        bPreviousHasData = true;
                    }
                    else
                    {
                        if (bPreviousHasData)
                        {
                            FinalizeWaveFile();
                        }

                        bPreviousHasData = false;
                    }
                }
            }
            catch (Exception oEx)
            {
                Program.oErrorLog.Write("OnDataAvailable", oEx.Message, "frmMain");
            }
        }

        #endregion OnDataAvailable

        #region SetControlStates

        /// <summary>
        /// Only the recording-API group box changes: it is disabled while isRecording is true and
        /// enabled when it is false.
        /// </summary>
        private void SetControlStates(bool isRecording)
        {
            try
            {
                groupBoxRecordingApi.Enabled = !isRecording;
            }
            catch (Exception oEx)
            {
                Program.oErrorLog.Write("SetControlStates", oEx.Message, "frmMain");
            }
        }
        #endregion SetControlStates 

        #region RecordVideo

        /// <summary>
        /// Builds a gdigrab command for the selected rectangle at 25 fps, drawing the cursor only
        /// when Program.bRecordMouse is set. It encodes with libx264 ultrafast and zerolatency at
        /// CRF 20 in yuv420p into &lt;ticks&gt;.mp4 in the working directory, and -y overwrites a
        /// file of the same name. CombineFile returns once ffmpeg has started, so this thread ends
        /// while the capture keeps running.
        /// </summary>
        private void RecordVideo()
        {
            try
            {
                oDt = DateTime.Now;
                sVideoFileName = Path.Combine(Program.sCurrentWorkingDirectory, oDt.Ticks + ".mp4");

                int nMouseParam = 0;

                if (Program.bRecordMouse)
                {
                    nMouseParam = 1;
                }

                string hi = " -hide_banner -rtbufsize 150M -f gdigrab -framerate 25 -offset_x " + Program.nToUseOffSetX
                    + " -offset_y " + Program.nToUseOffsetY
                    + " -video_size " + Program.nToUseSelectedResWidth + "x" + Program.nToUseSelectedResHeight + " -draw_mouse " + nMouseParam + " -i desktop -c:v libx264 -r 25 -preset ultrafast -tune zerolatency -crf 20 -pix_fmt yuv420p -movflags +faststart -y \"" + sVideoFileName + "\"";

                CombineFile(hi, Program.sFFMPEGPath, Program.sCurrentWorkingDirectory);
                oDt = DateTime.Now;
            }
            catch (Exception oEx)
            {
                Program.oErrorLog.Write("RecordVideo", oEx.Message, "frmMain");
            }
        }

        #endregion RecordVideo

        #region CombineFile

        /// <summary>
        /// Starts ffmpeg with sParams and returns without waiting. The new Process replaces
        /// whatever oProcess held, and the handlers attached here parse its stderr and clear
        /// oProcess when it exits. The asynchronous reads begin right after Start so both pipes
        /// keep draining while a caller waits, and the handlers run on thread-pool threads, not the
        /// UI thread. A failed start is only logged, and oProcess is left holding the unstarted
        /// Process.
        /// </summary>
        private void CombineFile(string sParams, string sFFMPEGPath, string sWorkingDirectory)
        {
            try
            {
                // Start the child process.
                System.Diagnostics.ProcessStartInfo pStartInfo = new System.Diagnostics.ProcessStartInfo(sFFMPEGPath);
                pStartInfo.Arguments = sParams;
                pStartInfo.CreateNoWindow = true;
                pStartInfo.ErrorDialog = false;
                pStartInfo.RedirectStandardOutput = true;
                pStartInfo.RedirectStandardError = true;
                pStartInfo.UseShellExecute = false;
                pStartInfo.RedirectStandardInput = true;
                pStartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
                pStartInfo.WorkingDirectory = sWorkingDirectory;

                oProcess = new System.Diagnostics.Process();
                oProcess.StartInfo = pStartInfo;
                // Without this, Exited is never raised.
                oProcess.EnableRaisingEvents = true;
                oProcess.Exited += new System.EventHandler(oProcess_Exited);
                oProcess.OutputDataReceived += new System.Diagnostics.DataReceivedEventHandler(oProcess_OutputDataReceived);
                oProcess.ErrorDataReceived += new System.Diagnostics.DataReceivedEventHandler(oProcess_ErrorDataReceived);
                oProcess.Start();
                oProcess.BeginErrorReadLine();
                oProcess.BeginOutputReadLine();
            }
            catch (Exception oEx)
            {
                Program.oErrorLog.Write("CombineFile", oEx.Message, "frmMain");
            }
        }

        #endregion CombineFile

        #region oProcess_ErrorDataReceived

        /// <summary>
        /// ffmpeg writes both its input details and its progress to stderr, so all parsing of its
        /// output happens here.
        /// </summary>
        private void oProcess_ErrorDataReceived(object sender, System.Diagnostics.DataReceivedEventArgs e)
        {
            try
            {
                // This local hides the oProcess field; it is the process that produced the line.
                System.Diagnostics.Process oProcess = (System.Diagnostics.Process)sender;
                
                // The first stderr line after ResumeRecording clears bAudioRecordingStarted starts
                // speaker capture, which ties its start to the moment ffmpeg begins writing. Later
                // lines, including those from probe and encode runs, skip this until the next
                // resume. A capture that fails to start is logged and flagged in
                // bSpeakerRecordingNotStarted.
                if (!bAudioRecordingStarted)
                {
                    bAudioRecordingStarted = true;

                    if (Program.bRecordSpeaker)
                    {
                        try
                        {
                            captureDevice.StartRecording();
                        }
                        catch (Exception oEx)
                        {
                            Program.oErrorLog.Write("oVideoRecordProcess_ErrorDataReceived", oEx.Message, "frmMain");
                            bSpeakerRecordingNotStarted = true;
                        }
                    }

                    Program.bResumeProcessRunning = false;
                    Program.bStartProcessRunning = false;
                }

                // Probe mode takes precedence over progress mode. The input line looks like "
                // Duration: 00:01:02.35, start: 0.000000, bitrate: ...". Splitting on commas
                // isolates the Duration block, and the regex groups give 00, 01 and 02.35.
                if (bGetDuration)
                {
                    if (!string.IsNullOrEmpty(e.Data) && e.Data.Contains("Duration"))
                    {
                        string[] lstBlocks = e.Data.Split(new string[] { "," }, StringSplitOptions.None);

                        foreach (string sBlock in lstBlocks)
                        {
                            if (sBlock.Contains("Duration"))
                            {
                                string sDurationPattern = @"Duration\:\ (.*?):(.*?):(.*?)(\s|$)";
                                Match oMatch = Regex.Match(sBlock, sDurationPattern, RegexOptions.Singleline | RegexOptions.Multiline | RegexOptions.IgnoreCase);

                                if (oMatch != null && !string.IsNullOrEmpty(oMatch.Value) && oMatch.Groups.Count > 3)
                                {
                                    // Trace: 0 * 3600 + 1 * 60 + 2, plus the two fraction digits
                                    // 35 / 100, gives 62.35 s. Fractions of one to three digits
                                    // are scaled, and a fraction of any other length adds nothing.
                                    // The sums run through Convert.ToSingle, so precision is that
                                    // of a float.
                                    double nFraction = 0;

                                    double nTotalSeconds = Convert.ToSingle(oMatch.Groups[1].Value) * 3600f;
                                    nTotalSeconds += Convert.ToSingle(oMatch.Groups[2].Value) * 60f;
                                    string sSecondsWithFraction = oMatch.Groups[3].Value;

                                    string[] lstSeconds = sSecondsWithFraction.Split(new string[] { "." }, StringSplitOptions.None);

                                    if (!string.IsNullOrEmpty(lstSeconds[0]))
                                    {
                                        nTotalSeconds += Convert.ToSingle(lstSeconds[0]);
                                    }
                                    
                                    if (lstSeconds.Length > 1 && !string.IsNullOrEmpty(lstSeconds[1]))
                                    {
                                        if (lstSeconds[1].Length == 1)
                                        {
                                            nFraction = Convert.ToSingle(lstSeconds[1]) / 10f;
                                        }
                                        else if (lstSeconds[1].Length == 2)
                                        {
                                            nFraction = Convert.ToSingle(lstSeconds[1]) / 100f;
                                        }
                                        else if (lstSeconds[1].Length == 3)
                                        {
                                            nFraction = Convert.ToSingle(lstSeconds[1]) / 1000f;
                                        }
                                    }
                                    nTotalSeconds += nFraction;
                                    m_VideoDuration = TimeSpan.FromSeconds(nTotalSeconds);
                                }
                                // Only the first Duration block in a line is used.
                                break;
                            }
                        }
                    }
                }
                else if (bGetTimeForProgress)
                {
                    // Progress lines begin with frame= or size= and carry time=HH:MM:SS.ss. The
                    // lower-cased copy is used only for the prefix test; the regex runs on the
                    // original text with IgnoreCase.
                    string sTempData = e.Data;

                    if (!string.IsNullOrEmpty(sTempData))
                    {
                        sTempData = sTempData.ToLower();
                        
                        if (sTempData.StartsWith("frame=") || sTempData.StartsWith("size="))
                        {
                            string sDurationPattern = @"time=[ ]{0,}(.*?):(.*?):(.*?)(\s|$)";
                            Match oMatch = Regex.Match(e.Data, sDurationPattern, RegexOptions.Singleline | RegexOptions.Multiline | RegexOptions.IgnoreCase);
                            if (oMatch != null && !string.IsNullOrEmpty(oMatch.Value) && oMatch.Groups.Count > 3)
                            {
                                // Seconds are built the same way as the Duration value above. For
                                // example, time=00:00:07.40 gives 7.4.
                                double nFraction = 0;

                                double nTotalSeconds = Convert.ToSingle(oMatch.Groups[1].Value) * 3600f;
                                nTotalSeconds += Convert.ToSingle(oMatch.Groups[2].Value) * 60f;
                                string sSecondsWithFraction = oMatch.Groups[3].Value;

                                string[] lstSeconds = sSecondsWithFraction.Split(new string[] { "." }, StringSplitOptions.None);
                                if (!string.IsNullOrEmpty(lstSeconds[0]))
                                {
                                    nTotalSeconds += Convert.ToSingle(lstSeconds[0]);
                                }

                                if (lstSeconds.Length > 1 && !string.IsNullOrEmpty(lstSeconds[1]))
                                {
                                    if (lstSeconds[1].Length == 1)
                                    {
                                        nFraction = Convert.ToSingle(lstSeconds[1]) / 10f;
                                    }
                                    else if (lstSeconds[1].Length == 2)
                                    {
                                        nFraction = Convert.ToSingle(lstSeconds[1]) / 100f;
                                    }
                                    else if (lstSeconds[1].Length == 3)
                                    {
                                        nFraction = Convert.ToSingle(lstSeconds[1]) / 1000f;
                                    }
                                }
                                nTotalSeconds += nFraction;
                                
                                // nCurrentSegmentTime is written, and aj called, only when the
                                // parsed seconds differ from the stored value.
                                if (Program.nCurrentSegmentTime != nTotalSeconds)
                                {
                                    Program.nCurrentSegmentTime = nTotalSeconds;
                                    if (aj != null)
                                    {
                                        aj(this);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception oEx)
            {
                Program.oErrorLog.Write("oProcess_ErrorDataReceived", oEx.Message, "frmMain");
            }
        }
        #endregion oProcess_ErrorDataReceived

        #region oProcess_OutputDataReceived

        /// <summary>
        /// ffmpeg's stdout is read asynchronously, and each line that arrives is dropped here.
        /// </summary>
        private void oProcess_OutputDataReceived(object sender, System.Diagnostics.DataReceivedEventArgs e)
        {
        }

        #endregion oProcess_OutputDataReceived

        #region oProcess_Exited

        private void oProcess_Exited(object sender, EventArgs e)
        {
            try
            {
                // Lets the output handlers read FFmpeg's last lines (the Duration the join uses) first,
                // and clears only this process: a later one may already be in oProcess. The lock keeps
                // this wait apart from CreateVideoFile's wait on the same process.
                lock (sender)
                {
                    ((System.Diagnostics.Process)sender).WaitForExit();
                    if (oProcess == sender)
                    {
                        oProcess = null;
                    }
                }
            }
            catch (Exception oEx)
            {
                
            }
        }
        #endregion oProcess_Exited

        #region button3_Click
        
        private void button3_Click(object sender, EventArgs e)
        {
            try
            {
                PauseRecording();
            }
            catch (Exception oEx)
            {
                Program.oErrorLog.Write("button3_Click", oEx.Message, "frmMain");
            }
        }

        /// <summary>
        /// bRecordingPaused is already true by the time StopRecording runs.
        /// </summary>
        public void PauseRecording()
        {
            try
            {
                bRecordingPaused = true;
                StopRecording();
            }
            catch (Exception oEx)
            {
                Program.oErrorLog.Write("PauseRecording", oEx.Message, "frmMain");
            }
        }
        #endregion button3_Click

        #region button4_Click
        
        private void button4_Click(object sender, EventArgs e)
        {
            try
            {
                ResumeRecording();
            }
            catch (Exception oEx)
            {
                Program.oErrorLog.Write("button4_Click", oEx.Message, "frmMain");
            }
        }

        /// <summary>
        /// Starts a new segment. It clears the start flags so the next ffmpeg stderr line starts
        /// speaker capture, prepares speaker and mic capture, and locks the API group box. It then
        /// launches RecordVideo on a background thread; speaker capture itself is not started here.
        /// </summary>
        public void ResumeRecording()
        {
            try
            {
                bSpeakerRecordingNotStarted = false;
                bAudioRecordingStarted = false;

                bRecordingPaused = false;

                // lstAudioFiles is reused across segments and emptied at the start of each speaker
                // segment.
                if (lstAudioFiles == null)
                {
                    lstAudioFiles = new List<string>();
                }

                if (Program.bRecordSpeaker)
                {
                    if (captureDevice == null)
                    {
                        captureDevice = CreateWaveInDevice();
                    }

                    lstAudioFiles.Clear();
                }

                if (Program.bRecordMic)
                {
                    // The selected mic name must be a key in oDictNameWiseNumber. A missing key
                    // throws, and the catch logs it, so neither the mic nor the video capture
                    // starts.
                    deviceNumber = oDictNameWiseNumber[Program.sSelectedMicDevice];
                    string sSelectedMicName = Program.sSelectedMicDevice;

                    // Every WASAPI device in lstWasapiDevices is unmuted before the mic starts.
                    for (int i = 0; i < lstWasapiDevices.Count; i++)
                    {
                        MMDevice device = lstWasapiDevices[i];
                        device.AudioEndpointVolume.Mute = false;
                    }

                    oDt = DateTime.Now;
                    // The mic file is named by the current tick count, the form CreateVideoFile
                    // parses to place it on the timeline.
                    sAudioMicFileName = Path.Combine(Program.sCurrentWorkingDirectory, oDt.Ticks + ".mp3");
                    
                    if (oInputAudio != null)
                    {
                        oInputAudio = null;
                    }

                    oInputAudio = new cInputAudio();
                    oInputAudio.RecordingStopped += new cInputAudio.delRecordingStopped(oInputAudio_RecordingStopped);
                    oInputAudio.PrepareForRecording(sAudioMicFileName, deviceNumber);
                    oInputAudio.StartRecording();
                    
                    // When cInputAudio reports that it did not start, sAudioMicFileName is left
                    // empty.
                    if (oInputAudio.bRecordingNotStarted)
                    {
                        sAudioMicFileName = string.Empty;
                    }
                }

                SetControlStates(true);

                // A background thread does not keep the process alive at exit. It only launches
                // ffmpeg and then returns.
                ThreadStart ts = new ThreadStart(RecordVideo);
                Thread videoThread = new Thread(ts);
                videoThread.IsBackground = true;
                videoThread.Start();
            }
            catch (Exception oEx)
            {
                Program.oErrorLog.Write("ResumeRecording", oEx.Message, "frmMain");
            }
        }

        #endregion button4_Click

        #region button5_Click
        
        private void button5_Click(object sender, EventArgs e)
        {
            try
            {
                // Only a Yes answer discards the recording.
                if (MessageBox.Show("Do you want to discard recording.", "Discard Recording", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    DiscardRecording();
                }
            }
            catch (Exception oEx)
            {
                Program.oErrorLog.Write("button5_Click", oEx.Message, "frmMain");
            }
        }

        /// <summary>
        /// Drops every recorded segment from lstRecordGroup and enables the API group box again.
        /// This method deletes no files.
        /// </summary>
        public void DiscardRecording()
        {
            try
            {
                lstRecordGroup.Clear();
                SetControlStates(false);
            }
            catch (Exception oEx)
            {
                Program.oErrorLog.Write("DiscardRecording", oEx.Message, "frmMain");
            }
        }
        #endregion button5_Click

        #region btnClose_Click
        
        private void btnClose_Click(object sender, EventArgs e)
        {
            try
            {
                this.Close();
            }
            catch (Exception oEx)
            {
                Program.oErrorLog.Write("DiscardRecording", oEx.Message, "frmMain");
            }
        }

        #endregion btnClose_Click

        #region btnMinimize_Click

        private void btnMinimize_Click(object sender, EventArgs e)
        {
            try
            {
                this.WindowState = FormWindowState.Minimized;
            }
            catch (Exception oEx)
            {
                Program.oErrorLog.Write("btnMinimize_Click", oEx.Message, "frmMain");
            }
        }

        #endregion btnMinimize_Click

        #region pnlHeader_MouseDown

        private void pnlHeader_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                Program.DragForm(this, e);
            }
            catch (Exception oEx)
            {
                Program.oErrorLog.Write("pnlHeader_MouseDown", oEx.Message, "frmMain");
            }
        }

        #endregion pnlHeader_MouseDown
        
        #region rdFullScreen_CheckedChanged
        
        /// <summary>
        /// Acts only on a switch into full screen; the flag check keeps a repeated CheckedChanged
        /// from redoing the work. ShowAreaSelection already calls ChangeResolution once before the
        /// call here.
        /// </summary>
        private void rdFullScreen_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (rdFullScreen.Checked && !Program.bFullScreen)
                {
                    Program.bFullScreen = true;
                    SetAreaState();

                    ShowAreaSelection();
                    if (oAreaSelection != null)
                    {
                        oAreaSelection.ChangeResolution();
                    }                    
                }
            }
            catch (Exception oEx)
            {
                Program.oErrorLog.Write("rdFullScreen_CheckedChanged", oEx.Message, "frmMain");
            }
        }

        #endregion rdFullScreen_CheckedChanged
        
        #region tabFullScreen_CheckedChanged
        
        /// <summary>
        /// Same steps as the radio button, for the tab control. Because Program.bFullScreen is set
        /// by whichever handler runs first, only one of them acts on a given switch.
        /// </summary>
        private void tabFullScreen_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (tabFullScreen.Checked && !Program.bFullScreen)
                {
                    Program.bFullScreen = true;
                    SetAreaState();

                    ShowAreaSelection();
                    if (oAreaSelection != null)
                    {
                        oAreaSelection.ChangeResolution();
                    }
                }
            }
            catch (Exception oEx)
            {
                Program.oErrorLog.Write("tabFullScreen_CheckedChanged", oEx.Message, "frmMain");
            }
        }
        
        #endregion tabFullScreen_CheckedChanged

        #region rdCustom_CheckedChanged

        /// <summary>
        /// On a switch to custom, a saved custom rectangle is restored with its width and height
        /// made even. Without one, an 800x600 rectangle is centred on the primary screen; for
        /// example, 1920x1080 gives offsets 560 and 240. bSkipCustomArea skips both of these and
        /// leaves the area form as it is.
        /// </summary>
        private void rdCustom_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (rdCustom.Checked && Program.bFullScreen)
                {
                    Program.bFullScreen = false;
                    SetAreaState();

                    if (!bSkipCustomArea)
                    {
                        if (Program.nCustomResHeight > 0 && Program.nCustomResWidth > 0)
                        {
                            Program.nSelectedResWidth = CorrectHeightWidth(Program.nCustomResWidth, Program.GetPrimaryBoundsWidth());
                            Program.nSelectedResHeight = CorrectHeightWidth(Program.nCustomResHeight, Program.GetPrimaryBoundsHeight());

                            Program.nOffSetX = Program.nCustomOffSetX;
                            Program.nOffsetY = Program.nCustomOffsetY;
                        }
                        else
                        {
                            Program.nSelectedResWidth = 800;
                            Program.nSelectedResHeight = 600;

                            Program.nOffSetX = (Program.GetPrimaryBoundsWidth() - 800) / 2;
                            Program.nOffsetY = (Program.GetPrimaryBoundsHeight() - 600) / 2;
                        }

                        ShowAreaSelection();
                        if (oAreaSelection != null)
                        {
                            oAreaSelection.ChangeResolution();
                        }
                    }
                }
            }
            catch (Exception oEx)
            {
                Program.oErrorLog.Write("rdCustom_CheckedChanged", oEx.Message, "frmMain");
            }
        }

        #endregion rdCustom_CheckedChanged

        #region CorrectHeightWidth
        
        /// <summary>
        /// Returns an even size, since yuv420p needs even width and height. An odd size goes up by
        /// one, is capped at nMaxSize, and drops by one if the cap is odd. Traces: 801 with max
        /// 1920 gives 802; 1081 with max 1080 gives 1080; 1079 with max 1079 gives 1078. Even input
        /// is returned unchanged, even when it is above nMaxSize.
        /// </summary>
        private int CorrectHeightWidth(int nSize, int nMaxSize)
        {
            int nFinalValue = nSize;

            try
            {
                if (nFinalValue % 2 != 0)
                {
                    nFinalValue = nFinalValue + 1;

                    if (nFinalValue > nMaxSize)
                    {
                        nFinalValue = nMaxSize;
                    }

                    if (nFinalValue % 2 != 0)
                    {
                        nFinalValue = nFinalValue - 1;
                    }
                }
            }
            catch (Exception oEx)
            {
                Program.oErrorLog.Write("CorrectHeightWidth", oEx.Message, "frmMain");
            }

            return nFinalValue;
        }
        
        #endregion CorrectHeightWidth

        #region ShowAreaSelection
        
        /// <summary>
        /// Recreates the area form if it was closed and disposed, shows it and sizes it to the
        /// current selection, then brings the main form in front of it.
        /// </summary>
        public void ShowAreaSelection()
        {
            try
            {
                if (oAreaSelection != null && oAreaSelection.IsDisposed)
                {
                    oAreaSelection = null;
                }

                if (oAreaSelection == null)
                {
                    oAreaSelection = new frmAreaSelection();
                }

                oAreaSelection.Show();
                oAreaSelection.ChangeResolution();


                Program.oMainForm.BringToFront();
            }
            catch (Exception oEx)
            {
                Program.oErrorLog.Write("ShowAreaSelection", oEx.Message, "frmMain");
            }
        }
        
        #endregion ShowAreaSelection

        #region tabCustom_CheckedChanged

        /// <summary>
        /// Unlike the radio button, the tab switch to custom keeps the current Program size and
        /// offsets and does not show the area form. It only resizes an area form that already
        /// exists.
        /// </summary>
        private void tabCustom_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (tabCustom.Checked && Program.bFullScreen)
                {
                    Program.bFullScreen = false;
                    SetAreaState();

                    if (oAreaSelection != null)
                    {
                        oAreaSelection.ChangeResolution();
                    }
                }
            }
            catch (Exception oEx)
            {
                Program.oErrorLog.Write("tabCustom_CheckedChanged", oEx.Message, "frmMain");
            }
        }
        #endregion tabCustom_CheckedChanged

        #region btnSpeakerIcon_Click
        
        /// <summary>
        /// ResumeRecording and oProcess_ErrorDataReceived read the toggled flag when the next
        /// segment starts.
        /// </summary>
        private void btnSpeakerIcon_Click(object sender, EventArgs e)
        {
            try
            {
                Program.bRecordSpeaker = !Program.bRecordSpeaker;
                SetSpeakerState();
            }
            catch (Exception oEx)
            {
                Program.oErrorLog.Write("btnSpeakerIcon_Click", oEx.Message, "frmMain");
            }
        }
        
        #endregion btnSpeakerIcon_Click

    }
}
