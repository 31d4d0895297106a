/*
 * A window that only runs InitializeComponent and exposes its canvas and three XAML grids through
 * getters, plus settable window, parent and two DateTime properties required by the print_kiroku3
 * interface.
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
    /// Tab4_6_B5_2.xaml の相互作用ロジック
    /// </summary>
    public partial class Tab4_6_B5_2 : Window , print_kiroku3
    {
        public MainWindow mainWindow { get; set; }
        public Tab4_1 parent { get; set; }
        public DateTime s1 { get; set; }
        public DateTime s2 { get; set; }
        public System.Windows.Controls.Canvas Cvs1 { get { return canvas1; } }
        public System.Windows.Controls.Grid Grd1 { get { return grid1; } }
        public System.Windows.Controls.Grid Grd2 { get { return grid2; } }

        public System.Windows.Controls.Grid Grd3 { get { return grid3; } }

        /// <summary>
        /// These two getters are hard-wired to null, so code using this window through the
        /// interface receives no tab object.
        /// </summary>
        public Tab2_1 tab2_1p { get { return null; } }
        public Tab2_2 tab2_2p { get { return null; } }

        public Tab4_6_B5_2()
        {
            InitializeComponent();
        }
    }
}
