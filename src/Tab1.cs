using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.ComponentModel;
using System.Windows.Media.Animation;
using System.Windows.Media;
using System.Media;
using System.IO;
using System.Reflection;
using System.Windows.Documents;
using System.Windows.Threading;


namespace Heart2
{
    /// <summary>
    /// tab1 記入.xaml の相互作用ロジック
    /// </summary>
    public partial class Tab1 : UserControl
    {
        // 入力音を鳴らすか?
        public static bool f10keyBeep = true;
        // MainWindowのインスタンス
        public MainWindow mainWindow;

        // 幅調整フラグ 
        int lvWidthFlag = 0;
        bool? f朝昼晩BK;

        // レンジ目標値
        int targetHi;
        int targetLow;
        int color_type;
        DateTime DateRp = DateTime.Now;

        List<DailyClass> monthList = new List<DailyClass>();

        // アラームタイマー
        public DispatcherTimer dispatcherTimer;
        // アラームタイマーカウント
        public int timerCount = -1;


        public Tab1()
        {
            InitializeComponent();

            GridView gv = listView.View as GridView;
            for (int i = 0; i < 11; i++)
            {
                ((INotifyPropertyChanged)gv.Columns[i]).PropertyChanged += NotifyPropertyChanged;
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (mainWindow == null) return;

            tab1_1.mainWindow = mainWindow;

            int i = mainWindow.today.Day;
            if (i > listView.Items.Count - 1) i = listView.Items.Count - 1;
            listView.SelectedIndex = i;
            listView.ScrollIntoView(listView.SelectedItem);

            MainWindow.DoEvents();
            listView.SelectedIndex = mainWindow.today.Day - 1;

        }


        public void DataLoad()
        {
            GridView gv;

            // Header幅設定
            gv = listView.View as GridView;


            //
            string ss;
            if (f朝昼晩BK != mainWindow.f朝昼晩)
            {
                if (f朝昼晩BK != null)
                {
                    mainWindow.f朝昼晩 = !mainWindow.f朝昼晩;
                    HeadSizeSave();
                    mainWindow.f朝昼晩 = !mainWindow.f朝昼晩;
                }
                f朝昼晩BK = mainWindow.f朝昼晩;
            }

            //目標値読み込み
            targetHi = mainWindow.profile.ReadInt("目標値", "最高", "130");
            targetLow = mainWindow.profile.ReadInt("目標値", "最低", "80");
            color_type = mainWindow.profile.ReadInt("リスト", "色分け1", "1");
            if (color_type == 0)
            {
                targetHi = 0;
                targetLow = 0;
            }

#if !BIDMonth
            gv = listView.View as GridView;
            if (!mainWindow.f朝昼晩)
            {
                ss = mainWindow.profile.ReadString("設定", "ヘッダー位置1", "48,85,52,102,0,0,52,102,55,58,318");
            }
            else
            {
                ss = mainWindow.profile.ReadString("設定", "ヘッダー位置2", "48,76,50,92,50,92,50,92,48,53,300");
            }
            if (ss != "")
            {
                string[] sa = ss.Split(',');
                // パーサーが違うとエラーになるので11固定
                if (sa.Length == 11)
                {

                    for (int i = 0; i < 11; i++)
                    {
                        double dd;
                        double.TryParse(sa[i], out dd);
                        gv.Columns[i].Width = dd;
                    }
                }
            }

            if (!mainWindow.f朝昼晩)
            {
                // 昼
                gv.Columns[4].Width = 0;
                gv.Columns[5].Width = 0;
            }
#endif
            if (mainWindow.f個別平均)
            {
                G3.Height = new GridLength(30, GridUnitType.Pixel);
            }
            else
            {
                G3.Height = new GridLength(0, GridUnitType.Pixel);
            }
            // サブ入力
            int nUse = mainWindow.profile.ReadInt("サブ", "サブ入力", "0");
            if (nUse == 0)
            {
                aux.Text = "体重";
            }
            else
            {
                aux.Text = mainWindow.profile.ReadString("サブ", "名前", "その他");
            }

            // 日付
            DateRp = mainWindow.today;
            tracker.SetDate(DateRp);

            // 既存血圧手記入からリスト作成
            mainWindow.BloodPresserLog.GetMonthRec(DateRp, ref monthList);
            // 回数関連
            int nTaion = mainWindow.profile.ReadInt("サブ", "計測回数", "0");
            if (nUse == 0)
            {
                nTaion = 0;  //非表示
            }

            int f25h = mainWindow.profile.ReadInt("サブ", "f25時表示", "0");
            for (int i = 0; i < monthList.Count; i++)
            {
                monthList[i].n体温検査回数 = nTaion;
                monthList[i].targetHi = targetHi;
                monthList[i].targetLow = targetLow;
                monthList[i].color_type = color_type;
                monthList[i].f25h = f25h;
            }

            // リストビューへ登録
            listView.ItemsSource = monthList;

            // 更新
            listView.Items.Refresh();

            // カーソル位置
            int n = mainWindow.today.Day - 1;
            listView.SelectedIndex = n;
            DailyClass d = monthList[n];

            listView.ScrollIntoView(listView.SelectedItem);

            // データセット
            tab1_1.mainWindow = mainWindow;
            tab1_1.SetData(monthList);
            // 平均
            TimeAGV(monthList);

            // チェック
            checkName();

            // 10キーボタンBeepを有効にする
            f10keyBeep = mainWindow.profile.ReadBool("サブ", "TenKey音", true);

            // インポートボタン設定
            bool sw1, sw2;
            sw1 = mainWindow.profile.ReadBool("サブ", "インポートボタン", false);
            sw2 = mainWindow.profile.ReadBool("サブ", "インポートボタン2", false);
            if (sw1 || sw2)
            {
                button3.Visibility = Visibility.Visible;
            }
            else
            {
                button3.Visibility = Visibility.Hidden;
            }

            // アラームタイマー（再読み込みで作り直すと、動作中のタイマーが二重に数える）
            if (dispatcherTimer == null)
            {
                dispatcherTimer = new System.Windows.Threading.DispatcherTimer(System.Windows.Threading.DispatcherPriority.Normal);
                dispatcherTimer.Interval = new TimeSpan(0, 0, 1);
                dispatcherTimer.Tick += new EventHandler(dispatcherTimer_Tick);
            }

        }


        // Header Size Save
        public void HeadSizeSave()
        {
            if (mainWindow == null) return;

            string ss = "";
            GridView gv = listView.View as GridView;
            for (int i = 0; i < 11; i++)
            {
                double d = gv.Columns[i].ActualWidth;
                ss += string.Format("{0:F1}", d);
                if (i != 10) ss += ",";
            }
             
            // 朝
            if (!mainWindow.f朝昼晩)
            {
                if (mainWindow.profile.ReadString("設定", "ヘッダー位置1", "") != ss)
                {
                    mainWindow.profile.WriteString("設定", "ヘッダー位置1", ss);
                }
            }
            else
            {
                if (mainWindow.profile.ReadString("設定", "ヘッダー位置2", "") != ss)
                {
                    mainWindow.profile.WriteString("設定", "ヘッダー位置2", ss);
                }
            }
        }
        // Size 読み込み
        public double[] GetHeaderSize()
        {
            double[] d = new double[11];
            GridView gv = listView.View as GridView;
            for (int i = 0; i < 11; i++)
            {
                d[i] = gv.Columns[i].ActualWidth;
            }
            return d;
        }


        #region 月トラッキング
        private void tracker_ValueChanged(object sender, RoutedPropertyChangedEventArgs<int> e)
        {
            DateRp = tracker.rp;
            mainWindow.BloodPresserLog.GetMonthRec(DateRp, ref monthList);
            // 回数関連
            int nUse = mainWindow.profile.ReadInt("サブ", "サブ入力", "0");
            int nTaion = mainWindow.profile.ReadInt("サブ", "計測回数", "0");
            if (nUse == 0)
            {
                nTaion = 0;  //非表示
            }

            int f25h = mainWindow.profile.ReadInt("サブ", "f25時表示", "0");
            for (int i = 0; i < monthList.Count; i++)
            {
                monthList[i].n体温検査回数 = nTaion;
                monthList[i].targetHi = targetHi;
                monthList[i].targetLow = targetLow;
                monthList[i].color_type = color_type;
                monthList[i].f25h = f25h;
            }

            // 更新
            listView.Items.Refresh();

            tab1_1.SetData(monthList);
   
            // 平均
            TimeAGV(monthList);

            // チェック
            checkName();
        }
        #endregion

        #region リスト変更
        // 列幅変更時
        private void NotifyPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName != "ActualWidth") return;

