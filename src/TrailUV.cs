/*
 * Scrolls the shared material's texture sideways each frame by half its x scale times the squared
 * length of the plane's last movement, so every renderer using that material scrolls too.
 */
using UnityEngine;
public class TrailUV : MonoBehaviour {

    private float length;

    private float offsetx;

    private float offsety;

    private Vector2 ratio;

    private float width;

    public float gasSpeedRatio;

    void Start() {
        offsetx = 0f;
        offsety = 0f;
        width = renderer.bounds.size.x;
        length = renderer.bounds.size.y;
        ratio = renderer.sharedMaterial.mainTextureScale;
    }

    void Update() {
        offsetx = offsetx - BattlePlane.instance.deltaMove.sqrMagnitude * ratio.x * 0.5f;
        renderer.sharedMaterial.mainTextureOffset = new Vector2(offsetx, offsety);
    }
}
