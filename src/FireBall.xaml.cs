/*
 * Player projectile that moves forward at speed 5 and expires 650 ms after creation or on any
 * collision, reporting through OnExpired so its owner can remove it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using GamesEngine;

namespace Dragon
{
    public partial class FireBall : Sprite
    {
        bool IsExploading { get; set; }
        DateTime BurningStart; 

        public FireBall()
        {
            InitializeComponent();
            InitFireBall();
        }

        private void InitFireBall()
        {
            Speed = 5;
            CollisionRadius = 10;
            // Each hit subtracts this from the target's energy, as in EnemyZeplin.collided.
            CollisionDamageValue = 1;
            BurningStart = DateTime.Now;
        }

        private void Expload()
        {
            if (OnExpired != null)
            {
                this.OnExpired(this, new EventArgs());
            }
        }

        public event EventHandler OnExpired;

        public override void UpdateState()
        {
            base.UpdateState();

            TimeSpan BurningTime = DateTime.Now - BurningStart;
            // Example: a fireball created at t and updated at t+700 ms raises OnExpired on that
            // update.
            if (!IsExploading && BurningTime > TimeSpan.FromMilliseconds(650))
            {
                Expload();
            }

            MoveForword();
        }

        /// <summary>
        /// Any collision ends the fireball at once, after the base handling.
        /// </summary>
        public override void collided(Sprite collidedWith)
        {
            base.collided(collidedWith);

            Expload();
        }
    }
}
