using System;
using System.Data;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace SMS_Library 
{ 
  /// <summary>
  /// Missed calls kept in a DataTable with columns Port, IMSI, From and Date_Time, saved whole to
  /// "MissedCalls" with BinaryFormatter.
  /// </summary>
  public static class MissedCallsStorage 
  { 
    static MissedCallsStorage() 
    { 
      missedCallTable=new DataTable(); 
      LoadDataFromFile(); 
    } 
    private static void LoadDataFromFile() 
    { 
      if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "MissedCalls")) 
      { 
        FileStream fs = null; 
        try 
        { 
          fs = new FileStream(AppDomain.CurrentDomain.BaseDirectory + "MissedCalls", FileMode.Open, FileAccess.Read); 
          BinaryFormatter bformatter = new BinaryFormatter(); 
          missedCallTable = (DataTable)bformatter.Deserialize(fs); 
        } 
        catch (Exception) { } 
        finally { if (fs != null) fs.Close(); } 
      } 
      // Also when the file could not be read, so that StoreCall has its columns.
      if (missedCallTable.Columns.Count == 0) 
      { 
        // Column order matters: StoreCall adds row values by position.
        missedCallTable.Columns.Add("Port"); 
        missedCallTable.Columns.Add("IMSI"); 
        missedCallTable.Columns.Add("From"); 
        missedCallTable.Columns.Add("Date_Time"); 
      } 
    } 
    /// <summary>
    /// Locks the table so concurrent calls do not interleave rows or file writes. The row is added
    /// before saving, so it stays in memory even if the save fails; FileMode.Create truncates the
    /// file and every row is written again.
    /// </summary>
    public static void StoreCall(CService sender, MissedCallEventArgs mcall) 
    { 
      lock (missedCallTable) 
      { 
        FileStream fs = null; 
        try 
        { 
          missedCallTable.Rows.Add(sender.serialDriver.portName, sender.deviceInfo.Imsi, mcall.originator, mcall.datetime); 
          fs = new FileStream(AppDomain.CurrentDomain.BaseDirectory + "MissedCalls", FileMode.Create, FileAccess.Write); 
          BinaryFormatter bformatter = new BinaryFormatter(); 
          bformatter.Serialize(fs, missedCallTable); 
        } 
        catch (Exception) { } 
        finally { if (fs != null) fs.Close(); } 
      } 
    } 
    /// <summary>
    /// Live table, not a copy; readers do not take the lock used by StoreCall and DeleteAllCalls.
    /// </summary>
    public static DataTable GetMissedCalls() 
    { 
      return missedCallTable; 
    } 
    public static void DeleteAllCalls() 
    { 
      lock(missedCallTable) 
      {
        missedCallTable.Rows.Clear();
        File.Delete(AppDomain.CurrentDomain.BaseDirectory + "MissedCalls"); 
      } 
    } 
    private static DataTable missedCallTable; 
  } 
} 
