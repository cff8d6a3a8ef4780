using System.Data;
using System.Data.SqlClient;

namespace ADVANCEDSMSALL
{
    /// <summary>
    /// States and, per state, the providers' starting numbers that the number generator uses.
    /// Where an id is passed, 0 inserts a new row and any other id updates that row.
    /// </summary>
    class StatesandProvider
    {
        string connectionstring = Properties.Settings.Default.SMSAllNew1ConnectionString;

        /// <summary>
        /// Columns StateId and StateName.
        /// </summary>
        public DataTable getStates()
        {
            DataTable dt = new DataTable();
            using (SqlConnection sqlcon = new SqlConnection(connectionstring))
            using (SqlDataAdapter sqld = new SqlDataAdapter("getStates", sqlcon))
            {
                sqld.SelectCommand.CommandType = CommandType.StoredProcedure;
                sqld.Fill(dt);
                sqlcon.Close();
                return dt;
            }
        }
        public int InsertStates(int stateid, string statename)
        {
            using (SqlConnection sqlcon = new SqlConnection(connectionstring))
            using (SqlCommand sqlcom = new SqlCommand("InsertStates", sqlcon))
            {
                sqlcom.CommandType = CommandType.StoredProcedure;
                SqlParameter sqlpara;
                sqlpara = sqlcom.Parameters.Add("@StateId", SqlDbType.Int);
                sqlpara.Value = stateid;
                sqlpara = sqlcom.Parameters.Add("@StateName", SqlDbType.VarChar);
                sqlpara.Value = statename;
                sqlcon.Open();
                int i = sqlcom.ExecuteNonQuery();
                sqlcon.Close();
                return i;
            }
        }
        /// <summary>
        /// Columns Id, StateId, StateName, ProviderName and StartingNumber.
        /// </summary>
        public DataTable getStatesandporvider()
        {
            DataTable dt = new DataTable();
            using (SqlConnection sqlcon = new SqlConnection(connectionstring))
            using (SqlDataAdapter sqld = new SqlDataAdapter("getStatesandporvider", sqlcon))
            {
                sqld.SelectCommand.CommandType = CommandType.StoredProcedure;
                sqld.Fill(dt);
                sqlcon.Close();
                return dt;
            }
        }
        public int InsertStatesandProvider(int id, int stateid, string providername, string startingnumber)
        {
            using (SqlConnection sqlcon = new SqlConnection(connectionstring))
            using (SqlCommand sqlcom = new SqlCommand("InsertStatesandProvider", sqlcon))
            {
                sqlcom.CommandType = CommandType.StoredProcedure;
                SqlParameter sqlpara;
                sqlpara = sqlcom.Parameters.Add("@Id", SqlDbType.Int);
                sqlpara.Value = id;
                sqlpara = sqlcom.Parameters.Add("@StateId", SqlDbType.Int);
                sqlpara.Value = stateid;
                sqlpara = sqlcom.Parameters.Add("@ProviderName", SqlDbType.VarChar);
                sqlpara.Value = providername;
                sqlpara = sqlcom.Parameters.Add("@StartingNumber", SqlDbType.VarChar);
                sqlpara.Value = startingnumber;
                sqlcon.Open();
                int i = sqlcom.ExecuteNonQuery();
                sqlcon.Close();
                return i;
            }
        }
    }
}
