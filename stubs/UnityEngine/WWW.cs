// Part of the plain stand-in for the Unity engine: WWW and WWWForm over real HTTP (System.Net.Http); file:// URLs read the file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public sealed class WWW
	{
		/// <summary>
		/// Requests sent through this client fail after ten seconds with the error text "Request
		/// timed out", whereas Unity's WWW applies no timeout of its own.
		/// </summary>
		static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly Task task;
		byte[] body;
		string err;
		volatile bool done;

		public WWW(string url) : this(url, null, null) { }
		public WWW(string url, WWWForm form) : this(url, form != null ? form.data : new byte[0], form != null ? form.headers : null) { }
		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			if (url != null && url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
			{
				try { body = File.ReadAllBytes(new Uri(url).LocalPath); }
				catch (Exception e) { err = e.Message; }
				done = true;
				return;
			}
			task = Task.Run(async () =>
			{
				try
				{
					var req = new HttpRequestMessage(postData != null ? HttpMethod.Post : HttpMethod.Get, url);
					string type = "application/x-www-form-urlencoded";
					if (headers != null)
						foreach (var h in headers)
						{
							if (h.Key.Equals("Content-Type", StringComparison.OrdinalIgnoreCase)) type = h.Value;
							else req.Headers.TryAddWithoutValidation(h.Key, h.Value);
						}
					if (postData != null)
					{
						req.Content = new ByteArrayContent(postData);
						req.Content.Headers.ContentType = MediaTypeHeaderValue.Parse(type);
					}
					using (var resp = await http.SendAsync(req).ConfigureAwait(false))
					{
						body = await resp.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
						if (!resp.IsSuccessStatusCode) err = (int)resp.StatusCode + " " + resp.ReasonPhrase;
					}
				}
				catch (Exception e) { err = e is TaskCanceledException ? "Request timed out" : (e.InnerException ?? e).Message; }
				finally { done = true; }
			});
		}

		// a frame waiting on this request lets it finish (bounded by the client timeout), so runs do not depend on wall-clock speed
		internal void Wait()
		{
			try { task?.Wait(TimeSpan.FromSeconds(15)); } catch (Exception) { }
		}

		public bool isDone { get { return done; } }
		public string error { get { return done ? err : null; } }
		public byte[] bytes { get { return done && body != null ? body : new byte[0]; } }
		public string text
		{
			get
			{
				var b = bytes;
				int skip = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
				return Encoding.UTF8.GetString(b, skip, b.Length - skip);
			}
		}
		public Texture2D texture { get { var t = new Texture2D(2, 2); if (done && body != null) t.LoadImage(body); return t; } }
		public static string EscapeURL(string s) { return s == null ? null : Uri.EscapeDataString(s).Replace("%20", "+"); }
	}

	public sealed class WWWForm
	{
		readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
		public byte[] data
		{
			get { return Encoding.UTF8.GetBytes(string.Join("&", fields.Select(f => WWW.EscapeURL(f.Key) + "=" + WWW.EscapeURL(f.Value)))); }
		}
		public Dictionary<string, string> headers
		{
			get { return new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } }; }
		}
	}
}
