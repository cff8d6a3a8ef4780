using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ADVANCEDSMSALL;
using Tests.Library;
using Xunit;

namespace Tests.Program
{
    /// <summary>
    /// One frmMain on a thread of its own (its message loop running), connected to one GSM modem
    /// stand-in, for all the tests of a class: the form's start first tries the port it detects,
    /// which with a serial port and no modem behind it takes the library's timeouts (about 30 s).
    /// Message boxes are answered and their texts kept; a file dialog is given SavePath, a folder
    /// dialog is answered with the folder it was given; any other dialog goes to the next of
    /// Dialogs. Application.Exit (after a restore) is refused and noted in ExitAsked.
    /// </summary>
    public sealed class SendingForm : IDisposable
    {
        internal readonly Modem Modem = new Modem();
        public readonly List<string> Boxes = new List<string>();
        public readonly Queue<Action<Form>> Dialogs = new Queue<Action<Form>>();
        public string SavePath;
        public bool ExitAsked;
        readonly HashSet<Form> answered = new HashSet<Form>();
        frmMain form;
        readonly Thread thread;

        /// <summary>
        /// Mono's WindowsFormsSynchronizationContext posts through one control made on the first
        /// thread of the process that used Windows Forms (another test's, ended by then), so the
        /// form's BackgroundWorkers would never complete (IsBusy stays true): this form's thread
        /// gets a context that posts to itself.
        /// </summary>
        sealed class OwnThread : SynchronizationContext
        {
            readonly Control control = new Control();
            public OwnThread() { control.CreateControl(); }
            public override void Post(SendOrPostCallback d, object state) { control.BeginInvoke(d, state); }
            public override void Send(SendOrPostCallback d, object state) { control.Invoke(d, state); }
            public override SynchronizationContext CreateCopy() { return this; }
        }
        OwnThread context;

        public SendingForm()
        {
            ManualResetEvent shown = new ManualResetEvent(false);
            thread = new Thread(() =>
            {
                WindowsFormsSynchronizationContext.AutoInstall = false;
                SynchronizationContext.SetSynchronizationContext(context = new OwnThread());
                form = new frmMain();
                System.Windows.Forms.Timer answer = new System.Windows.Forms.Timer { Interval = 100 };
                answer.Tick += (s, e) => Answer();
                answer.Start();
                form.Shown += (s, e) => shown.Set();
                // Mono's Application.Exit closes every form unless one refuses.
                form.FormClosing += (s, e) => { if (e.CloseReason == CloseReason.ApplicationExitCall) { ExitAsked = true; e.Cancel = true; } };
                Application.Run(form);
                answer.Dispose();
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            shown.WaitOne();
            try
            {
                Run(f =>
                {
                    Assert.True(SendingTests.Wait(() => !SendingTests.Field<BackgroundWorker>(f, "bgwconnect").IsBusy, 90));
                    Connect(f);
                });
            }
            catch { Dispose(); throw; }
        }

        public void Connect(frmMain f)
        {
            SendingTests.Field<ComboBox>(f, "cmbPort").Text = Modem.Port;
            SendingTests.Click(f, "btnConnect");
            Assert.True(SendingTests.Wait(() => SendingTests.Field<Control>(f, "lblErrorMsg").Text == "Device Connected" && SendingTests.Field<Button>(f, "btnSend").Enabled));
        }

        /// <summary>
        /// Runs body on the form's thread; the form is cleared first, on its Sending tab.
        /// </summary>
        public void Run(Action<frmMain> body)
        {
            Exception failure = null;
            form.Invoke((MethodInvoker)(() =>
            {
                // Invoke runs this in the caller's context: the form's workers are to post here.
                SynchronizationContext.SetSynchronizationContext(context);
                try
                {
                    SendingTests.Field<TabControl>(form, "tabstripreplymessages").SelectedTab = SendingTests.Field<TabPage>(form, "faTabStripItem1");
                    SendingTests.Click(form, "btnClear");
                    body(form);
                }
                catch (Exception e) { failure = e; }
            }));
            if (failure != null) throw new Exception("frmMain", failure);
        }

        static object Private(object owner, Type type, string name)
        {
            return type.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        void Answer()
        {
            answered.RemoveWhere(f => !f.Visible);
            foreach (Form open in Application.OpenForms.Cast<Form>().ToArray())
            {
                // Mono's message box keeps its text in msgbox_text.
                FieldInfo text = open.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                if (text != null)
                {
                    Boxes.Add((string)text.GetValue(open));
                    open.Close();
                }
                else if (open.Modal && open != form && open.Visible && answered.Add(open))
                {
                    // Mono's common dialogs are forms that know their dialog.
                    FieldInfo owner = open.GetType().GetField("owner", BindingFlags.NonPublic | BindingFlags.Instance);
                    object dialog = owner == null ? null : owner.GetValue(open);
                    if (dialog is FileDialog)
                    {
                        // Its file name box and its Save (Open) button.
                        ((ComboBox)Private(dialog, typeof(FileDialog), "fileNameComboBox")).Text = SavePath;
                        ((Button)Private(dialog, typeof(FileDialog), "openSaveButton")).PerformClick();
                    }
                    else if (dialog is FolderBrowserDialog)
                        ((Button)Private(dialog, typeof(FolderBrowserDialog), "okButton")).PerformClick();
                    else if (Dialogs.Count > 0)
                    {
                        // Posted, so that a dialog the action opens does not run inside this tick.
                        Action<Form> action = Dialogs.Dequeue();
                        open.BeginInvoke((MethodInvoker)(() => action(open)));
                    }
                }
            }
        }

        public void Dispose()
        {
            // Mono finalizes the tray icon again when the test domain unloads, by then without a
            // display: hidden here, it has nothing left to take down.
            try
            {
                form.Invoke((MethodInvoker)(() => { SendingTests.Click(form, "btnDisconnect"); SendingTests.Field<NotifyIcon>(form, "notifyIcon1").Visible = false; form.Close(); }));
                thread.Join();
            }
            finally
            {
                // Also when the form has gone already (a failed start): the modem is unplugged.
                WindowsFormsSynchronizationContext.AutoInstall = true;
                Modem.Dispose();
            }
        }
    }
}
