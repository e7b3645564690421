/*
 * On wake-up, gives this object's renderer the two materials tokyoLand1_1 and tokyoLand1_2 when
 * GameData marks the device as good, otherwise the single small-device material.
 */
using UnityEngine;

public class TokyoLand : MonoBehaviour
{
    void Awake()
    {
        if (GameData.isGoodDevice)
        {
            Material[] materials = new Material[2];
            for (int i = 0; i < materials.Length; i++)
            {
                // Material names are numbered from 1, hence i + 1.
                materials[i] = Resources.Load("Materails/tokyoLand1_" + (i + 1)) as Material;
            }
            gameObject.renderer.sharedMaterials = materials;
        }
        else
        {
            gameObject.renderer.sharedMaterial = Resources.Load("Materails/tokyoLand1SmallDevices") as Material;
        }
    }
}
