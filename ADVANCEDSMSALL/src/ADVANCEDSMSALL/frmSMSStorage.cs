using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace ADVANCEDSMSALL
{
    /// <summary>
    /// Upkeep of the stored message templates: lists them, adds one from the title and message
    /// boxes, deletes the selected ones. OK closes with DialogResult.OK so the caller reloads its
    /// template lists.
    /// </summary>
    class frmSMSStorage : Form
    {
        SMSStorage objstorage = new SMSStorage();
        DataGridView dgvTemplates = new DataGridView();
        TextBox txtTitle = new TextBox();
        TextBox txtMessage = new TextBox();
        Label lblCount = new Label();
        Button btnAdd = new Button();
        Button btnDelete = new Button();
        Button btnOK = new Button();

        public frmSMSStorage()
        {
            Text = "SMS Templates";
            ClientSize = new Size(520, 430);
            StartPosition = FormStartPosition.CenterParent;
            dgvTemplates.SetBounds(10, 10, 500, 220);
            dgvTemplates.ReadOnly = true;
            dgvTemplates.AllowUserToAddRows = false;
            dgvTemplates.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgvTemplates.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            dgvTemplates.BackgroundColor = SystemColors.Window;
            Label lblTitle = new Label { Text = "Title", AutoSize = true, Location = new Point(10, 243) };
            txtTitle.SetBounds(80, 240, 430, 20);
            Label lblMessage = new Label { Text = "Message", AutoSize = true, Location = new Point(10, 268) };
            txtMessage.Multiline = true;
            txtMessage.ScrollBars = ScrollBars.Vertical;
            txtMessage.SetBounds(80, 265, 430, 110);
            txtMessage.TextChanged += delegate { lblCount.Text = "Count:" + txtMessage.Text.Length; };
            lblCount.Text = "Count:0";
            lblCount.AutoSize = true;
            lblCount.Location = new Point(10, 290);
            btnAdd.Text = "Add";
            btnAdd.SetBounds(80, 390, 100, 28);
            btnAdd.Click += btnAdd_Click;
            btnDelete.Text = "Delete";
            btnDelete.SetBounds(190, 390, 100, 28);
            btnDelete.Click += btnDelete_Click;
            btnOK.Text = "OK";
            btnOK.SetBounds(410, 390, 100, 28);
            btnOK.DialogResult = DialogResult.OK;
            Controls.AddRange(new Control[] { dgvTemplates, lblTitle, txtTitle, lblMessage, txtMessage, lblCount, btnAdd, btnDelete, btnOK });
            Load += delegate { LoadTemplates(); };
        }

        void LoadTemplates()
        {
            try
            {
                dgvTemplates.DataSource = objstorage.getSMSStorage();
                dgvTemplates.Columns["ID"].Visible = false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName);
            }
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            if (txtTitle.Text.Trim() == "" || txtMessage.Text.Trim() == "")
            {
                MessageBox.Show("Please Enter Title and Message");
                return;
            }
            try
            {
                objstorage.InsertSMSStorage(0, txtTitle.Text.Trim(), txtMessage.Text);
                txtTitle.Text = "";
                txtMessage.Text = "";
                LoadTemplates();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName);
            }
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (dgvTemplates.SelectedRows.Count == 0)
            {
                MessageBox.Show("Please Select The Template Before Deleting");
                return;
            }
            try
            {
                foreach (DataGridViewRow row in dgvTemplates.SelectedRows)
                {
                    objstorage.DeleteSMSStorage(int.Parse(row.Cells["ID"].Value.ToString()));
                }
                LoadTemplates();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName);
            }
        }
    }
}
