using System;
using System.IO;

namespace ADVANCEDSMSALL
{
    /// <summary>
    /// The program's error log: appends each exception to a text file, which is started afresh once
    /// it grows past the size limit (0 means no limit).
    /// </summary>
    public class clsLog
    {
        private string strLogFilePath;
        private long MaxLogFileSize = 0;
        private string strLineBreak = "\n======================\n", strLineBreakEnd = "\n----------------------------------------------------------\n\n";

        public clsLog(string strLogFilePath, long MaxLogFileSize)
        {
            this.strLogFilePath = strLogFilePath;
            this.MaxLogFileSize = MaxLogFileSize;
        }

        public bool Write(Exception ex)
        {
            try
            {
                lock (this)
                {
                    FileInfo LogFileInfo = new FileInfo(strLogFilePath);
                    if (MaxLogFileSize != 0 && LogFileInfo.Exists && LogFileInfo.Length > MaxLogFileSize)
                    {
                        File.Delete(strLogFilePath);
                    }
                    File.AppendAllText(strLogFilePath, DateTime.Now.ToString() + " : Exception : " + ex.Message + strLineBreak + "Inner Exception : " + ex.InnerException + strLineBreak + "Stack Trace : " + ex.StackTrace + strLineBreak + "Source : " + ex.Source + strLineBreakEnd);
                }
                return true;
            }
            catch { return false; }
        }
    }
}
