using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace LogisticsSmart_PT850
{
    /// <summary>
    /// 发件扫描主界面
    /// </summary>
    public partial class Form_Scan_FJ_Index:Form
    {

        private Scanner1D scanner1d;

        private AppConfig app = new AppConfig();

        public Form_Scan_FJ_Index()
        {
            InitializeComponent();
            scanner1d = Scanner1D.GetInstance(this);
        }

        private void Form_Scan_FJ_Index_Load(object sender, EventArgs e)
        {
            // The members are set before DataSource, so the binding uses ID and Name as soon as
            // the table is attached.
            cb_Code.DisplayMember = "Name";
            cb_Code.ValueMember = "ID";
            cb_Code.DataSource = app.BindComboBox("\\Program Files\\Data\\ZD.TXT");
            cb_Code.Focus();
        }

        private void scanner1d_OnScanedEvent(ScannerMsg.BARCODE decodeMsg)
        {
            cb_Code.Text = decodeMsg.code;
        }

        private void Form_Scan_FJ_Index_Activated(object sender, EventArgs e)
        {
            scanner1d.OnScanedEvent += new Scanner1D.ScannerEvent(this.scanner1d_OnScanedEvent);
            scanner1d.EnableScanner(true);
        }

        private void Form_Scan_FJ_Index_Deactivate(object sender, EventArgs e)
        {
            scanner1d.OnScanedEvent -= this.scanner1d_OnScanedEvent;
            scanner1d.DisableScanner(true);
        }

        private void bt_Exit_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void bt_Save_Click(object sender, EventArgs e)
        {
            // The cast assumes BindComboBox returned a DataTable with string "ID" and "Name"
            // columns.
            DataTable ZDList = (DataTable)cb_Code.DataSource;
            // A row whose ID is the text comes first, then the first row in table order whose Name
            // contains it; an empty box matches no Name.
            DataRow row = ZDList.AsEnumerable().OrderBy(p => p.Field<string>("ID") != cb_Code.Text).FirstOrDefault(p => p.Field<string>("ID") == cb_Code.Text || cb_Code.Text != "" && p.Field<string>("Name").Contains(cb_Code.Text));
            if (row == null)
            {
                MessageBox.Show("该网点不存在!" , "错误");
                return;
            }
            // Selecting by row[0] makes cb_Code.Text show that outlet's Name, which is passed on
            // as ZDName.
            cb_Code.SelectedValue = row[0].ToString();

            Form_Scan_FJ_Main rf = new Form_Scan_FJ_Main();
            rf.ZDCode = cb_Code.SelectedValue.ToString();
            rf.ZDName = cb_Code.Text;
            // This form hands the scanner to the modal child and takes it back when the child
            // closes, as not every host deactivates and activates it around the dialog.
            Form_Scan_FJ_Index_Deactivate(null, null);
            rf.ShowDialog();
            rf.Dispose();
            Form_Scan_FJ_Index_Activated(null, null);
        }

        private void cb_Code_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Escape)
            {
                Close();
            }
            if (e.KeyChar == '\r')
            {
                bt_Save_Click(null, null);
            }
        }
    }
}
