/*
 * Moves its object around its start position along three independent sine waves. While the shared
 * static factor is set, it instead holds a fixed x offset, and once the game is won it snaps back
 * to the start position.
 */
using UnityEngine;


public class FuzzyMove : MonoBehaviour
{
	public Vector3		Amplitude = new Vector3(0.5f, 0.5f, 0.5f);
	public Vector3		Frequence = new Vector3(1.0f, -0.5f, 0.1f);
	public Vector3		XOffsetCompensation = new Vector3(0, 0, 0);

	static float		msForcePos = -1.0f;
	
	float 				mTotalTime = 0;
	Vector3				mInitPos;

	public static void ForcePos(float factor01)
	{
		msForcePos = factor01;
	}

	void 	Start ()
	{
		mInitPos = transform.position;
	}
	void 	OnDestroy ()
	{
	}

	// Update is called once per frame
	void Update ()
	{
		if (Stats.IsWinGame)
		{
			transform.position = mInitPos;
		}
		else if (!Stats.Paused)
		{
			Vector3 pos;
			
			if (msForcePos != -1.0f)
			{
				// Maps the 0..1 factor onto -Amplitude.x..+Amplitude.x: 0 gives -Amplitude.x, 0.5
				// gives 0 and 1 gives +Amplitude.x. The value -1 means no forced position.
				pos = new Vector3((-1.0f + (msForcePos) * 2.0f) * Amplitude.x, 0, 0);
			}
			else
			{
				mTotalTime += Time.deltaTime;
				
				pos = new Vector3(
					Amplitude.x * Mathf.Sin(Frequence.x * mTotalTime * 2.0f * Mathf.PI),
					Amplitude.y * Mathf.Sin(Frequence.y * mTotalTime * 2.0f * Mathf.PI),
					Amplitude.z * Mathf.Sin(Frequence.z * mTotalTime * 2.0f * Mathf.PI)
				);

				pos += XOffsetCompensation * pos.x;
			}
			transform.position = mInitPos + pos;
		}
	}
}
