/*
 * Coordinates three distribution charts, tab7_1, tab7_2 and tab7_3, that share one vertical (最高血圧)
 * view window and one horizontal (最低血圧) view window, both measured in 5-unit bands. DataLoad must
 * run first. It reads the saved window from the profile, passes it and the day range to every
 * chart, recalculates and draws them, and only then sets flag so the tracker and day handlers
 * start reacting. Each scale tracker handler changes the window held in tab7_1, saves it to the
 * profile, copies it to the other two charts and redraws them without recalculating. tab7_2 is
 * shown and updated only when mainWindow.f朝昼晩 is set.
 */
using System.Windows;
using System.Windows.Controls;

namespace Heart2 {
    public partial class Tab7_1 : UserControl {
        /// <summary>
        /// Owning window. It must be assigned before Loaded and DataLoad, which pass it on to the
        /// child charts and read the profile and f朝昼晩 through it.
        /// </summary>
        public MainWindow mainWindow;
        /// <summary>
        /// Stays 0 until the first DataLoad finishes, so the tracker and day handlers ignore events
        /// raised while the initial values are being set.
        /// </summary>
        int flag;

        public Tab7_1() {
            InitializeComponent();
        }

        /// <summary>
        /// Gives each child chart the owning window as soon as the control is loaded, before any
        /// data is handed to them.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e) {
            if (tab7_1 == null) {
                return;
            }

            tab7_1.mainWindow = mainWindow;
            tab7_2.mainWindow = mainWindow;
            tab7_3.mainWindow = mainWindow;
        }

        /// <summary>
        /// n日数, rp and avg are passed unchanged to every chart as the day count, the starting log
        /// index and the average flag. Nothing happens if any of the three charts is missing.
        /// </summary>
        public void DataLoad(int n日数 , int rp , int avg) {
            if (tab7_1 == null) {
                return;
            }
            if (tab7_2 == null) {
                return;
            }
            if (tab7_3 == null) {
                return;
            }

            tab7_1.mainWindow = mainWindow;
            int ax;
            // Slider range in 5-unit bands: the top is Max/5 rounded up and the bottom is Min/5
            // rounded down. For Max 163 and Min 102 that gives 33 - 20 = 13 bands.
            ax = MainWindow.cs最高血圧.Max / 5;
            if (MainWindow.cs最高血圧.Max % 5 != 0)
                ax++;
            int se = MainWindow.cs最高血圧.Min / 5;
            scaleTracker1.Maximum = ax - se;

            ax = MainWindow.cs最低血圧.Max / 5;
            if (MainWindow.cs最低血圧.Max % 5 != 0)
                ax++;
            se = MainWindow.cs最低血圧.Min / 5;
            scaleTracker2.Maximum = ax - se;

            tab7_1.startRp = rp;
            tab7_1.n日数 = n日数;
            tab7_1.avgFlag = avg;
            // Saved window, defaulting to 16 bands high with its bottom at band 15, which covers
            // 75 to 155. On the first load the tracker values are set while flag is still 0, so
            // their handlers return early.
            tab7_1.n血圧縦幅1 = mainWindow.profile.ReadInt("分布図" , "最高血圧縦幅" , "16");
            scaleTracker1.Value = tab7_1.n血圧縦幅1;
            tab7_1.n下端1 = mainWindow.profile.ReadInt("分布図" , "最高血圧下端" , "15");
            tab7_1.n血圧横幅2 = mainWindow.profile.ReadInt("分布図" , "最低血圧横幅" , "16");
            scaleTracker2.Value = tab7_1.n血圧横幅2;
            tab7_1.n下端2 = mainWindow.profile.ReadInt("分布図" , "最低血圧下端" , "15");
            tab7_1.ReCal();
            tab7_1.Display();

            // Columns 3 and 4 are given width for the second chart. Otherwise they collapse to
            // zero and that chart's canvas is cleared.
            if (mainWindow.f朝昼晩) {
                grid.ColumnDefinitions[3].Width = new GridLength(1 , GridUnitType.Star);
                grid.ColumnDefinitions[4].Width = new GridLength(10);
                tab7_2.mainWindow = mainWindow;
                tab7_2.startRp = tab7_1.startRp;
                tab7_2.n日数 = tab7_1.n日数;
                tab7_2.avgFlag = avg;
                tab7_2.n血圧縦幅1 = tab7_1.n血圧縦幅1;
                tab7_2.n下端1 = tab7_1.n下端1;
                tab7_2.n血圧横幅2 = tab7_1.n血圧横幅2;
                tab7_2.n下端2 = tab7_1.n下端2;
                tab7_2.ReCal();
                tab7_2.Display();
            } else {
                grid.ColumnDefinitions[3].Width = new GridLength(0);
                grid.ColumnDefinitions[4].Width = new GridLength(0);
                tab7_2.canvas1.Children.Clear();
            }

            tab7_3.mainWindow = mainWindow;
            tab7_3.startRp = tab7_1.startRp;
            tab7_3.n日数 = tab7_1.n日数;
            tab7_3.avgFlag = avg;
            tab7_3.n血圧縦幅1 = tab7_1.n血圧縦幅1;
            tab7_3.n下端1 = tab7_1.n下端1;
            tab7_3.n血圧横幅2 = tab7_1.n血圧横幅2;
            tab7_3.n下端2 = tab7_1.n下端2;
            tab7_3.ReCal();
            tab7_3.Display();

            flag = 1;
        }

