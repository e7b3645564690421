/*
 * Generic singleton base: the first Awake stores itself in the static instance, later ones only
 * log a warning, and OnDestroy clears its own entry.
 */
using UnityEngine;

public class MonoInstance<T> : MonoBehaviour
where T : MonoInstance<T>
{
    public static T instance = null;
	
	// Use this for initialization
	public void Awake ()
    {
        if ((instance != null) &&
            (instance != this))
        {
            Debug.LogWarning(instance.name + " instance should be singleton!");
        }
        else
        {
            instance = (T)this;
        }
	}

    public void OnDestroy()
    {
        if (instance == this) instance = null;
    }
}
