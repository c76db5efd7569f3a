/*
 * Holds the game's shared state behind static members: per-run counters, life and horse gauges,
 * rune currency, upgrade levels with their price and effect tables, and the pause, freeze and win
 * flags. Gameplay code reports events through calls such as EnnemyHit, PlayerHit and Move, which
 * update counters and write lifetime totals to PlayerPrefs. Most static members go through the
 * single instance registered in Start, so they need a live Stats object. Once OnHudCreated has
 * cached the HUD objects, Update redraws combo text, gauges and counts every frame until
 * OnHudDestroying. WP8Statics relays URL, rating, page and share requests to subscribed handlers.
 */
using UnityEngine;
using System;

/// <summary>
/// Each Fire or launch method invokes its event only when a handler is attached and does nothing
/// otherwise.
/// </summary>
public static class WP8Statics
{
	public delegate void OpenUrlDelegate(string url);
	public static event OpenUrlDelegate msOpenUrlHandle;
	public static void FireOpenUrl(string url)
	{
		if (msOpenUrlHandle != null)
			msOpenUrlHandle(url);
	}
	
	public delegate void RateMeDelegate();
	public static event RateMeDelegate msRateMe;
	public static void RateMe()
	{
		if (msRateMe != null) msRateMe ();
	}
	
	public delegate void LaunchFacebookDelegate(string pageId);
	public static event LaunchFacebookDelegate msLaunchFacebookHandle;
	public static void LaunchFacebook(string pageId)
	{
		if (msLaunchFacebookHandle != null)
			msLaunchFacebookHandle(pageId);
	}
	
	public delegate void ShareLinkDelegate(string url, string title, string msg);
	public static event ShareLinkDelegate msShareLinkHandle;
	public static void FireShareLink(string url, string title, string msg)
	{
		if (msShareLinkHandle != null)
			msShareLinkHandle(url, title, msg);
	}
}

/// <summary>
/// Most static members dereference Instance without a null check, so they only work after Start has
/// run and before OnDestroy.
/// </summary>
public class Stats : MonoBehaviour {
	static Stats Instance;
	public static float MusicSeek = 0;
	/// <summary>
	/// Upgrade levels loaded from PlayerPrefs; they index the price and effect tables below.
	/// </summary>
	public static int LevelBonusDistance = 0;
	public static int LevelBonusRange = 0;
	public static int LevelBonusLife = 0;
	
	int mPlayerHitCount;
	int mMissedHitCount;
	int mEnnemyHitCount;
	int mRuneCount;
	float mMaxDistance;
	int mEnnemyConsecutivePerfectCount;
	int mEnnemyDeadCount;
	int mHitCount;
	float mHorsePoints;
	float mDistance;
	float mMaxCombo;
	GameObject mGoPauseScreen;
	
	/// <summary>
	/// Consecutive perfect hits needed before RuneDoublerActive turns true and hit rewards double.
	/// </summary>
	public int PerfectRunesDoubler = 10;
	/// <summary>
	/// These start values match what GameEndReset restores; Configure replaces the life values for
	/// a run.
	/// </summary>
	float mLifePoints = 10;
	float mLifePointsDisplay = 10;
	float mLifePointsMax = 3;
	float mHorsePointsMax = 6;
	int mCurrentLevel = 1;
	
	/// <summary>
	/// Tables are indexed by upgrade level; price lookups return -1 for a level at or past the end
	/// of the array.
	/// </summary>
	public int[] LevelBonusLifePrice = new int[] { 0, 20, 30, 60, 100, 150 };
	public float[] LevelBonusLifeEffect = new float[] { 30, 50, 70, 80, 90, 100 };
	public int[] LevelBonusRangePrice = new int[] { 0, 50, 100, 200, 500, 1000 };
	public float[] LevelBonusRangeEffect = new float[] { 100, 120, 140, 160, 180, 200 };
	public int[] LevelBonusDistancePrice = new int[] { 0, 200, 400, 800, 1500, 4000 };
	public float[] LevelBonusDistanceEffect = new float[] { 0, 200, 500, 1000, 2000, 4000 };
	
