/*
 * Shows and hides the shop panel; during Play both also set the play-scene controller's isInShop
 * flag, and the static instance resolves through PlaneShowGameManager when it exists or else by
 * searching the scene for a UICtroller.
 */
using UnityEngine;

public class UIShop : MonoBehaviour
{
    public static UIShop _instance;

    public static UIShop instance
    {
        get
        {
            if (_instance == null)
            {
                if (PlaneShowGameManager.instance != null)
                {
                    _instance = PlaneShowGameManager.instance.uicontroller.uishop;
                }
                else
                {
                    _instance = FindObjectOfType<UICtroller>().uishop;
                }
            }
            return _instance;
        }
        set { _instance = value; }
    }

    private void Awake()
    {
        instance = this;
    }

    public void Hide()
    {
        // Outside Play, GameManager is not read at all, so hiding works without it.
        if (GameState.state == GameState.State.Play)
        {
            GameManager.instance.uiCtrl.isInShop = false;
        }

        gameObject.SetActiveRecursively(false);
    }

    private void OnDestroy()
    {
        instance = null;
    }

    public void Show()
    {
        if (GameState.state == GameState.State.Play)
        {
            GameManager.instance.uiCtrl.isInShop = true;
        }

        gameObject.SetActiveRecursively(true);
        transform.position = Vector3.zero;
    }
}
