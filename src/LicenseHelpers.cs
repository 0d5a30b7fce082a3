/*
 * Decides whether the program may run, based on a signed license file, and separately whether the
 * license has expired by network time. CheckLicense loads and verifies the file. It then calls
 * ReadLicense to turn the file's attributes into a LicenseInfo. For hardware-bound licenses it
 * also compares the stored IDs with what SystemInformation reports for this machine.
 * CheckExpirationDate takes the ExpireDate produced by ReadLicense and ends the process once an
 * NTP clock shows that date has passed.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Newtonsoft.Json;
using NtpClient;
using Standard.Licensing;
using Standard.Licensing.Validation;

namespace CheetahRobot.Common
{
	/// <summary>
	/// هلپر کلاس های مربوط به یوزر لایسنس
	/// </summary>
	public static class LicenseHelpers
	{
		#region Methods

		/// <summary>
		/// بررسی لایسنس
		/// </summary>
		/// <returns></returns>
		public static bool CheckLicense(out LicenseInfo licenseInfo)
		{
			var publicKey = "MFkwEwYHKoZIzj0CAQYIKoZIzj0DAQcDQgAEvo8D8X6TMnJL13PyxAZ+OgDhWm5QFPl+OyDAZUK//anws1LOYgq3o2metI3W7v9CAnIxdoF1s0vhehCvGc8wCA==";

			var licenseIsValid = false;
			License license = null;
			// The relative path resolves against the current working directory; with no file, the
			// method returns false and licenseInfo is null.
			if (File.Exists("License.lic"))
			{
				using (var reader = new StreamReader("License.lic"))
				{
					license = License.Load(reader);
					// AssertValidLicense yields the failures of the chained checks, here only the
					// signature check, so an empty sequence means the license is valid.
					licenseIsValid = !license.Validate()
						.Signature(publicKey)
						.AssertValidLicense().Any();
				}
			}

			if (licenseIsValid)
			{
				licenseInfo = ReadLicense(license);

				if (licenseInfo.IsLimitedToHw)
				{
					var cpuId = SystemInformation.GetWin32Processor()[0].ProcessorId;
					var hdd = SystemInformation.GetWin32DiskDrives()[0].SerialNo;
					// Only the first processor and first disk are compared, against the license
					// values with surrounding spaces trimmed; a mismatch returns false while
					// licenseInfo stays filled.
					licenseIsValid &= licenseInfo.CPUID.Trim() == cpuId && licenseInfo.HDDID.Trim() == hdd;
				}
			}
			else
			{
				licenseInfo = null;
			}

			return licenseIsValid;
		}

		public static LicenseInfo ReadLicense(License lic)
		{
			var licInfo = new LicenseInfo();
			licInfo.FirstName = lic.AdditionalAttributes.Get("FirstName");
			licInfo.LastName = lic.AdditionalAttributes.Get("LastName");
			licInfo.Mobile = lic.AdditionalAttributes.Get("Mobile");
			licInfo.Email = lic.AdditionalAttributes.Get("Email");
			licInfo.IsBourseAccountUnlimited = Convert.ToBoolean(lic.AdditionalAttributes.Get("IsBourseAccountUnlimited").Trim());
			licInfo.IsTimeLimited = Convert.ToBoolean(lic.AdditionalAttributes.Get("IsTimeLimited").Trim());
			var expDateString = lic.AdditionalAttributes.Get("ExpireDate").Trim();
			// An empty ExpireDate leaves ExpireDate at default(DateTime); otherwise the text must
			// be three slash-separated integers, read as year, month and day of the Persian
			// calendar.
			if (expDateString != "")
			{
				var culture = new System.Globalization.CultureInfo("fa-IR");
				var expDateDigs = expDateString.Split('/').Select(a => Convert.ToInt32(a)).ToArray();
				DateTime expDate = new DateTime(expDateDigs[0], expDateDigs[1], expDateDigs[2], new System.Globalization.PersianCalendar());
				licInfo.ExpireDate = expDate;
			}

			var licAccounts = JsonConvert.DeserializeObject<List<BourceAccount>>(lic.AdditionalAttributes.Get("LicensedAccounts"));
			licInfo.LicensedAccounts = licAccounts;

			// Without this attribute, IsLimitedToHw stays false and no hardware comparison takes
			// place.
			if (lic.AdditionalAttributes.Contains("IsLimitedToHw"))
			{
				licInfo.IsLimitedToHw = Convert.ToBoolean(lic.AdditionalAttributes.Get("IsLimitedToHw").Trim());
				licInfo.CPUID = lic.AdditionalAttributes.Get("CPUID");
				licInfo.HDDID = lic.AdditionalAttributes.Get("HDDID");
			}

			return licInfo;
		}

		/// <summary>
		/// چک کردن زمان استفاده از برنامه
		/// </summary>
		/// <param name="expireDate"></param>
		public static void CheckExpirationDate(DateTime expireDate)
		{
			// Any exception, such as an unreachable time server, is retried every two minutes with
			// no practical attempt limit, blocking the caller until one check completes.
			Retry.Do(() =>
			{
				var ntpClient = new NtpConnection(ConfigurationManager.AppSettings["NtpServer"] ?? "ir.pool.ntp.org");
				var currentTime = ntpClient.GetUtc().ToLocalTime();

				if (currentTime > expireDate)
				{
					MessageBoxHelpers.ShowMessageBox("اتمام مدت استفاده", "ربات منقضی شده است، جهت تمدید با پشتیبانی تماس بگیرید",
						MessageBoxIcon.Information, MessageBoxButtons.OK, MessageBoxDefaultButton.Button1);
					Environment.Exit(0);
				}
			}, TimeSpan.FromMinutes(2), int.MaxValue);
		}

		#endregion
	}
}
