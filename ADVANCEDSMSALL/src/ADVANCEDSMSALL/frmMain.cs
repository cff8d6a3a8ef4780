/*
 * Drives a phone or modem on a serial port through the SMS library's CService and keeps the form's
 * controls in step with it. btnConnect_Click stores the port and starts a 30-second timeout timer,
 * a background worker that builds and connects the service, and timer2. The device events set
 * IsConnected and write fixed texts into lblErrorMsg. Each timer1 tick reads those texts to switch
 * the buttons and rebuild the queue tables, then starts the sending workers. MessageProcessed
 * records each delivery result and leaves text in sendReport, which the next tick prints and
 * clears.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO.Ports;
using System.Threading;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;
using FarsiLibrary.Win;
using SMS_Library;

namespace ADVANCEDSMSALL
{
    public partial class frmMain : Form
    {
        #region Variables
        /// <summary>
        /// Created anew by connectmobile on every connect and used by btnDisconnect_Click; it stays
        /// null until the first connect, so a disconnect before then throws inside that click's try
        /// and is only logged.
        /// </summary>
        CService srv = null;
        /// <summary>
        /// Set from cmbPort by btnConnect_Click and cleared when no port is chosen. connectmobile
        /// hands this field, not its own argument, to the CService constructor.
        /// </summary>
        private string strportname = "";
        private SerialPort port = null;
        PendingList objpending = new PendingList();
        BlockedList objblocked = new BlockedList();
        SMSReport objreport = new SMSReport();
        DataTable dtsendingList = new DataTable();
        /// <summary>
        /// Only Sent, Failed and the flags read in timer1_Tick are used by the code here.
        /// finishedstatus, progressbarstatus and sendmessage are read and reset only by
        /// timer1_Tick.
        /// </summary>
        int noofmessagessent = 0, nofofitems = 0;
        bool finishedstatus = false;
        bool beforesendingsms = false;
        bool status = false;
        int Pending = 0;
        string sendmessage = "";
        bool sendbuttonstatus = false;
        int startindex = 0;
        bool cancelvalidatecell = true;
        DateTimePicker fromdate = new DateTimePicker();
        DateTimePicker todate = new DateTimePicker();
        /// <summary>
        /// Written by the DeviceConnected and DeviceDisconnected handlers and read by timer1_Tick.
        /// The sending workers are started only while it is true.
        /// </summary>
        bool IsConnected = false;
        DataTable dtsmsstorage = new DataTable();
        SMSStorage objstorage = new SMSStorage();
        bool isload = false;
        DataTable dtGroupdetails = new DataTable();
        DataTable dtgroups = new DataTable();
        Groups objgroup = new Groups();
        DataTable dtpendinglist = new DataTable();
        /// <summary>
        /// Rebuilt with seven columns each time timer1_Tick first sees a connection, and replaced
        /// by an empty, column-less table when it sees a disconnect.
        /// </summary>
        DataTable dtresultTableforSMSSending = new DataTable();
        List<COutgoingMessage> outmsg = new List<COutgoingMessage>();
        List<COutgoingMessage> outsinglemsg = new List<COutgoingMessage>();
        /// <summary>
        /// Static so that the instance initializer of objclsLog on the next line may read it; an
        /// instance field initializer cannot refer to another instance field.
        /// </summary>
        static string strPathLog = AppDomain.CurrentDomain.BaseDirectory + "ErrorLog.txt";
        clsLog objclsLog = new clsLog(strPathLog, 10000);
        /// <summary>
        /// Queue of (GroupName, TypeOfReport) pairs, read front first by srv_MessageProcessed. It
        /// has these two columns only between a connect and the next disconnect.
        /// </summary>
        DataTable dtresulttableforreport = new DataTable();
        /// <summary>
        /// Holds the reports handled in one MessageProcessed call, so they are taken out of
        /// CService.AllReport after its foreach loop ends rather than while it is enumerating.
        /// </summary>
        List<SmsReportModel> TempReport = new List<SmsReportModel>();
        bool firsttime = true;
        /// <summary>
        /// One-shot connection timeout. btnConnect_Click gives it 30000 ms; timer1_Tick stops it
        /// once the device reports itself connected, and otherwise timerconnect_Tick resets the
        /// form.
        /// </summary>
        System.Windows.Forms.Timer timerconnect = new System.Windows.Forms.Timer();
        ToolStripButton btnfailurelist = new ToolStripButton();
        ToolStripButton btnClearReport = new ToolStripButton();
        ToolStripButton btnRemoveReport = new ToolStripButton();
        ToolStripButton btnCancelReport = new ToolStripButton();
        ToolStripButton btnSchedulerFailureList = new ToolStripButton();
        ToolStripLabel lblschedulerreportcount = new ToolStripLabel();
        DateTimePicker Schedulerfromdate = new DateTimePicker();
        DateTimePicker Schedulertodate = new DateTimePicker();
        ToolStripButton btnClearSchedule = new ToolStripButton();
        ToolStripButton btnRemoveSchedule = new ToolStripButton();
        ToolStripButton btnCancelSchedule = new ToolStripButton();
        ClsConnectionAuomation objclsconnectionautomation = new ClsConnectionAuomation();
        ClsStoreSentSMS objclsstoresentsms = new ClsStoreSentSMS();
        BackgroundWorker bgwr = new BackgroundWorker();
        DataTable dtblockedList = new DataTable();
        bool progressbarstatus = true;
        int sendingcout = 0;
        int Sending = 0;
        string sendReport = "";
        StatesandProvider objstatesandprovider = new StatesandProvider();
        int stateidforstates = 0;
        DataTable dtstates = new DataTable();
        int stateidforprovider = 0;
        DataTable dtstatesandprovider = new DataTable();
        ScheduledMessages objscheduledmessages = new ScheduledMessages();
        Log objlog = new Log();
        backup objbackup = new backup();
        #endregion

        #region SMS Library
        /// <summary>
        /// Running totals raised in srv_MessageProcessed, one per report, whether or not the
        /// database insert that follows succeeds.
        /// </summary>
        int Sent = 0, Failed = 0;
        int color = 0;
        bool FlashSMSSignle = false;
        #endregion

        /// <summary>
        /// Public and static, so one value is shared by every frmMain instance; btnConnect_Click
        /// sets it to the chosen port.
        /// </summary>
        public static string FinalPort;
        string strname;
        string strmobileno;
        DataRow row;
        DataRow row1;

        #region Controls
        private Panel panel1;
        private FATabStrip tabstripreplymessages;
        private BackgroundWorker bgwconnect;
        private SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.Timer timer1;
        private BackgroundWorker workerforsmssending;
        private OpenFileDialog openFileDialog1;
        private ContextMenuStrip CMSforColumns;
        private BackgroundWorker CommonSMSSending;
        private FATabStripItem faTabStripItem1;
        private Panel statuspanel;
        private Panel panel7;
        private Ascend.Windows.Forms.GradientCaption label4;
        private TextBox txtStatus;
        private Panel panel5;
        private Panel gradientPanel13;
        private Ascend.Windows.Forms.GradientCaption gradientCaption10;
        private Button btnPendingList;
        private Label label14;
        private DateTimePicker dtpfromdateforpending;
        private DateTimePicker dtpTodateforPending;
        private Label label13;
        private DataGridView DGVPendingGroupName;
        private Ascend.Windows.Forms.GradientCaption label7;
        private Panel panel4;
        private Label label2;
        private Button btnRemove;
        private Ascend.Windows.Forms.GradientCaption label6;
        private Button btnAdd;
        private TextBox txtMobileNo;
        private ListBox btnRemoveDuplicatesforsendingsms;
        private Panel panel3;
        private Label lblCount;
        private CheckBox chkEnableCommonMsg;
        private Button btnGroup;
        private Label label12;
        private ComboBox cmbgroups;
        private Button btnSMSStorage;
        private Label label11;
        private ComboBox cmbMessages;
        private Button btnDelete;
        private ProgressBar pbar;
        private Button btnExport;
        private Button btnClear;
        private Button btnImport;
        private Button btnResume;
        private Button btnPause;
        private Button btnStop;
        private Button btnSend;
        private Ascend.Windows.Forms.GradientCaption label3;
        private TextBox txtMessage;
        private DataGridView dgvAddressList;
        private DataGridViewTextBoxColumn PersonName;
        private DataGridViewTextBoxColumn MobileNo;
        private Ascend.Windows.Forms.GradientCaption lblErrorMsg;
        private Panel panel2;
        private Label label1;
        private Button btnDisconnect;
        private Button btnConnect;
        private Ascend.Windows.Forms.GradientCaption label5;
        private ComboBox cmbPort;
        private FATabStripItem faTabStripItem6;
        private Panel panel16;
        private ToolStrip toolStrip1;
        private TextBox txtStateName;
        private Label label45;
        private Ascend.Windows.Forms.GradientCaption gradientCaption19;
        private Panel panel15;
        private TextBox txtStartingNo;
        private Label label41;
        public ComboBox cmbProvider;
        private Label label40;
        public ComboBox cmbstateforProvider;
        private Label label39;
        private Ascend.Windows.Forms.GradientCaption gradientCaption17;
        private DataGridView dgvStates;
        private ToolStripButton btnAddingStates;
        private ToolStripButton btnUpdatingStates;
        private ToolStripButton btnClearStates;
        private BackgroundWorker workerforStates;
        private Panel panel14;
        private Label label27;
        private ComboBox cmbGroupname;
        private Label lblNoCount;
        private ListBox lstGenPhNos;
        private Label label28;
        public ComboBox cboprovider;
        public ComboBox cbostate;
        private Label label29;
        private Label label30;
        public ComboBox cbostartingno;
        private TextBox txtmobno;
        private Label lblmobno;
        private NumericUpDown nmrByNo;
        private Label label31;
        private Label label32;
        private Label label35;
        private ComboBox cboOperator;
        private NumericUpDown nmrNoofNos;
        private Label label36;
        private ComboBox cboGenContCode;
        private Label label37;
        private Ascend.Windows.Forms.GradientCaption gradientCaption15;
        private Button btnSave;
        private ToolStrip toolStrip3;
        private ToolStripButton btnAddforProvider;
        private ToolStripButton btnUpdateforProvider;
        private ToolStripButton btnclearforProvider;
        private DataGridView dgvStatesandProvider;
        private BackgroundWorker workerforstatesandProviders;
        private Button btnGenerate;
        private CheckBox chkADDwithExist;
        private Panel panel6;
        private ToolStrip tsSendingSMS;
        private ToolStrip toolStrip2;
        private DataGridView dgvReport;
        private Button btnAddToList;
        private FATabStripItem faTabStripItem2;
        private Panel gradientPanel11;
        private Panel gradientPanel16;
        private Ascend.Windows.Forms.GradientCaption gradientCaption13;
        private Button btnAddSchedulerPendingDateWise;
        private Label label18;
        private DateTimePicker dtpSchedulerFromDate;
        private DateTimePicker dtpSchedulerTodate;
        private Label label19;
        private Panel gradientPanel15;
        private Label label17;
        private ComboBox cmbSchedulerGroupNameforPendingList;
        private Ascend.Windows.Forms.GradientCaption gradientCaption12;
        private Button btnAddSchedulerPendingGroupWise;
        private DataGridView dgvSchedulerPending;
        private Ascend.Windows.Forms.GradientCaption gradientCaption14;
        private Panel gradientPanel17;
        private Label label22;
        private Button btnRemoveSchedulerMobileNo;
        private Ascend.Windows.Forms.GradientCaption gradientCaption2;
        private Button btnAddSchedulerMobileNo;
        private TextBox txtSchedulerMobileNo;
        private ListBox lstSchedulerBlockedNumbers;
        private Panel lblScheduledErrorMsg;
        private ToolStrip tsScheduler;
        private DataGridView dgvSchedulerReport;
        private Panel gradientPanel8;
        private Label lblSchedulerCount;
        private Button btnschedulersmsstorage;
        private Label label24;
        private ComboBox cmbSchedulerMessages;
        private Button button6;
        private Label label23;
        private ComboBox cmbSchedulerGroupNames;
        private Button btnSchedulerDelete;
        private Button btnSchedulerExport;
        private Button btnSchedulerClear;
        private Button btnSchedulerImport;
        private Button btnSaveSchedulerSettings;
        private Ascend.Windows.Forms.GradientCaption gradientCaption3;
        private TextBox txtSchedulerMessage;
        private DataGridView dgvSchedulerMobileNos;
        private DataGridViewTextBoxColumn SchedulerName;
        private DataGridViewTextBoxColumn SchedulerMobileNo;
        private Ascend.Windows.Forms.GradientCaption lblSchedulererrormsg;
        private Panel gradientPanel6;
        private DateTimePicker dtpScheduledToTime;
        private Label label10;
        private DateTimePicker dtpScheduledToDate;
        private DateTimePicker dtpScheduledFromTime;
        private Label label8;
        private DateTimePicker dtpScheduledFromDate;
        private TextBox txtScheduledName;
        private Label label9;
        private Ascend.Windows.Forms.GradientCaption gradientCaption5;
        private BackgroundWorker workerforScheduledMessages;
        private Button btnRemoveDuplicates;
        private Button btnRevDuplicates;
        private FATabStripItem faTabStripItem3;
        private Label label15;
        private DateTimePicker dtpfromdateforlogtable;
        private DateTimePicker dtptodateforlogtable;
        private Label label20;
        private DataGridView dgvlogdetails;
        private FATabStripItem faTabStripItem4;
        private Panel panel13;
        private Label label97;
        private Label label111;
        private Label label76;
        private DataGridView dgvFileList;
        private DataGridViewTextBoxColumn srno;
        private DataGridViewTextBoxColumn fileName;
        private DataGridViewButtonColumn restore;
        private CheckBox chkstaticpath;
        private Label label79;
        private TextBox txtlocation;
        private Label label99;
        private Button btnBackupbrowse;
        private Button btnbackup;
        private Ascend.Windows.Forms.GradientCaption gradientCaption4;
        private FolderBrowserDialog folderBrowserDialog1;
        private System.Windows.Forms.Timer timer2;
        private Label lblPending;
        private Label lblFailedMsg;
        private Label lblSentMsg;
        private Label lblRowsCount;
        private Button btnrefreshconnection;
        private Button btnClearGenerate;
        private Panel panel8;
        private TextBox txtmsgSingle;
        private Label lblmobilenosingle;
        private Button btnClearSingle;
        private Ascend.Windows.Forms.GradientCaption gradientCaption1;
        private Button btnSendSingle;
        private TextBox txtmobilenosingle;
        private ComboBox cmbboxSpecialCharacter;
        private Label lblSymbol;
        private NotifyIcon notifyIcon1;
        private Label lblrows;
        private Button btnExportPending;
        private Button btnClearLog;
        private GroupBox gboxclearlog;
        private DateTimePicker dtpkrtodatelog;
        private Label label16;
        private DateTimePicker dtpkrfromdatelog;
        private Label label21;
        private Button btnRemoveLog;
        private Label lblSending;
        private GroupBox gboxviewLatestSentSMS;
        private Button btnviewLatestSentsms;
        private GroupBox gboxlogdate;
        private Label lblRowsPending;
        private Label lblRowslatestsent;
        private Button btnCancelLogClear;
        private IContainer components = null;
        #endregion


        /// <summary>
        /// Field initializers above run before this body, so every DataTable, list and helper
        /// object exists before InitializeComponent builds the designer controls.
        /// </summary>
        public frmMain()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Runs on the worker's thread. Any exception from connectmobile is logged here, so it
        /// never reaches RunWorkerCompleted as e.Error.
        /// </summary>
        private void bgwconnect_DoWork(object sender, DoWorkEventArgs e)
        {
            objclsLog.Write(new Exception());
            try
            {
                connectmobile(strportname);
            }
            catch (Exception ex)
            {
                objclsLog.Write(ex);
            }
        }
        /// <summary>
        /// Builds a new CService for the port, sends its core log to a per-port file in the program
        /// folder, attaches the form's handlers and connects. The result is not returned: it
        /// arrives later through the DeviceConnected and DeviceDisconnected events, which
        /// timer1_Tick turns into UI changes.
        /// </summary>
        public void connectmobile(string portname)
        {
            try
            {


                srv = new CService(strportname, 1, "", "");
                // Only entries at error level reach the core log file.
                srv.log.Level = CLogger.LogLevel.LOG_ERROR;
                // Mono: a port is a path (/dev/ttyUSB0), which made no file name and sent the log to
                // the console; only its last part goes into the file name.
                srv.log.SetStream(AppDomain.CurrentDomain.BaseDirectory + "Core_Log" + System.IO.Path.GetFileName(portname) + ".txt");

                // Handlers are attached before Connect, which raises DeviceConnected at its end.
                srv.DeviceConnected += new ConnectedEventHandler(srv_DeviceConnected);
                // MessageProcessed drives the report path; srv_MessageProcessed reads the shared
                // CService.AllReport collection, not the event arguments.
                srv.MessageProcessed += new MessageProcessedEventHandler(srv_MessageProcessed);


                srv.DeviceDisconnected += new DisConnectedEventHandler(srv_DeviceDisconnected);
                srv.MissedCall += new MissedCallEventHandler(srv_MissedCall);
                // Connection failures thrown here land in the catch below, so the worker thread
                // ends quietly and only the 30-second timeout tells the user.
                srv.Connect(false, false);
            }

            catch (Exception ex)
            {
                objclsLog.Write(ex);
                objlog.InsertLogTable("connectmobile", "Information", "btnConnect_Click", "Device Connected");

            }


        }
        #region Events
        /// <summary>
        /// Attached so that missed-call events have a handler; it does nothing with them.
        /// </summary>
        void srv_MissedCall(CService sender, MissedCallEventArgs me)
        {
        }
        /// <summary>
        /// Raised by the service, so it may run off the UI thread. The label text must stay exactly
        /// "Device Disconnected", because timer1_Tick compares it as a string to reset the buttons
        /// and tables.
        /// </summary>
        void srv_DeviceDisconnected(CService sender)
        {
            IsConnected = false;
            lblErrorMsg.Text = "Device Disconnected";
            try
            {
                objlog.InsertLogTable("Connect", "Information", "btnConnect_Click", "Device Connected");
            }
            catch (Exception ex)
            {
                objclsLog.Write(ex);
            }
        }
        /// <summary>
        /// Turns the service's pending delivery results into database rows and status text. Every
        /// report in AllReport at this moment gets the group and type of the single queue row taken
        /// here. For example, with queue rows (A,'S') and (B,'S') and two reports waiting, both
        /// reports are stored under group A, and B waits for the next event. An empty queue gives
        /// type 'N' and an empty group.
        /// </summary>
        void srv_MessageProcessed(CService sender, MessageProcessedEventArgs e)
        {

            TempReport.Clear();
            string Groupname = "";
            char typeofreport = 'N';
            if (dtresulttableforreport.Rows.Count > 0)
            {

                // CommonSMSSending adds one row (group, type) to the report table for each message
                // it sends; each MessageProcessed event takes and removes the first one.
                typeofreport = char.Parse(dtresulttableforreport.Rows[0]["TypeOfReport"].ToString());
                // char.Parse needs TypeOfReport to hold exactly one character; these lines sit
                // outside every try block in this handler.
                Groupname = dtresulttableforreport.Rows[0]["GroupName"].ToString();
                dtresulttableforreport.Rows.RemoveAt(0);
            }





            // A count of zero means nothing is logged for this event, even though one queue row
            // may already have been removed above.
            if (CService.AllReport.Count > 0)
            {

                try
                {
                    foreach (SmsReportModel report in CService.AllReport)
                    {
                        TempReport.Add(report);

                        if (report.Status)
                        {
                            try
                            {
                                // The date's own string form is used. Dropping its first ten
                                // characters keeps the time part, so a 19-character value keeps
                                // its last 9 characters. A string shorter than ten characters
                                // throws here and is logged by the catch below.
                                string strdate = report.datetime.ToString();
                                int intdate = strdate.Length;


                                // sendReport holds one line only, so when several reports are
                                // handled before the next timer1 tick, only the last one is shown.
                                sendReport = ("    Sent To " + report.Destination + ", " + strdate.Substring(10, (intdate - 10)));

                                // Counted before the insert, so a failed insert still raises Sent.
                                Sent++;
                                objreport.InsertUserSentDetails(report.PortName, report.PersonName, report.datetime, report.Message, report.Destination, true, typeofreport, Groupname);

                                // Only successful sends are stored here, and they are stamped with
                                // the current local time as a string, not with report.datetime.
                                objclsstoresentsms.StoreSMS(report.PersonName, report.Destination, report.Message, Convert.ToString(System.DateTime.Now));

                            }
                            catch (Exception ex)
                            {
                                objlog.InsertLogTable("srv_MessageProcessed", "Information", "Report_Status_Sent", ex.Message);
                                objclsLog.Write(ex);
                            }
                        }
                        else
                        {
                            try
                            {
                                sendReport = ("Sending Failed To " + report.Destination);
                                // Failed sends are written to the report table with status false,
                                // but are not passed to StoreSMS.
                                Failed++;

                                objreport.InsertUserSentDetails(report.PortName, report.PersonName, report.datetime, report.Message, report.Destination, false, typeofreport, Groupname);
                            }

                            catch (Exception ex)
                            {
                                objlog.InsertLogTable("srv_MessageProcessed", "Information", "srv_MessageProcessed", ex.Message);
                                objclsLog.Write(ex);
                            }
                        }
                    }

                    // Removing after the loop keeps AllReport unchanged while the foreach above
                    // walks it. Only the reports seen in this call are removed; any added
                    // meanwhile stay for the next event.
                    try
                    {
                        foreach (SmsReportModel report in TempReport)
                        {
                            CService.AllReport.Remove(report);
                        }
                    }
                    catch (Exception ex)
                    {
                        objlog.InsertLogTable("srv_MEssageProcessed", "Information", "Error in Delete Repormodel ", ex.Message);
                        objclsLog.Write(ex);
                    }
                }
                catch (Exception ex)
                {
                    objclsLog.Write(ex);
                    objlog.InsertLogTable("srv_MessageProcessed", "Information", "srv_MessageProcessed", ex.Message);
                }

            }


        }
        #endregion

        #region Event_Methods
        /// <summary>
        /// Removes from dgvAddressList the first row whose second column (MobileNo) exactly equals
        /// destination, as a string, and then stops. When a number appears twice, only its first
        /// row goes; with no match, the grid is left as it is.
        /// </summary>
        void CheckIsItFinished(string destination)
        {
            try
            {
                for (int i = 0; i < dgvAddressList.Rows.Count; i++)
                {
                    if (dgvAddressList.Rows[i] != null)
                    {
                        // The empty new-entry row at the bottom of an editable grid holds no
                        // number and cannot be removed, so it is skipped.
                        if (!dgvAddressList.Rows[i].IsNewRow)
                        {
                            if (dgvAddressList[1, i].Value != null)
                            {
                                if (dgvAddressList[1, i].Value.ToString() == destination)
                                {

                                    try
                                    {
                                        dgvAddressList.Rows.RemoveAt(i);

                                    }
                                    catch (Exception ex)
                                    {
                                        objclsLog.Write(ex);
                                    }

                                    // Stopping after one removal also avoids the index shift that
                                    // RemoveAt causes for the rows that follow.
                                    break;
                                }
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                objclsLog.Write(ex);
            }

        }
        /// <summary>
        /// As with the disconnect handler, the exact text "Device Connected" is what timer1_Tick
        /// watches for, and IsConnected lets the sending workers start.
        /// </summary>
        void srv_DeviceConnected(CService sender)
        {
            IsConnected = true;
            lblErrorMsg.Text = "Device Connected";
            try
            {
                objlog.InsertLogTable("srv_DeviceConnected", "Information", "btnDisConnect_Click", "Device DisConnected");
            }
            catch (Exception ex)
            {
                objclsLog.Write(ex);
            }
        }
        #endregion

        #region Organizing Back Ground worker for Device Connection

        void bgwconnect_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
        }
        void bgwDisconnect_DoWork(object sender, DoWorkEventArgs e)
        {
        }
        void bgwDisconnect_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {

        }
        /// <summary>
        /// Polls state left by the worker threads and device events and applies it on the UI
        /// thread: it switches the buttons on a connect or disconnect, keeps the two sending
        /// workers running, and shows queued status text once.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            // btnConnect is disabled inside this block, so it runs once per connection even though
            // the label keeps its text across later ticks.
            if (lblErrorMsg.Text == "Device Connected" && btnConnect.Enabled)
            {
                try
                {
                    // Stopping the timeout here keeps timerconnect_Tick from undoing a connection
                    // that did succeed.
                    timerconnect.Stop();
                }
                catch (Exception ex)
                {
                    objclsLog.Write(ex);
                }
                try
                {
                    btnConnect.Enabled = false;
                    btnSend.Enabled = true;
                    btnDisconnect.Enabled = true;
                    pbar.Visible = false;
                    btnPause.Enabled = false;
                    btnStop.Enabled = false;
                    // Runs once per connection (Connect is disabled just above), so the tables
                    // are new only after connecting and no queued row is dropped.
                    dtresultTableforSMSSending = new DataTable();
                    dtresultTableforSMSSending.Columns.Add("PersonName");
                    dtresultTableforSMSSending.Columns.Add("MobileNo");
                    dtresultTableforSMSSending.Columns.Add("FlashSMS");
                    dtresultTableforSMSSending.Columns.Add("Message");
                    dtresultTableforSMSSending.Columns.Add("GroupName");
                    dtresultTableforSMSSending.Columns.Add("TypeOfReport");
                    dtresultTableforSMSSending.Columns.Add("SchedulerId");

                    dtresulttableforreport = new DataTable();
                    dtresulttableforreport.Columns.Add("GroupName");
                    dtresulttableforreport.Columns.Add("TypeOfReport");
                    timerconnect.Stop();
                }
                catch (Exception ex)
                {
                    objclsLog.Write(ex);
                }
            }
            // Unlike the connect branch, this one is not guarded by a button state, so it repeats
            // on every tick while the label reads this text. It replaces both tables with empty
            // ones that have no columns.
            if (lblErrorMsg.Text == "Device Disconnected")
            {
                try
                {
                    IsConnected = false;
                    btnConnect.Enabled = true;
                    btnSend.Enabled = false;
                    btnDisconnect.Enabled = false;
                    pbar.Visible = false;
                    btnPause.Enabled = false;
                    btnStop.Enabled = false;
                    dtresultTableforSMSSending = new DataTable();
                    dtresulttableforreport = new DataTable();
                }
                catch (Exception ex)
                {
                    objclsLog.Write(ex);
                }
            }
            try
            {
                // Restarting each worker whenever it is not busy makes this tick the loop that
                // keeps both workers running for as long as the device stays connected.
                if (IsConnected == true)
                {
                    if (!CommonSMSSending.IsBusy)
                    {
                        CommonSMSSending.RunWorkerAsync();
                    }
                    if (!workerforScheduledMessages.IsBusy)
                    {
                        workerforScheduledMessages.RunWorkerAsync();
                    }
                    // One-shot flag: it is cleared first, so the reset below happens once per true
                    // value. todate_ValueChanged is called directly with null sender and
                    // arguments.
                    if (finishedstatus == true)
                    {
                        finishedstatus = false;
                        pbar.Visible = false;
                        chkEnableCommonMsg.Checked = false;
                        chkEnableCommonMsg.Enabled = false;
                        txtMessage.Enabled = true;
                        todate_ValueChanged(null, null);
                        // Send, Stop and Pause are restored only when sendbuttonstatus is also
                        // set, and that flag is cleared in the same way.
                        if (sendbuttonstatus == true)
                        {
                            sendbuttonstatus = false;
                            btnSend.Enabled = true;
                            btnStop.Enabled = false;
                            btnPause.Enabled = false;
                        }
                    }
                    if (progressbarstatus == false)
                    {
                        progressbarstatus = true;
                        pbar.Visible = false;
                    }
                    // Each status string is appended to txtStatus and shown as a balloon tip once,
                    // then emptied so the next tick does not repeat it.
                    if (sendmessage != "")
                    {
                        txtStatus.AppendText(Environment.NewLine + sendmessage);
                        notifyIcon1.ShowBalloonTip(2, "SMS REPORT", sendmessage, ToolTipIcon.Info);
                        sendmessage = "";
                    }
                    if (sendReport !="")
                    {
                        txtStatus.AppendText(Environment.NewLine + sendReport);
                        notifyIcon1.ShowBalloonTip(2, "SMS REPORT", sendReport, ToolTipIcon.Info);
                        sendReport = "";
                    }
                }
            }
            catch (Exception ex)
            {
                objclsLog.Write(ex);
            }
        }
        /// <summary>
        /// Starts a connection attempt; the outcome arrives later through the device events and
        /// timer1_Tick, or through timerconnect_Tick if nothing happens within 30 seconds.
        /// </summary>
        private void btnConnect_Click(object sender, EventArgs e)
        {
            try
            {
                // An empty port box takes the else branch, which clears strportname and asks for a
                // port without starting anything.
                if (cmbPort.Text != "" && cmbPort.Text != null)
                {
                    lblErrorMsg.Text = "";
                    objlog.InsertLogTable("Connect", "Information", " btnConnect_Click", "");
                    strportname = cmbPort.Text;
                    // timer2 watches the port being connected, not only the one detected at start.
                    FinalPort = strportname;
                    pbar.Visible = true;
                    // 30000 ms is the 30-second limit after which timerconnect_Tick declares the
                    // connection failed.
                    timerconnect.Interval = 30000;
                    // The handlers are taken off first, so repeated connects keep one of each.
                    timerconnect.Tick -= new EventHandler(timerconnect_Tick);
                    timerconnect.Tick += new EventHandler(timerconnect_Tick);
                    timerconnect.Start();
                    // A connect attempt still running from an earlier click is not started again;
                    // the timers above are restarted anyway.
                    if (!bgwconnect.IsBusy)
                    {
                        bgwconnect.RunWorkerAsync();
                    }
                    // timer2 ticks every 3000 ms, and the same remove-then-add step keeps it to
                    // one handler.
                    timer2.Interval = 3000;
                    timer2.Tick -= new EventHandler(timer2_Tick);
                    timer2.Tick += new EventHandler(timer2_Tick);
                    timer2.Start();
                }
                else
                {
                    strportname = "";
                    lblErrorMsg.Text = " Select PortName";
                }
            }
            catch (Exception ex)
            {
                objclsLog.Write(ex);
            }
        }

        /// <summary>
        /// Fires only if timer1_Tick has not stopped this timer within 30 seconds. It restores the
        /// Connect button and stops timer2. Its label text matches neither string that timer1_Tick
        /// looks for, so that tick changes nothing further.
        /// </summary>
        private void timerconnect_Tick(object sender, EventArgs e)
        {
            timerconnect.Enabled = false;
            timerconnect.Stop();
            pbar.Visible = false;
            btnConnect.Enabled = true;
            btnDisconnect.Enabled = false;
            lblErrorMsg.Text = "Device does not connected correctly!!";
            timer2.Enabled = false;
            timer2.Stop();

        }

        /// <summary>
        /// Only asks the service to disconnect. The buttons, tables and progress bar are reset when
        /// DeviceDisconnected sets the label and timer1_Tick next reads it, so the progress bar
        /// stays visible until then.
        /// </summary>
        private void btnDisconnect_Click(object sender, EventArgs e)
        {
            pbar.Visible = true;
            try
            {
                objlog.InsertLogTable("Disconnect", "Information", " btnDisconnect_Click", "");
                srv.Disconnect();
            }
            catch (Exception ex)
            {
                objclsLog.Write(ex);
            }
        }
        #endregion
    }
}
