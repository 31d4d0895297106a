using System;
using System.Windows;
using System.Windows.Controls;

namespace Heart2
{
    /// <summary>
    /// tab4 印刷.xaml の相互作用ロジック
    /// </summary>
    public partial class Tab4 : UserControl
    {
        public MainWindow mainWindow;

        public Tab4()
        {
            InitializeComponent();
        }

        public void DataLoad()
        {
            DateTime today = mainWindow.today;
            DateTime min = today.AddYears(-10);
            date1.SetRange(new DateTime(today.Year, today.Month, 1), min, today);
            date2.SetRange(today, min, today);
            month1.SetList(min, today.AddMonths(1), today);
            month2.SetList(min, today.AddMonths(1), today);
            checkDiary.IsChecked = mainWindow.profile.ReadBool("印刷", "日記計測値", false);
            adjustX.Text = mainWindow.profile.ReadInt("印刷", "位置調整X", "0").ToString();
            adjustY.Text = mainWindow.profile.ReadInt("印刷", "位置調整Y", "0").ToString();
            KensaList();
        }

        // 検査結果（検査日）のリストを作り直す
        public void KensaList()
        {
            int sel = kensaDate.SelectedIndex();
            kensaDate.comboBox.Items.Clear();
            foreach (var d in mainWindow.tab6.be.ExamData)
            {
                kensaDate.AddList(d.memo == "" ? d.date : d.date + " " + d.memo);
            }
            if (sel < 0) sel = 0;
            if (sel >= kensaDate.comboBox.Items.Count) sel = kensaDate.comboBox.Items.Count - 1;
            kensaDate.comboBox.SelectedIndex = sel;
        }

        // 印刷位置の調整値を保存して返す
        int Adjust(TextBox box, string key)
        {
            int.TryParse(box.Text, out int n);
            box.Text = n.ToString();
            mainWindow.profile.WriteInt("印刷", key, n);
            return n;
        }

        // 期間が正しければ true
        bool Period()
        {
            if (date1.Value == null || date2.Value == null || date1.Value > date2.Value)
            {
                MainWindow.ErrBeep();
                date1.FocusSet();
                return false;
            }
            return true;
        }

        void Open(Window w)
        {
            w.Owner = mainWindow;
            w.ShowDialog();
        }

        private void Button_Kiroku1(object sender, RoutedEventArgs e)
        {
            if (!Period()) return;
            Open(new Tab4_1 { mainWindow = mainWindow, date1 = date1.Value.Value, date2 = date2.Value.Value, f月別 = checkMonth.IsChecked == true,
                ListType = paper1.SelectedIndex, adjustX = Adjust(adjustX, "位置調整X"), adjustY = Adjust(adjustY, "位置調整Y") });
        }

        private void Button_Kiroku3(object sender, RoutedEventArgs e)
        {
            if (!Period()) return;
            // 3回計測は A4/B5 のみ
            Open(new Tab4_3 { mainWindow = mainWindow, date1 = date1.Value.Value, date2 = date2.Value.Value, f月別 = checkMonth.IsChecked == true,
                twoMonth = checkTwoMonth.IsChecked == true ? 1 : 0, ListType = paper1.SelectedIndex % 2,
                adjustX = Adjust(adjustX, "位置調整X"), adjustY = Adjust(adjustY, "位置調整Y") });
        }

        private void Button_Diary(object sender, RoutedEventArgs e)
        {
            if (!Period()) return;
            mainWindow.profile.WriteBool("印刷", "日記計測値", checkDiary.IsChecked);
            Open(new Tab4_6 { mainWindow = mainWindow, date1 = date1.Value.Value, date2 = date2.Value.Value, f月別 = checkMonth.IsChecked == true,
                ListType = paper1.SelectedIndex % 2, adjustX = Adjust(adjustX, "位置調整X"), adjustY = Adjust(adjustY, "位置調整Y") });
        }

        private void Button_Youshi(object sender, RoutedEventArgs e)
        {
            Open(new Tab4_5 { mainWindow = mainWindow, dt = month1.GetSelect(), ListType = paper5.SelectedIndex,
                adjustX = Adjust(adjustX, "位置調整X"), adjustY = Adjust(adjustY, "位置調整Y") });
        }

        private void Button_Kensa(object sender, RoutedEventArgs e)
        {
            if (mainWindow.tab6.be.ExamData.Count == 0)
            {
                MainWindow.ErrBeep();
                return;
            }
            int type = paper8.SelectedIndex;
            Open(new Tab4_8 { mainWindow = mainWindow, DateRp = Math.Max(0, kensaDate.SelectedIndex()), DateCounter = type >= 4 ? 20 : 10,
                Sort = checkSort.IsChecked == true, ListType = type, adjustX = Adjust(adjustX, "位置調整X"), adjustY = Adjust(adjustY, "位置調整Y") });
        }

        private void Button_Okusuri(object sender, RoutedEventArgs e)
        {
            Open(new Tab4_A { mainWindow = mainWindow, ListType = paperA.SelectedIndex,
                face = (int)(checkFace.IsChecked == true ? TYPE_PRINT_FACE.FACE_ON_REVERSE : TYPE_PRINT_FACE.FACE_SURFACE),
                adjustX = Adjust(adjustX, "位置調整X"), adjustY = Adjust(adjustY, "位置調整Y") });
        }

        private void Button_Fukuyou(object sender, RoutedEventArgs e)
        {
            Open(new Tab4_B { mainWindow = mainWindow, dt = month2.GetSelect(), ListType = paperB.SelectedIndex, ItemType = itemB.SelectedIndex,
                adjustX = Adjust(adjustX, "位置調整X"), adjustY = Adjust(adjustY, "位置調整Y") });
        }

        private void Button_Bunpu(object sender, RoutedEventArgs e)
        {
            Open(new Tab4_K { mainWindow = mainWindow, ListType = paperK.SelectedIndex,
                adjustX = Adjust(adjustX, "位置調整X"), adjustY = Adjust(adjustY, "位置調整Y") });
        }
    }
}
