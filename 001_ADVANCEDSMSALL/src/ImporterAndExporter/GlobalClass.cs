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
    }
}
