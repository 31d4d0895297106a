/*
 * Draws a blood-pressure chart for a run of days onto canvas1. It shows a grid of 5-unit value
 * rows, one column per day with a date label and tooltip, bands for two target values, and lines
 * with markers for each reading: morning and night, or morning, noon and night when
 * mainWindow.f朝昼晩 is set. Display is the entry point: it clears canvas1, works out row and column
 * sizes, and then calls helpers that append shapes either to canvas1 or to a clipped child canvas.
 * The data helpers read mainWindow.BloodPresserLog.logList from index startRp and keep only
 * entries dated from s1 to s2. PulsePressure leaves values in y1 and y2, and Display reads them
 * afterwards to place the side labels.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;

namespace Heart2
{
    public partial class Tab2_1 : UserControl
    {
        /// <summary>
        /// The two brushes are built once here and reused by every redraw, so a resize does not
        /// rebuild them.
        /// </summary>
        public Tab2_1()
        {
            InitializeComponent();
            // This vertical gradient runs from steel blue at the top to transparent at the bottom.
            // Target uses it as the fill of the band, so the band is strongest at the target value
            // and fades downward.
            myBrush = new LinearGradientBrush { StartPoint = new Point(0.5, 0), EndPoint = new Point(0.5, 1) };
            myBrush.GradientStops.Add(new GradientStop(Colors.LightSteelBlue, 0.0));
            myBrush.GradientStops.Add(new GradientStop(Colors.Transparent, 1.0));

            // The icon is loaded from the application's own resources through a pack URI.
            // TargetScale uses it as the background of the target value labels at the right edge
            // of the plot.
            myImgBrush = new ImageBrush
            {
                ImageSource = new BitmapImage(
                new Uri(@"pack://application:,,,/Heart2;component/I_Arrow1.ico",
                UriKind.Absolute))
            };
        }
        /// <summary>
        /// The owner must assign this. While it is null, the size handler and Display return
        /// without drawing, because the log, the profile and f朝昼晩 are all read through it.
        /// </summary>
        public MainWindow mainWindow;

        /// <summary>
        /// This is the number of day columns. The column width is the plot width divided by it;
        /// date labels are drawn for columns 0 to n日数-1, and the plotting loops run from -1 to n日数.
        /// </summary>
        public int n日数;
        // 血圧表示
        public int n血圧縦幅;   // 血圧表の表示幅
        /// <summary>
        /// This is the bottom of the scale in units of 5, so the lowest value shown is n下端*5. Every
        /// plotted value v maps to y = height - (v - n下端*5) * (rowHeight/5).
        /// </summary>
        public int n下端;
        /// <summary>
        /// Column i of the chart reads logList entry startRp + i.
        /// </summary>
        public int startRp;    // 表の1行めの解析済み血圧の番号

        public int mode;// 0は連続線グラフ　1は直線
        public int mode2;// 0:移動平均表示しない　1:する
        public int mode3;// 0  1=平均血圧　2＝脈圧　3＝平均＆脈圧
        /// <summary>
        /// s1 and s2 are inclusive date bounds. Log entries dated outside them are neither plotted
        /// nor given a date label.
        /// </summary>
        public DateTime s1;
        public DateTime s2;
        LinearGradientBrush myBrush;
        ImageBrush myImgBrush;
        /// <summary>
        /// PulsePressure fills these with a mean-pressure value and a pulse-pressure value, and
        /// Display then uses them to position the side labels. Display resets both to 0 at the
        /// start of every draw.
        /// </summary>
        private int y1, y2;        //　→記録用変数なので初期化不要

        /// <summary>
        /// The Loaded handler only checks mainWindow and draws nothing. Drawing happens through the
        /// size handler or through a direct call to Display.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (mainWindow == null) return;
        }

        /// <summary>
        /// The chart is rebuilt from scratch on every size change, so it always fits the current
        /// size of the canvas.
        /// </summary>
        private void canvas1_SizeChanged(object sender, System.Windows.SizeChangedEventArgs e)
        {
            if (canvas1 == null) return;
            if (mainWindow == null) return;
            // Display re-checks canvas1 and mainWindow itself, so it is also safe to call
            // directly.
            Display();
        }
        public void Display()
        {
            if (canvas1 == null) return;
            if (mainWindow == null) return;
            // Resetting here means that if PulsePressure plots no day, the side labels test zero
            // instead of values left from an earlier draw.
            y1 = y2 = 0;
            double wy2, wx;
            // An explicitly set size is used first. Otherwise the actual layout size is used; it
            // is 0 before the first layout pass, and in that case the method returns and leaves
            // the existing children in place.
            if (canvas1.Height > 0 && canvas1.Width > 0)
            {
                // 50 pixels are kept vertically for the 20-pixel top margin and the date row, and
                // 70 horizontally for the 35-pixel left scale and the right-hand target labels.
                wy2 = canvas1.Height - 50;
                wx = canvas1.Width - 70;
            }
            else
            {
                wy2 = canvas1.ActualHeight - 50;
                wx = canvas1.ActualWidth - 70;
                if (wx <= 0 || wy2 <= 0) return;
            }
            // Children are removed one at a time from the front until none remain, so every shape
            // from the previous draw is gone before the redraw starts.
            while (true)
            {
                if (canvas1.Children.Count == 0) break;
                canvas1.Children.RemoveAt(0);
            }
            Rect rect血圧 = new Rect();
            // The plot area starts at (35, 20). The left 35 pixels hold the value labels, which
            // are 30 wide and right-aligned.
            rect血圧.X = 35;
            rect血圧.Y = 20;
            // Columns 50 pixels or wider get horizontal date labels, which need less room, so only
            // 25 pixels are kept at the bottom. For example, an actual width of 770 gives wx =
            // 700, and with 7 days each column is 100 pixels wide, so the taller layout is used.
            if (wx / n日数 >= 50) wy2 = canvas1.ActualHeight - 25;
            // 日数の幅
            double wx2 = wx / n日数;
            rect血圧.Width = n日数 * wx2;
            // This is the pixel height of one 5-unit row. For example, wy2 = 260 with 24 rows
            // gives (260 - 20) / 24 = 10 pixels. The value is negative on a very small canvas; the
            // method then returns after clearing, leaving the canvas blank.
            double wy3 = (wy2 - 20) / n血圧縦幅;
            if (wy3 < 0) return;
            // The height is an exact number of rows. The child canvas built next has the same
            // size, sits one pixel above the plot area and is clipped two pixels taller. Markers
            // on the top and bottom grid lines therefore stay visible, while points for the extra
            // columns at -1 and n日数 are cut off at the sides.
            rect血圧.Height = n血圧縦幅 * wy3;
            // クリップ用のキャンバスを設ける
            Canvas cv = new Canvas
            {
                Width = rect血圧.Width,
                Height = rect血圧.Height,
                Margin = new Thickness(rect血圧.X, rect血圧.Y - 1, 0, 0),
                Clip = new RectangleGeometry(new Rect(0, 0, rect血圧.Width, rect血圧.Height + 2))
            };
            // This heading sits above the column of target value labels, which TargetScale places
            // just right of the plot at about wx + 37.
            TextBlock text = new TextBlock
            {
                Margin = new Thickness(wx + 40, 5, 0, 0),
                Foreground = Brushes.DarkGray,
                Text = "目標"
            };
            canvas1.Children.Add(text);

            // The upper and then the lower target are read with "130" and "80" as the default
            // arguments. Each one gets a band inside the clipped canvas and a value label beside
            // the plot.
            int tg = mainWindow.profile.ReadInt("目標値", "最高", "130");
            Target(cv, tg, wy3);
            TargetScale(canvas1, rect血圧, tg, wy3);
            tg = mainWindow.profile.ReadInt("目標値", "最低", "80");
            Target(cv, tg, wy3);
            TargetScale(canvas1, rect血圧, tg, wy3);

            Line myLine = new Line();
            // 0事線引き
            myLine.X1 = rect血圧.Left;
            myLine.X2 = rect血圧.Right;
            myLine.Y1 = rect血圧.Y;
            myLine.Y2 = rect血圧.Y;
            myLine.StrokeThickness = 0.6;
            myLine.Stroke = new SolidColorBrush(Colors.Silver);
            // Grid lines are drawn from the top down, and n値 falls by 5 per row. For example, with
            // n下端 = 12 and 24 rows it starts at 180 and reaches 60 at the last of the 25 lines (j
            // from 0 to 24).
            int n値 = (n血圧縦幅 + n下端) * 5;
            Line myLine2;
            // 血圧用-----
            for (int j = 0; j <= n血圧縦幅; j++)
            {
                myLine2 = new Line
                {
                    X1 = rect血圧.Left,
                    X2 = rect血圧.Right,
                    Y1 = j * wy3 + rect血圧.Y,
                    Y2 = j * wy3 + rect血圧.Y
                };
                // Values that are multiples of 10 get a thicker line and a number; the rest get a
                // thin line only. For example, 180 is thick and labelled, while 175 is thin with
                // no label.
                if (n値 % 10 == 0) myLine2.StrokeThickness = 0.8; else myLine2.StrokeThickness = 0.4;
                myLine2.Stroke = new SolidColorBrush(Colors.Silver);
                canvas1.Children.Add(myLine2);
                if (n値 % 10 == 0)
                {
                    // The label is raised 10 pixels so its text sits across the grid line rather
                    // than below it.
                    text = new TextBlock
                    {
                        Margin = new Thickness(0, j * wy3 + rect血圧.Y - 10, 0, 0),
                        Width = 30,
                        TextAlignment = TextAlignment.Right,
                        Foreground = Brushes.Indigo,
                        Text = n値.ToString("##0")
                    };
                    canvas1.Children.Add(text);
                }
                n値 -= 5;
            }
            // 　日- -
            for (int j = 0; j <= n日数; j++)
            {
                // The n日数 + 1 vertical lines bound the columns. A date label goes only into the
                // space to the right of each line, so the final line gets none.
                if (j != n日数) DateDisplay(canvas1, j * wx2 + rect血圧.X, rect血圧.Bottom, wx2, j);
                myLine2 = new Line
                {
                    X1 = j * wx2 + rect血圧.X,
                    X2 = j * wx2 + rect血圧.X,
                    Y1 = rect血圧.Top,
                    Y2 = rect血圧.Bottom,
                    StrokeThickness = 0.8,
                    Stroke = new SolidColorBrush(Colors.Silver)
                };
                canvas1.Children.Add(myLine2);
            }
            // Drawing order matters because later children render on top. The moving average and
            // the pressure lines go in first so the reading markers cover them. PulsePressure must
            // also run before the side-label section below, because it sets y1 and y2.
            MoveingAVG(cv, wx2, wy3);
            PulsePressure(cv, wx2, wy3);
            // f朝昼晩 chooses between the two-reading and three-reading layouts. mode then chooses
            // one chart per reading series (0) or one line joining all readings of a day
            // (otherwise).
            if (!mainWindow.f朝昼晩)
            {
                if (mode == 0) LineChart1(cv, wx2, wy3);
                else LineChart2(cv, wx2, wy3);
            }
            else
            {
                if (mode == 0) LineChart3(cv, wx2, wy3);
                else LineChart4(cv, wx2, wy3);
            }
            // The data canvas is added after the grid lines so that the data draws over the grid.
            canvas1.Children.Add(cv);
            //------
            TextBlock myText;
            // The legend at the top right repeats the marker colours used by the charts. The
            // three-reading version is shifted 10 pixels left so that its three 30-pixel entries
            // fit.
            if (!mainWindow.f朝昼晩)
            {
                // 右上血圧記号
                myText = new TextBlock
                {
                    Margin = new Thickness(wx - 80, 0, 0, 0),
                    Width = 30,
                    TextAlignment = TextAlignment.Right,
                    Foreground = Brushes.Red,
                    Text = "〇 朝"
                };
                canvas1.Children.Add(myText);
                myText = new TextBlock
                {
                    Margin = new Thickness(wx - 30, 0, 0, 0),
                    Width = 30,
                    TextAlignment = TextAlignment.Right,
                    Foreground = Brushes.Blue,
                    Text = "■ 夜"
                };
                canvas1.Children.Add(myText);
            }
            else
            {
                // 右上血圧記号
                myText = new TextBlock
                {
                    Margin = new Thickness(wx - 90, 0, 0, 0),
                    Width = 30,
                    TextAlignment = TextAlignment.Right,
                    Foreground = Brushes.Red,
                    Text = "〇 朝"
                };
                canvas1.Children.Add(myText);
                myText = new TextBlock
                {
                    Margin = new Thickness(wx - 50, 0, 0, 0),
                    Width = 30,
                    TextAlignment = TextAlignment.Right,
                    Foreground = Brushes.Green,
                    Text = "▲ 昼"
                };
                canvas1.Children.Add(myText);
                myText = new TextBlock
                {
                    Margin = new Thickness(wx - 10, 0, 0, 0),
                    Width = 30,
                    TextAlignment = TextAlignment.Right,
                    Foreground = Brushes.Blue,
                    Text = "■ 夜"
                };
                canvas1.Children.Add(myText);
            }
            //-------
            if (mode3 != 0)
            {
                // A label is placed only when the value lies above the bottom of the scale. Its y
                // uses the same mapping as the plotted points, measured on canvas1 from the bottom
                // of the plot.
                if ((y1 > n下端 * 5) || ((n下端 + n血圧縦幅) * 5 < y1))
                {
                    if (mode3 == 1 || mode3 == 3)
                    {
                        // For example, with a plot bottom of 260, n下端 = 12, wy3 = 10 and y1 = 98,
                        // the position is 260 - 38 * 2 = 184. Positions of 30 or less are left
                        // out, which covers values near or above the top of the plot.
                        double wx3 = rect血圧.Bottom - ((y1 - n下端 * 5) * (wy3 / 5));
                        if (wx3 > 30)
                        {   // 平均表示
                            TextBlock mytext2;
                            mytext2 = new TextBlock
                            {
                                Margin = new Thickness(wx + 40, wx3 - 10, 0, 0),
                                Foreground = Brushes.DarkMagenta,
                                FontSize = 10.0,
                                Text = "平均\n血圧"
                            };
                            canvas1.Children.Add(mytext2);
                        }
                    }
                }
                // Pulse pressure is tested the same way. For example, a value of 50 with the scale
                // bottom at 60 fails the test, and no label appears.
                if ((y2 > n下端 * 5) || ((n下端 + n血圧縦幅) * 5 < y2))
                {
                    if (mode3 == 2 || mode3 == 3)
                    {
                        double wx3 = rect血圧.Bottom - ((y2 - n下端 * 5) * (wy3 / 5));
                        if (wx3 > 30)
                        {
                            TextBlock mytext2;
                            mytext2 = new TextBlock
                            {
                                Margin = new Thickness(wx + 40, wx3 - 8, 0, 0),
                                Foreground = Brushes.DarkMagenta,
                                Text = "脈圧"
                            };
                            canvas1.Children.Add(mytext2);
                        }
                    }

                }

            }
        }
        // 目標
        private void Target(Canvas canvas, int tg, double wy)
        {
            // Only targets strictly above the scale bottom and no higher than the top get a band.
            // The band is one row tall with its top edge at the target, so it covers the 5 units
            // below it. For example, tg = 130, bottom 60, wy = 10 and a canvas height of 240 give
            // a top of 240 - 140 = 100, and the band runs from 100 to 110.
            if (tg > n下端 * 5 && tg <= (n下端 + n血圧縦幅) * 5)
            {
                double height = (tg - n下端 * 5) * (wy / 5);
                Rectangle rect = new Rectangle
                {
                    Margin = new Thickness(0, canvas.Height - height, 0, 0),
                    Width = canvas.Width,
                    Height = wy,
                    Fill = myBrush
                };
                canvas.Children.Add(rect);
            }
        }

        private void TargetScale(Canvas canvas, Rect rg, int tg, double wy)
        {
            // Unlike Target, both bounds here are inclusive, so a target exactly at the scale
            // bottom gets a label but no band. The label goes on canvas1, not the clipped canvas,
            // just right of the plot.
            if (tg < n下端 * 5 || tg > (n下端 + n血圧縦幅) * 5) return;
            //----------
            TextBlock mytext = new TextBlock();
            // The 8 added pixels raise the label so it sits across the target line instead of
            // hanging below it.
            double height = (tg - n下端 * 5) * (wy / 5) + 8;
            mytext.Margin = new Thickness(rg.Right + 2, rg.Bottom - height, 0, 0);
            mytext.Width = 30;
            mytext.TextAlignment = TextAlignment.Center;
            mytext.Foreground = Brushes.WhiteSmoke;
            mytext.Background = myImgBrush;
            mytext.Text = tg.ToString("##0");
            canvas.Children.Add(mytext);
        }

        /// <summary>
        /// This chart draws four separate series: morning systolic, morning diastolic, night
        /// systolic and night diastolic. Each series has its own polyline and markers.
        /// </summary>
        private void LineChart1(Canvas canvas, double wx, double wy)
        {   // mode=0 
            int hold;
            double x, y;
            DailyClass DC;
            double wx1 = wx / 4;
            PointCollection pointCollection1 = new PointCollection();
            PointCollection pointCollection2 = new PointCollection();
            PointCollection pointCollection3 = new PointCollection();
            PointCollection pointCollection4 = new PointCollection();

            // The loop also visits one column before and one after the visible range, so lines run
            // out to the clipped edges instead of stopping at the first and last visible day.
            // Indexes outside the log are skipped.
            for (int i = -1; i <= n日数; i++)
            {
                hold = startRp + i;
                if (hold < 0 || mainWindow.BloodPresserLog.logList.Count <= hold) continue;
                DC = Day(hold);
                // Empty entries and dates outside s1 to s2 add no point. The point list simply
                // continues with the next usable day, so the polyline bridges any gap.
                if (DC.IsEmpty || DC.day < s1 || DC.day > s2) continue;
                DC.Get朝Data(out int n最高, out int n最低, out int n脈拍);
                {
                    // x is the left edge of column i. Morning readings sit at a quarter of the
                    // column width and night readings at three quarters. For example, wx = 100 and
                    // i = 2 give 225 and 275.
                    x = wx * i;
                    // A reading of 0 is treated as absent and adds no point.
                    if (n最高 != 0)
                    {
                        // For example, with n下端 = 12, wy = 10 and a canvas height of 240, a
                        // systolic value of 130 maps to 240 - 70 * 2 = 100.
                        y = canvas.Height - (n最高 - (n下端 * 5)) * (wy / 5);
                        pointCollection1.Add(new Point(x + wx1, y));
                    }
                    if (n最低 != 0)
                    {
                        y = canvas.Height - (n最低 - (n下端 * 5)) * (wy / 5);
                        pointCollection2.Add(new Point(x + wx1, y));
                    }
                }

                DC.Get夜Data(out n最高, out n最低, out n脈拍);
                {
                    x = wx * i;
                    if (n最高 != 0)
                    {
                        y = canvas.Height - (n最高 - (n下端 * 5)) * (wy / 5);
                        pointCollection3.Add(new Point(x + wx1 * 3, y));
                    }
                    if (n最低 != 0)
                    {
                        y = canvas.Height - (n最低 - (n下端 * 5)) * (wy / 5);
                        pointCollection4.Add(new Point(x + wx1 * 3, y));
                    }
                }
            }
            // Type 1 gives red hollow circles and type 2 gives blue filled squares. Each call
            // draws the polyline first and then the markers.
            LineCharSub(1, pointCollection1, Brushes.Red, canvas, wx);
            LineCharSub(1, pointCollection2, Brushes.Red, canvas, wx);
            LineCharSub(2, pointCollection3, Brushes.Blue, canvas, wx);
            LineCharSub(2, pointCollection4, Brushes.Blue, canvas, wx);
        }
        /// <summary>
        /// This layout makes two passes over the same days: the first builds joined lines, the
        /// second builds the markers.
        /// </summary>
        private void LineChart2(Canvas canvas, double wx, double wy)
        {   // mode=1 
            int hold;
            double x, y;
            DailyClass DC;
            double wx1 = wx / 4;
            PointCollection pointCollection1 = new PointCollection();
            PointCollection pointCollection2 = new PointCollection();

            for (int i = -1; i <= n日数; i++)
            {
                hold = startRp + i;
                if (hold < 0 || mainWindow.BloodPresserLog.logList.Count <= hold) continue;
                DC = Day(hold);
                if (DC.IsEmpty || DC.day < s1 || DC.day > s2) continue;
                // In the first pass, morning and night readings go into the same list for each of
                // systolic and diastolic. One line therefore runs morning to night to the next
                // morning.
                DC.Get朝Data(out int n最高, out int n最低, out int n脈拍);
                {
                    x = wx * i;
                    if (n最高 != 0)
                    {
                        y = canvas.Height - (n最高 - (n下端 * 5)) * (wy / 5);
                        pointCollection1.Add(new Point(x + wx1, y));
                    }
                    if (n最低 != 0)
                    {
                        y = canvas.Height - (n最低 - (n下端 * 5)) * (wy / 5);
                        pointCollection2.Add(new Point(x + wx1, y));
                    }
                }

                DC.Get夜Data(out n最高, out n最低, out n脈拍);
                {
                    x = wx * i;
                    if (n最高 != 0)
                    {
                        y = canvas.Height - (n最高 - (n下端 * 5)) * (wy / 5);
                        pointCollection1.Add(new Point(x + wx1 * 3, y));
                    }
                    if (n最低 != 0)
                    {
                        y = canvas.Height - (n最低 - (n下端 * 5)) * (wy / 5);
                        pointCollection2.Add(new Point(x + wx1 * 3, y));
                    }
                }
            }
            // Type 0 draws the polylines only, with no markers.
            LineCharSub(0, pointCollection1, Brushes.Red, canvas, wx);
            LineCharSub(0, pointCollection2, Brushes.Red, canvas, wx);

            // The second pass keeps separate lists per reading. Types 11 and 12 draw markers only,
            // because types above 10 skip the polyline.
            pointCollection1 = new PointCollection();
            pointCollection2 = new PointCollection();
            PointCollection pointCollection3 = new PointCollection();
            PointCollection pointCollection4 = new PointCollection();

            for (int i = -1; i <= n日数; i++)
            {
                hold = startRp + i;
                if (hold < 0) continue;
                if (mainWindow.BloodPresserLog.logList.Count <= hold) continue;
                DC = Day(hold);
                if (DC.IsEmpty || DC.day < s1 || DC.day > s2) continue;
                DC.Get朝Data(out int n最高, out int n最低, out int n脈拍);
                {
                    x = wx * i;
                    if (n最高 != 0)
                    {
                        y = canvas.Height - (n最高 - (n下端 * 5)) * (wy / 5);
                        pointCollection1.Add(new Point(x + wx1, y));
                    }
                    if (n最低 != 0)
                    {
                        y = canvas.Height - (n最低 - (n下端 * 5)) * (wy / 5);
                        pointCollection2.Add(new Point(x + wx1, y));
                    }
                }

                DC.Get夜Data(out n最高, out n最低, out n脈拍);
                {
                    x = wx * i;
                    if (n最高 != 0)
                    {
                        y = canvas.Height - (n最高 - (n下端 * 5)) * (wy / 5);
                        pointCollection3.Add(new Point(x + wx1 * 3, y));
                    }
                    if (n最低 != 0)
                    {
                        y = canvas.Height - (n最低 - (n下端 * 5)) * (wy / 5);
                        pointCollection4.Add(new Point(x + wx1 * 3, y));
                    }
                }
            }
            LineCharSub(11, pointCollection1, Brushes.Red, canvas, wx);
            LineCharSub(11, pointCollection2, Brushes.Red, canvas, wx);
            LineCharSub(12, pointCollection3, Brushes.Blue, canvas, wx);
            LineCharSub(12, pointCollection4, Brushes.Blue, canvas, wx);
        }
        private void LineChart3(Canvas canvas, double wx, double wy)
        {
            int hold;
            double x, y;
            DailyClass DC;
            // In the three-reading layout each column is split into thirds. Points sit at 1/6, 3/6
            // and 5/6 of the width; for example, wx = 60 gives offsets of 10, 30 and 50.
            double wx1 = wx / 6;
            PointCollection pointCollection1 = new PointCollection();
            PointCollection pointCollection2 = new PointCollection();
            PointCollection pointCollection3 = new PointCollection();
            PointCollection pointCollection4 = new PointCollection();
            PointCollection pointCollection5 = new PointCollection();
            PointCollection pointCollection6 = new PointCollection();

            for (int i = -1; i <= n日数; i++)
            {
                hold = startRp + i;
                if (hold < 0 || mainWindow.BloodPresserLog.logList.Count <= hold) continue;
                DC = Day(hold);
                if (DC.IsEmpty || DC.day < s1 || DC.day > s2) continue;
                DC.Get朝Data(out int n最高, out int n最低, out int n脈拍);
                {
                    x = wx * i;
                    if (n最高 != 0)
                    {
                        y = canvas.Height - (n最高 - (n下端 * 5)) * (wy / 5);
                        pointCollection1.Add(new Point(x + wx1, y));
                    }
                    if (n最低 != 0)
                    {
                        y = canvas.Height - (n最低 - (n下端 * 5)) * (wy / 5);
                        pointCollection2.Add(new Point(x + wx1, y));
                    }
                }
                DC.Get昼Data(out n最高, out n最低, out n脈拍);
                {
                    x = wx * i;
                    if (n最高 != 0)
                    {
                        y = canvas.Height - (n最高 - (n下端 * 5)) * (wy / 5);
                        pointCollection3.Add(new Point(x + wx1 * 3, y));
                    }
                    if (n最低 != 0)
                    {
                        y = canvas.Height - (n最低 - (n下端 * 5)) * (wy / 5);
                        pointCollection4.Add(new Point(x + wx1 * 3, y));
                    }
                }

                DC.Get夜Data(out n最高, out n最低, out n脈拍);
                {
                    x = wx * i;
                    if (n最高 != 0)
                    {
                        y = canvas.Height - (n最高 - (n下端 * 5)) * (wy / 5);
                        pointCollection5.Add(new Point(x + wx1 * 5, y));
                    }
                    if (n最低 != 0)
                    {
                        y = canvas.Height - (n最低 - (n下端 * 5)) * (wy / 5);
                        pointCollection6.Add(new Point(x + wx1 * 5, y));
                    }
                }
            }
            // Types 1, 2 and 3 give red hollow circles for morning, green filled squares for noon
            // and blue hollow squares for night. Marker size depends on the column width.
            LineCharSub2(1, pointCollection1, Brushes.Red, canvas, wx);
            LineCharSub2(1, pointCollection2, Brushes.Red, canvas, wx);
            LineCharSub2(2, pointCollection3, Brushes.Green, canvas, wx);
            LineCharSub2(2, pointCollection4, Brushes.Green, canvas, wx);
            LineCharSub2(3, pointCollection5, Brushes.Blue, canvas, wx);
            LineCharSub2(3, pointCollection6, Brushes.Blue, canvas, wx);

        }
        /// <summary>
        /// This is the joined-line version of the three-reading layout. The first pass chains
        /// morning, noon and night into one systolic list and one diastolic list; the second pass
        /// rebuilds separate lists for the markers.
        /// </summary>
        private void LineChart4(Canvas canvas, double wx, double wy)
        {
            int hold;
            double x, y;
            DailyClass DC;
            double wx1 = wx / 6;
            PointCollection pointCollection1 = new PointCollection();
            PointCollection pointCollection2 = new PointCollection();
            PointCollection pointCollection3 = new PointCollection();
            PointCollection pointCollection4 = new PointCollection();
            PointCollection pointCollection5 = new PointCollection();
            PointCollection pointCollection6 = new PointCollection();

            for (int i = -1; i <= n日数; i++)
            {
                hold = startRp + i;
                if (hold < 0 || mainWindow.BloodPresserLog.logList.Count <= hold) continue;
                DC = Day(hold);
                if (DC.IsEmpty || DC.day < s1 || DC.day > s2) continue;
                DC.Get朝Data(out int n最高, out int n最低, out int n脈拍);
                {
                    x = wx * i;
                    if (n最高 != 0)
                    {
                        y = canvas.Height - (n最高 - (n下端 * 5)) * (wy / 5);
                        pointCollection1.Add(new Point(x + wx1, y));
                    }
                    if (n最低 != 0)
                    {
                        y = canvas.Height - (n最低 - (n下端 * 5)) * (wy / 5);
                        pointCollection2.Add(new Point(x + wx1, y));
                    }
                }

                DC.Get昼Data(out n最高, out n最低, out n脈拍);
                {
                    x = wx * i;
                    if (n最高 != 0)
                    {
                        y = canvas.Height - (n最高 - (n下端 * 5)) * (wy / 5);
                        pointCollection1.Add(new Point(x + wx1 * 3, y));
                    }
                    if (n最低 != 0)
                    {
                        y = canvas.Height - (n最低 - (n下端 * 5)) * (wy / 5);
                        pointCollection2.Add(new Point(x + wx1 * 3, y));
                    }
                }

                DC.Get夜Data(out n最高, out n最低, out n脈拍);
                {
                    x = wx * i;
                    if (n最高 != 0)
                    {
                        y = canvas.Height - (n最高 - (n下端 * 5)) * (wy / 5);
                        pointCollection1.Add(new Point(x + wx1 * 5, y));
                    }
                    if (n最低 != 0)
                    {
                        y = canvas.Height - (n最低 - (n下端 * 5)) * (wy / 5);
                        pointCollection2.Add(new Point(x + wx1 * 5, y));
                    }
                }
            }
            // The joined systolic line is red and the joined diastolic line is blue. Type 0 draws
            // lines only.
            LineCharSub2(0, pointCollection1, Brushes.Red, canvas, wx);
            LineCharSub2(0, pointCollection2, Brushes.Blue, canvas, wx);
            pointCollection1 = new PointCollection();
            pointCollection2 = new PointCollection();
            pointCollection3 = new PointCollection();
            pointCollection4 = new PointCollection();
            pointCollection5 = new PointCollection();
            pointCollection6 = new PointCollection();

            for (int i = -1; i <= n日数; i++)
            {
                hold = startRp + i;

                if (hold < 0) continue;
                if (mainWindow.BloodPresserLog.logList.Count <= hold) continue;
                DC = Day(hold);
                if (DC.IsEmpty || DC.day < s1 || DC.day > s2) continue;
                DC.Get朝Data(out int n最高, out int n最低, out int n脈拍);
                {
                    x = wx * i;
                    if (n最高 != 0)
                    {
                        y = canvas.Height - (n最高 - (n下端 * 5)) * (wy / 5);
                        pointCollection1.Add(new Point(x + wx1, y));
                    }
                    if (n最低 != 0)
                    {
                        y = canvas.Height - (n最低 - (n下端 * 5)) * (wy / 5);
                        pointCollection2.Add(new Point(x + wx1, y));
                    }
                }

                DC.Get昼Data(out n最高, out n最低, out n脈拍);
                {
                    x = wx * i;
                    if (n最高 != 0)
                    {
                        y = canvas.Height - (n最高 - (n下端 * 5)) * (wy / 5);
                        pointCollection3.Add(new Point(x + wx1 * 3, y));
                    }
                    if (n最低 != 0)
                    {
                        y = canvas.Height - (n最低 - (n下端 * 5)) * (wy / 5);
                        pointCollection4.Add(new Point(x + wx1 * 3, y));
                    }
                }

                DC.Get夜Data(out n最高, out n最低, out n脈拍);
                {
                    x = wx * i;
                    if (n最高 != 0)
                    {
                        y = canvas.Height - (n最高 - (n下端 * 5)) * (wy / 5);
                        pointCollection5.Add(new Point(x + wx1 * 5, y));
                    }
                    if (n最低 != 0)
                    {
                        y = canvas.Height - (n最低 - (n下端 * 5)) * (wy / 5);
                        pointCollection6.Add(new Point(x + wx1 * 5, y));
                    }
                }
            }
            // Types 11 to 13 draw the same marker shapes as types 1 to 3, but without a polyline.
            LineCharSub2(11, pointCollection1, Brushes.Red, canvas, wx);
            LineCharSub2(11, pointCollection2, Brushes.Red, canvas, wx);
            LineCharSub2(12, pointCollection3, Brushes.Green, canvas, wx);
            LineCharSub2(12, pointCollection4, Brushes.Green, canvas, wx);
            LineCharSub2(13, pointCollection5, Brushes.Blue, canvas, wx);
            LineCharSub2(13, pointCollection6, Brushes.Blue, canvas, wx);
        }
        /// <summary>
        /// Type codes: any value up to 10 draws a polyline, and 0 stops there. Types 1 and 11 add
        /// hollow circles, 2 and 12 filled squares, and 3 and 13 hollow squares. Markers are added
        /// after the polyline so they cover it.
        /// </summary>
        private void LineCharSub(int type, PointCollection pointCollection, Brush brush, Canvas canvas, double wx)
        {
            if (type <= 10)
            {
                Polyline polyline = new Polyline
                {
                    Stroke = brush,
                    StrokeThickness = 1,
                    FillRule = FillRule.EvenOdd,
                    Points = pointCollection
                };
                canvas.Children.Add(polyline);
            }
            if (type == 0) return;

            foreach (Point point in pointCollection)
            {
                if (type == 1 || type == 11)
                {
                    Ellipse ellipse = new Ellipse
                    {
                        Stroke = brush,
                        Fill = Brushes.White
                    };
                    // Markers are 5 pixels when the column is wider than 20 pixels, and 4
                    // otherwise. The offsets of 2 and 1.5 place a marker roughly on its point.
                    if (wx > 20)
                    {
                        ellipse.Width = 5;
                        ellipse.Height = 5;
                        ellipse.Margin = new Thickness(point.X - 2, point.Y - 2, 0, 0);
                    }
                    else
                    {
                        ellipse.Width = 4;
                        ellipse.Height = 4;
                        ellipse.Margin = new Thickness(point.X - 1.5, point.Y - 1.5, 0, 0);
                    }
                    canvas.Children.Add(ellipse);
                }
                if (type == 2 || type == 12)
                {
                    Rectangle rectangle = new Rectangle
                    {
                        Stroke = brush,
                        Fill = brush
                    };
                    if (wx > 20)
                    {
                        rectangle.Width = 5;
                        rectangle.Height = 5;
                        rectangle.Margin = new Thickness(point.X - 2, point.Y - 2, 0, 0);
                    }
                    else
                    {
                        rectangle.Width = 4;
                        rectangle.Height = 4;
                        rectangle.Margin = new Thickness(point.X - 1.5, point.Y - 1.5, 0, 0);
                    }
                    canvas.Children.Add(rectangle);
                }
                if (type == 3 || type == 13)
                {
                    Rectangle rectangele = new Rectangle
                    {
                        Stroke = brush,
                        Fill = Brushes.White
                    };
                    if (wx > 20)
                    {
                        rectangele.Width = 5;
                        rectangele.Height = 5;
                        rectangele.Margin = new Thickness(point.X - 2, point.Y - 2, 0, 0);
                    }
                    else
                    {
                        rectangele.Width = 4;
                        rectangele.Height = 4;
                        rectangele.Margin = new Thickness(point.X - 1.5, point.Y - 1.5, 0, 0);
                    }
                    canvas.Children.Add(rectangele);
                }
            }
        }
        /// <summary>
        /// This uses the same type codes as LineCharSub, but with three marker sizes and exact
        /// centring on each point.
        /// </summary>
        private void LineCharSub2(int type, PointCollection pointCollection, Brush brush, Canvas canvas, double wx)
        {
            if (type <= 10)
            {
                Polyline polyline = new Polyline
                {
                    Stroke = brush,
                    StrokeThickness = 1,
                    FillRule = FillRule.EvenOdd,
                    Points = pointCollection
                };
                canvas.Children.Add(polyline);
            }
            if (type == 0) return;

            // For example, wx = 25 gives a size of 4 and an offset of 2, and wx = 15 gives 3 and
            // 1.5.
            double wx1 = 5;
            if (wx < 30) wx1 = 4;
            if (wx < 20) wx1 = 3;

            foreach (Point point in pointCollection)
            {
                if (type == 1 || type == 11)
                {
                    Ellipse ellipse = new Ellipse
                    {
                        Stroke = brush,
                        Fill = Brushes.White,
                        Width = wx1,
                        Height = wx1,
                        Margin = new Thickness(point.X - wx1 / 2, point.Y - wx1 / 2, 0, 0)
                    };
                    canvas.Children.Add(ellipse);
                }
                if (type == 2 || type == 12)
                {
                    Rectangle rectangle = new Rectangle
                    {
                        Stroke = brush,
                        Fill = brush,
                        Width = wx1,
                        Height = wx1,
                        Margin = new Thickness(point.X - wx1 / 2, point.Y - wx1 / 2, 0, 0)
                    };
                    canvas.Children.Add(rectangle);
                }
                if (type == 3 || type == 13)
                {
                    Rectangle rectangele = new Rectangle
                    {
                        Stroke = brush,
                        Fill = Brushes.White,
                        Width = wx1,
                        Height = wx1,
                        Margin = new Thickness(point.X - wx1 / 2, point.Y - wx1 / 2, 0, 0)
                    };
                    canvas.Children.Add(rectangele);
                }
            }
        }
        // 表示する日のデータ（Tab5_1 は平均したデータを返す）
        protected virtual DailyClass Day(int rp)
        {
            // Callers check that rp is within the log first. The line charts and PulsePressure
            // read through this method, while MoveingAVG and DateDisplay index logList directly.
            // An override therefore changes the plotted readings but not the moving average or the
            // date labels.
            return mainWindow.BloodPresserLog.logList[rp];
        }
        // 移動平均
        private void MoveingAVG(Canvas canvas, double wx, double wy)
        {
            // Nothing is computed when mode2 is 0, and lines are drawn only when mode2 is 1.
            if (mode2 == 0) return;
            int hold, wrk;
            double x, y;
            int wrk1, wrk2, wrk3;
            DailyClass DC;

            PointCollection pointCollection1 = new PointCollection();
            PointCollection pointCollection2 = new PointCollection();
            PointCollection pointCollection3 = new PointCollection();
            PointCollection pointCollection4 = new PointCollection();

            for (int i = -1; i <= n日数; i++)
            {
                hold = startRp + i;
                if (hold < 0 || mainWindow.BloodPresserLog.logList.Count <= hold) continue;
                DC = mainWindow.BloodPresserLog.logList[hold];
                if (DC.IsEmpty || DC.day < s1 || DC.day > s2) continue;
                wrk1 = 0; wrk2 = 0; wrk3 = 0;
                // The window is up to seven log entries ending at the current day, and it stops at
                // the start of the list. Empty entries are skipped without widening the window.
                // Each reading with both values nonzero counts once, so one day adds two or three
                // readings.
                for (int j = 0; j < 7; j++)
                {
                    if (hold - j < 0) break;
                    DC = mainWindow.BloodPresserLog.logList[hold - j];
                    if (DC.IsEmpty) continue;  // データがない場合、
                    DC.Get朝Data(out int nHighBp, out int nLowBp, out int nPulse);
                    {
                        if (nHighBp != 0 && nLowBp != 0)
                        {
                            wrk1 += nHighBp; wrk2 += nLowBp; wrk3++;
                        }
                    }

                    if (mainWindow.f朝昼晩)
                    {
                        DC.Get昼Data(out nHighBp, out nLowBp, out nPulse);
                        if (nHighBp != 0 && nLowBp != 0)
                        {
                            wrk1 += nHighBp; wrk2 += nLowBp; wrk3++;
                        }
                    }

                    DC.Get夜Data(out nHighBp, out nLowBp, out nPulse);
                    if (nHighBp != 0 && nLowBp != 0)
                    {
                        wrk1 += nHighBp; wrk2 += nLowBp; wrk3++;
                    }
                }

                // The averages use integer division, which truncates. For example, systolic
                // readings of 130, 140 and 126 sum to 396, and 396 / 3 = 132.
                if (wrk3 != 0)
                {  // 表示

                    x = wx * i;
                    if (wrk1 != 0)
                    {
                        y = canvas.Height - (wrk1 / wrk3 - (n下端 * 5)) * (wy / 5);
                        pointCollection1.Add(new Point(x + wx / 2, y));
                    }
                    if (wrk2 != 0)
                    {
                        y = canvas.Height - (wrk2 / wrk3 - (n下端 * 5)) * (wy / 5);
                        pointCollection2.Add(new Point(x + wx / 2, y));
                    }
                    if (wrk1 > 0 && wrk2 > 0)
                    {             // 追加
                        // Adding (systolic - diastolic) / 3 to the diastolic value, over the sums,
                        // and then dividing by the count gives the average mean arterial pressure.
                        // For example, wrk1 = 396 and wrk2 = 246 give 150 / 3 + 246 = 296, and 296
                        // / 3 ≈ 98.7, which is cast to 98.
                        double wrkMean = (wrk1 - wrk2) / 3.0 + wrk2;
                        y = canvas.Height - ((int)(wrkMean / wrk3) - (n下端 * 5)) * (wy / 5);
                        pointCollection3.Add(new Point(x + wx / 2, y));
                        // This is the average pulse pressure, by integer division. In the example
                        // above, (396 - 246) / 3 = 50.
                        wrk = wrk1 - wrk2;
                        y = canvas.Height - (wrk / wrk3 - (n下端 * 5)) * (wy / 5);
                        pointCollection4.Add(new Point(x + wx / 2, y));
                    }
                }

            }
            Brush brush = Brushes.Black;
            if (mode2 == 1)
            {
                LineCharSub1(0, pointCollection1, brush, canvas);
                LineCharSub1(0, pointCollection2, brush, canvas);

                brush = Brushes.DarkOrange;
                // mode3 picks which lines appear: 1 shows mean pressure, 2 shows pulse pressure,
                // and 3 shows both.
                if (mode3 == 1 || mode3 == 3) LineCharSub1(0, pointCollection3, brush, canvas);
                if (mode3 == 2 || mode3 == 3) LineCharSub1(0, pointCollection4, brush, canvas);
            }
        }

        //平均
        private void LineCharSub1(int type, PointCollection pointCollection, Brush brush, Canvas canvas)
        {
            // The dash pattern is in multiples of the stroke thickness, so a thickness of 2 gives
            // 4-pixel dashes with 4-pixel gaps. The average lines are drawn without markers.
            DoubleCollection doubleCollection = new DoubleCollection
            {
                2, 2, 2, 2
            };
            Polyline polyline = new Polyline
            {
                Stroke = brush,
                StrokeDashArray = doubleCollection,
                StrokeThickness = 2,
                FillRule = FillRule.EvenOdd,
                Points = pointCollection
            };
            canvas.Children.Add(polyline);
        }
        // 脈圧
        private void PulsePressure(Canvas canvas, double wx, double wy)
        {
            // This plots per-day mean pressure and pulse pressure, and also records the values
            // that Display uses for the side labels.
            if (mode3 == 0) return;
            int hold, wrk;
            double x, y;
            int nPP = 0, nApP = 0;
            int wrk1, wrk2, wrk3;
            DailyClass DC;

            PointCollection pointCollection1 = new PointCollection();
            PointCollection pointCollection2 = new PointCollection();

            for (int i = -1; i <= n日数; i++)
            {
                hold = startRp + i;
                if (hold < 0 || mainWindow.BloodPresserLog.logList.Count <= hold) continue;
                DC = Day(hold);
                if (DC.IsEmpty || DC.day < s1 || DC.day > s2) continue;
                wrk1 = 0; wrk2 = 0; wrk3 = 0;
                // The loop body runs once, on the same day, so each point is that day's own
                // average rather than an average over several days.
                for (int j = 0; j < 1; j++)
                {
                    if (hold < 0) break;
                    DC = Day(hold);
                    if (DC.IsEmpty) continue;  // データがない場合、
                    DC.Get朝Data(out int nHighBp, out int nLowBp, out int nPulse);
                    {
                        if (nHighBp != 0 && nLowBp != 0)
                        {
                            wrk1 += nHighBp; wrk2 += nLowBp; wrk3++;
                        }
                    }

                    if (mainWindow.f朝昼晩)
                    {
                        DC.Get昼Data(out nHighBp, out nLowBp, out nPulse);
                        if (nHighBp != 0 && nLowBp != 0)
                        {
                            wrk1 += nHighBp; wrk2 += nLowBp; wrk3++;
                        }
                    }
                    DC.Get夜Data(out nHighBp, out nLowBp, out nPulse);
                    if (nHighBp != 0 && nLowBp != 0)
                    {
                        wrk1 += nHighBp; wrk2 += nLowBp; wrk3++;
                    }
                }

                if (wrk3 != 0)
                {  // 表示

                    x = wx * i;
                    if (wrk1 > 0 && wrk2 > 0)
                    {             // 追加
                        // This is the same mean-pressure formula as in MoveingAVG, applied to a
                        // single day's readings.
                        double wrkMean = (wrk1 - wrk2) / 3.0 + wrk2;
                        y = canvas.Height - ((int)(wrkMean / wrk3) - (n下端 * 5)) * (wy / 5);
                        pointCollection1.Add(new Point(x + wx / 2, y));
                        // The previous day's values are kept in nPP and nApP before they are
                        // overwritten. After the loop they are written back, so y1 and y2 end up
                        // holding the second-to-last plotted day, or 0 when only one day was
                        // plotted. For example, days with mean pressures of 95 and then 98 leave
                        // y1 = 95.
                        nPP = y1;
                        y1 = (int)(wrkMean / wrk3);
                        wrk = (wrk1 - wrk2) / wrk3;
                        y = canvas.Height - (wrk - (n下端 * 5)) * (wy / 5);
                        pointCollection2.Add(new Point(x + wx / 2, y));
                        nApP = y2;
                        y2 = (int)wrk;
                    }
                }
            }
            if (mode3 == 1 || mode3 == 3)
            {
                Brush brush = Brushes.DarkMagenta;
                // This calls the four-argument overload, which draws small black-rimmed circles on
                // a DarkMagenta line.
                LineCharSub2(1, pointCollection1, brush, canvas);
            }
            if (mode3 == 2 || mode3 == 3)
            {
                Brush brush = Brushes.DarkMagenta;
                LineCharSub2(1, pointCollection2, brush, canvas);
            }
            // ２回前の脈圧代入
            y1 = nPP;
            y2 = nApP;
        }
        /// <summary>
        /// This overload always draws a polyline with 3-pixel white circles on it. The circles are
        /// rimmed in black whatever the line colour, and type does not change the drawing.
        /// </summary>
        private void LineCharSub2(int type, PointCollection pointCollection, Brush brush, Canvas canvas)
        {
            Polyline polyline = new Polyline
            {
                Stroke = brush,
                StrokeThickness = 1,
                FillRule = FillRule.EvenOdd,
                Points = pointCollection
            };
            canvas.Children.Add(polyline);

            foreach (Point point in pointCollection)
            {
                {
                    Ellipse ellipse = new Ellipse
                    {
                        Stroke = Brushes.Black,
                        Fill = Brushes.White,
                        Width = 3,
                        Height = 3,
                        Margin = new Thickness(point.X - 1, point.Y - 1, 0, 0)
                    };
                    canvas.Children.Add(ellipse);
                }
            }
        }

        // 日付
        private void DateDisplay(Canvas hwnd, double x, double y, double w, int lineNo)
        {
            // lineNo is the column number, so the entry read is the one shown in that column.
            // Dates outside s1 to s2 get no label, but empty entries still get one.
            int nDay1 = startRp + lineNo;
            if (mainWindow.BloodPresserLog.logList.Count <= nDay1) return;
            DailyClass DC = mainWindow.BloodPresserLog.logList[nDay1];
            if ((DC.day < s1) || (DC.day > s2)) return;
            DateTime dtDisp = DC.day;
            Label label = new Label();
            // The tooltip heading for weight comes from the profile, with "体重" as the default
            // argument. The tooltip lists each reading, the weight, an optional BMI line, the
            // check field and the comment.
            string sTitle = mainWindow.profile.ReadString("サブ", "名前", "体重") + ": ";
            string sBMI = bmiString(DC.weigth);
            if (!mainWindow.f朝昼晩)
                label.ToolTip = "午前血圧: " + DC.朝血圧 + "\n" + "午後血圧: " + DC.夜血圧 + "\n" +
                    sTitle + DC.体重 + "\n" + sBMI + "チェック: " + DC.チェック + "\n" + "コメント: " + DC.コメント;
            else
                label.ToolTip = "朝血圧: " + DC.朝血圧 + "\n" + "昼血圧: " + DC.昼血圧 + "\n" + "夜血圧: " + DC.夜血圧 + "\n" +
                    sTitle + DC.体重 + "\n" + sBMI + "チェック: " + DC.チェック + "\n" + "コメント: " + DC.コメント;
            label.Margin = new Thickness(x, y, 0, 0);
            label.FontSize = 12;
            label.Width = w;
            label.VerticalContentAlignment = VerticalAlignment.Center;
            label.HorizontalContentAlignment = HorizontalAlignment.Center;
            // Each date label takes its colour from the entry's WeekColor.
            label.Foreground = DC.WeekColor;
            // Labels are sized by column width. Above 75 pixels they show the date and short
            // weekday in the current culture; above 50, only the date; above 30, the date rotated
            // 45 degrees; below that, rotated 90 degrees.
            if (w > 75)
            {
                label.Content = dtDisp.ToString("MM/dd (ddd)");
                hwnd.Children.Add(label);
            }
            else if (w > 50)
            {
                label.Content = dtDisp.ToString("MM/dd");
                hwnd.Children.Add(label);
            }
            else
            {
                label.Width = 50;
                label.Height = 24;
                System.Windows.Media.RotateTransform rt = null;
                rt = new System.Windows.Media.RotateTransform { CenterX = 0, CenterY = 0 };
                if (w > 30)
                {
                    rt.Angle = 45;
                    label.LayoutTransform = rt;
                    label.Content = dtDisp.ToString("MM/dd");
                    hwnd.Children.Add(label);
                }
                else
                {
                    // wn1 = (int)(6 - w/5) shifts the rotated label left into its column. For
                    // example, w = 25 gives 1, w = 15 gives 3, and w = 8 gives 4.
                    int wn1 = (int)(6 - (w / 10 * 2));
                    label.Margin = new Thickness(x - wn1, y, 0, 0);
                    rt.Angle = 90;
                    label.LayoutTransform = rt;
                    label.Content = dtDisp.ToString("MM/dd");
                    if (w > 20)
                    {
                        label.Margin = new Thickness(x - wn1 + 2, y, 0, 0);
                        label.FontSize = 12;
                        label.Content = dtDisp.ToString("MM/dd");
                        hwnd.Children.Add(label);
                    }
                    else if (w > 10)
                    {
                        // Columns from 10 to 20 pixels wide use a 10-point font, and the label is
                        // moved further left and up so it stays under its column.
                        label.Margin = new Thickness(x - wn1 - 4, y - 8, 0, 0);
                        label.FontSize = 10;
                        label.Content = dtDisp.ToString("MM/dd");
                        hwnd.Children.Add(label);
                    }
                    else
                    {
                        label.Margin = new Thickness(x - wn1 - 6, y - 12, 0, 0);
                        // For the narrowest columns the font size equals the column width. For
                        // example, w = 8 gives a font size of 8.
                        label.FontSize = w;
                        hwnd.Children.Add(label);
                    }
                }
            }
        }
        // // 下欄にBMIを表示する
        private string bmiString(double weigth)
        {
            string sholder = "";
            // An empty string leaves no BMI line in the tooltip. That happens when the weight is
            // zero, negative or above MainWindow.cs体重.Max, when BMI display is off, when the
            // height is outside 100 to 220, or when the result exceeds 100.
            if (weigth <= 0) return "";
            if (weigth <= 0 || weigth > MainWindow.cs体重.Max) return "";

            try
            {
                bool f身長入力 = mainWindow.profile.ReadBool("サブ", "BMI表示", false);
                if (!f身長入力) return "";

                // The height is in centimetres, with "170.0" as the default argument. Only values
                // from 100 to 220 inclusive produce a BMI.
                double nタテ = mainWindow.profile.ReadDouble1("サブ", "身長", "170.0");
                if (nタテ >= 100 && nタテ <= 220.0)
                {
                    // BMI is weight divided by height in metres squared. For example, 65 / (1.7 *
                    // 1.7) = 65 / 2.89 ≈ 22.49, which formats as "BMI: 22.5" followed by a
                    // newline.
                    double weigth2 = weigth / (nタテ / 100 * (nタテ / 100)); // double型
                    if (weigth2 > 100) return "";
                    sholder = string.Format("BMI: {0:##0.0}\n", weigth2);
                }
            }
            catch (Exception ex)
            {
                // The exception text is cut to 1024 characters for the message box. The method
                // then returns sholder, which is still empty unless the BMI line had already been
                // formatted.
                string message = ex.ToString();
                if (message.Length > 1024) message = message.Substring(0, 1024);
                MessageBox.Show(message, "BMI表示", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            return sholder;
        }

        // 移動平均10日
        private void MoveingAVG10(Canvas canvas, double wx, double wy)
        {
            if (mode2 == 0) return;
            int hold, wrk;
            double x, y;
            int wrk1, wrk2, wrk3;
            DailyClass DC;
            // With nMavg = 1, the window below covers only the current entry, so each point is
            // that day's own average.
            int nMavg = 1;

            PointCollection pointCollection1 = new PointCollection();
            PointCollection pointCollection2 = new PointCollection();

            for (int i = -1; i <= n日数; i++)
            {
                hold = startRp + i;
                if (hold < 0 || mainWindow.BloodPresserLog.logList.Count <= hold) continue;
                DC = mainWindow.BloodPresserLog.logList[hold];
                if (DC.IsEmpty || DC.day < s1 || DC.day > s2) continue;
                wrk1 = 0; wrk2 = 0; wrk3 = 0;
                for (int j = 0; j < nMavg; j++)
                {
                    if (hold - j < 0) break;
                    DC = mainWindow.BloodPresserLog.logList[hold - j];
                    if (DC.IsEmpty) continue;  // データがない場合、
                    DC.Get朝Data(out int nHighBp, out int nLowBp, out int nPulse);
                    {
                        if (nHighBp != 0 && nLowBp != 0)
                        {
                            wrk1 += nHighBp; wrk2 += nLowBp; wrk3++;
                        }
                    }

                    if (mainWindow.f朝昼晩)
                    {
                        DC.Get昼Data(out nHighBp, out nLowBp, out nPulse);
                        if (nHighBp != 0 && nLowBp != 0)
                        {
                            wrk1 += nHighBp; wrk2 += nLowBp; wrk3++;
                        }
                    }

                    DC.Get夜Data(out nHighBp, out nLowBp, out nPulse);
                    if (nHighBp != 0 && nLowBp != 0)
                    {
                        wrk1 += nHighBp; wrk2 += nLowBp; wrk3++;
                    }
                }

                if (wrk3 != 0)
                {
                    x = wx * i;

                    if (wrk1 > 0 && wrk2 > 0)
                    {             // 追加
                        // This uses the same mean-pressure and pulse-pressure arithmetic as
                        // PulsePressure. Here y1 and y2 end as the last plotted day's values,
                        // because nothing is restored afterwards.
                        double wrkMean = (wrk1 - wrk2) / 3.0 + wrk2;
                        y = canvas.Height - ((int)(wrkMean / wrk3) - (n下端 * 5)) * (wy / 5);
                        pointCollection1.Add(new Point(x + wx / 2, y));
                        y1 = (int)(wrkMean / wrk3);
                        wrk = (wrk1 - wrk2) / wrk3;
                        y = canvas.Height - (wrk - (n下端 * 5)) * (wy / 5);
                        pointCollection2.Add(new Point(x + wx / 2, y));
                        y2 = (int)wrk;
                    }
                }

            }
            Brush brush = Brushes.Black;
            LineCharSub10(0, pointCollection1, brush, canvas);
            brush = Brushes.Fuchsia;
            LineCharSub10(0, pointCollection2, brush, canvas);
        }
        private void LineCharSub10(int type, PointCollection pointCollection, Brush brush, Canvas canvas)
        {
            DoubleCollection doubleCollection = new DoubleCollection();
            doubleCollection.Add(2);
            doubleCollection.Add(2);
            doubleCollection.Add(2);
            doubleCollection.Add(2);

            // This uses the same type codes as LineCharSub. Here both the circles and the squares
            // have white fill and a fixed size of 5 pixels.
            if (type <= 10)
            {
                Polyline polyline = new Polyline
                {
                    Stroke = brush,
                    StrokeThickness = 1,
                    FillRule = FillRule.EvenOdd,
                    Points = pointCollection
                };
                canvas.Children.Add(polyline);
            }
            if (type == 0) return;

            foreach (Point point in pointCollection)
            {
                if (type == 1 || type == 11)
                {
                    Ellipse ellipse = new Ellipse
                    {
                        Stroke = brush,
                        Fill = Brushes.White,
                        Width = 5,
                        Height = 5,
                        Margin = new Thickness(point.X - 2, point.Y - 2, 0, 0)
                    };
                    canvas.Children.Add(ellipse);
                }
                if (type == 2 || type == 12)
                {
                    Rectangle rectangle = new Rectangle
                    {
                        Stroke = brush,
                        Fill = Brushes.White,
                        Width = 5,
                        Height = 5,
                        Margin = new Thickness(point.X - 2, point.Y - 2, 0, 0)
                    };
                    canvas.Children.Add(rectangle);
                }
            }
        }
    }
}
