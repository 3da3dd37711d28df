/*
 * Records collected waybills for the staff member whose code and name the caller sets in RYCode
 * and RYName before showing the form. Load counts the lines already in SJ.TXT, both in total and
 * for this code. A save appends one fixed-width record through AppConfig.Data_Add and raises both
 * totals by the entered count. Scans only fill tb_Code. A record is written only when
 * tb_Code_TextChanged runs with Scanner1D.IsScan true, which Enter and the save button set first,
 * and every run of that handler clears the flag again.
 */
using System;
using System.Windows.Forms;

namespace LogisticsSmart_PT850
{
    public partial class Form_Scan_SJ_Main : Form
    {
        private Scanner1D scanner1d;
        /// <summary>
        /// Used for counting; path below is used for writing, and both name the same file.
        /// </summary>
        private string filename = "SJ.TXT";
        private string path = "\\Program Files\\Data\\SJ.TXT";
        AppConfig app = new AppConfig();
        /// <summary>
        /// number is this staff member's total and sum the overall total, both in units of count,
        /// not records: sum 10 plus a count of 3 gives 13.
        /// </summary>
        int number;
        int sum;

        private string _rycode = string.Empty;
        private string _ryname = string.Empty;

        public Form_Scan_SJ_Main()
        {
            InitializeComponent();
            scanner1d = Scanner1D.GetInstance(this);
        }

        #region 属性
        //人员编码
        public string RYCode
        {
            get { return _rycode; }
            set { _rycode = value; }
        }
        //人员名称
        public string RYName
        {
            get { return _ryname; }
            set { _ryname = value; }
        }
        #endregion

        private void scanner1d_OnScanedEvent(ScannerMsg.BARCODE decodeMsg)
        {
            tb_Code.Text = decodeMsg.code;
        }

        private void Form_Scan_SJ_Main_Load(object sender, EventArgs e)
        {
            tb_Staff.Text = this.RYName;
            sum = app.GetSumLine(filename);
            number = app.GetSumLineByCode(filename, this.RYCode);
            // Each entry defaults to a count of 1.
            tb_Count.Text = "1";
            lb_Sum.Text = "已采集：" + sum.ToString();
            lb_Number.Text = "该业务员已采集：" + number.ToString();
            tb_Code.Focus();
        }

        private void Form_Scan_SJ_Main_Activated(object sender, EventArgs e)
        {
            scanner1d.OnScanedEvent += new Scanner1D.ScannerEvent(scanner1d_OnScanedEvent);
            scanner1d.EnableScanner(true);
        }

        private void Form_Scan_SJ_Main_Deactivate(object sender, EventArgs e)
        {
            scanner1d.OnScanedEvent -= new Scanner1D.ScannerEvent(scanner1d_OnScanedEvent);
            scanner1d.DisableScanner(true);
        }

        private void tb_Count_KeyPress(object sender, KeyPressEventArgs e)
        {
            //退出
            if (e.KeyChar == (char)Keys.Escape)
            {
                this.Close();
            }
            //进入
            if (e.KeyChar == (char)Keys.Enter)
            {
                // tb_Code and tb_Count both use this handler, so Enter in either box saves.
                Scanner1D.IsScan = true;
                tb_Code_TextChanged(null, null);
            }
        }

        private void bt_Exit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void bt_Save_Click(object sender, EventArgs e)
        {
            Scanner1D.IsScan = true;
            tb_Code_TextChanged(null, null);
        }

        private void tb_Count_GotFocus(object sender, EventArgs e)
        {
            // Typing then replaces the count instead of appending to it.
            tb_Count.SelectAll();
        }

        private void tb_Code_TextChanged(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(tb_Code.Text) || !Scanner1D.IsScan) { Scanner1D.IsScan = false; return; }

            //消息码 + 人员代码 + 当前时间 + 提单号 + 操作员代码+ 数量
            //  2      14          14         16        9          5
            string data = "01" + this.RYCode.PadRight(14) +
                           DateTime.Now.ToString("yyyyMMddHHmmss") + "  " +
                           tb_Code.Text.PadRight(16) +
                           Form_Login.UserId.PadRight(9) +
                           tb_Count.Text.PadRight(5);

            // When every field fits, the record above is 62 characters: 2, 14 and 14, then two
            // spaces, then 16, 9 and 5. PadRight never truncates, so a longer code shifts the
            // fields that follow it.
            try
            {
                // The count is parsed before the write, so a count that is not a number saves
                // nothing and shows the parse error.
                int count = int.Parse(tb_Count.Text);
                // A result above zero counts as written, and the totals change only then.
                if (app.Data_Add(path, data) > 0)
                {
                    number += count;
                    sum += count;
                    //显示该业务员已采集数量
                    lb_Number.Text = "该业务员已采集：" + number.ToString();
                    //显示已采集数量
                    lb_Sum.Text = "已采集：" + sum.ToString();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            // Cleared on every path, including after an error, so the next plain text change does
            // not save.
            Scanner1D.IsScan = false;
            //重置数量为1
            tb_Count.Text = "1";
            //光标移到提单
            tb_Code.Focus();
            // Clearing runs this handler again, which returns early because the text is empty.
            tb_Code.Text = string.Empty;
        }
    }
}
