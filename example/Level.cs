/*
 * Builds the whole scene in code: first the templates (three HUDs, four enemy kinds, a send-back
 * enemy, a health bonus, the boss, the landscape and a hide screen), then the live camera, game,
 * music and hero, and last the distance blocks with their wave cinematics. The templates are
 * handed by reference to the game states, the spawner and the cinematic blocs, so they must exist
 * before anything that points at them. Small helpers make each object and its components and place
 * it at a local position under its parent.
 */
using UnityEngine;

/// <summary>
/// The level (scene), built in code: only the objects the scripts look up or are wired to, one of
/// each kind, no art. The camera looks along +z; one pixel of the 1280x720 screen is one world unit
/// across its view, so the HUD's tap targets lie in front of it in screen units. Enemies come from
/// far ahead (+z) through the hero's hit zone into its enemy zone.
/// </summary>
public static class Level
{
	public static void Build (int level)
	{
		// Every object made between here and the reset of Engine.MakingPrefabs is built with the
		// flag set; the camera, game, music, hero and blocks are built with it cleared.
		Engine.MakingPrefabs = true;
		GameObject hud = Hud();
		GameObject upgradeHud = UpgradeHud();
		GameObject confirmHud = ConfirmHud();
		GameObject[] enemies = {
			Enemy("EnnemyNeutral", PowerType.Neutral), Enemy("EnnemyEarth", PowerType.Earth),
			Enemy("EnnemyElectricity", PowerType.Electricity), Enemy("EnnemyFire", PowerType.Fire) };
		// This enemy comes back toward the boss when hit. It is the only one that also carries a
		// Bullet, and it starts at z 30 rather than 35. The boss's attack waves spawn it.
		GameObject sendBack = Enemy("EnnemySendBack", PowerType.Neutral);
		sendBack.GetComponent<Ennemy>().HitSendBack = true;
		sendBack.AddComponent<Bullet>();
		sendBack.transform.localPosition = new Vector3(0, 0, 30);
		// Starts at the same z 35 as the enemies and moves at their speed of -10.
		GameObject bonus = Obj("HealthBonus", null, 0, 0, 35);
		bonus.AddComponent<Bonus>().Speed = -10;
		bonus.AddComponent<AutoRotate>();
		GameObject boss = Boss(sendBack);
		GameObject landscape = Obj("Landscape", null, 0, -5, 0);
		landscape.AddComponent<ChangeAmbientColor>().AmbientColor = new Color(0.8f, 0.7f, 0.6f);
		landscape.AddComponent<AutoScroller>().Speed = -5;
		// The bonus is the spawner's only model.
		landscape.AddComponent<Spawner>().Models = new[] { bonus };
		// At z -95 it lies between the camera (-100) and the HUD (-90), so it is in front of the
		// HUD.
		GameObject hideScreen = Obj("HideScreen", null, 0, 0, -95);
		hideScreen.AddComponent<MeshRenderer>();
		Engine.MakingPrefabs = false;

		// The HUD templates sit 10 units ahead of the camera, at z -90.
		GameObject camera = Obj("Main Camera", null, 0, 0, -100);
		camera.AddComponent<Camera>();
		camera.AddComponent<FuzzyMove>();
		camera.AddComponent<CameraDebugger>();

		GameObject game = Obj("Game");
		GameLoop loop = game.AddComponent<GameLoop>();
		game.AddComponent<Stats>();
		PlayGs play = game.AddComponent<PlayGs>();
		play.HUD = hud;
		DeadGs dead = game.AddComponent<DeadGs>();
		dead.UpgradeHUD = upgradeHud;
		dead.ConfirmHUD = confirmHud;
		// The loop starts in the play state and moves to the dead state on death; both states
		// share this one object.
		loop.StartGameState = play;
		loop.DeadGameState = dead;
		game.AddComponent<HeroWeaponDef>();
		game.AddComponent<GlobalSpeedModifier>();
		game.AddComponent<FontManager>();

		// The music is a child of AUDIO because PlayGs finds it by the path "AUDIO/Music_DarkG".
		Obj("Music_DarkG", Obj("AUDIO").transform).AddComponent<AudioSource>().isPlaying = true;

		Hero();

		// From 0 to 2000: the landscape, and waves that use every bloc action and every ease.
		Transform block = Block("DistanceBlock0", 0, 2000, landscape, hideScreen);
		// Banner timing in seconds: shown at 0, then moves x 0→50 from 0 to 1, y 100→150 from 1 to
		// 2 (y starts where it was placed), z 0→20 from 2 to 3, scale 1→2 from 3 to 4, and hides
		// at 4. Enemies spawn at 0.5, 1.5 and 3.5, and the bonus at 2.5. The Nothing bloc spans 0
		// to 6, outlasting every other bloc.
		CinematicPlayer wave = Wave(block, "Wave1");
		GameObject banner = Obj("Banner", wave.transform, 0, 100, 0);
		banner.AddComponent<MeshRenderer>().enabled = false;
		GameObject dust = Obj("Dust", wave.transform);
		dust.AddComponent<ParticleSystem>();
		GameObject horn = Obj("Horn", wave.transform);
		horn.AddComponent<AudioSource>();
		wave.Cinematic.Blocs = new[] {
			Bloc(0, 0, CinematicBlocAction.Show, banner),
			Bloc(0, 0, CinematicBlocAction.PlaySound, horn),
			Bloc(0, 0, CinematicBlocAction.PlayParticle, dust),
			Bloc(0.5f, 0, CinematicBlocAction.SpawnEntity, enemies[0]),
			Bloc(0, 1, CinematicBlocAction.MoveX, banner, 0, 50, CinematicBlocEase.EaseIn),
			Bloc(1, 1, CinematicBlocAction.MoveY, banner, 100, 150, CinematicBlocEase.EaseOut),
			Bloc(1.5f, 0, CinematicBlocAction.SpawnEntity, enemies[1]),
			Bloc(2, 1, CinematicBlocAction.MoveZ, banner, 0, 20, CinematicBlocEase.EaseInOut),
			Bloc(2.5f, 0, CinematicBlocAction.SpawnEntity, bonus),
			Bloc(3, 1, CinematicBlocAction.Scale, banner, 1, 2),
			Bloc(3.5f, 0, CinematicBlocAction.SpawnEntity, enemies[3]),
			Bloc(4, 0, CinematicBlocAction.Hide, banner),
			Bloc(0, 6, CinematicBlocAction.Nothing, null) };
		// Three enemies 1.5 s apart, at 0, 1.5 and 3; the Nothing bloc runs 5 s.
		Wave(block, "Wave2").Cinematic.Blocs = new[] {
			Bloc(0, 0, CinematicBlocAction.SpawnEntity, enemies[2]),
			Bloc(1.5f, 0, CinematicBlocAction.SpawnEntity, enemies[0]),
			Bloc(3, 0, CinematicBlocAction.SpawnEntity, enemies[1]),
			Bloc(0, 5, CinematicBlocAction.Nothing, null) };

		// The boss freezes the distance, so its wave is long enough not to bring a second one.
		Wave(Block("DistanceBlockBoss", 2000, 2100, null, null), "BossWave").Cinematic.Blocs = new[] {
			Bloc(0, 0, CinematicBlocAction.SpawnEntity, boss),
			Bloc(0, 120, CinematicBlocAction.Nothing, null) };

		// The block starts at 9990 and ends at 100000, a far bound. It wins at 0 s, removes the
		// HUD at 2 s and restarts at 4 s.
		Wave(Block("DistanceBlockEnd", 9990, 100000, null, null), "EndWave").Cinematic.Blocs = new[] {
			Bloc(0, 0, CinematicBlocAction.WinGame, null),
			Bloc(2, 0, CinematicBlocAction.KillHud, null),
			Bloc(4, 0, CinematicBlocAction.RestartGame, null) };
	}

