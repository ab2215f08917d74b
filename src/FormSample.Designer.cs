namespace D03
{
    partial class FormSample
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_timer_Sample = new System.Windows.Forms.Timer(this.components);
            this.m_label_OutTile = new System.Windows.Forms.Label();
            this.m_label_Unit = new System.Windows.Forms.Label();
            this.m_Edit_LookOut = new System.Windows.Forms.TextBox();
            this.m_button_SamOK = new System.Windows.Forms.Button();
            this.m_button_SamCancel = new System.Windows.Forms.Button();
            this.m_checkBox_HandIn = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // m_timer_Sample
            // 
            this.m_timer_Sample.Tick += new System.EventHandler(this.m_timer_Sample_Tick);
            // 
            // m_label_OutTile
            // 
            this.m_label_OutTile.AutoSize = true;
            this.m_label_OutTile.Location = new System.Drawing.Point(33, 29);
            this.m_label_OutTile.Name = "m_label_OutTile";
            this.m_label_OutTile.Size = new System.Drawing.Size(41, 12);
            this.m_label_OutTile.TabIndex = 7;
            this.m_label_OutTile.Text = "label1";
            // 
            // m_label_Unit
            // 
            this.m_label_Unit.AutoSize = true;
            this.m_label_Unit.Location = new System.Drawing.Point(187, 79);
            this.m_label_Unit.Name = "m_label_Unit";
            this.m_label_Unit.Size = new System.Drawing.Size(11, 12);
            this.m_label_Unit.TabIndex = 8;
            this.m_label_Unit.Text = "V";
            // 
            // m_Edit_LookOut
            // 
            this.m_Edit_LookOut.BackColor = System.Drawing.Color.Green;
            this.m_Edit_LookOut.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_Edit_LookOut.Font = new System.Drawing.Font("宋体", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.m_Edit_LookOut.ForeColor = System.Drawing.Color.Yellow;
            this.m_Edit_LookOut.Location = new System.Drawing.Point(35, 65);
            this.m_Edit_LookOut.Name = "m_Edit_LookOut";
            this.m_Edit_LookOut.Size = new System.Drawing.Size(146, 44);
            this.m_Edit_LookOut.TabIndex = 9;
            this.m_Edit_LookOut.TabStop = false;
            this.m_Edit_LookOut.Text = "4.0000";
            this.m_Edit_LookOut.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // m_button_SamOK
            // 
            this.m_button_SamOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_button_SamOK.Location = new System.Drawing.Point(35, 143);
            this.m_button_SamOK.Name = "m_button_SamOK";
            this.m_button_SamOK.Size = new System.Drawing.Size(75, 23);
            this.m_button_SamOK.TabIndex = 10;
            this.m_button_SamOK.Text = "确定";
            this.m_button_SamOK.UseVisualStyleBackColor = true;
            // 
            // m_button_SamCancel
            // 
            this.m_button_SamCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_button_SamCancel.Location = new System.Drawing.Point(155, 143);
            this.m_button_SamCancel.Name = "m_button_SamCancel";
            this.m_button_SamCancel.Size = new System.Drawing.Size(75, 23);
            this.m_button_SamCancel.TabIndex = 11;
            this.m_button_SamCancel.Text = "取消";
            this.m_button_SamCancel.UseVisualStyleBackColor = true;
            // 
            // m_checkBox_HandIn
            // 
            this.m_checkBox_HandIn.AutoSize = true;
            this.m_checkBox_HandIn.Location = new System.Drawing.Point(120, 28);
            this.m_checkBox_HandIn.Name = "m_checkBox_HandIn";
            this.m_checkBox_HandIn.Size = new System.Drawing.Size(72, 16);
            this.m_checkBox_HandIn.TabIndex = 12;
            this.m_checkBox_HandIn.Text = "手动输入";
            this.m_checkBox_HandIn.UseVisualStyleBackColor = true;
            this.m_checkBox_HandIn.CheckedChanged += new System.EventHandler(this.m_checkBox_HandIn_CheckedChanged);
            // 
            // FormSample
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(270, 199);
            this.Controls.Add(this.m_checkBox_HandIn);
            this.Controls.Add(this.m_button_SamCancel);
            this.Controls.Add(this.m_button_SamOK);
            this.Controls.Add(this.m_label_OutTile);
            this.Controls.Add(this.m_label_Unit);
            this.Controls.Add(this.m_Edit_LookOut);
            this.Name = "FormSample";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "数据采样";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormSample_FormClosed);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Timer m_timer_Sample;
        public System.Windows.Forms.Label m_label_OutTile;
        public System.Windows.Forms.Label m_label_Unit;
        private System.Windows.Forms.Button m_button_SamOK;
        private System.Windows.Forms.Button m_button_SamCancel;
        public System.Windows.Forms.TextBox m_Edit_LookOut;
        public System.Windows.Forms.CheckBox m_checkBox_HandIn;

    }
}
