using System;

namespace RollTheDice
{
    /// <summary>
    /// The licence state and the application's data folder, which holds the licence file and
    /// the settings file.
    /// </summary>
    public class AppPrimaryCurrentContext
    {
        private static AppPrimaryCurrentContext instance;

        public string PrimaryA { get; set; } = string.Empty;
        public string LicenseFileFolder { get; set; } = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + AppDefs.FOLDER_ADD_ONS;

        private AppPrimaryCurrentContext() { }

        public static AppPrimaryCurrentContext GetInstance()
        {
            if (instance == null) { instance = new AppPrimaryCurrentContext(); }
            return instance;
        }
    }
}
