/*
 * Root game control that builds the layers, wires the start screen and mouse input, and runs the
 * per-frame update. Children are added in draw order, background first and start screen last, so
 * later ones render on top. AddcollisionLists must follow the layer setup because it takes the
 * layers' own list instances. While GameIsActive, each update checks for game over, advances
 * dragon, background, enemies and bonuses, resolves collisions, then refreshes the scoreboard.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using GamesEngine;
using Dragon.Interfaces;

namespace Dragon
{
    public partial class Page : GameControl
    {
        //game Objects
        Dragon dragon;
        BackGround gameBackGround;
        EnemyLayer enemyLayer;
        BonusLayer bonusLayer;
        GameBoard gameBoard;

        /// <summary>
        /// Set to 1.5 in InitGame and passed to the background, enemy and bonus layers on each
        /// update.
        /// </summary>
        double GameSpeed;

        ClickToPlayBlock click2play;
        StartScreen startScreen;

        //Debug Stuff
        TextBlock debugText = new TextBlock();

        //Collision Handlers
        List<Sprite> enemies = new List<Sprite>();
        /// <summary>
        /// These initial empty lists are replaced in AddcollisionLists by the layers' own
        /// instances, so they track the layers' contents.
        /// </summary>
        List<Sprite> enemiesEmmo = new List<Sprite>();
        List<Sprite> DragonElements = new List<Sprite>();
        List<Sprite> FireBalls = new List<Sprite>();
        List<Sprite> BonusList = new List<Sprite>();


        public Page()
        {
            InitializeComponent();

            SoundEffects.Initialize(LayoutRoot);

            // Order matters twice: it sets drawing order, and these layers must exist before
            // AddcollisionLists reads their lists.
            AddBackground();
            AddEnemyLayer();
            AddDragon();
            AddBonusLayer();
            AddGameBoard();

            AddClickToPlay();
            AddStartScreen();

            this.Loaded += new RoutedEventHandler(Page_Loaded);

            LayoutRoot.Children.Add(debugText);

            AddcollisionLists();
            // InitGame runs here once before the first start, then again on every click of the
            // start button.
            InitGame();
        }

        private void AddStartScreen()
        {
            startScreen = new StartScreen();
            startScreen.StartGameBtn.Click += new RoutedEventHandler(StartGameBtn_Click);
            LayoutRoot.Children.Add(startScreen);
        }

        void StartGameBtn_Click(object sender, RoutedEventArgs e)
        {
            startScreen.Hide();
            // Resetting before GameIsActive becomes true means the first active update starts from
            // a clean state.
            InitGame();
            GameIsActive = true;
        }


        private void InitGame()
        {
            GameSpeed = 1.5;
            dragon.InitDragon();
            gameBoard.InitGameBoard();
            enemyLayer.InitLayer();
            bonusLayer.InitLayer();
        }

        private void AddClickToPlay()
        {
            // The game starts inactive; only the start button turns it on.
            GameIsActive = false;
            click2play = new ClickToPlayBlock();
            LayoutRoot.Children.Add(click2play);
            // Stays collapsed until GameLostFocus shows it.
            click2play.Visibility = Visibility.Collapsed;
        }

        private void AddcollisionLists()
        {
            // Reference sharing: clearing a layer's list in InitLayer empties these too, and
            // collision checks see sprites as soon as layers add them.
            enemies = enemyLayer.Enemies;
            enemiesEmmo = enemyLayer.EnemiesEmmo;
            DragonElements = dragon.DragonBodyParts;
            FireBalls = dragon.FireBalls;
            BonusList = bonusLayer.BonusList;
        }

        private void AddBonusLayer()
        {
            bonusLayer = new BonusLayer();
            LayoutRoot.Children.Add(bonusLayer);
        }

        private void AddGameBoard()
        {
            gameBoard = new GameBoard();
            LayoutRoot.Children.Add(gameBoard);
        }

        void Page_Loaded(object sender, RoutedEventArgs e)
        {
            MediaElement ma = new MediaElement();
            // Background music that loops: MediaEnded restarts it.
            ma.Source = new Uri("Media/DragonGameLoop.wma", UriKind.RelativeOrAbsolute);
            ma.MediaEnded += new RoutedEventHandler(ma_MediaEnded);
            LayoutRoot.Children.Add(ma);
            ma.Play();
        }

        public override void GameGotFocus(object sender, EventArgs e)
        {
            base.GameGotFocus(sender, e);
            this.click2play.Visibility = Visibility.Collapsed;
        }

        public override void GameLostFocus(object sender, EventArgs e)
        {
            base.GameLostFocus(sender, e);
            this.click2play.Visibility = Visibility.Visible;
        }

        void ma_MediaEnded(object sender, RoutedEventArgs e)
        {
            MediaElement me = (MediaElement)sender;
            // Stopping first rewinds the media so Play starts from the beginning.
            me.Stop();
            me.Play();
        }


        private void HideMouseCursor()
        {
            this.Cursor = Cursors.None;
        }







        /// <summary>
        /// Fire continues while the left button is held: press starts shooting, release stops it.
        /// </summary>
        protected override void OnMouseLeftButtonUp(System.Windows.Input.MouseButtonEventArgs e)
        {
            dragon.StopShooting();
        }

        protected override void OnMouseLeftButtonDown(System.Windows.Input.MouseButtonEventArgs e)
        {
            dragon.StartShooting();
        }

        private void AddBackground()
        {
            gameBackGround = new BackGround();
            LayoutRoot.Children.Add(gameBackGround);
        }

        private void AddDragon()
        {
            dragon = new Dragon();
            LayoutRoot.Children.Add(dragon);
        }

        private void AddEnemyLayer()
        {
            enemyLayer = new EnemyLayer();
            LayoutRoot.Children.Add(enemyLayer);
        }

        public override void gameLoop_Update(object sender, GameLoopUpdateEventArgs e)
        {
            if (GameIsActive)
            {

                // On game over the start screen is shown and GameIsActive cleared, but the rest of
                // this update still runs once.
                if (GameIsOver())
                {
                    ShowStartScreen();
                }

                base.gameLoop_Update(sender, e);

                // The dragon moves first, so enemies and collision checks in this update use its
                // new position.
                dragon.UpdateState(MousePosition);
                gameBackGround.UpdateState(GameSpeed);
                enemyLayer.UpdateState(dragon, GameSpeed);
                bonusLayer.UpdateState(GameSpeed);

                CheckCollisions();
                gameBoard.UpdateState(dragon.Energy, dragon.FireBallsLevel);
            }
        }

        private void ShowStartScreen()
        {
            GameIsActive = false;
            startScreen.Show();
        }

        private bool GameIsOver()
        {
            // Energy below 1 ends the game, so a fractional 0.5 counts as dead.
            if (dragon.Energy < 1)
                return true;

            return false;
        }

        private void CheckCollisions()
        {
            // Lists are walked backwards because collided handlers can raise OnExpired and remove
            // sprites during the loop.
            for (int i = FireBalls.Count - 1; i >= 0; i--)
            {
                for (int j = enemies.Count - 1; j >= 0; j--)
                {
                    // If handling a hit shrinks FireBalls so index i no longer exists, the inner
                    // loop stops for this fireball.
                    if (FireBalls.Count > i)
                    {
                        Sprite s1 = FireBalls[i];
                        Sprite s2 = enemies[j];

                        if (s1.Collides(s2))
                        {
                            // The enemy takes damage before the fireball handles the hit and
                            // expires.
                            s2.collided(s1);
                            s1.collided(s2);
                        }
                    }
                    else
                    {
                        break;
                    }
                }
            }

            for (int i = DragonElements.Count - 1; i >= 0; i--)
            {
                Sprite s1 = DragonElements[i];

                for (int j = BonusList.Count - 1; j >= 0; j--)
                {
                    Sprite s2 = BonusList[j];

                    if (s1.Collides(s2))
                    {
                        s2.collided(s1);
                        s1.collided(s2);
                        // The bonus's CollisionValue is added to the score for each detected
                        // contact.
                        gameBoard.AddScore(s2.CollisionValue);
                    }
                }

                for (int j = enemiesEmmo.Count - 1; j >= 0; j--)
                {
                    Sprite s2 = enemiesEmmo[j];

                    if (s1.Collides(s2))
                    {
                        // The whole dragon takes the hit, whichever body part touched the
                        // projectile.
                        dragon.collided(s2);
                        s2.collided(s1);
                    }
                }


            }
        }


    }
}
