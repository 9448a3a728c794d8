/*
 * Dragon body sprite with a collision radius of 30 that starts its tail and wing animations as
 * soon as it is built.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using GamesEngine;

namespace Dragon
{
    public partial class DragonBody : Sprite
    {
        public DragonBody()
        {
            InitializeComponent();
            this.CollisionRadius = 30;
            this.TailStoryboard.Begin();
            this.wingsStoryboard.Begin();
        }
    }
}
