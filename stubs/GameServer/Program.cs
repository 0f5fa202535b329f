// Plain stand-in for the game's HTTP server: the command line start (`-- --port N`, default 8090; 0 picks a free port).
using System;
using System.Threading;

static class Program
{
    static int Main(string[] args)
    {
        int port = 8090;
        for (int i = 0; i < args.Length; i++)
        {
            string v = args[i] == "--port" && i + 1 < args.Length ? args[++i] : args[i].StartsWith("--port=") ? args[i][7..] : null;
            if (v == null || !int.TryParse(v, out port) || port < 0 || port > 65535)
            {
                Console.Error.WriteLine("usage: GameServer [--port N]");
                return 2;
            }
        }
        GameServer server;
        try { server = GameServer.Start(port); }
        catch (System.Net.HttpListenerException e)
        {
            Console.Error.WriteLine("game server: cannot listen on 127.0.0.1:" + port + ": " + e.Message);
            return 1;
        }
        Console.WriteLine("game server on " + server.Address + "/");
        Thread.Sleep(Timeout.Infinite);
        return 0;
    }
}
