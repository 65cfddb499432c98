/*
 * Starts the app cold and checks the scene order: intro with music, then the loading bar, then
 * MainScreen. A 181-second sleep sends it back through LoginScene to MainScreen, yet the intro
 * movie plays only once.
 */
using Xunit;
using static Screens;

/// <summary>The intro movie once a run, then the loading bar, then MainScreen.</summary>
public class LoginSceneTests
{
	[Fact]
	public void IntroThenLoadingBarThenMainScreen()
	{
		string o = new App().Run("frames 20\nshow\nframes 40\nshow\nframes 200\nshow\nsleep 181\nframes 1\nshow\nframes 300\nshow\n");
		var shows = Shows(o);
		Assert.StartsWith("LoginScene", shows[0]);
		Assert.Contains("\"login/bgm\"", shows[0]);
		Assert.DoesNotContain("loading...", shows[0]);
		Assert.Contains("\"loading...\"", shows[1]);
		Assert.StartsWith("MainScreen", shows[2]);
		Assert.StartsWith("LoginScene", shows[3]);
		Assert.StartsWith("MainScreen", shows[4]);
		Assert.Equal(1, Count(o, "PlayMovie huntervideo.mp4"));
	}
}
