// Stand-in for the Unity engine (UnityEngine): WWW and WWWForm over HttpClient; the request runs in the background and isDone turns true when it ends.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
	public sealed partial class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient();
		static int pending;

		volatile bool done;
		string failure;
		byte[] body = new byte[0];
		Texture2D image;

		internal static bool AnyPending { get { return Volatile.Read(ref pending) > 0; } }

		public WWW(string url) : this(url, null, null)
		{
		}

		public WWW(string url, WWWForm form) : this(url, form.data, form.headers)
		{
		}

		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			Interlocked.Increment(ref pending);
			Task.Run(() => Fetch(url, postData, headers));
		}

		async Task Fetch(string url, byte[] postData, Dictionary<string, string> headers)
		{
			try
			{
				if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
				{
					body = File.ReadAllBytes(new Uri(url).LocalPath);
					return;
				}
				HttpRequestMessage request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
				if (postData != null)
					request.Content = new ByteArrayContent(postData);
				if (headers != null)
					foreach (KeyValuePair<string, string> h in headers)
						if (!request.Headers.TryAddWithoutValidation(h.Key, h.Value) && request.Content != null)
						{
							request.Content.Headers.Remove(h.Key);
							request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
						}
				using (HttpResponseMessage response = await client.SendAsync(request).ConfigureAwait(false))
				{
					body = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
					if (!response.IsSuccessStatusCode)
						failure = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				failure = e.InnerException != null ? e.InnerException.Message : e.Message;
			}
			finally
			{
				done = true;
				Interlocked.Decrement(ref pending);
			}
		}

		public bool isDone { get { return done; } }
		public string error { get { return done ? failure : null; } }
		public byte[] bytes { get { return done ? body : new byte[0]; } }
		public string text { get { return done ? new UTF8Encoding(false).GetString(body).TrimStart('\uFEFF') : ""; } }

		/// <summary>A texture of the answer's image size (PNG/JPEG header); blank 8x8 when the answer is no image.</summary>
		public Texture2D texture
		{
			get
			{
				if (image == null)
				{
					image = new Texture2D(8, 8);
					image.LoadImage(bytes);
				}
				return image;
			}
		}

		public static string EscapeURL(string s)
		{
			return Uri.EscapeDataString(s).Replace("%20", "+");
		}

		/// <summary>
		/// Dispose does nothing in this stub, so the background request keeps running and still
		/// sets isDone and decrements the pending count; Unity's Dispose aborts a download that is
		/// still in progress.
		/// </summary>
		public void Dispose()
		{
		}
	}

	/// <summary>Form fields are sent url-encoded, or as multipart/form-data once binary data is added.</summary>
	public sealed partial class WWWForm
	{
		readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		readonly List<Tuple<string, byte[], string, string>> files = new List<Tuple<string, byte[], string, string>>();
		readonly string boundary = "----form" + Guid.NewGuid().ToString("N");

		public void AddField(string fieldName, string value)
		{
			fields.Add(new KeyValuePair<string, string>(fieldName, value));
		}

		public void AddField(string fieldName, int i)
		{
			AddField(fieldName, i.ToString());
		}

		public void AddBinaryData(string fieldName, byte[] contents, string fileName = null, string mimeType = null)
		{
			files.Add(Tuple.Create(fieldName, contents, fileName ?? fieldName + ".dat", mimeType ?? "application/octet-stream"));
		}

		public Dictionary<string, string> headers
		{
			get
			{
				return new Dictionary<string, string>
				{
					{ "Content-Type", files.Count == 0 ? "application/x-www-form-urlencoded" : "multipart/form-data; boundary=\"" + boundary + "\"" }
				};
			}
		}

		public byte[] data
		{
			get
			{
				if (files.Count == 0)
				{
					List<string> pairs = fields.ConvertAll(f => WWW.EscapeURL(f.Key) + "=" + WWW.EscapeURL(f.Value ?? ""));
					return Encoding.UTF8.GetBytes(string.Join("&", pairs));
				}
				MemoryStream s = new MemoryStream();
				Action<string> write = t => { byte[] b = Encoding.UTF8.GetBytes(t); s.Write(b, 0, b.Length); };
				foreach (KeyValuePair<string, string> f in fields)
					write("--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + f.Key + "\"\r\nContent-Type: text/plain; charset=\"utf-8\"\r\n\r\n" + f.Value + "\r\n");
				foreach (Tuple<string, byte[], string, string> f in files)
				{
					write("--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + f.Item1 + "\"; filename=\"" + f.Item3 + "\"\r\nContent-Type: " + f.Item4 + "\r\n\r\n");
					s.Write(f.Item2, 0, f.Item2.Length);
					write("\r\n");
				}
				write("--" + boundary + "--\r\n");
				return s.ToArray();
			}
		}
	}
}
