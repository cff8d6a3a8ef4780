using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace ADVANCEDSMSALL
{
    /// <summary>
    /// Upkeep of the contact groups: the members of the group chosen or typed in the box are
    /// listed; a member is added from the name and mobile number boxes (a new group name makes a
    /// new group), the selected members are deleted, or the whole group is. Each change is stored
    /// at once; the caller reloads its group lists when the dialog closes.
    /// </summary>
    class frmGroups : Form
    {
        Groups objgroup = new Groups();
        DataTable dtmembers = new DataTable();
        ComboBox cmbGroup = new ComboBox();
        DataGridView dgvMembers = new DataGridView();
        TextBox txtName = new TextBox();
        TextBox txtMobileNo = new TextBox();
        Button btnAddMember = new Button();
        Button btnDeleteMember = new Button();
        Button btnDeleteGroup = new Button();
        Button btnClose = new Button();

        public frmGroups()
        {
            Text = "Groups";
            ClientSize = new Size(520, 400);
            StartPosition = FormStartPosition.CenterParent;
            Label lblGroup = new Label { Text = "Group", AutoSize = true, Location = new Point(10, 13) };
            cmbGroup.SetBounds(80, 10, 300, 21);
            cmbGroup.TextChanged += delegate { ShowMembers(); };
            btnDeleteGroup.Text = "Delete Group";
            btnDeleteGroup.SetBounds(390, 8, 120, 26);
            btnDeleteGroup.Click += btnDeleteGroup_Click;
            dgvMembers.SetBounds(10, 40, 500, 220);
            dgvMembers.ReadOnly = true;
            dgvMembers.AllowUserToAddRows = false;
            dgvMembers.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgvMembers.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            dgvMembers.BackgroundColor = SystemColors.Window;
            Label lblName = new Label { Text = "Name", AutoSize = true, Location = new Point(10, 273) };
            txtName.SetBounds(80, 270, 300, 20);
            Label lblMobileNo = new Label { Text = "Mobile No", AutoSize = true, Location = new Point(10, 298) };
            txtMobileNo.SetBounds(80, 295, 300, 20);
            btnAddMember.Text = "Add Member";
            btnAddMember.SetBounds(80, 330, 120, 28);
            btnAddMember.Click += btnAddMember_Click;
            btnDeleteMember.Text = "Delete Member";
            btnDeleteMember.SetBounds(210, 330, 120, 28);
            btnDeleteMember.Click += btnDeleteMember_Click;
            btnClose.Text = "Close";
            btnClose.SetBounds(410, 360, 100, 28);
            btnClose.DialogResult = DialogResult.OK;
            Controls.AddRange(new Control[] { lblGroup, cmbGroup, btnDeleteGroup, dgvMembers, lblName, txtName, lblMobileNo, txtMobileNo, btnAddMember, btnDeleteMember, btnClose });
            Load += delegate { LoadGroups(""); };
        }

        /// <summary>
        /// Reloads the group names and the members, then shows the given group.
        /// </summary>
        void LoadGroups(string groupname)
        {
            try
            {
                dtmembers = objgroup.getGroupNames();
                cmbGroup.DataSource = objgroup.getgroups();
                cmbGroup.DisplayMember = "GroupName";
                cmbGroup.SelectedIndex = -1;
                cmbGroup.Text = groupname;
                ShowMembers();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName);
            }
        }

        void ShowMembers()
        {
            DataTable dt = dtmembers.Copy();
            dt.DefaultView.RowFilter = "GroupName='" + cmbGroup.Text.Replace("'", "''") + "'";
            dgvMembers.DataSource = dt.DefaultView.ToTable();
            if (dgvMembers.Columns.Contains("Id"))
            {
                dgvMembers.Columns["Id"].Visible = false;
                dgvMembers.Columns["GroupName"].Visible = false;
                dgvMembers.Columns["PersonName"].HeaderText = "Name";
                dgvMembers.Columns["MobileNo"].HeaderText = "Mobile No";
            }
        }

        private void btnAddMember_Click(object sender, EventArgs e)
        {
            if (cmbGroup.Text.Trim() == "" || txtMobileNo.Text.Trim() == "")
            {
                MessageBox.Show("Please Enter Group Name and Mobile No");
                return;
            }
            try
            {
                objgroup.InsertGroupNames(0, cmbGroup.Text.Trim(), txtName.Text.Trim(), txtMobileNo.Text.Trim());
                txtName.Text = "";
                txtMobileNo.Text = "";
                LoadGroups(cmbGroup.Text.Trim());
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName);
            }
        }

        private void btnDeleteMember_Click(object sender, EventArgs e)
        {
            if (dgvMembers.SelectedRows.Count == 0)
            {
                MessageBox.Show("Please Select The Member Before Deleting");
                return;
            }
            try
            {
                foreach (DataGridViewRow row in dgvMembers.SelectedRows)
                {
                    objgroup.DeleteGroupNames(int.Parse(row.Cells["Id"].Value.ToString()));
                }
                LoadGroups(cmbGroup.Text);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName);
            }
        }

        private void btnDeleteGroup_Click(object sender, EventArgs e)
        {
            if (cmbGroup.Text == "")
            {
                MessageBox.Show("Please Select The Group Before Deleting");
                return;
            }
            try
            {
                objgroup.DeleteGroups(cmbGroup.Text);
                LoadGroups("");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName);
            }
        }
    }
}
