/*
 * Dragon head sprite with a collision radius of 20 and no behaviour of its own.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using GamesEngine;

namespace Dragon
{
    public partial class DragonHead : Sprite
    {
        public DragonHead()
        {
            // Required to initialize variables
            InitializeComponent();
            this.CollisionRadius = 20;
        }
    }
}
