/*
 * Code-behind for a user control that only loads its XAML.
 */
using System.Windows.Controls;

namespace Heart2 {
    public partial class Tab7_1b : UserControl {
        public Tab7_1b() {
            InitializeComponent();
        }
    }
}
