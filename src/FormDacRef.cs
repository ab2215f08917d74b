/*
 * Lets the user view and change the four DAC reference codes kept in CGlobalVar and saves them to
 * SetDacRef.ini in the executable's folder. The constructor fills the boxes from CGlobalVar and
 * locks them, and the check box unlocks them. The OK handler parses all four, updates CGlobalVar,
 * then writes each to the INI file. The file also defines tag_RAM, a value-type image of
 * configuration registers whose positional indexer is what CGlobalVar's load, save and checksum
 * routines loop over.
 */
using System;
using System.Windows.Forms;


namespace D03
{
    public partial class FormDacRef : Form
    {
        public FormDacRef()
        {
            InitializeComponent();

            // Values appear as decimal text, e.g. DAC_MinV's initial 1894 shows as "1894", the
            // same form Convert.ToUInt16 parses back in the OK handler.
            m_Edit_DacRef05.Text = Convert.ToString(CGlobalVar.DAC_MinV);
            m_Edit_DacRef45.Text = Convert.ToString(CGlobalVar.DAC_MaxV);
            m_Edit_DacRef4.Text = Convert.ToString(CGlobalVar.DAC_MinI);
            m_Edit_DacRef20.Text = Convert.ToString(CGlobalVar.DAC_MaxI);

            // All four boxes start disabled, and only the check box handler enables them, so the
            // user must tick it before any value can be edited.
            m_Edit_DacRef05.Enabled = false;
            m_Edit_DacRef45.Enabled = false;
            m_Edit_DacRef4.Enabled = false;
            m_Edit_DacRef20.Enabled = false;
        }

