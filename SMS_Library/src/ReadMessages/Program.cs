/*
 * Console program that connects to a modem on a fixed serial port, prints its device details,
 * reads the stored messages once, prints each one, disconnects and waits for Enter before closing.
 */
using System;
using System.IO.Ports;
using System.Collections.Generic;
using SMS_Library;
using System.Windows.Forms;



namespace ReadMessages
{
    class ReadMessages
    {
        static void Main(string[] args)
        {
            LinkedList<CIncomingMessage> msgList = new LinkedList<CIncomingMessage>();
            CService srv = new CService("COM4", 57600, "Nokia", "");
            Console.WriteLine("ReadMessages(): Synchronous Reading.");
            Console.WriteLine("  Using SMSLib API for .NET v1.0.3");
            Console.WriteLine();
            // The PIN is set before Connect.
            srv.SimPin = "0000";
            srv.Connect(false, false);


            Console.WriteLine("Mobile Device Information:");
            Console.WriteLine("\tManufacturer  : {0}", srv.DeviceInfo.Manufacturer);
            Console.WriteLine("\tModel         : {0}", srv.DeviceInfo.Model);
            Console.WriteLine("\tSerialNo      : {0}", srv.DeviceInfo.SerialNo);
            Console.WriteLine("\tIMSI          : {0}", srv.DeviceInfo.Imsi);
            Console.WriteLine("\tS/W Version   : {0}", srv.DeviceInfo.SwVersion);
            Console.WriteLine("\tBattery Level : {0}%", srv.DeviceInfo.BatteryLevel);
            Console.WriteLine("\tSignal Level  : {0}%", srv.DeviceInfo.SignalLevel);
            Console.WriteLine();


                // ReadMessages fills the list passed in; it is copied to an array only to print
                // it.
                srv.ReadMessages(msgList);
                // transform to array
                CIncomingMessage[] applist = new CIncomingMessage[msgList.Count];
                msgList.CopyTo(applist, 0);

                // then display the messages
                foreach (CIncomingMessage msg in applist)
                    Console.WriteLine(msg.ToString());
            
            srv.Disconnect();
            // Keeps the console window open until Enter is pressed.
            Console.ReadLine();
        }
    }
}
