/*
 * Tests two CGlobalVar helpers: hex text parsing in StrToWord, and saving the write-side register
 * set to a .cfg file and opening it back. The save test replaces the shared RamCFG_300_W and
 * restores it at the end.
 */
using System;
using System.IO;
using System.Windows.Forms;
using D03;
using Xunit;

namespace D03.Tests
{
    public class GlobalVarTests
    {
        [Fact]
        public void StrToWord_reads_hex_and_refuses_other_text()
        {
            ushort value;
            // Spaces around the text are ignored and both letter cases are read: " 4a3F " gives
            // 0x4A3F.
            Assert.True(CGlobalVar.StrToWord(" 4a3F ", out value));
            Assert.Equal(0x4A3F, value);

            bool ok = true;
            // Bad text shows the format-error box, returns false and sets the out value to 0.
            var seen = Dialogs.AnswerOk(() => ok = CGlobalVar.StrToWord("12G4", out value));
            Assert.False(ok);
            Assert.Equal(0, value);
            Assert.Contains("数据格式错误！", seen);
        }

        [Fact]
        public void SaveCfg_then_OpenCfg_gives_the_register_set_back()
        {
            // A unique file name in the temp folder lets runs not collide.
            string file = Path.Combine(Path.GetTempPath(), "d03-cfg-" + Guid.NewGuid().ToString("N") + ".cfg");
            tag_RAM saved = CGlobalVar.RamCFG_300_W;
            try
            {
                for (int i = 0; i < CGlobalVar.RamCFG_300_W.tagLength; i++)
                {
                    // Gives each register its own value, for example 0 at 0, 0x1112 at 1 and 15 at
                    // 15, so a shifted or dropped register changes the comparison.
                    CGlobalVar.RamCFG_300_W[i] = (ushort)(0x1111 * (i % 15) + i);
                }
                tag_RAM written = CGlobalVar.RamCFG_300_W;
                Assert.True(CGlobalVar.SaveCfg(file));
                Assert.Contains("[Ram配置]", File.ReadAllText(file));

                // The register set is replaced with a new one before OpenCfg, so every matching
                // value must come from the file.
                CGlobalVar.RamCFG_300_W = new tag_RAM(49);
                CGlobalVar.OpenCfg(file);
                for (int i = 0; i < written.tagLength; i++)
                {
                    Assert.Equal(written[i], CGlobalVar.RamCFG_300_W[i]);
                }
            }
            finally
            {
                // RamCFG_300_W is shared by every test, so the original set goes back even when an
                // assertion fails.
                CGlobalVar.RamCFG_300_W = saved;
                File.Delete(file);
            }
        }
    }
}
