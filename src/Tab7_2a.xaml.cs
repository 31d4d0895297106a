/*
 * Builds and draws a frequency histogram of one blood-pressure measure for one time of day. ReCal
 * walks a run of daily log entries. For each reading, Recal2 derives the chosen measure, counts it
 * in array under its value and period, and sums it toward that period's mean in agv. Display then
 * rebuilds canvas2 from array and agv, drawing a count grid, target lines, a dashed average line
 * and translucent bars. Callers set mainWindow, time, startRp, n日数, avgFlag, n横幅 and n下端, then
 * call ReCal before Display.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using System.Windows.Media;

namespace Heart2
{
	public partial class Tab7_2a:UserControl
	{
		public Tab7_2a()
		{
			InitializeComponent();
		}

		public MainWindow mainWindow;

		/// <summary>
		/// The tens digit also selects a column of array and agv as time/10 - 1, so 31 reads column
		/// 2.
		/// </summary>
		public int time { get; set; }     // 1の位 1:最高 2:最低 3:脈拍 4:平均血圧 5:脈圧 / 10の位 1:朝 2:昼 3:夜

		public int n日数;                     // 集計日数
		/// <summary>
		/// Each of the n横幅 columns spans 5 measure units, and n下端 is the left edge in the same
		/// steps, so n下端 = 15 starts the axis at 75.
		/// </summary>
		public int n横幅;                         // 横 
		public int n下端;                         // 下

		public int avgFlag;

		public int startRp;
		public int endRp;

		/// <summary>
		/// Rows are measure values 0–249 and columns are the three periods; Recal2 writes only rows
		/// 1–249. An agv entry stays 0 when its period had no samples.
		/// </summary>
		short[,] array = new short[250, 3];
		double[] agv = new double[3];


		private void UserControl_Loaded(object sender, RoutedEventArgs e)
		{
			if(time % 10 == 1) txt1.Text = "最高血圧(mmHg)";
			if(time % 10 == 2) txt1.Text = "最低血圧(mmHg)";
			if(time % 10 == 3) txt1.Text = "脈拍(脈/分)";
			if(time % 10 == 4) txt1.Text = "平均血圧(mmHg)";
			if(time % 10 == 5) txt1.Text = "脈圧(mmHg)";

			if(time / 10 == 1) tim.Text = "朝";
			if(time / 10 == 2) tim.Text = "昼";
			if(time / 10 == 3) tim.Text = "夜";

			if(time / 10 == 1) tim.Foreground = Brushes.DeepPink;
			if(time / 10 == 2) tim.Foreground = Brushes.LightSeaGreen;
			if(time / 10 == 3) tim.Foreground = Brushes.MediumBlue;
		}

		private void canvas1_SizeChanged(object sender, SizeChangedEventArgs e)
		{
			if(canvas2 == null)	return;
			if(mainWindow == null) return;
			Display();
		}

		/// <summary>
		/// Redraws from the existing array without recounting, so a range or size change needs only
		/// this call. The early returns leave any earlier drawing on the canvas.
		/// </summary>
		public void Display()
		{
			if(canvas2		== null) return;
			if(mainWindow	== null) return;
			if(n横幅 <= 0)	return;
			double hei = canvas2.ActualHeight - 50;						// 表示位置調整
			double wid = canvas2.ActualWidth - 40;                      // 表示位置調整

			if(wid <= 0 || hei <= 0)	return;

			canvas2.Children.Clear();

			Rect g1 = new Rect();
			g1.X = 25;
			g1.Y = 20;
			TextBlock tb;

			// １マスサイズ
			//------------------------------
			double m1 = (wid / n横幅);					// 横幅 
			if(m1 < 0) return;
			//-------------------------
			if(wid <= 160)
			{
				txt1.FontSize = 12;
				txt2.FontSize = 9;
			}

			// 縦最大
			int a1 = 5;
			// The count scale is shared by all three periods, using the largest count in any
			// column with a floor of 5.
			for(int i = 0; i < 250; i++)
			{
				if(a1 < array[i, 0]) a1 = array[i, 0];
				if(a1 < array[i, 1]) a1 = array[i, 1];
				if(a1 < array[i, 2]) a1 = array[i, 2];
			}
			// Rounds up and always adds a step, so 12 becomes 15 and 15 becomes 20; the cap of 50
			// matches the bar cap below.
			a1 = a1 + 5 - (a1 % 5);
			if(a1 > 50) a1 = 50;

			double h1 = (hei - 18) / a1;						// 縦幅 
			if(h1 < 0) return;
			//-----------------
			g1.Height = (a1 * h1);
			g1.Width = (n横幅 * m1);

			// Rows are laid out from the top, so the labels show a1 - i; every fifth row is
			// heavier and labelled.
			for(int i = 0; i <= a1; i++)
			{
				Line l1 = new Line();
				l1.X1 = g1.Left; l1.X2 = g1.Right;
				l1.Y1 = (i * h1) + g1.Y;
				l1.Y2 = (i * h1) + g1.Y;
				if(i % 5 == 0) l1.StrokeThickness = 0.8;
				else				 l1.StrokeThickness = 0.4;
				l1.Stroke = new SolidColorBrush(Colors.Silver);
				canvas2.Children.Add(l1);
				if(i % 5 == 0)
				{
					tb			= new TextBlock();
					tb.Margin	= new Thickness(-8, (i * h1) + g1.Y - 8, 0, 0);
					tb.Width	= 30;
					tb.TextAlignment = TextAlignment.Right;
					tb.Foreground = Brushes.Black;
					tb.Text = (a1 - i).ToString("##0");
					canvas2.Children.Add(tb);
				}
			}

			// t1 is the measure value at each vertical line, rising by 5 per column. Only
			// multiples of 10 get a heavier line and a rotated label, so with n下端 = 15 the line at
			// 75 is unlabelled and 80 is labelled.
			int t1 = n下端 * 5;
			for(int i = 0; i <= n横幅; i++)
			{
				Line l1 = new Line();
				l1.X1 = (i * m1) + g1.X; l1.X2 = (i * m1) + g1.X;
				l1.Y1 = g1.Top; l1.Y2 = g1.Bottom;
				if(t1 % 10 == 0) l1.StrokeThickness = 0.8;
				else				 l1.StrokeThickness = 0.4;
				l1.Stroke = new SolidColorBrush(Colors.Silver);
				canvas2.Children.Add(l1);
				if(t1 % 10 == 0)
				{
					tb			= new TextBlock();
					tb.Margin	= new Thickness((i * m1) + g1.X - 7, g1.Bottom + 5, 0, 0);
					tb.Width	= 30;
					tb.TextAlignment = TextAlignment.Left;
					tb.Foreground = Brushes.Black;
					tb.Text = (t1).ToString();
					RotateTransform trans = new RotateTransform();
					trans.CenterX = 0;
					trans.CenterY = 0;
					trans.Angle = 90;
					tb.LayoutTransform = trans;
					canvas2.Children.Add(tb);
				}
				t1 += 5;
			}

			int x1 = 0;
			t1 = n下端 * 5;

			// Target positions are passed to LineVVSub as offsets from the axis start t1, and
			// profile defaults apply when a key is unset.
			if(time % 10 <= 4)
			{
				if(time % 10 == 1) x1 = mainWindow.profile.ReadInt("目標値", "最高", "130");
				if(time % 10 == 2) x1 = mainWindow.profile.ReadInt("目標値", "最低", "80");
				if(time % 10 == 3) x1 = mainWindow.profile.ReadInt("目標値", "脈拍", "50");
				if(time % 10 == 4) x1 = mainWindow.profile.ReadInt("目標値", "平均血圧", "100");
				LineVVSub(x1 - t1, m1, g1, Brushes.Blue, 0);

				if(time % 10 == 1) LineVVSub(160 - t1, m1, g1, Brushes.Red, 0);
				if(time % 10 == 2) LineVVSub(100 - t1, m1, g1, Brushes.Red, 0);
				if(time % 10 == 1) LineVVSub(180 - t1, m1, g1, Brushes.Red, 0);
				if(time % 10 == 2) LineVVSub(110 - t1, m1, g1, Brushes.Red, 0);
			}
			else
			{
				int[] a= new int[2];
				if(time % 10 == 5) a = mainWindow.profile.ReadIntArray("目標値", "脈圧", "30,50");
				LineVVSub(a[0] - t1, m1, g1, Brushes.Red, 0);
				LineVVSub(a[1] - t1, m1, g1, Brushes.Red, 0);
			}

			//------------------
			int c1 = (time / 10) - 1;
			if(c1 < 0 || c1 > 2) return;

			// A zero average means no samples, so the text is cleared and no line or marker is
			// drawn.
			if(agv[c1] > 0)
			{
				txt2.Text = string.Format("平均 {0:##0.0}", agv[c1]);
				LineVVSub((int)agv[c1] - t1, m1, g1, Brushes.Blue, 1);

				int x = (int)agv[c1] - t1;
				// The ▼ marker needs the average strictly inside the range, while LineVVSub also
				// accepts both edges.
				if(x > 0 && (n横幅 * 5) > x)
				{
					TextBlock tm = new TextBlock();
					double xx = (m1 / 5) * x;
					tm.Margin = new Thickness(xx + g1.X + (m1 / 10) - 5, g1.Top - 15, 0, 0);
					tm.Width = 30;
					tm.TextAlignment = TextAlignment.Left;
					tm.Foreground = Brushes.MediumBlue;
					tm.FontSize = 10;
					tm.Text = ("▼");
					canvas2.Children.Add(tm);
				}
			}
			else
			{
				txt2.Text = string.Format("");
			}

			t1 = n下端 * 5;
			// Draws one bar per shown value, each a fifth of a column wide and rising from the
			// bottom edge. Value 122 with n下端 = 15 gives i = 47; counts above 50 are drawn at 50.
			for(int i = 0; i < n横幅 * 5; i++)
			{
				int x = array[i + t1, c1];
				if(x == 0) continue;
				if(x > 50) x = 50;
				Rectangle g2 = new Rectangle();
				g2.Height = x * h1;
				g2.Width = m1 / 5;
				g2.Margin = new Thickness((m1 / 5) * i + g1.X, g1.Bottom - (x * h1), 0, 0);
				g2.Fill = Brushes.Green;
				g2.Opacity = 0.5;
				canvas2.Children.Add(g2);
			}

			// 枠追加
			Border b1 = new Border();
			b1.Height = g1.Height;
			b1.Width = g1.Width;
			b1.BorderBrush = Brushes.Black;
			b1.BorderThickness = new Thickness(1, 0, 0, 1);
			b1.Margin = new Thickness(g1.X, g1.Y, 0, 0);
			canvas2.Children.Add(b1);
		}

		/// <summary>
		/// xx is a measure offset from the axis start at wx/5 pixels per unit, and offsets outside
		/// 0..n横幅*5 are dropped. A nonzero f shifts the line by wx/10 to a bar's centre and makes
		/// it thicker and dashed.
		/// </summary>
		private void LineVVSub(int xx, double wx, Rect g1, System.Windows.Media.Brush br, int f)
		{
			if(xx < 0) return;
			if(xx > (n横幅 * 5)) return;
			Line g2 = new Line();
			g2.X1 = xx * (wx / 5) + g1.X; g2.X2 = xx * (wx / 5) + g1.X;
			g2.Y1 = g1.Top; g2.Y2 = g1.Bottom;
			g2.StrokeThickness = 0.4;
			if(f != 0)
			{
				g2.X1 += wx / 10;
				g2.X2 += wx / 10;
				g2.StrokeThickness = 0.8;
				g2.StrokeDashArray = new DoubleCollection(new double[] { 10, 5 });
			}
			g2.Stroke = br;
			canvas2.Children.Add(g2);
		}

		/// <summary>
		/// The reset comes before the noon check, so a skipped period ends with an empty histogram
		/// and a zero average instead of stale counts.
		/// </summary>
		public void ReCal()
		{
			if(mainWindow == null) return;
			agv[0]=0;
			agv[1]=0;
			agv[2]=0;
			array = new short[250, 3];
			// 朝昼晩区分なしの場合は昼データを集計しない
			if(((this.time / 10) == 2) && (mainWindow.f朝昼晩 == false)) return;

			int hi, low, pls;
			int[] total=new int[3];
			int[] cnt=new int[3];
			// Reads n日数+1 entries in a row from logList starting at startRp, the range the tab's
			// label shows; the caller has to keep startRp + n日数 inside the list.
			int itm = startRp;
			for(int i=0;i<=n日数;i++)
			{
				// Each period uses the single-value accessor when its first reading is empty or
				// avgFlag is 1. Otherwise the three readings are counted separately, so one day
				// can add up to three samples.
				DailyClass d2 = mainWindow.BloodPresserLog.logList[itm];
				// 朝
				if(d2.朝血圧1 == "" || this.avgFlag == 1)
				{
					d2.Get朝Data(out hi, out low, out pls);
					Recal2(0, hi, low, pls,ref array, ref total,ref cnt);
				}
				else
				{
					for(int j = 1;j <= 3;j++)
					{
						d2.Get朝Data1(j, out hi, out low, out pls);
						Recal2(0, hi, low, pls, ref array,ref total,ref cnt);
					}
				}
				// 昼
				if(d2.昼血圧1 == "" || this.avgFlag == 1)
				{
					d2.Get昼Data(out hi, out low, out pls);
					Recal2(1, hi, low, pls,ref array,ref total,ref cnt);
				}
				else
				{
					for(int j = 1;j <= 3;j++)
					{
						d2.Get昼Data1(j, out hi, out low, out pls);
						Recal2(1, hi, low, pls, ref array, ref total, ref cnt);
					}
				}
				// 夜
				if(d2.夜血圧1 == "" || this.avgFlag == 1)
				{
					d2.Get夜Data(out hi, out low, out pls);
					Recal2(2, hi, low, pls,ref array,ref total,ref cnt);
				}
				else
				{
					for(int j = 1;j <= 3;j++)
					{
						d2.Get夜Data1(j, out hi, out low, out pls);
						Recal2(2, hi, low, pls, ref array, ref total, ref cnt);
					}
				}
				itm++;
			}
			if(cnt[0] > 0)agv[0] = total[0] / (double)cnt[0];
			if(cnt[1] > 0)agv[1] = total[1] / (double)cnt[1];
			if(cnt[2] > 0)agv[2] = total[2] / (double)cnt[2];
		}

		/// <summary>
		/// Systolic, diastolic, mean and pulse pressure need both hi and low in 1–249, and pulse
		/// needs pls in 1–249. This keeps every array index within the 250 rows.
		/// </summary>
		private void Recal2(int sub,int hi,int low,int pls,ref short[,] array,ref int[] total, ref int[] cnt)
		{
			int k = this.time % 10;
			if(k < 1 || k>5) return;
			if(k == 1)
			{
				if((hi>0 && hi<250) && (low>0 && low<250))
				{
					array[hi,sub]++;
					total[sub] += hi;
					cnt[sub]++;
				}
			}
			else if(k==2)
			{
				if((hi>0 && hi<250) && (low>0 && low<250))
				{
					array[low,sub]++;
					total[sub] += low;
					cnt[sub]++;
				}
			}
			else if(k==3)
			{
				if(pls>0 && pls<250)
				{
					array[pls,sub]++;
					total[sub] += pls;
					cnt[sub]++;
				}
			}
			else if(k==4)
			{
				if((hi > 0 && hi < 250) && (low > 0 && low < 250))
				{
					// Integer maths: 130/85 gives (45/3) + 85 = 100.
					int xx = (((hi - low) / 3)) + low;
					if(xx > 0)
					{
						array[xx, sub]++;
						total[sub] += xx;
						cnt[sub]++;
					}
				}
			}
			else if(k == 5)
			{
				if((hi > 0 && hi < 250) && (low > 0 && low < 250))
				{
					// 130/85 gives 45; a zero or negative difference is not counted.
					int xx = hi - low;
					if(xx > 0)
					{
						array[xx, sub]++;
						total[sub] += xx;
						cnt[sub]++;
					}
				}
			}
		}

  }
}
