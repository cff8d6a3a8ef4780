/*
 * Watches a connected modem for incoming calls and messages and answers them. RunProc is a polling
 * loop that sleeps, waits out any suspension of the serial driver, and asks the driver to read
 * pending input once more than two bytes are waiting. MissedCallAndMessageDetector takes one
 * response text and, by the first marker it finds, raises missed-call or received-message events,
 * stores them, applies the keyword block list and optionally sends an automatic reply. Reply,
 * ProcessSms and GetDefaultMessage choose that reply from files under IncomingSMS. srv must be set
 * before any of this runs, and the last caller number and time persist between calls.
 */
using System;
using System.Threading;
using System.Text.RegularExpressions;
using System.IO;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Windows.Forms;

namespace SMS_Library
{
    public class CKeepAlive
    {
        /// <summary>
        /// Milliseconds slept per poll tick and per check while the driver is suspended.
        /// </summary>
        const int KEEP_ALIVE_INTERVAL = 3000;
        
        /// <summary>
        /// Dereferenced without a null check by RunProc and every detector branch, so it has to be
        /// assigned before either is used.
        /// </summary>
        public CService srv;
        /// <summary>
        /// Set by KillMe and read by RunProc between sleeps; stopped reports that the loop has
        /// actually left.
        /// </summary>
        private bool stopFlag;
        private bool stopped;
        /// <summary>
        /// Starting at MinValue makes the very first caller always fall outside the 15-second
        /// repeat window.
        /// </summary>
        DateTime LastCallDateTime = DateTime.MinValue;
        string LastCallNumber = "";

        /// <summary>
        /// Writes go to the source set in the constructor, which must exist before the first
        /// WriteEntry.
        /// </summary>
        System.Diagnostics.EventLog evlog = new System.Diagnostics.EventLog("mylog");

        public CKeepAlive()
        {
            stopFlag = false;
            stopped = false;
            // A source is registered once for the machine, so it is created only when missing.
            if (!System.Diagnostics.EventLog.SourceExists("mysource"))
            {
                System.Diagnostics.EventLog.CreateEventSource("mysource", "mylog");
            }
            evlog.Source = "mysource";

        }

        /// <summary>
        /// Only requests a stop: RunProc sees it after its current sleep, and not at all while the
        /// driver stays suspended, so Killed may stay false for a while.
        /// </summary>
        public void KillMe()
        {
            stopFlag = true;
        }

        /// <summary>
        /// True only once RunProc's loop has returned, not merely after KillMe.
        /// </summary>
        public bool Killed()
        {
            return stopped;
        }

        /// <summary>
        /// Clears both flags and runs the loop on the calling thread, so this call blocks until the
        /// loop is stopped again.
        /// </summary>
        public void Restart()
        {
            stopFlag = false;
            stopped = false;
            RunProc();
        }

