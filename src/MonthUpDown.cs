/*
 * Lets the user pick one month from a continuous range shown in a combo box. SetList fills the
 * list and stores its first month in top. GetSelect turns the selected index back into a date by
 * counting months from top, so SetList must run first. Both the spinner and the closing of the
 * drop-down raise the bubbling ValueChanged event.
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
    /// uc_monthupdown.xaml の相互作用ロジック
    /// </summary>
    public partial class MonthUpDown : UserControl
    {
        public static readonly RoutedEvent ValueChangedEvent =
            EventManager.RegisterRoutedEvent("ValueChanged", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<int>), typeof(MonthUpDown));
        public event RoutedPropertyChangedEventHandler<int> ValueChanged
        {
            add { AddHandler(ValueChangedEvent, value); }
            remove { RemoveHandler(ValueChangedEvent, value); }
        }
        DateTime top;

        public MonthUpDown()
        {
            InitializeComponent();
            top = new DateTime(1,1,1);

        }
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
        }
        /// <summary>
        /// DateTimeで渡されたデータ中２ＹｒＭｏはＦｒＴｏの範囲を取る
        /// </summary>
        public void SetList(DateTime dt1, DateTime dt2, DateTime dt0)
        {
            // If dt1 is not earlier than dt2, this returns and leaves the current list and
            // selection unchanged.
            if (dt1 >= dt2) return;

            DateTime d = dt1;
            top = dt1;
            comboBox.Items.Clear();
            for (;;)
            {
                string s = d.ToString("yyyy年MM月");
                comboBox.Items.Add(s);
                // Only year and month are compared, so the day parts do not matter, and both end
                // months are in the list.
                if (d.Year == dt2.Year && d.Month == dt2.Month)
                {
                    break;
                }
                d = d.AddMonths(1);
            }
            // If dt0 is before dt1, the count is negative and the selection is left as it was.
            int n = DateToInt(dt0) - DateToInt(dt1);
            if (n >= 0)
            {
                comboBox.SelectedIndex = n;
            }
        }
        /// <summary>
        /// 選択された日付をDateTimeで変換
        /// </summary>
        public DateTime GetSelect()
        {
            DateTime dt = new DateTime(1, 1, 1);
            int idx = comboBox.SelectedIndex;
            if (idx < 0) return dt;
            // Example: year 5 month 3 maps to 5*12+2 = 62. Adding index 2 gives 64, and 64/12 = 5
            // with 64%12+1 = 5, which is month 5 of year 5, day 1.
            int n = DateToInt(top) + idx;
            dt = new DateTime(n/12, n%12+1, 1);
            return dt;
        }

        private int DateToInt(DateTime dt)
        {
            return dt.Year * 12 + dt.Month - 1;
        }

        private void ButtonSpinner_Spin(object sender, SpinEventArgs e)
        {
            int idx;
            // The list runs from earliest to latest, so Increase selects the previous index, an
            // earlier month. At either end nothing moves and no event is raised.
            if (e.Direction == SpinDirection.Increase)
            {
                idx = comboBox.SelectedIndex;
                if (idx <= 0) return;
                comboBox.SelectedIndex = idx-1;
            }
            else
            {
                idx = comboBox.SelectedIndex;
                if (idx >= comboBox.Items.Count - 1) return;
                comboBox.SelectedIndex = idx+1;
            }
            EventSet();
        }
        public void EventSet()
        {
            RoutedPropertyChangedEventArgs<int> arg = new RoutedPropertyChangedEventArgs<int>(0, 0, ValueChangedEvent);
            RaiseEvent(arg);

        }
        /// <summary>
        /// This fires on every close, even when the selection did not change.
        /// </summary>
        private void comboBox_DropDownClosed(object sender, EventArgs e)
        {
            EventSet();
        }
    }
}
