/*
 * WebClient with a per-request timeout, optional gzip/deflate decompression and no proxy.
 */
using System;
using System.Net;

namespace CheetahRobot.Common
{
	public class MyWebClient : WebClient
	{
		private readonly TimeSpan _timeout;
		private readonly bool descompressUsingGzip;

		public MyWebClient(TimeSpan timeout, bool descompressUsingGzip)
		{
			_timeout = timeout;
			this.descompressUsingGzip = descompressUsingGzip;
			Proxy = null;
		}

		protected override WebRequest GetWebRequest(Uri uri)
		{
			var request = base.GetWebRequest(uri) as HttpWebRequest;
			if (descompressUsingGzip)
			{
				request.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;
			}
			// Timeout is in milliseconds, so TimeSpan.FromSeconds(10) becomes 10000; it is set on
			// each request the client creates.
			request.Timeout = (int)_timeout.TotalMilliseconds;
			return request;
		}
	}
}
