// Stand-in for the game's server: a small HTTP server on 127.0.0.1 that answers the requests the game
// sends, keeping its data in memory. The feature files add their routes (AddSocialRoutes, AddPromoRoutes).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace GameServer
{
	public class Request
	{
		public string Path;
		public Dictionary<string, string> Query = new Dictionary<string, string>();
		public Dictionary<string, string> Form = new Dictionary<string, string>();

		public string this[string key]
		{
			get
			{
				string value;
				if (Form.TryGetValue(key, out value) || Query.TryGetValue(key, out value))
					return value;
				return null;
			}
		}
	}

	public class Response
	{
		public int Status = 200;
		public string ContentType = "text/plain; charset=utf-8";
		public byte[] Body = new byte[0];

		public static implicit operator Response(string text)
		{
			return new Response { Body = Encoding.UTF8.GetBytes(text) };
		}
	}

	public partial class Server : IDisposable
	{
		private readonly HttpListener listener = new HttpListener();
		private readonly Dictionary<string, Func<Request, Response>> routes = new Dictionary<string, Func<Request, Response>>();
		private readonly object gate = new object();
		public readonly string Url;

		/// <summary>
		/// Listens on 127.0.0.1 at the port given, or at a free one for 0.
		/// </summary>
		public Server(int port = 0)
		{
			if (port == 0)
			{
				TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
				probe.Start();
				port = ((IPEndPoint)probe.LocalEndpoint).Port;
				probe.Stop();
			}
			Url = "http://127.0.0.1:" + port;
			AddSocialRoutes();
			AddPromoRoutes();
			listener.Prefixes.Add(Url + "/");
			listener.Start();
			new Thread(Serve) { IsBackground = true }.Start();
		}

		partial void AddSocialRoutes();
		partial void AddPromoRoutes();

		public void Route(string path, Func<Request, Response> handler)
		{
			routes[path] = handler;
		}

		private void Serve()
		{
			while (listener.IsListening)
			{
				HttpListenerContext context;
				try
				{
					context = listener.GetContext();
				}
				catch (Exception)
				{
					return;
				}
				Response response;
				try
				{
					Request request = Read(context.Request);
					Func<Request, Response> handler;
					lock (gate)
						response = routes.TryGetValue(request.Path, out handler) ? handler(request) : new Response { Status = 404 };
				}
				catch (Exception e)
				{
					response = new Response { Status = 500, Body = Encoding.UTF8.GetBytes(e.Message) };
				}
				try
				{
					context.Response.StatusCode = response.Status;
					context.Response.ContentType = response.ContentType;
					context.Response.OutputStream.Write(response.Body, 0, response.Body.Length);
					context.Response.Close();
				}
				catch (Exception)
				{
					// The game gave up on the request; the server goes on.
				}
			}
		}

		private static Request Read(HttpListenerRequest http)
		{
			Request request = new Request { Path = http.Url.AbsolutePath };
			Parse(http.Url.Query.TrimStart('?'), request.Query);
			if (http.HasEntityBody)
			{
				string body = new StreamReader(http.InputStream, Encoding.UTF8).ReadToEnd();
				string type = http.ContentType ?? "";
				if (type.StartsWith("multipart/form-data"))
					ParseMultipart(body, type.Substring(type.IndexOf("boundary=") + 9).Trim('"'), request.Form);
				else
					Parse(body, request.Form);
			}
			return request;
		}

		private static void Parse(string text, Dictionary<string, string> into)
		{
			foreach (string pair in text.Split('&', StringSplitOptions.RemoveEmptyEntries))
			{
				int eq = pair.IndexOf('=');
				string key = eq < 0 ? pair : pair.Substring(0, eq);
				into[WebUtility.UrlDecode(key)] = eq < 0 ? "" : WebUtility.UrlDecode(pair.Substring(eq + 1));
			}
		}

		private static void ParseMultipart(string body, string boundary, Dictionary<string, string> into)
		{
			foreach (string part in body.Split("--" + boundary))
			{
				int nameAt = part.IndexOf("name=\"");
				int split = part.IndexOf("\r\n\r\n");
				if (nameAt < 0 || split < 0)
					continue;
				string name = part.Substring(nameAt + 6, part.IndexOf('"', nameAt + 6) - nameAt - 6);
				into[name] = part.Substring(split + 4).TrimEnd('\r', '\n');
			}
		}

		public void Dispose()
		{
			listener.Close();
		}
	}
}
