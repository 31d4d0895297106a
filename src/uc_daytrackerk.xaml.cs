/*
 * Month navigator like DayTrackerG, but the window length is counted in real calendar days. n日数
 * holds the day count of span months starting at the record at rp, computed by dateCnt. Moves that
 * would make the window end after today are refused. The >| jump and the slider anchor the window
 * so it ends on a chosen record. Arry, recMin, recMax, today and rp should be set first, and
 * slider changes take effect only after IntialSet has run on Loaded. Each accepted move updates
 * the month labels and raises the bubbling ValueChanged event.
 */
using Heart2;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Animation;
using System.Windows.Controls.DataVisualization;
using System.Windows.Controls.DataVisualization.Charting;
using System.Data.OleDb;

namespace Heart2 {
    /// <summary>
    /// 日毎 カレンダーコントロール
    /// </summary>
    public partial class DayTrackerK : UserControl {
        public List<DailyClass> Arry; // 数値配列
        public DateTime today;  // 本日
        public int recMax;      // 数値最大値
        public int recMin;      // 数値最小値
        public int rp;          // 現在のレコードポインタ

        public int _span;       // 開始日から何日後か(yyyymm) 月データ用
        /// <summary>
        /// n日数 is the window's day count minus one, so with daily records rp + n日数 indexes the
        /// window's last record. For example, span 1 from day 10 of a 31-day month gives 30. It
        /// stays 0 until a move or slider change sets it.
        /// </summary>
        public int n日数;    // 月データ/日数カウンター
        public int span { // 表示範囲 （1マスの表示範囲）
            get { 
                _span = (int)slider1.Value;
                return _span;
            }
            set {
                _span = value;
                slider1.Value = (double)value;
                label2.Content = slider1.Value.ToString() + "ヶ月";
            }
        }

        public static readonly RoutedEvent ValueChangedEvent = EventManager.RegisterRoutedEvent("ValueChanged3",
                                            RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<int>), typeof(DayTrackerK));

        /// <summary>
        /// initFlag becomes 1 in IntialSet, and slider events are ignored until then. oldValue
        /// holds the last whole slider value, so slider moves that keep the same integer do
        /// nothing.
        /// </summary>
        private int initFlag;
        private int oldValue;

