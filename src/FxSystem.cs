/*
 * Static helpers that play or clear effect objects. An object with any CinematicPlayer children is
 * driven only through those cinematics. Otherwise its particle systems and audio sources are
 * handled directly. The GameObject overloads ignore null.
 */
using UnityEngine;

public class FxSystem : MonoBehaviour
{
	
	public static void 	PlayFx (ParticleSystem partSystem)
	{
		// Starts the system, advances it by 0.05 s and ends with Stop, so it emits only briefly
		// instead of staying on.
		partSystem.Play();
		partSystem.Simulate(0.05f);
		partSystem.Play();
		partSystem.Stop();
	}
	public static void 	ClearFx (GameObject partSystemGo)
	{
		if (partSystemGo != null)
		{
			var cines = partSystemGo.GetComponentsInChildren<CinematicPlayer>();
			if (cines != null && cines.Length > 0)
			{
				foreach (var cine in cines)
				{
					cine.StopCine();
				}
			}
			else
			{
				var psystems = partSystemGo.GetComponentsInChildren<ParticleSystem>();
				foreach (var psystem in psystems)
				{
					psystem.Clear();
				}
				var sounds = partSystemGo.GetComponentsInChildren<AudioSource>();
				foreach (var sound in sounds)
				{
					sound.Stop();
				}
			}
		}
	}
	public static void 	PlayFx (GameObject partSystemGo)
	{
		if (partSystemGo != null)
		{
			var cines = partSystemGo.GetComponentsInChildren<CinematicPlayer>();
			if (cines != null && cines.Length > 0)
			{
				foreach (var cine in cines)
				{
					cine.StartCine();
				}
			}
			else
			{
				var psystems = partSystemGo.GetComponentsInChildren<ParticleSystem>();
				foreach (var psystem in psystems)
				{
					PlayFx(psystem);
				}
				var sounds = partSystemGo.GetComponentsInChildren<AudioSource>();
				foreach (var sound in sounds)
				{
					sound.Play();
				}
			}
		}
	}
	public static void 	PlayFxAt (GameObject partSystemGo, Vector3 pos)
	{
		if (partSystemGo != null)
		{
			// This moves the single shared effect object, so a later call relocates an effect that
			// is still playing from an earlier call.
			partSystemGo.transform.position = pos;
			PlayFx(partSystemGo);
		}
	}
}
