/*
 * Event handlers for a configuration form that edit one shared write-side record,
 * CGlobalVar.RamCFG_300_W, and send device commands over CGlobalVar.m_SerialComu. Combo-box
 * handlers pack the selected index into bit fields of the record and then call
 * CGlobalVar.CalcuCHKS. Text-box Leave handlers parse the typed text and store it only when
 * parsing succeeds. The two ComputeOutputRan overloads convert between a physical output value and
 * a 14-bit DAC code, using the DAC gain and output-mode combos. The Send* helpers each clear and
 * refill the single shared m_SendCmd object before calling WriteCmd, so they must run one after
 * another and never overlap.
 */
using System;
using System.Windows.Forms;
using System.Threading;

namespace D03
{
    public partial class FormMain300 : System.Windows.Forms.Form
    {
        #region
        private void m_cmb_SupplyI_W_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedIndex is -1 when nothing is selected. Cast to UInt16 under the default
            // unchecked arithmetic, that becomes 65535, so the upper-bound test is what rejects
            // it. Accepted indexes are 0 to 5.
            UInt16 temp = (UInt16)m_cmb_SupplyI_W.SelectedIndex;
            if (temp < 0 || temp > 5)
            {
                MessageBox.Show("选择错误！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // Moves the index into bits 4-6, so index 5 becomes 0x50.
            temp = (UInt16)(temp << 4);

            // 0xFF8F clears only bits 4-6 and keeps every other bit. For example, 0x1234 & 0xFF8F
            // = 0x1204, and OR-ing index 5 (0x50) gives 0x1254. Clearing first is needed; OR-ing
            // alone would keep bits left over from the previous selection.
            CGlobalVar.RamCFG_300_W.ITemp_CTL = (UInt16)(CGlobalVar.RamCFG_300_W.ITemp_CTL & 0xfF8F);//位4-6
            CGlobalVar.RamCFG_300_W.ITemp_CTL = (UInt16)(CGlobalVar.RamCFG_300_W.ITemp_CTL | temp);

            // Runs after the field is updated, so CalcuCHKS works on the new value.
            CGlobalVar.CalcuCHKS();
        }

        private void m_cmb_GateCon_W_SelectedIndexChanged(object sender, EventArgs e)
        {
            UInt16 temp = (UInt16)m_cmb_GateCon_W.SelectedIndex;
            // Indexes 0 to 2 fit in two bits and are stored unshifted in bits 0-1.
            if (temp < 0 || temp > 2)
            {
                MessageBox.Show("选择错误！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // 0xFFFC clears bits 0-1. For example, Gate_CTL 0x0007 with index 2 gives 0x0004 | 2 =
            // 0x0006.
            CGlobalVar.RamCFG_300_W.Gate_CTL = (UInt16)(CGlobalVar.RamCFG_300_W.Gate_CTL & 0xfffc);//位0-1
            CGlobalVar.RamCFG_300_W.Gate_CTL = (UInt16)(CGlobalVar.RamCFG_300_W.Gate_CTL | temp);
            CGlobalVar.CalcuCHKS();
        }

        private void m_cmb_TempSig_W_SelectedIndexChanged(object sender, EventArgs e)
        {
            UInt16 temp = (UInt16)m_cmb_TempSig_W.SelectedIndex;
            if (temp < 0 || temp > 2)
            {
                MessageBox.Show("选择错误！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // Same two-bit pattern as Gate_CTL, applied to Temp_SE.
            CGlobalVar.RamCFG_300_W.Temp_SE = (UInt16)(CGlobalVar.RamCFG_300_W.Temp_SE & 0xfffc);//位0-1
            CGlobalVar.RamCFG_300_W.Temp_SE = (UInt16)(CGlobalVar.RamCFG_300_W.Temp_SE | temp);
            CGlobalVar.CalcuCHKS();
        }

        private void m_cmb_Filt_StopFreq_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index m selects row m of stic_nFiltTable, so 0 to 21 means the table is expected to
            // have 22 rows. Columns 0-5 map in order to A0, A1, A2, B0, B1, B2.
            int m = m_cmb_Filt_StopFreq.SelectedIndex;
            if (m < 0 || m > 21)
            {
                MessageBox.Show("选择错误！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            CGlobalVar.RamCFG_300_W.A0 = CGlobalVar.stic_nFiltTable[m, 0];
            CGlobalVar.RamCFG_300_W.A1 = CGlobalVar.stic_nFiltTable[m, 1];
            CGlobalVar.RamCFG_300_W.A2 = CGlobalVar.stic_nFiltTable[m, 2];
            CGlobalVar.RamCFG_300_W.B0 = CGlobalVar.stic_nFiltTable[m, 3];
            CGlobalVar.RamCFG_300_W.B1 = CGlobalVar.stic_nFiltTable[m, 4];
            CGlobalVar.RamCFG_300_W.B2 = CGlobalVar.stic_nFiltTable[m, 5];

            // "{0:x4}" shows each coefficient as four lowercase hex digits, zero-padded, so 0x1A
            // is shown as "001a".
            m_Edit_A0_W.Text = string.Format("{0:x4}", CGlobalVar.RamCFG_300_W.A0);
            m_Edit_A1_W.Text = string.Format("{0:x4}", CGlobalVar.RamCFG_300_W.A1);
            m_Edit_A2_W.Text = string.Format("{0:x4}", CGlobalVar.RamCFG_300_W.A2);

            m_Edit_B0_W.Text = string.Format("{0:x4}", CGlobalVar.RamCFG_300_W.B0);
            m_Edit_B1_W.Text = string.Format("{0:x4}", CGlobalVar.RamCFG_300_W.B1);
            m_Edit_B2_W.Text = string.Format("{0:x4}", CGlobalVar.RamCFG_300_W.B2);
        }

        private void m_button_SaveCfgDefault_Click(object sender, EventArgs e)
        {
            // The path is built from the executable's folder, so this writes DefaultMain.cfg next
            // to the program. The success message appears once SaveCfg returns without throwing.
            string strCfgFile = Application.StartupPath + @"\DefaultMain.cfg";
            CGlobalVar.SaveCfg(strCfgFile);
            MessageBox.Show("保存成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        #endregion

        #region 失去焦点函数
        /// <summary>
        /// Every Leave handler in this region follows one pattern. The text is parsed with
        /// StrToWord, and the record field is written only when it returns true. On failure, the
        /// field keeps its old value and the text box keeps the text that did not parse.
        /// </summary>
        private void m_Edit_h0_W_Leave(object sender, EventArgs e)
        {
            UInt16 uVal = 0;
            if (CGlobalVar.StrToWord(m_Edit_h0_W.Text, out uVal))
            {
                CGlobalVar.RamCFG_300_W.h0 = uVal;
            }
        }
        private void m_Edit_h1_W_Leave(object sender, EventArgs e)
        {
            UInt16 uVal = 0;
            if (CGlobalVar.StrToWord(m_Edit_h1_W.Text, out uVal))
            {
                CGlobalVar.RamCFG_300_W.h1 = uVal;
            }
        }
        private void m_Edit_h2_W_Leave(object sender, EventArgs e)
        {
            UInt16 uVal = 0;
            if (CGlobalVar.StrToWord(m_Edit_h2_W.Text, out uVal))
            {
                CGlobalVar.RamCFG_300_W.h2 = uVal;
            }
        }
        private void m_Edit_h3_W_Leave(object sender, EventArgs e)
        {
            UInt16 uVal = 0;
            if (CGlobalVar.StrToWord(m_Edit_h3_W.Text, out uVal))
            {
                CGlobalVar.RamCFG_300_W.h3 = uVal;
            }
        }
        private void m_Edit_g0_W_Leave(object sender, EventArgs e)
        {
            UInt16 uVal = 0;
            if (CGlobalVar.StrToWord(m_Edit_g0_W.Text, out uVal))
            {
                CGlobalVar.RamCFG_300_W.g0 = uVal;
            }
        }
        private void m_Edit_g1_W_Leave(object sender, EventArgs e)
        {
            UInt16 uVal = 0;
            if (CGlobalVar.StrToWord(m_Edit_g1_W.Text, out uVal))
            {
                CGlobalVar.RamCFG_300_W.g1 = uVal;
            }
        }
        private void m_Edit_g2_W_Leave(object sender, EventArgs e)
        {
            UInt16 uVal = 0;
            if (CGlobalVar.StrToWord(m_Edit_g2_W.Text, out uVal))
            {
                CGlobalVar.RamCFG_300_W.g2 = uVal;
            }
        }
        private void m_Edit_g3_W_Leave(object sender, EventArgs e)
        {
            UInt16 uVal = 0;
            if (CGlobalVar.StrToWord(m_Edit_g3_W.Text, out uVal))
            {
                CGlobalVar.RamCFG_300_W.g3 = uVal;
            }
        }
        private void m_Edit_n0_W_Leave(object sender, EventArgs e)
        {
            UInt16 uVal = 0;
            if (CGlobalVar.StrToWord(m_Edit_n0_W.Text, out uVal))
            {
                CGlobalVar.RamCFG_300_W.n0 = uVal;
            }
        }
        private void m_Edit_n1_W_Leave(object sender, EventArgs e)
        {
            UInt16 uVal = 0;
            if (CGlobalVar.StrToWord(m_Edit_n1_W.Text, out uVal))
            {
                CGlobalVar.RamCFG_300_W.n1 = uVal;
            }
        }
        private void m_Edit_n2_W_Leave(object sender, EventArgs e)
        {
            UInt16 uVal = 0;
            if (CGlobalVar.StrToWord(m_Edit_n2_W.Text, out uVal))
            {
                CGlobalVar.RamCFG_300_W.n2 = uVal;
            }
        }
        private void m_Edit_n3_W_Leave(object sender, EventArgs e)
        {
            UInt16 uVal = 0;
            if (CGlobalVar.StrToWord(m_Edit_n3_W.Text, out uVal))
            {
                CGlobalVar.RamCFG_300_W.n3 = uVal;
            }
        }
        private void m_Edit_m0_W_Leave(object sender, EventArgs e)
        {
            UInt16 uVal = 0;
            if (CGlobalVar.StrToWord(m_Edit_m0_W.Text, out uVal))
            {
                CGlobalVar.RamCFG_300_W.m0 = uVal;
            }
        }
        private void m_Edit_m1_W_Leave(object sender, EventArgs e)
        {
            UInt16 uVal = 0;
            if (CGlobalVar.StrToWord(m_Edit_m1_W.Text, out uVal))
            {
                CGlobalVar.RamCFG_300_W.m1 = uVal;
            }
        }
        private void m_Edit_m2_W_Leave(object sender, EventArgs e)
        {
            UInt16 uVal = 0;
            if (CGlobalVar.StrToWord(m_Edit_m2_W.Text, out uVal))
            {
                CGlobalVar.RamCFG_300_W.m2 = uVal;
            }
        }
        private void m_Edit_m3_W_Leave(object sender, EventArgs e)
        {
            UInt16 uVal = 0;
            if (CGlobalVar.StrToWord(m_Edit_m3_W.Text, out uVal))
            {
                CGlobalVar.RamCFG_300_W.m3 = uVal;
            }
        }
        /// <summary>
        /// The text box name and the record field differ here: PgainCal feeds PadcGain, POfsetCal
        /// feeds PadcOfst, TgainCal feeds TadcGain and TOfsetCal feeds TadcOfst.
        /// </summary>
        private void m_Edit_PgainCal_W_Leave(object sender, EventArgs e)
        {
            UInt16 uVal = 0;
            if (CGlobalVar.StrToWord(m_Edit_PgainCal_W.Text, out uVal))
            {
                CGlobalVar.RamCFG_300_W.PadcGain = uVal;
            }
        }
        private void m_Edit_POfsetCal_W_Leave(object sender, EventArgs e)
        {
            UInt16 uVal = 0;
            if (CGlobalVar.StrToWord(m_Edit_POfsetCal_W.Text, out uVal))
            {
                CGlobalVar.RamCFG_300_W.PadcOfst = uVal;
            }
        }
        private void m_Edit_TgainCal_W_Leave(object sender, EventArgs e)
        {
            UInt16 uVal = 0;
            if (CGlobalVar.StrToWord(m_Edit_TgainCal_W.Text, out uVal))
            {
                CGlobalVar.RamCFG_300_W.TadcGain = uVal;
            }
        }
        private void m_Edit_TOfsetCal_W_Leave(object sender, EventArgs e)
        {
            UInt16 uVal = 0;
            if (CGlobalVar.StrToWord(m_Edit_TOfsetCal_W.Text, out uVal))
            {
                CGlobalVar.RamCFG_300_W.TadcOfst = uVal;
            }
        }
        #endregion

        #region 按键方式

        /// <summary>
        /// These KeyPress handlers leave e.Handled false, so every typed character reaches the box.
        /// Parsing happens only in the matching Leave handler.
        /// </summary>
        private void m_Edit_h0_W_KeyPress(object sender, KeyPressEventArgs e)
        {

        }

        private void m_Edit_h1_W_KeyPress(object sender, KeyPressEventArgs e)
        {

        }

        private void m_Edit_h2_W_KeyPress(object sender, KeyPressEventArgs e)
        {

        }

        private void m_Edit_h3_W_KeyPress(object sender, KeyPressEventArgs e)
        {

        }

        private void m_Edit_g0_W_KeyPress(object sender, KeyPressEventArgs e)
        {

        }

        private void m_Edit_g1_W_KeyPress(object sender, KeyPressEventArgs e)
        {

        }

        private void m_Edit_g2_W_KeyPress(object sender, KeyPressEventArgs e)
        {

        }

        private void m_Edit_g3_W_KeyPress(object sender, KeyPressEventArgs e)
        {

        }

        private void m_Edit_n0_W_KeyPress(object sender, KeyPressEventArgs e)
        {

        }

        private void m_Edit_n1_W_KeyPress(object sender, KeyPressEventArgs e)
        {

        }

        private void m_Edit_n2_W_KeyPress(object sender, KeyPressEventArgs e)
        {

        }

        private void m_Edit_n3_W_KeyPress(object sender, KeyPressEventArgs e)
        {

        }

        private void m_Edit_m0_W_KeyPress(object sender, KeyPressEventArgs e)
        {

        }

        private void m_Edit_m1_W_KeyPress(object sender, KeyPressEventArgs e)
        {

        }

        private void m_Edit_m2_W_KeyPress(object sender, KeyPressEventArgs e)
        {

        }

        private void m_Edit_m3_W_KeyPress(object sender, KeyPressEventArgs e)
        {

        }

        private void m_Edit_TgainCal_W_KeyPress(object sender, KeyPressEventArgs e)
        {

        }

        private void m_Edit_TOfsetCal_W_KeyPress(object sender, KeyPressEventArgs e)
        {

        }

        private void m_Edit_PgainCal_W_KeyPress(object sender, KeyPressEventArgs e)
        {

        }

        private void m_Edit_POfsetCal_W_KeyPress(object sender, KeyPressEventArgs e)
        {

        }
        #endregion

        private void Menu_ResetFacCfg_Click(object sender, EventArgs e)
        {
            // Nothing is loaded unless the user answers Yes.
            if (MessageBox.Show("恢复出厂设置将覆盖配置数据，是否继续?", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                string strCfgFile = Application.StartupPath + @"\DefaultFacCfg.cfg";
                // OpenCfg loads DefaultFacCfg.cfg from the program folder into the shared
                // configuration. RefreshFormMain runs afterwards so the controls show the loaded
                // values instead of the old ones.
                CGlobalVar.OpenCfg(strCfgFile);
                RefreshFormMain();
            }
        }

        /// <summary>
        /// Diagnostic, lock and fault words use the same parse-then-store pattern. Text that fails
        /// StrToWord leaves the field unchanged.
        /// </summary>
        private void m_Edit_DiagStatus_W_Leave(object sender, EventArgs e)
        {
            UInt16 uVal = 0;
            if (CGlobalVar.StrToWord(m_Edit_DiagStatus_W.Text, out uVal))
            {
                CGlobalVar.RamCFG_300_W.Diag_stus = uVal;
            }
        }

        private void m_Edit_EEPLock_W_Leave(object sender, EventArgs e)
        {
            UInt16 uVal = 0;
            if (CGlobalVar.StrToWord(m_Edit_EEPLock_W.Text, out uVal))
            {
                CGlobalVar.RamCFG_300_W.EEPLock = uVal;
            }
        }

        private void m_Edit_AFEDiagCfg_W_Leave(object sender, EventArgs e)
        {
            UInt16 uVal = 0;
            if (CGlobalVar.StrToWord(m_Edit_AFEDiagCfg_W.Text, out uVal))
            {
                CGlobalVar.RamCFG_300_W.AFEDiag_CFG = uVal;
            }
        }

        private void m_Edit_AFEDiagMask_W_Leave(object sender, EventArgs e)
        {
            UInt16 uVal = 0;
            if (CGlobalVar.StrToWord(m_Edit_AFEDiagMask_W.Text, out uVal))
            {
                CGlobalVar.RamCFG_300_W.AFEDiag_MSK = uVal;
            }
        }

        private void m_Edit_Error1_W_Leave(object sender, EventArgs e)
        {
            UInt16 uVal = 0;
            if (CGlobalVar.StrToWord(m_Edit_Error1_W.Text, out uVal))
            {
                CGlobalVar.RamCFG_300_W.Fault1_CFG = uVal;
            }
        }

        private void m_Edit_Error2_W_Leave(object sender, EventArgs e)
        {
            UInt16 uVal = 0;
            if (CGlobalVar.StrToWord(m_Edit_Error2_W.Text, out uVal))
            {
                CGlobalVar.RamCFG_300_W.Fault2_CFG = uVal;
            }
        }

        /// <summary>
        /// Converts a DAC code into the physical output value shown to the user. The gain is parsed
        /// from the DAC gain combo text, and "关闭" counts as a gain of 1. The formula depends on
        /// whether the output mode is current ("电流") or voltage. This is the inverse of the float
        /// overload below.
        /// </summary>
        private float ComputeOutputRan(UInt16 uRan)
        {
            float fRan = 0;
            string strText;
            if (m_cmb_DACGain_W.Text.Trim() == "关闭")
            {
                strText = "1";
            }
            else
            {
                // ToUpper makes a lowercase "v/v" suffix match the Replace below. For example,
                // "2v/v" becomes "2V/V" and then parses as 2.
                strText = m_cmb_DACGain_W.Text.ToUpper();
            }

            // An empty combo text shows a message and returns 0 instead of reaching
            // Convert.ToSingle. Convert.ToSingle would throw on empty or non-numeric text and
            // parses using the current culture.
            if (m_cmb_DACGain_W.Text == "")
            {
                MessageBox.Show("DAC选择错误!");
                return 0;
            }
            float fVal = Convert.ToSingle(strText.Replace("V/V", "").Trim());
            if (m_cmb_OutputMode.Text == "电流")
            {
                // Current mode maps the code linearly onto a range that starts at 4. A code of
                // DAC_MinI gives 4, and each 16384 codes above it add 31.349438. The result is
                // then multiplied by the gain at the return.
                fRan = 31.349438f * (uRan - CGlobalVar.DAC_MinI) / 16384f + 4f;
            }
            else
            {
                if (fVal <= 4)
                {
                    // Voltage mode with a gain of 4 or less scales the code by 1.25/16384. With
                    // gain 2, code 8192 gives 0.625, and after the final multiply by the gain that
                    // becomes 1.25.
                    fRan = 1.25f * uRan / 16384f;
                }
                else
                {
                    // Voltage mode with a gain above 4 maps DAC_MinV..DAC_MaxV onto 1..5. Dividing
                    // by fVal here and multiplying by fVal at the return cancel out, so this
                    // branch returns 1 to 5 whatever the gain is.
                    fRan = 1f + (uRan - CGlobalVar.DAC_MinV) * 4f / (CGlobalVar.DAC_MaxV - CGlobalVar.DAC_MinV);
                    fRan = fRan / fVal;
                }
            }
            return fRan * fVal;
        }

        /// <summary>
        /// The inverse conversion, from a physical value to a DAC code, using the same gain parsing
        /// and the same mode branches.
        /// </summary>
        private UInt16 ComputeOutputRan(float fRan)
        {
            UInt16 uRan = 0;
            string strText = "";
            if (m_cmb_DACGain_W.Text.Trim() == "关闭")
            {
                strText = "1";
            }
            else
            {
                strText = m_cmb_DACGain_W.Text.ToUpper();
            }

            if (m_cmb_DACGain_W.Text == "")
            {
                MessageBox.Show("DAC选择错误!");
                return 0;
            }
            float fVal = Convert.ToSingle(strText.Replace("V/V", "").Trim());
            // The gain is divided out before every branch so the formulas work on the unscaled
            // value. The last branch multiplies it back in.
            fRan = fRan / fVal;
            if (m_cmb_OutputMode.Text == "电流")
            {
                // Current mode: an input of 4 with gain 1 gives DAC_MinI. Math.Max turns negative
                // results into 0 before the cast, and the cast drops any fraction.
                uRan = (UInt16)Math.Max(0, 16384 * (fRan - 4) / 31.349438 + CGlobalVar.DAC_MinI);
            }
            else
            {
                if (fVal <= 4)
                {
                    // With gain 2, an input of 1.25 becomes 0.625 after the divide, then 16384 ×
                    // 0.625 / 1.25 = 8192. This matches the forward example above.
                    uRan = (UInt16)Math.Max(0, 16384 * fRan / 1.25);
                }
                else
                {
                    // fRan * fVal restores the typed value, so 1 maps to DAC_MinV and 5 maps to
                    // DAC_MaxV.
                    uRan = (UInt16)Math.Max(0, (CGlobalVar.DAC_MaxV - CGlobalVar.DAC_MinV) * (fRan * fVal - 1) / 4 + CGlobalVar.DAC_MinV);
                }
            }
            return uRan;
        }

        /// <summary>
        /// ReadOutputValue parses the text. If it fails, the handler returns and PLowNom keeps its
        /// old value. A valid value is converted to a code and limited before it is stored.
        /// </summary>
        private void m_Edit_NomPressMin_W_Leave(object sender, EventArgs e)
        {
            string strText = m_Edit_NomPressMin_W.Text.ToUpper();
            float fRan;
            if (!ReadOutputValue(strText, out fRan))
                return;
            int nRan = ComputeOutputRan(fRan);
            // Codes below 4 are forced to 0, and codes above 0x4000 (16384) are limited to 16384.
            // For example, 3 becomes 0 and 20000 becomes 16384. The empty-gain path of
            // ComputeOutputRan returns 0, so it stores 0.
            if (nRan < 4)
            {
                nRan = 0;
            }
            else if (nRan > 0x4000)
            {
                nRan = 0x4000;
            }
            CGlobalVar.RamCFG_300_W.PLowNom = (UInt16)nRan;
        }

        /// <summary>
        /// Same parse, convert and limit steps as the minimum handler, stored in PHighNom.
        /// </summary>
        private void m_Edit_NomPressMax_W_Leave(object sender, EventArgs e)
        {
            string strText = m_Edit_NomPressMax_W.Text.ToUpper();
            float fRan;
            if (!ReadOutputValue(strText, out fRan))
                return;
            int nRan = ComputeOutputRan(fRan);
            if (nRan < 4)
            {
                nRan = 0;
            }
            else if (nRan > 0x4000)
            {
                nRan = 0x4000;
            }
            CGlobalVar.RamCFG_300_W.PHighNom = (UInt16)nRan;
        }

        /// <summary>
        /// Same steps, stored in PLowClam.
        /// </summary>
        private void m_Edit_VClampMin_W_Leave(object sender, EventArgs e)
        {
            string strText = m_Edit_VClampMin_W.Text.ToUpper();
            float fRan;
            if (!ReadOutputValue(strText, out fRan))
                return;
            int nRan = ComputeOutputRan(fRan);
            if (nRan < 4)
            {
                nRan = 0;
            }
            else if (nRan > 0x4000)
            {
                nRan = 0x4000;
            }
            CGlobalVar.RamCFG_300_W.PLowClam = (UInt16)nRan;
        }

        /// <summary>
        /// Same steps, stored in PHighClam.
        /// </summary>
        private void m_Edit_VClampMax_W_Leave(object sender, EventArgs e)
        {
            string strText = m_Edit_VClampMax_W.Text.ToUpper();
            float fRan;
            if (!ReadOutputValue(strText, out fRan))
                return;
            int nRan = ComputeOutputRan(fRan);
            if (nRan < 4)
            {
                nRan = 0;
            }
            else if (nRan > 0x4000)
            {
                nRan = 0x4000;
            }
            CGlobalVar.RamCFG_300_W.PHighClam = (UInt16)nRan;
        }

        /// <summary>
        /// Filters keystrokes for the numeric output boxes. Digits, backspace (0x08), Enter (0x0D),
        /// '-' and '.' pass the first test. Any other key sets Handled, so the character is not
        /// inserted, and a message is shown.
        /// </summary>
        private void m_Edit_VClampMax_W_KeyPress(object sender, KeyPressEventArgs e)
        {
            if ((e.KeyChar < '0' || e.KeyChar > '9') && e.KeyChar != 0x08 && e.KeyChar != 0x0D && e.KeyChar != '-' && e.KeyChar != '.')
            {
                //如果不是数字则取消该keypress事件，使文本框检测不到输入  
                e.Handled = true;
                MessageBox.Show("请输入正确数字格式!");
            }
            // '-' is accepted only with the caret at position 0 and only when no '-' is already
            // present. For example, typing '-' with the caret at 2 in "12" is rejected.
            if (e.KeyChar == '-')
            {
                if (((TextBox)sender).SelectionStart != 0 || ((TextBox)sender).Text.IndexOf("-") >= 0)
                {
                    //如果‘-’不是第一个输入字符或者已经存在了负号，则取消‘-’的输入  
                    e.Handled = true;
                    MessageBox.Show("请输入正确数字格式!");
                }
            }
            // A second '.' is rejected anywhere in the text, which keeps at most one decimal
            // point.
            if (e.KeyChar == '.')
            {
                if (((TextBox)sender).Text.IndexOf(".") >= 0)
                {
                    e.Handled = true;
                    MessageBox.Show("请输入正确数字格式!");
                }
            }
        }

        /// <summary>
        /// Same key filtering as the clamp-maximum box.
        /// </summary>
        private void m_Edit_NomPressMax_W_KeyPress(object sender, KeyPressEventArgs e)
        {
            if ((e.KeyChar < '0' || e.KeyChar > '9') && e.KeyChar != 0x08 && e.KeyChar != 0x0D && e.KeyChar != '-' && e.KeyChar != '.')
            {
                //如果不是数字则取消该keypress事件，使文本框检测不到输入  
                e.Handled = true;
                MessageBox.Show("请输入正确数字格式!");
            }
            if (e.KeyChar == '-')
            {
                if (((TextBox)sender).SelectionStart != 0 || ((TextBox)sender).Text.IndexOf("-") >= 0)
                {
                    //如果‘-’不是第一个输入字符或者已经存在了负号，则取消‘-’的输入  
                    e.Handled = true;
                    MessageBox.Show("请输入正确数字格式!");
                }
            }
            if (e.KeyChar == '.')
            {
                if (((TextBox)sender).Text.IndexOf(".") >= 0)
                {
                    e.Handled = true;
                    MessageBox.Show("请输入正确数字格式!");
                }
            }
        }

        /// <summary>
        /// Same key filtering, without the explanatory comments.
        /// </summary>
        private void m_Edit_VClampMin_W_KeyPress(object sender, KeyPressEventArgs e)
        {
            if ((e.KeyChar < '0' || e.KeyChar > '9') && e.KeyChar != 0x08 && e.KeyChar != 0x0D && e.KeyChar != '-' && e.KeyChar != '.')
            {
                e.Handled = true;
                MessageBox.Show("请输入正确数字格式!");
            }
            if (e.KeyChar == '-')
            {
                if (((TextBox)sender).SelectionStart != 0 || ((TextBox)sender).Text.IndexOf("-") >= 0)
                {
                    e.Handled = true;
                    MessageBox.Show("请输入正确数字格式!");
                }
            }
            if (e.KeyChar == '.')
            {
                if (((TextBox)sender).Text.IndexOf(".") >= 0)
                {
                    e.Handled = true;
                    MessageBox.Show("请输入正确数字格式!");
                }
            }
        }

        /// <summary>
        /// Same key filtering for the nominal-minimum box.
        /// </summary>
        private void m_Edit_NomPressMin_W_KeyPress(object sender, KeyPressEventArgs e)
        {
            if ((e.KeyChar < '0' || e.KeyChar > '9') && e.KeyChar != 0x08 && e.KeyChar != 0x0D && e.KeyChar != '-' && e.KeyChar != '.')
            {
                //如果不是数字则取消该keypress事件，使文本框检测不到输入  
                e.Handled = true;
                MessageBox.Show("请输入正确数字格式!");
            }
            if (e.KeyChar == '-')
            {
                if (((TextBox)sender).SelectionStart != 0 || ((TextBox)sender).Text.IndexOf("-") >= 0)
                {
                    //如果‘-’不是第一个输入字符或者已经存在了负号，则取消‘-’的输入  
                    e.Handled = true;
                    MessageBox.Show("请输入正确数字格式!");
                }
            }
            if (e.KeyChar == '.')
            {
                if (((TextBox)sender).Text.IndexOf(".") >= 0)
                {
                    e.Handled = true;
                    MessageBox.Show("请输入正确数字格式!");
                }
            }
        }

        /// <summary>
        /// If the VDD button caption still reads "打开5V电源", the method first calls
        /// ChangeVddSupply(0). Only on success does it change the caption and wait 200 ms, so the
        /// caption doubles as the record of the supply state. The method then sends command 0x10
        /// with a single data byte of 1.
        /// </summary>
        private bool SendCmdActiveOWI(UInt16 nAddr)
        {
            if (m_button_VDDRaise.Text == "打开5V电源")
            {
                if (ChangeVddSupply(0))
                {
                    m_button_VDDRaise.Text = "打开15V电源";
                    Thread.Sleep(200);
                }
            }
            //开写
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
            // The 16-bit address is split into two bytes, so 0x0102 becomes AddrL 0x02 and AddrH
            // 0x01.
            CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = (byte)nAddr;
            CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = (byte)(nAddr >> 8);
            //开写
            CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = 0x10;
            CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 1;
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(1);
            if (!CGlobalVar.m_SerialComu.WriteCmd())
            {
                return false;
            }

            // This 60 ms wait happens for every address. For address 0, it is the only pause
            // before returning, because no reply is read.
            Thread.Sleep(60);
            // A reply is awaited only for a nonzero address. Address 0 returns true once WriteCmd
            // succeeds.
            if (nAddr != 0)
            {
                if (!CGlobalVar.m_SerialComu.ReadCmd())
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Sends command 0x11 with the three bytes 1, 0x0C, 0x00. Unlike the open helper, it waits
        /// 60 ms only when it goes on to read a reply.
        /// </summary>
        private bool SendCmdCloseOWI(UInt16 nAddr)
        {
            //关写
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
            CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = (byte)nAddr;
            CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = (byte)(nAddr >> 8);
            CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = 0x11;
            CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 3;
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(1);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x0c);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x00);
            if (!CGlobalVar.m_SerialComu.WriteCmd())
            {
                return false;
            }
            if (nAddr != 0)
            {
                Thread.Sleep(60);
                if (!CGlobalVar.m_SerialComu.ReadCmd())
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Writes eight words in two steps. First it sends command 0x11 with 0x51, 0x88 and the EEP
        /// address. After a 60 ms pause it sends command 0x13 with 0xD0 followed by the eight data
        /// words. If either write or either awaited reply fails, it returns false and nothing after
        /// that point is sent.
        /// </summary>
        private bool SendCmdWriteEEPZone(UInt16 nAddr, UInt16 nEEPAddr, UInt16[] data_w)
        {
            //写EEP
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
            CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = (byte)nAddr;
            CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = (byte)(nAddr >> 8);
            //写EEP
            CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = 0x11;
            CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 3;
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x51);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0x88);
            // Only the low byte of nEEPAddr is sent, so 0x0123 goes out as 0x23.
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((byte)(nEEPAddr));
            if (!CGlobalVar.m_SerialComu.WriteCmd())
            {
                return false;
            }
            if (nAddr != 0)
            {
                Thread.Sleep(60);
                if (!CGlobalVar.m_SerialComu.ReadCmd())
                {
                    return false;
                }
            }

            // This pause separates the two commands whether or not a reply was read.
            Thread.Sleep(60);
            //地址
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
            CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = (byte)nAddr;
            CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = (byte)(nAddr >> 8);
            CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = 0x13;
            CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 9;
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(0xD0);
            // data_w must hold at least eight elements, otherwise indexing throws. Elements after
            // the eighth are ignored.
            for (int cc = 0; cc < 8; cc++)
            {
                CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(data_w[cc]);
            }
            if (!CGlobalVar.m_SerialComu.WriteCmd())
            {
                return false;
            }
            if (nAddr != 0)
            {
                // The reply to the data command gets 100 ms, longer than the 60 ms used elsewhere.
                Thread.Sleep(100);
                if (!CGlobalVar.m_SerialComu.ReadCmd())
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Requests 8 values from the public zone starting at the low byte of nEEPAddr. It reads
        /// the reply with ReadCmdOnce; SendCmdReadEEPZone below is identical but uses ReadCmd.
        /// </summary>
        private bool SendCmdReadEEPZoneSearch(UInt16 nAddr, UInt16 nEEPAddr)
        {
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
            CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = (byte)nAddr;
            CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = (byte)(nAddr >> 8);
            CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = (byte)CMDCODE_TYPE.READ_ZONE;
            CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 3;
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((int)BGC_ZONE_TYPR.PUBLIC_ZONE);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((byte)(nEEPAddr));
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(8);
            if (!CGlobalVar.m_SerialComu.WriteCmd())
            {
                return false;
            }

            // For address 0, nothing is read and true is returned, so CacheData keeps whatever it
            // held before.
            if (nAddr != 0)
            {
                Thread.Sleep(60);
                if (CGlobalVar.m_SerialComu.ReadCmdOnce())
                {
                    for (int cc = 0; cc < 8; cc++)
                    {
                        // Copies reply entries 0-7 into CacheData. Convert.ToUInt16 throws if an
                        // entry falls outside 0 to 65535, and indexing throws if the reply has
                        // fewer than 8 entries.
                        CGlobalVar.CacheData[cc] = Convert.ToUInt16(CGlobalVar.m_SerialComu.m_RecvCmd.m_data[cc]);
                    }
                }
                else
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Same request as the search variant: public zone, low byte of the address, count 8. On
        /// success the reply fills CacheData[0..7].
        /// </summary>
        private bool SendCmdReadEEPZone(UInt16 nAddr, UInt16 nEEPAddr)
        {
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Clear();
            CGlobalVar.m_SerialComu.m_SendCmd.m_AddrL = (byte)nAddr;
            CGlobalVar.m_SerialComu.m_SendCmd.m_AddrH = (byte)(nAddr >> 8);
            CGlobalVar.m_SerialComu.m_SendCmd.m_CmdCode = (byte)CMDCODE_TYPE.READ_ZONE;
            CGlobalVar.m_SerialComu.m_SendCmd.m_Length = 3;
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((int)BGC_ZONE_TYPR.PUBLIC_ZONE);
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add((byte)(nEEPAddr));
            CGlobalVar.m_SerialComu.m_SendCmd.m_data.Add(8);
            if (!CGlobalVar.m_SerialComu.WriteCmd())
            {
                return false;
            }

            if (nAddr != 0)
            {
                Thread.Sleep(60);
                // Returning false here leaves CacheData unchanged, so callers must check the
                // result before using the cache.
                if (CGlobalVar.m_SerialComu.ReadCmd())
                {
                    for (int cc = 0; cc < 8; cc++)
                    {
                        CGlobalVar.CacheData[cc] = Convert.ToUInt16(CGlobalVar.m_SerialComu.m_RecvCmd.m_data[cc]);
                    }
                }
                else
                {
                    return false;
                }
            }
            return true;
        }
    }
}
