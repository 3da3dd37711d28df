/*
 * Two handheld scan screens each save one fixed-width text line per waybill through
 * AppConfig.Data_Add. Each form gets a Scanner1D instance after its controls exist, attaches the
 * scan handler when activated and detaches it when deactivated, so scans reach only the form in
 * front. Every save goes through tb_Code_TextChanged, which writes only while the static
 * Scanner1D.IsScan flag is set and clears it afterward. The Enter key and the Save button set the
 * flag before calling in. The caller must set the station or staff properties before showing a
 * form, because Load and each record read them.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ScannerKey;

namespace LogisticsSmart_PT850
{
    //--
    // 19. 押车员上货
    //--
    public class Form_Scan_YCSH_Main : Form
    {
        #region  实例化
        /// <summary>
        /// Created in the constructor, after InitializeComponent, and shared by the Activated and
        /// Deactivate handlers.
        /// </summary>
        private Scanner1D scanner1d;
        public Form_Scan_YCSH_Main()
        {
            InitializeComponent();
            scanner1d = Scanner1D.GetInstance(this);
        }
        //网点编号
        private string _zdcode = string.Empty;
        /// <summary>
        /// Station code: padded to 14 characters in every record and used at Load to count this
        /// station's lines already in the file.
        /// </summary>
        public string ZDCode
        {
            get { return _zdcode; }
            set { _zdcode = value; }
        }
        //网点名称
        private string _zdname = string.Empty;
        public string ZDName
        {
            get { return _zdname; }
            set { _zdname = value; }
        }
        //扫描返回值
        private void scanner1d_OnScanedEvent(ScannerMsg.BARCODE decodeMsg)
        {
            tb_Code.Text = decodeMsg.code;
        }
        #endregion

        #region  加载窗口
        /// <summary>
        /// Counts at Load use the bare file name, while saves write to the full path in the path
        /// field.
        /// </summary>
        private AppConfig app = new AppConfig();
        private string filename = "FILEFJ1.TXT";
        private string path = "\\Program Files\\Data\\FILEFJ1.TXT";
        private int number = 0;//网点数
        private int sum = 0;//已采集
        /// <summary>
        /// Both totals are read from the file once here. After that they change only in memory, on
        /// successful saves.
        /// </summary>
        private void Form_Scan_YCSH_Main_Load(object sender, EventArgs e)
        {
            tb_PointName.Text = ZDName;
            sum = app.GetSumLine(filename);
            number = app.GetSumLineByCode(filename, ZDCode);
            tb_Count.Text = "1";
            lb_Sum.Text = "已采集：" + sum.ToString();
            lb_Number.Text = "该网点上车数：" + number.ToString();
            tb_Code.Focus();
        }
        //--
        // 绑定扫描枪事件
        //--
        private void Form_Scan_YCSH_Main_Activated(object sender, EventArgs e)
        {
            // Added here and removed on Deactivate, in pairs, so a background form does not
            // receive scans.
            this.scanner1d.OnScanedEvent += new Scanner1D.ScannerEvent(this.scanner1d_OnScanedEvent);
            this.scanner1d.EnableScanner(true);
        }
        //--
        // 解除扫描枪事件
        //--
        private void Form_Scan_YCSH_Main_Deactivate(object sender, EventArgs e)
        {
            this.scanner1d.OnScanedEvent -= new Scanner1D.ScannerEvent(this.scanner1d_OnScanedEvent);
            this.scanner1d.DisableScanner(true);
        }
        #endregion

        #region  事件
        /// <summary>
        /// Shared by the KeyPress events of tb_Code and tb_Count. Escape closes the form. Enter
        /// forces a save by setting the flag and calling the TextChanged handler directly with null
        /// arguments.
        /// </summary>
        private void tb_Count_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Escape)
            { this.Close(); }
            if (e.KeyChar == (char)Keys.Enter)
            { Scanner1D.IsScan = true; this.tb_Code_TextChanged(null, null); }
        }
        private void bt_Exit_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        private void bt_Save_Click(object sender, EventArgs e)
        {
            Scanner1D.IsScan = true;
            this.tb_Code_TextChanged(null, null);
        }

        private void tb_Count_GotFocus(object sender, EventArgs e)
        {
            tb_Count.SelectAll();
        }

        private void tb_Code_TextChanged(object sender, EventArgs e)
        {
            // Typing into tb_Code without the flag writes nothing. The clear at the end of this
            // method raises TextChanged again, and this guard returns because the text is empty.
            if (string.IsNullOrEmpty(tb_Code.Text) || !Scanner1D.IsScan) { Scanner1D.IsScan = false; return; }
            ////增加到数据文件里面
            string str = "13" + ZDCode.PadRight(14)
                            + DateTime.Now.ToString("yyyyMMddHHmmss") + "  "
                            + tb_Code.Text.PadRight(16)
                            + Form_Login.UserId.PadRight(9)
                            + tb_Count.Text.PadRight(5);
            // When no field exceeds its pad, the record is 2+14+14+2+16+9+5 = 62 characters.
            // PadRight never truncates, so a longer value shifts every later field.
            try
            {
                // The count is parsed before the write, so a count that is not a number saves
                // nothing and shows the parse error.
                int count = int.Parse(tb_Count.Text);
                if (app.Data_Add(path, str) > 0)
                {
                    // Totals grow by the entered count only when Data_Add returns more than zero.
                    // For example, number 3 and sum 10 with count 2 become 5 and 12.
                    number = number + count;
                    sum = sum + count;
                    lb_Number.Text = "该网点上车数：" + number.ToString();
                    lb_Sum.Text = "已采集：" + sum.ToString();
                }
            }
            catch (Exception ex) { MessageBox.Show(ex.Message); }
            // This reset runs after a success or a caught error, so the count always returns to 1
            // and the waybill box is cleared.
            Scanner1D.IsScan = false;
            tb_Count.Text = "1";
            tb_Code.Focus();
            tb_Code.Text = string.Empty;
        }

        #endregion

        #region  窗体设计
        private IContainer components = null;
        private Label label1;
        private TextBox tb_Code;
        private Button bt_Exit;
        private Button bt_Save;
        private Label label2;
        private Label Label3;
        private Label lb_Sum;
        private Label lb_Number;
        private TextBox tb_PointName;
        /// <summary>
        /// MaxLength 5 matches the five-character pad of the count in the record.
        /// </summary>
        private TextBox tb_Count;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// tb_Code uses tb_Count_KeyPress too, so Enter in either box saves.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.tb_Code = new TextBox();
            this.bt_Exit = new Button();
            this.bt_Save = new Button();
            this.label2 = new Label();
            this.Label3 = new Label();
            this.lb_Sum = new Label();
            this.lb_Number = new Label();
            this.tb_PointName = new TextBox();
            this.tb_Count = new TextBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new Point(8, 36);
            this.label1.Name = "label1";
            this.label1.Size = new Size(65, 20);
            this.label1.Text = "名称：";
            // 
            // tb_Code
            // 
            this.tb_Code.Location = new Point(57, 74);
            this.tb_Code.Name = "tb_Code";
            this.tb_Code.Size = new Size(174, 23);
            this.tb_Code.TabIndex = 2;
            this.tb_Code.TextChanged += new EventHandler(this.tb_Code_TextChanged);
            this.tb_Code.KeyPress += new KeyPressEventHandler(this.tb_Count_KeyPress);
            // 
            // bt_Exit
            // 
            this.bt_Exit.BackColor = Color.SkyBlue;
            this.bt_Exit.Location = new Point(8, 231);
            this.bt_Exit.Name = "bt_Exit";
            this.bt_Exit.Size = new Size(90, 30);
            this.bt_Exit.TabIndex = 4;
            this.bt_Exit.Text = "退出[ESC]";
            this.bt_Exit.Click += new EventHandler(this.bt_Exit_Click);
            // 
            // bt_Save
            // 
            this.bt_Save.BackColor = Color.SkyBlue;
            this.bt_Save.Location = new Point(141, 231);
            this.bt_Save.Name = "bt_Save";
            this.bt_Save.Size = new Size(90, 30);
            this.bt_Save.TabIndex = 5;
            this.bt_Save.Text = "保存[ENT]";
            this.bt_Save.Click += new EventHandler(this.bt_Save_Click);
            // 
            // label2
            // 
            this.label2.Location = new Point(8, 75);
            this.label2.Name = "label2";
            this.label2.Size = new Size(83, 20);
            this.label2.Text = "单号：";
            // 
            // Label3
            // 
            this.Label3.ForeColor = Color.Black;
            this.Label3.Location = new Point(8, 114);
            this.Label3.Name = "Label3";
            this.Label3.Size = new Size(83, 20);
            this.Label3.Text = "数量：";
            // 
            // lb_Sum
            // 
            this.lb_Sum.ForeColor = Color.Red;
            this.lb_Sum.Location = new Point(8, 153);
            this.lb_Sum.Name = "lb_Sum";
            this.lb_Sum.Size = new Size(152, 20);
            this.lb_Sum.Text = "已采集：";
            // 
            // lb_Number
            // 
            this.lb_Number.ForeColor = Color.Red;
            this.lb_Number.Location = new Point(8, 192);
            this.lb_Number.Name = "lb_Number";
            this.lb_Number.Size = new Size(152, 20);
            this.lb_Number.Text = "该网点上车数：";
            // 
            // tb_PointName
            // 
            this.tb_PointName.BackColor = SystemColors.ControlLight;
            this.tb_PointName.Location = new Point(57, 35);
            this.tb_PointName.Name = "tb_PointName";
            this.tb_PointName.Size = new Size(174, 23);
            this.tb_PointName.TabIndex = 1;
            // 
            // tb_Count
            // 
            this.tb_Count.Location = new Point(57, 113);
            this.tb_Count.MaxLength = 5;
            this.tb_Count.Name = "tb_Count";
            this.tb_Count.Size = new Size(174, 23);
            this.tb_Count.TabIndex = 3;
            this.tb_Count.GotFocus += new EventHandler(this.tb_Count_GotFocus);
            this.tb_Count.KeyPress += new KeyPressEventHandler(this.tb_Count_KeyPress);
            // 
            // Form_Scan_YCSH_Main
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = SystemColors.Window;
            this.ClientSize = new Size(238, 295);
            this.Controls.Add(this.bt_Save);
            this.Controls.Add(this.bt_Exit);
            this.Controls.Add(this.tb_PointName);
            this.Controls.Add(this.tb_Count);
            this.Controls.Add(this.tb_Code);
            this.Controls.Add(this.lb_Number);
            this.Controls.Add(this.lb_Sum);
            this.Controls.Add(this.Label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Name = "Form_Scan_YCSH_Main";
            this.Text = "押车员上货";
            this.Deactivate += new EventHandler(this.Form_Scan_YCSH_Main_Deactivate);
            this.Load += new EventHandler(this.Form_Scan_YCSH_Main_Load);
            this.Activated += new EventHandler(this.Form_Scan_YCSH_Main_Activated);
            this.ResumeLayout(false);
        }
        #endregion

    }

    //--
    // 25.收件入库扫描
    //--
    public class Form_Scan_SJRK_Main : Form
    {
        #region  实例化
        /// <summary>
        /// Obtained after the controls exist, like the first form's scanner.
        /// </summary>
        private Scanner1D scanner1d;
        public Form_Scan_SJRK_Main()
        {
            InitializeComponent();
            scanner1d = Scanner1D.GetInstance(this);
        }
        //业务员编号
        private string _rycode = string.Empty;
        public string RYCode
        {
            get { return _rycode; }
            set { _rycode = value; }
        }
        //业务员姓名
        private string _ryname = string.Empty;
        public string RYName
        {
            get { return _ryname; }
            set { _ryname = value; }
        }
        //扫描返回值
        private void scanner1d_OnScanedEvent(ScannerMsg.BARCODE decodeMsg)
        {
            // A scan goes to whichever of the two boxes has focus and is dropped otherwise. A scan
            // into tb_PointCode fills the destination but does not save, because only tb_Code has
            // a TextChanged handler.
            if (tb_Code.Focused){tb_Code.Text = decodeMsg.code;return;}
            if (tb_PointCode.Focused){tb_PointCode.Text = decodeMsg.code; return; }
        }
        #endregion

        #region  加载窗口
        private AppConfig app = new AppConfig();
        private string path = "\\Program Files\\Data\\PICKUP.TXT";
        /// <summary>
        /// This form keeps no running totals. Load only shows the staff name and resets the count.
        /// </summary>
        private void Form_Scan_SJRK_Main_Load(object sender, EventArgs e)
        {
            tb_Staff.Text = RYName;
            tb_Count.Text = "1";
            tb_Code.Focus();
        }
        //--
        // 绑定扫描枪事件
        //--
        private void Form_Scan_SJRK_Main_Activated(object sender, EventArgs e)
        {
            this.scanner1d.OnScanedEvent += new Scanner1D.ScannerEvent(this.scanner1d_OnScanedEvent);
            this.scanner1d.EnableScanner(true);
        }
        //--
        // 解除扫描枪事件
        //--
        private void Form_Scan_SJRK_Main_Deactivate(object sender, EventArgs e)
        {
            this.scanner1d.OnScanedEvent -= new Scanner1D.ScannerEvent(this.scanner1d_OnScanedEvent);
            this.scanner1d.DisableScanner(true);
        }
        #endregion

        #region  事件
        /// <summary>
        /// Attached to all five editable boxes, so Enter in any of them saves the current values.
        /// </summary>
        private void tb_Count_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Escape)
            { this.Close(); }
            if (e.KeyChar == (char)Keys.Enter)
            { Scanner1D.IsScan = true; this.tb_Code_TextChanged(null, null); }
        }
        private void bt_Exit_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        private void bt_Save_Click(object sender, EventArgs e)
        {
            Scanner1D.IsScan = true;
            this.tb_Code_TextChanged(null, null);
        }

        private void tb_Code_GotFocus(object sender, EventArgs e)
        {
            tb_Code.SelectAll();
        }

        private void tb_PointCode_GotFocus(object sender, EventArgs e)
        {
            tb_PointCode.SelectAll();
        }

        private void tb_Count_GotFocus(object sender, EventArgs e)
        {
            tb_Count.SelectAll();
        }

        private void tb_Weight_GotFocus(object sender, EventArgs e)
        {
            tb_Weight.SelectAll();
        }

        private void tb_Pay_GotFocus(object sender, EventArgs e)
        {
            tb_Pay.SelectAll();
        }

        private void tb_Code_TextChanged(object sender, EventArgs e)
        {
            // Unlike the first form, the count is not parsed here, so any text up to three
            // characters goes into the record.
            if (string.IsNullOrEmpty(tb_Code.Text) || !Scanner1D.IsScan) { Scanner1D.IsScan = false; return; }
            ////增加到数据文件里面
            string str = "16" + RYCode.PadRight(14)
                                        + tb_Code.Text.PadRight(16)
                                        + tb_Count.Text.PadRight(3)
                                        + tb_Weight.Text.PadRight(10)
                                        + tb_Pay.Text.PadRight(10)
                                        + tb_PointCode.Text.PadRight(10)
                                        + DateTime.Now.ToString("yyyyMMddHHmmss")
                                        + Form_Login.UserId.PadRight(9);
            // The result of Data_Add is not checked, so the form is reset even if the write
            // failed. The waybill sits at 16 in this layout.
            app.Data_Add(path, str, 16);
            Scanner1D.IsScan = false;
            tb_Count.Text = "1";
            // After a save, focus goes back to the waybill, which is cleared for the next scan.
            // Weight, pay and destination keep their values for the next parcel. Only the piece
            // count goes back to 1.
            tb_Code.Focus();
            tb_Code.Text = string.Empty;
        }
        #endregion

        #region  窗体设计
        private IContainer components = null;
        private Label label1;
        private TextBox tb_PointCode;
        private Button bt_Exit;
        private Button bt_Save;
        private Label label2;
        private Label label3;
        /// <summary>
        /// These two labels keep the first form's names but are fixed captions here, for the weight
        /// and pay boxes.
        /// </summary>
        private Label lb_Sum;
        private Label lb_Number;
        private TextBox tb_Code;
        /// <summary>
        /// MaxLength 3 matches the three-character pad of the count.
        /// </summary>
        private TextBox tb_Count;
        private Label label4;
        private TextBox tb_Staff;
        private TextBox tb_Weight;
        private TextBox tb_Pay;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// tb_Staff is disabled and only shows RYName. The other text boxes all select their
        /// contents when they get focus.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.tb_PointCode = new TextBox();
            this.bt_Exit = new Button();
            this.bt_Save = new Button();
            this.label2 = new Label();
            this.label3 = new Label();
            this.lb_Sum = new Label();
            this.lb_Number = new Label();
            this.tb_Code = new TextBox();
            this.tb_Count = new TextBox();
            this.label4 = new Label();
            this.tb_Staff = new TextBox();
            this.tb_Weight = new TextBox();
            this.tb_Pay = new TextBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new Point(8, 61);
            this.label1.Name = "label1";
            this.label1.Size = new Size(83, 20);
            this.label1.Text = "运单号码：";
            // 
            // tb_PointCode
            // 
            this.tb_PointCode.Location = new Point(92, 96);
            this.tb_PointCode.Name = "tb_PointCode";
            this.tb_PointCode.Size = new Size(139, 23);
            this.tb_PointCode.TabIndex = 3;
            this.tb_PointCode.GotFocus += new EventHandler(this.tb_PointCode_GotFocus);
            this.tb_PointCode.KeyPress += new KeyPressEventHandler(this.tb_Count_KeyPress);
            // 
            // bt_Exit
            // 
            this.bt_Exit.BackColor = Color.SkyBlue;
            this.bt_Exit.Location = new Point(8, 244);
            this.bt_Exit.Name = "bt_Exit";
            this.bt_Exit.Size = new Size(90, 30);
            this.bt_Exit.TabIndex = 7;
            this.bt_Exit.Text = "退出[ESC]";
            this.bt_Exit.Click += new EventHandler(this.bt_Exit_Click);
            // 
            // bt_Save
            // 
            this.bt_Save.BackColor = Color.SkyBlue;
            this.bt_Save.Location = new Point(141, 244);
            this.bt_Save.Name = "bt_Save";
            this.bt_Save.Size = new Size(90, 30);
            this.bt_Save.TabIndex = 8;
            this.bt_Save.Text = "保存[ENT]";
            this.bt_Save.Click += new EventHandler(this.bt_Save_Click);
            // 
            // label2
            // 
            this.label2.Location = new Point(8, 97);
            this.label2.Name = "label2";
            this.label2.Size = new Size(97, 20);
            this.label2.Text = "目的地号码：";
            // 
            // label3
            // 
            this.label3.ForeColor = Color.Black;
            this.label3.Location = new Point(8, 133);
            this.label3.Name = "label3";
            this.label3.Size = new Size(83, 20);
            this.label3.Text = "件数：";
            // 
            // lb_Sum
            // 
            this.lb_Sum.ForeColor = Color.Black;
            this.lb_Sum.Location = new Point(8, 169);
            this.lb_Sum.Name = "lb_Sum";
            this.lb_Sum.Size = new Size(152, 20);
            this.lb_Sum.Text = "重量：";
            // 
            // lb_Number
            // 
            this.lb_Number.ForeColor = Color.Black;
            this.lb_Number.Location = new Point(8, 205);
            this.lb_Number.Name = "lb_Number";
            this.lb_Number.Size = new Size(152, 20);
            this.lb_Number.Text = "到付金额：";
            // 
            // tb_Code
            // 
            this.tb_Code.Location = new Point(92, 60);
            this.tb_Code.Name = "tb_Code";
            this.tb_Code.Size = new Size(139, 23);
            this.tb_Code.TabIndex = 2;
            this.tb_Code.TextChanged += new EventHandler(this.tb_Code_TextChanged);
            this.tb_Code.GotFocus += new EventHandler(this.tb_Code_GotFocus);
            this.tb_Code.KeyPress += new KeyPressEventHandler(this.tb_Count_KeyPress);
            // 
            // tb_Count
            // 
            this.tb_Count.Location = new Point(92, 132);
            this.tb_Count.MaxLength = 3;
            this.tb_Count.Name = "tb_Count";
            this.tb_Count.Size = new Size(139, 23);
            this.tb_Count.TabIndex = 4;
            this.tb_Count.GotFocus += new EventHandler(this.tb_Count_GotFocus);
            this.tb_Count.KeyPress += new KeyPressEventHandler(this.tb_Count_KeyPress);
            // 
            // label4
            // 
            this.label4.Location = new Point(8, 25);
            this.label4.Name = "label4";
            this.label4.Size = new Size(83, 20);
            this.label4.Text = "业务员:";
            // 
            // tb_Staff
            // 
            this.tb_Staff.BackColor = SystemColors.ControlLight;
            this.tb_Staff.Enabled = false;
            this.tb_Staff.Location = new Point(92, 24);
            this.tb_Staff.Name = "tb_Staff";
            this.tb_Staff.Size = new Size(139, 23);
            this.tb_Staff.TabIndex = 1;
            // 
            // tb_Weight
            // 
            this.tb_Weight.Location = new Point(92, 168);
            this.tb_Weight.Name = "tb_Weight";
            this.tb_Weight.Size = new Size(139, 23);
            this.tb_Weight.TabIndex = 5;
            this.tb_Weight.GotFocus += new EventHandler(this.tb_Weight_GotFocus);
            this.tb_Weight.KeyPress += new KeyPressEventHandler(this.tb_Count_KeyPress);
            // 
            // tb_Pay
            // 
            this.tb_Pay.Location = new Point(92, 204);
            this.tb_Pay.Name = "tb_Pay";
            this.tb_Pay.Size = new Size(139, 23);
            this.tb_Pay.TabIndex = 6;
            this.tb_Pay.GotFocus += new EventHandler(this.tb_Pay_GotFocus);
            this.tb_Pay.KeyPress += new KeyPressEventHandler(this.tb_Count_KeyPress);
            // 
            // Form_Scan_SJRK_Main
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = SystemColors.Window;
            this.ClientSize = new Size(238, 295);
            this.Controls.Add(this.bt_Save);
            this.Controls.Add(this.bt_Exit);
            this.Controls.Add(this.tb_Staff);
            this.Controls.Add(this.tb_Code);
            this.Controls.Add(this.tb_Pay);
            this.Controls.Add(this.tb_Weight);
            this.Controls.Add(this.tb_Count);
            this.Controls.Add(this.tb_PointCode);
            this.Controls.Add(this.lb_Number);
            this.Controls.Add(this.lb_Sum);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label1);
            this.Name = "Form_Scan_SJRK_Main";
            this.Text = "收件入库扫描";
            this.Deactivate += new EventHandler(this.Form_Scan_SJRK_Main_Deactivate);
            this.Load += new EventHandler(this.Form_Scan_SJRK_Main_Load);
            this.Activated += new EventHandler(this.Form_Scan_SJRK_Main_Activated);
            this.ResumeLayout(false);
        }
        #endregion

    }
}
