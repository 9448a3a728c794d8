/*
 * Implements an enemy balloon that zigzags vertically while moving via MoveForword. While alive it
 * fires arrows at a target through the OnShooting event. Its health is stored in an EnergyBar
 * child, so the bar must exist before Energy is read or written. After taking damage at zero
 * energy it explodes once, falls, and raises OnExpired after clearing its own visuals.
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
    public partial class EnemyBaloon : Sprite, IEnemyShip
    {
        
        private Random Rand;
        private DateTime LastShotTime ;
       
        private TextBlock DebugText = new TextBlock();

        public event ShootingEventHandler OnShooting;
        public event EventHandler OnExpired;

        EnergyBar energyBar;
        /// <summary>
        /// Reads and writes go straight to energyBar. The constructor creates it via AddEnergyBar
        /// with a starting value of 20.
        /// </summary>
        double Energy
        {
           
            get
            {
                return energyBar.Energy;
            }
            set
            {
                energyBar.Energy = value;
            }

        }
        
        /// <summary>
        /// Set once by Explode. It switches movement to falling and stops shooting.
        /// </summary>
        bool exploded;

        public EnemyBaloon()
        {
            InitializeComponent();
            LayoutRoot.Children.Add(DebugText); // For Debug Purposes
            exploded = false;
            Rand = new Random();
            CollisionRadius = 50;
            Angle = 220;

            AddEnergyBar(20, true);
            Speed = 1;
            LastShotTime = DateTime.Now;


        }

        private void AddEnergyBar(double Energy, bool keepVisible)
        {
             energyBar = new EnergyBar(Energy, keepVisible);
            LayoutRoot.Children.Add(energyBar);
        }

        public override void  collided(Sprite CollidedWith)
        {
            base.collided(CollidedWith);
            // Damage is applied only while energy is positive. The explosion happens on the first
            // hit that arrives after energy has dropped to zero or below.
            if (Energy > 0)
            {
                Energy -= CollidedWith.CollisionDamageValue;
            }
            else
                Explode();            
            
        }
        private void Explode()
        {
            // The flag makes the storyboard and the flames happen only once. Zeroing
            // CollisionRadius also shrinks the range used in UpdateShooting.
            if (!exploded)
            {
                exploded = true;
                CollisionRadius = 0;
                explodStoryboard.Begin(); 

                int numOfBroken = Rand.Next(5, 20); // How many part the ship break
                AddFlame();
            }
        }

        private void AddFlame()
        {
            // Adds 10 flames at random positions inside the balloon's layout, with X from 30 to 59
            // and Y from 0 to 49.
            for (int i = 0; i < 10; i++)
            {
                GamesEngine.Sprite flame = new Flame();
                flame.X = Rand.Next(30, 60);
                flame.Y = Rand.Next(50);
                
                LayoutRoot.Children.Add(flame);
            }
        }

        public override void UpdateState(Sprite Target)
        {
            base.UpdateState(Target);
            UpdtePosition(this.GameSpeed);
            UpdateShooting(Target);
            UpdateEnergy();
        }

        private void UpdateEnergy()
        {
        }

        private void UpdateShooting(Sprite Target)
        {
         
            // Shoots only while its centre X is between 0 and 750. The check uses vertical
            // distance only: the square root of a square is the absolute gap. With a radius of 50
            // and a target radius of 20, it fires when the Y gap is under 70, and at most once
            // every 2 seconds.
            if (CenterPoint.X < 750 && CenterPoint.X > 0)
            {
                double distance = Y - Target.Y;
                distance = Math.Sqrt(distance * distance);
                double maxdistance = CollisionRadius + Target.CollisionRadius;

                if (distance < maxdistance)
                {
                    if (!exploded && DateTime.Now - LastShotTime > TimeSpan.FromSeconds(2))
                    {
                        Shoot(Target);
                    }
                }
            }
        }

        private void UpdtePosition(double GameSpeed)
        {
            if (!exploded)
            {
                // The balloon bounces between Y 20 and 300 by flipping its angle between 130 and
                // 220.
                if (Y < 20)
                {
                    Angle = 130;
                }
                if (Y > 300)
                {
                    Angle = 220;
                }
                if (X < -100)
                {
                    Expired();
                }
                MoveForword();
            }
            else
            {
                // A falling balloon drifts left by GameSpeed and down by 3 per update until Y
                // passes 600.
                Angle = 100;
                MoveLeft(GameSpeed);
                MoveDown(3);
                if (Y > 600)
                {
                    Expired();
                }

            }

        }

        private void Expired()
        {
            // Removes all children, including the energy bar and flames, before telling listeners
            // to drop the balloon.
            LayoutRoot.Children.Clear();
            if (OnExpired != null)
            {
                OnExpired(this, EventArgs.Empty);
            }
        }

        public void Shoot(Sprite Target)
        {
            // The timer resets even when no one listens, which delays the next shot attempt by 2
            // seconds.
            LastShotTime = DateTime.Now;
            if (OnShooting != null)
            {
                // Tell game to shoot
                Arrow arrow = new Arrow();
                // The arrow starts 50 units right of and 100 below the balloon's origin and is
                // aimed at the target's centre. The game adds it to play through
                // ShootingEventArgs.
                arrow.X = this.X + 50;
                arrow.Y = this.Y + 100 ;
                double SideA = Target.CenterPoint.X - arrow.X;               
                double SideB = Target.CenterPoint.Y - arrow.Y;
                arrow.Angle= MathHelper.GetAngle(SideA, SideB);
                OnShooting(this, new ShootingEventArgs(arrow));
            }
        }
    }
}
