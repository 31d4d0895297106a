/*
 * Edits one day's record (a DailyClass) from mainWindow.BloodPresserLog in a WPF dialog. The
 * record covers three timed readings (field1–field3), one to three values in comboBox31 or
 * comboBox35–37, six check boxes, a comment with suggestions, a second comment and a holiday
 * choice. Window_Loaded shapes the layout from mainWindow.profile and builds the suggestion list,
 * then calls Display, which loads the record for currentDate into the controls. SaveCurrentData
 * checks the controls and writes them back through rec and SetRecData; it runs before every day
 * change, on button3, and on closing when the user answers Yes. The caller must set mainWindow and
 * currentDate before the window loads, and rec is the state that Display replaces and the save
 * path fills.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shell;
using System.Diagnostics.Eventing.Reader;
using System.Windows.Threading;
using Microsoft.VisualBasic.FileIO;
using System.IO;
using System.Text;
using System.ComponentModel;

namespace Heart2
{
    public partial class Tab1_3_2 : Window
    {
        /// <summary>
        /// Set by the caller before the window is shown; Window_Loaded returns at once when it is
        /// null, so no settings, suggestions or record are loaded in that case.
        /// </summary>
        public MainWindow mainWindow;
        /// <summary>
        /// Day being edited. button1 and button2 move it one day at a time, between ten years
        /// before mainWindow.today and mainWindow.today.
        /// </summary>
        public DateTime currentDate;
        /// <summary>
        /// Record for currentDate as returned by GetRecData. Display and hRadio_Click replace it,
        /// the tenkey buttons and SaveCurrentData write into it, and only SaveCurrentData hands it
        /// back to the log.
        /// </summary>
        public DailyClass rec;
        /// <summary>
        /// User number from the ウェイト日誌/ユーザー profile key; button16 stays visible only for values 1
        /// to 5, and the number picks the user folder that button16_Click reads from.
        /// </summary>
        private int inport;
        /// <summary>
        /// Kept sorted with no duplicates added by this class, because both the load step and
        /// SaveCurrentData insert at the position BinarySearch reports.
        /// </summary>
        private List<string> autoCompleteList;
        /// <summary>
        /// From the BMI表示 profile key; when false BMIDislay only clears the label.
        /// </summary>
        private bool bmiDisp;
        /// <summary>
        /// Read from the profile only in mode 0; in the other mode it stays 0, which falls outside
        /// the 100–220 range BMIDislay needs, so no BMI is shown there.
        /// </summary>
        private double d身長;
        /// <summary>
        /// 0 selects the single comboBox31 row; any other value selects the comboBox35–37 row.
        /// Display, SaveCurrentData and the tenkey buttons all branch on it.
        /// </summary>
        private int nサブ入力;
        /// <summary>
        /// How many of comboBox36 and comboBox37 are in use in the other mode: 0 hides both, 1
        /// hides comboBox37, 2 shows both.
        /// </summary>
        private int n計測回数;
        /// <summary>
        /// When 1, focus goes to field1's time text box after loading and after a day change; when
        /// 0, comboBox31_GotFocus fills an empty box with the recent value.
        /// </summary>
        private int f初期値表示 = 0;

        public Tab1_3_2()
        {
            InitializeComponent();

            // Only comboBox31 gets a virtualizing panel, so its long list builds item containers
            // just for the rows on screen.
            ItemsPanelTemplate factory = new ItemsPanelTemplate();
            FrameworkElementFactory item = new FrameworkElementFactory(typeof(VirtualizingStackPanel), null);
            item.SetValue(VirtualizingStackPanel.IsVirtualizingProperty, true);
            factory.VisualTree = item;
            comboBox31.ItemsPanel = factory;
            // Each loop adds values from 0.0 in steps of 0.1 up to, but not including, cs体重.Max;
            // if Max were 200 that is 2000 items ending at "199.9". The "##0.0" format matches
            // what checkSet and tenkey store, so saved values line up with list items.
            for (double k = 0; k < MainWindow.cs体重.Max * 10; k++)
            {
                string item1 = string.Format("{0:##0.0}", k / 10);
                comboBox31.Items.Add(item1);
            }
            for (double k = 0; k < MainWindow.cs体重.Max * 10; k++)
            {
                string item1 = string.Format("{0:##0.0}", k / 10);
                comboBox35.Items.Add(item1);
            }
            for (double k = 0; k < MainWindow.cs体重.Max * 10; k++)
            {
                string item1 = string.Format("{0:##0.0}", k / 10);
                comboBox36.Items.Add(item1);
            }
            for (double k = 0; k < MainWindow.cs体重.Max * 10; k++)
            {
                string item1 = string.Format("{0:##0.0}", k / 10);
                comboBox37.Items.Add(item1);
            }

            // Enter in these combo boxes and check boxes is turned into a Tab by OnPreviewKeyDown,
            // so Enter moves to the next control.
            comboBox31.KeyDown += OnPreviewKeyDown;
            comboBox35.KeyDown += OnPreviewKeyDown;
            comboBox36.KeyDown += OnPreviewKeyDown;
            comboBox37.KeyDown += OnPreviewKeyDown;

            checkBox1.KeyDown += OnPreviewKeyDown;
            checkBox2.KeyDown += OnPreviewKeyDown;
            checkBox3.KeyDown += OnPreviewKeyDown;
            checkBox4.KeyDown += OnPreviewKeyDown;
            checkBox5.KeyDown += OnPreviewKeyDown;
            checkBox6.KeyDown += OnPreviewKeyDown;

            var allScreens = System.Windows.Forms.Screen.AllScreens;
            foreach (var s in allScreens)
            {
            }

        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            if (mainWindow == null)
            {
                return;
            }

            // Read outside the try block below, so a failure here is not reported by that block's
            // message box. The same flag is handed to the three fields.
            f初期値表示 = mainWindow.profile.ReadInt("サブ", "初期値表示", "0");
            field1.f初期値表示 = f初期値表示;
            field2.f初期値表示 = f初期値表示;
            field3.f初期値表示 = f初期値表示;

            // The fields need mainWindow as well, so this must happen before Display calls SetTime
            // and SetData on them.
            field1.mainWindow = mainWindow;
            field2.mainWindow = mainWindow;
            field3.mainWindow = mainWindow;

            try
            {
                // Mode 0 collapses grid row 2 and takes comboBox35–37 out of use and out of the
                // Tab order; any other mode collapses row 1, disables comboBox31 and takes its
                // label from the 名前 key.
                nサブ入力 = mainWindow.profile.ReadInt("サブ", "サブ入力", "1");
                if (nサブ入力 == 0)
                {
                    aux.Content = "体重";
                    // Default "170.0" keeps d身長 inside the 100–220 range BMIDislay accepts when
                    // the key is missing.
                    d身長 = mainWindow.profile.ReadDouble1("サブ", "身長", "170.0");
                    grid2.RowDefinitions[2].Height = new GridLength(0);
                    comboBox35.IsEnabled = false;
                    comboBox36.IsEnabled = false;
                    comboBox37.IsEnabled = false;
                    comboBox35.IsTabStop = false;
                    comboBox36.IsTabStop = false;
                    comboBox37.IsTabStop = false;

                }
                else
                {
                    grid2.RowDefinitions[1].Height = new GridLength(0);
                    comboBox31.IsEnabled = false;
                    aux.Content = mainWindow.profile.ReadString("サブ", "名前", "その他");
                    // 0 hides comboBox36 and comboBox37 with their buttons, 1 hides only
                    // comboBox37; 2 or more leaves both visible.
                    n計測回数 = mainWindow.profile.ReadInt("サブ", "計測回数", "0");
                    if (n計測回数 == 0)
                    {
                        button36.Visibility = Visibility.Hidden;
                        comboBox36.Visibility = Visibility.Hidden;
                        button37.Visibility = Visibility.Hidden;
                        comboBox37.Visibility = Visibility.Hidden;
                    }
                    else if (n計測回数 == 1)
                    {
                        button37.Visibility = Visibility.Hidden;
                        comboBox37.Visibility = Visibility.Hidden;
                    }
                }

                // Hiding the holiday radios does not stop Display and SaveCurrentData from using
                // them, so rec.Holiday still round-trips unchanged.
                if (!mainWindow.profile.ReadBool("サブ", "休日設定", false))
                {
                    hRadio0.Visibility = Visibility.Hidden;
                    hRadio1.Visibility = Visibility.Hidden;
                    hRadio2.Visibility = Visibility.Hidden;
                }

                // The "1." to "6." prefixes only label the boxes; the stored check string uses one
                // character per position, as built in SaveCurrentData.
                checkBox1.Content = "1." + mainWindow.profile.ReadString("チェック項目", "N1", "薬(朝)");
                checkBox2.Content = "2." + mainWindow.profile.ReadString("チェック項目", "N2", "薬(昼)");
                checkBox3.Content = "3." + mainWindow.profile.ReadString("チェック項目", "N3", "薬(晩)");
                checkBox4.Content = "4." + mainWindow.profile.ReadString("チェック項目", "N4", "飲酒");
                checkBox5.Content = "5." + mainWindow.profile.ReadString("チェック項目", "N5", "運動");
                checkBox6.Content = "6." + mainWindow.profile.ReadString("チェック項目", "N6", "");
                autoCompleteList = new List<string>();
                // 0 builds suggestions from past comments in the log; any other value reads them
                // from オートコンプリート.txt in documentPath.
                if (mainWindow.profile.ReadInt("オートコンプリート", "テキスト", "0") == 0)
                {
                    // GetListPr gives today's index in logList; the loop walks back at most 400
                    // entries and stops after index 0. Empty records and blank comments are
                    // skipped but still use up one of the 400 steps; with no equal to 10, only
                    // indices 10 down to 0 are visited.
                    int no = mainWindow.BloodPresserLog.GetListPr(mainWindow.today);
                    for (int i = 0; i < 400; i++)
                    {
                        if (no < 0)
                        {
                            break;
                        }
                        DailyClass rec1 = mainWindow.BloodPresserLog.logList[no--];
                        if (rec1.IsEmpty || rec1.コメント == "")
                        {
                            continue;
                        }
                        // When the text is absent BinarySearch returns the complement of the
                        // insertion point, so Insert(~pos, ...) keeps the list sorted, and a
                        // comment already present is not added twice.
                        int pos = autoCompleteList.BinarySearch(rec1.コメント);
                        if (pos < 0)
                        {
                            autoCompleteList.Insert(~pos, rec1.コメント);
                        }
                    }
                }
                else
                {
                    string file = System.IO.Path.Combine(mainWindow.documentPath, "オートコンプリート.txt");
                    try
                    {
                        // Lines are read as Shift_JIS and sorted with the same default string
                        // comparer that BinarySearch uses later. Repeated lines in the file are
                        // kept, and if reading fails the empty list from above stays in place.
                        Encoding enc = Encoding.GetEncoding("Shift_JIS");
                        string[] list = File.ReadAllLines(file, enc);
                        Array.Sort(list);
                        autoCompleteList = new List<string>(list);
                    }
                    catch
                    {
                    }
                }
                autoCompleteBox1.ItemsSource = autoCompleteList;

                // When the AutoComplete key is true, ItemsSource becomes an empty string, which
                // has no characters to offer as items, so no suggestions appear; otherwise the
                // list is shown.
                bool autocom = mainWindow.profile.ReadBool("入力", "AutoComplete", false);
                checkBox10.IsChecked = autocom;
                if (autocom)
                {
                    autoCompleteBox1.ItemsSource = "";
                }
                else
                {
                    autoCompleteBox1.ItemsSource = autoCompleteList;
                }

                {
                    // bmiDisp must be set before Display, because Display calls BMIDislay in mode
                    // 0.
                    bmiDisp = mainWindow.profile.ReadBool("サブ", "BMI表示", false);
                    Display();
                }

                {
                    // One profile flag opens or closes all three expanders together, and the
                    // expander handlers keep them in step later.
                    bool avg = mainWindow.profile.ReadBool("入力", "平均", false);
                    field1.expander.IsExpanded = avg;
                    field2.expander.IsExpanded = avg;
                    field3.expander.IsExpanded = avg;
                    // Any value outside 1 to 5 hides button16, so imports are offered only for
                    // those user numbers.
                    inport = mainWindow.profile.ReadInt("ウェイト日誌", "ユーザー", "0");
                    if (inport <= 0 || inport > 5)
                    {
                        button16.Visibility = Visibility.Hidden;
                    }

                    bool log2 = mainWindow.profile.ReadBool("入力", "コメント2", false);
                    exp.IsExpanded = log2;
                }
            }
            catch (Exception x)
            {
                // The exception text is cut to 1024 characters so the message box stays a usable
                // size; every catch block in this class does the same.
                string s = x.ToString();
                if (s.Length > 1024) s = s.Substring(0, 1024);
                MessageBox.Show(s, "初期設定", MessageBoxButton.OK, MessageBoxImage.Error);
            }

            // Focus is set after the try block, so it happens even when part of the loading
            // failed.
            if (f初期値表示 == 1)
            {
                field1.timePicker.textBox11.Focus();
            }
        }

        private void Display()
        {
            try
            {
                // Whatever GetRecData returns becomes rec; DateDisplay with 1 then draws the date
                // into label01.
                rec = mainWindow.BloodPresserLog.GetRecData(currentDate);
                DateDisplay(1, rec); //日付表示更新

                // Holiday 0, 1 and 2 check one radio each; any other value leaves all three
                // unchecked.
                hRadio0.IsChecked = (rec.Holiday == 0);
                hRadio1.IsChecked = (rec.Holiday == 1);
                hRadio2.IsChecked = (rec.Holiday == 2);

                //朝
                field1.SetTime(rec.朝時間);
                // Each field gets its main value plus three sub-values, and its currentDate, for
                // the same day.
                field1.SetData(rec.朝血圧, rec.朝血圧1, rec.朝血圧2, rec.朝血圧3);
                field1.currentDate = currentDate;

                //昼
                field2.SetTime(rec.昼時間);
                field2.SetData(rec.昼血圧, rec.昼血圧1, rec.昼血圧2, rec.昼血圧3);
                field2.currentDate = currentDate;

                //夜
                field3.SetTime(rec.夜時間);
                field3.SetData(rec.夜血圧, rec.夜血圧1, rec.夜血圧2, rec.夜血圧3);
                field3.currentDate = currentDate;

                // Mode 0 shows 体重 in comboBox31 and updates the BMI. In the other mode, with one
                // extra box comboBox36 shows aux2, and with two boxes comboBox36 shows aux1 and
                // comboBox37 shows aux2, matching how SaveCurrentData stores them.
                if (nサブ入力 == 0)
                {
                    comboBox31.Text = rec.体重;
                    BMIDislay();
                }
                else
                {
                    comboBox35.Text = rec.体重;
                    if (n計測回数 == 1)
                    {
                        comboBox36.Text = rec.aux2;
                    }
                    else if (n計測回数 == 2)
                    {
                        comboBox36.Text = rec.aux1;
                        comboBox37.Text = rec.aux2;
                    }
                }
                autoCompleteBox1.Text = rec.コメント;
                if (rec.コメント == "")
                {
                    commentLen.Text = "文字数";
                }
                else
                {
                    // The length shown is the count from Win32Class.sjisLen, not the .NET
                    // character count.
                    int n = Win32Class.sjisLen(rec.コメント);
                    commentLen.Text = string.Format("{0}文字", n);
                }
                // Position i of チェック holds the digit i+1 when checked. Six dashes are appended so
                // short or empty strings can still be indexed: "" becomes "------" with nothing
                // checked, and "1-3" becomes "1-3------" with boxes 1 and 3 checked.
                string item1 = rec.チェック + "------";
                checkBox1.IsChecked = (item1[0] == '1');
                checkBox2.IsChecked = (item1[1] == '2');
                checkBox3.IsChecked = (item1[2] == '3');
                checkBox4.IsChecked = (item1[3] == '4');
                checkBox5.IsChecked = (item1[4] == '5');
                checkBox6.IsChecked = (item1[5] == '6');

                comment2.Text = rec.コメント2;
                setLineLen(comment2.Text);

                // The captions show the neighbouring days' day of month. button1 is disabled once
                // the previous day would be before ten years ago, and button2 once the next day
                // would be after mainWindow.today.
                DateTime day = currentDate.AddDays(-1);
                button1.Content = "◀ 前日 (" + day.Day + "日)";
                if (day < mainWindow.today.AddYears(-10))
                {
                    button1.IsEnabled = false;
                }
                else
                {
                    button1.IsEnabled = true;
                }

                day = currentDate.AddDays(1);
                button2.Content = "(" + day.Day + "日) 次日 ▶";
                if (day > mainWindow.today)
                {
                    button2.IsEnabled = false;
                }
                else
                {
                    button2.IsEnabled = true;
                }
            }
            catch (Exception x)
            {
                string s = x.ToString();
                if (s.Length > 1024) s = s.Substring(0, 1024);
                MessageBox.Show(s, "表示", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Builds the date text from currentDate followed by the weekday name from rec.day, colored
        /// with rec1.WeekColor; every call in this class passes rec as rec1. An s of 0 writes
        /// label00, any other value writes label01.
        /// </summary>
        private void DateDisplay(int s, DailyClass rec1)
        {
            TextBlock label = new TextBlock();
            DateTime d = rec.day;
            Run run2 = new Run(d.ToString("dddd"));
            run2.Foreground = rec1.WeekColor;
            label.Inlines.Add(currentDate.ToString("yyyy年MM月dd日   "));
            label.Inlines.Add(run2);
            if (s == 0)
            {
                this.label00.Content = label;
            }
            else
            {
                label01.Content = label;
            }
            return;
        }

        /// <summary>
        /// The label is cleared first, so any early return leaves it blank rather than stale. It
        /// reads comboBox31 only. For example, 65.0 with d身長 170 gives 65 / (1.7 × 1.7) = 65 / 2.89
        /// ≈ 22.49, shown as "BMI=22.5"; a result above 100 is not shown.
        /// </summary>
        private void BMIDislay()
        {
            bmi.Content = "";
            if (!bmiDisp)
            {
                return;
            }
            try
            {
                double w = 0;
                if (comboBox31.Text.Trim() == "")
                {
                    return;
                }

                double.TryParse(comboBox31.Text, out w);
                if (w < 0 || w > MainWindow.cs体重.Max)
                {
                    return;
                }
                if (d身長 >= 100 && d身長 <= 220)
                {
                    double bmi1 = w / ((d身長 / 100) * (d身長 / 100));
                    if (bmi1 > 100)
                    {
                        return;
                    }
                    bmi.Content = string.Format("BMI={0:##0.0}", bmi1);
                }
            }
            catch (Exception x)
            {
                string s = x.ToString();
                if (s.Length > 1024) s = s.Substring(0, 1024);
                MessageBox.Show(s, "BMI表示", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            return;
        }

        private void button1_Click(object sender, RoutedEventArgs e)
        {
            // A failed save keeps the user on the current day with the focus on the bad control.
            if (!SaveCurrentData())
            {
                return;
            }
            // Same bound as the one Display uses to disable button1, for the case where the click
            // still arrives.
            if (currentDate <= mainWindow.today.AddYears(-10))
            {
                MainWindow.ErrBeep();
                return;
            }
            // The old date goes into label00 and DoEvents lets it render before label01, which
            // Display fills with the new date, slides from 35 to 0 on Canvas.Top over 400 ms.
            // currentDate changes only after the old label is drawn.
            DateDisplay(0, rec); //日付表示更新
            DoEvents();
            var anime = new DoubleAnimation
            {
                From = 35,
                To = 0,
                Duration = TimeSpan.FromMilliseconds(400),
            };

            label01.BeginAnimation(Canvas.TopProperty, anime);
            currentDate = currentDate.AddDays(-1);
            Display();
            if (f初期値表示 == 1) field1.timePicker.textBox11.Focus();
            else field1.Focus();
        }

        private void button2_Click(object sender, RoutedEventArgs e)
        {
            // Mirrors button1_Click with the slide starting from -35, so the new label comes in
            // from the other side. Focus is moved only when f初期値表示 is 1.
            if (!SaveCurrentData())
            {
                return;
            }
            // Stops moving past mainWindow.today.
            if (currentDate >= mainWindow.today)
            {
                MainWindow.ErrBeep();
                return;
            }
            DateDisplay(0, rec); //日付表示更新
            DoEvents();
            var anime = new DoubleAnimation
            {
                From = -35,
                To = 0,
                Duration = TimeSpan.FromMilliseconds(400),
            };

            label01.BeginAnimation(Canvas.TopProperty, anime);
            currentDate = currentDate.AddDays(1);
            Display();
            if (f初期値表示 == 1) field1.timePicker.textBox11.Focus();
        }

        /// <summary>
        /// Set to 1 only by button3_Click, so Window_Closing can skip its save prompt after a save
        /// that has already succeeded.
        /// </summary>
        private int btn3 = 0;
        private void button3_Click(object sender, RoutedEventArgs e)
        {
            if (!SaveCurrentData())
            {
                return;
            }
            btn3 = 1;
            // Setting DialogResult closes the dialog, which runs Window_Closing.
            DialogResult = true;
        }

        /// <summary>
        /// Checks and stores in a fixed order: field1 time and data, then field2, then field3, then
        /// the values in the combo boxes. The first failure returns false. Fields of rec assigned
        /// before that point keep their new values, but the log is updated only by SetRecData near
        /// the end, so true means the record was handed to the log.
        /// </summary>
        private bool SaveCurrentData()
        {
            try
            {
                string item1;
                if (!field1.GetTime(out item1))
                {
                    return false;
                }
                rec.朝時間 = item1;
                string resultD;
                string r朝血圧1, r朝血圧2, r朝血圧3;
                if (!field1.GetData(out resultD, out r朝血圧1, out r朝血圧2, out r朝血圧3))
                {
                    return false;
                }
                rec.朝血圧 = resultD;
                rec.朝血圧1 = r朝血圧1;
                rec.朝血圧2 = r朝血圧2;
                rec.朝血圧3 = r朝血圧3;
                if (!field2.GetTime(out item1))
                {
                    return false;
                }
                rec.昼時間 = item1;
                string r昼血圧1, r昼血圧2, r昼血圧3;
                if (!field2.GetData(out resultD, out r昼血圧1, out r昼血圧2, out r昼血圧3))
                {
                    return false;
                }
                rec.昼血圧 = resultD;
                rec.昼血圧1 = r昼血圧1;
                rec.昼血圧2 = r昼血圧2;
                rec.昼血圧3 = r昼血圧3;
                if (!field3.GetTime(out item1))
                {
                    return false;
                }
                rec.夜時間 = item1;
                string r夜血圧1, r夜血圧2, r夜血圧3;
                if (!field3.GetData(out resultD, out r夜血圧1, out r夜血圧2, out r夜血圧3))
                {
                    return false;
                }
                rec.夜血圧 = resultD;
                rec.夜血圧1 = r夜血圧1;
                rec.夜血圧2 = r夜血圧2;
                rec.夜血圧3 = r夜血圧3;

                // Same combo box to field mapping as Display: mode 0 uses comboBox31, otherwise
                // comboBox35, plus aux2 alone for one extra box or aux1 and aux2 for two.
                if (nサブ入力 == 0)
                {
                    if (checkSet(comboBox31, out resultD))
                    {
                        rec.体重 = resultD;
                    }
                    else
                    {
                        comboBox31.Focus();
                        return false;
                    }
                }
                else
                {
                    if (checkSet(comboBox35, out resultD))
                    {
                        rec.体重 = resultD;
                    }
                    else
                    {
                        comboBox35.Focus();
                        return false;
                    }
                    if (n計測回数 == 1)
                    {
                        if (checkSet(comboBox36, out resultD))
                        {
                            rec.aux2 = resultD;
                        }
                        else
                        {
                            comboBox36.Focus();
                            return false;
                        }

                    }
                    else if (n計測回数 == 2)
                    {
                        if (checkSet(comboBox36, out resultD))
                        {
                            rec.aux1 = resultD;
                        }
                        else
                        {
                            comboBox36.Focus();
                            return false;
                        }
                        if (checkSet(comboBox37, out resultD))
                        {
                            rec.aux2 = resultD;
                        }
                        else
                        {
                            comboBox37.Focus();
                            return false;
                        }
                    }
                }

                // Builds one character per box, a digit when checked and a dash when not; boxes 1
                // and 3 checked give "1-3---". All unchecked becomes "", so the IsEmpty test below
                // can match.
                string result = "";
                if (checkBox1.IsChecked ?? false) result += "1";
                else result += "-";
                if (checkBox2.IsChecked ?? false) result += "2";
                else result += "-";
                if (checkBox3.IsChecked ?? false) result += "3";
                else result += "-";
                if (checkBox4.IsChecked ?? false) result += "4";
                else result += "-";
                if (checkBox5.IsChecked ?? false) result += "5";
                else result += "-";
                if (checkBox6.IsChecked ?? false) result += "6";
                else result += "-";
                if (result == "------") result = "";
                rec.チェック = result;

                string comment = autoCompleteBox1.Text;
                // Double quotes become single quotes. The PreviewTextInput handler blocks typing
                // them, and this also covers text pasted in or taken from Tab1_6.
                comment = comment.Replace('"', '\'');
                rec.コメント = comment;
                int n = 0;
                // The last checked radio wins, and with none checked the value is 0.
                if (hRadio0.IsChecked ?? false) n = 0;
                if (hRadio1.IsChecked ?? false) n = 1;
                if (hRadio2.IsChecked ?? false) n = 2;
                rec.Holiday = n;

                rec.コメント2 = comment2.Text;

                // The record is marked empty only when every listed field is blank and Holiday is
                // 0.
                rec.IsEmpty = false;
                if (rec.朝時間 == "" &&
                    rec.朝血圧 == "" &&
                    rec.昼時間 == "" &&
                    rec.昼血圧 == "" &&
                    rec.夜時間 == "" &&
                    rec.夜血圧 == "" &&
                    rec.体重 == "" &&
                    rec.チェック == "" &&
                    rec.コメント == "" &&
                    rec.コメント2 == "" &&
                    rec.Holiday == 0)
                {
                    rec.IsEmpty = true;
                }
                mainWindow.BloodPresserLog.SetRecData(currentDate, rec);
                // New comments join the sorted list the same way as at load, so they are suggested
                // at once without reloading.
                if (rec.コメント != "")
                {
                    int pos = autoCompleteList.BinarySearch(rec.コメント);
                    if (pos < 0)
                    {
                        autoCompleteList.Insert(~pos, rec.コメント);
                    }
                    // ItemsSource is reset to "" first so the AutoCompleteBox takes up the list
                    // again after the insert. The list object itself does not change, so assigning
                    // it alone might not refresh. The list is reattached only when checkBox10 has
                    // not asked for no suggestions.
                    autoCompleteBox1.ItemsSource = "";
                    if (checkBox10.IsChecked != true) autoCompleteBox1.ItemsSource = autoCompleteList;
                }
                // Refreshes the BMI because checkSet may have reformatted the value, for example
                // "65" to "65.0".
                BMIDislay();
                return true;
            }
            catch (Exception x)
            {
                string s = x.ToString();
                if (s.Length > 1024) s = s.Substring(0, 1024);
                MessageBox.Show(s, "保存", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            return false;
        }

        /// <summary>
        /// Blank text passes with data "". Other text is parsed, and a value below 0 or above
        /// cs体重.Max shows an error naming aux's label and returns false. Otherwise the value is
        /// stored with one decimal: "65" becomes "65.0", and text that does not parse becomes 0,
        /// stored as "0.0".
        /// </summary>
        private bool checkSet(ComboBox comboBox, out string data)
        {
            data = "";
            if (comboBox.Text.Trim() != "")
            {
                double val;
                double.TryParse(comboBox.Text, out val);
                if (val < 0 || val > MainWindow.cs体重.Max)
                {
                    MessageBox.Show((string)aux.Content + "数値エラー", "入力", MessageBoxButton.OK);
                    return false;
                }
                data = string.Format("{0:##0.0}", val);
            }
            return true;
        }

        /// <summary>
        /// Opens the numeric entry dialog for comboBox31, starting from its value or, when it is
        /// blank, from GetRecentWeight for currentDate. An empty result or 0 clears both rec.体重 and
        /// the box, and an out-of-range result shows an error and changes nothing. The result goes
        /// into rec directly as well as into the box.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                double w = 0;
                if (comboBox31.Text != "")
                {
                    double.TryParse(comboBox31.Text, out w);
                }
                else
                {
                    double.TryParse(mainWindow.BloodPresserLog.GetRecentWeight(currentDate), out w);
                }
                Window10キー体重 win = new Window10キー体重();
                win.Owner = mainWindow;
                win.Title = mainWindow.profile.ReadString("サブ", "名前", "その他");
                win.SetDefault(w.ToString("##0.0"));
                win.fカーソル自動移動 = mainWindow.profile.ReadInt("サブ", "カーソル自動移動", "0");
                if (win.ShowDialog() ?? false)
                {
                    if (win.dat == "")
                    {
                        rec.体重 = "";
                        comboBox31.Text = "";
                        return;
                    }
                    if (!double.TryParse(win.dat, out w))
                    {
                    }
                    if (w < 0 || w > MainWindow.cs体重.Max)
                    {
                        MessageBox.Show((string)aux.Content + "数値エラー", "入力", MessageBoxButton.OK);
                        return;
                    }
                    if (w == 0)
                    {
                        rec.体重 = "";
                        comboBox31.Text = "";
                        return;
                    }

                    string r = string.Format("{0:##0.0}", w);
                    rec.体重 = r;
                    comboBox31.Text = rec.体重;
                }
                BMIDislay();
            }
            catch (Exception x)
            {
                string s = x.ToString();
                if (s.Length > 1024) s = s.Substring(0, 1024);
                MessageBox.Show(s, (string)aux.Content, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Only when f初期値表示 is 0 and the box that raised the event is empty: it is filled with the
        /// recent value formatted "#00.0", so 5.2 shows as "05.2", and text that does not parse
        /// shows "00.0".
        /// </summary>
        private void comboBox31_GotFocus(object sender, RoutedEventArgs e)
        {
            if (f初期値表示 != 0)
            {
                return;
            }
            ComboBox combo = (ComboBox)sender;
            if (combo.Text != "")
            {
                return;
            }
            double w1;
            double.TryParse(mainWindow.BloodPresserLog.GetRecentWeight(currentDate), out w1);
            combo.Text = w1.ToString("#00.0");
            combo.Focus();
        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            // Tab1_6 gets the same list object this window uses; a confirmed choice replaces the
            // comment text.
            Tab1_6 t = new Tab1_6();
            t.Owner = mainWindow;
            t.list = autoCompleteList;
            if (t.ShowDialog() ?? false)
            {
                this.autoCompleteBox1.Text = t.comment;
                this.autoCompleteBox1.Focus();
            }
        }

        /// <summary>
        /// The three expander handlers keep all expanders in step and store the state in the 平均
        /// key. The write must come before scrollControl, which reads that key back to pick the
        /// height.
        /// </summary>
        private void field1_ExpanderChanged(object sender, RoutedPropertyChangedEventArgs<int> e)
        {
            bool avg = field1.expander.IsExpanded;
            field2.expander.IsExpanded = avg;
            field3.expander.IsExpanded = avg;
            mainWindow.profile.WriteBool("入力", "平均", avg);
            scrollControl();
        }

        private void field2_ExpanderChanged(object sender, RoutedPropertyChangedEventArgs<int> e)
        {
            bool avg = field2.expander.IsExpanded;
            field1.expander.IsExpanded = avg;
            field3.expander.IsExpanded = avg;
            mainWindow.profile.WriteBool("入力", "平均", avg);
            scrollControl();
        }

        private void field3_ExpanderChanged(object sender, RoutedPropertyChangedEventArgs<int> e)
        {
            bool avg = field3.expander.IsExpanded;
            field1.expander.IsExpanded = avg;
            field2.expander.IsExpanded = avg;
            mainWindow.profile.WriteBool("入力", "平均", avg);
            scrollControl();
        }

        /// <summary>
        /// Checked turns suggestions off, by giving an empty string as ItemsSource, and unchecked
        /// restores the list; the choice is saved to the AutoComplete key.
        /// </summary>
        private void CheckBox_Click(object sender, RoutedEventArgs e)
        {
            MainWindow.SwitchBeep(checkBox10.IsChecked);
            if (checkBox10.IsChecked == true)
            {
                mainWindow.profile.WriteBool("入力", "AutoComplete", true);
                autoCompleteBox1.ItemsSource = "";
            }
            else
            {
                mainWindow.profile.WriteBool("入力", "AutoComplete", false);
                autoCompleteBox1.ItemsSource = autoCompleteList;
            }
        }

        /// <summary>
        /// After the user confirms, rec is cleared and Display reloads the controls through
        /// GetRecData. Nothing is written to the log here; that waits for the next save.
        /// </summary>
        private void button15_Click(object sender, RoutedEventArgs e)
        {
            if (MessageBox.Show("すべての入力を消去します。", "消去", MessageBoxButton.OKCancel, MessageBoxImage.Question) != MessageBoxResult.OK)
            {
                return;
            }

            this.rec.FieldClear();
            Display();
            return;
        }

        private void button16_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string m = rec.Date;
                string docpath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                string filepath = docpath + @"\体重データ\user" + inport.ToString();
                double d = 0;

                TextFieldParser parser;
                try
                {
                    parser = new TextFieldParser(filepath + @"\WeightLog.csv", Encoding.GetEncoding("Shift_JIS"));
                }
                catch (FileNotFoundException)
                {
                    MessageBox.Show("[WeightLog.csv]ファイルが見つかりません", "ウエイト日誌インポート", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
                catch (Exception x)
                {
                    string s = x.ToString();
                    if (s.Length > 1024) s = s.Substring(0, 1024);
                    MessageBox.Show("CSVファイルの読み込みに失敗しました。\n" + s, "ウエイト日誌インポート", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }

                int found = 0;
                string[] columns = null;
                using (parser)
                {
                    parser.TextFieldType = FieldType.Delimited;
                    parser.SetDelimiters(",");
                    while (!parser.EndOfData)
                    {
                        columns = parser.ReadFields();
                        if (columns.Length < 5)
                        {
                            break;
                        }
                        if (columns[0] == "")
                        {
                            continue;
                        }
                        if (columns[0] != m)
                        {
                            continue;
                        }
                        found = 1;
                        break;
                    }
                }
                if (found == 0)
                {
                    MessageBox.Show(m + "のデータが存在しません。", "ウエイト日誌インポート", MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }
                // Columns 1 to 4 are averaged, ignoring zero and unparseable values; 65.2, 0, 64.8
                // and a blank give (65.2 + 64.8) / 2 = 65.0, shown as "65.0". Only comboBox31
                // changes, so rec gets the value at the next save.
                int cnt = 0;
                double total = 0;
                for (int i = 1; i < 5; i++)
                {
                    double val;
                    double.TryParse(columns[i], out val);
                    if (val == 0)
                    {
                        continue;
                    }
                    total += val;
                    cnt++;
                }
                if (cnt == 0)
                {
                    MessageBox.Show(m + "はデータが登録されていません。", "ウエイト日誌インポート", MessageBoxButton.OK, MessageBoxImage.Warning);
                    return;
                }
                d = total / cnt;
                comboBox31.Text = d.ToString("#00.0");
            }
            catch (Exception x)
            {
                string s = x.ToString();
                if (s.Length > 1024) s = s.Substring(0, 1024);
                MessageBox.Show(s, "ウエイト日誌インポート", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            return;
        }

        /// <summary>
        /// The BMI is recomputed on selection, on closing the drop-down and on each key release, so
        /// it follows typed text as well as picked values.
        /// </summary>
        private void comboBox31_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            BMIDislay();
        }

        private void comboBox31_DropDownClosed(object sender, EventArgs e)
        {
            BMIDislay();
        }

        private void comboBox31_KeyUp(object sender, KeyEventArgs e)
        {
            BMIDislay();
        }

        /// <summary>
        /// Typing a double quote beeps and is swallowed; SaveCurrentData also replaces any that get
        /// in another way.
        /// </summary>
        private void autoCompleteBox1_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (e.Text == "\"")
            {
                Console.Beep(1080, 100);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Reloads rec from the log, sets Holiday from the radios and redraws label01 with that
        /// record's WeekColor.
        /// </summary>
        private void hRadio_Click(object sender, RoutedEventArgs e)
        {
            MainWindow.SwitchBeep(true);
            rec = mainWindow.BloodPresserLog.GetRecData(currentDate);
            int n = 0;
            if (hRadio0.IsChecked ?? false) n = 0;
            if (hRadio1.IsChecked ?? false) n = 1;
            if (hRadio2.IsChecked ?? false) n = 2;
            rec.Holiday = n;
            DateDisplay(1, rec); //日付表示更新
        }

        private void checkBox1_Click(object sender, RoutedEventArgs e)
        {
            MainWindow.SwitchBeep(((CheckBox)sender).IsChecked);
        }

        /// <summary>
        /// Pushes a nested dispatcher frame that a Background-priority callback ends. Work queued
        /// at higher priority, such as layout and rendering, runs first, which lets label00 appear
        /// before the slide starts.
        /// </summary>
        public void DoEvents()
        {
            Func<object, object> callback = (object f) =>
            {
                ((DispatcherFrame)f).Continue = false;
                return null;
            };

            DispatcherFrame frame = new DispatcherFrame();
            Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background, new DispatcherOperationCallback(callback), frame);
            Dispatcher.PushFrame(frame);
        }

        /// <summary>
        /// Button5–7 start the numeric entry dialog from rec's current value and write the result
        /// back; Button6 uses aux2 or aux1 with the same mapping as Display.
        /// </summary>
        private void Button5_Click(object sender, RoutedEventArgs e)
        {
            string resultD = rec.体重;
            tenkey(comboBox35, ref resultD);
            rec.体重 = resultD;
        }

        private void Button6_Click(object sender, RoutedEventArgs e)
        {
            if (n計測回数 == 1)
            {
                string resultD1 = rec.aux2;
                tenkey(comboBox36, ref resultD1);
                rec.aux2 = resultD1;
            }
            else if (n計測回数 == 2)
            {
                string resultD = rec.aux1;
                tenkey(comboBox36, ref resultD);
                rec.aux1 = resultD;
            }
        }

        private void Button7_Click(object sender, RoutedEventArgs e)
        {
            string resultD = rec.aux2;
            tenkey(comboBox37, ref resultD);
            rec.aux2 = resultD;
        }

        /// <summary>
        /// Same flow as Button_Click but for any combo box and any stored string. data keeps its
        /// old value when the dialog is cancelled, when the value is out of range, or when an
        /// exception is caught.
        /// </summary>
        private void tenkey(ComboBox comboBox, ref string data)
        {
            try
            {
                double w = 0;
                double.TryParse(comboBox.Text, out w);

                Window10キー体重 win = new Window10キー体重();
                win.Owner = mainWindow;
                win.Title = mainWindow.profile.ReadString("サブ", "名前", "その他");
                win.SetDefault(w.ToString("##0.0"));
                win.fカーソル自動移動 = mainWindow.profile.ReadInt("サブ", "カーソル自動移動", "0");
                if (win.ShowDialog() ?? false)
                {
                    if (win.dat == "")
                    {
                        data = "";
                        comboBox.Text = "";
                        return;
                    }
                    if (!double.TryParse(win.dat, out w))
                    {
                    }
                    if (w < 0 || w > MainWindow.cs体重.Max)
                    {
                        string d1 = (string)aux.Content;
                        MessageBox.Show("入力エラー", "入力", MessageBoxButton.OK);
                        return;
                    }
                    if (w == 0)
                    {
                        data = "";
                        comboBox.Text = "";
                        return;
                    }

                    string r = string.Format("{0:##0.0}", w);
                    data = r;
                    comboBox.Text = data;
                }
            }
            catch (Exception x)
            {
                string s = x.ToString();
                if (s.Length > 1024) s = s.Substring(0, 1024);
                MessageBox.Show(s, (string)aux.Content, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }


        private void OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Check for a ENTEREY
            if (e.Key == Key.Return)
            {
                // Create and process new event args (because we cannot modify e.Key)
                KeyEventArgs args = new KeyEventArgs(e.KeyboardDevice, e.InputSource, e.Timestamp, Key.Tab);
                // The new Tab event is raised as a KeyDown through InputManager, so focus moves as
                // a real Tab would move it.
                args.RoutedEvent = Keyboard.KeyDownEvent;

                InputManager.Current.ProcessInput(args);
            }
        }

        private void autoCompleteBox1_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Enter in the comment box moves focus to the next-day button and is marked handled,
            // so it does not go on to the box.
            if (e.Key == Key.Return)
            {
                this.button2.Focus();
                e.Handled = true;
                return;
            }
        }

        /// <summary>
        /// Both expander handlers store the state in the コメント2 key before scrollControl reads it
        /// back.
        /// </summary>
        private void exp_Expanded(object sender, RoutedEventArgs e)
        {
            mainWindow.profile.WriteBool("入力", "コメント2", true);
            scrollControl();
        }

        private void exp_Collapsed(object sender, RoutedEventArgs e)
        {
            mainWindow.profile.WriteBool("入力", "コメント2", false);
            scrollControl();
        }

        /// <summary>
        /// Removing "\n" and then splitting on "\r" makes both CRLF and a lone CR end a line, while
        /// a lone LF does not. All 15 labels are cleared, then line i gets "i: count" for at most
        /// 15 lines; "ab\r\ncde" fills ChLen1 and ChLen2. Empty text leaves every label blank.
        /// </summary>
        private void setLineLen(string tx1)
        {
            string[] lines = tx1.Replace("\n", "").Split('\r');
            ChLen1.Text = "";
            ChLen2.Text = "";
            ChLen3.Text = "";
            ChLen4.Text = "";
            ChLen5.Text = "";
            ChLen6.Text = "";
            ChLen7.Text = "";
            ChLen8.Text = "";
            ChLen9.Text = "";
            ChLen10.Text = "";
            ChLen11.Text = "";
            ChLen12.Text = "";
            ChLen13.Text = "";
            ChLen14.Text = "";
            ChLen15.Text = "";
            if (tx1.Length == 0)
            {
                return;
            }
            int n;
            if (lines.Length == 0)
            {
                return;
            }
            n = Win32Class.sjisLen(lines[0]);
            ChLen1.Text = string.Format("1: {0}", n);
            if (lines.Length <= 1)
            {
                return;
            }
            n = Win32Class.sjisLen(lines[1]);
            ChLen2.Text = string.Format("2: {0}", n);
            if (lines.Length <= 2)
            {
                return;
            }
            n = Win32Class.sjisLen(lines[2]);
            ChLen3.Text = string.Format("3: {0}", n);
            if (lines.Length <= 3)
            {
                return;
            }
            n = Win32Class.sjisLen(lines[3]);
            ChLen4.Text = string.Format("4: {0}", n);
            if (lines.Length <= 4)
            {
                return;
            }
            n = Win32Class.sjisLen(lines[4]);
            ChLen5.Text = string.Format("5: {0}", n);
            if (lines.Length <= 5)
            {
                return;
            }
            n = Win32Class.sjisLen(lines[5]);
            ChLen6.Text = string.Format("6: {0}", n);
            if (lines.Length <= 6)
            {
                return;
            }
            n = Win32Class.sjisLen(lines[6]);
            ChLen7.Text = string.Format("7: {0}", n);
            if (lines.Length <= 7)
            {
                return;
            }
            n = Win32Class.sjisLen(lines[7]);
            ChLen8.Text = string.Format("8: {0}", n);
            if (lines.Length <= 8)
            {
                return;
            }
            n = Win32Class.sjisLen(lines[8]);
            ChLen9.Text = string.Format("9: {0}", n);
            if (lines.Length <= 9)
            {
                return;
            }
            n = Win32Class.sjisLen(lines[9]);
            ChLen10.Text = string.Format("10: {0}", n);
            if (lines.Length <= 10)
            {
                return;
            }
            n = Win32Class.sjisLen(lines[10]);
            ChLen11.Text = string.Format("11: {0}", n);
            if (lines.Length <= 11)
            {
                return;
            }
            n = Win32Class.sjisLen(lines[11]);
            ChLen12.Text = string.Format("12: {0}", n);
            if (lines.Length <= 12)
            {
                return;
            }
            n = Win32Class.sjisLen(lines[12]);
            ChLen13.Text = string.Format("13: {0}", n);
            if (lines.Length <= 13)
            {
                return;
            }
            n = Win32Class.sjisLen(lines[13]);
            ChLen14.Text = string.Format("14: {0}", n);
            if (lines.Length <= 14)
            {
                return;
            }
            n = Win32Class.sjisLen(lines[14]);
            ChLen15.Text = string.Format("15: {0}", n);
        }

        /// <summary>
        /// Recounts the comment on leaving the box; button5_Click_1 does the same on demand.
        /// </summary>
        private void autoCompleteBox1_LostFocus(object sender, RoutedEventArgs e)
        {
            string v = autoCompleteBox1.Text;
            if (v == "")
            {
                commentLen.Text = "文字数";
                return;
            }
            int n = Win32Class.sjisLen(v);
            commentLen.Text = string.Format("{0}文字", n);
        }

        /// <summary>
        /// comment2's line counts are updated on leaving the box and again by Button_Click_2.
        /// </summary>
        private void comment2_LostFocus(object sender, RoutedEventArgs e)
        {
            string tx = this.comment2.Text;
            setLineLen(tx);
        }

        private void Button_Click_2(object sender, RoutedEventArgs e)
        {
            string tx = this.comment2.Text;
            setLineLen(tx);
        }

        private void button5_Click_1(object sender, RoutedEventArgs e)
        {
            string v = autoCompleteBox1.Text;
            if (v == "")
            {
                commentLen.Text = "文字数";
                return;
            }
            int n = Win32Class.sjisLen(v);
            commentLen.Text = string.Format("{0}文字", n);
        }

        /// <summary>
        /// The window placement is always saved first, even when closing is cancelled later.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            string xml = Win32Class.SaveWindowPlacement1(this);
            mainWindow.profile.WriteString("入力", "ウィンドウ位置2", xml);
            mainWindow.positionFile.Save("");

            // A close started by button3 has already saved, so it closes without a prompt.
            if (btn3 == 1)
            {
                return;
            }
            MessageBoxResult result = MessageBox.Show("データを保存しますか ?　\n　[はい]　 保存して終了 \n　[いいえ] 保存せず終了", "[X]", MessageBoxButton.YesNo, MessageBoxImage.Error);
            // Yes saves and cancels the close when the save fails; No closes without saving; any
            // other result cancels the close.
            if (result == MessageBoxResult.Yes)
            {
                if (!SaveCurrentData())
                {
                    e.Cancel = true;
                }
                else
                {
                    DialogResult = true;
                }
            }
            else if (result != MessageBoxResult.No)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Sizes the scroll area once before the window is first shown.
        /// </summary>
        private void Window_SourceInitialized(object sender, EventArgs e)
        {
            scrollControl();
        }

        /// <summary>
        /// Uses the primary work area, or, with more than one screen, the working area of the
        /// screen holding mainWindow's center, with that screen's top edge. The needed height comes
        /// from the two expander flags: 550, 718, 730 or 898.
        /// </summary>
        private void scrollControl()
        {
            double w = SystemParameters.WorkArea.Height;
            double top = 0.0;
            if (System.Windows.Forms.Screen.AllScreens.Length > 1)
            {
                System.Drawing.Point centerPoint = new System.Drawing.Point();
                centerPoint.X = (int)(mainWindow.Left + (mainWindow.Width / 2));
                centerPoint.Y = (int)(mainWindow.Top + (mainWindow.Height / 2));
                var allScreens = System.Windows.Forms.Screen.AllScreens;
                foreach (var s in allScreens)
                {
                    if (s.Bounds.Contains(centerPoint) == false)
                    {
                        continue;
                    }
                    w = s.WorkingArea.Height;
                    top = s.Bounds.Y;
                }
            }

            Console.WriteLine("高さ:{0}", w);

            bool avg = mainWindow.profile.ReadBool("入力", "平均", false);
            bool log2 = mainWindow.profile.ReadBool("入力", "コメント2", false);

            double height = 1000;

            if (avg == false && log2 == false)
            {
                height = 550;
            }
            else if (avg == true && log2 == false)
            {
                height = 718;
            }
            else if (avg == false && log2 == true)
            {
                height = 730;
            }
            else
            {
                height = 898;
            }

            // When the screen is shorter than needed, the scroll viewer gets the work area height
            // minus the caption height and 10, and the window moves to the screen's top. For
            // example, a 700 work area with only 平均 open needs 718, so scrolling applies.
            // Otherwise NaN lets the viewer size to its content.
            if (w < height)
            {
                //タイトルバーの高さ + 下の余白
                double h = new WindowChrome().CaptionHeight + 10;

                scrollViewer.Height = w - h;
                Top = top;
            }
            else
            {
                scrollViewer.Height = Double.NaN;
            }
        }

    }
}
