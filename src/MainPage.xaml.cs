/*
 * Main page that lists artists and edits the app settings. Picking an artist stores it as
 * selectedArtist on the MainViewModel kept in application resources under
 * "MainViewModelDataSource", the same instance the picture and preview pages look up, and then
 * opens PictureSelectPage. The reset button restores the stored settings and copies them into the
 * sliders and toggles.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using System.Windows.Threading;
using Microsoft.Phone.Controls;
using System.Windows.Resources;
using System.Collections;

namespace MPAtool
{
    public partial class MainPage : PhoneApplicationPage
    {

        LongListSelector currentSelector;

        // Konstruktor
        public MainPage()
        {
            InitializeComponent();

            currentSelector = longlist;

            // Legen Sie den Datenkontext des Steuerelements longListSelector auf die Beispieldaten fest.
            DataContext = App.ViewModel;

            this.Loaded += new RoutedEventHandler(MainPage_Loaded);
        }


        // Behandelt das Ereignis Loaded, das ausgelöst wird, wenn die Seite zum ersten Mal geladen wird.
        private void MainPage_Loaded(object sender, RoutedEventArgs e)
        {

        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            AppSettings settings = new AppSettings();
            // The values are read back only after Reset, so the controls show what Reset left in
            // storage rather than the user's earlier choices.
            settings.Reset();
            compressionSlider.Value = settings.CompressionSetting;
            resolutionSlider.Value = settings.ResolutionSetting;
            thumbnailToggle.IsChecked = settings.ToggleSwitchSetting;
            thumbnailToggle1.IsChecked = settings.ToggleSwitchSetting1;

        }

        private void LongListSelector_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.DataContext = new MainViewModel();
            MainViewModel vm = Application.Current.Resources["MainViewModelDataSource"] as MainViewModel;
            IList addedItems = e.AddedItems;
            // A cleared selection brings no added item, so nothing is stored or opened, although
            // the data context has already been replaced by then.
            if (addedItems == null || addedItems.Count < 1)
                return;
            if ((addedItems[0] as LongListSelectorItem) == null)
                return;
            vm.selectedArtist = ((LongListSelectorItem)(addedItems[0])).Item as ArtistViewModel;
            this.NavigationService.Navigate(new Uri("/PictureSelectPage.xaml", UriKind.Relative));
        }

    }
}
