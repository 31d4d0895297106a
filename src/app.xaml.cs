/*
 * Enforces a single running instance through a named system mutex and reports any unhandled
 * UI-thread exception before shutting down.
 */
using System;
using System.Windows.Threading;
using System.Windows;
using System.Threading;

namespace Heart2
{
    /// <summary>
    /// App.xaml の相互作用ロジック
    /// </summary>
    public partial class App : Application
    {

        /// <summary>
        /// Created unowned; ownership is only taken by the non-blocking WaitOne at startup.
        /// </summary>
        Mutex mutex = new Mutex(false, "heart");

        private void Application_Startup(object sender, StartupEventArgs e)
        {
            // A zero timeout tests the mutex without waiting; false means another process already
            // owns it.
            if (mutex.WaitOne(0, false) == false)
            {
                mutex.Close();
                // Clearing the field keeps Application_Exit from releasing a mutex this process
                // never acquired.
                mutex = null;
                this.Shutdown();
            }
        }

        private void Application_Exit(object sender, ExitEventArgs e)
        {
            if (mutex != null)
            {
                mutex.ReleaseMutex();
                mutex.Close();
            }
        }
        private void Application_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            string msg = "回復不可能なエラーが発生しました\n製造元に連絡ください。\n\n" + e.Exception.ToString();
            // Truncates to 1024 characters so a long stack trace still fits in the message box.
            if (msg.Length > 1024)
            {
                msg = msg.Substring(0, 1024);
            }
            MessageBox.Show(msg, "System", MessageBoxButton.OK, MessageBoxImage.Error);
            // Marks the exception handled so the dispatcher does not rethrow it, then shuts down.
            e.Handled = true;
            Shutdown();
        }

        public static int color_rangType { get; set; }
        public static int color_rang1 { get; set; }
        public static int color_rang2 { get; set; }

    }
}
