/*
 * Writes the shared dice settings to a text file in the data folder and reads them back into
 * AppCurrentContext. Save writes seven KEY=VALUE lines, with the colour as four separate byte
 * channels, and Load parses whatever lines it finds. App.OnStartup creates the folder both methods
 * need and loads once before MainWindow opens.
 */
using System.IO;
using System.Windows.Media;

namespace RollTheDice
{
    /// <summary>
    /// Keeps AppCurrentContext's settings in the settings file in the application's data folder,
    /// one KEY=VALUE a line.
    /// </summary>
    public class AppSettingsOperations
    {
        private string SettingsFile()
        {
            return Path.Combine(AppPrimaryCurrentContext.GetInstance().LicenseFileFolder, AppDefs.FILES_APPLICATION_SETTINGS_FILE);
        }

        public void SaveApplicationSettings()
        {
            AppCurrentContext context = AppCurrentContext.GetInstance();
            char separator = AppDefs.FILES_APPLICATION_SETTINGS_FILE_SEPARATOR;
            string[] lines =
            {
                AppDefs.APPLICATION_SETTINGS_DICE_COUNT + separator + context.DiceCount,
                AppDefs.APPLICATION_SETTINGS_DICE_COLOR_A + separator + context.DiceColor.A,
                AppDefs.APPLICATION_SETTINGS_DICE_COLOR_R + separator + context.DiceColor.R,
                AppDefs.APPLICATION_SETTINGS_DICE_COLOR_G + separator + context.DiceColor.G,
                AppDefs.APPLICATION_SETTINGS_DICE_COLOR_B + separator + context.DiceColor.B,
                AppDefs.APPLICATION_SETTINGS_DICE_FACE + separator + context.DiceFace,
                AppDefs.APPLICATION_SETTINGS_ROLL_UP_TO + separator + context.RollUpTo
            };
            File.WriteAllText(SettingsFile(), string.Join(AppDefs.NEWLINE, lines) + AppDefs.NEWLINE);
        }

        /// <summary>
        /// Without a settings file the context keeps its starting values.
        /// </summary>
        public void LoadApplicationSettings()
        {
            string path = SettingsFile();
            if (!File.Exists(path)) { return; }
            AppCurrentContext context = AppCurrentContext.GetInstance();
            Color color = context.DiceColor;
            foreach (string line in File.ReadAllLines(path))
            {
                // The limit of 2 splits at the first separator only, so a value holding the
                // separator stays whole. A line with no separator is skipped.
                string[] pair = line.Split(new char[] { AppDefs.FILES_APPLICATION_SETTINGS_FILE_SEPARATOR }, 2);
                if (pair.Length != 2) { continue; }
                string key = pair[0], value = pair[1];
                // Unknown keys are ignored and a repeated key keeps its last value. A value that
                // int.Parse or byte.Parse rejects, such as 256 for a channel, throws out of the
                // method with any count, face or limit read before it already set.
                if (key == AppDefs.APPLICATION_SETTINGS_DICE_COUNT) { context.DiceCount = int.Parse(value); }
                if (key == AppDefs.APPLICATION_SETTINGS_DICE_COLOR_A) { color.A = byte.Parse(value); }
                if (key == AppDefs.APPLICATION_SETTINGS_DICE_COLOR_R) { color.R = byte.Parse(value); }
                if (key == AppDefs.APPLICATION_SETTINGS_DICE_COLOR_G) { color.G = byte.Parse(value); }
                if (key == AppDefs.APPLICATION_SETTINGS_DICE_COLOR_B) { color.B = byte.Parse(value); }
                if (key == AppDefs.APPLICATION_SETTINGS_DICE_FACE) { context.DiceFace = value; }
                if (key == AppDefs.APPLICATION_SETTINGS_ROLL_UP_TO) { context.RollUpTo = int.Parse(value); }
            }
            // Color is a struct, so the channels were changed on a copy and reach the context only
            // here. A channel with no line keeps its current value, so a file without the G line
            // leaves White's 255.
            context.DiceColor = color;
        }
    }
}
