/*
 * A dialog with three text boxes that Tab6 fills in beforehand and reads after it closes. The
 * first box gets focus, and OK closes the dialog with a true result.
 */
using System.Windows;

namespace Heart2
{
    /// <summary>
    /// tab6_3_項目登録.xaml の相互作用ロジック
    /// </summary>
    public partial class Tab6_3 : Window
    {
        public Tab6_3()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            textBox1.Focus();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}
