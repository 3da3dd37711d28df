/*
 * Records outgoing scans for one point: each saved waybill code is written as a fixed-width line
 * to the FJ.TXT data file, and two running totals are shown. The caller sets ZDCode and ZDName
 * before the form loads, and Load uses them to show the name and to seed both totals. A scanned or
 * typed code lands in tb_Code. tb_Code_TextChanged writes a record only while the static
 * Scanner1D.IsScan flag is true, and the Save button and the Enter key set that flag just before
 * calling it. Scanner events are attached on activation and detached on deactivation.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LogisticsSmart_PT850
{
    public class Form_Scan_FJ_Main : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Button bt_Exit;
        private System.Windows.Forms.Button bt_Save;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tb_PointName;
        private System.Windows.Forms.TextBox tb_Code;
        private System.Windows.Forms.Label lb_Sum;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label lb_Number;
        /// <summary>
        /// Its designer MaxLength of 5 matches the five-character quantity field at the end of each
        /// record.
        /// </summary>
        private System.Windows.Forms.TextBox tb_Count;
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.bt_Exit = new System.Windows.Forms.Button();
            this.bt_Save = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.tb_PointName = new System.Windows.Forms.TextBox();
            this.tb_Code = new System.Windows.Forms.TextBox();
            this.lb_Sum = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.lb_Number = new System.Windows.Forms.Label();
            this.tb_Count = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // bt_Exit
            // 
            this.bt_Exit.BackColor = System.Drawing.Color.SkyBlue;
            this.bt_Exit.Location = new System.Drawing.Point(8, 230);
            this.bt_Exit.Name = "bt_Exit";
            this.bt_Exit.Size = new System.Drawing.Size(90, 30);
            this.bt_Exit.TabIndex = 4;
            this.bt_Exit.Text = "退出[ESC]";
            this.bt_Exit.Click += new System.EventHandler(this.bt_Exit_Click);
            // 
            // bt_Save
            // 
            this.bt_Save.BackColor = System.Drawing.Color.SkyBlue;
            this.bt_Save.Location = new System.Drawing.Point(141, 230);
            this.bt_Save.Name = "bt_Save";
            this.bt_Save.Size = new System.Drawing.Size(90, 30);
            this.bt_Save.TabIndex = 5;
            this.bt_Save.Text = "保存[ENT]";
            this.bt_Save.Click += new System.EventHandler(this.bt_Save_Click);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 35);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 20);
            this.label1.Text = "名称：";
            // 
            // tb_PointName
            // 
            this.tb_PointName.BackColor = System.Drawing.SystemColors.ControlLight;
            this.tb_PointName.Enabled = false;
            this.tb_PointName.Location = new System.Drawing.Point(57, 34);
            this.tb_PointName.Name = "tb_PointName";
            this.tb_PointName.Size = new System.Drawing.Size(174, 23);
            this.tb_PointName.TabIndex = 1;
            // 
            // tb_Code
            // 
            this.tb_Code.Location = new System.Drawing.Point(57, 73);
            this.tb_Code.Name = "tb_Code";
            this.tb_Code.Size = new System.Drawing.Size(174, 23);
            this.tb_Code.TabIndex = 2;
            this.tb_Code.TextChanged += new System.EventHandler(this.tb_Code_TextChanged);
            this.tb_Code.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tb_Count_KeyPress);
            // 
            // lb_Sum
            // 
            this.lb_Sum.ForeColor = System.Drawing.Color.Red;
            this.lb_Sum.Location = new System.Drawing.Point(8, 152);
            this.lb_Sum.Name = "lb_Sum";
            this.lb_Sum.Size = new System.Drawing.Size(166, 20);
            this.lb_Sum.Text = "已采集：";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 74);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(83, 20);
            this.label2.Text = "单号：";
            // 
            // label3
            // 
            this.label3.ForeColor = System.Drawing.Color.Black;
            this.label3.Location = new System.Drawing.Point(8, 113);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(83, 20);
            this.label3.Text = "数量：";
            // 
            // lb_Number
            // 
            this.lb_Number.ForeColor = System.Drawing.Color.Red;
            this.lb_Number.Location = new System.Drawing.Point(8, 191);
            this.lb_Number.Name = "lb_Number";
            this.lb_Number.Size = new System.Drawing.Size(166, 20);
            this.lb_Number.Text = "该网点发件数：";
            // 
            // tb_Count
            // 
            this.tb_Count.Location = new System.Drawing.Point(57, 112);
            this.tb_Count.MaxLength = 5;
            this.tb_Count.Name = "tb_Count";
            this.tb_Count.Size = new System.Drawing.Size(174, 23);
            this.tb_Count.TabIndex = 3;
            this.tb_Count.GotFocus += new System.EventHandler(this.tb_Count_GotFocus);
            this.tb_Count.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tb_Count_KeyPress);
            // 
            // Form_Scan_FJ_Main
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
            this.Name = "Form_Scan_FJ_Main";
            this.Text = "发件扫描";
            this.Deactivate += new System.EventHandler(this.Form_Scan_FJ_Main_Deactivate);
            this.Load += new System.EventHandler(this.Form_Scan_FJ_Main_Load);
            this.Activated += new System.EventHandler(this.Form_Scan_FJ_Main_Activated);
            this.ResumeLayout(false);
        }
        #endregion
        #region 子类方法
        private Scanner1D scanner1d;
        private AppConfig app = new AppConfig();
        private string filename = "FJ.TXT";
        private string path = "\\Program Files\\Data\\FJ.TXT";
        /// <summary>
        /// Seeded on Load from app.GetSumLine(filename), then raised by the quantity of each saved
        /// record.
        /// </summary>
        private int sum = 0;
        /// <summary>
        /// Like sum, but seeded from the lines counted for ZDCode only.
        /// </summary>
        private int number = 0;
        private string _zdcode = string.Empty;
        private string _zdname = string.Empty;

        public Form_Scan_FJ_Main()
        {
            //
            // Windows 窗体设计器支持所必需的
            //
            InitializeComponent();
            scanner1d = Scanner1D.GetInstance(this);
        }

        /// <summary>
        /// Read on Load and in every record, so it must be set before the form is shown; if left
        /// empty, the point field becomes 14 spaces.
        /// </summary>
        public string ZDCode
        {
            get { return _zdcode; }
            set { _zdcode = value; }
        }

        public string ZDName
        {
            get { return _zdname; }
            set { _zdname = value; }
        }

        private void scanner1d_OnScanedEvent(ScannerMsg.BARCODE decodeMsg)
        {
            tb_Code.Text = decodeMsg.code;
        }

        private void Form_Scan_FJ_Main_Load(object sender, System.EventArgs e)
        {
            tb_PointName.Text = ZDName;
            sum = app.GetSumLine(filename);
            number = app.GetSumLineByCode(filename, ZDCode);
            // Default quantity; tb_Count_GotFocus selects it, so typing replaces it.
            tb_Count.Text = "1";
            lb_Sum.Text = "已采集：" + sum.ToString();
            lb_Number.Text = "该网点发件数：" + number.ToString();
            tb_Code.Focus();
        }

        private void Form_Scan_FJ_Main_Activated(object sender, System.EventArgs e)
        {
            scanner1d.OnScanedEvent += new Scanner1D.ScannerEvent(scanner1d_OnScanedEvent);
            scanner1d.EnableScanner(true);
        }

        private void Form_Scan_FJ_Main_Deactivate(object sender, System.EventArgs e)
        {
            scanner1d.OnScanedEvent -= new Scanner1D.ScannerEvent(scanner1d_OnScanedEvent);
            scanner1d.DisableScanner(true);
        }

        private void tb_Count_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // tb_Code uses this handler too.
            if (e.KeyChar == (char)Keys.Escape)
            {
                Close();
            }
            if (e.KeyChar == (char)Keys.Enter)
            {
                // Raises the flag first, since tb_Code_TextChanged writes nothing while it is
                // false.
                Scanner1D.IsScan = true;
                tb_Code_TextChanged(null, null);
            }
        }

        private void bt_Exit_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        private void bt_Save_Click(object sender, System.EventArgs e)
        {
            Scanner1D.IsScan = true;
            tb_Code_TextChanged(null, null);
        }

        private void tb_Count_GotFocus(object sender, System.EventArgs e)
        {
            tb_Count.SelectAll();
        }

        private void tb_Code_TextChanged(object sender, System.EventArgs e)
        {
            // Typing into tb_Code fires this with the flag false, which only clears the flag; a
            // record is written only when the text is non-empty and the flag is true.
            if (!string.IsNullOrEmpty(tb_Code.Text) && Scanner1D.IsScan)
            {
                //方向02+网点代码14位+日期时间14位+2空格+单号16位+工号9位+数量5位
                string data = "02" + ZDCode.PadRight(14) + DateTime.Now.ToString("yyyyMMddHHmmss") + "  " + tb_Code.Text.PadRight(16) + Form_Login.UserId.PadRight(9) + tb_Count.Text.PadRight(5);
                // PadRight only pads and never cuts: with a point code of at most 14, a waybill
                // code of at most 16 and a user id of at most 9 characters, each field keeps its
                // place in a 62-character line, while longer values push later fields right.
                try
                {
                    // The count is parsed before the write, so a count that is not a number saves
                    // nothing and shows the parse error.
                    int count = int.Parse(tb_Count.Text);
                    if (app.Data_Add(path, data) > 0)
                    {
                        // Example: number 3, sum 40 and quantity 2 give 5 and 42; a result from
                        // Data_Add that is not positive leaves both totals unchanged.
                        number += count;
                        sum += count;
                        lb_Number.Text = "该网点发件数：" + number.ToString();
                        lb_Sum.Text = "已采集：" + sum.ToString();
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
                // The flag is cleared before the box is emptied, because emptying fires this
                // handler again, which must then take the else branch and write nothing.
                Scanner1D.IsScan = false;
                tb_Count.Text = "1";
                tb_Code.Focus();
                tb_Code.Text = string.Empty;
            }
            else
                Scanner1D.IsScan = false;
        }
        #endregion
    }
}
