using UnityEngine;

public class UIRate : MonoBehaviour
{
    public Button yes;
    public Button no;
    public static UIRate _instance;

    /// <summary>
    /// Falls back to the panel held by PlaneShowGameManager's UI controller in the menu, or by the
    /// flight's UICtroller (whose rate makes it), when Awake has not run yet, e.g. while the object
    /// is inactive.
    /// </summary>
    public static UIRate instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = PlaneShowGameManager.instance != null ? PlaneShowGameManager.instance.uicontroller.uirate
                    : GameObject.FindObjectOfType<UICtroller>().uirate;
            }
            return _instance;
        }
        set { _instance = value; }
    }

    private void Awake()
    {
        instance = this;
        yes.BtCamera = GameManager.instance.cameraMain;
        no.BtCamera = GameManager.instance.cameraMain;
    }

    public void Hide()
    {
        gameObject.SetActiveRecursively(false);
    }

    private void onButtonClick()
    {
        GameData.saveData();
        GameData.saveAllData();

        GameManager.instance.ResetTime();

        GameManager.instance.Menu();
    }

    private void OnDestroy()
    {
        instance = null;
    }

    public void Show()
    {
        gameObject.SetActiveRecursively(true);
        GameManager.instance.isShowRate = true;
        transform.position = Vector3.zero;

        Platform.showFeatureView(FeatureViewPosType.MIDDLE);//发送whole screen
    }

    // Update is called once per frame
    private void Update()
    {
        // Yes stores the rating flag and opens the platform rating but leaves the panel open. No
        // or Escape saves and returns to the menu, and is ignored during a tutorial. isClick is
        // cleared so one press is handled once.
        if (yes.isClick)
        {
            yes.isClick = false;
            GameData.hasRate = true;
            GameData.setHasRate(GameData.hasRate);
            GameData.saveData();
            Platform.rating();//evaluation
        }
        else if (no.isClick || Input.GetKeyDown(KeyCode.Escape))
        {
            no.isClick = false;
            if (MonoInstance<TurtorialManager>.instance.isInTurtorial == false)
            {
                onButtonClick();
            }
        }
    }
}
