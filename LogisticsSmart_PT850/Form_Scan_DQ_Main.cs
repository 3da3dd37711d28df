/*
 * Records arrival-confirmation scans for one site. The code set through ZDCode starts each
 * fixed-width row, while ZDName is only displayed. Each barcode, with its count and the logged-in
 * user, is appended through AppConfig.Data_Add. The scan handler fills tb_Code, and the save
 * routine in tb_Code_TextChanged writes only once Scanner1D.IsScan is true, which Enter and the
 * save button set before calling it. The site and overall totals are read from AppConfig at load
 * and kept in fields after that.
 */
using System;
using System.Windows.Forms;
using ScannerKey;

namespace LogisticsSmart_PT850
{
    public partial class Form_Scan_DQ_Main : Form
    {
        AppConfig app = new AppConfig();
        /// <summary>
        /// The totals at load are looked up by this name, while records are written to path.
        /// </summary>
        string filename = "DJQR.TXT";
        string path = @"\Program Files\Data\DJQR.TXT";
        private string _zdcode = string.Empty;
        private string _zdname = string.Empty;
        private Scanner1D scanner1d;
        /// <summary>
        /// number is the running count for this site and sum the overall count. Each is raised by
        /// the entered quantity only when Data_Add returns more than zero.
        /// </summary>
        private int number;
        private int sum;

        public Form_Scan_DQ_Main()
        {
            InitializeComponent();

            scanner1d = Scanner1D.GetInstance(this);
        }

        public string ZDCode
        {
            get { return _zdcode; }
            set { _zdcode = value; }
        }

        public string ZDName
        {
            get { return _zdname; }
            set { _zdname = value; }
        }

        private void scanner1d_OnScanedEvent(ScannerMsg.BARCODE decodeMsg)
        {
            // Setting the text raises tb_Code_TextChanged, and its IsScan guard decides whether a
            // record is saved.
            this.tb_Code.Text = decodeMsg.code;
        }

        private void Form_Scan_DQ_Main_Load(object sender, EventArgs e)
        {
            this.tb_PointName.Text = ZDName;

            sum = app.GetSumLine(filename);
            // The site total is looked up by ZDCode, not by the displayed ZDName.
            number = app.GetSumLineByCode(filename, ZDCode);

            this.tb_Count.Text = "1";
            this.lb_Sum.Text = "已采集：" + sum;
            this.lb_Number.Text = "该网点到件数：" + number;

            tb_Code.Focus();
        }

        private void Form_Scan_DQ_Main_Activated(object sender, EventArgs e)
        {
            // The handler is paired with its removal in Deactivate, so repeated activations leave
            // one subscription at a time.
            scanner1d.OnScanedEvent += new Scanner1D.ScannerEvent(this.scanner1d_OnScanedEvent);
            scanner1d.EnableScanner(true);
        }

        private void Form_Scan_DQ_Main_Deactivate(object sender, EventArgs e)
        {
            scanner1d.OnScanedEvent -= new Scanner1D.ScannerEvent(this.scanner1d_OnScanedEvent);
            scanner1d.DisableScanner(true);
        }

        /// <summary>
        /// tb_Code and tb_Count share this handler: Esc closes the form, and Enter forces a save of
        /// the current number and count.
        /// </summary>
        private void tb_Count_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Escape)//ESC
            {
                this.Close();
            }
            if (e.KeyChar == (char)Keys.Enter)//回车
            {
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
            this.tb_Count.SelectAll();
        }

        private void tb_Code_TextChanged(object sender, EventArgs e)
        {
            // An empty box, including the clear at the end of a save, lowers IsScan and returns
            // without writing.
            if (string.IsNullOrEmpty(tb_Code.Text))
            {
                Scanner1D.IsScan = false;
                return;
            }

            if (!Scanner1D.IsScan)
            {
                return;
            }

            //包裹确认  11
            //场地编码    14
            //时间    14
            //包裹类型      2
            //单号    16
            //业务员    9
            //数量     5

            string row = "11" + ZDCode.PadRight(14) + DateTime.Now.ToString("yyyyMMddHHmmss") + "  " + this.tb_Code.Text.PadRight(16) + Form_Login.UserId.PadRight(9) + this.tb_Count.Text.PadRight(5);

            // With ZDCode 0101 and every value within its width, the row is 11, then 0101 plus ten
            // spaces, the 14-digit timestamp, two spaces for the type, and the number, user id and
            // count padded to 16, 9 and 5 characters: 62 characters in all.
            try
            {
                // The count is parsed before the write, so a count that is not a number saves
                // nothing and shows the parse error.
                int count = int.Parse(tb_Count.Text);
                if (app.Data_Add(path, row) > 0)
                {
                    number += count;
                    sum += count;

                    this.lb_Number.Text = "该网点到件数：" + number;
                    this.lb_Sum.Text = "已采集：" + sum;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

            // Resetting IsScan and setting the count back to 1 readies the form for the next scan.
            // Focus returns to tb_Code before it is emptied, so the empty-text pass of TextChanged
            // ends the save without writing.
            Scanner1D.IsScan = false;
            this.tb_Count.Text = "1";
            this.tb_Code.Focus();
            this.tb_Code.Text = string.Empty;
        }
    }
}
