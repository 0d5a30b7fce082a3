namespace CheetahRobot.Common
{
	/// <summary>
	/// وضعیت ربات
	/// </summary>
	public class ProgramState
	{
		#region Properties

		/// <summary>
		/// وضعیت کلی
		/// </summary>
		public GeneralState GeneralState { get; set; }
		/// <summary>
		/// وضوعیت براوزر
		/// </summary>
		public BrowserState BrowserState { get; set; }

		#endregion
	}
}
