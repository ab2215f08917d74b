/*
 * Main window of a calibration tool. The constructor wires menu and radio handlers, then loads DAC
 * reference limits and calibration settings from INI files beside the executable and loads a
 * register configuration. It then opens the shared serial port and starts a background polling
 * thread. While sampling is on, the thread reads replies from that port, converts the first four
 * data bytes to a float and publishes it as a formatted string in a static field. OpenMainCalSet
 * and SaveMainCalSet use the same sections and keys, so saved settings load back unchanged, and
 * the parsing helpers show an error dialog on bad input.
 */
using System;
using System.Threading;
using System.Windows.Forms;

namespace D03
{
    public partial class FormMain300 : Form
    {
        /// <summary>
        /// Created once in the constructor and marked as a background thread, so it does not keep
        /// the process alive after the form closes.
        /// </summary>
        private Thread m_threadListen;        //实时输出读取线程

        public FormMain300()
        {
            InitializeComponent();
            this.Menu_Exit.Click += new EventHandler(this.Menu_Exit_Click);
            // All four enable radio buttons share one click handler.
            this.m_radio_T1Enable.Click += new EventHandler(this.m_radio_TxEnable_ModeClick);
            this.m_radio_T2Enable.Click += new EventHandler(this.m_radio_TxEnable_ModeClick);
            this.m_radio_T3Enable.Click += new EventHandler(this.m_radio_TxEnable_ModeClick);
            this.m_radio_T4Enable.Click += new EventHandler(this.m_radio_TxEnable_ModeClick);

            //OWI状态
            m_button_OWIACT_Cal.Text = "激活OWI";
            ShowOWIState(false);
            m_Edit_AddrMainCal.Text = Convert.ToString(CGlobalVar.ADDR);

            //DAC基准
            string strFile = Application.StartupPath + "\\SetDacRef.ini";
            // Each limit keeps its current CGlobalVar value unless its key holds a valid UInt16.
            // For example "1200" is used, while "2.5", "-1" or "70000" fall back.
            CGlobalVar.DAC_MinV = ReadIniWord("DAC基准", "0.5", CGlobalVar.DAC_MinV, strFile);
            CGlobalVar.DAC_MaxV = ReadIniWord("DAC基准", "4.5", CGlobalVar.DAC_MaxV, strFile);
            CGlobalVar.DAC_MinI = ReadIniWord("DAC基准", "4", CGlobalVar.DAC_MinI, strFile);
            CGlobalVar.DAC_MaxI = ReadIniWord("DAC基准", "20", CGlobalVar.DAC_MaxI, strFile);

            //寄存器配置
            CGlobalVar.OpenCfg(Application.StartupPath + "\\DefaultMain.cfg");

            //校准设置
            RefreshFormMain();
            // Runs before OpenCom, so the port, baud rate and parity read from MainCalSet.ini are
            // already in CGlobalVar when the port is opened.
            OpenMainCalSet();

            //打开串口
            if (CGlobalVar.m_SerialComu.OpenCom())
            {
                // Shows port and baud rate joined by a full-width colon.
                m_Edit_MainCalCom.Text = CGlobalVar.stic_strCom + "：" + CGlobalVar.stic_strBps;
            }
            else
            {
                m_Edit_MainCalCom.Text = "串口打开失败!";
            }

            // The thread starts even if the port failed to open, because its loop checks IsOpen on
            // every pass.
            m_threadListen = new Thread(new ThreadStart(ListenOutput));
            m_threadListen.IsBackground = true;
            m_threadListen.Start();
        }

        /// <summary>
        /// 读INI中的数值，无效时用缺省值
        /// </summary>
        private static UInt16 ReadIniWord(string strSection, string strKey, UInt16 nDefault, string strFile)
        {
            UInt16 nValue;
            // Passing "" as the INI default means a missing key yields an empty string, TryParse
            // fails and nDefault is returned.
            if (UInt16.TryParse(OperateIniFile.ReadIniData(strSection, strKey, "", strFile), out nValue))
            {
                return nValue;
            }
            return nDefault;
        }

