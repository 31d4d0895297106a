/*
 * Fills a printable sheet covering one half of a month, with sixteen day rows and six check-item
 * columns. DataSet reads a flag and profile strings from mainWindow, so that property must be set
 * before DataSet is called. It writes the month title and the column labels, then walks rows 1 to
 * 16 of grid1, finding each row's controls by a letter prefix plus the row number. Page 0 starts
 * on day 1 and page 1 starts on day 17.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Controls.DataVisualization;
using System.Windows.Controls.DataVisualization.Charting;
using Microsoft.VisualBasic.FileIO;
using Ionic.Zip;
using Microsoft.Win32;
using System.Windows.Media.Effects;
using System.Printing;

namespace Heart2
{
  /// <summary>
  /// tab4_5_4.xaml の相互作用ロジック
  /// </summary>
  public partial class Tab4_5_4 : Window,print_youshi,print_youshi2
  {
    public Tab4_5_4()
    {
      InitializeComponent();
    }

    // プロパティ
    public MainWindow mainWindow { get; set; }
    public DateTime dt { get; set; } // 印刷時の年月(1日）を代入する
    public Canvas Cvs1 { get { return this.canvas1; } }
    public Grid Grd1 { get { return this.grid1; } }
    public Grid Grd2 { get { return this.grid2; } }
    public int ItemType { get; set; } // Set by Tab4_B; this sheet does not use it.

    private void Window_Loaded(object sender, RoutedEventArgs e)
    {
    }

    /// <summary>
    /// 年月と何枚目からかを入力すると表がセットされる
    /// </summary>
    /// <param name="yymm">年月</param>
    /// <param name="sub">枚目　０からスタート</param>
    public void DataSet(DateTime yymm, int sub)
    {
      //朝昼晩を強制的にゼロにしているので
      if(!mainWindow.f朝昼晩)
      {
        // With the flag off, each of the row controls A1 to A16 collapses its second grid row.
        for(int i = 0; i < 16; i++)
        {
          ((Tab4_5_4a)grid1.FindName("A" + (i+1).ToString())).delCol();
        }
      }

      this.aux.Content = mainWindow.profile.ReadString("サブ", "名前", "その他");//サブ

      this.textBlock3.Text = yymm.ToString("yyyy年MM月分");
      // Each label is its number plus the item name read under keys N1 to N6.
      label911.Content = "1." + mainWindow.profile.ReadString("チェック項目", "N1", "薬(朝)");
      label912.Content = "2." + mainWindow.profile.ReadString("チェック項目", "N2", "薬(昼)");
      label913.Content = "3." + mainWindow.profile.ReadString("チェック項目", "N3", "薬(晩)");
      label914.Content = "4." + mainWindow.profile.ReadString("チェック項目", "N4", "飲酒");
      label915.Content = "5." + mainWindow.profile.ReadString("チェック項目", "N5", "運動");
      label916.Content = "6." + mainWindow.profile.ReadString("チェック項目", "N6", "");

      // The date is moved to the 1st, so the day part of yymm is ignored.
      DateTime _firstDayInMonth = new DateTime(yymm.Year, yymm.Month, 1);// 1日の日

      // The month length matters only for stopping page 1 at the month end.
      int days = DateTime.DaysInMonth(_firstDayInMonth.Year, _firstDayInMonth.Month);
      // 何枚目？
      if(sub==1)
      {
        // The second page starts on day 17; rows past month end are left blank,
        // for example a 30-day month shows 17 to 30 then two empty rows.
        _firstDayInMonth = _firstDayInMonth.AddDays(16);
      }

      // 表の書き出し
      for(int i = 0; i < 16; i++)
      {
        // Rows past the month end keep their frame but get no date or fields.
        if(sub == 1 && 16 + i >= days)
        {
          ((Tab4_5_4a)grid1.FindName("A" + (i+1).ToString())).Visibility = Visibility.Hidden;
          // Skipping the date step does no harm, because once 16 + i reaches days every later row
          // is hidden too. For example, a 28-day February shows days 17 to 28 in rows 0 to 11 and
          // hides rows 12 to 15.
          continue;
        }
        // D holds the day number, Y the weekday and B the row border. The null checks skip any
        // name that isn't found.
        Label label = grid1.FindName("D" + (i+1).ToString()) as Label;
        if(label != null)
        {
          label.Content = _firstDayInMonth.Day.ToString();
          label.FontSize = 14;
          label.FontWeight = FontWeights.Bold;
          label.Foreground = Brushes.Black;
        }
        Label label1 = grid1.FindName("Y" + (i+1).ToString()) as Label;
        if(label1 != null)
        {
          // The "(ddd)" format gives the abbreviated weekday in parentheses, as set by the current
          // culture.
          label1.Content = _firstDayInMonth.ToString("(ddd)");
          label1.FontSize = 12;
          label1.Foreground = Brushes.Black;
        }
        // Only Sunday (MistyRose) and Saturday (Azure) rows get a tint; weekday borders keep their
        // existing background.
        if(_firstDayInMonth.DayOfWeek == DayOfWeek.Saturday || _firstDayInMonth.DayOfWeek == DayOfWeek.Sunday)
        {
          Border border = grid1.FindName("B" + (i+1).ToString()) as Border;
          if(border != null)
          {
            if(_firstDayInMonth.DayOfWeek == DayOfWeek.Sunday)
            {
              border.Background = Brushes.MistyRose;
            }
            else if(_firstDayInMonth.DayOfWeek == DayOfWeek.Saturday)
            {
              border.Background = Brushes.Azure;
            }
          }
        }
        // The date advances once per row.
        _firstDayInMonth = _firstDayInMonth.AddDays(1);
      }
    }
  }
}
