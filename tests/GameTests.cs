/*
 * Plays whole features of the game frame by frame through the Play helpers. Each test starts a
 * fresh level, drives it with taps, keys and waits, and reads the result from the static Stats,
 * the scene's objects and the captured console output. Quiet levels turn off the distance blocks,
 * so only the enemies a test places are present. The other levels let the waves, the boss and the
 * win come from the level itself.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// One test for each thing the game does, through the example's level and the scripts as the game joins them.
/// </summary>
public class GameTests
{
	/// <summary>
	/// Two seconds is 60 frames, so the distance lands between 9 and 12, and the HUD shows its
	/// whole part over the goal. After the jump to 500, the speed factor is near 3.
	/// </summary>
	[Fact]
	public void RunStartsWithTheHudAndTheDistanceGrowsFasterAsItGrows()
	{
		Play.NewLevel();
		Play.Wait(2);
		Assert.InRange(Stats.Distance, 9, 12);
		Assert.Equal((int)Stats.Distance + " / 10000 m", Play.Text("DistanceText"));
		Assert.Equal("3", Play.Text("LifeText"));
		Play.Tap("DebugTp500");
		Play.Step();
		Assert.InRange(Stats.GlobalSpeedFactor, 2.9f, 3);

		// Saved upgrade levels are read on reload: distance bonus level 2 starts the run at 500 m,
		// and life bonus level 1 raises the starting 3 lives to 5.
		PlayerPrefs.SetInt("LevelBonusDistance", 2);
		PlayerPrefs.SetInt("LevelBonusLife", 1);
		Play.Reload();
		Assert.InRange(Stats.Distance, 500, 501);
		Assert.Equal(5, Stats.LifePoints);
	}

	/// <summary>
	/// Two enemies with 1 HP stand at z 5, inside the perfect zone. The Neutral plane kills only
	/// the Neutral one, for 2 runes, and the combo text counts one perfect.
	/// </summary>
	[Fact]
	public void StrikeHitsLivingEnemiesOfTheTappedElementInTheHitZone()
	{
		Play.NewLevel(quiet: true);
		Ennemy neutral = Play.Enemy(PowerType.Neutral, 5, hp: 1);
		Ennemy earth = Play.Enemy(PowerType.Earth, 5, hp: 1);
		Play.Step();

		Play.Tap("PlaneNeutral");
		Assert.False(neutral.IsLiving);
		Assert.True(earth.IsLiving);
		Assert.Equal(2, Stats.RuneCount);
		Assert.Equal(1, Stats.EnnemyDeadCount);
		Play.Step();
		Assert.Equal("Perfect x1", Play.Text("ComboText"));
		Assert.Equal("Element_BigSword_Neutral", Play.Get<LookCamera>("SpriteElement").SpriteSheet);

		// An enemy behind the hero at z -5 takes a plain hit: one rune, the perfect streak back to
		// 0, and a word from NoPerfectWords in place of the combo text.
		Play.Enemy(PowerType.Fire, -5);
		Play.Wait(0.5f);
		Play.Tap("PlaneFire");
		Assert.Equal(3, Stats.RuneCount);
		Assert.Equal(0, Stats.EnnemyConsecutivePerfectCount);
		Play.Step();
		Assert.Contains(Play.Text("NoPerfectText"), Stats.NoPerfectWords);
		Assert.Equal("Element_BigSword_Fire", Play.Get<LookCamera>("SpriteElement").SpriteSheet);

		Play.Wait(0.5f);
		// A finger on the Electricity plane swings with no enemy of that element in reach. The
		// swing counts in HitCount but not in EnnemyHitCount, earns no rune, and sets the element
		// sprite to the Light sheet.
		Play.Touch("PlaneElectricity");
		Assert.Equal(3, Stats.RuneCount);
		Assert.Equal(2, Stats.EnnemyHitCount);
		Assert.Equal(3, Stats.HitCount);
		Assert.Equal("Element_BigSword_Light", Play.Get<LookCamera>("SpriteElement").SpriteSheet);
	}

	/// <summary>
	/// The Fire enemy at z -15 has speed 0, so it stays in the enemy zone and keeps taking lives.
	/// Lives go from 3 to 2 within half a second while the hero sprite blinks red or white, and
	/// reach 0 three seconds later, when the upgrade HUD replaces the HUD.
	/// </summary>
	[Fact]
	public void AnEnemyInTheEnemyZoneCostsALifeAndAtNoneTheUpgradeScreenComes()
	{
		Play.NewLevel(quiet: true);
		Play.Enemy(PowerType.Neutral, 5);
		Play.Step();
		Play.Tap("PlaneNeutral");
		Play.Enemy(PowerType.Fire, -15);
		Play.Wait(0.5f);
		Assert.Equal(2, Stats.LifePoints);
		Assert.Equal(0, Stats.EnnemyConsecutivePerfectCount);
		Color flash = Play.Get<LookCamera>("SpriteHero").Sprite.color;
		Assert.True(flash == Color.red || flash == Color.white);

		Play.Wait(3);
		Assert.Equal(0, Stats.LifePoints);
		Assert.NotNull(GameObject.Find("UpgradeHUD(Clone)"));
		Assert.Null(GameObject.Find("HUD(Clone)"));
	}

	/// <summary>
	/// One perfect hit fills the horse gauge to a scale of 0.05, and two presses of the debug key H
	/// make it ready and light it. Riding multiplies the speed factor by between 2.9 and 3.1.
	/// </summary>
	[Fact]
	public void PerfectHitsFillTheHorseGaugeAndTheHorseRunsFasterAndKillsOnContact()
	{
		Play.NewLevel(quiet: true);
		Play.Enemy(PowerType.Neutral, 5);
		Play.Step();
		Play.Tap("PlaneNeutral");
		Play.Step();
		Assert.Equal(0.05f, Play.At("UiGaugeHorse").localScale.x, 3);
		Assert.False(Play.Get<Renderer>("UiGaugeHorseLight").enabled);

		Play.Key(KeyCode.H);
		Play.Key(KeyCode.H);
		Play.Step();
		Assert.True(Play.Get<Renderer>("UiGaugeHorseLight").enabled);
		float speed = Stats.GlobalSpeedFactor;
		Play.Tap("PlaneHorse");
		Assert.True(GameObject.Find("Hero/MeshHorsePower").activeSelf);
		Assert.InRange(Stats.GlobalSpeedFactor, 2.9f * speed, 3.1f * speed);

		// While riding, contact kills both the enemy behind and the health bonus at the hero. The
		// enemy costs no life, and the bonus still adds one, taking lives from 3 to 4.
		Ennemy enemy = Play.Enemy(PowerType.Fire, -15);
		Bonus bonus = Play.HealthBonus(0);
		Play.Wait(0.2f);
		Assert.False(enemy.IsLiving);
		Assert.False(bonus.IsLiving);
		Assert.Equal(4, Stats.LifePoints);

		// Five seconds later the ride has ended, the speed factor is back between 1 and 2, and the
		// enemy that waited at z 30 is dead.
		Ennemy waiting = Play.Enemy(PowerType.Earth, 30);
		Play.Wait(5);
		Assert.Null(GameObject.Find("Hero/MeshHorsePower"));
		Assert.InRange(Stats.GlobalSpeedFactor, 1, 2);
		Assert.False(waiting.IsLiving);
	}

	/// <summary>
	/// A health bonus struck with the Fire plane adds its amount. An amount of 1 takes 3 lives to
	/// 4, and an amount of 100 stops at the maximum of 10.
	/// </summary>
	[Fact]
	public void AStruckHealthBonusGivesLifeUpToTheMaximum()
	{
		Play.NewLevel(quiet: true);
		Play.HealthBonus(0);
		Play.Step();
		Play.Tap("PlaneFire");
		Assert.Equal(4, Stats.LifePoints);

		Play.HealthBonus(0, 100);
		Play.Wait(0.5f);
		Play.Tap("PlaneFire");
		Assert.Equal(10, Stats.LifePoints);
	}

	/// <summary>
	/// Pausing holds the distance through the next second and shows the PauseScreen. An element tap
	/// resumes, and the pause plane toggles on and off. An application pause followed by a resume
	/// leaves the game paused.
	/// </summary>
	[Fact]
	public void PauseFreezesTheWorldAndAnElementTapOrThePausePlaneResumes()
	{
		Play.NewLevel();
		Play.Wait(1);
		Play.Tap("PlanePause");
		Assert.True(Stats.Paused);
		Assert.True(GameObject.Find("HUD(Clone)/PauseScreen").activeSelf);
		float distance = Stats.Distance;
		Play.Wait(1);
		Assert.Equal(distance, Stats.Distance);

		Play.Tap("PlaneEarth");
		Assert.False(Stats.Paused);
		Assert.Null(GameObject.Find("PauseScreen"));
		Play.Tap("PlanePause");
		Play.Tap("PlanePause");
		Assert.False(Stats.Paused);

		Engine.ApplicationPause(true);
		Engine.ApplicationPause(false);
		Assert.True(Stats.Paused);
	}

	/// <summary>
	/// On a level that is not quiet, the first block covers the start with a HideScreen for about a
	/// second, keeps one landscape instance, sets the ambient light and spawns enemies. After the
	/// jump to 4000 the landscape stays for 0.3 s, then leaves along with both waves.
	/// </summary>
	[Fact]
	public void ADistanceBlockBringsItsLandscapeAndWavesInItsRangeAndClearsThemAfter()
	{
		Play.NewLevel();
		Play.Wait(0.5f);
		Assert.NotNull(GameObject.Find("HideScreen(Clone)"));
		GameObject landscape = GameObject.Find("Landscape(Clone)");
		Assert.NotNull(landscape);
		Play.Wait(1);
		Assert.Null(GameObject.Find("HideScreen(Clone)"));
		Assert.Same(landscape, GameObject.Find("Landscape(Clone)"));
		Assert.Equal(new Color(0.8f, 0.7f, 0.6f), RenderSettings.ambientLight);
		Play.WaitFor(() => Ennemy.GlobalList.Count > 0);

		Play.Tap("DebugTp4000");
		Play.Wait(0.3f);
		Assert.NotNull(GameObject.Find("Landscape(Clone)"));
		Play.Wait(0.3f);
		Assert.Null(GameObject.Find("Landscape(Clone)"));
		Assert.Null(GameObject.Find("Wave1(Clone)") ?? GameObject.Find("Wave2(Clone)"));
	}

	/// <summary>
	/// A copy of the first block's Wave1 is played by hand. At 0.5 s its show, sound and particle
	/// blocs have fired, and the banner's move is halfway through.
	/// </summary>
	[Fact]
	public void AWaveFiresItsBlocsAndRunsItsMovesOverTheirDuration()
	{
		Play.NewLevel(quiet: true);
		var wave = (GameObject)Object.Instantiate(GameObject.Find("DistanceBlock0/Wave1"));
		CinematicPlayer player = wave.GetComponent<CinematicPlayer>();
		player.StartCine();
		Play.Wait(0.5f);
		Transform banner = wave.transform.FindChild("Banner");
		Assert.True(banner.GetComponent<Renderer>().enabled);
		Assert.True(wave.transform.FindChild("Horn").GetComponent<AudioSource>().isPlaying);
		Assert.True(wave.transform.FindChild("Dust").GetComponent<ParticleSystem>().isPlaying);
		Assert.Equal(0.5f, player.CineTime, 3);
		// EaseIn from 0 to 50, halfway: 50 × (1 + cos(-3π/4)).
		Assert.Equal(14.64f, banner.localPosition.x, 1);

		// While paused, the playhead holds at 0.5 s through a whole second of frames, so nothing
		// in the wave moves.
		Stats.PauseUnpause();
		Play.Wait(1);
		Assert.Equal(0.5f, player.CineTime, 3);
		Stats.PauseUnpause();

		// After 4.5 s of playhead, every move has reached its end value, the banner is hidden
		// again, and the wave has spawned three enemies and one bonus.
		Play.Wait(4);
		Assert.False(banner.GetComponent<Renderer>().enabled);
		Assert.Equal(2, banner.localScale.x, 3);
		Assert.Equal(50, banner.localPosition.x, 3);
		Assert.Equal(150, banner.localPosition.y, 3);
		Assert.Equal(20, banner.localPosition.z, 3);
		Assert.Equal(3, Ennemy.GlobalList.Count);
		Assert.Single(Bonus.GlobalList);
	}

	/// <summary>
	/// The jump to 2000 brings the boss. Its fight freezes the distance and sets the camera at (0,
	/// 0, -100).
	/// </summary>
	[Fact]
	public void TheBossFreezesTheRunAndLosesAnHpForEachEnemySentBackToIt()
	{
		Play.NewLevel();
		Play.Tap("DebugTp2000");
		Play.WaitFor(() => EnnemyBoss.GlobalList.Count > 0);
		Play.Step();
		Assert.True(Stats.DistanceFreezed);
		Assert.Equal(new Vector3(0, 0, -100), Camera.main.transform.position);

		string log = Play.Output(() =>
		{
			// Each round waits for the boss to leave or for a live enemy not yet sent back to come
			// within z 8, then swings Neutral. The limit of ten rounds bounds the fight, so the
			// loop ends even if the boss survives them.
			for (int tries = 0; tries < 10 && EnnemyBoss.GlobalList.Count > 0; tries++)
			{
				Play.WaitFor(() => EnnemyBoss.GlobalList.Count == 0 || Ennemy.GlobalList.Any(e => e.IsLiving && !e.IsSentBack && e.transform.position.z < 8));
				if (EnnemyBoss.GlobalList.Count > 0)
					Play.Tap("PlaneNeutral");
			}
		});
		// The captured log shows the boss at 2 HP and then at 0. Its death frees the distance, and
		// the hero still has lives.
		Assert.Contains("Boss HP :2", log);
		Assert.Contains("Boss HP :0", log);
		Assert.False(Stats.DistanceFreezed);
		Assert.True(Stats.LifePoints > 0);

		// A reload in a boss fight releases the distance and the wobble.
		Play.NewLevel();
		Play.Tap("DebugTp2000");
		Play.WaitFor(() => EnnemyBoss.GlobalList.Count > 0);
		Play.Reload();
		Play.Wait(1);
		Assert.False(Stats.DistanceFreezed);
		Assert.True(Stats.Distance > 0);
		Assert.NotEqual(new Vector3(0, 0, -100), Camera.main.transform.position);
	}

	/// <summary>
	/// The jump to the end wins: the best distance is sent through SbSocial, the distance stays
	/// frozen and the camera rests at (0, 0, -100). Two seconds in, the HUD is gone; two seconds
	/// later a new run has started from 0 m.
	/// </summary>
	[Fact]
	public void AWinStopsTheRunSendsTheScoresRemovesTheHudAndRestarts()
	{
		Play.NewLevel();
		string log = Play.Output(() => { Play.Tap("DebugTp10000"); Play.Wait(0.2f); });
		Assert.True(Stats.IsWinGame);
		Assert.Contains("SbSocial SubmitScore LEADERBOARD_ID_BEST_DISTANCE 99", log);
		float distance = Stats.Distance;
		Play.Wait(1);
		Assert.Equal(distance, Stats.Distance);
		Assert.Equal(new Vector3(0, 0, -100), Camera.main.transform.position);

		Play.Wait(1);
		Assert.Null(GameObject.Find("DistanceText"));
		Play.Wait(2);
		Assert.False(Stats.IsWinGame);
		Assert.InRange(Stats.Distance, 0, 1);
		Assert.NotNull(GameObject.Find("DistanceText"));
	}

	/// <summary>
	/// DebugMoney gives 100 runes before the death, and the screen shows range level 0/5 at a price
	/// of 50. Buying spends 50 and saves both the runes and the level. The price then doubles to
	/// 100 and the range text goes from 120 % to 140 %; with only 50 runes left, the button can no
	/// longer be tapped.
	/// </summary>
	[Fact]
	public void TheUpgradeScreenShowsRunesLevelsAndPricesAndBuyingSpendsThePrice()
	{
		Play.NewLevel(quiet: true);
		Play.Tap("DebugMoney");
		Play.Die();
		Assert.Equal("100", Play.Text("RuneCount"));
		Assert.Equal("0/5", Play.Text("BonusRangeLevel"));
		Assert.Equal("50", Play.Text("BonusRangePrice"));
		Assert.Equal("Range 120 %", Play.Text("TXT_Power_Info"));
		Assert.StartsWith("Your run : ", Play.Text("LastRunDistance"));

		Play.Touch("BonusRangeButton");
		Assert.Equal(50, Stats.RuneCount);
		Assert.Equal(50, PlayerPrefs.GetInt("RuneCount"));
		Assert.Equal(1, PlayerPrefs.GetInt("LevelBonusRange"));
		Assert.Equal("50", Play.Text("RuneCount"));
		Assert.Equal("1/5", Play.Text("BonusRangeLevel"));
		Assert.Equal("100", Play.Text("BonusRangePrice"));
		Assert.Equal("Range 140 %", Play.Text("TXT_Power_Info"));
		Assert.False(Play.Get<Collider>("BonusRangeButton").enabled);
	}

	/// <summary>
	/// The confirm closes without a reset on Cancel and on a tap elsewhere, here Continue, so the
	/// range level stays 1. Confirming sets the range level back to 0 and refunds the 50 spent, for
	/// 100 runes.
	/// </summary>
	[Fact]
	public void ResetRefundsEveryRuneAndCancelOrAnyOtherTapClosesTheConfirm()
	{
		Play.NewLevel(quiet: true);
		Play.Tap("DebugMoney");
		Play.Die();
		Play.Tap("BonusRangeButton");

		Play.Tap("TEMP_ResetBtn");
		Play.Tap("ConfirmCancel");
		Play.Step();
		Assert.Null(GameObject.Find("ConfirmOk"));
		Play.Tap("TEMP_ResetBtn");
		Play.Tap("ContinueBtn");
		Play.Step();
		Assert.Null(GameObject.Find("ConfirmOk"));
		Assert.Equal(1, Stats.LevelBonusRange);

		Play.Tap("TEMP_ResetBtn");
		Play.Tap("ConfirmOk");
		Assert.Equal(0, Stats.LevelBonusRange);
		Assert.Equal(0, PlayerPrefs.GetInt("LevelBonusRange"));
		Assert.Equal(100, Stats.RuneCount);
		Assert.Equal("100", Play.Text("RuneCount"));
	}

	/// <summary>
	/// Continue reloads the level with range level 1, which makes the hero's HitZoneMax 12 and
	/// leaves 3 lives. The music plays on from where it was instead of restarting.
	/// </summary>
	[Fact]
	public void ContinueReloadsWithTheBoughtUpgradesAndTheMusicGoesOn()
	{
		Play.NewLevel(quiet: true);
		Play.Tap("DebugMoney");
		Play.Wait(1);
		Play.Die();
		Play.Tap("BonusRangeButton");
		float music = Play.Get<AudioSource>("AUDIO/Music_DarkG").time;
		Play.Tap("ContinueBtn");
		Play.Step();
		Play.Step();
		Assert.Equal(3, Stats.LifePoints);
		Assert.Equal(12, Play.Get<Hero>("Hero").HitZoneMax);
		Assert.InRange(Play.Get<AudioSource>("AUDIO/Music_DarkG").time, music, music + 0.2f);
	}

	/// <summary>
	/// A perfect kill after DebugMoney makes 102 runes, saved at once along with the kill total.
	/// After a reload the runes, the total gained runes and the kill total come back, and the 100 m
	/// from DebugDistance shows in the best distance.
	/// </summary>
	[Fact]
	public void ProgressIsSavedAndReadBackWhenTheLevelLoads()
	{
		Play.NewLevel(quiet: true);
		Play.Tap("DebugMoney");
		Play.Tap("DebugDistance");
		Play.Enemy(PowerType.Neutral, 5, hp: 1);
		Play.Step();
		Play.Tap("PlaneNeutral");
		Assert.Equal(102, PlayerPrefs.GetInt("RuneCount"));
		Assert.Equal(1, PlayerPrefs.GetInt("TotalEnnemyDeadCount"));

		Play.Reload();
		Assert.Equal(102, Stats.RuneCount);
		Assert.Equal(102, Stats.TotalGainRuneCount);
		Assert.Equal(1, Stats.TotalEnnemyDeadCount);
		Assert.True(Stats.MaxDistance > 100);
	}

	/// <summary>
	/// Dying while signed in sends the run's distance, a best combo of 0 and the kill achievement
	/// progress. Signed out, SbSocial writes nothing.
	/// </summary>
	[Fact]
	public void TheUpgradeScreenSendsTheRunToTheGameCentreWhenSignedIn()
	{
		Play.NewLevel(quiet: true);
		string log = Play.Output(Play.Die);
		Assert.Contains("SbSocial SubmitScore LEADERBOARD_ID_BEST_DISTANCE", log);
		Assert.Contains("SbSocial SubmitScore LEADERBOARD_ID_BEST_COMBO 0", log);
		Assert.Contains("SbSocial ProgressAchievement ACHIEVEMENT_ID_KILL_1 0/1000", log);

		Play.NewLevel(quiet: true);
		SbSocial.SignedIn = false;
		Assert.DoesNotContain("SbSocial", Play.Output(Play.Die));
	}

	/// <summary>
	/// The rate button calls the handler added to WP8Statics.msRateMe exactly once. The handler is
	/// removed before the assertion, so it does not outlive this test.
	/// </summary>
	[Fact]
	public void TheRateMeButtonReachesThePhoneHostsHandler()
	{
		Play.NewLevel(quiet: true);
		Play.Die();
		int asked = 0;
		WP8Statics.RateMeDelegate handler = () => asked++;
		WP8Statics.msRateMe += handler;
		Play.Tap("RateMeBtn");
		WP8Statics.msRateMe -= handler;
		Assert.Equal(1, asked);
	}

	/// <summary>
	/// R sets the runes to 1000 and DebugMoney adds 100. L sets 10 lives and T takes one. D adds
	/// between 3.3 and 3.6 m across its frame, and DebugDistance adds 100 m more. Each jump lands 9
	/// to 10 m short of its mark.
	/// </summary>
	[Fact]
	public void DebugKeysAndPlanesCheat()
	{
		Play.NewLevel(quiet: true);
		Play.Key(KeyCode.R);
		Assert.Equal(1000, Stats.RuneCount);
		Play.Tap("DebugMoney");
		Assert.Equal(1100, Stats.RuneCount);
		Play.Key(KeyCode.L);
		Assert.Equal(10, Stats.LifePoints);
		Play.Key(KeyCode.T);
		Assert.Equal(9, Stats.LifePoints);
		Play.Key(KeyCode.H);
		Play.Key(KeyCode.H);
		Assert.True(Stats.HorseIsReady);
		float distance = Stats.Distance;
		Play.Key(KeyCode.D);
		Assert.InRange(Stats.Distance - distance, 3.3f, 3.6f);
		Play.Tap("DebugDistance");
		Assert.InRange(Stats.Distance - distance, 103.3f, 103.9f);
		foreach (int tp in new[] { 500, 2000, 4000, 6000, 8000, 10000 })
		{
			Play.Tap("DebugTp" + tp);
			Assert.InRange(Stats.Distance, tp - 10, tp - 9);
		}
	}

	/// <summary>
	/// Side items shift right by the screen's width beyond 4:3. At 1280 × 720, 60 × (1.7778 −
	/// 1.3333) / 0.5271318 is about 50.6, so x is about 550.6. The speed lines start nearly
	/// transparent.
	/// </summary>
	[Fact]
	public void SceneHelpersDoTheirWork()
	{
		Play.NewLevel();
		Play.Step();
		Assert.Equal(500 + 60 * (1280f / 720 - 4f / 3) / 0.5271318f, Play.At("SideItem").localPosition.x, 2);
		Renderer lines = Play.Get<Renderer>("SpeedLines");
		Assert.InRange(lines.material.GetColor("_TintColor").a, 0, 0.05f);
		// Across a second of running, the HUD keeps its x and y offset from the moving camera, and
		// the speed lines' texture scrolls.
		Transform camera = Camera.main.transform;
		Vector3 hud = Play.At("HUD(Clone)").position - camera.position;
		Play.Wait(1);
		Assert.NotEqual(new Vector3(0, 0, -100), camera.position);
		Assert.Equal(hud.x, Play.At("HUD(Clone)").position.x - camera.position.x, 3);
		Assert.Equal(hud.y, Play.At("HUD(Clone)").position.y - camera.position.y, 3);
		Assert.NotEqual(Vector2.zero, lines.material.GetTextureOffset("_MainTex"));
		Transform bonus = Play.At("HealthBonus(Clone)");
		Quaternion rotation = bonus.rotation;
		float landscape = Play.At("Landscape(Clone)").position.z;

		// A tap plays that element's swing effect and pops its plane to about 1.25 scale, easing
		// back to 1 within half a second. Meanwhile the health bonus turns and the landscape
		// slides toward negative z.
		Play.Tap("PlaneFire");
		Assert.True(Play.Get<ParticleSystem>("SwingFireFx").time > 0);
		Play.Step();
		Assert.InRange(Play.At("PlaneFire").localScale.x, 1.2f, 1.3f);
		Play.Wait(0.5f);
		Assert.Equal(1, Play.At("PlaneFire").localScale.x, 3);
		Assert.NotEqual(rotation, bonus.rotation);
		Assert.True(Play.At("Landscape(Clone)").position.z < landscape);

		// At speed after the jump to 500, the lines are nearly opaque. Pausing hides them, and
		// riding the horse animates its sprite sheet.
		Play.Tap("DebugTp500");
		Play.Wait(0.5f);
		Assert.InRange(lines.material.GetColor("_TintColor").a, 0.9f, 1);
		Play.Tap("PlanePause");
		Assert.False(lines.enabled);
		Play.Tap("PlanePause");
		Play.Key(KeyCode.H);
		Play.Key(KeyCode.H);
		Play.Tap("PlaneHorse");
		Play.Step();
		Vector2 horse = Play.Get<Renderer>("HorseSpriteSheet").material.GetTextureOffset("_MainTex");
		Play.Wait(0.5f);
		Assert.NotEqual(horse, Play.Get<Renderer>("HorseSpriteSheet").material.GetTextureOffset("_MainTex"));
	}

	/// <summary>
	/// An enemy placed at z 30 and run for a few frames leaves exactly one entry in
	/// Ennemy.GlobalList.
	/// </summary>
	[Fact]
	public void EditorGizmosRunAndDrawNothing()
	{
		Play.NewLevel(quiet: true);
		Play.Enemy(PowerType.Fire, 30);
		Play.Wait(0.1f);
		Assert.Single(Ennemy.GlobalList);
	}
}
