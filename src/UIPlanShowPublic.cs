/*
 * Shows money and gold from GameData and sends each of the four buttons to PlaneShowGameManager:
 * settings, personal info, the shop state or buying energy. Awake registers the bar as the static
 * instance, which other panels such as UIMoney use to write the balance labels directly. It also
 * collects the child buttons once so that EnableButton and DisableButton can switch the whole bar
 * together.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Balance bar of the plane show, hangar and shop: money and gold, and the settings, personal
/// info, shop and energy buttons.
/// </summary>
public class UIPlanShowPublic : MonoBehaviour
{
    public static UIPlanShowPublic instance;

    public UILabel moneyValue;
    public UILabel goldValue;

    public GameObject setting;
    public GameObject personalInfo;
    public GameObject shop;
    public GameObject energy;

    private List<UIButton> allBts = new List<UIButton>();

    void Awake()
    {
        instance = this;
        // Passing true includes inactive children, so buttons that are hidden when Awake runs are
        // still collected. Buttons added after Awake are not.
        UIButton[] bts = GetComponentsInChildren<UIButton>(true);
        for (int i = 0; i < bts.Length; i++)
        {
            allBts.Add(bts[i]);
        }
        UIEvent.AddClickEvent(setting, UIPlanShowPublicEvent);
        UIEvent.AddClickEvent(personalInfo, UIPlanShowPublicEvent);
        UIEvent.AddClickEvent(shop, UIPlanShowPublicEvent);
        UIEvent.AddClickEvent(energy, UIPlanShowPublicEvent);
    }

    void OnDestroy()
    {
        instance = null;
    }

    private void UIPlanShowPublicEvent(GameObject btn)
    {
        if (btn == setting)
        {
            PlaneShowGameManager.instance.Setting();
        }
        else if (btn == personalInfo)
        {
            PlaneShowGameManager.instance.PersonnalInfo();
        }
        else if (btn == shop)
        {
            PlaneShowGameManager.instance.SetState(GameState.State.Shop);
        }
        else if (btn == energy)
        {
            PlaneShowGameManager.instance.BuyEnergy();
        }
    }

    public void Show()
    {
        gameObject.SetActiveRecursively(true);
        // The labels are set only when the bar is shown. A balance change while it is up appears
        // only if other code writes these labels.
        moneyValue.text = GameData.money.ToString();
        goldValue.text = GameData.gold.ToString();
    }

    public void Hide()
    {
        gameObject.SetActiveRecursively(false);
    }

    public void EnableButton()
    {
        for (int i = 0; i < allBts.Count; i++)
        {
            if (allBts[i] != null)
            {
                allBts[i].isEnabled = true;
            }
        }
    }

    public void DisableButton()
    {
        for (int i = 0; i < allBts.Count; i++)
        {
            if (allBts[i] != null)
            {
                allBts[i].isEnabled = false;
            }
        }
    }
}
