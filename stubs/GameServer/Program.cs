// Stand-in of the game's server: `dotnet run --project stubs/GameServer -- [port] [storePath]` runs it in the foreground.
using System;
using System.Threading;

namespace GameServer
{
	static class Program
	{
		static void Main(string[] args)
		{
			int port = args.Length > 0 ? int.Parse(args[0]) : 8765;
			string storePath = args.Length > 1 ? args[1] : null;
			using (Server server = Server.Start(port, storePath)) {
				Console.WriteLine("GameServer listening on " + server.Url);
				Thread.Sleep(Timeout.Infinite);
			}
		}
	}
}