        /// <summary>
        /// NewValue acts as a command here. 0 means scaleTracker1.Value becomes the new height, a
        /// positive value moves the bottom up one band, and a negative value moves it down. a is
        /// the highest band and c the lowest band of the 最高血圧 data, computed as in DataLoad.
        /// </summary>
        private void ScaleTracker1_ValueChanged(object sender , RoutedPropertyChangedEventArgs<int> e) {
            if (flag == 0) {
                return;
            }
            if (tab7_1 == null) {
                return;
            }
            if (mainWindow == null) {
                return;
            }

            int a;
            a = MainWindow.cs最高血圧.Max / 5;
            if (MainWindow.cs最高血圧.Max % 5 != 0) {
                a++;
            }

            int c = MainWindow.cs最高血圧.Min / 5;

            if (e.NewValue == 0) {
                int b = (int)scaleTracker1.Value;
                // 縦幅表示値変更
                if (b > a - c) {
                    // A height taller than the data range is pulled back to a - c with a beep, and
                    // the charts are left as they were.
                    scaleTracker1.Value = a - c;
                    MainWindow.ErrBeep();
                    return;
                }
                tab7_1.n血圧縦幅1 = b;
                mainWindow.profile.WriteInt("分布図" , "最高血圧縦幅" , (int)scaleTracker1.Value);
                // Keeps the window top at or below a. With a = 33, height 10 and bottom 25, the
                // top would be 35, so the bottom becomes 23 and is saved too.
                if (tab7_1.n下端1 + tab7_1.n血圧縦幅1 >= a) {
                    tab7_1.n下端1 = a - tab7_1.n血圧縦幅1;
                    mainWindow.profile.WriteInt("分布図" , "最高血圧下端" , tab7_1.n下端1);
                }
            } else if (e.NewValue > 0)
              {
                // 下端アップ
                if (tab7_1.n下端1 + tab7_1.n血圧縦幅1 < a) {
                    // Moves only while the window top stays below a; otherwise it beeps and leaves
                    // the charts untouched.
                    tab7_1.n下端1 += 1;
                    mainWindow.profile.WriteInt("分布図" , "最高血圧下端" , tab7_1.n下端1);
                } else {
                    MainWindow.ErrBeep();
                    return;
                }
            } else {
                // ダウン
                if (tab7_1.n下端1 > c) {
                    // Stops at c, the lowest band that contains data.
                    tab7_1.n下端1 -= 1;
                    mainWindow.profile.WriteInt("分布図" , "最高血圧下端" , tab7_1.n下端1);
                } else {
                    MainWindow.ErrBeep();
                    return;
                }
            }

            // Only the view window changed and the counts did not, so the other charts receive the
            // copied values and are redrawn without ReCal.
            tab7_2.n血圧縦幅1 = tab7_1.n血圧縦幅1;
            tab7_3.n血圧縦幅1 = tab7_1.n血圧縦幅1;
            tab7_2.n下端1 = tab7_1.n下端1;
            tab7_3.n下端1 = tab7_1.n下端1;
            tab7_1.Display();
            if (mainWindow.f朝昼晩) {
                tab7_2.Display();
            }
            tab7_3.Display();
        }

