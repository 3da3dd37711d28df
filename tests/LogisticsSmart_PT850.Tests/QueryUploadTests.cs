/*
 * Tests the settings, query and upload screens opened from the menu, against the UploadServer that
 * Ui starts in-process, which serves files from Ui.Served and stores uploads in Ui.Uploads.
 * Records are written straight into /Program Files/Data/ before a screen opens, and the screen's
 * labels and grid and the files on both sides are then checked. Handlers that show a result box
 * are posted and answered with Ui.Answer, while those checked only by their effect are called and
 * awaited.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace LogisticsSmart_PT850.Tests
{
    public class QueryUploadTests : Screens
    {
        /// <summary>
        /// One record in the scan layout of fixed-width fields: 16 characters of type and code, a
        /// 14-digit time and two spaces, a 16-character waybill, 9 for the user and 5 for the
        /// count, 62 characters before the newline.
        /// </summary>
        const string Record = "01001           20260101120000  WB100           ADMIN    1    \n";

        [Fact]
        public void SettingsAreSavedAndShownAgain()
        {
            Form_Main menu = Ui.LogIn();
            // Ui.Settings types each box=value pair, sets 件数累加 and 上传删除 as given, saves, expects
            // 文件保存成功 and closes back to the menu.
            Ui.Settings(menu, true, true, "tb_IP=127.0.0.1", "tb_Port=8090", "tb_Service=svc/Up.ashx", "tb_Download=files/", "tb_Title=站点");
            // Opened again so that the values shown are the ones read back after saving, in the
            // order of the array below.
            Form set = Ui.Open(menu, "bt_Set_Click", "Form_Set");
            Assert.Equal(new object[] { "127.0.0.1", "8090", "svc/Up.ashx", "files/", "站点", true, true }, Ui.Run(() => new object[]
            {
                Ui.Get<TextBox>(set, "tb_IP").Text, Ui.Get<TextBox>(set, "tb_Port").Text, Ui.Get<TextBox>(set, "tb_Service").Text,
                Ui.Get<TextBox>(set, "tb_Download").Text, Ui.Get<TextBox>(set, "tb_Title").Text,
                Ui.Get<CheckBox>(set, "cb_CountAdd").Checked, Ui.Get<CheckBox>(set, "cb_UploadDelete").Checked
            }));
        }

        /// <summary>
        /// With no download path the files come from the service path's folder; the downloaded
        /// USER.TXT is the one the login reads.
        /// </summary>
        [Fact]
        public void DownloadedListsReplaceTheDevicesAndLetTheirUsersLogIn()
        {
            Form_Main menu = Ui.LogIn();
            Form set = Ui.Open(menu, "bt_Set_Click", "Form_Set");
            // Reset left the download path empty and the service path upload/Upload.ashx; only
            // RY.TXT is chosen, so ZD.TXT must keep Reset's list.
            Ui.Type(set, "cb_FileType", "RY.TXT");
            Ui.Post(set, "bt_Download_Click");
            Assert.Equal("下载成功!", Ui.Answer());
            Assert.Equal("009,赵六\n", File.ReadAllText(Ui.Data + "RY.TXT"));
            Assert.Equal("100,北京\n200,上海\n", File.ReadAllText(Ui.Data + "ZD.TXT"));

            Ui.Type(set, "cb_FileType", "下载全部");
            // Called rather than posted, so the files are read only after the handler has
            // returned.
            Ui.Call(set, "bt_Download_Click");
            Assert.Equal("900,深圳\n", File.ReadAllText(Ui.Data + "ZD.TXT"));
            // The downloaded USER.TXT holds SERVER,456 in place of ADMIN; LogIn waits for the menu
            // and asserts, so a refused login fails the test.
            Ui.CloseAll();
            Ui.LogIn("server", "456");
        }

        [Fact]
        public void AQueryCountsEveryRecordReadNotTheRowsOnTheScreen()
        {
            // Thirty identical records, so the label must count every record read and show 条数:30.
            File.WriteAllText(Ui.Data + "SJ.TXT", string.Concat(Enumerable.Repeat(Record, 30)));
            Form query = Ui.Open(Ui.LogIn(), "bt_Scan_RecordSelect_Click", "Form_Query");
            Ui.Type(query, "cb_Type", "收件扫描");
            Ui.Call(query, "bt_Select_Click");
            Assert.Equal("条数:30", Ui.Run(() => Ui.Get<Label>(query, "lb_Count").Text));
        }

        [Fact]
        public void AClickIntoTheEmptyGridBeforeTheFirstQueryLeavesTheScreenWorking()
        {
            File.WriteAllText(Ui.Data + "SJ.TXT", Record);
            Form query = Ui.Open(Ui.LogIn(), "bt_Scan_RecordSelect_Click", "Form_Query");
            // Focus moves into the grid while it still has no data and back to the type box,
            // before any query has run.
            Ui.Run(() => Ui.Get<DataGrid>(query, "dataGrid1").Focus());
            Ui.Run(() => Ui.Get<ComboBox>(query, "cb_Type").Focus());
            Ui.Type(query, "cb_Type", "收件扫描");
            Ui.Call(query, "bt_Select_Click");
            Assert.Equal("条数:1", Ui.Run(() => Ui.Get<Label>(query, "lb_Count").Text));
        }

        [Fact]
        public void UploadingATypeSendsItsFileAndDeletesItOnlyWith上传删除()
        {
            Form_Main menu = Ui.LogIn();
            foreach (bool delete in new[] { false, true })
            {
                // 件数累加 off and 上传删除 as in this pass: the file is kept on the first pass and
                // removed on the second.
                Ui.Settings(menu, false, delete);
                // Rewritten on each pass because the second pass expects the upload to delete it.
                File.WriteAllText(Ui.Data + "SJ.TXT", Record);
                Form query = Ui.Open(menu, "bt_Scan_RecordSelect_Click", "Form_Query");
                Ui.Type(query, "cb_Type", "收件扫描");
                Ui.Post(query, "bt_Upload_Click");
                Assert.Equal("上传成功!", Ui.Answer());
                // The server stores the upload under its own name in Ui.Uploads, which Reset
                // empties before each test.
                Assert.Equal(Record, File.ReadAllText(Path.Combine(Ui.Uploads, "SJ.TXT")));
                Assert.Equal(!delete, File.Exists(Ui.Data + "SJ.TXT"));
                Ui.CloseAll(menu);
            }
        }

        [Fact]
        public void UploadingAllSendsEveryRecordFileAndNoList()
        {
            File.WriteAllText(Ui.Data + "SJ.TXT", Record);
            File.WriteAllText(Ui.Data + "POD.TXT", "ADMIN    WB100           QS  20260101120000\n");
            Form query = Ui.Open(Ui.LogIn(), "bt_Scan_RecordSelect_Click", "Form_Query");
            // cb_Type is left as the screen opens it, and the test expects that to send every
            // record file.
            Ui.Post(query, "bt_Upload_Click");
            Assert.Equal("上传成功!", Ui.Answer());
            // Only the two record files arrive; USER.TXT, RY.TXT and ZD.TXT in the same folder are
            // not sent. The names are sorted so that order does not matter.
            Assert.Equal(new[] { "POD.TXT", "SJ.TXT" }, Directory.GetFiles(Ui.Uploads).Select(Path.GetFileName).OrderBy(f => f));
        }

        [Fact]
        public void AnUploadToNoServerFails()
        {
            Form_Main menu = Ui.LogIn();
            // FreePort bound this port and released it, so nothing listens there and each upload
            // below fails to connect.
            Ui.Settings(menu, false, true, "tb_Port=" + Ui.ClosedPort);
            File.WriteAllText(Ui.Data + "SJ.TXT", Record);
            Form query = Ui.Open(menu, "bt_Scan_RecordSelect_Click", "Form_Query");
            foreach (string type in new[] { "收件扫描", "上传全部文件" })
            {
                Ui.Type(query, "cb_Type", type);
                Ui.Post(query, "bt_Upload_Click");
                Assert.Equal("上传失败!", Ui.Answer());
            }
            // 上传删除 is on, yet a failed upload must leave SJ.TXT in place.
            Assert.True(File.Exists(Ui.Data + "SJ.TXT"));
        }
    }
}
