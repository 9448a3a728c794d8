/*
 * Hosts enemy ships and their projectiles, spawning one random enemy type every ten seconds and
 * advancing each sprite per update against the dragon's body. Enemies and EnemiesEmmo are public
 * so Page can hold these same list instances for collision checks. Sprites leave through their
 * OnExpired event, which removes them from both lists and from the visual tree. Projectiles arrive
 * through each enemy's OnShooting event, and InitLayer resets everything before a round.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using GamesEngine;
using Dragon.Interfaces;

namespace Dragon
{
    public partial class EnemyLayer : UserControl
    {
        private Random Rand;
        public List<Sprite> Enemies;
        public List<Sprite> EnemiesEmmo;
        /// <summary>
        /// Until InitLayer sets it this is the default DateTime, so the elapsed-time check in
        /// UpdateState would pass at once.
        /// </summary>
        private DateTime LastEnemyCreationTime;

        public EnemyLayer()
        {
            InitializeComponent();
            Rand = new Random();
            Enemies = new List<Sprite>();
            EnemiesEmmo = new List<Sprite>();
        }

        private void AddDebugText()
        {
            // debugText is the field declared further down; InitLayer clears LayoutRoot first, so
            // it is re-added on every reset.
            LayoutRoot.Children.Add(debugText);
        }

        private void Enemy_OnExpired(object sender, EventArgs e)
        {
            Sprite SpriteToRemove = (Sprite)sender;
            RemoveSprite(SpriteToRemove);
        }

        /// <summary>
        /// One handler serves both enemies and projectiles, so the sprite is removed from both
        /// lists; List.Remove on an absent item just returns false.
        /// </summary>
        private void RemoveSprite(Sprite SpriteToRemove)
        {
            EnemiesEmmo.Remove(SpriteToRemove);
            Enemies.Remove(SpriteToRemove);
            LayoutRoot.Children.Remove(SpriteToRemove);
            SpriteToRemove = null;
        }

        private void enemy_OnShooting(object sender, ShootingEventArgs e)
        {
            // Subscribing here lets the projectile remove itself through the same path as enemies
            // when it expires.
            Sprite EnemyEmmo = e.EnemyEmmo;
            ((IEnemyShip)EnemyEmmo).OnExpired += Enemy_OnExpired;
            EnemiesEmmo.Add(EnemyEmmo);
            LayoutRoot.Children.Add(EnemyEmmo);
        }

        internal void UpdateState(Dragon dragon, double GameSpeed)
        {
            // Counting down keeps lower indices valid when an update raises OnExpired and
            // RemoveSprite drops the current element, as EnemyZeplin does when it leaves the
            // screen.
            for (int i = Enemies.Count - 1; i >= 0; i--)
            {
                Enemies[i].GameSpeed = GameSpeed;
                Enemies[i].UpdateState(dragon.dragonBody);
            }

            for (int i = EnemiesEmmo.Count - 1; i >= 0; i--)
            {
                EnemiesEmmo[i].GameSpeed = GameSpeed;
                EnemiesEmmo[i].UpdateState(dragon.dragonBody);
            }

            // Each AddEnemy method resets LastEnemyCreationTime, so at most one enemy appears per
            // ten seconds.
            if (DateTime.Now - LastEnemyCreationTime > TimeSpan.FromSeconds(10))
            {
                CreateNewEnemy();
            }

        }

        private void CreateNewEnemy()
        {
            // Next(3) returns 0, 1 or 2, so each enemy type is equally likely and the default
            // branch never runs.
            int selectedEnemy = Rand.Next(3);

            switch (selectedEnemy)
            {
                case 0:
                    AddEnemyZeplin();
                    return;
                case 1:
                    AddEnemyBaloon();
                    return;
                case 2:
                    AddEnemyDragon();
                    return;
                default:
                    break;
            }
        }

        private void AddEnemyDragon()
        {
            LastEnemyCreationTime = DateTime.Now;

            EnemyDragon enemy = new EnemyDragon();
            // The dragon enters at X 550, further in than the other two types at 850.
            enemy.X = 550;
            enemy.Y = Rand.Next(400);
            enemy.OnShooting += enemy_OnShooting;
            enemy.OnExpired += Enemy_OnExpired;
            Enemies.Add(enemy);
            LayoutRoot.Children.Add(enemy);
        }

        private void AddEnemyBaloon()
        {
            LastEnemyCreationTime = DateTime.Now;
            EnemyBaloon enemy = new EnemyBaloon();
            enemy.X = 850;
            enemy.Y = Rand.Next(400);
            enemy.OnShooting += enemy_OnShooting;
            enemy.OnExpired += Enemy_OnExpired;
            Enemies.Add(enemy);
            LayoutRoot.Children.Add(enemy);
        }

        private void AddEnemyZeplin()
        {
            LastEnemyCreationTime = DateTime.Now;
            EnemyZeplin enemy = new EnemyZeplin();
            enemy.X = 850;
            // The zeppelin always enters at the top edge, from where it drops bombs on targets
            // below.
            enemy.Y = 0;
            enemy.OnShooting += enemy_OnShooting;
            enemy.OnExpired += Enemy_OnExpired;
            Enemies.Add(enemy);
            LayoutRoot.Children.Add(enemy);
        }

        TextBlock debugText = new TextBlock();

        internal void InitLayer()
        {
            // Lists are cleared rather than replaced, because Page holds references to these same
            // instances and would lose sight of new lists.
            LayoutRoot.Children.Clear();
            Enemies.Clear();
            EnemiesEmmo.Clear();
            LastEnemyCreationTime = DateTime.Now;
            AddDebugText();
        }
    }
}
