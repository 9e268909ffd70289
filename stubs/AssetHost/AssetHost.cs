// Stand-in for the game's web host that serves asset bundles: it answers plain HTTP GETs on a
// loopback port for any host name from FOLDER/<path>, so a client whose http_proxy points here
// gets the files the game's URLs name. Usage: AssetHost FOLDER [PORT] (default 8080).
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

public sealed class AssetHost : IDisposable
{
	readonly TcpListener listener;
	readonly string folder;

	public AssetHost(string folder, int port)
	{
		this.folder = Path.GetFullPath(folder);
		listener = new TcpListener(IPAddress.Loopback, port);
		listener.Start();
		Task.Run(Serve);
	}

	public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }

	async Task Serve()
	{
		while (true)
		{
			TcpClient client;
			try { client = await listener.AcceptTcpClientAsync(); }
			catch (Exception) { return; }
			_ = Task.Run(() => Answer(client));
		}
	}

	void Answer(TcpClient client)
	{
		using (client)
		using (NetworkStream stream = client.GetStream())
		{
			var reader = new StreamReader(stream, Encoding.ASCII);
			string[] request = (reader.ReadLine() ?? "").Split(' ');
			while (!string.IsNullOrEmpty(reader.ReadLine())) { }
			// A proxied request names the whole URL; a direct one only the path.
			string path = request.Length > 1 ? request[1] : "/";
			if (Uri.TryCreate(path, UriKind.Absolute, out Uri uri)) path = uri.AbsolutePath;
			string file = Path.GetFullPath(Path.Combine(folder, Uri.UnescapeDataString(path).TrimStart('/')));
			bool found = request[0] == "GET" && file.StartsWith(folder) && File.Exists(file);
			byte[] body = found ? File.ReadAllBytes(file) : Encoding.ASCII.GetBytes("not found");
			Console.WriteLine((found ? "200 " : "404 ") + path);
			byte[] head = Encoding.ASCII.GetBytes((found ? "HTTP/1.1 200 OK" : "HTTP/1.1 404 Not Found") + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
			stream.Write(head, 0, head.Length);
			stream.Write(body, 0, body.Length);
		}
	}

	public void Dispose() { listener.Stop(); }

	static void Main(string[] args)
	{
		if (args.Length < 1) { Console.WriteLine("usage: AssetHost FOLDER [PORT]"); return; }
		using (var host = new AssetHost(args[0], args.Length > 1 ? int.Parse(args[1]) : 8080))
		{
			Console.WriteLine("serving " + args[0] + " on 127.0.0.1:" + host.Port);
			Task.Delay(-1).Wait();
		}
	}
}
