// Stand-in of the game's server: HTTP/1.1 on 127.0.0.1 answering ServerManager's endpoints (resetPlayer, isRegister, register,
// startInfo, setScoreAndProgress, addCoins, addInApp) from its own store, in the XML ServerManager reads. Any other path, also
// when asked as an HTTP proxy (absolute URI), answers 200: that is the connectivity probe. Nothing is forwarded anywhere.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Xml.Linq;

namespace GameServer
{
	public sealed class Level
	{
		public int Stars { get; set; }
		public int Score { get; set; }
	}

	public sealed class InApp
	{
		public string Name { get; set; }
		public int Coins { get; set; }
		public string Money { get; set; }
		public string Platform { get; set; }
	}

	public sealed class Player
	{
		public string FbId { get; set; }
		public bool Registered { get; set; }
		public string FirstName { get; set; } = "";
		public string LastName { get; set; } = "";
		public string Username { get; set; } = "";
		public string Country { get; set; } = "";
		public string Birthday { get; set; } = "0000-00-00";
		public int Coins { get; set; }
		// global level number (1..200) -> best stars and score
		public Dictionary<int, Level> Levels { get; set; } = new Dictionary<int, Level>();
		public List<InApp> InApps { get; set; } = new List<InApp>();
	}

	public sealed class Server : IDisposable
	{
		readonly TcpListener listener;
		readonly string storePath;
		readonly Dictionary<string, Player> players = new Dictionary<string, Player>();
		volatile bool stopped;

		public int Port { get; }
		public string Url => "http://127.0.0.1:" + Port;

		Server(int port, string storePath)
		{
			this.storePath = storePath;
			if (storePath != null && File.Exists(storePath))
				players = JsonSerializer.Deserialize<Dictionary<string, Player>>(File.ReadAllText(storePath)) ?? players;
			listener = new TcpListener(IPAddress.Loopback, port);
			listener.Start();
			Port = ((IPEndPoint)listener.LocalEndpoint).Port;
		}

		public static Server Start(int port = 0, string storePath = null)
		{
			Server server = new Server(port, storePath);
			new Thread(server.AcceptLoop) { IsBackground = true, Name = "GameServer" }.Start();
			return server;
		}

		// The live record (null if none); a test may change it. Dispose saves the store.
		public Player GetPlayer(string fbId)
		{
			lock (players) return players.TryGetValue(fbId, out Player p) ? p : null;
		}

		public void SetPlayer(Player player)
		{
			lock (players) { players[player.FbId] = player; Save(); }
		}

		public void Dispose()
		{
			if (stopped) return;
			stopped = true;
			listener.Stop();
			lock (players) Save();
		}

		void Save()
		{
			if (storePath != null)
				File.WriteAllText(storePath, JsonSerializer.Serialize(players, new JsonSerializerOptions { WriteIndented = true }));
		}

		void AcceptLoop()
		{
			while (!stopped) {
				TcpClient client;
				try { client = listener.AcceptTcpClient(); }
				catch (Exception) { if (stopped) return; continue; }
				ThreadPool.QueueUserWorkItem(_ => Handle(client));
			}
		}

		void Handle(TcpClient client)
		{
			using (client) {
				try {
					client.ReceiveTimeout = 5000;
					client.SendTimeout = 5000;
					NetworkStream stream = client.GetStream();
					StreamReader reader = new StreamReader(stream, Encoding.UTF8);
					string[] request = (reader.ReadLine() ?? "").Split(' ');
					string header;
					while (!string.IsNullOrEmpty(header = reader.ReadLine())) { }

					int status = 200;
					string type = "text/xml; charset=utf-8", body;
					if (request.Length < 3 || request[0] != "GET") {
						status = 405;
						type = "text/plain";
						body = "GET only";
					} else {
						body = Answer(request[1]);
						if (body == null) {
							type = "text/plain";
							body = "OK";
						}
					}
					byte[] bytes = Encoding.UTF8.GetBytes(body);
					string head = "HTTP/1.1 " + status + (status == 200 ? " OK" : " Method Not Allowed") + "\r\nContent-Type: " + type
						+ "\r\nContent-Length: " + bytes.Length + "\r\nConnection: close\r\n\r\n";
					stream.Write(Encoding.ASCII.GetBytes(head));
					stream.Write(bytes);
					client.Client.Shutdown(SocketShutdown.Send);
				} catch (IOException) {
				} catch (SocketException) {
				}
			}
		}

