/*
 * Previews the selected picture full screen under a clock, weekday and date overlay, with a
 * progress bar that stops once the image has loaded or been laid out. The view model comes from
 * application resources, so selectedPicture and selectedArtist are the ones set on the earlier
 * pages. Apply marks the artist as loaded, writes to the library and goes back. Cancel and the
 * back key clear selectedPicture and go back.
 */
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using System.Windows.Resources;
using System.Windows.Media;
using System.IO.IsolatedStorage;
using Microsoft.Xna.Framework.Media;
using System.Globalization;
using Microsoft.Phone.Net.NetworkInformation;
using System.Windows.Threading;


namespace MPAtool
{
    public partial class PreviewPage : PhoneApplicationPage
    {

        MainViewModel vm = Application.Current.Resources["MainViewModelDataSource"] as MainViewModel;

        // Konstruktor
        public PreviewPage()
        {
            InitializeComponent();

            BuildApplicationBar();

            BackgroundImage.LayoutUpdated += new EventHandler(BackgroundImage_LayoutUpdated);

            // Time, weekday and date are set once at construction and are not refreshed while the
            // page stays open.
            clock.Text = DateTime.Now.ToString("t", CultureInfo.CurrentCulture);
            // DayOfWeek counts from Sunday as 0, matching the order of DayNames, so Wednesday
            // picks DayNames[3].
            day.Text = CultureInfo.CurrentCulture.DateTimeFormat.DayNames[(int)DateTime.Now.DayOfWeek];
            // Day of month followed by the full month name, for example "5. March" under an
            // English culture.
            date.Text = CultureInfo.CurrentCulture.Calendar.GetDayOfMonth(DateTime.Now).ToString() +  ". " + DateTime.Now.ToString("MMMM", CultureInfo.CurrentCulture);
            

        }

        private void BuildApplicationBar()
        {

            ApplicationBar = new ApplicationBar();
            ApplicationBar.Opacity = 0.3;
            ApplicationBar.ForegroundColor = Colors.White;
            ApplicationBar.BackgroundColor = Color.FromArgb(255, 33, 33, 33);

            ApplicationBarIconButton appBarButtonApply = new ApplicationBarIconButton();
            appBarButtonApply.Click += ApplicationBarIconApply_Click;
            appBarButtonApply.Text = AppResources.Apply;
            appBarButtonApply.IconUri = new Uri("/icons/appbar.check.rest.png", UriKind.Relative);
            ApplicationBar.Buttons.Add(appBarButtonApply);

            ApplicationBarIconButton appBarButtonCancle = new ApplicationBarIconButton();
            appBarButtonCancle.Click += ApplicationBarIconCancel_Click;
            appBarButtonCancle.Text = AppResources.Cancle;
            appBarButtonCancle.IconUri = new Uri("/icons/appbar.cancel.rest.png", UriKind.Relative);
            ApplicationBar.Buttons.Add(appBarButtonCancle);

        }

        private void BackgroundImage_Loaded(object sender, RoutedEventArgs e)
        {
            // Stops the indeterminate animation once the image reports that it has loaded.
            progress.IsIndeterminate = false;      

        }

        private void BackgroundImage_LayoutUpdated(Object sender, EventArgs s)
        {
            // Layout updates can arrive after a picture set later finishes decoding, so the
            // progress bar is also stopped here, once the image has a size.
            if (BackgroundImage.ActualWidth > 0)
                progress.IsIndeterminate = false;
        }

        protected override void OnBackKeyPress(System.ComponentModel.CancelEventArgs  e){
            // The shared picture is cleared before leaving, so the back key behaves like Cancel.
            vm.selectedPicture = null;
            e.Cancel = true;
            NavigationService.GoBack();
        }

        private void ApplicationBarIconCancel_Click(object sender, EventArgs e)
        {
            vm.selectedPicture = null;
            NavigationService.GoBack();
        }

         private void ApplicationBarIconApply_Click(object sender, EventArgs e)
        {
                // A cancelled photo chooser leaves no picture, so there is nothing to apply.
                if (vm.selectedPicture == null)
                    return;
                // Both steps act on the shared view model: the artist is flagged before
                // writeToLibrary runs, and then the page returns.
                vm.selectedArtist.Loaded = true;
                vm.writeToLibrary();
                NavigationService.GoBack();
            
        }

        
    }

}
