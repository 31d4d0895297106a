/*
 * Builds a one-month daily record sheet on grid2 for printing. When the window loads it calls
 * DataSet with dt, which sizes the columns and fills the headers from the profile. It then adds 31
 * ruled rows from grid row 3, putting a date and blank fill-in marks only in the rows that fall
 * within the month. Printing code reaches the laid-out sheet through Cvs1, Grd1 and Grd2.
 * mainWindow must be assigned before the window loads, because DataSet reads its flag and its
 * profile.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;

using System.Windows.Controls.DataVisualization.Charting;
using System.Data;

namespace Heart2
{
    /// <summary>
    /// Tab4_5_2.xaml の相互作用ロジック
    /// </summary>
    public partial class Tab4_5_2 : Window, print_youshi, print_youshi2
    {
        /// <summary>
        /// Must be set before the window is loaded, because DataSet dereferences it for the layout
        /// flag and for every profile read.
        /// </summary>
        public MainWindow mainWindow { set; get; }
        /// <summary>
        /// Month to print; only its year and month matter, since DataSet always starts from day 1.
        /// </summary>
        public DateTime dt { set; get; }
        /// <summary>
        /// Read-only access to the XAML-defined canvas1 and, below, to grid1 and grid2, so printing
        /// code can take the filled sheet.
        /// </summary>
        public Canvas Cvs1
        {
            get { return canvas1; }
        }
        public Grid Grd1
        {
            get { return grid1; }
        }
        public Grid Grd2
        {
            get { return grid2; }
        }
        public int ItemType { get; set; } // Set by Tab4_B; this sheet does not use it.

        public Tab4_5_2()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Runs after construction, so mainWindow and dt, which are assigned after the constructor
        /// returns, are available to DataSet here.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            DataSet(dt, 0);
        }
        public void DataSet(DateTime yymm, int sub)
        {
            // When the flag is off, columns 5 to 8 collapse to zero width and hide the middle
            // group of fill-in cells built below, and column 15 takes the remaining width through
            // star sizing. When it is on, the XAML widths stay.
            if (mainWindow.f朝昼晩 == false)
            {
                grid2.ColumnDefinitions[0].Width = new System.Windows.GridLength(70, GridUnitType.Pixel);
                grid2.ColumnDefinitions[1].Width = new System.Windows.GridLength(50, GridUnitType.Pixel);
                grid2.ColumnDefinitions[2].Width = new System.Windows.GridLength(90, GridUnitType.Pixel);
                grid2.ColumnDefinitions[3].Width = new System.Windows.GridLength(90, GridUnitType.Pixel);
                grid2.ColumnDefinitions[4].Width = new System.Windows.GridLength(90, GridUnitType.Pixel);
                grid2.ColumnDefinitions[5].Width = new System.Windows.GridLength(0, GridUnitType.Pixel);
                grid2.ColumnDefinitions[6].Width = new System.Windows.GridLength(0, GridUnitType.Pixel);
                grid2.ColumnDefinitions[7].Width = new System.Windows.GridLength(0, GridUnitType.Pixel);
                grid2.ColumnDefinitions[8].Width = new System.Windows.GridLength(0, GridUnitType.Pixel);
                grid2.ColumnDefinitions[9].Width = new System.Windows.GridLength(50, GridUnitType.Pixel);
                grid2.ColumnDefinitions[10].Width = new System.Windows.GridLength(90, GridUnitType.Pixel);
                grid2.ColumnDefinitions[11].Width = new System.Windows.GridLength(90, GridUnitType.Pixel);
                grid2.ColumnDefinitions[12].Width = new System.Windows.GridLength(90, GridUnitType.Pixel);
                grid2.ColumnDefinitions[13].Width = new System.Windows.GridLength(50, GridUnitType.Pixel);
                grid2.ColumnDefinitions[14].Width = new System.Windows.GridLength(60, GridUnitType.Pixel);
                grid2.ColumnDefinitions[15].Width = new System.Windows.GridLength(1, GridUnitType.Star);
            }

            // Headers come from the profile with built-in defaults. The six check items are
            // numbered 1 to 6 to match the gray hint in column 14 of each dated row, and item 6
            // defaults to an empty name, which leaves just "6.".
            aux.Content = mainWindow.profile.ReadString("サブ", "名前", "その他");
            textBlock3.Text = yymm.ToString("yyyy年MM月分");
            label911.Content = "1." + mainWindow.profile.ReadString("チェック項目", "N1", "薬(朝)");
            label912.Content = "2." + mainWindow.profile.ReadString("チェック項目", "N2", "薬(昼)");
            label913.Content = "3." + mainWindow.profile.ReadString("チェック項目", "N3", "薬(晩)");
            label914.Content = "4." + mainWindow.profile.ReadString("チェック項目", "N4", "飲酒");
            label915.Content = "5." + mainWindow.profile.ReadString("チェック項目", "N5", "運動");
            label916.Content = "6." + mainWindow.profile.ReadString("チェック項目", "N6", "");

            // da walks the days of the month and n is the month's length. For example, February
            // 2024 gives n = 29, so rows i = 0..28 get dates while i = 29 and 30 stay ruled but
            // empty.
            DateTime da = new DateTime(yymm.Year, yymm.Month, 1);
            int n = DateTime.DaysInMonth(da.Year, da.Month);

            // Always 31 rows, grid rows 3 to 33, so every month gives a sheet of the same height;
            // loop index i maps to grid row i + 3.
            for (int i = 0; i < 31; i++)
            {
                // 年月日
                Border bdr = new Border();
                bdr.BorderBrush = System.Windows.Media.Brushes.Black;
                // The last row (i == 30) gets a 1-unit bottom edge that closes the table. Inner
                // lines are 0.5, while the left edge of column 0 and the right edge of column 15
                // are 1, which gives a heavier outer frame.
                if (i == 30)
                {
                    bdr.BorderThickness = new Thickness(1, 0, 0.5, 1);
                }
                else
                {
                    bdr.BorderThickness = new Thickness(1, 0, 0.5, 0.5);
                }
                // No column is set, so this border sits in column 0, the date column, and its
                // Background is what marks weekends below.
                grid2.Children.Add(bdr);
                bdr.SetValue(Grid.RowProperty, i + 3);

                // Columns 1 to 14 each draw only right and bottom lines, so neighbouring cells
                // share single lines instead of doubling them.
                for (int j = 1; j <= 14; j++)
                {
                    Border bdr1 = new Border();
                    bdr1.BorderBrush = System.Windows.Media.Brushes.Black;
                    if (i == 30)
                    {
                        bdr1.BorderThickness = new Thickness(0, 0, 0.5, 1);
                    }
                    else
                    {
                        bdr1.BorderThickness = new Thickness(0, 0, 0.5, 0.5);
                    }
                    grid2.Children.Add(bdr1);
                    bdr1.SetValue(Grid.RowProperty, i + 3);
                    bdr1.SetValue(Grid.ColumnProperty, j);
                }
                Border bdr2 = new Border();
                bdr2.BorderBrush = System.Windows.Media.Brushes.Black;
                if (i == 30)
                {
                    bdr2.BorderThickness = new Thickness(0, 0, 1, 1);
                }
                else
                {
                    bdr2.BorderThickness = new Thickness(0, 0, 1, 0.5);
                }
                grid2.Children.Add(bdr2);
                bdr2.SetValue(Grid.RowProperty, i + 3);
                bdr2.SetValue(Grid.ColumnProperty, 15);

                // Only days that exist in the month get content, and da is advanced only inside
                // this branch, so it stays in step with i.
                if (i < n)
                {
                    if (da.DayOfWeek == DayOfWeek.Sunday)
                    {
                        bdr.Background = System.Windows.Media.Brushes.MistyRose;
                    }
                    if (da.DayOfWeek == DayOfWeek.Saturday)
                    {
                        bdr.Background = System.Windows.Media.Brushes.Azure;
                    }
                    // The Viewbox scales the date label to fit the fixed column width; the weekday
                    // name follows the current culture's abbreviated names.
                    Label L0 = new Label();
                    L0.Content = da.ToString("MM/dd(ddd)");
                    L0.Padding = new Thickness(2, 0, 2, 0);
                    Viewbox v = new Viewbox();
                    v.Child = L0;
                    grid2.Children.Add(v);
                    v.SetValue(Grid.RowProperty, i + 3);

                    // Columns 1, 5 and 9 get ":" and the three columns after each get the dotted
                    // mark, which forms three identical groups. The middle group, columns 5 to 8,
                    // is the one hidden when the flag is off, and column 13 is left empty.
                    SetLabel(i + 3, 1, ":");
                    SetLabel(i + 3, 2, "・     ・");
                    SetLabel(i + 3, 3, "・     ・");
                    SetLabel(i + 3, 4, "・     ・");
                    SetLabel(i + 3, 5, ":");
                    SetLabel(i + 3, 6, "・     ・");
                    SetLabel(i + 3, 7, "・     ・");
                    SetLabel(i + 3, 8, "・     ・");
                    SetLabel(i + 3, 9, ":");
                    SetLabel(i + 3, 10, "・     ・");
                    SetLabel(i + 3, 11, "・     ・");
                    SetLabel(i + 3, 12, "・     ・");

                    // Light gray 1–6 hint in column 14, matching the numbered check-item headers
                    // set above.
                    Label LL = new Label();
                    LL.Content = "1  2  3\n  4  5  6";
                    LL.Padding = new Thickness(1, 0, 1, 0);
                    LL.HorizontalContentAlignment = HorizontalAlignment.Center;
                    LL.VerticalContentAlignment = VerticalAlignment.Center;
                    LL.FontSize = 12;
                    LL.Foreground = System.Windows.Media.Brushes.LightGray;
                    Viewbox v1 = new Viewbox();
                    v1.Child = LL;
                    grid2.Children.Add(v1);
                    v1.SetValue(Grid.RowProperty, i + 3);
                    v1.SetValue(Grid.ColumnProperty, 14);

                    da = da.AddDays(1);
                }
            }

        }
        /// <summary>
        /// Adds a centered 10-pt label with no padding at the given row and column of grid2. Each
        /// call adds a new child and nothing is cleared, so running DataSet twice would stack
        /// duplicate labels.
        /// </summary>
        void SetLabel(int row,int col,string tx)
        {
            Label Ltx = new Label();
            Ltx.Content = tx;
            Ltx.HorizontalContentAlignment = HorizontalAlignment.Center;
            Ltx.VerticalContentAlignment = VerticalAlignment.Center;
            Ltx.FontSize = 10;
            Ltx.Padding = new Thickness(0, 0, 0, 0);
            grid2.Children.Add(Ltx);
            Ltx.SetValue(Grid.RowProperty, row);
            Ltx.SetValue(Grid.ColumnProperty, col);

        }
    }
}
