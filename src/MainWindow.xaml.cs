/*
 * Runs the dice window. The constructor starts from defaults, or takes the color, count, face set
 * and highest face from AppCurrentContext when PrimaryA and ActiveLicenseKey are both non-empty,
 * then styles and rolls every die on canvas1. Each die calls back into UpdateResult whenever its
 * value changes, so rolling is what rebuilds the result line. The settings button applies the
 * Change dialog's choices to the dice, lays out the chosen count and rolls again. Closing copies
 * count, color and face into AppCurrentContext and saves them.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Threading;
using System.ComponentModel;


namespace RollTheDice
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        private AppTools tools;
        /// <summary>
        /// diceNumber is how many dice are shown, with a layout for each count from 1 to 12.
        /// rollUpTo is the highest value a roll can give, kept within 1 to 9 once read from the
        /// context.
        /// </summary>
        private int diceNumber, rollUpTo;
        private System.Windows.Media.Color diceBackgroundColor;
        /// <summary>
        /// Name of the face image set, which becomes part of each die's image resource path.
        /// </summary>
        private string selFace;

        public MainWindow()
        {
            InitializeComponent();
            tools = new AppTools();
            // Defaults used when the context check below fails: white dice, two of them, face set
            // "dice1", values 1 to 6.
            diceBackgroundColor = System.Windows.Media.Colors.White;
            diceNumber = 2;
            selFace = "dice1";
            rollUpTo = 6;
            // Parents must be assigned before the rolls below, because each die's DieValue setter
            // calls UpdateResult on its parent.
            ucShowDice1.MyParentWindow = this; ucShowDice2.MyParentWindow = this;
            ucShowDice3.MyParentWindow = this; ucShowDice4.MyParentWindow = this;
            ucShowDice5.MyParentWindow = this; ucShowDice6.MyParentWindow = this;
            ucShowDice7.MyParentWindow = this; ucShowDice8.MyParentWindow = this;
            ucShowDice9.MyParentWindow = this; ucShowDice10.MyParentWindow = this;
            ucShowDice11.MyParentWindow = this; ucShowDice12.MyParentWindow = this;
            // The context's stored settings are applied, and the register button hidden, only when
            // PrimaryA and ActiveLicenseKey are both non-empty; otherwise the defaults above stay.
            if (!AppPrimaryCurrentContext.GetInstance().PrimaryA.Equals(string.Empty) && !AppCurrentContext.GetInstance().ActiveLicenseKey.Equals(string.Empty))
            {
                btnRegister.Visibility = Visibility.Hidden;
                diceBackgroundColor = AppCurrentContext.GetInstance().DiceColor;
                // DiceCount is taken as is. A count outside 1 to 12 matches no branch in
                // UpdateDiceVisibilityBasedOnDiceCount, so the dice keep the visibility and
                // positions they already have.
                diceNumber = AppCurrentContext.GetInstance().DiceCount;
                selFace = AppCurrentContext.GetInstance().DiceFace;
                rollUpTo = AppCurrentContext.GetInstance().RollUpTo;
                // Clamped so every roll lands on a face the die control can load. A stored 12
                // becomes 9, giving rolls of 1 to 9, and 0 becomes 1, so every roll gives 1.
                if (rollUpTo < 1) { rollUpTo = 1; }
                if (rollUpTo > 9) { rollUpTo = 9; }
            }
            // Written back even on the default path, because Roll reads RollUpTo from the context,
            // not from this field. Without this step a clamped or default value would not reach
            // the dice.
            AppCurrentContext.GetInstance().RollUpTo = rollUpTo;
            // Visibility is settled before the rolls, so each UpdateResult call sums only the dice
            // meant to be shown.
            UpdateDiceVisibilityBasedOnDiceCount();
            foreach (UIElement el in canvas1.Children)
            {
                if (el is ucShowDice)
                {
                    ucShowDice ucTemp = (ucShowDice)el;
                    ucTemp.SetBackgroundColor(diceBackgroundColor);
                    // Face writes one shared context value, so each die sets the same face set. It
                    // must be set before Roll, which builds the image path from it.
                    ucTemp.Face = selFace;
                    ucTemp.Roll();
                }
            }
            // Rebuilds the result once more after the loop. This also gives " = 0" when canvas1
            // holds no dice.
            UpdateResult();
        }

        /// <summary>
        /// Ends the whole application rather than only closing this window.
        /// </summary>
        private void btnQuit_Click(object sender, RoutedEventArgs e)
        {
            App.Current.Shutdown();
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Only count, color and face are copied here; the constructor already wrote RollUpTo
            // to the context.
            AppCurrentContext.GetInstance().DiceCount = diceNumber;
            AppCurrentContext.GetInstance().DiceColor = diceBackgroundColor;
            AppCurrentContext.GetInstance().DiceFace = selFace;
            // Called after the copies so the save sees the values just written.
            new AppSettingsOperations().SaveApplicationSettings();
            // Holds the UI thread for 100 ms after the save returns, before the close goes on.
            Thread.Sleep(100);
        }

        private void btnRegister_Click(object sender, RoutedEventArgs e)
        {
            // This window stays hidden while the modal EnterLicense dialog is open and is shown
            // again once ShowDialog returns. The register button's visibility is decided only in
            // the constructor, so it is not re-checked here.
            this.Hide();
            EnterLicense licenseWindow = new EnterLicense();
            licenseWindow.ShowDialog();
            this.Show();
        }

        /// <summary>
        /// Every die is rolled, hidden ones included, and each roll has UpdateResult rebuild the
        /// text and the sum from the visible dice only. The sender and arguments are never read,
        /// which lets btnSettings_Click call this with nulls.
        /// </summary>
        private void btnRoll_Click(object sender, RoutedEventArgs e)
        {
            foreach (UIElement el in canvas1.Children)
            {
                if (el is ucShowDice)
                {
                    ucShowDice ucTemp = (ucShowDice)el;
                    ucTemp.Roll();
                }
            }
        }

        /// <summary>
        /// Rebuilds txtResult from scratch: the values of the visible dice joined by "+", then " =
        /// " and their sum. Hidden dice add neither a term nor to the total. It is public because
        /// each ucShowDice calls it from its DieValue setter, so it runs once per die on every
        /// roll. Terms follow the order of canvas1.Children, not the die numbers.
        /// </summary>
        public void UpdateResult()
        {
            txtResult.Text = "";
            int total = 0;
            foreach (UIElement el in canvas1.Children)
            {
                if (el is ucShowDice)
                {
                    ucShowDice ucTemp = (ucShowDice)el;
                    if (ucTemp.Visibility == System.Windows.Visibility.Visible)
                    {
                        txtResult.Text = txtResult.Text + "+" + ucTemp.DieValue.ToString();
                        total += ucTemp.DieValue;
                    }
                    // Trimming after every die drops the leading "+" that the first visible value
                    // brings; inner plus signs stay. With visible values 3 and 5 the text goes
                    // "+3", "3", "3+5", and the final step makes it "3+5 = 8".
                    txtResult.Text = txtResult.Text.Trim("+".ToCharArray());
                }
            }
            txtResult.Text = txtResult.Text + " = " + total.ToString();
        }

        private void btnSettings_Click(object sender, RoutedEventArgs e)
        {
            // The Change dialog is seeded with the current count, color and face set. Nothing
            // below runs unless it returns with DialogResult true, so cancelling leaves everything
            // as it was.
            Change c = new Change();
            c.SetDiceCount(diceNumber);
            c.SelectedColor = diceBackgroundColor;
            c.SetSelectedFace(selFace);
            c.ShowDialog();
            if (c.DialogResult == true)
            {
                // Face is stored in the shared context, so the new set applies to all dice.
                // Setting Face does not redraw the current image, so the new set first shows on
                // the roll at the end.
                selFace = c.GetSelectedFace();
                foreach (UIElement el in canvas1.Children)
                {
                    if (el is ucShowDice)
                    {
                        ucShowDice ucTemp = (ucShowDice)el;
                        ucTemp.Face = selFace;
                    }
                }
                // The field keeps the chosen color so Window_Closing can save it and the next
                // Change dialog opens with it.
                diceBackgroundColor = c.SelectedColor;
                foreach (UIElement el in canvas1.Children)
                {
                    if (el is ucShowDice)
                    {
                        ucShowDice ucTemp = (ucShowDice)el;
                        ucTemp.SetBackgroundColor(c.GetSelectedColor());
                    }
                }
                // The count and layout are applied before the roll below, so the rolls'
                // UpdateResult calls sum the new visible set.
                diceNumber = c.DiceCount();
                UpdateDiceVisibilityBasedOnDiceCount();
                // Rolls again so each die draws the new face set and the sum covers the new count.
                btnRoll_Click(null, null);
            }
        }

        /// <summary>
        /// Shows dice 1 to diceNumber, hides the rest, then sets Canvas.Left for each shown die;
        /// only horizontal positions are set here. Hidden is used rather than Collapsed, and hidden
        /// dice keep their last Left. Each branch is a separate if on an exact count, so values
        /// outside 1 to 12 change nothing.
        /// </summary>
        private void UpdateDiceVisibilityBasedOnDiceCount()
        {
            if (diceNumber == 1)
            {
                ucShowDice1.Visibility = Visibility.Visible;
                ucShowDice2.Visibility = Visibility.Hidden; ucShowDice3.Visibility = Visibility.Hidden;
                ucShowDice4.Visibility = Visibility.Hidden; ucShowDice5.Visibility = Visibility.Hidden;
                ucShowDice6.Visibility = Visibility.Hidden; ucShowDice7.Visibility = Visibility.Hidden;
                ucShowDice8.Visibility = Visibility.Hidden; ucShowDice9.Visibility = Visibility.Hidden;
                ucShowDice10.Visibility = Visibility.Hidden; ucShowDice11.Visibility = Visibility.Hidden;
                ucShowDice12.Visibility = Visibility.Hidden;
                // A single die sits alone at 358.
                Canvas.SetLeft(ucShowDice1, 358);
            }
            if (diceNumber == 2)
            {
                ucShowDice1.Visibility = Visibility.Visible;
                ucShowDice2.Visibility = Visibility.Visible;
                ucShowDice3.Visibility = Visibility.Hidden; ucShowDice4.Visibility = Visibility.Hidden;
                ucShowDice5.Visibility = Visibility.Hidden; ucShowDice6.Visibility = Visibility.Hidden;
                ucShowDice7.Visibility = Visibility.Hidden; ucShowDice8.Visibility = Visibility.Hidden;
                ucShowDice9.Visibility = Visibility.Hidden; ucShowDice10.Visibility = Visibility.Hidden;
                ucShowDice11.Visibility = Visibility.Hidden; ucShowDice12.Visibility = Visibility.Hidden;
                // Most counts reuse four left positions 198 apart: 59, 257, 455 and 653. With two
                // dice, the dice take the middle two.
                Canvas.SetLeft(ucShowDice1, 257);
                Canvas.SetLeft(ucShowDice2, 455);
            }
            if (diceNumber == 3)
            {
                ucShowDice1.Visibility = Visibility.Visible;
                ucShowDice2.Visibility = Visibility.Visible; ucShowDice3.Visibility = Visibility.Visible;
                ucShowDice4.Visibility = Visibility.Hidden; ucShowDice5.Visibility = Visibility.Hidden;
                ucShowDice6.Visibility = Visibility.Hidden; ucShowDice7.Visibility = Visibility.Hidden;
                ucShowDice8.Visibility = Visibility.Hidden; ucShowDice9.Visibility = Visibility.Hidden;
                ucShowDice10.Visibility = Visibility.Hidden; ucShowDice11.Visibility = Visibility.Hidden;
                ucShowDice12.Visibility = Visibility.Hidden;
                // Three dice use 151, 349 and 547, also 198 apart, with die 3 to the left of dice
                // 1 and 2.
                Canvas.SetLeft(ucShowDice1, 349);
                Canvas.SetLeft(ucShowDice2, 547);
                Canvas.SetLeft(ucShowDice3, 151);
            }
            if (diceNumber == 4)
            {
                ucShowDice1.Visibility = Visibility.Visible;
                ucShowDice2.Visibility = Visibility.Visible; ucShowDice3.Visibility = Visibility.Visible;
                ucShowDice4.Visibility = Visibility.Visible; ucShowDice5.Visibility = Visibility.Hidden;
                ucShowDice6.Visibility = Visibility.Hidden; ucShowDice7.Visibility = Visibility.Hidden;
                ucShowDice8.Visibility = Visibility.Hidden; ucShowDice9.Visibility = Visibility.Hidden;
                ucShowDice10.Visibility = Visibility.Hidden; ucShowDice11.Visibility = Visibility.Hidden;
                ucShowDice12.Visibility = Visibility.Hidden;
                // From four dice on, dice 1 to 4 fill the four positions in the order 3, 1, 2, 4
                // from left to right.
                Canvas.SetLeft(ucShowDice1, 257);
                Canvas.SetLeft(ucShowDice2, 455);
                Canvas.SetLeft(ucShowDice3, 59);
                Canvas.SetLeft(ucShowDice4, 653);
            }
            if (diceNumber == 5)
            {
                ucShowDice1.Visibility = Visibility.Visible;
                ucShowDice2.Visibility = Visibility.Visible; ucShowDice3.Visibility = Visibility.Visible;
                ucShowDice4.Visibility = Visibility.Visible; ucShowDice5.Visibility = Visibility.Visible;
                ucShowDice6.Visibility = Visibility.Hidden; ucShowDice7.Visibility = Visibility.Hidden;
                ucShowDice8.Visibility = Visibility.Hidden; ucShowDice9.Visibility = Visibility.Hidden;
                ucShowDice10.Visibility = Visibility.Hidden; ucShowDice11.Visibility = Visibility.Hidden;
                ucShowDice12.Visibility = Visibility.Hidden;
                Canvas.SetLeft(ucShowDice1, 257);
                Canvas.SetLeft(ucShowDice2, 455);
                Canvas.SetLeft(ucShowDice3, 59);
                Canvas.SetLeft(ucShowDice4, 653);
                // The fifth die at 355 sits about halfway between 257 and 455.
                Canvas.SetLeft(ucShowDice5, 355);
            }
            if (diceNumber == 6)
            {
                ucShowDice1.Visibility = Visibility.Visible;
                ucShowDice2.Visibility = Visibility.Visible; ucShowDice3.Visibility = Visibility.Visible;
                ucShowDice4.Visibility = Visibility.Visible; ucShowDice5.Visibility = Visibility.Visible;
                ucShowDice6.Visibility = Visibility.Visible; ucShowDice7.Visibility = Visibility.Hidden;
                ucShowDice8.Visibility = Visibility.Hidden; ucShowDice9.Visibility = Visibility.Hidden;
                ucShowDice10.Visibility = Visibility.Hidden; ucShowDice11.Visibility = Visibility.Hidden;
                ucShowDice12.Visibility = Visibility.Hidden;
                Canvas.SetLeft(ucShowDice1, 257);
                Canvas.SetLeft(ucShowDice2, 455);
                Canvas.SetLeft(ucShowDice3, 59);
                Canvas.SetLeft(ucShowDice4, 653);
                // With six, dice 5 and 6 reuse 257 and 455, as dice 1 and 2 do with two.
                Canvas.SetLeft(ucShowDice5, 257);
                Canvas.SetLeft(ucShowDice6, 455);
            }
            if (diceNumber == 7)
            {
                ucShowDice1.Visibility = Visibility.Visible;
                ucShowDice2.Visibility = Visibility.Visible; ucShowDice3.Visibility = Visibility.Visible;
                ucShowDice4.Visibility = Visibility.Visible; ucShowDice5.Visibility = Visibility.Visible;
                ucShowDice6.Visibility = Visibility.Visible; ucShowDice7.Visibility = Visibility.Visible;
                ucShowDice8.Visibility = Visibility.Hidden; ucShowDice9.Visibility = Visibility.Hidden;
                ucShowDice10.Visibility = Visibility.Hidden; ucShowDice11.Visibility = Visibility.Hidden;
                ucShowDice12.Visibility = Visibility.Hidden;
                Canvas.SetLeft(ucShowDice1, 257);
                Canvas.SetLeft(ucShowDice2, 455);
                Canvas.SetLeft(ucShowDice3, 59);
                Canvas.SetLeft(ucShowDice4, 653);
                // With seven, dice 5 to 7 use 146, 344 and 542, 198 apart.
                Canvas.SetLeft(ucShowDice5, 146);
                Canvas.SetLeft(ucShowDice6, 344);
                Canvas.SetLeft(ucShowDice7, 542);
            }
            if (diceNumber == 8)
            {
                ucShowDice1.Visibility = Visibility.Visible;
                ucShowDice2.Visibility = Visibility.Visible; ucShowDice3.Visibility = Visibility.Visible;
                ucShowDice4.Visibility = Visibility.Visible; ucShowDice5.Visibility = Visibility.Visible;
                ucShowDice6.Visibility = Visibility.Visible; ucShowDice7.Visibility = Visibility.Visible;
                ucShowDice8.Visibility = Visibility.Visible; ucShowDice9.Visibility = Visibility.Hidden;
                ucShowDice10.Visibility = Visibility.Hidden; ucShowDice11.Visibility = Visibility.Hidden;
                ucShowDice12.Visibility = Visibility.Hidden;
                Canvas.SetLeft(ucShowDice1, 257);
                Canvas.SetLeft(ucShowDice2, 455);
                Canvas.SetLeft(ucShowDice3, 59);
                Canvas.SetLeft(ucShowDice4, 653);
                // From eight on, dice 5 to 8 take the four positions left to right in die order.
                // At twelve the same pattern repeats for dice 9 to 12.
                Canvas.SetLeft(ucShowDice5, 59);
                Canvas.SetLeft(ucShowDice6, 257);
                Canvas.SetLeft(ucShowDice7, 455);
                Canvas.SetLeft(ucShowDice8, 653);
            }
            if (diceNumber == 9)
            {
                ucShowDice1.Visibility = Visibility.Visible;
                ucShowDice2.Visibility = Visibility.Visible; ucShowDice3.Visibility = Visibility.Visible;
                ucShowDice4.Visibility = Visibility.Visible; ucShowDice5.Visibility = Visibility.Visible;
                ucShowDice6.Visibility = Visibility.Visible; ucShowDice7.Visibility = Visibility.Visible;
                ucShowDice8.Visibility = Visibility.Visible; ucShowDice9.Visibility = Visibility.Visible;
                ucShowDice10.Visibility = Visibility.Hidden; ucShowDice11.Visibility = Visibility.Hidden;
                ucShowDice12.Visibility = Visibility.Hidden;
                Canvas.SetLeft(ucShowDice1, 257);
                Canvas.SetLeft(ucShowDice2, 455);
                Canvas.SetLeft(ucShowDice3, 59);
                Canvas.SetLeft(ucShowDice4, 653);
                Canvas.SetLeft(ucShowDice5, 59);
                Canvas.SetLeft(ucShowDice6, 257);
                Canvas.SetLeft(ucShowDice7, 455);
                Canvas.SetLeft(ucShowDice8, 653);
                // The ninth die uses 355, as the fifth does with five.
                Canvas.SetLeft(ucShowDice9, 355);
            }
            if (diceNumber == 10)
            {
                ucShowDice1.Visibility = Visibility.Visible;
                ucShowDice2.Visibility = Visibility.Visible; ucShowDice3.Visibility = Visibility.Visible;
                ucShowDice4.Visibility = Visibility.Visible; ucShowDice5.Visibility = Visibility.Visible;
                ucShowDice6.Visibility = Visibility.Visible; ucShowDice7.Visibility = Visibility.Visible;
                ucShowDice8.Visibility = Visibility.Visible; ucShowDice9.Visibility = Visibility.Visible;
                ucShowDice10.Visibility = Visibility.Visible; ucShowDice11.Visibility = Visibility.Hidden;
                ucShowDice12.Visibility = Visibility.Hidden;
                Canvas.SetLeft(ucShowDice1, 257);
                Canvas.SetLeft(ucShowDice2, 455);
                Canvas.SetLeft(ucShowDice3, 59);
                Canvas.SetLeft(ucShowDice4, 653);
                Canvas.SetLeft(ucShowDice5, 59);
                Canvas.SetLeft(ucShowDice6, 257);
                Canvas.SetLeft(ucShowDice7, 455);
                Canvas.SetLeft(ucShowDice8, 653);
                // With ten, dice 9 and 10 take the middle positions 257 and 455.
                Canvas.SetLeft(ucShowDice9, 257);
                Canvas.SetLeft(ucShowDice10, 455);
            }
            if (diceNumber == 11)
            {
                ucShowDice1.Visibility = Visibility.Visible;
                ucShowDice2.Visibility = Visibility.Visible; ucShowDice3.Visibility = Visibility.Visible;
                ucShowDice4.Visibility = Visibility.Visible; ucShowDice5.Visibility = Visibility.Visible;
                ucShowDice6.Visibility = Visibility.Visible; ucShowDice7.Visibility = Visibility.Visible;
                ucShowDice8.Visibility = Visibility.Visible; ucShowDice9.Visibility = Visibility.Visible;
                ucShowDice10.Visibility = Visibility.Visible; ucShowDice11.Visibility = Visibility.Visible;
                ucShowDice12.Visibility = Visibility.Hidden;
                Canvas.SetLeft(ucShowDice1, 257);
                Canvas.SetLeft(ucShowDice2, 455);
                Canvas.SetLeft(ucShowDice3, 59);
                Canvas.SetLeft(ucShowDice4, 653);
                Canvas.SetLeft(ucShowDice5, 59);
                Canvas.SetLeft(ucShowDice6, 257);
                Canvas.SetLeft(ucShowDice7, 455);
                Canvas.SetLeft(ucShowDice8, 653);
                // With eleven, dice 9 to 11 sit at 166, 365 and 563, 199 and then 198 apart.
                Canvas.SetLeft(ucShowDice9, 166);
                Canvas.SetLeft(ucShowDice10, 365);
                Canvas.SetLeft(ucShowDice11, 563);
            }
            if (diceNumber == 12)
            {
                ucShowDice1.Visibility = Visibility.Visible;
                ucShowDice2.Visibility = Visibility.Visible; ucShowDice3.Visibility = Visibility.Visible;
                ucShowDice4.Visibility = Visibility.Visible; ucShowDice5.Visibility = Visibility.Visible;
                ucShowDice6.Visibility = Visibility.Visible; ucShowDice7.Visibility = Visibility.Visible;
                ucShowDice8.Visibility = Visibility.Visible; ucShowDice9.Visibility = Visibility.Visible;
                ucShowDice10.Visibility = Visibility.Visible; ucShowDice11.Visibility = Visibility.Visible;
                ucShowDice12.Visibility = Visibility.Visible;
                Canvas.SetLeft(ucShowDice1, 257);
                Canvas.SetLeft(ucShowDice2, 455);
                Canvas.SetLeft(ucShowDice3, 59);
                Canvas.SetLeft(ucShowDice4, 653);
                Canvas.SetLeft(ucShowDice5, 59);
                Canvas.SetLeft(ucShowDice6, 257);
                Canvas.SetLeft(ucShowDice7, 455);
                Canvas.SetLeft(ucShowDice8, 653);
                Canvas.SetLeft(ucShowDice9, 59);
                Canvas.SetLeft(ucShowDice10, 257);
                Canvas.SetLeft(ucShowDice11, 455);
                Canvas.SetLeft(ucShowDice12, 653);
            }
        }
    }
}
