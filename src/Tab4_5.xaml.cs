/*
 * Shows a print preview of one record sheet, chosen by ListType, for the date dt, and then prints
 * or saves it. The caller sets mainWindow, dt, ListType and the adjust offsets before showing the
 * window. SourceInitialized restores the saved position and zoom, and Loaded builds a
 * FixedDocument from the sheet's canvas, with two pages for ListType 3. print sends the document
 * through PrintClass using the print mode read in Loaded and then closes the window, and Closing
 * saves position and zoom back to the profile.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Interop;

namespace Heart2
{
    public partial class Tab4_5 : Window
    {
        public MainWindow mainWindow;
        public DateTime dt;
        public int ListType;  // 0:A4 1:B5 2:３回計測1 3:３回計測2

        /// <summary>
        /// Offsets passed to PrintClass when pages are built and, as a Point, by the real-size and
        /// margin print modes.
        /// </summary>
        public int adjustX;
        public int adjustY;

        /// <summary>
        /// Print mode from the settings file, read in Window_Loaded, so print relies on Loaded
        /// having run; 3 saves instead of printing.
        /// </summary>
        int nPrintMethod = 0;

        public Tab4_5()
        {
            InitializeComponent();
            ListType = 0;
            adjustX = 0;
            adjustY = 0;
    }

        private void Window_SourceInitialized(object sender, EventArgs e)
        {
            // 最小化ボタンを非表示へ
            IntPtr hWnd = new WindowInteropHelper(this).Handle;
            // -16 is GWL_STYLE and 0x00020000 is WS_MINIMIZEBOX; clearing that bit removes the
            // minimize button.
            uint style = (uint)(int)Win32Class.GetWindowLong(hWnd, -16);
            style &= ~0x00020000u;
            Win32Class.SetWindowLong(hWnd, -16, style);

            // Restores the placement and zoom that Window_Closing saved under ウィンドウ位置5 and Zoom5.
            string s = mainWindow.profile.ReadString("印刷", "ウィンドウ位置5", "");
            Win32Class.SetWindowPlacement1(this, s);
            docViewer.Zoom = mainWindow.profile.ReadDouble1("印刷", "Zoom5", "100.0");
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            nPrintMethod = mainWindow.SettingFile.ReadInt("設定", "印刷モード", "0");
            if (nPrintMethod == 3)//印刷→保存
            {
                button1.Content = "保存開始";
            }
            Canvas canvas1 = null;
            print_youshi p_yoshi = null;
            try
            {
                // Each ListType maps to one sheet class, and any value other than 0, 1 or 2 gets
                // the second three-measurement sheet.
                if (ListType == 0)
                {
                    p_yoshi = new Tab4_5_1();
                    this.Title = "１回計測用 A4　記録用紙";
                }
                else if (ListType == 1)
                {
                    p_yoshi = new Tab4_5_3();
                    this.Title = "１回計測用 B5　記録用紙";
                }
                else if (ListType == 2)
                {
                    p_yoshi = new Tab4_5_2();
                    this.Title = "３回計測用 A4　記録用紙1";
                }
                else
                {
                    p_yoshi = new Tab4_5_4();
                    this.Title = "３回計測用 A4　記録用紙2";
                }

                p_yoshi.mainWindow = mainWindow;
                p_yoshi.Grd1.Children.Clear();
                // The sheet is filled for dt as page 0, and only its canvas is used, sized to the
                // sheet window; that window is closed once the document is built.
                p_yoshi.DataSet(dt, 0);
                canvas1 = p_yoshi.Cvs1;
                canvas1.Height = ((Window)p_yoshi).Height;
                canvas1.Width = ((Window)p_yoshi).Width;

                FixedDocument document = new FixedDocument();
                // The document's page size follows the canvas, and for ListType 3 it is set again
                // from the second canvas.
                document.DocumentPaginator.PageSize = new Size(canvas1.Width, canvas1.Height);

                PageContent p1 = PrintClass.CreatePage(nPrintMethod, canvas1, adjustX, adjustY);
                document.Pages.Add(p1);
                if (ListType == 3)
                {
                    print_youshi p_yoshi2 = new Tab4_5_4();
                    p_yoshi2.mainWindow = mainWindow;
                    p_yoshi2.Grd1.Children.Clear();
                    p_yoshi2.DataSet(dt, 1);//2ページ目
                    Canvas canvas2 = p_yoshi2.Cvs1;
                    canvas2.Height = ((Window)p_yoshi2).Height;
                    canvas2.Width = ((Window)p_yoshi2).Width;
                    document.DocumentPaginator.PageSize = new Size(canvas2.Width, canvas2.Height);

                    PageContent p2 = PrintClass.CreatePage(nPrintMethod, canvas2, adjustX, adjustY);
                    document.Pages.Add(p2);
                    ((Window)p_yoshi2).Close();
                }
                document.Name = "記録用紙";
                docViewer.Document = document;
                docViewer.FitToWidth();
                ((Window)p_yoshi).Close();
            }
            catch (Exception e1)
            {
                string s = e1.ToString();
                if (s.Length > 1024) s = s.Substring(0, 1024);
                MessageBox.Show(s, "記録用紙", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Print command binding: it leaves the command unhandled and runs the same print path as
        /// the print button.
        /// </summary>
        private void CommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            e.Handled = false;
            print();
        }

        private void print()
        {
            this.Cursor = System.Windows.Input.Cursors.Wait;
            Console.Beep(1000, 150);
            // Extra adjustments passed to every print path: B5 (1) gets AddAW 1, the first
            // three-measurement sheet (2) gets AddAH 1, and all other sheets keep 0.
            int AddAW = 0;
            int AddAH = 0;
            if (ListType == 0) AddAW = 0;
            if (ListType == 1) AddAW = 1;
            if (ListType == 2) AddAW = 0;
            if (ListType == 2) AddAH = 1;
            if (ListType == 3) AddAW = 0;

            PrintClass p1 = new PrintClass();
            if (nPrintMethod == 0)//シンプル
            {
                this.Cursor = null;
                // PrinterName is passed by reference, so PrintExec may update the printer name
                // kept on mainWindow.
                p1.PrintExec(docViewer, ref mainWindow.PrinterName, AddAW, AddAH);
            }
            else if (nPrintMethod == 1)//実寸
            {
                p1.PrintExec1(docViewer, AddAW, AddAH, new Point(adjustX, adjustY));
            }
            else if (nPrintMethod == 2)//余白
            {
                this.Cursor = null;
                p1.PrintExec(docViewer, AddAW, AddAH, new Point(adjustX, adjustY));
            }
            else //印刷→保存
            {
                // Mode 3 names the output 記録用紙 followed by the sheet type, as in 記録用紙B5.
                string strPrintName = "";
                if (ListType == 0) strPrintName = "A4";
                if (ListType == 1) strPrintName = "B5";
                if (ListType == 2) strPrintName = "3回1";
                if (ListType == 3) strPrintName = "3回2";
                p1.PrintExec(docViewer, "記録用紙" + strPrintName, AddAW, AddAH);
            }
            this.Cursor = null;
            // The window closes after every print path.
            Close();
        }

        /// <summary>
        /// Saves placement and zoom so that SourceInitialized restores them the next time the
        /// window opens.
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            string sPosition;
            sPosition = Win32Class.SaveWindowPlacement1(this);
            mainWindow.profile.WriteString("印刷", "ウィンドウ位置5", sPosition);
            mainWindow.profile.WriteDouble1("印刷", "Zoom5", docViewer.Zoom);
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            this.print();
        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
