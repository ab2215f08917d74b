/*
 * Records one calibration point for every checked module when its button is pressed. After
 * checking the serial port and the OWI link and having the operator confirm the target temperature
 * and pressure, it takes four ADC readings from each checked module and stores their average in
 * that row. It then sends the first checked module's saved DAC value and the temperature short
 * setting at address 0x00, and switches the supply for voltage outputs of 5 or more. The FrmSample
 * dialog measures that first module; on OK every later checked module is queried directly. Results
 * go into field 5 of comma-separated sub-items, and rows whose commands fail are unchecked.
 */
using System;
using System.Drawing;
using System.IO.Ports;
using System.Windows.Forms;
using System.Threading;
using D03.Properties;

namespace D03
{
    public partial class FormMain300 : Form
    {
        private void m_button_SamT2P2_Click(object sender, EventArgs e)
        {
            while (ListeningTh == true) Application.DoEvents(); // 在进行数据监听中，则等到监听完成后，再进行后面处理，避免收发的指令对应错误 

            // Filled only for rows where all four ADC reads succeed.
            int nAdcAverage = 0;

            // Convert.ToInt32 throws on non-numeric text; the list view must hold at least this
            // many items, because every loop below indexes rows 0 to nSysNum-1.
            int nSysNum = Convert.ToInt32(m_cmb_SysNum.Text.Trim());   //得到模块数量

            // Replaced by each Split below, so this 16-slot array itself is never filled.
            string[] szOutItem = new string[16];

            string temp = null;

            int i = 0;
            int j = 0;
            int nSelct = 0;
            UInt16 nDacSave = 0;
            m_progressBar_Main.Value = 0;
            //检测串口是否打开
            if (CGlobalVar.m_SerialComu.m_SerialMain.IsOpen == false)
            {
                MessageBox.Show("串口尚未打开!", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            //检测OWI是否打开	            
            if (m_Edit_OWIState_Cal.Text == "OWI关闭")
            {
                // Cancelling here returns before any command is sent.
                if (MessageBox.Show("OWI通信尚未激活，是否重新激活", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.Cancel)
                {
                    return;
                }

                // On failure both OWI status boxes are set red and closed, so the two tabs show
                // the same state.
                if (SendCmdActiveOWI(0) == false)
                {
                    MessageBox.Show("OWI激活失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    m_Edit_OWIState.Text = "OWI关闭";
                    m_Edit_OWIState.BackColor = Color.Red;
                    m_Edit_OWIState_Cal.Text = "OWI关闭";
                    m_Edit_OWIState_Cal.BackColor = Color.Red;
                    return;
                }
                // On success both status boxes turn green and the calibration button caption is
                // changed.
                m_button_OWIACT_Cal.Text = "测量模式";
                m_Edit_OWIState.Text = "OWI打开";
                m_Edit_OWIState.BackColor = Color.Green;
                m_Edit_OWIState_Cal.Text = "OWI打开";
                m_Edit_OWIState_Cal.BackColor = Color.Green;
            }


            //找到并显示第一个连接到选中模块
            for (i = 0; i < nSysNum; i++)
            {
                if (m_listView_main.Items[i].Checked == true)
                {
                    nSelct = i;
                    break;
                }
            }
            // If no row is checked the search loop runs to the end and leaves i equal to nSysNum.
            if (i >= nSysNum)
            {
                MessageBox.Show("未发现连接模块！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // An empty type column (sub-item 2) stops the run before any sampling.
            if (m_listView_main.Items[nSelct].SubItems[2].Text == "")
            {
                MessageBox.Show("模块尚未初始化！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            UInt16 nChannel, nValue;
            float fOutMax;
            Byte[] DataArry = new byte[4];
            float fInData;

            // The target temperature and pressure are shown with their units so the operator can
            // cancel before any module is touched.
            string tempStr = "温度：" + m_strAddT2 + m_strAddTUnit +
                                ";  压力：" + m_strAddP2 + m_strAddPUnit + "!";
            if (MessageBox.Show(tempStr, "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.Cancel)
            {
                return;
            }

            //取得温压Adc值
            for (i = 0; i < nSysNum; i++)
            {
                if (m_listView_main.Items[i].Checked == true)
                {
                    // Takes four samples into AdcDataArry; a failed send or read breaks out of
                    // this inner loop only, so the outer loop moves on to the next row.
                    for (j = 0; j < 4; j++)
                    {
                        CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
                        // Row index i maps to module address i+1, split into low and high bytes;
                        // row 0 is address 1, and row 255 gives AddrL 0 and AddrH 1.
                        CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = (byte)(i + 1);
                        CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = (byte)((i + 1) >> 8);
                        CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = (byte)CMDCODE_TYPE.READ_ZONE;
                        // The length equals the count of data bytes added below (3).
                        CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 3;
                        CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x22);
                        CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x20);
                        CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x02);
                        if (CGlobalVar.m_SerialComu.WriteCmd() == false)
                        {
                            //紧急处理，发送出错，则清除该行
                            m_listView_main.Items[i].Checked = false;
                            break;
                        }
                        // Pause between sending the request and reading its reply; the UI thread
                        // blocks for the whole wait.
                        Thread.Sleep(60);
                        if (CGlobalVar.m_SerialComu.ReadCmd() == false)
                        {
                            //紧急处理，发送出错，则清除该行
                            m_listView_main.Items[i].Checked = false;
                            break;
                        }

                        // The reply is little-endian: bytes 0x34, 0x12 give 0x1234 = 4660. The
                        // cast to short makes values of 32768 and above negative, so 0xFF, 0xFF
                        // gives -1.
                        AdcDataArry[j] = (short)((byte)CGlobalVar.m_SerialComu.m_RecvCmd.m_data[1] * 256 + (byte)CGlobalVar.m_SerialComu.m_RecvCmd.m_data[0]);
                        Thread.Sleep(60);

                    }//end for(j)

                    //采样正常则处理采样值
                    if (j >= 4)
                    {
                        // Reached only when j reached 4, meaning all four samples arrived;
                        // ComputeAverageAdc is called after AdcDataArry has been filled.
                        nAdcAverage = ComputeAverageAdc();

                        temp = m_listView_main.Items[i].SubItems[6].Text.Trim();
                        szOutItem = temp.Split(',');
                        // Only field 5 is replaced; the rebuild reads fields 0 to 15, so the text
                        // must split into at least 16 fields, and any fields past 16 are dropped.
                        szOutItem[5] = string.Format("{0}", nAdcAverage);
                        temp = szOutItem[0] + "," + szOutItem[1] + "," + szOutItem[2] + "," + szOutItem[3] + ","
                                + szOutItem[4] + "," + szOutItem[5] + "," + szOutItem[6] + "," + szOutItem[7] + ","
                                + szOutItem[8] + "," + szOutItem[9] + "," + szOutItem[10] + "," + szOutItem[11] + ","
                                + szOutItem[12] + "," + szOutItem[13] + "," + szOutItem[14] + "," + szOutItem[15];
                        m_listView_main.Items[i].SubItems[6].Text = temp.Trim();//保存采样值
                    }

                }//end if
                Thread.Sleep(60);

                // Adds 3 per row only while below 50, so this phase can end as high as 52 (for
                // example 49 + 3).
                if (m_progressBar_Main.Value < 50) m_progressBar_Main.Value += 3;
            }//end for

            //找到并显示模块类型
            fOutMax = 0;
            // Searched again because rows that failed during sampling were unchecked above, so the
            // first checked row may have moved.
            for (i = 0; i < nSysNum; i++)
            {
                if (m_listView_main.Items[i].Checked == true)
                {
                    nSelct = i;
                    break;
                }
            }
            if (i >= nSysNum)
            {
                MessageBox.Show("未发现连接模块！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // A current output uses channel 1 and leaves fOutMax at 0, so the supply switching
            // below never runs for it.
            if (m_listView_main.Items[nSelct].SubItems[2].Text == "电流")
            {
                nChannel = 1;
            }
            else
            {
                nChannel = 2;
                // In the two 4P modes the limit comes from m_Edit_OutMax, otherwise from
                // m_Edit_OutHigh; Convert.ToSingle throws on non-numeric text.
                if (m_cmb_CalMode.Text == "4P-4T" || m_cmb_CalMode.Text == "4P-1T")
                {
                    fOutMax = Convert.ToSingle(m_Edit_OutMax.Text.Trim());
                }
                else
                {
                    fOutMax = Convert.ToSingle(m_Edit_OutHigh.Text.Trim());
                }
            }


            //输出最大值            
            temp = m_listView_main.Items[nSelct].SubItems[3].Text.Trim();
            szOutItem = temp.Split(',');
            // The DAC value is field 5 of sub-item 3 of the first checked row; Convert.ToUInt16
            // throws if it is not an integer from 0 to 65535.
            nDacSave = Convert.ToUInt16(szOutItem[5]);

            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
            CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = 0x00;
            CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = 0x00;
            CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = 0x11;
            CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 0x04;
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x21);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x30);
            // Sent low byte first: 1000 (0x03E8) goes out as 0xE8, then 0x03.
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((byte)nDacSave);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((byte)(nDacSave >> 8));
            // From here on, a failed send shows an error and returns, so none of the later
            // commands in this sequence are sent.
            if (CGlobalVar.m_SerialComu.WriteCmd() == false)
            {
                MessageBox.Show("指令发送失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            m_progressBar_Main.Value = 60;

            Thread.Sleep(60);

            //对温度进行短路处理
            nValue = CGlobalVar.RamCFG_300_W.Temp_SE;
            // Temp_SE is shifted into the upper bits and the low three bits are set to 111; for
            // Temp_SE = 2 this gives 16 | 7 = 23. The byte cast below keeps only the low 8 bits.
            nValue = (UInt16)(nValue << 3);
            nValue = (UInt16)(nValue | 0x07);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
            CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = 0x00;
            CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = 0x00;
            CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = 0x11;
            CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 3;
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x21);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x67);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((byte)nValue);
            if (CGlobalVar.m_SerialComu.WriteCmd() == false)
            {
                MessageBox.Show("指令发送失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            m_progressBar_Main.Value = 70;

            Thread.Sleep(50);

            //标定值>=5V时，切换供电
            if (fOutMax >= 5)
            {
                // Command 0x15 with data 0x01 is sent only when fOutMax is 5 or more; the same
                // command with 0x00 switches back after the readings.
                CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
                CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = 0x00;
                CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = 0x00;
                CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = 0x15;
                CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 0x01;
                CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x01);
                if (CGlobalVar.m_SerialComu.WriteCmd() == false)
                {
                    MessageBox.Show("指令发送失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
            // The dialog targets the first checked module, with the unit label following its
            // output type.
            CGlobalVar.FrmSample.m_nAddr = (UInt16)(nSelct + 1);
            if (m_listView_main.Items[nSelct].SubItems[2].Text == "电流")
            {
                CGlobalVar.FrmSample.m_nChannel = 1;
                CGlobalVar.FrmSample.m_checkBox_HandIn.Checked = m_bSamByHand;
                CGlobalVar.FrmSample.m_label_Unit.Text = "mA";
                CGlobalVar.FrmSample.m_label_OutTile.Text = string.Format("{0}号模块输出:", nSelct + 1);
            }
            else
            {
                CGlobalVar.FrmSample.m_nChannel = 2;
                CGlobalVar.FrmSample.m_checkBox_HandIn.Checked = m_bSamByHand;
                CGlobalVar.FrmSample.m_label_Unit.Text = "V";
                CGlobalVar.FrmSample.m_label_OutTile.Text = string.Format("{0}号模块输出:", nSelct + 1);
            }


            // m_bSamStart stays true while the dialog is open and is cleared on both the OK and
            // cancel paths.
            m_bSamStart = true;
            // With hand entry selected no automatic query starts, and the value is typed into the
            // dialog instead.
            if (m_bSamByHand == false) CGlobalVar.FrmSample.StartLook();   // 如果是自动发送查询，则启动查询操作


            // ShowDialog is modal, so the steps below wait until the operator closes the dialog.
            if (CGlobalVar.FrmSample.ShowDialog() == DialogResult.OK)
            {
                m_bSamStart = false;
                // Keeps the operator's hand-entry choice for the next run.
                m_bSamByHand = CGlobalVar.FrmSample.m_checkBox_HandIn.Checked;

                temp = m_listView_main.Items[nSelct].SubItems[4].Text.Trim();
                szOutItem = temp.Split(',');
                // The dialog's output value is stored as text, unchanged, in field 5 of sub-item
                // 4.
                szOutItem[5] = CGlobalVar.FrmSample.m_Edit_LookOut.Text.Trim();
                temp = szOutItem[0] + "," + szOutItem[1] + "," + szOutItem[2] + "," + szOutItem[3] + ","
                        + szOutItem[4] + "," + szOutItem[5] + "," + szOutItem[6] + "," + szOutItem[7] + ","
                        + szOutItem[8] + "," + szOutItem[9] + "," + szOutItem[10] + "," + szOutItem[11] + ","
                        + szOutItem[12] + "," + szOutItem[13] + "," + szOutItem[14] + "," + szOutItem[15];
                m_listView_main.Items[nSelct].SubItems[4].Text = temp.Trim();//保存采样值

            }
            else
            {
                //对温度解除短路处理
                m_bSamStart = false;
                Thread.Sleep(60);
                nValue = CGlobalVar.RamCFG_300_W.Temp_SE;
                nValue = (UInt16)(nValue << 3);
                // The release value differs from the short value only in bit 0 (110 instead of
                // 111); with Temp_SE = 2 it is 16 | 6 = 22.
                nValue = (UInt16)(nValue | 0x06);
                CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
                CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = 0x00;
                CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = 0x00;
                CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = 0x11;
                CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 3;
                CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x21);
                CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x67);
                CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((byte)nValue);
                if (CGlobalVar.m_SerialComu.WriteCmd() == false)
                {
                    MessageBox.Show("指令发送失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // The supply is switched back whether or not the release command is sent; the
                    // run ends without setting m_bT2P2_Down.
                    if (fOutMax >= 5) ChangeVddSupply(0);
                    return;
                }
                MessageBox.Show("采样取消！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                if (fOutMax >= 5) ChangeVddSupply(0);   // 根据标定的数据，判断外部供电电压
                return;
            }

            // Starts after nSelct because that row was measured through the dialog, and no earlier
            // row is checked.
            for (i = nSelct + 1; i < nSysNum; i++)
            {
                if (m_listView_main.Items[i].Checked == true)
                {
                    Thread.Sleep(50);
                    CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
                    CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = (byte)(i + 1);
                    CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = (byte)((i + 1) >> 8);
                    CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = 0x1B;
                    CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 1;
                    // The channel byte chosen from the first checked row is sent to every later
                    // checked module.
                    CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(nChannel);
                    if (CGlobalVar.m_SerialComu.WriteCmd() == false)
                    {
                        //紧急处理，发送出错，则清除该行
                        m_listView_main.Items[i].Checked = false;
                    }

                    // Checked again because a failed send has just unchecked this row, which skips
                    // the read.
                    if (m_listView_main.Items[i].Checked == true)
                    {
                        Thread.Sleep(50);
                        if (CGlobalVar.m_SerialComu.ReadCmd() == true)
                        {
                            DataArry[0] = (byte)CGlobalVar.m_SerialComu.m_RecvCmd.m_data[0];
                            DataArry[1] = (byte)CGlobalVar.m_SerialComu.m_RecvCmd.m_data[1];
                            DataArry[2] = (byte)CGlobalVar.m_SerialComu.m_RecvCmd.m_data[2];
                            DataArry[3] = (byte)CGlobalVar.m_SerialComu.m_RecvCmd.m_data[3];
                            // The four reply bytes are converted into the float fInData.
                            CGlobalVar.CharToDouble(out fInData, DataArry);

                            temp = m_listView_main.Items[i].SubItems[4].Text.Trim();
                            szOutItem = temp.Split(',');
                            // Formatted with four decimals, so 4.5 is stored as "4.5000".
                            szOutItem[5] = string.Format("{0:0.0000}", fInData);
                            temp = szOutItem[0] + "," + szOutItem[1] + "," + szOutItem[2] + "," + szOutItem[3] + ","
                                    + szOutItem[4] + "," + szOutItem[5] + "," + szOutItem[6] + "," + szOutItem[7] + ","
                                    + szOutItem[8] + "," + szOutItem[9] + "," + szOutItem[10] + "," + szOutItem[11] + ","
                                    + szOutItem[12] + "," + szOutItem[13] + "," + szOutItem[14] + "," + szOutItem[15];
                            m_listView_main.Items[i].SubItems[4].Text = temp.Trim();//保存采样值
                        }
                        else
                        {
                            //接收失败则清除该行采样中标志
                            m_listView_main.Items[i].Checked = false;
                        }
                    }

                    // Adds 3 per row only while below 97, so this phase can end as high as 99
                    // before being set to 100.
                    if (m_progressBar_Main.Value < 97) m_progressBar_Main.Value += 3;
                }//end if
            }//end for

            // Same condition as the switch above, so the supply is set back only if it was
            // changed.
            if (fOutMax >= 5)
            {
                CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
                CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = 0x00;
                CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = 0x00;
                CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = 0x15;
                CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 0x01;
                CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x00);
                if (CGlobalVar.m_SerialComu.WriteCmd() == false)
                {
                    MessageBox.Show("指令发送失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
            Thread.Sleep(60);

            //对温度解除短路处理
            nValue = CGlobalVar.RamCFG_300_W.Temp_SE;
            nValue = (UInt16)(nValue << 3);
            // Releases the short set before sampling, using the same 110 low bits as the cancel
            // path.
            nValue = (UInt16)(nValue | 0x06);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
            CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = 0x00;
            CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = 0x00;
            CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = 0x11;
            CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 3;
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x21);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x67);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((byte)nValue);
            if (CGlobalVar.m_SerialComu.WriteCmd() == false)
            {
                MessageBox.Show("指令发送失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            m_progressBar_Main.Value = 100;

            // Reached only when every step succeeded; the flag and the green button image record
            // that this point is done.
            m_bT2P2_Down = true;
            m_button_SamT2P2.BackgroundImage = Resources.sambuttongreen;
        }
    }
}
