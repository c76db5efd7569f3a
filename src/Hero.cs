/*
 * Drives the player each frame. It advances the run distance in Stats and turns taps, clicks or
 * keypad keys into a swing of one power type. A swing damages living enemies of that type inside
 * the hit zone along z. With no swing, an enemy reaching the enemy zone hurts the hero unless the
 * hero is invincible. A timed horse power hides the hero sprites, kills enemies that reach the
 * enemy zone and collects bonuses without swings. The hero, weapon and element sheets animate
 * together by looking up the same animation name on each one.
 */
using UnityEngine;
using System.Collections.Generic;


public class Hero : MonoBehaviour
{
	/// <summary>
	/// Hit zones are ranges of z distance from the hero's position, offset by half its z scale, to
	/// a target. A target is reached when the distance lies strictly between Min and Max. The
	/// perfect range marks a perfect hit.
	/// </summary>
	public float 		HitZoneMin = -10.0f;
	public float 		HitZoneMax = 10.0f;
	public float 		HitZonePerfectMin = -10.0f;
	public float 		HitZonePerfectMax;
	/// <summary>
	/// Unlike the hit zones, the enemy zone is measured from the hero's position without the
	/// half-scale offset.
	/// </summary>
	public float 		EnnemyZoneMin = 10.0f;
	public float 		EnnemyZoneMax = 20.0f;
	public float		InvincibilityOnHitTime = 1.0f;
	public float		PerfectPlaneMaxScale = 2;
	public float 		HorsePowerDuration = 5.0f;
	public float		HorsePowerSpeedFactor = 3.0f;
	public float 		GracePeriodGotWeapon = 2.0f;
	public float 		GracePeriodLevelup = 3.0f;
	public bool	 		InfiniteSuccessiveHit = false;
	public float		LifePointsMax = 10;
	public float		HorsePointsMax = 20;
	public float		Speed = 5;
	public LookCamera	SpriteHero;
	public LookCamera	SpriteWeapon;
	public LookCamera	SpriteElement;
	public string		RunAnim;
	public string		HitAnim1;
	public string		HitAnim2;
	public string		HitAnim3;
	public string		HitAnim4;
	public string		HitAnim5;
	public GameObject	PerfectPlane;
	public GameObject	SpriteElementParentPlane;
	public GameObject	WeaponFx;
	public GameObject	EnnemyHitFx;
	public GameObject	EnnemyHitPerfectFx;
	public GameObject	EnnemyDeadFx;
	public GameObject	HeroHitFx;
	public GameObject[]	HeroSwingFx;
	public GameObject	HealthBonusOnObjectFx;
	public GameObject	HealthBonusOnHeroFx;	
	public GameObject	MeshHorsePower;
	public GameObject	HorseSpriteSheet;
	public GameObject	HorseSpawnFx;
	public GameObject	HorseDespawnFx;
	
	public bool	HorsePowerActive
	{
		get
		{
			return mHorsePowerTimeLeft > 0.0f;
		}
	}

	bool IsInvincible
	{
		get
		{
			return mInvincibleTime > 0;
		}
	}

	float				mHorsePowerTimeLeft;
	Sprite 				mCharacterSprite;
	Sprite 				mWeaponSprite;
	Sprite 				mElementSprite;
	/// <summary>
	/// Loaded sheets in the order hero, weapon, element, skipping missing ones. Index 0 receives
	/// the caller's completion delegate.
	/// </summary>
	Sprite[]			mSprites;
	UVAnimation			mRunAnim;
	int					mConsecutiveHits = 0;
	UVAnimation[]		mHitAnims = new UVAnimation[5];
	Vector2				mTouchDownPosition = Vector2.zero;
	/// <summary>
	/// Index of the last hit animation played, so the next swing can pick a different one. It is -1
	/// before the first swing.
	/// </summary>
	int					mCurrentHitAnim = -1;
	float				mInvincibleTime = 0.0f;
	float				mGracePeriodLeft = 0.0f;
	PowerType			mLoadedPowerType = PowerType.None;
	
