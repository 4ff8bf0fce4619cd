/*
 * Drives whole games through Game's helpers: each test starts a fresh game process from a command
 * list and then checks what it printed. Coordinates come from where prints through Game.At, Turned
 * and Moving, with an index choosing which print to read. UI state comes from the segments that
 * Game.Shows cuts out. Each segment runs from one show up to the next, so it also holds any sounds
 * and prints caused by the commands in between. Positions are compared with near's 0.02 tolerance,
 * or with flat, the distance across the table.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class GameTests
{
	static void near(float expected, float actual) { Assert.InRange(actual, expected - 0.02f, expected + 0.02f); }

	/// <summary>
	/// Index 1 is height and is left out, so (0, 5, 0) and (3, 9, 4) come out 5 apart.
	/// </summary>
	static float flat(float[] a, float[] b) { return (float)Math.Sqrt((a[0] - b[0]) * (a[0] - b[0]) + (a[2] - b[2]) * (a[2] - b[2])); }

	[Fact]
	public void GameStartsWithTheCueBallToPlace()
	{
		string output = Game.Play("tap 400 543", "tap 1098 755", "wait 0.02", "show");
		string play = Game.Shows(output)[0];
		Assert.Contains("label Place The CueBall...", play);
		Assert.Contains("button done", play);
		Assert.Contains("play bg (loop)", output);
		// Split yields one more piece than there are occurrences, so this demands exactly two
		// interstitial requests in the run.
		Assert.Equal(2, output.Split("ads: interstitial requested").Length - 1);
	}

	[Fact]
	public void CueBallIsPlacedInTheDThenCameraAndCueGoBehindIt()
	{
		// Drops TwoPlayers' final tap 668 335 and its wait, so the cue ball is still being placed
		// while the drags run; the same tap confirms it further down.
		List<string> c = Game.TwoPlayers().SkipLast(2).ToList();
		c.AddRange(new[]
		{
			"drag 640 400 10 10 5", "where manna(Clone)",
			"drag 640 400 20 0 100", "where manna(Clone)",
			"drag 640 400 -20 30 400", "where manna(Clone)",
			"tap 668 335", "wait 0.02", "where Main Camera", "where danda", "show",
		});
		string output = Game.Play(c);
		float[] moved = Game.At(output, "manna(Clone)");
		// The first drag moves the ball from its start at (-22.3, 6.15) by 0.1 in x and -0.1 in z.
		near(-22.2f, moved[0]);
		near(6.05f, moved[2]);
		// The second drag stops x at -20.3, the brown spot's x, however far it pulls.
		near(-20.3f, Game.At(output, "manna(Clone)", 1)[0]);
		float[] placed = Game.At(output, "manna(Clone)", 2);
		// The third drag ends on the arc: at or behind the brown's x, and about 4 across the table
		// from the brown spot at (-20.3, 6.15).
		Assert.True(placed[0] <= -20.3f);
		Assert.InRange(flat(placed, new[] { -20.3f, 0, 6.15f }), 3.9f, 4.01f);
		float[] cam = Game.At(output, "Main Camera"), cue = Game.At(output, "danda");
		// Camera and cue both sit 12 behind the ball along -x, level with it in z.
		near(placed[0] - 12, cam[0]);
		near(placed[2], cam[2]);
		near(placed[0] - 12, cue[0]);
		near(placed[2], cue[2]);
		Assert.Equal(new[] { 20f, 90f, 0f }, Game.Turned(output, "Main Camera"));
		// The cue's yaw of 270 is the camera's 90 plus 180.
		Assert.Equal(new[] { 357f, 270f, 0f }, Game.Turned(output, "danda"));
		Assert.Contains("label Alice's Turn...", Game.Shows(output)[0]);
	}

	[Fact]
	public void AimingTurnsCameraAndCueTogether()
	{
		List<string> c = Game.Practice();
		c.AddRange(new[]
		{
			"show", "drag 640 400 10 0 10", "wait 0.02", "where Main Camera", "where danda", "where manna(Clone)", "show",
			"drag 640 400 0 -10 40", "where Main Camera",
			"tap 70 600", "drag 640 400 10 0 10", "wait 0.02", "where Main Camera", "where danda",
		});
		string output = Game.Play(c);
		string[] shows = Game.Shows(output);
		// Before any aim, the line runs from the cue ball's centre along +x to -20.65, which is
		// 0.35 short of the brown at -20.3.
		Assert.Equal(new[] { -22.3f, -1.54f, 6.15f, -20.65f, -1.54f, 6.15f }, Game.Line(shows[0]));
		float yaw = Game.Turned(output, "Main Camera")[1];
		// The view starts at yaw 90, so a 10-pixel drag turns it by about 3 to 5 degrees.
		Assert.InRange(yaw, 93, 95);
		near(yaw + 180, Game.Turned(output, "danda")[1]);
		float[] ball = Game.At(output, "manna(Clone)");
		near(12, flat(Game.At(output, "Main Camera"), ball));
		near(12, flat(Game.At(output, "danda"), ball));
		// The line runs along the aim to the brown's edge.
		float[] line = Game.Line(shows[1]);
		Assert.InRange(flat(line.Skip(3).ToArray(), new[] { -20.3f, 0, 6.15f }), 0.34f, 0.36f);
		// Atan2 of the x change over the z change gives yaw in the camera's own sense: a line
		// straight along +x comes out as 90.
		Assert.InRange((float)Math.Atan2(line[3] - line[0], line[5] - line[2]) * 180 / (float)Math.PI, yaw - 0.5f, yaw + 0.5f);
		// The follow view rises no higher than 10.
		Assert.InRange(Game.At(output, "Main Camera", 1)[1], 9.8f, 10.2f);
		// The top view turns by the drag's own delta.
		near(yaw + 11, Game.Turned(output, "Main Camera", 2)[1]);
		// The cue's second printed yaw keeps the half turn: yaw + 11 + 180.
		near(yaw + 191, Game.Turned(output, "danda", 1)[1]);
	}

	[Fact]
	public void CameraButtonSwitchesViews()
	{
		List<string> c = Game.Practice();
		c.AddRange(new[] { "show", "tap 70 600", "wait 0.02", "show", "tap 70 600", "wait 0.02", "show" });
		string[] shows = Game.Shows(Game.Play(c));
		// Each tap at 70 600 flips the button between camu_3d and camu_t, so two taps bring
		// camu_3d back.
		Assert.Contains("button camu_3d", shows[0]);
		Assert.Contains("button camu_t", shows[1]);
		Assert.Contains("button camu_3d", shows[2]);
	}

	[Fact]
	public void SpinSetsTheBounceForOneShot()
	{
		List<string> c = Game.Practice();
		c.AddRange(new[] { "tap 70 250", "wait 0.02", "show", "drag 640 400 0 -10 10", "show", "tap 1138 715", "wait 0.02", "show" });
		c.AddRange(Game.Shot("red1"));
		c.Add("show");
		string[] shows = Game.Shows(Game.Play(c));
		// Tap 70 250 brings up the dot at 610 370, and the upward drag moves it to 640 240. Tap
		// 1138 715 then sets the metal bounciness to 0.93 and hides the pont button.
		Assert.Contains("texture dot 610 370 60 60", shows[0]);
		Assert.Contains("texture dot 640 240 60 60", shows[1]);
		Assert.Contains("metal bounciness 0.93", shows[2]);
		Assert.DoesNotContain("button pont", shows[2]);
		// After one shot the bounciness is back at 0.5.
		Assert.Contains("metal bounciness 0.5", shows[3]);
	}

	[Fact]
	public void ChalkWearsPerShotAndTheButtonRestoresIt()
	{
		List<string> c = Game.Practice();
		c.Add("show");
		c.AddRange(Game.Shot("red1"));
		c.Add("show");
		c.AddRange(Game.Shot("red1"));
		c.AddRange(Game.Shot("red1"));
		c.AddRange(new[] { "show", "tap 70 440", "wait 0.02", "show" });
		string[] shows = Game.Shows(Game.Play(c));
		Assert.Contains("button l1", shows[0]);
		Assert.Contains("button l2", shows[1]);
		// The chalk button goes from l1 to l2 after one shot and to l4 after three.
		Assert.Contains("button l4", shows[2]);
		// The chalk sound comes from tap 70 440, after this show, and lands here because a segment
		// runs on to the next show.
		Assert.Contains("play once chalk", shows[2]);
		Assert.Contains("button l1", shows[3]);
	}

	[Fact]
	public void HoldingHitChargesAndReleasePlaysTheShot()
	{
		List<string> c = Game.Practice();
		c.AddRange(new[] { "hold 1162 682 0.4", "show", "wait 0.5", "where danda", "where Main Camera", "show" });
		string output = Game.Play(c);
		string[] shows = Game.Shows(output);
		// A height of -164 is -82 × power 2, reached after a 0.4 s hold, so power climbs 5 a
		// second.
		Assert.Contains("texture pb 1230 605 20 -164", shows[0]);
		// 12 × power along the aim's level part.
		float[] push = Game.Moving(output, "danda");
		// Power 2 gives 24, and the view's 20-degree pitch leaves 24 × cos 20° ≈ 22.55 along x. Z
		// stays 0 because the aim lies along +x.
		near(24 * (float)Math.Cos(20 * Math.PI / 180), push[0]);
		near(0, push[2]);
		Assert.True(Game.At(output, "Main Camera")[1] > 6);
		// Once the shot is under way, the line entry prints with no coordinates.
		Assert.Contains("line\n", shows[1]);
		// Past full power the bar empties again: 1.4 s is 5 and back to about 3.
		List<string> longer = Game.Practice();
		longer.AddRange(new[] { "hold 1162 682 1.4", "show" });
		string bar = Regex.Match(Game.Play(longer), @"texture pb 1230 605 20 (\S+)").Groups[1].Value;
		// Held for 1.4 s, power reaches 5 at 1 s, then falls for 0.4 s to 3, a bar of -246. The
		// range accepts power from 2.9 to 3.2.
		Assert.InRange(float.Parse(bar, CultureInfo.InvariantCulture), -82 * 3.2f, -82 * 2.9f);
	}

	[Fact]
	public void RedThenColourScoresAndKeepsTheTurnAndNoPotPassesIt()
	{
		List<string> c = Game.TwoPlayers();
		c.AddRange(Game.Shot("red3", "red3"));
		c.Add("show");
		c.AddRange(Game.Shot("yellow(Clone)", "yellow(Clone)"));
		c.AddRange(new[] { "show", "where yellow(Clone)" });
		c.AddRange(Game.Shot("red4"));
		c.Add("show");
		string output = Game.Play(c);
		string[] shows = Game.Shows(output);
		// Hitting and potting red3 scores 1 and keeps Alice on; the yellow after it adds 2, making
		// 3.
		Assert.Contains(Game.Score(1, 0), shows[0]);
		Assert.Contains("texture nany 495", shows[0]);
		Assert.Contains(Game.Score(3, 0), shows[1]);
		Assert.Contains("texture nred 530", shows[1]);
		Assert.Contains("texture patti", shows[1]);
		// The potted yellow is put back on its spot.
		Assert.Equal(new[] { -20.3f, -1.54f, 2.15f }, Game.At(output, "yellow(Clone)"));
		Assert.Contains(Game.Score(3, 0), shows[2]);
		Assert.Contains("texture gpatti", shows[2]);
		Assert.Contains("texture nred 780", shows[2]);
		// Touching red4 and potting nothing leaves the score at 3, swaps patti for gpatti and
		// passes the turn to Bob.
		Assert.Contains("label Bob's Turn...", shows[2]);
		Assert.Contains("texture flags[4] 370", shows[2]);
		Assert.Contains("texture flags[1] 940", shows[2]);
		// Practice shows one total.
		List<string> practice = Game.Practice();
		practice.AddRange(Game.Shot("red3", "red3"));
		practice.Add("show");
		Assert.Contains("texture spatti 430 100 356 90\nlabel 1\n", Game.Play(practice));
	}

	[Theory]
	[InlineData("black(Clone)", null, 7)]
	[InlineData(null, null, 4)]
	[InlineData("red2", "pink(Clone)", 6)]
	[InlineData("black(Clone)", "red3", 7, "yellow(Clone)")]
	public void FoulCostsTheFoulerAndPassesTheTurn(string first, string pot, int cost, string next = null)
	{
		List<string> c = Game.TwoPlayers();
		c.AddRange(pot == null ? Game.Shot(first) : Game.Shot(first, pot));
		// Tap 808 485 answers yes to the play-again question.
		c.AddRange(new[] { "show", "tap 808 485", "wait 0.02", "show" });
		if (next != null) c.AddRange(Game.Shot(next).Append("show"));
		string[] shows = Game.Shows(Game.Play(c));
		// The penalty comes off Alice's own score while Bob's stays 0: 4 when nothing is touched,
		// 6 for the pink potted off a red, 7 for the black first.
		Assert.Contains(Game.Score(-cost, 0), shows[0]);
		Assert.Contains("texture gpatti", shows[0]);
		Assert.Contains("texture fool", shows[0]);
		Assert.Contains("label Do you Want Alice to Play Again?", shows[0]);
		// Yes gives the turn back to Alice.
		Assert.Contains("texture patti", shows[1]);
		Assert.DoesNotContain("Play Again?", shows[1]);
		// The red that the foul potted scores nothing, then or with Alice's next shot, which passes the turn.
		if (next != null) Assert.Contains(Game.Score(-cost, 0) + "texture nred 780", shows[2]);
	}

	[Fact]
	public void PottedCueBallComesBackAfterTwoSecondsToBePlaced()
	{
		List<string> c = Game.TwoPlayers();
		c.AddRange(new[]
		{
			"hold 1162 682 0.4", "wait 0.5", "hit danda manna(Clone)", "wait 0.1", "pot manna(Clone)",
			"wait 1", "where manna(Clone)", "wait 1.1", "where manna(Clone)", "show", "tap 668 335", "wait 0.02", "show",
		});
		string output = Game.Play(c);
		string[] shows = Game.Shows(output);
		// At 1 s the cue ball is gone and where fails; at 2.1 s it is back at its start.
		Assert.Contains("cannot: where manna(Clone)", output);
		Assert.Equal(new[] { -22.3f, -1.54f, 6.15f }, Game.At(output, "manna(Clone)"));
		Assert.Contains("label Place The CueBall...", shows[0]);
		// The penalty of 4 and the question appear only once tap 668 335 has placed the ball.
		Assert.Contains(Game.Score(-4, 0), shows[1]);
		Assert.Contains("label Do you Want Alice to Play Again?", shows[1]);
	}

	[Fact]
	public void PauseStopsTimeThenResumesRestartsOrLeaves()
	{
		List<string> c = Game.Practice();
		c.AddRange(new[] { "tap 1177 177", "wait 1", "show", "tap 637 355", "wait 0.02", "show", "tap 1177 177", "tap 637 455", "wait 0.02", "show" });
		c.AddRange(new[] { "tap 668 335", "wait 0.02", "tap 1177 177", "tap 637 555", "wait 0.02", "show" });
		string[] shows = Game.Shows(Game.Play(c));
		// A segment opens with the level name and time scale; after tap 1177 177 the scale is
		// still 0 a full second later.
		Assert.StartsWith("Play, time scale 0", shows[0]);
		Assert.Contains("texture game_pause", shows[0]);
		Assert.Contains("button resume", shows[0]);
		// 637 355 resumes play, 637 455 restarts with the cue ball to place, and 637 555 goes to
		// main_menu.
		Assert.StartsWith("Play, time scale 1", shows[1]);
		Assert.Contains("button hit_btn", shows[1]);
		Assert.Contains("label Place The CueBall...", shows[2]);
		Assert.StartsWith("main_menu", shows[3]);
	}

	[Fact]
	public void BlackLastShowsTheWinner()
	{
		List<string> c = Game.TwoPlayers();
		// Alice clears the table alone: every red, then yellow as her colour, then each colour in
		// order.
		c.AddRange(Game.AllReds());
		c.AddRange(Game.Shot("yellow(Clone)", "yellow(Clone)"));
		foreach (string colour in new[] { "yellow", "green", "brown", "blue", "pink", "black" })
			c.AddRange(Game.Shot(colour + "(Clone)", colour + "(Clone)"));
		c.AddRange(new[] { "show", "tap 640 500", "wait 0.02", "show" });
		string[] shows = Game.Shows(Game.Play(c));
		Assert.Contains("label Alice : 30   Bob : 0", shows[0]);
		Assert.Contains("label Alice Wins", shows[0]);
		Assert.StartsWith("main_menu", shows[1]);
	}

	[Fact]
	public void EqualScoresAreADrawAndRestartPlaysAgain()
	{
		List<string> c = Game.TwoPlayers();
		c.AddRange(Game.AllReds());
		c.AddRange(Game.Shot("yellow(Clone)", "yellow(Clone)"));
		// Each colour is potted, then missed by the next player's turn: Alice 2 + 4 + 6, Bob 3 + 5 + 7.
		string[] colours = { "yellow(Clone)", "green(Clone)", "brown(Clone)", "blue(Clone)", "pink(Clone)", "black(Clone)" };
		// Five rounds keep colours[i + 1] inside the six names. The loop ends on Bob's turn, so
		// the final black is his.
		for (int i = 0; i < 5; i++)
		{
			c.AddRange(Game.Shot(colours[i], colours[i]));
			c.AddRange(Game.Shot(colours[i + 1]));
		}
		c.AddRange(Game.Shot("black(Clone)", "black(Clone)"));
		// Tap 640 600 restarts the match, while BlackLastShowsTheWinner's tap 640 500 leaves for
		// the menu.
		c.AddRange(new[] { "show", "tap 640 600", "wait 0.02", "show" });
		string[] shows = Game.Shows(Game.Play(c));
		Assert.Contains("label Alice : 15   Bob : 15", shows[0]);
		Assert.Contains("label Match Draw...", shows[0]);
		Assert.Contains("label Place The CueBall...", shows[1]);
	}
}
