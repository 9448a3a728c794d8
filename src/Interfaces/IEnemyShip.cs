/*
 * Enemy ships announce shooting through ShootingEventArgs and announce their expiry.
 */
using System;

namespace Dragon.Interfaces
{
    public delegate void ShootingEventHandler(object sender, ShootingEventArgs se);
    public interface IEnemyShip
    {
        event ShootingEventHandler OnShooting;
        event EventHandler OnExpired;

    }
}
