/*
 * Gold coin collectible worth 1 that spins, scrolls left by the game speed on each update and
 * raises OnExpired while its X is below zero.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using GamesEngine;

namespace Dragon
{
    public partial class GoldCoin : Sprite
    {
        public event EventHandler OnExpired = delegate {};

        public GoldCoin()
        {
            // Required to initialize variables
            InitializeComponent();
            this.rotateStoryboard.Begin();
            this.CollisionValue = 1;
            this.CollisionRadius = 10;
        }

        public override void UpdateState(double gameSpeed)
        {
            base.UpdateState(gameSpeed);
            MoveLeft(gameSpeed);
            // This check runs on every update, so the event fires each time X is still negative.
            if (this.X < 0)
            {
                this.OnExpired(this, EventArgs.Empty);
            }
        }

    }
}
