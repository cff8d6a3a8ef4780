using System.Data;
using System.Data.SqlClient;

namespace ADVANCEDSMSALL
{
    /// <summary>
    /// Numbers that are never sent to, through stored procedures; the type tells the sending
    /// screen's numbers ('N') from the scheduler's ('S').
    /// </summary>
    class BlockedList
    {
        string connectionstring = Properties.Settings.Default.SMSAllNew1ConnectionString;

        /// <summary>
        /// Every blocked number with its type, in columns BlockedNumbers and TypeofBlockedNumbers.
        /// </summary>
        public DataTable getBlockedList()
        {
            DataTable dt = new DataTable();
            using (SqlConnection sqlcon = new SqlConnection(connectionstring))
            using (SqlDataAdapter sqld = new SqlDataAdapter("getBlockedList", sqlcon))
            {
                sqld.SelectCommand.CommandType = CommandType.StoredProcedure;
                sqld.Fill(dt);
                sqlcon.Close();
                return dt;
            }
        }
        public int InsertBlockedList(string mobileno, char TypeofBlockedNumbers)
        {
            using (SqlConnection sqlcon = new SqlConnection(connectionstring))
            using (SqlCommand sqlcom = new SqlCommand("InsertBlockedList", sqlcon))
            {
                sqlcom.CommandType = CommandType.StoredProcedure;
                SqlParameter sqlpara;
                sqlpara = sqlcom.Parameters.Add("@BlockedNumbers", SqlDbType.VarChar);
                sqlpara.Value = mobileno;
                sqlpara = sqlcom.Parameters.Add("@TypeofBlockedNumbers", SqlDbType.Char);
                sqlpara.Value = TypeofBlockedNumbers;
                sqlcon.Open();
                int i = sqlcom.ExecuteNonQuery();
                sqlcon.Close();
                return i;
            }
        }
        /// <summary>
        /// Removes the number from the list of the given type only.
        /// </summary>
        public int DeleteBlockedList(string mobileno, char TypeofBlockedNumbers)
        {
            using (SqlConnection sqlcon = new SqlConnection(connectionstring))
            using (SqlCommand sqlcom = new SqlCommand("DeleteBlockedList", sqlcon))
            {
                sqlcom.CommandType = CommandType.StoredProcedure;
                SqlParameter sqlpara;
                sqlpara = sqlcom.Parameters.Add("@BlockedNumbers", SqlDbType.VarChar);
                sqlpara.Value = mobileno;
                sqlpara = sqlcom.Parameters.Add("@TypeofBlockedNumbers", SqlDbType.Char);
                sqlpara.Value = TypeofBlockedNumbers;
                sqlcon.Open();
                int i = sqlcom.ExecuteNonQuery();
                sqlcon.Close();
                return i;
            }
        }
    }
}
