namespace CheetahRobot.Common
{
	/// <summary>
	/// نتیجه ثبت سفارش در بورس
	/// </summary>
	public class SendOrderRes
	{
		#region Instantiation

		public SendOrderRes()
		{
			// Starts at NotSet so an unfilled result is not mistaken for MarketIsNotOpened, the
			// enum's zero value.
			OrderStatus = OrderStatus.NotSet;
		}

		#endregion

		#region Properties

		public OrderStatus OrderStatus { get; set; }

		public string Message { get; set; }

		#endregion
	}
}
