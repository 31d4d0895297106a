/*
 * Draws a frequency histogram of one measurement on canvas2: 26 columns across, one per entry of
 * gr, and a fixed 0–15 count scale up. It adds grid lines, tick labels and semi-transparent green
 * bars. When avg is positive it also adds a dashed blue mean line with a ▼ marker. Display
 * rebuilds the whole chart from gr, avg and n横幅, and the resize handler reruns it once mainWindow
 * is set. The two-digit time code picks the measurement caption and the coloured time-of-day
 * label, and Recal2 tallies single readings into per-slot count arrays.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Heart2
{
    /// <summary>
    /// タブページ3
    /// </summary>
    public partial class Tab3_4T2a : UserControl
    {
        public MainWindow mainWindow;

        /// <summary>
        /// Two-digit code: the tens digit picks the time of day (1 morning, 2 noon, 3 night) and
        /// the ones digit the measurement (1 systolic, 2 diastolic, 3 pulse); e.g. 23 is noon
        /// pulse.
        /// </summary>
        public int time { get; set; }
        public int n横幅 = 26;         // 血圧範囲の最大値
        public int n日数;              // 集計対象日の合計値
        /// <summary>
        /// Display reads indices 0 to n横幅-1, so this array must stay at least n横幅 long.
        /// </summary>
        public int[] gr = new int[26];      //  array[0〜n横幅-1] に度数を格納
        public int n下端;              // 血圧の最小値
        public double avg;            // 平均血圧
        public int startRp;           // 集計開始月、未入力は0
        public int endRp;             // 集計終了月、未入力は0

        public Tab3_4T2a()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs on Loaded, so time must be set before the control is shown; digits outside 1 to 3
        /// leave the captions as they are.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (time % 10 == 1)
            {
                txt1.Text = "最高血圧(mmHg)";
            }
            if (time % 10 == 2)
            {
                txt1.Text = "最低血圧(mmHg)";
            }
            if (time % 10 == 3)
            {
                txt1.Text = "脈拍(脈/分)";
            }

            if (time / 10 == 1)
            {
                tim.Text = "朝";
            }
            if (time / 10 == 2)
            {
                tim.Text = "昼";
            }
            if (time / 10 == 3)
            {
                tim.Text = "夜";
            }

            if (time / 10 == 1)
            {
                tim.Foreground = Brushes.DeepPink;
            }
            if (time / 10 == 2)
            {
                tim.Foreground = Brushes.LightSeaGreen;
            }
            if (time / 10 == 3)
            {
                tim.Foreground = Brushes.MediumBlue;
            }


        }

        /// <summary>
        /// Keeps the grid filling the canvas; skipped until canvas2 exists and mainWindow is
        /// assigned.
        /// </summary>
        private void canvas1_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (canvas2 == null)
            {
                return;
            }
            if (mainWindow == null)
            {
                return;
            }
            Display();
        }

        /// <summary>
        /// Clears canvas2 first, so repeated calls replace the chart instead of stacking elements.
        /// </summary>
        public void Display()
        {
            if (canvas2 == null)
            {
                return;
            }
            if (mainWindow == null)
            {
                return;
            }
            if (n横幅 <= 0) { return; }

            // A 40-pixel margin is kept for labels; a canvas 40 pixels or smaller in either
            // direction returns before clearing, leaving the previous drawing.
            double ih = canvas2.ActualHeight - 40;
            double iw = canvas2.ActualWidth - 40;
            if (iw <= 0 || ih <= 0)
            {
                return;
            }
            canvas2.Children.Clear();

            // Plot rectangle offset 25 right and 20 down from the canvas corner; its size is set
            // below from the cell sizes.
            Rect g1 = new Rect();
            g1.X = 25;
            g1.Y = 20;

            TextBlock txt;

            // Column width; e.g. a 560-pixel-wide canvas gives iw 520 and wx 520/26 = 20.
            double wx = iw / n横幅;
            if (wx < 0) { return; }

            if (iw <= 160)
            {
                txt1.FontSize = 12;
                txt2.FontSize = 9;
            }

            // 18 extra pixels are reserved below for column labels, so a 400-pixel-tall canvas
            // gives ih 360 and wy (360-18)/15 = 22.8.
            int n縦 = 15;
            double wy = (ih - 18) / n縦;
            if (wy < 0) { return; }

            g1.Height = n縦 * wy;         //３のみ
            g1.Width = n横幅 * wx;        //３のみ

            //罫線
            for (int i = 0; i <= n縦; i++)   //横罫線 ３のみ
            {
                // Sixteen lines bound the 15 rows; every fifth is thicker and labelled on the
                // left, counting down from 15 at the top to 0 at the bottom.
                Line h1 = new Line();

                h1.X1 = g1.Left;
                h1.X2 = g1.Right;
                h1.Y1 = i * wy + g1.Y;
                h1.Y2 = i * wy + g1.Y;
                if (i % 5 == 0)
                {
                    h1.StrokeThickness = 0.8;
                }
                else
                {
                    h1.StrokeThickness = 0.4;
                }
                h1.Stroke = new SolidColorBrush(Colors.Silver);
                canvas2.Children.Add(h1);

                if (i % 5 == 0)
                {
                    txt = new TextBlock();
                    txt.Margin = new Thickness(-8, i * wy + g1.Y - 8, 0, 0);
                    txt.Width = 30;
                    txt.TextAlignment = TextAlignment.Right;
                    txt.Foreground = Brushes.Black;
                    txt.Text = (n縦 - i).ToString("##0");
                    canvas2.Children.Add(txt);
                }
            }
            // hh counts column boundaries; the 27 vertical lines are thicker every fifth, and 5,
            // 10, 15, 20 and 25 are labelled under the bottom edge while 0 is not.
            int hh = 0;
            for (int i = 0; i <= n横幅; i++)        //横軸 ３のみ
            {
                Line h1 = new Line();

                h1.X1 = i * wx + g1.X;
                h1.X2 = i * wx + g1.X;
                h1.Y1 = g1.Top;
                h1.Y2 = g1.Bottom;

                if (hh % 5 == 0)
                {
                    h1.StrokeThickness = 0.8;
                }
                else
                {
                    h1.StrokeThickness = 0.4;
                }
                h1.Stroke = new SolidColorBrush(Colors.Silver);
                canvas2.Children.Add(h1);

                //目盛り座標表示 ３のみ
                if (hh % 5 == 0 && hh > 0)
                {
                    txt = new TextBlock();
                    txt.Margin = new Thickness(i * wx + g1.X - 7, g1.Bottom, 0, 0);
                    txt.Width = 30;
                    txt.TextAlignment = TextAlignment.Left;
                    txt.Foreground = Brushes.Black;
                    txt.Text = hh.ToString();
                    RotateTransform r1 = new RotateTransform();
                    r1.CenterX = 0;
                    r1.CenterY = 0;
                    r1.Angle = 90;
                    canvas2.Children.Add(txt);
                }
                hh++;
            }

            //３のみ
            if (avg > 0)
            {
                // The text shows one decimal, but the line and marker use the truncated mean, so
                // 12.7 draws at column boundary 12.
                txt2.Text = string.Format("平均 {0:##0.0}", avg);
                LineVVSub((int)avg, wx, g1, Brushes.Blue, 1);
                int n平均 = (int)avg;

                //▼を表示 ３のみ
                if (n平均 > 0 && n横幅 > n平均)
                {
                    // Nudged left by two thirds of a column to centre the glyph on the line;
                    // omitted when the truncated mean is 0 or at or past the right edge.
                    txt = new TextBlock();
                    double xx = wx * n平均;
                    txt.Margin = new Thickness(xx + g1.X - wx / 1.5, g1.Top - 15, 0, 0);
                    txt.Width = 30;
                    txt.TextAlignment = TextAlignment.Left;
                    txt.Foreground = Brushes.MediumBlue;
                    txt.FontSize = 10;
                    txt.Text = "▼";
                    canvas2.Children.Add(txt);
                }
            }
            else
            {
                txt2.Text = string.Format("");
            }

            //グラフ 
            hh = 0;
            for (int i = 0; i < n横幅; i++)        //３のみ
            {
                // Each nonzero count becomes a bar rising from the bottom edge; counts above 15
                // are clipped, so 20 draws as 15 rows.
                int y = gr[i];  // array[i];
                if (y == 0)
                {
                    continue;      //スキップ    
                }

                if (y > n縦) y = n縦;

                Rectangle r1 = new Rectangle();

                r1.Height = y * wy;
                r1.Width = wx;
                r1.Margin = new Thickness(wx * i + g1.X, g1.Bottom - y * wy, 0, 0);

                r1.Fill = Brushes.Green;       //３の時
                r1.Opacity = 0.5;             //透明度

                canvas2.Children.Add(r1);
            }

            // Added last so the left and bottom axis edges lie over the grid and bars.
            Border cc = new Border();
            cc.Height = g1.Height;
            cc.Width = g1.Width;
            cc.BorderBrush = Brushes.Black;
            cc.BorderThickness = new Thickness(1, 0, 0, 1);
            cc.Margin = new Thickness(g1.X, g1.Y, 0, 0);
            canvas2.Children.Add(cc);
        }

        //縦線
        private void LineVVSub(int xx, double wx, Rect g1, Brush br, int f)     //３のみ
        {
            // Boundaries below 0 or beyond n横幅 draw nothing; a nonzero f makes the line thicker
            // and dashed, 10 on and 5 off.
            if (xx < 0)
            {
                return;
            }
            if (xx > n横幅)
            {
                return;
            }

            //縦線
            Line h1 = new Line();
            h1.X1 = xx * wx + g1.X;
            h1.X2 = xx * wx + g1.X;
            h1.Y1 = g1.Top;
            h1.Y2 = g1.Bottom;
            h1.StrokeThickness = 0.4;

            if (f != 0)
            {
                h1.StrokeThickness = 0.8;
                h1.StrokeDashArray = new DoubleCollection() { 10, 5 };  //点線 
            }
            h1.Stroke = br;
            canvas2.Children.Add(h1);
        }

        public void ReCal()
        {
            if (mainWindow == null) { return; }
        }

        /// <summary>
        /// Adds one reading v to array[v, sub], total[sub] and cnt[sub], with the ones digit of
        /// time choosing hi, low or pls; the first dimension of array must exceed 249.
        /// </summary>
        private void Recal2(int sub, int hi, int low, int pls, ref Int16[,] array, ref int[] total, ref int[] cnt)
        {
            int timesub = time % 10;
            if (timesub < 1 || timesub > 3)
            {
                return;
            }

            if (timesub == 1)
            {
                // Both pressures must lie in 1 to 249 for either to be counted.
                if (hi > 0 && hi < 250 && low > 0 && low < 250)
                {
                    array[hi, sub]++;
                    total[sub] += hi;
                    cnt[sub]++;
                }
            }
            else if (timesub == 2)
            {
                // E.g. time 12, hi 130, low 85, sub 3 raises array[85, 3] and cnt[3] by 1 and
                // total[3] by 85.
                if (hi > 0 && hi < 250 && low > 0 && low < 250)
                {
                    array[low, sub]++;
                    total[sub] += low;
                    cnt[sub]++;
                }
            }
            else
            {
                // Pulse is checked alone, so it counts even when the pressures are out of range.
                if (pls > 0 && pls < 250)
                {
                    array[pls, sub]++;
                    total[sub] += pls;
                    cnt[sub]++;
                }
            }
        }
    }
}