	public static int GetLevelBonusLifePrice(int level)
	{
		if (level >=  Instance.LevelBonusLifePrice.Length)
			return -1; // reset!
		
		return Instance.LevelBonusLifePrice[level];
	}
	
	public static int GetLevelBonusDistancePrice(int level)
	{
		if (level >=  Instance.LevelBonusDistancePrice.Length)
			return -1; // reset!
		
		return Instance.LevelBonusDistancePrice[level];
	}
	
	public static int GetLevelBonusRangePrice(int level)
	{
		if (level >= Instance.LevelBonusRangePrice.Length)
			return -1; // reset!
		
		return Instance.LevelBonusRangePrice[level];
	}
	
	/// <summary>
	/// Count is length minus one, so the six-entry arrays report 5.
	/// </summary>
	public static int GetLevelBonusLifeCount()
	{
		return Instance.LevelBonusLifePrice.Length - 1; 
	}
	
	public static int GetLevelBonusDistanceCount()
	{
		return Instance.LevelBonusDistancePrice.Length - 1;
	}
	
	public static int GetLevelBonusRangeCount()
	{
		return Instance.LevelBonusRangePrice.Length - 1;
	}
	
	/// <summary>
	/// Only the upper side is clamped: level 7 reads the last entry, 100 for life.
	/// </summary>
	public static float GetLevelBonusLifeEffect(int level)
	{
		if (level > Instance.LevelBonusLifeEffect.Length - 1)
			level = Instance.LevelBonusLifeEffect.Length - 1;
		
		return Instance.LevelBonusLifeEffect[level];
	}
	
	public static float GetLevelBonusDistanceEffect(int level)
	{
		if (level > Instance.LevelBonusDistanceEffect.Length - 1)
			level = Instance.LevelBonusDistanceEffect.Length - 1;
		
		return Instance.LevelBonusDistanceEffect[level];
	}
	
	public static float GetLevelBonusRangeEffect(int level)
	{
		if (level > Instance.LevelBonusRangeEffect.Length - 1)
			level = Instance.LevelBonusRangeEffect.Length - 1;
		
		return Instance.LevelBonusRangeEffect[level];
	}
	
	public float MaxDisplayedDistance = 10000;
	
	/// <summary>
	/// Kept static, so they can be read without an instance; OnDestroy sets all three back to
	/// false.
	/// </summary>
	static bool mPaused = false;
	static bool mFreezeDistance = false;
	static bool mWinGame = false;
	
	public Color GaugeColor1 = Color.black;
	public Color GaugeColor2 = Color.white;
	
	float mGlobalSpeedFactor = 1;
	float mHorseSpeedFactor = 1;
	
	/// <summary>
	/// Zero while paused, so speed-scaled motion stops; 1 with no instance; otherwise the product
	/// of both factors, e.g. 0.5 global and 2 horse give 1.
	/// </summary>
	public static float GlobalSpeedFactor {
		get {
			if (Paused)
				return 0;
			
			if (Instance != null)
				return Instance.mGlobalSpeedFactor * Instance.mHorseSpeedFactor;
			return 1; 
		}
	}
	
	/// <summary>
	/// Both setters are ignored when no instance exists.
	/// </summary>
	public static void SetGlobalSpeedFactor(float f) { if (Instance != null) Instance.mGlobalSpeedFactor = f; }
	public static void SetHorseSpeedFactor(float f) { if (Instance != null) Instance.mHorseSpeedFactor = f; }

	/// <summary>
	/// Starting life is the life upgrade's percentage of lifeMax, rounded: LevelBonusLife 2 (70)
	/// with lifeMax 10 gives 7. The displayed life starts at 0, so the gauge fills toward that
	/// value.
	/// </summary>
	public static void Configure(float lifeMax, float horseMax)
	{
		Instance.mLifePointsMax = lifeMax;
		Instance.mHorsePointsMax = horseMax;
		Instance.mLifePoints = Mathf.Round(GetLevelBonusLifeEffect(LevelBonusLife)/100 * lifeMax);
		Instance.mLifePointsDisplay = 0;
	}
	
