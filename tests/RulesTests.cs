using System.Collections.Generic;
using Xunit;

// The rules that scoring and fouls rest on: ball's first contact, pocket's foul pots and
// Controller.Update's pot handling, charged by regen.
public class RulesTests
{
	[Theory]
	// The nominated colour scores and is respotted.
	[InlineData("pink(Clone)", "pink(Clone)", 7, false)]
	// Another colour than the nominated one costs the nominated one's value.
	[InlineData("pink(Clone)", "blue(Clone)", -5, true)]
	// A red first after a red costs 4.
	[InlineData("red2", null, -3, true)]
	// A red potted while a colour is nominated costs the colour's value.
	[InlineData("black(Clone)", "red2", -6, true)]
	public void ShotAfterARed(string first, string pot, int score, bool foul)
	{
		List<string> c = Game.TwoPlayers();
		c.AddRange(Game.Shot("red3", "red3"));
		c.AddRange(pot == null ? Game.Shot(first) : Game.Shot(first, pot));
		c.AddRange(new[] { "show", "where pink(Clone)" });
		string output = Game.Play(c);
		string show = Game.Shows(output)[0];
		Assert.Contains(Game.Score(score, 0), show);
		Assert.Equal(foul, show.Contains("texture fool"));
		Assert.Contains(foul ? "texture gpatti" : "texture patti", show);
		Assert.Contains(foul ? "texture nred 780" : "texture nred 530", show);
		Assert.Equal(new[] { 5f, -1.54f, 6.15f }, Game.At(output, "pink(Clone)"));
	}

	[Fact]
	public void ColoursGoInOrderOnceTheRedsAreGone()
	{
		List<string> c = Game.TwoPlayers();
		c.AddRange(Game.AllReds());
		c.AddRange(Game.Shot("yellow(Clone)", "yellow(Clone)"));
		c.Add("show");
		c.AddRange(Game.Shot("green(Clone)", "green(Clone)"));
		c.AddRange(new[] { "show", "where green(Clone)" });
		string output = Game.Play(c);
		string[] shows = Game.Shows(output);
		Assert.Contains(Game.Score(3, 0), shows[0]);
		Assert.Contains("texture nyellow 495", shows[0]);
		// Green before yellow: a foul of 4, green back on its spot, yellow still on for Bob.
		Assert.Contains(Game.Score(-1, 0), shows[1]);
		Assert.Contains("texture fool", shows[1]);
		Assert.Contains("texture nyellow 740", shows[1]);
		Assert.Equal(new[] { -20.3f, -1.54f, 10.15f }, Game.At(output, "green(Clone)"));
	}
}
