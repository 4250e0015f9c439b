// Stand-in for the game's server, as a console program: it listens where the game's settings file puts the gate,
// or on the port given on the command line.
using System;
using System.Threading;

static class Program
{
    static void Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : new Uri(GameLanguageIP.urlGate).Port;
        using var server = new GameServer(port);
        Console.WriteLine("Game server stand-in listening on " + server.Url);
        Thread.Sleep(Timeout.Infinite);
    }
}
