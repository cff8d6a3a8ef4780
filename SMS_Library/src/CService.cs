using System;
using System.Collections.Generic;
using System.Threading;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Tests")]

namespace SMS_Library
{
	public delegate void ConnectedEventHandler(CService sender);
	public delegate void DisConnectedEventHandler(CService sender);
	public delegate void MessageProcessedEventHandler(CService sender, MessageProcessedEventArgs e);
	public delegate void MessageReceivedEventHandler(CService sender, MessageReceivedEventArgs e);
	public delegate void MissedCallEventHandler(CService sender, MissedCallEventArgs e);

	/// <summary>
	/// One GSM device on one serial port: connects, reads the device's details, sends messages in
	/// PDU mode and, while connected, lets CKeepAlive pick up incoming messages and calls.
	/// </summary>
	public class CService
	{
		/// <summary>
		/// A report for every message SendMessage handled, from every CService; readers remove
		/// what they have taken.
		/// </summary>
		public static List<SmsReportModel> AllReport = new List<SmsReportModel>();
		public static bool isReplyNeed = false;
		public static bool isIndicationsEnabled = false;

		public event ConnectedEventHandler DeviceConnected;
		public event DisConnectedEventHandler DeviceDisconnected;
		public event MessageProcessedEventHandler MessageProcessed;
		public event MessageReceivedEventHandler MessageReceived;
		public event MissedCallEventHandler MissedCall;

		public CLogger log;
		public CSerialDriver serialDriver;
		internal CDeviceInfo deviceInfo;
		/// <summary>
		/// Held for every exchange with the device, so the keep-alive poll never cuts into one.
		/// </summary>
		public object _SYNC_ = new object();
		CATHandler atHandler;
		CKeepAlive keepAlive;
		bool connected = false;
		string simPin = null;
		string smscNumber = "";
		int mpRefNo = 0;

		public CService(string port, int baud, string manufacturer, string model)
		{
			log = new CLogger();
			serialDriver = new CSerialDriver(port, baud, log);
			deviceInfo = new CDeviceInfo();
			deviceInfo.manufacturer = manufacturer;
			deviceInfo.model = model;
		}

		public string SimPin { get { return simPin; } set { simPin = value; } }
		/// <summary>
		/// "+" and the digits; "" lets the device use its own service centre.
		/// </summary>
		public string SmscNumber { get { return smscNumber; } set { smscNumber = value; } }
		public CDeviceInfo DeviceInfo { get { return deviceInfo; } }
		public bool Connected { get { return connected; } }

		/// <summary>
		/// Opens the port, prepares the device (PIN, PDU mode, indications), reads its details and
		/// starts the keep-alive poll. The two flags set isIndicationsEnabled and isReplyNeed.
		/// </summary>
		public void Connect(bool enableIndications, bool replyNeeded)
		{
			if (connected)
				throw new AlreadyConnectedException();
			isIndicationsEnabled = enableIndications;
			isReplyNeed = replyNeeded;
			keepAlive = new CKeepAlive();
			keepAlive.srv = this;
			serialDriver.keepalive = keepAlive;
			serialDriver.Open();
			try
			{
				lock (_SYNC_)
				{
					atHandler = new CATHandler(serialDriver, log);
					int tries = 0;
					while (!atHandler.IsOK("AT"))
						if (++tries == 3)
							throw new NotConnectedException();
					string manufacturer = atHandler.GetValue("AT+CGMI");
					if (deviceInfo.manufacturer == "")
						deviceInfo.manufacturer = manufacturer;
					atHandler = CATHandler.Load(serialDriver, log, deviceInfo.manufacturer);
					atHandler.Reset();
					atHandler.IsOK("ATE0");
					if (atHandler.Command("AT+CPIN?").Contains("SIM PIN"))
					{
						if (simPin == null)
							throw new NoPinException();
						if (!atHandler.IsOK("AT+CPIN=\"" + simPin + "\""))
							throw new InvalidPinException();
					}
					atHandler.Init();
					if (!atHandler.IsOK("AT+CMGF=0"))
						throw new NoPduSupportException();
					if (enableIndications)
						atHandler.EnableIndications(deviceInfo.manufacturer);
					else
						atHandler.DisableIndications();
					if (deviceInfo.model == "")
						deviceInfo.model = atHandler.GetValue("AT+CGMM");
					deviceInfo.serialNo = atHandler.GetValue("AT+CGSN");
					deviceInfo.imsi = atHandler.GetValue("AT+CIMI");
					deviceInfo.swVersion = atHandler.GetValue("AT+CGMR");
					// "+CBC: <status>,<percent>" and "+CSQ: <rssi 0-31, 99 unknown>,<ber>".
					deviceInfo.batteryLevel = Level(atHandler.GetValue("AT+CBC"), 1, 100);
					deviceInfo.signalLevel = Level(atHandler.GetValue("AT+CSQ"), 0, 31);
					connected = true;
				}
			}
			catch
			{
				serialDriver.Close();
				throw;
			}
			Thread keepAliveThread = new Thread(new ThreadStart(keepAlive.RunProc));
			keepAliveThread.IsBackground = true;
			keepAliveThread.Start();
			if (DeviceConnected != null)
				DeviceConnected(this);
		}

