/*
 * Records arrival scans against one site into a fixed-width text file and keeps two running totals
 * on screen. The caller must set ZDCode and ZDName before the form loads, because Load shows the
 * name and seeds the overall and per-site counters from AppConfig. While the form is active,
 * barcodes from the shared Scanner1D instance land in tb_Code. Pressing Enter or the Save button
 * sets Scanner1D.IsScan and runs tb_Code_TextChanged. That method builds one record, appends it
 * through Data_Add, and on success adds the entered count to both counters.
 */
using System;
using System.Windows.Forms;
using ScannerKey;

namespace LogisticsSmart_PT850
{
    public partial class Form_Scan_DJ_Main : Form
    {
        #region 变量
        private AppConfig app = new AppConfig();
        private string filename = "DJ.TXT";
        /// <summary>
        /// The load-time counts query the bare file name, while new records are appended to this
        /// full path.
        /// </summary>
        private string path = @"\Program Files\Data\DJ.TXT";

        string _zdcode = string.Empty;
        string _zdname = string.Empty;

        private Scanner1D scanner1d;

        int number;
        int sum;
        #endregion
        public Form_Scan_DJ_Main()
        {
            InitializeComponent();
            // The same scanner object held here is hooked in Activated and unhooked in Deactivate.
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

        /// <summary>
        /// This handler only fills the box; any write happens in tb_Code_TextChanged, which saves
        /// only when Scanner1D.IsScan is true.
        /// </summary>
        private void scanner1d_OnScanedEvent(ScannerMsg.BARCODE decodeMsg)
        {
            tb_Code.Text = decodeMsg.code;
        }

        private void Form_Scan_DJ_Main_Load(object sender, EventArgs e)
        {
            tb_PointName.Text = ZDName;
            sum = app.GetSumLine(filename);
            number = app.GetSumLineByCode(filename, ZDCode);
           
            tb_Count.Text = "1";
            lb_Sum.Text = "已采集：" + sum.ToString();
            lb_Number.Text = "该网点到件数：" + number.ToString();

            tb_Code.Focus();
        }

        private void Form_Scan_DJ_Main_Activated(object sender, EventArgs e)
        {
            // Subscribing on Activated and removing on Deactivate keeps scans from reaching this
            // form while it is inactive; removal with a new delegate works because delegates
            // compare by target and method.
            scanner1d.OnScanedEvent += new Scanner1D.ScannerEvent(scanner1d_OnScanedEvent);
            scanner1d.EnableScanner(true);
        }

        private void Form_Scan_DJ_Main_Deactivate(object sender, EventArgs e)
        {
            scanner1d.OnScanedEvent -= new Scanner1D.ScannerEvent(scanner1d_OnScanedEvent);
            scanner1d.DisableScanner(true);
        }

        /// <summary>
        /// The designer wires this handler to both tb_Code and tb_Count, so Esc closes the form and
        /// Enter saves from either box.
        /// </summary>
        private void tb_Count_KeyPress(object sender, KeyPressEventArgs e)
        {
            //Esc
            if (e.KeyChar == (char)Keys.Escape)
            {
                this.Close();
                return;
            }

            //Enter
            if (e.KeyChar == (char)Keys.Enter)
            {
                // IsScan must be set before the direct call, or the guard in tb_Code_TextChanged
                // returns without saving.
                Scanner1D.IsScan = true;
                tb_Code_TextChanged(null, null);
            }
        }

        private void bt_Exit_Click(object sender, EventArgs e)
        {
            //返回
            this.Close();
        }

        private void bt_Save_Click(object sender, EventArgs e)
        {
            Scanner1D.IsScan = true;
            tb_Code_TextChanged(null, null);
        }

        private void tb_Count_GotFocus(object sender, EventArgs e)
        {
            tb_Count.SelectAll();
        }

        private void tb_Code_TextChanged(object sender, EventArgs e)
        {
            // Empty text also arrives when the end of this method clears tb_Code; resetting IsScan
            // here turns that second TextChanged into a no-op.
            if (string.IsNullOrEmpty(tb_Code.Text))
                { Scanner1D.IsScan = false; return; }
            if (!Scanner1D.IsScan)
                return;

            // The record is type "03", the site code padded to 14, a 14-digit timestamp, two
            // spaces, the barcode to 16, the user id to 9 and the count to 5, for 62 characters in
            // all; PadRight never truncates, so a longer value shifts every later field.
            string data = "03" + ZDCode.PadRight(14)
                          + DateTime.Now.ToString("yyyyMMddHHmmss") + "  "
                          + tb_Code.Text.PadRight(16)
                          + Form_Login.UserId.PadRight(9)
                          + tb_Count.Text.PadRight(5);
            try
            {
                // The count is parsed before the write, so a count that is not a number saves
                // nothing and shows the parse error.
                int count = int.Parse(tb_Count.Text);
                if (app.Data_Add(path, data) > 0)
                {
                    // Both counters grow only when Data_Add returns more than zero; with sum 10
                    // and count 3, the label shows 13.
                    this.number += count;
                    this.sum += count;
                    lb_Number.Text = "该网点到件数：" + number.ToString();
                    lb_Sum.Text = "已采集：" + sum.ToString();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            // This reset runs whether or not the save worked, so the next entry always starts with
            // a count of 1.
            tb_Count.Text = "1";

            Scanner1D.IsScan = false;
            tb_Code.Focus();
            tb_Code.Text = string.Empty;


        }
    }
}
