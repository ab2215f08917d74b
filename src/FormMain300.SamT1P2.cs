using System;
using System.Drawing;
using System.IO.Ports;
using System.Threading;
using System.Windows.Forms;




namespace D03
{
    public partial class FormMain300 : Form
    {
    private void m_button_SamT1P2_Click(object sender, EventArgs e)
    {
      while (this.ListeningTh)
      {
        Application.DoEvents();
      }
      int num2 = 0;
      int num3 = Convert.ToInt32(this.m_cmb_SysNum.Text.Trim());
      string[] strArray1 = new string[16];
      this.m_progressBar_Main.Value = 0;
      if (!CGlobalVar.m_SerialComu.m_SerialMain.IsOpen)
      {
        int num4 = (int) MessageBox.Show("串口尚未打开!", "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
      }
      else
      {
        if (this.m_Edit_OWIState_Cal.Text == "OWI关闭")
        {
          if (MessageBox.Show("OWI通信尚未激活，是否重新激活", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) == DialogResult.Cancel)
            return;
          if (!this.SendCmdActiveOWI((byte) 0))
          {
            int num4 = (int) MessageBox.Show("OWI激活失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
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
        while (index < num3 && !this.m_listView_main.Items[index].Checked)
          ++index;
        if (index >= num3)
        {
          int num4 = (int) MessageBox.Show("未发现连接模块！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }
        else if (this.m_listView_main.Items[index].SubItems[2].Text == "")
        {
          int num4 = (int) MessageBox.Show("模块尚未初始化！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
        else
        {
          string text1 = "温度：" + this.m_strAddT1 + this.m_strAddTUnit + ";  压力：" + this.m_strAddP2 + this.m_strAddPUnit + "!";
          if (MessageBox.Show(text1, "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) == DialogResult.Cancel)
            return;
          int index1 = 0;
          while (index1 < num3)
          {
            if (this.m_listView_main.Items[index1].Checked)
            {
              int index2 = 0;
              while (index2 < 4)
              {
                CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
                CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = (byte) (index1 + 1);
                CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = (byte) (index1 + 1 >> 8);
                CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = (byte) 18;
                CGlobalVar.m_SerialComu.m_SendCmd.m_Length = (byte) 3;
                CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((object) 34);
                CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((object) 32);
                CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((object) 2);
                if (!CGlobalVar.m_SerialComu.WriteCmd())
                {
                  this.m_listView_main.Items[index1].Checked = false;
                  break;
                }
                Thread.Sleep(60);
                if (!CGlobalVar.m_SerialComu.ReadCmd())
                {
                  this.m_listView_main.Items[index1].Checked = false;
                  break;
                }
                this.AdcDataArry[index2] = (int) (short) (((int) (byte) CGlobalVar.m_SerialComu.m_RecvCmd.m_data[1] << 8) + (int) (byte) CGlobalVar.m_SerialComu.m_RecvCmd.m_data[0]);
                Thread.Sleep(60);
                ++index2;
              }
              if (index2 >= 4)
              {
                num2 = this.ComputeAverageAdc();
                string str = this.m_listView_main.Items[index1].SubItems[6].Text.Trim();
                char[] chArray = new char[1]{ ',' };
                string[] strArray2 = str.Split(chArray);
                strArray2[1] = string.Format("{0}", (object) num2);
                string text2 = strArray2[0] + "," + strArray2[1] + "," + strArray2[2] + "," + strArray2[3] + "," + strArray2[4] + "," + strArray2[5] + "," + strArray2[6] + "," + strArray2[7] + "," + strArray2[8] + "," + strArray2[9] + "," + strArray2[10] + "," + strArray2[11] + "," + strArray2[12] + "," + strArray2[13] + "," + strArray2[14] + "," + strArray2[15];
                this.m_listView_main.Items[index1].SubItems[6].Text = text2.Trim();
              }
            }
            Thread.Sleep(60);
            if (this.m_progressBar_Main.Value < 50)
              this.m_progressBar_Main.Value += 3;
            ++index1;
          }
          float MaxP = 0.0f;
          int index3 = 0;
          while (index3 < num3 && !this.m_listView_main.Items[index3].Checked)
            ++index3;
          if (index3 >= num3)
          {
            int num4 = (int) MessageBox.Show("未发现连接模块！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
          }
          else
          {
            ushort Channel;
            if (this.m_listView_main.Items[index3].SubItems[2].Text == "电流")
            {
              Channel = (ushort) 1;
            }
            else
            {
              Channel = (ushort) 2;
              if (this.m_cmb_CalMode.Text == "4P-4T" || this.m_cmb_CalMode.Text == "4P-1T")
                MaxP = Convert.ToSingle(this.m_Edit_OutMax.Text.Trim());
              else
                MaxP = Convert.ToSingle(this.m_Edit_OutHigh.Text.Trim());
            }
            string str1 = this.m_listView_main.Items[index3].SubItems[3].Text.Trim();
            char[] chArray1 = new char[1]{ ',' };
            string[] strArray3 = str1.Split(chArray1);
            ushort num10 = Convert.ToUInt16(strArray3[5]);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
            CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = (byte) 0;
            CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = (byte) 0;
            CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = (byte) 17;
            CGlobalVar.m_SerialComu.m_SendCmd.m_Length = (byte) 4;
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((object) 33);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((object) 48);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((object) (byte) num10);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((object) (byte) ((uint) num10 >> 8));
            if (!CGlobalVar.m_SerialComu.WriteCmd())
            {
              int num4 = (int) MessageBox.Show("指令发送失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
              return;
            }
            this.m_progressBar_Main.Value = 60;
            Thread.Sleep(60);
            ushort num11 = CGlobalVar.RamCFG_300_W.Temp_SE;
            ushort num12 = (ushort) ((uint) (ushort) ((uint) num11 << 3) | 7U);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
            CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = (byte) 0;
            CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = (byte) 0;
            CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = (byte) 17;
            CGlobalVar.m_SerialComu.m_SendCmd.m_Length = (byte) 3;
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((object) 33);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((object) 103);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((object) (byte) num12);
            if (!CGlobalVar.m_SerialComu.WriteCmd())
            {
              int num4 = (int) MessageBox.Show("指令发送失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
              return;
            }
            this.m_progressBar_Main.Value = 70;
            Thread.Sleep(50);
            if (MaxP >= 5.0)
            {
              CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
              CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = (byte) 0;
              CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = (byte) 0;
              CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = (byte) 21;
              CGlobalVar.m_SerialComu.m_SendCmd.m_Length = (byte) 1;
              CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((object) 1);
              if (!CGlobalVar.m_SerialComu.WriteCmd())
              {
                int num4 = (int) MessageBox.Show("指令发送失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
              }
            }
            CGlobalVar.FrmSample.m_nAddr = (ushort) (index3 + 1);
            if (this.m_listView_main.Items[index3].SubItems[2].Text == "电流")
            {
              CGlobalVar.FrmSample.m_nChannel = (byte) 1;
              CGlobalVar.FrmSample.m_checkBox_HandIn.Checked = this.m_bSamByHand;
              CGlobalVar.FrmSample.m_label_Unit.Text = "mA";
              CGlobalVar.FrmSample.m_label_OutTile.Text = string.Format("{0}号模块输出:", (object) (index3 + 1));
            }
            else
            {
              CGlobalVar.FrmSample.m_nChannel = (byte) 2;
              CGlobalVar.FrmSample.m_checkBox_HandIn.Checked = this.m_bSamByHand;
              CGlobalVar.FrmSample.m_label_Unit.Text = "V";
              CGlobalVar.FrmSample.m_label_OutTile.Text = string.Format("{0}号模块输出:", (object) (index3 + 1));
            }
            this.m_bSamStart = true;
            if (!this.m_bSamByHand)
              CGlobalVar.FrmSample.StartLook();
            DialogResult dialogResult = CGlobalVar.FrmSample.ShowDialog();
            if (dialogResult == DialogResult.OK)
            {
              this.m_bSamStart = false;
              this.m_bSamByHand = CGlobalVar.FrmSample.m_checkBox_HandIn.Checked;
              string str2 = this.m_listView_main.Items[index3].SubItems[4].Text.Trim();
              char[] chArray2 = new char[1]{ ',' };
              string[] strArray4 = str2.Split(chArray2);
              strArray4[1] = CGlobalVar.FrmSample.m_Edit_LookOut.Text.Trim();
              string text2 = strArray4[0] + "," + strArray4[1] + "," + strArray4[2] + "," + strArray4[3] + "," + strArray4[4] + "," + strArray4[5] + "," + strArray4[6] + "," + strArray4[7] + "," + strArray4[8] + "," + strArray4[9] + "," + strArray4[10] + "," + strArray4[11] + "," + strArray4[12] + "," + strArray4[13] + "," + strArray4[14] + "," + strArray4[15];
              this.m_listView_main.Items[index3].SubItems[4].Text = text2.Trim();
            }
            else
            {
              this.m_bSamStart = false;
              Thread.Sleep(60);
              ushort num4 = CGlobalVar.RamCFG_300_W.Temp_SE;
              ushort num5 = (ushort) ((uint) (ushort) ((uint) num4 << 3) | 6U);
              CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
              CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = (byte) 0;
              CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = (byte) 0;
              CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = (byte) 17;
              CGlobalVar.m_SerialComu.m_SendCmd.m_Length = (byte) 3;
              CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((object) 33);
              CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((object) 103);
              CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((object) (byte) num5);
              if (!CGlobalVar.m_SerialComu.WriteCmd())
              {
                int num6 = (int) MessageBox.Show("指令发送失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                if ((double) MaxP >= 5.0)
                  this.ChangeVddSupply((byte) 0);
                return;
              }
              int num7 = (int) MessageBox.Show("采样取消！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
              if ((double) MaxP >= 5.0)
                this.ChangeVddSupply((byte) 0);
              return;
            }
            byte[] numArray = new byte[4];
            float pResult = 0.0f;
            int index4 = index3 + 1;
            while (index4 < num3)
            {
              if (this.m_listView_main.Items[index4].Checked)
              {
                Thread.Sleep(50);
                CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
                CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = (byte) (index4 + 1);
                CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = (byte) (index4 + 1 >> 8);
                CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = (byte) 27;
                CGlobalVar.m_SerialComu.m_SendCmd.m_Length = (byte) 1;
                CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((object) Channel);
                if (!CGlobalVar.m_SerialComu.WriteCmd())
                  this.m_listView_main.Items[index4].Checked = false;
                if (this.m_listView_main.Items[index4].Checked)
                {
                  Thread.Sleep(50);
                  if (CGlobalVar.m_SerialComu.ReadCmd())
                  {
                    numArray[0] = (byte) CGlobalVar.m_SerialComu.m_RecvCmd.m_data[0];
                    numArray[1] = (byte) CGlobalVar.m_SerialComu.m_RecvCmd.m_data[1];
                    numArray[2] = (byte) CGlobalVar.m_SerialComu.m_RecvCmd.m_data[2];
                    numArray[3] = (byte) CGlobalVar.m_SerialComu.m_RecvCmd.m_data[3];
                    CGlobalVar.CharToDouble(out pResult, numArray);
                    string str2 = this.m_listView_main.Items[index4].SubItems[4].Text.Trim();
                    char[] chArray2 = new char[1]{ ',' };
                    string[] strArray4 = str2.Split(chArray2);
                    strArray4[1] = string.Format("{0:0.0000}", (object) pResult);
                    string text2 = strArray4[0] + "," + strArray4[1] + "," + strArray4[2] + "," + strArray4[3] + "," + strArray4[4] + "," + strArray4[5] + "," + strArray4[6] + "," + strArray4[7] + "," + strArray4[8] + "," + strArray4[9] + "," + strArray4[10] + "," + strArray4[11] + "," + strArray4[12] + "," + strArray4[13] + "," + strArray4[14] + "," + strArray4[15];
                    this.m_listView_main.Items[index4].SubItems[4].Text = text2.Trim();
                  }
                  else
                    this.m_listView_main.Items[index4].Checked = false;
                }
                if (this.m_progressBar_Main.Value < 97)
                  this.m_progressBar_Main.Value += 3;
              }
              ++index4;
            }
            if ((double) MaxP >= 5.0)
            {
              CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
              CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = (byte) 0;
              CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = (byte) 0;
              CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = (byte) 21;
              CGlobalVar.m_SerialComu.m_SendCmd.m_Length = (byte) 1;
              CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((object) 0);
              if (!CGlobalVar.m_SerialComu.WriteCmd())
              {
                int num4 = (int) MessageBox.Show("指令发送失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
              }
            }
            Thread.Sleep(60);
            ushort num8 = CGlobalVar.RamCFG_300_W.Temp_SE;
            ushort num9 = (ushort) ((uint) (ushort) ((uint) num8 << 3) | 6U);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
            CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = (byte) 0;
            CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = (byte) 0;
            CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = (byte) 17;
            CGlobalVar.m_SerialComu.m_SendCmd.m_Length = (byte) 3;
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((object) 33);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((object) 103);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((object) (byte) num9);
            if (!CGlobalVar.m_SerialComu.WriteCmd())
            {
              int num4 = (int) MessageBox.Show("指令发送失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
              return;
            }
            this.m_progressBar_Main.Value = 100;
            this.m_bT1P2_Down = true;
            this.m_button_SamT1P2.BackgroundImage = (Image) Properties.Resources.sambuttongreen;
          }
        }
      }
    }
  }
}
