/*
 * Builds a cloud shape from randomly sized and placed overlapping ellipses, using the Random
 * passed in by the caller. Each ellipse gets its own gradient brush. The cloud's opacity follows
 * its distance factor.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Shapes;
using GamesEngine;
using Dragon.Interfaces;

namespace Dragon
{
    public partial class Cloud : Sprite, IBackGroundObject
    {
        public Cloud(Random Rand)
        {
            // Required to initialize variables
            InitializeComponent();
            AddRandomCludElements(Rand);
        }

        private void AddRandomCludElements(Random Rand)
        {
            // The upper bound of Next is exclusive, so a cloud has 3 to 7 ellipses.
            int ellipsesCount = Rand.Next(3, 8);
            for (int i = 0; i < ellipsesCount; i++)
            {
                Ellipse e = new Ellipse();
                e.Width = Rand.Next(40, 70);
                e.Height = Rand.Next(20, 40);
                // Left offsets of 0 to 39 and top offsets of 0 to 14 keep the ellipses overlapping
                // into one clump.
                e.Margin = new Thickness(Rand.Next(40), Rand.Next(15), 0, 0);
                e.Fill = GetLinearGradientBrush();
                e.Opacity = 1;
                LayoutRoot.Children.Add(e);
            }
        }

        private LinearGradientBrush GetLinearGradientBrush()
        {
            GradientStop lightGray = new GradientStop();
            lightGray.Color = Colors.LightGray;

            GradientStop white = new GradientStop();
            white.Color = Colors.White;
            white.Offset = 0.5;

            // The white stop sits at 0.5 and light gray at the default offset 0. The brush
            // therefore shades from light gray to white halfway along its 75-degree axis, then
            // stays white.
            GradientStopCollection clrStopCollection = new GradientStopCollection();
            clrStopCollection.Add(white);
            clrStopCollection.Add(lightGray);
            return new LinearGradientBrush(clrStopCollection, 75);
        }
        private double _distanceFactor;
        public double DistanceFactor
        {
            get
            {
                return _distanceFactor;
            }
            set 
            {
                _distanceFactor = value;
                // Opacity is the distance factor itself, so a factor of 0.4 draws the cloud at 40%
                // opacity.
                Opacity = _distanceFactor; 
            }
        }
    }
}
