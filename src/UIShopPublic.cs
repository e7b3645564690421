/*
 * Handles the shop header's back, coin and money buttons, whose behaviour splits on GameState.
 * Outside Play they go to the show-scene controller: back returns to preState, coin and money call
 * BuyCoin and BuyMoney. In Play, back raises a pending GameManager hint again, and coin and money
 * swap the UICoin and UIMoney panels. Escape mirrors the back button, and both are ignored while
 * the tutorial is active.
 */
using System;
using UnityEngine;

public class UIShopPublic : MonoBehaviour
{
    public GameObject back;
    public GameObject BtCoin;
    public GameObject Btmoney;
    public UIPlanShowController uictrl;
    public static UIShopPublic instance;
    public String activeColor = "10012";
    public String normalColor = "10011";

    private void Awake()
    {
        instance = this;
        // uictrl is fetched only outside Play, where the BuyCoin and BuyMoney branches read it;
        // the Play branches go through GameManager instead.
        if (GameState.state != GameState.State.Play)
        {
            uictrl = PlaneShowGameManager.instance.uicontroller;
        }
        else
        {

        }
        UIEvent.AddClickEvent(back, UIShopPublicEvent);
        UIEvent.AddClickEvent(BtCoin, UIShopPublicEvent);
        UIEvent.AddClickEvent(Btmoney, UIShopPublicEvent);
        // All three buttons start inactive once their handlers are attached.
        back.SetActive(false);
        BtCoin.SetActive(false);
        Btmoney.SetActive(false);
    }

    private void OnDestroy()
    {
        instance = null;
    }

    public void UIShopPublicEvent(GameObject btn)
    {
        // The && tests the button first, so TurtorialManager is read only for back clicks; a back
        // click during the tutorial falls through the other branches and does nothing.
        if (btn == back && !MonoInstance<TurtorialManager>.instance.isInTurtorial)
        {
            if (GameState.state != GameState.State.Play)
            {
                PlaneShowGameManager.instance.SetState(GameState.preState);
            }
            else
            {
                // Only the first set flag is acted on, in the order add-oil, auto-landing, energy;
                // with none set, back does nothing in Play.
                if (GameManager.instance.uiCtrl.hintAddOil)
                {
                    GameManager.instance.HintAddOil();
                }
                else if (GameManager.instance.uiCtrl.hintBuyAutoLanding)
                {
                    GameManager.instance.HintBuyAutoLanding();
                }
                else if (GameManager.instance.uiCtrl.hintEnergyNotEnough)
                {
                    GameManager.instance.HintEnergyNotEnough();
                }
            }
        }
        else if (btn == BtCoin)
        {
            if (GameState.state != GameState.State.Play)
            {
                uictrl.BuyCoin();
            }
            else
            {
                UIMoney.instance.Hide();
                UICoin.instance.Show();
            }
        }
        else if (btn == Btmoney)
        {
            if (GameState.state != GameState.State.Play)
            {
                uictrl.BuyMoney();
            }
            else
            {
                UIMoney.instance.Show();
                UICoin.instance.Hide();
            }
        }
    }

    private void Update()
    {
        // Same branching as the back button; keep the two in step.
        if (Input.GetKeyDown(KeyCode.Escape) && !MonoInstance<TurtorialManager>.instance.isInTurtorial)
        {
            if (GameState.state != GameState.State.Play)
            {
                PlaneShowGameManager.instance.SetState(GameState.preState);
            }
            else
            {
                if (GameManager.instance.uiCtrl.hintAddOil)
                {
                    GameManager.instance.HintAddOil();
                }
                else if (GameManager.instance.uiCtrl.hintBuyAutoLanding)
                {
                    GameManager.instance.HintBuyAutoLanding();
                }
                else if (GameManager.instance.uiCtrl.hintEnergyNotEnough)
                {
                    GameManager.instance.HintEnergyNotEnough();
                }
            }
        }
    }
}
