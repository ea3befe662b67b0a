/*
 * Checks the coin store (scene 5) and the social buttons on the menu. An OpenIAB purchase comes
 * back unpaid unless payNextPurchase is called first. A paid pack credits its coins, sets
 * removeads and is consumed, while an unpaid one leaves the balance and shows a failure text that
 * differs between the two interfaces.
 */
using OnePF;
using UnityEngine;
using Xunit;

public class StoreTests : SceneTest
{
	[Fact]
	public void tappedPackAnsweredUnpaidLeavesTheCoins()
	{
		start(5, false, ("coins", 300));
		Assert.True(printed("billing supported"));
		Assert.Equal("", text("errormsg"));
		run("tap Coin500000");
		Assert.True(printed("purchase of coin500000 unpaid"));
		Assert.Equal("Purchase failed", text("errormsg"));
		Assert.Equal(300, pref("coins"));
		// After the failure, tapping a second pack starts no purchase for it.
		run("tap Coin1000000");
		Assert.False(printed("coin1000000"));
	}

	[Fact]
	public void clickedPackAnsweredUnpaidShowsTheFailure()
	{
		start(5, true, ("coins", 300));
		Assert.Equal("300", text("gold"));
		run("click Coin500000");
		Assert.Equal("Purchase failed. Please retry", text("errormsg"));
		Assert.Equal(300, pref("coins"));
	}

	[Theory]
	[InlineData("Coin500000", 500000)]
	[InlineData("Coin1000000", 1000000)]
	[InlineData("Coin2500000", 2500000)]
	[InlineData("Coin6000000", 6000000)]
	[InlineData("Coin15000000", 15000000)]
	[InlineData("Coin30000000", 30000000)]
	public void paidPackCreditsItsCoinsAndRemovesAds(string pack, int coins)
	{
		// Coins start unset, so the balance ends equal to the pack's amount.
		start(5, true);
		OpenIAB.payNextPurchase();
		run("click " + pack);
		Assert.Equal(coins, pref("coins"));
		Assert.Equal(coins.ToString(), text("gold"));
		Assert.Equal(1, pref("removeads"));
		Assert.True(printed("billing: consumed " + pack));
	}

	[Fact]
	public void paidTappedPackCreditsItsCoins()
	{
		start(5);
		OpenIAB.payNextPurchase();
		run("tap Coin2500000s");
		Assert.Equal(2500000, pref("coins"));
		Assert.Equal(1, pref("removeads"));
		Assert.Equal("", text("errormsg"));
	}

	[Fact]
	public void likeUsPaysOnce()
	{
		start(5, true);
		run("click likeus");
		Assert.Equal(20000, pref("coins"));
		Assert.True(printed("open URL http://www.facebook.com/lorvotra"));
		Player.start(5, true);
		Assert.False(shown("likeus"));
	}

	[Fact]
	public void rewardedVideoCreditsItsAmount()
	{
		start(5, true);
		// The video button is absent at load and appears after 0.1 s.
		Assert.False(shown("watchvideo"));
		run("wait 0.1", "click watchvideo");
		Assert.Equal(Scenes.videoReward, pref("coins"));
		Assert.Equal(Scenes.videoReward.ToString(), text("gold"));
	}

	[Fact]
	public void likeWhileLoggedOutLogsInThenLikes()
	{
		start(0);
		// The first like while logged out only logs in, and its output already reports a like of
		// the page.
		run("click like");
		Assert.Equal("Logging in", text("errormsg"));
		Assert.True(printed("social: FACEBOOK like of page YOUR_FACEBOOK_PAGE_ID"));
		run("click like");
		Assert.Equal("Liking", text("errormsg"));
	}

	[Fact]
	public void shareLogsInThenPostsAndPaysOnceLoggedIn()
	{
		start(0);
		run("click share");
		Assert.True(printed("social: FACEBOOK status \"new status\""));
		Assert.Equal(-1, pref("coins"));
		// Clearing the output lets the next checks see only the second click's lines.
		output.Clear();
		run("click share");
		Assert.Equal("Sharing", text("errormsg"));
		Assert.True(printed("social: FACEBOOK status \"new status\""));
		Assert.False(printed("like of page"));
		// The share while logged in pays 20000 once, and the third share adds nothing.
		Assert.Equal(20000, pref("coins"));
		run("click share");
		Assert.Equal(20000, pref("coins"));
	}
}
