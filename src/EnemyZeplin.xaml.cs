/*
 * An enemy airship that drifts left, drops a Bomb when its target is below it and horizontally
 * close, and loses energy on hits until it explodes, tilts and falls. Each update runs the base
 * update, then movement, then the shooting check. Leaving the screen raises OnExpired so the
 * owning layer removes it, and new bombs are handed out through OnShooting for the layer to place
 * and track.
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
    public partial class EnemyZeplin : Sprite, IEnemyShip
    {
        TextBlock DebugText = new TextBlock();

        private Random Rand;
        DateTime LastShotTime;

        EnergyBar energyBar;

        bool exploded;

        /// <summary>
        /// Energy lives in the EnergyBar, so AddEnergyBar must run before any read or write.
        /// </summary>
        private double Energy
        {
            get { return energyBar.Energy; }
            set { energyBar.Energy = value; }
        }

        public EnemyZeplin()
        {
            InitializeComponent();

            LayoutRoot.Children.Add(DebugText);
            exploded = false;
            Rand = new Random();
            CollisionRadius = 50;
            // Starts with 20 energy and a bar that stays visible.
            AddEnergyBar(20, true);
            Speed = 1;
            LastShotTime = DateTime.Now;

            // Next(1, 4) returns 1 to 3, picking one of three body colours; the default branch
            // never runs.
            int myColor = Rand.Next(1, 4);
            switch (myColor)
            {
                case 1:
                    GreenBody.Visibility = Visibility.Visible;
                    break;
                case 2:
                    YellowBody.Visibility = Visibility.Visible;
                    break;
                case 3:
                    BlueBody.Visibility = Visibility.Visible;
                    break;
                default:
                    break;
            }
        }

        private void AddEnergyBar(double Energy, bool keepVisible)
        {
            energyBar = new EnergyBar(Energy, keepVisible);
            LayoutRoot.Children.Add(energyBar);
        }

        public override void UpdateState(Sprite target)
        {
            base.UpdateState(target);
            UpdtePosition(GameSpeed);
            UpdateShooting(Target);
        }


        public override void collided(Sprite CollidedWith)
        {
            base.collided(CollidedWith);

            // Hits subtract damage while energy is positive; at damage 1 per fireball, 20 hits
            // bring energy to 0 and the 21st hit triggers Explode.
            if (Energy > 0)
            {
                Energy -= CollidedWith.CollisionDamageValue;
            }
            else
            {

                Explode();
            }
        }

        private void Explode()
        {
            if (!exploded)
            {
                // The flag makes Explode run its effects only once, however many further hits
                // arrive.
                exploded = true;
                // A zero radius shrinks the ship's collision reach and the sumRadii used for
                // shooting.
                CollisionRadius = 0;
                explodStoryboard.Begin();

                int flameAmount = Rand.Next(5, 20);
                AddFlame();
            }
        }

        private void AddFlame()
        {
            // Adds ten Flame sprites at random offsets within a 100 by 40 area of the ship's
            // layout.
            for (int i = 0; i < 10; i++)
            {

                var flame = new Flame();
                flame.X = Rand.Next(100);
                flame.Y = Rand.Next(40);
                LayoutRoot.Children.Add(flame);
            }
        }

        private void UpdateShooting(Sprite Target)
        {

            // Shooting is only considered while the ship's centre is on screen, between X 0 and
            // 750.
            if (CenterPoint.X < 750 && CenterPoint.X > 0)
            {

                // dx becomes the absolute horizontal distance; e.g. X 300 and target X 340 give
                // 40, which is in range when the two radii sum above 40.
                double dx = X - Target.X;
                dx = Math.Sqrt(dx * dx);
                double sumRadii = CollisionRadius + Target.CollisionRadius;

                // Y < Target.Y means the ship is above the target, since screen Y grows downward.
                if (dx < sumRadii && Y < Target.Y)
                {
                    // One-second cooldown between bombs, and none after exploding.
                    if (!exploded && DateTime.Now - LastShotTime > TimeSpan.FromSeconds(1))
                    {
                        Shoot(Target);
                    }
                }
            }
        }

        private void Shoot(Sprite Target)
        {
            // The cooldown restarts even when nobody listens to OnShooting.
            LastShotTime = DateTime.Now;

            if (OnShooting != null)
            {
                var myEmmo = new Bomb();
                myEmmo.X = CenterPoint.X;
                // The bomb starts 50 units below the ship's centre.
                myEmmo.Y = CenterPoint.Y + 50;
                OnShooting(this, new ShootingEventArgs(myEmmo));
            }
        }

        public event ShootingEventHandler OnShooting;

        private void UpdtePosition(double GameSpeed)
        {
            // Normal flight uses the parameterless MoveLeft; after exploding it moves by GameSpeed
            // and sinks 3 per update.
            if (!exploded)
            {
                MoveLeft();

                // Fully past -100 on the left, the ship reports itself expired.
                if (X < -100)
                {
                    Expired();
                }
            }
            else
            {
                Angle = 100;

                MoveLeft(GameSpeed);
                MoveDown(3);

                // A wrecked ship expires once it falls below Y 600.
                if (Y > 600)
                {
                    Expired();
                }
            }
        }

        private void Expired()
        {
            if (OnExpired != null)
            {
                OnExpired(this, new EventArgs());
            }
        }

        public event EventHandler OnExpired;
    }
}
