/*
 * A collectible sprite that picks one of three colours at random when it is created. Each update
 * moves it left by the game speed, and once X goes below zero it raises OnExpired.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace Dragon
{
	public partial class Diamond : GamesEngine.Sprite
	{
		public event EventHandler OnExpired;
		
        public Diamond()
		{
			this.InitializeComponent();
            // Insert code required on object creation below this point.
            this.CollisionRadius = 20;
            Random rand = new Random();
            // Next(1, 4) excludes the upper bound, so it yields 1, 2 or 3; for example, 2 shows
            // the red diamond, sets CollisionValue to 10 and starts Storyboard2.
            switch (rand.Next(1, 4))
            {
                case 1:
                    this.BlueDiamond.Visibility = Visibility.Visible;
                    this.CollisionValue = 5;
                    Storyboard1.Begin();
                    break;
                case 2:
                    this.RedDiamond.Visibility = Visibility.Visible;
                    this.CollisionValue = 10;
                    Storyboard2.Begin();
                    break;
                case 3:
                    this.GreenDiamond.Visibility = Visibility.Visible;
                    this.CollisionValue = 15;
                    Storyboard3.Begin();
                    break;
                default:
                    break;
            }
		}

        public override void UpdateState(double gameSpeed)
        {
            base.UpdateState(gameSpeed);

            this.MoveLeft(gameSpeed);
            // OnExpired is raised on every update while X stays below zero, not only once.
            if (this.X < 0 )
            {
                if (OnExpired != null)
                {
                    OnExpired(this, EventArgs.Empty);
                }
            }
        }
	}
}
