// Stand-in for Unity's WWW, WWWForm and UnityEngine.Networking.UnityWebRequest (not Unity): real HTTP with HttpClient.
// Every URL goes through the host map (env UNITY_HOST_MAP, see engine-api.md): a mapped host is sent to
// http://<address> with the original host name in the header X-Original-Host; an unmapped remote host is never called.
using System;
using System.Collections.Generic;
using System.IO;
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
			finally { done = true; }
		}
		void Fail(string message, bool network) { error = message; networkError = network; status = 0; }
		public void Wait() { try { task.Wait(); } catch (Exception) { } }
	}

	public class WWWForm
	{
		internal List<KeyValuePair<string, byte[]>> fields = new List<KeyValuePair<string, byte[]>>();
		internal List<string[]> files = new List<string[]>();
		string boundary = "----UnityBoundary" + Guid.NewGuid().ToString("N");

		public void AddField(string fieldName, string value) { AddField(fieldName, value, Encoding.UTF8); }
		public void AddField(string fieldName, string value, Encoding e) { fields.Add(new KeyValuePair<string, byte[]>(fieldName, e.GetBytes(value ?? ""))); files.Add(null); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
		public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType)
		{
			fields.Add(new KeyValuePair<string, byte[]>(fieldName, contents));
			files.Add(new[] { fileName ?? fieldName + ".dat", mimeType ?? "application/octet-stream" });
		}
		bool Multipart { get { return files.Any(f => f != null); } }
		public Dictionary<string, string> headers
		{
			get { return new Dictionary<string, string> { { "Content-Type", Multipart ? "multipart/form-data; boundary=\"" + boundary + "\"" : "application/x-www-form-urlencoded" } }; }
		}
		public byte[] data
		{
			get
			{
				var ms = new MemoryStream();
				if (!Multipart)
				{
					string s = string.Join("&", fields.Select(f => WWW.EscapeURL(f.Key) + "=" + WWW.EscapeURL(Encoding.UTF8.GetString(f.Value))));
					return Encoding.UTF8.GetBytes(s);
				}
				for (int i = 0; i < fields.Count; i++)
				{
					string head = "--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + fields[i].Key + "\"" +
						(files[i] != null ? "; filename=\"" + files[i][0] + "\"\r\nContent-Type: " + files[i][1] : "\r\nContent-Type: text/plain; charset=\"utf-8\"") + "\r\n\r\n";
					var hb = Encoding.UTF8.GetBytes(head);
					ms.Write(hb, 0, hb.Length);
					ms.Write(fields[i].Value, 0, fields[i].Value.Length);
					ms.Write(new byte[] { 13, 10 }, 0, 2);
				}
				var end = Encoding.UTF8.GetBytes("--" + boundary + "--\r\n");
				ms.Write(end, 0, end.Length);
				return ms.ToArray();
			}
		}
	}

	public class WWW : CustomYieldInstruction, IDisposable
	{
		readonly WebCall call;
		public string url { get; private set; }

		public WWW(string url) { this.url = url; call = new WebCall(url, "GET", null, null, 0); }
		public WWW(string url, WWWForm form) { this.url = url; call = new WebCall(url, "POST", form.data, form.headers, 0); }
		public WWW(string url, byte[] postData) : this(url, postData, null) { }
		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			this.url = url;
			call = new WebCall(url, postData == null ? "GET" : "POST", postData, headers, 0);
		}

		public override bool keepWaiting { get { call.Wait(); return false; } }
		public bool isDone { get { return call.done; } }
		public float progress { get { return call.done ? 1f : 0f; } }
		public string error { get { return call.done ? call.error : null; } }
		public byte[] bytes { get { call.Wait(); return call.data; } }
		public string text { get { call.Wait(); return Encoding.UTF8.GetString(call.data); } }
		public Dictionary<string, string> responseHeaders
		{
			get
			{
				var h = new Dictionary<string, string>(call.headers, StringComparer.OrdinalIgnoreCase);
				if (call.status > 0) h["STATUS"] = "HTTP/1.1 " + call.status + " " + call.reason;
				return h;
			}
		}
		public Texture2D texture { get { call.Wait(); return new Texture2D(1, 1); } }
		public void Dispose() { }

		public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }
		public static string EscapeURL(string s, Encoding e) { return WebUtility.UrlEncode(s); }
		public static string UnEscapeURL(string s) { return WebUtility.UrlDecode(s); }
		public static string UnEscapeURL(string s, Encoding e) { return WebUtility.UrlDecode(s); }
	}
}

namespace UnityEngine.Networking
{
	public class UnityWebRequest : IDisposable
	{
		internal WebCall call;
		List<KeyValuePair<string, string>> requestHeaders = new List<KeyValuePair<string, string>>();
		UnityWebRequestAsyncOperation op;

		public UnityWebRequest() { method = "GET"; }
		public UnityWebRequest(string url) : this() { this.url = url; }
		public UnityWebRequest(string url, string method) { this.url = url; this.method = method; }
		public UnityWebRequest(string url, string method, DownloadHandler downloadHandler, UploadHandler uploadHandler) : this(url, method)
		{
			this.downloadHandler = downloadHandler;
			this.uploadHandler = uploadHandler;
		}

		public string url { get; set; }
		public Uri uri { get { return new Uri(url); } set { url = value.ToString(); } }
		public string method { get; set; }
		public int timeout { get; set; }
		public DownloadHandler downloadHandler { get; set; }
		public UploadHandler uploadHandler { get; set; }

