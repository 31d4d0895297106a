/*
 * Edits the Min, Max and Range values of four static objects on MainWindow (cs最高血圧, cs最低血圧, cs心拍数,
 * cs体重) through twelve text boxes, one row of three per object. Window_Loaded copies the current
 * static values into the boxes and reads the caption of the fourth row from the profile, so
 * mainWindow must be assigned before the window loads. The OK handler checks the rows from top to
 * bottom and assigns each accepted row to its static object. Once every row passes, it saves all
 * four through GetString into the "設定" section and closes. The reset handler only refills the
 * boxes, so nothing is stored until OK succeeds.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Heart2
{
    //-----------------------------------------------------------------------------------------
    public partial class Window1_Tab1_2 : Window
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
        //  コンストラクタ
        public Window1_Tab1_2()
        {
            InitializeComponent();
        }

        // ------------------------------
        //  フォーム・ロード
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {

            // --------------------------
            //   テキストボックス設定
            tx01.Text = MainWindow.cs最高血圧.Min.ToString();
            tx02.Text = MainWindow.cs最高血圧.Max.ToString();
            tx03.Text = MainWindow.cs最高血圧.Range.ToString();

            tx11.Text = MainWindow.cs最低血圧.Min.ToString();
            tx12.Text = MainWindow.cs最低血圧.Max.ToString();
            tx13.Text = MainWindow.cs最低血圧.Range.ToString();

            tx21.Text = MainWindow.cs心拍数.Min.ToString();
            tx22.Text = MainWindow.cs心拍数.Max.ToString();
            tx23.Text = MainWindow.cs心拍数.Range.ToString();

            tx31.Text = MainWindow.cs体重.Min.ToString();
            tx32.Text = MainWindow.cs体重.Max.ToString();
            tx33.Text = MainWindow.cs体重.Range.ToString();

            //数値名称
            int _SubFlag = mainWindow.profile.ReadInt("サブ", "サブ入力", "0");
            // Caption of the fourth row: when the profile's "サブ入力" flag is 0, which is also the
            // default for a missing key, the row reads "体重"; any other value uses the stored "名前",
            // falling back to "その他".
            if (_SubFlag == 0)
            {
                aux.Text = "体重";
            }
            else
            {
                aux.Text = mainWindow.profile.ReadString("サブ", "名前", "その他");
            }


        }
        // ============================================


        #endregion

        // -------------------------------------------------
        #region ■ OKボタン ■ 

        // ------------------------------
        //  数値チェック
        private void Button_Click(object sender, RoutedEventArgs e)
        {

            #region  最高血圧

            int Val;
            // TryParse leaves 0 in the out variable when the text is empty or not an integer, so
            // bad text in a min or max box is caught by the zero test below. The range value is
            // not tested and is stored as parsed, which is 0 for unparsable text.
            int.TryParse(tx01.Text, out Val);
            int dMax;
            int.TryParse(tx02.Text, out dMax);
            int dRange;
            int.TryParse(tx03.Text, out dRange);

            if (Val == 0 || dMax == 0)
            {
                MessageBox.Show("範囲エラー", "最高血圧", MessageBoxButton.OK);
                Keyboard.Focus(tx02);
                return;
            }
            // Min must be strictly below Max: 60 and 220 pass, while 220 and 220 fail. Both error
            // branches put the focus on the max box of the failing row and return without closing
            // the window.
            if (Val >= dMax)
            {
                MessageBox.Show("範囲エラー", "最高血圧", MessageBoxButton.OK);
                Keyboard.Focus(tx02);
                return;
            }
            // Each row is assigned to its static object as soon as it passes, before later rows
            // are checked. If the cs心拍数 row then fails, the two blood-pressure objects have
            // already changed in memory, but nothing has been written to the settings file.
            MainWindow.cs最高血圧.Min = Val;
            MainWindow.cs最高血圧.Max = dMax;
            MainWindow.cs最高血圧.Range = dRange;

            #endregion

            #region  最低血圧

            int.TryParse(tx11.Text, out Val);
            int.TryParse(tx12.Text, out dMax);
            int.TryParse(tx13.Text, out dRange);

            if (Val == 0 || dMax == 0)
            {
                MessageBox.Show("範囲エラー", "最低血圧", MessageBoxButton.OK);
                Keyboard.Focus(tx12);
                return;
            }
            if (Val >= dMax)
            {
                MessageBox.Show("範囲エラー", "最低血圧", MessageBoxButton.OK);
                Keyboard.Focus(tx12);
                return;
            }
            MainWindow.cs最低血圧.Min = Val;
            MainWindow.cs最低血圧.Max = dMax;
            MainWindow.cs最低血圧.Range = dRange;

            #endregion

            #region  脈拍数

            int.TryParse(tx21.Text, out Val);
            int.TryParse(tx22.Text, out dMax);
            int.TryParse(tx23.Text, out dRange);

            if (Val == 0 || dMax == 0)
            {
                MessageBox.Show("範囲エラー", "脈拍数", MessageBoxButton.OK);
                Keyboard.Focus(tx22);
                return;
            }
            if (Val >= dMax)
            {
                MessageBox.Show("範囲エラー", "脈拍数", MessageBoxButton.OK);
                Keyboard.Focus(tx22);
                return;
            }
            MainWindow.cs心拍数.Min = Val;
            MainWindow.cs心拍数.Max = dMax;
            MainWindow.cs心拍数.Range = dRange;

            #endregion

            #region  体重

            int.TryParse(tx31.Text, out Val);
            int.TryParse(tx32.Text, out dMax);
            int.TryParse(tx33.Text, out dRange);

            if (Val == 0 || dMax == 0)
            {
                MessageBox.Show("範囲エラー", "体重", MessageBoxButton.OK);
                Keyboard.Focus(tx32);
                return;
            }
            if (Val >= dMax)
            {
                MessageBox.Show("範囲エラー", "体重", MessageBoxButton.OK);
                Keyboard.Focus(tx32);
                return;
            }
            MainWindow.cs体重.Min = Val;
            MainWindow.cs体重.Max = dMax;
            MainWindow.cs体重.Range = dRange;

            #endregion


            string wVal;

            // This step is reached only after all four rows pass. Each object's GetString result
            // is written under its own key in the "設定" section, and then the window closes.
            wVal = MainWindow.cs最高血圧.GetString();
            mainWindow.SettingFile.WriteString("設定", "最高血圧情報", wVal);
            wVal = MainWindow.cs最低血圧.GetString();
            mainWindow.SettingFile.WriteString("設定", "最低血圧情報", wVal);
            wVal = MainWindow.cs心拍数.GetString();
            mainWindow.SettingFile.WriteString("設定", "脈拍数情報", wVal);
            wVal = MainWindow.cs体重.GetString();
            mainWindow.SettingFile.WriteString("設定", "体重情報", wVal);

            Close();
        }

        // ============================================


        #endregion

        // -------------------------------------------------
        #region ■ 既定値にリセット ■

        // ------------------------------
        //  リセットボタンクリック

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            // These are the default values for every row. They take effect only if OK is pressed
            // afterwards, and each row passes OK's checks because its min is nonzero and below its
            // max.
            tx01.Text = "60";
            tx02.Text = "220";
            tx03.Text = "220";

            tx11.Text = "40";
            tx12.Text = "140";
            tx13.Text = "220";

            tx21.Text = "40";
            tx22.Text = "120";
            tx23.Text = "220";

            tx31.Text = "40";
            tx32.Text = "80";
            tx33.Text = "220";
        }

        #endregion


        #endregion


    }
    //-------------------------------------------------------------------------
}
