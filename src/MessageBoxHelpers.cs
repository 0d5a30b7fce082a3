using System.Windows.Forms;

namespace CheetahRobot.Common
{
	/// <summary>
	/// هلپر کلاس مربوط به جعبه پیام
	/// </summary>
	public static class MessageBoxHelpers
	{
		#region Methods

		/// <summary>
		/// نمایش پیغام
		/// </summary>
		/// <param name="caption"></param>
		/// <param name="message"></param>
		/// <param name="icon"></param>
		/// <param name="buttons"></param>
		/// <param name="defButton"></param>
		/// <returns></returns>
		public static DialogResult ShowMessageBox(string caption, string message, MessageBoxIcon icon, MessageBoxButtons buttons, MessageBoxDefaultButton defButton)
		{
			// Caption and message swap places compared with MessageBox.Show. Right alignment and
			// RTL reading suit the Persian text.
			return MessageBox.Show(message, caption, buttons, icon, defButton,
				MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
		}

		#endregion

	}
}