        public void RunProc()
        {
            while (!stopFlag)
            {
                //wait for some time
                try
                {
                    // A 3000 ms pause per tick, so pending input is looked at about every three
                    // seconds.
                    Thread.Sleep(KEEP_ALIVE_INTERVAL);

                    // While the driver is suspended the loop keeps sleeping here without checking
                    // stopFlag or the port.
                    while (srv.serialDriver.ToSuspend)
                    {
                        Thread.Sleep(KEEP_ALIVE_INTERVAL);
                    }
                }
                catch
                {

                }
                //check exit flag
                if (stopFlag) break;
                //check connection
                lock (srv._SYNC_)
                {
                    // Checked under srv._SYNC_, so the port is only polled while the service
                    // reports a connection.
                    if (srv.Connected)
                    {
                        try
                        {
                            // The same port object is locked by the detector's wait loops, so this
                            // poll and those waits never run at once.
                            lock (srv.serialDriver.port)
                            {
                                // More than two bytes are needed, so a lone two-byte line break
                                // alone does not trigger a read.
                                if (srv.serialDriver.port.BytesToRead > 2)
                                {
                                    srv.serialDriver.GetRingAndMessageResponse();
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // Errors go only to the console and the loop carries on with the next
                            // tick.
                            Console.WriteLine(ex.StackTrace + "Error At RunProc");
                        }
                    }
                }
            }
            // Set only after the loop exits, which is what Killed reports.
            stopped = true;
        }

        /// <summary>
        /// Branches are tried in order and only the first that matches runs: +CLCC, RING, quoted
        /// +CMT, unquoted +CMT, then +CMTI. Every exception inside is swallowed, so a failure
        /// simply drops that response.
        /// </summary>
        public void MissedCallAndMessageDetector(string CurrentResponse)
        {
            try
            {
                // Matches the header of an AT+CMGR reply so it can be stripped, leaving the
                // message text.
                Regex rx_messageRead = new Regex("\\s*\\+CMGR:\\s*\\d([,\\s])*\\d*[\r\n]*", RegexOptions.IgnoreCase);

                // This pattern can match with nothing after the colon, so it also matches quoted
                // +CMT headers; the quoted branch is tested first so its longer header is the one
                // removed.
                Regex rx_messageRecvd = new Regex("\\s*\\+CMT:\\s*([,\\s])*\\d*[\r\n]*", RegexOptions.IgnoreCase);
                Regex rx_messageRecvdQuoted = new Regex("\\s*\\+CMT:\\s*\"[A-Z]\"([,\\s])*\\d*[\r\n]*", RegexOptions.IgnoreCase);


                // The greedy quoted part plus the trailing comma is removed, so with "+CMTI:
                // \"SM\",3" only "3" is left for the index.
                Regex rx_indication = new Regex("\\s*\\+CMTI:\\s*\".*\"[,\\s]*", RegexOptions.IgnoreCase); //+CMTI: "ME",1

                // Lazy, so it takes the first quoted field (the number), not all up to the last
                // quote of the response.
                Regex rx_callerNumber = new Regex("\".*?\"", RegexOptions.IgnoreCase);

                // Stays empty unless a quoted number is found; only a non-empty number updates the
                // last-call memory.
                string callerNumber = "";



                // Example: for +CLCC: 1,1,4,0,0,"5551234",129 the first quoted field gives
                // "5551234" once the quotes are removed.
                if (CurrentResponse.Contains("+CLCC"))
                {
                    Match callerNumberMatch = rx_callerNumber.Match(CurrentResponse);
                    if (callerNumberMatch.Value != "")
                    {
                        callerNumber = callerNumberMatch.Value.Replace("\"", "");
                        // A repeat from the same number within 15 seconds is not reported; since
                        // the time is refreshed below even then, a caller ringing every 10 seconds
                        // is reported only once.
                        if (callerNumber == LastCallNumber && DateTime.Now.Subtract(LastCallDateTime).TotalSeconds <= 15)
                        {

                        }
                        else
                        {
                            // The event and the stored record each get their own event args and
                            // timestamp.
                            srv.RunMissed(this.srv, new MissedCallEventArgs(DateTime.Now, callerNumber));
                            MissedCallsStorage.StoreCall(srv, new MissedCallEventArgs(DateTime.Now, callerNumber));
                        }

                    }
                    // callerNumber is never null here; only the empty check decides whether the
                    // memory is updated.
                    if (callerNumber != null)
                    {
                        if (callerNumber != "")
                        {
                            LastCallNumber = callerNumber;
                            LastCallDateTime = DateTime.Now;
                        }
                    }
                }
                else if (CurrentResponse.Contains("RING"))
                {
                    try
                    {
                        // Motorola devices are asked with AT+CLCC in a retry loop; all others get
                        // the AT+CLIP path below.
                        if (srv.deviceInfo.manufacturer.ToUpper().Contains("MOTOROLA"))
                        {
                            int tryCount = 0;
                            Match callerNumberMatch;
                            do
                            {
                                srv.serialDriver.GetRingAndMessageResponseInternalRunner();
                                srv.serialDriver.Send("AT+CLCC\r");
                                // The wait loop sleeps at most four times for 2 s, about 8 s in
                                // all, while holding the port lock, so RunProc cannot poll
                                // meanwhile.
                                int waitCounter = 0;
                                lock (srv.serialDriver.port)
                                {
                                    while (true)
                                    {
                                        if (srv.serialDriver.port.BytesToRead > 2)
                                        {
                                            break;
                                        }
                                        if (waitCounter > 3)
                                        {
                                            break;
                                        }
                                        waitCounter++;
                                        Thread.Sleep(2000);
                                    }
                                }

                                // Read after the wait even if nothing arrived, in which case no
                                // number matches and the loop tries again.
                                CurrentResponse = srv.serialDriver.GetSpecialResponse();


                                callerNumberMatch = rx_callerNumber.Match(CurrentResponse);


                                tryCount++;
                                // Stops after four queries whether or not a number was found.
                                if (tryCount >= 4) { break; }
                            } while (callerNumberMatch.Value == "");

                            if (callerNumberMatch.Value != "")
                            {
                                callerNumber = callerNumberMatch.Value.Replace("\"", "");
                                if (callerNumber == LastCallNumber && DateTime.Now.Subtract(LastCallDateTime).TotalSeconds <= 15)
                                {

                                }
                                else
                                {
                                    srv.RunMissed(this.srv, new MissedCallEventArgs(DateTime.Now, callerNumber));
                                    MissedCallsStorage.StoreCall(srv, new MissedCallEventArgs(DateTime.Now, callerNumber));
                                }

                            }
                        }
                        else
                        {
                            // try 5 times to read received stuffs
                            int waitCounter;
                            // With 5 here the loop below reads at most five further responses
                            // after the first, and tests the first five of the six for a quoted
                            // number.
                            int tryCount = 5;
                            srv.serialDriver.Send("AT+CLIP=1\r");
                            Thread.Sleep(400);
                            // send command
                            srv.serialDriver.Send("AT+CLIP=1\r");
                            waitCounter = 0;
                            // Same bounded wait as above: at most four 2 s sleeps under the port
                            // lock.
                            lock (srv.serialDriver.port)
                            {
                                while (true)
                                {
                                    if (srv.serialDriver.port.BytesToRead > 2)
                                    {
                                        break;
                                    }
                                    if (waitCounter > 3)
                                    {
                                        break;
                                    }
                                    waitCounter++;
                                    Thread.Sleep(2000);
                                }
                            }
                            
                            // wait for response

                            CurrentResponse = srv.serialDriver.GetSpecialResponse();
                            
                            while (true)
                            {
                                // The first response holding any quoted field ends the search,
                                // whether or not a report is raised.
                                if (rx_callerNumber.IsMatch(CurrentResponse))
                                {
                                    Match callerNumberMatch = rx_callerNumber.Match(CurrentResponse);
                                    if (callerNumberMatch.Value != "")
                                    {
                                        callerNumber = callerNumberMatch.Value.Replace("\"", "");
                                        if (callerNumber == LastCallNumber && DateTime.Now.Subtract(LastCallDateTime).TotalSeconds <= 15)
                                        {

                                        }
                                        else
                                        {
                                            srv.RunMissed(this.srv, new MissedCallEventArgs(DateTime.Now, callerNumber));
                                            MissedCallsStorage.StoreCall(srv, new MissedCallEventArgs(DateTime.Now, callerNumber));
                                        }

                                    }
                                    break;
                                }

                                CurrentResponse = srv.serialDriver.GetSpecialResponse();
                                tryCount--;
                                if (tryCount <= 0) { break; }
                            }



                        }
                    }
                    catch
                    {

                    }
                    // Updated even for a repeat within the window, which pushes that window
                    // forward.
                    if (callerNumber != null)
                    {
                        if (callerNumber != "")
                        {
                            LastCallNumber = callerNumber;
                            LastCallDateTime = DateTime.Now;
                        }
                    }
                }
                else if (rx_messageRecvdQuoted.IsMatch(CurrentResponse))
                {
                    CIncomingMessage _msg = null;
                    try
                    {
                        // message direct recvd
                        int matchCount = rx_messageRecvdQuoted.Matches(CurrentResponse).Count;
                        // Blocks are split on blank lines and the i-th header is assumed to be in
                        // the i-th block; too few blocks raise an index error that the outer catch
                        // drops.
                        string[] messageBlocks = CurrentResponse.Split(new string[] { "\r\n\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                        for (int i = 0; i < matchCount; i++)
                        {
                            string s = messageBlocks[i];
                            // Header removed and line breaks joined before the text is parsed as
                            // an incoming message.
                            s = rx_messageRecvdQuoted.Replace(s, "");
                            s = (new Regex("\r\n")).Replace(s, "");
                            _msg = new CIncomingMessage(s, 0,"");

                            // get data here
                            srv.RunReceived(srv, new MessageReceivedEventArgs(_msg));
                            // The whole file, trimmed, is one keyword, compared without regard to
                            // case; a match blocks the sender, and an empty file blocks no one.
                            if (File.Exists(System.AppDomain.CurrentDomain.BaseDirectory + "\\IncomingSMS\\MessageToBlock.txt"))
                            {
                                string MessageToBlock = System.IO.File.ReadAllText(System.AppDomain.CurrentDomain.BaseDirectory + "\\IncomingSMS\\MessageToBlock.txt").Trim();
                                if (MessageToBlock != "" && _msg.text.ToUpper().Contains(MessageToBlock.ToUpper()))
                                {
                                    // A blocked sender is added and the method returns at once, so
                                    // this message is not stored or answered and later blocks in
                                    // the same response are not handled.
                                    BlockedListStorage.AddInBlockedList(new System.Windows.Forms.ListBox(), _msg.originator);
                                    return;
                                }
                            }

                            evlog.WriteEntry("It cleared the buffer after, received a message");
                            // isReplyNeed is static and so applies to every service; with a reply,
                            // Reply stores the message, otherwise it is stored with empty reply
                            // and category.
                            if (_msg != null && CService.isReplyNeed)
                            {
                                Reply(srv, _msg);
                            } 
                            else
                            {
                                evlog.WriteEntry("It didn't reply. msg is null or reply no needed");
                                ReceivedMessagesStorage.StoreSms(srv, _msg, "", "");
                            }
                        }


                    }
                    catch
                    {
                    }
                } 
                else if  (rx_messageRecvd.IsMatch(CurrentResponse))
                {
                    // Same steps as the quoted branch, with the shorter header pattern.
                    CIncomingMessage _msg = null;
                    try
                    {
                        // message direct recvd
                        int matchCount = rx_messageRecvd.Matches(CurrentResponse).Count;
                        string[] messageBlocks = CurrentResponse.Split(new string[] { "\r\n\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                        for (int i = 0; i < matchCount; i++)
                        {
                            string s = messageBlocks[i];
                            s = rx_messageRecvd.Replace(s, "");
                            s = (new Regex("\r\n")).Replace(s, "");
                            _msg = new CIncomingMessage(s, 0,"");

                            // get data here
                            srv.RunReceived(srv, new MessageReceivedEventArgs(_msg));
                            // Same block-list check as the quoted branch.
                            if (File.Exists(System.AppDomain.CurrentDomain.BaseDirectory + "\\IncomingSMS\\MessageToBlock.txt"))
                            {
                                string MessageToBlock = System.IO.File.ReadAllText(System.AppDomain.CurrentDomain.BaseDirectory + "\\IncomingSMS\\MessageToBlock.txt").Trim();
                                if (MessageToBlock != "" && _msg.text.ToUpper().Contains(MessageToBlock.ToUpper()))
                                {
                                    BlockedListStorage.AddInBlockedList(new System.Windows.Forms.ListBox(), _msg.originator);
                                    return;
                                }
                            }

                            evlog.WriteEntry("It cleared the buffer after, received a message");
                            if (_msg != null && CService.isReplyNeed)
                            {
                                Reply(srv, _msg);
                            }
                            else
                            {
                                evlog.WriteEntry("It didn't reply. msg is null or reply no needed");
                                ReceivedMessagesStorage.StoreSms(srv, _msg, "", "");
                            }
                        }


                    }
                    catch
                    {
                    }
                }
                
                else if (rx_indication.IsMatch(CurrentResponse))
                {
                    // The new message is only announced here, so it has to be read from storage by
                    // its index.
                    CIncomingMessage _msg = null;
                    try
                    {
                        //message indication recvd
                        string s = rx_indication.Replace(CurrentResponse, "");
                        s = s.Replace("\r\n", "");
                        // Takes the first run of digits left after the header, e.g. "3" for the
                        // example above.
                        Match numberMatch = new Regex("\\d+").Match(s);
                        s = numberMatch.Value;
                        int i = 0,tryCount = 0;
                        if (int.TryParse(s, out i))
                        {
                            // received OK exit loop
                            while (true)
                            {
                                srv.serialDriver.GetRingAndMessageResponseInternalRunner();
                                // AT+CMGR reads the stored message at that index, e.g. AT+CMGR=3.
                                srv.serialDriver.Send("AT+CMGR=" + i.ToString() + "\r");
                                int waitCounter = 0;
                                lock (srv.serialDriver.port)
                                {
                                    while (true)
                                    {
                                        if (srv.serialDriver.port.BytesToRead > 2)
                                        {
                                            break;
                                        }
                                        if (waitCounter > 3)
                                        {
                                            break;
                                        }
                                        waitCounter++;
                                        Thread.Sleep(2000);

                                    }
                                }

                                s = srv.serialDriver.GetSpecialResponse();
                                // On ERROR it waits 5 s and resends while tryCount is at most 3,
                                // so at most four sends; after the fourth ERROR that text fails
                                // the header match and nothing is stored.
                                if (s.Contains("ERROR"))
                                {
                                    tryCount++;
                                    Thread.Sleep(5000);
                                    if (tryCount <= 3)
                                    {
                                        continue;
                                    }   
                                }
                                break;
                            }
                            if (rx_messageRead.IsMatch(s))
                            {
                                // Header and the final OK line are removed, leaving the message
                                // body for parsing.
                                string sms = rx_messageRead.Replace(s, "");
                                sms = sms.Replace("\r\nOK\r\n", "");
                                _msg = new CIncomingMessage(sms, 0,"");
                                
                                // get data here
                                srv.RunReceived(srv, new MessageReceivedEventArgs(_msg));
                                // Same keyword block check as the +CMT branches.
                                if (File.Exists(System.AppDomain.CurrentDomain.BaseDirectory + "\\IncomingSMS\\MessageToBlock.txt"))
                                {
                                    string MessageToBlock = System.IO.File.ReadAllText(System.AppDomain.CurrentDomain.BaseDirectory + "\\IncomingSMS\\MessageToBlock.txt").Trim();
                                    if (MessageToBlock != "" && _msg.text.ToUpper().Contains(MessageToBlock.ToUpper()))
                                    {
                                        BlockedListStorage.AddInBlockedList(new System.Windows.Forms.ListBox(), _msg.originator);
                                        return;
                                    }
                                }

                                evlog.WriteEntry("It cleared the buffer, after received a message");
                                if (_msg != null && CService.isReplyNeed)
                                {
                                    Reply(srv, _msg);
                                    
                                }else
                                {
                                    // Stored with an empty reply and category when no reply is
                                    // sent.
                                    ReceivedMessagesStorage.StoreSms(srv, _msg, "", "");
                                    evlog.WriteEntry("It didn't reply. msg is null or reply no needed");
                                }
                            }
                        }
                    }
                    catch
                    {

                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// The message is stored with the chosen reply text and category before sending, so its row
        /// exists even if SendMessage throws. Returns the sent text, or empty when no reply was
        /// chosen.
        /// </summary>
        private string Reply(CService service, CIncomingMessage msg)
        {
            string category;
            COutgoingMessage replyMessage = ProcessSms(msg.text,msg.originator,out category);
            ReceivedMessagesStorage.StoreSms(service, msg, replyMessage != null ? replyMessage.text : "", category);
            if (replyMessage != null)
            {
                srv.SendMessage(replyMessage);
                evlog.WriteEntry("It replied");
                return replyMessage.text;
            }
            evlog.WriteEntry("The sms is null. Could not replied");
            return "";
        }

        /// <summary>
        /// Rows of the first table in AutoReply.xml hold a keyword in column 0 and a reply in
        /// column 1; the first row whose keyword occurs in the text, ignoring case, wins. E.g.
        /// keyword "price" matches "What PRICE?" and its reply goes back to the sender. A row with
        /// an empty keyword matches any text.
        /// </summary>
        private COutgoingMessage ProcessSms(string sms, string Originator,out string category)
        {
            COutgoingMessage ReplyMessage=null;
            category = "";
            
            if (File.Exists(System.AppDomain.CurrentDomain.BaseDirectory + "IncomingSMS\\AutoReply.xml"))
            {
                DataSet auxreplyDs = new DataSet();
                auxreplyDs.ReadXml(System.AppDomain.CurrentDomain.BaseDirectory + "IncomingSMS\\AutoReply.xml");
                DataTable dt = auxreplyDs.Tables[0];
                for (int row = 0; row < dt.Rows.Count; row++)
                {
                    if (sms.ToLower().Contains(dt.Rows[row][0].ToString().ToLower()))
                    {
                        ReplyMessage = new COutgoingMessage(Originator, dt.Rows[row][1].ToString(), true);
                        category = dt.Rows[row][0].ToString();
                        break;
                    }
                }
            }


            // Without a keyword match the default text is used, tagged with category "* Default".
            if (ReplyMessage == null)
            {
                string defaultMessage = GetDefaultMessage();
                // A default of only whitespace counts as empty, so null is returned and no reply
                // is sent.
                if (defaultMessage.Trim().Length > 0)
                {
                    ReplyMessage = new COutgoingMessage(Originator, defaultMessage,true);
                    evlog.WriteEntry("Default message assigned");
                    category = "* Default";
                }
                else
                {
                    ReplyMessage = null;
                    evlog.WriteEntry("Default message is empty");
                    category = "";
                }
            }

            return ReplyMessage;
        }

       
        /// <summary>
        /// Returns the file text untrimmed, or an empty string when the file is missing or cannot
        /// be read.
        /// </summary>
        private string GetDefaultMessage()
        {
            string message = "";
            try
            {
                if (File.Exists(System.AppDomain.CurrentDomain.BaseDirectory + "\\IncomingSMS\\defaultReply.txt"))
                    message = System.IO.File.ReadAllText(System.AppDomain.CurrentDomain.BaseDirectory + "\\IncomingSMS\\defaultReply.txt");
            }
            catch (Exception ex)
            {
                evlog.WriteEntry("Error in getting default message " + ex.Message);
            }
            return message;

        }
    }
}
