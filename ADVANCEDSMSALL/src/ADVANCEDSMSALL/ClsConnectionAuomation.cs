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
        private static int z = -1;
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
                       // z moves with each Add so that port[z] is the port just created.
                       z++;
                       port.Add(new SerialPort(PortAll[i].ToString()));
                       port[z].Open();
                       port[z].DiscardInBuffer();
                       port[z].DiscardOutBuffer();
                       port[z].Write("AT\r");
                       // ReadExisting does not wait, so the modem is given time to answer first.
                       Thread.Sleep(500);
                       string str2 = port[z].ReadExisting();

                       if (str2.Contains("OK"))
                       {
                           AvailablePort = PortAll[i].ToString();
                           MessageBox.Show(PortAll[i] + " Connected ");
                           port[z].Close();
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
                       port[z].Close();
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
               string str2 = port[0].ReadExisting();
               if (str2.Contains("OK"))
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
