/*
 * Runs a Cinematic on this GameObject. StartCine zeroes the clock and adds a CinematicUpdater that
 * calls UpdateCine every frame. StopCine removes that updater and marks the clock stopped with -1.
 */
using UnityEngine;

public class CinematicPlayer : MonoBehaviour
{
	public bool AutoPlay = false;
	public Cinematic Cinematic;

	void Start()
	{
		if (AutoPlay)
			StartCine();
	}

	public void StopCine()
	{
		CinematicUpdater cinematicUpdater = GetComponent<CinematicUpdater>();
		if (cinematicUpdater != null)
		{
			Destroy(cinematicUpdater);
		}

		mCineTime = -1;
		Cinematic.Reset();
	}


	public float TotalLength
	{
		get
		{
			if (Cinematic.Blocs == null)
				return 0;
			
			int lCount = Cinematic.Blocs.Length;
			if (lCount == 0)
				return 0;
			
			// The length comes from the last array entry alone, so it equals the cinematic's end
			// only when that bloc ends last.
			CinematicBloc lLastBlock = Cinematic.Blocs[lCount - 1];
			return lLastBlock.StartTime + lLastBlock.Duration;
		}
	}

	private float mCineTime = -1;

	public float CineTime
	{
		get { return mCineTime; }
	}

	public void StartCine()
	{
		mCineTime = 0;
		Cinematic.Reset();
		CinematicUpdater cinematicUpdater = GetComponent<CinematicUpdater>();
		if (cinematicUpdater == null)
		{
			cinematicUpdater = gameObject.AddComponent<CinematicUpdater>();
		}
	}

	public void UpdateCine(float deltaTime)
	{
		// A clock of -1 means stopped; while Stats.Paused is set, time does not advance and no
		// bloc runs.
		if (!Stats.Paused && mCineTime != -1)
		{
			mCineTime += deltaTime;
			Cinematic.Execute(mCineTime);
		}
	}
}
