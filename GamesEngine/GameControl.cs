/*
 * Drives a game from frame rendering: once the control is loaded it hooks
 * CompositionTarget.Rendering and, on each frame, calls the overridable gameLoop_Update unless
 * focus has been lost, and unloading unhooks it. Mouse moves are kept in MousePosition for the
 * loop to read, and focus changes flip the shared paused flag.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace GamesEngine
{
    public class GameLoopUpdateEventArgs : EventArgs
    {
    }

    /// <summary> The game's page: runs the game loop once a frame while it is loaded, and pauses it while the page has no focus </summary>
    public class GameControl : UserControl
    {
        /// <summary>
        /// Starts false, so frames run before any focus event arrives.
        /// </summary>
        private bool paused;

        public bool GameIsActive { get; set; }
        public Point MousePosition { get; private set; }

        public GameControl()
        {
            Loaded += new RoutedEventHandler(GameControl_Loaded);
            Unloaded += new RoutedEventHandler(GameControl_Unloaded);
            MouseMove += new MouseEventHandler(GameControl_MouseMove);
            GotFocus += new RoutedEventHandler(GameGotFocus);
            LostFocus += new RoutedEventHandler(GameLostFocus);
        }

        void GameControl_Loaded(object sender, RoutedEventArgs e)
        {
            CompositionTarget.Rendering += new EventHandler(CompositionTarget_Rendering);
        }

        void GameControl_Unloaded(object sender, RoutedEventArgs e)
        {
            // A new delegate removes the one added on load, since delegates compare equal by
            // target and method; without this the loop would keep running after the control leaves
            // the tree.
            CompositionTarget.Rendering -= new EventHandler(CompositionTarget_Rendering);
        }

        void CompositionTarget_Rendering(object sender, EventArgs e)
        {
            if (!paused)
            {
                gameLoop_Update(this, new GameLoopUpdateEventArgs());
            }
        }

        void GameControl_MouseMove(object sender, MouseEventArgs e)
        {
            MousePosition = e.GetPosition(this);
        }

        public virtual void gameLoop_Update(object sender, GameLoopUpdateEventArgs e)
        {
        }

        public virtual void GameGotFocus(object sender, EventArgs e)
        {
            paused = false;
        }

        public virtual void GameLostFocus(object sender, EventArgs e)
        {
            paused = true;
        }
    }
}
