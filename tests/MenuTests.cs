using Xunit;

public class MenuTests
{
	[Fact]
	public void StartsOnTheHomeScreenWithMusic()
	{
		string output = Game.Play("show");
		Assert.Contains("ads: interstitial requested", output);
		Assert.Contains("play bg_music (loop)", output);
		string home = Game.Shows(output)[0];
		foreach (string drawn in new[] { "texture bg", "button btn_practice", "button btn_play", "button music_on", "button sound_on", "button exit_guistyle", "button help" })
			Assert.Contains(drawn, home);
	}
}
