using System.Windows;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.InteropServices;

namespace MPAtool
{
    public partial class App : Application
    {
        /// <summary>
        /// The shared view model from the application resources, the same instance the pages read
        /// as MainViewModelDataSource.
        /// </summary>
        public static MainViewModel ViewModel
        {
            get { return (MainViewModel)Current.Resources["MainViewModelDataSource"]; }
        }

        /// <summary>
        /// The frame that hosts the pages; the manifest's NavigationPage is loaded into it.
        /// </summary>
        public PhoneApplicationFrame RootFrame { get; private set; }

        // Konstruktor
        public App()
        {
            InitializeComponent();

            // The native library behind the music-library COM class is registered before a page
            // creates it.
            ComBridge.RegisterComDll("ZuneLib.dll", typeof(ZuneLib).GUID);

            RootFrame = new PhoneApplicationFrame();
            RootFrame.Navigated += CompleteInitializePhoneApplication;
        }

        // The frame becomes the visible root once the first page has been navigated to.
        private void CompleteInitializePhoneApplication(object sender, NavigationEventArgs e)
        {
            RootVisual = RootFrame;
            RootFrame.Navigated -= CompleteInitializePhoneApplication;
        }
    }
}