	/// <summary>
	/// Builds the hero and the child objects it drives. Each one is a named child of the "Hero"
	/// root, so they all move with it.
	/// </summary>
	static void Hero ()
	{
		GameObject go = Obj("Hero");
		Hero hero = go.AddComponent<Hero>();
		hero.RunAnim = "run";
		hero.HitAnim1 = "hit1";
		hero.HitAnim2 = "hit2";
		hero.HitAnim3 = "hit3";
		hero.HitAnim4 = "hit4";
		hero.HitAnim5 = "hit5";
		// These LookCamera components get no SpriteSheet, so their Awake builds no sprite and
		// Sprite stays null.
		hero.SpriteHero = Obj("SpriteHero", go.transform).AddComponent<LookCamera>();
		hero.SpriteWeapon = Obj("SpriteWeapon", go.transform).AddComponent<LookCamera>();
		hero.SpriteElement = Obj("SpriteElement", go.transform).AddComponent<LookCamera>();
		hero.PerfectPlane = Obj("PerfectPlane", go.transform, 0, 0, 5);
		hero.SpriteElementParentPlane = Obj("SpriteElementParentPlane", go.transform);
		hero.MeshHorsePower = Obj("MeshHorsePower", go.transform);
		hero.MeshHorsePower.AddComponent<MeshRenderer>();
		// The horse mesh and sprite sheet start inactive.
		hero.MeshHorsePower.SetActive(false);
		hero.HorseSpriteSheet = Obj("HorseSpriteSheet", go.transform);
		hero.HorseSpriteSheet.AddComponent<MeshRenderer>();
		hero.HorseSpriteSheet.AddComponent<SpriteSheetCs>();
		hero.HorseSpriteSheet.SetActive(false);
		hero.WeaponFx = Fx(go, "WeaponFx");
		hero.EnnemyHitFx = Fx(go, "EnnemyHitFx");
		hero.EnnemyHitPerfectFx = Fx(go, "EnnemyHitPerfectFx");
		hero.EnnemyDeadFx = Fx(go, "EnnemyDeadFx");
		hero.HeroHitFx = Obj("HeroHitFx", go.transform);
		hero.HeroHitFx.AddComponent<AudioSource>();
		// The order here is Fire, Electricity, Earth, Neutral, which is not the order of the enemy
		// array.
		hero.HeroSwingFx = new[] { Fx(go, "SwingFireFx"), Fx(go, "SwingElectricityFx"), Fx(go, "SwingEarthFx"), Fx(go, "SwingNeutralFx") };
		hero.HealthBonusOnObjectFx = Fx(go, "HealthBonusOnObjectFx");
		hero.HealthBonusOnHeroFx = Fx(go, "HealthBonusOnHeroFx");
		hero.HorseSpawnFx = Fx(go, "HorseSpawnFx");
		hero.HorseDespawnFx = Fx(go, "HorseDespawnFx");
	}

