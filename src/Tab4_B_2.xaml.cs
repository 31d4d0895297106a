/*
 * A WPF window that fills a monthly calendar grid. It exposes its canvas and two grids through
 * read-only properties. DataSet writes the month heading into textBlock3 and sets grid2's column
 * widths from ItemType. It then walks each day of the month and finds labels and borders in grid1
 * by name. For each day it sets the day number and weekday text, and it tints the borders of
 * Saturdays and Sundays.
 */
using System;
using System.Data;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;

namespace Heart2
{
    public partial class Tab4_B_2 : Window, print_youshi2
    {
        public MainWindow mainWindow { set; get; }
        public DateTime dt { set; get; }

        /// <summary>
        /// DataSet is the only place that reads ItemType, so set it before calling DataSet. Any
        /// value other than 0 or 1 leaves grid2's column widths as the XAML lays them out.
        /// </summary>
        public int ItemType { get; set; }     /// 0: A4縦 1:A4横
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
        public Tab4_B_2()
        {
            this.InitializeComponent();
        }

        public void DataSet(DateTime yymm, int sub)
        {
            textBlock3.Text = yymm.ToString("yyyy年MM月分");

            // Column 0 is never resized. Layout 0 collapses columns 3, 4, 6 and 7 to zero width.
            // Layout 1 shows columns 1 to 5 at alternating widths of 100 and 20, and hides columns
            // 6 and 7.
            if (ItemType == 0)
            {
                grid2.ColumnDefinitions[1].Width = new GridLength(140, GridUnitType.Pixel);
                grid2.ColumnDefinitions[2].Width = new GridLength(30, GridUnitType.Pixel);
                grid2.ColumnDefinitions[3].Width = new GridLength(0, GridUnitType.Pixel);
                grid2.ColumnDefinitions[4].Width = new GridLength(0, GridUnitType.Pixel);
                grid2.ColumnDefinitions[5].Width = new GridLength(140, GridUnitType.Pixel);
                grid2.ColumnDefinitions[6].Width = new GridLength(0, GridUnitType.Pixel);
                grid2.ColumnDefinitions[7].Width = new GridLength(0, GridUnitType.Pixel);
                grid2.ColumnDefinitions[8].Width = new GridLength(30, GridUnitType.Pixel);
            }
            else if (ItemType == 1)
            {
                grid2.ColumnDefinitions[1].Width = new GridLength(100, GridUnitType.Pixel);
                grid2.ColumnDefinitions[2].Width = new GridLength(20, GridUnitType.Pixel);
                grid2.ColumnDefinitions[3].Width = new GridLength(100, GridUnitType.Pixel);
                grid2.ColumnDefinitions[4].Width = new GridLength(20, GridUnitType.Pixel);
                grid2.ColumnDefinitions[5].Width = new GridLength(100, GridUnitType.Pixel);
                grid2.ColumnDefinitions[6].Width = new GridLength(0, GridUnitType.Pixel);
                grid2.ColumnDefinitions[7].Width = new GridLength(0, GridUnitType.Pixel);
                grid2.ColumnDefinitions[8].Width = new GridLength(20, GridUnitType.Pixel);
            }
            // Starting from day 1 means any date inside the month works as input. For example,
            // 2024-03-15 starts the loop at 2024-03-01, and nDaysN is 31.
            DateTime dtKoushin = new DateTime(yymm.Year, yymm.Month, 1);
            int nDaysN = DateTime.DaysInMonth(dtKoushin.Year, dtKoushin.Month);    

            // Controls are matched by a 1-based name suffix: day n+1 uses D, Y and B plus that
            // number. For a 29-day February, D30, D31, Y30 and Y31 keep whatever they held before.
            for (int n = 0; n < nDaysN; n++)       // 日付
            {
                Label LD = grid1.FindName("D" + (n + 1).ToString()) as Label;
                if (LD != null)
                {
                    LD.Content = dtKoushin.Day.ToString();
                    LD.FontWeight = FontWeights.Bold;
                    LD.Foreground = Brushes.Black;
                }

                Label LY = grid1.FindName("Y" + (n + 1).ToString()) as Label;
                if (LY != null)
                {
                    // The weekday is written as the current culture's abbreviated day name inside
                    // parentheses.
                    LY.Content = dtKoushin.ToString("(ddd)");
                    LY.Foreground = Brushes.Black;
                }


                // Only weekend borders are written: Sunday gets MistyRose and Saturday gets
                // PaleTurquoise. A missing B control is skipped.
                if ((dtKoushin.DayOfWeek == DayOfWeek.Saturday) || (dtKoushin.DayOfWeek == DayOfWeek.Sunday))
                {
                    System.Windows.Controls.Border bo = grid1.FindName("B" + (n + 1).ToString()) as System.Windows.Controls.Border;
                    if (bo != null)
                    {
                        if (dtKoushin.DayOfWeek == DayOfWeek.Sunday)
                        {
                            bo.Background = Brushes.MistyRose;
                        }
                        if (dtKoushin.DayOfWeek == DayOfWeek.Saturday)
                        {
                            bo.Background = Brushes.PaleTurquoise;
                        }
                    }
                }
                dtKoushin = dtKoushin.AddDays(1);
            }
        }
    }
}
