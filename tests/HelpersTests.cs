/*
 * Pins down Retry.Do and the Substring and TrimCommas string extensions through examples. Retry.Do
 * repeats a failing call and throws an AggregateException that holds every failure.
 */
using System;
using System.Linq;
using Xunit;

// Tests that change the working folder or show windows must not overlap others.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CheetahRobot.Common.Tests
{
	public class RetryTests
	{
		[Fact]
		public void ReturnsOnTheFirstSuccess()
		{
			var calls = 0;
			var result = Retry.Do(() =>
			{
				// Calls one and two throw and call three succeeds, so the default number of
				// attempts is at least three.
				if (++calls < 3)
					throw new InvalidOperationException();
				return "done";
			}, TimeSpan.Zero);

			Assert.Equal("done", result);
			Assert.Equal(3, calls);
		}

		[Fact]
		public void GathersEveryFailureInOrder()
		{
			var calls = 0;
			var error = Assert.Throws<AggregateException>(() =>
				Retry.Do<int>(() => throw new InvalidOperationException((++calls).ToString()), TimeSpan.Zero));

			Assert.Equal(new[] { "1", "2", "3" }, error.InnerExceptions.Select(e => e.Message));
		}

		[Fact]
		public void ZeroAttemptsThrowsAtOnce()
		{
			var calls = 0;
			var error = Assert.Throws<AggregateException>(() => Retry.Do(() => calls++, TimeSpan.Zero, 0));

			Assert.Empty(error.InnerExceptions);
			Assert.Equal(0, calls);
		}
	}

	public class StringExtensionsTests
	{
		[Fact]
		public void SubstringBetweenAnchors()
		{
			Assert.Equal("42", "price:[42] volume:[7]".Substring("[", "]"));
			// With one anchor, the rest of the text after it is returned, closing bracket
			// included.
			Assert.Equal("7]", "price:[42] volume:[7]".Substring("volume:["));
		}

		[Fact]
		public void MissingAnchorThrows()
		{
			var first = Assert.Throws<ArgumentException>(() => "price:42".Substring("[", "]"));
			var last = Assert.Throws<ArgumentException>(() => "price:[42".Substring("[", "]"));

			Assert.StartsWith("from:", first.Message);
			// The opening anchor is found but no closing one follows it, so the message starts
			// with until.
			Assert.StartsWith("until:", last.Message);
		}

		[Fact]
		public void TrimCommasRemovesEveryComma()
		{
			Assert.Equal("1250000", "1,250,000".TrimCommas());
		}
	}
}
