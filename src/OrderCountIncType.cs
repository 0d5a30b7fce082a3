namespace CheetahRobot.Common
{
	/// <summary>
	/// Never is 0 and Always is 1, while SuccessSend is fixed at 100.
	/// </summary>
	public enum OrderCountIncType
	{
		/// <summary>
		/// هرگز شمارنده اضافه نشود
		/// </summary>
		Never,

		/// <summary>
		/// در هر صورت شمارنده اضافه شود
		/// </summary>
		Always,

		/// <summary>
		/// در صورت ثبت سفارش درست
		/// </summary>
		SuccessSend = 100
	}
}
