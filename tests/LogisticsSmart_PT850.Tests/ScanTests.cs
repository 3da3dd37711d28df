/*
 * Tests every scan job on the menu: its entry screen, the fixed-width record its save writes in
 * /Program Files/Data/, and the refusals of unknown codes, counts that are no number and repeated
 * waybills. Ui.OpenScreen posts the menu button, types the entry value and posts the entry
 * screen's save to reach the scan screen. Reads are made by writing a label file in Ui.Device and
 * toggling its gpio files through Ui.Trigger, and a hot key by writing its key file. What the
 * program prints to stderr is caught with Ui.Stderr. Each test starts from the lists Ui.Reset
 * writes.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xunit;

namespace LogisticsSmart_PT850.Tests
{
    public class ScanTests : Screens
    {
        /// <summary>
        /// Each job from its menu button: the entry screen where it has one, a count that is no
        /// number refused with nothing saved, a typed waybill saved on the scan screen in its
        /// file's layout at the time of saving, and the record read back by 查询 for its type.
        /// </summary>
        [Theory]
        [InlineData("bt_Scan_Receive_Click", "Form_Scan_SJ_Index", "cb_Code", "张", "Form_Scan_SJ_Main", "tb_Code=WB100", "SJ.TXT", @"^01001 {11}(?<t>\d{14})  WB100 {11}ADMIN {4}1 {4}$", "收件扫描")]
        [InlineData("bt_Scan_Outgoing_Click", "Form_Scan_FJ_Index", "cb_Code", "北京", "Form_Scan_FJ_Main", "tb_Code=WB100", "FJ.TXT", @"^02100 {11}(?<t>\d{14})  WB100 {11}ADMIN {4}1 {4}$", "发件扫描")]
        [InlineData("bt_Scan_Arrive_Click", "Form_Scan_DJ_Index", "cb_Code", "上海", "Form_Scan_DJ_Main", "tb_Code=WB100", "DJ.TXT", @"^03200 {11}(?<t>\d{14})  WB100 {11}ADMIN {4}1 {4}$", "到件扫描")]
        [InlineData("bt_Scan_Send_Click", "Form_Scan_PJ_Index", "cb_Code", "001", "Form_Scan_PJ_Main", "tb_Code=WB100", "PJ.TXT", @"^04001 {11}(?<t>\d{14})  WB100 {11}ADMIN {4}1 {4}$", "派件扫描")]
        [InlineData("bt_Scan_Puzzle_Click", null, null, null, "Form_Scan_WT_Main", "tb_Code=WB100", "YN.TXT", @"^07YN {12}(?<t>\d{14})  WB100 {11}ADMIN {4}1 {4}$", "问题件扫描")]
        [InlineData("bt_Scan_Stay_Click", null, null, null, "Form_Scan_LC_Main", "tb_Code=WB100|tb_Count=3", "LC.TXT", @"^08LC {12}(?<t>\d{14})  WB100 {11}ADMIN {4}3 {4}$", "留仓件扫描")]
        [InlineData("bt_Scan_Outgoing_Sure_Click", "Form_Scan_FQ_Index", "cb_Code", "100", "Form_Scan_FQ_Main", "tb_Code=WB100", "FJQR.TXT", @"^12100 {11}(?<t>\d{14})  WB100 {11}ADMIN {4}1 {4}$", "发件确认扫描")]
        [InlineData("bt_Scan_Arrive_Sure_Click", "Form_Scan_DQ_Index", "cb_Code", "上海", "Form_Scan_DQ_Main", "tb_Code=WB100", "DJQR.TXT", @"^11200 {11}(?<t>\d{14})  WB100 {11}ADMIN {4}1 {4}$", "到件确认扫描")]
        [InlineData("bt_Scan_Sign_Click", null, null, null, "Form_Scan_QS_Main", "tb_Status=QS|tb_Code=WB100", "POD.TXT", @"^ADMIN {4}WB100 {11}QS  (?<t>\d{14})$", "单号签收")]
        [InlineData("bt_Scan_Multiple_Click", "Form_Scan_YPDJ_Index", "tb_Code", "P100", "Form_Scan_YPDJ_Main", "tb_Code=WB100", "YPDJ.TXT", @"^10P100 {10}(?<t>\d{14})  WB100 {11}ADMIN {4}1 {4}$", "一票多件扫描")]
        [InlineData("bt_Scan_Load_Click", "Form_Scan_YCSH_Index", "cb_Code", "100", "Form_Scan_YCSH_Main", "tb_Code=WB100", "FILEFJ1.TXT", @"^13100 {11}(?<t>\d{14})  WB100 {11}ADMIN {4}1 {4}$", "押车员上货")]
        [InlineData("bt_Scan_Unload_Click", "Form_Scan_YCXH_Index", "cb_Code", "200", "Form_Scan_YCXH_Main", "tb_Code=WB100", "FILEFJ2.TXT", @"^13200 {11}(?<t>\d{14})  WB100 {11}ADMIN {4}1 {4}$", "押车员下货")]
        [InlineData("bt_Scan_Bag_Click", "Form_Scan_ZD_Index", "tb_Code", "B100", "Form_Scan_ZD_Main", "tb_Code=WB100", "BAGIN.TXT", @"^05B100 {10}(?<t>\d{14})  WB100 {11}ADMIN {4}1 {4}$", "装袋扫描")]
        [InlineData("bt_Scan_Unbag_Click", "Form_Scan_CD_Index", "tb_Code", "B100", "Form_Scan_CD_Main", "tb_Code=WB100", "BAGOUT.TXT", @"^06B100 {10}(?<t>\d{14})  WB100 {11}ADMIN {4}1 {4}$", "拆袋扫描")]
        [InlineData("bt_Scan_Transfer_Click", null, null, null, "Form_Scan_ZHD_Main", "tb_ComeCode=WB100|tb_GoCode=WB200", "REDOC.TXT", @"^15WB100 {20}WB200 {20}(?<t>\d{14})ADMIN {4}$", "转单扫描")]
        [InlineData("bt_Scan_Storage_Click", null, null, null, "Form_Scan_SJRK_Main", "tb_PointCode=900|tb_Code=WB100", "PICKUP.TXT", @"^16ADMIN {9}WB100 {11}1 {22}900 {7}(?<t>\d{14})ADMIN {4}$", "收件入库")]
        public void EachScreenOfTheMenuSavesATypedWaybill(string button, string entry, string entryBox, string entryValue, string screen, string typed, string file, string layout, string type)
        {
            // Worked example from the first row: 张 typed on 收件's entry screen picks courier 001
            // from RY.TXT, so the record is 01 and 001 padded to 16, the time and two spaces,
            // WB100 padded to 16, ADMIN to 9 and the count 1 to 5. Stations work alike, with 北京
            // giving 100 and 上海 200.
            Form_Main menu = Ui.LogIn();
            Form form = Ui.OpenScreen(menu, button, entry, entryBox, entryValue, screen);
            // The 签收, 转单 and 收件入库 screens are left out of the refused-count step.
            if (!new[] { "POD.TXT", "REDOC.TXT", "PICKUP.TXT" }.Contains(file))
            {
                Ui.Type(form, "tb_Code", "WB0");
                // A count of x is no number; the save must be refused with a box and must write
                // nothing.
                Ui.Type(form, "tb_Count", "x");
                Ui.Post(form, "bt_Save_Click");
                // Only the box's presence matters here; its text is not checked before it is
                // dismissed.
                Ui.Answer();
                Assert.Empty(Ui.Lines(file));
            }
            // Each box=value pair is typed in order; for example, tb_Code=WB100|tb_Count=3 types
            // WB100, then 3.
            foreach (string box in typed.Split('|'))
                Ui.Type(form, box.Split('=')[0], box.Split('=')[1]);
            // Call waits for the save to finish, so the file is read after it.
            Ui.Call(form, "bt_Save_Click");
            string record = Assert.Single(Ui.Lines(file));
            Assert.Matches(layout, record);
            // The t group is the 14-digit time, which must fall within the two minutes before now,
            // so it is the local time of saving.
            Assert.InRange(DateTime.ParseExact(Regex.Match(record, layout).Groups["t"].Value, "yyyyMMddHHmmss", null), DateTime.Now.AddMinutes(-2), DateTime.Now);

            // Closes the scan and entry screens back to the menu before 查询 is opened.
            Ui.CloseAll(menu);
            Form query = Ui.Open(menu, "bt_Scan_RecordSelect_Click", "Form_Query");
            Ui.Type(query, "cb_Type", type);
            Ui.Call(query, "bt_Select_Click");
            DataTable rows = Ui.Run(() => (DataTable)Ui.Get<DataGrid>(query, "dataGrid1").DataSource);
            // The waybill's column depends on the type: 0 for 转单, 1 for 单号签收 and 收件入库, and 2 for
            // every other type.
            Assert.Equal("WB100", Assert.Single(rows.Select()).ItemArray[type == "转单扫描" ? 0 : type == "单号签收" || type == "收件入库" ? 1 : 2]);
            Assert.Equal("条数:1", Ui.Run(() => Ui.Get<Label>(query, "lb_Count").Text));
        }
    
        [Fact]
        public void AnEntryScreenRefusesACourierOrStationNotInItsList()
        {
            Form_Main menu = Ui.LogIn();
            // 派件 checks its courier against RY.TXT and 到件确认 checks its station against ZD.TXT,
            // each with its own message.
            foreach (string[] entry in new[] { new[] { "bt_Scan_Send_Click", "Form_Scan_PJ_Index", "该业务员不存在!" }, new[] { "bt_Scan_Arrive_Sure_Click", "Form_Scan_DQ_Index", "该网点不存在!" } })
            {
                Form form = Ui.Open(menu, entry[0], entry[1]);
                // 999 is in neither list, and an empty box must be refused in the same way.
                foreach (string typed in new[] { "999", "" })
                {
                    Ui.Type(form, "cb_Code", typed);
                    Ui.Post(form, "bt_Save_Click");
                    Assert.Equal(entry[2], Ui.Answer());
                }
                Ui.CloseAll(menu);
            }
        }

        /// <summary>A station's number is its own, though a name listed before it holds the same digits.</summary>
        [Fact]
        public void AnEntryScreenTakesTheStationWhoseNumberIsTyped()
        {
            // Station 100 is listed first, and its name contains 200; typing 200 must still pick
            // station 200, so the record starts 12200.
            File.WriteAllText(Ui.Data + "ZD.TXT", "100,A站200\n200,B站\n");
            Form fq = Ui.OpenScreen(Ui.LogIn(), "bt_Scan_Outgoing_Sure_Click", "Form_Scan_FQ_Index", "cb_Code", "200", "Form_Scan_FQ_Main");
            Ui.Type(fq, "tb_Code", "WB100");
            Ui.Call(fq, "bt_Save_Click");
            Assert.StartsWith("12200 ", Assert.Single(Ui.Lines("FJQR.TXT")));
        }

        /// <summary>装袋, 拆袋 and 一票多件 open no scan screen for an empty bag or master code.</summary>
        [Fact]
        public void AnEmptyBagOrMasterCodeOpensNoScanScreen()
        {
            Form_Main menu = Ui.LogIn();
            foreach (string[] entry in new[] { new[] { "bt_Scan_Bag_Click", "Form_Scan_ZD_Index" }, new[] { "bt_Scan_Unbag_Click", "Form_Scan_CD_Index" }, new[] { "bt_Scan_Multiple_Click", "Form_Scan_YPDJ_Index" } })
            {
                Form form = Ui.Open(menu, entry[0], entry[1]);
                // Enter on each entry screen's tb_Code while the box is still empty.
                Ui.Key(form, "tb_Code_KeyPress", "tb_Code", '\r');
                // The entry screen must stay the last open form, with no scan screen opened above
                // it.
                Assert.Equal(form, Ui.Run(() => Application.OpenForms.Cast<Form>().Last()));
                Ui.CloseAll(menu);
            }
        }

        [Fact]
        public void ARepeatedWaybillIsRefusedWithTheErrorSoundUnless件数累加IsOn()
        {
            Form_Main menu = Ui.LogIn();
            Form sj = Ui.OpenScreen(menu, "bt_Scan_Receive_Click", "Form_Scan_SJ_Index", "cb_Code", "001", "Form_Scan_SJ_Main");
            Ui.Type(sj, "tb_Code", "WB100");
            Ui.Call(sj, "bt_Save_Click");
            Ui.Type(sj, "tb_Code", "WB100");
            // Stderr points descriptor 2 at a temp file while the repeated save runs, and the
            // program prints the sound it plays there.
            string printed = Ui.Stderr(_ => Ui.Call(sj, "bt_Save_Click"));
            Assert.Contains(@"play sound \Program Files\LogisticsSmart_PT850\ScanError.wav", printed);
            // The first WB100 was saved, and the repeat added nothing.
            Assert.Single(Ui.Lines("SJ.TXT"));

            Ui.CloseAll(menu);
            // 件数累加 on and 上传删除 off; SJ.TXT keeps its first record after the screens close.
            Ui.Settings(menu, true, false);
            sj = Ui.OpenScreen(menu, "bt_Scan_Receive_Click", "Form_Scan_SJ_Index", "cb_Code", "001", "Form_Scan_SJ_Main");
            Ui.Type(sj, "tb_Code", "WB100");
            Ui.Call(sj, "bt_Save_Click");
            // With 件数累加 on, the repeat becomes a second record, and the screen's counter reads 2.
            Assert.Equal(2, Ui.Lines("SJ.TXT").Length);
            Assert.Equal("已采集：2", Ui.Run(() => Ui.Get<Label>(sj, "lb_Sum").Text));
        }

        /// <summary>On a device whose settings were never saved, 件数累加 is off.</summary>
        [Fact]
        public void ARepeatedWaybillOnAFreshSettingsFileIsRefused()
        {
            // With the settings file gone, the test expects the program's defaults to leave 件数累加
            // off.
            File.Delete("/Program Files/LogisticsSmart_PT850/AppConfig.xml");
            Form wt = Ui.Open(Ui.LogIn(), "bt_Scan_Puzzle_Click", "Form_Scan_WT_Main");
            foreach (string waybill in new[] { "WB100", "WB100" })
            {
                Ui.Type(wt, "tb_Code", waybill);
                Ui.Call(wt, "bt_Save_Click");
            }
            Assert.Single(Ui.Lines("YN.TXT"));
            // The refused repeat leaves the scan screen open.
            Assert.True(Ui.Run(() => wt.Visible));
        }

        /// <summary>PICKUP.TXT holds the waybill at 16, where the scan screens' layout has the date.</summary>
        [Fact]
        public void 收件入库TellsARepeatByItsWaybill()
        {
            Form rk = Ui.Open(Ui.LogIn(), "bt_Scan_Storage_Click", "Form_Scan_SJRK_Main");
            foreach (string waybill in new[] { "WB100", "WB200", "WB100" })
            {
                Ui.Type(rk, "tb_Code", waybill);
                Ui.Call(rk, "bt_Save_Click");
            }
            // Substring(16,16) is the waybill field: 16ADMIN padded to 16, then WB100 padded to
            // 16. The second WB100 is refused, which leaves two lines.
            Assert.Equal(new[] { "WB100", "WB200" }, Ui.Lines("PICKUP.TXT").Select(l => l.Substring(16, 16).Trim()));
        }

        /// <summary>After a save the next label read is the next parcel's waybill.</summary>
        [Fact]
        public void 收件入库SavesTheWaybillsReadOneAfterAnother()
        {
            Ui.Open(Ui.LogIn(), "bt_Scan_Storage_Click", "Form_Scan_SJRK_Main");
            Read("WB100");
            // Each record must be written before the next label is read, as parcels arrive one
            // after another.
            Ui.Until(() => Ui.Lines("PICKUP.TXT").Length == 1, "the first parcel read");
            Read("WB200");
            Ui.Until(() => Ui.Lines("PICKUP.TXT").Length == 2, "the second parcel read");
        }

        /// <summary>
        /// A waybill typed key by key is one record, saved on Enter, after an action that saved
        /// nothing: Enter in 查询/上传, a read on an entry screen, Enter on an empty box.
        /// </summary>
        [Fact]
        public void AWaybillTypedAfterAnActionThatSavedNothingIsOneRecord()
        {
            Form_Main menu = Ui.LogIn();
            Form query = Ui.Open(menu, "bt_Scan_RecordSelect_Click", "Form_Query");
            // Enter and then Esc in the query screen's type box, neither of which saves anything.
            Ui.Call(query, "cb_Type_KeyPress", null, new KeyPressEventArgs('\r'));
            Ui.Call(query, "cb_Type_KeyPress", null, new KeyPressEventArgs((char)27));
            Form wt = Ui.Open(menu, "bt_Scan_Puzzle_Click", "Form_Scan_WT_Main");
            TypeAndEnter(wt, "YX-1");
            // Esc through the count box's KeyPress after YX-1 has been saved.
            Ui.Call(wt, "tb_Count_KeyPress", null, new KeyPressEventArgs((char)27));

            Form index = Ui.Open(menu, "bt_Scan_Receive_Click", "Form_Scan_SJ_Index");
            // The label file holds what the next trigger reads; here it is a courier number for
            // the entry screen in front.
            File.WriteAllText(Path.Combine(Ui.Device, "label"), "001\n");
            Ui.Trigger();
            Ui.Until(() => Ui.Run(() => Ui.Get<ComboBox>(index, "cb_Code").Text) == "001", "the courier read");
            Form sj = Ui.Open(index, "bt_Save_Click", "Form_Scan_SJ_Main");
            TypeAndEnter(sj, "SF90001");
            // Enter on an empty box between the two waybills.
            TypeAndEnter(sj, "");
            TypeAndEnter(sj, "SF90002");
            // Offset 32, 16 characters wide, is the waybill field; each waybill typed key by key
            // must give one record, not one per prefix.
            Assert.Equal(new[] { "YX-1" }, Ui.Lines("YN.TXT").Select(l => l.Substring(32, 16).Trim()));
            Assert.Equal(new[] { "SF90001", "SF90002" }, Ui.Lines("SJ.TXT").Select(l => l.Substring(32, 16).Trim()));
        }

        /// <summary>
        /// For SF90001 the box holds S, SF, SF9 and so on up to the whole waybill, then Enter goes
        /// through tb_Count_KeyPress with no sender. An empty waybill types nothing and sends only
        /// Enter.
        /// </summary>
        static void TypeAndEnter(Form form, string waybill)
        {
            for (int i = 1; i <= waybill.Length; i++)
                Ui.Type(form, "tb_Code", waybill.Substring(0, i));
            Ui.Call(form, "tb_Count_KeyPress", null, new KeyPressEventArgs('\r'));
        }

        /// <summary>The label in front of the laser, read with the trigger on the screen in front.</summary>
        [Fact]
        public void ALabelReadWithTheTriggerIsSaved()
        {
            Form_Main menu = Ui.LogIn();
            Ui.OpenScreen(menu, "bt_Scan_Receive_Click", "Form_Scan_SJ_Index", "cb_Code", "001", "Form_Scan_SJ_Main");
            // Waits until the scan screen is the active form, because the read goes to the screen
            // in front.
            Ui.WaitForm("Form_Scan_SJ_Main", true);
            File.WriteAllText(Path.Combine(Ui.Device, "label"), "WB-TRIGGER\n");
            Ui.Trigger();
            Ui.Until(() => Ui.Lines("SJ.TXT").Length == 1, "the record read");
            // WB-TRIGGER is 10 characters, padded with 6 spaces to fill the 16-character field.
            Assert.Matches(@"^01001 {11}\d{14}  WB-TRIGGER {6}ADMIN {4}1 {4}$", Ui.Lines("SJ.TXT")[0]);
        }

        /// <summary>
        /// Back from its scan screen, 收件's entry screen still holds its courier and takes the
        /// next one read by the trigger.
        /// </summary>
        [Fact]
        public void AnEntryScreenReadsAgainAfterItsScanScreenCloses()
        {
            Form_Main menu = Ui.LogIn();
            Form index = Ui.Open(menu, "bt_Scan_Receive_Click", "Form_Scan_SJ_Index");
            Func<string> courier = () => Ui.Run(() => Ui.Get<ComboBox>(index, "cb_Code").Text);
            Read("001");
            Ui.Until(() => courier() == "001", "the courier read");
            Ui.Open(index, "bt_Save_Click", "Form_Scan_SJ_Main");
            // The courier the entry screen shows while its scan screen is in front.
            string chosen = courier();
            // S1 is read on the scan screen and must become its record, not the entry screen's
            // courier.
            Read("S1");
            Ui.Until(() => Ui.Lines("SJ.TXT").Length == 1, "the parcel read");
            Ui.CloseAll(index);
            // Closing the scan screen leaves the entry screen's courier as it was.
            Assert.Equal(chosen, courier());
            // The entry screen, now in front again, takes the next read.
            Read("ADMIN");
            Ui.Until(() => courier() == "ADMIN", "the second courier read");
        }

        /// <summary>A station number read by the trigger on 发件's entry screen is the one scanned for.</summary>
        [Fact]
        public void 发件TakesAStationReadByTheTrigger()
        {
            Form_Main menu = Ui.LogIn();
            Form index = Ui.Open(menu, "bt_Scan_Outgoing_Click", "Form_Scan_FJ_Index");
            Read("200");
            Ui.Until(() => Ui.Run(() => Ui.Get<ComboBox>(index, "cb_Code").Text) == "200", "the station read");
            Form fj = Ui.Open(index, "bt_Save_Click", "Form_Scan_FJ_Main");
            Ui.Type(fj, "tb_Code", "F1");
            Ui.Call(fj, "bt_Save_Click");
            // Station 200, taken from the trigger, fills the code field of the 02 record.
            Assert.StartsWith("02200 ", Assert.Single(Ui.Lines("FJ.TXT")));
        }

        static void Read(string label)
        {
            // The label is written before Trigger sets gpio115 and gpio116 to 0 and then to 1,
            // waiting 300 ms after each level.
            File.WriteAllText(Path.Combine(Ui.Device, "label"), label + "\n");
            Ui.Trigger();
        }

        [Fact]
        public void TheHotKeyCyclesTheInputMethod()
        {
            Ui.ShowLogin();
            string key = Path.Combine(Ui.Device, "key");
            // Takes the text after each input method line printed so far, in order.
            Func<string, string[]> chosen = printed => Regex.Matches(printed, "input method (.+)").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
            string[] asked = chosen(Ui.Stderr(printed =>
            {
                // After each write of 180 to the key file, waits until the lines total 2, then 4,
                // then 5: two for the first press, two for the second and one for the third.
                foreach (int count in new[] { 2, 4, 5 })
                {
                    File.WriteAllText(key, "180");
                    Ui.Until(() => chosen(printed()).Length == count, "press " + count + " after " + printed());
                }
            }));
            // The expected sequence pairs number with index 0, then number with index 3, then
            // number alone.
            Assert.Equal(new[] { "number", "index 0", "number", "index 3", "number" }, asked);
        }
    }
}
