/*
 * Hour-and-minute entry pad shown as a modal dialog. The caller may seed it with SetDefault; the
 * user then builds the hour and minute with digit buttons, keyboard keys, plus and minus repeat
 * buttons or a 12-hour toggle, and the confirm handler writes strTime and closes the dialog. The
 * field being edited is tracked by mode (0 for the hour, 1 for the minute) and shown by which of
 * line1 and line2 is visible; both lines share one animated brush. Each value is shown in a pair
 * of labels kept equal, label01/label02 for the hour and label11/label12 for the minute, and
 * handlers read label01 and label11 back as the current text. Keyboard input is turned into button
 * clicks through PerformClick, so it runs the same handlers as the mouse.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;

namespace Heart2 {
    /// <summary>
    /// Window10キー時刻.xaml の相互作用ロジック
    /// </summary>
    public partial class Window10キー時刻 : Window {
        /// <summary>
        /// Hour text of up to two digits. Most handlers reload it from label01 first, so the label
        /// is the real store.
        /// </summary>
        public string datHH;
        /// <summary>
        /// Minute text, reloaded from label11 in the same way.
        /// </summary>
        public string datMM;
        /// <summary>
        /// Result the caller reads after the dialog closes: "" when both fields were empty,
        /// otherwise a zero-padded "HH:MM".
        /// </summary>
        public string strTime;
        /// <summary>
        /// 0 while the hour is edited, 1 for the minute; it selects which field the digits and the
        /// plus and minus buttons change.
        /// </summary>
        private int mode;
        /// <summary>
        /// One brush drives both underlines, so whichever line is visible blinks. anima fades it
        /// from red to DarkSeaGreen over two seconds and back, forever.
        /// </summary>
        private SolidColorBrush brush;
        private ColorAnimation anima;

        /// <summary>
        /// When nonzero, DoStuff leaves the pointer position alone.
        /// </summary>
        public int fカーソル自動移動;

        public Window10キー時刻() {
            InitializeComponent();
            // Deferred to Loaded because PointToScreen needs the window to be connected to a
            // presentation source, which it is not yet during the constructor.
            this.Loaded += (s, e) => {
                DoStuff();
            };

            // Editing starts on the hour field, with its underline shown.
            mode = 0;
            line1.Visibility = Visibility.Visible;
            line2.Visibility = Visibility.Hidden;

            datHH = "";
            label01.Content = datHH;
            label02.Content = datHH;

            datMM = "";
            label11.Content = datMM;
            label12.Content = datMM;

            brush = new SolidColorBrush(Colors.Red);
            line1.Stroke = brush;
            line2.Stroke = brush;

            anima = new ColorAnimation(Colors.Red, Colors.DarkSeaGreen, new Duration(TimeSpan.FromSeconds(2.0)));
            anima.RepeatBehavior = RepeatBehavior.Forever;
            anima.AutoReverse = true;
            // Started here so the highlight blinks from the moment the window opens.
            brush.BeginAnimation(SolidColorBrush.ColorProperty, anima);
        }

        private void DoStuff() {
            if (fカーソル自動移動 != 0) {
                return;
            }

            // Translating (0,0) into the window itself gives (0,0), and PointToScreen turns that
            // into the window's top-left corner in screen pixels. The point passed on lies 150 to
            // the right of that corner and 250 below it.
            Point pSub = this.TranslatePoint(new Point(0.0, 0.0), this);
            Point pMain = this.PointToScreen(pSub);

            Win32Class.SetPosition((int)(pMain.X + 150), (int)(pMain.Y + 250));
        }

        /// <summary>
        /// An empty string fills in the current clock time without padding, so 9:05 becomes "9" and
        /// "5". Any other string must contain a ':' so that datt has at least two parts; the text
        /// on either side goes into the hour and minute labels as given.
        /// </summary>
        public void SetDefault(string dat) {
            String[] datt;
            if (dat == "") {
                //空白の場合は時刻取得してデフォルトにする
                DateTime t = DateTime.Now;
                int HH = t.Hour;
                int MM = t.Minute;
                label01.Content = HH.ToString();
                label02.Content = HH.ToString();
                label11.Content = MM.ToString();
                label12.Content = MM.ToString();
                return;
            }

            datt = dat.Split(':');
            label01.Content = datt[0];
            label02.Content = datt[0];
            label11.Content = datt[1];
            label12.Content = datt[1];
        }

        /// <summary>
        /// Reset works in two stages. The first press clears only the field being edited, if it has
        /// text. When that field is already empty, both fields are cleared and editing returns to
        /// the hour. For example, in minute mode with "30", one press clears only the minute and a
        /// second press clears both.
        /// </summary>
        private void Button_Click_1(object sender, RoutedEventArgs e) {
            //文字列リセットボタン
            datHH = (string)label01.Content;
            datMM = (string)label11.Content;
            if (mode == 0 && datHH != "") {
                //HH文字列リセット
                datHH = "";
                label01.Content = datHH;
                label02.Content = datHH;
                return;
            }
            if (mode == 1 && datMM != "") {
                //MM文字列リセット
                datMM = "";
                label11.Content = datMM;
                label12.Content = datMM;
                return;
            }

            //HHMM文字列リセット
            datHH = "";
            label01.Content = datHH;
            label02.Content = datHH;

            datMM = "";
            label11.Content = datMM;
            label12.Content = datMM;

            mode = 0;
            line1.Visibility = Visibility.Visible;
            line2.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Confirm. Empty or unparsable parts count as 0 and each part is padded to two digits, so
        /// hour "9" and minute "5" give "09:05", and an empty hour with minute "30" gives "00:30".
        /// </summary>
        private void Button_Click_2(object sender, RoutedEventArgs e) {
            //決定ボタン
            datHH = (string)label01.Content;
            datMM = (string)label11.Content;

            // Both fields empty means no time was entered, so the caller gets "" rather than
            // "00:00".
            if (datHH == "" && datMM == "") {
                strTime = "";
                // Setting DialogResult closes a window that was opened with ShowDialog.
                DialogResult = true;
                return;
            }

            int i;
            int.TryParse(datHH, out i);
            int j;
            int.TryParse(datMM, out j);
            strTime = string.Format("{0:00}:{1:00}", i, j);

            if (Tab1.f10keyBeep) {
                System.Console.Beep(600, 100);
            }

            DialogResult = true;
        }

        /// <summary>
        /// Appends the pressed digit to the active field and keeps at most its last two characters.
        /// If the result is out of range, the field restarts with the new digit alone. For example,
        /// hour "2" then 5 gives "25", which is over 23, so the field becomes "5"; hour "12" then 3
        /// gives "123", which is trimmed to "23" and kept.
        /// </summary>
        private void btn_Click(object sender, RoutedEventArgs e) {
            // 0-9ボタン

            int i;
            string dat1 = "";

            if (Tab1.f10keyBeep) {
                System.Console.Beep(400, 100);
            }

            if (sender == btn0) {
                dat1 = "0";
            }
            if (sender == btn1) {
                dat1 = "1";
            }
            if (sender == btn2) {
                dat1 = "2";
            }
            if (sender == btn3) {
                dat1 = "3";
            }
            if (sender == btn4) {
                dat1 = "4";
            }
            if (sender == btn5) {
                dat1 = "5";
            }
            if (sender == btn6) {
                dat1 = "6";
            }
            if (sender == btn7) {
                dat1 = "7";
            }
            if (sender == btn8) {
                dat1 = "8";
            }
            if (sender == btn9) {
                dat1 = "9";
            }

            if (mode == 0) {
                datHH = (string)label01.Content + dat1;
                if (datHH.Length > 2) {
                    datHH = datHH.Substring(datHH.Length - 2);
                }
                int.TryParse(datHH, out i);
                if (i > 23) {
                    datHH = dat1;
                }
                label01.Content = datHH;
                label02.Content = datHH;
            } else {
                // Minutes follow the same rule with 59 as the limit: "7" then 5 gives "75", so the
                // field becomes "5".
                datMM = (string)label11.Content + dat1;
                if (datMM.Length > 2) {
                    datMM = datMM.Substring(datMM.Length - 2);
                }
                int.TryParse(datMM, out i);
                if (i > 59) {
                    datMM = dat1;
                }
                label11.Content = datMM;
                label12.Content = datMM;
            }

        }

        /// <summary>
        /// Toggles between hour and minute editing. The Tab key reaches this handler through
        /// Window_KeyDown.
        /// </summary>
        private void btnP_Click(object sender, RoutedEventArgs e) {
            // ・ボタン (HHとMM入力位置を切り替え)

            if (Tab1.f10keyBeep) {
                System.Console.Beep(600, 100);
            }

            if (mode == 0) {
                mode = 1;
                line1.Visibility = Visibility.Hidden;
                line2.Visibility = Visibility.Visible;
            } else {
                mode = 0;
                line1.Visibility = Visibility.Visible;
                line2.Visibility = Visibility.Hidden;
            }
            // Removing and re-adding the animation restarts it from red, so the newly shown
            // underline begins its blink from the start.
            brush.BeginAnimation(SolidColorBrush.ColorProperty, null);
            brush.BeginAnimation(SolidColorBrush.ColorProperty, anima);
        }

        /// <summary>
        /// Flips the hour between morning and afternoon by adding or subtracting 12: "9" becomes
        /// "21" and "21" becomes "9". An empty or out-of-range hour counts as 0 and becomes "12".
        /// The minute is left untouched, and the hour is not zero-padded.
        /// </summary>
        private void Button_Click_4(object sender, RoutedEventArgs e) {
            //時刻補完ボタン (午前と午後を12時間で切り替え)
            int i;

            if (Tab1.f10keyBeep) {
                System.Console.Beep(700, 80);
            }

            datHH = (string)label01.Content;
            int.TryParse(datHH, out i);
            if (i < 0 || i > 23) {
                i = 0;
            }

            if (i >= 12) {
                i = i - 12;
            } else {
                i = i + 12;
            }

            datHH = string.Format("{0:0}", i);
            label01.Content = datHH;
            label02.Content = datHH;
        }

        private void errBeep() {
            System.Console.Beep(1080, 100);
            System.Console.Beep(1080, 100);
        }
        /// <summary>
        /// Clicking the hour label selects hour editing, with the same underline switch and
        /// animation restart as btnP_Click.
        /// </summary>
        private void label02_MouseDown(object sender, MouseButtonEventArgs e) {
            mode = 0;
            line1.Visibility = Visibility.Visible;
            line2.Visibility = Visibility.Hidden;
            brush.BeginAnimation(SolidColorBrush.ColorProperty, null);
            brush.BeginAnimation(SolidColorBrush.ColorProperty, anima);
        }

        /// <summary>
        /// Clicking the minute label selects minute editing in the same way.
        /// </summary>
        private void label12_MouseDown(object sender, MouseButtonEventArgs e) {
            mode = 1;
            line1.Visibility = Visibility.Hidden;
            line2.Visibility = Visibility.Visible;
            brush.BeginAnimation(SolidColorBrush.ColorProperty, null);
            brush.BeginAnimation(SolidColorBrush.ColorProperty, anima);
        }

        /// <summary>
        /// Plus button. As a RepeatButton it keeps firing while held. The hour wraps from 23 to 0.
        /// A minute passing 59 resets to 0 and carries one into the hour, which also wraps, so
        /// 23:59 becomes "0" and "0". An empty field counts as 0.
        /// </summary>
        private void RepeatButton_Click_1(object sender, RoutedEventArgs e) {
            //+
            int i;
            if (mode == 0) {
                datHH = (string)label01.Content;
                int.TryParse(datHH, out i);
                i++;
                if (i > 23) {
                    i = 0;
                }
                label01.Content = i.ToString();
                label02.Content = i.ToString();

                return;
            }

            datMM = (string)label11.Content;
            int.TryParse(datMM, out i);
            i++;

            if (i > 59) {
                datHH = (string)label01.Content;
                int j;
                int.TryParse(datHH, out j);
                j++;
                if (j > 23) {
                    j = 0;
                }
                label01.Content = j.ToString();
                label02.Content = j.ToString();
                i = 0;
            }

            label11.Content = i.ToString();
            label12.Content = i.ToString();
        }

        /// <summary>
        /// Minus button, mirroring plus. The hour wraps from 0 to 23, and a minute below 0 becomes
        /// 59 and borrows one from the hour, so 0:00 becomes 23:59. An empty minute counts as 0, so
        /// it also yields 59 and lowers the hour.
        /// </summary>
        private void RepeatButton_Click_2(object sender, RoutedEventArgs e) {
            //-
            int i;

            if (mode == 0) {
                datHH = (string)label01.Content;
                int.TryParse(datHH, out i);
                i--;
                if (i < 0) {
                    i = 23;
                }
                label01.Content = i.ToString();
                label02.Content = i.ToString();

                return;
            }

            datMM = (string)label11.Content;
            int.TryParse(datMM, out i);
            i--;

            if (i < 0) {
                datHH = (string)label01.Content;
                int j;
                int.TryParse(datHH, out j);
                j--;
                if (j < 0) {
                    j = 23;
                }
                label01.Content = j.ToString();
                label02.Content = j.ToString();
                i = 59;
            }

            label11.Content = i.ToString();
            label12.Content = i.ToString();
        }

        /// <summary>
        /// Maps number-row and keypad digits to the digit buttons and Tab to the field switch.
        /// Other keys are ignored here.
        /// </summary>
        private void Window_KeyDown(object sender, KeyEventArgs e) {
            if (e.Key == Key.NumPad0) {
                PerformClick(btn0);
                return;
            }
            if (e.Key == Key.NumPad1) {
                PerformClick(btn1);
                return;
            }
            if (e.Key == Key.NumPad2) {
                PerformClick(btn2);
                return;
            }
            if (e.Key == Key.NumPad3) {
                PerformClick(btn3);
                return;
            }
            if (e.Key == Key.NumPad4) {
                PerformClick(btn4);
                return;
            }
            if (e.Key == Key.NumPad5) {
                PerformClick(btn5);
                return;
            }
            if (e.Key == Key.NumPad6) {
                PerformClick(btn6);
                return;
            }
            if (e.Key == Key.NumPad7) {
                PerformClick(btn7);
                return;
            }
            if (e.Key == Key.NumPad8) {
                PerformClick(btn8);
                return;
            }
            if (e.Key == Key.NumPad9) {
                PerformClick(btn9);
                return;
            }

            if (e.Key == Key.D0) {
                PerformClick(btn0);
                return;
            }
            if (e.Key == Key.D1) {
                PerformClick(btn1);
                return;
            }
            if (e.Key == Key.D2) {
                PerformClick(btn2);
                return;
            }
            if (e.Key == Key.D3) {
                PerformClick(btn3);
                return;
            }
            if (e.Key == Key.D4) {
                PerformClick(btn4);
                return;
            }
            if (e.Key == Key.D5) {
                PerformClick(btn5);
                return;
            }
            if (e.Key == Key.D6) {
                PerformClick(btn6);
                return;
            }
            if (e.Key == Key.D7) {
                PerformClick(btn7);
                return;
            }
            if (e.Key == Key.D8) {
                PerformClick(btn8);
                return;
            }
            if (e.Key == Key.D9) {
                PerformClick(btn9);
                return;
            }

            if (e.Key == Key.Tab) {
                PerformClick(btnP);
                return;
            }


        }
        /// <summary>
        /// Return is caught in the tunnelling preview phase and marked handled so it goes no
        /// further. Confirmation then runs through btnE.
        /// </summary>
        private void Window_PreviewKeyDown(object sender, KeyEventArgs e) {
            // イベントを横取りしてeを上書き
            if (e.Key.Equals(Key.Return)) {
                e.Handled = true;
                PerformClick(btnE);
                return;
            }
        }

        /// <summary>
        /// Presses a button through its UI Automation invoke pattern, which raises its Click event
        /// as a mouse press would. If the peer offers no invoke pattern, nothing happens.
        /// </summary>
        private void PerformClick(Button btn) {
            var peer = UIElementAutomationPeer.CreatePeerForElement(btn);
            var provider = peer.GetPattern(PatternInterface.Invoke) as IInvokeProvider;
            if (provider != null) {
                provider.Invoke();
            }
        }
    }
}
