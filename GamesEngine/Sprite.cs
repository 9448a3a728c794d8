/*
 * Sprite keeps its position in the Canvas attached Left and Top values, so X and Y read and write
 * those values rather than fields of its own. The move methods shift X or Y by Speed or by a given
 * distance, and MoveForword steps Speed along Angle. Collides treats each sprite as a circle of
 * CollisionRadius around CenterPoint. collided raises OnCollision, and the UpdateState overloads
 * only store the game speed or the target for subclasses to act on.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace GamesEngine
{
    /// <summary> A moving part of the game; it sits in a layer's Canvas at X, Y </summary>
    public class Sprite : UserControl
    {
        private double angle;

        public double X
        {
            get { return Canvas.GetLeft(this); }
            set { Canvas.SetLeft(this, value); }
        }

        public double Y
        {
            get { return Canvas.GetTop(this); }
            set { Canvas.SetTop(this, value); }
        }

        /// <summary> the heading in degrees: 0 is right, 90 is down </summary>
        public virtual double Angle
        {
            get { return angle; }
            set { angle = value; }
        }

        public double Speed { get; set; }
        public double CollisionRadius { get; set; }
        public double CollisionDamageValue { get; set; }
        public int CollisionValue { get; set; }
        public double GameSpeed { get; set; }
        public Sprite Target { get; set; }
        public bool IsColliding { get; set; }

        public Point CenterPoint
        {
            get { return new Point(X + ActualWidth / 2, Y + ActualHeight / 2); }
        }

        public event EventHandler OnCollision;

        public void MoveForword()
        {
            // Angle is in degrees, so it is turned into radians first. For example, with Angle 90
            // and Speed 5, the cosine is about 0 and the sine is 1, so X barely moves and Y grows
            // by 5, which is downward.
            double radians = Angle * Math.PI / 180;
            X += Speed * Math.Cos(radians);
            Y += Speed * Math.Sin(radians);
        }

        public void MoveLeft()
        {
            MoveLeft(Speed);
        }

        public void MoveLeft(double distance)
        {
            X -= distance;
        }

        public void MoveUp()
        {
            Y -= Speed;
        }

        public void MoveDown()
        {
            MoveDown(Speed);
        }

        public void MoveDown(double distance)
        {
            Y += distance;
        }

        public virtual void UpdateState()
        {
        }

        public virtual void UpdateState(double gameSpeed)
        {
            GameSpeed = gameSpeed;
        }

        public virtual void UpdateState(Sprite target)
        {
            Target = target;
        }

        /// <summary> a radius of 0 switches the sprite's collisions off </summary>
        public bool Collides(Sprite other)
        {
            // The test is strict. With radii 10 and 15 and centres 24 apart, 24 < 25, so the
            // sprites collide; at exactly 25 apart they do not.
            return CollisionRadius > 0 && other.CollisionRadius > 0
                && MathHelper.GetDistance(CenterPoint, other.CenterPoint) < CollisionRadius + other.CollisionRadius;
        }

        /// <summary>
        /// The collidedWith argument is not passed on: handlers get this sprite as sender and empty
        /// event args.
        /// </summary>
        public virtual void collided(Sprite collidedWith)
        {
            if (OnCollision != null)
            {
                OnCollision(this, EventArgs.Empty);
            }
        }
    }
}
