// Replacement for the cross-promotion server that TorteTo/CustomCrossPromo.cs calls: a small HTTP
// server on 127.0.0.1 that serves a folder (the package list and the icons) and counts, per package,
// the clicks and impressions reported to ads_mgmt/controllers/set_ads_stats.php. The game keeps its
// address; the http_proxy setting points it here, so requests arrive with the full address.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Web;

public class CrossPromoServer
{
	readonly TcpListener listener;
	readonly string folder;
	public readonly ConcurrentDictionary<string, int> clicks = new ConcurrentDictionary<string, int>();
	public readonly ConcurrentDictionary<string, int> impressions = new ConcurrentDictionary<string, int>();

	public CrossPromoServer(string folder, int port)
	{
		this.folder = folder;
		listener = new TcpListener(IPAddress.Loopback, port);
		listener.Start();
		Task.Run(Serve);
	}

	public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }

	public void Stop()
	{
		listener.Stop();
	}

	async Task Serve()
	{
		while (true)
		{
			TcpClient client;
			try
			{
				client = await listener.AcceptTcpClientAsync();
			}
			catch (Exception)
			{
				return;
			}
			_ = Task.Run(() => Answer(client));
		}
	}

	void Answer(TcpClient client)
	{
		using (client)
		using (NetworkStream stream = client.GetStream())
		{
			StreamReader reader = new StreamReader(stream);
			string[] request = (reader.ReadLine() ?? "").Split(' ');
			while (!string.IsNullOrEmpty(reader.ReadLine()))
			{
			}
			Uri uri = new Uri(new Uri("http://localhost/"), request.Length > 1 ? request[1] : "/");
			string status = "200 OK";
			byte[] body = Encoding.UTF8.GetBytes("ok");
			if (uri.AbsolutePath.EndsWith("/set_ads_stats.php"))
			{
				var query = HttpUtility.ParseQueryString(uri.Query);
				string package = query["package_id"] ?? "";
				clicks.AddOrUpdate(package, int.Parse(query["click"] ?? "0"), (key, n) => n + int.Parse(query["click"] ?? "0"));
				impressions.AddOrUpdate(package, int.Parse(query["impression"] ?? "0"), (key, n) => n + int.Parse(query["impression"] ?? "0"));
			}
			else
			{
				string file = Path.Combine(folder, Uri.UnescapeDataString(uri.AbsolutePath).TrimStart('/'));
				if (File.Exists(file))
					body = File.ReadAllBytes(file);
				else
				{
					status = "404 Not Found";
					body = Encoding.UTF8.GetBytes("not found");
				}
			}
			byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
			stream.Write(head, 0, head.Length);
			stream.Write(body, 0, body.Length);
		}
	}

	// dotnet run --project stubs/CrossPromoServer -- [folder] [port]; Enter stops it and prints the counts.
	static void Main(string[] args)
	{
		CrossPromoServer server = new CrossPromoServer(args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "site"), args.Length > 1 ? int.Parse(args[1]) : 8080);
		Console.WriteLine("Serving on http://127.0.0.1:" + server.Port + "/; set http_proxy to that address.");
		Console.ReadLine();
		foreach (var entry in server.impressions)
			Console.WriteLine(entry.Key + ": " + entry.Value + " impressions, " + server.clicks[entry.Key] + " clicks");
		server.Stop();
	}
}
