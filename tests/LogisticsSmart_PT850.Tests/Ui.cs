using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;


namespace LogisticsSmart_PT850.Tests
{
    /// <summary>
    /// Runs the program's forms on one thread with a message loop, as Program.Main does, and plays
    /// the user, the device and the server around them.
    /// </summary>
    static class Ui
    {
        // The program's \Program Files\Data\ under MONO_IOMAP=all.
        public const string Data = "/Program Files/Data/";
        public static readonly string Device = Environment.GetEnvironmentVariable("PT850_DEVICE") ?? "/tmp/pt850-device";
        public static readonly string Served = Path.Combine(Path.GetTempPath(), "pt850-served");
        public static readonly string Uploads = Path.Combine(Path.GetTempPath(), "pt850-uploads");
        public static readonly string Port = FreePort();
        public static readonly string ClosedPort = FreePort();
        static Control marshal;
        static Form_Login login;

        static Ui()
        {
            // The thread may not touch this class's statics while they are being set up.
            ManualResetEvent ready = new ManualResetEvent(false);
            Control control = null;
            Thread ui = new Thread(() =>
            {
                control = new Control();
                control.CreateControl();
                ready.Set();
                Application.Run();
            });
            ui.IsBackground = true;
            ui.Start();
            ready.WaitOne();
            marshal = control;
            Directory.CreateDirectory(Served);
            File.WriteAllText(Path.Combine(Served, "user.txt"), "SERVER,456\n");
            File.WriteAllText(Path.Combine(Served, "ry.txt"), "009,赵六\n");
            File.WriteAllText(Path.Combine(Served, "zd.txt"), "900,深圳\n");
            Type server = Assembly.Load("UploadServer").GetType("UploadServer.Program");
            string[] args = { Port, Served, Uploads };
            Thread serve = new Thread(() => server.GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { args }));
            serve.IsBackground = true;
            serve.Start();
        }

        static string FreePort()
        {
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port.ToString();
        }

        /// <summary>A clean device: the record files gone, the lists and settings below.</summary>
        public static void Reset()
        {
            CloseAll();
            Directory.CreateDirectory(Data);
            Directory.CreateDirectory("/Program Files/LogisticsSmart_PT850");
            Directory.CreateDirectory(Device);
            foreach (string f in Directory.GetFiles(Data).Concat(Directory.GetFiles(Device)))
                File.Delete(f);
            File.WriteAllText(Data + "USER.TXT", "ADMIN,123\n");
            File.WriteAllText(Data + "RY.TXT", "001,张三\nADMIN,管理员\n");
            File.WriteAllText(Data + "ZD.TXT", "100,北京\n200,上海\n");
            AppConfig app = new AppConfig();
            app.SetServerAddress("127.0.0.1", Port, "upload/Upload.ashx");
            app.SetAppSettings("", "测试站", "False", "False");
            if (Directory.Exists(Uploads))
                Directory.Delete(Uploads, true);
            Directory.CreateDirectory(Uploads);
        }

        public static T Run<T>(Func<T> f)
        {
            return (T)marshal.Invoke(f);
        }

        public static void Run(Action a)
        {
            marshal.Invoke(a);
        }

        public static T Get<T>(object target, string field)
        {
            return (T)target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
        }

