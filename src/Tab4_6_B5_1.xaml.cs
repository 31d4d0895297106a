/*
 * A window whose code only loads its XAML and hands out its canvas and two grids through getters,
 * alongside settable window, parent and two DateTime properties for the print_kiroku3 interface.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;

namespace Heart2
{
    /// <summary>
    /// Tab4_6_B5_1.xaml の相互作用ロジック
    /// </summary>
    public partial class Tab4_6_B5_1 : Window, print_kiroku3
    {
        public MainWindow mainWindow { get; set; }
        public Tab4_1 parent { get; set; }
        public DateTime s1 { get; set; }
        public DateTime s2 { get; set; }
        /// <summary>
        /// These getters return the XAML-named elements themselves, so callers draw straight into
        /// this window's live layout.
        /// </summary>
        public System.Windows.Controls.Canvas Cvs1 { get { return canvas1; } }
        public System.Windows.Controls.Grid Grd1 { get { return grid1; } }
        public System.Windows.Controls.Grid Grd2 { get { return grid2; } }
        public Tab4_6_B5_1()
        {
            InitializeComponent();
        }
    }
}
