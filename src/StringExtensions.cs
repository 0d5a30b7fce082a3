using System;

namespace CheetahRobot.Common
{
	public static class StringExtensions
	{
		/// <summary>
		/// این متد برای استخراج یک زیر رشته از یک رشته مشخص شده ست
		/// </summary>
		/// <param name="this"></param>
		/// <param name="from"></param>
		/// <param name="until"></param>
		/// <param name="comparison"></param>
		/// <returns></returns>
		public static string Substring(this string @this,
			string from = default(string),
			string until = default(string),
			StringComparison comparison = StringComparison.InvariantCulture)
		{
			var fromLength = (from ?? string.Empty).Length;
			// A missing anchor gives IndexOf -1. Adding the anchor length then yields less than
			// that length, e.g. -1+2=1 < 2, which the next check catches.
			var startIndex = !string.IsNullOrEmpty(from)
				? @this.IndexOf(from, comparison) + fromLength
				: 0;
			if (startIndex < fromLength) { throw new ArgumentException("from: Failed to find an instance of the first anchor"); }

			// The end anchor is searched only after the end of the start anchor. Without it, the
			// text runs to the end of the string.
			var endIndex = !string.IsNullOrEmpty(until)
				? @this.IndexOf(until, startIndex, comparison)
				: @this.Length;
			if (endIndex < 0) { throw new ArgumentException("until: Failed to find an instance of the last anchor"); }

			return @this.Substring(startIndex, endIndex - startIndex);
		}

		/// <summary>
		/// حذف "," در یک رشته
		/// </summary>
		/// <param name="str"></param>
		/// <returns></returns>
		public static string TrimCommas(this string str)
		{
			// For example, "1,250,000" becomes "1250000".
			return str.Replace(",", "");
		}
	}
}
