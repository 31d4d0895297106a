/*
 * Window holding a canvas, two grids and three embedded Tab5 controls, exposed through read-only
 * properties. Callers set the mainWindow, parent, s1 and s2 properties; the constructor only loads
 * the XAML.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Media3D;
using System.Drawing.Printing;
using System.Drawing.Imaging;
using System.Windows.Xps;
using System.Printing;

namespace Heart2
{
    public partial class Tab4_GP : System.Windows.Window, print_graph2
    {
        public MainWindow mainWindow { get; set; }
        public Tab4_1 parent { get; set; }

        public System.DateTime s1 { get; set; }
        public System.DateTime s2 { get; set; }
        public System.Windows.Controls.Canvas Cvs1 { get { return this.canvas1; } }
        public System.Windows.Controls.Grid Grd1 { get { return this.grid1; } }
        public System.Windows.Controls.Grid Grd2 { get { return this.grid2; } }
        public Tab5_1 tab5_1p { get { return this.tab5_1; } }
        public Tab5_2 tab5_2p { get { return this.tab5_2; } }
        /// <summary>
        /// tab5_3p is declared as Tab5_2 and returns tab5_3, so that element must be a Tab5_2 or
        /// derive from it.
        /// </summary>
        public Tab5_2 tab5_3p { get { return this.tab5_3; } }
        public Tab4_GP()
        {
            InitializeComponent();
        }

    }
}
