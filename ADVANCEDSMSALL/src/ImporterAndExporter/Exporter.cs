using System;
using System.Data;
using System.Windows.Forms;
using System.IO;
using System.Data.OleDb;
using Excel = Microsoft.Office.Interop.Excel;
using Access = Microsoft.Office.Interop.Access;


namespace ImporterAndExporter
{
    class Exporter
    {
        public void Export(string filepath, string tablename)
        {
            if (GlobalClass.TargetControl is ListBox)
            {
                ExportFromListbox(filepath, tablename);
                return;
            }

            DataGridView dataGridView1 = (DataGridView)GlobalClass.TargetControl;
            if (filepath.Contains(".mdb"))
            {
                ExportToAccess(dataGridView1, filepath, tablename);
            }
            else if (filepath.Contains(".xls"))
            {

                ExportToExcel(dataGridView1, filepath);
            }
            else
            {
                ExportToTextFile(dataGridView1, filepath);
            }
        }

        //----To Textfile--
        private void ExportToTextFile(DataGridView dgv, string filepath)
        {
            FileStream fs = new FileStream(filepath, FileMode.Create, FileAccess.Write);
            StreamWriter sw = new StreamWriter(fs);

            for (int row = 0; row < dgv.Rows.Count; row++)
            {
                if (dgv.Rows[row].IsNewRow) continue;

                int cols = dgv.Columns.Count;
                for (int column = 0; column < cols; column++)
                {

                    if (column == cols - 1)
                    {
                        if (dgv[column, row].Value != null)
                        {
                            sw.Write(dgv[column,row].Value.ToString() + "\r\n");
                        }
                        else sw.Write("\r\n");
                    }
                   else
                   {
                    if (dgv[column, row].Value == null)
                    {
                        sw.Write(",");
                    }
                    else
                    {
                        sw.Write(dgv[column, row].Value.ToString() + ",");
                    }
                    }
                }
            }
            sw.Close();
            fs.Close();
        }
        private void ExportToTextFile(ListBox Lstbox, string filepath)
        {
            FileStream fs = new FileStream(filepath, FileMode.Create, FileAccess.Write);
            StreamWriter sw = new StreamWriter(fs);
            sw.AutoFlush = true;
            if (Lstbox.DataSource == null)
            {
                for (int i = 0; i < Lstbox.Items.Count; i++)
                {
                    sw.WriteLine(Lstbox.Items[i].ToString() + "\r\n");

                }
            }
            else
            {
                DataTable Src = (DataTable)Lstbox.DataSource;
                for (int i = 0; i < Lstbox.Items.Count; i++)
                {
                    sw.WriteLine(Src.Rows[i][Lstbox.ValueMember].ToString() + "\r\n");
                }
            }


            sw.Close();
            fs.Close();
        }

