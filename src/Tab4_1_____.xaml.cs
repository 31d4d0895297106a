/*
 * Builds a print preview of the blood-pressure log and then prints or saves it. When the window
 * loads, the log is split into pages: 31-entry blocks, or one page per calendar month when f月別 is
 * set. For each page it creates one of four layout windows, chosen by ListType. DataSet fills that
 * layout's table, summary labels, averages and graphs, and each page is turned into a
 * FixedDocument page shown in docViewer. The caller must set mainWindow, date1, date2, f月別,
 * ListType and the adjust offsets before the window loads, because SourceInitialized and Loaded
 * read them. print() then picks a print or save route from the print mode read at load time.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Printing;

namespace Heart2
{
    /// <summary>
    /// Tab4_1.xaml の相互作用ロジック
    /// </summary>
    public partial class Tab4_1 : Window
    {
        /// <summary>
        /// Colour-coding mode from the list settings; DataSet reloads it for every page, and 0
        /// turns target colouring off.
        /// </summary>
        int color_type = 1;
        /// <summary>
        /// Target limits for the upper and lower pressure, loaded per page by DataSet; both are
        /// forced to 0 when color_type is 0.
        /// </summary>
        int targetHi;
        int targetLow;
        /// <summary>
        /// Owner window that supplies the profile, the settings file, the log list and the flags
        /// used throughout; it must be set before the window initializes.
        /// </summary>
        public MainWindow mainWindow;
        /// <summary>
        /// First and last day of the range to print; every page filters its entries against this
        /// range, so days outside it leave blank rows.
        /// </summary>
        public DateTime date1;
        public DateTime date2;
        /// <summary>
        /// When true, pagination goes by calendar month instead of by 31-entry blocks, and the
        /// averages are limited to the page's month.
        /// </summary>
        public bool f月別;
        public int ListType;    //0:A4,1:B5,2:A5.3:B6
        /// <summary>
        /// Pixel offsets passed through to page creation and to the direct-print routes.
        /// </summary>
        public int adjustX;
        public int adjustY;
        /// <summary>
        /// Print mode read from the settings in Window_Loaded; 3 selects the save route, and
        /// print() branches on it.
        /// </summary>
        int nPrintMethod;

        /// <summary>
        /// Defaults to range pagination on the A4 layout; the caller overrides the public fields
        /// afterwards.
        /// </summary>
        public Tab4_1()
        {
            f月別 = false;
            ListType = 0;
            InitializeComponent();
        }

        /// <summary>
        /// Fills one page layout with the entries from list index rp up to rp+cnt-1 that fall
        /// inside dlg.s1..dlg.s2. It sets the column and row sizes, header labels, the owner name
        /// and age, the 31-row border grid, one row per entry, the averages text, and the three
        /// graphs. type is not read here. If rp is already past the end of the log, the header
        /// captions and targets are set, but the table, averages and graphs are left empty.
        /// </summary>
        private void DataSet(ref print_kiroku dlg,int rp,int cnt,int type)
        {
            Grid grid1 = dlg.Grd1;
            Grid grid2 = dlg.Grd2;
            DateTime dd1,dd2;
            double[] col;
            // Fixed pixel widths for the ten table columns apply only when noon readings are off.
            // Columns 3 and 4 (noon time and noon pressure) get width 0 so they vanish. The last
            // column takes the remaining space as a star width.
            if(mainWindow.f朝昼晩 == false)
            {
                if(ListType == 0)
                    col = new double[]{74,44,89,0,0,44,89,50,45,1};
                else if(ListType == 1)
                    col = new double[]{65,35,80,0,0,35,80,42,40,1};
                else if(ListType == 2)
                    col = new double[] { 74, 44, 89, 0, 0, 44, 89, 52, 50, 1 };
                else
                    col = new double[] { 65, 35, 80, 0, 0, 35, 80, 42, 40, 1 };

                grid2.ColumnDefinitions[0].Width = new GridLength(col[0], GridUnitType.Pixel);
                grid2.ColumnDefinitions[1].Width = new GridLength(col[1], GridUnitType.Pixel);
                grid2.ColumnDefinitions[2].Width = new GridLength(col[2], GridUnitType.Pixel);
                grid2.ColumnDefinitions[3].Width = new GridLength(col[3], GridUnitType.Pixel);
                grid2.ColumnDefinitions[4].Width = new GridLength(col[4], GridUnitType.Pixel);
                grid2.ColumnDefinitions[5].Width = new GridLength(col[5], GridUnitType.Pixel);
                grid2.ColumnDefinitions[6].Width = new GridLength(col[6], GridUnitType.Pixel);
                grid2.ColumnDefinitions[7].Width = new GridLength(col[7], GridUnitType.Pixel);
                grid2.ColumnDefinitions[8].Width = new GridLength(col[8], GridUnitType.Pixel);
                grid2.ColumnDefinitions[9].Width = new GridLength(col[9], GridUnitType.Star);
            }
            // Row 33 of the table is collapsed unless individual averages are enabled, in which
            // case it shares the leftover height.
            if (mainWindow.f個別平均 == false)
            {
                grid2.RowDefinitions[33].Height = new GridLength(0);
            }
            else
            {
                grid2.RowDefinitions[33].Height = new GridLength(1, GridUnitType.Star);
            }

            // The measurement count decides which extra values appear in the averages. With no
            // extra input (sub 0), the extra column is captioned as weight and the count is forced
            // to 0, so no extra averages are shown.
            int n = mainWindow.profile.ReadInt("サブ", "計測回数", "0");
            int sub = mainWindow.profile.ReadInt("サブ", "サブ入力", "1");
            if (sub == 0)
            {
                n = 0;
                SetLabel2(grid1, "aux", "体重");
                SetText(grid1, "aux1", "体重");
            }
            else
            {
                SetLabel2(grid1, "aux", mainWindow.profile.ReadString("サブ", "名前", "その他"));
                SetText(grid1, "aux1", mainWindow.profile.ReadString("サブ", "名前", "その他"));
                // With two extra measurements, column 7 is widened to 82 pixels to fit both
                // values.
                if (n == 2)
                {
                    grid2.ColumnDefinitions[7].Width = new GridLength(82, GridUnitType.Pixel);
                }
            }

            targetHi = mainWindow.profile.ReadInt("目標値", "最高", "130");
            targetLow = mainWindow.profile.ReadInt("目標値", "最低", "80");
            color_type = mainWindow.profile.ReadInt("リスト", "色分け1", "1");
            if (color_type == 0)
            {
                targetHi = 0;
                targetLow = 0;
            }

            // Guard for an empty or exhausted log; everything below indexes logList[rp] directly.
            if (mainWindow.BloodPresserLog.logList.Count <= rp)
                return;

            // Writes the check-item day counts into the header before the table is built.
            checkName(grid1, rp, cnt, dlg.s1,dlg.s2);
            DailyClass data = mainWindow.BloodPresserLog.logList[rp];
            // dd1 stays on the first entry of the page and is used for the age and the month
            // caption; dd2 moves to the last in-range entry in the data loop below.
            dd1 = data.day;
            dd2 = data.day;

            SetText(grid1, "textBlock3", data.Date);

            // The owner name and its caption are shown only when a print name is configured;
            // otherwise both are hidden.
            string pname = mainWindow.profile.ReadString("印刷", "名前", "");
            object temp = grid1.FindName("label1");
            if (temp is Label)
            {
            	if (pname != "")
            	{
                	((Label)temp).Visibility = Visibility.Visible;
                	((Label)temp).Content = pname;
                	DateTime last;
                	// Age is shown as whole years plus one extra digit: the days since the last
                	// birthday, divided by 36.5 and truncated. For example, a birth date of June 1
                	// 1950 and a page starting September 1 2020 give old = 70. The birthday is not
                	// later than September 1 1950, so the else branch runs: 92 days / 36.5 gives
                	// 2, and the label reads "70.2歳". If the birthday has not yet come this year,
                	// old is reduced by one first.
                	if (DateTime.TryParse(mainWindow.profile.ReadString("印刷", "誕生日", ""), out last))
                	{
                		int year = 0;
                		int old = (dd1.Year - last.Year);
                    	if (last > dd1.AddYears(-old))
                    	{
                        	old -= 1;
                        	TimeSpan d = (dd1 - last.AddYears(old));
                        	year = (int)(d.TotalDays / 36.5);
                    	}
                    	else
                    	{
                        	year = (int)((dd1 - last.AddYears(old)).TotalDays / 36.5);
                    	}
                    	((Label)temp).Content = pname + "  (" + old.ToString() + "." + year.ToString() + "歳)";
                	}
            	}
                else
                {
                    ((Label)temp).Visibility = Visibility.Hidden;
                }
            }
            temp = grid1.FindName("textBlock4");
            if (temp is TextBlock)
            {
                if (pname != "")
                {
                    ((TextBlock)temp).Visibility = Visibility.Visible;
                }
                else
                {
                    ((TextBlock)temp).Visibility = Visibility.Hidden;
                }
            }

            // Draws the cell borders for all 31 table rows (grid rows 2 to 32) whatever the entry
            // count, so short pages still show an empty ruled table. Inner lines are 0.5 thick.
            // The outer left, right and bottom edges are 1 thick, which is why row 30 and columns
            // 0 and 9 are handled on their own.
            for (int i = 0; i < 31; i++)
            {
                Border b1 = new Border();
                b1.BorderBrush = Brushes.Black;
                if (i == 30)
                    b1.BorderThickness = new Thickness(1, 0, 0.5, 1);
                else
                    b1.BorderThickness = new Thickness(1, 0, 0.5, 0.5);
                grid2.Children.Add(b1);
                b1.SetValue(Grid.RowProperty, i + 2);

                for (int j = 1; j <= 8; j++)
                {
                    Border b2 = new Border();
                    b2.BorderBrush = Brushes.Black;
                    if (i == 30)
                        b2.BorderThickness = new Thickness(0, 0, 0.5, 1);
                    else
                        b2.BorderThickness = new Thickness(0, 0, 0.5, 0.5);
                    grid2.Children.Add(b2);
                    b2.SetValue(Grid.RowProperty, i + 2);
                    b2.SetValue(Grid.ColumnProperty, j);
                }
                Border b3 = new Border();
                b3.BorderBrush = Brushes.Black;
                if (i == 30)
                    b3.BorderThickness = new Thickness(0, 0, 1, 1);
                else
                    b3.BorderThickness = new Thickness(0, 0, 1, 0.5);
                grid2.Children.Add(b3);
                b3.SetValue(Grid.RowProperty, i + 2);
                b3.SetValue(Grid.ColumnProperty, 9);
            }
            //データ
            int f25time = mainWindow.profile.ReadInt("サブ", "f25時表示", "0");
            // Row i+2 is tied to the list offset, not to a count of shown entries, so an entry
            // skipped by the date filter leaves its row empty.
            for (int i = 0; i < cnt; i++)
            {
                if (mainWindow.BloodPresserLog.logList.Count > (rp + i))
                {
                    data = mainWindow.BloodPresserLog.logList[rp + i];
                    if (data.day < dlg.s1)
                        continue;
                    if (data.day > dlg.s2)
                        continue;
                    // The measurement count, targets, colour mode and the f25時表示 setting are
                    // written into the shared DailyClass object. The coloured pressure texts read
                    // from it next are then formatted with these values.
                    data.n体温検査回数 = n;
                    data.targetHi = targetHi;
                    data.targetLow = targetLow;
                    data.color_type = color_type;
                    data.f25h = f25time;
                    dd2 = data.day;
                    Label l1 = new Label();
                    l1.Content = data.DateWeek;
                    l1.Padding = new Thickness(2, 0, 2, 0);
                    l1.Foreground = data.WeekColor;
                    Viewbox b1 = new Viewbox();
                    b1.Child = l1;
                    grid2.Children.Add(b1);
                    b1.SetValue(Grid.RowProperty, i + 2);
                    // Columns 1 to 6 hold the time and pressure for morning, noon and night in
                    // pairs; column 7 holds the 体温 value.
                    SetLabel(grid2, i + 2, 1, data.朝時間);
                    SetLabelTB(grid2, i + 2, 2, data.朝血圧txb);
                    SetLabel(grid2, i + 2, 3, data.昼時間);
                    SetLabelTB(grid2, i + 2, 4, data.昼血圧txb);
                    SetLabel(grid2, i + 2, 5, data.夜時間1);
                    SetLabelTB(grid2, i + 2, 6, data.夜血圧txb);
                    SetLabel(grid2, i + 2, 7, data.体温);

                    Label l2 = new Label();
                    l2.Content = data.チェック;
                    l2.VerticalAlignment = VerticalAlignment.Stretch;
                    l2.HorizontalContentAlignment = HorizontalAlignment.Center;
                    l2.VerticalContentAlignment = VerticalAlignment.Center;
                    l2.FontFamily = new FontFamily("MS Gothic");
                    l2.FontSize = 12;
                    l2.Padding = new Thickness(2, 0, 2, 0);
                    Viewbox b2 = new Viewbox();
                    b2.StretchDirection = StretchDirection.DownOnly;
                    b2.Child = l2;
                    grid2.Children.Add(b2);
                    b2.SetValue(Grid.RowProperty, i + 2);
                    b2.SetValue(Grid.ColumnProperty, 8);
                    Label l3 = new Label();
                    l3.Content = data.コメント;
                    l3.HorizontalContentAlignment = HorizontalAlignment.Left;
                    l3.VerticalContentAlignment = VerticalAlignment.Center;
                    // Comment font size depends on the paper layout: the B-size layouts (1 and 3)
                    // are smaller. When noon readings are shown, all sizes shrink further to fit
                    // the narrower comment column.
                    if (mainWindow.f朝昼晩 == false)
                    {
                        if (ListType == 0)
                            l3.FontSize = 12;
                        if (ListType == 1)
                            l3.FontSize = 10;
                        if (ListType == 2)
                            l3.FontSize = 12;
                        if (ListType == 3)
                            l3.FontSize = 10;
                    }
                    else
                    {
                        if (ListType == 0)
                            l3.FontSize = 11;
                        if (ListType == 1)
                            l3.FontSize = 9;
                        if (ListType == 2)
                            l3.FontSize = 10;
                        if (ListType == 3)
                            l3.FontSize = 9;
                    }
                    l3.Padding = new Thickness(2, 0, 0, 0);
                    grid2.Children.Add(l3);
                    l3.SetValue(Grid.RowProperty, i + 2);
                    l3.SetValue(Grid.ColumnProperty, 9);
                }
            }
            Tab1_2 tab2 = dlg.tab1_2p;
            tab2.mainWindow = mainWindow;
            // In range mode the averages use the page's own index span. In month mode they scan 31
            // entries from rp but keep only those in the month of the page's first entry.
            if (f月別 == false)
            {
                tab2.SetText(rp, cnt, dlg.s1, dlg.s2);
                TextBlock temp10 = SetAGV(rp, cnt, dlg.s1, dlg.s2, 0, 0,mainWindow);
                SetLabel3(grid1, "agv", temp10);
            }
            else
            {
                data = mainWindow.BloodPresserLog.logList[rp];
                int mm = data.day.Month;
                tab2.SetText(rp, 31, dlg.s1, dlg.s2, mm, mm);
                TextBlock temp10 = SetAGV(rp, 31, dlg.s1, dlg.s2, mm, mm, mainWindow);
                SetLabel3(grid1, "agv", temp10);
            }

            string temp1;
            // The title caption replaces the date written earlier into textBlock3. It shows one
            // month if the first and last entries share a month and year; otherwise it shows a
            // "from～to" month span.
            if(dd1.Year == dd2.Year && dd1.Month == dd2.Month)
            {
                temp1 = dd1.ToString("yyyy年MM月");
            }
            else
            {
                temp1 = dd1.ToString("yyyy年MM月～") + dd2.ToString("yyyy年MM月");
            }
            SetText(grid1, "textBlock3", temp1);
            //グラフ
            Tab2_1 gp = dlg.tab2_1p;
            gp.mainWindow = mainWindow;
            Tab2_2 gp1 = dlg.tab2_2p;
            gp1.mainWindow = mainWindow;
            Tab2_2 gp2 = dlg.tab2_3p;
            gp2.mainWindow = mainWindow;
            Grid grid3 = dlg.Grd3;
            // Graph type sets the heights of the three graph rows. 0 shows the pulse graph only, 1
            // shows the sub-value graph only, and any other value shows both at a smaller size. A
            // height of 0 pixels removes a row.
            int gg = mainWindow.profile.ReadInt("サブ", "グラフ種類", "1");
            if (gg == 0)
            {
                grid3.RowDefinitions[0].Height = new GridLength(25, GridUnitType.Star);
                grid3.RowDefinitions[1].Height = new GridLength(10, GridUnitType.Star);
                grid3.RowDefinitions[2].Height = new GridLength(0, GridUnitType.Pixel);
                gp1.Visibility = Visibility.Visible;
                gp2.Visibility = Visibility.Hidden;
            }
            else if(gg == 1)
            {
                grid3.RowDefinitions[0].Height = new GridLength(25, GridUnitType.Star);
                grid3.RowDefinitions[1].Height = new GridLength(0, GridUnitType.Pixel);
                grid3.RowDefinitions[2].Height = new GridLength(10, GridUnitType.Star);
                gp1.Visibility = Visibility.Hidden;
                gp2.Visibility = Visibility.Visible;
            }
            else
            {
                grid3.RowDefinitions[0].Height = new GridLength(20, GridUnitType.Star);
                grid3.RowDefinitions[1].Height = new GridLength(8, GridUnitType.Star);
                grid3.RowDefinitions[2].Height = new GridLength(8, GridUnitType.Star);
                gp1.Visibility = Visibility.Visible;
                gp2.Visibility = Visibility.Visible;
            }
            // The pressure graph always spans 31 days from rp and reads its scale and display
            // options from the graph settings; Display() then draws with these values.
            gp.n血圧縦幅 = mainWindow.profile.ReadInt("グラフ", "血圧縦幅", "16");
            gp.n下端 = mainWindow.profile.ReadInt("グラフ", "血圧下端", "15");
            gp.n日数 = 31;
            gp.startRp = rp;
            gp.s1 = dlg.s1;
            gp.s2 = dlg.s2;
            gp.mode = mainWindow.profile.ReadInt("グラフ", "朝夜", "0");
            gp.mode2 = mainWindow.profile.ReadInt("グラフ", "移動平均", "0");
            gp.mode3 = mainWindow.profile.ReadInt("グラフ", "脈圧", "0");
            gp.Display();
            
            // The second graph is set up with nSubG 0 and no BMI, and its scale comes from the
            // pulse scale settings.
            gp1.mode = mainWindow.profile.ReadInt("グラフ", "朝夜", "0");
            gp1.mode2 = mainWindow.profile.ReadInt("グラフ", "移動平均", "0");
            gp1.nSubG = 0;
            gp1.BMI表示 = false;
            gp1.n体重縦幅= mainWindow.profile.ReadInt("グラフ", "脈拍縦幅", "9");
            gp1.n体重下端 = mainWindow.profile.ReadInt("グラフ", "脈拍下端", "6");
            gp1.BMI表示 = false;
            gp1.n日数 = 31;
            gp1.startRp = rp;
            gp1.s1 = dlg.s1;
            gp1.s2 = dlg.s2;
            gp1.Display();
            // With no extra input, the third graph plots weight with an optional BMI line, which
            // needs the stored height. Otherwise it plots the extra values with their own scale
            // settings.
            sub = mainWindow.profile.ReadInt("サブ", "サブ入力", "0");
            if (sub == 0)
            {
                gp2.nSubG = 1;
                gp2.n体重縦幅 = mainWindow.profile.ReadInt("グラフ", "体重縦幅", "9");
                gp2.n体重下端 = mainWindow.profile.ReadInt("グラフ", "体重下端", "120");
                if(mainWindow.profile.ReadBool("サブ","BMI表示",true))
                {
                    gp2.d身長 = mainWindow.profile.ReadDouble1("サブ", "身長", "170.0");
                    gp2.BMI表示 = mainWindow.profile.ReadBool("グラフ", "BMI表示", true);
                }
                else
                {
                    gp2.BMI表示 = false;
                }
            }
            else
            {
                gp2.nSubG = 2;
                gp2.BMI表示 = false;
                gp2.n体重縦幅 = mainWindow.profile.ReadInt("グラフ", "その他縦幅", "9");
                gp2.n体重下端 = mainWindow.profile.ReadInt("グラフ", "その他下端", "6");
            }
            gp2.n日数 = 31;
            gp2.startRp = rp;
            gp2.s1 = dlg.s1;
            gp2.s2 = dlg.s2;
            gp2.Display();
        }

        /// <summary>
        /// Places a text value into a table cell. It is wrapped in a Viewbox set to DownOnly, so
        /// long text is shrunk to fit the cell but short text is never enlarged past size 12.
        /// </summary>
        private void SetLabel(Grid grid2, int row, int col, string tx)
        {
            Label l = new Label();
            l.Content = tx;
            l.VerticalAlignment = VerticalAlignment.Stretch;
            l.HorizontalContentAlignment = HorizontalAlignment.Center;
            l.VerticalContentAlignment = VerticalAlignment.Center;
            l.FontSize = 12;
            l.FontFamily = new FontFamily("FixedSys");
            l.Padding = new Thickness(2, 0, 2, 0);
            Viewbox b = new Viewbox();
            b.StretchDirection = StretchDirection.DownOnly;
            b.Child = l;
            grid2.Children.Add(b);
            b.SetValue(Grid.RowProperty, row);
            b.SetValue(Grid.ColumnProperty, col);
        }

        /// <summary>
        /// Same as SetLabel but takes an already built TextBlock, so coloured inline runs from the
        /// data object are kept.
        /// </summary>
        private void SetLabelTB(Grid grid2, int row, int col, TextBlock tx)
        {
            Label l = new Label();
            l.Content = tx;
            l.VerticalAlignment = VerticalAlignment.Stretch;
            l.HorizontalContentAlignment = HorizontalAlignment.Center;
            l.VerticalContentAlignment = VerticalAlignment.Center;
            l.FontSize = 12;
            l.FontFamily = new FontFamily("FixedSys");
            l.Padding = new Thickness(2, 0, 2, 0);
            Viewbox b = new Viewbox();
            b.StretchDirection = StretchDirection.DownOnly;
            b.Child = l;
            grid2.Children.Add(b);
            b.SetValue(Grid.RowProperty, row);
            b.SetValue(Grid.ColumnProperty, col);
        }

        /// <summary>
        /// Looks up a named element in the page layout and sets its text, centred and in the fixed
        /// font. If the name is not found or is not a Label, nothing happens.
        /// </summary>
        private void SetLabel2(Grid grid1, string name, string data)
        {
            object obj = grid1.FindName(name);
            if (obj is Label)
            {
                Label l = (Label)obj;
                l.HorizontalContentAlignment = HorizontalAlignment.Center;
                l.VerticalContentAlignment = VerticalAlignment.Center;
                l.FontFamily = new FontFamily("FixedSys");
                l.Content = data;
            }
        }

        /// <summary>
        /// Puts a built TextBlock, such as the averages line, into a named Label. If the name is
        /// missing or the element is not a Label, nothing happens.
        /// </summary>
        private void SetLabel3(Grid grid1, string name, TextBlock data)
        {
            object obj = grid1.FindName(name);
            if (obj is Label)
            {
                Label l = (Label)obj;
                l.Content = data;
            }
        }

        /// <summary>
        /// Sets the text of a named TextBlock; any other element type under that name is ignored.
        /// </summary>
        private void SetText(Grid grid1, string name, string data)
        {
            object obj = grid1.FindName(name);
            if (obj is TextBlock)
            {
                TextBlock t = (TextBlock)obj;
                t.Text = data;
            }
        }

        /// <summary>
        /// Builds the averages line for the entries from rp to rp+cnt-1 that lie in s1..s2 and,
        /// when m1 is nonzero, whose month equals m1 or m2. It averages morning, noon (only when
        /// noon readings are on) and night separately, each shown only if it had at least one
        /// reading. After those come the averages of the extra values, when enabled. It is static,
        /// so the settings and the log are read through the passed mainWindow.
        /// </summary>
        public static TextBlock SetAGV(int rp,
            int cnt, DateTime s1, DateTime s2, int m1, int m2,
            MainWindow mainWindow)
        {
            TextBlock temp = new TextBlock();
            int t1hi;
            int t1low;
            int color_type;
            t1hi = mainWindow.profile.ReadInt("目標値", "最高", "130");
            t1low = mainWindow.profile.ReadInt("目標値", "最低", "80");
            color_type = mainWindow.profile.ReadInt("リスト", "色分け1", "1");
            if (color_type == 0)
            {
                t1hi = 0;
                t1low = 0;
            }
            // n4 to n6 are scratch outputs reused by every Get…Data call. The other counters hold
            // the sums and reading counts for each period and for the extra values.
            int n1 = 0;
            int n2 = 0;
            int n3 = 0;
            int n4 = 0;
            int n5 = 0;
            int n6 = 0;
            int n7 = 0;
            int n8 = 0;
            int n9 = 0;
            int n10 = 0;
            int n11 = 0;
            int n12 = 0;
            double times_w = 0;
            double times_a1 = 0;
            double times_a2 = 0;
            int sub1 = 0;
            int times1 = 0;
            int times2 = 0;
            int times3 = 0;
            int times_a11 = 0;
            int times_a22 = 0;
            string tx1="";
            DailyClass data;
            int kaisu = mainWindow.profile.ReadInt("サブ", "計測回数", "0");
            int sub2 = mainWindow.profile.ReadInt("サブ", "サブ入力", "1");
            if (sub2 == 0)
                kaisu = 0;
            for (int i = 0; i < cnt; i++)
            {
                if (mainWindow.BloodPresserLog.logList.Count > (rp + i))
                {
                    data = mainWindow.BloodPresserLog.logList[rp + i];
                    if (data.day < s1)
                        continue;
                    if (data.day > s2)
                        continue;
                    if(m1 != 0)
                    {
                        if (data.day.Month != m1 && data.day.Month != m2)
                            continue;
                    }
                    if(data.Get朝Data(out n4,out n5,out n6))
                    {
                        sub1 += n4;
                        times1 += n5;
                        times2 += n6;
                        n7++;
                    }
                    if(mainWindow.f朝昼晩)
                    {
                        if(data.Get昼Data(out n4,out n5,out n6))
                        {
                            n8 += n4;
                            n9 += n5;
                            n10 += n6;
                            n11++;
                        }
                    }
                    if (data.Get夜Data(out n4, out n5, out n6))
                    {
                        n2 += n4;
                        n3 += n5;
                        times3 += n6;
                        n1++;
                    }
                    if (kaisu > 0)
                    {
                        if (data.weigth > 0)
                        {
                            times_w += data.weigth;
                            n12++;
                        }
                        double d;
                        if (kaisu == 2)
                        {
                            // A value that fails to parse leaves d at 0 and is skipped like any
                            // value of 0 or below, so blank entries do not pull the average down.
                            double.TryParse(data.aux1, out d);
                            if (d > 0)
                            {
                                times_a1 += d;
                                times_a11++;
                            }
                        }
                        double.TryParse(data.aux2, out d);
                        if (d > 0)
                        {
                            times_a2 += d;
                            times_a22++;
                        }
                    }
                }
            }
            if (n7 != 0)
            {
                temp.Inlines.Add("朝 : ");
                SetBp(sub1, times1, times2, n7, ref temp, t1hi, t1low, color_type);
                temp.Inlines.Add("   ");

            }
            if (n11 != 0)
            {
                temp.Inlines.Add("昼 : ");
                SetBp(n8, n9, n10, n11, ref temp, t1hi, t1low, color_type);
                temp.Inlines.Add("   ");
            }
            if(n1 != 0)
            {
                temp.Inlines.Add("夜 : ");
                SetBp(n2, n3, times3, n1, ref temp, t1hi, t1low, color_type);
                temp.Inlines.Add("   ");
            }
            // The extra-value averages are joined with "/", in the form weight/aux1/aux2, where
            // aux1 appears only for two measurements. A slot with no readings is padded with
            // spaces so the slashes stay in place. For example, weights 70 and 71 give "70.5/".
            // The whole part is added only if at least one slot had data.
            if (kaisu > 0)
            {
                string temp1;
                int temp2 = 0;
                if(n12>0)
                {
                    temp1 = string.Format("{0:##0.0}/", times_w / n12);
                    temp2 = 1;
                }
                else
                    temp1 = "    /";
                if(kaisu == 2)
                {
                    if (times_a11 > 0)
                    {
                        temp1 = temp1 + string.Format("{0:##0.0}/", times_a1 / times_a11);
                        temp2 = 1;
                    }
                    else
                        temp1 = temp1 + "    /";
                }
                if(times_a22 > 0)
                {
                    temp1 = temp1 + string.Format("{0:##0.0}", times_a2 / times_a22);
                    temp2 = 1;
                }
                else
                    temp1 = temp1 + "    ";
                if(temp2 != 0)
                {
                    string temp3 = mainWindow.profile.ReadString("サブ", "名前", "その他");
                    tx1 = tx1 + temp3 + " " + temp1;
                    temp.Inlines.Add(tx1);
                }
            }
            return (temp);
        }

        /// <summary>
        /// Averages are found by integer division, so they are truncated. For example, sums
        /// 400/250/210 over 3 days give 133/83/70. The results go to Tab1.SetRengColor, which
        /// appends them to tb with colouring based on the targets. Callers only pass a nonzero cnt.
        /// </summary>
        private static void SetBp(int t1, int t2, int t3, int cnt, 
            ref TextBlock tb, int targetHi,int targetLow, int color_type)
        {
            int i, j, k;
            i = t1 / cnt;
            j = t2 / cnt;
            k = t3 / cnt;
            Tab1.SetRengColor(i, j, k, targetHi, targetLow,
                ref tb);
        }

        /// <summary>
        /// Counts the in-range days on the page and, for each of the six check positions, the days
        /// whose チェック string has a character other than '-' there. Strings shorter than 6 add to
        /// the day count only. Each item caption comes from the settings; an empty caption leaves
        /// only its number on the label.
        /// </summary>
        private void checkName(Grid grid1, int rp,int cnt, DateTime s1, DateTime s2)
        {
            int[] temp1 = new int[] { 0, 0, 0, 0, 0, 0 };
            int cnt1 = 0;
            string tx1="";
            for (int i = 0; i < cnt; i++)
            {
                if (mainWindow.BloodPresserLog.logList.Count > (rp + i))
                {
                    DailyClass data = mainWindow.BloodPresserLog.logList[rp + i];
                    if (data.day < s1)
                        continue;
                    if (data.day > s2)
                        continue;
                    cnt1++;
                    string temp = (mainWindow.BloodPresserLog.logList[rp + i]).チェック;
                    if (temp.Length >= 6)
                    {
                        if (temp[0] != '-')
                            temp1[0]++;
                        if (temp[1] != '-')
                            temp1[1]++;
                        if (temp[2] != '-')
                            temp1[2]++;
                        if (temp[3] != '-')
                            temp1[3]++;
                        if (temp[4] != '-')
                            temp1[4]++;
                        if (temp[5] != '-')
                            temp1[5]++;
                    }
                }
            }
            SetLabel2(grid1, "label910", "チェック " + cnt1.ToString() + "日:");
            tx1 = mainWindow.profile.ReadString("チェック項目", "N1", "薬(朝)");
            if (tx1 != "")
                tx1 = tx1 + " " + temp1[0].ToString() + "日  ";
            else
                tx1 = "  ";
            SetLabel2(grid1, "label911", "1." + tx1);
            tx1 = mainWindow.profile.ReadString("チェック項目", "N2", "薬(昼)");
            if (tx1 != "")
                tx1 = tx1 + " " + temp1[1].ToString() + "日  ";
            else
                tx1 = "  ";
            SetLabel2(grid1, "label912", "2." + tx1);
            tx1 = mainWindow.profile.ReadString("チェック項目", "N3", "薬(晩)");
            if (tx1 != "")
                tx1 = tx1 + " " + temp1[2].ToString() + "日  ";
            else
                tx1 = "  ";
            SetLabel2(grid1, "label913", "3." + tx1);
            tx1 = mainWindow.profile.ReadString("チェック項目", "N4", "飲酒");
            if (tx1 != "")
                tx1 = tx1 + " " + temp1[3].ToString() + "日  ";
            else
                tx1 = "  ";
            SetLabel2(grid1, "label914", "4." + tx1);
            tx1 = mainWindow.profile.ReadString("チェック項目", "N5", "運動");
            if (tx1 != "")
                tx1 = tx1 + " " + temp1[4].ToString() + "日  ";
            else
                tx1 = "  ";
            SetLabel2(grid1, "label915", "5." + tx1);
            tx1 = mainWindow.profile.ReadString("チェック項目", "N6", "");
            if (tx1 != "")
                tx1 = tx1 + " " + temp1[5].ToString() + "日  ";
            else
                tx1 = "  ";
            SetLabel2(grid1, "label916", "6." + tx1);
        }

        private void Window_SourceInitialized(object sender, EventArgs e)
        {
            // Runs before the window is shown. It clears the minimize bit from the window style,
            // then restores the placement, zoom and pages-across values that Window_Closing saved.
            var helper = new System.Windows.Interop.WindowInteropHelper(this);
            //ウインドウのハンドルを取得
            IntPtr hWnd = helper.Handle;
            uint style;

            //ウインドウスタイルを取得
            style = (uint)Win32Class.GetWindowLong(hWnd, -16);

            //ウインドウスタイルから、最小化を取る
            style = style & ~0x00020000u;

            Win32Class.SetWindowLong(hWnd, -16, style);
            string sect = mainWindow.profile.ReadString("印刷", "ウィンドウ位置1", "");
            Win32Class.SetWindowPlacement1(this, sect);
            docViewer.Zoom = mainWindow.profile.ReadDouble1("印刷", "Zoom1", "100.0");
            docViewer.MaxPagesAcross = mainWindow.profile.ReadInt("印刷", "ページ1", "1");
        }
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Print mode 3 is the save route, so the button caption changes to say saving starts.
            nPrintMethod = mainWindow.SettingFile.ReadInt("設定", "印刷モード", "0");
            if (nPrintMethod == 3)
            {
                button1.Content = "保存開始";
            }
            int i = 0;
            int pr,m;
            DateTime dt = mainWindow.today;
            if (ListType == 0)
                Title = "計測データ A4";
            else if (ListType == 1)
                Title = "計測データ B5";
            else if (ListType == 2)
                Title = "計測データ A5版(A4用紙)";
            else
                Title = "計測データ B6版(B5用紙)";
            // Range mode: i is the inclusive day count, and m is the number of 31-entry pages. For
            // example, 61 days gives 61/31+1 = 2 pages, and 62 days gives 3 minus 1 = 2, because
            // an exact multiple of 31 needs no partial page.
            if (f月別 == false)
            {
                i = (date2 - date1).Days + 1;
                m = i / 31 + 1;
                if (i % 31 == 0)
                    m -= 1;
                pr = mainWindow.BloodPresserLog.GetListPr(date1);
            }
            else
            {
                // Month mode: the month difference plus one gives the page count. For example,
                // January to March gives 2+1 = 3 pages, and the walk starts on the first day of
                // date1's month.
                int mm = date2.Year * 12 + date2.Month -1 -((date1.Year * 12 + date1.Month - 1));
                dt = new DateTime(date1.Year, date1.Month, 1);
                pr = mainWindow.BloodPresserLog.GetListPr(dt);
                m = mm + 1;
            }
            //m ページ数
            try
            {
                FixedDocument doc = new FixedDocument();
                for (int j = 0; j < m; j++)
                {
                    Canvas canvas;
                    // A new layout window is made per page; A5 and B6 use their own layouts,
                    // although the titles say they print on A4 and B5 paper.
                    print_kiroku window22=null;
                    if(ListType == 0)
                        window22 = new Tab4_1_1();
                    else if(ListType == 1)
                        window22 = new Tab4_1_4();
                    else if(ListType == 2)
                        window22 = new Tab4_1_2();
                    else
                        window22 = new Tab4_1_3();
                    window22.mainWindow = mainWindow;
                    window22.s1 = date1;
                    window22.s2 = date2;
                    window22.Grd1.Children.Clear();
                    int cntTemp;
                    // Each range page takes up to 31 entries. Then the remaining day count drops
                    // by 31 and the start index moves 31 entries forward for the next page.
                    if (f月別 == false)
                    {
                        cntTemp = i;
                        if (i > 31)
                        {
                            cntTemp = 31;
                        }
                        DataSet(ref window22, pr, cntTemp, 0);
                        i -= 31;
                        pr += 31;
                    }
                    else
                    {
                        // Each month page finds its own start index and covers the number of days
                        // in that month.
                        pr = mainWindow.BloodPresserLog.GetListPr(dt);
                        cntTemp = DateTime.DaysInMonth(dt.Year, dt.Month);
                        DataSet(ref window22, pr, cntTemp, 0);
                        dt = dt.AddMonths(1);

                    }
                    canvas = window22.Cvs1;
                    // The canvas takes the layout window's size, which becomes the page size. The
                    // layout window is closed once its page has been made.
                    canvas.Height = ((Window)(object)window22).Height;
                    canvas.Width = ((Window)(object)window22).Width;
                    doc.DocumentPaginator.PageSize = new Size(canvas.Width, canvas.Height);
                    PageContent pageContent1 = PrintClass.CreatePage(nPrintMethod, canvas,adjustX,adjustY);
                    doc.Pages.Add(pageContent1);
                    doc.Name = "計測データ";
                    ((Window)(object)window22).Close();
                }
                docViewer.Document = doc;
                docViewer.FitToWidth();
            }
            catch (Exception ex)
            {
                // Any error while building pages is shown in a message box, cut to 1024
                // characters; the viewer then keeps whatever document it had before.
                string temp1 = ex.ToString();
                if (temp1.Length > 1024)
                {
                    temp1 = temp1.Substring(0, 1024);
                }
                MessageBox.Show(temp1, "計測印刷", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        #region ボタン
        private void CommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // Leaving Handled false lets the routed command keep travelling after printing starts.
            e.Handled = false;
            print();
        }

        private void print()
        {
            Cursor = Cursors.Wait;
            Console.Beep(400, 100);

            // The paper code is 0 for A4 paper (A4 and A5 layouts) and 1 for B5 paper (B5 and B6
            // layouts). The 25-hour display flag is always 0 here.
            int listType = 0;	//1:B5用紙
            int f25time = 0;	//1:f25時表示
            if (ListType == 0)
                listType = 0;
            if (ListType == 1)
                listType = 1;
            if (ListType == 2)
                listType = 0;
            if (ListType == 3)
                listType = 1;
            PrintClass prn = new PrintClass();
            // Modes 0 and 2 reset the cursor first, so their dialog is not shown with the wait
            // cursor. Mode 0 passes the owner's printer name by reference, so PrintExec can update
            // it. Mode 1 prints directly with the offsets. Any other mode saves without a dialog,
            // under a name that includes the layout size.
            if (nPrintMethod == 0)
            {
                this.Cursor = null;
                prn.PrintExec(docViewer, ref mainWindow.PrinterName, listType, f25time); //ダイアログする
            }
            else if (nPrintMethod == 1)
            {
                prn.PrintExec1(docViewer, listType, f25time, new Point(adjustX, adjustY));    //直接印刷
            }
            else if (nPrintMethod == 2)
            {
                this.Cursor = null;
                prn.PrintExec(docViewer, listType, f25time, new Point(adjustX, adjustY));
            }
            else
            {
                string sn = "";
                if (ListType == 0)
                    sn = "A4";
                if (ListType == 1)
                    sn = "B5";
                if (ListType == 2)
                    sn = "A5";
                if (ListType == 3)
                    sn = "B6";
                prn.PrintExec(docViewer, "血圧計測" + sn, listType, f25time); //ダイアログしない
            }
            // The window closes after every route, whether the print succeeded or not.
            this.Cursor = null;
            Close();
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Saves the placement, zoom and pages-across values under the print section, so the
            // next preview opens the same way.
            string section = Win32Class.SaveWindowPlacement1(this);
            mainWindow.profile.WriteString("印刷", "ウィンドウ位置1", section);
            mainWindow.profile.WriteDouble1("印刷", "Zoom1", docViewer.Zoom);
            mainWindow.profile.WriteInt("印刷", "ページ1", docViewer.MaxPagesAcross);
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            print();
        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            Close();
        }
        #endregion
    }
}
