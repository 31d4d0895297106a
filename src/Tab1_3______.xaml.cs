/*
 * Runs the dialog for entering and editing one day's record: morning and evening blood pressure
 * (field1, field2), weight or a named extra measurement, six check items, a holiday flag and two
 * comments. Window_Loaded reads profile settings to choose which inputs show and builds the
 * comment suggestion list, then calls Display, which loads rec for currentDate into the controls.
 * SaveCurrentData validates the controls, copies them back into rec and stores it with SetRecData.
 * The previous-day and next-day buttons, the OK button and a Yes answer when closing all save
 * first and stop if saving fails. The caller must set mainWindow and currentDate before the window
 * loads.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shell;
using System.Collections.Generic;
using Microsoft.VisualBasic.FileIO;
using System.IO;

namespace Heart2
{
	/// <summary>
	/// Tab1_3.xaml の相互作用ロジック
	/// </summary>
	public partial class Tab1_3 : Window
	{
		/// <summary>
		/// Supplies the profile, the log, today's date and the document path; when it is null,
		/// Window_Loaded skips all setup.
		/// </summary>
		public MainWindow mainWindow;
		/// <summary>
		/// The day being edited; the previous-day and next-day handlers move it one day at a time.
		/// </summary>
		public DateTime currentDate;
		/// <summary>
		/// Record for currentDate, fetched in Display or hRadio_Click; SaveCurrentData and the
		/// ten-key handlers write into this object.
		/// </summary>
		public DailyClass rec;
		/// <summary>
		/// User number from the profile. The import button shows only for values 1 to 5, and the
		/// number becomes part of the folder name "user" + n.
		/// </summary>
		int inport;
		/// <summary>
		/// Kept in sorted order so BinarySearch finds the insertion point; a missing comment goes
		/// in at ~k.
		/// </summary>
		List<string> autoCompleteList;
		bool bmiDisp;
		/// <summary>
		/// Height in cm, read only in weight mode; BMIDislay uses it only between 100 and 220.
		/// </summary>
		double d身長;
		/// <summary>
		/// 0 selects weight mode, which uses comboBox31 and the rec.体重 field; any other value
		/// selects the named sub measurement, which uses comboBox35 to comboBox37.
		/// </summary>
		int nサブ入力;
		/// <summary>
		/// Number of extra sub readings: 0 shows only comboBox35, 1 adds comboBox36 and 2 adds
		/// comboBox37.
		/// </summary>
		int n計測回数;
		/// <summary>
		/// When 1, focus goes to the morning time box after loading or changing day; when 0,
		/// comboBox31_GotFocus fills an empty box with a recent weight.
		/// </summary>
		int f初期値表示;


		/// <summary>
		/// Set to 1 only after button3 has saved, so Window_Closing closes without asking again.
		/// </summary>
		int btn3;
		public Tab1_3()
		{
			InitializeComponent();
			// The weight lists hold Max*10 entries each, so a virtualizing panel creates item
			// containers only for the visible rows.
			ItemsPanelTemplate v = new ItemsPanelTemplate();
			FrameworkElementFactory factory = new FrameworkElementFactory(typeof(VirtualizingStackPanel));
			factory.SetValue(VirtualizingStackPanel.IsVirtualizingProperty, true);
			v.VisualTree = factory;
			comboBox31.ItemsPanel = v;

			// Fills the list with values from "0.0" in steps of 0.1 up to one step below cs体重.Max;
			// the "##0.0" format keeps the zero before the point, so 0 gives "0.0".
			for (double rs=0; rs < MainWindow.cs体重.Max * 10; rs++){
				string s = String.Format("{0:##0.0}", rs/10.0);
				comboBox31.Items.Add(s);
			}
			for (double rs = 0; rs < MainWindow.cs体重.Max * 10; rs++)
			{
				string s = String.Format("{0:##0.0}", rs / 10.0);
				comboBox35.Items.Add(s);
			}
			for (double rs = 0; rs < MainWindow.cs体重.Max * 10; rs++)
			{
				string s = String.Format("{0:##0.0}", rs / 10.0);
				comboBox36.Items.Add(s);
			}
			for (double rs = 0; rs < MainWindow.cs体重.Max * 10; rs++)
			{
				string s = String.Format("{0:##0.0}", rs / 10.0);
				comboBox37.Items.Add(s);
			}
			
			// Enter is turned into Tab on these controls by OnPreviewKeyDown, so the user can move
			// through the form with Enter.
			comboBox31.PreviewKeyDown += new KeyEventHandler(OnPreviewKeyDown);
			comboBox35.PreviewKeyDown += new KeyEventHandler(OnPreviewKeyDown);
			comboBox36.PreviewKeyDown += new KeyEventHandler(OnPreviewKeyDown);
			comboBox37.PreviewKeyDown += new KeyEventHandler(OnPreviewKeyDown);
			checkBox1.PreviewKeyDown += new KeyEventHandler(OnPreviewKeyDown);
			checkBox2.PreviewKeyDown += new KeyEventHandler(OnPreviewKeyDown);
			checkBox3.PreviewKeyDown += new KeyEventHandler(OnPreviewKeyDown);
			checkBox4.PreviewKeyDown += new KeyEventHandler(OnPreviewKeyDown);
			checkBox5.PreviewKeyDown += new KeyEventHandler(OnPreviewKeyDown);
			checkBox6.PreviewKeyDown += new KeyEventHandler(OnPreviewKeyDown);
			btn3 = 0;

		}

		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			if (mainWindow == null) return;

			f初期値表示 = mainWindow.profile.ReadInt("サブ", "初期値表示", "0");
			field1.f初期値表示 = f初期値表示;
			field2.f初期値表示 = f初期値表示;

			field1.mainWindow = mainWindow;
			field2.mainWindow = mainWindow;

			try
            {
				nサブ入力 = mainWindow.profile.ReadInt("サブ", "サブ入力", "1");
				// Weight mode hides row 2 of grid2 and turns the sub boxes off and out of the tab
				// order. Sub mode hides row 1, and the label takes the configured name.
				if (nサブ入力 == 0)
				{
					aux.Content = "体重";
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
					n計測回数 = mainWindow.profile.ReadInt("サブ", "計測回数", "0");
					// With 0 extra readings both extra boxes and their buttons are hidden. With 1,
					// only the third box is hidden. Any other count leaves both showing.
					if (n計測回数 == 0)
					{
						button36.Visibility = Visibility.Collapsed;
						comboBox36.Visibility = Visibility.Collapsed;
						comboBox36.IsEnabled = false;
						comboBox36.IsTabStop = false;

						button37.Visibility = Visibility.Collapsed;
						comboBox37.Visibility = Visibility.Collapsed;
						comboBox37.IsEnabled = false;
						comboBox37.IsTabStop = false;
					}
					else if (n計測回数 == 1)
					{
						button37.Visibility = Visibility.Collapsed;
						comboBox37.Visibility = Visibility.Collapsed;
						comboBox37.IsEnabled = false;
						comboBox37.IsTabStop = false;
					}
				}
				
				bool b休日設定 = mainWindow.profile.ReadBool("サブ", "休日設定", false);
				if (b休日設定 == false)
				{
					hRadio0.Visibility = Visibility.Collapsed;
					hRadio1.Visibility = Visibility.Collapsed;
					hRadio2.Visibility = Visibility.Collapsed;
				}
				
				// Each label gets its position number as a prefix, which matches the digit stored
				// for that box in the check string.
				checkBox1.Content = "1." + mainWindow.profile.ReadString("チェック項目", "N1", "薬(朝)");
				checkBox2.Content = "2." + mainWindow.profile.ReadString("チェック項目", "N2", "薬(昼)");
				checkBox3.Content = "3." + mainWindow.profile.ReadString("チェック項目", "N3", "薬(晩)");
				checkBox4.Content = "4." + mainWindow.profile.ReadString("チェック項目", "N4", "飲酒");
				checkBox5.Content = "5." + mainWindow.profile.ReadString("チェック項目", "N5", "運動");
				checkBox6.Content = "6." + mainWindow.profile.ReadString("チェック項目", "N6", "");

				autoCompleteList = new List<string>();
				int fform = mainWindow.profile.ReadInt("オートコンプリート", "テキスト", "0");
				// Mode 0 walks the log back from today's entry, looking at up to 400 records. It
				// stops early at index 0 and skips empty records and blank comments, so each
				// distinct comment is added once in sorted position.
				if ( fform == 0)
				{
					int listPtr = mainWindow.BloodPresserLog.GetListPr(mainWindow.today);
					DailyClass rec1;
					for (int i = 0; i < 400; i++)
					{
						if (listPtr < 0) break;
						rec1 = mainWindow.BloodPresserLog.logList[listPtr--];
						if (rec1.IsEmpty || rec1.コメント == "") continue;
						int k = autoCompleteList.BinarySearch(rec1.コメント);
						if (k < 0)
						{
							autoCompleteList.Insert(~k, rec1.コメント);
						}
					}
				}
				else
				{                                                   // comment from File
					// Other modes read the suggestion file as Shift_JIS and sort its lines. If
					// reading fails, the list stays empty and the dialog still opens.
					String rw_path = Path.Combine(mainWindow.documentPath, "オートコンプリート.txt");
					try
					{
						var enc = Encoding.GetEncoding("Shift_JIS");
						var lines = File.ReadAllLines(rw_path, enc);
						Array.Sort(lines);
						autoCompleteList = new List<string>(lines);
					}
					catch { }
				}
				
				autoCompleteBox1.ItemsSource = autoCompleteList;

				bool b = mainWindow.profile.ReadBool("入力", "AutoComplete", false);
				checkBox10.IsChecked = b;
				// When auto input is checked, suggestions are turned off by setting an empty
				// string as the item source, which gives no items.
				if (b)
				{
					autoCompleteBox1.ItemsSource = "";
				}
				else
				{
					autoCompleteBox1.ItemsSource = autoCompleteList;
				}

				
				bmiDisp = mainWindow.profile.ReadBool("サブ", "BMI表示", false);
				
				Display();

				// 平均値展開
				bool f平均 = mainWindow.profile.ReadBool("入力", "平均", false);
				// The averages expanders of both time fields share one saved state.
				field1.expander.IsExpanded = f平均;
				field2.expander.IsExpanded = f平均;

				inport = mainWindow.profile.ReadInt("ウェイト日誌", "ユーザー", "0");
				if (inport <= 0 || inport > 5)
				{
					button16.Visibility = Visibility.Collapsed;
				}

				bool b2 = mainWindow.profile.ReadBool("入力", "コメント2", false);
				exp.IsExpanded = b2;
			}
            catch (Exception ex)
			{
				string err = ex.ToString();
				if (err.Length > 1024) err = err.Substring(0, 1024);
				MessageBox.Show(err, "初期設定", MessageBoxButton.OK, MessageBoxImage.Error);
			}

			if (f初期値表示 == 1) field1.timePicker.textBox11.Focus();

		}

		private void Display()
		{
			try
			{
				// Fetched again on every display, so after a day change rec points to the new
				// day's record.
				rec = mainWindow.BloodPresserLog.GetRecData(currentDate);

				DateDisplay(1, rec);
				hRadio0.IsChecked = (rec.Holiday == 0);
				hRadio1.IsChecked = (rec.Holiday == 1);
				hRadio2.IsChecked = (rec.Holiday == 2);

				field1.SetTime(rec.朝時間);
				field1.SetData(rec.朝血圧, rec.朝血圧1, rec.朝血圧2, rec.朝血圧3);
				field1.currentDate = currentDate;

				field2.SetTime(rec.夜時間);
				field2.SetData(rec.夜血圧, rec.夜血圧1, rec.夜血圧2, rec.夜血圧3);
				field2.currentDate = currentDate;

				if (nサブ入力 == 0)
				{
					comboBox31.Text = rec.体重;
					BMIDislay();
				}
				else
				{
					comboBox35.Text = rec.体重;
					// With one extra reading, comboBox36 shows aux2. With two, comboBox36 shows
					// aux1 and comboBox37 shows aux2, so aux2 always holds the last reading;
					// SaveCurrentData and Button6_Click use the same mapping.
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

				
                // A blank comment shows the caption text instead of a count; otherwise
                // Win32Class.sjisLen gives the count.
                if (rec.コメント == "")
                {
					commentLen.Text = "文字数";
				}
                else
                {
					int n = Win32Class.sjisLen(rec.コメント);
					commentLen.Text = String.Format("{0}文字", n);
                }

				// Padding with six dashes makes indexes 0 to 5 valid even for an empty or short
				// string. Position i is checked only when it holds digit i+1, so "1-3---" checks
				// boxes 1 and 3.
				string s = rec.チェック + "------";
				checkBox1.IsChecked = (s[0] == '1') ? true : false;
				checkBox2.IsChecked = (s[1] == '2') ? true : false;
				checkBox3.IsChecked = (s[2] == '3') ? true : false;
				checkBox4.IsChecked = (s[3] == '4') ? true : false;
				checkBox5.IsChecked = (s[4] == '5') ? true : false;
				checkBox6.IsChecked = (s[5] == '6') ? true : false;


				comment2.Text = rec.コメント2;
				setLineLen(comment2.Text);

				DateTime nextday = currentDate.AddDays(-1);

				button1.Content = @"◀ 前日 (" + nextday.Day.ToString() + "日)";
				// The previous-day button is turned off once the day before is more than ten years
				// before today, which matches the limit in button1_Click.
				if (nextday < mainWindow.today.AddYears(-10))
				{
					button1.IsEnabled = false;
				}
				else
				{
					button1.IsEnabled = true;
				}


				nextday = currentDate.AddDays(+1);
				button2.Content = "(" + nextday.Day.ToString() + "日)" + " 次日 ▶";
				// Days after today cannot be reached, so the next-day button is turned off when
				// tomorrow would be past today.
				if (nextday > mainWindow.today)
				{
					button2.IsEnabled = false;
				}
				else
				{
					button2.IsEnabled = true;
				}


			}
			catch (Exception ex)
			{
				string err = ex.ToString();
				if (err.Length > 1024) err = err.Substring(0, 1024);
				MessageBox.Show(err, "表示", MessageBoxButton.OK, MessageBoxImage.Error);
			}

		}
		/// <summary>
		/// Builds the date followed by the weekday name, coloured with rec1.WeekColor. The date
		/// text comes from currentDate and the weekday from rec.day. A value of 0 for s targets
		/// label00, used as the outgoing label during the slide; any other value targets label01.
		/// </summary>
		private void DateDisplay(int s, DailyClass rec1)
		{
			TextBlock tb1 = new TextBlock();
			DateTime dt1 = rec.day;

			var run = new Run(dt1.ToString("dddd")) { Foreground = rec1.WeekColor };
			tb1.Inlines.Add(currentDate.ToString("yyyy年MM月dd日   "));
			tb1.Inlines.Add(run);
			if (s == 0)
			{
				label00.Content = tb1;
			}
			else
			{
				label01.Content = tb1;
			}
		}

		/// <summary>
		/// Clears the BMI label first, so every early return leaves it blank. Text that does not
		/// parse becomes 0, which also clears the weight box. For 65 kg and 170 cm: 65 / (1.7 *
		/// 1.7) = 22.49, shown as "BMI=22.5". Results above 100 are not shown.
		/// </summary>
		private void BMIDislay()
		{
			bmi.Content = "";
			if (!bmiDisp) return;

			try
			{
				if (comboBox31.Text.Trim() == "") return;
				double d;
				double.TryParse(comboBox31.Text, out d);
				if (d < 0 || d > MainWindow.cs体重.Max) return;
				if (d == 0)
				{
					comboBox31.Text = "";
					bmi.Content = "";
					return;
				}


				if (d身長 >= 100 && d身長 <= 220)
				{
					double cm = d身長 / 100.0;
					double d2 = d / (cm * cm);
					if (d2 > 100) return;
					bmi.Content = String.Format("BMI={0:##0.0}", d2);
				}

			}
			catch (Exception ex)
			{
				string err = ex.ToString();
				if (err.Length > 1024) err = err.Substring(0, 1024);
				MessageBox.Show(err, "BMI 表示", MessageBoxButton.OK, MessageBoxImage.Error);
			}
		}

		private void button1_Click(object sender, RoutedEventArgs e)
		{
			// The day only changes after a successful save; a validation error keeps the user on
			// the current day.
			if (SaveCurrentData() == false) return;
			if (currentDate <= mainWindow.today.AddYears(-10))
			{
				MainWindow.ErrBeep();
				return;
			}

			// The old date goes into label00 and DoEvents lets it render. Then label01 slides from
			// 35 down to its place over 400 ms while the new day loads into it.
			DateDisplay(0, rec);

			MainWindow.DoEvents();
			DoubleAnimation moveTriggerAni = new DoubleAnimation()
			{
				From = 35,
				To = 0,
				Duration = TimeSpan.FromMilliseconds(400),
			};
			this.label01.BeginAnimation(Canvas.TopProperty, moveTriggerAni);
			currentDate = currentDate.AddDays(-1);
			Display();
			if (f初期値表示 == 1) field1.timePicker.textBox11.Focus();
		}

		private void button2_Click(object sender, RoutedEventArgs e)
		{
			if (SaveCurrentData() == false) return;
			if (currentDate >= mainWindow.today)
			{
				MainWindow.ErrBeep();
				return;
			}

			DateDisplay(0, rec);

			MainWindow.DoEvents();
			// The slide starts at -35, the opposite side to the previous-day slide, so the motion
			// shows the direction of travel.
			DoubleAnimation moveTriggerAni = new DoubleAnimation()
			{
				From = -35,
				To = 0,
				Duration = TimeSpan.FromMilliseconds(400),
			};
			this.label01.BeginAnimation(Canvas.TopProperty, moveTriggerAni);

			currentDate = currentDate.AddDays(+1);
			Display();
			if (f初期値表示 == 1)
            {
				field1.timePicker.textBox11.Focus();
			}
            else
            {
				field1.Focus();
			}
		}

		private void button3_Click(object sender, RoutedEventArgs e)
		{
			if (SaveCurrentData() == false) return;
			btn3 = 1;
			// Setting DialogResult closes the dialog; btn3 is set first so Window_Closing does not
			// ask to save again.
			DialogResult = true;
		}

		/// <summary>
		/// Copies the controls into rec field by field and stops at the first field that fails
		/// validation, returning false. Fields assigned before the failure stay set in rec, but
		/// SetRecData is not called. On success, the record is stored and the comment is added to
		/// the suggestion list.
		/// </summary>
		private bool SaveCurrentData()
		{
			try
			{

				// 入力データを　DailyClass　へコピー
				if (!field1.GetTime(out string t1)) return false;
				rec.朝時間 = t1;
				if (!field1.GetData(out string d1, out string d11, out string d12, out string d13)) return false;
				rec.朝血圧 = d1;
				rec.朝血圧1 = d11;
				rec.朝血圧2 = d12;
				rec.朝血圧3 = d13;

				if (!field2.GetTime(out string t3)) return false;
				rec.夜時間 = t3;
				if (!field2.GetData(out string d3, out string d14, out string d15, out string d16)) return false;
				rec.夜血圧 = d3;
				rec.夜血圧1 = d14;
				rec.夜血圧2 = d15;
				rec.夜血圧3 = d16;

				if (nサブ入力 == 0)
				{
					if (checkSet(comboBox31, out string weight))
					{
						rec.体重 = weight;
					}
					else
					{
						comboBox31.Focus();
						return false;

					}
				}
				else
				{
					if (checkSet(comboBox35, out string weight))
					{
						rec.体重 = weight;
					}
					else
					{
						comboBox35.Focus();
						return false;

					}
					if (n計測回数 == 1)
					{
						if (checkSet(comboBox36, out string weight1))
						{
							rec.aux2 = weight1;
						}
						else
						{
							comboBox36.Focus();
							return false;

						}
					}
					else if (n計測回数 == 2)
					{
						if (checkSet(comboBox36, out string weight1))
						{
							rec.aux1 = weight1;
						}
						else
						{
							comboBox36.Focus();
							return false;

						}
						if (checkSet(comboBox37, out string weight2))
						{
							rec.aux2 = weight2;
						}
						else
						{
							comboBox37.Focus();
							return false;

						}
					}

				}
				
				// Builds a six-character string with the digit for each checked box and '-' for
				// each unchecked one, and stores "" when none is checked, in the form Display
				// reads.
				string c = "";
				if (checkBox1.IsChecked == true)
				{
					c = c + "1";
				}
				else
				{
					c = c + "-";
				}
				if (checkBox2.IsChecked == true)
				{
					c = c + "2";
				}
				else
				{
					c = c + "-";
				}
				if (checkBox3.IsChecked == true)
				{
					c = c + "3";
				}
				else
				{
					c = c + "-";
				}
				if (checkBox4.IsChecked == true)
				{
					c = c + "4";
				}
				else
				{
					c = c + "-";
				}
				if (checkBox5.IsChecked == true)
				{
					c = c + "5";
				}
				else
				{
					c = c + "-";
				}
				if (checkBox6.IsChecked == true)
				{
					c = c + "6";
				}
				else
				{
					c = c + "-";
				}
				if (c == "------") c = "";
				rec.チェック = c;

				string s = autoCompleteBox1.Text;
				// Double quotes become single quotes; autoCompleteBox1_PreviewTextInput also
				// blocks typing them.
				s = s.Replace('"', '\'');
				rec.コメント = s;
				int n = 0;
				if (hRadio0.IsChecked == true) n = 0;
				if (hRadio1.IsChecked == true) n = 1;
				if (hRadio2.IsChecked == true) n = 2;
				rec.Holiday = n;
				rec.コメント2 = comment2.Text;
				rec.IsEmpty = false;

				// The record counts as empty only when all the listed fields are blank and the
				// holiday is 0; aux1, aux2 and the extra pressure readings are not part of this
				// test.
				if (rec.朝時間 == "" && rec.朝血圧 == "" && rec.夜時間 == "" && rec.夜血圧 == "" && rec.体重 == "" &&
					rec.チェック == "" && rec.コメント == "" && rec.Holiday == 0 && rec.コメント2 == "")
				{
					rec.IsEmpty = true;
				}

				mainWindow.BloodPresserLog.SetRecData(currentDate, rec);
                if (rec.コメント != "")
                {
					
                    int k = autoCompleteList.BinarySearch(rec.コメント);
                    if (k < 0)
                    {
						autoCompleteList.Insert(~k, rec.コメント);
					}
					// The ItemsSource is cleared and then reassigned so the box picks up the
					// inserted item, unless checkBox10 (auto input) has turned suggestions off.
					autoCompleteBox1.ItemsSource = "";
					if (checkBox10.IsChecked != true) autoCompleteBox1.ItemsSource = autoCompleteList;
				}
				
				BMIDislay();

				return true;
			}
            catch (Exception ex)
            {
				string err = ex.ToString();
				if (err.Length > 1024) err = err.Substring(0, 1024);
				MessageBox.Show(err, "保存", MessageBoxButton.OK, MessageBoxImage.Error);
            }

			return false;
		}

	    /// <summary>
	    /// Blank text passes with data "". Other text is parsed and range-checked against cs体重.Max,
	    /// then reformatted, so "65" becomes "65.0". Text that does not parse becomes 0 and is
	    /// stored as "0.0". On failure, a message naming the measurement is shown and data stays
	    /// "".
	    /// </summary>
	    private bool checkSet(ComboBox comboBox, out string data)
        {
			data = "";
			if (comboBox.Text.Trim() != "")
			{
				double d;
				double.TryParse(comboBox.Text, out d);
				if (d < 0 || d > MainWindow.cs体重.Max)
				{
					MessageBox.Show((string)aux.Content + " 数値エラー", "入力", MessageBoxButton.OK);
					return false;
				}

				data = string.Format("{0:##0.0}", d);
			}
			return true;

		}

		/// <summary>
		/// Opens the ten-key dialog for the weight box. It is seeded with the current text, or the
		/// value GetRecentWeight returns for currentDate when the box is empty. An empty result or
		/// 0 clears the weight, and an out-of-range result is refused. Cancelling leaves everything
		/// unchanged, but the BMI is still refreshed.
		/// </summary>
		private void Button_Click(object sender, RoutedEventArgs e)
		{
			try
            {
				double d;
				if (comboBox31.Text != "")
				{
					double.TryParse(comboBox31.Text, out d);
				}
				else
				{
					double.TryParse(mainWindow.BloodPresserLog.GetRecentWeight(currentDate), out d);
				}

				Window10キー体重 window0 = new Window10キー体重
				{
					Owner = mainWindow,
					Title = mainWindow.profile.ReadString("サブ", "名前", "その他")
				};

				window0.SetDefault(d.ToString("##0.0"));
				window0.fカーソル自動移動 = mainWindow.profile.ReadInt("サブ", "カーソル自動移動", "0");

				if (window0.ShowDialog() == true)
				{
					if (window0.dat == "")
					{
						rec.体重 = "";
						comboBox31.Text = "";
						return;
					}

					double.TryParse(window0.dat, out d);
					if (d < 0 || d > MainWindow.cs体重.Max)
					{
						MessageBox.Show((string)aux.Content + "入力エラー", "入力", MessageBoxButton.OK);
						return;
					}
					if (d == 0)
					{
						rec.体重 = "";
						comboBox31.Text = "";
						return;
					}
					string s = String.Format("{0:##0.0}", d);
					rec.体重 = s;
					comboBox31.Text = rec.体重;
				}
				BMIDislay();
			}
            catch(Exception ex)
            {
				string err = ex.ToString();
				if (err.Length > 1024) err = err.Substring(0, 1024);
				MessageBox.Show(err, (string)aux.Content, MessageBoxButton.OK, MessageBoxImage.Error);
			}
		}

		/// <summary>
		/// Only when f初期値表示 is 0 does an empty box get a recent weight. The "#00.0" format pads to
		/// two digits, so 5 becomes "05.0", and an unparsable recent value gives "00.0".
		/// </summary>
		private void comboBox31_GotFocus(object sender, RoutedEventArgs e)
		{
			if (f初期値表示 != 0) return;

			ComboBox cb = (ComboBox)sender;
			if (cb.Text == "")
			{
				double d;
				double.TryParse(mainWindow.BloodPresserLog.GetRecentWeight(currentDate), out d);

				cb.Text = d.ToString("#00.0");
				cb.Focus();
			}

		}

		private void Button_Click_1(object sender, RoutedEventArgs e)
		{
	
			Tab1_6 window = new Tab1_6
			{
				Owner = mainWindow
			};
			// The dialog gets the same list object rather than a copy, and its chosen comment
			// replaces the comment text.
			window.list = autoCompleteList;
            
			if (window.ShowDialog() == true)
			{
				autoCompleteBox1.Text = window.comment;
				autoCompleteBox1.Focus();
			}
			

		}

		private void field1_ExpanderChanged(object sender, RoutedPropertyChangedEventArgs<int> e)
		{
			// Mirrors the state to the other field and saves it before scrollControl, because
			// scrollControl reads the saved flag to choose the needed height.
			bool b = field1.expander.IsExpanded;
			field2.expander.IsExpanded = b;
			mainWindow.profile.WriteBool("入力", "平均", b);
			scrollControl();
		}

		private void field2_ExpanderChanged(object sender, RoutedPropertyChangedEventArgs<int> e)
		{
			bool b = field2.expander.IsExpanded;
			field1.expander.IsExpanded = b;
			mainWindow.profile.WriteBool("入力", "平均", b);
			scrollControl();
		}
		/// <summary>
		/// 自動入力チェックボックスがクリックされた
		/// </summary>
		private void CheckBox_Click(object sender, RoutedEventArgs e)
		{
			MainWindow.SwitchBeep(checkBox10.IsChecked);

			// Saves the auto-input choice and turns suggestions off when it is checked, or
			// restores the list when it is unchecked, as Window_Loaded does on startup.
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

	
		private void button15_Click(object sender, RoutedEventArgs e)
		{
			string s = "すべての入力を消去します。";
			if (MessageBox.Show(s, "消去", MessageBoxButton.OKCancel, MessageBoxImage.Question) != MessageBoxResult.OK) return;

			// After the user confirms, the record's fields are cleared and the form redrawn;
			// nothing is stored until a later save.
			rec.FieldClear();

			Display();

		}

		private void button16_Click(object sender, RoutedEventArgs e)
        {
			try
			{
				string d日付 = rec.Date;
				string path = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + "\\体重データ\\user" + inport.ToString();
				double dw = 0.0;

				TextFieldParser parser;
				try
				{
					parser = new TextFieldParser(path + "\\WeightLog.csv", Encoding.GetEncoding("Shift_JIS"));

				}
				//例外処理：指定したCSVファイルが見つからない
				catch (FileNotFoundException)
				{
					MessageBox.Show("[WeightLog.csv]ファイルが見つかりません", "ウエイト日誌インポート", MessageBoxButton.OK, MessageBoxImage.Error);
					return;
				}
				//その他の例外処理
				catch (Exception ex)
				{
					string err = ex.ToString();
					if (err.Length > 1024) err = err.Substring(0, 1024);
					MessageBox.Show("CSVファイルの読み込みに失敗しました。\n" + err, "ウエイト日誌インポート", MessageBoxButton.OK, MessageBoxImage.Error);
					return;
				}

				int f0 = 0;
				string[] cvsData = null;

				using (parser)
				{
					parser.TextFieldType = FieldType.Delimited;
					parser.SetDelimiters(",");

					while (!parser.EndOfData)
					{
						cvsData = parser.ReadFields();
						// Reading stops at the first row with fewer than five fields, so later
						// rows are never searched.
						if (cvsData.Length < 5) break;

						if (cvsData[0] != "")
						{
							if (cvsData[0] == d日付)
							{
								f0 = 1;
								break;
							}
						}
					}
				}

				if (f0 == 0)
				{
					MessageBox.Show(d日付 + "のデータが存在しません。", "ウエイト日誌インポート", MessageBoxButton.OK, MessageBoxImage.Warning);
					return;
				}

				int i = 0;
				double d = 0.0;
				double s;
				// Averages the nonzero values in fields 1 to 4; fields that do not parse count as
				// 0 and are skipped. For "", "60.2", "60.4", "0", "" the result is (60.2 + 60.4) /
				// 2 = 60.3.
				for (int k = 1; k < 5; k++)
				{
					double.TryParse(cvsData[k], out s);
					if (s != 0)
					{
						d = d + s;
						i++;
					}
				}

				if (i == 0)
				{
					MessageBox.Show(d日付 + "はデータが登録されていません。", "ウエイト日誌インポート", MessageBoxButton.OK, MessageBoxImage.Warning);
					return;
				}
				dw = d / i;
				comboBox31.Text = dw.ToString("#00.0"); ;
			}
			//例外処理：その他の例外処理
			catch (Exception ex)
			{
				string err = ex.ToString();
				if (err.Length > 1024) err = err.Substring(0, 1024);
				MessageBox.Show(err, "ウエイト日誌インポート", MessageBoxButton.OK, MessageBoxImage.Error);
			}

			return;
		}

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

		private void autoCompleteBox1_PreviewTextInput(object sender, TextCompositionEventArgs e)
		{
			if (e.Text == "\"")
			{
				Console.Beep(1080, 100);
				e.Handled = true;
			}
		}
		private void hRadio_Click(object sender, RoutedEventArgs e)
		{
			MainWindow.SwitchBeep(true);
			// Fetches the day's record again and updates only its holiday value, then redraws the
			// date label from it.
			rec = mainWindow.BloodPresserLog.GetRecData(currentDate);
			int n = 0;
			if (hRadio0.IsChecked == true) n = 0;
			if (hRadio1.IsChecked == true) n = 1;
			if (hRadio2.IsChecked == true) n = 2;
			rec.Holiday = n;
			DateDisplay(1, rec);
		}
		private void checkBox1_Click(object sender, RoutedEventArgs e)
		{
			MainWindow.SwitchBeep( ((CheckBox)sender).IsChecked);
		}

		
		private void Button5_Click(object sender, RoutedEventArgs e)
		{
			string s = rec.体重;
			tenkey(comboBox35, ref s);
			rec.体重 = s;

		}

		private void Button6_Click(object sender, RoutedEventArgs e)
		{
            // With one extra reading, comboBox36 maps to aux2; with two, it maps to aux1. This is
            // the same mapping Display and SaveCurrentData use.
            if (n計測回数 == 1)
            {
				string s = rec.aux2;
				tenkey(comboBox36, ref s);
				rec.aux2 = s;

            }
            else if (n計測回数 == 2)
            {
				string s1 = rec.aux1;
				tenkey(comboBox36, ref s1);
				rec.aux1 = s1;
			}
		}

		private void Button7_Click(object sender, RoutedEventArgs e)
		{
			string s = rec.aux2;
			tenkey(comboBox37, ref s);
			rec.aux2 = s;

		}

		/// <summary>
		/// Opens the ten-key dialog seeded from the box's text and writes the result both to the
		/// box and through data. An empty result or 0 clears both. Cancel or an out-of-range value
		/// leaves data as it was.
		/// </summary>
		private void tenkey(ComboBox comboBox, ref string data)
        {
			try
			{
				double d;
				double.TryParse(comboBox.Text, out d);

				Window10キー体重 window0 = new Window10キー体重
				{
					Owner = mainWindow,
					Title = mainWindow.profile.ReadString("サブ", "名前", "その他")
				};


				window0.SetDefault(d.ToString("##0.0"));
				window0.fカーソル自動移動 = mainWindow.profile.ReadInt("サブ", "カーソル自動移動", "0");

				if (window0.ShowDialog() == true)
				{
					if (window0.dat == "")
					{

						data = "";
						comboBox.Text = "";
						return;
					}

					double.TryParse(window0.dat, out d);
					if (d < 0 || d > MainWindow.cs体重.Max)
					{
						MessageBox.Show((string)aux.Content + " 入力エラー", "入力", MessageBoxButton.OK);
						return;
					}
					if (d == 0)
					{

						data = "";
						comboBox.Text = "";
						return;
					}

					data = string.Format("{0:##0.0}", d);
					comboBox.Text = data;
				}
			}
			catch(Exception ex)
            {
				string err = ex.ToString();
				if (err.Length > 1024) err = err.Substring(0, 1024);
				MessageBox.Show(err, (string)aux.Content, MessageBoxButton.OK, MessageBoxImage.Error);

			}
			
		}

		private void OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
			if (e.Key == Key.Return)
            {
				// Sends a new Tab key-down through the input manager so focus moves to the next
				// control. The Enter event itself is not marked handled.
				var key = new KeyEventArgs(e.KeyboardDevice, e.InputSource, e.Timestamp, Key.Tab)
				{
					RoutedEvent = Keyboard.KeyDownEvent,
				};
				InputManager.Current.ProcessInput(key); // InputEventArgsを継承しているKeyEventArgsのため実行可能
			}
		}

		private void autoCompleteBox1_PreviewKeyDown(object sender, KeyEventArgs e)
        {

			if (e.Key == Key.Return)
			{
				// In the comment box, Enter moves focus to the next-day button and is consumed, so
				// no line break or Tab is produced.
				button2.Focus();
				e.Handled = true;
				return;
			}

		}

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
			// The window position is stored on every close attempt, before the save question and
			// even when the close is cancelled.
			string s = Win32Class.SaveWindowPlacement1(this);
			mainWindow.profile.WriteString("入力", "ウィンドウ位置1", s);
			mainWindow.positionFile.Save("");

			if (btn3 == 1) return;

			MessageBoxResult q = MessageBox.Show("データを保存しますか ?　\n　[はい]　 保存して終了 \n　[いいえ] 保存せず終了", "[X]", MessageBoxButton.YesNo, MessageBoxImage.Error);
			if (q == MessageBoxResult.Yes)
			{
				// Yes closes only when the save succeeds; otherwise the close is cancelled and the
				// window stays on the invalid field.
				if (SaveCurrentData())
				{
					DialogResult = true;
				}
                else
                {
					e.Cancel = true;
				}
			}
			else if (q != MessageBoxResult.No)
			{
				// Any answer other than Yes or No keeps the window open.
				e.Cancel = true;   // MessageBoxResult.Cancel
			}
		}

		private void exp_Expanded(object sender, RoutedEventArgs e)
		{
			// The flag is written before scrollControl, which reads it back to pick the height.
			mainWindow.profile.WriteBool("入力", "コメント2", true);
			scrollControl();
		}

		private void exp_Collapsed(object sender, RoutedEventArgs e)
		{
			mainWindow.profile.WriteBool("入力", "コメント2", false);
			scrollControl();
		}
        private void Button_Click_2(object sender, RoutedEventArgs e)
        {
			string t = comment2.Text;
			setLineLen(t);
		}

		private void setLineLen(string tx1) {
			// Removes line feeds and splits on carriage returns, so "ab\r\ncd" gives "ab" and
			// "cd". Each of the first 15 lines gets a numbered count, and any further lines are
			// not shown.
			string[] aryLine = tx1.Replace("\n", "").Split('\r');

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

			// Empty text leaves all 15 labels blank; the split of "" would otherwise still give
			// one line.
			if (tx1.Length == 0) return;
			int result = 0;

			if (aryLine.Length == 0) return;
			result = Win32Class.sjisLen(aryLine[0]);
			ChLen1.Text = String.Format("1: {0}", result);

			if (aryLine.Length <= 1) return;
			result = Win32Class.sjisLen(aryLine[1]);
			ChLen2.Text = String.Format("2: {0}", result);

			if (aryLine.Length <= 2) return;
			result = Win32Class.sjisLen(aryLine[2]);
			ChLen3.Text = String.Format("3: {0}", result);

			if (aryLine.Length <= 3) return;
			result = Win32Class.sjisLen(aryLine[3]);
			ChLen4.Text = String.Format("4: {0}", result);

			if (aryLine.Length <= 4) return;
			result = Win32Class.sjisLen(aryLine[4]);
			ChLen5.Text = String.Format("5: {0}", result);

			if (aryLine.Length <= 5) return;
			result = Win32Class.sjisLen(aryLine[5]);
			ChLen6.Text = String.Format("6: {0}", result);

			if (aryLine.Length <= 6) return;
			result = Win32Class.sjisLen(aryLine[6]);
			ChLen7.Text = String.Format("7: {0}", result);

			if (aryLine.Length <= 7) return;
			result = Win32Class.sjisLen(aryLine[7]);
			ChLen8.Text = String.Format("8: {0}", result);

			if (aryLine.Length <= 8) return;
			result = Win32Class.sjisLen(aryLine[8]);
			ChLen9.Text = String.Format("9: {0}", result);

			if (aryLine.Length <= 9) return;
			result = Win32Class.sjisLen(aryLine[9]);
			ChLen10.Text = String.Format("10: {0}", result);

			if (aryLine.Length <= 10) return;
			result = Win32Class.sjisLen(aryLine[10]);
			ChLen11.Text = String.Format("11: {0}", result);

			if (aryLine.Length <= 11) return;
			result = Win32Class.sjisLen(aryLine[11]);
			ChLen12.Text = String.Format("12: {0}", result);

			if (aryLine.Length <= 12) return;
			result = Win32Class.sjisLen(aryLine[12]);
			ChLen13.Text = String.Format("13: {0}", result);

			if (aryLine.Length <= 13) return;
			result = Win32Class.sjisLen(aryLine[13]);
			ChLen14.Text = String.Format("14: {0}", result);

			if (aryLine.Length <= 14) return;
			result = Win32Class.sjisLen(aryLine[14]);
			ChLen15.Text = String.Format("15: {0}", result);
		}

        private void autoCompleteBox1_LostFocus(object sender, RoutedEventArgs e)
        {
			string s = autoCompleteBox1.Text;
			if (s == "") {
				commentLen.Text = "文字数";
				return;
			}
			int n = Win32Class.sjisLen(s);
			commentLen.Text = String.Format("{0}文字", n);
		}

        private void comment2_LostFocus(object sender, RoutedEventArgs e)
        {
			string t = comment2.Text;
			setLineLen(t);
		}

        private void button5_Click_1(object sender, RoutedEventArgs e)
        {
			string s = autoCompleteBox1.Text;
			if (s == "")
			{
				commentLen.Text = "文字数";
				return;
			}
			int n = Win32Class.sjisLen(s);
			commentLen.Text = String.Format("{0}文字", n);
		}

        private void Window_SourceInitialized(object sender, EventArgs e)
		{
			scrollControl();
		}

		/// <summary>
		/// Finds the working-area height of the screen that contains the main window's centre, or
		/// of the primary area when there is one screen. It then compares that height with the
		/// height the form needs for the current expander flags. When the screen is shorter, the
		/// scroll viewer is limited to the area minus caption height plus 10, and the window moves
		/// to that screen's top; otherwise the viewer sizes itself.
		/// </summary>
		private void scrollControl()
        {
			double ff = SystemParameters.WorkArea.Height;
			double top = 0;
			if (System.Windows.Forms.Screen.AllScreens.Length > 1)
			{
				var p = new System.Drawing.Point();
				p.X = (int)(mainWindow.Left + mainWindow.Width / 2);
				p.Y = (int)(mainWindow.Top + mainWindow.Height / 2);

				foreach (var s in System.Windows.Forms.Screen.AllScreens)
				{
					if (s.Bounds.Contains(p))
					{
						ff = s.WorkingArea.Height;
						top = s.Bounds.Y;
					}
				}
			}
			Console.WriteLine("高さ:{0}", ff);
			bool b1 = mainWindow.profile.ReadBool("入力", "平均", false);
			bool b2 = mainWindow.profile.ReadBool("入力", "コメント2", false);

			// Needed height for each combination of averages and comment2 expanders; for example
			// averages open and comment2 closed needs 725.
			double d = 1000.0;  // 高さ
			if (!b1 && !b2)
			{
				d = 557.0;
			}
			else if (b1 && !b2)
			{
				d = 725.0;
			}
			else if (!b1 && b2)
			{
				d = 737.0;
			}
			else if (b1 && b2)
			{
				d = 905.0;
			}

			if (ff < d)
			{
				WindowChrome window = new WindowChrome();
				double cHigh = window.CaptionHeight + 10;

				scrollViewer.Height = ff - cHigh;
				Top = top;
			}
			else
			{
				scrollViewer.Height = Double.NaN;
			}
		}
    }

}
