/*
 * Runs the game scene through SceneTest's scripted input and checks the results: what the Spawner
 * dropped and in which lane, the score, gold and lives shown, the prefs saved, and which level
 * loads next. Each test calls start before anything else and then steps time and input with run.
 * drops rebuilds the spawn order from the engine's printed instantiate lines. catchItem puts a
 * prefab clone on the pot so its trigger fires, and potAway moves the pot so that nothing is
 * caught. Without any prefs, start(1) plays endless mode, and a finished round loads level 2.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class GameTests : SceneTest
{
	static readonly string[] produce = { "tomato", "onion", "brocolli", "carrot", "garlic", "cabbage", "pepper" };

	/// <summary>The items the Spawner dropped, in order: tag and lane x.</summary>
	List<(string tag, float x)> drops()
	{
		// Only the x in "at (x," is read. Vector3 prints two decimals, so lanes come back rounded:
		// a lane printed as -6.43 parses to -6.43f, which is why the table lists lanes that way.
		return output.Select(line => Regex.Match(line, @"instantiate (\w+)\(Clone\) at \(([-\d.]+),"))
			.Where(m => m.Success)
			.Select(m => (m.Groups[1].Value, float.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture))).ToList();
	}

	/// <summary>
	/// life1 to life6 are the only life icons counted, so this returns a number from 0 to 6.
	/// </summary>
	static int lives() { return Enumerable.Range(1, 6).Count(i => shown("life" + i)); }

	/// <summary>Keeps the pot out of every lane, so that nothing is caught.</summary>
	static void potAway() { GameObject.Find("pot").transform.position = new Vector3(0, -20, 0); }

	/// <summary>Puts one of the Spawner's prefabs on the pot, and lets the trigger happen.</summary>
	void catchItem(string tag)
	{
		// The first prefab with the tag is taken from the plain, damaging and special arrays in
		// that order. First throws if no prefab has that tag. The clone starts at the pot's
		// position, and the 0.1 s wait lets the trigger run.
		Spawner spawner = GameObject.Find("Spawner").GetComponent<Spawner>();
		GameObject prefab = spawner.spawnableObjects.Concat(spawner.spawnableDamagingObjects)
			.Concat(spawner.spawnableSpecialObjects).First(p => p.tag == tag);
		Object.Instantiate(prefab, GameObject.Find("pot").transform.position, Quaternion.identity);
		run("wait 0.1");
	}

	[Fact]
	public void storyLevelEndsInResultsWithItsScore()
	{
		start(1, false, ("level", 1), ("gametype", 0));
		// The pot is held in the x = 0 lane. 1500 matches 15 drops at 100 each, and only the
		// middle-lane drops score.
		run("move 0", "wait 25");
		Assert.Equal(2, Engine.level);
		Assert.Equal(15, drops().Count);
		Assert.Equal(new[] { -4.5f, 0f, 4.5f }, drops().Select(d => d.x).Distinct().OrderBy(x => x));
		Assert.Equal(1, pref("currentlevel"));
		Assert.Equal(1500, pref("maxpossiblescore"));
		Assert.Equal(0, pref("gametype"));
		// The 15th drop is still falling when the results load, 3 s after it.
		Assert.Equal(100 * drops().Take(14).Count(d => d.x == 0), pref("currentscore"));
	}

	[Fact]
	public void endlessEndsAtNoLives()
	{
		start(1);
		// The pot stays away from the middle lane until the lives run out. The round then ends as
		// a failure, with isSuccess 0 and gametype 1 saved.
		run("move -1", "wait 120");
		Assert.Equal(2, Engine.level);
		Assert.Equal(0, pref("isSuccess"));
		Assert.Equal(1, pref("gametype"));
		Assert.Contains(drops(), d => d.tag == "knife1");
	}

	[Fact]
	public void pauseFreezesAndExitAsksFirst()
	{
		start(1, false, ("level", 2), ("gametype", 0));
		// While paused, no new drops appear and a falling tomato keeps its y over 2 s. After
		// resume, it falls again.
		run("wait 4", "click pause");
		Assert.True(printed("mute game pages-12"));
		int dropped = drops().Count;
		Vector3 falling = GameObject.Find("tomato(Clone)").transform.position;
		run("wait 2");
		Assert.Equal(dropped, drops().Count);
		Assert.Equal(falling.y, GameObject.Find("tomato(Clone)").transform.position.y);
		// Exit asks first: the pause menu hides behind an "Exit Game?" dialog, and no brings the
		// pause menu back.
		run("click exit");
		Assert.Equal("Exit Game?", text("title"));
		Assert.False(shown("pausemenu"));
		run("click no");
		Assert.True(shown("pausemenu"));
		run("click resume", "wait 0.5");
		Assert.True(GameObject.Find("tomato(Clone)").transform.position.y < falling.y);
		// Resume is already off screen once play goes on, so the second click is only reported.
		run("click resume");
		Assert.True(printed("not on screen: resume"));
		// Escape reopens the pause menu. Yes from a story level loads level 3, the level select
		// scene, while from endless it loads 0 (see the next test).
		run("key escape", "click exit", "click yes");
		Assert.Equal(3, Engine.level);
	}

	[Fact]
	public void restartReloadsTheSameLevelAndMode()
	{
		start(1, false, ("level", 5), ("gametype", 0));
		// Restart reloads level 1 and keeps the level and gametype prefs, and the game is no
		// longer paused.
		run("click pause", "click restart");
		Assert.Equal(1, Engine.level);
		Assert.Equal(5, pref("level"));
		Assert.Equal(0, pref("gametype"));
		Assert.False(Utility.gamepaused);
	}

	[Fact]
	public void exitFromEndlessGoesToTheMenu()
	{
		start(1);
		run("click pause", "click exit", "click yes");
		Assert.Equal(0, Engine.level);
	}

	[Theory]
	[InlineData("tomato", 100, 5)]
	[InlineData("onion", 200, 5)]
	[InlineData("brocolli", 300, 5)]
	[InlineData("carrot", 400, 5)]
	[InlineData("garlic", 500, 5)]
	[InlineData("cabbage", 700, 5)]
	[InlineData("pepper", 600, 5)]
	[InlineData("knife1", -95, 4)]
	[InlineData("bomb", -187, 3)]
	[InlineData("knife2", -241, 2)]
	[InlineData("addlife", 64, 5)]
	public void eachTagScoresAndTakesLives(string tag, int points, int livesLeft)
	{
		// Endless starts with 5 lives. For example, knife1 scores -95 and leaves 4, while addlife
		// scores 64 at full lives and leaves 5. The caught clone is no longer shown.
		start(1);
		catchItem(tag);
		Assert.Equal(points.ToString(), text("score"));
		Assert.Equal(livesLeft, lives());
		Assert.False(shown(tag + "(Clone)"));
	}

	[Fact]
	public void livesStayBetweenNoneAndTheMaximum()
	{
		// With extralives 3, six lives show and the pref drops to 2. After knife1 and then two
		// addlife, the count stays capped at 6, and dynamite ends the round at once as a failure.
		start(1, false, ("extralives", 3));
		Assert.Equal(6, lives());
		Assert.Equal(2, pref("extralives"));
		catchItem("knife1");
		catchItem("addlife");
		catchItem("addlife");
		Assert.Equal(6, lives());
		catchItem("dynamite");
		Assert.Equal(2, Engine.level);
		Assert.Equal(0, pref("isSuccess"));
	}

	[Fact]
	public void goldIsTheScoreTimesOnePointTwoRoundedUp()
	{
		// Gold is the score × 1.2, rounded up. 100 - 95 = 5 gives 6, since 6.0 is 6. One more
		// tomato gives 105, and 105 × 1.2 gives exactly 126.
		start(1);
		catchItem("tomato");
		catchItem("knife1");
		Assert.Equal("5", text("score"));
		Assert.Equal("6", text("gold"));
		catchItem("tomato");
		Assert.Equal("126", text("gold"));
	}

	/// <summary>Plays a story level to its end: the produce dropped, the lanes, the speed and the kinds.</summary>
	[Theory]
	[InlineData(3, false, 20, "-4.5 0 4.5", -3.5f, "tomato onion brocolli knife1")]
	[InlineData(5, false, 25, "-5.4 -1.8 1.8 5.4", -4.7f, "tomato onion brocolli carrot knife1")]
	[InlineData(7, false, 35, "-5.4 -1.8 1.8 5.4", -4.7f, "tomato onion brocolli carrot garlic knife1 bomb knife2")]
	[InlineData(10, false, 50, "-6 -3 0 3 6", -7.2f, "tomato onion brocolli carrot garlic cabbage knife1 bomb knife2 dynamite")]
	[InlineData(12, false, 60, "-6 -3 0 3 6", -8.2f, "tomato onion brocolli carrot garlic cabbage knife1 bomb knife2 dynamite")]
	[InlineData(14, false, 70, "-6.43 -3.86 -1.29 1.29 3.86 6.43", -11.2f, "tomato onion brocolli carrot garlic cabbage knife1 bomb knife2 dynamite")]
	[InlineData(14, true, 70, "-6.43 -3.86 -1.29 1.29 3.86 6.43", -11.2f, "tomato onion brocolli carrot garlic cabbage pepper knife1 bomb knife2 dynamite")]
	public void storyLevelTable(int level, bool pepper, int produceDrops, string lanes, float speed, string kinds)
	{
		// Only pepperunlocked 1 adds pepper to the kinds, as the two level 14 rows show.
		start(1, false, ("level", level), ("gametype", 0), ("pepperunlocked", pepper ? 1 : 0));
		potAway();
		run("wait 3.1");
		// After 3.1 s the first clone exists, and its fall speed is compared to three decimals.
		Assert.Equal(speed, Engine.objects.First(go => go.name.EndsWith("(Clone)")).GetComponent<Rigidbody2D>().velocity.y, 3);
		// At most 60 more seconds are allowed for the level to end.
		for (int i = 0; i < 60 && Engine.level == 1; i++) run("wait 1");
		Assert.Equal(2, Engine.level);
		Assert.Equal(produceDrops, drops().Count(d => produce.Contains(d.tag)));
		Assert.Equal(lanes, string.Join(" ", drops().Select(d => d.x).Distinct().OrderBy(x => x)));
		Assert.Equal(kinds.Split(' ').OrderBy(k => k), drops().Select(d => d.tag).Distinct().OrderBy(k => k));
	}

	[Fact]
	public void endlessLevelRisesOnTheRunningCount()
	{
		start(1);
		potAway();
		// This stops at the first -5.4 drop, a lane only the four-lane layout has, or after 90 s.
		for (int i = 0; i < 90 && !drops().Any(d => d.x == -5.4f); i++) run("wait 1");
		List<(string tag, float x)> dropped = drops();
		int firstFourLane = dropped.FindIndex(d => d.x == -5.4f || d.x == -1.8f || d.x == 1.8f);
		// Level 4 starts after 40 produce in all (25, then 35, then 40), not 25 + 35 + 40.
		Assert.Equal(40, dropped.Take(firstFourLane).Count(d => produce.Contains(d.tag)));
	}
}
