/*
 * Records bag-split scans as fixed-width text rows. A barcode read by the scanner or typed into
 * tb_Code is joined with the bag code set through CDCode, the logged-in user and the count, then
 * appended through AppConfig.Data_Add, but only while Scanner1D.IsScan is true. Enter and the save
 * button set that flag before calling the same save routine. Activated and Deactivate attach and
 * detach the scan handler in pairs. CDCode must be set before the form loads, because Load and
 * every record use it.
 */
using System;
using System.Windows.Forms;
using ScannerKey;

namespace LogisticsSmart_PT850
{
    public partial class Form_Scan_CD_Main : Form
    {
        AppConfig app = new AppConfig();
        /// <summary>
        /// The totals shown at load are looked up by filename, while new records are written to
        /// path.
        /// </summary>
        string filename = "BAGOUT.TXT";
        string path = @"\Program Files\Data\BAGOUT.TXT";
        private string _cdcode = string.Empty;
        private Scanner1D scanner1d;
        /// <summary>
        /// number is the running count for this bag and sum is the overall count. Both start from
        /// AppConfig at load and grow by the entered count after each write that returns more than
        /// zero.
        /// </summary>
        private int number;
        private int sum;

        public Form_Scan_CD_Main()
        {
            InitializeComponent();

            scanner1d = Scanner1D.GetInstance(this);
        }

        public string CDCode
        {
            get { return _cdcode; }
            set { _cdcode = value; }
        }

        private void scanner1d_OnScanedEvent(ScannerMsg.BARCODE decodeMsg)
        {
            // Setting the text raises tb_Code_TextChanged, where the IsScan guard decides whether
            // a record is written.
            this.tb_Code.Text = decodeMsg.code;
        }

        private void Form_Scan_CD_Main_Load(object sender, EventArgs e)
        {
            this.tb_PointName.Text = CDCode;

            sum = app.GetSumLine(filename);
            number = app.GetSumLineByCode(filename, CDCode);

            // The count defaults to 1, so a plain scan records one piece.
            this.tb_Count.Text = "1";
            this.lb_Sum.Text = "已采集：" + sum;
            this.lb_Number.Text = "该袋已扫描：" + number;

            tb_Code.Focus();
        }

        private void Form_Scan_CD_Main_Activated(object sender, EventArgs e)
        {
            // Each activation adds the handler and each deactivation removes it. Removal with a
            // new delegate works because delegates to the same method on the same instance compare
            // equal.
            scanner1d.OnScanedEvent += new Scanner1D.ScannerEvent(this.scanner1d_OnScanedEvent);
            scanner1d.EnableScanner(true);
        }

        private void Form_Scan_CD_Main_Deactivate(object sender, EventArgs e)
        {
            scanner1d.OnScanedEvent -= new Scanner1D.ScannerEvent(this.scanner1d_OnScanedEvent);
            scanner1d.DisableScanner(true);
        }

        private void bt_Save_Click(object sender, EventArgs e)
        {
            Scanner1D.IsScan = true;
            tb_Code_TextChanged(null, null);
        }
        private void tb_Count_KeyPress(object sender, KeyPressEventArgs e)
        {
            // tb_Code and tb_Count both use this handler, so Esc closes the form and Enter saves
            // from either box.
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

        private void tb_Count_GotFocus(object sender, EventArgs e)
        {
            this.tb_Count.SelectAll();
        }

        private void tb_Code_TextChanged(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(tb_Code.Text))
            {
                Scanner1D.IsScan = false;
                return;
            }

            // While IsScan is false, a text change such as typing does nothing here.
            if (!Scanner1D.IsScan)
            {
                return;
            }

            //拆放袋   06
            //袋号    14
            //时间    14
            //类型      2
            //单号    16
            //业务员    9
            //数量     5

            string row = "06" + CDCode.PadRight(14) + DateTime.Now.ToString("yyyyMMddHHmmss") + "  " + this.tb_Code.Text.PadRight(16) + Form_Login.UserId.PadRight(9) + this.tb_Count.Text.PadRight(5);

            // When each value fits its width, the row built above is 2 + 14 + 14 + 2 + 16 + 9 + 5
            // = 62 characters; for example, bag B123 becomes B123 followed by ten spaces. PadRight
            // only pads, so a longer value is kept whole and shifts every field after it.
            try
            {
                // The count is parsed before the write, so a count that is not a number saves
                // nothing and shows the parse error.
                int count = int.Parse(tb_Count.Text);
                if (app.Data_Add(path, row) > 0)
                {
                    number += count;
                    sum += count;
                    this.lb_Number.Text = "该袋已扫描：" + number;
                    this.lb_Sum.Text = "已采集：" + sum;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

            // IsScan is lowered before the box is cleared. Clearing raises TextChanged again,
            // which takes the empty-text branch and saves nothing.
            Scanner1D.IsScan = false;
            this.tb_Count.Text = "1";
            this.tb_Code.Focus();
            this.tb_Code.Text = string.Empty;
        }
    }
}
