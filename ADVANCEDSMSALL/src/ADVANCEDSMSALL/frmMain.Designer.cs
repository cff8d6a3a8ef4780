using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Ascend.Windows.Forms;
using FarsiLibrary.Win;

namespace ADVANCEDSMSALL
{
    partial class frmMain
    {
        /// <summary>
        /// Places a control in its parent; a width of 0 sizes it to its text.
        /// </summary>
        static T Put<T>(Control parent, T c, int x, int y, int w, int h, string text) where T : Control
        {
            c.Location = new Point(x, y);
            if (w > 0) c.Size = new Size(w, h); else c.AutoSize = true;
            if (text != null) c.Text = text;
            parent.Controls.Add(c);
            return c;
        }

        static Label Lbl(Control parent, Label c, int x, int y, string text) { return Put(parent, c, x, y + 3, 0, 0, text); }

        static GradientCaption Cap(Control parent, GradientCaption c, int w, string text) { return Put(parent, c, 0, 0, w, 22, text); }

        static DataGridView Grid(Control parent, DataGridView c, int x, int y, int w, int h, bool readOnly)
        {
            Put(parent, c, x, y, w, h, null);
            c.ReadOnly = readOnly;
            c.BackgroundColor = SystemColors.Window;
            c.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            c.RowHeadersWidth = 24;
            return c;
        }

        static TextBox Multi(Control parent, TextBox c, int x, int y, int w, int h)
        {
            c.Multiline = true;
            c.ScrollBars = ScrollBars.Vertical;
            return Put(parent, c, x, y, w, h, null);
        }

        static ToolStrip Strip(Control parent, ToolStrip c, int y, int w, params ToolStripItem[] items)
        {
            c.Dock = DockStyle.None;
            c.GripStyle = ToolStripGripStyle.Hidden;
            c.Font = Control.DefaultFont;
            c.Items.AddRange(items);
            return Put(parent, c, 0, y, w, 25, null);
        }

        static ToolStripButton TsBtn(ToolStripButton b, string text) { b.Text = text; b.DisplayStyle = ToolStripItemDisplayStyle.Text; return b; }

