/*
 * A WPF user control that shows averaged blood-pressure readings and an averaged weight or
 * auxiliary value. SetData averages a month (or the last 31 log records when the current month is
 * chosen) separately for the morning, midday and night slots and for all readings combined. The
 * two SetText1 overloads average only the combined row over a window of the main window's log.
 * Every entry point first reloads the target fields from the profile, because both SetTextBp
 * helpers read those fields when picking colours, so that reload must come before any averaging is
 * shown.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace Heart2
{
    /// <summary>
    /// Tab3_2.xaml の相互作用ロジック
    /// </summary>
    public partial class Tab3_2 : UserControl
    {
        /// <summary>
        /// Set by the caller; SetData returns early while it is null, and both SetText1 overloads
        /// dereference it without a check, so it must be assigned before they are called.
        /// </summary>
        public MainWindow mainWindow;
        private int targetHi;       // 高血圧の目標値
        private int targetLow;      // 低血圧の目標値
        /// <summary>
        /// 0 turns off colouring in the per-slot rows and also zeroes targetHi and targetLow; 1
        /// gives a three-colour scale and any other value a two-colour scale.
        /// </summary>
        private int color_type;
        private int targetMBP;      // 平均血圧の目標値
        /// <summary>
        /// Read as "low,high" and indexed as [0] and [1] in SetTextBp, so the profile value has to
        /// yield at least two numbers.
        /// </summary>
        private int[] targetPP;     // 脈圧の目標値（低、高）

        public Tab3_2()
        {
            InitializeComponent();
        }

        // -----------------------------------------------------------------------
        // 表示
        // mm には30日分のデータが入ったもの
        // -----------------------------------------------------------------------
        public void SetData(List<DailyClass> mm)
        {
            // Returns without touching the display, so earlier values stay visible.
            if (mainWindow == null)
            {
                return;
            }

            ///設定ファイルから目標値の取得///
            targetHi = mainWindow.profile.ReadInt("目標値", "最高", "130");
            targetLow = mainWindow.profile.ReadInt("目標値", "最低", "80");
            color_type = mainWindow.profile.ReadInt("リスト", "色分け1", "1");
            // With colouring off the targets become 0; the combined row is coloured by
            // App.color_rangType instead, so its thresholds then reduce to App.color_rang1 and
            // App.color_rang2 alone.
            if (color_type == 0)
            {
                targetHi = 0;
                targetLow = 0;
            }
            targetMBP = mainWindow.profile.ReadInt("目標値", "平均血圧", "100");
            targetPP = mainWindow.profile.ReadIntArray("目標値", "脈圧", "30,50");

            try
            {
                // The flag both shows or collapses the midday column here and decides below
                // whether midday readings are summed at all, so the two always agree.
                if (mainWindow.f朝昼晩)
                {
                    G2.Width = new GridLength(100, GridUnitType.Star);
                }
                else
                {
                    G2.Width = new GridLength(0, GridUnitType.Pixel);
                }

                // 0 sums only weight, 1 also adds aux2, 2 adds aux1 and aux2; % 3 keeps
                // non-negative settings in 0..2, and a negative setting leaves a negative
                // remainder that matches neither 1 nor 2.
                int τType = 0;
                // Only the label depends on this switch; the weight field is summed below whatever
                // it is set to.
                if (mainWindow.profile.ReadInt("サブ", "サブ入力", "1") == 0)
                {
                    aux.Text = "体重";
                }
                else
                {
                    aux.Text = mainWindow.profile.ReadString("サブ", "名前", "その他");
                    τType = mainWindow.profile.ReadInt("サブ", "計測回数", "0");
                    τType = τType % 3;
                }

                List<DailyClass> list;
                // An empty mm throws here, and the catch block then reports it; for the current
                // month mm is ignored and the last 31 records up to today are fetched instead.
                if (mm[0].day.Year == mainWindow.today.Year && mm[0].day.Month == mainWindow.today.Month)
                {
                    // 当月を選択したとき
                    textBlock0.Text = "平均 (直近31日)";
                    list = new List<DailyClass>();
                    mainWindow.BloodPresserLog.Get31Rec(mainWindow.today, ref list);
                }
                else
                {
                    // 当月以外を選択したとき
                    textBlock0.Text = "平均 (1ヶ月)";
                    list = mm;
                }

                // Suffix 0 is morning, 1 night, 2 midday and 3 all slots together; s is the first
                // reading, d the second and m the third value returned by each Get…Data call.
                int s0 = 0, d0 = 0, m0 = 0;
                int s1 = 0, d1 = 0, m1 = 0;
                int s2 = 0, d2 = 0, m2 = 0;
                int s3 = 0, d3 = 0, m3 = 0;

                // day0 holds the sum of weight and auxiliary values, counted by cn4.
                int cn0 = 0, cn1 = 0, cn2 = 0, cn3 = 0, cn4 = 0;
                int ss, dd, mm0;
                double day0 = 0;
                // Each reading is added both to its own slot and to slot 3, so cn3 always equals
                // cn0 + cn1 + cn2 and the combined average is per reading, not per day.
                foreach (DailyClass item in list)
                {
                    if (item.Get朝Data(out ss, out dd, out mm0))
                    {
                        s0 += ss;
                        d0 += dd;
                        m0 += mm0;
                        cn0++;

                        s3 += ss;
                        d3 += dd;
                        m3 += mm0;
                        cn3++;
                    }
                    if (mainWindow.f朝昼晩 && item.Get昼Data(out ss, out dd, out mm0))
                    {
                        s2 += ss;
                        d2 += dd;
                        m2 += mm0;
                        cn2++;

                        s3 += ss;
                        d3 += dd;
                        m3 += mm0;
                        cn3++;
                    }
                    if (item.Get夜Data(out ss, out dd, out mm0))
                    {
                        s1 += ss;
                        d1 += dd;
                        m1 += mm0;
                        cn1++;

                        s3 += ss;
                        d3 += dd;
                        m3 += mm0;
                        cn3++;
                    }
                    // Weight and auxiliary values are pooled into one sum, e.g. weight 60.0 plus
                    // aux2 "62" with τType 1 gives day0 122 and cn4 2, shown as 61.0.
                    if (item.体重 != "")
                    {
                        day0 += item.weigth;
                        cn4++;
                    }
                    if (τType == 1 && item.aux2 != "")
                    {
                        double w;
                        // A string that fails to parse leaves w at 0 and is skipped by the next
                        // check, as is a genuine value of 0.
                        double.TryParse(item.aux2, out w);
                        if (w != 0)
                        {
                            day0 += w;
                            cn4++;
                        }
                    }
                    if (τType == 2)
                    {
                        if (item.aux1 != "")
                        {
                            double w;
                            double.TryParse(item.aux1, out w);
                            if (w != 0)
                            {
                                day0 += w;
                                cn4++;
                            }
                        }
                        if (item.aux2 != "")
                        {
                            double w;
                            double.TryParse(item.aux2, out w);
                            if (w != 0)
                            {
                                day0 += w;
                                cn4++;
                            }
                        }
                    }
                }

                // Per-slot rows use color_type with fixed offsets; the order of arguments maps
                // morning, midday and night to rows 1, 2 and 3.
                SetTextBp(s0, d0, m0, cn0, textBlock10, textBlock11, textBlock12);
                SetTextBp(s2, d2, m2, cn2, textBlock20, textBlock21, textBlock22);
                SetTextBp(s1, d1, m1, cn1, textBlock30, textBlock31, textBlock32);
                // The combined row also fills pulse pressure and mean blood pressure, and is
                // coloured by App.color_rangType.
                SetTextBp(s3, d3, m3, cn3);
                SetTextWeight(day0, cn4);
            }
            catch (Exception ex)
            {
                // Only the morning row, pulse pressure, mean pressure and weight are blanked; the
                // midday, night and combined rows keep whatever they showed before.
                MessageBox.Show("SetData " + ex.Message, "Tab3_2", MessageBoxButton.OK, MessageBoxImage.Error);
                textBlock10.Text = "   ";
                textBlock11.Text = "   ";
                textBlock12.Text = "   ";
                textBlock2.Text = "";
                textBlock3.Text = "";
                textBlock4.Text = "";
            }
        }

        // -----------------------------------------------------------------------
        // 週間平均用
        // ・rp   平均を求める先頭位置
        // ・cnt  日にち
        // ・s1   開始日
        // ・s2   終了日
        // -----------------------------------------------------------------------
        public void SetText1(int rp, int cnt, DateTime s1, DateTime s2)
        {
            ///設定ファイルから目標値の取得///
            targetHi = mainWindow.profile.ReadInt("目標値", "最高", "130");
            // Same target reload as SetData, repeated so colouring follows the current profile
            // even when SetData has not run.
            targetLow = mainWindow.profile.ReadInt("目標値", "最低", "80");
            color_type = mainWindow.profile.ReadInt("リスト", "色分け1", "1");
            if (color_type == 0)
            {
                targetHi = 0;
                targetLow = 0;
            }
            targetMBP = mainWindow.profile.ReadInt("目標値", "平均血圧", "100");
            targetPP = mainWindow.profile.ReadIntArray("目標値", "脈圧", "30,50");
            // τType has the same meaning as in SetData.
            int τType = 0;
            if (mainWindow.profile.ReadInt("サブ", "サブ入力", "1") == 0)
            {
                aux.Text = "体重";
            }
            else
            {
                aux.Text = mainWindow.profile.ReadString("サブ", "名前", "その他");
                τType = mainWindow.profile.ReadInt("サブ", "計測回数", "0");
                τType = τType % 3;
            }
            // Only the combined row and the weight cell are updated by this method; the per-slot
            // rows keep their previous contents.
            textBlock0.Text = "平均 ";

            double t1 = 0;
            double t2 = 0;
            double t3 = 0;
            double ta3 = 0;
            double mbp = 0;
            double day = 0;

            int kXII = 0;
            int kWeigth = 0;

            // Walks cnt consecutive log entries from index rp; entries past the end of logList are
            // skipped, so a window that runs off the end simply averages fewer entries.
            for (int i = 0; i < cnt; i++)
            {
                if (mainWindow.BloodPresserLog.logList.Count > rp + i)
                {
                    DailyClass 日 = mainWindow.BloodPresserLog.logList[rp + i];
                    // Both bounds are inclusive, so the list position window and the date range
                    // must both hold for a record to count.
                    if (日.day >= s1 && 日.day <= s2)
                    {
                        // Each slot reading adds one to kXII, e.g. two days with morning and night
                        // readings give kXII 4, and SetTextBp divides the sums by 4.
                        if (日.Get朝Data(out int s, out int d, out int p) == true)
                        {
                            t1 += s;
                            t2 += d;
                            t3 += p;
                            ta3 += s - d;
                            mbp += d + ((s - d) / 3.0);
                            kXII++;
                        }
                        if (mainWindow.f朝昼晩 && 日.Get昼Data(out s, out d, out p) == true)
                        {
                            t1 += s;
                            t2 += d;
                            t3 += p;
                            ta3 += s - d;
                            mbp += d + ((s - d) / 3.0);
                            kXII++;
                        }
                        if (日.Get夜Data(out s, out d, out p) == true)
                        {
                            t1 += s;
                            t2 += d;
                            t3 += p;
                            ta3 += s - d;
                            mbp += d + ((s - d) / 3.0);
                            kXII++;
                        }
                        if (日.体重 != "")
                        {
                            day += 日.weigth;
                            kWeigth++;
                        }
                        if (τType == 1 && 日.aux2 != "")
                        {
                            double w;
                            double.TryParse(日.aux2, out w);
                            if (w != 0)
                            {
                                day += w;
                                kWeigth++;
                            }
                        }
                        if (τType == 2)
                        {
                            if (日.aux1 != "")
                            {
                                double w;
                                double.TryParse(日.aux1, out w);
                                if (w != 0)
                                {
                                    day += w;
                                    kWeigth++;
                                }
                            }
                            if (日.aux2 != "")
                            {
                                double w;
                                double.TryParse(日.aux2, out w);
                                if (w != 0)
                                {
                                    day += w;
                                    kWeigth++;
                                }
                            }
                        }
                    }
                }
            }
            // t3 is the sum of the third values, averaged as the third column of the combined row.
            SetTextBp(t1, t2, t3, kXII);
            SetTextWeight(day, kWeigth);
        }

        /// <summary>
        /// Like the previous overload, but a record must also fall in month mm1 or mm2, e.g. to
        /// keep a week that crosses a month boundary to the chosen months; passing the same month
        /// twice restricts it to one month.
        /// </summary>
        public void SetText1(int rp, int cnt, DateTime s1, DateTime s2, int mm1, int mm2)
        {
            ///設定ファイルから目標値の取得///
            targetHi = mainWindow.profile.ReadInt("目標値", "最高", "130");
            targetLow = mainWindow.profile.ReadInt("目標値", "最低", "80");
            color_type = mainWindow.profile.ReadInt("リスト", "色分け1", "1");
            if (color_type == 0)
            {
                targetHi = 0;
                targetLow = 0;
            }
            targetMBP = mainWindow.profile.ReadInt("目標値", "平均血圧", "100");
            targetPP = mainWindow.profile.ReadIntArray("目標値", "脈圧", "30,50");
            int τType = 0;
            // Tested with % 2 here, so any even setting (not only 0) shows the weight label and
            // leaves τType at 0.
            if (mainWindow.profile.ReadInt("サブ", "サブ入力", "1") % 2 == 0)
            {
                aux.Text = "体重";
            }
            else
            {
                aux.Text = mainWindow.profile.ReadString("サブ", "名前", "その他");
                τType = mainWindow.profile.ReadInt("サブ", "計測回数", "0");
                τType = τType % 3;
            }
            textBlock0.Text = "平均 ";

            double t1 = 0;
            double t2 = 0;
            double t3 = 0;
            double ta3 = 0;
            double mbp = 0;
            double day = 0;

            int kXII = 0;
            int kWeigth = 0;
            for (int i = 0; i < cnt; i++)
            {
                if (mainWindow.BloodPresserLog.logList.Count > rp + i)
                {
                    DailyClass 日 = mainWindow.BloodPresserLog.logList[rp + i];
                    if (日.day >= s1 && 日.day <= s2)
                    {
                        // The month test uses only the month number, not the year, so the date
                        // range check above is what limits the year.
                        if (日.day.Month == mm1 || 日.day.Month == mm2)
                        {
                            if (日.Get朝Data(out int s, out int d, out int p) == true)
                            {
                                t1 += s;
                                t2 += d;
                                t3 += p;
                                ta3 += s - d;
                                mbp += d + ((s - d) / 3.0);
                                kXII++;
                            }
                            if (mainWindow.f朝昼晩 && 日.Get昼Data(out s, out d, out p) == true)
                            {
                                t1 += s;
                                t2 += d;
                                t3 += p;
                                ta3 += s - d;
                                mbp += d + ((s - d) / 3.0);
                                kXII++;
                            }
                            if (日.Get夜Data(out s, out d, out p) == true)
                            {
                                t1 += s;
                                t2 += d;
                                t3 += p;
                                ta3 += s - d;
                                mbp += d + ((s - d) / 3.0);
                                kXII++;
                            }
                            if (日.体重 != "")
                            {
                                day += 日.weigth;
                                kWeigth++;
                            }
                            if (τType == 1 && 日.aux2 != "")
                            {
                                double w;
                                double.TryParse(日.aux2, out w);
                                if (w != 0)
                                {
                                    day += w;
                                    kWeigth++;
                                }
                            }
                            if (τType == 2)
                            {
                                if (日.aux1 != "")
                                {
                                    double w;
                                    double.TryParse(日.aux1, out w);
                                    if (w != 0)
                                    {
                                        day += w;
                                        kWeigth++;
                                    }
                                }
                                if (日.aux2 != "")
                                {
                                    double w;
                                    double.TryParse(日.aux2, out w);
                                    if (w != 0)
                                    {
                                        day += w;
                                        kWeigth++;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Same output as the other overload: combined row and weight cell only.
            SetTextBp(t1, t2, t3, kXII);
            SetTextWeight(day, kWeigth);
        }

        /// <summary>
        /// Averages are truncated by the int cast, e.g. 371 over 3 readings gives 123. Colour
        /// depends on App.color_rangType: 0 always black; 1 black below targetHi + color_rang1,
        /// orange below targetHi + color_rang2, else red; any other value black below targetHi +
        /// color_rang2, else red. With targetHi 130, rang1 5 and rang2 15, type 1 shows 128 black,
        /// 140 orange and 146 red.
        /// </summary>
        private void SetTextBp(double t1, double t2, double t3, int cnt)
        {
            if (cnt != 0)
            {
                int tt = (int)(t1 / cnt);
                textBlock40.Text = string.Format("{0,3}", tt);
                if (App.color_rangType == 0)
                {
                    textBlock40.Foreground = System.Windows.Media.Brushes.Black;
                }
                else if (App.color_rangType == 1)
                {
                    if (tt < targetHi + App.color_rang1)
                    {
                        textBlock40.Foreground = System.Windows.Media.Brushes.Black;
                    }
                    else if (tt < targetHi + App.color_rang2)
                    {
                        textBlock40.Foreground = System.Windows.Media.Brushes.Orange;
                    }
                    else
                    {
                        textBlock40.Foreground = System.Windows.Media.Brushes.Red;
                    }
                }
                else
                {
                    if (tt < targetHi + App.color_rang2)
                    {
                        textBlock40.Foreground = System.Windows.Media.Brushes.Black;
                    }
                    else
                    {
                        textBlock40.Foreground = System.Windows.Media.Brushes.Red;
                    }
                }

                // The second reading uses the same scale against targetLow.
                tt = (int)(t2 / cnt);
                textBlock41.Text = string.Format("{0,3}", tt);
                if (App.color_rangType == 0)
                {
                    textBlock41.Foreground = System.Windows.Media.Brushes.Black;
                }
                else if (App.color_rangType == 1)
                {
                    if (tt < targetLow + App.color_rang1)
                    {
                        textBlock41.Foreground = System.Windows.Media.Brushes.Black;
                    }
                    else if (tt < targetLow + App.color_rang2)
                    {
                        textBlock41.Foreground = System.Windows.Media.Brushes.Orange;
                    }
                    else
                    {
                        textBlock41.Foreground = System.Windows.Media.Brushes.Red;
                    }
                }
                else
                {
                    if (tt < targetLow + App.color_rang2)
                    {
                        textBlock41.Foreground = System.Windows.Media.Brushes.Black;
                    }
                    else
                    {
                        textBlock41.Foreground = System.Windows.Media.Brushes.Red;
                    }
                }


                // The third value is shown without colouring.
                textBlock42.Text = string.Format("{0,3}", (int)(t3 / cnt));

                // Pulse pressure comes from the sums, (t1 - t2) / cnt, truncated. Above 70 is red
                // before the target range is checked; otherwise values outside targetPP are
                // orange. With the default 30,50: 40 is black, 55 orange, 72 red, and 30 or 50
                // themselves are black.
                tt = (int)((t1 - t2) / cnt);
                textBlock2.Text = string.Format("{0,3}", tt);
                if (tt > 70)
                {
                    textBlock2.Foreground = System.Windows.Media.Brushes.Red;

                }
                else if (tt < targetPP[0] || tt > targetPP[1])
                {
                    textBlock2.Foreground = System.Windows.Media.Brushes.Orange;

                }
                else
                {
                    textBlock2.Foreground = System.Windows.Media.Brushes.Black;
                }

                // Mean pressure is the second value plus a third of the pulse pressure, averaged
                // and kept as a double, e.g. sums 250/160 over 2 readings give (160 + 30) / 2 =
                // 95.0; it turns orange only when strictly above targetMBP.
                double mbp = ((t2 + ((t1 - t2) / 3)) / cnt);
                textBlock3.Text = $"{mbp:##0.0}";
                if (mbp > targetMBP)
                {
                    textBlock3.Foreground = System.Windows.Media.Brushes.Orange;
                }
                else
                {
                    textBlock3.Foreground = System.Windows.Media.Brushes.Black;
                }
            }
            else
            {
                // Three spaces match the {0,3} width so the layout keeps its column width when
                // there is no data.
                textBlock40.Text = "   ";
                textBlock41.Text = "   ";
                textBlock42.Text = "   ";
                textBlock2.Text = "";
                textBlock3.Text = "";
            }
        }

        /// <summary>
        /// Per-slot variant: fixed offsets instead of the App ranges and strict comparisons, so a
        /// value equal to the target stays black. With targetHi 130 and color_type 1: 141 red, 135
        /// orange, 130 black; with any other non-zero type the first value turns red above target +
        /// 5, but the second value only above target + 10.
        /// </summary>
        private void SetTextBp(double t1, double t2, double t3, int cnt, TextBlock tx0, TextBlock tx1, TextBlock tx2)
        {
            if (cnt != 0)
            {
                int tt = (int)(t1 / cnt);
                tx0.Text = string.Format("{0,3}", tt);
                if (color_type == 0)
                {
                    tx0.Foreground = System.Windows.Media.Brushes.Black;
                }
                else if (color_type == 1)
                {
                    if (tt > targetHi + 10)
                    {
                        tx0.Foreground = System.Windows.Media.Brushes.Red;
                    }
                    else if (tt > targetHi)
                    {
                        tx0.Foreground = System.Windows.Media.Brushes.Orange;
                    }
                    else
                    {
                        tx0.Foreground = System.Windows.Media.Brushes.Black;
                    }
                }
                else
                {
                    if (tt > targetHi + 5)
                    {
                        tx0.Foreground = System.Windows.Media.Brushes.Red;
                    }
                    else
                    {
                        tx0.Foreground = System.Windows.Media.Brushes.Black;
                    }
                }

                tt = (int)(t2 / cnt);
                tx1.Text = string.Format("{0,3}", tt);
                if (color_type == 0)
                {
                    tx1.Foreground = System.Windows.Media.Brushes.Black;
                }
                else if (color_type == 1)
                {
                    if (tt > targetLow + 10)
                    {
                        tx1.Foreground = System.Windows.Media.Brushes.Red;
                    }
                    else if (tt > targetLow)
                    {
                        tx1.Foreground = System.Windows.Media.Brushes.Orange;
                    }
                    else
                    {
                        tx1.Foreground = System.Windows.Media.Brushes.Black;
                    }
                }
                else
                {
                    if (tt > targetLow + 10)
                    {
                        tx1.Foreground = System.Windows.Media.Brushes.Red;
                    }
                    else
                    {
                        tx1.Foreground = System.Windows.Media.Brushes.Black;
                    }
                }

                // Third value, like the combined row, is truncated and not coloured.
                tx2.Text = string.Format("{0,3}", (int)(t3 / cnt));
            }
            else
            {
                tx0.Text = "   ";
                tx1.Text = "   ";
                tx2.Text = "   ";
            }
        }

        /// <summary>
        /// Shows the pooled weight/auxiliary average with one decimal, e.g. 122 over 2 gives "61.0"
        /// and 0.5 shows as "0.5"; with no values the cell is cleared rather than showing 0.
        /// </summary>
        private void SetTextWeight(double t1, int cnt)
        {
            if (cnt > 0)
            {
                textBlock4.Text = $"{t1 / cnt:##0.0}";
            }
            else
            {
                textBlock4.Text = "";
            }
        }
    }
}
