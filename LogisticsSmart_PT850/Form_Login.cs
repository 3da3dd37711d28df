/*
 * Checks the typed user name and password against a comma-separated user file and, on success,
 * opens the main menu while this form stays hidden until the menu closes. The constructor
 * registers a hot key and a resume message with the device UI layer through a hidden message
 * window, and Closing releases them again. The login button and Enter in the password box both run
 * the same login path. The accepted name is kept in static fields so later forms can read it after
 * this form is hidden.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace LogisticsSmart_PT850
{
    /// <summary>
    /// 登录界面
    /// </summary>
    public partial class Form_Login : Form
    {
        private int vKey = 180;
        private int HotKeyId = 49153;

        /// <summary>
        /// Login name in upper case, set only after a successful login; it is static, so it is
        /// shared across the whole program rather than held by one form instance.
        /// </summary>
        public static string UserName;

        /// <summary>
        /// Login name trimmed but kept in the case it was typed; the YPDJ form pads it to 9
        /// characters in each record it writes.
        /// </summary>
        public static string UserId;

        private SysUI.ProcMessageWindow MsgWin;

        /// <summary>
        /// Message number registered for resume with MsgWin's window in the constructor.
        /// </summary>
        public const int WM_RESUME = 0x4010;

        public Form_Login()
        {
            InitializeComponent();
            MsgWin = new SysUI.ProcMessageWindow();
            // The same MsgWin handle and HotKeyId must be passed to the deregister call in
            // Closing.
            SysUI.D300SysUI_RegisterSwichSip(MsgWin.Hwnd, vKey, HotKeyId);
            SysUI.D300SysUI_SetResumeRegister(MsgWin.Hwnd, WM_RESUME);
        }

        private void Form_Login_Load(object sender, EventArgs e)
        {
            AppConfig app = new AppConfig();
            // The title is the second entry (index 1) of the application settings.
            lb_Title.Text = app.GetAppSettings()[1];   
        }

        private void bt_Login_Click(object sender, EventArgs e)
        {
            // An empty user name fails before the file is read. Example: with the line
            // "ADMIN,1234" in USER.TXT, typing "admin" and "1234" logs in, giving UserName "ADMIN"
            // and UserId "admin".
            if (!string.IsNullOrEmpty(tb_UserName.Text)
                && LoginSuccess())
            {
                UserName = tb_UserName.Text.ToUpper();
                UserId = tb_UserName.Text.Trim();
                Form_Main fm = new Form_Main();
                // Logging off closes the menu and brings this form back.
                fm.Closed += delegate { Show(); };
                fm.Show();
                // The form is hidden rather than closed, so it stays alive for the Closed handler
                // to show again; closing it here would also run Form_Login_Closing and release the
                // hot key.
                Hide();
            }
            else
            {
                MessageBox.Show("用户名或密码有误!", "错误");                
            }
        }

        /// <summary>
        /// Reads the user file line by line and returns true at the first line whose first two
        /// non-empty fields, trimmed, equal the typed user name and password after both are
        /// upper-cased and trimmed. A missing file, or no line that matches, gives false.
        /// </summary>
        private bool LoginSuccess()
        {
            string filename = "\\Program Files\\Data\\USER.TXT";
            List<string> list = new List<string>();
            if (File.Exists(filename))
            {
                // Encoding.Default reads the file in the device's current ANSI code page.
                using (StreamReader sr = new StreamReader(filename, Encoding.Default))
                {
                    String line = "";
                    while ((line = sr.ReadLine()) != null)
                    {
                        string[] userinfo = line.Split(',');
                        // Empty fields are dropped first, so "A,,B" reads as user A, password B, and a
                        // line without a password matches no login.
                        list = userinfo.Where(p => !string.IsNullOrEmpty(p)).ToList();
                        if (list != null && list.Count > 1)
                        {
                            if (list[0].Trim() == tb_UserName.Text.ToUpper().Trim())
                            {
                                if (list[1].Trim() == tb_Password.Text.ToUpper().Trim())
                                {
                                    return true;
                                }
                            }
                                
                        }                      
                    }
                }
            }
            return false;
        }

        private string GetUserIdByUserName()
        {
            string filename = "\\Program Files\\Data\\RY.TXT";
            List<string> list = new List<string>();
            if (File.Exists(filename))
            {
                using (StreamReader sr = new StreamReader(filename, Encoding.Default))
                {
                    String line = "";
                    while ((line = sr.ReadLine()) != null)
                    {
                        string[] userinfo = line.Split(',');
                        list = userinfo.Where(p => !string.IsNullOrEmpty(p)).ToList();
                        if (list != null && list.Count > 1)
                        {
                            if (list[1] == UserName)
                                return list[0];                            
                        }
                    }
                }
            }

            return string.Empty;
        }

        private void bt_Exit_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Escape closes the form, and Enter submits through the same path as the login button.
        /// </summary>
        private void tb_Password_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Escape)
            {
                Close();
            }
            if (e.KeyChar == '\r')
            {
                bt_Login_Click(null,null);
            }
        }

        private void Form_Login_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Runs on every close, whether it comes from the Exit button, from Escape or from the
            // window itself.
            SysUI.D300SysUI_CloseSound();
            SysUI.D300SysUI_DeRegisterSwitchSip(MsgWin.Hwnd, HotKeyId);
            // Stops the trigger-key thread, which would otherwise keep the process alive.
            Scanner1D.GetInstance(this).Dispose();
        }
    }
}