        static DateTimePicker Date(Control parent, DateTimePicker c, int x, int y, int w, bool time)
        {
            c.Format = time ? DateTimePickerFormat.Time : DateTimePickerFormat.Short;
            c.ShowUpDown = time;
            return Put(parent, c, x, y, w, 21, null);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.SuspendLayout();

            Put(this, panel1 = new Panel(), 0, 0, 1200, 740, null).Dock = DockStyle.Fill;
            Put(panel1, tabstripreplymessages = new FATabStrip(), 0, 0, 1200, 740, null).Dock = DockStyle.Fill;
            tabstripreplymessages.TabPages.AddRange(new TabPage[] {
                faTabStripItem1 = new FATabStripItem { Title = "Sending" },
                faTabStripItem6 = new FATabStripItem { Title = "States / Generator" },
                faTabStripItem2 = new FATabStripItem { Title = "Scheduler" },
                faTabStripItem3 = new FATabStripItem { Title = "Log" },
                faTabStripItem4 = new FATabStripItem { Title = "Backup" } });

            // Sending: connection
            FATabStripItem tab = faTabStripItem1;
            Put(tab, panel2 = new Panel(), 5, 5, 695, 84, null);
            Cap(panel2, label5 = new GradientCaption(), 695, "Connection");
            Lbl(panel2, label1 = new Label(), 8, 30, "Port");
            Put(panel2, cmbPort = new ComboBox(), 45, 29, 110, 21, null);
            Put(panel2, btnConnect = new Button(), 165, 28, 85, 24, "Connect");
            Put(panel2, btnDisconnect = new Button(), 255, 28, 85, 24, "Disconnect").Enabled = false;
            Put(panel2, btnrefreshconnection = new Button(), 345, 28, 130, 24, "Refresh Connection");
            Put(panel2, pbar = new ProgressBar(), 485, 31, 200, 18, null).Style = ProgressBarStyle.Marquee;
            pbar.Visible = false;
            Put(panel2, lblErrorMsg = new GradientCaption(), 0, 58, 695, 24, "");
            lblErrorMsg.GradientLowColor = Color.FromArgb(255, 224, 160);
            lblErrorMsg.ForeColor = Color.DarkRed;

            // Sending: address list and message
            Put(tab, panel3 = new Panel(), 5, 92, 695, 370, null);
            Grid(panel3, dgvAddressList = new DataGridView(), 0, 0, 340, 345, false);
            dgvAddressList.Columns.AddRange(new DataGridViewColumn[] {
                PersonName = new DataGridViewTextBoxColumn { Name = "PersonName", HeaderText = "Name" },
                MobileNo = new DataGridViewTextBoxColumn { Name = "MobileNo", HeaderText = "Mobile No" } });
            Lbl(panel3, lblRowsCount = new Label(), 0, 348, "Rows : 0");
            Lbl(panel3, label12 = new Label(), 350, 3, "Group");
            Put(panel3, cmbgroups = new ComboBox(), 415, 2, 175, 21, null);
            Put(panel3, btnGroup = new Button(), 595, 1, 100, 24, "Groups...");
            Lbl(panel3, label11 = new Label(), 350, 31, "Template");
            Put(panel3, cmbMessages = new ComboBox(), 415, 30, 175, 21, null).DropDownStyle = ComboBoxStyle.DropDownList;
            Put(panel3, btnSMSStorage = new Button(), 595, 29, 100, 24, "Templates...");
            Put(panel3, label3 = new GradientCaption(), 350, 58, 345, 22, "Message");
            Multi(panel3, txtMessage = new TextBox(), 350, 80, 345, 150);
            Lbl(panel3, lblSymbol = new Label(), 350, 238, "Symbol");
            Put(panel3, cmbboxSpecialCharacter = new ComboBox(), 400, 237, 55, 21, null).DropDownStyle = ComboBoxStyle.DropDownList;
            cmbboxSpecialCharacter.Items.AddRange(new object[] { "@", "#", "$", "%", "&", "*", "+", "-", "=", "/", "\\", "!", "?", ":", ";", "(", ")", "[", "]", "{", "}", "<", ">", "~", "^", "|", "_" });
            Put(panel3, chkEnableCommonMsg = new CheckBox(), 465, 238, 140, 20, "Common Message").Enabled = false;
            Lbl(panel3, lblCount = new Label(), 615, 238, "Count:");
            Put(panel3, btnSend = new Button(), 350, 266, 82, 26, "Send").Enabled = false;
            Put(panel3, btnStop = new Button(), 437, 266, 82, 26, "Stop").Enabled = false;
            Put(panel3, btnPause = new Button(), 524, 266, 82, 26, "Pause").Enabled = false;
            Put(panel3, btnResume = new Button(), 611, 266, 84, 26, "Resume").Enabled = false;
            Put(panel3, btnImport = new Button(), 350, 297, 82, 26, "Import");
            Put(panel3, btnExport = new Button(), 437, 297, 82, 26, "Export");
            Put(panel3, btnDelete = new Button(), 524, 297, 82, 26, "Delete Rows");
            Put(panel3, btnClear = new Button(), 611, 297, 84, 26, "Clear");
            Put(panel3, btnRevDuplicates = new Button(), 350, 328, 169, 26, "Remove Duplicates");

            // Sending: sent report (the date pickers and buttons are added by addingdatetimepickerforsendingsms)
            Put(tab, panel6 = new Panel(), 5, 465, 695, 230, null);
            Strip(panel6, toolStrip2 = new ToolStrip(), 0, 695, new ToolStripLabel("Sent SMS Report"));
            Strip(panel6, tsSendingSMS = new ToolStrip(), 25, 695);
            Grid(panel6, dgvReport = new DataGridView(), 0, 50, 695, 180, true);

            // Sending: blocked numbers
            Put(tab, panel4 = new Panel(), 705, 5, 235, 200, null);
            Cap(panel4, label6 = new GradientCaption(), 235, "Blocked Numbers");
            Lbl(panel4, label2 = new Label(), 3, 28, "Mobile No");
            Put(panel4, txtMobileNo = new TextBox(), 70, 27, 160, 20, null).MaxLength = 10;
            Put(panel4, btnAdd = new Button(), 70, 51, 75, 24, "Add");
            Put(panel4, btnRemove = new Button(), 155, 51, 75, 24, "Remove");
            Put(panel4, btnRemoveDuplicatesforsendingsms = new ListBox(), 3, 80, 227, 118, null).SelectionMode = SelectionMode.MultiExtended;

            // Sending: one SMS
            Put(tab, panel8 = new Panel(), 945, 5, 240, 200, null);
            Cap(panel8, gradientCaption1 = new GradientCaption(), 240, "Send Single SMS");
            Lbl(panel8, lblmobilenosingle = new Label(), 3, 28, "Mobile No");
            Put(panel8, txtmobilenosingle = new TextBox(), 70, 27, 165, 20, null).MaxLength = 13;
            Multi(panel8, txtmsgSingle = new TextBox(), 3, 52, 232, 115);
            Put(panel8, btnSendSingle = new Button(), 3, 172, 112, 24, "Send");
            Put(panel8, btnClearSingle = new Button(), 123, 172, 112, 24, "Clear");

            // Sending: status
            Put(tab, statuspanel = new Panel(), 705, 210, 480, 130, null);
            Cap(statuspanel, label4 = new GradientCaption(), 480, "Status");
            Multi(statuspanel, txtStatus = new TextBox(), 0, 22, 480, 82).ReadOnly = true;
            Put(statuspanel, panel7 = new Panel(), 0, 106, 480, 22, null);
            Lbl(panel7, lblSentMsg = new Label(), 5, 0, "Sent: ");
            Lbl(panel7, lblFailedMsg = new Label(), 120, 0, "Failed: ");
            Lbl(panel7, lblPending = new Label(), 240, 0, "Pending: ");
            Lbl(panel7, lblSending = new Label(), 360, 0, "Sending: ");

            // Sending: pending list
            Put(tab, panel5 = new Panel(), 705, 345, 480, 350, null);
            Cap(panel5, label7 = new GradientCaption(), 480, "Pending List");
            Grid(panel5, DGVPendingGroupName = new DataGridView(), 0, 22, 480, 220, true);
            Lbl(panel5, lblRowsPending = new Label(), 3, 248, "Rows : 0");
            Put(panel5, btnExportPending = new Button(), 355, 246, 125, 24, "Export Pending");
            Put(panel5, gradientPanel13 = new Panel(), 0, 276, 480, 70, null);
            Cap(gradientPanel13, gradientCaption10 = new GradientCaption(), 480, "Load Pending Into Address List (Date-wise)");
            Lbl(gradientPanel13, label14 = new Label(), 3, 32, "From");
            Date(gradientPanel13, dtpfromdateforpending = new DateTimePicker(), 40, 31, 115, false);
            Lbl(gradientPanel13, label13 = new Label(), 165, 32, "To");
            Date(gradientPanel13, dtpTodateforPending = new DateTimePicker(), 190, 31, 115, false);
            Put(gradientPanel13, btnPendingList = new Button(), 315, 30, 165, 24, "Add To Address List");

            // States / Generator: states
            tab = faTabStripItem6;
            Put(tab, panel16 = new Panel(), 5, 5, 380, 690, null);
            Cap(panel16, gradientCaption19 = new GradientCaption(), 380, "States");
            Strip(panel16, toolStrip1 = new ToolStrip(), 22, 380, TsBtn(btnAddingStates = new ToolStripButton(), "Add"),
                TsBtn(btnUpdatingStates = new ToolStripButton(), "Update"), TsBtn(btnClearStates = new ToolStripButton(), "Clear"));
            btnUpdatingStates.Enabled = false;
            Lbl(panel16, label45 = new Label(), 5, 55, "State Name");
            Put(panel16, txtStateName = new TextBox(), 90, 55, 200, 20, null);
            Grid(panel16, dgvStates = new DataGridView(), 0, 85, 380, 605, true);

            // States / Generator: providers
            Put(tab, panel15 = new Panel(), 390, 5, 420, 690, null);
            Cap(panel15, gradientCaption17 = new GradientCaption(), 420, "Providers and Starting Numbers");
            Strip(panel15, toolStrip3 = new ToolStrip(), 22, 420, TsBtn(btnAddforProvider = new ToolStripButton(), "Add"),
                TsBtn(btnUpdateforProvider = new ToolStripButton(), "Update"), TsBtn(btnclearforProvider = new ToolStripButton(), "Clear"));
            btnUpdateforProvider.Enabled = false;
            Lbl(panel15, label39 = new Label(), 5, 55, "State");
            Put(panel15, cmbstateforProvider = new ComboBox(), 100, 55, 180, 21, null).DropDownStyle = ComboBoxStyle.DropDownList;
            Lbl(panel15, label40 = new Label(), 5, 82, "Provider");
            Put(panel15, cmbProvider = new ComboBox(), 100, 82, 180, 21, null);
            Lbl(panel15, label41 = new Label(), 5, 109, "Starting No");
            Put(panel15, txtStartingNo = new TextBox(), 100, 109, 180, 20, null).MaxLength = 6;
            Grid(panel15, dgvStatesandProvider = new DataGridView(), 0, 140, 420, 550, true);

            // States / Generator: number generator
            Put(tab, panel14 = new Panel(), 815, 5, 370, 690, null);
            Cap(panel14, gradientCaption15 = new GradientCaption(), 370, "Number Generator");
            Lbl(panel14, label37 = new Label(), 5, 30, "Country Code");
            Put(panel14, cboGenContCode = new ComboBox(), 110, 30, 80, 21, "91").Items.Add("91");
            Lbl(panel14, label29 = new Label(), 5, 57, "State");
            Put(panel14, cbostate = new ComboBox(), 110, 57, 160, 21, null).DropDownStyle = ComboBoxStyle.DropDownList;
            Lbl(panel14, label28 = new Label(), 5, 84, "Provider");
            Put(panel14, cboprovider = new ComboBox(), 110, 84, 160, 21, null).DropDownStyle = ComboBoxStyle.DropDownList;
            Lbl(panel14, label30 = new Label(), 5, 111, "Starting No");
            Put(panel14, cbostartingno = new ComboBox(), 110, 111, 160, 21, null).DropDownStyle = ComboBoxStyle.DropDownList;
            Lbl(panel14, lblmobno = new Label(), 5, 138, "Six Digits");
            Put(panel14, txtmobno = new TextBox(), 110, 138, 160, 20, null).MaxLength = 6;
            Lbl(panel14, label31 = new Label(), 5, 165, "Step By");
            Put(panel14, nmrByNo = new NumericUpDown(), 110, 165, 80, 20, null).Maximum = 999999;
            Lbl(panel14, label35 = new Label(), 5, 192, "Operator");
            Put(panel14, cboOperator = new ComboBox(), 110, 192, 160, 21, null).DropDownStyle = ComboBoxStyle.DropDownList;
            cboOperator.Items.AddRange(new object[] { "Increment", "Decrement" });
            cboOperator.SelectedIndex = 0;
            Lbl(panel14, label36 = new Label(), 5, 219, "How Many");
            Put(panel14, nmrNoofNos = new NumericUpDown(), 110, 219, 80, 20, null).Maximum = 100000;
            nmrNoofNos.Minimum = 1;
            Put(panel14, chkADDwithExist = new CheckBox(), 110, 245, 200, 20, "Add To Existing Numbers");
            Put(panel14, btnGenerate = new Button(), 110, 270, 90, 26, "Generate");
            Put(panel14, btnClearGenerate = new Button(), 210, 270, 90, 26, "Clear");
            Put(panel14, lstGenPhNos = new ListBox(), 5, 305, 360, 290, null);
            Lbl(panel14, label32 = new Label(), 5, 600, "Numbers:");
            Lbl(panel14, lblNoCount = new Label(), 70, 600, "0");
            Put(panel14, btnAddToList = new Button(), 215, 598, 150, 26, "Add To Address List");
            Lbl(panel14, label27 = new Label(), 5, 635, "Group");
            Put(panel14, cmbGroupname = new ComboBox(), 60, 635, 150, 21, null);
            Put(panel14, btnSave = new Button(), 215, 633, 150, 26, "Save To Group");

            // Scheduler: schedule window
            tab = faTabStripItem2;
            Put(tab, gradientPanel6 = new Panel(), 5, 5, 700, 90, null);
            Cap(gradientPanel6, gradientCaption5 = new GradientCaption(), 700, "Schedule");
            Lbl(gradientPanel6, label9 = new Label(), 5, 30, "Scheduler Name");
            Put(gradientPanel6, txtScheduledName = new TextBox(), 110, 30, 230, 20, null);
            Lbl(gradientPanel6, label8 = new Label(), 5, 60, "From");
            Date(gradientPanel6, dtpScheduledFromDate = new DateTimePicker(), 110, 60, 110, false);
            Date(gradientPanel6, dtpScheduledFromTime = new DateTimePicker(), 225, 60, 100, true);
            Lbl(gradientPanel6, label10 = new Label(), 345, 60, "To");
            Date(gradientPanel6, dtpScheduledToDate = new DateTimePicker(), 375, 60, 110, false);
            Date(gradientPanel6, dtpScheduledToTime = new DateTimePicker(), 490, 60, 100, true);

            // Scheduler: numbers and message
            Put(tab, gradientPanel8 = new Panel(), 5, 100, 700, 375, null);
            Grid(gradientPanel8, dgvSchedulerMobileNos = new DataGridView(), 0, 0, 340, 345, false);
            dgvSchedulerMobileNos.Columns.AddRange(new DataGridViewColumn[] {
                SchedulerName = new DataGridViewTextBoxColumn { Name = "SchedulerName", HeaderText = "Name" },
                SchedulerMobileNo = new DataGridViewTextBoxColumn { Name = "SchedulerMobileNo", HeaderText = "Mobile No" } });
            Lbl(gradientPanel8, lblrows = new Label(), 0, 348, "Rows :");
            Lbl(gradientPanel8, label23 = new Label(), 350, 3, "Group");
            Put(gradientPanel8, cmbSchedulerGroupNames = new ComboBox(), 415, 2, 175, 21, null);
            Put(gradientPanel8, button6 = new Button(), 595, 1, 105, 24, "Groups...");
            Lbl(gradientPanel8, label24 = new Label(), 350, 31, "Template");
            Put(gradientPanel8, cmbSchedulerMessages = new ComboBox(), 415, 30, 175, 21, null).DropDownStyle = ComboBoxStyle.DropDownList;
            Put(gradientPanel8, btnschedulersmsstorage = new Button(), 595, 29, 105, 24, "Templates...");
            Put(gradientPanel8, gradientCaption3 = new GradientCaption(), 350, 58, 350, 22, "Message");
            Multi(gradientPanel8, txtSchedulerMessage = new TextBox(), 350, 80, 350, 150);
            Lbl(gradientPanel8, lblSchedulerCount = new Label(), 350, 236, "Count:");
            Put(gradientPanel8, btnSaveSchedulerSettings = new Button(), 350, 262, 169, 26, "Save Schedule");
            Put(gradientPanel8, btnSchedulerImport = new Button(), 350, 293, 82, 26, "Import");
            Put(gradientPanel8, btnSchedulerExport = new Button(), 437, 293, 82, 26, "Export");
            Put(gradientPanel8, btnSchedulerDelete = new Button(), 524, 293, 82, 26, "Delete Rows");
            Put(gradientPanel8, btnSchedulerClear = new Button(), 611, 293, 89, 26, "Clear");
            Put(gradientPanel8, btnRemoveDuplicates = new Button(), 350, 324, 169, 26, "Remove Duplicates");
            Put(tab, lblSchedulererrormsg = new GradientCaption(), 5, 478, 700, 24, "");
            lblSchedulererrormsg.GradientLowColor = Color.FromArgb(255, 224, 160);
            lblSchedulererrormsg.ForeColor = Color.DarkRed;

            // Scheduler: report (the date pickers and buttons are added by addingdatetimepickerforScheduler)
            Put(tab, lblScheduledErrorMsg = new Panel(), 5, 505, 700, 190, null);
            // A panel shows no text: the messages the handlers give lblScheduledErrorMsg are shown
            // in the scheduler's message strip above.
            lblScheduledErrorMsg.TextChanged += delegate { lblSchedulererrormsg.Text = lblScheduledErrorMsg.Text; };
            Strip(lblScheduledErrorMsg, tsScheduler = new ToolStrip(), 0, 700);
            Grid(lblScheduledErrorMsg, dgvSchedulerReport = new DataGridView(), 0, 25, 700, 165, true);

            // Scheduler: blocked numbers
            Put(tab, gradientPanel17 = new Panel(), 710, 5, 475, 200, null);
            Cap(gradientPanel17, gradientCaption2 = new GradientCaption(), 475, "Scheduler Blocked Numbers");
            Lbl(gradientPanel17, label22 = new Label(), 3, 28, "Mobile No");
            Put(gradientPanel17, txtSchedulerMobileNo = new TextBox(), 70, 27, 160, 20, null).MaxLength = 10;
            Put(gradientPanel17, btnAddSchedulerMobileNo = new Button(), 240, 26, 75, 24, "Add");
            Put(gradientPanel17, btnRemoveSchedulerMobileNo = new Button(), 320, 26, 75, 24, "Remove");
            Put(gradientPanel17, lstSchedulerBlockedNumbers = new ListBox(), 3, 55, 469, 143, null).SelectionMode = SelectionMode.MultiExtended;

            // Scheduler: pending list
            Put(tab, gradientPanel11 = new Panel(), 710, 210, 475, 485, null);
            Cap(gradientPanel11, gradientCaption14 = new GradientCaption(), 475, "Scheduler Pending List");
            Grid(gradientPanel11, dgvSchedulerPending = new DataGridView(), 0, 22, 475, 270, true);
            Put(gradientPanel11, gradientPanel16 = new Panel(), 0, 300, 475, 85, null);
            Cap(gradientPanel16, gradientCaption13 = new GradientCaption(), 475, "Load Pending Date-wise");
            Lbl(gradientPanel16, label18 = new Label(), 3, 30, "From");
            Date(gradientPanel16, dtpSchedulerFromDate = new DateTimePicker(), 40, 30, 115, false);
            Lbl(gradientPanel16, label19 = new Label(), 165, 30, "To");
            Date(gradientPanel16, dtpSchedulerTodate = new DateTimePicker(), 190, 30, 115, false);
            Put(gradientPanel16, btnAddSchedulerPendingDateWise = new Button(), 315, 29, 155, 24, "Load Into Scheduler");
            Put(gradientPanel11, gradientPanel15 = new Panel(), 0, 390, 475, 85, null);
            Cap(gradientPanel15, gradientCaption12 = new GradientCaption(), 475, "Load Pending Group-wise");
            Lbl(gradientPanel15, label17 = new Label(), 3, 30, "Group");
            Put(gradientPanel15, cmbSchedulerGroupNameforPendingList = new ComboBox(), 50, 30, 255, 21, null);
            Put(gradientPanel15, btnAddSchedulerPendingGroupWise = new Button(), 315, 29, 155, 24, "Load Into Scheduler");

            // Log
            tab = faTabStripItem3;
            Put(tab, gboxlogdate = new GroupBox(), 5, 5, 430, 55, "View Log");
            Lbl(gboxlogdate, label15 = new Label(), 10, 22, "From");
            Date(gboxlogdate, dtpfromdateforlogtable = new DateTimePicker(), 50, 22, 150, false);
            Lbl(gboxlogdate, label20 = new Label(), 215, 22, "To");
            Date(gboxlogdate, dtptodateforlogtable = new DateTimePicker(), 245, 22, 150, false);
            Put(tab, gboxviewLatestSentSMS = new GroupBox(), 440, 5, 230, 55, "Latest Sent SMS");
            Put(gboxviewLatestSentSMS, btnviewLatestSentsms = new Button(), 10, 20, 210, 26, "View Latest Sent SMS");
            Put(tab, btnClearLog = new Button(), 680, 25, 120, 26, "Clear Log");
            Put(tab, gboxclearlog = new GroupBox(), 5, 65, 670, 55, "Clear Log");
            Lbl(gboxclearlog, label21 = new Label(), 10, 22, "From");
            Date(gboxclearlog, dtpkrfromdatelog = new DateTimePicker(), 50, 22, 150, false);
            Lbl(gboxclearlog, label16 = new Label(), 215, 22, "To");
            Date(gboxclearlog, dtpkrtodatelog = new DateTimePicker(), 245, 22, 150, false);
            Put(gboxclearlog, btnRemoveLog = new Button(), 410, 20, 120, 26, "Remove");
            Put(gboxclearlog, btnCancelLogClear = new Button(), 540, 20, 120, 26, "Cancel");
            Grid(tab, dgvlogdetails = new DataGridView(), 5, 125, 1180, 545, true);
            Lbl(tab, lblRowslatestsent = new Label(), 5, 673, "Rows :");

            // Backup
            tab = faTabStripItem4;
            Put(tab, panel13 = new Panel(), 5, 5, 800, 520, null);
            Cap(panel13, gradientCaption4 = new GradientCaption(), 800, "Backup and Restore");
            Lbl(panel13, label79 = new Label(), 5, 35, "Backup Folder");
            Put(panel13, txtlocation = new TextBox(), 110, 35, 400, 20, null);
            Put(panel13, btnBackupbrowse = new Button(), 520, 33, 120, 26, "Browse...");
            Put(panel13, chkstaticpath = new CheckBox(), 110, 62, 300, 20, "Use This Folder Every Time");
            Put(panel13, btnbackup = new Button(), 520, 62, 120, 26, "Backup Now");
            Lbl(panel13, label76 = new Label(), 5, 95, "The database server writes the backup file into the chosen folder.");
            Lbl(panel13, label99 = new Label(), 5, 118, "Backup files in the folder:");
            Put(panel13, dgvFileList = new DataGridView(), 5, 140, 790, 320, null).AllowUserToAddRows = false;
            dgvFileList.BackgroundColor = SystemColors.Window;
            dgvFileList.RowHeadersVisible = false;
            dgvFileList.Columns.AddRange(new DataGridViewColumn[] {
                srno = new DataGridViewTextBoxColumn { Name = "srno", HeaderText = "Sr. No", Width = 60, ReadOnly = true },
                fileName = new DataGridViewTextBoxColumn { Name = "fileName", HeaderText = "File Name", AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill, ReadOnly = true },
                restore = new DataGridViewButtonColumn { Name = "restore", HeaderText = "Restore", Text = "Restore", UseColumnTextForButtonValue = true, Width = 90 } });
            Lbl(panel13, label97 = new Label(), 5, 468, "Restore replaces the current data with the chosen file;");
            Lbl(panel13, label111 = new Label(), 5, 488, "the program then closes and must be started again.");

            // Dialogs, timers, workers, tray icon
            bgwconnect = new BackgroundWorker();
            workerforsmssending = new BackgroundWorker { WorkerSupportsCancellation = true };
            CommonSMSSending = new BackgroundWorker();
            workerforStates = new BackgroundWorker();
            workerforstatesandProviders = new BackgroundWorker();
            workerforScheduledMessages = new BackgroundWorker();
            saveFileDialog1 = new SaveFileDialog();
            openFileDialog1 = new OpenFileDialog();
            folderBrowserDialog1 = new FolderBrowserDialog();
            CMSforColumns = new ContextMenuStrip(components);
            timer1 = new System.Windows.Forms.Timer(components) { Interval = 1000, Enabled = true };
            timer2 = new System.Windows.Forms.Timer(components);
            notifyIcon1 = new NotifyIcon(components) { Icon = SystemIcons.Information, Text = "Advanced SMS All", Visible = true };

            // Events
            this.Load += frmMain_Load;
            faTabStripItem1.Changed += faTabStripItem1_Changed;
            faTabStripItem6.Enter += faTabStripItem6_Enter;
            bgwconnect.DoWork += bgwconnect_DoWork;
            bgwconnect.RunWorkerCompleted += bgwconnect_RunWorkerCompleted;
            workerforStates.DoWork += workerforStates_DoWork;
            workerforStates.RunWorkerCompleted += workerforStates_RunWorkerCompleted;
            workerforstatesandProviders.DoWork += workerforstatesandProviders_DoWork;
            workerforstatesandProviders.RunWorkerCompleted += workerforstatesandProviders_RunWorkerCompleted;
            workerforsmssending.DoWork += workerforsmssending_DoWork;
            CommonSMSSending.DoWork += CommonSMSSending_DoWork;
            workerforScheduledMessages.DoWork += workerforScheduledMessages_DoWork;
            workerforScheduledMessages.RunWorkerCompleted += workerforScheduledMessages_RunWorkerCompleted;
            timer1.Tick += timer1_Tick;
            btnConnect.Click += btnConnect_Click;
            btnDisconnect.Click += btnDisconnect_Click;
            btnrefreshconnection.Click += btnrefreshconnection_Click;
            dgvAddressList.CellValidating += dgvAddressList_CellValidating;
            dgvAddressList.EditingControlShowing += dgvAddressList_EditingControlShowing;
            dgvAddressList.KeyDown += dgvAddressList_KeyDown;
            dgvAddressList.RowStateChanged += dgvAddressList_RowStateChanged;
            dgvAddressList.RowsRemoved += dgvAddressList_RowsRemoved;
            txtStatus.TextChanged += txtStatus_TextChanged;
            cmbboxSpecialCharacter.SelectedIndexChanged += cmbboxSpecialCharacter_SelectedIndexChanged;
            cmbgroups.SelectedIndexChanged += cmbgroups_SelectedIndexChanged;
            btnGroup.Click += btnGroup_Click;
            cmbMessages.SelectedIndexChanged += cmbMessages_SelectedIndexChanged;
            btnSMSStorage.Click += btnSMSStorage_Click;
            btnSend.Click += btnSend_Click;
            txtMessage.TextChanged += txtMessage_TextChanged;
            btnStop.Click += btnStop_Click;
            btnPause.Click += btnPause_Click;
            btnResume.Click += btnResume_Click;
            btnImport.Click += btnImport_Click;
            btnExport.Click += btnExport_Click;
            btnDelete.Click += btnDelete_Click;
            btnClear.Click += btnClear_Click;
            btnRevDuplicates.Click += btnRevDuplicates_Click;
            btnSendSingle.Click += btnSendSingle_Click;
            btnClearSingle.Click += btnClearSingle_Click;
            txtmobilenosingle.KeyPress += txtmobilenosingle_KeyPress;
            DGVPendingGroupName.RowStateChanged += DGVPendingGroupName_RowStateChanged;
            btnExportPending.Click += btnExportPending_Click;
            btnPendingList.Click += btnPendingList_Click;
            btnAdd.Click += btnAdd_Click;
            btnRemove.Click += btnRemove_Click;
            btnAddingStates.Click += btnAddingStates_Click;
            btnUpdatingStates.Click += btnUpdatingStates_Click;
            btnClearStates.Click += btnClearStates_Click;
            dgvStates.CellClick += dgvStates_CellClick;
            btnAddforProvider.Click += btnAddforProvider_Click;
            btnUpdateforProvider.Click += btnUpdateforProvider_Click;
            btnclearforProvider.Click += btnclearforProvider_Click;
            txtStartingNo.KeyPress += txtStartingNo_KeyPress;
            dgvStatesandProvider.CellClick += dgvStatesandProvider_CellClick;
            cbostate.SelectedIndexChanged += cbostate_SelectedIndexChanged;
            cboprovider.SelectedIndexChanged += cboprovider_SelectedIndexChanged;
            txtmobno.KeyPress += txtmobno_KeyPress;
            btnGenerate.Click += btnGenerate_Click;
            btnClearGenerate.Click += btnClearGenerate_Click;
            btnAddToList.Click += btnAddToList_Click;
            btnSave.Click += btnSave_Click;
            dgvSchedulerMobileNos.RowStateChanged += dgvSchedulerMobileNos_RowStateChanged;
            cmbSchedulerGroupNames.SelectedIndexChanged += cmbSchedulerGroupNames_SelectedIndexChanged;
            button6.Click += button6_Click;
            cmbSchedulerMessages.SelectedIndexChanged += cmbSchedulerMessages_SelectedIndexChanged;
            btnschedulersmsstorage.Click += btnschedulersmsstorage_Click;
            txtSchedulerMessage.TextChanged += txtSchedulerMessage_TextChanged;
            btnSaveSchedulerSettings.Click += btnSaveSchedulerSettings_Click;
            btnSchedulerImport.Click += btnSchedulerImport_Click;
            btnSchedulerExport.Click += btnSchedulerExport_Click;
            btnSchedulerDelete.Click += btnSchedulerDelete_Click;
            btnSchedulerClear.Click += btnSchedulerClear_Click;
            btnRemoveDuplicates.Click += btnRemoveDuplicates_Click;
            btnAddSchedulerMobileNo.Click += btnAddSchedulerMobileNo_Click;
            btnRemoveSchedulerMobileNo.Click += btnRemoveSchedulerMobileNo_Click;
            btnAddSchedulerPendingDateWise.Click += btnAddSchedulerPendingDateWise_Click;
            btnAddSchedulerPendingGroupWise.Click += btnAddSchedulerPendingGroupWise_Click;
            dtptodateforlogtable.ValueChanged += dtptodateforlogtable_ValueChanged;
            dtptodateforlogtable.MouseLeave += dtptodateforlogtable_MouseLeave;
            btnviewLatestSentsms.Click += btnviewLatestSentsms_Click;
            btnClearLog.Click += btnClearLog_Click;
            btnRemoveLog.Click += btnRemoveLog_Click;
            btnCancelLogClear.Click += btnCancelLogClear_Click;
            gboxclearlog.Enter += gboxclearlog_Enter;
            dgvlogdetails.RowStateChanged += dgvlogdetails_RowStateChanged;
            btnBackupbrowse.Click += btnBackupbrowse_Click;
            btnbackup.Click += btnbackup_Click;
            dgvFileList.CellClick += dgvFileList_CellClick;

            // Mono only: a bound grid regenerates its columns when its handle is first made, which
            // drops the hidden columns and header texts set while its tab was not yet shown.
            foreach (DataGridView grid in new DataGridView[] { dgvStates, dgvStatesandProvider, dgvSchedulerMobileNos, dgvSchedulerPending, dgvSchedulerReport, dgvlogdetails })
            {
                IntPtr handle = grid.Handle;
            }

            this.ClientSize = new Size(1200, 740);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Advanced SMS All";
            this.ResumeLayout(false);
        }
    }
}
