/*
 * Watches two GPIO input pins, 115 and 116, and turns their levels into key-down and key-up
 * events. The constructor configures both pins as inputs and, only if both succeed, starts a
 * thread that polls them every 50 ms. A level of 0 on either pin that reads the same again 20 ms
 * later raises OnScannerDown once. When both pins are back at 1, OnScannerUp is raised once.
 * stopListen ends the loop.
 */
using System;

using System.Runtime.InteropServices;

namespace ScannerKey
{
    //<summary>
    // 加载GpioApi.dll动态库
    //</summary>
    public class ScanKey
    {
        [DllImport("GpioApi.dll", EntryPoint = "GpioSetInput")]
        public static extern bool GpioSetInput(int nGpio);

        [DllImport("GpioApi.dll", EntryPoint = "GpioGetLevel")]
        public static extern bool GpioGetLevel(int nGpio, ref int pLevel);


        // 输入设备按下的事件和委托
        public delegate void ScannerKeyUp(object sender, EventArgs e);
        /// <summary>
        /// Both events are raised on the polling thread, not on the thread that created this
        /// object.
        /// </summary>
        public event ScannerKeyUp OnScannerUp;
        public delegate void ScannerKeyDown(object sender, EventArgs e);
        public event ScannerKeyDown OnScannerDown;

        private System.Threading.ThreadStart scannerThreadDelegateListen = null;  // 启动线程
        private System.Threading.Thread scannerThreadListen = null;               // 启动线程
        /// <summary>
        /// Set by stopListen and checked by the loop at the start of each pass, so the loop can
        /// take up to about 50 ms to notice it.
        /// </summary>
        private bool isExit = false; //标记是否结束

        public ScanKey()
        {
            // Polling begins before the caller can subscribe, so a press in that gap raises events
            // with no handlers.
            startKeyListen();
        }

        private void startKeyListen()
        {
            bool condition1, condition2;
            condition1 = GpioSetInput(115);
            condition2 = GpioSetInput(116);
            // If either pin fails to configure, no thread is started and neither event ever fires,
            // with no error reported.
            if (condition1 && condition2) // default：连接的是115 （EBL）激光 116（CEN） 应该接 摄像头
            {
                scannerThreadDelegateListen = new System.Threading.ThreadStart(ListenScnKeyListen);
                scannerThreadListen = new System.Threading.Thread(scannerThreadDelegateListen);
                // The thread is not marked as background, so it keeps running until stopListen
                // stops it.
                scannerThreadListen.Start();
            }
        }


        private void ListenScnKeyListen()
        {
            // firstValue 第一次上升沿
            // i1 i2 分别对应的是 115 和 116 的值

            // 线程监听主代码 电平为 0 1 1 0 下降 1 1 高 表示按下了SCN
            bool firstValue = false; 
            while (true)
            {
                System.Threading.Thread.Sleep(50);  //避免100% cpu
                if (isExit)
                { // 结束线程
                    return;
                }
                
                int i1 = -1;
                int i2 = -1;
                bool r1, r2;
                r1 = GpioGetLevel(115, ref i1);
                r2 = GpioGetLevel(116, ref i2);
                

                if (r1 && r2) //读取电平状态成功
                { 
                    if (i1 == 0 || i2 == 0)           // 任一为 0 表示可能按下
                    {
                        System.Threading.Thread.Sleep(20); //稍微等待一下防止抖动
                        int i3 = -1;
                        int i4 = -1;
                        bool r3, r4;
                        r3 = GpioGetLevel(115, ref i3);
                        r4 = GpioGetLevel(116, ref i4);
                        if (r3 && r4) //读取电平状态成功
                        {
                            // Debounce check. A first read of 0,1 followed 20 ms later by 0,1
                            // raises down. A second read of 1,1 is ignored. firstValue keeps a
                            // held key from firing again.
                            if (i1 == i3 && i2 == i4 && !firstValue) //如果等待反后 依然是下降沿 则为按键按下
                            {
                                ScannerKeyDown downHandler = OnScannerDown;
                                if (downHandler != null)
                                {
                                    downHandler(this, new EventArgs());
                                }

                                firstValue = true;
                            }
                        }
                    }
                    // Uses the first read, so a release is reported only after a press has been
                    // recorded.
                    if (i1 == 1 && i2 == 1 && firstValue) // 正常初始为 1 1 
                    {
                        // 如果为 1 1 表示上升沿了
                        // 监听到上升沿后会连续三次进入又1 1，导致三次事件
                        // 因此加了firstValue

                        ScannerKeyUp upHandler = OnScannerUp;
                        if (upHandler != null)
                        {
                            upHandler(this, new EventArgs());
                        }

                        firstValue = false;
                    }

                }
            }
        }


        public void stopListen()
        {
            isExit = true;
            if (null != scannerThreadListen)
            {
                scannerThreadListen.Abort(); //关闭线程
            }
        }


    }
}
