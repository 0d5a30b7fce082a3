using System.Collections.Generic;
using System.Configuration;
using System.Text;
using Newtonsoft.Json;

namespace CheetahRobot.Common
{
	/// <summary>
	/// کلاس هلپر مربوط به اطلاعات تدبیر
	/// </summary>
	public static class TadbirHelpers
	{
		#region Methods

		public static List<SymbolInfo> GetSymbolsListFromTadbir()
		{
			// The query string is URL-encoded JSON selecting Type ALL21 and language Fa.
			var url = ConfigurationManager.AppSettings["TadbirSymbolsUrl"] ?? "https://core.tadbirrlc.com//StocksHandler.ashx?%7B%22Type%22:%22ALL21%22,%22la%22:%22Fa%22%7D";
			// Uses a 10 second timeout and no gzip decompression.
			using (var client = new MyWebClient(System.TimeSpan.FromSeconds(10), false))
			{
				// UTF-8 decoding keeps Persian symbol names intact.
				client.Encoding = Encoding.UTF8;
				var symbolsJson = client.DownloadString(url);
				return JsonConvert.DeserializeObject<List<SymbolInfo>>(symbolsJson);
			}
		}

		#endregion
	}

	/// <summary>
	/// اطلاعات نماد
	/// </summary>
	public class SymbolInfo
	{
		public int QunatityUpperThreshold;

		/// <summary>
		/// Excluded from JSON, so it is never filled by deserialization.
		/// </summary>
		[JsonIgnore]
		public int InstrumentId { get; set; }

		/// <summary>
		/// نام دسته
		/// </summary>
		[JsonProperty("cn")]
		public string CategoryName { get; set; }

		/// <summary>
		/// کد نماد
		/// </summary>
		[JsonProperty("nc")]
		public string InstrumentCode { get; set; }

		/// <summary>
		/// نام نماد
		/// </summary>
		[JsonProperty("sf")]
		public string SymbolName { get; set; }

		/// <summary>
		/// سقف قیمت مجاز برای قیمت
		/// </summary>
		[JsonProperty("hp")]
		public decimal PriceUpperThereshold { get; set; }

		/// <summary>
		/// کف قیمت مجاز برای ارسال سفارش
		/// </summary>
		[JsonProperty("lp")]
		public decimal PriceLowerThreshold { get; set; }
	}
}
