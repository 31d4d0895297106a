/*
 * Defines a WPF window that implements print_graph4 and passes out its named canvas, three grids,
 * three Tab7_1a controls and nine Tab7_2a controls through read-only properties. Callers set the
 * main window, the Tab4_1 parent and two DateTime values, and the window also offers a public
 * DataSet(int, int) method.
 */
using System;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Media.Effects;
using System.IO.Compression;
using System.Windows.Forms;
using Ionic.Zip;
using System.Data.OleDb;

namespace Heart2
{
    /// <summary>
    /// Tab4_KB6.xaml の相互作用ロジック
    /// </summary>
    public partial class Tab4_KB6 : Window, print_graph4
    {
        public MainWindow mainWindow { get; set; }
        public Tab4_1 parent { get; set; }
        /// <summary>
        /// s1 and s2 are plain auto-properties, so they hold DateTime.MinValue until a caller
        /// assigns them.
        /// </summary>
        public DateTime s1 { get; set; }
        public DateTime s2 { get; set; }
        public Canvas Cvs1 { get { return canvas1; } }
        public Grid Grd1 { get { return grid1; } }
        public Grid Grd2 { get { return grid2; } }
        public Grid Grd3 { get { return grid3; } }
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

        /// <summary>
        /// InitializeComponent has to run first because it builds the XAML elements that the
        /// control properties return.
        /// </summary>
        public Tab4_KB6()
        {
            InitializeComponent();
        }

        public void DataSet(int rp, int cnt)
        {
        }

    }
}