		public void SetRequestHeader(string name, string value)
		{
			requestHeaders.RemoveAll(h => string.Equals(h.Key, name, StringComparison.OrdinalIgnoreCase));
			requestHeaders.Add(new KeyValuePair<string, string>(name, value));
		}
		public string GetRequestHeader(string name) { return requestHeaders.Where(h => string.Equals(h.Key, name, StringComparison.OrdinalIgnoreCase)).Select(h => h.Value).FirstOrDefault(); }

		public UnityWebRequestAsyncOperation SendWebRequest()
		{
			if (op != null) return op;
			var hdrs = new List<KeyValuePair<string, string>>(requestHeaders);
			if (uploadHandler != null && uploadHandler.contentType != null && GetRequestHeader("Content-Type") == null)
				hdrs.Add(new KeyValuePair<string, string>("Content-Type", uploadHandler.contentType));
			call = new WebCall(url, method, uploadHandler == null ? null : uploadHandler.data, hdrs, timeout);
			op = new UnityWebRequestAsyncOperation(this);
			return op;
		}
		public UnityWebRequestAsyncOperation Send() { return SendWebRequest(); }

		internal void Finish()
		{
			call.Wait();
			if (downloadHandler != null && !downloadHandler.received) { downloadHandler.received = true; downloadHandler.ReceiveData(call.data); }
		}

		public bool isDone { get { if (call != null && call.done) { Finish(); return true; } return false; } }
		public bool isNetworkError { get { return isDone && call.networkError; } }
		public bool isHttpError { get { return isDone && call.status >= 400; } }
		public Result result { get { return !isDone ? Result.InProgress : call.networkError ? Result.ConnectionError : call.status >= 400 ? Result.ProtocolError : Result.Success; } }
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
		public string GetResponseHeader(string name)
		{
			if (!isDone) return null;
			return call.headers.Where(h => string.Equals(h.Key, name, StringComparison.OrdinalIgnoreCase)).Select(h => h.Value).FirstOrDefault();
		}
		public void Dispose() { }

		public static UnityWebRequest Get(string uri) { return new UnityWebRequest(uri, "GET", new DownloadHandlerBuffer(), null); }
		public static UnityWebRequest Delete(string uri) { return new UnityWebRequest(uri, "DELETE"); }
		public static UnityWebRequest Put(string uri, byte[] bodyData) { return new UnityWebRequest(uri, "PUT", new DownloadHandlerBuffer(), new UploadHandlerRaw(bodyData)); }
		public static UnityWebRequest Put(string uri, string bodyData) { return Put(uri, Encoding.UTF8.GetBytes(bodyData)); }
		/// As Unity: the string is URL-escaped and sent as application/x-www-form-urlencoded.
		public static UnityWebRequest Post(string uri, string postData)
		{
			var up = new UploadHandlerRaw(Encoding.UTF8.GetBytes(WWW.EscapeURL(postData))) { contentType = "application/x-www-form-urlencoded" };
			return new UnityWebRequest(uri, "POST", new DownloadHandlerBuffer(), up);
		}
		public static UnityWebRequest Post(string uri, WWWForm formData)
		{
			var up = new UploadHandlerRaw(formData.data) { contentType = formData.headers["Content-Type"] };
			return new UnityWebRequest(uri, "POST", new DownloadHandlerBuffer(), up);
		}
		public static UnityWebRequest Post(string uri, Dictionary<string, string> formFields)
		{
			var form = new WWWForm();
			foreach (var kv in formFields) form.AddField(kv.Key, kv.Value);
			return Post(uri, form);
		}
		public static string EscapeURL(string s) { return WWW.EscapeURL(s); }
		public static string UnEscapeURL(string s) { return WWW.UnEscapeURL(s); }

		public enum Result { InProgress, Success, ConnectionError, ProtocolError, DataProcessingError }
	}

	public class UnityWebRequestAsyncOperation : AsyncOperation
	{
		public UnityWebRequest webRequest { get; private set; }
		internal UnityWebRequestAsyncOperation(UnityWebRequest r) { webRequest = r; }
		public override bool isDone { get { if (!done && webRequest.isDone) Complete(); return done; } }
		public override float progress { get { return isDone ? 1f : 0f; } }
		internal override void WaitForCompletion() { webRequest.Finish(); Complete(); }
	}

	public abstract class DownloadHandler : IDisposable
	{
		internal bool received;
		protected byte[] bytes = new byte[0];
		internal virtual void ReceiveData(byte[] d) { bytes = d; }
		public byte[] data { get { return bytes; } }
		public virtual string text { get { return Encoding.UTF8.GetString(bytes); } }
		public bool isDone { get { return received; } }
		public void Dispose() { }
	}
	public sealed class DownloadHandlerBuffer : DownloadHandler { }
	public sealed class DownloadHandlerTexture : DownloadHandler
	{
		public DownloadHandlerTexture() { }
		public DownloadHandlerTexture(bool readable) { }
		public Texture2D texture { get { return new Texture2D(1, 1); } }
	}
	public sealed class DownloadHandlerFile : DownloadHandler
	{
		readonly string path;
		public DownloadHandlerFile(string path) { this.path = path; }
		internal override void ReceiveData(byte[] d) { base.ReceiveData(d); File.WriteAllBytes(path, d); }
	}

	public abstract class UploadHandler : IDisposable
	{
		internal byte[] payload;
		public byte[] data { get { return payload; } }
		public string contentType { get; set; }
		public void Dispose() { }
	}
	public sealed class UploadHandlerRaw : UploadHandler
	{
		public UploadHandlerRaw(byte[] data) { payload = data; }
	}

	public class CertificateHandler : IDisposable
	{
		protected virtual bool ValidateCertificate(byte[] certificateData) { return true; }
		public void Dispose() { }
	}

	public static class UnityWebRequestTexture
	{
	}
	public static class UnityWebRequestAssetBundle
	{
	}
}
