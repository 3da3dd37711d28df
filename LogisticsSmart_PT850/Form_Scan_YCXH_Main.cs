using System;
using System.Windows.Forms;


namespace LogisticsSmart_PT850
{
    /// <summary>
    /// 押车员下货
    /// </summary>
    public partial class Form_Scan_YCXH_Main : Form
    {
        /// <summary>
        /// 配置文档封装类
        /// </summary>
        AppConfig app = new AppConfig();
        /// <summary>
        /// The data file is named twice: the totals on load read it by bare name under \Program
        /// Files\Data, and saving writes to this full path. Both must point at the same file or the
        /// on-screen counts drift from what is saved.
        /// </summary>
        private string filename = "FILEFJ2.TXT";
        private string path = "\\Program Files\\Data\\FILEFJ2.TXT";
        /// <summary>
        /// 当前网点的条码
        /// </summary>
        private string _zdcode = string.Empty;
        /// <summary>
        /// 当前网点的名称
        /// </summary>
        private string _zdname = string.Empty;
        /// <summary>
        /// 扫描器
        /// </summary>
        private Scanner1D scanner1d;
        /// <summary>
        /// 扫描数量
        /// </summary>
        private int number;
        /// <summary>
        /// Running quantity total over the whole file. It is loaded once on Load and then only
        /// incremented, so records written by other screens while this form is open are not counted
        /// here.
        /// </summary>
        private int sum;

        /// <summary>
        /// 押车员下货
        /// </summary>
        public Form_Scan_YCXH_Main()
        {
            InitializeComponent();
            // Scanner1D.GetInstance is handed this form. Scan handlers are attached in Activated,
            // not here, so only the form in front receives scans.
            if (scanner1d == null)
            {
                scanner1d = Scanner1D.GetInstance(this);
            }
        }

        #region 属性
        /// <summary>
        /// 获取或设置当前当前网点的条码
        /// </summary>
        public string ZDCode
        {
            get { return _zdcode; }
            set { _zdcode = value; }
        }
        /// <summary>
        ///  获取或设置当前网点的名称
        /// </summary>
        public string ZDName
        {
            get { return _zdname; }
            set { _zdname = value; }
        }
        #endregion

        /// <summary>
        /// 扫描事件
        /// </summary>
        /// <param name="decodeMsg"></param>
        void scanner1d_OnScanedEvent(ScannerMsg.BARCODE decodeMsg)
        {
            // Setting the text fires tb_Code_TextChanged. That handler saves only while
            // Scanner1D.IsScan is true.
            tb_Code.Text = decodeMsg.code;
        }
        /// <summary>
        /// 下货激活事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Form_Scan_YCXH_Main_Activated(object sender, EventArgs e)
        {
            // This is paired with the -= in Deactivate. Each activation adds the handler once and
            // each deactivation removes it, so one scan never produces two records. The removal
            // matches because a new delegate for the same method and target compares equal.
            scanner1d.OnScanedEvent += new Scanner1D.ScannerEvent(scanner1d_OnScanedEvent);
            scanner1d.EnableScanner(true);
        }
        /// <summary>
        /// 押车员下动载入事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Form_Scan_YCXH_Main_Load(object sender, EventArgs e)
        {
            tb_PointName.Text = ZDName;
            // Both totals sum the quantity column, characters 57 to 61 of each record, not the
            // line count. GetSumLine covers every site; GetSumLineByCode covers only records whose
            // characters 2 to 15 equal ZDCode.
            sum= app.GetSumLine(filename);
            number = app.GetSumLineByCode(filename, ZDCode);
            // Default quantity per scan. It is reset to 1 after every save attempt.
            tb_Count.Text = "1";
            lb_Sum.Text = "已采集：" + sum.ToString();
            lb_Number.Text = "该网点下车数："+number.ToString();
            tb_Code.Focus();
        }
        /// <summary>
        /// 失去激活事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Form_Scan_YCXH_Main_Deactivate(object sender, EventArgs e)
        {
            // Must mirror Activated exactly, otherwise handlers accumulate across activations.
            scanner1d.OnScanedEvent -= new Scanner1D.ScannerEvent(scanner1d_OnScanedEvent);
            scanner1d.DisableScanner(true);
        }
        /// <summary>
        /// 数量文本框事件回车事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tb_Count_KeyPress(object sender, KeyPressEventArgs e)
        {
            // This handler is also wired to tb_Code.KeyPress, so Esc and Enter behave the same in
            // the waybill box and the quantity box.
            if (e.KeyChar == (char)Keys.Escape)//退出
            {
                this.Close();
            }
            if(e.KeyChar=='\r')
            {
                // Raising IsScan before the direct call is what lets the save run.
                // tb_Code_TextChanged returns early while IsScan is false.
                Scanner1D.IsScan = true;//开启扫描
                tb_Code_TextChanged(null, null);
            }
        }
        /// <summary>
        /// 退出
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bt_Exit_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        /// <summary>
        /// 保存数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bt_Save_Click(object sender, EventArgs e)
        {
            // Same path as pressing Enter. An empty waybill box still saves nothing.
            Scanner1D.IsScan = true;//开启扫描
            tb_Code_TextChanged(null, null);
        }
        /// <summary>
        ///   选中数量文本框中的内容
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tb_Count_GotFocus(object sender, EventArgs e)
        {
            // Selecting all lets the next digit typed replace the default quantity instead of
            // being appended to it.
            tb_Count.SelectAll();
        }
        /// <summary>
        /// 单号发生变化 数据保存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tb_Code_TextChanged(object sender, EventArgs e)
        {
            //当插值框中为空时返回
            if (string.IsNullOrEmpty(tb_Code.Text) || Scanner1D.IsScan == false)
            {
                // Typed characters fire TextChanged too. With IsScan false they are not saved one
                // keystroke at a time, and the record is written only on Enter or Save.
                Scanner1D.IsScan = false;
                return;
            }
            // Fixed-width record that the readers slice by offset: "13" at 0–1, site code at 2–15,
            // timestamp at 16–29, two spaces at 30–31, waybill at 32–47, user at 48–56, quantity
            // at 57–61. For example, waybill "ABC123" becomes "ABC123" followed by 10 spaces at
            // offset 32. The offsets hold only while each value fits its width.
            string data = "13" + ZDCode.PadRight(14) + DateTime.Now.ToString("yyyyMMddHHmmss") + "  " + tb_Code.Text.PadRight(16) + Form_Login.UserId.PadRight(9) + tb_Count.Text.PadRight(5);
            // Data_Add returns 0 without writing when the waybill is already in the file and
            // Cumulative is false. In that case the totals stay unchanged.
            try
            {
                // The count is parsed before the write, so a count that is not a number saves
                // nothing and shows the parse error.
                int count = int.Parse(tb_Count.Text);
                if (app.Data_Add(path, data) > 0)
                {
                    number = number + count;
                    sum = sum + count;

                    lb_Number.Text = "该网点下车数：" + number.ToString();
                    lb_Sum.Text = "已采集：" + sum.ToString();

                }
            }
            catch(Exception ex )
            {
                MessageBox.Show(ex.Message);
            }
            
            // IsScan is lowered before the box is cleared, so the TextChanged raised by the clear
            // cannot save again.
            Scanner1D.IsScan = false;//关闭扫描
            tb_Count.Text = "1";
            tb_Code.Focus();
            tb_Code.Text = string.Empty;
            
        }
    }
}
