// Stand-in for Xceed.Wpf.Toolkit's ButtonSpinner (the toolkit is not served here): a ContentControl
// with up/down buttons that raises Spin for a button, the Up/Down keys and the mouse wheel.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/toolkit", "Xceed.Wpf.Toolkit")]

namespace Xceed.Wpf.Toolkit
{
    public enum SpinDirection { Increase, Decrease }

    public class SpinEventArgs : RoutedEventArgs
    {
        public SpinEventArgs(SpinDirection direction, bool usingMouseWheel)
        {
            Direction = direction;
            UsingMouseWheel = usingMouseWheel;
        }
        public SpinDirection Direction { get; private set; }
        public bool UsingMouseWheel { get; private set; }
    }

    public class ButtonSpinner : ContentControl
    {
        public event EventHandler<SpinEventArgs> Spin;

        public ButtonSpinner()
        {
            var panel = new FrameworkElementFactory(typeof(DockPanel));
            var buttons = new FrameworkElementFactory(typeof(UniformGrid));
            buttons.SetValue(UniformGrid.ColumnsProperty, 1);
            buttons.SetValue(DockPanel.DockProperty, Dock.Right);
            buttons.AppendChild(Button("PART_IncreaseButton", "▲"));
            buttons.AppendChild(Button("PART_DecreaseButton", "▼"));
            panel.AppendChild(buttons);
            panel.AppendChild(new FrameworkElementFactory(typeof(ContentPresenter)));
            Template = new ControlTemplate(typeof(ButtonSpinner)) { VisualTree = panel };
        }

        static FrameworkElementFactory Button(string name, string text)
        {
            var b = new FrameworkElementFactory(typeof(RepeatButton), name);
            b.SetValue(ContentProperty, text);
            b.SetValue(FontSizeProperty, 6.0);
            b.SetValue(PaddingProperty, new Thickness(1, 0, 1, 0));
            b.SetValue(FocusableProperty, false);
            return b;
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            if (GetTemplateChild("PART_IncreaseButton") is RepeatButton up) up.Click += (s, e) => OnSpin(SpinDirection.Increase, false);
            if (GetTemplateChild("PART_DecreaseButton") is RepeatButton down) down.Click += (s, e) => OnSpin(SpinDirection.Decrease, false);
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            base.OnPreviewKeyDown(e);
            if (e.Key == Key.Up) { OnSpin(SpinDirection.Increase, false); e.Handled = true; }
            else if (e.Key == Key.Down) { OnSpin(SpinDirection.Decrease, false); e.Handled = true; }
        }

        protected override void OnMouseWheel(MouseWheelEventArgs e)
        {
            base.OnMouseWheel(e);
            if (e.Delta == 0) return;
            OnSpin(e.Delta > 0 ? SpinDirection.Increase : SpinDirection.Decrease, true);
            e.Handled = true;
        }

        protected virtual void OnSpin(SpinDirection direction, bool usingMouseWheel)
        {
            Spin?.Invoke(this, new SpinEventArgs(direction, usingMouseWheel));
        }
    }
}
