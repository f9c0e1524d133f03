using System;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Runtime.InteropServices;
using System.Threading;
using NLog;

namespace RalroVo
{
    static class Program
    {
        /// <summary>
        /// The named mutex is created already owned, so only the first process actually gets
        /// ownership; WaitOne in Main then tells the two cases apart.
        /// </summary>
        static Mutex mutex = new Mutex(true, "{F4BB7D9B-FA4B-412E-8699-FE416039AE48}");
        private static Logger logger = LogManager.GetCurrentClassLogger();

        internal class NativeMethods
        {
            public const int HWND_BROADCAST = 0xFFFF;
            /// <summary>
            /// RegisterWindowMessage returns the same id to every process that registers the same
            /// string, so the running instance can recognise this broadcast.
            /// </summary>
            public static readonly int WM_SHOWME = RegisterWindowMessage("WM_SHOWME");
            [DllImport("user32")]
            public static extern bool PostMessage(IntPtr hwnd, int msg, IntPtr wparam, IntPtr lparam);
            [DllImport("user32")]
            public static extern int RegisterWindowMessage(string message);
        }

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // if you are the first instance...
            if (mutex.WaitOne(TimeSpan.Zero, true))
            {
                //Log uncaught exceptions on the UI thread.
                Application.ThreadException += new ThreadExceptionEventHandler(Application_ThreadException);
                //Log uncaught exceptions on any other thread.
                AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);

                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new MainForm());
                // The mutex is released only after the main form closes, which lets a new instance
                // start afterward.
                mutex.ReleaseMutex();
            }
            else
            {
                // send our Win32 message to make the currently running instance
                // jump on top of all the other windows
                NativeMethods.PostMessage(
                    (IntPtr)NativeMethods.HWND_BROADCAST,
                    NativeMethods.WM_SHOWME,
                    IntPtr.Zero,
                    IntPtr.Zero);
            }
        }

        /// <summary>
        /// These handlers only log the exception, so the application's behaviour after the error is
        /// left unchanged.
        /// </summary>
        static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            logger.Error("Thread Unhandled exception " + e.Exception.ToString());
        }

        static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            logger.Error("Unhandled exception " + e.ExceptionObject.ToString());
        }
    }
}
