/*
 * Summarises a run of daily log entries as three pie charts, one each for the morning, noon and
 * night slots. Each chart splits the readings into three bands: at or below a target, within
 * target+1 to target+10, and above target+10. The last digit of time selects the measurement and
 * its target (1, 2 or 3 for the 最高, 最低 and 脈拍 profile keys). mainWindow, startRp, n日数, avgFlag and
 * time must be set before Display runs. Display also runs on every canvas resize and returns early
 * while mainWindow is null.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.DataVisualization.Charting;
using System.Collections.Generic;

namespace Heart2
{
    public partial class Tab7_4a : UserControl
    {
        public Tab7_4a()
        {
            this.InitializeComponent();
        }

        public MainWindow mainWindow;   //外部アクセス用
        public List<KeyValuePair<string, double>> Items1
        {
            get;
            set;
        }
        public List<KeyValuePair<string, double>> Items2
        {
            get;
            set;
        }
        public List<KeyValuePair<string, double>> Items3
        {
            get;
            set;
        }
        /// <summary>
        /// Only time % 10 is read; values 1, 2 and 3 select the measurement.
        /// </summary>
        public int time {
            get;
            set;
        }

        /// <summary>
        /// Count of days after startRp; Display reads n日数 + 1 entries.
        /// </summary>
        public int n日数;
        private int targetHi;
        private int targetLow;
        private int targetPls;
        /// <summary>
        /// Index into logList of the first day. Entries startRp through startRp + n日数 must
        /// exist.
        /// </summary>
        public int startRp;
        /// <summary>
        /// When avgFlag is 1, each slot contributes one value per day, even when individual
        /// readings exist.
        /// </summary>
        public int avgFlag;

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (time % 10 == 1) txt1.Text = "最高血圧"; 
            if (time % 10 == 2) txt1.Text = "最低血圧";
            if (time % 10 == 3) txt1.Text = "脈拍";
        }

        private void canvas1_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (mainWindow == null) return;
            Display();
        }

        public void Display()
        {
            if (mainWindow == null) return;

            // Targets are re-read from the profile on each call, with "130", "80" and "50" passed
            // as defaults. With a target of 130 the legend reads "～ 130", "131～ 140" and "141～
            // (mmHg)", which match the bands in calc10.
            targetHi = mainWindow.profile.ReadInt("目標値", "最高", "130");
            targetLow = mainWindow.profile.ReadInt("目標値", "最低", "80");
            targetPls = mainWindow.profile.ReadInt("目標値", "脈拍", "50");
            if (time % 10 == 1)
            {
                t01.Content = "～ " + targetHi.ToString();
                t02.Content = (targetHi + 1).ToString() + "～ " + (targetHi + 10).ToString();
                t03.Content = (targetHi + 11).ToString() + "～ (mmHg)";
            }
            else if (time % 10 == 2)
            {
                t01.Content = "～ " + targetLow.ToString();
                t02.Content = (targetLow + 1).ToString() + "～ " + (targetLow + 10).ToString();
                t03.Content = (targetLow + 11).ToString() + "～ (mmHg)";
            }
            else
            {
                t01.Content = "～ " + targetPls.ToString();
                t02.Content = (targetPls + 1).ToString() + "～ " + (targetPls + 10).ToString();
                t03.Content = (targetPls + 11).ToString() + "～ (拍/分)";
            }
            // When f朝昼晩 is false the noon column is collapsed to zero width. Noon readings are
            // still tallied below.
            if (!mainWindow.f朝昼晩)
            {
                noon.Width = new GridLength(0);
            }
            else
            {
                noon.Width = new GridLength(1, GridUnitType.Star);
            }

            int[] data1 = new int[3];
            int[] data2 = new int[3];
            int[] data3 = new int[3];
            int Data朝;
            int Data昼;
            int Data夜;
            int DataC = 0;
            int targetValue = 0;
            int t_time = time % 10;

            if (t_time == 1) targetValue = targetHi;
            if (t_time == 2) targetValue = targetLow;
            if (t_time == 3) targetValue = targetPls;

            // The first index is the slot (0 morning, 1 noon, 2 night). The second index holds the
            // reading count, then the three band counts.
            int[,] cnt = new int[3, 4];     //0=3回データ数　1=目標より小さい　2=目標　3=目標より大きい

            int reportIdx = startRp;
            // The loop uses <=, so n日数 + 1 consecutive entries from startRp are read.
            for (int i = 0; i <= n日数; i++)
            {
                DailyClass dt = mainWindow.BloodPresserLog.logList[reportIdx];

                // An empty first reading, or avgFlag 1, takes the single-value path. Otherwise
                // each of the three readings is tallied, so one day can add up to 3 to a slot's
                // count. t_time picks the first, second or third output of each getter.
                if (dt.朝血圧1 == "" || avgFlag == 1)
                {
                    dt.Get朝Data(out Data朝, out Data昼, out Data夜);
                    if (t_time == 1) DataC = Data朝;
                    else if (t_time == 2) DataC = Data昼;
                    else if (t_time == 3) DataC = Data夜;
                    calc10(DataC, targetValue, 0, ref cnt);
                }
                else
                {
                    dt.Get朝Data3(out data1, out data2, out data3);
                    for (int x = 0; x < 3; x++)
                    {
                        if (t_time == 1) DataC = data1[x];
                        else if (t_time == 2) DataC = data2[x];
                        else if (t_time == 3) DataC = data3[x];
                        calc10(DataC, targetValue, 0, ref cnt);
                    }
                }

                if (dt.昼血圧1 == "" || avgFlag == 1)
                {
                    dt.Get昼Data(out Data朝, out Data昼, out Data夜);
                    if (t_time == 1) DataC = Data朝;
                    else if (t_time == 2) DataC = Data昼;
                    else if (t_time == 3) DataC = Data夜;
                    calc10(DataC, targetValue, 1, ref cnt);
                }
                else
                {
                    dt.Get昼Data3(out data1, out data2, out data3);
                    for (int x = 0; x < 3; x++)
                    {
                        if (t_time == 1) DataC = data1[x];
                        else if (t_time == 2) DataC = data2[x];
                        else if (t_time == 3) DataC = data3[x];
                        calc10(DataC, targetValue, 1, ref cnt);
                    }
                }

                if (dt.夜血圧1 == "" || avgFlag == 1)
                {
                    dt.Get夜Data(out Data朝, out Data昼, out Data夜);
                    if (t_time == 1) DataC = Data朝;
                    else if (t_time == 2) DataC = Data昼;
                    else if (t_time == 3) DataC = Data夜;
                    calc10(DataC, targetValue, 2, ref cnt);
                }
                else
                {
                    dt.Get夜Data3(out data1, out data2, out data3);
                    for (int x = 0; x < 3; x++)
                    {
                        if (t_time == 1) DataC = data1[x];
                        else if (t_time == 2) DataC = data2[x];
                        else if (t_time == 3) DataC = data3[x];
                        calc10(DataC, targetValue, 2, ref cnt);
                    }
                }
                reportIdx++;
            }

            double v1,v2,v3;

            v1 = 0;v2 = 0;v3 = 0;

            Items1 = new List<KeyValuePair<string, double>>();
            t1.Content = "";
            if (cnt[0, 0] > 0)
            {
                // The division is done in integers before the result is stored in a double. For
                // example, counts 1/1/1 of 3 give 33/33/33, so the three percentages can sum to
                // less than 100.
                v1 = cnt[0, 1] * 100 / cnt[0, 0];   //目標より小さい
                v2 = cnt[0, 2] * 100 / cnt[0, 0];    //目標
                v3 = cnt[0, 3] * 100 / cnt[0, 0];   //目標より大きい
                // Slices are added in reverse band order (high, target, low), while the text below
                // lists them low / target / high.
                Items1.Add(new KeyValuePair<string, double>("1", v3));  // 頂点は最後のデータが終わり
                Items1.Add(new KeyValuePair<string, double>("2", v2));
                Items1.Add(new KeyValuePair<string, double>("3", v1));
                t1.Content = String.Format("{0:D}% / {1:D}% / {2:D}% ", (int)v1, (int)v2, (int)v3);
            }
            // When a slot has no readings, the chart gets an empty list and the text stays blank.
            pie1.ItemsSource = Items1;
            pie1.InvalidateVisual();
            c1.UpdateLayout();      //descriptionのmarginTop=20を保持したい

            Items2 = new List<KeyValuePair<string, double>>();
            t2.Content = "";
            if (cnt[1, 0] > 0)
            {
                v1 = cnt[1, 1] * 100 / cnt[1, 0];   //目標より小さい
                v2 = cnt[1, 2] * 100 / cnt[1, 0];    //目標
                v3 = cnt[1, 3] * 100 / cnt[1, 0];   //目標より大きい
                Items2.Add(new KeyValuePair<string, double>("1", v3));  // 頂点は最後のデータが終わり
                Items2.Add(new KeyValuePair<string, double>("2", v2));
                Items2.Add(new KeyValuePair<string, double>("3", v1));
                t2.Content = String.Format("{0:D}% / {1:D}% / {2:D}% ", (int)v1, (int)v2, (int)v3);
            }
            pie2.ItemsSource = Items2;
            pie2.InvalidateVisual();
            c2.UpdateLayout();      //descriptionのmarginTop=20を保持したい

            Items3 = new List<KeyValuePair<string, double>>();
            t3.Content = "";
            if (cnt[2, 0] > 0)
            {
                v1 = cnt[2, 1] * 100 / cnt[2, 0];   //目標より小さい
                v2 = cnt[2, 2] * 100 / cnt[2, 0];    //目標
                v3 = cnt[2, 3] * 100 / cnt[2, 0];   //目標より大きい
                Items3.Add(new KeyValuePair<string, double>("1", v3));  // 頂点は最後のデータが終わり
                Items3.Add(new KeyValuePair<string, double>("2", v2));
                Items3.Add(new KeyValuePair<string, double>("3", v1));
                t3.Content = String.Format("{0:D}% / {1:D}% / {2:D}% ", (int)v1, (int)v2, (int)v3);
            }
            pie3.ItemsSource = Items3;
            pie3.InvalidateVisual();
            c3.UpdateLayout();      //descriptionのmarginTop=20を保持したい
        }

        /// <summary>
        /// Tallies one reading into row p of cnt. A value of 0 means no data and is not counted at
        /// all. With a target of 130: 130 goes to column 1, 131 and 140 go to column 2, and 141
        /// goes to column 3.
        /// </summary>
        private void calc10(int soc, int target, int p, ref int[,] cnt)
        {
            if (soc == 0) return;       //データ無し

            cnt[p, 0]++;      //データ件数
            if (soc <= target) //目標より小さい
            {
                cnt[p, 1]++;
            }
            else if (soc <= target + 10)     //目標
            {
                cnt[p, 2]++;
            }
            else        //目標より大きい
            {
                cnt[p, 3]++;
            }
        }
    }
}
