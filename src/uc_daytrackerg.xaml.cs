/*
 * Month-labelled navigator over a list of daily records, where rp is an index into Arry and the
 * visible window spans span months, counted as span*31 entries. Buttons step one entry back or
 * forward, or jump to the first day of the previous or next month. The slider changes span while
 * keeping the window's end index fixed. Each move updates the labels, slides label1 in with an
 * animation when the month changes, and raises the bubbling ValueChanged event so the owner can
 * redraw. Arry, recMin, recMax and rp should be set before the control loads; while Arry is null,
 * every index maps to today's date.
 */
using Heart2;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Animation;
using System.Windows.Controls.DataVisualization;
using System.Windows.Controls.DataVisualization.Charting;
using System.Data.OleDb;

namespace Heart2 {
    /// <summary>
    /// 日毎 検索用 カレンダーコントロール
    /// </summary>
    public partial class DayTrackerG : UserControl {
        /// <summary>
        /// recMin and recMax are the lowest and highest indexes that navigation may reach, and rp
        /// is the first record of the window.
        /// </summary>
        public List<DailyClass> Arry; // 数値配列
        public int recMax;      // 数値最大値
        public int recMin;      // 数値最小値
        public int rp;          // 現在のレコードポインタ

        public int _span;       // 開始日から何日後か(yyyymm) 月データ用
        /// <summary>
        /// The getter reads the slider again on every call, so _span follows the slider. The setter
        /// also rewrites the month label and so needs label2 to exist.
        /// </summary>
        public int span { // 表示範囲 （1マスの表示範囲）
            get { 
                _span = (int)slider1.Value;
                return _span;
            }
            set {
                _span = value;
                slider1.Value = value;
                label2.Content = slider1.Value.ToString() + "ヶ月";
            }
        }

        public static readonly RoutedEvent ValueChangedEvent = EventManager.RegisterRoutedEvent("ValueChanged3",
                                            RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<int>), typeof(DayTrackerG));

        public event RoutedPropertyChangedEventHandler<int> ValueChanged {
            add { this.AddHandler(ValueChangedEvent, value); }
            remove { this.RemoveHandler(ValueChangedEvent, value); }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public DayTrackerG() {
            InitializeComponent();
            _span = 0;
        }

        /// <summary>
        /// イベント Loaded
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e) {
            IntialSet();
        }

        /// <summary>
        /// 初期設定
        /// </summary>
        public void IntialSet() {
            // Both labels start on the current record's month. During a move, label0 shows where
            // the window was and label1 shows where it lands.
            DateTime? dd = GetDate(rp);
            if (dd is null)
                return;
            label0.Content = string.Format("{0}年{1}月", ((DateTime)dd).Year, ((DateTime)dd).Month); ;
            label1.Content = string.Format("{0}年{1}月", ((DateTime)dd).Year, ((DateTime)dd).Month); ;
        }

        /// <summary>
        /// ボタン-1 クリック.
        /// </summary>
        private void UserRepeatButton1_ValueChanged(object sender, RoutedPropertyChangedEventArgs<int> e) {
            // rp is already at the lowest allowed index, so the control beeps instead of stepping
            // lower.
            if (rp <= recMin) {
                MainWindow.ErrBeep();
                return;
            }
            // label0 takes the old month before rp moves, and DoEvents lets it render before
            // label1 changes. The slide animation runs only when the month number differs, for
            // example 3 against 4.
            int mm = DateSet(rp, label0);
            MainWindow.DoEvents();
            rp--;
            int pp = DateSet(rp, label1);
            if (mm != pp) {
                DoubleAnimation anim = new DoubleAnimation { From = 110, To = 0, Duration = TimeSpan.FromMilliseconds(400) };
                label1.BeginAnimation(Canvas.LeftProperty, anim);
            }
            EventSet();
        }

        /// <summary>
        /// ボタン+1 クリック.
        /// </summary>
        private void UserRepeatButton2_ValueChanged(object sender, RoutedPropertyChangedEventArgs<int> e) {
            // Forward moves are refused when the window end rp + span*31 would pass recMax. For
            // example, with recMax 400 and span 3 the highest rp that may still step is 307.
            if (rp + (_span * 31) > recMax) {
                MainWindow.ErrBeep();
                return;
            }
            int mm = DateSet(rp, label0);
            MainWindow.DoEvents();
            rp++;
            int pp = DateSet(rp, label1);
            if (mm != pp) {
                DoubleAnimation anim = new DoubleAnimation { From = 110, To = 0, Duration = TimeSpan.FromMilliseconds(400) };
                label1.BeginAnimation(Canvas.LeftProperty, anim);
            }
            EventSet();
        }

