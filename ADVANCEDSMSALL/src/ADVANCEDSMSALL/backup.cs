using System;
using System.Data.SqlClient;
using System.Windows.Forms;



namespace ADVANCEDSMSALL
{
    class backup
    {
        private SqlConnection masterConnection;
        string connectionstring = Properties.Settings.Default.SMSAllNew1ConnectionString;
        public int Backup_Database(string Location)
        {
            int result = 0;
            using (SqlConnection myConn = new SqlConnection(connectionstring))
            {
                string datetime = DateTime.Now.ToLongDateString() + "-" + DateTime.Now.Hour + "-" + DateTime.Now.Minute + "-" + DateTime.Now.Second;
                string location = Location + '\\' + datetime + "SMSAllNew1.bak";
                using (SqlCommand myCommand = new SqlCommand("SET NOCOUNT OFF " + "BACKUP DATABASE [SMSAllNew1] TO  DISK = @location" + " WITH NOFORMAT, NOINIT,  NAME = N'SMSAllNew1-Full Database Backup', SKIP, NOREWIND, NOUNLOAD,  STATS = 10", myConn))
                {
                    myCommand.Parameters.AddWithValue("@location", location);
                    myConn.Open();
                    result = myCommand.ExecuteNonQuery();
                    myConn.Close();
                }
            }
            return result;
        }

        public int Restore_Database(string backup)
        {
            int result = 0;
            masterConnection = new SqlConnection(new SqlConnectionStringBuilder(connectionstring) { InitialCatalog = "master" }.ConnectionString);
            using (masterConnection)
            {
                SqlCommand command = new SqlCommand("USE [master]\n" + 
                                                    "ALTER DATABASE [SMSAllNew1] SET  SINGLE_USER WITH ROLLBACK IMMEDIATE\n" +
                                                    "USE [master]",masterConnection);
                command.CommandText = command.CommandText + "RESTORE DATABASE [SMSAllNew1] FROM " +  
                                      "  DISK = @file" + " WITH  FILE = 1,  NOUNLOAD, STATS = 10";
                command.Parameters.AddWithValue("@file", backup);

                using (command)
                {
                    masterConnection.Open();
                    result = command.ExecuteNonQuery();
                    masterConnection.Close();
                }
            }

            return result;
        
        }
    }
}
