/*
 * Fills a window with exam results from mainWindow.tab6.be, one page pair of 30 exam items per
 * call to DataSet. For each page it draws a 15-row bordered grid, writes the item names, and puts
 * one exam record per data column, with each record's date placed in named labels in grid1. Each
 * value sits in its cell over an optional coloured rounded backdrop. The first page goes into
 * grid2 and the second into grid3; when the items run out before the second page, HideSecondPage
 * hides it. mainWindow must be assigned before DataSet runs, and tab4_8_n1 and tab4_8_n2 receive
 * the same record range as the rows are drawn.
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
    /// Tab4_8_2.xaml の相互作用ロジック
    /// </summary>
    public partial class Tab4_8_2 : Window, print_kensa
    {
        /// <summary>
        /// Must be set by the caller before DataSet runs, since DataSet reads all of its exam data
        /// through mainWindow.tab6.be.
        /// </summary>
        public MainWindow mainWindow { get; set; }

        /// <summary>
        /// Read-only accessors that hand the XAML elements canvas1, grid1 and grid2 to outside
        /// code; grid3 is not exposed this way.
        /// </summary>
        public Canvas Cvs1 { get { return this.canvas1; } }
        public Grid   Grd1 { get { return this.grid1;   } }
        public Grid   Grd2 { get { return this.grid2;   } }

        public Tab4_8_2()
        {
            InitializeComponent();
        }

        /// <summary>
        /// pg is the page-pair index (pg 0 covers items 0 to 29, pg 1 covers 30 to 59), DateRp is
        /// the first exam record to show, Counter is how many records to show (one per data
        /// column), and Sort reverses their left-to-right order.
        /// </summary>
        public void DataSet(int pg, int DateRp, int Counter, bool Sort)
        {
            BloodExamination be = mainWindow.tab6.be;

            int total = be.ExamItems.Length;
            // Page count is total divided by 15, rounded up: 31 items give 31/15 + 1 = 3 pages,
            // while 30 items also give 3 at first and then drop to 2 because 30 % 15 is 0.
            int cnt = (mainWindow.tab6.be.ExamItems.Length / 15) + 1;
            if (mainWindow.tab6.be.ExamItems.Length % 15 == 0) { cnt = cnt - 1; }
            // Page numbers are 1-based within the pair, so pg 1 labels its two pages 3/cnt and
            // 4/cnt.
            this.page1.Text = string.Format("{0}/{1}", (pg * 2) + 1, cnt);
            this.page2.Text = string.Format("{0}/{1}", (pg * 2) + 2, cnt);

            // Clamps Counter so the record range never reads past ExamData: 10 records with DateRp
            // 8 and Counter 5 leave Counter at 2. If DateRp already exceeds the record count,
            // Counter turns negative and every record loop below is skipped.
            if (DateRp + Counter > be.ExamData.Count)
            {
                Counter = be.ExamData.Count - DateRp;
            }

            int ix;

            // Draws the cell borders of the first page before any content. Column 0 gets a left
            // edge of 1, column 10 a right edge of 1, and row 14 a bottom edge of 1, so the 0.5
            // inner lines meet a thicker frame. Grid rows start at 1, leaving row 0 of grid2 free.
            for (int row = 0; row < 15; row++)
            {
                Border border = new Border();
                border.BorderBrush = Brushes.Black;
                if (row == 14)
                {
                    border.BorderThickness = new Thickness(1, 0, 0.5, 1);
                }
                else
                {
                    border.BorderThickness = new Thickness(1, 0, 0.5, 0.5);
                }
                grid2.Children.Add(border);
                border.SetValue(Grid.RowProperty, (int)(row + 1));
                for (int col = 1; col < 10; col++)
                {
                    Border b = new Border();
                    b.BorderBrush = Brushes.Black;
                    if (row == 14)
                    {
                        b.BorderThickness = new Thickness(0, 0, 0.5, 1);
                    }
                    else
                    {
                        b.BorderThickness = new Thickness(0, 0, 0.5, 0.5);
                    }
                    grid2.Children.Add(b);
                    b.SetValue(Grid.RowProperty, (int)(row + 1));
                    b.SetValue(Grid.ColumnProperty, (int)(col));
                }
                Border c = new Border();
                c.BorderBrush = Brushes.Black;
                if (row == 14)
                {
                    c.BorderThickness = new Thickness(0, 0, 1, 1);
                }
                else
                {
                    c.BorderThickness = new Thickness(0, 0, 1, 0.5);
                }
                grid2.Children.Add(c);
                c.SetValue(Grid.RowProperty, (int)(row + 1));
                c.SetValue(Grid.ColumnProperty, (int)10);
            }

            // 年月日データ
            for (int ix2 = 0; ix2 < Counter; ix2++)
            {
                // With Sort true the index runs backwards: DateRp 3 and Counter 4 give records 3,
                // 4, 5, 6 from left to right normally, and 6, 5, 4, 3 when sorted.
                int rp = ix2 + DateRp;
                if (Sort == true) { rp = Counter - 1 - ix2 + DateRp; }
                // Extra guard against reading past ExamData, on top of the clamp above.
                if (be.ExamData.Count <= rp) { break; }

                // Labels Lyy01, Ldd01 and so on must exist as named elements in grid1. The year is
                // the first four characters of date, and the rest starts at index 5, skipping the
                // character at index 4. Each date must therefore be at least five characters long.
                String Name = string.Format("Lyy{0:00}", ix2 + 1);
                SetLabel2(this.grid1, Name, be.ExamData[rp].date.Substring(0, 4));
                String Name2 = string.Format("Ldd{0:00}", ix2 + 1);
                SetLabel2(this.grid1, Name2, be.ExamData[rp].date.Substring(5));
            }

            for (int row = 0; row < 15; row++)
            {

                // Item index on the first page. Reaching the end of the items here means the pair
                // has 15 or fewer items, so the second page is hidden and DataSet stops.
                ix = (pg * 30) + row;
                if (ix >= total)
                {
                    HideSecondPage();
                    return;
                }

                // An item with no ExamReng text gets a single lavender label. Otherwise the name
                // and an 8-point right-aligned ExamReng line are stacked in one lavender panel,
                // with the negative top margin pulling the small line up under the name.
                if (be.ExamReng[ix] == "")
                {
                    Label Label1_1 = new Label();
                    Label1_1.Content = be.ExamItems[ix];
                    Label1_1.Padding = new Thickness(2, 0, 1, 0);
                    Label1_1.Margin = new Thickness(2, 1, 1, 1);
                    Label1_1.FontSize = 12;
                    Label1_1.VerticalContentAlignment = VerticalAlignment.Center;
                    Label1_1.Background = Brushes.Lavender;
                    grid2.Children.Add(Label1_1);
                    Label1_1.SetValue(Grid.RowProperty, (int)(row + 1));
                }
                else
                {
                    StackPanel sp = new StackPanel();
                    sp.Margin = new Thickness(2, 1, 1, 1);
                    sp.Orientation = Orientation.Vertical;
                    sp.Background = Brushes.Lavender;

                    Label Label1_1 = new Label();
                    Label1_1.Content = be.ExamItems[ix];
                    Label1_1.Padding = new Thickness(2, 0, 1, 0);
                    Label1_1.Margin = new Thickness(2, 0, 1, 1);
                    Label1_1.FontSize = 12;
                    Label1_1.VerticalContentAlignment = VerticalAlignment.Center;
                    sp.Children.Add(Label1_1);


                    Label Label1_2 = new Label();
                    Label1_2.Content = be.ExamReng[ix];
                    Label1_2.Padding = new Thickness(2, 0, 1, 0);
                    Label1_2.Margin = new Thickness(2, -3, 1, 1);
                    Label1_2.FontSize = 8;
                    Label1_2.VerticalContentAlignment = VerticalAlignment.Center;
                    Label1_2.HorizontalContentAlignment = HorizontalAlignment.Right;
                    sp.Children.Add(Label1_2);

                    sp.SetValue(Grid.RowProperty, (int)(row + 1));
                    grid2.Children.Add(sp);
                }

                // One data column per record: column ix2+1 lines up with the date label numbered
                // ix2+1, because both loops use the same rp ordering.
                for (int ix2 = 0; ix2 < Counter; ix2++)
                {
                    int rp = ix2 + DateRp;
                    if (Sort == true) { rp = Counter - 1 - ix2 + DateRp; }
                    if (be.ExamData.Count <= rp) { break; }

                    // データ
                    if (be.ExamData[rp].data[ix] != "")
                    {
                        var rectangle = new Rectangle();
                        rectangle.Margin = new Thickness(2, 2, 2, 2);
                        rectangle.RadiusX = 3;
                        rectangle.RadiusY = 3;
                        grid2.Children.Add(rectangle);
                        rectangle.SetValue(Grid.RowProperty, (int)(row + 1));
                        rectangle.SetValue(Grid.ColumnProperty, (int)(ix2 + 1));
                        if (be.ExamData[rp].color[ix] == 1) { rectangle.Fill = Brushes.Gold; }
                        if (be.ExamData[rp].color[ix] == 2) { rectangle.Fill = Brushes.Pink; }

                        // A value without sub text goes through SetLabel. A value with sub text is
                        // stacked right-aligned in the cell, with an 8-point sub line under it.
                        if (be.ExamData[rp].sub[ix] == "")
                        {
                            SetLabel(this.grid2, row + 1, ix2 + 1, be.ExamData[rp].data[ix]);
                        }
                        else
                        {
                            StackPanel sp = new StackPanel();
                            sp.Margin = new Thickness(2, 0, 1, 1);
                            sp.Orientation = Orientation.Vertical;

                            Label A1 = new Label();
                            A1.Content = be.ExamData[rp].data[ix];
                            A1.Padding = new Thickness(0, 0, 1, 0);
                            A1.Margin = new Thickness(2, 1, 1, 1);
                            A1.FontSize = 12;
                            A1.VerticalContentAlignment = VerticalAlignment.Center;
                            A1.HorizontalContentAlignment = HorizontalAlignment.Right;
                            sp.Children.Add(A1);

                            Label A2 = new Label();
                            A2.Content = be.ExamData[rp].sub[ix];
                            A2.Padding = new Thickness(0, 0, 1, 0);
                            A2.Margin = new Thickness(2, -2, 1, 1);
                            A2.FontSize = 8;
                            A2.VerticalContentAlignment = VerticalAlignment.Center;
                            A2.HorizontalContentAlignment = HorizontalAlignment.Right;
                            sp.Children.Add(A2);

                            sp.SetValue(Grid.RowProperty, (int)(row + 1));
                            sp.SetValue(Grid.ColumnProperty, (int)(ix2 + 1));
                            grid2.Children.Add(sp);
                        }
                    }
                }

                // Runs after each drawn row, passing the same record range and order to tab4_8_n1.
                // It never runs if the first page returns at row 0, for example when there are no
                // items.
                tab4_8_n1.SetData(be, DateRp, Counter, Sort);
            }

            // Index of the first item on the second page: with 20 items and pg 0 it is 15, so the
            // second page shows items 15 to 19.
            ix = (pg * 30) + 15;
            if (ix >= total)
            {
                HideSecondPage();
                return;
            }


            // Same border frame as the first page, drawn into grid3.
            for (int row = 0; row < 15; row++)
            {
                Border border = new Border();
                border.BorderBrush = Brushes.Black;
                if (row == 14)
                {
                    border.BorderThickness = new Thickness(1, 0, 0.5, 1);
                }
                else
                {
                    border.BorderThickness = new Thickness(1, 0, 0.5, 0.5);
                }
                grid3.Children.Add(border);
                border.SetValue(Grid.RowProperty, (int)(row + 1));
                for (int col = 1; col < 10; col++)
                {
                    Border b = new Border();
                    b.BorderBrush = Brushes.Black;
                    if (row == 14)
                    {
                        b.BorderThickness = new Thickness(0, 0, 0.5, 1);
                    }
                    else
                    {
                        b.BorderThickness = new Thickness(0, 0, 0.5, 0.5);
                    }
                    grid3.Children.Add(b);
                    b.SetValue(Grid.RowProperty, (int)(row + 1));
                    b.SetValue(Grid.ColumnProperty, (int)(col));
                }
                Border c = new Border();
                c.BorderBrush = Brushes.Black;
                if (row == 14)
                {
                    c.BorderThickness = new Thickness(0, 0, 1, 1);
                }
                else
                {
                    c.BorderThickness = new Thickness(0, 0, 1, 0.5);
                }
                grid3.Children.Add(c);
                c.SetValue(Grid.RowProperty, (int)(row + 1));
                c.SetValue(Grid.ColumnProperty, (int)10);
            }

            // 年月日データ
            for (int ix2 = 0; ix2 < Counter; ix2++)
            {
                int rp = ix2 + DateRp;
                if (Sort == true) { rp = Counter - 1 - ix2 + DateRp; }
                if (be.ExamData.Count <= rp) { break; }

                // Second-page date labels are numbered from 21 (Lyy21, Ldd21 and so on), so grid1
                // must hold a second set of names. The records shown are the same ones as on the
                // first page.
                String Name = string.Format("Lyy{0:00}", ix2 + 21);
                SetLabel2(this.grid1, Name, be.ExamData[rp].date.Substring(0, 4));
                String Name2 = string.Format("Ldd{0:00}", ix2 + 21);
                SetLabel2(this.grid1, Name2, be.ExamData[rp].date.Substring(5));
            }

            for (int row = 0; row < 15; row++)
            {

                ix = (pg * 30) + row + 15;
                // Unlike the first page, running out of items here only stops the rows with break.
                // The second page stays visible and partly filled.
                if (ix >= total) { break; }

                if (be.ExamReng[ix] == "")
                {
                    Label Label1_1 = new Label();
                    Label1_1.Content = be.ExamItems[ix];
                    Label1_1.Padding = new Thickness(2, 0, 1, 0);
                    Label1_1.Margin = new Thickness(2, 1, 1, 1);
                    Label1_1.FontSize = 12;
                    Label1_1.VerticalContentAlignment = VerticalAlignment.Center;
                    Label1_1.Background = Brushes.Lavender;
                    grid3.Children.Add(Label1_1);
                    Label1_1.SetValue(Grid.RowProperty, (int)(row + 1));
                }
                else
                {
                    StackPanel sp = new StackPanel();
                    sp.Margin = new Thickness(2, 1, 1, 1);
                    sp.Orientation = Orientation.Vertical;
                    sp.Background = Brushes.Lavender;

                    Label Label1_1 = new Label();
                    Label1_1.Content = be.ExamItems[ix];
                    Label1_1.Padding = new Thickness(2, 0, 1, 0);
                    Label1_1.Margin = new Thickness(2, 1, 1, 1);
                    Label1_1.FontSize = 12;
                    Label1_1.VerticalContentAlignment = VerticalAlignment.Center;
                    sp.Children.Add(Label1_1);


                    Label Label1_2 = new Label();
                    Label1_2.Content = be.ExamReng[ix];
                    Label1_2.Padding = new Thickness(2, 0, 1, 0);
                    Label1_2.Margin = new Thickness(2, -2, 1, 1);
                    Label1_2.FontSize = 8;
                    Label1_2.VerticalContentAlignment = VerticalAlignment.Center;
                    Label1_2.HorizontalContentAlignment = HorizontalAlignment.Right;

                    sp.Children.Add(Label1_2);
                    sp.SetValue(Grid.RowProperty, (int)(row + 1));
                    grid3.Children.Add(sp);
                }

                for (int ix2 = 0; ix2 < Counter; ix2++)
                {
                    int rp = ix2 + DateRp;
                    if (Sort == true) { rp = Counter - 1 - ix2 + DateRp; }
                    if (be.ExamData.Count <= rp) { break; }

                    // データ
                    if (be.ExamData[rp].data[ix] != "")
                    {
                        var rectangle = new Rectangle();
                        rectangle.Margin = new Thickness(2, 2, 2, 2);
                        rectangle.RadiusX = 3;
                        rectangle.RadiusY = 3;
                        grid3.Children.Add(rectangle);
                        rectangle.SetValue(Grid.RowProperty, (int)(row + 1));
                        rectangle.SetValue(Grid.ColumnProperty, (int)(ix2 + 1));
                        if (be.ExamData[rp].color[ix] == 1) { rectangle.Fill = Brushes.Gold; }
                        if (be.ExamData[rp].color[ix] == 2) { rectangle.Fill = Brushes.Pink; }

                        if (be.ExamData[rp].sub[ix] == "")
                        {
                            SetLabel(this.grid3, row + 1, ix2 + 1, be.ExamData[rp].data[ix]);
                        }
                        else
                        {
                            StackPanel sp = new StackPanel();
                            sp.Margin = new Thickness(2, 1, 1, 1);
                            sp.Orientation = Orientation.Vertical;

                            Label A1 = new Label();
                            A1.Content = be.ExamData[rp].data[ix];
                            A1.Padding = new Thickness(0, 0, 1, 0);
                            A1.Margin = new Thickness(2, 0, 1, 1);
                            A1.FontSize = 12;
                            A1.VerticalContentAlignment = VerticalAlignment.Center;
                            A1.HorizontalContentAlignment = HorizontalAlignment.Right;
                            sp.Children.Add(A1);

                            Label A2 = new Label();
                            A2.Content = be.ExamData[rp].sub[ix];
                            A2.Padding = new Thickness(0, 0, 1, 0);
                            A2.Margin = new Thickness(2, -3, 1, 1);
                            A2.FontSize = 8;
                            A2.VerticalContentAlignment = VerticalAlignment.Center;
                            A2.HorizontalContentAlignment = HorizontalAlignment.Right;
                            sp.Children.Add(A2);

                            sp.SetValue(Grid.RowProperty, (int)(row + 1));
                            sp.SetValue(Grid.ColumnProperty, (int)(ix2 + 1));
                            grid3.Children.Add(sp);
                        }
                    }

                }
                // As on the first page, this is called after each drawn row, here for tab4_8_n2.
                tab4_8_n2.SetData(be, DateRp, Counter, Sort);
            }

        }

        /// <summary>
        /// Hides every element tied to the second page, including its page number and tab4_8_n2, so
        /// a single-page result shows only the first page.
        /// </summary>
        private void HideSecondPage()
        {
            grid3.Visibility = Visibility.Hidden;
            cyrt.Visibility = Visibility.Hidden;
            page2.Visibility = Visibility.Hidden;
            tab4_8_n2.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Places one right-aligned 12-point value label at the given row and column, stretched to
        /// the row height. The grid parameter shadows the grid2 field, so callers pass either grid2
        /// or grid3.
        /// </summary>
        private void SetLabel(Grid grid2, int row, int col, String tx)
        {
            Label l = new Label();

            l.Content = tx;
            l.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
            l.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Right;
            l.VerticalContentAlignment = System.Windows.VerticalAlignment.Center;
            l.FontSize = 12;
            l.Padding = new Thickness(2, 0, 5, 0);

            grid2.Children.Add(l);
            l.SetValue(Grid.RowProperty, row);
            l.SetValue(Grid.ColumnProperty, col);
        }

        /// <summary>
        /// Looks the name up with FindName in grid1's name scope and sets centred content. A name
        /// that is missing or does not refer to a Label is silently ignored.
        /// </summary>
        private void SetLabel2(Grid grid1, string name, string data)
        {
            object aLabel = grid1.FindName(name);
            if (aLabel is Label)
            {
                Label theLabel = (Label)aLabel;
                theLabel.HorizontalContentAlignment = HorizontalAlignment.Center;
                theLabel.VerticalContentAlignment = VerticalAlignment.Center;
                theLabel.Content = data;
            }
        }

    }
}
