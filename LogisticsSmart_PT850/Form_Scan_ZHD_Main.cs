/*
 * Records waybill transfer scans. The original waybill goes into tb_ComeCode and the new one into
 * tb_GoCode, and Enter in either box or the Save button writes one line of type 15 to REDOC.TXT
 * through AppConfig.Data_Add. A scan fills whichever of the two boxes has focus. The static
 * Scanner1D.IsScan flag must be set true just before tb_GoCode_TextChanged is called for a save,
 * and that handler resets it. The total shown is the file's line count on Load plus one per saved
 * record.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace LogisticsSmart_PT850
{
    public class Form_Scan_ZHD_Main : Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tb_GoCode;
        private System.Windows.Forms.Button bt_Exit;
        private System.Windows.Forms.Button bt_Save;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lb_Sum;
        private System.Windows.Forms.TextBox tb_ComeCode;

        //文件所用程序
        private AppConfig app = new AppConfig();

        private Scanner1D scanner1d;
        /// <summary>
        /// filename feeds GetSumLine, which prefixes the same folder, and path goes to Data_Add, so
        /// both name the same file.
        /// </summary>
        private String filename = "REDOC.TXT";
        private String path = "\\Program Files\\Data\\REDOC.TXT";

        //运单总数
        private int sum = 0;

        public Form_Scan_ZHD_Main()
        {
            InitializeComponent();
            this.scanner1d = Scanner1D.GetInstance(this);
        }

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
            this.tb_GoCode = new System.Windows.Forms.TextBox();
            this.bt_Exit = new System.Windows.Forms.Button();
            this.bt_Save = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.lb_Sum = new System.Windows.Forms.Label();
            this.tb_ComeCode = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 39);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(83, 20);
            this.label1.Text = "运单号码：";
            // 
            // tb_GoCode
            // 
            this.tb_GoCode.Location = new System.Drawing.Point(8, 129);
            this.tb_GoCode.Name = "tb_GoCode";
            this.tb_GoCode.Size = new System.Drawing.Size(223, 23);
            this.tb_GoCode.TabIndex = 2;
            this.tb_GoCode.TextChanged += new System.EventHandler(this.tb_GoCode_TextChanged);
            this.tb_GoCode.GotFocus += new System.EventHandler(this.tb_GoCode_GotFocus);
            this.tb_GoCode.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tb_GoCode_KeyPress);
            // 
            // bt_Exit
            // 
            this.bt_Exit.BackColor = System.Drawing.Color.SkyBlue;
            this.bt_Exit.Location = new System.Drawing.Point(8, 214);
            this.bt_Exit.Name = "bt_Exit";
            this.bt_Exit.Size = new System.Drawing.Size(90, 30);
            this.bt_Exit.TabIndex = 3;
            this.bt_Exit.Text = "退出[ESC]";
            this.bt_Exit.Click += new System.EventHandler(this.bt_Exit_Click);
            // 
            // bt_Save
            // 
            this.bt_Save.BackColor = System.Drawing.Color.SkyBlue;
            this.bt_Save.Location = new System.Drawing.Point(141, 214);
            this.bt_Save.Name = "bt_Save";
            this.bt_Save.Size = new System.Drawing.Size(90, 30);
            this.bt_Save.TabIndex = 4;
            this.bt_Save.Text = "保存[ENT]";
            this.bt_Save.Click += new System.EventHandler(this.bt_Save_Click);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 100);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(83, 20);
            this.label2.Text = "转单号码：";
            // 
            // lb_Sum
            // 
            this.lb_Sum.ForeColor = System.Drawing.Color.Red;
            this.lb_Sum.Location = new System.Drawing.Point(8, 161);
            this.lb_Sum.Name = "lb_Sum";
            this.lb_Sum.Size = new System.Drawing.Size(83, 20);
            this.lb_Sum.Text = "已采集：";
            // 
            // tb_ComeCode
            // 
            this.tb_ComeCode.Location = new System.Drawing.Point(8, 68);
            this.tb_ComeCode.Name = "tb_ComeCode";
            this.tb_ComeCode.Size = new System.Drawing.Size(223, 23);
            this.tb_ComeCode.TabIndex = 1;
            this.tb_ComeCode.GotFocus += new System.EventHandler(this.tb_ComeCode_GotFocus);
            this.tb_ComeCode.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tb_GoCode_KeyPress);
            // 
            // Form_Scan_ZHD_Main
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(238, 295);
            this.Controls.Add(this.bt_Save);
            this.Controls.Add(this.bt_Exit);
            this.Controls.Add(this.tb_ComeCode);
            this.Controls.Add(this.tb_GoCode);
            this.Controls.Add(this.lb_Sum);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Name = "Form_Scan_ZHD_Main";
            this.Text = "转单扫描";
            this.Deactivate += new System.EventHandler(this.Form_Scan_ZHD_Main_Deactivate);
            this.Load += new System.EventHandler(this.Form_Scan_ZHD_Main_Load);
            this.Activated += new System.EventHandler(this.Form_Scan_ZHD_Main_Activated);
            this.ResumeLayout(false);
        }

        private void Form_Scan_ZHD_Main_Load(object sender, EventArgs e)
        {
            this.sum = GetSumLine(this.filename);
            this.lb_Sum.Text = "已采集：" + this.sum.ToString();
            this.tb_ComeCode.Focus();
        }

        //扫描
        private void scanner1d_OnScanedEvent(ScannerMsg.BARCODE decodeMsg)
        {
            // If neither box has focus, for example while a button has it, the scanned code is
            // dropped.
            if (this.tb_ComeCode.Focused)
            {
                this.tb_ComeCode.Text = decodeMsg.code;
            }
            else if (this.tb_GoCode.Focused)
            {                
                this.tb_GoCode.Text = decodeMsg.code;                
            }
        }

        private void Form_Scan_ZHD_Main_Activated(object sender, EventArgs e)
        {
            scanner1d.OnScanedEvent += new Scanner1D.ScannerEvent(scanner1d_OnScanedEvent);
            scanner1d.EnableScanner(true);
        }

        private void Form_Scan_ZHD_Main_Deactivate(object sender, EventArgs e)
        {
            scanner1d.OnScanedEvent -= new Scanner1D.ScannerEvent(scanner1d_OnScanedEvent);
            scanner1d.DisableScanner(true);
        }

        private void tb_GoCode_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Escape)
            {
                this.Close();
            }
            if (e.KeyChar == '\r')
            {
                Scanner1D.IsScan = true;
                // Enter in tb_ComeCode lands here too. While tb_GoCode is still empty the save
                // returns at once, so the first code alone writes nothing.
                this.tb_GoCode_TextChanged(null, null);
            }
        }

        //退出
        private void bt_Exit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        //保存
        private void bt_Save_Click(object sender, EventArgs e)
        {
            //控制多次扫描
            Scanner1D.IsScan = true;
            this.tb_GoCode_TextChanged(null, null);
        }

        //全选转单号
        private void tb_ComeCode_GotFocus(object sender, EventArgs e)
        {
            this.tb_ComeCode.SelectAll();
        }

        //全选运单号
        private void tb_GoCode_GotFocus(object sender, EventArgs e)
        {
            this.tb_GoCode.SelectAll();
        }

        //获取指定文件记录数
        public int GetSumLine(string filename)
        {
            // Counts lines with ReadLine, so a missing file gives 0 and a last line without a
            // trailing newline still counts.
            string strpath = "\\Program Files\\Data\\" + filename;

            int count = 0;
            if (File.Exists(strpath))
            {
                using (StreamReader sr = new StreamReader(strpath, Encoding.Default))
                {
                    while (sr.ReadLine() != null)
                    {
                        
                        count++;

                    }


                }

            }

            return count;
        }

        private void tb_GoCode_TextChanged(object sender, EventArgs e)
        {
            // Both codes are required. A text change with IsScan false, such as typing into
            // tb_GoCode, only resets the flag and returns.
            if (string.IsNullOrEmpty(this.tb_ComeCode.Text) || string.IsNullOrEmpty(this.tb_GoCode.Text) || !Scanner1D.IsScan)
                { Scanner1D.IsScan = false; return; }

            /* 1.扫描类型文件  15  转单扫描
             *     15 2015040542  28600747  20150609111623
             -- 15  转单扫描
                2. 扫描到达的运单（原单号）  2015040542      -25
                3. 扫描离开的运单（新单号）  28600747        -25
                4. 时间                      20150609111623  -14
                5. 员工                                      -9
             */

            string Data = "15" + this.tb_ComeCode.Text.PadRight(25) + this.tb_GoCode.Text.PadRight(25) +
                DateTime.Now.ToString("yyyyMMddHHmmss") + Form_Login.UserId.PadRight(9) ;

            // A record is 2+25+25+14+9 = 75 characters when the fields fit. PadRight never cuts,
            // so a code over 25 characters shifts every later field. The total rises only when
            // Data_Add returns more than 0; a repeat is told by the original waybill at 2.
            if (this.app.Data_Add(path, Data, 2) > 0)
            {

                // The total rises by one per record, which keeps it in step with the line count
                // used on Load.
                this.lb_Sum.Text = "已采集：" + (++this.sum);

            }

            // IsScan is cleared before both boxes are emptied, so the TextChanged from clearing
            // tb_GoCode returns early. Focus returns to the original-waybill box for the next
            // pair.
            Scanner1D.IsScan = false;
            this.tb_ComeCode.Focus();
            this.tb_ComeCode.Text = string.Empty;
            this.tb_GoCode.Text = string.Empty;
           
        }
    }
}
