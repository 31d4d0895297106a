/*
 * Draws one chart of how often each pair of 最高血圧 (vertical axis) and 最低血圧 (horizontal axis)
 * readings occurred, for the time of day chosen by time. ReCal fills array with counts taken from
 * mainWindow.BloodPresserLog over n日数 + 1 consecutive entries starting at startRp, and tallies
 * total and the readings within the target values. Display then uses the view window fields, all
 * in 5-unit bands, to draw gridlines, axis labels, shaded cells, threshold lines and the target
 * percentage. The owner sets the public fields and calls ReCal before Display; Display alone is
 * enough when only the window changes.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Heart2 {
    public partial class Tab7_1a : UserControl {
        public MainWindow mainWindow;
        public int n日数;
        public int n血圧縦幅1;
        public int n下端1;
        public int n血圧横幅2;
        public int n下端2;
        public int avgFlag;
        /// <summary>
        /// startRp is the first log index read. total counts the readings accepted by cal, and
        /// target counts those at or below both target values.
        /// </summary>
        public int startRp , endRp , total , target;
        int targetHi , targetLow;
        /// <summary>
        /// Selects the readings and the label: 0 uses the 朝 readings, 1 the 昼 readings, and any
        /// other value the 夜 readings.
        /// </summary>
        public int time { get; set; }

        /// <summary>
        /// Counts indexed as [最高, 最低] in whole units. Valid readings run from 1 to 249, so index
        /// 249 is the highest one used.
        /// </summary>
        public short[ , ] array = new short[250 , 250];

        public Tab7_1a() {
            InitializeComponent();
        }

        /// <summary>
        /// Label text and colour follow time; values other than 0, 1 and 2 leave the label
        /// unchanged.
        /// </summary>
        private void UserControl_Loaded(object sender , RoutedEventArgs e) {
            if (time == 0) {
                tim.Text = "朝";
            }
            if (time == 1) {
                tim.Text = "昼";
            }
            if (time == 2) {
                tim.Text = "夜";
            }
            if (time == 0) {
                tim.Foreground = Brushes.DeepPink;
            }
            if (time == 1) {
                tim.Foreground = Brushes.LightSeaGreen;
            }
            if (time == 2) {
                tim.Foreground = Brushes.MediumBlue;
            }
        }

        /// <summary>
        /// Redraws on resize once the owner has assigned mainWindow.
        /// </summary>
        private void canvas1_SizeChanged(object sender , SizeChangedEventArgs e) {
            if (canvas1 == null) {
                return;
            }
            if (mainWindow == null) {
                return;
            }

            Display();
        }

        public void Display() {
            if (canvas1 == null) {
                return;
            }
            if (mainWindow == null) {
                return;
            }

            // A zero height or width would divide by zero further down, so nothing is drawn until
            // the window is set.
            if (n血圧縦幅1 == 0) {
                return;
            }
            if (n血圧横幅2 == 0) {
                return;
            }

            double h;
            double w;
            // 70 and 65 pixels are reserved for the labels and margins around the plot, whose
            // top-left corner is (50, 20). For a 400-pixel-high canvas h is 330, and with 16 bands
            // each band wy is (330 - 10) / 16 = 20 pixels.
            h = canvas1.ActualHeight - 70;
            w = canvas1.ActualWidth - 65;
            if (w <= 0 || h <= 0) {
                return;
            }

            // Every Display call rebuilds the canvas from scratch.
            canvas1.Children.Clear();
            Rect g1 = new Rect();
            g1.X = 50;
            g1.Y = 20;
            double wy = (h - 10) / n血圧縦幅1;
            if (wy < 0) {
                return;
            }

            g1.Height = n血圧縦幅1 * wy;
            double wx = w / n血圧横幅2;
            if (wx < 0) {
                return;
            }

            g1.Width = n血圧横幅2 * wx;
            TextBlock tx;
            tx = new TextBlock();
            int se;
            // Horizontal lines run from top to bottom, so their values start at the window top and
            // fall by 5. Height 16 and bottom 15 give lines from 155 down to 75, drawn thicker and
            // labelled only at multiples of 10.
            se = (n血圧縦幅1 + n下端1) * 5;
            for (int ii = 0 ; ii <= n血圧縦幅1 ; ii++) {
                Line line1;
                line1 = new Line();
                line1.X1 = g1.Left;
                line1.X2 = g1.Right;
                line1.Y1 = ii * wy + g1.Y;
                line1.Y2 = ii * wy + g1.Y;
                if (se % 10 == 0) {
                    line1.StrokeThickness = 0.8;
                } else {
                    line1.StrokeThickness = 0.4;
                }
                line1.Stroke = new SolidColorBrush(Colors.Silver);
                canvas1.Children.Add(line1);

                if (se % 10 == 0) {
                    tx = new TextBlock();
                    tx.Margin = new Thickness(15 , ii * wy + g1.Y - 8 , 0 , 0);
                    tx.Width = 30;
                    tx.TextAlignment = TextAlignment.Right;
                    tx.Foreground = Brushes.Black;
                    tx.Text = se.ToString("##0");
                    canvas1.Children.Add(tx);
                }
                se -= 5;
            }

            // Vertical lines start at the window's left value and rise by 5 to the right, with
            // their labels rotated 90 degrees beneath the plot.
            se = n下端2 * 5;
            for (int ii = 0 ; ii <= n血圧横幅2 ; ii++) {
                Line line1;
                line1 = new Line();
                line1.X1 = ii * wx + g1.X;
                line1.X2 = ii * wx + g1.X;
                line1.Y1 = g1.Top;
                line1.Y2 = g1.Bottom;
                if (se % 10 == 0) {
                    line1.StrokeThickness = 0.8;
                } else {
                    line1.StrokeThickness = 0.4;
                }
                line1.Stroke = new SolidColorBrush(Colors.Silver);
                canvas1.Children.Add(line1);
                if (se % 10 == 0) {
                    tx = new TextBlock();
                    tx.Margin = new Thickness(ii * wx + g1.X - 8 , g1.Bottom + 5 , 0 , 0);
                    tx.Width = 30;
                    tx.TextAlignment = TextAlignment.Left;
                    tx.Foreground = Brushes.Black;
                    tx.Text = se.ToString();
                    RotateTransform rotateTransform1 = new RotateTransform();
                    rotateTransform1.CenterX = 0;
                    rotateTransform1.CenterY = 0;
                    rotateTransform1.Angle = 90;
                    tx.LayoutTransform = rotateTransform1;
                    canvas1.Children.Add(tx);
                }
                se += 5;
            }

            double w1 , w2;
            // w1 and w2 are pixels per single unit on each axis, which is one fifth of a band.
            w1 = w / ( n血圧横幅2 * 5 );
            w2 = ( h - 10 ) / ( n血圧縦幅1 * 5 );
            int se1 = 0;
            // Cells cover 2 by 2 units and start on even values. An odd band bottom such as 15
            // (value 75) starts the loop at offset 1, so the cells begin at 76.
            if (n下端1 % 2 == 1) {
                se1 = 1;
            }
            int se2 = 0;
            if (n下端2 % 2 == 1) {
                se2 = 1;
            }

            for (int ii = se1 ; ii < n血圧縦幅1 * 5 ; ii += 2) {
                for (int jj = se2 ; jj < n血圧横幅2 * 5 ; jj += 2) {
                    int wk1;
                    wk1 = ii + n下端1 * 5;
                    // The limit of 249 keeps wk1 + 1 and wk2 + 1 inside the 250-wide array.
                    if (wk1 < 249 && wk1 >= 0) {
                        int wk2;
                        wk2 = jj + n下端2 * 5;
                        if (wk2 < 249 && wk2 >= 0) {
                            int wk3;
                            // Sum of the four counts in the cell. More readings give a darker
                            // blue, 5 or more give solid blue, and empty cells are not drawn.
                            wk3 = array[wk1 , wk2] + array[wk1 , wk2 + 1] + array[wk1 + 1 , wk2] + array[wk1 + 1 , wk2 + 1];
                            if (wk3 != 0) {
                                Rectangle rec;
                                rec = new Rectangle();
                                rec.Stroke = Brushes.Gray;
                                rec.StrokeThickness = 0.5;

                                if (wk3 == 1) {
                                    rec.Fill = new SolidColorBrush(Color.FromArgb(255 , 224 , 224 , 225));
                                }
                                if (wk3 == 2) {
                                    rec.Fill = new SolidColorBrush(Color.FromArgb(255 , 192 , 192 , 225));
                                }
                                if (wk3 == 3) {
                                    rec.Fill = new SolidColorBrush(Color.FromArgb(255 , 160 , 160 , 225));
                                }
                                if (wk3 == 4) {
                                    rec.Fill = new SolidColorBrush(Color.FromArgb(255 , 96 , 96 , 225));
                                }
                                if (wk3 >= 5) {
                                    rec.Fill = new SolidColorBrush(Color.FromArgb(255 , 0 , 0 , 240));
                                }

                                rec.Height = w2 * 2;
                                rec.Width = w1 * 2;
                                // y is flipped so that higher 最高血圧 sits higher. The -2 places the
                                // cell's 2-unit height above its starting value, so the cell for
                                // ii = 0 has its bottom on the plot's bottom edge.
                                rec.Margin = new Thickness(jj * w1 + g1.X , ( n血圧縦幅1 * 5 - ii - 2 ) * w2 + g1.Y , 0 , 0);
                                canvas1.Children.Add(rec);
                            }
                        }
                    }
                }
            }

            // Only the left and bottom borders are drawn, serving as axes.
            Border border1 = new Border();
            border1.Height = g1.Height;
            border1.Width = g1.Width;
            border1.BorderBrush = Brushes.Black;
            border1.BorderThickness = new Thickness(1 , 0 , 0 , 1);
            border1.Margin = new Thickness(g1.X , g1.Y , 0 , 0);
            canvas1.Children.Add(border1);

            // The target corner defaults to 130/80, followed by fixed red reference corners at
            // 160/100 and 180/110.
            targetHi = mainWindow.profile.ReadInt("目標値" , "最高" , "130");
            targetLow = mainWindow.profile.ReadInt("目標値" , "最低" , "80");
            mLine(targetHi , targetLow , wx , wy , g1 , Brushes.ForestGreen);
            mLine(160 , 100 , wx , wy , g1 , Brushes.Red);
            mLine(180 , 110 , wx , wy , g1 , Brushes.Red);

            string wk = "";
            // Integer percentage of accepted readings at or below target; left blank when no
            // readings were counted.
            if (total > 0) {
                wk = string.Format("目標値 {0}%" , target * 100 / total);
            }
            tr.Text = wk;
        }

        /// <summary>
        /// Draws the corner of a threshold: a horizontal line at 最高 value yy from the left edge to
        /// 最低 value xx, and a vertical line at xx from that height down to the bottom. Nothing is
        /// drawn if either value is at or below the window bottom.
        /// </summary>
        void mLine(int yy , int xx , double wx , double wy , Rect g1, Brush br) {
            if (n下端1 * 5 >= yy) {
                return;
            }
            if (n下端2 * 5 >= xx) {
                return;
            }

            double wk3;
            // If yy is above the window top, no horizontal line is drawn and the vertical line
            // starts at the top of the plot.
            wk3 = g1.Top;

            if (( n下端1 + n血圧縦幅1 ) * 5 > yy) {
                Line line1;
                line1 = new Line();
                line1.X1 = g1.Left;
                // An xx beyond the right edge extends the horizontal line to the right border, and
                // line2 is then skipped.
                if (( n下端2 + n血圧横幅2 ) * 5 < xx) {
                    line1.X2 = g1.Right;
                } else {
                    double wk1;
                    double wk2;
                    wk1 = xx - n下端2 * 5;
                    wk2 = wk1 * wx / 5 + g1.X;
                    line1.X2 = wk2;
                }
                // A value converts to pixels as (value - bottom*5) * band/5. With yy 130, bottom
                // 15 and wy 20, the line sits 55 * 4 = 220 pixels above the bottom.
                wk3 = yy - n下端1 * 5;
                line1.Y1 = g1.Bottom - wk3 * ( wy / 5 );
                line1.Y2 = g1.Bottom - wk3 * ( wy / 5 );
                line1.Stroke = br;
                canvas1.Children.Add(line1);
                wk3 = g1.Bottom - wk3 * ( wy / 5 );
            }

            if (( n下端2 + n血圧横幅2 ) * 5 > xx) {
                Line line2;
                line2 = new Line();
                double wk=xx - n下端2 * 5;
                line2.X1 =  wk* wx / 5 + g1.X;
                line2.X2 =  wk* wx / 5 + g1.X;
                line2.Y1 = wk3;
                line2.Y2 = g1.Bottom;
                line2.StrokeThickness = 1;
                line2.Stroke = br;
                canvas1.Children.Add(line2);
            }
        }

        /// <summary>
        /// Rebuilds the counts from the log. It must run before Display whenever the day range,
        /// start index, avgFlag, target values or mainWindow change.
        /// </summary>
        public void ReCal() {
            if (mainWindow == null) {
                return;
            }

            targetHi = mainWindow.profile.ReadInt("目標値" , "最高" , "130");
            targetLow = mainWindow.profile.ReadInt("目標値" , "最低" , "80");

            // A fresh array is made on each call, so counts never pile up across calls. The midday
            // chart stays empty when f朝昼晩 is off.
            array = new short[250 , 250];

            if (time == 1 && !mainWindow.f朝昼晩) {
                return;
            }

            target = 0;
            total = 0;
            int hi;
            int low;
            int rp;
            int wp;
            wp = startRp;
            // Reads n日数 + 1 entries, from startRp through startRp + n日数, and all of these must lie
            // within logList.
            for (int ix = 0 ; ix <= n日数 ; ix++) {
                if (time == 0) {
                    // When the first reading for that time is blank or avgFlag is 1, the single
                    // pair from Get朝Data is counted; otherwise each of readings 1 to 3 is counted
                    // separately. The 昼 and 夜 branches follow the same rule.
                    if (mainWindow.BloodPresserLog.logList[wp].朝血圧1 == "" || avgFlag == 1) {
                        mainWindow.BloodPresserLog.logList[wp].Get朝Data(out hi , out low , out rp);
                        cal(hi , low);
                    } else {
                        for (int ii = 1 ; ii <= 3 ; ii++) {
                            mainWindow.BloodPresserLog.logList[wp].Get朝Data1(ii , out hi , out low , out rp);
                            cal(hi , low);
                        }
                    }
                } else if (time == 1) {
                    if (mainWindow.BloodPresserLog.logList[wp].昼血圧1 == "" || avgFlag == 1) {
                        mainWindow.BloodPresserLog.logList[wp].Get昼Data(out hi , out low , out rp);
                        cal(hi , low);
                    } else {
                        for (int ii = 1 ; ii <= 3 ; ii++) {
                            mainWindow.BloodPresserLog.logList[wp].Get昼Data1(ii , out hi , out low , out rp);
                            cal(hi , low);
                        }
                    }
                } else {
                    if (mainWindow.BloodPresserLog.logList[wp].夜血圧1 == "" || avgFlag == 1) {
                        mainWindow.BloodPresserLog.logList[wp].Get夜Data(out hi , out low , out rp);
                        cal(hi , low);
                    } else {
                        for (int ii = 1 ; ii <= 3 ; ii++) {
                            mainWindow.BloodPresserLog.logList[wp].Get夜Data1(ii , out hi , out low , out rp);
                            cal(hi , low);
                        }
                    }
                }
                wp++;
            }
        }

        /// <summary>
        /// Zero or out-of-range values are skipped, so missing readings enter neither array nor
        /// total. A reading equal to both target values counts as on target.
        /// </summary>
        void cal(int hi, int low) {
            if (hi > 0 && hi < 250 && low > 0 && low < 250) {
                array[hi , low] += 1;
                total += 1;
                if (hi <= targetHi && low <= targetLow) {
                    target += 1;
                }
            }
        }
    }
}
