/*
 * Wraps a date picker with spin buttons so a date can be picked from the calendar, typed in, or
 * stepped one day at a time within a min/max range. Each change the user makes updates date and
 * backup and then raises the bubbling ValueChanged routed event. That event carries no data, so a
 * listener must read Value itself. backup keeps the previous date so Back can restore it when the
 * change is not allowed. The spin limits come from dateMin and dateMax, so SetRange should be
 * called before spinning.
 */
using System;
using System.Data.OleDb;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media.Animation;
using Microsoft.Win32;
using System.Windows.Controls.Primitives;

namespace Heart2 {
    /// <summary>
    /// uc_DateSpin.xaml の相互作用ロジック
    /// </summary>
    public partial class DateSpin : UserControl {
        /// <summary>
        /// Handlers get RoutedPropertyChangedEventArgs&lt;int&gt;, but EventSet always fills both
        /// values with 0, so the event only signals that a change happened.
        /// </summary>
        public static readonly RoutedEvent ValueChangedEvent = EventManager.RegisterRoutedEvent("ValueChanged4",
                                                RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<int>), typeof(DateSpin));

        // 外部用プロパティ
        public DateTime? Value {
            get { return datePicker1.SelectedDate; }
            // Setting Value from code also resets backup, so a later Back returns to this value.
            // No ValueChanged event is raised here.
            set {
                datePicker1.SelectedDate = value;
                backup = value;
            }
        }

        public string Text {
            get { return datePicker1.Text; }
            set { datePicker1.Text = value; }
        }
        /// <summary>
        /// date is the last accepted date and is compared by the change handlers to detect a real
        /// change. It stays DateTime.MinValue until SetRange or a user change sets it.
        /// </summary>
        public DateTime date; // 日付
        public DateTime dateMax; // 日付の範囲 Max
        public DateTime dateMin; // 日付の範囲 Min

        /// <summary>
        /// Date that Back restores. Each change path stores the date it is leaving here before it
        /// moves on.
        /// </summary>
        private DateTime? backup = null;

        public event RoutedPropertyChangedEventHandler<int> ValueChanged {
            add { this.AddHandler(ValueChangedEvent, value); }
            remove { this.RemoveHandler(ValueChangedEvent, value); }
        }


        public DateSpin() {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e) {
        }

        /// <summary>
        /// 関連イベントセット
        /// </summary>
        public void EventSet() {
            var arg = new RoutedPropertyChangedEventArgs<int>(0, 0, ValueChangedEvent);
            RaiseEvent(arg);
        }

        /// <summary>
        /// 日付の範囲、日付、XAML_DataPicker1 プロパティ設定.
        /// </summary>
        /// <param name="current">日付(date)</param>
        /// <param name="min">範囲Min(dateMin)</param>
        /// <param name="max">範囲Max(dateMax)</param>
        public void SetRange(DateTime current, DateTime min, DateTime max) {
            // The limits go both to the fields that the spin checks read and to
            // DisplayDateStart/DisplayDateEnd, which bound the drop-down calendar.
            dateMin = min;
            datePicker1.DisplayDateStart = dateMin;
            dateMax = max;
            datePicker1.DisplayDateEnd = dateMax;
            date = current;
            datePicker1.SelectedDate = date;
            backup = date;
        }

        // SpinControl 前後イベント.
        private void ButtonSpinner_Spin(object sender, Xceed.Wpf.Toolkit.SpinEventArgs e) {
            // The spin starts from the picker's current selection, so an edit that already set
            // SelectedDate is kept. With no selection only backup is updated and nothing moves.
            DateTime? dt = datePicker1.SelectedDate;
            backup = dt;
            if (dt is null)
                return;

            date = (DateTime)dt;

            // A Decrease spin moves one day later and stops at dateMax. Any other direction moves
            // one day earlier and stops at dateMin. At a limit the control beeps and leaves the
            // date unchanged.
            if (e.Direction == Xceed.Wpf.Toolkit.SpinDirection.Decrease) {
                if (date >= dateMax) {
                    errBeep();
                    return;
                }
                date = date.AddDays(1);
            } else {
                if (date <= dateMin) {
                    errBeep();
                    return;
                }
                date = date.AddDays(-1);
            }
            datePicker1.SelectedDate = date;
            EventSet();
        }

        /// <summary>
        /// 日付のバック処置（日付変更不可のとき）
        /// </summary>
        public void Back() {
            datePicker1.SelectedDate = backup;
        }

        /// <summary>
        /// 日付のフォーカス
        /// </summary>
        public void FocusSet() {
            datePicker1.Focus();
        }

        /// <summary>
        /// ビープ音.
        /// </summary>
        private void errBeep() {
            // Two 1080 Hz tones of 100 ms each. Console.Beep blocks the UI thread for about 200 ms
            // in total.
            System.Console.Beep(1080, 100);
            System.Console.Beep(1080, 100);
        }

        // Calendar Closedイベント
        private void datePicker1_CalendarClosed(object sender, RoutedEventArgs e) {
            DateTime? dt = datePicker1.SelectedDate;
            if (dt is null)
                return;

            // Closing the calendar without choosing a different day leaves backup, date and
            // listeners untouched.
            if (date == (DateTime)dt)
                return;
            backup = date;
            date = (DateTime)dt;
            EventSet();
        }
        // keyboard入力 Enter処理
        private void datePicker1_KeyUp(object sender, KeyEventArgs e) {
            // Waits for at least 10 characters, for example a four-digit year, two-digit month and
            // day and two separators. This keeps partial input from being parsed on every key
            // release.
            if (datePicker1.Text.Length < 10)
                return;
            DateTime dt;
            // TryParse uses the current culture. Text that does not parse is ignored and the
            // picker keeps its own handling.
            if (!DateTime.TryParse(datePicker1.Text, out dt))
                return;
            if (date == dt)
                return;
            backup = date;
            date = dt;
            datePicker1.SelectedDate = date;
            EventSet();
        }
    }
}
