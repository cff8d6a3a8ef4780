using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Windows.Forms;
using System.Threading;
using System.Timers;
using System.ComponentModel;

namespace ADVANCEDSMSALL
{
    class ClsConnectionAuomation
   {
        private System.Windows.Forms.Timer timer1 = new System.Windows.Forms.Timer();
       public static List<SerialPort> port = new List<SerialPort>();
        /// <summary>
        /// Read once when the type is first used, so ports added later are not seen.
        /// </summary>
        private static string[] PortAll = System.IO.Ports.SerialPort.GetPortNames();
        private static int lastPortIndex = -1;
        private static string AvailablePort = "";

         private BackgroundWorker bgwr = new BackgroundWorker();

       /// <summary>
       /// Returns the name of the first port that answers "OK" to "AT\r", scanning from the end of
       /// the list to its first port; returns "" if none does. Each port is closed again.
       /// </summary>
       public string Connection()
       {
               for (int i = PortAll.Length-1; i >= 0; i--)
               {
                   try
                   {
                       // lastPortIndex moves with each Add, so that port[lastPortIndex] is the port just
                       // created.
                       lastPortIndex++;
                       port.Add(new SerialPort(PortAll[i]));
                       port[lastPortIndex].Open();
                       port[lastPortIndex].DiscardInBuffer();
                       port[lastPortIndex].DiscardOutBuffer();
                       port[lastPortIndex].Write("AT\r");
                       // ReadExisting does not wait, so the modem is given time to answer first.
                       Thread.Sleep(500);
                       string reply = port[lastPortIndex].ReadExisting();

                       if (reply.Contains("OK"))
                       {
                           AvailablePort = PortAll[i];
                           MessageBox.Show(PortAll[i] + " Connected ");
                           port[lastPortIndex].Close();
                           return AvailablePort;
                       }
                   }
                   catch (Exception ex)
                   {
                       // This device error is passed over silently and the scan moves to the next
                       // port.
                       if (!ex.Message.Contains("A device attached to the system is not functioning."))
                       {
                           MessageBox.Show(ex.Message);
                       }
                   }
                   finally
                   {
                       port[lastPortIndex].Close();
                   }
               }
               return "";
           }
            private void timer1_Tick(object sender, EventArgs e)
       {
           try
           {

               port.Add(new SerialPort(AvailablePort));
               port[0].DiscardInBuffer();
               port[0].DiscardOutBuffer();
               port[0].Write("AT\r");
               string reply = port[0].ReadExisting();
               if (reply.Contains("OK"))
               {
               }
           }
           catch (Exception ex)
           {
               if (ex.Message.Contains("A device attached to the system is not functioning."))
               { MessageBox.Show("Device Disconnected!!");
               }
           }
       }
   }
}
