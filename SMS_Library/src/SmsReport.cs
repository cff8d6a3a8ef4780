using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace SMS_Library { 
  /// <summary>
  /// Looks up contact names in a Hashtable of phone number to name, deserialized from
  /// "NameAndPhonePair" in the application base directory.
  /// </summary>
  public static class SmsReport { 
    static SmsReport() { 
      // Any read or deserialize failure is swallowed and leaves the table empty.
      try { 
        if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "NameAndPhonePair")) { 
          fs = new FileStream(AppDomain.CurrentDomain.BaseDirectory + "NameAndPhonePair", FileMode.Open, FileAccess.Read); 
          ht = (Hashtable)bformatter.Deserialize(fs); 
          fs.Close(); 
        } 
      } catch {} finally { if (fs != null) fs.Close(); } 
    } 
    /// <summary>
    /// If reading fails the previous names stay, because ht is only replaced after Deserialize
    /// returns.
    /// </summary>
    public static void RefreshPersonNames() { 
      try { 
        if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "NameAndPhonePair")) { 
          fs = new FileStream(AppDomain.CurrentDomain.BaseDirectory + "NameAndPhonePair", FileMode.Open, FileAccess.Read); 
          ht = (Hashtable)bformatter.Deserialize(fs); 
        } 
      } catch {} finally { if (fs != null) fs.Close(); } 
    } 
    /// <summary>
    /// Returns "" when the file is gone (even if names are still loaded), the table is empty or the
    /// number is not a key. Keys match by exact string, so a number with and without a leading "+"
    /// are different keys.
    /// </summary>
    public static string GetPersonName(string PhoneNumber) { 
      if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "NameAndPhonePair")) { 
        if (ht.Count > 0) 
          return ht[PhoneNumber] != null ? ht[PhoneNumber].ToString() : ""; 
        else 
          return ""; 
      } 
      else 
        return ""; 
    } 
    private static FileStream fs; 
    private static Hashtable ht = new Hashtable(); 
    private static BinaryFormatter bformatter = new BinaryFormatter(); 
    public static List<string> PortName=new List<string>(); 
    public static List<string> Destination=new List<string>(); 
    public static List<DateTime> datetime = new List<DateTime>(); 
    public static List<bool> Status=new List<bool>(); 
    public static List<string> PersonName=new List<string>(); 
  } 
} 
