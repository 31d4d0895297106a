using System ;
using System.Diagnostics ;
using System.IO ;
using System.Globalization ;
using System.Reflection ;
using System.Windows ;
using System.Windows.Controls ;

namespace Heart2
{
    public partial class Window1_Tab3 : UserControl
    {
        public MainWindow mainWindow;

        public Window1_Tab3()
        {
            InitializeComponent();
        }

        public void LoadData()
        {
            FileVersionInfo ver = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);

            Label_Product.Content = ver.ProductName;
            Label_Version.Content = "バージョン." + ver.ProductVersion;
            Label_Copyright.Content = ver.LegalCopyright;

            // The date shown is the creation time of the assembly file on disk, so copying the
            // file to a new location changes the date displayed.
            DateTime dt = new FileInfo(Assembly.GetExecutingAssembly().Location).CreationTime;
            // The en-US culture keeps slashes as the separators whatever the user's locale, giving
            // a four-digit year followed by two-digit month and day.
            Label_Date.Content = "リリース日 " + dt.ToString("yyyy/MM/dd", CultureInfo.CreateSpecificCulture("en-US"));
        }

        public void SaveData()
        { }

        private void Hyperlink0_Click(object sender, RoutedEventArgs e)
        { }

        private void Hyperlink1_Click(object sender, RoutedEventArgs e)
        { }

        private void CheckBox_Click(object sender, RoutedEventArgs e)
        { }

        private void Button_Click(object sender, RoutedEventArgs e)
        { }
	}
}
