/*
 * Builds a paged preview of the daily measurement log in mainWindow.BloodPresserLog, then prints
 * or saves it. When the window loads, Window_Loaded splits date1..date2 into sheets, either by
 * running day count or by calendar month (f月別). For each sheet it fills table pages through
 * DataSet (two rows per day) or DataSet3 (three rows per day, when f朝昼晩 is set), then one chart
 * page through DataSetG, and turns each filled canvas into a FixedDocument page shown in
 * docViewer. The caller must assign mainWindow, the date range and the layout fields before the
 * window is shown, because the start-up handlers read them. The table fillers share the check
 * tallies ccnt1 and ccnt2 and the target fields, and reload or clear them for every page. Window
 * placement, zoom and pages-across are restored from the profile at start-up and written back on
 * closing, and print() hands docViewer to PrintClass in the way nPrintMethod selects.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

namespace Heart2
{
    /// <summary>
    /// tab4_3 3回計測.xaml の相互作用ロジック
    /// </summary>
    public partial class Tab4_3 : Window
    {
        /// <summary>
        /// Owner of the profile, settings file and log that every handler reads. It must be
        /// assigned before the window is shown, since the start-up handler already dereferences it.
        /// </summary>
        public MainWindow mainWindow;
        /// <summary>
        /// Inclusive date range to print. The page fillers receive it as s1 and s2, and log entries
        /// whose day falls outside it are left as blank rows.
        /// </summary>
        public DateTime date1, date2;
        /// <summary>
        /// When true, sheets follow calendar months starting at date1's month. When false, they
        /// follow a running count of days from date1.
        /// </summary>
        public bool f月別;
        /// <summary>
        /// Paper layout: 0 picks the A4 page classes and title, 1 the B5 ones. print() and
        /// checkName also test for 2 and 3.
        /// </summary>
        public int ListType;
        /// <summary>
        /// When 1, each sheet holds two blocks of table pages before its chart. Any other value
        /// gives one block per sheet.
        /// </summary>
        public int twoMonth;
        /// <summary>
        /// Print offsets passed to PrintClass.CreatePage for every page, and to PrintExec as a
        /// Point in two of the print modes.
        /// </summary>
        public int adjustX, adjustY;

        /// <summary>
        /// Print mode, read from the settings file on load. It is passed to every CreatePage call
        /// and picks the PrintClass call in print(). Mode 3 relabels the start button.
        /// </summary>
        private int nPrintMethod;
        /// <summary>
        /// Target readings copied onto each printed log entry. Both are zeroed when colour coding
        /// is off.
        /// </summary>
        private int targetHi, targetLow;

        /// <summary>
        /// Colour-coding mode from the profile, also copied onto each printed entry. A value of 0
        /// turns the targets off.
        /// </summary>
        private int color_type = 1;
        /// <summary>
        /// Check tallies for one table page. Slot 0 counts printed days, and slots 1 to 6 count
        /// days whose check string has a mark other than '-' in that position. DataSet and DataSet3
        /// clear both arrays at the start of every call, so totals never carry over between pages.
        /// </summary>
        private int[] ccnt1 = new int[7];
        private int[] ccnt2 = new int[7];

        /// <summary>
        /// Only builds the XAML content. The public fields are assigned by the caller afterwards,
        /// before the window is shown.
        /// </summary>
        public Tab4_3()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs once the window handle exists and before the window is displayed. That is why the
        /// style change and the restored placement are done here rather than on load.
        /// </summary>
        private void Window_SourceInitialized(object sender, EventArgs e)
        {
            IntPtr handle = (new System.Windows.Interop.WindowInteropHelper(this)).Handle;
            // Reads the style word at index -16 so that one bit can be cleared and the result
            // written back with SetWindowLong.
            uint style = (uint)(int)Win32Class.GetWindowLong(handle, -16);
            style &= ~((uint)0x00020000);

            Win32Class.SetWindowLong(handle, -16, style);

            // Placement, zoom and pages-across are read from the same 印刷 keys that Window_Closing
            // writes, so the preview reopens as it was left. The given defaults apply on first
            // use.
            string ss = mainWindow.profile.ReadString("印刷", "ウィンドウ位置2", "");
            Win32Class.SetWindowPlacement1(this, ss);
            docViewer.Zoom = (double)mainWindow.profile.ReadDouble1("印刷", "Zoom2", "100.0");
            docViewer.MaxPagesAcross = (int)mainWindow.profile.ReadInt("印刷", "ページ2", "1");
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {

            // The mode is read before any page is built, because CreatePage takes it for every
            // page.
            nPrintMethod = mainWindow.SettingFile.ReadInt("設定", "印刷モード", "0");
            if (nPrintMethod == 3)
            {
                button1.Content = "保存開始";
            }

            // n holds the days still to print in day-count mode. n2 holds the log index where the
            // next page starts. Both advance sheet by sheet.
            int n = 0;

            int n2, n3;
            // In monthly mode dd is the first day of the month being printed. It moves forward by
            // one month per sheet here, or by two in the two-block layout.
            DateTime dd = mainWindow.today;

            // ListType 1 and any other value both get the B5 title.
            if (ListType == 0) Title = "計測データ A4";
            else Title = "計測データ B5";
            // One block per sheet: each loop pass emits its table page or pages and then one chart
            // page.
            if (twoMonth != 1)
            {
                if(f月別 == false)
                {
                    // Inclusive day count. The sheet count is n divided by the days one sheet
                    // holds, rounded up. For example, n = 62 with two rows per day gives 62 / 31 +
                    // 1 = 3, and the zero remainder brings it back to 2.
                    TimeSpan ts = date2 - date1;
                    n = ts.Days + 1;
                    n3 = n / 31 + 1;
                    if ((n % 31) == 0) n3--;
                    // With three rows per day a sheet holds 32 days, as two 16-day table pages, so
                    // the divisor becomes 32. For example, n = 45 gives 2 sheets.
                    if (mainWindow.f朝昼晩 == false)
                    {
                        n3 = n / 31 + 1;
                        if ((n % 31) == 0) n3--;
                    }
                    else
                    {
                        n3 = n / 32 + 1;
                        if ((n % 32) == 0) n3--;
                    }
                    // The log index GetListPr gives for date1 is the first page's start. Later
                    // pages are offsets from it.
                    n2 = mainWindow.BloodPresserLog.GetListPr(date1);
                }
                else
                {
                    // Whole-month difference between the two dates, with one sheet per month. A
                    // range from November to the following February gives ps = 3 and four sheets.
                    int ps = (date2.Year * 12 + (date2.Month - 1)) - (date1.Year * 12 + (date1.Month - 1));
                    // Monthly pages start from the first of date1's month. Days of that month
                    // before date1 are skipped as out of range when rows are filled.
                    dd = new DateTime(date1.Year, date1.Month, 1);
                    n2 = mainWindow.BloodPresserLog.GetListPr(dd);
                    n3 = ps + 1;
                }
                try
                {
                    // All pages go into one FixedDocument. An exception while building leaves
                    // docViewer without a document and is reported in the catch below.
                    FixedDocument doc = new FixedDocument();
                    // Each pass builds one sheet. The counters n, n2 and dd are moved on only in
                    // the chart step at the end of the pass.
                    for (int i = 0; i < n3; i++)
                    {
                        int k;
                        Canvas cv;

                        print_kiroku2 cp = null;
                        print_graph3 g1;
                        PageContent pageContent;
                        // Two rows per day: one table page of up to 31 days.
                        if (mainWindow.f朝昼晩 == false)
                        {
                            // Only ListType 0 and 1 have page classes in this method.
                            if (ListType == 0) cp = new Tab4_3_A4();
                            else if (ListType == 1) cp = new Tab4_3_B5();
                            cp.mainWindow = mainWindow;
                            cp.s1 = date1;
                            cp.s2 = date2;
                            cp.Grd1.Children.Clear();
                            if (f月別 == false)
                            {
                                // In day-count mode the page takes the remaining days, at most 31.
                                // In monthly mode it takes the length of dd's month, starting from
                                // dd's log index.
                                k = n;
                                if (n > 31) k = 31;
                                DataSet(ref cp, n2, k);
                            }
                            else
                            {
                                // Re-read for dd, because dd has moved on by a month since the
                                // previous sheet while n2 has not.
                                n2 = mainWindow.BloodPresserLog.GetListPr(dd);
                                k = DateTime.DaysInMonth(dd.Year, dd.Month);
                                DataSet(ref cp, n2, k);
                            }
                            // The canvas is sized to its host page before it becomes a page, so
                            // the page content matches the layout size.
                            cv = cp.Cvs1;
                            cv.Height = cp.Height;
                            cv.Width = cp.Width;
                            // The paginator's page size follows the canvas of the table page just
                            // built.
                            doc.DocumentPaginator.PageSize = new Size(cv.Width, cv.Height);
                            // CreatePage wraps the filled canvas in a PageContent using the print
                            // mode and offsets. Only after that is the host page closed.
                            PageContent ser = PrintClass.CreatePage(nPrintMethod, cv, adjustX, adjustY);
                            doc.Pages.Add(ser);
                            doc.Name = "計測データ";
                            cp.Close();

                        }
                        else
                        {
                            // Three rows per day: a day-count sheet holds two 16-day table pages.
                            if (ListType == 0) cp = new Tab4_3_A4_3();
                            else if (ListType == 1) cp = new Tab4_3_B5_3();
                            cp.mainWindow = mainWindow;
                            cp.s1 = date1;
                            cp.s2 = date2;
                            cp.Grd1.Children.Clear();
                            if (f月別 == false)
                            {
                                // The first page of the pair gets the remaining days, at most 16.
                                // In monthly mode it always gets the month's first 16 days.
                                k = n;
                                if (n > 16) k = 16;
                                DataSet3(ref cp, n2, k);
                            }
                            else
                            {
                                n2 = mainWindow.BloodPresserLog.GetListPr(dd);
                                DataSet3(ref cp, n2, 16);
                            }
                            cv = cp.Cvs1;
                            cv.Height = cp.Height;
                            cv.Width = cp.Width;
                            doc.DocumentPaginator.PageSize = new Size(cv.Width, cv.Height);
                            PageContent ser = PrintClass.CreatePage(nPrintMethod, cv, adjustX, adjustY);
                            doc.Pages.Add(ser);
                            doc.Name = "計測データ";
                            cp.Close();

                            //2枚目の処理
                            if (ListType == 0) cp = new Tab4_3_A4_3();
                            else if (ListType == 1) cp = new Tab4_3_B5_3();
                            cp.mainWindow = mainWindow;
                            cp.s1 = date1;
                            cp.s2 = date2;
                            cp.Grd1.Children.Clear();
                            if (f月別 == false)
                            {
                                // The second page starts 16 entries further on. For n = 20 it gets
                                // 4 rows. For n = 10 it gets -6, so no rows are filled.
                                k = n - 16;
                                if (k > 16) k = 16;
                                DataSet3(ref cp, n2 + 16, k);
                            }
                            else
                            {
                                n2 = mainWindow.BloodPresserLog.GetListPr(dd);
                                // In monthly mode the second page holds the month's days after the
                                // 16th: 15 for a 31-day month, 12 for a 28-day February.
                                k = DateTime.DaysInMonth(dd.Year, dd.Month) - 16;
                                DataSet3(ref cp, n2 + 16, k);
                            }
                            // The second page is added only if its starting index does not pass
                            // the log index of date2. It is closed either way.
                            if (n2 + 16 <= mainWindow.BloodPresserLog.GetListPr(date2))
                            {
                                cv = cp.Cvs1;
                                cv.Height = cp.Height;
                                cv.Width = cp.Width;
                                doc.DocumentPaginator.PageSize = new Size(cv.Width, cv.Height);
                                PageContent ser1 = PrintClass.CreatePage(nPrintMethod, cv, adjustX, adjustY);
                                doc.Pages.Add(ser1);
                                doc.Name = "計測データ";
                            }
                            cp.Close();

                        }


                        // Every sheet ends with a chart page, whose class is chosen by ListType 0
                        // or 1.
                        g1 = null;
                        if (ListType == 0) g1 = new Tab4_2_A4G();
                        else if (ListType == 1) g1 = new Tab4_2_B5G();
                        g1.mainWindow = mainWindow;
                        g1.s1 = date1;
                        g1.s2 = date2;

                        g1.Grd1.Children.Clear();

                        if (f月別 == false)
                        {
                            if (mainWindow.f朝昼晩 == false)
                            {
                                // The chart covers the same days as the sheet's tables: at most 31
                                // with two rows per day, or 32 with three. With n = 45 and two
                                // rows per day, the first chart takes 31 days, which leaves n = 14
                                // and moves n2 on by 31.
                                k = n;
                                if (n > 31) k = 31;
                                DataSetG(ref g1, n2, k);
                                n -= 31;
                                n2 += 31;
                            }
                            else
                            {
                                k = n;
                                if (n > 32) k = 32;
                                DataSetG(ref g1, n2, k);
                                n -= 32;
                                n2 += 32;
                            }
                        }
                        else
                        {
                            // The monthly chart takes dd's whole month. dd then moves to the next
                            // month for the next sheet.
                            n2 = mainWindow.BloodPresserLog.GetListPr(dd);
                            k = DateTime.DaysInMonth(dd.Year, dd.Month);
                            DataSetG(ref g1, n2, k);
                            dd = dd.AddMonths(1);
                        }

                        cv = g1.Cvs1;
                        cv.Height = g1.Height;
                        cv.Width = g1.Width;
                        pageContent = PrintClass.CreatePage(nPrintMethod, cv, adjustX, adjustY);
                        doc.Pages.Add(pageContent);
                        doc.Name = "計測データ";
                        g1.Close();
                    }

                    // The document is shown only when every page was built, fitted to the viewer's
                    // width.
                    docViewer.Document = doc;
                    docViewer.FitToWidth();
                }
                catch (Exception ex)
                {
                    // The full exception text can be long, so the message box shows at most its
                    // first 1024 characters.
                    string s1 = ex.ToString();
                    if (s1.Length > 1024) s1 = s1.Substring(0, 1024);
                    MessageBox.Show(s1, "計測印刷", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                // Returns here so that the two-block layout below is not also built.
                return;

            }
            else
            {
                // Two blocks per sheet. In day-count mode a sheet covers 62 days (two 31-day
                // pages) or 64 days (four 16-day pages). In monthly mode it covers two months.
                if (f月別 == false)
                {
                    n = (date2 - date1).Days + 1;
                    if (mainWindow.f朝昼晩 == false)
                    {
                        // The sheet count is the days divided by 62 or 64, rounded up. For n = 100
                        // with two rows per day: 100 / 62 + 1 = 2 sheets, the first printing 31 +
                        // 31 days and the second 31 + 7.
                        n3 = n / 62 + 1;
                        if ((n % 62) == 0) n3--;
                    }
                    else
                    {
                        n3 = n / 64 + 1;
                        if ((n % 64) == 0) n3--;
                    }
                    n2 = mainWindow.BloodPresserLog.GetListPr(date1);
                }
                else
                {
                    // Months in range, halved and rounded up, with one sheet per pair of months. A
                    // range over three calendar months gives ps = 3 and then 2 sheets, the second
                    // holding the last month and the month after it.
                    int ps = (date2.Year * 12 + (date2.Month - 1)) - (date1.Year * 12 + (date1.Month - 1));
                    ps += 1;
                    if ((ps % 2) == 0) ps = ps / 2;
                    else ps = ps / 2 + 1;
                    // Keeps at least one sheet when the month difference comes out zero or
                    // negative.
                    if (ps < 1) ps = 1;

                    n3 = ps;
                    dd = new DateTime(date1.Year, date1.Month, 1);
                    n2 = mainWindow.BloodPresserLog.GetListPr(dd);
                }

                try
                {
                    FixedDocument doc = new FixedDocument();
                    for (int i = 0; i < n3; i++)
                    {
                        int k;
                        Canvas cv;

                        print_kiroku2 cp = null;
                        print_graph3 g1;
                        PageContent pageContent;
                        // Two rows per day: two 31-day table pages per sheet.
                        if (mainWindow.f朝昼晩 == false)
                        {
                            if (ListType == 0) cp = new Tab4_3_A4();
                            else if (ListType == 1) cp = new Tab4_3_B5();
                            cp.mainWindow = mainWindow;
                            cp.s1 = date1;
                            cp.s2 = date2;
                            cp.Grd1.Children.Clear();
                            if (f月別 == false)
                            {
                                k = n;
                                if (n > 31) k = 31;
                                DataSet(ref cp, n2, k);
                            }
                            else
                            {
                                n2 = mainWindow.BloodPresserLog.GetListPr(dd);
                                k = DateTime.DaysInMonth(dd.Year, dd.Month);
                                DataSet(ref cp, n2, k);
                            }
                            cv = cp.Cvs1;
                            cv.Height = cp.Height;
                            cv.Width = cp.Width;
                            doc.DocumentPaginator.PageSize = new Size(cv.Width, cv.Height);
                            PageContent ser = PrintClass.CreatePage(nPrintMethod, cv, adjustX, adjustY);
                            doc.Pages.Add(ser);
                            doc.Name = "計測データ";
                            cp.Close();


                            // The second page is always added, even when the first page already
                            // took every remaining day. k never drops below 1, and DataSet skips
                            // any row outside date1..date2 or past the end of the log.
                            if (ListType == 0) cp = new Tab4_3_A4();
                            else if (ListType == 1) cp = new Tab4_3_B5();
                            cp.mainWindow = mainWindow;
                            cp.s1 = date1;
                            cp.s2 = date2;
                            cp.Grd1.Children.Clear();
                            if (f月別 == false)
                            {

                                k = n - 31;
                                if (k > 31) k = 31;
                                if (k < 1) k = 1;
                                // The second block on the sheet starts 31 log entries after the
                                // first and takes what the first left. It is still clipped to
                                // date1..date2 inside DataSet.
                                DataSet(ref cp, n2 + 31, k);

                            }
                            else
                            {
                                // In monthly mode the second page is the month after dd, filled
                                // from that month's own log index and for its full length.
                                DateTime dt2 = dd.AddMonths(1);
                                n2 = mainWindow.BloodPresserLog.GetListPr(dt2);
                                k = DateTime.DaysInMonth(dt2.Year, dt2.Month);
                                DataSet(ref cp, n2, k);
                            }
                            cv = cp.Cvs1;
                            cv.Height = cp.Height;
                            cv.Width = cp.Width;
                            doc.DocumentPaginator.PageSize = new Size(cv.Width, cv.Height);
                            PageContent ser2 = PrintClass.CreatePage(nPrintMethod, cv, adjustX, adjustY);
                            doc.Pages.Add(ser2);
                            doc.Name = "計測データ";

                            cp.Close();

                        }
                        else
                        {
                            // Three rows per day: up to four 16-day table pages per sheet. The
                            // first page is always added.
                            if (ListType == 0) cp = new Tab4_3_A4_3();
                            else if (ListType == 1) cp = new Tab4_3_B5_3();
                            cp.mainWindow = mainWindow;
                            cp.s1 = date1;
                            cp.s2 = date2;
                            cp.Grd1.Children.Clear();
                            if (f月別 == false)
                            {
                                k = n;
                                if (k > 16) k = 16;
                                DataSet3(ref cp, n2, k);
                            }
                            else
                            {
                                // The monthly first page is the first 16 days of dd's month.
                                n2 = mainWindow.BloodPresserLog.GetListPr(dd);
                                DataSet3(ref cp, n2, 16);
                            }
                            cv = cp.Cvs1;
                            cv.Height = cp.Height;
                            cv.Width = cp.Width;
                            doc.DocumentPaginator.PageSize = new Size(cv.Width, cv.Height);
                            PageContent ser = PrintClass.CreatePage(nPrintMethod, cv, adjustX, adjustY);
                            doc.Pages.Add(ser);
                            doc.Name = "計測データ";
                            cp.Close();

                            // A do ... while (false) runs once. It lets break skip the remaining
                            // pages of the sheet once the days run out.
                            do
                            {
                                //2枚目の処理
                                if (ListType == 0) cp = new Tab4_3_A4_3();
                                else if (ListType == 1) cp = new Tab4_3_B5_3();
                                cp.mainWindow = mainWindow;
                                cp.s1 = date1;
                                cp.s2 = date2;
                                cp.Grd1.Children.Clear();
                                if (f月別 == false)
                                {
                                    // Days left for the second 16-day page. For example, n = 20
                                    // gives 4 rows, and n = 16 gives 0, so the loop breaks and
                                    // pages 2-4 are skipped.
                                    k = n - 16;
                                    if (k <= 0) { cp.Close(); break; }
                                    if (k > 16) k = 16;
                                    DataSet3(ref cp, n2 + 16, k);
                                }
                                else
                                {
                                    // Monthly page two is the rest of dd's month after its 16th
                                    // day.
                                    n2 = mainWindow.BloodPresserLog.GetListPr(dd);
                                    k = DateTime.DaysInMonth(dd.Year, dd.Month) - 16;
                                    DataSet3(ref cp, n2 + 16, k);
                                }
                                cv = cp.Cvs1;
                                cv.Height = cp.Height;
                                cv.Width = cp.Width;
                                doc.DocumentPaginator.PageSize = new Size(cv.Width, cv.Height);
                                PageContent ser1 = PrintClass.CreatePage(nPrintMethod, cv, adjustX, adjustY);
                                doc.Pages.Add(ser1);
                                doc.Name = "計測データ";
                                cp.Close();

                                //3枚目の処理
                                if (ListType == 0) cp = new Tab4_3_A4_3();
                                else if (ListType == 1) cp = new Tab4_3_B5_3();
                                cp.mainWindow = mainWindow;
                                cp.s1 = date1;
                                cp.s2 = date2;
                                cp.Grd1.Children.Clear();
                                if (f月別 == false)
                                {
                                    // Page three starts 32 entries on. n = 40 gives 8 rows here,
                                    // and then page four breaks with k = -8.
                                    k = n - 32;
                                    if (k <= 0) { cp.Close(); break; }
                                    if (k > 16) k = 16;
                                    DataSet3(ref cp, n2 + 32, k);
                                }
                                else
                                {
                                    // Monthly page three is the first 16 days of the month after
                                    // dd.
                                    DateTime dt2 = dd.AddMonths(1);
                                    n2 = mainWindow.BloodPresserLog.GetListPr(dt2);
                                    DataSet3(ref cp, n2, 16);
                                }
                                cv = cp.Cvs1;
                                cv.Height = cp.Height;
                                cv.Width = cp.Width;
                                doc.DocumentPaginator.PageSize = new Size(cv.Width, cv.Height);
                                PageContent ser2 = PrintClass.CreatePage(nPrintMethod, cv, adjustX, adjustY);
                                doc.Pages.Add(ser2);
                                doc.Name = "計測データ";
                                cp.Close();

                                //4枚目の処理
                                if (ListType == 0) cp = new Tab4_3_A4_3();
                                else if (ListType == 1) cp = new Tab4_3_B5_3();
                                cp.mainWindow = mainWindow;
                                cp.s1 = date1;
                                cp.s2 = date2;
                                cp.Grd1.Children.Clear();
                                if (f月別 == false)
                                {
                                    // Page four starts 48 entries on and holds up to 16 more days,
                                    // making 64 per sheet.
                                    k = n - 48;
                                    if (k <= 0) { cp.Close(); break; }
                                    if (k > 16) k = 16;
                                    DataSet3(ref cp, n2 + 48, k);
                                }
                                else
                                {
                                    // Monthly page four is the rest of the month after dd, from
                                    // that month's index plus 16.
                                    DateTime dt2 = dd.AddMonths(1);
                                    n2 = mainWindow.BloodPresserLog.GetListPr(dt2);
                                    k = DateTime.DaysInMonth(dt2.Year, dt2.Month) - 16;
                                    DataSet3(ref cp, n2 + 16, k);
                                }
                                cv = cp.Cvs1;
                                cv.Height = cp.Height;
                                cv.Width = cp.Width;
                                doc.DocumentPaginator.PageSize = new Size(cv.Width, cv.Height);
                                PageContent ser3 = PrintClass.CreatePage(nPrintMethod, cv, adjustX, adjustY);
                                doc.Pages.Add(ser3);
                                doc.Name = "計測データ";
                                cp.Close();
                            } while (false);

                        }

                        // The chart page closes each sheet, as in the one-block layout.
                        g1 = null;
                        if (ListType == 0) g1 = new Tab4_2_A4G();
                        else if (ListType == 1) g1 = new Tab4_2_B5G();
                        g1.mainWindow = mainWindow;
                        g1.s1 = date1;
                        g1.s2 = date2;

                        g1.Grd1.Children.Clear();

                        if (f月別 == false)
                        {
                            // The chart covers the sheet's block, 62 days for its two 31-row pages
                            // or 64 for its four 16-row pages. The counters then move to the next
                            // sheet.
                            int nb = 62;
                            if (mainWindow.f朝昼晩) nb = 64;
                            k = n;
                            if (n > nb) k = nb;
                            DataSetG(ref g1, n2, k);
                            n -= nb;
                            n2 += nb;
                        }
                        else
                        {
                            // The monthly chart starts at dd's index with the day count of dd's
                            // month. dd then jumps two months, to the next pair.
                            n2 = mainWindow.BloodPresserLog.GetListPr(dd);
                            k = DateTime.DaysInMonth(dd.Year, dd.Month);
                            DataSetG(ref g1, n2, k);
                            dd = dd.AddMonths(2);
                        }

                        cv = g1.Cvs1;
                        cv.Height = g1.Height;
                        cv.Width = g1.Width;
                        pageContent = PrintClass.CreatePage(nPrintMethod, cv, adjustX, adjustY);
                        doc.Pages.Add(pageContent);
                        doc.Name = "計測データ";
                        g1.Close();
                    }

                    // The document is shown only after every sheet was built.
                    docViewer.Document = doc;
                    docViewer.FitToWidth();
                }
                catch (Exception ex)
                {
                    // Same reporting as in the one-block layout: at most 1024 characters of the
                    // exception text.
                    string s1 = ex.ToString();
                    if (s1.Length > 1024) s1 = s1.Substring(0, 1024);
                    MessageBox.Show(s1, "計測印刷", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }

        private void CommandBinding_Executed(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            // Leaving Handled false lets the routed command continue to other handlers.
            e.Handled = false;
            print();
        }

        /// <summary>
        /// Prints or saves the document now in docViewer, then closes the window. The document must
        /// already have been built by Window_Loaded.
        /// </summary>
        private void print()
        {
            this.Cursor = Cursors.Wait;

            // A short 400 Hz, 100 ms beep marks the start of printing.
            Console.Beep(400, 100);
            int n1 = 0, n2 = 0;
            // n1 picks between two paper settings for PrintClass: 0 for ListType 0 and 2, 1 for
            // ListType 1 and 3. n2 stays 0.
            if (ListType == 0) n1 = 0;
            if (ListType == 1) n1 = 1;
            if (ListType == 2) n1 = 0;
            if (ListType == 3) n1 = 1;

            PrintClass cp = new PrintClass();
            // Mode 0 prints to mainWindow.PrinterName. It is passed by ref, so PrintClass can
            // write a choice back into it.
            if (nPrintMethod == 0)
            {
                this.Cursor = null;
                cp.PrintExec(docViewer, ref mainWindow.PrinterName, n1, n2);
            }
            else if (nPrintMethod == 1)
            {
                // Mode 1 keeps the wait cursor for the whole call, while modes 0 and 2 clear it
                // first.
                cp.PrintExec1(docViewer, n1, n2, new Point(adjustX, adjustY));
            }
            else if (nPrintMethod == 2)
            {
                this.Cursor = null;
                cp.PrintExec(docViewer, n1, n2, new Point(adjustX, adjustY));
            }
            else
            {
                // Any other mode, such as 3, saves instead, under a fixed prefix followed by the
                // paper size.
                string s1 = "";
                if (ListType == 0) s1 = "A4";
                if (ListType == 1) s1 = "B5";
                if (ListType == 2) s1 = "A5";
                if (ListType == 3) s1 = "B6";
                cp.PrintExec(docViewer, "計測データ２か月" + s1 , n1, n2);
            }

            // The cursor is reset and the window closes after whichever call returns.
            this.Cursor = null;
            Close();
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Saves placement, zoom and pages-across under the keys that Window_SourceInitialized
            // reads.
            string ss = Win32Class.SaveWindowPlacement1(this);
            mainWindow.profile.WriteString("印刷", "ウィンドウ位置2", ss);
            mainWindow.profile.WriteDouble1("印刷", "Zoom2", docViewer.Zoom);
            mainWindow.profile.WriteInt("印刷", "ページ2", docViewer.MaxPagesAcross);
        }

        /// <summary>
        /// The start button runs the same path as the print command.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            print();
        }

        /// <summary>
        /// Closes without printing. Window_Closing still saves the view settings.
        /// </summary>
        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            Close();
        }
        /// <summary>
        /// Fills one two-rows-per-day table page. It reads settings, clears the tallies, fills the
        /// summary panel, name, age and title, draws the frame for 31 days, writes one row pair per
        /// log entry from rp for at most cnt entries, then writes the check summary.
        /// </summary>
        private void DataSet(ref print_kiroku2 dlg, int rp, int cnt)
        {
            Grid grd1 = (dlg).Grd1;
            Grid grid2 = (dlg).Grd2;
            // c1 decides the layout of the extra column: 0 means one value spanning both rows of a
            // day. It is forced to 0 when サブ入力 is 0, and the heading then becomes 体重.
            int c1 = mainWindow.profile.ReadInt("サブ", "計測回数", "0");
            if (mainWindow.profile.ReadInt("サブ", "サブ入力", "1") == 0)
            {
                c1 = 0;
                SetLabel2(grd1, "aux1", "体重");
            }
            else
            {
                SetLabel2(grd1, "aux1", mainWindow.profile.ReadString("サブ", "名前", "その他"));
            }

            // Targets are re-read for every page. Colour type 0 zeroes them before they are copied
            // onto the entries.
            targetHi = mainWindow.profile.ReadInt("目標値", "最高", "130");
            targetLow = mainWindow.profile.ReadInt("目標値", "最低", "80");
            color_type = mainWindow.profile.ReadInt("リスト", "色分け1", "1");
            if (color_type == 0)
            {
                targetHi = 0;
                targetLow = 0;
            }
            DailyClass tp;
            Tab1_2 a1;

            // The tallies are cleared before any row is counted, so each page's summary counts
            // only its own rows.
            for (int i = 0; i < 7; i++)
            {
                ccnt1[i] = 0;
                ccnt2[i] = 0;
            }
            // A later page that starts past the log gets no title, averages or rows.
            if (mainWindow.BloodPresserLog.logList.Count <= rp) return;
            // The summary panel gets the same start index, count and date range as the rows. In
            // monthly mode it also gets the first entry's month and the month after, with December
            // followed by 1.
            a1 = (dlg).tab1_2p;
            a1.mainWindow = mainWindow;
            if (f月別 == false)
            {
                a1.SetText(rp, cnt, dlg.s1, dlg.s2);

                TextBlock tb = Tab4_1.SetAGV(rp, cnt, dlg.s1, dlg.s2, 0, 0, mainWindow);

                SetLabel3(grd1, "agv1", tb);
            }
            else
            {
                tp = mainWindow.BloodPresserLog.logList[rp];
                int gmon = tp.day.Month;
                int gmon2 = gmon + 1;
                if (gmon2 == 13) gmon2 = 1;

                a1.SetText(rp, cnt, dlg.s1, dlg.s2, gmon, gmon2);

                // Unlike the panel, SetAGV gets the first entry's month for both month arguments.
                TextBlock tb = Tab4_1.SetAGV(rp, cnt, dlg.s1, dlg.s2, gmon, gmon, mainWindow);

                SetLabel3(grd1, "agv1", tb);
            }


            // dt1 and dt2 are the first and last days this page would cover, the last no later
            // than the log's last entry.
            tp = mainWindow.BloodPresserLog.logList[rp];
            DateTime dt1 = tp.day;
            tp = mainWindow.BloodPresserLog.logList[Math.Min(rp + cnt, mainWindow.BloodPresserLog.logList.Count) - 1];
            DateTime dt2 = tp.day;
            String s1;
            Object fe;
            // When the profile has no name, the name label and textBlock4 are hidden.
            String s2 = mainWindow.profile.ReadString("印刷", "名前", "");
            fe = grd1.FindName("label1");
            if (fe is Label)
            {
                if (s2 != "")
                {
                    ((Label)fe).Visibility = Visibility.Visible;
                    ((Label)fe).Content = s2;
                    DateTime n1;
                    // Age at dt1 from the profile birthday, shown as whole years plus one digit.
                    // kd drops by one when the birthday has not yet come round by dt1. The digit
                    // is the days since the last birthday divided by 36.5, so 144 days gives 3.9,
                    // truncated to 3. A birthday that fails to parse leaves the plain name.
                    if (DateTime.TryParse(mainWindow.profile.ReadString("印刷", "誕生日", ""), out n1))
                    {
                        int n44 = 0;
                        int kd = dt1.Year - n1.Year;
                        if (n1 > dt1.AddYears(-kd))
                        {
                            kd--;
                            TimeSpan ts = dt1 - n1.AddYears(kd);
                            n44 = (int)(ts.TotalDays / 36.5);
                        }
                        else
                        {
                            n44 = (int)((dt1 - n1.AddYears(kd)).TotalDays / 36.5);
                        }
                        ((Label)fe).Content = s2 + "  (" + kd.ToString() + "." + n44.ToString() + "歳)";
                    }
                }
                else
                {
                    ((Label)fe).Visibility = Visibility.Hidden;
                }
            }
            fe = dlg.Grd1.FindName("textBlock4");
            if (fe is TextBlock)
            {
                if (s2 != "")
                {
                    ((TextBlock)fe).Visibility = Visibility.Visible;
                }
                else
                {
                    ((TextBlock)fe).Visibility = Visibility.Hidden;
                }
            }
            // Monthly pages show dt1's month only. Otherwise the title is one month, or a range
            // joined by ～ when dt1 and dt2 fall in different months.
            if (f月別 == true)
            {
                dt2 = dt1;
                s1 = "";
                s1 = dt1.ToString("yyyy年MM月");
            }
            else if ((dt1.Year == dt2.Year) && (dt1.Month == dt2.Month))
            {
                s1 = dt1.ToString("yyyy年MM月");
            }
            else
            {
                s1 = dt1.ToString("yyyy年MM月～") + dt2.ToString("yyyy年MM月");
            }
            SetText(grd1, "textBlock3", s1);


            // The frame always has 31 days of two grid rows each, starting at grid row 2, whatever
            // cnt is. Day j uses rows 2j + 2 and 2j + 3.
            for (int j = 0; j < 31; j++)
            {
                Border b1 = new Border();
                b1.BorderBrush = Brushes.Black;
                // The date cell spans both rows of the day, and its left edge is the table's outer
                // line.
                b1.BorderThickness = new Thickness(1, 0, .6, .6);
                grid2.Children.Add(b1);
                b1.SetValue(Grid.RowProperty, j * 2 + 2);
                b1.SetValue(Grid.RowSpanProperty, 2);

                Border b2 = new Border();
                b2.BorderBrush = Brushes.Black;
                b2.BorderThickness = new Thickness(0, 0, .6, .4);
                grid2.Children.Add(b2);
                b2.SetValue(Grid.RowProperty, j * 2 + 2);
                b2.SetValue(Grid.ColumnProperty, 1);

                Border b3 = new Border();
                b3.BorderBrush = Brushes.Black;
                // Only the last day (j = 30) gets a 1-unit bottom edge, closing the table.
                if (j == 30) b3.BorderThickness = new Thickness(0, 0, .6, 1);
                else b3.BorderThickness = new Thickness(0, 0, .6, .6);
                grid2.Children.Add(b3);
                b3.SetValue(Grid.RowProperty, j * 2 + 3);
                b3.SetValue(Grid.ColumnProperty, 1);

                Border b4 = new Border();
                b4.BorderBrush = Brushes.Black;
                b4.BorderThickness = new Thickness(0, 0, .6, .4);
                grid2.Children.Add(b4);
                b4.SetValue(Grid.RowProperty, j * 2 + 2);
                b4.SetValue(Grid.ColumnProperty, 2);

                Border b5 = new Border();
                b5.BorderBrush = Brushes.Black;
                if (j == 30) b5.BorderThickness = new Thickness(0, 0, .6, 1);
                else b5.BorderThickness = new Thickness(0, 0, .6, .6);
                grid2.Children.Add(b5);
                b5.SetValue(Grid.RowProperty, j * 2 + 3);
                b5.SetValue(Grid.ColumnProperty, 2);

                Border b6 = new Border();
                b6.BorderBrush = Brushes.Black;
                b6.BorderThickness = new Thickness(0, 0, .6, .4);
                grid2.Children.Add(b6);
                b6.SetValue(Grid.RowProperty, j * 2 + 2);
                b6.SetValue(Grid.ColumnProperty, 5);

                Border b7 = new Border();
                b7.BorderBrush = Brushes.Black;
                if (j == 30) b7.BorderThickness = new Thickness(0, 0, .6, 1);
                else b7.BorderThickness = new Thickness(0, 0, .6, .6);
                grid2.Children.Add(b7);
                b7.SetValue(Grid.RowProperty, j * 2 + 3);
                b7.SetValue(Grid.ColumnProperty, 5);

                Border b8 = new Border();
                b8.BorderBrush = Brushes.Black;
                b8.BorderThickness = new Thickness(0, 0, .6, .4);
                grid2.Children.Add(b8);
                b8.SetValue(Grid.RowProperty, j * 2 + 2);
                b8.SetValue(Grid.ColumnProperty, 6);

                Border b9 = new Border();
                b9.BorderBrush = Brushes.Black;
                if (j == 30) b9.BorderThickness = new Thickness(0, 0, .6, 1);
                else b9.BorderThickness = new Thickness(0, 0, .6, .6);
                grid2.Children.Add(b9);
                b9.SetValue(Grid.RowProperty, j * 2 + 3);
                b9.SetValue(Grid.ColumnProperty, 6);

                // With c1 = 0 the extra column is one cell spanning both rows. Otherwise it is
                // split into two cells, like the reading columns.
                if (c1 == 0)
                {
                    Border b10 = new Border();
                    b10.BorderBrush = Brushes.Black;
                    if (j == 30) b10.BorderThickness = new Thickness(0, 0, .6, 1);
                    else b10.BorderThickness = new Thickness(0, 0, .6, .6);
                    grid2.Children.Add(b10);
                    b10.SetValue(Grid.RowProperty, j * 2 + 2);
                    b10.SetValue(Grid.RowSpanProperty, 2);
                    b10.SetValue(Grid.ColumnProperty, 7);
                }
                else
                {
                    Border bb10 = new Border();
                    bb10.BorderBrush = Brushes.Black;
                    bb10.BorderThickness = new Thickness(0, 0, 0.6, .4);
                    grid2.Children.Add(bb10);
                    bb10.SetValue(Grid.RowProperty, j * 2 + 2);
                    bb10.SetValue(Grid.ColumnProperty, 7);

                    Border bbb10 = new Border();
                    bbb10.BorderBrush = Brushes.Black;
                    if (j == 30) bbb10.BorderThickness = new Thickness(0, 0, .6, 1);
                    else bbb10.BorderThickness = new Thickness(0, 0, .6, .6);
                    grid2.Children.Add(bbb10);
                    bbb10.SetValue(Grid.RowProperty, j * 2 + 3);
                    bbb10.SetValue(Grid.ColumnProperty, 7);
                }

                // Columns 8 and 9 always span both rows. Column 9 carries the table's right edge
                // at full width.
                Border c10 = new Border();
                c10.BorderBrush = Brushes.Black;
                if (j == 30) c10.BorderThickness = new Thickness(0, 0, .6, 1);
                else c10.BorderThickness = new Thickness(0, 0, .6, .6);
                grid2.Children.Add(c10);
                c10.SetValue(Grid.RowProperty, j * 2 + 2);
                c10.SetValue(Grid.RowSpanProperty, 2);
                c10.SetValue(Grid.ColumnProperty, 8);

                Border cc10 = new Border();
                cc10.BorderBrush = Brushes.Black;
                if (j == 30) cc10.BorderThickness = new Thickness(0, 0, 1, 1);
                else cc10.BorderThickness = new Thickness(0, 0, 1, .6);
                grid2.Children.Add(cc10);
                cc10.SetValue(Grid.RowProperty, j * 2 + 2);
                cc10.SetValue(Grid.RowSpanProperty, 2);
                cc10.SetValue(Grid.ColumnProperty, 9);
            }

            // A display flag that is copied onto each entry along with the targets.
            int f25 = mainWindow.profile.ReadInt("サブ", "f25時表示", "0");

            // Rows are filled for at most 31 entries, matching the frame.
            int m1 = cnt;
            if (m1 > 31) m1 = 31;

            for (int i = 0; i < m1; i++)
            {
                // Stops at the end of the log. A page that runs past it just keeps empty rows.
                if (mainWindow.BloodPresserLog.logList.Count <= (rp + i)) break;
                tp = mainWindow.BloodPresserLog.logList[rp + i];
                // Entries outside date1..date2 keep their row slot but stay blank, so row i always
                // belongs to log index rp + i.
                if ((tp.day < dlg.s1) || (tp.day > dlg.s2)) continue;

                // These settings are written onto the entry before its text fields are read for
                // the row.
                tp.n体温検査回数 = c1;
                tp.targetHi = targetHi;
                tp.targetLow = targetLow;
                tp.color_type = color_type;
                tp.f25h = f25;

                Label w1;
                w1 = new Label();
                // On B5 (ListType 1), a DateWeek longer than five characters is cut to its first
                // five.
                if (ListType == 1)
                {
                    if (tp.DateWeek.Length > 5) w1.Content = tp.DateWeek.Substring(0, 5);
                }
                else
                    w1.Content = tp.DateWeek;
                w1.Padding = new Thickness(2, 0, 2, 0);
                w1.Foreground = tp.WeekColor;
                Viewbox vb3 = new Viewbox();
                vb3.Stretch = Stretch.None;
                vb3.Child = w1;
                grid2.Children.Add(vb3);
                vb3.SetValue(Grid.RowProperty, i * 2 + 2);
                vb3.SetValue(Grid.RowSpanProperty, 2);

                //毎日の測定
                //朝
                SetLabel(grid2, i * 2 + 2, 1, tp.朝時間);
                // Row 2i + 2 takes the 朝 time and readings, and row 2i + 3 the 夜 ones. Columns 2,
                // 5 and 6 hold the three reading blocks.
                SetLabelTB(grid2, i * 2 + 2, 2, tp.朝血圧1txb);
                SetLabelTB(grid2, i * 2 + 2, 5, tp.朝血圧2txb);
                SetLabelTB(grid2, i * 2 + 2, 6, tp.朝血圧3txb);

                //夜
                SetLabel(grid2, i * 2 + 3, 1, tp.夜時間1);
                SetLabelTB(grid2, i * 2 + 3, 2, tp.夜血圧1txb);
                SetLabelTB(grid2, i * 2 + 3, 5, tp.夜血圧2txb);
                SetLabelTB(grid2, i * 2 + 3, 6, tp.夜血圧3txb);

                //その他の記録
                if (c1 == 0)
                {
                    // With c1 = 0, 体温 fills both rows. Otherwise 体重 goes in the first row and aux2
                    // in the second.
                    SetLabelw(grid2, i * 2 + 2, 7, 2, tp.体温);
                }
                else
                {
                    SetLabelw(grid2, i * 2 + 2, 7, 1, tp.体重);
                    SetLabelw(grid2, i * 2 + 3, 7, 1, tp.aux2);
                }

                //チェック
                Label label1 = new Label();
                // The check marks are centred across both rows in a fixed-width font and shrunk if
                // they don't fit.
                label1.Content = tp.チェック;
                label1.VerticalAlignment = VerticalAlignment.Stretch;
                label1.HorizontalContentAlignment = HorizontalAlignment.Center;
                label1.VerticalContentAlignment = VerticalAlignment.Center;
                label1.FontFamily = new FontFamily("MS Gothic");
                label1.FontSize = 12;
                label1.Padding = new Thickness(2, 0, 2, 0);
                Viewbox vb = new Viewbox();
                vb.StretchDirection = StretchDirection.DownOnly;
                vb.Child = label1;
                grid2.Children.Add(vb);
                vb.SetValue(Grid.RowProperty, i * 2 + 2);
                vb.SetValue(Grid.RowSpanProperty, 2);
                vb.SetValue(Grid.ColumnProperty, 8);

                //コメント
                TextBlock textBlock1 = new TextBlock();
                textBlock1.Text = tp.コメント;
                textBlock1.TextWrapping = TextWrapping.Wrap;
                // Comment text wraps within column 9, smaller on B5 than on A4. Other types keep
                // the default size.
                if (ListType == 1) textBlock1.FontSize = 8; else if (ListType == 0) textBlock1.FontSize = 10;
                textBlock1.Padding = new Thickness(2, 0, 0, 0);
                grid2.Children.Add(textBlock1);
                textBlock1.SetValue(Grid.RowProperty, i * 2 + 2);
                textBlock1.SetValue(Grid.RowSpanProperty, 2);
                textBlock1.SetValue(Grid.ColumnProperty, 9);

                // Only printed rows are tallied, so skipped entries never count toward the check
                // summary.
                setCnt(tp.チェック, ref ccnt1);

            }
            checkName(grd1, ccnt1, ccnt2);

        }
        /// <summary>
        /// Adds one printed day to ck[0]. For a check string of six or more characters, it also
        /// counts each of the first six positions that holds anything but '-'. For 'x-x---', slots
        /// 1 and 3 go up. A shorter string counts only the day.
        /// </summary>
        private void setCnt(string str1, ref int[] ck)
        {
            ck[0]++;
            if (str1.Length >= 6)
            {
                if (str1[0] != '-') ck[1]++;
                if (str1[1] != '-') ck[2]++;
                if (str1[2] != '-') ck[3]++;
                if (str1[3] != '-') ck[4]++;
                if (str1[4] != '-') ck[5]++;
                if (str1[5] != '-') ck[6]++;
            }
        }
        /// <summary>
        /// Writes the check summary labels: a day total and six item lines, named from the
        /// profile's チェック項目 section, with defaults for the first five.
        /// </summary>
        private void checkName(Grid grid1, int[] cnt1, int[] cnt2)
        {
            String s1;
            int[] cnt = new int[7];
            // For ListType 0 and 1 the two tally arrays are added into one summary. Otherwise the
            // first block uses cnt1 alone.
            if ((ListType == 0) || (ListType == 1))
            {
                for (int i = 0; i < 7; i++)
                {
                    cnt[i] = cnt1[i] + cnt2[i];
                }
            }
            else
            {
                for (int i = 0; i < 7; i++)
                {
                    cnt[i] = cnt1[i];
                }
            }

            // Each item line pairs the item name with its day count, for example '1.薬(朝) 12日  '.
            // An item with an empty name prints only its number.
            SetLabel2(grid1, "label910", "チェック " + cnt[0].ToString() + "日:");
            s1 = mainWindow.profile.ReadString("チェック項目", "N1", "薬(朝)");
            if (s1 != "")
            {
                s1 = s1 + " " + cnt[1].ToString() + "日  ";
            }
            else
            {
                s1 = "  ";
            }
            SetLabel2(grid1, "label911", "1." + s1);
            s1 = mainWindow.profile.ReadString("チェック項目", "N2", "薬(昼)");
            if (s1 != "")
            {
                s1 = s1 + " " + cnt[2].ToString() + "日  ";
            }
            else
            {
                s1 = "  ";
            }
            SetLabel2(grid1, "label912", "2." + s1);
            s1 = mainWindow.profile.ReadString("チェック項目", "N3", "薬(晩)");
            if (s1 != "")
            {
                s1 = s1 + " " + cnt[3].ToString() + "日  ";
            }
            else
            {
                s1 = "  ";
            }
            SetLabel2(grid1, "label913", "3." + s1);
            s1 = mainWindow.profile.ReadString("チェック項目", "N4", "飲酒");
            if (s1 != "")
            {
                s1 = s1 + " " + cnt[4].ToString() + "日  ";
            }
            else
            {
                s1 = "  ";
            }
            SetLabel2(grid1, "label914", "4." + s1);
            s1 = mainWindow.profile.ReadString("チェック項目", "N5", "運動");
            if (s1 != "")
            {
                s1 = s1 + " " + cnt[5].ToString() + "日  ";
            }
            else
            {
                s1 = "  ";
            }
            SetLabel2(grid1, "label915", "5." + s1);
            s1 = mainWindow.profile.ReadString("チェック項目", "N6", "");
            if (s1 != "")
            {
                s1 = s1 + " " + cnt[6].ToString() + "日  ";
            }
            else
            {
                s1 = "  ";
            }
            SetLabel2(grid1, "label916", "6." + s1);

            // A4 and B5 pages have a single summary block and stop here.
            if ((ListType == 0) || (ListType == 1)) return;

            // The second block reports cnt2 alone, under label920 to label926.
            SetLabel2(grid1, "label920", "チェック " + cnt2[0].ToString() + "日:");
            s1 = mainWindow.profile.ReadString("チェック項目", "N1", "薬(朝)");
            if (s1 != "")
            {
                s1 = s1 + " " + cnt2[1].ToString() + "日  ";
            }
            else
            {
                s1 = "  ";
            }
            SetLabel2(grid1, "label921", "1." + s1);
            s1 = mainWindow.profile.ReadString("チェック項目", "N2", "薬(昼)");
            if (s1 != "")
            {
                s1 = s1 + " " + cnt2[2].ToString() + "日  ";
            }
            else
            {
                s1 = "  ";
            }
            SetLabel2(grid1, "label922", "2." + s1);
            s1 = mainWindow.profile.ReadString("チェック項目", "N3", "薬(晩)");
            if (s1 != "")
            {
                s1 = s1 + " " + cnt2[3].ToString() + "日  ";
            }
            else
            {
                s1 = "  ";
            }
            SetLabel2(grid1, "label923", "3." + s1);
            s1 = mainWindow.profile.ReadString("チェック項目", "N4", "飲酒");
            if (s1 != "")
            {
                s1 = s1 + " " + cnt2[4].ToString() + "日  ";
            }
            else
            {
                s1 = "  ";
            }
            SetLabel2(grid1, "label924", "4." + s1);
            s1 = mainWindow.profile.ReadString("チェック項目", "N5", "運動");
            if (s1 != "")
            {
                s1 = s1 + " " + cnt2[5].ToString() + "日  ";
            }
            else
            {
                s1 = "  ";
            }
            SetLabel2(grid1, "label925", "5." + s1);
            s1 = mainWindow.profile.ReadString("チェック項目", "N6", "");
            if (s1 != "")
            {
                s1 = s1 + " " + cnt2[6].ToString() + "日  ";
            }
            else
            {
                s1 = "  ";
            }
            SetLabel2(grid1, "label926", "6." + s1);

        }
        /// <summary>
        /// A Viewbox with DownOnly shrinks a label that is too wide for its cell but never enlarges
        /// a short one.
        /// </summary>
        private void SetLabel(Grid grid2, int row, int col, string tx)
        {
            Label l1 = new Label();
            l1.Content = tx;
            l1.VerticalAlignment = VerticalAlignment.Stretch;
            l1.HorizontalContentAlignment = HorizontalAlignment.Center;
            l1.VerticalContentAlignment = VerticalAlignment.Center;
            l1.FontSize = 12;
            l1.FontFamily = new FontFamily("FixedSys");
            l1.Padding = new Thickness(2, 0, 2, 0);
            Viewbox vb = new Viewbox();
            vb.StretchDirection = StretchDirection.DownOnly;
            vb.Child = l1;
            grid2.Children.Add(vb);
            vb.SetValue(Grid.RowProperty, row);
            vb.SetValue(Grid.ColumnProperty, col);
        }

        /// <summary>
        /// Same as SetLabel, but with a row span so that one value can cover several rows of a day.
        /// </summary>
        private void SetLabelw(Grid grid2, int row, int col, int span, string tx)
        {
            Label l1 = new Label();
            l1.Content = tx;
            l1.VerticalAlignment = VerticalAlignment.Stretch;
            l1.HorizontalContentAlignment = HorizontalAlignment.Center;
            l1.VerticalContentAlignment = VerticalAlignment.Center;
            l1.FontSize = 12;
            l1.FontFamily = new FontFamily("FixedSys");
            l1.Padding = new Thickness(2, 0, 2, 0);
            Viewbox vb = new Viewbox();
            vb.StretchDirection = StretchDirection.DownOnly;
            vb.Child = l1;
            grid2.Children.Add(vb);
            vb.SetValue(Grid.RowProperty, row);
            vb.SetValue(Grid.RowSpanProperty, span);
            vb.SetValue(Grid.ColumnProperty, col);
        }

        /// <summary>
        /// Same as SetLabel, but the content is a prepared TextBlock from the log entry, which
        /// keeps its own formatting.
        /// </summary>
        private void SetLabelTB(Grid grid2, int row, int col, TextBlock tx)
        {
            Label l1 = new Label();
            l1.Content = tx;
            l1.VerticalAlignment = VerticalAlignment.Stretch;
            l1.HorizontalContentAlignment = HorizontalAlignment.Center;
            l1.VerticalContentAlignment = VerticalAlignment.Center;
            l1.FontSize = 12;
            l1.FontFamily = new FontFamily("FixedSys");
            l1.Padding = new Thickness(2, 0, 2, 0);
            Viewbox vb = new Viewbox();
            vb.StretchDirection = StretchDirection.DownOnly;
            vb.Child = l1;
            grid2.Children.Add(vb);
            vb.SetValue(Grid.RowProperty, row);
            vb.SetValue(Grid.ColumnProperty, col);
        }
        /// <summary>
        /// Finds a named element in the page's name scope and fills it only if it is a Label. A
        /// missing name or one of another type is ignored.
        /// </summary>
        private void SetLabel2(Grid grid1, string name, string data)
        {
            Object o1;
            o1 = grid1.FindName(name);
            if (o1 is Label)
            {
                Label l2 = (Label)o1;
                l2.HorizontalContentAlignment = HorizontalAlignment.Center;
                l2.VerticalContentAlignment = VerticalAlignment.Center;
                l2.FontFamily = new FontFamily("FixedSys");
                l2.Content = data;
            }
        }

        /// <summary>
        /// Like SetLabel2 but with TextBlock content, and without changing alignment.
        /// </summary>
        private void SetLabel3(Grid grid1, string name, TextBlock data)
        {
            Object o1;
            o1 = grid1.FindName(name);
            if (o1 is Label)
            {
                Label l2 = (Label)o1;
                l2.FontFamily = new FontFamily("FixedSys");
                l2.Content = data;
            }
        }

        /// <summary>
        /// Sets the text only when the name resolves to a TextBlock.
        /// </summary>
        private void SetText(Grid grid1, string name, string data)
        {
            Object o1;
            o1 = grid1.FindName(name);
            if (o1 is TextBlock)
            {
                ((TextBlock)o1).Text = data;
            }
        }

        /// <summary>
        /// Fills one chart page for cnt log entries from rp: summary panel, name and age, title,
        /// sub-chart row layout, and the three chart controls. Each control is given the same start
        /// index, count and date range as the sheet's tables.
        /// </summary>
        private void DataSetG(ref print_graph3 dlg, int rp, int cnt)
        {
            // Gives the canvas an opaque white fill for the rendered page.
            dlg.Cvs1.Background = Brushes.White;

            DateTime a1 = dlg.s1;
            DateTime a2 = dlg.s2;
            DateTime a1n = mainWindow.profile.ReadDate("グラフ2", "S2", "");
            DailyClass tp;

            // The summary panel named average is filled only when it is found. In monthly mode it
            // always gets 62 as the count, with the first entry's month and the month after it.
            Object ob = dlg.Grd1.FindName("average");
            if (ob is Tab1_2)
            {
                Tab1_2 tb = (Tab1_2)ob;
                tb.mainWindow = mainWindow;
                if (f月別 == false)
                {
                    tb.SetText(rp, cnt, dlg.s1, dlg.s2);
                }
                else
                {
                    tp = mainWindow.BloodPresserLog.logList[rp];
                    int gmon = tp.day.Month;
                    int gmon2 = gmon + 1;
                    if (gmon2 == 13) gmon2 = 1;

                    tb.SetText(rp, 62, dlg.s1, dlg.s2, gmon, gmon2);
                }

            }

            // Unlike the table pages, which clamp it, rp + cnt - 1 is read as it is; the callers
            // keep it a valid log index by ending the chart within date2.
            tp = mainWindow.BloodPresserLog.logList[rp];
            DateTime dt1 = tp.day;
            tp = mainWindow.BloodPresserLog.logList[rp + cnt - 1];
            DateTime dt2 = tp.day;
            String s2 = mainWindow.profile.ReadString("印刷", "名前", "");
            Object fe;
            fe = dlg.Grd1.FindName("label1");
            if (fe is Label)
            {
                if (s2 != "")
                {
                    ((Label)fe).Visibility = Visibility.Visible;
                    ((Label)fe).Content = s2;
                    DateTime n1;
                    if (DateTime.TryParse(mainWindow.profile.ReadString("印刷", "誕生日", ""), out n1))
                    {
                        int n44 = 0;
                        int kd = dt1.Year - n1.Year;
                        if (n1 > dt1.AddYears(-kd))
                        {
                            kd--;
                            TimeSpan ts = dt1 - n1.AddYears(kd);
                            n44 = (int)(ts.TotalDays / 36.5);
                        }
                        else
                        {
                            n44 = (int)((dt1 - n1.AddYears(kd)).TotalDays / 36.5);
                        }
                        ((Label)fe).Content = s2 + "  (" + kd.ToString() + "." + n44.ToString() + "歳)";
                    }
                }
                else
                {
                    ((Label)fe).Visibility = Visibility.Hidden;
                }

            }
            fe = dlg.Grd1.FindName("textBlock4");
            if (fe is TextBlock)
            {
                if (s2 != "")
                {
                    ((TextBlock)fe).Visibility = Visibility.Visible;
                }
                else
                {
                    ((TextBlock)fe).Visibility = Visibility.Hidden;
                }
            }
            // Monthly title: it runs from dt1's month to the first of the following month when
            // that day is within s2. Otherwise it shows dt1's month alone, as for the last month
            // in range.
            if (f月別 == true)
            {
                String s1 = "";
                dt2 = dt1;
                tp = mainWindow.BloodPresserLog.logList[rp];
                DateTime d3 = new DateTime(tp.day.AddMonths(1).Year, tp.day.AddMonths(1).Month, 1);
                if (d3 <= dlg.s2)
                {
                    dt2 = d3;
                }
            }
            String s3;
            if ((dt1.Year == dt2.Year) && (dt1.Month == dt2.Month))
            {
                s3 = dt1.ToString("yyyy年MM月");
            }
            else
            {
                s3 = dt1.ToString("yyyy年MM月～") + dt2.ToString("yyyy年MM月");
            }
            fe = dlg.Grd1.FindName("textBlock3");
            if (fe is TextBlock)
            {
                ((TextBlock)fe).Text = s3;
            }

            // All three chart controls need mainWindow before Display is called below.
            Tab2_1 a1p = (dlg).tab2_1p;
            a1p.mainWindow = mainWindow;
            Tab2_2 a2p = (dlg).tab2_2p;
            a2p.mainWindow = mainWindow;
            Tab2_2 a3p = (dlg).tab2_3p;
            a3p.mainWindow = mainWindow;

            Grid g1 = (dlg).Grd2;

            // The graph type picks which sub-charts share the lower part of the page: 0 shows
            // tab2_2p only, 1 shows tab2_3p only, and any other value shows both. A hidden chart's
            // row gets 0 pixels.
            int type = mainWindow.profile.ReadInt("サブ", "グラフ種類", "1");
            if (type == 0)
            {
                g1.RowDefinitions[0].Height = new GridLength(25, GridUnitType.Star);
                g1.RowDefinitions[1].Height = new GridLength(10, GridUnitType.Star);
                g1.RowDefinitions[2].Height = new GridLength(0, GridUnitType.Pixel);
                a2p.Visibility = Visibility.Visible;
                a3p.Visibility = Visibility.Hidden;
            }
            else if (type == 1)
            {
                g1.RowDefinitions[0].Height = new GridLength(25, GridUnitType.Star);
                g1.RowDefinitions[1].Height = new GridLength(0, GridUnitType.Pixel);
                g1.RowDefinitions[2].Height = new GridLength(10, GridUnitType.Star);
                a2p.Visibility = Visibility.Hidden;
                a3p.Visibility = Visibility.Visible;

            }
            else
            {
                g1.RowDefinitions[0].Height = new GridLength(20, GridUnitType.Star);
                g1.RowDefinitions[1].Height = new GridLength(8, GridUnitType.Star);
                g1.RowDefinitions[2].Height = new GridLength(8, GridUnitType.Star);
                a2p.Visibility = Visibility.Visible;
                a3p.Visibility = Visibility.Visible;
            }

            // Main chart settings come from the グラフ section. n日数 and startRp tie it to the same
            // entries as the tables. Display is called only after every field is set.
            a1p.n血圧縦幅 = mainWindow.profile.ReadInt("グラフ", "血圧縦幅", "16");
            a1p.n下端 = mainWindow.profile.ReadInt("グラフ", "血圧下端", "15");
            a1p.n日数 = cnt;
            a1p.startRp = rp;
            a1p.s1 = dlg.s1;
            a1p.s2 = dlg.s2;
            a1p.mode = mainWindow.profile.ReadInt("グラフ", "朝夜", "0");
            a1p.mode2 = mainWindow.profile.ReadInt("グラフ", "移動平均", "0");
            a1p.mode3 = mainWindow.profile.ReadInt("グラフ", "脈圧", "0");
            a1p.Display();
            a2p.mode = mainWindow.profile.ReadInt("グラフ", "朝夜", "0");
            a2p.mode2 = mainWindow.profile.ReadInt("グラフ", "移動平均", "0");
            // tab2_2p is drawn as sub-chart 0, with the 脈拍 scale and no BMI.
            a2p.nSubG = 0;
            a2p.BMI表示 = false;
            a2p.n体重縦幅 = mainWindow.profile.ReadInt("グラフ", "脈拍縦幅", "9");
            a2p.n体重下端 = mainWindow.profile.ReadInt("グラフ", "脈拍下端", "6");
            a2p.BMI表示 = false;
            a2p.n日数 = cnt;
            a2p.startRp = rp;
            a2p.s1 = dlg.s1;
            a2p.s2 = dlg.s2;
            a2p.Display();
            // The third chart depends on サブ入力. A value of 0 draws sub-chart 1 with the 体重 scale,
            // plus BMI when both BMI flags allow it. Other values draw sub-chart 2 with the その他
            // scale.
            int nSub = mainWindow.profile.ReadInt("サブ", "サブ入力", "0");
            if (nSub == 0)
            {
                a3p.nSubG = 1;
                a3p.n体重縦幅 = mainWindow.profile.ReadInt("グラフ", "体重縦幅", "9");
                a3p.n体重下端 = mainWindow.profile.ReadInt("グラフ", "体重下端", "120");
                // Height is read only when BMI display is on under サブ.
                if (mainWindow.profile.ReadBool("サブ", "BMI表示", true) == true)
                {
                    a3p.d身長 = mainWindow.profile.ReadDouble1("サブ", "身長", "170.0");
                    a3p.BMI表示 = mainWindow.profile.ReadBool("グラフ", "BMI表示", true);
                }
                else
                {
                    a3p.BMI表示 = false;
                }
            }
            else
            {
                a3p.nSubG = 2;
                a3p.BMI表示 = false;
                a3p.n体重縦幅 = mainWindow.profile.ReadInt("グラフ", "その他縦幅", "9");
                a3p.n体重下端 = mainWindow.profile.ReadInt("グラフ", "その他下端", "6");

            }
            // Like the other two charts, the third gets the page's count, start index and range
            // just before Display.
            a3p.n日数 = cnt;
            a3p.startRp = rp;
            a3p.s1 = dlg.s1;
            a3p.s2 = dlg.s2;
            a3p.Display();




        }

        /// <summary>
        /// Three-rows-per-day counterpart of DataSet for 16-day pages, filled from rp with at most
        /// cnt entries. The 昼 fields get the middle row, and aux1 gets its own cell.
        /// </summary>
        private void DataSet3(ref print_kiroku2 dlg, int rp, int cnt)
        {
            Grid grd1 = (dlg).Grd1;
            Grid grid2 = (dlg).Grd2;
            int c1 = mainWindow.profile.ReadInt("サブ", "計測回数", "0");
            if (mainWindow.profile.ReadInt("サブ", "サブ入力", "1") == 0)
            {
                c1 = 0;
                SetLabel2(grd1, "aux1", "体重");
            }
            else
            {
                SetLabel2(grd1, "aux1", mainWindow.profile.ReadString("サブ", "名前", "その他"));
            }

            targetHi = mainWindow.profile.ReadInt("目標値", "最高", "130");
            targetLow = mainWindow.profile.ReadInt("目標値", "最低", "80");
            color_type = mainWindow.profile.ReadInt("リスト", "色分け1", "1");
            if (color_type == 0)
            {
                targetHi = 0;
                targetLow = 0;
            }
            DailyClass tp;
            Tab1_2 a1;

            for (int i = 0; i < 7; i++)
            {
                ccnt1[i] = 0;
                ccnt2[i] = 0;
            }
            // If the start index lies past the log, no title, averages, frames or rows are drawn.
            // This happens for a later page that starts beyond the data; one that runs beyond it
            // takes the last entry as its title's end.
            if (mainWindow.BloodPresserLog.logList.Count <= rp) return;
            a1 = (dlg).tab1_2p;
            a1.mainWindow = mainWindow;
            if (f月別 == false)
            {
                a1.SetText(rp, cnt, dlg.s1, dlg.s2);

                TextBlock tb = Tab4_1.SetAGV(rp, cnt, dlg.s1, dlg.s2, 0, 0, mainWindow);

                SetLabel3(grd1, "agv1", tb);
            }
            else
            {
                tp = mainWindow.BloodPresserLog.logList[rp];
                int gmon = tp.day.Month;
                int gmon2 = gmon + 1;
                if (gmon2 == 13) gmon2 = 1;

                // The monthly summary panel gets 62 as its count, while SetAGV gets this page's
                // cnt.
                a1.SetText(rp, 62, dlg.s1, dlg.s2, gmon, gmon2);

                TextBlock tb = Tab4_1.SetAGV(rp, cnt, dlg.s1, dlg.s2, gmon, gmon, mainWindow);

                SetLabel3(grd1, "agv1", tb);
            }


            tp = mainWindow.BloodPresserLog.logList[rp];
            DateTime dt1 = tp.day;
            tp = mainWindow.BloodPresserLog.logList[Math.Min(rp + cnt, mainWindow.BloodPresserLog.logList.Count) - 1];
            DateTime dt2 = tp.day;
            String s1;
            Object fe;
            String s2 = mainWindow.profile.ReadString("印刷", "名前", "");
            fe = grd1.FindName("label1");
            if (fe is Label)
            {
                if (s2 != "")
                {
                    ((Label)fe).Visibility = Visibility.Visible;
                    ((Label)fe).Content = s2;
                    DateTime n1;
                    if (DateTime.TryParse(mainWindow.profile.ReadString("印刷", "誕生日", ""), out n1))
                    {
                        int n44 = 0;
                        int kd = dt1.Year - n1.Year;
                        if (n1 > dt1.AddYears(-kd))
                        {
                            kd--;
                            TimeSpan ts = dt1 - n1.AddYears(kd);
                            n44 = (int)(ts.TotalDays / 36.5);
                        }
                        else
                        {
                            n44 = (int)((dt1 - n1.AddYears(kd)).TotalDays / 36.5);
                        }
                        ((Label)fe).Content = s2 + "  (" + kd.ToString() + "." + n44.ToString() + "歳)";
                    }
                }
                else
                {
                    ((Label)fe).Visibility = Visibility.Hidden;
                }
            }
            fe = dlg.Grd1.FindName("textBlock4");
            if (fe is TextBlock)
            {
                if (s2 != "")
                {
                    ((TextBlock)fe).Visibility = Visibility.Visible;
                }
                else
                {
                    ((TextBlock)fe).Visibility = Visibility.Hidden;
                }
            }
            if (f月別 == true)
            {
                dt2 = dt1;
                s1 = "";
                // Monthly title end is the entry cnt places after rp, capped at the last log
                // entry. It is used only when its day is within s2; otherwise the title shows
                // dt1's month alone.
                tp = mainWindow.BloodPresserLog.logList[Math.Min(rp + cnt, mainWindow.BloodPresserLog.logList.Count - 1)];
                if (tp.day <= dlg.s2)
                {
                    dt2 = tp.day;
                }
            }
            if ((dt1.Year == dt2.Year) && (dt1.Month == dt2.Month))
            {
                s1 = dt1.ToString("yyyy年MM月");
            }
            else
            {
                s1 = dt1.ToString("yyyy年MM月～") + dt2.ToString("yyyy年MM月");
            }
            SetText(grd1, "textBlock3", s1);

            // Frame of 16 days, three grid rows each from row 2: day j uses rows 3j + 2 to 3j + 4.
            // The first two rows of each reading column get thin bottom lines, and the last day (j
            // = 15) gets a 1-unit bottom edge.
            for (int j = 0; j < 16; j++)
            {
                Border b1 = new Border();
                b1.BorderBrush = Brushes.Black;
                if (j == 15) b1.BorderThickness = new Thickness(1, 0, .6, 1);
                else b1.BorderThickness = new Thickness(1, 0, .6, .6);
                grid2.Children.Add(b1);
                b1.SetValue(Grid.RowProperty, j * 3 + 2);
                b1.SetValue(Grid.RowSpanProperty, 3);

                Border b2 = new Border();
                b2.BorderBrush = Brushes.Black;
                b2.BorderThickness = new Thickness(0, 0, .6, .4);
                grid2.Children.Add(b2);
                b2.SetValue(Grid.RowProperty, j * 3 + 2);
                b2.SetValue(Grid.ColumnProperty, 1);

                Border b22 = new Border();
                b22.BorderBrush = Brushes.Black;
                b22.BorderThickness = new Thickness(0, 0, .6, .4);
                grid2.Children.Add(b22);
                b22.SetValue(Grid.RowProperty, j * 3 + 3);
                b22.SetValue(Grid.ColumnProperty, 1);

                Border b3 = new Border();
                b3.BorderBrush = Brushes.Black;
                if (j == 15) b3.BorderThickness = new Thickness(0, 0, .6, 1);
                else b3.BorderThickness = new Thickness(0, 0, .6, .6);
                grid2.Children.Add(b3);
                b3.SetValue(Grid.RowProperty, j * 3 + 4);
                b3.SetValue(Grid.ColumnProperty, 1);

                Border b4 = new Border();
                b4.BorderBrush = Brushes.Black;
                b4.BorderThickness = new Thickness(0, 0, .6, .4);
                grid2.Children.Add(b4);
                b4.SetValue(Grid.RowProperty, j * 3 + 2);
                b4.SetValue(Grid.ColumnProperty, 2);

                Border b44 = new Border();
                b44.BorderBrush = Brushes.Black;
                b44.BorderThickness = new Thickness(0, 0, .6, .4);
                grid2.Children.Add(b44);
                b44.SetValue(Grid.RowProperty, j * 3 + 3);
                b44.SetValue(Grid.ColumnProperty, 2);

                Border b5 = new Border();
                b5.BorderBrush = Brushes.Black;
                if (j == 15) b5.BorderThickness = new Thickness(0, 0, .6, 1);
                else b5.BorderThickness = new Thickness(0, 0, .6, .6);
                grid2.Children.Add(b5);
                b5.SetValue(Grid.RowProperty, j * 3 + 4);
                b5.SetValue(Grid.ColumnProperty, 2);

                Border b6 = new Border();
                b6.BorderBrush = Brushes.Black;
                b6.BorderThickness = new Thickness(0, 0, .6, .4);
                grid2.Children.Add(b6);
                b6.SetValue(Grid.RowProperty, j * 3 + 2);
                b6.SetValue(Grid.ColumnProperty, 5);

                Border b66 = new Border();
                b66.BorderBrush = Brushes.Black;
                b66.BorderThickness = new Thickness(0, 0, .6, .4);
                grid2.Children.Add(b66);
                b66.SetValue(Grid.RowProperty, j * 3 + 3);
                b66.SetValue(Grid.ColumnProperty, 5);

                Border b7 = new Border();
                b7.BorderBrush = Brushes.Black;
                if (j == 15) b7.BorderThickness = new Thickness(0, 0, .6, 1);
                else b7.BorderThickness = new Thickness(0, 0, .6, .6);
                grid2.Children.Add(b7);
                b7.SetValue(Grid.RowProperty, j * 3 + 4);
                b7.SetValue(Grid.ColumnProperty, 5);

                Border b8 = new Border();
                b8.BorderBrush = Brushes.Black;
                b8.BorderThickness = new Thickness(0, 0, .6, .4);
                grid2.Children.Add(b8);
                b8.SetValue(Grid.RowProperty, j * 3 + 2);
                b8.SetValue(Grid.ColumnProperty, 6);

                Border b88 = new Border();
                b88.BorderBrush = Brushes.Black;
                b88.BorderThickness = new Thickness(0, 0, .6, .4);
                grid2.Children.Add(b88);
                b88.SetValue(Grid.RowProperty, j * 3 + 3);
                b88.SetValue(Grid.ColumnProperty, 6);

                Border b9 = new Border();
                b9.BorderBrush = Brushes.Black;
                if (j == 15) b9.BorderThickness = new Thickness(0, 0, .6, 1);
                else b9.BorderThickness = new Thickness(0, 0, .6, .6);
                grid2.Children.Add(b9);
                b9.SetValue(Grid.RowProperty, j * 3 + 4);
                b9.SetValue(Grid.ColumnProperty, 6);

                // With c1 = 0 the extra column is one cell over all three rows. Otherwise it gets
                // one cell per row.
                if (c1 == 0)
                {
                    Border b10 = new Border();
                    b10.BorderBrush = Brushes.Black;
                    if (j == 15) b10.BorderThickness = new Thickness(0, 0, .6, 1);
                    else b10.BorderThickness = new Thickness(0, 0, .6, .6);
                    grid2.Children.Add(b10);
                    b10.SetValue(Grid.RowProperty, j * 3 + 2);
                    b10.SetValue(Grid.RowSpanProperty, 3);
                    b10.SetValue(Grid.ColumnProperty, 7);
                }
                else
                {
                    Border bb10 = new Border();
                    bb10.BorderBrush = Brushes.Black;
                    bb10.BorderThickness = new Thickness(0, 0, .6, .4);
                    grid2.Children.Add(bb10);
                    bb10.SetValue(Grid.RowProperty, j * 3 + 2);
                    bb10.SetValue(Grid.ColumnProperty, 7);

                    Border bb11 = new Border();
                    bb11.BorderBrush = Brushes.Black;
                    bb11.BorderThickness = new Thickness(0, 0, .6, .4);
                    grid2.Children.Add(bb11);
                    bb11.SetValue(Grid.RowProperty, j * 3 + 3);
                    bb11.SetValue(Grid.ColumnProperty, 7);

                    Border bbb10 = new Border();
                    bbb10.BorderBrush = Brushes.Black;
                    if (j == 15) bbb10.BorderThickness = new Thickness(0, 0, .6, 1);
                    else bbb10.BorderThickness = new Thickness(0, 0, .6, .6);
                    grid2.Children.Add(bbb10);
                    bbb10.SetValue(Grid.RowProperty, j * 3 + 4);
                    bbb10.SetValue(Grid.ColumnProperty, 7);
                }



                Border c10 = new Border();
                c10.BorderBrush = Brushes.Black;
                if (j == 15) c10.BorderThickness = new Thickness(0, 0, .6, 1);
                else c10.BorderThickness = new Thickness(0, 0, .6, .6);
                grid2.Children.Add(c10);
                c10.SetValue(Grid.RowProperty, j * 3 + 2);
                c10.SetValue(Grid.RowSpanProperty, 3);
                c10.SetValue(Grid.ColumnProperty, 8);

                Border cc10 = new Border();
                cc10.BorderBrush = Brushes.Black;
                if (j == 15) cc10.BorderThickness = new Thickness(0, 0, 1, 1);
                else cc10.BorderThickness = new Thickness(0, 0, 1, .6);
                grid2.Children.Add(cc10);
                cc10.SetValue(Grid.RowProperty, j * 3 + 2);
                cc10.SetValue(Grid.RowSpanProperty, 3);
                cc10.SetValue(Grid.ColumnProperty, 9);
            }

            int f25 = mainWindow.profile.ReadInt("サブ", "f25時表示", "0");

            // Rows are filled for at most 16 entries, matching the frame.
            int m1 = cnt;
            if (m1 > 16) m1 = 16;

            // As in DataSet, rows past the log stop the loop, and entries outside s1..s2 keep
            // their blank slot at rows 3i + 2 to 3i + 4.
            for (int i = 0; i < m1; i++)
            {
                if (mainWindow.BloodPresserLog.logList.Count <= (rp + i)) break;
                tp = mainWindow.BloodPresserLog.logList[rp + i];
                if ((tp.day < dlg.s1) || (tp.day > dlg.s2)) continue;

                tp.n体温検査回数 = c1;
                tp.targetHi = targetHi;
                tp.targetLow = targetLow;
                tp.color_type = color_type;
                tp.f25h = f25;

                Label w1;
                w1 = new Label();
                if (ListType == 1)
                {
                    if (tp.DateWeek.Length > 5) w1.Content = tp.DateWeek.Substring(0, 5);
                }
                else
                    w1.Content = tp.DateWeek;
                w1.Padding = new Thickness(2, 0, 2, 0);
                w1.Foreground = tp.WeekColor;
                Viewbox vb3 = new Viewbox();
                vb3.Stretch = Stretch.None;
                vb3.Child = w1;
                grid2.Children.Add(vb3);
                vb3.SetValue(Grid.RowProperty, i * 3 + 2);
                vb3.SetValue(Grid.RowSpanProperty, 3);

                //毎日の測定
                //朝
                SetLabel(grid2, i * 3 + 2, 1, tp.朝時間);
                SetLabelTB(grid2, i * 3 + 2, 2, tp.朝血圧1txb);
                SetLabelTB(grid2, i * 3 + 2, 5, tp.朝血圧2txb);
                SetLabelTB(grid2, i * 3 + 2, 6, tp.朝血圧3txb);

                //昼
                SetLabel(grid2, i * 3 + 3, 1, tp.昼時間);
                // The 昼 time and readings take the middle row of the day.
                SetLabelTB(grid2, i * 3 + 3, 2, tp.昼血圧1txb);
                SetLabelTB(grid2, i * 3 + 3, 5, tp.昼血圧2txb);
                SetLabelTB(grid2, i * 3 + 3, 6, tp.昼血圧3txb);

                //夜
                SetLabel(grid2, i * 3 + 4, 1, tp.夜時間1);
                SetLabelTB(grid2, i * 3 + 4, 2, tp.夜血圧1txb);
                SetLabelTB(grid2, i * 3 + 4, 5, tp.夜血圧2txb);
                SetLabelTB(grid2, i * 3 + 4, 6, tp.夜血圧3txb);

                //その他の記録
                if (c1 == 0)
                {
                    // With c1 = 0, 体温 spans all three rows. Otherwise 体重, aux1 and aux2 take one
                    // row each.
                    SetLabelw(grid2, i * 3 + 2, 7, 3, tp.体温);
                }
                else
                {
                    SetLabelw(grid2, i * 3 + 2, 7, 1, tp.体重);
                    SetLabelw(grid2, i * 3 + 3, 7, 1, tp.aux1);
                    SetLabelw(grid2, i * 3 + 4, 7, 1, tp.aux2);
                }


                //チェック
                Label label1 = new Label();
                label1.Content = tp.チェック;
                label1.VerticalAlignment = VerticalAlignment.Stretch;
                label1.HorizontalContentAlignment = HorizontalAlignment.Center;
                label1.VerticalContentAlignment = VerticalAlignment.Center;
                label1.FontFamily = new FontFamily("MS Gothic");
                label1.FontSize = 12;
                label1.Padding = new Thickness(2, 0, 2, 0);
                Viewbox vb = new Viewbox();
                vb.StretchDirection = StretchDirection.DownOnly;
                vb.Child = label1;
                grid2.Children.Add(vb);
                vb.SetValue(Grid.RowProperty, i * 3 + 2);
                vb.SetValue(Grid.RowSpanProperty, 3);
                vb.SetValue(Grid.ColumnProperty, 8);

                //コメント
                TextBlock textBlock1 = new TextBlock();
                textBlock1.Text = tp.コメント;
                textBlock1.TextWrapping = TextWrapping.Wrap;
                // The comment font size is left at its default on every paper type here.
                textBlock1.Padding = new Thickness(2, 0, 0, 0);
                grid2.Children.Add(textBlock1);
                textBlock1.SetValue(Grid.RowProperty, i * 3 + 2);
                textBlock1.SetValue(Grid.RowSpanProperty, 3);
                textBlock1.SetValue(Grid.ColumnProperty, 9);

                // Only printed rows are tallied, as in DataSet.
                setCnt(tp.チェック, ref ccnt1);

            }
            checkName(grd1, ccnt1, ccnt2);

        }

    }
}
