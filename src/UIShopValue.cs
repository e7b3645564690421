/*
 * Shows the player's money and gold in GUIText labels and turns taps on two polled Button objects
 * into switching between the coin and money shop panels.
 */
using UnityEngine;

public class UIShopValue : MonoBehaviour
{
    public GUIText moneyValue;
    public GUIText goldValue;
    public Button gold;
    public Button money;
    public static UIShopValue instance;

    private void Awake()
    {
        instance = this;
        // Both buttons hit-test with GameManager's main camera, so GameManager must exist when
        // this wakes.
        gold.BtCamera = GameManager.instance.cameraMain;
        money.BtCamera = GameManager.instance.cameraMain;
    }

    public void hide()
    {
        gameObject.SetActiveRecursively(false);
    }

    private void OnDestroy()
    {
        instance = null;
    }

    public void show()
    {
        gameObject.SetActiveRecursively(true);
        // Values are copied only here; later GameData changes do not appear until the next show.
        moneyValue.text = GameData.money.ToString();
        goldValue.text = GameData.gold.ToString();
    }

    private void Update()
    {
        if (gold.isClick)
        {
            // isClick is cleared before acting, so one tap is handled once.
            gold.isClick = false;
            if (UIShop.instance != null)
            {
                UIMoney.instance.Hide();
                UICoin.instance.Show();
            }
        }
        else if (money.isClick)
        {
            money.isClick = false;
            if (UIShop.instance != null)
            {
                UICoin.instance.Hide();
                UIMoney.instance.Show();
            }
        }
    }
}
