/*
 * Switches between the home scenery and the hangar, creating the hangar from resources the first
 * time it is needed. Showing one of them hides the other. ShowHomePage also points the HomeCamera
 * at the home object's A330 child.
 */
using UnityEngine;

public class SceneManagerOnPlaneShow : MonoBehaviour 
{
	public static SceneManagerOnPlaneShow instance;
	
	public GameObject hanger;
	public GameObject home;
	
	// Use this for initialization
	void Awake () 
	{
		instance = this;
	}
	
	void OnDestroy()
	{
		instance = null;
	}
	
	public void ShowHanger()
	{
		if(hanger == null)
		{
			hanger = Instantiate(Resources.Load("gameResource/Hanger")) as GameObject;
		}
		if(hanger != null)
		{
			hanger.gameObject.SetActiveRecursively(true);
		}
		if(home != null)
		{
			home.SetActive(false);
		}
	}
	
	public void ReplaceShowHanger()
	{
		// Hides home only, leaving the hangar's state as it is.
		if(home != null)
		{
			home.SetActive(false);
		}
	}
	
	public void ShowHomePage()
	{
		if(home != null)
		{
			home.gameObject.SetActiveRecursively(true);
			PlaneShowGameManager.instance.mainCamera.GetComponent<HomeCamera>().plane = home.transform.FindChild("A330");
		}
		if(hanger != null)
		{
			hanger.SetActive(false);
		}
	}
}
