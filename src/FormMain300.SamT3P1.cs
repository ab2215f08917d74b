/*
 * Captures one temperature/pressure calibration point for a chain of modules on a shared serial
 * link. First it waits for the listening flag to clear, makes sure the port is open and OWI is
 * active, and asks the operator to confirm the setpoint. Then, for each checked module, it reads
 * two register zones four times each and writes the averages into comma-separated fields of list
 * view columns. It then sends address-0 broadcast writes, opens the sample dialog for the first
 * checked module, and reads output values from the remaining checked modules with command 27.
 * Every request reuses the one shared m_SendCmd object, so each step clears and refills it before
 * calling WriteCmd. A per-module failure only unchecks that module, while a failed broadcast
 * aborts the handler.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using System.Drawing;

namespace D03
{
    public partial class FormMain300
    {
        private void m_button_SamT3P1_Click(object sender, EventArgs e)
        {
            // Waits for ListeningTh to go false while still pumping window messages, so the form
            // stays responsive while the serial link is busy elsewhere.
            while (ListeningTh)
            {
                Application.DoEvents();
            }

            int nAdcAverage;
            // Convert.ToInt32 throws on non-numeric text. nSysNum bounds every Items[k] loop
            // below, so the list view needs at least that many rows.
            int nSysNum = Convert.ToInt32(m_cmb_SysNum.Text.Trim());
            string[] strArray = new string[16];
            string strTemp;
            int j, k;
            int nFirstIndex = 0;
            ushort nValue;
            m_progressBar_Main.Value = 0;
            if (!CGlobalVar.m_SerialComu.m_SerialMain.IsOpen)
            {
                MessageBox.Show("串口尚未打开!", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // OWI is re-activated only when the calibration-tab box reads closed. Success sets
            // both state boxes green and switches the mode button text. Failure sets both boxes
            // red and stops.
            if (m_Edit_OWIState_Cal.Text == "OWI关闭")
            {
                if (MessageBox.Show("OWI通信尚未激活，是否重新激活", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) == DialogResult.Cancel)
                {
                    return;
                }
                if (!SendCmdActiveOWI(0))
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
            // Finds the first checked module. If none is checked, the loop runs out with k equal
            // to nSysNum, which the next test catches.
            for (k = 0; k < nSysNum; k++)
            {
                if (m_listView_main.Items[k].Checked)
                {
                    nFirstIndex = k; break;
                }
            }
            if (k >= nSysNum)
            {
                MessageBox.Show("未发现连接模块！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // An empty type column means the module was never initialised. Later, the text "电流" in
            // this same column selects channel 1.
            if (m_listView_main.Items[nFirstIndex].SubItems[2].Text == "")
            {
                MessageBox.Show("模块尚未初始化！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            ushort nChannel;
            float fOutMax, fRead;
            byte[] ReadBuf;

            // The confirmation text is built from the stored temperature and pressure setpoints
            // and their units. Cancel leaves every module untouched.
            strTemp = "温度：";
            strTemp += m_strAddT3;
            strTemp += m_strAddTUnit;
            strTemp += ";  压力：";
            strTemp += m_strAddP1;
            strTemp += m_strAddPUnit;
            strTemp += "!";
            if (MessageBox.Show(strTemp, "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) == DialogResult.Cancel)
            {
                return;
            }
            // Each checked module gets two read passes. Unchecked indexes still cost a 60 ms sleep
            // and a progress step.
            for (k = 0; k < nSysNum; k++)
            {
                if (m_listView_main.Items[k].Checked)
                {
                    // Takes four READ_ZONE samples into AdcDataArry[0..3] before ComputeAverageAdc
                    // is called. A 60 ms pause follows each write and each read.
                    for (j = 0; j < 4; j++)
                    {
                        CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
                        // The wire address is index + 1, split into low and high bytes. For
                        // example, k = 0 gives L = 1, H = 0, and k = 255 gives address 256, so L =
                        // 0, H = 1.
                        CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = (byte)(k + 1);
                        CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = (byte)((k + 1) >> 8);
                        CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = (byte)CMDCODE_TYPE.READ_ZONE;
                        CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 3;
                        CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(34);
                        CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(32);
                        CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(2);
                        if (!CGlobalVar.m_SerialComu.WriteCmd())
                        {
                            // On a failed write or read the module is unchecked and the loop
                            // breaks with j < 4. That skips the average, the second pass (whose
                            // loop tests Checked) and the later readback.
                            m_listView_main.Items[k].Checked = false;
                            break;
                        }
                        Thread.Sleep(60);
                        if (!(CGlobalVar.m_SerialComu.ReadCmd()))
                        {
                            m_listView_main.Items[k].Checked = false;
                            break;
                        }
                        // The reply is little-endian: data[0] is the low byte and data[1] the high
                        // byte. For example, 0x34, 0x12 gives 0x1234 = 4660. The cast to short
                        // turns values of 0x8000 or more negative.
                        AdcDataArry[j] = (short)(((byte)CGlobalVar.m_SerialComu.m_RecvCmd.m_data[1] << 8) + (byte)CGlobalVar.m_SerialComu.m_RecvCmd.m_data[0]);
                        Thread.Sleep(60);
                    }
                    // j reaches 4 only when all four samples succeeded without a break.
                    if (j >= 4)
                    {
                        nAdcAverage = ComputeAverageAdc();
                        strTemp = m_listView_main.Items[k].SubItems[6].Text.Trim();
                        // The column text must split into at least 16 fields, or indexing throws.
                        // Only field 8 is replaced, and the rebuild writes back exactly fields 0
                        // to 15, dropping any extras.
                        strArray = strTemp.Split(',');
                        strArray[8] = string.Format("{0}", nAdcAverage);
                        strTemp = strArray[0] + "," + strArray[1] + "," + strArray[2] + "," + strArray[3] + ","
                             + strArray[4] + "," + strArray[5] + "," + strArray[6] + "," + strArray[7] + "," + strArray[8] + "," + strArray[9] + ","
                             + strArray[10] + "," + strArray[11] + "," + strArray[12] + "," + strArray[13] + "," + strArray[14] + "," + strArray[15];
                        m_listView_main.Items[k].SubItems[6].Text = strTemp.Trim();
                    }
                    Thread.Sleep(60);
                    // The second pass uses the same request with 36 as its second data byte.
                    // Because the loop condition tests Checked, a module unchecked in the first
                    // pass leaves j at 0 and skips the store below.
                    for (j = 0; j < 4 && m_listView_main.Items[k].Checked; j++)
                    {
                        Thread.Sleep(60);
                        CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
                        CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = (byte)(k + 1);
                        CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = (byte)((k + 1) >> 8);
                        CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = (byte)CMDCODE_TYPE.READ_ZONE;
                        CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 3;
                        CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(34);
                        CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(36);
                        CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(2);
                        if (!CGlobalVar.m_SerialComu.WriteCmd())
                        {
                            m_listView_main.Items[k].Checked = false;
                            break;
                        }
                        Thread.Sleep(60);
                        if (!(CGlobalVar.m_SerialComu.ReadCmd()))
                        {
                            m_listView_main.Items[k].Checked = false;
                            break;
                        }
                        AdcDataArry[j] = (short)(((byte)CGlobalVar.m_SerialComu.m_RecvCmd.m_data[1] << 8) + (byte)CGlobalVar.m_SerialComu.m_RecvCmd.m_data[0]);
                    }
                    if (j >= 4)
                    {
                        nAdcAverage = ComputeAverageAdc();
                        // Field 2 of column 7 receives this average. The text needs at least four
                        // fields, and only the first four are written back.
                        strTemp = m_listView_main.Items[k].SubItems[7].Text.Trim();
                        strArray = strTemp.Split(',');
                        strArray[2] = string.Format("{0}", nAdcAverage);
                        strTemp = strArray[0] + "," + strArray[1] + "," + strArray[2] + "," + strArray[3];
                        m_listView_main.Items[k].SubItems[7].Text = strTemp.Trim();
                    }
                }
                Thread.Sleep(60);
                if (m_progressBar_Main.Value < 50)
                    m_progressBar_Main.Value += 3;
            }
            // fOutMax stays 0 for a current-type module, so the fOutMax >= 5 branches below can
            // run only for voltage modules.
            fOutMax = 0;
            // The first checked module is searched again because the read passes may have
            // unchecked the earlier one.
            for (k = 0; k < nSysNum; k++)
            {
                if (m_listView_main.Items[k].Checked)
                {
                    nFirstIndex = k;
                    break;
                }
            }
            if (k >= nSysNum)
            {
                MessageBox.Show("未发现连接模块！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // nChannel is later sent as the data byte of command 27. The maximum-output value
            // comes from m_Edit_OutMax in the 4P-4T and 4P-1T modes and from m_Edit_OutHigh
            // otherwise.
            if (m_listView_main.Items[nFirstIndex].SubItems[2].Text == "电流")
            {
                nChannel = 1;
            }
            else
            {
                nChannel = 2;
                if (m_cmb_CalMode.Text == "4P-4T" || m_cmb_CalMode.Text == "4P-1T")
                {
                    fOutMax = Convert.ToSingle(m_Edit_OutMax.Text.Trim());
                }
                else
                {
                    fOutMax = Convert.ToSingle(m_Edit_OutHigh.Text.Trim());
                }
            }
            strTemp = m_listView_main.Items[nFirstIndex].SubItems[3].Text.Trim();
            strArray = strTemp.Split(',');
            // Field 4 of column 3 is parsed as an unsigned 16-bit value. Convert.ToUInt16 throws
            // outside 0..65535.
            nValue = Convert.ToUInt16(strArray[4]);

            // Both address bytes are zero, so this is a broadcast write, and no reply is read
            // afterwards. The value goes out low byte first: for example, 1000 is sent as 0xE8,
            // 0x03.
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
            CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = 0;
            CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = 0;
            CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = 17;
            CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 4;
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(33);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(48);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((byte)nValue);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((byte)(nValue >> 8));//High Byte
            if (!CGlobalVar.m_SerialComu.WriteCmd())
            {
                MessageBox.Show("指令发送失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            m_progressBar_Main.Value = 60;
            Thread.Sleep(60);
            // Temp_SE is shifted left three bits and its low three bits are set to 111. For
            // example, Temp_SE = 2 gives 16 | 7 = 23. The byte cast below keeps only the low 8
            // bits.
            nValue = CGlobalVar.RamCFG_300_W.Temp_SE;
            nValue <<= 3;
            nValue |= 7;
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
            CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = 0;
            CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = 0;
            CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = 17;
            CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 3;
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(33);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(103);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((byte)nValue);
            if (!CGlobalVar.m_SerialComu.WriteCmd())
            {
                MessageBox.Show("指令发送失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            m_progressBar_Main.Value = 70;
            Thread.Sleep(50);

            // Command 21 is sent with 1 here and with 0 after the readback. On the cancel path,
            // ChangeVddSupply(0) is called instead under the same condition.
            if (fOutMax >= 5)
            {
                CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
                CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = 0;
                CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = 0;
                CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = 21;
                CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 1;
                CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(1);
                if (!CGlobalVar.m_SerialComu.WriteCmd())
                {
                    MessageBox.Show("指令发送失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }

            // The dialog is pointed at the first checked module, using the same index + 1 address
            // sent on the wire, and its unit label matches the channel type.
            CGlobalVar.FrmSample.m_nAddr = (ushort)(nFirstIndex + 1);
            if (m_listView_main.Items[nFirstIndex].SubItems[2].Text == "电流")
            {
                CGlobalVar.FrmSample.m_nChannel = 1;
                CGlobalVar.FrmSample.m_checkBox_HandIn.Checked = m_bSamByHand;
                CGlobalVar.FrmSample.m_label_Unit.Text = "mA";
                CGlobalVar.FrmSample.m_label_OutTile.Text = string.Format("{0}号模块输出:", nFirstIndex + 1);
            }
            else
            {
                CGlobalVar.FrmSample.m_nChannel = 2;
                CGlobalVar.FrmSample.m_checkBox_HandIn.Checked = m_bSamByHand;
                CGlobalVar.FrmSample.m_label_Unit.Text = "V";
                CGlobalVar.FrmSample.m_label_OutTile.Text = string.Format("{0}号模块输出:", nFirstIndex + 1);
            }
            // m_bSamStart is set only while the dialog is open and is cleared on both the OK and
            // the cancel path.
            m_bSamStart = true;
            // Automatic polling starts only when manual entry is off. In manual mode the operator
            // types the value.
            if (!m_bSamByHand)
                CGlobalVar.FrmSample.StartLook();
            if (CGlobalVar.FrmSample.ShowDialog() == DialogResult.OK)
            {
                m_bSamStart = false;
                // Whatever the operator last chose for hand entry is carried into the next run.
                m_bSamByHand = CGlobalVar.FrmSample.m_checkBox_HandIn.Checked;
                strTemp = m_listView_main.Items[nFirstIndex].SubItems[4].Text.Trim();
                strArray = strTemp.Split(',');
                // The dialog's text is stored unformatted in field 8 of column 4. The readback
                // loop below formats its values to four decimals instead.
                strArray[8] = CGlobalVar.FrmSample.m_Edit_LookOut.Text.Trim();
                strTemp = strArray[0] + "," + strArray[1] + "," + strArray[2] + "," + strArray[3] + ","
                     + strArray[4] + "," + strArray[5] + "," + strArray[6] + "," + strArray[7] + "," + strArray[8] + "," + strArray[9] + ","
                     + strArray[10] + "," + strArray[11] + "," + strArray[12] + "," + strArray[13] + "," + strArray[14] + "," + strArray[15];
                m_listView_main.Items[nFirstIndex].SubItems[4].Text = strTemp.Trim();

            }
            else
            {
                // Cancel sends the same register-103 write as the normal finish, with low bits
                // 110, then reports the cancellation. It returns without marking the point done or
                // reading the other modules.
                m_bSamStart = false;
                Thread.Sleep(60);
                nValue = CGlobalVar.RamCFG_300_W.Temp_SE;
                nValue <<= 3;
                nValue |= 6;
                CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
                CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = 0;
                CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = 0;
                CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = 17;
                CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 3;
                CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(33);
                CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(103);
                CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((byte)nValue);
                if (!CGlobalVar.m_SerialComu.WriteCmd())
                {
                    MessageBox.Show("指令发送失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    if (fOutMax >= 5)
                        ChangeVddSupply(0);
                    return;
                }

                MessageBox.Show("采样取消！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                if (fOutMax >= 5)
                    ChangeVddSupply(0);
                return;
            }

            ReadBuf = new byte[4];
            fRead = 0;
            // The remaining checked modules after the first are each sent command 27 with the
            // channel byte. Their 4-byte reply is passed to CharToDouble, and the result is stored
            // with four decimals, so 4.5 becomes "4.5000".
            for (k = nFirstIndex + 1; k < nSysNum; k++)
            {
                if (m_listView_main.Items[k].Checked)
                {
                    Thread.Sleep(50);
                    CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
                    CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = (byte)(k + 1);
                    CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = (byte)((k + 1) >> 8);
                    CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = 27;
                    CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 1;
                    CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(nChannel);
                    if (!CGlobalVar.m_SerialComu.WriteCmd())
                    {
                        // A failed write unchecks the module, and the Checked test just below then
                        // skips its read.
                        m_listView_main.Items[k].Checked = false;
                    }
                    if (m_listView_main.Items[k].Checked)
                    {
                        Thread.Sleep(50);
                        if (CGlobalVar.m_SerialComu.ReadCmd())
                        {
                            ReadBuf[0] = (byte)CGlobalVar.m_SerialComu.m_RecvCmd.m_data[0];
                            ReadBuf[1] = (byte)CGlobalVar.m_SerialComu.m_RecvCmd.m_data[1];
                            ReadBuf[2] = (byte)CGlobalVar.m_SerialComu.m_RecvCmd.m_data[2];
                            ReadBuf[3] = (byte)CGlobalVar.m_SerialComu.m_RecvCmd.m_data[3];
                            CGlobalVar.CharToDouble(out fRead, ReadBuf);
                            strTemp = m_listView_main.Items[k].SubItems[4].Text.Trim();
                            strArray = strTemp.Split(',');
                            strArray[8] = string.Format("{0:0.0000}", fRead);
                            strTemp = strArray[0] + "," + strArray[1] + "," + strArray[2] + "," + strArray[3] + ","
                                 + strArray[4] + "," + strArray[5] + "," + strArray[6] + "," + strArray[7] + "," + strArray[8] + "," + strArray[9] + ","
                                 + strArray[10] + "," + strArray[11] + "," + strArray[12] + "," + strArray[13] + "," + strArray[14] + "," + strArray[15];
                            m_listView_main.Items[k].SubItems[4].Text = strTemp.Trim();
                        }
                        else
                        {
                            m_listView_main.Items[k].Checked = false;
                        }
                    }
                    // The progress bar steps by 3 only while it is below 97, so it can reach at
                    // most 99 before being set to 100.
                    if (m_progressBar_Main.Value < 97)
                        m_progressBar_Main.Value += 3;
                }
            }

            if (fOutMax >= 5)
            {
                CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
                CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = 0;
                CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = 0;
                CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = 21;
                CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 1;
                CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0);
                if (!CGlobalVar.m_SerialComu.WriteCmd())
                {
                    MessageBox.Show("指令发送失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }

            // The low bits 110 are sent here, matching the cancel path, after the 111 variant that
            // was written before sampling.
            Thread.Sleep(60);
            nValue = CGlobalVar.RamCFG_300_W.Temp_SE;
            nValue <<= 3;
            nValue |= 6;
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
            CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = 0;
            CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = 0;
            CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = 17;
            CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 3;
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(33);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(103);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((byte)nValue);
            if (!CGlobalVar.m_SerialComu.WriteCmd())
            {
                MessageBox.Show("指令发送失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // The done flag and green button image are set only when every broadcast write
            // succeeded. Any earlier return leaves the point unmarked.
            m_progressBar_Main.Value = 100;
            m_bT3P1_Down = true;
            m_button_SamT3P1.BackgroundImage = D03.Properties.Resources.sambuttongreen;
        }
    }
}
