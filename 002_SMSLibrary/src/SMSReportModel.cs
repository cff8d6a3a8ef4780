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
        /// These streams are static and shared. RefreshPersonNames and the static constructor
        /// reassign fs without taking _SYNC_.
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
                ht = (System.Collections.Hashtable)bformatter.Deserialize(fs);
                fs.Close();
            }
        }
        public static void RefreshPersonNames()
        {
            if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "NameAndPhonePair"))
            {
                fs = new FileStream(AppDomain.CurrentDomain.BaseDirectory + "NameAndPhonePair", FileMode.Open, FileAccess.Read);
                ht = (System.Collections.Hashtable)bformatter.Deserialize(fs);
                fs.Close();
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
        /// exception during Serialize leaves a partial file.
        /// </summary>
        public static void SaveReport()
        {
            lock (_SYNC_)
            {
                fsCurrentReport = new FileStream(AppDomain.CurrentDomain.BaseDirectory + "CurrentReport", FileMode.Create, FileAccess.Write);
                bformatter.Serialize(fsCurrentReport, CService.AllReport);
                fsCurrentReport.Close();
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
                    CService.AllReport = (System.Collections.Generic.List<SmsReportModel>)bformatter.Deserialize(fs);
                    fs.Close();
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
                    List<SmsReportModel> report = (System.Collections.Generic.List<SmsReportModel>)bformatter.Deserialize(fs);
                    fs.Close();
                    return report;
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
                    List<SmsReportModel> report = (System.Collections.Generic.List<SmsReportModel>)bformatter.Deserialize(fs);
                    fs.Close();
                    return report;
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
