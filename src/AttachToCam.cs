/*
 * Keeps the object at a fixed offset from the main camera, recapturing that offset whenever
 * Camera.main changes; on the frame of a change it does not move.
 */
using UnityEngine;

public class AttachToCam : MonoBehaviour
{
    Camera mOldCam = null;
    Vector3 mOffestPos;
	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (Camera.main != mOldCam)
        {
            mOldCam = Camera.main;
            if (mOldCam != null)
                mOffestPos = transform.position - Camera.main.transform.position;
        }
        else if (mOldCam != null)
        {
            transform.position = Camera.main.transform.position + mOffestPos;
        }
	}
}
