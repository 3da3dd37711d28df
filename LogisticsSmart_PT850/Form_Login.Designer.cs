namespace LogisticsSmart_PT850
{
    partial class Form_Login
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox tb_UserName;
        private System.Windows.Forms.TextBox tb_Password;
        private System.Windows.Forms.Button bt_Login;
        private System.Windows.Forms.Button bt_Exit;
        private System.Windows.Forms.Label lb_Title;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.tb_UserName = new System.Windows.Forms.TextBox();
            this.tb_Password = new System.Windows.Forms.TextBox();
            this.bt_Login = new System.Windows.Forms.Button();
            this.bt_Exit = new System.Windows.Forms.Button();
            this.lb_Title = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(21,98);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(100,20);
            this.label3.Text = "用户名:";
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(21,131);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(100,20);
            this.label4.Text = "密码:";
            // 
            // tb_UserName
            // 
            this.tb_UserName.Location = new System.Drawing.Point(91,97);
            this.tb_UserName.Name = "tb_UserName";
            this.tb_UserName.Size = new System.Drawing.Size(127,23);
            this.tb_UserName.TabIndex = 0;
            // 
            // tb_Password
            // 
            this.tb_Password.Location = new System.Drawing.Point(91,130);
            this.tb_Password.Name = "tb_Password";
            this.tb_Password.PasswordChar = '*';
            this.tb_Password.Size = new System.Drawing.Size(127,23);
            this.tb_Password.TabIndex = 1;
            this.tb_Password.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tb_Password_KeyPress);
            // 
            // bt_Login
            // 
            this.bt_Login.BackColor = System.Drawing.Color.SkyBlue;
            this.bt_Login.Location = new System.Drawing.Point(21,191);
            this.bt_Login.Name = "bt_Login";
            this.bt_Login.Size = new System.Drawing.Size(76,25);
            this.bt_Login.TabIndex = 2;
            this.bt_Login.Text = "登录[ENT]";
            this.bt_Login.Click += new System.EventHandler(this.bt_Login_Click);
            // 
            // bt_Exit
            // 
            this.bt_Exit.BackColor = System.Drawing.Color.SkyBlue;
            this.bt_Exit.Location = new System.Drawing.Point(142,191);
            this.bt_Exit.Name = "bt_Exit";
            this.bt_Exit.Size = new System.Drawing.Size(76,25);
            this.bt_Exit.TabIndex = 3;
            this.bt_Exit.Text = "退出[ESC]";
            this.bt_Exit.Click += new System.EventHandler(this.bt_Exit_Click);
            // 
            // lb_Title
            // 
            this.lb_Title.Font = new System.Drawing.Font("微软雅黑",18F,System.Drawing.FontStyle.Bold);
            this.lb_Title.Location = new System.Drawing.Point(21,31);
            this.lb_Title.Name = "lb_Title";
            this.lb_Title.Size = new System.Drawing.Size(197,33);
            this.lb_Title.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // Form_Login
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F,96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(238,295);
            this.Controls.Add(this.lb_Title);
            this.Controls.Add(this.bt_Exit);
            this.Controls.Add(this.bt_Login);
            this.Controls.Add(this.tb_Password);
            this.Controls.Add(this.tb_UserName);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.MaximizeBox = false;
            this.Name = "Form_Login";
            this.Text = "登录";
            this.Load += new System.EventHandler(this.Form_Login_Load);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.Form_Login_Closing);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
