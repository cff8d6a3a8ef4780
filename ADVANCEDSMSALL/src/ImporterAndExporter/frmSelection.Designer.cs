using System.Windows.Forms;

namespace ImporterAndExporter
{
    partial class frmSelection
    {
        private GroupBox gp;
        private RadioButton rdoText;
        private RadioButton rdoXML;
        private RadioButton rdoExcel;
        private RadioButton rdoAccess;
        private Ascend.Windows.Forms.GradientNavigationButton btnNext;
        private Ascend.Windows.Forms.GradientNavigationButton btnCancel;
        private OpenFileDialog opfledg;

        private void InitializeComponent()
        {
            this.gp = new GroupBox();
            this.rdoText = new RadioButton();
            this.rdoXML = new RadioButton();
            this.rdoExcel = new RadioButton();
            this.rdoAccess = new RadioButton();
            this.btnNext = new Ascend.Windows.Forms.GradientNavigationButton();
            this.btnCancel = new Ascend.Windows.Forms.GradientNavigationButton();
            this.opfledg = new OpenFileDialog();
            this.gp.SuspendLayout();
            this.SuspendLayout();
            this.gp.Text = "Import From";
            this.gp.Location = new System.Drawing.Point(12, 12);
            this.gp.Size = new System.Drawing.Size(300, 170);
            this.gp.Controls.AddRange(new Control[] { this.rdoText, this.rdoXML, this.rdoExcel, this.rdoAccess, this.btnNext, this.btnCancel });
            this.rdoText.Text = "Text File (.txt, .csv)";
            this.rdoText.Checked = true;
            this.rdoText.Location = new System.Drawing.Point(20, 25);
            this.rdoText.Size = new System.Drawing.Size(260, 22);
            this.rdoXML.Text = "XML File (.xml)";
            this.rdoXML.Location = new System.Drawing.Point(20, 50);
            this.rdoXML.Size = new System.Drawing.Size(260, 22);
            this.rdoExcel.Text = "Excel Workbook (.xls, .xlsx)";
            this.rdoExcel.Location = new System.Drawing.Point(20, 75);
            this.rdoExcel.Size = new System.Drawing.Size(260, 22);
            this.rdoAccess.Text = "Access Database (.mdb)";
            this.rdoAccess.Location = new System.Drawing.Point(20, 100);
            this.rdoAccess.Size = new System.Drawing.Size(260, 22);
            this.btnNext.Text = "Next";
            this.btnNext.CornerRadius = new Ascend.CornerRadius(12);
            this.btnNext.Location = new System.Drawing.Point(20, 135);
            this.btnNext.Size = new System.Drawing.Size(116, 23);
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            this.btnCancel.Text = "Close";
            this.btnCancel.CornerRadius = new Ascend.CornerRadius(12);
            this.btnCancel.Location = new System.Drawing.Point(160, 135);
            this.btnCancel.Size = new System.Drawing.Size(116, 23);
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            this.ClientSize = new System.Drawing.Size(324, 194);
            this.Controls.Add(this.gp);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Import Wizard";
            this.gp.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
