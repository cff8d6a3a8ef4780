using System;
using System.Data.OleDb;
using System.Windows.Forms;

namespace ImporterAndExporter
{
    /// <summary>
    /// State shared by the import wizard's steps and the exporter: the control being filled or
    /// written out, the chosen file, the wizard's first step (the later steps' Back shows it again)
    /// and the group name used as the exported table's name.
    /// </summary>
    class GlobalClass
    {
        public static Control TargetControl;
        public static string FilePath = "";
        public static frmSelection frmSelection;
        public static string groupname = "";

        /// <summary>
        /// Every OleDb (Jet/ACE) path starts here. Mono only: its OleDb throws NotImplementedException
        /// from each constructor and again from the half-made object's finalizer, which ends the
        /// process, so on Mono these paths stop here with an exception their callers report.
        /// </summary>
        public static OleDbConnection NewOleDbConnection(string connectionString)
        {
            if (Type.GetType("Mono.Runtime") != null)
                throw new NotSupportedException("OleDb (Jet/ACE) is not available on Mono: " + connectionString);
            return new OleDbConnection(connectionString);
        }
    }
}
