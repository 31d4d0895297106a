/*
 * Lets the user start or cancel a countdown kept in mTab1.timerCount and set an alarm volume, both
 * stored in mainWindow.profile. The window only sets that count and starts mTab1's timer; its own
 * 300 ms timer just refreshes the minute and second labels. timerFlag tracks the view: 0 shows the
 * pickers and a start button, 1 the running count and a reset button. A negative count means no
 * countdown.
 */
using Microsoft.Win32;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Heart2
{
    // タイマー設定ウィンドウ
    public partial class Tab3_7 : Window
    {
        public MainWindow mainWindow;

        public Tab1 mTab1;

        private DispatcherTimer dispatcherTimer1;

        int timerFlag;

        public Tab3_7()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            dispatcherTimer1 = new DispatcherTimer(DispatcherPriority.Normal);
            dispatcherTimer1.Interval = new TimeSpan(0, 0, 0, 0, 300);        //表示は300ms毎
            dispatcherTimer1.Tick += new EventHandler(this.dispatcherTimer_Tick);
            dispatcherTimer1.Start();

            if (mTab1.timerCount < 0)
            {
                disp2();
            }
            else
            {
                disp1(mTab1.timerCount);
            }

            int n;
            // Setting the slider raises slider_ValueChanged when the value changes, which writes
            // it back.
            n = mainWindow.profile.ReadInt("記入", "AlarmVolume", "80");
            slider.Value = n;
        }


        private void button1_Click(object sender, RoutedEventArgs e)
        {
            if (timerFlag == 0)
            {
                int n分 = comboBox1.SelectedIndex;
                if (n分 < 0) { n分 = 0; }
                int n秒 = comboBox2.SelectedIndex;
                if (n秒 < 0) { n秒 = 0; }

                // E.g. picker indices 2 and 3 give 2*60 + 3*5 = 135 seconds; a zero total falls
                // back to 300.
                int n = n分 * 60 + n秒 * 5;
                if (n <= 0) { n = 300; }

                mTab1.timerCount = n;
                mTab1.dispatcherTimer.Start();
                mainWindow.profile.WriteInt("記入", "タイマー", n);

                disp1(n);
            }
            else
            {
                mTab1.timerCount = -2;     //止める

                disp2();
            }
        }


        // タイマー管理
        private void dispatcherTimer_Tick(object sender, EventArgs e)
        {
            // Switches back to the pickers once the count turns negative; otherwise shows whatever
            // count mTab1 currently holds.
            if (timerFlag == 0) { return; }
            if (mTab1.timerCount < 0)
            {
                disp2();
                return;
            }

            int n = mTab1.timerCount;

            label1.Content = string.Format("{0}", n / 60);
            label2.Content = string.Format("{0}", n % 60);

        }


        void disp1(int n)
        {
            button1.Content = "リセット";
            timerFlag = 1;
            label1.Content = string.Format("{0}", n / 60);
            label2.Content = string.Format("{0}", n % 60);

            label1.Visibility = Visibility.Visible;
            label2.Visibility = Visibility.Visible;
            comboBox1.Visibility = Visibility.Hidden;
            comboBox2.Visibility = Visibility.Hidden;

        }

        void disp2()
        {
            button1.Content = "スタート";
            timerFlag = 0;
            // E.g. a saved 135 gives minute index 2 and second index 15/5 = 3; remainders under 5
            // seconds are dropped.
            int n = mainWindow.profile.ReadInt("記入", "タイマー", "300");

            comboBox1.SelectedIndex = n / 60;
            comboBox2.SelectedIndex = (n % 60) / 5;

            comboBox1.Visibility = Visibility.Visible;
            comboBox2.Visibility = Visibility.Visible;

            label1.Visibility = Visibility.Hidden;
            label2.Visibility = Visibility.Hidden;

        }






        private void button3_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }


        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Stops only this window's refresh timer; mTab1's timer is not touched here.
            dispatcherTimer1.Stop();
        }

        private void slider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (mainWindow == null) { return; }
            int hh = (int)slider.Value;
            mainWindow.profile.WriteInt("記入", "AlarmVolume", hh);
        }
    }
}
