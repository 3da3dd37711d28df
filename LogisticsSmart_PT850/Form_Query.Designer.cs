namespace LogisticsSmart_PT850
{
    partial class Form_Query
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
            this.bt_Back = new System.Windows.Forms.Button();
            this.bt_Select = new System.Windows.Forms.Button();
            this.cb_Type = new System.Windows.Forms.ComboBox();
            this.lb_Count = new System.Windows.Forms.Label();
            this.dataGrid1 = new System.Windows.Forms.DataGrid();
            this.label2 = new System.Windows.Forms.Label();
            this.dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
            this.bt_Upload = new System.Windows.Forms.Button();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(7, 54);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(100, 20);
            this.label1.Text = "类型：";
            // 
            // bt_Back
            // 
            this.bt_Back.BackColor = System.Drawing.Color.SkyBlue;
            this.bt_Back.Location = new System.Drawing.Point(1, 259);
            this.bt_Back.Name = "bt_Back";
            this.bt_Back.Size = new System.Drawing.Size(60, 30);
            this.bt_Back.TabIndex = 3;
            this.bt_Back.Text = "返回";
            this.bt_Back.Click += new System.EventHandler(this.bt_Back_Click);
            // 
            // bt_Select
            // 
            this.bt_Select.BackColor = System.Drawing.Color.SkyBlue;
            this.bt_Select.Location = new System.Drawing.Point(89, 259);
            this.bt_Select.Name = "bt_Select";
            this.bt_Select.Size = new System.Drawing.Size(60, 30);
            this.bt_Select.TabIndex = 4;
            this.bt_Select.Text = "查询";
            this.bt_Select.Click += new System.EventHandler(this.bt_Select_Click);
            // 
            // cb_Type
            // 
            this.cb_Type.Items.Add("上传全部文件");
            this.cb_Type.Items.Add("收件扫描");
            this.cb_Type.Items.Add("发件扫描");
            this.cb_Type.Items.Add("到件扫描");
            this.cb_Type.Items.Add("派件扫描");
            this.cb_Type.Items.Add("问题件扫描");
            this.cb_Type.Items.Add("留仓件扫描");
            this.cb_Type.Items.Add("一票多件扫描");
            this.cb_Type.Items.Add("发件确认扫描");
            this.cb_Type.Items.Add("到件确认扫描");
            this.cb_Type.Items.Add("押车员上货");
            this.cb_Type.Items.Add("押车员下货");
            this.cb_Type.Items.Add("装袋扫描");
            this.cb_Type.Items.Add("拆袋扫描");
            this.cb_Type.Items.Add("转单扫描");
            this.cb_Type.Items.Add("单号签收");
            this.cb_Type.Items.Add("收件入库");
            this.cb_Type.Location = new System.Drawing.Point(54, 53);
            this.cb_Type.Name = "cb_Type";
            this.cb_Type.Size = new System.Drawing.Size(100, 23);
            this.cb_Type.TabIndex = 2;
            this.cb_Type.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cb_Type_KeyPress);
            // 
            // lb_Count
            // 
            this.lb_Count.ForeColor = System.Drawing.Color.Red;
            this.lb_Count.Location = new System.Drawing.Point(164, 54);
            this.lb_Count.Name = "lb_Count";
            this.lb_Count.Size = new System.Drawing.Size(74, 20);
            // 
            // dataGrid1
            // 
            this.dataGrid1.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dataGrid1.HeaderForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.dataGrid1.Location = new System.Drawing.Point(0, 82);
            this.dataGrid1.Name = "dataGrid1";
            this.dataGrid1.SelectionBackColor = System.Drawing.Color.SkyBlue;
            this.dataGrid1.Size = new System.Drawing.Size(240, 168);
            this.dataGrid1.TabIndex = 32;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(7, 30);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(100, 20);
            this.label2.Text = "日期：";
            // 
            // dateTimePicker1
            // 
            this.dateTimePicker1.Location = new System.Drawing.Point(54, 28);
            this.dateTimePicker1.Name = "dateTimePicker1";
            this.dateTimePicker1.Size = new System.Drawing.Size(169, 24);
            this.dateTimePicker1.TabIndex = 1;
            // 
            // bt_Upload
            // 
            this.bt_Upload.BackColor = System.Drawing.Color.SkyBlue;
            this.bt_Upload.Location = new System.Drawing.Point(177, 259);
            this.bt_Upload.Name = "bt_Upload";
            this.bt_Upload.Size = new System.Drawing.Size(60, 30);
            this.bt_Upload.TabIndex = 4;
            this.bt_Upload.Text = "上传";
            this.bt_Upload.Click += new System.EventHandler(this.bt_Upload_Click);
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(-1, 82);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(240, 20);
            this.progressBar1.Visible = false;
            // 
            // Form_Query
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(238, 295);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.dateTimePicker1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.dataGrid1);
            this.Controls.Add(this.lb_Count);
            this.Controls.Add(this.cb_Type);
            this.Controls.Add(this.bt_Upload);
            this.Controls.Add(this.bt_Select);
            this.Controls.Add(this.bt_Back);
            this.Controls.Add(this.label1);
            this.Name = "Form_Query";
            this.Text = "扫描纪录查询";
            this.Load += new System.EventHandler(this.Form_Query_Load);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button bt_Back;
        private System.Windows.Forms.Button bt_Select;
        private System.Windows.Forms.ComboBox cb_Type;
        private System.Windows.Forms.Label lb_Count;
        private System.Windows.Forms.DataGrid dataGrid1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.DateTimePicker dateTimePicker1;
        private System.Windows.Forms.Button bt_Upload;
        private System.Windows.Forms.ProgressBar progressBar1;
    }
}
