/*
 * Overlay control with no logic of its own; Page shows it when the game loses focus and collapses
 * it when focus returns.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace Dragon
{
    public partial class ClickToPlayBlock : UserControl
    {
        public ClickToPlayBlock()
        {
            // Required to initialize variables
            InitializeComponent();
        }
    }
}
