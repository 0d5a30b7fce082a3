/*
 * Runs the library's startup checks in turn and prints what each gives: the licence file in the
 * working folder, an expiry date from the first argument when one is given, the downloaded symbols
 * list, and the machine's processors, memory, disks and drives.
 */
using System;
using System.Globalization;
using System.Linq;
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

			// With a past date the library's message box shows, and the process ends once it is closed.
			if (args.Length > 0)
			{
				// The argument is parsed with the invariant culture, so a year-month-day or a
				// month-first date works; text that does not parse throws FormatException before
				// any check runs.
				LicenseHelpers.CheckExpirationDate(DateTime.Parse(args[0], CultureInfo.InvariantCulture));
				Console.WriteLine("The expiry date " + args[0] + " has not passed");
			}

			var symbols = TadbirHelpers.GetSymbolsListFromTadbir();
			// Only the first five names are printed, while the count covers the whole list.
			Console.WriteLine(symbols.Count + " symbols: " + string.Join(", ", symbols.Take(5).Select(a => a.SymbolName)));

			var system = SystemInformation.GetInformation();
			Console.WriteLine("Operating system: " + system.OperatingSystem);
			foreach (var processor in system.Processors)
				Console.WriteLine("Processor: " + processor.Name + ", " + processor.NumberOfLogicalProcessors + " logical processors, id " + processor.ProcessorId);
			Console.WriteLine("Memory: " + system.FreePhysicalMemory.ToString("0.0") + " of " + system.TotalPhysicalMemory.ToString("0.0") + " GiB free");
			foreach (var disk in system.DiskDrives)
				Console.WriteLine("Disk: " + disk.Model + " on " + disk.InterfaceType + ", serial " + disk.SerialNo + ", mounted at " + string.Join(" ", disk.Partitions));
			// Drives that report a size of zero are left out of the listing.
			foreach (var drive in system.LoggicalDrives.Where(a => a.Size > 0))
				Console.WriteLine("Drive " + drive.Name + ": " + drive.FreeSpace.ToString("0.0") + " of " + drive.Size.ToString("0.0") + " GiB free");
		}
	}
}
