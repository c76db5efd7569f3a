/*
 * Moves the object by a fixed local offset, scaled by how far the screen aspect is from 4:3, once
 * at start. In the editor it draws gizmos previewing that offset. The factor is recomputed from
 * the current screen size on each read.
 */
using UnityEngine;

public class AdaptToScreenRatio : MonoBehaviour
{
    public Vector3 RatioOffset;
    private Vector3 mInitLocalPos;

    private float AspectFactor
    {
        get
        {
            // At 1024x768 the result is zero, so no offset is applied; at 1920x1080 it is (1.778 -
            // 1.333) / 0.527 ≈ 0.84, and narrower screens give negative values.
            float f = (float)Screen.width / Screen.height;
            f = (f - 1024f / 768f);
            f /= 0.5271318f;
            return f;
        }
    }

    void OnDrawGizmos()
    {
        if (enabled)
        {
            if (Application.isPlaying == false)
            {
                float scale = transform.localScale.x;

                Vector3 offset = transform.localToWorldMatrix * RatioOffset / scale;

                Gizmos.color = Color.red;
                Gizmos.DrawLine(transform.position, transform.position - offset);
                Gizmos.color = Color.blue;
                Gizmos.DrawLine(transform.position, transform.position - offset * AspectFactor);

                if (gameObject.GetComponent<Renderer>() != null)
                {
                    Gizmos.color = Color.red;
                    Bounds b = gameObject.GetComponent<Renderer>().bounds;
                    Vector3 s = b.extents;
                    Gizmos.DrawWireCube(b.center - offset, s * 2);
                }
            }
        }
    }

	// Use this for initialization
	void Start ()
    {
        mInitLocalPos = transform.localPosition;
        UpdatePosition();
	}

    void UpdatePosition()
    {
        // Built from the stored start position, so calling it again does not stack offsets.
        transform.localPosition = mInitLocalPos + RatioOffset * AspectFactor;
    }
}