        public event RoutedPropertyChangedEventHandler<int> ValueChanged {
            add { this.AddHandler(ValueChangedEvent, value); }
            remove { this.RemoveHandler(ValueChangedEvent, value); }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public DayTrackerK() {
            InitializeComponent();
            _span = 0;
            oldValue = -1;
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
            DateTime? dd = GetDate(rp);
            if (dd is null)
                return;

            label0.Content = string.Format("{0}年{1}月", ((DateTime)dd).Year, ((DateTime)dd).Month); ;
            label1.Content = string.Format("{0}年{1}月", ((DateTime)dd).Year, ((DateTime)dd).Month); ;
            initFlag = 1;
        }

        /// <summary>
        /// ボタン-1 クリック.
        /// </summary>
        private void UserRepeatButton1_ValueChanged(object sender, RoutedPropertyChangedEventArgs<int> e) {
            if (rp <= recMin) {
                MainWindow.ErrBeep();
                return;
            }
            int mm = DateSet(rp, label0);
            MainWindow.DoEvents();
            rp--;

            // Checks rp against the list length before Arry[rp] is read.
            if (rp >= Arry.Count) {
                MainWindow.ErrBeep();
                return;
            }
            // The window length is recomputed from the new start, because months differ in length.
            n日数 = dateCnt(Arry[rp].day, span, today);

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
            // The move is refused when the window's last index already reaches recMax.
            if (rp + n日数 >= recMax) {
                MainWindow.ErrBeep();
                return;
            }
            int mm = DateSet(rp, label0);
            MainWindow.DoEvents();
            rp++;
            
            if (rp >= Arry.Count) {
                MainWindow.ErrBeep();
                return;
            }
            // dateCnt returns 0 when span months from the new start would end after today. The
            // step is then undone, so the window never extends into the future.
            int n = dateCnt(Arry[rp].day, span, today);
            if (n == 0) {
                rp--;   // 戻す
                MainWindow.ErrBeep();
                return;
            }

            n日数 = n;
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

            // From mid-month the jump goes to the first of the current month, so day 15 moves rp
            // back 14. Only from a first day does it go to the first of the previous month, for
            // example 30 entries back after a 30-day month.
            if (((DateTime)dt).Day != 1) {
                int dd = ((DateTime)dt).Day - 1;
                rp -= dd;
            } else {
                DateTime dt4 = ((DateTime)dt).AddMonths(-1);
                DateTime dd = new DateTime(dt4.Year, dt4.Month, 1);
                TimeSpan ts = (DateTime)dt - dd;
                rp -= ts.Days;
            }  
            if (rp < recMin)
                rp = recMin;

            if (rp >= Arry.Count) {
                MainWindow.ErrBeep();
                return;
            }
            n日数 = dateCnt(Arry[rp].day, span, today);

            DateSet(rp, label1);

            DoubleAnimation anim = new DoubleAnimation { From = 110, To = 0, Duration = TimeSpan.FromMilliseconds(400) };
            label1.BeginAnimation(Canvas.LeftProperty, anim);
            EventSet();

        }

        /// <summary>
        /// ボタン >| クリック.
        /// </summary>
        private void UserRepeatButton4_ValueChanged(object sender, RoutedPropertyChangedEventArgs<int> e) {
            if (rp + n日数 >= recMax) {
                MainWindow.ErrBeep();
                return;
            }
            DateSet(rp, label0);
            MainWindow.DoEvents();

            DateTime? dt = GetDate(rp);
            if (dt is null)
                return;

            DateTime nn = ((DateTime)dt).AddMonths(1);
            DateTime dd = new DateTime(nn.Year, nn.Month, 1);

            // rp2 keeps the starting index so the jump can be undone if the new start would push
            // the window's end past today.
            int rp2 = rp;                   // 戻しようにバックアップ。
            TimeSpan ts = dd - (DateTime)dt;
            rp += ts.Days;

            if (rp >= Arry.Count) {
                MainWindow.ErrBeep();
                return;
            }
            if (dateCnt(Arry[rp].day, span, today) == 0) {
                rp = rp2;           // 超えていたらRP 戻す。
                MainWindow.ErrBeep();
                return;
            }

            if (rp >= Arry.Count) {
                MainWindow.ErrBeep();
                return;
            }
            n日数 = dateCnt(Arry[rp].day, span, today);

            // When the window runs past recMax, it is re-anchored to end exactly at recMax. If the
            // last record is on day 10 and the month before has 30 days, dateCnt with -span gives
            // 29, so rp becomes recMax - 29.
            if (rp + n日数 > recMax) { // 超えてしまうとき
                n日数 = dateCnt(Arry[recMax].day, -span, today); // 最後からさかのぼって
                rp = recMax - n日数;                             // 調整する。
            }

            DateSet(rp, label1);
            DoubleAnimation anim = new DoubleAnimation { From = 110, To = 0, Duration = TimeSpan.FromMilliseconds(400) };
            label1.BeginAnimation(Canvas.LeftProperty, anim);
            EventSet();
        }

        /// <summary>
        /// イベント Spanの変更.
        /// </summary>
        private void Slider_ValueChanged_1(object sender, RoutedPropertyChangedEventArgs<double> e) {
            if (initFlag == 0)
                return;
            if (oldValue == (int)slider1.Value)
                return;

            oldValue = (int)slider1.Value;

            // The window's current end index stays fixed and the start is recomputed span months
            // back from that record's date. The result is clamped to 0, not to recMin.
            int rp2 = rp + n日数;                 // バックアップ
            if (rp2 >= Arry.Count) { // 消されたデータの表示時
                MainWindow.ErrBeep();
                return;
            }

            n日数 = dateCnt(Arry[rp2].day, -span, today);
            rp = rp2 - n日数;                // 調整　
            if (rp < 0 )
                rp = 0;

            if (label2 != null)
                label2.Content = slider1.Value.ToString() + "ヶ月";

            EventSet();         // 再セット
        }

        /// <summary>
        /// 関連イベントセット
        /// </summary>
        public void EventSet() {
            DateTime? dt = GetDate(rp);
             if (dt is null)
                return;

            label1.Content = ((DateTime)dt).ToString("yyyy年MM月");

            var arg = new RoutedPropertyChangedEventArgs<int>(0, 0, ValueChangedEvent);
            RaiseEvent(arg);
        }

        /// <summary>
        /// 年月のデータ配列からラベルを設定
        /// </summary>
        public int DateSet(int rp, Label label) {
            DateTime? dt = GetDate(rp);
            if (dt is null)
                return 0;
            label.Content = string.Format("{0}年{1}月", ((DateTime)dt).Year, ((DateTime)dt).Month);
            return ((DateTime)dt).Month;
        }

        /// <summary>
        /// An index at or past Arry.Count, or a null list, yields today's date.
        /// </summary>
        private DateTime? GetDate(int rp) {
            if (Arry is null) {
                return DateTime.Today;
            }
            if (rp >= Arry.Count) {
                return DateTime.Today;
            }
            return Arry[rp].day;
        }

        /// <summary>
        /// 指定スパン内の月間日数？
        /// </summary>
        public static int dateCnt(DateTime dd, int span, DateTime today) {
            // A negative span counts backward. The result is the days between dd and the same day
            // |span| months earlier, minus one. Time of day is dropped first, so whole days are
            // compared. For example, span -1 from day 10, after a 30-day month, returns 29.
            if (span < 0) {
                DateTime dt1 = new DateTime(dd.Year, dd.Month, dd.Day);
                DateTime dt2 = dt1.AddMonths(span);
                TimeSpan ts1 = dt1 - dt2;
                return ts1.Days - 1;
            }
            // A positive span returns 0 when the window's last day, the day before the same day
            // span months later, falls after today. Otherwise it returns the days minus one: span
            // 2 from day 10 of a 31-day month followed by a 30-day month gives 61 - 1 = 60.
            DateTime dt3 = new DateTime(dd.Year, dd.Month, dd.Day);
            DateTime dt4 = dt3.AddMonths(span);
            if (dt4.AddDays(-1) > today)
                return 0;

            TimeSpan ts = (DateTime)dt4 - dt3;
            return ts.Days - 1;
        }

    }
}
