/*
 * Each frame, a click on this object calls WP8Statics.RateMe.
 */
using UnityEngine;

public class ButtonRateMeWin8 : MonoBehaviour {
    private void Update() {
        if (MouseUtils.CheckClick(gameObject)) {
            WP8Statics.RateMe();
        }
    }
}
