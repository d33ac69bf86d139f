using System.Windows.Media;

namespace RollTheDice
{
    /// <summary>
    /// The values shared by the windows and the dice. They start as MainWindow's defaults and
    /// are replaced by the saved settings at program start up.
    /// </summary>
    public class AppCurrentContext
    {
        private static AppCurrentContext instance;

        public string ActiveLicenseKey { get; set; } = string.Empty;
        public Color DiceColor { get; set; } = Colors.White;
        public int DiceCount { get; set; } = 2;
        public string DiceFace { get; set; } = "dice1";
        public int RollUpTo { get; set; } = 6;

        private AppCurrentContext() { }

        public static AppCurrentContext GetInstance()
        {
            if (instance == null) { instance = new AppCurrentContext(); }
            return instance;
        }
    }
}
