/*
 * Saves scan records of type 08LC. A waybill code comes from the scanner or keyboard into tb_Code
 * and a quantity into tb_Count, and Enter or the Save button writes one fixed-width line through
 * AppConfig.Data_Add. The static Scanner1D.IsScan flag gates the save in tb_Code_TextChanged, so
 * it is set true just before each deliberate call and reset afterwards. The scanner handler is
 * attached on Activated and detached on Deactivate, and the on-screen total starts from the file
 * on Load.
 */
using System;
using System.Windows.Forms;

namespace LogisticsSmart_PT850
{
    public class Form_Scan_LC_Main : Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TextBox tb_Code;
        private System.Windows.Forms.Button bt_Exit;
        private System.Windows.Forms.Button bt_Save;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label lb_Sum;
        private System.Windows.Forms.TextBox tb_Count;

        private Scanner1D scanner1d;

        //扫描次数
        private int sum = 0;

        //文件所用程序
        private AppConfig app = new AppConfig();
        /// <summary>
        /// GetSumLine takes the bare file name while Data_Add takes the full path, and both name
        /// LC.TXT, so the loaded total comes from the same file the saves go to.
        /// </summary>
        private String filename = "LC.TXT";
        private String path = "\\Program Files\\Data\\LC.TXT";

        public Form_Scan_LC_Main()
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

