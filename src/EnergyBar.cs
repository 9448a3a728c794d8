/*
 * Draws an energy bar whose green width equals the current energy over a red bar of the initial
 * width. A bar that is not kept visible starts transparent and plays ShowStoryboard each time
 * Energy is set.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace Dragon
{
    public partial class EnergyBar : UserControl
    {

        

        public EnergyBar( double InitialSize, bool KeepVisible)
        {
            InitializeComponent();
            // Width and energy share one unit, so an initial energy of 200 gives a bar 200 wide.
            this.Width = InitialSize;
            _energy = InitialSize;
            GreenBar.Width = InitialSize;
            RedBar.Width=InitialSize;
            _KeepVisible = KeepVisible;
            if (!_KeepVisible)
            {
                this.Opacity = 0;
            }

        }
        bool _KeepVisible;
        double _energy;
        public double Energy
        {
            get
            { return _energy; }
            set
            {
                if (!_KeepVisible)
                {
                    ShowStoryboard.Begin();
                }
                // Zero or negative values clamp to 0, so setting -5 stores 0 and collapses the
                // green bar.
                if (value > 0)
                {
                    _energy = value;
                    GreenBar.Width = value;
                }
                else
                {
                    _energy = 0;
                    GreenBar.Width = 0;
                }
            
            }
        }
    }
}
