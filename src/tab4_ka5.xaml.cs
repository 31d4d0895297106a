/*
 * Serves as the same print_graph4 wrapper as the A4 layout, here for the layout Tab4_K creates
 * when ListType is 2.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Heart2
{
    /// <summary>
    /// tab4_ka5.xaml の相互作用ロジック
    /// </summary>
    public partial class Tab4_KA5 : Window, print_graph4
    {
        public MainWindow mainWindow { get; set; }
        public Tab4_1 parent { get; set; }
        public DateTime s1 { get; set; }
        public DateTime s2 { get; set; }
        public Canvas Cvs1 { get { return canvas1; } }
        public Grid Grd1 { get { return grid1; } }
        public Grid Grd2 { get { return grid2; } }
        public Grid Grd3 { get { return grid3; } }
        /// <summary>
        /// tab7_1p to tab7_3p map to tab7_1 to tab7_3, and the nine Tab7_2a properties map to
        /// tab7_01 through tab7_23 by matching digits.
        /// </summary>
        public Tab7_1a tab7_1p { get { return tab7_1; } }
        public Tab7_1a tab7_2p { get { return tab7_2; } }
        public Tab7_1a tab7_3p { get { return tab7_3; } }
        public Tab7_2a tab7_01h { get { return tab7_01; } }
        public Tab7_2a tab7_02h { get { return tab7_02; } }
        public Tab7_2a tab7_03h { get { return tab7_03; } }
        public Tab7_2a tab7_11h { get { return tab7_11; } }
        public Tab7_2a tab7_12h { get { return tab7_12; } }
        public Tab7_2a tab7_13h { get { return tab7_13; } }
        public Tab7_2a tab7_21h { get { return tab7_21; } }
        public Tab7_2a tab7_22h { get { return tab7_22; } }
        public Tab7_2a tab7_23h { get { return tab7_23; } }
        public Tab4_KA5()
        {
            InitializeComponent();
        }
    }
}
