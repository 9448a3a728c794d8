using System.Windows.Controls;

namespace GamesEngine
{
    public static class SoundEffects
    {
        /// <summary> the panel that the game's sound elements go into </summary>
        public static Panel SoundPanel { get; private set; }

        public static void Initialize(Panel soundPanel)
        {
            SoundPanel = soundPanel;
        }
    }
}