            GridView gv = listView.View as GridView;

#if !BIDMonth
            // 朝昼晩ボタン
            if (!mainWindow.f朝昼晩)
            {
                // 昼
                gv.Columns[4].Width = 0;
                gv.Columns[5].Width = 0;
            }
#endif
            // レンジボックスの表示位置、幅変更
            double dLeft;
            double dWidth;
            dLeft = gv.Columns[0].ActualWidth + gv.Columns[1].ActualWidth;
            dWidth = gv.Columns[2].ActualWidth + gv.Columns[3].ActualWidth;
            r1.Margin = new Thickness(dLeft, 0, 0, 0);
            r1.Width = dWidth;

            dLeft = gv.Columns[0].ActualWidth + gv.Columns[1].ActualWidth + gv.Columns[2].ActualWidth + gv.Columns[3].ActualWidth;
            dWidth = gv.Columns[4].ActualWidth + gv.Columns[5].ActualWidth;
            r2.Margin = new Thickness(dLeft, 0, 0, 0);
            r2.Width = dWidth;
            dLeft = gv.Columns[0].ActualWidth + gv.Columns[1].ActualWidth + gv.Columns[2].ActualWidth + gv.Columns[3].ActualWidth + gv.Columns[4].ActualWidth + gv.Columns[5].ActualWidth;
            dWidth = gv.Columns[6].ActualWidth + gv.Columns[7].ActualWidth;
            r3.Margin = new Thickness(dLeft, 0, 0, 0);
            r3.Width = dWidth;

