using System.ComponentModel;
using System.Windows.Forms;
using Ascend.Windows.Forms;
using System.Drawing;

namespace ImporterAndExporter
{
    partial class TextFileImporter
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.gp = new System.Windows.Forms.GroupBox();
            this.btnBack = new Ascend.Windows.Forms.GradientNavigationButton();
            this.btnCancel = new Ascend.Windows.Forms.GradientNavigationButton();
            this.btnOK = new Ascend.Windows.Forms.GradientNavigationButton();
            this.cboColSeperator = new System.Windows.Forms.ComboBox();
            this.cboRowSeperator = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.nmrTgtPos = new System.Windows.Forms.NumericUpDown();
            this.label4 = new System.Windows.Forms.Label();
            this.nmrNameColumnIndex = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.gp.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nmrTgtPos)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nmrNameColumnIndex)).BeginInit();
            this.SuspendLayout();
            // 
            // gp
            // 
            this.gp.Controls.Add(this.btnBack);
            this.gp.Controls.Add(this.btnCancel);
            this.gp.Controls.Add(this.btnOK);
            this.gp.Controls.Add(this.cboColSeperator);
            this.gp.Controls.Add(this.cboRowSeperator);
            this.gp.Controls.Add(this.label3);
            this.gp.Controls.Add(this.label2);
            this.gp.Controls.Add(this.nmrTgtPos);
            this.gp.Controls.Add(this.label4);
            this.gp.Controls.Add(this.nmrNameColumnIndex);
            this.gp.Controls.Add(this.label1);
            this.gp.Location = new System.Drawing.Point(11, 12);
            this.gp.Name = "gp";
            this.gp.Size = new System.Drawing.Size(410, 183);
            this.gp.TabIndex = 0;
            this.gp.TabStop = false;
            // 
            // btnBack
            // 
            // 
            // 
            // 
            this.btnBack.ActiveGradientHighColor = System.Drawing.Color.White;
            this.btnBack.ActiveGradientLowColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(159)))), ((int)(((byte)(255)))));
            this.btnBack.CornerRadius = new Ascend.CornerRadius(12);
            this.btnBack.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnBack.GradientHighColor = System.Drawing.Color.White;
            this.btnBack.GradientLowColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(159)))), ((int)(((byte)(255)))));
            this.btnBack.Location = new System.Drawing.Point(281, 138);
            this.btnBack.LowColorLuminance = 2F;
            this.btnBack.Name = "btnBack";
            this.btnBack.RenderMode = Ascend.Windows.Forms.RenderMode.Gradient;
            this.btnBack.Size = new System.Drawing.Size(116, 23);
            this.btnBack.StayActiveAfterClick = false;
            this.btnBack.TabIndex = 13;
            this.btnBack.Text = "Back";
            this.btnBack.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // btnCancel
            // 
            // 
            // 
            // 
            this.btnCancel.ActiveGradientHighColor = System.Drawing.Color.White;
            this.btnCancel.ActiveGradientLowColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(159)))), ((int)(((byte)(255)))));
            this.btnCancel.CornerRadius = new Ascend.CornerRadius(12);
            this.btnCancel.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCancel.GradientHighColor = System.Drawing.Color.White;
            this.btnCancel.GradientLowColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(159)))), ((int)(((byte)(255)))));
            this.btnCancel.Location = new System.Drawing.Point(145, 138);
            this.btnCancel.LowColorLuminance = 2F;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.RenderMode = Ascend.Windows.Forms.RenderMode.Gradient;
            this.btnCancel.Size = new System.Drawing.Size(116, 23);
            this.btnCancel.StayActiveAfterClick = false;
            this.btnCancel.TabIndex = 12;
            this.btnCancel.Text = "Close";
            this.btnCancel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            // 
            // 
            // 
            this.btnOK.ActiveGradientHighColor = System.Drawing.Color.White;
            this.btnOK.ActiveGradientLowColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(159)))), ((int)(((byte)(255)))));
            this.btnOK.CornerRadius = new Ascend.CornerRadius(12);
            this.btnOK.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnOK.GradientHighColor = System.Drawing.Color.White;
            this.btnOK.GradientLowColor = System.Drawing.Color.FromArgb(((int)(((byte)(72)))), ((int)(((byte)(159)))), ((int)(((byte)(255)))));
            this.btnOK.Location = new System.Drawing.Point(13, 138);
            this.btnOK.LowColorLuminance = 2F;
            this.btnOK.Name = "btnOK";
            this.btnOK.RenderMode = Ascend.Windows.Forms.RenderMode.Gradient;
            this.btnOK.Size = new System.Drawing.Size(116, 23);
            this.btnOK.StayActiveAfterClick = false;
            this.btnOK.TabIndex = 11;
            this.btnOK.Text = "OK";
            this.btnOK.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // cboColSeperator
            // 
            this.cboColSeperator.FormattingEnabled = true;
            this.cboColSeperator.Items.AddRange(new object[] {
            ",",
            ":",
            ";",
            "*",
            "SPACE",
            "ENTER",
            "NONE"});
            this.cboColSeperator.Location = new System.Drawing.Point(135, 53);
            this.cboColSeperator.Name = "cboColSeperator";
            this.cboColSeperator.Size = new System.Drawing.Size(126, 21);
            this.cboColSeperator.TabIndex = 3;
            // 
            // cboRowSeperator
            // 
            this.cboRowSeperator.FormattingEnabled = true;
            this.cboRowSeperator.Items.AddRange(new object[] {
            ",",
            ":",
            ";",
            "*",
            "SPACE",
            "ENTER"});
            this.cboRowSeperator.Location = new System.Drawing.Point(135, 25);
            this.cboRowSeperator.Name = "cboRowSeperator";
            this.cboRowSeperator.Size = new System.Drawing.Size(126, 21);
            this.cboRowSeperator.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(38, 56);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(91, 13);
            this.label3.TabIndex = 2;
            this.label3.Text = "Column Seperator";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(51, 28);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(78, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Row Seperator";
            // 
            // nmrTgtPos
            // 
            this.nmrTgtPos.Location = new System.Drawing.Point(135, 106);
            this.nmrTgtPos.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.nmrTgtPos.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nmrTgtPos.Name = "nmrTgtPos";
            this.nmrTgtPos.Size = new System.Drawing.Size(58, 20);
            this.nmrTgtPos.TabIndex = 1;
            this.nmrTgtPos.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(45, 108);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(84, 13);
            this.label4.TabIndex = 0;
            this.label4.Text = "Mobile No Index";
            // 
            // nmrNameColumnIndex
            // 
            this.nmrNameColumnIndex.Location = new System.Drawing.Point(135, 80);
            this.nmrNameColumnIndex.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.nmrNameColumnIndex.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nmrNameColumnIndex.Name = "nmrNameColumnIndex";
            this.nmrNameColumnIndex.Size = new System.Drawing.Size(58, 20);
            this.nmrNameColumnIndex.TabIndex = 1;
            this.nmrNameColumnIndex.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(28, 82);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(102, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Name Column Index";
            // 
            // TextFileImporter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(433, 209);
            this.Controls.Add(this.gp);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TextFileImporter";
            this.Text = "Text File Importer";
            this.Load += new System.EventHandler(this.TextFileImporter_Load);
            this.Activated += new System.EventHandler(this.TextFileImporter_Activated);
            this.gp.ResumeLayout(false);
            this.gp.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nmrTgtPos)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nmrNameColumnIndex)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
        private GroupBox gp;
        private NumericUpDown nmrNameColumnIndex;
        private Label label1;
        private ComboBox cboColSeperator;
        private ComboBox cboRowSeperator;
        private Label label3;
        private Label label2;
        private GradientNavigationButton btnBack;
        private GradientNavigationButton btnCancel;
        private GradientNavigationButton btnOK;
        private NumericUpDown nmrTgtPos;
        private Label label4;
    }
}
