/*
 * Backup and restore page for the data folder "血圧データ2", which lives under the path returned by
 * UserClass.GetSaveFolderPath. LoadData and SaveData need mainWindow to be set, and they move the
 * automatic-backup options (mode, folder and confirm flag) between SettingFile's "バックアップ" section
 * and the controls. The click handlers do several jobs: copy the data folder to a chosen folder,
 * restore it from a chosen folder or from a zip archive, open it in the shell, and open the dialog
 * that changes the save folder. Both restore paths send the current data folder to the recycle
 * bin, copy the new one in, and then end the process with Environment.Exit(0) after asking the
 * user to start again. A hidden button generates 2000 days of test records.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Controls;

using Ionic.Zip;
using Microsoft.VisualBasic.FileIO;
using Microsoft.Win32;
using WinForms = System.Windows.Forms;

namespace Heart2
{
    //-----------------------------------------------------------------------------------------
    public partial class Window1_Tab2 : UserControl
    {

        // -------------------------------------

        #region === 変数 ===

        public MainWindow mainWindow;

        #endregion

        // -------------------------------------------------
        #region ■□ 親ウィンドウ ■□ 

        // -------------------------------------------------
        #region ■ Window ■

        // ------------------------------
        //   コンストラクタ
        public Window1_Tab2()
        {
            InitializeComponent();
            // Hides the test-data button that runs button1_Click; nothing in this class makes it
            // visible again.
            button1.Visibility = Visibility.Hidden;
        }
        // ============================================

        #endregion


        #endregion

        // --------------------------------
        #region ■ 共通 ■

        // --------------------------
        //   メインウインドウから呼ばれて設定値を設定する
        public void LoadData()
        {

            // Mode 1 means automatic backup is on. Any other stored value, including the default
            // 0, counts as off: the folder box is cleared and both the folder button and the
            // confirm check box are disabled.
            int _SW = mainWindow.SettingFile.ReadInt("バックアップ", "モード", "0");


            checkBox30.IsChecked = (_SW == 1);

            if (_SW != 1)
            {
                textBox31.Text = "";
                button5.IsEnabled = false;

                checkBox31.IsEnabled = false;
                checkBox31.IsChecked = false;
            }
            else
            {
                // When backup is on, the stored folder is shown as it is. Replacing a folder that
                // no longer exists happens only in SaveData.
                textBox31.Text = mainWindow.SettingFile.ReadString("バックアップ", "フォルダー", "");

                button5.IsEnabled = true;
                checkBox31.IsChecked = mainWindow.SettingFile.ReadBool("バックアップ", "問合せ", false);
                checkBox31.IsEnabled = true;
            }

        }
        // ============================================


        // --------------------------
        //   メインウインドウから呼ばれてデータを保存する
        public void SaveData()
        {

        // バックアップ 
            int _SW_Last = mainWindow.SettingFile.ReadInt("バックアップ", "モード", "0");

            // The previous mode is read before the new one is written so that a switch from on (1)
            // to off (0) can be detected. Only that switch resets "未設定" to 0.
            int _SW = 0;
            if (checkBox30.IsChecked == true)
            {
                _SW = 1;
            }
            mainWindow.SettingFile.WriteInt("バックアップ", "モード", _SW);

            //未設定にもどす
            if ((_SW_Last == 1) && (_SW == 0))
            {
                mainWindow.SettingFile.WriteInt("バックアップ", "未設定", 0);
            }

            //フォルダーチェック

            string _Str = textBox31.Text;

            // When backup is off, the folder is cleared and the method returns before "問合せ" is
            // written, so the confirm flag keeps its last stored value. LoadData still shows it
            // unchecked, because the mode is not 1.
            if (_SW == 0)
            {
                mainWindow.SettingFile.WriteString("バックアップ", "フォルダー", "");
                return;
            }

            // When backup is on, an empty box and a path that no longer exists both end up as the
            // Documents folder. An empty string fails Directory.Exists, stays "", and is then
            // replaced.
            if (!Directory.Exists(_Str))
            {
                _Str = "";
            }

            if (_Str == "")
            {
                //マイドキュメント
                _Str = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
            }

            mainWindow.SettingFile.WriteString("バックアップ", "フォルダー", _Str);
            mainWindow.SettingFile.WriteBool("バックアップ", "問合せ", checkBox31.IsChecked);
        }
        // ============================================

        #endregion

        // --------------------------------
        #region ■ イベント ■

        // --------------------------
        //   手動バックアップ
        private void button6_Click(object sender, RoutedEventArgs e)
        {

  
            // ■フォルダー選択■

            using (WinForms.FolderBrowserDialog oDialog = new WinForms.FolderBrowserDialog())
            {
                // The dialog starts in Documents on every call; the automatic-backup folder
                // setting is not used here.
                oDialog.SelectedPath = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                oDialog.Description = "血圧データを保存するフォルダーを選択してください。";



                if (oDialog.ShowDialog() == WinForms.DialogResult.OK)
                {

                    string _note = oDialog.SelectedPath;

                    DirectoryInfo _FolderInfo = new DirectoryInfo(_note);
                    // Both spellings of the data folder name are accepted, with an ASCII 2 or a
                    // full-width 2. If the data folder itself is picked, its parent is used
                    // instead, because the copy below appends "\\血圧データ2" to the target. For
                    // example, picking X\血圧データ2 gives a target of X.
                    if ((_FolderInfo.Name == "血圧データ2") || (_FolderInfo.Name == "血圧データ２"))
                    {
                        // 血圧データ２が選択された。
                        // バックアップ先は血圧データ２フォルダーが存在するフォルダー
                        _note = Directory.GetParent(_note).ToString();
                    }


                    // ■同じフォルダーかチェック
                    string _note1 = UserClass.GetSaveFolderPath();
                    string _note2 = _note;

                    // An exact string match with the save folder is refused, because the copy
                    // would then have the data folder as both its source and its target.
                    if (_note1 == _note2)
                    {
                        MessageBox.Show("同一フォルダーにはコピーできません。", "バックアップ",MessageBoxButton.OK,MessageBoxImage.Error);
                        return;
                    }


                    //コピー
                    try
                    {

                        //直下のフォルダーとファイルをすべて削除するよりは<血圧データ２>ごとコピーのほうが簡単
                        FileSystem.CopyDirectory(_note1 + "\\血圧データ2", _note2 + "\\血圧データ2", true);
                        // ● UI ●
                        MessageBox.Show("バックアップが正常に完了しました。", "バックアップ", MessageBoxButton.OK, MessageBoxImage.Information);


                    }
                    catch (Exception _e)
                    {
                        // The exception text, stack trace included, is cut to its first 1024
                        // characters so the message box has a bounded size. Both catch blocks of
                        // the folder restore below make the same cut.
                        string _str = _e.ToString();
                        if (_str.Length > 1024)
                        {
                            _str = _str.Substring(0, 1024);
                        }

                        MessageBox.Show("データのコピーにしに失敗しました\n\n" + _str, "バックアップ", MessageBoxButton.OK,MessageBoxImage.Error);
                        return;
                    }


                }
            }

        }
        // ============================================

        // --------------------------
        //   データ復元
        private void button11_Click(object sender, RoutedEventArgs e)
        {
            // ■フォルダー選択■

            //元のデータを削除する必要があるので、自動バックアップは行わない

            using (WinForms.FolderBrowserDialog oDialog = new WinForms.FolderBrowserDialog())
            {
                oDialog.Description = "バックアップした<血圧データ2>フォルダーを選択してください。";
                oDialog.SelectedPath = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);

                // A restore source must already exist, so the new-folder button is hidden.
                oDialog.ShowNewFolderButton = false;


                if (oDialog.ShowDialog() == WinForms.DialogResult.OK)
                {
                    //直下に指定ファイルが存在しているかチェック

                    string _note1 = oDialog.SelectedPath;

                    DirectoryInfo _FolderInfo = new DirectoryInfo(_note1);
                    // Two selections are accepted: the 血圧データ2 folder itself, in which case its
                    // parent becomes the source root, or a folder that directly contains 血圧データ2.
                    // Anything else is rejected.
                    if ((_FolderInfo.Name == "血圧データ2") || (_FolderInfo.Name == "血圧データ２"))
                    {
                        // 血圧データ２が選択された。
                        // バックアップ先は血圧データ２フォルダーが存在するフォルダー
                        _note1 = Directory.GetParent(_note1).ToString();
                    }
                    else
                    {
                        if (Directory.Exists(_note1 + "\\血圧データ2") == false)
                        {
                            MessageBox.Show("<血圧データ2>フォルダーが見つかりません。", "復元", MessageBoxButton.OK, MessageBoxImage.Error);
                            return;
                        }
                    }

                    // A backup is accepted only if its 血圧データ2 folder has a user1 subfolder and a
                    // Profile.xml file. These checks run before anything is deleted.
                    if (Directory.Exists(_note1 + "\\血圧データ2\\user1") == false)
                    {
                        MessageBox.Show("指定された保存データ(内容)が異常です。", "復元", MessageBoxButton.OK, MessageBoxImage.Error);
                        return;
                    }

                    if (File.Exists(_note1 + "\\血圧データ2\\Profile.xml") == false)
                    {

                        MessageBox.Show("指定された保存データ(内容)が異常です。", "復元", MessageBoxButton.OK, MessageBoxImage.Error);
                        return;
                    }


                    //コピー
                    string _note2 = UserClass.GetSaveFolderPath();
                    string _note3 = _note2 + "\\血圧データ2";
                    string _note4 = _note1;

                    // _note2 is the live save folder and _note4 is the source root. If they are
                    // equal, the source is the live data itself, which the delete below would
                    // remove, so the restore stops.
                    if (_note2 == _note4)
                    {
                        // ● UI ●
                        MessageBox.Show("オリジナルのファイルです。", "復旧", MessageBoxButton.OK, MessageBoxImage.Error);
                        return;
                    }

                    // ● UI ●
                    if (MessageBox.Show("データの復元開始します", "復元", MessageBoxButton.OKCancel, MessageBoxImage.Question) != MessageBoxResult.OK)
                    {
                        return;
                    }


                    // The delete sends the live folder to the recycle bin, and the shell shows a
                    // dialog only on errors. If the delete fails, the method returns with the live
                    // data untouched. If the delete succeeds but the copy below fails, the live
                    // folder remains only in the recycle bin.
                    try
                    {
                        //_note3にあるフォルダー・ファイルと、復元するフォルダーの内容が異なる場合があるので、一度削除してからコピーする。
                        FileSystem.DeleteDirectory(_note3, UIOption.OnlyErrorDialogs, RecycleOption.SendToRecycleBin);
                    }
                    catch (Exception _e)
                    {
                        string _str = _e.ToString();
                        if (_str.Length > 1024)
                        {
                            _str = _str.Substring(0, 1024);
                        }
                        // ● UI ●
                        MessageBox.Show("古い<血圧データ2>フォルダーの削除に失敗しました。\n" + _str, "復元", MessageBoxButton.OK, MessageBoxImage.Error);
                        return;
                    }




                    //移動
                    try
                    {


                        //第4引数をfalse "(直下のフォルダーとファイルをすべて削除/置換)が必要" ※第3引数をTrue にすると、同一名のフォルダーがコピーされずエラーが発生する
                        FileSystem.CopyDirectory(_note4 + "\\血圧データ2", _note3, false);
                    }
                    catch (Exception _e)
                    {
                        string _str = _e.ToString();
                        if (_str.Length > 1024)
                        {
                            _str = _str.Substring(0, 1024);
                        }
                        // ● UI ●
                        MessageBox.Show("<血圧データ2>フォルダーの移動に失敗しました。\n" + _str, "復元", MessageBoxButton.OK, MessageBoxImage.Error);
                        return;
                    }

                    // ● UI ●
                    MessageBox.Show("データ復旧が正常に完了しました。\n  一度終了しますので再度起動してください", "復元", MessageBoxButton.OK, MessageBoxImage.Information);


                    //一度やめる
                    Environment.Exit(0);


                }
            }




        }
        // ============================================


        // --------------------------
        //   フォルダーを選択
        private void button5_Click(object sender, RoutedEventArgs e)
        {

            // This handler only fills textBox31. The choice reaches the settings file when
            // SaveData runs. As in the manual backup, selecting 血圧データ2 itself stores its parent.
            using (WinForms.FolderBrowserDialog oDialog = new WinForms.FolderBrowserDialog())
            {
                oDialog.SelectedPath = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                oDialog.Description = "フォルダーを選択してください。";

                if (oDialog.ShowDialog() == WinForms.DialogResult.OK)
                {

                    string _note = oDialog.SelectedPath;

                    if (!System.IO.Directory.Exists(_note))
                    {
                        MessageBox.Show("指定されたフォルダーが存在しません。", "バックアップ", MessageBoxButton.OK, MessageBoxImage.Error);
                        return;
                    }


                    DirectoryInfo _FolderInfo = new DirectoryInfo(_note);
                    if ((_FolderInfo.Name == "血圧データ2") || (_FolderInfo.Name == "血圧データ２"))
                    {
                        // 血圧データ２が選択された。
                        _note = Directory.GetParent(_note).ToString();
                    }


                    textBox31.Text = _note;

                }
            }
        }
        // ============================================

        // --------------------------
        //   СLICKイベント CheckBox（自動バックアップの切り替え）
        private void CheckBox_Click(object sender, RoutedEventArgs e)
        {
            // The new check state is passed to MainWindow.SwitchBeep. Turning automatic backup on
            // enables the folder button and the confirm box, and fills an empty folder box with
            // Documents, the same fallback SaveData applies. Turning it off also unchecks the
            // confirm box.
            MainWindow.SwitchBeep(checkBox30.IsChecked);

            if (checkBox30.IsChecked == true)
            {
                button5.IsEnabled = true;
                checkBox31.IsEnabled = true;

                if (textBox31.Text == "")
                {
                    //マイドキュメント
                    textBox31.Text = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
                }

            }
            else
            {
                button5.IsEnabled = false;

                checkBox31.IsChecked = false;
                checkBox31.IsEnabled = false;
            }

        }
        // ============================================

        // --------------------------
        //   自動バックアップオプションボタン
        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            Window Window1_Tab2_1_Dlg = new Window1_Tab2_1();
            // With mainWindow as Owner, the modal dialog stays above the main window while it is
            // open.
            Window1_Tab2_1_Dlg.Owner = mainWindow;
            Window1_Tab2_1_Dlg.ShowDialog();
        }
        // ============================================

        // --------------------------
        //   エクスプローラー表示ボタン
        private void Button_Click_2(object sender, RoutedEventArgs e)
        {
            // Starts the data folder path (save folder plus folderName) through Process.Start,
            // which opens the folder in the shell.
            Process.Start(UserClass.GetSaveFolderPath() + "\\" + UserClass.folderName);
        }
        // ============================================

        // --------------------------
        //   СLICKイベント CheckBoxバックアップ前の変更確認
        private void checkBox31_Click(object sender, RoutedEventArgs e)
        {
            MainWindow.SwitchBeep(checkBox31.IsChecked);

        }
        // ============================================


        // --------------------------
        //   版間データ移行（手動でバックアップのZip圧縮されたファイルを選択し、展開して復元する
        private void button12_Click(object sender, RoutedEventArgs e)
        {

            //元のデータを削除する必要があるので、自動バックアップは行わない
            OpenFileDialog dialog = new Microsoft.Win32.OpenFileDialog();

            // フォルダ指定（空白の場合は記憶したフォルダ）
            string _BackFolder = mainWindow.SettingFile.ReadString("バックアップ", "フォルダー", "");
            // The file dialog opens in the "ハート日誌2バックアップ" subfolder of the stored automatic-backup
            // folder, or of Documents when no folder is stored.
            if (_BackFolder == "")
            {
                //マイドキュメント
                _BackFolder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
            }

            _BackFolder = _BackFolder + "\\ハート日誌2バックアップ";


            dialog.InitialDirectory = _BackFolder;

            //複数ファイル表示
            dialog.Multiselect = false;

            // フィルタ
            dialog.Filter = "バックアップ ファイル(.zip)|*.zip|All Files (*.*)|*.*";

            // ダイアログを表示する
            if (dialog.ShowDialog() == true)
            {

                //一時フォルダーを得る
                string _path = Path.GetTempPath();

                //一時フォルダーに<血圧データ２>フォルダーが存在する場合は削除

                string _file = _path + "血圧データ2";
                // A 血圧データ2 folder left in the temp folder by an earlier run is deleted first, so
                // the checks below see only what this archive produced.
                if (Directory.Exists(_file))
                {                    
                    Directory.Delete(_file, true);
                }

                
                //zipファイルを展開する

                try
                {
                    string _zipfile = dialog.FileName;

                    // Entry names in the archive are read with code page 932 rather than the
                    // library's default encoding.
                    ReadOptions options = new ReadOptions { Encoding = System.Text.Encoding.GetEncoding(932) };

                    string _basePath = Path.GetFullPath(_path);
                    // The trailing separator makes the prefix test below exact. With a base of
                    // ...\Temp\, a destination under ...\TempX\ does not start with the base and
                    // is rejected.
                    if (!_basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                    {
                        _basePath = _basePath + Path.DirectorySeparatorChar;
                    }

                    using (var zip = Ionic.Zip.ZipFile.Read(_zipfile, options))
                    {
                        //解凍
                        foreach (ZipEntry e1 in zip)
                        {
                            // Each entry's destination is resolved to a full path, so ".."
                            // segments are applied first. An entry such as "..\x.txt" resolves
                            // outside the base and throws, the catch shows the message and stops
                            // the restore, and any entries already extracted stay in the temp
                            // folder.
                            string _dest = Path.GetFullPath(Path.Combine(_basePath, e1.FileName));
                            if (!_dest.StartsWith(_basePath, StringComparison.OrdinalIgnoreCase))
                            {
                                throw new InvalidDataException("不正なエントリ名です: " + e1.FileName);
                            }
                            // Extract writes each entry under the temp folder with its stored
                            // folder path. The archive therefore needs a top-level 血圧データ2 folder
                            // for the existence check below to pass.
                            e1.Extract(_path);
                        }
                    }


                }
                catch (Exception _e)
                {
                    MessageBox.Show("Zipの展開に失敗しました\n" + _e.Message, "復元", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }

                //zipが展開されているかチェック
                if (Directory.Exists(_file) == false)
                {
                    MessageBox.Show("Zipの展開に失敗しました\n内容を確認してください", "復元", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }


                // These are the same content checks as in the folder restore. On failure, the
                // extracted folder is removed from the temp folder before returning.
                if (Directory.Exists(_file + "\\user1") == false)
                {
                    MessageBox.Show("指定された保存データ(内容)が異常です。", "復元", MessageBoxButton.OK, MessageBoxImage.Error);
                    //一時フォルダーに展開した中身をすべて削除
                    Directory.Delete(_file, true);
                    return;
                }

                if (File.Exists(_file + "\\Profile.xml") == false)
                {

                    MessageBox.Show("指定された保存データ(内容)が異常です。", "復元", MessageBoxButton.OK, MessageBoxImage.Error);
                    //一時フォルダーに展開した中身をすべて削除
                    Directory.Delete(_file, true);
                    return;
                }


                // ● UI ●
                if (MessageBox.Show("データの復元開始します", "復元", MessageBoxButton.OKCancel, MessageBoxImage.Question) != MessageBoxResult.OK)
                {
                    // Cancelling here returns without removing the extracted temp folder. The next
                    // run of this handler deletes it at its start.
                    return;
                }



                //_filetempにあるフォルダー・ファイルと、復元するフォルダーの内容が異なる場合があるので、一度削除してからコピーする。
                string _original = UserClass.GetSaveFolderPath() + "\\血圧データ2";


                try
                {
                    FileSystem.DeleteDirectory(_original, UIOption.OnlyErrorDialogs, RecycleOption.SendToRecycleBin);
                }
                catch (Exception _e)
                {
                    // ● UI ●
                    MessageBox.Show("古い<血圧データ2>フォルダーの削除に失敗しました。\n" + _e.Message, "復元", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }

                //移動
                try
                {


                    //第4引数をfalse "(直下のフォルダーとファイルをすべて削除/置換)が必要" ※第3引数をTrue にすると、同一名のフォルダーがコピーされずエラーが発生する
                    FileSystem.CopyDirectory(_file, _original, false);
                }
                catch (Exception _e)
                {
                    // ● UI ●
                    MessageBox.Show("<血圧データ2>フォルダーの移動に失敗しました。\n" + _e.Message, "復旧", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }

 
                //一時フォルダーの後始末
                Directory.Delete(_file, true);




                // ● UI ●
                MessageBox.Show("データ復旧が正常に完了しました。\n  一度終了しますので再度起動してください", "復旧", MessageBoxButton.OK, MessageBoxImage.Information);



                //一度やめる
                Environment.Exit(0);

            }
        }
        // ============================================




        // ■ === テストプログラム用 === ■
        // --------------------------
        //   テストデータ作成
        private void button1_Click(object sender, RoutedEventArgs e)
        {

            if (MessageBox.Show("テストデータを作成します\n 全てのデータがなくなります。", "テスト", MessageBoxButton.YesNo, MessageBoxImage.Information) != MessageBoxResult.Yes)
            {
                return;
            }

            // -----------------------------------
            //   テスト

            Random _Random = new Random();
            // Records start today and step back one day per pass, 2000 days in all, and each day's
            // record is passed to BloodPresserLog.SetRecData.
            var cdate = DateTime.Today;


            DailyClass _DayData;


            for (int i = 0; i < 2000; i++)
            {
                _DayData = new DailyClass();

                _DayData.朝時間 = "06:00";
                _DayData.朝血圧 = RadamData(_Random);

                _DayData.昼時間 = "12:00";
                _DayData.昼血圧 = RadamData(_Random);

                _DayData.夜時間 = "19:00";
                _DayData.夜血圧 = RadamData(_Random);


                // Next(650, 700) returns 650 to 699, and the integer division drops the last
                // digit, so the weight is always a whole number shown with one decimal place: 683
                // becomes 68, formatted as "68.0".
                string _tai = string.Format("{0:##0.0}", (_Random.Next(650, 700) / 10));
                _DayData.体重 = _tai;


                // A random five-digit number drives the check string. Digits 2 to 5 each give
                // their position number, 1 to 4, when the digit is above 4, or "-" otherwise, and
                // then two "-" are appended. For 57392, the digits 7, 3, 9 and 2 give "1-3-", and
                // the result is "1-3---"; a string of six dashes becomes "".
                string _kome0 = _Random.Next(10000, 100000).ToString();

                string _kome = "";
                if (_kome0[1] > '4')
                {
                    _kome = _kome + "1";
                }
                else
                {
                    _kome = _kome + "-";
                }

                if (_kome0[2] > '4')
                {
                    _kome = _kome + "2";
                }
                else
                {
                    _kome = _kome + "-";
                }

                if (_kome0[3] > '4')
                {
                    _kome = _kome + "3";
                }
                else
                {
                    _kome = _kome + "-";
                }

                if (_kome0[4] > '4')
                {
                    _kome = _kome + "4";
                }
                else
                {
                    _kome = _kome + "-";
                }

                _kome = _kome + "-";
                _kome = _kome + "-";
                if (_kome == "------")
                {
                    _kome = "";
                }

                _DayData.チェック = _kome;


                _DayData.コメント = "";


                _DayData.Holiday = 0;


                _DayData.IsEmpty = false;
                if ((_DayData.朝時間 == "") 
                    && (_DayData.朝血圧 == "")
                    && (_DayData.夜時間 == "") 
                    && (_DayData.夜血圧 == "")
                    && (_DayData.体重 == "")
                    && (_DayData.チェック == "") 
                    && (_DayData.コメント == "")
                    && (_DayData.Holiday == 0))
                {
                    _DayData.IsEmpty = true;
                }

                mainWindow.BloodPresserLog.SetRecData(cdate, _DayData);

                cdate = cdate.AddDays(-1);

            }

        }
        // ============================================



        private string RadamData(Random cRandom)
        {

            // The upper bound of Next is exclusive, so the three values range over 110–149, 65–104
            // and 60–99. Each is right-aligned to width 3, so 128, 92 and 75 give "128/ 92/ 75".
            int _val1 = cRandom.Next(110, 150);
            int _val2 = cRandom.Next(65, 105);
            int _val3 = cRandom.Next(60, 100);

            return string.Format("{0,3}/{1,3}/{2,3}",
                _val1,
                _val2,
                _val3
            );

        }

        // === テストプログラム用 === 

        #endregion




    }
    //-------------------------------------------------------------------------
}
