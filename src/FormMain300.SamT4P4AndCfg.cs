/*
 * Runs one calibration sampling step over the serial link, and edits a set of configuration
 * register words from combo boxes. The sample button reads four ADC values from each checked
 * module in the list view and stores their average. It then configures the bus with 0x11 commands,
 * plus optional 0x15 commands, and shows the shared sample form modally for the first checked
 * module. After that it reads the other checked modules' outputs with 0x1B commands and restores
 * the settings. Per-module results are kept as comma-separated fields in list-view subitems, and
 * field 15 is the one overwritten. The menu handlers close and reopen the port around the
 * main-board dialog and save or load configuration files through CGlobalVar, while each combo-box
 * handler rewrites a bit field of a CGlobalVar.RamCFG_300_W word and then calls
 * CGlobalVar.CalcuCHKS.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.IO.Ports;
using System.Runtime;


namespace D03
{
    public partial class FormMain300 : System.Windows.Forms.Form
    {
        /// <summary>
        /// The whole step runs synchronously on the UI thread, with Thread.Sleep pauses between
        /// serial commands. The list view must hold at least as many items as the number in
        /// m_cmb_SysNum. A non-numeric entry there makes Convert.ToInt32 throw before anything is
        /// sent.
        /// </summary>
        private void m_button_SamT4P4_Click(object sender, EventArgs e)
        {
            while (ListeningTh) Application.DoEvents();

            int AdcValue = 0;
            // List item i corresponds to bus address i+1 in every per-module command below.
            int ModuleNum = Convert.ToInt32(m_cmb_SysNum.Text.Trim());
            string[] vStr = new string[16];
            string StrChk;
            int i, j;
            int nFirstIndex = 0;
            ushort nValue = 0;
            ushort uChannel;
            float fOutMax;

            m_progressBar_Main.Value = 0;

            #region 判断串口是否打开，判断OWI激活，判断模块状态、判断VDD行情下行压力量程,判断采样操作
            // The guards run in this order: port open, OWI active (with an offer to reactivate), a
            // checked module exists, that module is initialised, and the operator confirms. Any
            // failure or Cancel returns before sampling starts.
            if (!CGlobalVar.m_SerialComu.m_SerialMain.IsOpen)
            {
                MessageBox.Show("串口尚未打开!", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // OWI state is read from the label text. A successful reactivation updates both status
            // edits and the mode button so the two tabs agree.
            if (m_Edit_OWIState_Cal.Text == "OWI关闭")
            {
                if (MessageBox.Show("OWI通信尚未激活，是否重新激活", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.Cancel)
                    return;
                if (!this.SendCmdActiveOWI(0))
                {
                    MessageBox.Show("OWI激活失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    m_Edit_OWIState.Text = "OWI关闭";
                    m_Edit_OWIState.BackColor = System.Drawing.Color.Red;
                    m_Edit_OWIState_Cal.Text = "OWI关闭";
                    m_Edit_OWIState_Cal.BackColor = System.Drawing.Color.Red;
                    return;
                }
                else
                {
                    m_button_OWIACT_Cal.Text = "测量模式";
                    m_Edit_OWIState.Text = "OWI打开";
                    m_Edit_OWIState.BackColor = System.Drawing.Color.Green;
                    m_Edit_OWIState_Cal.Text = "OWI打开";
                    m_Edit_OWIState_Cal.BackColor = System.Drawing.Color.Green;
                }
            }


            // Finds the first checked item, and i reaching ModuleNum means none is checked.
            // Example: items 0 and 1 unchecked and item 2 checked gives nFirstIndex 2, which is
            // bus address 3.
            for (i = 0; i < ModuleNum; i++)
            {
                if (m_listView_main.Items[i].Checked)
                {
                    nFirstIndex = i;
                    break;
                }
            }
            if (i >= ModuleNum)
            {
                MessageBox.Show("未发现连接模块！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // An empty subitem 2 marks a module that has not been initialised. Only the first
            // checked module is tested here.
            if (m_listView_main.Items[nFirstIndex].SubItems[2].Text == "")
            {
                MessageBox.Show("模块尚未初始化！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // Shows the target temperature and pressure, with units, for the operator to confirm.
            string vStrTemp = "温度：" + m_strAddT4 + m_strAddTUnit + ";  压力：" + m_strAddP4 + m_strAddPUnit + "!";
            if (MessageBox.Show(vStrTemp, "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.Cancel)
                return;
            #endregion

            #region  4个adc
            // Each checked module gets four READ_ZONE requests. Any write or read failure unchecks
            // it and breaks out, leaving j below 4 so no average is stored for that module.
            for (i = 0; i < ModuleNum; i++)
            {
                if (m_listView_main.Items[i].Checked)
                {
                    for (j = 0; j < 4; j++)
                    {
                        CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
                        CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = (byte)(i + 1);
                        CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = (byte)((i + 1) >> 8);
                        CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = (byte)CMDCODE_TYPE.READ_ZONE;  //0x12 读ram 
                        CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 0x3;
                        CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((byte)0x22);  //检验合
                        CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((byte)0x20);//地址 
                        CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(2);//字节数

                        if (CGlobalVar.m_SerialComu.WriteCmd())
                        {
                            Thread.Sleep(60);
                            if (CGlobalVar.m_SerialComu.ReadCmd())
                            {
                                // Reply bytes are little-endian: data[0]=0x34 and data[1]=0x12
                                // give 0x1234 = 4660. The cast to short turns values above 0x7FFF
                                // negative.
                                AdcValue = ((byte)(CGlobalVar.m_SerialComu.m_RecvCmd.m_data[1]) << 8) + (byte)(CGlobalVar.m_SerialComu.m_RecvCmd.m_data[0]);
                                // AdcDataArry holds the four samples that ComputeAverageAdc
                                // reduces below.
                                AdcDataArry[j] = (short)AdcValue;
                                Thread.Sleep(60);
                            }
                            else
                            {
                                m_listView_main.Items[i].Checked = false;
                                break;
                            }
                        }
                        else
                        {
                            m_listView_main.Items[i].Checked = false;
                            break;
                        }
                    }
                    // j equals 4 only when all four reads succeeded.
                    if (j >= 4)
                    {
                        AdcValue = ComputeAverageAdc();
                        // Subitem 6 must split into at least 16 fields. Field 15 is replaced by
                        // the average, and only fields 0 to 15 are joined back, so anything after
                        // field 15 is not kept.
                        StrChk = m_listView_main.Items[i].SubItems[6].Text.Trim();
                        vStr = StrChk.Split(',');
                        vStr[15] = string.Format("{0}", AdcValue);
                        StrChk = vStr[0] + "," + vStr[1] + "," + vStr[2] + "," + vStr[3] + "," + vStr[4]
                             + "," + vStr[5] + "," + vStr[6] + "," + vStr[7] + "," + vStr[8] + "," + vStr[9]
                               + "," + vStr[10] + "," + vStr[11] + "," + vStr[12] + "," + vStr[13] + "," + vStr[14] + "," + vStr[15];
                        m_listView_main.Items[i].SubItems[6].Text = StrChk.Trim();
                    }
                }
                // The pause and the progress step run for every module index, checked or not.
                // Progress grows by 3 until it reaches 50 or more, so it can stop slightly above
                // 50 (48 + 3 = 51).
                Thread.Sleep(60);
                if (m_progressBar_Main.Value < 50)
                    m_progressBar_Main.Value = m_progressBar_Main.Value + 3;

            }

            #endregion


            #region 读取压力


            // fOutMax stays 0 for current-output modules, which keeps every fOutMax >= 5 branch
            // below from running.
            fOutMax = 0;
            // The first checked module is searched for again because the ADC loop may have
            // unchecked modules whose reads failed.
            for (i = 0; i < ModuleNum; i++)
            {
                if (m_listView_main.Items[i].Checked)
                {
                    nFirstIndex = i;
                    break;
                }
            }
            if (i >= ModuleNum)
            {
                MessageBox.Show("未发现连接模块！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // The first checked module's type sets the channel for all modules: 1 when subitem 2
            // reads 电流, otherwise 2. For the second case the upper output limit comes from
            // m_Edit_OutMax in the 4P-4T and 4P-1T modes, or from m_Edit_OutHigh in the others.
            if (m_listView_main.Items[nFirstIndex].SubItems[2].Text == "电流")
                uChannel = 1;
            else
            {
                uChannel = 2;
                if (m_cmb_CalMode.Text == "4P-4T" || m_cmb_CalMode.Text == "4P-1T")
                    fOutMax = Convert.ToSingle(m_Edit_OutMax.Text.Trim());
                else
                    fOutMax = Convert.ToSingle(m_Edit_OutHigh.Text.Trim());
            }

            #endregion

            #region 设置采样界面参数，并显示
            // Field 7 of subitem 3 is parsed as a 16-bit value and sent low byte first. For
            // example, 1000 = 0x03E8 goes out as 0xE8 then 0x03.
            StrChk = m_listView_main.Items[nFirstIndex].SubItems[3].Text.Trim();
            vStr = StrChk.Split(',');
            nValue = Convert.ToUInt16(vStr[7]);

            //1. 读出工程值高位

            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
            // These set-up commands use address 0, unlike the per-module requests, which use index
            // + 1.
            CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = (byte)(0);
            CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = (byte)(0);
            CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = 0x11;  //0x11 设置模块
            CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 0x4;
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((byte)0x21);  //检验合、
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((byte)0x30);  //目标地址低
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((byte)(nValue & 0xff));  //OWI地址低
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((byte)(nValue >> 8));  //OWI地址高
            if (!CGlobalVar.m_SerialComu.WriteCmd())
            {
                MessageBox.Show("指令发送失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            m_progressBar_Main.Value = 60;
            Thread.Sleep(60);
            // Temp_SE is shifted left by 3 with the low three bits set, so Temp_SE 2 gives 0x10 |
            // 0x07 = 0x17. Only the low byte is sent, so bits of Temp_SE above bit 4 are dropped.
            nValue = CGlobalVar.RamCFG_300_W.Temp_SE;
            nValue <<= 3;
            nValue = (ushort)(0x07 | nValue);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
            CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = (byte)(0);
            CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = (byte)(0);
            CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = 0x11;  //0x11 设置模块
            CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 0x3;
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((byte)0x21);  //检验合、
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((byte)0x67);  //目标地址低
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((byte)(nValue));  //OWI地址低

            if (!CGlobalVar.m_SerialComu.WriteCmd())
            {
                MessageBox.Show("指令发送失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            m_progressBar_Main.Value = 70;
            Thread.Sleep(50);
            // For ranges of 5 or more, a 0x15 command with data 1 is sent before sampling. The
            // matching 0x15 with data 0 follows the readout, and the cancel path calls
            // ChangeVddSupply(0) instead.
            if (fOutMax >= 5)
            {
                CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
                CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = (byte)(0);
                CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = (byte)(0);
                CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = 0x15;  //0x15 飞行模式
                CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 0x1;
                CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((byte)0x01);
                if (!CGlobalVar.m_SerialComu.WriteCmd())
                {
                    MessageBox.Show("指令发送失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }



            // The sample form is shared through CGlobalVar. It receives the 1-based address, the
            // channel and the unit text before it is shown.
            CGlobalVar.FrmSample.m_nAddr = (ushort)(nFirstIndex + 1);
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
            // m_bSamStart is true only while the sample dialog is open, and it is cleared on both
            // outcomes.
            this.m_bSamStart = true;
            // In automatic mode StartLook is called before the modal dialog opens; in manual mode
            // the operator types the value.
            if (!m_bSamByHand)
                CGlobalVar.FrmSample.StartLook();
            // On OK, the manual choice made in the dialog is kept for the next run. The dialog's
            // output text becomes field 15 of the first module's subitem 4, stored exactly as
            // typed.
            if (CGlobalVar.FrmSample.ShowDialog() == DialogResult.OK)
            {
                this.m_bSamStart = false;
                this.m_bSamByHand = CGlobalVar.FrmSample.m_checkBox_HandIn.Checked;
                StrChk = m_listView_main.Items[nFirstIndex].SubItems[4].Text.Trim();
                vStr = StrChk.Split(',');
                vStr[15] = CGlobalVar.FrmSample.m_Edit_LookOut.Text.Trim();
                StrChk = vStr[0] + "," + vStr[1] + "," + vStr[2] + "," + vStr[3] + "," + vStr[4]
                       + "," + vStr[5] + "," + vStr[6] + "," + vStr[7] + "," + vStr[8] + "," + vStr[9]
                         + "," + vStr[10] + "," + vStr[11] + "," + vStr[12] + "," + vStr[13] + "," + vStr[14] + "," + vStr[15];
                m_listView_main.Items[nFirstIndex].SubItems[4].Text = StrChk.Trim();
            }
            else
            {
                // On cancel, the same 0x67 write is sent with low bits 0x06 instead of 0x07, and
                // ChangeVddSupply(0) is called for ranges of 5 or more. The method then returns
                // with no readout, leaving m_bT4P4_Down unchanged.
                this.m_bSamStart = false;
                Thread.Sleep(60);
                //2. 设置工程值高位关闭 低传感采样
                nValue = CGlobalVar.RamCFG_300_W.Temp_SE;
                nValue <<= 3;
                nValue = (ushort)(0x06 | nValue);
                CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
                CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = (byte)(0);
                CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = (byte)(0);
                CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = 0x11;  //0x11 设置模块
                CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 0x3;
                CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((byte)0x21);  //检验合、
                CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((byte)0x67);  //目标地址低
                CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((byte)(nValue));  //OWI地址低

                if (!CGlobalVar.m_SerialComu.WriteCmd())
                {
                    MessageBox.Show("指令发送失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    if (fOutMax >= 5)
                        this.ChangeVddSupply(0);
                    return;
                }
                else
                {
                    MessageBox.Show("采样取消！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    if (fOutMax >= 5)
                        this.ChangeVddSupply(0);
                    return;
                }
            }
            #endregion

            #region 读输出
            byte[] ReadBuf = new byte[4];
            float fOut;
            // The remaining checked modules after the first are read with 0x1B on the same
            // channel. The first module's value came from the dialog instead.
            for (i = nFirstIndex + 1; i < ModuleNum; i++)
            {
                if (m_listView_main.Items[i].Checked)
                {
                    Thread.Sleep(50);
                    CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
                    CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = (byte)(i + 1);
                    CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = (byte)((i + 1) >> 8);
                    CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = 0x1B;  //0x1B 快速采样
                    CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 0x1;
                    CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(uChannel);
                    // A failed write unchecks the module, so the following Checked test skips the
                    // read.
                    if (!CGlobalVar.m_SerialComu.WriteCmd())
                    {
                        m_listView_main.Items[i].Checked = false;
                    }
                    if (m_listView_main.Items[i].Checked)
                    {
                        Thread.Sleep(50);
                        if (CGlobalVar.m_SerialComu.ReadCmd())
                        {
                            // The four reply bytes are converted to the float fOut by
                            // CGlobalVar.CharToDouble. The result is written with four decimals,
                            // for example 4.0123, into field 15 of that module's subitem 4.
                            ReadBuf[0] = (byte)(CGlobalVar.m_SerialComu.m_RecvCmd.m_data[0]);
                            ReadBuf[1] = (byte)(CGlobalVar.m_SerialComu.m_RecvCmd.m_data[1]);
                            ReadBuf[2] = (byte)(CGlobalVar.m_SerialComu.m_RecvCmd.m_data[2]);
                            ReadBuf[3] = (byte)(CGlobalVar.m_SerialComu.m_RecvCmd.m_data[3]);
                            CGlobalVar.CharToDouble(out fOut, ReadBuf);
                            StrChk = m_listView_main.Items[i].SubItems[4].Text.Trim();
                            vStr = StrChk.Split(',');
                            vStr[15] = String.Format("{0:0.0000}", fOut);
                            StrChk = vStr[0] + "," + vStr[1] + "," + vStr[2] + "," + vStr[3] + "," + vStr[4]
                                 + "," + vStr[5] + "," + vStr[6] + "," + vStr[7] + "," + vStr[8] + "," + vStr[9]
                                   + "," + vStr[10] + "," + vStr[11] + "," + vStr[12] + "," + vStr[13] + "," + vStr[14] + "," + vStr[15];
                            m_listView_main.Items[i].SubItems[4].Text = StrChk.Trim();
                        }
                        else
                        {
                            m_listView_main.Items[i].Checked = false;
                        }
                    }
                    // Progress rises by 3 per checked module until it reaches 97 or more.
                    if (m_progressBar_Main.Value < 97)
                        m_progressBar_Main.Value = m_progressBar_Main.Value + 3;
                }
            }
            #endregion
            #region 读 Vdd    关闭vdd
            // Sends 0x15 with data 0 after the readout, pairing with the data-1 command sent
            // before sampling when the range is 5 or more.
            if (fOutMax >= 5)
            {
                CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
                CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = (byte)(0);
                CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = (byte)(0);
                CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = 0x15;  //0x15 飞行模式
                CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 0x1;
                CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((byte)0x0);
                if (!CGlobalVar.m_SerialComu.WriteCmd())
                {
                    MessageBox.Show("指令发送失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
            #endregion
            #region 恢复电源
            // The 0x67 write is repeated with low bits 0x06, which is 0x07 with bit 0 cleared.
            // Only after it succeeds is the step marked done.
            Thread.Sleep(60);
            //1. 设置工程值高位关闭
            nValue = CGlobalVar.RamCFG_300_W.Temp_SE;
            nValue <<= 3;
            nValue = (ushort)(0x06 | nValue);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
            CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = (byte)(0);
            CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = (byte)(0);
            CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = 0x11;  //0x11 设置模块
            CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 0x3;
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((byte)0x21);  //检验合、
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((byte)0x67);  //目标地址低
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((byte)(nValue));  //OWI地址低


            if (!CGlobalVar.m_SerialComu.WriteCmd())
            {
                MessageBox.Show("指令发送失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            m_progressBar_Main.Value = 100;

            // m_bT4P4_Down records that this step completed, and the button image turns green.
            m_bT4P4_Down = true;

            this.m_button_SamT4P4.BackgroundImage = global::D03.Properties.Resources.sambuttongreen;

            #endregion
        }
        /// <summary>
        /// Closes the serial port so the main-board dialog runs without it, then reopens it with
        /// OpenCom. The port is reopened even if it was closed before the menu was clicked.
        /// </summary>
        private void m_Menu_MainBoard_Click(object sender, EventArgs e)
        {
            while (ListeningTh) Application.DoEvents();

            if (CGlobalVar.m_SerialComu.m_SerialMain.IsOpen)
                try
                {
                    // ClosingTh is raised around Close and cleared on both success and exception.
                    // A failed close returns before the dialog opens.
                    ClosingTh = true;
                    CGlobalVar.m_SerialComu.m_SerialMain.Close();
                    ClosingTh = false;
                }
                catch
                {
                    ClosingTh = false;
                    MessageBox.Show("串口关闭失败!", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

            // The keyboard input language is reset to the system default before the dialog opens.
            System.Windows.Forms.InputLanguage.CurrentInputLanguage = System.Windows.Forms.InputLanguage.DefaultInputLanguage;
            FormMainBoardCfg frmMainBrdCfg = new FormMainBoardCfg();
            frmMainBrdCfg.ShowDialog();

            if (CGlobalVar.m_SerialComu.OpenCom())
            {
                // On success the status field shows the port name and the baud rate taken from
                // CGlobalVar.
                m_Edit_MainCalCom.Text = CGlobalVar.stic_strCom + "：" + CGlobalVar.stic_strBps;
            }
            else
                m_Edit_MainCalCom.Text = "串口打开失败!";
        }

        /// <summary>
        /// The output mode is reset to the first entry before SaveMainCalSet runs. The global
        /// configuration is then written to DefaultMain.cfg in the application folder.
        /// </summary>
        private void FormMain_FormClosed(object sender, FormClosedEventArgs e)
        {
            m_cmb_OutputMode.SelectedIndex = 0;
            SaveMainCalSet();
            string IniFileName = System.Windows.Forms.Application.StartupPath + "\\DefaultMain.cfg";
            CGlobalVar.SaveCfg(IniFileName);
        }

        private void Menu_SaveCfg_Click(object sender, EventArgs e)
        {
            string FileName = "";
            SaveFileDialog dlgSave = new SaveFileDialog();
            dlgSave.Filter = "Ini Files(*.cfg)|*.cfg|All Files(*.*)|*.*";
            if (dlgSave.ShowDialog() == DialogResult.OK)
                FileName = dlgSave.FileName;
            else
                return;
            // A confirmation appears only when SaveCfg returns true; a false return shows nothing.
            if (CGlobalVar.SaveCfg(FileName))
                MessageBox.Show("参数保存完毕!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void Menu_OpenCfg_Click(object sender, EventArgs e)
        {
            string FileName = "";
            OpenFileDialog dlgOpen = new OpenFileDialog();
            dlgOpen.Filter = "Ini Files(*.cfg)|*.cfg|All Files(*.*)|*.*";
            if (dlgOpen.ShowDialog() == DialogResult.OK)
                FileName = dlgOpen.FileName;
            else
                return;
            // After loading, RefreshFormMain redraws the controls from the values now held in
            // CGlobalVar.
            CGlobalVar.OpenCfg(FileName);
            RefreshFormMain();
        }

        /// <summary>
        /// The selection goes into bit 0 of DAC_CFG: the mask 0xfffe clears that bit and the index
        /// is ORed in.
        /// </summary>
        private void m_Cmb_DACOutMode_W_SelectedIndexChanged(object sender, EventArgs e)
        {
            ushort index = (ushort)m_Cmb_DACOutMode_W.SelectedIndex;
            if (index < 0 || index > 2)
            {
                MessageBox.Show("选择错误！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            CGlobalVar.RamCFG_300_W.DAC_CFG = (ushort)(CGlobalVar.RamCFG_300_W.DAC_CFG & 0xfffe);
            CGlobalVar.RamCFG_300_W.DAC_CFG = (ushort)(CGlobalVar.RamCFG_300_W.DAC_CFG | index);
            CGlobalVar.CalcuCHKS();

        }

        /// <summary>
        /// Combo positions map to codes in bits 0 to 2 of OpStage_CTL: 0→0x00, 1→0x04, 2→0x02,
        /// 3→0x06, 4→0x01. For example, position 3 clears those bits and sets 0x06.
        /// RefreshOutputRan runs before CalcuCHKS.
        /// </summary>
        private void m_cmb_DACGain_W_SelectedIndexChanged(object sender, EventArgs e)
        {
            ushort index = (ushort)m_cmb_DACGain_W.SelectedIndex;
            if (index < 0 || index > 4)
            {
                MessageBox.Show("选择错误！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            ushort vtemp = 0x00;
            switch (index)
            {
                case 0:
                    vtemp = 0x00;
                    break;
                case 1:
                    vtemp = 0x04;
                    break;
                case 2:
                    vtemp = 0x02;
                    break;
                case 3:
                    vtemp = 0x06;
                    break;
                case 4:
                    vtemp = 0x01;
                    break;
            }
            CGlobalVar.RamCFG_300_W.OpStage_CTL = (ushort)(CGlobalVar.RamCFG_300_W.OpStage_CTL & 0xfff8);
            CGlobalVar.RamCFG_300_W.OpStage_CTL = (ushort)(CGlobalVar.RamCFG_300_W.OpStage_CTL | vtemp);
            RefreshOutputRan();
            CGlobalVar.CalcuCHKS();
        }

        /// <summary>
        /// The selection is shifted to bit 3 of OpStage_CTL, which 0xfff7 clears first, so position
        /// 1 gives 0x08.
        /// </summary>
        private void m_cmb_CurrOut_W_SelectedIndexChanged(object sender, EventArgs e)
        {
            ushort index = (ushort)m_cmb_CurrOut_W.SelectedIndex;
            if (index < 0 || index > 2)
            {
                MessageBox.Show("选择错误！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            index <<= 3;
            CGlobalVar.RamCFG_300_W.OpStage_CTL = (ushort)(CGlobalVar.RamCFG_300_W.OpStage_CTL & 0xfff7);
            CGlobalVar.RamCFG_300_W.OpStage_CTL = (ushort)(CGlobalVar.RamCFG_300_W.OpStage_CTL | index);
            CGlobalVar.CalcuCHKS();
        }

        /// <summary>
        /// The selection is shifted to bit 4 of OpStage_CTL, which 0xffEF clears first, so position
        /// 1 gives 0x10.
        /// </summary>
        private void m_cmb_DACCap_W_SelectedIndexChanged(object sender, EventArgs e)
        {
            ushort index = (ushort)m_cmb_DACCap_W.SelectedIndex;
            if (index < 0 || index > 2)
            {
                MessageBox.Show("选择错误！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            index <<= 4;
            CGlobalVar.RamCFG_300_W.OpStage_CTL = (ushort)(CGlobalVar.RamCFG_300_W.OpStage_CTL & 0xffEF);
            CGlobalVar.RamCFG_300_W.OpStage_CTL = (ushort)(CGlobalVar.RamCFG_300_W.OpStage_CTL | index);
            CGlobalVar.CalcuCHKS();
        }

        /// <summary>
        /// The selection is shifted to bit 5 of OpStage_CTL, which 0xffDF clears first, so position
        /// 1 gives 0x20.
        /// </summary>
        private void m_cmb_PullUp_W_SelectedIndexChanged(object sender, EventArgs e)
        {
            ushort index = (ushort)m_cmb_PullUp_W.SelectedIndex;
            if (index < 0 || index > 2)
            {
                MessageBox.Show("选择错误！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            index <<= 5;
            CGlobalVar.RamCFG_300_W.OpStage_CTL = (ushort)(CGlobalVar.RamCFG_300_W.OpStage_CTL & 0xffDF);
            CGlobalVar.RamCFG_300_W.OpStage_CTL = (ushort)(CGlobalVar.RamCFG_300_W.OpStage_CTL | index);
            CGlobalVar.CalcuCHKS();
        }

        /// <summary>
        /// Position p becomes (3 − p) × 2, plus 1 unless that equals 6, written into bits 0 to 2 of
        /// BRDG_CTL. Positions 0, 1, 2 and 3 give 6, 5, 3 and 1; position 1 traces 3 − 1 = 2, then
        /// 4, then 5.
        /// </summary>
        private void m_cmb_SupllyV_W_SelectedIndexChanged(object sender, EventArgs e)
        {
            ushort index = (ushort)m_cmb_SupllyV_W.SelectedIndex;
            if (index < 0 || index > 4)
            {
                MessageBox.Show("选择错误！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            index = (ushort)(3 - index);
            index <<= 1;
            if (index != 6)
                index++;
            CGlobalVar.RamCFG_300_W.BRDG_CTL = (ushort)(CGlobalVar.RamCFG_300_W.BRDG_CTL & 0xfff8);
            CGlobalVar.RamCFG_300_W.BRDG_CTL = (ushort)(CGlobalVar.RamCFG_300_W.BRDG_CTL | index);
            CGlobalVar.CalcuCHKS();
        }

        /// <summary>
        /// The gain position fills bits 0 to 4 of PGain_Slct after 0xffe0 clears them, so position
        /// 9 sets 0b01001. RefreshFormMain runs before CalcuCHKS.
        /// </summary>
        private void m_cmb_PGain_W_SelectedIndexChanged(object sender, EventArgs e)
        {
            ushort index = (ushort)m_cmb_PGain_W.SelectedIndex;
            if (index < 0 || index > 32)
            {
                MessageBox.Show("选择错误！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            CGlobalVar.RamCFG_300_W.PGain_Slct = (ushort)(CGlobalVar.RamCFG_300_W.PGain_Slct & 0xffe0);
            CGlobalVar.RamCFG_300_W.PGain_Slct = (ushort)(CGlobalVar.RamCFG_300_W.PGain_Slct | index);
            RefreshFormMain();
            CGlobalVar.CalcuCHKS();
        }

        /// <summary>
        /// The selection is shifted to bit 7 of PGain_Slct, which 0xff7f clears first, so position
        /// 1 gives 0x80.
        /// </summary>
        private void m_cmb_PConvs_W_SelectedIndexChanged(object sender, EventArgs e)
        {
            ushort index = (ushort)m_cmb_PConvs_W.SelectedIndex;
            if (index < 0 || index > 2)
            {
                MessageBox.Show("选择错误！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            index <<= 7;
            CGlobalVar.RamCFG_300_W.PGain_Slct = (ushort)(CGlobalVar.RamCFG_300_W.PGain_Slct & 0xff7f);
            CGlobalVar.RamCFG_300_W.PGain_Slct = (ushort)(CGlobalVar.RamCFG_300_W.PGain_Slct | index);
            CGlobalVar.CalcuCHKS();
        }

        /// <summary>
        /// The low two bits of TGain_Slct are cleared by 0xfffc before the position is ORed in.
        /// </summary>
        private void m_cmb_TGain_W_SelectedIndexChanged(object sender, EventArgs e)
        {
            ushort index = (ushort)m_cmb_TGain_W.SelectedIndex;
            if (index < 0 || index > 4)
            {
                MessageBox.Show("选择错误！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            CGlobalVar.RamCFG_300_W.TGain_Slct = (ushort)(CGlobalVar.RamCFG_300_W.TGain_Slct & 0xfffc);
            CGlobalVar.RamCFG_300_W.TGain_Slct = (ushort)(CGlobalVar.RamCFG_300_W.TGain_Slct | index);
            CGlobalVar.CalcuCHKS();
        }

        /// <summary>
        /// The selection is shifted to bit 7 of TGain_Slct, which 0xff7f clears first, so position
        /// 1 gives 0x80.
        /// </summary>
        private void m_cmb_TConvs_W_SelectedIndexChanged(object sender, EventArgs e)
        {
            ushort index = (ushort)m_cmb_TConvs_W.SelectedIndex;
            if (index < 0 || index > 2)
            {
                MessageBox.Show("选择错误！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            index <<= 7;
            CGlobalVar.RamCFG_300_W.TGain_Slct = (ushort)(CGlobalVar.RamCFG_300_W.TGain_Slct & 0xff7f);
            CGlobalVar.RamCFG_300_W.TGain_Slct = (ushort)(CGlobalVar.RamCFG_300_W.TGain_Slct | index);
            CGlobalVar.CalcuCHKS();
        }

        /// <summary>
        /// Positions 0, 1 and 2 become 0, 3 and 2 in the low four bits of ITemp_CTL, which 0xfff0
        /// clears first.
        /// </summary>
        private void m_cmb_TempCh_W_SelectedIndexChanged(object sender, EventArgs e)
        {
            ushort index = (ushort)m_cmb_TempCh_W.SelectedIndex;
            if (index < 0 || index > 2)
            {
                MessageBox.Show("选择错误！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            if (index == 1)
                index = 3;
            CGlobalVar.RamCFG_300_W.ITemp_CTL = (ushort)(CGlobalVar.RamCFG_300_W.ITemp_CTL & 0xfff0);
            CGlobalVar.RamCFG_300_W.ITemp_CTL = (ushort)(CGlobalVar.RamCFG_300_W.ITemp_CTL | index);
            CGlobalVar.CalcuCHKS();
        }
    }
}
