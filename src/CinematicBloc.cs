/*
 * Describes one timed step of a cinematic and applies it to Target. Execute receives the step from
 * the previous time to the current one. One-shot actions fire on the step that crosses StartTime.
 * Moves and scales are set on every step that overlaps Duration, optionally eased through the
 * cosine helpers.
 */
using UnityEngine;

[System.Serializable]
public class CinematicBloc
{
	public float StartTime;
	public float Duration;
	public CinematicBlocAction Action;
	public GameObject Target;
	public float Pos1;
	public float Pos2 = 1;
	public CinematicBlocEase Interpolation;

	public CinematicBloc()
	{
		Action = CinematicBlocAction.Nothing;
	}

	/// <summary>
	/// Copies the Target reference, so both blocs point at the same GameObject.
	/// </summary>
	public CinematicBloc(CinematicBloc b)
	{
		StartTime = b.StartTime;
		Duration = b.Duration;
		Action = b.Action;
		Target = b.Target;
		Pos1 = b.Pos1;
		Pos2 = b.Pos2;
		Interpolation = b.Interpolation;
	}

	/// <summary>
	/// Returns where a value sits between two bounds as a fraction, unclamped; for example, (5 - 0)
	/// / (10 - 0) = 0.5.
	/// </summary>
	public float GetLerpCoeff(float a_fZeroVal, float a_fCoeffVal, float a_fOneVal)
	{
		return (a_fCoeffVal - a_fZeroVal) / (a_fOneVal - a_fZeroVal);
	}

	/// <summary>
	/// Maps a value from [In1, In2] to [Out1, Out2]; for example, 5 in [0, 10] maps to 150 in [100,
	/// 200], and Mathf.Lerp clamps the result to the output range.
	/// </summary>
	public float Rescale(float a_fVal, float a_fIn1, float a_fIn2, float a_fOut1, float a_fOut2)
	{
		return Mathf.Lerp(a_fOut1, a_fOut2, GetLerpCoeff(a_fIn1, a_fVal, a_fIn2));
	}

	/// <summary>
	/// Maps the value to an angle from -PI to 0, whose cosine goes from -1 to 1 with flat ends; at
	/// 25% of the range the angle is -3PI/4, which gives about 14.6%.
	/// </summary>
	public float EaseInOutValue(float a_fVal, float a_fMin, float a_fMax)
	{
		a_fVal = Rescale(a_fVal, a_fMin, a_fMax, -Mathf.PI, 0.0f);
		return Rescale(Mathf.Cos(a_fVal), -1.0f, 1.0f, a_fMin, a_fMax);
	}

	/// <summary>
	/// Uses the angle range -PI to -PI/2, where the cosine starts flat, so motion starts slow; at
	/// the midpoint the angle is -3PI/4, which gives about 29.3%.
	/// </summary>
	public float EaseInValue(float a_fVal, float a_fMin, float a_fMax)
	{
		a_fVal = Rescale(a_fVal, a_fMin, a_fMax, -Mathf.PI, -Mathf.PI * 0.5f);
		a_fVal = Rescale(Mathf.Cos(a_fVal), -1.0f, 0.0f, a_fMin, a_fMax);
		return a_fVal;
	}

	/// <summary>
	/// Uses the angle range -PI/2 to 0, where the cosine ends flat, so motion ends slow; at the
	/// midpoint the angle is -PI/4, which gives about 70.7%.
	/// </summary>
	public float EaseOutValue(float a_fVal, float a_fMin, float a_fMax)
	{
		a_fVal = Rescale(a_fVal, a_fMin, a_fMax, -Mathf.PI * 0.5f, 0.0f);
		a_fVal = Rescale(Mathf.Cos(a_fVal), 0.0f, 1.0f, a_fMin, a_fMax);
		return a_fVal;
	}

