/*
 * Row type for a data-bound grid, where the DisplayName attributes set the column headers.
 */
using System.ComponentModel;
using System.Drawing;

namespace CheetahRobot.Common
{
	/// <summary>
	/// داده های گرید
	/// </summary>
	public class GridDsType
	{
		#region Properties

		[DisplayName("#")]
		public int RowNumber { get; set; }

		[DisplayName("زمان ارسال")]
		public string SendDate { get; set; }

		[DisplayName("اطلاعات سفارش")]
		public string OrderInfo { get; set; }

		[DisplayName("زمان")]
		public double Duration { get; set; }

		/// <summary>
		/// BackColor has no DisplayName, so a bound column for it would take the property name.
		/// </summary>
		public Color BackColor { get; set; }

		#endregion
	}
}
