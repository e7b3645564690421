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
			// Clamp so the label never shows negative time.
			if (timeLeft < 0) {
				timeLeft = 0;
			}
			if(PlayingMethod.method != PlayingMethod.Method.BattlePassRing && Time.frameCount % 5 == 0){
				// Shows minutes:seconds:hundredths, e.g. 75.42 gives 01:15:42. Refreshed every
				// fifth frame only.
				int seconds = (int)timeLeft/60;
				int minSeconds = (int)timeLeft%60;
				int thousands = (int)(timeLeft*100)%100;
				
				string second = seconds.ToString("00");
				string minSecond = minSeconds.ToString("00");
				string thousand = thousands.ToString("00");
				
				this.gameObject.GetComponent<UILabel>().text = second+":"+minSecond+":"+thousand;
				
			}
		}
	}
}
