/*
 * Shared colour palette of white, crimson, and three shades each of green, orange and blue.
 */
using System.Drawing;

namespace CheetahRobot.Common
{
	public static class MessageColors
	{
		#region Fields

		/// <summary>
		/// These fields are not readonly, so reassigning one changes it for every later reader.
		/// </summary>
		public static Color White = Color.White;
		public static Color Crimson = Color.Crimson;

		//Green
		public static Color Green80 = Color.FromArgb(226, 239, 217);
		/// <summary>
		/// In each family the 80 shade is lightest and the 40 shade darkest; for example, the green
		/// red channel runs 226, 197, 168.
		/// </summary>
		public static Color Green60 = Color.FromArgb(197, 224, 179);
		public static Color Green40 = Color.FromArgb(168, 208, 141);

		//Orange
		public static Color Orange80 = Color.FromArgb(251, 228, 213);
		public static Color Orange60 = Color.FromArgb(247, 202, 172);
		public static Color Orange40 = Color.FromArgb(244, 176, 131);

		//Blue
		public static Color Blue80 = Color.FromArgb(217, 226, 243);
		public static Color Blue60 = Color.FromArgb(180, 198, 213);
		public static Color Blue40 = Color.FromArgb(142, 170, 219);

		#endregion
	}
}