        /// <summary>
        /// Same scheme as ScaleTracker1_ValueChanged, but for the horizontal 最低血圧 axis. Here a
        /// negative NewValue moves the bottom up and a positive one moves it down. A refused move
        /// beeps, yet the charts are still redrawn.
        /// </summary>
        private void ScaleTracker2_ValueChanged(object sender , RoutedPropertyChangedEventArgs<int> e) {
            if (flag == 0) {
                return;
            }
            if (tab7_1 == null) {
                return;
            }
            if (mainWindow == null) {
                return;
            }

            int a;
            a = MainWindow.cs最低血圧.Max / 5;
            if (MainWindow.cs最低血圧.Max % 5 != 0) {
                a++;
            }

            int c = MainWindow.cs最低血圧.Min / 5;

            if (e.NewValue == 0) {
                int b = (int)scaleTracker2.Value;
                // 横幅表示値変更
                if (b > a - c) {
                    scaleTracker2.Value = a - c;
                    MainWindow.ErrBeep();
                    return;
                }
                tab7_1.n血圧横幅2 = b;
                mainWindow.profile.WriteInt("分布図" , "最低血圧横幅" , (int)scaleTracker2.Value);
                if (tab7_1.n下端2 + tab7_1.n血圧横幅2 >= a) {
                    tab7_1.n下端2 = a - tab7_1.n血圧横幅2;
                    mainWindow.profile.WriteInt("分布図" , "最低血圧下端" , tab7_1.n下端2);
                }
            } else if (e.NewValue < 0) {
                // 下端アップ
                if (tab7_1.n下端2 + tab7_1.n血圧横幅2 < a) {
                    tab7_1.n下端2 += 1;
                    mainWindow.profile.WriteInt("分布図" , "最低血圧下端" , tab7_1.n下端2);
                } else {
                    MainWindow.ErrBeep();
                }
            } else {
                // ダウン
                if (tab7_1.n下端2 > c) {
                    tab7_1.n下端2 -= 1;
                    mainWindow.profile.WriteInt("分布図" , "最低血圧下端" , tab7_1.n下端2);
                } else {
                    MainWindow.ErrBeep();
                }
            }

            tab7_2.n血圧横幅2 = tab7_1.n血圧横幅2;
            tab7_3.n血圧横幅2 = tab7_1.n血圧横幅2;
            tab7_2.n下端2 = tab7_1.n下端2;
            tab7_3.n下端2 = tab7_1.n下端2;
            tab7_1.Display();
            if (mainWindow.f朝昼晩) {
                tab7_2.Display();
            }
            tab7_3.Display();
        }

        /// <summary>
        /// Called when the day range changes. The counts depend on that range, so every visible
        /// chart is recalculated before it is drawn. Does nothing before the first DataLoad.
        /// </summary>
        public void DayTrackerG_ValueChanged(int n日数 , int rp , int avg) {
            if (flag == 0) {
                return;
            }

            tab7_1.n日数 = n日数;
            tab7_1.startRp = rp;
            tab7_1.avgFlag = avg;
            tab7_1.ReCal();
            tab7_1.Display();

            if (mainWindow.f朝昼晩) {
                tab7_2.n日数 = n日数;
                tab7_2.startRp = rp;
                tab7_2.avgFlag = avg;
                tab7_2.ReCal();
                tab7_2.Display();
            }

            tab7_3.n日数 = n日数;
            tab7_3.startRp = rp;
            tab7_3.avgFlag = avg;
            tab7_3.ReCal();
            tab7_3.Display();
        }
    }
}
