/*
 * Tests the symbols download and the web client beneath it against a local server. The checks
 * cover the parsed list from the configured URL, that gzip and plain answers read to the same
 * text, and that a server which accepts a connection but never replies times out.
 */
using System;
using System.Configuration;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Xunit;

namespace CheetahRobot.Common.Tests
{
	/// <summary>
	/// Runs against the symbols server's stand-in, which the test script starts with its data file.
	/// </summary>
	public class SymbolsTests
	{
		[Fact]
		public void DownloadsTheSymbolsList()
		{
			var symbols = TadbirHelpers.GetSymbolsListFromTadbir();

			Assert.Equal(3, symbols.Count);
			Assert.Equal("خودرو", symbols[0].CategoryName);
			Assert.Equal("IRO1TEST0001", symbols[0].InstrumentCode);
			Assert.Equal("آزمون", symbols[0].SymbolName);
			// The m literals compare exactly, so fractional prices must come through as decimal
			// without rounding.
			Assert.Equal(12500m, symbols[0].PriceUpperThereshold);
			Assert.Equal(11300.5m, symbols[0].PriceLowerThreshold);
			Assert.Equal(4820.25m, symbols[1].PriceUpperThereshold);
			Assert.Equal(0, symbols[0].InstrumentId);
		}

		[Fact]
		public void GzipAnswerReadsToTheSameText()
		{
			var url = ConfigurationManager.AppSettings["TadbirSymbolsUrl"];
			using (var plain = new MyWebClient(TimeSpan.FromSeconds(10), false) { Encoding = Encoding.UTF8 })
			using (var gzip = new MyWebClient(TimeSpan.FromSeconds(10), true) { Encoding = Encoding.UTF8 })
			{
				var text = plain.DownloadString(url);
				// Asked for even if the client stopped asking, so only its decompression gives the text.
				gzip.Headers[HttpRequestHeader.AcceptEncoding] = "gzip";

				Assert.Equal(text, gzip.DownloadString(url));
			}
		}

		[Fact]
		public void ServerThatNeverAnswersTimesOut()
		{
			// Port 0 takes any free port; connections wait in the listener's backlog but are never
			// accepted or answered, so only the one-second timeout ends the request.
			var listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			try
			{
				var url = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/";
				using (var client = new MyWebClient(TimeSpan.FromSeconds(1), false))
				{
					var error = Assert.Throws<WebException>(() => client.DownloadString(url));
					Assert.Equal(WebExceptionStatus.Timeout, error.Status);
				}
			}
			finally
			{
				listener.Stop();
			}
		}
	}
}
