/*
 * The class Tab4_4_B5G implements print_graph3 with the same members as Tab4_4_A4G. It exposes its
 * own canvas, two grids and three tab elements alongside the settable main window, Tab4_1 and
 * DateTime properties.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Heart2 {
    public partial class Tab4_4_B5G : Window,print_graph3 {
        public MainWindow mainWindow { get; set; }
        public Tab4_1 parent { get; set; }
        public DateTime s1 { get; set; }
        public DateTime s2 { get; set; }
        public Canvas Cvs1 { get { return canvas1; } }
        public Grid Grd1 { get { return grid1; } }
        public Grid Grd2 { get { return grid2; } }
        public Tab2_1 tab2_1p { get { return tab2_1; } }
        public Tab2_2 tab2_2p { get { return tab2_2; } }
        /// <summary>
        /// This getter is typed Tab2_2 like tab2_2p but returns the distinct element tab2_3.
        /// </summary>
        public Tab2_2 tab2_3p { get { return tab2_3; } }

        public Tab4_4_B5G() {
            InitializeComponent();
        }
    }
}
