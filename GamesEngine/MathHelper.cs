using System;
using System.Windows;

namespace GamesEngine
{
    public static class MathHelper
    {
        public static double GetDistance(Point a, Point b)
        {
            double dx = b.X - a.X;
            double dy = b.Y - a.Y;
            return Math.Sqrt(dx * dx + dy * dy);
        }

        /// <summary> the heading in degrees of the vector (sideA, sideB), as Sprite.Angle takes it </summary>
        public static double GetAngle(double sideA, double sideB)
        {
            return Math.Atan2(sideB, sideA) * 180 / Math.PI;
        }
    }
}
