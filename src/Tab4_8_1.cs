/*
 * Renders one page of blood examination results as a WPF table, with exam items as rows and exam
 * dates as columns. DataSet does all the work: it reads the BloodExamination held by
 * mainWindow.tab6, draws the cell borders in grid2, writes the date headers into named labels in
 * grid1, and then adds item names and values to grid2. It ends by passing the same date window to
 * tab4_8_m. mainWindow must be assigned before DataSet is called, because DataSet dereferences it
 * straight away.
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
    /// tab4_8_1 a4.xaml の相互作用ロジック
    /// </summary>
    public partial class Tab4_8_1 : Window,print_kensa 
    {
        public MainWindow mainWindow { get; set; }

        /// <summary>
        /// These expose the XAML-named canvas and grids to callers outside the window.
        /// </summary>
        public Canvas Cvs1 { get { return canvas1; } }
        public System.Windows.Controls.Grid Grd1 { get { return grid1; } }
        public System.Windows.Controls.Grid Grd2 { get { return grid2; } }


        public Tab4_8_1()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
        }


        /// <summary>
        /// pg is the zero-based page of items, and each page holds 30 rows. DateRp is the index of
        /// the first date column and Counter is how many dates to show. When Sort is true, the
        /// dates within that window appear newest-index first.
        /// </summary>
        public void DataSet(int pg, int DateRp, int Counter, bool Sort)
        {
            BloodExamination bexam = mainWindow.tab6.be;

            int iLength = bexam.ExamItems.Length;
            // This is a ceiling division. With 60 items it gives 60/30+1=3, and the next line
            // corrects that to 2. With 61 items it gives 3. With 0 items the result is 0, so the
            // page label reads "1/0".
            int pg1 = mainWindow.tab6.be.ExamItems.Length / 30 + 1;
            if (mainWindow.tab6.be.ExamItems.Length % 30 == 0) pg1--;
            page1.Text = string.Format("{0}/{1}", pg + 1, pg1);

            // This clamps the date window to the data that exists. For example, with 12 dates,
            // DateRp 8 and Counter 9, Counter becomes 4. All later loops rely on this clamped
            // value.
            if (DateRp + Counter > bexam.ExamData.Count)
            {
                Counter = bexam.ExamData.Count - DateRp;
            }

            // The borders for all 30 rows are drawn even on a short last page. Row 0 is left for
            // the header, so item i sits in row i+1.
            for (int i = 0; i < 30; i++)
            {
                //検査項目の枠線
                Border b = new Border();
                b.BorderBrush = Brushes.Black;
                // Only the bottom row gets a full 1-unit bottom edge, which closes the table. The
                // other rows use 0.5 so that the edges of neighbouring cells add up to an even
                // line.
                if (i == 29)
                {
                    b.BorderThickness = new Thickness(1, 0, 0.5, 1);
                }
                else
                {
                    b.BorderThickness = new Thickness(1, 0, 0.5, 0.5);
                }
                grid2.Children.Add(b);
                Grid.SetRow(b, i + 1);

                //枠線
                for (int j = 1; j < 10; j++)
                {
                    Border b2 = new Border();
                    b2.BorderBrush = Brushes.Black;
                    if (i == 29)
                    {
                        b2.BorderThickness = new Thickness(0, 0, 0.5, 1);
                    }
                    else
                    {
                        b2.BorderThickness = new Thickness(0, 0, 0.5, 0.5);
                    }
                    grid2.Children.Add(b2);
                    Grid.SetRow(b2, i + 1);
                    Grid.SetColumn(b2, j);
                }

                Border b3 = new Border();
                b3.BorderBrush = Brushes.Black;
                if (i == 29)
                {
                    b3.BorderThickness = new Thickness(0, 0, 1, 1);
                }
                else
                {
                    b3.BorderThickness = new Thickness(0, 0, 1, 0.5);
                }
                grid2.Children.Add(b3);
                Grid.SetRow(b3, i + 1);
                Grid.SetColumn(b3, 10);
            }

            for (int i = 0; i < Counter; i++)
            {
                int j = i + DateRp;
                // This reverses the order inside the window. With DateRp 8 and Counter 4, i=0
                // reads date 11 and i=3 reads date 8.
                if (Sort) j = Counter - 1 - i + DateRp;
                string Lyyxx = string.Format("Lyy{0:00}", i + 1);
                // The first four characters of the date go to the year label and everything from
                // index 5 onward goes to the day label. Each date string therefore needs at least
                // five characters.
                SetLabel2(grid1, Lyyxx, bexam.ExamData[j].date.Substring(0, 4));
                string Lddxx = string.Format("Ldd{0:00}", i + 1);
                SetLabel2(grid1, Lddxx, bexam.ExamData[j].date.Substring(5));
            }



            for (int i = 0; i < 30; i++)
            {
                int j = pg * 30 + i;
                // The last page stops at the final item instead of filling all 30 rows.
                if (j >= iLength) break;

                // An item with an empty range string gets a single name label. Otherwise the range
                // is stacked under the name in a smaller font, aligned right.
                if (bexam.ExamReng[j] == "")
                {
                    Label l2 = new Label();
                    l2.Content = bexam.ExamItems[j];
                    l2.Padding = new Thickness(2, 0, 1, 0);
                    l2.Margin = new Thickness(2, 1, 1, 1);
                    l2.FontSize = 12;
                    l2.VerticalContentAlignment = VerticalAlignment.Center;
                    l2.Background = Brushes.Lavender;
                    grid2.Children.Add(l2);
                    Grid.SetRow(l2, i + 1);

                }
                else
                {
                    StackPanel s4 = new StackPanel();
                    s4.Margin = new Thickness(2, 1, 1, 1);
                    s4.Orientation = System.Windows.Controls.Orientation.Vertical;
                    s4.Background = Brushes.Lavender;
                    Label l3 = new Label();
                    l3.Content = bexam.ExamItems[j];
                    l3.Padding = new Thickness(2, 0, 1, 0);
                    l3.Margin = new Thickness(2, 1, 1, 1);
                    l3.FontSize = 12;
                    l3.VerticalContentAlignment = VerticalAlignment.Center;
                    s4.Children.Add(l3);
                    Label l4 = new Label();
                    l4.Content = bexam.ExamReng[j];
                    l4.Padding = new Thickness(2, 0, 1, 0);
                    l4.Margin = new Thickness(2, 1, 1, 1);
                    l4.FontSize =8;
                    l4.VerticalContentAlignment = VerticalAlignment.Center;
                    l4.HorizontalContentAlignment = HorizontalAlignment.Right;
                    s4.Children.Add(l4);
                    Grid.SetRow(s4, i + 1);
                    grid2.Children.Add(s4);
                }

                for (int k = 0; k < Counter; k++)
                {
                    int l = k + DateRp;
                    // This uses the same reversal as the date header, so each value lands under
                    // its own date.
                    if (Sort) l = Counter - 1 - k + DateRp;
                    if (bexam.ExamData.Count <= l) break;
                    // Empty values leave the cell blank, with no rectangle and no label.
                    if (bexam.ExamData[l].data[j] != "")
                    {

                        Rectangle r = new Rectangle();
                        r.Margin = new Thickness(2, 2, 2, 2);
                        r.RadiusX = 3;
                        r.RadiusY = 3;
                        grid2.Children.Add(r);
                        Grid.SetRow(r, i + 1);
                        Grid.SetColumn(r, k + 1);
                        // A color code of 1 fills the cell gold and 2 fills it pink. Any other
                        // code leaves the rounded rectangle unfilled.
                        if (bexam.ExamData[l].color[j] == 1) r.Fill = Brushes.Gold;
                        if (bexam.ExamData[l].color[j] == 2) r.Fill = Brushes.Pink;
                        // When there is no sub text, the value is written as a single label. When
                        // sub text exists, it is stacked beneath the value in 8-point type.
                        if (bexam.ExamData[l].sub[j] == "")
                        {
                            SetLabel(grid2, i + 1, k + 1, bexam.ExamData[l].data[j]);
                        }
                        else
                        {

                            StackPanel s4 = new StackPanel();
                            s4.Margin = new Thickness(2, 1, 1, 1);
                            s4.Orientation = System.Windows.Controls.Orientation.Vertical;
                            Label l3 = new Label();
                            l3.Content = bexam.ExamData[l].data[j];
                            l3.Padding = new Thickness(0, 0, 1, 0);
                            l3.Margin = new Thickness(2, 1, 1, 1);
                            l3.FontSize = 12;
                            l3.VerticalContentAlignment = VerticalAlignment.Center;
                            l3.HorizontalContentAlignment = HorizontalAlignment.Right;
                            s4.Children.Add(l3);
                            Label l4 = new Label();
                            l4.Content = bexam.ExamData[l].sub[j];
                            l4.Padding = new Thickness(0, 0, 1, 0);
                            l4.Margin = new Thickness(2, -1, 1, 1);
                            l4.FontSize = 8;
                            l4.VerticalContentAlignment = VerticalAlignment.Center;
                            l4.HorizontalContentAlignment = HorizontalAlignment.Right;
                            s4.Children.Add(l4);
                            Grid.SetRow(s4, i + 1);
                            Grid.SetColumn(s4, k + 1);
                            grid2.Children.Add(s4);
                        }
                    }
                }
            }

            // The companion element receives the clamped Counter, not the value the caller passed
            // in.
            tab4_8_m.SetData(bexam, DateRp, Counter, Sort);
        }

        /// <summary>
        /// This adds a right-aligned value label that stretches vertically in the given cell.
        /// </summary>
        private void SetLabel(Grid grid2, int row, int col, string tx)
        {
            Label l = new Label();
            l.Content = tx;
            l.VerticalAlignment = System.Windows.VerticalAlignment.Stretch;
            l.HorizontalContentAlignment = HorizontalAlignment.Right;
            l.VerticalContentAlignment = System.Windows.VerticalAlignment.Center;
            l.FontSize = 12;
            l.Padding = new System.Windows.Thickness(2, 0, 5, 0);
            grid2.Children.Add(l);
            Grid.SetRow(l, row);
            Grid.SetColumn(l, col);

        }

        private void SetLabel2(Grid grid1, string name, string data)
        {
            // A name that is missing, or that does not refer to a Label, is ignored without any
            // error. Because of this, date slots that have no matching label are simply left
            // unset.
            object obj = grid1.FindName(name);
            if (obj is Label)
            {
                Label lb = (Label)obj;
                lb.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
                lb.VerticalContentAlignment = System.Windows.VerticalAlignment.Center;
                lb.Content = data;
            }
        }
    }
}
