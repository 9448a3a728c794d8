/*
 * Spawns bonus sprites at random heights every nine seconds, either one diamond or a row of five
 * gold coins, and tracks them in BonusList alongside LayoutRoot's children. The caller advances
 * every sprite per frame through UpdateState and clears the layer with InitLayer. Each sprite
 * leaves both collections when it raises OnExpired or OnCollision, and a collision also plays a
 * sound.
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
    public partial class BonusLayer : UserControl
    {
        /// <summary>
        /// Starts at DateTime.MinValue, so the first UpdateState call spawns a bonus at once.
        /// </summary>
        DateTime LastBonusTime;
        Random Rand = new Random();
        public List<Sprite> BonusList;

        public BonusLayer()
        {
            InitializeComponent();
            BonusList = new List<Sprite>();
        }

        internal void UpdateState(double GameSpeed)
        {
            // Iterates from the end so that a sprite removing itself through its events during
            // UpdateState does not shift the indices still to visit.
            for (int i = BonusList.Count - 1; i >= 0; i--)
            {
                BonusList[i].UpdateState(GameSpeed);
            }
            if ((DateTime.Now - LastBonusTime) > TimeSpan.FromSeconds(9))
            {
                AddBonus();
            }
        }

        private void AddBonus()
        {
            LastBonusTime = DateTime.Now;
            // Next(2) yields 0 or 1, choosing coins or a diamond with equal odds.
            switch (Rand.Next(2))
            {
                case 0:
                    AddGoldCoins();
                    break;
                case 1:
                    AddDiamond();
                    break;
            }
        }

        private void AddDiamond()
        {
            Diamond dia = new Diamond();
            dia.X = 750;
            // Next(350) yields heights 0 to 349.
            dia.Y = Rand.Next(350);
            dia.OnCollision += new EventHandler(Bonus_OnCollision);
            dia.OnExpired += new EventHandler(Bonus_OnExpired);


            BonusList.Add(dia);
            LayoutRoot.Children.Add(dia);
        }

        void AddGoldCoins()
        {
            int _count = 5;
            for (int i = 0; i < _count; i++)
            {
                GoldCoin g = new GoldCoin();
                // Places the coins in a row spaced 25 apart: x = 800, 825, 850, 875, 900.
                g.X = 800 + 25 * i;
                g.Y = Rand.Next(350);
                g.OnCollision += new EventHandler(Bonus_OnCollision);
                g.OnExpired += new EventHandler(Bonus_OnExpired);

                BonusList.Add(g);
                LayoutRoot.Children.Add(g);
            }
        }

        void Bonus_OnExpired(object sender, EventArgs e)
        {
            Sprite s = (Sprite)sender;
            RemoveSprite(s);
        }

        void Bonus_OnCollision(object sender, EventArgs e)
        {
            Sprite s = (Sprite)sender;
            // Stopping first lets a new collision start the sound again even if the previous one
            // is still playing.
            CollideSound.Stop();
            CollideSound.Play();
            RemoveSprite(s);
        }
        /// <summary>
        /// Removes the sprite from both BonusList and LayoutRoot so that the two stay in step.
        /// </summary>
        private void RemoveSprite(Sprite SpriteToRemove)
        {
            BonusList.Remove(SpriteToRemove);
            LayoutRoot.Children.Remove(SpriteToRemove);
            SpriteToRemove = null;
        }

        internal void InitLayer()
        {
            for (int i = BonusList.Count - 1; i >= 0; i--)
            {
                LayoutRoot.Children.Remove(BonusList[i]);
                BonusList.Remove(BonusList[i]);
            }
        }




    }
}
