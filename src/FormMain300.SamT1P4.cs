/*
 * Handles the click of the T1P4 sampling button: it waits for a listening flag to clear, checks
 * the serial port and OWI state, and has the user confirm the temperature and pressure point. It
 * then reads four raw ADC samples from each checked module and writes the ComputeAverageAdc result
 * into field 3 of that row's sixteen-field column-6 text. The first checked module is set up with
 * address-zero configuration writes and measured through the shared FrmSample dialog, and the
 * other checked modules report their output through command 27. All traffic shares the m_SendCmd
 * and m_RecvCmd buffers of CGlobalVar.m_SerialComu, so each request clears m_data and resets every
 * header field before WriteCmd. A module whose exchange fails is unchecked, which drops it from
 * every later step.
 */
using System;
using System.Drawing;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace D03
{
    public partial class FormMain300 : Form
    {
        private void m_button_SamT1P4_Click(object sender, EventArgs e)
        {
            // Spins until ListeningTh is false. DoEvents keeps pumping the message queue, so the
            // form stays responsive and other handlers can run while it waits.
            while (this.ListeningTh)
            {
                Application.DoEvents();
            }
            string[] fields = new string[16];
            int adc = 0;
            // Convert.ToInt32 throws on non-numeric text. The list view must hold at least this
            // many items, because later loops index Items[0..moduleCount-1] directly.
            int moduleCount = Convert.ToInt32(this.m_cmb_SysNum.Text.Trim());
            this.m_progressBar_Main.Value = 0;
            if (!CGlobalVar.m_SerialComu.m_SerialMain.IsOpen)
            {
                MessageBox.Show("串口尚未打开!", "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            // Only the calibration page's state box is tested. On a successful reactivation, both
            // the main and calibration state boxes are switched to the open text and turned green.
            // On failure, both are forced back to the closed text and turned red.
            if (this.m_Edit_OWIState_Cal.Text == "OWI关闭")
            {
                if (MessageBox.Show("OWI通信尚未激活，是否重新激活", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) == DialogResult.Cancel)
                {
                    return;
                }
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
            int i;
            // Finds the first checked row. If none is checked, i ends at moduleCount and the check
            // below reports that no module was found.
            for (i = 0; i < moduleCount; i++)
            {
                if (this.m_listView_main.Items[i].Checked)
                {
                    break;
                }
            }
            if (i >= moduleCount)
            {
                MessageBox.Show("未发现连接模块！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            // An empty type column in the first checked row stops the whole run. Later modules are
            // not checked for this.
            if (this.m_listView_main.Items[i].SubItems[2].Text == "")
            {
                MessageBox.Show("模块尚未初始化！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            string text = "温度：" + this.m_strAddT1 + this.m_strAddTUnit + ";  压力：" + this.m_strAddP4 + this.m_strAddPUnit + "!";
            if (MessageBox.Show(text, "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) == DialogResult.Cancel)
            {
                return;
            }
            // Phase one reads ADC samples per module. The progress bar only moves through this
            // loop and tops out at 52, since 3 is added only while the value is below 50.
            for (int j = 0; j < moduleCount; j++)
            {
                if (this.m_listView_main.Items[j].Checked)
                {
                    int k;
                    for (k = 0; k < 4; k++)
                    {
                        // m_Length is kept equal to the number of data bytes added: three here,
                        // four at the DAC write and one for the single-byte commands.
                        CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
                        CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = (byte)(j + 1);
                        // Addition binds tighter than the shift, so this is (j+1)>>8. Row j is
                        // addressed as module j+1, split into low and high bytes, so row 0 goes
                        // out as address 1.
                        CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = (byte)(j + 1 >> 8);
                        CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = (byte)CMDCODE_TYPE.READ_ZONE;
                        CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 3;
                        CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(34);
                        CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(32);
                        CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(2);
                        if (!CGlobalVar.m_SerialComu.WriteCmd())
                        {
                            this.m_listView_main.Items[j].Checked = false;
                            break;
                        }
                        // The pause sits between each request and the read of its reply, and again
                        // between successive reads.
                        Thread.Sleep(60);
                        if (!CGlobalVar.m_SerialComu.ReadCmd())
                        {
                            this.m_listView_main.Items[j].Checked = false;
                            break;
                        }
                        // Rebuilds a signed 16-bit value from two little-endian reply bytes. For
                        // example, data[0]=0x34 and data[1]=0x12 give 0x1234 = 4660. Any high byte
                        // of 0x80 or more yields a negative short.
                        this.AdcDataArry[k] = (short)((int)((byte)CGlobalVar.m_SerialComu.m_RecvCmd.m_data[1] << 8) + (int)((byte)CGlobalVar.m_SerialComu.m_RecvCmd.m_data[0]));
                        Thread.Sleep(60);
                    }
                    // k reaches 4 only if all four exchanges succeeded. A break on failure leaves
                    // k below 4, so a failed module's row text is left untouched and the row stays
                    // unchecked.
                    if (k >= 4)
                    {
                        adc = this.ComputeAverageAdc();
                        text = this.m_listView_main.Items[j].SubItems[6].Text.Trim();
                        // The column text must split into at least sixteen comma fields, or
                        // indexing fields[15] throws. Any fields beyond the sixteenth are dropped
                        // when the string is rebuilt.
                        fields = text.Split(',');
                        fields[3] = string.Format("{0}", adc);
                        text = fields[0] + "," + fields[1] + "," + fields[2] + "," + fields[3] + ","
                            + fields[4] + "," + fields[5] + "," + fields[6] + "," + fields[7] + ","
                            + fields[8] + "," + fields[9] + "," + fields[10] + "," + fields[11] + ","
                            + fields[12] + "," + fields[13] + "," + fields[14] + "," + fields[15];
                        this.m_listView_main.Items[j].SubItems[6].Text = text.Trim();
                    }
                }
                Thread.Sleep(60);
                if (this.m_progressBar_Main.Value < 50)
                {
                    this.m_progressBar_Main.Value += 3;
                }
            }
            float outMax = 0f;
            ushort channel;
            // The first checked row is searched for again, because phase one may have unchecked
            // modules that failed. i is preset to moduleCount as the "none found" value.
            i = moduleCount;
            for (int j = 0; j < moduleCount; j++)
            {
                if (this.m_listView_main.Items[j].Checked)
                {
                    i = j;
                    break;
                }
            }
            if (i >= moduleCount)
            {
                MessageBox.Show("未发现连接模块！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            // A current-type module uses channel 1 and leaves outMax at 0, so every outMax >= 5
            // step below is skipped for it. Other types use channel 2 and take outMax from the
            // edit box chosen by the calibration mode.
            if (this.m_listView_main.Items[i].SubItems[2].Text == "电流")
            {
                channel = 1;
            }
            else
            {
                channel = 2;
                if (this.m_cmb_CalMode.Text == "4P-4T" || this.m_cmb_CalMode.Text == "4P-1T")
                {
                    outMax = Convert.ToSingle(this.m_Edit_OutMax.Text.Trim());
                }
                else
                {
                    outMax = Convert.ToSingle(this.m_Edit_OutHigh.Text.Trim());
                }
            }
            text = this.m_listView_main.Items[i].SubItems[3].Text.Trim();
            fields = text.Split(',');
            // Field 7 of column 3 must parse as 0–65535. It is sent low byte first: for example,
            // 1000 goes out as 0xE8 then 0x03.
            ushort nDac = Convert.ToUInt16(fields[7]);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
            // These configuration writes use address bytes of zero, not the j+1 module addresses,
            // and no reply is read for them.
            CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = 0;
            CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = 0;
            CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = 17;
            CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 4;
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(33);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(48);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((byte)nDac);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((byte)(nDac >> 8));
            if (!CGlobalVar.m_SerialComu.WriteCmd())
            {
                MessageBox.Show("指令发送失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            this.m_progressBar_Main.Value = 60;
            Thread.Sleep(60);
            // The configuration byte is Temp_SE shifted left three bits with the low bits set to
            // 7. For example, Temp_SE = 2 gives 16 | 7 = 23. Only the low byte is sent, so Temp_SE
            // bits from 5 upward are lost. The cancel path and the final step send the same value
            // with 6 in the low bits.
            ushort ramCfg = CGlobalVar.RamCFG_300_W.Temp_SE;
            ramCfg = (ushort)(ramCfg << 3);
            ramCfg = (ushort)(7 | ramCfg);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
            CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = 0;
            CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = 0;
            CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = 17;
            CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 3;
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(33);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(103);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((byte)ramCfg);
            if (!CGlobalVar.m_SerialComu.WriteCmd())
            {
                MessageBox.Show("指令发送失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            this.m_progressBar_Main.Value = 70;
            Thread.Sleep(50);
            // When outMax is 5 or more, command 21 is sent with data 1. It is paired with command
            // 21 and data 0 after sampling, or with ChangeVddSupply(0) on the cancel path.
            if (outMax >= 5f)
            {
                CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
                CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = 0;
                CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = 0;
                CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = 21;
                CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 1;
                CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(1);
                if (!CGlobalVar.m_SerialComu.WriteCmd())
                {
                    MessageBox.Show("指令发送失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }
            }
            // FrmSample is prepared for the first checked module only: its address (i+1), channel,
            // unit label and title. The hand-entry checkbox is seeded from the remembered
            // m_bSamByHand.
            CGlobalVar.FrmSample.m_nAddr = (ushort)(i + 1);
            if (this.m_listView_main.Items[i].SubItems[2].Text == "电流")
            {
                CGlobalVar.FrmSample.m_nChannel = 1;
                CGlobalVar.FrmSample.m_checkBox_HandIn.Checked = this.m_bSamByHand;
                CGlobalVar.FrmSample.m_label_Unit.Text = "mA";
                CGlobalVar.FrmSample.m_label_OutTile.Text = string.Format("{0}号模块输出:", i + 1);
            }
            else
            {
                CGlobalVar.FrmSample.m_nChannel = 2;
                CGlobalVar.FrmSample.m_checkBox_HandIn.Checked = this.m_bSamByHand;
                CGlobalVar.FrmSample.m_label_Unit.Text = "V";
                CGlobalVar.FrmSample.m_label_OutTile.Text = string.Format("{0}号模块输出:", i + 1);
            }
            // m_bSamStart stays true only while the dialog is open and is cleared on both the OK
            // and the cancel branch. Automatic looking starts only when hand entry is off.
            this.m_bSamStart = true;
            if (!this.m_bSamByHand)
            {
                CGlobalVar.FrmSample.StartLook();
            }
            // On OK, the dialog's displayed output becomes field 3 of the first module's column-4
            // text, and the checkbox state is kept for the next run. Any other result writes the
            // configuration byte with low bits 6, shows a cancel message and returns, so the
            // remaining modules are not read.
            if (CGlobalVar.FrmSample.ShowDialog() == DialogResult.OK)
            {
                this.m_bSamStart = false;
                this.m_bSamByHand = CGlobalVar.FrmSample.m_checkBox_HandIn.Checked;
                text = this.m_listView_main.Items[i].SubItems[4].Text.Trim();
                fields = text.Split(',');
                fields[3] = CGlobalVar.FrmSample.m_Edit_LookOut.Text.Trim();
                text = fields[0] + "," + fields[1] + "," + fields[2] + "," + fields[3] + ","
                    + fields[4] + "," + fields[5] + "," + fields[6] + "," + fields[7] + ","
                    + fields[8] + "," + fields[9] + "," + fields[10] + "," + fields[11] + ","
                    + fields[12] + "," + fields[13] + "," + fields[14] + "," + fields[15];
                this.m_listView_main.Items[i].SubItems[4].Text = text.Trim();
            }
            else
            {
                this.m_bSamStart = false;
                Thread.Sleep(60);
                ramCfg = CGlobalVar.RamCFG_300_W.Temp_SE;
                ramCfg = (ushort)(ramCfg << 3);
                ramCfg = (ushort)(6 | ramCfg);
                CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
                CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = 0;
                CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = 0;
                CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = 17;
                CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 3;
                CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(33);
                CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(103);
                CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((byte)ramCfg);
                if (!CGlobalVar.m_SerialComu.WriteCmd())
                {
                    MessageBox.Show("指令发送失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    if (outMax >= 5f)
                    {
                        this.ChangeVddSupply(0);
                    }
                    return;
                }
                MessageBox.Show("采样取消！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                if (outMax >= 5f)
                {
                    this.ChangeVddSupply(0);
                }
                return;
            }
            // Holds the four reply bytes that CharToDouble turns into outValue.
            byte[] value = new byte[4];
            float outValue = 0f;
            // Each checked module after the first is asked for its output with command 27, using
            // the channel chosen above as the single data byte.
            for (int j = i + 1; j < moduleCount; j++)
            {
                if (this.m_listView_main.Items[j].Checked)
                {
                    Thread.Sleep(50);
                    CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
                    CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = (byte)(j + 1);
                    CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = (byte)(j + 1 >> 8);
                    CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = 27;
                    CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 1;
                    CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(channel);
                    // A failed write unchecks the row, and the checked test below then skips the
                    // read for it.
                    if (!CGlobalVar.m_SerialComu.WriteCmd())
                    {
                        this.m_listView_main.Items[j].Checked = false;
                    }
                    if (this.m_listView_main.Items[j].Checked)
                    {
                        Thread.Sleep(50);
                        if (CGlobalVar.m_SerialComu.ReadCmd())
                        {
                            value[0] = (byte)CGlobalVar.m_SerialComu.m_RecvCmd.m_data[0];
                            value[1] = (byte)CGlobalVar.m_SerialComu.m_RecvCmd.m_data[1];
                            value[2] = (byte)CGlobalVar.m_SerialComu.m_RecvCmd.m_data[2];
                            value[3] = (byte)CGlobalVar.m_SerialComu.m_RecvCmd.m_data[3];
                            CGlobalVar.CharToDouble(out outValue, value);
                            text = this.m_listView_main.Items[j].SubItems[4].Text.Trim();
                            fields = text.Split(',');
                            // The reading is stored with four decimals, for example 4.02 becomes
                            // "4.0200". It replaces field 3 of the same column-4 text that the
                            // dialog result updated for the first module.
                            fields[3] = string.Format("{0:0.0000}", outValue);
                            text = fields[0] + "," + fields[1] + "," + fields[2] + "," + fields[3] + ","
                                + fields[4] + "," + fields[5] + "," + fields[6] + "," + fields[7] + ","
                                + fields[8] + "," + fields[9] + "," + fields[10] + "," + fields[11] + ","
                                + fields[12] + "," + fields[13] + "," + fields[14] + "," + fields[15];
                            this.m_listView_main.Items[j].SubItems[4].Text = text.Trim();
                        }
                        else
                        {
                            this.m_listView_main.Items[j].Checked = false;
                        }
                    }
                    // The progress bar grows by 3 per module read here, only while its value is
                    // below 97.
                    if (this.m_progressBar_Main.Value < 97)
                    {
                        this.m_progressBar_Main.Value += 3;
                    }
                }
            }
            // Sends command 21 with data 0 to reverse the step taken before sampling, under the
            // same outMax condition.
            if (outMax >= 5f)
            {
                CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
                CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = 0;
                CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = 0;
                CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = 21;
                CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 1;
                CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0);
                if (!CGlobalVar.m_SerialComu.WriteCmd())
                {
                    MessageBox.Show("指令发送失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }
            }
            // The configuration byte is written again with low bits 6 in place of 7. For example,
            // Temp_SE = 2 now gives 22.
            Thread.Sleep(60);
            ramCfg = CGlobalVar.RamCFG_300_W.Temp_SE;
            ramCfg = (ushort)(ramCfg << 3);
            ramCfg = (ushort)(6 | ramCfg);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
            CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = 0;
            CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = 0;
            CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = 17;
            CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 3;
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(33);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(103);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((byte)ramCfg);
            if (!CGlobalVar.m_SerialComu.WriteCmd())
            {
                MessageBox.Show("指令发送失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            // The done flag and the green button image are set only when every step succeeds. Each
            // early return leaves them as they were.
            this.m_progressBar_Main.Value = 100;
            this.m_bT1P4_Down = true;
            this.m_button_SamT1P4.BackgroundImage = Properties.Resources.sambuttongreen;
        }
    }
}