	/// <summary>
	/// Completion handler for swings: puts every sheet back on the run animation.
	/// </summary>
	void 	AnimCompleteBackToIdle(Sprite s)
	{
		PlayOrContinueAnim(mRunAnim, null);
	}
	/// <summary>
	/// Completion handler for the secondary sheets, which are hidden when their animation ends.
	/// </summary>
	void 	AnimCompleteHideIt(Sprite s)
	{
		s.hidden = true;
	}
		
	/// <summary>
	/// The animation is looked up by name on every sheet, because each sheet holds its own
	/// animation objects.
	/// </summary>
	void 	SetAnimLoops(UVAnimation anim)
	{
		foreach (var sprite in mSprites)
		{
			var a = sprite.FindAnim(anim.name);
			if (a != null)
			{
				a.loopCycles = -1;
			}
		}
	}
	/// <summary>
	/// A sheet without an animation of this name is paused and hidden, so only the layers drawn for
	/// the animation stay visible.
	/// </summary>
	void 	PlayOrContinueAnim (UVAnimation anim, Sprite.AnimCompleteDelegate del)
	{
		mSprites[0].SetAnimCompleteDelegate(del);
		for (int i = 1; i < mSprites.Length; i++)
		{
			mSprites[i].SetAnimCompleteDelegate(AnimCompleteHideIt);
		}
		foreach (var sprite in mSprites)
		{
			var subAnim = sprite.FindAnim(anim.name);
			if (subAnim != null)
			{
				sprite.hidden = false;
				sprite.PlayOrContinueAnim(subAnim);
			}
			else
			{
				sprite.PauseAnim();
				sprite.hidden = true;
			}
		}
	}
	/// <summary>
	/// Uses the same layering as PlayOrContinueAnim but calls each sprite's PlayAnim. It is used
	/// for swings.
	/// </summary>
	void 	PlayAnim (UVAnimation anim, Sprite.AnimCompleteDelegate del)
	{
		mSprites[0].SetAnimCompleteDelegate(del);
		for (int i = 1; i < mSprites.Length; i++)
		{
			mSprites[i].SetAnimCompleteDelegate(AnimCompleteHideIt);
		}
		foreach (var sprite in mSprites)
		{
			var subAnim = sprite.FindAnim(anim.name);
			if (subAnim != null)
			{
				sprite.hidden = false;
				sprite.PlayAnim(subAnim);			
			}
			else
			{
				sprite.PauseAnim();
				sprite.hidden = true;
			}
		}
	}

	void 	OnDestroy ()
	{
		if (SpriteHero != null)
		{
			SpriteHero.DestroySprite();
		}
		if (SpriteWeapon != null)
		{
			SpriteWeapon.DestroySprite();
		}
		if (SpriteElement != null)
		{
			SpriteElement.DestroySprite();
		}
	}

	public void LoadSpriteSheets()
	{
		string heroSheet = HeroWeaponDef.Instance.GetHeroSpriteSheet(Stats.CurrentLevel);
		mCharacterSprite = SpriteHero.ReloadSprite(heroSheet);

		string weaponSheet = HeroWeaponDef.Instance.GetWeaponSpriteSheet(Stats.CurrentLevel);
		mWeaponSprite = SpriteWeapon.ReloadSprite(weaponSheet);

		string elementSheet = HeroWeaponDef.Instance.GetElementSpriteSheet(Stats.CurrentLevel);
		mElementSprite = SpriteElement.ReloadSprite(elementSheet);
		
		LoadSpriteFromSheets();
	}

