// The store's text splitting and purchase answers, and the format helpers the screens use.
using System.Reflection;
using Xunit;

/// <summary>
/// Checks how GameStore splits and trims description text, that a purchase ends as completed
/// whether it fails, is cancelled or succeeds, and the FormatUtil helpers. The purchase answers
/// come from raising ProductPurchase's private static events through reflection.
/// </summary>
public class StoreTests
{
	[Fact]
	public void DescriptionsSplitIntoRowsAtWordsAndTheTitleKeepsItsFirstRow()
	{
		Play.Start();
		GameStore store = GameStore.Instance;
		// At a row length of 8, each word becomes its own row with a trailing space, while a
		// length of 30 fits both words into one row.
		Assert.Equal(new[] { "aaa ", "bbb ", "ccc " }, store.SplitStringAcrossLines("aaa bbb ccc", 8));
		Assert.Equal(new[] { "one two " }, store.SplitStringAcrossLines("one two", 30));
		store.descriptionTextRowLength = 10;
		// With a row length of 10, only the first row "Engine " is kept, and empty text gives "".
		Assert.Equal("Engine ", store.GetStringTrimmed("Engine Upgrade Pack"));
		Assert.Equal("", store.GetStringTrimmed(""));
	}

	[Fact]
	public void APurchaseCompletesWhetherItFailsIsCancelledOrPays()
	{
		Play.Start();
		GameStore store = GameStore.Instance;
		// A purchase with no product set up still ends as completed.
		store.PurchaseCurrentProduct();
		Assert.True(store.IsPurchaseCompleted);

		store.purchaseProcessCompleted = false;
		Raise("purchaseCancelledEvent", "user cancelled");
		Assert.True(store.IsPurchaseCompleted);

		store.purchaseProcessCompleted = false;
		// Play.Output captures what the success handler prints to the console.
		string log = Play.Output(() => Raise("purchaseSuccessfulEvent", "tracks", "receipt", 1));
		Assert.Contains("SCREEN purchased product: tracks, quantity: 1", log);
		Assert.True(store.IsPurchaseCompleted);
	}

	// Only a test may make the billing stand-in pay: it raises the stand-in's event itself.
	static void Raise(string name, params object[] args)
	{
		System.Delegate handlers = (System.Delegate)typeof(ProductPurchase).GetField(name, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
		handlers.DynamicInvoke(args);
	}

	[Fact]
	public void TimesAndTextsAreFormattedForTheScreens()
	{
		// 83.456 seconds gives 1 minute, 23 seconds and 456 milliseconds.
		Assert.Equal("01:23.456", FormatUtil.GetFormattedTimeMinutesSecondsMs(83.456));
		Assert.Equal("00:00.000", FormatUtil.GetFormattedTimeMinutesSecondsMs(0));
		Assert.Equal("01:02:03.500", FormatUtil.GetFormattedTimeHoursMinutesSecondsMs(3723.5));
		Assert.Equal("abc", FormatUtil.GetStringTrimmedExact("abcdef", 3));
		Assert.Equal("ab", FormatUtil.GetStringTrimmedExact("ab", 3));
		Assert.Equal("one two\nthree", FormatUtil.GetStringTrimmedWithBreaks("one two three", 8));
	}
}
