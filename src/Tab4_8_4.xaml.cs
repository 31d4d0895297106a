/*
 * Builds one printable page of a blood-exam table. DataSet reads the exam data held by
 * mainWindow.tab6 and draws a fixed 30-row by 11-column ruled grid in grid2. It then writes date
 * headers into named labels in grid1 and fills item names and per-record values with coloured
 * markers into grid2. Finally it passes the same record range and order to tab4_8_m. SetLabel adds
 * value cells and SetLabel2 fills existing header labels.
 */
using System;
using System.Data;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Shapes;
using System.Windows.Automation;
using System.Windows.Automation.Peers;


namespace Heart2
{
    /// <summary>
    /// Tab4_8_4.xaml の相互作用ロジック
    /// </summary>
    public partial class Tab4_8_4 : Window, print_kensa
    {
        /// <summary>
        /// DataSet reads this through mainWindow.tab6.be with no null check, so it must be assigned
        /// before DataSet is called.
        /// </summary>
        public MainWindow mainWindow { get; set; }

        public System.Windows.Controls.Canvas Cvs1 { get { return canvas1; } }
        public System.Windows.Controls.Grid Grd1 { get { return grid1; } }
        public System.Windows.Controls.Grid Grd2 { get { return grid2; } }


        public Tab4_8_4()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// pg is the zero-based page of 30 items, DateRp is the index of the first exam record,
        /// Counter is the number of date columns, and Sort reverses the record order within that
        /// range.
        /// </summary>
        public void DataSet(int pg, int DateRp, int Counter, bool Sort)
        {
            BloodExamination be = mainWindow.tab6.be;
            int MAXHIKI = be.ExamItems.Length;
            // Ceiling of items divided by 30: 65 items gives 65/30+1 = 3 with remainder 5, so it
            // stays 3, while 60 items gives 3 and then drops to 2 because the remainder is 0.
            int MAXPAGE = (mainWindow.tab6.be.ExamItems.Length / 30) + 1;
            if (mainWindow.tab6.be.ExamItems.Length % 30 == 0)
                MAXPAGE--;
            // Shown one-based, so pg 0 of 3 pages prints "1/3".
            page1.Text = string.Format("{0}/{1}", pg + 1, MAXPAGE);
            // Clamps the column count to the records that exist: with 12 records, DateRp 8 and
            // Counter 10, Counter becomes 4. A negative result makes both later record loops do
            // nothing.
            if ((DateRp + Counter) > be.ExamData.Count)
                Counter = be.ExamData.Count - DateRp;
            //Linesは黒線等
            for (int i = 0; i < 30; i++)
            {
                // Ruling is drawn for all 30 rows and columns 0 to 10, whatever the item and
                // record counts, so a partial page still shows the full empty table. Rows start at
                // 1, leaving grid2 row 0 free. Row 29 gets a 1-unit bottom edge to close the
                // table.
                Border b1 = new Border();
                b1.BorderBrush = Brushes.Black;
                if (i == 29)
                    b1.BorderThickness = new Thickness(1, 0, 0.5, 1);
                else
                    b1.BorderThickness = new Thickness(1, 0, 0.5, 0.5);
                grid2.Children.Add(b1);
                b1.SetValue(Grid.RowProperty, i + 1);
                // Inner cells draw only right and bottom edges, so neighbouring cells share one
                // thin line instead of doubling it.
                for (int j = 1; j < 10; j++)
                {
                    Border b2 = new Border();
                    b2.BorderBrush = Brushes.Black;
                    if (i == 29)
                        b2.BorderThickness = new Thickness(0, 0, 0.5, 1);
                    else
                        b2.BorderThickness = new Thickness(0, 0, 0.5, 0.5);
                    grid2.Children.Add(b2);
                    b2.SetValue(Grid.RowProperty, i + 1);
                    b2.SetValue(Grid.ColumnProperty, j);
                }
                Border b3 = new Border();
                b3.BorderBrush = Brushes.Black;
                if (i == 29)
                    b3.BorderThickness = new Thickness(0, 0, 1, 1);
                else
                    b3.BorderThickness = new Thickness(0, 0, 1, 0.5);
                grid2.Children.Add(b3);
                b3.SetValue(Grid.RowProperty, i + 1);
                b3.SetValue(Grid.ColumnProperty, 10);
            }
            //日付設定
            for (int i = 0; i < Counter; i++)
            {
                // Maps column i to a record. With DateRp 4, Counter 3 and Sort true, columns 0, 1
                // and 2 show records 6, 5 and 4.
                int d = i + DateRp;
                if (Sort)
                    d = Counter - 1 - i + DateRp;
                if (be.ExamData.Count <= d)
                    break;
                // Header labels Lyy01, Ldd01 and so on must exist in the XAML. The date's first
                // four characters go to Lyy and everything from index 5 on goes to Ldd, skipping
                // index 4. Substring throws for a date shorter than four characters.
                string labelName = string.Format("Lyy{0:00}", i + 1);
                SetLabel2(grid1, labelName, be.ExamData[d].date.Substring(0, 4));
                labelName = string.Format("Ldd{0:00}", i + 1);
                SetLabel2(grid1, labelName, be.ExamData[d].date.Substring(5));
            }
            //項目設定
            for (int i = 0; i < 30; i++)
            {
                // Absolute item index: on pg 1, row i 0 is item 30.
                int index = pg * 30 + i;
                if (index >= MAXHIKI)
                    break;
                // An empty ExamReng entry gives a single name label. Otherwise the name is stacked
                // over the range text in smaller right-aligned Arial. ExamReng must be at least as
                // long as ExamItems.
                if (be.ExamReng[index] == "")
                {
                    Label l = new Label();
                    l.Content = be.ExamItems[index];
                    l.Padding = new Thickness(2, 0, 1, 0);
                    l.Margin = new Thickness(2, 1, 1, 1);
                    l.FontSize = 10;
                    l.VerticalContentAlignment = VerticalAlignment.Center;
                    l.Background = Brushes.Lavender;
                    grid2.Children.Add(l);
                    l.SetValue(Grid.RowProperty, i + 1);
                }
                else
                {
                    StackPanel sp5 = new StackPanel();
                    sp5.Margin = new Thickness(2, 1, 1, 1);
                    sp5.Orientation = System.Windows.Controls.Orientation.Vertical;
                    sp5.Background = Brushes.Lavender;
                    Label l1 = new Label();
                    l1.Content = be.ExamItems[index];
                    l1.Padding = new Thickness(2, 0, 1, 0);
                    l1.Margin = new Thickness(2, 1, 1, 1);
                    l1.FontSize = 10;
                    l1.VerticalContentAlignment = VerticalAlignment.Center;
                    sp5.Children.Add(l1);
                    Label l2 = new Label();
                    l2.Content = be.ExamReng[index];
                    l2.Padding = new Thickness(2, 0, 1, 0);
                    l2.Margin = new Thickness(2, 1, 1, 1);
                    l2.FontFamily = new FontFamily("Arial");
                    l2.FontSize = 8;
                    l2.VerticalContentAlignment = VerticalAlignment.Center;
                    l2.HorizontalContentAlignment = HorizontalAlignment.Right;
                    sp5.Children.Add(l2);
                    sp5.SetValue(Grid.RowProperty, i + 1);
                    grid2.Children.Add(sp5);
                }
                for (int j = 0; j < Counter; j++)
                {
                    // Uses the same mapping as the date headers, so each value sits under its own
                    // date.
                    int d = j + DateRp;
                    if (Sort)
                        d = Counter - 1 - j + DateRp;
                    if (be.ExamData.Count <= d) break;
                    // An empty value leaves the cell blank with no marker.
                    if (be.ExamData[d].data[index] == "")
                        continue;
                    // The rectangle is added before the value label, so the label draws on top of
                    // it. A colour code other than 1 or 2 leaves it unfilled and invisible.
                    Rectangle r = new Rectangle();
                    r.Margin = new Thickness(2, 2, 2, 2);
                    r.RadiusX = 3;
                    r.RadiusY = 3;
                    grid2.Children.Add(r);
                    r.SetValue(Grid.RowProperty, i + 1);
                    r.SetValue(Grid.ColumnProperty, j + 1);
                    if (be.ExamData[d].color[index] == 1)
                        r.Fill = Brushes.Gold;
                    if (be.ExamData[d].color[index] == 2)
                        r.Fill = Brushes.Pink;
                    // With no sub text, the value is one right-aligned label. Otherwise the value
                    // is stacked over the sub text in 8-point Arial.
                    if (be.ExamData[d].sub[index] == "")
                        SetLabel(grid2, i + 1, j + 1, be.ExamData[d].data[index]);
                    else
                    {
                        StackPanel sp4 = new StackPanel();
                        sp4.Margin = new Thickness(2, 1, 1, 1);
                        sp4.Orientation = System.Windows.Controls.Orientation.Vertical;
                        Label l3 = new Label();
                        l3.Content = be.ExamData[d].data[index];
                        l3.Padding = new Thickness(2, 0, 1, 0);
                        l3.Margin = new Thickness(2, 1, 1, 1);
                        l3.FontSize = 10;
                        l3.VerticalContentAlignment = VerticalAlignment.Center;
                        l3.HorizontalContentAlignment = HorizontalAlignment.Right;
                        sp4.Children.Add(l3);
                        Label l4 = new Label();
                        l4.Content = be.ExamData[d].sub[index];
                        l4.Padding = new Thickness(0, 0, 1, 0);
                        l4.Margin = new Thickness(0, 1, 1, 1);
                        l4.FontFamily = new FontFamily("Arial");
                        l4.FontSize = 8;
                        l4.VerticalContentAlignment = VerticalAlignment.Center;
                        l4.HorizontalContentAlignment = HorizontalAlignment.Right;
                        sp4.Children.Add(l4);
                        sp4.SetValue(Grid.RowProperty, i + 1);
                        sp4.SetValue(Grid.ColumnProperty, j + 1);
                        grid2.Children.Add(sp4);
                    }
                }
            }
            // Gives tab4_8_m the same range, clamped count and order, so it shows the same records
            // as the table.
            tab4_8_m.SetData(be, DateRp, Counter, Sort);
        }
        /// <summary>
        /// Right-aligns the value with 5 units of right padding and stretches the label to the full
        /// cell height.
        /// </summary>
        private void SetLabel(Grid grid2, int row, int col, string tx)
        {
            Label l = new Label();
            l.Content = tx;
            l.VerticalAlignment = VerticalAlignment.Stretch;
            l.HorizontalContentAlignment = HorizontalAlignment.Right;
            l.VerticalContentAlignment = VerticalAlignment.Center;
            l.FontSize = 10;
            l.Padding = new Thickness(2, 0, 5, 0);
            grid2.Children.Add(l);
            l.SetValue(Grid.RowProperty, row);
            l.SetValue(Grid.ColumnProperty, col);
        }
        /// <summary>
        /// Finds the label by XAML name. If the name is missing, FindName returns null, the type
        /// test fails and nothing happens, for example when Counter exceeds the number of defined
        /// header labels.
        /// </summary>
        private void SetLabel2(Grid grid1, string name, string data)
        {
            object label = grid1.FindName(name);
            if (label is Label)
            {
                Label l = (Label)label;
                l.HorizontalContentAlignment = HorizontalAlignment.Center;
                l.VerticalContentAlignment = VerticalAlignment.Center;
                l.Content = data;
            }
        }
    }
}
