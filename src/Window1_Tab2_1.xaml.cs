/*
 * Dialog that chooses the folder containing the data folder. On load it shows the current
 * UserClass.GetSaveFolderPath value, and the user can browse or reset to Documents. On OK it
 * checks the path, stores it in the application setting SaveFolder, saves the settings and closes
 * with DialogResult true. Only the OK handler writes the setting.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using WinForms = System.Windows.Forms;

namespace Heart2
{
    //-----------------------------------------------------------------------------------------
    public partial class Window1_Tab2_1 : Window
    {
        // -------------------------------------------------
        #region ■ Window ■

        // --------------------------
        //   初期化
        public Window1_Tab2_1()
        {
            InitializeComponent();
        }
        // ============================================



        // --------------------------
        //   フォームロード
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {

            textBox9.Text = UserClass.GetSaveFolderPath();
        }
        // ============================================



        // --------------------------
        //   OKボタン
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            string _Fol = textBox9.Text;

            // An empty box means Documents. A path that does not exist shows an error and keeps
            // the dialog open.
            if (_Fol == "")
            {
                _Fol = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            }

            if (!Directory.Exists(_Fol))
            {
                MessageBox.Show("指定されたフォルダーが見つかりません", "データフォルダー", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            DirectoryInfo _FolderInfo = new DirectoryInfo(_Fol);
            // If 血圧データ2 itself is picked, with an ASCII or a full-width 2, its parent is stored,
            // since the setting names the folder that contains the data folder.
            if ((_FolderInfo.Name == "血圧データ2") || (_FolderInfo.Name == "血圧データ２"))
            {
                // 血圧データ２が選択された。
                _Fol = Directory.GetParent(_Fol).ToString();
            }

            Heart2.Properties.Settings.Default.SaveFolder = _Fol;
            Heart2.Properties.Settings.Default.Save();
            // Setting DialogResult on a window opened with ShowDialog closes it and makes
            // ShowDialog return true.
            DialogResult = true;
        }
        // ============================================

        // --------------------------
        //   フォルダ選択ボタン
        private void button1_Click(object sender, RoutedEventArgs e)
        {


            using (WinForms.FolderBrowserDialog oDialog = new WinForms.FolderBrowserDialog())
            {
                oDialog.Description = "フォルダーを選択してください。" +
                "\n\n初期値 : " + System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);

                if (oDialog.ShowDialog() == WinForms.DialogResult.OK)
                {
                    string _note = oDialog.SelectedPath;

                    // Unlike the OK handler, this replaces a selection that does not exist with
                    // Documents without showing an error.
                    if (!System.IO.Directory.Exists(_note))
                    {
                        _note = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                    }

                    DirectoryInfo _FolderInfo = new DirectoryInfo(_note);
                    if ((_FolderInfo.Name == "血圧データ2") || (_FolderInfo.Name == "血圧データ２"))
                    {
                        // 血圧データ２が選択された。
                        _note = Directory.GetParent(_note).ToString();
                    }

                    textBox9.Text = _note;

                }
            }


        }
        // ============================================

        // --------------------------
        //   マイドキュメントフォルダー
        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            textBox9.Text = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);

        }
        // ============================================


        #endregion



    }
    //-------------------------------------------------------------------------
}
