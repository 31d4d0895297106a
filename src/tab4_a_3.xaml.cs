/*
 * Draws the A5 sheet layout for Tab4_A, which spreads content over two grids, grid2 and grid3,
 * inside canvas1. DataSet places punch-hole circles at y 70 and 140 mm. For face 1 it left-aligns
 * both labels, moves both grids, turns the whole canvas 180° and puts the circles at x 293 mm. It
 * then fills grid2 and grid3 with dashed column guides and green row rules.
 */
using Microsoft.VisualBasic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Heart2
{
    /// <summary>
    /// Tab4_A_3.xaml の相互作用ロジック
    /// </summary>
    public partial class Tab4_A_3 : Window,print_okusuri
    {

        /// <summary>
        /// Assigned by Tab4_A ahead of DataSet.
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

        public Tab4_A_3()
        {
            this.InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
        }

        public void DataSet(int face)
        {
            // Through MMtoDOT, 70 mm and 140 mm become about 264.6 and 529.1 units.
            if (face != 1)
            {
                Tab4_A.TextMM(canvas1, 0, 70, "◯", 16, 16, Brushes.Black, "");
                Tab4_A.TextMM(canvas1, 0, 140, "◯", 16, 16, Brushes.Black, "");
            }
            else
            {
                label1.HorizontalAlignment = HorizontalAlignment.Left;
                label2.HorizontalAlignment = HorizontalAlignment.Left;
                grid2.SetValue(Canvas.LeftProperty, (double)(35));
                // grid3 is placed at 596 units from the left, and grid2 at 35.
                grid3.SetValue(Canvas.LeftProperty, (double)(595+1));
                // The rotation sits on canvas1 itself, so the circles added next are turned with
                // everything else. 561.25 and 396.85 units are about 148.5 and 105 mm.
                canvas1.RenderTransform =new RotateTransform() { Angle = 180, CenterX = 561.25, CenterY = 396.85 };
                // Before the turn, 293 mm is about 1107.4 units.
                Tab4_A.TextMM(canvas1, 293, 70, "◯", 16, 16, Brushes.Black, "");
                Tab4_A.TextMM(canvas1, 293, 140, "◯", 16, 16, Brushes.Black, "");

            }

            // Nineteen passes set dashed lines at x*23, 0 to 414. The first of each pair goes in
            // grid2 column 3 and the second in grid3 column 8.
            for (int x = 0; x < 19; x++)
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
                this.grid3.Children.Add(myLine1);
                myLine1.SetValue(Grid.ColumnProperty, 8);
                myLine1.SetValue(Grid.RowProperty, 2);
                myLine1.SetValue(Grid.RowSpanProperty, 41);
            }

            // Twenty-five passes draw 520-unit green rules on the bottom of rows 2 to 26, in
            // columns 0–3 of grid2 and of grid3.
            for (int x = 0; x < 25; x++)
            {
                // 横線
                Line myLine = new Line();
                myLine.X1 = 0;
                myLine.X2 = 520;
                myLine.StrokeThickness = 0.5;
                myLine.Stroke = Brushes.Green;
                myLine.VerticalAlignment = VerticalAlignment.Bottom;
                this.grid2.Children.Add(myLine);
                myLine.SetValue(Grid.RowProperty, x + 2);
                myLine.SetValue(Grid.ColumnProperty, 0);
                myLine.SetValue(Grid.ColumnSpanProperty, 4);

                Line myLine1 = new Line();
                myLine1.X1 = 0;
                myLine1.X2 = 520;
                myLine1.StrokeThickness = 0.5;
                myLine1.Stroke = Brushes.Green;
                myLine1.VerticalAlignment = VerticalAlignment.Bottom;
                this.grid3.Children.Add(myLine1);
                myLine1.SetValue(Grid.RowProperty, x + 2);
                myLine1.SetValue(Grid.ColumnProperty, 0);
                myLine1.SetValue(Grid.ColumnSpanProperty, 4);
            }
        }
    }
}