	/// <summary>
	/// Distance and MaxCombo return 0 without an instance; the getters below dereference Instance
	/// directly.
	/// </summary>
	public static float Distance { get { return Instance != null ? Instance.mDistance : 0; } }
	
	public static float MaxCombo { get { return Instance != null ? Instance.mMaxCombo : 0; } }
	
	public static int EnnemyConsecutivePerfectCount { get { return Instance.mEnnemyConsecutivePerfectCount; } }
	public static int EnnemyHitCount { get { return Instance.mEnnemyHitCount; } }
	public static int HitCount { get { return Instance.mHitCount; } }
	public static int EnnemyDeadCount { get { return Instance.mEnnemyDeadCount; } }
	public static int PlayerHitCount { get { return Instance.mPlayerHitCount; } }

	public static int CurrentLevel { get { return Instance.mCurrentLevel; } }

	public static float LifePoints { get { return Instance.mLifePoints; } }
	
	public static int RuneCount { get { return Instance.mRuneCount; } }
	public static int TotalGainRuneCount { get { return Instance.mTotalGainRuneCount; } }
	public static float MaxDistance { get { return Instance.mMaxDistance; } }
	public static int TotalEnnemyDeadCount { get { return Instance.mTotalEnnemyDeadCount; } }
	
	public static bool Paused { get { return mPaused; } }
	
	public static bool DistanceFreezed { get { return mFreezeDistance; } }
	
	public static bool IsWinGame { get { return mWinGame; } }
	
	public static void WinGame() { mWinGame = true; }
	
	/// <summary>
	/// The pause screen is found only by OnHudCreated, so before that only the flag toggles.
	/// </summary>
	public static void PauseUnpause()
	{
		mPaused = !mPaused;
		if (Instance != null && Instance.mGoPauseScreen != null)
			Instance.mGoPauseScreen.SetActive(Paused);
	}
	
	public static void FreezeDistance() { mFreezeDistance = true; }
	public static void UnfreezeDistance() { mFreezeDistance = false; }
	
	/// <summary>
	/// Draws with Gizmos a white rectangle spanning the transform's world scale in y and z around
	/// its position, plus a gray vertical center line; the offsets use world axes, so rotation is
	/// ignored.
	/// </summary>
	public static void DrawQuad(Transform transform)
	{
		float bottom = -transform.lossyScale.y * 0.5f;
		float back = -transform.lossyScale.z * 0.5f;
		Vector3 pos = transform.position;
		
		Gizmos.color = Color.white;
		Gizmos.DrawLine(pos + new Vector3(0, bottom, -back), pos + new Vector3(0, bottom, back));
		Gizmos.DrawLine (pos + new Vector3(0, bottom, back), pos + new Vector3(0, -bottom, back));
		Gizmos.DrawLine (pos + new Vector3(0, -bottom, back), pos + new Vector3(0, -bottom, -back));
		Gizmos.DrawLine (pos + new Vector3(0, -bottom, -back), pos + new Vector3(0, bottom, -back));
		Gizmos.color = Color.gray;
		Gizmos.DrawLine (pos + new Vector3(0, -bottom, 0), pos + new Vector3(0, bottom, 0));
	}
	
	public static void SpendRunes(int amount)
	{
		// Takes the amount off the count, so callers pass the price as it is.
		Instance.mRuneCount -= amount;
		PlayerPrefs.SetInt("RuneCount", Instance.mRuneCount);
	}
	
	/// <summary>
	/// Finds the text object by name on each call; distance 1234.7 with max 10000 shows "1234 /
	/// 10000 m", both truncated to int.
	/// </summary>
	public static void UpdateDistanceText()
	{
		var GoDist = GameObject.Find("DistanceText");
		if (GoDist != null)
		{
			var textMesh = GoDist.GetComponent<TextMesh>();
			
			textMesh.text = string.Format("{0} / {1} m",
				(int)Distance,
				(int)Instance.MaxDisplayedDistance);
		}
	}

