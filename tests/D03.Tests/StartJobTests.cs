using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using D03;
using Xunit;

namespace D03.Tests
{
    /// <summary>Start, menus and settings.</summary>
    [Collection("board")]
    public class StartJobTests
    {
        /// <summary>
        /// One BoardFixture instance is shared by every class in the "board" collection. Its port
        /// and environment file outlive a single test.
        /// </summary>
        private readonly BoardFixture m_board;

        public StartJobTests(BoardFixture board)
        {
            m_board = board;
        }

        [Fact]
        public void Start_brings_back_the_last_settings_and_opens_the_port()
        {
            // FreshFiles runs first so that the three files written below replace the ones it
            // leaves in place. The constructor is then told not to refresh them again.
            Station.FreshFiles();
            // The 0.5 and 20 keys are what DAC_MinV and DAC_MaxI are checked against below: 1900
            // and 9800.
            File.WriteAllText(Station.FileBeside("SetDacRef.ini"), "[DAC基准]\n0.5=1900\n4.5=9900\n4=2100\n20=9800\n");
            File.WriteAllText(Station.FileBeside("DefaultMain.cfg"), "[Ram配置]\n24=0006\n26=0085\n");
            // The port named here must win over the missing port the Station constructor sets.
            // Otherwise the IsOpen assertion below fails.
            File.WriteAllText(Station.FileBeside("MainCalSet.ini"), "[校准板]\n串口=" + m_board.Com + "\n波特率=19200\n校验=None\n"
                + "[校准设置]\n系统数量=16\n校准模式=3P-3T\n输出模式=绝对电压\n最小输出=0.5\n[PT设置]\nP1=100\nT2=60\n");
            // fresh is false, so the window reads the files just written rather than the shipped
            // ones.
            using (Station s = new Station(null, false))
            {
                Assert.Equal("D03校准测试", s.Form.Text);
                Assert.Equal(2, s.Get<TabControl>("m_tabControl_PGA300").TabCount);
                Assert.Equal(m_board.Com + "：19200", s.Text("m_Edit_MainCalCom"));
                Assert.True(CGlobalVar.m_SerialComu.m_SerialMain.IsOpen);
                Assert.Equal(1900, CGlobalVar.DAC_MinV);
                Assert.Equal(9800, CGlobalVar.DAC_MaxI);
                Assert.Equal("6.67V/V", s.Text("m_cmb_DACGain_W"));
                Assert.Equal("打开", s.Text("m_cmb_PConvs_W"));
                Assert.Equal("8.00", s.Text("m_cmb_PGain_W"));
                Assert.Equal(16, s.List.Items.Count);
                Assert.Equal("3P-3T", s.Text("m_cmb_CalMode"));
                Assert.Equal("V", s.Text("m_label_Unit"));
                Assert.Equal("0.5", s.Text("m_Edit_OutMin"));
                Assert.Equal("60", s.Get<string>("m_strAddT2"));
                Assert.Equal("OWI关闭", s.Text("m_Edit_OWIState"));
                Assert.Equal(Color.Red, s.Get<TextBox>("m_Edit_OWIState_Cal").BackColor);
            }
            // This window uses fresh files and a port that does not exist, so opening fails. The
            // failure text replaces the port label.
            using (Station s = new Station(null))
            {
                Assert.Equal("串口打开失败!", s.Text("m_Edit_MainCalCom"));
                Assert.False(CGlobalVar.m_SerialComu.m_SerialMain.IsOpen);
            }
        }

        [Fact]
        public void SetCom_reopens_the_port_with_the_chosen_settings()
        {
            using (Station s = new Station(null))
            {
                // The answer callback also sees message boxes. Only the configuration form is
                // filled in; every other dialog gets None.
                Dialogs.Answer(() => s.Click("m_menu_SetCom_Click"), (form, text) =>
                {
                    if (form is FormMainBoardCfg)
                    {
                        FormMainBoardCfg cfg = (FormMainBoardCfg)form;
                        cfg.m_cmb_Com.Text = m_board.Com;
                        cfg.m_cmb_Bps.Text = "19200";
                        cfg.m_cmb_Parity.SelectedIndex = 0;     // a pty keeps no parity
                        Station.Find<Button>(form, "m_button_MBOK").PerformClick();
                    }
                    return DialogResult.None;
                });
                Assert.Equal(m_board.Com + "：19200", s.Text("m_Edit_MainCalCom"));
                Assert.True(CGlobalVar.m_SerialComu.m_SerialMain.IsOpen);
                Assert.Equal(19200, CGlobalVar.m_SerialComu.m_SerialMain.BaudRate);
            }
        }

