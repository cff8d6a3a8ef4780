/*
 * Dialog that collects the row and column separators and the column positions for a text import.
 * It then hands them, together with GlobalClass.FilePath, to Importer for whichever control
 * GlobalClass.TargetControl holds.
 */
using System;
using System.Windows.Forms;
using Ascend.Windows.Forms;

namespace ImporterAndExporter
{
    partial class TextFileImporter : Form
    {
        public TextFileImporter()
        {
            InitializeComponent();
        }

        private void btnBack_Click(object sender, EventArgs e)
        {
            GlobalClass.frmSelection.Visible = true;
            this.Visible = false;

        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Visible = false;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            Importer objImporter = new Importer();

            object colseperator;
            string rowSeperator;

            // NONE maps to null, which makes the importer take each whole row as the mobile number
            // in a grid, or as the item in a list. ENTER becomes Environment.NewLine, which is
            // "\n" under Mono on Linux.
            if (cboColSeperator.Text == "SPACE") colseperator = " ";
            else if (cboColSeperator.Text == "ENTER") colseperator = Environment.NewLine;
            else if (cboColSeperator.Text == "NONE") colseperator = null;
            else colseperator = cboColSeperator.Text;

            if (cboRowSeperator.Text == "SPACE") rowSeperator = " ";
            else if (cboRowSeperator.Text == "ENTER") rowSeperator = Environment.NewLine;
            else rowSeperator = cboRowSeperator.Text;


            // The grid overload takes both positions counting from 1, while the list overload
            // takes only the mobile position and counts from 0, hence the minus 1. A target of
            // neither type imports nothing, but the form still closes.
            if (GlobalClass.TargetControl is DataGridView)
            {
                objImporter.ImportTextFile((DataGridView)GlobalClass.TargetControl, GlobalClass.FilePath, rowSeperator, colseperator, (int)nmrNameColumnIndex.Value,(int)nmrTgtPos.Value);
            }
            else if (GlobalClass.TargetControl is ListBox)
            {
                objImporter.ImportTextFile((ListBox)GlobalClass.TargetControl, GlobalClass.FilePath, rowSeperator, colseperator, (int)(nmrTgtPos.Value - 1));
            }
            Close();
        }

        /// <summary>
        /// Runs each time the form becomes active, so returning to it resets the separators to
        /// ENTER and comma.
        /// </summary>
        private void TextFileImporter_Activated(object sender, EventArgs e)
        {
            nmrTgtPos.Enabled = true;
            nmrNameColumnIndex.Enabled = true;
            cboRowSeperator.Text = "ENTER";
            cboColSeperator.Text = ",";
        }

        private void TextFileImporter_Load(object sender, EventArgs e)
        {
            // Mono only: it raises Activated only under a window manager that reports the active
            // window (none under xvfb-run), so the defaults are set on Load as well.
            TextFileImporter_Activated(sender, e);
        }
    }
}
