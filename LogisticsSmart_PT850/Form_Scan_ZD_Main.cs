/*
 * Records bagging scans for one bag code into a fixed-width text file, following the same flow as
 * the arrival form. The caller must set PacketCode before Load, which shows it and counts the
 * lines already stored overall and for this bag. Scanner1D fills tb_Code while the form is active.
 * Enter or the Save button sets Scanner1D.IsScan and calls tb_Code_TextChanged, which appends one
 * record and, if the write reports success, raises both counters by the entered count.
 */
using System;
using System.Windows.Forms;
using ScannerKey;

namespace LogisticsSmart_PT850
{
    public partial class Form_Scan_ZD_Main : Form
    {
        #region 变量
        AppConfig app = new AppConfig();

        private string filename = "BAGIN.TXT";
        /// <summary>
        /// Counts on load are read by the bare file name; records are written to this full path.
        /// </summary>
        private string path = @"\Program Files\Data\BAGIN.TXT";

        private Scanner1D scanner1d;

        int number;
        int sum;
        #endregion

        string _packetcode = string.Empty;
        public Form_Scan_ZD_Main()
        {
            InitializeComponent();
            scanner1d = Scanner1D.GetInstance(this);
        }

        public string PacketCode
        {
            get { return _packetcode; }
            set { _packetcode = value; }
        }

        /// <summary>
        /// A scan only puts the code into the box, and the guard on Scanner1D.IsScan in
        /// tb_Code_TextChanged decides whether it is saved.
        /// </summary>
        private void scanner1d_OnScanedEvent(ScannerMsg.BARCODE decodeMsg)
        {
            tb_Code.Text = decodeMsg.code;
        }

        private void Form_Scan_ZD_Main_Load(object sender, EventArgs e)
        {
            tb_PointName.Text = PacketCode;
            sum = app.GetSumLine(filename);
            number = app.GetSumLineByCode(filename, PacketCode);
            tb_Count.Text = "1";
            lb_Sum.Text = "已采集：" + sum.ToString();
            lb_Number.Text = "该袋已扫描：" + number.ToString();

            tb_Code.Focus();
        }

        private void Form_Scan_ZD_Main_Activated(object sender, EventArgs e)
        {
            // The handler is attached on every activation and removed on every deactivation, so
            // the scanner is only enabled for this form while it has focus.
            scanner1d.OnScanedEvent += new Scanner1D.ScannerEvent(scanner1d_OnScanedEvent);
            scanner1d.EnableScanner(true);
        }

        private void Form_Scan_ZD_Main_Deactivate(object sender, EventArgs e)
        {
            scanner1d.OnScanedEvent -= new Scanner1D.ScannerEvent(scanner1d_OnScanedEvent);
            scanner1d.DisableScanner(true);
        }

        /// <summary>
        /// Shared by tb_Code and tb_Count: Esc closes the form and Enter saves from either box.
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
                // Raising the flag first lets the call below get past the IsScan check.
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
            // Clearing tb_Code at the end of a save raises TextChanged again with empty text, and
            // this branch stops it there with IsScan reset.
            if (string.IsNullOrEmpty(tb_Code.Text))
                { Scanner1D.IsScan = false; return; }
            if (!Scanner1D.IsScan)
                return;

            // The line is "05", the bag code padded to 14, the timestamp, two spaces, the barcode
            // to 16, the user id to 9 and the count to 5; because PadRight does not cut longer
            // values, an oversize field moves everything after it.
            string data = "05"
                         + PacketCode.PadRight(14)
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
                    // A count of 2 with 5 already scanned in this bag shows 7; nothing is added
                    // when Data_Add returns zero or less.
                    this.number += count;
                    this.sum += count;
                    
                    lb_Sum.Text = "已采集：" + sum.ToString();
                    lb_Number.Text = "该袋已扫描：" + this.number.ToString();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

            // IsScan is cleared before the text is emptied, so the TextChanged raised by the clear
            // cannot save again.
            Scanner1D.IsScan = false;
            tb_Count.Text = "1";
            tb_Code.Focus();
            tb_Code.Text = string.Empty;

        }
    }
}
