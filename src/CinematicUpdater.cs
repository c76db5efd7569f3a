/*
 * Calls the sibling CinematicPlayer's UpdateCine with each frame's delta time.
 */
using UnityEngine;

public class CinematicUpdater : MonoBehaviour
{
	private CinematicPlayer mPlayer;

	void Start()
	{
		mPlayer = GetComponent<CinematicPlayer>();
	}

	void Update()
	{
		mPlayer.UpdateCine(Time.deltaTime);
	}
}
