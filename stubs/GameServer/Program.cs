// Stand-in for the game's server: start it on 127.0.0.1:<port> until the process is stopped.
using System;
using System.Threading;

public static class Program
{
    public static int Main(string[] args)
    {
        int port;
        if (args.Length < 1 || !int.TryParse(args[0], out port))
        {
            Console.Error.WriteLine("usage: GameServer <port>");
            return 2;
        }
        GameServer server = new GameServer(ServerSettings.FromEnvironment());
        server.Start(port);
        Console.WriteLine("GameServer listening on http://127.0.0.1:" + port + "/");
        ManualResetEvent stop = new ManualResetEvent(false);
        Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
        AppDomain.CurrentDomain.ProcessExit += (s, e) => stop.Set();
        stop.WaitOne();
        server.Stop();
        return 0;
    }
}
