/*
 * Runs the program as a single instance through the Visual Basic application framework. Windows
 * Forms visual styles are turned on, and the program exits when its main form closes. A second
 * launch is handed to the running instance, where the empty StartupNextInstance handler leaves it
 * with no effect. Before frmMain is created, every other process named PRISATRO is killed.
 */
using System.Diagnostics;
using Microsoft.VisualBasic.ApplicationServices;

namespace ADVANCEDSMSALL
{
    class MySingleInstanceApplication : WindowsFormsApplicationBase
    {
        public MySingleInstanceApplication()
        {
            this.IsSingleInstance = true;
            this.EnableVisualStyles = true;
            this.ShutdownStyle = Microsoft.VisualBasic.ApplicationServices.ShutdownMode.AfterMainFormCloses;
            this.StartupNextInstance += new Microsoft.VisualBasic.ApplicationServices.StartupNextInstanceEventHandler(this.SIApp_StartupNextInstance);
        }

        protected override void OnCreateMainForm()
        {
            // Comparing Ids skips the current process, so this instance survives even if its own
            // process name is PRISATRO. Kill can throw if a process exits first or access is
            // denied.
            Process[] processes = Process.GetProcessesByName("PRISATRO");
            foreach (Process prisaTroProcess in processes)
            {
                if (prisaTroProcess.Id != Process.GetCurrentProcess().Id)
                {
                    prisaTroProcess.Kill();
                }
            }
            this.MainForm = new frmMain();
        }

        protected void SIApp_StartupNextInstance(object sender, StartupNextInstanceEventArgs eventArgs)
        {
        }
    }
}
