/*
 * Offers paired setters and getters for the dice count, colour and face. OK sets DialogResult
 * true, which closes a dialog shown with ShowDialog.
 */
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace RollTheDice
{
    /// <summary>
    /// Interaction logic for Change.xaml. The colours offered are the named colours of
    /// System.Windows.Media.Colors; Cancel closes with DialogResult false and changes nothing.
    /// </summary>
    public partial class Change : Window
    {
        private PropertyInfo[] colors = typeof(Colors).GetProperties();
        private Color selectedColor;

        public Change()
        {
            InitializeComponent();
            cmbColor.ItemsSource = colors;
        }

        /// <summary>
        /// The slider holds the count to 1 to 12.
        /// </summary>
        public void SetDiceCount(int count)
        {
            sldDiceCount.Value = count;
        }

        public int DiceCount()
        {
            // The cast truncates the slider's double, so 3.9 gives 3.
            return (int)sldDiceCount.Value;
        }

        public Color SelectedColor
        {
            get { return selectedColor; }
            set
            {
                selectedColor = value;
                // Selects the first named colour equal to the value. A colour that matches none
                // leaves no item selected, while SelectedColor still returns the value.
                cmbColor.SelectedItem = colors.FirstOrDefault(p => (Color)p.GetValue(null, null) == value);
            }
        }

        public Color GetSelectedColor()
        {
            return SelectedColor;
        }

        public void SetSelectedFace(string face)
        {
            cmbFace.SelectedItem = face;
        }

        public string GetSelectedFace()
        {
            // Returns null when no face is selected.
            return (string)cmbFace.SelectedItem;
        }

        private void cmbColor_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectedItem can be null when no item matches, and the stored colour is then kept.
            if (cmbColor.SelectedItem != null)
            {
                selectedColor = (Color)((PropertyInfo)cmbColor.SelectedItem).GetValue(null, null);
            }
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}
