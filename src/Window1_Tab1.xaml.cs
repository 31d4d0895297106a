/*
 * Loads the user's settings from mainWindow.profile into this tab's controls and writes them back
 * after checking them. LoadData and SaveData both use mainWindow, so it must be assigned before
 * either is called. PulsMask switches which controls are enabled and how the graph options are
 * labelled, depending on whether Radio0 or Radio1 is checked. SaveData checks the fields in a
 * fixed order and returns at the first bad entry, so profile.Save and the later writes are not
 * reached. The colour-coding settings are also copied into static fields on App.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Media;
using Microsoft.Win32;
using System.Net.Mail;
using System.Drawing.Printing;
using System.Windows.Controls.DataVisualization.Charting;

namespace Heart2
{
	/// <summary>
	/// Window1_Tab1.xaml の相互作用ロジック
	/// </summary>
	public partial class Window1_Tab1 : System.Windows.Controls.UserControl
	{
		//------------------------------------------------------------------------

		// メインウィンドウ
		public MainWindow mainWindow;

		//------------------------------------------------------------------------
		
		// コンストラクター
		public Window1_Tab1()
		{
			// The constructor does not set mainWindow.
			InitializeComponent();

			return;
		}

		//------------------------------------------------------------------------

		// ロード
		public void LoadData()
		{
			String s;
			int n;

			//-----------------------

			// 目標値
			textBox5.Text = mainWindow.profile.ReadString("目標値", "最高", "130");
			textBox6.Text = mainWindow.profile.ReadString("目標値", "最低", "80");
			textBox7.Text = mainWindow.profile.ReadString("目標値", "脈拍", "50");

			//-----------------------

			// 印刷
			s = mainWindow.profile.ReadString("印刷", "名前", "");
			textBox8.Text = s;

			s = mainWindow.profile.ReadString("印刷", "誕生日", "");
			datePicker.Text = s;

			//-----------------------

			// チェック項目
			textBox10.Text = mainWindow.profile.ReadString("チェック項目", "N1", "薬(朝)");
			textBox11.Text = mainWindow.profile.ReadString("チェック項目", "N2", "薬(昼)");
			textBox12.Text = mainWindow.profile.ReadString("チェック項目", "N3", "薬(晩)");
			textBox13.Text = mainWindow.profile.ReadString("チェック項目", "N4", "飲酒");
			textBox14.Text = mainWindow.profile.ReadString("チェック項目", "N5", "運動");
			textBox15.Text = mainWindow.profile.ReadString("チェック項目", "N6", "");

			//-----------------------

			// サブ入力
			n = mainWindow.profile.ReadInt("サブ", "サブ入力", "0");
			// n %= 2 folds the stored integer onto the two buttons, so a stored 3 becomes 1 and
			// checks Radio1; a negative stored value gives a negative remainder and leaves both
			// unchecked.
			n %= 2;
			Radio0.IsChecked = (n == 0);
			Radio1.IsChecked = (n == 1);

			// BMI
			bool b = mainWindow.profile.ReadBool("サブ", "BMI表示", false);
			checkBox1.IsChecked = b;

			double w = mainWindow.profile.ReadDouble1("サブ", "身長", "170.0");
			// The "#0.0" format shows one decimal place, so a stored 170 appears as "170.0".
			textBox21.Text = w.ToString("#0.0");

			//-----------------------

			PulsMask();

			// 計測回数
			n = mainWindow.profile.ReadInt("サブ", "計測回数", "0");
			// PulsMask has already run using the Radio0/Radio1 state loaded above, so that block
			// must come first; here a stored 4 becomes 1 and checks Radio11.
			n %= 3;
			Radio10.IsChecked = (n == 0);
			Radio11.IsChecked = (n == 1);
			Radio12.IsChecked = (n == 2);

			// 名前
			s = mainWindow.profile.ReadString("サブ", "名前", "その他");
			textBox20.Text = s;

			//-----------------------

			// グラフ種類
			n = mainWindow.profile.ReadInt("サブ", "グラフ種類", "1");
			n %= 3;
			Radio20.IsChecked = (n == 0);
			Radio21.IsChecked = (n == 1);
			Radio22.IsChecked = (n == 2);

			// 長期グラフ種類
			n = mainWindow.profile.ReadInt("サブ", "長期グラフ種類", "1");
			n %= 3;
			Radio25.IsChecked = (n == 0);
			Radio26.IsChecked = (n == 1);
			Radio27.IsChecked = (n == 2);

			//-----------------------

			// 色分け
			n = mainWindow.profile.ReadInt("リスト", "色分け1", "1");
			n %= 3;
			Radio30.IsChecked = (n == 0);
			Radio31.IsChecked = (n == 1);
			Radio32.IsChecked = (n == 2);
			// Passing a null sender lines up the threshold boxes' visibility with the loaded mode
			// without playing the switch beep.
			RadioButton30_Click(null, null);

			n = mainWindow.profile.ReadInt("リスト", "色分け2", "5");
			textBox31.Text = n.ToString();
			n = mainWindow.profile.ReadInt("リスト", "色分け3", "10");
			textBox32.Text = n.ToString();


			// 日記Font
			n = mainWindow.profile.ReadInt("リスト", "日記Font", "0");
			// textBlock is set directly because slider_ValueChanged runs only when the value
			// actually changes.
			slider.Value = n;
			textBlock.Text = n.ToString();

			return;
		}

		//------------------------------------------------------------------------

		// セーブ
		public void SaveData()
		{
			// Each validated block writes its key as soon as it passes, before the next field is
			// checked.
			String s;
			int n;
			double ww;

			//-----------------------

			// 目標値			
			try
			{
				// The trimmed text goes back into the box, so " 135 " becomes "135" and that
				// string is what gets stored; a parse failure and an out-of-range value both land
				// in the same catch and give the same message.
				textBox5.Text = textBox5.Text.Trim();
				n = int.Parse(textBox5.Text);
				if (n < MainWindow.cs最高血圧.Min || n > MainWindow.cs最高血圧.Max) { throw new Exception(); }
				else { s = textBox5.Text; }
			}
			catch
			{
				System.Media.SystemSounds.Exclamation.Play();
				MessageBox.Show(String.Format("{0}～{1}", MainWindow.cs最高血圧.Min, MainWindow.cs最高血圧.Max) + "の数値を入力して下さい", "最高血圧", MessageBoxButton.OK);
				Keyboard.Focus(textBox5);
				return;
			}
			mainWindow.profile.WriteString("目標値", "最高", s);

			try
			{
				textBox6.Text = textBox6.Text.Trim();
				n = int.Parse(textBox6.Text);
				if (n < MainWindow.cs最低血圧.Min || n > MainWindow.cs最低血圧.Max) { throw new Exception(); }
				else { s = textBox6.Text; }
			}
			catch
			{
				System.Media.SystemSounds.Exclamation.Play();
				MessageBox.Show(String.Format("{0}～{1}", MainWindow.cs最低血圧.Min, MainWindow.cs最低血圧.Max) + "の数値を入力して下さい", "最低血圧", MessageBoxButton.OK);
				Keyboard.Focus(textBox6);
				return;
			}
			mainWindow.profile.WriteString("目標値", "最低", s);

			try
			{
				textBox7.Text = textBox7.Text.Trim();
				n = int.Parse(textBox7.Text);
				if (n < MainWindow.cs心拍数.Min || n > MainWindow.cs心拍数.Max) { throw new Exception(); }
				else { s = textBox7.Text; }
			}
			catch
			{
				System.Media.SystemSounds.Exclamation.Play();
				MessageBox.Show(String.Format("{0}～{1}", MainWindow.cs心拍数.Min, MainWindow.cs心拍数.Max) + "の数値を入力して下さい", "脈拍数", MessageBoxButton.OK);
				Keyboard.Focus(textBox7);
				return;
			}
			mainWindow.profile.WriteString("目標値", "脈拍", s);

			//-----------------------

			// 印刷
			s = textBox8.Text.Trim();
			mainWindow.profile.WriteString("印刷", "名前", s);

			DateTime? dt = datePicker.SelectedDate;
			// An empty picker stores an empty string; otherwise the DateTime? is written with
			// ToString, and LoadData later puts that text back into datePicker.Text.
			if (dt == null) { mainWindow.profile.WriteString("印刷", "誕生日", ""); }
			else { string s00=dt.ToString(); mainWindow.profile.WriteString("印刷", "誕生日", s00); }

			//-----------------------

			// チェック項目
			mainWindow.profile.WriteString("チェック項目", "N1", textBox10.Text.Trim());
			mainWindow.profile.WriteString("チェック項目", "N2", textBox11.Text.Trim());
			mainWindow.profile.WriteString("チェック項目", "N3", textBox12.Text.Trim());
			mainWindow.profile.WriteString("チェック項目", "N4", textBox13.Text.Trim());
			mainWindow.profile.WriteString("チェック項目", "N5", textBox14.Text.Trim());
			mainWindow.profile.WriteString("チェック項目", "N6", textBox15.Text.Trim());

			//-----------------------

			// BMI
			ww = 0;
			// Height must be between 100 and 220 inclusive: 99.9 is rejected and 220 is accepted.
			// The text is not trimmed here, but double.TryParse's default style already allows
			// surrounding white space.
			if (double.TryParse(textBox21.Text, out ww) == false || ww < 100 || ww > 220)
			{
				MessageBox.Show("100.0～220.0のまでの数値を入力してください", "身長", MessageBoxButton.OK, MessageBoxImage.Hand);
				textBox21.Focus();
				return;
			}
			mainWindow.profile.WriteDouble1("サブ", "身長", ww);

			n = 0;
			// If neither button is checked, n stays 0.
			if (Radio0.IsChecked == true) { n = 0; }
			if (Radio1.IsChecked == true) { n = 1; }
			mainWindow.profile.WriteInt("サブ", "サブ入力", n);

			bool? b;
			// IsChecked is a bool?, so a null state is saved as false.
			b = checkBox1.IsChecked; if (b != true) { b = false; }
			mainWindow.profile.WriteBool("サブ", "BMI表示", b.Value);

			//-----------------------

			// 計測回数
			n = 0;
			if (Radio10.IsChecked == true) { n = 0; }
			if (Radio11.IsChecked == true) { n = 1; }
			if (Radio12.IsChecked == true) { n = 2; }
			mainWindow.profile.WriteInt("サブ", "計測回数", n);

			// 名前
			s = textBox20.Text.Trim();
			mainWindow.profile.WriteString("サブ", "名前", s);

			// グラフ種類
			n = 0;
			if (Radio20.IsChecked == true) { n = 0; }
			if (Radio21.IsChecked == true) { n = 1; }
			if (Radio22.IsChecked == true) { n = 2; }
			mainWindow.profile.WriteInt("サブ", "グラフ種類", n);

			// 長期グラフ種類
			n = 0;
			if (Radio25.IsChecked == true) { n = 0; }
			if (Radio26.IsChecked == true) { n = 1; }
			if (Radio27.IsChecked == true) { n = 2; }
			mainWindow.profile.WriteInt("サブ", "長期グラフ種類", n);

			//-----------------------

			// 色分け
			n = 0;
			if (Radio30.IsChecked == true) { n = 0; }
			if (Radio31.IsChecked == true) { n = 1; }
			if (Radio32.IsChecked == true) { n = 2; }
			// The colour mode is written here before its thresholds are checked, and written again
			// below once they pass.
			mainWindow.profile.WriteInt("リスト", "色分け1", n);

			int n2 = 0;
			int n3 = 0;
			// Mode 1 needs both textBox31 and textBox32 in 1..20, mode 2 needs only textBox32, and
			// mode 0 needs neither; an unparsable box fails TryParse and shows the same message.
			if (n == 1) { if (int.TryParse(textBox31.Text, out n2) == false || n2 < 1 || n2 > 20) { MessageBox.Show("1～20のまでの数値を入力してください", "色分け", MessageBoxButton.OK, MessageBoxImage.Hand); textBox31.Focus(); return; } }
			if (n >= 1) { if (int.TryParse(textBox32.Text, out n3) == false || n3 < 1 || n3 > 20) { MessageBox.Show("1～20のまでの数値を入力してください", "色分け", MessageBoxButton.OK, MessageBoxImage.Hand); textBox32.Focus(); return; } }
			// Equal values pass and only yellow greater than red is rejected, so 5 and 5 is
			// accepted but 8 and 5 returns with focus on textBox32.
			if (n == 1 && n2 > n3) { MessageBox.Show("黄 < 赤にしてください", "色分け", MessageBoxButton.OK, MessageBoxImage.Hand); textBox32.Focus(); return; }

			mainWindow.profile.WriteInt("リスト", "色分け1", n);
			// The App fields change only after every threshold check has passed. In mode 2,
			// color_rang1 keeps its earlier value, and in mode 0 neither range field changes.
			App.color_rangType= n;
			if (n == 1) { mainWindow.profile.WriteInt("リスト", "色分け2", n2); App.color_rang1 = n2; }
			if (n >= 1) { mainWindow.profile.WriteInt("リスト", "色分け3", n3); App.color_rang2 = n3; }

			// 日記Font
			n = (int)slider.Value;
			// The cast truncates the slider value to an int, the same way slider_ValueChanged
			// shows it.
			mainWindow.profile.WriteInt("リスト", "日記Font", n);

			//-----------------------

			mainWindow.profile.Save("");
			return;
		}

		//------------------------------------------------------------------------

		// 脈拍数にマスクをかける
		private void PulsMask()
		{
			// If both buttons are checked, the later test wins; if neither is, mode stays 0.
			int mode = 0;
			if (Radio0.IsChecked == true) { mode = 0; }
			if (Radio1.IsChecked == true) { mode = 1; }

			// Mode 0 lets the BMI checkbox control the height box, disables the name and count
			// options, and labels the graph choices with 体重.
			if (mode == 0)
			{
				checkBox1.IsEnabled = true;
				if (checkBox1.IsChecked == true)
				{
					textBox21.IsEnabled = true;
				}
				else
				{
					textBox21.IsEnabled = false;
				}

				textBox20.IsEnabled = false;
				Radio10.IsEnabled = false;
				Radio11.IsEnabled = false;
				Radio12.IsEnabled = false;

				Radio21.Content = "体重";
				Radio22.Content = "脈拍数 + 体重";
				Radio26.Content = "体重";
				Radio27.Content = "脈拍数 + 体重";
			}
			else
			{
				checkBox1.IsEnabled = false;
				textBox21.IsEnabled = false;
				textBox20.IsEnabled = true;
				Radio10.IsEnabled = true;
				Radio11.IsEnabled = true;
				Radio12.IsEnabled = true;

				// The label name comes from the saved profile, not from textBox20, so editing the
				// box does not change the labels until the text has been saved and PulsMask runs
				// again. An empty stored name falls back to その他.
				String ss = mainWindow.profile.ReadString("サブ", "名前", "その他");
				if (ss == "") { ss = "その他"; }

				Radio21.Content = ss;
				Radio26.Content = ss;
				Radio22.Content = "脈拍数 + " + ss;
				Radio27.Content = "脈拍数 + " + ss;
			}
			return;
		}

		//------------------------------------------------------------------------

		// チェックボックス変更
		private void checkBox1_Click(object sender, RoutedEventArgs e)
		{
			// The height box follows the checkbox, the same rule PulsMask applies in mode 0; in
			// mode 1 the checkbox is disabled.
			MainWindow.SwitchBeep(checkBox1.IsChecked);
			if (checkBox1.IsChecked == true)
			{
				textBox21.IsEnabled = true;
			}
			else
			{
				textBox21.IsEnabled = false;
			}
			return;
		}

		//------------------------------------------------------------------------

		// ラジオボタン変更
		private void RadioButton_Click(object sender, RoutedEventArgs e)
		{
			MainWindow.SwitchBeep(true);
			// Re-running PulsMask updates the enabled states and graph labels for the newly chosen
			// mode.
			PulsMask();
			return;
		}

		//------------------------------------------------------------------------

		// ラジオボタン変更
		private void RadioButton10_Click(object sender, RoutedEventArgs e)
		{
			MainWindow.SwitchBeep(true);
			return;
		}

		//------------------------------------------------------------------------

		// 名前の説明
		private void Button_Click(object sender, RoutedEventArgs e)
		{
			// The dialog is modal and owned by the main window, and it gets the same mainWindow
			// reference.
			Window1_Tab1_2 win = new Window1_Tab1_2();
			win.mainWindow = mainWindow;
			win.Owner = mainWindow;
			win.ShowDialog();
			return;
		}

		//------------------------------------------------------------------------

		// ラジオボタン変更
		private void RadioButton20_Click(object sender, RoutedEventArgs e)
		{
			MainWindow.SwitchBeep(true);
			return;
		}

		//------------------------------------------------------------------------

		// ラジオボタン変更
		private void RadioButton30_Click(object sender, RoutedEventArgs e)
		{
			// 色分け

			if (sender != null) { MainWindow.SwitchBeep(true); }
			// Mode 0 hides all threshold controls, mode 1 shows both boxes, and the last branch
			// (Radio32, or nothing checked) shows only textBox32 and its labels. Hidden keeps each
			// control's layout space.
			if (Radio30.IsChecked == true)
			{
				textBox31.Visibility = Visibility.Hidden;
				textBox32.Visibility = Visibility.Hidden;
				textBlock31.Visibility = Visibility.Hidden;
				textBlock32.Visibility = Visibility.Hidden;
				textBlock35.Visibility = Visibility.Hidden;
			}
			else if (Radio31.IsChecked == true)
			{
				textBox31.Visibility = Visibility.Visible;
				textBox32.Visibility = Visibility.Visible;
				textBlock31.Visibility = Visibility.Visible;
				textBlock32.Visibility = Visibility.Visible;
				textBlock35.Visibility = Visibility.Visible;
			}
			else
			{
				textBox31.Visibility = Visibility.Hidden;
				textBox32.Visibility = Visibility.Visible;
				textBlock31.Visibility = Visibility.Hidden;
				textBlock32.Visibility = Visibility.Visible;
				textBlock35.Visibility = Visibility.Visible;
			}
			return;
		}

		//------------------------------------------------------------------------

		private void slider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
		{
			// The value is truncated to an integer here, the same way SaveData stores it.
			textBlock.Text = ((int)slider.Value).ToString();
		}

		//------------------------------------------------------------------------

	}
}
