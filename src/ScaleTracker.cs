/*
 * Exposes a slider's range, step and value, and reports changes through one bubbling ValueChanged
 * event. NewValue tells the source apart: 0 for a slider move, and 1 or -1 for the two repeat
 * buttons. The buttons do not move the slider themselves, so the handler must apply any step.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;
using System.Windows.Media.Animation;
using Xceed.Wpf.Toolkit;

namespace Heart2
{
    /// <summary>
    /// uc_scaletracker.xaml の相互作用ロジック
    /// </summary>
    public partial class ScaleTracker : UserControl
    {
        public static readonly RoutedEvent ValueChangedEvent =
            EventManager.RegisterRoutedEvent("ValueChanged", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<int>), typeof(ScaleTracker));
        public event RoutedPropertyChangedEventHandler<int> ValueChanged
        {
            add { AddHandler(ValueChangedEvent, value); }
            remove { RemoveHandler(ValueChangedEvent, value); }
        }
        public double SmallChange
        {
            // These properties pass straight through to slider1 with no storage or checks of their
            // own, so the slider's own coercion of Value into the Minimum to Maximum range
            // applies.
            get { return slider1.SmallChange; }
            set { slider1.SmallChange = value; }
        }
        public double Maximum
        {
            get { return slider1.Maximum; }
            set { slider1.Maximum = value; }
        }
        public double Minimum
        {
            get { return slider1.Minimum; }
            set { slider1.Minimum = value; }
        }
        public double Value
        {
            get { return slider1.Value; }
            set { slider1.Value = value; }
        }

        public ScaleTracker()
        {
            InitializeComponent();
        }

        private void slider1_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // OldValue and NewValue of 0 mark a slider move. The slider's new value is not passed
            // and must be read from Value.
            RoutedPropertyChangedEventArgs<int> arg = new RoutedPropertyChangedEventArgs<int>(0, 0, ValueChangedEvent);
            RaiseEvent(arg);
        }

        /// <summary>
        /// 小さい移動
        /// </summary>
        private void RepeatButtonEx1_ValueChanged(object sender, RoutedPropertyChangedEventArgs<int> e)
        {
            // NewValue 1 identifies this button. The slider is not changed here.
            RoutedPropertyChangedEventArgs<int> arg = new RoutedPropertyChangedEventArgs<int>(0, 1, ValueChangedEvent);
            RaiseEvent(arg);
        }
        /// <summary>
        /// 小さい移動
        /// </summary>
        private void RepeatButtonEx2_ValueChanged(object sender, RoutedPropertyChangedEventArgs<int> e)
        {
            // NewValue -1 identifies the other button, the opposite direction to the one above.
            RoutedPropertyChangedEventArgs<int> arg = new RoutedPropertyChangedEventArgs<int>(0, -1, ValueChangedEvent);
            RaiseEvent(arg);
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {

        }
    }
}
