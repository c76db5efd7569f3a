/*
 * Ramps the global speed factor linearly with distance, from SpeedInitial at 0 to SpeedMax at
 * DistToMax, and caps it there. With the defaults, a distance of 250 gives 2.
 */
using UnityEngine;

public class GlobalSpeedModifier : MonoBehaviour 
{
	public float 	SpeedInitial = 1.0f;
	public float 	DistToMax = 500.0f;
	public float 	SpeedMax = 3.0f;
		// Update is called once per frame
	void Update () 
	{
		float factor = SpeedInitial + (SpeedMax - SpeedInitial) * Stats.Distance / DistToMax;
		
		if (factor > SpeedMax) factor = SpeedMax;
			
		Stats.SetGlobalSpeedFactor(factor);
	}
}
