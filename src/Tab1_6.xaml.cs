using System.Collections.Generic;
using System.Windows;

namespace Heart2
{
    /// <summary>
    /// Tab1_6.xaml の相互作用ロジック（コメント一覧から選ぶ）
    /// </summary>
    public partial class Tab1_6 : Window
    {
        public List<string> list;
        public string comment;

        public Tab1_6()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            listBox.ItemsSource = list;
        }

        // OK またはダブルクリックで選ぶ
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            if (listBox.SelectedItem == null) return;
            comment = (string)listBox.SelectedItem;
            DialogResult = true;
        }
    }
}
