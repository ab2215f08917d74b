/*
 * Moves device settings between the shared CGlobalVar structures and the device's memory zones
 * over the main serial port, driven by four button handlers. Each handler requires an open port
 * and gets the target address from ReadAddrMainCal. If the status box reads closed, it sends OWI
 * activation first. It then runs a fixed series of eight-entry block transfers, pausing 60 ms
 * between commands. Writes pack RamCFG_300_W fields into the shared CacheData array and pass a
 * block number. Reads pass an offset eight times that block number and unpack CacheData into
 * RamCFG_300_R. The first failing step shows an error and ends the handler, and blocks already
 * transferred are left as they are.
 */
using System;
using System.Drawing;
using System.IO.Ports;
using System.Threading;
using System.Windows.Forms;

namespace D03
{
    public partial class FormMain300 : Form
    {
        /// <summary>
        /// Writes the configuration: block 4 carries DAC_CFG through Gate_CTL, and block 5 carries
        /// Temp_SE and the pressure limits. Block 5 is also rewritten by the calibration write, so
        /// both handlers must pack it the same way.
        /// </summary>
        private void m_button_WriteCfg_Click(object sender, EventArgs e)
        {
            // Every handler checks this first, so no command is built or sent and no shared buffer
            // is touched while the port is closed.
            if (CGlobalVar.m_SerialComu.m_SerialMain.IsOpen == false)
            {
                MessageBox.Show("串口尚未打开!", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // CalcuCHKS runs before any value is copied out of RamCFG_300_W, so anything it
            // changes there is included in the blocks written below.
            CGlobalVar.CalcuCHKS();

            ushort uiAddrMain;
            // A false result ends the handler here without any message from this method, and the
            // progress bar is not reset.
            if (!ReadAddrMainCal(out uiAddrMain))
                return;
            m_progressBar_Main.Value = 0;

            // 检查OWI是否已经开启，如未开启则发送激活OWI指令
            if (m_Edit_OWIState.Text == "OWI关闭")
            {
                // Activation is decided only by the exact text of m_Edit_OWIState. Any other text,
                // including an empty box, skips activation and goes straight to the transfers.
                if (!SendCmdActiveOWI(uiAddrMain))
                {
                    MessageBox.Show("写指令失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                else
                {
                    // Both the main and calibration status boxes are switched together, so later
                    // clicks on either page skip activation.
                    m_Edit_OWIState.Text = "OWI打开";
                    m_Edit_OWIState.BackColor = Color.Green;

                    m_Edit_OWIState_Cal.Text = "OWI打开";
                    m_Edit_OWIState_Cal.BackColor = Color.Green;
                }
            }

            // Blocks the UI thread for 60 ms so the device gets a gap after activation, or after
            // the previous command, before the next one arrives.
            Thread.Sleep(60);
            m_progressBar_Main.Value = 10;

            // These configuration fields are stored whole, one field per entry, without the
            // low/high byte split used for the 16-bit fields of block 5.
            CGlobalVar.CacheData[0] = CGlobalVar.RamCFG_300_W.DAC_CFG;
            CGlobalVar.CacheData[1] = CGlobalVar.RamCFG_300_W.OpStage_CTL;
            CGlobalVar.CacheData[2] = CGlobalVar.RamCFG_300_W.BRDG_CTL;
            CGlobalVar.CacheData[3] = CGlobalVar.RamCFG_300_W.PGain_Slct;
            CGlobalVar.CacheData[4] = CGlobalVar.RamCFG_300_W.TGain_Slct;
            CGlobalVar.CacheData[5] = CGlobalVar.RamCFG_300_W.ITemp_CTL;
            // Entry 6 is always written as 0, and the configuration read does not copy entry 6
            // back into any field.
            CGlobalVar.CacheData[6] = 0;
            CGlobalVar.CacheData[7] = CGlobalVar.RamCFG_300_W.Gate_CTL;
            // Block number 4 here pairs with offset 32 in the configuration read, 4 times the
            // eight entries per block. Changing one side means changing the other.
            if (!SendCmdWriteEEPZone(uiAddrMain, 4, CGlobalVar.CacheData))
            {
                MessageBox.Show("写指令失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            m_progressBar_Main.Value = 40;

            Thread.Sleep(60);

            // Each 16-bit field takes two entries, low byte first. For example, PLowNom = 0x1234
            // gives entry 2 = 0x34 and entry 3 = 0x12.
            CGlobalVar.CacheData[0] = (ushort)(CGlobalVar.RamCFG_300_W.Temp_SE & 0x00FF);
            // Temp_SE keeps only its low byte, so a value of 0x0123 is written as 0x23. Entry 1 is
            // fixed at zero.
            CGlobalVar.CacheData[1] = 0x00;
            CGlobalVar.CacheData[2] = (ushort)(CGlobalVar.RamCFG_300_W.PLowNom & 0x00FF);
            CGlobalVar.CacheData[3] = (ushort)((CGlobalVar.RamCFG_300_W.PLowNom >> 8) & 0x00FF);
            CGlobalVar.CacheData[4] = (ushort)(CGlobalVar.RamCFG_300_W.PHighNom & 0x00FF);
            CGlobalVar.CacheData[5] = (ushort)((CGlobalVar.RamCFG_300_W.PHighNom >> 8) & 0x00FF);
            CGlobalVar.CacheData[6] = (ushort)(CGlobalVar.RamCFG_300_W.PLowClam & 0x00FF);
            CGlobalVar.CacheData[7] = (ushort)((CGlobalVar.RamCFG_300_W.PLowClam >> 8) & 0x00FF);
            // The progress bar jumps from 40 straight to 100 only after this second block
            // succeeds. A failure here leaves block 4 already written.
            if (!SendCmdWriteEEPZone(uiAddrMain, 5, CGlobalVar.CacheData))
            {
                MessageBox.Show("写指令失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            m_progressBar_Main.Value = 100;
            MessageBox.Show("写入成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Reads the configuration back into RamCFG_300_R in two steps. A block read at offset 32
        /// fills the control fields. Then a hand-built READ_ZONE command at offset 40 fetches
        /// Temp_SE, and the form display is refreshed.
        /// </summary>
        private void m_button_ReadCfg_Click(object sender, EventArgs e)
        {
            if (CGlobalVar.m_SerialComu.m_SerialMain.IsOpen == false)
            {
                MessageBox.Show("串口尚未打开!", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            ushort uiAddrMain;
            if (!ReadAddrMainCal(out uiAddrMain))
                return;
            m_progressBar_Main.Value = 0;

            // 检查OWI是否已经开启，如未开启则发送激活OWI指令
            if (m_Edit_OWIState.Text == "OWI关闭")
            {
                if (!SendCmdActiveOWI(uiAddrMain))
                {
                    MessageBox.Show("写指令失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                else
                {
                    m_Edit_OWIState.Text = "OWI打开";
                    m_Edit_OWIState.BackColor = Color.Green;

                    m_Edit_OWIState_Cal.Text = "OWI打开";
                    m_Edit_OWIState_Cal.BackColor = Color.Green;
                }
            }

            Thread.Sleep(60);
            m_progressBar_Main.Value = 30;

            // Offset 32 is the same block written as number 4 by the configuration write.
            if (!SendCmdReadEEPZone(uiAddrMain, 32))
            {
                MessageBox.Show("写指令失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // Fields are copied out of CacheData immediately, because the shared buffer is reused
            // by the next transfer. Entry 6, written as zero, is not copied.
            CGlobalVar.RamCFG_300_R.DAC_CFG = CGlobalVar.CacheData[0];
            CGlobalVar.RamCFG_300_R.OpStage_CTL = CGlobalVar.CacheData[1];
            CGlobalVar.RamCFG_300_R.BRDG_CTL = CGlobalVar.CacheData[2];
            CGlobalVar.RamCFG_300_R.PGain_Slct = CGlobalVar.CacheData[3];
            CGlobalVar.RamCFG_300_R.TGain_Slct = CGlobalVar.CacheData[4];
            CGlobalVar.RamCFG_300_R.ITemp_CTL = CGlobalVar.CacheData[5];
            CGlobalVar.RamCFG_300_R.Gate_CTL = CGlobalVar.CacheData[7];

            Thread.Sleep(60);
            m_progressBar_Main.Value = 60;

            // Builds the command directly on the shared m_SendCmd. Clearing m_data first stops
            // entries left by an earlier command from being sent along with these three.
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
            // The 16-bit address is split low byte then high byte. Address 0x0102 gives m_AddrL =
            // 0x02 and m_AddrH = 0x01.
            CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = (byte)uiAddrMain;
            CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = (byte)(uiAddrMain >> 8);
            CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = (byte)CMDCODE_TYPE.READ_ZONE;
            // m_Length is set to 3 to match the three entries added below. Adding or removing an
            // entry means updating it.
            CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 3;
            // Offset 40 is the block holding Temp_SE in entry 0, the same offset the calibration
            // read uses for that block.
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((int)BGC_ZONE_TYPR.PUBLIC_ZONE);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(40);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x01);

            if (!CGlobalVar.m_SerialComu.WriteCmd()) // 写指令失败，立即返回
                return;

            Thread.Sleep(60);

            // The reply is taken from m_RecvCmd.m_data, not CacheData. Only its first entry is
            // used, which becomes Temp_SE.
            if (CGlobalVar.m_SerialComu.ReadCmd())
            {
                CGlobalVar.RamCFG_300_R.Temp_SE = Convert.ToUInt16(CGlobalVar.m_SerialComu.m_RecvCmd.m_data[0]); 
            }
            else
            {
                MessageBox.Show("写指令失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            m_progressBar_Main.Value = 80;

            // Called only after every RamCFG_300_R field above has been stored, so the display
            // shows this read's values.
            RefreshReadCfgZone();

            m_progressBar_Main.Value = 100;

            MessageBox.Show("读出成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Writes the calibration set in the order of blocks 0, 1, 2, 3, 5, 6, 7, 8 and 9. Block 4,
        /// the configuration block, is left untouched. Each block is eight entries of RamCFG_300_W
        /// fields, and a failure partway leaves the earlier blocks already written.
        /// </summary>
        private void m_button_WrieCalPara_Click(object sender, EventArgs e)
        {
            if (CGlobalVar.m_SerialComu.m_SerialMain.IsOpen == false)
            {
                MessageBox.Show("串口尚未打开!", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // As in the configuration write, CalcuCHKS must run before packing so its effect
            // reaches the written blocks.
            CGlobalVar.CalcuCHKS();

            ushort uiAddrMain;
            if (!ReadAddrMainCal(out uiAddrMain))
                return;
            m_progressBar_Main.Value = 0;

            // 检查OWI是否已经开启，如未开启则发送激活OWI指令
            if (m_Edit_OWIState.Text == "OWI关闭")
            {
                if (!SendCmdActiveOWI(uiAddrMain))
                {
                    MessageBox.Show("写指令失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                else
                {
                    m_Edit_OWIState.Text = "OWI打开";
                    m_Edit_OWIState.BackColor = Color.Green;

                    m_Edit_OWIState_Cal.Text = "OWI打开";
                    m_Edit_OWIState_Cal.BackColor = Color.Green;
                }
            }

            Thread.Sleep(60);
            m_progressBar_Main.Value = 10;

            // Low byte then high byte for each 16-bit field. For example, h0 = 0xABCD gives entry
            // 0 = 0xCD and entry 1 = 0xAB, and the calibration read reassembles it as (0xAB << 8)
            // | 0xCD.
            CGlobalVar.CacheData[0] = (ushort)(CGlobalVar.RamCFG_300_W.h0 & 0x00FF);
            CGlobalVar.CacheData[1] = (ushort)((CGlobalVar.RamCFG_300_W.h0 >> 8) & 0x00FF);
            CGlobalVar.CacheData[2] = (ushort)(CGlobalVar.RamCFG_300_W.g0 & 0x00FF);
            CGlobalVar.CacheData[3] = (ushort)((CGlobalVar.RamCFG_300_W.g0 >> 8) & 0x00FF);
            CGlobalVar.CacheData[4] = (ushort)(CGlobalVar.RamCFG_300_W.n0 & 0x00FF);
            CGlobalVar.CacheData[5] = (ushort)((CGlobalVar.RamCFG_300_W.n0 >> 8) & 0x00FF);
            CGlobalVar.CacheData[6] = (ushort)(CGlobalVar.RamCFG_300_W.h1 & 0x00FF);
            CGlobalVar.CacheData[7] = (ushort)((CGlobalVar.RamCFG_300_W.h1 >> 8) & 0x00FF);
            if (!SendCmdWriteEEPZone(uiAddrMain, 0, CGlobalVar.CacheData))
            {
                MessageBox.Show("写指令失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            Thread.Sleep(60);
            m_progressBar_Main.Value = 20;

            CGlobalVar.CacheData[0] = (ushort)(CGlobalVar.RamCFG_300_W.g1 & 0x00FF);
            CGlobalVar.CacheData[1] = (ushort)((CGlobalVar.RamCFG_300_W.g1 >> 8) & 0x00FF);
            CGlobalVar.CacheData[2] = (ushort)(CGlobalVar.RamCFG_300_W.n1 & 0x00FF);
            CGlobalVar.CacheData[3] = (ushort)((CGlobalVar.RamCFG_300_W.n1 >> 8) & 0x00FF);
            CGlobalVar.CacheData[4] = (ushort)(CGlobalVar.RamCFG_300_W.h2 & 0x00FF);
            CGlobalVar.CacheData[5] = (ushort)((CGlobalVar.RamCFG_300_W.h2 >> 8) & 0x00FF);
            CGlobalVar.CacheData[6] = (ushort)(CGlobalVar.RamCFG_300_W.g2 & 0x00FF);
            CGlobalVar.CacheData[7] = (ushort)((CGlobalVar.RamCFG_300_W.g2 >> 8) & 0x00FF);
            if (!SendCmdWriteEEPZone(uiAddrMain, 1, CGlobalVar.CacheData))
            {
                MessageBox.Show("写指令失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            Thread.Sleep(60);
            m_progressBar_Main.Value = 30;

            CGlobalVar.CacheData[0] = (ushort)(CGlobalVar.RamCFG_300_W.n2 & 0x00FF);
            CGlobalVar.CacheData[1] = (ushort)((CGlobalVar.RamCFG_300_W.n2 >> 8) & 0x00FF);
            CGlobalVar.CacheData[2] = (ushort)(CGlobalVar.RamCFG_300_W.A0 & 0x00FF);
            CGlobalVar.CacheData[3] = (ushort)((CGlobalVar.RamCFG_300_W.A0 >> 8) & 0x00FF);
            CGlobalVar.CacheData[4] = (ushort)(CGlobalVar.RamCFG_300_W.A1 & 0x00FF);
            CGlobalVar.CacheData[5] = (ushort)((CGlobalVar.RamCFG_300_W.A1 >> 8) & 0x00FF);
            CGlobalVar.CacheData[6] = (ushort)(CGlobalVar.RamCFG_300_W.A2 & 0x00FF);
            CGlobalVar.CacheData[7] = (ushort)((CGlobalVar.RamCFG_300_W.A2 >> 8) & 0x00FF);
            if (!SendCmdWriteEEPZone(uiAddrMain, 2, CGlobalVar.CacheData))
            {
                MessageBox.Show("写指令失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            Thread.Sleep(60);
            m_progressBar_Main.Value = 40;

            CGlobalVar.CacheData[0] = (ushort)(CGlobalVar.RamCFG_300_W.B0 & 0x00FF);
            CGlobalVar.CacheData[1] = (ushort)((CGlobalVar.RamCFG_300_W.B0 >> 8) & 0x00FF);
            CGlobalVar.CacheData[2] = (ushort)(CGlobalVar.RamCFG_300_W.B1 & 0x00FF);
            CGlobalVar.CacheData[3] = (ushort)((CGlobalVar.RamCFG_300_W.B1 >> 8) & 0x00FF);
            CGlobalVar.CacheData[4] = (ushort)(CGlobalVar.RamCFG_300_W.B2 & 0x00FF);
            CGlobalVar.CacheData[5] = (ushort)((CGlobalVar.RamCFG_300_W.B2 >> 8) & 0x00FF);
            // Block 3 holds only B0 to B2. The last two entries are written as zero, and the
            // calibration read does not copy them back.
            CGlobalVar.CacheData[6] = 0x00;
            CGlobalVar.CacheData[7] = 0x00;
            if (!SendCmdWriteEEPZone(uiAddrMain, 3, CGlobalVar.CacheData))
            {
                MessageBox.Show("写指令失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            Thread.Sleep(60);
            m_progressBar_Main.Value = 50;

            // Packed identically to block 5 in the configuration write, with Temp_SE's low byte
            // only and entry 1 fixed at zero.
            CGlobalVar.CacheData[0] = (ushort)(CGlobalVar.RamCFG_300_W.Temp_SE & 0x00FF);
            CGlobalVar.CacheData[1] = 0x00;
            CGlobalVar.CacheData[2] = (ushort)(CGlobalVar.RamCFG_300_W.PLowNom & 0x00FF);
            CGlobalVar.CacheData[3] = (ushort)((CGlobalVar.RamCFG_300_W.PLowNom >> 8) & 0x00FF);
            CGlobalVar.CacheData[4] = (ushort)(CGlobalVar.RamCFG_300_W.PHighNom & 0x00FF);
            CGlobalVar.CacheData[5] = (ushort)((CGlobalVar.RamCFG_300_W.PHighNom >> 8) & 0x00FF);
            CGlobalVar.CacheData[6] = (ushort)(CGlobalVar.RamCFG_300_W.PLowClam & 0x00FF);
            CGlobalVar.CacheData[7] = (ushort)((CGlobalVar.RamCFG_300_W.PLowClam >> 8) & 0x00FF);
            if (!SendCmdWriteEEPZone(uiAddrMain, 5, CGlobalVar.CacheData))
            {
                MessageBox.Show("写指令失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            m_progressBar_Main.Value = 60;
            Thread.Sleep(60);

            CGlobalVar.CacheData[0] = (ushort)(CGlobalVar.RamCFG_300_W.PHighClam & 0x00FF);
            CGlobalVar.CacheData[1] = (ushort)((CGlobalVar.RamCFG_300_W.PHighClam >> 8) & 0x00FF);
            CGlobalVar.CacheData[2] = (ushort)(CGlobalVar.RamCFG_300_W.PadcGain & 0x00FF);
            CGlobalVar.CacheData[3] = (ushort)((CGlobalVar.RamCFG_300_W.PadcGain >> 8) & 0x00FF);
            CGlobalVar.CacheData[4] = (ushort)(CGlobalVar.RamCFG_300_W.PadcOfst & 0x00FF);
            CGlobalVar.CacheData[5] = (ushort)((CGlobalVar.RamCFG_300_W.PadcOfst >> 8) & 0x00FF);
            CGlobalVar.CacheData[6] = (ushort)(CGlobalVar.RamCFG_300_W.h3 & 0x00FF);
            CGlobalVar.CacheData[7] = (ushort)((CGlobalVar.RamCFG_300_W.h3 >> 8) & 0x00FF);
            if (!SendCmdWriteEEPZone(uiAddrMain, 6, CGlobalVar.CacheData))
            {
                MessageBox.Show("写指令失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            m_progressBar_Main.Value = 70;
            Thread.Sleep(60);

            CGlobalVar.CacheData[0] = (ushort)(CGlobalVar.RamCFG_300_W.g3 & 0x00FF);
            CGlobalVar.CacheData[1] = (ushort)((CGlobalVar.RamCFG_300_W.g3 >> 8) & 0x00FF);
            CGlobalVar.CacheData[2] = (ushort)(CGlobalVar.RamCFG_300_W.n3 & 0x00FF);
            CGlobalVar.CacheData[3] = (ushort)((CGlobalVar.RamCFG_300_W.n3 >> 8) & 0x00FF);
            CGlobalVar.CacheData[4] = (ushort)(CGlobalVar.RamCFG_300_W.m0 & 0x00FF);
            CGlobalVar.CacheData[5] = (ushort)((CGlobalVar.RamCFG_300_W.m0 >> 8) & 0x00FF);
            CGlobalVar.CacheData[6] = (ushort)(CGlobalVar.RamCFG_300_W.m1 & 0x00FF);
            CGlobalVar.CacheData[7] = (ushort)((CGlobalVar.RamCFG_300_W.m1 >> 8) & 0x00FF);
            if (!SendCmdWriteEEPZone(uiAddrMain, 7, CGlobalVar.CacheData))
            {
                MessageBox.Show("写指令失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            m_progressBar_Main.Value = 80;
            Thread.Sleep(60);

            CGlobalVar.CacheData[0] = (ushort)(CGlobalVar.RamCFG_300_W.m2 & 0x00FF);
            CGlobalVar.CacheData[1] = (ushort)((CGlobalVar.RamCFG_300_W.m2 >> 8) & 0x00FF);
            CGlobalVar.CacheData[2] = (ushort)(CGlobalVar.RamCFG_300_W.m3 & 0x00FF);
            CGlobalVar.CacheData[3] = (ushort)((CGlobalVar.RamCFG_300_W.m3 >> 8) & 0x00FF);
            // These four fields are written whole, one entry each, and are read back whole with
            // Convert.ToUInt16 rather than reassembled from byte pairs.
            CGlobalVar.CacheData[4] = (ushort)(CGlobalVar.RamCFG_300_W.Diag_stus);
            CGlobalVar.CacheData[5] = (ushort)(CGlobalVar.RamCFG_300_W.EEPLock);
            CGlobalVar.CacheData[6] = (ushort)(CGlobalVar.RamCFG_300_W.AFEDiag_CFG);
            CGlobalVar.CacheData[7] = (ushort)(CGlobalVar.RamCFG_300_W.AFEDiag_MSK);
            if (!SendCmdWriteEEPZone(uiAddrMain, 8, CGlobalVar.CacheData))
            {
                MessageBox.Show("写指令失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            m_progressBar_Main.Value = 90;
            Thread.Sleep(60);

            CGlobalVar.CacheData[0] = (ushort)(CGlobalVar.RamCFG_300_W.Fault1_CFG & 0x00FF);
            CGlobalVar.CacheData[1] = (ushort)((CGlobalVar.RamCFG_300_W.Fault1_CFG >> 8) & 0x00FF);
            CGlobalVar.CacheData[2] = (ushort)(CGlobalVar.RamCFG_300_W.Fault2_CFG & 0x00FF);
            CGlobalVar.CacheData[3] = (ushort)((CGlobalVar.RamCFG_300_W.Fault2_CFG >> 8) & 0x00FF);
            CGlobalVar.CacheData[4] = (ushort)(CGlobalVar.RamCFG_300_W.TadcGain & 0x00FF);
            CGlobalVar.CacheData[5] = (ushort)((CGlobalVar.RamCFG_300_W.TadcGain >> 8) & 0x00FF);
            CGlobalVar.CacheData[6] = (ushort)(CGlobalVar.RamCFG_300_W.TadcOfst & 0x00FF);
            CGlobalVar.CacheData[7] = (ushort)((CGlobalVar.RamCFG_300_W.TadcOfst >> 8) & 0x00FF);
            // Block 9 is the last one. The success message appears only after all nine blocks have
            // been accepted.
            if (!SendCmdWriteEEPZone(uiAddrMain, 9, CGlobalVar.CacheData))
            {
                MessageBox.Show("写指令失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            m_progressBar_Main.Value = 100;
            MessageBox.Show("写入成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Reads the calibration set at offsets 0, 8, 16, 24, 40, 48, 56, 64 and 72, which are
        /// eight times each block number the calibration write uses. Offset 32 (block 4) is
        /// skipped. Each block's fields are copied out of CacheData before the next read overwrites
        /// it, and the display is refreshed only at the end.
        /// </summary>
        private void m_button_ReadCalPara_Click(object sender, EventArgs e)
        {
            if (CGlobalVar.m_SerialComu.m_SerialMain.IsOpen == false)
            {
                MessageBox.Show("串口尚未打开!", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            ushort uiAddrMain;
            if (!ReadAddrMainCal(out uiAddrMain))
                return;
            m_progressBar_Main.Value = 0;

            // 检查OWI是否已经开启，如未开启则发送激活OWI指令
            if (m_Edit_OWIState.Text == "OWI关闭")
            {
                if (!SendCmdActiveOWI(uiAddrMain))
                {
                    MessageBox.Show("写指令失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                else
                {
                    m_Edit_OWIState.Text = "OWI打开";
                    m_Edit_OWIState.BackColor = Color.Green;

                    m_Edit_OWIState_Cal.Text = "OWI打开";
                    m_Edit_OWIState_Cal.BackColor = Color.Green;
                }
            }

            Thread.Sleep(60);
            m_progressBar_Main.Value = 10;

            // A failed read leaves RamCFG_300_R with values from earlier blocks of this run mixed
            // with older ones, and RefreshReadEEPZone is not called.
            if (!SendCmdReadEEPZone(uiAddrMain, 0))
            {
                MessageBox.Show("写指令失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // Rebuilds each 16-bit field from its byte pair, high byte shifted up by 8. Entries
            // 0x34 and 0x12 give 0x1234.
            CGlobalVar.RamCFG_300_R.h0 = (ushort)((CGlobalVar.CacheData[1] << 8) | CGlobalVar.CacheData[0]);
            CGlobalVar.RamCFG_300_R.g0 = (ushort)((CGlobalVar.CacheData[3] << 8) | CGlobalVar.CacheData[2]);
            CGlobalVar.RamCFG_300_R.n0 = (ushort)((CGlobalVar.CacheData[5] << 8) | CGlobalVar.CacheData[4]);
            CGlobalVar.RamCFG_300_R.h1 = (ushort)((CGlobalVar.CacheData[7] << 8) | CGlobalVar.CacheData[6]);

            Thread.Sleep(60);
            m_progressBar_Main.Value = 15;

            if (!SendCmdReadEEPZone(uiAddrMain, 8))
            {
                MessageBox.Show("写指令失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            CGlobalVar.RamCFG_300_R.g1 = (ushort)((CGlobalVar.CacheData[1] << 8) | CGlobalVar.CacheData[0]);
            CGlobalVar.RamCFG_300_R.n1 = (ushort)((CGlobalVar.CacheData[3] << 8) | CGlobalVar.CacheData[2]);
            CGlobalVar.RamCFG_300_R.h2 = (ushort)((CGlobalVar.CacheData[5] << 8) | CGlobalVar.CacheData[4]);
            CGlobalVar.RamCFG_300_R.g2 = (ushort)((CGlobalVar.CacheData[7] << 8) | CGlobalVar.CacheData[6]);

            Thread.Sleep(60);
            m_progressBar_Main.Value = 25;

            if (!SendCmdReadEEPZone(uiAddrMain, 16))
            {
                MessageBox.Show("写指令失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            CGlobalVar.RamCFG_300_R.n2 = (ushort)((CGlobalVar.CacheData[1] << 8) | CGlobalVar.CacheData[0]);
            CGlobalVar.RamCFG_300_R.A0 = (ushort)((CGlobalVar.CacheData[3] << 8) | CGlobalVar.CacheData[2]);
            CGlobalVar.RamCFG_300_R.A1 = (ushort)((CGlobalVar.CacheData[5] << 8) | CGlobalVar.CacheData[4]);
            CGlobalVar.RamCFG_300_R.A2 = (ushort)((CGlobalVar.CacheData[7] << 8) | CGlobalVar.CacheData[6]);

            Thread.Sleep(60);
            m_progressBar_Main.Value = 35;

            if (!SendCmdReadEEPZone(uiAddrMain, 24))
            {
                MessageBox.Show("写指令失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // Only entries 0 to 5 carry values. Entries 6 and 7 were written as zero and are not
            // copied.
            CGlobalVar.RamCFG_300_R.B0 = (ushort)((CGlobalVar.CacheData[1] << 8) | CGlobalVar.CacheData[0]);
            CGlobalVar.RamCFG_300_R.B1 = (ushort)((CGlobalVar.CacheData[3] << 8) | CGlobalVar.CacheData[2]);
            CGlobalVar.RamCFG_300_R.B2 = (ushort)((CGlobalVar.CacheData[5] << 8) | CGlobalVar.CacheData[4]);

            Thread.Sleep(60);
            m_progressBar_Main.Value = 45;

            // Entries 0 and 1 of this block, which hold Temp_SE and its zero byte, are not copied.
            // RamCFG_300_R.Temp_SE is set only by the configuration read.
            if (!SendCmdReadEEPZone(uiAddrMain, 40))
            {
                MessageBox.Show("写指令失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            CGlobalVar.RamCFG_300_R.PLowNom = (ushort)((CGlobalVar.CacheData[3] << 8) | CGlobalVar.CacheData[2]);
            CGlobalVar.RamCFG_300_R.PHighNom = (ushort)((CGlobalVar.CacheData[5] << 8) | CGlobalVar.CacheData[4]);
            CGlobalVar.RamCFG_300_R.PLowClam = (ushort)((CGlobalVar.CacheData[7] << 8) | CGlobalVar.CacheData[6]);

            Thread.Sleep(60);
            m_progressBar_Main.Value = 55;

            if (!SendCmdReadEEPZone(uiAddrMain, 48))
            {
                MessageBox.Show("写指令失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            CGlobalVar.RamCFG_300_R.PHighClam = (ushort)((CGlobalVar.CacheData[1] << 8) | CGlobalVar.CacheData[0]);
            CGlobalVar.RamCFG_300_R.PadcGain = (ushort)((CGlobalVar.CacheData[3] << 8) | CGlobalVar.CacheData[2]);
            CGlobalVar.RamCFG_300_R.PadcOfst = (ushort)((CGlobalVar.CacheData[5] << 8) | CGlobalVar.CacheData[4]);
            CGlobalVar.RamCFG_300_R.h3 = (ushort)((CGlobalVar.CacheData[7] << 8) | CGlobalVar.CacheData[6]);

            Thread.Sleep(60);
            m_progressBar_Main.Value = 65;

            if (!SendCmdReadEEPZone(uiAddrMain, 56))
            {
                MessageBox.Show("写指令失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            CGlobalVar.RamCFG_300_R.g3 = (ushort)((CGlobalVar.CacheData[1] << 8) | CGlobalVar.CacheData[0]);
            CGlobalVar.RamCFG_300_R.n3 = (ushort)((CGlobalVar.CacheData[3] << 8) | CGlobalVar.CacheData[2]);
            CGlobalVar.RamCFG_300_R.m0 = (ushort)((CGlobalVar.CacheData[5] << 8) | CGlobalVar.CacheData[4]);
            CGlobalVar.RamCFG_300_R.m1 = (ushort)((CGlobalVar.CacheData[7] << 8) | CGlobalVar.CacheData[6]);

            Thread.Sleep(60);
            m_progressBar_Main.Value = 75;

            if (!SendCmdReadEEPZone(uiAddrMain, 64))
            {
                MessageBox.Show("写指令失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            CGlobalVar.RamCFG_300_R.m2 = (ushort)((CGlobalVar.CacheData[1] << 8) | CGlobalVar.CacheData[0]);
            CGlobalVar.RamCFG_300_R.m3 = (ushort)((CGlobalVar.CacheData[3] << 8) | CGlobalVar.CacheData[2]);
            // The last four entries of this block map one-to-one onto single fields, matching how
            // the calibration write stored them whole.
            CGlobalVar.RamCFG_300_R.Diag_stus = Convert.ToUInt16(CGlobalVar.CacheData[4]);
            CGlobalVar.RamCFG_300_R.EEPLock = Convert.ToUInt16(CGlobalVar.CacheData[5]);
            CGlobalVar.RamCFG_300_R.AFEDiag_CFG = Convert.ToUInt16(CGlobalVar.CacheData[6]);
            CGlobalVar.RamCFG_300_R.AFEDiag_MSK = Convert.ToUInt16(CGlobalVar.CacheData[7]);

            Thread.Sleep(60);
            m_progressBar_Main.Value = 85;

            if (!SendCmdReadEEPZone(uiAddrMain, 72))
            {
                MessageBox.Show("写指令失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            CGlobalVar.RamCFG_300_R.Fault1_CFG = (ushort)((CGlobalVar.CacheData[1] << 8) | CGlobalVar.CacheData[0]);
            CGlobalVar.RamCFG_300_R.Fault2_CFG = (ushort)((CGlobalVar.CacheData[3] << 8) | CGlobalVar.CacheData[2]);
            CGlobalVar.RamCFG_300_R.TadcGain = (ushort)((CGlobalVar.CacheData[5] << 8) | CGlobalVar.CacheData[4]);
            CGlobalVar.RamCFG_300_R.TadcOfst = (ushort)((CGlobalVar.CacheData[7] << 8) | CGlobalVar.CacheData[6]);

            // Runs only after all nine blocks have been read, so a partial read never reaches the
            // display.
            RefreshReadEEPZone();
            m_progressBar_Main.Value = 100;
            MessageBox.Show("读出成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
