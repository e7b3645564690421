/*
 * Counts down the current battle task's time limit each frame from the time UITimeCount reports as
 * passed, and shows the result on this object's UILabel as minutes:seconds:hundredths.
 */
using UnityEngine;

public class UITimeLeft : MonoBehaviour {
	
	//takes is from UITimeCount to update on each frame
	public static float timeLeft = 10;
	
	private float maxTime = 10;
	//used when every new task is invoked
	public void reset(){
		timeLeft = maxTime;
	}
	
	void Start(){
		maxTime = TaskData.battleTask[TaskData.currentBattleTask].maxTime;
		timeLeft = maxTime;
	}
	
	void Update(){
		if (!GameManager.gameOver) {
			timeLeft = maxTime - UITimeCount.hasPassedTime;
			if (timeLeft < 0) {
				timeLeft = 0;
			}
			if(PlayingMethod.method != PlayingMethod.Method.BattlePassRing && Time.frameCount % 5 == 0){
				int minutes = (int)timeLeft/60;
				int seconds = (int)timeLeft%60;
				// E.g. a timeLeft of 75.38 gives minutes 1, seconds 15 and hundredths 38, shown as
				// 01:15:38.
				int hundredths = (int)(timeLeft*100)%100;
				
				this.gameObject.GetComponent<UILabel>().text = minutes.ToString("00")+":"+seconds.ToString("00")+":"+hundredths.ToString("00");
				
			}
		}
	}
}