	public void Execute(float time1, float time2)
	{
		// Fires when StartTime lies in [time1, time2); the next step's time1 is already past
		// StartTime, so this runs once per pass. For example, with StartTime 2, the step from 1.9
		// to 2.05 fires and the step from 2.05 to 2.2 does not.
		if (time1 <= StartTime && time2 > StartTime)
		{
			switch (Action)
			{
				case CinematicBlocAction.PlayParticle:
					Target.GetComponent<ParticleSystem>().Play();
					break;
				case CinematicBlocAction.Show:
					Target.GetComponent<Renderer>().enabled = true;
					break;
				case CinematicBlocAction.Hide:
					Target.GetComponent<Renderer>().enabled = false;
					break;
				case CinematicBlocAction.PlaySound:
					// Stopping first makes the clip restart even if it is still playing.
					if (Target != null && Target.GetComponent<AudioSource>() != null)
					{
						Target.GetComponent<AudioSource>().Stop();
						Target.GetComponent<AudioSource>().Play();
					}
					else
					{
						Debug.LogWarning("Audio bloc with no sound");
					}
					break;
				case CinematicBlocAction.SpawnEntity:
					// Target serves as a template here; the spawned copy is not kept.
					GameObject.Instantiate(Target);
					break;
				case CinematicBlocAction.KillHud:
					PlayGs.Instance.KillHud();
					break;
				case CinematicBlocAction.RestartGame:
					// Reloads the scene that is currently loaded, by its index.
					Application.LoadLevel(Application.loadedLevel);
					break;
				case CinematicBlocAction.WinGame:
					Stats.WinGame();
					PlayGs.Instance.GameWin();
					break;
			}
		}

		// Continuous actions apply while the step from time1 to time2 reaches into [StartTime,
		// StartTime + Duration); the step that passes the end is clamped to it. A zero Duration never
		// applies.
		if (time2 >= StartTime && time1 < StartTime + Duration && Duration > 0)
		{
            if(time2 > StartTime+Duration)
            {
               
                // For example, with StartTime 1 and Duration 2, a time2 of 3.4 becomes 3, so the
                // last step lands exactly on Pos2.
                time2 = StartTime+Duration;
                
            }
			switch (Action)
			{
				case CinematicBlocAction.MoveX:
				case CinematicBlocAction.MoveY:
				case CinematicBlocAction.MoveZ:
					{
						// With Pos1 0, Pos2 10, StartTime 1, Duration 2 and time2 2, the fraction
						// is 0.5 and the value is 5; easing then remaps this linear value within
						// Pos1..Pos2.
						float currentPos = Mathf.Lerp(Pos1, Pos2, (time2 - StartTime) / Duration);

						// These checks exclude one another by value; any other Interpolation
						// leaves the motion linear.
						if (Interpolation == CinematicBlocEase.EaseIn)
						{
							currentPos = EaseInValue(currentPos, Pos1, Pos2);
						}
						if (Interpolation == CinematicBlocEase.EaseOut)
						{
							currentPos = EaseOutValue(currentPos, Pos1, Pos2);
						}
						if (Interpolation == CinematicBlocEase.EaseInOut)
						{
							currentPos = EaseInOutValue(currentPos, Pos1, Pos2);
						}

						// Only the chosen axis changes; the other two keep their current local
						// values.
						Vector3 np = Target.transform.localPosition;
						if (Action == CinematicBlocAction.MoveX)
						{
							np.x = currentPos;
						}
						if (Action == CinematicBlocAction.MoveY)
						{
							np.y = currentPos;
						}
						if (Action == CinematicBlocAction.MoveZ)
						{
							np.z = currentPos;
						}
						Target.transform.localPosition = np;
					}
					break;

				case CinematicBlocAction.Scale:
					{
						float currentPos = Mathf.Lerp(Pos1, Pos2, (time2 - StartTime) / Duration);

						if (Interpolation == CinematicBlocEase.EaseIn)
						{
							currentPos = EaseInValue(currentPos, Pos1, Pos2);
						}
						if (Interpolation == CinematicBlocEase.EaseOut)
						{
							currentPos = EaseOutValue(currentPos, Pos1, Pos2);
						}
						if (Interpolation == CinematicBlocEase.EaseInOut)
						{
							currentPos = EaseInOutValue(currentPos, Pos1, Pos2);
						}

						// One value drives all three axes, so the scale stays uniform.
						Target.transform.localScale = new Vector3(currentPos, currentPos, currentPos);
					}
					break;
			}
		}
	}
}
