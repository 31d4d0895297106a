/*
 * Holds the chart control's settings and brushes, and redraws the chart whenever the control is
 * resized. The constructor builds the gradient brushes for the BMI and target bands and the two
 * image brushes behind the right-hand labels, and the drawing methods read the public fields each
 * time Display runs.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

namespace Heart2
{
    /// <summary>
    /// Tab5_2 体重.xaml の相互作用ロジック
    /// </summary>
    public partial class Tab5_2 : UserControl
    {
        public MainWindow mainWindow;
        /// <summary>
        /// n日数 is the number of day slots across the plot. n体重縦幅 is the step count in Display2 and
        /// the key into the step table in Display1 and Display3.
        /// </summary>
        public int n体重縦幅, n日数;
        /// <summary>
        /// Axis bottom in steps: the bottom value is n体重下端 * 0.5 on the half-unit charts and n体重下端
        /// * 5 on the five-unit chart.
        /// </summary>
        public int n体重下端;
        /// <summary>
        /// List index of the record shown in the first day slot.
        /// </summary>
        public int startRp;
        public bool BMI表示;
        public double d身長;
        /// <summary>
        /// Sets the trailing average window to n平均日数 * 2 + 1 records.
        /// </summary>
        public int n平均日数;
        public int mode;

        /// <summary>
        /// Records dated before s1 or after s2 get no point.
        /// </summary>
        public DateTime s1;
        public DateTime s2;

        LinearGradientBrush myBrush0;
        LinearGradientBrush myBrush1;
        LinearGradientBrush myBrush2;
        LinearGradientBrush myBrush3;
        LinearGradientBrush myBrush4;
        LinearGradientBrush myBrush5;
        ImageBrush myImgBrush;
        ImageBrush myImgBrush2;

        public Tab5_2()
        {
            InitializeComponent();
            // Each band brush runs top to bottom; most fade from transparent to a colour, while
            // myBrush3 and myBrush5 fade the other way.
            myBrush0 = new LinearGradientBrush();
            myBrush0.StartPoint = new Point(0.5, 0);
            myBrush0.EndPoint = new Point(0.5, 1);
            myBrush0.GradientStops.Add(new GradientStop(Colors.Transparent, 0.0));
            myBrush0.GradientStops.Add(new GradientStop(Colors.LightGreen, 1.0));

            myBrush1 = new LinearGradientBrush();
            myBrush1.StartPoint = new Point(0.5, 0);
            myBrush1.EndPoint = new Point(0.5, 1);
            myBrush1.GradientStops.Add(new GradientStop(Colors.Transparent, 0.0));
            myBrush1.GradientStops.Add(new GradientStop(Colors.Yellow, 1.0));

            myBrush2 = new LinearGradientBrush();
            myBrush2.StartPoint = new Point(0.5, 0);
            myBrush2.EndPoint = new Point(0.5, 1);
            myBrush2.GradientStops.Add(new GradientStop(Colors.Transparent, 0.0));
            myBrush2.GradientStops.Add(new GradientStop(Colors.Tomato, 1.0));

            myBrush3 = new LinearGradientBrush();
            myBrush3.StartPoint = new Point(0.5, 0);
            myBrush3.EndPoint = new Point(0.5, 1);
            myBrush3.GradientStops.Add(new GradientStop(Colors.Yellow, 0.0));
            myBrush3.GradientStops.Add(new GradientStop(Colors.Transparent, 1.0));

            myBrush4 = new LinearGradientBrush();
            myBrush4.StartPoint = new Point(0.5, 0);
            myBrush4.EndPoint = new Point(0.5, 1);
            myBrush4.GradientStops.Add(new GradientStop(Colors.Transparent, 0.0));
            myBrush4.GradientStops.Add(new GradientStop(Colors.Orange, 1.0));

            myImgBrush = new ImageBrush();
            myImgBrush.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Heart2;component/I_Arrow2.ico"));

            myBrush5 = new LinearGradientBrush();
            myBrush5.StartPoint = new Point(0.5, 0);
            myBrush5.EndPoint = new Point(0.5, 1);
            myBrush5.GradientStops.Add(new GradientStop(Colors.LightSteelBlue, 0.0));
            myBrush5.GradientStops.Add(new GradientStop(Colors.Transparent, 1.0));

            myImgBrush2 = new ImageBrush();
            myImgBrush2.ImageSource = new BitmapImage(new Uri("pack://application:,,,/Heart2;component/I_Arrow1.ico"));

        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Every size change triggers a full redraw, because the plot is sized from ActualWidth and
        /// ActualHeight.
        /// </summary>
        private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            Display();
        }
    }
}