        //-------to Excel-------
        void ExportToExcel(DataGridView dgv, string FileName)
        {
            if (FileName.EndsWith(".xlsx"))
            {
                Excel.Application Excelobj = new Excel.ApplicationClass();
                Excel.Workbook excelworkbooks = Excelobj.Workbooks.Add(Excel.XlWBATemplate.xlWBATWorksheet);
                Excel.Worksheet excelworksheets = (Excel.Worksheet)excelworkbooks.ActiveSheet;
                
                if (excelworksheets != null)
                {
                    for (int colID = 0; colID < dgv.Columns.Count; colID++)
                    {
                        excelworksheets.get_Range(Convert.ToChar(colID + 65) + "1", Convert.ToChar(colID + 65) + "1").Value2 = dgv.Columns[colID].HeaderText;
                    }
                    string[,] strArray = new string[dgv.Rows.Count, dgv.Columns.Count];

                    //Adding each row and column values to excel sheet
                    for (int rwcnt = 0; rwcnt < dgv.Rows.Count; rwcnt++)
                    {
                        if (dgv.Rows[rwcnt].IsNewRow) continue;
                        for (int colcnt = 0; colcnt < dgv.Columns.Count; colcnt++)
                        {
                            if (dgv[colcnt, rwcnt].Value == null) strArray[rwcnt, colcnt] = "";
                            else strArray[rwcnt, colcnt] = dgv.Rows[rwcnt].Cells[colcnt].Value.ToString();
                        }

                    }
                    Excel.Range oRange = excelworksheets.get_Range("A2", Convert.ToChar(strArray.GetUpperBound(1) + 65).ToString() + (strArray.GetUpperBound(0) + 2).ToString());
                    oRange.Value2 = strArray;
                    //Save
                    excelworksheets.SaveAs(FileName, Type.Missing, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value,
                    System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value);
                    ReleaseComObject(oRange);
                    ReleaseComObject(excelworksheets);
                    ReleaseComObject(excelworkbooks);
                    Excelobj.Quit();
                    ReleaseComObject(Excelobj);
                }

            }
            if (FileName.EndsWith(".xls"))
            {
                Excel.Application Excelobj = new Excel.ApplicationClass();
                Excel.Workbook excelworkbooks = Excelobj.Workbooks.Add(Excel.XlWBATemplate.xlWBATWorksheet);
                Excel.Worksheet excelworksheets = (Excel.Worksheet)excelworkbooks.ActiveSheet;
                //Adding headder to excel sheet
                if (excelworksheets != null)
                {
                    for (int colID = 0; colID < dgv.Columns.Count; colID++)
                    {
                        excelworksheets.get_Range(Convert.ToChar(colID + 65) + "1", Convert.ToChar(colID + 65) + "1").Value2 = dgv.Columns[colID].HeaderText;
                    }
                    string[,] strArray = new string[dgv.Rows.Count, dgv.Columns.Count];

                    //Adding each row and column values to excel sheet
                    for (int rwcnt = 0; rwcnt < dgv.Rows.Count; rwcnt++)
                    {
                        if (dgv.Rows[rwcnt].IsNewRow) continue;
                        for (int colcnt = 0; colcnt < dgv.Columns.Count; colcnt++)
                        {
                            if (dgv[colcnt, rwcnt].Value == null) strArray[rwcnt, colcnt] = "";
                            else strArray[rwcnt, colcnt] = dgv.Rows[rwcnt].Cells[colcnt].Value.ToString();
                        }

                    }
                    Excel.Range oRange = excelworksheets.get_Range("A2", Convert.ToChar(strArray.GetUpperBound(1) + 65).ToString() + (strArray.GetUpperBound(0) + 2).ToString());
                    oRange.Value2 = strArray;
                    //Save
                    Microsoft.Win32.RegistryKey ramu = Microsoft.Win32.Registry.CurrentUser;
                    ramu = ramu.OpenSubKey("Software\\Microsoft\\Office");
                    // Mono only: its registry has no Office key (both branches below save alike).
                    string[] subkeys = ramu == null ? new string[0] : ramu.GetSubKeyNames();
                    bool hasOffice14 = false;
                    for (int i = 0; i < subkeys.Length; i++)
                    {
                        if (subkeys[i] == "14.0")
                        {
                            hasOffice14 = true;
                            break;
                        }
                    }
                    if (hasOffice14)
                    {
                        excelworksheets.SaveAs(FileName, 56, System.Reflection.Missing.Value, System.Reflection.Missing.Value, 
                            System.Reflection.Missing.Value,
                        System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value);
                        ReleaseComObject(oRange);
                        ReleaseComObject(excelworksheets);
                        ReleaseComObject(excelworkbooks);
                        Excelobj.Quit();
                        ReleaseComObject(Excelobj);
                    }
                    else
                    {
                        excelworksheets.SaveAs(FileName, 56, System.Reflection.Missing.Value, System.Reflection.Missing.Value,
                            System.Reflection.Missing.Value,
                        System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value);
                        ReleaseComObject(oRange);
                        ReleaseComObject(excelworksheets);
                        ReleaseComObject(excelworkbooks);
                        Excelobj.Quit();
                        ReleaseComObject(Excelobj);
                    }

                }
            }
        }
        private static string QuoteIdentifier(string name)
        {
            if (string.IsNullOrEmpty(name) || name.IndexOfAny(new[] { '[', ']' }) >= 0)
                throw new ArgumentException("Invalid table or column name: " + name);
            return "[" + name + "]";
        }

