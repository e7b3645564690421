/*
 * Counts down a sale window of allTime hours from a start second that StartCountTime records and
 * saves through GameData.
 */
using UnityEngine;
using System;

public class SaleTiming : MonoBehaviour {
	
	public static SaleTiming instance;
	
	public float timeLeft;
	public float allTime;
	
	private void Awake()
	{
		instance = this;
	}
	
	public float GetTimeLeft()
	{
		// Ticks / TicksPerSecond gives whole seconds, the same unit StartCountTime stores.
		float saleTime = DateTime.Now.Ticks / TimeSpan.TicksPerSecond - GameData.readStartSaleTime();
		
		// For example, allTime 2 allows 7200 s: 7000 s after the start 200 remain, and past 7200
		// the result is clamped to 0.
		timeLeft = allTime*60*60 - saleTime;
		if(timeLeft < 0)
		{
			timeLeft = 0;
		}
		
		return timeLeft;
	}
	
	void OnDestroy()
	{
		instance = null;
	}
	
	public void StartCountTime()
	{
		GameData.startSaleTime = DateTime.Now.Ticks / TimeSpan.TicksPerSecond;
		GameData.setStartSaleTime(GameData.startSaleTime);
		GameData.saveData();
	}
}
