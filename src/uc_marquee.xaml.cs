/*
 * Scrolls one of two messages from right to left across the control, alternating when both are
 * set, driven by a DispatcherTimer on the UI thread. Each cycle has two phases. A setup tick
 * (LedFlg 0) places the chosen message at the right edge and switches to 40 ms ticks. Each
 * following tick then moves it 1 pixel left until it has fully left the control, after which the
 * text is cleared and a 3-second pause comes before the next setup tick. textBlock91 and
 * textBlock92 always get the same text and margin. dataSet must supply a non-empty message before
 * start, and stop takes effect on the next tick.
 */
using System;
using System.Data.OleDb;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Markup;
using System.Windows.Threading;

namespace Heart2 {
    /// <summary>
    /// Marquee.xaml の相互作用ロジック
    /// </summary>
    public partial class Marquee : UserControl {
        private DispatcherTimer dispatcherTimer1 = null;
        /// <summary>
        /// LedPos is the left margin of both text blocks in pixels. LedFlg 0 means the next tick
        /// sets up a new pass, and 1 means a pass is scrolling.
        /// </summary>
        private int LedPos;
        private int LedFlg;
        private string LedMsg1 = "";
        private string LedMsg2 = "";
        private object syncObject = new object();

        /// <summary>
        /// LedStep selects the message: 0 shows LedMsg1 and 1 shows LedMsg2.
        /// </summary>
        public int LedStep;
        private int stopFlag;

        public Marquee() {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e) {
            textBlock91.Text = "";
            textBlock92.Text = "";
            LedPos = 0;
        }

        /// <summary>
        /// The lock pairs with the one in the tick handler so both messages change together. New
        /// text appears from the next pass, because a running pass keeps its text.
        /// </summary>
        public void dataSet(string msg1, string msg2) {
            lock (syncObject) {
                LedMsg1 = msg1;
                LedMsg2 = msg2;
            }
        }
        public void stop() {
            stopFlag = 1;
        }
        public void start() {
            // Does not start when both messages are empty. The first tick comes after 1 second,
            // and the negative margin keeps the text off the left edge until then.
            if (LedMsg1 == "" && LedMsg2 == "")
                return;
            dispatcherTimer1 = new DispatcherTimer(DispatcherPriority.Normal);
                dispatcherTimer1.Interval = new TimeSpan(0, 0, 0, 1);        // 1秒

                dispatcherTimer1.Tick += new EventHandler(dispatcherTimer_Tick1);

                LedPos = 0 - (int)textBlock91.ActualWidth;
                textBlock91.Margin = new Thickness(LedPos, 0, 0, 0);
                textBlock92.Margin = new Thickness(LedPos, 0, 0, 0);

                // With no first message, scrolling starts on the second one.
                if (LedMsg1 == "")
                    LedStep = 1;
                

                dispatcherTimer1.Start();
                stopFlag = 0;

                LedFlg = 0;
        }

        private void dispatcherTimer_Tick1(object sender, EventArgs e) {
            if (stopFlag != 0) {
                dispatcherTimer1.Stop();
                textBlock91.Text = textBlock92.Text = "";
                return;
            }

            if (LedFlg == 0) {
                dispatcherTimer1.Interval = new TimeSpan(0, 0, 0, 0, 40);
                // Each pass starts at the control's right edge. At 1 pixel per 40 ms tick, text
                // 200 pixels wide crossing a 400-pixel control takes 601 ticks, about 24 seconds.
                LedPos = (int)this.ActualWidth;
                if (LedPos < 0)
                    LedPos = 0;
                textBlock91.Margin = new Thickness(LedPos, 0, 0, 0);
                textBlock92.Margin = new Thickness(LedPos, 0, 0, 0);
                lock (syncObject) {
                    if (LedStep == 0) {
                        textBlock91.Text = textBlock92.Text = LedMsg1;
                    }
                    else {
                        textBlock91.Text = textBlock92.Text = LedMsg2;
                    }
                    LedFlg = 1;
                }
                return;
            }

            LedPos -= 1;
            if (LedPos >= 0 - textBlock91.ActualWidth)
            {                           // スクロール中
                textBlock91.Margin = new Thickness(LedPos, 0, 0, 0);
                textBlock92.Margin = new Thickness(LedPos, 0, 0, 0);
                return;
            }

            // ここでチェンジする
            LedFlg = 0;
            textBlock91.Text = textBlock92.Text = "";

            // When only one message is non-empty, LedStep is pinned to it. With both set, LedStep
            // toggles between 0 and 1 so the messages alternate. Every branch waits 3 seconds
            // before the next pass.
            if (LedMsg1 == "")
            {
                dispatcherTimer1.Interval = new TimeSpan(0, 0, 0, 3);
                LedStep = 1;
                return;
            }

            if (LedMsg2 == "")
            {
                dispatcherTimer1.Interval = new TimeSpan(0, 0, 0, 3);
                LedStep = 0;
                return;
            }

            LedStep = (LedStep + 1) % 2;
            if (LedStep == 0)
            {
                dispatcherTimer1.Interval = new TimeSpan(0, 0, 0, 3);
            }
            else
            {
                dispatcherTimer1.Interval = new TimeSpan(0, 0, 0, 3);
            }
        }

        private void aMenuItem_Click(object sender, RoutedEventArgs e) {
            // If IsChecked is true at click time, the item is unchecked and scrolling restarts
            // when the timer is missing or stopped. If it is false, the item is checked and
            // scrolling stops on the next tick, so a checked item goes with a stopped marquee.
            if (aMenuItem.IsChecked) {
                if (dispatcherTimer1 == null) {
                    aMenuItem.IsChecked = false;
                    start();
                    return;                
                }
                if (!dispatcherTimer1.IsEnabled) {
                    aMenuItem.IsChecked = false;
                    start();
                    return;                
                }
            }
            else {
                aMenuItem.IsChecked = true;
                stopFlag = 1;
            }

        }

        public void run(int mode) {
            // Mode 0 checks the item and stops scrolling. Any other mode unchecks it and starts
            // scrolling, unless the timer is already running.
            if (mode == 0) {
                    aMenuItem.IsChecked = true;
                    stopFlag = 1;
                    return;
            }

            if (dispatcherTimer1 == null) {
                aMenuItem.IsChecked = false;
                start();
                return;
            }
            if (!dispatcherTimer1.IsEnabled) {
                aMenuItem.IsChecked = false;
                start();
                return;                
            }            


        }
    }
}
