using System;
using System.Drawing;
using System.Windows.Forms;

namespace D03
{
    public partial class FormMain300 : Form
    {
        /// <summary>
        /// Array position is the combo index and the value is the register bits. For example,
        /// OpStage_CTL bits 0x06 select item 3.
        /// </summary>
        private static readonly UInt16[] stic_nDACGainBits = { 0x00, 0x04, 0x02, 0x06, 0x01 };   //DAC增益选项对应OpStage_CTL位0-2
        /// <summary>
        /// Same layout: BRDG_CTL bits 3 select item 2. Bits not listed, such as 0, give no
        /// selection.
        /// </summary>
        private static readonly UInt16[] stic_nSupplyVBits = { 6, 5, 3, 1 };                      //电桥电压选项对应BRDG_CTL位0-2

        /// <summary>
        /// 由寄存器位得到下拉框序号
        /// </summary>
        private static int IndexOfBits(UInt16[] table, int nBits)
        {
            // Gives -1 when the bits are not in the table, which SelectCombo treats as invalid.
            return Array.IndexOf(table, (UInt16)nBits);
        }

        /// <summary>
        /// 下拉框选中序号，无效序号不选
        /// </summary>
        private static void SelectCombo(ComboBox cmb, int index)
        {
            // An invalid index leaves an enabled combo on its previous choice but blanks a
            // disabled one, so a disabled combo does not keep a stale value.
            if (index >= 0 && index < cmb.Items.Count)
            {
                cmb.SelectedIndex = index;
            }
            else if (!cmb.Enabled)
            {
                cmb.SelectedIndex = -1;
            }
        }

        /// <summary>
        /// 寄存器配置的下拉框（写、读两侧同样解析）
        /// </summary>
        private void RefreshCfgCombos(tag_RAM ram, ComboBox DACOutMode, ComboBox DACGain, ComboBox CurrOut, ComboBox DACCap, ComboBox PullUp,
            ComboBox SupllyV, ComboBox PGain, ComboBox PConvs, ComboBox TGain, ComboBox TConvs, ComboBox TempCh, ComboBox SupplyI,
            ComboBox GateCon, ComboBox TempSig)
        {
            SelectCombo(DACOutMode, ram.DAC_CFG & 0x01);
            SelectCombo(DACGain, IndexOfBits(stic_nDACGainBits, ram.OpStage_CTL & 0x07));
            SelectCombo(CurrOut, (ram.OpStage_CTL >> 3) & 0x01);
            SelectCombo(DACCap, (ram.OpStage_CTL >> 4) & 0x01);
            SelectCombo(PullUp, (ram.OpStage_CTL >> 5) & 0x01);
            SelectCombo(SupllyV, IndexOfBits(stic_nSupplyVBits, ram.BRDG_CTL & 0x07));
            // The low five bits are the index itself. Bit 7 belongs to PConvs, and bits 5-6 are
            // not shown.
            SelectCombo(PGain, ram.PGain_Slct & 0x1F);
            SelectCombo(PConvs, (ram.PGain_Slct >> 7) & 0x01);
            SelectCombo(TGain, ram.TGain_Slct & 0x03);
            SelectCombo(TConvs, (ram.TGain_Slct >> 7) & 0x01);
            // Only channel codes 0 and 3 map to items 0 and 1; any other code yields -1.
            SelectCombo(TempCh, (ram.ITemp_CTL & 0x0F) == 0 ? 0 : ((ram.ITemp_CTL & 0x0F) == 3 ? 1 : -1));
            SelectCombo(SupplyI, (ram.ITemp_CTL >> 4) & 0x07);
            SelectCombo(GateCon, ram.Gate_CTL & 0x03);
            SelectCombo(TempSig, ram.Temp_SE & 0x03);
        }

        /// <summary>
        /// EEPROM参数的16进制输入框（写、读两侧同样显示）
        /// </summary>
        private static void RefreshEEPEdits(tag_RAM ram, TextBox[] edits)
        {
            // The order here must match the order of the edits array, and edits needs at least 32
            // boxes.
            UInt16[] values = { ram.h0, ram.h1, ram.h2, ram.h3, ram.g0, ram.g1, ram.g2, ram.g3, ram.n0, ram.n1, ram.n2, ram.n3,
                ram.m0, ram.m1, ram.m2, ram.m3, ram.A0, ram.A1, ram.A2, ram.B0, ram.B1, ram.B2,
                ram.PadcGain, ram.PadcOfst, ram.TadcGain, ram.TadcOfst, ram.Diag_stus, ram.EEPLock, ram.AFEDiag_CFG, ram.AFEDiag_MSK,
                ram.Fault1_CFG, ram.Fault2_CFG };
            for (int i = 0; i < values.Length; i++)
            {
                // Four lowercase hex digits, e.g. 0x1A3 shows as 01a3.
                edits[i].Text = string.Format("{0:x4}", values[i]);
            }
        }

