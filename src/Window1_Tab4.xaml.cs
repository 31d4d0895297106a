/*
 * Loads and saves a settings page. LoadData maps values from mainWindow.profile and
 * mainWindow.SettingFile onto radio button pairs, two checkboxes and a combo box, and SaveData
 * writes the selections back, also updating mainWindow.f朝昼晩 and n記入リスト in memory. Ticking
 * checkBox41 writes its setting immediately and can build a text file of past comments from
 * BloodPresserLog, which Button_Click opens. The radio click handlers call MainWindow.SwitchBeep
 * with the new state.
 */
using System ;
using System.IO ;
using System.Text ;
using System.Diagnostics ;
using System.Collections.Generic;
using System.Windows ;
using System.Windows.Controls ;

namespace Heart2
{
    public partial class Window1_Tab4 : UserControl
    {
        /// <summary>
        /// The owner must set this before LoadData, SaveData or most handlers run, because they
        /// dereference it without a null check.
        /// </summary>
        public MainWindow mainWindow;

        public Window1_Tab4()
        {
            InitializeComponent();
        }

        public void LoadData()
        {
			// Each pair is cleared first and then one of them is set, so a pair never shows both
			// buttons checked or neither.
			Radio0.IsChecked = false;
    		Radio1.IsChecked = false;
			if (mainWindow.f朝昼晩) Radio1.IsChecked = true;
			else Radio0.IsChecked = true;

			Radio15.IsChecked = false;
    		Radio16.IsChecked = false;
			// Any nonzero n記入リスト selects Radio16, while SaveData writes only 0 or 1.
			if (mainWindow.n記入リスト == 0) Radio15.IsChecked = true;
			else Radio16.IsChecked = true;

			bool f休日設定 = mainWindow.profile.ReadBool("サブ", "休日設定", false);
			Radio2.IsChecked = false;
			Radio3.IsChecked = false;
			if (f休日設定) Radio3.IsChecked = true;
			else Radio2.IsChecked = true;

			bool f個別平均 = mainWindow.f個別平均;
			Radio4.IsChecked = false;
			Radio5.IsChecked = false;
			if (f個別平均) Radio5.IsChecked = true;
			else Radio4.IsChecked = true;

			// Only a stored 1 counts as on. The two edit buttons follow the checkbox, so they stay
			// disabled while the feature is off.
			int nTemp = mainWindow.profile.ReadInt("オートコンプリート", "テキスト", "0");
            checkBox41.IsChecked = (nTemp == 1);
            button20.IsEnabled = (nTemp == 1);
            button21.IsEnabled = (nTemp == 1);

            bool tentSE = mainWindow.profile.ReadBool("サブ", "TenKey音", true);
            Radio6.IsChecked = false;
			Radio7.IsChecked = false;
			if (tentSE) Radio7.IsChecked = true; else Radio6.IsChecked = true;

			nTemp = mainWindow.profile.ReadInt("サブ", "f25時表示", "0");
			// Any nonzero value checks the box, and SaveData stores 5 for checked.
			checkBox42.IsChecked = (nTemp != 0);

			nTemp = mainWindow.profile.ReadInt("ウェイト日誌", "ユーザー", "0");
			comboBox1.SelectedIndex = nTemp;

			// Print mode is read from SettingFile rather than profile. Values 0 to 3 select
			// Radio10 to Radio13, and any other value leaves all four unchecked.
			nTemp = mainWindow.SettingFile.ReadInt("設定", "印刷モード", "0");
			Radio10.IsChecked = (nTemp == 0);
			Radio11.IsChecked = (nTemp == 1);
			Radio12.IsChecked = (nTemp == 2);
			Radio13.IsChecked = (nTemp == 3);

			nTemp = mainWindow.profile.ReadInt("サブ", "初期値表示", "0");
			// Taking the value modulo 2 folds it onto the two radios, so 3 becomes 1 and 4 becomes
			// 0. A negative value stays negative, for example -1 % 2 is -1, and then neither radio
			// is checked.
			nTemp %= 2 ;
			Radio20.IsChecked = (nTemp == 0);
			Radio21.IsChecked = (nTemp == 1);

            // カーソル自動移動
			nTemp = mainWindow.profile.ReadInt("サブ", "カーソル自動移動", "0");
			nTemp %= 2 ;
			Radio25.IsChecked = (nTemp == 0);
			Radio26.IsChecked = (nTemp == 1);
		}

