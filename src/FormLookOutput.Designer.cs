namespace D03
{
    partial class FormLookOutput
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
            this.components = new System.ComponentModel.Container();
            this.m_Edit_LookOut = new System.Windows.Forms.TextBox();
            this.m_label_Unit = new System.Windows.Forms.Label();
            this.m_timer_LookOut = new System.Windows.Forms.Timer(this.components);
            this.m_cmb_LookOutAddr = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // m_Edit_LookOut
            // 
            this.m_Edit_LookOut.BackColor = System.Drawing.Color.Green;
            this.m_Edit_LookOut.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_Edit_LookOut.Font = new System.Drawing.Font("宋体", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.m_Edit_LookOut.ForeColor = System.Drawing.Color.Yellow;
            this.m_Edit_LookOut.Location = new System.Drawing.Point(14, 69);
            this.m_Edit_LookOut.Name = "m_Edit_LookOut";
            this.m_Edit_LookOut.ReadOnly = true;
            this.m_Edit_LookOut.Size = new System.Drawing.Size(146, 44);
            this.m_Edit_LookOut.TabIndex = 6;
            this.m_Edit_LookOut.TabStop = false;
            this.m_Edit_LookOut.Text = "4.0000";
            this.m_Edit_LookOut.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // m_label_Unit
            // 
            this.m_label_Unit.AutoSize = true;
            this.m_label_Unit.Location = new System.Drawing.Point(164, 89);
            this.m_label_Unit.Name = "m_label_Unit";
            this.m_label_Unit.Size = new System.Drawing.Size(11, 12);
            this.m_label_Unit.TabIndex = 3;
            this.m_label_Unit.Text = "V";
            // 
            // m_timer_LookOut
            // 
            this.m_timer_LookOut.Tick += new System.EventHandler(this.m_timer_LookOut_Tick);
            // 
            // m_cmb_LookOutAddr
            // 
            this.m_cmb_LookOutAddr.FormattingEnabled = true;
            this.m_cmb_LookOutAddr.Location = new System.Drawing.Point(71, 22);
            this.m_cmb_LookOutAddr.Name = "m_cmb_LookOutAddr";
            this.m_cmb_LookOutAddr.Size = new System.Drawing.Size(87, 20);
            this.m_cmb_LookOutAddr.TabIndex = 7;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 25);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 12);
            this.label1.TabIndex = 8;
            this.label1.Text = "地  址";
            // 
            // FormLookOutput
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(187, 162);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.m_cmb_LookOutAddr);
            this.Controls.Add(this.m_label_Unit);
            this.Controls.Add(this.m_Edit_LookOut);
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(203, 200);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(203, 178);
            this.Name = "FormLookOutput";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "输出";
            this.TransparencyKey = System.Drawing.SystemColors.Window;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormLookOutput_FormClosed);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Timer m_timer_LookOut;
        public System.Windows.Forms.Label m_label_Unit;
        public System.Windows.Forms.TextBox m_Edit_LookOut;
        private System.Windows.Forms.Label label1;
        public System.Windows.Forms.ComboBox m_cmb_LookOutAddr;
    }
}
