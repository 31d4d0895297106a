/*
 * A user control whose constructor only loads its XAML-defined layout.
 */
using System.Windows;
using System.Windows.Controls;
namespace Heart2
{
    public partial class Tab3_4T2 : UserControl
    {
        public Tab3_4T2()
        {
            InitializeComponent();
        }
    }
}
