/*
 * The class Tab4_4_B5 implements print_kiroku4 with the same members as Tab4_4_A4. It exposes its
 * own XAML canvas, two grids and average element, plus settable main window, Tab4_1 and DateTime
 * values.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Heart2 {
    public partial class Tab4_4_B5 : Window,print_kiroku4 {
        public MainWindow mainWindow { get; set; }
        public Tab4_1 parent { get; set; }
        public DateTime s1 { get; set; }
        public DateTime s2 { get; set; }
        public Canvas Cvs1 { get { return canvas1; } }
        public Grid Grd1 { get { return grid1; } }
        public Grid Grd2 { get { return grid2; } }
        /// <summary>
        /// These two getters always return null. Callers using print_kiroku4 must handle that;
        /// tab1_2p is the only one that returns a control.
        /// </summary>
        public Tab2_1 tab2_1p { get { return null; } }
        public Tab2_2 tab2_2p { get { return null; } }
        public Tab1_2 tab1_2p { get { return average; } }

        public Tab4_4_B5() {
            InitializeComponent();
        }
    }
}