        void ReleaseComObject(object Reference)
        {
            System.Threading.Thread _threadParameter = new System.Threading.Thread(new System.Threading.ParameterizedThreadStart(ReleaseMe));
            _threadParameter.Start(Reference);
        }

        void ReleaseMe(object obj)
        {
            try
            {
                try
                {
                    while (System.Runtime.InteropServices.Marshal.ReleaseComObject(obj) > 0) ;
                }
                catch
                {
                }
            }
            finally
            {
                obj = null;
            }

        }

        void ExportToExcel(ListBox Lstbox, string FileName)
        {
            Excel.Application Excelobj = new Excel.ApplicationClass();
            Excel.Workbook excelworkbooks = Excelobj.Workbooks.Add(Excel.XlWBATemplate.xlWBATWorksheet);
            Excel.Worksheet excelworksheets = (Excel.Worksheet)excelworkbooks.ActiveSheet;

            try
            {

                if (excelworksheets != null)
                {
                    excelworksheets.get_Range("A1", "A1").Value2 = "DateTime";
                    excelworksheets.get_Range("B1", "B1").Value2 = "FromEmailId";

                    string[,] strArray = new string[Lstbox.Items.Count, 2];
                    if (Lstbox.DataSource == null)
                    {
                        for (int rwcnt = 0; rwcnt < Lstbox.Items.Count; rwcnt++)
                        {
                            strArray[rwcnt, 0] = "";
                            strArray[rwcnt, 1] = "'" + Lstbox.Items[rwcnt].ToString();
                        }
                    }
                    else
                    {
                        DataTable Src = (DataTable)Lstbox.DataSource;
                        for (int rwcnt = 0; rwcnt < Lstbox.Items.Count; rwcnt++)
                        {

                            strArray[rwcnt, 0] = "";
                            strArray[rwcnt, 1] = "'" + Src.Rows[rwcnt][Lstbox.ValueMember].ToString();
                        }
                    }





                    Excel.Range oRange = excelworksheets.get_Range("A2", "B" + (strArray.GetUpperBound(0) + 2).ToString());
                    oRange.Value2 = strArray;
                    //Save
                    excelworksheets.SaveAs(FileName, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, 
                        System.Reflection.Missing.Value,
                    System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value);
                    ReleaseComObject(oRange);
                    ReleaseComObject(excelworksheets);
                    ReleaseComObject(excelworkbooks);
                    Excelobj.Quit();
                    ReleaseComObject(Excelobj);


                }
            }

            catch (Exception ex)
            {

                 MessageBox.Show(ex.Message+"\r\n"+ex.StackTrace,Application.ProductName);
            }
        }
        //----To Access-----
       void ExportToAccess(DataGridView dgv, string filepath, string tablename)
        {
			try
			{
            Access.Application objAccess = new Access.ApplicationClass();
            objAccess.NewCurrentDatabase(filepath);	//Creating Access Database
            objAccess.Quit(Access.AcQuitOption.acQuitSaveAll);
            ReleaseComObject(objAccess);
			
            string sql = "";
            OleDbConnection m_OleDbConnection;
            m_OleDbConnection = GlobalClass.NewOleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0" + ";Data Source=" + filepath + ";user id=Admin;Password=;");
            m_OleDbConnection.Open();
            
            sql = "";
            int columncount = dgv.Columns.Count;
            for (int colid = 0; colid < columncount; colid++)
            {
                sql += QuoteIdentifier(dgv.Columns[colid].HeaderText) + " Text(50)" + ",";

            }
            string columns=sql.TrimEnd(',');
            string strCreateTable = "Create Table "+QuoteIdentifier(tablename)+"("+columns+")";
            OleDbCommand objCreateTable = new OleDbCommand(strCreateTable, m_OleDbConnection);
            objCreateTable.ExecuteNonQuery();
        
            string  row_vals = "";

            int rowCount = dgv.Rows.Count;
            for (int rwcnt = 0; rwcnt < rowCount; rwcnt++)
            {
                if (dgv.Rows[rwcnt].IsNewRow) continue;
                 row_vals = "";
                OleDbCommand objAddRecords = new OleDbCommand();
                objAddRecords.Connection = m_OleDbConnection;
                int rowcolcount = dgv.Columns.Count;
                for (int colcnt = 0; colcnt < rowcolcount; colcnt++)
                {

                    if (dgv[colcnt, rwcnt].Value == null)
                        objAddRecords.Parameters.AddWithValue("@p" + colcnt, " ");
                    else
                        objAddRecords.Parameters.AddWithValue("@p" + colcnt, dgv[colcnt, rwcnt].Value.ToString());
                    row_vals += "?,";
                }

                string row_values = row_vals.TrimEnd(',');
                string insert_records = "Insert Into "+QuoteIdentifier(tablename)+" Values("+row_values+")";
                    objAddRecords.CommandText = insert_records;
                    objAddRecords.ExecuteNonQuery();

            }
          
             m_OleDbConnection.Close();
			}
			catch
			{
				throw;
			}

        }
      void ExportFromListbox(string filepath,string TableName)
      {
          ListBox listBox = (ListBox)GlobalClass.TargetControl;
          if (filepath.Contains(".mdb"))
          {
              ExportToAccess(listBox, filepath, TableName);
          }
          else if (filepath.Contains(".xls"))
          {

              ExportToExcel(listBox, filepath);
          }
          else
          {
              ExportToTextFile(listBox, filepath);
          }
      }


