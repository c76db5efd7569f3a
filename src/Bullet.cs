using UnityEngine;

/// <summary>
/// Carries no behaviour. Both Unity callbacks are empty.
/// </summary>
public class Bullet : MonoBehaviour
{
    // Use this for initialization
    void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}
}
