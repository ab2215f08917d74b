namespace D03
{
    partial class FormMainBoardCfg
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.m_cmb_Com = new System.Windows.Forms.ComboBox();
            this.m_cmb_Bps = new System.Windows.Forms.ComboBox();
            this.m_cmb_Parity = new System.Windows.Forms.ComboBox();
            this.m_button_MBOK = new System.Windows.Forms.Button();
            this.m_button_MBCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(25, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 12);
            this.label1.Text = "串  口";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(25, 58);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(41, 12);
            this.label2.Text = "波特率";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(25, 92);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(41, 12);
            this.label3.Text = "校  验";
            // 
            // m_cmb_Com
            // 
            this.m_cmb_Com.Location = new System.Drawing.Point(90, 21);
            this.m_cmb_Com.Name = "m_cmb_Com";
            this.m_cmb_Com.Size = new System.Drawing.Size(140, 20);
            this.m_cmb_Com.TabIndex = 0;
            // 
            // m_cmb_Bps
            // 
            this.m_cmb_Bps.Items.AddRange(new object[] {
            "2400",
            "4800",
            "9600",
            "19200",
            "38400",
            "57600",
            "115200"});
            this.m_cmb_Bps.Location = new System.Drawing.Point(90, 55);
            this.m_cmb_Bps.Name = "m_cmb_Bps";
            this.m_cmb_Bps.Size = new System.Drawing.Size(140, 20);
            this.m_cmb_Bps.TabIndex = 1;
            // 
            // m_cmb_Parity
            // 
            this.m_cmb_Parity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_cmb_Parity.Items.AddRange(new object[] {
            "None",
            "Odd",
            "Even"});
            this.m_cmb_Parity.Location = new System.Drawing.Point(90, 89);
            this.m_cmb_Parity.Name = "m_cmb_Parity";
            this.m_cmb_Parity.Size = new System.Drawing.Size(140, 20);
            this.m_cmb_Parity.TabIndex = 2;
            // 
            // m_button_MBOK
            // 
            this.m_button_MBOK.Image = global::D03.Properties.Resources.OK;
            this.m_button_MBOK.Location = new System.Drawing.Point(27, 130);
            this.m_button_MBOK.Name = "m_button_MBOK";
            this.m_button_MBOK.Size = new System.Drawing.Size(85, 31);
            this.m_button_MBOK.TabIndex = 3;
            this.m_button_MBOK.Text = "确\u3000定";
            this.m_button_MBOK.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_button_MBOK.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.m_button_MBOK.UseVisualStyleBackColor = true;
            this.m_button_MBOK.Click += new System.EventHandler(this.m_button_MBOK_Click);
            // 
            // m_button_MBCancel
            // 
            this.m_button_MBCancel.DialogResult = System.Windows.Forms.DialogResult.No;
            this.m_button_MBCancel.Image = global::D03.Properties.Resources.Cancel;
            this.m_button_MBCancel.Location = new System.Drawing.Point(136, 130);
            this.m_button_MBCancel.Name = "m_button_MBCancel";
            this.m_button_MBCancel.Size = new System.Drawing.Size(94, 31);
            this.m_button_MBCancel.TabIndex = 4;
            this.m_button_MBCancel.Text = "取  消";
            this.m_button_MBCancel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_button_MBCancel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.m_button_MBCancel.UseVisualStyleBackColor = true;
            // 
            // FormMainBoardCfg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(260, 180);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.m_cmb_Com);
            this.Controls.Add(this.m_cmb_Bps);
            this.Controls.Add(this.m_cmb_Parity);
            this.Controls.Add(this.m_button_MBOK);
            this.Controls.Add(this.m_button_MBCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "FormMainBoardCfg";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "校准板设置";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        public System.Windows.Forms.ComboBox m_cmb_Com;
        public System.Windows.Forms.ComboBox m_cmb_Bps;
        public System.Windows.Forms.ComboBox m_cmb_Parity;
        private System.Windows.Forms.Button m_button_MBOK;
        private System.Windows.Forms.Button m_button_MBCancel;
    }
}