	/// <summary>
	/// HUD objects cached by OnHudCreated; UpdateComboText uses them, so it runs only while
	/// msHudInstanciated is true.
	/// </summary>
	static GameObject msGoComboText;
	static TextMesh msGoComboTextTextMesh;
	/// <summary>
	/// Extra text scale set to 2 by a hit and decayed every frame in UpdateComboText.
	/// </summary>
	static float msPerfectZoom = 0;

	static GameObject msGoNoPerfect;
	static TextMesh msGoNoPerfectTextMesh;
	static float msNoPerfectZoom = 0;

	/// <summary>
	/// Each text's initial x scale, captured on first use; zero means not yet captured.
	/// </summary>
	static float mInitialPerfectTextZoom = 0;
	static float mInitialNoPerfectTextZoom = 0;

	static GameObject msGoLifeGauge;

	static GameObject msGoHorseGauge;

	static GameObject msGoHorseGaugeLight;
	static GameObject msGoHorseGaugeLightP1;
	static GameObject msGoHorseGaugeLightP2;
	static Renderer msGoHorseGaugeLightRenderer;

	static GameObject msGoRuneDoubler;

	static GameObject msGoRune;
	static TextMesh msGoRuneTextMesh;

	static GameObject msGoLife;
	static TextMesh msGoLifeTextMesh;

	/// <summary>
	/// One word is picked at random for each non-perfect hit and shown while its zoom stays above
	/// 0.1.
	/// </summary>
	public static string[] NoPerfectWords = new string[] { "Good !", "Nice !", "Well done !" };
	public static string mLastNoPerfectWord;

	static bool msHudInstanciated = false;

	/// <summary>
	/// Finds HUD objects by name and uses each result at once, so every named object must exist in
	/// the scene. Hides the pause screen and sets the flag that lets Update refresh the HUD.
	/// </summary>
	public static void OnHudCreated()
	{
		msHudInstanciated = true;
		Instance.mGoPauseScreen = GameObject.Find("PauseScreen");
		Instance.mGoPauseScreen.SetActive(false);

		msGoComboText = GameObject.Find("ComboText");
		msGoComboTextTextMesh = msGoComboText.GetComponent<TextMesh>();
		
		msGoNoPerfect = GameObject.Find("NoPerfectText");
		msGoNoPerfectTextMesh = msGoNoPerfect.GetComponent<TextMesh>();
		
		msGoRune = GameObject.Find("RuneText");
		msGoRuneTextMesh = msGoRune.GetComponent<TextMesh>();
		
		msGoLife = GameObject.Find("LifeText");
		msGoLifeTextMesh = msGoLife.GetComponent<TextMesh>();
		
		msGoRuneDoubler = GameObject.Find("RuneDoubler");
		
		msGoHorseGauge = GameObject.Find("UiGaugeHorse");
		msGoHorseGaugeLight = GameObject.Find("UiGaugeHorseLight");
		msGoHorseGaugeLightRenderer = msGoHorseGaugeLight.GetComponent<Renderer>();
		msGoHorseGaugeLightP1 = msGoHorseGaugeLight.transform.FindChild("HorseParticle").gameObject;
		msGoHorseGaugeLightP2 = msGoHorseGaugeLight.transform.FindChild("HorseParticle2").gameObject;

		msGoLifeGauge = GameObject.Find("UiGaugeFill");
	}

	/// <summary>
	/// Stops per-frame HUD refresh; the cached references are kept as they are.
	/// </summary>
	public static void OnHudDestroying()
	{
		msHudInstanciated = false;
	}
	
	public delegate void Notification();
	/// <summary>
	/// OnDestroy sets this to null, dropping every subscriber.
	/// </summary>
	public static Notification OnLevelUp;

