/*
 * Static process-wide state: an integer phase and the intro-seen flag that MainMenuScreen2 sets on
 * New Game and LoadingScreen.ShowIntro reads and clears.
 */
namespace Audio
{
    internal class GameState
    {
        private static int phase;

        private static bool introSeen;

        public static int GetPhase()
        {
            return phase;
        }

        public static void SetPhase(int value)
        {
            phase = value;
        }

        public static bool GetIntroSeen()
        {
            return introSeen;
        }

        public static void SetIntroSeen(bool value)
        {
            introSeen = value;
        }
    }
}
