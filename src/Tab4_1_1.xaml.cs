/*
 * A window that builds its canvas, three grids and four embedded tab controls from XAML and
 * exposes them through read-only properties, along with settable window references and two
 * DateTime values, for callers that hold it as print_kiroku.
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
	/// Interaction logic for Tab4_1_1.xaml
	/// </summary>
	public partial class Tab4_1_1 : Window, print_kiroku
	{
		public MainWindow mainWindow { get; set; }
		public Tab4_1 parent { get; set; }
		public DateTime s1 { get; set; }
		public DateTime s2 { get; set; }
        /// <summary>
        /// Each getter returns the field that InitializeComponent assigns from a XAML name, so
        /// these properties work once the constructor has run.
        /// </summary>
        public Canvas Cvs1 { get { return canvas1; } }
        public Grid Grd1 { get { return grid1; } }
        public Grid Grd2 { get { return grid2; } }
        public Grid Grd3 { get { return grid3; } }
        public Tab2_1 tab2_1p { get { return tab2_1; } }
        public Tab2_2 tab2_2p { get { return tab2_2; } }
        public Tab2_2 tab2_3p { get { return tab2_3; } }
        public Tab1_2 tab1_2p { get { return average; } }

        public Tab4_1_1()
		{
			this.InitializeComponent();
		}
	}
}