	/// <summary>
	/// Returns at once while paused, so zoom decay and gauge easing freeze too.
	/// </summary>
	public static void UpdateComboText()
	{
		if (Paused)
			return;

		if (mInitialPerfectTextZoom == 0)
			mInitialPerfectTextZoom = msGoComboText.transform.localScale.x;

		// Zoom shrinks by 1 - 5*deltaTime each frame: at 60 fps, 2 becomes about 1.83 after one
		// frame. The combo adds 0.1 scale per consecutive perfect, capped at 1.5 from 15 onward.
		msPerfectZoom *= 1.0f - Time.deltaTime * 5;
		float perfectScale = 1.0f + msPerfectZoom;
		float cc = Instance.mEnnemyConsecutivePerfectCount * 0.1f;
		if (cc > 1.5f) cc = 1.5f;
		perfectScale += cc;
		perfectScale *= mInitialPerfectTextZoom;
		msGoComboText.transform.localScale = new Vector3(perfectScale, perfectScale, perfectScale);

		if (Instance.mEnnemyConsecutivePerfectCount > 0)
			msGoComboTextTextMesh.text = string.Format("Perfect x{0}", Instance.mEnnemyConsecutivePerfectCount);
		else
			msGoComboTextTextMesh.text = string.Empty;
		
		if (mInitialNoPerfectTextZoom == 0)
			mInitialNoPerfectTextZoom = msGoNoPerfect.transform.localScale.x;

		msNoPerfectZoom *= 1.0f - Time.deltaTime * 5;
		// The word stays until the decaying zoom drops to 0.1 or below, then the text is cleared.
		if (msNoPerfectZoom > 0.1f)
		{
			float noPerfScale = 1.0f + msNoPerfectZoom;
			noPerfScale *= mInitialNoPerfectTextZoom;
			msGoNoPerfect.transform.localScale = new Vector3(noPerfScale, noPerfScale, noPerfScale);
			msGoNoPerfectTextMesh.text = mLastNoPerfectWord;
		}
		else
		{
			msGoNoPerfectTextMesh.text = string.Empty;
		}
		
		//
		// Life Gauge
		//
		
		Instance.mLifePointsDisplay = Mathf.Lerp(Instance.mLifePointsDisplay, Instance.mLifePoints, Time.deltaTime * 5);
		// Displayed life eases toward real life and snaps once within 0.1, so the bar settles
		// exactly.
		if (Mathf.Abs(Instance.mLifePointsDisplay - Instance.mLifePoints) < 0.1f)
			Instance.mLifePointsDisplay = Instance.mLifePoints;
		float lifePoints = Instance.mLifePointsDisplay;
		// Gauge width is the displayed fraction of max, e.g. 2 of 3 gives x scale 0.667; the same
		// fraction picks the tint between GaugeColor1 and GaugeColor2.
		float lifeGauge = lifePoints / Instance.mLifePointsMax;
		msGoLifeGauge.transform.localScale = new Vector3(lifeGauge, 1, 1);
		
		// The tint goes on the gauge's first child, not on the scaled object itself.
		var lifeRenderer = msGoLifeGauge.transform.GetChild(0).gameObject.GetComponent<MeshRenderer>();
		var gaugeColor = Color.Lerp(Instance.GaugeColor1, Instance.GaugeColor2, lifePoints / Instance.mLifePointsMax);
		lifeRenderer.material.SetColor("_TintColor", gaugeColor);
		
		//
		// Horse Gauge
		//
		
		float horsePoints = Instance.mHorsePoints;
		float horseGauge = horsePoints / Instance.mHorsePointsMax;
		msGoHorseGauge.transform.localScale = new Vector3(horseGauge, 1, 1);
		
		// Exact equality holds because GainHorsePoint clamps to the max; the glow and both
		// particle objects show only when full.
		bool isGaugeFull = Instance.mHorsePoints == Instance.mHorsePointsMax;
		msGoHorseGaugeLightRenderer.enabled = isGaugeFull;
		msGoHorseGaugeLightP1.SetActive(isGaugeFull);
		msGoHorseGaugeLightP2.SetActive(isGaugeFull);

		//
		// Rune
		//
		msGoRuneDoubler.GetComponent<Renderer>().enabled = RuneDoublerActive;
		// Shows the spendable rune count, not the lifetime total.
		msGoRuneTextMesh.text = RuneCount.ToString();
		
		//
		// Life
		//
		
		msGoLifeTextMesh.text = Instance.mLifePoints.ToString();
	}
	
