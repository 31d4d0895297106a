/*
 * Preview window for the exam-history printout. On load it builds a FixedDocument with one page
 * per block of exam items, renders each page through a size-specific template window chosen by
 * ListType, and shows the result in docViewer. Printing, from the button or the command binding,
 * sends the viewer's document through PrintClass in the mode read from the settings file, then
 * closes the window. Window placement, zoom and pages-across are restored from the profile when
 * the native window is created and written back on closing.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Documents;
using System.Windows.Input;

namespace Heart2
{
    /// <summary>
    /// Tab4_8.xaml の相互作用ロジック
    /// </summary>
    public partial class Tab4_8 : Window
    {
        public MainWindow mainWindow;
        /// <summary>
        /// Handed unchanged, together with Sort, to every page template's DataSet call.
        /// </summary>
        public int DateRp, DateCounter;
        public bool Sort;
        /// <summary>
        /// Selects paper size and orientation: 0 A4, 1 B5, 2 A5, 3 B6, 4 A4 landscape, and any
        /// other value B5 landscape for the title and template. print() maps only 0 to 5.
        /// </summary>
        public int ListType;
        /// <summary>
        /// Offsets passed to PrintClass when pages are built and again, in print modes 1 and 2,
        /// when printing.
        /// </summary>
        public int adjustX, adjustY;
        /// <summary>
        /// Print mode read from the settings file on load. A value of 3 relabels the button, and it
        /// also takes the named-output branch in print(), as any value above 2 does.
        /// </summary>
        int nPrintMethod;
        public Tab4_8()
        {
            DateRp = 0;//検査履歴の日数指定
            DateCounter = 10;//日数の中の回数
            ListType = 0;

            InitializeComponent();
        }
        private void Window_SourceInitialized(object sender, EventArgs e)
        {
            // The native handle exists from SourceInitialized onward, so the style change and the
            // placement restore happen here, before the window is first shown. One bit is cleared
            // from the style value at index -16.
            IntPtr hwnd = new System.Windows.Interop.WindowInteropHelper(this).Handle;

            uint dwStyle = (uint)Win32Class.GetWindowLong(hwnd, -16);
            dwStyle &= ~0x00020000u;
            Win32Class.SetWindowLong(hwnd, -16, dwStyle);

            // プロファイルから復元
            string placement = mainWindow.profile.ReadString("印刷", "ウィンドウ位置8", "");
            // The "8"-suffixed keys are the same ones Window_Closing writes back.
            Win32Class.SetWindowPlacement1(this, placement);
            // プロファイルから復元
            docViewer.Zoom  = mainWindow.profile.ReadDouble1("印刷", "Zoom8", "100.0");
            docViewer.MaxPagesAcross = mainWindow.profile.ReadInt("印刷", "ページ8", "1");
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            nPrintMethod = mainWindow.SettingFile.ReadInt("設定", "印刷モード", "0");
            if (nPrintMethod == 3)
                button1.Content = "保存開始";

            int nPage;
            // Portrait layouts hold 30 items per page and landscape ones 20, and the page count is
            // rounded up. For example, 45 items gives 45/30 + 1 = 2 pages, 60 items gives 2 + 1 −
            // 1 = 2, and 0 items gives 0 pages, which leaves an empty document.
            if (ListType < 4)
            {
                nPage = (mainWindow.tab6.be.ExamItems.Length / 30) + 1;
                if (mainWindow.tab6.be.ExamItems.Length % 30 == 0) nPage--;
            }
            else
            {
                nPage = (mainWindow.tab6.be.ExamItems.Length / 20) + 1;
                if (mainWindow.tab6.be.ExamItems.Length % 20 == 0) nPage--;
            }

            DateTime da = mainWindow.today;

            if (ListType == 0) Title = "検査履歴 A4";
            else if (ListType == 1) Title = "検査履歴 B5";
            else if (ListType == 2) Title = "検査履歴 A5(A4用紙)";
            else if (ListType == 3) Title = "検査履歴 B6(B5用紙)";
            else if (ListType == 4) Title = "検査履歴 A4 横";
            else Title = "検査履歴 B5 横";

            try
            {
                //「docViewer」に読み込む「FixedDocument」を作成
                FixedDocument fixedDoc = new FixedDocument();
                // A fresh template window is created for each page, filled for page index i, and
                // closed once its canvas has been turned into page content.
                for (int i = 0; i < nPage; i++)
                {
                    //出力する帳票のCanvasを取得
                    print_kensa page1 = null;
                    if(ListType == 0)
                        page1 = new Tab4_8_1();//A4.
                    else if(ListType == 1)
                        page1 = new Tab4_8_4();//B5.
                    else if(ListType == 2)
                        page1 = new Tab4_8_2();//A5.
                    else if (ListType == 3)
                        page1 = new Tab4_8_3();//B6.
                    else if (ListType == 4)
                        page1 = new Tab4_8_5();//A4横
                    else
                        page1 = new Tab4_8_6();//B5横
                    page1.mainWindow = mainWindow;
                    page1.Grd1.Children.Clear();
                    page1.DataSet(i, DateRp, DateCounter, Sort);
                    Canvas canvas = page1.Cvs1;

                    //印刷用別ウィンドウ大きさセット(実際の印刷される大きさ)
                    canvas.Height = page1.Height;
                    canvas.Width = page1.Width;
                    fixedDoc.DocumentPaginator.PageSize = new Size(canvas.Width, canvas.Height);

                    //ページ出力用の1ページ分の型「PageContent」を生成して内容一覧帳票に追加
                    PageContent page = PrintClass.CreatePage(nPrintMethod, canvas, adjustX, adjustY);
                    fixedDoc.Pages.Add(page);
                    fixedDoc.Name = "検査履歴データ";
                    page1.Close();
                }
                //「docViewer」に内容一覧帳票を読み込む
                this.docViewer.Document = fixedDoc;
                // 親のサイズに合わせる
                docViewer.FitToWidth();
            }
            catch (Exception ex)
            {
                // The exception text is cut to 1024 characters for the message box. Since the
                // assignment to docViewer sits inside the try, no document is shown after a
                // failure.
                string s = ex.ToString();
                if (s.Length > 1024)
                    s = s.Substring(0, 1024);
                System.Windows.MessageBox.Show(s, "検査履歴印刷", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// The routed print command runs the same print path as the print button.
        /// </summary>
        private void CommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            e.Handled = false;
            print();
        }
        private void print()
        {
            // 待ち時間カーソルを表示する
            this.Cursor = System.Windows.Input.Cursors.Wait;
            System.Console.Beep(400, 100);


            // nPrintType is 0 for the A-series sizes and 1 for the B-series, and nFixedDoc is 1
            // only for the two landscape types. Both values go to every PrintClass call.
            int nPrintType = 0;
            int nFixedDoc = 0;
            if (ListType == 0) nPrintType = 0;//A4
            if (ListType == 1) nPrintType = 1;//B5
            if (ListType == 2) nPrintType = 0;//A5
            if (ListType == 3) nPrintType = 1;//B6
            if (ListType == 4) nPrintType = 0;//A4横
            if (ListType == 5) nPrintType = 1;//B5横

            if (ListType == 4) nFixedDoc = 1;
            if (ListType == 5) nFixedDoc = 1;

            PrintClass printClass = new PrintClass();

            // Modes 0 and 2 reset the cursor before the call, while mode 1 keeps the wait cursor
            // until the call returns. PrinterName is passed by ref, so the call can store a
            // printer name back on mainWindow.
            if (nPrintMethod == 0)//プリンタモード
            {
                this.Cursor = null;
                printClass.PrintExec(this.docViewer, ref mainWindow.PrinterName, nPrintType, nFixedDoc);

            }
            else if (nPrintMethod == 1)//既定
            {
                printClass.PrintExec1(this.docViewer, nPrintType, nFixedDoc, new System.Windows.Point(adjustX, adjustY));
            }
            else if (nPrintMethod == 2)//プリバー
            {
                this.Cursor = null;
                printClass.PrintExec(this.docViewer, nPrintType, nFixedDoc, new System.Windows.Point(adjustX, adjustY));
            }
            else//PDF三連物
            {
                // The remaining modes build an output name from the size; for example, ListType 4
                // gives "検査履歴A4横", and a ListType outside 0 to 5 leaves the suffix empty.
                String str = "";
                if (ListType == 0) str = "A4";
                if (ListType == 1) str = "B5";
                if (ListType == 2) str = "A5";
                if (ListType == 3) str = "B6";
                if (ListType == 4) str = "A4横";
                if (ListType == 5) str = "B5横";


                printClass.PrintExec(this.docViewer, "検査履歴" + str, nPrintType, nFixedDoc);
            }

            // The window closes after every print attempt, whichever mode ran.
            this.Cursor = null;
            Close();
        }
        // ウィンドウが閉じられる直前に発生
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // プロファイルに保存する
            string placement = Win32Class.SaveWindowPlacement1(this);
            // Saves, under the same keys, the three values that Window_SourceInitialized restores.
            mainWindow.profile.WriteString("印刷", "ウィンドウ位置8", placement);
            mainWindow.profile.WriteDouble1("印刷", "Zoom8", this.docViewer.Zoom);
            mainWindow.profile.WriteInt("印刷", "ページ8", this.docViewer.MaxPagesAcross);
        }
        //印刷ボタン
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            print();
        }
        //閉じる
        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
