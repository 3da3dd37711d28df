namespace LogisticsSmart_PT850
{
    partial class Form_Scan_SJ_Index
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.bt_Save = new System.Windows.Forms.Button();
            this.bt_Exit = new System.Windows.Forms.Button();
            this.cb_Code = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 63);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(151, 20);
            this.label1.Text = "请选择输入业务员：";
            // 
            // bt_Save
            // 
            this.bt_Save.BackColor = System.Drawing.Color.SkyBlue;
            this.bt_Save.Location = new System.Drawing.Point(141, 195);
            this.bt_Save.Name = "bt_Save";
            this.bt_Save.Size = new System.Drawing.Size(90, 30);
            this.bt_Save.TabIndex = 3;
            this.bt_Save.Text = "进入[ENT]";
            this.bt_Save.Click += new System.EventHandler(this.bt_Save_Click);
            // 
            // bt_Exit
            // 
            this.bt_Exit.BackColor = System.Drawing.Color.SkyBlue;
            this.bt_Exit.Location = new System.Drawing.Point(8, 195);
            this.bt_Exit.Name = "bt_Exit";
            this.bt_Exit.Size = new System.Drawing.Size(90, 30);
            this.bt_Exit.TabIndex = 2;
            this.bt_Exit.Text = "退出[ESC]";
            this.bt_Exit.Click += new System.EventHandler(this.bt_Exit_Click);
            // 
            // cb_Code
            // 
            this.cb_Code.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
            this.cb_Code.Location = new System.Drawing.Point(8, 100);
            this.cb_Code.Name = "cb_Code";
            this.cb_Code.Size = new System.Drawing.Size(223, 23);
            this.cb_Code.TabIndex = 9;
            this.cb_Code.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cb_Code_KeyPress);
            // 
            // Form_Scan_SJ_Index
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(238, 295);
            this.Controls.Add(this.cb_Code);
            this.Controls.Add(this.bt_Save);
            this.Controls.Add(this.bt_Exit);
            this.Controls.Add(this.label1);
            this.Name = "Form_Scan_SJ_Index";
            this.Text = "收件扫描";
            this.Deactivate += new System.EventHandler(this.Form_Scan_SJ_Index_Deactivate);
            this.Load += new System.EventHandler(this.Form_Scan_SJ_Index_Load);
            this.Activated += new System.EventHandler(this.Form_Scan_SJ_Index_Activated);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button bt_Save;
        private System.Windows.Forms.Button bt_Exit;
        private System.Windows.Forms.ComboBox cb_Code;
    }
}
