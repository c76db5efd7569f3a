using UnityEngine;

public class AutoScroller : MonoBehaviour
{
    public float Speed = 5f;

    // Use this for initialization
    void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
        // We don't use transalte. Otherwise we have a double offset when we're rotating.

        Vector3 pt = transform.position;
        // Moves along world z at Speed units per second, whatever the rotation.
        pt.z += Speed * Time.deltaTime;
        transform.position = pt;
	}
}
