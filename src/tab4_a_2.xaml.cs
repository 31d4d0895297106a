/*
 * Draws the B5 sheet layout for Tab4_A, exposing canvas1 and grid1 through print_okusuri. DataSet
 * sets two punch-hole circles along the top edge, or along a lower edge at y 177 mm with grid2
 * moved down when face is 1. It then lays dashed column guides and green row rules into grid2. The
 * structure matches the A4 layout, but with more columns and fewer rows.
 */
using Microsoft.VisualBasic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Heart2
{
    /// <summary>
    /// Tab4_A_2.xaml の相互作用ロジック
    /// </summary>
    public partial class Tab4_A_2 : Window,print_okusuri
    {

        /// <summary>
        /// Filled in by Tab4_A before drawing starts.
        /// </summary>
        public MainWindow mainWindow { get; set; }

        public Canvas Cvs1
        {
            get { return this.canvas1; }
        }

        public Grid Grd1
        {
            get { return this.grid1; }
        }

        public Tab4_A_2()
        {
            this.InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
        }

        public void DataSet(int face)
        {
            // y -1 mm is about -3.8 units, slightly above the canvas top. x 85 mm and 171.3 mm
            // come to about 321.3 and 647.4.
            if (face != 1)
            {
                Tab4_A.TextMM(canvas1, 85, -1, "◯", 16, 16, Brushes.Black, "");
                Tab4_A.TextMM(canvas1, 171.3, -1, "◯", 16, 16, Brushes.Black, "");
            }
            else
            {
                label1.HorizontalAlignment = HorizontalAlignment.Left;
                // Shifting grid2 20 units down leaves room at the top on this side. The circles
                // move to 177 mm, about 669 units.
                grid2.SetValue(Canvas.TopProperty, (double)20);
                Tab4_A.TextMM(canvas1, 85, 177, "◯", 16, 16, Brushes.Black, "");
                Tab4_A.TextMM(canvas1, 171.3, 177, "◯", 16, 16, Brushes.Black, "");
            }

            // Eighteen passes place dashed guide pairs at x*23, 0 to 391, in columns 3 and 8 from
            // row 2 over 41 rows.
            for (int x = 0; x < 18; x++)
            {
                // 縦線
                Line myLine = new Line();
                myLine.Y1 = 0;
                myLine.Y2 = 1000;
                myLine.X1 = x * 23;
                myLine.X2 = x * 23;
                myLine.StrokeThickness = 0.5;
                myLine.StrokeDashArray = new DoubleCollection { 2, 2 };
                myLine.Stroke = Brushes.Silver;
                myLine.HorizontalAlignment = HorizontalAlignment.Left;
                this.grid2.Children.Add(myLine);
                myLine.SetValue(Grid.ColumnProperty, 3);
                myLine.SetValue(Grid.RowProperty, 2);
                myLine.SetValue(Grid.RowSpanProperty, 41);

                Line myLine1 = new Line();
                myLine1.Y1 = 0;
                myLine1.Y2 = 1000;
                myLine1.X1 = x * 23;
                myLine1.X2 = x * 23;
                myLine1.StrokeThickness = 0.5;
                myLine1.StrokeDashArray = new DoubleCollection { 2, 2 };
                myLine1.Stroke = Brushes.Silver;
                myLine.HorizontalAlignment = HorizontalAlignment.Left;
                this.grid2.Children.Add(myLine1);
                myLine1.SetValue(Grid.ColumnProperty, 8);
                myLine1.SetValue(Grid.RowProperty, 2);
                myLine1.SetValue(Grid.RowSpanProperty, 41);
            }

            // Twenty-four passes draw 450-unit green rules on the bottom of rows 2 to 25, over
            // columns 0–3 and 5–8.
            for (int x = 0; x < 24; x++)
            {
                // 横線
                Line myLine = new Line();
                myLine.X1 = 0;
                myLine.X2 = 450;
                myLine.StrokeThickness = 0.5;
                myLine.Stroke = Brushes.Green;
                myLine.VerticalAlignment = VerticalAlignment.Bottom;
                this.grid2.Children.Add(myLine);
                myLine.SetValue(Grid.RowProperty, x + 2);
                myLine.SetValue(Grid.ColumnProperty, 0);
                myLine.SetValue(Grid.ColumnSpanProperty, 4);

                Line myLine1 = new Line();
                myLine1.X1 = 0;
                myLine1.X2 = 450;
                myLine1.StrokeThickness = 0.5;
                myLine1.Stroke = Brushes.Green;
                myLine1.VerticalAlignment = VerticalAlignment.Bottom;
                this.grid2.Children.Add(myLine1);
                myLine1.SetValue(Grid.RowProperty, x + 2);
                myLine1.SetValue(Grid.ColumnProperty, 5);
                myLine1.SetValue(Grid.ColumnSpanProperty, 4);
            }
        }
    }
}
