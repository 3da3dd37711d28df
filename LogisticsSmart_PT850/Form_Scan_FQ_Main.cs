/*
 * Records delivery scans for one staff member. A barcode from the scanner engine or the keyboard
 * lands in tb_Code, and Enter or the Save button appends one fixed-width line to PJ.TXT through
 * AppConfig. The static Scanner1D.IsScan flag gates saving: the Enter and Save paths here set it
 * before calling tb_Code_TextChanged directly, and each pass through that method clears it. Both
 * totals are read once on Load and then kept by adding each saved quantity, without rereading the
 * file.
 */
using System;
using System.Windows.Forms;

namespace LogisticsSmart_PT850
{
    public partial class Form_Scan_FQ_Main : Form
    {
        private AppConfig app = new AppConfig();
        private Scanner1D _scanner1d;
        private string filename = "FJQR.TXT";
        private string path = @"\Program Files\Data\FJQR.TXT";
        int number;//当前网点的数量
        int sum;//该文件数据总和
        private string _zdcode = string.Empty;
        private string _zdname = string.Empty;
        /// <summary>
        /// 网点编码
        /// </summary>
        public string ZDCode
        {
            get { return _zdcode; }
            set { _zdcode = value; }
        }
        /// <summary>
        /// 网点名称
        /// </summary>
        public string ZDName
        {
            get { return _zdname; }
            set { _zdname = value; }
        }

        /// <summary>
        /// Scanner1D.GetInstance receives this form, and the scan callback is attached only while
        /// the form is active.
        /// </summary>
        public Form_Scan_FQ_Main()
        {
            InitializeComponent();
            //实例化条码扫描引擎
            _scanner1d = Scanner1D.GetInstance(this);
        }

        #region 扫描触发事件

        /// <summary>
        /// Filling tb_Code raises TextChanged, which saves nothing unless IsScan is already set.
        /// </summary>
        private void scanner1d_OnScanedEvent(ScannerMsg.BARCODE decodeMsg)
        {
            tb_Code.Text = decodeMsg.code;
        }

        #endregion

        /// <summary>
        /// ZDName and ZDCode must be set before the form loads, because the name box and the outlet
        /// counter are filled from them here.
        /// </summary>
        private void Form_Scan_FQ_Main_Load(object sender, EventArgs e)
        {
            tb_PointName.Text = ZDName;
            sum = app.GetSumLine(filename);//获取列表数量
            number = app.GetSumLineByCode(filename, ZDCode);
            tb_Count.Text = "1";
            lb_Sum.Text = "已采集：" + sum.ToString();
            lb_Number.Text = "该网点发件数：" + number.ToString();
            tb_Code.Focus();
        }

        #region 注册或销毁扫描引擎事件

        /// <summary>
        /// Activated and Deactivate are paired, so these two attach the handler at most once and
        /// the scanner is off while another form is in front.
        /// </summary>
        private void Form_Scan_FQ_Main_Activated(object sender, EventArgs e)
        {
            _scanner1d.OnScanedEvent += scanner1d_OnScanedEvent;
            _scanner1d.EnableScanner(true);
        }

        private void Form_Scan_FQ_Main_Deactivate(object sender, EventArgs e)
        {
            _scanner1d.OnScanedEvent -= scanner1d_OnScanedEvent;
            _scanner1d.DisableScanner(true);
        }

        #endregion

        /// <summary>
        /// tb_Code and tb_Count both use this handler, so Escape closes and Enter saves from either
        /// box.
        /// </summary>
        private void tb_Count_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Escape)//ESC
            {
                this.Close();
            }
            //扫描到的条码
            if (e.KeyChar == (char)Keys.Enter)//回车
            {
                Scanner1D.IsScan = true;
                this.tb_Code_TextChanged(null, null);
            }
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

        /// <summary>
        /// With outlet "A1", barcode "123", user "7" and count "2", the line is "12", then "A1" and
        /// 12 spaces, a 14-digit time, 2 spaces, "123" and 13 spaces, "7" and 8 spaces, and "2" and
        /// 4 spaces, 62 characters in all; PadRight never shortens, so a longer field pushes every
        /// later one right.
        /// </summary>
        private void tb_Code_TextChanged(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(tb_Code.Text) || !Scanner1D.IsScan)
                { Scanner1D.IsScan = false; return; }

            //网点编码14位长度，向右补齐空格
            //itemID=12 + 网点编号 + 日期【yyyyMMddHHmmss + 2个空格】 + 单号16 + 工号 + 数量
            string content = "12" + ZDCode.PadRight(14) + System.DateTime.Now.ToString("yyyyMMddHHmmss") + "  " + tb_Code.Text.PadRight(16) + Form_Login.UserId.PadRight(9) + tb_Count.Text.PadRight(5);
            try
            {
                // The count is parsed before the write, so a count that is not a number saves
                // nothing and shows the parse error.
                int count = int.Parse(tb_Count.Text);
                // Only a result above zero counts as written; otherwise both totals stay as they
                // were.
                if (app.Data_Add(path, content) > 0)
                {
                    // Both totals grow by the entered quantity rather than by one, so a count of 3
                    // adds 3 to each.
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
            // IsScan is cleared before tb_Code is emptied, so the TextChanged that the clearing
            // raises stops at the guard.
            Scanner1D.IsScan = false;
            tb_Count.Text = "1";
            tb_Code.Focus();
            tb_Code.Text = string.Empty;
        }
    }
}
