/*
 * Lets the operator view and upload scan records kept as fixed-width text files under \Program
 * Files\Data\, one file per scan type. The name chosen in cb_Type picks a file code such as SJ or
 * REDOC. For a query, the code goes to one of four parsers that cut each line into the columns of
 * a DataTable bound to dataGrid1. For an upload, the code plus ".TXT" goes to
 * AppConfig.UploadFile. The first list entry and any unlisted text upload every known file that
 * exists, but a query with them shows only SJ, so both switches must keep the same names and
 * codes.
 */
using System;
using System.IO;
using System.Data;
using System.Text;
using System.Linq;
using System.Windows.Forms;
using System.Collections.Generic;

namespace LogisticsSmart_PT850
{
    public partial class Form_Query : Form
    {
        public Form_Query()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 绑定DataGird
        /// </summary>
        private DataTable BindDataGrid(string FileName, string CodeName)
        {
            // Shared parser for the thirteen scan types that use one layout. FileName picks the
            // file, and CodeName titles the first column, which is the only column that differs
            // between them.
            string filePath = @"\Program Files\Data\" + FileName + ".TXT";
            DataTable tb = new DataTable();
            tb.Columns.AddRange(new[] { new DataColumn(CodeName, typeof(string)), 
                                        new DataColumn("日期", typeof(string)), 
                                        new DataColumn("扫描单号", typeof(string)), 
                                        new DataColumn("扫描人员编号", typeof(string)), 
                                        new DataColumn("件数", typeof(string)) });
            // A missing file is not an error: the table comes back with its five columns and no
            // rows, so the grid shows only headers and the label reads 条数:0.
            if (File.Exists(filePath))
            {
                using (StreamReader sr = new StreamReader(filePath, Encoding.Default))
                {
                    string sline = "";
                    while ((sline = sr.ReadLine()) != null)
                    {
                        // Blank lines are skipped, but every other line must be at least 62
                        // characters long, because the last field is read with Substring(57, 5). A
                        // shorter line throws ArgumentOutOfRangeException, and nothing in this
                        // method catches it.
                        if (!string.IsNullOrEmpty(sline))
                        {
                            DataRow row = tb.NewRow();
                            // Fields sit at fixed offsets: the CodeName field in characters 2–15,
                            // the date in 16–29, the waybill in 32–47, the scanner in 48–56 and
                            // the piece count in 57–61. Characters 0–1 and 30–31 are not read.
                            // Each field is only right-trimmed, so a field of spaces becomes an
                            // empty string and leading spaces stay.
                            row[CodeName] = string.IsNullOrEmpty(sline.Substring(2, 14).TrimEnd()) ? string.Empty : sline.Substring(2, 14).TrimEnd();
                            row["日期"] = string.IsNullOrEmpty(sline.Substring(16, 14).TrimEnd()) ? string.Empty : sline.Substring(16, 14).TrimEnd();
                            row["扫描单号"] = string.IsNullOrEmpty(sline.Substring(32, 16).TrimEnd()) ? string.Empty : sline.Substring(32, 16).TrimEnd();
                            row["扫描人员编号"] = string.IsNullOrEmpty(sline.Substring(48, 9).TrimEnd()) ? string.Empty : sline.Substring(48, 9).TrimEnd();
                            row["件数"] = string.IsNullOrEmpty(sline.Substring(57, 5).TrimEnd()) ? string.Empty : sline.Substring(57, 5).TrimEnd();
                            tb.Rows.Add(row);
                        }
                    }
                }
            }
            return tb;
        }

