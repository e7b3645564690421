using UnityEngine;

/// <summary>
/// The balance bar of the task scene.
/// </summary>
public class UIPlanShowPublic_Task : MonoBehaviour
{
    public void Show()
    {
        gameObject.SetActiveRecursively(true);
    }
}