	/// <summary>
	/// Must run after any sheet reload, because mSprites and the animation fields point at the
	/// loaded Sprite objects. It ends by restarting the run animation.
	/// </summary>
	public void LoadSpriteFromSheets()
	{
		List<Sprite> spriteList = new List<Sprite>();
		if (mCharacterSprite != null)
		{
			spriteList.Add(mCharacterSprite);
		}
		if (mWeaponSprite != null)
		{
			spriteList.Add(mWeaponSprite);
		}
		if (mElementSprite != null)
		{
			spriteList.Add(mElementSprite);
		}

		mSprites = spriteList.ToArray();

		// animations are shared between sprite sheets
		if (mCharacterSprite != null)
		{
			// Hit and run animations come from the hero sheet only. The other sheets are matched
			// to them by name.
			mHitAnims[0] = mCharacterSprite.FindAnim(HitAnim1);
			mHitAnims[1] = mCharacterSprite.FindAnim(HitAnim2);
			mHitAnims[2] = mCharacterSprite.FindAnim(HitAnim3);
			mHitAnims[3] = mCharacterSprite.FindAnim(HitAnim4);
			mHitAnims[4] = mCharacterSprite.FindAnim(HitAnim5);
			mRunAnim = mCharacterSprite.FindAnim(RunAnim);
			if (mWeaponSprite != null)
			{
				mRunAnim = mCharacterSprite.FindAnim(RunAnim);
			}
			SetAnimLoops(mRunAnim);
			PlayOrContinueAnim(mRunAnim, null);
		}
	}
	// Use this for initialization
	void Start () 
	{
		// load initial element sprite sheet
		LoadElementSpriteSheet(PowerType.Neutral);
		Stats.Configure(LifePointsMax, HorsePointsMax);
		Stats.Move(Stats.GetLevelBonusDistanceEffect(Stats.LevelBonusDistance));
		ApplyScaleToElement();
	}

	// scale element to account for range bonus
	public void 			ApplyScaleToElement ()
	{
		// The range bonus widens the outer and perfect hit zones by a tenth of the percent above
		// 100, so a total of 120 adds 2 to each. Both planes are then scaled from 1 toward
		// PerfectPlaneMaxScale by the share of the level-5 range effect reached. If that effect
		// were 150, range would be 50, a total of 120 would give 0.4, and with the default maximum
		// of 2 the scale would be 1.4.
		float totalScale = Stats.GetLevelBonusRangeEffect(Stats.LevelBonusRange);

		// get element size change
		float elementSizeChange = (totalScale - 100) / 100 * 10;

		// apply element size change
		HitZoneMax += elementSizeChange;
		HitZonePerfectMax += elementSizeChange;

		// apply perfect hit plane scale change
		float range = (Stats.GetLevelBonusRangeEffect(5) - 100);
		float percentMax = (totalScale - 100)/range;
		float growValue = 1 + (PerfectPlaneMaxScale - 1) * percentMax;
		PerfectPlane.transform.localScale = new Vector3(growValue, growValue, growValue);
		SpriteElementParentPlane.transform.localScale = new Vector3(growValue, growValue, growValue);
	}
	
	/// <summary>
	/// Keeps whichever grace time is longer and clears all enemies now. Update then keeps clearing
	/// them every frame until the time runs out.
	/// </summary>
	void 	StartGracePeriod (float period)
	{
		mGracePeriodLeft = Mathf.Max(mGracePeriodLeft, period);
		Ennemy.KillAll();
	}
	
	/// <summary>
	/// Editor view of the zones, each drawn as a segment along -z at its own height: the hit zone
	/// in yellow, the perfect zone in green and the enemy zone in red.
	/// </summary>
	void 	OnDrawGizmos ()
	{
		Gizmos.color = Color.green;
		float zoff = -0.5f * transform.localScale.z;
		Debug.DrawLine(transform.position + new Vector3(0, 5, zoff - HitZoneMin), transform.position + new Vector3(0, 5, zoff - HitZoneMax), Color.yellow);
		Debug.DrawLine(transform.position + new Vector3(0, 4, zoff - HitZonePerfectMin), transform.position + new Vector3(0, 4, zoff - HitZonePerfectMax), Color.green);
		Debug.DrawLine(transform.position + new Vector3(0, 8, -EnnemyZoneMin), transform.position + new Vector3(0, 8, -EnnemyZoneMax), Color.red);
	}

