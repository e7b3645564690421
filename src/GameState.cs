/*
 * Holds the current and the previous screen as static values shared across scenes;
 * GameManager.Menu records Play as the previous screen.
 */
using UnityEngine;

public class GameState : MonoBehaviour
{

	public enum State
	{
		NULL = 0, 
		HomePage = 1, 
		Rate = 2, 
		DailyReward = 3,
		Sale = 4, 
		PlaneShow = 5, 
		MyPlane = 6, 
		Setting = 7, 
		PersonalInformation = 8, 
		BuyEnergy = 9,
		Shop = 10,
		SelectTask = 11,
		DailyTask = 12,
		CurrentTask = 13,
		Play = 14
	}

	public static State preState;
	public static State state;
}
