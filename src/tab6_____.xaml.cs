/*
 * Shows the examination history as a grid, with one row per examination item and one column per
 * examination date. Dialogs let the user edit results and add, rename, delete or reorder items.
 * DataLoad loads the BloodExamination data and calls Dsiplay, which builds the date columns and
 * then calls MakeData to fill dataEx with one string array per item. Each item edit changes the
 * item arrays of be together with the per-date data, color and sub arrays at the same index, then
 * rebuilds and saves. Column building, row filling and double-click mapping all read Sort, so they
 * reverse the date order the same way.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;

namespace Heart2
{
    /// <summary>
    /// tab6_検査履歴.xaml の相互作用ロジック
    /// </summary>
    public partial class Tab6 : UserControl
    {
        /// <summary>
        /// Must be set by the owner before DataLoad or any handler runs. It supplies the document
        /// path, the profile settings, the update flag and the owner for each dialog.
        /// </summary>
        public MainWindow mainWindow = null;
        /// <summary>
        /// Row source for the grid. It is created once, and MakeData only clears and refills it, so
        /// the same instance stays bound.
        /// </summary>
        private readonly ObservableCollection<string[]> dataEx = null;

        /// <summary>
        /// Holds the item list and the per-date results. Every handler that changes it writes it
        /// back with Save.
        /// </summary>
        public BloodExamination be = new BloodExamination();
        /// <summary>
        /// When true, display column i shows date index Count-1-i instead of i. For example, with 3
        /// dates, column 0 shows date 2.
        /// </summary>
        bool Sort = false;

        public Tab6()
        {
            InitializeComponent();
            dataEx = new ObservableCollection<string[]>();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {

        }

        public void DataLoad()
        {
            be.Load(mainWindow.documentPath);
            // The stored setting is copied to both the check box and Sort before Dsiplay, because
            // both column headers and row slots read Sort.
            bool flag = mainWindow.profile.ReadBool("検査履歴", "日付昇順", false);
            checkBox1.IsChecked = flag;
            Sort = flag;

            // ★速度向上
            ScrollViewer.SetIsDeferredScrollingEnabled(dataGrid, false);

            Dsiplay();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // After the dialog closes, its modify1 and modify2 values decide how much of the grid
            // is rebuilt.
            var window = new Tab6_4() { tab6 = this, Owner = mainWindow, mainWindow = mainWindow };
            window.ShowDialog();
            // A change of dates changes the column count, so columns are rebuilt. A change of
            // values alone only needs the rows refilled.
            if (window.modify1 != 0)
            {
                // ・検査日の変更があったので列の数を変更する
                Dsiplay();
            }
            else if (window.modify2 != 0)
            {
                // ・検査日の変更となし
                MakeData();
                dataGrid.ItemsSource = dataEx;
            }

            // Saved after the dialog whether or not anything changed.
            be.Save(mainWindow.documentPath);
        }

        /// <summary>
        /// Clears the columns and the items source, builds one template column per date, then
        /// refills the rows with MakeData and binds them again.
        /// </summary>
        private void Dsiplay()
        {
            var myStopwatch = new Stopwatch();
            myStopwatch.Start();

            dataGrid.Columns.Clear();

            dataGrid.ItemsSource = null;            // ★項目をクリアすることで速度向上

            // Column i binds to four slots of each row array, starting at i*5+5. For i=2 the paths
            // are [15] result, [16] background, [17] upper line and [18] lower line. Slots 0 to 4
            // hold the item fields.
            for (int i = 0; i < be.ExamData.Count; i++)
            {
                string S1 = string.Format("[{0}]", ((i * 5) + 5));      // 結果
                string S2 = string.Format("[{0}]", ((i * 5) + 6));      // 背景色
                string S3 = string.Format("[{0}]", ((i * 5) + 7));      // 基準値上限
                string S4 = string.Format("[{0}]", ((i * 5) + 8));      // 基準値下限

                DataGridTemplateColumn Col = new DataGridTemplateColumn { Width = 55 };

                // The bindings use the display position i, because MakeData also stores date k in
                // slot group i.
                int k = i;
                if (Sort == true)
                {
                    k = be.ExamData.Count - 1 - i;
                }

                // DataGridのヘッダ部分
                StackPanel sp = new StackPanel()
                {
                    Orientation = Orientation.Vertical,
                };
                LinearGradientBrush brush = new LinearGradientBrush
                {
                    StartPoint = new Point(0.5, 0),
                    EndPoint = new Point(0.5, 1),
                };
                brush.GradientStops.Add(new GradientStop(Colors.White, 0d));
                brush.GradientStops.Add(new GradientStop(Colors.Lavender, 1d));
                sp.Background = brush;

                // The header shows the first four characters of the date in blue, and everything
                // from index 5 on the line below. The character at index 4 is dropped, and a date
                // shorter than five characters would throw.
                var ss1 = new TextBlock
                {
                    Width = 40,
                    HorizontalAlignment = HorizontalAlignment.Center,
                    VerticalAlignment = VerticalAlignment.Center,
                    Foreground = Brushes.Blue,
                    Text = be.ExamData[k].date.Substring(0, 4),
                };
                sp.Children.Add(ss1);
                var ss2 = new TextBlock
                {
                    Width = 40,
                    HorizontalAlignment = HorizontalAlignment.Center,
                    VerticalAlignment = VerticalAlignment.Center,
                    Text = be.ExamData[k].date.Substring(5),
                };
                sp.Children.Add(ss2);

                // Only dates with a memo get a tooltip. It appears after 10 ms and stays for 500
                // seconds.
                if (be.ExamData[k].memo != "")
                {
                    sp.ToolTip = be.ExamData[k].memo;
                    ToolTipService.SetInitialShowDelay(sp, 10);
                    ToolTipService.SetShowDuration(sp, 500000);
                }

                Col.Header = sp;

                // DataGridのデータ部分
                FrameworkElementFactory gridFactory = new FrameworkElementFactory(typeof(Grid));
                // The background rectangle is filled from the color-name string in slot i*5+6. WPF
                // converts names such as Gold or Transparent into brushes.
                FrameworkElementFactory rect = new FrameworkElementFactory(typeof(System.Windows.Shapes.Rectangle));
                rect.SetBinding(System.Windows.Shapes.Rectangle.FillProperty, new Binding(S2));
                rect.SetValue(System.Windows.Shapes.Rectangle.WidthProperty, double.NaN);
                rect.SetValue(System.Windows.Shapes.Rectangle.HeightProperty, 26d);
                rect.SetValue(System.Windows.Shapes.Rectangle.RadiusXProperty, 3d);
                rect.SetValue(System.Windows.Shapes.Rectangle.RadiusYProperty, 3d);
                rect.SetValue(System.Windows.Shapes.Rectangle.MarginProperty, new Thickness(1, 1, 1, 1));
                gridFactory.AppendChild(rect);

                // The result text is right-aligned over the rectangle. It is empty when the value
                // is shown in the two-line stack instead.
                FrameworkElementFactory t1 = new FrameworkElementFactory(typeof(TextBlock));             // textBlock
                t1.SetBinding(TextBlock.TextProperty, new Binding(S1));                                 // 結果
                t1.SetValue(TextBlock.WidthProperty, double.NaN);
                t1.SetValue(TextBlock.HeightProperty, double.NaN);
                t1.SetValue(TextBlock.FontSizeProperty, 12.0);
                t1.SetValue(TextBlock.TextAlignmentProperty, TextAlignment.Right);
                t1.SetValue(TextBlock.VerticalAlignmentProperty, System.Windows.VerticalAlignment.Center);
                gridFactory.AppendChild(t1);

                // A two-line stack drawn in the same cell: slot i*5+7 on top at 12 points, and
                // slot i*5+8 below at 10 points. MakeData fills it only for results that have sub
                // text.
                FrameworkElementFactory stackFactory = new FrameworkElementFactory(typeof(StackPanel));
                stackFactory.SetValue(StackPanel.OrientationProperty, Orientation.Vertical);
                FrameworkElementFactory t2 = new FrameworkElementFactory(typeof(TextBlock));             // textBlock
                t2.SetBinding(TextBlock.TextProperty, new Binding(S3));                                 // 基準値上限
                t2.SetValue(TextBlock.WidthProperty, double.NaN);
                t2.SetValue(TextBlock.HeightProperty, double.NaN);
                t2.SetValue(TextBlock.FontSizeProperty, 12.0);
                t2.SetValue(TextBlock.TextAlignmentProperty, TextAlignment.Right);
                t2.SetValue(TextBlock.VerticalAlignmentProperty, System.Windows.VerticalAlignment.Center);
                stackFactory.AppendChild(t2);
                FrameworkElementFactory t3 = new FrameworkElementFactory(typeof(TextBlock));             // textBlock
                t3.SetBinding(TextBlock.TextProperty, new Binding(S4));                                 // 基準値下限
                t3.SetValue(TextBlock.WidthProperty, double.NaN);
                t3.SetValue(TextBlock.HeightProperty, double.NaN);
                t3.SetValue(TextBlock.FontSizeProperty, 10.0);
                t3.SetValue(TextBlock.ForegroundProperty, Brushes.Black);
                t3.SetValue(TextBlock.TextAlignmentProperty, TextAlignment.Right);
                t3.SetValue(TextBlock.VerticalAlignmentProperty, System.Windows.VerticalAlignment.Center);
                stackFactory.AppendChild(t3);
                gridFactory.AppendChild(stackFactory);

                // DataTemplateを作成し、VisualTreeに上記のFactoryを設定
                DataTemplate dataTemplate = new DataTemplate
                {
                    VisualTree = gridFactory
                };
                // DataGridTemplateColumnのCellTemplateに上記のTemplateを設定
                Col.CellTemplate = dataTemplate;
                // DataGridにColを追加
                dataGrid.Columns.Add(Col);

                MainWindow.DoEvents();      // メッセージポンプ
            }

            // With no dates the loop adds no columns, so a single 1-pixel-wide column with an
            // empty template is added instead.
            if (be.ExamData.Count == 0)
            {
                // DataGridのデータ部分
                DataGridTemplateColumn Col1 = new DataGridTemplateColumn { Width = 1 };
                FrameworkElementFactory gridFactory = new FrameworkElementFactory(typeof(Grid));

                // DataTemplateを作成し、VisualTreeに上記のFactoryを設定
                DataTemplate dataTemplate = new DataTemplate
                {
                    VisualTree = gridFactory
                };
                // DataGridTemplateColumnのCellTemplateに上記のTemplateを設定
                Col1.CellTemplate = dataTemplate;

                // DataGridにColを追加
                dataGrid.Columns.Add(Col1);
            }

            // あったはずの記録
            MakeData();

            // Bound again only after the rows are filled, since ItemsSource was set to null at the
            // start.
            dataGrid.ItemsSource = dataEx;

            myStopwatch.Stop();
        }

        /// <summary>
        /// Builds one row array per entry in ExamItems, sized Count*5+10. With 2 dates the array
        /// has 20 slots, and the second date's group starts at index 10.
        /// </summary>
        private void MakeData()
        {
            // Clearing the same instance keeps the grid's ItemsSource valid, and the grid sees the
            // removals and the new rows.
            dataEx.Clear();

            for (int j = 0; j < be.ExamItems.Length; j++)
            {
                int a = be.ExamData.Count;
                // Slots that are not written below stay null, not empty strings. This includes the
                // text slots of dates with no result.
                string[] s = new string[(a * 5) + 10];      // 初期値("")で初期化されている

                // 背景色をTransparentで初期化する
                for (int i = 0; i < a; i++)
                {
                    // Every date starts with a transparent background, so an empty result shows no
                    // color.
                    s[(i * 5) + 6] = "Transparent";
                }

                // Slots 0 to 2 hold the item name, the range and the comment. An empty comment is
                // stored as null.
                s[0] = be.ExamItems[j];
                s[1] = be.ExamReng[j];
                s[2] = be.ExamComment[j];
                if (s[2] == "")
                {
                    s[2] = null;
                }

                // Slots 3 and 4 get opposite visibility strings, chosen by whether the range text
                // is empty.
                if (s[1] == "")
                {
                    s[3] = "Visible";
                    s[4] = "Hidden";
                }
                else
                {
                    s[3] = "Hidden";
                    s[4] = "Visible";
                }

                for (int i = 0; i < a; i++)
                {
                    // Same reversal as in Dsiplay, so group i holds the date shown in column i.
                    int k = i;
                    if (Sort == true)
                    {
                        k = be.ExamData.Count - 1 - i;
                    }

                    // A date with an empty result keeps the transparent background and null text.
                    if (be.ExamData[k].data[j] != "")
                    {
                        string color = "Transparent";
                        // Color code 1 maps to Gold, code 2 to Pink, and any other code stays
                        // Transparent.
                        if (be.ExamData[k].color[j] == 1)
                        {
                            color = "Gold";
                        }
                        if (be.ExamData[k].color[j] == 2)
                        {
                            color = "Pink";
                        }
                        s[(i * 5) + 6] = color;

                        // With sub text, the value moves to the upper stacked line and the sub
                        // text goes below it, leaving the result slot empty. Without sub text, the
                        // value sits in the result slot and both stacked lines are empty. A space
                        // is appended to the value in both cases.
                        if (be.ExamData[k].sub[j] != "")
                        {
                            s[(i * 5) + 5] = "";
                            s[(i * 5) + 7] = be.ExamData[k].data[j] + " ";
                            s[(i * 5) + 8] = be.ExamData[k].sub[j];
                        }
                        else
                        {
                            s[(i * 5) + 5] = be.ExamData[k].data[j] + " ";
                            s[(i * 5) + 7] = "";
                            s[(i * 5) + 8] = "";
                        }
                    }
                }
                dataEx.Add(s);

                MainWindow.DoEvents();      // メッセージポンプ

                // Selects the first row once it exists, unless a row is already selected. The item
                // menu handlers read SelectedIndex and refuse to act when it is -1.
                if (dataGrid.SelectedIndex == -1)
                {
                    dataGrid.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// Opens the result editor for the double-clicked cell. Only clicks whose source is a
        /// TextBlock go on; clicks on the rectangle or on empty space return.
        /// </summary>
        private void dataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // 自分で追加した記録ならダイアログを開く
            if (!(e.OriginalSource is TextBlock))
            {
                return;
            }

            // a is the item row. n is the display column, turned into a date index by the same
            // reversal used for the columns: with Sort on and 4 dates, column 0 becomes date 3.
            int a = dataGrid.Items.IndexOf(dataGrid.SelectedItem);
            int n = dataGrid.CurrentColumn.DisplayIndex;
            if (Sort == true)
            {
                n = be.ExamData.Count - 1 - n;
            }

            var window = new Tab6_4() { tab6 = this, index1 = n, index2 = a, Owner = mainWindow, mainWindow = mainWindow };
            window.ShowDialog();

            // Same rebuild choice as in Button_Click.
            if (window.modify1 != 0)
            {
                // ・検査日の変更があったので列の数を変更する
                Dsiplay();
            }
            else if (window.modify2 != 0)
            {
                // ・検査日の変更とない
                MakeData();
                dataGrid.ItemsSource = dataEx;
            }

            // Scrolls to and reselects the edited row only while a still indexes a row of dataEx
            // after the rebuild.
            if (a >= 0 && a < dataEx.Count)
            {
                dataGrid.ScrollIntoView(dataEx[a]);
                dataGrid.SelectedIndex = a;
            }
            be.Save(mainWindow.documentPath);
        }

        /// <summary>
        /// Stores the new order in the profile and rebuilds everything, since both headers and row
        /// slots follow Sort.
        /// </summary>
        private void CheckBox1_Click(object sender, RoutedEventArgs e)
        {
            bool flag = checkBox1.IsChecked ?? false;
            mainWindow.profile.WriteBool("検査履歴", "日付昇順", flag);
            Sort = flag;

            Dsiplay();
        }

        /// <summary>
        /// Inserts a new item above the selected row. It refuses when nothing is selected or when
        /// the row count has reached BloodExamination.n項目数.
        /// </summary>
        private void menuItem011_Click(object sender, RoutedEventArgs e)
        {
            int a = dataGrid.SelectedIndex;
            if (a < 0)
            {
                MessageBox.Show("検査項目を追加する位置をクリックしてください。", "項目追加", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            if (dataGrid.Items.Count >= BloodExamination.n項目数)
            {
                MessageBox.Show("検査項目が満杯で追加できません。", "項目追加", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            try
            {
                var window = new Tab6_3() { Owner = mainWindow };
                if (window.ShowDialog() ?? false)
                {
                    string str;

                    str = window.textBox1.Text;
                    // Each field has double quotes turned into single quotes and commas into
                    // underscores before it is stored.
                    str = str.Replace('\"', '\'');
                    str = str.Replace(',', '_');         // 検査項目&検査結果&単位&基準範囲のカンマの扱い
                    string item = str;

                    str = window.textBox2.Text;
                    str = str.Replace('\"', '\'');
                    str = str.Replace(',', '_');         // 検査項目&検査結果&単位&基準範囲のカンマの扱い
                    string reng = str;

                    str = window.textBox3.Text;
                    str = str.Replace('\"', '\'');
                    str = str.Replace(',', '_');         // 検査項目&検査結果&単位&基準範囲のカンマの扱い
                    string comment = str;

                    be.InsertItem(a, item, reng, comment);

                    // あったはずの検査値を移動する
                    for (int i = 0; i < be.ExamData.Count; i++)
                    {
                        for (int j = 208; j >= a; j--)
                        {
                            be.ExamData[i].data[j + 1] = be.ExamData[i].data[j];
                            be.ExamData[i].color[j + 1] = be.ExamData[i].color[j];
                            be.ExamData[i].sub[j + 1] = be.ExamData[i].sub[j];
                        }
                        // The new item starts with no result, note or highlight on every date.
                        be.ExamData[i].data[a] = "";
                        be.ExamData[i].color[a] = 0;
                        be.ExamData[i].sub[a] = "";
                    }

                    // Only the rows are rebuilt, because the date columns are unchanged. Then the
                    // data is saved and the main window's update flag is set.
                    MakeData();
                    be.Save(mainWindow.documentPath);
                    mainWindow.f更新フラグ = 1;
                }
            }
            catch (Exception error)
            {
                // Shows at most the first 1024 characters of the exception text. The other item
                // handlers do the same.
                string str = error.ToString();
                if (str.Length > 1024)
                {
                    str = str.Substring(0, 1024);
                }
                MessageBox.Show(str, "項目追加", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Deletes the selected item after a Yes answer. It also refuses when there are no dates.
        /// </summary>
        private void menuItem012_Click(object sender, RoutedEventArgs e)
        {
            if (dataGrid.Items.Count == 0)
            {
                return;
            }
            int a = dataGrid.SelectedIndex;
            if (a < 0)
            {
                MessageBox.Show("削除する検査項目をクリックしてください。", "項目削除", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            if (be.ExamData.Count == 0)
            {
                MessageBox.Show("検査項目を削除できません。", "項目削除", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            if (MessageBox.Show(be.ExamItems[a] + "の項目を削除してもよろしいですか？", "検査項目 削除", MessageBoxButton.YesNo, MessageBoxImage.Question) != MessageBoxResult.Yes)
            {
                return;
            }

            try
            {
                be.Delitem(a);
                // For each date, every slot from a up to 208 takes the value of the next slot,
                // closing the gap. Index 209 keeps its value.
                for (int i = 0; i < be.ExamData.Count; i++)
                {
                    // あったはずの記録を移動する
                    for (int j = a; j < 209; j++)
                    {
                        be.ExamData[i].data[j] = be.ExamData[i].data[j + 1];
                        be.ExamData[i].color[j] = be.ExamData[i].color[j + 1];
                        be.ExamData[i].sub[j] = be.ExamData[i].sub[j + 1];
                    }
                }
                MakeData();
                be.Save(mainWindow.documentPath);
                mainWindow.f更新フラグ = 1;
            }
            catch (Exception error)
            {
                string str = error.ToString();
                if (str.Length > 1024)
                {
                    str = str.Substring(0, 1024);
                }
                MessageBox.Show(str, "項目削除", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Edits the selected item's name, range and comment in place, using the same dialog
        /// prefilled with the current values. Results are not touched.
        /// </summary>
        private void menuItem013_Click(object sender, RoutedEventArgs e)
        {
            if (dataGrid.Items.Count == 0)
            {
                return;
            }
            int a = dataGrid.SelectedIndex;
            if (a < 0)
            {
                MessageBox.Show("変更する検査項目をクリックしてください。", "項目変更", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            try
            {
                var window = new Tab6_3() { Owner = mainWindow };
                window.textBox1.Text = be.ExamItems[a];
                window.textBox2.Text = be.ExamReng[a];
                window.textBox3.Text = be.ExamComment[a];
                if (window.ShowDialog() ?? false)
                {
                    string str;

                    str = window.textBox1.Text;
                    str = str.Replace('\"', '\'');
                    str = str.Replace(',', '_');         // 検査項目&検査結果&単位&基準範囲のカンマの扱い
                    be.ExamItems[a] = str;

                    str = window.textBox2.Text;
                    str = str.Replace('\"', '\'');
                    str = str.Replace(',', '_');         // 検査項目&検査結果&単位&基準範囲のカンマの扱い
                    be.ExamReng[a] = str;

                    str = window.textBox3.Text;
                    str = str.Replace('\"', '\'');
                    str = str.Replace(',', '_');         // 検査項目&検査結果&単位&基準範囲のカンマの扱い
                    be.ExamComment[a] = str;

                    MakeData();
                    be.Save(mainWindow.documentPath);
                    mainWindow.f更新フラグ = 1;
                }
            }
            catch (Exception error)
            {
                string str = error.ToString();
                if (str.Length > 1024)
                {
                    str = str.Substring(0, 1024);
                }
                MessageBox.Show(str, "項目名変更", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Moves the selected item up one row. Row 0 cannot move.
        /// </summary>
        private void menuItem014_Click(object sender, RoutedEventArgs e)
        {
            if (dataGrid.Items.Count == 0)
            {
                return;
            }
            int a = dataGrid.SelectedIndex;
            if (a < 0)
            {
                MessageBox.Show("移動する検査項目をクリックしてください。", "項目移動", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            if (a == 0)
            {
                MessageBox.Show("移動できません。", "項目移動", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            try
            {
                // 検査項目を1つ上に移動
                string strTemp = be.ExamItems[a];
                be.ExamItems[a] = be.ExamItems[a - 1];
                be.ExamItems[a - 1] = strTemp;
                strTemp = be.ExamReng[a];
                be.ExamReng[a] = be.ExamReng[a - 1];
                be.ExamReng[a - 1] = strTemp;
                strTemp = be.ExamComment[a];
                be.ExamComment[a] = be.ExamComment[a - 1];
                be.ExamComment[a - 1] = strTemp;

                // あったはずの記録
                for (int i = 0; i < be.ExamData.Count; i++)
                {
                    // Each date's value, color and sub text are swapped at the same two indexes,
                    // so the results stay with their item.
                    strTemp = be.ExamData[i].data[a];
                    be.ExamData[i].data[a] = be.ExamData[i].data[a - 1];
                    be.ExamData[i].data[a - 1] = strTemp;

                    int colorTemp = be.ExamData[i].color[a];
                    be.ExamData[i].color[a] = be.ExamData[i].color[a - 1];
                    be.ExamData[i].color[a - 1] = colorTemp;

                    strTemp = be.ExamData[i].sub[a];
                    be.ExamData[i].sub[a] = be.ExamData[i].sub[a - 1];
                    be.ExamData[i].sub[a - 1] = strTemp;
                }
                MakeData();
                be.Save(mainWindow.documentPath);

                // Set after MakeData so the selection follows the moved item. MakeData only
                // selects a row when nothing is selected.
                dataGrid.SelectedIndex = a - 1;

                mainWindow.f更新フラグ = 1;
            }
            catch (Exception error)
            {
                string str = error.ToString();
                if (str.Length > 1024)
                {
                    str = str.Substring(0, 1024);
                }
                MessageBox.Show(str, "項目↑", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Moves the selected item down one row. The last row cannot move.
        /// </summary>
        private void menuItem015_Click(object sender, RoutedEventArgs e)
        {
            if (dataGrid.Items.Count == 0)
            {
                return;
            }
            int a = dataGrid.SelectedIndex;
            if (a < 0)
            {
                MessageBox.Show("移動する検査項目をクリックしてください。", "項目移動", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            if (a + 1 >= dataGrid.Items.Count)
            {
                MessageBox.Show("移動できません。", "項目移動", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            try
            {
                // 検査項目を1つ下に移動
                string strTemp = be.ExamItems[a];
                be.ExamItems[a] = be.ExamItems[a + 1];
                be.ExamItems[a + 1] = strTemp;
                strTemp = be.ExamReng[a];
                be.ExamReng[a] = be.ExamReng[a + 1];
                be.ExamReng[a + 1] = strTemp;
                strTemp = be.ExamComment[a];
                be.ExamComment[a] = be.ExamComment[a + 1];
                be.ExamComment[a + 1] = strTemp;

                // あったはずの記録
                for (int i = 0; i < be.ExamData.Count; i++)
                {
                    // Swaps each date's value, color and sub text at a and a+1 to match the item
                    // swap.
                    strTemp = be.ExamData[i].data[a];
                    be.ExamData[i].data[a] = be.ExamData[i].data[a + 1];
                    be.ExamData[i].data[a + 1] = strTemp;

                    int colorTemp = be.ExamData[i].color[a];
                    be.ExamData[i].color[a] = be.ExamData[i].color[a + 1];
                    be.ExamData[i].color[a + 1] = colorTemp;

                    strTemp = be.ExamData[i].sub[a];
                    be.ExamData[i].sub[a] = be.ExamData[i].sub[a + 1];
                    be.ExamData[i].sub[a + 1] = strTemp;
                }
                MakeData();
                be.Save(mainWindow.documentPath);

                // The selection follows the moved item to a+1.
                dataGrid.SelectedIndex = a + 1;

                mainWindow.f更新フラグ = 1;
            }
            catch (Exception error)
            {
                string str = error.ToString();
                if (str.Length > 1024)
                {
                    str = str.Substring(0, 1024);
                }
                MessageBox.Show(str, "項目↓", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
