using System.Collections.Generic;
using NumberWords;

namespace Core
{
    /// <summary>
    /// The game's command line: the id of the game to open (a game's "category.leaf" name, as
    /// ItemRegistry.FindByName matches it), given as "-game id" or as the first bare argument.
    /// </summary>
    public class LaunchArguments
    {
        public LaunchArguments(string[] args)
        {
            var commands = new List<string>(args ?? new string[0]);
            var game = CommandOption.ExtractOption(commands, "-game", "/game");
            this.GameId = game.IsValid && game.Options.Length > 0 ? game.Options[0] : commands.Find(c => !c.StartsWith("-") && !c.StartsWith("/"));
        }

        public string GameId { get; private set; }
    }
}
