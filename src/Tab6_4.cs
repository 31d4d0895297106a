/*
 * Lets the user edit blood-test records, with one list of test dates and a grid of test rows for
 * the selected date. Each row shows one item's name, reference range and description, plus that
 * date's value, note and colour mark. Grid rows (Book) are built from tab6.be and written back
 * through SaveData only when dirtyFlag is set, and most actions call SaveData before they change
 * the current date or the item layout. Moving, adding and deleting items change tab6.be's header
 * arrays and shift every date's data, sub and color arrays in step, so all dates stay aligned by
 * index. Changes raise mainWindow.f更新フラグ and modify1 (dates) or modify2 (items and values) for the
 * caller to read after the dialog closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using WinForms = System.Windows.Forms;
using DrawingColor = System.Drawing.Color;
using Microsoft.Win32;

namespace Heart2
{
    /// <summary>
    /// tab6_4 検査記入.xaml の相互作用ロジック
    /// </summary>
    public partial class Tab6_4 : Window
    {
        /// <summary>
        /// Main window; its f更新フラグ is raised on changes, and its today, tab4 and the flag are used,
        /// so it must be set before the window opens.
        /// </summary>
        public MainWindow mainWindow;
        /// <summary>
        /// Owner of the examination data (tab6.be); Window_Loaded reads it at once, so it must be
        /// set before the window is shown.
        /// </summary>
        public Tab6 tab6;
        /// <summary>
        /// Grid rows for the current date, rebuilt in place by DataGridUpdate; the same instance is
        /// given to Tab6_5, so it is cleared and refilled rather than replaced.
        /// </summary>
        public List<Book> lst;
        int DDSel;      //現在検査日付の行番号
        bool dirtyFlag; //検討項目内容の変更があったときフラグ=1
        /// <summary>
        /// Set to 1 when dates are added, edited or deleted.
        /// </summary>
        public int modify1;
        /// <summary>
        /// Set to 1 when items are moved, added, deleted or changed, or after the value entry
        /// dialog.
        /// </summary>
        public int modify2;
        /// <summary>
        /// Date row to select when the window loads; a negative value is treated as 0.
        /// </summary>
        public int index1;
        /// <summary>
        /// Item row to select when the window loads; a negative value is treated as 0.
        /// </summary>
        public int index2;
        public Tab6_4()
        {
            InitializeComponent();
            label1.Content = "";
            listView2.ItemsSource = null;
            dirtyFlag = false;
        }
        //----------------------
        public class Book
        {
            /// <summary>
            /// Index of the item when the row list was built; later moves in lst do not update it.
            /// </summary>
            public int no;
            public Visibility h1 { get; set; }  //非表示切替
            public Visibility h2 { get; set; }  //非表示切替
            public string 検査項目 { get; set; }
            public string 基準範囲 { get; set; }
            public string 検査説明 { get; set; }
            public Visibility h3 { get; set; }  //非表示切替
            public Visibility h4 { get; set; }  //非表示切替
            public string data { get; set; }
            public string note { get; set; }
            public ExamColor1 eColor { get; set; }
            /// <summary>
            /// Maps the colour mark to a WPF brush name: 黄色 gives "Gold", 赤色 gives "Pink", and any
            /// other value gives "Transparent".
            /// </summary>
            public string BColor
            {
                get
                {
                    if (this.eColor == ExamColor1.黄色)
                        return "Gold";
                    if (this.eColor == ExamColor1.赤色)
                        return "Pink";
                    return "Transparent";
                }
            }// ButtonのBackgroundに反映する色を返す

        }
        //----------------------
        //ListView一覧初期設定
        //----------------------
        private void Window_Loaded(object sender, RoutedEventArgs e)
            {
            // The date list binds straight to ExamData, so it shows changes to that list after
            // Items.Refresh.
            listView.ItemsSource = tab6.be.ExamData;
            lst = new List<Book>();
            listView2.ItemsSource = lst;
            DDSel = 0;
            // Fills the grid from the first date before any selection exists; DDSel and the grid
            // must match for the first SaveData.
            DataGridUpdate(0);

            if (tab6.be.ExamData.Count > 0)
                {
                // Setting SelectedIndex below raises listView_SelectionChanged, which fills the
                // labels and rebuilds the grid for index1; SaveData does nothing there because
                // dirtyFlag is still false.
                if (index1 < 0)
                    index1 = 0;
                listView.ScrollIntoView(tab6.be.ExamData[index1]);
                listView.SelectedIndex = index1;
                }
            // lst is empty here when there are no dates, so index2 is applied only when the grid
            // has rows.
            if (lst.Count > 0)
                {
                if (index2 < 0)
                    index2 = 0;
                listView2.ScrollIntoView(lst[index2]);
                listView2.SelectedIndex = index2;
                }
            }
        //----------------------
        //指定データをデータグリッドに表示する
        //----------------------
        private void DataGridUpdate(int pSel)
            {
            try
                {
                // The list is cleared first, so with no dates the grid is left empty.
                lst.Clear();
                if (tab6.be.ExamData.Count == 0)
                    return;

                // One row per entry of ExamItems; each date's data, sub and color arrays are read
                // at the same index i.
                for (int i = 0; i < tab6.be.ExamItems.Length; i++)
                    {
                    Book bk = new Book();
                    bk.no = i;
                    bk.検査項目 = tab6.be.ExamItems[i];
                    bk.基準範囲 = tab6.be.ExamReng[i];
                    bk.検査説明 = tab6.be.ExamComment[i];
                    // h1/h2 switch which element is visible: an empty reference range shows the h1
                    // element, otherwise the h2 element.
                    if (bk.基準範囲 == "")
                        {
                        bk.h1 = Visibility.Visible;
                        bk.h2 = Visibility.Hidden;
                        }
                    else
                        {
                        bk.h1 = Visibility.Hidden;
                        bk.h2 = Visibility.Visible;
                        }

                    //----- ここから
                    bk.data = tab6.be.ExamData[pSel].data[i];
                    bk.note = tab6.be.ExamData[pSel].sub[i];
                    // h3/h4 work the same way for the note: empty shows h3, otherwise h4.
                    if (bk.note == "")
                        {
                        bk.h3 = Visibility.Visible;
                        bk.h4 = Visibility.Hidden;
                        }
                    else
                        {
                        bk.h3 = Visibility.Hidden;
                        bk.h4 = Visibility.Visible;
                        }
                    bk.eColor = (ExamColor1)tab6.be.ExamData[pSel].color[i];
                    //----- ここまで
                    lst.Add(bk);
                    }
                // The list is not observable, so the view is refreshed by hand after the refill.
                listView2.Items.Refresh();
                }
            catch (Exception e)
                {
                string eMessage = e.ToString();
                // Exception text is cut to 1024 characters so the message box stays readable; the
                // same limit is used in every handler below.
                if (eMessage.Length > 1024) eMessage = eMessage.Substring(0, 1024);
                MessageBox.Show(eMessage, "データグリッド表示", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        //----------------------
        //OKボタン
        //----------------------
        private void Button_Click_1(object sender, RoutedEventArgs e)
            {
            //コミット
            //スタック内のデータをセーブ
            SaveData(DDSel);
            // Closes the dialog with a true result once pending grid edits are written back.
            DialogResult = true;
            }
        //----------------------
        //検査日付 ＜クリック＞
        //----------------------
        private void listView_SelectionChanged(object sender, SelectionChangedEventArgs e)
            {
            try
                {
                int s = this.listView.SelectedIndex;
                // SelectedIndex is -1 when the selection is cleared, for example while the list is
                // refreshed; nothing is saved or reloaded then.
                if (s < 0)
                    return;
                //選択を退避
                SaveData(DDSel);
                // Edits are saved against the old DDSel first, then DDSel moves, so values never
                // go to the wrong date.
                DDSel = s;
                dirtyFlag = false;

                label1.Content = tab6.be.ExamData[DDSel].date;
                label2.Content = tab6.be.ExamData[DDSel].memo;
                DataGridUpdate(DDSel);
                }
            catch (Exception eMessage)
                {
                string emsg = eMessage.ToString();
                if (emsg.Length > 1024) emsg = emsg.Substring(0, 1024);
                MessageBox.Show(emsg, "日付選択変更", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        //----------------------
        //データグリッドのスタック内容を保管する
        //----------------------
        public void SaveData(int DateSel)
            {
            try
                {
                // Does nothing unless an edit was started, so repeated calls from selection
                // changes cost nothing.
                if (dirtyFlag == false)
                    return;
                // The flag is cleared and the change flag raised before the range checks, so an
                // out-of-range DateSel still counts as saved.
                dirtyFlag = false;
                mainWindow.f更新フラグ = 1;

                if (tab6.be.ExamData.Count == 0)
                    return;
                // Guards against a stale DDSel after dates were removed.
                if (DateSel >= tab6.be.ExamData.Count)
                    return;

                // Writes back all columns, item headers included, for the one date DateSel; the
                // other dates' values are left as they are.
                for (int i = 0; i < lst.Count; i++)
                    {
                    tab6.be.ExamItems[i] = lst[i].検査項目;
                    tab6.be.ExamReng[i] = lst[i].基準範囲;
                    tab6.be.ExamComment[i] = lst[i].検査説明;
                    tab6.be.ExamData[DateSel].data[i] = lst[i].data;
                    tab6.be.ExamData[DateSel].sub[i] = lst[i].note;
                    tab6.be.ExamData[DateSel].color[i] = (int)lst[i].eColor;
                    }
                }
            catch (Exception eMessage)
                {
                string emsg = eMessage.ToString();
                if (emsg.Length > 1024) emsg = emsg.Substring(0, 1024);
                MessageBox.Show(emsg, "保存", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        //----------------------
        //編集開始で変更フラグを立てる
        //----------------------
        private void dataGrid_BeginningEdit(object sender, DataGridBeginningEditEventArgs e)
            {
            // Any cell edit in the grid marks the rows dirty so the next SaveData writes them
            // back.
            dirtyFlag = true;
            }
        //----------------------
        //検査項目＜↑＞
        //----------------------
        private void button10_Click(object sender, RoutedEventArgs e)
            {
            try
                {
            	int inx = listView2.SelectedIndex;
            	if (inx < 0)
            		{
            		MessageBox.Show("移動する検査項目をクリックしてください。", "項目移動", MessageBoxButton.OK, MessageBoxImage.Error);
            		return;
            		}
            	// Row 0 has no row above it to swap with.
            	if (inx == 0)
            		{
            		MessageBox.Show("移動できません。", "項目移動", MessageBoxButton.OK, MessageBoxImage.Error);
            		return;
            		}
            	if (lst.Count == 0)
            		return;

            	// Swaps rows in lst first, then copies the swapped headers into tab6.be, so the
            	// grid and the data agree without a rebuild.
            	Book bk = lst[inx];
                lst[inx] = lst[inx - 1];
                lst[inx - 1] = bk;

            	//見出し
            	tab6.be.ExamItems[inx] = lst[inx].検査項目;
            	tab6.be.ExamItems[inx - 1] = lst[inx - 1].検査項目;
            	tab6.be.ExamReng[inx] = lst[inx].基準範囲;
            	tab6.be.ExamReng[inx - 1] = lst[inx - 1].基準範囲;
            	tab6.be.ExamComment[inx] = lst[inx].検査説明;
            	tab6.be.ExamComment[inx - 1] = lst[inx - 1].検査説明;

            	//データ
            	for (int j = 0; j < tab6.be.ExamData.Count; j++)
            		{
            		string ss = tab6.be.ExamData[j].data[inx];
            		tab6.be.ExamData[j].data[inx] = tab6.be.ExamData[j].data[inx - 1];
            		tab6.be.ExamData[j].data[inx - 1] = ss;

            		ss = tab6.be.ExamData[j].sub[inx];
            		tab6.be.ExamData[j].sub[inx] = tab6.be.ExamData[j].sub[inx - 1];
            		tab6.be.ExamData[j].sub[inx - 1] = ss;

            		int sn = tab6.be.ExamData[j].color[inx];
            		tab6.be.ExamData[j].color[inx] = tab6.be.ExamData[j].color[inx - 1];
            		tab6.be.ExamData[j].color[inx - 1] = sn;
            		}

                // The selection follows the moved row to inx - 1, so pressing the button again
                // keeps moving the same item.
                listView2.SelectedIndex = inx - 1;
                listView2.Items.Refresh();
                listView2.ScrollIntoView(lst[inx - 1]);
            	mainWindow.f更新フラグ = 1;
                modify2 = 1;
                }
            catch (Exception eMessage)
                {
                string emsg = eMessage.ToString();
                if (emsg.Length > 1024) emsg = emsg.Substring(0, 1024);
                MessageBox.Show(emsg, "↑ボタン", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        //----------------------
        //検査項目＜↓＞
        //----------------------
        private void button11_Click(object sender, RoutedEventArgs e)
            {
            try
                {
            	int inx = listView2.SelectedIndex;
            	if (inx < 0)
            		{
            		MessageBox.Show("移動する検査項目をクリックしてください。", "項目移動", MessageBoxButton.OK, MessageBoxImage.Error);
            		return;
            		}
                if (lst.Count == 0)
                    return;

                // The last row has no row below it; for example with 5 rows and inx = 4, 4 + 1 >=
                // 5 stops the move.
                if (inx + 1 >= lst.Count)
            		{
            		MessageBox.Show("移動できません。", "項目移動", MessageBoxButton.OK, MessageBoxImage.Error);
            		return;
            		}

                // Same swap as the up button, with inx + 1 instead of inx - 1.
                Book bk = lst[inx];
                lst[inx] = lst[inx + 1];
                lst[inx + 1] = bk;

            	//見出し
            	tab6.be.ExamItems[inx] = lst[inx].検査項目;
            	tab6.be.ExamItems[inx + 1] = lst[inx + 1].検査項目;
            	tab6.be.ExamReng[inx] = lst[inx].基準範囲;
            	tab6.be.ExamReng[inx + 1] = lst[inx + 1].基準範囲;
            	tab6.be.ExamComment[inx] = lst[inx].検査説明;
            	tab6.be.ExamComment[inx + 1] = lst[inx + 1].検査説明;

            	//データ
            	for (int j = 0; j < tab6.be.ExamData.Count; j++)
            		{
            		string ss = tab6.be.ExamData[j].data[inx];
            		tab6.be.ExamData[j].data[inx] = tab6.be.ExamData[j].data[inx + 1];
            		tab6.be.ExamData[j].data[inx + 1] = ss;

            		ss = tab6.be.ExamData[j].sub[inx];
            		tab6.be.ExamData[j].sub[inx] = tab6.be.ExamData[j].sub[inx + 1];
            		tab6.be.ExamData[j].sub[inx + 1] = ss;

            		int sn = tab6.be.ExamData[j].color[inx];
            		tab6.be.ExamData[j].color[inx] = tab6.be.ExamData[j].color[inx + 1];
            		tab6.be.ExamData[j].color[inx + 1] = sn;
            		}

                listView2.Items.Refresh();
                listView2.SelectedIndex = inx + 1;
                listView2.ScrollIntoView(lst[inx + 1]);

            	mainWindow.f更新フラグ = 1;
                modify2 = 1;
                }
            catch (Exception eMessage)
                {
                string emsg = eMessage.ToString();
                if (emsg.Length > 1024) emsg = emsg.Substring(0, 1024);
                MessageBox.Show(emsg, "↓ボタン", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        //----------------------
        //検査項目＜追加＞
        //----------------------
        private void button12_Click(object sender, RoutedEventArgs e)
            {
            int inx = listView2.SelectedIndex;
            if (inx < 0)
                {
                MessageBox.Show("検査項目を追加する位置をクリックしてください。", "項目追加", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
                }
            // The number of items is capped by BloodExamination.n項目数.
            if (lst.Count >= BloodExamination.n項目数)
            	{
            	MessageBox.Show("検査項目が満杯で追加できません。", "項目追加", MessageBoxButton.OK, MessageBoxImage.Error);
            	return;
            	}

            try
                {
                Tab6_3 win = new Tab6_3();
                win.Owner = this;
                // Tab6_3 returns the new item's name, reference range and description in its three
                // text boxes.
                if ((bool)win.ShowDialog())
                    {
                    // Pending edits are written back before the layout changes, since the rebuild
                    // below would drop them from lst.
                    SaveData(DDSel);
                    //入力項目取得
                    string s1 = win.textBox1.Text;
                    // Double quotes become apostrophes and commas become underscores, so the
                    // stored text has neither; the same rule is used for item headers when
                    // changed.
                    s1 = s1.Replace('"', '\'');//ダブル超過は変更
                    s1 = s1.Replace(',', '_');//カンマは変更
                    string s2 = win.textBox2.Text;
                    s2 = s2.Replace('"', '\'');//ダブル超過は変更
                    s2 = s2.Replace(',', '_');//カンマは変更
                    string s3 = win.textBox3.Text;
                    s3 = s3.Replace('"', '\'');//ダブル超過は変更
                    s3 = s3.Replace(',', '_');//カンマは変更

                    //項目追加
                    tab6.be.InsertItem(inx, s1, s2, s3);
                    for (int i = 0; i < tab6.be.ExamData.Count; i++)
                        {
						// Shifts each date's entries from 208 down to inx one place up, so the
						// entry at 209 is overwritten and the slot at inx is emptied; with inx =
						// 5, entry 5 moves to 6, 6 to 7, and so on up to 208 to 209.
						for (int j = 208; j >= inx; j--)
							{
							tab6.be.ExamData[i].data[j + 1] = tab6.be.ExamData[i].data[j];
							tab6.be.ExamData[i].sub[j + 1] = tab6.be.ExamData[i].sub[j];
							tab6.be.ExamData[i].color[j + 1] = tab6.be.ExamData[i].color[j];
							}
                        // The new item starts with no value, no note and colour 0 on every date.
                        tab6.be.ExamData[i].data[inx] = "";
                        tab6.be.ExamData[i].sub[inx] = "";
                        tab6.be.ExamData[i].color[inx] = 0;
                        }
                    lst[inx].data = "";
                    lst[inx].eColor = ExamColor1.無し;

                    //表示更新
                    DataGridUpdate(DDSel);
                    listView2.SelectedIndex = inx;
                    listView2.ScrollIntoView(lst[inx]);
                    }
            	// This runs even when the dialog was cancelled, so a cancelled add still marks the
            	// data changed.
            	mainWindow.f更新フラグ = 1;
                modify2 = 1;
                }
            catch (Exception eMessage)
                {
                string emsg = eMessage.ToString();
                if (emsg.Length > 1024) emsg = emsg.Substring(0, 1024);
                MessageBox.Show(emsg, "項目追加", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        //----------------------
        //検査項目＜削除＞
        //----------------------
        private void button13_Click(object sender, RoutedEventArgs e)
            {
            int inx = listView2.SelectedIndex;
            if (inx < 0)
                {
                MessageBox.Show("削除する検査項目をクリックしてください。", "項目削除", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
                }
			// Deleting is refused when there are no dates.
			if (tab6.be.ExamData.Count == 0)
				{
				MessageBox.Show("検査項目を削除できません。", "項目削除", MessageBoxButton.OK, MessageBoxImage.Error);
				return;
				}

			MessageBoxResult msgbox = MessageBox.Show(lst[inx].検査項目 + "の項目を削除してもよろしいですか？", "検査項目 削除", MessageBoxButton.YesNo, MessageBoxImage.Question);
            if (msgbox != MessageBoxResult.Yes)
                return;
            try
                {
                // Pending edits are saved before the row is removed, so values below it move with
                // their items.
                SaveData(DDSel);
                //項目削除
                tab6.be.Delitem(inx);
                // lst is updated by hand, with no rebuild from tab6.be.
                lst.RemoveAt(inx);
                for (int i = 0; i < tab6.be.ExamData.Count; i++)
                    {
					// Shifts each date's entries from inx + 1 up to 209 one place down over the
					// deleted item; for example with inx = 5, entry 6 moves to 5 and 209 to 208,
					// and entry 209 keeps its old value.
					for (int j = inx; j < 209; j++)
						{
						tab6.be.ExamData[i].data[j] = tab6.be.ExamData[i].data[j + 1];
						tab6.be.ExamData[i].sub[j] = tab6.be.ExamData[i].sub[j + 1];
						tab6.be.ExamData[i].color[j] = tab6.be.ExamData[i].color[j + 1];
						}
					}

                //表示更新
                listView2.Items.Refresh();
                // After the last row is deleted, inx is past the end, so no row is selected.
                if (inx < lst.Count)
                    {
                    listView2.SelectedIndex = inx;
                    listView2.ScrollIntoView(lst[inx]);
                    }

            	mainWindow.f更新フラグ = 1;
                modify2 = 1;
                }
            catch (Exception eMessage)
                {
                string emsg = eMessage.ToString();
                if (emsg.Length > 1024) emsg = emsg.Substring(0, 1024);
                MessageBox.Show(emsg, "項目削除", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        //----------------------
        //検査項目＜変更＞
        //----------------------
        private void button14_Click(object sender, RoutedEventArgs e)
            {
            int inx = listView2.SelectedIndex;
            if (inx < 0)
                {
                MessageBox.Show("変更する検査項目をクリックしてください。", "項目変更", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
                }

            // The dialog is prefilled with the row's current name, range and description.
            Tab6_3 win = new Tab6_3();
            win.Owner = this;
            win.textBox1.Text = lst[inx].検査項目;
            win.textBox2.Text = lst[inx].基準範囲;
            win.textBox3.Text = lst[inx].検査説明;
            if ((bool)win.ShowDialog())
                {
                string s1 = win.textBox1.Text;
                s1 = s1.Replace('"', '\'');//ダブル超過は変更
                s1 = s1.Replace(',', '_');//カンマは変更
                // Each new value is written to both the grid row and tab6.be's header array, after
                // the same quote and comma replacement used when adding.
                lst[inx].検査項目 = s1;
                tab6.be.ExamItems[inx] = s1;

                string s2 = win.textBox2.Text;
                s2 = s2.Replace('"', '\'');//ダブル超過は変更
                s2 = s2.Replace(',', '_');//カンマは変更
                lst[inx].基準範囲 =  s2;
                tab6.be.ExamReng[inx] = s2;

                string s3 = win.textBox3.Text;
                s3 = s3.Replace('"', '\'');//ダブル超過は変更
                s3 = s3.Replace(',', '_');//カンマは変更
                lst[inx].検査説明 = s3;
                tab6.be.ExamComment[inx] = s3;
                // Marks the grid changed so SaveData writes its pending edits back before the
                // grid is reloaded.
                dirtyFlag = true;
                SaveData(DDSel);

                //表示更新
                listView2.Items.Refresh();
                // Rebuilds the rows from tab6.be, so the grid shows exactly what was stored.
                DataGridUpdate(DDSel);
                listView2.SelectedIndex = inx;
                listView2.ScrollIntoView(lst[inx]);

                mainWindow.f更新フラグ = 1;
                modify2 = 1;
                }
            }
        //アイコンからの追加機能
        private void menuItem021_Click(object sender, RoutedEventArgs e)
            {
            // Runs the same steps as the add button, including its checks on selection and item
            // count.
            this.button12_Click(sender, e);
            }
        //アイコンからの削除機能
        private void menuItem022_Click(object sender, RoutedEventArgs e)
            {
            // Runs the same steps as the delete button, including its confirmation.
            this.button13_Click(sender, e);
            }
        //----------------------
        //検査日付＜日付の追加＞
        //----------------------
        private void Button_Click(object sender, RoutedEventArgs e)
            {
            // At most 200 test dates can be stored.
            if (tab6.be.ExamData.Count >= 200)
                {
                MessageBox.Show("これ以上の登録は行えません" +
                    "\n" + "古いデータを削除してください。", "検査日 登録",
                    MessageBoxButton.OK, MessageBoxImage.Error);
                return;
                }

            Tab6_2 window = new Tab6_2();
            window.Owner = this;
            // The new date's dialog starts at mainWindow.today.
            window.dd = mainWindow.today;
            if ((bool)window.ShowDialog())
                {
                SaveData(DDSel);    //作業データを保存
                // AddDate returns the new date's index; a negative result means it was not added
                // and nothing else changes.
                int t = tab6.be.AddDate(window.dd);
                if (t < 0) return;
                string s = window.memo.Text;
                // Only double quotes are replaced in the memo; commas are kept.
                s = s.Replace('"', '\'');//ダブル超過は変更
                tab6.be.ExamData[t].memo = s;

                //検査日ListViewを更新
                listView.Items.Refresh();
                // Selecting the new row raises SelectionChanged, which moves DDSel and updates the
                // labels; DataGridUpdate below loads the grid for row t directly.
                listView.SelectedIndex = t;

                //データグリッドを更新
                DataGridUpdate(t);
                //検査結果（タブ4）リストを更新
                mainWindow.tab4.KensaList();

                modify1 = 1;
                }
            // Set even when the dialog is cancelled.
            mainWindow.f更新フラグ = 1;
            }
        //----------------------
        //検査日付＜日付の編集＞
        //----------------------
        private void button21_Click(object sender, RoutedEventArgs e)
            {
            if (listView.Items.Count == 0)
                return;

            Tab6_2 window = new Tab6_2();
            window.Owner = this;

            DateTime date;
            // If the stored date text cannot be parsed, the edit dialog is not opened.
            if (!DateTime.TryParse(tab6.be.ExamData[DDSel].date, out date)) return;
            window.dd = date;
            window.memo.Text = tab6.be.ExamData[DDSel].memo;

            bool? flag = window.ShowDialog();
            if ((bool)flag)
                {
                SaveData(DDSel);    //作業データを保存
                string s = window.memo.Text;
                s = s.Replace('"', '\'');//ダブル超過は変更
                // Update returns the row where the edited date now sits, which may differ from
                // DDSel; a negative result stops the update.
                int t = tab6.be.Update(DDSel, window.dd, s);
                if (t < 0) return;

                //変更状態を反映
                listView.Items.Refresh();
                // The edited item keeps its selection at its new row, so no SelectionChanged
                // moves DDSel there.
                DDSel = t;
                listView.SelectedIndex = t;
                // The labels are set here by hand, since SelectionChanged may not fire.
                label1.Content = tab6.be.ExamData[t].date;
                label2.Content = tab6.be.ExamData[t].memo;

                //データグリッドを更新
                DataGridUpdate(t);
                //検査結果（タブ4）リストを更新
                mainWindow.tab4.KensaList();

                modify1 = 1;
                }
            mainWindow.f更新フラグ = 1;
            }
        //----------------------
        //検査日付＜日付の削除＞
        //----------------------
        private void button22_Click(object sender, RoutedEventArgs e)
            {
            if (listView.Items.Count == 0)
                return;

            // Only the currently selected date (DDSel) is deleted, after a Yes/No confirmation.
            MessageBoxResult msgbox = MessageBox.Show(tab6.be.ExamData[DDSel].date + "のデータを削除してもよろしいですか？。", "検査結果 削除", MessageBoxButton.YesNo, MessageBoxImage.Question);
            if (msgbox != MessageBoxResult.Yes) return;

            // Edits are saved first so the other dates' shared item headers keep any pending
            // changes.
            SaveData(DDSel);    //作業データを保存

            //データ削除
            tab6.be.ExamData.RemoveAt(DDSel);
            //ListViewを更新
            listView.Items.Refresh();
            // After the removal the first date is selected and shown; with no dates left,
            // DataGridUpdate(0) leaves the grid empty.
            listView.SelectedIndex = 0;
            DDSel = 0;
            DataGridUpdate(0);
            //検査結果（タブ4）リストを更新
            mainWindow.tab4.KensaList();

            modify1 = 1;
            mainWindow.f更新フラグ = 1;
            }
        //----------------------
        //検査日付＜日付の追加＞　アイコンから
        //----------------------
        private void menuItem011_Click(object sender, RoutedEventArgs e)
            {
            // Runs the same steps as the add-date button, including the 200-date limit.
            this.Button_Click(sender, e);
            }
        //----------------------
        //検査日付＜日付の削除＞　アイコンから
        //----------------------
        private void menuItem012_Click(object sender, RoutedEventArgs e)
            {
            // Runs the same steps as the delete-date button, including its confirmation.
            this.button22_Click(sender, e);
            }
        //----------------------
        //試験結果写る
        //----------------------
        private void dataGrid_SelectedCellsChanged(object sender, SelectedCellsChangedEventArgs e)
            {
            // Refreshes the rows so values bound to them, such as BColor, show after a cell
            // change.
            listView2.Items.Refresh();
            }
        //----------------------
        //試験結果＜クリック＞
        //----------------------
        private void eButton_Click(object sender, RoutedEventArgs e)
            {
            // The click comes from a button inside a row template, so the row is found by walking
            // up from the clicked element to its ListViewItem.
            DependencyObject eve = (DependencyObject)e.OriginalSource;
            ListViewItem lvi = FindAnchestor<ListViewItem>(eve);
            Book bk = lvi.Content as Book;
            // The row's current place in lst (bk.no is only its place when the list was built).
            int no = lst.IndexOf(bk);
            // A row that is not in lst, for example after a rebuild, is ignored.
            if (no < 0) return;

            dataEntry(no);
            }
        //----------------------
        //目的のもの取得
        //----------------------
        private static T FindAnchestor<T>(DependencyObject current) where T : DependencyObject
            {
            do
                {
                // The starting element itself is checked first, then each visual parent in turn;
                // null is returned when none matches up to the root.
                if (current is T)
                    {
                    return (T)current;
                    }
                current = VisualTreeHelper.GetParent(current);
                }
            while (current != null);
            return null;
            }
        //----------------------
        //試験結果＜ダブルクリック＞
        //----------------------
        private void listView_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // The double-clicked row is taken from the selection, which the first click of the
            // double click has already set.
            int sel = ((ListView)sender).SelectedIndex;
            if (sel < 0) return;

            // ダブルクリック位置の要素を取得
            var listView = (ListView)sender;
            var container = listView.ItemContainerGenerator.ContainerFromItem(listView.SelectedItem) as UIElement;
            if (container == null) return;
            // Hit-tests the mouse position inside the selected row's container; a position outside
            // it returns null, so a double click off the row does nothing.
            var result = container.InputHitTest(e.GetPosition(container));
            if (result == null) return;

            dataEntry(sel);
        }
        //----------------------
        //data エントリー
        //----------------------
        private void dataEntry(int rec_no)
        {
            // Tab6_5 gets the same lst instance and the row index, so values it changes are seen
            // here without copying.
            Tab6_5 win = new Tab6_5();
            win.Owner = this;
            win.mainWindow = mainWindow;
            win.lst = lst;
            win.rec_no = rec_no;
            if ((bool)win.ShowDialog())
                {
                // Marks the rows dirty so SaveData writes Tab6_5's changes to tab6.be, then the
                // grid is rebuilt from the stored data.
                dirtyFlag = true;
                SaveData(DDSel);
                DataGridUpdate(DDSel);
                this.listView2.Items.Refresh();
                }

            // Both flags are raised even when the entry dialog is cancelled.
            modify2 = 1;
            mainWindow.f更新フラグ = 1;
        }
        }
}
