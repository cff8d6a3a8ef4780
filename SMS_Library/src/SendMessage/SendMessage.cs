using System;
using SMS_Library;

namespace SendMessage { 
  class SendMessage { 
    /// <summary>
    /// Console sample: creates a CService for COM5 at 57600 baud, prints what DeviceInfo reports
    /// and disconnects.
    /// </summary>
    static void Main(string[] args) { 
      CService srv = new CService("COM5", 57600, "Nokia", ""); 
      Console.WriteLine("SendMessage(): Send a message."); 
      Console.WriteLine("  Using SMSLib API for .NET v1.0.3"); 
      Console.WriteLine(); 
      srv.SimPin = "0000"; 
      srv.SmscNumber = ""; 
      srv.Connect(false, false); 
      Console.WriteLine("Mobile Device Information:"); 
      Console.WriteLine("\tManufacturer  : " + srv.DeviceInfo.Manufacturer); 
      Console.WriteLine("\tModel         : " + srv.DeviceInfo.Model); 
      Console.WriteLine("\tSerialNo      : " + srv.DeviceInfo.SerialNo); 
      Console.WriteLine("\tIMSI          : " + srv.DeviceInfo.Imsi); 
      Console.WriteLine("\tS/W Version   : " + srv.DeviceInfo.SwVersion); 
      Console.WriteLine("\tBattery Level : " + srv.DeviceInfo.BatteryLevel + "%"); 
      Console.WriteLine("\tSignal Level  : " + srv.DeviceInfo.SignalLevel + "%"); 
      COutgoingMessage msg = new COutgoingMessage("+910000000000", 
        "Message from SMSLib for .NETMessage from SMSLib for .NETMessage from SMSLib for .NETMessage from SMSLib for .NETMessage from SMSLib for .NETMessage from SMSLib for .NETMessage from SMSLib for .NETMessage from SMSLib for .NETMessage from SMSLib for .NETMessage from SMSLib for .NETMessage from SMSLib for .NETMessage from SMSLib for .NETMessage from SMSLib for .NETMessage from SMSLib for .NETMessage from SMSLib for .NETMessage from SMSLib for .NETMessage from SMSLib for .NETMessage from SMSLib for .NETMessage from SMSLib for .NETMessage from SMSLib for .NETMessage from SMSLib for .NETMessage from SMSLib for .NETMessage from SMSLib for .NETMessage from SMSLib for .NETMessage from SMSLib for .NETMessage from SMSLib for .NETMessage from SMSLib for .NETMessage from SMSLib for .NETMessage from SMSLib for .NET.", true); 
      msg.Encoding = CMessage.MessageEncoding.Enc7Bit; 
      msg.StatusReport = false; 
      msg.ValidityPeriod = 8; 
      srv.SendMessage(msg); 
      srv.Disconnect(); 
    } 
  } 
}