        /// <summary>
        /// 刷新参数配置页的写入侧
        /// </summary>
        private void RefreshFormMain()
        {
            tag_RAM ram = CGlobalVar.RamCFG_300_W;
            RefreshCfgCombos(ram, m_Cmb_DACOutMode_W, m_cmb_DACGain_W, m_cmb_CurrOut_W, m_cmb_DACCap_W, m_cmb_PullUp_W, m_cmb_SupllyV_W,
                m_cmb_PGain_W, m_cmb_PConvs_W, m_cmb_TGain_W, m_cmb_TConvs_W, m_cmb_TempCh_W, m_cmb_SupplyI_W, m_cmb_GateCon_W, m_cmb_TempSig_W);
            SelectCombo(m_cmb_PGain_Cal, ram.PGain_Slct & 0x1F);

            ram = CGlobalVar.RamCFG_300_W;      //下拉框的处理函数已按其选择重写寄存器
            // Selects the first table row whose six coefficients equal A0-A2 and B0-B2. With no
            // match, the stop-frequency combo keeps its current choice.
            for (int m = 0; m <= CGlobalVar.stic_nFiltTable.GetUpperBound(0); m++)
            {
                if (CGlobalVar.stic_nFiltTable[m, 0] == ram.A0 && CGlobalVar.stic_nFiltTable[m, 1] == ram.A1 && CGlobalVar.stic_nFiltTable[m, 2] == ram.A2
                    && CGlobalVar.stic_nFiltTable[m, 3] == ram.B0 && CGlobalVar.stic_nFiltTable[m, 4] == ram.B1 && CGlobalVar.stic_nFiltTable[m, 5] == ram.B2)
                {
                    SelectCombo(m_cmb_Filt_StopFreq, m);
                    break;
                }
            }

            RefreshEEPEdits(CGlobalVar.RamCFG_300_W, new TextBox[] { m_Edit_h0_W, m_Edit_h1_W, m_Edit_h2_W, m_Edit_h3_W, m_Edit_g0_W, m_Edit_g1_W, m_Edit_g2_W, m_Edit_g3_W,
                m_Edit_n0_W, m_Edit_n1_W, m_Edit_n2_W, m_Edit_n3_W, m_Edit_m0_W, m_Edit_m1_W, m_Edit_m2_W, m_Edit_m3_W,
                m_Edit_A0_W, m_Edit_A1_W, m_Edit_A2_W, m_Edit_B0_W, m_Edit_B1_W, m_Edit_B2_W,
                m_Edit_PgainCal_W, m_Edit_POfsetCal_W, m_Edit_TgainCal_W, m_Edit_TOfsetCal_W, m_Edit_DiagStatus_W, m_Edit_EEPLock_W,
                m_Edit_AFEDiagCfg_W, m_Edit_AFEDiagMask_W, m_Edit_Error1_W, m_Edit_Error2_W });
            RefreshOutputRan();
        }

        /// <summary>
        /// 刷新读出的寄存器配置
        /// </summary>
        private void RefreshReadCfgZone()
        {
            RefreshCfgCombos(CGlobalVar.RamCFG_300_R, m_Cmb_DACOutMode_R, m_cmb_DACGain_R, m_cmb_CurrOut_R, m_cmb_DACCap_R, m_cmb_PullUp_R, m_cmb_SupllyV_R,
                m_cmb_PGain_R, m_cmb_PConvs_R, m_cmb_TGain_R, m_cmb_TConvs_R, m_cmb_TempCh_R, m_cmb_SupplyI_R, m_cmb_GateCon_R, m_cmb_TempSig_R);
        }

