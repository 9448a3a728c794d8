/*
 * Score and status panel that shows the score as text and draws bars for fireballs and energy. The
 * score lives only in ScoreText, so adding to it reads the displayed number back.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Dragon
{
    public partial class GameBoard : UserControl
    {
        private const double MAX_ENERGY_LEVEL = 165;

        public double FireBallsLevel
        {
            // Five pixels per fireball, so level 3 gives a width of 15.
            set { this.FireBallLevelInd.Width = value * 5; }
        }

        public double Energy
        {
            set
            {
                // A value of zero or less is ignored, so the last positive reading stays on
                // screen.
                if (value > 0)
                {
                    EnergyText.Text = value.ToString();
                    // The cover hides the spent part of the bar: energy 100 leaves a 65-wide cover
                    // over the 165 maximum.
                    this.energyCoverRect.Width = MAX_ENERGY_LEVEL - value;
                }
            }
        }

        public GameBoard()
        {
            InitializeComponent();
        }

        internal void AddScore(int ScoreToAdd)
        {
            // ScoreText must hold an integer, or Convert.ToInt32 throws.
            int totalScore = Convert.ToInt32(ScoreText.Text) + ScoreToAdd;
            ScoreText.Text = totalScore.ToString();
        }

        

        internal void UpdateState(double energy, double fireBallsLevel)
        {
            FireBallsLevel = fireBallsLevel;
            Energy = energy;
        }

        internal void InitGameBoard()
        {
            ScoreText.Text = (0).ToString();
        }
    }
}
