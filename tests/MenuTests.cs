/*
 * Checks the menus by feeding taps, typed text and waits to a fresh game process, then reading the
 * show segments and other prints. The games in between start from Game.Practice or a two-player
 * setup and end through back_to_menu. This lets each test see whether a music or sound setting, or
 * a saved name, lasts through a game.
 */
using System.Collections.Generic;
using Xunit;

public class MenuTests
{
	// From a game back to the menu through the pause menu.
	static readonly string[] back_to_menu = { "tap 1177 177", "tap 637 555", "wait 0.02" };

	[Fact]
	public void StartsOnTheHomeScreenWithMusic()
	{
		// Launch skips Play's leading wait 2, so the first show falls during the splash and the
		// second falls after it.
		string output = Game.Launch(new[] { "show", "wait 2", "show" });
		Assert.Contains("ads: interstitial requested", output);
		Assert.Contains("play bg_music (loop)", output);
		string[] shows = Game.Shows(output);
		Assert.Contains("texture splash", shows[0]);
		Assert.DoesNotContain("button", shows[0]);
		string home = shows[1];
		foreach (string drawn in new[] { "texture bg", "button btn_practice", "button btn_play", "button music_on", "button sound_on", "button exit_guistyle", "button help" })
			Assert.Contains(drawn, home);
	}

	[Fact]
	public void MusicTogglesAndStaysToggled()
	{
		// Tap 1042 675 is the music button.
		List<string> c = new List<string> { "tap 1042 675", "wait 0.02", "show" };
		c.AddRange(Game.Practice());
		c.AddRange(back_to_menu);
		c.AddRange(new[] { "show", "tap 1042 675", "wait 0.02", "show" });
		// The shows[0] segment runs from the first show through the whole practice game and back
		// to the menu. "play bg" also matches "play bg_music" as a prefix.
		string output = Game.Play(c);
		string[] shows = Game.Shows(output);
		Assert.Contains("stop bg_music", output);
		Assert.Contains("button music_off", shows[0]);
		// Neither the game's music nor the menu's starts while it is off.
		Assert.DoesNotContain("play bg", shows[0]);
		Assert.Contains("button music_off", shows[1]);
		// The second tap turns the music back on inside shows[1]'s segment, restarting bg_music.
		Assert.Contains("play bg_music (loop)", shows[1]);
		Assert.Contains("button music_on", shows[2]);
	}

	[Fact]
	public void SoundTogglesTheClicksAndStaysToggled()
	{
		List<string> c = new List<string> { "tap 1175 675", "wait 0.02", "show" };
		c.AddRange(Game.Practice());
		c.AddRange(back_to_menu);
		c.AddRange(new[] { "show", "tap 1175 675", "tap 897 543", "show" });
		string[] shows = Game.Shows(Game.Play(c));
		Assert.Contains("button sound_off", shows[0]);
		// The shows[0] segment covers the whole practice game, and no one-shot sound plays
		// anywhere in it.
		Assert.DoesNotContain("play once", shows[0]);
		Assert.Contains("button sound_off", shows[1]);
		// Sound goes back on after shows[1]'s own show, so the tap 897 543 that follows plays
		// click_sound.
		Assert.Contains("play once click_sound", shows[1]);
	}

	[Fact]
	public void PracticeShowsItsInfoThenLoadsPlay()
	{
		string output = Game.Play("tap 400 543", "wait 0.02", "show", "tap 1098 755", "show", "wait 0.02", "tap 668 335", "wait 0.02", "show");
		string[] shows = Game.Shows(output);
		Assert.Contains("ads: interstitial shown", output);
		Assert.Contains("texture pbg", shows[0]);
		// The show straight after tap 1098 755, with no wait, already finds the Play level drawing
		// lod.
		Assert.Contains("texture lod", shows[1]);
		Assert.StartsWith("Play", shows[1]);
		// The practice HUD: the total, no names.
		Assert.Contains("texture spatti", shows[2]);
		Assert.DoesNotContain("texture patti", shows[2]);
	}

	[Fact]
	public void TwoPlayersAreSetUpAndSaved()
	{
		List<string> c = new List<string>
		{
			"tap 897 543", "type Al", "show", "tap 1098 755", "wait 0.02", "show",
			"type Alexandrianaa", "tap 1098 755", "wait 0.02", "show",
			"tap 365 300", "type Bob", "tap 1098 755", "tap 115 500", "wait 0.02", "show",
			"tap 1098 755", "wait 0.02", "tap 668 335", "wait 0.02", "show",
		};
		c.AddRange(back_to_menu);
		c.AddRange(new[] { "tap 897 543", "wait 0.02", "show" });
		string[] shows = Game.Shows(Game.Play(c));
		Assert.Contains("field Al", shows[0]);
		// A two-letter name gets no next button, so the tap 1098 755 after it leaves obg drawn in
		// shows[1].
		Assert.DoesNotContain("button next", shows[0]);
		Assert.Contains("texture obg", shows[1]);
		Assert.Contains("texture select_country_bg", shows[2]);
		Assert.Contains("texture obgvs", shows[3]);
		// Flags[4] sits at 180 and flags[1] at 680 on the versus screen; in the game HUD they move
		// to 370 and 940.
		Assert.Contains("texture flags[4] 180", shows[3]);
		Assert.Contains("texture flags[1] 680", shows[3]);
		// The 13-letter name is cut to its first 9, Alexandri, and the trailing \n proves that
		// nothing follows.
		Assert.Contains("label Alexandri\n", shows[3]);
		Assert.Contains("label Bob\n", shows[3]);
		Assert.StartsWith("Play", shows[4]);
		Assert.Contains("texture patti", shows[4]);
		Assert.Contains("label Alexandri's Turn...", shows[4]);
		Assert.Contains("texture flags[4] 370", shows[4]);
		Assert.Contains("texture flags[1] 940", shows[4]);
		// Back on the menu the saved name is read again.
		Assert.Contains("field Alexandri\n", shows[5]);
	}

	[Fact]
	public void HelpOpensAndCloses()
	{
		// Tap 909 675 opens help and 1227 52 closes it.
		string[] shows = Game.Shows(Game.Play("tap 909 675", "wait 0.02", "show", "tap 1227 52", "wait 0.02", "show"));
		Assert.Contains("texture help_bg", shows[0]);
		Assert.Contains("button close", shows[0]);
		Assert.DoesNotContain("button btn_play", shows[0]);
		Assert.Contains("button btn_play", shows[1]);
	}

	[Fact]
	public void ExitAsksThenNoReturnsHomeAndYesQuits()
	{
		string output = Game.Play("tap 1227 157", "wait 0.02", "show", "tap 772 485", "wait 0.02", "show", "tap 1227 157", "tap 508 485", "show");
		string[] shows = Game.Shows(output);
		// Tap 1227 157 opens the exit popup, where 772 485 means no and 508 485 means yes.
		Assert.Contains("texture popup_bg", shows[0]);
		Assert.DoesNotContain("button btn_play", shows[0]);
		Assert.DoesNotContain("popup_bg", shows[1]);
		Assert.Contains("button btn_play", shows[1]);
		// Yes quits before the last show runs, so the output ends with quit and holds only two
		// segments.
		Assert.EndsWith("quit\n", output);
		Assert.Equal(2, shows.Length);
	}
}
