/*
 * An enemy sprite that, on each update, moves toward a point 50 above the target's height and
 * fires a fireball through OnShooting. It fires when it is on screen, roughly level with the
 * target and at least 2.5 seconds past its last shot. Collisions drain its energy bar. The first
 * collision after energy reaches zero sets the exploded flag, which stops shooting and switches
 * movement to a fall. The dragon expires past the left edge or below 600: it clears its children
 * and raises OnExpired.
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
    public partial class EnemyDragon : Sprite, IEnemyShip
    {
        private bool exploded;
        private EnergyBar energyBar;

        private double Energy
        {
            get { return energyBar.Energy; }
            set { energyBar.Energy = value; }
        }

        public EnemyDragon()
        {
            InitializeComponent();
            this.CollisionRadius = 45;
            exploded = false;
            // Starting energy is 30, and the bar is hidden unless kept visible.
            AddEnergyBar(30, false);
            this.Speed = 1;
            this.flyStoryboard.Begin();
            // Starting the timer at creation makes the first shot wait 2.5 seconds.
            LastShotTime = DateTime.Now;
        }

        private void AddEnergyBar(double Energy, bool keepVisible)
        {
            energyBar = new EnergyBar(Energy, keepVisible);
            this.LayoutRoot.Children.Add(energyBar);
        }

        DateTime LastShotTime;
        public override void UpdateState(Sprite target)
        {
            base.UpdateState(target);

            // Movement uses the argument, while shooting uses base.Target.
            UpdtePosition(target);
            UpdateShooting(base.Target);
        }

        private void UpdateShooting(Sprite Target)
        {
            // Shooting is allowed only while the centre is strictly between X 0 and 750.
            if (this.CenterPoint.X < 750 && this.CenterPoint.X > 0)
            {
                double Ydistance = this.Y - Target.Y;
                // The square root of the square is the absolute difference. For example, Y 100
                // against a target at 160 gives 60, which fires only if it is below 45 plus the
                // target's radius.
                Ydistance = Math.Sqrt(Ydistance * Ydistance);
                double maxDistance = this.CollisionRadius + Target.CollisionRadius;
                if (Ydistance < maxDistance)
                {
                    if (!exploded && DateTime.Now - LastShotTime > TimeSpan.FromSeconds(2.5))
                    {
                        this.Shoot(Target);
                    }
                }
            }
        }

        public override void collided(Sprite CollidedWith)
        {
            base.collided(CollidedWith);
            // Energy is checked before subtracting, so it can go negative. For example, 30 energy
            // with damage 40 leaves -10, and the next collision explodes the dragon.
            if (this.Energy > 0)
            {
                this.energyBar.Energy -= CollidedWith.CollisionDamageValue;
            }
            else
            {
                this.Explode();
            }
        }
        public event ShootingEventHandler OnShooting = delegate { };
        private void Shoot(Sprite Target)
        {
            LastShotTime = DateTime.Now;
            if (this.OnShooting != null)
            {
                BigFireBall bfb = new BigFireBall();
                bfb.X = this.X;
                // The fireball starts at the dragon's X and 30 below its Y.
                bfb.Y = this.Y + 30;
                this.OnShooting(this, new ShootingEventArgs(bfb));
            }
        }

        private void UpdtePosition(Sprite target)
        {
            if (!exploded)
            {
                // The dragon only pushes itself left while X is above 500.
                if (this.X > 500)
                {
                    MoveLeft();
                }
                if (this.Y > target.Y - 50)
                {
                    MoveUp();
                }
                else
                {
                    MoveDown();
                }
                if (this.X < -100)
                {
                    Expired();
                }
            }
            else
            {
                // A wrecked dragon drifts left at game speed and drops 3 per update until it
                // passes Y 600.
                MoveLeft(base.GameSpeed);
                MoveDown(3);
                if (this.Y > 600)
                {
                    Expired();
                }
            }
        }

        private void Explode()
        {
            if (!exploded)
            {
                exploded = true;
                // A zero collision radius shrinks its hit area for later collision checks. The
                // flag makes repeat calls do nothing.
                this.CollisionRadius = 0;
                this.energyBar.Visibility = Visibility.Collapsed;
                this.explodStoryboard.Begin();
            }
        }

        public event EventHandler OnExpired = delegate { };
        private void Expired()
        {
            // The visuals are cleared before listeners are told the dragon expired.
            LayoutRoot.Children.Clear();
            if (OnExpired != null)
            {
                OnExpired(this, EventArgs.Empty);
            }
        }
    }
}
