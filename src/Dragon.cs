/*
 * Builds and drives the player's dragon: a body sprite and a head sprite kept in DragonBodyParts,
 * plus the fireballs it spits. Each UpdateState call does two things. It refills the fireball
 * level or spends it on a shot, and it moves exactly one body part before stepping to the next
 * one. Fireballs remove themselves from the list and the layout when they raise OnExpired.
 * Collisions lower Energy and play the body's collide storyboard, which clears IsColliding when it
 * finishes.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using GamesEngine;

namespace Dragon
{
	public partial class Dragon : UserControl
	{
		public bool ShootingMode
        {
            get;
            set;
        }
        /// <summary> the Level of balls Left to shoot (is refreshed by time)</summary>
        public double FireBallsLevel { get; set; }
        /// <summary>
        /// Upper limit for FireBallsLevel; the level refills to this value after each idle update
        /// and on restart.
        /// </summary>
        private double MAX_FireBallsLevel = 20;

        private System.Random Rand;
        public List<Sprite> DragonBodyParts;
        public List<Sprite> FireBalls;
        /// <summary>
        /// Index of the part that the next UpdateState moves; it counts down and wraps from below
        /// zero to the last index.
        /// </summary>
        int currentPart; // will be the dragon body parts Index number
        public DragonHead dragonHead;
        public DragonBody dragonBody;
        private double dragonSpeed;

        private DateTime LastShootingTime { get; set; }

        public double Energy { get; set; }

        TextBlock DebugText = new TextBlock();

        public Dragon()
        {
            InitializeComponent();
            Rand = new Random();
            dragonHead = new DragonHead();
            dragonBody = new DragonBody();            
            FireBalls = new List<Sprite>();
           DragonBodyParts = new List<Sprite>();          
            
            InitDragon();
            AddDragonBodyElements();
            
        }

        /// <summary> Resets everything for restarting the game</summary>
        internal void InitDragon()
        {
            ShootingMode = false;
            LastShootingTime = DateTime.Now;
            dragonSpeed = 7;
            Energy = 165;
            FireBallsLevel = MAX_FireBallsLevel;
            // When called from the constructor the list is still empty, so this gives -1;
            // UpdateState turns that into the last index on its first call.
            currentPart = DragonBodyParts.Count - 1;
        }


        /// <summary>
        /// The body is added before the head, so the body sits at index 0 and the head at index 1,
        /// the last index, which is the one that follows the mouse.
        /// </summary>
        private void AddDragonBodyElements()
        {
            AddBody();
            AddHead();

            LayoutRoot.Children.Add(DebugText);//DEBUG
        }

        private void AddDragonElement( Sprite DragonElement)
        {
            DragonBodyParts.Add(DragonElement);
            LayoutRoot.Children.Add(DragonElement);
        }

        private void AddHead()
        {
            dragonHead = new DragonHead();
            dragonHead.Speed = dragonSpeed;
            dragonHead.X = -100;
            AddDragonElement(dragonHead);
        }

        private void AddBody()
        {
            dragonBody = new DragonBody();
            dragonBody.Speed = dragonSpeed;
            dragonBody.X = -100;
            // Clears IsColliding when the hit animation ends, so collided can start it again.
            dragonBody.CollideStoryboard.Completed += new EventHandler(CollideStoryboard_Completed);
            AddDragonElement(dragonBody);
            
        }

        void CollideStoryboard_Completed(object sender, EventArgs e)
        {
            dragonBody.IsColliding = false;
        }

        public void StartShooting()
        {
            ShootingMode = true;
        }

        public void StopShooting()
        {
            ShootingMode = false;
        }

        internal void UpdateState(Point MousePosition)
        {
            
            // SHOOTING STATE
            if (!ShootingMode)
            {
                // While the player is not shooting, the level refills by 1 per update until it
                // reaches MAX_FireBallsLevel, which is 20.
                if (FireBallsLevel < MAX_FireBallsLevel)
                    FireBallsLevel += 1;
            }
            else
            {
                // Shots are spaced more than 40 ms apart and each costs one level, so a full level
                // gives 20 shots before firing stops.
                if (FireBallsLevel > 0 && DateTime.Now - LastShootingTime > TimeSpan.FromMilliseconds(40))
                {
                    if (FireBallsLevel > 0)
                        FireBallsLevel -= 1;
                    Fire();
                }
                    
            }


            // MOVING STATE
            if (currentPart < 0)
                currentPart = DragonBodyParts.Count - 1;

            Point pointToFollow;
            // The last part (the head) chases a point 25 units left of the mouse. Every other part
            // chases a point 40 left of and 15 below the centre of the part after it in the list,
            // so the parts trail one another.
            if (currentPart == DragonBodyParts.Count - 1)
                pointToFollow = new Point(MousePosition.X - 25, MousePosition.Y);
            else
                pointToFollow = new Point(DragonBodyParts[currentPart + 1].CenterPoint.X - 40, DragonBodyParts[currentPart + 1].CenterPoint.Y + 15);

            Sprite currentBodyPart = DragonBodyParts[currentPart];
            UpdateBodyPartState(currentBodyPart, pointToFollow);
            // Only one part moves per call. With two parts, the head moves, then the body, then
            // the index wraps back to the head.
            currentPart--;

            UpdateFireBallState();
        }

        private void UpdateFireBallState()
        {
            // The loop runs from the end of the list, so a ball that fireBall_OnExpired removes
            // during its own update does not shift the balls not yet visited.
            for (int i = FireBalls.Count - 1; i >= 0; i--)
            {
                FireBalls[i].UpdateState();
            }

        }

        private static void UpdateBodyPartState(Sprite BodyPart, Point pointToFollow)
        {

            // A part within 5 units of its target stays still. Otherwise it turns toward the
            // target and steps forward. For example, a target at (100,50) and a centre at (40,50)
            // give SideA 60 and SideB 0.
            if (MathHelper.GetDistance(pointToFollow, BodyPart.CenterPoint) > 5)
            {
                double SideA = pointToFollow.X - BodyPart.CenterPoint.X;
                double SideB = pointToFollow.Y - BodyPart.CenterPoint.Y;
                BodyPart.Angle = MathHelper.GetAngle(SideA, SideB);
                BodyPart.MoveForword();
            }
            else
            {
            }
        }
        private void Fire()
        {
            LastShootingTime = DateTime.Now;
            FireBall fireBall = new FireBall();

            fireBall.X = dragonHead.CenterPoint.X + 15;
            fireBall.Y = dragonHead.CenterPoint.Y;
            // Random.Next excludes the upper bound, so the spread is -3 to 2.
            fireBall.Angle = Rand.Next(-3, 3);
            fireBall.OnExpired += new EventHandler(fireBall_OnExpired);
            FireBalls.Add(fireBall);
            LayoutRoot.Children.Add(fireBall);
        }

        void fireBall_OnExpired(object sender, EventArgs e)
        {
            FireBall fireBall = (FireBall)sender;
            FireBalls.Remove(fireBall);
            LayoutRoot.Children.Remove(fireBall);
            fireBall = null;
        }

        internal void collided(Sprite enemy)
        {
            // Enemies with zero or negative damage are ignored. Energy starts at 165 in
            // InitDragon.
            if (enemy.CollisionDamageValue > 0)
            {
                Energy -= enemy.CollisionDamageValue;
                // The storyboard is not restarted while a previous hit animation is still playing.
                if (!dragonBody.IsColliding)
                {
                    dragonBody.IsColliding = true;
                    dragonBody.CollideStoryboard.Begin();
                }

            }
        }
	}
}
