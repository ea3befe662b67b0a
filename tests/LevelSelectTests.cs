/*
 * Checks the level select scene in two layouts. When start gets false, three pots show six levels
 * per page and swipes move between pages. When it gets true, the scene has one NGUI pot per level,
 * up to pot20. Tapping or clicking an unlocked pot saves level and gametype 0 and loads level 1. A
 * locked or empty pot keeps the scene at 3.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelSelectTests : SceneTest
{
	static string sprite(string pot)
	{
		GameObject go = GameObject.Find(pot);
		UISprite uisprite = go.GetComponent<UISprite>();
		// NGUI pots use UISprite. The other pots read the sprite name from their SpriteRenderer,
		// so this works in either layout.
		return uisprite != null ? uisprite.spriteName : ((SpriteRenderer)go.renderer).sprite.name;
	}

	[Fact]
	public void tapOnAnUnlockedPotStartsItsStoryLevel()
	{
		start(3);
		// With no prefs, only level 1 is open, so tapping pot2 does nothing.
		Assert.Equal(1, pref("highestlevel"));
		Assert.Equal("#1", text("txt1"));
		run("tap pot2");
		Assert.Equal(3, Engine.level);
		run("tap txt1");
		Assert.Equal(1, Engine.level);
		Assert.Equal(1, pref("level"));
		Assert.Equal(0, pref("gametype"));
	}

	[Fact]
	public void clickOnAnUnlockedNguiPotStartsItsStoryLevel()
	{
		start(3, true, ("highestlevel", 8));
		run("click pot9");
		Assert.Equal(3, Engine.level);
		run("click pot8");
		Assert.Equal(1, Engine.level);
		Assert.Equal(8, pref("level"));
		Assert.Equal(0, pref("gametype"));
	}

	[Fact]
	public void pagesShowStarsLocksAndNumbers()
	{
		start(3, false, ("highestlevel", 8), ("stars7", 2));
		// A swipe past the first page stays there, and a swipe of -200 moves six levels on, from
		// #1 to #7. Here 7 has two stars, 8 has none and 9 is locked with an empty label.
		run("swipe 200");
		Assert.Equal("#1", text("txt1"));
		run("swipe -200");
		Assert.Equal(new[] { "tomatoes2", "tomatoes0", "tomatoeslocked" }, new[] { sprite("pot1"), sprite("pot2"), sprite("pot3") });
		Assert.Equal(new[] { "#7", "#8", "" }, new[] { text("txt1"), text("txt2"), text("txt3") });
		// A drag does not turn the page, unlike a swipe.
		run("drag -200");
		Assert.Equal("#7", text("txt1"));
		run("tap pot2");
		Assert.Equal(8, pref("level"));
	}

	[Fact]
	public void lastPageHoldsLevelsNineteenAndTwenty()
	{
		start(3, false, ("highestlevel", 20), ("stars20", 3));
		// Pages start at #1, #7, #13 and #19, so the fourth swipe finds no further page. Pot3 on
		// the last page is blank, and tapping it loads nothing.
		run("swipe -200", "swipe -200", "swipe -200", "swipe -200");
		Assert.Equal(new[] { "#19", "#20" }, new[] { text("txt1"), text("txt2") });
		Assert.Equal("tomatoes3", sprite("pot2"));
		Assert.Equal("", sprite("pot3"));
		Assert.Equal("", text("txt3"));
		run("tap pot3");
		Assert.Equal(3, Engine.level);
		run("swipe 200");
		Assert.Equal("#13", text("txt1"));
	}

	[Fact]
	public void nguiPagesHideLevelsPastTwenty()
	{
		// Pots 21 to 24 stay hidden, and level 9, one past highestlevel, has an empty label.
		start(3, true, ("highestlevel", 8), ("stars7", 2));
		Assert.Equal("tomatoes2", sprite("pot7"));
		Assert.Equal(new[] { "#8", "" }, new[] { text("txt8"), text("txt9") });
		Assert.True(shown("pot20"));
		Assert.DoesNotContain(Enumerable.Range(21, 4), i => shown("pot" + i));
	}
}
