/*
 * Drives the login screen through Ui, which runs the program's forms on one message-loop thread,
 * from the device Ui.Reset writes, whose USER.TXT lists ADMIN with password 123 and whose title is
 * 测试站. Three tests set boxes and call handlers by name, and the last starts the program as its own
 * mono process and clicks it through X tools.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace LogisticsSmart_PT850.Tests
{
    public class LoginTests : Screens
    {
        [Fact]
        public void ALoginFromUserTxtOpensTheMenuUnderTheTitle()
        {
            // The test expects the lower-case name to match USER.TXT's ADMIN, and UserId to keep
            // the text as typed.
            Ui.LogIn("admin", "123");
            Assert.False(Ui.Run(() => Ui.Login.Visible));
            Assert.Equal("测试站", Ui.Run(() => Ui.Get<Label>(Ui.Login, "lb_Title").Text));
            Assert.Equal("admin", Form_Login.UserId);
        }

        [Fact]
        public void AWrongPasswordOrAnEmptyUserIsRefused()
        {
            // A user line with no comma or password, so an empty password for that user must be
            // refused as well.
            File.AppendAllText(Ui.Data + "USER.TXT", "NOPASSWORD\n");
            Form_Login login = Ui.ShowLogin();
            foreach (string[] typed in new[] { new[] { "ADMIN", "124" }, new[] { "", "" }, new[] { "nopassword", "" } })
            {
                Ui.Type(login, "tb_UserName", typed[0]);
                Ui.Type(login, "tb_Password", typed[1]);
                // Posted rather than called because the handler shows a modal error box, which
                // Ui.Answer then dismisses.
                Ui.Post(login, "bt_Login_Click");
                Assert.Equal("用户名或密码有误!", Ui.Answer());
            }
            Assert.Null(Application.OpenForms["Form_Main"]);
        }

        [Fact]
        public void LoggingOffReturnsToTheLoginScreen()
        {
            Form_Main menu = Ui.LogIn();
            Form_Login login = Ui.Login;
            Ui.Post(menu, "Exit_Click");
            // OK confirms the exit; Until then polls up to 200 times at 50 ms for the menu hidden
            // and the same login form shown again.
            Assert.Equal("你确定要退出系统吗?", Ui.Answer(DialogResult.OK));
            Ui.Until(() => Ui.Run(() => login.Visible && !menu.Visible), "the login screen");
        }

        /// <summary>The program as its user starts it, and 退出 clicked on its login screen.</summary>
        [Fact]
        public void LeavingFromTheLoginScreenEndsTheProcess()
        {
            // Ids of 登录 windows already open, subtracted below so that only the new process's
            // window is taken.
            string[] before = LoginWindows();
            ProcessStartInfo start = new ProcessStartInfo("mono", "LogisticsSmart_PT850.exe") { UseShellExecute = false, WorkingDirectory = Path.GetDirectoryName(typeof(Form_Login).Assembly.Location) };
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (Process program = Process.Start(start))
            {
                string window = null;
                Ui.Until(() => (window = LoginWindows().Except(before).FirstOrDefault()) != null, "the program's login window");
                // 退出[ESC], where Form_Login.Designer places it.
                Thread.Sleep(1000);
                Process.Start("xdotool", "mousemove --window " + window + " 180 203 click 1").WaitForExit();
                // Up to ten seconds for the program to end on its own; a survivor is killed before
                // the assertion so that no process outlives the test.
                bool ended = program.WaitForExit(10000);
                if (!ended)
                    program.Kill();
                Assert.True(ended, "the process lives on");
            }
        }

        static string[] LoginWindows()
        {
            // xwininfo lists every window with its hex id and quoted title; the regex keeps the id
            // of each window titled 登录.
            Process tree = Process.Start(new ProcessStartInfo("xwininfo", "-root -tree") { UseShellExecute = false, RedirectStandardOutput = true });
            string text = tree.StandardOutput.ReadToEnd();
            return Regex.Matches(text, "(0x[0-9a-f]+) \"登录\"").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
        }
    }
}