        [Fact]
        public void DacRef_changes_are_saved_and_used_by_the_conversions()
        {
            using (Station s = new Station(null))
            {
                // The factory reset runs before the DAC reference is edited, and Yes confirms its
                // prompt.
                Dialogs.Answer(() => s.Click("Menu_ResetFacCfg_Click"), (form, text) => DialogResult.Yes);
                // The output mode is set to 绝对电压 before the edit, so ComputeOutputRan is checked
                // in that mode. There, 1.0f must give the new 2000.
                s.Select("m_cmb_OutputMode", "绝对电压");
                Dialogs.Answer(() => s.Click("m_Menu_DACRef_Click"), (form, text) =>
                {
                    if (form is FormDacRef)
                    {
                        Station.Find<CheckBox>(form, "m_checkBox_Chgable").Checked = true;
                        Station.Find<TextBox>(form, "m_Edit_DacRef05").Text = "2000";
                        Station.Find<Button>(form, "m_button_MBOK").PerformClick();
                    }
                    return DialogResult.None;
                });
                Assert.Equal(2000, CGlobalVar.DAC_MinV);
                Assert.Contains("0.5=2000", File.ReadAllText(Station.FileBeside("SetDacRef.ini")));
                Assert.Equal((ushort)2000, (ushort)s.Call("ComputeOutputRan", 1.0f));

                // The callback runs again on each tick while the form is open. pressed makes sure
                // the fields are filled and OK is pressed only once.
                bool pressed = false;
                List<string> seen = Dialogs.Answer(() => s.Click("m_Menu_DACRef_Click"), (form, text) =>
                {
                    if (!(form is FormDacRef))
                    {
                        // Any other dialog, such as the format error box, is acknowledged with OK.
                        return DialogResult.OK;
                    }
                    if (!pressed)
                    {
                        pressed = true;
                        Station.Find<CheckBox>(form, "m_checkBox_Chgable").Checked = true;
                        Station.Find<TextBox>(form, "m_Edit_DacRef05").Text = "2100";
                        // One malformed entry must reject the whole form. The valid 2100 entered
                        // above is then not applied either.
                        Station.Find<TextBox>(form, "m_Edit_DacRef45").Text = "99x";
                        Button ok = Station.Find<Button>(form, "m_button_MBOK");
                        form.BeginInvoke((Action)ok.PerformClick);     // pressed outside the timer tick, so that its message box is answered
                    }
                    return DialogResult.None;
                });
                Assert.Contains("数据格式错误！", seen);
                // DAC_MinV stays at the value saved by the first edit.
                Assert.Equal(2000, CGlobalVar.DAC_MinV);
                Assert.DoesNotContain("99x", File.ReadAllText(Station.FileBeside("SetDacRef.ini")));
            }
        }

        [Fact]
        public void SaveCfg_and_OpenCfg_keep_the_register_set_in_a_file_and_factory_reset_loads_the_default()
        {
            // A unique name keeps parallel or repeated runs from reading each other's file.
            string file = Path.Combine(Path.GetTempPath(), "d03-job-" + Guid.NewGuid().ToString("N") + ".cfg");
            using (Station s = new Station(null))
            {
                s.Get<ComboBox>("m_cmb_PGain_W").SelectedIndex = 7;
                Assert.Contains("参数保存完毕!", Dialogs.Answer(() => s.Click("Menu_SaveCfg_Click"),
                    (form, text) => text == "Save As" ? Dialogs.ChooseFile(form, file) : DialogResult.OK));
                Assert.Contains("[Ram配置]", File.ReadAllText(file));

                // The selection is changed after saving, so index 7 can only come back by loading
                // the file.
                s.Get<ComboBox>("m_cmb_PGain_W").SelectedIndex = 2;
                Dialogs.Answer(() => s.Click("Menu_OpenCfg_Click"), (form, text) => Dialogs.ChooseFile(form, file));
                Assert.Equal(7, s.Get<ComboBox>("m_cmb_PGain_W").SelectedIndex);
                // Loading must update the calibration tab's combo as well as the write tab's.
                Assert.Equal(7, s.Get<ComboBox>("m_cmb_PGain_Cal").SelectedIndex);

                // Yes confirms the reset prompt. The defaults replace the index 7 loaded just
                // before.
                Dialogs.Answer(() => s.Click("Menu_ResetFacCfg_Click"), (form, text) => DialogResult.Yes);
                Assert.Equal("6.67V/V", s.Text("m_cmb_DACGain_W"));
                Assert.Equal(0, s.Get<ComboBox>("m_cmb_PGain_W").SelectedIndex);
            }
            File.Delete(file);
        }

        [Fact]
        public void Exit_closes_the_window_and_saves_the_settings_and_the_register_set()
        {
            using (Station s = new Station(null))
            {
                // The window must be shown first, so that Visible turning false proves Exit closed
                // it.
                s.Form.Show();
                s.Select("m_cmb_SysNum", "16");
                s.Get<ComboBox>("m_cmb_PGain_W").SelectedIndex = 9;
                s.Click("Menu_Exit_Click");
                Assert.False(s.Form.Visible);
                Assert.Contains("系统数量=16", File.ReadAllText(Station.FileBeside("MainCalSet.ini")));
                // PGain index 9 is expected in DefaultMain.cfg as 26=0009.
                Assert.Contains("26=0009", File.ReadAllText(Station.FileBeside("DefaultMain.cfg")));
            }
        }

        [Fact]
        public void About_says_what_the_program_is()
        {
            using (Station s = new Station(null))
            {
                string text = Dialogs.AnswerOk(() => s.Click("MenuAbout_Click"))[0];
                Assert.Contains("D03校准测试", text);
                Assert.Contains("PGA300", text);
            }
        }
    }
}
