/*
 * Trading platforms a broker can use, numbered 0 to 4.
 */
namespace CheetahRobot.Common
{
	public enum Software
	{
		OnlinePlus = 0,
		AsaTrader = 1,
		Exir = 2,
		Farabi = 3,
		SepehrTrader = 4
	}
}
