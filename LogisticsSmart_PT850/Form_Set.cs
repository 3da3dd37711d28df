/*
 * A settings form that loads the server address and app settings from AppConfig into its fields,
 * writes them back on save, and downloads data text files from the server. Load fills the boxes
 * and selects the first download choice, and Save hands the edited values to AppConfig's two
 * setters. Download builds its URL from the address AppConfig returns, not from the IP and port
 * boxes, so unsaved edits there are not used, while the download path box is read directly.
 */
using System;
using System.Windows.Forms;

namespace LogisticsSmart_PT850
{
    public class Form_Set : Form
    {
                private System.ComponentModel.IContainer components;
                private System.Windows.Forms.Button bt_Back;
                private System.Windows.Forms.Button bt_Save;
                private System.Windows.Forms.Label label6;
                private System.Windows.Forms.TextBox tb_IP;
                private System.Windows.Forms.Label label2;
                private System.Windows.Forms.TextBox tb_Port;
                private System.Windows.Forms.Label label3;
                private System.Windows.Forms.TextBox tb_Service;
                private System.Windows.Forms.Label label4;
                private System.Windows.Forms.TextBox tb_Download;
                private System.Windows.Forms.Label label1;
                private System.Windows.Forms.Label label5;
                private System.Windows.Forms.Label label7;
                private System.Windows.Forms.TextBox tb_Title;
                private System.Windows.Forms.CheckBox cb_CountAdd;
                private System.Windows.Forms.CheckBox cb_UploadDelete;
                private System.Windows.Forms.Label label8;
                private System.Windows.Forms.ComboBox cb_FileType;
                private System.Windows.Forms.Button bt_Download;
                private System.Windows.Forms.ProgressBar progressBar1;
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
                        this.bt_Back = new System.Windows.Forms.Button();
                        this.bt_Save = new System.Windows.Forms.Button();
                        this.label6 = new System.Windows.Forms.Label();
                        this.tb_IP = new System.Windows.Forms.TextBox();
                        this.label2 = new System.Windows.Forms.Label();
                        this.tb_Port = new System.Windows.Forms.TextBox();
                        this.label3 = new System.Windows.Forms.Label();
                        this.tb_Service = new System.Windows.Forms.TextBox();
                        this.label4 = new System.Windows.Forms.Label();
                        this.tb_Download = new System.Windows.Forms.TextBox();
                        this.label1 = new System.Windows.Forms.Label();
                        this.label5 = new System.Windows.Forms.Label();
                        this.label7 = new System.Windows.Forms.Label();
                        this.tb_Title = new System.Windows.Forms.TextBox();
                        this.cb_CountAdd = new System.Windows.Forms.CheckBox();
                        this.cb_UploadDelete = new System.Windows.Forms.CheckBox();
                        this.label8 = new System.Windows.Forms.Label();
                        this.cb_FileType = new System.Windows.Forms.ComboBox();
                        this.bt_Download = new System.Windows.Forms.Button();
                        this.progressBar1 = new System.Windows.Forms.ProgressBar();
                        this.SuspendLayout();
                        // 
                        // bt_Back
                        // 
                        this.bt_Back.BackColor = System.Drawing.Color.SkyBlue;
                        this.bt_Back.Location = new System.Drawing.Point(9, 255);
                        this.bt_Back.Name = "bt_Back";
                        this.bt_Back.Size = new System.Drawing.Size(78, 25);
                        this.bt_Back.TabIndex = 19;
                        this.bt_Back.Text = "返回[ESC]";
                        this.bt_Back.Click += new System.EventHandler(this.bt_Back_Click);
                        // 
                        // bt_Save
                        // 
                        this.bt_Save.BackColor = System.Drawing.Color.SkyBlue;
                        this.bt_Save.Location = new System.Drawing.Point(152, 255);
                        this.bt_Save.Name = "bt_Save";
                        this.bt_Save.Size = new System.Drawing.Size(78, 25);
                        this.bt_Save.TabIndex = 20;
                        this.bt_Save.Text = "保存[ENT]";
                        this.bt_Save.Click += new System.EventHandler(this.bt_Save_Click);
                        // 
                        // label6
                        // 
                        this.label6.Location = new System.Drawing.Point(9, 23);
                        this.label6.Name = "label6";
                        this.label6.Size = new System.Drawing.Size(100, 20);
                        this.label6.Text = "IP地址：";
                        // 
                        // tb_IP
                        // 
                        this.tb_IP.Location = new System.Drawing.Point(88, 22);
                        this.tb_IP.Name = "tb_IP";
                        this.tb_IP.Size = new System.Drawing.Size(142, 23);
                        this.tb_IP.TabIndex = 40;
                        this.tb_IP.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tb_IP_KeyPress);
                        // 
                        // label2
                        // 
                        this.label2.Location = new System.Drawing.Point(9, 51);
                        this.label2.Name = "label2";
                        this.label2.Size = new System.Drawing.Size(100, 20);
                        this.label2.Text = "端口号：";
                        // 
                        // tb_Port
                        // 
                        this.tb_Port.Location = new System.Drawing.Point(88, 50);
                        this.tb_Port.Name = "tb_Port";
                        this.tb_Port.Size = new System.Drawing.Size(142, 23);
                        this.tb_Port.TabIndex = 40;
                        this.tb_Port.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tb_IP_KeyPress);
                        // 
                        // label3
                        // 
                        this.label3.Location = new System.Drawing.Point(9, 79);
                        this.label3.Name = "label3";
                        this.label3.Size = new System.Drawing.Size(116, 20);
                        this.label3.Text = "请求目录：";
                        // 
                        // tb_Service
                        // 
                        this.tb_Service.Location = new System.Drawing.Point(88, 78);
                        this.tb_Service.Name = "tb_Service";
                        this.tb_Service.Size = new System.Drawing.Size(142, 23);
                        this.tb_Service.TabIndex = 40;
                        this.tb_Service.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tb_IP_KeyPress);
                        // 
                        // label4
                        // 
                        this.label4.Location = new System.Drawing.Point(9, 107);
                        this.label4.Name = "label4";
                        this.label4.Size = new System.Drawing.Size(116, 20);
                        this.label4.Text = "下载路径：";
                        // 
                        // tb_Download
                        // 
                        this.tb_Download.Location = new System.Drawing.Point(88, 106);
                        this.tb_Download.Name = "tb_Download";
                        this.tb_Download.Size = new System.Drawing.Size(142, 23);
                        this.tb_Download.TabIndex = 40;
                        this.tb_Download.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tb_IP_KeyPress);
                        // 
                        // label1
                        // 
                        this.label1.Location = new System.Drawing.Point(9, 191);
                        this.label1.Name = "label1";
                        this.label1.Size = new System.Drawing.Size(116, 20);
                        this.label1.Text = "件数累加：";
                        // 
                        // label5
                        // 
                        this.label5.Location = new System.Drawing.Point(9, 219);
                        this.label5.Name = "label5";
                        this.label5.Size = new System.Drawing.Size(109, 20);
                        this.label5.Text = "上传删除：";
                        // 
                        // label7
                        // 
                        this.label7.Location = new System.Drawing.Point(9, 135);
                        this.label7.Name = "label7";
                        this.label7.Size = new System.Drawing.Size(109, 20);
                        this.label7.Text = "标题：";
                        // 
                        // tb_Title
                        // 
                        this.tb_Title.Location = new System.Drawing.Point(88, 134);
                        this.tb_Title.Name = "tb_Title";
                        this.tb_Title.Size = new System.Drawing.Size(142, 23);
                        this.tb_Title.TabIndex = 40;
                        this.tb_Title.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tb_IP_KeyPress);
                        // 
                        // cb_CountAdd
                        // 
                        this.cb_CountAdd.BackColor = System.Drawing.Color.White;
                        this.cb_CountAdd.Location = new System.Drawing.Point(124, 191);
                        this.cb_CountAdd.Name = "cb_CountAdd";
                        this.cb_CountAdd.Size = new System.Drawing.Size(100, 20);
                        this.cb_CountAdd.TabIndex = 50;
                        this.cb_CountAdd.Text = "选择";
                        // 
                        // cb_UploadDelete
                        // 
                        this.cb_UploadDelete.BackColor = System.Drawing.Color.White;
                        this.cb_UploadDelete.Location = new System.Drawing.Point(124, 219);
                        this.cb_UploadDelete.Name = "cb_UploadDelete";
                        this.cb_UploadDelete.Size = new System.Drawing.Size(100, 20);
                        this.cb_UploadDelete.TabIndex = 50;
                        this.cb_UploadDelete.Text = "选择";
                        // 
                        // label8
                        // 
                        this.label8.Location = new System.Drawing.Point(9, 163);
                        this.label8.Name = "label8";
                        this.label8.Size = new System.Drawing.Size(109, 20);
                        this.label8.Text = "下载文件：";
                        // 
                        // cb_FileType
                        // 
                        this.cb_FileType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
                        this.cb_FileType.Items.Add("下载全部");
                        this.cb_FileType.Items.Add("USER.TXT");
                        this.cb_FileType.Items.Add("RY.TXT");
                        this.cb_FileType.Items.Add("ZD.TXT");
                        this.cb_FileType.Location = new System.Drawing.Point(88, 162);
                        this.cb_FileType.Name = "cb_FileType";
                        this.cb_FileType.Size = new System.Drawing.Size(87, 23);
                        this.cb_FileType.TabIndex = 59;
                        // 
                        // bt_Download
                        // 
                        this.bt_Download.BackColor = System.Drawing.Color.SkyBlue;
                        this.bt_Download.Location = new System.Drawing.Point(181, 163);
                        this.bt_Download.Name = "bt_Download";
                        this.bt_Download.Size = new System.Drawing.Size(49, 25);
                        this.bt_Download.TabIndex = 20;
                        this.bt_Download.Text = "下载";
                        this.bt_Download.Click += new System.EventHandler(this.bt_Download_Click);
                        // 
                        // progressBar1
                        // 
                        this.progressBar1.Location = new System.Drawing.Point(0, 189);
                        this.progressBar1.Name = "progressBar1";
                        this.progressBar1.Size = new System.Drawing.Size(240, 20);
                        this.progressBar1.Visible = false;
                        // 
                        // Form_Set
                        // 
                        this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
                        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
                        this.BackColor = System.Drawing.SystemColors.Window;
                        this.ClientSize = new System.Drawing.Size(238, 295);
                        this.Controls.Add(this.progressBar1);
                        this.Controls.Add(this.cb_FileType);
                        this.Controls.Add(this.cb_UploadDelete);
                        this.Controls.Add(this.cb_CountAdd);
                        this.Controls.Add(this.tb_Title);
                        this.Controls.Add(this.tb_Download);
                        this.Controls.Add(this.tb_Service);
                        this.Controls.Add(this.label7);
                        this.Controls.Add(this.tb_Port);
                        this.Controls.Add(this.label8);
                        this.Controls.Add(this.label5);
                        this.Controls.Add(this.tb_IP);
                        this.Controls.Add(this.label1);
                        this.Controls.Add(this.bt_Download);
                        this.Controls.Add(this.bt_Save);
                        this.Controls.Add(this.label4);
                        this.Controls.Add(this.label3);
                        this.Controls.Add(this.bt_Back);
                        this.Controls.Add(this.label2);
                        this.Controls.Add(this.label6);
                        this.Name = "Form_Set";
                        this.Text = "设置";
                        this.Load += new System.EventHandler(this.Form_Set_Load);
                        this.ResumeLayout(false);
        }
        public Form_Set()
        {
            InitializeComponent();
        }
        /// <summary>
        /// The server address array holds IP, port and service path at indexes 0 to 2. The settings
        /// array holds the download path, title and two flags at indexes 0 to 3. An empty flag
        /// leaves its box unchecked; any other value goes to bool.Parse, which reads the
        /// "True"/"False" text that Save writes via bool.ToString.
        /// </summary>
        private void Form_Set_Load(object sender, EventArgs e)
        {
            AppConfig appConfig = new AppConfig();
            string[] serverAddress = appConfig.GetServerAddress();
            string[] appSettings = appConfig.GetAppSettings();
            tb_IP.Text = serverAddress[0];
            tb_Port.Text = serverAddress[1];
            tb_Service.Text = serverAddress[2];
            tb_Download.Text = appSettings[0];
            tb_Title.Text = appSettings[1];
            cb_CountAdd.Checked = !string.IsNullOrEmpty(appSettings[2]) && bool.Parse(appSettings[2]);
            cb_UploadDelete.Checked = !string.IsNullOrEmpty(appSettings[3]) && bool.Parse(appSettings[3]);
            // Index 0 is "下载全部", so a download with no other choice fetches all three files.
            cb_FileType.SelectedIndex = 0;
        }
        private void bt_Save_Click(object sender, EventArgs e)
        {
            AppConfig appConfig = new AppConfig();
            // With && short-circuiting, app settings are written only when the server address save
            // returns true, and the message appears only when both succeed.
            if (appConfig.SetServerAddress(tb_IP.Text, tb_Port.Text, tb_Service.Text) && appConfig.SetAppSettings(tb_Download.Text, tb_Title.Text, cb_CountAdd.Checked.ToString(), cb_UploadDelete.Checked.ToString()))
            {
                MessageBox.Show("文件保存成功", "提示");
            }
        }
        private void tb_IP_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter saves and Escape closes; every text box shares this handler.
            if (e.KeyChar == (char)Keys.Enter)
            {
                // Null sender and args are fine here because bt_Save_Click reads neither.
                bt_Save_Click(null, null);
            }
            if (e.KeyChar == (char)Keys.Escape)
            {
                Close();
            }
        }
        private void bt_Back_Click(object sender, EventArgs e)
        {
            Close();
        }
        private void bt_Download_Click(object sender, EventArgs e)
        {
            AppConfig appConfig = new AppConfig();
            string url = string.Empty;
            string[] serverAddress = appConfig.GetServerAddress();
            if (string.IsNullOrEmpty(tb_Download.Text))
            {
                url = "http://" + serverAddress[0] + ":" + serverAddress[1] + "/" + serverAddress[2].Substring(0, serverAddress[2].LastIndexOf('/') + 1);
            }
            else
            {
                // The file name is appended with no separator, so a path of "data/" yields
                // ".../data/user.txt" but "data" yields ".../datauser.txt".
                url = "http://" + serverAddress[0] + ":" + serverAddress[1] + "/" + tb_Download.Text;
            }
            if (cb_FileType.Text == "下载全部")
            {
                string[] files = new string[3]
                {
                    "USER.TXT",
                    "RY.TXT",
                    "ZD.TXT"
                };
                progressBar1.Visible = true;
                // The bar runs from 1, so Value i + 1 moves through 1, 2 and 3 as each file
                // finishes.
                progressBar1.Minimum = 1;
                progressBar1.Maximum = files.Length;
                for (int i = 0; i < files.Length; i++)
                {
                    // The remote name is lower-cased and the local copy keeps the upper-case name
                    // under \Program Files\Data\. This branch does not check DownloadFile's result
                    // and shows no message.
                    appConfig.DownloadFile(new Uri(url + files[i].ToLower()), "\\Program Files\\Data\\" + files[i]);
                    progressBar1.Value = i + 1;
                }
                progressBar1.Visible = false;
            }
            else
            {
                // Same naming as the all-files loop: lower-case in the URL, original case on disk.
                url += cb_FileType.Text.ToLower();
                if (appConfig.DownloadFile(new Uri(url), "\\Program Files\\Data\\" + cb_FileType.Text))
                {
                    MessageBox.Show("下载成功!", "提示");
                }
            }
        }
    }
}
