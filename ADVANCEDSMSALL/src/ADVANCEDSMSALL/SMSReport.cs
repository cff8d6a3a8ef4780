using System;
using System.Data;
using System.Data.SqlClient;

namespace ADVANCEDSMSALL
{
    /// <summary>
    /// The sent report: one row per processed message, Status 'Y' (sent) or 'N' (failed), and the
    /// type of the run that sent it ('N' sending screen, 'S' scheduler).
    /// </summary>
    class SMSReport
    {
        string connectionstring = Properties.Settings.Default.SMSAllNew1ConnectionString;

        public int InsertUserSentDetails(string portname, string personname, DateTime datetime, string message, string mobileno, bool status, char TypeofReport, string groupname)
        {
            using (SqlConnection sqlcon = new SqlConnection(connectionstring))
            using (SqlCommand sqlcom = new SqlCommand("InsertUserSentDetails", sqlcon))
            {
                sqlcom.CommandType = CommandType.StoredProcedure;
                SqlParameter sqlpara;
                sqlpara = sqlcom.Parameters.Add("@PortName", SqlDbType.VarChar);
                sqlpara.Value = portname;
                sqlpara = sqlcom.Parameters.Add("@PersonName", SqlDbType.VarChar);
                sqlpara.Value = personname;
                sqlpara = sqlcom.Parameters.Add("@DateTime", SqlDbType.SmallDateTime);
                sqlpara.Value = datetime;
                sqlpara = sqlcom.Parameters.Add("@Message", SqlDbType.VarChar);
                sqlpara.Value = message;
                sqlpara = sqlcom.Parameters.Add("@MobileNo", SqlDbType.VarChar);
                sqlpara.Value = mobileno;
                sqlpara = sqlcom.Parameters.Add("@Status", SqlDbType.Char);
                sqlpara.Value = status ? 'Y' : 'N';
                sqlpara = sqlcom.Parameters.Add("@TypeofReport", SqlDbType.Char);
                sqlpara.Value = TypeofReport;
                sqlpara = sqlcom.Parameters.Add("@GroupName", SqlDbType.VarChar);
                sqlpara.Value = groupname;
                sqlcon.Open();
                int i = sqlcom.ExecuteNonQuery();
                sqlcon.Close();
                return i;
            }
        }
        /// <summary>
        /// Rows of one type between the two dates: PortName, PersonName, GroupName, MobileNo,
        /// Message, DateTime and Status.
        /// </summary>
        public DataTable getSMSSentDetails(DateTime fromdate, DateTime todate, char TypeofReport)
        {
            DataTable dt = new DataTable();
            using (SqlConnection sqlcon = new SqlConnection(connectionstring))
            using (SqlDataAdapter sqld = new SqlDataAdapter("getSMSSentDetails", sqlcon))
            {
                sqld.SelectCommand.CommandType = CommandType.StoredProcedure;
                SqlParameter sqlpara;
                sqlpara = sqld.SelectCommand.Parameters.Add("@fromdate", SqlDbType.SmallDateTime);
                sqlpara.Value = fromdate;
                sqlpara = sqld.SelectCommand.Parameters.Add("@todate", SqlDbType.SmallDateTime);
                sqlpara.Value = todate;
                sqlpara = sqld.SelectCommand.Parameters.Add("@TypeofReport", SqlDbType.Char);
                sqlpara.Value = TypeofReport;
                sqld.Fill(dt);
                sqlcon.Close();
                return dt;
            }
        }
        /// <summary>
        /// Clears the sending screen's report ('N') between the two dates.
        /// </summary>
        public int DeleteSentSMSDetails(DateTime fromdate, DateTime todate)
        {
            using (SqlConnection sqlcon = new SqlConnection(connectionstring))
            using (SqlCommand sqlcom = new SqlCommand("DeleteSentSMSDetails", sqlcon))
            {
                sqlcom.CommandType = CommandType.StoredProcedure;
                SqlParameter sqlpara;
                sqlpara = sqlcom.Parameters.Add("@fromdate", SqlDbType.SmallDateTime);
                sqlpara.Value = fromdate;
                sqlpara = sqlcom.Parameters.Add("@todate", SqlDbType.SmallDateTime);
                sqlpara.Value = todate;
                sqlcon.Open();
                int i = sqlcom.ExecuteNonQuery();
                sqlcon.Close();
                return i;
            }
        }
        /// <summary>
        /// Clears the report of the given type between the two dates.
        /// </summary>
        public int DeleteScheduleReport(DateTime fromdate, DateTime todate, string TypeofReport)
        {
            using (SqlConnection sqlcon = new SqlConnection(connectionstring))
            using (SqlCommand sqlcom = new SqlCommand("DeleteScheduleReport", sqlcon))
            {
                sqlcom.CommandType = CommandType.StoredProcedure;
                SqlParameter sqlpara;
                sqlpara = sqlcom.Parameters.Add("@fromdate", SqlDbType.SmallDateTime);
                sqlpara.Value = fromdate;
                sqlpara = sqlcom.Parameters.Add("@todate", SqlDbType.SmallDateTime);
                sqlpara.Value = todate;
                sqlpara = sqlcom.Parameters.Add("@TypeofReport", SqlDbType.Char);
                sqlpara.Value = TypeofReport;
                sqlcon.Open();
                int i = sqlcom.ExecuteNonQuery();
                sqlcon.Close();
                return i;
            }
        }
    }
}
