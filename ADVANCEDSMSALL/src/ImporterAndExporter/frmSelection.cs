using System;
using System.Windows.Forms;

namespace ImporterAndExporter
{
    /// <summary>
    /// First step of the import wizard: the kind of file and the file itself. Text files go on to
    /// TextFileImporter, Excel and Access files to frmAccessFileSelection, and XML files are loaded
    /// straight into the grid. A later step's Back shows this form again; its OK or Close ends the
    /// wizard.
    /// </summary>
    partial class frmSelection : Form
    {
        public frmSelection()
        {
            InitializeComponent();
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            if (rdoText.Checked) opfledg.Filter = "Text Files|*.txt;*.csv|All Files|*.*";
            else if (rdoXML.Checked) opfledg.Filter = "XML Files|*.xml";
            else if (rdoExcel.Checked) opfledg.Filter = "Excel Files|*.xls;*.xlsx";
            else opfledg.Filter = "Access Files|*.mdb";
            if (opfledg.ShowDialog() != DialogResult.OK) return;
            GlobalClass.FilePath = opfledg.FileName;

            if (rdoXML.Checked)
            {
                if (!(GlobalClass.TargetControl is DataGridView))
                {
                    MessageBox.Show("XML files can only be imported into a grid.", Application.ProductName);
                    return;
                }
                try
                {
                    new Importer().ImportXML(GlobalClass.FilePath, (DataGridView)GlobalClass.TargetControl);
                    Close();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, Application.ProductName);
                }
                return;
            }

            Form step = rdoText.Checked ? (Form)new TextFileImporter() : new frmAccessFileSelection();
            // Hidden while the next step is open: that step's Back shows this form again, while
            // its OK and Close leave it hidden, which ends the wizard.
            Visible = false;
            step.ShowDialog();
            step.Dispose();
            // Mono only: a modal form hidden rather than closed leaves the forms under it disabled.
            Enabled = true;
            if (!Visible) Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
