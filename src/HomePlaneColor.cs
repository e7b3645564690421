/*
 * Sets the shared material to opaque white at start, which changes every object using that
 * material.
 */
using UnityEngine;

public class HomePlaneColor : MonoBehaviour {

	private Color planeColorOnMorning =new Color(1.0f, 1.0f, 1.0f, 1.0f);

	void Start () {
		gameObject.renderer.sharedMaterial.color = planeColorOnMorning;
	}
	
}
