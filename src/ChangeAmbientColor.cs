/*
 * Copies AmbientColor into the scene's ambient light once, when the component starts.
 */
using UnityEngine;

public class ChangeAmbientColor : MonoBehaviour {
    public Color AmbientColor = Color.white;

    void Start () {
        RenderSettings.ambientLight = AmbientColor;
    }
}
