/*
 * Drives the config tab of the main form through Station, by typing, selecting and calling its
 * event handlers by name. Every modal box is answered through Dialogs, and the texts the boxes
 * showed are asserted on. The first test runs with no port (Station(null)) and checks only how
 * edits and combos land in CGlobalVar.RamCFG_300_W. The others talk to the modules on the shared
 * board: write, then read back into the read side, then copy read to write. The board collection
 * also keeps these tests from running alongside the other board tests.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using D03;
using Xunit;

namespace D03.Tests
{
    /// <summary>The config tab, on the module at the address typed in.</summary>
    [Collection("board")]
    public class ConfigJobTests
    {
        private readonly BoardFixture m_board;

        /// <summary>
        /// xUnit hands in the one BoardFixture shared by the board collection, so every test here
        /// talks to the same modules.
        /// </summary>
        public ConfigJobTests(BoardFixture board)
        {
            m_board = board;
        }

        /// <summary>
        /// Typing alone does not run the edit's Leave handler, so it is called directly; that
        /// handler is where the text is checked and stored into the RAM image.
        /// </summary>
        private static void Leave(Station s, string edit, string text)
        {
            s.Type(edit, text);
            s.Call(edit + "_Leave", s.Form, EventArgs.Empty);
        }

        [Fact]
        public void Editing_the_register_set_packs_the_bits_converts_outputs_and_refuses_bad_input()
        {
            // No port: only the form's own conversions and bit packing are exercised.
            using (Station s = new Station(null))
            {
                // Resets the factory configuration first, with Yes to the confirm box, so every
                // bit not set below starts from known values.
                Dialogs.Answer(() => s.Click("Menu_ResetFacCfg_Click"), (form, text) => DialogResult.Yes);
                s.Select("m_cmb_OutputMode", "绝对电压");
                s.Select("m_cmb_SupllyV_W", "2V");
                s.Select("m_cmb_CurrOut_W", "打开");
                s.Select("m_cmb_TempCh_W", "内部温度传感器");
                s.Select("m_cmb_Filt_StopFreq", "800");
                // Each combo owns only part of a register, so only its bits are masked and
                // compared: 3 bits of BRDG_CTL, 6 of OpStage_CTL, 4 of ITemp_CTL.
                Assert.Equal(3, CGlobalVar.RamCFG_300_W.BRDG_CTL & 0x07);
                Assert.Equal(0x0E, CGlobalVar.RamCFG_300_W.OpStage_CTL & 0x3F);
                Assert.Equal(3, CGlobalVar.RamCFG_300_W.ITemp_CTL & 0x0F);
                // The stop-frequency choice "800" fills the A1 edit with row 3, column 1 of the
                // filter table, shown as four lowercase hex digits.
                Assert.Equal(string.Format("{0:x4}", CGlobalVar.stic_nFiltTable[3, 1]), s.Text("m_Edit_A1_W"));

                // Pressure edits are converted to a DAC code: 1.5 becomes 2905 in absolute-voltage
                // mode with the settings above. Hex edits such as h0 are stored as written, with
                // either letter case accepted.
                Leave(s, "m_Edit_NomPressMin_W", "1.5");
                Assert.Equal(2905, CGlobalVar.RamCFG_300_W.PLowNom);
                Leave(s, "m_Edit_h0_W", "1a2B");
                Assert.Equal(0x1A2B, CGlobalVar.RamCFG_300_W.h0);

                // A bad hex text brings up the format-error box and leaves the earlier h0 value in
                // place.
                List<string> seen = Dialogs.AnswerOk(() => Leave(s, "m_Edit_h0_W", "12x4"));
                Assert.Contains("数据格式错误！", seen);
                Assert.Equal(0x1A2B, CGlobalVar.RamCFG_300_W.h0);
                // The KeyPress filter swallows a letter typed into a number edit and shows a
                // warning box.
                KeyPressEventArgs key = new KeyPressEventArgs('k');
                seen = Dialogs.AnswerOk(() => s.Call("m_Edit_VClampMax_W_KeyPress", s.Get<TextBox>("m_Edit_VClampMax_W"), key));
                Assert.True(key.Handled);
                Assert.Contains("请输入正确数字格式!", seen);

                // A lone minus sign passes the key filter but not the Leave check, in each of the
                // four number edits.
                foreach (string edit in new[] { "m_Edit_NomPressMin_W", "m_Edit_NomPressMax_W", "m_Edit_VClampMin_W", "m_Edit_VClampMax_W" })
                {
                    Assert.Contains("数据格式错误！", Dialogs.AnswerOk(() => Leave(s, edit, "-")));
                }
                Assert.Equal(2905, CGlobalVar.RamCFG_300_W.PLowNom);
            }
        }

        [Fact]
        public void ActivateOwi_opens_the_addressed_module_and_refuses_an_absent_one()
        {
            // Uses the board's port: address 9 has no module on it, and address 2 does.
            using (Station s = new Station(m_board.Com))
            {
                s.Type("m_Edit_AddrMainCal", "9");
                Assert.Contains("OWI激活失败！", Dialogs.AnswerOk(() => s.Click("m_button_OWIACT_Click")));
                // A failed activation turns the state box red.
                Assert.Equal(Color.Red, s.Get<TextBox>("m_Edit_OWIState").BackColor);

                s.Type("m_Edit_AddrMainCal", "2");
                s.Click("m_button_OWIACT_Click");
                Assert.Equal("OWI打开", s.Text("m_Edit_OWIState"));
                // A successful activation also marks the calibration-side state box green.
                Assert.Equal(Color.Green, s.Get<TextBox>("m_Edit_OWIState_Cal").BackColor);

                // An empty address is refused by each of these buttons with the address-format
                // box.
                foreach (string button in new[] { "m_button_WriteAll_Click", "m_button_ReadAll_Click", "m_button_WriteCfg_Click", "m_button_OWIACT_Click" })
                {
                    s.Type("m_Edit_AddrMainCal", "");
                    Assert.Contains("通信地址格式错误！", Dialogs.AnswerOk(() => s.Click(button)));
                }
            }
        }

        [Fact]
        public void Config_registers_are_written_read_back_and_copied_to_the_write_side()
        {
            using (Station s = new Station(m_board.Com))
            {
                s.Type("m_Edit_AddrMainCal", "2");
                s.Select("m_cmb_SupllyV_W", "1.25V");
                s.Select("m_cmb_TGain_W", "5.00");
                // Index 12 is set directly rather than by text, so the read side can be compared
                // by index.
                s.Get<ComboBox>("m_cmb_PGain_W").SelectedIndex = 12;
                Assert.Contains("写入成功！", Dialogs.AnswerOk(() => s.Click("m_button_WriteCfg_Click")));

                s.Select("m_cmb_SupllyV_W", "0V");
                s.Select("m_cmb_TGain_W", "1.33");
                // Copying read to write is refused until a read has filled the read side.
                Assert.Contains("请先读出寄存器值！", Dialogs.AnswerOk(() => s.Click("m_button_CfgRtoW_Click")));
                // The write side was just changed to 0V and 1.33, so the values read back can only
                // have come from the module.
                Assert.Contains("读出成功！", Dialogs.AnswerOk(() => s.Click("m_button_ReadCfg_Click")));
                Assert.Equal("1.25V", s.Text("m_cmb_SupllyV_R"));
                Assert.Equal("5.00", s.Text("m_cmb_TGain_R"));
                Assert.Equal(12, s.Get<ComboBox>("m_cmb_PGain_R").SelectedIndex);

                // After the copy, the write side again holds the values written to the module.
                s.Click("m_button_CfgRtoW_Click");
                Assert.Equal("1.25V", s.Text("m_cmb_SupllyV_W"));
                Assert.Equal("5.00", s.Text("m_cmb_TGain_W"));
            }
        }

        [Fact]
        public void Calibration_parameters_are_written_read_back_and_copied_to_the_write_side()
        {
            using (Station s = new Station(m_board.Com))
            {
                Leave(s, "m_Edit_h0_W", "1234");
                Leave(s, "m_Edit_m3_W", "beef");
                Leave(s, "m_Edit_TOfsetCal_W", "0f0f");
                Assert.Contains("写入成功！", Dialogs.AnswerOk(() => s.Click("m_button_WrieCalPara_Click")));

                // h0 is changed before the read, so the later copy is visible both in the edit and
                // in RamCFG_300_W.
                Leave(s, "m_Edit_h0_W", "0");
                Assert.Contains("读出成功！", Dialogs.AnswerOk(() => s.Click("m_button_ReadCalPara_Click")));
                Assert.Equal("1234", s.Text("m_Edit_h0_R"));
                Assert.Equal("beef", s.Text("m_Edit_m3_R"));
                Assert.Equal("0f0f", s.Text("m_Edit_TOfsetCal_R"));

                s.Click("m_button_EEPRtoW_Click");
                Assert.Equal("1234", s.Text("m_Edit_h0_W"));
                Assert.Equal(0x1234, CGlobalVar.RamCFG_300_W.h0);
            }
        }

        [Fact]
        public void WriteAll_then_ReadSet_puts_the_whole_eeprom_image_back_into_the_write_side()
        {
            using (Station s = new Station(m_board.Com))
            {
                // Module 3 receives the whole EEPROM image.
                s.Type("m_Edit_AddrMainCal", "3");
                Dialogs.Answer(() => s.Click("Menu_ResetFacCfg_Click"), (form, text) => DialogResult.Yes);
                // Together with the factory reset, these edits leave a recognisable image to be
                // written.
                Leave(s, "m_Edit_g2_W", "0c0c");
                s.Select("m_cmb_Filt_StopFreq", "1500");
                Assert.Contains("写入成功！", Dialogs.AnswerOk(() => s.Click("m_button_WriteAll_Click")));

                // Blanks the write side and redraws the form, so whatever appears afterwards comes
                // from ReadSet.
                CGlobalVar.RamCFG_300_W = new tag_RAM(49);
                s.Call("RefreshFormMain");
                Assert.Contains("读出成功！", Dialogs.AnswerOk(() => s.Click("m_button_ReadSet_Click")));
                Assert.Equal("0c0c", s.Text("m_Edit_g2_W"));
                // The DAC gain and PHighNom were never set here; they come back from the factory
                // defaults written with the image.
                Assert.Equal("6.67V/V", s.Text("m_cmb_DACGain_W"));
                Assert.Equal("1500", s.Text("m_cmb_Filt_StopFreq"));
                Assert.Equal(9984, CGlobalVar.RamCFG_300_W.PHighNom);
            }
        }
    }
}
