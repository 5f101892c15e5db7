// Stand-in for UnityEngine.WWW and WWWForm (Unity engine): real HTTP through HttpClient, finishing over frames.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine {

	/// <summary>
	/// A download (GET) or a post, run on a background task. It is never done in the frame it starts;
	/// from the next frame on, asking isDone waits for the answer (at most Timeout), so every run sees it
	/// in the same frame. `yield return www;` waits for it in a coroutine.
	/// </summary>
	public class WWW : CustomYieldInstruction, IDisposable {
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
		static readonly TimeSpan Timeout = TimeSpan.FromSeconds(35);
		readonly Task task;
		readonly CancellationTokenSource cancel = new CancellationTokenSource();
		readonly int startFrame = Time.frameCount;
		byte[] body = new byte[0];
		string failure;
		Dictionary<string, string> received = new Dictionary<string, string>();

		public string url { get; private set; }

		public WWW(string url) : this(url, null, null) { }
		public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }
		public WWW(string url, byte[] postData, Dictionary<string, string> headers) {
			this.url = url;
			task = Task.Run(() => Fetch(url, postData, headers));
		}

		async Task Fetch(string address, byte[] postData, Dictionary<string, string> headers) {
			try {
				if (address.StartsWith("file://", StringComparison.OrdinalIgnoreCase)) {
					body = File.ReadAllBytes(new Uri(address).LocalPath);
					return;
				}
				HttpRequestMessage request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, address);
				string type = "application/x-www-form-urlencoded";
				if (headers != null)
					foreach (KeyValuePair<string, string> h in headers) {
						if (h.Key.Equals("Content-Type", StringComparison.OrdinalIgnoreCase)) type = h.Value;
						else request.Headers.TryAddWithoutValidation(h.Key, h.Value);
					}
				if (postData != null) {
					request.Content = new ByteArrayContent(postData);
					request.Content.Headers.TryAddWithoutValidation("Content-Type", type);
				}
				using (HttpResponseMessage response = await client.SendAsync(request, cancel.Token)) {
					body = await response.Content.ReadAsByteArrayAsync();
					Dictionary<string, string> got = new Dictionary<string, string>();
					got["STATUS"] = "HTTP/" + response.Version + " " + (int)response.StatusCode + " " + response.ReasonPhrase;
					foreach (var h in response.Headers.Concat(response.Content.Headers)) got[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
					received = got;
					if (!response.IsSuccessStatusCode) failure = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			} catch (Exception e) {
				failure = e is TaskCanceledException && !cancel.IsCancellationRequested ? "Request timeout" : e.Message;
			}
		}

		public bool isDone {
			get {
				if (Time.frameCount == startFrame) return false;
				// Unlike Unity, where isDone only reports progress and never blocks, this blocks
				// the calling frame on the background task for up to Timeout (35 s, just past the
				// client's 30 s limit); if the task is still running after that, isDone stays
				// false and later reads wait again.
				if (!task.IsCompleted) task.Wait(Timeout);
				return task.IsCompleted;
			}
		}
		public override bool keepWaiting { get { return !isDone; } }
		/// <summary>Null on success; else the HTTP status ("404 Not Found") or what went wrong.</summary>
		public string error { get { return isDone ? failure : null; } }
		public byte[] bytes { get { return isDone ? body : new byte[0]; } }
		public string text { get { return isDone ? Encoding.UTF8.GetString(body) : string.Empty; } }

		/// <summary>A new texture holding the downloaded image.</summary>
		public Texture2D texture {
			get {
				Texture2D t = new Texture2D();
				t.name = url;
				t.LoadImage(bytes);
				return t;
			}
		}

		public void Dispose() { cancel.Cancel(); }
	}

	/// <summary>Form fields for a post: url-encoded, or multipart/form-data once binary data is added.</summary>
	public class WWWForm {
		readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		readonly List<Tuple<string, byte[], string, string>> files = new List<Tuple<string, byte[], string, string>>();
		static int forms;
		readonly string boundary = "----WWWFormBoundary" + (++forms).ToString("D8");

		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? string.Empty)); }

		public Dictionary<string, string> headers {
			get {
				return new Dictionary<string, string> { { "Content-Type", files.Count == 0 ? "application/x-www-form-urlencoded" : "multipart/form-data; boundary=\"" + boundary + "\"" } };
			}
		}

		public byte[] data {
			get {
				if (files.Count == 0)
					return Encoding.UTF8.GetBytes(string.Join("&", fields.Select(f => WebUtility.UrlEncode(f.Key) + "=" + WebUtility.UrlEncode(f.Value))));
				MemoryStream m = new MemoryStream();
				Action<string> put = s => { byte[] b = Encoding.UTF8.GetBytes(s); m.Write(b, 0, b.Length); };
				foreach (KeyValuePair<string, string> f in fields)
					put("--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + f.Key + "\"\r\nContent-Type: text/plain; charset=\"utf-8\"\r\n\r\n" + f.Value + "\r\n");
				foreach (Tuple<string, byte[], string, string> f in files) {
					put("--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + f.Item1 + "\"; filename=\"" + f.Item3 + "\"\r\nContent-Type: " + f.Item4 + "\r\n\r\n");
					m.Write(f.Item2, 0, f.Item2.Length);
					put("\r\n");
				}
				put("--" + boundary + "--\r\n");
				return m.ToArray();
			}
		}
	}
}
