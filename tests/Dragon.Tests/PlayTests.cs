/*
 * Plays Dragon through Silverlight.Plugin: each test gets a freshly started App from GameTest,
 * sends player commands with Do, and checks game objects found with Part or the text from Screen.
 * Waits run frames in real time at about 60 a second, so counts of frames and shots are checked by
 * range. Some tests call private game steps with Call to place an enemy, a bomb or coins, then let
 * frames play out the rule.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using Dragon;
using Dragon.Interfaces;
using GamesEngine;
using Xunit;
using TheDragon = Dragon.Dragon;

namespace DragonTests
{
    /// <summary> One test for each thing the player does, through the player's input </summary>
    public class PlayTests : GameTest
    {
        [Fact]
        public void Start_ShowsCloudsAndStartScreen_PlaysMusic_GameDoesNotRunYet()
        {
            string screen = Screen();

            Assert.Equal(9, Part<BackGround>().LayoutRoot.Children.OfType<Cloud>().Count());
            Assert.Contains("Button StartGameBtn", screen);
            Assert.Contains("MediaElement (0,0) playing Media/DragonGameLoop.wma", screen);
            // Frames run and the pointer moves, yet the head keeps X -100: the loop does not drive
            // the dragon before StartGameBtn is clicked.
            Do("move 300 200", "wait 100");
            Assert.False(Page.GameIsActive);
            Assert.Equal(-100, Part<TheDragon>().dragonHead.X);
        }

        [Fact]
        public void StartGame_HidesStartScreenAndRunsTheGame()
        {
            Do("click StartGameBtn");
            TheDragon dragon = Part<TheDragon>();

            Assert.True(Page.GameIsActive);
            // A fresh game: energy 165, fireball level 20 and score 0, all read straight after the
            // click, before any frame.
            Assert.Equal(165, dragon.Energy);
            Assert.Equal(20, dragon.FireBallsLevel);
            Assert.Equal("0", Part<GameBoard>().ScoreText.Text);
            Do("wait 50");
            Assert.Equal(Visibility.Collapsed, Part<StartScreen>().LayoutRoot.Visibility);
            Assert.DoesNotContain("StartGameBtn", Screen());
        }

        [Fact]
        public void Fly_HeadFollowsTheMouse_BodyFollowsTheHead()
        {
            Do("click StartGameBtn", "move 100 50", "wait 2000");
            TheDragon dragon = Part<TheDragon>();

            // After two seconds at pointer (100,50) the head's centre settles about 25 to the left
            // of the pointer, within 8; the body trails it by 40 left and 15 down.
            Assert.InRange(MathHelper.GetDistance(dragon.dragonHead.CenterPoint, new Point(75, 50)), 0, 8);
            Point head = dragon.dragonHead.CenterPoint;
            Assert.InRange(MathHelper.GetDistance(dragon.dragonBody.CenterPoint, new Point(head.X - 40, head.Y + 15)), 0, 8);
        }

        [Fact]
        public void Shoot_FireBallsLeaveTheHeadWhileHeld_LevelRefillsWhenReleased()
        {
            Do("click StartGameBtn", "move 100 50", "wait 1500", "down", "wait 200");
            TheDragon dragon = Part<TheDragon>();
            int shots = dragon.FireBalls.Count;

            // The bound 200 / 40 + 1 = 6 allows one shot per 40 ms held plus one.
            Assert.InRange(shots, 1, 200 / 40 + 1);
            Assert.Equal(20 - shots, dragon.FireBallsLevel);
            // The level bar is 5 wide per fireball left, e.g. 16 left gives 80.
            Assert.Equal(dragon.FireBallsLevel * 5, Part<GameBoard>().FireBallLevelInd.Width);
            Assert.All(dragon.FireBalls, fireBall => Assert.True(fireBall.X > dragon.dragonHead.X + 15));
            // Within 700 ms of release every fireball has left and the level is back at 20.
            Do("up", "wait 700");
            Assert.Empty(dragon.FireBalls);
            Assert.Equal(20, dragon.FireBallsLevel);
        }

        [Fact]
        public void Enemies_OneComesInFromTheRightEveryTenSeconds()
        {
            // Real-time waits: none at 9.8 s, exactly one by 10.3 s, so the first enemy arrives in
            // between.
            Do("click StartGameBtn", "wait 9800");
            EnemyLayer layer = Part<EnemyLayer>();
            Assert.Empty(layer.Enemies);

            Do("wait 500");
            Sprite enemy = Assert.Single(layer.Enemies);
            Assert.IsAssignableFrom<IEnemyShip>(enemy);
            double x = enemy.X;
            Do("wait 100");
            Assert.True(enemy.X < x);
            Assert.Contains(enemy.GetType().Name + " (", Screen());
        }

        [Fact]
        public void Fight_FireBallsWearTheEnemyDown_ItExplodesFallsAndIsRemoved()
        {
            Do("click StartGameBtn", "move 400 200", "wait 1500");
            EnemyLayer layer = Part<EnemyLayer>();
            // AddEnemyDragon is called directly so the test need not wait ten seconds for an
            // enemy.
            Call(layer, "AddEnemyDragon");
            EnemyDragon enemy = (EnemyDragon)layer.Enemies.Single();
            enemy.Y = 165;
            EnergyBar energyBar = enemy.LayoutRoot.Children.OfType<EnergyBar>().Single();
            Assert.Equal(0, energyBar.Opacity);

            Do("down", "wait 1000", "up", "wait 400");
            // A second of fire brings the bar to 0–29, and the bar is now shown.
            Assert.InRange(energyBar.Energy, 0, 29);
            Assert.Equal(1, energyBar.Opacity);

            Do("down", "wait 1200", "up", "wait 100");
            // A second burst finishes it: radius 0 means nothing collides with it any more, then
            // it falls (Y grows) and is gone from the layer within 4 s.
            Assert.Equal(0, enemy.CollisionRadius);
            double y = enemy.Y;
            Do("wait 100");
            Assert.True(enemy.Y > y);
            Do("wait 4000");
            Assert.DoesNotContain(enemy, layer.Enemies);
        }

        [Fact]
        public void GetHit_AmmoTakesEnergy_StartsHitStoryboard_IsSpent_GameStopsBelowOne()
        {
            Do("click StartGameBtn", "move 300 200", "wait 1500");
            TheDragon dragon = Part<TheDragon>();
            EnemyLayer layer = Part<EnemyLayer>();
            GameBoard board = Part<GameBoard>();
            Bomb bomb = new Bomb();
            bomb.X = dragon.dragonBody.X;
            bomb.Y = dragon.dragonBody.Y;
            // Fires a bomb as an enemy would, with no sender, placed right on the body so it hits
            // on the next frame.
            Call(layer, "enemy_OnShooting", null, new ShootingEventArgs(bomb));

            Do("wait 50");
            Assert.Equal(135, dragon.Energy);
            Assert.Equal("135", board.EnergyText.Text);
            // The cover bar is 30 wide, the 165 − 135 energy lost.
            Assert.Equal(30, board.energyCoverRect.Width);
            Assert.True(dragon.dragonBody.IsColliding);
            Assert.DoesNotContain(bomb, layer.EnemiesEmmo);
            Do("wait 700");
            Assert.False(dragon.dragonBody.IsColliding);

            // Any energy below 1, such as 0.5, ends the game on the next frame and brings back the
            // start button.
            dragon.Energy = 0.5;
            Do("wait 50");
            Assert.False(Page.GameIsActive);
            Assert.Contains("Button StartGameBtn", Screen());
        }

        [Fact]
        public void Bonuses_CollectedAddTheirValue_ThoseLeavingTheScreenAreRemoved()
        {
            Do("click StartGameBtn", "move 300 200", "wait 1000");
            BonusLayer layer = Part<BonusLayer>();
            Assert.NotEmpty(layer.BonusList);
            Call(layer, "AddGoldCoins");
            // The two last coins in the list are taken as the ones AddGoldCoins just added: one
            // goes onto the head to be collected, one to X 1 near the left edge to be dropped.
            Sprite[] coins = layer.BonusList.OfType<GoldCoin>().Reverse().Take(2).ToArray();
            DragonHead head = Part<TheDragon>().dragonHead;
            coins[0].X = head.X;
            coins[0].Y = head.Y;
            coins[1].X = 1;

            Do("wait 50");
            Assert.DoesNotContain(coins[0], layer.BonusList);
            Assert.Equal("1", Part<GameBoard>().ScoreText.Text);
            Assert.True(layer.CollideSound.Playing);
            Assert.DoesNotContain(coins[1], layer.BonusList);
        }

        [Fact]
        public void Background_CloudsDriftLeftByDepth_AndComeBackFromTheRight()
        {
            Do("click StartGameBtn");
            Cloud[] clouds = Part<BackGround>().LayoutRoot.Children.OfType<Cloud>().ToArray();
            Assert.Equal(new[] { 0.3, 0.3, 0.3, 0.6, 0.6, 0.6, 1, 1, 1 }, clouds.Select(cloud => cloud.DistanceFactor));
            double[] before = clouds.Select(cloud => cloud.X).ToArray();
            // Cloud 0 is placed at the left edge to see it come back; the rest measure the drift.
            clouds[0].X = -99.9;

            Do("wait 100");
            // Each cloud moves 1.5 × its DistanceFactor a frame, so distance over that gives the
            // frame count, e.g. a 0.6 cloud that moved 5.4 has had 6 frames; all clouds must agree
            // to 6 places.
            double[] frames = clouds.Skip(1).Select((cloud, i) => (before[i + 1] - cloud.X) / (1.5 * cloud.DistanceFactor)).ToArray();
            Assert.True(frames[0] >= 1);
            Assert.All(frames, moved => Assert.Equal(frames[0], moved, 6));
            Assert.InRange(clouds[0].X, 780, 800);
        }

        [Fact]
        public void Focus_LostShowsClickToPlayAndPauses_BackHidesItAndPlays()
        {
            Do("click StartGameBtn", "move 300 200", "wait 100", "blur");
            DragonHead head = Part<TheDragon>().dragonHead;
            double x = head.X;

            // Blur sets GameControl.paused and shows ClickToPlayBlock; the head then stays still
            // while frames run.
            Assert.Contains("ClickToPlayBlock", Screen());
            Do("wait 200");
            Assert.Equal(x, head.X);
            Do("focus", "wait 200");
            Assert.DoesNotContain("ClickToPlayBlock", Screen());
            Assert.True(head.X > x);

            // Empty input makes Run close the page: Unloaded unhooks Rendering, so later waits
            // leave the head still.
            Plugin.Run(new StringReader(""));
            x = head.X;
            Do("wait 200");
            Assert.Equal(x, head.X);
        }

        [Fact]
        public void PlayAgain_AfterGameOver_StartsAFreshGame()
        {
            Do("click StartGameBtn", "wait 50");
            TheDragon dragon = Part<TheDragon>();
            Call(Part<EnemyLayer>(), "AddEnemyZeplin");
            Part<GameBoard>().AddScore(7);
            dragon.Energy = 0;
            Do("wait 50");
            Assert.False(Page.GameIsActive);

            Do("click StartGameBtn");
            Assert.True(Page.GameIsActive);
            Assert.Equal(165, dragon.Energy);
            Assert.Equal("0", Part<GameBoard>().ScoreText.Text);
            Assert.Empty(Part<EnemyLayer>().Enemies);
            Assert.Empty(Part<BonusLayer>().BonusList);
        }

        [Fact]
        public void ErrorReport_UnhandledExceptionIsHandledAndReportedToThePage()
        {
            TextWriter console = Console.Error;
            StringWriter page = new StringWriter();
            // Eval writes the page's script to Console.Error, so it is caught here and restored in
            // finally for the other tests.
            Console.SetError(page);
            try
            {
                // Wait runs this queued action inside Guard, so the exception goes to App's
                // UnhandledException; had it not been handled, Guard would rethrow and fail the
                // test.
                Deployment.Current.Dispatcher.BeginInvoke(delegate { throw new InvalidOperationException("no \"wings\""); });
                Do("wait 50");
            }
            finally
            {
                Console.SetError(console);
            }
            // The double quotes of the message are expected as single quotes in the script.
            Assert.Contains("throw new Error(\"Unhandled Error in Silverlight 2 Application no 'wings'", page.ToString());
        }
    }
}
