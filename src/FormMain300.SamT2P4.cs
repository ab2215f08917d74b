/*
 * Handles the button that runs a sampling step for the checked modules in the main list over the
 * shared serial link. It first waits for the listener flag to clear, checks the port and the OWI
 * state, and asks the operator to confirm the temperature and pressure point. It then reads four
 * raw samples from each checked module and stores the value from ComputeAverageAdc in column 6.
 * Next it sends setup commands to address 0 and opens the shared sample form for the first checked
 * module, whose confirmed reading goes into column 4. Readings for the later checked modules are
 * fetched directly into column 4 before the setup is reverted and the button is marked done.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace D03
{
    public partial class FormMain300 : Form
    {
        /// <summary>
        /// Runs entirely on the UI thread, so each Thread.Sleep blocks the form between serial
        /// exchanges. Every exchange reuses the single m_SendCmd/m_RecvCmd pair in
        /// CGlobalVar.m_SerialComu, so each command clears and refills m_SendCmd before WriteCmd.
        /// </summary>
        private void m_button_SamT2P4_Click(object sender, EventArgs e)
        {
            int i, j, nSysNum;
            int nAdcAverage = 0;
            string strTemp;
            int nValue;
            // Each list column parsed here must split into at least 16 comma-separated fields,
            // because field 7 is replaced and fields 0 to 15 are joined back; any fields past 15
            // are dropped on write-back.
            string[] strItemDetail = new string[16];
            int nFirstIndex = 0;
            UInt16 nChannel;
            // Stays 0 for modules on channel 1, so every fOutMax >= 5 branch below runs only for
            // channel 2 with a configured output of at least 5.
            float fOutMax = 0;
            // Busy-waits, pumping UI messages, until ListeningTh is cleared elsewhere; the
            // commands below reuse the shared serial buffers, so they start only after it clears.
            while (ListeningTh == true)
            {
                Application.DoEvents();
            }
            nAdcAverage = 0;
            // Convert.ToInt32 throws on a blank or non-numeric entry; the value bounds every list
            // index below, so the list must hold at least this many items.
            nSysNum = Convert.ToInt32(m_cmb_SysNum.Text.Trim());

            m_progressBar_Main.Value = 0;

            if (!CGlobalVar.m_SerialComu.m_SerialMain.IsOpen)
            {
                MessageBox.Show("串口尚未打开!", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // The state is read from the label text: when it shows the closed text, the operator
            // may retry activation; on failure both state boxes turn red and the handler stops, on
            // success both turn green and m_button_OWIACT_Cal's text changes.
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

            // nSysNum acts as a none-found sentinel: if no item in the first nSysNum rows is
            // checked, the index stays equal to it and the check below stops the run.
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
                MessageBox.Show("未发现连接模块！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // An empty column 2 on the first checked module stops the run; the same column later
            // selects channel 1 or 2.
            if (m_listView_main.Items[nFirstIndex].SubItems[2].Text == "")
            {
                MessageBox.Show("模块尚未初始化！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }


            // The operator confirms the point built from the m_strAdd fields before any module is
            // queried; Cancel returns with nothing sent.
            strTemp = "温度：" + m_strAddT2 + m_strAddTUnit + ";  压力：" + m_strAddP4 + m_strAddPUnit + "!";
            if (MessageBox.Show(strTemp, "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.Cancel)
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
                        // The 1-based module address is split into two bytes; for i = 299 the
                        // address 300 gives AddrL 44 and AddrH 1.
                        CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = (byte)(i + 1);
                        CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = (byte)((i + 1) >> 8);
                        CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = (byte)CMDCODE_TYPE.READ_ZONE;
                        CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 3;
                        CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(34);
                        CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(32);
                        CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(2);
                        // A failed write or read unchecks the module and breaks out early, leaving
                        // j below 4 so no average is stored and every later step skips the module.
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
                        // Two response bytes form a little-endian signed 16-bit sample, e.g. bytes
                        // 0x10 and 0x27 give 0x2710 = 10000; the four samples fill
                        // AdcDataArry[0..3] before ComputeAverageAdc is called.
                        AdcDataArry[j] = (short)(((Byte)CGlobalVar.m_SerialComu.m_RecvCmd.m_data[1] << 8) + (Byte)CGlobalVar.m_SerialComu.m_RecvCmd.m_data[0]);
                        Thread.Sleep(60);
                    }
                    // j reaches 4 only when all four exchanges succeeded.
                    if (j >= 4)
                    {

                        nAdcAverage = ComputeAverageAdc();

                        strTemp = m_listView_main.Items[i].SubItems[6].Text.Trim();
                        strItemDetail = strTemp.Split(',');
                        // Only field 7 of column 6 changes; the string is rebuilt from the first
                        // 16 fields.
                        strItemDetail[7] = string.Format("{0}", nAdcAverage);

                        strTemp = strItemDetail[0] + "," + strItemDetail[1] + "," + strItemDetail[2] + "," + strItemDetail[3] + ","
                                        + strItemDetail[4] + "," + strItemDetail[5] + "," + strItemDetail[6] + "," + strItemDetail[7] + ","
                                        + strItemDetail[8] + "," + strItemDetail[9] + "," + strItemDetail[10] + "," + strItemDetail[11] + ","
                                        + strItemDetail[12] + "," + strItemDetail[13] + "," + strItemDetail[14] + "," + strItemDetail[15];
                        m_listView_main.Items[i].SubItems[6].Text = strTemp.Trim();
                    }

                }
                // This pause and the progress step run for every row, checked or not; the bar
                // climbs by 3 while below 50, so it peaks at 51 in this phase.
                Thread.Sleep(60);
                if (m_progressBar_Main.Value < 50)
                {
                    m_progressBar_Main.Value += 3;
                }
            }
            fOutMax = 0;
            // The first checked module is searched again because the loop above may have unchecked
            // modules; the one found is sampled through the dialog.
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
                MessageBox.Show("未发现连接模块！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Channel 1 is paired with the mA unit below and leaves fOutMax at 0; channel 2 reads
            // fOutMax from one of two edit boxes depending on the mode combo, and Convert.ToSingle
            // throws on non-numeric text.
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
            strItemDetail = strTemp.Split(',');
            // Field 7 of column 3 of the first module is parsed as an unsigned 16-bit value, and
            // Convert.ToUInt16 throws outside 0..65535. It is sent low byte first, e.g. 1000 goes
            // out as 0xE8 then 0x03.
            nValue = Convert.ToUInt16(strItemDetail[7]);


            // Commands to address 0 carry no per-module address and are written without reading a
            // reply.
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
            CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = 0;
            CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = 0;
            CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = 17;
            CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 4;
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(33);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(48);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((byte)nValue);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((byte)(nValue >> 8));
            if (CGlobalVar.m_SerialComu.WriteCmd() == false)
            {
                MessageBox.Show("指令发送失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            m_progressBar_Main.Value = 60;

            Thread.Sleep(60);


            // Temp_SE is shifted above the low three bits, which are set to 7 here and to 6 in the
            // two restore commands below; e.g. Temp_SE 2 gives 23 now and 22 on restore. The byte
            // cast keeps only the low 8 bits.
            nValue = CGlobalVar.RamCFG_300_W.Temp_SE;
            nValue = nValue << 3;
            nValue = 0x07 | nValue;
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
            CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = 0;
            CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = 0;
            CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = 17;
            CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 3;
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(33);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(103);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((byte)nValue);
            if (CGlobalVar.m_SerialComu.WriteCmd() == false)
            {
                MessageBox.Show("指令发送失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            m_progressBar_Main.Value = 70;
            Thread.Sleep(50);
            // Command 21 with 1 is sent only when fOutMax is at least 5; the matching 0 is sent
            // after the loop below, while the cancel path calls ChangeVddSupply(0) instead.
            if (fOutMax >= 5)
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
            // The shared sample form is set up with the first checked module's 1-based address,
            // channel, unit label, title and manual-entry choice before it is shown.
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
            // m_bSamStart stays true while the modal dialog is open and is cleared on both
            // outcomes.
            m_bSamStart = true;
            // StartLook is called only in automatic mode; in manual mode the form opens without
            // it.
            if (m_bSamByHand == false)
            {
                CGlobalVar.FrmSample.StartLook();
            }

            // OK keeps the dialog's manual-entry choice for the next run and writes the text of
            // its output box into field 7 of column 4 without parsing it.
            if (CGlobalVar.FrmSample.ShowDialog() == DialogResult.OK)
            {
                m_bSamStart = false;
                m_bSamByHand = CGlobalVar.FrmSample.m_checkBox_HandIn.Checked;
                strTemp = m_listView_main.Items[nFirstIndex].SubItems[4].Text.Trim();
                strItemDetail = strTemp.Split(',');
                strItemDetail[7] = CGlobalVar.FrmSample.m_Edit_LookOut.Text.Trim();
                strTemp = strItemDetail[0] + "," + strItemDetail[1] + "," + strItemDetail[2] + "," + strItemDetail[3] + ","
                                + strItemDetail[4] + "," + strItemDetail[5] + "," + strItemDetail[6] + "," + strItemDetail[7] + ","
                                + strItemDetail[8] + "," + strItemDetail[9] + "," + strItemDetail[10] + "," + strItemDetail[11] + ","
                                + strItemDetail[12] + "," + strItemDetail[13] + "," + strItemDetail[14] + "," + strItemDetail[15];
                m_listView_main.Items[nFirstIndex].SubItems[4].Text = strTemp.Trim();
            }
            else
            {
                // Any result other than OK sends the restore byte with low bits 6 and shows a
                // cancel notice. It also calls ChangeVddSupply(0) when fOutMax is at least 5, then
                // ends without marking the step done.
                m_bSamStart = false;
                Thread.Sleep(60);

                nValue = CGlobalVar.RamCFG_300_W.Temp_SE;
                nValue = nValue << 3;
                nValue = 0x06 | nValue;
                CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
                CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = 0;
                CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = 0;
                CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = 17;
                CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 3;
                CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(33);
                CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(103);
                CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((byte)nValue);
                if (CGlobalVar.m_SerialComu.WriteCmd() == false)
                {
                    MessageBox.Show("指令发送失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    if (fOutMax >= 5)
                    {
                        ChangeVddSupply(0);
                    }
                    return;
                }
                MessageBox.Show("采样取消！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                if (fOutMax >= 5)
                {
                    ChangeVddSupply(0);
                }
                return;
            }
            // Cmd receives the first four reply bytes, which CharToDouble turns into f.
            float f = 0;
            Byte[] Cmd = new Byte[4];
            // Modules after the first checked one get no dialog; each checked one is sent command
            // 27 with the channel byte and its reply is read directly.
            for (i = nFirstIndex + 1; i < nSysNum; i++)
            {
                if (m_listView_main.Items[i].Checked == true)
                {
                    Thread.Sleep(50);
                    CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
                    CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = (byte)(i + 1);
                    CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = (byte)((i + 1) >> 8);
                    CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = 27;
                    CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 1;
                    CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(nChannel);
                    // A failed write unchecks the module, so the next test skips the read; a
                    // failed read also unchecks it, and its column 4 is left unchanged.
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
                            strTemp = m_listView_main.Items[i].SubItems[4].Text.Trim();
                            strItemDetail = strTemp.Split(',');
                            // The value is formatted with four decimals using the current culture,
                            // e.g. 4.5 becomes 4.5000.
                            strItemDetail[7] = string.Format("{0:0.0000}", f);

                            strTemp = strItemDetail[0] + "," + strItemDetail[1] + "," + strItemDetail[2] + "," + strItemDetail[3] + ","
                                            + strItemDetail[4] + "," + strItemDetail[5] + "," + strItemDetail[6] + "," + strItemDetail[7] + ","
                                            + strItemDetail[8] + "," + strItemDetail[9] + "," + strItemDetail[10] + "," + strItemDetail[11] + ","
                                            + strItemDetail[12] + "," + strItemDetail[13] + "," + strItemDetail[14] + "," + strItemDetail[15];
                            m_listView_main.Items[i].SubItems[4].Text = strTemp.Trim();
                        }
                        else
                        {
                            m_listView_main.Items[i].Checked = false;
                        }
                    }

                    // Starting from 70, steps of 3 while below 97 leave the bar at most at 97
                    // before the final set to 100.
                    if (m_progressBar_Main.Value < 97)
                    {
                        m_progressBar_Main.Value += 3;
                    }
                }
            }
            // Reverts the command 21 setting sent before sampling; a write failure here returns
            // before the restore byte, the progress 100 and the done flag.
            if (fOutMax >= 5)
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
            // Sends the same restore byte as the cancel path, with low bits 6.
            nValue = CGlobalVar.RamCFG_300_W.Temp_SE;
            nValue = nValue << 3;
            nValue = 0x06 | nValue;
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
            CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = 0;
            CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = 0;
            CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = 17;
            CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 3;
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(33);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(103);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((byte)nValue);
            if (CGlobalVar.m_SerialComu.WriteCmd() == false)
            {
                MessageBox.Show("指令发送失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // m_bT2P4_Down and the green button image are set only when every step above completed
            // without returning.
            m_progressBar_Main.Value = 100;
            m_bT2P4_Down = true;
            m_button_SamT2P4.BackgroundImage = D03.Properties.Resources.sambuttongreen;
        }
    }
}
