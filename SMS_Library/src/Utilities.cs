/*
 * Defines several SMSLibException subclasses and CLogger. CLogger writes lines tagged with their
 * level and a timestamp to standard error or an appended file, skipping any message whose level is
 * below the configured minimum.
 */
using System;
using System.IO;

namespace SMS_Library
{
    //
    //  OTHER EXCEPTIONS
    //
    class OopsException : SMSLibException
    {
        public OopsException() : base() { } // default constructor
        public OopsException(string s) : base(s) { } // overridden constructor

    }

    class NoPinException : SMSLibException
    {
        public NoPinException() : base() { }
    }

    class AlreadyConnectedException : SMSLibException
    {
        public AlreadyConnectedException() : base() { }
    }

    //
    //  CLogger
    //
    public class CLogger
    {
        /// <summary>
        /// Numbers order the levels for filtering; the level field starts at 0, LOG_ALL, which lets
        /// everything through, while LOG_NONE at 99 exceeds every other level and silences them.
        /// </summary>
        public enum LogLevel { LOG_INFO = 1, LOG_WARNING = 5, LOG_ERROR = 10, LOG_SPLINFO = 15, LOG_ALL = 0, LOG_NONE = 99 };
        LogLevel level;
        TextWriter stream;

        public LogLevel Level
        {
            set { this.level = value; }
            get { return this.level; }
        }

        public CLogger() 
        {
            this.stream = Console.Error;
        }

        /// <summary>
        /// Appends to the file; if it cannot be opened, output falls back to standard error. A file
        /// set earlier is closed first.
        /// </summary>
        public void SetStream(string filename)
        {
            try
            {
                if (this.stream != Console.Error)
                    this.stream.Close();
                this.stream = new StreamWriter(filename, true);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.StackTrace);
                this.stream = Console.Error;    
            } 
        }

        public void Log(LogLevel level, string s)
        {
            // Example: with Level set to LOG_ERROR (10), INFO (1) and WARNING (5) are dropped
            // while ERROR and SPLINFO (15) are written.
            if (level < this.level) 
                return;

            // A message logged as LOG_ALL or LOG_NONE gets no tag and only the timestamped line.
            switch (level) 
            {
                case LogLevel.LOG_INFO: 
                    stream.Write(">> INFO: "); 
                    break;
                case LogLevel.LOG_WARNING: 
                    stream.Write(">> WARNING: "); 
                    break;
                case LogLevel.LOG_ERROR: 
                    stream.Write(">> ERROR: "); 
                    break;
                case LogLevel.LOG_SPLINFO: 
                    stream.Write(">> SPLINFO: "); 
                    break;
            }
            // Timestamp is month abbreviation, day and year, then a 24-hour time.
            stream.WriteLine(System.DateTime.Now.ToString("MMM/dd/yyyy HH:mm:ss") +  " " + s);
            // Flushed after each line so a file shows every entry at once.
            stream.Flush(); // make it update immediately           
        }
    }
}
