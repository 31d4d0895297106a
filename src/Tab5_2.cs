/*
 * Draws a dated time-series chart into canvas1, and Display picks one of three layouts from nSubG.
 * Display1 and Display3 plot on an axis of 0.5-unit steps and can add BMI bands. Display2 plots on
 * an axis of 5-unit steps and adds a target band. Each layout clears canvas1, sizes a plot
 * rectangle from the control's actual size, draws horizontal grid lines with value labels and
 * calls s横軸 for the day lines. It then builds a clipped inner canvas that a LineChart method fills
 * with trailing-average polylines and markers. Every LineChart method reads
 * mainWindow.BloodPresserLog.logList starting at index startRp for n日数 slots and skips records
 * dated outside s1 to s2; the inner canvas is added last so the data lies over the grid.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Heart2
{
    public partial class Tab5_2 : UserControl
    {
        /// <summary>
        /// Layout selector read by Display; besides 0 and 1, every other value falls through to
        /// Display3.
        /// </summary>
        public int nSubG = 1;  // 1人表示=1, 複数人表示=0
        /// <summary>
        /// Rebuilds the whole chart from the current field values; the SizeChanged handler calls
        /// it, so every resize redraws all elements from scratch.
        /// </summary>
        public virtual void Display()
		{
            if (0 == nSubG)
                Display2();         // 複数人表示
            else if (1 == nSubG)
                Display1();         // １人表示
            else
                Display3();         // 保存された人表示
        }

        /// <summary>
        /// Draws the half-unit value chart: nScale grid steps of 0.5 rising from n体重下端 * 0.5,
        /// optional BMI bands, day lines and the trailing average of weigth from LineChart. It
        /// returns without drawing when canvas1 or mainWindow is null or the control is too small,
        /// and any exception while drawing is shown in a message box instead of propagating.
        /// </summary>
        public void Display1()
        {
            // Both references must be set; mainWindow supplies the record list that s横軸 and
            // LineChart index into.
            if (null == canvas1)
                return;

            if (null == mainWindow)
                return;

            // With the plot starting at x = 35, subtracting 70 leaves 35 pixels right of the plot
            // for the BMI labels; a control narrower than 70 or lower than 10 pixels draws
            // nothing.
            double height = canvas1.ActualHeight - 10;
            double width = canvas1.ActualWidth - 70;
            if (width <= 0 || height <= 0)
                return;

            try
            {
                // Clearing first lets Display run again on every resize without stacking the
                // shapes of earlier draws.
                canvas1.Children.Clear();                                       // ピリオド作成の前に、線のCanvasコントロールに対してClearメソッドを使って、描画した線を全て消去（クリア）する。
                int nScale = 1;

                // 目盛りの間隔を作る
                nScale = n体重縦幅;
                // Maps the setting to a number of 0.5-unit grid steps: 1 to 5 stay as they are, 6
                // to 15 grow faster (6 gives 8 steps, 15 gives 40 steps, i.e. 20 value units). Any
                // value outside 1 to 15 is used unchanged as the step count.
                if (n体重縦幅 == 1) nScale = 1;
                if (n体重縦幅 == 2) nScale = 2;
                if (n体重縦幅 == 3) nScale = 3;
                if (n体重縦幅 == 4) nScale = 4;
                if (n体重縦幅 == 5) nScale = 5;
                if (n体重縦幅 == 6) nScale = 8;
                if (n体重縦幅 == 7) nScale = 10;
                if (n体重縦幅 == 8) nScale = 14;
                if (n体重縦幅 == 9) nScale = 16;
                if (n体重縦幅 == 10) nScale = 18;
                if (n体重縦幅 == 11) nScale = 20;
                if (n体重縦幅 == 12) nScale = 25;
                if (n体重縦幅 == 13) nScale = 30;
                if (n体重縦幅 == 14) nScale = 35;
                if (n体重縦幅 == 15) nScale = 40;
             
                // グラスの条件をセットする
                Rect gRect = new Rect();                                        // Rectはコンピュータの画面で矩形を表わす構造体です、X=... とかY=...とかWidth=...とかHeight=...で矩形を記載する。
                // Plot origin inside canvas1: 35 pixels on the left hold the 30-pixel-wide value
                // labels.
                gRect.X = 35;
                gRect.Y = 15;                                                   //上線を15
                // gRect.Width works out back to width. Example: width 700 and n日数 30 give wx ≈
                // 23.3 pixels per day slot.
                double wx = width / n日数;                                      // wxは１日の横スケール
                gRect.Width = n日数 * wx;

                // Each grid step (0.5 value units) is wy pixels, so the plot is height - 20 pixels
                // tall; for example height 420 and nScale 10 give wy = 40, i.e. 80 pixels per
                // whole unit.
                double wy = (height - 20) / nScale;                             // wyは目盛り1つの縦スケール

                if (wy < 0)                                                     // グラス高さを0以下にしない
                    return;
                // The bottom edge of gRect is the baseline value n体重下端 * 0.5, the top edge that
                // value plus nScale * 0.5.
                gRect.Height = wy * nScale;

                // BMI Chart
                if (true == BMI表示)
                {
                    // The caption sits at x = width + 38, just right of the plot's right edge at
                    // 35 + width, above the column where BMIChart writes its labels.
                    TextBlock myText = new TextBlock();
                    myText.Margin = new Thickness(width + 38, 0, 0, 0);
                    myText.Foreground = Brushes.DarkGray;
                    myText.Text = "BMI";
                    canvas1.Children.Add(myText);
                    // The bands are drawn before the data canvas is added, so the data covers
                    // them; min and max are the values at the bottom and top edges of the plot.
                    BMIChart(gRect, (n体重下端) * 0.5, (n体重下端 + nScale) * 0.5, wy, canvas1);
                }

                // 領域をcanvasで作る
                Canvas canvas = new Canvas();
                // The inner canvas has gRect's size and offset. Its clip cuts off segments that
                // reach the extra slots at k = -1 and k = n日数, and values beyond the scale.
                canvas.Width = gRect.Width;
                canvas.Height = gRect.Height;
                canvas.Margin = new Thickness(gRect.X, gRect.Y, 0, 0);
                canvas.Clip = new RectangleGeometry(new Rect(0, 0, gRect.Width, gRect.Height));

                double d;
                
                // 1. フレーム
                TextBlock myText2 = new TextBlock();
                // The large light-gray caption sits near the bottom-left of the plot; everything
                // added later is drawn over it.
                myText2.Margin = new Thickness(35, gRect.Height - 28, 0, 0);
                myText2.Width = 140;
                myText2.FontSize = 32;
                myText2.TextAlignment = TextAlignment.Left;
                myText2.Foreground = Brushes.LightGray;
                myText2.Text = "体重";
                canvas1.Children.Add(myText2);

                // 1u線
                Line line = new Line();
                line.X1 = gRect.Left;
                line.X2 = gRect.Right; 
                line.Y1 = gRect.Y;
                line.Y2 = gRect.Y;
                line.StrokeThickness = 0.6;
                line.Stroke = new SolidColorBrush(Colors.Silver);

                // d starts at the value of the top grid line and drops by 0.5 per line, so line i
                // shows (nScale + n体重下端 - i) * 0.5. Example: n体重下端 120 and nScale 10 give lines
                // from 65.0 down to 60.0.
                d = (double)(nScale + n体重下端) * 0.5;
                // i runs to nScale inclusive, giving nScale + 1 lines, the last one on the plot's
                // bottom edge.
                for (int i = 0; i <= nScale; i++)
                {
                    line = new Line();
                    line.X1 = gRect.Left;
                    line.X2 = gRect.Right;
                    line.Y1 = i * wy + gRect.Y;
                    line.Y2 = i * wy + gRect.Y;
                    // Whole values get the 0.8 line and half values the 0.4 line; the exact
                    // comparison works because every d is a multiple of 0.5, which double holds
                    // exactly.
                    if ((d % 1.0) == 0)
                        line.StrokeThickness = 0.8;
                    else
                        line.StrokeThickness = 0.4;
                    line.Stroke = new SolidColorBrush(Colors.Silver);
                    canvas1.Children.Add(line);

                    // Label density follows the step count: under 8 steps every line gets a
                    // one-decimal label in size 10, from 8 to 19 only whole values are labelled,
                    // and from 20 up only even whole values.
                    if (nScale < 8)
                    {
                        TextBlock myText3 = new TextBlock();
                        // Right-aligned in a 30-pixel box and raised 10 pixels so the text is
                        // level with its grid line.
                        myText3.Margin = new Thickness(0, i * wy + gRect.Y - 10, 0, 0);
                        myText3.Width = 30;
                        myText3.FontSize = 10;   //文字が大きすぎ！
                        myText3.TextAlignment = TextAlignment.Right;                        //右ぞろえ
                        myText3.Foreground = Brushes.DarkGray;
                        myText3.Text = d.ToString("##0.0");

                        canvas1.Children.Add(myText3);

                    }else if (nScale < 20)
                    { 
                       if ((d % 1.0) == 0)
                       {
                            TextBlock myText3 = new TextBlock();
                            myText3.Margin = new Thickness(0, i * wy + gRect.Y - 10, 0, 0);
                            myText3.Width = 30;
                            myText3.TextAlignment = TextAlignment.Right;                        //右ぞろえ
                            myText3.Foreground = Brushes.DarkGray;
                            myText3.Text = d.ToString("##0");
                            canvas1.Children.Add(myText3);
                       }
                    }
                    else
                    {
                       // Even whole values are 2 units, or 4 lines, apart; with 40 steps from 60
                       // this labels 60, 62, 64 and so on.
                       if ((d % 2.0) == 0)
                       {
                            TextBlock myText3 = new TextBlock();
                            myText3.Margin = new Thickness(0, i * wy + gRect.Y - 10, 0, 0);
                            myText3.Width = 30;
                            myText3.TextAlignment = TextAlignment.Right;                        //右ぞろえ
                            myText3.Foreground = Brushes.DarkGray;
                            myText3.Text = d.ToString("##0");
                            canvas1.Children.Add(myText3);
                       }
                    }

                    // The 0.5 step here must match the 0.5 units that LineChart and BMIChart use
                    // when they turn values into y positions.
                    d -= 0.5;
                }

                // 用紙線
                s横軸(gRect, wx);

               //折れ線
                LineChart(canvas, wx, wy);

                // Added after the grid, day lines, caption and BMI bands, so the data line and
                // markers are drawn on top.
                canvas1.Children.Add(canvas);
            }
            catch (Exception Ex)
            {
                // The exception text is cut to 1024 characters; whatever was drawn before the
                // failure stays on canvas1.
                string m = Ex.ToString();
                if (m.Length > 1024)
                    m = m.Substring(0, 1024);
                MessageBox.Show(m, "表示", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Draws the vertical day lines into canvas1 across the plot. Line i lies on the left edge
        /// of slot i, which shows record startRp + i. The two frame edges are always drawn. An
        /// interior line is drawn only when its record exists and its day of month passes a filter
        /// chosen by the slot width, so narrow slots get fewer lines.
        /// </summary>
        private void s横軸(Rect g1, double wx)
        {
            Line line = new Line();

            for (int i = 0; i <= n日数; i++)
            {
                line = new Line();
                line.X1 = i * wx + g1.X;
                line.X2 = i * wx + g1.X;
                line.Y1 = g1.Top;
                line.Y2 = g1.Bottom;
                // The frame lines depend on no record, so they appear even where the list ends
                // before the visible window does.
                if ((0 == i) || (n日数 == i))
                {
                    line.StrokeThickness = 0.8;
                    line.Stroke = new SolidColorBrush(Colors.Silver);
                    canvas1.Children.Add(line);
                }
                else
                {
                    // Slot i maps to list index startRp + i; an index at or past the end of the
                    // list draws no line.
                    int n = startRp + i;

                    if( n < mainWindow.BloodPresserLog.logList.Count )  // リストの範囲チェック
                    {
                        DailyClass theData = mainWindow.BloodPresserLog.logList[n];
                        int n表示 = 1;

                        // Filter by slot width. Over 8 pixels every day is shown. Over 6 pixels
                        // the odd days except the 31st are shown. Over 2.7 pixels the 1st, 5th,
                        // 10th, 15th, 20th and 25th are shown, otherwise only the 1st, 10th and
                        // 20th. Example: 90 days across 700 pixels give wx ≈ 7.8, so odd days are
                        // shown.
                        if (wx > 8)
                        {
                            n表示 = 0;
                        }
                        else if (wx > 6)
                        {
                            if (1 == (theData.day.Day % 2))                   // 奇数日
                                n表示 = 0;
                            if (31 == theData.day.Day)
                                n表示 = 1;
                        }
                        else if (wx > 2.7 )
                        {
                            if (1 == theData.day.Day || 5 == theData.day.Day || 10 == theData.day.Day || 15 == theData.day.Day || 20 == theData.day.Day || 25 == theData.day.Day)      // 1, 5, 10, 15, 20, 25日
                                n表示 = 0;
                        }
                        else
                        {
                            if (1 == theData.day.Day || 10 == theData.day.Day || 20 == theData.day.Day)      // 1, 10, 20日
                                n表示 = 0;
                        }

                        // Shown lines mark the 1st of a month in black at 0.8, the 15th in black
                        // at 0.5 and every other day in silver at 0.8.
                        if (0 == n表示)
                        {
                            if (1 == theData.day.Day )      // 1日
                            {
                                line.StrokeThickness = 0.8;
                                line.Stroke = new SolidColorBrush(Colors.Black);
                            }
                            else if (15 == theData.day.Day )      // 15日
                            {
                                line.StrokeThickness = 0.5;
                                line.Stroke = new SolidColorBrush(Colors.Black);
                            }
                            else
                            {
                                line.StrokeThickness = 0.8;
                                line.Stroke = new SolidColorBrush(Colors.Silver);
                            }
                            canvas1.Children.Add(line);
                        }
                    }
                }
            }// for
        }
        /// <summary>
        /// Plots the trailing average of weigth into the clipped inner canvas as a navy polyline
        /// with a white dot on each point. For each slot it takes record startRp + k and skips it
        /// when it is empty, dated outside s1 to s2 or has a weigth of 0. Otherwise it averages the
        /// nonzero weigth values of that record and of the records before it.
        /// </summary>
        private void LineChart(Canvas canvas, double wx, double wy)
        {
            // 値を表示する
            int q, i;
            double d体重;
            double x, y;
            DailyClass theData;
            // Half a slot, so each point sits in the middle of its day slot.
            double dw = wx / 2;

            PointCollection pointCollection = new PointCollection();

            try
            {
                // k runs from one slot before the visible slots 0 to n日数 - 1 to one slot after
                // them, so the line continues to the clip edges instead of stopping at the first
                // and last visible points.
                for (int k = -1; k <= n日数; k++)
                {
                    i = startRp + k;

                     // Skips negative indexes, where startRp + k is below 0, and indexes past the
                     // end of the list.
                     if (i >= 0 && mainWindow.BloodPresserLog.logList.Count > i)  // リストの範囲チェック
                    {
                        theData = mainWindow.BloodPresserLog.logList[i];
                        if (false == theData.IsEmpty)
                        {
                            // The date test uses only the slot's own record; the window below can
                            // still reach records dated before s1.
                            if (theData.day < s1 || theData.day > s2)
                                continue;
                            // A day without a weight gets no point, so the polyline joins its
                            // neighbours with a straight segment.
                            if (0 == theData.weigth)
                                continue;

                            // 平均線を作る
                            double w = 0;
                            int size = 0;
                            // The window holds n平均日数 * 2 + 1 records ending at index i and running
                            // backward, so it trails the day instead of centring on it. Example:
                            // n平均日数 3 averages indexes i - 6 to i, and 0 uses the day alone.
                            int nn平均2 = (int)(n平均日数 * 2 + 1);
                            for (q = 0; q < nn平均2; q++)
                            {
                                // Near the start of the list the window is cut at index 0, so
                                // fewer values are averaged.
                                if (0 > (i - q))
                                    break;

                                // theData is reused for the window records; after this loop it no
                                // longer refers to the slot's own record.
                                theData = mainWindow.BloodPresserLog.logList[i - q];
                                d体重 = theData.weigth;
                                // Zero values are left out of both the sum and the count, so gaps
                                // in the window do not pull the average down.
                                if (0 != d体重)
                                {
                                    w += d体重;
                                    size++;
                                }
                            }

                            if (0 != size)
                            {
                                w /= size;
                                x = wx * k;
                                // Turns a value into pixels: the baseline n体重下端 * 0.5 maps to the
                                // canvas bottom and each 0.5 units rise wy pixels. Example:
                                // baseline 60, wy 40 and w 62.5 give 5 steps, so y = Height - 200.
                                y = canvas.Height - (w - n体重下端 * 0.5) * (wy / 0.5);

                                // Points are added in slot order, so the polyline runs left to
                                // right.
                                pointCollection.Add(new Point(x + dw, y));
                            }
                        }
                    }
                }
                
                // 折れ線
                Polyline polyline = new Polyline();
                polyline.Stroke = Brushes.Navy;
                polyline.StrokeThickness = 1;
                polyline.FillRule = FillRule.EvenOdd;
                polyline.Points = pointCollection;
                // The polyline is added before the markers, so the markers cover it.
                canvas.Children.Add(polyline);
                foreach (Point p in pointCollection)
                {
                    Ellipse ellipse = new Ellipse();
                    ellipse.Stroke = Brushes.Black;
                    ellipse.Fill = Brushes.White;
                    // Marker size shrinks with the slot width: 5, 4, 3 or 2 pixels for wx above
                    // 20, above 8, above 4 or less. The margin places the ellipse's top-left
                    // corner so the ellipse sits on the point.
                    if (wx > 20)
                    {
                        ellipse.Width = 5;
                        ellipse.Height = 5;
                        ellipse.Margin = new Thickness(p.X - 2, p.Y - 2, 0, 0);
                    }
                    else if (wx > 8)
                    {
                        ellipse.Width = 4;
                        ellipse.Height = 4;
                        ellipse.Margin = new Thickness(p.X - 2, p.Y - 2, 0, 0);
                    }
                    else if (wx > 4)
                    {
                        ellipse.Width = 3;
                        ellipse.Height = 3;
                        ellipse.Margin = new Thickness(p.X - 1.5, p.Y - 1.5, 0, 0);
                    }
                    else
                    {
                        ellipse.Width = 2;
                        ellipse.Height = 2;
                        ellipse.Margin = new Thickness(p.X - 1, p.Y - 1, 0, 0);
                    }
                    canvas.Children.Add(ellipse);
                }              
            }
            catch (Exception Ex)
            {
                // Reported under its own caption; the exception does not reach Display1, which
                // still adds the partly filled inner canvas.
                string m = Ex.ToString();
                if (m.Length > 1024)
                    m = m.Substring(0, 1024);
                MessageBox.Show(m, "折れ線", MessageBoxButton.OK, MessageBoxImage.Error);
            }
       }

        /// <summary>
        /// Draws BMI bands for the value range min to max into a clipped canvas the size of the
        /// plot. For each whole BMI from 19 to 40 whose value lies in the range, it paints a band
        /// one grid step high that ends at that value. It also paints a band that starts at the
        /// value for BMI 18.5, and writes every band's label at the right edge. With d身長 0 only the
        /// empty clipped canvas is added.
        /// </summary>
        void BMIChart(Rect g1, double min, double max, double wy, Canvas canvas1)
        {
            try
            {
                // グラスの中にBMIを表示する
                // 中をクリップする
                Canvas canvas = new Canvas();
                canvas.Width = g1.Width;
                canvas.Height = g1.Height;
                canvas.Margin = new Thickness(g1.X, g1.Y, 0, 0);
                canvas.Clip = new RectangleGeometry(new Rect(0, 0, g1.Width, g1.Height));
                // Added to canvas1 before the d身長 check and before the caller adds its data
                // canvas, so the bands lie beneath the data line.
                canvas1.Children.Add(canvas);

                if (0 == d身長)     // 身長が入力されていない
                    return;

                // d身長 / 100 squared turns a BMI into a value on the axis. Example: d身長 170 gives
                // 2.89, so BMI 25 lands at 72.25 and BMI 19 at 54.91.
                double BMIKS = d身長 / 100 * (d身長 / 100);
                for (int i = 19; i <= 40; i++)
                {
                    double value = BMIKS * i;
                    // Only values inside [min, max), the plot's bottom and top, get a band; BMI
                    // values off the visible scale are skipped.
                    if (value < min || value >= max)
                        continue;

                    // 長方形を作る
                    double y = canvas.Height - (value - n体重下端 * 0.5) * (wy / 0.5);
                    Rectangle rectangle = new Rectangle();
                    // The band spans from y - wy to y, the grid step just above the value. The
                    // brushes fade from transparent at the top to their colour at the bottom, so
                    // the colour is strongest on the BMI value itself.
                    rectangle.Margin = new Thickness(1, y - wy, 0, 0);
                    rectangle.Width = canvas.Width;
                    rectangle.Height = wy;

                    // Colour by BMI: 35 and above myBrush2 (tomato), 30 to 34 myBrush4 (orange),
                    // 25 to 29 myBrush1 (yellow), 19 to 24 myBrush0 (light green).
                    if (i >= 35)
                        rectangle.Fill = myBrush2;
                    else if (i >= 30)
                        rectangle.Fill = myBrush4;
                    else if (i >= 25)
                        rectangle.Fill = myBrush1;
                    else
                        rectangle.Fill = myBrush0;
                    canvas.Children.Add(rectangle);

                    TextBlock myText4 = new TextBlock();
                    // The label goes into canvas1 and not the clipped canvas, so it can sit right
                    // of the plot. x works out to g1.X + canvas.Width + 2 and the top to y + g1.Y
                    // - 8, which centres the text on the value.
                    myText4.Margin = new Thickness(canvas.Width - 20 + g1.X+22, y - 16 + g1.Y+8, 0, 0);
                    myText4.Width = 30;
                    myText4.TextAlignment = TextAlignment.Center;                               //中央ぞろえ
                    myText4.Foreground = Brushes.WhiteSmoke;
                    myText4.Background = myImgBrush;
                    myText4.Text = i.ToString("##0");
                    canvas1.Children.Add(myText4);
                    
                }

                {
                    // The loop above covers only whole BMI values, so the 18.5 limit is drawn on
                    // its own.
                    double ld_BMI = 18.5;
                    double value = BMIKS * ld_BMI;

                    // Unlike the loop, both ends of the range are excluded, so a value exactly at
                    // min draws nothing.
                    if (!(value <= min || value >= max))
                    {
                        // 長方形を作る
                        double y = canvas.Height - (value - n体重下端 * 0.5) * (wy / 0.5);
                        Rectangle rectangle = new Rectangle();
                        // The top margin is y, not y - wy, so this band hangs below the value.
                        // myBrush3 is yellow at the top and fades out below.
                        rectangle.Margin = new Thickness(1, y, 0, 0);
                        rectangle.Width = canvas.Width;
                        rectangle.Height = wy;

                        rectangle.Fill = myBrush3;
                        canvas.Children.Add(rectangle);

                        TextBlock myText4 = new TextBlock();
                        myText4.Margin = new Thickness(canvas.Width - 20 + g1.X + 22, y - 16 + g1.Y + 8, 0, 0);
                        myText4.Width = 30;
                        myText4.TextAlignment = TextAlignment.Center;                               //中央ぞろえ
                        myText4.Foreground = Brushes.WhiteSmoke;
                        myText4.Background = myImgBrush;
                        myText4.Text = ld_BMI.ToString("##0.0");
                        canvas1.Children.Add(myText4);
                    }
                }
			}
			catch(Exception Ex)
			{
                string m = Ex.ToString();
                if (m.Length > 1024)
                    m = m.Substring(0, 1024);
                MessageBox.Show( m , "BMIグラデーション", MessageBoxButton.OK, MessageBoxImage.Error);
			}
		}
        #region マルチ表示

        /// <summary>
        /// Draws the five-unit chart: n体重縦幅 grid steps of 5 from n体重下端 * 5, a caption, and a target
        /// band and label from the profile. It then adds day lines and either one pooled average
        /// (LineChart2 when mode is nonzero) or separate series (LineChart4 when mode is 0). Guards
        /// and error handling match Display1, but there is no step table and no BMI.
        /// </summary>
        private void Display2()
        {
            if (null == canvas1)
                return;

            if (null == mainWindow)
                return;

            double height = canvas1.ActualHeight - 10;
            double width = canvas1.ActualWidth - 70;
            if (width <= 0 || height <= 0)
                return;

            try
            {
                canvas1.Children.Clear();                                       // ピリオド作成の前に、線のCanvasコントロールに対してClearメソッドを使って、描画した線を全て消去（クリア）する。

                // グラスの条件をセットする
                Rect gRect = new Rect();                                        // Rectはコンピュータの画面で矩形を表わす構造体です、X=... とかY=...とかWidth=...とかHeight=...で矩形を記載する。
                gRect.X = 35;
                gRect.Y = 15;                                                   //上線を15
                double wx = width / n日数;                                      // wxは１日の横スケール
                gRect.Width = n日数 * wx;

                // Unlike Display1, n体重縦幅 is the step count directly, and each step stands for 5
                // units.
                double wy = (height - 20) / n体重縦幅;
                if (wy < 0)                                                     // グラス高さを0以下にしない
                    return;
                gRect.Height = n体重縦幅 * wy;

                // 領域をcanvasで作る
                Canvas canvas = new Canvas();
                canvas.Width = gRect.Width;
                canvas.Height = gRect.Height;
                canvas.Margin = new Thickness(gRect.X, gRect.Y, 0, 0);
                canvas.Clip = new RectangleGeometry(new Rect(0, 0, gRect.Width, gRect.Height));

                // 1. フレーム
                TextBlock myText2 = new TextBlock();
                myText2.Margin = new Thickness(35, gRect.Height - 28, 0, 0);
                myText2.Width = 140;
                myText2.FontSize = 32;
                myText2.TextAlignment = TextAlignment.Left;
                myText2.Foreground = Brushes.LightGray;
                myText2.Text = "脈拍数";
                canvas1.Children.Add(myText2);

                // The target comes from the profile with a default of 50. Target paints its band
                // inside the inner canvas before any data line, and TargetScale writes the number
                // into canvas1 beside the right edge.
                int tg = mainWindow.profile.ReadInt("目標値", "脈拍", "50");        // 目標ライン表示
                Target(canvas, tg, wy);
                TargetScale(canvas1, gRect, tg, wy);

                // 1u線
                Line line = new Line();
                line.X1 = gRect.Left;
                line.X2 = gRect.Right;
                line.Y1 = gRect.Y;
                line.Y2 = gRect.Y;
                line.StrokeThickness = 0.6;
                line.Stroke = new SolidColorBrush(Colors.Silver);

                // Top value of the axis, dropping by 5 per line. Example: n体重下端 10 and n体重縦幅 12
                // give lines from 110 down to 50, with the multiples of 10 drawn thicker.
                double d = (double)(n体重縦幅 + n体重下端) * 5;     // Normarizing
                for (int i = 0; i <= n体重縦幅; i++)
                {
                    line = new Line();
                    line.X1 = gRect.Left;
                    line.X2 = gRect.Right;
                    line.Y1 = i * wy + gRect.Y;
                    line.Y2 = i * wy + gRect.Y;
                    if ((d % 10.0) == 0)
                        line.StrokeThickness = 0.8;
                    else
                        line.StrokeThickness = 0.4;
                    line.Stroke = new SolidColorBrush(Colors.Silver);
                    canvas1.Children.Add(line);

                    // With fewer than 8 steps every line is labelled in size 10, but when lines
                    // are under 10 pixels apart only even values, i.e. multiples of 10, keep a
                    // label.
                    if (n体重縦幅 < 8)
                    {
                        TextBlock myText3 = new TextBlock();
                        myText3.Margin = new Thickness(0, i * wy + gRect.Y - 10, 0, 0);
                        myText3.Width = 30;
                        myText3.FontSize = 10;   //文字が大きすぎ！
                        myText3.TextAlignment = TextAlignment.Right;                        //右ぞろえ
                        myText3.Foreground = Brushes.DarkGray;
                        myText3.Text = d.ToString("##0");

                        if (wy < 10)
                        {
                            if ((d % 2.0) == 0)     // 偶数
                                canvas1.Children.Add(myText3);
                        }
                        else
                            canvas1.Children.Add(myText3);
                    }
                    else
                    {
                        // Every d here is a whole multiple of 5, so each line qualifies; below 12
                        // pixels per step only even values, i.e. multiples of 10, are labelled.
                        if ((d % 1.0) == 0)
                        {
                            TextBlock myText3 = new TextBlock();
                            myText3.Margin = new Thickness(0, i * wy + gRect.Y - 10, 0, 0);
                            myText3.Width = 30;
                            myText3.TextAlignment = TextAlignment.Right;                        //右ぞろえ
                            myText3.Foreground = Brushes.DarkGray;
                            myText3.Text = d.ToString("##0");
                            if (wy < 12)
                            {
                                if ((d % 2.0) == 0)     // 偶数
                                    canvas1.Children.Add(myText3);
                            }
                            else
                                canvas1.Children.Add(myText3);
                        }
                    }
                    d -= 5;
                }

                // 用紙線
                s横軸(gRect, wx);

                //折れ線
                if (0 != mode)
                    LineChart2(canvas, wx, wy);
                else
                    LineChart4(canvas, wx, wy);

                canvas1.Children.Add(canvas);
            }
            catch (Exception Ex)
            {
                string m = Ex.ToString();
                if (m.Length > 1024)
                    m = m.Substring(0, 1024);
                MessageBox.Show(m, "表示", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Plots one trailing average that pools the readings of each day. It always uses the third
        /// output of Get朝Data and Get夜Data, and that of Get昼Data only when mainWindow.f朝昼晩 is true.
        /// Slot, window and date rules follow LineChart, but the slot's own readings are not
        /// tested. A point appears whenever the window holds any nonzero reading, and values map to
        /// y on the five-unit scale.
        /// </summary>
        private void LineChart2(Canvas canvas, double wx, double wy)
        {
            // 朝昼晩
            // 値を表示する
            int i;
            double x, y;
            double dw = wx / 2;
            int n時, n分;
            int n朝, n昼, n夜;
            DailyClass theData;
            PointCollection pointCollection = new PointCollection();

            try
            {
                for (int k = -1; k <= n日数; k++)
                {
                    i = startRp + k;
                    if (i >= 0 && mainWindow.BloodPresserLog.logList.Count > i)  // リストの範囲チェック
                    {
                        theData = mainWindow.BloodPresserLog.logList[i];

                        if (false == theData.IsEmpty)
                        {
                            if (theData.day < s1 || theData.day > s2)
                                continue;

                            // 平均線を作る
                            double w = 0;
                            int size = 0;
                            int nn平均2 = (int)(n平均日数 * 2 + 1);
                            for (int q = 0; q < nn平均2; q++)
                            {
                                if (0 > (i - q))
                                    break;

                                theData = mainWindow.BloodPresserLog.logList[i - q];
                                // Only the third output is used; the hour and minute outputs are
                                // overwritten on each call and ignored.
                                theData.Get朝Data(out n時, out n分, out n朝);
                                if (0 != n朝)
                                {
                                    w += n朝;
                                    size++;
                                }

                                if (true == mainWindow.f朝昼晩)
                                {
                                    theData.Get昼Data(out n時, out n分, out n昼);
                                    if (0 != n昼)
                                    {
                                        w += n昼;
                                        size++;
                                    }
                                }

                                theData.Get夜Data(out n時, out n分, out n夜);
                                if (0 != n夜)
                                {
                                    w += n夜;
                                    size++;
                                }
                            }

                            // size stays 0 when no reading in the window is nonzero, and then the
                            // slot gets no point.
                            if (0 != size)
                            {
                                w /= size;
                                x = wx * k;
                                // Five-unit mapping: the baseline n体重下端 * 5 sits at the canvas
                                // bottom and each 5 units rise wy pixels. Example: baseline 50, wy
                                // 20 and an average of 72 give y = Height - 88.
                                y = canvas.Height - (w - n体重下端 * 5) * (wy / 5);

                                pointCollection.Add(new Point(x + dw, y));
                            }
                        }
                    }
                }

                // 折れ線               
                Polyline polyline = new Polyline();
                polyline.Stroke = Brushes.Navy;
                polyline.StrokeThickness = 1;
                polyline.FillRule = FillRule.EvenOdd;
                polyline.Points = pointCollection;
                canvas.Children.Add(polyline);
                foreach (Point p in pointCollection)
                {
                    Ellipse ellipse = new Ellipse();
                    ellipse.Stroke = Brushes.Black;
                    ellipse.Fill = Brushes.White;
                    // Marker sizing matches LineChart.
                    if (wx > 20)
                    {
                        ellipse.Width = 5;
                        ellipse.Height = 5;
                        ellipse.Margin = new Thickness(p.X - 2, p.Y - 2, 0, 0);
                    }
                    else if (wx > 8)
                    {
                        ellipse.Width = 4;
                        ellipse.Height = 4;
                        ellipse.Margin = new Thickness(p.X - 2, p.Y - 2, 0, 0);
                    }
                    else if (wx > 4)
                    {
                        ellipse.Width = 3;
                        ellipse.Height = 3;
                        ellipse.Margin = new Thickness(p.X - 1.5, p.Y - 1.5, 0, 0);
                    }
                    else
                    {
                        ellipse.Width = 2;
                        ellipse.Height = 2;
                        ellipse.Margin = new Thickness(p.X - 1, p.Y - 1, 0, 0);
                    }
                    canvas.Children.Add(ellipse);
                }              
            }
            catch (Exception Ex)
            {
                string m = Ex.ToString();
                if (m.Length > 1024)
                    m = m.Substring(0, 1024);
                MessageBox.Show(m, "折れ線", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Plots each reading of the day as its own trailing-average series. It has no try block of
        /// its own, so a failure goes to Display2's handler. For every slot it sums the nonzero
        /// values of Get朝Data, Get昼Data and Get夜Data separately over the same window. It then
        /// places the series side by side in the slot and draws them through LineCharSub1.
        /// </summary>
        private void LineChart4(Canvas canvas, double wx, double wy)
        {
            // 値を表示する
            int i;
            double x, y;
            DailyClass theData;
            // Two series sit at one and three quarters of the slot, three series at one, three and
            // five sixths. Example: wx 24 gives x + 6 and x + 18, or x + 4, x + 12 and x + 20.
            double dw = wx / 4;        // 微調整
            double dw2 = wx / 6;        // 微調整
            int n時, n分;
            int n夜;

            PointCollection pointSet0 = new PointCollection();
            PointCollection pointSetw = new PointCollection();
            PointCollection pointSeth = new PointCollection();

            for (int k = -1; k <= n日数; k++)
            {
                i = startRp + k;

                if (i >= 0 && mainWindow.BloodPresserLog.logList.Count > i)  // リストの範囲チェック
                {
                    theData = mainWindow.BloodPresserLog.logList[i];

                    if (false == theData.IsEmpty)
                    {
                        if (theData.day < s1 || theData.day > s2)
                            continue;

                        // 平均線を作る
                        int size0 = 0;
                        int sizew = 0;
                        int sizeh = 0;
                        double w0 = 0;
                        double ww = 0;
                        double wh = 0;

                        int nn平均2 = (int)(n平均日数 * 2 + 1);

                        for (int q = 0; q < nn平均2; q++)
                        {
                            if (0 > (i - q))
                                break;

                            theData = mainWindow.BloodPresserLog.logList[i - q];
                            // n夜 receives each of the three readings in turn; the accumulator it
                            // is added to decides the series.
                            theData.Get朝Data(out n時, out n分, out n夜);
                            if (0 != n夜)
                            {
                                w0 += n夜;
                                size0++;
                            }
                            theData.Get昼Data(out n時, out n分, out n夜);
                            if (0 != n夜)
                            {
                                ww += n夜;
                                sizew++;
                            }
                            theData.Get夜Data(out n時, out n分, out n夜);
                            if (0 != n夜)
                            {
                                wh += n夜;
                                sizeh++;
                            }
                        }

                        // When f朝昼晩 is false the midday sums are built but get no points.
                        if (false == mainWindow.f朝昼晩)
                        {
                            x = wx * k;
                            if (0 < size0)      // 1番目 朝
                            {
                                w0 /= size0;
                                y = canvas.Height - ((w0 - n体重下端 * 5) * (wy / 5));
                                pointSet0.Add(new Point(x + dw, y));
                            }
                            if (0 < sizeh)      // 2番目 晩
                            {
                                wh /= sizeh;
                                y = canvas.Height - (wh - n体重下端 * 5) * (wy / 5);
                                pointSeth.Add(new Point(x + dw * 3, y));
                            }
                        }
                        else
                        {
                            x = wx * k;
                            if (0 < size0)      // 1番目 朝
                            {
                                w0 /= size0;
                                y = canvas.Height - ((w0 - n体重下端 * 5) * (wy / 5));
                                pointSet0.Add(new Point(x + dw2, y));
                            }
                            if (0 < sizew)      // 2番目 昼
                            {
                                ww /= sizew;
                                y = canvas.Height - (ww - n体重下端 * 5) * (wy / 5);
                                pointSetw.Add(new Point(x + dw2 * 3, y));
                            }
                            if (0 < sizeh)      // 3番目 晩
                            {
                                wh /= sizeh;
                                y = canvas.Height - (wh - n体重下端 * 5) * (wy / 5);
                                pointSeth.Add(new Point(x + dw2 * 5, y));
                            }
                        }
                    }
                }
            }
            
            // From 400 days up only lines are drawn (type 0). Below that each series gets a
            // marker: red circles, then blue filled squares with two series, or green filled
            // squares and blue open squares with three.
            if (false == mainWindow.f朝昼晩)
            {
                if (n日数 < 400 )
                {
                    LineCharSub1(1, pointSet0, Brushes.Red, canvas, wx);          // 朝 丸
                    LineCharSub1(2, pointSeth, Brushes.Blue, canvas, wx);         // 晩 塗り四角
                }
                else
                {
                    LineCharSub1(0, pointSet0, Brushes.Red, canvas, wx);          // 線のみ
                    LineCharSub1(0, pointSeth, Brushes.Blue, canvas, wx);         // 線のみ
                }

            }
            else
            {
                if (n日数 < 400)
                {
                    LineCharSub1(1, pointSet0, Brushes.Red, canvas, wx);          // 朝 丸
                    LineCharSub1(2, pointSetw, Brushes.Green, canvas, wx);        // 昼 塗り四角
                    LineCharSub1(3, pointSeth, Brushes.Blue, canvas, wx);         // 晩 四角
                }
                else
                {
                    LineCharSub1(0, pointSet0, Brushes.Red, canvas, wx);          // 線のみ
                    LineCharSub1(0, pointSetw, Brushes.Green, canvas, wx);        // 線のみ
                    LineCharSub1(0, pointSeth, Brushes.Blue, canvas, wx);         // 線のみ
                }
            }
        }
        #endregion

        #region 保存された人表示

        /// <summary>
        /// Same layout as Display1, including the step table and the BMI bands. The caption is the
        /// profile entry under "サブ" / "名前" with default "その他", and the data comes from LineChart12
        /// when mode is nonzero or LineChart14 when mode is 0.
        /// </summary>
        public void Display3()
        {
            if (null == canvas1)
                return;

            if (null == mainWindow)
                return;

            double height = canvas1.ActualHeight - 10;
            double width = canvas1.ActualWidth - 70;
            if (width <= 0 || height <= 0)
                return;

            try
            {
                canvas1.Children.Clear();                                       // ピリオド作成の前に、線のCanvasコントロールに対してClearメソッドを使って、描画した線を全て消去（クリア）する。
                int nScale = 1;

                // 目盛りの間隔を作る
                nScale = n体重縦幅;
                if (n体重縦幅 == 1) nScale = 1;
                if (n体重縦幅 == 2) nScale = 2;
                if (n体重縦幅 == 3) nScale = 3;
                if (n体重縦幅 == 4) nScale = 4;
                if (n体重縦幅 == 5) nScale = 5;
                if (n体重縦幅 == 6) nScale = 8;
                if (n体重縦幅 == 7) nScale = 10;
                if (n体重縦幅 == 8) nScale = 14;
                if (n体重縦幅 == 9) nScale = 16;
                if (n体重縦幅 == 10) nScale = 18;
                if (n体重縦幅 == 11) nScale = 20;
                if (n体重縦幅 == 12) nScale = 25;
                if (n体重縦幅 == 13) nScale = 30;
                if (n体重縦幅 == 14) nScale = 35;
                if (n体重縦幅 == 15) nScale = 40;

                // グラスの条件をセットする
                Rect gRect = new Rect();                                        // Rectはコンピュータの画面で矩形を表わす構造体です、X=... とかY=...とかWidth=...とかHeight=...で矩形を記載する。
                gRect.X = 35;
                gRect.Y = 15;                                                   //上線を15
                double wx = width / n日数;                                      // wxは１日の横スケール
                gRect.Width = n日数 * wx;

                double wy = (height - 20) / nScale;                             // wyは目盛り1つの縦スケール

                if (wy < 0)                                                     // グラス高さを0以下にしない
                    return;

                gRect.Height = nScale * wy;

                // BMI Chart
                if (true == BMI表示)
                {
                    TextBlock myText = new TextBlock();
                    myText.Margin = new Thickness(width + 38, 0, 0, 0);
                    myText.Foreground = Brushes.DarkGray;
                    myText.Text = "BMI";
                    canvas1.Children.Add(myText);
                    BMIChart(gRect, (n体重下端) * 0.5, (n体重下端 + nScale) * 0.5, wy, canvas1);
                }

                // 領域をcanvasで作る
                Canvas canvas = new Canvas();
                canvas.Width = gRect.Width;
                canvas.Height = gRect.Height;
                canvas.Margin = new Thickness(gRect.X, gRect.Y, 0, 0);
                canvas.Clip = new RectangleGeometry(new Rect(0, 0, gRect.Width, gRect.Height));


                // 体重
                String s;
                double d;

                // 1. フレーム
                TextBlock myText2 = new TextBlock();
                myText2.Margin = new Thickness(35, gRect.Height - 28, 0, 0);
                myText2.Width = 140;
                myText2.FontSize = 32;
                myText2.TextAlignment = TextAlignment.Left;
                myText2.Foreground = Brushes.LightGray;

                // Read on every redraw, so a changed profile entry shows on the next Display.
                s = mainWindow.profile.ReadString("サブ", "名前", "その他");

                myText2.Text = s;

                canvas1.Children.Add(myText2);

                // 1u線
                Line line = new Line();
                line.X1 = gRect.Left;
                line.X2 = gRect.Right;
                line.Y1 = gRect.Y;
                line.Y2 = gRect.Y;
                line.StrokeThickness = 0.6;
                line.Stroke = new SolidColorBrush(Colors.Silver);

                d = (double)(nScale + n体重下端) * 0.5;
                for (int i = 0; i <= nScale; i++)
                {
                    line = new Line();
                    line.X1 = gRect.Left;
                    line.X2 = gRect.Right;
                    line.Y1 = i * wy + gRect.Y;
                    line.Y2 = i * wy + gRect.Y;
                    if ((d % 1.0) == 0)
                        line.StrokeThickness = 0.8;
                    else
                        line.StrokeThickness = 0.4;
                    line.Stroke = new SolidColorBrush(Colors.Silver);
                    canvas1.Children.Add(line);

                    if (nScale < 8)
                    {
                        TextBlock myText3 = new TextBlock();
                        myText3.Margin = new Thickness(0, i * wy + gRect.Y - 10, 0, 0);
                        myText3.Width = 30;
                        myText3.FontSize = 10;   //文字が大きすぎ！
                        myText3.TextAlignment = TextAlignment.Right;                        //右ぞろえ
                        myText3.Foreground = Brushes.DarkGray;
                        myText3.Text = d.ToString("##0.0");

                        canvas1.Children.Add(myText3);

                    }
                    else if (nScale < 20)
                    {
                        if ((d % 1.0) == 0)
                        {
                            TextBlock myText3 = new TextBlock();
                            myText3.Margin = new Thickness(0, i * wy + gRect.Y - 10, 0, 0);
                            myText3.Width = 30;
                            myText3.TextAlignment = TextAlignment.Right;                        //右ぞろえ
                            myText3.Foreground = Brushes.DarkGray;
                            myText3.Text = d.ToString("##0");
                            canvas1.Children.Add(myText3);
                        }
                    }
                    else
                    {
                        if ((d % 2.0) == 0)
                        {
                            TextBlock myText3 = new TextBlock();
                            myText3.Margin = new Thickness(0, i * wy + gRect.Y - 10, 0, 0);
                            myText3.Width = 30;
                            myText3.TextAlignment = TextAlignment.Right;                        //右ぞろえ
                            myText3.Foreground = Brushes.DarkGray;
                            myText3.Text = d.ToString("##0");
                            canvas1.Children.Add(myText3);
                        }
                    }

                    d -= 0.5;
                }

                // 用紙線
                s横軸(gRect, wx);

                //折れ線
                if (0 != mode)
                    LineChart12(canvas, wx, wy);
                else
                    LineChart14(canvas, wx, wy);

                // Added last, above the grid, day lines and BMI bands.
                canvas1.Children.Add(canvas);
            }
            catch (Exception Ex)
            {
                string m = Ex.ToString();
                if (m.Length > 1024)
                    m = m.Substring(0, 1024);
                MessageBox.Show(m, "表示", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Plots one trailing average that pools weigth with the aux fields, as set by n回数: 0 uses
        /// weigth alone, 1 adds aux2, and 2 adds aux1 and aux2. Slot, window, date and mapping
        /// rules are those of LineChart on the 0.5-unit scale, except that the slot's own weigth
        /// may be 0.
        /// </summary>
        private void LineChart12(Canvas canvas, double wx, double wy)
        {
            // 値を表示する
            int i;
            double dw = wx / 2;
            double value;
            double x, y;
            DailyClass theData;

            PointCollection pointCollection = new PointCollection();

            // Read on every draw; the default "0" gives weigth alone.
            int n回数 = mainWindow.profile.ReadInt("サブ", "計測回数", "0");
            // The remainder keeps a nonnegative setting in 0 to 2, so 4 becomes 1. A negative
            // setting stays negative, matches neither 1 nor 2 below, and so uses weigth alone.
            n回数 = n回数 % 3;

            try
            {
                for (int k = -1; k <= n日数; k++)
                {
                    i = startRp + k;
                    if (i >= 0 && mainWindow.BloodPresserLog.logList.Count > i)  // リストの範囲チェック
                    {
                        theData = mainWindow.BloodPresserLog.logList[i];

                        if (false == theData.IsEmpty)
                        {
                            if (theData.day < s1 || theData.day > s2)
                                continue;

                            // 平均線を作る
                            double w = 0;
                            int size = 0;

                            int nn平均2 = (int)(n平均日数 * 2 + 1);
                            for (int q = 0; q < nn平均2; q++)
                            {
                                if (0 > (i - q))
                                    break;

                                theData = mainWindow.BloodPresserLog.logList[i - q];
                                // The slot's own weigth may be 0; its point still appears if any
                                // other value in the window is nonzero.
                                value = theData.weigth;
                                if (0 != value)
                                {
                                    w += value;
                                    size++;
                                }

                                if (1 == n回数)
                                {
                                    // TryParse sets value to 0 when aux2 is not a number, so such
                                    // entries fall to the zero check like missing ones.
                                    double.TryParse(theData.aux2, out value);
                                    if (0 != value)
                                    {
                                        w += value;
                                        size++;
                                    }
                                }
                                else if (2 == n回数)
                                {
                                    double.TryParse(theData.aux1, out value);
                                    if (0 != value)
                                    {
                                        w += value;
                                        size++;
                                    }
                                    double.TryParse(theData.aux2, out value);
                                    if (0 != value)
                                    {
                                        w += value;
                                        size++;
                                    }
                                }
                             }
                            if (0 != size)
                            {
                                w /= size;
                                x = wx * k;
                                y = canvas.Height - (w - n体重下端 * 0.5) * (wy / 0.5);

                                pointCollection.Add(new Point(x + dw, y));
                            }
                        }
                    }
                }

                // 折れ線
                Polyline polyline = new Polyline();
                polyline.Stroke = Brushes.Navy;
                polyline.StrokeThickness = 1;
                polyline.FillRule = FillRule.EvenOdd;
                polyline.Points = pointCollection;
                canvas.Children.Add(polyline);
                foreach (Point p in pointCollection)
                {
                    Ellipse ellipse = new Ellipse();
                    ellipse.Stroke = Brushes.Black;
                    ellipse.Fill = Brushes.White;
                    if (wx > 20)
                    {
                        ellipse.Width = 5;
                        ellipse.Height = 5;
                        ellipse.Margin = new Thickness(p.X - 2, p.Y - 2, 0, 0);
                    }
                    else if (wx > 8)
                    {
                        ellipse.Width = 4;
                        ellipse.Height = 4;
                        ellipse.Margin = new Thickness(p.X - 2, p.Y - 2, 0, 0);
                    }
                    else if (wx > 4)
                    {
                        ellipse.Width = 3;
                        ellipse.Height = 3;
                        ellipse.Margin = new Thickness(p.X - 1.5, p.Y - 1.5, 0, 0);
                    }
                    else
                    {
                        ellipse.Width = 2;
                        ellipse.Height = 2;
                        ellipse.Margin = new Thickness(p.X - 1, p.Y - 1, 0, 0);
                    }
                           canvas.Children.Add(ellipse);
                }
            }
            catch (Exception Ex)
            {
                string m = Ex.ToString();
                if (m.Length > 1024)
                    m = m.Substring(0, 1024);
                MessageBox.Show(m, "折れ線", MessageBoxButton.OK, MessageBoxImage.Error);
            }

        }
        /// <summary>
        /// Plots weigth, aux1 and aux2 as separate trailing-average series on the 0.5-unit scale.
        /// It has no try block of its own, so failures reach Display3's handler. All three sums are
        /// built for every window, and n回数 then decides which series get points and are drawn.
        /// </summary>
        private void LineChart14(Canvas canvas, double wx, double wy)
        {
            // 値を表示する
            int i;
            double value;
            double x, y;
            DailyClass theData;

            int n回数 = mainWindow.profile.ReadInt("サブ", "計測回数", "0");
            // With a negative setting the remainder is negative, so the final else branches place
            // and draw all three series.
            n回数 = n回数 % 3;

            double dw1 = wx / 4;        // 微調整
            double dw2 = wx / 6;        // 微調整

            PointCollection pointSet1 = new PointCollection();
            PointCollection pointSet2 = new PointCollection();
            PointCollection pointSet3 = new PointCollection();

            for (int k = -1; k <= n日数; k++)
            {
                i = startRp + k;

                if (i >= 0 && mainWindow.BloodPresserLog.logList.Count > i)  // リストの範囲チェック
                {
                    theData = mainWindow.BloodPresserLog.logList[i];

                    if (false == theData.IsEmpty)
                    {
                        if (theData.day < s1 || theData.day > s2)
                            continue;

                        // 平均線を作る
                        int size1 = 0;
                        int size2 = 0;
                        int size3 = 0;

                        double ww1 = 0;
                        double ww2 = 0;
                        double ww3 = 0;

                        int nn平均2 = (int)(n平均日数 * 2 + 1);
                        for (int q = 0; q < nn平均2; q++)
                        {
                            if (0 > (i - q))
                                break;

                            theData = mainWindow.BloodPresserLog.logList[i - q];
                            // The three sums share one window, so each series averages the same
                            // records but counts only its own nonzero values.
                            value = theData.weigth;
                            if (0 != value)
                            {
                                ww1 += value;
                                size1++;
                            }
                            double.TryParse(theData.aux1, out value);
                            if (0 != value)
                            {
                                ww2 += value;
                                size2++;
                            }
                            double.TryParse(theData.aux2, out value);
                            if (0 != value)
                            {
                                ww3 += value;
                                size3++;
                            }
                        }

                        x = wx * k;

                        // One series sits in the slot centre (3/6 of wx). Two series, weigth and
                        // aux2, sit at 1/4 and 3/4, leaving aux1 out. Three series sit at 1/6, 3/6
                        // and 5/6.
                        if (0 == n回数)
                        {
                            if (0 < size1)      // 1番目
                            {
                                y = canvas.Height - (ww1 / size1 - n体重下端 * 0.5) * (wy / 0.5);
                                pointSet1.Add(new Point(x + dw2 * 3, y));
                            }
                        }
                        else if (1 == n回数)
                        {
                            if (0 < size1)      // 1番目
                            {
                                y = canvas.Height - (ww1 / size1 - n体重下端 * 0.5) * (wy / 0.5);
                                pointSet1.Add(new Point(x + dw1, y));
                            }
                            if (0 < size3)      // 3番目
                            {
                                y = canvas.Height - (ww3 / size3 - n体重下端 * 0.5) * (wy / 0.5);
                                pointSet3.Add(new Point(x + dw1 * 3, y));
                            }
                        }
                        else
                        {
                            if (0 < size1)      // 1番目
                            {
                                y = canvas.Height - (ww1 / size1 - n体重下端 * 0.5) * (wy / 0.5);
                                pointSet1.Add(new Point(x + dw2, y));
                            }
                            if (0 < size2)      // 2番目
                            {
                                y = canvas.Height - (ww2 / size2 - n体重下端 * 0.5) * (wy / 0.5);
                                pointSet2.Add(new Point(x + dw2 * 3, y));
                            }
                            if (0 < size3)      // 3番目
                            {
                                y = canvas.Height - (ww3 / size3 - n体重下端 * 0.5) * (wy / 0.5);
                                pointSet3.Add(new Point(x + dw2 * 5, y));
                            }
                        }
                    }
                }
            }

            // Marker styles: one series gets Indigo circles. Two series get red circles and blue
            // filled squares. Three series get red circles, green filled squares and blue open
            // squares. Unlike LineChart4 there is no line-only mode for long ranges.
            if (0 == n回数)
            {
                LineCharSub1(1, pointSet1, Brushes.Indigo, canvas, wx);      // 丸
            }
            else if (1 == n回数)
            {
                LineCharSub1(1, pointSet1, Brushes.Red, canvas, wx);      // 丸
                LineCharSub1(2, pointSet3, Brushes.Blue, canvas, wx);      // 塗り四角
            }
            else
            {
                LineCharSub1(1, pointSet1, Brushes.Red, canvas, wx);          // 丸
                LineCharSub1(2, pointSet2, Brushes.Green, canvas, wx);        // 塗り四角
                LineCharSub1(3, pointSet3, Brushes.Blue, canvas, wx);         // 四角
            }
        }
        #endregion

        /// <summary>
        /// Draws one series in the given colour. Type 0 draws the line only, 1 to 3 the line plus
        /// markers (1 white-filled circles, 2 filled squares, 3 white-filled squares), and 11 to 13
        /// the same markers without the line. Other types up to 10 draw just the line, and types
        /// above 13 draw nothing.
        /// </summary>
        private void LineCharSub1(int type, PointCollection pointCollection, Brush color, Canvas canvas, double wx)
        {
            // 折れ線
            if (type <= 10)
            {
                Polyline polyline = new Polyline();
                polyline.Stroke = color;
                polyline.StrokeThickness = 1;
                polyline.FillRule = FillRule.EvenOdd;
                polyline.Points = pointCollection;
                canvas.Children.Add(polyline);
            }

            if (type == 0)      // 折れ線のみ
                return;

            foreach (Point p in pointCollection)
            {
                // The three type tests are separate ifs, but at most one can match a given type.
                if (type == 1 || type == 11)    // 丸
                {
                    Ellipse ellipse = new Ellipse();
                    ellipse.Stroke = color;
                    ellipse.Fill = Brushes.White;
                    // Marker sizes here use different thresholds from the LineChart methods: 5
                    // pixels over 20 pixels per slot, 4 over 5, otherwise 2.5.
                    if (wx > 20)
                    {
                        ellipse.Width = 5;
                        ellipse.Height = 5;
                        ellipse.Margin = new Thickness(p.X - 2, p.Y - 2, 0, 0);
                    }
                    else if (wx > 5)
                    {
                        ellipse.Width = 4;
                        ellipse.Height = 4;
                        ellipse.Margin = new Thickness(p.X - 1.5, p.Y - 1.5, 0, 0);
                    }
                    else
                    {
                        ellipse.Width = 2.5;
                        ellipse.Height = 2.5;
                        ellipse.Margin = new Thickness(p.X - 1, p.Y - 1, 0, 0);
                    }
                    canvas.Children.Add(ellipse);
                }
                if (type == 2 || type == 12)        // 塗り四角
                {
                    Rectangle r = new Rectangle();
                    r.Stroke = color;
                    r.Fill = color;
                    if (wx > 20)
                    {
                        r.Width = 5;
                        r.Height = 5;
                        r.Margin = new Thickness(p.X - 2, p.Y - 2, 0, 0);
                    }
                    else if (wx > 5)
                    {
                        r.Width = 4;
                        r.Height = 4;
                        r.Margin = new Thickness(p.X - 1.5, p.Y - 1.5, 0, 0);
                    }
                    else
                    {
                        r.Width = 2.5;
                        r.Height = 2.5;
                        r.Margin = new Thickness(p.X - 1, p.Y - 1, 0, 0);
                    }
                    canvas.Children.Add(r);
                }
                if (type == 3 || type == 13)      // 四角
                {
                    Rectangle r = new Rectangle();
                    r.Stroke = color;
                    r.Fill = Brushes.White;
                    if (wx > 20)
                    {
                        r.Width = 5;
                        r.Height = 5;
                        r.Margin = new Thickness(p.X - 2, p.Y - 2, 0, 0);
                    }
                    else if (wx > 5)
                    {
                        r.Width = 4;
                        r.Height = 4;
                        r.Margin = new Thickness(p.X - 1.5, p.Y - 1.5, 0, 0);
                    }
                    else
                    {
                        r.Width = 2.5;
                        r.Height = 2.5;
                        r.Margin = new Thickness(p.X - 1, p.Y - 1, 0, 0);
                    }
                    canvas.Children.Add(r);
                }
           }
        }

        /// <summary>
        /// Paints the target band in the inner canvas, from the target value down one step (5
        /// units). Nothing is drawn when tg is at or below the axis bottom n体重下端 * 5 or above the
        /// top. Example: n体重下端 10, tg 70 and wy 20 give x = 80, so the band spans Height - 80 to
        /// Height - 60.
        /// </summary>
        void Target(Canvas canvas, int tg, double wy)
        {
             if (tg <= n体重下端 * 5 || tg > (n体重下端 + n体重縦幅) * 5 )
                return;
            // 目標帯を作る
            double x = (tg - n体重下端 * 5) * (wy / 5);
            Rectangle rectangle = new Rectangle();
            rectangle.Margin = new Thickness(0, canvas.Height - x, 0, 0);
            rectangle.Width = canvas.Width;
            rectangle.Height = wy;

            rectangle.Fill = myBrush5;
            canvas.Children.Add(rectangle);
        }
        /// <summary>
        /// Writes the target number just right of the plot in canvas1. Its lower test uses &lt;
        /// instead of &lt;=, so a target exactly at the axis bottom gets a label but no band from
        /// Target. The extra 8 in x raises the text so it is centred on the target line.
        /// </summary>
        void TargetScale(Canvas canvas, Rect rg, int tg, double wy)
        {
            if (tg < n体重下端 * 5 || tg > (n体重下端 + n体重縦幅) * 5)
                return;

            TextBlock myText4 = new TextBlock();
            double x = (tg - n体重下端 * 5) * (wy / 5) + 8;
            myText4.Margin = new Thickness(rg.Right + 2, rg.Bottom - x, 0, 0);
            myText4.Width = 30;
            myText4.TextAlignment = TextAlignment.Center;                               //中央ぞろえ
            myText4.Foreground = Brushes.WhiteSmoke;
            myText4.Background = myImgBrush2;
            myText4.Text = tg.ToString("##0");
            canvas.Children.Add(myText4);

        }
    }


}
