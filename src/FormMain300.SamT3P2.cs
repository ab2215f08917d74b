/*
 * Runs a calibration sampling pass for every checked module in the main list view when the T3/P2
 * sample button is clicked. First it waits for the listening flag to clear, checks the serial port
 * and reactivates OWI if needed, then reads four ADC samples from each checked module and stores
 * their average in field 9 of sub-item 6. Next it sends shared configuration commands to address 0
 * and opens the global FrmSample dialog for the first checked module. After the dialog it reads an
 * output value from each remaining checked module into field 9 of sub-item 4, and then restores
 * the configuration. Modules whose write or read fails are unchecked, which drops them from every
 * later step.
 */
namespace D03
{
    using System;
    using System.Drawing;
    using System.Threading;
    using System.Windows.Forms;

    public partial class FormMain300 : Form
    {
        /// <summary>
        /// All serial traffic goes through the one global CGlobalVar.m_SerialComu, so each command
        /// rebuilds m_SendCmd from scratch (Clear, address, code, length, data) before WriteCmd,
        /// and replies are taken from m_RecvCmd right after ReadCmd.
        /// </summary>
        private void m_button_SamT3P2_Click(object sender, EventArgs e)
        {
            // Busy-waits while ListeningTh is set, pumping UI messages with DoEvents so the form
            // stays responsive, and only then starts using the serial port.
            while (this.ListeningTh)
            {
                Application.DoEvents();
            }
            int moduleIndex = 0;
            // The combo text must be an integer or Convert throws; the list view must hold at
            // least this many items, because rows 0..moduleCount-1 are indexed directly.
            int moduleCount = Convert.ToInt32(this.m_cmb_SysNum.Text.Trim());
            string[] fields = new string[16];
            this.m_progressBar_Main.Value = 0;
            if (!CGlobalVar.m_SerialComu.m_SerialMain.IsOpen)
            {
                MessageBox.Show("串口尚未打开!", "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            else
            {
                // The check is an exact text match on the calibration-page status box, so any
                // other text counts as already active.
                if (this.m_Edit_OWIState_Cal.Text == "OWI关闭")
                {
                    if (MessageBox.Show("OWI通信尚未激活，是否重新激活", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) == DialogResult.Cancel)
                    {
                        return;
                    }
                    // On failure both status boxes are set to the closed text in red and the
                    // handler stops; on success both are set green and the button text changes.
                    if (!this.SendCmdActiveOWI(0))
                    {
                        MessageBox.Show("OWI激活失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        this.m_Edit_OWIState.Text = "OWI关闭";
                        this.m_Edit_OWIState.BackColor = Color.Red;
                        this.m_Edit_OWIState_Cal.Text = "OWI关闭";
                        this.m_Edit_OWIState_Cal.BackColor = Color.Red;
                        return;
                    }
                    this.m_button_OWIACT_Cal.Text = "测量模式";
                    this.m_Edit_OWIState.Text = "OWI打开";
                    this.m_Edit_OWIState.BackColor = Color.Green;
                    this.m_Edit_OWIState_Cal.Text = "OWI打开";
                    this.m_Edit_OWIState_Cal.BackColor = Color.Green;
                }
                // Finds the first checked row; moduleIndex keeps that row's index, or equals
                // moduleCount if none is checked.
                for (moduleIndex = 0; moduleIndex < moduleCount; moduleIndex++)
                {
                    if (this.m_listView_main.Items[moduleIndex].Checked)
                    {
                        break;
                    }
                }
                if (moduleIndex >= moduleCount)
                {
                    MessageBox.Show("未发现连接模块！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                else if (this.m_listView_main.Items[moduleIndex].SubItems[2].Text == "")
                {
                    MessageBox.Show("模块尚未初始化！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else
                {
                    ushort channel;
                    float outputRange = 0f;
                    // The confirmation text shows the T3 temperature and P2 pressure, each with
                    // its unit, so the operator can check the set points before sampling starts.
                    string text = "温度：" + this.m_strAddT3 + this.m_strAddTUnit + ";  压力：" + this.m_strAddP2 + this.m_strAddPUnit + "!";
                    if (MessageBox.Show(text, "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) == DialogResult.Cancel)
                    {
                        return;
                    }
                    // moduleIndex is reset to 0 here, so every row is visited again in this
                    // sampling loop.
                    for (moduleIndex = 0; moduleIndex < moduleCount; moduleIndex++)
                    {
                        if (this.m_listView_main.Items[moduleIndex].Checked)
                        {
                            int sampleIndex = 0;
                            // Takes exactly four samples per module into AdcDataArry slots 0 to 3;
                            // a failed write or read unchecks the module and leaves the loop early
                            // with sampleIndex below 4.
                            while (sampleIndex < 4)
                            {
                                CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
                                // Device address is row index plus one, split into low and high
                                // bytes: row 0 becomes address 1, and the high byte stays 0 until
                                // row 255.
                                CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = (byte) (moduleIndex + 1);
                                CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = (byte) ((moduleIndex + 1) >> 8);
                                CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = (byte)CMDCODE_TYPE.READ_ZONE;
                                CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 3;
                                CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x22);
                                CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x20);
                                CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(2);
                                if (!CGlobalVar.m_SerialComu.WriteCmd())
                                {
                                    this.m_listView_main.Items[moduleIndex].Checked = false;
                                    break;
                                }
                                // Waits 60 ms between sending the request and reading its reply.
                                Thread.Sleep(60);
                                if (!CGlobalVar.m_SerialComu.ReadCmd())
                                {
                                    this.m_listView_main.Items[moduleIndex].Checked = false;
                                    break;
                                }
                                // Builds a 16-bit value with data[0] as the low byte and data[1]
                                // as the high byte, then casts it to short: 0x34,0x12 gives 4660,
                                // while 0xFF,0xFF gives -1.
                                this.AdcDataArry[sampleIndex] = (short) (((byte) CGlobalVar.m_SerialComu.m_RecvCmd.m_data[1] << 8) + (byte) CGlobalVar.m_SerialComu.m_RecvCmd.m_data[0]);
                                Thread.Sleep(60);
                                sampleIndex++;
                            }
                            // Only a module that completed all four reads gets its average
                            // written; a module that broke out early is already unchecked.
                            if (sampleIndex >= 4)
                            {
                                int average = this.ComputeAverageAdc();
                                text = this.m_listView_main.Items[moduleIndex].SubItems[6].Text.Trim();
                                // Sub-item 6 must split into at least 16 comma fields or the
                                // indexing throws; the rebuild writes back exactly fields 0 to 15,
                                // so any field past the 16th is dropped.
                                fields = text.Split(',');
                                fields[9] = string.Format("{0}", average);
                                text = fields[0] + "," + fields[1] + "," + fields[2] + "," + fields[3] + "," + fields[4] + "," + fields[5] + "," + fields[6] + "," + fields[7] + "," + fields[8] + "," + fields[9] + "," + fields[10] + "," + fields[11] + "," + fields[12] + "," + fields[13] + "," + fields[14] + "," + fields[15];
                                this.m_listView_main.Items[moduleIndex].SubItems[6].Text = text.Trim();
                            }
                        }
                        // The delay and progress step run for every row, checked or not; progress
                        // grows by 3 only while it is below 50, so this phase ends at 52 at most.
                        Thread.Sleep(60);
                        if (this.m_progressBar_Main.Value < 50)
                        {
                            this.m_progressBar_Main.Value += 3;
                        }
                    }
                    // A second scan is needed because rows that failed sampling have been
                    // unchecked; the first row still checked becomes the one sampled through the
                    // dialog.
                    for (moduleIndex = 0; moduleIndex < moduleCount; moduleIndex++)
                    {
                        if (this.m_listView_main.Items[moduleIndex].Checked)
                        {
                            break;
                        }
                    }
                    if (moduleIndex >= moduleCount)
                    {
                        MessageBox.Show("未发现连接模块！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                    else
                    {
                        // The first checked module's output type sets channel for all later reads:
                        // "电流" (current) gives 1, anything else gives 2 with a voltage range taken
                        // from OutMax in 4P-4T/4P-1T mode, otherwise from OutHigh.
                        if (this.m_listView_main.Items[moduleIndex].SubItems[2].Text == "电流")
                        {
                            channel = 1;
                        }
                        else
                        {
                            channel = 2;
                            if ((this.m_cmb_CalMode.Text == "4P-4T") || (this.m_cmb_CalMode.Text == "4P-1T"))
                            {
                                outputRange = Convert.ToSingle(this.m_Edit_OutMax.Text.Trim());
                            }
                            else
                            {
                                outputRange = Convert.ToSingle(this.m_Edit_OutHigh.Text.Trim());
                            }
                        }
                        text = this.m_listView_main.Items[moduleIndex].SubItems[3].Text.Trim();
                        fields = text.Split(',');
                        // Field 5 of sub-item 3 must parse as 0 to 65535 or Convert throws; it is
                        // sent low byte first, for example 1000 goes out as 0xE8 then 0x03.
                        ushort configValue = Convert.ToUInt16(fields[5]);
                        CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
                        // These configuration commands use address bytes 0 rather than a single
                        // module's address.
                        CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = 0;
                        CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = 0;
                        CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = 0x11;
                        CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 4;
                        CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x21);
                        CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x30);
                        CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((byte) configValue);
                        CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((byte) (configValue >> 8));
                        if (!CGlobalVar.m_SerialComu.WriteCmd())
                        {
                            MessageBox.Show("指令发送失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        }
                        else
                        {
                            this.m_progressBar_Main.Value = 60;
                            Thread.Sleep(60);
                            // The value is Temp_SE shifted left 3 with the low three bits set to
                            // 7; only the low byte is sent, for example Temp_SE 2 gives 16|7 = 23.
                            // The restore steps later send the same value with 6 instead.
                            ushort tempConfig = CGlobalVar.RamCFG_300_W.Temp_SE;
                            tempConfig = (ushort) (tempConfig << 3);
                            tempConfig = (ushort) (7 | tempConfig);
                            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
                            CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = 0;
                            CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = 0;
                            CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = 0x11;
                            CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 3;
                            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x21);
                            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x67);
                            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((byte) tempConfig);
                            if (!CGlobalVar.m_SerialComu.WriteCmd())
                            {
                                MessageBox.Show("指令发送失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            }
                            else
                            {
                                this.m_progressBar_Main.Value = 70;
                                Thread.Sleep(50);
                                // outputRange stays 0 for current output, so the command 0x15 with
                                // data 1 goes out only for a voltage module whose range is 5 or
                                // more; the matching 0x15 with data 0 is sent after the remaining
                                // modules are read.
                                if (outputRange >= 5f)
                                {
                                    CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
                                    CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = 0;
                                    CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = 0;
                                    CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = 0x15;
                                    CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 1;
                                    CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(1);
                                    if (!CGlobalVar.m_SerialComu.WriteCmd())
                                    {
                                        MessageBox.Show("指令发送失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                        return;
                                    }
                                }
                                // FrmSample is a shared global dialog, so its address, channel,
                                // unit and title are reset for this module before each show.
                                CGlobalVar.FrmSample.m_nAddr = (ushort) (moduleIndex + 1);
                                if (this.m_listView_main.Items[moduleIndex].SubItems[2].Text == "电流")
                                {
                                    CGlobalVar.FrmSample.m_nChannel = 1;
                                    CGlobalVar.FrmSample.m_checkBox_HandIn.Checked = this.m_bSamByHand;
                                    CGlobalVar.FrmSample.m_label_Unit.Text = "mA";
                                    CGlobalVar.FrmSample.m_label_OutTile.Text = (moduleIndex + 1) + "号模块输出:";
                                }
                                else
                                {
                                    CGlobalVar.FrmSample.m_nChannel = 2;
                                    CGlobalVar.FrmSample.m_checkBox_HandIn.Checked = this.m_bSamByHand;
                                    CGlobalVar.FrmSample.m_label_Unit.Text = "V";
                                    CGlobalVar.FrmSample.m_label_OutTile.Text = (moduleIndex + 1) + "号模块输出:";
                                }
                                // m_bSamStart is true only while the dialog is open; StartLook is
                                // called only when hand input is off.
                                this.m_bSamStart = true;
                                if (!this.m_bSamByHand)
                                {
                                    CGlobalVar.FrmSample.StartLook();
                                }
                                // ShowDialog blocks until the dialog closes; OK keeps the
                                // hand-input choice for the next run and stores the dialog's text
                                // as given, unparsed, into field 9 of sub-item 4.
                                if (CGlobalVar.FrmSample.ShowDialog() == DialogResult.OK)
                                {
                                    this.m_bSamStart = false;
                                    this.m_bSamByHand = CGlobalVar.FrmSample.m_checkBox_HandIn.Checked;
                                    text = this.m_listView_main.Items[moduleIndex].SubItems[4].Text.Trim();
                                    fields = text.Split(',');
                                    fields[9] = CGlobalVar.FrmSample.m_Edit_LookOut.Text.Trim();
                                    text = fields[0] + "," + fields[1] + "," + fields[2] + "," + fields[3] + ","
                                        + fields[4] + "," + fields[5] + "," + fields[6] + "," + fields[7] + ","
                                        + fields[8] + "," + fields[9] + "," + fields[10] + "," + fields[11] + ","
                                        + fields[12] + "," + fields[13] + "," + fields[14] + "," + fields[15];
                                    this.m_listView_main.Items[moduleIndex].SubItems[4].Text = text.Trim();
                                }
                                else
                                {
                                    // On cancel the configuration is restored with low bits 6, a
                                    // cancel message is shown, ChangeVddSupply(0) is called for
                                    // ranges of 5 or more, and the handler returns without reading
                                    // the other modules.
                                    this.m_bSamStart = false;
                                    Thread.Sleep(60);
                                    tempConfig = CGlobalVar.RamCFG_300_W.Temp_SE;
                                    tempConfig = (ushort) (tempConfig << 3);
                                    tempConfig = (ushort) (6 | tempConfig);
                                    CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
                                    CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = 0;
                                    CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = 0;
                                    CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = 0x11;
                                    CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 3;
                                    CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x21);
                                    CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x67);
                                    CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((byte) tempConfig);
                                    if (!CGlobalVar.m_SerialComu.WriteCmd())
                                    {
                                        MessageBox.Show("指令发送失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                        if (outputRange >= 5f)
                                        {
                                            this.ChangeVddSupply(0);
                                        }
                                        return;
                                    }
                                    MessageBox.Show("采样取消！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    if (outputRange >= 5f)
                                    {
                                        this.ChangeVddSupply(0);
                                    }
                                    return;
                                }
                                byte[] rawBytes = new byte[4];
                                float sampleValue = 0f;
                                // Starts after the first checked module, whose value came from the
                                // dialog, and reads the rest directly with command 0x1b on the
                                // chosen channel.
                                for (moduleIndex = moduleIndex + 1; moduleIndex < moduleCount; moduleIndex++)
                                {
                                    if (this.m_listView_main.Items[moduleIndex].Checked)
                                    {
                                        Thread.Sleep(50);
                                        CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
                                        CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = (byte) (moduleIndex + 1);
                                        CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = (byte) ((moduleIndex + 1) >> 8);
                                        CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = 0x1b;
                                        CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 1;
                                        CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(channel);
                                        if (!CGlobalVar.m_SerialComu.WriteCmd())
                                        {
                                            this.m_listView_main.Items[moduleIndex].Checked = false;
                                        }
                                        // Checked again because a failed write above unchecks the
                                        // row, which skips the read and the store.
                                        if (this.m_listView_main.Items[moduleIndex].Checked)
                                        {
                                            Thread.Sleep(50);
                                            if (CGlobalVar.m_SerialComu.ReadCmd())
                                            {
                                                rawBytes[0] = (byte) CGlobalVar.m_SerialComu.m_RecvCmd.m_data[0];
                                                rawBytes[1] = (byte) CGlobalVar.m_SerialComu.m_RecvCmd.m_data[1];
                                                rawBytes[2] = (byte) CGlobalVar.m_SerialComu.m_RecvCmd.m_data[2];
                                                rawBytes[3] = (byte) CGlobalVar.m_SerialComu.m_RecvCmd.m_data[3];
                                                // The four reply bytes are converted to a float and
                                                // stored in field 9 of sub-item 4 with four
                                                // decimals, for example 4.5 becomes "4.5000"; a
                                                // failed read unchecks the module instead.
                                                CGlobalVar.CharToDouble(out sampleValue, rawBytes);
                                                text = this.m_listView_main.Items[moduleIndex].SubItems[4].Text.Trim();
                                                fields = text.Split(',');
                                                fields[9] = string.Format("{0:0.0000}", sampleValue);
                                                text = fields[0] + "," + fields[1] + "," + fields[2] + "," + fields[3] + ","
                                                    + fields[4] + "," + fields[5] + "," + fields[6] + "," + fields[7] + ","
                                                    + fields[8] + "," + fields[9] + "," + fields[10] + "," + fields[11] + ","
                                                    + fields[12] + "," + fields[13] + "," + fields[14] + "," + fields[15];
                                                this.m_listView_main.Items[moduleIndex].SubItems[4].Text = text.Trim();
                                            }
                                            else
                                            {
                                                this.m_listView_main.Items[moduleIndex].Checked = false;
                                            }
                                        }
                                        // Progress steps by 3 only for checked rows while it is
                                        // below 97, so this phase ends at 99 at most.
                                        if (this.m_progressBar_Main.Value < 97)
                                        {
                                            this.m_progressBar_Main.Value += 3;
                                        }
                                    }
                                }
                                // Sent only when the command 0x15 with data 1 was sent before the
                                // dialog; if this write fails the handler returns before the
                                // configuration restore below.
                                if (outputRange >= 5f)
                                {
                                    CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
                                    CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = 0;
                                    CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = 0;
                                    CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = 0x15;
                                    CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 1;
                                    CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0);
                                    if (!CGlobalVar.m_SerialComu.WriteCmd())
                                    {
                                        MessageBox.Show("指令发送失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                        return;
                                    }
                                }
                                Thread.Sleep(60);
                                // Restores the configuration with low bits 6, the same value the
                                // cancel path sends.
                                tempConfig = CGlobalVar.RamCFG_300_W.Temp_SE;
                                tempConfig = (ushort) (tempConfig << 3);
                                tempConfig = (ushort) (6 | tempConfig);
                                CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
                                CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = 0;
                                CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = 0;
                                CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = 0x11;
                                CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 3;
                                CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x21);
                                CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x67);
                                CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((byte) tempConfig);
                                if (!CGlobalVar.m_SerialComu.WriteCmd())
                                {
                                    MessageBox.Show("指令发送失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                }
                                else
                                {
                                    // The done flag and the green button image are set only when
                                    // this last write succeeds; any earlier error leaves them
                                    // unchanged.
                                    this.m_progressBar_Main.Value = 100;
                                    this.m_bT3P2_Down = true;
                                    this.m_button_SamT3P2.BackgroundImage = D03.Properties.Resources.sambuttongreen;
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
