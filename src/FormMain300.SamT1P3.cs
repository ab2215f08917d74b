/*
 * Runs the T1/P3 sampling step for the checked modules in the main list over the serial port. The
 * click handler first checks the port and the OWI state. It then reads four ADC values from each
 * checked module through the shared send and receive command buffers, and stores their average in
 * that module's row. Next it writes register values to address 0 and opens the shared sample
 * dialog for the first checked module. On OK it stores the dialog value and reads the output of
 * every later checked module. The last steps undo the sampling register setting, then mark the
 * step done with a flag and a green button.
 */
using System;
using System.IO.Ports;
using System.Threading;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.Win32;

namespace D03
{
    public partial class FormMain300 : Form
    {
        /// <summary>
        /// Each command reuses CGlobalVar.m_SerialComu.m_SendCmd. So every send clears m_data and
        /// sets the address, code and length before WriteCmd, or bytes from the previous payload
        /// would still be in the buffer.
        /// </summary>
        private void m_button_SamT1P3_Click(object sender, EventArgs e)
        {
            while (ListeningTh) Application.DoEvents();//监听端口
            // The 16-slot array is replaced by each Split result below, so its initial size plays
            // no part.
            string[] cTempArry=new string[16];
            int i;
            int j;
            int nSelect = 0;
            // The module count comes from the combo text. Text that is not a number makes
            // Convert.ToInt32 throw.
            int nSysCount = Convert.ToInt32(m_cmb_SysNum.Text.Trim());
            string cTemp;
            ushort nChannel = 0;
            int nValue = 0;
            float fOutMax=0;
            m_progressBar_Main.Value = 0;

            //***判断串口是否打开***********************************************
            if (!CGlobalVar.m_SerialComu.m_SerialMain.IsOpen)
            {
                MessageBox.Show("串口尚未打开!", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            
            // Reactivation is offered only when the label text is exactly "OWI关闭". Any other text
            // skips this block.
            if (m_Edit_OWIState_Cal.Text == "OWI关闭")
            {
                if (MessageBox.Show("OWI通信尚未激活，是否重新激活", "提示", MessageBoxButtons.OKCancel,
                        MessageBoxIcon.Information) == DialogResult.Cancel)
                {
                    return;
                }
                // On failure both status boxes are set to closed and red and the handler stops. On
                // success both become open and green.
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

             //***计算连接的模块个数*********************************************
            for (i = 0; i < nSysCount; i++)
            {
                // The first checked row becomes nSelect. If no row is checked, the loop ends with
                // i equal to nSysCount, which the next test catches.
                if (m_listView_main.Items[i].Checked)
                {
                    nSelect = i;
                    break;
                }
            }
            if (i >= nSysCount)
            {
                MessageBox.Show("未发现连接模块！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // An empty text in column 2 counts as an uninitialized module. The same column later
            // picks the channel.
            if (m_listView_main.Items[nSelect].SubItems[2].Text == "")
            {
                MessageBox.Show("模块尚未初始化！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            //***启动读取AD数值*************************************************
            cTemp = "温度：" + m_strAddT1 + m_strAddTUnit + ";  压力："
                    + m_strAddP3 + m_strAddPUnit + "!";
            // Cancelling here stops the step before any module is contacted.
            if (MessageBox.Show(cTemp, "提示", MessageBoxButtons.OKCancel,
                MessageBoxIcon.Information) == DialogResult.Cancel)
            {
                return;
            }

            for (i = 0; i < nSysCount; i++)
            {
                if (m_listView_main.Items[i].Checked)
                {
                    for (j = 0; j < 4; j++)
                    {
                        CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
                        // A module's address is its row index plus one, split into low and high
                        // bytes. For example, row 2 gives address 3, so L=3 and H=0.
                        CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = (byte)(i + 1);
                        CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = (byte)((i + 1) >> 8);
                        CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = (byte)CMDCODE_TYPE.READ_ZONE;
                        CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 3;
                        CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x22);
                        CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x20);
                        CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x02);
                        // A failed write or read unchecks the row and breaks out of the loop. That
                        // leaves j below 4, so this module gets no average and the later steps
                        // skip it.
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
                        // The reply is little-endian. For example, data[0]=0x34 and data[1]=0x12
                        // give 0x1234 = 4660. Sums of 0x8000 or more turn negative through the
                        // cast to short.
                        AdcDataArry[j] = (short)(((byte)CGlobalVar.m_SerialComu.m_RecvCmd.m_data[1] << 8)
                                     + (byte)CGlobalVar.m_SerialComu.m_RecvCmd.m_data[0]);
                        Thread.Sleep(60);
                    }
                    // j reaches 4 only when all four reads succeeded without a break.
                    if (j >= 4)
                    {
                        // ComputeAverageAdc works on the four values just stored in AdcDataArry.
                        nValue = ComputeAverageAdc();
                        cTemp = m_listView_main.Items[i].SubItems[6].Text.Trim();
                        // Column 6 holds 16 comma-separated fields. Only field 2 is replaced, and
                        // the rest are joined back in their original order.
                        cTempArry = cTemp.Split(',');
                        cTempArry[2] = String.Format("{0}", nValue);
                        cTemp = cTempArry[0] + "," + cTempArry[1] + "," + cTempArry[2] + "," +
                                cTempArry[3] + "," + cTempArry[4] + "," + cTempArry[5] + "," +
                                cTempArry[6] + "," + cTempArry[7] + "," + cTempArry[8] + "," +
                                cTempArry[9] + "," + cTempArry[10] + "," + cTempArry[11] + "," +
                                cTempArry[12] + "," + cTempArry[13] + "," + cTempArry[14] + "," +
                                cTempArry[15];
                        m_listView_main.Items[i].SubItems[6].Text = cTemp.Trim();
                    }

                }
                Thread.Sleep(60);
                // The bar moves for every row, checked or not, and stops after passing 48. From 0
                // in steps of 3 it ends at 51 at most.
                if (m_progressBar_Main.Value < 50) m_progressBar_Main.Value += 3;
            }


            //***温度采样*******************************************************
            fOutMax = 0;
            // Rows are scanned again because failed reads above may have unchecked the earlier
            // first choice.
            for (i = 0; i < nSysCount; i++)
            {
                if (m_listView_main.Items[i].Checked)
                {
                    nSelect = i;
                    break;
                }
            }
            if (i >= nSysCount)
            {
                MessageBox.Show("未发现连接模块！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // A current module uses channel 1 and keeps fOutMax at 0. So the 0x15 commands that
            // depend on fOutMax are never sent for it.
            if (m_listView_main.Items[nSelect].SubItems[2].Text == "电流")
            {
                nChannel = 1;
            }
            else
            {
                nChannel = 2;
                // The modes "4P-4T" and "4P-1T" take the limit from m_Edit_OutMax. All other modes
                // take it from m_Edit_OutHigh.
                if (m_cmb_CalMode.Text == "4P-4T" || m_cmb_CalMode.Text == "4P-1T")
                {
                    fOutMax = Convert.ToSingle(m_Edit_OutMax.Text.Trim());
                }
                else
                {
                    fOutMax = Convert.ToSingle(m_Edit_OutHigh.Text.Trim());
                }
            }

            cTemp = m_listView_main.Items[nSelect].SubItems[3].Text.Trim();
            cTempArry = cTemp.Split(',');
            // Field 6 of column 3 is parsed as an unsigned 16-bit value and sent low byte first.
            // For example, 1000 is sent as 0xE8, 0x03.
            nValue = Convert.ToUInt16(cTempArry[6]);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
            // These register writes go to address 0 rather than to a module's own address.
            CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = 0;
            CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = 0;
            CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = 0x11;
            CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 4;
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x21);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x30);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((Byte)nValue);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((Byte)(nValue >> 8));
            if (!CGlobalVar.m_SerialComu.WriteCmd())
            {
                MessageBox.Show("指令发送失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            m_progressBar_Main.Value = 60;
            Thread.Sleep(60);
            // The byte sent is Temp_SE shifted left by 3 with the low three bits set to 7. For
            // example, Temp_SE=5 gives 40|7=47 (0x2F). The Byte cast keeps only the low 8 bits.
            nValue = CGlobalVar.RamCFG_300_W.Temp_SE;
            nValue <<= 3;
            nValue = (ushort)(7 | nValue);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
            CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = 0;
            CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = 0;
            CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = 0x11;
            CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 3;
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x21);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x67);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((Byte)nValue);
            if (!CGlobalVar.m_SerialComu.WriteCmd())
            {
                MessageBox.Show("指令发送失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            m_progressBar_Main.Value = 70;
            Thread.Sleep(50);


            // Command 0x15 with 0x01 is sent only when fOutMax is at least 5. Both exit paths
            // later send the matching off step under the same test.
            if (fOutMax >= 5)
            {
                CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
                CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = 0;
                CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = 0;
                CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = 0x15;
                CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 1;
                CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x01);
                if (!CGlobalVar.m_SerialComu.WriteCmd())
                {
                    MessageBox.Show("指令发送失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }

            // The dialog is set to the first checked module's address, channel and unit: mA for a
            // current module, V otherwise.
            CGlobalVar.FrmSample.m_nAddr = (ushort)(nSelect + 1);
            if (m_listView_main.Items[nSelect].SubItems[2].Text == "电流")
            {
                CGlobalVar.FrmSample.m_nChannel = 1;         
                CGlobalVar.FrmSample.m_checkBox_HandIn.Checked = m_bSamByHand;
                CGlobalVar.FrmSample.m_label_Unit.Text = "mA";
                CGlobalVar.FrmSample.m_label_OutTile.Text = string.Format("{0}号模块输出:", nSelect + 1);
            }
            else
            {
                CGlobalVar.FrmSample.m_nChannel = 2;
                CGlobalVar.FrmSample.m_checkBox_HandIn.Checked = m_bSamByHand;
                CGlobalVar.FrmSample.m_label_Unit.Text = "V";

                CGlobalVar.FrmSample.m_label_OutTile.Text = string.Format("{0}号模块输出:", nSelect + 1);
            }
            // m_bSamStart stays true only while the dialog is open. Both the OK and cancel paths
            // clear it.
            m_bSamStart = true;
            // Only automatic mode starts StartLook. In hand-entry mode the value comes from what
            // the user types.
            if (!m_bSamByHand) CGlobalVar.FrmSample.StartLook();
            if (CGlobalVar.FrmSample.ShowDialog() == DialogResult.OK)
            {
                m_bSamStart = false;
                // The hand-entry choice made in the dialog is kept for the next time the dialog
                // opens.
                m_bSamByHand = CGlobalVar.FrmSample.m_checkBox_HandIn.Checked;

                cTemp = m_listView_main.Items[nSelect].SubItems[4].Text.Trim();
                cTempArry = cTemp.Split(',');
                // The dialog's text goes into field 2 of column 4 exactly as typed, without being
                // parsed.
                cTempArry[2] = CGlobalVar.FrmSample.m_Edit_LookOut.Text.Trim();
                cTemp = cTempArry[0] + "," + cTempArry[1] + "," + cTempArry[2] + "," +
                        cTempArry[3] + "," + cTempArry[4] + "," + cTempArry[5] + "," +
                        cTempArry[6] + "," + cTempArry[7] + "," + cTempArry[8] + "," +
                        cTempArry[9] + "," + cTempArry[10] + "," + cTempArry[11] + "," +
                        cTempArry[12] + "," + cTempArry[13] + "," + cTempArry[14] + "," +
                        cTempArry[15];
                m_listView_main.Items[nSelect].SubItems[4].Text = cTemp.Trim();
            }
            else
            {
                m_bSamStart = false;
                Thread.Sleep(60);
                nValue = CGlobalVar.RamCFG_300_W.Temp_SE;
                nValue <<= 3;
                // On cancel, the register write is the same but with low bits 6 instead of 7. For
                // example, Temp_SE=5 gives 46. ChangeVddSupply(0) runs when fOutMax is at least 5,
                // whether or not this write succeeds.
                nValue = (ushort)(6 | nValue);
                CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
                CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = 0;
                CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = 0;
                CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = 0x11;
                CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 3;
                CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x21);
                CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x67);
                CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((Byte)nValue);
                if (!CGlobalVar.m_SerialComu.WriteCmd())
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

            // The four-byte buffer is refilled for each module before conversion.
            byte[] ReadBuf = { 0, 0, 0, 0 };
            Single fSam;
            // Starts after nSelect, because that module's value already came from the dialog.
            for (i = nSelect + 1; i < nSysCount; i++)
            {
                if (m_listView_main.Items[i].Checked)
                {
                    Thread.Sleep(50);
                    CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
                    CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = (byte)(i + 1);
                    CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = (byte)((i + 1) >> 8);
                    CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = 0x1b;
                    CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 1;
                    // The payload is the channel chosen earlier from the first checked module, so
                    // every later module is read on that same channel.
                    CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(nChannel);
                    if (!CGlobalVar.m_SerialComu.WriteCmd())
                    {
                        // A failure here only unchecks the row. The loop moves on to the next
                        // module instead of stopping.
                        m_listView_main.Items[i].Checked = false;
                    }
                    else
                    {
                        Thread.Sleep(50);
                        if (CGlobalVar.m_SerialComu.ReadCmd())
                        {
                            ReadBuf[0] = (byte)CGlobalVar.m_SerialComu.m_RecvCmd.m_data[0];
                            ReadBuf[1] = (byte)CGlobalVar.m_SerialComu.m_RecvCmd.m_data[1];
                            ReadBuf[2] = (byte)CGlobalVar.m_SerialComu.m_RecvCmd.m_data[2];
                            ReadBuf[3] = (byte)CGlobalVar.m_SerialComu.m_RecvCmd.m_data[3];
                            // CharToDouble turns the four reply bytes into fSam, which is then
                            // written with four decimals. For example, 1.5 becomes "1.5000".
                            CGlobalVar.CharToDouble(out fSam, ReadBuf);
                            cTemp = m_listView_main.Items[i].SubItems[4].Text.Trim();
                            cTempArry = cTemp.Split(',');
                            cTempArry[2] = String.Format("{0:0.0000}", fSam);
                            cTemp = cTempArry[0] + "," + cTempArry[1] + "," + cTempArry[2] + "," +
                                    cTempArry[3] + "," + cTempArry[4] + "," + cTempArry[5] + "," +
                                    cTempArry[6] + "," + cTempArry[7] + "," + cTempArry[8] + "," +
                                    cTempArry[9] + "," + cTempArry[10] + "," + cTempArry[11] + "," +
                                    cTempArry[12] + "," + cTempArry[13] + "," + cTempArry[14] + "," +
                                    cTempArry[15];
                            m_listView_main.Items[i].SubItems[4].Text = cTemp.Trim();
                        }
                        else
                        {
                            m_listView_main.Items[i].Checked = false;
                        }

                    }
                    // From 70 in steps of 3 for each checked module, the bar stops at 97 at most,
                    // leaving the last step to the final write.
                    if (m_progressBar_Main.Value < 97) m_progressBar_Main.Value += 3;
                }
            }


            // Sends 0x15 with 0x00, the counterpart of the earlier 0x01, under the same fOutMax
            // test. A failed send stops the handler before the completion flag is set.
            if (fOutMax >= 5)
            {
                CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
                CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = 0;
                CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = 0;
                CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = 0x15;
                CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 1;
                CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x00);
                if (!CGlobalVar.m_SerialComu.WriteCmd())
                {
                    MessageBox.Show("指令发送失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }

            // Writes the same register value as the cancel path, with low bits 6.
            Thread.Sleep(60);
            nValue = CGlobalVar.RamCFG_300_W.Temp_SE;
            nValue <<= 3;
            nValue = (ushort)(6 | nValue);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
            CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = 0;
            CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = 0;
            CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = 0x11;
            CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 3;
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x21);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x67);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((Byte)nValue);
            if (!CGlobalVar.m_SerialComu.WriteCmd())
            {
                MessageBox.Show("指令发送失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            m_progressBar_Main.Value = 100;
            // The done flag and the green button are set only when every closing write succeeded.
            m_bT1P3_Down = true;
            m_button_SamT1P3.BackgroundImage = global::D03.Properties.Resources.sambuttongreen;
        }
    }
}
