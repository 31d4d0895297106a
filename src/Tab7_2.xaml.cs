/*
 * Drives nine chart controls in three groups of three: tab7_01/11/21 for cs最高血圧, tab7_02/12/22 for
 * cs最低血圧 and tab7_03/13/23 for cs心拍数. Each group also has a scale tracker that sets the group's
 * shared 横幅 and 下端. DataLoad must run first. It reads each group's pair from the profile section
 * 棒グラフ, sizes the trackers from the data range, fills every chart, calls ReCal and then Display,
 * and finally sets flag. Until then the tracker handlers and DayTrackerG_ValueChanged return at
 * once. The middle chart of each group, and grid columns 3 and 4, are used only while
 * mainWindow.f朝昼晩 is true.
 */
using System.Windows;
using System.Windows.Controls;

namespace Heart2 {
    public partial class Tab7_2 : UserControl {
        /// <summary>
        /// Copied into each child chart on Loaded and again in DataLoad. DataLoad reads profile and
        /// f朝昼晩 from it, so it has to be set before DataLoad is called.
        /// </summary>
        public MainWindow mainWindow;
        /// <summary>
        /// Zero until DataLoad has run to its end, then 1, and nothing here sets it back to zero.
        /// While it is zero, the three tracker handlers and DayTrackerG_ValueChanged return without
        /// touching the charts or the profile.
        /// </summary>
        private int flag;

        public Tab7_2() {
            InitializeComponent();
        }

        /// <summary>
        /// Hands mainWindow to all nine charts once the control is loaded. Only tab7_01 is checked
        /// for null before the nine assignments.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e) {
            if (tab7_01 == null) return;
            tab7_01.mainWindow = mainWindow;
            tab7_02.mainWindow = mainWindow;
            tab7_03.mainWindow = mainWindow;
            tab7_11.mainWindow = mainWindow;
            tab7_12.mainWindow = mainWindow;
            tab7_13.mainWindow = mainWindow;
            tab7_21.mainWindow = mainWindow;
            tab7_22.mainWindow = mainWindow;
            tab7_23.mainWindow = mainWindow;
        }

