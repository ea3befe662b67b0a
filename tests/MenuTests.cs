using UnityEngine;
using Xunit;

public class MenuTests : SceneTest
{
	[Fact]
	public void sharedMessageBoxRunsOnlyTheCallbacksSetAfterRemoveEvents()
	{
		start(0);
		run("key escape", "click no", "wait 1", "click exit", "click no");
		Assert.False(shown("messagebox"));
		// BackButton's own No would lock out Escape for 0.7 s; only ExitScript's ran.
		run("key escape");
		Assert.True(shown("messagebox"));
		Assert.Equal("Exit", text("title"));
	}
}
