/*
 * Runs a dialog that edits one entry of lst at a time, the entry at index rec_no, so the caller
 * must set lst and rec_no before the window loads. Load copies the entry's data, note and eColor
 * into textBox1, textBox2 and the three radio buttons. Save writes them back, with commas turned
 * into spaces and double quotes into single quotes. The two navigation handlers always Save first,
 * move rec_no by one, slide the labels into place and call Load again. The OK button and the
 * Return key both Save and close the dialog with DialogResult true.
 */
using System;
using System.Collections.Generic;
using System.Media;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;

namespace Heart2
{
    /// <summary>
    /// Tab6_5.xaml の相互作用ロジック
    /// </summary>
    
    public partial class Tab6_5 : Window
    {
        public MainWindow mainWindow = null;
        public List<Tab6_4.Book> lst;
        public int rec_no = 0;
        public Tab6_5()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            Load();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Save();
            this.DialogResult = true;
        }

        /// <summary>
        /// Shared by all ten digit buttons: the sender is matched against btn0 to btn9 and its
        /// digit is appended, so a sender outside that set appends an empty string and leaves the
        /// text unchanged.
        /// </summary>
        private void btn_Click(object sender, RoutedEventArgs e)
        {
            string txt = textBox1.Text;
            string str = "";
            if (sender == btn0) str = "0";
            if (sender == btn1) str = "1";
            if (sender == btn2) str = "2";
            if (sender == btn3) str = "3";
            if (sender == btn4) str = "4";
            if (sender == btn5) str = "5";
            if (sender == btn6) str = "6";
            if (sender == btn7) str = "7";
            if (sender == btn8) str = "8";
            if (sender == btn9) str = "9";
            textBox1.Text = txt + str;
        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            textBox1.Text = "";

        }

        /// <summary>
        /// Unlike the digit buttons, this replaces the whole text with the marker for btn10, btn11
        /// or btn12 rather than appending it.
        /// </summary>
        private void Button_Click_2(object sender, RoutedEventArgs e)
        {
            string str = "";
            if (sender == btn10) str = "[－]";
            if (sender == btn11) str = "[＋]";
            if (sender == btn12) str = "[±]";
            textBox1.Text = str;
        }

        private void btnP_Click(object sender, RoutedEventArgs e)
        {
            string txt = textBox1.Text;
            textBox1.Text = txt + ".";
        }

        /// <summary>
        /// Save runs before the bounds check, so edits are kept even when the step is refused at
        /// rec_no 0. label10 and label20 show the current entry, DoEvents lets them render, and
        /// label11 and label21 then slide from Canvas.Top 30 to 0 over 400 ms showing the previous
        /// entry. For example, at rec_no 3 the lower labels show entry 3 and the sliding labels
        /// bring in entry 2.
        /// </summary>
        private void Button_Click11(object sender, RoutedEventArgs e)
        {
            Save();
            if (rec_no == 0)
            {
                MainWindow.ErrBeep();
                return;
            }

            label10.Content = lst[rec_no].検査項目;
            label20.Content = lst[rec_no].基準範囲;
            DoEvents();

            var da = new DoubleAnimation()
            {
                From = 30,
                To = 0,
                Duration = TimeSpan.FromMilliseconds(400)
            };
            label11.BeginAnimation(Canvas.TopProperty, da);

            var da2 = new DoubleAnimation()
            {
                From = 30,
                To = 0,
                Duration = TimeSpan.FromMilliseconds(400)
            };
            label21.BeginAnimation(Canvas.TopProperty, da2);

            rec_no--;
            label11.Content = lst[rec_no].検査項目;
            label21.Content = lst[rec_no].基準範囲;
            Load();
        }