        /// <summary>
        /// Full load of every chart. n日数, rp and avg go to each chart as n日数, startRp and avgFlag,
        /// and 横幅 and 下端 come from the profile with defaults 16 and 15. If any of the nine charts
        /// is null, it returns before anything is set and flag stays 0.
        /// </summary>
        public void DataLoad(int n日数, int rp, int avg) {
            if (tab7_01 == null) return;
            if (tab7_02 == null) return;
            if (tab7_03 == null) return;
            if (tab7_11 == null) return;
            if (tab7_12 == null) return;
            if (tab7_13 == null) return;
            if (tab7_21 == null) return;
            if (tab7_22 == null) return;
            if (tab7_23 == null) return;

            tab7_01.mainWindow = mainWindow;
            // The 最高値 pair is shared by tab7_01, tab7_11 and tab7_21. The other two groups read
            // their own keys further down.
            int 横幅 = mainWindow.profile.ReadInt("棒グラフ", "最高値横幅", "16");
            int 下端 = mainWindow.profile.ReadInt("棒グラフ", "最高値下端", "15");
            tab7_01.startRp = rp;
            tab7_01.n日数 = n日数;
            tab7_01.avgFlag = avg;
            tab7_01.n横幅 = 横幅;
            // The handlers return early while flag is 0, so these Value and Maximum assignments do
            // not write the settings back or move the bottom edge on the first load.
            // The scale is counted in steps of five units. n1 rounds the largest value up and n2
            // rounds the smallest down. For example, Max 142 gives n1 = 29 and Min 63 gives n2 =
            // 12, so the slider spans 17 steps.
            int n1 = MainWindow.cs最高血圧.Max / 5;
            if (MainWindow.cs最高血圧.Max % 5 != 0) {
                n1++;
            }

            int n2 = MainWindow.cs最高血圧.Min / 5;
            scaleTracker1.Maximum = n1 - n2;
            scaleTracker1.Value = 横幅;
            tab7_01.n下端 = 下端;
            // ReCal runs before Display here and wherever n日数, startRp or avgFlag change. The
            // tracker handlers change only 横幅 and 下端 and call Display alone.
            tab7_01.ReCal();
            tab7_01.Display();
            // Columns 3 and 4 of the grid are sized only here, once for all three groups: star
            // width and a 10-pixel column when f朝昼晩 is set, and zero width otherwise.
            if (mainWindow.f朝昼晩) {
                grid.ColumnDefinitions[3].Width = new System.Windows.GridLength(1.0, System.Windows.GridUnitType.Star);
                grid.ColumnDefinitions[4].Width = new System.Windows.GridLength(10.0);
                tab7_11.mainWindow = mainWindow;
                tab7_11.startRp = rp;
                tab7_11.n日数 = n日数;
                tab7_11.avgFlag = avg;
                tab7_11.n横幅 = 横幅;
                tab7_11.n下端 = 下端;
                tab7_11.ReCal();
                tab7_11.Display();
            } else {
                grid.ColumnDefinitions[3].Width = new System.Windows.GridLength(0);
                grid.ColumnDefinitions[4].Width = new System.Windows.GridLength(0);
                // With the columns collapsed, the middle chart is not recalculated; its canvas2 is
                // emptied instead. The same is done for tab7_12 and tab7_13 below.
                tab7_11.canvas2.Children.Clear();
            }
            tab7_21.mainWindow = mainWindow;
            tab7_21.startRp = rp;
            tab7_21.n日数 = n日数;
            tab7_21.avgFlag = avg;
            tab7_21.n横幅 = 横幅;
            tab7_21.n下端 = 下端;
            tab7_21.ReCal();
            tab7_21.Display();

            tab7_02.mainWindow = mainWindow;
            // Same steps as the first group, with the 最低値 keys and the cs最低血圧 range feeding
            // scaleTracker2.
            横幅 = mainWindow.profile.ReadInt("棒グラフ", "最低値横幅", "16");
            下端 = mainWindow.profile.ReadInt("棒グラフ", "最低値下端", "15");
            tab7_02.startRp = rp;
            tab7_02.n日数 = n日数;
            tab7_02.avgFlag = avg;
            n1 = MainWindow.cs最低血圧.Max / 5;
            if (MainWindow.cs最低血圧.Max % 5 != 0) {
                n1++;
            }

            n2 = MainWindow.cs最低血圧.Min / 5;
            scaleTracker2.Maximum = n1 - n2;
            tab7_02.n横幅 = 横幅;
            scaleTracker2.Value = 横幅;
            tab7_02.n下端 = 下端;
            tab7_02.ReCal();
            tab7_02.Display();
            if (mainWindow.f朝昼晩) {
                tab7_12.mainWindow = mainWindow;
                tab7_12.startRp = rp;
                tab7_12.n日数 = n日数;
                tab7_12.avgFlag = avg;
                tab7_12.n横幅 = 横幅;
                tab7_12.n下端 = 下端;
                tab7_12.ReCal();
                tab7_12.Display();
            } else {
                tab7_12.canvas2.Children.Clear();
            }

            tab7_22.mainWindow = mainWindow;
            tab7_22.startRp = rp;
            tab7_22.n日数 = n日数;
            tab7_22.avgFlag = avg;
            tab7_22.n横幅 = 横幅;
            tab7_22.n下端 = 下端;
            tab7_22.ReCal();
            tab7_22.Display();

            tab7_03.mainWindow = mainWindow;
            横幅 = mainWindow.profile.ReadInt("棒グラフ", "心拍数横幅", "16");
            下端 = mainWindow.profile.ReadInt("棒グラフ", "心拍数下端", "15");
            tab7_03.startRp = rp;
            tab7_03.n日数 = n日数;
            tab7_03.avgFlag = avg;
            n1 = MainWindow.cs心拍数.Max / 5;
            if (MainWindow.cs心拍数.Max % 5 != 0) {
                n1++;
            }

            n2 = MainWindow.cs心拍数.Min / 5;
            scaleTracker3.Maximum = n1 - n2;
            tab7_03.n横幅 = 横幅;
            scaleTracker3.Value = 横幅;
            tab7_03.n下端 = 下端;
            tab7_03.ReCal();
            tab7_03.Display();
            if (mainWindow.f朝昼晩) {
                tab7_13.mainWindow = mainWindow;
                tab7_13.startRp = rp;
                tab7_13.n日数 = n日数;
                tab7_13.avgFlag = avg;
                tab7_13.n横幅 = 横幅;
                tab7_13.n下端 = 下端;
                tab7_13.ReCal();
                tab7_13.Display();
            } else {
                tab7_13.canvas2.Children.Clear();
            }

            tab7_23.mainWindow = mainWindow;
            tab7_23.startRp = rp;
            tab7_23.n日数 = n日数;
            tab7_23.avgFlag = avg;
            tab7_23.n横幅 = 横幅;
            tab7_23.n下端 = 下端;
            tab7_23.ReCal();
            tab7_23.Display();
            // Set only after every chart has been filled. This lets the tracker handlers and
            // DayTrackerG_ValueChanged act.
            flag = 1;
        }