	/// <summary>
	/// Builds the play HUD template. Coordinates are screen units on the 1280x720 screen, so x
	/// spans about ±640 and y about ±360.
	/// </summary>
	static GameObject Hud ()
	{
		GameObject hud = Obj("HUD", null, 0, 0, -90);
		hud.AddComponent<AttachToCam>();
		Transform t = hud.transform;
		Obj("PauseScreen", t).AddComponent<MeshRenderer>();
		Text(t, "ComboText", 0, 200);
		Text(t, "NoPerfectText", 0, 150);
		Text(t, "RuneText", 500, 200);
		Text(t, "LifeText", -500, 200);
		Text(t, "DistanceText", 0, 250);
		Obj("RuneDoubler", t, 560, 200).AddComponent<MeshRenderer>();
		Obj("UiGaugeHorse", t, 300, -200);
		GameObject light = Obj("UiGaugeHorseLight", t, 300, -200);
		light.AddComponent<MeshRenderer>();
		Fx(light, "HorseParticle");
		Fx(light, "HorseParticle2");
		Obj("UiGaugeFillMesh", Obj("UiGaugeFill", t, -300, -200).transform).AddComponent<MeshRenderer>();
		string[] planes = { "PlaneNeutral", "PlaneEarth", "PlaneElectricity", "PlaneFire" };
		// The four power buttons sit at x -450, -300, -150 and 0, all at y -290.
		for (int i = 0; i < planes.Length; i++)
			Button(t, planes[i], -450 + 150 * i, -290);
		Button(t, "PlaneHorse", 300, -290);
		Button(t, "PlanePause", 560, 300);
		string[] debug = { "DebugDistance", "DebugMoney", "DebugTp500", "DebugTp2000", "DebugTp4000", "DebugTp6000", "DebugTp8000", "DebugTp10000" };
		// The debug buttons go from x -580 to 260 in 120-unit steps. With 100-wide colliders this
		// leaves 20-unit gaps, and the first button spans -630 to -530, just inside the left edge.
		for (int i = 0; i < debug.Length; i++)
			Button(t, debug[i], -580 + 120 * i, 300);
		GameObject lines = Obj("SpeedLines", t);
		lines.AddComponent<MeshRenderer>();
		lines.AddComponent<AnimateWithSpeed>().ColorMini = new Color(1, 1, 1, 0);
		lines.AddComponent<ScrollingUVs>();
		Obj("SideItem", t, 500, 0).AddComponent<AdaptToScreenRatio>().RatioOffset = new Vector3(60, 0, 0);
		return hud;
	}

