// Stand-in for Unity's WWW, WWWForm and UnityEngine.Networking.UnityWebRequest (not Unity): real HTTP with HttpClient.
// Every URL goes through the host map (env UNITY_HOST_MAP, see engine-api.md): a mapped host is sent to
// http://<address> with the original host name in the header X-Original-Host; an unmapped remote host is never called.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
	internal sealed class WebCall
	{
		static readonly HttpClient client = new HttpClient(new HttpClientHandler { UseCookies = false }) { Timeout = Timeout.InfiniteTimeSpan };
		public volatile bool done;
		public long status;
		public byte[] data = new byte[0];
		public string error, reason;
		public bool networkError;
		public Dictionary<string, string> headers = new Dictionary<string, string>();
		Task task;

		/// "*=127.0.0.1:5123" or "a.example=127.0.0.1:5123;b.example=..." ; null when the host is not mapped.
		internal static string MapHost(string host)
		{
			string map = Environment.GetEnvironmentVariable("UNITY_HOST_MAP") ?? "";
			string star = null;
			foreach (var part in map.Split(new[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries))
			{
				int eq = part.IndexOf('=');
				if (eq < 0) continue;
				string k = part.Substring(0, eq).Trim(), v = part.Substring(eq + 1).Trim();
				if (string.Equals(k, host, StringComparison.OrdinalIgnoreCase)) return v;
				if (k == "*") star = v;
			}
			return star;
		}

		public WebCall(string url, string method, byte[] body, IEnumerable<KeyValuePair<string, string>> requestHeaders, int timeoutSeconds)
		{
			var hdrs = requestHeaders == null ? new List<KeyValuePair<string, string>>() : requestHeaders.ToList();
			Interlocked.Increment(ref Engine.webCallsInFlight);
			task = Task.Run(() => Run(url, method, body, hdrs, timeoutSeconds));
		}

		async Task Run(string url, string method, byte[] body, List<KeyValuePair<string, string>> requestHeaders, int timeoutSeconds)
		{
			try
			{
				Uri uri;
				if (!Uri.TryCreate(url, UriKind.Absolute, out uri) || (uri.Scheme != "http" && uri.Scheme != "https")) { Fail("Malformed URL", true); return; }
				string target = MapHost(uri.Host);
				bool local = uri.IsLoopback;
				if (target == null && !local) { Fail("Cannot resolve destination host", true); return; }
				var sendUri = target == null ? uri : new Uri("http://" + target + uri.PathAndQuery);
				var req = new HttpRequestMessage(new HttpMethod(method), sendUri);
				if (target != null) req.Headers.TryAddWithoutValidation("X-Original-Host", uri.Host);
				if (body != null) req.Content = new ByteArrayContent(body);
				foreach (var h in requestHeaders)
				{
					if (h.Key.StartsWith("Content-", StringComparison.OrdinalIgnoreCase))
					{
						if (req.Content == null) req.Content = new ByteArrayContent(new byte[0]);
						req.Content.Headers.Remove(h.Key);
						req.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
					}
					else req.Headers.TryAddWithoutValidation(h.Key, h.Value);
				}
				// A timeout of 0 becomes 100 seconds here, while UnityWebRequest treats 0 as no
				// timeout.
				using (var cts = new CancellationTokenSource(TimeSpan.FromSeconds(timeoutSeconds > 0 ? timeoutSeconds : 100)))
				using (var resp = await client.SendAsync(req, cts.Token).ConfigureAwait(false))
				{
					data = await resp.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
					status = (long)resp.StatusCode;
					reason = resp.ReasonPhrase;
					foreach (var h in resp.Headers.Concat(resp.Content.Headers)) headers[h.Key] = string.Join(", ", h.Value);
					if (status >= 400) error = status + " " + reason;
				}
			}
			catch (OperationCanceledException) { Fail("Request timeout", true); }
			catch (HttpRequestException) { Fail("Cannot connect to destination host", true); }
			catch (Exception e) { Fail(e.Message, true); }
			finally { done = true; Interlocked.Decrement(ref Engine.webCallsInFlight); }
		}
		void Fail(string message, bool network) { error = message; networkError = network; status = 0; }
		public void Wait() { try { task.Wait(); } catch (Exception) { } }
	}

	public class WWWForm
	{
		readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
		public Dictionary<string, string> headers { get { return new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } }; } }
		public byte[] data { get { return Encoding.UTF8.GetBytes(string.Join("&", fields.Select(f => WWW.EscapeURL(f.Key) + "=" + WWW.EscapeURL(f.Value)))); } }
	}

	public class WWW : CustomYieldInstruction
	{
		readonly WebCall call;
		public WWW(string url) { call = new WebCall(url, "GET", null, null, 0); }
		public WWW(string url, WWWForm form) { call = new WebCall(url, "POST", form.data, form.headers, 0); }

		/// <summary>
		/// Blocks the calling thread until the request ends and then reports done, unlike Unity,
		/// which lets the coroutine yield frame by frame without blocking.
		/// </summary>
		public override bool keepWaiting { get { call.Wait(); return false; } }
		public bool isDone { get { return call.done; } }
		/// <summary>
		/// Jumps from 0 to 1 with no values between, unlike Unity's reported download progress.
		/// </summary>
		public float progress { get { return call.done ? 1f : 0f; } }
		public string error { get { return call.done ? call.error : null; } }
		public byte[] bytes { get { call.Wait(); return call.data; } }
		public string text { get { call.Wait(); return Encoding.UTF8.GetString(call.data); } }
		/// <summary>
		/// A blank 1x1 texture whatever was downloaded, while Unity decodes the image data.
		/// </summary>
		public Texture2D texture { get { call.Wait(); return new Texture2D(1, 1); } }

		public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }
		public static string UnEscapeURL(string s) { return WebUtility.UrlDecode(s); }
	}
}

