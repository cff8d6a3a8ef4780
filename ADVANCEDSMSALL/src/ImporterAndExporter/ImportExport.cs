using System.IO;
using System.Windows.Forms;

namespace ImporterAndExporter
{
    /// <summary>
    /// Entry points the program calls: Import runs the import wizard on a grid or list box and
    /// returns when it ends; Export writes one out to a text, Excel or Access file by extension.
    /// </summary>
    class ImportExport
    {
        public void Import(Control target)
        {
            GlobalClass.TargetControl = target;
            GlobalClass.FilePath = "";
            using (GlobalClass.frmSelection = new frmSelection())
            {
                GlobalClass.frmSelection.ShowDialog();
            }
            // Mono only: the wizard ends hidden, which leaves the form under it disabled.
            if (target.FindForm() != null) target.FindForm().Enabled = true;
        }

        /// <summary>
        /// An Access file gets one table named after GlobalClass.groupname, or after the file when
        /// no group is set.
        /// </summary>
        public void Export(Control target, string path)
        {
            GlobalClass.TargetControl = target;
            GlobalClass.FilePath = path;
            string tablename = string.IsNullOrEmpty(GlobalClass.groupname) ? Path.GetFileNameWithoutExtension(path) : GlobalClass.groupname;
            new Exporter().Export(path, tablename);
        }
    }
}
