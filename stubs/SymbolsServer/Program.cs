// Stand-in for the market's symbols server, which can't be reached here. It answers a GET of
// /StocksHandler.ashx with the JSON file named on its command line, gzip-compressed when the
// request accepts gzip:
//   mono SymbolsServer.exe http://127.0.0.1:18080/ symbols.json
using System;
using System.IO;
using System.IO.Compression;
using System.Net;

namespace SymbolsServer
{
	internal static class Program
	{
		private static void Main(string[] args)
		{
			if (!args[0].StartsWith("http://127.0.0.1:"))
				throw new ArgumentException("The prefix must be on 127.0.0.1.");

			var listener = new HttpListener();
			listener.Prefixes.Add(args[0]);
			listener.Start();
			while (true)
			{
				var context = listener.GetContext();
				var response = context.Response;
				if (context.Request.HttpMethod != "GET" || context.Request.Url.AbsolutePath.TrimStart('/') != "StocksHandler.ashx")
				{
					response.StatusCode = 404;
					response.Close();
					continue;
				}

				var json = File.ReadAllBytes(args[1]);
				response.ContentType = "application/json; charset=utf-8";
				var output = response.OutputStream;
				if ((context.Request.Headers["Accept-Encoding"] ?? "").Contains("gzip"))
				{
					response.AddHeader("Content-Encoding", "gzip");
					output = new GZipStream(output, CompressionMode.Compress);
				}
				output.Write(json, 0, json.Length);
				output.Close();
			}
		}
	}
}
