/*
 * Pins down the single rules behind the features by driving Stats, the planes and cinematic blocs
 * directly, mostly on quiet levels where only the enemies a test places exist. Each test sets up
 * one case and checks the number or state the rule yields.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules that the game's features rest on.
/// </summary>
public class RuleTests
{
	/// <summary>
	/// An enemy at each z gets one Neutral swing. At 9.4 it is a perfect hit for 2 runes; at -0.6
	/// and -10.4 a plain hit for 1; at 9.6 and -10.6 it is outside the zone for none. So the edges
	/// fall near 9.5 ahead and -10.5 behind.
	/// </summary>
	[Theory]
	[InlineData(9.4f, 2)]
	[InlineData(-0.6f, 1)]
	[InlineData(-10.4f, 1)]
	[InlineData(9.6f, 0)]
	[InlineData(-10.6f, 0)]
	public void TheHitZoneLiesAroundTheHeroWithThePerfectZoneAhead(float z, int runes)
	{
		Play.NewLevel(quiet: true);
		Play.Enemy(PowerType.Neutral, z);
		Play.Step();
		Play.Tap("PlaneNeutral");
		Assert.Equal(runes, Stats.RuneCount);
	}

	[Fact]
	public void RunesDoubleFromTenPerfectsInARowUntilAHitThatIsNotPerfect()
	{
		Play.NewLevel(quiet: true);
		// Ten perfects at 2 runes each make 20, and the eleventh, now doubled, adds 4 for 24. A
		// plain hit adds a doubled 1 for 26 and ends the streak, so the next plain hit adds only
		// 1, for 27.
		for (int i = 0; i < 10; i++)
			Stats.EnnemyHit(true, true);
		Assert.Equal(20, Stats.RuneCount);
		Play.Step();
		Assert.True(Play.Get<Renderer>("RuneDoubler").enabled);
		Stats.EnnemyHit(true, true);
		Assert.Equal(24, Stats.RuneCount);
		Stats.EnnemyHit(false, true);
		Assert.Equal(26, Stats.RuneCount);
		Stats.EnnemyHit(false, true);
		Assert.Equal(27, Stats.RuneCount);
	}

	[Fact]
	public void SwingsPerRotationAreCappedUntilTheHitAnimationEnds()
	{
		Play.NewLevel(quiet: true);
		// Three quick taps count only two swings while the hit animation plays. Once the animation
		// is back on run, a tap swings again.
		Play.Tap("PlaneNeutral");
		Play.Tap("PlaneNeutral");
		Play.Tap("PlaneNeutral");
		Assert.Equal(2, Stats.HitCount);
		Assert.NotEqual("run", Play.Get<LookCamera>("SpriteHero").Sprite.CurAnim.name);
		Play.WaitFor(() => Play.Get<LookCamera>("SpriteHero").Sprite.CurAnim.name == "run", 1);
		Play.Tap("PlaneNeutral");
		Assert.Equal(3, Stats.HitCount);
	}

	[Fact]
	public void AHitTakesLifeAboveTheMaximumBackToItFirst()
	{
		Play.NewLevel(quiet: true);
		// A life effect of 200 at level 0, with Configure(10, 20), starts the run at 20 lives. One
		// hit first brings that back to the maximum of 10 and then takes one, leaving 9.
		Play.Get<Stats>("Game").LevelBonusLifeEffect[0] = 200;
		Stats.Configure(10, 20);
		Assert.Equal(20, Stats.LifePoints);
		Play.Key(KeyCode.T);
		Assert.Equal(9, Stats.LifePoints);
	}

	[Fact]
	public void AnUpgradeAtItsTopShowsMaxAndOneTooDearIsGreyedAndUntappable()
	{
		Play.NewLevel(quiet: true);
		// Life at level 5 of 5 shows Max ! and its collider is off. Spending all 200 runes on
		// distance greys out the range button and turns it off, and tapping the maxed life button
		// changes nothing.
		PlayerPrefs.SetInt("LevelBonusLife", 5);
		PlayerPrefs.SetInt("RuneCount", 200);
		Play.Reload();
		Play.Die();
		Assert.Equal("5/5", Play.Text("BonusLifeLevel"));
		Assert.Equal("Max !", Play.Text("BonusLifePrice"));
		Assert.False(Play.Get<Collider>("BonusLifeButton").enabled);
		Assert.True(Play.Get<Collider>("BonusDistButton").enabled);
		Assert.Equal(Color.white, Play.Get<Renderer>("BonusRangeButton").material.GetColor("_TintColor"));

		Play.Tap("BonusDistButton");
		Assert.Equal(0, Stats.RuneCount);
		Assert.Equal(Color.gray, Play.Get<Renderer>("BonusRangeButton").material.GetColor("_TintColor"));
		Assert.False(Play.Get<Collider>("BonusRangeButton").enabled);
		Play.Tap("BonusLifeButton");
		Assert.Equal(5, Stats.LevelBonusLife);
	}

	[Fact]
	public void AnInstantBlocFiresOnceAsThePlayheadCrossesItsStart()
	{
		Play.NewLevel(quiet: true);
		var target = new GameObject("Target");
		Renderer renderer = target.AddComponent<MeshRenderer>();
		renderer.enabled = false;
		// A Show bloc at start time 1 fires only for the step whose range begins at 1. The step
		// from 0.5 to 1 misses it, 1 to 1.1 shows the target, and 1.1 to 1.2 leaves it hidden.
		var bloc = new CinematicBloc { StartTime = 1, Action = CinematicBlocAction.Show, Target = target };
		bloc.Execute(0.5f, 1);
		Assert.False(renderer.enabled);
		bloc.Execute(1, 1.1f);
		Assert.True(renderer.enabled);
		renderer.enabled = false;
		bloc.Execute(1.1f, 1.2f);
		Assert.False(renderer.enabled);
	}

	[Theory]
	[InlineData(CinematicBlocEase.Linear, 2.5f)]
	[InlineData(CinematicBlocEase.EaseIn, 0.76f)]
	[InlineData(CinematicBlocEase.EaseOut, 3.83f)]
	[InlineData(CinematicBlocEase.EaseInOut, 1.46f)]
	public void AMoveEasesOverItsDuration(CinematicBlocEase ease, float quarter)
	{
		Play.NewLevel(quiet: true);
		var target = new GameObject("Target");
		// At time 1.5, a two-second move from 0 to 10 that starts at 1 is a quarter done. Linear
		// gives 2.5, and each ease bends that quarter to its own value.
		var bloc = new CinematicBloc { StartTime = 1, Duration = 2, Action = CinematicBlocAction.MoveX, Target = target, Pos1 = 0, Pos2 = 10, Interpolation = ease };
		bloc.Execute(1, 1.5f);
		Assert.Equal(quarter, target.transform.localPosition.x, 2);
	}

	[Fact]
	public void OnlyEnemiesSentBackToTheBossCostItHp()
	{
		Play.NewLevel(quiet: true);
		// The boss comes from the first bloc target of the boss wave and gets 2.2 s to settle.
		// Only the sent-back enemy at z 30 costs it HP, and only once. The sent-back enemy at the
		// hero and the plain enemy at 30 cost it nothing.
		Object.Instantiate(Play.Get<CinematicPlayer>("DistanceBlockBoss/BossWave").Cinematic.Blocs[0].Target);
		Play.Wait(2.2f);
		Ennemy near = Play.Enemy(PowerType.Neutral, 30);
		Ennemy far = Play.Enemy(PowerType.Neutral, 0);
		foreach (Ennemy enemy in new[] { near, far })
			enemy.HitSendBack = true;
		Play.Enemy(PowerType.Neutral, 30);
		Play.Step();
		string log = Play.Output(() =>
		{
			near.Hit(1, true);
			far.Hit(1, true);
			Play.Step();
		});
		Assert.Equal(new[] { "Boss HP :2" }, log.Split('\n').Where(l => l.StartsWith("Boss")));

		// Two more sent-back hits finish the boss. After 1.2 s it is gone and the distance runs
		// again.
		for (int i = 0; i < 2; i++)
		{
			Ennemy enemy = Play.Enemy(PowerType.Neutral, 30);
			enemy.HitSendBack = true;
			Play.Step();
			enemy.Hit(1, true);
		}
		Play.Wait(1.2f);
		Assert.Empty(EnnemyBoss.GlobalList);
		Assert.False(Stats.DistanceFreezed);
	}
}
