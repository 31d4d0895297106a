/*
 * Edits a time of day in two text boxes, hours in textBox11 and minutes in textBox12, and converts
 * between them and an "HH:mm" string. SetTime loads the boxes and GetTime checks and returns them.
 * In between, the mouse wheel, the spinner and focus can change them, starting from the current
 * clock time whenever both boxes are empty. Enter moves focus to the next control.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Xceed.Wpf.Toolkit;

namespace Heart2
{
    /// <summary>
    /// uc_timepicker.xaml の相互作用ロジック
    /// </summary>
    public partial class TimePicker : UserControl
    {

        public TimePicker()
        {
            InitializeComponent();

            //任意に（いろいろ方法ありますが）
            textBox11.KeyDown += OnPreviewKeyDown;
            textBox12.KeyDown += OnPreviewKeyDown;
        }
        void OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                var elementWithFocus = sender as UIElement;

                if (elementWithFocus != null)
                {
                    // Find the direction (next/previous)
                    FocusNavigationDirection focusDirection;
                    // Shift+Enter moves focus back and plain Enter moves it forward. Marking the
                    // event handled stops Enter from reaching other handlers.
                    if ((e.KeyboardDevice.Modifiers & ModifierKeys.Shift) != 0)
                    {
                        focusDirection = FocusNavigationDirection.Previous;
                    }
                    else
                    {
                        focusDirection = FocusNavigationDirection.Next;
                    }

                    // Focus the next element
                    elementWithFocus.MoveFocus(
                        new TraversalRequest(focusDirection));

                    // Mark event as handled
                    e.Handled = true;
                }
            }

        }

        public int f初期値表示;  // 0:フォーカス時に空なら現在時刻を表示　0以外:表示しない

        /// <summary>
        /// 時刻が渡されてきたとき
        /// </summary>
        public void SetTime(string time)
        {
            textBox11.Text = "";
            textBox12.Text = "";
            // An empty string leaves both boxes blank. Otherwise the text before the first colon
            // is the hour and the text after it is the minute, each padded to two digits, so "9:5"
            // becomes "09" and "05". Parts that are not numbers stay blank, and no range check is
            // made.
            if (time == "") return;
            string[] ss = time.Split(':');
            if (int.TryParse(ss[0], out int n1)) textBox11.Text = string.Format("{0:00}", n1);
            if (ss.Length > 1 && int.TryParse(ss[1], out int n2)) textBox12.Text = string.Format("{0:00}", n2);
        }
        /// <summary>
        /// 結果を返す
        /// </summary>
        public bool GetTime(out string time)
        {
            time = "";
            textBox11.Text = textBox11.Text.Trim();
            textBox12.Text = textBox12.Text.Trim();
            // When both boxes are empty, this returns success with an empty time. The trimmed text
            // is also written back into the boxes.
            if (textBox11.Text == "" && textBox12.Text == "")
            {
                return true;
            }

            int h, m;
            bool b = int.TryParse(textBox11.Text, out h);
            if (b)
            {
                if (h < 0 || h > 23)
                {
                    b = false;
                }
            }
            // The hour is checked first, so when both are wrong only the hour error shows. A
            // filled hour with an empty minute fails on the minute check.
            if (!b)
            {
                textBox11.Focus();
                MessageBox.Show("時刻エラー", "時刻", MessageBoxButton.OK);
                return false;
            }
            b = int.TryParse(textBox12.Text, out m);
            if (b)
            {
                if (m < 0 || m > 59)
                {
                    b = false;
                }
            }
            if (!b)
            {
                textBox12.Focus();
                MessageBox.Show("時刻エラー", "時刻", MessageBoxButton.OK);
                return false;
            }
            // Example: hour "7" and minute "5" give "07:05".
            time = $"{h:00}:{m:00}";
            return true;
        }

        /// <summary>
        /// 時刻用のマウスホイール処理
        /// </summary>
        private void textBox11_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            int i;
            // An empty picker starts from the current time: the minute box gets the current
            // minute, then the hour is stepped once, so the first turn shows one hour before or
            // after now.
            if (textBox11.Text == "" && textBox12.Text == "")
            {
                DateTime dt = DateTime.Now;
                i = dt.Hour;
                int n = dt.Minute;
                textBox12.Text = string.Format("{0:00}", n);
            }
            else
            {
                if (!int.TryParse(textBox11.Text, out i)) i = 0;
                if (i < 0 || i > 23) i = 0;
            }
            // A negative Delta raises the hour and wraps 23 to 0. The other direction lowers it
            // and wraps 0 to 23 through the temporary 24.
            if (e.Delta < 0)
            {
                // 回転することによる値の増減量は、環境依存
                // k:5,Vista32bit:+120,-120
                i++;
                if (i >= 24) i = 0;
            }
            else
            {
                if (i == 0) i = 24;
                i--;
            }
            textBox11.Text = string.Format("{0:00}", i);
        }
        private void textBox12_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (e.Delta < 0)
            {
                Spin(1);
            }
            else
            {
                Spin(-1);
            }
        }

        /// <summary>
        /// 時刻用のスピンコントロール
        /// </summary>
        private void ButtonSpinner_Spin(object sender, SpinEventArgs e)
        {
            // Wheel spins are skipped here, so the wheel changes the time only through the two
            // MouseWheel handlers. Increase maps to one minute earlier, the same as turning the
            // wheel up.
            if (e.UsingMouseWheel) return;
            if (e.Direction == SpinDirection.Increase)
            {
                Spin(-1);
            }
            else
            {
                Spin(1);
            }
        }
        private void Spin(int flag)
        {
            int h;
            int m;
            if (textBox11.Text == "" && textBox12.Text == "")
            {
                DateTime dt = DateTime.Now;
                h = dt.Hour;
                m = dt.Minute;
            }
            else
            {
                // Text that is not a number counts as 0. Values outside 0 to 23 or 0 to 59 are not
                // corrected.
                if (!int.TryParse(textBox11.Text, out h)) h = 0;
                if (!int.TryParse(textBox12.Text, out m)) m = 0;
            }
            if (flag >= 0)
            {
                // Example: 23:59 plus one minute gives 00:00, and 00:00 minus one gives 23:59.
                m++;
                if (m >= 60)
                {
                    m = 0;
                    h = (h + 1) % 24;
                }
            }
            else
            {
                if (m == 0)
                {
                    m = 59;
                    if (h == 0)
                    {
                        h = 24;
                    }
                    h--;
                }
                else
                {
                    m--;
                }
            }

            textBox11.Text = string.Format("{0:00}", h);
            textBox12.Text = string.Format("{0:00}", m);
        }

        /// <summary>入力欄にフォーカスが来たとき</summary>
        private void textBox_GotFocus(object sender, RoutedEventArgs e)
        {
            // SelectAll is queued on the dispatcher so it runs after the current focus handling
            // has finished.
            Action actionTextSelection = ((TextBox)sender).SelectAll;
            if (f初期値表示 != 0)
            {
                this.Dispatcher.BeginInvoke(actionTextSelection);
            }
            else
            {
                // With f初期値表示 left at its default of 0, an empty picker shows the current time as
                // soon as it gets focus.
                if (textBox11.Text == "" && textBox12.Text == "")
                {
                    DateTime dt = DateTime.Now;
                    textBox11.Text = string.Format("{0:00}", dt.Hour);
                    textBox12.Text = string.Format("{0:00}", dt.Minute);
                }
                this.Dispatcher.BeginInvoke(actionTextSelection);
            }
        }
    }
}
