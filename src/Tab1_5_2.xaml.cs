/*
 * Edits one set of blood-pressure readings (three values: hi, low and pulse) plus a time held by
 * timePicker. The top row of combo boxes holds the value that is kept, and three more rows can
 * hold repeat readings whose per-field average is written into the top row. SetData loads up to
 * four "hi/low/pulse" strings with iniFlag cleared so that selection events do not recompute
 * averages while loading, and GetData validates the rows and formats them back. Keypad dialogs,
 * focus handlers and the expander all feed the same rows and then refresh the label through
 * Average, AVG_Disp or AGV_Disp1. mainWindow must be set before SetData or any handler that reads
 * the profile, the log or dialog ownership.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Heart2
{
    public partial class Tab1_5_2 : UserControl
    {
        #region フィールド
        /// <summary>
        /// Owner window for the keypad dialogs, and the source of the profile and the
        /// blood-pressure log. It must be assigned before use.
        /// </summary>
        public MainWindow mainWindow;
        /// <summary>
        /// Date passed to GetRecentData when an empty row is prefilled.
        /// </summary>
        public DateTime currentDate;

        /// <summary>
        /// Set to 1 by expander_GotFocus and reset to 0 by timePicker_GotFocus, so focus is
        /// redirected into the rows only once per pass through the control.
        /// </summary>
        int flg;
        const string DEFAULT = "";
        const Brush DEFAULT1 = null;

        /// <summary>
        /// While 0, comboBox_SelectionChanged does nothing. SetData sets it to 0 during loading and
        /// back to 1 afterwards, and the constructor leaves it at 1.
        /// </summary>
        int iniFlag;
        /// <summary>
        /// When 0, empty rows are prefilled from the log on focus. The value is also copied to
        /// timePicker in SetData.
        /// </summary>
        public int f初期値表示;

        /// <summary>
        /// Read from the profile in SetData. When 0, the mouse pointer is moved after a dialog or
        /// button input, and the value is also handed to each dialog.
        /// </summary>
        int fカーソル自動移動;
        #endregion

        #region Ｐｉｃｋｅｒ
        /// <summary>
        /// Bubbling routed event carrying int values. The expander handlers raise it with old value
        /// 0 and new value 1 when collapsed, or new value 0 when expanded.
        /// </summary>
        public static readonly RoutedEvent ExpanderChangedEvent = EventManager.RegisterRoutedEvent("ExpanderChanged",
                                                                                                    RoutingStrategy.Bubble,
                                                                                                    typeof(RoutedPropertyChangedEventHandler<int>),
                                                                                                    typeof(Tab1_5_2));
        /// <summary>
        /// CLR wrapper so that XAML and code can attach handlers to the routed event.
        /// </summary>
        public event RoutedPropertyChangedEventHandler<int> ExpanderChanged
        {
            add { AddHandler(ExpanderChangedEvent, value); }
            remove { RemoveHandler(ExpanderChangedEvent, value); }
        }
        #endregion

        #region Header
        /// <summary>
        /// Default is DEFAULT, an empty string. The callback copies each new value into
        /// groupBox.Header; as with any WPF property-changed callback, it does not run for the
        /// default value itself.
        /// </summary>
        public static readonly DependencyProperty HeaderProperty =
                                            DependencyProperty.Register("Header", typeof(string), typeof(Tab1_5_2),
                                                                         new FrameworkPropertyMetadata(DEFAULT, new PropertyChangedCallback(OnHeaderChanged)));

        /// <summary>
        /// Runs only for Tab1_5_2 instances; the pattern match skips any other DependencyObject.
        /// </summary>
        private static void OnHeaderChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            if (obj as Tab1_5_2 is Tab1_5_2 ctlThis)
            {
                string newValue = (string)e.NewValue;

                ctlThis.groupBox.Header = newValue;
            }
        }
        public string Header
        {
            set { SetValue(HeaderProperty, value); }
            get { return (string)GetValue(HeaderProperty); }
        }
        /// <summary>
        /// Default null. A new brush is applied to both groupBox and grid2 so that both areas share
        /// one background.
        /// </summary>
        public static readonly DependencyProperty BgColorProperty =
                                            DependencyProperty.Register("BgColor", typeof(Brush), typeof(Tab1_5_2),
                                                                         new FrameworkPropertyMetadata(DEFAULT1, new PropertyChangedCallback(OnBgColorChanged)));

        private static void OnBgColorChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            if (obj as Tab1_5_2 is Tab1_5_2 ctlThis)
            {
                Brush brush = (Brush)e.NewValue;

                ctlThis.groupBox.Background = brush;
                ctlThis.grid2.Background = brush;
            }
        }
        public Brush BgColor
        {
            set { SetValue(BgColorProperty, value); }
            get { return (Brush)GetValue(BgColorProperty); }
        }
        #endregion

        #region コンストラクター
        /// <summary>
        /// Fills the combo lists from the inclusive Min..Max range of each value kind. For example,
        /// a range of 40..250 yields 211 strings from "40" to "250".
        /// </summary>
        public Tab1_5_2()
        {
            InitializeComponent();

            List<string> list1 = new List<string>();
            for (int i = MainWindow.cs最高血圧.Min; i <= MainWindow.cs最高血圧.Max; i++)
            {
                list1.Add(string.Format("{0}", i));
            }

            // One list instance is shared by all four boxes of the same column.
            comboBox11.ItemsSource = list1;
            comboBox21.ItemsSource = list1;
            comboBox31.ItemsSource = list1;
            comboBox41.ItemsSource = list1;

            List<string> list2 = new List<string>();
            for (int i = MainWindow.cs最低血圧.Min; i <= MainWindow.cs最低血圧.Max; i++)
            {
                list2.Add(string.Format("{0}", i));
            }
            comboBox12.ItemsSource = list2;
            comboBox22.ItemsSource = list2;
            comboBox32.ItemsSource = list2;
            comboBox42.ItemsSource = list2;

            List<string> list3 = new List<string>();
            for (int i = MainWindow.cs心拍数.Min; i <= MainWindow.cs心拍数.Max; i++)
            {
                list3.Add(string.Format("{0}", i));
            }
            comboBox13.ItemsSource = list3;
            comboBox23.ItemsSource = list3;
            comboBox33.ItemsSource = list3;
            comboBox43.ItemsSource = list3;

            // Every combo box gets the Enter-to-Tab handler so the keyboard can step through all
            // twelve boxes.
            comboBox11.KeyDown += OnPreviewKeyDown;
            comboBox12.KeyDown += OnPreviewKeyDown;
            comboBox13.KeyDown += OnPreviewKeyDown;

            comboBox21.KeyDown += OnPreviewKeyDown;
            comboBox22.KeyDown += OnPreviewKeyDown;
            comboBox23.KeyDown += OnPreviewKeyDown;

            comboBox31.KeyDown += OnPreviewKeyDown;
            comboBox32.KeyDown += OnPreviewKeyDown;
            comboBox33.KeyDown += OnPreviewKeyDown;

            comboBox41.KeyDown += OnPreviewKeyDown;
            comboBox42.KeyDown += OnPreviewKeyDown;
            comboBox43.KeyDown += OnPreviewKeyDown;

            // Set to 1 so selection changes made after construction recompute the average.
            iniFlag = 1;
        }

        /// <summary>
        /// Turns Enter into a synthetic Tab KeyDown and feeds it through InputManager, so focus
        /// moves to the next control as if Tab were pressed. Other keys pass through untouched.
        /// </summary>
        private void OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                var eventArg = new KeyEventArgs(
                 e.KeyboardDevice, e.InputSource, e.Timestamp, Key.Tab);

                eventArg.RoutedEvent = Keyboard.KeyDownEvent;
                InputManager.Current.ProcessInput(eventArg);
            }
        }



        /// <summary>
        /// Loads the four stored strings into the four rows and refreshes the average label from
        /// the first string only. The cursor setting is read here, so it takes effect for handlers
        /// that run after this call.
        /// </summary>
        public void SetData(string data, string data1, string data2, string data3)
        {
            fカーソル自動移動 = mainWindow.profile.ReadInt("サブ", "カーソル自動移動", "0");

            timePicker.f初期値表示 = f初期値表示;

            // Keeps comboBox_SelectionChanged from running Average while boxes are filled one by
            // one, which would overwrite the top row mid-load.
            iniFlag = 0;

            SetComboBox(data, comboBox11, comboBox12, comboBox13);
            SetComboBox(data1, comboBox21, comboBox22, comboBox23);
            SetComboBox(data2, comboBox31, comboBox32, comboBox33);
            SetComboBox(data3, comboBox41, comboBox42, comboBox43);

            // Cleared first, so the label stays empty when the first string is empty or does not
            // parse.
            label1.Content = "";
            if (data != "")//防御
            {
                if (DailyClass.Separate(data, out int hi, out int low, out int pulse))
                {
                    AVG_Disp(hi, low);
                }
            }

            iniFlag = 1;
        }

        /// <summary>
        /// Always clears the three boxes first, then fills them only when data is non-empty and
        /// Separate succeeds. Bad input therefore leaves the row blank rather than stale.
        /// </summary>
        private static void SetComboBox(string data, ComboBox cbx1, ComboBox cbx2, ComboBox cbx3)
        {
            cbx1.Text = "";
            cbx2.Text = "";
            cbx3.Text = "";

            if (data == "")
            {
                return;
            }

            if (!DailyClass.Separate(data, out int hi, out int low, out int pulse))
            {
                return;
            }

            cbx1.Text = hi.ToString();
            cbx2.Text = low.ToString();
            cbx3.Text = pulse.ToString();
        }

        /// <summary>
        /// 体調データを取得
        /// </summary>
        /// <param name="data"></param>
        public bool GetData(out string data, out string data1, out string data2, out string data3)
        {
            // Returns true with all four strings "" when the top row is empty; rows 2 to 4 are not
            // examined in that case. Returns false at the first row that fails GetDataP, after
            // that method has focused the bad box.
            data = "";
            data1 = "";
            data2 = "";
            data3 = "";

            if (comboBox11.Text == "" && comboBox12.Text == "" && comboBox13.Text == "")
            {
                return true;
            }
            else
            {
                if (!GetDataP(comboBox11, comboBox12, comboBox13, out int hi, out int low, out int pls))
                {
                    return false;
                }
                // Each field is padded to width 3. For example, hi 120, low 80 and pulse 65 give
                // "120/ 80/ 65".
                data = string.Format("{0,3}/{1,3}/{2,3}", hi, low, pls);
            }


            // A row counts as present if any of its three boxes has text, so a partly filled row
            // is validated and rejected rather than skipped.
            if (comboBox21.Text != "" || comboBox22.Text != "" || comboBox23.Text != "")//1)
            {
                if (!GetDataP(comboBox21, comboBox22, comboBox23, out int hi, out int low, out int pls))
                {
                    return false;
                }
                data1 = string.Format("{0,3}/{1,3}/{2,3}", hi, low, pls);
            }

            if (comboBox31.Text != "" || comboBox32.Text != "" || comboBox33.Text != "")//2)
            {
                if (!GetDataP(comboBox31, comboBox32, comboBox33, out int hi, out int low, out int pls))
                {
                    return false;
                }
                data2 = string.Format("{0,3}/{1,3}/{2,3}", hi, low, pls);
            }

            if (comboBox41.Text != "" || comboBox42.Text != "" || comboBox43.Text != "")//3)
            {
                if (!GetDataP(comboBox41, comboBox42, comboBox43, out int hi, out int low, out int pls))
                {
                    return false;
                }
                data3 = string.Format("{0,3}/{1,3}/{2,3}", hi, low, pls);
            }

            if (data1 == "" && data2 == "" && data3 == "")
            {
                return true;
            }

            // Compacts the extra rows upward so filled rows come first. For example, "", A, B
            // becomes A, B, ""; A, "", B becomes A, B, ""; and "", "", B becomes B, "", "".
            if (data1 == "")
            {
                if (data2 == "")
                {
                    data1 = data3;
                    data2 = "";
                    data3 = "";
                }
                else
                {
                    data1 = data2;
                    data2 = data3;
                    data3 = "";
                }
            }
            else
            {
                if (data2 == "")
                {
                    data2 = data3;
                    data3 = "";
                }
            }

            return true;
        }

        /// <summary>
        /// Checks the three boxes in order (parse, then range against the MainWindow bounds) and
        /// stops at the first failure with a beep and focus on that box. hi equal to low passes,
        /// while hi below low fails and focuses the low box.
        /// </summary>
        private bool GetDataP(ComboBox cbx1, ComboBox cbx2, ComboBox cbx3, out int hi, out int low, out int pls)
        {
            hi = 0;
            low = 0;
            pls = 0;

            if (!int.TryParse(cbx1.Text, out hi))
            {
                MainWindow.ErrBeep();
                cbx1.Focus();
                return false;
            }
            if (hi < MainWindow.cs最高血圧.Min || hi > MainWindow.cs最高血圧.Max)
            {
                MainWindow.ErrBeep();
                cbx1.Focus();
                return false;
            }

            if (!int.TryParse(cbx2.Text, out low))
            {
                MainWindow.ErrBeep();
                cbx2.Focus();
                return false;
            }
            if (low < MainWindow.cs最低血圧.Min || low > MainWindow.cs最低血圧.Max)
            {
                MainWindow.ErrBeep();
                cbx2.Focus();
                return false;
            }

            if (!int.TryParse(cbx3.Text, out pls))
            {
                MainWindow.ErrBeep();
                cbx3.Focus();
                return false;
            }
            if (pls < MainWindow.cs心拍数.Min || pls > MainWindow.cs心拍数.Max)
            {
                MainWindow.ErrBeep();
                cbx3.Focus();
                return false;
            }

            if (hi < low)
            {
                MainWindow.ErrBeep();
                cbx2.Focus();
                return false;
            }
            return true;
        }
                
        /// <summary>
        /// 服用時刻をセットします
        /// </summary>
        /// <param name="time"></param>
        public void SetTime(string time)
        {
            // Passes straight through to the time picker.
            this.timePicker.SetTime(time);
        }

        /// <summary>
        /// 服用時刻を取得します
        /// </summary>
        /// <param name="time"></param>
        /// <returns></returns>
        public bool GetTime(out string time)
        {
            // The result and the time string come from timePicker.GetTime.
            return this.timePicker.GetTime(out time);
        }

        /// <summary>
        /// 服用時刻クリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // An unreadable time becomes "" so the dialog opens without a default.
            if (!this.timePicker.GetTime(out string time))
            {
                time = "";
            }

            // Pointer position is taken before the modal dialog, so it can be restored relative to
            // the button that was clicked.
            Point point = Win32Class.GetMousePosition();

            Window10キー時刻 ui = new Window10キー時刻
            {
                Owner = mainWindow
            };
            ui.SetDefault(time);
            ui.fカーソル自動移動 = fカーソル自動移動;
            bool? result = ui.ShowDialog();
            // Only an OK result (true) updates the time. Cancel or close leaves the picker and the
            // pointer unchanged.
            if (result == true)
            {
                this.timePicker.SetTime(ui.strTime);

                if (expander.IsExpanded == true)
                {
                    // Both expander states move the pointer by the same offset (85 right, 90 down)
                    // from the click point.
                    if (fカーソル自動移動 == 0)
                    {
                        Win32Class.SetPosition((int)point.X + 85, (int)(point.Y + 90));
                    }
                }
                else
                {
                    if (fカーソル自動移動 == 0)
                    {
                        Win32Class.SetPosition((int)point.X + 85, (int)(point.Y + 90));
                    }
                }
            }
        }

        /// <summary>
        /// 血圧クリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            // Opens the keypad for the top row. An empty row is seeded from the most recent log
            // entry for currentDate; otherwise the current texts are joined as "hi/low/pulse".
            string data;
            if (comboBox11.Text == "" && comboBox12.Text == "" && comboBox13.Text == "")
            {
                data = mainWindow.BloodPresserLog.GetRecentData(currentDate); ;
            }
            else
            {
                data = comboBox11.Text + "/" + comboBox12.Text + "/" + comboBox13.Text;
            }

            Window10キー血圧 ui = new Window10キー血圧
            {
                Owner = mainWindow
            };
            ui.SetDefault(data);
            ui.fカーソル自動移動 = fカーソル自動移動;
            bool? result = ui.ShowDialog();
            if (result == true)
            {
                data = ui.strBP;

                // A result that fails Separate is treated as all zeros, and all zeros clears the
                // row instead of writing "0".
                if (!DailyClass.Separate(data, out int hi, out int low, out int pulse))
                {
                    hi = 0;
                    low = 0;
                    pulse = 0;
                }
                if (hi == 0 && low == 0 && pulse == 0)
                {
                    comboBox11.Text = "";
                    comboBox12.Text = "";
                    comboBox13.Text = "";
                }
                else
                {
                    comboBox11.Text = hi.ToString();
                    comboBox12.Text = low.ToString();
                    comboBox13.Text = pulse.ToString();
                }
            }
            // Refreshes the label from the top row even when the dialog was cancelled.
            AGV_Disp1();
        }

        //1129 前回データを初期値として表示
        private void comboBox_GotFocus(object sender, RoutedEventArgs e)
        {
            // Prefill is skipped unless f初期値表示 is 0, and it only happens when all three top boxes
            // are empty and the log returns a parsable entry.
            if (f初期値表示 != 0)
            {
                return;
            }

            if (comboBox11.Text == "" && comboBox12.Text == "" && comboBox13.Text == "")
            {
                string data = mainWindow.BloodPresserLog.GetRecentData(currentDate);

                if (data != "")
                {
                    if (!DailyClass.Separate(data, out int hi, out int low, out int pulse))
                    {
                        return;
                    }

                    comboBox11.Text = hi.ToString();
                    comboBox12.Text = low.ToString();
                    comboBox13.Text = pulse.ToString();

                    ComboBox cmb = (ComboBox)sender;

                    // The editable text part of the combo template is found by its standard part
                    // name. Selecting all of its text lets typing replace the prefilled value, and
                    // marking the event handled ends focus handling here.
                    TextBox textBox = cmb.Template.FindName("PART_EditableTextBox", cmb) as TextBox;
                    if (textBox != null)
                    {
                        textBox.SelectAll();
                        cmb.Focus();
                        e.Handled = true;
                    }
                }
            }
            // Refreshes the label even when nothing was prefilled, but not after the early
            // returns.
            AGV_Disp1();
        }

        //------------------------------

        /// <summary>
        /// 折りたたみ時、自由記載にデータ入力可能
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void expander_Collapsed(object sender, RoutedEventArgs e)
        {
            // Collapsed state lets the top row be typed directly and shows button1. Extra rows
            // still feed the top row through Average.
            comboBox11.IsEnabled = true;
            comboBox12.IsEnabled = true;
            comboBox13.IsEnabled = true;

            button1.Visibility = Visibility.Visible;

            // Old value 0, new value 1 tells listeners the expander is now collapsed.
            RoutedPropertyChangedEventArgs<int> eventArg = new RoutedPropertyChangedEventArgs<int>(0, 1, ExpanderChangedEvent);
            this.RaiseEvent(eventArg);

            AGV_Disp1();

        }


        /// <summary>
        /// 展開時、自由記載にデータ入力不可能
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void expander_Expanded(object sender, RoutedEventArgs e)
        {
            // Expanded state locks the top row so it only shows the average computed from the
            // extra rows, and hides button1.
            comboBox11.IsEnabled = false;
            comboBox12.IsEnabled = false;
            comboBox13.IsEnabled = false;

            button1.Visibility = Visibility.Hidden;

            // New value 0 tells listeners the expander is now expanded.
            RoutedPropertyChangedEventArgs<int> eventArg = new RoutedPropertyChangedEventArgs<int>(0, 0, ExpanderChangedEvent);
            this.RaiseEvent(eventArg);
        }

        /// <summary>
        /// Each of the three extra-row buttons runs the same keypad flow for its row, then, when
        /// fカーソル自動移動 is 0, moves the pointer 50 pixels below the click point, toward the next row's
        /// button.
        /// </summary>
        private void Button_Click_2(object sender, RoutedEventArgs e)
        {
            var point = Win32Class.GetMousePosition();

            ButtonInput(comboBox21, comboBox22, comboBox23);

            if (fカーソル自動移動 == 0)
            {
                Win32Class.SetPosition((int)point.X, (int)(point.Y + 50));
            }
        }

        private void Button_Click_3(object sender, RoutedEventArgs e)
        {
            var point = Win32Class.GetMousePosition();

            ButtonInput(comboBox31, comboBox32, comboBox33);

            if (fカーソル自動移動 == 0)
            {
                Win32Class.SetPosition((int)point.X, (int)(point.Y + 50));
            }

        }

        private void Button_Click_4(object sender, RoutedEventArgs e)
        {
            var point = Win32Class.GetMousePosition();

            ButtonInput(comboBox41, comboBox42, comboBox43);

            if (fカーソル自動移動 == 0)
            {
                Win32Class.SetPosition((int)point.X, (int)(point.Y + 50));
            }
        }

        /// <summary>
        /// Shared keypad flow for the extra rows. An empty dialog result clears the row; a result
        /// that fails Separate returns early without recomputing; otherwise the row is filled and
        /// Average rewrites the top row.
        /// </summary>
        private void ButtonInput(ComboBox comboBox1, ComboBox comboBox2, ComboBox comboBox3)
        {
            string data;
            if (comboBox1.Text == "" && comboBox2.Text == "" && comboBox3.Text == "")
            {
                data = mainWindow.BloodPresserLog.GetRecentData(currentDate); ;
            }
            else
            {
                data = comboBox1.Text + "/" + comboBox2.Text + "/" + comboBox3.Text;
            }

            Window10キー血圧 ui = new Window10キー血圧
            {
                Owner = mainWindow
            };
            ui.SetDefault(data);
            ui.fカーソル自動移動 = this.fカーソル自動移動;
            bool? result = ui.ShowDialog();
            if (result == true)
            {
                data = ui.strBP;

                if (data == "")
                {
                    comboBox1.Text = "";
                    comboBox2.Text = "";
                    comboBox3.Text = "";
                }
                else
                {
                    if (!DailyClass.Separate(data, out int hi, out int low, out int pulse))
                    {
                        return;
                    }
                    comboBox1.Text = hi.ToString();
                    comboBox2.Text = low.ToString();
                    comboBox3.Text = pulse.ToString();
                }
                Average();
            }
            // Runs after a cancel too, keeping the label in step with the top row.
            AGV_Disp1();
        }

        private void comboBox_DropDownClosed(object sender, EventArgs e)
        {
            // Recomputes when a drop-down closes, covering selections made with the mouse.
            this.Average();
        }

        private void comboBox_KeyUp(object sender, KeyEventArgs e)
        {
            // Tab key-up is ignored, so moving between boxes with Tab does not rewrite the top
            // row.
            if (e.Key == Key.Tab)
            {
                return;
            }

            this.Average();
        }

        private void comboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

            // Suppressed while SetData is loading (iniFlag 0).
            if (iniFlag == 0)
            {
                return;
            }
            // Deferred through the dispatcher so Average reads the box texts after the selection
            // change has been applied rather than before.
            this.Dispatcher.BeginInvoke(new Action(() =>
            {
                this.Average();
            }));
        }


        private void comboBox20_GotFocus(object sender, RoutedEventArgs e)
        {
            GetFocus(comboBox21, comboBox22, comboBox23);
        }

        private void comboBox30_GotFocus(object sender, RoutedEventArgs e)
        {
            GetFocus(comboBox31, comboBox32, comboBox33);
        }

        private void comboBox40_GotFocus(object sender, RoutedEventArgs e)
        {
            GetFocus(comboBox41, comboBox42, comboBox43);
        }

        /// <summary>
        /// Focus prefill for an extra row. It does nothing unless f初期値表示 is 0 and the row is empty,
        /// and it stops if the log entry does not parse.
        /// </summary>
        private void GetFocus(ComboBox comboBox1, ComboBox comboBox2, ComboBox comboBox3)
        {

            if (f初期値表示 != 0)
            {
                return;
            }

            if (comboBox1.Text == "" && comboBox2.Text == "" && comboBox3.Text == "")
            {
                string data = mainWindow.BloodPresserLog.GetRecentData(currentDate);
                if (!DailyClass.Separate(data, out int hi, out int low, out int pulse))
                {
                    return;
                }

                comboBox1.Text = hi.ToString();
                comboBox2.Text = low.ToString();
                comboBox3.Text = pulse.ToString();

                // Average overwrites the top row with the new mean. Focus is then put back on the
                // row's first box.
                this.Average();
                comboBox1.Focus();
            }
        }


        /// <summary>
        /// 平均値計算
        /// </summary>
        private void Average()
        {
            // Averages each field independently over the extra rows where that field parses, with
            // integer division. For example, hi values 121 and 124 with the third row empty give
            // 245 / 2 = 122.
            int hiTotal = 0;
            int lowTotal = 0;
            int pulseTotal = 0;

            int hicount = 0;
            int lowcount = 0;
            int pulsecount = 0;

            if (int.TryParse(comboBox21.Text, out int hi))
            {
                hiTotal += hi;
                hicount++;
            }
            if (int.TryParse(comboBox22.Text, out int low))
            {
                lowTotal += low;
                lowcount++;
            }
            if (int.TryParse(comboBox23.Text, out int pulse))
            {
                pulseTotal += pulse;
                pulsecount++;
            }

            if (int.TryParse(comboBox31.Text, out hi))
            {
                hiTotal += hi;
                hicount++;
            }
            if (int.TryParse(comboBox32.Text, out low))
            {
                lowTotal += low;
                lowcount++;
            }
            if (int.TryParse(comboBox33.Text, out pulse))
            {
                pulseTotal += pulse;
                pulsecount++;
            }

            if (int.TryParse(comboBox41.Text, out hi))
            {
                hiTotal += hi;
                hicount++;
            }
            if (int.TryParse(comboBox42.Text, out low))
            {
                lowTotal += low;
                lowcount++;
            }
            if (int.TryParse(comboBox43.Text, out pulse))
            {
                pulseTotal += pulse;
                pulsecount++;
            }

            // No parsable value in any extra row clears the top row, and the label is left as it
            // was.
            if (hicount == 0 && lowcount == 0 && pulsecount == 0)
            {
                comboBox11.Text = "";
                comboBox12.Text = "";
                comboBox13.Text = "";
                return;
            }

            // A field with no parsable values keeps whatever its top box already held, while the
            // fields that do have values are overwritten.
            if (hicount > 0)
            {
                comboBox11.Text = (hiTotal / hicount).ToString();
            }

            if (lowcount > 0)
            {
                comboBox12.Text = (lowTotal / lowcount).ToString();
            }

            if (pulsecount > 0)
            {
                comboBox13.Text = (pulseTotal / pulsecount).ToString();
            }
            // A field with no values is passed as 0, which makes AVG_Disp clear the label.
            int hi1 = 0;
            int low1 = 0;
            if (hicount > 0)
            {
                hi1 = hiTotal / hicount;
            }
            if (lowcount > 0)
            {
                low1 = lowTotal / lowcount;
            }
            this.AVG_Disp(hi1, low1);
        }

        /// <summary>
        /// 最高血圧、最低血圧から平均血圧を表示する
        /// </summary>
        /// <param name="hi"></param>
        /// <param name="low"></param>
        private void AVG_Disp(int hi, int low)
        {
            // Zero for either value means "missing" and clears the label. Otherwise the mean is
            // low plus one third of the difference, with integer division: hi 120 and low 80 give
            // 40 / 3 = 13, so 93, and a pulse pressure of 40.
            if (hi != 0 && low != 0)
            {
                int avg = (hi - low) / 3 + low;

                label1.Content = "平均血圧 =  " + avg.ToString() + "  脈圧　= " + (hi - low).ToString();
                return;
            }
            label1.Content = "";
        }

        /// <summary>
        /// Unparsable top-row text leaves the out value at 0, so the label is cleared.
        /// </summary>
        private void AGV_Disp1()
        {
            int.TryParse(comboBox11.Text, out int hi);
            int.TryParse(comboBox12.Text, out int low);

            this.AVG_Disp(hi, low);
        }

        private void comboBox11_DropDownClosed(object sender, EventArgs e)
        {
            // Updates only the label from the top row, without averaging the extra rows.
            AGV_Disp1();
        }

        /// <summary>
        /// http://www.atmarkit.co.jp/ait/articles/1804/20/news116.html
        /// </summary>
        public void SetFocus()
        {
            // Puts keyboard focus into the time picker's textBox11.
            this.timePicker.textBox11.Focus();
        }


        /// <summary>
        /// Redirects focus into the rows: the top row when the expander is collapsed, the first
        /// extra row when it is expanded. The flg check keeps later GotFocus events from
        /// redirecting again until timePicker_GotFocus resets it.
        /// </summary>
        private void expander_GotFocus(object sender, RoutedEventArgs e)
        {
            if (flg == 1)
            {
                return;
            }
            flg = 1;

            if (expander.IsExpanded == false)
            {
                comboBox11.Focus();

            }
            else
            {
                comboBox21.Focus();

            }
        }

        private void timePicker_GotFocus(object sender, RoutedEventArgs e)
        {
            // Re-arms the expander's one-time focus redirect.
            flg = 0;
        }
        #endregion
    }
}
