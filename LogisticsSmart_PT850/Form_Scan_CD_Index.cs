/*
 * Lets the operator scan or type a bag code and opens Form_Scan_CD_Main as a modal dialog for that
 * code. The shared Scanner1D instance feeds decoded codes into the text box only while this form
 * is active. Enter in the box acts like the enter button, and Escape closes the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;


namespace LogisticsSmart_PT850
{
    public class Form_Scan_CD_Index : System.Windows.Forms.Form
    {
        /// <summary>
        /// Fetched once in the constructor with this form passed in; the same instance is
        /// subscribed and enabled, or unsubscribed and disabled, on every activation change.
        /// </summary>
        private Scanner1D scanner1d;

        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.Container components = null;
        private System.Windows.Forms.Button bt_Save;
        private System.Windows.Forms.Button bt_Exit;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tb_Code;
        private AppConfig app = new AppConfig();
        public Form_Scan_CD_Index()
        {
            //
            // Windows 窗体设计器支持所必需的
            //
            InitializeComponent();
            scanner1d = Scanner1D.GetInstance(this);
        }

        private void Form_Scan_CD_Index_Load(object sender, System.EventArgs e)
        {
            // Puts the caret in the code box so Enter and Escape go to tb_Code_KeyPress straight
            // away.
            tb_Code.Focus();
        }

        private void scanner1d_OnScanedEvent(ScannerMsg.BARCODE decodeMsg)
        {
            // Replaces whatever was typed; a scan alone does not open the next form, because Enter
            // or the button is still needed.
            tb_Code.Text = decodeMsg.code;
        }

        private void Form_Scan_CD_Index_Activated(object sender, System.EventArgs e)
        {
            // bt_Save_Click detaches the scanner while its modal dialog is open and attaches it
            // again when the dialog closes.
            scanner1d.OnScanedEvent += new Scanner1D.ScannerEvent(scanner1d_OnScanedEvent);
            scanner1d.EnableScanner(true);
        }

        private void Form_Scan_CD_Index_Deactivate(object sender, System.EventArgs e)
        {
            // Undoes exactly what Activated sets up, so the two handlers must stay paired whenever
            // either is changed.
            scanner1d.OnScanedEvent -= new Scanner1D.ScannerEvent(scanner1d_OnScanedEvent);
            scanner1d.DisableScanner(true);
        }

        private void bt_Exit_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        private void bt_Save_Click(object sender, System.EventArgs e)
        {
            // An empty box opens nothing, as a scan screen saves nothing for an empty waybill.
            if (string.IsNullOrEmpty(tb_Code.Text))
                return;
            Form_Scan_CD_Main f = new Form_Scan_CD_Main();
            // The text is passed as it stands, and the box is not cleared afterwards.
            f.CDCode = tb_Code.Text;
            Form_Scan_CD_Index_Deactivate(null, null);
            f.ShowDialog();
            // Dispose runs only after ShowDialog returns, so the dialog is released before the
            // scanner is attached again below.
            f.Dispose();
            Form_Scan_CD_Index_Activated(null, null);
        }

        private void tb_Code_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Escape)
            {
                Close();
            }
            // Enter goes through bt_Save_Click, so the empty-text check applies to the keyboard
            // and the button alike.
            if (e.KeyChar == (char)Keys.Enter)
            {
                bt_Save_Click(null, null);
            }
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
            this.bt_Save = new System.Windows.Forms.Button();
            this.bt_Exit = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.tb_Code = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // bt_Save
            // 
            this.bt_Save.BackColor = System.Drawing.Color.SkyBlue;
            this.bt_Save.Location = new System.Drawing.Point(141, 189);
            this.bt_Save.Name = "bt_Save";
            this.bt_Save.Size = new System.Drawing.Size(90, 30);
            this.bt_Save.TabIndex = 2;
            this.bt_Save.Text = "进入[ENT]";
            this.bt_Save.Click += new System.EventHandler(this.bt_Save_Click);
            // 
            // bt_Exit
            // 
            this.bt_Exit.BackColor = System.Drawing.Color.SkyBlue;
            this.bt_Exit.Location = new System.Drawing.Point(8, 189);
            this.bt_Exit.Name = "bt_Exit";
            this.bt_Exit.Size = new System.Drawing.Size(90, 30);
            this.bt_Exit.TabIndex = 1;
            this.bt_Exit.Text = "退出[ESC]";
            this.bt_Exit.Click += new System.EventHandler(this.bt_Exit_Click);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 51);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(178, 20);
            this.label1.Text = "请扫描拆袋袋号：";
            // 
            // tb_Code
            // 
            this.tb_Code.Location = new System.Drawing.Point(8, 97);
            this.tb_Code.Name = "tb_Code";
            this.tb_Code.Size = new System.Drawing.Size(223, 23);
            this.tb_Code.TabIndex = 0;
            this.tb_Code.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tb_Code_KeyPress);
            // 
            // Form_Scan_CD_Index
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(238, 295);
            this.Controls.Add(this.bt_Save);
            this.Controls.Add(this.bt_Exit);
            this.Controls.Add(this.tb_Code);
            this.Controls.Add(this.label1);
            this.Name = "Form_Scan_CD_Index";
            this.Text = "拆袋扫描";
            this.Deactivate += new System.EventHandler(this.Form_Scan_CD_Index_Deactivate);
            this.Load += new System.EventHandler(this.Form_Scan_CD_Index_Load);
            this.Activated += new System.EventHandler(this.Form_Scan_CD_Index_Activated);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
