/*
 * Start menu overlay whose Show and Hide only begin storyboards; Page wires StartGameBtn and calls
 * Hide on start and Show at game over.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace Dragon
{
    public partial class StartScreen : UserControl
    {
        public StartScreen()
        {
            InitializeComponent();
        }

        internal void Show()
        {
            ShowStoryboard.Begin();
        }

        internal void Hide()
        {
            HideStoryboard.Begin();
        }


    }
}