        /// <summary>
        /// "确定"按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_button_MBOK_Click(object sender, EventArgs e)
        {
            // All four parses run before any global is touched. If one box holds "70000" (over
            // 65535), "-1", "abc" or nothing, the catch shows the error and returns with every
            // CGlobalVar value unchanged. Surrounding spaces are trimmed first, so " 1894 " parses
            // to 1894.
            UInt16 nMinV, nMaxV, nMinI, nMaxI;
            try
            {
                nMinV = Convert.ToUInt16(m_Edit_DacRef05.Text.Trim());
                nMaxV = Convert.ToUInt16(m_Edit_DacRef45.Text.Trim());
                nMinI = Convert.ToUInt16(m_Edit_DacRef4.Text.Trim());
                nMaxI = Convert.ToUInt16(m_Edit_DacRef20.Text.Trim());
            }
            catch
            {
                MessageBox.Show("数据格式错误！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // The globals take the new values before saving, so they keep them even if the INI
            // writes below fail.
            CGlobalVar.DAC_MinV = nMinV;
            CGlobalVar.DAC_MaxV = nMaxV;
            CGlobalVar.DAC_MinI = nMinI;
            CGlobalVar.DAC_MaxI = nMaxI;

            // The section is "DAC基准", and the keys "0.5", "4.5", "4" and "20" are written from the
            // boxes labelled "1V", "5V", "4mA" and "20mA" in that order.
            string sFilePath = Application.StartupPath + @"\SetDacRef.ini";

            // Each write is checked on its own: a failure shows a message and the remaining keys
            // are still written.
            string str = m_Edit_DacRef05.Text;
            bool bl = OperateIniFile.WriteIniData("DAC基准", "0.5", str, sFilePath);
            if (bl != true)
            {
                MessageBox.Show("参数保存失败!");
            }

            str = m_Edit_DacRef45.Text;
            bl = OperateIniFile.WriteIniData("DAC基准", "4.5", str, sFilePath);
            if (bl != true)
            {
                MessageBox.Show("参数保存失败!");
            }

            str = m_Edit_DacRef4.Text;
            bl = OperateIniFile.WriteIniData("DAC基准", "4", str, sFilePath);
            if (bl != true)
            {
                MessageBox.Show("参数保存失败!");
            }

            str = m_Edit_DacRef20.Text;
            bl = OperateIniFile.WriteIniData("DAC基准", "20", str, sFilePath);
            if (bl != true)
            {
                MessageBox.Show("参数保存失败!");
            }
        }

        /// <summary>
        /// Mirrors the check state onto all four boxes, so unticking disables them again without
        /// undoing text already typed.
        /// </summary>
        private void m_checkBox_Chgable_CheckedChanged(object sender, EventArgs e)
        {
            m_Edit_DacRef05.Enabled = m_checkBox_Chgable.Checked;
            m_Edit_DacRef45.Enabled = m_checkBox_Chgable.Checked;

            m_Edit_DacRef4.Enabled = m_checkBox_Chgable.Checked;
            m_Edit_DacRef20.Enabled = m_checkBox_Chgable.Checked;
        }
    }

    #region//RAM
    /// <summary>
    ///  一个挺方便的结构--400H~42FH
    /// </summary>
    internal struct tag_RAM
    {

        /// <summary>
        /// The slot count that callers loop up to; CGlobalVar passes 49. The indexer never reads
        /// it, so it does not limit which positions map to a field.
        /// </summary>
        public int tagLength;

        /// <summary>
        /// The 48 UInt16 register fields are reached by position through the indexer, h0 at 0
        /// through CRC at 47, in declaration order.
        /// </summary>
        public UInt16 h0;//0H AFE偏置设定
        //　　H1　AFE灵敏度设定
        //　　H2　AFE 2阶补偿系数
        //　　H3 AFE 3阶补偿系数

        public UInt16 h1;//1H AFE灵敏度设定

        public UInt16 h2;//2H AFE 2阶补偿系数
        public UInt16 h3;//3H AFE 3阶补偿系数

        public UInt16 g0;//4H差压ADC增益
        public UInt16 g1;//5H差压ADC失调

        public UInt16 g2;//6H温度采样校正增益
        public UInt16 g3;//7H温度采样校正失调
        //　　8H ADC正向满度TP_FSP采样值
        //　　9H ADC负向满度TP_FSN采样值
        //　　AH温度AD1采样值
        //　　BH温差AD2采样值定的温度

        public UInt16 n0;//8H ADC正向满度TP_FSP采样值

        public UInt16 n1;//9H ADC负向满度TP_FSN采样值

        public UInt16 n2;//AH温度AD1采样值
        public UInt16 n3;//BH温差AD2采样值定的温度
        //　　CH温度AD2采样值
        //　　DH差压满度设定――数字正向满度
        //　　EH差压满度设定――数字负向满度
        //　　FH差压输出增益――数字调整参数
        public UInt16 m0;//CH温度AD2采样值

        public UInt16 m1;//DH差压满度设定――数字正向满度
        public UInt16 m2;//EH差压满度设定――数字负向满度
        public UInt16 m3;//FH差压输出增益――数字调整参数

        //　　10H差压零位失调
        //　　11H 16ｍA对应DAC码设定
        //　　12H DAC增益设定

        public UInt16 A0;//10H差压零位失调
        public UInt16 A1;//11H 16ｍA对应DAC码设定
        public UInt16 A2;//12H DAC增益设定
        //　　13H P整形比例
        //　　14H温度整形比例
        //　　15H输出下限设定
        //　　16H输出上限设定

        public UInt16 B0;//13H P整形比例
        public UInt16 B1;//14H温度整形比例
        public UInt16 B2;//15H输出下限设定

        //　　17H时间常数设定
        //　　18H DAC寄存器
        //　　19HDAC配置寄存器
        //　　1AH操作级控制寄存器
        //　　1BH电桥供电控制寄存器
        //　　1CH差压增益切换
        //　　1DH温度增益切换

        public UInt16 DAC_Reg0;//18H DAC寄存器
        public UInt16 DAC_CFG;//19HDAC配置寄存器
        public UInt16 OpStage_CTL;//1AH操作级控制寄存器
        public UInt16 BRDG_CTL;//1BH电桥供电控制寄存器
        public UInt16 PGain_Slct;//1CH差压增益切换
        public UInt16 TGain_Slct;//1DH温度增益切换

        //　　1EH供电电压补偿控制
        //　　1FH门控管控制
        //　　20H 压敏电阻上的控制电压校正
        //　　21H差压掉电标称值
        //　　22H差压停电标称值
        //　　23H差压削顶 上限
        //　　24H差压削顶 下限
        //　　25H 差压ADC增益
        //　　26H差压ADC 失调在控制器被复位后的当前采样值

        public UInt16 ITemp_CTL;//1EH供电电压补偿控制
        /// <summary>
        /// ITemp_CTL through PadcOfst occupy indexer positions 28 to 36.
        /// </summary>
        public UInt16 Gate_CTL;//1FH门控管控制
        public UInt16 Temp_SE;//20H 压敏电阻上的控制电压校正
        public UInt16 PLowNom;//21H差压掉电标称值
        public UInt16 PHighNom;//22H差压停电标称值
        public UInt16 PLowClam;//23H差压削顶 上限
        public UInt16 PHighClam;//24H差压削顶 下限
        public UInt16 PadcGain;//25H 差压ADC增益
        public UInt16 PadcOfst;//26H差压ADC 失调在控制器被复位后的当前采样值


        //　　27H诊断寄存器
        //　　28H EEPROM锁定寄存器
        //　　29HAFE诊断控制
        //　　2AHAFE诊断屏蔽
        //　　2BH差压故障设定
        //　　2CH温度故障设置
        //　　2DH温度ADC增益
        //　　2EH温度ADC 失调
        //　　2FH序列号1----SN1
        //　　30H序列号2
        //　　31H校验和

        public UInt16 Diag_stus;//27H诊断寄存器
        /// <summary>
        /// Diag_stus through CRC occupy indexer positions 37 to 47.
        /// </summary>
        public UInt16 EEPLock;//28H EEPROM锁定寄存器
        public UInt16 AFEDiag_CFG;//29HAFE诊断控制
        public UInt16 AFEDiag_MSK;//2AHAFE诊断屏蔽
        public UInt16 Fault1_CFG;//2BH差压故障设定
        public UInt16 Fault2_CFG;//2CH温度故障设置
        public UInt16 TadcGain;//2DH温度ADC增益
        public UInt16 TadcOfst;//2EH温度ADC 失调
        public UInt16 SN1;//2FH序列号1----SN1
        public UInt16 SN2;//30H序列号2
        /// <summary>
        /// Filled by CGlobalVar.CalcuCHKS with the bitwise complement of the 16-bit slot sum.
        /// </summary>
        public UInt16 CRC;//31H校验和

        /// <summary>
        /// A struct constructor must assign every field before it returns, so each register is
        /// zeroed here along with the length. new tag_RAM(49) therefore reports 49 slots, all
        /// reading 0.
        /// </summary>
        public tag_RAM(int nLength)
        {
            tagLength = nLength;

            h0 = 0;//0H AFE偏置设定
            h1 = 0;//1H AFE灵敏度设定
            h2 = 0;//2H AFE 2阶补偿系数
            h3 = 0;//3H AFE 3阶补偿系数
            g0 = 0;//4H差压ADC增益
            g1 = 0;//5H差压ADC失调
            g2 = 0;//6H温度采样校正增益
            g3 = 0;//7H温度采样校正失调
            n0 = 0;//8H ADC正向满度TP_FSP采样值
            n1 = 0;//9H ADC负向满度TP_FSN采样值
            n2 = 0;//AH温度AD1采样值
            n3 = 0;//BH温差AD2采样值定的温度
            m0 = 0;//CH温度AD2采样值
            m1 = 0;//DH差压满度设定――数字正向满度
            m2 = 0;//EH差压满度设定――数字负向满度
            m3 = 0;//FH差压输出增益――数字调整参数
            A0 = 0;//10H差压零位失调
            A1 = 0;//11H 16ｍA对应DAC码设定
            A2 = 0;//12H DAC增益设定
            B0 = 0;//13H P整形比例
            B1 = 0;//14H温度整形比例
            B2 = 0;//15H输出下限设定
            DAC_Reg0 = 0;//18H DAC寄存器
            DAC_CFG = 0;//19HDAC配置寄存器
            OpStage_CTL = 0;//1AH操作级控制寄存器
            BRDG_CTL = 0;//1BH电桥供电控制寄存器
            PGain_Slct = 0;//1CH差压增益切换
            TGain_Slct = 0;//1DH温度增益切换
            ITemp_CTL = 0;//1EH供电电压补偿控制
            Gate_CTL = 0;//1FH门控管控制
            Temp_SE = 0;//20H 压敏电阻上的控制电压校正
            PLowNom = 0;//21H差压掉电标称值
            PHighNom = 0;//22H差压停电标称值
            PLowClam = 0;//23H差压削顶 上限
            PHighClam = 0;//24H差压削顶 下限
            PadcGain = 0;//25H 差压ADC增益
            PadcOfst = 0;//26H差压ADC 失调在控制器被复位后的当前采样值
            Diag_stus = 0;//27H诊断寄存器
            EEPLock = 0;//28H EEPROM锁定寄存器
            AFEDiag_CFG = 0;//29HAFE诊断控制
            AFEDiag_MSK = 0;//2AHAFE诊断屏蔽
            Fault1_CFG = 0;//2BH差压故障设定
            Fault2_CFG = 0;//2CH温度故障设置
            TadcGain = 0;//2DH温度ADC增益
            TadcOfst = 0;//2EH温度ADC 失调
            SN1 = 0;//2FH序列号1----SN1
            SN2 = 0;//30H序列号2
            CRC = 0;//31H校验和
        }

        /// <summary>
        /// Maps a position to a field through a fixed switch. Getter and setter must keep the same
        /// numbering, or load, save and checksum would disagree about which register a slot holds.
        /// </summary>
        public UInt16 this[int i]
        {
            get
            {
                // Any position outside 0–47, negative or 48 and above, reads as 0 rather than
                // throwing.
                switch (i)
                {
                    case 0:
                        return h0;
                    case 1:
                        return h1;
                    case 2:
                        return h2;
                    case 3:
                        return h3;
                    case 4:
                        return g0;
                    case 5:
                        return g1;
                    case 6:
                        return g2;
                    case 7:
                        return g3;
                    case 8:
                        return n0;
                    case 9:
                        return n1;
                    case 10:
                        return n2;
                    case 11:
                        return n3;
                    case 12:
                        return m0;
                    case 13:
                        return m1;
                    case 14:
                        return m2;
                    case 15:
                        return m3;
                    case 16:
                        return A0;
                    case 17:
                        return A1;
                    case 18:
                        return A2;
                    case 19:
                        return B0;
                    case 20:
                        return B1;
                    case 21:
                        return B2;
                    // Position 22 is DAC_Reg0, marked 18H, because no field carries 16H or 17H.
                    // From here on the position is two below the hex address in the field
                    // comments.
                    case 22:
                        return DAC_Reg0;
                    case 23:
                        return DAC_CFG;
                    case 24:
                        return OpStage_CTL;
                    case 25:
                        return BRDG_CTL;
                    case 26:
                        return PGain_Slct;
                    case 27:
                        return TGain_Slct;
                    case 28:
                        return ITemp_CTL;
                    case 29:
                        return Gate_CTL;
                    case 30:
                        return Temp_SE;
                    case 31:
                        return PLowNom;
                    case 32:
                        return PHighNom;
                    case 33:
                        return PLowClam;
                    case 34:
                        return PHighClam;
                    case 35:
                        return PadcGain;
                    case 36:
                        return PadcOfst;
                    case 37:
                        return Diag_stus;
                    case 38:
                        return EEPLock;
                    case 39:
                        return AFEDiag_CFG;
                    case 40:
                        return AFEDiag_MSK;
                    case 41:
                        return Fault1_CFG;
                    case 42:
                        return Fault2_CFG;
                    case 43:
                        return TadcGain;
                    case 44:
                        return TadcOfst;
                    case 45:
                        return SN1;
                    case 46:
                        return SN2;
                    // Position 47 is the checksum, so a loop that stores every slot, as OpenCfg
                    // does, also replaces CRC with the value from the file.
                    case 47:
                        return CRC;
                    default:
                        return 0;
                }
            }
            // Because tag_RAM is a value type, this changes only the variable it is called on:
            // writing through CGlobalVar.RamCFG_300_W changes that field in place, while a local
            // copy leaves it untouched.
            set
            {
                switch (i)
                {
                    case 0:
                        h0 = value;
                        break;
                    case 1:
                        h1 = value;
                        break;
                    case 2:
                        h2 = value;
                        break;
                    case 3:
                        h3 = value;
                        break;
                    case 4:
                        g0 = value;
                        break;
                    case 5:
                        g1 = value;
                        break;
                    case 6:
                        g2 = value;
                        break;
                    case 7:
                        g3 = value;
                        break;
                    case 8:
                        n0 = value;
                        break;
                    case 9:
                        n1 = value;
                        break;
                    case 10:
                        n2 = value;
                        break;
                    case 11:
                        n3 = value;
                        break;
                    case 12:
                        m0 = value;
                        break;
                    case 13:
                        m1 = value;
                        break;
                    case 14:
                        m2 = value;
                        break;
                    case 15:
                        m3 = value;
                        break;
                    case 16:
                        A0 = value;
                        break;
                    case 17:
                        A1 = value;
                        break;
                    case 18:
                        A2 = value;
                        break;
                    case 19:
                        B0 = value;
                        break;
                    case 20:
                        B1 = value;
                        break;
                    case 21:
                        B2 = value;
                        break;
                    // Uses the same position 22 as the getter, so the two-below offset from the
                    // hex address holds for writes too.
                    case 22:
                        DAC_Reg0 = value;
                        break;
                    case 23:
                        DAC_CFG = value;
                        break;
                    case 24:
                        OpStage_CTL = value;
                        break;
                    case 25:
                        BRDG_CTL = value;
                        break;
                    case 26:
                        PGain_Slct = value;
                        break;
                    case 27:
                        TGain_Slct = value;
                        break;
                    case 28:
                        ITemp_CTL = value;
                        break;
                    case 29:
                        Gate_CTL = value;
                        break;
                    case 30:
                        Temp_SE = value;
                        break;
                    case 31:
                        PLowNom = value;
                        break;
                    case 32:
                        PHighNom = value;
                        break;
                    case 33:
                        PLowClam = value;
                        break;
                    case 34:
                        PHighClam = value;
                        break;
                    case 35:
                        PadcGain = value;
                        break;
                    case 36:
                        PadcOfst = value;
                        break;
                    case 37:
                        Diag_stus = value;
                        break;
                    case 38:
                        EEPLock = value;
                        break;
                    case 39:
                        AFEDiag_CFG = value;
                        break;
                    case 40:
                        AFEDiag_MSK = value;
                        break;
                    case 41:
                        Fault1_CFG = value;
                        break;
                    case 42:
                        Fault2_CFG = value;
                        break;
                    case 43:
                        TadcGain = value;
                        break;
                    case 44:
                        TadcOfst = value;
                        break;
                    case 45:
                        SN1 = value;
                        break;
                    case 46:
                        SN2 = value;
                        break;
                    case 47:
                        CRC = value;
                        break;
                    // Writes to any position outside 0–47 are dropped, so slot 48 of a 49-slot
                    // image still reads 0 after OpenCfg stores a value there.
                    default:
                        break;
                }
            }
        }
    }
    #endregion
}
