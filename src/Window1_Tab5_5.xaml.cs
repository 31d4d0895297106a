/*
 * Receives blood-pressure records over TCP and merges them into the main window's BloodPresserLog,
 * and also imports the same comma-separated records from a file through CsvToLog. Window_Loaded
 * fixes the accepted date range, picks the first IPv4 address of the host and starts listening on
 * port 2020. One client is accepted, and then the listener is closed. Each received chunk is
 * treated as one line: TYPE1, TYPE2 and EOF lines control the session, other lines go to CsvToRec,
 * and every chunk is answered with "ack\n". The socket callbacks are static, so the controls,
 * counters and range are kept in static fields, and UI updates go through the Dispatcher.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Ionic.Zip;
using System.IO;
using System.Text;
using System.Net;
using System.Net.Sockets;

namespace Heart2
{
    /// <summary>
    /// Window1_Tab5_5.xaml の相互作用ロジック
    /// </summary>
    public partial class Window1_Tab5_5 : Window
    {
        /// <summary>
        /// Must be assigned before the window loads, because Window_Loaded reads the log and
        /// today's date from it.
        /// </summary>
        public  MainWindow mainWindow;
        /// <summary>
        /// Gives the static socket callbacks a Dispatcher, since they run off the UI thread.
        /// </summary>
        public static Window1_Tab5_5 thisWindow;
        public int port = 2020;
        public IPAddress ipAddress = null;
        public byte[] buffer = new byte[1024];
        /// <summary>
        /// At most one of these is active in normal use: listener until a client is accepted, then
        /// socket. When both are null the window is idle, and the buttons test for that.
        /// </summary>
        static Socket listener = null;
        static Socket socket = null;
        static TextBlock StatusLabel;
        static Button button1s;
        public const int BufferSize = 1024;
        public static MainWindow mainWindowS;
        /// <summary>
        /// Only reset to 0 in the shown code. The callbacks otherwise stop when listener or socket
        /// has been set to null.
        /// </summary>
        static int endFlag = 0;
        /// <summary>
        /// cnt1 counts records whose date is in range and found in the log. cnt2 counts records
        /// that filled at least one empty field.
        /// </summary>
        static int cnt1 = 0;
        static int cnt2 = 0;
        /// <summary>
        /// 0 selects the TYPE1 column layout and 1 selects TYPE2. It persists across lines until
        /// another TYPE line arrives.
        /// </summary>
        static int socType = 0;
        /// <summary>
        /// Records dated before top (the first log day) or after btn are ignored by CsvToRec.
        /// </summary>
        static DateTime top;
        static DateTime btn;

        public Window1_Tab5_5()
        {
            InitializeComponent();
            thisWindow = this;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Copies the controls into statics so the static callbacks can reach them.
            StatusLabel = Status;
            button1s = button1;
            mainWindowS = mainWindow;
            top = mainWindow.BloodPresserLog.logList[0].day;
            System.Globalization.Calendar calendar = new System.Globalization.GregorianCalendar();
            // The end of today, 23:59:59, so any time on the current day is still accepted.
            btn = new DateTime(mainWindow.today.Year, mainWindow.today.Month, mainWindow.today.Day, 23, 59, 59, calendar);

            // Takes the first IPv4 address that DNS returns for this host. Other interfaces are
            // not used.
            foreach (IPAddress ip in Dns.GetHostAddresses(Dns.GetHostName()))
            {
                if (ip.AddressFamily == AddressFamily.InterNetwork)
                {
                    ipAddress = ip;
                    break;
                }
            }
            // With no IPv4 address there is nothing to bind, so the start button is hidden.
            if (ipAddress == null )
            {
                IPlabel.Content = "---.---.---.---";
                StatusLabel.Text = "IPアドレスが取得できません";
                button1.Visibility = Visibility.Hidden;
                return;
            }
            IPlabel.Content = ipAddress.ToString();
            StartListening();
            return;
        }

        public void StartListening()
        {
            var localEndPoint = new IPEndPoint(ipAddress, port);

            listener = new Socket(ipAddress.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
            try
            {
                listener.Bind(localEndPoint);
                // Backlog of 20, although the accept callback closes the listener after the first
                // client.
                listener.Listen(20);
                StatusLabel.Text = "クライアント接続待ち";
                // Completion runs AcceptCallback on a thread-pool thread.
                listener.BeginAccept(new AsyncCallback(AcceptCallback),listener);
            }
            catch (Exception err)
            {
                // Bind or Listen failed (for example, the port is in use). The button becomes a
                // restart button and Button_Click will call StartListening again.
                StatusLabel.Text = "error " + err.ToString();
                button1s.Content = "再スタート";
                return;
            }
            button1.Content = "キャンセル";
            return;
        }

        public static void AcceptCallback(IAsyncResult ar)
        {
            // Closing the listener from a button completes the pending accept. Listener is then
            // null, so this path only resets the status and button.
            if (endFlag != 0 || listener == null)
            {
                endFlag = 0;
                thisWindow.Dispatcher.Invoke(() =>{ StatusLabel.Text = ""; button1s.Content = "再スタート"; });
                return;
            }
            try
            {
                cnt1 = 0;
                cnt2 = 0;
                // After accepting one client the listener is closed, so no further connections are
                // taken until a restart.
                socket = listener.EndAccept(ar);
                listener.Close();
                listener = null;
                StateObject state = new StateObject();
                // A fresh StateObject buffer is used for the connection and reused for every later
                // receive.
                socket.BeginReceive(state.buffer, 0, BufferSize, SocketFlags.None,
                        new AsyncCallback(ReadCallback), state);
                thisWindow.Dispatcher.Invoke(() => { StatusLabel.Text = " << 接続中 >>"; });
            }
            catch (Exception err)
            {
                thisWindow.Dispatcher.Invoke(() => { StatusLabel.Text = "error " + err.ToString(); button1s.Content = "再スタート"; });
            }
            return;
        }

        public static void ReadCallback(IAsyncResult ar)
        {
            // Reached when a button closed the socket while a receive was pending.
            if (endFlag != 0 || socket == null)
            {
                endFlag = 0;
                thisWindow.Dispatcher.Invoke(() => { StatusLabel.Text = ""; button1s.Content = "再スタート"; });
            }
            else 
            { 
              try
              {
                StateObject state = (StateObject)ar.AsyncState;
                // Zero bytes means the peer closed. No new receive is posted then, so reading
                // simply stops.
                int nn = socket.EndReceive(ar);
                if (nn > 0)
                {
                    // Each receive is decoded as one line, so a record is expected to fit in one
                    // 1024-byte chunk.
                    String line = System.Text.Encoding.UTF8.GetString(state.buffer, 0, nn);
                    // The markers must start the chunk. IndexOf returning 0 means a prefix match.
                    if (line.IndexOf("TYPE1") == 0)
                    {
                        socType = 0;
                    }
                    if (line.IndexOf("TYPE2") == 0)
                    {
                        socType = 1;
                    }
                        else
                    if (line.IndexOf("EOF") == 0)
                    {
                        // EOF ends the session. Both sockets are released, and the status shows
                        // cnt2 (days changed) with cnt1 (records in range) in parentheses.
                        listener?.Close();
                        listener = null;
                        socket?.Shutdown(SocketShutdown.Both);
                        socket?.Close();
                        socket = null;
                        thisWindow.Dispatcher.Invoke(()=> { StatusLabel.Text = $"受信完了 {cnt2} ({cnt1})"; button1s.Content = "再スタート"; });
                        return;
                    }
                    else
                    {
                        CsvToRec(line);
                        // Progress is refreshed when cnt1 is a multiple of 10. Lines skipped by
                        // CsvToRec leave cnt1 unchanged.
                        if (cnt1 % 10 == 0)
                        {
                           thisWindow.Dispatcher.Invoke(() => { StatusLabel.Text = cnt1.ToString(); });
                        }
                    }

                    // The ack goes out before the next receive is posted, so each chunk gets
                    // exactly one reply.
                    Send("ack\n");
                    socket.BeginReceive(state.buffer, 0, BufferSize, SocketFlags.None,new AsyncCallback(ReadCallback), state);
                }
              }
              catch (Exception err)
              {
                thisWindow.Dispatcher.Invoke(() => { StatusLabel.Text = "error " + err.ToString(); button1s.Content = "再スタート"; });
              }
            }
            return;
        }
 
        public static void Send(string message)
        {
            try
            {
                // Sends synchronously on the callback thread. Errors are shown in the status, not
                // thrown.
                byte[] byteMessage = new UTF8Encoding().GetBytes(message);
                socket.Send(byteMessage);
            }
            catch (Exception err)
            {
               thisWindow.Dispatcher.Invoke(() => { StatusLabel.Text = "error " + err.ToString(); });
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Idle state (nothing listening and no client), so the button acts as start.
            if (socket==null && listener==null)
            {
                StartListening();
                return;
            }
            // Otherwise it acts as cancel. Closing makes the pending Accept or Receive complete,
            // and its callback sees null and resets the UI.
            listener?.Close();
            listener = null;
            socket?.Shutdown(SocketShutdown.Both);
            socket?.Close();
            socket = null;
            button1s.Content = "再スタート";
        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            if (socket == null && listener == null)
            {
                // Sockets are released before closing so that no callback is left on an open
                // socket.
                Close(); return;
            }
            listener?.Close();
            listener = null;
            socket?.Shutdown(SocketShutdown.Both);
            socket?.Close();
            socket = null;
            Close();
        }
        // ファイルから読んだ行（TYPE1 の形式）を取り込み、変更した日数を返す
        internal static int CsvToLog(MainWindow mainWindow, string[] lines)
        {
            // Sets the same static state the network path uses, since CsvToRec reads only statics.
            // File lines are always read as TYPE1.
            mainWindowS = mainWindow;
            top = mainWindow.BloodPresserLog.logList[0].day;
            // For example, a today of 2:00 with a time of day of zero gives 23:59:59 of that day.
            btn = mainWindow.today.AddDays(1).AddSeconds(-1);
            socType = 0;
            cnt1 = 0;
            cnt2 = 0;
            // Returns cnt2, the number of lines that filled at least one field.
            foreach (string line in lines) CsvToRec(line);
            return cnt2;
        }
        static private void CsvToRec(string line)
        {
            // The trailing newline from the socket is removed before splitting on commas.
            string[] tips = line.TrimEnd('\n').Split(',');
            // Fewer than 25 fields (indexes 0 to 24) means the line is not a record and is
            // silently skipped.
            if (tips.Length < 25)
                return;
            int listp;
            DailyClass log;
            int n;
            DateTime dt;
            try
            {
                var culture = new System.Globalization.CultureInfo("en-US");
                // en-US parsing keeps the date format independent of the machine's culture.
                dt = DateTime.Parse(tips[0], culture);
                if (dt < top)
                    return;
                if (dt > btn)
                    return;

                // A parse failure, a date outside top to btn, or a failed lookup drops the line
                // without counting it.
                listp = mainWindowS.BloodPresserLog.GetListPr(dt);
                log = mainWindowS.BloodPresserLog.logList[listp];
            }
            catch (Exception)
            {
                return;
            }
            cnt1++;
            n = 0;
            // Fields are only filled when the log value is empty, so existing entries are never
            // overwritten. TYPE1 takes the summary text for each period from columns 2, 4 and 6.
            if ( socType == 0 )
            {
                if (log.朝血圧 == "" && tips[2] != "")
                {
                    log.朝時間 = tips[1];
                    log.朝血圧 = tips[2];
                    log.朝血圧1 = tips[15];
                    log.朝血圧2 = tips[16];
                    log.朝血圧3 = tips[17];
                    n = 1;
                }
                if (log.昼血圧 == "" && tips[4] != "")
                {
                    log.昼時間 = tips[3];
                    log.昼血圧 = tips[4];
                    log.昼血圧1 = tips[18];
                    log.昼血圧2 = tips[19];
                    log.昼血圧3 = tips[20];
                    n = 1;
                }
                if (log.夜血圧 == "" && tips[6] != "")
                {
                    log.夜時間 = tips[5];
                    log.夜血圧 = tips[6];
                    log.夜血圧1 = tips[21];
                    log.夜血圧2 = tips[22];
                    log.夜血圧3 = tips[23];
                    n = 1;
                }
                if (log.体重 == "" && tips[7] != "")
                {
                    log.体重 = tips[7];
                    n = 1;
                }
                if (log.チェック == "" && tips[8] != "")
                {
                    log.チェック = tips[8];
                    n = 1;
                }
                // Only "1" or "2" set Holiday, and a holiday-only change does not increment cnt2.
                if (log.Holiday == 0 && tips[9] != "")
                {
                    if (tips[9] == "1")
                        log.Holiday = 1;
                    if (tips[9] == "2")
                        log.Holiday = 2;
                }
                if (log.aux1 == "" && tips[10] != "")
                {
                    log.aux1 = tips[10];
                    n = 1;
                }
                if (log.aux2 == "" && tips[11] != "")
                {
                    log.aux2 = tips[11];
                    n = 1;
                }
                if (log.aux3 == "" && tips[12] != "")
                {
                    log.aux3 = tips[12];
                    n = 1;
                }
                if (log.aux4 == "" && tips[13] != "")
                {
                    log.aux4 = tips[13];
                    n = 1;
                }
                if (log.aux5 == "" && tips[14] != "")
                {
                    log.aux5 = tips[14];
                    n = 1;
                }
                if (log.コメント == "" && tips[24] != "")
                {
                    n = 1;
                    // Removes surrounding double quotes, as in a quoted CSV field.
                    String tx = tips[24].Trim(new char[] { '\"' });
                    log.コメント = tx;
                }
            }
            else
            {
                // TYPE2 has no summary column. The three readings in columns 15 to 23 are stored,
                // and the summary string is computed from them through Get朝Data and
                // Window1_Tab5.GetAvgStr.
                if (log.朝血圧 == "" && tips[15] != "")
                {
                    log.朝時間 = tips[1];
                    log.朝血圧1 = tips[15];
                    log.朝血圧2 = tips[16];
                    log.朝血圧3 = tips[17];
                    log.Get朝Data(out int[] sys, out int[] dia, out int[] pul);
                    log.朝血圧 =Window1_Tab5.GetAvgStr(sys, dia, pul);
                    n = 1;
                }
                if (log.昼血圧 == "" && tips[18] != "")
                {
                    log.昼時間 = tips[3];
                    log.昼血圧1 = tips[18];
                    log.昼血圧2 = tips[19];
                    log.昼血圧3 = tips[20];
                    log.Get昼Data(out int[] sys, out int[] dia, out int[] pul);
                    log.昼血圧 = Window1_Tab5.GetAvgStr(sys, dia, pul);
                    n = 1;
                }
                if (log.夜血圧 == "" && tips[21] != "")
                {
                    log.夜時間 = tips[5];
                    log.夜血圧1 = tips[21];
                    log.夜血圧2 = tips[22];
                    log.夜血圧3 = tips[23];
                    log.Get夜Data(out int[] sys, out int[] dia, out int[] pul);
                    log.夜血圧 = Window1_Tab5.GetAvgStr(sys, dia, pul);
                    n = 1;
                }
                if (log.体重 == "" && tips[7] != "")
                {
                    log.体重 = tips[7];
                    n = 1;
                }
                if (log.チェック == "" && tips[8] != "")
                {
                    // Pads the flags to at least six characters and maps position j to the digit
                    // j+1, or "-" when the flag is '0'. For example, "101" becomes "101000000",
                    // then "1-3---".
                    String ck = tips[8] + "000000";
                    String tb = "";
                    for (int j = 0; j < 6; j++)
                    {
                        if (ck[j] != '0')
                        {
                            tb += (j + 1).ToString();
                        }
                        else
                        {
                            tb += "-";
                        }
                    }
                    log.チェック = tb;
                    n = 1;
                }
                if (log.コメント == "" && tips[24] != "")
                {
                    n = 1;
                    String tx = tips[24].Trim(new char[] { '\"' });
                    log.コメント = tx;
                }
            }
            // A day counts once per line, however many fields were filled.
            if ( n == 1 )
            {
                cnt2++;
                log.IsEmpty = false;
            }
        }

        /// <summary>
        /// Holds the receive buffer passed through BeginReceive as the async state.
        /// </summary>
        public class StateObject
        {
            public byte[] buffer = new byte[BufferSize];
        }
    }
}
