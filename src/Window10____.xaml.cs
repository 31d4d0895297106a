/*
 * Numeric pad for entering a weight as decimal text, shown as a modal dialog that the caller may
 * seed with SetDefault and reads back from dat once it closes. Digits and a single decimal point
 * build dat, capped at seven characters and at MainWindow.cs体重.Max, and the plus and minus repeat
 * buttons step the displayed value by 0.1. A pending two-operand calculation is held in soc and op
 * and completed by btnE_Click, which the confirm handler also calls. After a calculation result or
 * a step, the value lives only in label01 while dat is emptied, so the next digit starts a fresh
 * entry. Keys are mapped to button clicks through PerformClick.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Windows.Input;
using System.Windows.Threading;

namespace Heart2 {
    /// <summary>
    /// Window10キー体重.xaml の相互作用ロジック
    /// </summary>
    public partial class Window10キー体重 : Window {
        /// <summary>
        /// Text being typed, and also the result the caller reads after confirmation; "" means no
        /// value.
        /// </summary>
        public string dat;
        /// <summary>
        /// Left operand of a pending calculation.
        /// </summary>
        private double soc;
        /// <summary>
        /// Pending operation: 1 divides, 2 multiplies, 3 subtracts, 4 adds, and 0 means none.
        /// </summary>
        private int op;

        /// <summary>
        /// When nonzero, DoStuff skips moving the pointer.
        /// </summary>
        public int fカーソル自動移動;

        public Window10キー体重() {
            InitializeComponent();
            // Deferred to Loaded because PointToScreen needs the window to be connected to a
            // presentation source.
            this.Loaded += (s, e) => {
                DoStuff();
            };

            
            dat = "";
            label01.Content = dat;
            label02.Content = dat;

        }

        private void DoStuff() {
            if (fカーソル自動移動 != 0) {
                return;
            }

            // Gives the window's top-left corner in screen pixels. The point passed on lies 150 to
            // the right of it and 250 below it.
            Point pSub = this.TranslatePoint(new Point(0.0, 0.0), this);
            Point pMain = this.PointToScreen(pSub);

            Win32Class.SetPosition((int)(pMain.X + 150), (int)(pMain.Y + 250));
        }

        /// <summary>
        /// Shows the given text in both labels but leaves dat as it was, which is empty after
        /// construction. The first digit typed therefore replaces the default, while confirming
        /// without typing returns the default, because confirm reads label01.
        /// </summary>
        public void SetDefault(string dat) {
            label01.Content = dat;
            label02.Content = dat;
        }

        /// <summary>
        /// Clear button. It also drops any pending calculation.
        /// </summary>
        private void Button_Click_1(object sender, RoutedEventArgs e) {
            dat = "";
            label01.Content = dat;
            label02.Content = dat;
            op = 0;
            soc = 0;
        }

        /// <summary>
        /// Confirm. Any pending calculation is finished first, then the shown text is checked. Zero
        /// or unparsable text is returned as "", and a value above MainWindow.cs体重.Max beeps and
        /// keeps the dialog open. Anything else closes the dialog with dat holding the label text.
        /// </summary>
        private void Button_Click_2(object sender, RoutedEventArgs e) {
            double d;

            dat = (string)label01.Content;
            if (dat == "") {
                DialogResult = true;
                return;
            }

            // btnE_Click empties dat after showing its result, so the value is read back from the
            // label.
            if (op != 0) {
                btnE_Click(sender, e);
                dat = (string)label01.Content;
            }
            if (!double.TryParse(dat, out d)) {
                dat = "";
            }
            if (d == 0) {
                dat = "";
            }

            if (d > MainWindow.cs体重.Max) {
                errBeep();
                return;
            }

            if (Tab1.f10keyBeep) {
                System.Console.Beep(600, 100);
            }

            DialogResult = true;
        }

        /// <summary>
        /// Digit entry. Once dat has seven characters, further digits are ignored without a beep.
        /// </summary>
        private void btn_Click(object sender, RoutedEventArgs e) {

            if (dat.Length >= 7) {
                return;
            }

            if (Tab1.f10keyBeep) {
                System.Console.Beep(400, 100);
            }

            string dat1 = "";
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

            // A lone "0" is dropped, so "0" then 5 gives "5", while "0." keeps its zero.
            if (dat == "0") {
                dat = "";
            }

            // If appending the digit makes the value exceed MainWindow.cs体重.Max, entry restarts
            // with the new digit alone.
            dat = dat + dat1;
            double a;
            if (double.TryParse(dat, out a)) {
                if (a > MainWindow.cs体重.Max) {
                    dat = dat1;
                }
            }

            label01.Content = dat;
            label02.Content = dat;

        }

        /// <summary>
        /// Decimal point. It is accepted only once and beeps when dat is full; an empty entry gets
        /// a leading zero, giving "0.".
        /// </summary>
        private void btnP_Click(object sender, RoutedEventArgs e) {
            if (dat.Length >= 7) {
                errBeep();
                return;
            }

            if (Tab1.f10keyBeep) {
                System.Console.Beep(600, 100);
            }

            if (dat.IndexOf('.') >= 0) {
                return;
            }
            if (dat.Length == 0) {
                dat = "0";
            }

            dat = dat + ".";

            label01.Content = dat;
            label02.Content = dat;
        }

        /// <summary>
        /// Applies op to soc and the typed value, then clears both so the calculation runs only
        /// once. Unparsable input counts as 0, and an unknown op only resets the state.
        /// </summary>
        private void btnE_Click(object sender, RoutedEventArgs e) {
            double d;
            double b = 0;

            if (op == 0) {
                soc = 0;
                return;
            }

            if (!double.TryParse(dat, out d)) {
                d = 0;
            }

            if (op == 1) {
                b = soc / d;
            } else if (op == 2) {
                b = soc * d;
            } else if (op == 3) {
                b = soc - d;
            } else if (op == 4) {
                b = soc + d;
            } else {
                op = 0;
                soc = 0;
                return;
            }

            op = 0;
            soc = 0;

            // Keeps one decimal place, dropped when it is zero. 65.0 formats as "65.0", which
            // contains ".0", so "#0" gives "65"; 65.4 stays "65.4".
            dat = b.ToString("#0.0");
            if (dat.IndexOf(".0") >= 0) {
                dat = b.ToString("#0");
            }
            // A result longer than seven characters could not be edited further, so it is
            // discarded with an error beep.
            if (dat.Length > 7) {
                errBeep();
                dat = "";
            }

            label01.Content = dat;
            label02.Content = dat;
            // Emptied so the next digit starts a new number, while the label keeps showing the
            // result.
            dat = "";
        }

        private void errBeep() {
            MainWindow.ErrBeep();
        }

        /// <summary>
        /// Works on the displayed value, reparsed each step so rounding does not build up; e.g.
        /// "65" becomes "65.1". dat is cleared afterwards, so the next typed digit starts afresh.
        /// </summary>
        private void RepeatButton_Click_1(object sender, RoutedEventArgs e) {
            double d;

            dat = (string)label01.Content;
            if (!double.TryParse(dat, out d)) {
                d = 0;
            }

            d = d + 0.1;
            if (d > MainWindow.cs体重.Max) {
                errBeep();
                return;
            }

            dat = d.ToString("#0.0");
            label01.Content = dat;
            label02.Content = dat;
            dat = "";
        }

        /// <summary>
        /// Steps the shown value down by 0.1. Reaching exactly zero clears the field, so "0.1"
        /// becomes empty. Going below zero beeps and leaves the value as it was, so an empty field,
        /// read as 0, cannot be stepped down.
        /// </summary>
        private void RepeatButton_Click_2(object sender, RoutedEventArgs e) {
            double d;

            dat = (string)label01.Content;
            if (!double.TryParse(dat, out d)) {
                d = 0;
            }

            d = d - 0.1;
            if (d == 0) {
                dat = "";
                label01.Content = "";
                label02.Content = "";
                return;
            }

            if (d < 0) {
                errBeep();
                return;
            }

            dat = d.ToString("#0.0");
            label01.Content = dat;
            label02.Content = dat;
            dat = "";
        }
        /// <summary>
        /// Number-row and keypad digits go to the digit buttons, and the keypad decimal key goes to
        /// btnP. Any other key beeps.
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
            if (e.Key == Key.Decimal) {
                PerformClick(btnP);
                return;
            }
            errBeep();
        }

        /// <summary>
        /// Return is caught in the preview phase and marked handled so it goes no further, and btnE
        /// is invoked instead.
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
        /// Invokes the button through UI Automation, raising its Click event as a mouse press
        /// would, so key presses reuse the button handlers.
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