		// XML text for an endpoint, or null for any other path (the connectivity probe).
		string Answer(string target)
		{
			int scheme = target.IndexOf("://", StringComparison.Ordinal);
			if (scheme >= 0 && !target.StartsWith("/")) {
				int slash = target.IndexOf('/', scheme + 3);
				target = slash < 0 ? "/" : target.Substring(slash);
			}
			int q = target.IndexOf('?');
			string path = q < 0 ? target : target.Substring(0, q);
			string name = Path.GetFileNameWithoutExtension(path.Substring(path.LastIndexOf('/') + 1));

			Dictionary<string, string> args = new Dictionary<string, string>();
			foreach (string pair in (q < 0 ? "" : target.Substring(q + 1)).Split('&', StringSplitOptions.RemoveEmptyEntries)) {
				int e = pair.IndexOf('=');
				args[WebUtility.UrlDecode(e < 0 ? pair : pair.Substring(0, e))] = e < 0 ? "" : WebUtility.UrlDecode(pair.Substring(e + 1));
			}

			lock (players) {
				bool changed = false;
				XElement reply = Endpoint(name.ToLowerInvariant(), args, ref changed);
				if (changed) Save();
				return reply?.ToString(SaveOptions.DisableFormatting);
			}
		}

		XElement Endpoint(string name, Dictionary<string, string> args, ref bool changed)
		{
			string id = Arg(args, "fbId");
			players.TryGetValue(id, out Player p);
			bool known = p != null && p.Registered;
			switch (name) {
			case "resetplayer":
				if (p != null) {
					p.Levels.Clear();
					changed = true;
				}
				return Reply(true);
			case "isregister":
				return known ? Reply(true, User(p)) : Reply(false);
			case "register":
				if (id == "" || !int.TryParse(Arg(args, "coins"), out int coins)) return Reply(false);
				if (p == null) players[id] = p = new Player { FbId = id };
				p.Registered = true;
				p.FirstName = Arg(args, "firstName");
				p.LastName = Arg(args, "lastName");
				p.Username = Arg(args, "username");
				p.Country = Arg(args, "country");
				p.Birthday = Arg(args, "birthday");
				p.Coins = coins;
				changed = true;
				return Reply(true, User(p));
			case "startinfo":
				if (!known) return Reply(false);
				return Reply(true, p.Levels.OrderBy(kv => kv.Key).Select(kv => new XElement("level",
					new XAttribute("level", kv.Key), new XAttribute("stars", kv.Value.Stars), new XAttribute("score", kv.Value.Score))).ToArray());
			case "setscoreandprogress": {
				if (!known) return Reply(false);
				int[] levels = Ints(Arg(args, "level")), stars = Ints(Arg(args, "star")), scores = Ints(Arg(args, "score"));
				if (levels == null || stars == null || scores == null || stars.Length != levels.Length || scores.Length != levels.Length)
					return Reply(false);
				for (int i = 0; i < levels.Length; i++) {
					if (!p.Levels.TryGetValue(levels[i], out Level level)) p.Levels[levels[i]] = level = new Level();
					level.Stars = Math.Max(level.Stars, stars[i]);
					level.Score = Math.Max(level.Score, scores[i]);
				}
				changed = true;
				return Reply(true);
			}
			case "addcoins":
				if (!known || !int.TryParse(Arg(args, "coins"), out int delta)) return Reply(false);
				p.Coins += delta;
				changed = true;
				return Reply(true, User(p));
			case "addinapp":
				if (!known || !int.TryParse(Arg(args, "coins"), out int bought)) return Reply(false);
				p.Coins += bought;
				p.InApps.Add(new InApp { Name = Arg(args, "nameInApp"), Coins = bought, Money = Arg(args, "money"), Platform = Arg(args, "platform") });
				changed = true;
				return Reply(true, User(p));
			default:
				return null;
			}
		}

		static string Arg(Dictionary<string, string> args, string key) => args.TryGetValue(key, out string v) ? v : "";

		// "1;2;3" -> {1,2,3}; "" -> {}; null if a part is not a number
		static int[] Ints(string list)
		{
			string[] parts = list.Split(';', StringSplitOptions.RemoveEmptyEntries);
			int[] result = new int[parts.Length];
			for (int i = 0; i < parts.Length; i++)
				if (!int.TryParse(parts[i], out result[i])) return null;
			return result;
		}

		static XElement Reply(bool ok, params XElement[] rest) =>
			new XElement("response", new XElement("status", new XAttribute("status", ok ? "YES" : "NO")), rest);

		static XElement User(Player p) => new XElement("user", new XAttribute("firstName", p.FirstName), new XAttribute("lastName", p.LastName),
			new XAttribute("username", p.Username), new XAttribute("country", p.Country), new XAttribute("coins", p.Coins),
			new XAttribute("birthday", p.Birthday));
	}
}
