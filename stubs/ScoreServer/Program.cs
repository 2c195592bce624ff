// Stand-in for the game's online high-score server: the console start.
// Usage: dotnet run --project stubs/ScoreServer -- PORT   (default 8090)
using System;
using System.Threading;

namespace ScoreServer {
    public static class Program {
        public static int Main(string[] args) {
            int port = 8090;
            if (args.Length > 0 && (!int.TryParse(args[0], out port) || port < 1 || port > 65535)) {
                Console.Error.WriteLine("usage: ScoreServer [PORT]");
                return 2;
            }
            ScoreBoardServer server = new ScoreBoardServer();
            server.Start(port);
            Console.WriteLine("Score server listening on " + server.Prefix);
            ManualResetEventSlim done = new ManualResetEventSlim();
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; done.Set(); };
            AppDomain.CurrentDomain.ProcessExit += (s, e) => done.Set();
            done.Wait();
            server.Stop();
            return 0;
        }
    }
}
