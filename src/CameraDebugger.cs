/*
 * Draws the camera's view volume as yellow gizmo lines in the editor. Near, Far, ScreenW and
 * ScreenH override the camera clip planes and screen size when non-zero, and a value of zero means
 * the live value is used.
 */
using UnityEngine;

public class CameraDebugger : MonoBehaviour {
    public float Near;
    public float Far;
    public float ScreenW;
    public float ScreenH;

    void Update () {

    }
	
    void OnDrawGizmos() {
        if(enabled == false)
            return;

        Camera cam = GetComponent<Camera>();

        // A field left at 0 falls back to the camera or screen value, so 0 itself can never be
        // used as an override.
        float near = Near == 0 ? cam.nearClipPlane : Near;
        float far = Far == 0 ? cam.farClipPlane : Far;
        float width = ScreenW == 0 ? Screen.width : ScreenW;
        float height = ScreenH == 0 ? Screen.height : ScreenH;

        // The tangent of half the vertical field of view, scaled by 1.045, gives the up offset per
        // unit of forward distance. At 60 degrees this is about 0.577 * 1.045 ≈ 0.603.
        float halfFOV = Mathf.Tan(cam.fieldOfView * Mathf.Deg2Rad * 0.5f) * 1.045f;
        // Despite its name, this is the half-width offset per unit of distance: 0.603 on a
        // 1920x1080 screen gives 0.603 * 1.778 ≈ 1.072.
        float aspect = halfFOV * width / height;

        Transform t = cam.transform;
        Vector3 pos = t.position;

        // Each corner is forward plus or minus the side offsets, scaled by near or far, so its
        // forward distance equals that plane's distance. LT, RT, LB and RB are near corners, and
        // the F suffix marks far ones.
        Vector3 LT = pos + (t.forward - t.right * aspect + t.up * halfFOV) * near;
        Vector3 LTF = pos + (t.forward - t.right * aspect + t.up * halfFOV) * far;
        Vector3 RT = pos + (t.forward + t.right * aspect + t.up * halfFOV) * near;
        Vector3 RTF = pos + (t.forward + t.right * aspect + t.up * halfFOV) * far;
        Vector3 LB = pos + (t.forward - t.right * aspect - t.up * halfFOV) * near;
        Vector3 LBF = pos + (t.forward - t.right * aspect - t.up * halfFOV) * far;
        Vector3 RB = pos + (t.forward + t.right * aspect - t.up * halfFOV) * near;
        Vector3 RBF = pos + (t.forward + t.right * aspect - t.up * halfFOV) * far;

        // Twelve edges are drawn: the near rectangle, the far rectangle, then four lines joining
        // matching corners.
        Gizmos.color = Color.yellow;
        Gizmos.DrawLine(LT, RT);
        Gizmos.DrawLine(RT, RB);
        Gizmos.DrawLine(RB, LB);
        Gizmos.DrawLine(LB, LT);

        Gizmos.DrawLine(LTF, RTF);
        Gizmos.DrawLine(RTF, RBF);
        Gizmos.DrawLine(RBF, LBF);
        Gizmos.DrawLine(LBF, LTF);

        Gizmos.DrawLine(LT, LTF);
        Gizmos.DrawLine(RT, RTF);
        Gizmos.DrawLine(RB, RBF);
        Gizmos.DrawLine(LB, LBF);
    }
}
