/*
 * Shows a print preview of a record sheet, then prints or saves it. Before the window opens, the
 * caller sets mainWindow, dt, ListType, ItemType and the adjust offsets. SourceInitialized
 * restores placement and zoom from mainWindow.profile. Loaded picks a sheet window by ListType,
 * fills it for dt, moves its canvas onto a FixedDocument page and shows that in docViewer, adding
 * a second page for ListType 3. The print button or command hands docViewer to PrintClass
 * according to the print mode read in Loaded, then closes the window; Closing writes placement and
 * zoom back under the same keys.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Annotations;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Interop;

namespace Heart2
{
    /// <summary>
    /// Tab4_B.xaml の相互作用ロジック
    /// </summary>
    public partial class Tab4_B : Window
    {
        public MainWindow mainWindow;
        public DateTime dt;
        /// <summary>
        /// Loaded handles four values: 0 and 1 as noted here, plus 2 and 3 for the front and back
        /// of the three-measurement A4 sheet.
        /// </summary>
        public int ListType;    //印刷タイプ　0--A4 1--B5
        public int ItemType;    //印刷項目タイプ　A4の時  0--習慣化11項目 1--B5習慣化8項目 別指定 B5
                                //2--ミニマム6項目
        public int adjustX;
        public int adjustY;
        /// <summary>
        /// Set only in Window_Loaded, so print depends on Loaded having run. 0 prints to
        /// mainWindow's printer, 1 and 2 take other PrintClass paths, and any other value,
        /// including 3, saves.
        /// </summary>
        int nPrintMethod;
        public Tab4_B()
        {
            InitializeComponent();
            this.ListType = 0;
            this.adjustX = 0;
            this.adjustY = 0;
        }

        private void Window_SourceInitialized(object sender, EventArgs e)
        {
            // The handle already exists at SourceInitialized, before the window is shown, so
            // clearing the minimize-box bit here keeps that button from ever appearing.
            IntPtr hwnd = new WindowInteropHelper(this).Handle;
            uint style = (uint)(int)Win32Class.GetWindowLong(hwnd, Win32Class.GWL_STYLE);     //ウィンドウのスタイル

            style &= ~0x00020000u; //最小化ボタンを表示しない
            Win32Class.SetWindowLong(hwnd, Win32Class.GWL_STYLE, style);

            //前回のサイズを復元するように変更します
            string placement = this.mainWindow.profile.ReadString("印刷", "ウィンドウ位置B", "");
            Win32Class.SetWindowPlacement1(this, placement);

            this.docViewer.Zoom = this.mainWindow.profile.ReadDouble1("印刷", "ZoomB", "100.0");

        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            nPrintMethod = this.mainWindow.SettingFile.ReadInt("設定", "印刷モード", "0");

            //保存用ボタン表示
            if (nPrintMethod == 3)
            {
                // Mode 3 saves instead of printing, so the button label reflects that.
                button1.Content = "保存開始";
            }
            
            try
            {

                print_youshi2 pw = null;
                // Each branch picks a sheet class and a title; any ListType outside 0 to 2 falls
                // through to the back of the three-measurement sheet.
                if (ListType == 0) //A4　記録用紙
                {
                    pw = new Tab4_B_1();
                    
                    this.Title = "A4 お薬服用記録用紙";
                }
                else if (ListType == 1) //B5 記録用
                {
                    pw = new Tab4_B_2();
                    this.Title = "B5 お薬服用記録用紙";
                }
                else if (ListType == 2)	//３回計測用 A4 表面
                {
                    pw = new Tab4_5_2();
                    this.Title = "３回計測用 A4　記録用紙1";
                }
                else    //３回計測用 A4 裏面
                {
                    pw = new Tab4_5_4();
                    this.Title = "３回計測用 A4　記録用紙2";
                }

                pw.mainWindow = this.mainWindow; //親ウィンドウを指定します
                // Grd1 is cleared before DataSet fills the sheet for dt; DataSet gets 0 here and 1
                // for the extra back page below.
                pw.Grd1.Children.Clear();
                pw.ItemType = ItemType;
                pw.DataSet(dt, 0);

                // Only the sheet's canvas is used, and the sheet window's size becomes the page
                // size: a window of 794 by 1123 gives a page of that size.
                Canvas cvs = pw.Cvs1; //Canvas をページにセットする方法だと綺麗

                //印刷ページサイズ指定
                cvs.Height = pw.Height;
                cvs.Width = pw.Width;
                //印刷ページ数指定
                FixedDocument pagedoc = new FixedDocument();
                pagedoc.DocumentPaginator.PageSize = new Size(cvs.Width, cvs.Height);

                PageContent pg = PrintClass.CreatePage(nPrintMethod, cvs, adjustX, adjustY);

                pagedoc.Pages.Add(pg);

                // ListType 3 gets a second page from a new Tab4_5_4 filled with DataSet(dt, 1).
                // PageSize is set again from that canvas, so the second page's size is the one
                // that remains.
                if (ListType == 3)	//３回計測用 A4 裏面
                {
                    print_youshi pc = new Tab4_5_4();

                    pc.mainWindow = this.mainWindow;
                    pc.Grd1.Children.Clear();
                    pc.DataSet(dt, 1);

                    Canvas cvs1 = pc.Cvs1; //Canvas をページにセットする方法だと綺麗

                    //印刷ページサイズ指定
                    cvs1.Height = pc.Height;
                    cvs1.Width = pc.Width;

                    pagedoc.DocumentPaginator.PageSize = new Size(cvs1.Width, cvs1.Height);
                    PageContent pg1 = PrintClass.CreatePage(nPrintMethod, cvs1, adjustX, adjustY);

                    pagedoc.Pages.Add(pg1);

                    // The helper windows are closed once their canvases are inside the document's
                    // pages.
                    pc.Close();
                }

                pagedoc.Name = "記録用紙";
                docViewer.Document = pagedoc;
                docViewer.FitToWidth();
                pw.Close();

            }
            catch (Exception ex)
            {
                string err = ex.ToString();
                // Long exception texts are cut so the message box stays readable: a 3000-character
                // trace shows only its first 1024 characters.
                if (err.Length > 1024)
                {
                    err = err.Substring(0, 1024);
                }
                MessageBox.Show(err, "記録用紙", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        private void CommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // Leaving Handled false lets the routed command keep routing after the print starts.
            e.Handled = false;
            print();
        }
        private void print()
        {
            this.Cursor = Cursors.Wait;

            Console.Beep(1000, 150);

            // side is 1 only for B5 (ListType 1) and 0 otherwise; mode is 1 only for ListType 2.
            int side = 0;
            int mode = 0;
            if (ListType == 0)	//A4　記録用紙
            {
                side = 0;
            }

            if (ListType == 1)	//B5　記録用紙
            {
                side = 1;
            }

            if (ListType == 2) //3回計測用 A4 表面
            {
                side = 0;
            }

            if (ListType == 2) //3回計測用 A4 表面
            {
                mode = 1;
            }

            if (ListType == 3) //3回計測用 A4 裏面
            {
                side = 0;
            }

            PrintClass pr = new PrintClass();

            if(nPrintMethod == 0)   //直接指定プリンタに印刷
            {
                this.Cursor = null;
                // PrinterName is passed by ref, so PrintExec can write a printer choice back into
                // mainWindow.
                pr.PrintExec(this.docViewer, ref mainWindow.PrinterName, side, mode);
            }
            else if(nPrintMethod == 1)
            {
                pr.PrintExec1(this.docViewer, side, mode, new Point(adjustX, adjustY));
            }
            else if(nPrintMethod == 2)
            {
                this.Cursor = null;
                pr.PrintExec(this.docViewer, side, mode, new Point(adjustX, adjustY));
            }
            else
            {
                // In save mode the file name gets a suffix from ListType, giving names such as
                // 記録用紙A4 or 記録用紙3回2.
                string txt = "";
                //保存モード
                if (ListType == 0)   //A4　記録用紙
                {
                    txt = "A4";
                }
                if (ListType == 1)	//B5　記録用紙
                {
                    txt = "B5";
                }
                if (ListType == 2) //3回計測用 A4 表面
                {
                    txt = "3回1";
                }
                if (ListType == 3) //3回計測用 A4 裏面
                {
                    txt = "3回2";
                }
                pr.PrintExec(this.docViewer, "記録用紙" + txt, side, mode);

                
            }

            this.Cursor = null;

            // The preview closes after every print or save, so printing again needs a new window.
            this.Close();

        }
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // Written under the same keys SourceInitialized reads, so the next preview reopens
            // with this placement and zoom.
            string placement = Win32Class.SaveWindowPlacement1(this);
            this.mainWindow.profile.WriteString("印刷", "ウィンドウ位置B", placement);

            this.mainWindow.profile.WriteDouble1("印刷", "ZoomB", docViewer.Zoom);
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            print();
        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            // Closes without printing; Window_Closing still saves placement and zoom.
            Close();
        }
    }
}
