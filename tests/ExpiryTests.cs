/*
 * Checks that an expiry date 30 days ahead returns, and that ShowMessageBox shows its caption and
 * returns the button that a timer clicks once the box is open.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace CheetahRobot.Common.Tests
{
	public class ExpiryTests
	{
		[Fact]
		public void DateAheadOfTheServerTimeReturns()
		{
			LicenseHelpers.CheckExpirationDate(DateTime.Now.AddDays(30));
		}

		[Fact]
		public void MessageBoxShowsCaptionAndReturnsTheClickedButton()
		{
			string title = null;
			// A Windows Forms timer ticks on the modal box's message loop, polling every 200 ms
			// until a form exists.
			var timer = new Timer { Interval = 200 };
			timer.Tick += (sender, e) =>
			{
				var box = Application.OpenForms.Cast<Form>().FirstOrDefault();
				if (box == null)
					return;
				timer.Stop();
				title = box.Text;
				box.AcceptButton.PerformClick();
			};
			timer.Start();

			var result = MessageBoxHelpers.ShowMessageBox("عنوان", "متن پیام", MessageBoxIcon.Information,
				MessageBoxButtons.OKCancel, MessageBoxDefaultButton.Button1);

			Assert.Equal("عنوان", title);
			Assert.Equal(DialogResult.OK, result);
		}
	}
}
