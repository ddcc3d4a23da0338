namespace Game
{
    /// <summary>
    /// The game's start.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            using (var game = new MainGame())
            {
                game.Run();
            }
        }
    }
}
