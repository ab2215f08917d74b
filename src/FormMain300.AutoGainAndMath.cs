/*
 * Runs an automatic gain selection for one sensor module over the serial link, and supplies
 * numeric helpers for calibration. The click handler checks the port and OWI state and picks the
 * first checked module. It writes two configuration commands, then has the operator apply minimum
 * and maximum pressure and reads one AD value at each. ComputePG_Ofs turns those two readings into
 * the gain setting shown on both pages. Every command reuses the shared send and receive objects
 * in CGlobalVar.m_SerialComu, so each one is fully rebuilt before WriteCmd.
 */
using System;
using System.Drawing;
using System.IO.Ports;
using System.Windows.Forms;
using System.Threading;

namespace D03
{
    public partial class FormMain300 : Form
    {
        private void m_button_AutoGainP_Click(object sender, EventArgs e)
        {
            // Pumps UI messages until ListeningTh clears, so this sequence does not start while
            // the port is being read for standard AD values.
            while (ListeningTh)//串口正在读取标准AD值
            {
                Application.DoEvents();
            }

            // Convert.ToInt32 throws on non-numeric text, and TestNum bounds the list scan below,
            // so it must not exceed the list's item count.
            int TestNum = Convert.ToInt32(m_cmb_SysNum.Text.Trim());
            UInt16 nAddr = 0;

            if (!CGlobalVar.m_SerialComu.m_SerialMain.IsOpen)
            {
                MessageBox.Show("串口尚未打开!", "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            //按钮处于关闭状态,将按钮提示变为工作模式
            if (m_Edit_OWIState_Cal.Text == "OWI关闭")
            {
                // OWI state is judged only from the calibration page's text box; cancelling
                // abandons the whole procedure.
                if (MessageBox.Show("OWI通信尚未激活，是否重新激活", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) == DialogResult.Cancel)
                {
                    return;
                }

                //激活OWI
                if (!SendCmdActiveOWI(0))
                {
                    // Both state boxes are reset to closed and red, so the main and calibration
                    // pages agree.
                    MessageBox.Show("OWI激活失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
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

            int k = 0;
            // Only the first checked row among the first TestNum rows is used; its address is its
            // index plus one, e.g. row 0 gives address 1.
            for (k = 0; k < TestNum; k++)
            {
                if (m_listView_main.Items[k].Checked)
                {
                    break;
                }
            }
            // k reaches TestNum only when no row in range is checked.
            if (k >= TestNum)
            {
                MessageBox.Show("未搜索到模块！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            m_progressBar_Main.Value = 0;
            nAddr = (UInt16)(k + 1);

            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
            // The address is split into low and high bytes, e.g. address 1 gives AddrL 1 and AddrH
            // 0.
            CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = (byte)nAddr;
            CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = (byte)(nAddr >> 8);
            // Command 0x11 carries four bytes: 0x21, 0x46, the BRDG_CTL byte and the stored gain
            // masked to 0x0080, so every gain bit except bit 7 goes out as zero.
            CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = 0x11;
            CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 4;
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x21);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x46);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((byte)CGlobalVar.RamCFG_300_W.BRDG_CTL);
            UInt16 PGain = CGlobalVar.RamCFG_300_W.PGain_Slct;
            PGain &= 0x0080;
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(PGain);
            if (CGlobalVar.m_SerialComu.WriteCmd() == false)
                return;

            // A fixed 60 ms pause separates each write from the next read or write; failures in
            // this setup part return without a message.
            Thread.Sleep(60);
            if (CGlobalVar.m_SerialComu.ReadCmd() == false)
                return;

            Thread.Sleep(60);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
            // This second 0x11 command goes to address 0 rather than nAddr and carries 0x21, 0x4C
            // and the ITemp_CTL byte; no reply is read for it.
            CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = 0x00;
            CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = 0x00;
            CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = 0x11;
            CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 3;
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x21);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x4C);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((byte)CGlobalVar.RamCFG_300_W.ITemp_CTL);
            if (CGlobalVar.m_SerialComu.WriteCmd() == false)
                return;

            Thread.Sleep(60);
            
            m_progressBar_Main.Value = 30;
            // The operator must apply minimum pressure before pressing OK; cancelling here leaves
            // the configuration already written.
            if (MessageBox.Show("请加压力最小值！", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) == DialogResult.Cancel)
            {
                return;
            }

            //AD测量
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
            CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = (byte)nAddr;
            CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = (byte)(nAddr >> 8);
            // READ_ZONE with 0x22, 0x20, 0x02 asks for the AD value; the reply's first two data
            // bytes hold it.
            CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = (byte)CMDCODE_TYPE.READ_ZONE;
            CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 3;
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x22);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x20);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x02);
            if (CGlobalVar.m_SerialComu.WriteCmd() == false)
            {
                MessageBox.Show("写指令失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            m_progressBar_Main.Value = 60;
            Thread.Sleep(60);
            if (CGlobalVar.m_SerialComu.ReadCmd() == false)
            {
                MessageBox.Show("写指令失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            // Bytes combine low-first and the Int16 cast makes the value signed, e.g.
            // data[0]=0x30, data[1]=0xFF gives 0xFF30, which is -208.
            int ADR_MIN = (Int16)((((byte)CGlobalVar.m_SerialComu.m_RecvCmd.m_data[1]) << 8) + (byte)CGlobalVar.m_SerialComu.m_RecvCmd.m_data[0]);
            // Same request and read as above, now at maximum pressure.
            if (MessageBox.Show("请加压力最大值！", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) == DialogResult.Cancel)
            {
                return;
            }

            //AD测量
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
            CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = (byte)nAddr;
            CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = (byte)(nAddr >> 8);
            CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = (byte)CMDCODE_TYPE.READ_ZONE;
            CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 3;
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x22);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x20);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x02);
            if (CGlobalVar.m_SerialComu.WriteCmd() == false)
            {
                MessageBox.Show("写指令失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            m_progressBar_Main.Value = 90;
            Thread.Sleep(60);
            if (CGlobalVar.m_SerialComu.ReadCmd() == false)
            {
                MessageBox.Show("写指令失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            int ADR_MAX = (Int16)((((byte)CGlobalVar.m_SerialComu.m_RecvCmd.m_data[1]) << 8) + (byte)CGlobalVar.m_SerialComu.m_RecvCmd.m_data[0]);

            //修改当前模块增益档位，计算得来
            CGlobalVar.RamCFG_300_W.PGain_Slct = ComputePG_Ofs(ADR_MIN, ADR_MAX);
            PGain = CGlobalVar.RamCFG_300_W.PGain_Slct;
            // Only the low five bits choose the combo index, so both combos need entries for
            // indices 0 to 31.
            m_cmb_PGain_W.SelectedIndex = PGain & 0x1F;
            m_cmb_PGain_Cal.SelectedIndex = PGain & 0x1F;
            RefreshListViewColor();

            m_progressBar_Main.Value = 100;
            MessageBox.Show("测算完毕！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// Least-squares fit of V as a polynomial in P and T. Term i is P^(i/NumT)·T^(i%NumT), e.g.
        /// with NumP=2 and NumT=2 the terms are 1, T, P and P·T. V, P, T and Para_K must each hold
        /// at least NumP*NumT values. The sample count equals the term count.
        /// </summary>
        private bool ComputeCalPara(double[] V, double[] P, double[] T, int NumP, int NumT, double[] Para_K)
        {
            //计算压力温度标定参数
            Matrix M2 = new Matrix(NumP * NumT, NumP * NumT);
            double[] m2 = new double[NumP * NumT];
            int i, j;

            for (i = 0; i < NumP * NumT; i++)
            {
                for (j = 0; j < NumP * NumT; j++)
                {
                    M2[i, j] = 0.0;
                    for (int k = 0; k < NumP * NumT; k++)
                    {
                        // Normal-matrix entry: sum over samples of term i times term j, with the
                        // exponents of P and of T added.
                        M2[i, j] = M2[i, j] + (Math.Pow(P[k], (i / NumT + j / NumT)) * Math.Pow(T[k], (i % NumT + j % NumT)));
                    }
                }
                m2[i] = 0.0;
                for (j = 0; j < NumP * NumT; j++)
                {
                    // Right-hand side: sum over samples of V times term i.
                    m2[i] = m2[i] + (V[j] * Math.Pow(P[j], i / NumT) * Math.Pow(T[j], i % NumT));
                }
            }        //初始化矩阵

            // Matrix.converse returning null means the system could not be solved. The method then
            // returns false and leaves Para_K unchanged; otherwise Para_K is the inverse times m2.
            M2 = Matrix.converse(M2);
            if (M2 != null)
            {
                for (i = 0; i < NumP * NumT; i++)
                {
                    Para_K[i] = 0.0;
                    for (j = 0; j < NumP * NumT; j++)
                    {
                        Para_K[i] = Para_K[i] + M2[i, j] * m2[j];
                    }
                }
            }
            else
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 四舍五入
        /// </summary>
        /// <param name="fdata"></param>
        /// <returns></returns>
        private int RoundToInt(double fdata)
        {
            // The cast truncates toward zero, and the fraction then rounds halves away from zero:
            // 2.5 gives 3, -2.5 gives -3, -2.4 gives -2.
            int iData = (int)fdata;
            if ((fdata - iData) >= 0.5)
                iData++;
            else if ((fdata - iData) <= -0.5)
                iData--;
            return iData;
        }

        /// <summary>
        /// 获取数组中的最小值
        /// </summary>
        /// <param name="Num"></param>
        /// <param name="Vertix"></param>
        /// <returns></returns>
        private double GetMinData(int Num, double[] Vertix)
        {
            // Starts from element 0 and scans only the first Num elements, so Vertix must be
            // non-empty; with Num 0 it returns Vertix[0].
            double min = Vertix[0];
            for (int i = 0; i < Num; i++)
            {
                if (min > Vertix[i])
                    min = Vertix[i];
            }
            return min;
        }

        /// <summary>
        /// 获取数组中的最大值
        /// </summary>
        /// <param name="Num"></param>
        /// <param name="Vertix"></param>
        /// <returns></returns>
        private double GetMaxData(int Num, double[] Vertix)
        {
            // Same scan as GetMinData, keeping the largest of the first Num elements.
            double max = Vertix[0];
            for (int i = 0; i < Num; i++)
            {
                if (max < Vertix[i])
                    max = Vertix[i];
            }
            return max;
        }
    }
}
