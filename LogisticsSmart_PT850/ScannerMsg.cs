/*
 * Receives scan notifications from the SSI2.dll barcode driver and declares the driver's exported
 * functions and data layouts for managed callers. The driver is given this window's Hwnd and
 * WM_READMSG through SSI_Register; afterwards it sends WM_READMSG to the window, and WndProc
 * raises OnScannerReader when WParam equals SM_DATAREADY. The subscriber, Scanner1D.ScanReader,
 * then pulls the read with SSI_GetData into a BARCODE, calls SSI_ReadOK, and loops SSI_IsDataReady
 * with SSI_ResetData to clear pending notifications. The structs and enums mirror native
 * definitions, so their field order, sizes and numbering have to stay in step with the DLL.
 */
using System;
using System.Text;

namespace LogisticsSmart_PT850
{
    /// <summary>
    /// Inherits a hidden message-only window from MessageWindow, which supplies the Hwnd the driver
    /// posts to; the static externs can be called without an instance, but no notification arrives
    /// until an instance exists and is registered.
    /// </summary>
    public class ScannerMsg : Microsoft.WindowsCE.Forms.MessageWindow
    {
        #region SSI Dll 引用
        /* ********************************************************** 
         * 函数功能：注册Scan.dll消息到接收窗口。必需先调用此函数。 
         * 参数说明1：hWnd，通常为接收窗口的句柄。 
         * 参数说明2：msgID，为消息ID，通常定义为WM_READMSG=0x400. 
         * 返回值：TRUE：成功，FLASE：失败。 
         * ********************************************************* */
        [System.Runtime.InteropServices.DllImport("SSI2.dll")]
        public static extern bool SSI_Register(IntPtr hWnd, uint msgID);
        /* ********************************************************* 
         * 函数功能：取消对Scan.dll消息的注册 
         * ********************************************************* */
        [System.Runtime.InteropServices.DllImport("SSI2.dll")]
        public static extern void SSI_Unregister(IntPtr hWnd, uint msgID);

        /* ******************************************************************** 
        * 函数功能：获取条码数据 
        * 参数说明：结构指针，指向用户提供的一个BARCODE结构  
        * 返回值：TRUE：Scan.dll将数据写到BARCODE；FALSE：没有新数据 
        * ****************************************************************** */
        [System.Runtime.InteropServices.DllImport("SSI2.dll")]
        public static extern bool SSI_GetData(ref BARCODE BarCode);
        /* ******************************************************* 
        * 函数功能：获取解码引擎类型描述SSI_GetBarcodeName(TCHAR *buffer,int len); 
        * 参数1：字符串指针 
        * 参数2：字符串长度（缓沖区的长度） 
        * ******************************************************* */
        [System.Runtime.InteropServices.DllImport("SSI2.dll")]
        public static extern bool SSI_GetBarcodeName(System.Text.StringBuilder buffer, int len);
        /* *********************************************************** 
        * 原型：SSI_ResetData();
        * 功能：当接收到数据时，会引发相应消息，用户可调用本函数
        * 复位消息，不影响数据。
        * *********************************************************** */
        [System.Runtime.InteropServices.DllImport("SSI2.dll")]
        public static extern void SSI_ResetData();
        /* *********************************************************** 
        * 原型：SSI_IsDataReady();
        * 功能：检测消息数据队列是否为空。用于循环处理多包数据；
        * 返回值：TRUE：队列满；FLASE：队列空。
        * *********************************************************** */
        [System.Runtime.InteropServices.DllImport("SSI2.dll")]
        public static extern bool SSI_IsDataReady();
        /* ************************************************************
         * 函数功能：处理数据消息后，调用此函数，否则可能会导致数据阻塞。 
         * 参数说明：提醒类型。(1)COMM_REMINDTYPE_SOUND(2)COMM_REMINDTYPE_VIBRATE */
        [System.Runtime.InteropServices.DllImport("SSI2.dll")]
        public static extern void SSI_ReadOK(uint type);
        /* *********************************************************** 
        * 原型：SSI_EnableScan();
        * 功能：开启激光扫描
        * *********************************************************** */
        [System.Runtime.InteropServices.DllImport("SSI2.dll")]
        public static extern bool SSI_EnableScan();
        /* *********************************************************** 
        * 原型：SSI_DisableScan();
        * 功能：关闭激光扫描
        * *********************************************************** */
        [System.Runtime.InteropServices.DllImport("SSI2.dll")]
        public static extern bool SSI_DisableScan();
        /* *********************************************************** 
        * 原型：SSI_StartScan();
        * 功能：开始激光扫描
        * *********************************************************** */
        [System.Runtime.InteropServices.DllImport("SSI2.dll")]
        public static extern bool SSI_StartScan();
        /* *********************************************************** 
        * 原型：SSI_StopScan();
        * 功能：停止激光扫描
        * *********************************************************** */
        [System.Runtime.InteropServices.DllImport("SSI2.dll")]
        public static extern bool SSI_StopScan();
        /* *********************************************************** 
        * 原型：SSI_SendCommandString(BYTE *code, int len);
        * 功能：发送指令
        * *********************************************************** */
        [System.Runtime.InteropServices.DllImport("SSI2.dll")]
        public static extern bool SSI_SendCommandString(byte[] command, int len);
        /* *********************************************************** 
         * 原型：SSI_GetParams(SCANNER_PARAMS *params);
         * 功能：获取扫描头参数
         * *********************************************************** */
        [System.Runtime.InteropServices.DllImport("SSI2.dll")]
        public static extern bool SSI_GetParams(ref SCANNER_PARAMS Params);
        /* *********************************************************** 
        * 原型：SSI_SetParams(SCANNER_PARAMS *params);
        * 功能：设置扫描头参数
        * *********************************************************** */
        [System.Runtime.InteropServices.DllImport("SSI2.dll")]
        public static extern bool SSI_SetParams(ref SCANNER_PARAMS Params);
        /* *********************************************************** 
        * 原型：SSI_GetFactoryDefault(SCANNER_PARAMS *params);
        * 功能：获取出厂参数
        * *********************************************************** */
        [System.Runtime.InteropServices.DllImport("SSI2.dll")]
        public static extern bool SSI_GetFactoryDefault(ref SCANNER_PARAMS Params);

