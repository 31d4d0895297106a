/*
 * A window with the same canvas and grid accessors as Tab4_B_2, implementing print_youshi instead
 * of print_youshi2.
 */
using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;

namespace Heart2
{
    public partial class Tab4_B_3 : Window, print_youshi
    {
        public MainWindow mainWindow { set; get; }
        public DateTime dt { set; get; }

        public Canvas Cvs1
        {
            get { return canvas1; }
        }

        public Grid Grd1
        {
            get { return grid1; }
        }

        public Grid Grd2
        {
            get { return grid2; }
        }

        public Tab4_B_3()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// The body is empty, so yymm and sub change nothing on the window.
        /// </summary>
        public void DataSet(DateTime yymm, int sub)
        {
        }
    }
}
