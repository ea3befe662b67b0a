/*
 * Loads the results scene (scene 2) with the saved values of a finished level-4 round and checks
 * the banner, the star sprite, the gold text, the prefs written and where each button leads. Story
 * rounds (gametype 0) pay gold plus a star bonus and unlock the next level. Endless rounds
 * (gametype 1) show a comment chosen by score band.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ResultsTests : SceneTest
{
	/// <summary>The results of a finished round of level 4, worth 12000 at most.</summary>
	void results(int score, int success = 1, int gametype = 0, params (string, int)[] saved)
	{
		// Saved prefs come first, so the round's own keys written after them win on any duplicate
		// key.
		start(2, false, saved.Concat(new[] { ("currentlevel", 4), ("maxpossiblescore", 12000), ("currentscore", score),
			("isSuccess", success), ("gametype", gametype) }).ToArray());
	}

	/// <summary>
	/// The star count shows as the sprite of pot1, named tomatoes plus the number of stars.
	/// </summary>
	static string stars() { return ((SpriteRenderer)GameObject.Find("pot1").renderer).sprite.name; }

	[Fact]
	public void storyPassPaysStarsUnlocksAndLeadsOn()
	{
		// 6000 of 12000 earns 2 stars, gold 6000 × 1.2 = 7200 and a bonus of 4000, so starting
		// from no coins the balance becomes 11200.
		results(6000);
		Assert.Equal("LEVEL 4 PASSED", text("levelpassed"));
		Assert.True(printed("sound applause"));
		Assert.Equal("tomatoes2", stars());
		Assert.Equal("Score 6000", text("score"));
		Assert.Equal("Gold 7200 + 4000 BONUS", text("gold"));
		Assert.Equal(11200, pref("coins"));
		Assert.Equal(2, pref("stars4"));
		Assert.Equal(6000, pref("highscore4"));
		Assert.Equal(5, pref("highestlevel"));
		// The wait passes the one-second lock, then Next loads scene 1 with level 5.
		run("wait 1", "tap next");
		Assert.Equal(1, Engine.level);
		Assert.Equal(5, pref("level"));
		Assert.Equal(0, pref("gametype"));
	}

	[Theory]
	[InlineData(2000, 1)]
	[InlineData(6000, 0)]
	public void storyFailsUnderAFifthOrWithoutSuccess(int score, int success)
	{
		// 2000 is under a fifth of the 12000 maximum, and 6000 fails because isSuccess is 0; coins
		// and highestlevel then stay unset.
		results(score, success);
		Assert.Equal("LEVEL 4 FAILED", text("levelpassed"));
		Assert.True(printed("sound boo"));
		Assert.False(shown("next"));
		Assert.Equal(-1, pref("coins"));
		Assert.Equal(-1, pref("highestlevel"));
	}

	[Theory]
	[InlineData(2999, "tomatoes0", "Gold 3599")]
	[InlineData(3000, "tomatoes1", "Gold 3600 + 1000 BONUS")]
	[InlineData(4000, "tomatoes2", "Gold 4800 + 2667 BONUS")]
	[InlineData(9230, "tomatoes3", "Gold 11076 + 9230 BONUS")]
	public void starBoundaries(int score, string sprite, string gold)
	{
		// Gold is the score × 1.2 rounded up (2999 gives 3598.8, shown as 3599), and the bonus is
		// score × stars / 3, so 4000 with 2 stars gives 2666.7, shown as 2667.
		results(score);
		Assert.Equal(sprite, stars());
		Assert.Equal(gold, text("gold"));
	}

	[Fact]
	public void storedStarsAndHighScore()
	{
		// A stored 7 stars ends as 1, while a stored 3 stays 3; a stored high score of 9000 is
		// kept, and with none stored the high score becomes 3000.
		results(3000, 1, 0, ("stars4", 7), ("highscore4", 9000));
		Assert.Equal(1, pref("stars4"));
		Assert.Equal(9000, pref("highscore4"));
		results(3000, 1, 0, ("stars4", 3));
		Assert.Equal(3, pref("stars4"));
		Assert.Equal(3000, pref("highscore4"));
	}

	[Theory]
	[InlineData(999, "Perchance you have joined the wrong profession")]
	[InlineData(1000, "Extra hot chilli to hide the taste, please")]
	[InlineData(5999, "I'll let this one slide")]
	[InlineData(6000, "The broth was a tad too thin")]
	[InlineData(29999, "My tongue has just visited Wonderland")]
	[InlineData(30000, "Excellent meal")]
	public void endlessCommentBands(int score, string comment)
	{
		// Endless shows GAME OVER even with isSuccess 0, and the tested comment bands change at
		// 1000, 6000 and 30000.
		results(score, 0, 1);
		Assert.Equal("GAME OVER", text("levelpassed"));
		Assert.Equal(comment, text("comment"));
		// Coins are the score × 1.2 rounded up: 999 gives 11988 / 10 = 1198 with a remainder, so
		// 1199.
		Assert.Equal(score * 12 / 10 + (score * 12 % 10 > 0 ? 1 : 0), pref("coins"));
		Assert.False(shown("next"));
	}

	[Theory]
	[InlineData(0, "tap returnlevels", 3)]
	[InlineData(1, "tap returnlevels", 0)]
	[InlineData(0, "key escape", 3)]
	[InlineData(1, "key escape", 0)]
	public void returnAndEscapeLeadByMode(int gametype, string command, int scene)
	{
		// The first command falls in the locked first second, so the scene stays 2; after the
		// wait, story goes to scene 3 and endless to the menu.
		results(5000, 1, gametype);
		run(command);
		Assert.Equal(2, Engine.level);
		run("wait 1", command);
		Assert.Equal(scene, Engine.level);
	}

	[Fact]
	public void restartReplaysTheSameLevelAndMode()
	{
		results(5000, 0, 1);
		// Restart loads scene 1 and keeps level 4 and gametype 1.
		run("wait 1", "tap restart");
		Assert.Equal(1, Engine.level);
		Assert.Equal(4, pref("level"));
		Assert.Equal(1, pref("gametype"));
	}
}
