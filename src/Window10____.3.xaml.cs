/*
 * Shows a numeric keypad dialog for three integer fields (datHi, datLow, datPls), each displayed
 * in a pair of labels, and on confirmation returns them in strBP as "000/000/000" with
 * DialogResult true. mode (0, 1 or 2) picks which field receives digits, clearing and the up/down
 * repeat buttons; Blink is the only place besides the constructor that changes mode, and it also
 * moves the animated underline. Handlers treat label01, label11 and label21 as the current values
 * and read them back before acting. Keyboard digits, Tab and Return are routed through
 * PerformClick so they run the same handlers as the on-screen buttons.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace Heart2
{
    /// <summary>
    /// Window10キー血圧.xaml の相互作用ロジック
    /// </summary>
    public partial class Window10キー血圧 : Window
    {
        /// <summary>
        /// strBP holds the result read by the caller after the dialog closes: an empty string for
        /// no reading, otherwise three zero-padded numbers separated by slashes.
        /// </summary>
        public string datHi, datLow, datPls, strBP;
        /// <summary>
        /// Index of the field being edited: 0 for datHi, 1 for datLow; any other value is treated
        /// as datPls by the digit and repeat handlers.
        /// </summary>
        private int mode;
        private SolidColorBrush brush;
        private ColorAnimation anima;
        /// <summary>
        /// When nonzero, DoStuff does nothing; it must be set before the window loads, because
        /// DoStuff only runs from the Loaded handler.
        /// </summary>
        public int fカーソル自動移動;

        public Window10キー血圧()
        {
            InitializeComponent();

            // DoStuff needs screen coordinates, which PointToScreen can only produce once the
            // window is shown, so it is deferred to Loaded instead of running here.
            this.Loaded += (s, e) =>
            {
                this.DoStuff();
            };

            mode = 0;
            line1.Visibility = Visibility.Visible;
            line2.Visibility = Visibility.Hidden;
            line3.Visibility = Visibility.Hidden;

            datHi = "";
            label01.Content = datHi;
            label02.Content = datHi;

            datLow = "";
            label11.Content = datLow;
            label12.Content = datLow;

            datPls = "";
            label21.Content = datPls;
            label22.Content = datPls;

            // One brush is shared by all three underlines, so a single animation drives whichever
            // line is visible.
            brush = new SolidColorBrush(Colors.Red);
            line1.Stroke = brush;
            line2.Stroke = brush;
            line3.Stroke = brush;

            // Fades between the two colors over 2 seconds each way, reversing forever, so one full
            // cycle takes 4 seconds.
            anima = new ColorAnimation(Colors.Red, Colors.DarkSeaGreen, new System.Windows.Duration(System.TimeSpan.FromSeconds(2)));
            anima.RepeatBehavior = RepeatBehavior.Forever;
            anima.AutoReverse = true;
            brush.BeginAnimation(SolidColorBrush.ColorProperty, anima);
        }

        private void DoStuff()
        {
            // Translating (0,0) from the window to itself gives (0,0), so ppp is the window's
            // top-left corner on screen; the 170/225 offset is passed to Win32Class.SetPosition.
            if (fカーソル自動移動 != 0) return;
            //
            Point point = this.TranslatePoint(new Point(0, 0), this);
            Point ppp = this.PointToScreen(point);
            Win32Class.SetPosition((int)(ppp.X + 170), (int)(ppp.Y + 225));    // 10ｷｰ位置
        }

        public void SetDefault(string dat)
        {
            // Expects exactly three slash-separated parts such as "120/80/65"; an empty string or
            // any other part count leaves the labels unchanged. Only the labels are set, and the
            // parts are not checked as numbers.
            if (dat == "") return;
            //
            string[] ss = dat.Split('/');
            if (ss.Length != 3) return;
            //
            label01.Content = ss[0];
            label02.Content = ss[0];
            label11.Content = ss[1];
            label12.Content = ss[1];
            label21.Content = ss[2];
            label22.Content = ss[2];
        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            // Clears the selected field if it has content; if it is already empty, a second press
            // clears all three fields and returns to the first. Example: in mode 1 with "80", the
            // first press empties only datLow, and the next press clears everything and calls
            // Blink(0).
            datHi = (string)label01.Content;
            if (mode == 0 && datHi != "")
            {
                datHi = "";
                label01.Content = datHi;
                label02.Content = datHi;
                return;
            }
            //
            datLow = (string)label11.Content;
            if (mode == 1 && datLow != "")
            {
                datLow = "";
                label11.Content = datLow;
                label12.Content = datLow;
                return;
            }
            //
            datPls = (string)label21.Content;
            if (mode == 2 && datPls != "")
            {
                datPls = "";
                label21.Content = datPls;
                label22.Content = datPls;
                return;
            }
            //
            datHi = "";
            label01.Content = datHi;
            label02.Content = datHi;
            //
            datLow = "";
            label11.Content = datLow;
            label12.Content = datLow;
            //
            datPls = "";
            label21.Content = datPls;
            label22.Content = datPls;
            //
            Blink(0);
        }

        private void Button_Click_2(object sender, RoutedEventArgs e)
        {
            // Reads the confirmed values from the labels, not from the dat fields.
            datHi = (string)label01.Content;
            datLow = (string)label11.Content;
            datPls = (string)label21.Content;

            if (datHi == "" && datLow == "" && datPls == "")
            {
                strBP = "";
                DialogResult = true;
                return;
            }
            //
            int hi, low, pls;
            // TryParse leaves 0 for empty or non-numeric text, so an empty field counts as 0 in
            // the range checks below.
            int.TryParse(datHi, out hi);
            int.TryParse(datLow, out low);
            int.TryParse(datPls, out pls);
            // Entries that all parse to zero, including non-empty ones like "0", are treated as no
            // reading. The fields are cleared and the dialog closes with strBP cleared as above.
            if (hi == 0 && low == 0 && pls == 0)
            {
                strBP = "";
                datHi = "";
                label01.Content = datHi;
                label02.Content = datHi;
                //
                datLow = "";
                label11.Content = datLow;
                label12.Content = datLow;
                //
                datPls = "";
                label21.Content = datPls;
                label22.Content = datPls;
                //
                DialogResult = true;
                return;
            }

            // Checks run in field order; the first field out of its Min..Max range gets an error
            // beep and is selected, and the dialog stays open.
            if (hi < MainWindow.cs最高血圧.Min || hi > MainWindow.cs最高血圧.Max)
            {
                errBeep();
                Blink(0);
                return;
            }
            if (low < MainWindow.cs最低血圧.Min || low > MainWindow.cs最低血圧.Max)
            {
                errBeep();
                Blink(1);
                return;
            }
            if (pls < MainWindow.cs心拍数.Min || pls > MainWindow.cs心拍数.Max)
            {
                errBeep();
                Blink(2);
                return;
            }
            // Pads each value to three digits, e.g. 120, 80 and 65 become "120/080/065".
            strBP = string.Format("{0:000}/{1:000}/{2:000}", hi, low, pls);
            if (Tab1.f10keyBeep)
                System.Console.Beep(600, 100);
            //
            DialogResult = true;
        }

        private void btn_Click(object sender, RoutedEventArgs e)
        {
            string dat = "";
            if (Tab1.f10keyBeep)
                System.Console.Beep(400, 100);

            // A sender other than the ten digit buttons leaves dat empty, so nothing is appended.
            if (sender == btn0) dat = "0";
            if (sender == btn1) dat = "1";
            if (sender == btn2) dat = "2";
            if (sender == btn3) dat = "3";
            if (sender == btn4) dat = "4";
            if (sender == btn5) dat = "5";
            if (sender == btn6) dat = "6";
            if (sender == btn7) dat = "7";
            if (sender == btn8) dat = "8";
            if (sender == btn9) dat = "9";

            int value;
            if (mode == 0)
            {
                // Digits append to the stored datHi string; the label only matters here when it is
                // empty, which restarts datHi from nothing.
                if ((string)label01.Content == "") datHi = "";
                datHi += dat;
                // Keeps the last three digits and, if that exceeds Max, the last two. For example
                // "12" plus "3" gives "123"; "123" plus "4" gives "1234", then "234", and "34" if
                // 234 is above Max.
                if (datHi.Length > 3)
                    datHi = datHi.Substring(datHi.Length - 3);
                int.TryParse(datHi, out value);
                if (value > MainWindow.cs最高血圧.Max)
                    datHi = datHi.Substring(datHi.Length - 2);
                int.TryParse(datHi, out value);
                // The parse and ToString round trip drops leading zeros, so "05" is shown as "5".
                datHi = value.ToString();
                label01.Content = datHi;
                label02.Content = datHi;
                return;
            }
            if (mode == 1)
            {
                if ((string)label11.Content == "") datLow = "";
                datLow += dat;
                if (datLow.Length > 3)
                    datLow = datLow.Substring(datLow.Length - 3);
                int.TryParse(datLow, out value);
                if (value > MainWindow.cs最低血圧.Max)
                    datLow = datLow.Substring(datLow.Length - 2);
                int.TryParse(datLow, out value);
                datLow = value.ToString();
                label11.Content = datLow;
                label12.Content = datLow;
                return;
            }
            if ((string)label21.Content == "") datPls = "";
            datPls += dat;
            if (datPls.Length > 3)
                datPls = datPls.Substring(datPls.Length - 3);
            int.TryParse(datPls, out value);
            if (value > MainWindow.cs心拍数.Max)
                datPls = datPls.Substring(datPls.Length - 2);
            int.TryParse(datPls, out value);
            datPls = value.ToString();
            label21.Content = datPls;
            label22.Content = datPls;
        }

        private void btnP_Click(object sender, RoutedEventArgs e)
        {
            if (Tab1.f10keyBeep)
                System.Console.Beep(600, 100);

            // Cycles the selected field 0 → 1 → 2 → 0.
            Blink((mode + 1) % 3);
        }

        private void errBeep()
        {
            // Two 100 ms tones at 1080 Hz; unlike the key clicks, these do not depend on
            // Tab1.f10keyBeep.
            System.Console.Beep(1080, 100);
            System.Console.Beep(1080, 100);
        }

        private void label02_MouseDown(object sender, MouseButtonEventArgs e)
        {
            Blink(0);
        }
        private void label12_MouseDown(object sender, MouseButtonEventArgs e)
        {
            Blink(1);
        }
        private void label22_MouseDown(object sender, MouseButtonEventArgs e)
        {
            Blink(2);
        }

        private void Blink(int n)
        {
            // Values other than 0, 1 and 2 leave all three underlines hidden.
            mode = n;
            line1.Visibility = Visibility.Hidden;
            line2.Visibility = Visibility.Hidden;
            line3.Visibility = Visibility.Hidden;
            if (mode == 0)
                line1.Visibility = Visibility.Visible;
            if (mode == 1)
                line2.Visibility = Visibility.Visible;
            if (mode == 2)
                line3.Visibility = Visibility.Visible;
            // Removing the animation and starting it again restarts the fade from red, so the
            // newly selected line starts its blink at the beginning of the cycle.
            brush.BeginAnimation(SolidColorBrush.ColorProperty, null);
            brush.BeginAnimation(SolidColorBrush.ColorProperty, anima);
        }

        private void RepeatButton_Click_1(object sender, RoutedEventArgs e)
        {
            int value;
            string dat;
            if (mode == 0)
            {
                // An empty label parses as 0, so the first press gives 1, which is then raised to
                // Min when 1 is below Min. At Max, a press beeps and leaves the value unchanged.
                int.TryParse((string)label01.Content, out value);
                value++;
                if (value > MainWindow.cs最高血圧.Max)
                {
                    errBeep();
                    return;
                }
                if (value > 0 && value < MainWindow.cs最高血圧.Min)
                    value = MainWindow.cs最高血圧.Min;
                dat = value.ToString();
                label01.Content = dat;
                label02.Content = dat;
                return;
            }
            if (mode == 1)
            {
                int.TryParse((string)label11.Content, out value);
                value++;
                if (value > MainWindow.cs最低血圧.Max)
                {
                    errBeep();
                    return;
                }
                if (value > 0 && value < MainWindow.cs最低血圧.Min)
                    value = MainWindow.cs最低血圧.Min;
                dat = value.ToString();
                label11.Content = dat;
                label12.Content = dat;
                return;
            }
            int.TryParse((string)label21.Content, out value);
            value++;
            if (value > MainWindow.cs心拍数.Max)
            {
                errBeep();
                return;
            }
            if (value > 0 && value < MainWindow.cs心拍数.Min)
                value = MainWindow.cs心拍数.Min;
            dat = value.ToString();
            label21.Content = dat;
            label22.Content = dat;
        }

        private void RepeatButton_Click_2(object sender, RoutedEventArgs e)
        {
            int value;
            string dat;
            if (mode == 0)
            {
                // A value between 1 and Min-1 is treated like an empty field and cleared. At
                // exactly Min, one press shows Min-1, and the next press clears the field. A
                // negative value only beeps.
                int.TryParse((string)label01.Content, out value);
                if (value > 0 && value < MainWindow.cs最高血圧.Min)
                    value = 0;
                if (value <= 0)
                {
                    if (value == 0)
                    {
                        label01.Content = "";
                        label02.Content = "";
                        return;
                    }
                    errBeep();
                    return;
                }
                value--;
                // A value above Max drops to Max instead of by one.
                if (value > MainWindow.cs最高血圧.Max)
                    value = MainWindow.cs最高血圧.Max;
                dat = value.ToString();
                label01.Content = dat;
                label02.Content = dat;
                return;
            }
            if (mode == 1)
            {
                int.TryParse((string)label11.Content, out value);
                if (value > 0 && value < MainWindow.cs最低血圧.Min)
                    value = 0;
                if (value <= 0)
                {
                    if (value == 0)
                    {
                        label11.Content = "";
                        label12.Content = "";
                        return;
                    }
                    errBeep();
                    return;
                }
                value--;
                if (value > MainWindow.cs最低血圧.Max)
                    value = MainWindow.cs最低血圧.Max;
                dat = value.ToString();
                label11.Content = dat;
                label12.Content = dat;
                return;
            }
            int.TryParse((string)label21.Content, out value);
            if (value > 0 && value < MainWindow.cs心拍数.Min)
                value = 0;
            if (value <= 0)
            {
                if (value == 0)
                {
                    label21.Content = "";
                    label22.Content = "";
                    return;
                }
                errBeep();
                return;
            }
            value--;
            if (value > MainWindow.cs心拍数.Max)
                value = MainWindow.cs心拍数.Max;
            dat = value.ToString();
            label21.Content = dat;
            label22.Content = dat;
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            // Numpad and main-row digits map to the same buttons, so both reach btn_Click and its
            // key-click beep.
            if (e.Key == Key.NumPad0) { PerformClick(btn0); return; }
            if (e.Key == Key.NumPad1) { PerformClick(btn1); return; }
            if (e.Key == Key.NumPad2) { PerformClick(btn2); return; }
            if (e.Key == Key.NumPad3) { PerformClick(btn3); return; }
            if (e.Key == Key.NumPad4) { PerformClick(btn4); return; }
            if (e.Key == Key.NumPad5) { PerformClick(btn5); return; }
            if (e.Key == Key.NumPad6) { PerformClick(btn6); return; }
            if (e.Key == Key.NumPad7) { PerformClick(btn7); return; }
            if (e.Key == Key.NumPad8) { PerformClick(btn8); return; }
            if (e.Key == Key.NumPad9) { PerformClick(btn9); return; }
            if (e.Key == Key.D0) { PerformClick(btn0); return; }
            if (e.Key == Key.D1) { PerformClick(btn1); return; }
            if (e.Key == Key.D2) { PerformClick(btn2); return; }
            if (e.Key == Key.D3) { PerformClick(btn3); return; }
            if (e.Key == Key.D4) { PerformClick(btn4); return; }
            if (e.Key == Key.D5) { PerformClick(btn5); return; }
            if (e.Key == Key.D6) { PerformClick(btn6); return; }
            if (e.Key == Key.D7) { PerformClick(btn7); return; }
            if (e.Key == Key.D8) { PerformClick(btn8); return; }
            if (e.Key == Key.D9) { PerformClick(btn9); return; }
            // Tab is used to step to the next field through btnP.
            if (e.Key == Key.Tab) { PerformClick(btnP); return; }
        }

        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Return))
            {
                // Handling Return in the preview phase stops it from reaching the focused control,
                // so Return always acts as btnE instead of activating whichever button has focus.
                e.Handled = true;    // 入力キャンセル
                PerformClick(btnE);
            }
        }

        private void PerformClick(Button btn)
        {
            // ボタン押下を仮想的に行う
            System.Windows.Automation.Provider.IInvokeProvider invoker = System.Windows.Automation.Peers.UIElementAutomationPeer.CreatePeerForElement(btn).GetPattern(System.Windows.Automation.Peers.PatternInterface.Invoke) as System.Windows.Automation.Provider.IInvokeProvider;
            // Invoking through the automation peer raises the button's Click event as a real press
            // would, so the same handlers run for keyboard and mouse input.
            if (invoker != null)
                invoker.Invoke();
        }

    }
}
