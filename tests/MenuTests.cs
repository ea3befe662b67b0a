/*
 * Drives the menu scene through scripted commands and checks the loaded scene, the quit flag, the
 * camera position and the texts that remain. Each test restarts from empty prefs with start, runs
 * its commands, then asserts on the resulting engine state. The Escape key and the Exit and No
 * buttons share one message box. A No answer locks out Escape for a moment, and so does the first
 * second of a scene. The Utility tests need only a reset engine and no scene.
 */
using UnityEngine;
using Xunit;

public class MenuTests : SceneTest
{
	static float cameraX() { return Camera.main.transform.position.x; }

	[Fact]
	public void sharedMessageBoxRunsOnlyTheCallbacksSetAfterRemoveEvents()
	{
		start(0);
		// Escape, No, a one-second wait, then Exit and No: both paths open the same message box,
		// so the second No must run only the callbacks Exit set.
		run("key escape", "click no", "wait 1", "click exit", "click no");
		Assert.False(shown("messagebox"));
		// BackButton's own No would lock out Escape for 0.7 s; only ExitScript's ran.
		run("key escape");
		Assert.True(shown("messagebox"));
		Assert.Equal("Exit", text("title"));
		run("click exit", "click yes");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void menuButtonLoadsItsScene()
	{
		start(0);
		run("click shop");
		// Scene 4 is the shop scene that ShopTests start in.
		Assert.Equal(4, Engine.level);
	}

	[Fact]
	public void escapeInTheMenuAsksAndYesQuits()
	{
		start(0);
		Assert.Equal("Exit", text("back"));
		run("key escape");
		Assert.Equal("Are you sure you want to exit this game?", text("message"));
		run("click yes");
		Assert.True(printed("quit"));
		Assert.True(Engine.quit);
	}

	[Fact]
	public void escapeElsewhereGoesToTheMenu()
	{
		start(4);
		run("key escape");
		Assert.Equal(0, Engine.level);
	}

	[Fact]
	public void dragScrollsTheMenuWithinItsLimits()
	{
		start(0);
		run("drag 300");
		// Dragging right at the start leaves the camera at its left limit of 0.
		Assert.Equal(0f, cameraX());
		run("drag -300");
		// The drag back moves the camera to 3, and the touch delta is logged.
		Assert.Equal(3f, cameraX(), 3);
		Assert.True(printed("log touch delta x = -10"));
		// Steps of one unit: 30 is reached, the step to 31 is dropped.
		run("drag -3000");
		Assert.Equal(30f, cameraX(), 3);
	}

	[Fact]
	public void balanceShowsTheSavedCoins()
	{
		start(0, false, ("coins", 12345));
		Assert.Equal("12345", text("CoinBalance"));
	}

	[Fact]
	public void backIsLockedAfterNoAndInTheFirstSecond()
	{
		// A tap in the first second of scene 3 is ignored, so the level stays 3 until after the
		// wait.
		start(3);
		run("tap back");
		Assert.Equal(3, Engine.level);
		run("wait 1", "tap back");
		Assert.Equal(0, Engine.level);
		// The Escape right after No is swallowed, and the box only reopens after another second.
		run("wait 1", "key escape", "click no", "key escape");
		Assert.False(shown("messagebox"));
		run("wait 1", "key escape");
		Assert.True(shown("messagebox"));
	}

	[Fact]
	public void utilityConvertsScreenAndWorld()
	{
		Engine.reset();
		// After reset the screen maps 960 by 640 pixels onto 15 by 10 units, so one unit is 64
		// pixels and pixel 480 is the centre at 0.
		Assert.Equal(new[] { -7.5f, 0f, 7.5f }, new[] { Utility.ConvertWidthToCoordinates(0), Utility.ConvertWidthToCoordinates(480), Utility.ConvertWidthToCoordinates(960) });
		Assert.Equal(new[] { 0f, 480f, 960f }, new[] { Utility.ConvertWidthToPixels(-7.5f), Utility.ConvertWidthToPixels(0), Utility.ConvertWidthToPixels(7.5f) });
		Assert.Equal(new[] { -5f, 0f, 5f }, new[] { Utility.ConvertHeightToCoordinates(0), Utility.ConvertHeightToCoordinates(320), Utility.ConvertHeightToCoordinates(640) });
		// Height is flipped: pixel 0 is the top at +5 and pixel 640 is the bottom at -5.
		Assert.Equal(new[] { 0f, 320f, 640f }, new[] { Utility.ConvertHeightToPixels(5), Utility.ConvertHeightToPixels(0), Utility.ConvertHeightToPixels(-5) });
	}

	/// <summary>
	/// Widths up to 1024 give at most 30, and one more pixel jumps the size to 34.
	/// </summary>
	[Theory]
	[InlineData(480, 20)]
	[InlineData(800, 22)]
	[InlineData(854, 26)]
	[InlineData(1024, 30)]
	[InlineData(1025, 34)]
	public void fontSizeGrowsWithTheScreenWidth(int width, int size)
	{
		Engine.reset();
		Screen.width = width;
		Assert.Equal(size, Utility.getStandardFontSize());
	}
}
