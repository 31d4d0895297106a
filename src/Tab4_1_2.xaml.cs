/*
 * A window that builds its canvas, grids and embedded Tab2_1, Tab2_2 and Tab1_2 controls from XAML
 * and exposes them as read-only properties, so code holding it as print_kiroku can reach them
 * alongside the settable mainWindow, parent, s1 and s2.
 */
using System;
using System.Windows;
using Ionic.Zip;
using System.Windows.Controls;
using System.Windows.Media.Effects;
using System.Xml.Serialization;

namespace Heart2
{
	/// <summary>
	/// Interaction logic for Tab4_1_2.xaml
	/// </summary>
	public partial class Tab4_1_2 : Window, print_kiroku
	{
		public MainWindow mainWindow { get; set; }
		public Tab4_1 parent { get; set; }
		public DateTime s1 { get; set; }
		public DateTime s2 { get; set; }
        public Canvas Cvs1 { get { return canvas1; } }
        public Grid Grd1 { get { return grid1; } }
        public Grid Grd2 { get { return grid2; } }
        public Grid Grd3 { get { return grid3; } }
        public Tab2_1 tab2_1p { get { return tab2_1; } }
        public Tab2_2 tab2_2p { get { return tab2_2; } }
        public Tab2_2 tab2_3p { get { return tab2_3; } }
        public Tab1_2 tab1_2p { get { return average; } }

        public Tab4_1_2()
		{
			// The named elements returned by the getters above are created and assigned here, so
			// the properties can be read once construction has finished.
			this.InitializeComponent();
		}
	}
}
