using System;
using System.Windows.Forms;
using System.Linq;
using System.Data;
using ScannerKey;

namespace LogisticsSmart_PT850
{
    public partial class Form_Scan_YCXH_Index : Form
    {
        AppConfig app = new AppConfig();

        private Scanner1D scanner1d;

        public Form_Scan_YCXH_Index()
        {
            InitializeComponent();

            scanner1d = Scanner1D.GetInstance(this);
        }

        private void Form_Scan_YCXH_Index_Load(object sender, EventArgs e)
        {
            cb_Code.DisplayMember = "Name";
            cb_Code.ValueMember = "ID";
            // DisplayMember and ValueMember are set before DataSource so the binding uses them
            // from the start.
            cb_Code.DataSource = app.BindComboBox(@"\Program Files\Data\ZD.TXT");

            this.cb_Code.Focus();
        }

        private void scanner1d_OnScanedEvent(ScannerMsg.BARCODE decodeMsg)
        {
            this.cb_Code.Text = decodeMsg.code;
        }

        private void Form_Scan_YCXH_Index_Activated(object sender, EventArgs e)
        {
            scanner1d.OnScanedEvent += new Scanner1D.ScannerEvent(this.scanner1d_OnScanedEvent);
            scanner1d.EnableScanner(true);
        }

        private void Form_Scan_YCXH_Index_Deactivate(object sender, EventArgs e)
        {
            scanner1d.OnScanedEvent -= new Scanner1D.ScannerEvent(this.scanner1d_OnScanedEvent);
            scanner1d.DisableScanner(true);
        }

        private void cb_Code_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Escape)//ESC
            {
                this.Close();
            }
            if (e.KeyChar == (char)Keys.Enter)//回车
            {
                // Enter in the combo box runs the same lookup as the button.
                bt_Save_Click(null, null);
            }
        }

        private void bt_Exit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void bt_Save_Click(object sender, EventArgs e)
        {
            System.Data.DataTable node = (System.Data.DataTable)this.cb_Code.DataSource;
            // A row whose ID is the text comes first, then the first row in table order whose Name
            // contains it; an empty box matches no Name.
            System.Data.DataRow row = node.AsEnumerable().OrderBy(p => p.Field<string>("ID") != cb_Code.Text).FirstOrDefault(p => p.Field<string>("ID") == cb_Code.Text || cb_Code.Text != "" && p.Field<string>("Name").Contains(cb_Code.Text));
            if (row == null)
            {
                MessageBox.Show("该网点不存在!", "错误");
                return;
            }

            // Column 0 is taken as the site ID. Selecting it makes Text show that row's Name,
            // which becomes ZDName.
            this.cb_Code.SelectedValue = row[0].ToString();

            Form_Scan_YCXH_Main main = new Form_Scan_YCXH_Main() { ZDCode = this.cb_Code.SelectedValue.ToString(), ZDName = this.cb_Code.Text };
            // This form hands the scanner to the modal child and takes it back when the child
            // closes, as not every host deactivates and activates it around the dialog.
            Form_Scan_YCXH_Index_Deactivate(null, null);
            main.ShowDialog();
            main.Dispose();
            Form_Scan_YCXH_Index_Activated(null, null);
        }
    }
}
