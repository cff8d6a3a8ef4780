/*
 * Keeps saved message texts, each a title and a body under an integer ID, through three stored
 * procedures for insert, read-all and delete by ID. Each method opens its own connection in a
 * using block. The two writes return the ExecuteNonQuery count, and the read returns a DataTable
 * filled by the adapter, so the three calls share only the connection string.
 */
using System.Data;
using System.Data.SqlClient;
namespace ADVANCEDSMSALL
{
    class SMSStorage
    {
        /// <summary>
        /// Points at the same database as the other data classes, through the one connection string
        /// of App.config.
        /// </summary>
        string connectionstring = Properties.Settings.Default.SMSAllNew1ConnectionString;

        /// <summary>
        /// The caller picks the ID, and nothing here checks it or generates it. Title and message
        /// go out as VarChar with their size taken from the value's length.
        /// </summary>
        public int InsertSMSStorage(int id, string title, string message)
        {
            using (SqlConnection sqlcon = new SqlConnection(connectionstring))
            using (SqlCommand sqlcom = new SqlCommand("InsertSMSStorage", sqlcon))
            {
                sqlcom.CommandType = CommandType.StoredProcedure;
                SqlParameter sqlpara;
                sqlpara = sqlcom.Parameters.Add("@ID", SqlDbType.Int);
                sqlpara.Value = id;
                sqlpara = sqlcom.Parameters.Add("@Title", SqlDbType.VarChar);
                sqlpara.Value = title;
                sqlpara = sqlcom.Parameters.Add("@Message", SqlDbType.VarChar);
                sqlpara.Value = message;
                sqlcon.Open();
                int i = sqlcom.ExecuteNonQuery();
                sqlcon.Close();
                return i;
            }
        }
        /// <summary>
        /// Takes no parameters; Fill opens and closes the connection around the call, and an empty
        /// store gives an empty table.
        /// </summary>
        public DataTable getSMSStorage()
        {
            DataTable dt = new DataTable();
            using (SqlConnection sqlcon = new SqlConnection(connectionstring))
            using (SqlDataAdapter sqld = new SqlDataAdapter("getSMSStorage", sqlcon))
            {
                sqld.SelectCommand.CommandType = CommandType.StoredProcedure;
                sqld.Fill(dt);
                sqlcon.Close();
                return dt;
            }
        }
        /// <summary>
        /// Sends only the ID. The returned count lets the caller tell whether a row was removed,
        /// unless the procedure sets NOCOUNT ON, in which case it is -1.
        /// </summary>
        public int DeleteSMSStorage(int id)
        {
            using (SqlConnection sqlcon = new SqlConnection(connectionstring))
            using (SqlCommand sqlcom = new SqlCommand("DeleteSMSStorage", sqlcon))
            {
                sqlcom.CommandType = CommandType.StoredProcedure;
                SqlParameter sqlpara;
                sqlpara = sqlcom.Parameters.Add("@ID", SqlDbType.Int);
                sqlpara.Value = id;
                sqlcon.Open();
                int i = sqlcom.ExecuteNonQuery();
                sqlcon.Close();
                return i;
            }
        }

    }
}
