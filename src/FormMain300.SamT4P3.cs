using System;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.IO.Ports;

namespace D03
{
    public partial class FormMain300 : System.Windows.Forms.Form
    {

        private void m_button_SamT4P3_Click(object sender, System.EventArgs e)
        {
            while (ListeningTh)
            {
                Application.DoEvents();
            }
            int nAdc = 0;
            int nUDSysNum = Convert.ToInt32(m_cmb_SysNum.Text.Trim());
            string[] nstrCutDirStr = new string[16];
            string nstrOutStr;
            int i, j;
            int k = nUDSysNum;
            ushort nFreLow;
            ushort nChannel;
            m_progressBar_Main.Value = 0;
            if (!CGlobalVar.m_SerialComu.m_SerialMain.IsOpen)
            {
                MessageBox.Show("串口尚未打开!", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (m_Edit_OWIState_Cal.Text == "OWI关闭")
            {
                if (MessageBox.Show("OWI通信尚未激活，是否重新激活", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.Cancel)
                {
                    return;
                }
                if (SendCmdActiveOWI(0) == false)
                {
                    MessageBox.Show("OWI激活失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    m_Edit_OWIState.Text = "OWI关闭";
                    m_Edit_OWIState.BackColor = Color.Red;
                    m_Edit_OWIState_Cal.Text = "OWI关闭";
                    m_Edit_OWIState_Cal.BackColor = Color.Red;
                    return;
                }
                m_button_OWIACT_Cal.Text = "测量模式";
                m_Edit_OWIState.Text = "OWI打开";
                m_Edit_OWIState.BackColor = Color.Green;
                m_Edit_OWIState_Cal.Text = "OWI打开";
                m_Edit_OWIState_Cal.BackColor = Color.Green;
            }
    
            for (i = 0; i < nUDSysNum; i++)
            {
                if (m_listView_main.Items[i].Checked == true)
                {
                    k = i;
                    break;
                }
            }
            if (k >= nUDSysNum)
            {
                MessageBox.Show("未发现连接模块！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (m_listView_main.Items[k].SubItems[2].Text == "")
            {
                MessageBox.Show("模块尚未初始化！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            nstrOutStr = "温度：" + m_strAddT4 + m_strAddTUnit + ";  压力：" + m_strAddP3 + m_strAddPUnit + "!";
            if (MessageBox.Show(nstrOutStr, "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.Cancel)
            {
                return;
            }
            for (i = 0; i < nUDSysNum; i++)
            {
                if (m_listView_main.Items[i].Checked == true)
                {
                    for (j = 0; j < 4; j++)
                    {
                        CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
                        CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = (byte)(i + 1);
                        CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = (byte)((i + 1) >> 8);
                        CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = (byte)0x12;
                        CGlobalVar.m_SerialComu.m_SendCmd.m_Length = (byte)3;
                        CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x22);
                        CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x020);
                        CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x02);
                        if (!CGlobalVar.m_SerialComu.WriteCmd())
                        {
                            m_listView_main.Items[i].Checked = false;
                            break;
                        }
                        Thread.Sleep(60);
                        if (!CGlobalVar.m_SerialComu.ReadCmd())
                        {
                            m_listView_main.Items[i].Checked = false;
                            break;
                        }
                        AdcDataArry[j] = (Int16)(((byte)CGlobalVar.m_SerialComu.m_RecvCmd.m_data[1] << 8) + (byte)(CGlobalVar.m_SerialComu.m_RecvCmd.m_data[0]));
                        Thread.Sleep(60);
                    }
                    if (j >= 4)
                    {
                        nAdc = ComputeAverageAdc();
                        nstrOutStr = m_listView_main.Items[i].SubItems[6].Text.Trim();
                        nstrCutDirStr = nstrOutStr.Split(',');
                        nstrCutDirStr[14] = string.Format("{0}", nAdc);
                        nstrOutStr = nstrCutDirStr[0] + "," +
                            nstrCutDirStr[1] + "," +
                            nstrCutDirStr[2] + "," +
                            nstrCutDirStr[3] + "," +
                            nstrCutDirStr[4] + "," +
                            nstrCutDirStr[5] + "," +
                            nstrCutDirStr[6] + "," +
                            nstrCutDirStr[7] + "," +
                            nstrCutDirStr[8] + "," +
                            nstrCutDirStr[9] + "," +
                            nstrCutDirStr[10] + "," +
                            nstrCutDirStr[11] + "," +
                            nstrCutDirStr[12] + "," +       
                            nstrCutDirStr[13] + "," +
                            nstrCutDirStr[14] + "," +
                            nstrCutDirStr[15];
                        m_listView_main.Items[i].SubItems[6].Text = nstrOutStr.Trim();           
                    }
                }
                Thread.Sleep(60);
                if (m_progressBar_Main.Value < 50)
                {
                    m_progressBar_Main.Value += 3;
                }
            }
            float fTempPress = 0;
            k = nUDSysNum;
            for (i = 0; i < nUDSysNum; i++)
            {
                if (m_listView_main.Items[i].Checked == true)
                {
                    k = i;
                    break;
                }
            }
            if (k >= nUDSysNum)
            {
                MessageBox.Show("未发现连接模块！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (m_listView_main.Items[k].SubItems[2].Text == "电流")
            {
                nChannel = 1;
            }
            else
            {
                nChannel = 2;
                if (m_cmb_CalMode.Text == "4P-4T" || m_cmb_CalMode.Text == "4P-1T")
                {
                    fTempPress = Convert.ToSingle(m_Edit_OutMax.Text.Trim());
                }
                else
                {
                    fTempPress = Convert.ToSingle(m_Edit_OutHigh.Text.Trim());
                }
            }
            nstrOutStr = m_listView_main.Items[k].SubItems[3].Text.Trim();
            nstrCutDirStr = nstrOutStr.Split(',');
            nFreLow = Convert.ToUInt16(nstrCutDirStr[6]);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
            CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = (byte)0x00;
            CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = (byte)0x00;
            CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = (byte)0x11;
            CGlobalVar.m_SerialComu.m_SendCmd.m_Length = (byte)4;
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x21);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x30);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((byte)nFreLow);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((byte)(nFreLow >> 8));
            if (!CGlobalVar.m_SerialComu.WriteCmd())
            {
                MessageBox.Show("指令发送失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
    
            m_progressBar_Main.Value = 60;
            Thread.Sleep(60);
            nFreLow = CGlobalVar.RamCFG_300_W.Temp_SE;
            nFreLow <<= 3;
            nFreLow = (ushort)(0x07 | nFreLow);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
            CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = (byte)0x00;
            CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = (byte)0x00;
            CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = (byte)0x11;
            CGlobalVar.m_SerialComu.m_SendCmd.m_Length = (byte)3;
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x21);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x67);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((byte)nFreLow);
            if (!CGlobalVar.m_SerialComu.WriteCmd())
            {
                MessageBox.Show("指令发送失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
    
            m_progressBar_Main.Value = 70;
            Thread.Sleep(50);
            if (fTempPress >= 5)
            {
                CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
                CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = (byte)0;
                CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = (byte)0;
                CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = (byte)0x15;
                CGlobalVar.m_SerialComu.m_SendCmd.m_Length = (byte)1;
                CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x01);
                if (!CGlobalVar.m_SerialComu.WriteCmd())
                {
                    MessageBox.Show("指令发送失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
            CGlobalVar.FrmSample.m_nAddr = (ushort)(k + 1);
            if (m_listView_main.Items[k].SubItems[2].Text == "电流")
            {
                CGlobalVar.FrmSample.m_nChannel = 1;
                CGlobalVar.FrmSample.m_checkBox_HandIn.Checked = m_bSamByHand;
                CGlobalVar.FrmSample.m_label_Unit.Text = "mA";
                CGlobalVar.FrmSample.m_label_OutTile.Text = string.Format("{0}号模块输出:", (k + 1));
            }
            else
            {
                CGlobalVar.FrmSample.m_nChannel = 2;
                CGlobalVar.FrmSample.m_checkBox_HandIn.Checked = m_bSamByHand;
                CGlobalVar.FrmSample.m_label_Unit.Text = "V";
                CGlobalVar.FrmSample.m_label_OutTile.Text = string.Format("{0}号模块输出:", (k + 1));
            }
            m_bSamStart = true;
            if (m_bSamByHand == false)
            {
                CGlobalVar.FrmSample.StartLook();
            }
            DialogResult dialogRet = CGlobalVar.FrmSample.ShowDialog();
            if (dialogRet == DialogResult.OK)
            {
                m_bSamStart = false;
                m_bSamByHand = CGlobalVar.FrmSample.m_checkBox_HandIn.Checked;
                nstrOutStr = m_listView_main.Items[k].SubItems[4].Text.Trim();
                nstrCutDirStr = nstrOutStr.Split(',');
                nstrCutDirStr[14] = CGlobalVar.FrmSample.m_Edit_LookOut.Text.Trim();
                nstrOutStr = nstrCutDirStr[0] + "," +
                    nstrCutDirStr[1] + "," +
                    nstrCutDirStr[2] + "," +
                    nstrCutDirStr[3] + "," +
                    nstrCutDirStr[4] + "," +
                    nstrCutDirStr[5] + "," +
                    nstrCutDirStr[6] + "," +
                    nstrCutDirStr[7] + "," +
                    nstrCutDirStr[8] + "," +
                    nstrCutDirStr[9] + "," +
                    nstrCutDirStr[10] + "," +
                    nstrCutDirStr[11] + "," +
                    nstrCutDirStr[12] + "," +
                    nstrCutDirStr[13] + "," +
                    nstrCutDirStr[14] + "," +
                    nstrCutDirStr[15];
                m_listView_main.Items[k].SubItems[4].Text = nstrOutStr.Trim();
            }
            else
            {
                m_bSamStart = false;
                Thread.Sleep(60);
                nFreLow = CGlobalVar.RamCFG_300_W.Temp_SE;
                nFreLow <<= 3;
                nFreLow = (ushort)(0x06 | nFreLow);
                CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
                CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = (byte)0x00;
                CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = (byte)0x00;
                CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = (byte)0x11;
                CGlobalVar.m_SerialComu.m_SendCmd.m_Length = (byte)3;
                CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x21);
                CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x67);
                CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((byte)nFreLow);
                if (!CGlobalVar.m_SerialComu.WriteCmd())
                {
                    MessageBox.Show("指令发送失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    if (fTempPress >= 5)
                    {
                        ChangeVddSupply(0);
                    }
                    return;
                }
                MessageBox.Show("采样取消！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                if (fTempPress >= 5)
                {
                    ChangeVddSupply(0);
                }
                return;
            }
            byte[] nCharArry = new byte[4];
            float nTemPress = 0;
            for (i = k + 1; i < nUDSysNum; i++)
            {
                if (m_listView_main.Items[i].Checked)
                {
                    Thread.Sleep(50);
                    CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
                    CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = (byte)(i + 1);
                    CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = (byte)((i + 1) >> 8);
                    CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = (byte)0x1B;
                    CGlobalVar.m_SerialComu.m_SendCmd.m_Length = (byte)1;
                    CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(nChannel);
                    if (CGlobalVar.m_SerialComu.WriteCmd() == false)
                    {
                        m_listView_main.Items[i].Checked = false;
                    }
                    if (m_listView_main.Items[i].Checked == true)
                    {
                        Thread.Sleep(50);
                        if (CGlobalVar.m_SerialComu.ReadCmd())
                        {
                            nCharArry[0] = (byte)CGlobalVar.m_SerialComu.m_RecvCmd.m_data[0];
                            nCharArry[1] = (byte)CGlobalVar.m_SerialComu.m_RecvCmd.m_data[1];
                            nCharArry[2] = (byte)CGlobalVar.m_SerialComu.m_RecvCmd.m_data[2];
                            nCharArry[3] = (byte)CGlobalVar.m_SerialComu.m_RecvCmd.m_data[3];
                            CGlobalVar.CharToDouble(out nTemPress, nCharArry);
                            nstrOutStr = m_listView_main.Items[i].SubItems[4].Text.Trim();
                            nstrCutDirStr = nstrOutStr.Split(',');
                            nstrCutDirStr[14] = string.Format("{0:0.0000}", nTemPress);
                            nstrOutStr = nstrCutDirStr[0] + "," +
                                nstrCutDirStr[1] + "," +
                                nstrCutDirStr[2] + "," +
                                nstrCutDirStr[3] + "," +
                                nstrCutDirStr[4] + "," +
                                nstrCutDirStr[5] + "," +
                                nstrCutDirStr[6] + "," +
                                nstrCutDirStr[7] + "," +
                                nstrCutDirStr[8] + "," +
                                nstrCutDirStr[9] + "," +
                                nstrCutDirStr[10] + "," +
                                nstrCutDirStr[11] + "," +
                                nstrCutDirStr[12] + "," +
                                nstrCutDirStr[13] + "," +
                                nstrCutDirStr[14] + "," +
                                nstrCutDirStr[15];
                            m_listView_main.Items[i].SubItems[4].Text = nstrOutStr.Trim();
                        }
                        else
                        {
                            m_listView_main.Items[i].Checked = false;
                        }
                    }
                    if (m_progressBar_Main.Value < 97)
                    {
                        m_progressBar_Main.Value += 3;
                    }
                }
            }
            if (fTempPress >= 5)
            {
                CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
                CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = (byte)0;
                CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = (byte)0;
                CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = (byte)0x15;
                CGlobalVar.m_SerialComu.m_SendCmd.m_Length = (byte)1;
                CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x00);
                if (!CGlobalVar.m_SerialComu.WriteCmd())
                {
                    MessageBox.Show("指令发送失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
            Thread.Sleep(60);
            nFreLow = CGlobalVar.RamCFG_300_W.Temp_SE;
            nFreLow <<= 3;
            nFreLow = (ushort)(0x06 | nFreLow);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
            CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = (byte)0x00;
            CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = (byte)0x00;
            CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = (byte)0x11;
            CGlobalVar.m_SerialComu.m_SendCmd.m_Length = (byte)3;
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x21);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x67);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((byte)nFreLow);
            if (!CGlobalVar.m_SerialComu.WriteCmd())
            {
                MessageBox.Show("指令发送失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            m_progressBar_Main.Value = 100;
            m_bT4P3_Down = true;
            m_button_SamT4P3.BackgroundImage = global::D03.Properties.Resources.sambuttongreen;
        }
    }
}
