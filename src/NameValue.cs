/*
 * Pairs a display name with an integer value, and both constructors leave the object fully
 * settable.
 */
namespace CheetahRobot.Common
{
	public class NameValue
	{
		#region Instantiation

		public NameValue()
		{
		}

		public NameValue(string name, int value)
		{
			Name = name;
			Value = value;
		}

		#endregion

		#region Properties

		public string Name { get; set; }

		public int Value { get; set; }

		#endregion
	}
}
