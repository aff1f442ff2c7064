// Stand-in for the game's backends: one small HTTP listener on 127.0.0.1 that answers the time and
// remote-config service, the config and quest sheets, the cities' bundles, the device registration and the
// Miveria backend.
// The engine stand-in sends the game's URLs here with the original host name in X-Original-Host;
// routes match that host and the path, and fall back to the path alone.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;

namespace StubServer
{
	/// <summary>One request as the handlers see it.</summary>
	internal class Request
	{
		public string Method, Host, Path, Body;
		/// <summary>Query and form fields; a key may repeat.</summary>
		public Dictionary<string, List<string>> Fields = new Dictionary<string, List<string>>();

		public string Field(string key)
		{
			List<string> values;
			return Fields.TryGetValue(key, out values) && values.Count > 0 ? values[0] : null;
		}
	}

	public class BackendServer
	{
		public const string TimeHost = "timeservice.example";
		/// <summary>Answers keep quotes and other characters plain (\" rather than \u0022).</summary>
		internal static readonly JsonSerializerOptions Json = new JsonSerializerOptions { Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

		readonly string sheetFolder = Path.Combine(AppContext.BaseDirectory, "ServerData");
		// (host, match, handle); a handler's null answer means 404.
		readonly List<Tuple<string, Func<Request, bool>, Func<Request, string>>> routes =
			new List<Tuple<string, Func<Request, bool>, Func<Request, string>>>();
		HttpListener listener;
		TcpListener proxy;
		Thread thread;

		public UserStore Users { get; private set; }
		public string DataFolder { get; private set; }
		public int Port { get; private set; }

		/// <summary>dataFolder keeps the per-user data; port 0 picks a free port at Start.</summary>
		public BackendServer(string dataFolder, int port = 0)
		{
			DataFolder = dataFolder;
			Port = port;
			Users = new UserStore(dataFolder);

			Add(TimeHost, r => r.Path == "/services/index.php", TimeService);
			// MenuSystem's connection check opens http://www.google.com; any answer means "connected".
			Add("www.google.com", r => r.Path == "/", r => "ok");
			new Registration(Users).AddRoutes(this);
			new Miveria(Users).AddRoutes(this);
			// Config and quest sheets, and the cities' bundles (assetCityN: a blank placeholder, one sprite name a
			// line as the engine stand-in's AssetBundle reads it): any GET whose last path part names a shipped file.
			Add(null, r => r.Method == "GET" && SheetPath(r) != null, r => File.ReadAllText(SheetPath(r)));
		}

		public string BaseUrl { get { return "http://127.0.0.1:" + Port; } }
		/// <summary>The proxy for the game's plain .NET web calls, set at Start.</summary>
		public string ProxyUrl { get; private set; }

		public void Start()
		{
			if (Port == 0)
			{
				TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
				probe.Start();
				Port = ((IPEndPoint)probe.LocalEndpoint).Port;
				probe.Stop();
			}
			listener = new HttpListener();
			listener.Prefixes.Add(BaseUrl + "/");
			listener.Start();
			thread = new Thread(Listen) { IsBackground = true, Name = "StubServer" };
			thread.Start();
			proxy = new TcpListener(IPAddress.Loopback, 0);
			proxy.Start();
			ProxyUrl = "http://127.0.0.1:" + ((IPEndPoint)proxy.LocalEndpoint).Port;
			new Thread(Proxy) { IsBackground = true, Name = "StubServerProxy" }.Start();
		}

		public void Stop()
		{
			if (listener == null) return;
			listener.Close();
			listener = null;
			proxy.Stop();
			thread.Join(2000);
		}

		/// <summary>host null: matched by the path alone.</summary>
		internal void Add(string host, Func<Request, bool> match, Func<Request, string> handle)
		{
			routes.Add(Tuple.Create(host, match, handle));
		}

		void Listen()
		{
			HttpListener l = listener;
			while (l.IsListening)
			{
				HttpListenerContext context;
				try { context = l.GetContext(); }
				catch (Exception) { return; }
				ThreadPool.QueueUserWorkItem(_ => Serve(context));
			}
		}

		void Serve(HttpListenerContext context)
		{
			HttpListenerRequest http = context.Request;
			Request r = new Request();
			r.Method = http.HttpMethod;
			r.Host = http.Headers["X-Original-Host"] ?? "";
			r.Path = http.Url.AbsolutePath;
			using (StreamReader reader = new StreamReader(http.InputStream, Encoding.UTF8)) r.Body = reader.ReadToEnd();
			AddFields(r, http.Url.Query.TrimStart('?'));
			if ((http.ContentType ?? "").StartsWith("application/x-www-form-urlencoded")) AddFields(r, r.Body);

			string body;
			int status = Answer(r, out body);
			byte[] bytes = Encoding.UTF8.GetBytes(body);
			try
			{
				context.Response.StatusCode = status;
				context.Response.ContentType = body.StartsWith("{") ? "application/json" : "text/plain";
				context.Response.ContentLength64 = bytes.Length;
				context.Response.OutputStream.Write(bytes, 0, bytes.Length); context.Response.Close();
			}
			catch (Exception) { }
		}

		int Answer(Request r, out string body)
		{
			try
			{
				Func<Request, string> handle = Find(r, true) ?? Find(r, false);
				body = handle == null ? null : handle(r);
				if (body == null) { body = "not found"; return 404; }
				return 200;
			}
			catch (Exception e)
			{
				body = e.Message;
				return 500;
			}
		}

		/// <summary>
		/// Plain .NET web calls of the game (WebClient) don't pass through the engine's host map; pointed at this
		/// proxy (WebRequest.DefaultWebProxy), they reach the same routes: "GET http://host/path HTTP/1.1".
		/// </summary>
		void Proxy()
		{
			TcpListener l = proxy;
			while (true)
			{
				TcpClient client;
				try { client = l.AcceptTcpClient(); }
				catch (Exception) { return; }
				ThreadPool.QueueUserWorkItem(_ =>
				{
					using (client)
					using (NetworkStream stream = client.GetStream())
					{
						StreamReader reader = new StreamReader(stream, Encoding.ASCII);
						string[] line = (reader.ReadLine() ?? "").Split(' ');
						int length = 0;
						for (string h = reader.ReadLine(); !string.IsNullOrEmpty(h); h = reader.ReadLine())
							if (h.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase)) length = int.Parse(h.Substring(15).Trim());
						char[] data = new char[length];
						for (int n = 0; n < length; ) n += reader.Read(data, n, length - n);
						Uri uri;
						string body;
						int status = 400;
						if (line.Length == 3 && Uri.TryCreate(line[1], UriKind.Absolute, out uri))
						{
							Request r = new Request { Method = line[0], Host = uri.Host, Path = uri.AbsolutePath, Body = new string(data) };
							AddFields(r, uri.Query.TrimStart('?'));
							status = Answer(r, out body);
						}
						else body = "bad request";
						byte[] bytes = Encoding.UTF8.GetBytes(body);
						byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + " " + (status == 200 ? "OK" : "Error") + "\r\nContent-Length: " + bytes.Length + "\r\nConnection: close\r\n\r\n");
						stream.Write(head, 0, head.Length);
						stream.Write(bytes, 0, bytes.Length);
					}
				});
			}
		}

