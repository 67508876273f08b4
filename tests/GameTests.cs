/*
 * Plays whole fights through Game.BuildScene and Game.Command and checks the resulting fighter
 * state, interface mode, HUD drawing, sounds and camera motion. The constructor rebuilds the scene
 * before every test and takes the first fighter as the player and the second as the enemy. Helpers
 * such as WalkUp and KnockOut chain commands, concatenating their returned output so tests can
 * search it for lines like "play win". Static singletons and the static Input state are shared
 * across tests, so the assembly runs them one at a time.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the scene that example/ builds, with the commands a user types to it.
public class GameTests
{
	FightingInterface fight;
	Fighter player, enemy;

	public GameTests()
	{
		Game.BuildScene();
		fight = FightingInterface.Instance;
		player = fight.Fighters[0];
		enemy = fight.Fighters[1];
	}

	/// <summary>
	/// Straight-line distance between the two fighters, compared against the player's Reach.
	/// </summary>
	float Distance => (enemy.transform.position - player.transform.position).magnitude;

	void WalkUp()
	{
		// The 300-command cap ends the loop even if the player never gets within Reach.
		for (int i = 0; i < 300 && Distance > player.Reach; i++) Game.Command("1 Q");
	}

	string KnockOut()
	{
		WalkUp();
		string log = "";
		// Attacks until the enemy is no longer Active, again capped at 300 commands.
		for (int i = 0; i < 300 && enemy.Active; i++) log += Game.Command("1 LeftShift");
		return log;
	}

	[Fact]
	public void WalkingUpAndAttackingWinsTheRoundsAndTheMatch()
	{
		Assert.Contains("play win", KnockOut());
		Assert.Equal(1, fight.Wins);
		Game.Command("200");
		Assert.True(enemy.Active);
		Assert.Equal(enemy.MaxHealth, enemy.Health);
		// After the round break, the player starts again at z = -2.
		Assert.Equal(-2, player.transform.position.z);
		Assert.Contains("play win", KnockOut());
		Assert.Equal(InterfaceMode.Win, UserInterface.Instance.Mode);
		Assert.True(fight.EndMessageWin.enabled);
	}

	[Fact]
	public void TheAiWalksUpAndWinsTheMatchAgainstAnIdlePlayer()
	{
		string log = "";
		// Each command runs 300 frames; the loop stops once the mode leaves Game.
		for (int i = 0; i < 20 && UserInterface.Instance.Mode == InterfaceMode.Game; i++) log += Game.Command("300");
		Assert.True(enemy.transform.position.z < 0);
		Assert.Equal(2, fight.Looses);
		Assert.Contains("play loose", log);
		Assert.Equal(InterfaceMode.Loose, UserInterface.Instance.Mode);
		Assert.True(fight.EndMessageLoose.enabled);
	}

	[Fact]
	public void TheRoundTimerRunningOutCountsTheRound()
	{
		// A one-second round expires within 70 frames and counts as a draw, not a win or loss.
		fight.RoundTime = 1;
		Game.Command("70");
		Assert.Equal(1, fight.Draws);
		Assert.True(fight.roundEnd);
	}

	[Fact]
	public void AttacksLandOnlyWithinReachAndABlockedHitCostsNoHealth()
	{
		// Out of reach, an attack leaves the enemy's health untouched.
		Game.Command("1 LeftShift");
		Assert.Equal(enemy.MaxHealth, enemy.Health);
		WalkUp();
		Game.Command("1 LeftShift");
		Assert.Equal(enemy.MaxHealth - player.AttackDamage, enemy.Health);
		Game.Command("1 W");
		Assert.Contains("play block", Game.Command("1 UpArrow"));
		Assert.Equal(player.MaxHealth, player.Health);
	}

	[Fact]
	public void FightersStayWithinBoundsAndTurnWhenWalkingThroughEachOther()
	{
		// Holding left pins the player within 0.05 of MinZ; holding right then walks through the
		// enemy to MaxZ, after which both fighters are Rotated and face the other way.
		Game.Command("150 LeftArrow");
		Assert.InRange(player.transform.position.z, fight.MinZ, fight.MinZ + 0.05f);
		Game.Command("400 RightArrow");
		Assert.InRange(player.transform.position.z, fight.MaxZ - 0.05f, fight.MaxZ);
		Assert.True(player.Rotated && enemy.Rotated);
		Assert.True(player.transform.forward.z < 0 && enemy.transform.forward.z > 0);
		// Once Rotated, left is forward, so the player moves back down from MaxZ.
		Game.Command("30 LeftArrow");
		Assert.True(player.transform.position.z < fight.MaxZ - 0.5f);
	}

	[Theory]
	[InlineData(725, 110, "play attack[12]", 0)]
	[InlineData(725, 215, "play kick", 0)]
	[InlineData(725, 320, "play magic\nplay damage\nvibrate\nvibrate", 0)]
	[InlineData(725, 425, "", 0)]
	[InlineData(75, 135, "play jump", 0)]
	[InlineData(180, 135, "play step", -1)]
	[InlineData(285, 135, "play step", 1)]
	public void EachTouchButtonDoesItsOwnActionAndNoOther(float x, float y, string log, int direction)
	{
		// With the enemy's AI off, only the touched button changes the player.
		enemy.GetComponent<FighterAI>().enabled = false;
		Debug.Lines.Clear();
		float z = player.transform.position.z;
		string output = Game.Command($"1 touch {x} {y}");
		// The optional first line lets one unrelated line precede the expected log; "attack[12]"
		// accepts either attack sound.
		Assert.Matches("^[^\n]*\n?" + log + "$", output);
		// Touch y is measured from the bottom, so y = 110 on a 480-pixel screen hits a rect
		// starting 370 from the top.
		Assert.Equal(direction, Math.Sign(player.transform.position.z - z));
		Game.Command("1 UpArrow");
		Assert.Equal(log == "play jump", player.transform.position.y > 0);
		// Only the button with an empty log leaves health at 100; every other row expects 90.
		Assert.Equal(log == "" ? 100 : 90, player.Health);
	}

	[Fact]
	public void HudShowsHealthInProportionTheTimerWinsAndButtons()
	{
		// One win makes a win icon appear under the left health bar.
		fight.Wins = 1;
		for (int i = 0; i < 5; i++) Game.Command("1 DownArrow");
		string screen = Game.Command("screen");
		Assert.Contains("(66, 10, 240, 30) health turned", screen);
		Assert.Contains("(614, 10, 120, 30) health turned", screen);
		Assert.Contains("(370, 10, 60, 60) \"90\"", screen);
		Assert.Contains("(66, 50, 15, 15) winIcon", screen);
		foreach (string button in new[] { "attack", "secondAttack", "magic", "block", "jump", "forward", "backward" })
			Assert.Contains(") " + button + " turned", screen);
	}

	[Fact]
	public void AHitVibratesAndShakesTheCameraToOneSideThenTheOtherThenStops()
	{
		Assert.Contains("vibrate", Game.Command("1 touch 725 320"));
		float[] roll = new float[60];
		for (int i = 0; i < roll.Length; i++)
		{
			Game.Command("1");
			float z = Camera.main.transform.eulerAngles.z;
			// Euler z lies in 0..360; for example, 358 becomes -2 so both shake directions compare
			// by sign.
			roll[i] = z > 180 ? z - 360 : z;
		}
		int left = Array.FindIndex(roll, r => r <= -2), right = Array.FindIndex(roll, r => r >= 2);
		// The camera must roll at least 2 degrees left before it first rolls 2 degrees right.
		Assert.InRange(left, 0, right - 1);
		Assert.InRange(roll[59], -0.5f, 0);
		// Equal values at frames 40 and 59 show the shake has stopped.
		Assert.Equal(roll[40], roll[59]);
	}

	[Fact]
	public void SoundsPlayByNameOrPrefixForcedOnesMuteTheMusicLoopsAreNotRestarted()
	{
		AudioSource music = MusicPlayer.Instance.GetComponent<AudioSource>();
		Assert.True(music.isPlaying && music.loop);
		// Twenty plays by the prefix "attack" must reach both attack1 and attack2.
		for (int i = 0; i < 20; i++) SoundPlayer.PlaySound("attack");
		Assert.Contains("play attack1", Debug.Lines);
		Assert.Contains("play attack2", Debug.Lines);
		SoundPlayer.PlaySound("attack", true);
		Game.Command("25");
		Assert.True(music.mute);
		Game.Command("10");
		Assert.False(music.mute);
		// A loop that is already playing is not restarted and reports false.
		Assert.True(SoundPlayer.instance.PlayLoopSound("step"));
		Assert.False(SoundPlayer.instance.PlayLoopSound("step"));
		Time.timeScale = 1;
		for (int i = 0; i < 8; i++) Game.Command("1 UpArrow");
		Assert.True(GameObject.Find("sceneNew").GetComponent<AudioSource>().enabled);
	}

	[Fact]
	public void SocialButtonsOfTheBundleOpenTheirLinkWhenTouched()
	{
		Assert.Contains("open https://www.facebook.com/fightinggame", Game.Command("1 touch 40 45"));
		Assert.Contains("open https://twitter.com/fightinggame", Game.Command("1 touch 760 45"));
	}

	[Fact]
	public void NoSocialButtonShowsForABundleWithNoLinksLine()
	{
		string bundle = Path.Combine(AppContext.BaseDirectory, "Resources", "bundle.txt"), id = File.ReadAllText(bundle);
		try
		{
			File.WriteAllText(bundle, "org.other.game");
			Game.BuildScene();
			Assert.DoesNotContain("Button turned", Game.Command("1 touch 40 45") + Game.Command("screen"));
		}
		finally
		{
			// Restores the bundle id so later tests see the original file.
			File.WriteAllText(bundle, id);
		}
	}

	[Fact]
	public void SteeringWheelTurnsWithAMovingTouchWithinLimitsAndRelaxes()
	{
		SteeringWheel.Angle = 0;
		Game.Command("10 touch 400 150 10 0");
		// A horizontal delta of 10 per frame turns the wheel 10 degrees per frame: 10 frames give
		// -100, and 100 frames would give -1000 but stop at the -710 limit.
		Assert.Equal(-100, SteeringWheel.Angle);
		Game.Command("100 touch 400 150 10 0");
		Assert.Equal(-710, SteeringWheel.Angle);
		Assert.Contains("(310, 235, 180, 180) wheel turned -710", Game.Command("screen"));
		Game.Command("600");
		Assert.InRange(SteeringWheel.Angle, -0.1f, 0);
	}

	[Fact]
	public void GaugeNeedleTurnsBetweenItsAnglesByValueOverItsBackground()
	{
		Rotate gauge = GameObject.Find("Gauge").GetComponent<Rotate>();
		gauge.currentValue = 0.25f;
		Game.Command("1");
		// A value of 0.25 draws the needle at -45 over the unturned background; a value past 1
		// hides the needle.
		Assert.Contains("gauge turned 0\n(20, 120, 100, 100) needle turned -45", Game.Command("screen"));
		gauge.currentValue = 1.5f;
		Game.Command("1");
		string screen = Game.Command("screen");
		Assert.Contains("gauge turned 0", screen);
		Assert.DoesNotContain("needle", screen);
	}

	[Fact]
	public void FollowCamerasSettleOnThePlayer()
	{
		Game.Command("300");
		Transform follow = GameObject.Find("Follow camera").transform, follow2D = GameObject.Find("2D camera").transform;
		Assert.Equal(0, follow.position.x, 2);
		Assert.Equal(5, follow.position.y, 2);
		Assert.Equal(-12, follow.position.z, 2);
		// 26.57 degrees is atan(5/10), the pitch of a camera 5 up and 10 behind the player at z =
		// -2.
		Assert.Equal(26.57, follow.eulerAngles.x, 1);
		Assert.Equal(0, follow.eulerAngles.y, 1);
		Assert.Equal(0, follow2D.position.x, 2);
		Assert.Equal(0, follow2D.position.y, 2);
		Assert.Equal(-10, follow2D.position.z);
	}
}
