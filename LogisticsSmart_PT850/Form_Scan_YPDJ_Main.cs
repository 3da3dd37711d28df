/*
 * Records sub-waybill codes under a master number, which must be set through ParentCode before the
 * form loads. Each save appends one fixed-width text line to the data file and adds the entered
 * quantity to a running total shown on screen. The scanner puts barcodes into the code box only
 * while this form is active. Enter and the Save button set Scanner1D.IsScan and then call
 * tb_Code_TextChanged, which writes a record only while that flag is set.
 */
using System;
using System.Windows.Forms;

namespace LogisticsSmart_PT850
{
    /// <summary>
    /// 一票多件主界面
    /// </summary>
    public partial class Form_Scan_YPDJ_Main: Form
    {

        private Scanner1D scanner1d;

        private AppConfig app = new AppConfig();

        private string filename = "YPDJ.TXT";

        private string path = "\\Program Files\\Data\\YPDJ.TXT";

        private string _parentcode = string.Empty;

        /// <summary>
        /// Running total of quantities, seeded on load and increased by the count of each record
        /// that was written.
        /// </summary>
        private int sum;

        public string ParentCode
        {
            get { return _parentcode; }
            set { _parentcode = value; }
        }

        public Form_Scan_YPDJ_Main()
        {
            InitializeComponent();
            scanner1d = Scanner1D.GetInstance(this);
        }

        private void scanner1d_OnScanedEvent(ScannerMsg.BARCODE decodeMsg)
        {
            tb_Code.Text = decodeMsg.code;
        }

        private void Form_Scan_YPDJ_Main_Load(object sender, EventArgs e)
        {
            tb_ParentCode.Text = ParentCode;
            // Seeds the total from AppConfig.GetSumLine for the data file's name.
            sum = app.GetSumLine(filename);
            tb_Count.Text = "1";
            lb_Sum.Text = "已采集：" + sum.ToString();
            tb_Code.Focus();
        }

        /// <summary>
        /// The handler is added on each activation and removed on each deactivation, so scans reach
        /// this form only while it is in front.
        /// </summary>
        private void Form_Scan_YPDJ_Main_Activated(object sender, EventArgs e)
        {
            scanner1d.OnScanedEvent += new Scanner1D.ScannerEvent(scanner1d_OnScanedEvent);
            scanner1d.EnableScanner(true);
        }

        private void Form_Scan_YPDJ_Main_Deactivate(object sender, EventArgs e)
        {
            scanner1d.OnScanedEvent -= this.scanner1d_OnScanedEvent;
            scanner1d.DisableScanner(true);
        }

        /// <summary>
        /// Also wired to tb_Code's KeyPress, so Enter in either box saves.
        /// </summary>
        private void tb_Count_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Escape)
            {
                Close();
            }
            if (e.KeyChar == '\r')
            {
                Scanner1D.IsScan = true;
                tb_Code_TextChanged(null, null);
            }
        }

        private void bt_Exit_Click(object sender, EventArgs e)
        {
            Close();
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

        /// <summary>
        /// Fires on every change to the text; an empty box clears the flag, and the clear at the
        /// end of a save comes back through here as well.
        /// </summary>
        private void tb_Code_TextChanged(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(tb_Code.Text))
            {
                Scanner1D.IsScan = false;
                return;
            }
            if (!Scanner1D.IsScan)
            {
                return;
            }
            // After the "10" prefix come the master number padded to 14, a 14-digit timestamp, two
            // spaces, the code padded to 16, the user id padded to 9 and the count padded to 5, 62
            // characters in all. PadRight never truncates, so a longer value shifts every later
            // field. Example: ParentCode "P1" becomes "P1" followed by 12 spaces.
            string data = "10" + ParentCode.PadRight(14) + DateTime.Now.ToString("yyyyMMddHHmmss") + "  " + 
                tb_Code.Text.PadRight(16) + Form_Login.UserId.PadRight(9) + tb_Count.Text.PadRight(5);
            try
            {
                // The count is parsed before the write, so a count that is not a number saves
                // nothing and shows the parse error.
                int count = int.Parse(tb_Count.Text);
                if (app.Data_Add(path, data) > 0)
                {
                    sum += count;
                    lb_Sum.Text = "已采集：" + sum.ToString();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            // Resets for the next code whether the save worked or threw: the count goes back to 1,
            // and emptying the box re-enters this method, which then returns at the empty check.
            Scanner1D.IsScan = false;
            tb_Count.Text = "1";
            tb_Code.Focus();
            tb_Code.Text = string.Empty;
        }
    }
}
