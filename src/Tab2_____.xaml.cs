/*
 * Builds a graph tab that stacks a blood-pressure graph, a pulse graph and a weight-or-other graph
 * over one shared date window, and keeps their scale and display options in the profile. DataLoad
 * must run first: it hands mainWindow to the graphs, arranges the grid rows by the saved graph
 * type, reads every saved setting, positions dayTracker over the log and draws all three graphs.
 * Each graph gets its own try block, so one failing graph still lets the others draw. flag stays 0
 * while DataLoad runs, so the ValueChanged handlers ignore events raised by its own control
 * updates. After that, each slider or button handler changes one setting, writes it back to the
 * profile and redraws the affected graphs.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Heart2
{
    // グラフ
    public partial class Tab2 : UserControl
    {
        /// <summary>
        /// Owner window that supplies the profile, the blood-pressure log and the static value
        /// ranges; it must be assigned before DataLoad, which dereferences it without a check.
        /// </summary>
        public MainWindow mainWindow;
        /// <summary>
        /// 0 while DataLoad is configuring the controls and 1 once it has finished; the
        /// ValueChanged handlers return at once on 0, so setting slider values during loading
        /// neither writes settings nor redraws.
        /// </summary>
        int flag = 0;

        public Tab2()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
        }
        /// <summary>
        /// f == 0 forces the date window back to its default, latest position; any other f keeps
        /// dayTracker's current rp when it is nonzero and still in range.
        /// </summary>
        public void DataLoad(int f)
        {
            flag = 0;
            tab2_1.mainWindow = mainWindow;

            // Type 0 shows blood pressure with pulse, 1 blood pressure with weight, and any other
            // value all three; the hidden graph's row gets height 0, so the star-sized rows share
            // the space (type 2 splits it 20:8:8).
            int graphType = mainWindow.profile.ReadInt("サブ", "グラフ種類", "1");

            if (graphType == 0)  //血圧脈拍
            {
                grid1.RowDefinitions[1].Height = new GridLength(25, GridUnitType.Star); // row1
                grid1.RowDefinitions[2].Height = new GridLength(10, GridUnitType.Star); // row2
                grid1.RowDefinitions[3].Height = new GridLength(0); // row3
                tab2_2.Visibility = Visibility.Visible;
                tab2_3.Visibility = Visibility.Hidden;
                button3.Visibility = Visibility.Hidden;
                tab2_2.BMI表示 = false;
            }
            else if (graphType == 1)  // 血圧体重
            {
                grid1.RowDefinitions[1].Height = new GridLength(25, GridUnitType.Star); // row1
                grid1.RowDefinitions[2].Height = new GridLength(0); // row2
                grid1.RowDefinitions[3].Height = new GridLength(10, GridUnitType.Star); // row3
                tab2_2.Visibility = Visibility.Hidden;
                tab2_3.Visibility = Visibility.Visible;
            }
            else  // 血圧脈拍体重
            {
                grid1.RowDefinitions[1].Height = new GridLength(20, GridUnitType.Star); // row1
                grid1.RowDefinitions[2].Height = new GridLength(8, GridUnitType.Star); // row2
                grid1.RowDefinitions[3].Height = new GridLength(8, GridUnitType.Star); // row3
                tab2_2.Visibility = Visibility.Visible;
                tab2_3.Visibility = Visibility.Visible;
            }

            // The BMI button is shown only when weight is on screen, the sub-input is weight (0)
            // and BMI is enabled in the サブ section; for type 0 it was already hidden above.
            if (graphType == 1 || graphType == 2)  // 体重が含まれる場合 -> BMI表示
            {
                int sub_input = mainWindow.profile.ReadInt("サブ", "サブ入力", "0");
                if (sub_input == 0)  // 体重使用
                {
                    if (mainWindow.profile.ReadBool("サブ", "BMI表示", true))
                    {
                        button3.Visibility = Visibility.Visible;
                        // For types 1 and 2 these two values are set again in the weight block
                        // below, which reads BMI表示 from the グラフ section, and that later value is
                        // the one Display sees.
                        tab2_3.d身長 = mainWindow.profile.ReadDouble1("サブ", "身長", "170.0");
                        tab2_3.BMI表示 = mainWindow.profile.ReadBool("グラフ2", "BMI表示", true);
                    }
                    else
                    {
                        tab2_3.BMI表示 = false;
                        button3.Visibility = Visibility.Hidden;
                    }
                }
                else
                {
                    button3.Visibility = Visibility.Hidden;
                    tab2_3.BMI表示 = false;
                }
            }

            try
            {
                dayTracker.span = mainWindow.profile.ReadInt("グラフ", "期間", "1");

                tab2_1.n血圧縦幅 = mainWindow.profile.ReadInt("グラフ", "血圧縦幅", "16");
                scaleTracker1.Value = tab2_1.n血圧縦幅;

                tab2_1.n下端 = mainWindow.profile.ReadInt("グラフ", "血圧下端", "15");

                // Every graph covers span × 31 log entries, so span 2 gives 62.
                tab2_1.n日数 = dayTracker.span * 31;

                int n = mainWindow.BloodPresserLog.GetListPr(mainWindow.today);
                dayTracker.Arry = mainWindow.BloodPresserLog.logList;
                dayTracker.recMin = 0;
                // n from GetListPr becomes dayTracker's upper limit and the anchor for the default
                // start position.
                dayTracker.recMax = n;

                if (dayTracker.rp == 0 || f == 0)
                {
                    // The default start puts the window's last entry at n + 1: with n = 100 and
                    // span 1, rp = 100 - 31 + 1 = 70, and s2 reads logList[101].
                    dayTracker.rp = n - tab2_1.n日数 + 1;
                }
                // A kept position is valid only if logList[rp + n日数], read for s2 below, exists;
                // otherwise the default start is used.
                if (dayTracker.rp + tab2_1.n日数 + 1 > mainWindow.BloodPresserLog.logList.Count)
                {
                    dayTracker.rp = n - tab2_1.n日数 + 1;
                }

                dayTracker.IntialSet();

                tab2_1.startRp = dayTracker.rp;
                // s1 is one day before the first entry and s2 is the day of the entry n日数 later;
                // all three graphs copy this same window.
                tab2_1.s1 = mainWindow.BloodPresserLog.logList[dayTracker.rp].day.AddDays(-1);
                tab2_1.s2 = mainWindow.BloodPresserLog.logList[dayTracker.rp + tab2_1.n日数].day;

                tab2_1.mode = mainWindow.profile.ReadInt("グラフ", "朝夜", "0");
                tab2_1.mode2 = mainWindow.profile.ReadInt("グラフ", "移動平均", "0");
                tab2_1.mode3 = mainWindow.profile.ReadInt("グラフ", "脈圧", "0");
                tab2_1.Display();
            }
            catch (Exception e)
            {
                // The exception text is cut to 1024 characters for the message box, and loading
                // goes on with the next graph.
                string s = e.ToString();
                if (s.Length > 1024) s = s.Substring(0, 1024);
                MessageBox.Show(s, "グラフ 血圧", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            try
            {
                tab2_2.mainWindow = mainWindow;

                // The pulse graph keeps its scale in the n体重縦幅 and n体重下端 fields, read from the 脈拍
                // keys.
                tab2_2.n体重縦幅 = mainWindow.profile.ReadInt("グラフ", "脈拍縦幅", "9");
                tab2_2.n体重下端 = mainWindow.profile.ReadInt("グラフ", "脈拍下端", "6");
                tab2_2.BMI表示 = false;

                // 最小値と最大値から、グラフの下端と縦幅を決める
                int hi = MainWindow.cs心拍数.Max / 5;
                // hi rounds the highest pulse up to a step of 5 and lo rounds the lowest down: Max
                // 103 and Min 52 give hi 21 and lo 10, so the height slider goes up to 11, and
                // never above 50.
                if (MainWindow.cs心拍数.Max % 5 != 0) hi++;
                int lo = MainWindow.cs心拍数.Min / 5;
                scaleTracker2.slider1.Maximum = hi - lo;
                if (hi - lo > 50) scaleTracker2.slider1.Maximum = 50;
                // Any ValueChanged this raises is ignored because flag is still 0.
                scaleTracker2.Value = tab2_2.n体重縦幅;

                tab2_2.mode = mainWindow.profile.ReadInt("グラフ", "朝夜", "0");
                tab2_2.mode2 = mainWindow.profile.ReadInt("グラフ", "移動平均", "0");

                tab2_2.n日数 = dayTracker.span * 31;

                tab2_2.startRp = dayTracker.rp;
                tab2_2.s1 = mainWindow.BloodPresserLog.logList[dayTracker.rp].day.AddDays(-1);
                tab2_2.s2 = mainWindow.BloodPresserLog.logList[dayTracker.rp + tab2_1.n日数].day;

                tab2_2.Display();
            }
            catch (Exception e)
            {
                string s = e.ToString();
                if (s.Length > 1024) s = s.Substring(0, 1024);
                MessageBox.Show(s, "グラフ 脈拍", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            try
            {
                tab2_3.mainWindow = mainWindow;

                int sub_input1 = mainWindow.profile.ReadInt("サブ", "サブ入力", "0");
                // nSubG 1 plots weight with the 体重 keys, and 2 plots the other sub-input with the
                // その他 keys; scaleTracker3_ValueChanged uses nSubG to choose which keys to write.
                if (sub_input1 == 0) //　体重
                {
                    tab2_3.nSubG = 1;
                    tab2_3.n体重縦幅 = mainWindow.profile.ReadInt("グラフ", "体重縦幅", "9");
                    tab2_3.n体重下端 = mainWindow.profile.ReadInt("グラフ", "体重下端", "120");
                    if (mainWindow.profile.ReadBool("サブ", "BMI表示", true))
                    {
                        tab2_3.BMI表示 = mainWindow.profile.ReadBool("グラフ", "BMI表示", true);
                        tab2_3.d身長 = mainWindow.profile.ReadDouble1("サブ", "身長", "170.0");
                    }
                }
                else //　その他
                {
                    tab2_3.nSubG = 2;
                    tab2_3.n体重縦幅 = mainWindow.profile.ReadInt("グラフ", "その他縦幅", "9");
                    tab2_3.n体重下端 = mainWindow.profile.ReadInt("グラフ", "その他下端", "6");
                }

                // 最小値と最大値から、グラフの下端と縦幅を決める
                int hi = MainWindow.cs体重.Max * 2;
                int lo = MainWindow.cs体重.Min * 2;
                // Here the slider range is twice the weight span: Max 72 and Min 60 give 144 - 120
                // = 24, capped at 50.
                scaleTracker3.slider1.Maximum = hi - lo;
                if (hi - lo > 50) scaleTracker3.slider1.Maximum = 50;
                scaleTracker3.Value = tab2_3.n体重縦幅;

                tab2_3.mode = mainWindow.profile.ReadInt("グラフ", "朝夜", "0");
                tab2_3.mode2 = mainWindow.profile.ReadInt("グラフ", "移動平均", "0");

                tab2_3.n日数 = dayTracker.span * 31;

                tab2_3.startRp = dayTracker.rp;
                tab2_3.s1 = mainWindow.BloodPresserLog.logList[dayTracker.rp].day.AddDays(-1);
                tab2_3.s2 = mainWindow.BloodPresserLog.logList[dayTracker.rp + tab2_1.n日数].day;

                // tab2_3 is configured and drawn even when graph type 0 hides it.
                tab2_3.Display();
            }
            catch (Exception e)
            {
                string s = e.ToString();
                if (s.Length > 1024) s = s.Substring(0, 1024);
                MessageBox.Show(s, "グラフ 体重", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            flag = 1;
        }

        /// <summary>
        /// Blood-pressure scale control: NewValue 0 reports a new height in scaleTracker1.Value, a
        /// positive value asks to raise the bottom by one step, and a negative value asks to lower
        /// it.
        /// </summary>
        private void ScaleTracker_ValueChanged(object sender, RoutedPropertyChangedEventArgs<int> e)
        {
            if (flag == 0) return;
            if (mainWindow == null) return;

            // 最大値から、グラフの上限を決める
            int hi = MainWindow.cs最高血圧.Max / 5;
            // hi is the highest systolic value rounded up to a step of 5, so Max 163 gives 33; the
            // top of the graph, bottom + height, may not pass hi.
            if (MainWindow.cs最高血圧.Max % 5 != 0) hi++;

            if (e.NewValue == 0) //　縦幅変更
            {
                tab2_1.n血圧縦幅 = (int)scaleTracker1.Value;
                mainWindow.profile.WriteInt("グラフ", "血圧縦幅", (int)scaleTracker1.Value);
                // If the new height would reach hi, the bottom moves down so the top sits at hi:
                // height 20 and bottom 15 with hi 33 give bottom 13.
                if (tab2_1.n下端 + tab2_1.n血圧縦幅 >= hi)
                {
                    tab2_1.n下端 = hi - tab2_1.n血圧縦幅;
                    mainWindow.profile.WriteInt("グラフ", "血圧下端", tab2_1.n下端);
                }

            }
            else if (e.NewValue > 0) //　下端を移動・上へ
            {
                if (tab2_1.n下端 + tab2_1.n血圧縦幅 < hi)
                {
                    tab2_1.n下端 = tab2_1.n下端 + 1;
                    mainWindow.profile.WriteInt("グラフ", "血圧下端", tab2_1.n下端);
                }
                else
                {
                    MainWindow.ErrBeep();
                }
            }
            else //　下端を移動・下へ
            {
                // The floor is the fixed step 4, whereas the pulse and weight graphs stop at their
                // data minimum.
                if (tab2_1.n下端 > 4)
                {
                    tab2_1.n下端 = tab2_1.n下端 - 1;
                    mainWindow.profile.WriteInt("グラフ", "血圧下端", tab2_1.n下端);
                }
                else
                {
                    MainWindow.ErrBeep();
                }
            }

            // Redraws even after a refused move has beeped.
            tab2_1.Display();
        }

        /// <summary>
        /// Pulse version of the same scale logic: a refused move beeps and returns without saving
        /// or redrawing, and every accepted change saves the bottom at the end, including a bottom
        /// pushed down by a height change.
        /// </summary>
        private void scaleTracker2_ValueChanged(object sender, RoutedPropertyChangedEventArgs<int> e)
        {
            if (flag == 0) return;
            if (mainWindow == null) return;

            // 最小値と最大値から、グラフの下端と縦幅を決める
            int hi = MainWindow.cs心拍数.Max / 5;
            if (MainWindow.cs心拍数.Max % 5 != 0) hi++;
            // lo, the lowest pulse rounded down to a step of 5, is the floor for moving the bottom
            // down.
            int lo = MainWindow.cs心拍数.Min / 5;

            if (e.NewValue == 0) //　縦幅変更
            {
                tab2_2.n体重縦幅 = (int)scaleTracker2.Value;
                mainWindow.profile.WriteInt("グラフ", "脈拍縦幅", (int)scaleTracker2.Value);
                if (tab2_2.n体重下端 + tab2_2.n体重縦幅 >= hi)
                {
                    tab2_2.n体重下端 = hi - tab2_2.n体重縦幅;
                }

            }
            else if (e.NewValue > 0) //　下端を移動・上へ
            {
                if (tab2_2.n体重下端 + tab2_2.n体重縦幅 < hi)
                {
                    tab2_2.n体重下端 = tab2_2.n体重下端 + 1;
                }
                else
                {
                    MainWindow.ErrBeep();
                    return;
                }
            }
            else //　下端を移動・下へ
            {
                if (tab2_2.n体重下端 > lo)
                {
                    tab2_2.n体重下端 = tab2_2.n体重下端 - 1;
                }
                else
                {
                    MainWindow.ErrBeep();
                    return;
                }
            }
            mainWindow.profile.WriteInt("グラフ", "脈拍下端", tab2_2.n体重下端);

            tab2_2.Display();
        }

        /// <summary>
        /// Weight-or-other version of the scale logic; nSubG decides whether the 体重 or その他 keys are
        /// written.
        /// </summary>
        private void scaleTracker3_ValueChanged(object sender, RoutedPropertyChangedEventArgs<int> e)
        {
            if (flag == 0) return;
            if (mainWindow == null) return;

            // 最小値と最大値から、グラフの下端と縦幅を決める
            int hi = MainWindow.cs体重.Max / 5;
            if (MainWindow.cs体重.Max % 5 != 0) hi++;
            int lo = MainWindow.cs体重.Min / 5;
            // Limits here are the data range rounded to steps of 5 and then multiplied by 10: Max
            // 72 and Min 60 give hi 150 and lo 120.
            hi = hi * 10;
            lo = lo * 10;

            if (e.NewValue == 0) //　縦幅変更
            {
                tab2_3.n体重縦幅 = (int)scaleTracker3.Value;
                if (tab2_3.nSubG == 1)
                {
                    mainWindow.profile.WriteInt("グラフ", "体重縦幅", (int)scaleTracker3.Value);
                }
                else
                {
                    mainWindow.profile.WriteInt("グラフ", "その他縦幅", (int)scaleTracker3.Value);
                }

                if (tab2_3.n体重下端 + tab2_3.n体重縦幅 >= hi)
                {
                    tab2_3.n体重下端 = hi - tab2_3.n体重縦幅;
                }

            }
            else if (e.NewValue > 0) //　下端を移動・上へ
            {
                if (tab2_3.n体重下端 + tab2_3.n体重縦幅 < hi)
                {
                    tab2_3.n体重下端 = tab2_3.n体重下端 + 1;
                }
                else
                {
                    MainWindow.ErrBeep();
                    return;
                }
            }
            else //　下端を移動・下へ
            {
                if (tab2_3.n体重下端 > lo)
                {
                    tab2_3.n体重下端 = tab2_3.n体重下端 - 1;
                }
                else
                {
                    MainWindow.ErrBeep();
                    return;
                }
            }

            if (tab2_3.nSubG == 1)
            {
                mainWindow.profile.WriteInt("グラフ", "体重下端", tab2_3.n体重下端);
            }
            else
            {
                mainWindow.profile.WriteInt("グラフ", "その他下端", tab2_3.n体重下端);
            }

            tab2_3.Display();
        }

        /// <summary>
        /// Saves the span and recomputes the same date window for all three graphs from
        /// dayTracker.rp; flag is 1 only after DataLoad has used mainWindow, so mainWindow is set
        /// here.
        /// </summary>
        private void DayTrackerG_ValueChanged(object sender, RoutedPropertyChangedEventArgs<int> e)
        {
            if (flag == 0) return;

            mainWindow.profile.WriteInt("グラフ", "期間", dayTracker.span);

            tab2_1.startRp = dayTracker.rp;
            tab2_1.n日数 = dayTracker.span * 31;
            // rp + span × 31 must index an existing entry, or the indexing throws here, outside
            // any try block.
            tab2_1.s1 = mainWindow.BloodPresserLog.logList[dayTracker.rp].day.AddDays(-1);
            tab2_1.s2 = mainWindow.BloodPresserLog.logList[dayTracker.rp + tab2_1.n日数].day;
            tab2_1.Display();

            tab2_2.startRp = dayTracker.rp;
            tab2_2.n日数 = dayTracker.span * 31;
            tab2_2.s1 = mainWindow.BloodPresserLog.logList[dayTracker.rp].day.AddDays(-1);
            tab2_2.s2 = mainWindow.BloodPresserLog.logList[dayTracker.rp + tab2_2.n日数].day;
            tab2_2.Display();

            tab2_3.startRp = dayTracker.rp;
            tab2_3.n日数 = dayTracker.span * 31;
            tab2_3.s1 = mainWindow.BloodPresserLog.logList[dayTracker.rp].day.AddDays(-1);
            tab2_3.s2 = mainWindow.BloodPresserLog.logList[dayTracker.rp + tab2_2.n日数].day;
            tab2_3.Display();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Toggles morning/evening on all three graphs together, taking tab2_1's mode as the
            // current state: 0 becomes 1, and any other value becomes 0.
            if (tab2_1.mode == 0)　//　朝
            {
                tab2_1.mode = 1;
                tab2_2.mode = 1;
                tab2_3.mode = 1;
            }
            else
            {
                tab2_1.mode = 0;
                tab2_2.mode = 0;
                tab2_3.mode = 0;
            }
            mainWindow.profile.WriteInt("グラフ", "朝夜", tab2_1.mode);
            tab2_1.Display();
            tab2_2.Display();
            tab2_3.Display();
        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            // The moving-average setting cycles 0, 1, 0 on tab2_1 and is copied to the other two
            // graphs.
            tab2_1.mode2 = (++tab2_1.mode2) % 2;
            mainWindow.profile.WriteInt("グラフ", "移動平均", tab2_1.mode2);
            tab2_2.mode2 = tab2_1.mode2;
            tab2_3.mode2 = tab2_1.mode2;
            tab2_1.Display();
            tab2_2.Display();
            tab2_3.Display();
        }

        private void Button_Click_2(object sender, RoutedEventArgs e)
        {
            // The pulse-pressure setting cycles 0 to 3 and affects only the blood-pressure graph.
            tab2_1.mode3 = (++tab2_1.mode3) % 4;
            mainWindow.profile.WriteInt("グラフ", "脈圧", tab2_1.mode3);
            tab2_1.Display();
        }

        private void Button_Click_3(object sender, RoutedEventArgs e)
        {
            // Saved under the グラフ section, which DataLoad reads in its weight block.
            tab2_3.BMI表示 = !tab2_3.BMI表示;
            mainWindow.profile.WriteBool("グラフ", "BMI表示", tab2_3.BMI表示);
            tab2_3.Display();
        }
    }
}
