namespace CheetahRobot.Common
{
	/// <summary>
	/// اطلاعات مشتری اسا تریدر برای عملیات درج سفارش
	/// </summary>
	public class AsaTraderCustomerInfo
	{
		#region Properties

		/// <summary>
		/// Customer identity used with BourceCode when placing an order.
		/// </summary>
		public int CusomterId { get; set; }

		public string Title { get; set; }

		public string BourceCode { get; set; }
		#endregion
	}
}
