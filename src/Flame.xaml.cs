using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using GamesEngine;

namespace Dragon
{
    public partial class Flame : Sprite
    {
        public Flame()
        {
            // Required to initialize variables
            InitializeComponent();
            // start the fire in random time to deviate fires
            burnStoryboard.BeginTime = TimeSpan.FromMilliseconds(new Random().Next(1000));
            burnStoryboard.Begin();
        }
    }
}
