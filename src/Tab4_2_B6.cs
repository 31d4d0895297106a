/*
 * Window whose canvas, grids and average panel, all built from its XAML, are reached through the
 * print_kiroku2 members. Callers set the main window, the parent Tab4_1 and the two dates after
 * creating it.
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
    /// Tab4_2_B6.xaml の相互作用ロジック
    /// </summary>
    public partial class Tab4_2_B6 : Window, print_kiroku2
    {
        public MainWindow mainWindow { get; set; }
        public Tab4_1 parent { get; set; }
        public DateTime s1 { get; set; }
        public DateTime s2 { get; set; }
        public Canvas Cvs1 { get { return this.canvas1; } }
        public Grid Grd1 { get { return this.grid1; } }
        public Grid Grd2 { get { return this.grid2; } }
        public Grid Grd3 { get { return this.grid3; } }

        /// <summary>
        /// This window has no Tab2_1 or Tab2_2 element, so these always return null and any caller
        /// reading them gets null.
        /// </summary>
        public Tab2_1 tab2_1p { get { return null; } }
        public Tab2_2 tab2_2p { get { return null; } }
        public Tab1_2 tab1_2p { get { return this.average; } }
        public Tab4_2_B6()
        {
            InitializeComponent();
        }
    }
}
