// Stand-in for the WPF Toolkit's charting assembly (System.Windows.Controls.DataVisualization.Toolkit,
// not served here): a Chart that hosts one series, and a PieSeries that draws its ItemsSource as a pie,
// slices clockwise from twelve o'clock in item order, sized by DependentValueBinding.
using System.Collections;
using System.Collections.Generic;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Media;

namespace System.Windows.Controls.DataVisualization
{
    /// <summary>The toolkit's parent namespace, which callers import.</summary>
    internal static class NamespaceDoc { }
}

namespace System.Windows.Controls.DataVisualization.Charting
{
    [ContentProperty("Series")]
    public class Chart : ContentControl
    {
        public object Series
        {
            get { return Content; }
            set { Content = value; }
        }
    }

    public class PieSeries : FrameworkElement
    {
        static readonly Brush[] palette = { Brushes.Orange, Brushes.Yellow, Brushes.LightGreen, Brushes.SkyBlue, Brushes.Pink, Brushes.Silver };

        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(
            "ItemsSource", typeof(IEnumerable), typeof(PieSeries),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));

        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public BindingBase IndependentValueBinding { get; set; }
        public BindingBase DependentValueBinding { get; set; }

        class Probe : DependencyObject
        {
            public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(object), typeof(Probe));
        }

        static object Evaluate(BindingBase binding, object item)
        {
            var path = binding as Binding;
            if (path == null) return item;
            var probe = new Probe();
            BindingOperations.SetBinding(probe, Probe.ValueProperty, new Binding { Path = path.Path, Source = item });
            return probe.GetValue(Probe.ValueProperty);
        }

        protected override void OnRender(DrawingContext dc)
        {
            base.OnRender(dc);
            if (ItemsSource == null) return;
            var values = new List<double>();
            foreach (object item in ItemsSource)
            {
                double v;
                object o = Evaluate(DependentValueBinding, item);
                values.Add(o != null && double.TryParse(Convert.ToString(o, Globalization.CultureInfo.InvariantCulture),
                    Globalization.NumberStyles.Float, Globalization.CultureInfo.InvariantCulture, out v) && v > 0 ? v : 0);
            }
            double total = 0;
            foreach (double v in values) total += v;
            double r = Math.Min(ActualWidth, ActualHeight) / 2 - 2;
            if (total <= 0 || r <= 0) return;
            var centre = new Point(ActualWidth / 2, ActualHeight / 2);
            var pen = new Pen(Brushes.Gray, 1);
            double start = 0;
            for (int i = 0; i < values.Count; i++)
            {
                if (values[i] <= 0) continue;
                double sweep = values[i] / total * 360;
                Brush fill = palette[i % palette.Length];
                if (sweep >= 359.999) { dc.DrawEllipse(fill, pen, centre, r, r); break; }
                var figure = new PathFigure { StartPoint = centre, IsClosed = true };
                figure.Segments.Add(new LineSegment(At(centre, r, start), true));
                figure.Segments.Add(new ArcSegment(At(centre, r, start + sweep), new Size(r, r), 0, sweep > 180, SweepDirection.Clockwise, true));
                var geometry = new PathGeometry();
                geometry.Figures.Add(figure);
                dc.DrawGeometry(fill, pen, geometry);
                start += sweep;
            }
        }

        static Point At(Point centre, double r, double degrees)
        {
            double a = degrees * Math.PI / 180;
            return new Point(centre.X + r * Math.Sin(a), centre.Y - r * Math.Cos(a));
        }
    }
}