        private void bt_Select_Click(object sender, EventArgs e)
        {
            string file = string.Empty;
            // Matches on the displayed text rather than the index, so the item strings added in
            // the designer and these case labels must match character for character.
            switch (cb_Type.Text)
            {
                case "收件扫描":
                    file = "SJ";
                    dataGrid1.DataSource = BindDataGrid(file, "业务员编号");
                    break;
                case "发件扫描":
                    file = "FJ";
                    dataGrid1.DataSource = BindDataGrid(file, "下一网点编号");
                    break;
                case "到件扫描":
                     file = "DJ";
                     dataGrid1.DataSource = BindDataGrid(file, "上一网点编号");
                     break;
                case "派件扫描":
                    file = "PJ";
                    dataGrid1.DataSource = BindDataGrid(file, "业务员编号");
                    break;
                case "问题件扫描":
                    file = "YN";
                    dataGrid1.DataSource = BindDataGrid(file, "问题件编号");
                    break;
                case "留仓件扫描":
                    file = "LC";
                    dataGrid1.DataSource = BindDataGrid(file, "留仓件编号");
                    break;
                case "一票多件扫描":
                    file = "YPDJ";
                    dataGrid1.DataSource = BindDataGrid(file, "扫描主单号");
                    break;
                case "发件确认扫描":
                    file = "FJQR";
                    dataGrid1.DataSource = BindDataGrid(file, "下一网点编号");
                    break;
                case "到件确认扫描":
                    file = "DJQR";
                    dataGrid1.DataSource = BindDataGrid(file, "上一网点编号");
                    break;
                case "押车员上货":
                    file = "FILEFJ1";
                    dataGrid1.DataSource = BindDataGrid(file, "下一网点编号");
                    break;
                case "押车员下货":
                    file = "FILEFJ2";
                    dataGrid1.DataSource = BindDataGrid(file, "所处网点编号");
                    break;
                case "装袋扫描":
                    file = "BAGIN";
                    dataGrid1.DataSource = BindDataGrid(file, "袋号条码");
                    break;
                case "拆袋扫描":
                    file = "BAGOUT";
                    dataGrid1.DataSource = BindDataGrid(file, "袋号条码");
                    break;
                // Transfer, sign-off and pickup-storage records each have their own layout, so
                // these three cases call dedicated parsers that open their file by a fixed path
                // instead of taking the code.
                case "转单扫描":
                    file = "REDOC";
                    dataGrid1.DataSource = BindDataGridZD();
                    break;
                case "单号签收":
                    file = "POD";
                    dataGrid1.DataSource = BindDataGridQS();
                    break;
                case "收件入库":
                    file = "PICKUP";
                    dataGrid1.DataSource = BindDataGridSJRK();
                    break;
                // Reached by the first item, 上传全部文件, which Form_Query_Load selects, and by any
                // text not in the list. In both cases the grid shows the SJ file.
                default:
                    file = "SJ";
                    dataGrid1.DataSource = BindDataGrid(file, "业务员编号");
                    break;
            }
            // The number of records read, not the rows that fit on the screen.
            lb_Count.Text = "条数:" + ((DataTable)dataGrid1.DataSource).Rows.Count;
        }

        /// <summary>
        /// 绑定DataGird
        /// </summary>
        private DataTable BindDataGridZD()
        {
            // Transfer-scan layout: the original number is in characters 2–26, the new number in
            // 27–51, the date in 52–65 and the scanner in 66–74. Every non-empty line therefore
            // needs at least 75 characters. A missing file gives an empty four-column table.
            string filePath = @"\Program Files\Data\REDOC.TXT";
            DataTable tb = new DataTable();
            tb.Columns.AddRange(new[] { new DataColumn("原单号码", typeof(string)), 
                                        new DataColumn("转单号码", typeof(string)), 
                                        new DataColumn("日期", typeof(string)),
                                        new DataColumn("扫描人员编号", typeof(string)) });
            if (File.Exists(filePath))
            {
                using (StreamReader sr = new StreamReader(filePath, Encoding.Default))
                {
                    string sline = "";
                    while ((sline = sr.ReadLine()) != null)
                    {
                        if (!string.IsNullOrEmpty(sline))
                        {
                            DataRow row = tb.NewRow();
                            row["原单号码"] = string.IsNullOrEmpty(sline.Substring(2, 25).TrimEnd()) ? string.Empty : sline.Substring(2, 25).TrimEnd();
                            row["转单号码"] = string.IsNullOrEmpty(sline.Substring(27, 25).TrimEnd()) ? string.Empty : sline.Substring(27, 25).TrimEnd();
                            row["日期"] = string.IsNullOrEmpty(sline.Substring(52, 14).TrimEnd()) ? string.Empty : sline.Substring(52, 14).TrimEnd();
                            row["扫描人员编号"] = string.IsNullOrEmpty(sline.Substring(66, 9).TrimEnd()) ? string.Empty : sline.Substring(66, 9).TrimEnd();
                            tb.Rows.Add(row);
                        }
                    }
                }
            }
            return tb;
        }

