using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using SMS_Library;
using Xunit;

namespace Tests.Library
{
    /// <summary>
    /// The library's jobs through CService against the GSM modem stand-in.
    /// </summary>
    [Collection("Library files")]
    public class ModemTests
    {
        static readonly string Base = AppDomain.CurrentDomain.BaseDirectory;

        static CService Connect(Modem modem, bool indications, bool reply)
        {
            CService srv = new CService(modem.Port, 1, "", "");
            srv.log.Level = CLogger.LogLevel.LOG_NONE;
            srv.Connect(indications, reply);
            return srv;
        }

        [Fact]
        public void ConnectReadsTheDeviceAndDisconnectCloses()
        {
            using (Modem modem = new Modem("--manufacturer ACME --model M1 --battery 50 --signal 31"))
            {
                CService srv = new CService(modem.Port, 1, "", "");
                int connected = 0, disconnected = 0;
                srv.DeviceConnected += s => connected++;
                srv.DeviceDisconnected += s => disconnected++;
                srv.Connect(false, false);
                Assert.Equal(1, connected);
                Assert.True(srv.Connected);
                Assert.Equal("ACME", srv.DeviceInfo.Manufacturer);
                Assert.Equal("M1", srv.DeviceInfo.Model);
                Assert.Equal("351234567890123", srv.DeviceInfo.SerialNo);
                Assert.Equal("001010123456789", srv.DeviceInfo.Imsi);
                Assert.Equal("1.0", srv.DeviceInfo.SwVersion);
                Assert.Equal(50, srv.DeviceInfo.BatteryLevel);
                Assert.Equal(100, srv.DeviceInfo.SignalLevel);
                srv.Disconnect();
                Assert.Equal(1, disconnected);
                Assert.False(srv.Connected);
                Assert.Throws<NotConnectedException>(() => srv.SendMessage(new COutgoingMessage("+919800000001", "x", false)));
            }
        }

        [Fact]
        public void SimPinIsAskedForAndAWrongOneRefused()
        {
            using (Modem modem = new Modem("--pin 1234"))
            {
                CService srv = new CService(modem.Port, 1, "", "");
                Assert.Throws<NoPinException>(() => srv.Connect(false, false));
                srv.SimPin = "0000";
                Assert.Throws<InvalidPinException>(() => srv.Connect(false, false));
                srv.SimPin = "1234";
                srv.Connect(false, false);
                Assert.Equal("001010123456789", srv.DeviceInfo.Imsi);
                srv.Disconnect();
            }
        }

        [Fact]
        public void MessagesOfEachKindReachTheDeviceAndAreReported()
        {
            Hashtable names = new Hashtable();
            names["+919800000001"] = "Asha";
            using (FileStream fs = new FileStream(Base + "NameAndPhonePair", FileMode.Create))
                new BinaryFormatter().Serialize(fs, names);
            SmsReportModel.RefreshPersonNames();
            using (Modem modem = new Modem())
            {
                CService srv = Connect(modem, false, false);
                CService.AllReport.Clear();
                List<bool> processed = new List<bool>();
                srv.MessageProcessed += (s, e) => processed.Add(e.sent);

                COutgoingMessage ucs2 = new COutgoingMessage("+919800000002", "नमस्ते", false);
                ucs2.Encoding = CMessage.MessageEncoding.EncUcs2;
                string longText = string.Concat(Enumerable.Repeat("0123456789", 40));
                srv.SendMessage(new COutgoingMessage("+919800000001", "hello [world]", false));
                srv.SendMessage(new List<COutgoingMessage> { ucs2, new COutgoingMessage("+919800000003", "flash!", true),
                    new COutgoingMessage("Ravi", "+919800000004", longText) }, 1);
                srv.SendMessage(new CWapSIMessage("+919800000005", new Uri("http://www.example.com/x"), "Hi"));
                srv.Disconnect();

                string[][] outbox = modem.Outbox();
                Assert.Equal(new[] { "+919800000001", "normal", "7bit", "hello [world]" }, outbox[0]);
                Assert.Equal(new[] { "+919800000002", "normal", "ucs2", "नमस्ते" }, outbox[1]);
                Assert.Equal(new[] { "+919800000003", "flash", "7bit", "flash!" }, outbox[2]);
                Assert.Equal(new[] { "+919800000004", "normal", "7bit", longText }, outbox[3]);
                Assert.Equal("+919800000005", outbox[4][0]);
                Assert.Contains("6578616D706C65008503", outbox[4][3]);
                Assert.Equal(new[] { true, true, true, true, true }, processed);
                Assert.Equal(new[] { "Asha", "", "", "Ravi", "" }, CService.AllReport.Select(r => r.PersonName));
                Assert.True(CService.AllReport.All(r => r.Status && r.PortName == modem.Port));
                Assert.Equal(longText, CService.AllReport[3].Message);
            }
            File.Delete(Base + "NameAndPhonePair");
        }

