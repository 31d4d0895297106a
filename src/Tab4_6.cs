/*
 * Builds a print preview of blood-pressure diary entries for a date range, then prints or saves
 * it. Window_Loaded splits the range into 31-day blocks, or into calendar months when f月別 is set,
 * and renders each block as up to four sheets of 8, 8, 8 and 7 days. For each sheet, PaperLayout
 * creates an A4 or B5 layout window, DataSet fills its grids from
 * mainWindow.BloodPresserLog.logList, and its canvas becomes one FixedDocument page. The caller
 * must set mainWindow, date1, date2, f月別 and ListType before showing the window. print hands the
 * viewer's document to PrintClass according to the print mode read from settings and then closes
 * the window.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Data;
using System.Windows.Xps;
namespace Heart2
{
    /// <summary>
    /// Tab4_6 日記.xaml の相互作用ロジック
    /// </summary>
    public partial class Tab4_6 : Window
    {
        /// <summary>
        /// Must be assigned before Show, because Window_SourceInitialized reads the profile through
        /// it before Window_Loaded runs.
        /// </summary>
        public MainWindow mainWindow;
        /// <summary>
        /// First and last day of the range, both inclusive; DataSet drops any log entry dated
        /// outside them.
        /// </summary>
        public DateTime date1;
        public DateTime date2;
        /// <summary>
        /// When true, there is one outer page per calendar month from date1's month through date2's
        /// month; otherwise the outer pages are consecutive 31-day blocks starting at date1.
        /// </summary>
        public bool f月別;
        /// <summary>
        /// 0 selects the A4 layouts and 1 the B5 ones; print also maps 2 to the A4 print type and 3
        /// to the B5 one.
        /// </summary>
        public int ListType;
        /// <summary>
        /// Offsets passed to PrintClass.CreatePage for every sheet and, as a Point, to the print
        /// calls in modes 1 and 2.
        /// </summary>
        public int adjustX;
        public int adjustY;

        /// <summary>
        /// Read from settings in Window_Loaded; it picks which PrintClass call print makes, and the
        /// value 3 relabels button1 as 保存開始.
        /// </summary>
        private int nPrintMethod;
        /// <summary>
        /// Copied onto every measurement row; a value of 0 also zeroes targetHi and targetLow in
        /// DataSet.
        /// </summary>
        int color_type = 1;
        int[] ccnt1 = new int[7];
        /// <summary>
        /// Target values read from the profile in DataSet (defaults 130 and 80) and copied onto
        /// each measurement row.
        /// </summary>
        private int targetHi;
        private int targetLow;

        public Tab4_6()
        {
            InitializeComponent();
        }

        private void Window_SourceInitialized(object sender, EventArgs e)
        {
            IntPtr ptr = new System.Windows.Interop.WindowInteropHelper(this).Handle;
            uint d = (uint)Win32Class.GetWindowLong(ptr, -16);
            // Clears bit 0x00020000 in the value read at index -16 and writes it back, so the
            // window has that style bit cleared before it first appears.
            d = d & ~0x00020000u;
            Win32Class.SetWindowLong(ptr, -16, d);
            // These keys match the ones written in Window_Closing, so placement, zoom and
            // pages-across carry over between openings; the defaults are zoom 100.0 and one page
            // across.
            String s = mainWindow.profile.ReadString("印刷", "ウィンドウ位置2", "");
            Win32Class.SetWindowPlacement1(this, s);
            docViewer.Zoom = mainWindow.profile.ReadDouble1("印刷", "Zoom2", "100.0");
            docViewer.MaxPagesAcross = mainWindow.profile.ReadInt("印刷", "ページ2", "1");
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            nPrintMethod = mainWindow.SettingFile.ReadInt("設定", "印刷モード", "0");
            if (nPrintMethod == 3) button1.Content = "保存開始";
            // Chooses between the measurement layouts (_2) and the diary-only ones (_1); DataSet
            // reads the same key again to pick its matching branch.
            bool f計測 = mainWindow.profile.ReadBool("印刷", "日記計測値", false);
            int st0, sPage;
            int smax = 0;
            DateTime sday = mainWindow.today;
            if (ListType == 0) this.Title = "計測データ A4";
            else this.Title = "計測データ B5";
            if (!f月別)
            {
                // Inclusive day count and the number of 31-day outer pages, rounded up. Example:
                // 46 days gives 46/31+1 = 2 pages; 62 days gives 3, which drops to 2 because 62 %
                // 31 == 0.
                smax = (date2 - date1).Days + 1;
                sPage = smax / 31 + 1;
                if (smax % 31 == 0) sPage--;
                // Used as a starting index into logList, which DataSet indexes directly with rp +
                // ix.
                st0 = mainWindow.BloodPresserLog.GetListPr(date1);
            }
            else
            {
                // Whole months between the two dates, so sPage counts every month touched.
                // Example: date1 in November and date2 in the following January gives ix = 2 and
                // three pages.
                int ix=(date2.Year * 12 + date2.Month - 1) - (date1.Year * 12 + date1.Month - 1);
                // Monthly pages start on the first of date1's month; days before date1 are still
                // dropped by DataSet's range check.
                sday = new DateTime(date1.Year, date1.Month, 1);
                st0 = mainWindow.BloodPresserLog.GetListPr(sday);
                sPage = ix + 1;
            }
            try
            {
                int ss;


                FixedDocument doc = new FixedDocument();
                // Each outer page is split into up to four sheets of 8, 8, 8 and 7 days (31 in
                // all). Each sheet is rendered from its own layout window and added as a separate
                // document page.
                for (int ipage = 0; ipage < sPage; ipage++)
                {
                    // A fresh layout window is used per sheet: its grids are filled once, its
                    // canvas is turned into a page, and then it is closed.
                    print_kiroku3 dlg = PaperLayout(f計測);
                    dlg.mainWindow = mainWindow;
                    dlg.s1 = date1;
                    dlg.s2 = date2;
                    dlg.Grd1.Children.Clear();

                    if (!f月別)
                    {
                        // ss is how many 8-day sheets this page's days need: up to 8 days gives 1
                        // sheet, up to 16 gives 2, up to 24 gives 3, and otherwise 4. It is also
                        // passed as the page total shown in "pg/total".
                        ss = 4;
                        if (smax <= 8) ss = 1;
                        else if (smax <= 16) ss = 2;
                        else if (smax <= 24) ss = 3;
                        // The first sheet takes at most 8 of the remaining days. Example: 46 days
                        // gives ss = 4 and sheets of 8, 8, 8 and min(22, 7) = 7 days; the next
                        // outer page then has 15 days, so ss = 2 with sheets of 8 and 7.
                        int nrest = smax;
                        if (nrest > 8) nrest = 8;
                        DataSet(ref dlg, st0, nrest, 1, ss);
                    }
                    else
                    {
                        // ss depends on how far date2 lies from the first of the month, so months
                        // before the last one usually get four sheets. Example: date2 on the 10th
                        // gives ts.Days = 9 and ss = 2, with sheets for days 1–8 and 9–16; days
                        // 11–16 are then dropped by DataSet's range check.
                        TimeSpan ts = date2 - sday;
                        ss = 4;
                        if (ts.Days < 8) ss = 1;
                        else if (ts.Days < 16) ss = 2;
                        else if (ts.Days < 24) ss = 3;
                        // logList index of the month's first day; the following sheets add 8, 16
                        // and 24 to it.
                        st0 = mainWindow.BloodPresserLog.GetListPr(sday);
                        DataSet(ref dlg, st0, 8, 1, ss);
                    }

                    Canvas cnv1 = dlg.Cvs1;
                    // The canvas takes the layout window's size and the page size follows it, so
                    // A4 and B5 pages get their own dimensions.
                    cnv1.Height = dlg.Height; cnv1.Width = dlg.Width;
                    doc.DocumentPaginator.PageSize = new Size(cnv1.Width, cnv1.Height);
                    PageContent fp1 = PrintClass.CreatePage(nPrintMethod, cnv1, adjustX, adjustY);
                    doc.Pages.Add(fp1); doc.Name = "日記データ";
                    dlg.Close();

                    // The nested checks add the second, third and fourth sheets only while ss is
                    // larger than the number of sheets already built.
                    if (ss != 1)
                    {
                        dlg = PaperLayout(f計測);
                        dlg.mainWindow = mainWindow;
                        dlg.s1 = date1;
                        dlg.s2 = date2;
                        dlg.Grd1.Children.Clear();

                        if (!f月別)
                        {
                            // Days left after the first sheet, capped at 8; if this is zero or
                            // negative, DataSet's loop places no rows.
                            int nrest = smax - 8;
                            if (nrest > 8) nrest = 8;
                            DataSet(ref dlg, st0 + 8, nrest, 2, ss);
                        }
                        else
                        {
                            st0 = mainWindow.BloodPresserLog.GetListPr(sday);
                            int nrest = DateTime.DaysInMonth(sday.Year, sday.Month);
                            // Always 8 days here; only the fourth sheet limits a monthly page to
                            // the month's length.
                            DataSet(ref dlg, st0 + 8, 8, 2, ss);
                        }

                        cnv1 = dlg.Cvs1;
                        cnv1.Height = dlg.Height; cnv1.Width = dlg.Width;
                        doc.DocumentPaginator.PageSize = new Size(cnv1.Width, cnv1.Height);
                        PageContent fp = PrintClass.CreatePage(nPrintMethod, cnv1, adjustX, adjustY);
                        doc.Pages.Add(fp); doc.Name = "日記データ";
                        dlg.Close();
                        if (ss != 2)
                        {
                            dlg = PaperLayout(f計測);
                            dlg.mainWindow = mainWindow;
                            dlg.s1 = date1;
                            dlg.s2 = date2;
                            dlg.Grd1.Children.Clear();

                            if (!f月別)
                            {
                                int nrest = smax - 16;
                                if (nrest > 8) nrest = 8;
                                DataSet(ref dlg, st0 + 16, nrest, 3, ss);
                            }
                            else
                            {
                                st0 = mainWindow.BloodPresserLog.GetListPr(sday);
                                int nrest = DateTime.DaysInMonth(sday.Year,sday.Month);
                                DataSet(ref dlg, st0 + 16, 8, 3, ss);
                            }

                            cnv1 = dlg.Cvs1;
                            cnv1.Height = dlg.Height; cnv1.Width = dlg.Width;
                            doc.DocumentPaginator.PageSize = new Size(cnv1.Width, cnv1.Height);
                            PageContent fp3 = PrintClass.CreatePage(nPrintMethod, cnv1, adjustX, adjustY);
                            doc.Pages.Add(fp3); doc.Name = "日記データ";
                            dlg.Close();
                            if (ss != 3)
                            {
                                dlg = PaperLayout(f計測);
                                dlg.mainWindow = mainWindow;
                                dlg.s1 = date1;
                                dlg.s2 = date2;
                                dlg.Grd1.Children.Clear();

                                if (!f月別)
                                {
                                    int nrest = smax - 24;
                                    // Capped at 7, so the four sheets total 31 days, the size of
                                    // one outer block.
                                    if (nrest > 7) nrest = 7;
                                    DataSet(ref dlg, st0 + 24, nrest, 4, ss);
                                }
                                else
                                {
                                    st0 = mainWindow.BloodPresserLog.GetListPr(sday);
                                    int nrest = DateTime.DaysInMonth(sday.Year, sday.Month);
                                    // The fourth sheet runs to the month's end: a 31-day month
                                    // gives 7 days, a 30-day month 6, and a 28-day February 4.
                                    DataSet(ref dlg, st0 + 24, nrest - 24, 4, ss);
                                }

                                cnv1 = dlg.Cvs1;
                                cnv1.Height = dlg.Height; cnv1.Width = dlg.Width;
                                doc.DocumentPaginator.PageSize = new Size(cnv1.Width, cnv1.Height);
                                PageContent fp4 = PrintClass.CreatePage(nPrintMethod, cnv1, adjustX, adjustY);
                                doc.Pages.Add(fp4); doc.Name = "日記データ";
                                dlg.Close();
                            }
                        }
                    }
                    if (!f月別)
                    {
                        // Advances to the next 31-day block; the loop stops once no days remain,
                        // even if sPage is larger.
                        smax -= 31; st0 += 31;
                        if (smax <= 0) break;
                    }
                    else sday = sday.AddMonths(1);
                }
                // The viewer gets the document only after every page is built; FitToWidth then
                // replaces the zoom restored at startup.
                docViewer.Document = doc;
                docViewer.FitToWidth();
            }
            catch (Exception e1)
            {
                // Any exception while building pages is shown with its text cut to 1024
                // characters, and the viewer is left without a document.
                string e2 = e1.ToString();
                if (e2.Length > 1024) e2 = e2.Substring(0, 1024);
                MessageBox.Show(e2, "日記印刷", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
            }
        }
        /// <summary>
        /// Measurement layouts are the _2 windows and diary-only layouts are the _1 windows, using
        /// A4 for ListType 0 and B5 for 1; any other ListType falls back to the diary-only A4
        /// layout.
        /// </summary>
        print_kiroku3 PaperLayout(bool Keisoku)
        {
            if (!Keisoku)
            {
                if (ListType == 0) return new Tab4_6_A4_1();
                else if (ListType == 1) return new Tab4_6_B5_1();
            }
            else
            {
                if (ListType == 0) return new Tab4_6_A4_2();
                else if (ListType == 1) return new Tab4_6_B5_2();
            }
            return new Tab4_6_A4_1();
        }

        private void CommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            e.Handled = false;
            print();
        }
        void print()
        {
            this.Cursor = Cursors.Wait;
            Console.Beep(400, 100);
            int nPrintType = 0;
            int nPrintMode = 0;
            // ListType 0 and 2 print as type 0, and 1 and 3 as type 1; any other value keeps 0.
            if (ListType == 0) nPrintType = 0;
            if (ListType == 1) nPrintType = 1;
            if (ListType == 2) nPrintType = 0;
            if (ListType == 3) nPrintType = 1;

            PrintClass pc = new PrintClass();
            // Mode 0 passes mainWindow.PrinterName by ref so the call can write a printer choice
            // back; modes 1 and 2 pass the adjustment offsets; any other mode, including 3, passes
            // a name built from 計測データ２か月 and the paper size.
            if (nPrintMethod == 0)
            {
                this.Cursor = null;
                pc.PrintExec(docViewer, ref mainWindow.PrinterName, nPrintType, nPrintMode);
            }
            else if (nPrintMethod == 1)
            {
                pc.PrintExec1(docViewer, nPrintType, nPrintMode, new Point(adjustX, adjustY));
            }
            else if (nPrintMethod == 2)
            {
                this.Cursor = null;
                pc.PrintExec(docViewer, nPrintType, nPrintMode, new Point(adjustX, adjustY));
            }
            else
            {
                string KindName1 = "";
                if (ListType == 0) KindName1 = "A4";
                if (ListType == 1) KindName1 = "B5";
                pc.PrintExec(docViewer, "計測データ２か月" + KindName1, nPrintType, nPrintMode);
            }
            this.Cursor = null;
            // The window closes after every print call, whichever mode ran.
            Close();
        }
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Saved under the same keys that Window_SourceInitialized reads.
            String s = Win32Class.SaveWindowPlacement1(this);
            mainWindow.profile.WriteString("印刷", "ウィンドウ位置2", s);
            mainWindow.profile.WriteDouble1("印刷", "Zoom2", docViewer.Zoom);
            mainWindow.profile.WriteInt("印刷", "ページ2", docViewer.MaxPagesAcross);
        }
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            print();
        }
        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            Close();
        }
        /// <summary>
        /// Fills one sheet. rp is the logList index of its first day, cnt is the number of days, pg
        /// is this sheet's number and smax is the total number of sheets, shown as pg/smax in
        /// textBlock4. Entries past the list's end or outside s1..s2 are skipped, which leaves
        /// their rows blank.
        /// </summary>
        void DataSet(ref print_kiroku3 dlg, int rp, int cnt, int pg, int smax)
        {
            Grid grid1 = dlg.Grd1;
            Grid grid2 = dlg.Grd2;

            DailyClass dd;
            int wf25 = 0;
            int n回数 = 0;
            int ix, il;
            // Same profile key that Window_Loaded used to pick the layout, so the branch below
            // matches that layout's grid.
            bool f計測 = mainWindow.profile.ReadBool("印刷", "日記計測値", false);

            // Cleared first so that the month header stays empty when the sheet's first entry is
            // skipped.
            SetText(grid1, "textBlock3", "");
            object o = dlg.Grd1.FindName("textBlock4");
            if (o is TextBlock) ((TextBlock)o).Text = pg.ToString() + "/" + smax.ToString();

            if (f計測)
            {
                // Without the morning/noon/night setting, the noon time and pressure columns get
                // width 0 and the comment column takes the remaining width as a star column; grid2
                // needs at least 10 column definitions.
                if (!mainWindow.f朝昼晩)
                {
                    double[] myColWidth;
                    if (ListType == 0)
                        myColWidth = new double[10] {
                            63, //日付
                            44,89, //朝時間・血圧
                            0,0,//昼時間・血圧（非表示）
                            44,89,//夜時間・血圧
                            50,45,//体温・チェック
                            1 };//コメント
                    else myColWidth = new double[10] {
                            63, //日付
                            35,80, //朝時間・血圧
                            0,0,//昼時間・血圧（非表示）
                            35,80,//夜時間・血圧
                            42,40,//体温・チェック
                            1 };//コメント
                    grid2.ColumnDefinitions[0].Width = new GridLength((int)myColWidth[0], GridUnitType.Pixel);
                    grid2.ColumnDefinitions[1].Width = new GridLength((int)myColWidth[1], GridUnitType.Pixel);
                    grid2.ColumnDefinitions[2].Width = new GridLength((int)myColWidth[2], GridUnitType.Pixel);
                    grid2.ColumnDefinitions[3].Width = new GridLength((int)myColWidth[3], GridUnitType.Pixel);
                    grid2.ColumnDefinitions[4].Width = new GridLength((int)myColWidth[4], GridUnitType.Pixel);
                    grid2.ColumnDefinitions[5].Width = new GridLength((int)myColWidth[5], GridUnitType.Pixel);
                    grid2.ColumnDefinitions[6].Width = new GridLength((int)myColWidth[6], GridUnitType.Pixel);
                    grid2.ColumnDefinitions[7].Width = new GridLength((int)myColWidth[7], GridUnitType.Pixel);
                    grid2.ColumnDefinitions[8].Width = new GridLength((int)myColWidth[8], GridUnitType.Pixel);
                    grid2.ColumnDefinitions[9].Width = new GridLength((int)myColWidth[9], GridUnitType.Star);
                }
                wf25 = mainWindow.profile.ReadInt("サブ", "f25時表示", "0");
                n回数 = mainWindow.profile.ReadInt("サブ", "計測回数", "0");
                // When サブ入力 is 0, the count is forced to 0 and the aux1 header reads 体重; otherwise
                // the header shows the configured name, which defaults to その他.
                if (mainWindow.profile.ReadInt("サブ", "サブ入力", "1") == 0)
                {
                    n回数 = 0;
                    SetLabel2(grid1, "aux1", "体重");
                }
                else
                    SetLabel2(grid1, "aux1", mainWindow.profile.ReadString("サブ", "名前", "その他"));

                targetHi = mainWindow.profile.ReadInt("目標値", "最高", "130");
                targetLow = mainWindow.profile.ReadInt("目標値", "最低", "80");
                color_type = mainWindow.profile.ReadInt("リスト", "色分け1", "1");
                // Colour type 0 zeroes both targets before they are copied onto each row.
                if (color_type == 0)
                {
                    targetHi = 0;
                    targetLow = 0;
                }
            }

            // At most 11 rows are placed, whatever cnt says; Window_Loaded passes at most 8.
            il = cnt;
            if (il > 11) il = 11;
            for (ix = 0; ix < il; ix++)
            {
                if (mainWindow.BloodPresserLog.logList.Count <= rp + ix) continue;
                dd = mainWindow.BloodPresserLog.logList[rp + ix];
                if (dd.day < dlg.s1 || dd.day > dlg.s2) continue;
                // The month header comes from the first entry only, and only if that entry passed
                // both checks above.
                if (ix == 0)
                {
                    string w = dd.day.ToString("yyyy年MM月");
                    SetText(grid1, "textBlock3", w);
                }

                if (!f計測)
                {
                    // DateWeek needs at least 5 characters: the first 5 go to label dd{ix} and the
                    // rest to ww{ix}, both looked up by name in the layout. A shorter string
                    // throws here, and Window_Loaded's catch reports it.
                    string w1 = dd.DateWeek.Substring(0, 5);
                    SetLabel(grid1, "dd" + ix.ToString(), w1, dd.WeekColor);
                    string w2 = dd.DateWeek.Substring(5);
                    SetLabel(grid1, "ww" + ix.ToString(), w2, dd.WeekColor);
                    TextBox tx = new TextBox();
                    tx.Text = dd.コメント2;
                    // Not focusable and not hit-testable, so the box serves only as display.
                    tx.Focusable = false;
                    tx.IsHitTestVisible = false;
                    // Base size is 10 on A4 and 8 on B5, plus a quarter point per step of 日記Font.
                    // Example: A4 with 日記Font 4 gives 11; a result of 0 or less falls back to 8.
                    double fs = 8.0; ;
                    if (ListType == 1) fs = 8.0; else if (ListType == 0) fs = 10.0;
                    fs += mainWindow.profile.ReadInt("リスト", "日記Font", "0") * 0.25;
                    if (fs <= 0) fs = 8.0; ;
                    tx.FontSize = fs;
                    tx.TextWrapping = TextWrapping.Wrap;
                    tx.BorderBrush = null;
                    tx.Padding = new Thickness(1, 0, 0, 1);
                    tx.Margin = new Thickness(1);
                    grid2.Children.Add(tx);
                    tx.SetValue(Grid.RowProperty, ix);
                    tx.SetValue(Grid.ColumnProperty, 1);
                }
                else
                {
                    // Each day takes two grid rows: ix 0 uses rows 2 and 3, and ix 7 uses rows 16
                    // and 17. The first row holds the values and the second the full-width
                    // comment.
                    int ir = ix * 2 + 2;
                    // Adds a right-hand divider to columns 0 through 8 of the value row, and then
                    // a top line on the comment row spanning all 10 columns.
                    for (int i = 0; i < 9; i++)
                    {
                        Border b1 = new Border();
                        b1.BorderBrush = Brushes.Black;
                        b1.BorderThickness = new Thickness(0, 0, 0.5, 0);
                        grid2.Children.Add(b1);
                        b1.SetValue(Grid.RowProperty, ir);
                        b1.SetValue(Grid.ColumnProperty, i);
                    }
                    Border b2 = new Border();
                    b2.BorderBrush = Brushes.Black;
                    b2.BorderThickness = new Thickness(0, 0.5, 0, 0);
                    grid2.Children.Add(b2);
                    b2.SetValue(Grid.RowProperty, ir + 1);
                    b2.SetValue(Grid.ColumnProperty, 0); b2.SetValue(Grid.ColumnSpanProperty, 10);
                    // These settings are stored on the entry before any of its display fields are
                    // read below.
                    dd.n体温検査回数 = n回数;
                    dd.targetHi = targetHi;
                    dd.targetLow = targetLow;
                    dd.color_type = color_type;
                    dd.f25h = wf25;

                    Label label1 = new Label();
                    // B5 shows only the first 5 characters of DateWeek, and nothing when it has 5
                    // or fewer; A4 shows the whole string. The label sits in column 0 inside a
                    // Viewbox that scales it uniformly to the cell.
                    if (ListType == 1)
                    {
                        if (dd.DateWeek.Length > 5) label1.Content = dd.DateWeek.Substring(0, 5);
                    }
                    else label1.Content = dd.DateWeek;
                    label1.Padding = new Thickness(2, 0, 8, 0);
                    label1.Foreground = dd.WeekColor;
                    Viewbox v1 = new Viewbox();
                    v1.Stretch = Stretch.Uniform;
                    v1.Child = label1;
                    grid2.Children.Add(v1);
                    v1.SetValue(Grid.RowProperty, ir);
                    // Columns 1 to 7 hold morning time and pressure, noon time and pressure, night
                    // time and pressure, and then temperature.
                    SetLabel(grid2, ir, 1, dd.朝時間);
                    SetLabelTB(grid2, ir, 2, dd.朝血圧txb);
                    SetLabel(grid2, ir, 3, dd.昼時間);
                    SetLabelTB(grid2, ir, 4, dd.昼血圧txb);
                    SetLabel(grid2, ir, 5, dd.夜時間1);
                    SetLabelTB(grid2, ir, 6, dd.夜血圧txb);
                    SetLabel(grid2, ir, 7, dd.体温);
                    Label lb1 = new Label();
                    lb1.Content = dd.チェック;
                    lb1.VerticalAlignment = VerticalAlignment.Stretch;
                    lb1.HorizontalContentAlignment = HorizontalAlignment.Center;
                    lb1.VerticalContentAlignment = VerticalAlignment.Center;
                    lb1.FontFamily = new FontFamily("MS Gothic");
                    lb1.FontSize = 12;
                    lb1.Padding = new System.Windows.Thickness(2, 0, 2, 0);
                    Viewbox v5 = new Viewbox();
                    v5.StretchDirection = StretchDirection.DownOnly;
                    v5.Child = lb1;
                    grid2.Children.Add(v5);
                    v5.SetValue(Grid.RowProperty, ir);
                    v5.SetValue(Grid.RowSpanProperty, 1);
                    v5.SetValue(Grid.ColumnProperty, 8);

                    TextBlock tx = new TextBlock();
                    tx.Text = dd.コメント;
                    tx.TextWrapping = TextWrapping.Wrap;
                    if (ListType == 1) tx.FontSize = 8.0;
                    if (ListType == 0) tx.FontSize = 10.0;
                    tx.Padding = new Thickness(2, 0, 0, 0);
                    grid2.Children.Add(tx);
                    tx.SetValue(Grid.RowProperty, ir);
                    tx.SetValue(Grid.RowSpanProperty, 1);
                    tx.SetValue(Grid.ColumnProperty, 9);

                    // コメント2 uses the same font-size rule as the diary-only branch and spans all 10
                    // columns of the day's second row.
                    TextBox tx1 = new TextBox();
                    tx1.Text = dd.コメント2;
                    tx1.TextWrapping = TextWrapping.Wrap;
                    tx1.Focusable = false;
                    tx1.IsHitTestVisible = false;
                    double fs = 8.0; ;
                    if (ListType == 1) fs = 8.0; else if (ListType == 0) fs = 10.0;
                    fs += mainWindow.profile.ReadInt("リスト", "日記Font", "0") * 0.25;
                    if (fs <= 0) fs = 8.0; ;
                    tx1.FontSize = fs;
                    tx1.BorderBrush = null;
                    tx1.Padding = new Thickness(1, 0, 0, 1);
                    tx1.Margin = new Thickness(1);
                    grid2.Children.Add(tx1);
                    tx1.SetValue(Grid.RowProperty, ir + 1);
                    tx1.SetValue(Grid.ColumnProperty, 0); tx1.SetValue(Grid.ColumnSpanProperty, 10);
                }
            }
        }
        /// <summary>
        /// Sets the named TextBlock's text; does nothing if the layout has no element of that name
        /// or it is not a TextBlock.
        /// </summary>
        void SetText(Grid grid1, string name, string data)
        {
            object o = grid1.FindName(name);
            if (o is TextBlock) ((TextBlock)o).Text = data;
        }
        /// <summary>
        /// Places a new label in the given cell inside a Viewbox that may shrink it to fit but
        /// never enlarges it beyond 12 points.
        /// </summary>
        void SetLabel(Grid grid2, int row, int col, string tx)
        {
            Label label = new Label();
            label.Content = tx;
            label.VerticalAlignment = VerticalAlignment.Stretch;
            label.HorizontalContentAlignment = HorizontalAlignment.Center;
            label.VerticalContentAlignment = VerticalAlignment.Center;
            label.FontSize = 12;
            label.FontFamily = new FontFamily("FixedSys");
            label.Padding = new System.Windows.Thickness(2, 0, 2, 0);
            Viewbox v1 = new Viewbox();
            v1.StretchDirection = StretchDirection.DownOnly;
            v1.Child = label;
            grid2.Children.Add(v1);
            v1.SetValue(Grid.RowProperty, row);
            v1.SetValue(Grid.ColumnProperty, col);
        }
        /// <summary>
        /// Updates an existing label found by name, applying centring, font and brush; an unknown
        /// name is ignored.
        /// </summary>
        void SetLabel(Grid grid1, string name, string data, Brush br)
        {
            object o = grid1.FindName(name);
            if (o is System.Windows.Controls.Label)
            {
                var l = (System.Windows.Controls.Label)o;
                l.HorizontalContentAlignment = HorizontalAlignment.Center;
                l.VerticalContentAlignment = VerticalAlignment.Center;
                l.FontFamily = new FontFamily("FixedSys");
                l.Foreground = br;
                l.Content = data;
            }
        }
        /// <summary>
        /// Works like the cell overload of SetLabel, but the content is a supplied TextBlock, and
        /// the Viewbox is also stretched vertically.
        /// </summary>
        void SetLabelTB(Grid grid2, int row, int col, TextBlock tx)
        {
            Label label = new Label();
            label.Content = tx;
            label.VerticalAlignment = VerticalAlignment.Stretch;
            label.HorizontalContentAlignment = HorizontalAlignment.Center;
            label.VerticalContentAlignment = VerticalAlignment.Center;
            label.FontSize = 12;
            label.FontFamily = new FontFamily("FixedSys");
            label.Padding = new System.Windows.Thickness(2, 0, 2, 0);
            Viewbox v1 = new Viewbox();
            v1.VerticalAlignment = VerticalAlignment.Stretch;
            v1.StretchDirection = StretchDirection.DownOnly;
            v1.Child = label;
            grid2.Children.Add(v1);
            v1.SetValue(Grid.RowProperty, row);
            v1.SetValue(Grid.ColumnProperty, col);
        }
        /// <summary>
        /// Same as the named SetLabel, except that the foreground is left unchanged.
        /// </summary>
        void SetLabel2(Grid grid1, string name, string data)
        {
            object o = grid1.FindName(name);
            if (o is System.Windows.Controls.Label)
            {
                var l = (System.Windows.Controls.Label)o;
                l.HorizontalContentAlignment = HorizontalAlignment.Center;
                l.VerticalContentAlignment = VerticalAlignment.Center;
                l.FontFamily = new FontFamily("FixedSys");
                l.Content = data;
            }
        }
    }
}
