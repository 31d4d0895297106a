/*
 * A single sheet row whose second grid row can be collapsed.
 */
using System.Windows;
using System.Windows.Controls;

namespace Heart2
{
  /// <summary>
  /// tab4_5_4a.xaml の相互作用ロジック
  /// </summary>
  public partial class Tab4_5_4a : UserControl
  {
    public Tab4_5_4a()
    {
      InitializeComponent();
    }

    public void delCol()
    {
      // A zero height hides that row, but its contents stay in place.
      this.grid1.RowDefinitions[1].Height =new GridLength(0);
    }

  }
}
