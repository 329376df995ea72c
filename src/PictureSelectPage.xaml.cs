/*
 * Page where the user picks a picture for the artist held in the shared view model from
 * application resources. A picture can come from tapping a list entry, from an address typed into
 * a link dialog, or from a phone photo. Each route sets vm.selectedPicture before PreviewPage
 * opens. The photo route runs in steps: the storage button sets storageMode and navigates,
 * OnNavigatedFrom then opens the photo chooser, and the chooser's Completed handler scales the
 * photo, saves it to isolated storage and decodes it back as the picture. The edit button renames
 * the artist and reruns the search.
 */
using System;
using System.Windows.Media.Imaging;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using System.IO;
using System.IO.IsolatedStorage;
using Microsoft.Phone.Net.NetworkInformation;
using Microsoft.Phone.Tasks;
using System.Windows.Media;
using Microsoft.Phone;

namespace MPAtool
{
    public partial class PictureSelectPage : PhoneApplicationPage
    {

        /// <summary>
        /// Looked up when the page is constructed; the artist dialog handler fetches it again
        /// before renaming.
        /// </summary>
        MainViewModel vm = Application.Current.Resources["MainViewModelDataSource"] as MainViewModel;
        /// <summary>
        /// Set only by the storage button and cleared on the next navigation away, so the chooser
        /// opens once per press.
        /// </summary>
        bool storageMode = false;

        public PictureSelectPage()
        {
            InitializeComponent();
            BuildApplicationBar();

            // Legen Sie den Datenkontext des Steuerelements ListBox auf die Beispieldaten fest.
            this.DataContext = new MainViewModel();

            // The page opens for the artist chosen on the main page, so its first search starts here.
            vm.lastFmLoaderAsync(false);
        }

        private void BuildApplicationBar()
        {

            // Rebuilt in code with three buttons, added in the order link, storage and rename
            // artist, over a mostly transparent dark bar.
            ApplicationBar = new ApplicationBar();
            ApplicationBar.Opacity = 0.3;
            ApplicationBar.ForegroundColor = Colors.White;
            ApplicationBar.BackgroundColor = Color.FromArgb(255, 33, 33, 33);

            //Link
            ApplicationBarIconButton appBarButtonLink = new ApplicationBarIconButton();
            appBarButtonLink.Click += ApplicationBarLink_Click;
            appBarButtonLink.Text = AppResources.Link;
            appBarButtonLink.IconUri = new Uri("/icons/appbar.link.png", UriKind.Relative);
            ApplicationBar.Buttons.Add(appBarButtonLink);

            //Image Storage
            ApplicationBarIconButton appBarButtonStorage = new ApplicationBarIconButton();
            appBarButtonStorage.Click += ApplicationBarIconStorage_Click;
            appBarButtonStorage.Text =  AppResources.Storage;
            appBarButtonStorage.IconUri = new Uri("/icons/appbar.image.multiple.png", UriKind.Relative);
            ApplicationBar.Buttons.Add(appBarButtonStorage);

            ApplicationBarIconButton appBarButtonEdit= new ApplicationBarIconButton();
            appBarButtonEdit.Click += ApplicationBarIconEdit_Click;
            appBarButtonEdit.Text = AppResources.ChangeArtistTitle;
            appBarButtonEdit.IconUri = new Uri("/icons/appbar.edit.png", UriKind.Relative);
            ApplicationBar.Buttons.Add(appBarButtonEdit);

        }

        protected override void OnBackKeyPress(System.ComponentModel.CancelEventArgs e)
        {
            e.Cancel = true;
            NavigationService.GoBack();
        }

        private void ApplicationBarLink_Click(object sender, EventArgs e)
        {
            CustomChildWindow linkWindow = new CustomChildWindow("link");
            linkWindow.Closed += linkWindow_Closed;
            linkWindow.Show();
        }

        private void linkWindow_Closed(object sender, EventArgs e)
        {
            CustomChildWindow linkWindow = (CustomChildWindow) sender;
            // Cancelling the dialog does nothing, and accepted text that is not an absolute URI is
            // dropped without a message while the page stays open.
            if (linkWindow.DialogResult == true)
            {
                Uri link;
                if (!Uri.TryCreate(linkWindow.ContentTextBox.Text, UriKind.Absolute, out link))
                    return;
                vm.selectedPicture = new PictureViewModel { FullUri = link };
                NavigationService.Navigate(new Uri("/PreviewPage.xaml", UriKind.Relative));
            }
        }

        private void ApplicationBarIconStorage_Click(object sender, EventArgs e)
        {

            // When the network type reports Ethernet, the ZuneError message is shown and no
            // chooser is opened.
            if(NetworkInterface.NetworkInterfaceType==NetworkInterfaceType.Ethernet){

                MessageBox.Show(AppResources.ZuneError);

            } else {

                storageMode = true;
                NavigationService.Navigate(new Uri("/PreviewPage.xaml", UriKind.Relative));
            }

        }

