/*
 * Two WPF windows with matching members expose the canvas, two grids and three embedded tab
 * controls that their XAML declares, through read-only properties. Each also carries a main window
 * reference, a parent Tab4_1 and two DateTime values that callers set. None of these members is
 * read inside either class.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.DataVisualization.Charting;
using System.Data;
using System.Windows.Media.Effects;
using Microsoft.Win32;
using System.Printing;
using System.Windows.Xps.Packaging;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
using System.Xml.XPath;
using System.Windows.Automation.Provider;

namespace Heart2
{
  /// <summary>
  /// Tab4_HPa5.xaml の相互作用ロジック
  /// </summary>
  public partial class Tab4_HP : Window, print_graph2
  {
    public Tab4_HP()
    {
      // The named elements are created here, so every getter below returns null until this call
      // has run.
      InitializeComponent();
    }
    public MainWindow mainWindow { get; set; }
    public Tab4_1 parent { get; set; }
    /// <summary>
    /// s1 and s2 are plain auto-properties with no range check, so any pair of values is accepted.
    /// </summary>
    public DateTime s1 { get; set; }
    public DateTime s2 { get; set; }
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
    public Tab5_1 tab5_1p
    {
      get { return tab5_1; }
    }
    public Tab5_2 tab5_2p
    {
      get { return tab5_2; }
    }
    /// <summary>
    /// This property is typed Tab5_2, like tab5_2p, but it returns a separate element, tab5_3.
    /// </summary>
    public Tab5_2 tab5_3p
    {
      get { return tab5_3; }
    }
  }

  /// <summary>
  /// Tab4_IPb6.xaml の相互作用ロジック
  /// </summary>
  public partial class Tab4_IP : Window, print_graph2
  {
    public Tab4_IP()
    {
      InitializeComponent();
    }
    public MainWindow mainWindow { get; set; }
    public Tab4_1 parent { get; set; }
    public DateTime s1 { get; set; }
    public DateTime s2 { get; set; }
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
    public Tab5_1 tab5_1p
    {
      get { return tab5_1; }
    }
    public Tab5_2 tab5_2p
    {
      get { return tab5_2; }
    }
    /// <summary>
    /// As in Tab4_HP, this returns tab5_3 through the Tab5_2 type.
    /// </summary>
    public Tab5_2 tab5_3p
    {
      get { return tab5_3; }
    }

    public void DataSet(int rp, int cnt) { 
      
    }
  }

}
