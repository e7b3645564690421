/*
 * Sets the shared fog material's colour at startup, affecting every renderer that uses it.
 */
using UnityEngine;

public class FogColorOnHome : MonoBehaviour
{
    void Start()
    {
        renderer.sharedMaterial.color = new Color(81 / 255f, 156 / 255f, 202 / 255f, 1);
    }
}
