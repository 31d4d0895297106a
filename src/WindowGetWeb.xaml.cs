/*
 * Downloads a remote information text file when the window loads, checks it, and exposes its lines
 * and derived messages to the caller, retrying or falling back when something fails. Loading
 * clicks button10, which downloads asynchronously into WebInfo1.txt. On success the completion
 * handler clicks button11, which checks the file's date, line count and first line, then promotes
 * it to WebInfo.txt. Every failure sets errLevel, shows a message and goes through Selector, which
 * restores the minimized window and may click button1 to start another attempt. Button_Click_2
 * instead cancels any download and reads the previously saved WebInfo.txt.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Net;
using System.Reflection;
using System.Collections;
using System.Text;

namespace Heart2
{
    /// <summary>
    /// WindowGetWeb.xaml の相互作用ロジック
    /// </summary>
    public partial class WindowGetWeb : System.Windows.Window
    {
        public double programVer;
        /// <summary>
        /// Fallback content in the layout the parser expects: index 0 passes the "Heart" check and
        /// index 2 parses as a version. It replaces WebTxData whenever a downloaded or saved file
        /// is rejected.
        /// </summary>
        string[] WebTxDataBK = new string[6];
        /// <summary>
        /// Last accepted file; button11's handler replaces it with the fresh download, and
        /// Button_Click_2 reads it.
        /// </summary>
        string txtFileName0;
        /// <summary>
        /// Download target; it is only promoted to txtFileName0 after it passes every check.
        /// </summary>
        string txtFileName1;
        /// <summary>
        /// 0 after a good file, 2 for a missing, stale or malformed file, 9 for a failed or
        /// unstartable download.
        /// </summary>
        public int errLevel;

        public string[] WebTxData;
        /// <summary>
        /// Incremented once per retry by Button_Click_1; Selector stops retrying at 2, so at most
        /// three downloads run automatically (counter 0, 1, 2).
        /// </summary>
        int tryCounter;

        public string msg1;
        public string msg2;

        Stopwatch stopWatch;
        private WebClient wc;

        public MainWindow mainWindow;

        /// <summary>
        /// Stays 0 until the content first renders; while it is 0, both read paths return without
        /// setting DialogResult.
        /// </summary>
        int flg;

        public WindowGetWeb()
        {
            this.InitializeComponent();

            stopWatch = new Stopwatch();
            msg1 = "";
            msg2 = "";

            button1.IsEnabled = true;
            button2.IsEnabled = true;
            this.errLevel = 0;


            WebTxDataBK[0] = "Heart";
            WebTxDataBK[1] = "2014/08/10";
            WebTxDataBK[2] = "1.4";
            WebTxDataBK[3] = "";
            WebTxDataBK[4] = "Reserved";
            WebTxDataBK[5] = "http://www.vendor.example/Products/index.html";

            // Starts minimized so a normal check stays out of sight; Selector and the catch in
            // button10's handler bring it back when something goes wrong.
            this.WindowState = System.Windows.WindowState.Minimized;

        }
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            System.Version v = System.Reflection.Assembly.GetEntryAssembly().GetName().Version;
            this.programVer = v.Major + (v.Minor / 10.0);


            string path = UserClass.GetSaveFolderPath() + "\\" + UserClass.folderName;
            if (!System.IO.Directory.Exists(path))
            {
                System.IO.Directory.CreateDirectory(path);
            }

            this.txtFileName0 = path + @"\WebInfo.txt";
            this.txtFileName1 = path + @"\WebInfo1.txt";
            // Starts the first download as soon as the paths exist.
            this.PerformClick(button10);
        }

        private void button10_Click(object sender, RoutedEventArgs e)
        {
            textBlock1.Text = "";
            // Retry stays disabled while a download runs; the completion handler or the catch
            // re-enables it.
            button1.IsEnabled = false;
            button2.IsEnabled = true;

            try
            {
                Uri downloadUri = new Uri("http://www.vendor.example/WebInfo2-2.txt");

                this.wc = new WebClient();
                // Bypasses local caches so each attempt fetches the current server copy rather
                // than a stored one.
                wc.CachePolicy = new System.Net.Cache.RequestCachePolicy(System.Net.Cache.RequestCacheLevel.NoCacheNoStore);
                wc.Headers.Add("Cache-Control", "no-cache");
                
                // Timing starts here so the completion handler can pad a quick failure out to
                // three seconds.
                this.stopWatch.Restart();


                wc.DownloadProgressChanged += new System.Net.DownloadProgressChangedEventHandler(downloadClient_DownloadProgressChanged);
                wc.DownloadFileCompleted += new System.ComponentModel.AsyncCompletedEventHandler(downloadClient_DownloadFileCompleted);
                // WebClient raises these events on the UI thread that started the download, so the
                // handlers update controls directly.
                wc.DownloadFileAsync(downloadUri, this.txtFileName1);
            }
            catch (Exception e2)
            {
                button1.IsEnabled = true;
                button2.IsEnabled = true;

                if (this.WindowState != System.Windows.WindowState.Normal)
                {
                    this.WindowState = System.Windows.WindowState.Normal;
                }
                string msg = "DownloadFileAsync: \n" + e2.Message;
                this.textBlock1.Text = msg;
                // This path only reports; it does not call Selector, so no automatic retry follows
                // a failure to start.
                this.errLevel =9;
            }
        }

        /// <summary>
        /// ダウンロードの進捗が更新された時の処理
        /// </summary>
        private void downloadClient_DownloadProgressChanged(object sender, System.Net.DownloadProgressChangedEventArgs e)
        {
            this.textBlock1.Text =string.Format("{0}% ({1}byte 中 {2}byte) ダウンロードが終了しました。",  e.ProgressPercentage, e.TotalBytesToReceive,e.BytesReceived);
        }

        /// <summary>
        /// ダウンロードが終了(成功・失敗・キャンセル時)したときの処理
        /// </summary>
        private void downloadClient_DownloadFileCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            // The close button cancels a running download and closes the window; the cancelled
            // download, which may also report an error, then neither restores nor retries it.
            if (!this.IsVisible) return;
            this.stopWatch.Stop();

            button1.IsEnabled = true;
            button2.IsEnabled = true;

            if (e.Error != null)
            {
                string msg2 = "";
                if (e.Error.InnerException != null)
                {
                    msg2 = e.Error.InnerException.Message;
                }

                this.setError(9,string.Format("エラー: {0}\n{1}", e.Error.Message, msg2));

                // Pads the failure to at least three seconds before the next attempt; a failure
                // after 800 ms sleeps 2200 ms more on the UI thread.
                if (this.stopWatch.ElapsedMilliseconds < 3000)
                {
                    System.Threading.Thread.Sleep((int)(3000 - this.stopWatch.ElapsedMilliseconds));
                    MainWindow.DoEvents();
                }
                this.Selector();
            }
            else if (e.Cancelled)
            {
                this.textBlock1.Text = "キャンセルされました。";
                this.Selector();
            }
            else
            {
                this.textBlock1.Text = "ダウンロードが完了しました。";
                // Parsing happens in button11's handler, triggered as a simulated click.
                this.PerformClick(button11);
            }
        }

        private void button11_Click(object sender, RoutedEventArgs e)
        {
            msg1 = "";
            if (File.Exists(txtFileName1) == false)
            {
                WebTxData = WebTxDataBK;
                this.setError(2, "エラー: 情報ファイルが見つかりません");
                this.Selector();
                return;
            }
            DateTime dt = System.IO.File.GetLastWriteTime(txtFileName1);
            string s = DateTime.Now.ToString("yyyy/MM/dd");
            string s2 = dt.ToString("yyyy/MM/dd");
            // Rejects a file whose last write date is not today. Since the download rewrites the
            // file, a mismatch means this attempt did not produce it.
            if (s != s2)
            {
                WebTxData = WebTxDataBK;
                this.setError(2, "エラー: 情報ファイル異常(date)");
                this.Selector();
                return;
            }

            try
            {
                // The file is decoded as Shift_JIS.
                WebTxData = File.ReadAllLines(txtFileName1, Encoding.GetEncoding("Shift_JIS"));
            }
            catch (Exception e2)
            {
                WebTxData = WebTxDataBK;
                this.setError(2, string.Format("エラー:  ReadAllLines {0}",  e2.Message));
                this.Selector();
                return;
            }


            // Blank lines are dropped only from index 5 on, so the fixed fields at 0–4 keep their
            // positions. For example, "Heart,d,1.5,m,r,u,,x" keeps 7 of 8 lines.
            ArrayList al = new ArrayList();
            for (int i = 0; i < WebTxData.Length; i++)
            {
                if (i >= 5)
                {
                    if (WebTxData[i].Trim() == "")
                    {
                        continue;
                    }
                }
                al.Add(WebTxData[i]);
            }
            WebTxData = (string[])al.ToArray(typeof(string));

            if (WebTxData.Length < 6)
            {
                WebTxData = WebTxDataBK;
                this.setError(2, "エラー: 情報ファイル異常(Length)");
                this.Selector();
                return;
            }
            if (WebTxData[0] != "Heart")
            {
                WebTxData = WebTxDataBK;
                this.setError(2, "エラー:  情報ファイル異常(ID)");
                this.Selector();
                return;
            }
            // A good file clears the error an earlier attempt set.
            this.errLevel = 0;
            this.msg1 = "";
            this.msg2 = "";

            double ver = 0;
            // With programVer 1.4, a file version "1.5" sets msg1. "1.4" or text that does not
            // parse leaves it empty.
            if (double.TryParse(WebTxData[2],out ver))
            {
                if (ver > programVer)
                {
                    this.msg1 = "新しいバージョンがダウンロードできます。";
                }
            }

            this.msg2 = WebTxData[3];

            try
            {
                // File.Move throws if the destination exists, so the old copy is deleted first.
                if (File.Exists(txtFileName0))
                {
                    File.Delete(txtFileName0);
                }
                File.Move(txtFileName1, txtFileName0);
                
            }
            catch (Exception e2)
            {
                // If promotion fails, the data already loaded stays in WebTxData; only the on-disk
                // copy is left unchanged.
                System.Windows.MessageBox.Show(e2.Message,"ファイル", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
            }
            button2.IsEnabled = true;
            // 参照モードの場合はcloseback しない
            if (flg == 0)
            {
                return;
            }
            try
            {
                // Setting DialogResult throws when the window was not opened with ShowDialog; the
                // empty catch ignores that case.
                this.DialogResult = true;
            }
            catch
            {
            }
            return;

        }

        /// <summary>
        /// Shows the message, records the level and re-enables both buttons so the user can retry
        /// or close.
        /// </summary>
        private void setError(int no, string msg)
        {
            this.textBlock1.Text = msg;
            this.errLevel = no;
            button1.IsEnabled = true;
            if (tryCounter < 3)
            {
                button2.IsEnabled = true;
            }
            else
            {
                button2.IsEnabled = true;
            }
        }

        private void Selector()
        {
            // ウィンドウが最小化しているのを解除
            if (this.WindowState != System.Windows.WindowState.Normal)
            {
                this.WindowState = System.Windows.WindowState.Normal;
            }
            button2.IsEnabled = true;

            // Lets the restored window and message paint before the one-second pause blocks the UI
            // thread.
            DoEvents();
            if (tryCounter < 2)
            {
                System.Threading.Thread.Sleep(1000);
                // Clicking button1 starts the retry, which increments tryCounter and clicks
                // button10 again.
                this.PerformClick(button1);
            }
        }



        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            // Shows the attempt number before the counter is incremented, so the first retry reads
            // <1>.
            label1.Content = "再接続中 <" + (tryCounter + 1).ToString() + ">";
            textBlock1.Text = "";
            tryCounter++;
            button1.IsEnabled = true;
            button2.IsEnabled = true;
            DoEvents();
            this.PerformClick(button10);
        }

        private void Button_Click_2(object sender, RoutedEventArgs e)
        {
            if (wc != null && wc.IsBusy)
            {
                wc.CancelAsync();
            }

            try
            {
                // Falls back to the last file that passed validation, not to the partial download.
                WebTxData = File.ReadAllLines(txtFileName0, Encoding.GetEncoding("Shift_JIS"));
            }
            catch (Exception)
            {
                WebTxData = WebTxDataBK;
                // A false DialogResult closes the dialog, and the caller receives the built-in
                // fallback lines.
                DialogResult = false;
                return;
            }

            ArrayList al = new ArrayList();
            for (int i = 0; i < WebTxData.Length; i++)
            {
                if (i >= 5)
                {
                    if (WebTxData[i].Trim() == "")
                    {
                        continue;
                    }
                }
                al.Add(WebTxData[i]);
            }
            WebTxData = (string[])al.ToArray(typeof(string));
            
            if (WebTxData.Length < 6)
            {
                WebTxData = WebTxDataBK;
                DialogResult = false;
                return;
            }
            if (WebTxData[0] != "Heart")
            {
                WebTxData = WebTxDataBK;
                DialogResult = false;
                return;
            }
            try
            {
                msg1 = "";
                msg2 = "";
                double ver = 0;
                if (double.TryParse(WebTxData[2],out ver))
                {
                    if (ver > programVer)
                    {
                        msg1 = "新しいバージョンがダウンロードできます。";
                    }
                }
                msg2 = WebTxData[3];
            }
            catch { }

            // 参照モードの場合はcloseback しない
            if (flg == 0)
            {
                return;
            }
            DialogResult = false;
        }
        /// <summary>
        /// WindowのClosingイベント
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // Closing is refused whenever button2 is disabled.
            if (!button2.IsEnabled)
            {
                e.Cancel = true;
            }
        }

        private void PerformClick(Button btn)
        {
            // Raises the button's Click through the UI Automation invoke pattern, so its handler
            // runs just as for a real click.
            ButtonAutomationPeer peer = new ButtonAutomationPeer(btn);
            IInvokeProvider invokeProv = peer.GetPattern(PatternInterface.Invoke) as IInvokeProvider;
            if (invokeProv != null) invokeProv.Invoke();
        }

        private void Window_ContentRendered(object sender, EventArgs e)
        {
            this.flg = 1;
        }

        /// <summary>
        /// Pushes a nested dispatcher frame that ends only when a Background-priority callback
        /// runs. Every pending operation of higher priority, such as layout and rendering, is
        /// processed before it returns.
        /// </summary>
        public void DoEvents()
        {
            Func<object, object> exitFrame = (f) =>
            {
                ((DispatcherFrame)f).Continue = false;
                return null;
            };

            var frame = new DispatcherFrame();

            Dispatcher.CurrentDispatcher.BeginInvoke(
                DispatcherPriority.Background,
                new DispatcherOperationCallback(exitFrame), frame);

            Dispatcher.PushFrame(frame);
        }

    }
}
