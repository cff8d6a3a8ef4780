/*
 * Logs application events to SQL Server and reads or purges them by date range through stored
 * procedures. Each method builds its own connection from the stored settings string, so no state
 * is shared and the methods can be called in any order. The using blocks dispose the connection
 * and command even when a procedure throws.
 */
using System;
using System.Data.SqlClient;
using System.Data;

namespace ADVANCEDSMSALL
{
    /// <summary>
    /// Writes, reads and deletes rows of the SQL Server log table through stored procedures on the
    /// database of App.config's connection string.
    /// </summary>
    class Log
    {
        /// <summary>
        /// Read once per instance from the application settings, and every method below opens a
        /// fresh SqlConnection from it.
        /// </summary>
        private string connectionstring = Properties.Settings.Default.SMSAllNew1ConnectionString;

       /// <summary>
       /// Returns ExecuteNonQuery's affected-row count, which is -1 if the procedure runs with
       /// NOCOUNT on.
       /// </summary>
       public int InsertLogTable(string module, string type , string strevent,string updatereference)
        {
            using (SqlConnection sqlconnection = new SqlConnection(connectionstring))
            {
                 using(SqlCommand sqlcmd = new SqlCommand("InsertLogTable" , sqlconnection))
                {
                    sqlcmd.CommandType = CommandType.StoredProcedure;

                     // The timestamp comes from the client's local clock, not the server's, and
                     // SmallDateTime keeps only whole minutes, so 10:15:42 is stored as 10:16.
                     SqlParameter param = sqlcmd.Parameters.Add("@DateTime", System.Data.SqlDbType.SmallDateTime);
                     param.Value = System.DateTime.Now;

                    // The VarChar parameters are added without a size, so ADO.NET sizes each one
                    // from the string it is given.
                    param = sqlcmd.Parameters.Add("@Module", System.Data.SqlDbType.VarChar);
                    param.Value = module;

                    param = sqlcmd.Parameters.Add("@Type", System.Data.SqlDbType.VarChar);
                    param.Value = type;

                    param = sqlcmd.Parameters.Add("@Event", System.Data.SqlDbType.VarChar);
                    param.Value = strevent;

                    param = sqlcmd.Parameters.Add("@UpdateReference", System.Data.SqlDbType.VarChar);
                    param.Value = updatereference;

                    sqlconnection.Open();
                    int result = sqlcmd.ExecuteNonQuery();
                    sqlconnection.Close();

                    return result;
                 }
            }
        }

        /// <summary>
        /// Returns a new DataTable filled with the procedure's result set, and it has no rows when
        /// nothing falls in the range.
        /// </summary>
        public DataTable getLogTableDetails(DateTime fromdate,DateTime todate)
        {
            DataTable dt = new DataTable();
            using (SqlConnection sqlconnection = new SqlConnection(connectionstring))
            {
                using (SqlDataAdapter sda = new SqlDataAdapter("getLogTableDetails" , sqlconnection))
                {
                    sda.SelectCommand.CommandType = CommandType.StoredProcedure;
                     SqlParameter param = new SqlParameter("@fromdate",System.Data.SqlDbType.SmallDateTime);
                    param.Value = fromdate;
                    sda.SelectCommand.Parameters.Add(param);

                     param = new SqlParameter("@todate",System.Data.SqlDbType.SmallDateTime);
                    param.Value = todate;
                    sda.SelectCommand.Parameters.Add(param);
                    // Fill opens the closed connection itself and closes it again, which is why no
                    // Open call appears here.
                    sda.Fill(dt);
                    sqlconnection.Close();
                    return dt;


                }
            }
        }

        /// <summary>
        /// The procedure decides which rows fall inside the bounds, and nothing is returned, so the
        /// caller cannot tell how many rows were removed.
        /// </summary>
        public void DeleteLogDetails(DateTime fromdate,DateTime todate)
        {
            using (SqlConnection sqlconnection = new SqlConnection(connectionstring))
            {
                using (SqlCommand sqlcmd = new SqlCommand("Delete_LogDetails" , sqlconnection))
                {
                    sqlcmd.CommandType = CommandType.StoredProcedure;
                     SqlParameter param ;
                    param = sqlcmd.Parameters.Add("@fromdate", System.Data.SqlDbType.SmallDateTime);
                    param.Value = fromdate;

                    param = sqlcmd.Parameters.Add("@todate", System.Data.SqlDbType.SmallDateTime);
                    param.Value = todate;
                    sqlconnection.Open();
                    sqlcmd.ExecuteNonQuery();
                    sqlconnection.Close();

                }
            }

        }
    }
}