        /// <summary>
        /// 刷新读出的EEPROM参数
        /// </summary>
        private void RefreshReadEEPZone()
        {
            tag_RAM ram = CGlobalVar.RamCFG_300_R;
            RefreshEEPEdits(ram, new TextBox[] { m_Edit_h0_R, m_Edit_h1_R, m_Edit_h2_R, m_Edit_h3_R, m_Edit_g0_R, m_Edit_g1_R, m_Edit_g2_R, m_Edit_g3_R,
                m_Edit_n0_R, m_Edit_n1_R, m_Edit_n2_R, m_Edit_n3_R, m_Edit_m0_R, m_Edit_m1_R, m_Edit_m2_R, m_Edit_m3_R,
                m_Edit_A0_R, m_Edit_A1_R, m_Edit_A2_R, m_Edit_B0_R, m_Edit_B1_R, m_Edit_B2_R,
                m_Edit_PgainCal_R, m_Edit_POfsetCal_R, m_Edit_TgainCal_R, m_Edit_TOfsetCal_R, m_Edit_DiagStatus_R, m_Edit_EEPLock_R,
                m_Edit_AFEDiagCfg_R, m_Edit_AFEDiagMask_R, m_Edit_Error1_R, m_Edit_Error2_R });
            // Read-side range boxes use the same three-decimal format that RefreshOutputRan uses
            // for the write side.
            m_Edit_NomPressMin_R.Text = string.Format("{0:0.000}", ComputeOutputRan(ram.PLowNom));
            m_Edit_NomPressMax_R.Text = string.Format("{0:0.000}", ComputeOutputRan(ram.PHighNom));
            m_Edit_VClampMin_R.Text = string.Format("{0:0.000}", ComputeOutputRan(ram.PLowClam));
            m_Edit_VClampMax_R.Text = string.Format("{0:0.000}", ComputeOutputRan(ram.PHighClam));
        }

        /// <summary>
        /// 刷新标称输出及削顶输出
        /// </summary>
        private void RefreshOutputRan()
        {
            // Only the exact text 电流 gives mA; any other output mode, including an empty one,
            // shows V.
            string strUnit = (m_cmb_OutputMode.Text == "电流") ? "mA" : "V";
            m_label_Unit_Nommin.Text = strUnit;
            m_label_Unit_Nommax.Text = strUnit;
            m_label_Unit_Clampmin.Text = strUnit;
            m_label_Unit_Clampmax.Text = strUnit;
            m_Edit_NomPressMin_W.Text = string.Format("{0:0.000}", ComputeOutputRan(CGlobalVar.RamCFG_300_W.PLowNom));
            m_Edit_NomPressMax_W.Text = string.Format("{0:0.000}", ComputeOutputRan(CGlobalVar.RamCFG_300_W.PHighNom));
            m_Edit_VClampMin_W.Text = string.Format("{0:0.000}", ComputeOutputRan(CGlobalVar.RamCFG_300_W.PLowClam));
            m_Edit_VClampMax_W.Text = string.Format("{0:0.000}", ComputeOutputRan(CGlobalVar.RamCFG_300_W.PHighClam));
        }

        /// <summary>
        /// 采样按钮：已采样为绿色，否则为红色
        /// </summary>
        private void RefreshSamBtn()
        {
            bool[] bDown = { m_bT1P1_Down, m_bT1P2_Down, m_bT1P3_Down, m_bT1P4_Down, m_bT2P1_Down, m_bT2P2_Down, m_bT2P3_Down, m_bT2P4_Down,
                m_bT3P1_Down, m_bT3P2_Down, m_bT3P3_Down, m_bT3P4_Down, m_bT4P1_Down, m_bT4P2_Down, m_bT4P3_Down, m_bT4P4_Down };
            Button[] buttons = SamButtons();
            // Both arrays follow index (T-1)*4+P-1 (e.g. T2P3 is 6) and must stay in step.
            for (int i = 0; i < 16; i++)
            {
                buttons[i].BackgroundImage = bDown[i] ? D03.Properties.Resources.sambuttongreen : D03.Properties.Resources.sambuttonred;
            }
        }

        /// <summary>
        /// 16个采样按钮，序号(T-1)*4+P-1
        /// </summary>
        private Button[] SamButtons()
        {
            return new Button[] { m_button_SamT1P1, m_button_SamT1P2, m_button_SamT1P3, m_button_SamT1P4, m_button_SamT2P1, m_button_SamT2P2, m_button_SamT2P3, m_button_SamT2P4,
                m_button_SamT3P1, m_button_SamT3P2, m_button_SamT3P3, m_button_SamT3P4, m_button_SamT4P1, m_button_SamT4P2, m_button_SamT4P3, m_button_SamT4P4 };
        }

        /// <summary>
        /// 模块列表颜色：未选中、已选中、已计算参数
        /// </summary>
        private void RefreshListViewColor()
        {
            foreach (ListViewItem item in m_listView_main.Items)
            {
                if (!item.Checked)
                {
                    item.BackColor = Color.White;
                }
                else if (item.SubItems[9].Text.Trim() == "")
                {
                    item.BackColor = Color.LightYellow;
                }
                else
                {
                    item.BackColor = Color.LightGreen;
                }
            }
        }
    }
}
