using System;
using CheetahRobot.Common;

namespace CheetahRobot.Example
{
	/// <summary>
	/// Uses the library as the robot does at its start.
	/// </summary>
	internal static class Program
	{
		private static void Main(string[] args)
		{
			var licenseIsValid = LicenseHelpers.CheckLicense(out var licenseInfo);
			Console.WriteLine("License.lic in " + Environment.CurrentDirectory + (licenseIsValid ? " is valid" : " is not valid"));
			if (licenseInfo != null)
				Console.WriteLine("Licensed to " + licenseInfo.FirstName + " " + licenseInfo.LastName);
		}
	}
}
