/*
 * Builds a one-page print preview of the distribution charts, prints it, and keeps the preview
 * window's placement, zoom and pages-across count between uses. The caller sets mainWindow,
 * ListType and the adjust offsets before showing the window. SourceInitialized restores the saved
 * view. Loaded picks one of four layout windows by ListType, fills its charts through DataSet, and
 * turns its canvas into a FixedDocument page for docViewer. The print button or print command
 * sends that document through PrintClass in the mode read from the settings file, then closes the
 * window, and Closing writes the view state back.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Printing;

namespace Heart2
{
    /// <summary>
    /// Tab4_K.xaml の相互作用ロジック
    /// </summary>
    public partial class Tab4_K : Window
    {
        /// <summary>
        /// Must be set before the window is shown, because SourceInitialized, Loaded, Closing and
        /// DataSet all read its profile, settings and log data without a null check.
        /// </summary>
        public MainWindow mainWindow;
        /// <summary>
        /// Also chooses the layout class, the title and, in print, the orientation; Loaded gives
        /// any value outside 0 to 3 the B6 title and layout.
        /// </summary>
        public int ListType = 0; //0=A4, 1=B5, 2=A5, 3=B6
        /// <summary>
        /// Offsets go to PrintClass when the page is created, and again as a Point in print modes 1
        /// and 2.
        /// </summary>
        public int adjustX = 0;
        public int adjustY = 0;
        /// <summary>
        /// Read from the settings file in Loaded; print tests 0, 1 and 2, and any other value takes
        /// the last branch.
        /// </summary>
        private int nPrintMethod = 0;

        public Tab4_K()
        {
            InitializeComponent();
        }

        private void Window_SourceInitialized(object sender, EventArgs e)
        {
            // The native handle only exists from SourceInitialized on, so the style is edited here
            // and not in the constructor.
            IntPtr hWnd = new System.Windows.Interop.WindowInteropHelper(this).Handle;
            uint style = (uint)(int)Win32Class.GetWindowLong(hWnd, (int)Win32Class.GWL.GWL_STYLE);
            // The mask clears a single bit and keeps every other style bit as read.
            style = style & 0xFFFDFFFFu; //WS_MINIMIZEBOXを削除
            Win32Class.SetWindowLong(hWnd, (int)Win32Class.GWL.GWL_STYLE, style);

            //Winow位置復元
            string s = mainWindow.profile.ReadString("印刷", "ウィンドウ位置K", "");

            // Uses the placement text that Window_Closing saves under the same section and key.
            Win32Class.SetWindowPlacement1(this, s);

            //プレビュー状態復元
            docViewer.Zoom = mainWindow.profile.ReadDouble1("印刷", "ZoomK", "100.0");
            // Together with the zoom above (default 100.0), restores the pages-across count
            // (default 1) from the keys Window_Closing writes.
            docViewer.MaxPagesAcross = mainWindow.profile.ReadInt("印刷", "ページK", "1");



        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Read on each load, so a changed settings file applies the next time this window
            // opens; mode 3 also relabels the print button.
            nPrintMethod = mainWindow.SettingFile.ReadInt("設定", "印刷モード", "0");
            if (nPrintMethod == 3)
            {
                this.button1.Content = "保存開始";
            }


            if (ListType == 0)
            {
                this.Title = "分布図 A4";
            }
            else if (ListType == 1)
            {
                this.Title = "分布図 B5";
            }
            else if (ListType == 2)
            {
                this.Title = "分布図 A5版(A4用紙)";
            }
            else
            {
                this.Title = "分布図 B6版(B5用紙)";
            }

            try
            {
                var doc = new System.Windows.Documents.FixedDocument();

                print_graph4 wd;

                // The same ListType test picks the layout window, and all four types implement
                // print_graph4, so the steps that follow go through that interface.
                if (ListType == 0)
                {
                    wd = new Tab4_KA4();
                }
                else if (ListType == 1)
                {
                    wd = new Tab4_KB5();
                }
                else if (ListType == 2)
                {
                    wd = new Tab4_KA5();
                }
                else
                {
                    wd = new Tab4_KB6();
                }

                // Must be assigned before DataSet, which passes it on to every chart control.
                wd.mainWindow = mainWindow;
                wd.Grd1.Children.Clear();
                DataSet(ref wd);

                // The layout window's canvas becomes the page. It takes the window's full size,
                // and that size also becomes the paginator's page size, so each layout yields a
                // page the size of its own window.
                var page = wd.Cvs1;
                page.Height = ((Window)wd).Height;
                page.Width = ((Window)wd).Width;
                doc.DocumentPaginator.PageSize = new Size(page.Width, page.Height);
                // The page is built while the layout window is still open; the window is closed
                // only after CreatePage returns.
                var pc = PrintClass.CreatePage(nPrintMethod, page, adjustX, adjustY);
                doc.Pages.Add(pc);


                doc.Name = "分布図";

                ((Window)wd).Close();
                // FitToWidth runs after the document is set, so it replaces the zoom restored in
                // SourceInitialized for the first view.
                docViewer.Document = doc;
                docViewer.FitToWidth();
            }
            catch (Exception e1)
            {
                string s = e1.ToString();
                // Shows at most the first 1024 characters of the exception text; for example, a
                // 3000-character trace is cut to 1024, and shorter text is shown whole.
                if(s.Length > 1024)
                {
                    s = s.Substring(0, 1024);
                }
                MessageBox.Show(s, "分布図", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        private void CommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // Leaving Handled false lets the routed command keep routing after this binding has
            // printed.
            e.Handled = false;
            print();
        }

        /// <summary>
        /// Maps ListType to an orientation, runs the print path for nPrintMethod, then closes the
        /// window, which also saves the view state through Window_Closing; nOption is always 0
        /// here.
        /// </summary>
        private void print()
        {

            this.Cursor = Cursors.Wait;
            // Beeps at 400 Hz for 100 ms as the job starts.
            System.Console.Beep(400, 100);

            int nOrientation = 0;
            int nOption = 0;
            // ListType 0 and 2 give orientation 0, and 1 and 3 give 1; any other value keeps 0.
            if(ListType == 0)
            {
                nOrientation = 0;
            }
            if (ListType == 1)
            {
                nOrientation = 1;
            }
            if (ListType == 2)
            {
                nOrientation = 0;
            }
            if (ListType == 3)
            {
                nOrientation = 1;
            }
            PrintClass pc = new PrintClass();
            // Modes 0 and 2 restore the normal cursor before calling PrintClass, while mode 1 and
            // the last branch keep the wait cursor until the call returns. Mode 0 passes
            // mainWindow.PrinterName by ref, so the call can change that shared value.
            if (nPrintMethod == 0)
            {
                this.Cursor = null;
                pc.PrintExec(docViewer, ref mainWindow.PrinterName, nOrientation, nOption);

            }
            else if (nPrintMethod == 1)
            {
                pc.PrintExec1(docViewer, nOrientation, nOption, new Point(adjustX, adjustY));

            }
            else if (nPrintMethod == 2)
            {
                this.Cursor = null;
                pc.PrintExec(docViewer, nOrientation, nOption, new Point(adjustX, adjustY));
            }
            else
            {
                // Builds a name from 分布図 and the size; for example, ListType 1 gives 分布図B5, and a
                // ListType outside 0 to 3 leaves only 分布図.
                string sPageSize = "";
                if (ListType == 0)
                {
                    sPageSize = "A4";
                }
                if (ListType == 1)
                {
                    sPageSize = "B5";
                }
                if (ListType == 2)
                {
                    sPageSize = "A5";
                }
                if (ListType == 3)
                {
                    sPageSize = "B6";
                }
                pc.PrintExec(docViewer, "分布図" + sPageSize, nOrientation, nOption);
                this.Cursor = null;



            }

            // Reached on every branch, so the window closes once PrintClass returns, whatever the
            // mode.
            this.Cursor = null;
            this.Close();

        }

        /// <summary>
        /// Writes back the three keys SourceInitialized reads. It runs on every close, whether
        /// after printing or from the close button.
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            string s = Win32Class.SaveWindowPlacement1(this);
            mainWindow.profile.WriteString("印刷", "ウィンドウ位置K", s);
            mainWindow.profile.WriteDouble1("印刷", "ZoomK", docViewer.Zoom);
            mainWindow.profile.WriteInt("印刷", "ページK", docViewer.MaxPagesAcross);
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            print();
        }

        /// <summary>
        /// Closes without printing; Window_Closing still saves the view state.
        /// </summary>
        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Fills the layout window's labels and charts from the profile and
        /// mainWindow.BloodPresserLog. Each chart gets mainWindow, rp as startRp, n日数, avgFlag and
        /// its scale settings before ReCal and then Display are called.
        /// </summary>
        private void DataSet(ref print_graph4 dlg)
        {
            int list, rp, n日数, avgFlag;
            {
                // Only the A4 and B5 layouts get the name line. An empty name hides both label1
                // and textBlock4, and Hidden keeps their layout space.
                if (ListType == 0 || ListType == 1)
                {
                    string s = mainWindow.profile.ReadString("印刷", "名前", "");
                    object o1 = dlg.Grd1.FindName("label1");
                    object o2 = dlg.Grd1.FindName("textBlock4");
                    if (o1 is Label)
                    {
                        if (s != "")
                        {
                            ((Label)o1).Visibility = Visibility.Visible;
                            ((Label)o1).Content = s;

                            if (o2 is TextBlock)
                            {
                                ((TextBlock)o2).Visibility = Visibility.Visible;
                            }
                        }
                        else
                        {
                            ((Label)o1).Visibility = Visibility.Hidden;
                            if (o2 is TextBlock)
                            {
                                ((TextBlock)o2).Visibility = Visibility.Hidden;
                            }
                        }
                    }
                }

                dlg.tab7_1p.mainWindow = mainWindow;
                // list is used only for the month count in the period text below.
                list = mainWindow.profile.ReadInt("分布図", "期間", "1");
                // rp and n日数 come from mainWindow.tab7.dayTracker, so the printout covers the same
                // range as that tracker.
                rp = mainWindow.tab7.dayTracker.rp;
                n日数 = mainWindow.tab7.dayTracker.n日数;
                avgFlag = mainWindow.profile.ReadInt("分布図", "平均値", "0");
                dlg.tab7_1p.startRp = rp;
                dlg.tab7_1p.n日数 = n日数;
                dlg.tab7_1p.avgFlag = avgFlag;
                // The scale settings default to 16 and 15 when the profile has no value; tab7_2p
                // and tab7_3p copy them from tab7_1p.
                dlg.tab7_1p.n血圧縦幅1 = mainWindow.profile.ReadInt("分布図", "最高血圧縦幅", "16");
                dlg.tab7_1p.n下端1 = mainWindow.profile.ReadInt("分布図", "最高血圧下端", "15");
                dlg.tab7_1p.n血圧横幅2 = mainWindow.profile.ReadInt("分布図", "最低血圧横幅", "16");
                dlg.tab7_1p.n下端2 = mainWindow.profile.ReadInt("分布図", "最低血圧下端", "15");
                // ReCal runs only after every field above is set, and Display runs after ReCal;
                // every chart below keeps this order.
                dlg.tab7_1p.ReCal();
                dlg.tab7_1p.Display();


                // With f朝昼晩 set, column 2 of Grd2 takes a star width and column 3 becomes a
                // 10-pixel gap. Otherwise both columns shrink to zero width, and the second
                // chart's canvas is emptied instead of drawn.
                if (mainWindow.f朝昼晩)
                {
                    dlg.Grd2.ColumnDefinitions[2].Width = new GridLength(1, GridUnitType.Star);
                    dlg.Grd2.ColumnDefinitions[3].Width = new GridLength(10);

                    dlg.tab7_2p.mainWindow = mainWindow;
                    dlg.tab7_2p.startRp = dlg.tab7_1p.startRp;
                    dlg.tab7_2p.n日数 = dlg.tab7_1p.n日数;
                    dlg.tab7_2p.avgFlag = avgFlag;
                    dlg.tab7_2p.n血圧縦幅1 = dlg.tab7_1p.n血圧縦幅1;
                    dlg.tab7_2p.n下端1 = dlg.tab7_1p.n下端1;
                    dlg.tab7_2p.n血圧横幅2 = dlg.tab7_1p.n血圧横幅2;
                    dlg.tab7_2p.n下端2 = dlg.tab7_1p.n下端2;
                    dlg.tab7_2p.ReCal();
                    dlg.tab7_2p.Display();
                }
                else
                {
                    dlg.Grd2.ColumnDefinitions[2].Width = new GridLength(0);
                    dlg.Grd2.ColumnDefinitions[3].Width = new GridLength(0);

                    dlg.tab7_2p.canvas1.Children.Clear();
                }

                dlg.tab7_3p.mainWindow = mainWindow;
                dlg.tab7_3p.startRp = dlg.tab7_1p.startRp;
                dlg.tab7_3p.n日数 = dlg.tab7_1p.n日数;
                dlg.tab7_3p.avgFlag = avgFlag;
                dlg.tab7_3p.n血圧縦幅1 = dlg.tab7_1p.n血圧縦幅1;
                dlg.tab7_3p.n下端1 = dlg.tab7_1p.n下端1;
                dlg.tab7_3p.n血圧横幅2 = dlg.tab7_1p.n血圧横幅2;
                dlg.tab7_3p.n下端2 = dlg.tab7_1p.n下端2;
                dlg.tab7_3p.ReCal();
                dlg.tab7_3p.Display();

                // The period runs from logList[rp] to logList[rp + n日数], so rp + n日数 must be a
                // valid index. For example, rp 10 and n日数 30 print the dates of entries 10 and 40,
                // followed by the month count in angle brackets.
                var label = dlg.Grd1.FindName("textBlock3");
                if (label is TextBlock)
                {
                    ((TextBlock)label).Text = mainWindow.BloodPresserLog.logList[rp].day.ToString("yyyy年MM月dd日 ～ ")
                        + mainWindow.BloodPresserLog.logList[rp + n日数].day.ToString("yyyy年MM月dd日")
                        + "  <" + list.ToString() + "ヶ月>";
                }

                // The A5 and B6 layouts repeat the same period text in textBlock13.
                if (ListType == 2 || ListType == 3)
                {
                    label = dlg.Grd1.FindName("textBlock13");
                    if (label is TextBlock)
                    {
                        ((TextBlock)label).Text = mainWindow.BloodPresserLog.logList[rp].day.ToString("yyyy年MM月dd日 ～ ")
                            + mainWindow.BloodPresserLog.logList[rp + n日数].day.ToString("yyyy年MM月dd日")
                            + "  <" + list.ToString() + "ヶ月>";
                    }
                }

                // n横幅 and n下端 are reused: each block reads its own profile pair and passes it to
                // three charts, so each read must stay ahead of its charts.
                int n横幅, n下端;

                dlg.tab7_01h.mainWindow = mainWindow;
                n横幅 = mainWindow.profile.ReadInt("棒グラフ", "最高値横幅", "16");
                n下端 = mainWindow.profile.ReadInt("棒グラフ", "最高値下端", "15");
                dlg.tab7_01h.startRp = rp;
                dlg.tab7_01h.n日数 = n日数;
                dlg.tab7_01h.avgFlag = avgFlag;
                dlg.tab7_01h.n横幅 = n横幅;
                dlg.tab7_01h.n下端 = n下端;
                dlg.tab7_01h.ReCal();
                dlg.tab7_01h.Display();

                if (mainWindow.f朝昼晩)
                {
                    // Same width switch as for Grd2, applied here to columns 3 and 4 of Grd3.
                    dlg.Grd3.ColumnDefinitions[3].Width = new GridLength(1, GridUnitType.Star);
                    dlg.Grd3.ColumnDefinitions[4].Width = new GridLength(10);

                    dlg.tab7_11h.mainWindow = mainWindow;
                    dlg.tab7_11h.startRp = rp;
                    dlg.tab7_11h.n日数 = n日数;
                    dlg.tab7_11h.avgFlag = avgFlag;
                    dlg.tab7_11h.n横幅 = n横幅;
                    dlg.tab7_11h.n下端 = n下端;
                    dlg.tab7_11h.ReCal();
                    dlg.tab7_11h.Display();
                }
                else
                {
                    dlg.Grd3.ColumnDefinitions[3].Width = new GridLength(0);
                    dlg.Grd3.ColumnDefinitions[4].Width = new GridLength(0);

                    dlg.tab7_11h.canvas2.Children.Clear();
                }

                dlg.tab7_21h.mainWindow = mainWindow;
                dlg.tab7_21h.startRp = rp;
                dlg.tab7_21h.n日数 = n日数;
                dlg.tab7_21h.avgFlag = avgFlag;
                dlg.tab7_21h.n横幅 = n横幅;
                dlg.tab7_21h.n下端 = n下端;
                dlg.tab7_21h.ReCal();
                dlg.tab7_21h.Display();

                dlg.tab7_02h.mainWindow = mainWindow;
                // From here the charts use the 最低値 pair, which replaces the values read above.
                n横幅 = mainWindow.profile.ReadInt("棒グラフ", "最低値横幅", "16");
                n下端 = mainWindow.profile.ReadInt("棒グラフ", "最低値下端", "15");
                dlg.tab7_02h.startRp = rp;
                dlg.tab7_02h.n日数 = n日数;
                dlg.tab7_02h.avgFlag = avgFlag;
                dlg.tab7_02h.n横幅 = n横幅;
                dlg.tab7_02h.n下端 = n下端;
                dlg.tab7_02h.ReCal();
                dlg.tab7_02h.Display();

                if (mainWindow.f朝昼晩)
                {
                    dlg.tab7_12h.mainWindow = mainWindow;
                    dlg.tab7_12h.startRp = rp;
                    dlg.tab7_12h.n日数 = n日数;
                    dlg.tab7_12h.avgFlag = avgFlag;
                    dlg.tab7_12h.n横幅 = n横幅;
                    dlg.tab7_12h.n下端 = n下端;
                    dlg.tab7_12h.ReCal();
                    dlg.tab7_12h.Display();
                }
                else
                {
                    // As with tab7_11h, when f朝昼晩 is off the chart's canvas2 is cleared instead of
                    // drawn.
                    dlg.tab7_12h.canvas2.Children.Clear();
                }
                dlg.tab7_22h.mainWindow = mainWindow;
                dlg.tab7_22h.startRp = rp;
                dlg.tab7_22h.n日数 = n日数;
                dlg.tab7_22h.avgFlag = avgFlag;
                dlg.tab7_22h.n横幅 = n横幅;
                dlg.tab7_22h.n下端 = n下端;
                dlg.tab7_22h.ReCal();
                dlg.tab7_22h.Display();

                dlg.tab7_03h.mainWindow = mainWindow;
                // The last group uses the 心拍数 pair, with the same defaults of 16 and 15.
                n横幅 = mainWindow.profile.ReadInt("棒グラフ", "心拍数横幅", "16");
                n下端 = mainWindow.profile.ReadInt("棒グラフ", "心拍数下端", "15");
                dlg.tab7_03h.startRp = rp;
                dlg.tab7_03h.n日数 = n日数;
                dlg.tab7_03h.avgFlag = avgFlag;
                dlg.tab7_03h.n横幅 = n横幅;
                dlg.tab7_03h.n下端 = n下端;
                dlg.tab7_03h.ReCal();
                dlg.tab7_03h.Display();

                if (mainWindow.f朝昼晩)
                {
                    dlg.tab7_13h.mainWindow = mainWindow;
                    dlg.tab7_13h.startRp = rp;
                    dlg.tab7_13h.n日数 = n日数;
                    dlg.tab7_13h.avgFlag = avgFlag;
                    dlg.tab7_13h.n横幅 = n横幅;
                    dlg.tab7_13h.n下端 = n下端;
                    dlg.tab7_13h.ReCal();
                    dlg.tab7_13h.Display();
                }
                else
                {
                    dlg.tab7_13h.canvas2.Children.Clear();
                }
                dlg.tab7_23h.mainWindow = mainWindow;
                dlg.tab7_23h.startRp = rp;
                dlg.tab7_23h.n日数 = n日数;
                dlg.tab7_23h.avgFlag = avgFlag;
                dlg.tab7_23h.n横幅 = n横幅;
                dlg.tab7_23h.n下端 = n下端;
                dlg.tab7_23h.ReCal();
                dlg.tab7_23h.Display();
            }

        }
    }
}