	public static int GetCurrentMaxHitLevel()
	{
		return Mathf.Min(Instance.mCurrentLevel, 5);
	}
	
	/// <summary>
	/// Grows by one every two levels: level 1 gives 2, level 4 gives 4.
	/// </summary>
	public static int GetCurrentMaxConsecutiveHits()
	{
		return 2 + Instance.mCurrentLevel / 2;
	}
	
	public static void ResetComboHit()
	{
		if (Instance.mEnnemyConsecutivePerfectCount > 0)
		{
			Instance.mEnnemyConsecutivePerfectCount = 0;
		}
	}
	
	/// <summary>
	/// Clears every enemy through Ennemy.KillAll, then sets the run distance directly without
	/// touching MaxDistance or the lifetime totals.
	/// </summary>
	public static void DebugSetDistance(float d)
	{
		Ennemy.KillAll();
		Instance.mDistance = d;
	}
	
	/// <summary>
	/// Zeroes every persisted key, then reloads so the static levels and instance fields match the
	/// zeroed values.
	/// </summary>
	public static void ResetAllProgressionAndStats()
	{
		PlayerPrefs.SetInt("LevelBonusDistance", 0);
		PlayerPrefs.SetInt("LevelBonusRange", 0);
		PlayerPrefs.SetInt("LevelBonusLife", 0);
		
		PlayerPrefs.SetInt("RuneCount", 0);
		PlayerPrefs.SetFloat("MaxDistance", 0);
		PlayerPrefs.SetInt("TotalGainRuneCount", 0);
		PlayerPrefs.SetInt("TotalEnnemyDeadCount", 0);
		PlayerPrefs.SetInt("TotalHitCount", 0);
		PlayerPrefs.SetInt("TotalPerfectCount", 0);
		PlayerPrefs.SetInt("TotalDistanceCount", 0);
		
		ReadProgressFromDisk();
	}
	
	/// <summary>
	/// Reads the lifetime rune total before the reset wipes it, then grants it back, so both the
	/// spendable count and the new lifetime total equal all runes ever gained.
	/// </summary>
	public static void ReclaimAllCoinsAndResetProgress()
	{
		int totalrunes = TotalGainRuneCount;
		ResetAllProgressionAndStats();
		GainRunes(totalrunes);
	}
	
	/// <summary>
	/// Clamped at the maximum: healing 2 at 2 of 3 leaves 3.
	/// </summary>
	public static void GainLife(float amount)
	{
		Instance.mLifePoints = Instance.mLifePoints + amount;
		if (Instance.mLifePoints > Instance.mLifePointsMax)
			Instance.mLifePoints = Instance.mLifePointsMax;
	}
	
	public static void EmptyHorsePoints()
	{
		Instance.mHorsePoints = 0;
	}

	public static bool HorseIsReady { get { return Instance.mHorsePoints == Instance.mHorsePointsMax; } }
	
	/// <summary>
	/// Clamping to the max keeps the equality checks in HorseIsReady and the gauge glow reachable.
	/// </summary>
	public static void GainHorsePoint(float amount)
	{
		Instance.mHorsePoints = Instance.mHorsePoints + amount;
		if (Instance.mHorsePoints > Instance.mHorsePointsMax)
			Instance.mHorsePoints = Instance.mHorsePointsMax;
	}
	
	public static void MissedHit()
	{
		Instance.mMissedHitCount++;
	}
	
