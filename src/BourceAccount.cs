namespace CheetahRobot.Common
{
	/// <summary>
	/// حساب بورسی مجوزدار
	/// </summary>
	public class BourceAccount
	{
		#region Properties

		/// <summary>
		/// Compared with AsaTraderCustomerInfo.BourceCode to tell whether a customer is licensed.
		/// </summary>
		public string BourceCode { get; set; }

		#endregion
	}
}
