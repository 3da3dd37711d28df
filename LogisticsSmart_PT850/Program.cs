/*
 * Runs the login form as the main form; closing it ends the application.
 */
using System;
using System.Windows.Forms;

namespace LogisticsSmart_PT850
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [MTAThread]
        static void Main()
        {
            Application.Run(new Form_Login());
        }
    }
}