	/// <summary>
	/// Life above the max, such as the initial 10 before Configure, is first cut to max, then one
	/// point is lost; at 0 or below the game loop switches to its dead state.
	/// </summary>
	public static void PlayerHit()
	{
		Instance.mPlayerHitCount++;
		if(Instance.mLifePoints > Instance.mLifePointsMax)
            Instance.mLifePoints = Instance.mLifePointsMax;
		Instance.mLifePoints--;

		if (Instance.mLifePoints <= 0)
		{
			GameLoop.Instance.ChangeState(GameLoop.Instance.DeadGameState);
		}
	}
	
	/// <summary>
	/// Adds to both spendable and lifetime counts and writes both to PlayerPrefs at once.
	/// </summary>
	public static void GainRunes(int amount)
	{
		Instance.mRuneCount += amount;
		Instance.mTotalGainRuneCount += amount;
		
		PlayerPrefs.SetInt("RuneCount", Instance.mRuneCount);
		PlayerPrefs.SetInt("TotalGainRuneCount", Instance.mTotalGainRuneCount);
	}

	public static bool RuneDoublerActive { get { return Instance.mEnnemyConsecutivePerfectCount >= Instance.PerfectRunesDoubler; } }
	
	/// <summary>
	/// The multiplier uses the doubler state before this hit counts: a perfect hit gives 2 runes, 4
	/// with the doubler, and may add a horse point when gainHorse is set; any other hit gives 1 or
	/// 2, picks a praise word and ends the combo.
	/// </summary>
	public static void EnnemyHit(bool perfect, bool gainHorse)
	{  
		Instance.mEnnemyHitCount ++;


		int mul = RuneDoublerActive ? 2 : 1;

		if (perfect)
		{
			Instance.mTotalPerfectCount++;
			PlayerPrefs.SetInt("TotalPerfectCount", Instance.mTotalPerfectCount);
			
			GainRunes(2 * mul);
			if (gainHorse)
				GainHorsePoint(1);
			
			// MaxCombo tracks the best streak of this run.
			Instance.mEnnemyConsecutivePerfectCount++;
			if (Instance.mEnnemyConsecutivePerfectCount > Instance.mMaxCombo)
				Instance.mMaxCombo = Instance.mEnnemyConsecutivePerfectCount;

			msPerfectZoom = 2;
		}
		else
		{
			GainRunes(1 * mul);

			mLastNoPerfectWord = NoPerfectWords[UnityEngine.Random.Range(0, NoPerfectWords.Length)];

			ResetComboHit();
			msNoPerfectZoom = 2;
		}
	}
	
	/// <summary>
	/// The run and lifetime counters move together; only the lifetime one is saved.
	/// </summary>
	public static void EnnemyDead()
	{
		Instance.mEnnemyDeadCount++;
		Instance.mTotalEnnemyDeadCount++;
		PlayerPrefs.SetInt("TotalEnnemyDeadCount", Instance.mTotalEnnemyDeadCount);
	}
	
	public static void Hit()
	{
		Instance.mHitCount ++;
		Instance.mTotalHitCount ++;
		PlayerPrefs.SetInt("TotalHitCount", Instance.mTotalHitCount);
	}
	
	/// <summary>
	/// Ignored while distance is frozen. The lifetime distance counts whole-meter crossings only:
	/// going from 9.8 to 10.3 adds 1, and PlayerPrefs is written only then. MaxDistance is saved
	/// whenever the run passes it.
	/// </summary>
	public static void Move (float dist)
	{
		if (!mFreezeDistance)
		{
			float oldDist = Instance.mDistance;
			Instance.mDistance += dist;
			
			int oldInt = (int)(oldDist);
			int newInt = (int)(Instance.mDistance);
			if (oldInt != newInt)
			{
				Instance.mTotalDistanceCount += (int)(Instance.mDistance) - (int)(oldDist);
				PlayerPrefs.SetInt("TotalDistanceCount", Instance.mTotalDistanceCount);
			}
			
			if (Instance.mDistance > Instance.mMaxDistance)
			{
				Instance.mMaxDistance = Instance.mDistance;
				PlayerPrefs.SetFloat("MaxDistance", Instance.mMaxDistance);
			}
			
			UpdateDistanceText();
		}
	}
	
