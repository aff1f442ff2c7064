// Stand-in for the game's backends: one small HTTP listener on 127.0.0.1 that answers the time and
// remote-config service, the config and quest sheets, the device registration and the Miveria backend.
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
			// Config and quest sheets: any GET whose last path part names a shipped file.
			Add(null, r => r.Method == "GET" && SheetPath(r) != null, r => File.ReadAllText(SheetPath(r)));
		}

		public string BaseUrl { get { return "http://127.0.0.1:" + Port; } }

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
		}

		public void Stop()
		{
			if (listener == null) return;
			listener.Close();
			listener = null;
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

			int status = 200;
			string body;
			try
			{
				Func<Request, string> handle = Find(r, true) ?? Find(r, false);
				body = handle == null ? null : handle(r);
				if (body == null) { status = 404; body = "not found"; }
			}
			catch (Exception e)
			{
				status = 500;
				body = e.Message;
			}
			byte[] bytes = Encoding.UTF8.GetBytes(body);
			context.Response.StatusCode = status;
			context.Response.ContentType = body.StartsWith("{") ? "application/json" : "text/plain";
			context.Response.ContentLength64 = bytes.Length;
			try { context.Response.OutputStream.Write(bytes, 0, bytes.Length); context.Response.Close(); }
			catch (Exception) { }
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
