using System;
using System.Data;
using System.Data.SqlClient;

namespace ADVANCEDSMSALL
{
    /// <summary>
    /// Messages saved by the scheduler, one row per recipient, each with its sending window.
    /// </summary>
    class ScheduledMessages
    {
        string connectionstring = Properties.Settings.Default.SMSAllNew1ConnectionString;

        public int InsertScheduledMessages(DateTime fromdate, DateTime todate, string groupname, string name, string mobileno, string message, string schedulername)
        {
            using (SqlConnection sqlcon = new SqlConnection(connectionstring))
            using (SqlCommand sqlcom = new SqlCommand("InsertScheduledMessages", sqlcon))
            {
                sqlcom.CommandType = CommandType.StoredProcedure;
                SqlParameter sqlpara;
                sqlpara = sqlcom.Parameters.Add("@Fromdate", SqlDbType.SmallDateTime);
                sqlpara.Value = fromdate;
                sqlpara = sqlcom.Parameters.Add("@Todate", SqlDbType.SmallDateTime);
                sqlpara.Value = todate;
                sqlpara = sqlcom.Parameters.Add("@GroupName", SqlDbType.VarChar);
                sqlpara.Value = groupname;
                sqlpara = sqlcom.Parameters.Add("@PersonName", SqlDbType.VarChar);
                sqlpara.Value = name;
                sqlpara = sqlcom.Parameters.Add("@MobileNo", SqlDbType.VarChar);
                sqlpara.Value = mobileno;
                sqlpara = sqlcom.Parameters.Add("@Message", SqlDbType.VarChar);
                sqlpara.Value = message;
                sqlpara = sqlcom.Parameters.Add("@SchedulerName", SqlDbType.VarChar);
                sqlpara.Value = schedulername;
                sqlcon.Open();
                int i = sqlcom.ExecuteNonQuery();
                sqlcon.Close();
                return i;
            }
        }
        /// <summary>
        /// Rows whose window starts between the two dates and that are not yet marked by
        /// UpdateScheduledMessages_IDWise: ID, Fromdate, Todate, GroupName, PersonName, MobileNo,
        /// Message and SchedulerName.
        /// </summary>
        public DataTable getScheduledMessages(DateTime fromdate, DateTime todate)
        {
            DataTable dt = new DataTable();
            using (SqlConnection sqlcon = new SqlConnection(connectionstring))
            using (SqlDataAdapter sqld = new SqlDataAdapter("getScheduledMessages", sqlcon))
            {
                sqld.SelectCommand.CommandType = CommandType.StoredProcedure;
                SqlParameter sqlpara;
                sqlpara = sqld.SelectCommand.Parameters.Add("@fromdate", SqlDbType.SmallDateTime);
                sqlpara.Value = fromdate;
                sqlpara = sqld.SelectCommand.Parameters.Add("@todate", SqlDbType.SmallDateTime);
                sqlpara.Value = todate;
                sqld.Fill(dt);
                sqlcon.Close();
                return dt;
            }
        }
        /// <summary>
        /// Marks the row as queued for sending, so later passes skip it.
        /// </summary>
        public int UpdateScheduledMessages_IDWise(int id)
        {
            using (SqlConnection sqlcon = new SqlConnection(connectionstring))
            using (SqlCommand sqlcom = new SqlCommand("UpdateScheduledMessages_IDWise", sqlcon))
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