	/// <summary>
	/// Lifetime totals loaded by ReadProgressFromDisk and saved as they change.
	/// </summary>
	int mTotalPerfectCount;
	int mTotalEnnemyDeadCount;
	int mTotalHitCount;
	int mTotalDistanceCount;
	int mTotalGainRuneCount;
	
	/// <summary>
	/// PlayerPrefs returns 0 for missing keys, so with no saved data every level and total starts
	/// at zero.
	/// </summary>
	public static void ReadProgressFromDisk()
	{
		LevelBonusDistance = PlayerPrefs.GetInt("LevelBonusDistance");
		LevelBonusRange = PlayerPrefs.GetInt("LevelBonusRange");
		LevelBonusLife = PlayerPrefs.GetInt("LevelBonusLife");

		Instance.mRuneCount = PlayerPrefs.GetInt("RuneCount");	
		Instance.mMaxDistance = PlayerPrefs.GetFloat("MaxDistance");	
		Instance.mTotalGainRuneCount = PlayerPrefs.GetInt("TotalGainRuneCount");
		Instance.mTotalEnnemyDeadCount = PlayerPrefs.GetInt("TotalEnnemyDeadCount");
		Instance.mTotalHitCount = PlayerPrefs.GetInt("TotalHitCount");	
		Instance.mTotalPerfectCount = PlayerPrefs.GetInt("TotalPerfectCount");	
		Instance.mTotalDistanceCount = PlayerPrefs.GetInt("TotalDistanceCount");	
	}

	// Use this for initialization
	void Start () 
	{
		// A second instance logs an error and pauses the editor, then replaces the first anyway.
		if (Instance != null)
		{
			Debug.LogError("Double stats instance");
			Debug.Break();
		}
		Instance = this;
		
		// Writes PaidVersion as 1 on every start.
		PlayerPrefs.SetInt("PaidVersion", 1);
		
		// Must follow the Instance assignment, because ReadProgressFromDisk writes through it.
		ReadProgressFromDisk();
	}
	
	/// <summary>
	/// Resets the statics that outlive the instance: level-up subscribers, upgrade levels, and the
	/// pause, freeze and win flags; it also calls FuzzyMove.ForcePos(-1), then clears Instance.
	/// </summary>
	void OnDestroy()
	{
		OnLevelUp = null;
		
		LevelBonusDistance = 0;
		LevelBonusRange = 0;
		LevelBonusLife = 0;
		
		mPaused = false;
		mFreezeDistance = false;
		mWinGame = false;
		FuzzyMove.ForcePos(-1);
		
		Instance = null;
	}
	
	// Update is called once per frame
	void Update () {
		// HUD refresh runs only between OnHudCreated and OnHudDestroying.
		if (msHudInstanciated) UpdateComboText();
	}
	
	/// <summary>
	/// Restores per-run values to their field initial values; lifetime totals, upgrade levels and
	/// static flags are untouched, and the rune count and MaxDistance are zeroed in memory without
	/// a PlayerPrefs write.
	/// </summary>
	public static void GameEndReset() {		
		Instance.mPlayerHitCount = 0;
		Instance.mMissedHitCount = 0;
		Instance.mEnnemyHitCount = 0;
		Instance.mRuneCount = 0;
		Instance.mMaxDistance = 0;
		Instance.mEnnemyConsecutivePerfectCount = 0;
		Instance.mEnnemyDeadCount = 0;
		Instance.mHitCount = 0;
		Instance.mLifePoints = 10;
		Instance.mLifePointsDisplay = 10;
		Instance.mLifePointsMax = 3;
		Instance.mHorsePoints = 0;
		Instance.mHorsePointsMax = 6;
		Instance.mCurrentLevel = 1;
		Instance.mDistance = 0;
		Instance.mMaxCombo = 0;
	}
}
