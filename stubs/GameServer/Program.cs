// Stand-in for the game's server: console entry, `dotnet run --project stubs/GameServer [port]`.
using System;
using System.Threading;

static class Program
{
    static void Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : 9080;
        Console.WriteLine("GameServer listening on " + GameServer.Start(port) + " (Ctrl+C stops)");
        var done = new ManualResetEvent(false);
        Console.CancelKeyPress += (s, e) => { e.Cancel = true; done.Set(); };
        done.WaitOne();
        GameServer.Stop();
    }
}
