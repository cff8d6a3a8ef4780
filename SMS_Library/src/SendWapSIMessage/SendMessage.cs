using System;
using SMS_Library;

namespace SendWapSIMessage
{
	/// <summary>
	/// This example shows how to prepare a Wap Service Indication message.
	/// It also shows how to retrieve the Battery and Signal levels of
	/// a GSM handset.
	/// </summary>
	class SendMessage
	{
		/// <summary>
		/// SimPin and SmscNumber are assigned before the first DeviceInfo read, so they are set
		/// before any device query runs through this CService.
		/// </summary>
		static void Main(string[] args)
		{
			// Instantiate the CService class
			CService srv = new CService("COM1", 57600, "Nokia", "");

			Console.WriteLine("SendMessage(): Send a message.");
			Console.WriteLine("  Using SMSLib API for .NET v1.0.3");
			Console.WriteLine();

			// Adjust if SIM uses PIN and Service Centre Number is available
			srv.SimPin="0000";
			srv.SmscNumber="";
			srv.Connect(false, false);

			// Display mobile device information
			Console.WriteLine("Mobile Device Information:");
			Console.WriteLine("\tManufacturer  : {0}", srv.DeviceInfo.Manufacturer);
			Console.WriteLine("\tModel         : {0}", srv.DeviceInfo.Model);
			Console.WriteLine("\tSerialNo      : {0}", srv.DeviceInfo.SerialNo);
			Console.WriteLine("\tIMSI          : {0}", srv.DeviceInfo.Imsi);
			Console.WriteLine("\tS/W Version   : {0}", srv.DeviceInfo.SwVersion);
			Console.WriteLine("\tBattery Level : {0}%", srv.DeviceInfo.BatteryLevel);
			Console.WriteLine("\tSignal Level  : {0}%", srv.DeviceInfo.SignalLevel);

			// ValidityPeriod is in hours. A value of 8 is written to the PDU validity byte as
			// 8*12-1 = 95 (5F), which means 8 hours in 5-minute steps.
			CWapSIMessage msg;

			// Encapsulate a WAP SI message
			msg = new CWapSIMessage(
				"+300000...",				// Phone
				new Uri("https://gmail.google.com"),	// URL
				"Have you checked GMail recently? " +	// Text
				"I think you are going to like it!");

			// Set a Status Report request
			msg.StatusReport = false;

			// We want this message to expire after 8 hours
			msg.ValidityPeriod = 8;

			// Send the message
			srv.SendMessage(msg);

			// Disconnect from the mobile phone
			srv.Disconnect();
		}
	}
}
