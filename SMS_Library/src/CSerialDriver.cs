/*
 * Drives a modem over a serial port with line-based text commands: it opens the port with fixed
 * settings, writes command strings and reads reply lines until the gathered text matches a
 * terminator pattern such as OK, ERROR, READY or SIM PIN. Lines holding +CLCC, RING or CMT are
 * passed to keepalive.MissedCallAndMessageDetector instead of being added to the reply, with CMT
 * lines first extended by GetSpecialResponse. Open must run before any other method, because most
 * of them lock on the port object. Several readers return at once when
 * CService.isIndicationsEnabled is false, and GetLocalResponse and EmptyBuffer call each other to
 * drain pending data.
 */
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

namespace SMS_Library 
{ 
  public class CSerialDriver 
  { 
    /// <summary>
    /// Only stores the settings; nothing touches the serial port until Open is called.
    /// </summary>
    public CSerialDriver(string portName, int baud, CLogger log) 
    { 
      this.portName = portName; 
      this.baud = baud; 
      this.log = log; 
    } 
    internal void Open() 
    { 
      log.Log(CLogger.LogLevel.LOG_INFO, "CSerialDriver(): Connecting..."); 
      // 8 data bits, no parity and one stop bit, at the baud rate given to the constructor.
      port = new SerialPort(portName, baud, Parity.None, 8, StopBits.One); 
      port.DtrEnable = true; 
      // Mono: the DiscardNull setter throws NotImplementedException; nulls then reach ReadLine.
      try { port.DiscardNull = true; } catch (NotImplementedException) { } 
      port.ReadBufferSize = BUFFER_SIZE; 
      port.WriteBufferSize = BUFFER_SIZE; 
      port.ReadTimeout = TIMEOUT; 
      port.WriteTimeout = TIMEOUT; 
      // RTS/CTS flow control, with DTR held high from the line above.
      port.Handshake = Handshake.RequestToSend; 
      // Throws if the port is missing or already in use; nothing here catches that, so the caller
      // sees the failure.
      port.Open(); 
    } 
    internal void Close() 
    { 
      // After this method, port is null, so Open must run again before any method that locks on
      // port.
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
          // When more than 4 bytes are pending and indications are on, they are first read through
          // GetLocalResponse so that unsolicited events reach keepalive before the rest is
          // discarded. GetLocalResponse ends by calling EmptyBuffer, so the two alternate until 4
          // or fewer bytes remain.
          if (port.BytesToRead > 4 && CService.isIndicationsEnabled == true) 
            GetLocalResponse(); 
          port.DiscardInBuffer(); 
        } 
      } 
    } 
    /// <summary>
    /// Waits for a reply to start arriving and then drains it. With no data at all it sleeps 200 ms
    /// twice (WAIT_DATA_RETRIES), then another 200 ms, which is 600 ms in total before EmptyBuffer
    /// runs.
    /// </summary>
    internal void ClearBuffer() 
    { 
      if (port != null) 
      { 
        int wait_cnt = WAIT_DATA_RETRIES; 
        // The check runs without the lock; EmptyBuffer takes the lock itself.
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
    /// Any write exception, including a timeout after TIMEOUT ms, is discarded, so the log line is
    /// the only trace of the attempt.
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
    /// Blocking read of exactly the given number of bytes without taking the lock; each ReadByte
    /// can wait up to TIMEOUT ms. A count of zero or less reads nothing.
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
    internal bool DataAvailable() 
    { 
      lock(port) 
      { 
        // More than two bytes are required, so two bytes, such as a lone CR LF pair, do not count.
        return (port.BytesToRead > 2); 
      } 
    } 
    /// <summary>
    /// Reads only lines that are already buffered, so it returns what has arrived instead of
    /// waiting for a full reply. It returns an empty string when indications are off.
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
        // ok is set to 1 on entry and becomes 2 in the catch, so the loop body runs once; an
        // exception leads to a 3 s pause and a normal return, not a retry.
        while (ok < 1) 
        { 
          ok = 1; 
          try 
          {

            while(port.BytesToRead > 2)
            {

              String Response = port.ReadLine(); 
              // A +CLCC line stops reading at once, and the reply collected so far is returned.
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
                string responses = Response + GetSpecialResponse(); 
                keepalive.MissedCallAndMessageDetector(responses); 
              } 
              else 
              { 
                // The first "+CMS ERROR: 500" line is dropped; the second and any after it are
                // appended like normal lines.
                if (Response.Contains("+CMS ERROR: 500")) 
                { 
                  Errors += 1; 
                  if ((Errors < 2)) 
                    continue; 
                } 
                sb.Append(Response + "\n"); 
                string buffer = sb.ToString(); 
                // IndexOf must be greater than 0, so a keyword at the very start of the buffer
                // fails this pre-check; the buffer needs at least one character before it.
                if (buffer.IndexOf("OK") > 0 | buffer.IndexOf("ERROR") > 0 | buffer.IndexOf("READY") > 0 | buffer.IndexOf("SIM PIN") > 0 | buffer.IndexOf("CMTI") > 0) 
                { 
                  // Each pattern needs whitespace before and after the keyword: "AT\nOK\n" matches
                  // rxOK, but "OK\n" alone does not.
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
            // On a read failure, the raw pending characters are taken in one block and passed
            // through TakeDecision, so events inside them still reach keepalive and the text is
            // also kept in the reply.
            if (port.BytesToRead > 2) 
            { 
              char[] readbuffer = new char[port.BytesToRead]; 
              port.Read(readbuffer, 0, port.BytesToRead); 
              string _response = new string(readbuffer); 
              sb.Append(TakeDecision(_response)); 
            } 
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
        // Leftover data is cleared (after any events in it are handled) so it does not mix into
        // the next reply.
        EmptyBuffer(); 
        return sb.ToString();
      } 
    } 
    /// <summary>
    /// Sorts a raw chunk by its first matching marker, in the order +CLCC, RING, CMT, and returns
    /// the chunk unchanged whatever the outcome.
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
    /// Blocking reply reader for a command just sent: unlike the other readers, it calls ReadLine
    /// without checking BytesToRead, so it waits up to TIMEOUT ms per line for the terminator.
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
              String Response = port.ReadLine(); 
              // Unlike GetLocalResponse, +CLCC does not stop reading here; the loop goes on until
              // a terminator matches.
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
            if (ok == 1) 
            { 
              // Other exceptions lead to draining, a 1 s pause and a normal return, because ok
              // becomes 2 and the outer loop ends.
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
    /// Single pass with no outer loop: it stops at the first +CLCC, RING or CMT line, or at a
    /// terminator. Unlike GetLocalResponse, it leaves any remaining input in the buffer.
    /// </summary>
    internal string GetRingAndMessageResponseInternalRunner() 
    { 
      lock(port) 
      {
        if (CService.isIndicationsEnabled == false) 
          return ""; 
        int Errors = 0; 
        int cnt = 0; 
        // ok starts at 1, so an exception always leads to the 3 s pause and a normal return.
        int ok = 1; 
        StringBuilder sb = new StringBuilder(); 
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
    /// Same stopping rules as GetRingAndMessageResponseInternalRunner, wrapped in the ok loop used
    /// by GetLocalResponse; it also leaves any remaining input unread.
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
    /// Reads the lines that follow a CMT header until a terminator matches or buffered data runs
    /// out. It is called while the caller already holds the lock on port, which works because
    /// Monitor locks can be taken again by the same thread.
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

              // Lines are appended without any event filtering, so RING or +CLCC text that arrives
              // here becomes part of the message text.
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
            // Marks the pass as done so the outer loop ends after one normal pass.
            ok = 1; 
          } 
          catch (Exception ex) 
          { 
            // ok is still 0 when an exception arrives here, so the method waits 500 ms, sets ok to
            // 1 and returns the partial text.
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
    /// [\x00-\x7F]* lets any ASCII text, newlines included, come before the keyword, so the whole
    /// accumulated buffer is tested and not only its last line. IgnoreCase also accepts lower-case
    /// keywords.
    /// </summary>
    static Regex rxOK = new Regex(@"\s*[\x00-\x7F]*\s+OK\s", RegexOptions.Compiled | RegexOptions.IgnoreCase); 
    static Regex rxERROR1 = new Regex(@"\s*[\x00-\x7F]*\s+ERROR\s", RegexOptions.Compiled | RegexOptions.IgnoreCase); 
    /// <summary>
    /// Covers numbered errors such as "+CMS ERROR: 500" that rxERROR1 does not match, because ERROR
    /// is followed by a colon instead of whitespace.
    /// </summary>
    static Regex rxERROR2 = new Regex(@"\s*[\x00-\x7F]*\s+ERROR: \d+\s", RegexOptions.Compiled | RegexOptions.IgnoreCase); 
    static Regex rxREADY = new Regex(@"\s*[\x00-\x7F]*\s+READY\s", RegexOptions.Compiled | RegexOptions.IgnoreCase); 
    static Regex rxPIN = new Regex(@"\s*[\x00-\x7F]*\s+SIM PIN\s", RegexOptions.Compiled | RegexOptions.IgnoreCase); 
    /// <summary>
    /// Used for both the read and write buffer sizes, in bytes.
    /// </summary>
    private const int BUFFER_SIZE = 16384; 
    /// <summary>
    /// Read and write timeout in milliseconds, so each blocking ReadLine, ReadByte or Write can
    /// wait up to 10 s.
    /// </summary>
    private const int TIMEOUT = 10000; 
    /// <summary>
    /// Number of 200 ms waits ClearBuffer makes for data before giving up.
    /// </summary>
    private const int WAIT_DATA_RETRIES = 2; 
    /// <summary>
    /// Must be assigned before any reader meets a +CLCC, RING or CMT line, because the detector is
    /// called through this field.
    /// </summary>
    public CKeepAlive keepalive; 
    private int baud; 
    /// <summary>
    /// Also serves as the lock object for most methods; it is null before Open and after Close.
    /// </summary>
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
    /// <summary>
    /// Starts false; the ToSuspend property reads and writes it without any other effect.
    /// </summary>
    private bool _ToSuspend = false; 
    public string portName = ""; 
    public CLogger log; 
  } 
} 