            HeadSizeSave();

        }
        #endregion

        #region ロウボタン
        // ボタン
        private void button99_Click(object sender, RoutedEventArgs e)
        {
            DailyClass d = FindAnchestor<ListViewItem>((DependencyObject)e.OriginalSource).Content as DailyClass;
            int nSel = d.day.Day - 1;
            if (nSel < 0) return;

            dataEntry(nSel);
        }
        // ピアレントを上に探す
        static T FindAnchestor<T>(DependencyObject current) where T : DependencyObject
        {
            do
            {
                if (current is T)
                {
                    return (T)current;
                }
                current = VisualTreeHelper.GetParent(current);
            }
            while (current != null);
            return null;
        }
        #endregion

        #region レコードダブルクリック処理

        private void listView_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            int nSel = ((ListView)sender).SelectedIndex;
            if (nSel < 0) return; // 行外
            var source = (FrameworkElement)listView.ItemContainerGenerator.ContainerFromItem(listView.SelectedItem);
            if (source == null) return;
            var result = source.InputHitTest(e.GetPosition(source));
            if (result == null) return; // 行外

            dataEntry(nSel);
        }
        #endregion

        #region 血圧入力
        void dataEntry(int nSel)
        {
            if (nSel >= monthList.Count)
            {
                MainWindow.ErrBeep();
                MessageBox.Show("将来のデータ入力はできません。", "データ入力", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }
            if (monthList[nSel].IsBtn == Visibility.Hidden)
            {
                if (monthList[nSel].day.Year == mainWindow.today.Year)
                {
                    MessageBox.Show("将来のデータ入力はできません。\n今日は " + mainWindow.today.ToShortDateString() + " です", "記入", MessageBoxButton.OK, MessageBoxImage.Hand);
                }
                else
                {
                    MessageBox.Show("記入できるデータは過去10年までです。", "記入", MessageBoxButton.OK, MessageBoxImage.Hand);
                }
                return;
            }

            bool? b;
            if (!mainWindow.f朝昼晩)
            {
                Tab1_3 t1 = new Tab1_3();

                t1.currentDate = monthList[nSel].day;

                t1.Owner = mainWindow;
                t1.mainWindow = mainWindow;
                b = t1.ShowDialog();

            }
            else
            {
                Tab1_3_2 t1 = new Tab1_3_2();

                t1.currentDate = monthList[nSel].day;

                t1.Owner = mainWindow;
                t1.mainWindow = mainWindow;
                b = t1.ShowDialog();
            }

            if (b == true)
            {
                // 既存血圧手記入からリスト作成
                mainWindow.BloodPresserLog.GetMonthRec(DateRp, ref monthList);
                // 更新
                listView.Items.Refresh();

                tab1_1.SetData(monthList);
                // 平均
                TimeAGV(monthList);

                // チェック
                checkName();

                // 月血圧再検査
                mainWindow.tab2.DataLoad(1);
                mainWindow.tab5.DataLoad(1);

            }

            // セーブ
            mainWindow.BloodPresserLog.LogSave(mainWindow.documentPath);
            mainWindow.f更新フラグ = 1;
        }









        #endregion

        #region ボタンClick処理
        // データ入力
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            bool? b;
            if (!mainWindow.f朝昼晩)
            {
                Tab1_3 t1 = new Tab1_3();

                t1.currentDate = mainWindow.today;

                t1.Owner = mainWindow;
                t1.mainWindow = mainWindow;
                b = t1.ShowDialog();

            }
            else
            {
                Tab1_3_2 t1 = new Tab1_3_2();

                t1.currentDate = mainWindow.today;

                t1.Owner = mainWindow;
                t1.mainWindow = mainWindow;
                b = t1.ShowDialog();
            }

            if (b == true)
            {
                // 既存血圧手記入からリスト作成
                mainWindow.BloodPresserLog.GetMonthRec(DateRp, ref monthList);
                // 更新
                listView.Items.Refresh();

                tab1_1.SetData(monthList);
                // 平均
                TimeAGV(monthList);

                // チェック
                checkName();

                mainWindow.tab2.DataLoad(1);
                mainWindow.tab5.DataLoad(1);
            }

            // セーブ
            mainWindow.BloodPresserLog.LogSave(mainWindow.documentPath);
            mainWindow.f更新フラグ = 1;
        }

        // CSV入力/置換/ 抽出
        private void Button3_Click(object sender, RoutedEventArgs e)
        {
            // インポートボタンの設定
            if (mainWindow.profile.ReadBool("サブ", "インポートボタン", false))
            {
                if (Window1_Tab5.Inport(mainWindow))
                {
                    // 既存血圧手記入からリスト作成
                    mainWindow.BloodPresserLog.GetMonthRec(DateRp, ref monthList);
                    // 更新
                    listView.Items.Refresh();

                    tab1_1.SetData(monthList);
                    // 平均
                    TimeAGV(monthList);

                    // チェック
                    checkName();

                    mainWindow.tab2.DataLoad(1);
                    mainWindow.tab5.DataLoad(1);
                }
            }
            else
            {
                Window1_Tab5_5 w1 = new Window1_Tab5_5();
                w1.Owner = mainWindow;
                w1.mainWindow = mainWindow;
                w1.ShowDialog();
                mainWindow.BloodPresserLog.LogSave(mainWindow.documentPath);
                // 既存血圧手記入からリスト作成
                mainWindow.BloodPresserLog.GetMonthRec(DateRp, ref monthList);
                // 更新
                listView.Items.Refresh();

                tab1_1.SetData(monthList);
                // 平均
                TimeAGV(monthList);

                // チェック
                checkName();

                mainWindow.tab2.DataLoad(1);
                mainWindow.tab5.DataLoad(1);
            }

            // セーブ
            mainWindow.BloodPresserLog.LogSave(mainWindow.documentPath);
            mainWindow.f更新フラグ = 1;
        }

        // タイマー
        private void Button4_Click(object sender, RoutedEventArgs e)
        {
            Tab3_7 t = new Tab3_7();
            t.mTab1 = this;
            t.Owner = mainWindow;
            t.mainWindow = mainWindow;
            t.ShowDialog();
        }
        #endregion
        #region タイマー

        void dispatcherTimer_Tick(object sender, EventArgs e)
        {
            //アラーム終了
            if (timerCount == 0 || timerCount == -2)
            {
                if (timerCount == 0)
                {
                    try
                    {
                        int nV;
                        // アラーム開始
                        using (FileStream fs = File.OpenRead(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\alarm.wav"))
                        using (WaveStream ws = new WaveStream(fs))
                        {
                            nV = mainWindow.profile.ReadInt("記入", "AlarmVolume", "80");
                            if (nV > 0)
                            {
                                ws.Volume = nV;
                                using (System.Media.SoundPlayer pl = new System.Media.SoundPlayer(ws))
                                {

                                    pl.Play();
                                }
                            }
                        }
                    }
                    catch
                    {
                        Win32Class.errBeep();
                    }
                }
                timerCount = -1;
                button4.Content = "タイマー";
                dispatcherTimer.Stop();

            }
            else if (timerCount >= 0)
            {
                timerCount--;
                button4.Content = string.Format("{0}:{1:00}", timerCount / 60, timerCount % 60);
            }

        }
        #endregion

        #region Window Size変更時

        private void Grid_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (lvWidthFlag == 0)
            {
                if (G1.ActualHeight > 820)
                {
                    G1.Height = new GridLength(820, GridUnitType.Pixel);
                    G2.Height = new GridLength(1, GridUnitType.Star);
                    lvWidthFlag = 1;
                }
            }
            else
            {
                if (G2.ActualHeight <= 30)
                {
                    G1.Height = new GridLength(1, GridUnitType.Star);
                    G2.Height = new GridLength(30, GridUnitType.Pixel);
                    lvWidthFlag = 0;
                }
            }
        }
        #endregion
        #region Lv REC アニメーション(消し)
        private void LvMouseLeave(object sender, MouseEventArgs e)
        {
            ListViewItem lvitem = e.Source as ListViewItem;
            var bkColor = new SolidColorBrush(Colors.LawnGreen);
            lvitem.Foreground = bkColor;
            var ca = new ColorAnimation(Colors.LawnGreen, Colors.MidnightBlue, new Duration(TimeSpan.FromSeconds(0.8)));
            bkColor.BeginAnimation(SolidColorBrush.ColorProperty, ca);
        }
        #endregion

        #region 平均の表示
        public void TimeAGV(List<DailyClass> mm)
        {
            TextBlock tb = new TextBlock();
            string s2 = "";

            // 月の1日
            List<DailyClass> l;

            DateTime dt = mm[0].day;
            if ( dt.Year == mainWindow.today.Year &&
                dt.Month == mainWindow.today.Month)
            {
                tb.Inlines.Add("個別 平均 (直近31日)   ");
                l = new List<DailyClass>();
                mainWindow.BloodPresserLog.Get31Rec(mainWindow.today, ref l);
            }
            else
            {
                tb.Inlines.Add("個別 平均 (1ヶ月)   ");
                l = mm;
            }


            // サブ
            int n1 = mainWindow.profile.ReadInt("サブ", "計測回数", "0");
            int nUse = mainWindow.profile.ReadInt("サブ", "サブ入力", "0");
            if (nUse == 0)
            {
                n1 = 0;  //非表示
            }


            int t1a = 0, t2a = 0, t3a = 0, ca = 0;  //朝
            int t1h = 0, t2h = 0, t3h = 0, ch = 0;  //昼
            int t1y = 0, t2y = 0, t3y = 0, cy = 0;  //夜
            double w1 = 0, w2 = 0, w3 = 0; //サブ
            int cw1 = 0, cw2 = 0, cw3 = 0;

            foreach (DailyClass d in l)
            {
                int n1日, n2日, n3日;
                // 朝
                if (d.Get朝Data(out n1日, out n2日, out n3日))
                {
                    t1a += n1日; t2a += n2日; t3a += n3日; ca++;
                }
                // 昼
                if (mainWindow.f朝昼晩 && d.Get昼Data(out n1日, out n2日, out n3日))
                {
                    t1h += n1日; t2h += n2日; t3h += n3日; ch++;
                }
                // 夜
                if (d.Get夜Data(out n1日, out n2日, out n3日))
                {
                    t1y += n1日; t2y += n2日; t3y += n3日; cy++;
                }
                // サブ
                if (n1 > 0)
                {
                    if (d.weigth > 0)
                    {
                        w1 += d.weigth; cw1++;
                    }
                    if (n1 == 2)
                    {
                        double d1;
                        double.TryParse(d.aux1, out d1);
                        if (d1 > 0)
                        {
                            w2 += d1; cw2++;
                        }
                    }
                    double d2;
                    double.TryParse(d.aux2, out d2);
                    if (d2 > 0)
                    {
                        w3 += d2; cw3++;
                    }
                }

            }

            // 朝昼晩
            if (ca != 0)
            {
                tb.Inlines.Add("朝 : ");
                SetBp(t1a, t2a, t3a, ca, ref tb);
                tb.Inlines.Add("   ");
            }
            if (ch != 0)
            {
                tb.Inlines.Add("昼 : ");
                SetBp(t1h, t2h, t3h, ch, ref tb);
                tb.Inlines.Add("   ");
            }
            if (cy != 0)
            {
                tb.Inlines.Add("夜 : ");
                SetBp(t1y, t2y, t3y, cy, ref tb);
                tb.Inlines.Add("   ");
            }

            // サブ入力 体重、体温、その他
            if (n1 > 0)
            {
                int ff = 0;
                string ss;
                if (cw1 > 0)
                {
                    ss = string.Format("{0:##0.0}/", w1 / cw1);
                    ff = 1;
                }
                else
                {
                    ss = "    /";
                }
                if (n1 == 2)
                {
                    if (cw2 > 0)
                    {
                        ss += string.Format("{0:##0.0}/", w2 / cw2);
                        ff = 1;
                    }
                    else
                    {
                        ss += "    /";
                    }
                }
                if (cw3 > 0)
                {
                    ss += string.Format("{0:##0.0}", w3 / cw3);
                    ff = 1;
                }
                else
                {
                    ss += "    ";
                }
                if (ff == 1)
                {
                    string s3 = mainWindow.profile.ReadString("サブ", "名前", "その他");
                    s2 = s2 + s3 + " " + ss;
                    tb.Inlines.Add(s2);
                }
            }



            agvLabel.Content = tb;
        }
        #endregion
        void SetBp(int t1, int t2, int t3, int cnt, ref TextBlock tb)
        {
            // 平均
            int n = t1 / cnt;
            int m = t2 / cnt;
            int l = t3 / cnt;

            SetRengColor(n, m, l, targetHi, targetLow, ref tb);
        }


        public static void SetRengColor(int n1, int n2, int n3, int targetHi, int targetLow, ref TextBlock tb)
        {
            string ss = string.Format("{0,3}", n1);

            if (App.color_rangType == 0)
            {
                tb.Inlines.Add(new Run(ss) { Foreground = Brushes.Black });
            }
            else if (App.color_rangType == 1)
            {
                if (n1 < targetHi + App.color_rang1)
                {
                    tb.Inlines.Add(new Run(ss) { Foreground = Brushes.Black });
                }
                else if (n1 < targetHi + App.color_rang2)
                {
                    tb.Inlines.Add(new Run(ss) { Foreground = Brushes.Orange });
                }
                else
                {
                    tb.Inlines.Add(new Run(ss) { Foreground = Brushes.Red });
                }
            }
            else
            {
                if (n1 < targetHi + App.color_rang2)
                {
                    tb.Inlines.Add(new Run(ss) { Foreground = Brushes.Black });
                }
                else
                {
                    tb.Inlines.Add(new Run(ss) { Foreground = Brushes.Red });
                }
            }
            tb.Inlines.Add(new Run("/") { Foreground = Brushes.Black });

            ss = string.Format("{0,3}", n2);

            if (App.color_rangType == 0)
            {
                tb.Inlines.Add(new Run(ss) { Foreground = Brushes.Black });
            }
            else if (App.color_rangType == 1)
            {
                if (n2 < targetLow + App.color_rang1)
                {
                    tb.Inlines.Add(new Run(ss) { Foreground = Brushes.Black });
                }
                else if (n2 < targetLow + App.color_rang2)
                {
                    tb.Inlines.Add(new Run(ss) { Foreground = Brushes.Orange });
                }
                else
                {
                    tb.Inlines.Add(new Run(ss) { Foreground = Brushes.Red });
                }

            }
            else
            {
                if (n2 < targetLow + App.color_rang2)
                {
                    tb.Inlines.Add(new Run(ss) { Foreground = Brushes.Black });
                }
                else
                {
                    tb.Inlines.Add(new Run(ss) { Foreground = Brushes.Red });
                }
            }
            ss = string.Format("/{0,3}", n3);
            tb.Inlines.Add(new Run(ss) { Foreground = Brushes.Black });

        }
        void checkName()
        {
            int[] nkey = new int[7];
            string s;
            for (int i = 0; i < monthList.Count; i++)
            {
                if (monthList[i].IsBtn == Visibility.Hidden)
                {
                    continue;
                }
                nkey[0]++;
                s = monthList[i].チェック;
                if (s.Length < 6) continue;
                if (s[0] != '-') nkey[1]++;
                if (s[1] != '-') nkey[2]++;
                if (s[2] != '-') nkey[3]++;
                if (s[3] != '-') nkey[4]++;
                if (s[4] != '-') nkey[5]++;
                if (s[5] != '-') nkey[6]++;
            }
            label910.Content = "チェック " + nkey[0].ToString() + "日:";

            s = mainWindow.profile.ReadString("チェック項目", "N1", "薬(朝)");
            if (s != "") s = s + " " + nkey[1].ToString() + "日  ";
            else s = "  ";
            label911.Content = "1." + s;
            s = mainWindow.profile.ReadString("チェック項目", "N2", "薬(昼)");
            if (s != "") s = s + " " + nkey[2].ToString() + "日  ";
            else s = "  ";
            label912.Content = "2." + s;
            s = mainWindow.profile.ReadString("チェック項目", "N3", "薬(晩)");
            if (s != "") s = s + " " + nkey[3].ToString() + "日  ";
            else s = "  ";
            label913.Content = "3." + s;
            s = mainWindow.profile.ReadString("チェック項目", "N4", "飲酒");
            if (s != "") s = s + " " + nkey[4].ToString() + "日  ";
            else s = "  ";
            label914.Content = "4." + s;
            s = mainWindow.profile.ReadString("チェック項目", "N5", "運動");
            if (s != "") s = s + " " + nkey[5].ToString() + "日  ";
            else s = "  ";
            label915.Content = "5." + s;
            s = mainWindow.profile.ReadString("チェック項目", "N6", "");
            if (s != "") s = s + " " + nkey[6].ToString() + "日  ";
            else s = "  ";
            label916.Content = "6." + s;

        }




    }
}
