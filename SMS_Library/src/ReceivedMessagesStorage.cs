/*
 * Keeps all received messages in one static table shared by the process. The static constructor
 * loads it from ReceivedSms.xml in the program folder on first use; StoreSms adds a row and
 * rewrites the whole file with its schema, and ClearAllMessages empties the table and deletes the
 * file. Writers lock on the table itself.
 */
using System;
using System.Data;
using System.IO;

namespace SMS_Library
{
    public class ReceivedMessagesStorage
    {
        /// <summary>
        /// Never null after the static constructor; used both as the data and as the lock object.
        /// </summary>
        static DataTable ReceivedSmsTable;

        static ReceivedMessagesStorage()
        {
            ReceivedSmsTable = new DataTable("ReceivedSms");
            LoadDataFromFile();    
        }

        private static void LoadDataFromFile()
        {
            // When the file exists its columns come from the stored schema; they are added by hand
            // for a fresh table, or when the file could not be read.
            if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + ("ReceivedSms.xml")))
            {
                FileStream fileStream = null;
                try
                {
                    fileStream = new FileStream(AppDomain.CurrentDomain.BaseDirectory + ("ReceivedSms.xml"), FileMode.Open, FileAccess.Read);
                    // The schema stored by StoreSms restores the columns; if reading fails the
                    // exception is dropped and the table may end up with no columns.
                    ReceivedSmsTable.ReadXml(fileStream);
                }
                catch {   }
                finally
                {
                    if (fileStream != null)
                        fileStream.Close();
                }
            }
            // Column order here must match the value order in StoreSms, since rows are added by
            // position.
            if (ReceivedSmsTable.Columns.Count == 0)
            {
                ReceivedSmsTable.Columns.Add("Port");
                ReceivedSmsTable.Columns.Add("From");
                ReceivedSmsTable.Columns.Add("Date_Time");
                ReceivedSmsTable.Columns.Add("Message");
                ReceivedSmsTable.Columns.Add("Replied With");
                ReceivedSmsTable.Columns.Add("Category");
            }

        }

        public static void StoreSms(CService sender, CIncomingMessage sms, string ReplyMessage,string category)
        {
            lock(ReceivedSmsTable)
            {
                FileStream fileStream = null;
                try
                {
                    // Values go in column order: port name, sender, date, text, reply and
                    // category.
                    ReceivedSmsTable.Rows.Add(new object[] { sender.serialDriver.portName, sms.originator
                        , sms.date, sms.text ,ReplyMessage,category });
                    // FileMode.Create truncates the file, so each store writes the entire table
                    // again.
                    fileStream =
                       new FileStream(System.AppDomain.CurrentDomain.BaseDirectory + ("ReceivedSms.xml"),
                       FileMode.Create,
                       FileAccess.Write);
                    ReceivedSmsTable.WriteXml(fileStream, XmlWriteMode.WriteSchema);
                }
                catch{}
                finally
                {
                    if (fileStream != null)
                        fileStream.Close();
                }
            }
        }

        public static DataTable GetReceivedMessages()
        {
            // Returns the live shared table, not a copy, so later rows and clears show up in it.
            return ReceivedSmsTable;
        }

        public static void ClearAllMessages()
        {
            lock(ReceivedSmsTable)
            {
                if (ReceivedSmsTable != null)
                    ReceivedSmsTable.Rows.Clear();
                // File.Delete does not throw when the file is already absent.
                File.Delete(System.AppDomain.CurrentDomain.BaseDirectory + "ReceivedSms.xml");

            }
            
        }
    }
}
