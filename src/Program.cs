/// <summary>
/// Creates the game, runs its loop, then disposes it on exit.
/// </summary>
class Program
{
    static void Main(string[] args)
    {
        using (var game = new Asteroids.Game1())
            game.Run();
    }
}
