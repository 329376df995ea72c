/*
 * Dialog that collects one line of text, with labels chosen by the type string passed to its
 * constructor. "link" labels it for loading a picture from an address. "editArtist" labels it for
 * renaming an artist and binds the text box one way to SearchName of the selected artist on the
 * view model kept in application resources. Any other string keeps the XAML labels. The buttons
 * only set DialogResult, which callers read in their Closed handlers along with
 * ContentTextBox.Text.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace MPAtool
{
    public partial class CustomChildWindow: ChildWindow
    {

        MainViewModel vm;

        public CustomChildWindow()
        {
            InitializeComponent();
            this.DataContext = new MainViewModel();
        }

        public CustomChildWindow(string windowType)
        {
            InitializeComponent();

            if (windowType == "link")
            {
                TitleTextBlock.Text = AppResources.LinkWindowTitle;
                ApplyButton.Content = AppResources.LoadPicture;

            }
            else if (windowType == "editArtist")
            {
                TitleTextBlock.Text = AppResources.ChangeArtistTitle;
                ApplyButton.Content = AppResources.Change;

                Binding myBinding = new Binding("SearchName");

                vm = Application.Current.Resources["MainViewModelDataSource"] as MainViewModel;

                myBinding.Source = vm.selectedArtist;
                myBinding.Mode = BindingMode.OneWay;
                ContentTextBox.SetBinding(TextBox.TextProperty, myBinding);

            }
        }

        private void ApplyBtn_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }

        private void CancleBtn_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }
    }
}
