/*
 * Polls a device for a sample value on a 400 ms timer: each tick shows CGlobalVar.stic_DisOut in
 * the large text box, then sends command 0x1B with the device address and channel over the shared
 * serial port. Polling starts only when StartLook is called, and stops itself if the port is
 * closed or the write fails. Checking the manual-entry box pauses polling and makes the box
 * editable.
 */
using System;
using System.Windows.Forms;
using System.IO.Ports;

namespace D03
{
    public partial class FormSample : Form
    {
        /// <summary>
        /// Channel number sent as the single data item of each sample command.
        /// </summary>
        public ushort m_nChannel = 1;
        public ushort m_nAddr = 1;
        public byte[] data = new byte[4];

        public FormSample()
        {
            InitializeComponent();
            this.m_timer_Sample.Interval = 400;
            m_timer_Sample.Stop();
        }

        public void StartLook()
        {

            this.m_timer_Sample.Start();
                     
        }

        public void StopLook()
        {
            this.m_timer_Sample.Stop();
        }

        private void m_timer_Sample_Tick(object sender, EventArgs e)
        {
            //读实际值
            this.m_Edit_LookOut.Text = CGlobalVar.stic_DisOut;
            if (!CGlobalVar.m_SerialComu.m_SerialMain.IsOpen)   //如果没打开就不执不行下面程序了
            {
                m_timer_Sample.Stop();
                return;
            }
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();   //清除命令
            // Discards leftover input bytes before this request goes out.
            CGlobalVar.m_SerialComu.m_SerialMain.DiscardInBuffer();     //丢弃缓存
            // Address is split low byte then high byte; e.g. 0x0102 gives AddrL 0x02, AddrH 0x01.
            CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = (byte)this.m_nAddr;
            CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = (byte)(this.m_nAddr >> 8);
            CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = 0x1B;
            CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 1;
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(m_nChannel);
            if (!CGlobalVar.m_SerialComu.WriteCmd())  //发送命令
            {
                m_timer_Sample.Stop();
                MessageBox.Show("写指令失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void FormSample_FormClosed(object sender, FormClosedEventArgs e)
        {
            this.m_timer_Sample.Stop();
            this.Close();
        }

        private void m_checkBox_HandIn_CheckedChanged(object sender, EventArgs e)
        {
            if (this.m_checkBox_HandIn.Checked)
            {
                m_timer_Sample.Stop();
                m_Edit_LookOut.ReadOnly = false;
            }
            else
            {
                // Unchecking restarts polling even if StartLook was never called.
                m_timer_Sample.Start();
                m_Edit_LookOut.ReadOnly = true;
            }
        }
    }
}
