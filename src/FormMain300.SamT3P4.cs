/*************************************************************************
	此文件对应主界面程序，负责主界面显示与交互
	采用渐进法D03板卡4P-4T的标定
**************************************************************************/
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.Timers;
namespace D03
{   public partial class FormMain300 : System.Windows.Forms.Form {
        /*************************************************************************
			函数名：m_button_SamT3P4_Click(object sender, System.EventArgs e)
			函数描述：启动4P/3T标定 
			调用的外部变量：
			调用的外部函数：
			入口参数：sender,所操作的对象单元，这里为3P4T标定按钮
					  e
			返回值类型：无
		**************************************************************************/
        private void m_button_SamT3P4_Click(object sender, System.EventArgs e)
        {
            //先停止界面更新线程
            while (ListeningTh)
            {
                // Pumps the message queue until ListeningTh becomes false. Nothing in this method
                // clears the flag, so the wait ends only when other code of the form resets it,
                // and DoEvents keeps the window responsive meanwhile.
                Application.DoEvents();
            }
            /* 变量声明*/
            int nArrayAdc = 0;
            // The module count comes from the combo box text, and Convert.ToInt32 throws on
            // non-numeric text. Every later loop indexes m_listView_main.Items up to this count,
            // so the list view must hold at least that many rows.
            int nModuleNum = Convert.ToInt32(m_cmb_SysNum.Text.Trim());
            String[] strArray = new String[16];
            String strCalInfo;
            int i;
            int j;
            int nIndex = 0;
            ushort nValue = 0;
            ushort nOutSource;
            float fOutMax;

            /* 采样前先判断相关条件是否达到要求*/
            //开始校准时把进度条复位操作
            m_progressBar_Main.Value = 0;
            // The checks run in this order: serial port open, OWI active, a checked module, module
            // initialised, then operator confirmation. Any failure returns before a single command
            // is sent.
            if (!CGlobalVar.m_SerialComu.m_SerialMain.IsOpen)       //串口开启判断
            {
                MessageBox.Show("串口尚未打开!", "错误", MessageBoxButtons.OK,
                MessageBoxIcon.Error);
                return;
            }
            //判断OWI是否是开启状态
            if (m_Edit_OWIState_Cal.Text == "OWI关闭")
            {
                // Reactivation is offered only when the calibration page shows OWI closed. Both
                // status boxes are always set together so the main page and the calibration page
                // show the same state.
                if (MessageBox.Show("OWI通信尚未激活，是否重新激活", "提示", MessageBoxButtons.OKCancel,
                MessageBoxIcon.Information) == DialogResult.Cancel)
                {
                    return;
                }

                /* 测温之前先激活OWI通信*/
                if (!SendCmdActiveOWI(0))                     //打开失败报错
                {
                    MessageBox.Show("OWI激活失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    //以下添加OWI打开失败后的处理函数，目前为打开测温按钮状态为OWI状态改变为OWI关闭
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

            /* 查找通道被选中的模块*/
            for (i = 0; i < nModuleNum; i++)
            {
                // Finds the first checked row. If none is checked, i ends equal to nModuleNum,
                // which the next test uses to detect that no module is connected.
                if (m_listView_main.Items[i].Checked)
                {
                    nIndex = i;
                    break;
                }
            }
            if (i >= nModuleNum)        //未找到连接模块
            {
                MessageBox.Show("未发现连接模块！", "错误", MessageBoxButtons.OK,
                MessageBoxIcon.Error);
                return;
            }
            // An empty column 2 means the module has not been initialised. The same column later
            // decides between current output ("电流") and voltage output.
            if (m_listView_main.Items[nIndex].SubItems[2].Text == "")
            {
                MessageBox.Show("模块尚未初始化！", "提示", MessageBoxButtons.OK,
                MessageBoxIcon.Information);
                return;
            }

            // The prompt shows the target temperature and pressure from m_strAddT3 and m_strAddP4
            // with their units. Cancelling here aborts before any sampling.
            strCalInfo = "温度：" + m_strAddT3 + m_strAddTUnit +
                ";  压力：" + m_strAddP4 + m_strAddPUnit + "!";
            if (MessageBox.Show(strCalInfo, "提示", MessageBoxButtons.OKCancel,
                MessageBoxIcon.Information) == DialogResult.Cancel)
            {
                return;
            }

            /* 采集环温*/
            for (i = 0; i < nModuleNum; i++)     //从1号模块开始采数直到选中的模块
            {
                // Ambient stage: each checked module, not only the first, is read four times, and
                // the result is written into its own column 6.
                if (m_listView_main.Items[i].Checked)    //选中的模块才采数
                {
                    for (j = 0; j < 4; j++)             //求4次平均值
                    {
                        CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
                        // The address is the 1-based row number split into low and high bytes. For
                        // example, row index 299 gives address 300 = 0x12C, so AddrL is 0x2C and
                        // AddrH is 0x01.
                        CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = (byte)(i + 1);
                        CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = (byte)((i + 1) >> 8);
                        CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = (byte)CMDCODE_TYPE.READ_ZONE;
                        CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 3;
                        CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x22);
                        CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x20);
                        CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x02);

                        if (!CGlobalVar.m_SerialComu.WriteCmd())        //发送指令
                        {
                            // A failed write or read unchecks the module and breaks with j below
                            // 4. No result is stored, and every later stage that tests Checked
                            // then skips this module.
                            m_listView_main.Items[i].Checked = false;
                            break;
                        }
                        // The 60 ms pause gives the module time to answer before ReadCmd is
                        // called.
                        Thread.Sleep(60);
                        if (!CGlobalVar.m_SerialComu.ReadCmd())         //读取数据
                        {
                            m_listView_main.Items[i].Checked = false;
                            break;
                        }

                        // The two received bytes form a little-endian 16-bit value cast to Int16.
                        // Bytes 0x34, 0x12 give 0x1234 = 4660, while 0xFF, 0xFF give -1.
                        AdcDataArry[j] = (Int16)(((byte)CGlobalVar.m_SerialComu.m_RecvCmd.m_data[1]) * 256 +
                            (byte)CGlobalVar.m_SerialComu.m_RecvCmd.m_data[0]);
                        Thread.Sleep(60);
                    }

                    if (j >= 4)             //求环温平均值，并显示到配置信息界面去
                    {
                        // The value returned by ComputeAverageAdc is what goes into field 11 of
                        // column 6.
                        nArrayAdc = ComputeAverageAdc();              //平均值大小
                        strCalInfo = m_listView_main.Items[i].SubItems[6].Text.Trim();
                        // Column 6 must hold at least 16 comma-separated fields, or the indexing
                        // throws. Only the first 16 are rebuilt, so any further fields are dropped
                        // when the text is written back.
                        strArray = strCalInfo.Split(',');
                        strArray[11] = string.Format("{0}", nArrayAdc);
                        strCalInfo = strArray[0] + "," + strArray[1] + "," + strArray[2] +
                            "," + strArray[3] + "," + strArray[4] + "," + strArray[5] + "," +
                            strArray[6] + "," + strArray[7] + "," + strArray[8] + "," +
                            strArray[9] + "," + strArray[10] + "," + strArray[11] + "," +
                            strArray[12] + "," + strArray[13] + "," + strArray[14] + "," + strArray[15];
                        m_listView_main.Items[i].SubItems[6].Text = strCalInfo.Trim();
                    }
                }
                // This pause and the progress step run for every row, checked or not.
                Thread.Sleep(60);                           //单次采样结束
                //进度条每次更新结束都要前进一点
                if (m_progressBar_Main.Value < 50)         //防止进度条越界
                {

                    // Starting from 0, the bar goes 3, 6, … 48, 51 and then stops, because 51
                    // fails the test against 50. That is at most 17 steps.
                    m_progressBar_Main.Value += 3;      //每次加3直至48
                }

            }

            /* 采集3个不同压力值下的电流*/
            fOutMax = 0.0f;
            // The search is repeated because the ambient stage may have unchecked failing modules.
            // nIndex now names the first module still checked, and that module is the one sampled
            // through the dialog.
            for (i = 0; i < nModuleNum; i++)     //从1号模块开始采数直到选中的模块
            {
                if (m_listView_main.Items[i].Checked)    //选中的模块才采数
                {
                    nIndex = i;
                    break;
                }
            }
            if (i >= nModuleNum)        //未找到连接模块
            {
                MessageBox.Show("未发现连接模块！", "错误", MessageBoxButtons.OK,
                MessageBoxIcon.Error);
                return;
            }
            // Current output uses source code 1 and leaves fOutMax at 0, so the 5 V supply steps
            // below never run. Voltage output uses code 2 and reads the upper output limit.
            if (m_listView_main.Items[nIndex].SubItems[2].Text == "电流")
            {
                nOutSource = 1;
            }
            else
            {
                nOutSource = 2;
                // 4P-4T and 4P-1T take the limit from m_Edit_OutMax; every other mode uses
                // m_Edit_OutHigh. Convert.ToSingle throws on non-numeric text.
                if (m_cmb_CalMode.Text == "4P-4T" || m_cmb_CalMode.Text == "4P-1T")    //4点校准
                {
                    fOutMax = Convert.ToSingle(m_Edit_OutMax.Text.Trim());      //采样的字符串文本转换为数值
                }
                else                                    /*3点校准*/
                {
                    fOutMax = Convert.ToSingle(m_Edit_OutHigh.Text.Trim());
                }
            }

            //采样前要初始化模块测量模式中ADC输入源设置，设置为远端测量,
            //命令为：21 21 3000 000000 g，如下把寄存器的15位和16位进行偏移，把设置ADC输入
            //为运放输入用于远端采样
            strCalInfo = m_listView_main.Items[nIndex].SubItems[3].Text.Trim();
            // Field 7 of column 3 is parsed as a ushort and sent low byte first; for example,
            // 0x1234 is sent as 0x34 then 0x12. The command goes to address 0 with code 0x11, not
            // to the module's own address.
            strArray = strCalInfo.Split(',');
            nValue = Convert.ToUInt16(strArray[7]);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
            CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = 0;
            CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = 0;
            CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = 0x11;
            CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 4;
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x21);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x30);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((byte)nValue);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((byte)(nValue >> 8));
            // None of these configuration writes is followed by ReadCmd; only the write result is
            // checked. A failure returns with the progress bar left where it was.
            if (!CGlobalVar.m_SerialComu.WriteCmd())
            {
                MessageBox.Show("指令发送失败！", "错误", MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                return;
            }
            m_progressBar_Main.Value = 60;                  //设置ADC输入源为运放输入结束后进度条增加10
            //采样前要初始化模块测量模式中ADCBUF输出源的温度ADC SE0，命令为：21 67 XX
            Thread.Sleep(60);
            // Temp_SE is shifted left by 3 and the low three bits are set to 7. Temp_SE 2 gives 16
            // | 7 = 23 (0x17). The byte cast keeps only the low 8 bits. The restore commands later
            // OR in 6 instead, giving 0x16 for the same Temp_SE.
            nValue = CGlobalVar.RamCFG_300_W.Temp_SE;
            nValue = (ushort)(nValue << 3);
            nValue = (ushort)(0x07 | nValue);

            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
            CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = 0;
            CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = 0;
            CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = 0x11;
            CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 3;
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x21);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x67);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((byte)nValue);
            if (!CGlobalVar.m_SerialComu.WriteCmd())
            {
                MessageBox.Show("指令发送失败！", "错误", MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                return;
            }
            m_progressBar_Main.Value = 70;
            Thread.Sleep(50);

            /* 电源切换到压力源为600mbar以上时，默认Vdd切换到外部电源5V*/
            if (fOutMax >= 5.0f)         //源为600MBar以上时电源为5V
            {
                // Command 0x15 with value 1 is sent only when fOutMax is at least 5.0. The cancel
                // path and the normal end both send the matching value 0 afterwards: the cancel
                // path through ChangeVddSupply(0), the normal end inline.
                CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
                CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = 0;
                CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = 0;
                CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = 0x15;
                CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 0x01;

                CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x01);
                if (!CGlobalVar.m_SerialComu.WriteCmd())
                {
                    MessageBox.Show("指令发送失败！", "错误", MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                    return;
                }
            }

            // The dialog is given the same 1-based address that the serial commands use.
            CGlobalVar.FrmSample.m_nAddr = (ushort)(nIndex + 1);

            //获得电压通道信息
            if (m_listView_main.Items[nIndex].SubItems[2].Text == "电流")
            {
                //根据选中通道初始化FormSample对话框
                CGlobalVar.FrmSample.m_nChannel = 1;
                // The hand-entry box is seeded from m_bSamByHand and copied back after OK, so the
                // operator's choice carries over to the next calibration.
                CGlobalVar.FrmSample.m_checkBox_HandIn.Checked = m_bSamByHand;
                CGlobalVar.FrmSample.m_label_Unit.Text = "mA";
                CGlobalVar.FrmSample.m_label_OutTile.Text = String.Format("{0}号模块输出:", nIndex + 1);
            }
            else
            {
                CGlobalVar.FrmSample.m_nChannel = 2;
                CGlobalVar.FrmSample.m_checkBox_HandIn.Checked = m_bSamByHand;
                CGlobalVar.FrmSample.m_label_Unit.Text = "V";
                CGlobalVar.FrmSample.m_label_OutTile.Text = String.Format("{0}号模块输出:", nIndex + 1);
            }
            //启动采样线程
            m_bSamStart = true;
            // Automatic reading is started only when hand entry is off; otherwise the operator
            // types the value in the dialog.
            if (!m_bSamByHand)
            {
                CGlobalVar.FrmSample.StartLook();
            }
            // ShowDialog blocks here until the dialog closes, so m_bSamStart is true only while
            // the dialog is open.
            if (CGlobalVar.FrmSample.ShowDialog() == DialogResult.OK)            //确定按钮表示采样成功
            {
                m_bSamStart = false;
                m_bSamByHand = CGlobalVar.FrmSample.m_checkBox_HandIn.Checked;

                //显示采样结果，可能是手动输入的或者是自动读回的
                strCalInfo = m_listView_main.Items[nIndex].SubItems[4].Text.Trim();
                strArray = strCalInfo.Split(',');
                // The dialog's displayed text is stored unchanged in field 11 of column 4 of the
                // dialog module. The same 16-field rule as column 6 applies.
                strArray[11] = CGlobalVar.FrmSample.m_Edit_LookOut.Text.Trim();
                strCalInfo = strArray[0] + "," + strArray[1] + "," + strArray[2] + "," + strArray[3] + "," +
                strArray[4] + "," + strArray[5] + "," + strArray[6] + "," + strArray[7] + "," + strArray[8] +
                "," + strArray[9] + "," + strArray[10] + "," + strArray[11] + "," + strArray[12] + "," +
                strArray[13] + "," + strArray[14] + "," + strArray[15];
                m_listView_main.Items[nIndex].SubItems[4].Text = strCalInfo.Trim();
            }
            else
            {
                // Cancel path: writes the 0x06 form of the buffer setting and restores the supply
                // whether or not that write succeeds. It then returns without reading the other
                // modules or marking completion.
                m_bSamStart = false;
                //采样停止后要初始化模块测量模式中ADC输入源设置为SE，命令为：21 67 X6
                Thread.Sleep(60);
                nValue = CGlobalVar.RamCFG_300_W.Temp_SE;
                nValue = (ushort)(nValue << 3);
                nValue = (ushort)(0x06 | nValue);
                CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
                CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = 0;
                CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = 0;
                CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = 0x11;
                CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 3;
                CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x21);
                CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x67);
                CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((byte)nValue);
                if (!CGlobalVar.m_SerialComu.WriteCmd())
                {
                    MessageBox.Show("指令发送失败！", "错误", MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
                    if (fOutMax >= 5.0f)
                    {
                        ChangeVddSupply(0);
                    }
                    return;
                }
                MessageBox.Show("采样取消！", "提示", MessageBoxButtons.OK,
                MessageBoxIcon.Information);           //开始采样按钮按下后才提示

                if (fOutMax >= 5.0f)         //源为600MBar以上时电源为5V
                {
                    ChangeVddSupply(0);
                }
                return;
            }

            /* 采集3.4个压力值下的ADC值*/
            byte[] btArray = new byte[4];
            float fOut = 0.0f;
            // Modules after nIndex are read directly with command 0x1B and the output source code
            // instead of through the dialog. Rows before nIndex are unchecked, since nIndex was
            // the first checked row.
            for (i = nIndex + 1; i < nModuleNum; i++)     //选中的模块从采样开始的模块依次循环直到最大模块数目
            {
                if (m_listView_main.Items[i].Checked)    //选中的模块才采数
                {
                    Thread.Sleep(50);
                    CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
                    CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = (byte)(i + 1);
                    CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = (byte)((i + 1) >> 8);
                    CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = 0x1B;
                    CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 1;
                    CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(nOutSource);

                    // A write failure unchecks the module, so the read block below is skipped for
                    // it, while the progress bar still advances.
                    if (!CGlobalVar.m_SerialComu.WriteCmd())        //发送指令
                    {
                        m_listView_main.Items[i].Checked = false;
                    }

                    if (m_listView_main.Items[i].Checked)           //成功发送后
                    {
                        Thread.Sleep(50);
                        if (CGlobalVar.m_SerialComu.ReadCmd())         //读取数据
                        {
                            // The first four response bytes go to CharToDouble, which yields the
                            // float fOut. It is formatted with four decimals, so 12.3 becomes
                            // "12.3000" in field 11.
                            btArray[0] = (byte)CGlobalVar.m_SerialComu.m_RecvCmd.m_data[0];
                            btArray[1] = (byte)CGlobalVar.m_SerialComu.m_RecvCmd.m_data[1];
                            btArray[2] = (byte)CGlobalVar.m_SerialComu.m_RecvCmd.m_data[2];
                            btArray[3] = (byte)CGlobalVar.m_SerialComu.m_RecvCmd.m_data[3];
                            CGlobalVar.CharToDouble(out fOut, btArray);       //字节数组转换为单精度float

                            //获取配置信息界面中采样电流的具体值并且写入配置信息显示控件
                            strCalInfo = m_listView_main.Items[i].SubItems[4].Text.Trim();
                            strArray = strCalInfo.Split(',');
                            strArray[11] = string.Format("{0:0.0000}", fOut);
                            strCalInfo = strArray[0] + "," + strArray[1] + "," + strArray[2] + "," + strArray[3] + "," +
                            strArray[4] + "," + strArray[5] + "," + strArray[6] + "," + strArray[7] + "," + strArray[8] +
                            "," + strArray[9] + "," + strArray[10] + "," + strArray[11] + "," + strArray[12] + "," +
                            strArray[13] + "," + strArray[14] + "," + strArray[15];
                            m_listView_main.Items[i].SubItems[4].Text = strCalInfo.Trim();
                        }
                        else                 //采样出错
                        {
                            m_listView_main.Items[i].Checked = false;               //读取不成功设置为不选中的状态
                        }
                    }

                    // Starting from 70, set before the dialog, the bar goes 73, 76, … 97 and stops
                    // there. The final jump to 100 is left for completion.
                    if (m_progressBar_Main.Value < 97)
                    {
                        m_progressBar_Main.Value += 3;
                    }
                }
            }

            // The supply is reset inline with command 0x15 and value 0. A failure returns before
            // the buffer restore and before completion is marked.
            if (fOutMax >= 5.0f)         //源为600MBar以上时电源需要是5V
            {
                //恢复默认的Vdd供电电源为3.3V内部供电
                CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
                CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = 0;
                CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = 0;
                CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = 0x15;
                CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 0x01;

                CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x00);
                if (!CGlobalVar.m_SerialComu.WriteCmd())
                {
                    MessageBox.Show("指令发送失败！", "错误", MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                    return;
                }
            }

            //采样结束后要初始化模块测量模式中ADC输入源设置为SE，命令为：21 67 X6
            Thread.Sleep(60);
            // This is the same 0x06 restore that the cancel path sends, computed from Temp_SE in
            // the same way.
            nValue = CGlobalVar.RamCFG_300_W.Temp_SE;
            nValue = (ushort)(nValue << 3);
            nValue = (ushort)(0x06 | nValue);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
            CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = 0;
            CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = 0;
            CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = 0x11;
            CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 3;
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x21);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x67);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((byte)nValue);
            if (!CGlobalVar.m_SerialComu.WriteCmd())
            {
                MessageBox.Show("指令发送失败！", "错误", MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                return;
            }

            //采样完成，标记并更新按钮显示
            m_progressBar_Main.Value = 100;
            m_bT3P4_Down = true;
            m_button_SamT3P4.BackgroundImage = D03.Properties.Resources.sambuttongreen;
        }
    }
}
