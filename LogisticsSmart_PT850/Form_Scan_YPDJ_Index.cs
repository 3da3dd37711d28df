/*
 * Serves as the entry screen for multi-piece scanning. The operator scans or types a master
 * waybill code, and Enter or the button opens Form_Scan_YPDJ_Main modally with that code as
 * ParentCode. The scanner handler only fills the box. As on the scan screens, the handler is
 * attached while the form is active and detached when it is not, including while the child dialog
 * runs.
 */
using System;
using System.Windows.Forms;

namespace LogisticsSmart_PT850
{
    public class Form_Scan_YPDJ_Index : Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button bt_Save;
        private System.Windows.Forms.Button bt_Exit;
        private System.Windows.Forms.TextBox tb_Code;
        private System.Windows.Forms.Label label1;

        private AppConfig app = new AppConfig();
        private Scanner1D scanner1d;
        public Form_Scan_YPDJ_Index()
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
            this.bt_Save = new System.Windows.Forms.Button();
            this.bt_Exit = new System.Windows.Forms.Button();
            this.tb_Code = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // bt_Save
            // 
            this.bt_Save.BackColor = System.Drawing.Color.SkyBlue;
            this.bt_Save.Location = new System.Drawing.Point(141, 192);
            this.bt_Save.Name = "bt_Save";
            this.bt_Save.Size = new System.Drawing.Size(90, 30);
            this.bt_Save.TabIndex = 3;
            this.bt_Save.Text = "进入[ENT]";
            this.bt_Save.Click += new System.EventHandler(this.bt_Save_Click);
            // 
            // bt_Exit
            // 
            this.bt_Exit.BackColor = System.Drawing.Color.SkyBlue;
            this.bt_Exit.Location = new System.Drawing.Point(8, 192);
            this.bt_Exit.Name = "bt_Exit";
            this.bt_Exit.Size = new System.Drawing.Size(90, 30);
            this.bt_Exit.TabIndex = 2;
            this.bt_Exit.Text = "退出[ESC]";
            this.bt_Exit.Click += new System.EventHandler(this.bt_Exit_Click);
            // 
            // tb_Code
            // 
            this.tb_Code.Location = new System.Drawing.Point(8, 100);
            this.tb_Code.Name = "tb_Code";
            this.tb_Code.Size = new System.Drawing.Size(223, 23);
            this.tb_Code.TabIndex = 1;
            this.tb_Code.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tb_Code_KeyPress);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 54);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(178, 20);
            this.label1.Text = "请扫描主单号码：";
            // 
            // Form_Scan_YPDJ_Index
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(238, 295);
            this.Controls.Add(this.bt_Save);
            this.Controls.Add(this.bt_Exit);
            this.Controls.Add(this.tb_Code);
            this.Controls.Add(this.label1);
            this.Name = "Form_Scan_YPDJ_Index";
            this.Text = "一票多件扫描";
            this.Deactivate += new System.EventHandler(this.Form_Scan_YPDJ_Index_Deactivate);
            this.Load += new System.EventHandler(this.Form_Scan_YPDJ_Index_Load);
            this.Activated += new System.EventHandler(this.Form_Scan_YPDJ_Index_Activated);
            this.ResumeLayout(false);
        }

        private void Form_Scan_YPDJ_Index_Load(object sender, EventArgs e)
        {
            // Focus goes to the code box so that scanned or typed input lands there from the
            // start.
            this.tb_Code.Focus();
        }

        private void scanner1d_OnScanedEvent(ScannerMsg.BARCODE decodeMsg)
        {
            this.tb_Code.Text = decodeMsg.code;
        }

        private void Form_Scan_YPDJ_Index_Activated(object sender, EventArgs e)
        {
            scanner1d.OnScanedEvent += new Scanner1D.ScannerEvent(scanner1d_OnScanedEvent);
            scanner1d.EnableScanner(true);
        }

        private void Form_Scan_YPDJ_Index_Deactivate(object sender, EventArgs e)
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
                // Enter goes through the button handler, so the empty-code check covers both
                // paths.
                this.bt_Save_Click(null, null);
            }
        }

        //退出
        private void bt_Exit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        //进行扫描主单操作
        private void bt_Save_Click(object sender, EventArgs e)
        {
            // An empty box opens nothing, as a scan screen saves nothing for an empty waybill.
            if (string.IsNullOrEmpty(this.tb_Code.Text))
                return;
            //创建一个窗体类的对象并给窗体类的字段赋值
            Form_Scan_YPDJ_Main f1 = new Form_Scan_YPDJ_Main();
            // ParentCode is set before ShowDialog, which blocks until the child closes. This form
            // gives up its scanner handler meanwhile and takes it back when the child returns.
            f1.ParentCode = this.tb_Code.Text;
            //操作子窗体
            Form_Scan_YPDJ_Index_Deactivate(null, null);
            f1.ShowDialog();
            // A form shown with ShowDialog is not disposed when it closes, so it is disposed here
            // once the dialog returns.
            f1.Dispose();
            // Calling the Activated handler directly re-attaches the scanner handler and
            // re-enables the scanner without waiting for an Activated event.
            Form_Scan_YPDJ_Index_Activated(null, null);
        }
    }
}
