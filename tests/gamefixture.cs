using System;
using System.Collections.Concurrent;
using System.Runtime.ExceptionServices;
using System.Threading;
using Asteroids;
using Xunit;

/// <summary>
/// One Game1 for all tests, set going by RunOneFrame. Its GL context belongs to one thread, so
/// every test runs its body there through run.
/// </summary>
public class gamefixture : IDisposable
{
    public Game1 Game;
    BlockingCollection<Action> work = new BlockingCollection<Action>();

    public gamefixture()
    {
        new Thread(() => { foreach (Action a in work.GetConsumingEnumerable()) a(); }).Start();
        run(() => { Game = new Game1(); Game.RunOneFrame(); });
    }

    public void run(Action a)
    {
        ExceptionDispatchInfo error = null;
        var done = new ManualResetEventSlim();
        work.Add(() => { try { a(); } catch (Exception e) { error = ExceptionDispatchInfo.Capture(e); } done.Set(); });
        done.Wait();
        error?.Throw();
    }

    public void Dispose()
    {
        run(() => Game.Dispose());
        work.CompleteAdding();
    }
}

[CollectionDefinition("game")]
public class gamecollection : ICollectionFixture<gamefixture> { }
