/*
 * Records delivery scans for one staff member in the same way as the outlet scan form, but appends
 * to PJ.TXT with the prefix "04". The staff code and name come from RYCode and RYName. A scanned
 * or typed barcode in tb_Code is saved only when Enter or Save sets Scanner1D.IsScan and calls
 * tb_Code_TextChanged. Both totals start from the file on Load and then grow by each saved
 * quantity.
 */
using System;
using System.Windows.Forms;

namespace LogisticsSmart_PT850
{
    public partial class Form_Scan_PJ_Main : Form
    {
        private AppConfig app = new AppConfig();
        private Scanner1D _scanner1d;
        private string filename = "PJ.TXT";
        private string path = @"\Program Files\Data\PJ.TXT";
        int number;//当前业务员的数量
        int sum;//该文件数据总和
        private string _rycode = string.Empty;
        private string _ryname = string.Empty;
        /// <summary>
        /// 业务员编码
        /// </summary>
        public string RYCode
        {
            get { return _rycode; }
            set { _rycode = value; }
        }
        /// <summary>
        /// 业务员名称
        /// </summary>
        public string RYName
        {
            get { return _ryname; }
            set { _ryname = value; }
        }
        /// <summary>
        /// The scanner instance is bound to this form, but scans reach it only between Activated
        /// and Deactivate.
        /// </summary>
        public Form_Scan_PJ_Main()
        {
            InitializeComponent();
            //实例化条码扫描引擎
            _scanner1d = Scanner1D.GetInstance(this);
        }

        #region 扫描触发事件

        /// <summary>
        /// Setting tb_Code here raises TextChanged, which returns at once unless IsScan was set.
        /// </summary>
        private void scanner1d_OnScanedEvent(ScannerMsg.BARCODE decodeMsg)
        {
            tb_Code.Text = decodeMsg.code;
        }

        #endregion
        /// <summary>
        /// RYName and RYCode must be assigned before Load, because the staff box and the per-staff
        /// counter are read from them.
        /// </summary>
        private void Form_Scan_PJ_Main_Load(object sender, EventArgs e)
        {
            tb_Staff.Text = RYName;
            sum = app.GetSumLine(filename);//获取列表数量
            number = app.GetSumLineByCode(filename, RYCode);
            tb_Count.Text = "1";
            lb_Sum.Text = "已采集：" + sum.ToString();
            lb_Number.Text = "该业务员已采集：" + number.ToString();
            tb_Code.Focus();
        }

        #region 注册或销毁扫描引擎事件

        /// <summary>
        /// Attaching here and detaching in Deactivate keeps one subscription and stops scanning
        /// while the form is in the background.
        /// </summary>
        private void Form_Scan_PJ_Main_Activated(object sender, EventArgs e)
        {
            _scanner1d.OnScanedEvent += scanner1d_OnScanedEvent;
            _scanner1d.EnableScanner(true);
        }

        private void Form_Scan_PJ_Main_Deactivate(object sender, EventArgs e)
        {
            _scanner1d.OnScanedEvent -= scanner1d_OnScanedEvent;
            _scanner1d.DisableScanner(true);
        }

        #endregion

        /// <summary>
        /// tb_Code and tb_Count both use this handler, so Escape closes the form and Enter saves
        /// from either box.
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
        /// With staff "B2", barcode "88", user "7" and count "1", the line is "04", then "B2" and
        /// 12 spaces, a 14-digit time, 2 spaces, "88" and 14 spaces, "7" and 8 spaces, and "1" and
        /// 4 spaces, 62 characters; a field longer than its width is kept whole and shifts what
        /// follows.
        /// </summary>
        private void tb_Code_TextChanged(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(tb_Code.Text) || !Scanner1D.IsScan)
                { Scanner1D.IsScan = false; return; }
            //业务员编码14位长度，向右补齐空格
            //itemID=04 + 业务员编号 + 日期【yyyyMMddHHmmss + 2个空格】 + 单号16 + 工号 + 数量
            string content = "04" + RYCode.PadRight(14) + System.DateTime.Now.ToString("yyyyMMddHHmmss") + "  " + tb_Code.Text.PadRight(16) + Form_Login.UserId.PadRight(9) + tb_Count.Text.PadRight(5);
            try
            {
                // The count is parsed before the write, so a count that is not a number saves
                // nothing and shows the parse error.
                int count = int.Parse(tb_Count.Text);
                // The counters change only when Data_Add returns more than zero.
                if (app.Data_Add(path, content) > 0)
                {
                    // A saved count of 5 raises both the staff total and the file total by 5.
                    number += count;
                    sum += count;
                    lb_Number.Text = "该业务员已采集：" + number.ToString();
                    lb_Sum.Text = "已采集：" + sum.ToString();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            // The flag is reset before the clearing assignment, so the TextChanged raised by
            // emptying tb_Code saves nothing.
            Scanner1D.IsScan = false;
            tb_Count.Text = "1";
            tb_Code.Focus();
            tb_Code.Text = string.Empty;
        }
    }
}
