using UnityEngine;

/// <summary>
/// The balance bar of the task scene: money and gold, as the menu's bar shows them.
/// </summary>
public class UIPlanShowPublic_Task : MonoBehaviour
{
    public UILabel moneyValue;
    public UILabel goldValue;

    public void Show()
    {
        gameObject.SetActiveRecursively(true);
        moneyValue.text = GameData.money.ToString();
        goldValue.text = GameData.gold.ToString();
    }
}
