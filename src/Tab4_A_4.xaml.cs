/*
 * Builds one printable sheet in a window whose canvas and grid are handed out through Cvs1 and
 * Grd1, so a caller can place them on a page. DataSet takes a face flag. For 1 it moves the two
 * inner tables, left-aligns two labels and turns the whole canvas upside down; for any other value
 * it keeps the designed layout. In both cases it stamps two ◯ marks and then draws matching dashed
 * vertical and green horizontal guide lines into grid2 and grid3. DataSet adds new children on
 * each call, so calling it twice draws every mark and line twice.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Heart2
{
    /// <summary>
    /// Tab4_A_4.xaml の相互作用ロジック
    /// </summary>
    public partial class Tab4_A_4 : Window, print_okusuri
    {
        public MainWindow mainWindow
        { get; set; }
        /// <summary>
        /// Exposes the XAML canvas so the caller can size it and put it on a print page.
        /// </summary>
        public Canvas Cvs1 
        { get { return canvas1; } }    
        public Grid Grd1 
        { get { return grid1; } }
        
        public Tab4_A_4()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
           
        }
        
        /// <summary>
        /// A face of 1 selects the flipped layout; any other value, including 0, keeps the upright
        /// layout with the marks at the left edge.
        /// </summary>
        public void DataSet(int face)
        {

            if (face != 1)
            {

                //○
                Tab4_A.TextMM(canvas1, 0, 60.6, "◯", 16, 16, Brushes.Black, "", TextAlignment.Left);
                Tab4_A.TextMM(canvas1, 0, 121.3, "◯", 16, 16, Brushes.Black, "", TextAlignment.Left);
            }
            else
            {
                this.label1.HorizontalAlignment = HorizontalAlignment.Left;
                this.label2.HorizontalAlignment = HorizontalAlignment.Left;
                // Both tables get fixed Canvas.Left offsets of 35 and 520, but only in the flipped
                // layout.
                this.grid2.SetValue(Canvas.LeftProperty, 35.0);
                this.grid3.SetValue(Canvas.LeftProperty, 520.0);

                // A 180-degree rotation about (485.66, 343.93) turns everything on canvas1 upside
                // down, including the marks and lines added later, because RenderTransform applies
                // to the canvas's whole content when it is drawn.
                RotateTransform rot = new RotateTransform(){Angle =180,CenterX = 485.66, CenterY = 343.93 };

                this.canvas1.RenderTransform = rot;


                //○
                Tab4_A.TextMM(canvas1, 253.5, 60.6, "◯", 16, 16, Brushes.Black, "", TextAlignment.Left);
                Tab4_A.TextMM(canvas1, 253.5, 121.3, "◯", 16, 16, Brushes.Black, "", TextAlignment.Left);
            }

            for (int i = 0; i < 14; i++)
            {
                Line line = new Line();
                line.Y1 = 0;
                line.Y2 = 1000;
                line.X1 = i * 23;
                line.X2 = i * 23;
                line.StrokeThickness = 0.5;
                line.StrokeDashArray = new DoubleCollection(new double[] { 2, 2 });
                line.Stroke = Brushes.Silver;
                line.HorizontalAlignment = HorizontalAlignment.Left;
                this.grid2.Children.Add(line);
                // Row 2 with a span of 41 runs the line from the table's third row downward, in
                // column 3 of grid2.
                line.SetValue(Grid.ColumnProperty, 3);
                line.SetValue(Grid.RowProperty, 2);
                line.SetValue(Grid.RowSpanProperty, 41);

                Line line1 = new Line();
                line1.Y1 = 0;
                line1.Y2 = 1000;
                line1.X1 = i * 23;
                line1.X2 = i * 23;
                line1.StrokeThickness = 0.5;
                line1.StrokeDashArray = new DoubleCollection(new double[] { 2, 2 });
                line1.Stroke = Brushes.Silver;
                line.HorizontalAlignment = HorizontalAlignment.Left;
                this.grid3.Children.Add(line1);
                // The same lines go into grid3 but in column 8, so the column index differs
                // between the two tables.
                line1.SetValue(Grid.ColumnProperty, 8);
                line1.SetValue(Grid.RowProperty, 2);
                line1.SetValue(Grid.RowSpanProperty, 41);

            }

            // Each table gets twenty-two green rules, one on the bottom edge of each row from 2 to
            // 23 (row = i + 2).
            for (int i = 0; i < 22; i++)
            {
                Line line = new Line();
                line.X1 = 0;
                // A length of 520 over columns 0 to 3 (span 4) draws each rule across the leftmost
                // four columns.
                line.X2 = 520;
                line.StrokeThickness = 0.5;
                line.Stroke = Brushes.Green;
                line.VerticalAlignment = VerticalAlignment.Bottom;
                this.grid2.Children.Add(line);
                line.SetValue(Grid.RowProperty, i + 2);
                line.SetValue(Grid.ColumnProperty, 0);
                line.SetValue(Grid.ColumnSpanProperty, 4);


                Line line1 = new Line();
                line1.X1 = 0;
                line1.X2 = 520;
                line1.StrokeThickness = 0.5;
                line1.Stroke = Brushes.Green;
                line1.VerticalAlignment = VerticalAlignment.Bottom;
                this.grid3.Children.Add(line1);
                line1.SetValue(Grid.RowProperty, i + 2);
                line1.SetValue(Grid.ColumnProperty, 0);
                line1.SetValue(Grid.ColumnSpanProperty, 4);


            }

        }
    }
}
