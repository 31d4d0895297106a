/*
 * A user control for entering a time and up to four readings of three integers (hi/low/pls), each
 * reading held in a triple of editable combo boxes. The first triple (comboBox11-13) is the
 * reading that GetData returns first. While the expander is open, that triple is disabled and
 * Average fills it with the per-field integer average of the other three triples. SetData loads
 * strings that DailyClass.Separate splits, and GetData validates each non-blank triple and formats
 * it back. mainWindow and currentDate must be set before SetData or any button or focus handler
 * runs, because those read the profile and BloodPresserLog through them.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Heart2
{
	/// <summary>
	/// Tab1_5.xaml の相互作用ロジック
	/// </summary>
	public partial class Tab1_5 : UserControl
	{
		/// <summary>
		/// Assigned from outside; dereferenced for the profile, BloodPresserLog and dialog Owner,
		/// so a null value makes SetData and the button and prefill handlers throw.
		/// </summary>
		public MainWindow mainWindow;

		/// <summary>
		/// Passed to BloodPresserLog.GetRecentData to choose the reading used to prefill an empty
		/// triple.
		/// </summary>
		public DateTime currentDate;

		//--------------------------------------------------------------
		public static readonly RoutedEvent ExpanderChangedEvent = EventManager.RegisterRoutedEvent(
			"ExpanderChanged", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<int>), typeof(Tab1_5));

		/// <summary>
		/// Raised from the expander handlers: NewValue is 1 when collapsed and 0 when expanded,
		/// bubbling from this control.
		/// </summary>
		public event RoutedPropertyChangedEventHandler<int> ExpanderChanged
		{
			add { AddHandler(ExpanderChangedEvent, value); }
			remove { RemoveHandler(ExpanderChangedEvent, value); }
		}
		//--------------------------------------------------------------
		private int flg = 0;
		//--------------------------------------------------------------
		public static readonly DependencyProperty HeaderProperty = DependencyProperty.Register(
			"Header", typeof(string), typeof(Tab1_5),
			new FrameworkPropertyMetadata(DEFAULT, new PropertyChangedCallback(OnHeaderChanged)));

		private static void OnHeaderChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
		{
			// Copies the new header text straight onto the inner groupBox, so the dependency
			// property is the only way the caption is set.
			if (obj is Tab1_5 thisVar)
			{
				string str = (string)e.NewValue;
				thisVar.groupBox.Header = str;
			}

		}
		public string Header
		{
			get { return (string)GetValue(HeaderProperty); }
			set { SetValue(HeaderProperty, value); }
		}
		//--------------------------------------------------------------
		public static readonly DependencyProperty BgColorProperty = DependencyProperty.Register(
			"BgColor", typeof(Brush), typeof(Tab1_5),
			new FrameworkPropertyMetadata(DEFAULT1, new PropertyChangedCallback(OnBgColorChanged)));

		private static void OnBgColorChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
		{
			// One brush is shared by groupBox and grid2 so both areas change together.
			if (obj is Tab1_5 thisVar)
			{
				Brush brush = (Brush)e.NewValue;
				thisVar.groupBox.Background = brush;
				thisVar.grid2.Background = brush;
			}

		}
		public Brush BgColor
		{
			get { return (Brush)GetValue(BgColorProperty); }
			set { SetValue(BgColorProperty, value); }
		}

		//--------------------------------------------------------------
		private const string DEFAULT = "";
		/// <summary>
		/// A const of reference type can only be null, so the default leaves both backgrounds
		/// untouched until BgColor is set.
		/// </summary>
		private const Brush DEFAULT1 = null;
		//--------------------------------------------------------------
		private int iniFlag = 0;
		/// <summary>
		/// Nonzero turns off the prefill from the recent log in comboBox_GotFocus and GetFocus;
		/// SetData also copies it to timePicker.
		/// </summary>
		public int f初期値表示 = 0;
		/// <summary>
		/// Loaded from the profile in SetData; 0 means the mouse cursor is moved back near its old
		/// position after the input dialogs close.
		/// </summary>
		private int fカーソル自動移動;


		//--------------------------------------------------------------
		public Tab1_5()
		{
			InitializeComponent();

			List<string> values = new List<string>();
			// Builds one string per integer in the inclusive Min..Max range, and a single list
			// instance is shared as ItemsSource by the four hi boxes; the low and pls lists below
			// work the same way.
			for(int i = MainWindow.cs最高血圧.Min; i <= MainWindow.cs最高血圧.Max; i++)
			{
				values.Add(string.Format("{0}", i));
			}
			comboBox11.ItemsSource = values;
			comboBox21.ItemsSource = values;
			comboBox31.ItemsSource = values;
			comboBox41.ItemsSource = values;

			List<string> values1 = new List<string>();
			for(int i = MainWindow.cs最低血圧.Min; i <= MainWindow.cs最低血圧.Max; i++)
			{
				values1.Add(string.Format("{0}", i));
			}
			comboBox12.ItemsSource = values1;
			comboBox22.ItemsSource = values1;
			comboBox32.ItemsSource = values1;
			comboBox42.ItemsSource = values1;

			List<string> values2 = new List<string>();
			for(int i = MainWindow.cs心拍数.Min; i <= MainWindow.cs心拍数.Max; i++)
			{
				values2.Add(string.Format("{0}", i));
			}
			comboBox13.ItemsSource = values2;
			comboBox23.ItemsSource = values2;
			comboBox33.ItemsSource = values2;
			comboBox43.ItemsSource = values2;

			// Every combo box gets the Enter-to-Tab handler, so Enter moves focus through the
			// twelve fields.
			comboBox11.KeyDown += new KeyEventHandler(OnPreviewKeyDown);
			comboBox12.KeyDown += new KeyEventHandler(OnPreviewKeyDown);
			comboBox13.KeyDown += new KeyEventHandler(OnPreviewKeyDown);

			comboBox21.KeyDown += new KeyEventHandler(OnPreviewKeyDown);
			comboBox22.KeyDown += new KeyEventHandler(OnPreviewKeyDown);
			comboBox23.KeyDown += new KeyEventHandler(OnPreviewKeyDown);

			comboBox31.KeyDown += new KeyEventHandler(OnPreviewKeyDown);
			comboBox32.KeyDown += new KeyEventHandler(OnPreviewKeyDown);
			comboBox33.KeyDown += new KeyEventHandler(OnPreviewKeyDown);

			comboBox41.KeyDown += new KeyEventHandler(OnPreviewKeyDown);
			comboBox42.KeyDown += new KeyEventHandler(OnPreviewKeyDown);
			comboBox43.KeyDown += new KeyEventHandler(OnPreviewKeyDown);

			// From here on comboBox_SelectionChanged may recompute averages; SetData lowers the
			// flag while it fills the boxes.
			iniFlag = 1;
		}

		/// <summary>
		/// Hooked to KeyDown despite its name; on Enter it pushes a synthetic Tab KeyDown through
		/// InputManager so WPF's focus navigation moves to the next control. The original Enter
		/// event is not marked handled.
		/// </summary>
		private void OnPreviewKeyDown(object sender, KeyEventArgs e)
		{
			if(e.Key == Key.Enter)
			{
				KeyEventArgs k = new KeyEventArgs(e.KeyboardDevice, e.InputSource, e.Timestamp, Key.Tab);
				k.RoutedEvent = Keyboard.KeyDownEvent;
				InputManager.Current.ProcessInput(k);
			}
		}

		//--------------------------------------------------------------
		public void SetData(string data, string data1, string data2, string data3)
		{
			// Reread on every SetData call, so a profile change takes effect the next time data is
			// loaded.
			fカーソル自動移動 = mainWindow.profile.ReadInt("サブ", "カーソル自動移動", "0");

			timePicker.f初期値表示 = f初期値表示;

			// Setting Text can change a box's selection; with iniFlag at 0, the SelectionChanged
			// handler does not queue Average calls that would overwrite the first triple with the
			// others' average.
			iniFlag = 0;
			SetComboBox(data, comboBox11, comboBox12, comboBox13);
			SetComboBox(data1, comboBox21, comboBox22, comboBox23);
			SetComboBox(data2, comboBox31, comboBox32, comboBox33);
			SetComboBox(data3, comboBox41, comboBox42, comboBox43);

			label1.Content = "";

			// The label is recomputed only from the first reading, and stays blank when that
			// reading is empty or cannot be separated.
			if(data != "" && DailyClass.Separate(data, out int hi, out int low, out int pls))
			{
				AVG_Disp(hi, low);
			}

			iniFlag = 1;
		}

		private static void SetComboBox(string data, ComboBox cbx1, ComboBox cbx2, ComboBox cbx3)
		{
			// Clearing first means empty or unparseable data leaves the triple blank rather than
			// showing older values.
			cbx1.Text = "";
			cbx2.Text = "";
			cbx3.Text = "";

			if(data == "")
			{
				return;
			}

			if(!DailyClass.Separate(data, out int hi, out int low, out int pls))
			{
				return;
			}

			cbx1.Text = hi.ToString();
			cbx2.Text = low.ToString();
			cbx3.Text = pls.ToString();
		}

		/// <summary>
		/// Returns true with all four outputs empty when the first triple is blank, even if later
		/// triples hold text. On false, outputs already formatted keep their values and focus sits
		/// on the offending box.
		/// </summary>
		public bool GetData(out string data, out string data1, out string data2, out string data3)
		{
			data = "";
			data1 = "";
			data2 = "";
			data3 = "";

			if(comboBox11.Text == "" && comboBox12.Text == "" && comboBox13.Text == "")
			{
				return true;
			}

			if(!GetDataP(comboBox11, comboBox12, comboBox13, out int hi, out int low, out int pls))
			{
				return false;
			}
			// Each field is right-aligned to width 3, e.g. 120, 80, 65 gives "120/ 80/ 65".
			data = string.Format("{0,3}/{1,3}/{2,3}", hi, low, pls);

			if(comboBox21.Text != "" || comboBox22.Text != "" || comboBox23.Text != "")
			{
				if(!GetDataP(comboBox21, comboBox22, comboBox23, out hi, out low, out pls))
				{
					return false;
				}
				data1 = string.Format("{0,3}/{1,3}/{2,3}", hi, low, pls);
			}

			if(comboBox31.Text != "" || comboBox32.Text != "" || comboBox33.Text != "")
			{
				if(!GetDataP(comboBox31, comboBox32, comboBox33, out hi, out low, out pls))
				{
					return false;
				}
				data2 = string.Format("{0,3}/{1,3}/{2,3}", hi, low, pls);
			}
			if(comboBox41.Text != "" || comboBox42.Text != "" || comboBox43.Text != "")
			{
				if(!GetDataP(comboBox41, comboBox42, comboBox43, out hi, out low, out pls))
				{
					return false;
				}
				data3 = string.Format("{0,3}/{1,3}/{2,3}", hi, low, pls);
			}

			//
			// １番目が欠損しているときは次のデータを１番目に持ってくる
			//
			if(data1 == "" && data2 == "" && data3 == "")
			{
				// すべてが空白
			}
			else if(data1 == "")
			{
				// Moves later readings forward so no gap is left, e.g. ("", "", X) becomes (X, "",
				// "") and ("", Y, X) becomes (Y, X, "").
				if(data2 == "")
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
			else if(data2 == "")
			{
				data2 = data3;
				data3 = "";
			}

			return true;
		}

		/// <summary>
		/// Checks hi, then low, then pls, each for parse and for its MainWindow range, and finally
		/// hi &gt;= low; the first failure beeps and focuses that box. hi equal to low passes, and
		/// on hi &lt; low the low box gets focus.
		/// </summary>
		private bool GetDataP(ComboBox cbx1, ComboBox cbx2, ComboBox cbx3, out int hi, out int low, out int pls)
		{
			hi = 0;
			low = 0;
			pls = 0;
			if(!int.TryParse(cbx1.Text, out hi))
			{
				MainWindow.ErrBeep();
				cbx1.Focus();
				return false;
			}
			if(hi < MainWindow.cs最高血圧.Min || hi > MainWindow.cs最高血圧.Max)
			{
				MainWindow.ErrBeep();
				cbx1.Focus();
				return false;
			}
			if(!int.TryParse(cbx2.Text, out low))
			{
				MainWindow.ErrBeep();
				cbx2.Focus();
				return false;
			}
			if(low < MainWindow.cs最低血圧.Min || low > MainWindow.cs最低血圧.Max)
			{
				MainWindow.ErrBeep();
				cbx2.Focus();
				return false;
			}
			if(!int.TryParse(cbx3.Text, out pls))
			{
				MainWindow.ErrBeep();
				cbx3.Focus();
				return false;
			}
			if(pls < MainWindow.cs心拍数.Min || pls > MainWindow.cs心拍数.Max)
			{
				MainWindow.ErrBeep();
				cbx3.Focus();
				return false;
			}
			if(hi < low)
			{
				MainWindow.ErrBeep();
				cbx2.Focus();
				return false;
			}
			return true;
		}

		//--------------------------------------------------------------
		public void SetTime(string time)
		{
			timePicker.SetTime(time);
		}

		public bool GetTime(out String time)
		{
			// Unlike Button_Click, a failed time read here beeps before returning false.
			bool f = timePicker.GetTime(out time);
			if(!f)
			{
				MainWindow.ErrBeep();
			}
			return f;
		}

		//---------------------------------------------
		private void Button_Click(object sender, RoutedEventArgs e)
		{
			// An unreadable time gives the dialog an empty default instead of aborting.
			if(!timePicker.GetTime(out string strTime))
			{
				strTime = "";
			}
			// The position is taken before the modal dialog, so the cursor can be put back
			// relative to where the button was clicked.
			Point pos = Win32Class.GetMousePosition();

			Window10キー時刻 window10Key = new Window10キー時刻
			{
				Owner = mainWindow
			};
			window10Key.SetDefault(strTime);
			window10Key.fカーソル自動移動 = fカーソル自動移動;

			if(window10Key.ShowDialog() == true)
			{
				timePicker.SetTime(window10Key.strTime);

				if(expander.IsExpanded)
				{
					if(fカーソル自動移動 == 0)
					{
						// The horizontal offset is 120 when expanded and 125 when collapsed; both
						// move the cursor 90 pixels down.
						Win32Class.SetPosition((int)pos.X + 120, (int)(pos.Y + 90));
					}
				}
				else
				{
					if(fカーソル自動移動 == 0)
					{
						Win32Class.SetPosition((int)pos.X + 125, (int)(pos.Y + 90));
					}
				}
			}
		}

		//--------------------------------------------------------------
		private void Button_Click_1(object sender, RoutedEventArgs e)
		{
			string strBP;
			// An empty triple starts the dialog from the recent log; otherwise the current text is
			// passed even if partial, e.g. "120//".
			if(comboBox11.Text == "" && comboBox12.Text == "" && comboBox13.Text == "")
			{
				strBP = mainWindow.BloodPresserLog.GetRecentData(currentDate);
			}
			else
			{
				strBP = string.Format("{0}/{1}/{2}", comboBox11.Text, comboBox12.Text, comboBox13.Text);
			}

			Window10キー血圧 window10Key = new Window10キー血圧
			{
				Owner = mainWindow
			};
			window10Key.SetDefault(strBP);
			window10Key.fカーソル自動移動 = fカーソル自動移動;

			if(window10Key.ShowDialog() == true)
			{
				strBP = window10Key.strBP;

				if(!DailyClass.Separate(strBP, out int hi, out int low, out int pls))
				{
					hi = 0;
					low = 0;
					pls = 0;
				}

				// A dialog result that cannot be separated is treated like all zeros and clears
				// the triple.
				if(hi == 0 && low == 0 && pls == 0)
				{
					comboBox11.Text = "";
					comboBox12.Text = "";
					comboBox13.Text = "";
				}
				else
				{
					comboBox11.Text = hi.ToString();
					comboBox12.Text = low.ToString();
					comboBox13.Text = pls.ToString();
				}
			}
			// Runs even when the dialog is cancelled, so the label always reflects the current
			// first triple.
			AGV_Disp1();
		}

		//--------------------------------------------------------------
		private void comboBox_GotFocus(object sender, RoutedEventArgs e)
		{
			if(f初期値表示 != 0)
			{
				return;
			}

			// Prefills only a completely empty triple and only when the log returns a non-empty
			// string.
			if(comboBox11.Text == "" && comboBox12.Text == "" && comboBox13.Text == "")
			{
				String str = mainWindow.BloodPresserLog.GetRecentData(currentDate);
				if(str != "")
				{
					if(!DailyClass.Separate(str, out int hi, out int low, out int pls))
					{
						return;
					}
					comboBox11.Text = hi.ToString();
					comboBox12.Text = low.ToString();
					comboBox13.Text = pls.ToString();

					ComboBox comboBox = (ComboBox)sender;
					// PART_EditableTextBox is the text part of an editable ComboBox template;
					// selecting all lets typing replace the prefilled value.
					TextBox tb = comboBox.Template.FindName("PART_EditableTextBox", comboBox) as TextBox;
					if(tb != null)
					{
						tb.SelectAll();
						comboBox.Focus();
						e.Handled = true;
					}
				}
			}
			AGV_Disp1();
		}
		//--------------------------------------------------------------
		private void expander_Collapsed(object sender, RoutedEventArgs e)
		{
			// On collapse the first triple becomes editable again and the button for the dialog
			// reappears; ExpanderChanged carries 1.
			comboBox11.IsEnabled = true;
			comboBox12.IsEnabled = true;
			comboBox13.IsEnabled = true;
			button1.Visibility = Visibility.Visible;

			RoutedPropertyChangedEventArgs<int> eventArg = new RoutedPropertyChangedEventArgs<int>(0, 1, ExpanderChangedEvent);
			RaiseEvent(eventArg);

			AGV_Disp1();
		}

		private void expander_Expanded(object sender, RoutedEventArgs e)
		{
			// On expand the first triple is disabled, since Average writes it from the other
			// triples; ExpanderChanged carries 0.
			comboBox11.IsEnabled = false;
			comboBox12.IsEnabled = false;
			comboBox13.IsEnabled = false;
			button1.Visibility = Visibility.Hidden;

			RoutedPropertyChangedEventArgs<int> eventArg = new RoutedPropertyChangedEventArgs<int>(0, 0, ExpanderChangedEvent);
			RaiseEvent(eventArg);
		}

		//--------------------------------------------------------------
		private void Button_Click_2(object sender, RoutedEventArgs e)
		{
			Point pos = Win32Class.GetMousePosition();

			ButtonInput(comboBox21, comboBox22, comboBox23);

			if(fカーソル自動移動 == 0)
			{
				// The cursor goes 50 pixels below the click point, and only when fカーソル自動移動 is 0.
				Win32Class.SetPosition((int)pos.X, (int)(pos.Y + 50));
			}
		}

		private void Button_Click_3(object sender, RoutedEventArgs e)
		{
			Point pos = Win32Class.GetMousePosition();

			ButtonInput(comboBox31, comboBox32, comboBox33);

			if(fカーソル自動移動 == 0)
			{
				Win32Class.SetPosition((int)pos.X, (int)(pos.Y + 50));
			}
		}

		private void Button_Click_4(object sender, RoutedEventArgs e)
		{
			// Unlike the other two row buttons, this one never moves the cursor.
			ButtonInput(comboBox41, comboBox42, comboBox43);
		}

		private void ButtonInput(ComboBox comboBox1, ComboBox comboBox2, ComboBox comboBox3)
		{
			string strBP;
			if(comboBox1.Text == "" && comboBox2.Text == "" && comboBox3.Text == "")
			{
				strBP = mainWindow.BloodPresserLog.GetRecentData(currentDate);
			}
			else
			{
				strBP = string.Format("{0}/{1}/{2}", comboBox1.Text, comboBox2.Text, comboBox3.Text);
			}

			Window10キー血圧 window10Key = new Window10キー血圧
			{
				Owner = mainWindow
			};
			window10Key.SetDefault(strBP);
			window10Key.fカーソル自動移動 = fカーソル自動移動;

			if(window10Key.ShowDialog() == true)
			{
				strBP = window10Key.strBP;

				// An empty dialog result clears the triple. An unseparable result returns early,
				// leaving the boxes unchanged and skipping Average and AGV_Disp1.
				if(strBP == "")
				{
					comboBox1.Text = "";
					comboBox2.Text = "";
					comboBox3.Text = "";
				}
				else
				{
					if(!DailyClass.Separate(strBP, out int hi, out int low, out int pls))
					{
						return;
					}
					comboBox1.Text = hi.ToString();
					comboBox2.Text = low.ToString();
					comboBox3.Text = pls.ToString();
				}

				Average();
			}

			AGV_Disp1();
		}

		//--------------------------------------------------------------
		private void comboBox_DropDownClosed(object sender, EventArgs e)
		{
			Average();
		}

		private void comboBox_KeyUp(object sender, KeyEventArgs e)
		{
			// Tab is skipped so moving focus with Tab or Enter does not recompute the average.
			if(e.Key == Key.Tab)
			{
				return;
			}
			Average();
		}

		private void comboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// Ignored while SetData or the constructor is filling the boxes.
			if(iniFlag == 0)
			{
				return;
			}

			// Deferred through the dispatcher so Average reads Text after the new selection has
			// been applied to it.
			this.Dispatcher.BeginInvoke(new Action(() => {
				Average();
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

		private void GetFocus(ComboBox comboBox1, ComboBox comboBox2, ComboBox comboBox3)
		{
			if(f初期値表示 != 0)
			{
				return;
			}

			if(comboBox1.Text == "" && comboBox2.Text == "" && comboBox3.Text == "")
			{
				String str = mainWindow.BloodPresserLog.GetRecentData(currentDate);
				// There is no empty-string check as in comboBox_GotFocus; an empty or bad log
				// value just makes Separate fail and the method return.
				if(!DailyClass.Separate(str, out int hi, out int low, out int pls))
				{
					return;
				}
				comboBox1.Text = hi.ToString();
				comboBox2.Text = low.ToString();
				comboBox3.Text = pls.ToString();
				Average();
				comboBox1.Focus();
			}
		}

		/// <summary>
		/// Averages hi, low and pls independently over whichever of triples 2-4 parse, using
		/// integer division, e.g. hi 121 and 124 gives 245 / 2 = 122. The result overwrites the
		/// first triple, and blank fields are skipped rather than counted as zero.
		/// </summary>
		private void Average()
		{
			int hiSum = 0;
			int lowSum = 0;
			int plsSum = 0;
			int hiCount = 0;
			int lowCount = 0;
			int plsCount = 0;

			if(int.TryParse(comboBox21.Text, out int data))
			{
				hiSum = hiSum + data;
				hiCount++;
			}
			if(int.TryParse(comboBox22.Text, out data))
			{
				lowSum = lowSum + data;
				lowCount++;
			}
			if(int.TryParse(comboBox23.Text, out data))
			{
				plsSum = plsSum + data;
				plsCount++;
			}

			if(int.TryParse(comboBox31.Text, out data))
			{
				hiSum = hiSum + data;
				hiCount++;
			}
			if(int.TryParse(comboBox32.Text, out data))
			{
				lowSum = lowSum + data;
				lowCount++;
			}
			if(int.TryParse(comboBox33.Text, out data))
			{
				plsSum = plsSum + data;
				plsCount++;
			}

			if(int.TryParse(comboBox41.Text, out data))
			{
				hiSum = hiSum + data;
				hiCount++;
			}
			if(int.TryParse(comboBox42.Text, out data))
			{
				lowSum = lowSum + data;
				lowCount++;
			}
			if(int.TryParse(comboBox43.Text, out data))
			{
				plsSum = plsSum + data;
				plsCount++;
			}

			// With no parseable value in triples 2-4, the first triple is cleared.
			if(hiCount == 0 && lowCount == 0 && plsCount == 0)
			{
				comboBox11.Text = "";
				comboBox12.Text = "";
				comboBox13.Text = "";
				return;
			}

			if(hiCount > 0)
			{
				comboBox11.Text = (hiSum / hiCount).ToString();
			}
			if(lowCount > 0)
			{
				comboBox12.Text = (lowSum / lowCount).ToString();
			}
			if(plsCount > 0)
			{
				comboBox13.Text = (plsSum / plsCount).ToString();
			}
			// A field with no values stays 0, which makes AVG_Disp blank the label.
			int hi = 0;
			int low = 0;
			if(hiCount > 0)
			{
				hi = (hiSum / hiCount);
			}
			if(lowCount > 0)
			{
				low = (lowSum / lowCount);
			}
			AVG_Disp(hi, low);
		}

		private void AVG_Disp(int hi, int low)
		{
			if(hi != 0 && low != 0)
			{
				// For hi 120 and low 80 the label shows (40 / 3) + 80 = 93 and a difference of 40;
				// the division truncates.
				label1.Content = "平均血圧 =  " + ((hi - low) / 3 + low).ToString() + "  脈圧\u3000= " + (hi - low).ToString();
			}
			else
			{
				label1.Content = "";
			}
		}

		private void AGV_Disp1()
		{
			// Unparseable text leaves 0, so the label is blanked instead of showing a wrong value.
			int.TryParse(comboBox11.Text, out int hi);
			int.TryParse(comboBox12.Text, out int low);

			AVG_Disp(hi, low);
		}

		private void comboBox11_DropDownClosed(object sender, EventArgs e)
		{
			AGV_Disp1();
		}

		public void SetFocus()
		{
			// Initial focus goes to the time field inside timePicker.
			timePicker.textBox11.Focus();
		}

		private void expander_GotFocus(object sender, RoutedEventArgs e)
		{
			// flg lets focus be redirected once: to comboBox21 when expanded or comboBox11 when
			// collapsed. Later GotFocus events raised here are ignored until timePicker_GotFocus
			// resets flg.
			if(flg == 1)
			{
				return;
			}
			flg = 1;
			if(expander.IsExpanded)
			{
				comboBox21.Focus();
			}
			else
			{
				comboBox11.Focus();
			}
		}

		private void timePicker_GotFocus(object sender, RoutedEventArgs e)
		{
			flg = 0;
		}
	}
}