        /// <summary>
        /// tb_Count is also wired to tb_Code_KeyPress, so Enter or Esc in either box saves or
        /// closes the same way. Its MaxLength of 5 matches the 5-wide count field of the record.
        /// </summary>
        private void InitializeComponent()
        {
            this.tb_Code = new System.Windows.Forms.TextBox();
            this.bt_Exit = new System.Windows.Forms.Button();
            this.bt_Save = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.lb_Sum = new System.Windows.Forms.Label();
            this.tb_Count = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // tb_Code
            // 
            this.tb_Code.Location = new System.Drawing.Point(57, 49);
            this.tb_Code.Name = "tb_Code";
            this.tb_Code.Size = new System.Drawing.Size(174, 23);
            this.tb_Code.TabIndex = 1;
            this.tb_Code.TextChanged += new System.EventHandler(this.tb_Code_TextChanged);
            this.tb_Code.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tb_Code_KeyPress);
            // 
            // bt_Exit
            // 
            this.bt_Exit.BackColor = System.Drawing.Color.SkyBlue;
            this.bt_Exit.Location = new System.Drawing.Point(8, 194);
            this.bt_Exit.Name = "bt_Exit";
            this.bt_Exit.Size = new System.Drawing.Size(90, 30);
            this.bt_Exit.TabIndex = 3;
            this.bt_Exit.Text = "退出[ESC]";
            this.bt_Exit.Click += new System.EventHandler(this.bt_Exit_Click);
            // 
            // bt_Save
            // 
            this.bt_Save.BackColor = System.Drawing.Color.SkyBlue;
            this.bt_Save.Location = new System.Drawing.Point(141, 194);
            this.bt_Save.Name = "bt_Save";
            this.bt_Save.Size = new System.Drawing.Size(90, 30);
            this.bt_Save.TabIndex = 4;
            this.bt_Save.Text = "保存[ENT]";
            this.bt_Save.Click += new System.EventHandler(this.bt_Save_Click);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 50);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(83, 20);
            this.label2.Text = "单号：";
            // 
            // label3
            // 
            this.label3.ForeColor = System.Drawing.Color.Black;
            this.label3.Location = new System.Drawing.Point(8, 89);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(83, 20);
            this.label3.Text = "数量：";
            // 
            // lb_Sum
            // 
            this.lb_Sum.ForeColor = System.Drawing.Color.Red;
            this.lb_Sum.Location = new System.Drawing.Point(8, 128);
            this.lb_Sum.Name = "lb_Sum";
            this.lb_Sum.Size = new System.Drawing.Size(158, 20);
            this.lb_Sum.Text = "已采集：";
            // 
            // tb_Count
            // 
            this.tb_Count.Location = new System.Drawing.Point(57, 88);
            this.tb_Count.MaxLength = 5;
            this.tb_Count.Name = "tb_Count";
            this.tb_Count.Size = new System.Drawing.Size(174, 23);
            this.tb_Count.TabIndex = 2;
            this.tb_Count.GotFocus += new System.EventHandler(this.tb_Count_GotFocus);
            this.tb_Count.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tb_Code_KeyPress);
            // 
            // Form_Scan_LC_Main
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
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Name = "Form_Scan_LC_Main";
            this.Text = "留仓件扫描";
            this.Deactivate += new System.EventHandler(this.Form_Scan_LC_Main_Deactivate);
            this.Load += new System.EventHandler(this.Form_Scan_LC_Main_Load);
            this.Activated += new System.EventHandler(this.Form_Scan_LC_Main_Activated);
            this.ResumeLayout(false);
        }

        private void scanner1d_OnScanedEvent(ScannerMsg.BARCODE decodeMsg)
        {
            this.tb_Code.Text = decodeMsg.code;
        }

        private void Form_Scan_LC_Main_Load(object sender, EventArgs e)
        {
            this.sum = app.GetSumLine(filename);

            this.lb_Sum.Text = "已采集：" + this.sum.ToString();

            this.tb_Count.Text = "1";
            this.tb_Code.Focus();
        }
        private void Form_Scan_LC_Main_Activated(object sender, EventArgs e)
        {
            // Each activation adds the handler and each deactivation removes one. Removing with a
            // new delegate works because delegates compare equal by target and method.
            scanner1d.OnScanedEvent += new Scanner1D.ScannerEvent(scanner1d_OnScanedEvent);
            scanner1d.EnableScanner(true);
        }

        private void Form_Scan_LC_Main_Deactivate(object sender, EventArgs e)
        {
            scanner1d.OnScanedEvent -= new Scanner1D.ScannerEvent(scanner1d_OnScanedEvent);
            scanner1d.DisableScanner(true);
        }
        private void tb_Code_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Escape)
            {
                this.Close();
            }
            if (e.KeyChar == '\r')
            {
                Scanner1D.IsScan = true;
                this.tb_Code_TextChanged(null, null);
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
            this.tb_Code_TextChanged(null, null);
        }

        //设置全选
        private void tb_Count_GotFocus(object sender, EventArgs e)
        {
            this.tb_Count.SelectAll();
        }

        private void tb_Code_TextChanged(object sender, EventArgs e)
        {
            // Only the code is checked here; an empty quantity fails the count's parse below.
            if (string.IsNullOrEmpty(this.tb_Code.Text) || !Scanner1D.IsScan)
                { Scanner1D.IsScan = false; return; }

            /* 1.扫描类型文件  08  留仓扫描
             * 08LC + 时间 + 单号 + 员工 + 件数
             *
                2. 留仓类型  08LC  左对齐  PadRight(16)
                3. 时间  yyyyMMddHHmmss  20150609111623
                4. 单号  28600747  PadRight(16)
                5. 员工  PadRight(9)
                6. 留仓件数 开始1     3           PadRight(5)
             */
            String Data = "08LC".PadRight(16) +
                   DateTime.Now.ToString("yyyyMMddHHmmss") + "  " + this.tb_Code.Text.PadRight(16)+ Form_Login.UserId.PadRight(9) + 
                   this.tb_Count.Text.PadRight(5) ;

            // When every field fits, the record is 16 + 14 + 2 + 16 + 9 + 5 = 62 characters: 08LC
            // padded to 16, a time such as 20150609111623, two spaces, then the code, user id and
            // count. A longer code or user id shifts the later fields.
            try
            {
                // The count is parsed before the write, so a count that is not a number saves
                // nothing and shows the parse error.
                int Count = int.Parse(this.tb_Count.Text);
                if (this.app.Data_Add(path, Data) > 0)
                {
                    // The total grows by the quantity, not by one, so a line with count 3 adds 3.
                    this.sum += Count;
                    this.lb_Sum.Text = "已采集：" + this.sum;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

            // IsScan goes false before the box is cleared, so the TextChanged raised by clearing
            // returns early instead of saving again. This reset runs after both success and
            // failure.
            Scanner1D.IsScan = false;
            this.tb_Count.Text = "1";
            this.tb_Code.Focus();
            this.tb_Code.Text = string.Empty;
           
        }
    }
}