        /// <summary>
        /// Adjusts the 最高値 group from tracker 1, with e.NewValue read as a signal rather than a
        /// position. Zero takes a new 横幅 from scaleTracker1.Value, a negative value moves 下端 up one
        /// step and a positive value moves it down one step. n1 and n2 are the rounded step bounds,
        /// computed as in DataLoad.
        /// </summary>
        private void ScaleTracker1_ValueChanged(object sender, RoutedPropertyChangedEventArgs<int> e) {
            if (flag == 0) return;
            if (tab7_01 == null) return;
            if (mainWindow == null) return;

            // The current pair is taken from tab7_01, and tab7_11 and tab7_21 are overwritten from
            // it at the end.
            int 横幅 = tab7_01.n横幅;
            int 下端 = tab7_01.n下端;
            int n1 = MainWindow.cs最高血圧.Max / 5;
            if (MainWindow.cs最高血圧.Max % 5 != 0) {
                n1++;
            }

            int n2 = MainWindow.cs最高血圧.Min / 5;
            // Example: Max 100 gives n1 = 20 with no round-up. With 下端 15 and a new 横幅 of 8, the
            // sum 23 reaches n1, so 下端 becomes 12 and the top stays at n1; that 下端 is written as
            // well as the 横幅.
            if (e.NewValue == 0) {
                横幅 = (int)scaleTracker1.Value;
                mainWindow.profile.WriteInt("棒グラフ", "最高値横幅", (int)scaleTracker1.Value);
                if (下端 + 横幅 >= n1) {
                    下端 = n1 - 横幅;
                    mainWindow.profile.WriteInt("棒グラフ", "最高値下端", 下端);
                }
            } else if (e.NewValue < 0) {
                if (下端 + 横幅 < n1) {
                    下端++;
                    mainWindow.profile.WriteInt("棒グラフ", "最高値下端", 下端);
                } else {
                    MainWindow.ErrBeep();
                }
            } else if (下端 > n2) {
                下端--;
                mainWindow.profile.WriteInt("棒グラフ", "最高値下端", 下端);
            } else {
                MainWindow.ErrBeep();
            }

            // All three charts get the same pair so the group draws on one scale. tab7_11 is
            // skipped when f朝昼晩 is off, since DataLoad cleared its canvas.
            tab7_01.n横幅 = 横幅;
            tab7_01.n下端 = 下端;
            tab7_01.Display();
            if (mainWindow.f朝昼晩) {
                tab7_11.n横幅 = 横幅;
                tab7_11.n下端 = 下端;
                tab7_11.Display();
            }

            tab7_21.n横幅 = 横幅;
            tab7_21.n下端 = 下端;
            tab7_21.Display();
        }

        /// <summary>
        /// Same logic as ScaleTracker1_ValueChanged for the 最低値 group, using cs最低血圧, scaleTracker2,
        /// the 最低値 profile keys and tab7_02, tab7_12 and tab7_22.
        /// </summary>
        private void ScaleTracker2_ValueChanged(object sender, RoutedPropertyChangedEventArgs<int> e) {
            if (flag == 0) return;
            if (tab7_02 == null) return;
            if (mainWindow == null) return;

            int 横幅 = tab7_02.n横幅;
            int 下端 = tab7_02.n下端;
            int n1 = MainWindow.cs最低血圧.Max / 5;
            if (MainWindow.cs最低血圧.Max % 5 != 0) {
                n1++;
            }

            int n2 = MainWindow.cs最低血圧.Min / 5;
            if (e.NewValue == 0) {
                横幅 = (int)scaleTracker2.Value;
                mainWindow.profile.WriteInt("棒グラフ", "最低値横幅", (int)scaleTracker2.Value);
                if (下端 + 横幅 >= n1) {
                    下端 = n1 - 横幅;
                    mainWindow.profile.WriteInt("棒グラフ", "最低値下端", 下端);
                }
            } else if (e.NewValue < 0) {
                if (下端 + 横幅 < n1) {
                    下端++;
                    mainWindow.profile.WriteInt("棒グラフ", "最低値下端", 下端);
                } else {
                    MainWindow.ErrBeep();
                }
            } else if (下端 > n2) {
                下端--;
                mainWindow.profile.WriteInt("棒グラフ", "最低値下端", 下端);
            } else {
                MainWindow.ErrBeep();
            }

            tab7_02.n横幅 = 横幅;
            tab7_02.n下端 = 下端;
            tab7_02.Display();
            if (mainWindow.f朝昼晩) {
                tab7_12.n横幅 = 横幅;
                tab7_12.n下端 = 下端;
                tab7_12.Display();
            }

            tab7_22.n横幅 = 横幅;
            tab7_22.n下端 = 下端;
            tab7_22.Display();
        }