        #endregion

        /// <summary>
        /// Equal to the Windows WM_USER base. The same value must be passed to SSI_Register and
        /// SSI_Unregister and tested in WndProc, otherwise registration succeeds but no message
        /// matches; as a positive constant it converts implicitly to the uint those calls take.
        /// </summary>
        public const Int32 WM_READMSG = 0x400;
        /// <summary>
        /// Filled by SSI_GetData through a ref parameter, so it is marshaled with the default
        /// sequential layout, and the order type, len, code must match the native struct.
        /// </summary>
        public struct BARCODE
        {
            /// <summary>
            /// Decoder symbology as a number; it lines up with BarcodeType when cast, e.g. 2 is
            /// BCT_CODE_128.
            /// </summary>
            public UInt32 type;
            /// <summary>
            /// Length the driver reports for the data placed in code.
            /// </summary>
            public UInt32 len;
            /// <summary>
            /// Inline buffer of 64 characters inside the struct, not a pointer; the managed string
            /// ends at the first null in that buffer, so data longer than the buffer cannot come
            /// through whole.
            /// </summary>
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 64)]
            public string code;
        }

        /// <summary>
        /// WParam values carried by WM_READMSG; only SM_DATAREADY is acted on, and any other value
        /// falls through to the base window procedure without raising the event.
        /// </summary>
        public enum ScannerMessage
        {
            SM_DATAREADY = 0x02
        }

        /// <summary>
        /// Values are implicit from 0 upward, each one more than the last, so inserting or moving a
        /// member shifts every later value and breaks the match with BARCODE.type and the numbered
        /// comments below.
        /// </summary>
        public enum BarcodeType : int
        {
            BCT_CODE_39 = 0,
            BCT_CODABAR,
            BCT_CODE_128,
            BCT_DISCRETE_2OF5,
            BCT_INTERLEAVED_2OF5,
            BCT_CODE_93,
            BCT_UPC_A,
            BCT_UPC_A_2SUPPS,
            BCT_UPC_A_5SUPPS,
            BCT_UPC_E0,
            BCT_UPC_E0_2SUPPS,
            BCT_UPC_E0_5SUPPS,
            BCT_EAN_8,
            BCT_EAN_13,
            BCT_EAN_13_2SUPPS,
            BCT_EAN_13_5SUPPS,
            BCT_MSI_PLESSEY,
            BCT_EAN_128,
            BCT_UPC_E1,
            BCT_UPC_E1_2SUPPS,
            BCT_UPC_E1_5SUPPS,
            /// <summary>
            /// From here the trailing comments record the implicit value, counted on from
            /// BCT_CODE_39 = 0.
            /// </summary>
            BCT_TRIOPTIC_CODE_39,//21
            BCT_BOOKLAND_EAN,//22
            BCT_COUPON_CODE,//23
            BCT_RSS_14,//24
            BCT_RSS_LIMITED,//25
            BCT_RSS_EXPANDED,//26
            BCT_CODE_11,//27
            BCT_CODE_32,//28
            BCT_CODE_39_FULLASCII,//29
            BCT_ISBT_128,//30
            /// <summary>
            /// Last member, value 31.
            /// </summary>
            BCT_UNIDENTIFY//31，未识别类型，此类型条码数据解出来是乱码
        }

        /// <summary>
        /// Prompt kinds for SSI_ReadOK, passed cast to uint; the values act as bits, so BothRemind
        /// 0x03 is SoundRemind 0x01 combined with QuiverRemind 0x02.
        /// </summary>
        public enum ScannerOK : int
        {
            SoundRemind = 0x01,
            QuiverRemind = 0x02,
            BothRemind = 0x03
        }

        /// <summary>
        /// Flat block of byte fields read and written whole by SSI_GetParams, SSI_SetParams and
        /// SSI_GetFactoryDefault. Each field is one byte, so no padding is inserted and the managed
        /// size equals the field count. Since SSI_SetParams takes the entire block, filling it
        /// first from SSI_GetParams or SSI_GetFactoryDefault keeps fields that are not edited from
        /// being sent as zero.
        /// </summary>
        public struct SCANNER_PARAMS
        {
            public byte BeeperVolume;
            public byte BeeperTone;
            public byte BeeperFrequencyAdjustment;
            public byte LaserOnTime;
            public byte AimDuration;
            public byte ScanAngle;
            public byte PowerMode;
            public byte TriggerMode;
            public byte TimeoutBetweenSameSymbol;
            public byte BeepAfterGoodDecode;
            public byte TransmitNoReadMessage;
            public byte ParameterScanning;
            public byte LinearCodeTypeSecurityLevels;
            public byte BidirectionalRedundancy;
            public byte UPC_A;
            public byte UPC_E;
            public byte UPC_E1;
            public byte EAN_8;
            public byte EAN_13;
            public byte Bookland_EAN;

            /// <summary>
            /// Field order is positional against the native layout; adding, removing or reordering
            /// a byte moves every later field to a different parameter.
            /// </summary>
            public byte Decode_UPC_EAN_Supplementals;
            public byte Decode_UPC_EAN_SupplementalRedundancy;
            public byte Transmit_UPC_A_CheckDigit;
            public byte Transmit_UPC_E_CheckDigit;
            public byte Transmit_UPC_E1_CheckDigit;
            public byte UPC_A_Preamble;
            public byte UPC_E_Preamble;
            public byte UPC_E1_Preamble;
            public byte Convert_UPC_E_to_A;
            public byte Convert_UPC_E1_to_A;
            public byte EAN_8_ZeroExtend;
            public byte Convert_EAN_8_to_EAN_13_Type;
            public byte UPC_EAN_SecurityLevel;
            public byte UCC_CouponExtendCode;

            public byte Code128;
            public byte UCC_EAN_128;
            public byte ISBT_128;
            public byte Code39;
            public byte TriopticCode39;
            public byte Covert_Code39_to_Code32;
            public byte Code32Prefix;
        	/// <summary>
        	/// Several settings take two bytes, the second with a _2 suffix; both belong to one
        	/// setting and stay adjacent.
        	/// </summary>
        	public byte SetLengthForCode39;
            public byte SetLengthForCode39_2;
        	public byte Code39CheckDigitVerification;
            public byte TransmitCode39CheckDigit;
            public byte Code39FullAsciiConversion;
            public byte Code93;
            public byte SetLengthForCode93;
            public byte SetLengthForCode93_2;
            public byte Code11;
            public byte SetLengthForCode11;
            public byte SetLengthForCode11_2;
            public byte Code11CheckDigitVerification;
            public byte TransmitCode11CheckDigit;
            public byte Interleaved_2_5;
            public byte SetLengthFor_I2_5;
            public byte SetLengthFor_I2_5_2;
        	public byte I2_5_CheckDigitVerification;
            public byte Transmit_I2_5_CheckDigit;
            public byte Convert_I2_5_to_EAN_13;
            public byte Descrete_2_5;
            public byte SetLengthFor_D2_5;
            public byte SetLengthFor_D2_5_2;
            public byte Chinese_2_5;
            public byte Codabar;
            public byte SetLengthsForCodabar;
            public byte SetLengthsForCodabar_2;
            public byte CISI_Editing;
            public byte NOTIS_Editing;
            public byte MSI;
            public byte SetLengthsForMSI;
            public byte SetLengthsForMSI_2;
            public byte MSICheckDigits;
            public byte TransmitMSICheckDigit;
            public byte MSICheckDigitAlgorithm;
            public byte RSS_14;
            public byte RSS_Limited;
            public byte RSS_Expanded;
            public byte Covert_RSS_to_UPC_EAN;
            public byte TransmitCodeIDCharacter;
            public byte Prefix;
            public byte Suffix1;
            public byte Suffix2;
            public byte ScanDataTransmissionFormat;
            public byte BaudRate;
            public byte Parity;
            public byte SoftwareHandshaking;
            public byte DecodeDataPacketFormat;
            public byte HostSerialResponseTimeout;
            public byte StopBitSelect;
            public byte InterCharacterDelay;
            public byte HostCharacterTimeout;
            public byte DecodeEvent;
            public byte BootupEvent;
            public byte ParameterEvent;
        }

        /// <summary>
        /// Backing multicast delegate for OnScannerReader; it stays null until the first subscriber
        /// is added.
        /// </summary>
        ScannerReader readerHandlers;
        System.Windows.Forms.Form msgform = null;

        /// <summary>
        /// Signature of the data-ready callback; the sender is this ScannerMsg and the EventArgs
        /// carries nothing, so the handler must fetch the data itself through SSI_GetData.
        /// </summary>
        public delegate void ScannerReader(object sender, EventArgs e);
        /// <summary>
        /// 扫描数据就绪事件。
        /// </summary>
        public event ScannerReader OnScannerReader
        {
            // Combines with +=, so each subscriber is called once per notification; Scanner1D's
            // own OnScanedEvent instead replaces its handler.
            add { readerHandlers += value; }
            // Removing a handler that was never added leaves the delegate unchanged; removing the
            // last one sets it back to null.
            remove { readerHandlers -= value; }
        }

        /// <summary>
        /// Building the object creates the window, so its Hwnd exists only after this constructor
        /// runs and SSI_Register has to come afterwards, as Scanner1D's constructor does.
        /// </summary>
        public ScannerMsg(System.Windows.Forms.Form msgform)
        { this.msgform = msgform; }

        /// <summary>
        /// 接收窗口过程
        /// </summary>
        protected override void WndProc(ref Microsoft.WindowsCE.Forms.Message msg)
        {
            // Messages other than WM_READMSG, which the window also gets, pass straight through to
            // the base.
            if (msg.Msg == WM_READMSG)
            {
                // WParam is compared as an IntPtr, so the enum value is cast to int first and then
                // boxed as IntPtr, e.g. SM_DATAREADY gives (IntPtr)2.
                if (msg.WParam == (IntPtr)(int)ScannerMessage.SM_DATAREADY)
                {
                    // Throws if no handler is attached, because readerHandlers is invoked without a null
                    // check; Scanner1D subscribes right after a successful SSI_Register.
                    readerHandlers(this, new EventArgs());
                }
            }
            // Runs for every message, matched or not, so the window's default processing is not
            // skipped after the event fires.
            base.WndProc(ref msg);
        }

    }
}