      void ExportToAccess(ListBox lst,string filepath,string TableName)
      {
          Access.Application objAccess = new Access.ApplicationClass();
          objAccess.NewCurrentDatabase(filepath);	//Creating Access Database
          objAccess.Quit(Access.AcQuitOption.acQuitSaveAll);
          ReleaseComObject(objAccess);
          string sql = "";
          OleDbConnection m_OleDbConnection;
          m_OleDbConnection = GlobalClass.NewOleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0" + ";Data Source=" + filepath + ";user id=Admin;Password=;");
          m_OleDbConnection.Open();

          sql = "Create Table " + QuoteIdentifier(TableName) + "(DateTime Text(50),FromEmailId Text(50))";
          OleDbCommand objCreateTable = new OleDbCommand(sql, m_OleDbConnection);
          objCreateTable.ExecuteNonQuery();

          int rowCount = lst.Items.Count;
          if (lst.DataSource == null)
          {
              for (int rwcnt = 0; rwcnt < rowCount; rwcnt++)
              {


                  string insert_records = "Insert Into " + QuoteIdentifier(TableName) + "(fromEmailId) values(?)";
                  OleDbCommand objAddRecords = new OleDbCommand(insert_records, m_OleDbConnection);
                  objAddRecords.Parameters.AddWithValue("@value", lst.Items[rwcnt].ToString());
                  objAddRecords.ExecuteNonQuery();

              }
          }
          else 
          {
              DataTable Src=(DataTable)lst.DataSource;
              for (int rwcnt = 0; rwcnt < rowCount; rwcnt++)
              {


                  string insert_records = "Insert Into " + QuoteIdentifier(TableName) + "(FromEmailId) values(?)";
                  OleDbCommand objAddRecords = new OleDbCommand(insert_records, m_OleDbConnection);
                  objAddRecords.Parameters.AddWithValue("@value", Src.Rows[rwcnt][lst.ValueMember].ToString());
                  objAddRecords.ExecuteNonQuery();

              }
          }

      }
    }
}