	public void 	LoadElementSpriteSheet (PowerType hitType)
	{
		// Records the type so that Update reloads sheets only when a swing changes it. Only the
		// element sheet depends on the type; the hero and weapon sheets are fixed.
		mLoadedPowerType = hitType;

		// load player hero sprite sheet
		string heroSheet = "Hero_BigSword";
		mCharacterSprite = SpriteHero.ReloadSprite(heroSheet);
		// load player weapon sprite sheet
		string weaponSheet = "Weapon_BigSword";
		if (SpriteWeapon != null)
			mWeaponSprite = SpriteWeapon.ReloadSprite(weaponSheet);

		// load player element sprite sheet based on current power type
		string elementSheet = string.Empty;
		if (hitType == PowerType.Neutral)
		{
			elementSheet = "Element_BigSword_Neutral";
		}
		if (hitType == PowerType.Earth)
		{
			elementSheet = "Element_BigSword_Earth";
		}
		if (hitType == PowerType.Electricity)
		{
			elementSheet = "Element_BigSword_Light";
		}
		if (hitType == PowerType.Fire)
		{
			elementSheet = "Element_BigSword_Fire";
		}
		mElementSprite = SpriteElement.ReloadSprite(elementSheet);
		LoadSpriteFromSheets();
	}

	/// <summary>
	/// Runs the horse for HorsePowerDuration seconds. It spends all horse points, applies the horse
	/// speed factor and swaps the hero sprites for the horse objects.
	/// </summary>
	void 	BringTheHorse ()
	{
		mHorsePowerTimeLeft = HorsePowerDuration;
		MeshHorsePower.SetActive(true);
		HorseSpriteSheet.SetActive(true);
		Stats.EmptyHorsePoints();
		Stats.SetHorseSpeedFactor(HorsePowerSpeedFactor);
		if (SpriteElement != null)
		{
			SpriteElement.gameObject.SetActive(false);
		}
		if (SpriteHero != null)
		{
			SpriteHero.gameObject.SetActive(false);
		}
		if (SpriteWeapon != null)
		{
			SpriteWeapon.gameObject.SetActive(false);
		}
		FxSystem.PlayFx(HorseSpawnFx);
	}

	/// <summary>
	/// Reverses BringTheHorse, restores a speed factor of 1, restarts the run animation and clears
	/// all enemies.
	/// </summary>
	void 	KillTheHorse ()
	{
		mHorsePowerTimeLeft = 0;
		MeshHorsePower.SetActive(false);
		HorseSpriteSheet.SetActive(false);
		Stats.SetHorseSpeedFactor(1);
		if (SpriteElement != null)
		{
			SpriteElement.gameObject.SetActive(true);
		}
		if (SpriteHero != null)
		{
			SpriteHero.gameObject.SetActive(true);
		}
		if (SpriteWeapon != null)
		{
			SpriteWeapon.gameObject.SetActive(true);
		}
		PlayOrContinueAnim(mRunAnim, null);
		FxSystem.PlayFx(HorseDespawnFx);
		Ennemy.KillAll();
	}
	
