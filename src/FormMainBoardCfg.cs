using System;
using System.Windows.Forms;

namespace D03
{
    /// <summary>
    /// 校准板串口设置
    /// </summary>
    public partial class FormMainBoardCfg : Form
    {
        public FormMainBoardCfg()
        {
            InitializeComponent();

            m_cmb_Com.Items.AddRange(System.IO.Ports.SerialPort.GetPortNames());
            m_cmb_Com.Text = CGlobalVar.stic_strCom;
            m_cmb_Bps.Text = CGlobalVar.stic_strBps;
            m_cmb_Parity.SelectedIndex = Math.Max(0, m_cmb_Parity.Items.IndexOf(CGlobalVar.stic_strParity));
        }

        /// <summary>
        /// "确定"按钮
        /// </summary>
        private void m_button_MBOK_Click(object sender, EventArgs e)
        {
            int nBps;
            if (m_cmb_Com.Text.Trim() == "" || !int.TryParse(m_cmb_Bps.Text.Trim(), out nBps) || nBps <= 0)
            {
                MessageBox.Show("数据格式错误！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            CGlobalVar.stic_strCom = m_cmb_Com.Text.Trim();
            CGlobalVar.stic_strBps = Convert.ToString(nBps);
            CGlobalVar.stic_strParity = m_cmb_Parity.Text;
            this.DialogResult = DialogResult.OK;
        }
    }
}