        static void Invoke(object target, string handler, object[] args)
        {
            MethodInfo m = target.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic);
            m.Invoke(target, args.Length > 0 ? args : new object[] { null, null });
        }

        /// <summary>Calls a handler on the UI thread and does not wait: it may open a dialog.</summary>
        public static void Post(object target, string handler, params object[] args)
        {
            marshal.BeginInvoke(new MethodInvoker(() => Invoke(target, handler, args)));
        }

        public static void Call(object target, string handler, params object[] args)
        {
            Run(() => Invoke(target, handler, args));
        }

        public static void Type(Form form, string box, string text)
        {
            Run(() => Get<Control>(form, box).Text = text);
        }

        /// <summary>A key typed into a box, through the box's KeyPress handler.</summary>
        public static void Key(Form form, string handler, string box, char key)
        {
            Post(form, handler, Run(() => Get<Control>(form, box)), new KeyPressEventArgs(key));
        }

        public static void Until(Func<bool> done, string what)
        {
            for (int i = 0; i < 200 && !done(); i++)
                Thread.Sleep(50);
            Assert.True(done(), "timed out: " + what);
        }

        static Form Top()
        {
            return Run(() => Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f != login));
        }

        public static Form WaitForm(string name, bool active = false)
        {
            Form form = null;
            Until(() => (form = Run(() => Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.Name == name && (!active || Form.ActiveForm == f)))) != null, name);
            return form;
        }

        /// <summary>Opens a screen the way a button of the menu or of another screen does.</summary>
        public static Form Open(Form from, string handler, string name)
        {
            Post(from, handler);
            return WaitForm(name, true);
        }

        /// <summary>A scan screen from its menu button, through its entry screen where it has one.</summary>
        public static Form OpenScreen(Form_Main menu, string button, string entry, string entryBox, string entryValue, string screen)
        {
            Form form = Open(menu, button, entry ?? screen);
            if (entry == null)
                return form;
            Type(form, entryBox, entryValue);
            return Open(form, "bt_Save_Click", screen);
        }

        /// <summary>设置 from the menu: the boxes given are typed, the two options set, then 保存.</summary>
        public static void Settings(Form_Main menu, bool countAdd, bool uploadDelete, params string[] boxes)
        {
            Form set = Open(menu, "bt_Set_Click", "Form_Set");
            foreach (string box in boxes)
                Type(set, box.Split('=')[0], box.Split('=')[1]);
            Run(() => Get<CheckBox>(set, "cb_CountAdd").Checked = countAdd);
            Run(() => Get<CheckBox>(set, "cb_UploadDelete").Checked = uploadDelete);
            Post(set, "bt_Save_Click");
            Assert.Equal("文件保存成功", Answer());
            CloseAll(menu);
        }

        /// <summary>The trigger pressed and released: lines 115 and 116 at 0, then at 1.</summary>
        public static void Trigger()
        {
            foreach (string level in new[] { "0", "1" })
            {
                File.WriteAllText(Path.Combine(Device, "gpio115"), level);
                File.WriteAllText(Path.Combine(Device, "gpio116"), level);
                Thread.Sleep(300);
            }
        }

        /// <summary>Waits for a message box, answers it and returns its text.</summary>
        public static string Answer(DialogResult answer = DialogResult.OK)
        {
            Form box = null;
            Until(() => (box = Top()) != null && box.GetType().Name == "MessageBoxForm", "a message box");
            string text = Run(() => (string)box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box));
            Run(() => box.DialogResult = answer);
            Until(() => !Run(() => box.Visible), "the message box to close");
            return text;
        }

        public static Form_Login Login
        {
            get { return login; }
        }

        public static Form_Login ShowLogin()
        {
            Run(() => (login = login ?? new Form_Login()).Show());
            return login;
        }

        public static Form_Main LogIn(string user = "ADMIN", string password = "123")
        {
            ShowLogin();
            Type(login, "tb_UserName", user);
            Type(login, "tb_Password", password);
            Key(login, "tb_Password_KeyPress", "tb_Password", '\r');
            return (Form_Main)WaitForm("Form_Main");
        }

        /// <summary>Closes every screen above keep, or all but the login, the top one first.</summary>
        public static void CloseAll(Form keep = null)
        {
            Form top;
            while ((top = Top()) != null && top != keep)
            {
                // As a person does: a screen is closed once it is in front, so that it lets the
                // scanner go on Deactivate. The window manager may leave it behind after a message
                // box, where a person would tap it.
                Until(() => Run(() => { if (Form.ActiveForm != top) top.Activate(); return Form.ActiveForm == top; }), top.Name + " in front");
                if (top is Form_Main)
                    Run(() => top.GetType().GetField("IsExit", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(top, true));
                Run(() => top.Close());
                Until(() => !Run(() => top.Visible), "closing " + top.Name);
                Run(() => top.Dispose());
            }
        }

        public static string[] Lines(string file)
        {
            return File.Exists(Data + file) ? File.ReadAllLines(Data + file) : new string[0];
        }

        [DllImport("libc")]
        static extern int dup(int fd);
        [DllImport("libc")]
        static extern int dup2(int fd, int fd2);

        /// <summary>
        /// What the device stand-ins printed to stderr while the action ran; the action is given
        /// what has been printed so far.
        /// </summary>
        public static string Stderr(Action<Func<string>> action)
        {
            string file = Path.GetTempFileName();
            int saved = dup(2);
            using (FileStream f = new FileStream(file, FileMode.Create))
            {
                dup2((int)f.SafeFileHandle.DangerousGetHandle(), 2);
                try
                {
                    action(() => File.ReadAllText(file));
                }
                finally
                {
                    dup2(saved, 2);
                }
            }
            return File.ReadAllText(file);
        }
    }

    /// <summary>
    /// All tests share the one program. At their end the login screen is left, as the program
    /// ends, so that the trigger-key thread stops.
    /// </summary>
    [CollectionDefinition("program")]
    public class Program : ICollectionFixture<Program>, IDisposable
    {
        public void Dispose()
        {
            Ui.CloseAll();
            Ui.Run(() => Ui.ShowLogin().Close());
        }
    }

    /// <summary>Each test starts on a clean device with the login screen up.</summary>
    [Collection("program")]
    public abstract class Screens
    {
        protected Screens()
        {
            Ui.Reset();
        }
    }
}