namespace UnityEngine.Networking
{
	public class UnityWebRequest : IDisposable
	{
		internal WebCall call;
		readonly List<KeyValuePair<string, string>> requestHeaders = new List<KeyValuePair<string, string>>();
		UnityWebRequestAsyncOperation op;

		public UnityWebRequest(string url, string method) { this.url = url; this.method = method; }
		public UnityWebRequest(string url, string method, DownloadHandler downloadHandler, UploadHandler uploadHandler) : this(url, method)
		{
			this.downloadHandler = downloadHandler;
			this.uploadHandler = uploadHandler;
		}

		public string url { get; set; }
		public string method { get; set; }
		public int timeout { get; set; }
		public DownloadHandler downloadHandler { get; set; }
		public UploadHandler uploadHandler { get; set; }

		public void SetRequestHeader(string name, string value)
		{
			requestHeaders.RemoveAll(h => string.Equals(h.Key, name, StringComparison.OrdinalIgnoreCase));
			requestHeaders.Add(new KeyValuePair<string, string>(name, value));
		}

		/// Starts the HTTP call; without a Content-Type header the upload handler's type (default application/octet-stream) is sent.
		public UnityWebRequestAsyncOperation SendWebRequest()
		{
			// A second call returns the first operation, unlike Unity, which throws
			// InvalidOperationException when a request is sent again.
			if (op != null) return op;
			var hdrs = new List<KeyValuePair<string, string>>(requestHeaders);
			if (uploadHandler != null && !hdrs.Any(h => string.Equals(h.Key, "Content-Type", StringComparison.OrdinalIgnoreCase)))
				hdrs.Add(new KeyValuePair<string, string>("Content-Type", uploadHandler.contentType ?? "application/octet-stream"));
			call = new WebCall(url, method, uploadHandler == null ? null : uploadHandler.data, hdrs, timeout);
			op = new UnityWebRequestAsyncOperation(this);
			return op;
		}
		public UnityWebRequestAsyncOperation Send() { return SendWebRequest(); }

		internal void Finish()
		{
			call.Wait();
			if (downloadHandler != null && !downloadHandler.received) { downloadHandler.received = true; downloadHandler.bytes = call.data; }
		}

		public bool isDone { get { if (call != null && call.done) { Finish(); return true; } return false; } }
		public bool isNetworkError { get { return isDone && call.networkError; } }
		public bool isHttpError { get { return isDone && call.status >= 400; } }
		public string error
		{
			get
			{
				if (!isDone) return null;
				if (call.networkError) return call.error;
				return call.status >= 400 ? "HTTP/1.1 " + call.status + " " + call.reason : null;
			}
		}
		public long responseCode { get { return isDone ? call.status : -1; } }
		public float downloadProgress { get { return isDone ? 1f : 0f; } }
		/// <summary>
		/// Does nothing, so a running call goes on to its end, while Unity's Dispose aborts a
		/// request still in progress and releases its resources.
		/// </summary>
		public void Dispose() { }

		public static UnityWebRequest Get(string uri) { return new UnityWebRequest(uri, "GET", new DownloadHandlerBuffer(), null); }
		/// As Unity: the form's data in a raw upload handler, its headers set as request headers.
		public static UnityWebRequest Post(string uri, WWWForm formData)
		{
			var r = new UnityWebRequest(uri, "POST", new DownloadHandlerBuffer(), new UploadHandlerRaw(formData.data));
			foreach (var h in formData.headers) r.SetRequestHeader(h.Key, h.Value);
			return r;
		}
	}

	public class UnityWebRequestAsyncOperation : AsyncOperation
	{
		public UnityWebRequest webRequest { get; private set; }
		internal UnityWebRequestAsyncOperation(UnityWebRequest r) { webRequest = r; }
		public override bool isDone { get { if (!done && webRequest.isDone) Complete(); return done; } }
		internal override void WaitForCompletion() { webRequest.Finish(); Complete(); }
	}

	public abstract class DownloadHandler
	{
		internal bool received;
		internal byte[] bytes = new byte[0];
		public byte[] data { get { return bytes; } }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }
	}
	public sealed class DownloadHandlerBuffer : DownloadHandler { }

	public abstract class UploadHandler
	{
		internal byte[] payload;
		public byte[] data { get { return payload; } }
		public string contentType { get; set; }
	}
	public sealed class UploadHandlerRaw : UploadHandler
	{
		public UploadHandlerRaw(byte[] data) { payload = data; }
	}
}
