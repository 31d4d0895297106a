/*
 * Window whose canvas, two grids and three graph panels, all built from its XAML, are reached
 * through the print_graph3 members. Callers set the main window, the parent Tab4_1 and the two
 * dates.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media.Animation;
using Microsoft.VisualBasic.FileIO;
using System.Drawing.Printing;
using System.Printing;

namespace Heart2
{
    /// <summary>
    /// Tab4_2_B6G.xaml の相互作用ロジック
    /// </summary>
    public partial class Tab4_2_B6G : Window, print_graph3
    {
        public MainWindow mainWindow { get; set; }
        public Tab4_1 parent { get; set; }
        public DateTime s1 { get; set; }
        public DateTime s2 { get; set; }

        public Canvas Cvs1 { get { return this.canvas1; } }
        public Grid Grd1 { get { return this.grid1; } }
        public Grid Grd2 { get { return this.grid2; } }
        public Tab2_1 tab2_1p { get { return this.tab2_1; } }
        public Tab2_2 tab2_2p { get { return this.tab2_2; } }
        /// <summary>
        /// The third panel is typed Tab2_2 as well, so callers can handle it the same way as
        /// tab2_2p.
        /// </summary>
        public Tab2_2 tab2_3p { get { return this.tab2_3; } }
        public Tab4_2_B6G()
        {
            InitializeComponent();
        }
    }
}
