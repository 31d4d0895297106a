using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;

namespace Heart2
{
    /// <summary>
    /// Window1_Tab5.xaml の相互作用ロジック（インポート設定）
    /// </summary>
    public partial class Window1_Tab5 : UserControl
    {
        public MainWindow mainWindow;

        public Window1_Tab5()
        {
            InitializeComponent();
        }

        // メインウインドウから呼ばれて設定値を設定する
        public void LoadData()
        {
            bool sw1 = mainWindow.profile.ReadBool("サブ", "インポートボタン", false);
            bool sw2 = mainWindow.profile.ReadBool("サブ", "インポートボタン2", false);
            Radio1.IsChecked = sw1;
            Radio2.IsChecked = !sw1 && sw2;
            Radio0.IsChecked = !sw1 && !sw2;
        }

        // メインウインドウから呼ばれてデータを保存する
        public void SaveData()
        {
            mainWindow.profile.WriteBool("サブ", "インポートボタン", Radio1.IsChecked);
            mainWindow.profile.WriteBool("サブ", "インポートボタン2", Radio2.IsChecked);
        }

        // CSVファイル（DailyClass.ToCsvString1 の25項目）を読み込み、空いている項目に追加する
        public static bool Inport(MainWindow mainWindow)
        {
            var dlg = new Microsoft.Win32.OpenFileDialog();
            dlg.Filter = "CSVファイル (*.csv)|*.csv|すべてのファイル (*.*)|*.*";
            if (dlg.ShowDialog(mainWindow) != true) return false;
            try
            {
                string[] lines = File.ReadAllLines(dlg.FileName, Encoding.GetEncoding("Shift_JIS"));
                int n = Window1_Tab5_5.CsvToLog(mainWindow, lines);
                MessageBox.Show(string.Format("{0}日分のデータを読み込みました", n), "インポート", MessageBoxButton.OK, MessageBoxImage.Information);
                return n > 0;
            }
            catch (Exception ex)
            {
                MessageBox.Show("読み込みに失敗しました\n" + ex.Message, "インポート", MessageBoxButton.OK, MessageBoxImage.Hand);
                return false;
            }
        }

        // 3回の計測値の平均を "最高/最低/脈拍" の形にする。計測値がなければ ""
        public static string GetAvgStr(int[] sys, int[] dia, int[] pul)
        {
            if (sys.Length == 0 || (sys.Sum() == 0 && dia.Sum() == 0 && pul.Sum() == 0)) return "";
            return string.Format("{0,3}/{1,3}/{2,3}", sys.Sum() / sys.Length, dia.Sum() / dia.Length, pul.Sum() / pul.Length);
        }
    }
}
