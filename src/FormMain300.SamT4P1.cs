/*
 * Runs one calibration sampling pass over the modules checked in the main list view, talking to
 * them through the shared serial command object in CGlobalVar. Each checked module is first read
 * four times on two zones, and the averages are written back into the comma-separated text of list
 * sub-items 6 and 7. Then a register write goes to address 0, and a sampling dialog records the
 * first module's output. The remaining modules report their outputs directly. Every exchange
 * reuses the single m_SendCmd/m_RecvCmd pair, so each request clears and refills it before
 * WriteCmd and reads the reply before the next send.
 */
using System;
using System.Threading;
using System.Windows.Forms;

namespace D03
{
    public partial class FormMain300 : Form
    {
        private void m_button_SamT4P1_Click(object sender, EventArgs e)
		{
			// Spins while the ListeningTh flag is set, pumping window messages so the UI stays
			// responsive until that flag clears; nothing below runs before then.
			while (ListeningTh)
			{
				Application.DoEvents();
			}
			int nAdcAverage = 0;
			// Convert.ToInt32 throws if the combo text is not a number; the value bounds every
			// loop over list items, so the list must hold at least this many items.
			Int32 SysNum = Convert.ToInt32(m_cmb_SysNum.Text.Trim());
			string[] strDataInfo = new string[16];
			string strTemp;
			int i, j;
			int nFirstItem = 0;
			UInt16 nValue = 0;
			m_progressBar_Main.Value = 0;
			// The shared serial port must already be open, since every step below writes to it.
			if (CGlobalVar.m_SerialComu.m_SerialMain.IsOpen == false)
			{
				MessageBox.Show("串口尚未打开!", "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return;
			}
			// OWI state is judged from the text of the calibration state box; on reactivation both
			// state boxes are updated together, red on failure and green on success.
			if (m_Edit_OWIState_Cal.Text == "OWI关闭")
			{
				if (MessageBox.Show("OWI通信尚未激活，是否重新激活", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) == DialogResult.Cancel)
				{
					return;
				}
				if (SendCmdActiveOWI(0) == false)
				{
					MessageBox.Show("OWI激活失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
					m_Edit_OWIState.Text = "OWI关闭";
					m_Edit_OWIState.BackColor = System.Drawing.Color.Red;
					m_Edit_OWIState_Cal.Text = "OWI关闭";
					m_Edit_OWIState_Cal.BackColor = System.Drawing.Color.Red;
					return;
				}
				m_button_OWIACT_Cal.Text = "测量模式";
				m_Edit_OWIState.Text = "OWI打开";
				m_Edit_OWIState.BackColor = System.Drawing.Color.Green;
				m_Edit_OWIState_Cal.Text = "OWI打开";
				m_Edit_OWIState_Cal.BackColor = System.Drawing.Color.Green;
			}
			// Finds the first checked row; if none is checked, i ends equal to SysNum and the
			// check below stops the run.
			for (i = 0; i < SysNum; i++)
			{
				if (m_listView_main.Items[i].Checked == true)
				{
					nFirstItem = i;
					break;
				}
			}
			if (i >= SysNum)
			{
				MessageBox.Show("未发现连接模块！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return;
			}
			// An empty sub-item 2 on the first checked row stops the run before anything is sent.
			if (m_listView_main.Items[nFirstItem].SubItems[2].Text == "")
			{
				MessageBox.Show("模块尚未初始化！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}
			ushort nFstModeChannel;
			float fOutMax = 0;
			strTemp = "温度：" + this.m_strAddT4 + this.m_strAddTUnit + ";  压力：" + this.m_strAddP1 + this.m_strAddPUnit + "!";
			if (MessageBox.Show(strTemp, "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) == DialogResult.Cancel)
			{
				return;
			}

			// First pass, checked rows only: module address is i + 1, split into bytes, e.g. i =
			// 299 gives 300, so AddrL = 44 and AddrH = 1.
			for (i = 0; i < SysNum; i++)
			{
				if (m_listView_main.Items[i].Checked == true)
				{
					for (j = 0; j < 4; j++)
					{
						CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
						CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = (byte)(i + 1);
						CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = (byte)((i + 1) >> 8);
						CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = (byte)CMDCODE_TYPE.READ_ZONE;
						CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 3;
						CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x22);		//MODE 0x22
						CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x20);
						CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x02);
						// Any write or read failure unchecks the row and breaks with j below 4, so
						// no average is stored and later steps skip the module.
						if (CGlobalVar.m_SerialComu.WriteCmd() == false)
						{
							m_listView_main.Items[i].Checked = false;
							break;
						}
						Thread.Sleep(60);
						if (CGlobalVar.m_SerialComu.ReadCmd() == false)
						{
							m_listView_main.Items[i].Checked = false;
							break;
						}
						// Reply bytes 0 and 1 form a little-endian 16-bit value, e.g. 0x2C and
						// 0x01 give 300; the short cast makes values above 0x7FFF negative.
						AdcDataArry[j] = (short)((Convert.ToByte(CGlobalVar.m_SerialComu.m_RecvCmd.m_data[1]) << 8) + Convert.ToByte(CGlobalVar.m_SerialComu.m_RecvCmd.m_data[0]));
						Thread.Sleep(60);
					}
					// Only when all four samples succeeded, stored in AdcDataArry, is
					// ComputeAverageAdc called and its result written.
					if (j >= 4)
					{
						nAdcAverage = this.ComputeAverageAdc();
						// Sub-item 6 must hold at least 16 comma-separated fields or indexing
						// throws; field 12 is replaced, and fields past 16 are dropped on rebuild.
						strTemp = m_listView_main.Items[i].SubItems[6].Text.Trim();
						strDataInfo = strTemp.Split(',');
						strDataInfo[12] = string.Format("{0}", nAdcAverage);
						strTemp = strDataInfo[0] + "," + strDataInfo[1] + "," + strDataInfo[2] + "," + strDataInfo[3] + "," +
												  strDataInfo[4] + "," + strDataInfo[5] + "," + strDataInfo[6] + "," + strDataInfo[7] + "," +
												  strDataInfo[8] + "," + strDataInfo[9] + "," + strDataInfo[10] + "," + strDataInfo[11] + "," +
												  strDataInfo[12] + "," + strDataInfo[13] + "," + strDataInfo[14] + "," + strDataInfo[15];
						m_listView_main.Items[i].SubItems[6].Text = strTemp.Trim();
					}
					//			 ADC采样数据计算即保存;
					Thread.Sleep(60);
					//压差通道;
					for (j = 0; j < 4 && m_listView_main.Items[i].Checked; j++)
					{
						Thread.Sleep(60);
						CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
						CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = (byte)(i + 1);
						CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = (byte)((i + 1) >> 8);
						CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = (byte)CMDCODE_TYPE.READ_ZONE;
						CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 3;
						CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x22);		//MODE 0x22
						CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x24);
						CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x02);
						if (CGlobalVar.m_SerialComu.WriteCmd() == false)
						{
							m_listView_main.Items[i].Checked = false;
							break;
						}
						Thread.Sleep(60);
						if (CGlobalVar.m_SerialComu.ReadCmd() == false)
						{
							m_listView_main.Items[i].Checked = false;
							break;
						}
						AdcDataArry[j] = (short)((Convert.ToByte(CGlobalVar.m_SerialComu.m_RecvCmd.m_data[1]) << 8) + Convert.ToByte(CGlobalVar.m_SerialComu.m_RecvCmd.m_data[0]));
					}
					if (j >= 4)
					{
						nAdcAverage = this.ComputeAverageAdc();
						// Sub-item 7 must hold at least four fields; only field 3 takes the new
						// average.
						strTemp = m_listView_main.Items[i].SubItems[7].Text.Trim();
						strDataInfo = strTemp.Split(',');
						strDataInfo[3] = string.Format("{0}", nAdcAverage);
						strTemp = strDataInfo[0] + "," + strDataInfo[1] + "," + strDataInfo[2] + "," + strDataInfo[3];
						m_listView_main.Items[i].SubItems[7].Text = strTemp.Trim();
					}
				}
				Thread.Sleep(60);
				// Adds 3 per list row, checked or not, while below 50, so the bar can reach 51 or
				// 52 before the next step sets 60.
				if (m_progressBar_Main.Value < (50))
				{
					m_progressBar_Main.Value += 3;
				}
			}

			fOutMax = 0;
			// The first checked row is searched again because the sampling loops may have
			// unchecked modules that failed.
			for (i = 0; i < SysNum; i++)
			{
				if (m_listView_main.Items[i].Checked == true)
				{
					nFirstItem = i;
					break;
				}
			}
			if (i >= SysNum)
			{
				MessageBox.Show("未发现连接模块！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return;
			}
			// The first module's sub-item 2 picks channel 1 or 2. Only the else branch reads a
			// maximum output from a text box chosen by calibration mode, so for channel 1 fOutMax
			// stays 0 and the 0x15 commands are skipped.
			if (m_listView_main.Items[nFirstItem].SubItems[2].Text == "电流")
			{
				nFstModeChannel = 1;
			}
			else
			{
				nFstModeChannel = 2;
				if (m_cmb_CalMode.Text == "4P-4T" || m_cmb_CalMode.Text == "4P-1T")
				{
					fOutMax = Convert.ToSingle(m_Edit_OutMax.Text.Trim());
				}
				else
				{
					fOutMax = Convert.ToSingle(m_Edit_OutHigh.Text.Trim());
				}
			}
			// Field 4 of the first module's sub-item 3 is parsed as UInt16 and sent to address 0
			// low byte first, e.g. 1000 = 0x03E8 goes as 0xE8 then 0x03.
			strTemp = m_listView_main.Items[nFirstItem].SubItems[3].Text.Trim();
			strDataInfo = strTemp.Split(',');
			nValue = Convert.ToUInt16(strDataInfo[4]);
			CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
			CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = 0;
			CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = 0;
			CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = 0x11;
			CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 4;
			CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x21);     // 固定寄存器地址 
			CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x30);     // 固定寄存器地址 
			CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((byte)nValue);                    // LSB; 
			CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((byte)(nValue >> 8));             // MSB; 
			if (CGlobalVar.m_SerialComu.WriteCmd() == false)
			{
				MessageBox.Show("指令发送失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return;
			}
			m_progressBar_Main.Value = 60;
			Thread.Sleep(60);
			// Temp_SE is shifted left three bits and its low three bits set to 7, and only the low
			// byte is sent, e.g. Temp_SE = 2 gives 16 | 7 = 23.
			nValue = CGlobalVar.RamCFG_300_W.Temp_SE;
			nValue <<= 3;
			nValue |= 7;
			CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
			CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = 0;
			CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = 0;
			CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = 0x11;
			CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 3;
			CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x21);     // 固定寄存器地址 
			CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x67);     // 固定寄存器地址 
			CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((byte)nValue);                    // LSB; 
			if (CGlobalVar.m_SerialComu.WriteCmd() == false)
			{
				MessageBox.Show("指令发送失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return;
			}
			m_progressBar_Main.Value = 70;
			Thread.Sleep(50);

			// For fOutMax of 5 or more, command 0x15 with 0x01 is sent here; the matching 0x00
			// goes out after the last module, or ChangeVddSupply(0) runs on the cancel path.
			if (fOutMax >= 5)
			{
				CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
				CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = 0;
				CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = 0;
				CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = 0x15;
				CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 1;     // 设置外部供电时间
				CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x01);
				if (CGlobalVar.m_SerialComu.WriteCmd() == false)
				{
					MessageBox.Show("指令发送失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
					return;
				}
			}
			// The sampling dialog targets the first checked module by its address and the channel
			// chosen above, with the unit label set to match.
			CGlobalVar.FrmSample.m_nAddr = (UInt16)(nFirstItem + 1);
			if (m_listView_main.Items[nFirstItem].SubItems[2].Text == "电流")
			{
				CGlobalVar.FrmSample.m_nChannel = 1;
				CGlobalVar.FrmSample.m_checkBox_HandIn.Checked = this.m_bSamByHand;
				CGlobalVar.FrmSample.m_label_Unit.Text = "mA";
				CGlobalVar.FrmSample.m_label_OutTile.Text = string.Format("{0}号模块输出:", nFirstItem + 1);
			}
			else
			{
				CGlobalVar.FrmSample.m_nChannel = 2;
				CGlobalVar.FrmSample.m_checkBox_HandIn.Checked = this.m_bSamByHand;
				CGlobalVar.FrmSample.m_label_Unit.Text = "V";
				CGlobalVar.FrmSample.m_label_OutTile.Text = string.Format("{0}号模块输出:", nFirstItem + 1);
			}
			// m_bSamStart stays true only while the dialog is open; automatic reading is started
			// only when hand entry is off.
			m_bSamStart = true;
			if (m_bSamByHand == false)
				CGlobalVar.FrmSample.StartLook();
			if (CGlobalVar.FrmSample.ShowDialog() == DialogResult.OK)
			{
				m_bSamStart = false;
				// The dialog's hand-entry choice is kept for the next run, and its output text is
				// stored verbatim as field 12 of the first module's sub-item 4.
				m_bSamByHand = CGlobalVar.FrmSample.m_checkBox_HandIn.Checked;
				strTemp = m_listView_main.Items[nFirstItem].SubItems[4].Text.Trim();
				strDataInfo = strTemp.Split(',');
				strDataInfo[12] = CGlobalVar.FrmSample.m_Edit_LookOut.Text.Trim();
				strTemp = strDataInfo[0] + "," + strDataInfo[1] + "," + strDataInfo[2] + "," + strDataInfo[3] + "," +
										  strDataInfo[4] + "," + strDataInfo[5] + "," + strDataInfo[6] + "," + strDataInfo[7] + "," +
										  strDataInfo[8] + "," + strDataInfo[9] + "," + strDataInfo[10] + "," + strDataInfo[11] + "," +
										  strDataInfo[12] + "," + strDataInfo[13] + "," + strDataInfo[14] + "," + strDataInfo[15];
				m_listView_main.Items[nFirstItem].SubItems[4].Text = strTemp.Trim();
			}
			else
			{
				// On cancel, the 0x67 register is rewritten with low bits 6 and the run returns,
				// leaving m_bT4P1_Down and the button image unchanged.
				m_bSamStart = false;
				Thread.Sleep(60);
				nValue = CGlobalVar.RamCFG_300_W.Temp_SE;
				nValue <<= 3;
				nValue |= 6;
				CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
				CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = 0;
				CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = 0;
				CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = 0x11;
				CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 3;
				CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x21);     // 固定寄存器地址 
				CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x67);     // 固定寄存器地址 
				CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((byte)nValue);                    // LSB; 
				if (CGlobalVar.m_SerialComu.WriteCmd() == false)
				{
					MessageBox.Show("指令发送失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
					if (fOutMax >= 5)
					{
						ChangeVddSupply(0);
					}
					return;
				}
				MessageBox.Show("采样取消！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				if (fOutMax >= 5)
				{
					ChangeVddSupply(0);
				}
				return;
			}

			// Every checked module after the first is asked with command 0x1B for its output, with
			// the first module's channel as the one payload item.
			byte[] ReadBuf = new byte[4];
			float fOut = 0;
			for (i = (nFirstItem + 1); i < SysNum; i++)
			{
				if (m_listView_main.Items[i].Checked == true)
				{
					Thread.Sleep(50);
					CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
					CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = (byte)(i + 1);
					CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = (byte)((i + 1) >> 8);
					CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = 0x1B;
					CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 1;
					CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(nFstModeChannel);				//内置电压源输出0--5V 
					if (CGlobalVar.m_SerialComu.WriteCmd() == false)
					{
						m_listView_main.Items[i].Checked = false;
					}
					// A failed write has already unchecked the row, so this test skips the read
					// for that module.
					if (m_listView_main.Items[i].Checked == true)
					{
						Thread.Sleep(50);
						if (CGlobalVar.m_SerialComu.ReadCmd() == true)
						{
							// The reply's first four bytes go to CharToDouble, and the float is
							// stored with four decimals, e.g. 2.5 becomes "2.5000", in field 12 of
							// sub-item 4.
							ReadBuf[0] = Convert.ToByte(CGlobalVar.m_SerialComu.m_RecvCmd.m_data[0]);
							ReadBuf[1] = Convert.ToByte(CGlobalVar.m_SerialComu.m_RecvCmd.m_data[1]);
							ReadBuf[2] = Convert.ToByte(CGlobalVar.m_SerialComu.m_RecvCmd.m_data[2]);
							ReadBuf[3] = Convert.ToByte(CGlobalVar.m_SerialComu.m_RecvCmd.m_data[3]);
							CGlobalVar.CharToDouble(out fOut, ReadBuf);          //将接收的16进制转换为浮点数 
							strTemp = m_listView_main.Items[i].SubItems[4].Text.Trim();
							strDataInfo = strTemp.Split(',');
							strDataInfo[12] = string.Format("{0:0.0000}", fOut);
							strTemp = strDataInfo[0] + "," + strDataInfo[1] + "," + strDataInfo[2] + "," + strDataInfo[3] + "," +
													  strDataInfo[4] + "," + strDataInfo[5] + "," + strDataInfo[6] + "," + strDataInfo[7] + "," +
													  strDataInfo[8] + "," + strDataInfo[9] + "," + strDataInfo[10] + "," + strDataInfo[11] + "," +
													  strDataInfo[12] + "," + strDataInfo[13] + "," + strDataInfo[14] + "," + strDataInfo[15];
							m_listView_main.Items[i].SubItems[4].Text = strTemp.Trim();
						}
						else
						{
							m_listView_main.Items[i].Checked = false;
						}
					}
					// Progress grows by 3 per checked module while below 97.
					if (m_progressBar_Main.Value < (97))
					{
						m_progressBar_Main.Value += 3;
					}
				}
			}

			// Sends 0x15 with 0x00 after all modules are read, undoing the 0x01 sent before
			// sampling.
			if (fOutMax >= 5)
			{
				CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
				CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = 0;
				CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = 0;
				CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = 0x15;
				CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 1;     // 设置外部供电时间
				CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x00);
				if (CGlobalVar.m_SerialComu.WriteCmd() == false)
				{
					MessageBox.Show("指令发送失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
					return;
				}
			}
			Thread.Sleep(60);
			// The same low-bits-6 write as on the cancel path, so a completed run and a cancelled
			// one both end with the register set this way.
			nValue = CGlobalVar.RamCFG_300_W.Temp_SE;
			nValue <<= 3;
			nValue |= 6;
			CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
			CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = 0;
			CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = 0;
			CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = 0x11;
			CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 3;
			CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x21);     // 固定寄存器地址 
			CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x67);     // 固定寄存器地址 
			CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((byte)nValue);                    // LSB; 
			if (CGlobalVar.m_SerialComu.WriteCmd() == false)
			{
				MessageBox.Show("指令发送失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return;
			}
			// Reached only when every final write succeeded: the bar is filled, the done flag is
			// set and the button turns green.
			m_progressBar_Main.Value = 100;
			m_bT4P1_Down = true;
			m_button_SamT4P1.BackgroundImage = global::D03.Properties.Resources.sambuttongreen;
		}
    }
}
