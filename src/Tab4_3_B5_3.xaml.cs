/*
 * A WPF window that fulfils print_kiroku2 by returning its XAML canvas, grids and average element.
 * The Tab2 accessors give null, and the caller sets mainWindow, parent, s1 and s2.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;

namespace Heart2
{
	/// <summary>
	/// Tab4_3_B5_3.xaml の相互作用ロジック
	/// </summary>
	public partial class Tab4_3_B5_3 : Window, print_kiroku2
	{
		public MainWindow mainWindow { get; set; }
		public Tab4_1 parent { get; set; }
		public DateTime s1 { get; set; }
		public DateTime s2 { get; set; }
		public Canvas Cvs1 { get { return canvas1; } }
		public Grid Grd1 { get { return grid1; } }
		public Grid Grd2 { get { return grid2; } }
		public Grid Grd3 { get { return grid3; } }
		public Tab2_1 tab2_1p { get { return null; } }
		public Tab2_2 tab2_2p { get { return null; } }
		/// <summary>
		/// Unlike the two accessors above, this returns the window's own average element, not null.
		/// </summary>
		public Tab1_2 tab1_2p { get { return average; } }

		public Tab4_3_B5_3()
		{
			// Populates canvas1, grid1 to grid3 and average from the markup, so this must run
			// before any accessor is used.
			this.InitializeComponent();
		}
	}
}
