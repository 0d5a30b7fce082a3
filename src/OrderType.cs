/*
 * Order direction numbered from one: Buy is 1 and Sell is 2.
 */
namespace CheetahRobot.Common
{
	public enum OrderType
	{
		#region Fields

		Buy = 1,

		Sell = 2

		#endregion
	}
}