	/// <summary>
	/// Nothing runs once the game is won. Timers and distance advance only while unpaused, but
	/// input is still read while paused so that a tap can unpause.
	/// </summary>
	void 	Update ()
	{
		if (Stats.IsWinGame)
			return;
			
		if (Debug.isDebugBuild)
		{
			if (Input.GetKey(KeyCode.R))
			{
				Stats.GainRunes(1000);
			}
			if (Input.GetKey(KeyCode.D))
			{
				Stats.Move(Time.deltaTime * 100);
			}
			if (Input.GetKeyDown(KeyCode.T))
			{
				HeroHit();
			}
			if (Input.GetKeyDown(KeyCode.H))
			{
				Stats.GainHorsePoint(10);
			}
			if (Input.GetKeyDown(KeyCode.L))
			{
				Stats.GainLife(10);
			}
		}
			
		if (!Stats.Paused)
		{
			
			if ( mGracePeriodLeft > 0.0f)
			{
				mGracePeriodLeft -= Time.deltaTime;
				Ennemy.KillAll();
			}

			if (HorsePowerActive)
			{
				mHorsePowerTimeLeft -= Time.deltaTime;
				if (mHorsePowerTimeLeft <= 0)
				{
					KillTheHorse();
				}
			}
			
			// Distance grows by Speed per second, scaled by Stats.GlobalSpeedFactor.
			Stats.Move(Speed * Time.deltaTime * Stats.GlobalSpeedFactor);
		}
		
		int anim_count = mHitAnims.Length;
		int maxConsecutiveHits = Stats.GetCurrentMaxConsecutiveHits();

		float zoff = -0.5f * transform.localScale.z;
		
		PowerType hitPowerType = PowerType.None;

		// A new touch, a left click or keypad 0 to 3 counts as a swing request. The keypad keys
		// set the power type directly, without a raycast.
		if (
			(Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began) 
			|| Input.GetKeyDown(KeyCode.Keypad0) 
			|| Input.GetKeyDown(KeyCode.Keypad1)
			|| Input.GetKeyDown(KeyCode.Keypad2)
			|| Input.GetKeyDown(KeyCode.Keypad3)
			|| Input.GetKeyDown(KeyCode.Mouse0)
			)
		{
			// update debug current powertype
			if (Input.GetKeyDown(KeyCode.Keypad0))
			{
				hitPowerType = PowerType.Neutral;
			}
			if (Input.GetKeyDown(KeyCode.Keypad1))
			{
				hitPowerType = PowerType.Earth;
			}
			if (Input.GetKeyDown(KeyCode.Keypad2))
			{
				hitPowerType = PowerType.Electricity;
			}
			if (Input.GetKeyDown(KeyCode.Keypad3))
			{
				hitPowerType = PowerType.Fire;
			}
			
			// get touch position
			if ((Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began) || Input.GetKeyDown(KeyCode.Mouse0))
			{
				// Starts from the first touch, or from zero without one. On a click, x and y are
				// replaced by the mouse position.
				Vector3 touchPosition = Input.touchCount > 0 ? (Vector3)Input.GetTouch(0).position : Vector3.zero;
				if (Input.GetKeyDown(KeyCode.Mouse0))
				{
					touchPosition.x = Input.mousePosition.x;
					touchPosition.y = Input.mousePosition.y;
				}
				
				Ray ray = Camera.main.ScreenPointToRay (touchPosition);
				RaycastHit hit;
				if (Physics.Raycast (ray, out hit))
				{
					
					GameObject hitObject = hit.collider.gameObject;
					string name = hitObject.name;
					// The element planes and the horse plane respond only while the horse is
					// inactive. The plane's name selects the power type.
					if (!HorsePowerActive)
					{
						if (name == "PlaneNeutral")
						{
							hitPowerType = PowerType.Neutral;
						}
						if (name == "PlaneEarth")
						{
							hitPowerType = PowerType.Earth;
						}
						if (name == "PlaneElectricity")
						{
							hitPowerType = PowerType.Electricity;
						}
						if (name == "PlaneFire")
						{
							hitPowerType = PowerType.Fire;
						}
						if (hitPowerType != PowerType.None)
						{
							Bouncer.BounceGo(hitObject);
						}
						// Requires Stats.HorseIsReady. The horse can be called while paused, in
						// which case the game unpauses first.
						if (name == "PlaneHorse" && Stats.HorseIsReady)
						{
							Bouncer.BounceGo(hitObject);
							if (Stats.Paused)
							{
								Stats.PauseUnpause();
							}
							BringTheHorse();
						}
					}
					
					if (name == "DebugDistance")
					{
						Stats.Move(100);
					}
					if (name == "DebugTp500")
					{
						Stats.DebugSetDistance(490);
					}
					if (name == "DebugTp2000")
					{
						Stats.DebugSetDistance(1990);
					}
					if (name == "DebugTp4000")
					{
						Stats.DebugSetDistance(3990);
					}
					if (name == "DebugTp6000")
					{
						Stats.DebugSetDistance(5990);
					}
					if (name == "DebugTp8000")
					{
						Stats.DebugSetDistance(7990);
					}
					if (name == "DebugTp10000")
					{
						Stats.DebugSetDistance(9990);
					}
					// Tapping an element plane while paused also unpauses. Because hitPowerType
					// stays set, the swing below still happens.
					if (name == "PlanePause" || (Stats.Paused && hitPowerType != PowerType.None))
					{
						Bouncer.BounceGo(hitObject);
						Stats.PauseUnpause();
					}
					if (name == "DebugMoney")
					{
						Stats.GainRunes(100);
					}
				}
					
			}
		
			
		}
		
		// hitPowerType stays None unless a keypad key or an element plane chose a type, so other
		// taps never swing.
		if (hitPowerType != PowerType.None)
		{
			// switch player powertype
			if (mLoadedPowerType != hitPowerType)
			{
				LoadElementSpriteSheet(hitPowerType);
			}
			
			// update touch position
			if (Input.touchCount > 0)
			{
				mTouchDownPosition = Input.touches[0].position;
			}
			else
			{
				mTouchDownPosition.Set(Input.mousePosition.x, Input.mousePosition.y);
			}
			// Stored as a fraction of the screen: x = 540 on a screen 1080 pixels wide gives 0.5.
			mTouchDownPosition.x /= Screen.width;
			mTouchDownPosition.y /= Screen.height;
			
			// hit
			if (mConsecutiveHits == maxConsecutiveHits && mCharacterSprite.CurAnim == mRunAnim)
			{
				// Once the combo limit is reached, swings stay locked until the hero sprite is
				// back on the run animation, which AnimCompleteBackToIdle restores when a swing
				// ends.
				mConsecutiveHits = 0; // unlock after full rotation
			}
			
			if (!HorsePowerActive)
			{
				if (mConsecutiveHits < maxConsecutiveHits || InfiniteSuccessiveHit)
				{
					Stats.Hit();
					mConsecutiveHits++;
					
					int rand;
					int count = 100;
					// Draws a random hit animation different from the previous one. It gives up
					// after 101 draws, so a single animation cannot trap the loop.
					do
					{
						rand = Random.Range(0, anim_count);
						if (count-- == 0)
							break;
					} while (rand == mCurrentHitAnim);
					
					
					
					mCurrentHitAnim = rand;
					
					UVAnimation toPlay = mHitAnims[mCurrentHitAnim];
					
					PlayAnim(toPlay, AnimCompleteBackToIdle);
					
					bool bHitEnnemy = false;
					bool bPerfectHit = false;
					
					bool bHitSomething = false;
					// The first pass only decides whether any matching enemy is in range and
					// whether any is in the perfect range. It stops at the first perfect one.
					foreach (var ennemie in Ennemy.GlobalList)
					{
						if (ennemie.IsLiving && ennemie.PowerType == hitPowerType)
						{
							float dist = transform.position.z + zoff - ennemie.gameObject.transform.position.z;
							if (dist > HitZoneMin && dist < HitZoneMax)
							{
								bHitSomething = true;
								bool thisIsPerfect = (dist > HitZonePerfectMin && dist < HitZonePerfectMax);
								if (thisIsPerfect)
								{
									bPerfectHit = true;
									break;
								}
							}
						}
					}
					if (bHitSomething)
					{
						if (bPerfectHit)
						{
							FxSystem.PlayFxAt(EnnemyHitPerfectFx, transform.position);
						}
						
						// The second pass hits every matching enemy in range using the shared
						// perfect flag, so one perfect target makes every hit of this swing
						// perfect. A true result from Hit plays the death effect.
						foreach (var ennemie in Ennemy.GlobalList)
						{
							if (ennemie.IsLiving && ennemie.PowerType == hitPowerType)
							{
								float dist = transform.position.z + zoff - ennemie.gameObject.transform.position.z;
								if (dist > HitZoneMin && dist < HitZoneMax)
								{
									Stats.EnnemyHit(bPerfectHit, true);
									if (ennemie.Hit(1, bPerfectHit))
									{
										FxSystem.PlayFxAt(EnnemyDeadFx, ennemie.gameObject.transform.position);
									}
									
									bHitEnnemy = true;
									
									FxSystem.PlayFxAt(EnnemyHitFx, ennemie.gameObject.transform.position);
								}
							}
						}
						
					}
					// Bonuses in range also count as a hit, so a swing that reaches only a bonus
					// is not recorded as a miss.
					CheckBonusHit(ref bHitEnnemy);
					
					// play element particles
					string particleEffect = HeroWeaponDef.Instance.GetParticleEffect(Stats.CurrentLevel);
					if (particleEffect != string.Empty)
					{
						FxSystem.PlayFx(GameObject.Find(particleEffect));
					}
					
					// play weapon particles based on current power type we swung
					if ((int)hitPowerType < HeroSwingFx.Length)
					{
						GameObject hitFx = HeroSwingFx[(int)hitPowerType];
						FxSystem.PlayFx(hitFx);
					}
					
					if (!bHitEnnemy)
					{
						Stats.MissedHit();
					}
					else
					{
						FxSystem.PlayFx(WeaponFx);
					}
				}
			}
		}
		else // no moves
		{
			if (!Stats.Paused)
			{
				// With no swing, the first living enemy inside the enemy zone either dies to the
				// horse or hurts the hero. The break limits this to one enemy per frame, even
				// while the hero is invincible.
				foreach (var ennemie in Ennemy.GlobalList)
				{
					if (ennemie.IsLiving)
					{
						float dist = transform.position.z - ennemie.gameObject.transform.position.z;
						if (dist > EnnemyZoneMin && dist < EnnemyZoneMax)
						{
							if (HorsePowerActive)
							{
								Stats.EnnemyHit(true, false);
								ennemie.Kill();
								FxSystem.PlayFxAt(EnnemyDeadFx, ennemie.gameObject.transform.position);
							}
							else
							{
								if (!IsInvincible)
								{
									HeroHit();
								}
							}
							break;
						}
					}
				}
			}
			// While the horse runs, bonuses in range are collected every frame without a swing.
			// The flag passed in is not read afterwards.
			if (HorsePowerActive)
			{
				bool b = true;
				CheckBonusHit(ref b);
			}
		}

		if (!Stats.Paused)
		{
			if (IsInvincible)
			{
				mInvincibleTime -= Time.deltaTime;
			}
		}
		Color newColor = RenderSettings.ambientLight;
		if (mInvincibleTime > 0.0f)
		{
			
			// During invincibility the sprite alternates red and white every 0.1 s of Time.time.
			// Otherwise it takes the ambient light colour.
			newColor = (int)((Time.time)*10)%2 == 0 ? Color.red : Color.white;
		}
		if (mCharacterSprite != null)
		{
			mCharacterSprite.SetColor(newColor);
		}
	}

