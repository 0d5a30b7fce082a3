using System;
using System.Collections.Generic;

namespace CheetahRobot.Common
{
	/// <summary>
	/// Values read from the signed licence file by ReadLicense.
	/// </summary>
	public class LicenseInfo
	{
		#region Instantiation

		public LicenseInfo()
		{
			// The list starts empty, so it can be enumerated even when no accounts are assigned.
			LicensedAccounts = new List<BourceAccount>();
		}

		#endregion

		#region Properties

		public string FirstName { get; set; }

		public string LastName { get; set; }

		public string Mobile { get; set; }

		public string Email { get; set; }

		public bool IsBourseAccountUnlimited { get; set; }

		/// <summary>
		/// <value> محدود به زمان است؟ </value>
		/// </summary>
		public bool IsTimeLimited { get; set; }

		/// <summary>
		/// تاریخ انقضا
		/// </summary>
		public DateTime ExpireDate { get; set; }

		/// <summary>
		/// لیست حساب های بورس مجوزدار
		/// </summary>
		public List<BourceAccount> LicensedAccounts { get; set; }

        /// <summary>
        /// برای کلید سخت افزاری است؟
        /// </summary>
        public bool IsLimitedToHw { get; set; }

		/// <summary>
		/// When IsLimitedToHw is true, these are compared after Trim with the first processor ID
		/// and the first disk serial.
		/// </summary>
		public string CPUID { get; set; }
		public string HDDID { get; set; }

		#endregion

	}
}