        /// <summary>
        /// 读参数配置页的通信地址，格式错误时提示
        /// </summary>
        private bool ReadAddrMainCal(out UInt16 nAddr)
        {
            Int16 nValue;
            // Parsed as Int16 and then cast, so "-1" becomes 65535 and "40000" fails with a
            // dialog. On failure nAddr is 0.
            bool bValid = Int16.TryParse(m_Edit_AddrMainCal.Text, out nValue);
            nAddr = (UInt16)nValue;
            if (!bValid)
            {
                MessageBox.Show("通信地址格式错误！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return bValid;
        }

        /// <summary>
        /// 读输出值（V或mA），格式错误时提示
        /// </summary>
        private static bool ReadOutputValue(string strText, out float fValue)
        {
            // Every "V" is removed and the text trimmed, so "4.5V" and " 4.5 " both give 4.5.
            // "20mA" fails because "mA" is not stripped.
            if (Single.TryParse(strText.Replace("V", "").Trim(), out fValue))
            {
                return true;
            }
            MessageBox.Show("数据格式错误！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return false;
        }

        /// <summary>
        /// 下拉框按文字选中，找不到时选缺省项
        /// </summary>
        private static void SelectComboText(ComboBox cmb, string strText, int nDefault)
        {
            int index = cmb.Items.IndexOf(strText);
            // IndexOf needs an exact item match. nDefault must be a valid index or -1 (no
            // selection), otherwise setting SelectedIndex throws.
            cmb.SelectedIndex = (index >= 0) ? index : nDefault;
        }

        /// <summary>
        /// 读出主界面校准设置
        /// </summary>
        private void OpenMainCalSet()
        {
            string strFile = Application.StartupPath + "\\MainCalSet.ini";
            CGlobalVar.stic_strCom = OperateIniFile.ReadIniData("校准板", "串口", CGlobalVar.stic_strCom, strFile);
            CGlobalVar.stic_strBps = OperateIniFile.ReadIniData("校准板", "波特率", CGlobalVar.stic_strBps, strFile);
            CGlobalVar.stic_strParity = OperateIniFile.ReadIniData("校准板", "校验", CGlobalVar.stic_strParity, strFile);

            // A missing key gives "8". If that text is not in the list, index 1 is selected.
            SelectComboText(m_cmb_SysNum, OperateIniFile.ReadIniData("校准设置", "系统数量", "8", strFile), 1);
            SelectComboText(m_cmb_CalMode, OperateIniFile.ReadIniData("校准设置", "校准模式", "2P-1T", strFile), 0);
            SelectComboText(m_cmb_OutputMode, OperateIniFile.ReadIniData("校准设置", "输出模式", "电流", strFile), 0);
            // Text boxes keep their current text when the key is missing.
            m_Edit_OutMin.Text = OperateIniFile.ReadIniData("校准设置", "最小输出", m_Edit_OutMin.Text, strFile);
            m_Edit_OutMed.Text = OperateIniFile.ReadIniData("校准设置", "中间输出", m_Edit_OutMed.Text, strFile);
            m_Edit_OutHigh.Text = OperateIniFile.ReadIniData("校准设置", "高输出", m_Edit_OutHigh.Text, strFile);
            m_Edit_OutMax.Text = OperateIniFile.ReadIniData("校准设置", "最大输出", m_Edit_OutMax.Text, strFile);
            // With an empty default, a missing key never matches an item, so the low five bits of
            // PGain_Slct pick the item. For example 0x23 & 0x1F = 3 selects the fourth item.
            SelectComboText(m_cmb_PGain_Cal, OperateIniFile.ReadIniData("校准设置", "P增益", "", strFile), CGlobalVar.RamCFG_300_W.PGain_Slct & 0x1F);

            // Point values default to empty and units to "kpa" and "℃". SaveMainCalSet writes
            // these same fields back.
            m_strAddP1 = OperateIniFile.ReadIniData("PT设置", "P1", "", strFile);
            m_strAddP2 = OperateIniFile.ReadIniData("PT设置", "P2", "", strFile);
            m_strAddP3 = OperateIniFile.ReadIniData("PT设置", "P3", "", strFile);
            m_strAddP4 = OperateIniFile.ReadIniData("PT设置", "P4", "", strFile);
            m_strAddPUnit = OperateIniFile.ReadIniData("PT设置", "P单位", "kpa", strFile);
            m_strAddT1 = OperateIniFile.ReadIniData("PT设置", "T1", "", strFile);
            m_strAddT2 = OperateIniFile.ReadIniData("PT设置", "T2", "", strFile);
            m_strAddT3 = OperateIniFile.ReadIniData("PT设置", "T3", "", strFile);
            m_strAddT4 = OperateIniFile.ReadIniData("PT设置", "T4", "", strFile);
            m_strAddTUnit = OperateIniFile.ReadIniData("PT设置", "T单位", "℃", strFile);
        }

        /// <summary>
        /// 保存主界面校准设置
        /// </summary>
        private void SaveMainCalSet()
        {
            string strFile = Application.StartupPath + "\\MainCalSet.ini";
            // Uses the same sections and keys as OpenMainCalSet.
            OperateIniFile.WriteIniData("校准板", "串口", CGlobalVar.stic_strCom, strFile);
            OperateIniFile.WriteIniData("校准板", "波特率", CGlobalVar.stic_strBps, strFile);
            OperateIniFile.WriteIniData("校准板", "校验", CGlobalVar.stic_strParity, strFile);

            // Combo boxes are saved by their text, so SelectComboText can match the exact item on
            // the next load.
            OperateIniFile.WriteIniData("校准设置", "系统数量", m_cmb_SysNum.Text, strFile);
            OperateIniFile.WriteIniData("校准设置", "校准模式", m_cmb_CalMode.Text, strFile);
            OperateIniFile.WriteIniData("校准设置", "输出模式", m_cmb_OutputMode.Text, strFile);
            // Values are trimmed before writing.
            OperateIniFile.WriteIniData("校准设置", "最小输出", m_Edit_OutMin.Text.Trim(), strFile);
            OperateIniFile.WriteIniData("校准设置", "中间输出", m_Edit_OutMed.Text.Trim(), strFile);
            OperateIniFile.WriteIniData("校准设置", "高输出", m_Edit_OutHigh.Text.Trim(), strFile);
            OperateIniFile.WriteIniData("校准设置", "最大输出", m_Edit_OutMax.Text.Trim(), strFile);
            OperateIniFile.WriteIniData("校准设置", "P增益", m_cmb_PGain_Cal.Text, strFile);

            OperateIniFile.WriteIniData("PT设置", "P1", m_strAddP1, strFile);
            OperateIniFile.WriteIniData("PT设置", "P2", m_strAddP2, strFile);
            OperateIniFile.WriteIniData("PT设置", "P3", m_strAddP3, strFile);
            OperateIniFile.WriteIniData("PT设置", "P4", m_strAddP4, strFile);
            OperateIniFile.WriteIniData("PT设置", "P单位", m_strAddPUnit, strFile);
            OperateIniFile.WriteIniData("PT设置", "T1", m_strAddT1, strFile);
            OperateIniFile.WriteIniData("PT设置", "T2", m_strAddT2, strFile);
            OperateIniFile.WriteIniData("PT设置", "T3", m_strAddT3, strFile);
            OperateIniFile.WriteIniData("PT设置", "T4", m_strAddT4, strFile);
            OperateIniFile.WriteIniData("PT设置", "T单位", m_strAddTUnit, strFile);
        }

        /// <summary>
        /// 实时输出读取线程：采样或查看窗口打开时，读取0x1B指令的应答
        /// </summary>
        private void ListenOutput()
        {
            byte[] Cmd = new byte[4];
            float f = 0;
            while (true)
            {
                // Polls only while m_bSamStart is set, ClosingTh is clear and the port is open.
                if (m_bSamStart && !ClosingTh && CGlobalVar.m_SerialComu.m_SerialMain.IsOpen)
                {
                    // ListeningTh stays true for the whole read attempt and is cleared afterwards,
                    // even when an exception was swallowed.
                    ListeningTh = true;
                    try
                    {
                        // Any exception in this block, such as the port closing mid-read, is
                        // swallowed so the loop keeps running.
                        if (CGlobalVar.m_SerialComu.m_SerialMain.BytesToRead > 0)
                        {
                            // The 20 ms wait lets the rest of a reply arrive before the single
                            // Read call.
                            Thread.Sleep(20);
                            // Cleared so leftover bytes from an earlier reply cannot be parsed as
                            // part of this one.
                            Array.Clear(CGlobalVar.m_SerialComu.pRecvBuf, 0, CGlobalVar.m_SerialComu.pRecvBuf.Length);
                            // Reads at most 60 bytes. The value is used only if RecvCmd accepts
                            // the frame and it carries at least four data entries.
                            if (CGlobalVar.m_SerialComu.m_SerialMain.Read(CGlobalVar.m_SerialComu.pRecvBuf, 0, 60) > 0
                                && CGlobalVar.m_SerialComu.RecvCmd() && CGlobalVar.m_SerialComu.m_RecvCmd.m_data.Count >= 4)
                            {
                                for (int i = 0; i < 4; i++)
                                {
                                    // The first four data entries are narrowed to bytes for
                                    // CharToDouble.
                                    Cmd[i] = (byte)CGlobalVar.m_SerialComu.m_RecvCmd.m_data[i];
                                }
                                CGlobalVar.CharToDouble(out f, Cmd);
                                // Four decimal places, so 12.3456789 becomes "12.3457". The field
                                // is written from this background thread.
                                CGlobalVar.stic_DisOut = string.Format("{0:0.0000}", f);
                            }
                        }
                    }
                    catch
                    {
                    }
                    ListeningTh = false;
                }
                // Waits 50 ms between passes, whether idle or after a read.
                Thread.Sleep(50);
            }
        }

        private void m_menu_SetCom_Click(object sender, EventArgs e)
        {
            // Forwards to the main board menu handler.
            m_Menu_MainBoard_Click(sender, e);
        }

        private void Menu_Exit_Click(object sender, EventArgs e)
        {
            // Close raises the form's normal closing events.
            this.Close();
        }

        private void MenuAbout_Click(object sender, EventArgs e)
        {
            // The version comes from Application.ProductVersion.
            MessageBox.Show("D03校准测试\r\nPGA300压力变送器校准系统\r\n版本：" + Application.ProductVersion, "关于", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
