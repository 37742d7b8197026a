/*
 * Shows the page and gives it a new MainPageViewModel as its data context once it has loaded.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using TestDataForm.ViewModel;

namespace TestDataForm
{
    public partial class MainPage : UserControl
    {
        public MainPage()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(MainPage_Loaded);
        }

        void MainPage_Loaded(object sender, RoutedEventArgs e)
        {
            // This is set on Loaded, not in the constructor, so bindings resolve only after
            // loading.
            this.DataContext = new MainPageViewModel();
        }
    }
}
