/*
 * Drives a timeline of blocs by handing each one the step from the last time to the new time.
 */
using System;
using UnityEngine;

[Serializable]
public class Cinematic
{
	public Cinematic()
	{
	}

	public void Reset()
	{
		// With -1 as the last time, blocs starting at 0 pass the time1 <= StartTime check on the
		// first Execute.
		mLastTime = -1;
	}

	public CinematicBloc[] Blocs = new CinematicBloc[0];
	private float mLastTime = -1;

	public void Execute(float time)
	{
		float t1 = mLastTime;
		float t2 = time;
		mLastTime = time;

		if (Blocs == null || Blocs.Length == 0)
			return;

		foreach (CinematicBloc cinematicBloc in Blocs)
		{
			cinematicBloc.Execute(t1, t2);
		}
	}
}
