/*
 * Declares native entry points in D300SysUI.dll and D300.dll for input methods, sound, key hooks,
 * hotkeys, power, resume, dialing, backlight, WiFi, Bluetooth, version and UUID. It also defines a
 * MessageWindow subclass. That window's WndProc sends WM_HOTKEY to ProcessHotKey, which steps a
 * static index to switch the soft input panel's method. The externs are static and stateless on
 * the managed side, so any state lives in the native libraries.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Microsoft.WindowsCE.Forms;

namespace LogisticsSmart_PT850
{
    internal class SysUI
    {
#region 参数消息类型定义

        /// <summary>
        /// This value lies above 0x0400, in the range Windows leaves for application-defined
        /// messages, so it is not a system message.
        /// </summary>
        public const int WM_RESUME = 0x4010; //wake up
        /// <summary>
        /// Standard Windows message number posted when a registered hotkey is pressed.
        /// </summary>
        public const int WM_HOTKEY = 0x0312; 

#endregion

        internal class ProcMessageWindow : MessageWindow
        {
            public ProcMessageWindow()
            {

            }

            /// <summary>
            /// WM_HOTKEY is handled by ProcessHotKey and WM_RESUME is matched but ignored; every
            /// message, handled or not, still passes to the base WndProc.
            /// </summary>
            protected override void WndProc(ref Microsoft.WindowsCE.Forms.Message msg)
            {
                switch (msg.Msg)
                {
                    case WM_HOTKEY:
                        // The bool returned by ProcessHotKey is discarded here.
                        ProcessHotKey(msg);
                        break;

                    case WM_RESUME:
                        break;

                }
                
                base.WndProc(ref msg);
            }
        }
        /// <summary>
        /// Static, so the input-method cycle is shared by every ProcProcessWindow instance and
        /// survives between hotkey presses.
        /// </summary>
        private static int index = 0;
        /// <summary>
        /// Three presses form one cycle: index 0 selects method 0 and moves to 3, index 3 selects
        /// method 3 and moves to -1, and index -1 selects nothing and returns to 0. The number
        /// input method is set first on every press. The result is true only when a select call ran
        /// and succeeded.
        /// </summary>
        private static bool ProcessHotKey(Microsoft.WindowsCE.Forms.Message msg)
        {
            bool bResult = false;

            SysUI.D300SysUI_SipSetNumberIM();

            if (index == 0)
            {

                bResult = SysUI.D300SysUI_SipSetCurrentIndexIM(index);
                index += 3;
            }
            else if (index == 3)
            {

                bResult = SysUI.D300SysUI_SipSetCurrentIndexIM(index);

                index = -1;
            }
            else if (index == -1)
            {

                // No method is selected on this press, and the result stays false.
                index = 0;
            }

            return bResult;
        }

        #region 系统信息
        [DllImport("D300SysUI.dll")]
        public static extern int D300SysUI_SipGetCurrentIM();

        [DllImport("D300SysUI.dll")]
        public static extern bool D300SysUI_SipSetCurrentIndexIM(int nIndexIM);

        [DllImport("D300SysUI.dll")]
        public static extern bool D300SysUI_SipSetCurrentNameIM(string szNameIM);

        [DllImport("D300SysUI.dll")]
        public static extern bool D300SysUI_SipSetNumberIM();

        [DllImport("D300SysUI.dll")]
        public static extern bool D300SysUI_SipHideIM();

        #endregion

        #region 声音设置
        [DllImport("D300SysUI.dll")]
        public static extern bool D300SysUI_PlaySound(string pszSound);

        [DllImport("D300SysUI.dll")]
        public static extern bool D300SysUI_CloseSound();

        [DllImport("D300SysUI.dll")]
        public static extern void D300SysUI_AddVolume();

        [DllImport("D300SysUI.dll")]
        public static extern void D300SysUI_SubVolume();
        #endregion

        #region 钩子设置
        [DllImport("D300SysUI.dll")]
        public static extern bool D300SysUI_Hook();
        

        [DllImport("D300SysUI.dll")]
        public static extern bool D300SysUI_DeHook();
        

        /// <summary>
        /// The value is marshalled as a 64-bit unsigned integer.
        /// </summary>
        [DllImport("D300SysUI.dll")]
        public static extern void D300SysUI_AddHookKeyValueToList(UInt64 nKeyValue);
        

        /// <summary>
        /// This call takes a 32-bit int.
        /// </summary>
        [DllImport("D300SysUI.dll")]
        public static extern void D300SysUI_RemoveHookKeyValueToList(int nKeyValue);
        #endregion

        #region 输入法切换
        /// <summary>
        /// The HotKeyId chosen here is the same id DeRegisterSwitchSip takes to undo the
        /// registration.
        /// </summary>
        [DllImport("D300SysUI.dll")]
        public static extern bool D300SysUI_RegisterSwichSip(IntPtr hwnd, int vKey, int HotKeyId);
       

        [DllImport("D300SysUI.dll")]
        public static extern bool D300SysUI_DeRegisterSwitchSip(IntPtr hwnd, int HotKeyId);
        #endregion

        #region 电源设置
        [DllImport("D300SysUI.dll")]
        public static extern bool D300SysUI_SetSystemPowerStateSuspend();

        [DllImport("D300SysUI.dll")]
        public static extern int D300SysUI_GetBatteryStatus();
        #endregion

        #region 唤醒设置
        [DllImport("D300SysUI.dll")]
        public static extern void D300SysUI_SetResumeRegister(IntPtr hResumeWnd, int msgID);
        #endregion

        #region 3G拨号
        [DllImport("D300.dll")]
        public static extern bool RasPPPDial(string pszUser, string pszPwd, string pszNumber);

        /// <summary>
        /// Passes the progress handle as a raw IntPtr, so IntPtr.Zero can be sent when there is
        /// none.
        /// </summary>
        [DllImport("D300.dll")]
        public static extern Int32 _32WAN_ConnectRAS(string pszConnectionName, string pszPIN, IntPtr hProgress, bool bReconnect);

        [DllImport("D300.dll")]
        public static extern Int32 _32WAN_DisConnectRAS();

        [DllImport("D300.dll")]
        public static extern bool _32WAN_IsRASConnected();

        [DllImport("D300.dll")]
        public static extern bool RasHangup();
        #endregion

        #region 背光设置
        [DllImport("D300SysUI.dll")]
        public static extern void D300SysUI_AddBacklight();

        [DllImport("D300SysUI.dll")]
        public static extern void D300SysUI_SubBacklight();
        #endregion

        #region WIFI
        [DllImport("D300SysUI.dll")]
        public static extern bool D300SysUI_ConnectWifi();

        [DllImport("D300SysUI.dll")]
        public static extern int D300SysUI_GetWifiStrength();

        [DllImport("D300SysUI.dll")]
        public static extern int D300SysUI_ConnectWifiByConfig(string strFileName);
        #endregion

        #region 蓝牙
        [DllImport("D300SysUI.dll")]
        public static extern bool D300SysUI_BtConnect(string szBtMAC, int baudrate);

        /// <summary>
        /// The char array is marshalled as a whole buffer, not as a string.
        /// </summary>
        [DllImport("D300SysUI.dll")]
        public static extern bool D300SysUI_ComBTSendStream(char[] szMessage);
        #endregion

        #region 发送二进制流
        /// <summary>
        /// With [In], the buffer is passed into native code and any changes are not copied back to
        /// the managed array; index and count select the slice to send.
        /// </summary>
        [DllImport("D300SysUI.dll")]
        public static extern bool D300SysUI_BTSendByte([In]byte[] buff, int index, int count);
        #endregion

        #region 获取固定程序版本
        [DllImport("D300SysUI.dll")]
        public static extern int D300SysUI_Version();
        #endregion
        #region UUID
        /// <summary>
        /// The caller allocates the byte array and passes its length in UUIDSize, so the native
        /// side fills the caller's buffer.
        /// </summary>
        [DllImport("D300SysUI.dll")]
        public static extern bool D300SysUI_GetUUID(byte[] strUUID, int UUIDSize);
        #endregion
    }
}
