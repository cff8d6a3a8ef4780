using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using System.Threading;
using System.IO;
using System.IO.Ports;
using System.Text;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using SMS_Library;
using Microsoft.VisualBasic;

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

namespace SMS_Library 
{ 
  /// <summary>
  /// Blocked numbers kept in memory in a ListBox.ObjectCollection and mirrored to
  /// BlockedNumbers\BlockedNumbers.txt, one number per line.
  /// </summary>
  public static class BlockedListStorage 
  { 
    public static ListBox.ObjectCollection blockedlist; 
    static BlockedListStorage() 
    { 
      // The collection needs an owner ListBox; this one is never shown.
      blockedlist = new ListBox.ObjectCollection(new ListBox()); 
      if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + @"\BlockedNumbers\BlockedNumbers.txt")) 
      { 
        string[] PhoneNumberArr; 
        PhoneNumberArr = File.ReadAllLines(AppDomain.CurrentDomain.BaseDirectory + @"\BlockedNumbers\BlockedNumbers.txt"); 
        // Lines from the file are taken as they are, without the CheckIsItValid rules.
        blockedlist.AddRange(PhoneNumberArr); 
      } 
    } 
    public static bool CheckIsItThere(string MobileNo) 
    { 
      if (blockedlist.Contains(MobileNo)) 
        return true; 
      else 
        return false; 
    } 
    public static bool AddInBlockedList(ListBox lst, string MobileNo) 
    { 
      if (CheckIsItValid(MobileNo)) 
      { 
        lst.Items.Add(MobileNo); 
        blockedlist.Add(MobileNo); 
        SaveBlockedList(); 
        return true; 
      } 
      else 
        return false; 
    } 
    /// <summary>
    /// Accepts only a number that is non-empty, at least 13 characters, numeric to
    /// Information.IsNumeric, starts with "+" and is not already blocked. "+910000000000" has 13
    /// characters and meets the length rule; "+9100000000" has 11 and does not.
    /// </summary>
    private static bool CheckIsItValid(string PhoneNumber) 
    { 
      if (PhoneNumber != null && PhoneNumber != "") 
        if (PhoneNumber.Length >= 13 && 
          CheckIsItThere(PhoneNumber) != true && 
          Information.IsNumeric(PhoneNumber) == true && 
          PhoneNumber.StartsWith("+")) 
        { 
          return true; 
        } 
      return false; 
    } 
    /// <summary>
    /// A missing file does nothing. A number repeated in the file is added once, since each
    /// accepted line is in blockedlist before the next check. The file is written only if some line
    /// was accepted.
    /// </summary>
    public static void AddFileInBlockedList(ListBox lst,string FilePath) 
    { 
      bool flag = false; 
      if (File.Exists(FilePath)) 
      { 
        string[] lines = File.ReadAllLines(FilePath); 
        foreach (string line in lines) 
        { 
          if (CheckIsItValid(line)) 
          { 
            lst.Items.Add(line); 
            blockedlist.Add(line); 
            flag = true; 
          } 
        } 
        if (flag) 
          SaveBlockedList(); 
      } 
    } 
    private static void RemoveFromBlockedList(string MobileNo) 
    { 
      SaveBlockedList(); 
    } 
    public static void RemoveNumbersFromListBox(ListBox lst) 
    { 
      // Walks the selection from last to first: SelectedItems[i] is read before RemoveAt changes
      // the selection, and removing from the end keeps the lower indices valid.
      for (int i = lst.SelectedIndices.Count - 1; i >= 0; i--) 
      { 
        // Removes the first equal entry in storage.
        blockedlist.Remove(lst.SelectedItems[i].ToString()); 
        lst.Items.RemoveAt(lst.SelectedIndices[i]); 
      } 
      SaveBlockedList(); 
    } 
    public static void RemoveAllNumbersFromListBox(ListBox lst) 
    { 
      blockedlist.Clear(); 
      lst.Items.Clear(); 
      SaveBlockedList(); 
    } 
    /// <summary>
    /// Rewrites the whole file from memory; an empty list deletes it instead. File.Delete does
    /// nothing if the file is absent; WriteAllLines needs the BlockedNumbers directory to exist.
    /// </summary>
    private static void SaveBlockedList() 
    { 
      if (blockedlist.Count > 0) 
      { 
        string[] arr = new string[blockedlist.Count]; 
        blockedlist.CopyTo(arr, 0); 
        System.IO.File.WriteAllLines(AppDomain.CurrentDomain.BaseDirectory + @"BlockedNumbers\BlockedNumbers.txt", arr); 
      } 
      else 
      { 
        File.Delete(AppDomain.CurrentDomain.BaseDirectory + @"BlockedNumbers\BlockedNumbers.txt"); 
      } 
    } 
    /// <summary>
    /// Returns the live collection, not a copy; changes made through it are not written to the
    /// file.
    /// </summary>
    public static ListBox.ObjectCollection GetAllBlockedNumbers() 
    { 
      return blockedlist; 
    } 
    /// <summary>
    /// Blocks every valid number in lstSource and returns how many were added. Without a DataSource
    /// the item text is used; with one, DataSource must be a DataTable and the ValueMember column
    /// is read from every row, selected or not.
    /// </summary>
    public static int AddInBlockedList(ListBox lstDest, ListBox lstSource) 
    { 
      int cnt=0; 
      if (lstSource.DataSource==null) 
      {
        for (int i = 0; i < lstSource.Items.Count; i++) 
        { 
          if (CheckIsItValid(lstSource.Items[i].ToString())) 
          { 
            lstDest.Items.Add(lstSource.Items[i].ToString()); 
            blockedlist.Add(lstSource.Items[i].ToString()); 
            SaveBlockedList(); 
            cnt++; 
          } 
        }
      } 
      else 
      { 
        DataTable selectedPhoneNumbers = (DataTable)lstSource.DataSource; 
        for (int i = 0; i < selectedPhoneNumbers.Rows.Count; i++) 
        { 
          if (CheckIsItValid(selectedPhoneNumbers.Rows[i][lstSource.ValueMember].ToString())) 
          { 
            lstDest.Items.Add(selectedPhoneNumbers.Rows[i][lstSource.ValueMember].ToString()); 
            blockedlist.Add(selectedPhoneNumbers.Rows[i][lstSource.ValueMember].ToString()); 
            SaveBlockedList(); 
            cnt++; 
          } 
        } 
      } 
      return cnt; 
    } 
  } 
}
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
namespace SMS_Library 
{ 
  public class CSerialDriver 
  { 
    public CSerialDriver(string portName, int baud, CLogger log) 
    { 
      this.portName = portName; 
      this.baud = baud; 
      this.log = log; 
    } 
    /// <summary>
    /// Must run before any other member: port stays null until here and lock(port) on null throws.
    /// Close sets port back to null, so Open is needed again after it.
    /// </summary>
    internal void Open() 
    { 
      log.Log(CLogger.LogLevel.LOG_INFO, "CSerialDriver(): Connecting..."); 
      // 8 data bits, no parity, one stop bit, DTR raised and RTS/CTS flow control; null bytes from
      // the device are dropped before ReadLine sees them.
      port = new SerialPort(portName, baud, Parity.None, 8, StopBits.One); 
      port.DtrEnable = true; 
      // Mono: the DiscardNull setter throws NotImplementedException; nulls then reach ReadLine.
      try { port.DiscardNull = true; } catch (NotImplementedException) { } 
      port.ReadBufferSize = BUFFER_SIZE; 
      port.WriteBufferSize = BUFFER_SIZE; 
      port.ReadTimeout = TIMEOUT; 
      port.WriteTimeout = TIMEOUT; 
      port.Handshake = Handshake.RequestToSend; 
      port.Open(); 
    } 
    internal void Close() 
    { 
      lock(port) 
      {
        log.Log(CLogger.LogLevel.LOG_INFO, "CSerialDriver(): Disconnecting..."); 
        port.Close(); 
        port = null; 
      } 
    } 
    internal void EmptyBuffer() 
    { 
      lock(port) 
      {
        if (port != null) 
        { 
          // More than 4 pending bytes can hold an unsolicited RING, +CLCC or CMT line, so they are
          // parsed and dispatched before the discard.
          if (port.BytesToRead > 4 && CService.isIndicationsEnabled == true) 
            GetLocalResponse(); 
          port.DiscardInBuffer(); 
        } 
      } 
    } 
    internal void ClearBuffer() 
    { 
      if (port != null) 
      { 
        int wait_cnt = WAIT_DATA_RETRIES; 
        // Waits up to WAIT_DATA_RETRIES × 200 ms = 400 ms for more than 2 bytes, then 200 ms more
        // for the rest of the reply before emptying; about 600 ms at most.
        while (port.BytesToRead <= 2) 
        { 
          Thread.Sleep(200); 
          wait_cnt--; 
          if (wait_cnt <= 0) 
            break; 
        } 
        Thread.Sleep(200); 
        EmptyBuffer(); 
      } 
    } 
    /// <summary>
    /// Write failures, including a write timeout after 10 s, are swallowed; the line is logged as
    /// sent before the write either way.
    /// </summary>
    internal void Send(string s) 
    { 
      lock (port) 
      { 
        try 
        { 
          log.Log(CLogger.LogLevel.LOG_INFO, "TE: " + s); 
          port.Write(s); 
        } 
        catch { } 
      } 
    } 
    internal void InitialSend(string s) 
    { 
      lock (port) 
      { 
        try 
        { 
          log.Log(CLogger.LogLevel.LOG_INFO, "TE: " + s); 
          port.Write(s); 
        } 
        catch { } 
      } 
    } 
    /// <summary>
    /// Each ReadByte waits up to TIMEOUT and throws TimeoutException if no byte comes.
    /// </summary>
    internal void SkipBytes(int bytes) 
    { 
      int n = 0; 
      while(n < bytes) 
      { 
        port.ReadByte(); 
        n++; 
      } 
    } 
    /// <summary>
    /// Two bytes or fewer, such as a bare line ending, count as no data.
    /// </summary>
    internal bool DataAvailable() 
    { 
      lock(port) 
      { 
        return (port.BytesToRead > 2); 
      } 
    } 
    /// <summary>
    /// Returns "" when indications are disabled. Otherwise collects the reply already waiting in
    /// the input buffer and dispatches unsolicited call and message lines to keepalive as they
    /// appear.
    /// </summary>
    internal string GetLocalResponse() 
    { 
      lock(port) 
      {
        if (CService.isIndicationsEnabled == false) 
          return ""; 
        int Errors = 0; 
        int cnt = 0; 
        int ok = 0; 
        StringBuilder sb = new StringBuilder(); 
        while (ok < 1) 
        { 
          ok = 1; 
          try 
          {

            while(port.BytesToRead > 2)
            {

              String Response = port.ReadLine(); 
              // A +CLCC line is dispatched and ends the read; RING and CMT lines are dispatched
              // but left out of the returned text.
              if (Response.Contains("+CLCC")) 
              { 
                keepalive.MissedCallAndMessageDetector(Response); 
                break; 
              } 
              if (Response.Contains("RING")) 
              { 
                keepalive.MissedCallAndMessageDetector(Response); 
              } 
              else if (Response.Contains("CMT"))
              { 
                // A CMT header is followed by the message text; GetSpecialResponse reads the rest
                // up to a terminator so the detector gets header and body together.
                string responses = Response + GetSpecialResponse(); 
                keepalive.MissedCallAndMessageDetector(responses); 
              } 
              else 
              { 
                // The first "+CMS ERROR: 500" line is dropped and reading goes on; a second one is
                // kept and can end the read through rxERROR2.
                if (Response.Contains("+CMS ERROR: 500")) 
                { 
                  Errors += 1; 
                  if ((Errors < 2)) 
                    continue; 
                } 
                sb.Append(Response + "\n"); 
                string buffer = sb.ToString(); 
                // IndexOf > 0 ignores a keyword at the very start of the buffer, and each regex
                // also needs whitespace before its keyword. ReadLine keeps the "\r" and each line
                // gets "\n" back, so "AT\r\nOK\r\n" ends the read but a buffer holding only
                // "OK\r\n" does not.
                if (buffer.IndexOf("OK") > 0 | buffer.IndexOf("ERROR") > 0 | buffer.IndexOf("READY") > 0 | buffer.IndexOf("SIM PIN") > 0 | buffer.IndexOf("CMTI") > 0) 
                { 
                  if (rxOK.Match(buffer).Success == true)
                    break; 
                  if (rxREADY.Match(buffer).Success == true)
                    break; 
                  if (rxERROR1.Match(buffer).Success == true)
                    break; 
                  if (rxERROR2.Match(buffer).Success == true)
                    break; 
                  if (rxPIN.Match(buffer).Success == true)
                    break; 
                }
                else if (buffer == null | buffer == "")
                 cnt++; 
                if (cnt > 3)
                  break; 
              } 
            } 
          } 
          catch 
          { 
            if (port.BytesToRead > 2) 
            { 
              char[] readbuffer = new char[port.BytesToRead]; 
              port.Read(readbuffer, 0, port.BytesToRead); 
              string _response = new string(readbuffer); 
              sb.Append(TakeDecision(_response)); 
            } 
            // ok is always 1 when this handler runs, so it waits 3 s, sets ok to 2 and leaves the
            // outer loop, returning what was gathered instead of rethrowing.
            if (ok == 1) 
            { 
              Thread.Sleep(3000); 
              ok++; 
            } 
            else 
              throw; 
          } 
        } 
        log.Log(CLogger.LogLevel.LOG_INFO, "ME: " + sb.ToString()); 
        // Leftover bytes are discarded here; if more than 4 remain they first pass through
        // GetLocalResponse again. That nested call re-enters lock(port) on the same thread, which
        // Monitor allows.
        EmptyBuffer(); 
        return sb.ToString();
      } 
    } 
    /// <summary>
    /// Used on a raw chunk after a line read fails. The chunk is dispatched once, by the first
    /// keyword found in the order +CLCC, RING, CMT, and returned unchanged so the caller still
    /// appends it.
    /// </summary>
    private string TakeDecision(string response)
    {
      if (response.Contains("+CLCC"))
      {
        keepalive.MissedCallAndMessageDetector(response);
      }
      else if (response.Contains("RING"))
      {
        keepalive.MissedCallAndMessageDetector(response);
      }
      else if (response.Contains("CMT"))
      {
        string responses = response + GetSpecialResponse();
        keepalive.MissedCallAndMessageDetector(responses);
      }
      return response;
    }
    /// <summary>
    /// Reads a command reply whatever isIndicationsEnabled is, waiting for a terminator line (OK,
    /// ERROR, READY, SIM PIN) rather than stopping when the buffer runs dry. A +CLCC line does not
    /// end the read here.
    /// </summary>
    internal string GetResponse() 
    { 
      lock(port) 
      {
        int Errors = 0; 
        int cnt = 0; 
        int ok = 0; 
        StringBuilder sb = new StringBuilder(); 
        while (ok < 1) 
        { 
          ok = 1; 
          try 
          { 
            while (true) 
            { 
              // Blocks until a line arrives; with TIMEOUT at 10000 ms a silent device ends the
              // read after 10 s through the TimeoutException handler.
              String Response = port.ReadLine(); 
              if (Response.Contains("+CLCC")) 
              { 
                keepalive.MissedCallAndMessageDetector(Response); 
              } 
              else if (Response.Contains("RING")) 
              { 
                keepalive.MissedCallAndMessageDetector(Response); 
              } 
              else if (Response.Contains("CMT")) 
              { 
                string responses = Response + GetSpecialResponse(); 
                keepalive.MissedCallAndMessageDetector(responses); 
              } 
              else 
              { 
                if (Response.Contains("+CMS ERROR: 500")) 
                { 
                  Errors += 1; 
                  if ((Errors < 2)) 
                    continue; 
                } 
                sb.Append(Response + "\n"); 
                string buffer = sb.ToString(); 
                if (buffer.IndexOf("OK") > 0 | buffer.IndexOf("ERROR") > 0 | buffer.IndexOf("READY") > 0 | buffer.IndexOf("SIM PIN") > 0 | buffer.IndexOf("CMTI") > 0) 
                { 
                  if (rxOK.Match(buffer).Success == true)
                    break; 
                  if (rxREADY.Match(buffer).Success == true)
                    break; 
                  if (rxERROR1.Match(buffer).Success == true)
                    break; 
                  if (rxERROR2.Match(buffer).Success == true)
                    break; 
                  if (rxPIN.Match(buffer).Success == true)
                    break; 
                } 
                else if (buffer == null | buffer == "")
                  cnt++; 
                if (cnt > 2)
                  break; 
              } 
            } 
          } 
          catch (TimeoutException) { break; } 
          catch 
          { 
            if (port.BytesToRead > 2) 
            { 
              char[] readbuffer = new char[port.BytesToRead]; 
              port.Read(readbuffer, 0, port.BytesToRead); 
              string _response = new string(readbuffer); 
              sb.Append(TakeDecision(_response)); 
            } 
            // ok is always 1 here too: waits 1 s and returns rather than rethrowing.
            if (ok == 1) 
            { 
              Thread.Sleep(1000); 
              ok++; 
            } 
            else 
              throw; 
          } 
        } 
        log.Log(CLogger.LogLevel.LOG_INFO, "ME: " + sb.ToString()); 
        EmptyBuffer(); 
        return sb.ToString();
      } 
    } 
    /// <summary>
    /// Handles at most one unsolicited event per call: the first +CLCC, RING or CMT line is
    /// dispatched and reading stops. It does not call EmptyBuffer, so bytes after the event stay
    /// for the next read.
    /// </summary>
    internal string GetRingAndMessageResponseInternalRunner() 
    { 
      lock(port) 
      {
        if (CService.isIndicationsEnabled == false) 
          return ""; 
        int Errors = 0; 
        int cnt = 0; 
        int ok = 0; 
        StringBuilder sb = new StringBuilder(); 
        ok = 1; 
        try 
        { 
          while (port.BytesToRead>2) 
          { 
              String Response = port.ReadLine(); 
              if (Response.Contains("+CLCC")) 
              { 
                keepalive.MissedCallAndMessageDetector(Response); 
                break; 
              } 
              if (Response.Contains("RING")) 
              { 
                keepalive.MissedCallAndMessageDetector(Response); 
                break; 
              } 
              if (Response.Contains("CMT")) 
              { 
                string responses = Response + GetSpecialResponse(); 
                keepalive.MissedCallAndMessageDetector(responses); 
                break; 
              } 
              if (Response.Contains("+CMS ERROR: 500"))
              { 
                Errors = Errors + 1; 
                if (Errors < 2)
                  continue; 
              } 
              sb.Append(Response + "\n"); 
              string buffer = sb.ToString(); 
              if (buffer.IndexOf("OK") > 0 | buffer.IndexOf("ERROR") > 0 | buffer.IndexOf("READY") > 0 | buffer.IndexOf("SIM PIN") > 0 | buffer.IndexOf("CMTI") > 0) 
              { 
                if (rxOK.Match(buffer).Success == true)
                  break; 
                if (rxREADY.Match(buffer).Success == true)
                  break; 
                if (rxERROR1.Match(buffer).Success == true) 
                  break; 
                if (rxERROR2.Match(buffer).Success == true)
                  break; 
                if (rxPIN.Match(buffer).Success == true)
                  break; 
              } 
              else if (buffer == null | buffer == "")
                cnt = cnt + 1; 
              if (cnt > 3)
                break; 
          } 
        } 
        catch (Exception ex) 
        { 
          if ((port.BytesToRead > 2)) 
          { 
              char[] readbuffer = new char[port.BytesToRead]; 
              port.Read(readbuffer, 0, port.BytesToRead); 
              string _response = new string(readbuffer);
              sb.Append(TakeDecision(_response)); 
          } 
          // ok was set to 1 above, so the handler waits 3 s and returns; the rethrow is not
          // reached.
          if (ok == 1) 
          { 
              Thread.Sleep(3000); 
              ok += 1; 
          } 
          else
              throw ex; 
        } 
        log.Log(CLogger.LogLevel.LOG_INFO, "ME: " + sb.ToString()); 
        return sb.ToString();
      } 
    } 
    /// <summary>
    /// Same one-event-per-call rule as GetRingAndMessageResponseInternalRunner, inside the
    /// single-pass loop used by GetLocalResponse; remaining bytes are left in the port.
    /// </summary>
    internal string GetRingAndMessageResponse() 
    { 
      lock (port)
      {
        if (CService.isIndicationsEnabled == false) 
          return ""; 
        int Errors = 0; 
        int cnt = 0; 
        int ok = 0; 
        StringBuilder sb = new StringBuilder(); 
        while (ok < 1) 
        { 
          ok = 1; 
          try 
          { 
            while (port.BytesToRead > 2)
            {
              String Response = port.ReadLine(); 
              if (Response.Contains("+CLCC")) 
              { 
                keepalive.MissedCallAndMessageDetector(Response); 
                break; 
              } 
              if (Response.Contains("RING")) 
              { 
                keepalive.MissedCallAndMessageDetector(Response); 
                break; 
              } 
              if (Response.Contains("CMT")) 
              { 
                string responses = Response + GetSpecialResponse(); 
                keepalive.MissedCallAndMessageDetector(responses); 
                break; 
              } 
              if (Response.Contains("+CMS ERROR: 500"))
              { 
                Errors = Errors + 1; 
                if (Errors < 2)
                  continue; 
              } 
              sb.Append(Response + "\n"); 
              string buffer = sb.ToString(); 
              if (buffer.IndexOf("OK") > 0 | buffer.IndexOf("ERROR") > 0 | buffer.IndexOf("READY") > 0 | buffer.IndexOf("SIM PIN") > 0 | buffer.IndexOf("CMTI") > 0) 
              { 
                if (rxOK.Match(buffer).Success == true)
                  break; 
                if (rxREADY.Match(buffer).Success == true)
                  break; 
                if (rxERROR1.Match(buffer).Success == true)
                  break; 
                if (rxERROR2.Match(buffer).Success == true)
                  break; 
                if (rxPIN.Match(buffer).Success == true)
                  break; 
              } 
              else if (buffer == null | buffer == "")
              cnt = cnt + 1; 
              if (cnt > 3)
              break; 
            }
          } 
          catch (Exception ex) 
          { 
            if ((port.BytesToRead > 2)) 
            { 
              char[] readbuffer = new char[port.BytesToRead]; 
              port.Read(readbuffer, 0, port.BytesToRead); 
              string _response = new string(readbuffer);
              sb.Append(TakeDecision(_response)); 
            } 
            if (ok == 1) 
            { 
              Thread.Sleep(3000); 
              ok += 1; 
            } 
            else
              throw ex; 
          } 
        } 
        log.Log(CLogger.LogLevel.LOG_INFO, "ME: " + sb.ToString()); 
        return sb.ToString();
      }
    } 
    /// <summary>
    /// Reads lines without dispatching until a terminator matches. Callers already hold lock(port);
    /// the nested lock is re-entered on the same thread.
    /// </summary>
    internal string GetSpecialResponse() 
    { 
      lock (port)
      {
        int cnt = 0; 
        StringBuilder sb = new StringBuilder(); 
        int ok = 0; 
        while (ok < 1) 
        { 
          try 
          { 
            while(port.BytesToRead > 2)
            {

              sb.Append(port.ReadLine() + "\n"); 
              string buffer = sb.ToString(); 
              if (buffer.IndexOf("OK") > 0 | buffer.IndexOf("ERROR") > 0 | buffer.IndexOf("READY") > 0 | buffer.IndexOf("SIM PIN") > 0 | buffer.IndexOf("CMTI") > 0) 
              { 
                if (rxOK.Match(buffer).Success == true)
                  break; 
                if (rxREADY.Match(buffer).Success == true)
                  break; 
                if (rxERROR1.Match(buffer).Success == true)
                  break; 
                if (rxERROR2.Match(buffer).Success == true)
                  break; 
                if (rxPIN.Match(buffer).Success == true)
                  break; 
              } 
              else if (buffer == null | buffer == "")
                cnt = cnt + 1; 
              if (cnt > 3)
                break; 
            }
            ok = 1; 
          } 
          catch (Exception ex) 
          { 
            // ok stays 0 until the read completes, so the first failure waits 500 ms and sets ok
            // to 1, ending the loop; lines read before the failure stay in the result.
            if (ok < 1) 
            { 
              Thread.Sleep(500); 
              ok += 1; 
            } 
            else
              throw ex; 
          } 
        } 
        log.Log(CLogger.LogLevel.LOG_INFO, "ME: " + sb.ToString()); 
        return sb.ToString();
      }
    } 
    /// <summary>
    /// Each pattern needs whitespace on both sides of its keyword. "ERROR: \d+" covers coded
    /// replies such as "+CMS ERROR: 500", which rxERROR1 misses because ":" follows ERROR.
    /// </summary>
    static Regex rxOK = new Regex(@"\s*[\x00-\x7F]*\s+OK\s", RegexOptions.Compiled | RegexOptions.IgnoreCase); 
    static Regex rxERROR1 = new Regex(@"\s*[\x00-\x7F]*\s+ERROR\s", RegexOptions.Compiled | RegexOptions.IgnoreCase); 
    static Regex rxERROR2 = new Regex(@"\s*[\x00-\x7F]*\s+ERROR: \d+\s", RegexOptions.Compiled | RegexOptions.IgnoreCase); 
    static Regex rxREADY = new Regex(@"\s*[\x00-\x7F]*\s+READY\s", RegexOptions.Compiled | RegexOptions.IgnoreCase); 
    static Regex rxPIN = new Regex(@"\s*[\x00-\x7F]*\s+SIM PIN\s", RegexOptions.Compiled | RegexOptions.IgnoreCase); 
    private const int BUFFER_SIZE = 16384; 
    private const int TIMEOUT = 10000; 
    private const int WAIT_DATA_RETRIES = 2; 
    /// <summary>
    /// Must be assigned before any read meets a RING, +CLCC or CMT line.
    /// </summary>
    public CKeepAlive keepalive; 
    private int baud; 
    public SerialPort port = null; 
    public bool ToSuspend
    { 
      get 
      { 
        return _ToSuspend; 
      } 
      set 
      { 
        _ToSuspend = value; 
      } 
    } 
    private bool _ToSuspend = false; 
    public string portName = ""; 
    public CLogger log; 
  } 
} 
namespace SMS_Library 
{ 
  class SMSLibException : ApplicationException 
  { 
    public SMSLibException() : base() 
    { } 
    public SMSLibException(string s) : base(s) 
    { } 
  } 
  class InvalidPinException : SMSLibException 
  { 
    public InvalidPinException() : base() 
    { } 
  } 
}
