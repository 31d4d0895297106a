/*
 * Builds a page of blood exam results as a grid with up to 20 exam items down the side and a
 * window of exam dates across the top. Tab4_8_6.DataSet reads the BloodExamination held by the
 * main window's tab6. It draws the cell borders, fills the date header labels found by name in
 * grid1, and adds item names and result cells to grid2. It then hands the same date window to
 * tab4_8_m. Tab4_8_n and Tab4_8_n2 share the same code, which fills date and memo labels by name
 * for a date window.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Heart2
{
	/// <summary>
	/// Tab4_8_6 画面
	/// </summary>
	public partial class Tab4_8_6 : Window, print_kensa
	{
		/// <summary>
		/// Must be set before DataSet runs, because DataSet reads the exam data through
		/// mainWindow.tab6.be.
		/// </summary>
		public MainWindow  mainWindow { get; set; }

		public Tab4_8_6()
		{
			InitializeComponent();
		}

		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
		}

		/// <summary>
		/// These read-only accessors give outside code the canvas and both grids declared in the
		/// XAML.
		/// </summary>
		public Canvas Cvs1 { get { return this.canvas1; } }
		public Grid Grd1 { get { return this.grid1; } }
		public Grid Grd2 { get { return this.grid2; } }

		/// <summary>
		/// pg is a zero-based page of 20 items, DateRp is the first exam index shown, Counter is
		/// how many dates are shown, and Sort reverses their order.
		/// </summary>
		public void DataSet(int pg, int DateRp, int Counter, bool Sort)
		{
			BloodExamination be = this.mainWindow.tab6.be;
			int ct = be.ExamItems.Length;
			// Ceiling division: 45 items gives 45/20+1 = 3 pages, while 40 items gives 3 and the
			// exact-multiple check on the next line brings it back to 2.
			int pgcnt = this.mainWindow.tab6.be.ExamItems.Length / 20 + 1;
			if (this.mainWindow.tab6.be.ExamItems.Length % 20 == 0) --pgcnt;

			// ページ数
			this.page1.Text = string.Format("{0}/{1}", pg + 1, pgcnt);
			// 日付一覧
			if (((DateRp + Counter) > be.ExamData.Count)) Counter = be.ExamData.Count - DateRp;
			//
			// 表枠
			for (int r = 0; r < 20; ++r)
			{
				// Only the leftmost cell in each row gets a full-width left edge; inner edges are
				// 0.5 so neighbouring cells add up to one line.
				Border item = new Border();
				item.BorderBrush = Brushes.Black;
				// Row 19 is the last data row, so its bottom edge is drawn at full width to close
				// the table.
				if (r == 19)
					item.BorderThickness = new Thickness(1, 0, 0.5, 1);
				else
					item.BorderThickness = new Thickness(1, 0, 0.5, 0.5);
				this.grid2.Children.Add(item);
				item.SetValue(Grid.RowProperty, r + 1);
				for (int c = 1; c < 20; ++c)
				{
					Border item1 = new Border();
					item1.BorderBrush = Brushes.Black;
					if (r == 19)
						item1.BorderThickness = new Thickness(0, 0, 0.5, 1);
					else
						item1.BorderThickness = new Thickness(0, 0, 0.5, 0.5);
					this.grid2.Children.Add(item1);
					item1.SetValue(Grid.RowProperty, r + 1);
					item1.SetValue(Grid.ColumnProperty, c);
				}
				// Column 20 is the right edge of the table and gets a full-width right border.
				Border item2 = new Border();
				item2.BorderBrush = Brushes.Black;
				if (r == 19)
					item2.BorderThickness = new Thickness(0, 0, 1, 1);
				else
					item2.BorderThickness = new Thickness(0, 0, 1, 0.5);
				this.grid2.Children.Add(item2);
				item2.SetValue(Grid.RowProperty, r + 1);
				item2.SetValue(Grid.ColumnProperty, 20);
			}

			for (int c = 0; c < Counter; ++c)
			{
				int cc = c + DateRp;
				// Reversed order: with Counter 3 and DateRp 2, c = 0, 1, 2 maps to exams 4, 3, 2.
				if (Sort) cc = Counter - 1 - c + DateRp;
				if (be.ExamData.Count <= cc)
					break;
				string na = string.Format("Lyy{0:00}", c + 1);
				// The first four characters of date fill the year label, and everything from index
				// 5 onward fills the month-day label.
				this.SetLabel2(this.grid1, na, be.ExamData[cc].date.Substring(0, 4));	// 年

				string nb = string.Format("Ldd{0:00}", c + 1);
				this.SetLabel2(this.grid1, nb, be.ExamData[cc].date.Substring(5));	// 月日
			}

			for (int i = 0; i < 20; ++i)
			{
				// Picks the item for this page row; on page 1 (pg 1), row 3 shows item 23, and the
				// loop stops once items run out.
				int ii = (pg * 20) + i;
				if (ii >= ct)
					break;

				// An empty range string gives a single name label; otherwise the range is stacked
				// under the name in small Arial.
				if (be.ExamReng[ii] == "")
				{
					Label item = new Label();
					item.Content = be.ExamItems[ii];
					item.Padding = new Thickness(2, 0, 1, 0);
					item.Margin = new Thickness(2, 1, 1, 1);
					item.FontSize = 10;
					item.VerticalContentAlignment = System.Windows.VerticalAlignment.Center;
					item.Background = Brushes.Lavender;
					this.grid2.Children.Add(item);
					item.SetValue(Grid.RowProperty, i + 1);
				}
				else
				{
					StackPanel item = new StackPanel();
					item.Margin = new Thickness(2, 1, 1, 1);
					item.Orientation = Orientation.Vertical;
					item.Background = Brushes.Lavender;
					Label iteml1 = new Label();
					iteml1.Content = be.ExamItems[ii];
					iteml1.Padding = new Thickness(2, 0, 1, 0);
					iteml1.Margin = new Thickness(2, 0, 1, 1);
					iteml1.FontSize = 10;
					iteml1.VerticalContentAlignment = System.Windows.VerticalAlignment.Center;
					item.Children.Add(iteml1);
					Label iteml2 = new Label();
					iteml2.Content = be.ExamReng[ii];
					iteml2.Padding = new Thickness(2, 0, 1, 0);
					iteml2.Margin = new Thickness(2, 0, 1, 1);
					iteml2.FontFamily = new FontFamily("Arial");
					iteml2.FontSize = 7;
					iteml2.VerticalContentAlignment = System.Windows.VerticalAlignment.Center;
					iteml2.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Right;
					item.Children.Add(iteml2);
					item.SetValue(Grid.RowProperty, i + 1);
					this.grid2.Children.Add(item);
				}

				for (int j = 0; j < Counter; ++j)
				{
					int jj = j + DateRp;
					// Uses the same reversed mapping as the header loop, so each column lines up
					// with the date above it.
					if (Sort) jj = Counter - 1 - j + DateRp;
					if (be.ExamData.Count <= jj)
						break;

					// 検査結果
					if (be.ExamData[jj].data[ii] == "")
						continue;

					{
						// The rounded rectangle is added before the value, so the value is drawn
						// over it in the same cell. Color 1 fills it gold, color 2 fills it pink,
						// and any other value leaves it unfilled.
						Rectangle item = new Rectangle();
						item.Margin = new Thickness(2, 1, 2, 1);
						item.RadiusX = 3;
						item.RadiusY = 3;
						this.grid2.Children.Add(item);
						item.SetValue(Grid.RowProperty, i + 1);
						item.SetValue(Grid.ColumnProperty, j + 1);
						// 色分け
						if (be.ExamData[jj].color[ii] == 1) item.Fill = Brushes.Gold;
						if (be.ExamData[jj].color[ii] == 2) item.Fill = Brushes.Pink;
					}

					// サブ数値データなし
					if (be.ExamData[jj].sub[ii] == "")
					{
						// A value with no sub value becomes one right-aligned label, placed
						// through SetLabel.
						this.SetLabel(this.grid2, i + 1, j + 1, be.ExamData[jj].data[ii]);
					}
					else
					{
						// サブ数値データあり
						StackPanel item = new StackPanel();
						item.Margin = new Thickness(2, 0, 1, 0);
						item.Orientation = Orientation.Vertical;
						Label iteml1 = new Label();
						iteml1.Content = be.ExamData[jj].data[ii];
						iteml1.Padding = new Thickness(2, 0, 1, 0);
						iteml1.Margin = new Thickness(2, 0, 1, 1);
						iteml1.FontSize = 11;
						iteml1.Height = 14;
						iteml1.VerticalContentAlignment = System.Windows.VerticalAlignment.Top;
						iteml1.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Right;
						item.Children.Add(iteml1);
						Label iteml2 = new Label();
						iteml2.Content = be.ExamData[jj].sub[ii];
						iteml2.Padding = new Thickness(0, 0, 1, 0);
						iteml2.Margin = new Thickness(0, 0, 1, 0);
						iteml2.FontFamily = new FontFamily("Arial");
						iteml2.FontSize = 7;
						iteml2.VerticalContentAlignment = System.Windows.VerticalAlignment.Center;
						iteml2.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Right;
						item.Children.Add(iteml2);
						item.SetValue(Grid.RowProperty, i + 1);
						item.SetValue(Grid.ColumnProperty, j + 1);
						this.grid2.Children.Add(item);
					}
				}
			}

			// メモ
			this.tab4_8_m.SetData(be, DateRp, Counter, Sort);
		}

		/// <summary>
		/// Places one right-aligned label in the given row and column of the grid passed in.
		/// </summary>
		void SetLabel(Grid grid2, int row, int col, string tx)
		{
			Label item = new Label();
			item.Content = tx;
			item.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
			item.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Right;
			item.VerticalContentAlignment = System.Windows.VerticalAlignment.Center;
			item.FontSize = 11;
			item.Padding = new Thickness(2, 0, 5, 0);
			grid2.Children.Add(item);
			item.SetValue(Grid.RowProperty, row);
			item.SetValue(Grid.ColumnProperty, col);
		}


		private void SetLabel2(Grid grid1, string name, string data)
		{
			// 名前空間からコントロールを取得
			var a = grid1.FindName(name);
			// A missing name or a control that is not a Label is skipped with no error.
			if (a is Label)
			{
				// Label型ならば
				Label l = (Label)a;
				l.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
				l.VerticalContentAlignment = System.Windows.VerticalAlignment.Center;
				l.Content = data;
			}
		}
	}

	/// <summary>
	/// Tab4_8_n
	/// </summary>
	public partial class Tab4_8_n : UserControl
	{
		public Tab4_8_n()
		{
			InitializeComponent();
		}

		/// <summary>
		/// There is no bounds check here, so rp+cnt must not exceed ExamData.Count; with Sort set,
		/// dates are reversed the same way as in DataSet.
		/// </summary>
		public void SetData(BloodExamination be, int rp, int cnt, bool Sort)
		{
			for (int ii = 0; ii < cnt; ++ii)
			// 日付一覧
			{
				int c = ii + rp;
				if (Sort) c = cnt - 1 - ii + rp;
				string na = string.Format("dd{0:00}", ii + 1);
				// Takes eight characters of date starting at index 2, so date must be at least 10
				// characters long.
				this.SetLabel(na, be.ExamData[c].date.Substring(2, 8));	// 日付
				string nb = string.Format("mm{0:00}", ii + 1);
				this.SetLabel(nb, be.ExamData[c].memo);	// メモ
			}
		}

		// １行表示
		private void SetLabel(string name, string data)
		{
			// 名前空間からコントロールを取得
			var a = grid1.FindName(name);
			if (a is Label)
			{
				// Label型ならば
				Label l = (Label)a;
				l.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
				l.VerticalContentAlignment = System.Windows.VerticalAlignment.Center;
				l.Content = data;
			}
		}
	}

	/// <summary>
	/// Tab4_8_n2
	/// </summary>
	public partial class Tab4_8_n2 : UserControl
	{
		public Tab4_8_n2()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Uses the same date and memo filling as Tab4_8_n, against this control's own grid1 and
		/// its dd and mm labels.
		/// </summary>
		public void SetData(BloodExamination be, int rp, int cnt, bool Sort)
		{
			for (int ii = 0; ii < cnt; ++ii)
			// 日付一覧
			{
				int c = ii + rp;
				if (Sort) c = cnt - 1 - ii + rp;
				string na = string.Format("dd{0:00}", ii + 1);
				this.SetLabel(na, be.ExamData[c].date.Substring(2, 8));	// 日付
				string nb = string.Format("mm{0:00}", ii + 1);
				this.SetLabel(nb, be.ExamData[c].memo);	// メモ
			}
		}

		// １行表示
		private void SetLabel(string name, string data)
		{
			// 名前空間からコントロールを取得
			var a = grid1.FindName(name);
			// Names not found, or found as something other than a Label, are left unchanged.
			if (a is Label)
			{
				// Label型ならば
				Label l = (Label)a;
				l.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
				l.VerticalContentAlignment = System.Windows.VerticalAlignment.Center;
				l.Content = data;
			}
		}
	}

}