	/// <summary>
	/// Builds the upgrade screen template: three columns at x -400, 0 and 400, each with its level
	/// text above a button, the price below, and an info text at y -120.
	/// </summary>
	static GameObject UpgradeHud ()
	{
		GameObject hud = Obj("UpgradeHUD", null, 0, 0, -90);
		Transform t = hud.transform;
		Text(t, "RuneCount", 0, 300);
		string[] upgrades = { "Dist", "Range", "Life" };
		for (int i = 0; i < upgrades.Length; i++)
		{
			Text(t, "Bonus" + upgrades[i] + "Level", -400 + 400 * i, 80);
			Text(t, "Bonus" + upgrades[i] + "Price", -400 + 400 * i, -80);
			Button(t, "Bonus" + upgrades[i] + "Button", -400 + 400 * i, 0);
		}
		// The {0} in each info text is a format placeholder for its value.
		Text(t, "TXT_CheckPoint_Info", -400, -120, "Start at {0} m");
		Text(t, "TXT_Power_Info", 0, -120, "Range {0} %");
		Text(t, "TXT_Life_Info", 400, -120, "Life {0} %");
		Text(t, "LastRunDistance", 0, 250);
		Button(t, "ContinueBtn", 400, -250);
		Button(t, "TEMP_ResetBtn", -400, -250);
		// The 400-wide ad button and its 60-wide cross start with their colliders off, so taps
		// pass through. The ad's renderer is also off.
		GameObject ad = Button(t, "PubFromInternet", 0, 150, 400);
		ad.GetComponent<Renderer>().enabled = false;
		ad.GetComponent<Collider>().enabled = false;
		Button(t, "PubFromInternetCross", 250, 150, 60).GetComponent<Collider>().enabled = false;
		Button(t, "RateMeBtn", 0, -250).AddComponent<ButtonRateMeWin8>();
		return hud;
	}

	static GameObject ConfirmHud ()
	{
		// At z -95 this lies in front of the HUDs at -90.
		GameObject hud = Obj("ConfirmHUD", null, 0, 0, -95);
		GameObject panel = Obj("ConfirmPanel", hud.transform);
		panel.AddComponent<MeshRenderer>();
		panel.AddComponent<ConfirmPanel>();
		Button(panel.transform, "ConfirmOk", -150, -100);
		Button(panel.transform, "ConfirmCancel", 150, -100);
		return hud;
	}

	/// <summary>
	/// Every enemy starts at z 35 with speed -10 and uses the "Ennemy" sheet. Only the power type
	/// differs.
	/// </summary>
	static GameObject Enemy (string name, PowerType power)
	{
		GameObject go = Obj(name, null, 0, 0, 35);
		Ennemy enemy = go.AddComponent<Ennemy>();
		enemy.Speed = -10;
		enemy.PowerType = power;
		go.AddComponent<LookCamera>().SpriteSheet = "Ennemy";
		return go;
	}

