/*
 * Lets the user pick a table, a name column, a mobile number column and optional extra columns
 * from the Access or Excel file at GlobalClass.FilePath, then imports them into
 * GlobalClass.TargetControl through Importer. Entering the table combo lists the file's tables,
 * and choosing a table fills the name and mobile combos with that table's columns. Add Column
 * stacks new combos in panel1, each copying the name combo's items at that moment, so a table
 * should be chosen before adding them. OK passes the chosen names, wrapped in brackets, to
 * Importer.ImportMe and hides the form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Data.OleDb;

namespace ImporterAndExporter
{
    class frmAccessFileSelection : Form
    {
        private ComboBox cboOtherColumns;
        private GroupBox gp;
        private Label gradientCaption4;
        private Label gradientCaption3;
        private Label gradientCaption2;
        private ComboBox cboPhNumberColumn;
        private ComboBox cboNameColumn;
        private ComboBox cboTableName;
        private Ascend.Windows.Forms.GradientNavigationButton btnCancel;
        private Ascend.Windows.Forms.GradientNavigationButton btnOK;
        private OpenFileDialog opfledg;
        private Ascend.Windows.Forms.GradientNavigationButton btnBack;
        private Ascend.Windows.Forms.GradientNavigationButton btnAddColumns;
        private Label label1;
        private Ascend.Windows.Forms.GradientPanel panel1;
        private Ascend.Windows.Forms.GradientNavigationButton btnRemoveColumn;
        /// <summary>
        /// Holds the last schema table fetched; both lookup handlers overwrite it and only read it
        /// within the same call.
        /// </summary>
        private DataTable dt = new DataTable();
        // Made when a lookup runs (on Mono no OleDb object may be made: see GlobalClass).
        private OleDbConnection con;
        /// <summary>
        /// x and y place the next extra combo in panel1; y grows by 30 per add and shrinks by 30
        /// per removal, so the first added combo sits at (10, 40).
        /// </summary>
        private int x = 10;
        private int y = 10;
        /// <summary>
        /// Extra column combos in the order they were added; removal takes from the end and OK
        /// reads them in order.
        /// </summary>
        private List<ComboBox> lstcbo = new List<ComboBox>();
        private IContainer components = null; 

        public frmAccessFileSelection()
        {
            InitializeComponent();
           
           
        }
        #region PrivateMethods

        /// <summary>
        /// Chooses the provider by extension: .mdb and .xls use Jet 4.0, with Excel 8.0 properties
        /// for .xls, and .xlsx uses ACE 12.0. EndsWith here is case-sensitive, so ".MDB" falls
        /// through to the empty string.
        /// </summary>
        private string getConnectionString()
        {
            if (GlobalClass.FilePath.EndsWith(".mdb"))
                return "Provider=Microsoft.jet.oledb.4.0;data source=" + GlobalClass.FilePath;
            else if (GlobalClass.FilePath.EndsWith(".xls"))
                return "Provider=Microsoft.Jet.OLEDB.4.0;" +
                        "Data Source=" + GlobalClass.FilePath + ";" +
                        "Extended Properties=Excel 8.0;";
            else if (GlobalClass.FilePath.EndsWith(".xlsx"))
                return "Provider=Microsoft.ACE.OLEDB.12.0;" +
                        "Data Source=" + GlobalClass.FilePath + ";" +
                        "Extended Properties=Excel 12.0;";
            else return "";
        }

        #endregion PrivateMethods

        /// <summary>
        /// Runs every time the combo gains focus, so the table list is fetched again and replaces
        /// the old items; the Table_Type='Table' filter drops the other kinds of schema rows, such
        /// as views.
        /// </summary>
        private void cboTableName_Enter(object sender, EventArgs e)
        {
          
            try
            {
                con = GlobalClass.NewOleDbConnection(getConnectionString());
                con.Open();
                dt = con.GetSchema("Tables");
                DataRow[] dr = dt.Select("Table_Type='Table'");
                cboTableName.Items.Clear();
                foreach (DataRow drr in dr)
                {
                    cboTableName.Items.Add(drr["Table_Name"]);
                }

            }
            catch (Exception exe)
            {
                MessageBox.Show(exe.Message + "\nError in frmAccessFileSelection.cs cboTableName_Enter", Application.ProductName);
            }
            finally
            {
                if (con != null) con.Close();
            }
           
           
        }

        private void cboTableName_SelectedIndexChanged(object sender, EventArgs e)
        {
            
            // SelectedIndex is -1 when nothing in the list is selected, and then no column lookup
            // is made.
            if (cboTableName.SelectedIndex >= 0)
            {
                try
                {
                    con = GlobalClass.NewOleDbConnection(getConnectionString());
                    con.Open();

                    dt = con.GetSchema("Columns");
                    // Doubling single quotes escapes them inside the DataTable.Select filter, e.g.
                    // a table named O'Brien becomes 'O''Brien'.
                    DataRow[] dr = dt.Select("Table_Name='" + cboTableName.Text.Replace("'", "''") + "'");
                    // Both combos are cleared and refilled with the same column list, so earlier
                    // choices are dropped when the table changes.
                    cboNameColumn.Items.Clear();
                    cboPhNumberColumn.Items.Clear();

                    foreach (DataRow d in dr)
                    {
                        cboNameColumn.Items.Add(d["Column_Name"]);
                        cboPhNumberColumn.Items.Add(d["Column_Name"]);
                    }

                }
                catch (Exception exe)
                {
                    MessageBox.Show(exe.Message + "\nError in frmAccessFileSelection.cs cboTableName_SelectedIndexChanged", Application.ProductName);
                }
                finally
                {
                    if (con != null) con.Close();
                }
            }

        }

        /// <summary>
        /// Fills the whole form with a diagonal gradient, white at the top left to blue at the
        /// bottom right, and disposes the brush after drawing.
        /// </summary>
        private void frmAccessFileSelection_Paint(object sender, PaintEventArgs e)
        {
            Form senderForm = (Form)sender;

            Graphics backGround = e.Graphics;
            System.Drawing.Drawing2D.LinearGradientBrush gradientBrush = new System.Drawing.Drawing2D.LinearGradientBrush(
                new Point(0, 0), new Point(senderForm.Width, senderForm.Height), Color.White, Color.FromArgb(72, 159, 255));

            backGround.FillRectangle(gradientBrush, 0, 0, senderForm.Width, senderForm.Height);
            gradientBrush.Dispose();
        }

        /// <summary>
        /// Centres the group box on each activation using (form size - box size) / 2.
        /// </summary>
        private void frmAccessFileSelection_Activated(object sender, EventArgs e)
        {
            gp.Left = (this.Width - gp.Width) / 2;
            gp.Top = (this.Height - gp.Height) / 2;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            Importer im = new Importer();
            if (GlobalClass.TargetControl is DataGridView)
            {
                try
                {
                    DataGridView dgv = (DataGridView)GlobalClass.TargetControl;
                    // lastIndex starts at 1, so the first extra column lands at index 2, after name
                    // and mobile number.
                    int nameCount = lstcbo.Count + 2;

                    int lastIndex = 1;
                    // Every extra combo gets a slot, but blank ones are skipped, so e.g. two
                    // extras with one left blank give an array of 4 whose last entry stays null.
                    string[] names = new string[nameCount];
                    // Square brackets quote each name as an Access SQL identifier, so names with
                    // spaces can be passed.
                    names[0] = "[" + cboNameColumn.Text + "]";
                    names[1] = "[" + cboPhNumberColumn.Text + "]";
                    foreach (ComboBox cb in lstcbo)
                    {
                        if (cb.Text.Trim().Length > 0)
                        {
                            names[++lastIndex] = "[" + cb.Text + "]";
                        }
                    }

                    im.ImportMe(dgv, GlobalClass.FilePath, "[" + cboTableName.Text + "]", names);
                    // The form is hidden, not closed, so its selections remain if it is shown
                    // again.
                    this.Visible = false;
                }
                catch (Exception Ex) when (Ex is OleDbException || Ex is NotSupportedException)
                {
                    // Only OleDb's failures, and (Mono only) its absence (see GlobalClass), are
                    // reported here; other exceptions leave the handler.
                    MessageBox.Show(Ex.Message + "\r\n" + Ex.StackTrace, Application.ProductName);
                }


            }
            else if (GlobalClass.TargetControl is ListBox)
            {

                try
                {
                    ListBox listBox = (ListBox)GlobalClass.TargetControl;
                    // Only the mobile number column is used for a ListBox target; the name and
                    // extra combos are ignored.
                    im.ImportMe(listBox, GlobalClass.FilePath, cboTableName.Text, "[" + cboPhNumberColumn.Text + "]");
                }
                catch (Exception Ex) when (Ex is OleDbException || Ex is NotSupportedException)
                {
                    MessageBox.Show(Ex.Message + "\r\n" + Ex.StackTrace, Application.ProductName);
                }


            }
            else
            {
                // Any other target type escapes this click handler as an exception.
                throw new ApplicationException("Destination control not valid. Either Datagridview or Listbox needed");
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Visible = false;
        }

        private void btnBack_Click(object sender, EventArgs e)
        {
            // Shows the previous wizard form before hiding this one.
            GlobalClass.frmSelection.Visible = true;
            this.Visible = false;
        }

        private void btnAddColumns_Click(object sender, EventArgs e)
        {
            // The new combo copies the name combo's items at click time; choosing another table
            // later does not refresh it.
            cboOtherColumns = new ComboBox();
            foreach (object o in cboNameColumn.Items)
            {
                cboOtherColumns.Items.Add(o);
            }
            y = y + 30;
            cboOtherColumns.Location = new System.Drawing.Point(x, y);
            this.panel1.Controls.Add(cboOtherColumns);
            lstcbo.Add(cboOtherColumns);
        }

        private void btnRemoveColumn_Click(object sender, EventArgs e)
        {
            // Nothing happens when no extra combos exist; otherwise the last one is removed from
            // the panel, disposed and dropped from the list, and y steps back so the next add
            // reuses its slot.
            if (lstcbo.Count > 0)
            {
                this.panel1.Controls.Remove(lstcbo[lstcbo.Count - 1]);
                lstcbo[lstcbo.Count - 1].Dispose();
                lstcbo.RemoveAt(lstcbo.Count - 1);
                y = y - 30;
            }
        }

        private void frmAccessFileSelection_Load(object sender, EventArgs e)
        {  
            
        }

        protected override void Dispose(bool disposing)
        {
            // components is only disposed when disposing is true and it was created.
            if ( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer Generated Code
        /// <summary>
        /// Wires cboTableName's Enter and SelectedIndexChanged events, which drive both schema
        /// lookups; ControlBox is false, so the form is left only through its buttons.
        /// </summary>
        private void InitializeComponent()
		{
            this.gp = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.panel1 = new Ascend.Windows.Forms.GradientPanel();
            this.cboPhNumberColumn = new System.Windows.Forms.ComboBox();
            this.cboNameColumn = new System.Windows.Forms.ComboBox();
            this.cboTableName = new System.Windows.Forms.ComboBox();
            this.btnBack = new Ascend.Windows.Forms.GradientNavigationButton();
            this.btnCancel = new Ascend.Windows.Forms.GradientNavigationButton();
            this.btnRemoveColumn = new Ascend.Windows.Forms.GradientNavigationButton();
            this.btnAddColumns = new Ascend.Windows.Forms.GradientNavigationButton();
            this.btnOK = new Ascend.Windows.Forms.GradientNavigationButton();
            this.gradientCaption4 = new System.Windows.Forms.Label();
            this.gradientCaption3 = new System.Windows.Forms.Label();
            this.gradientCaption2 = new System.Windows.Forms.Label();
            this.opfledg = new System.Windows.Forms.OpenFileDialog();
            this.gp.SuspendLayout();
            this.SuspendLayout();
            // 
            // gp
            // 
            this.gp.BackColor = System.Drawing.Color.Transparent;
            this.gp.Controls.Add(this.label1);
            this.gp.Controls.Add(this.panel1);
            this.gp.Controls.Add(this.cboPhNumberColumn);
            this.gp.Controls.Add(this.cboNameColumn);
            this.gp.Controls.Add(this.cboTableName);
            this.gp.Controls.Add(this.btnBack);
            this.gp.Controls.Add(this.btnCancel);
            this.gp.Controls.Add(this.btnRemoveColumn);
            this.gp.Controls.Add(this.btnAddColumns);
            this.gp.Controls.Add(this.btnOK);
            this.gp.Controls.Add(this.gradientCaption4);
            this.gp.Controls.Add(this.gradientCaption3);
            this.gp.Controls.Add(this.gradientCaption2);
            this.gp.Location = new System.Drawing.Point(12, 12);
            this.gp.Name = "gp";
            this.gp.Size = new System.Drawing.Size(550, 309);
            this.gp.TabIndex = 0;
            this.gp.TabStop = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(209, 196);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(76, 13);
            this.label1.TabIndex = 13;
            this.label1.Text = "Other Columns";
            // 
            // panel1
            // 
            this.panel1.AutoScroll = true;
            this.panel1.Location = new System.Drawing.Point(303, 128);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(218, 151);
            this.panel1.TabIndex = 12;
            // 
            // cboPhNumberColumn
            // 
            this.cboPhNumberColumn.FormattingEnabled = true;
            this.cboPhNumberColumn.Location = new System.Drawing.Point(400, 82);
            this.cboPhNumberColumn.Name = "cboPhNumberColumn";
            this.cboPhNumberColumn.Size = new System.Drawing.Size(121, 21);
            this.cboPhNumberColumn.TabIndex = 11;
            this.cboPhNumberColumn.Text = "              ----";
            // 
            // cboNameColumn
            // 
            this.cboNameColumn.FormattingEnabled = true;
            this.cboNameColumn.Location = new System.Drawing.Point(118, 81);
            this.cboNameColumn.Name = "cboNameColumn";
            this.cboNameColumn.Size = new System.Drawing.Size(121, 21);
            this.cboNameColumn.TabIndex = 11;
            this.cboNameColumn.Text = "              ----";
            // 
            // cboTableName
            // 
            this.cboTableName.FormattingEnabled = true;
            this.cboTableName.Location = new System.Drawing.Point(221, 34);
            this.cboTableName.Name = "cboTableName";
            this.cboTableName.Size = new System.Drawing.Size(120, 21);
            this.cboTableName.TabIndex = 11;
            this.cboTableName.Text = "              ----";
            this.cboTableName.Enter += new System.EventHandler(this.cboTableName_Enter);
            this.cboTableName.SelectedIndexChanged += new System.EventHandler(this.cboTableName_SelectedIndexChanged);
            // 
            // btnBack
            // 
            this.btnBack.ActiveGradientHighColor = System.Drawing.Color.White;
            this.btnBack.ActiveGradientLowColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(159)))), ((int)(((byte)(255)))));
            this.btnBack.CornerRadius = new Ascend.CornerRadius(12);
            this.btnBack.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnBack.GradientHighColor = System.Drawing.Color.White;
            this.btnBack.GradientLowColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(159)))), ((int)(((byte)(255)))));
            this.btnBack.Location = new System.Drawing.Point(16, 186);
            this.btnBack.LowColorLuminance = 2F;
            this.btnBack.Name = "btnBack";
            this.btnBack.RenderMode = Ascend.Windows.Forms.RenderMode.Advanced;
            this.btnBack.Size = new System.Drawing.Size(116, 23);
            this.btnBack.StayActiveAfterClick = false;
            this.btnBack.TabIndex = 10;
            this.btnBack.Text = "Back";
            this.btnBack.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.ActiveGradientHighColor = System.Drawing.Color.White;
            this.btnCancel.ActiveGradientLowColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(159)))), ((int)(((byte)(255)))));
            this.btnCancel.CornerRadius = new Ascend.CornerRadius(12);
            this.btnCancel.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCancel.GradientHighColor = System.Drawing.Color.White;
            this.btnCancel.GradientLowColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(159)))), ((int)(((byte)(255)))));
            this.btnCancel.Location = new System.Drawing.Point(16, 157);
            this.btnCancel.LowColorLuminance = 2F;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.RenderMode = Ascend.Windows.Forms.RenderMode.Advanced;
            this.btnCancel.Size = new System.Drawing.Size(116, 23);
            this.btnCancel.StayActiveAfterClick = false;
            this.btnCancel.TabIndex = 10;
            this.btnCancel.Text = "Close";
            this.btnCancel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnRemoveColumn
            // 
            this.btnRemoveColumn.ActiveGradientHighColor = System.Drawing.Color.White;
            this.btnRemoveColumn.ActiveGradientLowColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(159)))), ((int)(((byte)(255)))));
            this.btnRemoveColumn.CornerRadius = new Ascend.CornerRadius(12);
            this.btnRemoveColumn.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnRemoveColumn.GradientHighColor = System.Drawing.Color.White;
            this.btnRemoveColumn.GradientLowColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(159)))), ((int)(((byte)(255)))));
            this.btnRemoveColumn.Location = new System.Drawing.Point(16, 244);
            this.btnRemoveColumn.LowColorLuminance = 2F;
            this.btnRemoveColumn.Name = "btnRemoveColumn";
            this.btnRemoveColumn.RenderMode = Ascend.Windows.Forms.RenderMode.Advanced;
            this.btnRemoveColumn.Size = new System.Drawing.Size(116, 23);
            this.btnRemoveColumn.StayActiveAfterClick = false;
            this.btnRemoveColumn.TabIndex = 10;
            this.btnRemoveColumn.Text = "Remove Column";
            this.btnRemoveColumn.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btnRemoveColumn.Click += new System.EventHandler(this.btnRemoveColumn_Click);
            // 
            // btnAddColumns
            // 
            this.btnAddColumns.ActiveGradientHighColor = System.Drawing.Color.White;
            this.btnAddColumns.ActiveGradientLowColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(159)))), ((int)(((byte)(255)))));
            this.btnAddColumns.CornerRadius = new Ascend.CornerRadius(12);
            this.btnAddColumns.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnAddColumns.GradientHighColor = System.Drawing.Color.White;
            this.btnAddColumns.GradientLowColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(159)))), ((int)(((byte)(255)))));
            this.btnAddColumns.Location = new System.Drawing.Point(16, 215);
            this.btnAddColumns.LowColorLuminance = 2F;
            this.btnAddColumns.Name = "btnAddColumns";
            this.btnAddColumns.RenderMode = Ascend.Windows.Forms.RenderMode.Advanced;
            this.btnAddColumns.Size = new System.Drawing.Size(116, 23);
            this.btnAddColumns.StayActiveAfterClick = false;
            this.btnAddColumns.TabIndex = 10;
            this.btnAddColumns.Text = "Add Column";
            this.btnAddColumns.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btnAddColumns.Click += new System.EventHandler(this.btnAddColumns_Click);
            // 
            // btnOK
            // 
            this.btnOK.ActiveGradientHighColor = System.Drawing.Color.White;
            this.btnOK.ActiveGradientLowColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(159)))), ((int)(((byte)(255)))));
            this.btnOK.CornerRadius = new Ascend.CornerRadius(12);
            this.btnOK.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnOK.GradientHighColor = System.Drawing.Color.White;
            this.btnOK.GradientLowColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(159)))), ((int)(((byte)(255)))));
            this.btnOK.Location = new System.Drawing.Point(16, 128);
            this.btnOK.LowColorLuminance = 2F;
            this.btnOK.Name = "btnOK";
            this.btnOK.RenderMode = Ascend.Windows.Forms.RenderMode.Advanced;
            this.btnOK.Size = new System.Drawing.Size(116, 23);
            this.btnOK.StayActiveAfterClick = false;
            this.btnOK.TabIndex = 10;
            this.btnOK.Text = "OK";
            this.btnOK.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // gradientCaption4
            // 
            this.gradientCaption4.AutoSize = true;
            this.gradientCaption4.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gradientCaption4.ForeColor = System.Drawing.Color.Black;
            this.gradientCaption4.Location = new System.Drawing.Point(317, 87);
            this.gradientCaption4.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.gradientCaption4.Name = "gradientCaption4";
            this.gradientCaption4.Size = new System.Drawing.Size(64, 16);
            this.gradientCaption4.TabIndex = 8;
            this.gradientCaption4.Text = "Mobile No";
            this.gradientCaption4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // gradientCaption3
            // 
            this.gradientCaption3.AutoSize = true;
            this.gradientCaption3.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gradientCaption3.ForeColor = System.Drawing.Color.Black;
            this.gradientCaption3.Location = new System.Drawing.Point(43, 83);
            this.gradientCaption3.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.gradientCaption3.Name = "gradientCaption3";
            this.gradientCaption3.Size = new System.Drawing.Size(41, 16);
            this.gradientCaption3.TabIndex = 8;
            this.gradientCaption3.Text = "Name";
            this.gradientCaption3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // gradientCaption2
            // 
            this.gradientCaption2.AutoSize = true;
            this.gradientCaption2.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gradientCaption2.ForeColor = System.Drawing.Color.Black;
            this.gradientCaption2.Location = new System.Drawing.Point(134, 35);
            this.gradientCaption2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.gradientCaption2.Name = "gradientCaption2";
            this.gradientCaption2.Size = new System.Drawing.Size(77, 16);
            this.gradientCaption2.TabIndex = 8;
            this.gradientCaption2.Text = "Table Name";
            this.gradientCaption2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // frmAccessFileSelection
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(617, 342);
            this.ControlBox = false;
            this.Controls.Add(this.gp);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAccessFileSelection";
            this.Text = "Import Wizard";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.frmAccessFileSelection_Paint);
            this.Activated += new System.EventHandler(this.frmAccessFileSelection_Activated);
            this.Load += new System.EventHandler(this.frmAccessFileSelection_Load);
            this.gp.ResumeLayout(false);
            this.gp.PerformLayout();
            this.ResumeLayout(false);

		}
        #endregion Designer Generated Code
    }
}
