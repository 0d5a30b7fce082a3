// Stand-in for the framework's System.Management (WMI), whose queries throw
// NotImplementedException under Mono. It answers "SELECT * FROM <class>" for the classes that
// SystemInformation asks for, from this machine's /proc, /sys and /etc/os-release and DriveInfo.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace System.Management
{
	public class ManagementObjectSearcher : IDisposable
	{
		private readonly string _className;

		public ManagementObjectSearcher(string query)
		{
			// Only the last word of the query is kept as the class name, so a WHERE clause or
			// column list is ignored here, whereas System.Management evaluates the whole WQL
			// query.
			_className = query.Split(' ').Last();
		}

		public ManagementObjectCollection Get()
		{
			return new ManagementObjectCollection(Query());
		}

		/// <summary>
		/// The stand-in holds nothing to release.
		/// </summary>
		public void Dispose()
		{
		}

		private List<ManagementObject> Query()
		{
			switch (_className)
			{
				case "Win32_Processor":
					return Processors();
				case "Win32_DiskDrive":
					return DiskDrives();
				case "Win32_LogicalDisk":
					return DriveInfo.GetDrives().Select(drive => new ManagementObject
					{
						["Name"] = drive.Name,
						["VolumeName"] = drive.VolumeLabel,
						["Size"] = drive.TotalSize,
						["FreeSpace"] = drive.TotalFreeSpace,
						// DriveInfo's numbers are WMI's.
						["DriveType"] = (int)drive.DriveType,
					}).ToList();
				case "Win32_PhysicalMemory":
					// The whole of MemTotal goes into one object with Speed fixed at 0, whereas
					// WMI gives one Win32_PhysicalMemory object per memory module with its own
					// capacity and speed.
					return new List<ManagementObject>
					{
						new ManagementObject { ["Tag"] = "Physical Memory 0", ["Capacity"] = MemoryKiloBytes("MemTotal") * 1024, ["Speed"] = 0 }
					};
				case "Win32_OperatingSystem":
					return new List<ManagementObject>
					{
						new ManagementObject
						{
							["FreePhysicalMemory"] = MemoryKiloBytes("MemAvailable"),
							["Caption"] = Pairs(File.ReadAllLines("/etc/os-release"), '=')["PRETTY_NAME"],
						}
					};
				case "Win32_ComputerSystem":
					return new List<ManagementObject>
					{
						new ManagementObject
						{
							["Manufacturer"] = ReadTrimmed("/sys/class/dmi/id/sys_vendor") ?? "",
							["Model"] = ReadTrimmed("/sys/class/dmi/id/product_name") ?? "",
						}
					};
				default:
					// A class with no case here throws NotSupportedException, whereas WMI reports
					// an unknown class with a ManagementException.
					throw new NotSupportedException("No stand-in answers for " + _className);
			}
		}

		/// <summary>
		/// One processor a physical package; Arm's cpuinfo has neither packages nor a model name.
		/// </summary>
		private static List<ManagementObject> Processors()
		{
			var logicalProcessors = File.ReadAllText("/proc/cpuinfo").Split(new[] { "\n\n" }, StringSplitOptions.RemoveEmptyEntries)
				.Select(block => Pairs(block.Split('\n'), ':'))
				.Where(fields => fields.ContainsKey("processor"));
			return logicalProcessors.GroupBy(fields => Field(fields, "physical id")).Select(package =>
			{
				var first = package.First();
				var idFields = first.ContainsKey("vendor_id")
					? new[] { "cpu family", "model", "stepping" }
					: new[] { "CPU implementer", "CPU variant", "CPU part", "CPU revision" };
				var maxFrequency = "/sys/devices/system/cpu/cpu" + first["processor"] + "/cpufreq/cpuinfo_max_freq";
				return new ManagementObject
				{
					["Name"] = Field(first, "model name") ?? "ARMv" + Field(first, "CPU architecture") + " part " + Field(first, "CPU part"),
					["Manufacturer"] = Field(first, "vendor_id") ?? Field(first, "CPU implementer"),
					["MaxClockSpeed"] = File.Exists(maxFrequency)
						? double.Parse(File.ReadAllText(maxFrequency), CultureInfo.InvariantCulture) / 1000
						: double.Parse(Field(first, "cpu MHz") ?? "0", CultureInfo.InvariantCulture),
					["NumberOfCores"] = first.ContainsKey("cpu cores") ? int.Parse(first["cpu cores"]) : package.Count(),
					["NumberOfLogicalProcessors"] = package.Count(),
					["ProcessorId"] = string.Concat(idFields.Select(name => Convert.ToInt32(first[name], first[name].StartsWith("0x") ? 16 : 10).ToString("X4"))),
				};
			}).ToList();
		}

		/// <summary>
		/// Each block device with a device behind it; a disk without partitions stands as its own.
		/// </summary>
		private static List<ManagementObject> DiskDrives()
		{
			var mounts = File.ReadAllLines("/proc/mounts").Select(line => line.Split(' ')).ToList();
			return Directory.GetDirectories("/sys/block").Where(disk => Directory.Exists(disk + "/device")).Select(disk =>
			{
				var name = Path.GetFileName(disk);
				var model = ReadTrimmed(disk + "/device/model") ?? name;
				var drive = new ManagementObject
				{
					["Model"] = model,
					["InterfaceType"] = Path.GetFileName(ReadLink(disk + "/device/subsystem")),
					["Caption"] = model,
					["SerialNumber"] = ReadTrimmed(disk + "/serial") ?? ReadTrimmed(disk + "/device/serial"),
				};
				drive.Related["Win32_DiskPartition"] = Directory.GetDirectories(disk, name + "*")
					.Where(partition => File.Exists(partition + "/partition"))
					.Select(Path.GetFileName).DefaultIfEmpty(name)
					.Select(partition =>
					{
						var related = new ManagementObject();
						related.Related["Win32_LogicalDisk"] = mounts.Where(mount => mount[0] == "/dev/" + partition)
							.Select(mount => new ManagementObject { ["Name"] = mount[1] }).ToList();
						return related;
					}).ToList();
				return drive;
			}).ToList();
		}

		private static Dictionary<string, string> Pairs(IEnumerable<string> lines, char separator)
		{
			var pairs = new Dictionary<string, string>();
			foreach (var line in lines.Where(l => l.IndexOf(separator) > 0))
			{
				var at = line.IndexOf(separator);
				pairs[line.Substring(0, at).Trim()] = line.Substring(at + 1).Trim().Trim('"');
			}
			return pairs;
		}

		private static string Field(Dictionary<string, string> fields, string name)
		{
			return fields.TryGetValue(name, out var value) ? value : null;
		}

		private static long MemoryKiloBytes(string name)
		{
			return long.Parse(Pairs(File.ReadAllLines("/proc/meminfo"), ':')[name].Split(' ')[0]);
		}

		private static string ReadTrimmed(string path)
		{
			var text = File.Exists(path) ? File.ReadAllText(path).Trim() : "";
			return text == "" ? null : text;
		}

		[DllImport("libc")]
		private static extern long readlink(string path, byte[] buffer, long size);

		private static string ReadLink(string path)
		{
			var buffer = new byte[4096];
			var length = readlink(path, buffer, buffer.Length);
			return length < 0 ? null : Encoding.UTF8.GetString(buffer, 0, (int)length);
		}
	}

	public class ManagementObject
	{
		internal Dictionary<string, List<ManagementObject>> Related { get; } = new Dictionary<string, List<ManagementObject>>();

		public Dictionary<string, PropertyData> Properties { get; } = new Dictionary<string, PropertyData>();

		public object this[string propertyName]
		{
			// A property name that was never set throws KeyNotFoundException here, whereas
			// System.Management throws a ManagementException for an unknown property.
			get { return Properties[propertyName].Value; }
			internal set { Properties[propertyName] = new PropertyData { Value = value }; }
		}

		public object GetPropertyValue(string propertyName)
		{
			return this[propertyName];
		}

		public ManagementObjectCollection GetRelated(string relatedClass)
		{
			// Only the lists stored in Related are returned, and any other class throws
			// KeyNotFoundException, whereas WMI queries the object's associations.
			return new ManagementObjectCollection(Related[relatedClass]);
		}
	}

	/// <summary>
	/// The objects that a query or GetRelated answers; the stand-in holds nothing to release.
	/// </summary>
	public class ManagementObjectCollection : List<ManagementObject>, IDisposable
	{
		public ManagementObjectCollection(IEnumerable<ManagementObject> objects) : base(objects)
		{
		}

		public void Dispose()
		{
		}
	}

	public class PropertyData
	{
		public object Value { get; internal set; }
	}
}
