using System;
using System.Text;
using ScannerKey;
using System.Windows.Forms;

namespace LogisticsSmart_PT850
{
    /// <summary>
    /// Wraps the engine for one form: registers a message window for its data messages, drives the
    /// laser from the trigger key and raises OnScanedEvent once per decoded barcode.
    /// </summary>
    public class Scanner1D
    {
        private ScannerMsg ScannerReader;
        private ScanKey scanKey;
        private Boolean disposed = false;

        private static bool _isscan = false;
        public delegate void ScannerEvent(ScannerMsg.BARCODE decodeMsg);

        private ScannerEvent scanedHandlers;

        /// <summary>
        /// Only the screen activated last listens, as each adds its handler on Activated: a form
        /// activated again by its own call and by its host gets each read once, and a closed
        /// screen whose Deactivate never came (Mono can skip it) gets none.
        /// </summary>
        public event ScannerEvent OnScanedEvent
        {
            add { scanedHandlers = value; }
            remove { scanedHandlers -= value; }
        }

        /// <summary>
        /// IsScan is set only when a listener exists, so a read with no subscribers leaves the flag
        /// unchanged. It is lowered once the listeners have run, so a read that saved nothing
        /// leaves no save pending for the next typed key.
        /// </summary>
        void OnScaned(ScannerMsg.BARCODE decodeMsg)
        {
            if (scanedHandlers != null)
            {
                IsScan = true;
                scanedHandlers(decodeMsg);
                IsScan = false;
            }
        }

        private static Scanner1D scanner1D = null;
        /// <summary>
        /// Only the form passed on the first call is used; later calls return the same instance
        /// whatever form they pass.
        /// </summary>
        public static Scanner1D GetInstance(System.Windows.Forms.Form form)
        {
            if (scanner1D == null)
            {
                scanner1D = new Scanner1D(form);
            }
            return scanner1D;
        }

        public Scanner1D(System.Windows.Forms.Form form)
        {
            ScannerReader = new ScannerMsg(form);
            // If registration fails, no trigger listener or data handler is wired, so the instance
            // exists but never scans or reports.
            if (ScannerMsg.SSI_Register(ScannerReader.Hwnd, ScannerMsg.WM_READMSG))
            {
                scanKey = new ScanKey();
                ScannerReader.OnScannerReader += new ScannerMsg.ScannerReader(ScanReader);
                scanKey.OnScannerDown += new ScanKey.ScannerKeyDown(scanKey_OnScannerDown);
                scanKey.OnScannerUp += new ScanKey.ScannerKeyUp(scanKey_OnScannerUp);
            }
        }

        public static bool IsScan
        {
            get { return _isscan; }
            set { _isscan = value; }
        }

        public void ScanReader(object sender, EventArgs e)
        {
            ScannerMsg.BARCODE decodeMsg = new ScannerMsg.BARCODE();
            if (ScannerMsg.SSI_GetData(ref decodeMsg))
            {
                // Acknowledges the read with a sound reminder; the engine expects this after each
                // data message or data may stall.
                ScannerMsg.SSI_ReadOK((uint)ScannerMsg.ScannerOK.SoundRemind);
                System.Text.StringBuilder codeName = new System.Text.StringBuilder();
                // Setting Length to 64 fills the builder so the native call has a 64-character
                // buffer to write into.
                codeName.Length = 64;
                ScannerMsg.SSI_GetBarcodeName(codeName, codeName.Length);
                // Clears every queued data message after this read, so reads that arrive before
                // the loop ends are discarded.
                while (ScannerMsg.SSI_IsDataReady())
                {
                    ScannerMsg.SSI_ResetData();
                }
                OnScaned(decodeMsg);
            }
        }

        public void scanKey_OnScannerDown(object sender, EventArgs e)
        {
            ScannerMsg.SSI_StartScan();
        }

        public void scanKey_OnScannerUp(object sender, EventArgs e)
        {
            ScannerMsg.SSI_StopScan();
        }

        /// <summary>
        /// With IsIgnoreEvent false, the laser is enabled only when someone subscribes to
        /// OnScanedEvent.
        /// </summary>
        public void EnableScanner(Boolean IsIgnoreEvent)
        {
            if (IsIgnoreEvent)
            {
                ScannerMsg.SSI_EnableScan();
                return;
            }
            if (scanedHandlers != null)
            {
                ScannerMsg.SSI_EnableScan();
            }
        }

        public void DisableScanner(Boolean IsIgnoreEvent)
        {
            // Scanning is stopped every time, even when the engine itself is left enabled.
            ScannerMsg.SSI_StopScan();
            if (IsIgnoreEvent)
            {
                ScannerMsg.SSI_DisableScan();
                return;
            }
            if (scanedHandlers != null)
            {
                ScannerMsg.SSI_DisableScan();
            }
        }

        #region 释放资源
        /// <summary>
        /// Unregistering and stopping the key listener happen only on explicit Dispose; the
        /// finalizer path only marks the object disposed.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    ScannerMsg.SSI_Unregister(ScannerReader.Hwnd, ScannerMsg.WM_READMSG);
                    if (scanKey != null)
                        scanKey.stopListen();
                }
            }
            disposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~Scanner1D()
        {
            Dispose(false);
        }
        #endregion
    }
}
