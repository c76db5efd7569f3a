/*
 * Runs a boss fight as a state machine: an intro cinematic, then an attack phase that loops
 * randomly chosen wave cinematics while enemies sent back into the boss cost it hit points, then
 * an outro cinematic, after which DestroyNow removes the boss's parent. While the boss exists it
 * freezes the Stats distance and pins FuzzyMove, and DestroyNow undoes both.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnnemyBoss : MonoBehaviour
{
	/// <summary>
	/// Each boss adds itself in Start and removes itself in OnDestroy, which lets DestroyAllNow
	/// reach every live boss.
	/// </summary>
	public static List<EnnemyBoss>		GlobalList = new List<EnnemyBoss>();

	private enum State
	{
		Intro,
		Attack,
		Outro,
	}

	public int		InitHp = 10;
	public float	HitZone = 8.0f;
	public float	ForceZoom01 = 0.5f;

	public CinematicPlayer	IntroCine;
	public CinematicPlayer 	OutroCine;
	public GameObject		Waves;
	public GameObject		HitFx;
	public GameObject		SpawnBulletFx;

	private State			mState;
	private Sprite			mSprite;
	private int				mHp;
	private int				mOldEnnemyCount;
	private CinematicPlayer[]	mWaveCines;
	private CinematicPlayer 	mCurrentWave;

	void 	Start ()
	{
		GlobalList.Add(this);
		mHp = InitHp;
		mWaveCines = Waves.GetComponentsInChildren<CinematicPlayer>();
		mSprite = GetComponent<LookCamera>().Sprite;

		if (mSprite == null)
		{
			Debug.Log("Cannot find boss spreadsheet");
			DestroyNow(); // cannot find the sprite
			return;
		}

		var irun = mSprite.FindAnim("run");
		if (irun != null)
		{
			irun.loopCycles = -1;
			mSprite.PlayOrContinueAnim("run");
		}

		IntroCine.StartCine();
		Stats.FreezeDistance();
		FuzzyMove.ForcePos(ForceZoom01);
	}

	void 	OnDestroy ()
	{
		GetComponent<LookCamera>().DestroySprite();
		GlobalList.Remove(this);
	}

	public static void 	DestroyAllNow ()
	{
		foreach (var enemy in GlobalList)
		{
			enemy.DestroyNow();
		}
	}

	public void Hit ()
	{
		FxSystem.PlayFxAt(HitFx, transform.position);
		mHp--;
		Debug.Log("Boss HP :" + mHp);
	}

	public void 	DestroyNow ()
	{
		// Destroys the parent object, so the boss must sit under a parent. ForcePos(-1) returns
		// FuzzyMove to its own oscillation.
		Destroy(transform.parent.gameObject);
		Stats.UnfreezeDistance();
		FuzzyMove.ForcePos(-1);
	}
		
	void Update ()
	{
		if (mState == State.Intro)
		{
			if (IntroCine.CineTime > IntroCine.TotalLength)
			{
				IntroCine.StopCine();				
				mState = State.Attack;
			}
		}
		else if (mState == State.Attack)
		{
			if (mCurrentWave == null)
			{
				// Integer Random.Range excludes the upper bound, so any index from 0 to Length-1
				// can be picked. A finished wave is cleared, and the next frame picks again.
				mCurrentWave = mWaveCines[Random.Range(0, mWaveCines.Length)];
				mCurrentWave.StartCine();
			}
			else if (mCurrentWave.CineTime > mCurrentWave.TotalLength)
			{
				mCurrentWave.StopCine();
				mCurrentWave = null;
			}

			foreach (var ennemy in Ennemy.GlobalList)
			{
				if (ennemy.IsLiving && ennemy.IsSentBack)
				{
					// Only enemies that are both living and sent back count. One within HitZone
					// along z is killed and costs one hit point.
					float distToBoss = transform.position.z - ennemy.gameObject.transform.position.z;
					if (Mathf.Abs(distToBoss) < HitZone)
					{
						ennemy.Kill();
						Hit();
					}
				}
			}

			// A rise in the global enemy count since the last frame plays the spawn effect at the
			// boss.
			var currentEnnemyCount = Ennemy.GlobalList.Count;
			if (currentEnnemyCount > mOldEnnemyCount)
			{
				FxSystem.PlayFxAt(SpawnBulletFx, transform.position);
			}
			mOldEnnemyCount = currentEnnemyCount;

			if (mHp <= 0)
			{
				mState = State.Outro;
				if (mCurrentWave != null)
				{
					mCurrentWave.StopCine();
					mCurrentWave = null;
				}
				OutroCine.StartCine();
			}
		}

		// This is a plain if rather than else-if, so the outro check also runs in the frame the
		// state becomes Outro.
		if (mState == State.Outro)
		{
			if (OutroCine.CineTime > OutroCine.TotalLength)
			{
				OutroCine.StopCine();
				DestroyNow();
			}
		}
	}

}
