/*
 * Builds a blank monthly record sheet for printing. The sheet is a grid of 31 bordered rows with
 * date labels, time-slot placeholders and check-item numbers for the days in the month. Header
 * labels come from profile entries with fixed fallbacks. mainWindow and dt must be assigned before
 * the window loads, because Window_Loaded passes dt to DataSet. The canvas and both grids are
 * exposed as properties for printing.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;


namespace Heart2
{
    public partial class Tab4_5_1 : Window, print_youshi
    {
        public Tab4_5_1()
        {
            InitializeComponent();
        }
        public MainWindow mainWindow { get; set; }    //外部アクセス用
        public DateTime dt { get; set; }

        public Canvas Cvs1
        {
            get
            {
                return canvas1;
            }
        }
        public Grid Grd1
        {
            get
            {
                return grid1;
            }
        }
        public Grid Grd2
        {
            get
            {
                return grid2;
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            DataSet(dt,0);
        }

        public void DataSet(DateTime yymm,int sub)
        {

            // Without the noon slot, columns 3 and 4 are collapsed and the other columns are given
            // fixed pixel widths. Otherwise the widths already set in markup are kept.
            if (!mainWindow.f朝昼晩)
            {
                grid2.ColumnDefinitions[0].Width = new GridLength(60, GridUnitType.Pixel);  //日
                grid2.ColumnDefinitions[1].Width = new GridLength(55, GridUnitType.Pixel);  //朝
                grid2.ColumnDefinitions[2].Width = new GridLength(112, GridUnitType.Pixel);  //朝
                grid2.ColumnDefinitions[3].Width = new GridLength(0, GridUnitType.Pixel);  //昼
                grid2.ColumnDefinitions[4].Width = new GridLength(0, GridUnitType.Pixel);  //昼
                grid2.ColumnDefinitions[5].Width = new GridLength(55, GridUnitType.Pixel);  //晩
                grid2.ColumnDefinitions[6].Width = new GridLength(112, GridUnitType.Pixel);  //晩
                grid2.ColumnDefinitions[7].Width = new GridLength(50, GridUnitType.Pixel);  //体調
                grid2.ColumnDefinitions[8].Width = new GridLength(61, GridUnitType.Pixel);
                grid2.ColumnDefinitions[9].Width = new GridLength(1, GridUnitType.Star);
            }

            aux.Content = mainWindow.profile.ReadString("サブ", "名前", "その他");

            textBlock3.Text = yymm.ToString("yyyy年MM月分");

            label911.Content = "1." + mainWindow.profile.ReadString("チェック項目", "N1", "薬(朝)");
            label912.Content = "2." + mainWindow.profile.ReadString("チェック項目", "N2", "薬(昼)");
            label913.Content = "3." + mainWindow.profile.ReadString("チェック項目", "N3", "薬(晩)");
            label914.Content = "4." + mainWindow.profile.ReadString("チェック項目", "N4", "飲酒");
            label915.Content = "5." + mainWindow.profile.ReadString("チェック項目", "N5", "運動");
            label916.Content = "6." + mainWindow.profile.ReadString("チェック項目", "N6", "");

            // Only the year and month of yymm are used; the sheet always starts on the 1st.
            DateTime firstDate = new DateTime(yymm.Year, yymm.Month, 1);
            int endDate = DateTime.DaysInMonth(firstDate.Year, firstDate.Month);
            // Borders are drawn for all 31 rows whatever the month's length, so every sheet has
            // the same table size. Rows past the month's end stay empty.
            for (int i = 0; i < 31; i++)
            {
                Border b = new Border();
                b.BorderBrush = Brushes.Black;
                // The final row gets a bottom thickness of 1, which closes the outer frame. Column
                // 0 carries the left edge and column 9 the right edge.
                if (i == 30) b.BorderThickness = new Thickness(1, 0, 0.5, 1);   //掲載最終日なら別扱い
                else b.BorderThickness = new Thickness(1, 0, 0.5, 0.5);   //最左列に罫線を引く
                grid2.Children.Add(b);
                // Data rows start at grid row 3, so day i is placed in row i + 3.
                b.SetValue(Grid.RowProperty, i + 3);

                for (int x = 1; x <= 8; x++)
                {
                    Border b2 = new Border();
                    b2.BorderBrush = Brushes.Black;
                    if (i == 30) b2.BorderThickness = new Thickness(0, 0, 0.5, 1);   //掲載最終日なら別扱い
                    else b2.BorderThickness = new Thickness(0, 0, 0.5, 0.5);
                    grid2.Children.Add(b2);
                    b2.SetValue(Grid.RowProperty, i + 3);
                    b2.SetValue(Grid.ColumnProperty, x);
                }
                Border b3 = new Border();
                b3.BorderBrush = Brushes.Black;
                if (i == 30) b3.BorderThickness = new Thickness(0, 0, 1, 1);   //掲載最終日なら別扱い
                else b3.BorderThickness = new Thickness(0, 0, 1, 0.5);
                grid2.Children.Add(b3);
                b3.SetValue(Grid.RowProperty, i + 3);
                b3.SetValue(Grid.ColumnProperty, 9);

                // Beyond the month's length only the borders remain. firstDate is not advanced for
                // these rows.
                if (i >= endDate) continue;

                // DayOfWeek value 0 is Sunday. Sundays are shaded MistyRose and Saturdays Azure,
                // on the date cell only.
                if ((int)firstDate.DayOfWeek == 0) b.Background = Brushes.MistyRose;
                if (firstDate.DayOfWeek == DayOfWeek.Saturday) b.Background = Brushes.Azure;

                Label lb = new Label();
                // The ddd part prints the abbreviated weekday name of the current culture.
                lb.Content = firstDate.ToString("MM/dd(ddd)");
                lb.Padding = new Thickness(2, 0, 2, 0);
                Viewbox vb = new Viewbox();
                vb.Child = lb;                                  //日付を設定
                grid2.Children.Add(vb);
                vb.SetValue(Grid.RowProperty, i + 3);

                // Columns 1 to 6 form three pairs, one per time slot, each a ":" cell and a "・ ・"
                // cell. Column 7 stays empty.
                SetLabel(i + 3, 1, ":");
                SetLabel(i + 3, 2, "・      ・");
                SetLabel(i + 3, 3, ":");
                SetLabel(i + 3, 4, "・      ・");
                SetLabel(i + 3, 5, ":");
                SetLabel(i + 3, 6, "・      ・");

                Label lb2 = new Label();
                // The six light-gray numbers in column 8 match the check items numbered 1 to 6 in
                // label911 to label916.
                lb2.Content = "1  2  3\n  4  5  6";
                lb2.Padding = new Thickness(2, 0, 2, 0);
                lb2.Foreground = Brushes.LightGray;
                Viewbox vb2 = new Viewbox();
                vb2.Child = lb2;
                grid2.Children.Add(vb2);
                vb2.SetValue(Grid.RowProperty, i + 3);
                vb2.SetValue(Grid.ColumnProperty, 8);

                firstDate = firstDate.AddDays(1);
            }
        }
        /// <summary>
        /// Places centred, unpadded text at the given cell of grid2. The text is wrapped in a
        /// Viewbox so it scales to the cell size.
        /// </summary>
        private void SetLabel(int row, int col, string tx)
        {
            Label lb = new Label();
            lb.Content = tx;
            lb.HorizontalContentAlignment = HorizontalAlignment.Center;
            lb.VerticalContentAlignment = VerticalAlignment.Center;
            lb.Padding = new Thickness(0);
            Viewbox vb = new Viewbox();
            vb.Child = lb;
            grid2.Children.Add(vb);
            vb.SetValue(Grid.RowProperty, row);
            vb.SetValue(Grid.ColumnProperty, col);
        }
    }
}
