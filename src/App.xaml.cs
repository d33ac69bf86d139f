using System;
using System.IO;
using System.Reflection;
using System.Windows;

namespace RollTheDice
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// The name, version, data folder and saved settings are ready before StartupUri opens
        /// MainWindow, whose constructor reads them.
        /// </summary>
        protected override void OnStartup(StartupEventArgs e)
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            AppDefs.APPLICATION_NAME = ((AssemblyTitleAttribute)Attribute.GetCustomAttribute(assembly, typeof(AssemblyTitleAttribute))).Title;
            AppDefs.APPLICATION_VERSION = assembly.GetName().Version.ToString();
            Directory.CreateDirectory(AppPrimaryCurrentContext.GetInstance().LicenseFileFolder);
            new AppSettingsOperations().LoadApplicationSettings();
            base.OnStartup(e);
        }
    }
}
