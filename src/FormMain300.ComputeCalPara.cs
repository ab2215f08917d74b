/*
 * Computes calibration coefficients for each checked module row in m_listView_main when the button
 * is clicked. First it validates the first checked row: it must be initialised and its mode must
 * match m_cmb_CalMode. It also makes sure OWI is active. Then, for every checked row, it reads and
 * verifies the module's ID words, parses the comma-separated readings held in sub-items 5, 6 and
 * 7, and scales them for ComputeCalPara. The resulting coefficients are written into the shared
 * CGlobalVar.RamCFG_300_W. Each module overwrites that structure, so its values are copied as text
 * into sub-item 9 before the next row is handled.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace D03
{
    public partial class FormMain300 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Several early returns leave rows already processed in their updated state but skip
        /// RefreshListViewColor and the completion message: no checked row, an uninitialised row, a
        /// declined mode change, a failed OWI activation, or a bad pressure or temperature span.
        /// </summary>
        private void m_button_ComputeCalPara_Click(object sender, EventArgs e)
        {
            //等待测试线程空闲
            while (ListeningTh == true)
            {
                Application.DoEvents();
            }

            string ReplyResult;
            string[] SubtrStringArray = new string[16];
            int k, i, j;
            UInt16 nAddr;
            // ModSum is the number of rows to visit. Convert.ToInt32 throws on non-numeric combo
            // text. m_listView_main must hold at least ModSum items, or Items[i] throws below.
            int ModSum = Convert.ToInt32(m_cmb_SysNum.Text.Trim());
            int p_Offset, p_Gain;
            int Th_Offset, Th_Gain;
            int CRC16;

            // These values carry over between iterations of the per-module loop. Every branch that
            // writes PadcOfst/PadcGain assigns p_Offset and p_Gain first. Only the temperature
            // branches write Th_Offset/Th_Gain, and they assign them first. So no module's
            // registers get the previous module's scaling.
            p_Offset = 0;
            p_Gain = 0;
            Th_Offset = 0;
            Th_Gain = 0;

            //计算单台模块系数

            //判一下哪台模块连接
            for (i = 0; i < ModSum; i++)
            {
                // Stops at the first checked row. i then holds its index, and only that row is
                // tested for initialisation and mode below, even when several rows are checked.
                if (m_listView_main.Items[i].Checked == true)
                {
                    break;
                }
            }
            // i reaches ModSum only when none of the first ModSum rows is checked; for example,
            // ModSum 4 with no checked boxes leaves i at 4. The message reads "no connected module
            // found".
            if (i >= ModSum)
            {
                MessageBox.Show("未发现连接模块！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            //判断该台模块是否已经初始化
            if (m_listView_main.Items[i].SubItems[2].Text == "")
            {
                // An empty sub-item 2 on the first checked row counts as not initialised ("module
                // not yet initialised"). The handler stops before any module traffic.
                MessageBox.Show("模块尚未初始化！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            //判断校准模式是否修改
            if (m_listView_main.Items[i].SubItems[8].Text != m_cmb_CalMode.Text)
            {
                // Sub-item 8 holds the row's calibration mode text, and a difference from the
                // combo needs confirmation. On Yes, the combo text is copied into sub-item 8 of
                // every one of the ModSum rows, checked or not, so the per-module dispatch then
                // sees one mode for all rows. On No, nothing changes and the handler returns.
                if (MessageBox.Show("是否改变校准模式?", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question)
                    == DialogResult.Yes)
                {
                 
                    // This loop reuses i. Its value is not read again before the per-module loop
                    // resets it to 0.
                    for (i = 0; i < ModSum; i++)
                    {
                        m_listView_main.Items[i].SubItems[8].Text = m_cmb_CalMode.Text;
                    }
                }
                else
                {
                    return;
                }
            }

            //判OWI
            if (m_Edit_OWIState_Cal.Text == "OWI关闭")
            {
                // Only the calibration page's state box is tested. The text "OWI关闭" (closed)
                // triggers a prompt: Cancel ends the handler, and OK tries SendCmdActiveOWI(0).
                if (MessageBox.Show("OWI通信尚未激活，是否重新激活", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk)
                    == DialogResult.Cancel)
                {
                    return;
                }
                else
                {
                    if (SendCmdActiveOWI(0) == false)
                    {
                        // On failure, both the main and the calibration state boxes get the closed
                        // text in red so they agree. The handler then stops before any coefficient
                        // work.
                        MessageBox.Show("OWI激活失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        m_Edit_OWIState.Text = "OWI关闭";
                        m_Edit_OWIState.BackColor = Color.Red;
                        m_Edit_OWIState_Cal.Text = "OWI关闭";
                        m_Edit_OWIState_Cal.BackColor = Color.Red;
                        return;
                    }
                    else
                    {
                        // On success, both state boxes show the open text in green. The
                        // calibration OWI button caption becomes "测量模式" (measurement mode).
                        m_button_OWIACT_Cal.Text = "测量模式";
                        m_Edit_OWIState.Text = "OWI打开";
                        m_Edit_OWIState.BackColor = Color.Green;
                        m_Edit_OWIState_Cal.Text = "OWI打开";
                        m_Edit_OWIState_Cal.BackColor = Color.Green;
                    }
                }
            }

            // Called once, after every check has passed and before the per-module loop starts.
            ComputeDacCal();
            
            // Scratch values shared by the pressure stage and, in the temperature modes, by the
            // temperature stage of each module. Every stage reassigns all three before reading
            // them.
            double MaxData = 0.0;
            double MinData = 0.0;
            double AbsMaxData = 0.0;
            //逐台计算
            for (i = 0; i < ModSum; i++)
            {
                // Only rows still checked are handled. Within the same iteration a row can be
                // unchecked by a failed read, the ID check, an unknown mode or an out-of-range
                // coefficient.
                if (m_listView_main.Items[i].Checked == true)
                {
                    int OWI_IDH, OWI_IDL, CoarseGain, FineGain;
                    // Module addresses are one-based: row 0 is address 1 and row 3 is address 4.
                    nAddr = (UInt16)(i+1);
                    /********************读取平台传感器模块类官方属信息并判断模块是否连接***********************/
                    if (SendCmdReadEEPZoneSearch(nAddr, 80) == true)
                    {
                        // After a successful read, CGlobalVar.CacheData holds little-endian words.
                        // Word n is CacheData[2n+1] shifted left 8, ORed with CacheData[2n], so
                        // bytes 0x34, 0x12 give 0x1234. Words 0 and 1 form the ID, word 2 must
                        // equal 5995, and word 3 must match the CRC computed below.
                        OWI_IDH = (UInt16)(CGlobalVar.CacheData[1] << 8 | CGlobalVar.CacheData[0]);
                        OWI_IDL = (UInt16)(CGlobalVar.CacheData[3] << 8 | CGlobalVar.CacheData[2]);
                        //得到平台传感器模块类的ChipType GainError和CRC
                        CoarseGain = (UInt16)(CGlobalVar.CacheData[5] << 8 | CGlobalVar.CacheData[4]);
                        FineGain = (UInt16)(CGlobalVar.CacheData[7] << 8 | CGlobalVar.CacheData[6]);
                        //回读模块的信息
                        for (int s = 0; s < 6; s++)
                        {
                            // Copies the first six reply bytes (ID words and word 2) into the
                            // ConvertData buffer. crc16 then covers exactly those six bytes; word
                            // 3 is not part of its input.
                            ConvertData[s] = (byte)CGlobalVar.CacheData[s];
                        }
                        CRC16 = CGlobalVar.m_SerialComu.crc16(ConvertData,6);
                        // The CRC is shifted right by one before the comparison. The stored word 3
                        // must therefore equal crc16 >> 1; for example, a CRC of 0x8002 must be
                        // stored as 0x4001.
                        CRC16 = CRC16>>1;
                        // Both conditions must hold for the module to be accepted. Failing either
                        // one writes "非法模块" (illegal module) into sub-item 1 and unchecks the row,
                        // so the calibration block below is skipped for it.
                        if (CoarseGain == 5995 && FineGain == CRC16)// 判断读取ID对否
                        {
                            // The displayed ID is the decimal text of the two words joined with no
                            // separator. Words 12 and 345 show as "12345", and so do 123 and 45.
                            ReplyResult = Convert.ToString(OWI_IDH) + Convert.ToString(OWI_IDL);
                            m_listView_main.Items[i].SubItems[1].Text = ReplyResult;
                        }
                        else
                        {
                            m_listView_main.Items[i].SubItems[1].Text = "非法模块";
                            m_listView_main.Items[i].Checked = false;
                        }
                    }
                    else
                    {
                        // A failed read only unchecks the row; sub-item 1 keeps whatever text it
                        // already had.
                        m_listView_main.Items[i].Checked = false;
                    }
                    /*****************************************************/
                    if (m_listView_main.Items[i].Checked == true)
                    {
                        //判断模式
                        if (m_listView_main.Items[i].SubItems[8].Text == "2P-1T")
                        {
                            double[] CadcArray2P1T = new double[2];
                            double[] DeltaPressArray2P1T = new double[2];
                            double[] Coe2P1T = new double[2];
                            double[] NabsPressArrayAftCal2P1T = new double[2];

                            //计算单台模块的系数
                            ReplyResult = m_listView_main.Items[i].SubItems[5].Text;
                            SubtrStringArray = ReplyResult.Split(',');

                            // ADC readings are divided by 16384, so 8192 becomes 0.5. The
                            // coefficients are later multiplied by the same 16384 before being
                            // rounded into registers.
                            CadcArray2P1T[0] = Convert.ToDouble(SubtrStringArray[4].Trim()) / 16384;//cA1
                            CadcArray2P1T[1] = Convert.ToDouble(SubtrStringArray[6].Trim()) / 16384;//cB1

                            // Pressures are read from the same field positions as the ADC
                            // readings, so entry n of both arrays describes the same point.
                            ReplyResult = m_listView_main.Items[i].SubItems[6].Text;
                            SubtrStringArray = ReplyResult.Split(',');

                            DeltaPressArray2P1T[0] = Convert.ToDouble(SubtrStringArray[4].Trim());
                            DeltaPressArray2P1T[1] = Convert.ToDouble(SubtrStringArray[6].Trim());

                            // A span under 1 between the two pressure points counts as a failed
                            // acquisition. The return leaves the whole handler, so later rows are
                            // not processed and RefreshListViewColor and the completion message
                            // are skipped.
                            if (Math.Abs(DeltaPressArray2P1T[1] - DeltaPressArray2P1T[0]) < 1)
                            {
                                MessageBox.Show("压力采集错误！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return;
                            }
                            //计算对应的全局abs 
                            MaxData = GetMaxData(2, DeltaPressArray2P1T);
                            MinData = GetMinData(2, DeltaPressArray2P1T);
                            // AbsMaxData is the larger magnitude of MaxData and MinData; for
                            // example, 400 for MaxData 400 and MinData -100.
                            AbsMaxData = (Math.Abs(MaxData) > Math.Abs(MinData)) ? Math.Abs(MaxData) : Math.Abs(MinData);
                            // The gain scales AbsMaxData to 24000 when MinData is below
                            // -AbsMaxData/2, and to 32000 otherwise. The (int) cast truncates, so
                            // the scaled magnitude never exceeds the target. Example: AbsMaxData
                            // 400 with MinData 100 gives p_Gain 80 (400 × 80 = 32000), while
                            // MinData -400 gives p_Gain 60.
                            if (MinData < -AbsMaxData / 2)
                            {
                                p_Gain = (int)(24000.0 / AbsMaxData);
                            }
                            else
                            {
                                p_Gain = (int)(32000.0 / AbsMaxData);
                            }
                            //将采集的原始压力值扩大GlobalAbs倍
                            for (j = 0; j < 2; j++)
                            {
                                // Every point is scaled in place by p_Gain. MinData is scaled the
                                // same way next, so the offset is worked out in the scaled range.
                                DeltaPressArray2P1T[j] = DeltaPressArray2P1T[j] * p_Gain;
                            }
                            MinData *= p_Gain;

                            // The offset moves the scaled minimum to -20000 when it is below
                            // 12000, or to -5000 when it is from 12000 up to 27000; otherwise a
                            // fixed -32768 is used. Example: MinData 100 with p_Gain 80 gives
                            // 8000, so p_Offset = -28000. MinData -400 with p_Gain 60 gives
                            // -24000, so p_Offset = 4000.
                            if (MinData < 12000)
                            {
                                p_Offset = (int)(-20000 - MinData);
                            }
                            else if (MinData < 27000)
                            {
                                p_Offset = (int)(-5000 - MinData);
                            }
                            else
                            {
                                p_Offset = -32768;
                            }


                            for (j = 0; j < 2; j++)
                            {
                                // Shifts each point by p_Offset and divides by 16384. In the first
                                // example, 8000 becomes -20000/16384 ≈ -1.2207 and 32000 becomes
                                // 4000/16384 ≈ 0.2441.
                                DeltaPressArray2P1T[j] = (DeltaPressArray2P1T[j] + p_Offset) / 16384;
                            }

                            // The 1T modes have no temperature readings. They pass an all-ones
                            // array in the slot the temperature modes fill with scaled
                            // temperatures, together with a temperature count of 1.
                            NabsPressArrayAftCal2P1T[0] = 1;
                            NabsPressArrayAftCal2P1T[1] = 1;

                            //计算系数
                            ComputeCalPara(CadcArray2P1T, DeltaPressArray2P1T, NabsPressArrayAftCal2P1T, 2, 1, Coe2P1T);

                            //检验系数
                            for (j = 0; j < 2; j++)
                            {
                                // Any coefficient outside -2..2 unchecks the row, and the scan
                                // stops at the first such value. With the ×16384 scaling below, ±2
                                // corresponds to ±32768.
                                if (Coe2P1T[j] > 2 || Coe2P1T[j] < -2)
                                {
                                    m_listView_main.Items[i].Checked = false;
                                    break;
                                }
                            }
 
                            //系数转换为hexX成员
                            k = RoundToInt(Coe2P1T[0] * 16384);
                            // Each coefficient is multiplied by 16384, rounded with RoundToInt and
                            // cast to UInt16. In the default unchecked context the cast keeps the
                            // low 16 bits, so -0.5 becomes -8192 and is stored as 57344. In 2P-1T
                            // only h0 and g0 carry coefficients. Every other coefficient field is
                            // cleared so nothing left in the shared structure by a previous module
                            // survives.
                            CGlobalVar.RamCFG_300_W.h0 = (UInt16)k;
                            CGlobalVar.RamCFG_300_W.h1 = 0;
                            CGlobalVar.RamCFG_300_W.h2 = 0;
                            CGlobalVar.RamCFG_300_W.h3 = 0;
                            k = RoundToInt(Coe2P1T[1] * 16384);
                            CGlobalVar.RamCFG_300_W.g0 = (UInt16)k;
                            CGlobalVar.RamCFG_300_W.g1 = 0;
                            CGlobalVar.RamCFG_300_W.g2 = 0;
                            CGlobalVar.RamCFG_300_W.g3 = 0;
                            CGlobalVar.RamCFG_300_W.n0 = 0;
                            CGlobalVar.RamCFG_300_W.n1 = 0;
                            CGlobalVar.RamCFG_300_W.n2 = 0;
                            CGlobalVar.RamCFG_300_W.n3 = 0;
                            CGlobalVar.RamCFG_300_W.m0 = 0;
                            CGlobalVar.RamCFG_300_W.m1 = 0;
                            CGlobalVar.RamCFG_300_W.m2 = 0;
                            CGlobalVar.RamCFG_300_W.m3 = 0;
                            // The pressure offset and gain use the same UInt16 cast, so p_Offset
                            // -28000 is stored as 37536. Without temperature points, a temperature
                            // offset of 0 and a gain of 1 are written.
                            CGlobalVar.RamCFG_300_W.PadcOfst = (UInt16)p_Offset;
                            CGlobalVar.RamCFG_300_W.PadcGain = (UInt16)p_Gain;
                            CGlobalVar.RamCFG_300_W.TadcOfst = 0;
                            CGlobalVar.RamCFG_300_W.TadcGain = 1;
                        }


                        else if (m_listView_main.Items[i].SubItems[8].Text == "3P-1T")
                        {
                            // 3P-1T takes three pressure points at one temperature, from fields 4,
                            // 5 and 6 of sub-items 5 and 6. Each string needs at least seven
                            // fields.
                            double[] CadcArray3P1T = new double[3];
                            double[] DeltaPressArray3P1T = new double[3];
                            double[] Coe3P1T = new double[3];
                            double[] NabsPressArrayAftCal3P1T = new double[3];

                            //计算单台模块的系数
                            ReplyResult = m_listView_main.Items[i].SubItems[5].Text;
                            SubtrStringArray = ReplyResult.Split(',');

                            // The same division by 16384 as in 2P-1T applies to all three ADC
                            // readings.
                            CadcArray3P1T[0] = Convert.ToDouble(SubtrStringArray[4].Trim()) / 16384;//cA1
                            CadcArray3P1T[1] = Convert.ToDouble(SubtrStringArray[5].Trim()) / 16384;//cB1
                            CadcArray3P1T[2] = Convert.ToDouble(SubtrStringArray[6].Trim()) / 16384;//cB1
                            ReplyResult = m_listView_main.Items[i].SubItems[6].Text;
                            SubtrStringArray = ReplyResult.Split(',');

                            DeltaPressArray3P1T[0] = Convert.ToDouble(SubtrStringArray[4].Trim());
                            DeltaPressArray3P1T[1] = Convert.ToDouble(SubtrStringArray[5].Trim());
                            DeltaPressArray3P1T[2] = Convert.ToDouble(SubtrStringArray[6].Trim());
                            // The span test compares only the first and third points. A difference
                            // below 1 reports a pressure error and leaves the whole handler.
                            if (Math.Abs(DeltaPressArray3P1T[2] - DeltaPressArray3P1T[0]) < 1)
                            {
                                MessageBox.Show("压力采集错误！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return;
                            }
                            //计算对应的全局abs 
                            MaxData = GetMaxData(3, DeltaPressArray3P1T);
                            MinData = GetMinData(3, DeltaPressArray3P1T);
                            AbsMaxData = 0.0;
                            AbsMaxData = (Math.Abs(MaxData) > Math.Abs(MinData)) ? Math.Abs(MaxData) : Math.Abs(MinData);
                            if (MinData < -AbsMaxData / 2)
                            {
                                p_Gain = (int)(24000.0 / AbsMaxData);
                            }
                            else
                            {
                                p_Gain = (int)(32000.0 / AbsMaxData);
                            }

                            //将采集的原始压力值扩大GlobalAbs倍
                            for (j = 0; j < 3; j++)
                            {
                                DeltaPressArray3P1T[j] = DeltaPressArray3P1T[j] * p_Gain;

                            }
                            MinData *= p_Gain;
                            if (MinData < 12000)
                            {
                                p_Offset = (int)(-20000 - MinData);
                            }
                            else if (MinData < 27000)
                            {
                            	p_Offset = (int)(-5000 - MinData);
                            }
                            else
                            {
                            	p_Offset = -32768;
                            }

                            // Shifts by p_Offset and divides by 16384, exactly as in 2P-1T.
                            for (j = 0; j < 3; j++)
                            {
                                DeltaPressArray3P1T[j] = (DeltaPressArray3P1T[j] + p_Offset) / 16384;
                            }

                            // All three entries are 1 and the temperature count passed is 1,
                            // matching the 2P-1T pattern.
                            NabsPressArrayAftCal3P1T[0] = 1;
                            NabsPressArrayAftCal3P1T[1] = 1;
                            NabsPressArrayAftCal3P1T[2] = 1;

                            ComputeCalPara(CadcArray3P1T, DeltaPressArray3P1T, NabsPressArrayAftCal3P1T, 3, 1, Coe3P1T);

                            //检验系数
                            for (j = 0; j < 3; j++)
                            {
                                // The same -2..2 check, over three coefficients.
                                if (Coe3P1T[j] > 2 || Coe3P1T[j] < -2)
                                {
                                    m_listView_main.Items[i].Checked = false;
                                    break;
                                }
                            }
                            //系数转换为hexX成员
                            k = RoundToInt(Coe3P1T[0] * 16384);
                            CGlobalVar.RamCFG_300_W.h0 = (UInt16)k;
                            CGlobalVar.RamCFG_300_W.h1 = 0;
                            CGlobalVar.RamCFG_300_W.h2 = 0;
                            CGlobalVar.RamCFG_300_W.h3 = 0;
                            k = RoundToInt(Coe3P1T[1] * 16384);
                            CGlobalVar.RamCFG_300_W.g0 = (UInt16)k;
                            CGlobalVar.RamCFG_300_W.g1 = 0;
                            CGlobalVar.RamCFG_300_W.g2 = 0;
                            CGlobalVar.RamCFG_300_W.g3 = 0;
                            k = RoundToInt(Coe3P1T[2] * 16384);
                            CGlobalVar.RamCFG_300_W.n0 = (UInt16)k;
                            CGlobalVar.RamCFG_300_W.n1 = 0;
                            CGlobalVar.RamCFG_300_W.n2 = 0;
                            CGlobalVar.RamCFG_300_W.n3 = 0;
                            CGlobalVar.RamCFG_300_W.m0 = 0;
                            CGlobalVar.RamCFG_300_W.m1 = 0;
                            CGlobalVar.RamCFG_300_W.m2 = 0;
                            CGlobalVar.RamCFG_300_W.m3 = 0;
                            CGlobalVar.RamCFG_300_W.PadcOfst = (UInt16)p_Offset;
                            CGlobalVar.RamCFG_300_W.PadcGain = (UInt16)p_Gain;
                            CGlobalVar.RamCFG_300_W.TadcOfst = 0;
                            CGlobalVar.RamCFG_300_W.TadcGain = 1;
                        }


                        else if (m_listView_main.Items[i].SubItems[8].Text == "4P-1T")
                        {
                            // 4P-1T takes four pressure points at one temperature, from fields 4
                            // to 7. The strings need at least eight fields.
                            double[] CadcArray4P1T = new double[4];
                            double[] DeltaPressArray4P1T = new double[4];
                            double[] Coe4P1T = new double[4];
                            double[] NabsPressArrayAftCal4P1T = new double[4];

                            //计算单台模块的系数
                            ReplyResult = m_listView_main.Items[i].SubItems[5].Text;
                            SubtrStringArray = ReplyResult.Split(',');

                            CadcArray4P1T[0] = Convert.ToDouble(SubtrStringArray[4].Trim()) / 16384;//cA1
                            CadcArray4P1T[1] = Convert.ToDouble(SubtrStringArray[5].Trim()) / 16384;//cB1
                            CadcArray4P1T[2] = Convert.ToDouble(SubtrStringArray[6].Trim()) / 16384;//cB1
                            CadcArray4P1T[3] = Convert.ToDouble(SubtrStringArray[7].Trim()) / 16384;//cB1

                            ReplyResult = m_listView_main.Items[i].SubItems[6].Text;
                            SubtrStringArray = ReplyResult.Split(',');

                            DeltaPressArray4P1T[0] = Convert.ToDouble(SubtrStringArray[4].Trim());
                            DeltaPressArray4P1T[1] = Convert.ToDouble(SubtrStringArray[5].Trim());
                            DeltaPressArray4P1T[2] = Convert.ToDouble(SubtrStringArray[6].Trim());
                            DeltaPressArray4P1T[3] = Convert.ToDouble(SubtrStringArray[7].Trim());
                            // The span test compares the first and fourth points.
                            if (Math.Abs(DeltaPressArray4P1T[3] - DeltaPressArray4P1T[0]) < 1)
                            {
                                MessageBox.Show("压力采集错误！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return;
                            }
                            //计算对应的全局abs 
                            MaxData = GetMaxData(4, DeltaPressArray4P1T);
                            MinData = GetMinData(4, DeltaPressArray4P1T);
                            AbsMaxData = (Math.Abs(MaxData) > Math.Abs(MinData)) ? Math.Abs(MaxData) : Math.Abs(MinData);
                            if (MinData < -AbsMaxData / 2)
                            {
                                p_Gain = (int)(24000.0 / AbsMaxData);
                            }
                            else
                            {
                                p_Gain = (int)(32000.0 / AbsMaxData);
                            }
                            //将采集的原始压力值扩大GlobalAbs倍
                            for (j = 0; j < 4; j++)
                            {
                                // Scaling, offset and division follow the same rules as the other
                                // 1T branches, applied over four points.
                                DeltaPressArray4P1T[j] = DeltaPressArray4P1T[j] * p_Gain;

                            }
                            MinData *= p_Gain;
                            if (MinData < 12000)
                            {
                                p_Offset = (int)(-20000 - MinData);
                            }
                            else if (MinData < 27000)
                            {
                            	p_Offset = (int)(-5000 - MinData);
                            }
                            else
                            {
                            	p_Offset = -32768;
                            }

                            for (j = 0; j < 4; j++)
                            {
                                DeltaPressArray4P1T[j] = (DeltaPressArray4P1T[j] + p_Offset) / 16384;
                            }

                            // Four ones and a temperature count of 1 stand in for temperature, as
                            // in the other 1T modes.
                            NabsPressArrayAftCal4P1T[0] = 1;
                            NabsPressArrayAftCal4P1T[1] = 1;
                            NabsPressArrayAftCal4P1T[2] = 1;
                            NabsPressArrayAftCal4P1T[3] = 1;

                            ComputeCalPara(CadcArray4P1T, DeltaPressArray4P1T, NabsPressArrayAftCal4P1T, 4, 1, Coe4P1T);

                            //检验系数
                            for (j = 0; j < 4; j++)
                            {
                                if (Coe4P1T[j] > 2 || Coe4P1T[j] < -2)
                                {
                                    m_listView_main.Items[i].Checked = false;
                                    break;
                                }
                            }
                            //系数转换为hexX成员
                            k = RoundToInt(Coe4P1T[0] * 16384);
                            CGlobalVar.RamCFG_300_W.h0 = (UInt16)k;
                            CGlobalVar.RamCFG_300_W.h1 = 0;
                            CGlobalVar.RamCFG_300_W.h2 = 0;
                            CGlobalVar.RamCFG_300_W.h3 = 0;
                            k = RoundToInt(Coe4P1T[1] * 16384);
                            CGlobalVar.RamCFG_300_W.g0 = (UInt16)k;
                            CGlobalVar.RamCFG_300_W.g1 = 0;
                            CGlobalVar.RamCFG_300_W.g2 = 0;
                            CGlobalVar.RamCFG_300_W.g3 = 0;
                            k = RoundToInt(Coe4P1T[2] * 16384);
                            CGlobalVar.RamCFG_300_W.n0 = (UInt16)k;
                            CGlobalVar.RamCFG_300_W.n1 = 0;
                            CGlobalVar.RamCFG_300_W.n2 = 0;
                            CGlobalVar.RamCFG_300_W.n3 = 0;
                            k = RoundToInt(Coe4P1T[3] * 16384);
                            CGlobalVar.RamCFG_300_W.m0 = (UInt16)k;
                            CGlobalVar.RamCFG_300_W.m1 = 0;
                            CGlobalVar.RamCFG_300_W.m2 = 0;
                            CGlobalVar.RamCFG_300_W.m3 = 0;
                            CGlobalVar.RamCFG_300_W.PadcOfst = (UInt16)p_Offset;
                            CGlobalVar.RamCFG_300_W.PadcGain = (UInt16)p_Gain;
                            CGlobalVar.RamCFG_300_W.TadcOfst = 0;
                            CGlobalVar.RamCFG_300_W.TadcGain = 1;
                        }


                        else if (m_listView_main.Items[i].SubItems[8].Text == "2P-2T")
                        {
                            // 2P-2T takes two pressures at each of two temperatures: four points
                            // and four coefficients. It uses ADC and pressure fields 0, 2, 4 and
                            // 6. The first two points pair with temperature field 0 and the last
                            // two with temperature field 1, as set up below.
                            double[] CadcArray2P2T = new double[4];
                            double[] DeltaPressArray2P2T = new double[4];
                            double[] Coe2P2T = new double[4];

                            //计算单台模块的系数
                            ReplyResult = m_listView_main.Items[i].SubItems[5].Text;
                            SubtrStringArray = ReplyResult.Split(',');

                            CadcArray2P2T[0] = Convert.ToDouble(SubtrStringArray[0].Trim()) / 16384;//cA1
                            CadcArray2P2T[1] = Convert.ToDouble(SubtrStringArray[2].Trim()) / 16384;//cB1
                            CadcArray2P2T[2] = Convert.ToDouble(SubtrStringArray[4].Trim()) / 16384;//cB1
                            CadcArray2P2T[3] = Convert.ToDouble(SubtrStringArray[6].Trim()) / 16384;//cB1

                            ReplyResult = m_listView_main.Items[i].SubItems[6].Text;
                            SubtrStringArray = ReplyResult.Split(',');

                            DeltaPressArray2P2T[0] = Convert.ToDouble(SubtrStringArray[0].Trim());
                            DeltaPressArray2P2T[1] = Convert.ToDouble(SubtrStringArray[2].Trim());
                            DeltaPressArray2P2T[2] = Convert.ToDouble(SubtrStringArray[4].Trim());
                            DeltaPressArray2P2T[3] = Convert.ToDouble(SubtrStringArray[6].Trim());
                            // Unlike the 1T modes, the span test compares points 2 and 3, the two
                            // pressures taken with temperature field 1.
                            if (Math.Abs(DeltaPressArray2P2T[3] - DeltaPressArray2P2T[2]) < 1)
                            {
                                MessageBox.Show("压力采集错误！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return;
                            }
                            //计算对应的全局abs 
                            MaxData = GetMaxData(4, DeltaPressArray2P2T);
                            MinData = GetMinData(4, DeltaPressArray2P2T);
                            AbsMaxData = (Math.Abs(MaxData) > Math.Abs(MinData)) ? Math.Abs(MaxData) : Math.Abs(MinData);
                            if (MinData < -AbsMaxData / 2)
                            {
                                p_Gain = (int)(24000.0 / AbsMaxData);
                            }
                            else
                            {
                                p_Gain = (int)(32000.0 / AbsMaxData);
                            }
                            //将采集的原始压力值扩大GlobalAbs倍

                            for (j = 0; j < 4; j++)
                            {
                                DeltaPressArray2P2T[j] = DeltaPressArray2P2T[j] * p_Gain;

                            }

                            MinData *= p_Gain;
                            if (MinData < 12000)
                            {
                                p_Offset = (int)(-20000 - MinData);
                            }
                            else if (MinData < 27000)
                            {
                            	p_Offset = (int)(-5000 - MinData);
                            }
                            else
                            {
                            	p_Offset = -32768;
                            }
                            
                            for (j = 0; j < 4; j++)
                            {
                                DeltaPressArray2P2T[j] = (DeltaPressArray2P2T[j] + p_Offset) / 16384;
                            }

                            //温度数组

                            double[] DeltaTargetArray2P2T = new double[4];
                            // Sub-item 7 holds comma-separated temperatures. Each one is repeated
                            // for every pressure point taken at it: entries 0–1 use field 0 and
                            // entries 2–3 use field 1. The string needs at least two fields.
                            ReplyResult = m_listView_main.Items[i].SubItems[7].Text;
                            SubtrStringArray = ReplyResult.Split(',');

                            DeltaTargetArray2P2T[0] = Convert.ToDouble(SubtrStringArray[0].Trim());
                            DeltaTargetArray2P2T[1] = Convert.ToDouble(SubtrStringArray[0].Trim());
                            DeltaTargetArray2P2T[2] = Convert.ToDouble(SubtrStringArray[1].Trim());
                            DeltaTargetArray2P2T[3] = Convert.ToDouble(SubtrStringArray[1].Trim());

                            // Compares the first and last entries, which hold the two distinct
                            // temperatures. A difference under 1 reports a temperature error and
                            // ends the whole handler.
                            if (Math.Abs(DeltaTargetArray2P2T[3] - DeltaTargetArray2P2T[0]) < 1)
                            {
                                MessageBox.Show("温度采集错误！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return;
                            }

                            MaxData = GetMaxData(4, DeltaTargetArray2P2T);
                            MinData = GetMinData(4, DeltaTargetArray2P2T);
                            AbsMaxData = (Math.Abs(MaxData) > Math.Abs(MinData)) ? Math.Abs(MaxData) : Math.Abs(MinData);
                            // The temperature gain scales the largest magnitude to at most 20000
                            // (truncated), and the offset puts the scaled minimum at -12000, with
                            // no sign branch. Example: temperatures 25 and 85 give Th_Gain 235
                            // (20000/85 ≈ 235.3), a scaled minimum of 5875 and Th_Offset -17875.
                            // Then 25 becomes -12000/16384 ≈ -0.7324 and 85 becomes 2100/16384 ≈
                            // 0.1282.
                            Th_Gain = (int)(20000.0 / AbsMaxData);
                            for (j = 0; j < 4; j++)
                            {
                                DeltaTargetArray2P2T[j] = DeltaTargetArray2P2T[j] * Th_Gain;
                            }
                            MinData *= Th_Gain;
                            Th_Offset = (int)(-12000 - MinData);
                            for (j = 0; j < 4; j++)
                            {
                                DeltaTargetArray2P2T[j] = (DeltaTargetArray2P2T[j] + Th_Offset) / 16384;
                            }
                            // Pressure and temperature counts are passed as 2 and 2. The code then
                            // checks and converts 2 × 2 = 4 entries of Coe2P2T.
                            ComputeCalPara(CadcArray2P2T, DeltaPressArray2P2T, DeltaTargetArray2P2T, 2, 2, Coe2P2T);
                            //检验系数
                            for (j = 0; j < 4; j++)
                            {
                                if (Coe2P2T[j] > 2 || Coe2P2T[j] < -2)
                                {
                                    m_listView_main.Items[i].Checked = false;
                                    break;
                                }
                            }
                            //系数转换为hexX成员
                            k = RoundToInt(Coe2P2T[0] * 16384);
                            // Coefficients go out in groups of T, one group per letter.
                            // Coefficient c lands in group c / T (h, g, n, m) at slot c % T. Here,
                            // 0 and 1 go to h0 and h1, and 2 and 3 to g0 and g1.
                            CGlobalVar.RamCFG_300_W.h0 = (UInt16)k;
                            k = RoundToInt(Coe2P2T[1] * 16384);
                            CGlobalVar.RamCFG_300_W.h1 = (UInt16)k;
                            CGlobalVar.RamCFG_300_W.h2 = 0;
                            CGlobalVar.RamCFG_300_W.h3 = 0;
                            k = RoundToInt(Coe2P2T[2] * 16384);
                            CGlobalVar.RamCFG_300_W.g0 = (UInt16)k;
                            k = RoundToInt(Coe2P2T[3] * 16384);
                            CGlobalVar.RamCFG_300_W.g1 = (UInt16)k;
                            CGlobalVar.RamCFG_300_W.g2 = 0;
                            CGlobalVar.RamCFG_300_W.g3 = 0;
                            CGlobalVar.RamCFG_300_W.n0 = 0;
                            CGlobalVar.RamCFG_300_W.n1 = 0;
                            CGlobalVar.RamCFG_300_W.n2 = 0;
                            CGlobalVar.RamCFG_300_W.n3 = 0;
                            CGlobalVar.RamCFG_300_W.m0 = 0;
                            CGlobalVar.RamCFG_300_W.m1 = 0;
                            CGlobalVar.RamCFG_300_W.m2 = 0;
                            CGlobalVar.RamCFG_300_W.m3 = 0;
                            // Unlike the 1T modes, the computed temperature offset and gain are
                            // written. Th_Offset -17875 is stored as 47661.
                            CGlobalVar.RamCFG_300_W.PadcOfst = (UInt16)p_Offset;
                            CGlobalVar.RamCFG_300_W.PadcGain = (UInt16)p_Gain;
                            CGlobalVar.RamCFG_300_W.TadcOfst = (UInt16)Th_Offset;
                            CGlobalVar.RamCFG_300_W.TadcGain = (UInt16)Th_Gain;
                        }

                        else if (m_listView_main.Items[i].SubItems[8].Text == "3P-3T")
                        {
                            // 3P-3T takes three pressures at each of three temperatures: nine
                            // points. It uses fields 0–2, 4–6 and 8–10, skipping every fourth
                            // field, so field 4t + p becomes point 3t + p. Sub-items 5 and 6 need
                            // at least eleven fields.
                            double[] CadcArray3P3T = new double[9];
                            double[] DeltaPressArray3P3T = new double[9];
                            double[] Coe3P3T = new double[9];

                            //计算单台模块的系数
                            ReplyResult = m_listView_main.Items[i].SubItems[5].Text;
                            SubtrStringArray = ReplyResult.Split(',');

                            CadcArray3P3T[0] = Convert.ToDouble(SubtrStringArray[0].Trim()) / 16384;//cA1
                            CadcArray3P3T[1] = Convert.ToDouble(SubtrStringArray[1].Trim()) / 16384;//cB1
                            CadcArray3P3T[2] = Convert.ToDouble(SubtrStringArray[2].Trim()) / 16384;//cB1
                            CadcArray3P3T[3] = Convert.ToDouble(SubtrStringArray[4].Trim()) / 16384;//cB1
                            CadcArray3P3T[4] = Convert.ToDouble(SubtrStringArray[5].Trim()) / 16384;//cB1
                            CadcArray3P3T[5] = Convert.ToDouble(SubtrStringArray[6].Trim()) / 16384;//cB1
                            CadcArray3P3T[6] = Convert.ToDouble(SubtrStringArray[8].Trim()) / 16384;//cB1
                            CadcArray3P3T[7] = Convert.ToDouble(SubtrStringArray[9].Trim()) / 16384;//cB1
                            CadcArray3P3T[8] = Convert.ToDouble(SubtrStringArray[10].Trim()) / 16384;//cC3

                            ReplyResult = m_listView_main.Items[i].SubItems[6].Text;
                            SubtrStringArray = ReplyResult.Split(',');

                            DeltaPressArray3P3T[0] = Convert.ToDouble(SubtrStringArray[0].Trim());
                            DeltaPressArray3P3T[1] = Convert.ToDouble(SubtrStringArray[1].Trim());
                            DeltaPressArray3P3T[2] = Convert.ToDouble(SubtrStringArray[2].Trim());
                            DeltaPressArray3P3T[3] = Convert.ToDouble(SubtrStringArray[4].Trim());
                            DeltaPressArray3P3T[4] = Convert.ToDouble(SubtrStringArray[5].Trim());
                            DeltaPressArray3P3T[5] = Convert.ToDouble(SubtrStringArray[6].Trim());
                            DeltaPressArray3P3T[6] = Convert.ToDouble(SubtrStringArray[8].Trim());
                            DeltaPressArray3P3T[7] = Convert.ToDouble(SubtrStringArray[9].Trim());
                            DeltaPressArray3P3T[8] = Convert.ToDouble(SubtrStringArray[10].Trim());
                            // The span test uses points 3 and 5, the first and last pressure taken
                            // with temperature field 1.
                            if (Math.Abs(DeltaPressArray3P3T[5] - DeltaPressArray3P3T[3]) < 1)
                            {
                                MessageBox.Show("压力采集错误！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return;
                            }
                            //计算对应的全局abs 
                            MaxData = GetMaxData(9, DeltaPressArray3P3T);
                            MinData = GetMinData(9, DeltaPressArray3P3T);
                            AbsMaxData = (Math.Abs(MaxData) > Math.Abs(MinData)) ? Math.Abs(MaxData) : Math.Abs(MinData);
                            if (MinData < -AbsMaxData / 2)
                            {
                                p_Gain = (int)(24000.0 / AbsMaxData);
                            }
                            else
                            {
                                p_Gain = (int)(32000.0 / AbsMaxData);
                            }
                            //将采集的原始压力值扩大GlobalAbs倍

                            for (j = 0; j < 9; j++)
                            {
                                // Pressure gain and offset follow the same rules as the other
                                // branches, applied over nine points.
                                DeltaPressArray3P3T[j] = DeltaPressArray3P3T[j] * p_Gain;

                            }

                            MinData *= p_Gain;
                            if (MinData < 12000)
                            {
                                p_Offset = (int)(-20000 - MinData);
                            }
                            else if (MinData < 27000)
                            {
                            	p_Offset = (int)(-5000 - MinData);
                            }
                            else
                            {
                            	p_Offset = -32768;
                            }

                            for (j = 0; j < 9; j++)
                            {
                                DeltaPressArray3P3T[j] = (DeltaPressArray3P3T[j] + p_Offset) / 16384;
                            }

                            //温度数组

                            double[] DeltaTargetArray3P3T = new double[9];
                            // Three temperature fields, each repeated for three consecutive
                            // points: entries 0–2 use field 0, 3–5 use field 1 and 6–8 use field
                            // 2.
                            ReplyResult = m_listView_main.Items[i].SubItems[7].Text;
                            SubtrStringArray = ReplyResult.Split(',');

                            DeltaTargetArray3P3T[0] = Convert.ToDouble(SubtrStringArray[0].Trim());
                            DeltaTargetArray3P3T[1] = Convert.ToDouble(SubtrStringArray[0].Trim());
                            DeltaTargetArray3P3T[2] = Convert.ToDouble(SubtrStringArray[0].Trim());
                            DeltaTargetArray3P3T[3] = Convert.ToDouble(SubtrStringArray[1].Trim());
                            DeltaTargetArray3P3T[4] = Convert.ToDouble(SubtrStringArray[1].Trim());
                            DeltaTargetArray3P3T[5] = Convert.ToDouble(SubtrStringArray[1].Trim());
                            DeltaTargetArray3P3T[6] = Convert.ToDouble(SubtrStringArray[2].Trim());
                            DeltaTargetArray3P3T[7] = Convert.ToDouble(SubtrStringArray[2].Trim());
                            DeltaTargetArray3P3T[8] = Convert.ToDouble(SubtrStringArray[2].Trim());

                            // Compares entries 0 and 8, the first and third temperatures.
                            if (Math.Abs(DeltaTargetArray3P3T[8] - DeltaTargetArray3P3T[0]) < 1)
                            {
                                MessageBox.Show("温度采集错误！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return;
                            }

                            MaxData = GetMaxData(9, DeltaTargetArray3P3T);
                            MinData = GetMinData(9, DeltaTargetArray3P3T);
                            AbsMaxData = (Math.Abs(MaxData) > Math.Abs(MinData)) ? Math.Abs(MaxData) : Math.Abs(MinData);
                            Th_Gain = (int)(20000.0 / AbsMaxData);
                            for (j = 0; j < 9; j++)
                            {
                                // The same temperature gain and -12000 offset rule as 2P-2T,
                                // applied over nine entries.
                                DeltaTargetArray3P3T[j] = DeltaTargetArray3P3T[j] * Th_Gain;
                            }
                            MinData *= Th_Gain;
                            Th_Offset = (int)(-12000 - MinData);
                            for (j = 0; j < 9; j++)
                            {
                                DeltaTargetArray3P3T[j] = (DeltaTargetArray3P3T[j] + Th_Offset) / 16384;
                            }
                            // Passed as 3 × 3; nine coefficients are then checked and converted.
                            ComputeCalPara(CadcArray3P3T, DeltaPressArray3P3T, DeltaTargetArray3P3T, 3, 3, Coe3P3T);
                            //检验系数
                            for (j = 0; j < 9; j++)
                            {
                                if (Coe3P3T[j] > 2 || Coe3P3T[j] < -2)
                                {
                                    m_listView_main.Items[i].Checked = false;
                                    break;
                                }
                            }
                            //系数转换为hexX成员
                            k = RoundToInt(Coe3P3T[0] * 16384);
                            CGlobalVar.RamCFG_300_W.h0 = (UInt16)k;
                            k = RoundToInt(Coe3P3T[1] * 16384);
                            CGlobalVar.RamCFG_300_W.h1 = (UInt16)k;
                            k = RoundToInt(Coe3P3T[2] * 16384);
                            CGlobalVar.RamCFG_300_W.h2 = (UInt16)k;
                            CGlobalVar.RamCFG_300_W.h3 = 0;
                            k = RoundToInt(Coe3P3T[3] * 16384);
                            CGlobalVar.RamCFG_300_W.g0 = (UInt16)k;
                            k = RoundToInt(Coe3P3T[4] * 16384);
                            CGlobalVar.RamCFG_300_W.g1 = (UInt16)k;
                            k = RoundToInt(Coe3P3T[5] * 16384);
                            CGlobalVar.RamCFG_300_W.g2 = (UInt16)k;
                            CGlobalVar.RamCFG_300_W.g3 = 0;
                            k = RoundToInt(Coe3P3T[6] * 16384);
                            CGlobalVar.RamCFG_300_W.n0 = (UInt16)k;
                            k = RoundToInt(Coe3P3T[7] * 16384);
                            CGlobalVar.RamCFG_300_W.n1 = (UInt16)k;
                            k = RoundToInt(Coe3P3T[8] * 16384);
                            CGlobalVar.RamCFG_300_W.n2 = (UInt16)k;
                            CGlobalVar.RamCFG_300_W.n3 = 0;
                            CGlobalVar.RamCFG_300_W.m0 = 0;
                            CGlobalVar.RamCFG_300_W.m1 = 0;
                            CGlobalVar.RamCFG_300_W.m2 = 0;
                            CGlobalVar.RamCFG_300_W.m3 = 0;
                            CGlobalVar.RamCFG_300_W.PadcOfst = (UInt16)p_Offset;
                            CGlobalVar.RamCFG_300_W.PadcGain = (UInt16)p_Gain;
                            CGlobalVar.RamCFG_300_W.TadcOfst = (UInt16)Th_Offset;
                            CGlobalVar.RamCFG_300_W.TadcGain = (UInt16)Th_Gain;
                        }
                        else if (m_listView_main.Items[i].SubItems[8].Text == "4P-4T")
                        {
                            // 4P-4T takes sixteen points from fields 0 to 15 of sub-items 5 and 6
                            // in order. Point 4t + p is field 4t + p, and the strings need at
                            // least sixteen fields.
                            double[] CadcArray4P4T = new double[16];
                            double[] DeltaPressArray4P4T = new double[16];
                            double[] Coe4P4T = new double[16];

                            //计算单台模块的系数
                            ReplyResult = m_listView_main.Items[i].SubItems[5].Text;
                            SubtrStringArray = ReplyResult.Split(',');

                            CadcArray4P4T[0] = Convert.ToDouble(SubtrStringArray[0].Trim()) / 16384;//cA1
                            CadcArray4P4T[1] = Convert.ToDouble(SubtrStringArray[1].Trim()) / 16384;//cB1
                            CadcArray4P4T[2] = Convert.ToDouble(SubtrStringArray[2].Trim()) / 16384;//cB1
                            CadcArray4P4T[3] = Convert.ToDouble(SubtrStringArray[3].Trim()) / 16384;//cB1
                            CadcArray4P4T[4] = Convert.ToDouble(SubtrStringArray[4].Trim()) / 16384;//cB1
                            CadcArray4P4T[5] = Convert.ToDouble(SubtrStringArray[5].Trim()) / 16384;//cB1
                            CadcArray4P4T[6] = Convert.ToDouble(SubtrStringArray[6].Trim()) / 16384;//cB1
                            CadcArray4P4T[7] = Convert.ToDouble(SubtrStringArray[7].Trim()) / 16384;//cB1
                            CadcArray4P4T[8] = Convert.ToDouble(SubtrStringArray[8].Trim()) / 16384;//cB1
                            CadcArray4P4T[9] = Convert.ToDouble(SubtrStringArray[9].Trim()) / 16384;//cB1
                            CadcArray4P4T[10] = Convert.ToDouble(SubtrStringArray[10].Trim()) / 16384;//cB1
                            CadcArray4P4T[11] = Convert.ToDouble(SubtrStringArray[11].Trim()) / 16384;//cB1
                            CadcArray4P4T[12] = Convert.ToDouble(SubtrStringArray[12].Trim()) / 16384;//cB1
                            CadcArray4P4T[13] = Convert.ToDouble(SubtrStringArray[13].Trim()) / 16384;//cB1
                            CadcArray4P4T[14] = Convert.ToDouble(SubtrStringArray[14].Trim()) / 16384;//cB1
                            CadcArray4P4T[15] = Convert.ToDouble(SubtrStringArray[15].Trim()) / 16384;//cC3

                            ReplyResult = m_listView_main.Items[i].SubItems[6].Text;
                            SubtrStringArray = ReplyResult.Split(',');

                            DeltaPressArray4P4T[0] = Convert.ToDouble(SubtrStringArray[0].Trim());
                            DeltaPressArray4P4T[1] = Convert.ToDouble(SubtrStringArray[1].Trim());
                            DeltaPressArray4P4T[2] = Convert.ToDouble(SubtrStringArray[2].Trim());
                            DeltaPressArray4P4T[3] = Convert.ToDouble(SubtrStringArray[3].Trim());
                            DeltaPressArray4P4T[4] = Convert.ToDouble(SubtrStringArray[4].Trim());
                            DeltaPressArray4P4T[5] = Convert.ToDouble(SubtrStringArray[5].Trim());
                            DeltaPressArray4P4T[6] = Convert.ToDouble(SubtrStringArray[6].Trim());
                            DeltaPressArray4P4T[7] = Convert.ToDouble(SubtrStringArray[7].Trim());
                            DeltaPressArray4P4T[8] = Convert.ToDouble(SubtrStringArray[8].Trim());
                            DeltaPressArray4P4T[9] = Convert.ToDouble(SubtrStringArray[9].Trim());
                            DeltaPressArray4P4T[10] = Convert.ToDouble(SubtrStringArray[10].Trim());
                            DeltaPressArray4P4T[11] = Convert.ToDouble(SubtrStringArray[11].Trim());
                            DeltaPressArray4P4T[12] = Convert.ToDouble(SubtrStringArray[12].Trim());
                            DeltaPressArray4P4T[13] = Convert.ToDouble(SubtrStringArray[13].Trim());
                            DeltaPressArray4P4T[14] = Convert.ToDouble(SubtrStringArray[14].Trim());
                            DeltaPressArray4P4T[15] = Convert.ToDouble(SubtrStringArray[15].Trim());
                            // The span test uses points 4 and 7, the first and last pressure taken
                            // with temperature field 1.
                            if (Math.Abs(DeltaPressArray4P4T[7] - DeltaPressArray4P4T[4]) < 1)
                            {
                                MessageBox.Show("压力采集错误！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return;
                            }
                            //计算对应的全局abs 
                            MaxData = GetMaxData(16, DeltaPressArray4P4T);
                            MinData = GetMinData(16, DeltaPressArray4P4T);
                            AbsMaxData = (Math.Abs(MaxData) > Math.Abs(MinData)) ? Math.Abs(MaxData) : Math.Abs(MinData);
                            if (MinData < -AbsMaxData / 2)
                            {
                                p_Gain = (int)(24000.0 / AbsMaxData);
                            }
                            else
                            {
                                p_Gain = (int)(32000.0 / AbsMaxData);
                            }
                            //将采集的原始压力值扩大GlobalAbs倍

                            for (j = 0; j < 16; j++)
                            {
                                // Pressure gain and offset follow the same rules, applied over all
                                // sixteen points.
                                DeltaPressArray4P4T[j] = DeltaPressArray4P4T[j] * p_Gain;

                            }

                            MinData *= p_Gain;
                            if (MinData < 12000)
                            {
                                p_Offset = (int)(-20000 - MinData);
                            }
                            else if (MinData < 27000)
                            {
                            	p_Offset = (int)(-5000 - MinData);
                            }
                            else
                            {
                            	p_Offset = -32768;
                            }

                            for (j = 0; j < 16; j++)
                            {
                                DeltaPressArray4P4T[j] = (DeltaPressArray4P4T[j] + p_Offset) / 16384;
                            }

                            //温度数组

                            double[] DeltaTargetArray4P4T = new double[16];
                            // Four temperature fields, each repeated for four consecutive points:
                            // entries 4t to 4t+3 use field t.
                            ReplyResult = m_listView_main.Items[i].SubItems[7].Text;
                            SubtrStringArray = ReplyResult.Split(',');

                            DeltaTargetArray4P4T[0] = Convert.ToDouble(SubtrStringArray[0].Trim());
                            DeltaTargetArray4P4T[1] = Convert.ToDouble(SubtrStringArray[0].Trim());
                            DeltaTargetArray4P4T[2] = Convert.ToDouble(SubtrStringArray[0].Trim());
                            DeltaTargetArray4P4T[3] = Convert.ToDouble(SubtrStringArray[0].Trim());
                            DeltaTargetArray4P4T[4] = Convert.ToDouble(SubtrStringArray[1].Trim());
                            DeltaTargetArray4P4T[5] = Convert.ToDouble(SubtrStringArray[1].Trim());
                            DeltaTargetArray4P4T[6] = Convert.ToDouble(SubtrStringArray[1].Trim());
                            DeltaTargetArray4P4T[7] = Convert.ToDouble(SubtrStringArray[1].Trim());
                            DeltaTargetArray4P4T[8] = Convert.ToDouble(SubtrStringArray[2].Trim());
                            DeltaTargetArray4P4T[9] = Convert.ToDouble(SubtrStringArray[2].Trim());
                            DeltaTargetArray4P4T[10] = Convert.ToDouble(SubtrStringArray[2].Trim());
                            DeltaTargetArray4P4T[11] = Convert.ToDouble(SubtrStringArray[2].Trim());
                            DeltaTargetArray4P4T[12] = Convert.ToDouble(SubtrStringArray[3].Trim());
                            DeltaTargetArray4P4T[13] = Convert.ToDouble(SubtrStringArray[3].Trim());
                            DeltaTargetArray4P4T[14] = Convert.ToDouble(SubtrStringArray[3].Trim());
                            DeltaTargetArray4P4T[15] = Convert.ToDouble(SubtrStringArray[3].Trim());

                            // Compares entries 0 and 15, the first and fourth temperatures.
                            if (Math.Abs(DeltaTargetArray4P4T[15] - DeltaTargetArray4P4T[0]) < 1)
                            {
                                MessageBox.Show("温度采集错误！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return;
                            }

                            MaxData = GetMaxData(16, DeltaTargetArray4P4T);
                            MinData = GetMinData(16, DeltaTargetArray4P4T);
                            AbsMaxData = (Math.Abs(MaxData) > Math.Abs(MinData)) ? Math.Abs(MaxData) : Math.Abs(MinData);
                            Th_Gain = (int)(20000.0 / AbsMaxData);
                            for (j = 0; j < 16; j++)
                            {
                                // The same temperature scaling rule as in the other temperature
                                // modes, applied over sixteen entries.
                                DeltaTargetArray4P4T[j] = DeltaTargetArray4P4T[j] * Th_Gain;
                            }
                            MinData *= Th_Gain;
                            Th_Offset = (int)(-12000 - MinData);
                            for (j = 0; j < 16; j++)
                            {
                                DeltaTargetArray4P4T[j] = (DeltaTargetArray4P4T[j] + Th_Offset) / 16384;
                            }
                            // Passed as 4 × 4. All sixteen coefficients are used, so every h, g, n
                            // and m slot receives a value and none is cleared.
                            ComputeCalPara(CadcArray4P4T, DeltaPressArray4P4T, DeltaTargetArray4P4T, 4, 4, Coe4P4T);
                            //检验系数
                            for (j = 0; j < 16; j++)
                            {
                                if (Coe4P4T[j] > 2 || Coe4P4T[j] < -2)
                                {
                                    m_listView_main.Items[i].Checked = false;
                                    break;
                                }
                            }
                            //系数转换为hexX成员
                            k = RoundToInt(Coe4P4T[0] * 16384);
                            CGlobalVar.RamCFG_300_W.h0 = (UInt16)k;
                            k = RoundToInt(Coe4P4T[1] * 16384);
                            CGlobalVar.RamCFG_300_W.h1 = (UInt16)k;
                            k = RoundToInt(Coe4P4T[2] * 16384);
                            CGlobalVar.RamCFG_300_W.h2 = (UInt16)k;
                            k = RoundToInt(Coe4P4T[3] * 16384);
                            CGlobalVar.RamCFG_300_W.h3 = (UInt16)k;
                            k = RoundToInt(Coe4P4T[4] * 16384);
                            CGlobalVar.RamCFG_300_W.g0 = (UInt16)k;
                            k = RoundToInt(Coe4P4T[5] * 16384);
                            CGlobalVar.RamCFG_300_W.g1 = (UInt16)k;
                            k = RoundToInt(Coe4P4T[6] * 16384);
                            CGlobalVar.RamCFG_300_W.g2 = (UInt16)k;
                            k = RoundToInt(Coe4P4T[7] * 16384);
                            CGlobalVar.RamCFG_300_W.g3 = (UInt16)k;
                            k = RoundToInt(Coe4P4T[8] * 16384);
                            CGlobalVar.RamCFG_300_W.n0 = (UInt16)k;
                            k = RoundToInt(Coe4P4T[9] * 16384);
                            CGlobalVar.RamCFG_300_W.n1 = (UInt16)k;
                            k = RoundToInt(Coe4P4T[10] * 16384);
                            CGlobalVar.RamCFG_300_W.n2 = (UInt16)k;
                            k = RoundToInt(Coe4P4T[11] * 16384);
                            CGlobalVar.RamCFG_300_W.n3 = (UInt16)k;
                            k = RoundToInt(Coe4P4T[12] * 16384);
                            CGlobalVar.RamCFG_300_W.m0 = (UInt16)k;
                            k = RoundToInt(Coe4P4T[13] * 16384);
                            CGlobalVar.RamCFG_300_W.m1 = (UInt16)k;
                            k = RoundToInt(Coe4P4T[14] * 16384);
                            CGlobalVar.RamCFG_300_W.m2 = (UInt16)k;
                            k = RoundToInt(Coe4P4T[15] * 16384);
                            CGlobalVar.RamCFG_300_W.m3 = (UInt16)k;
                            CGlobalVar.RamCFG_300_W.PadcOfst = (UInt16)p_Offset;
                            CGlobalVar.RamCFG_300_W.PadcGain = (UInt16)p_Gain;
                            CGlobalVar.RamCFG_300_W.TadcOfst = (UInt16)Th_Offset;
                            CGlobalVar.RamCFG_300_W.TadcGain = (UInt16)Th_Gain;
                        }




                        else
                        {
                            // Mode text matching none of the six names unchecks the row. The loop
                            // then moves on without touching RamCFG_300_W or writing sub-item 9.
                            m_listView_main.Items[i].Checked = false;
                            continue;
                        }

                        // Snapshots the shared RamCFG_300_W into sub-item 9 as twenty decimal
                        // values: the sixteen coefficient fields h0 to m3, then TadcGain,
                        // TadcOfst, PadcGain and PadcOfst. Gain comes before offset and
                        // temperature before pressure, the reverse of the assignment order above.
                        // Negative settings appear in their UInt16 form, such as 37536 for -28000.
                        ReplyResult = Convert.ToString(CGlobalVar.RamCFG_300_W.h0) + "," + Convert.ToString(CGlobalVar.RamCFG_300_W.h1) + ","
                            + Convert.ToString(CGlobalVar.RamCFG_300_W.h2) + "," + Convert.ToString(CGlobalVar.RamCFG_300_W.h3) + ","
                            + Convert.ToString(CGlobalVar.RamCFG_300_W.g0) + "," + Convert.ToString(CGlobalVar.RamCFG_300_W.g1) + ","
                            + Convert.ToString(CGlobalVar.RamCFG_300_W.g2) + "," + Convert.ToString(CGlobalVar.RamCFG_300_W.g3) + ","
                            + Convert.ToString(CGlobalVar.RamCFG_300_W.n0) + "," + Convert.ToString(CGlobalVar.RamCFG_300_W.n1) + ","
                            + Convert.ToString(CGlobalVar.RamCFG_300_W.n2) + "," + Convert.ToString(CGlobalVar.RamCFG_300_W.n3) + ","
                            + Convert.ToString(CGlobalVar.RamCFG_300_W.m0) + "," + Convert.ToString(CGlobalVar.RamCFG_300_W.m1) + ","
                            + Convert.ToString(CGlobalVar.RamCFG_300_W.m2) + "," + Convert.ToString(CGlobalVar.RamCFG_300_W.m3) + ","
                            + Convert.ToString(CGlobalVar.RamCFG_300_W.TadcGain) + "," + Convert.ToString(CGlobalVar.RamCFG_300_W.TadcOfst) + ","
                            + Convert.ToString(CGlobalVar.RamCFG_300_W.PadcGain) + "," + Convert.ToString(CGlobalVar.RamCFG_300_W.PadcOfst);
                        m_listView_main.Items[i].SubItems[9].Text = ReplyResult;
                    }
                }
            }

            // Reached only when no step returned early. After every row is processed, the list
            // colours are refreshed and "参数计算完成" (parameter computation finished) is shown.
            RefreshListViewColor();
            MessageBox.Show("参数计算完成！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

        }
    }
}
