/*
 * Each frame, maps the global speed factor onto a 0–1 ratio and uses it to blend a tint color and
 * a UV scroll rate, hiding the mesh whenever the blended color is fully transparent. Expects a
 * MeshRenderer on the same object; the ScrollingUVs component is optional.
 */
using UnityEngine;

public class AnimateWithSpeed : MonoBehaviour
{
    MeshRenderer mMeshRendererCpt;
    ScrollingUVs mScrollUvsCpt;

    public float SpeedMini = 100;
    public float SpeedMaxi = 200;

    public Color ColorMini = Color.black;
    public Color ColorMaxi = Color.white;

    public float ScrollUvMini = -1;
    public float ScrollUvMaxi = -2;

    // Use this for initialization
    void Start ()
    {
        mMeshRendererCpt = GetComponent<MeshRenderer>();
        mScrollUvsCpt = GetComponent<ScrollingUVs>();
        UpdateParamters();
	}
	
	// Update is called once per frame
	void Update ()
    {
        UpdateParamters();
	}

    void UpdateParamters()
    {
        float speed = Stats.GlobalSpeedFactor;

        // Speed is scaled by 100 and clamped, so with the defaults a factor of 1.5 gives 150 and a
        // ratio of 0.5.
        float ratio = (Mathf.Clamp(speed*100f, SpeedMini, SpeedMaxi) - SpeedMini)/ (SpeedMaxi - SpeedMini);

        Color c = Color.Lerp(ColorMini, ColorMaxi, ratio);

        bool display = c.a != 0;

        mMeshRendererCpt.enabled = display;
        
        if (display)
        {
            float scrollUv = Mathf.Lerp(ScrollUvMini, ScrollUvMaxi, ratio);

            mMeshRendererCpt.material.SetColor("_TintColor", c);
            if (mScrollUvsCpt != null)
            {
                mScrollUvsCpt.uvAnimationRate.x = scrollUv;
            }
        }
    }
}