        /// <summary>
        /// Same logic as ScaleTracker1_ValueChanged for the 心拍数 group, using cs心拍数, scaleTracker3,
        /// the 心拍数 profile keys and tab7_03, tab7_13 and tab7_23.
        /// </summary>
        private void ScaleTracker3_ValueChanged(object sender, RoutedPropertyChangedEventArgs<int> e) {
            if (flag == 0) return;
            if (tab7_03 == null) return;
            if (mainWindow == null) return;

            int 横幅 = tab7_03.n横幅;
            int 下端 = tab7_03.n下端;
            int n1 = MainWindow.cs心拍数.Max / 5;
            if (MainWindow.cs心拍数.Max % 5 != 0) {
                n1++;
            }

            int n2 = MainWindow.cs心拍数.Min / 5;
            if (e.NewValue == 0) {
                横幅 = (int)scaleTracker3.Value;
                mainWindow.profile.WriteInt("棒グラフ", "心拍数横幅", (int)scaleTracker3.Value);
                if (下端 + 横幅 >= n1) {
                    下端 = n1 - 横幅;
                    mainWindow.profile.WriteInt("棒グラフ", "心拍数下端", 下端);
                }
            } else if (e.NewValue < 0) {
                if (下端 + 横幅 < n1) {
                    下端++;
                    mainWindow.profile.WriteInt("棒グラフ", "心拍数下端", 下端);
                } else {
                    MainWindow.ErrBeep();
                }
            } else if (下端 > n2) {
                下端--;
                mainWindow.profile.WriteInt("棒グラフ", "心拍数下端", 下端);
            } else {
                MainWindow.ErrBeep();
            }

            tab7_03.n横幅 = 横幅;
            tab7_03.n下端 = 下端;
            tab7_03.Display();
            if (mainWindow.f朝昼晩) {
                tab7_13.n横幅 = 横幅;
                tab7_13.n下端 = 下端;
                tab7_13.Display();
            }

            tab7_23.n横幅 = 横幅;
            tab7_23.n下端 = 下端;
            tab7_23.Display();
        }

        /// <summary>
        /// Updates the day count, start point and average flag on every chart and runs ReCal and
        /// Display, leaving 横幅 and 下端 as they are. It has no null checks of its own. It relies on
        /// flag, which becomes 1 only after DataLoad has used all nine charts and mainWindow.
        /// </summary>
        public void DayTrackerG_ValueChanged(int n日数, int rp, int avg) {
            if (flag == 0) return;

            tab7_01.n日数 = n日数;
            tab7_01.startRp = rp;
            tab7_01.avgFlag = avg;
            tab7_01.ReCal();
            tab7_01.Display();
            // The middle charts are refreshed only with f朝昼晩 set. Grid columns 3 and 4 are resized
            // only in DataLoad, so a change of that setting shows on screen only after DataLoad
            // runs again.
            if (mainWindow.f朝昼晩) {
                tab7_11.n日数 = n日数;
                tab7_11.avgFlag = avg;
                tab7_11.startRp = rp;
                tab7_11.ReCal();
                tab7_11.Display();
            }

            tab7_21.n日数 = n日数;
            tab7_21.avgFlag = avg;
            tab7_21.startRp = rp;
            tab7_21.ReCal();
            tab7_21.Display();

            tab7_02.n日数 = n日数;
            tab7_02.avgFlag = avg;
            tab7_02.startRp = rp;
            tab7_02.ReCal();
            tab7_02.Display();
            if (mainWindow.f朝昼晩) {
                tab7_12.n日数 = n日数;
                tab7_12.avgFlag = avg;
                tab7_12.startRp = rp;
                tab7_12.ReCal();
                tab7_12.Display();
            }

            tab7_22.n日数 = n日数;
            tab7_22.avgFlag = avg;
            tab7_22.startRp = rp;
            tab7_22.ReCal();
            tab7_22.Display();

            tab7_03.n日数 = n日数;
            tab7_03.avgFlag = avg;
            tab7_03.startRp = rp;
            tab7_03.ReCal();
            tab7_03.Display();
            if (mainWindow.f朝昼晩) {
                tab7_13.n日数 = n日数;
                tab7_13.avgFlag = avg;
                tab7_13.startRp = rp;
                tab7_13.ReCal();
                tab7_13.Display();
            }

            // tab7_21, tab7_22 and tab7_23 are refreshed whatever f朝昼晩 is, as in DataLoad.
            tab7_23.n日数 = n日数;
            tab7_23.avgFlag = avg;
            tab7_23.startRp = rp;
            tab7_23.ReCal();
            tab7_23.Display();
        }
    }
}