		Func<Request, string> Find(Request r, bool byHost)
		{
			foreach (var route in routes)
			{
				if (byHost && (route.Item1 == null || route.Item1 != r.Host)) continue;
				if (route.Item2(r)) return route.Item3;
			}
			return null;
		}

		static void AddFields(Request r, string text)
		{
			foreach (string pair in text.Split('&'))
			{
				if (pair.Length == 0) continue;
				int eq = pair.IndexOf('=');
				string key = WebUtility.UrlDecode(eq < 0 ? pair : pair.Substring(0, eq));
				string value = eq < 0 ? "" : WebUtility.UrlDecode(pair.Substring(eq + 1));
				if (!r.Fields.ContainsKey(key)) r.Fields[key] = new List<string>();
				r.Fields[key].Add(value);
			}
		}

		string SheetPath(Request r)
		{
			string name = r.Path.Substring(r.Path.LastIndexOf('/') + 1);
			string path = Path.Combine(sheetFolder, name);
			return name.Length > 0 && name != "TimeService.json" && File.Exists(path) ? path : null;
		}

		/// <summary>The remote-config flags shipped in TimeService.json, plus "date": the server's UTC clock.</summary>
		string TimeService(Request r)
		{
			Dictionary<string, object> flags = JsonSerializer.Deserialize<Dictionary<string, object>>(File.ReadAllText(Path.Combine(sheetFolder, "TimeService.json")));
			flags.Remove("_comment");
			flags["date"] = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ss");
			return JsonSerializer.Serialize(flags, Json);
		}
	}
}
