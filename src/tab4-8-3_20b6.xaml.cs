/*
 * Fills one window with two tables of exam results, each with 15 item rows and up to 10 date
 * columns, using data read from mainWindow.tab6.be. DataSet draws the cell borders and writes the
 * date headers into labels already named in grid1. It then adds item names, optional range text
 * and colour-marked values: items pg*30 to pg*30+14 go into grid2 and the next 15 into grid3. If
 * the items run out in the first table, the second table, its page number and tab4_8_n2 are
 * collapsed. SetLabel places a value label in a cell, and SetLabel2 fills a named header label.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Printing;
namespace Heart2
{
    /// <summary>
    /// tab4-8-3.xaml の相互作用ロジック
    /// </summary>
    public partial class Tab4_8_3 : System.Windows.Window,print_kensa
    {
        /// <summary>
        /// Must be assigned before DataSet is called, because DataSet reads all its data through
        /// mainWindow.tab6.be.
        /// </summary>
        public MainWindow mainWindow { get; set; }

        /// <summary>
        /// Read-only accessors that return the XAML-named canvas1, grid1 and grid2 to outside code.
        /// grid3 is not exposed here.
        /// </summary>
        public System.Windows.Controls.Canvas Cvs1 { get { return this.canvas1; } }
        public System.Windows.Controls.Grid Grd1 { get { return this.grid1; } }
        public System.Windows.Controls.Grid Grd2 { get { return this.grid2; } }
        public Tab4_8_3()
        {
            InitializeComponent();
            
        }
        /// <summary>
        /// Renders page pg, which covers items pg*30 to pg*30+29 across the two tables, and at most
        /// Counter dates starting at position DateRp of ExamData. When Sort is true, the date
        /// columns take the window's highest index first. Children are only appended to grid2 and
        /// grid3 and never removed, so each call adds to whatever those grids already hold.
        /// </summary>
        public void DataSet( int pg,int DateRp, int Counter, bool Sort)
        {
            var be = this.mainWindow.tab6.be;
            int count = be.ExamItems.Length;      //全体の件数
            // The page count is the item count divided by 15, rounded up, since each table holds
            // 15 items. For example, 31 items give 31/15+1 = 3, while 30 items also give 3 and the
            // remainder check lowers that to 2. Zero items give 1-1 = 0.
            int pgmx = this.mainWindow.tab6.be.ExamItems.Length / 15 + 1;
            if (this.mainWindow.tab6.be.ExamItems.Length % 15 == 0)
                pgmx--;
            // Each call fills two printed pages, so pg 0 labels them 1 and 2 and pg 1 labels them
            // 3 and 4.
            this.page1.Text = string.Format("{0}/{1}", pg * 2 + 1, pgmx);
            this.page2.Text = string.Format("{0}/{1}", pg * 2 + 2, pgmx);
            // Clamps the date window to the end of ExamData. With 12 entries, DateRp 5 and Counter
            // 10, Counter becomes 12-5 = 7.
            if (DateRp + Counter > be.ExamData.Count)
                Counter = be.ExamData.Count - DateRp;
            //表目盛線設定
            int idx;
            // Draws lines for grid rows 1 to 15; row 0 is left to the header. Column 0 gets a
            // full-weight left edge, columns 1 to 9 get hairline right edges, and column 10 gets a
            // full-weight right edge. The last row (i == 14) gets a full-weight bottom to close
            // the table.
            for (int i = 0; i < 15; i++)
            {
                Border br1 = new Border();
                br1.BorderBrush = Brushes.Black;
                if (i == 14)
                    br1.BorderThickness = new Thickness(1d, 0, 0.5d, 1d);
                else
                    br1.BorderThickness = new Thickness(1d, 0, 0.5d, 0.5d);
                this.grid2.Children.Add(br1);
                br1.SetValue(Grid.RowProperty, i+1);
                for(int j=1;j<10;j++)
                {
                    Border br2 = new Border();
                    br2.BorderBrush = Brushes.Black;
                    if (i == 14)
                        br2.BorderThickness = new Thickness(0, 0, 0.5d, 1d);
                    else
                        br2.BorderThickness = new Thickness(0, 0, 0.5d, 0.5d);
                    this.grid2.Children.Add(br2);
                    br2.SetValue(Grid.RowProperty, i+1);
                    br2.SetValue(Grid.ColumnProperty, j);
                }
                Border br3 = new Border();
                br3.BorderBrush = Brushes.Black;
                if (i == 14)
                    br3.BorderThickness = new Thickness(0, 0, 1d, 1d);
                else
                    br3.BorderThickness = new Thickness(0, 0, 1d, 0.5d);
                this.grid2.Children.Add(br3);
                br3.SetValue(Grid.RowProperty, i+1);
                br3.SetValue(Grid.ColumnProperty, 10);
            }
            //表頭（年月日）
            for (int i = 0; i < Counter; i++)
            {
                // Maps header column i to an ExamData index, reversing the order within the window
                // when Sort is set. For example, DateRp 5 and Counter 3 give indexes 7, 6, 5 for
                // the first, second and third columns.
                int idx2 = i + DateRp;
                if (Sort)
                    idx2 = Counter - 1 - i + DateRp;
                if (be.ExamData.Count <= idx2)
                    break;
                // Header labels are found by name: Lyy01/Ldd01 upward for the first table and
                // Lyy21/Ldd21 upward for the second. The year part is the first four characters of
                // the date string. The day part is everything from index 5, so the character at
                // index 4 is skipped, and a date shorter than 5 characters throws.
                string st1 = string.Format("Lyy{0:00}", i + 1);
                this.SetLabel2(grid1, st1, be.ExamData[idx2].date.Substring(0, 4));
                string st2 = string.Format("Ldd{0:00}", i + 1);
                this.SetLabel2(grid1, st2, be.ExamData[idx2].date.Substring(5));
            }
            for (int i = 0; i < 15;i++)
            {
                // Item index for row i of the first table. Reaching the item count ends the method
                // with the second table hidden. For example, pg 1 with 40 items renders items 30
                // to 39 and stops at i = 10.
                idx = pg * 30 + i;
                if(idx >= count)
                {
                    this.grid3.Visibility = System.Windows.Visibility.Collapsed;
                    this.cyrt.Visibility = System.Windows.Visibility.Collapsed;
                    this.page2.Visibility = System.Windows.Visibility.Collapsed;
                    this.tab4_8_n2.Visibility = System.Windows.Visibility.Collapsed;
                    return;
                }

                // An item with empty ExamReng text gets a single shaded label. Otherwise, the name
                // and the ExamReng text are stacked in one shaded cell, with the range in smaller
                // right-aligned Arial. ExamReng is indexed like ExamItems, so it needs at least as
                // many entries.
                if (be.ExamReng[idx] == "")
                {
                    //項目
                    Label lb1 = new Label();
                    lb1.Content = be.ExamItems[idx];
                    lb1.Padding = new Thickness(2d, 0, 1d, 0);
                    lb1.Margin = new Thickness(2, 1, 1, 1);
                    lb1.FontSize = 10;
                    lb1.VerticalContentAlignment = System.Windows.VerticalAlignment.Center;
                    lb1.Background = Brushes.Lavender;
                    this.grid2.Children.Add(lb1);
                    lb1.SetValue(Grid.RowProperty, i + 1);
                }
                else
                {
                    //項目
                    StackPanel sp1 = new StackPanel();
                    sp1.Margin = new Thickness(2, 0, 1, 1);
                    sp1.Orientation = Orientation.Vertical;
                    sp1.Background = Brushes.Lavender;
                    Label lb1 = new Label();
                    lb1.Content = be.ExamItems[idx];
                    lb1.Padding = new Thickness(2d, 0, 1d, 0);
                    lb1.Margin = new Thickness(0);
                    lb1.FontSize = 10;
                    lb1.VerticalContentAlignment = System.Windows.VerticalAlignment.Center;
                    sp1.Children.Add(lb1);
                    Label lb2 = new Label();
                    lb2.Content = be.ExamReng[idx];
                    lb2.Padding = new Thickness(2d, 0, 2d, 0);
                    lb2.Margin = new Thickness(2d, 0, 1d, 0);
                    lb2.FontFamily = new FontFamily("Arial");
                    lb2.FontSize = 8;
                    lb2.VerticalContentAlignment = VerticalAlignment.Center;
                    lb2.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Right;
                    sp1.Children.Add(lb2);
                    sp1.SetValue(Grid.RowProperty, i + 1);
                    this.grid2.Children.Add(sp1);
                }

                //検査値
                for(int j=0;j<Counter;j++)
                {
                    // Uses the same column-to-date mapping as the header loop, so each value lands
                    // under its own date.
                    int idx1 = j + DateRp;
                    if (Sort)
                        idx1 = Counter - 1 - j + DateRp;
                    if (be.ExamData.Count <= idx1)
                        break;
                    // An empty value string leaves the cell blank. The rectangle is added before
                    // the text, so the text is drawn above it. Colour 1 fills it gold, 2 fills it
                    // pink, and any other value leaves it unfilled.
                    if(be.ExamData[idx1].data[idx] != "")
                    {
                        Rectangle rec1 = new Rectangle();
                        rec1.Margin = new Thickness(2d, 2d, 2d, 2d);
                        rec1.RadiusX = 3;
                        rec1.RadiusY = 3;
                        this.grid2.Children.Add(rec1);
                        rec1.SetValue(Grid.RowProperty, i + 1);
                        rec1.SetValue(Grid.ColumnProperty, j + 1);
                       if (be.ExamData[idx1].color[idx] == 1)
                        {
                            rec1.Fill = Brushes.Gold;
                        }
                        if(be.ExamData[idx1].color[idx] == 2)
                        {
                            rec1.Fill = Brushes.Pink;
                        }
                        // A value without sub text goes through SetLabel. A value with sub text
                        // gets the sub text stacked under it in 7-point Arial, with a -1 top
                        // margin pulling it up against the value.
                        if (be.ExamData[idx1].sub[idx] == "")
                            this.SetLabel(this.grid2, i + 1, j + 1, be.ExamData[idx1].data[idx]);
                        else
                        {
                            StackPanel sp2 = new StackPanel();
                            sp2.Margin = new Thickness(2d, 0, 1d, 0);
                            sp2.Orientation = Orientation.Vertical;
                            Label la1 = new Label();
                            la1.Content = be.ExamData[idx1].data[idx];
                            la1.Padding = new Thickness(2d, 0, 1d, 0);
                            la1.Margin = new Thickness(2, 0, 1, 0);
                            la1.FontSize = 10;
                            la1.VerticalContentAlignment = System.Windows.VerticalAlignment.Center;
                            la1.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Right;
                            sp2.Children.Add(la1);
                            Label la2 = new Label();
                            la2.Content = be.ExamData[idx1].sub[idx];
                            la2.Padding = new Thickness(0, 0, 1, 0);
                            la2.Margin = new Thickness(0, -1, 1, 0);
                            la2.FontFamily = new FontFamily("Arial");
                            la2.FontSize = 7;
                            la2.VerticalContentAlignment = VerticalAlignment.Center;
                            la2.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Right;
                            sp2.Children.Add(la2);
                            sp2.SetValue(Grid.RowProperty, i + 1);
                            sp2.SetValue(Grid.ColumnProperty, j + 1);
                            this.grid2.Children.Add(sp2);
                        }
                    }
                }
                // Passes be and the clamped date window to tab4_8_n1. This call sits inside the
                // row loop, so it runs once for every rendered row of the first table.
                this.tab4_8_n1.SetData(be, DateRp, Counter, Sort);
            }
            // First item of the second table. If it does not exist, grid3, cyrt, page2 and
            // tab4_8_n2 are collapsed and the method ends.
            idx = pg * 30 + 15;
            if (idx >= count)
            {
                this.grid3.Visibility = System.Windows.Visibility.Collapsed;
                this.cyrt.Visibility = System.Windows.Visibility.Collapsed;
                this.page2.Visibility = System.Windows.Visibility.Collapsed;
                this.tab4_8_n2.Visibility = System.Windows.Visibility.Collapsed;
                return;
            }
            //表目盛線設定
            for (int i = 0; i < 15; i++)
            {
                // Same border layout as the first table, drawn into grid3.
                Border br1 = new Border();
                br1.BorderBrush = Brushes.Black;
                if (i == 14)
                    br1.BorderThickness = new Thickness(1d, 0, 0.5d, 1d);
                else
                    br1.BorderThickness = new Thickness(1d, 0, 0.5d, 0.5d);
                this.grid3.Children.Add(br1);
                br1.SetValue(Grid.RowProperty, i + 1);
                for (int j = 1; j < 10; j++)
                {
                    Border br2 = new Border();
                    br2.BorderBrush = Brushes.Black;
                    if (i == 14)
                        br2.BorderThickness = new Thickness(0, 0, 0.5d, 1d);
                    else
                        br2.BorderThickness = new Thickness(0, 0, 0.5d, 0.5d);
                    this.grid3.Children.Add(br2);
                    br2.SetValue(Grid.RowProperty, i + 1);
                    br2.SetValue(Grid.ColumnProperty, j);
                }
                Border br3 = new Border();
                br3.BorderBrush = Brushes.Black;
                if (i == 14)
                    br3.BorderThickness = new Thickness(0, 0, 1d, 1d);
                else
                    br3.BorderThickness = new Thickness(0, 0, 1d, 0.5d);
                this.grid3.Children.Add(br3);
                br3.SetValue(Grid.RowProperty, i + 1);
                br3.SetValue(Grid.ColumnProperty, 10);
            }
            //表頭（年月日）
            for (int i = 0; i < Counter; i++)
            {
                int idx2 = i + DateRp;
                if (Sort)
                    idx2 = Counter - 1 - i + DateRp;
                if (be.ExamData.Count <= idx2)
                    break;
                string st1 = string.Format("Lyy{0:00}", i + 21);
                this.SetLabel2(grid1, st1, be.ExamData[idx2].date.Substring(0, 4));
                string st2 = string.Format("Ldd{0:00}", i + 21);
                this.SetLabel2(grid1, st2, be.ExamData[idx2].date.Substring(5));
            }
            for (int i = 0; i < 15; i++)
            {
                // Rows of grid3 take items pg*30+15 onward. Unlike the first table, running out
                // here only stops adding rows: the second table stays visible, with its remaining
                // bordered rows left empty.
                idx = pg * 30 + i + 15;
                if (idx >= count)
                    break;
                if (be.ExamReng[idx] == "")
                {
                    //項目
                    Label lb1 = new Label();
                    lb1.Content = be.ExamItems[idx];
                    lb1.Padding = new Thickness(2d, 0, 1d, 0);
                    lb1.Margin = new Thickness(2, 1, 1, 1);
                    lb1.FontSize = 10;
                    lb1.VerticalContentAlignment = System.Windows.VerticalAlignment.Center;
                    lb1.Background = Brushes.Lavender;
                    this.grid3.Children.Add(lb1);
                    lb1.SetValue(Grid.RowProperty, i + 1);
                }
                else
                {
                    //項目
                    StackPanel sp1 = new StackPanel();
                    sp1.Margin = new Thickness(2, 0, 1, 0);
                    sp1.Orientation = Orientation.Vertical;
                    sp1.Background = Brushes.Lavender;
                    Label lb1 = new Label();
                    lb1.Content = be.ExamItems[idx];
                    lb1.Padding = new Thickness(2d, 0, 1d, 0);
                    lb1.Margin = new Thickness(2d, 0, 1d, 0);
                    lb1.FontSize = 10;
                    lb1.VerticalContentAlignment = System.Windows.VerticalAlignment.Center;
                    sp1.Children.Add(lb1);
                    Label lb2 = new Label();
                    lb2.Content = be.ExamReng[idx];
                    lb2.Padding = new Thickness(2d, 0, 2d, 0);
                    lb2.Margin = new Thickness(2d, 0, 0, 0);
                    lb2.FontSize = 8;
                    lb2.FontFamily = new FontFamily("Arial");
                    lb2.VerticalContentAlignment = VerticalAlignment.Center;
                    lb2.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Right;
                    sp1.Children.Add(lb2);
                    sp1.SetValue(Grid.RowProperty, i + 1);
                    this.grid3.Children.Add(sp1);
                }

                //検査値
                for (int j = 0; j < Counter; j++)
                {
                    int idx1 = j + DateRp;
                    if (Sort)
                        idx1 = Counter - 1 - j + DateRp;
                    if (be.ExamData.Count <= idx1)
                        break;
                    if (be.ExamData[idx1].data[idx] != "")
                    {
                        Rectangle rec1 = new Rectangle();
                        rec1.Margin = new Thickness(2d, 2d, 2d, 2d);
                        rec1.RadiusX = 3;
                        rec1.RadiusY = 3;
                        this.grid3.Children.Add(rec1);
                        rec1.SetValue(Grid.RowProperty, i + 1);
                        rec1.SetValue(Grid.ColumnProperty, j + 1);
                        if (be.ExamData[idx1].color[idx] == 1)
                        {
                            rec1.Fill = Brushes.Gold;
                        }
                        if (be.ExamData[idx1].color[idx] == 2)
                        {
                            rec1.Fill = Brushes.Pink;
                        }
                        if (be.ExamData[idx1].sub[idx] == "")
                            this.SetLabel(this.grid3, i + 1, j + 1, be.ExamData[idx1].data[idx]);
                        else
                        {
                            StackPanel sp2 = new StackPanel();
                            sp2.Margin = new Thickness(2, 0, 1, 0);
                            sp2.Orientation = Orientation.Vertical;
                            Label la1 = new Label();
                            la1.Content = be.ExamData[idx1].data[idx];
                            la1.Padding = new Thickness(2d, 0, 1d, 0);
                            la1.Margin = new Thickness(2, 0, 1, 0);
                            la1.FontSize = 10;
                            la1.VerticalContentAlignment = System.Windows.VerticalAlignment.Center;
                            la1.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Right;
                            sp2.Children.Add(la1);
                            Label la2 = new Label();
                            la2.Content = be.ExamData[idx1].sub[idx];
                            la2.Padding = new Thickness(0, 0, 1, 0);
                            la2.Margin = new Thickness(0, -1, 1, 0);
                            la2.FontSize = 7;
                            la2.FontFamily = new FontFamily("Arial");
                            la2.VerticalContentAlignment = VerticalAlignment.Center;
                            la2.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Right;
                            sp2.Children.Add(la2);
                            sp2.SetValue(Grid.RowProperty, i + 1);
                            sp2.SetValue(Grid.ColumnProperty, j + 1);
                            this.grid3.Children.Add(sp2);
                        }
                    }
                }
                // Does the same as the tab4_8_n1 call, but for tab4_8_n2, once for every rendered
                // row of the second table.
                this.tab4_8_n2.SetData(be, DateRp, Counter, Sort);
            }
        }
        /// <summary>
        /// Adds a right-aligned 10-point label with text tx at (row, col) of whichever grid is
        /// passed in. The parameter named grid2 is this argument, not the field, so the second
        /// table's values reach grid3 through it.
        /// </summary>
        void SetLabel(Grid grid2, int row, int col, string tx)
        {
            Label lbbuf = new Label();
            lbbuf.Content = tx;
            lbbuf.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
            lbbuf.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Right;
            lbbuf.VerticalContentAlignment = System.Windows.VerticalAlignment.Center;
            lbbuf.FontSize = 10;
            lbbuf.Padding = new Thickness(2d, 0, 5d, 0);
            grid2.Children.Add(lbbuf);
            lbbuf.SetValue(Grid.RowProperty, row);
            lbbuf.SetValue(Grid.ColumnProperty, col);
        }
        /// <summary>
        /// Looks up name through grid1 and writes data into it, centred. If nothing by that name is
        /// found, or it is not a Label, the call does nothing, so header labels beyond Counter keep
        /// their XAML content.
        /// </summary>
        void SetLabel2(Grid grid1, string name, string data)
        {
            object a = grid1.FindName(name);
            if (a is Label)
            {
                Label lb1 = (Label)a;
                lb1.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
                lb1.VerticalContentAlignment = System.Windows.VerticalAlignment.Center;
                lb1.Content = data;
            }
        }
    }
}
