using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace D03
{
    public partial class FormMain300 : Form
    {
        private void m_button_SamT2P4_Click(object sender, EventArgs e)
        {
            int i, j, nSysNum;
            int nMinAdc = 0;
            String StrPro;
            int k, nItem;
            string[] strItemDetail = new string[16];
            int nOWIAPCnum = 0;   // a OWI number
            UInt16 nOWIId;
            float Outmax_hold = 0;
            while (ListeningTh == true)
            {
                Application.DoEvents();
            }
            nMinAdc = 0;
            nSysNum = Convert.ToInt32(m_cmb_SysNum.Text.Trim());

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
                else
                {
                    m_button_OWIACT_Cal.Text = "测量模式";
                    m_Edit_OWIState.Text = "OWI打开";
                    m_Edit_OWIState.BackColor = Color.Green;
                    m_Edit_OWIState_Cal.Text = "OWI打开";
                    m_Edit_OWIState_Cal.BackColor = Color.Green;
                }
            }

            nOWIAPCnum = nSysNum;
            for (i = 0; i < nSysNum; i++)
            {
                if (m_listView_main.Items[i].Checked == true)
                {
                    nOWIAPCnum = i;
                    break;
                }
            }

            if (nOWIAPCnum >= nSysNum)
            {
                MessageBox.Show("未发现连接模块！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            if (m_listView_main.Items[nOWIAPCnum].SubItems[2].Text == "")
            {
                MessageBox.Show("模块尚未初始化！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }


            StrPro = "温度：" + m_strAddT2 + m_strAddTUnit + ";  压力：" + m_strAddP4 + m_strAddPUnit + "!";
            if (MessageBox.Show(StrPro, "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.Cancel)
            {
                return;
            }           
            for (i = 0; i < nSysNum; i++)
            {
                if (m_listView_main.Items[i].Checked == true)
                {
                    for (j = 0; j < 4; j++)
                    {
                        CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
                        CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = (byte)(i + 1);
                        CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = (byte)((i + 1) >> 8);
                        CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = 18;
                        CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 3;
                        CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(34);
                        CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(32);
                        CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(2);
                        if (CGlobalVar.m_SerialComu.WriteCmd() == false)
                        {
                            m_listView_main.Items[i].Checked = false;
                            break;
                        }
                        Thread.Sleep(60);
                        if (CGlobalVar.m_SerialComu.ReadCmd() == false)
                        {
                            m_listView_main.Items[i].Checked = false;
                            break;
                        }
                        AdcDataArry[j] = (short)(((Byte)CGlobalVar.m_SerialComu.m_RecvCmd.m_data[1] << 8) + (Byte)CGlobalVar.m_SerialComu.m_RecvCmd.m_data[0]);
                        Thread.Sleep(60);
                    }
                    if (j >= 4)
                    {

                        nMinAdc = ComputeAverageAdc();

                        StrPro = m_listView_main.Items[i].SubItems[6].Text.Trim();
                        strItemDetail = StrPro.Split(',');
                        strItemDetail[7] = string.Format("{0}", nMinAdc);

                        StrPro = strItemDetail[0] + "," + strItemDetail[1] + "," + strItemDetail[2] + "," + strItemDetail[3] + ","
                                        + strItemDetail[4] + "," + strItemDetail[5] + "," + strItemDetail[6] + "," + strItemDetail[7] + ","
                                        + strItemDetail[8] + "," + strItemDetail[9] + "," + strItemDetail[10] + "," + strItemDetail[11] + ","
                                        + strItemDetail[12] + "," + strItemDetail[13] + "," + strItemDetail[14] + "," + strItemDetail[15];
                        m_listView_main.Items[i].SubItems[6].Text = StrPro.Trim();
                    }

                }
                Thread.Sleep(60);
                if (m_progressBar_Main.Value < 50)
                {
                    m_progressBar_Main.Value += 3;
                }
            }
            Outmax_hold = 0;
            nOWIAPCnum = nSysNum;
            for (i = 0; i < nSysNum; i++)
            {
                if (m_listView_main.Items[i].Checked == true)
                {
                    nOWIAPCnum = i;
                    break;
                }
            }

            if (nOWIAPCnum >= nSysNum)
            {
                MessageBox.Show("未发现连接模块！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            if (m_listView_main.Items[nOWIAPCnum].SubItems[2].Text == "电流")
            {
                nOWIId = 1;
            }
            else
            {
                nOWIId = 2;
                if (m_cmb_CalMode.Text == "4P-4T" || m_cmb_CalMode.Text == "4P-1T")
                {
                    Outmax_hold = Convert.ToSingle(m_Edit_OutMax.Text.Trim());
                }
                else
                {
                    Outmax_hold = Convert.ToSingle(m_Edit_OutHigh.Text.Trim());
                }
            }


            StrPro = m_listView_main.Items[nOWIAPCnum].SubItems[3].Text.Trim();
            strItemDetail = StrPro.Split(',');
            nItem = Convert.ToUInt16(strItemDetail[7]);


            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
            CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = 0;
            CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = 0;
            CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = 17;
            CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 4;
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(33);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(48);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((byte)nItem);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((byte)(nItem >> 8));
            if (CGlobalVar.m_SerialComu.WriteCmd() == false)
            {
                MessageBox.Show("指令发送失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            m_progressBar_Main.Value = 60;

            Thread.Sleep(60);


            nItem = CGlobalVar.RamCFG_300_W.Temp_SE;
            nItem = nItem << 3;
            nItem = 0x07 | nItem;
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
            CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = 0;
            CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = 0;
            CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = 17;
            CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 3;
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(33);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(103);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((byte)nItem);
            if (CGlobalVar.m_SerialComu.WriteCmd() == false)
            {
                MessageBox.Show("指令发送失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            m_progressBar_Main.Value = 70;
            Thread.Sleep(50);
            if (Outmax_hold >= 5)
            {
                CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
                CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = 0;
                CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = 0;
                CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = 21;
                CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 1;
                CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x01);
                if (CGlobalVar.m_SerialComu.WriteCmd() == false)
                {
                    MessageBox.Show("指令发送失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
            CGlobalVar.FrmSample.m_nAddr = (ushort)(nOWIAPCnum + 1);
            if (m_listView_main.Items[nOWIAPCnum].SubItems[2].Text == "电流")
            {
                CGlobalVar.FrmSample.m_nChannel = 1;
                CGlobalVar.FrmSample.m_checkBox_HandIn.Checked = m_bSamByHand;
                CGlobalVar.FrmSample.m_label_Unit.Text = "mA";
                CGlobalVar.FrmSample.m_label_OutTile.Text = string.Format("{0}号模块输出:", nOWIAPCnum + 1);
            }
            else
            {
                CGlobalVar.FrmSample.m_nChannel = 2;
                CGlobalVar.FrmSample.m_checkBox_HandIn.Checked = m_bSamByHand;
                CGlobalVar.FrmSample.m_label_Unit.Text = "V";
                CGlobalVar.FrmSample.m_label_OutTile.Text = string.Format("{0}号模块输出:", nOWIAPCnum + 1);
            }
            m_bSamStart = true;
            if (m_bSamByHand == false)
            {
                CGlobalVar.FrmSample.StartLook();
            }

            DialogResult Result = CGlobalVar.FrmSample.ShowDialog();
            if (Result == DialogResult.OK)
            {
                m_bSamStart = false;
                m_bSamByHand = CGlobalVar.FrmSample.m_checkBox_HandIn.Checked;
                StrPro = m_listView_main.Items[nOWIAPCnum].SubItems[4].Text.Trim();
                strItemDetail = StrPro.Split(',');
                strItemDetail[7] = CGlobalVar.FrmSample.m_Edit_LookOut.Text.Trim();
                StrPro = strItemDetail[0] + "," + strItemDetail[1] + "," + strItemDetail[2] + "," + strItemDetail[3] + ","
                                + strItemDetail[4] + "," + strItemDetail[5] + "," + strItemDetail[6] + "," + strItemDetail[7] + ","
                                + strItemDetail[8] + "," + strItemDetail[9] + "," + strItemDetail[10] + "," + strItemDetail[11] + ","
                                + strItemDetail[12] + "," + strItemDetail[13] + "," + strItemDetail[14] + "," + strItemDetail[15];
                m_listView_main.Items[nOWIAPCnum].SubItems[4].Text = StrPro.Trim();
            }
            else
            {
                m_bSamStart = false;
                Thread.Sleep(60);

                nItem = CGlobalVar.RamCFG_300_W.Temp_SE;
                nItem = nItem << 3;
                nItem = 0x06 | nItem;
                CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
                CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = 0;
                CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = 0;
                CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = 17;
                CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 3;
                CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(33);
                CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(103);
                CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((byte)nItem);
                if (CGlobalVar.m_SerialComu.WriteCmd() == false)
                {
                    MessageBox.Show("指令发送失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    if (Outmax_hold >= 5)
                    {
                        ChangeVddSupply(0);
                    }
                    return;
                }
                MessageBox.Show("采样取消！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                if (Outmax_hold >= 5)
                {
                    ChangeVddSupply(0);
                }
                return;
            }
            float f = 0;
            Byte[] Cmd = new Byte[4];
            for (i = nOWIAPCnum + 1; i < nSysNum; i++)
            {
                if (m_listView_main.Items[i].Checked == true)
                {
                    Thread.Sleep(50);
                    CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
                    CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = (byte)(i + 1);
                    CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = (byte)((i + 1) >> 8);
                    CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = 27;
                    CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 1;
                    CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(nOWIId);
                    if (CGlobalVar.m_SerialComu.WriteCmd() == false)
                    {
                        m_listView_main.Items[i].Checked = false;
                    }
                    if (m_listView_main.Items[i].Checked == true)
                    {
                        Thread.Sleep(50);
                        if (CGlobalVar.m_SerialComu.ReadCmd() == true)
                        {
                            Cmd[0] = (Byte)CGlobalVar.m_SerialComu.m_RecvCmd.m_data[0];
                            Cmd[1] = (Byte)CGlobalVar.m_SerialComu.m_RecvCmd.m_data[1];
                            Cmd[2] = (Byte)CGlobalVar.m_SerialComu.m_RecvCmd.m_data[2];
                            Cmd[3] = (Byte)CGlobalVar.m_SerialComu.m_RecvCmd.m_data[3];
                            CGlobalVar.CharToDouble(out f, Cmd);
                            StrPro = m_listView_main.Items[i].SubItems[4].Text.Trim();
                            strItemDetail = StrPro.Split(',');
                            strItemDetail[7] = string.Format("{0:0.0000}", f);

                            StrPro = strItemDetail[0] + "," + strItemDetail[1] + "," + strItemDetail[2] + "," + strItemDetail[3] + ","
                                            + strItemDetail[4] + "," + strItemDetail[5] + "," + strItemDetail[6] + "," + strItemDetail[7] + ","
                                            + strItemDetail[8] + "," + strItemDetail[9] + "," + strItemDetail[10] + "," + strItemDetail[11] + ","
                                            + strItemDetail[12] + "," + strItemDetail[13] + "," + strItemDetail[14] + "," + strItemDetail[15];
                            m_listView_main.Items[i].SubItems[4].Text = StrPro.Trim();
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
            if (Outmax_hold >= 5)
            {
                CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
                CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = 0;
                CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = 0;
                CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = 21;
                CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 1;
                CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x00);
                if (CGlobalVar.m_SerialComu.WriteCmd() == false)
                {
                    MessageBox.Show("指令发送失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
            Thread.Sleep(60);
            nItem = CGlobalVar.RamCFG_300_W.Temp_SE;
            nItem = nItem << 3;
            nItem = 0x06 | nItem;
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
            CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = 0;
            CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = 0;
            CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = 17;
            CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 3;
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(33);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(103);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((byte)nItem);
            if (CGlobalVar.m_SerialComu.WriteCmd() == false)
            {
                MessageBox.Show("指令发送失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            m_progressBar_Main.Value = 100;
            m_bT2P4_Down = true;
            m_button_SamT2P4.BackgroundImage = D03.Properties.Resources.sambuttongreen;
        }
    }
}
