/*
 * Instantiates a random prefab from Models once at Start if SpawnOnStart is set, then every
 * SpawnInterval seconds, and keeps every instance so all are destroyed with the spawner.
 */
using UnityEngine;
using System.Collections.Generic;

public class Spawner : MonoBehaviour {
	public GameObject[] Models;
	public bool SpawnOnStart = true;
	public float SpawnInterval = 5;
	List<GameObject> mInstances = new List<GameObject>();
	
	void Start () {
		if (SpawnOnStart)
			SpawnRandom ();
		mSpawnIntervalLeft = SpawnInterval;
	}
	
	float mSpawnIntervalLeft = 0;
	
	void Update () {
		// A SpawnInterval of zero leaves the countdown at zero, so no timed spawns happen.
		if (mSpawnIntervalLeft != 0)
		{
			mSpawnIntervalLeft -= Time.deltaTime;
			if (mSpawnIntervalLeft <= 0)
			{
				mSpawnIntervalLeft = SpawnInterval;
				SpawnRandom();
			}
		}
	}
	
	void OnDestroy()
	{
		foreach(var item in mInstances)
		{
			Destroy(item);
		}
		mInstances.Clear();
	}
	
	public void SpawnRandom()
	{
		if (Models != null && Models.Length > 0)
		{
			GameObject go = Models[UnityEngine.Random.Range(0, Models.Length)];
			// Null entries in Models are skipped, so that tick spawns nothing.
			if (go != null)
			{
				GameObject instance = GameObject.Instantiate(go) as GameObject;
				mInstances.Add(instance);
			}
		}
	}
}
