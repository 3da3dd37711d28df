namespace LogisticsSmart_PT850
{
    partial class Form_Scan_CD_Main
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
            this.label1 = new System.Windows.Forms.Label();
            this.tb_Code = new System.Windows.Forms.TextBox();
            this.bt_Exit = new System.Windows.Forms.Button();
            this.bt_Save = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.lb_Sum = new System.Windows.Forms.Label();
            this.lb_Number = new System.Windows.Forms.Label();
            this.tb_PointName = new System.Windows.Forms.TextBox();
            this.tb_Count = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 37);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 20);
            this.label1.Text = "袋号：";
            // 
            // tb_Code
            // 
            this.tb_Code.Location = new System.Drawing.Point(57, 75);
            this.tb_Code.Name = "tb_Code";
            this.tb_Code.Size = new System.Drawing.Size(174, 23);
            this.tb_Code.TabIndex = 2;
            this.tb_Code.TextChanged += new System.EventHandler(this.tb_Code_TextChanged);
            this.tb_Code.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tb_Count_KeyPress);
            // 
            // bt_Exit
            // 
            this.bt_Exit.BackColor = System.Drawing.Color.SkyBlue;
            this.bt_Exit.Location = new System.Drawing.Point(8, 232);
            this.bt_Exit.Name = "bt_Exit";
            this.bt_Exit.Size = new System.Drawing.Size(90, 30);
            this.bt_Exit.TabIndex = 4;
            this.bt_Exit.Text = "退出[ESC]";
            this.bt_Exit.Click += new System.EventHandler(this.bt_Exit_Click);
            // 
            // bt_Save
            // 
            this.bt_Save.BackColor = System.Drawing.Color.SkyBlue;
            this.bt_Save.Location = new System.Drawing.Point(141, 232);
            this.bt_Save.Name = "bt_Save";
            this.bt_Save.Size = new System.Drawing.Size(90, 30);
            this.bt_Save.TabIndex = 5;
            this.bt_Save.Text = "保存[ENT]";
            this.bt_Save.Click += new System.EventHandler(this.bt_Save_Click);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 76);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(83, 20);
            this.label2.Text = "单号：";
            // 
            // label3
            // 
            this.label3.ForeColor = System.Drawing.Color.Black;
            this.label3.Location = new System.Drawing.Point(8, 115);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(83, 20);
            this.label3.Text = "数量：";
            // 
            // lb_Sum
            // 
            this.lb_Sum.ForeColor = System.Drawing.Color.Red;
            this.lb_Sum.Location = new System.Drawing.Point(8, 154);
            this.lb_Sum.Name = "lb_Sum";
            this.lb_Sum.Size = new System.Drawing.Size(163, 20);
            this.lb_Sum.Text = "已采集：";
            // 
            // lb_Number
            // 
            this.lb_Number.ForeColor = System.Drawing.Color.Red;
            this.lb_Number.Location = new System.Drawing.Point(8, 193);
            this.lb_Number.Name = "lb_Number";
            this.lb_Number.Size = new System.Drawing.Size(163, 20);
            this.lb_Number.Text = "该袋已扫描：";
            // 
            // tb_PointName
            // 
            this.tb_PointName.BackColor = System.Drawing.SystemColors.ControlLight;
            this.tb_PointName.Enabled = false;
            this.tb_PointName.Location = new System.Drawing.Point(57, 36);
            this.tb_PointName.Name = "tb_PointName";
            this.tb_PointName.Size = new System.Drawing.Size(174, 23);
            this.tb_PointName.TabIndex = 1;
            // 
            // tb_Count
            // 
            this.tb_Count.Location = new System.Drawing.Point(57, 114);
            this.tb_Count.MaxLength = 5;
            this.tb_Count.Name = "tb_Count";
            this.tb_Count.Size = new System.Drawing.Size(174, 23);
            this.tb_Count.TabIndex = 3;
            this.tb_Count.GotFocus += new System.EventHandler(this.tb_Count_GotFocus);
            this.tb_Count.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tb_Count_KeyPress);
            // 
            // Form_Scan_CD_Main
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(238, 295);
            this.Controls.Add(this.bt_Save);
            this.Controls.Add(this.bt_Exit);
            this.Controls.Add(this.tb_PointName);
            this.Controls.Add(this.tb_Count);
            this.Controls.Add(this.tb_Code);
            this.Controls.Add(this.lb_Number);
            this.Controls.Add(this.lb_Sum);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Name = "Form_Scan_CD_Main";
            this.Text = "拆袋扫描";
            this.Deactivate += new System.EventHandler(this.Form_Scan_CD_Main_Deactivate);
            this.Load += new System.EventHandler(this.Form_Scan_CD_Main_Load);
            this.Activated += new System.EventHandler(this.Form_Scan_CD_Main_Activated);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tb_Code;
        private System.Windows.Forms.Button bt_Exit;
        private System.Windows.Forms.Button bt_Save;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label lb_Sum;
        private System.Windows.Forms.Label lb_Number;
        public System.Windows.Forms.TextBox tb_PointName;
        private System.Windows.Forms.TextBox tb_Count;
    }
}
