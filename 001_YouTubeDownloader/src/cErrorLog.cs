using System;
using System.IO;
using Microsoft.Win32;
using System.Windows.Forms;
using System.Management; 

namespace YouTubeDownloader
{
    /// <summary>
    /// Appends one line per call to ErrorLog.txt in the per-user local application data folder. The
    /// format is timestamp|product version|Class.Function|text.
    /// </summary>
    public class cErrorLog
    {
        private bool m_DisableLogging;

        public string ClassName
        {
            get { return m_ClassName; }
            set { m_ClassName = value; }
        }

        public bool DisableLogging
        {
            get { return m_DisableLogging; }
            set { m_DisableLogging = value; }
        }

        private string m_LogFile = string.Empty;
        private string m_ClassName = string.Empty; 

        /// <summary>
        /// Any failure while building the path is swallowed, leaving m_LogFile empty.
        /// </summary>
        public cErrorLog()
        {
            try
            {
                string sDataDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), Program.sApplicationProductWithoutSpace);
                string sErrLogFile = Path.Combine(sDataDir, "ErrorLog.txt");
                m_LogFile = sErrLogFile;
            }
            catch (Exception)
            {
                
            }
          
        }


        /// <summary>
        /// Uses the instance's ClassName, which is empty unless set.
        /// </summary>
        public void Write(string sFunctionName, string sErrorText)
        {
            Write(sFunctionName, sErrorText, m_ClassName);
        }

        public void Write(string sFunctionName, string sErrorText, string sClassName)
        {
            if (m_DisableLogging)
            {
                return;
            }
            try
            {
                string sDir = Path.GetDirectoryName(m_LogFile);
                // CreateDirectory does nothing when the folder exists, so a folder removed between
                // writes is recreated.
                Directory.CreateDirectory(sDir);
                if (Directory.Exists(sDir))
                {
                    
                    // Write failures are swallowed, so logging never throws to the caller.
                    File.AppendAllText(m_LogFile, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "|" +
                        Application.ProductVersion + "|" + sClassName + "." + sFunctionName + "|" +
                         sErrorText + Environment.NewLine);
                }               
            }
            catch (Exception)
            {
            }
        }
    }
}
