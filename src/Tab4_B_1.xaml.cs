/*
 * Builds a one-month printable sheet in a WPF window. DataSet writes the month caption, sets
 * grid2's column widths according to ItemType, then walks each day of the month and fills the
 * matching named labels in grid1, shading weekend cells. ItemType is read only inside DataSet, so
 * it must be set before that call. Cvs1, Grd1 and Grd2 hand the XAML elements to callers.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Heart2
{
    /// <summary>
    /// Tab4_B_1.xaml の相互作用ロジック
    /// </summary>
    public partial class Tab4_B_1 : Window, print_youshi2
    {
        public MainWindow mainWindow { get; set; }
        public DateTime dt { get; set; }
        /// <summary>
        /// Chooses the grid2 layout in DataSet: 0 gives two 180 px columns, 1 gives three 120 px
        /// columns; any other value keeps the widths from XAML.
        /// </summary>
        public int ItemType { get; set; } = 0;

        public Canvas Cvs1
        {
            get { return this.canvas1; }
        }
        public Grid Grd1
        {
            get { return this.grid1; }
        }
        public Grid Grd2
        {
            get { return this.grid2; }
        }

        public Tab4_B_1()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Only the year and month of yymm are used, and sub is not read here.
        /// </summary>
        public void DataSet(DateTime yymm, int sub)
        {
            this.textBlock3.Text = yymm.ToString("yyyy年MM月分");
            if (this.ItemType == 0)
            {
                // Columns 3, 4, 6 and 7 are collapsed to zero width, and column 0 is untouched;
                // grid2 needs at least nine column definitions or this indexing throws.
                this.grid2.ColumnDefinitions[1].Width = new GridLength(180, GridUnitType.Pixel);
                this.grid2.ColumnDefinitions[2].Width = new GridLength(30, GridUnitType.Pixel);
                this.grid2.ColumnDefinitions[3].Width = new GridLength(0, GridUnitType.Pixel);
                this.grid2.ColumnDefinitions[4].Width = new GridLength(0, GridUnitType.Pixel);
                this.grid2.ColumnDefinitions[5].Width = new GridLength(180, GridUnitType.Pixel);
                this.grid2.ColumnDefinitions[6].Width = new GridLength(0, GridUnitType.Pixel);
                this.grid2.ColumnDefinitions[7].Width = new GridLength(0, GridUnitType.Pixel);
                this.grid2.ColumnDefinitions[8].Width = new GridLength(30, GridUnitType.Pixel);
            }
            else if (this.ItemType == 1)
            {
                this.grid2.ColumnDefinitions[1].Width = new GridLength(120, GridUnitType.Pixel);
                this.grid2.ColumnDefinitions[2].Width = new GridLength(30, GridUnitType.Pixel);
                this.grid2.ColumnDefinitions[3].Width = new GridLength(120, GridUnitType.Pixel);
                this.grid2.ColumnDefinitions[4].Width = new GridLength(30, GridUnitType.Pixel);
                this.grid2.ColumnDefinitions[5].Width = new GridLength(120, GridUnitType.Pixel);
                this.grid2.ColumnDefinitions[6].Width = new GridLength(0, GridUnitType.Pixel);
                this.grid2.ColumnDefinitions[7].Width = new GridLength(0, GridUnitType.Pixel);
                this.grid2.ColumnDefinitions[8].Width = new GridLength(30, GridUnitType.Pixel);
            }

            DateTime cdt = new DateTime(yymm.Year, yymm.Month, 1);
            // For February 2024 this gives 29, so D1 to D29 are filled and any D30 or D31 labels
            // keep their previous content.
            int days = DateTime.DaysInMonth(cdt.Year, cdt.Month);
            for (int i = 0; i < days; i++)
            {
                // Cells are matched by name; a name that is not found returns null and is skipped.
                Label label1 = this.grid1.FindName("D" + (i + 1).ToString()) as Label;
                if (label1 != null)
                {
                    label1.Content = cdt.Day.ToString();
                    label1.FontWeight = FontWeights.Bold;
                    label1.Foreground = Brushes.Black;
                }
                Label label2 = this.grid1.FindName("Y" + (i + 1).ToString()) as Label;
                if (label2 != null)
                {
                    // The "(ddd)" format uses the current culture's abbreviated weekday name.
                    label2.Content = cdt.ToString("(ddd)");
                    label2.Foreground = Brushes.Black;
                }
                // Only weekend cells get a background here, Sunday in rose and Saturday in
                // turquoise.
                if (cdt.DayOfWeek == DayOfWeek.Saturday || cdt.DayOfWeek == DayOfWeek.Sunday)
                {
                    Border border = this.grid1.FindName("B" + (i + 1).ToString()) as Border;
                    if (border != null)
                    {
                        if (cdt.DayOfWeek == DayOfWeek.Sunday)
                            border.Background = Brushes.MistyRose;
                        if (cdt.DayOfWeek == DayOfWeek.Saturday)
                            border.Background = Brushes.PaleTurquoise;
                    }
                }
                // Advancing cdt keeps loop index i paired with day i + 1.
                cdt = cdt.AddDays(1);
            }
        }
    }
}
