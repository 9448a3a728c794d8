/*
 * Event data that carries the projectile sprite an enemy fires.
 */
using System;
using GamesEngine;

namespace Dragon
{
    public class ShootingEventArgs : EventArgs
    {
        public Sprite EnemyEmmo;

        public ShootingEventArgs(Sprite enemyEmmo)
        {
            this.EnemyEmmo = enemyEmmo;
        }
    }
}
