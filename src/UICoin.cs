/*
 * Coin purchase panel in which one click handler serves every buy button, matching the clicked
 * object against buyBt to pick the gold amount at the same index in goldValue. Outside the Play
 * state, the gold label is taken from the shared plan screen so that the amount updates there.
 */
using UnityEngine;

public class UICoin : MonoBehaviour {
	
	public UILabel coinValue;
	public static UICoin instance;
	
	public GameObject[] buyBt = new GameObject[6];
	/// <summary>
	/// Paired with buyBt by index, so it must be at least as long as buyBt.
	/// </summary>
	public int[] goldValue = new int[6];
	void Awake()
	{
		instance = this;
		if (GameState.state != GameState.State.Play)
		{
			coinValue = UIPlanShowPublic.instance.goldValue;
		}
		else
		{
		}
		for(int i=0;i<buyBt.Length;i++)
		{
			UIEvent.AddClickEvent(buyBt[i],UICoinEvent);
		}
	}
	public void Hide()
	{
        // Switches the shop tabs back, so the coin tab shows its normal sprite and the money tab
        // its active one, before hiding this panel and the coin button.
        UIShopPublic.instance.BtCoin.GetComponent<UIButton>().normalSprite = UIShopPublic.instance.normalColor;
        UIShopPublic.instance.BtCoin.GetComponent<UISprite>().spriteName = UIShopPublic.instance.normalColor;
        UIShopPublic.instance.Btmoney.GetComponent<UIButton>().normalSprite = UIShopPublic.instance.activeColor;
        UIShopPublic.instance.Btmoney.GetComponent<UISprite>().spriteName = UIShopPublic.instance.activeColor;
		gameObject.SetActiveRecursively(false);
        UIShopPublic.instance.BtCoin.SetActive(false);
	}
	void OnDestroy()
	{
		instance = null;
	}
	public void Show()
	{
		gameObject.SetActiveRecursively(true);
	}
	
	public void UICoinEvent(GameObject btn)
	{
		for(int i=0;i<buyBt.Length;i++)
		{
			if(btn==buyBt[i])
			{
				bool hasBuy = false;
				if(hasBuy)
				{
					// The grant adds to the stored gold and saves it, then refreshes the label
					// outside Play or the shop value display in Play.
					GameData.gold += goldValue[i];
					GameData.setGold(GameData.gold);
					GameData.saveData();
					if(MonoInstance<AudioController>.instance!=null)
					{
						MonoInstance<AudioController>.instance.play(AudioType.GetCoin);
					}
					if (GameState.state != GameState.State.Play)
					{
						coinValue.text = GameData.gold.ToString();

					}
					else
					{
						UIShopValue.instance.show();
					}
				}
				// Stops at the first matching button, so a duplicate entry in buyBt never grants
				// twice.
				break;
			}
		}
	}
	// Update is called once per frame
	void Update () {
		
	}
}
