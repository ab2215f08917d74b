/*
 * Runs one sampling step over the checked modules on the serial link, with the user confirming the
 * values from m_strAddT2 and m_strAddP3 first. It reads four raw ADC words from every checked
 * module, averages them into field 6 of the module's subitem 6 text, then sends output-setup
 * commands to address 0 and opens FrmSample so the output of the first checked module can be
 * entered or watched. After the dialog closes with OK, it reads a float output from each remaining
 * checked module into field 6 of subitem 4, and then sends the restoring commands. Every command
 * reuses the single CGlobalVar.m_SerialComu.m_SendCmd object, so its data list is cleared and all
 * header fields are set again before each WriteCmd. A module that fails a write or read is
 * unchecked, which drops it from every later loop.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;

namespace D03
{
	public partial class FormMain300 : System.Windows.Forms.Form
	{
        private void m_button_SamT2P3_Click(object sender, System.EventArgs e)
        {
            while (ListeningTh) Application.DoEvents();
            int adc = 0;
            // nSysNum limits every row scan below, so it must not be larger than
            // m_listView_main.Items.Count; non-numeric text makes Convert.ToInt32 throw.
            int nSysNum = Convert.ToInt32(m_cmb_SysNum.Text.Trim());
            String[] strFields = new String[16];
            String strData;
            int i;
            int nFirstIndex=0;
            UInt16 nDac;
            m_progressBar_Main.Value = 0;
            //先确认串口已经打开
            if (!CGlobalVar.m_SerialComu.m_SerialMain.IsOpen)
            {
                MessageBox.Show("串口尚未打开!", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // Reactivation is only offered when the calibration state box reads closed; both state
            // boxes are then updated together, red on failure and green on success.
            if (m_Edit_OWIState_Cal.Text == "OWI关闭")
            {
                if(MessageBox.Show("OWI通信尚未激活，是否重新激活", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.Cancel)
                {
                    return;
                }
                if(!SendCmdActiveOWI(0))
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
            ushort wData = 0;
            ushort wChannel = 0;
            // Finds the first checked row; if none is checked, the loop runs out with i equal to
            // nSysNum, which the next test catches.
            for (i = 0; i < nSysNum; i++)
            {
                if (m_listView_main.Items[i].Checked) { nFirstIndex = i; break; }
            }

            if (i >= nSysNum)//没有可连接的模块
            {
                MessageBox.Show("未发现连接模块！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            //判断模块是否经过初始化
            if (m_listView_main.Items[nFirstIndex].SubItems[2].Text == "")
            {
                MessageBox.Show("模块尚未初始化！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            strData = "温度：" + m_strAddT2 + m_strAddTUnit + ";  压力：" + m_strAddP3 + m_strAddPUnit + "!";
            if (MessageBox.Show(strData, "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.Cancel)
                return;
            for (i = 0; i < nSysNum; i++)//不断执行采样
            {
                if (m_listView_main.Items[i].Checked)
                {
                    // j is declared outside the loop so that, after it, j tells whether all four
                    // samples were read; a write or read failure breaks out with j below 4 and
                    // unchecks the row.
                    int j=0;
                    for (j = 0; j < 4; j++)
                    {
                        CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
                        // The module address is the row index plus one, split into two bytes; for
                        // example row 299 gives address 300, sent as low 0x2C and high 0x01.
                        CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = (byte)(i + 1);
                        CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = (byte)((i + 1) >> 8);
                        CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = (byte)CMDCODE_TYPE.READ_ZONE;
                        CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 3;
                        CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x22);
                        CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x20);
                        CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x02);
                        if (!CGlobalVar.m_SerialComu.WriteCmd())
                        {
                            m_listView_main.Items[i].Checked = false;
                            break;
                        }
                        Thread.Sleep(60);
                        if (!CGlobalVar.m_SerialComu.ReadCmd()) { m_listView_main.Items[i].Checked = false; break; }
                        // Reply byte 0 is the low byte and byte 1 the high byte; in the default
                        // unchecked context the cast wraps into a signed value, so 0x10 and 0xFF
                        // give 0xFF10, which is -240.
                        AdcDataArry[j] = (Int16)((((byte)CGlobalVar.m_SerialComu.m_RecvCmd.m_data[1]) << 8) + ((byte)CGlobalVar.m_SerialComu.m_RecvCmd.m_data[0]));
                        Thread.Sleep(60);
                    }
                    // The average from ComputeAverageAdc, built from AdcDataArry, is stored only
                    // when all four reads succeeded.
                    if (j >= 4)
                    {
                        adc = this.ComputeAverageAdc();
                        // The text must split into at least 16 fields or the indexing throws; the
                        // rebuilt string keeps exactly fields 0 to 15 and replaces only field 6.
                        strFields = m_listView_main.Items[i].SubItems[6].Text.Trim().Split(',');
                        strFields[6] = string.Format("{0}", adc);
                        strData = strFields[0] + "," + strFields[1] + "," + strFields[2] + "," + strFields[3] + "," + strFields[4] + "," + strFields[5] + "," + strFields[6] + "," + strFields[7] + "," + strFields[8] + "," + strFields[9] + "," + strFields[10] + "," + strFields[11] + "," + strFields[12] + "," + strFields[13] + "," + strFields[14] + "," + strFields[15];
                        m_listView_main.Items[i].SubItems[6].Text = strData.Trim();
                    }
                }
                Thread.Sleep(60);
                // The bar rises by 3 for each scanned row while it is below 50, so it stops at 51
                // at most, for example after 17 rows.
                if (m_progressBar_Main.Value < 50)
                    m_progressBar_Main.Value += 3;
            }

            // Rows may have been unchecked during sampling, so the first checked module is
            // searched for again.
            for (i = 0; i < nSysNum; i++)
            {
                if (m_listView_main.Items[i].Checked) { nFirstIndex = i; break; }
            }
            if (i >= nSysNum)
            {
                MessageBox.Show("未发现连接模块！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            float fOutMax = 0f;
            // Current modules use channel 1 and leave fOutMax at 0, which skips every step guarded
            // by fOutMax >= 5; other modules use channel 2 and read fOutMax from the box that
            // matches the calibration mode.
            if (m_listView_main.Items[nFirstIndex].SubItems[2].Text == "电流")
            {
                wChannel = 1;
            }
            else
            {
                wChannel = 2;
                if (m_cmb_CalMode.Text == "4P-4T" || m_cmb_CalMode.Text == "4P-1T")
                {
                    fOutMax = Convert.ToSingle(m_Edit_OutMax.Text.Trim());
                }
                else
                {
                    fOutMax = Convert.ToSingle(m_Edit_OutHigh.Text.Trim());
                }
            }
            strData = m_listView_main.Items[nFirstIndex].SubItems[3].Text.Trim();
            strFields = strData.Split(',');
            // The value comes from field 6 of the first module's subitem 3 and must parse within 0
            // to 65535.
            nDac = Convert.ToUInt16(strFields[6]);//下发输出到指定通道
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
            // This command goes to address 0 instead of a module address, and the value is sent
            // low byte first; for example 1000 (0x03E8) is sent as 0xE8 and then 0x03.
            CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = 0x00;
            CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = 0x00;
            CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = 0x11;
            CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 4;
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x21);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x30);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((byte)nDac);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((byte)(nDac >> 8));

            if (!CGlobalVar.m_SerialComu.WriteCmd())
            {
                MessageBox.Show("指令发送失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            m_progressBar_Main.Value = 60;

            Thread.Sleep(60);
            // Temp_SE is moved up three bits and the low three bits are set to 7; the later
            // restore uses 6. Only the low byte is sent, so Temp_SE 2 gives 0x17 here and 0x16 on
            // restore.
            wData = CGlobalVar.RamCFG_300_W.Temp_SE;
            wData = (ushort)(wData << 3);
            wData = (ushort)(7 | wData);

            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
            CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = 0x00;
            CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = 0x00;
            CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = 0x11;
            CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 3;
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x21);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x67);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((byte)wData);

            if (!CGlobalVar.m_SerialComu.WriteCmd())
            {
                MessageBox.Show("指令发送失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            m_progressBar_Main.Value = 70;
            Thread.Sleep(50);
            // When fOutMax is 5 or more, command 0x15 with 1 is sent here; the success path sends
            // it again with 0, and the cancel path calls ChangeVddSupply(0).
            if (fOutMax >= 5f)
            {
                CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
                CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = 0x00;
                CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = 0x00;
                CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = 0x15;
                CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 1;
                CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(1);
                if (!CGlobalVar.m_SerialComu.WriteCmd())
                {
                    MessageBox.Show("指令发送失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
            // The dialog watches the first checked module, using its address (index plus one), its
            // channel and its unit label.
            CGlobalVar.FrmSample.m_nAddr = (UInt16)(nFirstIndex + 1);//设置用户通道采样实时输出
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
            m_bSamStart = true;
            // Automatic watching starts only when hand entry is off; m_bSamStart stays true until
            // the dialog closes, whichever way it closes.
            if (!m_bSamByHand) CGlobalVar.FrmSample.StartLook();
            // ShowDialog blocks; OK stores the dialog's output text as field 6 of the first
            // module's subitem 4 and keeps the hand-entry choice for the next run.
            if (CGlobalVar.FrmSample.ShowDialog() == DialogResult.OK)
            {
                m_bSamStart = false;
                m_bSamByHand = CGlobalVar.FrmSample.m_checkBox_HandIn.Checked;
                strData = m_listView_main.Items[nFirstIndex].SubItems[4].Text.Trim();
                strFields = strData.Split(',');
                strFields[6] = CGlobalVar.FrmSample.m_Edit_LookOut.Text.Trim();
                strData = strFields[0] + "," + strFields[1] + "," + strFields[2] + "," + strFields[3] + "," + strFields[4] + "," + strFields[5] + "," + strFields[6] + "," + strFields[7] + "," + strFields[8] + "," + strFields[9] + "," + strFields[10] + "," + strFields[11] + "," + strFields[12] + "," + strFields[13] + "," + strFields[14] + "," + strFields[15];
                m_listView_main.Items[nFirstIndex].SubItems[4].Text = strData.Trim();
            }
            else
            {
                // Cancel sends the same restore byte as the success path, with low bits 6, then
                // returns without marking the step done or reading the other modules.
                m_bSamStart = false;
                System.Threading.Thread.Sleep(60);
                wData = CGlobalVar.RamCFG_300_W.Temp_SE;
                wData = (ushort)(wData << 3);
                wData = (ushort)(6 | wData);
                CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
                CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = 0x00;
                CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = 0x00;
                CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = 0x11;
                CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 3;
                CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x21);
                CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x67);
                CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((byte)wData);

                if (!CGlobalVar.m_SerialComu.WriteCmd())
                {
                    MessageBox.Show("指令发送失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    if (fOutMax >= 5f)
                    {
                        ChangeVddSupply(0);
                    }
                    return;
                }
                MessageBox.Show("采样取消！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                if (fOutMax >= 5f)
                {
                    ChangeVddSupply(0);
                }
                return;
            }
            Byte[] ReadBuf = new Byte[4];
            float fOut = 0;
            // The first module's value came from the dialog, so only the checked modules after it
            // are read; command 0x1B carries the channel chosen above.
            for (i = nFirstIndex + 1; i < nSysNum; i++)
            {
                if (m_listView_main.Items[i].Checked)
                {
                    System.Threading.Thread.Sleep(50);
                    CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
                    CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = (byte)(i + 1);
                    CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = (byte)((i + 1) >> 8);
                    CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = 0x1B;
                    CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 1;
                    CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(wChannel);
                    if (!CGlobalVar.m_SerialComu.WriteCmd())
                    {
                        m_listView_main.Items[i].Checked = false;
                    }
                    // Checked is tested again because a failed write has just unchecked the row.
                    if (m_listView_main.Items[i].Checked)
                    {
                        System.Threading.Thread.Sleep(50);
                        if (CGlobalVar.m_SerialComu.ReadCmd())
                        {
                            ReadBuf[0] = (byte)(CGlobalVar.m_SerialComu.m_RecvCmd.m_data[0]);
                            ReadBuf[1] = (byte)(CGlobalVar.m_SerialComu.m_RecvCmd.m_data[1]);
                            ReadBuf[2] = (byte)(CGlobalVar.m_SerialComu.m_RecvCmd.m_data[2]);
                            ReadBuf[3] = (byte)(CGlobalVar.m_SerialComu.m_RecvCmd.m_data[3]);
                            // The four reply bytes are turned into fOut by
                            // CGlobalVar.CharToDouble; fOut is then written with four decimals, so
                            // 12.34567 becomes "12.3457".
                            CGlobalVar.CharToDouble(out fOut, ReadBuf);
                            strFields = m_listView_main.Items[i].SubItems[4].Text.Trim().Split(',');
                            strFields[6] = string.Format("{0:0.0000}", fOut);
                            strData = strFields[0] + "," + strFields[1] + "," + strFields[2] + "," + strFields[3] + "," + strFields[4] + "," + strFields[5] + "," + strFields[6] + "," + strFields[7] + "," + strFields[8] + "," + strFields[9] + "," + strFields[10] + "," + strFields[11] + "," + strFields[12] + "," + strFields[13] + "," + strFields[14] + "," + strFields[15];
                            m_listView_main.Items[i].SubItems[4].Text = strData.Trim();
                        }
                        else
                            m_listView_main.Items[i].Checked = false;
                    }
                    // From 70 the bar rises by 3 for each checked module while below 97, so it
                    // ends at 99 at most before the final 100.
                    if (m_progressBar_Main.Value < 97)
                        m_progressBar_Main.Value += 3;
                }
            }
            if (fOutMax >= 5f)
            {
                CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
                CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = 0x00;
                CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = 0x00;
                CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = 0x15;
                CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 1;
                CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0);
                if (!CGlobalVar.m_SerialComu.WriteCmd())
                {
                    MessageBox.Show("指令发送失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
            System.Threading.Thread.Sleep(60);

            // Restores the low three bits to 6, as the cancel path does; a failure here returns
            // before the step is marked done.
            wData = CGlobalVar.RamCFG_300_W.Temp_SE;
            wData = (ushort)(wData << 3);
            wData = (ushort)(6 | wData);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
            CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = 0x00;
            CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = 0x00;
            CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = 0x11;
            CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 3;
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x21);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x67);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((byte)wData);

            if (!CGlobalVar.m_SerialComu.WriteCmd())
            {
                MessageBox.Show("指令发送失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            m_progressBar_Main.Value = 100;
            // The flag is set and the button turns green only on this full success path.
            m_bT2P3_Down = true;
            m_button_SamT2P3.BackgroundImage = global::D03.Properties.Resources.sambuttongreen;
        }
	}
}
