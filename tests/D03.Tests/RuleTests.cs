/*
 * Tests the computations the calibration and config jobs rely on. The matrix inverse and the
 * private form methods (ComputeCalPara, ComputeOutputRan, ComputePG_Ofs, ComputeDacCal) are called
 * through Station against known values. The tests also cover the way config combos round-trip
 * through the RAM bits, the INI reader and writer, and two refusals that need the board or the
 * calibration database. Form tests without a port use Station(null). The board tests share
 * BoardFixture, and the module's ID block is put back when a test has changed it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;
using D03;
using Xunit;

namespace D03.Tests
{
    /// <summary>The rules the jobs rest on.</summary>
    [Collection("board")]
    public class RuleTests
    {
        private readonly BoardFixture m_board;

        public RuleTests(BoardFixture board)
        {
            m_board = board;
        }

        [Fact]
        public void Matrix_converse_inverts_and_gives_null_when_singular()
        {
            // A has determinant 4·(18−5) − 7·(9−2) + 2·(15−12) = 9, so it is invertible.
            double[,] a = { { 4, 7, 2 }, { 3, 6, 1 }, { 2, 5, 3 } };
            Matrix m = new Matrix(3, 3);
            for (int i = 0; i < 3; i++)
                for (int j = 0; j < 3; j++)
                    m[i, j] = a[i, j];
            // Checked by multiplying A with the result: each entry must match the identity matrix
            // to 9 decimal places.
            Matrix inv = Matrix.converse(m);
            for (int i = 0; i < 3; i++)
            {
                for (int j = 0; j < 3; j++)
                {
                    double sum = 0;
                    for (int k = 0; k < 3; k++)
                        sum += a[i, k] * inv[k, j];
                    Assert.Equal(i == j ? 1.0 : 0.0, sum, 9);
                }
            }
            Matrix singular = new Matrix(2, 2);
            // The second row is twice the first, so the determinant is 0 and converse returns
            // null.
            singular[0, 0] = 1; singular[0, 1] = 2; singular[1, 0] = 2; singular[1, 1] = 4;
            Assert.Null(Matrix.converse(singular));
        }

        [Fact]
        public void ComputeCalPara_recovers_a_known_fit_and_fails_on_repeated_points()
        {
            using (Station s = new Station(null))
            {
                // 2P-2T: V = K0 + K1*T + K2*P + K3*P*T
                double[] k = { 0.1, 0.2, 0.3, 0.4 };
                // Two pressures times two temperatures give four points for the four coefficients,
                // so the fit is exact and must give back k.
                double[] p = { 0.2, 0.2, 0.8, 0.8 };
                double[] t = { 0.1, 0.5, 0.1, 0.5 };
                double[] v = new double[4];
                for (int i = 0; i < 4; i++)
                    v[i] = k[0] + k[1] * t[i] + k[2] * p[i] + k[3] * p[i] * t[i];
                double[] fit = new double[4];
                Assert.True((bool)s.Call("ComputeCalPara", v, p, t, 2, 2, fit));
                for (int i = 0; i < 4; i++)
                    Assert.Equal(k[i], fit[i], 9);

                // 3P-1T: V = K0 + K1*P + K2*P^2
                double[] p3 = { -0.5, 0.1, 0.9 };
                // With a single temperature, T is 1 at every point and only P varies.
                double[] one = { 1, 1, 1 };
                double[] v3 = new double[3];
                for (int i = 0; i < 3; i++)
                    v3[i] = 0.25 - 0.5 * p3[i] + 0.75 * p3[i] * p3[i];
                double[] fit3 = new double[3];
                Assert.True((bool)s.Call("ComputeCalPara", v3, p3, one, 3, 1, fit3));
                Assert.Equal(new[] { 0.25, -0.5, 0.75 }, Array.ConvertAll(fit3, x => Math.Round(x, 9)));

                // Three equal pressures make the system singular, so ComputeCalPara returns false.
                Assert.False((bool)s.Call("ComputeCalPara", v3, new double[] { 0.3, 0.3, 0.3 }, one, 3, 1, new double[3]));
            }
        }

        [Fact]
        public void ComputeOutputRan_converts_both_ways_for_current_and_voltage()
        {
            using (Station s = new Station(null))
            {
                // Current output with the DAC gain off: 4 maps to DAC_MinI and 20 maps to 10443.
                s.Select("m_cmb_OutputMode", "电流");
                s.Select("m_cmb_DACGain_W", "关闭");
                Assert.Equal(CGlobalVar.DAC_MinI, (ushort)s.Call("ComputeOutputRan", 4.0f));
                Assert.Equal((ushort)10443, (ushort)s.Call("ComputeOutputRan", 20.0f));
                // The ushort overload converts back: 10443 gives 20 to within 2 decimals.
                Assert.Equal(20.0, (float)s.Call("ComputeOutputRan", (ushort)10443), 2);

                s.Select("m_cmb_OutputMode", "绝对电压");
                // At gain 6.67V/V, the 1 to 5 span maps to DAC_MinV through DAC_MaxV.
                s.Select("m_cmb_DACGain_W", "6.67V/V");
                Assert.Equal(CGlobalVar.DAC_MinV, (ushort)s.Call("ComputeOutputRan", 1.0f));
                Assert.Equal(CGlobalVar.DAC_MaxV, (ushort)s.Call("ComputeOutputRan", 5.0f));
                Assert.Equal(5.0, (float)s.Call("ComputeOutputRan", CGlobalVar.DAC_MaxV), 4);

                s.Select("m_cmb_DACGain_W", "2.00V/V");
                // At gain 2.00V/V, 2.0 maps to 13107.
                Assert.Equal((ushort)13107, (ushort)s.Call("ComputeOutputRan", 2.0f));
                Assert.Equal(2.0, (float)s.Call("ComputeOutputRan", (ushort)13107), 3);
            }
        }

        [Fact]
        public void ComputePG_Ofs_picks_the_largest_gain_that_keeps_the_span_in_range_and_keeps_other_bits()
        {
            using (Station s = new Station(null))
            {
                // Bit 7 is set and the gain field starts at 3. Each result keeps 0x80 and replaces
                // only the gain field.
                CGlobalVar.RamCFG_300_W.PGain_Slct = 0x0083;
                // A span of −2830 to 12470 allows gain index 10. Reversed, larger bounds allow
                // only 5. A span of −100 to 400 allows the top index, 31. A span of 0 to 32767
                // leaves index 0.
                Assert.Equal((ushort)(0x80 | 10), (ushort)s.Call("ComputePG_Ofs", -2830, 12470));
                Assert.Equal((ushort)(0x80 | 5), (ushort)s.Call("ComputePG_Ofs", 100, -20000));
                Assert.Equal((ushort)(0x80 | 31), (ushort)s.Call("ComputePG_Ofs", -100, 400));
                Assert.Equal((ushort)0x80, (ushort)s.Call("ComputePG_Ofs", 0, 32767));
            }
        }

        [Fact]
        public void ComputeDacCal_corrects_the_sampled_points_and_leaves_the_others_zero()
        {
            using (Station s = new Station(null))
            {
                // Starts from the factory settings so the DAC correction uses known defaults.
                Dialogs.Answer(() => s.Click("Menu_ResetFacCfg_Click"), (form, text) => DialogResult.Yes);
                s.Select("m_cmb_OutputMode", "绝对电压");
                s.Select("m_cmb_SysNum", "1");
                ListViewItem row = s.List.Items[0];
                row.Checked = true;
                // Sub item 3 holds four output values and then their four DAC codes. Sub item 4
                // holds sixteen measured values, of which only entries 4 and 6 are nonzero.
                row.SubItems[3].Text = "1.0000,2.0000,3.0000,4.0000,1894,3916,5939,7961";
                row.SubItems[4].Text = "0,0,0,0,0.5000,0,2.9000,0,0,0,0,0,0,0,0,0";
                s.Call("ComputeDacCal");
                // Sub item 5 gets one corrected code per entry: 0.5 becomes 2906 and 2.9 becomes
                // 6142, and the zero entries stay 0.
                Assert.Equal("0,0,0,0,2906,0,6142,0,0,0,0,0,0,0,0,0", row.SubItems[5].Text);
            }
        }

        [Fact]
        public void Config_combo_bits_come_back_through_RefreshFormMain_and_the_read_side()
        {
            // Each name has a write combo (_W) and a read combo (_R) that decode the same register
            // bits.
            string[] names = { "m_Cmb_DACOutMode", "m_cmb_DACGain", "m_cmb_CurrOut", "m_cmb_DACCap", "m_cmb_PullUp", "m_cmb_SupllyV", "m_cmb_PGain",
                "m_cmb_PConvs", "m_cmb_TGain", "m_cmb_TConvs", "m_cmb_TempCh", "m_cmb_SupplyI", "m_cmb_GateCon", "m_cmb_TempSig" };
            using (Station s = new Station(null))
            {
                foreach (string name in names)
                {
                    ComboBox write = s.Get<ComboBox>(name + "_W");
                    ComboBox read = s.Get<ComboBox>(name + "_R");
                    for (int k = 0; k < write.Items.Count; k++)
                    {
                        write.SelectedIndex = k;
                        tag_RAM ram = CGlobalVar.RamCFG_300_W;
                        // Moves the combo away after taking the snapshot at index k, so only the
                        // restored bits can bring k back.
                        write.SelectedIndex = (k + 1) % write.Items.Count;
                        CGlobalVar.RamCFG_300_W = ram;
                        CGlobalVar.RamCFG_300_R = ram;
                        // RefreshFormMain rebuilds the write combos from RamCFG_300_W, and
                        // RefreshReadCfgZone rebuilds the read combos from RamCFG_300_R.
                        s.Call("RefreshFormMain");
                        s.Call("RefreshReadCfgZone");
                        Assert.True(k == write.SelectedIndex, name + " " + k);
                        Assert.True(k == read.SelectedIndex, name + "_R " + k);
                    }
                }
                ComboBox filter = s.Get<ComboBox>("m_cmb_Filt_StopFreq");
                // The stop-frequency combo has no read twin and is checked the same way at index
                // 9.
                filter.SelectedIndex = 9;
                tag_RAM filtered = CGlobalVar.RamCFG_300_W;
                filter.SelectedIndex = 0;
                CGlobalVar.RamCFG_300_W = filtered;
                s.Call("RefreshFormMain");
                Assert.Equal(9, filter.SelectedIndex);
            }
        }

        [Fact]
        public void Ini_file_keeps_sections_and_keys_apart_and_gives_the_default_when_missing()
        {
            string dir = Path.Combine(Path.GetTempPath(), "d03-ini-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string file = dir + "\\set.ini";
            // The file does not exist yet, so the default is returned.
            Assert.Equal("def", OperateIniFile.ReadIniData("A", "x", "def", file));
            // The path is built with a backslash, yet it must resolve to set.ini inside dir, as
            // the File.Exists check shows.
            Assert.True(OperateIniFile.WriteIniData("A", "x", "1", file));
            Assert.True(OperateIniFile.WriteIniData("B", "x", "2", file));
            Assert.True(OperateIniFile.WriteIniData("A", "y", "3", file));
            // Writing an existing key replaces its value in place.
            Assert.True(OperateIniFile.WriteIniData("A", "x", "4", file));
            Assert.True(File.Exists(Path.Combine(dir, "set.ini")));
            Assert.Equal("4", OperateIniFile.ReadIniData("A", "x", "", file));
            // Section and key lookup ignores letter case: "a"/"Y" finds A/y.
            Assert.Equal("3", OperateIniFile.ReadIniData("a", "Y", "", file));
            Assert.Equal("2", OperateIniFile.ReadIniData("B", "x", "", file));
            Assert.Equal("def", OperateIniFile.ReadIniData("B", "y", "def", file));
            // Sections stay in the order they were first written, and new keys go into their own
            // section.
            Assert.Equal(new[] { "[A]", "x=4", "y=3", "[B]", "x=2" }, File.ReadAllLines(Path.Combine(dir, "set.ini")));
            Directory.Delete(dir, true);
        }

        [Fact]
        public void Compute_refuses_a_module_whose_id_block_is_wrong()
        {
            using (Station s = new Station(m_board.Com))
            {
                // Connects and prepares calibration first, so the rows hold the board's modules.
                Dialogs.AnswerOk(() => s.Click("m_button_ConnectModule_Click"));
                s.Click("m_button_PreCal_Click");
                // Keeps a copy of the ID block so the finally clause can put it back; the board is
                // shared with the other tests.
                Assert.True((bool)s.Call("SendCmdReadEEPZone", (ushort)3, (ushort)80));
                ushort[] id = (ushort[])CGlobalVar.CacheData.Clone();
                try
                {
                    // Eight zero words overwrite part of the ID block.
                    Assert.True((bool)s.Call("SendCmdWriteEEPZone", (ushort)3, (ushort)10, new ushort[8]));
                    s.List.Items[0].Checked = false;
                    // Only row 2 stays checked, so only that module is computed.
                    s.List.Items[1].Checked = false;
                    Dialogs.AnswerOk(() => s.Click("m_button_ComputeCalPara_Click"));
                    Assert.Equal("非法模块", s.Cell(2, 1));
                    Assert.False(s.List.Items[2].Checked);
                    // The refused module is marked as not legal, unchecked, and gets no result in
                    // column 9.
                    Assert.Equal("", s.Cell(2, 9));
                }
                finally
                {
                    s.Call("SendCmdWriteEEPZone", (ushort)3, (ushort)10, id);
                }
            }
        }

        /// <summary>
        /// Adds a 2P-1T row with the given calibration count to the calibration table in
        /// CalData.zls next to the program. The schema is read and written with the data.
        /// </summary>
        private static void StoreCalCount(string sensor, string count)
        {
            DataSet data = new DataSet();
            data.ReadXml(Station.FileBeside("CalData.zls"), XmlReadMode.ReadSchema);
            DataRow row = data.Tables["校准表"].NewRow();
            row["传感器编号"] = sensor;
            row["校准类型"] = "2P-1T";
            row["校准次数"] = count;
            data.Tables["校准表"].Rows.Add(row);
            data.WriteXml(Station.FileBeside("CalData.zls"), XmlWriteMode.WriteSchema);
        }

        [Fact]
        public void A_sensor_calibrated_more_than_500_times_is_refused()
        {
            // Starts from fresh data files so only the two counts stored below are present.
            Station.FreshFiles();
            // 501 is over the limit and 500 is at it: only the first sensor may be refused.
            StoreCalCount("26121001", "501");
            StoreCalCount("26121002", "500");
            using (Station s = new Station(m_board.Com, false))
            {
                List<string> seen = Dialogs.AnswerOk(() => s.Click("m_button_ConnectModule_Click"));
                Assert.Contains("数据库操作失败！", seen);
                // The refused row gets no value in column 8.
                Assert.Equal("", s.Cell(0, 8));
                Assert.Contains("数据库操作失败！", Dialogs.AnswerOk(() => s.Click("m_button_SaveField_Click")));

                // Clearing the sensor number of row 0 takes the refused sensor out of the save,
                // and the save then goes through.
                s.List.Items[0].SubItems[1].Text = "";
                Assert.Contains("数据保存完毕！", Dialogs.AnswerOk(() => s.Click("m_button_SaveField_Click")));
                // The refused sensor's stored count is still 501.
                Assert.Contains("<校准次数>501</校准次数>", File.ReadAllText(Station.FileBeside("CalData.zls")));
            }
        }
    }
}
