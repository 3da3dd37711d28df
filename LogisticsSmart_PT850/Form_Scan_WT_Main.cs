/*
 * Records problem-item scans into the YN.TXT data file, one fixed-width line per saved waybill
 * code, and shows a running total of quantities. It follows the same flow as the outgoing-scan
 * form but keeps a single total and takes no point code. Instead, the first 16 characters of each
 * record hold the literal 07YN padded with spaces. Scans fill tb_Code through the shared
 * Scanner1D. A record is written only when the Save button or Enter raises Scanner1D.IsScan before
 * calling tb_Code_TextChanged.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LogisticsSmart_PT850
{
    public class Form_Scan_WT_Main : System.Windows.Forms.Form
    {
        private System.Windows.Forms.TextBox tb_Code;
        private System.Windows.Forms.Button bt_Exit;
        private System.Windows.Forms.Button bt_Save;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label Label1;
        private System.Windows.Forms.Label lb_Sum;
        private System.Windows.Forms.TextBox tb_Count;
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.Container components = null;
        private Scanner1D scanner1d;
        private AppConfig app = new AppConfig();
        private string filename = "YN.TXT";
        private string path = "\\Program Files\\Data\\YN.TXT";
        /// <summary>
        /// Seeded on Load from app.GetSumLine(filename), then raised by each saved quantity rather
        /// than by one per record.
        /// </summary>
        private int sum = 0;
        public Form_Scan_WT_Main()
        {
            //
            // Windows 窗体设计器支持所必需的
            //
            InitializeComponent();
            scanner1d = Scanner1D.GetInstance(this);
        }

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
            this.tb_Code = new System.Windows.Forms.TextBox();
            this.bt_Exit = new System.Windows.Forms.Button();
            this.bt_Save = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.Label1 = new System.Windows.Forms.Label();
            this.lb_Sum = new System.Windows.Forms.Label();
            this.tb_Count = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // tb_Code
            // 
            this.tb_Code.Location = new System.Drawing.Point(57, 56);
            this.tb_Code.Name = "tb_Code";
            this.tb_Code.Size = new System.Drawing.Size(174, 23);
            this.tb_Code.TabIndex = 1;
            this.tb_Code.TextChanged += new System.EventHandler(this.tb_Code_TextChanged);
            this.tb_Code.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tb_Count_KeyPress);
            // 
            // bt_Exit
            // 
            this.bt_Exit.BackColor = System.Drawing.Color.SkyBlue;
            this.bt_Exit.Location = new System.Drawing.Point(8, 201);
            this.bt_Exit.Name = "bt_Exit";
            this.bt_Exit.Size = new System.Drawing.Size(90, 30);
            this.bt_Exit.TabIndex = 3;
            this.bt_Exit.Text = "退出[ESC]";
            this.bt_Exit.Click += new System.EventHandler(this.bt_Exit_Click);
            // 
            // bt_Save
            // 
            this.bt_Save.BackColor = System.Drawing.Color.SkyBlue;
            this.bt_Save.Location = new System.Drawing.Point(141, 201);
            this.bt_Save.Name = "bt_Save";
            this.bt_Save.Size = new System.Drawing.Size(90, 30);
            this.bt_Save.TabIndex = 4;
            this.bt_Save.Text = "保存[ENT]";
            this.bt_Save.Click += new System.EventHandler(this.bt_Save_Click);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 57);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(83, 20);
            this.label2.Text = "单号：";
            // 
            // Label1
            // 
            this.Label1.ForeColor = System.Drawing.Color.Black;
            this.Label1.Location = new System.Drawing.Point(8, 96);
            this.Label1.Name = "Label1";
            this.Label1.Size = new System.Drawing.Size(165, 20);
            this.Label1.Text = "数量：";
            // 
            // lb_Sum
            // 
            this.lb_Sum.ForeColor = System.Drawing.Color.Red;
            this.lb_Sum.Location = new System.Drawing.Point(8, 135);
            this.lb_Sum.Name = "lb_Sum";
            this.lb_Sum.Size = new System.Drawing.Size(165, 20);
            this.lb_Sum.Text = "已采集：";
            // 
            // tb_Count
            // 
            this.tb_Count.Location = new System.Drawing.Point(57, 95);
            this.tb_Count.MaxLength = 5;
            this.tb_Count.Name = "tb_Count";
            this.tb_Count.Size = new System.Drawing.Size(174, 23);
            this.tb_Count.TabIndex = 2;
            this.tb_Count.GotFocus += new System.EventHandler(this.tb_Count_GotFocus);
            this.tb_Count.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tb_Count_KeyPress);
            // 
            // Form_Scan_WT_Main
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(238, 295);
            this.Controls.Add(this.bt_Save);
            this.Controls.Add(this.bt_Exit);
            this.Controls.Add(this.tb_Count);
            this.Controls.Add(this.tb_Code);
            this.Controls.Add(this.lb_Sum);
            this.Controls.Add(this.Label1);
            this.Controls.Add(this.label2);
            this.Name = "Form_Scan_WT_Main";
            this.Text = "问题件扫描";
            this.Deactivate += new System.EventHandler(this.Form_Scan_WT_Main_Deactivate);
            this.Load += new System.EventHandler(this.Form_Scan_WT_Main_Load);
            this.Activated += new System.EventHandler(this.Form_Scan_WT_Main_Activated);
            this.ResumeLayout(false);
        }
        #endregion


        /// <summary>
        /// Replaces the typed text; this alone saves nothing unless Scanner1D.IsScan is already
        /// true when the text changes.
        /// </summary>
        private void scanner1d_OnScanedEvent(ScannerMsg.BARCODE decodeMsg)
        {
            tb_Code.Text = decodeMsg.code;
        }

        private void Form_Scan_WT_Main_Load(object sender, System.EventArgs e)
        {
            sum = app.GetSumLine(filename);
            // Default quantity of one; tb_Count_GotFocus selects it, so a typed number replaces
            // it.
            tb_Count.Text = "1";
            lb_Sum.Text = "已采集：" + sum.ToString();
            tb_Code.Focus();
        }

        private void Form_Scan_WT_Main_Activated(object sender, System.EventArgs e)
        {
            // Paired with Deactivate, so the scanner feeds this form only while it is the active
            // one.
            scanner1d.OnScanedEvent += new Scanner1D.ScannerEvent(scanner1d_OnScanedEvent);
            scanner1d.EnableScanner(true);
        }

        private void Form_Scan_WT_Main_Deactivate(object sender, System.EventArgs e)
        {
            scanner1d.OnScanedEvent -= new Scanner1D.ScannerEvent(scanner1d_OnScanedEvent);
            scanner1d.DisableScanner(true);
        }

        private void bt_Exit_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        private void bt_Save_Click(object sender, System.EventArgs e)
        {
            // Raises the flag first, because tb_Code_TextChanged ignores calls while it is false.
            Scanner1D.IsScan = true;
            tb_Code_TextChanged(null, null);
        }

        private void tb_Count_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // Both text boxes use this handler.
            if (e.KeyChar == (char)Keys.Escape)
            {
                Close();
            }
            if (e.KeyChar == (char)Keys.Enter)
            {
                Scanner1D.IsScan = true;
                tb_Code_TextChanged(null, null);
            }
        }

        private void tb_Count_GotFocus(object sender, System.EventArgs e)
        {
            tb_Count.SelectAll();
        }

        private void tb_Code_TextChanged(object sender, System.EventArgs e)
        {
            // Plain typing fires this with the flag false, so only the else branch runs and
            // nothing is written.
            if (!string.IsNullOrEmpty(tb_Code.Text) && Scanner1D.IsScan)
            {
                // With a waybill code of at most 16 and a user id of at most 9 characters, every
                // record is 62 characters wide; PadRight never shortens, so longer values push the
                // later fields right.
                string data = "07YN".PadRight(16) + DateTime.Now.ToString("yyyyMMddHHmmss") + "  " + tb_Code.Text.PadRight(16) + Form_Login.UserId.PadRight(9) + tb_Count.Text.PadRight(5);
                try
                {
                    // The count is parsed before the write, so a count that is not a number saves
                    // nothing and shows the parse error.
                    int count = int.Parse(tb_Count.Text);
                    if (app.Data_Add(path, data) > 0)
                    {
                        // Example: sum 10 and quantity 3 give 13; if Data_Add does not return a
                        // positive value, the total stays at 10.
                        sum += count;
                        lb_Sum.Text = "已采集：" + sum.ToString();
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
                // Cleared before the box is emptied, because emptying re-enters this handler,
                // which must then write nothing.
                Scanner1D.IsScan = false;
                tb_Count.Text = "1";
                tb_Code.Focus();
                tb_Code.Text = string.Empty;
            }
            else
                Scanner1D.IsScan = false;
        }
    }
}