	/// <summary>
	/// Hits each living bonus within the hit zone and sets the caller's flag for any bonus in
	/// range, whether or not Hit returned true. A health bonus whose Hit returns true grants its
	/// amount as life and plays two effects.
	/// </summary>
	public void 	CheckBonusHit (ref bool bHitSomething)
	{
		float zoff = -0.5f * transform.localScale.z;
		
		foreach (var bonus in Bonus.GlobalList)
		{
			if (bonus.IsLiving)
			{
				float dist = transform.position.z + zoff - bonus.gameObject.transform.position.z;
				if (dist > HitZoneMin && dist < HitZoneMax)
				{
					if (bonus.Hit(1))
					{
						if (bonus.Type == BonusType.Health)
						{
							Stats.GainLife(bonus.BonusAmount);
							FxSystem.PlayFx(HealthBonusOnHeroFx);
							FxSystem.PlayFxAt(HealthBonusOnObjectFx, bonus.transform.position);
						}
					}
					bHitSomething = true;
				}
			}
		}
	}

	/// <summary>
	/// Records a player hit in Stats, resets the combo and starts InvincibilityOnHitTime seconds of
	/// invincibility. While that lasts, enemies in the enemy zone cause no damage.
	/// </summary>
	void 	HeroHit()
	{
		Stats.PlayerHit();
		Stats.ResetComboHit();
		mInvincibleTime = InvincibilityOnHitTime;
		FxSystem.PlayFx(HeroHitFx);
	}
}
