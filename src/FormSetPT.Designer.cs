namespace D03
{
    partial class FormSetPT
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.m_button_MBCancel = new System.Windows.Forms.Button();
            this.m_button_MBOK = new System.Windows.Forms.Button();
            this.m_Edit_AddP1 = new System.Windows.Forms.TextBox();
            this.m_Edit_AddP2 = new System.Windows.Forms.TextBox();
            this.m_Edit_AddP4 = new System.Windows.Forms.TextBox();
            this.m_Edit_AddP3 = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label9 = new System.Windows.Forms.Label();
            this.m_cmb_AddPUnit = new System.Windows.Forms.ComboBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label10 = new System.Windows.Forms.Label();
            this.m_cmb_AddTUnit = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.m_Edit_AddT3 = new System.Windows.Forms.TextBox();
            this.m_Edit_AddT4 = new System.Windows.Forms.TextBox();
            this.m_Edit_AddT2 = new System.Windows.Forms.TextBox();
            this.m_Edit_AddT1 = new System.Windows.Forms.TextBox();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_button_MBCancel
            // 
            this.m_button_MBCancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.m_button_MBCancel.DialogResult = System.Windows.Forms.DialogResult.No;
            this.m_button_MBCancel.Image = global::D03.Properties.Resources.Cancel;
            this.m_button_MBCancel.Location = new System.Drawing.Point(153, 254);
            this.m_button_MBCancel.Name = "m_button_MBCancel";
            this.m_button_MBCancel.Size = new System.Drawing.Size(94, 31);
            this.m_button_MBCancel.TabIndex = 45;
            this.m_button_MBCancel.Text = "取  消";
            this.m_button_MBCancel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_button_MBCancel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.m_button_MBCancel.UseVisualStyleBackColor = true;
            // 
            // m_button_MBOK
            // 
            this.m_button_MBOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_button_MBOK.Image = global::D03.Properties.Resources.OK;
            this.m_button_MBOK.Location = new System.Drawing.Point(31, 254);
            this.m_button_MBOK.Name = "m_button_MBOK";
            this.m_button_MBOK.Size = new System.Drawing.Size(85, 31);
            this.m_button_MBOK.TabIndex = 44;
            this.m_button_MBOK.Text = "确\u3000定";
            this.m_button_MBOK.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_button_MBOK.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.m_button_MBOK.UseVisualStyleBackColor = true;
            // 
            // m_Edit_AddP1
            // 
            this.m_Edit_AddP1.Location = new System.Drawing.Point(35, 50);
            this.m_Edit_AddP1.Name = "m_Edit_AddP1";
            this.m_Edit_AddP1.Size = new System.Drawing.Size(77, 21);
            this.m_Edit_AddP1.TabIndex = 46;
            // 
            // m_Edit_AddP2
            // 
            this.m_Edit_AddP2.Location = new System.Drawing.Point(181, 50);
            this.m_Edit_AddP2.Name = "m_Edit_AddP2";
            this.m_Edit_AddP2.Size = new System.Drawing.Size(77, 21);
            this.m_Edit_AddP2.TabIndex = 47;
            // 
            // m_Edit_AddP4
            // 
            this.m_Edit_AddP4.Location = new System.Drawing.Point(181, 77);
            this.m_Edit_AddP4.Name = "m_Edit_AddP4";
            this.m_Edit_AddP4.Size = new System.Drawing.Size(77, 21);
            this.m_Edit_AddP4.TabIndex = 48;
            // 
            // m_Edit_AddP3
            // 
            this.m_Edit_AddP3.Location = new System.Drawing.Point(35, 77);
            this.m_Edit_AddP3.Name = "m_Edit_AddP3";
            this.m_Edit_AddP3.Size = new System.Drawing.Size(77, 21);
            this.m_Edit_AddP3.TabIndex = 49;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 53);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(17, 12);
            this.label1.TabIndex = 54;
            this.label1.Text = "P1";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(147, 53);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(17, 12);
            this.label2.TabIndex = 55;
            this.label2.Text = "P2";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(147, 80);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(17, 12);
            this.label3.TabIndex = 56;
            this.label3.Text = "P4";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(8, 80);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(17, 12);
            this.label4.TabIndex = 57;
            this.label4.Text = "P3";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label9);
            this.groupBox1.Controls.Add(this.m_cmb_AddPUnit);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.m_Edit_AddP3);
            this.groupBox1.Controls.Add(this.m_Edit_AddP4);
            this.groupBox1.Controls.Add(this.m_Edit_AddP2);
            this.groupBox1.Controls.Add(this.m_Edit_AddP1);
            this.groupBox1.Location = new System.Drawing.Point(4, 13);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(270, 109);
            this.groupBox1.TabIndex = 58;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "压力设置";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(8, 23);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(41, 12);
            this.label9.TabIndex = 60;
            this.label9.Text = "单  位";
            // 
            // m_cmb_AddPUnit
            // 
            this.m_cmb_AddPUnit.FormattingEnabled = true;
            this.m_cmb_AddPUnit.Items.AddRange(new object[] {
            "Pa",
            "kpa",
            "Mpa",
            "bar",
            "psi"});
            this.m_cmb_AddPUnit.Location = new System.Drawing.Point(68, 20);
            this.m_cmb_AddPUnit.Name = "m_cmb_AddPUnit";
            this.m_cmb_AddPUnit.Size = new System.Drawing.Size(83, 20);
            this.m_cmb_AddPUnit.TabIndex = 59;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label10);
            this.groupBox2.Controls.Add(this.m_cmb_AddTUnit);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Controls.Add(this.label7);
            this.groupBox2.Controls.Add(this.label8);
            this.groupBox2.Controls.Add(this.m_Edit_AddT3);
            this.groupBox2.Controls.Add(this.m_Edit_AddT4);
            this.groupBox2.Controls.Add(this.m_Edit_AddT2);
            this.groupBox2.Controls.Add(this.m_Edit_AddT1);
            this.groupBox2.Location = new System.Drawing.Point(4, 128);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(270, 111);
            this.groupBox2.TabIndex = 59;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "温度设置";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(8, 25);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(41, 12);
            this.label10.TabIndex = 61;
            this.label10.Text = "单  位";
            // 
            // m_cmb_AddTUnit
            // 
            this.m_cmb_AddTUnit.FormattingEnabled = true;
            this.m_cmb_AddTUnit.Items.AddRange(new object[] {
            "℃",
            "F"});
            this.m_cmb_AddTUnit.Location = new System.Drawing.Point(68, 22);
            this.m_cmb_AddTUnit.Name = "m_cmb_AddTUnit";
            this.m_cmb_AddTUnit.Size = new System.Drawing.Size(83, 20);
            this.m_cmb_AddTUnit.TabIndex = 58;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(8, 84);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(17, 12);
            this.label5.TabIndex = 57;
            this.label5.Text = "T3";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(147, 84);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(17, 12);
            this.label6.TabIndex = 56;
            this.label6.Text = "T4";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(147, 57);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(17, 12);
            this.label7.TabIndex = 55;
            this.label7.Text = "T2";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(8, 57);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(17, 12);
            this.label8.TabIndex = 54;
            this.label8.Text = "T1";
            // 
            // m_Edit_AddT3
            // 
            this.m_Edit_AddT3.Location = new System.Drawing.Point(35, 81);
            this.m_Edit_AddT3.Name = "m_Edit_AddT3";
            this.m_Edit_AddT3.Size = new System.Drawing.Size(77, 21);
            this.m_Edit_AddT3.TabIndex = 49;
            // 
            // m_Edit_AddT4
            // 
            this.m_Edit_AddT4.Location = new System.Drawing.Point(181, 81);
            this.m_Edit_AddT4.Name = "m_Edit_AddT4";
            this.m_Edit_AddT4.Size = new System.Drawing.Size(77, 21);
            this.m_Edit_AddT4.TabIndex = 48;
            // 
            // m_Edit_AddT2
            // 
            this.m_Edit_AddT2.Location = new System.Drawing.Point(181, 54);
            this.m_Edit_AddT2.Name = "m_Edit_AddT2";
            this.m_Edit_AddT2.Size = new System.Drawing.Size(77, 21);
            this.m_Edit_AddT2.TabIndex = 47;
            // 
            // m_Edit_AddT1
            // 
            this.m_Edit_AddT1.Location = new System.Drawing.Point(35, 54);
            this.m_Edit_AddT1.Name = "m_Edit_AddT1";
            this.m_Edit_AddT1.Size = new System.Drawing.Size(77, 21);
            this.m_Edit_AddT1.TabIndex = 46;
            // 
            // FormSetPT
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 297);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.m_button_MBCancel);
            this.Controls.Add(this.m_button_MBOK);
            this.Name = "FormSetPT";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "采样温度压力设置";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button m_button_MBCancel;
        private System.Windows.Forms.Button m_button_MBOK;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        public System.Windows.Forms.TextBox m_Edit_AddP1;
        public System.Windows.Forms.TextBox m_Edit_AddP2;
        public System.Windows.Forms.TextBox m_Edit_AddP4;
        public System.Windows.Forms.TextBox m_Edit_AddP3;
        public System.Windows.Forms.TextBox m_Edit_AddT3;
        public System.Windows.Forms.TextBox m_Edit_AddT4;
        public System.Windows.Forms.TextBox m_Edit_AddT2;
        public System.Windows.Forms.TextBox m_Edit_AddT1;
        public System.Windows.Forms.ComboBox m_cmb_AddPUnit;
        public System.Windows.Forms.ComboBox m_cmb_AddTUnit;
    }
}