        [Fact]
        public void RefusedOrMalformedMessageIsReportedAsFailed()
        {
            using (Modem modem = new Modem())
            {
                modem.Refuse("+919800000009");
                CService srv = Connect(modem, false, false);
                CService.AllReport.Clear();
                srv.SendMessage(new List<COutgoingMessage> { new COutgoingMessage("+919800000009", "no", false),
                    new COutgoingMessage("", "no recipient", false), new COutgoingMessage("+919800000001", "yes", false) }, 2);
                srv.Disconnect();
                Assert.Equal(new[] { false, false, true }, CService.AllReport.Select(r => r.Status));
                Assert.Equal("+919800000001", modem.Outbox().Single()[0]);
            }
        }

        [Fact]
        public void StoredMessagesAreRead()
        {
            using (Modem modem = new Modem())
            {
                modem.Inject("sms +919812345678\nHello €5");
                Assert.True(Modem.WaitFor(() => File.Exists(Path.Combine(modem.State, "sim.txt"))));
                CService srv = Connect(modem, false, false);
                LinkedList<CIncomingMessage> list = new LinkedList<CIncomingMessage>();
                srv.ReadMessages(list);
                srv.Disconnect();
                CIncomingMessage msg = list.Single();
                Assert.Equal("+919812345678", msg.originator);
                Assert.Equal("Hello €5", msg.Text);
                Assert.Equal(DateTime.Today, msg.date.Date);
            }
        }

        [Fact]
        public void IncomingMessageIsStoredAndAnsweredFromTheKeywordList()
        {
            // The library joins these paths in two ways, which differ where BaseDirectory has no final slash.
            Directory.CreateDirectory(Base + "IncomingSMS");
            File.WriteAllText(Base + "\\IncomingSMS\\MessageToBlock.txt", "");     // an empty block word blocks no one
            DataTableFile(Base + "IncomingSMS\\AutoReply.xml", "price", "Ten rupees");
            ReceivedMessagesStorage.ClearAllMessages();
            using (Modem modem = new Modem())
            {
                CService srv = Connect(modem, true, true);
                CIncomingMessage received = null;
                srv.MessageReceived += (s, e) => received = e.msg;
                modem.Inject("sms +919812345678\nWhat is the PRICE?");
                Assert.True(Modem.WaitFor(() => modem.Outbox().Length == 1));
                srv.Disconnect();
                Assert.Equal("What is the PRICE?", received.Text);
                Assert.Equal(new[] { "+919812345678", "flash", "7bit", "Ten rupees" }, modem.Outbox()[0]);
                System.Data.DataRow row = ReceivedMessagesStorage.GetReceivedMessages().Rows.Cast<System.Data.DataRow>().Single();
                Assert.Equal("+919812345678", row["From"]);
                Assert.Equal("Ten rupees", row["Replied With"]);
                Assert.Equal("price", row["Category"]);
                Assert.Contains("What is the PRICE?", File.ReadAllText(Base + "ReceivedSms.xml"));
            }
        }

        [Fact]
        public void MessageWithTheBlockWordBlocksItsSender()
        {
            Directory.CreateDirectory(Base + "\\IncomingSMS");
            Directory.CreateDirectory(Base + "BlockedNumbers");
            File.WriteAllText(Base + "\\IncomingSMS\\MessageToBlock.txt", "stop\r\n");
            using (Modem modem = new Modem())
            {
                CService srv = Connect(modem, true, false);
                modem.Inject("sms +919812345677\nPlease STOP now");
                Assert.True(Modem.WaitFor(() => BlockedListStorage.CheckIsItThere("+919812345677")));
                srv.Disconnect();
            }
            File.Delete(Base + "\\IncomingSMS\\MessageToBlock.txt");
            BlockedListStorage.RemoveAllNumbersFromListBox(new System.Windows.Forms.ListBox());
        }

        [Fact]
        public void RingingCallIsReportedOnceAndStored()
        {
            MissedCallsStorage.DeleteAllCalls();
            using (Modem modem = new Modem())
            {
                CService srv = Connect(modem, true, false);
                List<string> calls = new List<string>();
                srv.MissedCall += (s, e) => calls.Add(e.originator);
                modem.Inject("call +919812345676 7");
                Assert.True(Modem.WaitFor(() => calls.Count > 0));
                System.Threading.Thread.Sleep(8000);    // the later rings of the same call
                srv.Disconnect();
                Assert.Equal(new[] { "+919812345676" }, calls);
                System.Data.DataRow row = MissedCallsStorage.GetMissedCalls().Rows.Cast<System.Data.DataRow>().Single();
                Assert.Equal("+919812345676", row["From"]);
                Assert.Equal("001010123456789", row["IMSI"]);
            }
        }

        static void DataTableFile(string file, string keyword, string reply)
        {
            System.Data.DataTable table = new System.Data.DataTable("AutoReply");
            table.Columns.Add("Keyword");
            table.Columns.Add("Reply");
            table.Rows.Add(keyword, reply);
            table.WriteXml(file, System.Data.XmlWriteMode.WriteSchema);
        }
    }
}
