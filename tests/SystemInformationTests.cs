/*
 * Checks SystemInformation against this machine's own figures: logical processors against the
 * runtime's count, memory against /proc/meminfo, a named OS, the root drive, and a model for each
 * disk.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace CheetahRobot.Common.Tests
{
	public class SystemInformationTests
	{
		[Fact]
		public void ReadsThisMachine()
		{
			var info = SystemInformation.GetInformation();
			// The second field of the MemTotal line is in kB, so dividing by 1048576 gives GiB;
			// for example, 16384000 kB gives 15.625.
			var memTotal = File.ReadAllLines("/proc/meminfo").First(l => l.StartsWith("MemTotal:")).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)[1];

			Assert.Equal(Environment.ProcessorCount, info.Processors.Sum(p => p.NumberOfLogicalProcessors));
			Assert.Equal(long.Parse(memTotal) / 1048576.0, info.TotalPhysicalMemory, 9);
			Assert.InRange(info.FreePhysicalMemory, double.Epsilon, info.TotalPhysicalMemory);
			Assert.False(string.IsNullOrEmpty(info.OperatingSystem));
			var root = info.LoggicalDrives.Single(d => d.Name == "/");
			Assert.InRange(root.FreeSpace, double.Epsilon, root.Size);
		}

		[Fact]
		public void ReadsTheDiskDrives()
		{
			var drives = SystemInformation.GetWin32DiskDrives();

			Assert.NotEmpty(drives);
			Assert.All(drives, d => Assert.False(string.IsNullOrEmpty(d.Model)));
		}
	}
}
