/*
 * Lets the operator choose a station from a list loaded from ZD.TXT by typing, picking from the
 * drop-down or scanning into the combo box, then opens Form_Scan_DJ_Main modally with the matched
 * ID and Name. The scanner event is attached while the form is active and detached when it
 * deactivates. Enter in the box and the right-hand button both run the same lookup.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Linq;

namespace LogisticsSmart_PT850
{
    public partial class Form_Scan_DJ_Index : Form
    {
        private Scanner1D scanner1d;
        public Form_Scan_DJ_Index()
        {
            InitializeComponent();
            // Only the scanner handle is taken here; subscribing and enabling wait for the
            // Activated handler.
            scanner1d = Scanner1D.GetInstance(this);
        }

        AppConfig app = new AppConfig();

        private void Form_Scan_DJ_Index_Load(object sender, EventArgs e)
        {
            cb_Code.DisplayMember = "Name";
            cb_Code.ValueMember = "ID";
            // bt_Save_Click casts this source to DataTable and reads string columns ID and Name.
            cb_Code.DataSource = app.BindComboBox("\\Program Files\\Data\\ZD.TXT");
            cb_Code.Focus();
        }

        private void scanner1d_OnScanedEvent(ScannerMsg.BARCODE decodeMsg)
        {
            // A scan only fills the text; the lookup waits for Enter or the button.
            cb_Code.Text = decodeMsg.code;
        }

        private void Form_Scan_DJ_Index_Activated(object sender, EventArgs e)
        {
            // Paired with the removal in Deactivate, so repeated activations never leave two
            // handlers attached.
            scanner1d.OnScanedEvent += new Scanner1D.ScannerEvent(scanner1d_OnScanedEvent);
            scanner1d.EnableScanner(true);
        }

        private void Form_Scan_DJ_Index_Deactivate(object sender, EventArgs e)
        {
            scanner1d.OnScanedEvent -= new Scanner1D.ScannerEvent(scanner1d_OnScanedEvent);
            scanner1d.DisableScanner(true);
        }

        private void bt_Exit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void bt_Save_Click(object sender, EventArgs e)
        {
            var table = cb_Code.DataSource as DataTable;
            // A row whose ID is the text comes first, then the first row in table order whose Name
            // contains it; an empty box matches no Name.
            var info = table.AsEnumerable().OrderBy(p => p.Field<string>("ID") != cb_Code.Text).FirstOrDefault(p => p.Field<string>("ID") == cb_Code.Text || cb_Code.Text != "" && p.Field<string>("Name").Contains(cb_Code.Text));
            if (info == null)
            {
                MessageBox.Show("该网点不存在!", "错误");
                return;
            }
            // Selecting the matched row's first column makes the box show that row's Name, which
            // becomes ZDName below.
            cb_Code.SelectedValue = info[0].ToString();

            Form_Scan_DJ_Main form_djmain = new Form_Scan_DJ_Main{ ZDCode = cb_Code.SelectedValue.ToString(), ZDName = cb_Code.Text};

            // The child gets the scanner while it is open, and this form takes it back after the
            // dialog returns.
            Form_Scan_DJ_Index_Deactivate(null, null);
            form_djmain.ShowDialog();
            form_djmain.Dispose();
            Form_Scan_DJ_Index_Activated(null, null);
        }

        private void cb_Code_KeyPress(object sender, KeyPressEventArgs e)
        {
            //退出
            if (e.KeyChar == (char)Keys.Escape)
            {
                this.Close();
            }
            //进入
            if (e.KeyChar == (char)Keys.Enter)
            {
                // Enter reuses the button's lookup and navigation.
                bt_Save_Click(null, null);
            }
        }
    }
}
