/*
 * Loads contact data from Excel or Access files through OleDb, from delimited text files, or from
 * an XML dataset, into a DataGridView or a ListBox. The OleDb paths build a connection from the
 * file extension, compose a SELECT from the given column and table names and fill a DataTable. For
 * a grid, that table is passed through clsRemoveBlankRow and its name and mobile values are copied
 * into two fixed columns; for a list, it is bound directly. The text paths read the whole file,
 * split it into rows and fields, and add the chosen fields row by row. The target control's old
 * contents are cleared before new rows are added.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Threading;
using ADVANCEDSMSALL;

namespace ImporterAndExporter
{
    class Importer
    {
        /// <summary>
        /// Holds the table read by the last OleDb import; each import assigns a new one.
        /// </summary>
        private DataTable dt = new DataTable();
        private DataSet ds = new DataSet();
        /// <summary>
        /// Reassigned on each OleDb import. The adapter's Fill opens a closed connection and closes
        /// it again afterwards.
        /// </summary>
        private OleDbConnection oleConnObj;
        private OleDbDataAdapter oleAdpObj;
        clsRemoveBlankRow objclsremoveblankrow = new clsRemoveBlankRow();
        /// <summary>
        /// Throws ArgumentNullException when the grid is null, the file does not exist or TableName
        /// is null. Returns false when ColumnNames is empty or TableName is blank, after the grid
        /// has been cleared. Otherwise it returns true, even when no row survives filtering.
        /// </summary>
        public bool ImportMe(DataGridView dgview, string SourceFile, string TableName, params string[] ColumnNames)
        {
            if (dgview != null && File.Exists(SourceFile) && TableName != null)
            {
                // Made before the grid is cleared, so that where OleDb is missing (Mono) the grid
                // stays as it was.
                oleConnObj = getConnection(SourceFile);
                ClearDataSourceAndRows(dgview);
                if (CheckColumnNames(ColumnNames) && TableName.Trim().Length > 0)
                {
                    string selectqry = getSelectQry(ColumnNames, TableName,SourceFile);
                    oleAdpObj = new OleDbDataAdapter(selectqry, oleConnObj);
                    dt = new DataTable();
                    oleAdpObj.Fill(dt);

                    // The grid is rebuilt with exactly these two columns. The cells are addressed
                    // by these names further down, so renaming a column here needs the same change
                    // there.
                    dgview.Columns.Add("PersonName", "Name");
                    dgview.Columns.Add("MobileNo", "Mobile No");

                    dgview.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;

                    DataTable dtFinal = objclsremoveblankrow.Remove(dt);

                    // Rows.Add(cnt) creates cnt empty rows in one call, and each row is then
                    // filled by index. For example, three kept contacts fill rows 0 to 2.
                    int cnt = dtFinal.Rows.Count;
                    if (cnt > 0)
                    {
                        dgview.Rows.Clear();
                        dgview.Rows.Add(cnt);
                        for (int i = 0; i < cnt; i++)
                        {
                            string name = dtFinal.Rows[i][0].ToString();
                            string mobile = dtFinal.Rows[i][1].ToString();

                            dgview.Rows[i].Cells["PersonName"].Value = name;
                            dgview.Rows[i].Cells["MobileNo"].Value = mobile;
                        }
                    }
                    return true;
                }
                else
                    return false;
            }
            else
                throw new ArgumentNullException("Parameter values cannot be null or empty.");
        }

        /// <summary>
        /// NamecolumnIndex and MobileNoColumnIndex count from 1. The stream is opened before
        /// CheckNullValues runs, so a missing file fails in the FileStream constructor rather than
        /// with ArgumentNullException.
        /// </summary>
        public bool ImportTextFile(DataGridView dgview, string SourceFile, string RowSeperator, object ColumnSeperator,int NamecolumnIndex,int MobileNoColumnIndex)
        {
            FileStream stream = new FileStream(SourceFile, FileMode.Open, FileAccess.Read);
            StreamReader strReader = new StreamReader(stream);
            try
            {
                if (CheckNullValues(dgview, SourceFile, RowSeperator, MobileNoColumnIndex))
                {
                    ClearDataSourceAndRows(dgview);
                    dgview.Columns.Add("PersonName", "Name");
                    dgview.Columns.Add("MobileNo", "MobileNo");
                    dgview.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
                    string[] Rows;
                    string readtoend = strReader.ReadToEnd();
                    // Mono on Linux only: ENTER is "\n" there, while lines may end in "\r\n" (as the
                    // exporter writes them).
                    if (RowSeperator == "\n") readtoend = readtoend.Replace("\r\n", "\n");
                    // RemoveEmptyEntries drops blank rows, so two separators in a row do not
                    // produce an empty contact.
                    Rows = readtoend.Split(new string[] { RowSeperator }, StringSplitOptions.RemoveEmptyEntries);

                    for (int i = 0; i <= Rows.GetUpperBound(0); i++)
                    {
                        // With no column separator, or a row without it, the whole row becomes the
                        // mobile number and the name is blank.
                        if (ColumnSeperator != null && Rows[i].Contains(ColumnSeperator.ToString()))
                        {
                            string[] fields;
                            // StringSplitOptions.None keeps empty fields, so positions stay
                            // stable. For example, "A,,98765" with name index 1 and mobile index 3
                            // gives A and 98765.
                            fields = Rows[i].Split(new string[] { ColumnSeperator.ToString() }, StringSplitOptions.None);
                            string[] cells = new string[2];
                            try
                            {
                                // An index past the end, or a name index of 0 (which reads
                                // fields[-1]), throws here and leaves a blank name.
                                cells[0] = fields[NamecolumnIndex - 1];
                            }
                            catch
                            {
                                cells[0] = "";
                            }
                            try
                            {
                                // When the mobile index is out of range, cells[1] stays null and
                                // the row is added with an empty mobile cell.
                                cells[1] = fields[MobileNoColumnIndex - 1];
                            }
                            catch
                            {
                            }
                            dgview.Rows.Add(cells);
                        }
                        else
                            dgview.Rows.Add("", Rows[i]);
                    }
                }
                else
                    throw new ArgumentNullException("Parameter values cannot be null or empty.");
            }
            catch
            {
                // Rethrows with the original stack; the finally block still closes the reader and
                // the stream.
                throw;
            }
            finally { strReader.Close(); stream.Close(); }
            return true;
        }
        /// <summary>
        /// Reads the file with its inline schema and binds the grid to the first table, so the
        /// grid's columns come from that table rather than from the fixed Name and Mobile columns
        /// used by the other grid imports.
        /// </summary>
        public void ImportXML(string filename, DataGridView dgvlist)
        {
            dgvlist.Columns.Clear();
            dgvlist.DataSource = null;
            DataSet ds = new DataSet("readfile");
            ds.ReadXml(filename, XmlReadMode.ReadSchema);
            dgvlist.DataSource = ds.Tables[0];
        }
        private void ClearDataSourceAndRows(DataGridView dgview)
        {
            dgview.DataSource = null;
            dgview.Rows.Clear();
            dgview.Columns.Clear();
        }

        /// <summary>
        /// Requires a non-empty row separator and a mobile index of at least 1, in addition to the
        /// non-null grid and an existing file.
        /// </summary>
        private bool CheckNullValues(DataGridView dgview, string SourceFile, string RowSeperator, int MobileNoColumnIndex)
        {
            if (dgview != null && File.Exists(SourceFile) && RowSeperator != null)
            {
                if (RowSeperator.Length > 0 && MobileNoColumnIndex > 0)
                {
                        return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Checks only for null values and that the file exists. Blank column or table names pass
        /// here and are rejected later by ImportMe, which then returns false.
        /// </summary>
        private bool CheckNullValues(ListBox lstbox, string ColumnName, string SourceFile, string TableName)
        {
            if (lstbox != null && ColumnName != null && File.Exists(SourceFile) && TableName != null)
            {
                return true;
            }
            else
                return false;
        }
        private bool CheckNullValues2TextFile(ListBox lstbox, string SourceFile, string RowSeperator)
        {
            if (lstbox != null && File.Exists(SourceFile) && RowSeperator != null)
            {
                if (RowSeperator.Length > 0)
                {
                        return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Unlike the grid overload, this one clears the list before the connection is built, so an
        /// unsupported extension leaves the list empty when getConnection throws. The list is
        /// data-bound, so its items are the rows of dt shown through the named column.
        /// </summary>
        public bool ImportMe(ListBox lstbox, string SourceFile, string TableName, string ColumnName)
        {
            if (CheckNullValues(lstbox, ColumnName, SourceFile, TableName))
            {
                string selectqry = string.Empty;
                ClearDataSourceAndRows(lstbox);
                oleConnObj = getConnection(SourceFile);
                if (ColumnName.Trim().Length > 0 && TableName.Trim().Length > 0)
                {
                    selectqry = getSelectQry(SourceFile,ColumnName, TableName);
                    oleAdpObj = new OleDbDataAdapter(selectqry, oleConnObj);
                    dt = new DataTable();
                    oleAdpObj.Fill(dt);
                    // The column name may arrive bracketed, as in [Mobile], while DisplayMember
                    // and ValueMember need the bare DataTable column name, Mobile.
                    ColumnName= ColumnName.TrimStart('[');
                    ColumnName = ColumnName.TrimEnd(']');
                    lstbox.ValueMember = ColumnName;
                    lstbox.DisplayMember = ColumnName;
                    lstbox.DataSource = dt;
                    return true;
                }
                else
                    return false;
            }
            else
                throw new ArgumentNullException("Parameter values cannot be null or empty.");
        }
        private void ClearDataSourceAndRows(ListBox lstbox)
        {
            lstbox.DataSource = null;
            lstbox.Items.Clear();
        }
        /// <summary>
        /// TargetColumnPosition counts from 0 here, unlike the grid overload. Rows are split on the
        /// separator exactly as given, with no line-ending adjustment.
        /// </summary>
        public bool ImportTextFile(ListBox lstbox, string SourceFile, string RowSeperator, object ColumnSeperator,int TargetColumnPosition)
        {
            FileStream stream = new FileStream(SourceFile, FileMode.Open, FileAccess.Read);
            StreamReader strReader = new StreamReader(stream);
            try
            {
                if (CheckNullValues2TextFile(lstbox, SourceFile, RowSeperator))
                {
                    ClearDataSourceAndRows(lstbox);
                    string[] Rows;
                    string readtoend = strReader.ReadToEnd();
                    Rows = readtoend.Split(new string[] { RowSeperator }, StringSplitOptions.RemoveEmptyEntries);

                    for (int i = 0; i <= Rows.GetUpperBound(0); i++)
                    {
                        if (ColumnSeperator != null)
                        {
                            string[] fields;
                            // Here empty fields are dropped, so "a,,b" yields two fields and later
                            // positions shift left. This is why the message below mentions empty
                            // elements.
                            fields = Rows[i].Split(new string[] { ColumnSeperator.ToString() }, StringSplitOptions.RemoveEmptyEntries);
                            // A row too short for the position shows one message and is skipped,
                            // while the other rows still load. The message adds 1 so that it shows
                            // the position counted from 1.
                            if (TargetColumnPosition < fields.Length)
                                lstbox.Items.Add(fields[TargetColumnPosition]);
                            else
                                MessageBox.Show("No such target column : " + (TargetColumnPosition + 1).ToString() + "\r\nGive lesser value.\r\nThis error might be caused by empty elements", Application.ProductName);
                        }
                        else
                        {
                        lstbox.Items.Add( Rows[i]);
                        }
                    }
                }
                else
                    throw new ArgumentNullException("Parameter values cannot be null or empty.");
            }
            catch
            {
                throw;
            }
            finally { strReader.Close(); stream.Close(); }
            return true;
        }

        /// <summary>
        /// Chooses the provider from the extension, compared case-insensitively: .mdb and .xls use
        /// Jet 4.0, and .xlsx uses ACE 12.0 with Excel 12.0 properties. Any other extension throws
        /// ArgumentException.
        /// </summary>
        private OleDbConnection getConnection(string SourceFile)
        {
            string connstring = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=";
            if (SourceFile.EndsWith(".mdb", true, System.Threading.Thread.CurrentThread.CurrentCulture))
                connstring = "Provider=Microsoft.jet.oledb.4.0;data source=" + SourceFile;
            else if (SourceFile.EndsWith(".xls", true, System.Threading.Thread.CurrentThread.CurrentCulture))
                connstring = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + SourceFile + ";Extended Properties=Excel 8.0;";
            else if(SourceFile.EndsWith(".xlsx", true, System.Threading.Thread.CurrentThread.CurrentCulture))
                connstring = @"Provider=Microsoft.ACE.OLEDB.12.0;Data Source=" + SourceFile + ";Extended Properties=Excel 12.0;";
            else
                throw new ArgumentException("Invalid File Format.\nIt must be Excel or Access");
            return GlobalClass.NewOleDbConnection(connstring);
        }

        /// <summary>
        /// Throws for a null array and returns false for an empty one. The Rank test always passes
        /// for a one-dimensional string array, so GetUpperBound(0) &gt;= 0 means at least one name
        /// was given.
        /// </summary>
        private bool CheckColumnNames(string[] ColumnNames)
        {
            if (ColumnNames != null)
            {
                if (ColumnNames.Rank > 0)
                {
                    if (ColumnNames.GetUpperBound(0) >= 0)
                    {
                        return true;
                    }
                }
            }
            else
                throw new ArgumentNullException("Argument ColumnNames cannot be null");
            return false;
        }

        /// <summary>
        /// Joins the column names with commas. For .xls files the sheet name is stripped of
        /// brackets, dollar sign and backticks, then written in backticks with a trailing $. Every
        /// bracket in the query is then turned into a backtick: columns [Name],[Mobile] and table
        /// [Sheet1$] give Select `Name`,`Mobile` from `Sheet1$`. Other files, .xlsx included, use
        /// TableName unchanged.
        /// </summary>
        private string getSelectQry(string[] ColumnNames, string TableName,string SourceFile)
        {
            bool isExcel = SourceFile.EndsWith(".xls",StringComparison.OrdinalIgnoreCase);
            string query = "Select ";
            foreach(string column in ColumnNames)
            {
                query = query + column + ",";
            }
            query =query.TrimEnd(',');
            query += " from ";
            if (isExcel)
            {
                    string table=TableName.TrimEnd(']', '$','`');
                    
                    string sheet = table.TrimStart('[', '`');

                query =query + "`"+sheet+"$`";
                query = query.Replace('[', '`');
                query = query.Replace(']', '`');
            }
            else
                query += TableName;
            return query;
        }

        /// <summary>
        /// Applies the same sheet-name and bracket rules as the other overload, for a single
        /// column; in this overload the file path is the first parameter.
        /// </summary>
        private string getSelectQry(string SourceFile,string ColumnName, string TableName)
        {
            bool isExcel = SourceFile.EndsWith(".xls", StringComparison.OrdinalIgnoreCase);
            string selectqry;
            if (isExcel)
            {
                string table = TableName.TrimEnd(']', '$', '`');
                    
                string sheet = table.TrimStart('[', '`');

                    selectqry = "Select " +ColumnName+"  from  `" + sheet + "$`";

                selectqry = selectqry.Replace('[', '`');
                selectqry = selectqry.Replace(']', '`');
            }
            else
                selectqry = "Select " + ColumnName + "  from  " + TableName;
            return selectqry;
        }
    }
}