        /// <summary>
        /// 绑定DataGird
        /// </summary>
        private DataTable BindDataGridQS()
        {
            // Sign-off layout starts at offset 0, unlike the others: the scanner is in characters
            // 0–8, the waybill in 9–24, the status in 25–26 and the date in 29–42. Characters
            // 27–28 are not read, and each non-empty line needs at least 43 characters.
            string filePath = @"\Program Files\Data\POD.TXT";
            DataTable tb = new DataTable();
            tb.Columns.AddRange(new[] { new DataColumn("扫描人员编号", typeof(string)), 
                                        new DataColumn("扫描单号", typeof(string)), 
                                        new DataColumn("签收状态", typeof(string)),
                                        new DataColumn("日期", typeof(string)) });
            if (File.Exists(filePath))
            {
                using (StreamReader sr = new StreamReader(filePath, Encoding.Default))
                {
                    string sline = "";
                    while ((sline = sr.ReadLine()) != null)
                    {
                        if (!string.IsNullOrEmpty(sline))
                        {
                            DataRow row = tb.NewRow();
                            row["扫描人员编号"] = string.IsNullOrEmpty(sline.Substring(0, 9).TrimEnd()) ? string.Empty : sline.Substring(0, 9).TrimEnd();
                            row["扫描单号"] = string.IsNullOrEmpty(sline.Substring(9, 16).TrimEnd()) ? string.Empty : sline.Substring(9, 16).TrimEnd();
                            row["签收状态"] = string.IsNullOrEmpty(sline.Substring(25, 2).TrimEnd()) ? string.Empty : sline.Substring(25, 2).TrimEnd();
                            row["日期"] = string.IsNullOrEmpty(sline.Substring(29, 14).TrimEnd()) ? string.Empty : sline.Substring(29, 14).TrimEnd();
                            tb.Rows.Add(row);
                        }
                    }
                }
            }
            return tb;
        }

