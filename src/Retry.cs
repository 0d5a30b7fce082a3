/*
 * Runs an action until it succeeds or its attempts run out; the void overload delegates using a
 * function that returns null.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace CheetahRobot.Common
{
	/// <summary>
	/// این کلاس جهت عمل تلاش مجدد است
	/// </summary>
	public static class Retry
	{
		#region Methods

		public static void Do(Action action, TimeSpan retryInterval, int maxAttemptCount = 3)
		{
			Do<object>(() =>
			{
				action();
				return null;
			}, retryInterval, maxAttemptCount);
		}

		public static T Do<T>(Func<T> action, TimeSpan retryInterval, int maxAttemptCount = 3)
		{
			var exceptions = new List<Exception>();

			for (int i = 0; i < maxAttemptCount; i++)
			{
				try
				{
					// There is no sleep before the first attempt, so three failing attempts at 2 s
					// sleep 4 s in total and then throw one AggregateException holding all three.
					if (i > 0)
						Thread.Sleep(retryInterval);
					return action();
				}
				catch (Exception ex)
				{
					exceptions.Add(ex);
				}
			}
			throw new AggregateException(exceptions);
		}

		#endregion
	}
}
