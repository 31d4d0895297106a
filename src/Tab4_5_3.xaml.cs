/*
 * Builds a one-month printable sheet that implements print_youshi. When the window loads, DataSet
 * fills grid2 with header text from mainWindow.profile and then with 31 bordered rows. Day rows
 * get a date cell, placeholder marks and a gray 1–6 legend. Both mainWindow and dt must be
 * assigned before the window loads, because Window_Loaded passes dt straight to DataSet.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Heart2 {
    public partial class Tab4_5_3 : Window, print_youshi {
        public MainWindow mainWindow { get; set; }
        public DateTime dt { get; set; }

        public Canvas Cvs1 { get { return canvas1; } }
        public Grid Grd1 { get { return grid1; } }
        public Grid Grd2 { get { return grid2; } }

        public Tab4_5_3() {
            InitializeComponent();
        }
        private void Window_Loaded(object sender, RoutedEventArgs e) {
            // The month comes from dt, and only its year and month are used below.
            DataSet(dt, 0);
        }
        public void DataSet(DateTime yymm, int sub) {
            // If f朝昼晩 is false, columns 3 and 4 get zero width, which hides the middle ":" and "・
            // ・" pair that SetLabel still places there. The other widths are fixed pixels, and
            // column 9 takes the remaining space.
            if(!mainWindow.f朝昼晩) {
                grid2.ColumnDefinitions[0].Width = new GridLength(47, GridUnitType.Pixel);
                grid2.ColumnDefinitions[1].Width = new GridLength(42, GridUnitType.Pixel);
                grid2.ColumnDefinitions[2].Width = new GridLength(87, GridUnitType.Pixel);
                grid2.ColumnDefinitions[3].Width = new GridLength(0, GridUnitType.Pixel);
                grid2.ColumnDefinitions[4].Width = new GridLength(0, GridUnitType.Pixel);
                grid2.ColumnDefinitions[5].Width = new GridLength(42, GridUnitType.Pixel);
                grid2.ColumnDefinitions[6].Width = new GridLength(87, GridUnitType.Pixel);
                grid2.ColumnDefinitions[7].Width = new GridLength(50, GridUnitType.Pixel);
                grid2.ColumnDefinitions[8].Width = new GridLength(61, GridUnitType.Pixel);
                grid2.ColumnDefinitions[9].Width = new GridLength(1, GridUnitType.Star);
            }

            // Each ReadString call takes a section, a key and the text to show when the profile
            // has no value. Labels 911–916 are numbered 1–6 to match the legend drawn in column 8.
            aux.Content = mainWindow.profile.ReadString("サブ", "名前", "その他");
            textBlock3.Text = yymm.ToString("yyyy年MM月分");
            label911.Content = "1." + mainWindow.profile.ReadString("チェック項目", "N1", "薬(朝)");
            label912.Content = "2." + mainWindow.profile.ReadString("チェック項目", "N2", "薬(昼)");
            label913.Content = "3." + mainWindow.profile.ReadString("チェック項目", "N3", "薬(晩)");
            label914.Content = "4." + mainWindow.profile.ReadString("チェック項目", "N4", "飲酒");
            label915.Content = "5." + mainWindow.profile.ReadString("チェック項目", "N5", "運動");
            label916.Content = "6." + mainWindow.profile.ReadString("チェック項目", "N6", "");

            // dt0 starts on the first of the month whatever day yymm holds. For a 30-day month,
            // end is 30.
            DateTime dt0 = new DateTime(yymm.Year, yymm.Month, 1);
            int end = DateTime.DaysInMonth(dt0.Year, dt0.Month);

            // The loop always builds 31 rows so the sheet keeps the same height every month. Rows
            // go into grid rows 3–33. grid2 is never cleared, so each DataSet call adds another
            // full set of children.
            for (int i = 0; i < 31; i++) {
                // 行の枠線の準備
                Border bd0 = new Border() {
                    BorderBrush = Brushes.Black,
                };
                // Only the last row (i == 30) gets a bottom edge of thickness 1, which closes the
                // table. Other rows use 0.5, so neighbouring rows share a thin line.
                if (i == 30) {
                    bd0.BorderThickness = new Thickness(1, 0, 0.5, 1);
                } else {
                    bd0.BorderThickness = new Thickness(1, 0, 0.5, 0.5);
                }
                grid2.Children.Add(bd0);
                // No column is set, so bd0 stays in column 0. That is where the date and the
                // weekend tint go, and it also supplies the table's left edge.
                bd0.SetValue(Grid.RowProperty, i + 3);

                // Columns 1–8 draw only right and bottom edges, because the left neighbour's right
                // edge already separates them. bd2 in column 9 draws the thicker outer right edge.
                for (int col = 1; col <= 8; col++) {
                    Border bd1 = new Border() {
                        BorderBrush = Brushes.Black,
                    };
                    if (i == 30) {
                        bd1.BorderThickness = new Thickness(0, 0, 0.5, 1);
                    } else {
                        bd1.BorderThickness = new Thickness(0, 0, 0.5, 0.5);
                    }
                    grid2.Children.Add(bd1);
                    bd1.SetValue(Grid.RowProperty, i + 3);
                    bd1.SetValue(Grid.ColumnProperty, col);
                }
                // 行の枠線の準備
                Border bd2 = new Border() {
                    BorderBrush = Brushes.Black,
                };
                if (i == 30) {
                    bd2.BorderThickness = new Thickness(0, 0, 1, 1);
                } else {
                    bd2.BorderThickness = new Thickness(0, 0, 1, 0.5);
                }
                grid2.Children.Add(bd2);
                bd2.SetValue(Grid.RowProperty, i + 3);
                bd2.SetValue(Grid.ColumnProperty, 9);

                // Rows after the month's last day keep only their borders; in a 30-day month, row
                // i == 30 stays blank. dt0 advances only inside this branch, so it always matches
                // row i.
                if (i < end) {
                    // 日曜日
                    if (dt0.DayOfWeek == DayOfWeek.Sunday) {
                        // The tint goes on bd0, so only the date cell in column 0 is coloured.
                        bd0.Background = Brushes.MistyRose;
                    }
                    // 土曜日
                    if (dt0.DayOfWeek == DayOfWeek.Saturday) {
                        bd0.Background = Brushes.Azure;
                    }

                    // 日付
                    Label date = new Label() {
                        Content = dt0.ToString("MM/dd(ddd)"),
                        Padding = new Thickness(2, 0, 2, 0),
                    };
                    // The Viewbox scales the date label down to fit the fixed-size cell.
                    Viewbox vb1 = new Viewbox();
                    vb1.Child = date;
                    grid2.Children.Add(vb1);
                    vb1.SetValue(Grid.RowProperty, i + 3);

                    // Columns 1–6 get three ":" and "・ ・" pairs in alternating order.
                    SetLabel(i + 3, 1, ":");
                    SetLabel(i + 3, 2, "・      ・");
                    SetLabel(i + 3, 3, ":");
                    SetLabel(i + 3, 4, "・      ・");
                    SetLabel(i + 3, 5, ":");
                    SetLabel(i + 3, 6, "・      ・");

                    // ラベル
                    Label label020 = new Label() {
                        Content = "1  2  3\n  4  5  6",
                        Padding = new Thickness(2, 0, 2, 0),
                        Foreground = Brushes.LightGray
                    };
                    // The light-gray legend in column 8 puts items 1–3 on one line and 4–6 on the
                    // next, matching the numbered header labels.
                    Viewbox vb0 = new Viewbox();
                    vb0.Child = label020;
                    grid2.Children.Add(vb0);
                    vb0.SetValue(Grid.RowProperty, i + 3);
                    vb0.SetValue(Grid.ColumnProperty, 8);

                    dt0 = dt0.AddDays(1);
                }
            }
        }
        /// <summary>
        /// Adds a new centred, unpadded label to grid2 at the given row and column on each call.
        /// Nothing is removed or reused.
        /// </summary>
        private void SetLabel(int row, int col,string tx) {
            Label label = new Label() {
                Content = tx,
                HorizontalContentAlignment = HorizontalAlignment.Center,
                VerticalContentAlignment = VerticalAlignment.Center,
                Padding = new Thickness(0),
            };
            grid2.Children.Add(label);
            label.SetValue(Grid.RowProperty, row);
            label.SetValue(Grid.ColumnProperty, col);
        }
    }
}
