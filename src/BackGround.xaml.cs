/*
 * Builds a parallax sky of nine clouds in three depth bands and scrolls them left on each update.
 * Each band moves at its own fraction of the game speed. The constructor fills BackgroundObjects
 * through AddClouds, and UpdateState walks that list once per call, wrapping anything that leaves
 * the left edge back to the right at a new random height.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Dragon.Interfaces;
using GamesEngine;

namespace Dragon
{
    public partial class BackGround : UserControl
    {
        /// <summary>
        /// A single Random serves initial placement, respawn heights and each Cloud's own
        /// construction.
        /// </summary>
        private Random Rand = new Random();
        List<Sprite> Clouds;
        /// <summary>
        /// Holds every object UpdateState moves; each entry must implement IBackGroundObject or the
        /// cast in UpdateState throws.
        /// </summary>
        List<Sprite> BackgroundObjects;

        public BackGround()
        {
            InitializeComponent();

            // Created before AddClouds because AddClouds appends the clouds to it at its end.
            BackgroundObjects = new List<Sprite>();
            AddClouds();
        }

        private void AddClouds()
        {
            Clouds = new List<Sprite>();

            Cloud cloud;
            //add 3 low altitude clouds  
            for (int i = 0; i < 3; i++)
            {
                cloud = GetNewCloud();
                cloud.Y = Rand.Next(500);
                cloud.X = Rand.Next(700);
                // DistanceFactor scales scroll speed: at GameSpeed 1.5 this band moves 0.45 per
                // update, slower than the farther bands.
                cloud.DistanceFactor = 0.3;
                Clouds.Add(cloud);
                LayoutRoot.Children.Add(cloud);
            }

            //add 3 higher altitude clouds
            for (int i = 0; i < 3; i++)
            {
                cloud = GetNewCloud();
                cloud.Y = Rand.Next(500);
                cloud.X = Rand.Next(700);
                cloud.DistanceFactor = 0.6;
                Clouds.Add(cloud);
                LayoutRoot.Children.Add(cloud);
            }

            //add 3 highest altitude clouds
            for (int i = 0; i < 3; i++)
            {
                cloud = GetNewCloud();
                cloud.Y = Rand.Next(500);
                cloud.X = Rand.Next(700);
                // Factor 1 makes this band move at the full game speed, e.g. 1.5 per update.
                cloud.DistanceFactor = 1;
                Clouds.Add(cloud);
                LayoutRoot.Children.Add(cloud);
            }

            BackgroundObjects.AddRange(Clouds);
        }

        internal Cloud GetNewCloud()
        {
            // The cloud receives the shared Random instead of making its own.
            Cloud cloud = new Cloud(Rand);
            cloud.Opacity = 0.9;
            return cloud;
        }

        internal void UpdateState(double GameSpeed)
        {
            foreach (Sprite bgObject in BackgroundObjects)
            {
                // Example: X 200, GameSpeed 1.5, factor 0.6 gives X 199.1 after one update.
                bgObject.X -= GameSpeed * ((IBackGroundObject)bgObject).DistanceFactor;

                // Once past -100 the object is placed at X 800 with a new Y from 0 to 499; X
                // itself is not randomized, so every respawn starts at the same horizontal spot.
                if (bgObject.X < -100)
                {
                    bgObject.X = 800;
                    bgObject.Y = Rand.Next(500);
                }
            }
        }
    }
}
