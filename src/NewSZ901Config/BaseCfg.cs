/*
 * Edits one device's base settings and packs them into a single colon-separated string through the
 * overridden Text property: the getter builds the string from the boxes and the setter splits it
 * back into them. Typing a name recomputes the channel and ID boxes from a CRC16 of the name. The
 * key check box travels in the string as a 1 or 0 flag and also controls whether the key box can
 * be edited.
 */
using System;
using System.Text;
using System.Windows.Forms;

namespace NewSZ901Config
{
    public partial class BaseCfg : UserControl
    {
        public BaseCfg()
        {
            InitializeComponent();
        }
        private string _text = "";
        /// <summary>
        /// Getter and setter share one fixed order: channel, power, ID, sleep time, protocol type,
        /// group, number, key flag, name, key. For example "11:20:1A2B:60:1:2:3:1:W1:k9" fills
        /// every box and ticks the key box.
        /// </summary>
        public override string Text
        {
            get
            {
                // Any empty box makes the whole value empty. The key box counts only while the key
                // flag is on.
                if (textBox_chl.Text == "" ||
                     textBox_id.Text == "" ||
                     textBox_pl.Text == "" ||
                     textBox_maxsleep.Text == "" ||
                     textBox_grpnum.Text == "" ||
                     textBox_bnum.Text == "" ||
                     textBox_name.Text == "" ||
                     textBox_xytype.Text == "" ||
                     (checkBox_kyen.Checked && textBox_key.Text == "")
                    )
                {
                    _text = "";
                    return _text;
                }
                string keyFlag = "";
                if (checkBox_kyen.Checked)
                {
                    keyFlag = "1";
                }
                else
                {
                    keyFlag = "0";
                }
                // The key text is appended even when the flag is 0, so text left in a disabled key
                // box still appears in the output.
                _text = textBox_chl.Text + ":" + textBox_pl.Text + ":" + textBox_id.Text
                                                    + ":" + textBox_maxsleep.Text + ":" + textBox_xytype.Text +
                                                    ":" + textBox_grpnum.Text + ":" + textBox_bnum.Text + ":" + keyFlag +
                                                    ":" + textBox_name.Text + ":" + textBox_key.Text;
                return _text;
            }
            set
            {
                // A null value leaves every box unchanged and only resets the stored string.
                if (value != null)
                {
                    string[] vals = value.Split(':');
                    // Fewer than ten pieces clears every box. Pieces past the tenth are ignored.
                    if (vals.Length < 10)
                    {
                        // Name first: its TextChanged handler rewrites channel and ID.
                        textBox_name.Text = "";
                        _text = "";
                        textBox_chl.Text = "";
                        textBox_id.Text = "";
                        textBox_pl.Text = "";
                        textBox_maxsleep.Text = "";
                        textBox_xytype.Text = "";
                        textBox_grpnum.Text = "";
                        textBox_bnum.Text = "";
                        textBox_key.Text = "";
                        checkBox_kyen.Checked = false;
                    }
                    else
                    {
                        textBox_name.Text = vals[8];
                        // Channel and ID are written after the name, so they replace the values
                        // the name's handler just computed.
                        textBox_chl.Text = vals[0];
                        textBox_pl.Text = vals[1];
                        textBox_id.Text = vals[2];
                        textBox_maxsleep.Text = vals[3];
                        textBox_xytype.Text = vals[4];
                        textBox_grpnum.Text = vals[5];
                        textBox_bnum.Text = vals[6];
                        // Only an exact "0" clears the flag. Any other text, including an empty
                        // piece, ticks it.
                        if (vals[7] == "0")
                        {
                            checkBox_kyen.Checked = false;
                        }
                        else
                        {
                            checkBox_kyen.Checked = true;
                        }
                        textBox_key.Text = vals[9];
                    }

                }
                _text = value;
            }
        }

        private void checkBox_kyen_CheckedChanged(object sender, EventArgs e)
        {
            textBox_key.Enabled = checkBox_kyen.Checked;
        }
        int zigbee_range = 16;
        int zigbee_start = 11;
        int zigbee_view = 0;

        private void textBox_name_TextChanged(object sender, EventArgs e)
        {
            // Encoding.Default is the system ANSI code page, so under another code page the same
            // name can give other bytes and another CRC.
            byte[] vals = Encoding.Default.GetBytes(textBox_name.Text);
            ushort crc = SelveTor.CRC.CRC16(vals, (ushort)vals.Length);
            // Channel is crc % 16 + 0, which always gives 0 to 15. For example, crc 0x1A2B = 6699
            // gives 6699 % 16 = 11, so the channel is "11" and the ID is "1A2B".
            int chl = crc % zigbee_range + zigbee_view;
            textBox_chl.Text = Convert.ToString(chl);
            // The hex form has no leading zeros, so a CRC of 0x00FF gives the ID "FF".
            textBox_id.Text = Convert.ToString(crc, 16).ToUpper();
        }

        private void BaseCfg_Leave(object sender, EventArgs e)
        {
            this.Update();
        }
    }
}
