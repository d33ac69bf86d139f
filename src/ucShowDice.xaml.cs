/*
 * Draws one die. A value from Roll or DieValue loads a face image chosen by face set and value,
 * and the parent window is told to rebuild its result. The face set and the highest value are read
 * from AppCurrentContext, so every die shares them, and one static Random serves all dice. The
 * inner grid is sized from the parent's grid when MyParentWindow is set, otherwise from this
 * control's own width, and is sized again each time the die becomes visible.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Interop;
using System.Windows.Threading;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using Microsoft.Win32;

namespace RollTheDice
{
    /// <summary>
    /// Interaction logic for ucShowDice.xaml
    /// </summary>
    public partial class ucShowDice : UserControl
    {
        /// <summary>
        /// One generator serves every die, so twelve dice rolled together draw from a single
        /// sequence.
        /// </summary>
        private static Random random = new Random();
        private System.Windows.Media.Color backColor;
        private int dieSize;
        private int dieValue;
        private AppTools tools;
        private RollTheDice.MainWindow myParentWindow;

        public RollTheDice.MainWindow MyParentWindow
        {
            get { return myParentWindow; }
            set { myParentWindow = value; }
        }

        /// <summary>
        /// A value from 1 to 10 loads that face into the matching image and clears the others. A
        /// value of 0 returns before the parent is told, so MyParentWindow must be set before any
        /// non-zero value is assigned.
        /// </summary>
        public int DieValue
        {
            get { return dieValue; }
            set 
            { 
                dieValue = value;
                if (dieValue == 0) return;
                // foreach casts each child of grid1 to Image, so grid1 must hold only images. The
                // old face is cleared first, so a value above 10 leaves the die blank but still
                // updates the parent.
                foreach (Image img in grid1.Children) { img.Source = null; }
                switch (dieValue) 
                {
                    case 1: img1.Source = DiceFaceImage(); break;
                    case 2: img2.Source = DiceFaceImage(); break;
                    case 3: img3.Source = DiceFaceImage(); break;
                    case 4: img4.Source = DiceFaceImage(); break;
                    case 5: img5.Source = DiceFaceImage(); break;
                    case 6: img6.Source = DiceFaceImage(); break;
                    case 7: img7.Source = DiceFaceImage(); break;
                    case 8: img8.Source = DiceFaceImage(); break;
                    case 9: img9.Source = DiceFaceImage(); break;
                    case 10: img10.Source = DiceFaceImage(); break;
                }
                this.myParentWindow.UpdateResult();
            }
        }

        public ucShowDice()
        {
            InitializeComponent();
            tools = new AppTools();
            this.Loaded += new RoutedEventHandler(ShowDice_Loaded);
            backColor = System.Windows.Media.Colors.White;
            dieSize = 0;
            UpdateControlSize();
            this.IsVisibleChanged += new DependencyPropertyChangedEventHandler(ucShowDice_IsVisibleChanged);
        }

        void ucShowDice_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if ((bool)e.NewValue == true) { UpdateControlSize(); }
        }

        private void ShowDice_Loaded(object sender, RoutedEventArgs e)
        {
        }

        public void SetBackgroundColor(System.Windows.Media.Color c)
        {
            backColor = c;
            grid1.Background = new SolidColorBrush(c);
        }

        private void UpdateControlSize()
        {
            if (this.myParentWindow == null)
            {
                // With no parent yet, the grid takes 90% of ActualWidth, which is 0 before layout.
                grid1.Width = (this.ActualWidth * 90) / 100;
                grid1.Height = (this.ActualWidth * 90) / 100;
            }
            else
            {
                // With a parent, the grid is a square at 80% of the parent grid1's Width: a Width
                // of 200 gives a 160 by 160 grid.
                grid1.Width = (myParentWindow.grid1.Width * 80) / 100;
                grid1.Height = (myParentWindow.grid1.Width * 80) / 100;
            }
        }

        public string Face
        {
            get
            {
                // Every die reads and writes the same context value, so setting Face on one die
                // sets it for all.
                return AppCurrentContext.GetInstance().DiceFace;
            }
            set
            {
                AppCurrentContext.GetInstance().DiceFace = value;
            }
        }

        public void Roll()
        {
            // Next excludes its upper bound, hence the +1: a RollUpTo of 6 gives values 1 to 6.
            DieValue = random.Next(1, AppCurrentContext.GetInstance().RollUpTo + 1);
        }

        private ImageSource DiceFaceImage()
        {
            // A Face of "dice1" and a DieValue of 3 give "RollTheDice.images.dice1.face3.png".
            string imgpath = "RollTheDice.images." + Face + ".face" + DieValue + ".png"; 
            return tools.GetImageResource(imgpath);
        }
    }
}
