/*
 * Lays out one printable page of exam results. Item names run down the first column of grid2, one
 * column follows for each exam date, and each cell takes a value with an optional colored
 * background. DataSet is the only entry point, and it reads every value through mainWindow.tab6,
 * so mainWindow must be set first. The pg argument picks a block of 20 items, while DateRp,
 * Counter and Sort pick the dates and their order. The year and month-day headers are written into
 * labels already named in grid1, and the same date window is then passed on to tab4_8_m.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Heart2
{
    /// <summary>
    /// Tab4_8_5 a4v.xaml の相互作用ロジック
    /// </summary>
    public partial class Tab4_8_5 : Window, print_kensa
    {
        /// <summary>
        /// Must be assigned before DataSet is called, because DataSet reads its data only through
        /// this window's tab6.
        /// </summary>
        public MainWindow mainWindow { get; set; }

        /// <summary>
        /// Gives outside code read-only access to the canvas and the two grids named in the XAML.
        /// </summary>
        public Canvas Cvs1 { get { return canvas1; } }
        public Grid Grd1 { get { return grid1; } }
        public Grid Grd2 { get { return grid2; } }

        public Tab4_8_5()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {

        }

        public void DataSet(int pg,int DateRp,int Counter,bool Sort)
        {
            var be = mainWindow.tab6.be;
            int ngrto = mainWindow.tab6.be.ExamItems.Length;

            // Gives the page count at 20 items per page. With 45 items, 45/20=2 plus 1 makes 3
            // pages; with 40 items it first makes 3, and the remainder check brings it back to 2.
            // With 0 items the text reads "1/0".
            int maxpage = (mainWindow.tab6.be.ExamItems.Length / 20)+1;
            if ((mainWindow.tab6.be.ExamItems.Length % 20)== 0) maxpage--;
            page1.Text = string.Format("{0}/{1}", pg + 1, maxpage);

            // 最大数を超えていないかのチェック．超えていたら最大数までにする．
            if (DateRp + Counter > be.ExamData.Count) Counter = (be.ExamData.Count - DateRp);

            //検査項目名の並びの枠線
            for (int i = 0; i < 20; i++)
            {
                // Each of the 20 rows gets a border in column 0, in columns 1 to 19, and in column
                // 20, even when the page has fewer items. Only the last row gets a bottom edge of
                // 1, which closes the table, and rows start at 1 so row 0 gets no border here.
                Border bd = new Border();
                bd.BorderBrush = Brushes.Black;
                if (i == (20 - 1)) bd.BorderThickness = new Thickness(1, 0, 0.5, 1);
                else bd.BorderThickness = new Thickness(1, 0, 0.5, 0.5);
                grid2.Children.Add(bd);
                bd.SetValue(Grid.RowProperty, i+1);

                for (int j = 1; j <= (20 - 1); j++)
                {
                    Border bd1 = new Border();
                    bd1.BorderBrush = Brushes.Black;
                    if (i == (20 - 1)) bd1.BorderThickness = new Thickness(0, 0, 0.5, 1);
                    else bd1.BorderThickness = new Thickness(0, 0, 0.5, 0.5);
                    grid2.Children.Add(bd1);
                    bd1.SetValue(Grid.RowProperty, i+1);
                    bd1.SetValue(Grid.ColumnProperty, j);
                }

                Border bd2 = new Border();
                bd2.BorderBrush = Brushes.Black;
                if (i == (20 - 1)) bd2.BorderThickness = new Thickness(0, 0, 1, 1);
                else bd2.BorderThickness = new Thickness(0, 0, 1, 0.5);
                grid2.Children.Add(bd2);
                bd2.SetValue(Grid.RowProperty, i+1);
                bd2.SetValue(Grid.ColumnProperty,20);   // 最終列に表示
            }

            //検査日の表示
            for (int i = 0; i < Counter; i++)
            {
                // Maps the column index to a position in ExamData. With DateRp=10 and Counter=5,
                // the columns show entries 10 to 14 in order; when Sort is true, column 0 shows 14
                // and column 4 shows 10.
                int hizuke = i + DateRp;
                if (Sort == true) hizuke = Counter - 1 - i + DateRp;
                if (be.ExamData.Count <= hizuke) break;

                // Labels are found by names such as Lyy01 and Ldd01, and if a name is not found
                // nothing is written. The date is split into its first four characters and
                // everything from index 5 on, so it must be at least five characters long or
                // Substring throws.
                string st_yy = string.Format("Lyy{0:00}", i + 1);
                this.SetLabel2(grid1, st_yy, be.ExamData[hizuke].date.Substring(0, 4));
                string st_dd = string.Format("Ldd{0:00}", i + 1);
                this.SetLabel2(grid1, st_dd, be.ExamData[hizuke].date.Substring(5));
            }

            //検査項目名と検査日のデータ
            for (int j = 0; j < 20; j++)
            {
                // The item index for this row, for example pg=1 and j=3 gives 23. The loop stops
                // at the end of ExamItems, so the last page may fill fewer than 20 rows.
                int g = pg * 20 + j;
                if (g >= ngrto) break;
                // An empty range string shows the item name alone at size 12. Otherwise the name
                // and the range are stacked at sizes 10 and 8, with the range right-aligned.
                if (be.ExamReng[g] == "")
                {
                    // 項目名のみ表示
                    Label lb = new Label();            
                    lb.Content = be.ExamItems[g];
                    lb.Padding = new Thickness(2, 0, 1, 0);       
                    lb.Margin = new Thickness(2, 1, 1, 1);          
                    lb.FontSize = 12;
                    lb.VerticalContentAlignment = VerticalAlignment.Center;       
                    lb.Background = Brushes.Lavender;
                    grid2.Children.Add(lb);
                    lb.SetValue(Grid.RowProperty, j+1);
                }
                else
                {
                    // 項目名と基準値を表示
                    StackPanel st = new StackPanel();
                    st.Margin = new Thickness(2, 1, 1, 1);
                    st.Orientation = Orientation.Vertical;
                    st.Background = Brushes.Lavender;
                    Label lb0 = new Label();
                    lb0.Content = be.ExamItems[g];
                    lb0.Padding = new Thickness(2, 0, 1, 0);
                    lb0.Margin = new Thickness(2, 1, 1, 1);
                    lb0.FontSize = 10;
                    lb0.VerticalContentAlignment = VerticalAlignment.Center;
                    st.Children.Add(lb0);

                    Label lb1 = new Label();
                    lb1.Content = be.ExamReng[g];
                    lb1.Padding = new Thickness(2, 0, 1, 0);
                    lb1.Margin = new Thickness(2, 1, 1, 1);
                    lb1.FontSize = 8;
                    lb1.VerticalContentAlignment = VerticalAlignment.Center;
                    lb1.HorizontalContentAlignment = HorizontalAlignment.Right;
                    st.Children.Add(lb1);

                    st.SetValue(Grid.RowProperty, j + 1);
                    grid2.Children.Add(st);                 
                }

                for (int i = 0; i < Counter; i++)
                {
                    int hizuke = i + DateRp;
                    if (Sort == true) hizuke = Counter - 1 - i + DateRp;
                    if (be.ExamData.Count <= hizuke) break;

                    // An empty value leaves the cell with only its border. The data, color and sub
                    // arrays of each entry are indexed by g, so they must be at least as long as
                    // ExamItems.
                    if (be.ExamData[hizuke].data[g] != "")
                    {
                        Rectangle rt = new Rectangle();
                        rt.Margin = new Thickness(2, 2, 2, 2);
                        rt.RadiusX = 3;             // 角を丸める係数
                        rt.RadiusY = 3;
                        grid2.Children.Add(rt);
                        rt.SetValue(Grid.RowProperty, j + 1); 
                        rt.SetValue(Grid.ColumnProperty, i + 1);

                        // 背景色
                        if (be.ExamData[hizuke].color[g] == 1 )  rt.Fill = Brushes.Gold;
                        // Any color value other than 1 or 2 leaves the rectangle with no Fill, so
                        // only the text shows.
                        if (be.ExamData[hizuke].color[g] == 2) rt.Fill = Brushes.Pink;

                        // With no sub value, the cell holds one label of size 12. Otherwise the
                        // main value sits above the sub value, with a fixed height of 14 and a top
                        // margin of -1 on the lower label to keep both inside the cell.
                        if(be.ExamData[hizuke].sub[g]=="")
                        {
                            SetLabel(this.grid2, j+1, i+1, be.ExamData[hizuke].data[g]);
                        }
                        else
                        {
                            /* ２つのデータの表示 */
                            StackPanel st = new StackPanel();
                            st.Margin = new Thickness(2, 1, 1, 1);
                            st.Orientation = Orientation.Vertical;

                            Label lb0 = new Label();
                            lb0.Content = be.ExamData[hizuke].data[g];
                            lb0.Padding = new Thickness(0, 0, 1, 0);
                            lb0.Margin = new Thickness(2, 1, 1, 1);
                            lb0.FontSize = 12;
                            lb0.Height = 14;
                            lb0.VerticalContentAlignment = VerticalAlignment.Top;
                            lb0.HorizontalContentAlignment = HorizontalAlignment.Right;
                            st.Children.Add(lb0);

                            Label lb1 = new Label();
                            lb1.Content = be.ExamData[hizuke].sub[g];
                            lb1.Padding = new Thickness(0, 0, 1, 0);
                            lb1.Margin = new Thickness(2, -1, 1, 1);
                            lb1.FontSize = 8;
                            lb1.VerticalContentAlignment = VerticalAlignment.Center;
                            lb1.HorizontalContentAlignment = HorizontalAlignment.Right;
                            st.Children.Add(lb1);

                            st.SetValue(Grid.RowProperty, j + 1);
                            st.SetValue(Grid.ColumnProperty, i + 1);
                            grid2.Children.Add(st);
                        }
                    }
                }

            }
            // Gets the same DateRp and Sort, and Counter after it has been cut back to the end of
            // ExamData.
            this.tab4_8_m.SetData(be, DateRp, Counter, Sort);
        }

        /// <summary>
        /// Each call only adds a new label to the grid. Nothing in this class removes children, so
        /// calling DataSet again on the same window draws on top of what is already there.
        /// </summary>
        private void SetLabel(Grid grid2, int row, int col, string tx)
        {
            Label l21 = new Label();
            l21.Content = tx;
            l21.VerticalAlignment = VerticalAlignment.Stretch;
            l21.HorizontalContentAlignment = HorizontalAlignment.Right;
            l21.VerticalContentAlignment = VerticalAlignment.Center;
            l21.FontSize = 12;
            l21.Padding = new Thickness(2, 0, 5, 0);
            grid2.Children.Add(l21);
            l21.SetValue(Grid.RowProperty, row);    // row
            l21.SetValue(Grid.ColumnProperty, col); // col
        }

        /// <summary>
        /// Looks the element up by its XAML name. If the name is missing or the element is not a
        /// Label, the call returns without changing anything.
        /// </summary>
        private void SetLabel2(Grid grid1 ,string name, string data)
        {
            object f = grid1.FindName(name);
            if (f is Label)
            {
                Label f2 = (Label)f;
                f2.HorizontalContentAlignment = HorizontalAlignment.Center;
                f2.VerticalContentAlignment = VerticalAlignment.Center;
                f2.Content = data;
            }
        }
    }
}
