/*
 * Shows a glow object at a point, facing along a normal and scaled by height: _Scale maps height 0
 * to 0.8 and 100 to 0.1, so 50 gives 0.45.
 */
using UnityEngine;

/// <summary>
/// PanelShine
/// 光环效果特效脚本
/// </summary>
public class PanelShine : MonoBehaviour {
	private float start = 0.1f;
	private float end = 0.8f;
  	public Material mat;

	public const float maxHeight = 100.0f;

	public void appear( Vector3 position, Vector3 normal, float height ) {
        if (mat == null)
        {
            mat = renderer.material;
        }
        
		gameObject.active = true;
        if (height < 10f)
        {
            // Below 10 the object rises by a third of the height, so 9 gives 3.0; from 10 up the
            // rise is fixed at 5.
            transform.position = position + new Vector3(0, height * 0.333f, 0);
        }
        else
        {
            transform.position = position + new Vector3(0, 5, 0);
        }
        transform.rotation = Quaternion.LookRotation( normal );
		mat.SetFloat( "_Scale", ( maxHeight - height ) / maxHeight  * ( end - start ) + start );
	}
	
	public void disappear() {
		gameObject.active = false;
	}
}
