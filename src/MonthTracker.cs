/*
 * Shows a year-and-month label pair and steps a stored month back or forward by one month or one
 * year, sliding the new label in over 400 ms. SetDate sets both the position rp and the upper
 * bound today, and the lower bound is ten years before today. A successful step ends in EventSet,
 * which raises the bubbling ValueChanged event so a parent can read rp. A refused step beeps and
 * raises nothing.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;
using System.Windows.Media.Animation;
using Xceed.Wpf.Toolkit;

namespace Heart2
{
    /// <summary>
    /// uc_monthtracker.xaml の相互作用ロジック
    /// </summary>
    public partial class MonthTracker : UserControl
    {
        public DateTime rp = DateTime.Today;
        /// <summary>
        /// Upper bound for navigation and the base of the ten-year lower bound. SetDate overwrites
        /// it, so it holds the date passed in, not necessarily the system date.
        /// </summary>
        public DateTime today = DateTime.Today;

        public static readonly RoutedEvent ValueChangedEvent =
    EventManager.RegisterRoutedEvent("ValueChanged", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<int>), typeof(MonthTracker));
        public event RoutedPropertyChangedEventHandler<int> ValueChanged
        {
            add { AddHandler(ValueChangedEvent, value); }
            remove { RemoveHandler(ValueChangedEvent, value); }
        }

        public MonthTracker()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded_1(object sender, RoutedEventArgs e)
        {

        }
        /// <summary>
        /// Resets the position and both bounds to dd and writes that month into both labels. It
        /// raises no event.
        /// </summary>
        public void SetDate(DateTime dd)
        {
            rp = dd;
            today = dd;
            label0.Content = string.Format("{0}年{1:00}月", rp.Year, rp.Month);
            label1.Content = string.Format("{0}年{1:00}月", rp.Year, rp.Month);
        }
        /// <summary>
        /// 1か月前
        /// </summary>
        private void UserRepeatButton1_ValueChanged(object sender, RoutedPropertyChangedEventArgs<int> e)
        {
            // The comparison uses the full date including the day, so a step that lands even one
            // day before the lower bound is refused.
            if (rp.AddMonths(-1) < today.AddYears(-10))
            {
                MainWindow.ErrBeep();
                return;
            }
            // label0 keeps the month being left, while label1 gets the new month and slides from
            // Canvas.Left 110 to 0, so the new month enters from the right.
            label0.Content = string.Format("{0}年{1:00}月", rp.Year, rp.Month);
            rp = rp.AddMonths(-1);
            MainWindow.DoEvents();
            label1.Content = string.Format("{0}年{1:00}月", rp.Year, rp.Month);

            DoubleAnimation dm1 = new DoubleAnimation()
            {
                From = 110,
                To = 0,
                Duration = TimeSpan.FromMilliseconds(400)
            };
            label1.BeginAnimation(Canvas.LeftProperty, dm1);
            EventSet();
        }
        /// <summary>
        /// 1か月後
        /// </summary>
        private void UserRepeatButton2_ValueChanged(object sender, RoutedPropertyChangedEventArgs<int> e)
        {
            // Forward steps stop at today: when rp equals today, one more month passes the bound
            // and only beeps.
            if (rp.AddMonths(1) > today)
            {
                MainWindow.ErrBeep();
                return;
            }
            label0.Content = string.Format("{0}年{1:00}月", rp.Year, rp.Month);
            rp = rp.AddMonths(1);
            MainWindow.DoEvents();
            label1.Content = string.Format("{0}年{1:00}月", rp.Year, rp.Month);

            DoubleAnimation dm1 = new DoubleAnimation()
            {
                From = -110,
                To = 0,
                Duration = TimeSpan.FromMilliseconds(400)
            };
            label1.BeginAnimation(Canvas.LeftProperty, dm1);
            EventSet();
        }
        /// <summary>
        /// 1年前
        /// </summary>
        private void UserRepeatButton3_ValueChanged(object sender, RoutedPropertyChangedEventArgs<int> e)
        {
            // Exact equality is enough because the clamp below sets rp to exactly the lower bound
            // whenever a full year would overshoot it.
            if (rp == today.AddYears(-10))
            {
                MainWindow.ErrBeep();
                return;
            }
            label0.Content = string.Format("{0}年{1:00}月", rp.Year, rp.Month);
            // Example: if rp is four months above the lower bound, one year back would overshoot,
            // so rp lands on the lower bound instead of being refused.
            if (rp.AddYears(-1) < today.AddYears(-10))
            {
                rp = today.AddYears(-10);
            }
            else
            {
                rp = rp.AddYears(-1);
            }
            MainWindow.DoEvents();
            label1.Content = string.Format("{0}年{1:00}月", rp.Year, rp.Month);

            DoubleAnimation dm1 = new DoubleAnimation()
            {
                From = 110,
                To = 0,
                Duration = TimeSpan.FromMilliseconds(400)
            };
            label1.BeginAnimation(Canvas.LeftProperty, dm1);
            EventSet();
        }
        /// <summary>
        /// 1年後
        /// </summary>
        private void UserRepeatButton4_ValueChanged(object sender, RoutedPropertyChangedEventArgs<int> e)
        {
            if (rp == today)
            {
                MainWindow.ErrBeep();
                return;
            }
            label0.Content = string.Format("{0}年{1:00}月", rp.Year, rp.Month);
            // A clamped step leaves rp equal to today, so the next forward-year press is refused
            // by the check above.
            if (rp.AddYears(1) > today)
            {
                rp = today;
            }
            else
            {
                rp = rp.AddYears(1);
            }
            MainWindow.DoEvents();
            label1.Content = string.Format("{0}年{1:00}月", rp.Year, rp.Month);

            DoubleAnimation dm1 = new DoubleAnimation()
            {
                From = -110,
                To = 0,
                Duration = TimeSpan.FromMilliseconds(400)
            };
            label1.BeginAnimation(Canvas.LeftProperty, dm1);
            EventSet();
        }

        /// <summary>
        /// Raises ValueChanged with old and new values of 0, so handlers must read rp to get the
        /// month. It is public, so it can also be called from outside the control.
        /// </summary>
        public void EventSet()
        {
            RoutedPropertyChangedEventArgs<int> arg = new RoutedPropertyChangedEventArgs<int>(0, 0, ValueChangedEvent);
            RaiseEvent(arg);

        }
    }
}
