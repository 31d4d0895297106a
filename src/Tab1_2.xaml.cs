/*
 * Computes and shows average blood-pressure readings and an average of a secondary measurement in
 * a panel of text blocks. Each of the three public entry points first rereads target values, a
 * colour mode and secondary-input settings from mainWindow.profile into fields. It then sums
 * readings over a set of DailyClass entries: SetData uses a month list or the last 31 records, and
 * the two SetText overloads walk a slice of mainWindow.BloodPresserLog.logList bounded by dates
 * and, in the second overload, also by month. All three pass their totals to SetTextBp and
 * SetTextWeight, which divide by the counts, format the text and pick colours from the fields just
 * loaded, so those fields must be filled before either helper runs.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;

namespace Heart2
{
    /// <summary>
    /// Tab1_2.xaml の相互作用ロジック
    /// </summary>
    public partial class Tab1_2 : UserControl
    {
        /// <summary>
        /// Owner window that supplies profile settings, today's date, the log and the midday flag.
        /// SetData does nothing while it is null, but both SetText overloads use it without a
        /// check, so it must be assigned before they are called.
        /// </summary>
        public MainWindow mainWindow;
        /// <summary>
        /// Targets and colour mode are reloaded at the start of every public method and read later
        /// by SetTextBp. A color_type of 0 forces both targets to 0.
        /// </summary>
        int targetHi, targetLow, color_type;
        /// <summary>
        /// Mean-pressure target: SetTextBp shows the mean in orange when it is strictly above this
        /// value.
        /// </summary>
        int targetMBP;
        /// <summary>
        /// Pulse-pressure bounds read as an array. SetTextBp indexes [0] and [1], so the setting
        /// must yield at least two values (the default is "30,50").
        /// </summary>
        int[] targetPP;
        public Tab1_2()
        {
            InitializeComponent();
        }
        /// <summary>
        /// 測定一覧グラフの設定
        /// </summary>
        /// <param name="mm"></param>
        public void SetData(List<DailyClass> mm)
        {
            // Without the owner window there are no settings or log to read, so the panel is left
            // unchanged.
            if (mainWindow == null) return;

            // Settings are reread on every call, so profile changes show up on the next refresh
            // without rebuilding the control.
            targetHi = mainWindow.profile.ReadInt("目標値", "最高", "130");
            targetLow = mainWindow.profile.ReadInt("目標値", "最低", "80");
            color_type = mainWindow.profile.ReadInt("リスト", "色分け1", "1");
            // Mode 0 zeroes the targets, and SetTextBp then paints every value black without
            // comparing.
            if (color_type == 0)                //全体
            {
                targetHi = 0;
                targetLow = 0;
            }
            targetMBP = mainWindow.profile.ReadInt("目標値", "平均血圧", "100");
            targetPP = mainWindow.profile.ReadIntArray("目標値", "脈圧", "30,50");

            try
            {
                int i2 = 0;
                // With this setting at 0 the secondary column is labelled as weight and i2 stays
                // 0, so only 体重 entries are averaged. Otherwise the label comes from the profile,
                // and i2 chooses which aux fields also join the average.
                if (mainWindow.profile.ReadInt("サブ", "サブ入力", "1") == 0)
                {
                    aux.Text = "体重";
                }
                else
                {
                    aux.Text = mainWindow.profile.ReadString("サブ", "名前", "その他");
                    i2 = mainWindow.profile.ReadInt("サブ", "計測回数", "0");
                    // For non-negative settings this maps to 0..2. For example, 4 becomes 1, so
                    // only aux2 is added.
                    i2 %= 3;
                }

                List<DailyClass> target;
                // An empty list throws here. The catch below then shows a message and blanks every
                // value field.
                DateTime ss = mm[0].day;
                // If the first entry falls in today's year and month, the list passed in is
                // ignored and the last 31 records are fetched into a fresh list instead. Any other
                // month is averaged from mm as given.
                if ((ss.Year == mainWindow.today.Year) && (ss.Month == mainWindow.today.Month))     //今月の検査
                {
                    textBlock0.Text = "平均 (直近31日)";
                    target = new List<DailyClass>();
                    mainWindow.BloodPresserLog.Get31Rec(mainWindow.today, ref target);
                }
                else
                {
                    textBlock0.Text = "平均 (1ヶ月)";
                    target = mm;
                }
                // Counts readings, not days. A day with both a morning and an evening reading adds
                // 2, and the averages divide by this count.
                int cnter = 0;          //件数
                int total1 = 0;
                int cnt1 = 0, cnt2 = 0;
                int total_hi = 0, total_lw = 0, total_pulse = 0;
                int total_pp = 0;
                double total_mbp = 0;
                double total_weigth = 0;

                foreach (DailyClass ed1 in target)
                {
                    // Each time slot contributes only when its getter returns true. cnt1 feeds the
                    // high total, cnt2 the low total and kk the pulse total.
                    if (ed1.Get朝Data(out cnt1, out cnt2, out int kk))
                    {
                        total_hi += cnt1;
                        total_lw += cnt2;
                        total_pulse += kk;
                        total_pp += cnt1 - cnt2;
                        // Mean pressure for one reading is the low value plus a third of the gap.
                        // For example, 130/85 gives 85 + 45/3 = 100.
                        total_mbp += cnt2 + (cnt1 - cnt2) / 3.0;
                        cnter++;
                    }
                    // The midday slot is counted only when the owner's flag is true, so with the
                    // flag off at most two readings per day are included.
                    if (mainWindow.f朝昼晩 == true)
                    {
                        if (ed1.Get昼Data(out cnt1, out cnt2, out kk))
                        {
                            total_hi += cnt1;
                            total_lw += cnt2;
                            total_pulse += kk;
                            total_pp += cnt1 - cnt2;
                            total_mbp += cnt2 + (cnt1 - cnt2) / 3.0;
                            cnter++;
                        }
                    }
                    if (ed1.Get夜Data(out cnt1, out cnt2, out kk))
                    {
                        total_hi += cnt1;
                        total_lw += cnt2;
                        total_pulse += kk;
                        total_pp += cnt1 - cnt2;
                        total_mbp += cnt2 + (cnt1 - cnt2) / 3.0;
                        cnter++;
                    }
                    // A day's weight is counted whenever its 体重 text is non-empty, using the
                    // numeric weigth value.
                    if (ed1.体重 != "")                    //体重
                    {
                        total_weigth += ed1.weigth;
                        total1++;
                    }
                    // Extra values are pooled into the same total and count as weight. If TryParse
                    // fails it leaves 0, and the a2 != 0 test then skips that entry, just as it
                    // skips a real zero.
                    if (i2 == 1)
                    {
                        if (ed1.aux2 != "")
                        {
                            double.TryParse(ed1.aux2, out double a2);
                            if (a2 != 0)
                            {
                                total_weigth += a2;
                                total1++;
                            }
                        }
                    }
                    // In mode 2 both aux1 and aux2 are tried, so one day can add up to three
                    // values to the secondary average.
                    if (i2 == 2)
                    {
                        if (ed1.aux1 != "")
                        {
                            double.TryParse(ed1.aux1, out double a2);
                            if (a2 != 0)
                            {
                                total_weigth += a2;
                                total1++;
                            }
                        }
                        if (ed1.aux2 != "")
                        {
                            double.TryParse(ed1.aux2, out double a2);
                            if (a2 != 0)
                            {
                                total_weigth += a2;
                                total1++;
                            }
                        }
                    }
                }
                // The integer totals convert to double here. An empty target list gives zero
                // counts, which the helpers show as blank fields.
                SetTextBp(total_hi, total_lw, total_pulse, cnter);
                SetTextWeight(total_weigth, total1);
            }
            catch (Exception e1)
            {
                // Any exception during the pass ends up here. The pass is not retried, and the
                // value fields are blanked so no partial result stays visible.
                System.Windows.MessageBox.Show("SetData " + e1.Message, "Tab1_1", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);

                // Three spaces match the width of the {0,3} output used for these fields.
                textBlock10.Text = "   ";
                textBlock11.Text = "   ";
                textBlock12.Text = "   ";
                textBlock2.Text = "";
                textBlock3.Text = "";
                textBlock4.Text = "";
            }
            return;
        }
        /// <summary>
        /// 右パネル　１日／週間　集計表示
        /// </summary>
        /// <param name="rp"></param>
        /// <param name="cnt"></param>
        /// <param name="s1"></param>
        /// <param name="s2"></param>
        public void SetText(int rp, int cnt, DateTime s1, DateTime s2)
        {
            // Same settings load as in SetData, repeated so this overload works even when SetData
            // was never called.
            targetHi = mainWindow.profile.ReadInt("目標値", "最高", "130");
            targetLow = mainWindow.profile.ReadInt("目標値", "最低", "80");
            color_type = mainWindow.profile.ReadInt("リスト", "色分け1", "1");
            if (color_type == 0)                //全体
            {
                targetHi = 0;
                targetLow = 0;
            }
            targetMBP = mainWindow.profile.ReadInt("目標値", "平均血圧", "100");
            targetPP = mainWindow.profile.ReadIntArray("目標値", "脈圧", "30,50");
            int i2 = 0;
            if (mainWindow.profile.ReadInt("サブ", "サブ入力", "1") == 0)
            {
                aux.Text = "体重";
            }
            else
            {
                aux.Text = mainWindow.profile.ReadString("サブ", "名前", "その他");
                i2 = mainWindow.profile.ReadInt("サブ", "計測回数", "0");
                i2 %= 3;
            }
            // Unlike SetData, this label names no period, because the range comes from the caller.
            textBlock0.Text = "平均 ";

            double t1a = 0, t2a = 0, total_pulse = 0;
            double total_pp = 0;
            double total_mbp = 0;
            double total_weigth = 0;
            int cnter = 0;          //件数
            int total1 = 0;
            int cnt1, cnt2, kk;
            // Visits log indices rp through rp+cnt-1. Indices at or past the end of logList are
            // skipped, so cnt may be larger than the number of records that remain.
            for (int rc = 0; rc < cnt; rc++)
            {
                if (mainWindow.BloodPresserLog.logList.Count > rp + rc)
                {
                    DailyClass dd = mainWindow.BloodPresserLog.logList[rp + rc];
                    DateTime dday = dd.day;
                    // Both date bounds are inclusive. Records outside them inside the slice add
                    // nothing.
                    if ((dday >= s1) && (dday <= s2))
                    {
                        if (dd.Get朝Data(out cnt1, out cnt2, out kk))
                        {
                            t1a += cnt1;
                            t2a += cnt2;
                            total_pulse += kk;
                            total_pp += cnt1 - cnt2;
                            total_mbp += cnt2 + (cnt1 - cnt2) / 3.0;
                            cnter++;
                        }
                        if (mainWindow.f朝昼晩 == true)
                        {
                            if (dd.Get昼Data(out cnt1, out cnt2, out kk))
                            {
                                t1a += cnt1;
                                t2a += cnt2;
                                total_pulse += kk;
                                total_pp += cnt1 - cnt2;
                                total_mbp += cnt2 + (cnt1 - cnt2) / 3.0;
                                cnter++;
                            }
                        }

                        if (dd.Get夜Data(out cnt1, out cnt2, out kk))
                        {
                            t1a += cnt1;
                            t2a += cnt2;
                            total_pulse += kk;
                            total_pp += cnt1 - cnt2;
                            total_mbp += cnt2 + (cnt1 - cnt2) / 3.0;
                            cnter++;
                        }
                        if (dd.体重 != "")
                        {
                            total_weigth += dd.weigth;
                            total1++;
                        }
                        if (i2 == 1)
                        {
                            if (dd.aux2 != "")
                            {
                                double.TryParse(dd.aux2, out double a2);
                                if (a2 != 0)
                                {
                                    total_weigth += a2;
                                    total1++;
                                }
                            }
                        }
                        if (i2 == 2)
                        {
                            if (dd.aux1 != "")
                            {
                                double.TryParse(dd.aux1, out double a2);
                                if (a2 != 0)
                                {
                                    total_weigth += a2;
                                    total1++;
                                }
                            }
                            if (dd.aux2 != "")
                            {
                                double.TryParse(dd.aux2, out double a2);
                                if (a2 != 0)
                                {
                                    total_weigth += a2;
                                    total1++;
                                }
                            }
                        }
                    }
                }
            }
            // Totals are already doubles here, so they pass straight to the shared formatting
            // helpers.
            SetTextBp(t1a, t2a, total_pulse, cnter);
            SetTextWeight(total_weigth, total1);
        }
        /// <summary>
        /// １ページの集計画面
        /// </summary>
        /// <param name="rp"></param>
        /// <param name="cnt"></param>
        /// <param name="s1"></param>
        /// <param name="s2"></param>
        /// <param name="mm1"></param>
        /// <param name="mm2"></param>
        public void SetText(int rp, int cnt, DateTime s1, DateTime s2, int mm1, int mm2)
        {
            double t1a, t2a, total_pulse;
            double total_pp, total_weigth;
            int cnt1, cnt2, kk;
            double total_mbp = 0;
            targetHi = mainWindow.profile.ReadInt("目標値", "最高", "130");
            targetLow = mainWindow.profile.ReadInt("目標値", "最低", "80");
            color_type = mainWindow.profile.ReadInt("リスト", "色分け1", "1");
            if (color_type == 0)                //全体
            {
                targetHi = 0;
                targetLow = 0;
            }
            targetMBP = mainWindow.profile.ReadInt("目標値", "平均血圧", "100");
            targetPP = mainWindow.profile.ReadIntArray("目標値", "脈圧", "30,50");
            int i2 = 0;
            // This overload tests for an even value rather than for 0, so any even setting labels
            // the column as weight and leaves i2 at 0.
            if (mainWindow.profile.ReadInt("サブ", "サブ入力", "1") % 2 == 0)
            {
                aux.Text = "体重";
            }
            else
            {
                aux.Text = mainWindow.profile.ReadString("サブ", "名前", "その他");
                i2 = mainWindow.profile.ReadInt("サブ", "計測回数", "0");
                i2 %= 3;
            }
            textBlock0.Text = "平均 ";
            t1a = 0;
            t2a = 0;
            total_pulse = 0;
            int cnter = 0;          //件数
            int total1 = 0;
            total_pp = 0;
            total_weigth = 0;
            total_mbp = 0;
            for (int rc = 0; rc < cnt; rc++)
            {
                if (mainWindow.BloodPresserLog.logList.Count > rp + rc)
                {
                    DailyClass dd = mainWindow.BloodPresserLog.logList[rp + rc];
                    DateTime dday = dd.day;
                    if ((dday >= s1) && (dday <= s2))
                    {
                        // Only the month number is compared, so with mm1 = 3 and mm2 = 4 only
                        // March and April days inside s1..s2 are summed. The year is limited only
                        // by the date bounds.
                        if ((dd.day.Month == mm1) || (dd.day.Month == mm2))
                        {
                            if (dd.Get朝Data(out cnt1, out cnt2, out kk))
                            {
                                t1a += cnt1;
                                t2a += cnt2;
                                total_pulse += kk;
                                total_pp += cnt1 - cnt2;
                                total_mbp += cnt2 + (cnt1 - cnt2) / 3.0;
                                cnter++;
                            }
                            if (mainWindow.f朝昼晩 == true)
                            {
                                if (dd.Get昼Data(out cnt1, out cnt2, out kk))
                                {
                                    t1a += cnt1;
                                    t2a += cnt2;
                                    total_pulse += kk;
                                    total_pp += cnt1 - cnt2;
                                    total_mbp += cnt2 + (cnt1 - cnt2) / 3.0;
                                    cnter++;
                                }
                            }
                            if (dd.Get夜Data(out cnt1, out cnt2, out kk))
                            {
                                t1a += cnt1;
                                t2a += cnt2;
                                total_pulse += kk;
                                total_pp += cnt1 - cnt2;
                                total_mbp += cnt2 + (cnt1 - cnt2) / 3.0;
                                cnter++;
                            }
                            if (dd.体重 != "")
                            {
                                total_weigth += dd.weigth;
                                total1++;
                            }
                            if (i2 == 1)
                            {
                                if (dd.aux2 != "")
                                {
                                    double.TryParse(dd.aux2, out double a2);
                                    if (a2 != 0)
                                    {
                                        total_weigth += a2;
                                        total1++;
                                    }
                                }
                            }
                            if (i2 == 2)
                            {
                                if (dd.aux1 != "")
                                {
                                    double.TryParse(dd.aux1, out double a2);
                                    if (a2 != 0)
                                    {
                                        total_weigth += a2;
                                        total1++;
                                    }
                                }
                                if (dd.aux2 != "")
                                {
                                    double.TryParse(dd.aux2, out double a2);
                                    if (a2 != 0)
                                    {
                                        total_weigth += a2;
                                        total1++;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // The output goes to the same fields and colours as the other overloads, so the last
            // call made decides what the panel shows.
            SetTextBp(t1a, t2a, total_pulse, cnter);
            SetTextWeight(total_weigth, total1);
        }
        /// <summary>
        /// t1, t2 and t3 are the high, low and pulse totals over cnt readings. A zero count blanks
        /// the fields instead of dividing.
        /// </summary>
        private void SetTextBp(double t1, double t2, double t3, int cnt)
        {
            if (cnt != 0)
            {
                // The cast truncates. For example, 395 over 3 readings is 131.67, which is shown
                // as 131.
                int a1 = (int)(t1 / cnt);
                textBlock10.Text = string.Format("{0,3}", a1);
                if (color_type == 0)        //単色
                    textBlock10.Foreground = System.Windows.Media.Brushes.Black;
                else if (color_type == 1)
                {
                    // In mode 1 with a target of 130: 141 is red, 135 is orange and 130 is black,
                    // because both tests are strict.
                    if (a1 > targetHi + 10)
                        textBlock10.Foreground = System.Windows.Media.Brushes.Red;
                    else if (a1 > targetHi)
                        textBlock10.Foreground = System.Windows.Media.Brushes.Orange;
                    else
                        textBlock10.Foreground = System.Windows.Media.Brushes.Black;
                }
                else
                {
                    // Any mode other than 0 or 1 uses a single threshold. With a target of 130,
                    // 136 turns red and 135 stays black.
                    if (a1 > targetHi + 5)
                        textBlock10.Foreground = System.Windows.Media.Brushes.Red;
                    else
                        textBlock10.Foreground = System.Windows.Media.Brushes.Black;
                }

                a1 = (int)(t2 / cnt);
                textBlock11.Text = string.Format("{0,3}", a1);
                if (color_type == 0)        //単色
                    textBlock11.Foreground = System.Windows.Media.Brushes.Black;
                else if (color_type == 1)
                {
                    // Same bands as the high value, measured against the low target. With a target
                    // of 80: 91 is red, 85 is orange and 80 is black.
                    if (a1 > targetLow + 10)
                        textBlock11.Foreground = System.Windows.Media.Brushes.Red;
                    else if (a1 > targetLow)
                        textBlock11.Foreground = System.Windows.Media.Brushes.Orange;
                    else
                        textBlock11.Foreground = System.Windows.Media.Brushes.Black;
                }
                else
                {
                    if (a1 > targetLow + 5)
                        textBlock11.Foreground = System.Windows.Media.Brushes.Red;
                    else
                        textBlock11.Foreground = System.Windows.Media.Brushes.Black;
                }
                // Average pulse is truncated in the same way and is never coloured.
                textBlock12.Text = string.Format("{0,3}", (int)(t3 / cnt));
                // Pulse pressure is averaged from the difference of the totals. For example, (395
                // − 255) / 3 = 46 is black under the default 30..50. Anything above 70 is red
                // whatever the bounds, and 25 is orange.
                a1 = (int)((t1 - t2) / cnt);
                textBlock2.Text = string.Format("{0,3}", a1);
                if (a1 > 70)
                {
                    textBlock2.Foreground = System.Windows.Media.Brushes.Red;
                }
                else if ((a1 < targetPP[0]) || (a1 > targetPP[1]))
                {
                    textBlock2.Foreground = System.Windows.Media.Brushes.Orange;
                }
                else
                {
                    textBlock2.Foreground = System.Windows.Media.Brushes.Black;
                }

                // Mean pressure is derived from the averaged totals, not from per-reading values.
                // For example, t1 = 390, t2 = 255 and cnt = 3 give (255 + 135/3) / 3 = 100.0,
                // which is black against a target of 100 because the test is strict.
                double mbp = (t2 + (t1 - t2) / 3.0) / cnt; ;
                // The format keeps one decimal place, so 100 is shown as "100.0".
                textBlock3.Text = string.Format("{0:##0.0}", mbp);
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
                // No readings in range: text is cleared but colours from the previous display are
                // kept, which matters only once values reappear.
                textBlock10.Text = "   ";
                textBlock11.Text = "   ";
                textBlock12.Text = "   ";
                textBlock2.Text = "";
                textBlock3.Text = "";
            }
            return;
        }

        /// <summary>
        /// t1 is the pooled sum of weight and any selected aux values, and cnt is how many were
        /// added.
        /// </summary>
        private void SetTextWeight(double t1, int cnt)
        {
            if (cnt > 0)
            {
                // Shown with one decimal. For example, 131 over 2 entries gives "65.5".
                textBlock4.Text = string.Format("{0:##0.0}", t1 / cnt);
            }
            else
            {
                // With no weight or aux values the field is cleared instead of showing a division
                // by zero.
                textBlock4.Text = "";
            }
            return;
        }
    }
}
