using System.IO.IsolatedStorage;

namespace MPAtool
{
    /// <summary>
    /// The app's settings in the phone's isolated storage; each one is saved as soon as it is set,
    /// and reads its default until then.
    /// </summary>
    public class AppSettings
    {
        IsolatedStorageSettings settings = IsolatedStorageSettings.ApplicationSettings;

        const int CompressionSettingDefault = 90;
        const int ResolutionSettingDefault = 800;
        const bool ToggleSwitchSettingDefault = false;
        const bool ToggleSwitchSetting1Default = false;

        /// <summary>
        /// The JPEG quality, 0 to 100, of a photo from the phone.
        /// </summary>
        public int CompressionSetting
        {
            get { return GetValueOrDefault("CompressionSetting", CompressionSettingDefault); }
            set { AddOrUpdateValue("CompressionSetting", value); }
        }

        /// <summary>
        /// The height in pixels, 0 to 800, that a photo from the phone is scaled to.
        /// </summary>
        public int ResolutionSetting
        {
            get { return GetValueOrDefault("ResolutionSetting", ResolutionSettingDefault); }
            set { AddOrUpdateValue("ResolutionSetting", value); }
        }

        public bool ToggleSwitchSetting
        {
            get { return GetValueOrDefault("ToggleSwitchSetting", ToggleSwitchSettingDefault); }
            set { AddOrUpdateValue("ToggleSwitchSetting", value); }
        }

        public bool ToggleSwitchSetting1
        {
            get { return GetValueOrDefault("ToggleSwitchSetting1", ToggleSwitchSetting1Default); }
            set { AddOrUpdateValue("ToggleSwitchSetting1", value); }
        }

        /// <summary>
        /// Puts every setting back to its default.
        /// </summary>
        public void Reset()
        {
            CompressionSetting = CompressionSettingDefault;
            ResolutionSetting = ResolutionSettingDefault;
            ToggleSwitchSetting = ToggleSwitchSettingDefault;
            ToggleSwitchSetting1 = ToggleSwitchSetting1Default;
        }

        private T GetValueOrDefault<T>(string key, T defaultValue)
        {
            T value;
            return settings.TryGetValue(key, out value) ? value : defaultValue;
        }

        private void AddOrUpdateValue(string key, object value)
        {
            settings[key] = value;
            settings.Save();
        }
    }
}