        protected override void OnNavigatedFrom(System.Windows.Navigation.NavigationEventArgs e)
        {


            if (storageMode)
            {

                try
                {
                    // Cleared first so only this navigation opens the chooser; any exception in
                    // the steps below is shown in a message box.
                    storageMode = false;
                    base.OnNavigatedFrom(e);
                    PhotoChooserTask selectphoto = new PhotoChooserTask();
                    selectphoto.Completed += new EventHandler<PhotoResult>(selectphoto_Completed);
                    selectphoto.Show();
                    NavigationService.RemoveBackEntry();
                }
                catch (Exception e1)
                {
                    MessageBox.Show(e1.Message);
                }

            }
        }

        private void selectphoto_Completed(object sender, PhotoResult e)
        {
            if (e.TaskResult == TaskResult.OK)
            {
                AppSettings settings = new AppSettings();
                int resolution = settings.ResolutionSetting;
                int compression = settings.CompressionSetting;
                // Every chosen photo overwrites the same isolated storage file, which is deleted
                // and recreated below.
                string filename = "dummy.jpg";
                Stream newimage = null;
                IsolatedStorageFileStream fileStream = null;
                bool saved = false;

                try
                {
                    newimage = e.ChosenPhoto;
                    IsolatedStorageFile isolatedStorageFile = IsolatedStorageFile.GetUserStoreForApplication();
                    if (isolatedStorageFile.FileExists(filename))
                    {
                        isolatedStorageFile.DeleteFile(filename);
                    }
                    fileStream = isolatedStorageFile.CreateFile(filename);

                    BitmapImage bmp = new BitmapImage();
                    bmp.CreateOptions = BitmapCreateOptions.None;
                    bmp.SetSource(newimage);

                    // Height is fixed to the resolution setting, and the width keeps the aspect
                    // ratio using integer division: a 3000×2000 photo at resolution 800 gives
                    // 800*3000/2000 = 1200 by 800. A bitmap with zero pixel height would throw
                    // DivideByZeroException here.
                    var image = new Image { Width = Math.Abs((resolution * bmp.PixelWidth) / (bmp.PixelHeight)), Height = resolution, Visibility = Visibility.Collapsed, Source = bmp };
                    var transform = new ScaleTransform { ScaleX = 1.0, ScaleY = 1.0 };
                    // Renders the Image element with a unit scale into a new bitmap, whose pixel
                    // size SaveJpeg then uses.
                    var writableBitmap = new WriteableBitmap(image, transform);

                    // Orientation is 0 and the compression setting serves as the JPEG quality.
                    writableBitmap.SaveJpeg(fileStream, writableBitmap.PixelWidth, writableBitmap.PixelHeight, 0, compression);
                    saved = true;
                }
                finally
                {
                    if (fileStream != null)
                    {
                        // Both streams are closed before the file is reopened for reading below.
                        fileStream.Close();
                    }
                    if (newimage != null)
                    {

                        newimage.Close();
                    }
                    // Only a saved photo is decoded back, so a failed save keeps its own error.
                    if (saved)
                    {
                        WriteableBitmap savedPhoto;
                        using (IsolatedStorageFile isolatedStorageFile = IsolatedStorageFile.GetUserStoreForApplication())
                        {
                            using (var stream = isolatedStorageFile.OpenFile(filename, FileMode.Open, FileAccess.Read))
                            {
                                // Decoding from the saved file makes the picture the resized,
                                // recompressed image rather than the original photo.
                                savedPhoto = PictureDecoder.DecodeJpeg(stream);
                            }
                        }
                        vm.selectedPicture = new PictureViewModel { Bitmap = savedPhoto };
                    }
                }
              }
        }

        private void ApplicationBarIconEdit_Click(object sender, EventArgs e)
        {
            CustomChildWindow artistWindow = new CustomChildWindow("editArtist");
            artistWindow.ContentTextBox.Text = vm.selectedArtist.SearchName;
            artistWindow.Closed += artistWindow_Closed;
            artistWindow.Show();
        }

        private void artistWindow_Closed(object sender, EventArgs e)
        {
            CustomChildWindow artistWindow = (CustomChildWindow)sender;
            if (artistWindow.DialogResult == true)
            {
                // The shared view model is fetched again and renamed, then searched with the same
                // false flag used at construction.
                this.DataContext = new MainViewModel();
                vm = Application.Current.Resources["MainViewModelDataSource"] as MainViewModel;
                vm.selectedArtist.SearchName = artistWindow.ContentTextBox.Text;
                vm.lastFmLoaderAsync(false);
            }
        }

        private void ListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectedItem is null when the selection is cleared or the item is not a
            // PictureViewModel, which also clears selectedPicture and skips navigation.
            vm.selectedPicture = picList.SelectedItem as PictureViewModel;
            if (vm.selectedPicture != null)
            {
                NavigationService.Navigate(new Uri("/PreviewPage.xaml", UriKind.Relative));
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Reruns the search with true, whereas construction and renaming pass false.
            vm.lastFmLoaderAsync(true);
        }
    }
}