	/// <summary>
	/// A container, as EnnemyBoss.DestroyNow destroys the boss's parent.
	/// </summary>
	static GameObject Boss (GameObject sendBack)
	{
		// The root sits at z 30 and the body at local z 20, or world z 50. The intro moves the
		// body's z from 20 to 0 over 2 s with an ease-out, ending level with the root.
		GameObject go = Obj("Boss", null, 0, 0, 30);
		GameObject body = Obj("BossBody", go.transform, 0, 0, 20);
		body.AddComponent<MeshRenderer>();
		body.AddComponent<LookCamera>().SpriteSheet = "Boss";
		EnnemyBoss boss = body.AddComponent<EnnemyBoss>();
		// The boss starts with 3 hit points.
		boss.InitHp = 3;
		boss.HitFx = Fx(go, "BossHitFx");
		boss.SpawnBulletFx = Fx(go, "BossSpawnBulletFx");
		boss.IntroCine = Wave(go.transform, "BossIntro");
		boss.IntroCine.Cinematic.Blocs = new[] { Bloc(0, 2, CinematicBlocAction.MoveZ, body, 20, 0, CinematicBlocEase.EaseOut) };
		boss.OutroCine = Wave(go.transform, "BossOutro");
		// The outro hides the body, plays the explosion and lasts 1 s through its Nothing bloc.
		boss.OutroCine.Cinematic.Blocs = new[] {
			Bloc(0, 0, CinematicBlocAction.Hide, body),
			Bloc(0, 0, CinematicBlocAction.PlayParticle, Fx(go, "BossExplosion")),
			Bloc(0, 1, CinematicBlocAction.Nothing, null) };
		boss.Waves = Obj("BossWaves", go.transform);
		// There are two attack waves. Each spawns the send-back enemy at 0.5 s; BossAttack1 lasts
		// 2 s and BossAttack2 lasts 3 s.
		for (int i = 1; i <= 2; i++)
			Wave(boss.Waves.transform, "BossAttack" + i).Cinematic.Blocs = new[] {
				Bloc(0.5f, 0, CinematicBlocAction.SpawnEntity, sendBack),
				Bloc(0, 1 + i, CinematicBlocAction.Nothing, null) };
		return go;
	}

	/// <summary>
	/// Makes a distance block covering StartDist to EndDist. The landscape and hide screen may be
	/// null, as they are for the boss and end blocks.
	/// </summary>
	static Transform Block (string name, float start, float end, GameObject landscape, GameObject hideScreen)
	{
		DistanceBlock block = Obj(name).AddComponent<DistanceBlock>();
		block.StartDist = start;
		block.EndDist = end;
		block.Landscape = landscape;
		block.HideScreen = hideScreen;
		return block.transform;
	}

	static CinematicPlayer Wave (Transform parent, string name)
	{
		CinematicPlayer player = Obj(name, parent).AddComponent<CinematicPlayer>();
		// A fresh Cinematic is needed so that callers can assign its Blocs.
		player.Cinematic = new Cinematic();
		return player;
	}

	/// <summary>
	/// If not passed, a bloc runs from 0 to 1 linearly; this is why the Scale bloc passes 1 and 2
	/// itself.
	/// </summary>
	static CinematicBloc Bloc (float start, float duration, CinematicBlocAction action, GameObject target, float pos1 = 0, float pos2 = 1, CinematicBlocEase ease = CinematicBlocEase.Linear)
	{
		return new CinematicBloc { StartTime = start, Duration = duration, Action = action, Target = target, Pos1 = pos1, Pos2 = pos2, Interpolation = ease };
	}

	static GameObject Obj (string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = new GameObject(name);
		// The parent is set before the position so that the position is local to the parent; with
		// no parent it is a world position.
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	static void Text (Transform parent, string name, float x, float y, string text = "")
	{
		Obj(name, parent, x, y).AddComponent<TextMesh>().text = text;
	}

	static GameObject Button (Transform parent, string name, float x, float y, float width = 100)
	{
		GameObject go = Obj(name, parent, x, y);
		go.AddComponent<MeshRenderer>();
		// The box is width × 100 × 1, so a raycast from a tap can hit it. The default width is
		// 100.
		go.AddComponent<BoxCollider>().size = new Vector3(width, 100, 1);
		return go;
	}

	/// <summary>
	/// Adds a ParticleSystem child under the given object.
	/// </summary>
	static GameObject Fx (GameObject parent, string name)
	{
		GameObject go = Obj(name, parent.transform);
		go.AddComponent<ParticleSystem>();
		return go;
	}
}
