using System.Reflection;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace RollTheDice
{
    public class AppTools
    {
        /// <summary>
        /// The name is the embedded resource's full name, such as
        /// "RollTheDice.images.dice1.face3.png".
        /// </summary>
        public ImageSource GetImageResource(string name)
        {
            return BitmapFrame.Create(Assembly.GetExecutingAssembly().GetManifestResourceStream(name), BitmapCreateOptions.None, BitmapCacheOption.OnLoad);
        }
    }
}
