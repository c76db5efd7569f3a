/*
 * A MonoBehaviour whose Start and Update bodies are empty, adding no behaviour.
 */
using UnityEngine;

public class ConfirmPanel : MonoBehaviour {
    void Start () {
	
	}
	
	void Update () {
	
	}
}
