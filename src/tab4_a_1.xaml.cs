/*
 * Draws the A4 sheet layout that Tab4_A turns into a printed page. It exposes canvas1 and grid1
 * through the print_okusuri members, and DataSet fills them. DataSet places two punch-hole circles
 * on the left edge, or on the right edge with the labels and grid shifted when face is 1. It then
 * overlays dashed silver column guides and green row rules in grid2.
 */
using Microsoft.VisualBasic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Heart2
{
    /// <summary>
    /// Tab4_A_1.xaml の相互作用ロジック
    /// </summary>
    public partial class Tab4_A_1 : Window,print_okusuri
    {
        /// <summary>
        /// Assigned by Tab4_A before DataSet is called.
        /// </summary>
        public MainWindow mainWindow { get; set; }

        public Canvas Cvs1
        {
            // Tab4_A sizes this canvas to the window and prints it.
            get { return this.canvas1; }
        }

        public Grid Grd1
        {
            get { return this.grid1; }
        }

        public Tab4_A_1()
        {
            this.InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
        }

        public void DataSet(int face)
        {
            // Via MMtoDOT, y 99 mm is about 374.2 and 198 mm about 748.3. The mirrored side's x
            // 206 mm is about 778.6.
            if (face!=1)
            {
                Tab4_A.TextMM(canvas1, 0, 99, "◯", 16, 16, Brushes.Black, "");
                Tab4_A.TextMM(canvas1, 0, 198, "◯", 16, 16, Brushes.Black, "");
            }
            else
            {
                label1.HorizontalAlignment=HorizontalAlignment.Left;
                // Moves grid2 30 units right so the content clears the circles on the left side.
                grid2.SetValue(Canvas.LeftProperty, (double)30);
                Tab4_A.TextMM(canvas1, 206, 99, "◯", 16, 16, Brushes.Black, "");
                Tab4_A.TextMM(canvas1, 206, 198, "◯", 16, 16, Brushes.Black, "");
            }


            // Each of 14 passes adds a pair of dashed lines at x*23, from 0 to 299, in columns 3
            // and 8. Both start at row 2 and span 41 rows.
            for (int x = 0; x < 14; x++)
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

            // Each of 39 passes adds two green rules on the bottom of rows 2 to 40. One spans
            // columns 0–3 and the other columns 5–8.
            for (int x = 0; x < 39; x++)
            {
                // 横線
                Line myLine = new Line();
                myLine.X1 = 0;
                myLine.X2 = 350;
                myLine.StrokeThickness = 0.5;
                myLine.Stroke = Brushes.Green;
                myLine.VerticalAlignment = VerticalAlignment.Bottom;
                this.grid2.Children.Add(myLine);
                myLine.SetValue(Grid.RowProperty, x + 2);
                myLine.SetValue(Grid.ColumnProperty, 0);
                myLine.SetValue(Grid.ColumnSpanProperty, 4);

                Line myLine1 = new Line();
                myLine1.X1 = 0;
                myLine1.X2 = 350;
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
