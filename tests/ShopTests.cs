/*
 * Checks the shop scene (scene 4) in both interfaces: taps on TextMesh buttons and clicks on NGUI
 * buttons. A purchase deducts the price, sets the item's pref and hides its button. Too few coins
 * offers the coin store (scene 5) and charges nothing.
 */
using UnityEngine;
using Xunit;

public class ShopTests : SceneTest
{
	[Fact]
	public void tapBuysTheEndlessUnlock()
	{
		// The endless unlock costs 200000: 700000 − 200000 = 500000.
		start(4, false, ("coins", 700000));
		run("tap unlockinfinitelevel");
		Assert.True(printed("sound button"));
		Assert.Equal(500000, pref("coins"));
		Assert.Equal(1, pref("infiniteunlocked"));
		Assert.False(shown("unlockinfinitelevel"));
		Assert.Equal("500000", text("CoinBalance"));
	}

	[Fact]
	public void clickBuysThreeExtraLives()
	{
		// Extra lives cost 150000 and store a count of 3.
		start(4, true, ("coins", 700000));
		run("click getextralife");
		Assert.Equal(550000, pref("coins"));
		Assert.Equal(3, pref("extralives"));
		Assert.False(shown("getextralife"));
		Assert.Equal("550000", text("gold"));
	}

	[Fact]
	public void tooFewCoinsOffersTheCoinStore()
	{
		start(4, false, ("coins", 500000));
		run("tap activatebonuslives");
		// The shortfall is the price minus the balance: 600000 − 500000 = 100000.
		Assert.True(printed("GUI label \"<color=white>That item costs 600000 Gold Coins. You have 500000 Gold Coins. You need 100000 more"));
		run("press No");
		Assert.True(printed("GUI cleared"));
		// The wait passes the lock that follows No; Yes then opens the coin store without
		// charging.
		run("wait 1", "tap activatebonuslives", "press Yes");
		Assert.Equal(5, Engine.level);
		Assert.Equal(500000, pref("coins"));
		Assert.Equal(-1, pref("bonuslives"));
	}

	[Fact]
	public void tooFewCoinsAsksInTheMessageBox()
	{
		start(4, true, ("coins", 550000));
		run("click unlockpepper");
		// 1200000 − 550000 = 650000 is the shortfall shown.
		Assert.Equal("That item costs 1200000 Gold Coins. You have 550000 Gold Coins. You need 650000 more Gold Coins. Do you wish to get more coins?", text("message"));
		Assert.False(shown("shop"));
		run("click no");
		Assert.True(shown("shop"));
		Assert.False(shown("messagebox"));
		run("click unlockpepper", "click yes");
		Assert.Equal(5, Engine.level);
		Assert.Equal(-1, pref("pepperunlocked"));
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void exactlyThePriceIsEnough(bool ngui)
	{
		// A balance equal to the price is accepted and leaves 0.
		start(4, ngui, ("coins", 600000));
		run(ngui ? "click activatebonuslives" : "tap activatebonuslives");
		Assert.Equal(0, pref("coins"));
		Assert.Equal(1, pref("bonuslives"));
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void boughtItemsStayHiddenOnTheNextLoad(bool ngui)
	{
		// Each bought or done item's pref hides its button on load.
		start(4, ngui, ("fbliked", 1), ("pepperunlocked", 1), ("bonuslives", 1), ("infiniteunlocked", 1), ("extralives", 1));
		foreach (string item in new[] { "activatebonuslives", "unlockinfinitelevel", "getextralife", "unlockpepper", "likeus" })
			Assert.False(shown(item));
	}

	[Fact]
	public void likeUsPaysOnce()
	{
		start(4);
		run("tap likeus");
		// The like button starts off screen, and two drags scroll it into reach.
		Assert.True(printed("not on screen: likeus"));
		run("drag -300", "wait 1", "drag -300", "wait 1", "tap likeus");
		Assert.Equal(20000, pref("coins"));
		Assert.Equal(1, pref("fbliked"));
		Assert.True(printed("open URL http://www.facebook.com/lorvotra"));
		Assert.False(shown("likeus"));
		// Reloading the scene pays no second reward.
		Player.start(4, false);
		Assert.False(shown("likeus"));
		Assert.Equal(20000, pref("coins"));
	}
}