		/// <summary>
		/// Field of a comma list as a percentage of max; 0 where it is missing or out of range.
		/// </summary>
		static int Level(string value, int field, int max)
		{
			string[] fields = value.Split(',');
			int level;
			if (fields.Length > field && int.TryParse(fields[field].Trim(), out level) && level <= max)
				return level * 100 / max;
			return 0;
		}

		public void Disconnect()
		{
			if (!connected)
				return;
			keepAlive.KillMe();
			lock (_SYNC_)
			{
				connected = false;
				serialDriver.Close();
			}
			if (DeviceDisconnected != null)
				DeviceDisconnected(this);
		}

		/// <summary>
		/// Sends one message, in parts when it is too long for one. The result goes into AllReport
		/// and MessageProcessed; a message the device refuses is reported as not sent.
		/// </summary>
		public void SendMessage(COutgoingMessage message)
		{
			Send(message, 1);
		}

		/// <summary>
		/// Sends each message of the list, trying each up to tries times.
		/// </summary>
		public void SendMessage(List<COutgoingMessage> messageList, int tries)
		{
			foreach (COutgoingMessage message in messageList)
				Send(message, tries);
		}

		void Send(COutgoingMessage message, int tries)
		{
			if (!connected)
				throw new NotConnectedException();
			bool sent = false;
			for (int attempt = 0; attempt < tries && !sent; attempt++)
			{
				try
				{
					lock (_SYNC_)
					{
						mpRefNo = (mpRefNo + 1) % 65536;
						int parts = message.IsBig() ? message.GetNoOfParts() : 0;
						sent = true;
						for (int part = parts == 0 ? 0 : 1; part <= parts && sent; part++)
						{
							string pdu = message.GetPDU(smscNumber, mpRefNo, part);
							int smscOctets = smscNumber == null ? 0 : Convert.ToInt32(pdu.Substring(0, 2), 16) + 1;
							sent = atHandler.SendPdu(pdu, pdu.Length / 2 - smscOctets);
						}
					}
				}
				catch (Exception ex)
				{
					log.Log(CLogger.LogLevel.LOG_ERROR, "SendMessage(): " + ex.Message);
					sent = false;
				}
			}
			string personName = message.PersonName != "" ? message.PersonName : SmsReportModel.GetPersonName(message.recipient);
			lock (AllReport)
				AllReport.Add(new SmsReportModel(serialDriver.portName, personName, message.recipient, DateTime.Now, sent, message.text));
			if (MessageProcessed != null)
				MessageProcessed(this, new MessageProcessedEventArgs(message, sent));
		}

		/// <summary>
		/// Adds every message stored in the device to msgList.
		/// </summary>
		public void ReadMessages(LinkedList<CIncomingMessage> msgList)
		{
			if (!connected)
				throw new NotConnectedException();
			lock (_SYNC_)
				atHandler.ListMessages(msgList);
		}

		public void RunMissed(CService sender, MissedCallEventArgs e)
		{
			if (MissedCall != null)
				MissedCall(sender, e);
		}

		public void RunReceived(CService sender, MessageReceivedEventArgs e)
		{
			if (MessageReceived != null)
				MessageReceived(sender, e);
		}
	}
}
