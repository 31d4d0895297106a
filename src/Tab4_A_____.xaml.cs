/*
 * Shows a print preview of a medication-notebook sheet, then prints or saves it according to the
 * print mode in the settings file. The caller sets mainWindow, ListType, face and adjustX/adjustY
 * before the window loads. Window_Loaded picks one of four layout windows by ListType and has it
 * draw through DataSet. It turns that window's canvas into a page with PrintClass.CreatePage,
 * adding a second page when face is FACE_ON_REVERSE. print() hands the previewed document to the
 * PrintClass call chosen by the mode and closes the window. Window placement and zoom are read
 * from mainWindow.profile on SourceInitialized and written back on Closing.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

using System.Windows.Xps;
using System.Windows.Xps.Packaging;
using System.Windows.Xps.Serialization;
using System.IO.Packaging;

namespace Heart2
{
    /// <summary>
    /// Tab4_A.xaml の相互作用ロジック
    /// </summary>
    public partial class Tab4_A : Window
    {
        /// <summary>
        /// Must be set before the window is shown, because SourceInitialized, Loaded and Closing
        /// all read its profile or SettingFile.
        /// </summary>
        public MainWindow mainWindow;
        /// <summary>
        /// ListType 0, 1 and 2 choose the A4, B5 and A5 layouts, and any other value the B6 one.
        /// face is passed to DataSet, and adjustX/adjustY go to CreatePage and to two of the print
        /// paths.
        /// </summary>
        public int face,ListType,adjustX,adjustY;
        /// <summary>
        /// Print mode read in Window_Loaded; it decides how CreatePage builds pages and which
        /// branch print() takes.
        /// </summary>
        int nPrintMethod;


        /// <summary>
        /// Runs once the native window handle exists, which the style change below needs.
        /// </summary>
        private void Window_SourceInitialized(object sender, EventArgs e)
        {
            System.Windows.Interop.WindowInteropHelper helper = new System.Windows.Interop.WindowInteropHelper(this);
            IntPtr h = helper.Handle;   // ウィンドウハンドル
            uint style = (uint)Win32Class.GetWindowLong(h, Win32Class.GWL_STYLE);
            uint excl_style = 0x00020000;   // WS_MINIMIZEBOX
            // Masking out the WS_MINIMIZEBOX bit leaves every other style bit as it was and
            // removes the minimize button.
            style = style & (~excl_style);
            Win32Class.SetWindowLong(h, Win32Class.GWL_STYLE, style);

            // 保存しておいたウインドウ位置を復帰させる
            string s = mainWindow.profile.ReadString("印刷", "ウィンドウ位置A", "");
            Win32Class.SetWindowPlacement1(this, s);

            // Falls back to 100.0 when no zoom has been stored yet.
            docViewer.Zoom = mainWindow.profile.ReadDouble1("印刷", "ZoomA", "100.0");
        }

        public Tab4_A()
        {
            InitializeComponent();
            // Defaults stay at A4 with no offset unless the caller overrides them before Show.
            ListType=0;         // A:4
            adjustX = adjustY = 0;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            nPrintMethod = mainWindow.SettingFile.ReadInt("設定", "印刷モード", "0");
            // Mode 3 ends in print()'s save branch, so the button caption is changed to match.
            if (nPrintMethod == 3)
            {
                button1.Content = "保存開始";
            }

            Canvas Cvs1;
            print_okusuri w = null;

            try
            {
                if (ListType == 0)
                {
                    w = new Tab4_A_1();
                    this.Title = "お薬手帳用紙 A4";
                }
                else if (ListType == 1)
                {
                    w = new Tab4_A_2();
                    this.Title = "お薬手帳用紙 B5";
                }
                else if (ListType == 2)
                {
                    w = new Tab4_A_3();
                    this.Title = "１お薬手帳用紙 A5";
                }
                else
                {
                    w = new Tab4_A_4();
                    this.Title = "お薬手帳用紙 B6";
                }

                // The layout window reads mainWindow while drawing, so it is assigned before
                // DataSet.
                w.mainWindow = this.mainWindow;
                w.Grd1.Children.Clear();
                w.DataSet(face);                        // 画面作成
                Cvs1 = w.Cvs1;
                // The canvas takes the layout window's declared size, which then becomes the page
                // size of the document below.
                Cvs1.Height = ((Window)w).Height;
                Cvs1.Width = ((Window)w).Width;

                // 印刷物作成
                FixedDocument flowDoc = new FixedDocument();
                flowDoc.DocumentPaginator.PageSize = new System.Windows.Size(Cvs1.Width, Cvs1.Height);

                // コンテンツを作成して返す
                PageContent tgt = PrintClass.CreatePage(nPrintMethod, Cvs1,adjustX,adjustY);

                // コンテンツを FixedDocument に追加
                flowDoc.Pages.Add(tgt);
                ((Window)w).Close();

                // A second page is added only for FACE_ON_REVERSE, built from a fresh layout
                // instance because the first one has already been closed.
                if (face == (int)TYPE_PRINT_FACE.FACE_ON_REVERSE)
                {
                    // 裏面作成
                    print_okusuri w1 = null;
                    if (ListType == 0)
                    {
                        w1 = new Tab4_A_1();
                    }
                    else if (ListType == 1)
                    {
                        w1 = new Tab4_A_2();
                    }
                    else if (ListType == 2)
                    {
                        w1 = new Tab4_A_3();
                    }
                    else
                    {
                        w1 = new Tab4_A_4();
                    }

                    w1.mainWindow = this.mainWindow;
                    w1.Grd1.Children.Clear();
                    // The back page is always drawn with FACE_SURFACE, whatever face was passed
                    // in.
                    w1.DataSet((int)TYPE_PRINT_FACE.FACE_SURFACE);                        // 画面作成
                    Cvs1 = w1.Cvs1;
                    Cvs1.Height = ((Window)w1).Height;
                    Cvs1.Width = ((Window)w1).Width;

                    // コンテンツを作成して返す
                    PageContent tgt1 = PrintClass.CreatePage(nPrintMethod, Cvs1, adjustX, adjustY);

                    // コンテンツを FixedDocument に追加
                    flowDoc.Pages.Add(tgt1);
                    ((Window)w1).Close();
                }

                flowDoc.Name = "お薬手帳用紙";

                docViewer.Document = flowDoc;
                // Loaded runs after SourceInitialized, so this fit replaces the restored zoom on
                // display.
                docViewer.FitToWidth();
            }

            catch (Exception err)
            {
                string s = err.ToString();
                // Keeps the error box readable by cutting a long exception text, stack trace
                // included, to its first 1024 characters.
                if (s.Length > 1024)
                {
                    s = s.Substring(0, 1024);
                }
                MessageBox.Show(s, "薬手帳用紙", MessageBoxButton.OK, MessageBoxImage.Error);
            }

        }

        private void CommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // Leaving Handled false lets the command keep routing after printing is started.
            e.Handled = false;
            print();
        }

        /// <summary>
        /// Picks font kind and separation flags from ListType, calls the PrintClass method for the
        /// current mode, then closes the preview.
        /// </summary>
        private void print()
        {

            this.Cursor = Cursors.Wait;
            Console.Beep(400, 100);
            int nKindFont = 0;
            int sep = 0;

            // Resulting pairs (nKindFont, sep): A4 (0,0), B5 (1,1), A5 (0,1), B6 (1,1). A ListType
            // outside 0–3 leaves both at 0.
            if (ListType == 0) nKindFont = 0;       // A4
            if (ListType == 1) nKindFont = 1;       // B5
            if (ListType == 2) nKindFont = 0;       // A5
            if (ListType == 3) nKindFont = 1;        // B6

            if (ListType == 1) sep = 1;         // B5
            if (ListType == 2) sep = 1;        // A5
            if (ListType == 3) sep = 1;         // B6

            PrintClass pt = new PrintClass();
            if (nPrintMethod == (int)PRINT_METHOD.USE_XPS)
            {
                // The wait cursor is cleared before this call. The no-dialog branch keeps it until
                // its call returns.
                this.Cursor = null;
                pt.PrintExec(docViewer,ref mainWindow.PrinterName, nKindFont,sep);

            }
            else if (nPrintMethod == (int)PRINT_METHOD.USE_XPS_NO_DIALOG)
            {
                pt.PrintExec1(docViewer, nKindFont,sep,new Point(adjustX,adjustY));                
            }
            else if (nPrintMethod == (int)PRINT_METHOD.USE_PRINTER)
            {
                this.Cursor = null;
                pt.PrintExec(docViewer, nKindFont, sep, new Point(adjustX, adjustY));
            }
            else
            {    // nPrintMethod == 3
                // Every mode other than the three matched above lands here and saves under a name
                // built from the sheet size.
                string nn = "";
                if (ListType == 0) nn = "A4";
                if (ListType == 1) nn = "B5";
                if (ListType == 2) nn = "A5";
                if (ListType == 3) nn = "B6";

                // With ListType 1 and FACE_ON_REVERSE, for example, the name becomes "お薬手帳B5_".
                if (face == (int)TYPE_PRINT_FACE.FACE_ON_REVERSE)
                {
                    nn += "_";
                }
                pt.PrintExec(docViewer,"お薬手帳"+nn, nKindFont,sep);

            }
            this.Cursor = null;
            // Closing also fires Window_Closing, which stores placement and zoom.
            this.Close();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            print();
        }

        /// <summary>
        /// Only the position is converted from mm. fontSize and wide are used as device-independent
        /// units as given.
        /// </summary>
        public static void TextMM(Canvas canvas, double x, double y, string tx1, double fontSize, double wide, Brush brush, string FontFamily = "", TextAlignment Alignment = TextAlignment.Left)
        // 座標をｍｍで指定

        {
            TextBlock Rk1 = new TextBlock();
            Rk1.FontSize = fontSize;
            // An empty name keeps the inherited font.
            if (FontFamily != "")
            {
                Rk1.FontFamily = new System.Windows.Media.FontFamily(FontFamily);
            }
            Rk1.Text = tx1;
            Rk1.Margin = new Thickness(MMtoDOT(x), MMtoDOT(y), 0, 0);
            Rk1.Width = wide;
            Rk1.TextAlignment = Alignment;
            Rk1.Foreground = brush;

            canvas.Children.Add(Rk1);
        }

        /// <summary>
        /// At 96 dots per inch, 25.4 mm gives 96 and 99 mm gives about 374.2.
        /// </summary>
        public static double MMtoDOT(double mm)
        {
            return ((mm * 96d) / (25.4d));
        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // ウインドウ位置・サイズを保存する
            string s = Win32Class.SaveWindowPlacement1(this);
            // Written under the same keys that SourceInitialized reads, so the next preview
            // reopens in this place.
            mainWindow.profile.WriteString("印刷", "ウィンドウ位置A", s);
            mainWindow.profile.WriteDouble1("印刷", "ZoomA", docViewer.Zoom);

        }
    }
}
