namespace CheetahRobot.Common
{
	/// <summary>
	/// وضعیت کلی ربات
	/// </summary>
	public enum GeneralState
	{
		/// <summary>
		/// "کاربر سیستم وضعیت محاوره ای را انتخاب کرده است"
		/// </summary>
		Idle,

		/// <summary>
		/// مرورگر بسته شده است
		/// </summary>
		BrowserClosed,

		/// <summary>
		/// بارگذاری مرورگر
		/// </summary>
		LoadingBrowser,

        /// <summary>
        /// بارگذاری مرورگر ناموفق بوده است
        /// </summary>
        LoadingBrowserFailed,

		/// <summary>
		/// کد بورسی در فهرست مسجوز نیست
		/// </summary>
		BourseCodeNotLicensed,

		/// <summary>
		/// Values are implicit, so reordering changes the numbers of later members.
		/// </summary>
		ReadyForSettingSchedule,

		ScheduleStarted,

		Stopped
	}
}