        /// <summary>
        /// ボタン |< クリック.
        /// </summary>
        private void UserRepeatButton3_ValueChanged(object sender, RoutedPropertyChangedEventArgs<int> e) {
            if (rp <= recMin) {
                MainWindow.ErrBeep();
                return;
            }
            DateSet(rp, label0);
            MainWindow.DoEvents();

            DateTime? dt = GetDate(rp);
            if (dt is null)
                return;

            // Targets the first day of the previous month. From day 15, when the previous month
            // has 30 days, that day lies 44 days earlier, so rp drops by 44. This is the right
            // amount when there is one record per calendar day.
            DateTime nn = ((DateTime)dt).AddMonths(-1);
            DateTime dd = new DateTime(nn.Year, nn.Month, 1);
            TimeSpan ts = (DateTime)dt - dd;
            rp -= ts.Days;
            // Near the start the jump stops at recMin rather than going below it.
            if (rp < recMin)
                rp = recMin;
            DateSet(rp, label1);

            DoubleAnimation anim = new DoubleAnimation { From = 110, To = 0, Duration = TimeSpan.FromMilliseconds(400) };
            label1.BeginAnimation(Canvas.LeftProperty, anim);
            EventSet();
        }

        /// <summary>
        /// ボタン >| クリック.
        /// </summary>
        private void UserRepeatButton4_ValueChanged(object sender, RoutedPropertyChangedEventArgs<int> e) {
            if (rp + (_span * 31) > recMax) {
                MainWindow.ErrBeep();
                return;
            }
            DateSet(rp, label0);
            MainWindow.DoEvents();

            DateTime? dt = GetDate(rp);
            if (dt is null)
                return;

            // Targets the first day of the next month. From day 20 of a 31-day month that day is
            // 12 days ahead, so rp grows by 12.
            DateTime nn = ((DateTime)dt).AddMonths(1);
            DateTime dd = new DateTime(nn.Year, nn.Month, 1);

            TimeSpan ts = dd - (DateTime)dt;
            rp += ts.Days;
            // The result is clamped so the span still fits. This clamp sets rp + span*31 one above
            // recMax, the latest window the graph tab opens with, which the forward checks above
            // then refuse to pass.
            if (rp + (_span * 31) > recMax)
                rp = recMax - (_span * 31) + 1;
            DateSet(rp, label1);

            DoubleAnimation anim = new DoubleAnimation { From = 110, To = 0, Duration = TimeSpan.FromMilliseconds(400) };
            label1.BeginAnimation(Canvas.LeftProperty, anim);
            EventSet();
        }

        /// <summary>
        /// イベント Spanの変更.
        /// </summary>
        private void Slider_ValueChanged_1(object sender, RoutedPropertyChangedEventArgs<double> e) {
            
            // Keeps the window's end index fixed while span changes. With rp 100 and span 2 the
            // end is 162, and moving to span 3 sets rp to 162 - 93 = 69.
            int rp2 = rp + (_span * 31);                 // バックアップ

            _span = (int)e.NewValue;

            rp = rp2 - (_span * 31);                // 調整　
            if (rp < recMin)
                rp = recMin;

            // The null check covers slider events that arrive before label2 exists. rp and _span
            // are still updated in that case.
            if (label2 != null)
                label2.Content = slider1.Value.ToString() + "ヶ月";

            EventSet();         // 再セット
        }

        /// <summary>
        /// 関連イベントセット
        /// </summary>
        public void EventSet() {
            // label1 is rewritten with a zero-padded month (yyyy年MM月), unlike the unpadded form
            // DateSet writes.
            DateTime? dt = GetDate(rp);
            if (dt is null)
                return;

            label1.Content = ((DateTime)dt).ToString("yyyy年MM月");

            var arg = new RoutedPropertyChangedEventArgs<int>(0, 0, ValueChangedEvent);
            RaiseEvent(arg);
        }

        /// <summary>
        /// 年月のデータ配列からラベルを設定.
        /// </summary>
        public int DateSet(int rp, Label label) {
            // Returns the month number 1-12 so callers can detect a month change, or 0 when
            // GetDate yields null.
            DateTime? dt = GetDate(rp);
            if (dt is null)
                return 0;
            label.Content = string.Format("{0}年{1}月", ((DateTime)dt).Year, ((DateTime)dt).Month);
            return ((DateTime)dt).Month;
        }

        /// <summary>
        /// rp is not bounds-checked here, so it must be a valid index of Arry whenever Arry is set.
        /// </summary>
        private DateTime? GetDate(int rp) {
            if (Arry is null) {
                return DateTime.Today;
            }
            return Arry[rp].day;
        }
    }
}
