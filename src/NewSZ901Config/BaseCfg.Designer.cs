namespace NewSZ901Config
{
    partial class BaseCfg
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.textBox_key = new System.Windows.Forms.TextBox();
            this.textBox_xytype = new System.Windows.Forms.TextBox();
            this.textBox_maxsleep = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.textBox_bnum = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.textBox_grpnum = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.textBox_name = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.textBox_pl = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.textBox_id = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.textBox_chl = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.checkBox_kyen = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // textBox_key
            // 
            this.textBox_key.Enabled = false;
            this.textBox_key.Location = new System.Drawing.Point(78, 184);
            this.textBox_key.Name = "textBox_key";
            this.textBox_key.Size = new System.Drawing.Size(310, 21);
            this.textBox_key.TabIndex = 79;
            // 
            // textBox_xytype
            // 
            this.textBox_xytype.Location = new System.Drawing.Point(78, 140);
            this.textBox_xytype.Name = "textBox_xytype";
            this.textBox_xytype.Size = new System.Drawing.Size(74, 21);
            this.textBox_xytype.TabIndex = 74;
            // 
            // textBox_maxsleep
            // 
            this.textBox_maxsleep.Location = new System.Drawing.Point(314, 140);
            this.textBox_maxsleep.Name = "textBox_maxsleep";
            this.textBox_maxsleep.Size = new System.Drawing.Size(74, 21);
            this.textBox_maxsleep.TabIndex = 73;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(257, 144);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 72;
            this.label1.Text = "休眠时间";
            // 
            // textBox_bnum
            // 
            this.textBox_bnum.Location = new System.Drawing.Point(314, 52);
            this.textBox_bnum.Name = "textBox_bnum";
            this.textBox_bnum.Size = new System.Drawing.Size(74, 21);
            this.textBox_bnum.TabIndex = 58;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(281, 56);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(29, 12);
            this.label12.TabIndex = 71;
            this.label12.Text = "编号";
            // 
            // textBox_grpnum
            // 
            this.textBox_grpnum.Location = new System.Drawing.Point(314, 8);
            this.textBox_grpnum.Name = "textBox_grpnum";
            this.textBox_grpnum.Size = new System.Drawing.Size(74, 21);
            this.textBox_grpnum.TabIndex = 59;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(281, 12);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(29, 12);
            this.label11.TabIndex = 70;
            this.label11.Text = "组号";
            // 
            // textBox_name
            // 
            this.textBox_name.Location = new System.Drawing.Point(78, 8);
            this.textBox_name.Name = "textBox_name";
            this.textBox_name.Size = new System.Drawing.Size(135, 21);
            this.textBox_name.TabIndex = 61;
            this.textBox_name.TextChanged += new System.EventHandler(this.textBox_name_TextChanged);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(33, 12);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(41, 12);
            this.label10.TabIndex = 69;
            this.label10.Text = "井场名";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(21, 144);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(53, 12);
            this.label7.TabIndex = 66;
            this.label7.Text = "协议类型";
            // 
            // textBox_pl
            // 
            this.textBox_pl.Location = new System.Drawing.Point(314, 96);
            this.textBox_pl.Name = "textBox_pl";
            this.textBox_pl.Size = new System.Drawing.Size(74, 21);
            this.textBox_pl.TabIndex = 57;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(281, 100);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(29, 12);
            this.label6.TabIndex = 65;
            this.label6.Text = "功率";
            // 
            // textBox_id
            // 
            this.textBox_id.Location = new System.Drawing.Point(78, 96);
            this.textBox_id.Name = "textBox_id";
            this.textBox_id.Size = new System.Drawing.Size(74, 21);
            this.textBox_id.TabIndex = 56;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(45, 100);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(29, 12);
            this.label5.TabIndex = 62;
            this.label5.Text = "ID号";
            // 
            // textBox_chl
            // 
            this.textBox_chl.Location = new System.Drawing.Point(78, 52);
            this.textBox_chl.Name = "textBox_chl";
            this.textBox_chl.Size = new System.Drawing.Size(74, 21);
            this.textBox_chl.TabIndex = 55;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(33, 56);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(41, 12);
            this.label4.TabIndex = 60;
            this.label4.Text = "通道号";
            // 
            // checkBox_kyen
            // 
            this.checkBox_kyen.AutoSize = true;
            this.checkBox_kyen.Location = new System.Drawing.Point(26, 188);
            this.checkBox_kyen.Name = "checkBox_kyen";
            this.checkBox_kyen.Size = new System.Drawing.Size(48, 16);
            this.checkBox_kyen.TabIndex = 80;
            this.checkBox_kyen.Text = "密钥";
            this.checkBox_kyen.UseVisualStyleBackColor = true;
            this.checkBox_kyen.CheckedChanged += new System.EventHandler(this.checkBox_kyen_CheckedChanged);
            // 
            // BaseCfg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.checkBox_kyen);
            this.Controls.Add(this.textBox_key);
            this.Controls.Add(this.textBox_xytype);
            this.Controls.Add(this.textBox_maxsleep);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textBox_bnum);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.textBox_grpnum);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.textBox_name);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.textBox_pl);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.textBox_id);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.textBox_chl);
            this.Controls.Add(this.label4);
            this.Name = "BaseCfg";
            this.Size = new System.Drawing.Size(396, 219);
            this.Leave += new System.EventHandler(this.BaseCfg_Leave);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TextBox textBox_key;
        private System.Windows.Forms.TextBox textBox_xytype;
        private System.Windows.Forms.TextBox textBox_maxsleep;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBox_bnum;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TextBox textBox_grpnum;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox textBox_name;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox textBox_pl;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox textBox_id;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox textBox_chl;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.CheckBox checkBox_kyen;
    }
}
