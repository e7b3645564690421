/*
 * Copies per-layer cull distances to this camera once at Start.
 */
using UnityEngine;

/// <summary>
/// 设置摄像机可视距离,大于设置的距离将被剔除
/// </summary>
public class CameraCullLayer:MonoBehaviour {

    public float[] layerCullDistance;
    void Start() {
        camera.layerCullDistances = layerCullDistance;
    }
}
