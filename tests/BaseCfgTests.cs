/*
 * Checks how BaseCfg's Text maps to and from its controls. Text is ten colon-separated fields,
 * apparently in the order of Boxes with the key flag inserted before the name. Loading keeps the
 * stored channel and id, but typing a name derives both from the name's CRC16. Setting Text to
 * null changes nothing. Any empty box makes Text "". Too few fields clears every box.
 */
using System.Windows.Forms;
using NewSZ901Config;
using Xunit;

namespace SelveTor.Tests
{
    public class BaseCfgTests
    {
        static readonly string[] Boxes = { "textBox_chl", "textBox_pl", "textBox_id", "textBox_maxsleep", "textBox_xytype",
                                           "textBox_grpnum", "textBox_bnum", "textBox_name", "textBox_key" };

        /// <summary>
        /// Finds a child control by its designer name; Controls[name] gives null when no child has
        /// that name.
        /// </summary>
        static Control Box(BaseCfg cfg, string name)
        {
            return cfg.Controls[name];
        }

        [Fact]
        public void LoadThenComposeKeepsStoredChannelAndId()
        {
            var cfg = new BaseCfg();
            cfg.Text = "3:7:ABC:60:1:2:5:0:site1:k1";
            Assert.Equal("site1", Box(cfg, "textBox_name").Text);
            Assert.Equal("3:7:ABC:60:1:2:5:0:site1:k1", cfg.Text);
            Assert.False(((CheckBox)Box(cfg, "checkBox_kyen")).Checked);

            // "yes" in the flag field checks the box, and composing writes it back as "1".
            cfg.Text = "4:7:DEF:60:1:2:5:yes:site2:k2";
            Assert.True(((CheckBox)Box(cfg, "checkBox_kyen")).Checked);
            Assert.Equal("4:7:DEF:60:1:2:5:1:site2:k2", cfg.Text);
        }

        [Fact]
        public void NameDerivesChannelAndId()
        {
            var cfg = new BaseCfg();
            Box(cfg, "textBox_name").Text = "site1";
            // The length of 5 is the byte count of "site1"; the channel is the CRC mod 16 and the
            // id its hex form.
            ushort crc = CRC.CRC16(System.Text.Encoding.Default.GetBytes("site1"), 5);
            Assert.Equal((crc % 16).ToString(), Box(cfg, "textBox_chl").Text);
            Assert.Equal(crc.ToString("X"), Box(cfg, "textBox_id").Text);
        }

        [Fact]
        public void EmptyBoxShortStringAndNullFollowTheirRules()
        {
            var cfg = new BaseCfg();
            cfg.Text = "3:7:ABC:60:1:2:5:1:site1:k1";
            cfg.Text = null;
            Assert.Equal("3:7:ABC:60:1:2:5:1:site1:k1", cfg.Text);
            foreach (string name in Boxes)
            {
                // Boxes are emptied one at a time, and the reload after each check restores the
                // full configuration.
                Box(cfg, name).Text = "";
                Assert.Equal("", cfg.Text);
                cfg.Text = "3:7:ABC:60:1:2:5:1:site1:k1";
            }
            // An empty key is still composed when the key flag is 0.
            cfg.Text = "3:7:ABC:60:1:2:5:0:site1:";
            Assert.Equal("3:7:ABC:60:1:2:5:0:site1:", cfg.Text);

            // Only three fields, so every box is cleared and the flag unchecked.
            cfg.Text = "3:7:ABC";
            foreach (string name in Boxes)
                Assert.Equal("", Box(cfg, name).Text);
            Assert.False(((CheckBox)Box(cfg, "checkBox_kyen")).Checked);
        }

        [Fact]
        public void KeyBoxEnabledOnlyWhileKeyFlagChecked()
        {
            var cfg = new BaseCfg();
            var flag = (CheckBox)Box(cfg, "checkBox_kyen");
            Assert.False(Box(cfg, "textBox_key").Enabled);
            flag.Checked = true;
            Assert.True(Box(cfg, "textBox_key").Enabled);
            flag.Checked = false;
            Assert.False(Box(cfg, "textBox_key").Enabled);
        }
    }
}
