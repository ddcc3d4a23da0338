using Audio;
using Core;
using Core2;

namespace Game
{
    /// <summary>
    /// The game's start: the command line names the game to open (none opens the browser's first
    /// page). The launcher calls InitializeContent and StartFromCommandLine itself.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            var arguments = new LaunchArguments(args);
            LicenseStore.LoadLicenseStatus();
            InitializeContent();
            StartFromCommandLine(arguments.GameId);
        }

        /// <summary>
        /// Builds the catalogue of games, which the licence loaded before gates.
        /// </summary>
        public static void InitializeContent()
        {
            ItemRegistry.Initialize();
        }

        /// <summary>
        /// Runs the game until it exits, opening the file browser at the given game id.
        /// </summary>
        public static void StartFromCommandLine(string id)
        {
            using (var game = new MainGame(id))
            {
                game.Run();
            }
        }
    }
}
