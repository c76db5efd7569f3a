using UnityEngine;

/// <summary>
/// Scrolls the renderer's main texture by uvAnimationRate per second.
/// </summary>
public class ScrollingUVs : MonoBehaviour
{
	public Vector2 uvAnimationRate = new Vector2(1.0f, 0.0f);

	Vector2 mUvOffset = Vector2.zero;

	void Update ()
	{
		mUvOffset += uvAnimationRate * Time.deltaTime;
		GetComponent<Renderer>().material.SetTextureOffset("_MainTex", mUvOffset);
	}
}
