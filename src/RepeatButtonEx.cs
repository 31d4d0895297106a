/*
 * Wraps a single button so that each press is re-raised as a bubbling routed event registered as
 * Click. Callers subscribe to it through the ValueChanged event, and Text reads and writes the
 * button's content.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;
using System.Windows.Media.Animation;

namespace Heart2
{
    /// <summary>
    /// uc_repeatbuttonex.xaml の相互作用ロジック
    /// </summary>
    public partial class RepeatButtonEx : UserControl
    {
        public static readonly RoutedEvent ClickEvent =
            EventManager.RegisterRoutedEvent("Click", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<int>), typeof(RepeatButtonEx));
        public event RoutedPropertyChangedEventHandler<int> ValueChanged
        {
            add { AddHandler(ClickEvent, value); }
            remove { RemoveHandler(ClickEvent, value); }
        }

        public string Text
        {
            // The cast throws at run time if the content was set to something other than a string.
            get { return (string)btn.Content; }
            set { btn.Content = value; }
        }

        public RepeatButtonEx()
        {
            InitializeComponent();
        }

        private void btn_Click(object sender, RoutedEventArgs e)
        {
            // Old and new values are both 0, so the event only signals a press and carries no
            // data.
            RoutedPropertyChangedEventArgs<int> arg = new RoutedPropertyChangedEventArgs<int>(0, 0, ClickEvent);
            RaiseEvent(arg);
        }
    }
}
