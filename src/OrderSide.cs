/*
 * Order side with explicit codes, where None is -1, meaning no side.
 */
namespace CheetahRobot.Common
{
	public enum OrderSide
	{
		#region Fields

		Sell = 86,
		Buy = 65,
		None = -1

		#endregion
	}
}