        /// <summary>
        /// 收件入库
        /// </summary>
        private DataTable BindDataGridSJRK()
        {
            // Pickup-storage layout: the agent is in characters 2–15, the waybill in 16–31, pieces
            // in 32–34, the amount in 45–54, the destination in 55–64 and the date in 65–78.
            // Characters 0–1 and 35–44 are not read, so each non-empty line needs at least 79
            // characters.
            string filePath = @"\Program Files\Data\PICKUP.TXT";
            DataTable tb = new DataTable();
            tb.Columns.AddRange(new[] { new DataColumn("代理编号", typeof(string)), 
                                        new DataColumn("扫描单号", typeof(string)), 
                                        new DataColumn("件数", typeof(string)),
                                        new DataColumn("到付金额", typeof(string)) ,
                                        new DataColumn("目的地编号", typeof(string)),
                                        new DataColumn("日期", typeof(string)) });
            if (File.Exists(filePath))
            {
                using (StreamReader sr = new StreamReader(filePath, Encoding.Default))
                {
                    string sline = "";
                    while ((sline = sr.ReadLine()) != null)
                    {
                        if (!string.IsNullOrEmpty(sline))
                        {
                            DataRow row = tb.NewRow();
                            row["代理编号"] = string.IsNullOrEmpty(sline.Substring(2, 14).TrimEnd()) ? string.Empty : sline.Substring(2, 14).TrimEnd();
                            row["扫描单号"] = string.IsNullOrEmpty(sline.Substring(16, 16).TrimEnd()) ? string.Empty : sline.Substring(16, 16).TrimEnd();
                            row["件数"] = string.IsNullOrEmpty(sline.Substring(32, 3).TrimEnd()) ? string.Empty : sline.Substring(32, 3).TrimEnd();
                            row["到付金额"] = string.IsNullOrEmpty(sline.Substring(45, 10).TrimEnd()) ? string.Empty : sline.Substring(45, 10).TrimEnd();
                            row["目的地编号"] = string.IsNullOrEmpty(sline.Substring(55, 10).TrimEnd()) ? string.Empty : sline.Substring(55, 10).TrimEnd();
                            row["日期"] = string.IsNullOrEmpty(sline.Substring(65, 14).TrimEnd()) ? string.Empty : sline.Substring(65, 14).TrimEnd();
                            tb.Rows.Add(row);
                        }
                    }
                }
            }
            return tb;
        }


        private void Form_Query_Load(object sender, EventArgs e)
        {
            // Runs before any table is bound, so this count comes from the empty grid. The label
            // shows a record count only after the first query.
            this.lb_Count.Text = "条数:" + dataGrid1.VisibleRowCount;
            // Under Mono an unbound DataGrid throws in OnLeave after a click into it, so it shows
            // an empty table of its own, without a new-row line, until the first query.
            dataGrid1.DataSource = new DataView(new DataTable()) { AllowNew = false };
            this.cb_Type.Focus();
            // Index 0 is 上传全部文件. Pressing Upload without changing it sends every file, while
            // Select or Enter without changing it shows the SJ file through the default case.
            this.cb_Type.SelectedIndex = 0;
        }

