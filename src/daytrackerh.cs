/*
 * A date-range picker walks an index, rp, over a list of daily records. Four repeat buttons step
 * it one record or one calendar month back or forward. slider1 sets a window length in months, and
 * slider2 sets a moving-average width. After each accepted change, label0 holds the month before
 * the change and label1 slides in the new month. EventSet then refreshes the captions and raises a
 * bubbling routed event. Listeners read rp, span1 and _span2 from the control, because the event
 * arguments are always 0 and 0.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;


namespace Heart2
{
  /// <summary>
  /// uc_DayTrackerH.xaml の相互作用ロジック
  /// </summary>
  public partial class DayTrackerH : System.Windows.Controls.UserControl
  {
    /// <summary>
    /// The records are indexed by rp. While this is null, GetDate returns today's date.
    /// </summary>
    public List<DailyClass> Arry;
    /// <summary>
    /// rp stays at or above recMin. A forward step is refused when rp + _span1 * 31 &gt; recMax, so
    /// a window of _span1 months, counted as 31 days each, still fits. For example, with recMax 400
    /// and _span1 3, rp may step forward only while rp is at most 307.
    /// </summary>
    public int recMax;
    public int recMin;
    public int rp;
    public int _span1;
    public int _span2;
    /// <summary>
    /// Reading this property copies the slider into _span1. Setting it moves slider1, which raises
    /// Slider_ValueChanged when the value changes, and that handler recomputes rp.
    /// </summary>
    public int span1
    {
      get
      {
        _span1 = (int)slider1.Value;
        return _span1;
      }
      set
      {
        _span1 = value;
        slider1.Value = value;
        label2.Content = slider1.Value.ToString() + "ヶ月";
      }
    }
    // イベント定義
    public static readonly RoutedEvent ValueChangedEvent =
        EventManager.RegisterRoutedEvent("ValueChanged4", RoutingStrategy.Bubble,
            typeof(RoutedPropertyChangedEventHandler<int>), typeof(MonthTracker));
    // イベントハンドラ登録
    public event RoutedPropertyChangedEventHandler<int> ValueChanged
    {
      add { this.AddHandler(ValueChangedEvent, value); }
      remove { this.RemoveHandler(ValueChangedEvent, value); }
    }
    public DayTrackerH()
    {
      InitializeComponent();
      _span1 = 0;
      // Arry is still null here, so both labels show the current year and month.
      IntialSet();
    }
    public void IntialSet()
    {
      DateTime? dt = GetDate(rp);
      if (dt == null) return;

      label0.Content = String.Format("{0}年{1}月", dt.Value.Year, dt.Value.Month);
      label1.Content = String.Format("{0}年{1}月", dt.Value.Year, dt.Value.Month);
    }

    private void UserRepeatButton1_ValueChanged(object sender, RoutedPropertyChangedEventArgs<int> e)
    {
      if (rp <= recMin)
      {
        MainWindow.ErrBeep();
        return;
      }

      int oldMonth = this.DateSet(rp, label0);
      MainWindow.DoEvents();
      rp--;
      int newMonth = this.DateSet(rp, label1);
      // The slide-in only runs when the step crosses into another month, for example moving from a
      // 1 February record back to 31 January.
      if (oldMonth != newMonth)
      {
        // 月が変わったら、label1の文字列を右から滑らかに移動
        DoubleAnimation da1 = new DoubleAnimation()
        {
          From = 110,
          To = 0,
          Duration = TimeSpan.FromMilliseconds(400)
        };
        label1.BeginAnimation(Canvas.LeftProperty, da1);
      }


      EventSet();
    }

    private void UserRepeatButton2_ValueChanged(object sender, RoutedPropertyChangedEventArgs<int> e)
    {
      if (rp + _span1 * 31 > recMax)
      {
        MainWindow.ErrBeep();
        return;
      }

      int oldMonth = this.DateSet(rp, label0);
      MainWindow.DoEvents();
      rp++;
      int newMonth = this.DateSet(rp, label1);
      if (oldMonth != newMonth)
      {
        // 月が変わったら、label1の文字列を右から滑らかに移動
        DoubleAnimation da1 = new DoubleAnimation()
        {
          From = 110,
          To = 0,
          Duration = TimeSpan.FromMilliseconds(400)
        };
        label1.BeginAnimation(Canvas.LeftProperty, da1);
      }

      EventSet();
    }

    private void UserRepeatButton3_ValueChanged(object sender, RoutedPropertyChangedEventArgs<int> e)
    {
      if (rp <= recMin)
      {
        MainWindow.ErrBeep();
        return;
      }

      this.DateSet(rp, label0);
      MainWindow.DoEvents();

      // The jump counts rp in days. For example, from 15 March, dt3 is 1 February, so ts is 42
      // days and rp drops by 42, but never below recMin. This handler animates without comparing
      // months.
      DateTime? dt = GetDate(rp);
      if (dt == null) return;

      DateTime dt2 = dt.Value.AddMonths(-1);
      DateTime dt3 = new DateTime(dt2.Year, dt2.Month, 1);

      TimeSpan ts = dt.Value - dt3;

      rp -= ts.Days;
      if (rp < recMin)
        rp = recMin;
      DateSet(rp, label1);
      // 月が変わったら、label1の文字列を右から滑らかに移動
      DoubleAnimation da1 = new DoubleAnimation()
      {
        From = 110,
        To = 0,
        Duration = TimeSpan.FromMilliseconds(400)
      };
      label1.BeginAnimation(Canvas.LeftProperty, da1);

      EventSet();
    }

    private void UserRepeatButton4_ValueChanged(object sender, RoutedPropertyChangedEventArgs<int> e)
    {
      if (rp + _span1 * 31 > recMax)
      {
        MainWindow.ErrBeep();
        return;
      }

      this.DateSet(rp, label0);
      MainWindow.DoEvents();

      DateTime? dt = GetDate(rp);
      if (dt == null) return;
      // Moving from 15 March, dt3 is 1 April, so rp rises by 17. If the window would pass recMax,
      // rp is clamped. With recMax 400 and _span1 3, that gives rp 308.
      DateTime dt2 = dt.Value.AddMonths(1);
      DateTime dt3 = new DateTime(dt2.Year, dt2.Month, 1);

      TimeSpan ts = dt3 - dt.Value;

      rp += ts.Days;
      if (rp + _span1 * 31 > recMax)
        rp = recMax - _span1 * 31 + 1;

      DateSet(rp, label1);
      // 月が変わったら、label1の文字列を右から滑らかに移動
      DoubleAnimation da1 = new DoubleAnimation()
      {
        From = 110,
        To = 0,
        Duration = TimeSpan.FromMilliseconds(400)
      };
      label1.BeginAnimation(Canvas.LeftProperty, da1);

      EventSet();
    }

    // slider1が変わった場合
    private void Slider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
    {
      // The window's end stays fixed while its length changes. For example, with rp 100, a change
      // of _span1 from 2 to 3 gives an end of 162 and a new rp of 162 - 93 = 69, which is then
      // raised to recMin if needed.
      int rptemp = rp + _span1 * 31;

      _span1 = (int)e.NewValue;
      rp = rptemp - _span1 * 31;
      if (rp < recMin) rp = recMin;
      // The start month follows rp. The first ValueChanged comes inside InitializeComponent,
      // before label1 exists.
      if (label1 != null) DateSet(rp, label1);

      EventSet();

    }

    private void Slider2_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
    {
      // Only the field changes here. EventSet updates the caption and notifies listeners.
      _span2 = (int)e.NewValue;

      EventSet();
    }


    public void EventSet()
    {

      // The slider events can call this during InitializeComponent, before the labels exist, so
      // each label is checked for null.
      if (label2 != null)
        label2.Content = slider1.Value.ToString() + "ヶ月";


      if (label3 != null)
      {
        // The width is slider2 * 2 + 1. A value of 3 gives "過去7日", and 0 gives 1 day, which shows
        // "移動平均".
        int days = (int)this.slider2.Value * 2 + 1;
        if (days > 1)
          label3.Content = "過去" + days.ToString() + "日";
        else
          label3.Content = "移動平均";
      }


      // イベントの生成
      RoutedPropertyChangedEventArgs<int> e = new RoutedPropertyChangedEventArgs<int>
        (0, 0, ValueChangedEvent);
      // イベント送出
      this.RaiseEvent(e);

    }

    public int DateSet(int rp, Label label)
    {
      // The parameter rp hides the field. The result is the month, 1 to 12, used by callers to
      // detect a month change, or 0 when there is no date.
      DateTime? dt = GetDate(rp);
      if (dt == null) return 0;

      label.Content = String.Format("{0}年{1}月", dt.Value.Year, dt.Value.Month);
      return dt.Value.Month;
    }

    private DateTime? GetDate(int rp)
    { 
      if (this.Arry == null) return DateTime.Today;

      // rp is used as a list index with no bounds check, so callers keep it inside Arry.
      return this.Arry[rp].day;
    }

  }
}