        public void SaveData()
        {
			bool flag = false;
			if (Radio1.IsChecked == true) flag = true;
			mainWindow.profile.WriteBool("サブ", "朝昼晩", flag);
			mainWindow.f朝昼晩 = flag;
			
            int nTemp = 0;
			flag = false;
			// Radio16 maps to 1, and anything else, including Radio15, maps to 0.
			if (Radio16.IsChecked == true) nTemp = 1;
			mainWindow.profile.WriteInt("サブ", "記入リスト", nTemp);
			mainWindow.n記入リスト = nTemp;

			flag = false;
			if (Radio3.IsChecked == true) flag = true;
			mainWindow.profile.WriteBool("サブ", "休日設定", flag);

			flag = false;
			if (Radio5.IsChecked == true) flag = true;
			mainWindow.profile.WriteBool("サブ", "個別平均", flag);

			flag = false;
			if (Radio7.IsChecked == true) flag = true;
            mainWindow.profile.WriteBool("サブ", "TenKey音", flag);

			nTemp = 0;
			if (checkBox42.IsChecked == true) nTemp = 5;
			mainWindow.profile.WriteInt("サブ", "f25時表示", nTemp);

			nTemp = comboBox1.SelectedIndex;
			// An index of -1 (nothing selected) or anything above 5 is stored as 0.
			if (nTemp < 0 || nTemp > 5) nTemp = 0;
			mainWindow.profile.WriteInt("ウェイト日誌", "ユーザー", nTemp);

			nTemp = 0;
			// If several of these are checked, the last one tested wins. With none checked, the
			// mode stays 0.
			if (Radio11.IsChecked == true) nTemp = 1;
			if (Radio12.IsChecked == true) nTemp = 2;
			if (Radio13.IsChecked == true) nTemp = 3;
			mainWindow.SettingFile.WriteInt("設定", "印刷モード", nTemp);

			nTemp = 0;
			if (Radio20.IsChecked == true) nTemp = 0;
			if (Radio21.IsChecked == true) nTemp = 1;
			mainWindow.profile.WriteInt("サブ", "初期値表示", nTemp);

            // カーソル自動移動
			nTemp = 0;
			if (Radio25.IsChecked == true) nTemp = 0;
			if (Radio26.IsChecked == true) nTemp = 1;
			mainWindow.profile.WriteInt("サブ", "カーソル自動移動", nTemp);
		}

        private void checkBox41_Click(object sender, RoutedEventArgs e)
        {
			// The profile is written on every click, independently of SaveData.
			if (checkBox41.IsChecked == false)
			{
                mainWindow.profile.WriteInt("オートコンプリート", "テキスト", 0);
                button20.IsEnabled = false ;
                button21.IsEnabled = false ;
            }
            else
            {
                mainWindow.profile.WriteInt("オートコンプリート", "テキスト", 1);
                button20.IsEnabled = true ;
                button21.IsEnabled = true ;

                // The file is created only when it is missing. CreateText still asks for
                // confirmation, so answering no leaves the feature on without a file.
                if (!File.Exists(Path.Combine(mainWindow.documentPath, "オートコンプリート.txt"))) CreateText();
            }
		}

		private void Button_Click(object sender, RoutedEventArgs e)
		{
			string filePath = Path.Combine(mainWindow.documentPath, "オートコンプリート.txt");
			try
			{
				Process p = new Process();
				p.StartInfo = new ProcessStartInfo(filePath);
				p.Start();
			}
			catch (Exception ex)
			{
				string exStr = ex.ToString();
				// The text is cut to 1024 characters so that a long stack trace still fits in the
				// dialog.
				if (exStr.Length > 1024) exStr = exStr.Substring(0, 1024);
				MessageBox.Show(exStr, "オートコンプリート 編集", MessageBoxButton.OK, MessageBoxImage.Hand);
			}
		}

		private void Button_Click_2(object sender, RoutedEventArgs e)
		{
            CreateText() ;
		}

        private void CreateText()
        {
			if (MessageBox.Show("過去の記録からユーザー定義用の\nオートコンプリートデータを再作成します。\nよろしいですか ?",
				"オートコンプリート", MessageBoxButton.YesNo, MessageBoxImage.Question) != MessageBoxResult.Yes) return;

			List<string> row = new List<string>();
			// GetListPr gives the position of mainWindow.today in logList. The loop walks
			// backwards from there over at most 800 entries and stops after index 0. Empty days
			// and blank comments still count toward the 800.
			int P = mainWindow.BloodPresserLog.GetListPr(mainWindow.today);
			int i;
			DailyClass log;
			for (int x = 0; x < 800; x++)
			{
				if (P < 0) break;
				log = mainWindow.BloodPresserLog.logList[P--];
				if (log.IsEmpty || log.コメント == "") continue;

				// When the item is absent, BinarySearch on the sorted list returns the complement
				// of its insertion point, so ~i keeps the list ordered and duplicates are skipped.
				// For example, searching for B in [A, C] returns -2, and ~(-2) is 1.
				i = row.BinarySearch(log.コメント);
				if (i < 0) row.Insert(~i, log.コメント);
			}

			string fName = Path.Combine(mainWindow.documentPath, "オートコンプリート.txt");

			try
			{
				// The whole file is replaced in Shift_JIS, so any manual edits to it are lost.
				Encoding sjisEnc = Encoding.GetEncoding("Shift_JIS");
				File.WriteAllLines(fName, row, sjisEnc);
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "オートコンプリート 編集", MessageBoxButton.OK, MessageBoxImage.Hand);
			}
		}

        /// <summary>
        /// This sets f朝昼晩 in memory right away, before SaveData writes it to the profile.
        /// </summary>
        private void RadioButton1_Click(object sender, RoutedEventArgs e)
        {
			bool flag = false;
			if (Radio1.IsChecked == true) flag = true;
            MainWindow.SwitchBeep(flag);
            mainWindow.f朝昼晩 = flag;
		}

        private void RadioButton2_Click(object sender, RoutedEventArgs e)
        {
			bool flag = false;
			if (Radio3.IsChecked == true) flag = true;
            MainWindow.SwitchBeep(flag);
		}

        private void RadioButton3_Click(object sender, RoutedEventArgs e)
        {
			bool flag = false;
			if (Radio5.IsChecked == true) flag = true;
            MainWindow.SwitchBeep(flag);
		}

        private void RadioButton4_Click(object sender, RoutedEventArgs e)
        {
			bool flag = false;
			if (Radio7.IsChecked == true) flag = true;
            MainWindow.SwitchBeep(flag);
		}
	}
}
