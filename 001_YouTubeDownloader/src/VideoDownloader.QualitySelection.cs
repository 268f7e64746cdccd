/*
 * Picks a download URL and file extension for a chosen video resolution from a table of video
 * streams. When the chosen stream is flagged as adaptive, it also picks a matching audio stream
 * from a separate audio table, trying a fixed series of filters. Each of the four lookup variants
 * resolves the resolution, treating the best-available choice as the highest numeric resolution,
 * and collects one URL per container type from the matching rows. It keeps the first non-empty
 * type in a fixed preference order, then searches audio rows ordered by bitrate. Results leave
 * through the return value and ref parameters, and also through instance fields such as
 * m_AdaptiveFmt, m_AudioDownloadUrl, sAudioFileType and sCombinedFileType. The start methods
 * inspect or reset the pause, cancel and stop flags, take a resume offset from the size of the
 * existing file, and hand url, path and offset to a background worker thread.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Data;
using System.Management;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using YouTubeDownloader;

namespace YouTubeDownloader
{
    public partial class VideoDownloader
    {
        #region Supports method
        /// <summary>
        /// Returns the video URL for sSelectedValue from oTable and writes its extension into
        /// sType. The video table is read by column position: column 0 is the URL, column 1 the
        /// container type, column 2 the resolution text and column 4 the adaptive flag. When the
        /// chosen row is adaptive, it also picks audio from the oAudioTable field and stores that
        /// audio's URL and extension in instance fields, plus an .mkv combined type when the
        /// extensions differ. Errors are logged and passed to DownloadErrorHandler rather than
        /// thrown, so an empty return, not an exception, signals that no stream was chosen.
        /// </summary>
        private String GetDownloadUrl(DataTable oTable, String sSelectedValue, ref String sType)
        {
            // Stays empty unless a preferred container is found, and is returned as it stands even
            // when a later step throws.
            String sValue = String.Empty;
            try
            {
                // One slot per container family; if several rows of the same family share the
                // resolution, each later row overwrites the slot, so the last such row in table
                // order wins.
                String sMp4Url = String.Empty;
                String sFlvUrl = String.Empty;
                String sWebmUrl = String.Empty;
                String s3gppVcodec = String.Empty;
                String sM4vVcodec = String.Empty;
                String sMovVcodec = String.Empty;
                // Each adaptive flag is set in the same branch as its family's URL, so the flag
                // copied later belongs to the family of the chosen URL.
                Boolean bMp4AdaptiveFmt = false;
                Boolean bFlvAdaptiveFmt = false;
                Boolean bWebmAdaptiveFmt = false;
                Boolean bM4vAdaptiveFmt = false;
                Boolean bMovAdaptiveFmt = false;
                Boolean b3gppAdaptiveFmt = false;

                String sResolution = sSelectedValue;

                // Only the selected value is lowercased, so sBestAvailable has to be held in lower
                // case for the best-available choice to be recognised at all.
                if (sResolution.ToLower() == sBestAvailable)
                {
                    // Only rows with a numeric resolution above zero count, highest first. For
                    // example, rows numbered 360, 720 and 1080 give the 1080 row first, and its
                    // column 2 text becomes the resolution looked up below.
                    DataRow[] oRows = oTable.Select("VideoResolutionNumber >0", "VideoResolutionNumber desc");
                    if (oRows != null && oRows.Length > 0)
                    {
                        // Column 2 has to hold the same text as the VideoResolution column,
                        // because the next filter matches on that column name. If no row
                        // qualifies, sResolution keeps the best-available text and is looked up
                        // literally.
                        sResolution = oRows[0][2].ToString();
                    }
                }

                // Single quotes are doubled so the value stays a valid DataTable filter literal; a
                // value such as a'b is sent as 'a''b'. No sort is given, so rows come back in
                // table order, which decides the last-row-wins overwrite.
                foreach (DataRow dr in oTable.Select("VideoResolution='" + sResolution.Replace("'", "''") + "'"))
                {
                    // Type matching is case-insensitive through ToLower. Every family except mp4
                    // and webm accepts both a plain spelling and an x- prefixed one.
                    if (dr[1].ToString().ToLower() == "mp4")
                    {
                        sMp4Url = dr[0].ToString();
                        // Column 4 goes through Convert.ToBoolean, which accepts bool values and
                        // the strings True and False in any case.
                        if (dr[4] != null)
                        {
                            bMp4AdaptiveFmt = Convert.ToBoolean(dr[4]);
                        }

                    }
                    else if (dr[1].ToString().ToLower() == "x-flv" || dr[1].ToString().ToLower() == "flv")
                    {
                        sFlvUrl = dr[0].ToString();
                        if (dr[4] != null)
                        {
                            bFlvAdaptiveFmt = Convert.ToBoolean(dr[4]);
                        }

                    }
                    else if (dr[1].ToString().ToLower() == "x-3gp" || dr[1].ToString().ToLower() == "3gp" || dr[1].ToString().ToLower() == "x-3gpp" || dr[1].ToString().ToLower() == "3gpp")
                    {
                        s3gppVcodec = dr[0].ToString();
                        if (dr[4] != null)
                        {
                            b3gppAdaptiveFmt = Convert.ToBoolean(dr[4]);
                        }

                    }
                    else if (dr[1].ToString().ToLower() == "webm")
                    {
                        sWebmUrl = dr[0].ToString();
                        if (dr[4] != null)
                        {
                            bWebmAdaptiveFmt = Convert.ToBoolean(dr[4]);
                        }
                    }
                    else if (dr[1].ToString().ToLower() == "x-m4v" || dr[1].ToString().ToLower() == "m4v")
                    {
                        sM4vVcodec = dr[0].ToString();
                        if (dr[4] != null)
                        {
                            bM4vAdaptiveFmt = Convert.ToBoolean(dr[4]);
                        }

                    }
                    else if (dr[1].ToString().ToLower() == "x-mov" || dr[1].ToString().ToLower() == "mov")
                    {
                        sMovVcodec = dr[0].ToString();
                        if (dr[4] != null)
                        {
                            bMovAdaptiveFmt = Convert.ToBoolean(dr[4]);
                        }

                    }

                }

                // The preference order is mp4, then m4v, flv, webm and 3gp, and only the first
                // non-empty slot is used. If none is set, the empty string is returned, and sType
                // and m_AdaptiveFmt keep whatever values they had before the call.
                if (!String.IsNullOrEmpty(sMp4Url))
                {
                    sValue = sMp4Url;
                    sType = ".mp4";
                    // m_AdaptiveFmt is an instance field, so it decides the audio search below and
                    // stays set after the method returns.
                    m_AdaptiveFmt = bMp4AdaptiveFmt;
                }
                else if (!String.IsNullOrEmpty(sM4vVcodec))
                {
                    sValue = sM4vVcodec;
                    sType = ".m4v";
                    m_AdaptiveFmt = bM4vAdaptiveFmt;
                }
                else if (!String.IsNullOrEmpty(sFlvUrl))
                {
                    sValue = sFlvUrl;
                    sType = ".flv";
                    m_AdaptiveFmt = bFlvAdaptiveFmt;
                }
                else if (!String.IsNullOrEmpty(sWebmUrl))
                {
                    sValue = sWebmUrl;
                    sType = ".webm";
                    m_AdaptiveFmt = bWebmAdaptiveFmt;
                }
                else if (!String.IsNullOrEmpty(s3gppVcodec))
                {
                    sValue = s3gppVcodec;
                    sType = ".3gp";
                    m_AdaptiveFmt = b3gppAdaptiveFmt;
                }

                // Only adaptive streams get a separate audio pick; for other streams the audio
                // fields are left untouched.
                if (m_AdaptiveFmt)
                {
                    // Each query below runs only if every earlier one returned no rows. The first
                    // step that returns rows wins, and its rows are sorted by Bitrate descending,
                    // so element 0 has the highest bitrate.
                    DataRow[] oRows = null;
                    // For a webm video, webm audio is tried through all four filters before any
                    // other audio type is considered.
                    if (sType == ".webm")
                    {
                        // The language step is skipped when Program.sAudioLanguageCode is null or
                        // empty. oRows then stays null, so the next step runs.
                        if (!String.IsNullOrEmpty(Program.sAudioLanguageCode))
                        {
                            // LIKE with a trailing % matches Ids that start with the language
                            // code. With a code of en, the Ids en and en-US both match, and the
                            // one with the higher bitrate is chosen.
                            oRows = oAudioTable.Select("Bitrate >0 and AudioType='webm' and Id like '" + Program.sAudioLanguageCode.Replace("'", "''") + "%'", "Bitrate desc");
                        }
                        if (oRows == null || oRows.Length <= 0)
                        {
                            // Rows with Default=2 are tried before rows with Default=1, and only
                            // then any webm row with a positive bitrate.
                            oRows = oAudioTable.Select("Bitrate >0 and AudioType='webm' and Default=2", "Bitrate desc");
                        }
                        if (oRows == null || oRows.Length <= 0)
                        {
                            oRows = oAudioTable.Select("Bitrate >0 and AudioType='webm' and Default=1", "Bitrate desc");
                        }
                        if (oRows == null || oRows.Length <= 0)
                        {
                            oRows = oAudioTable.Select("Bitrate >0 and AudioType='webm'", "Bitrate desc");
                        }
                        if (oRows == null || oRows.Length <= 0)
                        {
                            // From here on the AudioType restriction is dropped: the language,
                            // Default=2, Default=1 and unrestricted steps repeat across all audio
                            // types.
                            if (!String.IsNullOrEmpty(Program.sAudioLanguageCode))
                            {
                                oRows = oAudioTable.Select("Bitrate >0 and Id like '" + Program.sAudioLanguageCode.Replace("'", "''") + "%'", "Bitrate desc");
                            }
                        }
                        if (oRows == null || oRows.Length <= 0)
                        {
                            oRows = oAudioTable.Select("Bitrate >0 and Default=2", "Bitrate desc");
                        }
                        if (oRows == null || oRows.Length <= 0)
                        {
                            oRows = oAudioTable.Select("Bitrate >0 and Default=1", "Bitrate desc");
                        }
                        if (oRows == null || oRows.Length <= 0)
                        {
                            // This is the last step: the highest-bitrate row of any type with a
                            // bitrate above zero. A table whose rows all have bitrate 0 leaves
                            // oRows empty.
                            oRows = oAudioTable.Select("Bitrate >0", "Bitrate desc");
                        }
                    }
                    else
                    {
                        // Non-webm video follows the same eight steps, but prefers audio whose
                        // AudioType is anything other than webm.
                        if (!String.IsNullOrEmpty(Program.sAudioLanguageCode))
                        {
                            oRows = oAudioTable.Select("Bitrate >0 and AudioType<>'webm' and Id like '" + Program.sAudioLanguageCode.Replace("'", "''") + "%'", "Bitrate desc");
                        }
                        if (oRows == null || oRows.Length <= 0)
                        {
                            oRows = oAudioTable.Select("Bitrate >0 and AudioType<>'webm' and Default=2", "Bitrate desc");
                        }
                        if (oRows == null || oRows.Length <= 0)
                        {
                            oRows = oAudioTable.Select("Bitrate >0 and AudioType<>'webm' and Default=1", "Bitrate desc");
                        }
                        if (oRows == null || oRows.Length <= 0)
                        {
                            oRows = oAudioTable.Select("Bitrate >0 and AudioType<>'webm'", "Bitrate desc");
                        }
                        if (oRows == null || oRows.Length <= 0)
                        {
                            if (!String.IsNullOrEmpty(Program.sAudioLanguageCode))
                            {
                                oRows = oAudioTable.Select("Bitrate >0 and Id like '" + Program.sAudioLanguageCode.Replace("'", "''") + "%'", "Bitrate desc");
                            }
                        }
                        if (oRows == null || oRows.Length <= 0)
                        {
                            oRows = oAudioTable.Select("Bitrate >0 and Default=2", "Bitrate desc");
                        }
                        if (oRows == null || oRows.Length <= 0)
                        {
                            oRows = oAudioTable.Select("Bitrate >0 and Default=1", "Bitrate desc");
                        }
                        if (oRows == null || oRows.Length <= 0)
                        {
                            oRows = oAudioTable.Select("Bitrate >0", "Bitrate desc");
                        }
                    }

                    // In the audio table, column 0 is the URL and column 1 the type. If every step
                    // came back empty, nothing is written, so the audio fields keep their earlier
                    // values.
                    if (oRows != null && oRows.Length > 0)
                    {
                        m_AudioDownloadUrl = oRows[0][0].ToString();
                        sAudioFileType = oRows[0][1].ToString();
                        // The type is given a leading dot so it can be compared with sType; webm
                        // becomes .webm, while .webm stays as it is.
                        if (!sAudioFileType.StartsWith("."))
                        {
                            sAudioFileType = "." + sAudioFileType;
                        }
                        // Only a mismatch sets sCombinedFileType. For example, .mp4 video with
                        // .webm audio gives .mkv, while .webm with .webm leaves the field as it
                        // was.
                        if (sType != sAudioFileType)
                        {
                            sCombinedFileType = ".mkv";
                        }

                    }

                }
            }
            catch (Exception ex)
            {
                // Only the message text is logged; DownloadErrorHandler then receives the full
                // exception, with this instance as sender.
                oErrorLog.Write("GetDownloadUrl", ex.Message);
                DownloadErrorHandler(this, ex);
            }
            // If the exception came after the video slot was chosen, the chosen URL is still
            // returned here.
            return sValue;
        }

        /// <summary>
        /// Runs the same selection as GetDownloadUrl, but the video and audio tables arrive as
        /// parameters instead of coming from the instance fields, so a caller can pass its own
        /// tables. The results still go to the same instance fields: m_AdaptiveFmt,
        /// m_AudioDownloadUrl, sAudioFileType and sCombinedFileType. Errors are logged under this
        /// method's name.
        /// </summary>
        private String GetDownloadUrlForThread(DataTable oTempTable, DataTable oTempAudioTable, String sSelectedValue, ref String sType)
        {
            // Set only once a preferred container is found; a failure before that leaves it empty.
            String sValue = String.Empty;
            try
            {
                String sMp4Url = String.Empty;
                String sFlvUrl = String.Empty;
                String sWebmUrl = String.Empty;
                String s3gppVcodec = String.Empty;
                String sM4vVcodec = String.Empty;
                String sMovVcodec = String.Empty;
                Boolean bMp4AdaptiveFmt = false;
                Boolean bFlvAdaptiveFmt = false;
                Boolean bWebmAdaptiveFmt = false;
                Boolean bM4vAdaptiveFmt = false;
                Boolean bMovAdaptiveFmt = false;
                Boolean b3gppAdaptiveFmt = false;

                String sResolution = sSelectedValue;

                // The same lower-case rule for sBestAvailable applies here; the row in oTempTable
                // with the highest VideoResolutionNumber supplies the resolution text.
                if (sResolution.ToLower() == sBestAvailable)
                {
                    DataRow[] oRows = oTempTable.Select("VideoResolutionNumber >0", "VideoResolutionNumber desc");
                    if (oRows != null && oRows.Length > 0)
                    {
                        sResolution = oRows[0][2].ToString();
                    }
                }

                // The quote doubling and table-order iteration match GetDownloadUrl, so the last
                // matching row of each family again wins.
                foreach (DataRow dr in oTempTable.Select("VideoResolution='" + sResolution.Replace("'", "''") + "'"))
                {
                    if (dr[1].ToString().ToLower() == "mp4")
                    {
                        sMp4Url = dr[0].ToString();
                        if (dr[4] != null)
                        {
                            bMp4AdaptiveFmt = Convert.ToBoolean(dr[4]);
                        }

                    }
                    else if (dr[1].ToString().ToLower() == "x-flv" || dr[1].ToString().ToLower() == "flv")
                    {
                        sFlvUrl = dr[0].ToString();
                        if (dr[4] != null)
                        {
                            bFlvAdaptiveFmt = Convert.ToBoolean(dr[4]);
                        }

                    }
                    else if (dr[1].ToString().ToLower() == "x-3gp" || dr[1].ToString().ToLower() == "3gp" || dr[1].ToString().ToLower() == "x-3gpp" || dr[1].ToString().ToLower() == "3gpp")
                    {
                        s3gppVcodec = dr[0].ToString();
                        if (dr[4] != null)
                        {
                            b3gppAdaptiveFmt = Convert.ToBoolean(dr[4]);
                        }

                    }
                    else if (dr[1].ToString().ToLower() == "webm")
                    {
                        sWebmUrl = dr[0].ToString();
                        if (dr[4] != null)
                        {
                            bWebmAdaptiveFmt = Convert.ToBoolean(dr[4]);
                        }
                    }
                    else if (dr[1].ToString().ToLower() == "x-m4v" || dr[1].ToString().ToLower() == "m4v")
                    {
                        sM4vVcodec = dr[0].ToString();
                        if (dr[4] != null)
                        {
                            bM4vAdaptiveFmt = Convert.ToBoolean(dr[4]);
                        }

                    }
                    else if (dr[1].ToString().ToLower() == "x-mov" || dr[1].ToString().ToLower() == "mov")
                    {
                        sMovVcodec = dr[0].ToString();
                        if (dr[4] != null)
                        {
                            bMovAdaptiveFmt = Convert.ToBoolean(dr[4]);
                        }

                    }

                }

                // The preference order is the same, mp4 before m4v, flv, webm and 3gp; with no
                // match, sType and m_AdaptiveFmt keep their prior values.
                if (!String.IsNullOrEmpty(sMp4Url))
                {
                    sValue = sMp4Url;
                    sType = ".mp4";
                    m_AdaptiveFmt = bMp4AdaptiveFmt;
                }
                else if (!String.IsNullOrEmpty(sM4vVcodec))
                {
                    sValue = sM4vVcodec;
                    sType = ".m4v";
                    m_AdaptiveFmt = bM4vAdaptiveFmt;
                }
                else if (!String.IsNullOrEmpty(sFlvUrl))
                {
                    sValue = sFlvUrl;
                    sType = ".flv";
                    m_AdaptiveFmt = bFlvAdaptiveFmt;
                }
                else if (!String.IsNullOrEmpty(sWebmUrl))
                {
                    sValue = sWebmUrl;
                    sType = ".webm";
                    m_AdaptiveFmt = bWebmAdaptiveFmt;
                }
                else if (!String.IsNullOrEmpty(s3gppVcodec))
                {
                    sValue = s3gppVcodec;
                    sType = ".3gp";
                    m_AdaptiveFmt = b3gppAdaptiveFmt;
                }

                // Audio is taken from oTempAudioTable using the same eight steps: language,
                // Default=2, Default=1 and any row within the preferred AudioType, then the same
                // four across all types.
                if (m_AdaptiveFmt)
                {
                    DataRow[] oRows = null;
                    if (sType == ".webm")
                    {
                        // The language steps run only when Program.sAudioLanguageCode has text;
                        // the code is quote-escaped the same way as the resolution.
                        if (!String.IsNullOrEmpty(Program.sAudioLanguageCode))
                        {
                            oRows = oTempAudioTable.Select("Bitrate >0 and AudioType='webm' and Id like '" + Program.sAudioLanguageCode.Replace("'", "''") + "%'", "Bitrate desc");
                        }
                        if (oRows == null || oRows.Length <= 0)
                        {
                            oRows = oTempAudioTable.Select("Bitrate >0 and AudioType='webm' and Default=2", "Bitrate desc");
                        }
                        if (oRows == null || oRows.Length <= 0)
                        {
                            oRows = oTempAudioTable.Select("Bitrate >0 and AudioType='webm' and Default=1", "Bitrate desc");
                        }
                        if (oRows == null || oRows.Length <= 0)
                        {
                            oRows = oTempAudioTable.Select("Bitrate >0 and AudioType='webm'", "Bitrate desc");
                        }
                        if (oRows == null || oRows.Length <= 0)
                        {
                            if (!String.IsNullOrEmpty(Program.sAudioLanguageCode))
                            {
                                oRows = oTempAudioTable.Select("Bitrate >0 and Id like '" + Program.sAudioLanguageCode.Replace("'", "''") + "%'", "Bitrate desc");
                            }
                        }
                        if (oRows == null || oRows.Length <= 0)
                        {
                            oRows = oTempAudioTable.Select("Bitrate >0 and Default=2", "Bitrate desc");
                        }
                        if (oRows == null || oRows.Length <= 0)
                        {
                            oRows = oTempAudioTable.Select("Bitrate >0 and Default=1", "Bitrate desc");
                        }
                        if (oRows == null || oRows.Length <= 0)
                        {
                            oRows = oTempAudioTable.Select("Bitrate >0", "Bitrate desc");
                        }
                    }
                    else
                    {
                        // For mp4, m4v, flv and 3gp video, the first four steps exclude webm
                        // audio.
                        if (!String.IsNullOrEmpty(Program.sAudioLanguageCode))
                        {
                            oRows = oTempAudioTable.Select("Bitrate >0 and AudioType<>'webm' and Id like '" + Program.sAudioLanguageCode.Replace("'", "''") + "%'", "Bitrate desc");
                        }
                        if (oRows == null || oRows.Length <= 0)
                        {
                            oRows = oTempAudioTable.Select("Bitrate >0 and AudioType<>'webm' and Default=2", "Bitrate desc");
                        }
                        if (oRows == null || oRows.Length <= 0)
                        {
                            oRows = oTempAudioTable.Select("Bitrate >0 and AudioType<>'webm' and Default=1", "Bitrate desc");
                        }
                        if (oRows == null || oRows.Length <= 0)
                        {
                            oRows = oTempAudioTable.Select("Bitrate >0 and AudioType<>'webm'", "Bitrate desc");
                        }
                        if (oRows == null || oRows.Length <= 0)
                        {
                            if (!String.IsNullOrEmpty(Program.sAudioLanguageCode))
                            {
                                oRows = oTempAudioTable.Select("Bitrate >0 and Id like '" + Program.sAudioLanguageCode.Replace("'", "''") + "%'", "Bitrate desc");
                            }
                        }
                        if (oRows == null || oRows.Length <= 0)
                        {
                            oRows = oTempAudioTable.Select("Bitrate >0 and Default=2", "Bitrate desc");
                        }
                        if (oRows == null || oRows.Length <= 0)
                        {
                            oRows = oTempAudioTable.Select("Bitrate >0 and Default=1", "Bitrate desc");
                        }
                        if (oRows == null || oRows.Length <= 0)
                        {
                            oRows = oTempAudioTable.Select("Bitrate >0", "Bitrate desc");
                        }
                    }

                    // The first row of the winning step is used, with the same leading-dot
                    // normalisation and .mkv rule as in GetDownloadUrl.
                    if (oRows != null && oRows.Length > 0)
                    {
                        m_AudioDownloadUrl = oRows[0][0].ToString();
                        sAudioFileType = oRows[0][1].ToString();
                        if (!sAudioFileType.StartsWith("."))
                        {
                            sAudioFileType = "." + sAudioFileType;
                        }
                        if (sType != sAudioFileType)
                        {
                            sCombinedFileType = ".mkv";
                        }

                    }

                }
            }
            catch (Exception ex)
            {
                // Logged under this method's name, then reported through DownloadErrorHandler
                // exactly as in GetDownloadUrl.
                oErrorLog.Write("GetDownloadUrlForThread", ex.Message);
                DownloadErrorHandler(this, ex);
            }
            return sValue;
        }

        /// <summary>
        /// Runs the same video selection as GetDownloadUrl but reads audio from
        /// oAlternateAudioTable. Its audio pick sets only m_AlternateAudioDownloadUrl;
        /// sAudioFileType and sCombinedFileType are not changed, so the .mkv decision made from the
        /// primary audio table stays as it was.
        /// </summary>
        private String GetAlternateDownloadUrl(DataTable oTable, String sSelectedValue, ref String sType)
        {
            String sValue = String.Empty;
            try
            {
                String sMp4Url = String.Empty;
                String sFlvUrl = String.Empty;
                String sWebmUrl = String.Empty;
                String s3gppVcodec = String.Empty;
                String sM4vVcodec = String.Empty;
                String sMovVcodec = String.Empty;
                Boolean bMp4AdaptiveFmt = false;
                Boolean bFlvAdaptiveFmt = false;
                Boolean bWebmAdaptiveFmt = false;
                Boolean bM4vAdaptiveFmt = false;
                Boolean bMovAdaptiveFmt = false;
                Boolean b3gppAdaptiveFmt = false;

                String sResolution = sSelectedValue;

                // The same best-available expansion applies: the highest positive
                // VideoResolutionNumber row supplies the resolution text.
                if (sResolution.ToLower() == sBestAvailable)
                {
                    DataRow[] oRows = oTable.Select("VideoResolutionNumber >0", "VideoResolutionNumber desc");
                    if (oRows != null && oRows.Length > 0)
                    {
                        sResolution = oRows[0][2].ToString();
                    }
                }

                foreach (DataRow dr in oTable.Select("VideoResolution='" + sResolution.Replace("'", "''") + "'"))
                {
                    if (dr[1].ToString().ToLower() == "mp4")
                    {
                        sMp4Url = dr[0].ToString();
                        if (dr[4] != null)
                        {
                            bMp4AdaptiveFmt = Convert.ToBoolean(dr[4]);
                        }

                    }
                    else if (dr[1].ToString().ToLower() == "x-flv" || dr[1].ToString().ToLower() == "flv")
                    {
                        sFlvUrl = dr[0].ToString();
                        if (dr[4] != null)
                        {
                            bFlvAdaptiveFmt = Convert.ToBoolean(dr[4]);
                        }

                    }
                    else if (dr[1].ToString().ToLower() == "x-3gp" || dr[1].ToString().ToLower() == "3gp" || dr[1].ToString().ToLower() == "x-3gpp" || dr[1].ToString().ToLower() == "3gpp")
                    {
                        s3gppVcodec = dr[0].ToString();
                        if (dr[4] != null)
                        {
                            b3gppAdaptiveFmt = Convert.ToBoolean(dr[4]);
                        }

                    }
                    else if (dr[1].ToString().ToLower() == "webm")
                    {
                        sWebmUrl = dr[0].ToString();
                        if (dr[4] != null)
                        {
                            bWebmAdaptiveFmt = Convert.ToBoolean(dr[4]);
                        }
                    }
                    else if (dr[1].ToString().ToLower() == "x-m4v" || dr[1].ToString().ToLower() == "m4v")
                    {
                        sM4vVcodec = dr[0].ToString();
                        if (dr[4] != null)
                        {
                            bM4vAdaptiveFmt = Convert.ToBoolean(dr[4]);
                        }

                    }
                    else if (dr[1].ToString().ToLower() == "x-mov" || dr[1].ToString().ToLower() == "mov")
                    {
                        sMovVcodec = dr[0].ToString();
                        if (dr[4] != null)
                        {
                            bMovAdaptiveFmt = Convert.ToBoolean(dr[4]);
                        }

                    }

                }

                // m_AdaptiveFmt is overwritten here too, so calling this after GetDownloadUrl
                // replaces the flag with the one for this table's chosen row.
                if (!String.IsNullOrEmpty(sMp4Url))
                {
                    sValue = sMp4Url;
                    sType = ".mp4";
                    m_AdaptiveFmt = bMp4AdaptiveFmt;
                }
                else if (!String.IsNullOrEmpty(sM4vVcodec))
                {
                    sValue = sM4vVcodec;
                    sType = ".m4v";
                    m_AdaptiveFmt = bM4vAdaptiveFmt;
                }
                else if (!String.IsNullOrEmpty(sFlvUrl))
                {
                    sValue = sFlvUrl;
                    sType = ".flv";
                    m_AdaptiveFmt = bFlvAdaptiveFmt;
                }
                else if (!String.IsNullOrEmpty(sWebmUrl))
                {
                    sValue = sWebmUrl;
                    sType = ".webm";
                    m_AdaptiveFmt = bWebmAdaptiveFmt;
                }
                else if (!String.IsNullOrEmpty(s3gppVcodec))
                {
                    sValue = s3gppVcodec;
                    sType = ".3gp";
                    m_AdaptiveFmt = b3gppAdaptiveFmt;
                }

                // The audio steps match the other variants, but run against oAlternateAudioTable.
                if (m_AdaptiveFmt)
                {
                    DataRow[] oRows = null;
                    if (sType == ".webm")
                    {
                        if (!String.IsNullOrEmpty(Program.sAudioLanguageCode))
                        {
                            // The language prefix match works as in GetDownloadUrl: a code of en
                            // matches Ids starting with en.
                            oRows = oAlternateAudioTable.Select("Bitrate >0 and AudioType='webm' and Id like '" + Program.sAudioLanguageCode.Replace("'", "''") + "%'", "Bitrate desc");
                        }
                        if (oRows == null || oRows.Length <= 0)
                        {
                            oRows = oAlternateAudioTable.Select("Bitrate >0 and AudioType='webm' and Default=2", "Bitrate desc");
                        }
                        if (oRows == null || oRows.Length <= 0)
                        {
                            oRows = oAlternateAudioTable.Select("Bitrate >0 and AudioType='webm' and Default=1", "Bitrate desc");
                        }
                        if (oRows == null || oRows.Length <= 0)
                        {
                            oRows = oAlternateAudioTable.Select("Bitrate >0 and AudioType='webm'", "Bitrate desc");
                        }
                        if (oRows == null || oRows.Length <= 0)
                        {
                            if (!String.IsNullOrEmpty(Program.sAudioLanguageCode))
                            {
                                oRows = oAlternateAudioTable.Select("Bitrate >0 and Id like '" + Program.sAudioLanguageCode.Replace("'", "''") + "%'", "Bitrate desc");
                            }
                        }
                        if (oRows == null || oRows.Length <= 0)
                        {
                            oRows = oAlternateAudioTable.Select("Bitrate >0 and Default=2", "Bitrate desc");
                        }
                        if (oRows == null || oRows.Length <= 0)
                        {
                            oRows = oAlternateAudioTable.Select("Bitrate >0 and Default=1", "Bitrate desc");
                        }
                        if (oRows == null || oRows.Length <= 0)
                        {
                            oRows = oAlternateAudioTable.Select("Bitrate >0", "Bitrate desc");
                        }
                    }
                    else
                    {
                        if (!String.IsNullOrEmpty(Program.sAudioLanguageCode))
                        {
                            oRows = oAlternateAudioTable.Select("Bitrate >0 and AudioType<>'webm' and Id like '" + Program.sAudioLanguageCode.Replace("'", "''") + "%'", "Bitrate desc");
                        }
                        if (oRows == null || oRows.Length <= 0)
                        {
                            oRows = oAlternateAudioTable.Select("Bitrate >0 and AudioType<>'webm' and Default=2", "Bitrate desc");
                        }
                        if (oRows == null || oRows.Length <= 0)
                        {
                            oRows = oAlternateAudioTable.Select("Bitrate >0 and AudioType<>'webm' and Default=1", "Bitrate desc");
                        }
                        if (oRows == null || oRows.Length <= 0)
                        {
                            oRows = oAlternateAudioTable.Select("Bitrate >0 and AudioType<>'webm'", "Bitrate desc");
                        }
                        if (oRows == null || oRows.Length <= 0)
                        {
                            if (!String.IsNullOrEmpty(Program.sAudioLanguageCode))
                            {
                                oRows = oAlternateAudioTable.Select("Bitrate >0 and Id like '" + Program.sAudioLanguageCode.Replace("'", "''") + "%'", "Bitrate desc");
                            }
                        }
                        if (oRows == null || oRows.Length <= 0)
                        {
                            oRows = oAlternateAudioTable.Select("Bitrate >0 and Default=2", "Bitrate desc");
                        }
                        if (oRows == null || oRows.Length <= 0)
                        {
                            oRows = oAlternateAudioTable.Select("Bitrate >0 and Default=1", "Bitrate desc");
                        }
                        if (oRows == null || oRows.Length <= 0)
                        {
                            oRows = oAlternateAudioTable.Select("Bitrate >0", "Bitrate desc");
                        }
                    }

                    // Only the URL of the highest-bitrate row from the winning step is kept; its
                    // type column is not read.
                    if (oRows != null && oRows.Length > 0)
                    {
                        m_AlternateAudioDownloadUrl = oRows[0][0].ToString();
                    }

                }
            }
            catch (Exception ex)
            {
                oErrorLog.Write("GetAlternateDownloadUrl", ex.Message);
                DownloadErrorHandler(this, ex);
            }
            return sValue;
        }


        /// <summary>
        /// DASH variant: in this video table, column 4 holds a tag id and column 5 an Int32 counter
        /// instead of an adaptive flag, and both are returned through ref parameters along with
        /// sType. There is no 3gp family here, and the audio search has no language or Default
        /// steps.
        /// </summary>
        private String GetDashmpdDownloadUrl(DataTable oTable, String sSelectedValue, ref String sType, ref String sTagId, ref Int32 nLastCounter)
        {
            String sValue = String.Empty;
            try
            {
                String sMp4Url = String.Empty;
                String sFlvUrl = String.Empty;
                String sWebmUrl = String.Empty;
                String sM4vVcodec = String.Empty;
                String sMovVcodec = String.Empty;


                // The tag id and counter are kept per family, so the pair returned belongs to the
                // same family as the returned URL.
                String sMp4TagId = String.Empty;
                String sFlvTagId = String.Empty;
                String sWebmTagId = String.Empty;
                String sM4vTagId = String.Empty;
                String sMovTagId = String.Empty;
                Int32 nMp4LastCounter = 0;
                Int32 nFlvLastCounter = 0;
                Int32 nWebmLastCounter = 0;
                Int32 nM4vLastCounter = 0;
                Int32 nMovLastCounter = 0;

                String sResolution = sSelectedValue;

                if (sResolution.ToLower() == sBestAvailable)
                {
                    DataRow[] oRows = oTable.Select("VideoResolutionNumber >0", "VideoResolutionNumber desc");
                    if (oRows != null && oRows.Length > 0)
                    {
                        sResolution = oRows[0][2].ToString();
                    }
                    // Releases the array reference once the resolution text has been taken from
                    // it.
                    oRows = null;
                }

                foreach (DataRow dr in oTable.Select("VideoResolution='" + sResolution.Replace("'", "''") + "'"))
                {
                    if (dr[1].ToString().ToLower() == "mp4")
                    {
                        sMp4Url = dr[0].ToString();
                        if (dr[4] != null)
                        {
                            // Convert.ToString turns column 4 into the tag id text.
                            sMp4TagId = Convert.ToString(dr[4]);
                        }
                        if (dr[5] != null)
                        {
                            // Column 5 is converted with Convert.ToInt32; a value that cannot be
                            // converted throws into the catch below, and sValue is still empty at
                            // that point.
                            nMp4LastCounter = Convert.ToInt32(dr[5]);
                        }

                    }
                    else if (dr[1].ToString().ToLower() == "x-flv" || dr[1].ToString().ToLower() == "flv")
                    {
                        sFlvUrl = dr[0].ToString();
                        if (dr[4] != null)
                        {
                            sFlvTagId = Convert.ToString(dr[4]);
                        }
                        if (dr[5] != null)
                        {
                            nFlvLastCounter = Convert.ToInt32(dr[5]);
                        }

                    }
                    else if (dr[1].ToString().ToLower() == "webm")
                    {
                        sWebmUrl = dr[0].ToString();
                        if (dr[4] != null)
                        {
                            sWebmTagId = Convert.ToString(dr[4]);
                        }
                        if (dr[5] != null)
                        {
                            nWebmLastCounter = Convert.ToInt32(dr[5]);
                        }
                    }
                    else if (dr[1].ToString().ToLower() == "x-m4v" || dr[1].ToString().ToLower() == "m4v")
                    {
                        sM4vVcodec = dr[0].ToString();
                        if (dr[4] != null)
                        {
                            sM4vTagId = Convert.ToString(dr[4]);
                        }
                        if (dr[5] != null)
                        {
                            nM4vLastCounter = Convert.ToInt32(dr[5]);
                        }

                    }
                    else if (dr[1].ToString().ToLower() == "x-mov" || dr[1].ToString().ToLower() == "mov")
                    {
                        sMovVcodec = dr[0].ToString();
                        if (dr[4] != null)
                        {
                            sMovTagId = Convert.ToString(dr[4]);
                        }
                        if (dr[5] != null)
                        {
                            nMovLastCounter = Convert.ToInt32(dr[5]);
                        }

                    }

                }

                // The preference order matches the other variants minus 3gp: mp4, m4v, flv, webm.
                // Without a match, sType, sTagId and nLastCounter keep their incoming values.
                if (!String.IsNullOrEmpty(sMp4Url))
                {
                    sValue = sMp4Url;
                    sType = ".mp4";
                    sTagId = sMp4TagId;
                    nLastCounter = nMp4LastCounter;
                }
                else if (!String.IsNullOrEmpty(sM4vVcodec))
                {
                    sValue = sM4vVcodec;
                    sType = ".m4v";
                    sTagId = sM4vTagId;
                    nLastCounter = nM4vLastCounter;
                }
                else if (!String.IsNullOrEmpty(sFlvUrl))
                {
                    sValue = sFlvUrl;
                    sType = ".flv";
                    sTagId = sFlvTagId;
                    nLastCounter = nFlvLastCounter;
                }
                else if (!String.IsNullOrEmpty(sWebmUrl))
                {
                    sValue = sWebmUrl;
                    sType = ".webm";
                    sTagId = sWebmTagId;
                    nLastCounter = nWebmLastCounter;
                }

                // Nothing in this method sets m_AdaptiveFmt, so whether audio is picked depends on
                // the value the field already holds, for example from an earlier GetDownloadUrl
                // call.
                if (m_AdaptiveFmt)
                {
                    DataRow[] oRows;
                    if (sType == ".webm")
                    {
                        // There are two steps: same-type audio with the highest bitrate, or else
                        // any audio with a positive bitrate. DataTable.Select returns an empty
                        // array rather than null, so Length can be read directly.
                        oRows = oDashmpdAudioTable.Select("Bitrate >0 and AudioType='webm'", "Bitrate desc");
                        if (oRows.Length <= 0)
                        {
                            oRows = oDashmpdAudioTable.Select("Bitrate >0", "Bitrate desc");
                        }
                    }
                    else
                    {
                        // For video that is not webm, audio whose type is not webm is tried before
                        // falling back to any positive-bitrate audio.
                        oRows = oDashmpdAudioTable.Select("Bitrate >0 and AudioType<>'webm'", "Bitrate desc");
                        if (oRows.Length <= 0)
                        {
                            oRows = oDashmpdAudioTable.Select("Bitrate >0", "Bitrate desc");
                        }
                    }

                    // The same leading-dot normalisation and .mkv mismatch rule as GetDownloadUrl,
                    // applied to the first row returned.
                    if (oRows != null && oRows.Length > 0)
                    {
                        m_AudioDownloadUrl = oRows[0][0].ToString();
                        sAudioFileType = oRows[0][1].ToString();
                        if (!sAudioFileType.StartsWith("."))
                        {
                            sAudioFileType = "." + sAudioFileType;
                        }
                        if (sType != sAudioFileType)
                        {
                            sCombinedFileType = ".mkv";
                        }
                    }
                    oRows = null;
                }
            }
            catch (Exception ex)
            {
                oErrorLog.Write("GetDashmpdDownloadUrl", ex.Message);
                DownloadErrorHandler(this, ex);
            }
            return sValue;
        }

        #endregion

        #region Thread Signal Methods

        /// <summary>
        /// Starts a download afresh. It prepares through CreateWbInstance and clears the pause,
        /// cancel and stop flags and m_tryUnknown, so an earlier pause or cancel cannot block this
        /// run. It then calls SaveDetail and Start. Exceptions are only logged here, not passed to
        /// DownloadErrorHandler.
        /// </summary>
        public void StartFileDownload()
        {
            try
            {
                CreateWbInstance();
                // The flags must be cleared before Start, because the private Start overload turns
                // any set flag into a Paused or Stopped state and skips the worker thread.
                m_Pause = m_Cancel = m_Stop = false;
                m_tryUnknown = false;
                // Called before Start, so it runs before any worker thread for this download
                // exists.
                SaveDetail();
                Start();
            }
            catch (Exception ex)
            {
                oErrorLog.Write("StartFileDownload", ex.Message);
            }
        }

        /// <summary>
        /// Works out the resume offset, then forwards m_DownloadUrl, m_FileName and that offset to
        /// the private overload, which decides whether a worker thread starts.
        /// </summary>
        public void Start()
        {
            try
            {
                // The status handler fires before any field below changes, and m_IsErrorReported
                // is reset for the new attempt.
                UpdateStatusHandler(this);
                this.m_IsErrorReported = false;
                this.m_StartPoint = 0L; // default to 0
                //if we are supposed to resume then check if there is anything downloaded (determined by file length)
                if (this.m_Resume && File.Exists(this.m_FileName))
                {
                    // The offset is the current file size; for example, a 1,048,576-byte partial
                    // file resumes from offset 1048576. When m_Resume is false the offset stays 0,
                    // even if the file exists.
                    FileInfo info = new FileInfo(this.m_FileName);
                    this.m_StartPoint = info.Length;
                    info = null;
                }
                Start(this.m_DownloadUrl, this.m_FileName, this.m_StartPoint);
            }
            catch (Exception ex)
            {
                oErrorLog.Write("Start", ex.Message);
            }
        }

        /// <summary>
        /// Decides whether a worker thread starts. If pause, cancel or stop is set, it records the
        /// final state, raises CancelledHandler and calls SaveDetail. Otherwise it starts DoWork on
        /// a background thread with url, path and startPoint.
        /// </summary>
        private void Start(String url, String path, Int64 startPoint)
        {
            try
            {
                //determine if we need to cancel the download (or pause the download)
                if (this.m_Cancel | this.m_Pause)
                {
                    // From here on m_Stop is true whenever pause or cancel was set, so the single
                    // check below covers all three flags.
                    this.m_Stop = true;    //no use having separate variables
                }
                if (this.m_Stop)
                {
                    // Pause takes precedence, so with both pause and cancel set the state becomes
                    // Paused.
                    if (this.m_Pause)    //paused
                    {
                        this.m_DownloadState = enumDownloadState.Paused;
                    }
                    else   //cancelled or stopped
                    {
                        this.m_DownloadState = enumDownloadState.Stopped;
                    }
                    //raise the required event
                    CancelledHandler(this, new EventArgs());
                    // Called after m_DownloadState has been set to Paused or Stopped.
                    SaveDetail();
                }

                // After the block above, this is true only when no flag was set, so a stopped run
                // never also starts a thread.
                if (!(this.m_Pause | this.m_Cancel | this.m_Stop))
                {
                    // DoWork takes a single object parameter, so url, path and the Int64 start
                    // point are packed into one list in that order.
                    List<Object> list = new List<Object>();
                    list.Add(url);
                    list.Add(path);
                    list.Add(startPoint);
                    Thread thrd = new Thread(new ParameterizedThreadStart(DoWork));
                    // A background thread does not keep the process alive, so closing the
                    // application also ends a download still in progress.
                    thrd.IsBackground = true;
                    thrd.Start(list);
                }
            }
            catch (Exception ex)
            {
                oErrorLog.Write("Start(String url, String path, Int64 startPoint)", ex.Message);
            }
        }

        /// <summary>
        /// Combines the public Start and the private overload in one method, but the worker it
        /// starts runs DoWorkYoutubeWithThread. Errors here are logged under the private overload's
        /// label, so log entries do not tell the two apart.
        /// </summary>
        private void StartYoutube()
        {
            try
            {
                UpdateStatusHandler(this);
                this.m_IsErrorReported = false;
                this.m_StartPoint = 0L; // default to 0
                //if we are supposed to resume then check if there is anything downloaded (determined by file length)
                if (this.m_Resume && File.Exists(this.m_FileName))
                {
                    // As in Start, an existing partial file's length becomes the offset only when
                    // m_Resume is set.
                    FileInfo info = new FileInfo(this.m_FileName);
                    this.m_StartPoint = info.Length;
                    info = null;
                }

                // These locals hold the same three values that Start passes to the private
                // overload, taken after the offset is computed.
                String url = this.m_DownloadUrl;
                String path = this.m_FileName;
                Int64 startPoint = this.m_StartPoint;

                //determine if we need to cancel the download (or pause the download)
                if (this.m_Cancel | this.m_Pause)
                {
                    // The same folding as in the private overload: pause or cancel also sets
                    // m_Stop.
                    this.m_Stop = true;    //no use having separate variables
                }
                if (this.m_Stop)
                {
                    // Pause wins over cancel when deciding between the Paused and Stopped states.
                    if (this.m_Pause)    //paused
                    {
                        this.m_DownloadState = enumDownloadState.Paused;
                    }
                    else   //cancelled or stopped
                    {
                        this.m_DownloadState = enumDownloadState.Stopped;
                    }
                    //raise the required event
                    CancelledHandler(this, new EventArgs());
                    // Called after m_DownloadState has been set, matching the order in the private
                    // overload.
                    SaveDetail();
                }

                // A thread starts only when none of the three flags is set.
                if (!(this.m_Pause | this.m_Cancel | this.m_Stop))
                {
                    // The list order url, path, start point is what DoWorkYoutubeWithThread
                    // receives as its object argument.
                    List<Object> list = new List<Object>();
                    list.Add(url);
                    list.Add(path);
                    list.Add(startPoint);
                    // This is the only difference from the private Start overload: the thread
                    // entry point is DoWorkYoutubeWithThread instead of DoWork.
                    Thread thrd = new Thread(new ParameterizedThreadStart(DoWorkYoutubeWithThread));
                    thrd.IsBackground = true;
                    thrd.Start(list);
                }
            }
            catch (Exception ex)
            {
                oErrorLog.Write("Start(String url, String path, Int64 startPoint)", ex.Message);
            }
        }
        #endregion

    }
}
