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
    /// Records the T1/P2 point. For every checked module, four ADC readings are averaged into field
    /// 1 of column 6. The first checked module's output is then taken through FrmSample, and the
    /// other checked modules are read over the bus into field 1 of column 4. The button turns green
    /// only if every step succeeds.
    /// </summary>
    private void m_button_SamT1P2_Click(object sender, EventArgs e)
    {
      // Pumps messages until ListeningTh clears, so this sequence never starts while that flag is
      // set, and the UI stays responsive meanwhile.
      while (this.ListeningTh)
      {
        Application.DoEvents();
      }
      int nAdcAverage = 0;
      // Convert.ToInt32 throws on non-numeric text. The list view must hold at least nSysNum
      // items, or the indexing below throws.
      int nSysNum = Convert.ToInt32(this.m_cmb_SysNum.Text.Trim());
      this.m_progressBar_Main.Value = 0;
      if (!CGlobalVar.m_SerialComu.m_SerialMain.IsOpen)
      {
        MessageBox.Show("串口尚未打开!", "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
      }
      else
      {
        // The OWI state is read back from the label text, so this literal must match what the
        // other handlers write.
        if (this.m_Edit_OWIState_Cal.Text == "OWI关闭")
        {
          if (MessageBox.Show("OWI通信尚未激活，是否重新激活", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) == DialogResult.Cancel)
            return;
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
        int index = 0;
        // This only checks that at least one module is ticked. The search is repeated after the
        // ADC pass.
        while (index < nSysNum && !this.m_listView_main.Items[index].Checked)
          ++index;
        if (index >= nSysNum)
        {
          MessageBox.Show("未发现连接模块！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }
        else if (this.m_listView_main.Items[index].SubItems[2].Text == "")
        {
          MessageBox.Show("模块尚未初始化！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
        else
        {
          // The prompt shows the set point. Cancel returns before anything is sent.
          string strTemp = "温度：" + this.m_strAddT1 + this.m_strAddTUnit + ";  压力：" + this.m_strAddP2 + this.m_strAddPUnit + "!";
          if (MessageBox.Show(strTemp, "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) == DialogResult.Cancel)
            return;
          int i = 0;
          while (i < nSysNum)
          {
            if (this.m_listView_main.Items[i].Checked)
            {
              int j = 0;
              // Each module gets four readings, which fill AdcDataArry for ComputeAverageAdc. A
              // failed write or read unticks the module and breaks out with j < 4, so its column 6
              // is left as it was.
              while (j < 4)
              {
                CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
                CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = (byte) (i + 1);
                // i + 1 >> 8 parses as (i + 1) >> 8 because + binds tighter. A module's address is
                // its index + 1, split into bytes: index 299 gives address 300, so AddrL 0x2C and
                // AddrH 0x01.
                CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = (byte) (i + 1 >> 8);
                CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = (byte)CMDCODE_TYPE.READ_ZONE;
                CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 3;
                CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x22);
                CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x20);
                CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x02);
                if (!CGlobalVar.m_SerialComu.WriteCmd())
                {
                  this.m_listView_main.Items[i].Checked = false;
                  break;
                }
                // Gives the module time to reply before ReadCmd.
                Thread.Sleep(60);
                if (!CGlobalVar.m_SerialComu.ReadCmd())
                {
                  this.m_listView_main.Items[i].Checked = false;
                  break;
                }
                // The reply is little-endian: data[0]=0x34 and data[1]=0x12 give 0x1234 = 4660.
                // The short cast turns 0x8000 and above negative, so 0xFFFF becomes -1.
                this.AdcDataArry[j] = (short) (((byte) CGlobalVar.m_SerialComu.m_RecvCmd.m_data[1] << 8) + (byte) CGlobalVar.m_SerialComu.m_RecvCmd.m_data[0]);
                Thread.Sleep(60);
                ++j;
              }
              if (j >= 4)
              {
                nAdcAverage = this.ComputeAverageAdc();
                // Column 6 must hold at least 16 comma-separated fields. The text is rebuilt from
                // fields 0 to 15 only, so any further fields are dropped.
                string[] strArray = this.m_listView_main.Items[i].SubItems[6].Text.Trim().Split(',');
                strArray[1] = string.Format("{0}", nAdcAverage);
                strTemp = strArray[0] + "," + strArray[1] + "," + strArray[2] + "," + strArray[3] + "," + strArray[4] + "," + strArray[5] + "," + strArray[6] + "," + strArray[7] + "," + strArray[8] + "," + strArray[9] + "," + strArray[10] + "," + strArray[11] + "," + strArray[12] + "," + strArray[13] + "," + strArray[14] + "," + strArray[15];
                this.m_listView_main.Items[i].SubItems[6].Text = strTemp.Trim();
              }
            }
            Thread.Sleep(60);
            // Each pass adds 3 only while the bar is below 50, so it tops out at 52 before being
            // set to 60.
            if (this.m_progressBar_Main.Value < 50)
              this.m_progressBar_Main.Value += 3;
            ++i;
          }
          float fOutMax = 0;
          int nFirstIndex = 0;
          // The search is repeated because the ADC pass may have unticked modules that failed to
          // answer.
          while (nFirstIndex < nSysNum && !this.m_listView_main.Items[nFirstIndex].Checked)
            ++nFirstIndex;
          if (nFirstIndex >= nSysNum)
          {
            MessageBox.Show("未发现连接模块！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
          }
          else
          {
            ushort nChannel;
            // Current rows use channel 1 and leave fOutMax at 0, so the fOutMax >= 5 steps below
            // run only for the other module type.
            if (this.m_listView_main.Items[nFirstIndex].SubItems[2].Text == "电流")
            {
              nChannel = 1;
            }
            else
            {
              nChannel = 2;
              if (this.m_cmb_CalMode.Text == "4P-4T" || this.m_cmb_CalMode.Text == "4P-1T")
                fOutMax = Convert.ToSingle(this.m_Edit_OutMax.Text.Trim());
              else
                fOutMax = Convert.ToSingle(this.m_Edit_OutHigh.Text.Trim());
            }
            string[] strArray = this.m_listView_main.Items[nFirstIndex].SubItems[3].Text.Trim().Split(',');
            // Field 5 of column 3 must parse as 0..65535, or Convert.ToUInt16 throws. It is sent
            // low byte first: 1000 goes out as 0xE8, 0x03.
            ushort nValue = Convert.ToUInt16(strArray[5]);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
            // Sent to address 0 rather than to a module address, which starts at 1.
            CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = 0;
            CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = 0;
            CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = 0x11;
            CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 4;
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x21);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x30);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((byte) nValue);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((byte) (nValue >> 8));
            if (!CGlobalVar.m_SerialComu.WriteCmd())
            {
              MessageBox.Show("指令发送失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
              return;
            }
            this.m_progressBar_Main.Value = 60;
            Thread.Sleep(60);
            // Temp_SE is shifted above three low bits, set to 7 here and to 6 when restoring:
            // Temp_SE 2 gives 23 now and 22 afterwards. Only the low byte is sent, so bits of
            // Temp_SE above bit 4 are lost.
            nValue = (ushort) (CGlobalVar.RamCFG_300_W.Temp_SE << 3 | 7);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
            CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = 0;
            CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = 0;
            CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = 0x11;
            CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 3;
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x21);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x67);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((byte) nValue);
            if (!CGlobalVar.m_SerialComu.WriteCmd())
            {
              MessageBox.Show("指令发送失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
              return;
            }
            this.m_progressBar_Main.Value = 70;
            Thread.Sleep(50);
            // This pairs with the 0x15/0x00 write after the reads. A cancelled dialog calls
            // ChangeVddSupply(0) instead.
            if (fOutMax >= 5)
            {
              CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
              CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = 0;
              CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = 0;
              CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = 0x15;
              CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 1;
              CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x01);
              if (!CGlobalVar.m_SerialComu.WriteCmd())
              {
                MessageBox.Show("指令发送失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
              }
            }
            CGlobalVar.FrmSample.m_nAddr = (ushort) (nFirstIndex + 1);
            if (this.m_listView_main.Items[nFirstIndex].SubItems[2].Text == "电流")
            {
              CGlobalVar.FrmSample.m_nChannel = 1;
              CGlobalVar.FrmSample.m_checkBox_HandIn.Checked = this.m_bSamByHand;
              CGlobalVar.FrmSample.m_label_Unit.Text = "mA";
              CGlobalVar.FrmSample.m_label_OutTile.Text = string.Format("{0}号模块输出:", nFirstIndex + 1);
            }
            else
            {
              CGlobalVar.FrmSample.m_nChannel = 2;
              CGlobalVar.FrmSample.m_checkBox_HandIn.Checked = this.m_bSamByHand;
              CGlobalVar.FrmSample.m_label_Unit.Text = "V";
              CGlobalVar.FrmSample.m_label_OutTile.Text = string.Format("{0}号模块输出:", nFirstIndex + 1);
            }
            // m_bSamStart is true only while FrmSample is shown and is cleared on both outcomes.
            this.m_bSamStart = true;
            // In automatic mode the sample form starts reading before it opens. In manual mode the
            // value is typed in.
            if (!this.m_bSamByHand)
              CGlobalVar.FrmSample.StartLook();
            if (CGlobalVar.FrmSample.ShowDialog() == DialogResult.OK)
            {
              this.m_bSamStart = false;
              // The manual/automatic choice is kept only when the dialog ends with OK.
              this.m_bSamByHand = CGlobalVar.FrmSample.m_checkBox_HandIn.Checked;
              strArray = this.m_listView_main.Items[nFirstIndex].SubItems[4].Text.Trim().Split(',');
              // The dialog text is stored as entered, without reformatting.
              strArray[1] = CGlobalVar.FrmSample.m_Edit_LookOut.Text.Trim();
              strTemp = strArray[0] + "," + strArray[1] + "," + strArray[2] + "," + strArray[3] + "," + strArray[4] + "," + strArray[5] + "," + strArray[6] + "," + strArray[7] + "," + strArray[8] + "," + strArray[9] + "," + strArray[10] + "," + strArray[11] + "," + strArray[12] + "," + strArray[13] + "," + strArray[14] + "," + strArray[15];
              this.m_listView_main.Items[nFirstIndex].SubItems[4].Text = strTemp.Trim();
            }
            else
            {
              // On cancel the low bits go back to 6 and the method returns, leaving m_bT1P2_Down
              // unset and the button image unchanged.
              this.m_bSamStart = false;
              Thread.Sleep(60);
              nValue = (ushort) (CGlobalVar.RamCFG_300_W.Temp_SE << 3 | 6);
              CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
              CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = 0;
              CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = 0;
              CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = 0x11;
              CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 3;
              CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x21);
              CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x67);
              CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((byte) nValue);
              if (!CGlobalVar.m_SerialComu.WriteCmd())
              {
                MessageBox.Show("指令发送失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                if (fOutMax >= 5)
                  this.ChangeVddSupply(0);
                return;
              }
              MessageBox.Show("采样取消！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
              if (fOutMax >= 5)
                this.ChangeVddSupply(0);
              return;
            }
            byte[] ReadBuf = new byte[4];
            float fOut = 0;
            // The remaining checked modules are read directly, all using the nChannel taken from
            // the first checked module's type.
            i = nFirstIndex + 1;
            while (i < nSysNum)
            {
              if (this.m_listView_main.Items[i].Checked)
              {
                Thread.Sleep(50);
                CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
                CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = (byte) (i + 1);
                CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = (byte) (i + 1 >> 8);
                CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = 0x1B;
                CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 1;
                CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(nChannel);
                if (!CGlobalVar.m_SerialComu.WriteCmd())
                  this.m_listView_main.Items[i].Checked = false;
                if (this.m_listView_main.Items[i].Checked)
                {
                  Thread.Sleep(50);
                  if (CGlobalVar.m_SerialComu.ReadCmd())
                  {
                    ReadBuf[0] = (byte) CGlobalVar.m_SerialComu.m_RecvCmd.m_data[0];
                    ReadBuf[1] = (byte) CGlobalVar.m_SerialComu.m_RecvCmd.m_data[1];
                    ReadBuf[2] = (byte) CGlobalVar.m_SerialComu.m_RecvCmd.m_data[2];
                    ReadBuf[3] = (byte) CGlobalVar.m_SerialComu.m_RecvCmd.m_data[3];
                    // CharToDouble turns the four reply bytes into a float, which is stored with
                    // four decimals. A failed write or read unticks the module instead.
                    CGlobalVar.CharToDouble(out fOut, ReadBuf);
                    strArray = this.m_listView_main.Items[i].SubItems[4].Text.Trim().Split(',');
                    strArray[1] = string.Format("{0:0.0000}", fOut);
                    strTemp = strArray[0] + "," + strArray[1] + "," + strArray[2] + "," + strArray[3] + "," + strArray[4] + "," + strArray[5] + "," + strArray[6] + "," + strArray[7] + "," + strArray[8] + "," + strArray[9] + "," + strArray[10] + "," + strArray[11] + "," + strArray[12] + "," + strArray[13] + "," + strArray[14] + "," + strArray[15];
                    this.m_listView_main.Items[i].SubItems[4].Text = strTemp.Trim();
                  }
                  else
                    this.m_listView_main.Items[i].Checked = false;
                }
                // Adds 3 only while below 97, so the bar stays at 99 or less until it is set to
                // 100.
                if (this.m_progressBar_Main.Value < 97)
                  this.m_progressBar_Main.Value += 3;
              }
              ++i;
            }
            // Sent only when the earlier 0x15/0x01 was sent.
            if (fOutMax >= 5)
            {
              CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
              CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = 0;
              CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = 0;
              CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = 0x15;
              CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 1;
              CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x00);
              if (!CGlobalVar.m_SerialComu.WriteCmd())
              {
                MessageBox.Show("指令发送失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
              }
            }
            Thread.Sleep(60);
            // Restores the low bits to 6 now that sampling is over.
            nValue = (ushort) (CGlobalVar.RamCFG_300_W.Temp_SE << 3 | 6);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
            CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = 0;
            CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = 0;
            CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = 0x11;
            CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 3;
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x21);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x67);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((byte) nValue);
            if (!CGlobalVar.m_SerialComu.WriteCmd())
            {
              MessageBox.Show("指令发送失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
              return;
            }
            this.m_progressBar_Main.Value = 100;
            // Reached only when every write above succeeded.
            this.m_bT1P2_Down = true;
            this.m_button_SamT1P2.BackgroundImage = Properties.Resources.sambuttongreen;
          }
        }
      }
    }
  }
}
