/*
 * Runs one calibration sampling step for the module list when its button is clicked, using the
 * shared serial link in CGlobalVar.m_SerialComu. After checks on the port, the OWI state, the
 * first checked module and a user confirmation, it reads four ADC values from each checked module
 * and stores a value derived from them in field 10 of SubItems[6]. It then sends address-0
 * commands to load a DAC word, enter fixed-point mode and, for outputs of 5 or more, set a relay.
 * The first checked module's output comes from the modal sample form and the later modules'
 * outputs come from command 0x1B, each into field 10 of SubItems[4]. Every command reuses the
 * single m_SendCmd object, so each step clears m_data and sets every header field before WriteCmd.
 */
using System;
using System.Drawing;
using System.IO.Ports;
using System.Net.Sockets;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Threading;
using System.Globalization;     //日期函数需要此插件

namespace D03
{
    public partial class FormMain300 : Form
    {

        void m_button_SamT3P3_Click(object sender, EventArgs e)
        {
            // Spins until ListeningTh turns false, pumping UI messages so the form stays
            // responsive and the listening work can finish before the port is used here.
            while (ListeningTh)
                Application.DoEvents();
            int nAdcAverage = 0;
            // Convert.ToInt32 throws FormatException if the combo text is not a whole number;
            // m_listView_main must hold at least nSysNum items or the index loops below throw.
            int nSysNum = Convert.ToInt32(m_cmb_SysNum.Text.Trim());
            string[] strArry;
            string strLine;
            int nOuter, nInner;
            // nSysNum acts as a sentinel meaning no checked module was found.
            int nFirstIndex = nSysNum;
            UInt16 wData = 0;

            // The bar rises to at most 52 during ADC reading, then jumps to 60, 70 and finally
            // 100.
            m_progressBar_Main.Value = 0;
            //检测串口是否打开
            if (CGlobalVar.m_SerialComu.m_SerialMain.IsOpen == false)
            {

                MessageBox.Show("串口尚未打开!", "错误",
                MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            //如果激活OWI失败
            if (m_Edit_OWIState_Cal.Text == "OWI关闭")
            {
                if (MessageBox.Show("OWI通信尚未激活，是否重新激活", "提示",
                MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.Cancel)
                    return;

                // Retries OWI activation once; both status boxes are updated together on either
                // outcome.
                if (!SendCmdActiveOWI(0))
                {
                    MessageBox.Show("OWI激活失败！", "错误",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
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

            for (nOuter = 0; nOuter < nSysNum; ++nOuter)
            {
                if (m_listView_main.Items[nOuter].Checked == true)
                {
                    nFirstIndex = nOuter;
                    break;
                }
            }
            // Only the first checked module is validated here; its SubItems[2] text is tested
            // again below to choose current or voltage mode.
            if (nFirstIndex >= nSysNum)
            {
                MessageBox.Show("未发现连接模块！", "错误",
                MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            else if (m_listView_main.Items[nFirstIndex].SubItems[2].Text == "")
            {
                // An empty SubItems[2] marks the module as not yet initialised, and the run stops
                // before anything is sent.
                MessageBox.Show("模块尚未初始化！", "提示",
                MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // Shows the target temperature and pressure with their units so the user can cancel
            // before any command goes out.
            string srLine = "温度：" + m_strAddT3 + m_strAddTUnit + ";  " + "压力：" + m_strAddP3 + m_strAddPUnit + "!";
            if (MessageBox.Show(srLine, "提示",
            MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.Cancel)
                return;

            /////////菜单弹出，电压模式(20150329)  start/////////
            //温度10
            for (nOuter = 0; nOuter < nSysNum; ++nOuter)
            {
                if (m_listView_main.Items[nOuter].Checked == true)
                {
                    // Each pass sends the same READ_ZONE request and stores one sample in
                    // AdcDataArry[nInner]; a failed write or read unchecks the module and leaves
                    // the loop early.
                    for (nInner = 0; nInner < 4; ++nInner)//4路温压AD读出总和平均&传递系数
                    {
                        CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
                        // The module address is its 1-based row; for row index 299, address 300
                        // (0x12C) gives AddrL 0x2C and AddrH 0x01.
                        CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = (Byte)(nOuter + 1);
                        CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = (Byte)((nOuter + 1) >> 8);
                        CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = (byte)CMDCODE_TYPE.READ_ZONE;
                        CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 3;
                        CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x22);
                        CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x20);

                        CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x02);

                        if (!CGlobalVar.m_SerialComu.WriteCmd())
                        {
                            m_listView_main.Items[nOuter].Checked = false;
                            break;
                        }
                        // Waits 60 ms so the module has time to answer before ReadCmd.
                        Thread.Sleep(60);

                        //收到回答则把这个通道地AD保存起来
                        if (!CGlobalVar.m_SerialComu.ReadCmd())
                        {
                            m_listView_main.Items[nOuter].Checked = false;
                            break;
                        }
                        // Low byte comes first: received bytes 0x34, 0x12 give 0x1234 = 4660;
                        // words above 0x7FFF turn negative through the short cast.
                        AdcDataArry[nInner] = (short)(((Byte)CGlobalVar.m_SerialComu.m_RecvCmd.m_data[1] << 8) + (Byte)CGlobalVar.m_SerialComu.m_RecvCmd.m_data[0]);
                        Thread.Sleep(60);
                    }

                    //用收到的到的4个AD算出结果存入修正值
                    if (nInner >= 4)
                    {
                        // Reached only when all four reads succeeded (nInner reached 4);
                        // ComputeAverageAdc works on the AdcDataArry samples filled above.
                        nAdcAverage = ComputeAverageAdc();


                        // SubItems[6] must hold at least 16 comma-separated fields or the rebuild
                        // throws IndexOutOfRangeException; fields past index 15 are dropped.
                        strLine = m_listView_main.Items[nOuter].SubItems[6].Text.Trim();
                        strArry = strLine.Split(new Char[] { ',' });
                        strArry[10] = String.Format("{0}", nAdcAverage);
                        strLine = strArry[0] + "," + strArry[1] + "," + strArry[2] + ","
                        + strArry[3] + "," + strArry[4] + "," + strArry[5] + "," + strArry[6] + ","
                        + strArry[7] + "," + strArry[8] + "," + strArry[9] + "," + strArry[10] + ","
                        + strArry[11] + "," + strArry[12] + "," + strArry[13] + "," + strArry[14] + ","
                        + strArry[15];
                        m_listView_main.Items[nOuter].SubItems[6].Text = strLine.Trim();
                    }
                }

                // The sleep and the 3-point bar step run for every row, checked or not; the check
                // against 50 caps the bar at 52.
                Thread.Sleep(60);
                if (m_progressBar_Main.Value < 50)
                    m_progressBar_Main.Value = m_progressBar_Main.Value + 3;
            }
            /////////菜单弹出，电压模式(20150329)  end/////////

            float fOutMax = 0;
            UInt16 wMode = 0;
            //Get Mode
            nFirstIndex = nSysNum;
            // Searches again because failed modules were unchecked while reading ADCs; if none
            // remain, the run stops before the DAC step.
            for (nOuter = 0; nOuter < nSysNum; ++nOuter)
            {
                if (m_listView_main.Items[nOuter].Checked == true)
                {
                    nFirstIndex = nOuter;
                    break;
                }
            }
            if (nFirstIndex >= nSysNum)
            {
                MessageBox.Show("未发现连接模块！", "错误",
                MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            else if (m_listView_main.Items[nFirstIndex].SubItems[2].Text == "电流")
            {
                // wMode 1 marks current output; it is later sent with command 0x1B and matches the
                // sample form's channel.
                wMode = 1;
            }
            else
            {
                // Only voltage mode sets fOutMax, so the relay steps tied to fOutMax >= 5 never
                // run in current mode.
                wMode = 2;
                // The cal mode chooses which edit box supplies the upper output; Convert.ToSingle
                // throws on text that is not a number.
                if (m_cmb_CalMode.Text == "4P-4T" || m_cmb_CalMode.Text == "4P-1T")
                    fOutMax = Convert.ToSingle(m_Edit_OutMax.Text.Trim());
                else
                    fOutMax = Convert.ToSingle(m_Edit_OutHigh.Text.Trim());
            }

            /////////菜单弹出，电压模式(20150329)  start/////////
            strLine = m_listView_main.Items[nFirstIndex].SubItems[3].Text.Trim();
            strArry = strLine.Split(new Char[] { ',' });
            // The DAC word is field 6 of the first checked module's SubItems[3]; ToUInt16 throws
            // on values outside 0..65535.
            wData = Convert.ToUInt16(strArry[6]);
            //Init Dac
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
            // Address 0 is used for this and the other setup commands, instead of a module row
            // address.
            CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = 0;
            CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = 0;
            CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = 0x11;
            CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 4;
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x21);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x30);
            // The 16-bit word is sent low byte first, then high byte.
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((Byte)wData);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((Byte)(wData >> 8));
            if (!CGlobalVar.m_SerialComu.WriteCmd())
            {
                MessageBox.Show("指令发送失败！", "错误",
                MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            m_progressBar_Main.Value = 60;
            //进入炉温度定点模式
            Thread.Sleep(60);
            // Bits 0-2 hold 7 and Temp_SE is shifted into bit 3 upward; Temp_SE = 2 gives 7 | 16 =
            // 23. Only the low 8 bits reach the packet.
            wData = 7;
            wData |= (ushort)(CGlobalVar.RamCFG_300_W.Temp_SE << 3);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
            CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = 0;
            CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = 0;
            CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = 0x11;
            CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 3;
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x21);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x67);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((Byte)wData);
            if (!CGlobalVar.m_SerialComu.WriteCmd())
            {
                MessageBox.Show("指令发送失败！", "错误",
                MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            m_progressBar_Main.Value = 70;
            Thread.Sleep(50);
            // Switches the relay with command 0x15 and data 1; the same command with 0 reverses it
            // after the readings.
            if(fOutMax >= 5f )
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

            //update Value
            // 采样取值界面
            CGlobalVar.FrmSample.m_nAddr = (ushort)(nFirstIndex + 1);
            // The sample form is aimed at the first checked module, with channel and unit
            // following the same SubItems[2] test used for wMode.
            if (m_listView_main.Items[nFirstIndex].SubItems[2].Text == "电流")
            {
                CGlobalVar.FrmSample.m_nChannel = 1;
                CGlobalVar.FrmSample.m_checkBox_HandIn.Checked = m_bSamByHand;
                CGlobalVar.FrmSample.m_label_Unit.Text = "mA";
                CGlobalVar.FrmSample.m_label_OutTile.Text = String.Format("{0}号模块输出:", nFirstIndex + 1);
            }
            else
            {
                CGlobalVar.FrmSample.m_nChannel = 2;
                CGlobalVar.FrmSample.m_checkBox_HandIn.Checked = m_bSamByHand;
                CGlobalVar.FrmSample.m_label_Unit.Text = "V";
                CGlobalVar.FrmSample.m_label_OutTile.Text = String.Format("{0}号模块输出:", nFirstIndex + 1);
            }
            // m_bSamStart stays true only while the sample form is open and is cleared on both OK
            // and cancel.
            m_bSamStart = true;
            // Automatic sampling starts only when manual entry is off; otherwise the user types
            // the value into the form.
            if (!m_bSamByHand)
            {
                CGlobalVar.FrmSample.StartLook();
            }

            // On OK the displayed output goes into field 10 of SubItems[4] as text, and the
            // manual-entry choice is kept in m_bSamByHand for the next run.
            if (CGlobalVar.FrmSample.ShowDialog() == DialogResult.OK)
            {
                m_bSamStart = false;
                m_bSamByHand = CGlobalVar.FrmSample.m_checkBox_HandIn.Checked;
                strLine = m_listView_main.Items[nFirstIndex].SubItems[4].Text.Trim();
                strArry = strLine.Split(new Char[] { ',' });
                strArry[10] = CGlobalVar.FrmSample.m_Edit_LookOut.Text.Trim();
                strLine = strArry[0] + "," + strArry[1] + "," + strArry[2] + ","
                + strArry[3] + "," + strArry[4] + "," + strArry[5] + "," + strArry[6] + ","
                + strArry[7] + "," + strArry[8] + "," + strArry[9] + "," + strArry[10] + ","
                + strArry[11] + "," + strArry[12] + "," + strArry[13] + "," + strArry[14] + ","
                + strArry[15];
                m_listView_main.Items[nFirstIndex].SubItems[4].Text = strLine.Trim();
            }
            else
            {
                // On cancel the run leaves fixed-point mode, calls ChangeVddSupply(0) when the
                // relay had been set, and returns without reading the other modules or marking
                // completion.
                m_bSamStart = false;
                //取消定点模式
                Thread.Sleep(60);
                // Value 6 differs from the entry value 7 only in bit 0; the Temp_SE bits are
                // rebuilt the same way.
                wData = 6;
                wData |= (ushort)(CGlobalVar.RamCFG_300_W.Temp_SE << 3);
                CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
                CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = 0;
                CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = 0;
                CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = 0x11;
                CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 3;
                CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x21);
                CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x67);
                CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((Byte)wData);
                if (!CGlobalVar.m_SerialComu.WriteCmd())
                {
                    MessageBox.Show("指令发送失败！", "错误",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                    if (fOutMax >= 5f)
                    {
                        ChangeVddSupply(0);
                    }
                    return;
                }
                MessageBox.Show("采样取消！", "提示",
                MessageBoxButtons.OK, MessageBoxIcon.Information);

                if (fOutMax >= 5f)
                {
                    ChangeVddSupply(0);
                }

                return;
            }
            /////////菜单弹出，电压模式(20150329)  start/////////

            byte[] byteArray = new byte[4];
            float fOut = 0;
            //Get Value
            for (nOuter = nFirstIndex + 1; nOuter < nSysNum; ++nOuter)
            {
                if (m_listView_main.Items[nOuter].Checked == true)
                {
                    Thread.Sleep(50);
                    CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
                    CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = (Byte)(nOuter + 1);
                    CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = (Byte)((nOuter + 1) >> 8);
                    CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = 0x1B;
                    CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 1;
                    // The request carries the mode chosen above: 1 for current, 2 for voltage.
                    CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(wMode);
                    // A failed write unchecks the row, so the test below skips the read for it.
                    if (!CGlobalVar.m_SerialComu.WriteCmd())
                    {
                        m_listView_main.Items[nOuter].Checked = false;
                    }

                    if (m_listView_main.Items[nOuter].Checked == true)
                    {
                        Thread.Sleep(50);
                        //收到回答则把这个通道地AD保存起来
                        if (CGlobalVar.m_SerialComu.ReadCmd())
                        {
                            // The first four received bytes form the raw output value that
                            // CharToDouble converts to fOut.
                            byteArray[0] = (Byte)CGlobalVar.m_SerialComu.m_RecvCmd.m_data[0];
                            byteArray[1] = (Byte)CGlobalVar.m_SerialComu.m_RecvCmd.m_data[1];
                            byteArray[2] = (Byte)CGlobalVar.m_SerialComu.m_RecvCmd.m_data[2];
                            byteArray[3] = (Byte)CGlobalVar.m_SerialComu.m_RecvCmd.m_data[3];

                            //这里表头的代码与表内的代码不一样,注意在哪儿和这儿修改一致
                            CGlobalVar.CharToDouble(out fOut, byteArray);
                            strLine = m_listView_main.Items[nOuter].SubItems[4].Text.Trim();
                            strArry = strLine.Split(new Char[] { ',' });
                            // Stored with four decimals, so 4.0 becomes "4.0000"; SubItems[4]
                            // needs the same 16 fields as above.
                            strArry[10] = String.Format("{0:0.0000}", fOut);
                            strLine = strArry[0] + "," + strArry[1] + "," + strArry[2] + ","
                            + strArry[3] + "," + strArry[4] + "," + strArry[5] + "," + strArry[6] + ","
                            + strArry[7] + "," + strArry[8] + "," + strArry[9] + "," + strArry[10] + ","
                            + strArry[11] + "," + strArry[12] + "," + strArry[13] + "," + strArry[14] + ","
                            + strArry[15];
                            m_listView_main.Items[nOuter].SubItems[4].Text = strLine.Trim();
                        }
                        else
                        {
                            // A module that does not answer is unchecked, so it is left out of
                            // later steps that test Checked.
                            m_listView_main.Items[nOuter].Checked = false;
                        }
                    }
                    // Adds 3 points per checked module after the first while the bar is below 97.
                    if (m_progressBar_Main.Value < 97)
                        m_progressBar_Main.Value = m_progressBar_Main.Value + 3;
                }
            }
            /////////菜单弹出，电压模式(20150329)  end/////////

            if(fOutMax >= 5f )
            {
                //模式继电器
                CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
                // Resets the relay only when it was set before sampling, so the two 0x15 commands
                // stay paired.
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

            //取消定点模式
            Thread.Sleep(60);
            // Leaves fixed-point mode with the same packet as the cancel path.
            wData = 6;
            wData |= (ushort)(CGlobalVar.RamCFG_300_W.Temp_SE << 3);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
            CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = 0;
            CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = 0;
            CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = 0x11;
            CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 3;
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x21);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x67);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((Byte)wData);
            if (!CGlobalVar.m_SerialComu.WriteCmd())
            {
                MessageBox.Show("指令发送失败！", "错误",
                MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }


            // Completion is recorded only here; every early return leaves m_bT3P3_Down and the
            // button image unchanged.
            m_progressBar_Main.Value = 100;
            m_bT3P3_Down = true;
            m_button_SamT3P3.BackgroundImage = D03.Properties.Resources.sambuttongreen;

        }



    }
}
