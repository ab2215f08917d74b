/*
 * Runs one calibration sampling pass for the modules ticked in the main list view, at the
 * temperature and pressure shown by m_strAddT1 and m_strAddP1, all over the shared serial link in
 * CGlobalVar.m_SerialComu. The click handler waits for the listener to go idle and checks that the
 * port is open and OWI is active. It then reads two averaged ADC groups from each ticked module
 * into columns 6 and 7. The first module still ticked becomes the reference: address-0 commands
 * prepare the bus, the modal FrmSample dialog captures its output into column 4, and the other
 * ticked modules then report their outputs over serial. Every command reuses the single m_SendCmd
 * object, so each one clears m_data and sets address, code and length before calling WriteCmd.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace D03
{
	public partial class FormMain300 : System.Windows.Forms.Form
	{

		#region 采样标定程序
		/// <summary>
		/// Becomes true only when the handler below reaches its final successful WriteCmd, at the
		/// same moment the button turns green; nothing here sets it back to false.
		/// </summary>
		private bool   m_bT1P1_Down = false;

		/// <summary>
		/// Each failed write or read against a module unticks its row, so later steps skip that
		/// module; failures of the address-0 commands abort with a message instead.
		/// </summary>
		private void m_button_SamT1P1_Click(object sender, System.EventArgs e)
		{
			// Loops while ListeningTh is true, pumping Windows messages so the UI stays
			// responsive; the serial exchanges below start only after the flag turns false.
			while(ListeningTh)
			{
				Application.DoEvents();
			}

			int	nAdcData = 0;
			
			char[] chr =new char[1]; 
			chr[0]=',';
			string[] strArr= new string[16];
			string strTemp;
			// Convert.ToInt32 throws if the combo text is not a number, and the row loops below
			// index m_listView_main.Items up to SysChNum - 1, so the list must hold at least that
			// many items.
			int SysChNum = Convert.ToInt32(m_cmb_SysNum.Text.Trim());
			int i,j;
			int nMinSeIndex = 0;
			ushort k;

			m_progressBar_Main.Value = 0;
			if(!CGlobalVar.m_SerialComu.m_SerialMain.IsOpen) 
			{
				MessageBox.Show("串口尚未打开!","错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
				return;
			}
			
			// OWI state is judged by the calibration state box's text; a failed
			// SendCmdActiveOWI(0) paints both state boxes red, a success paints both green and
			// relabels the button.
			if(m_Edit_OWIState_Cal.Text == "OWI关闭")
			{
				if(MessageBox.Show("OWI通信尚未激活，是否重新激活", "提示",MessageBoxButtons.OKCancel,MessageBoxIcon.Information) == DialogResult.Cancel)
				{
					return;
				}
				if(!SendCmdActiveOWI(0))
				{
					MessageBox.Show("OWI激活失败！","错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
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

			for(i=0; i<SysChNum; i++)
			{
				if (m_listView_main.Items[i].Checked == true)
				{
					nMinSeIndex = i;
					break;
				}
			}
			// The loop ends with i == SysChNum only when no row is ticked.
			if(i>=SysChNum)
			{
				MessageBox.Show("未发现连接模块！","错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
				return;
			}

			// Column 2 of the first ticked row must be filled in; later its text chooses current
			// or voltage mode.
			if(m_listView_main.Items[nMinSeIndex].SubItems[2].Text == "")
			{
				MessageBox.Show("模块尚未初始化！","提示",MessageBoxButtons.OK,MessageBoxIcon.Information);
				return;
			}

			// A Cancel here leaves without any module traffic.
			strTemp = "温度：" + m_strAddT1 + m_strAddTUnit + ";  压力：" + m_strAddP1 + m_strAddPUnit + "!";
			if(MessageBox.Show(strTemp,"提示",MessageBoxButtons.OKCancel,MessageBoxIcon.Information) == DialogResult.Cancel)
			{
				return;
			}

			for(i=0; i<SysChNum; i++)
			{
				if (m_listView_main.Items[i].Checked == true)
				{
					for(j=0; j<4; j++)
					{
						CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
						// Row index i maps to bus address i + 1, split into two bytes; for example
						// i = 299 gives 300 = 0x012C, so AddrL = 0x2C and AddrH = 0x01.
						CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = (byte)(i+1);
						CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = (byte)((i+1)>>8);	
						CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = (byte)CMDCODE_TYPE.READ_ZONE;
						CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 3;
						CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x22);
						CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x20);
						CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x02);

						if(!CGlobalVar.m_SerialComu.WriteCmd())
						{
							m_listView_main.Items[i].Checked = false;
							break;
						}
						// 60 ms separates each write from its read.
						System.Threading.Thread.Sleep(60);
						if(!CGlobalVar.m_SerialComu.ReadCmd())
						{
							m_listView_main.Items[i].Checked = false;
							break;
						}
						// Reply bytes are little-endian and cast to short: data[0] = 0x34 and
						// data[1] = 0x12 give 4660, while 0xFE and 0xFF give -2.
						AdcDataArry[j] = (short)(((byte)CGlobalVar.m_SerialComu.m_RecvCmd.m_data[1] << 8) + 
							(byte)CGlobalVar.m_SerialComu.m_RecvCmd.m_data[0]);
						System.Threading.Thread.Sleep(60);
					}
					// j reaches 4 only if all four reads succeeded; a break leaves j below 4 and
					// column 6 untouched.
					if(j>=4)
					{
						nAdcData = ComputeAverageAdc();
						strTemp = m_listView_main.Items[i].SubItems[6].Text.Trim();
						// Column 6 must hold at least 16 comma-separated fields or strArr[15]
						// throws; only field 0 is replaced, and any fields past the sixteenth are
						// dropped on rebuild.
						strArr = strTemp.Split(chr);
						strArr[0] = string.Format("{0}",nAdcData);
						strTemp = strArr[0] + "," + strArr[1] + "," + strArr[2] + "," + strArr[3] +
							"," + strArr[4] + "," + strArr[5] + "," + strArr[6] + "," + strArr[7] +
							"," + strArr[8] + "," + strArr[9] + "," + strArr[10] + "," + strArr[11] +
							"," + strArr[12] + "," + strArr[13] + "," + strArr[14] + "," + strArr[15]; 
						m_listView_main.Items[i].SubItems[6].Text = strTemp.Trim();
					}
					System.Threading.Thread.Sleep(60);
					// The Checked test skips the second group for a row unticked by the first; j
					// then stays 0, so column 7 is not written.
					for(j=0; j<4 && m_listView_main.Items[i].Checked; j++)
					{
						System.Threading.Thread.Sleep(60);
						CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
						CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = (byte)(i+1);
						CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = (byte)((i+1)>>8);	
						CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = (byte)CMDCODE_TYPE.READ_ZONE;
						CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 3;
						CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x22);
						CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x24);
						CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x02);

						if(!CGlobalVar.m_SerialComu.WriteCmd())
						{
							m_listView_main.Items[i].Checked = false;
							break;
						}
						System.Threading.Thread.Sleep(60);
						if(!CGlobalVar.m_SerialComu.ReadCmd())
						{
							m_listView_main.Items[i].Checked = false;
							break;
						}
						AdcDataArry[j] = (short)(((byte)CGlobalVar.m_SerialComu.m_RecvCmd.m_data[1] << 8) + 
							(byte)CGlobalVar.m_SerialComu.m_RecvCmd.m_data[0]);
					}
					if(j>=4)
					{
						nAdcData = ComputeAverageAdc();
						strTemp = m_listView_main.Items[i].SubItems[7].Text.Trim();
						strArr = strTemp.Split(chr);
						strArr[0] = string.Format("{0}",nAdcData);
						// Column 7 needs at least 4 fields; fields past the fourth are dropped.
						strTemp = strArr[0] + "," + strArr[1] + "," + strArr[2] + "," + strArr[3]; 
						m_listView_main.Items[i].SubItems[7].Text = strTemp.Trim();
					}
				}
				System.Threading.Thread.Sleep(60);
				// The pass adds 3 per row while below 50, so it can end slightly above 50, for
				// example 48 + 3 = 51.
				if(m_progressBar_Main.Value < 50)
				{
					m_progressBar_Main.Value += 3;
				}
			}

			float fOutMax = 0;
			ushort nMinModeSel;
			// The reference is searched again because the reads above may have unticked the
			// earlier first row.
			for(i=0; i<SysChNum; i++)
			{
				if (m_listView_main.Items[i].Checked == true)
				{
					nMinSeIndex = i;
					break;
				}
			}
			if(i>=SysChNum)
			{
				MessageBox.Show("未发现连接模块！","错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
				return;
			}
			// "电流" (current) gives mode 1 and leaves fOutMax at 0, so every fOutMax >= 5 branch
			// below is skipped in current mode.
			if(m_listView_main.Items[nMinSeIndex].SubItems[2].Text == "电流")
			{
				nMinModeSel = 1;
			}
			else
			{
				nMinModeSel = 2;
				if((m_cmb_CalMode.Text == "4P-4T")||(m_cmb_CalMode.Text == "4P-1T"))
				{
					fOutMax = Convert.ToSingle(m_Edit_OutMax.Text.Trim());
				}
				else
				{
					fOutMax = Convert.ToSingle(m_Edit_OutHigh.Text.Trim());
				}
			}

			// The fifth field of the reference row's column 3 is sent low byte first; for example
			// 1000 goes out as 0xE8 then 0x03.
			strTemp = m_listView_main.Items[nMinSeIndex].SubItems[3].Text.Trim();
			strArr = strTemp.Split(chr);
			k = Convert.ToUInt16(strArr[4]);  
			CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
			CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = 0;
			CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = 0;
			CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = 0x11;
			CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 4;
			CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x21);
			CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x30);
			CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((byte)k);
			CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((byte)(k>>8));

			if(!CGlobalVar.m_SerialComu.WriteCmd())
			{
				MessageBox.Show("指令发送失败！","错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
				return;
			}

			m_progressBar_Main.Value = 60;
			System.Threading.Thread.Sleep(60);

			// Temp_SE is shifted left by 3 and ORed with 0x07; Temp_SE = 2 gives 16 | 7 = 23. Only
			// the low byte is sent, so Temp_SE bits above bit 4 are lost. The later 0x06 variant
			// differs only in bit 0, giving 22.
			k = CGlobalVar.RamCFG_300_W.Temp_SE;
			k <<= 3;
			k = (ushort)(0x07 | k);
			CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
			CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = 0;
			CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = 0;
			CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = 0x11;
			CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 3;
			CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x21);
			CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x67);
			CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((byte)k);

			if(!CGlobalVar.m_SerialComu.WriteCmd())
			{
				MessageBox.Show("指令发送失败！","错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
				return;
			}
			m_progressBar_Main.Value = 70;
			System.Threading.Thread.Sleep(50);
			// The 0x15 command with 0x01 is sent only for voltage outputs of 5 or more; the
			// matching 0x15 with 0x00 follows after the other modules report.
			if(fOutMax >= 5)
			{
				CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
				CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = 0;
				CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = 0;
				CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = 0x15;
				CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 1;
				CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x01);

				if(!CGlobalVar.m_SerialComu.WriteCmd())
				{
					MessageBox.Show("指令发送失败！","错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
					return;
				}
			}
			// The dialog is bound to the reference module; its unit label follows the same
			// current/voltage choice as nMinModeSel.
			CGlobalVar.FrmSample.m_nAddr = (ushort)(nMinSeIndex + 1);
			if(m_listView_main.Items[nMinSeIndex].SubItems[2].Text == "电流")
			{
				CGlobalVar.FrmSample.m_nChannel = 1;
				CGlobalVar.FrmSample.m_checkBox_HandIn.Checked = m_bSamByHand;
				CGlobalVar.FrmSample.m_label_Unit.Text = "mA";
				CGlobalVar.FrmSample.m_label_OutTile.Text = string.Format("{0}号模块输出:",(nMinSeIndex + 1));
			
			}
			else
			{
				CGlobalVar.FrmSample.m_nChannel = 2;
				CGlobalVar.FrmSample.m_checkBox_HandIn.Checked = m_bSamByHand;
				CGlobalVar.FrmSample.m_label_Unit.Text = "V";
				CGlobalVar.FrmSample.m_label_OutTile.Text = string.Format("{0}号模块输出:",(nMinSeIndex + 1));
			}
			m_bSamStart = true;
			// StartLook is called only for automatic sampling; in hand-input mode the operator
			// types the value.
			if(!m_bSamByHand)
			{
				CGlobalVar.FrmSample.StartLook();
			}
			// m_bSamStart stays true while the modal dialog is open.
			if(CGlobalVar.FrmSample.ShowDialog() == DialogResult.OK)
			{
				m_bSamStart = false;
				// The dialog's hand-input choice is kept for the next run, and its text goes raw
				// into field 0 of column 4.
				m_bSamByHand = CGlobalVar.FrmSample.m_checkBox_HandIn.Checked;
				strTemp = m_listView_main.Items[nMinSeIndex].SubItems[4].Text.Trim();
				strArr = strTemp.Split(chr);
				strArr[0] = CGlobalVar.FrmSample.m_Edit_LookOut.Text.Trim();
				strTemp = strArr[0] + "," + strArr[1] + "," + strArr[2] + "," + strArr[3] +
					"," + strArr[4] + "," + strArr[5] + "," + strArr[6] + "," + strArr[7] +
					"," + strArr[8] + "," + strArr[9] + "," + strArr[10] + "," + strArr[11] +
					"," + strArr[12] + "," + strArr[13] + "," + strArr[14] + "," + strArr[15]; 
				m_listView_main.Items[nMinSeIndex].SubItems[4].Text = strTemp.Trim(); 
			}
			else
			{
				// On cancel, the 0x06 form of the 0x67 setting is sent and, for fOutMax >= 5,
				// ChangeVddSupply(0) is called instead of the 0x15/0x00 command; the handler then
				// returns without polling the other modules.
				m_bSamStart = false;
				System.Threading.Thread.Sleep(60);
				k = CGlobalVar.RamCFG_300_W.Temp_SE;
				k <<= 3;
				k = (ushort)(0x06 | k);
				CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
				CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = 0;
				CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = 0;
				CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = 0x11;
				CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 3;
				CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x21);
				CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x67);
				CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((byte)k);

				if(!CGlobalVar.m_SerialComu.WriteCmd())
				{
					MessageBox.Show("指令发送失败！","错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
					if(fOutMax >= 5)
					{
						ChangeVddSupply(0);
					}
					return;
				}
				MessageBox.Show("采样取消！","提示",MessageBoxButtons.OK,MessageBoxIcon.Information);
				if(fOutMax >= 5)
				{
					ChangeVddSupply(0);
				}
				return;
			}

			byte[] ReadBuf = new byte[4];
			float fOut;
			// Starts after the reference, which is the first ticked row, so every other ticked
			// module is covered.
			for(i= nMinSeIndex + 1; i<SysChNum; i++)
			{
				if(m_listView_main.Items[i].Checked == true)
				{
					System.Threading.Thread.Sleep(50);
					CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
					CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = (byte)(i+1);
					CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = (byte)((i+1)>>8);	
					// Command 0x1B carries the reference's mode; its 4-byte reply is turned into a
					// float by CGlobalVar.CharToDouble.
					CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = 0x1B;
					CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 1;
					CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(nMinModeSel);

					if(!CGlobalVar.m_SerialComu.WriteCmd())
					{
						m_listView_main.Items[i].Checked = false;
					}
					// A failed write has already unticked the row, so no read is attempted; the
					// progress bar still advances.
					if(m_listView_main.Items[i].Checked == true)
					{
						System.Threading.Thread.Sleep(50);
						if(CGlobalVar.m_SerialComu.ReadCmd())
						{
							ReadBuf[0] =(byte)CGlobalVar.m_SerialComu.m_RecvCmd.m_data[0];
							ReadBuf[1] =(byte)CGlobalVar.m_SerialComu.m_RecvCmd.m_data[1];
							ReadBuf[2] =(byte)CGlobalVar.m_SerialComu.m_RecvCmd.m_data[2];
							ReadBuf[3] =(byte)CGlobalVar.m_SerialComu.m_RecvCmd.m_data[3];
							CGlobalVar.CharToDouble(out fOut,ReadBuf);
							strTemp = m_listView_main.Items[i].SubItems[4].Text.Trim();
							strArr = strTemp.Split(chr);
							// Stored with four decimals; for example 12.5 becomes "12.5000".
							strArr[0] = string.Format("{0:0.0000}",fOut);
							strTemp = strArr[0] + "," + strArr[1] + "," + strArr[2] + "," + strArr[3] +
								"," + strArr[4] + "," + strArr[5] + "," + strArr[6] + "," + strArr[7] +
								"," + strArr[8] + "," + strArr[9] + "," + strArr[10] + "," + strArr[11] +
								"," + strArr[12] + "," + strArr[13] + "," + strArr[14] + "," + strArr[15]; 
							m_listView_main.Items[i].SubItems[4].Text = strTemp.Trim(); 
						}
						else
						{
							m_listView_main.Items[i].Checked = false;
						}
					}
					if(m_progressBar_Main.Value < 97)
					{
						m_progressBar_Main.Value += 3;
					}
				}
			}
			if(fOutMax >= 5)
			{
				CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
				CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = 0;
				CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = 0;
				CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = 0x15;
				CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 1;
				CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x00);

				if(!CGlobalVar.m_SerialComu.WriteCmd())
				{
					MessageBox.Show("指令发送失败！","错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
					return;
				}
			}

			// Sends the 0x06 form of the 0x67 setting, the same as on the cancel path.
			System.Threading.Thread.Sleep(60);
			k = CGlobalVar.RamCFG_300_W.Temp_SE;
			k <<= 3;
			k = (ushort)(0x06 | k);
			CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
			CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = 0;
			CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = 0;
			CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = 0x11;
			CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 3;
			CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x21);
			CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x67);
			CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((byte)k);

			if(!CGlobalVar.m_SerialComu.WriteCmd())
			{
				MessageBox.Show("指令发送失败！","错误",MessageBoxButtons.OK,MessageBoxIcon.Error);
				return;
			}
			else
			{
				// Reached only after every address-0 command in the normal path succeeded.
				m_progressBar_Main.Value = 100;
				m_bT1P1_Down = true;
				m_button_SamT1P1.BackgroundImage = D03.Properties.Resources.sambuttongreen;
			}
		}
		#endregion
	}
}
