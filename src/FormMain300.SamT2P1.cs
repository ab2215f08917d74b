/*
 * Runs the T2P1 sampling step for every checked module on the serial bus, from a button on the
 * main form. It checks that the port and OWI are ready, then reads two register zones four times
 * per checked module and stores the averaged ADC values in the list view. Next it sends
 * configuration commands to address 0 and opens the sampling dialog for the first checked module.
 * It then reads the output of each later checked module and restores the configuration. The single
 * CGlobalVar.m_SerialComu.m_SendCmd object is cleared and rewritten before every WriteCmd. The
 * list view's Checked flags serve as the live module set: any failed exchange unchecks a row, so
 * later phases skip it.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;

namespace D03
{
    public partial class FormMain300 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Each phase depends on the one before: the zone averages are taken before configuration,
        /// configuration happens before the dialog, and the dialog result decides whether the
        /// remaining modules are read. Most early exits after the configuration commands return
        /// without the 0x06 sampling reset, so the device can be left in sampling mode.
        /// </summary>
        private void m_button_SamT2P1_Click(object sender, EventArgs e)
        {
            //禁止监听
            while (ListeningTh == true)
            {
                // Pumps the message loop so the form keeps handling events while waiting for
                // ListeningTh to turn false.
                Application.DoEvents();
            }

            int i, j;
            int nFirstIndex = 0;
            // Throws if the combo text is not an integer, and the list view must hold at least
            // nSysNum items, because every loop below indexes Items[i] for i below nSysNum.
            int nSysNum = Convert.ToInt32(this.m_cmb_SysNum.Text.Trim());
            string[] strInfo = new string[16];
            string str;
            int nAvage;
            ushort nChannel;
            ushort usValue;

            // Stays 0 for current-output modules, so every fOutMax >= 5 supply-switch step is
            // skipped for them.
            float fOutMax = 0;
            m_progressBar_Main.Value = 0;
            //通信状态判断
            if (CGlobalVar.m_SerialComu.m_SerialMain.IsOpen == false)
            {
                MessageBox.Show("串口尚未打开!", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            //OWI状态判断
            if (this.m_Edit_OWIState_Cal.Text == "OWI关闭")
            {
                // Cancel leaves OWI off and stops before any bus traffic. OK tries to reactivate
                // it, and both state boxes turn green on success or red on failure.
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
            // Finds the first checked row. Because of the break, i equals nSysNum after the loop
            // only when no row is checked.
            for (i = 0; i < nSysNum; i++)
            {
                if (this.m_listView_main.Items[i].Checked == true)
                {
                    nFirstIndex = i;
                    break;
                }
            }
            if (i >= nSysNum)
            {
                MessageBox.Show("未发现连接模块！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // An empty type column means the module has not been set up, so sampling cannot choose
            // a channel.
            if (this.m_listView_main.Items[nFirstIndex].SubItems[2].Text == "")
            {
                MessageBox.Show("模块尚未初始化！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            //活体采样设置发送
            str = "温度：" + m_strAddT2 + this.m_strAddTUnit + ";  压力：" + m_strAddP1 + this.m_strAddPUnit + "!";
            // Shows the target temperature and pressure with units. Cancel returns before any
            // module is read.
            if (MessageBox.Show(str, "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.Cancel)
            {
                return;
            }
            
            //数据采集
            for (i = 0; i < nSysNum; i++)
            {
                if (this.m_listView_main.Items[i].Checked == true)
                {
                    // Takes four readings of the zone selected by 0x22,0x20,0x02. The results go
                    // into AdcDataArry for ComputeAverageAdc.
                    for (j = 0; j < 4; j++)
                    {
                        CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
                        // Row i maps to bus address i+1, split into low and high bytes. For
                        // example, row 299 gives address 300, so AddrL is 0x2C and AddrH is 0x01.
                        CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = (byte)(i + 1);
                        CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = (byte)((i + 1) >> 8);
                        CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = (byte)CMDCODE_TYPE.READ_ZONE;
                        CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 3;
                        CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x22);
                        CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x20);
                        CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x02);
                        if (CGlobalVar.m_SerialComu.WriteCmd() == false)
                        {
                            // Unchecking drops the module from all later phases, and break leaves
                            // j below 4 so no average is stored.
                            this.m_listView_main.Items[i].Checked = false;
                            break;
                        }
                        // Gives the module time to answer before ReadCmd is called.
                        Thread.Sleep(60);

                        if (CGlobalVar.m_SerialComu.ReadCmd() == false)
                        {
                            this.m_listView_main.Items[i].Checked = false;
                            break;
                        }
                        // Little-endian signed 16-bit value. Bytes [0]=0xF6 and [1]=0xFF give
                        // 0xFFF6, which is -10 as a short.
                        AdcDataArry[j] = (short)(((byte)CGlobalVar.m_SerialComu.m_RecvCmd.m_data[1] << 8) + ((byte)CGlobalVar.m_SerialComu.m_RecvCmd.m_data[0]));
                    }
                    // j reaches 4 only when all four exchanges succeeded.
                    if (j >= 4)
                    {
                        nAvage = ComputeAverageAdc();
                        str = this.m_listView_main.Items[i].SubItems[6].Text.Trim();
                        strInfo = str.Split(',');//采集信息
                        // Replaces field 4 of the comma list in column 6. The rebuild needs at
                        // least 16 fields, and any field after the 16th is dropped.
                        strInfo[4] = String.Format("{0}", nAvage);
                        str = strInfo[0] + "," + strInfo[1] + "," + strInfo[2] + "," + strInfo[3] + "," + strInfo[4] + "," + strInfo[5] + "," + strInfo[6] + "," + strInfo[7] + "," + strInfo[8] + "," + strInfo[9] + "," + strInfo[10] + "," + strInfo[11] + "," + strInfo[12] + "," + strInfo[13] + "," + strInfo[14] + "," + strInfo[15];
                        this.m_listView_main.Items[i].SubItems[6].Text = str.Trim();
                    }
                    // Checked is part of the loop condition, so a module that failed the first
                    // zone is not queried again. j then stays 0, which skips the store below.
                    for (j = 0; j < 4 && this.m_listView_main.Items[i].Checked; j++)
                    {
                        Thread.Sleep(60);
                        CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
                        CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = (byte)(i + 1);
                        CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = (byte)((i + 1) >> 8);
                        CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = (byte)CMDCODE_TYPE.READ_ZONE;
                        CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 3;
                        CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x22);
                        CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x24);
                        CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x02);
                        if (CGlobalVar.m_SerialComu.WriteCmd() == false)
                        {
                            this.m_listView_main.Items[i].Checked = false;
                            break;
                        }
                        Thread.Sleep(60);
                        if (CGlobalVar.m_SerialComu.ReadCmd() == false)
                        {
                            this.m_listView_main.Items[i].Checked = false;
                            break;
                        }
                        AdcDataArry[j] = (Int16)(((byte)CGlobalVar.m_SerialComu.m_RecvCmd.m_data[1] << 8) + ((byte)CGlobalVar.m_SerialComu.m_RecvCmd.m_data[0]));
                    }
                    if (j >= 4)
                    {
                        nAvage = ComputeAverageAdc();
                        str = this.m_listView_main.Items[i].SubItems[7].Text.Trim();
                        strInfo = str.Split(',');//采集信息
                        // Replaces field 1 of the four-field list in column 7 with the average of
                        // the zone selected by 0x22,0x24,0x02.
                        strInfo[1] = String.Format("{0}", nAvage);
                        str = strInfo[0] + "," + strInfo[1] + "," + strInfo[2] + "," + strInfo[3];
                        this.m_listView_main.Items[i].SubItems[7].Text = str.Trim();
                    }
                }
                // This runs for unchecked rows too. The bar rises 3 per row until it passes 50;
                // for example, 48 becomes 51 and then stops.
                Thread.Sleep(60);
                if (this.m_progressBar_Main.Value < 50)
                {
                    this.m_progressBar_Main.Value += 3;  //进度条继续
                }
            }

            //取出设置值
            fOutMax = 0;
            // Searches again because failed exchanges may have unchecked the row found earlier.
            for (i = 0; i < nSysNum; i++)
            {
                if (this.m_listView_main.Items[i].Checked == true)
                {
                    nFirstIndex = i;
                    break;
                }
            }
            if (i >= nSysNum)
            {
                MessageBox.Show("未发现连接模块！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // Current-output modules ("电流") use channel 1 with no voltage limit. Others use
            // channel 2 and take fOutMax from the field that matches the calibration mode.
            if (this.m_listView_main.Items[nFirstIndex].SubItems[2].Text == "电流")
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
            str = this.m_listView_main.Items[nFirstIndex].SubItems[3].Text.Trim();
            strInfo = str.Split(',');//取出上位机设置值信息
            // Field 4 of column 3 must parse as 0–65535 or Convert throws.
            usValue = Convert.ToUInt16(strInfo[4]);
            //上下限设置
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
            CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = 0;
            CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = 0;
            CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = 0x11;
            CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 4;
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x21);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x30);
            // Sent low byte first. For example, 1000 (0x03E8) goes out as 0xE8 then 0x03.
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((byte)usValue); //VALREF L;
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((byte)(usValue >> 8));//VALREF H;
            if (CGlobalVar.m_SerialComu.WriteCmd() == false)
            {
                MessageBox.Show("指令发送失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            this.m_progressBar_Main.Value = 60; //进度条继续
            Thread.Sleep(60);
            //采样设置
            usValue = CGlobalVar.RamCFG_300_W.Temp_SE;
            usValue <<= 3;
            // For example, Temp_SE = 2 gives 2<<3 = 0x10, and ORed with 0x07 that is 0x17. Only
            // the low byte is sent, so only Temp_SE bits 0–4 reach the message.
            usValue = (ushort)(0x07 | usValue);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
            CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = 0;
            CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = 0;
            CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = 0x11;
            CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 3;
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x21);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x67);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((byte)usValue); //VALREF L;
            if (CGlobalVar.m_SerialComu.WriteCmd() == false)
            {
                MessageBox.Show("指令发送失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            this.m_progressBar_Main.Value = 70; //进度条继续
            // For outputs of 5 or more, command 0x15 with 0x01 switches the supply. Each later
            // success or cancel path switches it back with 0x00.
            if (fOutMax >= 5)
            {
                Thread.Sleep(50);
                CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
                CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = 0;
                CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = 0;
                CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = 0x15;
                CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 1;
                CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x01);//切换Vdd1.9到1.9V
                if (CGlobalVar.m_SerialComu.WriteCmd() == false)
                {
                    MessageBox.Show("指令发送失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
            //开启采集界面
            CGlobalVar.FrmSample.m_nAddr = (ushort)(nFirstIndex + 1);

            if (this.m_listView_main.Items[nFirstIndex].SubItems[2].Text == "电流")
            {
                CGlobalVar.FrmSample.m_nChannel = 1;
                CGlobalVar.FrmSample.m_checkBox_HandIn.Checked = this.m_bSamByHand;
                CGlobalVar.FrmSample.m_label_Unit.Text = "mA";
                CGlobalVar.FrmSample.m_label_OutTile.Text = String.Format("{0}号模块输出:", nFirstIndex + 1);
            }
            else
            {
                CGlobalVar.FrmSample.m_nChannel = 2;
                CGlobalVar.FrmSample.m_checkBox_HandIn.Checked = this.m_bSamByHand;
                CGlobalVar.FrmSample.m_label_Unit.Text = "V";
                CGlobalVar.FrmSample.m_label_OutTile.Text = String.Format("{0}号模块输出:", nFirstIndex + 1);
            }
            // Stays true only while the sampling dialog is open; both dialog outcomes clear it.
            m_bSamStart = true;//开始采集
            // In hand-input mode the dialog opens without StartLook, and the value is typed in.
            if (this.m_bSamByHand == false)
            {
                CGlobalVar.FrmSample.StartLook();
            }
            // Blocks until the dialog closes. Only OK counts as a completed sample; any other
            // result resets the configuration and stops.
            if (CGlobalVar.FrmSample.ShowDialog() == DialogResult.OK)
            {
                this.m_bSamStart = false;
                // Keeps the user's hand-input choice for the next run.
                this.m_bSamByHand = CGlobalVar.FrmSample.m_checkBox_HandIn.Checked;
                str = this.m_listView_main.Items[nFirstIndex].SubItems[4].Text.Trim();
                strInfo = str.Split(',');//取出采集信息
                // The value from the dialog becomes field 4 of the first checked module's column
                // 4, using the same 16-field rebuild as above.
                strInfo[4] = CGlobalVar.FrmSample.m_Edit_LookOut.Text.Trim();
                str = strInfo[0] + "," + strInfo[1] + "," + strInfo[2] + "," + strInfo[3] + "," + strInfo[4] + "," + strInfo[5] + "," + strInfo[6] + "," + strInfo[7] + "," + strInfo[8] + "," + strInfo[9] + "," + strInfo[10] + "," + strInfo[11] + "," + strInfo[12] + "," + strInfo[13] + "," + strInfo[14] + "," + strInfo[15];
                this.m_listView_main.Items[nFirstIndex].SubItems[4].Text = str.Trim();

            }
            else
            {
                this.m_bSamStart = false;
                Thread.Sleep(60);
                //复位采样设置(复位设置与指示)
                usValue = CGlobalVar.RamCFG_300_W.Temp_SE;
                usValue <<= 3;
                // Same layout as the earlier setting but with 0x06, so it differs only in bit 0.
                // For example, Temp_SE = 2 gives 0x16 instead of 0x17.
                usValue = (ushort)(0x06 | usValue);
                CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
                CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = 0;
                CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = 0;
                CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = 0x11;
                CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 3;
                CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x21);
                CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x67);
                CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((byte)usValue); //VALREF L;
                if (CGlobalVar.m_SerialComu.WriteCmd() == false)
                {
                    MessageBox.Show("指令发送失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    if (fOutMax >= 5)
                    {
                        // Restores the supply even when the reset command fails, because the
                        // switch to 1.9V was already sent.
                        ChangeVddSupply(0);
                    }
                    return;
                }
                MessageBox.Show("采样取消！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                if (fOutMax >= 5)
                {
                    ChangeVddSupply(0);   //切换Vdd1.9到3.3V
                }
                return;
            }
            Byte[] OutValue = new Byte[4];
            float fData = 0;
            //数据下发
            for (i = (nFirstIndex + 1); i < nSysNum; i++)
            {
                // Only modules after the first checked one are read here, because the first one's
                // output came from the dialog.
                if (this.m_listView_main.Items[i].Checked == true)
                {
                    Thread.Sleep(50);
                    CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
                    CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = (byte)(i + 1);
                    CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = (byte)((i + 1) >> 8);
                    // Sends the channel chosen above and expects a four-byte reply.
                    CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = 0x1B;
                    CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 1;
                    CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(nChannel);
                    if (CGlobalVar.m_SerialComu.WriteCmd() == false)
                    {
                        this.m_listView_main.Items[i].Checked = false;
                    }
                    // Checked again because a failed write has just unchecked the row.
                    if (this.m_listView_main.Items[i].Checked == true)
                    {
                        Thread.Sleep(50);
                        if (CGlobalVar.m_SerialComu.ReadCmd() == true)
                        {
                            OutValue[0] = (byte)CGlobalVar.m_SerialComu.m_RecvCmd.m_data[0];
                            OutValue[1] = (byte)CGlobalVar.m_SerialComu.m_RecvCmd.m_data[1];
                            OutValue[2] = (byte)CGlobalVar.m_SerialComu.m_RecvCmd.m_data[2];
                            OutValue[3] = (byte)CGlobalVar.m_SerialComu.m_RecvCmd.m_data[3];
                            // Converts the four reply bytes into the float fData.
                            CGlobalVar.CharToDouble(out fData, OutValue);
                            str = this.m_listView_main.Items[i].SubItems[4].Text.Trim();
                            strInfo = str.Split(',');//取出采集信息
                            // Written with four decimals, so 2.5 is stored as "2.5000".
                            strInfo[4] = String.Format("{0:0.0000}", fData);
                            str = strInfo[0] + "," + strInfo[1] + "," + strInfo[2] + "," + strInfo[3] + "," + strInfo[4] + "," + strInfo[5] + "," + strInfo[6] + "," + strInfo[7] + "," + strInfo[8] + "," + strInfo[9] + "," + strInfo[10] + "," + strInfo[11] + "," + strInfo[12] + "," + strInfo[13] + "," + strInfo[14] + "," + strInfo[15];
                            this.m_listView_main.Items[i].SubItems[4].Text = str.Trim();
                        }
                        else
                        {
                            this.m_listView_main.Items[i].Checked = false;
                        }
                    }
                    // Rises 3 per read module while below 97, so it cannot pass 99 before being
                    // set to 100.
                    if (this.m_progressBar_Main.Value < 97)
                    {
                        this.m_progressBar_Main.Value += 3;  //进度条继续
                    }
                }

            }

            // Sends 0x15 with 0x00 to undo the earlier 0x01 switch. This only applies when that
            // switch was sent.
            if (fOutMax >= 5)
            {
                CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
                CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = 0;
                CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = 0;
                CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = 0x15;
                CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 1;
                CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x00);//切换Vdd1.9到3.3V
                if (CGlobalVar.m_SerialComu.WriteCmd() == false)
                {
                    MessageBox.Show("指令发送失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
            Thread.Sleep(60);
            //复位采样设置(复位设置与指示)
            usValue = CGlobalVar.RamCFG_300_W.Temp_SE;
            usValue <<= 3;
            // Ends sampling mode with 0x06, the same reset value the cancel path uses.
            usValue = (ushort)(0x06 | usValue);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
            CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = 0;
            CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = 0;
            CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = 0x11;
            CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 3;
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x21);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x67);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((byte)usValue); //VALREF L;
            if (CGlobalVar.m_SerialComu.WriteCmd() == false)
            {
                MessageBox.Show("指令发送失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            //采样完成
            this.m_progressBar_Main.Value = 100;  //进度条继续
            // Records that this step finished, and the green button image shows it to the user.
            this.m_bT2P1_Down = true;
            this.m_button_SamT2P1.BackgroundImage = D03.Properties.Resources.sambuttongreen;
        }
}
}
