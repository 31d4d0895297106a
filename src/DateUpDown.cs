/*
 * Pairs a combo box with a spinner so the user can step through a fixed list of entries or pick
 * one from the drop-down. Entries are added with AddList and the choice is read with
 * SelectedIndex. A spin, or closing the drop-down, raises the bubbling ValueChanged routed event
 * so that parent elements can react.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Heart2
{
    public partial class DateUpDown : UserControl
    {
        public DateUpDown()
        {
            InitializeComponent();
        }
        public static readonly RoutedEvent ValueChangedEvent =
        EventManager.RegisterRoutedEvent
        (
            "ValueChanged",
            RoutingStrategy.Bubble,
            typeof(RoutedPropertyChangedEventHandler<int>),
            typeof(DateUpDown)
        );

        public event RoutedPropertyChangedEventHandler<int> ValueChanged
        {
            add { this.AddHandler(ValueChangedEvent, value); }
            remove { this.RemoveHandler(ValueChangedEvent, value); }
        }

        public void AddList(string str)
        {
            comboBox.Items.Add(str);
        }
        public int SelectedIndex()
        {
            return comboBox.SelectedIndex;
        }
        private void ButtonSpinner_Spin(object sender, Xceed.Wpf.Toolkit.SpinEventArgs e)
        {
            int idx;
            // Increase moves toward the top of the list, to a lower index. At the first item, or
            // with no selection (index -1), it returns before the event is raised.
            if (e.Direction == Xceed.Wpf.Toolkit.SpinDirection.Increase) //上キー
            {
                idx = comboBox.SelectedIndex;
                if (idx <= 0) return;
                comboBox.SelectedIndex = idx - 1;
            }
            else    //decrease
            {
                idx = comboBox.SelectedIndex;
                // Decrease stops at the last item, so no event fires when the selection cannot
                // move.
                if (idx >= comboBox.Items.Count - 1) return;
                comboBox.SelectedIndex = idx + 1;
            }
            EventSet();       //イベント発生
        }

        public void EventSet()
        {
            // The event carries 0 as both the old and new value, so handlers must call
            // SelectedIndex() to learn the current choice.
            RoutedPropertyChangedEventArgs<int> arg = new RoutedPropertyChangedEventArgs<int>(0, 0, ValueChangedEvent);
            this.RaiseEvent(arg);
        }

        private void comboBox_DropDownClosed(object sender, EventArgs e)
        {
            EventSet();
        }
    }
}
