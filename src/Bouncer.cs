/*
 * Briefly scales an object by a curve over time, then removes itself; the static helpers add the
 * component if needed and restart the timer on repeat calls.
 */
using UnityEngine;

public class Bouncer : MonoBehaviour
{
    public delegate float BounceType(float progress);

    Vector3 mInitScale;

    float mCurTime;
    float mDuration;
    BounceType mBounceType;

    public static float BFxUpDown(float progress)
    {
        return 1.3f - progress * 0.3f;
    }

    public static void BounceGo(GameObject go)
    {
        BounceGo(go, 0.25f, BFxUpDown);
    }

    public static void BounceGo(GameObject go, float duration)
    {
        BounceGo(go, duration, BFxUpDown);
    }

    public static void BounceGo(GameObject go, float duration, BounceType bt)
    {
        var b = go.GetComponent<Bouncer>();
        if (b == null) { b = go.AddComponent<Bouncer>(); }

        b.Bounce(duration, bt);
    }

    public void Bounce(float duration, BounceType bt)
    {
        mDuration = duration;
        mCurTime = mDuration;
        mBounceType = bt;
    }

	void Start ()
    {
        mInitScale = transform.localScale;
    }
	
	void Update ()
    {
        mCurTime -= Time.deltaTime;
        if (mCurTime <= 0)
        { GameObject.Destroy(this); }

        // With the default 0.25 s, after 0.1 s progress is 0.4 and BFxUpDown gives 1.18; on the
        // last frame progress clamps to 1, restoring the start scale before the component goes.
        float progress = Mathf.Clamp01(1 - mCurTime / mDuration);

        transform.localScale = mInitScale * mBounceType(progress);

    }
}
