/*
 * A fireball enemy that travels left, starts its Storyboard1 animation on creation, and signals
 * its removal through OnExpired. Each UpdateState call runs the base update, moves left, then
 * checks whether X has dropped below zero. A collision also raises OnExpired, after first
 * switching off the fireball's collision values.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using GamesEngine;
using Dragon.Interfaces;

namespace Dragon
{
    /// <summary> This is a better looking fireball </summary>
    public partial class BigFireBall : Sprite, IEnemyShip
	{
        public event ShootingEventHandler OnShooting;
		public event EventHandler OnExpired;

        public BigFireBall()
		{
			this.InitializeComponent();

            this.Speed = 5;
            this.CollisionRadius = 15;
            this.CollisionDamageValue = 40;
            this.Storyboard1.Begin();
		}

        public override void UpdateState(Sprite Target)
        {
            base.UpdateState(Target);

            MoveLeft();

            CheckExpired();
        }
         
        private void CheckExpired()
        {
            if (X < 0)
            {
                Expired();
            }
        }

        private void Expired()
        {
            if (OnExpired != null)
            {
                OnExpired(this, EventArgs.Empty);
            }
        }

        public override void collided(Sprite CollidedWith)
        {
            base.collided(CollidedWith);
            // Radius and damage are set to zero before OnExpired is raised, so the spent fireball
            // can deal no further damage through these values.
            this.CollisionRadius = 0;
            this.CollisionDamageValue = 0;
            Expired();

        }
    }
}
