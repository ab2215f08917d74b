/*
 * Moves the pressure chip's configuration between the device's EEPROM and two shared in-memory
 * images: CGlobalVar.RamCFG_300_R holds the last values read, and CGlobalVar.RamCFG_300_W holds
 * the values to write. The two copy buttons move parts of the read image into the write image and
 * redraw the form, so values read back can be edited and written again. Write-all and read-all
 * first check the serial port and get the device address from ReadAddrMainCal. They then open OWI
 * if the status box says it is closed, and step through ten 8-byte EEPROM zones with a 60 ms pause
 * between commands. CGlobalVar.CacheData is the one buffer for every transfer, and the write and
 * read byte layouts mirror each other, so a field moved in one handler must be moved in the other.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO.Ports;

namespace D03
{
    /// <summary>
    /// I2C接口芯片，压力信号处理芯片
    /// </summary>
    public partial class FormMain300 : Form
    {       
   

        /// <summary>
        /// “读出寄存器值到输入框”按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_button_CfgRtoW_Click(object sender, EventArgs e)
        {
            //如果没有读取过寄存器配置文件
            if (m_Cmb_DACOutMode_R.Text.Trim() == "")
            {
                // An empty read-side DAC output mode box is the test for no read having happened
                // yet; in that case the handler stops before changing anything in the write image.
                MessageBox.Show("请先读出寄存器值！","提示",MessageBoxButtons.OK,MessageBoxIcon.Asterisk );
                return;
            }
         
            //将MCU配置
            int i;
            // Copies indexes 22 through 30 of the read image into the write image through the
            // RamCFG_300 indexer. The EEPROM button copies 0 to 21 and 30 to the end, so together
            // the two buttons cover every index, and both copy index 30.
            for (i = 22; i < 31; i++)
            {
                CGlobalVar.RamCFG_300_W[i] = CGlobalVar.RamCFG_300_R[i];
            }
            //更新界面状态
            RefreshFormMain();
        }


        /// <summary>
        /// “读出EEPROM到输入框”
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_button_EEPRtoW_Click(object sender, EventArgs e)
        {
            //如果没有读取过寄存器配置文件
            if (m_Edit_NomPressMin_R.Text.Trim() == "")
            {
                // Here a blank read-side nominal pressure minimum box is the test for no read yet,
                // a different box from the one the MCU button checks; on that case nothing in the
                // write image changes.
                MessageBox.Show("请先读出寄存器值！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            int i;
            // Copies indexes 0 to 21 here and 30 up to tagLength minus one below, leaving 22 to 29
            // to the MCU configuration button.
            for (i = 0; i < 22; i++)
            {
                CGlobalVar.RamCFG_300_W[i] = CGlobalVar.RamCFG_300_R[i];
            }
            // tagLength bounds this loop, so entries added at the end of the configuration image
            // are copied without changing this handler; with tagLength at 30 or less the loop does
            // nothing.
            for (i = 30; i < CGlobalVar.RamCFG_300_W.tagLength; i++)
            {
                CGlobalVar.RamCFG_300_W[i] = CGlobalVar.RamCFG_300_R[i];
            }
            // 更新界面状态
            RefreshFormMain();
        }


        /// <summary>
        /// “全部写”按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_button_WriteAll_Click(object sender, EventArgs e)
        {
            
            // Every EEPROM command goes through this serial port, so the whole sequence is refused
            // before anything is sent when the port is closed.
            if (!CGlobalVar.m_SerialComu.m_SerialMain.IsOpen)
            {
                MessageBox.Show("串口尚未打开!", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }            
            //计算校验和
            CGlobalVar.CalcuCHKS();
            //地址
            ushort byAddr;
            // If ReadAddrMainCal reports failure, the handler returns with no message of its own
            // and nothing has been sent yet. CalcuCHKS above runs before any packing, so whatever
            // it updates in the write image is taken into the zones built below.
            if (!ReadAddrMainCal(out byAddr))
                return;
            //写入EEPROM          
            m_progressBar_Main.Value = 0;
            //打开OWI通讯
            if (m_Edit_OWIState.Text == "OWI关闭")
            {
                // OWI is activated only when the status box reads closed; any other text is taken
                // as already open, and no activation command is sent. On success, both the main
                // and calibration status boxes switch to open in green so the two views agree.
                if (!SendCmdActiveOWI(byAddr))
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
            //停60mS
            System.Threading.Thread.Sleep(60);

            // Progress rises by ten per zone, then to 95 before the last zone and 100 at the end;
            // on any failure the bar stays at the last value reached. Each 60 ms pause runs on the
            // UI thread, so the form does not repaint or take input until the whole sequence
            // returns.
            m_progressBar_Main.Value = 10;
            //写EEPROM   0x00-0x07
            CGlobalVar.CacheData[0] = Convert.ToUInt16(CGlobalVar.RamCFG_300_W.h0 & 0xFF);
            // Each 16-bit field is split low byte first: h0 = 0x1234 gives CacheData[0] = 0x34 and
            // CacheData[1] = 0x12. The read handler rebuilds it as (high << 8) | low, so the order
            // must stay the same on both sides.
            CGlobalVar.CacheData[1] = Convert.ToUInt16(CGlobalVar.RamCFG_300_W.h0 >> 8);
            CGlobalVar.CacheData[2] = Convert.ToUInt16(CGlobalVar.RamCFG_300_W.g0 & 0xFF);
            CGlobalVar.CacheData[3] = Convert.ToUInt16(CGlobalVar.RamCFG_300_W.g0 >> 8);
            CGlobalVar.CacheData[4] = Convert.ToUInt16(CGlobalVar.RamCFG_300_W.n0 & 0xFF);
            CGlobalVar.CacheData[5] = Convert.ToUInt16(CGlobalVar.RamCFG_300_W.n0 >> 8);
            CGlobalVar.CacheData[6] = Convert.ToUInt16(CGlobalVar.RamCFG_300_W.h1 & 0xFF);
            CGlobalVar.CacheData[7] = Convert.ToUInt16(CGlobalVar.RamCFG_300_W.h1 >> 8);
            // The second argument is a zone index, not a byte address: zone n covers n*8 to n*8+7,
            // so zone 5 is 0x28-0x2F. The read handler passes the byte address itself instead. A
            // failure returns at once, leaving earlier zones already written on the device.
            if (!SendCmdWriteEEPZone(byAddr, 0, CGlobalVar.CacheData))
            {
                MessageBox.Show("写指令失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            //停60mS
            System.Threading.Thread.Sleep(60);

            m_progressBar_Main.Value = 20;
            //写EEPROM   0x08-0x0F       
            CGlobalVar.CacheData[0] = Convert.ToUInt16(CGlobalVar.RamCFG_300_W.g1 & 0xFF);
            // All eight slots of CacheData are refilled before each send because the same buffer
            // serves every zone; a slot left unset would carry the previous zone's byte.
            CGlobalVar.CacheData[1] = Convert.ToUInt16(CGlobalVar.RamCFG_300_W.g1 >> 8);
            CGlobalVar.CacheData[2] = Convert.ToUInt16(CGlobalVar.RamCFG_300_W.n1 & 0xFF);
            CGlobalVar.CacheData[3] = Convert.ToUInt16(CGlobalVar.RamCFG_300_W.n1 >> 8);
            CGlobalVar.CacheData[4] = Convert.ToUInt16(CGlobalVar.RamCFG_300_W.h2 & 0xFF);
            CGlobalVar.CacheData[5] = Convert.ToUInt16(CGlobalVar.RamCFG_300_W.h2 >> 8);
            CGlobalVar.CacheData[6] = Convert.ToUInt16(CGlobalVar.RamCFG_300_W.g2 & 0xFF);
            CGlobalVar.CacheData[7] = Convert.ToUInt16(CGlobalVar.RamCFG_300_W.g2 >> 8);
            if (!SendCmdWriteEEPZone(byAddr, 1, CGlobalVar.CacheData))
            {
                MessageBox.Show("写指令失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            //停60mS
            System.Threading.Thread.Sleep(60);

            m_progressBar_Main.Value = 30;
            //写EEPROM   0x10-0x17
            CGlobalVar.CacheData[0] = Convert.ToUInt16(CGlobalVar.RamCFG_300_W.n2 & 0xFF);
            CGlobalVar.CacheData[1] = Convert.ToUInt16(CGlobalVar.RamCFG_300_W.n2 >> 8);
            CGlobalVar.CacheData[2] = Convert.ToUInt16(CGlobalVar.RamCFG_300_W.A0 & 0xFF);
            CGlobalVar.CacheData[3] = Convert.ToUInt16(CGlobalVar.RamCFG_300_W.A0 >> 8);
            CGlobalVar.CacheData[4] = Convert.ToUInt16(CGlobalVar.RamCFG_300_W.A1 & 0xFF);
            CGlobalVar.CacheData[5] = Convert.ToUInt16(CGlobalVar.RamCFG_300_W.A1 >> 8);
            CGlobalVar.CacheData[6] = Convert.ToUInt16(CGlobalVar.RamCFG_300_W.A2 & 0xFF);
            CGlobalVar.CacheData[7] = Convert.ToUInt16(CGlobalVar.RamCFG_300_W.A2 >> 8);

            // Zone 2 (0x10-0x17) carries n2 followed by A0, A1 and A2; B0 to B2 follow in zone 3.
            if (!SendCmdWriteEEPZone(byAddr, 2, CGlobalVar.CacheData))
            {
                MessageBox.Show("写指令失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // 停60mS
            System.Threading.Thread.Sleep(60);

            m_progressBar_Main.Value = 40;
            //写EEPROM   0x18-0x1F,
            CGlobalVar.CacheData[0] = Convert.ToUInt16(CGlobalVar.RamCFG_300_W.B0 & 0xFF);
            CGlobalVar.CacheData[1] = Convert.ToUInt16(CGlobalVar.RamCFG_300_W.B0 >> 8);
            CGlobalVar.CacheData[2] = Convert.ToUInt16(CGlobalVar.RamCFG_300_W.B1 & 0xFF);
            CGlobalVar.CacheData[3] = Convert.ToUInt16(CGlobalVar.RamCFG_300_W.B1 >> 8);
            CGlobalVar.CacheData[4] = Convert.ToUInt16(CGlobalVar.RamCFG_300_W.B2 & 0xFF);
            CGlobalVar.CacheData[5] = Convert.ToUInt16(CGlobalVar.RamCFG_300_W.B2 >> 8);
            // Only three 16-bit fields fit in this zone, so its last two bytes, 0x1E and 0x1F, are
            // written as zero.
            CGlobalVar.CacheData[6] = 0;
            CGlobalVar.CacheData[7] = 0;

            if (!SendCmdWriteEEPZone(byAddr, 3, CGlobalVar.CacheData))
            {
                MessageBox.Show("写指令失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }


            // 停60mS
            System.Threading.Thread.Sleep(60);

            m_progressBar_Main.Value = 50;
            //写EEPROM   0x20-0x27,
            CGlobalVar.CacheData[0] = CGlobalVar.RamCFG_300_W.DAC_CFG;
            CGlobalVar.CacheData[1] = CGlobalVar.RamCFG_300_W.OpStage_CTL;
            CGlobalVar.CacheData[2] = CGlobalVar.RamCFG_300_W.BRDG_CTL;
            CGlobalVar.CacheData[3] = CGlobalVar.RamCFG_300_W.PGain_Slct;
            CGlobalVar.CacheData[4] = CGlobalVar.RamCFG_300_W.TGain_Slct;
            CGlobalVar.CacheData[5] = CGlobalVar.RamCFG_300_W.ITemp_CTL;
            // Byte 0x26 is written as zero and Gate_CTL goes to the last byte, 0x27; the read
            // handler skips slot 6 to match.
            CGlobalVar.CacheData[6] = 0;
            CGlobalVar.CacheData[7] = CGlobalVar.RamCFG_300_W.Gate_CTL;
            if (!SendCmdWriteEEPZone(byAddr, 4, CGlobalVar.CacheData))
            {
                MessageBox.Show("写指令失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }


            // 停60mS
            System.Threading.Thread.Sleep(60);

            m_progressBar_Main.Value = 60;
            //写EEPROM   0x28-0x2F,
            CGlobalVar.CacheData[0] = Convert.ToByte(CGlobalVar.RamCFG_300_W.Temp_SE & 0xFF);
            CGlobalVar.CacheData[1] = 0;
            CGlobalVar.CacheData[2] = Convert.ToUInt16(CGlobalVar.RamCFG_300_W.PLowNom & 0xFF);
            CGlobalVar.CacheData[3] = Convert.ToUInt16(CGlobalVar.RamCFG_300_W.PLowNom >> 8);
            CGlobalVar.CacheData[4] = Convert.ToUInt16(CGlobalVar.RamCFG_300_W.PHighNom & 0xFF);
            CGlobalVar.CacheData[5] = Convert.ToUInt16(CGlobalVar.RamCFG_300_W.PHighNom >> 8);
            CGlobalVar.CacheData[6] = Convert.ToUInt16(CGlobalVar.RamCFG_300_W.PLowClam & 0xFF);
            CGlobalVar.CacheData[7] = Convert.ToUInt16(CGlobalVar.RamCFG_300_W.PLowClam >> 8);
            if (!SendCmdWriteEEPZone(byAddr, 5, CGlobalVar.CacheData))
            {
                MessageBox.Show("写指令失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

          
            // From this zone on, the progress value is set before the pause instead of after it; a
            // pause still separates each pair of commands.
            m_progressBar_Main.Value = 70;
            //停60mS
            System.Threading.Thread.Sleep(60);
            //写EEPROM   0x30-0x37,
            CGlobalVar.CacheData[0] = Convert.ToUInt16(CGlobalVar.RamCFG_300_W.PHighClam & 0xFF);
            CGlobalVar.CacheData[1] = Convert.ToUInt16(CGlobalVar.RamCFG_300_W.PHighClam >> 8);
            CGlobalVar.CacheData[2] = Convert.ToUInt16(CGlobalVar.RamCFG_300_W.PadcGain & 0xFF);
            CGlobalVar.CacheData[3] = Convert.ToUInt16(CGlobalVar.RamCFG_300_W.PadcGain >> 8);
            CGlobalVar.CacheData[4] = Convert.ToUInt16(CGlobalVar.RamCFG_300_W.PadcOfst & 0xFF);
            CGlobalVar.CacheData[5] = Convert.ToUInt16(CGlobalVar.RamCFG_300_W.PadcOfst >> 8);
            CGlobalVar.CacheData[6] = Convert.ToUInt16(CGlobalVar.RamCFG_300_W.h3 & 0xFF);
            CGlobalVar.CacheData[7] = Convert.ToUInt16(CGlobalVar.RamCFG_300_W.h3 >> 8);
            // h3 sits at the end of zone 6 (0x36-0x37), apart from h0 to h2, and g3 and n3 open
            // the next zone; read-all uses the same split.
            if (!SendCmdWriteEEPZone(byAddr, 6, CGlobalVar.CacheData))
            {
                MessageBox.Show("写指令失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            m_progressBar_Main.Value = 80;
            //停60mS
            System.Threading.Thread.Sleep(60);
            //写EEPROM   0x38-0x3F,
            CGlobalVar.CacheData[0] = Convert.ToUInt16(CGlobalVar.RamCFG_300_W.g3 & 0xFF);
            CGlobalVar.CacheData[1] = Convert.ToUInt16(CGlobalVar.RamCFG_300_W.g3 >> 8);
            CGlobalVar.CacheData[2] = Convert.ToUInt16(CGlobalVar.RamCFG_300_W.n3 & 0xFF);
            CGlobalVar.CacheData[3] = Convert.ToUInt16(CGlobalVar.RamCFG_300_W.n3 >> 8);
            CGlobalVar.CacheData[4] = Convert.ToUInt16(CGlobalVar.RamCFG_300_W.m0 & 0xFF);
            CGlobalVar.CacheData[5] = Convert.ToUInt16(CGlobalVar.RamCFG_300_W.m0 >> 8);
            CGlobalVar.CacheData[6] = Convert.ToUInt16(CGlobalVar.RamCFG_300_W.m1 & 0xFF);
            CGlobalVar.CacheData[7] = Convert.ToUInt16(CGlobalVar.RamCFG_300_W.m1 >> 8);
            if (!SendCmdWriteEEPZone(byAddr, 7, CGlobalVar.CacheData))
            {
                MessageBox.Show("写指令失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            m_progressBar_Main.Value = 90;
            //停60mS
            System.Threading.Thread.Sleep(60);
            //写EEPROM   0x40-0x47,
            CGlobalVar.CacheData[0] = Convert.ToUInt16(CGlobalVar.RamCFG_300_W.m2 & 0xFF);
            CGlobalVar.CacheData[1] = Convert.ToUInt16(CGlobalVar.RamCFG_300_W.m2 >> 8);
            CGlobalVar.CacheData[2] = Convert.ToUInt16(CGlobalVar.RamCFG_300_W.m3 & 0xFF);
            CGlobalVar.CacheData[3] = Convert.ToUInt16(CGlobalVar.RamCFG_300_W.m3 >> 8);
            // The four one-byte fields fill 0x44-0x47 directly after the two 16-bit values m2 and
            // m3.
            CGlobalVar.CacheData[4] = CGlobalVar.RamCFG_300_W.Diag_stus;
            CGlobalVar.CacheData[5] = CGlobalVar.RamCFG_300_W.EEPLock;
            CGlobalVar.CacheData[6] = CGlobalVar.RamCFG_300_W.AFEDiag_CFG;
            CGlobalVar.CacheData[7] = CGlobalVar.RamCFG_300_W.AFEDiag_MSK;


            if (!SendCmdWriteEEPZone(byAddr, 8, CGlobalVar.CacheData))
            {
                MessageBox.Show("写指令失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            m_progressBar_Main.Value = 95;
            //停60mS
            System.Threading.Thread.Sleep(60);
            //写EEPROM   0x48-0x4F
            CGlobalVar.CacheData[0] = Convert.ToUInt16(CGlobalVar.RamCFG_300_W.Fault1_CFG & 0xFF);
            CGlobalVar.CacheData[1] = Convert.ToUInt16(CGlobalVar.RamCFG_300_W.Fault1_CFG >> 8);
            CGlobalVar.CacheData[2] = Convert.ToUInt16(CGlobalVar.RamCFG_300_W.Fault2_CFG & 0xFF);
            CGlobalVar.CacheData[3] = Convert.ToUInt16(CGlobalVar.RamCFG_300_W.Fault2_CFG >> 8);
            CGlobalVar.CacheData[4] = Convert.ToUInt16(CGlobalVar.RamCFG_300_W.TadcGain & 0xFF);
            CGlobalVar.CacheData[5] = Convert.ToUInt16(CGlobalVar.RamCFG_300_W.TadcGain >> 8);
            CGlobalVar.CacheData[6] = Convert.ToUInt16(CGlobalVar.RamCFG_300_W.TadcOfst & 0xFF);
            CGlobalVar.CacheData[7] = Convert.ToUInt16(CGlobalVar.RamCFG_300_W.TadcOfst >> 8);


            // Zone 9 (0x48-0x4F) is the last one written.
            if (!SendCmdWriteEEPZone(byAddr, 9, CGlobalVar.CacheData))
            {
                MessageBox.Show("写指令失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // Reaching 100 means all ten sends reported success.
            m_progressBar_Main.Value = 100;
            

            MessageBox.Show("写入成功！","提示",MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
        }


        /// <summary>
        /// “全部读”按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_button_ReadAll_Click(object sender, EventArgs e)
        {
            // As in the write path, nothing is sent unless the serial port is open, and the
            // address and OWI steps below match those of write-all.
            if (!CGlobalVar.m_SerialComu.m_SerialMain.IsOpen)
            {
                MessageBox.Show("串口尚未打开!", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }           
            //地址
            ushort byAddr;
            if (!ReadAddrMainCal(out byAddr))
                return;
            m_progressBar_Main.Value = 0;
            //打开OWI通讯
            if (m_Edit_OWIState.Text == "OWI关闭")
            {
                if (!SendCmdActiveOWI(byAddr))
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
            //停60mS
            System.Threading.Thread.Sleep(60);
            
            m_progressBar_Main.Value = 10;

            //读EEPROM   0x00-0x07
            if (!SendCmdReadEEPZone(byAddr, 0x00))
            {
                MessageBox.Show("写指令失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // Each read is followed at once by taking its fields out of CacheData, since the next
            // zone's bytes reuse the same buffer. Bytes are joined high first: CacheData[1] = 0x12
            // and CacheData[0] = 0x34 give h0 = 0x1234. Convert.ToUInt16 throws past 65535, which
            // cannot happen while each slot holds no more than 0xFF.
            CGlobalVar.RamCFG_300_R.h0 = Convert.ToUInt16((CGlobalVar.CacheData[1] << 8) | CGlobalVar.CacheData[0]);
            CGlobalVar.RamCFG_300_R.g0 = Convert.ToUInt16((CGlobalVar.CacheData[3] << 8) | CGlobalVar.CacheData[2]);
            CGlobalVar.RamCFG_300_R.n0 = Convert.ToUInt16((CGlobalVar.CacheData[5] << 8) | CGlobalVar.CacheData[4]);
            CGlobalVar.RamCFG_300_R.h1 = Convert.ToUInt16((CGlobalVar.CacheData[7] << 8) | CGlobalVar.CacheData[6]);

            //停60mS
            System.Threading.Thread.Sleep(60);

            m_progressBar_Main.Value = 20;
            //读EEPROM    0x08-0x0F
            if (!SendCmdReadEEPZone(byAddr, 0x08))
            {
                MessageBox.Show("写指令失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            CGlobalVar.RamCFG_300_R.g1 = Convert.ToUInt16((CGlobalVar.CacheData[1] << 8) | CGlobalVar.CacheData[0]);
            CGlobalVar.RamCFG_300_R.n1 = Convert.ToUInt16((CGlobalVar.CacheData[3] << 8) | CGlobalVar.CacheData[2]);
            CGlobalVar.RamCFG_300_R.h2 = Convert.ToUInt16((CGlobalVar.CacheData[5] << 8) | CGlobalVar.CacheData[4]);
            CGlobalVar.RamCFG_300_R.g2 = Convert.ToUInt16((CGlobalVar.CacheData[7] << 8) | CGlobalVar.CacheData[6]);

            //停60mS
            System.Threading.Thread.Sleep(60);

            m_progressBar_Main.Value = 30;
            //读EEPROM   0x10-0x17
            if (!SendCmdReadEEPZone(byAddr, 0x10))
            {
                MessageBox.Show("写指令失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            CGlobalVar.RamCFG_300_R.n2 = Convert.ToUInt16((CGlobalVar.CacheData[1] << 8) | CGlobalVar.CacheData[0]);
            CGlobalVar.RamCFG_300_R.A0 = Convert.ToUInt16((CGlobalVar.CacheData[3] << 8) | CGlobalVar.CacheData[2]);
            CGlobalVar.RamCFG_300_R.A1 = Convert.ToUInt16((CGlobalVar.CacheData[5] << 8) | CGlobalVar.CacheData[4]);
            CGlobalVar.RamCFG_300_R.A2 = Convert.ToUInt16((CGlobalVar.CacheData[7] << 8) | CGlobalVar.CacheData[6]);

            //停60mS
            System.Threading.Thread.Sleep(60);

            m_progressBar_Main.Value = 40;
            //读EEPROM  0x18-0x1F
            if (!SendCmdReadEEPZone(byAddr, 0x18))
            {
                MessageBox.Show("写指令失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // Only three fields are read from this zone; bytes 0x1E and 0x1F, written as zero, are
            // ignored.
            CGlobalVar.RamCFG_300_R.B0 = Convert.ToUInt16((CGlobalVar.CacheData[1] << 8) | CGlobalVar.CacheData[0]);
            CGlobalVar.RamCFG_300_R.B1 = Convert.ToUInt16((CGlobalVar.CacheData[3] << 8) | CGlobalVar.CacheData[2]);
            CGlobalVar.RamCFG_300_R.B2 = Convert.ToUInt16((CGlobalVar.CacheData[5] << 8) | CGlobalVar.CacheData[4]);

            //停60mS
            System.Threading.Thread.Sleep(60);

            m_progressBar_Main.Value = 50;
            //读EEPROM  0x20-0x27
            if (!SendCmdReadEEPZone(byAddr, 0x20))
            {
                MessageBox.Show("写指令失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // One-byte fields are copied straight across. Slot 6 (0x26) is not read, matching the
            // zero written there, and Gate_CTL comes from slot 7.
            CGlobalVar.RamCFG_300_R.DAC_CFG = CGlobalVar.CacheData[0];
            CGlobalVar.RamCFG_300_R.OpStage_CTL = CGlobalVar.CacheData[1];
            CGlobalVar.RamCFG_300_R.BRDG_CTL = CGlobalVar.CacheData[2];
            CGlobalVar.RamCFG_300_R.PGain_Slct = CGlobalVar.CacheData[3];
            CGlobalVar.RamCFG_300_R.TGain_Slct = CGlobalVar.CacheData[4];
            CGlobalVar.RamCFG_300_R.ITemp_CTL = CGlobalVar.CacheData[5];
            CGlobalVar.RamCFG_300_R.Gate_CTL = CGlobalVar.CacheData[7];

            //停60mS
            System.Threading.Thread.Sleep(60);

            m_progressBar_Main.Value = 60;
            //读EEPROM  0x28-0x2F
            if (!SendCmdReadEEPZone(byAddr, 0x28))
            {
                MessageBox.Show("写指令失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // Temp_SE is rebuilt from byte 0x28 alone and 0x29 is ignored, mirroring the write,
            // which stores only the low byte.
            CGlobalVar.RamCFG_300_R.Temp_SE = Convert.ToUInt16(CGlobalVar.CacheData[0]);
            CGlobalVar.RamCFG_300_R.PLowNom = Convert.ToUInt16((CGlobalVar.CacheData[3] << 8) | CGlobalVar.CacheData[2]);
            CGlobalVar.RamCFG_300_R.PHighNom = Convert.ToUInt16((CGlobalVar.CacheData[5] << 8) | CGlobalVar.CacheData[4]);
            CGlobalVar.RamCFG_300_R.PLowClam = Convert.ToUInt16((CGlobalVar.CacheData[7] << 8) | CGlobalVar.CacheData[6]);

            //停60mS
            System.Threading.Thread.Sleep(60);

            m_progressBar_Main.Value = 70;
            //读EEPROM  0x30-0x37
            if (!SendCmdReadEEPZone(byAddr, 0x30))
            {
                MessageBox.Show("写指令失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            CGlobalVar.RamCFG_300_R.PHighClam = Convert.ToUInt16((CGlobalVar.CacheData[1] << 8) | CGlobalVar.CacheData[0]);
            CGlobalVar.RamCFG_300_R.PadcGain = Convert.ToUInt16((CGlobalVar.CacheData[3] << 8) | CGlobalVar.CacheData[2]);
            CGlobalVar.RamCFG_300_R.PadcOfst = Convert.ToUInt16((CGlobalVar.CacheData[5] << 8) | CGlobalVar.CacheData[4]);
            CGlobalVar.RamCFG_300_R.h3 = Convert.ToUInt16((CGlobalVar.CacheData[7] << 8) | CGlobalVar.CacheData[6]);

            //停60mS
            System.Threading.Thread.Sleep(60);

            m_progressBar_Main.Value = 80;
            //读EEPROM   0x38-0x3F
            if (!SendCmdReadEEPZone(byAddr, 0x38))
            {
                MessageBox.Show("写指令失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            CGlobalVar.RamCFG_300_R.g3 = Convert.ToUInt16((CGlobalVar.CacheData[1] << 8) | CGlobalVar.CacheData[0]);
            CGlobalVar.RamCFG_300_R.n3 = Convert.ToUInt16((CGlobalVar.CacheData[3] << 8) | CGlobalVar.CacheData[2]);
            CGlobalVar.RamCFG_300_R.m0 = Convert.ToUInt16((CGlobalVar.CacheData[5] << 8) | CGlobalVar.CacheData[4]);
            CGlobalVar.RamCFG_300_R.m1 = Convert.ToUInt16((CGlobalVar.CacheData[7] << 8) | CGlobalVar.CacheData[6]);

            //停60mS
            System.Threading.Thread.Sleep(60);

            m_progressBar_Main.Value = 90;
            //读EEPROM    0x40-0x47
            if (!SendCmdReadEEPZone(byAddr, 0x40))
            {
                MessageBox.Show("写指令失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            CGlobalVar.RamCFG_300_R.m2 = Convert.ToUInt16((CGlobalVar.CacheData[1] << 8) | CGlobalVar.CacheData[0]);
            CGlobalVar.RamCFG_300_R.m3 = Convert.ToUInt16((CGlobalVar.CacheData[3] << 8) | CGlobalVar.CacheData[2]);
            // These four single-byte fields come from slots 4 to 7 and are widened to 16 bits
            // without shifting.
            CGlobalVar.RamCFG_300_R.Diag_stus = Convert.ToUInt16(CGlobalVar.CacheData[4]);
            CGlobalVar.RamCFG_300_R.EEPLock = Convert.ToUInt16(CGlobalVar.CacheData[5]);
            CGlobalVar.RamCFG_300_R.AFEDiag_CFG = Convert.ToUInt16(CGlobalVar.CacheData[6]);
            CGlobalVar.RamCFG_300_R.AFEDiag_MSK = Convert.ToUInt16(CGlobalVar.CacheData[7]);

            //停60mS
            System.Threading.Thread.Sleep(60);

            m_progressBar_Main.Value = 95;
            //读EEPROM   0x48-0x4F
            if (!SendCmdReadEEPZone(byAddr, 0x48))
            {
                MessageBox.Show("写指令失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // This is the last zone (0x48-0x4F); after it, every field that write-all sends has
            // been read back into RamCFG_300_R.
            CGlobalVar.RamCFG_300_R.Fault1_CFG = Convert.ToUInt16((CGlobalVar.CacheData[1] << 8) | CGlobalVar.CacheData[0]);
            CGlobalVar.RamCFG_300_R.Fault2_CFG = Convert.ToUInt16((CGlobalVar.CacheData[3] << 8) | CGlobalVar.CacheData[2]);
            CGlobalVar.RamCFG_300_R.TadcGain = Convert.ToUInt16((CGlobalVar.CacheData[5] << 8) | CGlobalVar.CacheData[4]);
            CGlobalVar.RamCFG_300_R.TadcOfst = Convert.ToUInt16((CGlobalVar.CacheData[7] << 8) | CGlobalVar.CacheData[6]);


            //刷新MCU配置界面
            RefreshReadCfgZone();
            //刷新EEPROM界面
            RefreshReadEEPZone();
            

            // The read image is shown in both the MCU configuration and EEPROM sections before the
            // bar reaches 100 and the success message appears. If any zone fails earlier, neither
            // refresh runs and RamCFG_300_R keeps a mix of new and old values.
            m_progressBar_Main.Value = 100;
            MessageBox.Show("读出成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
    }
}
