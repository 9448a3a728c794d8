/*
 * Checks the game's sprite rules directly on new sprite objects, without the plug-in or any
 * frames: one UpdateState call is one step. Movement by angle, collision by radii, each enemy's
 * path and ammunition, destruction after enough hits and the diamond's value are each pinned to
 * exact numbers.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using Dragon;
using Dragon.Interfaces;
using GamesEngine;
using Xunit;

namespace DragonTests
{
    /// <summary> The rules that play rests on, through the game's own sprites </summary>
    public class RuleTests
    {
        [Fact]
        public void Sprites_MoveByTheirAngle_RightIsZeroDownIsNinety()
        {
            FireBall fireBall = new FireBall();
            fireBall.X = 100;
            fireBall.Y = 100;
            // A new fireball has angle 0 and steps 5 to the right per update.
            fireBall.UpdateState();
            Assert.Equal(105, fireBall.X, 9);
            Assert.Equal(100, fireBall.Y, 9);

            // GetAngle(0, 1) is atan2(1, 0) = 90°, so the next step goes 5 down.
            fireBall.Angle = MathHelper.GetAngle(0, 1);
            fireBall.UpdateState();
            Assert.Equal(90, fireBall.Angle, 9);
            Assert.Equal(105, fireBall.Y, 9);
            Assert.Equal(180, MathHelper.GetAngle(-1, 0), 9);
            Assert.Equal(5, MathHelper.GetDistance(new Point(1, 1), new Point(4, 5)), 9);
        }

        [Fact]
        public void Collides_WithinTheSumOfTheRadii_NeverAtRadiusZero()
        {
            FireBall fireBall = new FireBall();
            GoldCoin coin = new GoldCoin();
            // Moving the coin from X 19 to X 21 takes it from colliding to not, so the sum of the
            // two radii lies between those distances.
            coin.X = 19;
            Assert.True(fireBall.Collides(coin));

            coin.X = 21;
            Assert.False(fireBall.Collides(coin));

            coin.X = 0;
            coin.CollisionRadius = 0;
            // A zero radius blocks collision in both directions, even at distance 0.
            Assert.False(fireBall.Collides(coin));
            Assert.False(coin.Collides(fireBall));
        }

        [Fact]
        public void Enemies_MoveAndFireTheirOwnWay_WhenLinedUpWithTheBody()
        {
            DragonBody body = new DragonBody();
            body.X = 300;
            body.Y = 200;
            EnemyZeplin zeplin = new EnemyZeplin();
            zeplin.X = 320;
            EnemyBaloon baloon = new EnemyBaloon();
            baloon.X = 600;
            baloon.Y = 250;
            EnemyDragon enemyDragon = new EnemyDragon();
            enemyDragon.X = 600;
            enemyDragon.Y = 180;
            List<Sprite> ammo = new List<Sprite>();
            foreach (IEnemyShip enemy in new IEnemyShip[] { zeplin, baloon, enemyDragon })
                enemy.OnShooting += (sender, e) => ammo.Add(e.EnemyEmmo);
            // The 2.6 s of real time lets each enemy fire on its one update; the handlers collect
            // the shots in update order.
            Thread.Sleep(2600);

            zeplin.UpdateState(body);
            baloon.UpdateState(body);
            enemyDragon.UpdateState(body);
            // One update: the zeppelin moves 1 left, the balloon left and up, the enemy dragon 1
            // left and 1 up.
            Assert.Equal(319, zeplin.X);
            Assert.True(baloon.X < 600 && baloon.Y < 250);
            Assert.Equal(599, enemyDragon.X);
            Assert.Equal(179, enemyDragon.Y);

            // Shots in update order: the zeppelin's bomb falls 3, the balloon's arrow closes 5 on
            // the body's centre, and the dragon's big fireball moves 5 left.
            Sprite bomb = Assert.IsType<Bomb>(ammo[0]);
            double bombY = bomb.Y;
            bomb.UpdateState(body);
            Assert.Equal(bombY + 3, bomb.Y);
            Sprite arrow = Assert.IsType<Arrow>(ammo[1]);
            double distance = MathHelper.GetDistance(arrow.CenterPoint, body.CenterPoint);
            arrow.UpdateState(body);
            Assert.Equal(distance - 5, MathHelper.GetDistance(arrow.CenterPoint, body.CenterPoint), 9);
            Sprite bigFireBall = Assert.IsType<BigFireBall>(ammo[2]);
            double x = bigFireBall.X;
            bigFireBall.UpdateState(body);
            Assert.Equal(x - 5, bigFireBall.X);

            // Near the top (Y 19) the balloon turns to heading 130°, near the bottom (Y 301) to
            // 220°.
            baloon.Y = 19;
            baloon.UpdateState(body);
            Assert.Equal(130, baloon.Angle);
            baloon.Y = 301;
            baloon.UpdateState(body);
            Assert.Equal(220, baloon.Angle);
            // At X 500 the enemy dragon no longer moves left.
            enemyDragon.X = 500;
            enemyDragon.UpdateState(body);
            Assert.Equal(500, enemyDragon.X);
        }

        [Fact]
        public void Enemy_HitAtZeroEnergy_ExplodesInFlamesAndFalls()
        {
            EnemyZeplin zeplin = new EnemyZeplin();
            FireBall fireBall = new FireBall();
            for (int hit = 0; hit < 20; hit++)
                zeplin.collided(fireBall);
            Assert.Empty(zeplin.LayoutRoot.Children.OfType<Flame>());
            Assert.Equal(50, zeplin.CollisionRadius);

            // The 21st hit destroys it: ten flames, radius 0, and the next update moves it down
            // from 0 to 3.
            zeplin.collided(fireBall);
            Assert.Equal(10, zeplin.LayoutRoot.Children.OfType<Flame>().Count());
            Assert.Equal(0, zeplin.CollisionRadius);
            zeplin.UpdateState(new DragonBody());
            Assert.Equal(3, zeplin.Y);
        }

        [Fact]
        public void Diamond_ShowsOneColour_WorthItsValue()
        {
            Diamond diamond = new Diamond();
            Dictionary<UIElement, int> values = new Dictionary<UIElement, int>
            {
                { diamond.BlueDiamond, 5 }, { diamond.RedDiamond, 10 }, { diamond.GreenDiamond, 15 }
            };
            // Exactly one colour is visible, and its value (5, 10 or 15) is the CollisionValue.
            KeyValuePair<UIElement, int> shown = Assert.Single(values, colour => colour.Key.Visibility == Visibility.Visible);
            Assert.Equal(shown.Value, diamond.CollisionValue);
        }
    }
}
