/*
 * Lets the user pick one date. The caller sets dd before showing the dialog, and the picker shows
 * it on load. OK copies the picked date back into dd and closes the dialog with a true result. If
 * no date is picked, OK does nothing and the dialog stays open.
 */
using System;
using System.Windows;

namespace Heart2
{
    /// <summary>
    /// tab6_2_検査日.xaml の相互作用ロジック
    /// </summary>
    public partial class Tab6_2 : Window
    {
        public DateTime dd;
        public Tab6_2()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            datePicker.SelectedDate = dd;
            datePicker.Focus();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            DateTime? dt = datePicker.SelectedDate;
            if (dt == null)
            {
                return;
            }
            dd = (DateTime)dt;

            DialogResult = true;
        }
    }
}
