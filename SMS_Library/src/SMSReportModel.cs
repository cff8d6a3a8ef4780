using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace SMS_Library
{
    /// <summary>
    /// Instances go through BinaryFormatter into the CurrentReport file, so renaming this type or
    /// its fields stops older report files from loading.
    /// </summary>
    [Serializable]
    public class SmsReportModel
    {

        public string PortName;
        public string Destination;
        public DateTime datetime;
        public bool Status;
        public string PersonName;
        public string Message;
        /// <summary>
        /// These streams are static and shared; every method that sets fs holds _SYNC_ (the static
        /// constructor runs before any of them).
        /// </summary>
        static FileStream fs;
        static FileStream fsCurrentReport;
        static System.Collections.Hashtable ht;
        static BinaryFormatter bformatter;
        static object _SYNC_ = new object();
        public SmsReportModel(string portName, string personName, string destination, DateTime datetime, bool status, string Message)
        {
            PortName = portName;
            PersonName = personName;
            Destination = destination;
            this.datetime = datetime;
            Status = status;
            this.Message = Message;
        }
        /// <summary>
        /// Loads the phone-to-name Hashtable once per AppDomain. If the file is absent, ht stays
        /// null and GetPersonName returns "".
        /// </summary>
        static SmsReportModel()
        {
            ht = null;
            bformatter = new BinaryFormatter();
            // ReportBinder lets only Hashtable and the report types deserialize. Any other type in
            // a file throws SerializationException.
            bformatter.Binder = new ReportBinder();
            if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "NameAndPhonePair"))
            {
                fs = new FileStream(AppDomain.CurrentDomain.BaseDirectory + "NameAndPhonePair", FileMode.Open, FileAccess.Read);
                // A file that cannot be read leaves no names, as a missing one does, rather than a
                // type that can no longer be used.
                try { ht = (System.Collections.Hashtable)bformatter.Deserialize(fs); }
                catch { }
                finally { fs.Close(); }
            }
        }
        public static void RefreshPersonNames()
        {
            lock (_SYNC_)
            {
                if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "NameAndPhonePair"))
                {
                    fs = new FileStream(AppDomain.CurrentDomain.BaseDirectory + "NameAndPhonePair", FileMode.Open, FileAccess.Read);
                    try { ht = (System.Collections.Hashtable)bformatter.Deserialize(fs); }
                    finally { fs.Close(); }
                }
            }
        }
        public static string GetPersonName(string PhoneNumber)
        {
            // Returns "" whenever the file is missing now, even if ht was loaded earlier. The
            // table itself is reloaded only by RefreshPersonNames.
            if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "NameAndPhonePair"))
            {
                if (ht != null && ht.Count > 0)
                {
                    object name = ht[PhoneNumber];
                    if (name != null)
                        return name.ToString();
                }
            }
            return "";

        }
        /// <summary>
        /// FileMode.Create truncates CurrentReport before writing CService.AllReport, so an
        /// exception during Serialize leaves a partial (but closed) file.
        /// </summary>
        public static void SaveReport()
        {
            lock (_SYNC_)
            {
                fsCurrentReport = new FileStream(AppDomain.CurrentDomain.BaseDirectory + "CurrentReport", FileMode.Create, FileAccess.Write);
                try { bformatter.Serialize(fsCurrentReport, CService.AllReport); }
                finally { fsCurrentReport.Close(); }
            }
        }

        /// <summary>
        /// Replaces CService.AllReport from disk. When the file is missing, the current list is
        /// left as it is.
        /// </summary>
        static void ReadReportInternal()
        {
            lock (_SYNC_)
            {
                if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "CurrentReport"))
                {
                    fs = new FileStream(AppDomain.CurrentDomain.BaseDirectory + "CurrentReport", FileMode.Open, FileAccess.Read);
                    try { CService.AllReport = (System.Collections.Generic.List<SmsReportModel>)bformatter.Deserialize(fs); }
                    finally { fs.Close(); }
                }
            }
        }

        /// <summary>
        /// Returns null, not an empty list, when no report file exists.
        /// </summary>
        public static List<SmsReportModel> ReadReport()
        {
            lock (_SYNC_)
            {
                if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "CurrentReport"))
                {
                    fs = new FileStream(AppDomain.CurrentDomain.BaseDirectory + "CurrentReport", FileMode.Open, FileAccess.Read);
                    try { return (System.Collections.Generic.List<SmsReportModel>)bformatter.Deserialize(fs); }
                    finally { fs.Close(); }
                }
                return null;
            }
        }
        public static List<SmsReportModel> ReadReport(string Location)
        {
            lock (_SYNC_)
            {
                if (File.Exists(Location))
                {
                    fs = new FileStream(Location, FileMode.Open, FileAccess.Read);
                    try { return (System.Collections.Generic.List<SmsReportModel>)bformatter.Deserialize(fs); }
                    finally { fs.Close(); }
                }
                return null;
            }
        }

        sealed class ReportBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                // With throwOnError false, an unknown name yields null. Null matches none of the
                // allowed types, so the throw below handles it.
                Type type = Type.GetType(typeName + ", " + assemblyName, false);
                if (type == typeof(System.Collections.Hashtable) || type == typeof(List<SmsReportModel>) || type == typeof(SmsReportModel) || type == typeof(SmsReportModel[]))
                    return type;
                throw new SerializationException("Unexpected type in stored data: " + typeName);
            }
        }
    }
}
