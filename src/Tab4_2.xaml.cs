/*
 * Six WPF windows come in A4, A5 and B5 variants, each in two kinds: one implements print_kiroku2
 * and the other print_graph3. The constructors only run InitializeComponent. Read-only properties
 * hand the XAML-named canvas, grids and embedded controls to code that works through those
 * interfaces. mainWindow, parent, s1 and s2 are never assigned by these classes, so anything that
 * reads them relies on the creator of the window setting them first.
 */
namespace Heart2
{
  using System;
  using System.Windows;
  using System.Windows.Controls;
  using System.Windows.Controls.DataVisualization.Charting;

  /// <summary>
  /// Tab4_2_A4.xaml の相互作用ロジック
  /// </summary>
  public partial class Tab4_2_A4 : Window, print_kiroku2
  {
    /// <summary>
    /// Both stay null until assigned from outside, since nothing in the class writes to them.
    /// </summary>
    public MainWindow mainWindow { get; set; }
    public Tab4_1 parent { get; set; }

    /// <summary>
    /// Until set, s1 and s2 hold default(DateTime), which is DateTime.MinValue.
    /// </summary>
    public DateTime s1 { get; set; }
    public DateTime s2 { get; set; }
    /// <summary>
    /// Cvs1 and the Grd properties return the elements the XAML names, which exist only once
    /// InitializeComponent has run in the constructor.
    /// </summary>
    public Canvas Cvs1 { get { return this.canvas1; } }

    public Grid Grd1 { get { return this.grid1; } }
    public Grid Grd2 { get { return this.grid2; } }
    public Grid Grd3 { get { return this.grid3; } }

    /// <summary>
    /// Through print_kiroku2, tab2_1p and tab2_2p always give null for this window. The only
    /// embedded content it offers is the average element.
    /// </summary>
    public Tab2_1 tab2_1p { get { return null; } }
    public Tab2_2 tab2_2p { get { return null; } }
    /// <summary>
    /// This returns the XAML element named average, which is declared as Tab1_2.
    /// </summary>
    public Tab1_2 tab1_2p { get { return this.average; } }

    /// <summary>
    /// InitializeComponent builds the XAML tree, and every element property relies on that tree.
    /// </summary>
    public Tab4_2_A4()
    {
      InitializeComponent();
    }
  }
  /// <summary>
  /// Tab4_2_A4g.xaml の相互作用ロジック
  /// </summary>
  public partial class Tab4_2_A4G : Window, print_graph3
  {
    public MainWindow mainWindow { get; set; }
    public Tab4_1 parent { get; set; }

    public DateTime s1 { get; set; }
    public DateTime s2 { get; set; }
    public Canvas Cvs1 { get { return this.canvas1; } }

    public Grid Grd1 { get { return this.grid1; } }
    public Grid Grd2 { get { return this.grid2; } }

    /// <summary>
    /// The graph windows expose three embedded tab controls where the kiroku windows expose three
    /// grids.
    /// </summary>
    public Tab2_1 tab2_1p { get { return this.tab2_1; } }
    public Tab2_2 tab2_2p { get { return this.tab2_2; } }
    /// <summary>
    /// tab2_3p is declared as Tab2_2, the same as tab2_2p, and returns the element named tab2_3.
    /// </summary>
    public Tab2_2 tab2_3p { get { return this.tab2_3; } }

    public Tab4_2_A4G()
    {
      InitializeComponent();
    }
  }
  /// <summary>
  /// Tab4_2_A5.xaml の相互作用ロジック
  /// </summary>
  public partial class Tab4_2_A5 : Window, print_kiroku2
  {
    public MainWindow mainWindow { get; set; }
    public Tab4_1 parent { get; set; }

    public DateTime s1 { get; set; }
    public DateTime s2 { get; set; }
    public Canvas Cvs1 { get { return this.canvas1; } }

    public Grid Grd1 { get { return this.grid1; } }
    public Grid Grd2 { get { return this.grid2; } }
    public Grid Grd3 { get { return this.grid3; } }

    /// <summary>
    /// As in the A4 kiroku window, both Tab2 properties give null and only tab1_2p returns content.
    /// </summary>
    public Tab2_1 tab2_1p { get { return null; } }
    public Tab2_2 tab2_2p { get { return null; } }
    public Tab1_2 tab1_2p { get { return this.average; } }

    public Tab4_2_A5()
    {
      InitializeComponent();
    }
  }
  /// <summary>
  /// Tab4_2_A5g.xaml の相互作用ロジック
  /// </summary>
  public partial class Tab4_2_A5G : Window, print_graph3
  {
    public MainWindow mainWindow { get; set; }
    public Tab4_1 parent { get; set; }

    public DateTime s1 { get; set; }
    public DateTime s2 { get; set; }
    public Canvas Cvs1 { get { return this.canvas1; } }

    public Grid Grd1 { get { return this.grid1; } }
    public Grid Grd2 { get { return this.grid2; } }

    /// <summary>
    /// These three properties follow the same layout as the A4 graph window.
    /// </summary>
    public Tab2_1 tab2_1p { get { return this.tab2_1; } }
    public Tab2_2 tab2_2p { get { return this.tab2_2; } }
    public Tab2_2 tab2_3p { get { return this.tab2_3; } }

    public Tab4_2_A5G()
    {
      InitializeComponent();
    }
  }
  //
  //  B5用
  //
  /// <summary>
  /// Tab4_2_B5.xaml の相互作用ロジック
  /// </summary>
  public partial class Tab4_2_B5 : Window, print_kiroku2
  {
    public MainWindow mainWindow { get; set; }
    public Tab4_1 parent { get; set; }

    public DateTime s1 { get; set; }
    public DateTime s2 { get; set; }
    public Canvas Cvs1 { get { return this.canvas1; } }

    public Grid Grd1 { get { return this.grid1; } }
    public Grid Grd2 { get { return this.grid2; } }
    public Grid Grd3 { get { return this.grid3; } }

    /// <summary>
    /// The B5 kiroku window also gives null for both Tab2 properties.
    /// </summary>
    public Tab2_1 tab2_1p { get { return null; } }
    public Tab2_2 tab2_2p { get { return null; } }
    public Tab1_2 tab1_2p { get { return this.average; } }

    public Tab4_2_B5()
    {
      InitializeComponent();
    }
  }
  /// <summary>
  /// Tab4_2_B5g.xaml の相互作用ロジック
  /// </summary>
  public partial class Tab4_2_B5G : Window, print_graph3
  {
    public MainWindow mainWindow { get; set; }
    public Tab4_1 parent { get; set; }

    public DateTime s1 { get; set; }
    public DateTime s2 { get; set; }
    public Canvas Cvs1 { get { return this.canvas1; } }

    public Grid Grd1 { get { return this.grid1; } }
    public Grid Grd2 { get { return this.grid2; } }

    /// <summary>
    /// As in the A4 and A5 graph windows, the third tab property is declared as Tab2_2.
    /// </summary>
    public Tab2_1 tab2_1p { get { return this.tab2_1; } }
    public Tab2_2 tab2_2p { get { return this.tab2_2; } }
    public Tab2_2 tab2_3p { get { return this.tab2_3; } }

    public Tab4_2_B5G()
    {
      InitializeComponent();
    }
  }
}
