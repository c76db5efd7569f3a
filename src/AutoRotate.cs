/*
 * Spins the object at Speed degrees per second around Axis, taken in the object's starting local
 * frame.
 */
using UnityEngine;

public class AutoRotate : MonoBehaviour
{
    public float Speed = 30;
    public Vector3 Axis = Vector3.forward;

    float mCur = 0;
    Quaternion mRotInit;

	void Start ()
    {
        mRotInit = transform.rotation;
	}
	
	void Update ()
    {
        mCur += Time.deltaTime * Speed;
        Quaternion q = Quaternion.AngleAxis(mCur, Axis);
        transform.rotation = mRotInit * q;
    }
}
