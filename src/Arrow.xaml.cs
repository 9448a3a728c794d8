/*
 * Enemy arrow sprite that moves forward along its heading on every update and raises OnExpired
 * when it leaves the 0–800 square or collides. Setting Angle also rotates the ArrowAngle visual,
 * so the drawn arrow matches its direction of travel.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using GamesEngine;
using Dragon.Interfaces;

namespace Dragon
{
    public partial class Arrow : Sprite, IEnemyShip
    {
        public Arrow()
        {
            InitializeComponent();
            // Starting values are speed 5, collision radius 8 and collision damage 40.
            this.Speed = 5;
            this.CollisionRadius = 8;
            this.CollisionDamageValue = 40;
        }

        public override double Angle
        {
            get
            {
                return base.Angle;
            }
            set
            {
                base.Angle = value;
                // Copies the heading onto the XAML rotation so the picture turns with the movement
                // direction.
                ArrowAngle.Angle = value;

            }
        }

        public override void UpdateState(Sprite Target)
        {
            base.UpdateState(Target);
            this.MoveForword();
            CheckExpired();
        }

        private void CheckExpired()
        {
            // The bounds are strict: X 801 expires the arrow, X 0 does not.
            if (this.X > 800 || this.X < 0 ||
                    this.Y > 800 || this.Y < 0)
            {
                Expired();
            }
        }

        public event ShootingEventHandler OnShooting = delegate { };
        public event EventHandler OnExpired = delegate { };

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
            // Zeroes the radius and damage before expiring, so later checks see a sprite of zero
            // size and zero damage.
            this.CollisionRadius = 0;
            this.CollisionDamageValue = 0;
            Expired();
        }
    }
}
