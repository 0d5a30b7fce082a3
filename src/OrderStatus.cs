namespace CheetahRobot.Common
{
	/// <summary>
	/// MarketIsNotOpened is the zero value, so an uninitialised status reads as a closed market.
	/// </summary>
	public enum OrderStatus
	{
		/// <summary>
		/// بازار بسته است
		/// </summary>
		MarketIsNotOpened,

		/// <summary>
		/// مهلت ارسال سفارش در آن نماد گذشته است
		/// </summary>
		SendOrderTimeLimit,

		/// <summary>
		/// ارسال برابر نشد و تایم اوت شد
		/// </summary>
		Timeout,

		/// <summary>
		/// خرید و فروش انجام شده و در بورس ثبت شده است
		/// </summary>
		SentToBroker,

		/// <summary>
		/// ارسال کلیک برابری صحیح بوده
		/// </summary>
		Ok,

        /// <summary>
        /// مقدار تنظیم نشده
        /// </summary>
        NotSet,

		/// <summary>
		/// خطای دیگر
		/// </summary>
		Error,

		GroupStateIsNowAllowd
	}
}
