namespace D03
{
    partial class FormDacRef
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
            this.m_Edit_DacRef05 = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.m_Edit_DacRef45 = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.m_Edit_DacRef20 = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.m_Edit_DacRef4 = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.m_button_MBOK = new System.Windows.Forms.Button();
            this.m_button_MBCancel = new System.Windows.Forms.Button();
            this.m_checkBox_Chgable = new System.Windows.Forms.CheckBox();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(25, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(59, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "\"1V\"基准:";
            // 
            // m_Edit_DacRef05
            // 
            this.m_Edit_DacRef05.Location = new System.Drawing.Point(90, 21);
            this.m_Edit_DacRef05.Name = "m_Edit_DacRef05";
            this.m_Edit_DacRef05.Size = new System.Drawing.Size(100, 21);
            this.m_Edit_DacRef05.TabIndex = 1;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.m_Edit_DacRef45);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.m_Edit_DacRef05);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new System.Drawing.Point(18, 31);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(229, 89);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "电压输出(最大值超过5V)";
            // 
            // m_Edit_DacRef45
            // 
            this.m_Edit_DacRef45.Location = new System.Drawing.Point(90, 57);
            this.m_Edit_DacRef45.Name = "m_Edit_DacRef45";
            this.m_Edit_DacRef45.Size = new System.Drawing.Size(100, 21);
            this.m_Edit_DacRef45.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(25, 60);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(59, 12);
            this.label3.TabIndex = 2;
            this.label3.Text = "\"5V\"基准:";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.m_Edit_DacRef20);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.m_Edit_DacRef4);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Location = new System.Drawing.Point(18, 126);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(229, 94);
            this.groupBox2.TabIndex = 3;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "电流输出";
            // 
            // m_Edit_DacRef20
            // 
            this.m_Edit_DacRef20.Location = new System.Drawing.Point(88, 60);
            this.m_Edit_DacRef20.Name = "m_Edit_DacRef20";
            this.m_Edit_DacRef20.Size = new System.Drawing.Size(100, 21);
            this.m_Edit_DacRef20.TabIndex = 7;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(23, 63);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(59, 12);
            this.label2.TabIndex = 6;
            this.label2.Text = "20mA基准:";
            // 
            // m_Edit_DacRef4
            // 
            this.m_Edit_DacRef4.Location = new System.Drawing.Point(88, 24);
            this.m_Edit_DacRef4.Name = "m_Edit_DacRef4";
            this.m_Edit_DacRef4.Size = new System.Drawing.Size(100, 21);
            this.m_Edit_DacRef4.TabIndex = 5;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(23, 27);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(53, 12);
            this.label4.TabIndex = 4;
            this.label4.Text = "4mA基准:";
            // 
            // m_button_MBOK
            // 
            this.m_button_MBOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_button_MBOK.Image = global::D03.Properties.Resources.OK;
            this.m_button_MBOK.Location = new System.Drawing.Point(34, 226);
            this.m_button_MBOK.Name = "m_button_MBOK";
            this.m_button_MBOK.Size = new System.Drawing.Size(85, 31);
            this.m_button_MBOK.TabIndex = 44;
            this.m_button_MBOK.Text = "确\u3000定";
            this.m_button_MBOK.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_button_MBOK.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.m_button_MBOK.UseVisualStyleBackColor = true;
            this.m_button_MBOK.Click += new System.EventHandler(this.m_button_MBOK_Click);
            // 
            // m_button_MBCancel
            // 
            this.m_button_MBCancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.m_button_MBCancel.DialogResult = System.Windows.Forms.DialogResult.No;
            this.m_button_MBCancel.Image = global::D03.Properties.Resources.Cancel;
            this.m_button_MBCancel.Location = new System.Drawing.Point(143, 226);
            this.m_button_MBCancel.Name = "m_button_MBCancel";
            this.m_button_MBCancel.Size = new System.Drawing.Size(94, 31);
            this.m_button_MBCancel.TabIndex = 45;
            this.m_button_MBCancel.Text = "取  消";
            this.m_button_MBCancel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_button_MBCancel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.m_button_MBCancel.UseVisualStyleBackColor = true;
            // 
            // m_checkBox_Chgable
            // 
            this.m_checkBox_Chgable.AutoSize = true;
            this.m_checkBox_Chgable.Location = new System.Drawing.Point(18, 9);
            this.m_checkBox_Chgable.Name = "m_checkBox_Chgable";
            this.m_checkBox_Chgable.Size = new System.Drawing.Size(192, 16);
            this.m_checkBox_Chgable.TabIndex = 46;
            this.m_checkBox_Chgable.Text = "修改（具体参数需和厂家联系）";
            this.m_checkBox_Chgable.UseVisualStyleBackColor = true;
            this.m_checkBox_Chgable.CheckedChanged += new System.EventHandler(this.m_checkBox_Chgable_CheckedChanged);
            // 
            // FormDacRef
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(270, 269);
            this.Controls.Add(this.m_checkBox_Chgable);
            this.Controls.Add(this.m_button_MBOK);
            this.Controls.Add(this.m_button_MBCancel);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Name = "FormDacRef";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "DAC基准设置";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox m_Edit_DacRef05;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.TextBox m_Edit_DacRef45;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox m_Edit_DacRef20;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox m_Edit_DacRef4;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button m_button_MBCancel;
        private System.Windows.Forms.Button m_button_MBOK;
        private System.Windows.Forms.CheckBox m_checkBox_Chgable;
    }
}
