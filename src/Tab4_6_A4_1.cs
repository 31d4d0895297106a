/*
 * Exposes this A4 layout's canvas and two grids through print_kiroku3, so Tab4_6 can fill the
 * grids with one sheet of days and render the canvas as a page. Tab4_6 picks it for A4 without
 * measurement values and as its fallback.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Heart2
{
    /// <summary>
    /// Tab4_6_A4_1.xaml の相互作用ロジック
    /// </summary>
    public partial class Tab4_6_A4_1 : Window,print_kiroku3
    {
        public MainWindow mainWindow { get; set; }
        public Tab4_1 parent { get; set; }
        public System.DateTime s1 { get; set; }
        public System.DateTime s2 { get; set; }
        public Canvas Cvs1 { get { return canvas1; } }
        public Grid Grd1 { get { return grid1; } }
        public Grid Grd2 { get { return grid2; } }

        public Tab4_6_A4_1()
        {
            InitializeComponent();
        }
    }
}
