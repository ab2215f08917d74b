/*
 * Polls one output channel. Every 400 ms the timer shows the text held in CGlobalVar.stic_DisOut,
 * then sends command 0x1B with the channel number through CGlobalVar.m_SerialComu to the address
 * typed in the combo box. Polling stops when the port is closed or a write fails.
 */
using System;
using System.Windows.Forms;

namespace D03
{
    public partial class FormLookOutput : Form
    {
        public ushort m_nChannel = 1;
        ushort m_nAddr = 1;
        public byte[] data = new byte[4];

        public FormLookOutput()
        {
            InitializeComponent();
            m_timer_LookOut.Interval = 400;
            m_timer_LookOut.Stop();
        }

        public void StartLook()
        {
            m_timer_LookOut.Start();
        }
        public void StopLook()
        {
            m_timer_LookOut.Stop();
        }

        private void m_timer_LookOut_Tick(object sender, EventArgs e)
        {
            // The value shown is taken before this tick's request is sent.
            m_Edit_LookOut.Text = CGlobalVar.stic_DisOut;
            if (CGlobalVar.m_SerialComu.m_SerialMain.IsOpen == false)
            {
                m_timer_LookOut.Stop();
                return;
            }
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
            CGlobalVar.m_SerialComu.m_SerialMain.DiscardInBuffer();
            // Unparsable address text skips this tick but keeps the timer running.
            if (!UInt16.TryParse(m_cmb_LookOutAddr.Text, out m_nAddr))
            {
                return;
            }
            CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = (byte)m_nAddr;
            CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = (byte)(m_nAddr >> 8);
            
            CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = 0x1B;
            CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 1;
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(m_nChannel);
            if (CGlobalVar.m_SerialComu.WriteCmd() == false)
            {
                m_timer_LookOut.Stop();
                MessageBox.Show("写指令失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
        }

        private void FormLookOutput_FormClosed(object sender, FormClosedEventArgs e)
        {
            m_timer_LookOut.Stop();
            this.Close();
        }

     }
}