        /// <summary>
        /// Mirrors Button_Click11, but steps forward and slides the labels in from -30. With
        /// lst.Count 5, rec_no 4 is the last index, so it beeps and stays.
        /// </summary>
        private void Button_Click12(object sender, RoutedEventArgs e)
        {
            Save();
            if (rec_no >= lst.Count - 1)
            {
                MainWindow.ErrBeep();
                return;
            }

            label10.Content = lst[rec_no].検査項目;
            label20.Content = lst[rec_no].基準範囲;
            DoEvents();

            var da = new DoubleAnimation()
            {
                From = -30,
                To = 0,
                Duration = TimeSpan.FromMilliseconds(400)
            };
            label11.BeginAnimation(Canvas.TopProperty, da);

            var da2 = new DoubleAnimation()
            {
                From = -30,
                To = 0,
                Duration = TimeSpan.FromMilliseconds(400)
            };
            label21.BeginAnimation(Canvas.TopProperty, da2);

            rec_no++;
            label11.Content = lst[rec_no].検査項目;
            label21.Content = lst[rec_no].基準範囲;
            Load();
        }
        /// <summary>
        /// Ticks each radio button on its own comparison, then colours textBox1 the same way
        /// radio_Click does. A null background returns the box to its default look. Focus goes to
        /// textBox1 so typing lands there at once.
        /// </summary>
        private void Load()
        {
            if (rec_no < 0) return;

            label11.Content = lst[rec_no].検査項目;
            label21.Content = lst[rec_no].基準範囲;
            textBox1.Text = lst[rec_no].data;
            textBox2.Text = lst[rec_no].note;
            radio0.IsChecked = (lst[rec_no].eColor == ExamColor1.無し);
            radio1.IsChecked = (lst[rec_no].eColor == ExamColor1.黄色);
            radio2.IsChecked = (lst[rec_no].eColor == ExamColor1.赤色);

            ExamColor1 eColor;
            eColor = lst[rec_no].eColor;
            switch (eColor)
            {
                case ExamColor1.無し:
                    textBox1.Background = null;
                    break;
                case ExamColor1.黄色:
                    textBox1.Background = Brushes.Gold;
                    break;
                case ExamColor1.赤色:
                    textBox1.Background = Brushes.Pink;
                    break;
            }
            Keyboard.Focus(textBox1);
        }
        /// <summary>
        /// Text loaded from lst or set without typing can still hold commas or double quotes, so
        /// both are replaced again here. n stays 0 unless radio1 or radio2 is checked, and is cast
        /// straight to ExamColor1.
        /// </summary>
        private void Save()
        {
            string txt = textBox1.Text;
            txt = txt.Replace(',', ' ');
            lst[rec_no].data = txt.Replace('\"', '\'');

            txt = textBox2.Text;
            txt = txt.Replace(',', ' ');
            lst[rec_no].note = txt.Replace('\"', '\'');

            int n = 0;
            if (radio1.IsChecked == true) n = 1;
            if (radio2.IsChecked == true) n = 2;
            lst[rec_no].eColor = (ExamColor1)n;
        }

        /// <summary>
        /// Beeps with false for radio0 and true for the others, then repaints textBox1 with the
        /// same brushes that Load uses.
        /// </summary>
        private void radio_Click(object sender, RoutedEventArgs e)
        {
            if (sender == radio0)
            {
                MainWindow.SwitchBeep(false);
            }
            else
            {
                MainWindow.SwitchBeep(true);
            }
            if (radio0.IsChecked == true) textBox1.Background = null;
            if (radio1.IsChecked == true) textBox1.Background = Brushes.Gold;
            if (radio2.IsChecked == true) textBox1.Background = Brushes.Pink;
        }

        /// <summary>
        /// Blocks typed commas and double quotes before they reach the box, with a 1080 Hz beep for
        /// 100 ms.
        /// </summary>
        private void textBox1_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (e.Text == ",")
            {
                Console.Beep(1080, 100);
                e.Handled = true;
            }

            if (e.Text == "\"")
            {
                Console.Beep(1080, 100);
                e.Handled = true;
            }
        }

        private void textBox1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                Save();
                this.DialogResult = true;
            }
        }

        /// <summary>
        /// Pushes a nested dispatcher frame and queues a Background-priority callback that ends it.
        /// Work queued at higher priority, such as layout and rendering, runs first, and PushFrame
        /// returns once the callback runs.
        /// </summary>
        public void DoEvents()
        {
            Func<object, object> exitFrames = (f) => { ((DispatcherFrame)f).Continue = false; return null; };

            var f = new DispatcherFrame();
            Dispatcher.CurrentDispatcher.BeginInvoke(
                DispatcherPriority.Background, new DispatcherOperationCallback(exitFrames), f);
            Dispatcher.PushFrame(f);

        }
    }
}
