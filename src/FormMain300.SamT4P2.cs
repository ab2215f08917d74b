/*
 * Runs one sampling step of the calibration for the modules checked in the main list view, talking
 * to them through the serial command object in CGlobalVar. For each checked module it reads four
 * ADC values and stores their average in field 13 of subitem 6. It then sends a gain and a latch
 * setting, lets the sample form capture the output of the first checked module, and reads the
 * output of each later checked module over the bus; each of these results goes to field 13 of
 * subitem 4. Every command reuses the one m_SendCmd object, so its data list is cleared and its
 * address, code and length are set before each WriteCmd. A module whose write or read fails is
 * unchecked, and the later steps skip it.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace D03
{
    public partial class FormMain300 : System.Windows.Forms.Form
    {

        /// <summary>
        /// Set true only at the end of a full run, when the button also turns green.
        /// </summary>
        private bool m_bT4P2_Down = false;
        /// <summary>
        /// This field and the three below supply the temperature and pressure values and units for
        /// the confirmation prompt shown before sampling.
        /// </summary>
        private string m_strAddPUnit = "";
        private string m_strAddP2 = "";
        private string m_strAddTUnit = "";
        private string m_strAddT4 = "";
        /// <summary>
        /// Hand-input mode, kept between runs. It is copied into the sample form's checkbox and
        /// decides whether StartLook is called. It is read back from that checkbox only when the
        /// dialog returns OK.
        /// </summary>
        private bool m_bSamByHand = false;
        /// <summary>
        /// True only while the sample dialog of this step is open; both dialog outcomes clear it.
        /// </summary>
        private bool m_bSamStart = false;
        /// <summary>
        /// While this is true, the click handler waits and pumps messages instead of starting
        /// serial traffic.
        /// </summary>
        private bool ListeningTh = false;
        /// <summary>
        /// Four ADC readings of the module being sampled, each a sign-extended 16-bit value; they
        /// are filled before ComputeAverageAdc is called.
        /// </summary>
        private int[] AdcDataArry = new int[4] {0,0,0,0 };

        private void m_button_SamT4P2_Click(object sender, EventArgs e)
        {
            // DoEvents keeps the window responsive during the wait, so other UI events, including
            // another click on this button, can run inside this loop.
            while (ListeningTh)
            {
                Application.DoEvents();
            }
            int nAdcAverage = 0;
            // Convert.ToInt32 throws if the combo text is not a number. The list view must hold at
            // least nSysNum items, because every loop indexes up to that count.
            int nSysNum = Convert.ToInt32(m_cmb_SysNum.Text.Trim());
            string[] strTemp = new string[16];

            // nFirstIndex starts at nSysNum, so after the search loop a value of nSysNum means
            // that no module is checked.
            int i, j, nFirstIndex = nSysNum;
            ushort nData = 0;
            m_progressBar_Main.Value = 0;
            if (!CGlobalVar.m_SerialComu.m_SerialMain.IsOpen)
            {
                MessageBox.Show("串口尚未打开!", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                return;
            }
            // Activation is tried only when the calibration page shows OWI closed. Both state
            // labels are updated on either outcome so the two pages agree.
            if (m_Edit_OWIState_Cal.Text == "OWI关闭")
            {
                if (MessageBox.Show("OWI通信尚未激活，是否重新激活", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.Cancel)
                    return;
                if (SendCmdActiveOWI(0) == false)
                {
                    MessageBox.Show("OWI激活失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                    m_Edit_OWIState.Text = "OWI关闭"; m_Edit_OWIState.BackColor = Color.Red;
                    m_Edit_OWIState_Cal.Text = "OWI关闭"; m_Edit_OWIState_Cal.BackColor = Color.Red;
                    return;
                }
                else
                {
                    m_button_OWIACT_Cal.Text = "测量模式";
                    m_Edit_OWIState.Text = "OWI打开"; m_Edit_OWIState.BackColor = Color.Green;
                    m_Edit_OWIState_Cal.Text = "OWI打开"; m_Edit_OWIState_Cal.BackColor = Color.Green;
                }
            }
            for (i = 0; i < nSysNum; i++)
            {
                if (m_listView_main.Items[i].Checked == true)
                {
                    nFirstIndex = i;
                    break;
                }
            }
            if (nFirstIndex >= nSysNum)
            {
                MessageBox.Show("未发现连接模块！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                return;
            }
            // An empty subitem 2 means the module type is not set yet. This text is later compared
            // with "电流" (current) to choose the channel.
            if (m_listView_main.Items[nFirstIndex].SubItems[2].Text == "")
            {
                MessageBox.Show("模块尚未初始化！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                return;
            }
            if (MessageBox.Show("温度：" + m_strAddT4+ m_strAddTUnit + ";  压力：" + m_strAddP2 + m_strAddPUnit +"!", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.Cancel)
                return;

            // Visits every index up to nSysNum; an unchecked index gets only the pause and the
            // progress bump.
            for (i = 0; i < nSysNum; i++)
            {
                if (m_listView_main.Items[i].Checked == true)
                {
                    for (j = 0; j < 4; j++)
                    {
                        CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
                        // The module address is the 1-based index split into low and high bytes,
                        // e.g. index 299 gives address 300, so AddrL 0x2C and AddrH 0x01.
                        CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = (byte)(i + 1);
                        CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = (byte)((i + 1) >> 8);
                        CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = (byte)CMDCODE_TYPE.READ_ZONE;
                        CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 3;
                        CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x22);
                        CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x20);   // ADC测试模式
                        CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(2);
                        if (CGlobalVar.m_SerialComu.WriteCmd() == false)
                        {
                            m_listView_main.Items[i].Checked = false;
                            break;
                        }
                        System.Threading.Thread.Sleep(60);
                        // On a failed write or read the module is unchecked and the loop breaks
                        // with j below 4, so no average is stored for it.
                        if (CGlobalVar.m_SerialComu.ReadCmd() == false)
                        {
                            m_listView_main.Items[i].Checked = false;
                            break;
                        }
                        
                        // The reply is little-endian, and the short cast sign-extends it:
                        // data[0]=0x34, data[1]=0x12 gives 4660, while 0x10, 0xFF gives 0xFF10,
                        // which is -240.
                        AdcDataArry[j] = (short)(((byte)CGlobalVar.m_SerialComu.m_RecvCmd.m_data[1] << 8) + (byte)CGlobalVar.m_SerialComu.m_RecvCmd.m_data[0]);
                        System.Threading.Thread.Sleep(60);
                    }
                    // j reaches 4 only if none of the four reads broke out of the loop.
                    if (j >= 4)
                    {
                        nAdcAverage = ComputeAverageAdc();
                        string outtemp = m_listView_main.Items[i].SubItems[6].Text.Trim();
                        // Subitem 6 must hold at least 16 comma-separated fields, or the indexing
                        // throws IndexOutOfRangeException. The rebuild keeps only fields 0 to 15,
                        // so any extra fields are dropped, and only field 13 changes.
                        strTemp = outtemp.Split(',');
                        strTemp[13] = string.Format("{0}", nAdcAverage); 
                        outtemp = strTemp[0] + "," + strTemp[1] + "," +
                            strTemp[2] + "," + strTemp[3] + "," + strTemp[4] + "," +
                            strTemp[5] + "," + strTemp[6] + "," + strTemp[7] + "," +
                            strTemp[8] + "," + strTemp[9] + "," + strTemp[10] + "," +
                            strTemp[11] + "," + strTemp[12] + "," + strTemp[13] + "," +
                            strTemp[14] + "," + strTemp[15];
                        m_listView_main.Items[i].SubItems[6].Text = outtemp.Trim();
                    }
                }
                System.Threading.Thread.Sleep(60);
                // Adds 3 per index while the value is below 50, so it can overshoot slightly, e.g.
                // from 48 to 51.
                if(m_progressBar_Main.Value< 50)
                    m_progressBar_Main.Value = m_progressBar_Main.Value+3;
            }
            float fOutMax = 0;
            // Searches again because failed modules were just unchecked. The first module still
            // checked drives the channel, the gain and the sample dialog.
            nFirstIndex = nSysNum;
            for (i = 0; i < nSysNum; i++)
            {
                if (m_listView_main.Items[i].Checked == true)
                {
                    nFirstIndex = i;
                    break;
                }
            }
            if (nFirstIndex >= nSysNum)
            {
                MessageBox.Show("未发现连接模块！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                return;
            }
            ushort wChannel;
            // A current module uses channel 1 and leaves fOutMax at 0, so the 0x15 supply commands
            // below are sent only for voltage modules.
            if (m_listView_main.Items[nFirstIndex].SubItems[2].Text == "电流")
            {
                wChannel = 1;
            }
            else
            {
                wChannel = 2;
                // The calibration mode picks which edit box gives the upper output;
                // Convert.ToSingle throws on text that is not a number.
                if (m_cmb_CalMode.Text == "4P-4T" || m_cmb_CalMode.Text=="4P-1T")
                    fOutMax = Convert.ToSingle(m_Edit_OutMax.Text.Trim());
                else
                    fOutMax = Convert.ToSingle(m_Edit_OutHigh.Text.Trim());
                
            }
            // 写入校准增益
            strTemp = m_listView_main.Items[nFirstIndex].SubItems[3].Text.Trim().Split(',');
            // The gain is field 5 of subitem 3 of the first checked module. It is sent low byte
            // first, e.g. 1000 goes as 0xE8, 0x03. ToUInt16 throws for values outside 0 to 65535.
            // The command uses address bytes 0, and no reply is read.
            nData = Convert.ToUInt16(strTemp[5]);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
            CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = 0;
            CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = 0;
            CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = 0x11;
            CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 4;
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x21);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x30);          // 校准增益
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((byte)nData);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((byte)(nData >> 8));
            if (CGlobalVar.m_SerialComu.WriteCmd() == false)
            {
                MessageBox.Show("指令发送失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                return;
            }
            // Progress jumps to fixed values here and below, whatever the earlier loop reached.
            m_progressBar_Main.Value=60;
            System.Threading.Thread.Sleep(60);

            //配置输出电压
            nData = CGlobalVar.RamCFG_300_W.Temp_SE;
            // The latch byte is Temp_SE shifted left by 3 with the low three bits set to 111, e.g.
            // Temp_SE 2 gives 0x10 | 7 = 0x17. The byte cast keeps only 8 bits, so Temp_SE bits
            // above bit 4 are lost. Later writes use 110, which differs only in bit 0.
            nData = (ushort)(nData << 3);
            nData = (ushort)(7 | nData);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
            CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = 0;
            CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = 0;
            CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = 0x11;
            CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 3;
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x21);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x67);          // 配置锁存器
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((byte)nData);
            if (CGlobalVar.m_SerialComu.WriteCmd() == false)
            {
                MessageBox.Show("指令发送失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                return;
            }
            m_progressBar_Main.Value = 70;
            System.Threading.Thread.Sleep(50);
            // Command 0x15 with 1 is sent only when the upper output is 5 or more. It is undone by
            // 0x15 with 0 after the readings, or by ChangeVddSupply(0) if the dialog is cancelled.
            if (fOutMax >= 5)
            {
                CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
                CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = 0;
                CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = 0;
                CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = 0x15;
                CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 1;
                CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(1);
                if (CGlobalVar.m_SerialComu.WriteCmd() == false)
                {
                    MessageBox.Show("指令发送失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                    return;
                }
            }
            // The sample form is aimed at the first checked module by its 1-based address, with
            // the channel and unit that match its type.
            CGlobalVar.FrmSample.m_nAddr = (ushort)(nFirstIndex+1);
            if (m_listView_main.Items[nFirstIndex].SubItems[2].Text == "电流")
            {
                CGlobalVar.FrmSample.m_nChannel = 1;
                CGlobalVar.FrmSample.m_checkBox_HandIn.Checked = m_bSamByHand;
                CGlobalVar.FrmSample.m_label_Unit.Text = "mA";
                CGlobalVar.FrmSample.m_label_OutTile.Text = string.Format("{0}号模块输出:", nFirstIndex+1);
            }
            else
            {
                CGlobalVar.FrmSample.m_nChannel = 2;
                CGlobalVar.FrmSample.m_checkBox_HandIn.Checked = m_bSamByHand;
                CGlobalVar.FrmSample.m_label_Unit.Text = "V";
                CGlobalVar.FrmSample.m_label_OutTile.Text = string.Format("{0}号模块输出:", nFirstIndex + 1);
            }
            // StartLook runs only in automatic mode; in hand mode the form's checkbox starts
            // checked and StartLook is not called.
            m_bSamStart = true;
            if (m_bSamByHand == false)
                CGlobalVar.FrmSample.StartLook();
            // ShowDialog blocks until the form closes, and only OK stores a value and goes on to
            // the other modules.
            if (CGlobalVar.FrmSample.ShowDialog() == DialogResult.OK)
            {
                m_bSamStart = false;
                m_bSamByHand = CGlobalVar.FrmSample.m_checkBox_HandIn.Checked;
                string outtemp = m_listView_main.Items[nFirstIndex].SubItems[4].Text.Trim();
                strTemp = outtemp.Split(',');
                // The dialog's text is stored as entered, without the four-decimal formatting used
                // for the later modules.
                strTemp[13] = CGlobalVar.FrmSample.m_Edit_LookOut.Text.Trim();
                outtemp = strTemp[0] + "," + strTemp[1] + "," +
                    strTemp[2] + "," + strTemp[3] + "," + strTemp[4] + "," +
                    strTemp[5] + "," + strTemp[6] + "," + strTemp[7] + "," +
                    strTemp[8] + "," + strTemp[9] + "," + strTemp[10] + "," +
                    strTemp[11] + "," + strTemp[12] + "," + strTemp[13] + "," +
                    strTemp[14] + "," + strTemp[15];
                m_listView_main.Items[nFirstIndex].SubItems[4].Text = outtemp.Trim();
            }
            else
            {
                // The cancel path writes the latch back with low bits 110 and, for outputs of 5 or
                // more, calls ChangeVddSupply(0). It then returns without changing the list or the
                // done flag.
                m_bSamStart = false;
                System.Threading.Thread.Sleep(60);
                nData = CGlobalVar.RamCFG_300_W.Temp_SE;
                nData = (ushort)(nData << 3);
                nData = (ushort)(6 | nData);
                CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
                CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = 0;
                CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = 0;
                CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = 0x11;
                CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 3;
                CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x21);
                CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x67);          // 配置锁存器
                CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((byte)nData);
                if (CGlobalVar.m_SerialComu.WriteCmd() == false)
                {
                    MessageBox.Show("指令发送失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                    if (fOutMax >= 5)
                    {
                        ChangeVddSupply(0);
                    }
                    return;
                }
                MessageBox.Show("采样取消！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                if (fOutMax >= 5)
                {
                    ChangeVddSupply(0);
                }
                return;
            }

            Byte[] by = new Byte[4];
            float fU;
            // Starts after the first checked module, whose output was captured through the dialog.
            for (i = nFirstIndex+1; i < nSysNum; i++)
            {
                if (m_listView_main.Items[i].Checked == true)
                {
                    System.Threading.Thread.Sleep(50);
                    CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
                    CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = (byte)(i + 1);
                    CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = (byte)((i + 1) >> 8);
                    CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = 0x1B;
                    CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 1;
                    // Command 0x1B asks the module for its output on the channel chosen above.
                    CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(wChannel);
                    if (CGlobalVar.m_SerialComu.WriteCmd() == false)
                    {
                        m_listView_main.Items[i].Checked = false;
                    }
                    // Checked again so that a module whose write just failed is not read.
                    if (m_listView_main.Items[i].Checked == true)
                    {
                        System.Threading.Thread.Sleep(50);
                        if (CGlobalVar.m_SerialComu.ReadCmd() == true)
                        {
                            by[0] = (Byte)CGlobalVar.m_SerialComu.m_RecvCmd.m_data[0];
                            by[1] = (Byte)CGlobalVar.m_SerialComu.m_RecvCmd.m_data[1];
                            by[2] = (Byte)CGlobalVar.m_SerialComu.m_RecvCmd.m_data[2];
                            by[3] = (Byte)CGlobalVar.m_SerialComu.m_RecvCmd.m_data[3];
                            // The four reply bytes are converted to fU and stored with four
                            // decimals, e.g. 2.5 becomes "2.5000". A failed read unchecks the
                            // module.
                            CGlobalVar.CharToDouble(out fU, by);
                            string outtemp = m_listView_main.Items[i].SubItems[4].Text.Trim();
                            strTemp = outtemp.Split(',');
                            strTemp[13] = string.Format("{0:0.0000}", fU);
                            outtemp = strTemp[0] + "," + strTemp[1] + "," +
                                strTemp[2] + "," + strTemp[3] + "," + strTemp[4] + "," +
                                strTemp[5] + "," + strTemp[6] + "," + strTemp[7] + "," +
                                strTemp[8] + "," + strTemp[9] + "," + strTemp[10] + "," +
                                strTemp[11] + "," + strTemp[12] + "," + strTemp[13] + "," +
                                strTemp[14] + "," + strTemp[15];
                            m_listView_main.Items[i].SubItems[4].Text = outtemp.Trim();

                        }
                        else
                        {
                            m_listView_main.Items[i].Checked = false;
                        }
                    }
                    // Grows by 3 per checked module while below 97, so before the final 100 it
                    // tops out at 97 to 99.
                    if (m_progressBar_Main.Value < 97)
                        m_progressBar_Main.Value = m_progressBar_Main.Value + 3;
                }
            }
            // Clears the setting turned on by 0x15 with 1, under the same fOutMax condition.
            if (fOutMax >= 5)
            {
                CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
                CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = 0;
                CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = 0;
                CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = 0x15;
                CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 1;
                CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0);
                if (CGlobalVar.m_SerialComu.WriteCmd() == false)
                {
                    MessageBox.Show("指令发送失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                    return;
                }
            }
            // The final latch write uses the same value as the cancel path, Temp_SE shifted left
            // by 3 with low bits 110.
            System.Threading.Thread.Sleep(60);
            //配置输出电压
            nData = CGlobalVar.RamCFG_300_W.Temp_SE;
            nData = (ushort)(nData << 3);
            nData = (ushort)(6 | nData);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
            CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = 0;
            CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = 0;
            CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = 0x11;
            CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 3;
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x21);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x67);          // 配置锁存器
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((byte)nData);
            if (CGlobalVar.m_SerialComu.WriteCmd() == false)
            {
                MessageBox.Show("指令发送失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                return;
            }

            // Reached only if the closing supply and latch writes succeed; modules unchecked
            // during the readings do not stop completion.
            m_progressBar_Main.Value = 100;
            m_bT4P2_Down = true;
            m_button_SamT4P2.BackgroundImage = Properties.Resources.sambuttongreen;
        }
    }
}
