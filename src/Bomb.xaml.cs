/*
 * A bomb enemy that drifts down and to the left, expires when it leaves the 0 to 800 range on
 * either axis, and explodes on collision. A collision zeroes its collision values and starts the
 * explosion sound and storyboard. OnExpired is raised only when that storyboard's Completed event
 * fires, so the explosion plays out before the bomb is reported gone.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Dragon.Interfaces;
using GamesEngine;

namespace Dragon
{
    public partial class Bomb : Sprite, IEnemyShip
    {

        public event ShootingEventHandler OnShooting;
        public event EventHandler OnExpired;

        

        public Bomb()
        {
            InitializeComponent();

            this.Speed = 3;
            this.CollisionRadius = 10;
            this.CollisionDamageValue = 30;
            // Without this subscription a bomb that collided would never raise OnExpired, because
            // collided itself does not call Expired.
            this.ExplodStoryboard.Completed += new EventHandler(ExplodStoryboard_Completed);
        }

        void ExplodStoryboard_Completed(object sender, EventArgs e)
        {
            Expired();
        }

        public override void UpdateState(Sprite target)
        {
            base.UpdateState(target);

            MoveDown();

            MoveLeft(1);

            CheckExpired();
        }

        private void CheckExpired()
        {
            if (X > 800 || X < 0 || Y > 800 || Y < 0)
            {
                Expired();
            }
        }
        public override void collided(Sprite CollidedWith)
        {
            base.collided(CollidedWith);

            this.CollisionRadius = 0;
            this.CollisionDamageValue = 0;

            ExplodSound.Play();
            ExplodStoryboard.Begin();
        }

        void Expired()
        {
            if (OnExpired != null)
            {
                OnExpired(this, EventArgs.Empty);
            }

        }
    }
}