        private void bt_Back_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void bt_Upload_Click(object sender, EventArgs e)
        {
             // A new AppConfig is made on each click. The type name maps to a code exactly as in
             // bt_Select_Click. The two batch branches upload each listed code that exists as a
             // file in the data folder, and every other case falls through to the single upload
             // below.
             AppConfig appConfig = new AppConfig();
            string fileStr = string.Empty;
            bool isBatch = false;
            bool uploaded = true;
            switch (cb_Type.Text)
            {
                case "收件扫描":
                    fileStr = "SJ";
                    break;
                case "发件扫描":
                    fileStr = "FJ";
                    break;
                case "到件扫描":
                    fileStr = "DJ";
                    break;
                case "派件扫描":
                    fileStr = "PJ";
                    break;
                case "问题件扫描":
                    fileStr = "YN";
                    break;
                case "留仓件扫描":
                    fileStr = "LC";
                    break;
                case "一票多件扫描":
                    fileStr = "YPDJ";
                    break;
                case "发件确认扫描":
                    fileStr = "FJQR";
                    break;
                case "到件确认扫描":
                    fileStr = "DJQR";
                    break;
                case "押车员上货":
                    fileStr = "FILEFJ1";
                    break;
                case "押车员下货":
                    fileStr = "FILEFJ2";
                    break;
                case "装袋扫描":
                    fileStr = "BAGIN";
                    break;
                case "拆袋扫描":
                    fileStr = "BAGOUT";
                    break;
                case "转单扫描":
                    fileStr = "REDOC";
                    break;
                case "单号签收":
                    fileStr = "POD";
                    break;
                case "收件入库":
                    fileStr = "PICKUP";
                    break;
                case "上传全部文件":
                    fileStr = "SJ,FJ,DJ,PJ,YN,LC,YPDJ,FJQR,DJQR,FILEFJ1,FILEFJ2,BAGIN,BAGOUT,REDOC,POD,PICKUP";
                    // The list holds the sixteen codes the form knows, and only files whose base
                    // name matches one of them are sent. Other files in the folder are ignored.
                    string[] filelist = fileStr.Split(',');
                    string[] filedirectory = System.IO.Directory.GetFiles(@"\Program Files\Data\");
                    for (int i = 0; i < filedirectory.Length; i++)
                    {
                        // Strips the folder and the extension, so "\Program Files\Data\BAGIN.TXT"
                        // becomes "BAGIN".
                        filedirectory[i] = Path.GetFileNameWithoutExtension(filedirectory[i]);
                    }
                    // Intersect keeps filelist's order, drops duplicates and compares
                    // case-sensitively. So BAGIN.TXT and BAGIN.BAK both reduce to BAGIN and give a
                    // single upload of BAGIN.TXT, while a file named bagin.txt gives none.
                    var v_filenames = filelist.Intersect(filedirectory).ToList();
                    progressBar1.Visible = true;
                    progressBar1.Minimum = 1;
                    // With three matching files, Maximum is 3 and Value steps 1, 2, 3, so the bar
                    // is full after the last upload.
                    progressBar1.Maximum = v_filenames.Count;
                    for (int i = 0; i < v_filenames.Count; i++)
                    {
                        // One failed file does not stop the others; the message after the batch
                        // tells whether every file went.
                        uploaded = appConfig.UploadFile(v_filenames[i] + ".TXT") && uploaded;
                        progressBar1.Value = i + 1;
                    }
                    // Marks the batch as done so the single-file upload further down is skipped.
                    isBatch = true;
                    break;
                default:
                    // Same batch as the 上传全部文件 case, taken for any text that matches no list
                    // entry.
                    fileStr = "SJ,FJ,DJ,PJ,YN,LC,YPDJ,FJQR,DJQR,FILEFJ1,FILEFJ2,BAGIN,BAGOUT,REDOC,POD,PICKUP";
                    string[] filelist1 = fileStr.Split(',');
                    string[] filedirectory1 = System.IO.Directory.GetFiles(@"\Program Files\Data\");
                    for (int i = 0; i < filedirectory1.Length; i++)
                    {
                        filedirectory1[i] = Path.GetFileNameWithoutExtension(filedirectory1[i]);
                    }
                    var v_filenames1 = filelist1.Intersect(filedirectory1).ToList();
                    progressBar1.Visible = true;
                    progressBar1.Minimum = 1;
                    progressBar1.Maximum = v_filenames1.Count;
                    for (int i = 0; i < v_filenames1.Count; i++)
                    {
                        uploaded = appConfig.UploadFile(v_filenames1[i] + ".TXT") && uploaded;
                        progressBar1.Value = i + 1;
                    }
                    isBatch = true;
                    break;
            }
            // A batch has already uploaded its files in the loop, so it only hides the bar and
            // reports the combined result once. A single type is uploaded here instead.
            if (isBatch)
            {
                progressBar1.Visible = false;
                MessageBox.Show(uploaded ? "上传成功!" : "上传失败!", "提示");
            }
            else
            {
                // Only the boolean returned by UploadFile for this one code decides which message
                // is shown.
                if (appConfig.UploadFile(fileStr + ".TXT"))
                {
                    MessageBox.Show("上传成功!", "提示");
                }
                else
                {
                    MessageBox.Show("上传失败!", "提示");
                }
            }
        }

        private void cb_Type_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Escape closes the form. Enter runs the query as if the query button had been
            // pressed.
            if (e.KeyChar == (char)Keys.Escape)
            {
                Close();
            }
            if (e.KeyChar == (char)Keys.Enter)
            {
                // Passes a null sender and null args, which bt_Select_Click never reads, so Enter
                // behaves exactly like the query button.
                this.bt_Select_Click(null,null);
            }
        }
    }
}
