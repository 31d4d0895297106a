// Stand-in for the WPF Toolkit's AutoCompleteBox (System.Windows.Controls.Input.Toolkit, not served
// here): an editable text box whose drop-down lists the ItemsSource entries that start with the text.
using System.Collections;
using System.Linq;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace System.Windows.Controls
{
    public class AutoCompleteBox : ContentControl
    {
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register(
            "Text", typeof(string), typeof(AutoCompleteBox),
            new FrameworkPropertyMetadata("", FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnTextChanged));

        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(
            "ItemsSource", typeof(IEnumerable), typeof(AutoCompleteBox), new PropertyMetadata(null));

        readonly TextBox textBox = new TextBox();
        readonly ListBox listBox = new ListBox { MaxHeight = 200 };
        readonly Popup popup = new Popup { StaysOpen = false, Placement = PlacementMode.Bottom };
        bool settingText;

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public AutoCompleteBox()
        {
            Focusable = false;
            popup.PlacementTarget = textBox;
            popup.Child = listBox;
            var grid = new Grid();
            grid.Children.Add(textBox);
            grid.Children.Add(popup);
            Content = grid;
            textBox.TextChanged += (s, e) =>
            {
                if (settingText) return;
                settingText = true;
                Text = textBox.Text;
                settingText = false;
                Filter();
            };
            textBox.PreviewKeyDown += (s, e) =>
            {
                if (e.Key == Key.Down && popup.IsOpen && listBox.Items.Count > 0)
                {
                    listBox.SelectedIndex = 0;
                    ((UIElement)listBox.ItemContainerGenerator.ContainerFromIndex(0))?.Focus();
                    e.Handled = true;
                }
                else if (e.Key == Key.Escape) popup.IsOpen = false;
            };
            listBox.MouseUp += (s, e) => Choose();
            listBox.KeyDown += (s, e) =>
            {
                if (e.Key == Key.Enter) { Choose(); e.Handled = true; }
                else if (e.Key == Key.Escape) { popup.IsOpen = false; textBox.Focus(); }
            };
        }

        static void OnTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var box = (AutoCompleteBox)d;
            if (box.settingText) return;
            box.settingText = true;
            box.textBox.Text = (string)e.NewValue ?? "";
            box.textBox.CaretIndex = box.textBox.Text.Length;
            box.settingText = false;
        }


        public new bool Focus()
        {
            return textBox.Focus();
        }

        void Filter()
        {
            string text = textBox.Text;
            var items = ItemsSource == null || text == "" ? new object[0]
                : ItemsSource.Cast<object>().Where(o => o != null && o.ToString().StartsWith(text, StringComparison.CurrentCultureIgnoreCase) && o.ToString() != text).ToArray();
            listBox.ItemsSource = items;
            popup.IsOpen = items.Length > 0 && textBox.IsKeyboardFocused;
        }

        void Choose()
        {
            if (listBox.SelectedItem == null) return;
            Text = listBox.SelectedItem.ToString();
            popup.IsOpen = false;
            textBox.Focus();
        }
    }
}
