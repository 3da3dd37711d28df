/*
 * Asks for the previous outlet, which is picked from a list loaded from ZD.TXT or typed or scanned
 * into an editable combo box, and opens Form_Scan_DQ_Main for it. Load binds the list, and a scan
 * only fills the box's text. Enter or the button looks that text up by ID or by part of a Name,
 * then passes the matching ID and Name to the main form, which is shown modally. The scanner
 * handler is attached while this form is active and detached around the modal dialog, so scans
 * reach the form in front.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using System.Data;

using ScannerKey;

namespace LogisticsSmart_PT850
{
	/// <summary>
	/// 到件确认主菜单
	/// </summary>
	public class Form_Scan_DQ_Index : System.Windows.Forms.Form
	{
	
		#region 窗体变量
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button bt_Save;
		private System.Windows.Forms.Button bt_Exit;
		private System.Windows.Forms.Label label1;
        private ComboBox cb_Code;
        private Scanner1D scanner1d;
        AppConfig app = new AppConfig();
        #endregion

        public Form_Scan_DQ_Index()
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
            scanner1d = Scanner1D.GetInstance(this);
        }

		#region 窗体释放内存处理
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region 窗体组件初始化
		private void InitializeComponent()
		{
            this.bt_Save = new System.Windows.Forms.Button();
            this.bt_Exit = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.cb_Code = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // bt_Save
            // 
            this.bt_Save.BackColor = System.Drawing.Color.SkyBlue;
            this.bt_Save.Location = new System.Drawing.Point(141, 197);
            this.bt_Save.Name = "bt_Save";
            this.bt_Save.Size = new System.Drawing.Size(90, 30);
            this.bt_Save.TabIndex = 2;
            this.bt_Save.Text = "进入[ENT]";
            this.bt_Save.Click += new System.EventHandler(this.bt_Save_Click);
            // 
            // bt_Exit
            // 
            this.bt_Exit.BackColor = System.Drawing.Color.SkyBlue;
            this.bt_Exit.Location = new System.Drawing.Point(8, 197);
            this.bt_Exit.Name = "bt_Exit";
            this.bt_Exit.Size = new System.Drawing.Size(90, 30);
            this.bt_Exit.TabIndex = 1;
            this.bt_Exit.Text = "退出[ESC]";
            this.bt_Exit.Click += new System.EventHandler(this.bt_Exit_Click);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 59);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(178, 20);
            this.label1.Text = "请输入上一网点编号：";
            // 
            // cb_Code
            // 
            this.cb_Code.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
            this.cb_Code.Location = new System.Drawing.Point(8, 103);
            this.cb_Code.Name = "cb_Code";
            this.cb_Code.Size = new System.Drawing.Size(223, 23);
            this.cb_Code.TabIndex = 7;
            this.cb_Code.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cb_Code_KeyPress);
            // 
            // Form_Scan_DQ_Index
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(238, 295);
            this.Controls.Add(this.cb_Code);
            this.Controls.Add(this.bt_Save);
            this.Controls.Add(this.bt_Exit);
            this.Controls.Add(this.label1);
            this.Name = "Form_Scan_DQ_Index";
            this.Text = "到件确认扫描";
            this.Deactivate += new System.EventHandler(this.Form_Scan_DQ_Index_Deactivate);
            this.Load += new System.EventHandler(this.Form_Scan_DQ_Index_Load);
            this.Activated += new System.EventHandler(this.Form_Scan_DQ_Index_Activated);
            this.ResumeLayout(false);

		}
		#endregion

        #region 加载处理
        private void Form_Scan_DQ_Index_Load(object sender, EventArgs e)
        {
            this.cb_Code.DisplayMember = "Name";
            this.cb_Code.ValueMember = "ID";
            // DisplayMember and ValueMember are set before DataSource, so the items bind straight
            // to the Name and ID columns; bt_Save_Click later casts DataSource back to a DataTable
            // to search it.
            this.cb_Code.DataSource = app.BindComboBox("\\Program Files\\Data\\ZD.TXT");
            this.cb_Code.Focus();
        }
        #endregion

        #region 事件处理
        void scanner1d_OnScanedEvent(ScannerMsg.BARCODE decodeMsg)
        {
            // A scan only replaces the box text; nothing is looked up until Enter or the button.
            this.cb_Code.Text = decodeMsg.code;
        }

        private void Form_Scan_DQ_Index_Activated(object sender, EventArgs e)
        {
            // The -= in Deactivate uses a new delegate for the same method, which removes a
            // handler added here.
            scanner1d.OnScanedEvent += new Scanner1D.ScannerEvent(this.scanner1d_OnScanedEvent);
            scanner1d.EnableScanner(true);
        }

        private void Form_Scan_DQ_Index_Deactivate(object sender, EventArgs e)
        {
            scanner1d.OnScanedEvent -= new Scanner1D.ScannerEvent(this.scanner1d_OnScanedEvent);
            scanner1d.DisableScanner(true);
        }
      
        private void cb_Code_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Escape)//退出按钮退出
            {
                this.Close();
            }
            if (e.KeyChar == (char)Keys.Enter)//进入按钮
            {
                this.bt_Save_Click(null,null);
            }
        }
        private void bt_Exit_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        private void bt_Save_Click(object sender, EventArgs e)
        {
            DataTable dtZD = (DataTable)cb_Code.DataSource;

            // A row whose ID is the text comes first, then the first row in table order whose Name
            // contains it; an empty box matches no Name.
            DataRow ZD = dtZD.AsEnumerable().OrderBy(p => p.Field<string>("ID") != cb_Code.Text).Where(p => p.Field<string>("ID") == cb_Code.Text || cb_Code.Text != "" && p.Field<string>("Name").Contains(cb_Code.Text)).FirstOrDefault();
            // Example: with rows ("001", "Depot 12") and ("12", "North"), the text "12" picks
            // ("12", "North") because the ID match sorts first, and the text "Dep" picks ("001",
            // "Depot 12"); no match gives null.
            if (ZD == null)
            {
                MessageBox.Show("该网点不存在!", "错误");
                return;
            }
            // Setting SelectedValue selects the item whose ID equals the row's first column, so
            // the box text becomes that item's Name, which is then passed on as ZDName.
            cb_Code.SelectedValue = ZD[0].ToString();

            Form_Scan_DQ_Main frm = new Form_Scan_DQ_Main();
            frm.ZDCode = cb_Code.SelectedValue.ToString();
            frm.ZDName = cb_Code.Text;
            // The scanner is detached and disabled while the child dialog runs, then attached
            // again once it returns.
            Form_Scan_DQ_Index_Deactivate(null, null);
            frm.ShowDialog();
            // A form shown with ShowDialog is not disposed when it closes, hence the explicit
            // Dispose.
            frm.Dispose();
            Form_Scan_DQ_Index_Activated(null, null);

        }
        #endregion
    }
}
