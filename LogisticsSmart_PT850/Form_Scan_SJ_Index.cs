using System;
using System.Data;
using System.Windows.Forms;
using System.Linq;

namespace LogisticsSmart_PT850
{
    public partial class Form_Scan_SJ_Index : Form
    {
        private Scanner1D scanner1d;
        public Form_Scan_SJ_Index()
        {
            InitializeComponent();
            scanner1d = Scanner1D.GetInstance(this);
        }

        AppConfig app = new AppConfig();

        private void Form_Scan_SJ_Index_Load(object sender, EventArgs e)
        {
            cb_Code.DisplayMember = "Name";
            cb_Code.ValueMember = "ID";
            cb_Code.DataSource = app.BindComboBox("\\Program Files\\Data\\RY.TXT");
            cb_Code.Focus();
        }

        private void scanner1d_OnScanedEvent(ScannerMsg.BARCODE decodeMsg)
        {
            cb_Code.Text = decodeMsg.code;
        }
        //激活事件
        private void Form_Scan_SJ_Index_Activated(object sender, EventArgs e)
        {
            scanner1d.OnScanedEvent += new Scanner1D.ScannerEvent(scanner1d_OnScanedEvent);
            scanner1d.EnableScanner(true);
        }

        private void Form_Scan_SJ_Index_Deactivate(object sender, EventArgs e)
        {
            scanner1d.OnScanedEvent -= new Scanner1D.ScannerEvent(scanner1d_OnScanedEvent);
            scanner1d.DisableScanner(true);
        }

        /// <summary>
        /// Esc and Enter do what the button captions say.
        /// </summary>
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
                bt_Save_Click(null, null);
            }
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
                MessageBox.Show("该业务员不存在!", "错误");
                return;
            }
            // Column 0 is taken as the ID; setting SelectedValue also replaces the text with that
            // row's Name, which becomes RYName.
            cb_Code.SelectedValue = info[0].ToString();

            Form_Scan_SJ_Main form_sjmain = new Form_Scan_SJ_Main{ RYCode = cb_Code.SelectedValue .ToString(), RYName = cb_Code.Text};

            // This form hands the scanner to the modal child and takes it back when the child
            // closes, as not every host deactivates and activates it around the dialog.
            Form_Scan_SJ_Index_Deactivate(null, null);
            form_sjmain.ShowDialog();
            form_sjmain.Dispose();
            Form_Scan_SJ_Index_Activated(null, null);
        }
    }
}
