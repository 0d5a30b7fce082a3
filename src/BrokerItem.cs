/*
 * Describes a broker by code, name, site URL and trading software.
 */
namespace CheetahRobot.Common
{
	public class BrokerItem
	{
		#region Instantiation

		public BrokerItem(int code, string name, string url, Software software)
		{
			Code = code;
			Name = name;
			Url = url;
			Software = software;
		}

		/// <summary>
		/// Code is left at 0 when this constructor is used.
		/// </summary>
		public BrokerItem(string name, string url, Software software)
		{
			Name = name;
			Url = url;
			Software = software;
		}

		#endregion

		#region Properties

		public int Code { get; set; }

		public string Name { get; set; }

		public string Url { get; set; }

		public Software Software { get; set; }

		#endregion

        #region Methods

        /// <summary>
        /// Returns Name, so list controls and string conversions show the broker name.
        /// </summary>
        public override string ToString()
        {
			return Name;
        }

        #endregion
    }
}
