/*
 * Collects a hardware and operating-system snapshot through WMI queries and performance counters.
 * GetInformation builds an instance by calling the static GetWin32Processor, GetWin32LogicalDisk
 * and GetWin32DiskDrives helpers. It also runs its own memory, OS, computer and uptime queries,
 * each in its own try, so one failing source leaves only its fields at default. The static helpers
 * are also used on their own: LicenseHelpers reads the first processor's ProcessorId and the first
 * disk's SerialNo through them. Byte and kilobyte sizes are converted to gigabytes with the class
 * constants.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.IO;

namespace CheetahRobot.Common
{
	public class SystemInformation
	{
		#region Constants

		/// <summary>
		/// Equals 1/2^30, so 8589934592 bytes times this gives 8.0 GB.
		/// </summary>
		private const double ByteToGbCoeff = 9.313225746154785E-10;
		/// <summary>
		/// Equals 1/2^20, for WMI values given in kilobytes, so 4194304 KB gives 4.0 GB.
		/// </summary>
		private const double KByteToGbCoeff = 9.5367431640625E-07;

		#endregion

		#region Properties

		public TimeSpan UpTime { get; private set; }

		public double TotalPhysicalMemory { get; private set; }

		public double FreePhysicalMemory { get; private set; }

		public string OperatingSystem { get; private set; }

		public string Manufacturer { get; private set; }

		public string Model { get; private set; }

		/// <summary>
		/// Null when the logical disk query failed, since GetWin32LogicalDisk returns null in that
		/// case.
		/// </summary>
		public List<Win32LogicalDisk> LoggicalDrives { get; private set; }

		public List<Win32Processor> Processors { get; set; }

		public List<Win32PhysicalMemory> PhysicalMemories { get; set; }

		public List<HardDrive> DiskDrives { get; set; }

		public string HddId { get; private set; }

		#endregion

		#region Methods

		/// <summary>
		/// Each source is read independently, and a failure leaves its fields at their defaults;
		/// PhysicalMemories stays null if the memory query fails before its list is created.
		/// </summary>
		public static SystemInformation GetInformation()
		{
			var info = new SystemInformation();

			try
			{
				using (PerformanceCounter performanceCounter = new PerformanceCounter())
				{
					performanceCounter.CategoryName = "Processor";
					performanceCounter.CounterName = "% Processor Time";
					performanceCounter.InstanceName = "_Total";
					// A rate counter returns 0 on its first NextValue call, so the second call
					// gives the first measured reading.
					performanceCounter.NextValue();
					performanceCounter.NextValue();
				}
			}
			catch (Exception ex)
			{
			}

			info.Processors = GetWin32Processor();

			info.LoggicalDrives = GetWin32LogicalDisk();

			try
			{
				// GetWin32DiskDrives does not catch its own errors, so the call is wrapped here
				// and DiskDrives stays null on failure.
				info.DiskDrives = GetWin32DiskDrives();
			}
			catch (Exception ex)
			{
			}

			try
			{
				using (var searcher = new System.Management.ManagementObjectSearcher("SELECT * FROM Win32_PhysicalMemory"))
				using (var results = searcher.Get())
				{
					info.PhysicalMemories = new List<Win32PhysicalMemory>();
					foreach (System.Management.ManagementObject queryObj in results)
					{
						var pm = new Win32PhysicalMemory();
						info.PhysicalMemories.Add(pm);
						var queryObjProperties = queryObj.Properties;
						pm.Tag = Convert.ToString(queryObjProperties["Tag"].Value);
						pm.Speed = Convert.ToDouble(queryObjProperties["Speed"].Value);
						pm.Capacity = Convert.ToDouble(queryObjProperties["Capacity"].Value) * ByteToGbCoeff;
					}
				}
				// Sums per-module gigabytes: two modules of 8589934592 bytes each give 8.0 apiece
				// and a total of 16.0.
				info.TotalPhysicalMemory = info.PhysicalMemories.Sum(a => a.Capacity);
			}
			catch (Exception ex)
			{
			}

			try
			{
				using (var searcher = new System.Management.ManagementObjectSearcher("SELECT * FROM Win32_OperatingSystem"))
				using (var results = searcher.Get())
				{
					foreach (System.Management.ManagementObject queryObj in results)
					{
						var queryObjProperties = queryObj.Properties;
						// FreePhysicalMemory is in kilobytes, hence KByteToGbCoeff; if several
						// objects come back, the last one's values remain.
						info.FreePhysicalMemory = Convert.ToDouble(queryObjProperties["FreePhysicalMemory"].Value) * KByteToGbCoeff;
						info.OperatingSystem = Convert.ToString(queryObjProperties["Caption"].Value);
					}
				}
			}
			catch (Exception ex)
			{
			}

			try
			{
				using (var searcher = new System.Management.ManagementObjectSearcher("SELECT * FROM Win32_ComputerSystem"))
				using (var results = searcher.Get())
				{
					foreach (System.Management.ManagementObject queryObj in results)
					{
						var queryObjProperties = queryObj.Properties;
						// Value.ToString throws on a missing value, which the surrounding catch
						// absorbs, leaving Model unset if Manufacturer is the one missing.
						info.Manufacturer = queryObjProperties["Manufacturer"].Value.ToString();
						info.Model = queryObjProperties["Model"].Value.ToString();
					}
				}
			}
			catch (Exception ex)
			{
			}

			try
			{
				using (PerformanceCounter performanceCounter = new PerformanceCounter("System", "System Up Time"))
				{
					performanceCounter.NextValue();
					// System Up Time is reported in seconds, and the preceding NextValue call
					// primes the counter before this value is read.
					info.UpTime = TimeSpan.FromSeconds(performanceCounter.NextValue());
				}
			}
			catch (Exception ex)
			{
			}

			return info;
		}

		/// <summary>
		/// Lists each physical disk with the logical drive names on its partitions, walking from
		/// disk to partition to logical disk through WMI associations; errors propagate to the
		/// caller.
		/// </summary>
		public static List<HardDrive> GetWin32DiskDrives()
		{
			var ret = new List<HardDrive>();
			using (var searcher = new System.Management.ManagementObjectSearcher("SELECT * FROM Win32_DiskDrive"))
			using (var results = searcher.Get())
			{
				foreach (System.Management.ManagementObject wmi_HD in results)
				{
					var hd = new HardDrive();
					hd.Model = wmi_HD["Model"].ToString();
					hd.InterfaceType = wmi_HD["InterfaceType"].ToString();
					hd.Caption = wmi_HD["Caption"].ToString();
					var serialNumber = wmi_HD.GetPropertyValue("SerialNumber");
					// A null serial number leaves SerialNo null; otherwise surrounding spaces are
					// removed.
					if (serialNumber != null)
					{
						hd.SerialNo = serialNumber.ToString().Trim();
					}


					using (var partitions = wmi_HD.GetRelated("Win32_DiskPartition"))
					{
						foreach (System.Management.ManagementObject partition in partitions)
						{
							using (var logicalDisks = partition.GetRelated("Win32_LogicalDisk"))
							{
								foreach (System.Management.ManagementObject logicalDisk in logicalDisks)
								{
									// Name is a drive letter with a colon, such as C:, which is
									// the form GetSystemDisk searches for.
									var driveLabel = logicalDisk["Name"].ToString();
									hd.Partitions.Add(driveLabel);
								}
							}
						}
					}

					ret.Add(hd);
				}
			}

			return ret;
		}

		public static HardDrive GetSystemDisk()
		{
			// Path.GetPathRoot of the system directory gives for example C:\ and its first two
			// characters give C:; Single throws unless exactly one disk lists that drive.
			string systemPartition = Path.GetPathRoot(Environment.SystemDirectory).Substring(0, 2);
			return GetWin32DiskDrives().Single(a => a.Partitions.Contains(systemPartition));
		}

		/// <summary>
		/// Returns null rather than a partial list if anything in the query throws; a missing Size
		/// or FreeSpace converts to 0.
		/// </summary>
		public static List<Win32LogicalDisk> GetWin32LogicalDisk()
		{
			try
			{
				var loggicalDisks = new List<Win32LogicalDisk>();

				using (var searcher = new System.Management.ManagementObjectSearcher("SELECT * FROM Win32_LogicalDisk"))
				using (var results = searcher.Get())
				{
					foreach (System.Management.ManagementObject queryObj in results)
					{
						Win32LogicalDisk loggicalDisk = new Win32LogicalDisk();
						loggicalDisks.Add(loggicalDisk);
						var queryObjProperties = queryObj.Properties;
						loggicalDisk.Name = Convert.ToString(queryObjProperties["Name"].Value);
						loggicalDisk.VolumeName = Convert.ToString(queryObjProperties["VolumeName"].Value);
						loggicalDisk.Size = Convert.ToDouble(queryObjProperties["Size"].Value) * ByteToGbCoeff;
						loggicalDisk.FreeSpace = Convert.ToDouble(queryObjProperties["FreeSpace"].Value) * ByteToGbCoeff;
						loggicalDisk.DriveType = Convert.ToInt32(queryObjProperties["DriveType"].Value);
					}
				}

				return loggicalDisks;
			}
			catch (Exception ex)
			{
				return null;
			}
		}

		/// <summary>
		/// Returns null if any query or conversion throws, including a processor whose ProcessorId
		/// is null, since ToString is called on it directly.
		/// </summary>
		public static List<Win32Processor> GetWin32Processor()
		{
			using (var searcher = new System.Management.ManagementObjectSearcher("SELECT * FROM Win32_Processor"))
			{
				try
				{
					var processors = new List<Win32Processor>();

					using (var results = searcher.Get())
					{
						foreach (System.Management.ManagementObject queryObj in results)
						{
							var processor = new Win32Processor();
							processors.Add(processor);
							var queryObjProperties = queryObj.Properties;
							processor.Name = Convert.ToString(queryObjProperties["Name"].Value);
							processor.Manufacturer = Convert.ToString(queryObjProperties["Manufacturer"].Value);
							processor.MaxClockSpeed = Convert.ToDouble(queryObjProperties["MaxClockSpeed"].Value);
							processor.NumberOfCores = Convert.ToInt32(queryObjProperties["NumberOfCores"].Value);
							processor.NumberOfLogicalProcessors = Convert.ToInt32(queryObjProperties["NumberOfLogicalProcessors"].Value);
							// Trimmed so it can be compared directly with the trimmed CPUID from a
							// license.
							processor.ProcessorId = queryObjProperties["ProcessorId"].Value.ToString().Trim();
						}
					}

					return processors;
				}
				catch (Exception ex)
				{
					return null;
				}
			}
		}

		/// <summary>
		/// Returns the hexadecimal address, without separators, of the first interface that is up,
		/// or an empty string when none is up.
		/// </summary>
		private string GetMacAddress()
		{
			var macAddress = string.Empty;
			foreach (var nic in System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces())
			{
				if (nic.OperationalStatus == System.Net.NetworkInformation.OperationalStatus.Up)
				{
					macAddress += nic.GetPhysicalAddress().ToString();
					break;
				}
			}
			return macAddress;
		}

		#endregion
	}

	#region DiskDrive Class

	/// <summary>
	/// Partitions starts empty so GetWin32DiskDrives can add drive names to it straight away.
	/// </summary>
	public class HardDrive
	{
		public HardDrive()
		{
			Partitions = new List<string>();
		}

		public string Model { get; set; }
		public string InterfaceType { get; set; }
		public string Caption { get; set; }
		public string SerialNo { get; set; }
		public List<string> Partitions { get; set; }
	}

	#endregion

	#region Win32PhysicalMemory Class

	/// <summary>
	/// Capacity holds gigabytes as filled by GetInformation, while Speed is the raw WMI value.
	/// </summary>
	public class Win32PhysicalMemory
	{
		public string Tag { get; set; }
		public double Capacity { get; set; }
		public double Speed { get; set; }
	}

	#endregion

	#region Win32Processor

	public class Win32Processor
	{
		/// <summary>
		/// سرعت کلاک به مگاهرتز
		/// </summary>
		public double MaxClockSpeed { get; set; }

		/// <summary>
		/// نام پردازنده
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// تعداد هسته های فیزیکی
		/// </summary>
		public int NumberOfCores { get; set; }

		/// <summary>
		/// تعداد هسته های جهت پردازش اطلاعات
		/// </summary>
		public int NumberOfLogicalProcessors { get; set; }

		/// <summary>
		/// سازنده
		/// </summary>
		public string Manufacturer { get; set; }

        public string ProcessorId { get; set; }
	}

	#endregion

	#region Win32LogicalDisk Class

	/// <summary>
	/// Size and FreeSpace hold gigabytes, while DriveType is the raw WMI integer code.
	/// </summary>
	public class Win32LogicalDisk
	{
		public int DriveType { get; set; }
		public double FreeSpace { get; set; }
		public string Name { get; set; }
		public double Size { get; set; }
		public string VolumeName { get; set; }
	}

	#endregion
}
